/*
 * Stands in for the ad service behind Dalmelor (https://data.adservice.example, which the app
 * replaces with ADSERVICE_URL): session start with the mediation order, ad requests, cross
 * promotions and popups with their view and click logs, push token registration and push click
 * log, and the mediation impression log. It keeps what it is sent in memory. Promos and popups
 * come from adservice.json; their images are plain single-colour PNGs made here at the size and
 * colour named in the image file name, because the client caches an image by that name for good.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Servers
{
    public class AdServiceData
    {
        public class Promo
        {
            public string Id { get; set; }
            public string MarketId { get; set; }
            public int Priority { get; set; }
            public string Color { get; set; }
            public string ButtonColor { get; set; }
            public string TextColor { get; set; }
            public string ButtonText { get; set; }
        }

        public class Popup
        {
            public long Id { get; set; }
            public string MarketId { get; set; }
            public int Priority { get; set; }
            public int ImpressionCap { get; set; }
            public int Days { get; set; }
            public string Color { get; set; }
            public string Title { get; set; }
            public string Subtitle { get; set; }
            public string Yes { get; set; }
            public string No { get; set; }
        }

        // Dalmelor.Mediation.AdType names; the client fails on any other key.
        static readonly string[] AdTypes = { "BannerAd", "VideoAd", "InterstitialAd", "NativeAd" };

        public Dictionary<string, List<string>> Mediation { get; set; }
        public Dictionary<string, int[]> ImageSizes { get; set; }
        public List<Promo> Promos { get; set; }
        public List<Popup> Popups { get; set; }

        public static AdServiceData Load(string path)
        {
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
            AdServiceData data = JsonSerializer.Deserialize<AdServiceData>(File.ReadAllText(path), options);
            foreach (string adType in data.Mediation.Keys)
            {
                if (!AdTypes.Contains(adType))
                {
                    throw new InvalidDataException(path + ": unknown ad type " + adType);
                }
            }
            return data;
        }
    }

    public class AdService
    {
        class Session
        {
            public long Id;
            public string User;
            public string AppKey;
            public int Platform;
            public string AppVersion;
            public string Country;
            public DateTime Started;
            public int AdRequests;
        }

        class PushRegistration
        {
            public string Token;
            public string AppKey;
            public string Country;
            public string Locale;
            public string TimeZone;
        }

        static readonly Regex ImageName = new Regex(@"^(?<id>.+)_(?<kind>grid|portrait|landscape|popup)_(?<w>\d{1,4})x(?<h>\d{1,4})_(?<color>[0-9a-fA-F]{6})\.png$");
        static readonly Regex MediationLine = new Regex(@"^(?<provider>[^@]+)@(?<time>\d+):(?<requests>\d+),(?<impressions>\d+),(?<errors>\d+)$");

        readonly AdServiceData data;
        readonly object sync = new object();
        long lastSessionId;
        readonly Dictionary<long, Session> sessions = new Dictionary<long, Session>();
        readonly Dictionary<string, int> promoActions = new Dictionary<string, int>();
        readonly Dictionary<string, int> popupActions = new Dictionary<string, int>();
        readonly Dictionary<string, PushRegistration> pushTokens = new Dictionary<string, PushRegistration>();
        readonly Dictionary<string, int> pushActions = new Dictionary<string, int>();
        readonly Dictionary<string, long[]> mediationTotals = new Dictionary<string, long[]>();

        public AdService(AdServiceData data)
        {
            this.data = data;
        }

        public void Map(RouteGroupBuilder group)
        {
            group.MapGet("/session", StartSession);
            group.MapGet("/adrequest", AdRequest);
            group.MapGet("/promo", Promos);
            group.MapGet("/promolog", PromoLog);
            group.MapGet("/popup", Popups);
            group.MapGet("/popuplog", PopupLog);
            group.MapPut("/push/register", (Func<HttpContext, Task<IResult>>)PushRegister);
            group.MapGet("/push/log", PushLog);
            group.MapPost("/mediation/v1/log", (Func<HttpContext, Task<IResult>>)MediationLog);
            group.MapGet("/img/{name}", Image);
        }

        #region Session and ad requests

        IResult StartSession(HttpContext context)
        {
            IQueryCollection query = context.Request.Query;
            string user = query["user"];
            string appKey = query["appkey"];
            string country = query["country"];
            int platform;
            if (string.IsNullOrEmpty(appKey))
            {
                Program.Log("adservice", context, "user=" + user + " no app key -> invalid key error");
                return Program.Lines(200, "error:invalid_dalmelor_app_key");
            }
            if (string.IsNullOrEmpty(user) || !int.TryParse((string)query["platform"], NumberStyles.Integer, CultureInfo.InvariantCulture, out platform))
            {
                Program.Log("adservice", context, "user=" + user + " platform=" + query["platform"] + " -> error, no session");
                return Program.Lines(200, "error:missing user or platform");
            }

            Session session = new Session
            {
                User = user,
                AppKey = appKey,
                Platform = platform,
                AppVersion = query["appversion"],
                Country = country,
                Started = DateTime.Now
            };
            lock (sync)
            {
                session.Id = ++lastSessionId;
                sessions[session.Id] = session;
            }

            string mediation = Convert.ToBase64String(Encoding.UTF8.GetBytes(MediationJson(CountryCode(country))));
            Program.Log("adservice", context, "user=" + user + " appkey=" + appKey + " platform=" + platform + " appversion=" + session.AppVersion
                + " country=" + country + " -> session " + session.Id + ", mediation " + string.Join(" ", data.Mediation.Select(m => m.Key + "=" + string.Join(",", m.Value))));
            return Program.Lines(200,
                "session:" + session.Id.ToString(CultureInfo.InvariantCulture),
                "refresh:60",
                "mediation:" + mediation,
                "mediationlog:1",
                "donrecreatebannercontrols:0");
        }

        /// <summary>
        /// An AdMediationConfig as Dalmelor.Mediation deserialises it with Json.NET: one group per
        /// ad type holding the providers in order, keyed by the AdType name.
        /// </summary>
        string MediationJson(string countryCode)
        {
            Dictionary<string, object> groupsByAdType = new Dictionary<string, object>();
            foreach (KeyValuePair<string, List<string>> pair in data.Mediation)
            {
                var providers = pair.Value.Select(id => new
                {
                    provider = new { providerId = id, isHostedOnDalmelor = false },
                    userData = (string)null
                }).ToArray();
                groupsByAdType[pair.Key] = new
                {
                    groups = new[] { new { weight = 1.0f, enabled = true, userData = (string)null, providersByPriority = providers } }
                };
            }
            return JsonSerializer.Serialize(new { countryCode = countryCode, adGroupsByAdType = groupsByAdType });
        }

        /// <summary>
        /// "en-US" gives "US"; a value without a region is used whole.
        /// </summary>
        static string CountryCode(string country)
        {
            if (string.IsNullOrEmpty(country))
            {
                return "";
            }
            int dash = country.LastIndexOf('-');
            return country.Substring(dash + 1).ToUpperInvariant();
        }

        /// <summary>
        /// The stand-in has no banners of its own: a request in a session it started gets type 2
        /// (ads hidden), anything else type 1 (fallback) naming the other networks the client said
        /// it can show.
        /// </summary>
        IResult AdRequest(HttpContext context)
        {
            IQueryCollection query = context.Request.Query;
            long sessionId;
            int type;
            if (!int.TryParse((string)query["type"], NumberStyles.Integer, CultureInfo.InvariantCulture, out type))
            {
                Program.Log("adservice", context, "session=" + query["session"] + " type=" + query["type"] + " -> error");
                return Program.Lines(200, "error:bad ad type");
            }
            Session session = null;
            int requests = 0;
            lock (sync)
            {
                if (long.TryParse((string)query["session"], NumberStyles.Integer, CultureInfo.InvariantCulture, out sessionId) && sessions.TryGetValue(sessionId, out session))
                {
                    requests = ++session.AdRequests;
                }
            }
            if (session != null)
            {
                Program.Log("adservice", context, "session=" + sessionId + " type=" + type + " cap=" + query["cap"] + " -> type 2 (ads hidden), request " + requests + " of the session");
                return Program.Lines(200, "result:ok", "type:2");
            }
            string cap = query["cap"];
            string fallback = string.Join(",", (cap ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Where(c => c != "dalmelor"));
            Program.Log("adservice", context, "session=" + query["session"] + " type=" + type + " cap=" + cap + " unknown session -> type 1 (fallback " + fallback + ")");
            return Program.Lines(200, "result:ok", "type:1", "fallback:" + fallback);
        }

        #endregion

        #region Promos and popups

        /// <summary>
        /// Every promo of the data file as a block of "<prefix>,field:value" lines closed by
        /// "<prefix>:done", lowest priority value first.
        /// </summary>
        IResult Promos(HttpContext context)
        {
            string imageBase = ImageBase(context);
            List<string> lines = new List<string>();
            lines.Add("result:ok");
            int number = 0;
            foreach (AdServiceData.Promo promo in data.Promos.OrderBy(p => p.Priority))
            {
                string prefix = "promo" + (++number);
                lines.Add(prefix + ",id:" + promo.Id);
                lines.Add(prefix + ",clickUrl:market://details?id=" + promo.MarketId);
                lines.Add(prefix + ",marketId:" + promo.MarketId);
                lines.Add(prefix + ",gridButton:" + ImageUrl(imageBase, promo.Id, "grid", promo.Color));
                lines.Add(prefix + ",portrait:" + ImageUrl(imageBase, promo.Id, "portrait", promo.Color));
                lines.Add(prefix + ",landscape:" + ImageUrl(imageBase, promo.Id, "landscape", promo.Color));
                lines.Add(prefix + ",priority:" + promo.Priority.ToString(CultureInfo.InvariantCulture));
                lines.Add(prefix + ",portraitButtonData:" + PromoButton(promo, "portrait"));
                lines.Add(prefix + ",landscapeButtonData:" + PromoButton(promo, "landscape"));
                lines.Add(prefix + ":done");
            }
            Program.Log("adservice", context, "session=" + context.Request.Query["session"] + " -> " + number + " promos (" + string.Join(",", data.Promos.Select(p => p.Id)) + ")");
            return Program.Lines(200, lines.ToArray());
        }

        /// <summary>
        /// {"rect":[x,y,w,h],"textColor","buttonColor1","text"}, the rect in the image's own
        /// pixels: a button across the middle half of the width, near the bottom.
        /// </summary>
        string PromoButton(AdServiceData.Promo promo, string kind)
        {
            int[] size = data.ImageSizes[kind];
            int[] rect = { size[0] / 4, size[1] * 3 / 4, size[0] / 2, size[1] / 8 };
            return Base64Json(new { rect = rect, textColor = promo.TextColor, buttonColor1 = promo.ButtonColor, text = promo.ButtonText });
        }

        /// <summary>
        /// The popups not listed in alreadyUsedPopups, lowest priority value first, each shown
        /// from today until "days" days on; the client takes the first. None left gives only
        /// "result:ok".
        /// </summary>
        IResult Popups(HttpContext context)
        {
            HashSet<long> used = new HashSet<long>();
            string usedText = context.Request.Query["alreadyUsedPopups"];
            foreach (string part in (usedText ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                long id;
                if (long.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    used.Add(id);
                }
            }

            string imageBase = ImageBase(context);
            List<string> lines = new List<string>();
            lines.Add("result:ok");
            List<AdServiceData.Popup> popups = data.Popups.Where(p => !used.Contains(p.Id)).OrderBy(p => p.Priority).ToList();
            int number = 0;
            foreach (AdServiceData.Popup popup in popups)
            {
                string prefix = "popup" + (++number);
                int[] size = data.ImageSizes["popup"];
                lines.Add(prefix + ",id:" + popup.Id.ToString(CultureInfo.InvariantCulture));
                lines.Add(prefix + ",clickUrl:market://details?id=" + popup.MarketId);
                lines.Add(prefix + ",marketId:" + popup.MarketId);
                lines.Add(prefix + ",image:" + ImageUrl(imageBase, popup.Id.ToString(CultureInfo.InvariantCulture), "popup", popup.Color));
                lines.Add(prefix + ",priority:" + popup.Priority.ToString(CultureInfo.InvariantCulture));
                // The client keeps only the day and compares with its local time, so the window
                // runs from midnight today to midnight "days" days on.
                lines.Add(prefix + ",dateStart:" + DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                lines.Add(prefix + ",dateEnd:" + DateTime.Today.AddDays(popup.Days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                lines.Add(prefix + ",impressionCap:" + popup.ImpressionCap.ToString(CultureInfo.InvariantCulture));
                lines.Add(prefix + ",yesButtonData:" + Base64Json(new { rect = new[] { size[0] / 10, size[1] * 7 / 10, size[0] * 35 / 100, size[1] / 5 }, textColor = "#ffffff", text = popup.Yes }));
                lines.Add(prefix + ",noButtonData:" + Base64Json(new { rect = new[] { size[0] * 55 / 100, size[1] * 7 / 10, size[0] * 35 / 100, size[1] / 5 }, textColor = "#ffffff", text = popup.No }));
                lines.Add(prefix + ",titleTextData:" + Base64Json(new { rect = new[] { size[0] / 20, size[1] / 10, size[0] * 9 / 10, size[1] / 5 }, textColor = "#ffffff", text = popup.Title }));
                lines.Add(prefix + ",subtitleTextData:" + Base64Json(new { rect = new[] { size[0] / 20, size[1] * 35 / 100, size[0] * 9 / 10, size[1] * 15 / 100 }, textColor = "#ffffff", text = popup.Subtitle }));
                lines.Add(prefix + ":done");
            }
            Program.Log("adservice", context, "session=" + context.Request.Query["session"] + " alreadyUsed=" + usedText
                + " -> " + popups.Count + " popups (" + string.Join(",", popups.Select(p => p.Id)) + ")");
            return Program.Lines(200, lines.ToArray());
        }

        /// <summary>
        /// Counts a view or click of a promo it sent, within a session it started. Any reply line
        /// holding "error" makes the client show a toast.
        /// </summary>
        IResult PromoLog(HttpContext context)
        {
            string promo = context.Request.Query["promo"];
            string known = data.Promos.Any(p => p.Id == promo) ? promo : null;
            return CountAction(context, "promo", known, promoActions);
        }

        IResult PopupLog(HttpContext context)
        {
            long id;
            string known = null;
            if (long.TryParse((string)context.Request.Query["popup"], NumberStyles.Integer, CultureInfo.InvariantCulture, out id) && data.Popups.Any(p => p.Id == id))
            {
                known = id.ToString(CultureInfo.InvariantCulture);
            }
            return CountAction(context, "popup", known, popupActions);
        }

        IResult CountAction(HttpContext context, string what, string knownId, Dictionary<string, int> counts)
        {
            IQueryCollection query = context.Request.Query;
            string action = query["action"];
            string error = null;
            if (!IsKnownSession(query["session"]))
            {
                error = "error:unknown session";
            }
            else if (knownId == null)
            {
                error = "error:unknown " + what;
            }
            else if (action != "view" && action != "click")
            {
                error = "error:unknown action";
            }
            if (error != null)
            {
                Program.Log("adservice", context, "session=" + query["session"] + " " + what + "=" + query[what] + " action=" + action + " -> " + error);
                return Program.Lines(200, error);
            }

            int count;
            lock (sync)
            {
                string key = knownId + " " + action;
                counts.TryGetValue(key, out count);
                counts[key] = ++count;
            }
            Program.Log("adservice", context, "session=" + query["session"] + " " + what + "=" + knownId + " action=" + action + " -> ok, " + count + " " + action + "s");
            return Program.Lines(200, "result:ok");
        }

        static string ImageBase(HttpContext context)
        {
            // The request came to <root>/promo or <root>/popup; images are served at <root>/img.
            string path = context.Request.Path.Value;
            return context.Request.Scheme + "://" + context.Request.Host + context.Request.PathBase + path.Substring(0, path.LastIndexOf('/')) + "/img/";
        }

        string ImageUrl(string imageBase, string id, string kind, string color)
        {
            int[] size = data.ImageSizes[kind];
            return imageBase + Uri.EscapeDataString(id) + "_" + kind + "_" + size[0] + "x" + size[1] + "_" + color + ".png";
        }

        /// <summary>
        /// "<id>_<kind>_<w>x<h>_<rrggbb>.png" as a PNG of that size filled with that colour.
        /// </summary>
        IResult Image(HttpContext context, string name)
        {
            Match match = ImageName.Match(name);
            int width = match.Success ? int.Parse(match.Groups["w"].Value, CultureInfo.InvariantCulture) : 0;
            int height = match.Success ? int.Parse(match.Groups["h"].Value, CultureInfo.InvariantCulture) : 0;
            if (width == 0 || height == 0)
            {
                Program.Log("adservice", context, "not an image name -> 404");
                return Program.Lines(404, "error:unknown image");
            }
            int color = int.Parse(match.Groups["color"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            byte[] png = PlainPng.Make(width, height, (byte)(color >> 16), (byte)(color >> 8), (byte)color);
            Program.Log("adservice", context, "appkey=" + context.Request.Headers["X-LORVIVIO-AppKey"] + " -> png " + width + "x" + height + " #" + match.Groups["color"].Value + ", " + png.Length + " bytes");
            return Results.Bytes(png, "image/png");
        }

        #endregion

        #region Push and mediation logs

        /// <summary>
        /// PUT with body "token:<token>". countrycode, localecode and timezone are base64 that the
        /// client does not URL-encode, so a '+' arrives as a space.
        /// </summary>
        async Task<IResult> PushRegister(HttpContext context)
        {
            IQueryCollection query = context.Request.Query;
            string user = query["user"];
            string body;
            using (StreamReader reader = new StreamReader(context.Request.Body, Encoding.UTF8))
            {
                body = await reader.ReadToEndAsync();
            }
            string token = body.StartsWith("token:", StringComparison.Ordinal) ? body.Substring("token:".Length).Trim() : "";
            string country = FromBase64(query["countrycode"]);
            string locale = FromBase64(query["localecode"]);
            string timeZone = FromBase64(query["timezone"]);
            if (string.IsNullOrEmpty(user) || token.Length == 0 || country == null || locale == null || timeZone == null)
            {
                Program.Log("adservice", context, "user=" + user + " body=" + body + " missing user or token, or bad base64 -> 400");
                return Program.Lines(400, "error:missing user or token, or bad base64 value");
            }

            int count;
            lock (sync)
            {
                pushTokens[user] = new PushRegistration { Token = token, AppKey = query["appkey"], Country = country, Locale = locale, TimeZone = timeZone };
                count = pushTokens.Count;
            }
            Program.Log("adservice", context, "user=" + user + " country=" + country + " locale=" + locale + " timezone=" + timeZone + " token=" + token
                + " -> registered, " + count + " users with tokens");
            return Program.Lines(200, "result:ok");
        }

        static string FromBase64(string value)
        {
            if (value == null)
            {
                return null;
            }
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(value.Replace(' ', '+')));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        IResult PushLog(HttpContext context)
        {
            IQueryCollection query = context.Request.Query;
            string promo = query["promo"];
            string action = query["action"];
            if (!IsKnownSession(query["session"]) || string.IsNullOrEmpty(promo) || (action != "view" && action != "click"))
            {
                Program.Log("adservice", context, "session=" + query["session"] + " promo=" + promo + " action=" + action + " -> error");
                return Program.Lines(200, "error:unknown session, missing push id or unknown action");
            }
            int count;
            lock (sync)
            {
                string key = promo + " " + action;
                pushActions.TryGetValue(key, out count);
                pushActions[key] = ++count;
            }
            Program.Log("adservice", context, "session=" + query["session"] + " push=" + promo + " action=" + action + " -> ok, " + count + " " + action + "s");
            return Program.Lines(200, "result:ok");
        }

        /// <summary>
        /// Body lines "<Provider>@<unix seconds>:<requests>,<impressions>,<errors>", added to the
        /// totals per provider. The client does not read the reply.
        /// </summary>
        async Task<IResult> MediationLog(HttpContext context)
        {
            IQueryCollection query = context.Request.Query;
            string body;
            using (StreamReader reader = new StreamReader(context.Request.Body, Encoding.UTF8))
            {
                body = await reader.ReadToEndAsync();
            }
            List<string> taken = new List<string>();
            int skipped = 0;
            lock (sync)
            {
                foreach (string line in body.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    Match match = MediationLine.Match(line);
                    if (!match.Success)
                    {
                        skipped++;
                        continue;
                    }
                    string provider = match.Groups["provider"].Value;
                    long[] totals;
                    if (!mediationTotals.TryGetValue(provider, out totals))
                    {
                        totals = new long[3];
                        mediationTotals[provider] = totals;
                    }
                    totals[0] += long.Parse(match.Groups["requests"].Value, CultureInfo.InvariantCulture);
                    totals[1] += long.Parse(match.Groups["impressions"].Value, CultureInfo.InvariantCulture);
                    totals[2] += long.Parse(match.Groups["errors"].Value, CultureInfo.InvariantCulture);
                    taken.Add(provider + " " + match.Groups["requests"].Value + "/" + match.Groups["impressions"].Value + "/" + match.Groups["errors"].Value
                        + " (total " + totals[0] + "/" + totals[1] + "/" + totals[2] + ")");
                }
            }
            Program.Log("adservice", context, "user=" + query["user"] + " session=" + query["session"] + " -> " + taken.Count + " providers (requests/impressions/errors): "
                + string.Join(", ", taken) + (skipped > 0 ? ", " + skipped + " bad lines skipped" : ""));
            if (taken.Count == 0)
            {
                return Program.Lines(400, "error:no impression lines");
            }
            return Program.Lines(200, "result:ok");
        }

        #endregion

        bool IsKnownSession(string sessionText)
        {
            long id;
            lock (sync)
            {
                return long.TryParse(sessionText, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) && sessions.ContainsKey(id);
            }
        }

        static string Base64Json(object value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value)));
        }
    }
}
