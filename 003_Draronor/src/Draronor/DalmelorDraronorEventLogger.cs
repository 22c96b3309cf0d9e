/*
 * The event log under the name the Dalmelor library calls; everything goes to
 * DraronorEventLogger and DraronorMetricsLogger.
 */
namespace Draronor
{
    public static class DalmelorDraronorEventLogger
    {
        public static void SetAppNameAndVersion(string appName)
        {
            DraronorMetricsLogger.SetAppNameAndVersion(appName);
        }

        public static void LogAsync(string tag, string message)
        {
            DraronorEventLogger.LogAsync(tag, message);
        }

        public static void LogBlocking(string tag, string message)
        {
            DraronorEventLogger.LogBlocking(tag, message);
        }
    }
}
