/*
 * Stands in for the Amazon Mobile Ads SDK (Com.Amazon.Device.Ads). An interstitial loads at once
 * and, when shown, plays to the end: it is showing, then dismissed. Each step prints a line and
 * reaches the ad's listener on the calling thread.
 */
using Android.Content;
using Android.Runtime;

namespace Com.Amazon.Device.Ads
{
    public static partial class AdRegistration
    {
        public static void SetAppKey(string appKey)
        {
            Android.App.AppData.Print("AmazonAds", "app key set");
        }
    }

    public partial interface IAd : IJavaObject
    {
    }

    public partial class AdProperties : Java.Lang.Object
    {
    }

    public partial class AdError : Java.Lang.Object
    {
    }

    public partial interface IAdListener : IJavaObject
    {
        void OnAdLoaded(IAd ad, AdProperties adProperties);

        void OnAdFailedToLoad(IAd ad, AdError error);

        void OnAdDismissed(IAd ad);

        void OnAdExpired(IAd ad);
    }

    public partial class DefaultAdListener : Java.Lang.Object, IAdListener
    {
        public virtual void OnAdLoaded(IAd ad, AdProperties adProperties)
        {
        }

        public virtual void OnAdFailedToLoad(IAd ad, AdError error)
        {
        }

        public virtual void OnAdDismissed(IAd ad)
        {
        }

        public virtual void OnAdExpired(IAd ad)
        {
        }
    }

    public partial class InterstitialAd : Java.Lang.Object, IAd
    {
        IAdListener listener;

        public InterstitialAd(Context context)
        {
        }

        public bool IsReady { get; private set; }

        public bool IsShowing { get; private set; }

        public void SetListener(IAdListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Loads at once; false while the ad is showing.
        /// </summary>
        public bool LoadAd()
        {
            if (IsShowing)
                return false;
            IsReady = true;
            Android.App.AppData.Print("AmazonAds", "interstitial loaded");
            if (listener != null)
                listener.OnAdLoaded(this, new AdProperties());
            return true;
        }

        /// <summary>
        /// Plays a loaded ad to the end; false when none is loaded or one is showing.
        /// </summary>
        public bool ShowAd()
        {
            if (!IsReady || IsShowing)
                return false;
            IsReady = false;
            IsShowing = true;
            Android.App.AppData.Print("AmazonAds", "interstitial showing");
            IsShowing = false;
            Android.App.AppData.Print("AmazonAds", "interstitial dismissed");
            if (listener != null)
                listener.OnAdDismissed(this);
            return true;
        }
    }
}
