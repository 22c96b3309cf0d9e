using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WordSearch.Tests.App
{
    // The ad service of the test run, on 127.0.0.1: it answers each request with the reply its
    // path is given ("result:ok" for others, as the app's crash handler ends it on a failed log
    // post that no one awaits) and keeps what it was sent. The app reads the ADSERVICE_URL setting
    // once, so it names this server before any test runs; the game's session gets a session id,
    // the banner refresh time, a video mediation order and the mediation log turned on.
    internal class AdServer
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        public static AdServer Shared;

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, byte[]> replies = new Dictionary<string, byte[]>();
        private readonly List<string> requests = new List<string>();
        public readonly string Root;

        [ModuleInitializer]
        internal static void StartForTheApp()
        {
            Shared = new AdServer();
            Shared.Reply("/adservice/session", "session:41", "refresh:90", "mediation:" + Base64(Mediation("VideoAd", "Amazon", "Zenteza")), "mediationlog:1");
            Environment.SetEnvironmentVariable("ADSERVICE_URL", Shared.Root + "/adservice");
        }

        public static string Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Mediation(string adType, params string[] providerIds)
        {
            return "{\"countryCode\":\"DE\",\"adGroupsByAdType\":{\"" + adType + "\":{\"groups\":[{\"weight\":1.0,\"enabled\":true,\"providersByPriority\":["
                + string.Join(",", providerIds.Select(id => "{\"provider\":{\"providerId\":\"" + id + "\",\"isHostedOnDalmelor\":false}}"))
                + "]}]}}}";
        }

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
            Reply(path, Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n"));
        }

        public void Reply(string path, byte[] body)
        {
            lock (replies)
            {
                replies[path] = body;
            }
        }

        // The first request so far for the path that holds the text, as "METHOD /path?query"
        // and, when it has one, "\n" and its body; null when none came.
        public string Received(string methodAndPath, string holding = "")
        {
            lock (requests)
            {
                return requests.FirstOrDefault(r => r.StartsWith(methodAndPath + "?") && r.Contains(holding));
            }
        }

        // The same, waiting for it when the app sends it on a thread of its own.
        public string WaitFor(string methodAndPath, string holding = "")
        {
            DateTime end = DateTime.Now + Timeout;
            while (Received(methodAndPath, holding) == null && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }
            return Received(methodAndPath, holding) ?? throw new TimeoutException("no request " + methodAndPath + " holding " + holding);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] reply;
                lock (replies)
                {
                    if (!replies.TryGetValue(context.Request.Url.AbsolutePath, out reply))
                    {
                        reply = Encoding.UTF8.GetBytes("result:ok\n");
                    }
                }
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
                lock (requests)
                {
                    requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + (body.Length > 0 ? "\n" + body : ""));
                }
            }
        }
    }
}
