/*
 * AdZone keeps at most one ad loaded from its registered providers. When idle, Update starts a
 * load, polls the LoadAdTask until it finishes, and after a failure waits FailRetryTimerInSeconds
 * before trying again. Show hands the ready ad to its provider and clears it, so the next Update
 * loads a replacement. Invalidate drops the current ad, or marks a running load to be discarded.
 * The subclass's ProviderSelector chooses providers, except that a failed provider is followed by
 * the next one in list order when both share a vendor id.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Draronor.Advertising
{
    /// <summary>
    /// AdZones contain ad providers. This allows for a single game launch point to
    /// select between a video ad and another ad type without using branching logic.
    /// </summary>
    public abstract class AdZone
    {
        private List<AdProvider> _providers = new List<AdProvider>();
        private LoadAdTask _loadTask;
        private bool _reload;
        /// <summary>
        /// Holds the provider whose last load failed; it is null after a success or an Invalidate.
        /// </summary>
        private AdProvider _previousProvider = null;
        private AdProvider _currentProvider = null;
        /// <summary>
        /// Remaining retry wait, counted down with game time only while no load is running.
        /// </summary>
        private TimeSpan _delay = TimeSpan.Zero;

        public abstract IProviderSelector ProviderSelector { get; }

        public void RegisterProvider(AdProvider provider)
        {
            _providers.Add(provider);
        }

        public void Invalidate()
        {
            Logger.Log(this,"invalidate");
            _previousProvider = null;
            if (_loadTask == null)
            {
                _currentProvider = null;
                _delay = TimeSpan.Zero;
            }
            else
            {
                // A running load cannot be cancelled, so its result is discarded in Update and a
                // fresh load follows.
                _reload = true;
            }
        }

        public bool AdAvailable
        {
            get
            {
                return _loadTask == null && _currentProvider != null;
            }
        }

        /// <summary>
        /// Debugging method only!
        /// </summary>
        /// <returns></returns>
        public AdProvider DebugAccesCurrentAdProvider() 
        {
            return null;
        }

        public void Update(GameTime gameTime)
        {
            if (_loadTask != null)
            {
                _loadTask.Update(gameTime);
                if (_loadTask.Finished)
                {
                    Logger.Log(this, "finished with: "+ _loadTask.Result);
                    // A reload request wins over the load result, even a successful one, and
                    // selection restarts with _previousProvider still null from Invalidate.
                    if (_reload)
                    {
                        Logger.Log(this, "reloading");
                        _reload = false;
                        _currentProvider = null;
                    }
                    else if (_loadTask.Result)
                    {
                        Logger.Log(this, "ready");
                        _previousProvider = null;
                    }
                    else
                    {
                        Logger.Log(this, "delay for " + AdManager.FailRetryTimerInSeconds);
                        // Remembering the failed provider lets LoadNext either step to the next
                        // one by order or pass it to the selector.
                        _previousProvider = _currentProvider;
                        _currentProvider = null;
                        _delay = TimeSpan.FromSeconds(AdManager.FailRetryTimerInSeconds);
                    }

                    _loadTask = null;
                }
            }
            else
            {
                // With a 5 second wait and 16 ms frames this branch runs 313 times, leaving -8 ms;
                // the load begins on the frame after that.
                if (_delay > TimeSpan.Zero)
                {
                    _delay -= gameTime.ElapsedGameTime;
                }
                else if (_currentProvider == null)
                {
                    // If the selector returns null, nothing starts and LoadNext is tried again on
                    // every following Update.
                    LoadNext();
                }
            }
        }

        public void Show(ShowAdTask showTask)
        {
            if (AdAvailable)
            {
                Logger.Log(this, "show "+ _currentProvider);
                _currentProvider.ShowAd(showTask);
                // Clearing the provider makes the next Update start loading a new ad.
                _currentProvider = null;
            }
        }


        private void LoadNext()
        {
            if (IsNextProviderByOrderOfTheSameVendor() && !DebugProviderSelector.IsProviderSelected)
            {
                _currentProvider = GetNextAdProvierByOrder();
            }
            else
            {
                _currentProvider = ProviderSelector.SelectNext(_providers, _previousProvider);
            }

            if (_currentProvider != null)
            {
                Logger.Log(this, "loading " + _currentProvider);
                _loadTask = new LoadAdTask();
                _currentProvider.LoadAd(_loadTask);
            }
        }

        private bool IsNextProviderByOrderOfTheSameVendor()
        {
            if (_previousProvider == null)
            {
                return false;
            }

            var previousVendor = _previousProvider.BackendAdProviderInfo.ProviderId;
            var nextVendor = GetNextAdProvierByOrder().BackendAdProviderInfo.ProviderId;

            // ProviderId strings are compared by value, so two registered providers built with the
            // same id count as one vendor.
            return previousVendor == nextVendor;
        }

        /// <summary>
        /// If the previous provider is not in the list, IndexOf gives -1 and the first provider is
        /// chosen; with three providers, stepping past index 2 gives 3, which wraps to 0.
        /// </summary>
        private AdProvider GetNextAdProvierByOrder()
        {
            int indexOfPreviousProvider = _providers.IndexOf(_previousProvider);
            int indexOfNextProvider = indexOfPreviousProvider + 1;
            if (indexOfNextProvider == _providers.Count)
            {
                indexOfNextProvider = 0;
            }

            return _providers[indexOfNextProvider];
        }
    }
}
