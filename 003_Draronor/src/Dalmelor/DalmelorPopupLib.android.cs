/*
 * Android side of a cross-promotion popup: it asks a server for popup data sent as line-based
 * key:value text, keeps one popup and a rolling list of already-served popup ids in a JSON cache
 * file, stores each popup image as a local file, and reports views and clicks to a logging URL.
 * FenleRex drives the order: InitializeAsync loads the cache, and RequestPopupIfRequired reloads
 * it and queries the server only when the cached popup is no longer valid for caching. Callers
 * then poll CheckIfPopupShouldBeShown and report what they did with MarkThatPopupHasBeenShown and
 * DoPopupClick. Only the used-id list is guarded by a lock; _cachedPopup and _isInitialized are
 * plain static fields.
 */
using System;
using System.IO;
using System.Json;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.IO;

namespace Dalmelor
{
	public static class DalmelorPopupLib
	{
		//--//

		public delegate void OnShowPopupDelegate(PopupResult popup);
		/// <summary>
		/// Becomes true after a cache file loads or a server fetch yields a complete popup; no code
		/// here sets it back to false.
		/// </summary>
		public static bool IsInitialized()
		{
			return _isInitialized;
		}

		/// <summary>
		/// Returns null unless popup ads are enabled, the session is ready and the cache was
		/// loaded; otherwise it returns the cached popup if debugForceShow is set or the popup
		/// itself says it may still be shown.
		/// </summary>
		public static PopupResult CheckIfPopupShouldBeShown(bool debugForceShow = false)
		{
			if (!FenleRex.LoadPopupAds)
				return null;

			// if the session is not ready yet,
			// don't popup yet either
			if (!FenleRex.IsSessionReady)
				return null;

			// if the popups are not initialized yet,
			// don't popup yet either
			if (!IsInitialized())
				return null;

			FenleRex.AssertThatDalmelorWasFullySetup();

			if (FenleRex.IsDebugModeEnabled)
			{
				// only for debugging:
				FenleRex.AssertThatDalmelorWasFullySetup();
				FenleRex.AssertThatOnActivatedWasCalled();
			}

			PopupResult cachedPopup = GetReadyPopupIfAny();
			if (cachedPopup != null)
			{
				if (debugForceShow || cachedPopup.IsStillValidToShowToUser())
				{
					// NOTE: You have to call
					// DalmelorPopupLib.MarkThatPopupHasBeenShown(popup)
					// once you have shown the popup
					// using the data from the popup
					// otherwise it will be shown on every call !!

					return cachedPopup;
				}
			}

			return null;
		}


		public static void MarkThatPopupHasBeenShown(PopupResult popup)
		{
			DalmelorPopupLib.LogPopupView(popup);
		}

		/// <summary>
		/// LogPopupClick ignores a null popup, but the marketId read that follows does not, so
		/// popup must be non-null here.
		/// </summary>
		public static void DoPopupClick(PopupResult popup)
		{
			DalmelorPopupLib.LogPopupClick(popup);
			FenleRex.DetectAndLaunchStore(popup.marketId);
		}

		/// <summary>
		/// Deletion runs on a background task and this returns before the file is gone.
		/// </summary>
		public static void InvalidatePopupImage(PopupResult popup)
		{
			if ((popup != null) && (popup.imageKey != null))
				DeletePopupImagesFromCache(popup.imageKey);
		}

		#region FenleRex internal calls

		// called internally from FenleRex
		internal static async Task InitializeAsync()
		{
			// If the cache file is missing or unreadable, _isInitialized stays false until
			// RequestPopupIfRequired stores a fetched popup.
			await DalmelorPopupLib.LoadPopupCacheAsync();
		}

		/// <summary>
		/// True only while _numSessions is 0.
		/// </summary>
		internal static bool GetIsFirstGameSession()
		{
			return (_numSessions == 0 ? true : false);
		}

		// called internally from FenleRex
		internal static void NewSessionStarted()
		{
		}

		// called internally from FenleRex
		internal static async Task RequestPopupIfRequired()
		{
			// need to load the cache first to ensure its valid
			// this makes peristing work and ensures we don't query needlessly
			if (await DalmelorPopupLib.IsCachedPopupStillValid())
			{
				// cache is still ok, no need to refetch
				return;
			}

			// IsCachedPopupStillValid has just reloaded _cachedPopup from disk, so this is the
			// popup from the cache file, if any.
			PopupResult ex = DalmelorPopupLib._cachedPopup;
			if (ex != null)
			{
				// immediately delete images to ensure we
				// don't end up showing the wrong image for the new popup
				DeletePopupImagesFromCache(ex.imageKey);
			}

			try
			{
				// Builds a query such as session=42&appkey=abc&alreadyUsedPopups=5,7&nonce=123456;
				// the id list is appended without URL encoding, and the lock is held only while it
				// is formatted.
				StringBuilder sb = new StringBuilder(FenleRex.POPUP_REQUEST_URL);
				sb.Append("?");
				sb.Append("session=");
				sb.Append(WebUtility.UrlEncode(FenleRex.GetSessionId().ToString(System.Globalization.CultureInfo.InvariantCulture)));
				sb.Append("&appkey=");
				sb.Append(WebUtility.UrlEncode(FenleRex.GetApplicationKey()));
				sb.Append("&alreadyUsedPopups=");

				lock (_lockCachedAlreadyUsedPopups)
				{
					sb.Append(convertLongArrayToStringList(_cachedAlreadyUsedPopups));
				}
				sb.Append("&nonce=");
				sb.Append(_rand.Next(1000000)); // tricks caches into not using the url

				HttpWebRequest hreq = WebRequest.Create(sb.ToString()) as HttpWebRequest;
				FenleRex.SetRequestHeaders(hreq.Headers);

				using (WebResponse hresp = await hreq.GetResponseAsync())
				{
					using (StreamReader stream = new StreamReader(hresp.GetResponseStream()))
					{
						var accountStartDate = DateTime.UtcNow;

						PopupResult popupResult = null;
						PopupResult curPopupResult = null;

						string line = "";
						string response = "";

						while ((line = stream.ReadLine()) != null)
						{
							response += line + "\n";
							if (line.StartsWith("result:"))
							{
								string resultString = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",id:"))
							{
								// A ",id:" line starts a new record; field lines that come before
								// any id line find curPopupResult null, and the resulting
								// exception ends the fetch in the general catch below.
								curPopupResult = new PopupResult();
								curPopupResult.id = Int64.Parse(line.Substring(line.IndexOf(":") + 1));
							}
							else if (line.Contains(",clickUrl:"))
							{
								curPopupResult.clickUrl = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",marketId:"))
							{
								curPopupResult.marketId = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",image:"))
							{
								curPopupResult.imageKey = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",priority:"))
							{
								curPopupResult.priority = Int32.Parse(line.Substring(line.IndexOf(":") + 1));
							}
							else if (line.Contains(",dateStart:"))
							{
								curPopupResult.startDate = DateTime.Parse(line.Substring(line.IndexOf(":") + 1));
							}
							else if (line.Contains(",dateEnd:"))
							{
								curPopupResult.endDate = DateTime.Parse(line.Substring(line.IndexOf(":") + 1));
							}
							else if (line.Contains(",impressionCap:"))
							{
								curPopupResult.impressionCap = Int32.Parse(line.Substring(line.IndexOf(":") + 1));
							}
							else if (line.Contains(",yesButtonData:"))
							{
								// The four text and button fields arrive as Base64 of UTF-8 JSON;
								// a bad Base64 or JSON value throws and abandons the whole
								// response.
								var dataString = line.Substring(line.IndexOf(":") + 1);
								var bytes = Convert.FromBase64String(dataString);
								var rawData = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
								curPopupResult.yesButtonData = JsonValue.Parse(rawData);
							}
							else if (line.Contains(",noButtonData:"))
							{
								var dataString = line.Substring(line.IndexOf(":") + 1);
								var bytes = Convert.FromBase64String(dataString);
								var rawData = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
								curPopupResult.noButtonData = JsonValue.Parse(rawData);
							}
							else if (line.Contains(",titleTextData:"))
							{
								var dataString = line.Substring(line.IndexOf(":") + 1);
								var bytes = Convert.FromBase64String(dataString);
								var rawData = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
								curPopupResult.titleTextData = JsonValue.Parse(rawData);
							}
							else if (line.Contains(",subtitleTextData:"))
							{
								var dataString = line.Substring(line.IndexOf(":") + 1);
								var bytes = Convert.FromBase64String(dataString);
								var rawData = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
								curPopupResult.subtitleTextData = JsonValue.Parse(rawData);
							}
							else if (line.EndsWith(":done"))
							{
								// Only a record that has a marketId is accepted, and reading stops
								// there; a record without one leaves popupResult null and its
								// fields are overwritten until the next id line.
								if (curPopupResult.marketId != null)
								{
									// first complete popupresult is used
									popupResult = curPopupResult;
									curPopupResult = null;
									break;
								}
								else
									popupResult = null;
							}
						}

						if (popupResult != null)
						{
							// The save also adds the popup id to the used list; the reload then
							// replaces _cachedPopup with a fresh object read back from the file,
							// whose image bytes are read again from the now-cached file.
							await SavePopupCacheAsync(popupResult);
							await DownloadAndCachePopupImagesIfNeeded(popupResult);

							// load popup cache so cachedpopup contains data, since savepopupcacheasync
							// does not automatically do so
							await LoadPopupCacheAsync();
							DalmelorPopupLib._isInitialized = true;
						}
					}
				}
			}
			catch (WebException weberr)
			{
				// NOTE: this generally points to connectivity problems
				System.Diagnostics.Debug.WriteLine("Error fetching cross promo info (probably connection/bad url) (expected): " + weberr.Message);
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("Error fetching cross promo info (probably connection/bad url) (unexpected): " + e.Message);
			}
		}

		internal static PopupResult GetReadyPopupIfAny()
		{
			return DalmelorPopupLib._cachedPopup;
		}

		/// <summary>
		/// Replaces the used-id list and _cachedPopup only when their keys are in the file; a
		/// missing key keeps the previous in-memory value. Any failure (missing file, bad JSON,
		/// unparsable id) is only logged, leaves _isInitialized as it was, and can leave the
		/// used-id list partly refilled because Clear already ran.
		/// </summary>
		private static async Task LoadPopupCacheAsync()
		{
			Log.Verbose("dalmelor_popups", "LoadPopupCacheAsync start");
			try
			{
				string response = await DalmelorFilePlatformHelpers.ReadFile(POPUPS_CACHE_DATAFILE);
				JsonObject parsedRoot = JsonHelpers.ParseToObject(response);
				PopupResult cachedPopup = null;

				if (parsedRoot.ContainsKey(JSON_NAME_CACHED_USED_POPUP_IDS))
				{
					lock (_lockCachedAlreadyUsedPopups)
					{
						JsonArray cachedPopupIds = JsonHelpers.ReadArray(parsedRoot, JSON_NAME_CACHED_USED_POPUP_IDS);

						_cachedAlreadyUsedPopups.Clear();
						foreach (JsonValue it in cachedPopupIds)
						{
							_cachedAlreadyUsedPopups.Add(Int64.Parse(JsonHelpers.ReadStringFromValue(it)));
						}
					}
				}

				if (parsedRoot.ContainsKey(JSON_NAME_CACHED_POPUP))
				{
					cachedPopup = PopupResult.FromJsonValue(JsonHelpers.ReadObjectFromJson(parsedRoot, JSON_NAME_CACHED_POPUP));
					DalmelorPopupLib._cachedPopup = cachedPopup;
				}

				if (cachedPopup != null)
					await DownloadAndCachePopupImagesIfNeeded(cachedPopup);

				DalmelorPopupLib._isInitialized = true;
			}
			catch (Exception)
			{
				Log.Verbose("dalmelor_popups", "LoadPopupCacheAsync: no file most likely");
			}

			return;
		}

		/// <summary>
		/// Always rereads the cache file first, so validity is judged on what is on disk; on
		/// success it also makes sure the image file and imageBytes are present before answering
		/// true.
		/// </summary>
		private static async Task<bool> IsCachedPopupStillValid()
		{
			await LoadPopupCacheAsync();

			PopupResult cachedPopup = DalmelorPopupLib._cachedPopup;
			if (cachedPopup != null)
			{
				if (cachedPopup.IsStillValidForCache())
				{
					await DownloadAndCachePopupImagesIfNeeded(cachedPopup);

					return await Task.Run<bool>(() => {
						return true;
					});
				}
			}

			return await Task.Run<bool>(() => {
				return false;
			});
		}

		/// <summary>
		/// Writes {"cachedPopup": ..., "cachedAlreadyUsedPopups": ["5","7"]}, ids as strings, which
		/// LoadPopupCacheAsync parses back with Int64.Parse. The in-memory list is updated before
		/// the write, so a failed write still leaves the new id in memory.
		/// </summary>
		internal static async Task SavePopupCacheAsync(PopupResult popup)
		{
			JsonObject finalJson = new JsonObject();
			JsonArray alreadyUsedPopups = new JsonArray();

			finalJson.Add(DalmelorPopupLib.JSON_NAME_CACHED_POPUP, popup.GetAsJson());

			// cached alreadyused popups
			lock (_lockCachedAlreadyUsedPopups)
			{
				if (!_cachedAlreadyUsedPopups.Contains(popup.id))
					_cachedAlreadyUsedPopups.Add(popup.id);

				// Oldest ids sit at index 0; with 30 stored ids plus a new one the count is 31 and
				// one pass removes the oldest, keeping at most 30.
				while (_cachedAlreadyUsedPopups.Count > CACHE_MAX_NUM_USED_IDS_COUNT)
				{
					_cachedAlreadyUsedPopups.RemoveAt(0);
				}

				foreach (long savedPopup in _cachedAlreadyUsedPopups)
				{
					JsonHelpers.AddStringToArray(alreadyUsedPopups, "" + savedPopup);
				}
			}

			finalJson.Add(JSON_NAME_CACHED_USED_POPUP_IDS, alreadyUsedPopups);

			try
			{
				byte[] content = Encoding.UTF8.GetBytes(finalJson.ToString());

				await DalmelorFilePlatformHelpers.WriteContentsToFile(POPUPS_CACHE_DATAFILE, content);
			}
			catch (Exception)
			{
				Log.Verbose("dalmelor_popups", "SavePopupCacheAsync exception");
			}
		}

		/// <summary>
		/// The task is not awaited; UnCachePopupImage swallows its own errors, so nothing surfaces
		/// from here.
		/// </summary>
		private static void DeletePopupImagesFromCache(string imageKey)
		{
			Task task = Task.Run(async () => {
				await UnCachePopupImage(imageKey);
			});
		}

		// also fetches the popup image
		// if necessary
		private static async Task DownloadAndCachePopupImagesIfNeeded(PopupResult popup)
		{
			Log.Verbose("dalmelor_popups", "DownloadAndCachePopupImagesIfNeeded start");
			// Download failures are swallowed inside DownloadPopupImageAndCacheIt, so the read
			// below still runs; if the file is still absent the read throws and imageBytes becomes
			// null.
			if (popup != null)
			{
				// cache images
				await DalmelorPopupLib.DownloadPopupImageAndCacheIt(popup.imageKey);

				try
				{
					popup.imageBytes = await DalmelorFilePlatformHelpers.ReadFileAsBytes(DalmelorPopupLib.GetPopupImageFileName(popup.imageKey));
				}
				catch (Exception)
				{
					popup.imageBytes = null;

					Log.Verbose("dalmelor_popups", "DownloadAndCachePopupImagesIfNeeded exception");
				}

				Log.Verbose("dalmelor_popups", "DownloadAndCachePopupImagesIfNeeded: " + (popup.imageBytes == null ? "null img bytes" : "ok"));
			}
			else
			{
				Log.Verbose("dalmelor_popups", "DownloadAndCachePopupImagesIfNeeded: null popup");
			}
		}

		/// <summary>
		/// Building the Uri first sends a null or malformed key straight to the catch; an existing
		/// file of the same name skips the download entirely.
		/// </summary>
		private static async Task DownloadPopupImageAndCacheIt(string urlString)
		{
			Log.Verbose("dalmelor_popups", "DownloadPopupImageAndCacheIt start");
			try
			{
				Uri remoteUri = new Uri(urlString);

				if ((await GetPopupImageFile(urlString)) != null)
				{
					return;
				}

				HttpWebRequest hreq = WebRequest.Create(remoteUri) as HttpWebRequest;
				FenleRex.SetRequestHeaders(hreq.Headers);

				using (WebResponse hresp = await hreq.GetResponseAsync())
				{
					await DalmelorFilePlatformHelpers.WriteWebResponseContentToFile(
						DalmelorPopupLib.GetPopupImageFileName(urlString), hresp);
				}

				Log.Verbose("dalmelor_popups", "DownloadPopupImageAndCacheIt done");
			}
			catch (Exception)
			{
				Log.Verbose("dalmelor_popups", "DownloadPopupImageAndCacheIt failed");
			}
		}

		/// <summary>
		/// GetPopupImageFile may return null when no file exists; whatever DeleteFileIfExists does
		/// with that, every exception is swallowed here.
		/// </summary>
		private static async Task UnCachePopupImage(string urlString)
		{
			try
			{
				await DalmelorFilePlatformHelpers.DeleteFileIfExists(await DalmelorPopupLib.GetPopupImageFile(urlString));
			}
			catch
			{
			}
		}

		/// <summary>
		/// The cache file name is the URL's last path segment: for path /img/promo.png the segments
		/// are "/", "img/", "promo.png", giving "promo.png", so images from different paths with
		/// the same last segment share one file.
		/// </summary>
		internal static string GetPopupImageFileName(string urlString)
		{
			Uri remoteUri = new Uri(urlString);

			return remoteUri.Segments[remoteUri.Segments.Length - 1];
		}

		/// <summary>
		/// Returns null both when the file does not exist and when the URL cannot be parsed.
		/// </summary>
		internal static async Task<Java.IO.File> GetPopupImageFile(string urlString)
		{
			Log.Verbose("dalmelor_popups", "GetPopupImageFile start");
			try
			{
				string fileName = DalmelorPopupLib.GetPopupImageFileName(urlString);

				Java.IO.File retFile = await DalmelorFilePlatformHelpers.GetAndroidFileOrNullIfNotExisting(fileName);

				Log.Verbose("dalmelor_popups", "GetPopupImageFile: " + (retFile != null ? "file exists" : "file doesn't exist"));

				return retFile;
			}
			catch (Exception)
			{
				Log.Verbose("dalmelor_popups", "GetPopupImageFile: no image");
			}

			return null;
		}

		/// <summary>
		/// The view is reported to the server and marked on the popup object itself; a null popup
		/// is ignored after the debug checks.
		/// </summary>
		internal static void LogPopupView(PopupResult popup)
		{
			Log.Verbose("dalmelor_popups", "LogPopupView");
			if (FenleRex.IsDebugModeEnabled)
			{
				// only for debugging:
				FenleRex.AssertThatDalmelorWasFullySetup();
				FenleRex.AssertThatOnActivatedWasCalled();
			}

			if (popup != null)
			{
				// send request to crosspromo stat site about popup seen
				DalmelorPopupLib.LogPopupAction(popup, "view");

				popup.MarkWasShownToUser();
			}
		}

		internal static void LogPopupClick(PopupResult popup)
		{
			Log.Verbose("dalmelor_popups", "LogPopupClick");
			if (FenleRex.IsDebugModeEnabled)
			{
				// only for debugging:
				FenleRex.AssertThatDalmelorWasFullySetup();
				FenleRex.AssertThatOnActivatedWasCalled();
			}

			if (popup != null)
				DalmelorPopupLib.LogPopupAction(popup, "click");
		}

		/// <summary>
		/// As async void, callers return before the request finishes and cannot observe failures.
		/// Nothing is sent without a valid session id; any response line containing "error" in any
		/// letter case is shown to the user.
		/// </summary>
		private static async void LogPopupAction(PopupResult popup, string action)
		{
			Log.Verbose("dalmelor_popups", "LogPopupAction: " + action);
			if (!FenleRex.IsValidSessionId)
			{
				Log.Verbose("dalmelor_popups", "LogPopupAction: Invalid session id, will not log");
				return;
			}

			try
			{
				StringBuilder sb = new StringBuilder(FenleRex.POPUP_LOG_URL);
				sb.Append("?");
				sb.Append("session=");
				sb.Append(WebUtility.UrlEncode(FenleRex.GetSessionId().ToString(System.Globalization.CultureInfo.InvariantCulture)));
				sb.Append("&popup=");
				sb.Append(WebUtility.UrlEncode("" + popup.id));
				sb.Append("&action=");
				sb.Append(WebUtility.UrlEncode(action));
				sb.Append("&nonce=");
				sb.Append(_rand.Next(1000000)); // tricks caches into not using the url

				HttpWebRequest hreq = WebRequest.Create(sb.ToString()) as HttpWebRequest;
				FenleRex.SetRequestHeaders(hreq.Headers);

				using (WebResponse hresp = await hreq.GetResponseAsync())
				{
					using (StreamReader stream = new StreamReader(hresp.GetResponseStream()))
					{
						string line = "";
						while ((line = stream.ReadLine()) != null)
						{
							if ((line != null) && (line.ToLower().Contains("error")))
							{
								FenleRex.ShowPlatformPopupMessage("Popup click failed: " + line);
							}
						}
					}
				}
				Log.Verbose("dalmelor_popups", "LogPopupAction finished url call: " + action);
			}
			catch (WebException weberr)
			{
				// NOTE: this generally points to connectivity problems
				System.Diagnostics.Debug.WriteLine("Error reporting cross promo action: " + weberr.Message);
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("Error reporting cross promo action (unexpected): " + e.Message);
			}
		}

		#endregion

		#region Dalmelor internal

		/// <summary>
		/// The cache file name, and the two JSON keys under which the popup and the used-id list
		/// are stored.
		/// </summary>
		private const string POPUPS_CACHE_DATAFILE = "popupscache.dat";
		private const string JSON_NAME_CACHED_USED_POPUP_IDS = "cachedAlreadyUsedPopups";
		private const string JSON_NAME_CACHED_POPUP = "cachedPopup";

		private static PopupResult _cachedPopup = null;
		// caches
		private static int _numSessions = 0;
		/// <summary>
		/// Ids in the order they were first saved, capped by CACHE_MAX_NUM_USED_IDS_COUNT and sent
		/// with every popup request as alreadyUsedPopups.
		/// </summary>
		private static List<long> _cachedAlreadyUsedPopups = new List<long>();
		/// <summary>
		/// Guards only _cachedAlreadyUsedPopups, for both reads and writes.
		/// </summary>
		private static object _lockCachedAlreadyUsedPopups = new object();

		private static bool _isInitialized = false;

		/// <summary>
		/// One shared generator supplies the nonce for both the popup request and the action log
		/// request.
		/// </summary>
		private static Random _rand = new Random();

		private const int CACHE_MAX_NUM_USED_IDS_COUNT = 30;

		internal static OnShowPopupDelegate m_onShowPopup = null;

		/// <summary>
		/// Joins ids with commas and no trailing comma: [5, 7, 9] gives "5,7,9", an empty list
		/// gives "".
		/// </summary>
		private static string convertLongArrayToStringList(List<long> ids)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < ids.Count; i++)
			{
				if (i + 1 < ids.Count)
				{
					sb.Append(ids[i].ToString() + ",");
				}
				else
				{
					sb.Append(ids[i]);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Writes a verbose log line under the same "dalmelor_popups" tag the rest of this class
		/// uses.
		/// </summary>
		private static void LogPlatform(string message)
		{
			Log.Verbose("dalmelor_popups", message);
		}

		#endregion

	}
}
