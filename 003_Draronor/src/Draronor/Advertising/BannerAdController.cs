/*
 * Singleton that refreshes banners at most once per second. Update checks that a target component
 * is set and that banners are enabled, then asks each registered BannerAdProvider whether to
 * redraw for that component. Mediation providers are kept in a separate list and picked one at a
 * time through ProviderSelector, which is replaced whenever a new mediation group arrives.
 */
using System;
using System.Collections.Generic;
using Draronor;
using Draronor.Advertising;
using Dalmelor.Mediation;

namespace Draronor.Advertising
{
    public class BannerAdController
    {
        private static BannerAdController instance;
        public static BannerAdController Instance
        {
            get { return instance ?? (instance = new BannerAdController()); }
        }

        /// <summary>
        /// Disable showing banners with this flag.
        /// </summary>
        public bool DisableBanners { get; set; }

        private List<BannerAdProvider> bannerAdProviders = new List<BannerAdProvider>();

        public IProviderSelector ProviderSelector;

        private List<AdProvider> _mediationProviders = new List<AdProvider>();

        private static TimeSpan UpdateDelay
        {
            get { return TimeSpan.FromSeconds(1); }
        }

        /// <summary>
        /// The screen component that banners are drawn for; Update does nothing while it is null.
        /// </summary>
        public JalviNoComponent Component;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first Update passes the one-second check.
        /// </summary>
        private DateTime lastUpdate;
        private AdProvider _currentMediationProvider = null;

        private BannerAdController()
        {
        }

        public void RegisterProvider(BannerAdProvider bannerAdProvider)
        {
            bannerAdProviders.Add(bannerAdProvider);
        }

        public void RegisterMediationProvider(AdProvider adProvider)
        {
            _mediationProviders.Add(adProvider);
        }

        public void RemoveBanners()
        {
            foreach (var bannerAdProvider in bannerAdProviders)
            {
                bannerAdProvider.RemoveBanner();
            }
            // Resetting the timestamp keeps Update from putting banners back for at least one
            // second.
            lastUpdate = DateTime.Now;
        }

        public AdProvider GetNextMediationProvider()
        {
            // The previous pick is passed to the selector along with the list, and the new pick
            // replaces it for the next call.
            _currentMediationProvider = ProviderSelector.SelectNext(_mediationProviders, _currentMediationProvider);
            return _currentMediationProvider;
        }

        public void Update()
        {
            if (Component == null)
            {
                return;
            }

            if (DisableBanners)
            {
                return;
            }

            // Wall-clock time is used, so the interval does not depend on game time or frame rate.
            if (DateTime.Now - lastUpdate < UpdateDelay)
            {
                return;
            }

            lastUpdate = DateTime.Now;

            foreach (var bannerAdProvider in bannerAdProviders)
            {
                if (bannerAdProvider.ShouldUpdate(Component))
                    bannerAdProvider.UpdateBanner(Component);
            }
        }

        public void OnNewAdMediationConfigRecieved(AdMediationGroup backendMediationOrder)
        {
            this.ProviderSelector = new BackendMediationProviderSelector(backendMediationOrder);
        }
    }
}
