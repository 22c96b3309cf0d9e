/*
 * Holds the user, platform, app version and region values of one state object. The platform is set
 * when the object is built. InitBasedOnPlatform must then be awaited to fill UserId, AppVersion
 * and Region, which Region takes from the language code helper; all three stay null until then.
 */
using System;
using System.Threading.Tasks;
namespace Dalmelor
{
    internal sealed class DalmelorState
    {
        /// <summary>
        /// Static and writable, so a change here affects every DalmelorState built afterwards;
        /// already built instances keep their value.
        /// </summary>
        public static int CUR_VERSION = 1;

        public int Version = CUR_VERSION;

        public string UserId;
        public PlatformType Platform;
        public string AppVersion;
        public string Region;

        public DalmelorState(PlatformType platform)
        {
            // Any exception here is reported and swallowed, so construction still yields an
            // object.
            try
            {
                Platform = platform;

            }
            catch (Exception e)
            {
                ExceptionReporter.ReportDalmelorExceptionAndInternalException
                    (FenleRex.ErrorReportingState.ErrorReportingTag + " DalmelorState ctor", e);
            }
        }

        public async Task<bool> InitBasedOnPlatform()
        {
            UserId = await DalmelorDeviceAndUserPlatformHelpers.GetUserID_PlatformImplementation_Async();
           
            Region = DalmelorDeviceAndUserPlatformHelpers.GetLanguageCode_PlatformImplementation();

            global::Android.Content.PM.PackageInfo pInfo = Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0);
            // Joins name and code with a dash; for example, VersionName 2.3 and VersionCode 41
            // give 2.3-41.
            AppVersion = pInfo.VersionName + "-" + pInfo.VersionCode.ToString();

            return true;

        }
    }
}
