/*
 * Passes each tag and message to the static LogCallback when one is set; with no callback set, Log
 * does nothing.
 */
using System;

namespace Dalmelor
{
    public class DalmelorAuxLogger
    {
        public static Action<string, string> LogCallback { get; set; }
        public static void Log(string tag, string message)
        {
            if (LogCallback != null)
                LogCallback(tag, message);
        }
    }
}
