using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dalmelor;
using Dalmelor.Mediation;
using DalmelorUIHelpers;
using Draronor.Advertising;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;

namespace WordSearch.Tests.App
{
    // Dalmelor as the game starts it, against the test run's ad server: the session reply, the
    // promo list, the mediation log, and the provider order a mediation config gives.
    [Collection(AppDataCollection.Name)]
    public class DalmelorServerTests
    {
        private static readonly AdServer server = AdServer.Shared;

        private class Provider : AdProvider
        {
            public Provider(BackendAdProvider backend) : base(backend)
            {
            }

            public override void LoadAd(DraronorTask loadAdTask)
            {
                loadAdTask.Finish(true);
            }

            public override void ShowAd(ShowAdTask showAdTask)
            {
                showAdTask.Finish(true);
            }
        }

        // The game's session has started once its callbacks have run in the game's Update.
        private static void SessionStarted()
        {
            GameTestHost.Run(game => game.StepUntil(() => Dalmelor.FenleRex.GetSessionId() == 41, TimeSpan.FromSeconds(30)));
        }

        // The reply's mediation order (Amazon, then Zenteza) reaches the video zones: after
        // Zenteza comes Amazon, not the provider the zone lists between them.
        [Fact]
        public void TheGamesSessionTakesItsIdRefreshAndMediationFromTheReply()
        {
            SessionStarted();

            Assert.Contains("platform=5", server.WaitFor("GET /adservice/session"));
            Assert.Equal(90, Dalmelor.FenleRex.RefreshTime);
            Assert.Contains("[FirebaseAnalytics] event Dalmelor Bundle[{p2=SessionStarted}]", Printed.All);
            Assert.Contains("[FirebaseAnalytics] event Dalmelor Bundle[{p2=MediationLoaded}]", Printed.All);
            Provider zenteza = new Provider(BackendVideoAdProvidersList.AndroidGoogle.Zenteza);
            Provider amazon = new Provider(BackendVideoAdProvidersList.AndroidGoogle.Amazon);
            List<AdProvider> zone = new List<AdProvider> { zenteza, new Provider(BackendVideoAdProvidersList.AndroidGoogle.Dummy), amazon };
            Assert.Same(amazon, AdManager.Instance.VideoAdController.ProviderSelector.SelectNext(zone, zenteza));
        }

        // The session's mediationlog:1 turns the log on; the totals go up as one line per provider.
        [Fact]
        public void AdRequestsArePostedToTheMediationLogWhenTheSessionEnablesIt()
        {
            SessionStarted();
            Assert.True(Dalmelor.FenleRex.bLogBannerAdImpressions);

            DalmelorImpressionReporting.ReportImpression(new DalmelorImpressionReporting.ImpressionInfo(DalmelorImpressionReporting.Provider.ADREQUEST, true, false, false));
            DalmelorImpressionReporting.ReportImpression(new DalmelorImpressionReporting.ImpressionInfo(DalmelorImpressionReporting.Provider.ADREQUEST, true, false, false));
            DalmelorImpressionReporting.OnAppSuspend();

            Assert.Matches(new Regex(@"\nADREQUEST@\d+:2,0,0\s*$"), server.WaitFor("POST /adservice/mediation/v1/log", "ADREQUEST@"));
        }

        // Coming back to the game when the session is 12 hours old starts a second session,
        // whose popup shows once over the game screen; Yes opens the promoted game in the store
        // and logs the click.
        [Fact]
        public void TheSecondSessionsPopupShowsAndYesOpensTheStoreAndLogsTheClick()
        {
            SessionStarted();
            GameTestHost.Run(game =>
            {
                using (MemoryStream image = new MemoryStream())
                {
                    new Texture2D(game.Game.GraphicsDevice, 4, 2).SaveAsPng(image, 4, 2);
                    server.Reply("/img/popup9.png", image.ToArray());
                }
                server.Reply("/adservice/popup", "result:ok", "popup-9,id:9", "popup-9,marketId:com.example.popup",
                    "popup-9,image:" + server.Root + "/img/popup9.png", "popup-9,priority:1",
                    "popup-9,dateStart:" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "popup-9,dateEnd:" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"),
                    "popup-9,impressionCap:2", "popup-9:done");
                game.StartNewGame();

                typeof(Dalmelor.FenleRex).GetField("_timeWhenToForceStartNewSession", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, DateTime.Now);
                typeof(Game).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game.Game, new object[] { game.Game, EventArgs.Empty });
                game.StepUntil(() => game.Model.ActiveChild is AdPopupDialogUI, TimeSpan.FromMinutes(10));
                game.StepFor(TimeSpan.FromSeconds(1));

                string printed = Printed.During(() => game.Tap(game.Model.ActiveChild, 0));

                Assert.Contains("[StartActivity] Intent { act=android.intent.action.VIEW dat=market://details?id=com.example.popup", printed);
                Assert.Null(game.Model.ActiveChild);
                // Shown once, it waits for its next turn.
                Assert.Null(DalmelorPopupLib.CheckIfPopupShouldBeShown());
            });
            server.WaitFor("GET /adservice/popuplog", "popup=9&action=click");
        }

        private static string PromoBlock(string id, int priority, bool withMarket)
        {
            string[] images = { "grid", "portrait", "landscape" };
            foreach (string image in images)
            {
                server.Reply("/img/" + id + "_" + image + ".png", new byte[] { 1 });
            }
            string prefix = "promo-" + id;
            List<string> lines = new List<string> { prefix + ",id:" + id };
            if (withMarket)
            {
                lines.Add(prefix + ",marketId:com.example." + id);
            }
            lines.AddRange(images.Select(image => prefix + "," + (image == "grid" ? "gridButton" : image) + ":" + server.Root + "/img/" + id + "_" + image + ".png"));
            lines.Add(prefix + ",priority:" + priority);
            lines.Add(prefix + ",portraitButtonData:" + AdServer.Base64("{\"rect\":[10,20,30,40],\"text\":\"Play\"}"));
            lines.Add(prefix + ":done");
            return string.Join("\n", lines);
        }

        // The blocks come in any order and are kept lowest priority value first; one without a
        // store id is dropped.
        [Fact]
        public async Task ThePromoListIsParsedAndOrderedByPriority()
        {
            SessionStarted();
            server.Reply("/adservice/promo", "result:ok", PromoBlock("pl7", 7, true), PromoBlock("pl2", 2, true), PromoBlock("pl0", 0, false), PromoBlock("pl4", 4, true));
            await DalmelorPromoLib.RequestPromos();

            List<PromoResult> promos = DalmelorPromoLib.GetReadyPromoResults().Where(p => p.id.StartsWith("pl")).ToList();
            Assert.Equal(new[] { "pl2", "pl4", "pl7" }, promos.Select(p => p.id));
            Assert.Equal("com.example.pl4", promos[1].marketId);
            Assert.Equal("Play", (string)((System.Json.JsonObject)promos[1].portraitButtonData)["text"]);
        }

        // A zone takes its providers in the config's order, matching ids in any case, skipping
        // ones it does not have and going round to the start after the last.
        [Fact]
        public void TheMediationConfigOrdersAZonesProviders()
        {
            AdMediationConfig config = JsonConvert.DeserializeObject<AdMediationConfig>(AdServer.Mediation("InterstitialAd", "amazon", "Facebook", "Zenteza"));
            Provider zenteza = new Provider(BackendVideoAdProvidersList.AndroidGoogle.Zenteza);
            Provider amazon = new Provider(BackendVideoAdProvidersList.AndroidGoogle.Amazon);
            List<AdProvider> zone = new List<AdProvider> { zenteza, amazon };

            BackendMediationProviderSelector selector = new BackendMediationProviderSelector(config.GetRandomAdProviderBasedOnWeight(Dalmelor.Mediation.AdType.InterstitialAd));

            Assert.Same(amazon, selector.SelectNext(zone, zenteza));
            Assert.Same(zenteza, selector.SelectNext(zone, amazon));
            Assert.Same(amazon, selector.SelectNext(zone, zenteza));
        }
    }
}
