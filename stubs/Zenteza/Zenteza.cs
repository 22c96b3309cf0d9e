/*
 * Stands in for the Zenteza ad SDK's static API (com.zenteza.warren.Zenteza), its AdConfig and its
 * ZentezaException. Init succeeds at once, a load fills the placement at once and a play runs the
 * ad to its end; each placement must be loaded again before it plays again. Callbacks are made
 * before the call returns, on the caller's thread.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Com.Zenteza.Warren.Error;

namespace Com.Zenteza.Warren
{
    [Register("com/zenteza/warren/Zenteza", DoNotGenerateAcw = true)]
    public partial class Zenteza : Java.Lang.Object
    {
        static readonly HashSet<string> loadedPlacements = new HashSet<string>();
        static volatile bool isInitialized;

        public static bool IsInitialized
        {
            get { return isInitialized; }
        }

        public static void Init(string appId, Context context, IInitCallback callback)
        {
            isInitialized = true;
            Console.WriteLine("[Zenteza] initialized: " + appId);
            callback.OnSuccess();
        }

        public static bool CanPlayAd(string placement)
        {
            lock (loadedPlacements)
            {
                return loadedPlacements.Contains(placement);
            }
        }

        public static void LoadAd(string placement, ILoadAdCallback callback)
        {
            if (!isInitialized)
            {
                callback.OnError(placement, new ZentezaException("SDK not initialized"));
                return;
            }

            lock (loadedPlacements)
            {
                loadedPlacements.Add(placement);
            }

            Console.WriteLine("[Zenteza] ad loaded: " + placement);
            callback.OnAdLoad(placement);
        }

        /// <summary>
        /// Plays the placement's loaded ad to its end, which uses it up.
        /// </summary>
        public static void PlayAd(string placement, AdConfig config, IPlayAdCallback callback)
        {
            bool loaded;
            lock (loadedPlacements)
            {
                loaded = loadedPlacements.Remove(placement);
            }

            if (!loaded)
            {
                callback.OnError(placement, new ZentezaException("No ad loaded for " + placement));
                return;
            }

            Console.WriteLine("[Zenteza] ad shown: " + placement);
            callback.OnAdStart(placement);
            Console.WriteLine("[Zenteza] ad ended: " + placement);
#pragma warning disable 0618 // the SDK still reports the deprecated three-argument end
            callback.OnAdEnd(placement, true, false);
#pragma warning restore 0618
            callback.OnAdEnd(placement);
        }
    }

    [Register("com/zenteza/warren/AdConfig", DoNotGenerateAcw = true)]
    public partial class AdConfig : Java.Lang.Object
    {
    }
}

namespace Com.Zenteza.Warren.Error
{
    [Register("com/zenteza/warren/error/ZentezaException", DoNotGenerateAcw = true)]
    public partial class ZentezaException : Java.Lang.Throwable
    {
        public ZentezaException(string message)
            : base(message)
        {
        }
    }
}
