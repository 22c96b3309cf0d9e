/*
 * Log accepts a sender and a message, but its body does nothing with them.
 */
namespace Draronor.Advertising
{
    public static class Logger
    {
        public static void Log(object sender,string message)
        {
        }
    }
}
