using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Draronor.Advertising;
using Draronor.Advertising.Zenteza;
using Microsoft.Xna.Framework;
using SimpleWordSearch;
using WordSearch.GameModel;
using WordSearch.Screens;

namespace WordSearch.Tests.App
{
    // AdManager and its controllers are singletons: each test uses zone ids and placements of its
    // own (the game's fixed zones only where the screen code names them) and puts back the
    // selector it replaces.
    [Collection(AppDataCollection.Name)]
    public class AdsTests
    {
        private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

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

        // Frames until the check holds; the stand-ins load at once, so a few frames do.
        private static void UpdateUntil(Func<bool> ready)
        {
            for (int frame = 0; frame < 10 && !ready(); frame++)
            {
                AdManager.Instance.Update(Frame);
            }
            Assert.True(ready());
        }

        // With no mediation config the selector picks nothing for 30 s and then takes the
        // providers in turn, as this selector does.
        private static void WithProvidersInTurn(Action test)
        {
            IProviderSelector video = AdManager.Instance.VideoAdController.ProviderSelector;
            IProviderSelector interstitial = AdManager.Instance.InterstitialAdController.ProviderSelector;
            AdManager.Instance.VideoAdController.ProviderSelector = new CyclingProviderSelector();
            AdManager.Instance.InterstitialAdController.ProviderSelector = new CyclingProviderSelector();
            try
            {
                AdManager.Instance.Update(Frame);
                test();
            }
            finally
            {
                AdManager.Instance.Update(Frame);
                AdManager.Instance.VideoAdController.ProviderSelector = video;
                AdManager.Instance.InterstitialAdController.ProviderSelector = interstitial;
            }
        }

        [Fact]
        public void AVideoLoadsThenPlaysToTheEnd()
        {
            WithProvidersInTurn(() =>
            {
                VideoAdController videos = AdManager.Instance.VideoAdController;
                ZentezaClient client = new ZentezaClient(Application.Context, "ads-test");
                AdManager.Instance.RegisterVideoAdProvider(901, client.CreateVideoAdProvider("ads-test-901"));
                bool? finished = null;
                bool? closed = null;

                UpdateUntil(() => videos.IsVideoAvailable(901));
                videos.PlayVideo(901, result => finished = result, result => closed = result);

                Assert.True(finished);
                Assert.Null(closed);
                Assert.True(AdManager.Instance.ShowingAnyAd);
                AdManager.Instance.Update(Frame);
                Assert.True(closed);
                Assert.False(AdManager.Instance.ShowingAnyAd);
            });
        }

        [Fact]
        public void ASecondVideoWhileOneIsOpenIsNotShown()
        {
            WithProvidersInTurn(() =>
            {
                VideoAdController videos = AdManager.Instance.VideoAdController;
                ZentezaClient client = new ZentezaClient(Application.Context, "ads-test");
                AdManager.Instance.RegisterVideoAdProvider(902, client.CreateVideoAdProvider("ads-test-902"));
                AdManager.Instance.RegisterVideoAdProvider(903, client.CreateVideoAdProvider("ads-test-903"));
                int secondCallbacks = 0;

                UpdateUntil(() => videos.IsVideoAvailable(902) && videos.IsVideoAvailable(903));
                videos.PlayVideo(902);
                videos.PlayVideo(903, result => secondCallbacks++, result => secondCallbacks++);
                AdManager.Instance.Update(Frame);

                Assert.Equal(0, secondCallbacks);
                Assert.True(videos.IsVideoAvailable(903));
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

        private static void StartAGame(HostGame game)
        {
            game.Reset();
            game.Tap(game.Menu, 0);
            game.WaitForBoard();
        }

        // Back from a game plays the GameOver interstitial before the menu, at most once per 300
        // seconds and never with remove-ads bought.
        [Fact]
        public void BackFromAGamePlaysAnInterstitialAtMostOncePer300SecondsAndNeverWithRemoveAds()
        {
            GameTestHost.Run(game => WithProvidersInTurn(() =>
            {
                InterstitialAdController interstitials = AdManager.Instance.InterstitialAdController;
                FieldInfo lastShow = typeof(GameModelUI).GetField("TimeOfLastGameOverInterstitialAdShow", BindingFlags.Instance | BindingFlags.NonPublic);
                bool BackShowsAnInterstitial()
                {
                    StartAGame(game);
                    game.StepUntil(() => interstitials.IsInterstitialAvailable(InterstitialAdZone.GameOver), TimeSpan.FromSeconds(5));
                    // The menu comes once the interstitial has closed.
                    string printed = Printed.During(() =>
                    {
                        game.Tap(game.Model, 0);
                        game.StepUntil(() => game.Menu.Visible && !game.Game.IsTransitioning, TimeSpan.FromSeconds(5));
                    });
                    return printed.Contains("[AmazonAds] interstitial showing") || printed.Contains("[Zenteza] ad shown");
                }

                RemoveAdsProduct.Current.RemoveDurable();
                lastShow.SetValue(game.Model, DateTime.Now.AddSeconds(-301));
                Assert.True(BackShowsAnInterstitial());
                Assert.False(BackShowsAnInterstitial());

                lastShow.SetValue(game.Model, DateTime.Now.AddSeconds(-301));
                RemoveAdsProduct.Current.PurchaseDurable();
                Assert.False(BackShowsAnInterstitial());

                RemoveAdsProduct.Current.RemoveDurable();
                Assert.True(BackShowsAnInterstitial());
            }));
        }

        // The hint button offers the WordHint video; only a video played to its end marks a word.
        [Fact]
        public void TheHintIsGivenOnlyForAVideoPlayedToTheEnd()
        {
            GameTestHost.Run(game =>
            {
                StartAGame(game);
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
