using System;
using System.Reflection;
using Android.App;
using Draronor.Advertising;
using Draronor.Advertising.AmazonAndroid;
using Draronor.Advertising.Zenteza;
using GameCore;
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
                Assert.True(Com.Zenteza.Warren.Zenteza.CanPlayAd("ads-test-903"));
                Assert.True(videos.IsVideoAvailable(903));
            });
        }

        // GameModelUI needs a graphics device only in Initialize, so the rule is run on one that
        // was never initialized.
        [Fact]
        public void TheGameOverInterstitialPlaysAtMostOncePer300SecondsAndNeverWithRemoveAds()
        {
            WithProvidersInTurn(() =>
            {
                InterstitialAdController interstitials = AdManager.Instance.InterstitialAdController;
                AmazonAdsAndroidClient client = new AmazonAdsAndroidClient("ads-test");
                AdManager.Instance.RegisterInterstitialAdProvider(InterstitialAdZone.GameOver, client.CreateInterstitialAdProvider_GooglePlayMediationProvider());
                RemoveAdsProduct removeAds = new RemoveAdsProduct(Application.Context, "ads-test-remove-ads-" + Guid.NewGuid().ToString("N"), Draronor.Billing.Product.Type.Durable);
                GameModelUI ui = new GameModelUI(null);
                MethodInfo tryShowing = typeof(GameModelUI).GetMethod("TryShowingInterstitialAdOnGameOver", BindingFlags.Instance | BindingFlags.NonPublic);
                FieldInfo lastShow = typeof(GameModelUI).GetField("TimeOfLastGameOverInterstitialAdShow", BindingFlags.Instance | BindingFlags.NonPublic);
                int dialogs = 0;
                Action gameOver = () => tryShowing.Invoke(ui, new object[] { (Action)(() => dialogs++) });

                UpdateUntil(() => interstitials.IsInterstitialAvailable(InterstitialAdZone.GameOver));
                gameOver();
                Assert.True(interstitials.ShowingInterstitialAd);
                Assert.Equal(0, dialogs);
                AdManager.Instance.Update(Frame);
                Assert.Equal(1, dialogs);

                UpdateUntil(() => interstitials.IsInterstitialAvailable(InterstitialAdZone.GameOver));
                gameOver();
                Assert.False(interstitials.ShowingInterstitialAd);
                Assert.Equal(2, dialogs);

                lastShow.SetValue(ui, DateTime.Now.AddSeconds(-301));
                removeAds.PurchaseDurable();
                gameOver();
                Assert.False(interstitials.ShowingInterstitialAd);
                Assert.Equal(3, dialogs);

                removeAds.RemoveDurable();
                gameOver();
                Assert.True(interstitials.ShowingInterstitialAd);
            });
        }

        // Yes in the hint dialog plays the WordHint video; only a video played to its end marks a
        // word.
        [Fact]
        public void TheHintIsGivenOnlyForAVideoPlayedToTheEnd()
        {
            WithProvidersInTurn(() =>
            {
                SkippableVideo video = new SkippableVideo();
                AdManager.Instance.RegisterVideoAdProvider(VideoAdZone.WordHint, video);
                GameModelUI ui = new GameModelUI(null);
                ui.Board = new Board(15, 12);
                ui.Board.LoadWords(PredefineGameBoards.WORDS[0].Split('-'));
                ui.Board.LoadCoordinates(PredefineGameBoards.COORDINATES[0].Split(';'));
                DialogWatchVideoForHint dialog = new DialogWatchVideoForHint(ui, null);
                dialog.Parent = ui;
                FieldInfo hint = typeof(GameModelUI).GetField("_hint", BindingFlags.Instance | BindingFlags.NonPublic);
                const int yes = 0;

                UpdateUntil(() => AdManager.Instance.VideoAdController.IsVideoAvailable(VideoAdZone.WordHint));
                dialog.ButtonSelected(yes);
                AdManager.Instance.Update(Frame);
                Assert.Null(hint.GetValue(ui));

                video.PlaysToEnd = true;
                UpdateUntil(() => AdManager.Instance.VideoAdController.IsVideoAvailable(VideoAdZone.WordHint));
                dialog.ButtonSelected(yes);
                Assert.NotNull(hint.GetValue(ui));
            });
        }
    }
}
