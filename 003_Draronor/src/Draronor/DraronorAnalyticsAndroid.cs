/*
 * The Android backend of DraronorAnalytics: Firebase Analytics. Initialize picks whether this run
 * is sampled, switches collection on or off to match, and then releases the queued messages.
 * Events become a Firebase event named after the first parameter, with the other parameters as
 * "p2", "p3" and "value"; screens are set as the current screen of the activity. Nothing is sent
 * while analytics are disabled for this run.
 */
using Android.App;
using Android.OS;
using Firebase.Analytics;

namespace Draronor
{
    internal class DraronorAnalyticsAndroid : DraronorAnalytics
    {
        private const string Param2 = "p2";
        private const string Param3 = "p3";
        private const string ParamValue = "value";

        private static Activity _activity;
        private static FirebaseAnalytics _firebaseAnalytics;

        /// <summary>
        /// Call once the activity exists. Messages logged before this stay queued and are sent with
        /// the next message after it.
        /// </summary>
        public static void Initialize<T>(DraronorActivity<T> activity, int samplingPercent) where T : JalviNo
        {
            _activity = activity;
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(activity);

            SetAnalyticsEnabledBasedOnPercent(samplingPercent);
            _firebaseAnalytics.SetAnalyticsCollectionEnabled(_areAnalyticsEnabled);

            ((DraronorAnalyticsAndroid)Instance).OnAnalyticsInitialized();
        }

        /// <summary>
        /// Firebase batches and uploads on its own schedule, so there is nothing to push here.
        /// </summary>
        public override void FlushAsync()
        {
            Dalmelor.FenleRex.LogPlatform("Analytics::FlushAsync: left to Firebase's own upload schedule");
        }

        protected override void LogEventScreenView(string screenName)
        {
            if (!CanSend())
                return;

            // Firebase only takes the current screen on the UI thread.
            _activity.RunOnUiThread(() => _firebaseAnalytics.SetCurrentScreen(_activity, screenName, null));
        }

        protected override void LogEvent(string param1)
        {
            Send(param1, new Bundle());
        }

        protected override void LogEvent(string param1, string param2)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(Param2, param2);
            Send(param1, bundle);
        }

        protected override void LogEvent(string param1, string param2, string param3)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(Param2, param2);
            bundle.PutString(Param3, param3);
            Send(param1, bundle);
        }

        protected override void LogEvent(string param1, int numeric)
        {
            Bundle bundle = new Bundle();
            bundle.PutLong(ParamValue, numeric);
            Send(param1, bundle);
        }

        protected override void LogEvent(string param1, string param2, int numeric)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(Param2, param2);
            bundle.PutLong(ParamValue, numeric);
            Send(param1, bundle);
        }

        protected override void LogEvent(string param1, string param2, string param3, int numeric)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(Param2, param2);
            bundle.PutString(Param3, param3);
            bundle.PutLong(ParamValue, numeric);
            Send(param1, bundle);
        }

        private static bool CanSend()
        {
            return _areAnalyticsEnabled && _firebaseAnalytics != null;
        }

        /// <summary>
        /// The event name must follow Firebase's naming rules; a name that breaks them is reported
        /// in the platform log and dropped instead of failing the caller.
        /// </summary>
        private void Send(string eventName, Bundle bundle)
        {
            if (!CanSend())
                return;

            try
            {
                ValidateParamName(eventName);
            }
            catch (System.Exception e)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::LogEvent: dropped '" + eventName + "': " + e.Message);
                return;
            }

            _firebaseAnalytics.LogEvent(eventName, bundle);
        }
    }
}
