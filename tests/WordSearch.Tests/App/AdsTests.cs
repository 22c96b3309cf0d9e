using System;
using System.Collections.Generic;
using System.Reflection;
using Draronor.Advertising;
using SimpleWordSearch;
using WordSearch.GameModel;
using WordSearch.Screens;

namespace WordSearch.Tests.App
{
    // The ad zones MainActivity registers, as the game's screens use them. AdManager and its
    // controllers are singletons: a test puts back the selector it replaces.
    [Collection(AppDataCollection.Name)]
    public class AdsTests
    {
        // A video that loads at once and, when shown, either plays to its end or is skipped.
        private class SkippableVideo : AdProvider
        {
            public bool PlaysToEnd;

            public SkippableVideo() : base(BackendVideoAdProvidersList.AndroidGoogle.Dummy)
            {
            }

            public override void LoadAd(DraronorTask loadAdTask)
            {
                loadAdTask.Finish(true);
            }

            public override void ShowAd(ShowAdTask showAdTask)
            {
                showAdTask.Finish(PlaysToEnd);
            }
        }

        // While the daily video plays, the hint video is not shown and stays ready.
        [Fact]
        public void ASecondVideoWhileOneIsOpenIsNotShown()
        {
            GameTestHost.Run(game =>
            {
                VideoAdController videos = AdManager.Instance.VideoAdController;
                int secondCallbacks = 0;
                game.StepUntil(() => videos.IsVideoAvailable(VideoAdZone.DailyPuzzle) && videos.IsVideoAvailable(VideoAdZone.WordHint), TimeSpan.FromSeconds(60));

                videos.PlayVideo(VideoAdZone.DailyPuzzle);
                videos.PlayVideo(VideoAdZone.WordHint, result => secondCallbacks++, result => secondCallbacks++);
                game.Step();

                Assert.Equal(0, secondCallbacks);
                Assert.True(videos.IsVideoAvailable(VideoAdZone.WordHint));
            });
        }

        // A selector that always takes the one provider.
        private class Only : IProviderSelector
        {
            private readonly AdProvider provider;

            public Only(AdProvider provider)
            {
                this.provider = provider;
            }

            public AdProvider SelectNext(List<AdProvider> providers, AdProvider current)
            {
                return provider;
            }
        }

        // Back from a game plays the GameOver interstitial before the menu, at most once per 300
        // seconds and never with remove-ads bought.
        [Fact]
        public void BackFromAGamePlaysAnInterstitialAtMostOncePer300SecondsAndNeverWithRemoveAds()
        {
            GameTestHost.Run(game =>
            {
                // The session's mediation order has no interstitials, so the selector would wait
                // 30 s before taking the providers in turn, as this one does at once.
                InterstitialAdController interstitials = AdManager.Instance.InterstitialAdController;
                IProviderSelector selector = interstitials.ProviderSelector;
                interstitials.ProviderSelector = new CyclingProviderSelector();
                FieldInfo lastShow = typeof(GameModelUI).GetField("TimeOfLastGameOverInterstitialAdShow", BindingFlags.Instance | BindingFlags.NonPublic);
                bool BackShowsAnInterstitial()
                {
                    game.StartNewGame();
                    game.StepUntil(() => interstitials.IsInterstitialAvailable(InterstitialAdZone.GameOver), TimeSpan.FromSeconds(5));
                    // The menu comes once the interstitial has closed.
                    string printed = Printed.During(() =>
                    {
                        game.Tap(game.Model, 0);
                        game.StepUntil(() => game.Menu.Visible && !game.Game.IsTransitioning, TimeSpan.FromSeconds(5));
                    });
                    return printed.Contains("[AmazonAds] interstitial showing") || printed.Contains("[Zenteza] ad shown");
                }

                try
                {
                    RemoveAdsProduct.Current.RemoveDurable();
                    lastShow.SetValue(game.Model, DateTime.Now.AddSeconds(-301));
                    Assert.True(BackShowsAnInterstitial());
                    Assert.False(BackShowsAnInterstitial());

                    lastShow.SetValue(game.Model, DateTime.Now.AddSeconds(-301));
                    RemoveAdsProduct.Current.PurchaseDurable();
                    Assert.False(BackShowsAnInterstitial());

                    RemoveAdsProduct.Current.RemoveDurable();
                    Assert.True(BackShowsAnInterstitial());
                }
                finally
                {
                    interstitials.ProviderSelector = selector;
                }
            });
        }

        // The hint button offers the WordHint video; only a video played to its end marks a word.
        [Fact]
        public void TheHintIsGivenOnlyForAVideoPlayedToTheEnd()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                SkippableVideo video = new SkippableVideo();
                AdManager.Instance.RegisterVideoAdProvider(VideoAdZone.WordHint, video);
                VideoAdController videos = AdManager.Instance.VideoAdController;
                IProviderSelector selector = videos.ProviderSelector;
                videos.ProviderSelector = new Only(video);
                FieldInfo hint = typeof(GameModelUI).GetField("_hint", BindingFlags.Instance | BindingFlags.NonPublic);
                void WatchTheVideoForAHint()
                {
                    videos.ReloadZones();
                    game.StepUntil(() => videos.IsVideoAvailable(VideoAdZone.WordHint), TimeSpan.FromSeconds(5));
                    game.Tap(game.Model, game.Model.HINT_WORD_BUTTON);
                    game.StepFor(TimeSpan.FromSeconds(1));
                    game.Tap(Assert.IsType<DialogWatchVideoForHint>(game.Model.ActiveChild), 0);
                    game.StepFor(TimeSpan.FromSeconds(1));
                }
                try
                {
                    WatchTheVideoForAHint();
                    Assert.Null(hint.GetValue(game.Model));

                    video.PlaysToEnd = true;
                    WatchTheVideoForAHint();
                    Assert.NotNull(hint.GetValue(game.Model));
                }
                finally
                {
                    videos.ProviderSelector = selector;
                    videos.ReloadZones();
                }
            });
        }
    }
}
