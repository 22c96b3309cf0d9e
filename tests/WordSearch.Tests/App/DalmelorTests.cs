using System;
using System.Collections.Generic;
using System.IO;
using System.Json;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dalmelor;
using Dalmelor.Mediation;
using Newtonsoft.Json;

namespace WordSearch.Tests.App
{
    // Uses Dalmelor's internals (cache, popup rules) and its files in the app's cache folder.
    [Collection(AppDataCollection.Name)]
    public class DalmelorTests
    {
        private static string CacheDir
        {
            get
            {
                string dir = Android.App.Application.Context.CacheDir.Path;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // Dalmelor's cache as the start after that many sessions reads it from its file (the
        // game's session callbacks are not run); the game's own cache is put back after.
        private static void AfterSessions(int count, Action test)
        {
            Dalmelor.FenleRex.DalmelorCommonCache cache = Dalmelor.FenleRex._commonCache;
            Dalmelor.FenleRex._commonCache = JsonConvert.DeserializeObject<Dalmelor.FenleRex.DalmelorCommonCache>("{\"_sessionCount\":" + count + "}");
            try
            {
                test();
            }
            finally
            {
                Dalmelor.FenleRex._commonCache = cache;
            }
        }

        // A campaign from yesterday to tomorrow (or to lastDay), shown at most twice.
        private static PopupResult CachedPopup(int shown = 0, int lastDay = 1)
        {
            string json = "{\"id\":\"7\",\"priority\":1,\"clickUrl\":null,\"imageKey\":\"http://127.0.0.1/img/popup7.png\","
                + "\"marketId\":\"com.example.game\",\"impressionCap\":2,\"_numImpressionsMadeByUser\":" + shown + ","
                + "\"dateStart\":\"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "\","
                + "\"dateEnd\":\"" + DateTime.Now.AddDays(lastDay).ToString("yyyy-MM-dd") + "\","
                + "\"yesButtonData\":null,\"noButtonData\":null,\"titleTextData\":null,\"subtitleTextData\":null}";
            PopupResult popup = PopupResult.FromJsonValue((JsonObject)JsonValue.Parse(json));
            popup.imageBytes = new byte[] { 1 };
            return popup;
        }

        [Fact]
        public void APopupShowsFromTheSecondSessionOnWithinItsDaysAndBelowItsCap()
        {
            AfterSessions(1, () => Assert.False(CachedPopup().IsStillValidToShowToUser()));
            AfterSessions(2, () =>
            {
                Assert.True(CachedPopup().IsStillValidToShowToUser());
                Assert.False(CachedPopup(lastDay: -1).IsStillValidToShowToUser());
                Assert.False(CachedPopup(shown: 2).IsStillValidToShowToUser());
            });
        }

        private static string CachedPromo(string id, int priority, DateTime retrieved)
        {
            return "{\"id\":\"" + id + "\",\"priority\":" + priority + ",\"marketId\":\"com.example." + id + "\","
                + "\"gridButton\":\"http://127.0.0.1/img/grid-" + id + ".png\","
                + "\"portrait\":\"http://127.0.0.1/img/portrait-" + id + ".png\",\"landscape\":\"http://127.0.0.1/img/landscape-" + id + ".png\","
                + "\"portraitButtonHtml\":null,\"landscapeButtonHtml\":null,\"_retrievedTime\":\"" + retrieved.Ticks + "\"}";
        }

        // Lower priority values first, the newest first among equals; a promo whose images are no
        // longer cached is dropped. Grid, portrait and landscape images are all cached, as the
        // orientations the game last gave Dalmelor decide which ones a promo needs.
        [Fact]
        public async Task CachedPromosComeBackOrderedByPriorityThenNewest()
        {
            DateTime older = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime newer = older.AddDays(1);
            foreach (string id in new[] { "a", "b", "c" })
            {
                foreach (string image in new[] { "grid-", "portrait-", "landscape-" })
                {
                    File.WriteAllBytes(Path.Combine(CacheDir, image + id + ".png"), new byte[] { 1 });
                }
            }
            File.WriteAllText(Path.Combine(CacheDir, "promoscache.dat"), "{\"readyPromos\":["
                + CachedPromo("a", 5, older) + ","
                + CachedPromo("b", 1, older) + ","
                + CachedPromo("c", 5, newer) + ","
                + CachedPromo("d", 0, newer) + "]}");

            await DalmelorPromoLib.InitializeAsync();

            Assert.Equal(new[] { "b", "c", "a" }, DalmelorPromoLib.GetReadyPromoResults().Select(p => p.id).Where(id => id.Length == 1));
        }

        // A group without providers takes no share of the draw, so the one with providers is
        // always picked.
        [Fact]
        public void AGroupWithoutProvidersIsNeverDrawnAndTakesNoShare()
        {
            AdMediationGroup full = new AdMediationGroup(new List<AdMediationProvider> { new AdMediationProvider("Zenteza", false) }, 1f);
            AdMediationGroups groups = new AdMediationGroups(new List<AdMediationGroup> { new AdMediationGroup(null, 3f), full });

            for (int i = 0; i < 50; i++)
            {
                Assert.Same(full, groups.PickRandomGroupBasedOnGroupWeight());
            }
        }

        // The session reply's abtest line: base64 of UTF-8 JSON.
        [Fact]
        public void TheSessionABTestLineIsDecoded()
        {
            string line = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"optkey\":\"k1\",\"name\":\"Größe\",\"variables\":{\"minutes\":3}}"));

            global::FenleRex.TestOption option = Dalmelor.FenleRex.ProcessResponseString(line);

            Assert.Equal("k1", option.optkey);
            Assert.Equal("Größe", option.name);
            Assert.Equal(3L, option.variables["minutes"]);
            Assert.Null(Dalmelor.FenleRex.ProcessResponseString("error"));
        }

        // The cache is read back as UTF-8, so it must be written as UTF-8.
        [Fact]
        public async Task TheSessionCacheKeepsNonAsciiText()
        {
            Dalmelor.FenleRex.DalmelorCommonCache cache = JsonConvert.DeserializeObject<Dalmelor.FenleRex.DalmelorCommonCache>("{\"_sessionCount\":1,\"_abTestData\":{\"optkey\":\"k1\",\"name\":\"Größe\"}}");

            await Dalmelor.FenleRex.DalmelorCommonCache.SaveCachAsync("utf8test.dat", cache);
            Dalmelor.FenleRex.DalmelorCommonCache loaded = await Dalmelor.FenleRex.DalmelorCommonCache.LoadCacheAsync("utf8test.dat");

            Assert.Equal(1, loaded.SessionCount);
            Assert.Equal("Größe", loaded.AbTestData.name);
        }
    }
}
