/*
 * Drives the app's sign-in, cloud settings, leaderboard, local scores, metrics and analytics
 * against listeners on this machine. A module initializer picks two free loopback ports and puts
 * them into LEADERBOARD_URL and METRICS_URL before any test runs. Listen binds an HttpListener on
 * one of those ports, and Receive answers requests until the one a test waits for arrives.
 * Game-side steps run inside GameTestHost.Run, and each wait steps the game until a condition
 * holds or a time limit passes.
 */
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
using System.Threading.Tasks;
using System.Web;
using Draronor;
using SimpleWordSearch;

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

        /// <summary>
        /// The runtime calls a [ModuleInitializer] method once when the test module loads, before
        /// any test class is built.
        /// </summary>
        [ModuleInitializer]
        internal static void PointTheServersAtThisMachine()
        {
            leaderboardPort = FreePort();
            metricsPort = FreePort();
            Environment.SetEnvironmentVariable("LEADERBOARD_URL", "http://127.0.0.1:" + leaderboardPort + "/leaderboard");
            Environment.SetEnvironmentVariable("METRICS_URL", "http://127.0.0.1:" + metricsPort + "/metrics");
        }

        /// <summary>
        /// Binding port 0 lets the operating system pick an unused loopback port; the number is
        /// read and the listener stopped so HttpListener can bind that port later.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Child positions given to game.Tap: 2 in the main menu opens the settings dialog, 6 in
        /// that dialog is the sign-in button.
        /// </summary>
        private const int SettingsButton = 2;
        private const int SignInButton = 6;

        // The settings dialog's button signs in through the sign-in screen, which answers through
        // the game's activity, and signs out again by revoking access.
        [Fact]
        public void TheSettingsButtonSignsInThroughTheSignInScreenAndOutByRevokingAccess()
        {
            GameTestHost.Run(game =>
            {
                // Reset and sign out first, because the helper instances are shared static state
                // and an earlier test may have left the player signed in.
                game.Reset();
                GameServicesHelper.Instance.SignOut();
                game.Tap(game.Menu, SettingsButton);
                // The dialog the tap opened; the later taps go to it rather than to the menu.
                JalviNoComponent settings = game.Menu.ActiveChild;
                Assert.False(GameServicesHelper.Instance.SignedIn);
                Assert.Equal("", GameServicesHelper.Instance.PlayerName);

                game.Tap(settings, SignInButton);

                Assert.True(GameServicesHelper.Instance.SignedIn);
                Assert.Equal(Environment.UserName, GameServicesHelper.Instance.PlayerName);

                // The same button, tapped while signed in, signs out.
                game.Tap(settings, SignInButton);

                Assert.False(GameServicesHelper.Instance.SignedIn);
            });
        }

        // The game uploads its settings once signed in and ready; a sign-in loads the "settings"
        // snapshot back, and the game's Update applies it only when it is newer than the local
        // settings.
        [Fact]
        public void ASnapshotNewerThanTheLocalSettingsIsAppliedAndAnOlderOneIsNot()
        {
            GameTestHost.Run(game =>
            {
                game.Reset();
                // Sign-in finishes over later frames, so the game is stepped until the helper is
                // Ready, failing after 10 seconds.
                void SignInUntilReady()
                {
                    GameServicesHelper.Instance.SignIn();
                    game.StepUntil(() => GameServicesHelper.Instance.Ready, TimeSpan.FromSeconds(10));
                }
                SignInUntilReady();
                // Upload a snapshot with id 8 and 40 games; the save is known to have finished
                // when the local id reaches 9.
                AppSettingsManager.AppSettings.LastSettingsId = 8;
                AppSettingsManager.AppSettings.GamesPlayed = 40;
                GameServicesHelper.Instance.SaveSettings();
                game.StepUntil(() => AppSettingsManager.AppSettings.LastSettingsId == 9, TimeSpan.FromSeconds(10));
                game.StepFor(TimeSpan.FromSeconds(1));

                // Local id 7 is older than the snapshot's 9, so loading on sign-in replaces both
                // values: 3 games become 40 and id 7 becomes 9.
                AppSettingsManager.AppSettings.LastSettingsId = 7;
                AppSettingsManager.AppSettings.GamesPlayed = 3;
                SignInUntilReady();

                Assert.Equal(40, AppSettingsManager.AppSettings.GamesPlayed);
                Assert.Equal(9, AppSettingsManager.AppSettings.LastSettingsId);

                // Local id 10 is newer than the stored 9, so the snapshot is ignored and 5 and 10
                // stay.
                AppSettingsManager.AppSettings.LastSettingsId = 10;
                AppSettingsManager.AppSettings.GamesPlayed = 5;
                SignInUntilReady();

                Assert.Equal(5, AppSettingsManager.AppSettings.GamesPlayed);
                Assert.Equal(10, AppSettingsManager.AppSettings.LastSettingsId);
            });
        }

        // Signed out, the snapshot cannot be opened, and the save fails rather than passing for
        // a stored one.
        [Fact]
        public void ASaveThatCannotOpenTheSnapshotFails()
        {
            GameTestHost.Run(game =>
            {
                game.Reset();
                GameServicesHelper.Instance.SignOut();
                // A services object of its own, started while signed out, so the snapshot
                // SaveAsync needs cannot be opened.
                BaseAndroidGameServices services = new BaseAndroidGameServices(game.Activity);
                services.OnStart();

                // GetAwaiter().GetResult() blocks on the task and rethrows its exception unwrapped
                // rather than in an AggregateException.
                Assert.ThrowsAny<Exception>(() => services.SaveAsync(new byte[] { 1 }).GetAwaiter().GetResult());
            });
        }

        /// <summary>
        /// HttpListener prefixes must end in a slash, which both callers' paths do; Start binds the
        /// port FreePort chose.
        /// </summary>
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
                // WaitAsync throws TimeoutException after 10 seconds without a request, so a post
                // that never comes fails the test instead of blocking it.
                HttpListenerContext context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(10));
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    body = reader.ReadToEnd();
                }
                // Every request gets the reply before its body is judged, so a sender whose post
                // is not awaited still receives an answer.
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
            // A fresh settings object, so the player id the form must carry is read from the same
            // instance the post uses.
            AppSettingsManager.DraronorSettings = new DraronorSettings();
            using (HttpListener leaderboard = Listen(leaderboardPort, "/leaderboard/"))
            {
                HighScoreManager scores = new HighScoreManager("SCORE_POST_TEST");

                // Posts score 27 for Brave Knight with meta values 95, null and 4; the null one is
                // left out of the form, as the meta1 check shows.
                GameTestHost.Run(game => scores.SaveScore(new ScoreRecord("Brave Knight", 27), true, "95", null, "4"));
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

        [Fact]
        public void TheLocalTop25AreKeptWithTheSettings()
        {
            AppSettingsManager.AppSettings = new AppSettings();
            AppSettingsManager.DraronorSettings = new DraronorSettings();
            HighScoreManager before = new HighScoreManager("LOCAL_SCORES_TEST");
            // Registering the manager ties its scores to what SaveSettings writes and LoadSettings
            // reads back.
            AppSettingsManager.RegisterScoreManager(before);
            // Scores 1 through 26, one more than the 25 kept.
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
            // Asks for up to 30 from index 0, more than are kept, so the count shows the limit.
            after.GetLocalScores(0, 30, scores);

            // 26 saved less the lowest, 1, leaves 25 in descending order: 26 first and 2 last.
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
                // Waits for the post holding this test's event name; all 30 events must arrive in
                // that one body.
                var (request, body) = await Receive(collector, b => b.Contains("\"SignInAndLogsTests\""), "result:ok");

                // Fully qualified because System.Json, also imported, has its own JSON types.
                using (System.Text.Json.JsonDocument batch = System.Text.Json.JsonDocument.Parse(body))
                {
                    System.Text.Json.JsonElement[] events = batch.RootElement.GetProperty("Events").EnumerateArray().ToArray();
                    Assert.Equal("/metrics/metrics-collection-endpoint", request.Url.AbsolutePath);
                    Assert.Equal(30, events.Length);
                    // The last event carries Number 29, so the batch keeps the order the events
                    // were enqueued in.
                    Assert.Equal(29, events[29].GetProperty("SignInAndLogsTests").GetProperty("Number").GetInt32());
                }
            }
        }

        [Fact]
        public void BelowTheSamplingPercentAnalyticsSendNothing()
        {
            string printed = Printed.During(() =>
            {
                // With a sampling percent of 0 the event that follows must print no line;
                // initializing again with 100 makes the next event print.
                DraronorAnalyticsAndroid.Initialize(new MainActivity(), 0);
                DraronorAnalytics.Instance.Custom.LogCustomEvent("NotSampled");
                DraronorAnalyticsAndroid.Initialize(new MainActivity(), 100);
                DraronorAnalytics.Instance.Custom.LogCustomEvent("Sampled");
            });

            Assert.DoesNotContain("event NotSampled", printed);
            Assert.Contains("event Sampled", printed);
        }
    }
}
