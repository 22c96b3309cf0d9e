/*
 * Handles a game launch that may have come from a push notification tap. Initialize first checks
 * Google Play services, showing a resolution dialog or an alert when they are missing, and reads
 * promotion extras from the launching intent only when they are available. A promotion push
 * reports its re-engagement id as a click and, when its enabled flag is true, opens the store at
 * the URL it carries; regular pushes, which lack these extras, are ignored. Failures while reading
 * the intent are logged through DraronorEventLogger instead of being thrown.
 */
using System;
using Android.Content;
using Android.App;
using Android.Gms.Common;
using Android.Util;
using Microsoft.Xna.Framework;
using Dalmelor;
using Android.Widget;
using Android.Views;

namespace Draronor.PushNotifications
{
    public class PushNotificationController
    {
        /// <summary>
        /// Request code passed with the Play services error dialog so its activity result can be
        /// told apart from others.
        /// </summary>
        public const int ACTIVITY_REQUEST_GOOGLE_PLAY_SERVICES = 275;

        static public int GetPushLibVersion()
        {
            return 1;
        }

        public static void Initialize(Activity activity, Intent intent)
        {
            // True means services are available, so the intent is examined only in that case; the
            // check itself runs outside the try block.
            bool playError = IsPlayServicesAvailbleYet();
            try
            {
                if (playError)
                    CheckIfGameWasStartedByPushNotification(intent);
            }
            catch (Exception e)
            {
                DraronorEventLogger.LogAsync(nameof(PushNotificationController), "PushNotificationController::Initialize failed: " + e.ToString() + " ## ", true);
            }
        }

        public static void CheckIfGameWasStartedByPushNotification(Intent intent)
        {
            LogPushClickAndOpenStoreIfNeeded(intent);
        }

        private static void LogPushClickAndOpenStoreIfNeeded(Intent intent)
        {
            if (intent == null)
            {
                Log.Verbose(Dalmelor.FenleRex.GetLogTagPushNotifications(), "LogPushClickAndOpenStoreIfNeeded: null intent");
                return;
            }
            string bBannerPromoEnabled = GetStringSafeFromIntent(intent, "rsgPromoEnbl");

            // Missing extras come back empty, so the length test is what separates promotion
            // pushes from regular ones. Example: "false" still reports the click but does not open
            // the store, while "TRUE" also opens it because the value is lowercased.
            if (bBannerPromoEnabled != null && bBannerPromoEnabled.Length > 0) // if null means regular push and we don't want to do analytics nor cross promo
            {
                Log.Verbose(Dalmelor.FenleRex.GetLogTagPushNotifications(), "Cross promo?: " + bBannerPromoEnabled);

                string reEngegamentId = GetStringSafeFromIntent(intent, "rsgPromoId");
                // The store step below runs even when the id is missing; only the click report is
                // replaced by an error event.
                if (reEngegamentId != null && reEngegamentId.Length > 0)
                    Dalmelor.FenleRex.OnPushClickAction_AndroidService(Microsoft.Xna.Framework.Game.Activity, reEngegamentId);
                else
                    DraronorEventLogger.LogAsync(nameof(PushNotificationController), "OnDataRecievedFromPushNotification: bad reEngegamentId", true);

                if (bBannerPromoEnabled != null)
                {
                    if (bBannerPromoEnabled.ToLower().CompareTo("true") == 0)
                    {
                        Log.Verbose(Dalmelor.FenleRex.GetLogTagPushNotifications(), "Opening store");

                        string storePath = GetStringSafeFromIntent(intent, "rsgClickAction");
                        if (storePath != null && storePath.Length > 0)
                            Dalmelor.FenleRex.DetectAndLaunchStoreUsingFullMarketURL(storePath);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a missing extra to an empty string, so callers never receive null from here.
        /// </summary>
        private static string GetStringSafeFromIntent(Intent intent, string key)
        {
            string s = intent.GetStringExtra(key);
            if (s == null)
                s = "";
            return s;
        }

        /// <summary>
        /// Returns true only when both availability queries report Success; every other path
        /// returns false.
        /// </summary>
        private static bool IsPlayServicesAvailbleYet()
        {
            GoogleApiAvailability googleAPI = GoogleApiAvailability.Instance;
            int resultCode = googleAPI.IsGooglePlayServicesAvailable(Android.App.Application.Context);

            if (resultCode != ConnectionResult.Success)
            {
                // A user-resolvable error returns false once the Play services dialog is shown.
                if (googleAPI.IsUserResolvableError(resultCode))
                    if (googleAPI.ShowErrorDialogFragment((Activity)Game.Activity, resultCode, ACTIVITY_REQUEST_GOOGLE_PLAY_SERVICES))
                        return false;

                AlertDialog.Builder builder = new AlertDialog.Builder((Android.Content.Context)Game.Activity);
                builder.SetCancelable(false);
                builder.SetTitle("Google play services not supported, game may not work as expected: " + googleAPI.GetErrorString(resultCode));
                builder.SetPositiveButton("OK", (object dialog, DialogClickEventArgs whichButton) => { });
                builder.Show();
                return false;
            }

            if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Android.App.Application.Context) != ConnectionResult.Success)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder((Android.Content.Context)Game.Activity);
                builder.SetCancelable(false);
                builder.SetTitle("Google play games not supported, game may not work as expected!");
                builder.SetPositiveButton("OK", (object dialog, DialogClickEventArgs whichButton) => { });

                var content = new LinearLayout((Android.Content.Context)Game.Activity);
                content.Orientation = Orientation.Vertical;
                builder.SetView(content);
                builder.Show();
                return false;
            }
            return true;
        }
    }
}
