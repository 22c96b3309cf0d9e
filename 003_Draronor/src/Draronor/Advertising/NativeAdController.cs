/*
 * Keeps native ad zones keyed by an integer id and lets the game ask whether a zone has an ad
 * ready and show it. Zones are created on first registration, and each zone reads its provider
 * selector from this singleton, so replacing ProviderSelector and invalidating every zone makes
 * all of them reload with the new order. Only one native show runs at a time: ShowNative stores a
 * ShowAdTask, Update polls it each frame, and while it exists zones are not updated and
 * IsNativeAvailable reports false. Once the task finishes, Update closes it, clears it and raises
 * OnNativeEnd.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

using Draronor.Advertising;
using Microsoft.Xna.Framework.Graphics;
using Dalmelor.Mediation;

namespace Draronor.Advertising
{
    /// <summary>
    /// Static backend provider descriptors grouped by platform, each built with that platform's
    /// constant; the AmazonUnderground group defines none.
    /// </summary>
    public class BackendNativeAdProvidersList
    {
        public class UWP
        {
            public const Platform _platform = Platform.UWP;

            public UWP()
            { }

            public static BackendNativeAdProvider Microsoft = new BackendNativeAdProvider("Microsoft", _platform);
        }

        public class AndroidGooglePlay
        {
            public const Platform _platform = Platform.AndroidGooglePlay;

            public AndroidGooglePlay()
            { }

            public static BackendNativeAdProvider MoPub = new BackendNativeAdProvider("MoPub", _platform);
            public static BackendNativeAdProvider Zenteza = new BackendNativeAdProvider("Zenteza", _platform);
            public static BackendNativeAdProvider Microsoft = new BackendNativeAdProvider("Microsoft", _platform);
            public static BackendNativeAdProvider Flurry = new BackendNativeAdProvider("Flurry", _platform);
            public static BackendNativeAdProvider Dummy = new BackendNativeAdProvider("Dummy", _platform); 
        }



        public class AndroidAmazonUnderground
        {
            public const Platform _platform = Platform.AndroidAmazonUnderground;

            public AndroidAmazonUnderground()
            { }

        }
        
    }

    public class NativeAdController
    {
        private static NativeAdController _instance;
        public static NativeAdController Instance
        {
            get
            {
                // Created on first access and reused after that.
                return _instance ?? (_instance = new NativeAdController());
            }
        }
        /// <summary>
        /// Filled only by RegisterNativeAdProvider; ids the game never registered have no entry.
        /// </summary>
        private Dictionary<int, NativeAdZone> _nativeAdZones = new Dictionary<int, NativeAdZone>();
        /// <summary>
        /// Every NativeAdZone reads this through the singleton, so one assignment changes selection
        /// for all zones at once.
        /// </summary>
        public IProviderSelector ProviderSelector;

        public event EventHandler OnNativeStart;
        public event EventHandler OnNativeEnd;

        /// <summary>
        /// Non-null exactly while a native show is in progress; Update clears it once the task
        /// reports Finished.
        /// </summary>
        private ShowAdTask _showNativeTask = null;
        public bool ShowingNativeAd => _showNativeTask != null;

        public Dictionary<int, NativeAdZone> DebugNativeAdZones()
        {
            return new Dictionary<int, NativeAdZone>();
        }
        public void RegisterNativeAdProvider(int nativeAdZoneId, AdProvider provider)
        {
            // The first registration for an id creates the zone, and later registrations with the
            // same id add providers to that same zone.
            if (!_nativeAdZones.ContainsKey(nativeAdZoneId))
            {
                _nativeAdZones[nativeAdZoneId] = new NativeAdZone();
            }

            _nativeAdZones[nativeAdZoneId].RegisterProvider(provider);
        }

        public void OnNewAdMediationConfigRecieved(AdMediationGroup backendMediationOrder)
        {
            // The selector is replaced before the reload so that the reloaded zones already see
            // the new order.
            ProviderSelector = new BackendMediationProviderSelector(backendMediationOrder);
            ReloadZones();
        }

        public void ReloadZones()
        {
            foreach (var kvp in _nativeAdZones)
            {
                kvp.Value.InvalidateAndReloadNatives();
            }
        }

        public void Update(GameTime gameTime)
        {
            // While a show is running, zone updates are skipped, so loading pauses until the show
            // ends. The end of a show is noticed only here, which means Update must run every
            // frame.
            if (_showNativeTask != null)
            {
                if (_showNativeTask.Finished)
                {
                    Logger.Log(this, "finished with: " + _showNativeTask.Result);
                    // Close hands the result to onClose before the task is dropped, and
                    // OnNativeEnd fires after the field is cleared, so its handlers see
                    // ShowingNativeAd as false.
                    _showNativeTask.Close();
                    _showNativeTask = null;
                    OnNativeEnd?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                foreach (var zone in _nativeAdZones.Values)
                {
                    zone.Update(gameTime);
                }
            }
        }

        public bool IsNativeAvailable(int nativeAdZoneId)
        {
            // An unknown id and a show already in progress both give false.
            if (!_nativeAdZones.ContainsKey(nativeAdZoneId) || _showNativeTask != null) return false;
            return _nativeAdZones[nativeAdZoneId].NativeAdAvailable;
        }

        public void ShowNative(int nativeAdZoneId, Action<bool> onFinish = null, Action<bool> onClose = null)
        {
            // When no ad is available nothing happens and neither callback is ever called.
            if (IsNativeAvailable(nativeAdZoneId))
            {
                // Raised before the task is stored, so ShowingNativeAd is still false inside these
                // handlers.
                OnNativeStart?.Invoke(this, EventArgs.Empty);
                _showNativeTask = new ShowAdTask(onFinish, onClose);
                _nativeAdZones[nativeAdZoneId].ShowNative(_showNativeTask);
            }
        }

        /// <summary>
        /// Thin adapter over AdZone that takes its selector from the controller singleton rather
        /// than holding its own.
        /// </summary>
        public class NativeAdZone : AdZone
        {
            public bool NativeAdAvailable => AdAvailable;
            public override IProviderSelector ProviderSelector =>
                NativeAdController.Instance.ProviderSelector;

            public void InvalidateAndReloadNatives()
            {
                Invalidate();
            }

            public void ShowNative(ShowAdTask showNativeTask)
            {
                Show(showNativeTask);
            }
        }
    }
}
