/*
 * Collects facts about the device and user on Android: a language tag, a two-letter country code,
 * a user id and a one-line description of the device. Each platform query is wrapped so that a
 * failing call falls back to a fixed value instead of throwing. The fallbacks are "en-US", "US", a
 * random 32-character id, or a "NULL" or "BadString ##" placeholder. The user id tries the
 * advertising id on a worker thread first, then the Android secure id, and only then generates
 * one. No method keeps state, so a generated id is not remembered and is built afresh on each
 * call.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Text;

using Draronor;
using Newtonsoft.Json.Linq;
using Java.Security;
using Java.Security.Spec;

namespace Dalmelor
{
    class DalmelorDeviceAndUserPlatformHelpers
    {
        internal static string GetLanguageCode_PlatformImplementation()
        {
            // This value is returned when the Locale lookup throws. On success the result is the
            // language, a dash and the country, so "fr" and "CA" give "fr-CA".
            string defaultCode = "en-US";

            try
            {
                defaultCode = Java.Util.Locale.Default.Language + "-" + Java.Util.Locale.Default.Country;
            }
            catch { }

            return defaultCode;
        }


        public static string GetTwoLetterCountryGeoCountryCode_PlatformImplementation()
        {
            string countryCode = null;
            try
            {
                // API level 24 (N) and later expose a locale list, whose first entry is the
                // preferred locale. Older levels only have the single Locale property.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                    countryCode = Android.App.Application.Context.Resources.Configuration.Locales.Get(0).Country;
                else
                    countryCode = Android.App.Application.Context.Resources.Configuration.Locale.Country;
            }
            catch { }

            // A thrown exception and an empty country both fall through to "US", so callers always
            // get a non-empty code.
            if (countryCode == null || countryCode.Length == 0)
                countryCode = "US";

            return countryCode;
        }

        internal static async Task<string> GetUserID_PlatformImplementation_Async()
        {
            string user = null;

            try
            {
                // The advertising id is tried first and is fetched through a pool task, because
                // that Play services call must not run on the main thread.
                user = await GetAndroidAdvertiserId_Async();
            }
            catch { }

            if (user == null || user.Length == 0)
            {
                try
                {
                    user = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                }
                catch { }
            }

            // This test trims, so a whitespace-only value from either source is also replaced. The
            // replacement is 32 random picks from the 36 lowercase letters and digits.
            if (user == null || user.Trim().Length == 0)
            {
                user = "";
                Random random = new Random();
                const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";

                for (int i = 0; i < 32; i++)
                    user += chars[random.Next(chars.Length)];
            }

            return user;
        }

        ///*** android implementation
        private static Task<string> GetAndroidAdvertiserId_Async()
        {
            try
            {
                // The blocking lookup runs on the thread pool. A failure inside the worker becomes
                // a null result, not a faulted task, so the await above yields null.
                return Task<string>.Run(() =>
                {
                    return GetAndroidAdvertisterId_WorkerThread();
                });
            }
            catch (Exception e)
            {
                return null;
            }
        }

        private static string GetAndroidAdvertisterId_WorkerThread()
        {
#pragma warning disable CS0168 // Variable is declared but never used
            try
            {
                // Any exception from the advertising-id lookup yields null, and the caller then
                // moves on to the secure Android id.
                return Android.Gms.Ads.Identifier.AdvertisingIdClient.GetAdvertisingIdInfo(Android.App.Application.Context).Id;
            }
            catch (Exception e)
            {
                return null;
            }
#pragma warning restore CS0168 // Variable is declared but never used
        }

        internal static string GetDeviceInfo_PlatformImplementation()
        {
            // Each Build field is read through ValidateString, so one failing property becomes a
            // placeholder instead of aborting the whole description.
            string device = ValidateString(() => { return Android.OS.Build.Device; });
            string deviceBrand = ValidateString(() => { return Android.OS.Build.Brand; });
            string buildId = ValidateString(() => { return Android.OS.Build.Display; });
            string hardware = ValidateString(() => { return Android.OS.Build.Hardware; });
            string manufacturer = ValidateString(() => { return Android.OS.Build.Manufacturer; });
            string model = ValidateString(() => { return Android.OS.Build.Model; });
            string product = ValidateString(() => { return Android.OS.Build.Product; });
            string osVersion1 = ValidateString(() => { return Android.OS.Build.VERSION.BaseOs; });
            string osVersion2 = ValidateString(() => { return Android.OS.Build.VERSION.Sdk; });
            string osVersion3 = ValidateString(() => { return Android.OS.Build.VERSION.SdkInt.ToString(); });


            // The fields are joined as "name: value; " pairs, and the text ends with ";## ".
            return "Android: device: " + device + "; deviceBrand: " + deviceBrand + "; buildId: " + buildId + "; hardware: " +
                hardware + "; manufacturer: " + manufacturer + "; model: " + model + "; product: " +
                product + "; osVersion1: " + osVersion1 + "; osVersion2: " + osVersion2 + "; osVersion3: " + osVersion3 + ";## ";
        }

        /// <summary>
        /// Runs the getter, maps null to "NULL" and maps any exception to "BadString ##", so the
        /// result is never null.
        /// </summary>
        static string ValidateString(Func<string> call)
        {
            try
            {
                string validString = call.Invoke();

                if (validString == null)
                    validString = "NULL";

                return validString;
            }
            catch
            {
                return "BadString ##";
            }

        }
    }
}
