/*
 * Adapts the Zenteza SDK to the shared AdProvider interface for rewarded video and interstitial
 * placements. The constructor starts SDK initialization with an init callback that only logs, so
 * each load and show checks the SDK's initialized state itself. Providers hold a placement and a
 * backend mediation id, and interstitial providers behave exactly like video providers. The client
 * keeps state shared by all its providers, pending load tasks keyed by placement and one show
 * task, both changed under a lock on the client by the providers and the load and play callbacks.
 */
using Android.Content;
using Com.Zenteza.Warren;
using Com.Zenteza.Warren.Error;
using System.Collections.Generic;
using Dalmelor;

namespace Draronor.Advertising.Zenteza
{
    public class ZentezaClient
    {
        DraronorTask _showTask = null;
        /// <summary>
        /// Keyed by placement, so only one pending load per placement is tracked and a newer load
        /// for it replaces the older task.
        /// </summary>
        readonly Dictionary<string, DraronorTask> _loadTasks = new Dictionary<string, DraronorTask>();

        public ZentezaClient(Context context, string appId)
        {
            Com.Zenteza.Warren.Zenteza.Init(appId, context.ApplicationContext, new ZentezaInitCallback(this));
        }

        class ZentezaCallbackBase : Java.Lang.Object
        {
            protected readonly ZentezaClient _client;
            public ZentezaCallbackBase(ZentezaClient client)
            {
                _client = client;
            }

            /// <summary>
            /// Walks the cause chain down to the deepest throwable and logs its localized message,
            /// falling back to the plain message; with no throwable only the text is logged.
            /// </summary>
            protected void Log(string message, Java.Lang.Throwable throwable = null)
            {
                string errorMessage = null;
                if (throwable != null)
                {
                    while (throwable.Cause != null)
                    {
                        throwable = throwable.Cause;
                    }

                    if (throwable.LocalizedMessage != null)
                    {
                        errorMessage = throwable.LocalizedMessage;
                    }
                    else
                    {
                        errorMessage = throwable.Message;
                    }
                }

                DalmelorAuxLogger.Log("Zenteza", GetType().Name + " " + message + " " + errorMessage);
            }
        }

        class ZentezaInitCallback : ZentezaCallbackBase, IInitCallback
        {
            public ZentezaInitCallback(ZentezaClient client) : base(client)
            {
            }

            public void OnAutoCacheAdAvailable(string p0)
            {
                Log("OnAutoCacheAdAvailable " + p0);
            }

            public void OnError(ZentezaException p0)
            {
                Log("OnError", p0);
            }

            public void OnSuccess()
            {
                Log("OnSuccess");
            }
        }

        class ZentezaLoadCallback : ZentezaCallbackBase, ILoadAdCallback
        {
            public ZentezaLoadCallback(ZentezaClient client) : base(client)
            {
            }

            /// <summary>
            /// Both load outcomes go through Finish, which completes and removes the placement's
            /// pending task.
            /// </summary>
            public void OnAdLoad(string placement)
            {
                Log("OnAdLoaded " + placement);
                Finish(placement, true);
            }

            public void OnError(string placement, ZentezaException exception)
            {
                Log("OnError " + placement, exception);
                Finish(placement, false);
            }

            /// <summary>
            /// A callback for a placement with no pending task is ignored, and removal keeps a
            /// second callback from finishing the same task.
            /// </summary>
            private void Finish(string placement, bool success)
            {
                lock (_client)
                {
                    if (_client._loadTasks.ContainsKey(placement))
                    {
                        _client._loadTasks[placement].Finish(success);
                        _client._loadTasks.Remove(placement);
                    }
                }
            }
        }

        class ZentezaPlayAdCallback : ZentezaCallbackBase, IPlayAdCallback
        {
            public ZentezaPlayAdCallback(ZentezaClient client) : base(client)
            {
            }

            public void OnAdClick(string p0)
            {
                Log("OnAdClick " + p0);
            }

            /// <summary>
            /// The task finishes with the SDK's completed flag, so a video reported as not
            /// completed gives false; the one-argument OnAdEnd overload only logs.
            /// </summary>
            public void OnAdEnd(string id, bool completed, bool isCTAClicked)
            {
                Log(string.Format("OnAdEnd {0} {1} {2}", id, completed, isCTAClicked));
                lock (_client)
                {
                    if (_client._showTask != null)
                    {
                        _client._showTask.Finish(completed);
                        _client._showTask = null;
                    }
                }
            }

            public void OnAdEnd(string p0)
            {
                Log("OnAdEnd " + p0);
            }

            public void OnAdLeftApplication(string p0)
            {
                Log("OnAdLeftApplication " + p0);
            }

            public void OnAdRewarded(string p0)
            {
                Log("OnAdRewarded " + p0);
            }

            public void OnAdStart(string p0)
            {
                Log("OnAdStart " + p0);
            }

            public void OnAdViewed(string p0)
            {
                Log("OnAdViewed " + p0);
            }

            public void OnError(string p0, ZentezaException p1)
            {
                Log("OnError " + p0, p1);
                lock (_client)
                {
                    if (_client._showTask != null)
                    {
                        _client._showTask.Finish(false);
                        _client._showTask = null;
                    }
                }
            }
        }

        public AdProvider CreateVideoAdProvider(string placement)
        {
            return new ZentezaVideoAdProvider(this, placement, BackendVideoAdProvidersList.AndroidGoogle.Zenteza);
        }
        public AdProvider CreateVideoAdProvider_AmazonMediationProvider(string placement)
        {
            return new ZentezaVideoAdProvider(this, placement, BackendVideoAdProvidersList.AndroidAmazonUnderground.Zenteza);
        }

        public AdProvider CreateInterstitialAdProvider(string placement)
        {
            return new ZentezaInterstitialProvider(this, placement, BackendInterstitialAdProvidersList.AndroidGooglePlay.Zenteza);
        }
        public AdProvider CreateInterstitialAdProvider_AmazonMediationProvider(string placement)
        {
            return new ZentezaInterstitialProvider(this, placement, BackendInterstitialAdProvidersList.AndroidAmazonUnderground.Zenteza);
        }

        /// <summary>
        /// Adds nothing to the video provider; only the backend mediation id chosen by the factory
        /// differs.
        /// </summary>
        class ZentezaInterstitialProvider : ZentezaVideoAdProvider
        {
            public ZentezaInterstitialProvider(ZentezaClient client, string placement, BackendAdProvider mediationProvider) : base(client, placement, mediationProvider)
            {
            }
        }

        class ZentezaVideoAdProvider : AdProvider
        {
            public readonly ZentezaClient _client;
            public readonly string _placement;

            public ZentezaVideoAdProvider(ZentezaClient client, string placement, BackendAdProvider mediationProvider) : base(mediationProvider)
            {
                _client = client;
                _placement = placement;
            }

            public override string ToString()
            {
                return "Zenteza " + _placement;
            }

            public override void LoadAd(DraronorTask loadAdTask)
            {
                // An uninitialized SDK fails the load, and a placement that can already play
                // finishes it as loaded without a new request. Example: with the SDK ready and an
                // ad cached, the task finishes true at once; with the SDK not ready, it finishes
                // false whether or not an ad is cached.
                if (Com.Zenteza.Warren.Zenteza.IsInitialized == false || Com.Zenteza.Warren.Zenteza.CanPlayAd(_placement))
                {
                    loadAdTask.Finish(Com.Zenteza.Warren.Zenteza.IsInitialized);
                    return;
                }


                lock (_client)
                {
                    // The task is stored before the load is requested, so the load callback finds
                    // it under the same lock.
                    _client._loadTasks[_placement] = loadAdTask;
                    Com.Zenteza.Warren.Zenteza.LoadAd(_placement, new ZentezaLoadCallback(_client));
                }
            }

            public override void ShowAd(ShowAdTask showAdTask)
            {
                // Show fails at once unless the SDK is initialized and has an ad ready for this
                // placement.
                if (Com.Zenteza.Warren.Zenteza.IsInitialized == false || Com.Zenteza.Warren.Zenteza.CanPlayAd(_placement) == false)
                {
                    showAdTask.Finish(false);
                    return;
                }

                lock (_client)
                {
                    // One show at a time across every provider of this client: a second show while
                    // one is open fails immediately instead of replacing the tracked task.
                    if (_client._showTask != null)
                    {
                        showAdTask.Finish(false);
                    }
                    else
                    {
                        _client._showTask = showAdTask;
                        Com.Zenteza.Warren.Zenteza.PlayAd(_placement, new AdConfig(), new ZentezaPlayAdCallback(_client));
                    }
                }
            }
        }
    }
}
