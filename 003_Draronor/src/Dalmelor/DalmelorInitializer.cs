/*
 * Collects the settings for starting the library on Android and hands them to FenleRex.Initialize
 * in one call. PrepareForInitialization creates an instance whose platform is AndroidGooglePlay.
 * The setters only store values; nothing is checked until FinishInitialization. That method takes
 * the build type from FenleRex, which decides between the debug/staging and production keys and
 * whether the test server is forced. Missing orientations, key, mediation or session callbacks, or
 * activity raise an exception before FenleRex.Initialize is reached. The A/B test id and its
 * callback are optional and may stay null.
 */
using Android.App;
using Microsoft.Xna.Framework;
using System;

namespace Dalmelor
{
    /// <summary>
    /// Fluent builder: chain the setters, then call FinishInitialization, which checks the required
    /// values and passes them to FenleRex.Initialize.
    /// </summary>
    public class DalmelorInitializer
    {
        private string uwpKey = null;
        private string androidKey = null;
        private string amazonKey = null;

        /// <summary>
        /// The debug keys are used instead of the production keys whenever FenleRex reports a debug
        /// or staging build.
        /// </summary>
        private string debugUwpKey = null; 
        private string debugAndroidKey = null;
        private string debugAmazonKey = null;

        private bool loadBannerAds = false;
        private bool loadCrossPromoAds = false;
        private bool loadPopupAds = false;
        private bool appSupportsPortraitMode = false;
        private bool appSupportsLandscapeMode = false;
        /// <summary>
        /// Both values are set only in FinishInitialization, from the build type; no setter touches
        /// them.
        /// </summary>
        private bool isDebugBuild;
        private bool forceUseTestServer;
        private string abTestId = null;
        /// <summary>
        /// The constructor overwrites this initial value, and FinishInitialization sets it to
        /// AndroidGooglePlay again. Only the Google Play keys are therefore read.
        /// </summary>
        private PlatformType platform = PlatformType.Windows8Emulator;


        private FenleRex.OnNewSessionStarted onNewSessionStarted = null;
        private FenleRex.OnAdMediationLoaded onAdMediationLoaded = null;
        private FenleRex.OnAbTestDataLoaded onAbTestDataLoaded = null;

        Activity gameActivity = null;

        private DalmelorInitializer()
        {
            platform = PlatformType.AndroidGooglePlay;
        }

        public static DalmelorInitializer PrepareForInitialization()
        {
            return new DalmelorInitializer();
        }

        public DalmelorInitializer SetApplicationKeyUWPServerProduction(string key)
        {
            uwpKey = key;
            return this;
        }

        public DalmelorInitializer SetApplicationKeyAmazonServerProduction(string key)
        {
            amazonKey = key;
            return this;
        }

        public DalmelorInitializer SetApplicationKeyGooglePlayServerProduction(string key)
        {
            androidKey = key;
            return this;
        }

        public DalmelorInitializer SetApplicationKeyUWPServerDebugAndStaging(string key)
        {
            debugUwpKey = key;
            return this;
        }

        public DalmelorInitializer SetApplicationKeyAmazonServerDebugAndStaging(string key)
        {
            debugAmazonKey = key;
            return this;
        }

        public DalmelorInitializer SetApplicationKeyGooglePlayServerDebugAndStaging(string key)
        {
            debugAndroidKey = key;
            return this;
        }


        public DalmelorInitializer SetSupportedOrientations(DisplayOrientation supportedOrientations)
        {
            // Example: LandscapeLeft | LandscapeRight gives landscape true and portrait false, and
            // Portrait alone gives the reverse. DisplayOrientation.Default, which is 0, leaves
            // both false, and FinishInitialization rejects that.
            appSupportsPortraitMode = ((supportedOrientations & (DisplayOrientation.Portrait)) > 0 || (supportedOrientations & (DisplayOrientation.PortraitDown)) > 0);

            appSupportsLandscapeMode = ((supportedOrientations & (DisplayOrientation.LandscapeLeft)) > 0 || (supportedOrientations & (DisplayOrientation.LandscapeRight)) > 0);
            return this;
        }

        public DalmelorInitializer SetLoadAdsBanner()
        {
            loadBannerAds = true;
            return this;
        }

        public DalmelorInitializer SetLoadAdsPromoGrid()
        {
            loadCrossPromoAds = true;
            return this;
        }

        public DalmelorInitializer SetLoadAdsPopup()
        {
            loadPopupAds = true;
            return this;
        }
        
		public DalmelorInitializer EnableABTests(string id)
        {
            // Optional; the id stays null when this is not called.
            abTestId = id;
            return this;
        }

        public DalmelorInitializer SetAndroidActivity(Activity gameActivity)
        {
            this.gameActivity = gameActivity;
            return this;
        }

        public DalmelorInitializer SetHandlerNewSessionStarted(FenleRex.OnNewSessionStarted onNewSessionStarted)
        {
            this.onNewSessionStarted = onNewSessionStarted;
            return this;
        }

        public DalmelorInitializer SetHandlerMediationLoaded(FenleRex.OnAdMediationLoaded onAdMediationLoaded)
        {
            this.onAdMediationLoaded = onAdMediationLoaded;
            return this;
        }

        public DalmelorInitializer SetHandlerAbTestLoadedLoaded(FenleRex.OnAbTestDataLoaded onAbTestLoaded)
        {
            this.onAbTestDataLoaded = onAbTestLoaded;
            return this;
        }

        public void FinishInitialization()
        {
            // A debug or staging build selects the debug key and always forces the test server. A
            // release build selects the production key and the normal server.
            if (FenleRex.GetIsDebugOrStagingBuildIndependentOfDalmelorFlags())
            {
                isDebugBuild = true;
                forceUseTestServer = true;
            }
            else
            {
                isDebugBuild = false;
                forceUseTestServer = false;
            }

            if (!appSupportsLandscapeMode && !appSupportsPortraitMode)
            {
                throw new NotImplementedException("no orienation set!");
            }

            // The key is looked up after the build type is fixed. For example, a release build
            // that only had the debug key set fails here.
            if (GetKeyBasedOnPlatformAndBuildType() == null || GetKeyBasedOnPlatformAndBuildType().Length == 0)
            {
                throw new NotImplementedException("no dalmelor key set for " + platform.ToString());
            }

            if (onAdMediationLoaded == null)
            {
                throw new NotImplementedException("no dalmelor mediation loaded function callback set");
            }

            if (onNewSessionStarted == null)
            {
                throw new NotImplementedException("no dalmelor session started function callback set");
            }

            if (gameActivity == null)
            {
                throw new NotImplementedException("game activity not set for android to fenlerex init");
            }

            if (!appSupportsLandscapeMode && !appSupportsPortraitMode)
            {
                throw new Exception("You didn't set any supported orientations when initializing dalmelor!");
            }

            platform = PlatformType.AndroidGooglePlay;
            // The flag is set before the call, so it is already true while Initialize runs.
            FenleRex.WasInitializedUsingInitializedHelperClass = true;

            FenleRex.Initialize(gameActivity, isDebugBuild, platform,
              loadBannerAds, loadCrossPromoAds, loadPopupAds, GetKeyBasedOnPlatformAndBuildType(), appSupportsPortraitMode, appSupportsLandscapeMode,
              onNewSessionStarted, onAdMediationLoaded, onAbTestDataLoaded, 
                abTestId, forceUseTestServer);
        }


        /// <summary>
        /// Returns the debug/staging or production key for the current platform. The result is null
        /// when that setter was never called, and any other PlatformType, such as Windows8Emulator,
        /// throws.
        /// </summary>
        private string GetKeyBasedOnPlatformAndBuildType()
        {
            if(platform == PlatformType.AndroidGooglePlay)
            {
                if (isDebugBuild)
                    return debugAndroidKey;
                else
                    return androidKey;
            }
            else if (platform == PlatformType.AndroidAmazon)
            {
                if (isDebugBuild)
                    return debugAmazonKey;
                else
                    return amazonKey;
            }
            else if (platform == PlatformType.Windows8)
            {
                if (isDebugBuild)
                    return debugUwpKey;
                else
                    return uwpKey;
            }

            throw new Exception("Invalid platform type or dalmelor initializer");
        }
    }
}
