/*
 * Stands in for Firebase (Firebase.Iid, Firebase.Messaging, Firebase.Analytics). The instance-id
 * token is a random token made once and kept in the data folder. No messaging server reaches
 * this process, so a message arrives only when the host hands one to a messaging service.
 * Analytics events and screens print one line each while collection is on.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Iid
{
    public partial class FirebaseInstanceIdService : Service
    {
        /// <summary>
        /// Called when a new token has been made.
        /// </summary>
        public virtual void OnTokenRefresh()
        {
        }
    }

    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        static readonly FirebaseInstanceId instance = new FirebaseInstanceId();

        FirebaseInstanceId()
        {
        }

        public static FirebaseInstanceId Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The same token on every start, until the data folder is cleared.
        /// </summary>
        public string Token
        {
            get { return AppData.PersistedId("firebase_token", () => Guid.NewGuid().ToString("N") + ":" + Guid.NewGuid().ToString("N")); }
        }
    }
}

namespace Firebase.Messaging
{
    public partial class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public partial class RemoteMessage : Java.Lang.Object
    {
        readonly Dictionary<string, string> data = new Dictionary<string, string>();

        /// <summary>
        /// A message whose data payload is the bundle's string values.
        /// </summary>
        public RemoteMessage(Bundle bundle)
        {
            foreach (KeyValuePair<string, object> pair in bundle.Values)
            {
                string value = pair.Value as string;
                if (value != null)
                    data[pair.Key] = value;
            }
        }

        public IDictionary<string, string> Data
        {
            get { return data; }
        }
    }
}

namespace Firebase.Analytics
{
    public sealed partial class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        bool collectionEnabled = true;

        FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            return instance;
        }

        public void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collectionEnabled = enabled;
        }

        /// <summary>
        /// Prints "[FirebaseAnalytics] event NAME Bundle[{...}]"; nothing while collection is off.
        /// </summary>
        public void LogEvent(string name, Bundle parameters)
        {
            if (!collectionEnabled)
                return;
            AppData.Print("FirebaseAnalytics", "event " + name + " " + (parameters == null ? "Bundle[{}]" : parameters.ToString()));
        }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
        {
            if (!collectionEnabled)
                return;
            AppData.Print("FirebaseAnalytics", "screen " + screenName + " (" + (screenClassOverride ?? activity.GetType().Name) + ")");
        }
    }
}
