using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Dalmelor;
using Dalmelor.Mediation;
using Draronor;
using Draronor.Advertising;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;

namespace WordSearch.Tests.App
{
    // Dalmelor against a small ad server of the test's own on 127.0.0.1: the session reply, the
    // promo list, the mediation log, and the provider order a mediation config gives.
    [Collection(AppDataCollection.Name)]
    public class DalmelorServerTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        // Answers each request with the reply its path is given (404 for others) and keeps what
        // it was sent.
        private class AdServer
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Dictionary<string, string> textReplies = new Dictionary<string, string>();
            private readonly Dictionary<string, byte[]> byteReplies = new Dictionary<string, byte[]>();
            public readonly BlockingCollection<string> Requests = new BlockingCollection<string>();
            public readonly string Root;

            public AdServer()
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Root = "http://127.0.0.1:" + port;
                listener.Prefixes.Add(Root + "/");
                listener.Start();
                Task.Run(Serve);
            }

            public void Reply(string path, params string[] lines)
            {
                lock (textReplies)
                {
                    textReplies[path] = string.Join("\n", lines) + "\n";
                }
            }

            public void Reply(string path, byte[] body)
            {
                lock (textReplies)
                {
                    byteReplies[path] = body;
                }
            }

            // Each request as "METHOD /path?query" and, when it has one, "\n" and its body.
            public string WaitFor(string methodAndPath)
            {
                string request;
                while (Requests.TryTake(out request, Timeout))
                {
                    if (request.StartsWith(methodAndPath + "?"))
                    {
                        return request;
                    }
                }
                throw new TimeoutException("no request " + methodAndPath);
            }

            private async Task Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = context.Request.Url.AbsolutePath;
                    byte[] reply = null;
                    lock (textReplies)
                    {
                        string text;
                        if (textReplies.TryGetValue(path, out text))
                        {
                            reply = Encoding.UTF8.GetBytes(text);
                        }
                        else
                        {
                            byteReplies.TryGetValue(path, out reply);
                        }
                    }
                    context.Response.StatusCode = reply == null ? 404 : 200;
                    if (reply != null)
                    {
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                    }
                    context.Response.Close();
                    Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + (body.Length > 0 ? "\n" + body : ""));
                }
            }
        }

        private class SessionStart
        {
            public AdServer Server;
            public string Request;
            public long SessionId;
            public int RefreshTime;
            public AdMediationConfig Config;
        }

        private static readonly Lazy<Task<SessionStart>> session = new Lazy<Task<SessionStart>>(() => Task.Run(StartSession));

        private static string Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        private static string Mediation(string adType, params string[] providerIds)
        {
            return "{\"countryCode\":\"DE\",\"adGroupsByAdType\":{\"" + adType + "\":{\"groups\":[{\"weight\":1.0,\"enabled\":true,\"providersByPriority\":["
                + string.Join(",", providerIds.Select(id => "{\"provider\":{\"providerId\":\"" + id + "\",\"isHostedOnDalmelor\":false}}"))
                + "]}]}}}";
        }

        // Starts Dalmelor as the game does, with ADSERVICE_URL pointing at the test's server, and
        // runs FenleRex.Update until the session's callbacks have come.
        private static SessionStart StartSession()
        {
            SessionStart start = new SessionStart { Server = new AdServer() };
            start.Server.Reply("/adservice/session", "session:41", "refresh:90", "mediation:" + Base64(Mediation("VideoAd", "Amazon", "Zenteza")), "mediationlog:1");

            // Callbacks that other tests' sessions left queued run first, with their handlers.
            Dalmelor.FenleRex.Update(0);
            string setting = Environment.GetEnvironmentVariable("ADSERVICE_URL");
            Environment.SetEnvironmentVariable("ADSERVICE_URL", start.Server.Root + "/adservice");
            try
            {
                DalmelorInitializer.PrepareForInitialization()
                    .SetApplicationKeyGooglePlayServerProduction("dalmelor-server-test")
                    .SetSupportedOrientations(DisplayOrientation.Portrait | DisplayOrientation.LandscapeLeft)
                    .SetAndroidActivity(new Android.App.Activity())
                    .SetHandlerNewSessionStarted(() =>
                    {
                        start.SessionId = Dalmelor.FenleRex.GetSessionId();
                        start.RefreshTime = Dalmelor.FenleRex.RefreshTime;
                    })
                    .SetHandlerMediationLoaded(config => start.Config = config)
                    .FinishInitialization();
            }
            finally
            {
                Environment.SetEnvironmentVariable("ADSERVICE_URL", setting);
            }

            start.Request = start.Server.WaitFor("GET /adservice/session");
            DateTime end = DateTime.Now + Timeout;
            // The mediation callback comes in the same Update as the session callback, after it.
            while (start.SessionId == 0 && DateTime.Now < end)
            {
                Dalmelor.FenleRex.Update(0.02);
                Thread.Sleep(20);
            }
            return start;
        }

        [Fact]
        public async Task TheSessionReplyGivesTheSessionRefreshAndMediation()
        {
            SessionStart start = await session.Value;

            Assert.Contains("platform=5", start.Request);
            Assert.Equal(41L, start.SessionId);
            Assert.Equal(90, start.RefreshTime);
            Assert.Equal("DE", start.Config.CountryCode);
            AdMediationGroup video = start.Config.GetAdGroupsForAdType(Dalmelor.Mediation.AdType.VideoAd).GetGroup(0);
            Assert.Equal(new[] { "Amazon", "Zenteza" }, Enumerable.Range(0, video.GetAdProviderCount()).Select(i => video.GetAdProvider(i).AdMediationProviderMetaData.ProviderId));
        }

        // The session's mediationlog:1 turns the log on; the totals go up as one line per provider.
        [Fact]
        public async Task AdRequestsArePostedToTheMediationLogWhenTheSessionEnablesIt()
        {
            SessionStart start = await session.Value;
            string url = Dalmelor.FenleRex.MEDIATION_LOG_URL_V1;
            Dalmelor.FenleRex.MEDIATION_LOG_URL_V1 = start.Server.Root + "/adservice/mediation/v1/log";
            try
            {
                Assert.True(Dalmelor.FenleRex.bLogBannerAdImpressions);
                DalmelorImpressionReporting.ReportImpression(new DalmelorImpressionReporting.ImpressionInfo(DalmelorImpressionReporting.Provider.ADREQUEST, true, false, false));
                DalmelorImpressionReporting.ReportImpression(new DalmelorImpressionReporting.ImpressionInfo(DalmelorImpressionReporting.Provider.ADREQUEST, true, false, false));
                DalmelorImpressionReporting.OnAppSuspend();

                string post = start.Server.WaitFor("POST /adservice/mediation/v1/log");

                Assert.Matches(new Regex(@"\nADREQUEST@\d+:2,0,0\s*$"), post);
            }
            finally
            {
                Dalmelor.FenleRex.MEDIATION_LOG_URL_V1 = url;
            }
        }

        private static string PromoBlock(AdServer server, string id, int priority, bool withMarket)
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
            lines.Add(prefix + ",portraitButtonData:" + Base64("{\"rect\":[10,20,30,40],\"text\":\"Play\"}"));
            lines.Add(prefix + ":done");
            return string.Join("\n", lines);
        }

        // The blocks come in any order and are kept lowest priority value first; one without a
        // store id is dropped.
        [Fact]
        public async Task ThePromoListIsParsedAndOrderedByPriority()
        {
            AdServer server = new AdServer();
            server.Reply("/promo", "result:ok", PromoBlock(server, "pl7", 7, true), PromoBlock(server, "pl2", 2, true), PromoBlock(server, "pl0", 0, false), PromoBlock(server, "pl4", 4, true));
            string url = Dalmelor.FenleRex.PROMO_REQUEST_URL;
            Dalmelor.FenleRex.PROMO_REQUEST_URL = server.Root + "/promo";
            try
            {
                await DalmelorPromoLib.RequestPromos();
            }
            finally
            {
                Dalmelor.FenleRex.PROMO_REQUEST_URL = url;
            }

            List<PromoResult> promos = DalmelorPromoLib.GetReadyPromoResults().Where(p => p.id.StartsWith("pl")).ToList();
            Assert.Equal(new[] { "pl2", "pl4", "pl7" }, promos.Select(p => p.id));
            Assert.Equal("com.example.pl4", promos[1].marketId);
            Assert.Equal("Play", (string)((System.Json.JsonObject)promos[1].portraitButtonData)["text"]);
        }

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

        // A zone takes its providers in the config's order, matching ids in any case, skipping
        // ones it does not have and going round to the start after the last.
        [Fact]
        public void TheMediationConfigOrdersAZonesProviders()
        {
            AdMediationConfig config = JsonConvert.DeserializeObject<AdMediationConfig>(Mediation("InterstitialAd", "amazon", "Facebook", "Zenteza"));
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
