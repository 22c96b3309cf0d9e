/*
 * Stands in for the game's servers in one local program: the leaderboard that HighScoreManager
 * talks to, the metrics collector DraronorMetricsLogger posts to, and the ad service behind
 * Dalmelor (FenleRex, DalmelorPromoLib, DalmelorPopupLib, DalmelorNotifications and
 * DalmelorImpressionReporting). It listens on 127.0.0.1 only, keeps what it is sent in memory
 * and prints one line per request, so a run can be read from stdout.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Servers
{
    public static class Program
    {
        const int DefaultPort = 5080;

        static readonly object consoleLock = new object();

        public static void Main(string[] args)
        {
            int port = ReadPort(args);

            // The host's own arguments and log output are left out, so stdout holds only the
            // request lines written below.
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = new string[0], ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);

            WebApplication app = builder.Build();
            new Leaderboard().Map(app.MapGroup("/leaderboard"));
            new MetricsCollector().Map(app.MapGroup("/metrics"));
            new AdService(AdServiceData.Load(Path.Combine(AppContext.BaseDirectory, "adservice.json"))).Map(app.MapGroup("/adservice"));
            app.MapFallback((HttpContext context) =>
            {
                Log("servers", context, "unknown path -> 404");
                return Results.Text("error:unknown path", "text/plain; charset=utf-8", Encoding.UTF8, 404);
            });

            Console.WriteLine("servers: listening on http://127.0.0.1:" + port + " (/leaderboard, /metrics, /adservice)");
            app.Run();
        }

        /// <summary>
        /// "--port N" on the command line, else 5080.
        /// </summary>
        static int ReadPort(string[] args)
        {
            string value = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    value = args[i + 1];
                }
            }
            if (value == null)
            {
                return DefaultPort;
            }
            int port;
            if (!int.TryParse(value, out port) || port <= 0 || port > 65535)
            {
                throw new ArgumentException("bad port: " + value);
            }
            return port;
        }

        /// <summary>
        /// One line per request, e.g. "[adservice] GET /session user=ab12 -> session 3".
        /// </summary>
        public static void Log(string server, HttpContext context, string what)
        {
            lock (consoleLock)
            {
                Console.WriteLine("[" + server + "] " + context.Request.Method + " " + context.Request.Path + " " + what);
            }
        }

        /// <summary>
        /// Plain-text reply, one line per entry, read by the clients with StreamReader.ReadLine.
        /// </summary>
        public static IResult Lines(int status, params string[] lines)
        {
            // No blank line is ever sent: the leaderboard parser would take it for a score row.
            string body = lines.Length == 0 ? "" : string.Join("\n", lines) + "\n";
            return Results.Text(body, "text/plain; charset=utf-8", Encoding.UTF8, status);
        }
    }
}
