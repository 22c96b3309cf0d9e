/*
 * Stands in for the metrics collector DraronorMetricsLogger posts to
 * (http://metrics-collector.example, which the app replaces with METRICS_URL). It takes the JSON
 * batches {"__DalmelorSession", "__DalmelorUser", "Events": [...]} with their X-LORVIVIO-*
 * headers, keeps them in memory and answers 200, which is all the client looks at.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Servers
{
    public class MetricsCollector
    {
        class Batch
        {
            public string GameName;
            public string GameVersion;
            public string Tags;
            public string Hash;
            public string Session;
            public string User;
            public List<string> EventKeys;
            public string Body;
            public DateTime Received;
        }

        readonly object sync = new object();
        readonly List<Batch> batches = new List<Batch>();

        public void Map(RouteGroupBuilder group)
        {
            group.MapPost("/metrics-collection-endpoint", (Func<HttpContext, Task<IResult>>)Collect);
        }

        async Task<IResult> Collect(HttpContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.Body, Encoding.UTF8))
            {
                body = await reader.ReadToEndAsync();
            }

            Batch batch = new Batch
            {
                GameName = Header(context, "X-LORVIVIO-GameName"),
                GameVersion = Header(context, "X-LORVIVIO-GameVersion"),
                Tags = Header(context, "X-LORVIVIO-Tags"),
                Hash = Header(context, "X-LORVIVIO-Hash"),
                EventKeys = new List<string>(),
                Body = body,
                Received = DateTime.Now
            };
            try
            {
                using (JsonDocument document = JsonDocument.Parse(body))
                {
                    JsonElement root = document.RootElement;
                    batch.Session = ReadString(root, "__DalmelorSession");
                    batch.User = ReadString(root, "__DalmelorUser");
                    // Each event is {"__Timestamp": "...", "<event key>": {...}}.
                    foreach (JsonElement item in root.GetProperty("Events").EnumerateArray())
                    {
                        foreach (JsonProperty property in item.EnumerateObject())
                        {
                            if (property.Name != "__Timestamp")
                            {
                                batch.EventKeys.Add(property.Name);
                            }
                        }
                    }
                }
            }
            catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
            {
                Program.Log("metrics", context, "game=" + batch.GameName + " not a batch (" + e.Message + ") -> 400");
                return Program.Lines(400, "error:not a metrics batch");
            }

            int number;
            lock (sync)
            {
                batches.Add(batch);
                number = batches.Count;
            }
            Program.Log("metrics", context, "game=" + batch.GameName + " version=" + batch.GameVersion + " tags=" + batch.Tags
                + " session=" + batch.Session + " user=" + batch.User + " events=" + batch.EventKeys.Count
                + " (" + string.Join(",", batch.EventKeys) + ") -> 200, batch " + number);
            return Program.Lines(200, "result:ok");
        }

        /// <summary>
        /// The client URL-encodes every header value and sends "_" for an empty one.
        /// </summary>
        static string Header(HttpContext context, string name)
        {
            string value = context.Request.Headers[name];
            return value == null ? null : WebUtility.UrlDecode(value);
        }

        static string ReadString(JsonElement root, string name)
        {
            JsonElement value;
            if (root.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String)
            {
                return value.GetString();
            }
            return null;
        }
    }
}
