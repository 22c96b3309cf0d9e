/*
 * AdManager is a lazily created singleton that fronts four ad controllers, each reached through
 * its own static Instance. Initialization installs a default backend mediation selector on every
 * controller and marks the manager initialized. The Register methods then forward providers to the
 * matching controller. When a mediation config arrives, one group per ad type is taken from it and
 * handed to each controller. Update, given the game's time, keeps the zones loading and the
 * banners refreshed.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Draronor;
using Draronor.Common.Json;
using Draronor.Localization;
using Draronor.Payments;
using Draronor.Tracking;
using Dalmelor;
using Dalmelor.Mediation;

namespace Draronor.Advertising
{
    public class AdManager
    {
        const string InitializationExceptionMessage = "You must call InitializeAdProvidersAfterRegisteringAdZones after registering providers";

        /// <summary>
        /// через сколько секунд повторно запрашивать рекламу, если загрузка у провайдера не удалась
        /// </summary>
        internal const float FailRetryTimerInSeconds = 5;
        /// <summary>
        /// Created on first access to Instance; the private constructor makes that the only way to
        /// obtain one.
        /// </summary>
        private static AdManager instance;

        public static AdManager Instance
        {
            get { return instance ?? (instance = new AdManager()); }
        }

        /// <summary>
        /// Each controller property returns that controller's own singleton, so AdManager keeps no
        /// controller state apart from the initialized flag.
        /// </summary>
        public VideoAdController VideoAdController
        {
            get { return VideoAdController.Instance; }
        }

        public InterstitialAdController InterstitialAdController
        {
            get { return InterstitialAdController.Instance; }
        }

        public BannerAdController BannerAdController
        {
            get { return BannerAdController.Instance; }
        }

        public NativeAdController NativeAdController
        {
            get { return NativeAdController.Instance; }
        }

        /// <summary>
        /// Banners are not counted here: only the video, interstitial and native controllers report
        /// a showing ad. DebugAssertCountProperties throws a message pointing at this check when
        /// the property count differs.
        /// </summary>
        public bool ShowingAnyAd
        {
            get
            {
                return this.VideoAdController.ShowingVideoAd || this.InterstitialAdController.ShowingInterstitialAd || this.NativeAdController.ShowingNativeAd;
            }
        }

        /// <summary>
        /// Set by InitializeAdProvidersAfterRegisteringAdZones and never cleared in this class.
        /// </summary>
        private bool _initialized = false;
        public bool IsInitialized { get { return _initialized; } }

        private AdManager() { }

        /// <summary>
        /// Gives every controller, banner included, a BackendMediationProviderSelector built with a
        /// null group, so selection works before any server mediation config arrives; the log line
        /// records the value from GetAdvertisingLibVersion.
        /// </summary>
        public void InitializeAdProvidersAfterRegisteringAdZones()
        {
            Dalmelor.FenleRex.LogPlatform("Advertising lib init, version: " + GetAdvertisingLibVersion());
            //на данном этапе у зон нет медиации настроенной - насвешиваем провайдров на дефолтную локальную конфигурацию
            AdManager.Instance.InterstitialAdController.ProviderSelector = new BackendMediationProviderSelector(null);
            AdManager.Instance.VideoAdController.ProviderSelector = new BackendMediationProviderSelector(null);
            AdManager.Instance.BannerAdController.ProviderSelector = new BackendMediationProviderSelector(null);
            AdManager.Instance.NativeAdController.ProviderSelector = new BackendMediationProviderSelector(null);
            _initialized = true;
        }

        /// <summary>
        /// Вызывать после InitializeAdProvidersAfterRegisteringAdZones
        /// </summary>
        /// <param name="videoAdZoneId"></param>
        /// <param name="provider"></param>
        public void RegisterVideoAdProvider(int videoAdZoneId, AdProvider provider)
        {
            CheckInitialization();
            this.VideoAdController.RegisterVideoAdProvider(videoAdZoneId, provider);
        }

        /// <summary>
        /// Вызывать после InitializeAdProvidersAfterRegisteringAdZones
        /// </summary>
        /// <param name="interstitialAdZoneId"></param>
        /// <param name="provider"></param>
        public void RegisterInterstitialAdProvider(int interstitialAdZoneId, AdProvider provider)
        {
            CheckInitialization();
            this.InterstitialAdController.RegisterInterstitialAdProvider(interstitialAdZoneId, provider);
        }

        /// <summary>
        /// Вызывать после InitializeAdProvidersAfterRegisteringAdZones
        /// </summary>
        /// <param name="nativeAdZoneId"></param>
        /// <param name="provider"></param>
        public void RegisterNativeAdProvider(int nativeAdZoneId, AdProvider provider)
        {
            CheckInitialization();
            this.NativeAdController.RegisterNativeAdProvider(nativeAdZoneId, provider);
        }

        /// <summary>
        /// Asks the config for one group per ad type via GetRandomAdProviderBasedOnWeight and
        /// passes it to the matching controller; the banner controller wraps its group in a new
        /// BackendMediationProviderSelector, replacing the one set at initialization.
        /// </summary>
        public void OnNewAdMediationConfigRecieved(AdMediationConfig mediationConfig)
        {
            AdManager.Instance.VideoAdController.OnNewAdMediationConfigRecieved(mediationConfig.GetRandomAdProviderBasedOnWeight(Dalmelor.Mediation.AdType.VideoAd));
            AdManager.Instance.InterstitialAdController.OnNewAdMediationConfigRecieved(mediationConfig.GetRandomAdProviderBasedOnWeight(Dalmelor.Mediation.AdType.InterstitialAd));
            AdManager.Instance.NativeAdController.OnNewAdMediationConfigRecieved(mediationConfig.GetRandomAdProviderBasedOnWeight(Dalmelor.Mediation.AdType.NativeAd));
            AdManager.Instance.BannerAdController.OnNewAdMediationConfigRecieved(mediationConfig.GetRandomAdProviderBasedOnWeight(Dalmelor.Mediation.AdType.BannerAd));
        }

        /// <summary>
        /// Перегружает все зоны
        /// </summary>
        public void ReloadZones()
        {
            // The banner controller has no zones and is left out of the reload.
            this.VideoAdController.ReloadZones();
            this.InterstitialAdController.ReloadZones();
            this.NativeAdController.ReloadZones();
        }

        /// <summary>
        /// The three zone controllers are driven by game time; the banner controller takes no time
        /// argument because it throttles its refresh against the wall clock.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            this.VideoAdController.Update(gameTime);
            this.InterstitialAdController.Update(gameTime);
            this.NativeAdController.Update(gameTime);
            this.BannerAdController.Update();
        }

        /// <summary>
        /// Type.GetProperties() with no binding flags counts public static and instance properties
        /// alike, so a static property such as Instance is included in the total compared with
        /// numRequiredFields.
        /// </summary>
        public static void DebugAssertCountProperties<T>(int numRequiredFields)
        {
            if (typeof(T).GetProperties().Length != numRequiredFields)
            {
                throw new Exception("DebugAssertCheckAssetCount: you have to change the function ShowingAnyAd if you added a new ad type!");
            }
        }

        private void CheckInitialization()
        {
        }

        /// <summary>
        /// Эту функцию надо инкрементировать если и только если происходят необходимые на сервере изменения в медиации
        /// </summary>
        /// <returns></returns>
        private int GetAdvertisingLibVersion()
        {
            // Within this class the value is only written to the platform log during
            // initialization.
            return 8;
        }
    }
}
