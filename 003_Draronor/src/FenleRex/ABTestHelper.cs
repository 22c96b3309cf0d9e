/*
 * Collects A/B test events in a static list alongside session-time and app-start counters, and
 * posts them as text lines to an analytics endpoint. The user, session, app key and test option go
 * in the query string. Sending happens only when a test is assigned, and a flag stops sends from
 * overlapping. On a "status:ok" reply only the part that was sent is subtracted, so anything
 * logged during the request stays for the next send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.Serialization;
using System.Globalization;

namespace FenleRex
{
	[DataContract]
	public class TestOption
	{
	    [DataMember]
		public string optkey;

	    [DataMember]
		public string name;

        [DataMember]
        public Dictionary<string, Object> variables;
	}

	public class ABTestEvent
	{
		public string EventName;
		public string EventTimeStamp;

		public override string ToString ()
		{
			// Each logged event counts once, as "name@<unix seconds>:1".
			return EventName + "@" + EventTimeStamp + ":1";
		}
	}

	public static class ABTestHelper
	{

		private const string HttpMethod = "POST";
		private const string ContentType = "application/json";

		private static List<ABTestEvent> ABTestEvents = new List<ABTestEvent> ();

		private static HttpWebRequest sessionReq = null;

		private const string ANALYTICS_URL = "https://data.analytics-host.example/abtest/v1/log";

		public static TestOption CurrentTest = null;

		public static long SessionTimeSinceLastSend = 0;

		public static bool LeftTheApp = false;
		public static int AppStarts = 0;

		private static bool sendingInProgress = false;

        public static bool IsClientInTest()
        {
            return CurrentTest != null;
        }

        public static bool IsTestOptionAvailable(string testOption)
        {
            return (CurrentTest != null && CurrentTest.name == testOption);
        }

		public static void LogEvent(string parameter)
		{
			ABTestEvent ev = new ABTestEvent ();
			ev.EventName = parameter;
			ev.EventTimeStamp = new DateTimeOffset (DateTime.UtcNow).ToUnixTimeSeconds().ToString();
			ABTestEvents.Add (ev);
		}

		public static void IncreaseSessionTime(long delta)
		{
			SessionTimeSinceLastSend += delta;
		}

		/// <summary>
		/// Being async void, its errors never reach the caller; the catch exists so
		/// sendingInProgress is cleared and later sends can run.
		/// </summary>
		public static async void SendABTestAnalytics()
		{
			if (sendingInProgress || CurrentTest == null)
				return;

			sendingInProgress = true;

			try {

				var url = new StringBuilder (ANALYTICS_URL);
				url.Append ("?");
				url.Append ("user=");
				url.Append (WebUtility.UrlEncode (Dalmelor.FenleRex.GetUserID_ValidOnlyAfterSessionStart ()));
				url.Append ("&session=");
				url.Append (WebUtility.UrlEncode (Dalmelor.FenleRex.GetSessionId ().ToString(CultureInfo.InvariantCulture)));
				url.Append ("&appkey=");
				url.Append (WebUtility.UrlEncode (Dalmelor.FenleRex.GetApplicationKey ()));
				url.Append ("&optkey=");
				url.Append (WebUtility.UrlEncode (CurrentTest.optkey));

				sessionReq = WebRequest.Create (url.ToString ()) as HttpWebRequest;
				sessionReq.Method = HttpMethod;
				sessionReq.ContentType = ContentType;

				// Blocks the calling thread until the request stream is ready.
				var writer = new StreamWriter (sessionReq.GetRequestStreamAsync ().Result);
				var timestamp = new DateTimeOffset (DateTime.UtcNow).ToUnixTimeSeconds().ToString();
				// Snapshots of what goes into this body, so a success removes only these events
				// and amounts and keeps anything added during the await.
				var sentTime = SessionTimeSinceLastSend;
				var sentStarts = AppStarts;
				var sentCount = ABTestEvents.Count;
                var delta = sentTime.ToString(CultureInfo.InvariantCulture);

				writer.WriteLine ("session.time@" + timestamp + ":" + delta);
				writer.WriteLine ("session.app.start@" + timestamp + ":" + sentStarts.ToString());

				foreach (var ev in ABTestEvents) {
					writer.WriteLine (ev.ToString());
				}
				writer.Flush ();
				writer.Dispose ();

				using (var response = await sessionReq.GetResponseAsync())
				{
					using (var reader = new StreamReader(response.GetResponseStream()))
					{
						string nextLine = "";
						while ((nextLine = reader.ReadLine()) != null)
						{
							if (nextLine == "status:ok") {
								ABTestEvents.RemoveRange (0, sentCount);
								SessionTimeSinceLastSend -= sentTime;
								AppStarts -= sentStarts;
								// Zeroed so that a second "status:ok" line subtracts nothing more.
								sentCount = 0;
								sentTime = 0;
								sentStarts = 0;
							}
						}

						// Without a "status:ok" line nothing is cleared, and the data goes out
						// again in the next send along with newer totals.
						sendingInProgress = false;
					}
				}
			} catch (Exception) {
				sendingInProgress = false;
			}
		}

	}
}
