/*
 * Stands in for the IronSource SDK wrapper (Com.Garvarix.Wrappers). Once initialised, a rewarded
 * video is always available and an interstitial loads at once; each ad shown plays to the end.
 * Each step prints a line and reaches the listener on the calling thread.
 */
using Android.App;
using Android.Runtime;

namespace Com.Garvarix.Wrappers
{
    public partial interface IIronSourceListener : IJavaObject
    {
        void InterstitialClosed();

        void InterstitialLoaded();

        void InterstitialLoadFailed();

        void RewardedVideoAvailable();

        void RewardedVideoClosed();

        void RewardedVideoFinished();

        void RewardedVideoUnavailable();
    }

    public static partial class IronSourceWrapper
    {
        static IIronSourceListener listener;
        static bool initialized;

        public static void SetListener(IIronSourceListener ironSourceListener)
        {
            listener = ironSourceListener;
        }

        public static void RemoveListener()
        {
            listener = null;
        }

        /// <summary>
        /// Starts the SDK; a rewarded video is then available.
        /// </summary>
        public static void Init(Activity activity, string appKey)
        {
            initialized = true;
            AppData.Print("IronSource", "initialised");
            if (listener != null)
                listener.RewardedVideoAvailable();
        }

        /// <summary>
        /// The SDK keeps no work to pause while the activity is away.
        /// </summary>
        public static void OnResume(Activity activity)
        {
        }

        public static void OnPause(Activity activity)
        {
        }

        /// <summary>
        /// Loads at once; fails before Init.
        /// </summary>
        public static void LoadInterstitial()
        {
            if (listener == null)
                return;
            if (initialized)
                listener.InterstitialLoaded();
            else
                listener.InterstitialLoadFailed();
        }

        public static void ShowInterstitial(string placementName)
        {
            AppData.Print("IronSource", "interstitial shown: " + placementName);
            if (listener != null)
                listener.InterstitialClosed();
        }

        /// <summary>
        /// Plays the video to the end; the next video is then available.
        /// </summary>
        public static void ShowRewardedVideo(string placementName)
        {
            AppData.Print("IronSource", "rewarded video played: " + placementName);
            if (listener == null)
                return;
            listener.RewardedVideoFinished();
            listener.RewardedVideoClosed();
            listener.RewardedVideoAvailable();
        }
    }
}
