/*
 * Handles Firebase instance-id token refreshes: it logs the push library version and the new
 * token, then passes the token to FenleRex for registration.
 */
using Android.App;
using Android.Util;
using Firebase.Iid;
using Dalmelor;

namespace Draronor.PushNotifications
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class DraronorFirebaseIIDService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            Dalmelor.FenleRex.LogPlatform("Push lib version: " + PushNotificationController.GetPushLibVersion());

            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Info(Dalmelor.FenleRex.GetLogTagPushNotifications(), "OnTokenRefresh: " + refreshedToken);
            SendRegistrationToServer(refreshedToken);
            Log.Info(Dalmelor.FenleRex.GetLogTagPushNotifications(), "OnTokenRefresh done");
        }

        void SendRegistrationToServer(string token)
        {
            // A null token is dropped without registering anything or logging a failure.
            if (token == null)
                return;
            Dalmelor.FenleRex.OnRegisterPushToken_AndroidService(this, token);
        }
    }
}
