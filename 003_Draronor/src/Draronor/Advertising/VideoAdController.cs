/*
 * Coordinates rewarded video playback across numbered ad zones through one lazily created shared
 * instance. Providers are registered per zone id, and every zone reads the controller's current
 * ProviderSelector, so replacing the selector when a backend mediation order arrives changes the
 * order for all zones before they are invalidated. Update must be called every frame: while no
 * video plays it drives each zone's own Update, and while one plays it only polls the single
 * ShowAdTask until it finishes, then closes it and raises OnVideoEnd. Only one video can play at a
 * time across all zones.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using Dalmelor.Mediation;

namespace Draronor.Advertising
{
    // Ad logic controller, common for all platforms
    // Each ad zone is managed independently and is fully self-sufficient
    public class VideoAdController
    {
        private static VideoAdController _instance;

        public static VideoAdController Instance
        {
            get { return _instance ?? (_instance = new VideoAdController()); }
        }

        public IProviderSelector ProviderSelector { get; set; }

        public event EventHandler OnVideoStart;
        public event EventHandler OnVideoEnd;

        /// <summary>
        /// Zones are created on demand by RegisterVideoAdProvider; a zone id that was never
        /// registered has no entry and always reports no video.
        /// </summary>
        private Dictionary<int, VideoAdZone> _videoAdZones = new Dictionary<int, VideoAdZone>();

        /// <summary>
        /// Stays true from PlayVideo until the first Update that sees the task finished, not merely
        /// until the ad itself closes.
        /// </summary>
        public bool ShowingVideoAd { get { return _playVideoTask != null; } }

        public class VideoAdZone : AdZone
        {
            public bool VideoAvailable { get { return AdAvailable; } }

            /// <summary>
            /// Read through the singleton on each access, so a zone always uses the selector most
            /// recently set on the controller.
            /// </summary>
            public override IProviderSelector ProviderSelector { get { return Instance.ProviderSelector; } }

            public void InvalidateAndReloadVideos()
            {
                Invalidate();
            }

            public void PlayVideo(ShowAdTask playVideoTask)
            {
                Show(playVideoTask);
            }
        }

        private ShowAdTask _playVideoTask;

        // To be used in debug mode to show serveral different ad zones 
        public Dictionary<int, VideoAdZone> DebugVideoAdZones()
        {
            return null;
        }

        public void RegisterVideoAdProvider(int videoAdZoneId, AdProvider provider)
        {
            if (!_videoAdZones.ContainsKey(videoAdZoneId))
            {
                _videoAdZones[videoAdZoneId] = new VideoAdZone();
            }

            _videoAdZones[videoAdZoneId].RegisterProvider(provider);
        }

        public void OnNewAdMediationConfigRecieved(AdMediationGroup backendMediationOrder)
        {
            ProviderSelector = new BackendMediationProviderSelector(backendMediationOrder);
            ReloadZones();
        }

        public void ReloadZones()
        {
            foreach (var videoAdZone in _videoAdZones.Values)
            {
                videoAdZone.InvalidateAndReloadVideos();
            }
        }

        public void Update(GameTime gameTime)
        {
            if (_playVideoTask != null)
            {
                if (_playVideoTask.Finished)
                {
                    Logger.Log(this, "finished with " + _playVideoTask.Result.ToString());
                    _playVideoTask.Close();
                    _playVideoTask = null;

                    if (OnVideoEnd != null)
                    {
                        OnVideoEnd(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                // Zones are skipped while a video plays, so they do no per-frame work until
                // playback has ended.
                foreach (var videoAdZone in _videoAdZones.Values)
                {
                    videoAdZone.Update(gameTime);
                }
            }
        }

        public bool IsVideoAvailable(int videoAdZoneId)
        {
            if (_playVideoTask != null)
            {
                return false;
            }

            if (!_videoAdZones.ContainsKey(videoAdZoneId))
            {
                return false;
            }

            return _videoAdZones[videoAdZoneId].VideoAvailable;
        }

        /// <summary>
        /// Returns silently when no video is available. Example: two calls in a row start only the
        /// first video, because the second sees the pending task and returns.
        /// </summary>
        public void PlayVideo(int videoAdZoneId, Action<bool> onFinish = null, Action<bool> onClose = null)
        {
            if (!IsVideoAvailable(videoAdZoneId))
            {
                return;
            }

            // Raised before the task exists, so handlers still see ShowingVideoAd as false.
            if (OnVideoStart != null)
            {
                OnVideoStart(this, EventArgs.Empty);
            }

            _playVideoTask = new ShowAdTask(onFinish, onClose);
            _videoAdZones[videoAdZoneId].PlayVideo(_playVideoTask);
        }
    }
}
