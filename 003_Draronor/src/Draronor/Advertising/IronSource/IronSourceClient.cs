/*
 * Connects the ironSource SDK to the shared AdProvider interface for rewarded videos and
 * interstitials. SDK setup waits for the first OnResume, which registers one listener and
 * initializes with the app id, while OnPause and OnResume are forwarded to the SDK every time. The
 * SDK reports events per kind of ad, not per placement, so the listener broadcasts each event to
 * every provider of the matching kind in the shared list. Rewarded providers cache availability
 * and answer loads from that flag, while interstitial providers keep the load task and request a
 * fresh load.
 */
using Android.App;
using Com.Garvarix.Wrappers;
using Java.Lang;
using System.Collections.Generic;

namespace Draronor.Advertising.IronSource
{
    public class IronSourceClient : ILifecycleListener
    {
        private Activity _activity;
        private string _appId;
        private bool _initialized;
        /// <summary>
        /// Every provider created by this client is added here and kept for the client's lifetime;
        /// the listener walks this list on each SDK event.
        /// </summary>
        private List<IIronSourceAdProvider> _providers = new List<IIronSourceAdProvider>();

        public IronSourceClient(Activity activity, string appId)
        {
            _activity = activity;
            _appId = appId;
        }

        public AdProvider CreateVideoAdProvider(string placement)
        {
            var provider = new IronSourceRewardedVideoAdProvider(placement);
            _providers.Add(provider);
            return provider;
        }

        public AdProvider CreateInterstitialAdProvider(string placement)
        {
            var provider = new IronSourceInterstitialAdProvider(placement);
            _providers.Add(provider);
            return provider;
        }

        class IronSourceListener : Java.Lang.Object, IIronSourceListener
        {
            IronSourceClient _client;

            public IronSourceListener(IronSourceClient client)
            {
                _client = client;
            }

            public void InterstitialClosed()
            {
                // Every interstitial provider receives the close, but only one holding a play task
                // finishes anything.
                foreach (var provider in _client._providers)
                {
                    if (provider is IronSourceInterstitialAdProvider)    // Filter only interstitial providers
                    {
                        provider.OnFinished(true);
                    }
                }
            }

            public void InterstitialLoaded()
            {
                foreach (var provider in _client._providers)
                {
                    if (provider is IronSourceInterstitialAdProvider)    // Filter only interstitial providers
                    {
                        provider.OnLoaded(true);
                    }
                }
            }

            public void InterstitialLoadFailed()
            {
                foreach (var provider in _client._providers)
                {
                    if (provider is IronSourceInterstitialAdProvider)    // Filter only interstitial providers
                    {
                        // A failed interstitial load fails every waiting interstitial load task,
                        // since the event names no placement.
                        provider.OnLoaded(false);
                    }
                }
            }

            public void RewardedVideoAvailable()
            {
                foreach (var provider in _client._providers)
                {
                    if (provider is IronSourceRewardedVideoAdProvider)  // Filter only video providers
                    {
                        provider.OnLoaded(true);
                    }
                }
            }

            /// <summary>
            /// A close without a prior finish reports failure. Example: if RewardedVideoFinished
            /// arrives first, the play task finishes true and is cleared, so this later close
            /// changes nothing; if the close comes first, the task finishes false.
            /// </summary>
            public void RewardedVideoClosed()
            {
                foreach (var provider in _client._providers)
                {
                    if (provider is IronSourceRewardedVideoAdProvider)  // Filter only video providers
                    {
                        provider.OnFinished(false);
                    }
                }
            }

            public void RewardedVideoFinished()
            {
                foreach (var provider in _client._providers)
                {
                    if (provider is IronSourceRewardedVideoAdProvider)  // Filter only video providers
                    {
                        provider.OnFinished(true);
                    }
                }
            }

            public void RewardedVideoUnavailable()
            {
                foreach (var provider in _client._providers)
                {
                    if (provider is IronSourceRewardedVideoAdProvider)  // Filter only video providers
                    {
                        provider.OnLoaded(false);
                    }
                }
            }
        }

        public void OnResume()
        {
            IronSourceWrapper.OnResume(_activity);
            // Initialization happens once, on the first resume, so the listener and SDK start only
            // after the activity is in the foreground.
            if (!_initialized)
            {
                Initialize();
            }
        }

        public void OnPause()
        {
            IronSourceWrapper.OnPause(_activity);
        }

        public void OnDestroy()
        {
            IronSourceWrapper.RemoveListener();
        }

        private void Initialize()
        {
            Logger.Log(this, "Initialize");
            _initialized = true;

            IronSourceWrapper.SetListener(new IronSourceListener(this));
            IronSourceWrapper.Init(_activity, _appId);
        }

        private class IronSourceRewardedVideoAdProvider : AdProvider, IIronSourceAdProvider
        {
            private string _placement;
            private bool _videoAvailable;
            private DraronorTask _playTask;

            /// <summary>
            /// Reports the Google Play video backend id whatever placement it serves.
            /// </summary>
            public IronSourceRewardedVideoAdProvider(string placement) : base (BackendVideoAdProvidersList.AndroidGoogle.IronSource)
            {
                this._placement = placement;
            }

            public override string ToString()
            {
                return "IronSource " + _placement;
            }

            /// <summary>
            /// No request is made here; the task finishes at once with the last availability
            /// reported by the SDK, which stays false until RewardedVideoAvailable arrives.
            /// </summary>
            public override void LoadAd(DraronorTask loadVideoTask)
            {
                loadVideoTask.Finish(_videoAvailable);
            }

            public override void ShowAd(ShowAdTask playVideoTask)
            {
                this._playTask = playVideoTask;
                IronSourceWrapper.ShowRewardedVideo(_placement);
            }

            public void OnFinished(bool success)
            {
                Logger.Log(this, "OnFinished: " + success);
                // Clearing the task makes later finish events for the same showing do nothing.
                _playTask?.Finish(success);
                _playTask = null;
            }

            public void OnLoaded(bool success)
            {
                Logger.Log(this, "OnLoaded: " + success);
                // Availability is broadcast to every rewarded provider, so all of them hold the
                // same value regardless of placement.
                _videoAvailable = success;
            }
        }

        private class IronSourceInterstitialAdProvider : AdProvider, IIronSourceAdProvider
        {
            private string _placement;
            private DraronorTask _loadTask;
            private DraronorTask _playTask;

            public IronSourceInterstitialAdProvider(string placement) : base(BackendInterstitialAdProvidersList.AndroidGooglePlay.IronSource)
            {
                _placement = placement;
            }

            public override string ToString()
            {
                return "IronSource " + _placement;
            }

            public override void LoadAd(DraronorTask loadVideoTask)
            {
                Logger.Log(this, "LoadAd");

                // Only the latest load task is kept; a new LoadAd replaces one still waiting.
                _loadTask = loadVideoTask;
                IronSourceWrapper.LoadInterstitial();
            }

            public override void ShowAd(ShowAdTask playVideoTask)
            {
                Logger.Log(this, "ShowAd");
                this._playTask = playVideoTask;
                IronSourceWrapper.ShowInterstitial(_placement);
            }

            public void OnFinished(bool success)
            {
                Logger.Log(this, "OnFinished: " + success);
                _playTask?.Finish(success);
                _playTask = null;
            }

            public void OnLoaded(bool success)
            {
                Logger.Log(this, "OnLoaded: " + success);
                // The load event reaches every interstitial provider, so each one with a waiting
                // task finishes with the same result.
                _loadTask?.Finish(success);
                _loadTask = null;
            }
        }

        /// <summary>
        /// Implemented by both provider kinds so the listener can forward load and finish results
        /// without knowing their concrete types.
        /// </summary>
        private interface IIronSourceAdProvider
        {
            void OnLoaded(bool success);
            void OnFinished(bool success);
        }
    }
}
