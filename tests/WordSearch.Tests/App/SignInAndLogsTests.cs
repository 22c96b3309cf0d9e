using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Json;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Android.Widget;
using Draronor;
using Newtonsoft.Json;

namespace WordSearch.Tests.App
{
    // Game services, cloud settings, the score and event logs and analytics share static state
    // (the helpers' instances, the settings, the sign-in file), so these run with the other
    // app-data tests.
    [Collection(AppDataCollection.Name)]
    public class SignInAndLogsTests
    {
        // The leaderboard and the metrics collector are listeners of these tests on 127.0.0.1.
        // The app reads their settings once, so they are set before any test runs.
        private static int leaderboardPort;
        private static int metricsPort;

        [ModuleInitializer]
        internal static void PointTheServersAtThisMachine()
        {
            leaderboardPort = FreePort();
            metricsPort = FreePort();
            Environment.SetEnvironmentVariable("LEADERBOARD_URL", "http://127.0.0.1:" + leaderboardPort + "/leaderboard");
            Environment.SetEnvironmentVariable("METRICS_URL", "http://127.0.0.1:" + metricsPort + "/metrics");
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The activity without its game: MainActivity's game services set-up, then Android's
        // OnStart, which connects them and signs in silently.
        private class GameActivity : DraronorActivity<SimpleWordSearchGame>
        {
            public AndroidGameServices GameServices;

            public void StartWithGameServices()
            {
                GameServices = new AndroidGameServices(this);
                RegisterLifecycleListener(GameServices);
                GameServicesHelper.Instance.RegisterGameServices(GameServices);
                OnStart();
            }
        }

        [Fact]
        public void TheSettingsButtonSignsInThroughTheSignInScreenAndOutByRevokingAccess()
        {
            new GameActivity().StartWithGameServices();
            GameServicesHelper.Instance.SignOut();

            Assert.False(GameServicesHelper.Instance.SignedIn);
            Assert.Equal("", GameServicesHelper.Instance.PlayerName);

            // The sign-in screen answers through the activity's OnActivityResult.
            GameServicesHelper.Instance.SignIn();

            Assert.True(GameServicesHelper.Instance.SignedIn);
            Assert.Equal(Environment.UserName, GameServicesHelper.Instance.PlayerName);

            // The next start signs in silently.
            new GameActivity().StartWithGameServices();

            Assert.True(GameServicesHelper.Instance.SignedIn);

            GameServicesHelper.Instance.SignOut();

            Assert.False(GameServicesHelper.Instance.SignedIn);
        }

        // The helper applies cloud data only once the game's assets are loaded; with no game in
        // this test run, a game with nothing to load stands for it.
        private static void AssetsLoaded()
        {
            try
            {
                if (AssetHelper.Loaded)
                {
                    return;
                }
            }
            catch (NullReferenceException)
            {
                // No game has defined its assets.
            }
            AssetHelper.DefineAssets(null, new List<Asset>());
        }

        // Sign-in loads the "settings" snapshot in the background; the game's Update applies it.
        private static void SignInAndUpdateUntilReady()
        {
            GameServicesHelper.Instance.SignIn();
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (!GameServicesHelper.Instance.Ready)
            {
                Assert.True(DateTime.UtcNow < deadline, "the snapshot was not read");
                Thread.Sleep(10);
                GameServicesHelper.Instance.Update();
            }
        }

        // What GameServicesHelper uploads: the settings under "v1", as ASCII JSON.
        private static void SaveCloudSettings(AndroidGameServices gameServices, int id, int gamesPlayed)
        {
            CloudSettings cloudSettings = CloudSettings.Prepare();
            cloudSettings.Id = id;
            cloudSettings.GamesPlayed = gamesPlayed;
            CloudSettingsHolder holder = new CloudSettingsHolder();
            cloudSettings.Pack(holder);
            gameServices.SaveAsync(Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(holder))).Wait();
        }

        [Fact]
        public void ASnapshotNewerThanTheLocalSettingsIsAppliedAndAnOlderOneIsNot()
        {
            AssetsLoaded();
            AppSettingsManager.AppSettings = new AppSettings();
            AppSettingsManager.DraronorSettings = new DraronorSettings();
            GameActivity activity = new GameActivity();
            activity.StartWithGameServices();
            SignInAndUpdateUntilReady();
            AppSettingsManager.AppSettings.LastSettingsId = 7;
            AppSettingsManager.AppSettings.GamesPlayed = 3;

            SaveCloudSettings(activity.GameServices, 9, 40);
            SignInAndUpdateUntilReady();

            Assert.Equal(40, AppSettingsManager.AppSettings.GamesPlayed);
            Assert.Equal(9, AppSettingsManager.AppSettings.LastSettingsId);

            SaveCloudSettings(activity.GameServices, 8, 5);
            SignInAndUpdateUntilReady();

            Assert.Equal(40, AppSettingsManager.AppSettings.GamesPlayed);
            Assert.Equal(9, AppSettingsManager.AppSettings.LastSettingsId);
        }

        private static HttpListener Listen(int port, string path)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + path);
            listener.Start();
            return listener;
        }

        // Answers each request with the reply until one whose body the test is waiting for comes;
        // other tests' posts may reach the same port.
        private static async Task<(HttpListenerRequest Request, string Body)> Receive(HttpListener listener, Func<string, bool> isAwaited, string reply)
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(10));
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    body = reader.ReadToEnd();
                }
                byte[] answer = Encoding.UTF8.GetBytes(reply);
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                if (isAwaited(body))
                {
                    return (context.Request, body);
                }
            }
        }

        [Fact]
        public async Task AScoreIsPostedAsAFormWithItsCheckValue()
        {
            AppSettingsManager.DraronorSettings = new DraronorSettings();
            PlatformHelper platformHelper = JalviNo.PlatformHelper;
            JalviNo.PlatformHelper = new AndroidPlatformHelper(null, new RelativeLayout(Android.App.Application.Context));
            try
            {
                using (HttpListener leaderboard = Listen(leaderboardPort, "/leaderboard/"))
                {
                    HighScoreManager scores = new HighScoreManager("SCORE_POST_TEST");

                    scores.SaveScore(new ScoreRecord("Brave Knight", 27), true, "95", null, "4");
                    var (request, body) = await Receive(leaderboard, b => b.StartsWith("game=SCORE_POST_TEST&"), "result:ok");

                    NameValueCollection form = HttpUtility.ParseQueryString(body);
                    Assert.Equal("/leaderboard/scoresubmit", request.Url.AbsolutePath);
                    Assert.Equal("application/x-www-form-urlencoded", request.ContentType);
                    Assert.Equal(AppSettingsManager.DraronorSettings.PlayerId, form["playerid"]);
                    Assert.Equal("Brave Knight", form["name"]);
                    Assert.Equal("27", form["score"]);
                    Assert.Equal("1.0", form["version"]);
                    Assert.Equal("95", form["meta0"]);
                    Assert.Null(form["meta1"]);
                    Assert.Equal("4", form["meta2"]);
                    // 27 * 553105253 % 353868013
                    Assert.Equal("71385285", form["check"]);
                }
            }
            finally
            {
                JalviNo.PlatformHelper = platformHelper;
            }
        }

        [Fact]
        public void TheLocalTop25AreKeptWithTheSettings()
        {
            AppSettingsManager.AppSettings = new AppSettings();
            AppSettingsManager.DraronorSettings = new DraronorSettings();
            HighScoreManager before = new HighScoreManager("LOCAL_SCORES_TEST");
            AppSettingsManager.RegisterScoreManager(before);
            for (int score = 1; score <= 26; score++)
            {
                before.SaveScore(new ScoreRecord("Brave Knight", score), false);
            }
            AppSettingsManager.SaveSettings();

            // A new start: the settings load, then the manager is made again.
            AppSettingsManager.LoadSettings();
            HighScoreManager after = new HighScoreManager("LOCAL_SCORES_TEST");
            AppSettingsManager.RegisterScoreManager(after);
            List<ScoreRecord> scores = new List<ScoreRecord>();
            after.GetLocalScores(0, 30, scores);

            Assert.Equal(25, scores.Count);
            Assert.Equal(26, scores[0].Score);
            Assert.Equal(2, scores[24].Score);
        }

        [Fact]
        public async Task ThirtyEventsGoOutAsOneBatch()
        {
            // Whatever an earlier test left queued goes first (nothing listens yet).
            DraronorMetricsLogger.FlushLogBlocking();
            using (HttpListener collector = Listen(metricsPort, "/metrics/"))
            {
                for (int i = 0; i < 30; i++)
                {
                    JsonObject message = new JsonObject();
                    message.Add("Number", i);
                    DraronorMetricsLogger.EnqueueLogEvent("SignInAndLogsTests", message);
                }
                var (request, body) = await Receive(collector, b => b.Contains("\"SignInAndLogsTests\""), "result:ok");

                using (System.Text.Json.JsonDocument batch = System.Text.Json.JsonDocument.Parse(body))
                {
                    System.Text.Json.JsonElement[] events = batch.RootElement.GetProperty("Events").EnumerateArray().ToArray();
                    Assert.Equal("/metrics/metrics-collection-endpoint", request.Url.AbsolutePath);
                    Assert.Equal(30, events.Length);
                    Assert.Equal(29, events[29].GetProperty("SignInAndLogsTests").GetProperty("Number").GetInt32());
                }
            }
        }

        [Fact]
        public void BelowTheSamplingPercentAnalyticsSendNothing()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                DraronorAnalyticsAndroid.Initialize(new GameActivity(), 0);
                DraronorAnalytics.Instance.Custom.LogCustomEvent("NotSampled");
                DraronorAnalyticsAndroid.Initialize(new GameActivity(), 100);
                DraronorAnalytics.Instance.Custom.LogCustomEvent("Sampled");
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.DoesNotContain("event NotSampled", output.ToString());
            Assert.Contains("event Sampled", output.ToString());
        }
    }
}
