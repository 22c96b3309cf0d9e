/*
 * Stands in for the leaderboard server behind HighScoreManager (https://leaderboard.example, which
 * the app replaces with LEADERBOARD_URL). It takes score and periodic-score submits as form posts,
 * checks their check value as the client computes it, keeps them in memory, and answers the score
 * and rank lists ("top:N", then "rank|playerId|name|score" lines, or "error:text") and a player's
 * ranking record from the scores it holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Servers
{
    public class Leaderboard
    {
        // HighScoreManager.SaveScore sends check = score * K % M, with one pair for a score manager
        // and the other for a rank manager. SavePeriodicScore uses the rank pair on the total.
        const long ScoreCheckFactor = 553105253;
        const long ScoreCheckModulus = 353868013;
        const long RankCheckFactor = 233953579;
        const long RankCheckModulus = 769750829;

        const int DefaultCount = 10;

        class ScoreEntry
        {
            public string Game;
            public string PlayerId;
            public string Name;
            public long Score;
            public string Version;
            public SortedDictionary<int, string> Meta;
            public DateTime Time;
        }

        class DayScore
        {
            public string Game;
            public string PlayerId;
            public string Name;
            public DateTime Day;
            public long Score;
        }

        class Row
        {
            public string PlayerId;
            public string Name;
            public long Score;
            public DateTime Time;
        }

        readonly object sync = new object();
        readonly List<ScoreEntry> scores = new List<ScoreEntry>();
        readonly List<DayScore> dayScores = new List<DayScore>();

        public void Map(RouteGroupBuilder group)
        {
            group.MapPost("/scoresubmit", (Func<HttpContext, Task<IResult>>)ScoreSubmit);
            group.MapPost("/periodicsubmit", (Func<HttpContext, Task<IResult>>)PeriodicSubmit);
            group.MapGet("/scores", Scores);
            group.MapGet("/ranks", Ranks);
            group.MapGet("/periodicranks", PeriodicRanks);
        }

        #region Submits

        async Task<IResult> ScoreSubmit(HttpContext context)
        {
            if (!context.Request.HasFormContentType)
            {
                Program.Log("leaderboard", context, "not form data -> 400");
                return Program.Lines(400, "error:expected form data");
            }
            IFormCollection form = await context.Request.ReadFormAsync();
            string game = form["game"];
            string playerId = form["playerid"];
            string name = form["name"];
            long score;
            long check;
            if (string.IsNullOrEmpty(game) || string.IsNullOrEmpty(playerId)
                || !long.TryParse((string)form["score"], NumberStyles.Integer, CultureInfo.InvariantCulture, out score)
                || !long.TryParse((string)form["check"], NumberStyles.Integer, CultureInfo.InvariantCulture, out check))
            {
                Program.Log("leaderboard", context, "game=" + game + " player=" + playerId + " missing or bad field -> 400");
                return Program.Lines(400, "error:missing or bad field");
            }

            // The form does not say which kind of manager sent it, so either pair is accepted.
            string checkKind = null;
            if (check == Check(score, ScoreCheckFactor, ScoreCheckModulus))
            {
                checkKind = "score";
            }
            else if (check == Check(score, RankCheckFactor, RankCheckModulus))
            {
                checkKind = "rank";
            }
            if (checkKind == null)
            {
                Program.Log("leaderboard", context, "game=" + game + " player=" + playerId + " score=" + score + " check=" + check + " wrong check -> 400");
                return Program.Lines(400, "error:wrong check");
            }

            ScoreEntry entry = new ScoreEntry
            {
                Game = game,
                PlayerId = Clean(playerId),
                Name = Clean(name ?? ""),
                Score = score,
                Version = form["version"],
                Meta = ReadMeta(form),
                Time = DateTime.Now
            };
            int count;
            lock (sync)
            {
                scores.Add(entry);
                count = scores.Count(s => s.Game == game);
            }
            Program.Log("leaderboard", context, "game=" + game + " player=" + entry.PlayerId + " name=" + entry.Name + " score=" + score
                + " version=" + entry.Version + " meta=" + string.Join(",", entry.Meta.Select(m => m.Key + ":" + m.Value))
                + " (" + checkKind + " check) -> stored, " + count + " score(s) for the game");
            return Program.Lines(200, "result:ok");
        }

        async Task<IResult> PeriodicSubmit(HttpContext context)
        {
            if (!context.Request.HasFormContentType)
            {
                Program.Log("leaderboard", context, "not form data -> 400");
                return Program.Lines(400, "error:expected form data");
            }
            IFormCollection form = await context.Request.ReadFormAsync();
            string game = form["game"];
            string playerId = form["playerid"];
            string name = form["name"];
            string scoreText = form["score"];
            long check;
            if (string.IsNullOrEmpty(game) || string.IsNullOrEmpty(playerId) || scoreText == null
                || !long.TryParse((string)form["check"], NumberStyles.Integer, CultureInfo.InvariantCulture, out check))
            {
                Program.Log("leaderboard", context, "game=" + game + " player=" + playerId + " missing or bad field -> 400");
                return Program.Lines(400, "error:missing or bad field");
            }

            // score is "yyMMdd:score" parts joined with commas, e.g. "250301:40,250302:12".
            List<DayScore> days = new List<DayScore>();
            long total = 0;
            foreach (string part in scoreText.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pieces = part.Split(':');
                DateTime day;
                long score;
                if (pieces.Length != 2
                    || !DateTime.TryParseExact(pieces[0], "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day)
                    || !long.TryParse(pieces[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
                {
                    Program.Log("leaderboard", context, "game=" + game + " player=" + playerId + " bad score part " + part + " -> 400");
                    return Program.Lines(400, "error:bad score");
                }
                days.Add(new DayScore { Game = game, PlayerId = Clean(playerId), Name = Clean(name ?? ""), Day = day, Score = score });
                total += score;
            }
            if (check != Check(total, RankCheckFactor, RankCheckModulus))
            {
                Program.Log("leaderboard", context, "game=" + game + " player=" + playerId + " total=" + total + " check=" + check + " wrong check -> 400");
                return Program.Lines(400, "error:wrong check");
            }

            lock (sync)
            {
                // A day already held for this player is replaced by the new value.
                foreach (DayScore day in days)
                {
                    dayScores.RemoveAll(d => d.Game == day.Game && d.PlayerId == day.PlayerId && d.Day == day.Day);
                    dayScores.Add(day);
                }
            }
            Program.Log("leaderboard", context, "game=" + game + " player=" + playerId + " name=" + name + " days=" + days.Count + " total=" + total + " -> stored");
            return Program.Lines(200, "result:ok");
        }

        static long Check(long value, long factor, long modulus)
        {
            // Same long arithmetic as the client, wrapping on overflow.
            return unchecked(value * factor) % modulus;
        }

        static SortedDictionary<int, string> ReadMeta(IFormCollection form)
        {
            // meta0..metaN; the client leaves out null entries, so indexes may have gaps.
            SortedDictionary<int, string> meta = new SortedDictionary<int, string>();
            foreach (string key in form.Keys)
            {
                int index;
                if (key.StartsWith("meta", StringComparison.Ordinal) && int.TryParse(key.Substring(4), NumberStyles.None, CultureInfo.InvariantCulture, out index))
                {
                    meta[index] = form[key];
                }
            }
            return meta;
        }

        /// <summary>
        /// The list reply splits rows on '|' and lines on line breaks, so neither may be stored.
        /// </summary>
        static string Clean(string text)
        {
            return text.Replace('|', '/').Replace('\r', ' ').Replace('\n', ' ');
        }

        #endregion

        #region Queries

        IResult Scores(HttpContext context)
        {
            string game = context.Request.Query["game"];
            string mode = context.Request.Query["mode"];
            if (mode == "rank")
            {
                return RankingRecord(context, game, context.Request.Query["playerid"]);
            }
            DateTime from = mode == "weekly" ? WeekStart() : DateTime.MinValue;
            List<Row> rows;
            lock (sync)
            {
                rows = scores.Where(s => s.Game == game && s.Time >= from).Select(ToRow).ToList();
            }
            return Page(context, game, rows);
        }

        /// <summary>
        /// Like /scores, but each player appears once, with their best score.
        /// </summary>
        IResult Ranks(HttpContext context)
        {
            string game = context.Request.Query["game"];
            DateTime from = context.Request.Query["mode"] == "weekly" ? WeekStart() : DateTime.MinValue;
            List<Row> rows;
            lock (sync)
            {
                rows = BestPerPlayer(scores.Where(s => s.Game == game && s.Time >= from).Select(ToRow));
            }
            return Page(context, game, rows);
        }

        /// <summary>
        /// Each player's day scores summed over the current week (from Monday) or month.
        /// </summary>
        IResult PeriodicRanks(HttpContext context)
        {
            string game = context.Request.Query["game"];
            string mode = context.Request.Query["mode"];
            DateTime from = DateTime.MinValue;
            if (mode == "periodic_weekly")
            {
                from = WeekStart();
            }
            else if (mode == "periodic_monthly")
            {
                from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            }
            List<Row> rows;
            lock (sync)
            {
                rows = dayScores.Where(d => d.Game == game && d.Day >= from && d.Day <= DateTime.Today)
                    .GroupBy(d => d.PlayerId)
                    .Select(g => new Row { PlayerId = g.Key, Name = g.OrderBy(d => d.Day).Last().Name, Score = g.Sum(d => d.Score), Time = g.Min(d => d.Day) })
                    .ToList();
            }
            return Page(context, game, rows);
        }

        /// <summary>
        /// "top:N" then the rows from index N on. With a playerid the page is moved so that the
        /// player's first row sits in its middle, and N says where it starts.
        /// </summary>
        IResult Page(HttpContext context, string game, List<Row> rows)
        {
            string playerId = context.Request.Query["playerid"];
            if (string.IsNullOrEmpty(game))
            {
                Program.Log("leaderboard", context, "no game -> error");
                return Program.Lines(200, "error:No game given");
            }
            if (rows.Count == 0)
            {
                Program.Log("leaderboard", context, "game=" + game + " mode=" + context.Request.Query["mode"] + " -> no scores");
                return Program.Lines(200, "error:No scores yet");
            }
            rows = rows.OrderByDescending(r => r.Score).ThenBy(r => r.Time).ToList();

            int top = Math.Max(0, ReadInt(context, "top", 0));
            int count = Math.Max(1, ReadInt(context, "count", DefaultCount));
            if (!string.IsNullOrEmpty(playerId))
            {
                int index = rows.FindIndex(r => r.PlayerId == playerId);
                if (index >= 0)
                {
                    top = Math.Max(0, index - (count - 1) / 2);
                }
            }

            List<string> lines = new List<string>();
            lines.Add("top:" + top);
            for (int i = top; i < rows.Count && i < top + count; i++)
            {
                lines.Add((i + 1) + "|" + rows[i].PlayerId + "|" + rows[i].Name + "|" + rows[i].Score.ToString(CultureInfo.InvariantCulture));
            }
            Program.Log("leaderboard", context, "game=" + game + " mode=" + context.Request.Query["mode"] + " player=" + playerId
                + " -> top " + top + ", " + (lines.Count - 1) + " of " + rows.Count + " rows");
            return Program.Lines(200, lines.ToArray());
        }

        /// <summary>
        /// The lines RankResponse reads: the player's best score and number of games, their
        /// all-time and this week's rank among players' best scores (-1 with no score this week),
        /// and the number of ranked players.
        /// </summary>
        IResult RankingRecord(HttpContext context, string game, string playerId)
        {
            if (string.IsNullOrEmpty(game) || string.IsNullOrEmpty(playerId))
            {
                Program.Log("leaderboard", context, "mode=rank without game or playerid -> error");
                return Program.Lines(200, "error:No game or player given");
            }
            List<Row> all;
            lock (sync)
            {
                all = scores.Where(s => s.Game == game).Select(ToRow).ToList();
            }
            List<Row> mine = all.Where(r => r.PlayerId == playerId).ToList();
            if (mine.Count == 0)
            {
                Program.Log("leaderboard", context, "game=" + game + " mode=rank player=" + playerId + " -> unknown player");
                return Program.Lines(200, "error:Unknown player");
            }

            long highScore = mine.Max(r => r.Score);
            List<Row> best = BestPerPlayer(all);
            int allTimeRank = 1 + best.Count(r => r.Score > highScore);

            DateTime weekStart = WeekStart();
            List<Row> week = all.Where(r => r.Time >= weekStart).ToList();
            List<Row> myWeek = week.Where(r => r.PlayerId == playerId).ToList();
            int weeklyRank = -1;
            if (myWeek.Count > 0)
            {
                long weekHigh = myWeek.Max(r => r.Score);
                weeklyRank = 1 + BestPerPlayer(week).Count(r => r.Score > weekHigh);
            }

            Program.Log("leaderboard", context, "game=" + game + " mode=rank player=" + playerId + " -> high " + highScore
                + ", " + mine.Count + " games, weekly rank " + weeklyRank + ", all-time rank " + allTimeRank + " of " + best.Count);
            return Program.Lines(200,
                "highScore:" + highScore.ToString(CultureInfo.InvariantCulture),
                "gamesPlayed:" + mine.Count,
                "weeklyRank:" + weeklyRank,
                "alltimeRank:" + allTimeRank,
                "totalScores:" + best.Count);
        }

        static Row ToRow(ScoreEntry entry)
        {
            return new Row { PlayerId = entry.PlayerId, Name = entry.Name, Score = entry.Score, Time = entry.Time };
        }

        static List<Row> BestPerPlayer(IEnumerable<Row> rows)
        {
            return rows.GroupBy(r => r.PlayerId)
                .Select(g => g.OrderByDescending(r => r.Score).ThenBy(r => r.Time).First())
                .ToList();
        }

        static DateTime WeekStart()
        {
            DateTime today = DateTime.Today;
            return today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        }

        static int ReadInt(HttpContext context, string key, int fallback)
        {
            int value;
            if (int.TryParse((string)context.Request.Query[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return fallback;
        }

        #endregion
    }
}
