/*
 * Keeps interstitial ad zones keyed by an integer id and lets the game check for a ready
 * interstitial and show it. Zones are created on first registration and read the selector from
 * this singleton, so a new mediation config replaces the selector and invalidates every zone. One
 * ShowAdTask at a time marks a running show. While it exists, zone updates pause and availability
 * is false. Update closes and clears the task once it finishes, then raises OnInterstitialEnd.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Draronor.Advertising;
using Dalmelor.Mediation;

namespace Draronor.Advertising
{
    public class InterstitialAdController
    {
        private static InterstitialAdController _instance;
        public static InterstitialAdController Instance
        {
            get
            {
                return _instance ?? (_instance = new InterstitialAdController());
            }
        }
        /// <summary>
        /// Filled only by RegisterInterstitialAdProvider; unregistered ids have no entry.
        /// </summary>
        private Dictionary<int, InterstitialAdZone> _interstitialAdZones = new Dictionary<int, InterstitialAdZone>();
        /// <summary>
        /// Read by every InterstitialAdZone through the singleton, so one assignment changes
        /// selection for all zones.
        /// </summary>
        public IProviderSelector ProviderSelector;

        public event EventHandler OnInterstitialStart;
        public event EventHandler OnInterstitialEnd;
        
        /// <summary>
        /// Non-null exactly while an interstitial show is in progress.
        /// </summary>
        private ShowAdTask _showInterstitialTask = null;
        public bool ShowingInterstitialAd => _showInterstitialTask != null;

        public Dictionary<int, InterstitialAdZone> DebugInterstitialAdZones()
        {
            return new Dictionary<int, InterstitialAdZone>();
        }

        public void RegisterInterstitialAdProvider(int interstitialAdZoneId, AdProvider provider)
        {
            // Repeated ids add providers to the existing zone instead of replacing it.
            if (!_interstitialAdZones.ContainsKey(interstitialAdZoneId))
            {
                _interstitialAdZones[interstitialAdZoneId] = new InterstitialAdZone();
            }

            _interstitialAdZones[interstitialAdZoneId].RegisterProvider(provider);
        }

        public void OnNewAdMediationConfigRecieved(AdMediationGroup backendMediationOrder)
        {
            // The new selector is set before the reload so the reloaded zones use the new order.
            ProviderSelector = new BackendMediationProviderSelector(backendMediationOrder);
            ReloadZones();
        }

        public void ReloadZones()
        {
            foreach (var kvp in _interstitialAdZones)
            {
                kvp.Value.InvalidateAndReloadInterstitials();
            }
        }

        public void Update(GameTime gameTime)
        {
            // Loading pauses during a show, and the end of a show is detected only here, once per
            // frame.
            if (_showInterstitialTask != null)
            {
                if (_showInterstitialTask.Finished)
                {
                    Logger.Log(this, "finished with " + _showInterstitialTask.Result);
                    // onClose receives the result before the task is dropped, and the end event
                    // fires after clearing, so handlers see ShowingInterstitialAd as false.
                    _showInterstitialTask.Close();
                    _showInterstitialTask = null;
                    OnInterstitialEnd?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                foreach (var zone in _interstitialAdZones.Values)
                {
                    zone.Update(gameTime);
                }
            }
        }

        public bool IsInterstitialAvailable(int interstitialAdZoneId)
        {
            // A show in progress or an unknown id both give false.
            if (_showInterstitialTask != null || !_interstitialAdZones.ContainsKey(interstitialAdZoneId)) return false;

            return _interstitialAdZones[interstitialAdZoneId].InterstitialAvailable;
        }

        public void ShowInterstitial(int interstitialAdZoneId, Action<bool> onFinish = null, Action<bool> onClose = null)
        {
            // When nothing is available, no event is raised and no callback is called.
            if (IsInterstitialAvailable(interstitialAdZoneId))
            {
                // Raised before the task is stored, so ShowingInterstitialAd is still false inside
                // these handlers.
                OnInterstitialStart?.Invoke(this, EventArgs.Empty);
                _showInterstitialTask = new ShowAdTask(onFinish, onClose);
                _interstitialAdZones[interstitialAdZoneId].ShowInterstitial(_showInterstitialTask);
            }
        }

        /// <summary>
        /// Thin adapter over AdZone that takes its selector from the controller singleton.
        /// </summary>
        public class InterstitialAdZone : AdZone
        {
            public bool InterstitialAvailable => AdAvailable;
            public override IProviderSelector ProviderSelector =>
                InterstitialAdController.Instance.ProviderSelector;

            public void InvalidateAndReloadInterstitials()
            {
                Invalidate();
            }

            public void ShowInterstitial(ShowAdTask showInterstitialTask)
            {
                Show(showInterstitialTask);
            }
        }
    }
}
