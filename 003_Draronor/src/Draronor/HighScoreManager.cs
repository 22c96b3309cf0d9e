/*
 * Keeps a local top-25 score list and talks to a leaderboard server over HTTP to fetch global
 * score pages, submit scores and look up a player's ranking. Requests start with Begin* calls and
 * finish in callbacks. The callbacks write shared fields such as curGlobalScores, globalTopIndex,
 * globalError and the IsLoading and IsSaving flags, which callers poll through the getters. The
 * server replies in plain-text lines, either key:value or rank|playerId|name|score. RankResponse
 * compares new ranks with the previous RankingRecord and stores the direction of change in the
 * shared DraronorSettings flags. SaveSettings and LoadSettings move the local list and the ranking
 * record into and out of a settings dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Json;
using System.Runtime.Serialization;
using System.IO;
using System.Globalization;

namespace Draronor
{
	[DataContract]
	public class ScoreRecord
	{
		[DataMember]
		public string PlayerId { get; set; }
		[DataMember]
		public string Name	{ get; set; }
		[DataMember]
		public long Score {get; set; }
		[DataMember]
		public DateTime Time { get; set; }
		[DataMember]
		public int Rank { get; set; }

		public ScoreRecord(string name, long score) {
			Name = name;
			Score = score;
			Time = DateTime.Now;
		}
		/// <summary>
		/// Orders the highest score first by comparing y to x. For example, scores 50 and 80 sort
		/// as 80, 50.
		/// </summary>
		public static Comparison<ScoreRecord> Comparer = delegate(ScoreRecord x, ScoreRecord y) {
			return y.Score.CompareTo(x.Score);
		};
	}

	[DataContract]
	public class RankingRecord
	{
		[DataMember]
		public int WeeeklyRank;
		[DataMember]
		public int AllTimeRank;
		[DataMember]
		public long HighScore;
		[DataMember]
		public int GamesPlayed;
		[DataMember]
		public int TotalScores;
		[DataMember]
		public DateTime LastUpdated;

		public RankingRecord(long highScore, int gamesPlayed, int weeklyRank, int alltimeRank, int totalScores) {
			this.HighScore = highScore;
			this.GamesPlayed = gamesPlayed;
			this.WeeeklyRank = weeklyRank;
			this.AllTimeRank = alltimeRank;
			this.TotalScores = totalScores;
		}
	}

	public class HighScoreManager : IAppSettings
	{
		/// <summary>
		/// The IsSaving and IsLoading getters clear their flag once this much time has passed since
		/// saveStart or loadStart, so a request that never answers cannot leave a flag set.
		/// </summary>
		private static TimeSpan SAVE_TIMEOUT = TimeSpan.FromMilliseconds(6000);
		private static TimeSpan LOAD_TIMEOUT = TimeSpan.FromMilliseconds(6000);
		private const int MAX_LOCAL_SCORES = 25;
		// The leaderboard server; the LEADERBOARD_URL environment variable points it elsewhere.
		private static readonly string LEADERBOARD_URL = Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? "https://leaderboard.example";

		private static Random rand = new Random();

		/// <summary>
		/// Sorted highest first, and never longer than MAX_LOCAL_SCORES after SaveScore runs.
		/// </summary>
		List<ScoreRecord> localScores;
		string globalError;
		string globalPlayerId;
		bool globalScoresLoaded;
		/// <summary>
		/// The server index of curGlobalScores[0]. An error line sets it to -1.
		/// </summary>
		int globalTopIndex;
		bool globalWeekly;
		List<ScoreRecord> curGlobalScores;
		HttpWebRequest globalReq;

		string gameName;
		bool rankMode;

		bool _isSaving;
		public bool IsSaving { get { 
			if ((DateTime.Now - saveStart) > SAVE_TIMEOUT)
				_isSaving = false;
			return _isSaving;
		} private set {
			_isSaving = value;
		}
		}

		bool _isLoading;
		/// <summary>
		/// On timeout this also sets an error text, unless a response already set one, so
		/// GetGlobalScores can report why nothing arrived.
		/// </summary>
		public bool IsLoading { get {
				if (_isLoading && ((DateTime.Now - loadStart) > LOAD_TIMEOUT)) {
					_isLoading = false;
					if (globalError == null)
						globalError = "Request Timed Out";
				}
				return _isLoading;
			} private set {
				_isLoading = value;
			}
		}


		readonly string GENERAL_ERROR = "High Score Server Offline";


		public HighScoreManager(string game, bool rankMode = false)
		{
			 gameName = game;
			 this.rankMode = rankMode;
			 localScores = new List<ScoreRecord>();
			 curGlobalScores = new List<ScoreRecord>();
		}


		#region Global Scores

		/// <summary>
		/// Returns the part of the cached page that matches the caller's view, where diff is
		/// topIndex's offset within that page. Example: with globalTopIndex 20, topIndex 25 and
		/// count 5, it returns cached items 5 to 9, while a topIndex below 20 gives a negative diff
		/// and an empty result. The return value is the current error text, or null when there is
		/// none.
		/// </summary>
		public string GetGlobalScores(int topIndex, int count, List<ScoreRecord> result)
		{
			result.Clear();
			int diff = topIndex - globalTopIndex;
			List<ScoreRecord> scores = curGlobalScores;
			for (int i = diff; i < diff + count; i++) {
				if (i < 0 || i >= scores.Count) break;
				result.Add(scores[i]);
			}
			return globalError;
		}

		public int GetGlobalIndex()
		{
			return globalTopIndex;
		}

		public int GetGlobalCount()
		{
			return curGlobalScores.Count;
		}

		public bool GlobalCanGoLeft(int topIndex)
		{
			if (IsLoading) return false;
			return topIndex > 0;
		}

		/// <summary>
		/// True only when the view lies inside the cached page and at least one more row follows
		/// it. Requests ask for count+1 rows for this reason: with top 0 and count 10 they fetch 11
		/// rows, and 0 + 10 &lt; 0 + 11 holds.
		/// </summary>
		public bool GlobalCanGoRight(int topIndex, int count)
		{
			if (IsLoading) return false;
			if (topIndex == -1) return false;
			if (globalTopIndex == -1) return false;

			if (topIndex >= globalTopIndex && topIndex + count < globalTopIndex + curGlobalScores.Count)
				return true;
			return false;
		}

		/// <summary>
		/// Once a request that named a player has loaded, this passes back the top index the server
		/// chose, so the caller can move its view there.
		/// </summary>
		public bool GlobalCorrectIndex(out int newTopIndex)
		{
			if (globalPlayerId != null && globalScoresLoaded) {
				newTopIndex = globalTopIndex;
				return true;
			}
			newTopIndex = 0;
			return false;
		}

		/// <summary>
		/// Starts a new page fetch and aborts any request still running. The aborted one reaches
		/// GlobalScoresResponse as RequestCanceled and is ignored there, so its response cannot
		/// overwrite the new state.
		/// </summary>
		public void RequestGlobalScore(int topIndex, int count, bool weekly, string playerId)
		{
			IsLoading = true;
			globalError = null;
			globalScoresLoaded = false;
			loadStart = DateTime.Now;
			if (globalReq != null) {
				try {
					globalReq.Abort();
				} catch {}
			}

			globalTopIndex = Math.Max(0, topIndex);
			globalWeekly = weekly;
			globalPlayerId = playerId;
			try {
				string url;
				if (rankMode) {
					// The nonce is the current time in milliseconds modulo 100000, a value from 0
					// to 99999, so back-to-back URLs usually differ.
					url = LEADERBOARD_URL + "/ranks?game=" + gameName + "&nonce=" + (((DateTime.Now.Ticks/10000)%100000)).ToString();
				} else {
					url = LEADERBOARD_URL + "/scores?game=" + gameName + "&nonce=" + (((DateTime.Now.Ticks/10000)%100000)).ToString();
				}
				if (weekly) {
					url += "&mode=weekly";
				}
				if (playerId != null) {
					url += "&playerid=" + WebUtility.UrlEncode(playerId);
				}
				url += "&top=" + globalTopIndex.ToString();
				url += "&count=" + (count+1).ToString();
				globalReq = WebRequest.Create(url) as HttpWebRequest;
				globalReq.BeginGetResponse(new AsyncCallback(GlobalScoresResponse), globalReq);
			} catch (Exception ex) {
				globalError = GENERAL_ERROR;
				IsLoading = false;
			}
		}


		/// <summary>
		/// Follows the same flow as RequestGlobalScore but against the periodic endpoint. A mode
		/// other than Weekly or Monthly adds no mode parameter, and globalWeekly keeps its earlier
		/// value.
		/// </summary>
		public void RequestGlobalPeriodicScore(int topIndex, int count, string playerId, PeriodicMode mode)
		{
			IsLoading = true;
			globalError = null;
			globalScoresLoaded = false;
			loadStart = DateTime.Now;
			if (globalReq != null) {
				try {
					globalReq.Abort();
				} catch {}
			}


			globalTopIndex = Math.Max(0, topIndex);
			globalPlayerId = playerId;
			try {
				string url = LEADERBOARD_URL + "/periodicranks?game=" + gameName + "&nonce=" + (((DateTime.Now.Ticks/10000)%100000)).ToString();
				if (mode == PeriodicMode.Weekly) {
					url += "&mode=periodic_weekly";
				} else if (mode == PeriodicMode.Monthly) {
					url += "&mode=periodic_monthly";
				}
				if (playerId != null) {
					url += "&playerid=" + WebUtility.UrlEncode(playerId);
				}
				url += "&top=" + globalTopIndex.ToString();
				url += "&count=" + (count+1).ToString();
				globalReq = WebRequest.Create(url) as HttpWebRequest;
				globalReq.BeginGetResponse(new AsyncCallback(GlobalScoresResponse), globalReq);
			} catch (Exception ex) {
                IsLoading = false;
				globalError = GENERAL_ERROR;
			}
		}


		/// <summary>
		/// Parses the reply line by line. A "top:" line overrides globalTopIndex, an "error:" line
		/// stores the message and sets the index to -1, and every other line must be
		/// rank|playerId|name|score. A line that fails to parse falls into the general catch and
		/// the whole page is dropped.
		/// </summary>
		void GlobalScoresResponse(IAsyncResult result) {
			try {
				using (var response = (result.AsyncState as HttpWebRequest).EndGetResponse(result) as HttpWebResponse) {
					using (var stream = new StreamReader(response.GetResponseStream())) {
						List<ScoreRecord> scores = new List<ScoreRecord>();
						string line = "";

						while ((line = stream.ReadLine()) != null) {
							if (line.StartsWith("top:", StringComparison.InvariantCultureIgnoreCase)) {
								// Split(':')[1] keeps only the text before any second colon, so
								// "error:a:b" stores "a".
								globalTopIndex = int.Parse(line.Split(':')[1], CultureInfo.InvariantCulture.NumberFormat);
							} else if (line.StartsWith("error:", StringComparison.InvariantCultureIgnoreCase)) {
								globalError = line.Split(':')[1];
								globalTopIndex = -1;
							} else {
								string[] values = line.Split('|');
								ScoreRecord record = new ScoreRecord(values[2], long.Parse(values[3], CultureInfo.InvariantCulture.NumberFormat));
								record.Rank = int.Parse(values[0], CultureInfo.InvariantCulture.NumberFormat);
								record.PlayerId = values[1];
								scores.Add(record);
							}
						}
						// The cached page is replaced only after every line has parsed. A
						// non-empty page clears any error line that came with it.
						curGlobalScores = scores;
						if (curGlobalScores.Count > 0)
							globalError = null;
						globalScoresLoaded = true;
						IsLoading = false;
					}
				}
			} catch (WebException webex) {
				// An aborted request returns without clearing IsLoading, because the request that
				// replaced it now owns that flag.
				if (webex.Status == WebExceptionStatus.RequestCanceled) {
					return;
				} else {
					globalError = GENERAL_ERROR;
				}
				IsLoading = false;

			} catch (Exception ex) {
				globalError = GENERAL_ERROR;
				IsLoading = false;			
			}
		}

		#endregion

		#region Save Score

		private string GetVersion()
		{
			return JalviNo.PlatformHelper.GetVersion();
		}

		/// <summary>
		/// Carries a request and its encoded body through BeginGetRequestStream's state object to
		/// ScoreSubmitRequestCallback.
		/// </summary>
		private class ScoreSubmitState {
			public HttpWebRequest req;
			public byte[] scoreSubmitData;

			public ScoreSubmitState(HttpWebRequest req, byte[] scoreSubmitData) {
				this.req = req;
				this.scoreSubmitData = scoreSubmitData;
			}
		}

		DateTime saveStart;
		DateTime loadStart;

		/// <summary>
		/// Adds the record to the local list, then submits it online if asked. The list takes a
		/// record when it is not full or when the record beats the lowest score, and after sorting
		/// the extra last entry is removed. Example: if 25 scores have a lowest of 100, a score of
		/// 150 enters and the 100 drops out, while a score of 100 is not added.
		/// </summary>
		public void SaveScore(ScoreRecord record, bool online, params string[] meta)
		{
			IsSaving = online;
			saveStart = DateTime.Now;
			// localScores[Count-1] is read only when the list is full, so the list is never empty
			// at that point.
			if (localScores.Count < MAX_LOCAL_SCORES || record.Score > localScores[localScores.Count-1].Score) {
				localScores.Add(record);
				localScores.Sort(ScoreRecord.Comparer);
				if (localScores.Count > MAX_LOCAL_SCORES) {
					localScores.RemoveAt(localScores.Count-1);
				}
			}

			if (online) {
				try {
					HttpWebRequest req = WebRequest.Create(LEADERBOARD_URL + "/scoresubmit?nonce=" + (((DateTime.Now.Ticks/10000)%100000)).ToString()) as HttpWebRequest;
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";

					StringBuilder data = new StringBuilder();
					data.Append("game=").Append(gameName);
					data.Append("&playerid=");
					data.Append(WebUtility.UrlEncode(AppSettingsManager.DraronorSettings.PlayerId));
					data.Append("&name=");
					data.Append(WebUtility.UrlEncode(record.Name));
					data.Append("&score=");
					data.Append(record.Score);

					string version = GetVersion();
					if (version != null) {
						data.Append("&version=");
						data.Append(WebUtility.UrlEncode(version));
					}
					// Null entries are skipped but still use up their index, so positions stay
					// fixed: {"a", null, "c"} sends meta0 and meta2.
					for (int i = 0; i < meta.Length; ++i)
						if (meta[i] != null) {
							data.Append("&meta").Append(i).Append("=");
							data.Append(WebUtility.UrlEncode(meta[i]));
						}
					// The check field is the score times a fixed multiplier, modulo a fixed
					// modulus. Rank mode uses a different pair of numbers.
					data.Append("&check=");
					if (rankMode) {
						data.Append((record.Score * 233953579)%769750829);
					} else {
						data.Append((record.Score * 553105253)%353868013);
					}

					req.BeginGetRequestStream(new AsyncCallback(ScoreSubmitRequestCallback), 
						new ScoreSubmitState(req, Encoding.UTF8.GetBytes(data.ToString())));
				} catch (Exception ex) {

				}
			}
		}

		/// <summary>
		/// Submits per-day scores as comma-separated yyMMdd:score pairs, in the dictionary's
		/// enumeration order, and computes the check field from the sum of all scores. Example: two
		/// days scoring 120 and 80 send two pairs with a check based on 200. An empty dictionary
		/// sends an empty score value and a check of 0.
		/// </summary>
		public void SavePeriodicScore(Dictionary<DateTime, long> scores, string name)
		{
			IsSaving = true;
			saveStart = DateTime.Now;

			string[] scoreParts = new string[scores.Count];
			int ptr = 0;
			long total = 0;
			foreach (DateTime date in scores.Keys) {
				string dateString = date.ToString("yyMMdd");
				long score = scores[date];
				string scoreString = score.ToString();
				total += score;
				scoreParts[ptr++] = string.Format("{0}:{1}", dateString, scoreString);
			}

			string scoreStr = string.Join(",", scoreParts);

			try {
				HttpWebRequest req = WebRequest.Create(LEADERBOARD_URL + "/periodicsubmit?nonce=" + (((DateTime.Now.Ticks/10000)%100000)).ToString()) as HttpWebRequest;
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";

				StringBuilder data = new StringBuilder();
				data.Append("game=").Append(gameName);
				data.Append("&playerid=");
				data.Append(WebUtility.UrlEncode(AppSettingsManager.DraronorSettings.PlayerId));
				data.Append("&name=");
				data.Append(WebUtility.UrlEncode(name));
				data.Append("&score=");
				data.Append(scoreStr);

				string version = GetVersion();
				if (version != null) {
					data.Append("&version=");
					data.Append(WebUtility.UrlEncode(version));
				}
				data.Append("&check=");
				data.Append((total * 233953579)%769750829);

				req.BeginGetRequestStream(new AsyncCallback(ScoreSubmitRequestCallback), 
					new ScoreSubmitState(req, Encoding.UTF8.GetBytes(data.ToString())));
			} catch (Exception ex) {
			}
		}
			
		/// <summary>
		/// Writes the body and disposes the stream before asking for the response. Errors are
		/// dropped here, which leaves IsSaving to expire through SAVE_TIMEOUT.
		/// </summary>
		private void ScoreSubmitRequestCallback(IAsyncResult result) {
			try {
				ScoreSubmitState state = (result.AsyncState as ScoreSubmitState);
				HttpWebRequest req = state.req;
				using (Stream postStream = req.EndGetRequestStream(result)) {
					postStream.Write(state.scoreSubmitData, 0, state.scoreSubmitData.Length);
				}
				req.BeginGetResponse(new AsyncCallback(ScoreSubmitRequestResponse), req);


			} catch (Exception ex) {
			}
		}

		/// <summary>
		/// Only a successful response clears IsSaving before the timeout.
		/// </summary>
		private void ScoreSubmitRequestResponse(IAsyncResult result) {
			try {
				using (var response = (result.AsyncState as HttpWebRequest).EndGetResponse(result) as HttpWebResponse) {
					using (var stream = new StreamReader(response.GetResponseStream())) {
						IsSaving = false;
					}
				}
			} catch {

			}
		}

		#endregion

		#region Read Local Scores

		/// <summary>
		/// Sets each returned record's Rank to its 1-based position in the local list, which
		/// changes the stored objects. It stops at the end of the list, so a topIndex past the end
		/// gives an empty list, and it returns true in every case.
		/// </summary>
		public bool GetLocalScores(int topIndex, int count, List<ScoreRecord> result)
		{
			result.Clear();
			for (int i = topIndex; i < topIndex + count; ++i) {
				if (i >= localScores.Count) break;
				localScores[i].Rank = i + 1;
				result.Add(localScores[i]);
			}
			return true;
		}

		public int GetLocalScoreCount()
		{
			return localScores.Count;
		}

		#endregion

		#region Internal Ranking

		public RankingRecord RankingRecord;
		public bool LoadingRankingRecord;
		public bool RankingsOffline;

		/// <summary>
		/// Does nothing while a lookup is still running. Otherwise it fetches the player's rank
		/// summary with mode=rank, and RankResponse clears LoadingRankingRecord whatever the
		/// outcome.
		/// </summary>
		public void RefreshRankingRecord(string playerId)
		{
			if (LoadingRankingRecord) {
				return;
			}
			RankingsOffline = false;
			try {
				LoadingRankingRecord = true;

				string url = LEADERBOARD_URL + "/scores?game=" + gameName + "&nonce=" + (((DateTime.Now.Ticks/10000)%100000)).ToString();
				if (playerId != null) {
					url += "&playerid=" + WebUtility.UrlEncode(playerId);
				}
				url += "&mode=rank";

				HttpWebRequest rankReq = WebRequest.Create(url) as HttpWebRequest;
				rankReq.BeginGetResponse(new AsyncCallback(RankResponse), rankReq);
			} catch {
				LoadingRankingRecord = false;
				RankingsOffline = true;
			}
		}

		/// <summary>
		/// Any field missing from the reply stays -1. A record is built only when the high score,
		/// games played and both ranks arrived, though totalScores may still be -1. An error line
		/// returns early, and the finally block still clears LoadingRankingRecord.
		/// </summary>
		private void RankResponse(IAsyncResult result) {
			long highScore = -1;
			int gamesPlayed = -1;
			int weekRank = -1;
			int allTimeRank = -1;
			int totalScores = -1;

			try {
				using (var response = (result.AsyncState as HttpWebRequest).EndGetResponse(result) as HttpWebResponse) {
					using (var stream = new StreamReader(response.GetResponseStream())) {
						string line = "";
						while ((line = stream.ReadLine()) != null) {
							if (line.StartsWith("highScore:", StringComparison.InvariantCultureIgnoreCase)) {
								highScore = long.Parse(line.Split(':')[1], CultureInfo.InvariantCulture.NumberFormat);
							} else if (line.StartsWith("gamesPlayed:", StringComparison.InvariantCultureIgnoreCase)) {
								gamesPlayed = int.Parse(line.Split(':')[1], CultureInfo.InvariantCulture.NumberFormat);
							} else if (line.StartsWith("weeklyRank:", StringComparison.InvariantCultureIgnoreCase)) {
								weekRank = int.Parse(line.Split(':')[1], CultureInfo.InvariantCulture.NumberFormat);
							} else if (line.StartsWith("alltimeRank:", StringComparison.InvariantCultureIgnoreCase)) {
								allTimeRank = int.Parse(line.Split(':')[1], CultureInfo.InvariantCulture.NumberFormat);
							} else if (line.StartsWith("totalScores:", StringComparison.InvariantCultureIgnoreCase)) {
								totalScores = int.Parse(line.Split(':')[1], CultureInfo.InvariantCulture.NumberFormat);
							} else if (line.StartsWith("error:", StringComparison.InvariantCultureIgnoreCase)) {
								return;
							}
						}
                        if (highScore != -1 && gamesPlayed != -1 && weekRank != -1 && allTimeRank != -1) {
                            RankingRecord newRecord = new RankingRecord(highScore, gamesPlayed, weekRank, allTimeRank, totalScores);
                            if (RankingRecord != null) {
                                // A lower rank number counts as better. A weekly rank going from
                                // 12 to 8 sets the flag to 1, going from 8 to 12 sets -1, and an
                                // unchanged rank leaves the flag alone. A previous rank of 0 or
                                // less also counts as better, and the flags change only when an
                                // earlier record exists.
                                if (RankingRecord.WeeeklyRank <= 0 || newRecord.WeeeklyRank < RankingRecord.WeeeklyRank) {
                                    AppSettingsManager.DraronorSettings.WeeklyRankFlag = 1;
                                } else if (newRecord.WeeeklyRank > RankingRecord.WeeeklyRank) {
                                    AppSettingsManager.DraronorSettings.WeeklyRankFlag = -1;
                                }
                                if (RankingRecord.AllTimeRank <= 0 || newRecord.AllTimeRank < RankingRecord.AllTimeRank) {
                                    AppSettingsManager.DraronorSettings.AllTimeRankFlag = 1;
                                } else if (newRecord.AllTimeRank > RankingRecord.AllTimeRank) {
                                    AppSettingsManager.DraronorSettings.AllTimeRankFlag = -1;
                                }
                            }
                            RankingRecord = newRecord;
                        } else if (highScore != -1 && gamesPlayed != -1 && weekRank == -1 && allTimeRank != -1) {
                            AppSettingsManager.DraronorSettings.WeeklyRankFlag = 0;
                        }
					}
				}
			} catch (Exception e) {
				RankingsOffline = true;
			} finally {
				LoadingRankingRecord = false;
			}
		}

		#endregion


		/// <summary>
		/// Puts references to the list and the record, not copies, under the fixed keys that
		/// LoadSettings reads back.
		/// </summary>
		public void SaveSettings(Dictionary<string, object> dict)
		{
			if (dict == null)
				dict = new Dictionary<string, object>();
			dict["localScores"] = localScores;
			dict["RankingRecord"] = RankingRecord;
		}

		/// <summary>
		/// Keys that are absent leave the current values unchanged.
		/// </summary>
		public void LoadSettings(Dictionary<string, object> dict)
		{
			if (dict == null)
				return;
			if (dict.ContainsKey("localScores")) {
				localScores = dict["localScores"] as List<ScoreRecord>;
			}
			if (dict.ContainsKey("RankingRecord")) {
				RankingRecord = dict["RankingRecord"] as RankingRecord;
			}
		}

	}
}
