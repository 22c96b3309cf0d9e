/*
 * Batches analytics events in a static in-memory queue and posts them as one JSON document to a
 * metrics collector over HTTP. Callers add events with EnqueueLogEvent, and every thirtieth
 * enqueue since the last drain starts FlushLogAsync; FlushLogBlocking sends the same way but waits
 * for the reply. Both flush paths drain the queue under metricsLock through
 * makeJSonStringFromEnqueuedLogsAndClearQueue, attach game name, version, tag and hash headers,
 * and swallow any exception. The async path hands off from GetRequestStreamCallback to
 * GetResponseCallback. SetAppNameAndVersion should run before the first flush, otherwise the name
 * and version headers carry NOT_SET.
 */
using Android.OS;
using Draronor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Json;
using System.Net;
using Dalmelor;

namespace Draronor
{
    class DraronorMetricsLogger
    {
        const string ReservedFieldNamePrefix = "__";
        const string DefaultEmptyHeaderValue = "_";
        /// <summary>
        /// Sent in the tags header on every flush; a null, empty or whitespace value goes out as
        /// "_".
        /// </summary>
        public static string TAG = "";
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// These keep NOT_SET until SetAppNameAndVersion runs, and any flush before that sends
        /// NOT_SET in both headers.
        /// </summary>
        static string GAME_NAME = "NOT_SET";
        static string GAME_VERSION = "NOT_SET";

        // The collector's host; the METRICS_URL environment variable points it elsewhere.
        static readonly string MetricsServerAddress = (Environment.GetEnvironmentVariable("METRICS_URL") ?? "http://metrics-collector.example") + "/metrics-collection-endpoint";
        const string HttpMethod = "POST";
        const string ContentType = "application/json";

        /// <summary>
        /// MessageLogCounter counts toward this. Reaching it resets the counter to 0 and starts an
        /// async flush.
        /// </summary>
        const int FlushEveryThisManyMessages = 30;

        /// <summary>
        /// Guards enquedMessages and MessageLogCounter. Enqueueing callers and flushes running on
        /// callback threads both read and change them.
        /// </summary>
        static object metricsLock = new object();
        static int MessageLogCounter = 0;

        class EnquedMessage
        {
            public string Key = "";
            public JsonObject Message = new JsonObject();
            /// <summary>
            /// Set when EnqueueLogEvent creates the entry, so the event's timestamp is the local
            /// enqueue time, not the send time.
            /// </summary>
            public DateTime Time = DateTime.Now;
        }

        static List<EnquedMessage> enquedMessages = new List<EnquedMessage>();

        static public void SetAppNameAndVersion(string appName)
        {
            GAME_NAME = appName;
            GAME_VERSION = DraronorEventLogger.GetAppVersionBasedOnPlatform();
        }

        /// <summary>
        /// Appends the event and decides under the lock whether a flush is due, but calls
        /// FlushLogAsync only after leaving the lock, so request setup does not run while holding
        /// it. Example: with the counter at 29, this call raises it to 30, resets it to 0 and
        /// flushes.
        /// </summary>
        static public void EnqueueLogEvent(string eventKey, JsonObject jsonMessageObject)
        {
            bool flushQueue = false;

            lock (metricsLock)
            {
                EnquedMessage message = new EnquedMessage();
                message.Key = eventKey;
                message.Message = jsonMessageObject;
                enquedMessages.Add(message);
                MessageLogCounter++;
                if (MessageLogCounter >= FlushEveryThisManyMessages)
                {
                    flushQueue = true;
                    MessageLogCounter = 0;
                }
            }
            if (flushQueue) { 
                FlushLogAsync();
            }
        }

        /// <summary>
        /// Sends the queue and blocks on the async calls' Result until the response arrives, with
        /// Timeout set to 6000 ms. The queue is drained before the body is written, so events from
        /// a failed send are not put back. Every exception stops in the catch below.
        /// </summary>
        public static void FlushLogBlocking()
        {
            if (!hasAnyMessagesToSend())
            {
                return;
            }
            try
            {
                WebRequest request = WebRequest.Create(MetricsServerAddress);
                request.Method = HttpMethod;
                request.ContentType = ContentType;
                request.Timeout = 6000;
                string jsonString = makeJSonStringFromEnqueuedLogsAndClearQueue();
                // The hash header carries the JSON string's GetHashCode as decimal text.
                setHeaders(request.Headers, jsonString.GetHashCode().ToString());

                StreamWriter writer = new StreamWriter(request.GetRequestStreamAsync().Result);
                writer.Write(jsonString);
                writer.Flush();
                writer.Dispose();

                var response = (HttpWebResponse)request.GetResponseAsync().Result;
                var statusCode = response.StatusCode;
                response.Dispose();
            }
            catch (Exception e)
            {
                handleExceptionIfDebugBuild(e);
            }
        }


        /// <summary>
        /// Builds the same request as FlushLogBlocking without waiting. The body string travels in
        /// the callback state, and GetRequestStreamCallback writes it once the stream is ready. No
        /// timeout is set on this path.
        /// </summary>
        public static void FlushLogAsync()
        {
            if (!hasAnyMessagesToSend())
            {
                return;
            }
            try
            {
                WebRequest request = WebRequest.Create(MetricsServerAddress);
                request.Method = HttpMethod;
                request.ContentType = ContentType;
                string jsonString = makeJSonStringFromEnqueuedLogsAndClearQueue();
                setHeaders(request.Headers, jsonString.GetHashCode().ToString());

                // The state array order, request first and body second, must match the casts in
                // GetRequestStreamCallback.
                request.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), new object[] { request, jsonString });
            }
            catch (Exception e)
            {
                handleExceptionIfDebugBuild(e);
            }
        }

        /// <summary>
        /// Runs when the request stream is ready. Disposing the writer also closes the stream,
        /// which has to happen before BeginGetResponse chains to GetResponseCallback.
        /// </summary>
        static void GetRequestStreamCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                object[] args = (object[])asynchronousResult.AsyncState;
                HttpWebRequest request = (HttpWebRequest)args[0];
                String postData = (String)args[1];

                Stream postStream = request.EndGetRequestStream(asynchronousResult);

                StreamWriter writer = new StreamWriter(postStream);
                writer.Write(postData);
                writer.Flush();
                writer.Dispose();

                request.BeginGetResponse(new AsyncCallback(GetResponseCallback), request);
            }
            catch (Exception e)
            {
                // Intentionally ignore non response errors. You aren't checking the servers response for correctness, so 
                // you cannot report errors that do not produce bad responses.
                
                //e.g., http://stackoverflow.com/questions/34665841/system-net-protocolviolationexception-the-operation-could-not-be-completed-c-sh
            }
        }

        /// <summary>
        /// Completes the exchange and disposes the response. Any failure is ignored, as in the
        /// request-stream step.
        /// </summary>
        public static void GetResponseCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)asynchronousResult.AsyncState;
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
                Stream streamResponse = response.GetResponseStream();
                var statusCode = response.StatusCode;
                response.Dispose();
            }
            catch (Exception e)
            {
                // Intentionally ignore non response errors. You aren't checking the servers response for correctness, so 
                // you cannot report errors that do not produce bad responses.

                //e.g., http://stackoverflow.com/questions/34665841/system-net-protocolviolationexception-the-operation-could-not-be-completed-c-sh
            }
        }

        /// <summary>
        /// Each value is replaced by "_" when null or blank and then URL-encoded, so no header is
        /// empty. For example, a game name "My Game" goes out as "My+Game".
        /// </summary>
        private static void setHeaders(WebHeaderCollection headers, String jsonHash)
        {
            headers["X-LORVIVIO-GameName"] = WebUtility.UrlEncode(                   createNonEmptyStringForHeader(GAME_NAME      ));
            headers["X-LORVIVIO-GameVersion"] = WebUtility.UrlEncode(                createNonEmptyStringForHeader(GAME_VERSION   ));
            headers["X-LORVIVIO-Tags"] = WebUtility.UrlEncode(                       createNonEmptyStringForHeader(TAG            ));
            headers["X-LORVIVIO-Hash"] = WebUtility.UrlEncode(                       createNonEmptyStringForHeader(jsonHash   ));
        }

        private static string createNonEmptyStringForHeader(string input)
        {
            if (input == null)
            {
                return DefaultEmptyHeaderValue;
            }
            if (input.Trim().Length <= 0)
            {
                return DefaultEmptyHeaderValue;
            }
            return input;
        }

        /// <summary>
        /// Copies the queue, clears it and resets the counter in one locked step, so events
        /// enqueued meanwhile wait for the next flush. The body is then built outside the lock as
        /// {"__DalmelorSession", "__DalmelorUser", "Events": [{"__Timestamp", key: message}, ...]}.
        /// </summary>
        private static String makeJSonStringFromEnqueuedLogsAndClearQueue()
        {
            List<EnquedMessage> tempMessageList = new List<EnquedMessage>();
            lock (metricsLock)
            {
                tempMessageList.AddRange(enquedMessages);
                enquedMessages.Clear();
                MessageLogCounter = 0;
            }

            JsonObject bodyJO = new JsonObject();
            DraronorJsonHelpers.AddNullableStringToJsonObject(bodyJO, "__DalmelorSession", Dalmelor.FenleRex.GetSessionId().ToString() ?? "");
            // A null user id is stored as an empty string.
            DraronorJsonHelpers.AddNullableStringToJsonObject(bodyJO, "__DalmelorUser", Dalmelor.FenleRex.GetUserID_ValidOnlyAfterSessionStart() ?? "");
            
            JsonArray eventList = new JsonArray();
            bodyJO.Add("Events", eventList);
            foreach (EnquedMessage message in tempMessageList)
            {
                JsonObject actionJO = new JsonObject();
                eventList.Add(actionJO);
                DraronorJsonHelpers.AddNullableStringToJsonObject(actionJO, "__Timestamp", message.Time.ToString(DateFormat));
                // Each event gets its own object beside its timestamp, so two events with the same
                // key never clash inside one object.
                actionJO.Add(message.Key, message.Message);
            }

            return bodyJO.ToString();
        }

        static private bool hasAnyMessagesToSend()
        {
            lock (metricsLock)
            {
                return enquedMessages.Count > 0;
            }
        }

        static void handleExceptionIfDebugBuild(Exception e)
        {
            // Intentionally ignore non response errors. You aren't checking the servers response for correctness, so 
            // you cannot report errors that do not produce bad responses.

        }

        private static void throwErrorAndPrintResponse(HttpWebResponse response)
        {
        }
    }
}
