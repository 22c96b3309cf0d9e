/*
 * The remote event log. Each event goes to logcat and into DraronorMetricsLogger's queue as
 * { tag: { "Message": ..., "Level": "error" | "info" } }, and the queue is sent at once: in the
 * background for LogAsync, or before returning for LogBlocking, which the crash handlers use just
 * before the process goes down. Debug only writes to logcat.
 */
using System;
using System.Json;
using Android.App;

namespace Draronor
{
    public static class DraronorEventLogger
    {
        private const string UnknownVersion = "NOT_SET";

        public static void LogAsync(string tag, string message, bool isError = false)
        {
            Enqueue(tag, message, isError);
            DraronorMetricsLogger.FlushLogAsync();
        }

        public static void LogBlocking(string tag, string message, bool isError = false)
        {
            Enqueue(tag, message, isError);
            DraronorMetricsLogger.FlushLogBlocking();
        }

        public static void Debug(string tag, string message)
        {
            Android.Util.Log.Verbose(tag, message);
        }

        /// <summary>
        /// The installed package's versionName, or NOT_SET when the package manager cannot tell.
        /// </summary>
        public static string GetAppVersionBasedOnPlatform()
        {
            try
            {
                return Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;
            }
            catch (Exception)
            {
                return UnknownVersion;
            }
        }

        private static void Enqueue(string tag, string message, bool isError)
        {
            Debug(tag, message);

            JsonObject jsonMessage = new JsonObject();
            DraronorJsonHelpers.AddNullableStringToJsonObject(jsonMessage, "Message", message);
            DraronorJsonHelpers.AddNullableStringToJsonObject(jsonMessage, "Level", isError ? "error" : "info");
            DraronorMetricsLogger.EnqueueLogEvent(tag, jsonMessage);
        }
    }
}
