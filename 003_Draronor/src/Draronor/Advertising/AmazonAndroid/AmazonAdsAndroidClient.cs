/*
 * Adapts Amazon Mobile Ads interstitials to the shared AdProvider interface. The client sets the
 * app key once, and its factory methods build providers that differ only in the backend mediation
 * id they report; the video factories also produce interstitial providers. Each provider owns one
 * InterstitialAd with its own listener, while the client holds the state they share: pending load
 * tasks keyed by InterstitialAd and a single show task. Listener callbacks finish and remove these
 * tasks, so each task is finished by the first matching callback.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Com.Amazon.Device.Ads;
using System.Collections.Generic;

namespace Draronor.Advertising.AmazonAndroid
{
    public class AmazonAdsAndroidClient
    {
        /// <summary>
        /// Set in the constructor right after the app key is applied; providers read it before
        /// loading or showing.
        /// </summary>
        bool _initialized = false;

        public AmazonAdsAndroidClient(string amazonAdsAccountKey, bool bEnableTestsInDebug = false)
        {
            AdRegistration.SetAppKey(amazonAdsAccountKey);
            _initialized = true;
        }

        public AdProvider CreateInterstitialAdProvider_GooglePlayMediationProvider()
        {
            var mediationProvider = BackendInterstitialAdProvidersList.AndroidGooglePlay.Amazon;
            return new AmazonAndroidInterstitialAdProvider(this, mediationProvider);
        }
        public AdProvider CreateInterstitialAdProvider_AmazonMediationProvider()
        {
            var mediationProvider = BackendInterstitialAdProvidersList.AndroidAmazonUnderground.Amazon;
            return new AmazonAndroidInterstitialAdProvider(this, mediationProvider);
        }

        public AdProvider CreateVideoAdProvider_GooglePlayMediationProvider()
        {
            var mediationProvider = BackendVideoAdProvidersList.AndroidGoogle.Amazon;
            return new AmazonAndroidInterstitialAdProvider(this, mediationProvider);
        }
        public AdProvider CreateVideoAdProvider_AmazonMediationProvider()
        {
            var mediationProvider = BackendVideoAdProvidersList.AndroidAmazonUnderground.Amazon;
            return new AmazonAndroidInterstitialAdProvider(this, mediationProvider);
        }

        class AmazonAndroidInterstitialAdProvider : AdProvider
        {
            AmazonAdsAndroidClient _client = null;
            InterstitialAd amazonInterstitialAd = null;

            public AmazonAndroidInterstitialAdProvider(AmazonAdsAndroidClient client, BackendAdProvider mediationProvider)
                : base(mediationProvider)
            {
                _client = client;
                amazonInterstitialAd = new InterstitialAd(Android.App.Application.Context);
                // Each listener is bound to its own InterstitialAd, so callbacks are matched by
                // that ad rather than by the IAd argument.
                amazonInterstitialAd.SetListener(new MyAmazonInterstitialAdListener(_client, amazonInterstitialAd));
            }

            public override string ToString()
            {
                return "AmazonAndroidInterstitial";
            }

            public override void LoadAd(DraronorTask loadAdTask)
            {
                if (_client._initialized == false)
                {
                    loadAdTask.Finish(false);
                    return;
                }
                lock (_client)
                {
                    // Registered before LoadAd is called, so a load callback still finds the task;
                    // the lock on the client is shared with the listener's load callbacks.
                    _client._interstitialLoadTasks[amazonInterstitialAd] = loadAdTask;
                    amazonInterstitialAd.LoadAd();
                }
            }


            public override void ShowAd(ShowAdTask showAdTask)
            {
                if (_client._initialized == false)
                {
                    showAdTask.Finish(false);
                }
                lock (_client)
                {
                    // One show task slot serves every provider built by this client, so only the
                    // latest ad shown is tracked.
                    // An ad that is not loaded or is already on screen fails the task at once
                    // instead of waiting.
                    if (amazonInterstitialAd.IsReady && !amazonInterstitialAd.IsShowing)
                    {
                        _client._interstitialShowTask = showAdTask;
                        amazonInterstitialAd.ShowAd();
                    }
                    else
                    {
                        showAdTask.Finish(false);
                    }
                }
            }
        }
        DraronorTask _interstitialShowTask = null;
        Dictionary<InterstitialAd, DraronorTask> _interstitialLoadTasks = new Dictionary<InterstitialAd, DraronorTask>();

        public class MyAmazonInterstitialAdListener : DefaultAdListener
        {
            AmazonAdsAndroidClient _client = null;

            InterstitialAd _ad = null;

            public MyAmazonInterstitialAdListener(AmazonAdsAndroidClient client, InterstitialAd ad)
            {
                this._ad = ad;
                _client = client;
            }

            public override void OnAdLoaded(IAd ad, AdProperties adProperties)
            {
                base.OnAdLoaded(ad, adProperties);
                lock (_client)
                {
                    // A callback for an ad with no pending load is ignored, and removing the entry
                    // keeps a repeated callback from finishing the task twice.
                    if (_client._interstitialLoadTasks.ContainsKey(_ad))
                    {
                        _client._interstitialLoadTasks[_ad].Finish(true);
                        _client._interstitialLoadTasks.Remove(_ad);
                    }
                }
            }

            public override void OnAdDismissed(IAd ad)
            {
                base.OnAdDismissed(ad);
                if (_client._interstitialShowTask != null)
                {
                    // Dismissal is treated as success whatever the user did while the ad was
                    // shown.
                    _client._interstitialShowTask.Finish(true);
                    _client._interstitialShowTask = null;
                }
            }

            public override void OnAdExpired(IAd ad)
            {
                base.OnAdExpired(ad);
                // An expired ad with a pending load fails that load; otherwise the ad is loaded
                // again on its own with no task to notify.
                lock (_client)
                {
                    if (_client._interstitialLoadTasks.ContainsKey(_ad))
                    {
                        _client._interstitialLoadTasks[_ad].Finish(false);
                        _client._interstitialLoadTasks.Remove(_ad);
                    }
                    else
                    {
                        _ad.LoadAd();
                    }
                }
            }

            public override void OnAdFailedToLoad(IAd ad, AdError err)
            {
                base.OnAdFailedToLoad(ad, err);
                lock (_client)
                {
                    if (_client._interstitialLoadTasks.ContainsKey(_ad))
                    {
                        _client._interstitialLoadTasks[_ad].Finish(false);
                        _client._interstitialLoadTasks.Remove(_ad);
                    }
                }
            }
        }
    }
}
