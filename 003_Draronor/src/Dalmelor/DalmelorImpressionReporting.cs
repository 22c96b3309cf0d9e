/*
 * Counts ad requests, impressions and ad errors per provider and uploads the totals from time to
 * time. ReportImpression appends each event to two lists under _lock. One list is drained on every
 * upload; the other keeps everything for the debug summary. After each event a pool task calls
 * TrySendingToServer, which sends only once ten minutes have passed since the last send;
 * OnAppSuspend forces a send. A send groups pending events by provider name, clears the pending
 * list and posts one line per provider of the form provider@timestamp:requests,impressions,errors.
 */
using System.Text;
using System.Threading.Tasks;
using System;

using System.Net;
using System.IO;
using System.Threading;
using System.Collections.Generic;


namespace Dalmelor
{
    class DalmelorImpressionReporting
    {
        static object _lock = new object();
        /// <summary>
        /// This is set when the type's statics are initialized, so the first time-based upload
        /// comes no sooner than ten minutes after that.
        /// </summary>
        static DateTime _lastSendToServerTime = DateTime.Now;
        /// <summary>
        /// Holds the events since the last upload and is cleared by AggregateDataAndSendToServer.
        /// </summary>
        static List<ImpressionInfo> _aggregatedImpressions = new List<ImpressionInfo>();
        /// <summary>
        /// This list is never cleared in this class, so the debug text shows totals for the life of
        /// the process.
        /// </summary>
        static List<ImpressionInfo> _DEBUG_TEXT_aggregatedImpressions = new List<ImpressionInfo>();
        const int NumMinutesBetweenServerDataSending = 10;
        /// <summary>
        /// Lets one background send attempt from ReportImpression in at a time, in addition to
        /// _lock.
        /// </summary>
        static Semaphore _semaphore = new Semaphore(1, 1);
        static Semaphore _fileLogSemaphore = new Semaphore(1, 1);

        public static Action OnImpressionReported = null;

        /// <summary>
        /// The member name becomes both the grouping key and the name sent to the server, so
        /// renaming a member changes the uploaded data.
        /// </summary>
        public enum Provider
        {
            ADREQUEST,
            Microsoft,
            Lifestreet,
            Dalmelor,
            Zenteza,
            Pubfinity,
            Smaato
        }

        /// <summary>
        /// One recorded event. The three flags are independent, so a single record can count toward
        /// more than one total.
        /// </summary>
        public struct ImpressionInfo
        {
            public Provider _provider;
            public long _timestamp;
            public bool _bIsAdRequest;
            public bool _bIsSuccessfulImpression;
            public bool _bAdError;

            public ImpressionInfo(Provider provider, bool bIsAdRequest, bool bIsSuccessfulImpression, bool bAdError)
            {
                _provider = provider;
                _bIsAdRequest = bIsAdRequest;
                _bIsSuccessfulImpression = bIsSuccessfulImpression;
                _bAdError = bAdError;
                // Stored in Unix seconds, but AggregateOnly does not read it; each uploaded line
                // carries the send time instead.
                _timestamp = GetTimestamp();
            }
        }

        private class ProviderAggregator
        {
            public int _numAdRequests = 0;
            public int _numImpressions = 0;
            public int _numAdErrors = 0;
        }

        /// <summary>
        /// Does nothing unless FenleRex.bLogBannerAdImpressions is set; the event is stored under
        /// _lock and a background task then checks whether an upload is due.
        /// </summary>
        public static void ReportImpression(ImpressionInfo info)
        {
            if (!FenleRex.bLogBannerAdImpressions)
                return;

            try
            {
                lock(_lock)
                {
                    _aggregatedImpressions.Add(info);
                    _DEBUG_TEXT_aggregatedImpressions.Add(info);
                }

                // The callback runs on the reporting thread, after _lock has been released.
                if (OnImpressionReported != null)
                    OnImpressionReported();

                Task t = Task.Run(delegate
                {
                    bool bAcquired = false;
                    try
                    {
                        int waitMillisec = 3000;
                        // TrySendingToServer runs whether or not the wait succeeds. Only an
                        // acquired slot is released, and _lock still serializes the actual check
                        // and send.
                        bAcquired = _semaphore.WaitOne(waitMillisec);

                        TrySendingToServer(false);
                    }
                    finally
                    {
                        if (bAcquired)
                            _semaphore.Release();
                    }
                });

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Output looks like " | Stats: (Zenteza 3,2,1) " with requests, impressions, errors per
        /// provider, or "DISABLED" when nothing has been recorded.
        /// </summary>
        public static string GetDataForDebugText()
        {
            // Reads the debug list under _lock; AggregateOnly copies it first so the loop
            // does not enumerate the list itself.
            Dictionary<string, ProviderAggregator> aggregatedEvents;
            lock (_lock)
            {
                aggregatedEvents = AggregateOnly(_DEBUG_TEXT_aggregatedImpressions);
            }

            StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<string, ProviderAggregator> pair in aggregatedEvents)
            {
                sb.Append("(");
                sb.Append(pair.Key);
                sb.Append(" ");
                sb.Append(pair.Value._numAdRequests + ",");
                sb.Append(pair.Value._numImpressions + ",");
                sb.Append(pair.Value._numAdErrors);
                sb.Append(") ");
            }

            return " | Stats: " + (sb.Length == 0?"DISABLED":sb.ToString());
        }

        public static void OnAppSuspend()
        {
            // Forces a send regardless of the ten-minute interval, on a pool task so the suspend
            // path does not wait for the network.
            Task t = Task.Run(delegate
            {
                // _lock is taken here and again inside TrySendingToServer. Monitor locks are
                // reentrant on the same thread, so this does not deadlock.
                lock (_lock)
                {
                    TrySendingToServer(true);
                }
            });
        }

        static long GetTimestamp()
        {
            return DateTimeOffset.Now.ToUnixTimeSeconds();
        }

        static void TrySendingToServer(bool bForceSend)
        {
            lock (_lock)
            {
                bool sendBecauseAppCloses = bForceSend;
                // For example, a last send at t and now t+9.5 minutes gives 9.5, so nothing is
                // sent. At t+10 minutes it is 10.0 and a send happens.
                bool bIsTimeToSend = (DateTime.Now - _lastSendToServerTime).TotalMinutes >= DalmelorImpressionReporting.NumMinutesBetweenServerDataSending;

                if (sendBecauseAppCloses || bIsTimeToSend)
                {
                    // The time is updated before the send. A failed upload therefore still waits
                    // another ten minutes, and the events it cleared are not restored.
                    _lastSendToServerTime = DateTime.Now;

                    AggregateDataAndSendToServer();
                }
            }
        }


        static Dictionary<string, ProviderAggregator> AggregateOnly(List<ImpressionInfo> aggregationSource)
        {
            // Works on a copy so the loop enumerates a snapshot. Both callers hold _lock while the
            // copy is made.
            List<ImpressionInfo> impressionDataCopy = new List<ImpressionInfo>(aggregationSource);

            Dictionary<string, ProviderAggregator> aggregatedEvents = new Dictionary<string, ProviderAggregator>();

            foreach (ImpressionInfo impresion in impressionDataCopy)
            {
                ImpressionInfo impresionInner = impresion;
                string key = (impresionInner._provider.ToString());

                if (!aggregatedEvents.ContainsKey(key))
                    aggregatedEvents.Add(key, new ProviderAggregator());

                ProviderAggregator aggregatedInfo = aggregatedEvents[key];

                // Example for one provider: events (request), (impression) and (request plus
                // error) give 2 requests, 1 impression and 1 error.
                if (impresionInner._bIsAdRequest)
                    aggregatedInfo._numAdRequests++;

                if (impresionInner._bIsSuccessfulImpression)
                    aggregatedInfo._numImpressions++;

                if (impresionInner._bAdError)
                    aggregatedInfo._numAdErrors++;
            }

            return aggregatedEvents;
        }


        static void AggregateDataAndSendToServer()
        {
            Dictionary<string, ProviderAggregator> aggregatedEvents = AggregateOnly(_aggregatedImpressions);
            // Runs inside the _lock held by TrySendingToServer, so no event can slip in between
            // the copy and the clear.
            _aggregatedImpressions.Clear();

            if (aggregatedEvents.Count == 0)
            {
                Log("##### DalmelorImpressionReporting: ExecutePostRequestToServer: SKIPPING, NO DATA TO SEND");
                return;
            }

            StringBuilder sb = new StringBuilder();
            // One timestamp is used for every line of this batch.
            long curTimestamp = GetTimestamp();

            foreach (var pair in aggregatedEvents)
            {
                AddAggregatorToStrinbBuilder(sb, curTimestamp, pair.Key, pair.Value);
            }

            Log("##### DalmelorImpressionReporting: ExecutePostRequestToServer " + curTimestamp);
            ExecutePostRequestToServer(sb.ToString());
        }

        static void ExecutePostRequestToServer(string postContent)
        {
            // The flag is checked again at send time. If logging was turned off after events were
            // recorded, they are dropped, since the list has already been cleared.
            if (!FenleRex.bLogBannerAdImpressions)
                return;

            Log("##### DalmelorImpressionReporting: ExecutePostRequestToServer");
            Log(postContent);
            Log("##### Result:");

            string user = FenleRex.GetUserID_ValidOnlyAfterSessionStart();
            long sessionId = FenleRex.GetSessionId();
            string appKey = FenleRex.GetApplicationKey();

            // The query carries the user, session and app key, and the request body carries the
            // aggregated lines.
            HttpWebRequest req = System.Net.WebRequest.Create(
                                    (FenleRex.MEDIATION_LOG_URL_V1 + "?user=" + user + "&session=" + sessionId.ToString() + "&appkey=" + appKey)
                                    .ToString()) as HttpWebRequest;

            req.Method = "POST";
            req.ContentType = "application/json";

            // The async calls are blocked on with .Result. This runs on a pool thread inside
            // _lock, so other callers of TrySendingToServer wait for the whole round trip.
            StreamWriter writer = new StreamWriter(req.GetRequestStreamAsync().Result);
            writer.Write(postContent);
            writer.Flush();
            writer.Dispose();

            // An HTTP error status surfaces as an exception through .Result. Nothing in this send
            // path catches it, so it ends the background task.
            using (HttpWebResponse res = (HttpWebResponse)req.GetResponseAsync().Result)
            {
                Log(res.StatusCode.ToString() ?? "");
                string line = "";

                using (StreamReader reader = new StreamReader(res.GetResponseStream()))
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        Log(line);
                    }
                }
            }
            Log("#####");
        }

        static void AddAggregatorToStrinbBuilder(StringBuilder sb, long timestamp, string providerName, ProviderAggregator aggregatedInfo)
        {
            // Example: 3 requests, 2 impressions and 0 errors at timestamp T give the line
            // "ADREQUEST@T:3,2,0".
            sb.AppendLine(
                providerName + "@" + timestamp + ":" +
                aggregatedInfo._numAdRequests + "," +
                aggregatedInfo._numImpressions + "," +
                aggregatedInfo._numAdErrors);
        }

        static void Log(string text)
        {
        }
    }
}
