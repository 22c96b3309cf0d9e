/*
 * Passes push-notification data from Android services to the backend in two steps. Service
 * callbacks only write a token or a clicked push id into the default shared preferences. Update,
 * driven by the game loop, counts down sixty seconds and then starts pool tasks that read, remove
 * and send those values. A token goes out as a PUT with user, app key, country, locale and
 * time-zone parameters; a click goes out as a GET with session, action and promo id. A token that
 * cannot be sent is written back so a later check retries it, while a click id is removed before
 * sending and not restored.
 */
using Android.Content;
using Android.Preferences;
using Draronor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Dalmelor
{
    public class PushNotificationsDataFields
    {
        public const string Id = "lorvivioId";
        public const string Title = "lorvivioTitle";
        public const string Body = "lorvivioBody";
        public const string PromoId = "lorvivioPromoId";
        public const string PromoEnabled = "lorvivioPromoEnbl";
        public const string ClickAction = "lorvivioClickAction";
    }

    class DalmelorPushNotifications
    {
        public enum PushAction
        {
            view,
            click
        };

        /// <summary>
        /// Holds the seconds left before the next check. It starts at 0, so the first Update with a
        /// positive delta runs the check, and TryHandlingPushTasksAsSoonAsPossible sets -1 for the
        /// same effect.
        /// </summary>
        static double _timeUntilNextTokenCheckInSeconds;
        const double _timeBetweenTokenChecksInSeconds = 60;

        internal static void TryHandlingPushTasksAsSoonAsPossible()
        {
            _timeUntilNextTokenCheckInSeconds = -1;
        }

        //background thread, registering push token
        internal static void OnRegisterPushToken_AndroidService(Context context, string token)
        {
            // Empty tokens are ignored, so they never overwrite a pending one.
            if (token == null || token.Length == 0)
                return;

            try
            {
                //setting preferences value, which will be read back later to perform the needed operations
                var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
                // Commit writes synchronously, so the value is stored before the service callback
                // returns.
                editor.PutString(GetTokenToRegisterToBackendPrefsKey(), token);
                editor.Commit();
            }
            catch (Exception ex)
            {
                DraronorEventLogger.LogBlocking("Custom Error", "OnRegisterPushToken_AndroidService: error: " + ex.StackTrace.ToString(), true);
            }

        }

        //background thread, push clicked action
        internal static void OnPushClickAction_AndroidService(Context context, string pushId)
        {
            try
            {
                // An empty id is ignored, so it never overwrites a click still waiting to be sent.
                if (pushId == null || pushId.Length == 0)
                    return;

                //setting preferences value, which will be read back later to perform the needed operations
                var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
                editor.PutString(GetClickActionPushIdKey(), pushId);
                editor.Commit();
            }
            catch (Exception ex)
            {
                DraronorEventLogger.LogBlocking("Custom Error", "OnPushClickAction_AndroidService: error: " + ex.StackTrace.ToString(), true);
            }
        }

        /// <summary>
        /// Writers and readers share these key strings. Changing one leaves any value stored under
        /// the old key unread.
        /// </summary>
        internal static string GetTokenToRegisterToBackendPrefsKey()
        {
            return "dalmelorTokenToRegisterToBackend";
        }

        internal static string GetClickActionPushIdKey()
        {
            return "dalmelorClickActionPushIdKey";
        }

        internal static void Update(double deltaTime)
        {
            // With deltaTime 0.016 per frame, the counter falls from 60 to below 0 after about
            // 3750 frames and then resets to 60.
            _timeUntilNextTokenCheckInSeconds -= deltaTime;

            if (_timeUntilNextTokenCheckInSeconds < 0)
            {
                _timeUntilNextTokenCheckInSeconds = _timeBetweenTokenChecksInSeconds;
                TryRegisteringTokenToBackendAsync();
                TryReportingActions();
            }
        }

        static void TryRegisteringTokenToBackendAsync()
        {
            // Registration needs a valid session. Without one the token simply stays in
            // preferences for a later tick.
            if (FenleRex.IsValidSessionId)
            {
                Task t = Task.Run(async delegate
                {
                    await CheckIfTokenExistsAndRegister_WorkerThread();
                });
            }
        }

        static void TryReportingActions()
        {
            // Clicks also wait while a session restart is pending, because the click is sent with
            // the current session id.
            if (FenleRex.IsValidSessionId && !FenleRex.IsSessionRestartPending())
            {
                Task t = Task.Run(async delegate
                {
                    await CheckIfClickActionExistsAndSendToServer_WorkerThread();
                });
            }
        }

        static string GetAndResetClickActionPushId()
        {
            try
            {                
                // The services wrote through their own Context, but GetDefaultSharedPreferences
                // maps both to the same app-wide file.
                var prefs = PreferenceManager.GetDefaultSharedPreferences(FenleRex.AppActivity);

                if (null != prefs)
                {
                    string clickActionName = GetClickActionPushIdKey();
                    string tokenRead = prefs.GetString(clickActionName, "");

                    if (tokenRead != null && tokenRead.Length > 0)
                    {
                        var editor = prefs.Edit();
                        // Removing the key after reading makes this take-once: a second call
                        // returns null until a service stores a new id.
                        editor.PutString(clickActionName, "");
                        editor.Remove(clickActionName);
                        editor.Commit();
                        return tokenRead;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    DraronorEventLogger.LogBlocking("Custom Error", "GetAndResetClickActionPushId: null prefs", true);
                    return null;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    DraronorEventLogger.LogBlocking("Custom Error", "GetAndResetClickActionPushId: error: " + ex.StackTrace.ToString(), true);
                }
                catch { }
            }

            // Reached only when an exception was caught above.
            return null;
        }



        static async Task CheckIfClickActionExistsAndSendToServer_WorkerThread()
        {
            string pushId = GetAndResetClickActionPushId();

            if (pushId != null && pushId.Length > 0)
            {
                await SendPushActionToServer_WorkerThread(pushId, PushAction.click);
            }
        }

        //worker thread only
        static async Task CheckIfTokenExistsAndRegister_WorkerThread()
        {
            if (null == FenleRex.AppActivity)
                return;

            try
            {
                string tokenKey = GetTokenToRegisterToBackendPrefsKey();
                var prefs = PreferenceManager.GetDefaultSharedPreferences(FenleRex.AppActivity);

                // The token is removed before the upload is attempted. The send path writes it
                // back when it cannot complete.
                string tokenRead = prefs.GetString(tokenKey, "");

                //deleting off the prefs the value read so we don't read it again next time
                var editor = prefs.Edit();
                editor.PutString(tokenKey, "");
                editor.Remove(tokenKey);
                editor.Commit();

                //non empty token read
                if (tokenRead != null && tokenRead.Length > 0)
                {
                    await SendPushNotificationRegistrationToServer_WorkerThread(tokenRead);
                }
            }
            catch (Exception ex)
            {
                DraronorEventLogger.LogBlocking("Custom Error", "CheckIfTokenExistsAndRegister_WorkerThread: error: " + ex.StackTrace.ToString(), true);
            }
        }

        //puts the token back so a later check registers it, unless a newer one was stored meanwhile
        static void RestoreTokenToRegisterToBackend(string token)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(FenleRex.AppActivity);
            string tokenKey = GetTokenToRegisterToBackendPrefsKey();
            // Example: token A is taken, and a service stores B during the failed upload. B is
            // kept and A is dropped.
            if (string.IsNullOrEmpty(prefs.GetString(tokenKey, "")))
            {
                var editor = prefs.Edit();
                editor.PutString(tokenKey, token);
                editor.Commit();
            }
        }

        static async Task SendPushNotificationRegistrationToServer_WorkerThread(string token)
        {
            LogPlatform("SendPushNotificationRegistrationToServer_WorkerThread: start");

            if (FenleRex.IsDebugModeEnabled && !FenleRex.WasInitialized)
                throw new Exception("Dalmelor::SendPushNotificationRegistrationToServer_WorkerThread called before fenlerex was initialized, must be init first to set server URL!");

            // Without a session the token is restored before returning. In debug mode the throw
            // comes after the restore, so the token is kept either way.
            if (!FenleRex.IsValidSessionId || FenleRex.stateData == null)
            {
                LogPlatform("SendPushNotificationRegistrationToServer_WorkerThread: invalid session or state");
                if (token != null && token.Length > 0)
                    RestoreTokenToRegisterToBackend(token);
                if (FenleRex.IsDebugModeEnabled)
                    throw new Exception("Dalmelor::SendPushNotificationRegistrationToServer_WorkerThread invalid session or state");

                return;
            }

            if (token == null || token.Length == 0)
            {
                LogPlatform("SendPushNotificationRegistrationToServer_WorkerThread: invalid token");
                return;
            }


            try
            {
                DalmelorDeviceAndUserPlatformHelpers.GetTwoLetterCountryGeoCountryCode_PlatformImplementation();

                StringBuilder sb = new StringBuilder(FenleRex.PUSH_TOKEN_REGISTER_URL);
                sb.Append("?user=");
                // The user and app key are URL-encoded. Country, locale and time zone go through
                // FenleRex.Base64Encode instead.
                sb.Append(WebUtility.UrlEncode(FenleRex.stateData.UserId));
                sb.Append("&appkey=");
                sb.Append(WebUtility.UrlEncode(FenleRex.applicationKey));
                sb.Append("&countrycode=");
                sb.Append(FenleRex.Base64Encode(DalmelorDeviceAndUserPlatformHelpers.GetTwoLetterCountryGeoCountryCode_PlatformImplementation()));
                sb.Append("&localecode=");
                sb.Append(FenleRex.Base64Encode(FenleRex.GetLanguageCode()));
                sb.Append("&timezone=");
                sb.Append(FenleRex.Base64Encode(GetJavaCompatibleTimezoneOffset()));

                LogPlatform("SendPushNotificationRegistrationToServer_WorkerThread: backend call start");


                WebRequest req = WebRequest.Create(sb.ToString());
                req.Method = "PUT";
                req.ContentType = "application/json";

                // The body is the literal prefix "token:" followed by the token, encoded as UTF-8.
                var buffer = Encoding.UTF8.GetBytes("token:" + token);

                using (var stream = await req.GetRequestStreamAsync())
                {
                    stream.Write(buffer, 0, buffer.Length);
                }

                // The reply is scanned for the word error. In debug mode a match throws and lands
                // in the catch below.
                using (StreamReader reader = new StreamReader((await req.GetResponseAsync()).GetResponseStream(), Encoding.UTF8))
                {
                    CheckIfErrorInResponse("SendPushNotificationRegistrationToServer_WorkerThread", reader);
                }

                LogPlatform("SendPushNotificationRegistrationToServer_WorkerThread: backend call finished");
            }
            catch (Exception e)
            {
                string message = "SendPushNotificationRegistrationToServer_WorkerThread: exception: " + e.ToString();
                LogPlatform(message);
                // Any caught failure puts the token back for the next tick. In release mode an
                // error reply is only logged, so that token counts as sent.
                RestoreTokenToRegisterToBackend(token);
                if (FenleRex.IsDebugModeEnabled)
                    throw new Exception(message);
            }
        }

        static async Task SendPushActionToServer_WorkerThread(string promoId, PushAction action)
        {
            LogPlatform("SendPushActionToServer_WorkerThread: start, action: " + action.ToString());

            if (FenleRex.IsDebugModeEnabled && !FenleRex.WasInitialized)
                throw new Exception("Dalmelor::SendPushActionToServer_WorkerThread called before fenlerex was initialized, must be init first to set server URL!");

            if (!FenleRex.IsValidSessionId || FenleRex.stateData == null)
            {
                LogPlatform("SendPushActionToServer_WorkerThread: invalid session or state");
                if (FenleRex.IsDebugModeEnabled)
                    throw new Exception("Dalmelor::SendPushActionToServer_WorkerThread invalid session or state");

                return;
            }

            if (promoId == null || promoId.Length == 0)
            {
                LogPlatform("SendPushNotificationRegistrationToServer_WorkerThread: invalid token");
                return;
            }


            try
            {
                DalmelorDeviceAndUserPlatformHelpers.GetTwoLetterCountryGeoCountryCode_PlatformImplementation();

                StringBuilder sb = new StringBuilder(FenleRex.PUSH_LOG_URL);
                sb.Append("?session=");
                // Uses the invariant culture, so the number's text does not depend on the device
                // culture.
                sb.Append(WebUtility.UrlEncode(FenleRex.GetSessionId().ToString(CultureInfo.InvariantCulture)));
                sb.Append("&action=");
                sb.Append(WebUtility.UrlEncode(action.ToString()));
                sb.Append("&promo=");
                sb.Append(WebUtility.UrlEncode(promoId.ToString()));

                LogPlatform("SendPushActionToServer_WorkerThread: starting web call");
                WebRequest req = WebRequest.Create(sb.ToString());
                req.Method = "GET";

                // The promo id was already removed from preferences, so a failure from here on
                // loses that click.
                using (StreamReader reader = new StreamReader((await req.GetResponseAsync()).GetResponseStream(), Encoding.UTF8))
                {
                    CheckIfErrorInResponse("SendPushActionToServer_WorkerThread", reader);
                }
                LogPlatform("SendPushActionToServer_WorkerThread: web call finished");
            }
            catch (Exception e)
            {
                string message = "SendPushActionToServer_WorkerThread: exception: " + e.ToString();
                LogPlatform(message);
                if (FenleRex.IsDebugModeEnabled)
                    throw new Exception(message);
            }
        }

        /// <summary>
        /// Reads the reply in 512-character chunks and checks each chunk, ignoring case, for
        /// "error". Outside debug mode a match is only logged and reading continues to the end.
        /// </summary>
        static void CheckIfErrorInResponse(string message, StreamReader sr)
        {
            const int bufferSize = 512;
            char[] chars = new char[bufferSize];

            int numberOfCharactersRead = sr.Read(chars, 0, bufferSize);

            while (numberOfCharactersRead > 0)
            {
                string text = new string(chars, 0, numberOfCharactersRead);

                if (text != null && text.ToLower().Contains("error"))
                {
                    string error = message + " :  Dalmelor api error: " + text.ToString();

                    LogPlatform(error);

                    if (FenleRex.IsDebugModeEnabled)
                        throw new DalmelorException(error);
                }

                numberOfCharactersRead = sr.Read(chars, 0, bufferSize);
            }
        }

        static void LogPlatform(string message)
        {
            // Writes a verbose Android log entry under FenleRex's push-notification tag.
            Android.Util.Log.Verbose(FenleRex.GetLogTagPushNotifications(), message);
        }

        static string GetJavaCompatibleTimezoneOffset()
        {
            TimeSpan localOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            // The sign is added as a literal because custom TimeSpan formats print only the
            // magnitude. For example, -5:30 gives "UTC-05:30", +1:00 gives "UTC+01:00" and zero
            // gives "UTC+00:00".
            string offsetString =
                    localOffset.ToString(String.Format("{0}hh\\:mm", (localOffset < System.TimeSpan.Zero ? @"\-" : @"\+")), CultureInfo.InvariantCulture);

            return "UTC" + offsetString;
        }
    }
}
