/*
 * Keeps a local set of promotions. It downloads a line-based promo list from a server, stores each
 * promo's images as local files, and keeps the promos whose images cached in readyPromos, ordered
 * by priority value. That list is saved as JSON in promoscache.dat. Three lists guarded by
 * promoLock carry promos through the pipeline: new or reloaded promos enter pendingPromos,
 * ProcessPendingPromosAsync moves them into readyPromos, and surplus cache entries wait in
 * deleteablePromos for their files to be deleted. InitializeAsync reloads the cache without
 * downloading, RequestPromos fetches and saves, and GetTopPromoResult makes a weighted random pick
 * among the valid ready promos.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Json;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

using Android.Content;
using Android.Net;
using Java.IO;

namespace Dalmelor
{
	public static class DalmelorPromoLib
	{
		#region Public

		/// <summary>
		/// Builds a new list under promoLock that keeps readyPromos order and holds only the promos
		/// that pass IsValidToShow for the game's supported orientations. The caller gets its own
		/// list and can modify it.
		/// </summary>
		public static List<PromoResult> GetReadyPromoResults()
		{
			lock (promoLock)
			{
				List<PromoResult> readyAndValidPromos = new List<PromoResult>();

				foreach (PromoResult promo in readyPromos)
				{
					if (promo.IsValidToShow(FenleRex.DoesGameSupportLandscapeMode, FenleRex.DoesGameSupportPortraitMode))
					{
						readyAndValidPromos.Add(promo);
					}
				}

				return readyAndValidPromos;
			}
		}

		/// <summary>
		/// A fresh pick resets the hit counter to 0, and the next five calls raise it to 5 while
		/// returning the same promo, so one pick serves six calls in a row. A null pick is never
		/// cached, so an empty ready list is checked again on every call.
		/// </summary>
		public static PromoResult GetTopPromoResult()
		{
            FenleRex.AssertThatDalmelorWasFullySetup();

			if (cachedTopPromo != null && cachedTopPromoHits < CACHE_PROMO_COUNT)
			{
				++cachedTopPromoHits;
				return cachedTopPromo;
			}

			cachedTopPromoHits = 0;
			cachedTopPromo = GenerateTopPromoResult();
			return cachedTopPromo;
		}

		public static void DoPromoClick(PromoResult promo)
		{
			// The click is reported at most once per promo instance. The store is opened on every
			// call.
			LogPromoClick(promo);
			FenleRex.DetectAndLaunchStore(promo.marketId);
		}

		public static void RedirectToLorvivioHomepage()
		{
			Android.Net.Uri uri = Android.Net.Uri.Parse("http://www.games-homepage.example");
			Intent browserIntent = new Intent(Intent.ActionView, uri);
			FenleRex.AppActivity.StartActivity(browserIntent);
		}

		/// <summary>
		/// Null is ignored. Otherwise the promo's three cached image files are deleted on a
		/// background task that is not awaited, so the call returns at once. The promo object stays
		/// in readyPromos.
		/// </summary>
		public static void InvalidatePromo(PromoResult result)
		{
			if (result != null)
			{
				Task.Run(async () =>
				{
					await MarkStalePromosForDeletionAsync(result);
				});
			}
		}

		#endregion

        #region Internal

        /// <summary>
        /// Raised once for each pending promo that is inserted into readyPromos, outside promoLock,
        /// on whatever thread runs ProcessPendingPromosAsync.
        /// </summary>
        internal static event Action<PromoResult> PromosUpdated;
		
		internal static async Task InitializeAsync()
		{
			// Only reads the disk cache. Promos whose image files are missing are dropped here
			// because no downloads happen.
			await LoadPromoCacheAsync();
		}

		internal static async Task RequestPromos()
		{
			bool isDebugMode = FenleRex.IsDebugModeEnabled;
			try
			{
				StringBuilder promoUrl = new StringBuilder(FenleRex.PROMO_REQUEST_URL);
				promoUrl.Append("?");
				promoUrl.Append("session=");
				promoUrl.Append(WebUtility.UrlEncode(FenleRex.GetSessionId().ToString(CultureInfo.InvariantCulture)));
				promoUrl.Append("&appkey=");
				promoUrl.Append(WebUtility.UrlEncode(FenleRex.GetApplicationKey()));
				promoUrl.Append("&nonce=");
				// The nonce is a random value from 0 to 999999, appended so repeated request URLs
				// differ.
				promoUrl.Append(rand.Next(1000000));
				
				HttpWebRequest request = WebRequest.Create(promoUrl.ToString()) as HttpWebRequest;
                FenleRex.SetRequestHeaders(request.Headers);

				using (WebResponse response = await request.GetResponseAsync())
				{
					using (StreamReader stream = new StreamReader(response.GetResponseStream()))
					{
						// One UTC timestamp is shared by every promo in this response. Cache
						// loading later uses it to put newer entries first among equal priorities.
						DateTime retrievedTime = DateTime.UtcNow;
						List<PromoResult> retrievedPromos = new List<PromoResult>();
						PromoResult promo = null;

						string line = "";
						// Each value is the text after the first colon on its line. A line
						// containing ,id: starts a new promo, the following key lines fill it, and
						// a line ending in :done commits it. The checks run in order and the first
						// match wins, e.g. a line "x,priority:7" sets priority to 7. Any parse
						// failure, such as a non-integer priority or bad base64 or JSON, throws
						// out to the catch below, and then nothing from the response is queued.
						while ((line = stream.ReadLine()) != null)
						{
							if (line.StartsWith("result:"))
							{
								string result = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",id:"))
							{
								promo = new PromoResult();
								promo.id = line.Substring(line.IndexOf(":") + 1);
								promo._retrievedTime = retrievedTime;
							}
							else if (line.Contains(",clickUrl:"))
							{
								promo.clickUrl = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",marketId:"))
							{
								promo.marketId = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",gridButton:"))
							{
								promo.gridButton = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",portrait:"))
							{
								promo.portrait = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",landscape:"))
							{
								promo.landscape = line.Substring(line.IndexOf(":") + 1);
							}
							else if (line.Contains(",priority:"))
							{
								promo.priority = int.Parse(line.Substring(line.IndexOf(":") + 1));
							}
							else if (line.Contains(",portraitButtonData:"))
							{
								// Button data arrives as base64 of UTF-8 JSON text, so it is
								// decoded to bytes, then to a string, then parsed.
								string base64string = line.Substring(line.IndexOf(":") + 1);
								byte[] bytes = Convert.FromBase64String(base64string);
								string jsonString = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
								promo.portraitButtonData = JsonValue.Parse(jsonString);
							}
							else if (line.Contains(",landscapeButtonData:"))
							{
								string base64string = line.Substring(line.IndexOf(":") + 1);
								byte[] bytes = Convert.FromBase64String(base64string);
								string jsonString = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
								promo.landscapeButtonData = JsonValue.Parse(jsonString);
							}
							else if (line.EndsWith(":done"))
							{
								// A promo that never received a marketId is discarded here, and
								// the next id line starts a fresh one.
								if (promo.marketId != null)
								{
									retrievedPromos.Add(promo);
								}
								promo = null;
							}
						}

						// Parsed promos are queued under the lock and then merged with image
						// downloads enabled. After that, the whole ready list, not just the new
						// promos, is written to the cache file.
						lock (promoLock)
						{
							pendingPromos.AddRange(retrievedPromos);
						}

						await ProcessPendingPromosAsync(true);
						await SavePromoCacheAsync();
					}
				}
			}
			catch (WebException)
			{
				// may happen when there's no internet connection
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Bare file name; DalmelorFilePlatformHelpers decides where it is stored.
		/// </summary>
		private static readonly string PROMOS_CACHE_DATAFILE = "promoscache.dat";

		/// <summary>
		/// Reloads saved promos, keeps the best five, and routes them through the same pending
		/// pipeline as downloaded ones. A missing or unreadable cache file ends the load in the
		/// catch with nothing queued.
		/// </summary>
		private static async Task LoadPromoCacheAsync()
		{
			try
			{
				JsonObject root = JsonHelpers.ParseToObject(await DalmelorFilePlatformHelpers.ReadFile(PROMOS_CACHE_DATAFILE));
				JsonArray promosArray = JsonHelpers.ReadArray(root, "readyPromos");

				List<PromoResult> readyPromos = new List<PromoResult>();
				List<PromoResult> extraPromos = new List<PromoResult>();
				foreach (JsonValue entry in promosArray)
				{
					readyPromos.Add(PromoResult.FromJsonValue(JsonHelpers.ReadObjectFromValue(entry)));
				}

				//
				// Order the promo list
				// 
				// 1. Sort by priority
				
				readyPromos.Sort(delegate(PromoResult a, PromoResult b)
				{
					return a.priority.CompareTo(b.priority);
				});

				// 2. Sort by _retrievedTime so the newest ones are on top if priorities are equal.

				readyPromos.Sort(delegate(PromoResult a, PromoResult b)
				{
					// Ties on priority compare _retrievedTime negated, so later retrievals come
					// first. For example, priorities [3, 1 older, 1 newer] sort to [1 newer, 1
					// older, 3].
					int byPriority = a.priority.CompareTo(b.priority);
					return byPriority != 0 ? byPriority : -a._retrievedTime.CompareTo(b._retrievedTime);
				});

				//
				// Grab the excess promos to mark them for deletion
				//
				while (readyPromos.Count > CACHE_PROMO_COUNT)
				{
					// Trims from the end of the sorted list, i.e. the largest priority values and,
					// among equal ones, the oldest. For example, seven loaded promos leave five,
					// and the last two go to extraPromos.
					extraPromos.Add(readyPromos[readyPromos.Count - 1]);
					readyPromos.RemoveAt(readyPromos.Count - 1);
				}

				lock (promoLock)
				{
					// Cached promos pass through pendingPromos rather than straight into
					// readyPromos, so duplicate ids and missing image files are handled as they
					// are for fresh downloads.
					pendingPromos.AddRange(readyPromos);
					deleteablePromos.AddRange(extraPromos);
				}
				bool isDebugMode = FenleRex.IsDebugModeEnabled;
				// false means images are only read from disk. A promo whose files are gone is
				// dropped, and deleteablePromos is left for the next download pass.
				await ProcessPendingPromosAsync(false);
			}
			catch (Exception)
			{
				bool hmm = FenleRex.IsDebugModeEnabled;
			}
		}

		/// <summary>
		/// Snapshots readyPromos under the lock, then serializes and writes outside it, so other
		/// threads are not blocked during file I/O. The saved object holds readyPromos and
		/// lastSessionId. Write failures are caught and ignored.
		/// </summary>
		private static async Task SavePromoCacheAsync()
		{
			JsonObject root = new JsonObject();
			JsonArray promosArray = new JsonArray();

			lock (promoLock)
			{
				foreach (PromoResult promo in readyPromos)
				{
					promosArray.Add(promo.GetAsJson());
				}
			}

			root.Add("readyPromos", promosArray);
			JsonHelpers.AddNullableStringToJsonObject(root, "lastSessionId", FenleRex.GetSessionId().ToString());
			try
			{
				byte[] fileContents = Encoding.UTF8.GetBytes(root.ToString());
				await DalmelorFilePlatformHelpers.WriteContentsToFile(PROMOS_CACHE_DATAFILE, fileContents);
			}
			catch (Exception)
			{
				bool isDebugMode = FenleRex.IsDebugModeEnabled;
			}
		}

		private static async Task MarkStalePromosForDeletionAsync(PromoResult promo)
		{
			// Deletes the local files for the landscape, portrait and grid URLs in that order.
			// Each failure, such as a null or malformed URL, is swallowed by
			// UnCachePromoImageAsync, so the later files are still tried. The promo is not removed
			// from any list.
			await Task.Run(async () =>
			{
				await UnCachePromoImageAsync(promo.landscape);
				await UnCachePromoImageAsync(promo.portrait);
				await UnCachePromoImageAsync(promo.gridButton);
			});
		}

		//
		// This will either add new/ignore duplicate promos in readyPromos, 
		// as well as delete stale promos from readyPromos and put them in the deleteablePromos list.
		//
		private static async Task ProcessPendingPromosAsync(bool downloadImages)
		{
			while (true)
			{
				bool replaceExistingPromo = false;
				PromoResult pendingPromo;
				// Dequeues from the front and checks for an id already in readyPromos while
				// holding the lock. The lock is then released so the image work below can await.
				lock (promoLock)
				{
					if (pendingPromos.Count == 0)
					{
						break;
					}

					pendingPromo = pendingPromos[0];
					pendingPromos.RemoveAt(0);

					//
					// Checking if there's already a promo in the readyPromos list with the same id, if so,
					// replace it with the new information and image, otherwise insert the new promo
					//

					foreach (PromoResult promo in readyPromos)
					{
						if (pendingPromo.id == promo.id)
						{
							replaceExistingPromo = true;
							break;
						}
					}

					//
					// Remove this promo from the deleteQueue if it exists there since we just got a new copy of it
					//
					for (int i = 0; i < deleteablePromos.Count; ++i)
					{
						if (deleteablePromos[i].id == pendingPromo.id)
						{
							deleteablePromos.RemoveAt(i);
							--i;	// dont skip an element when i increments
						}
					}
				}

				//
				// Cache any required promo images from this pending promo for each of the game's required orientations.
				//
				bool couldCacheImages = await CachePromoImageAsync(pendingPromo, DalmelorPromoLib.ImageType.Grid, downloadImages);
				if (couldCacheImages == false)
				{
					await MarkStalePromosForDeletionAsync(pendingPromo);
					continue;
				}

				if (FenleRex.DoesGameSupportPortraitMode)
				{
					couldCacheImages = await CachePromoImageAsync(pendingPromo, DalmelorPromoLib.ImageType.Portrait, downloadImages);
					if (couldCacheImages == false)
					{
						await MarkStalePromosForDeletionAsync(pendingPromo);
						continue;
					}
				}

				if (FenleRex.DoesGameSupportLandscapeMode)
				{
					couldCacheImages = await CachePromoImageAsync(pendingPromo, DalmelorPromoLib.ImageType.Landscape, downloadImages);
					if (couldCacheImages == false)
					{
						await MarkStalePromosForDeletionAsync(pendingPromo);
						continue;
					}
				}

				lock (promoLock)
				{
					// The old entry with this id is removed only now, after the new copy's images
					// are cached, so a failed refresh keeps the previous version.
					if (replaceExistingPromo)
					{
						for (int i = 0; i < readyPromos.Count; ++i)
						{
							if (readyPromos[i].id == pendingPromo.id)
							{
								readyPromos.RemoveAt(i);
							}
						}
					}

					bool inserted = false;

					// Inserts before the first promo with a strictly larger priority value, so an
					// ascending list stays ascending and equal priorities keep arrival order. For
					// example, inserting priority 2 into [1, 2, 5] places it at index 2, giving
					// [1, 2, 2, 5].
					for (int i = 0; i < readyPromos.Count; ++i)
					{
						if (pendingPromo.priority < readyPromos[i].priority)
						{
							readyPromos.Insert(i, pendingPromo);
							inserted = true;
							break;
						}
					}

					if (!inserted)
					{
						readyPromos.Add(pendingPromo);
					}
				}

				// readyPromos is not trimmed here. The five-entry limit applies only when the
				// cache is loaded.
				if (PromosUpdated != null)
				{
					PromosUpdated(pendingPromo);
				}
			}

			//
			// Go through the cleanup queue
			//
			if (downloadImages)
			{
				// Runs only on download passes, so deletions queued during cache loading wait for
				// the next RequestPromos.
				while (true)
				{
					PromoResult deleteablePromo = null;
					lock (promoLock)
					{
						if (deleteablePromos.Count == 0)
						{
							break;
						}

						deleteablePromo = deleteablePromos[0];
						deleteablePromos.RemoveAt(0);
					}

					await MarkStalePromosForDeletionAsync(deleteablePromo);
				}
			}
		}

		/// <summary>
		/// Chooses which URL field a promo image call reads and which byte field it fills.
		/// </summary>
		enum ImageType
		{
			Grid,
			Landscape,
			Portrait
		};

		//
		// This function caches a promo image and if necessary, loads it from disk and sets it as a byte array to the promo 
		// 
		private static async Task<bool> CachePromoImageAsync(PromoResult promo, ImageType imageType, bool downloadImage)
		{
			string urlString = null;
			switch (imageType)
			{
				case ImageType.Grid: urlString = promo.gridButton; break;
				case ImageType.Landscape: urlString = promo.landscape; break;
				case ImageType.Portrait: urlString = promo.portrait; break;
				default:
					if (FenleRex.IsDebugModeEnabled)
					{
						throw new DalmelorException("default case: DalmelorPromoLib::CachePromoImage 1");
					}
					break;
			}

			bool isDebugMode = FenleRex.IsDebugModeEnabled;
			
			bool success = false;

			try
			{
				System.Uri url = new System.Uri(urlString);
				if ((await GetPromoImageFileAsync(urlString)) != null)
				{
					success = true;
					isDebugMode = FenleRex.IsDebugModeEnabled;
				}
				else if (downloadImage)
				{
					isDebugMode = FenleRex.IsDebugModeEnabled;
					HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
					FenleRex.SetRequestHeaders(request.Headers);

					using (WebResponse response = await request.GetResponseAsync())
					{
						// The response body is written to the local file named after the URL
						// before the response is disposed.
						await DalmelorFilePlatformHelpers.WriteWebResponseContentToFile(GetPromoImageFileName(urlString), response);
					}
					success = true;
				}
				else
				{
					success = false;
				}
			}
			catch (Exception)
			{
				isDebugMode = FenleRex.IsDebugModeEnabled;
				success = false;
			}

			if (success)
			{
				// Errors while reading the bytes are swallowed inside the helper, so success can
				// be returned while the promo's byte field stays unset.
				await loadImageFromCacheAndSetImageBytesToPromoAsync(promo, imageType, urlString);
			}

			return success;
		}

		private static async Task loadImageFromCacheAndSetImageBytesToPromoAsync(PromoResult promo, ImageType imageType, string imageUrl)
		{
			try
			{
				// Reads back the file that CachePromoImageAsync just found or wrote, using the
				// same last-segment file name.
				byte[] imgBytes = await DalmelorFilePlatformHelpers.ReadFileAsBytes(DalmelorPromoLib.GetPromoImageFileName(imageUrl));
				switch (imageType)
				{
					case ImageType.Grid: promo.gridImageBytes = imgBytes; break;
					case ImageType.Landscape: promo.landscapeImageBytes = imgBytes; break;
					case ImageType.Portrait: promo.portraitImageBytes = imgBytes; break;
					default:
						if (FenleRex.IsDebugModeEnabled)
						{
							throw new DalmelorException("default case: DalmelorPromoLib::loadImageFromCacheAndSetImageBytesToPromo");
						}
						break;
				}
			}
			catch (Exception)
			{
				bool isDebugMode = FenleRex.IsDebugModeEnabled;
				return;
			}
		}

		//
		// Returns true on success
		//
		private static async Task<bool> UnCachePromoImageAsync(string urlString)
		{
			try
			{
				// Returns the helper's delete result. Any exception, including one from an
				// unparsable URL, becomes false.
				return await DalmelorFilePlatformHelpers.DeleteFileIfExists(await GetPromoImageFileAsync(urlString));
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Segments splits the URL path. For example, the path /img/a.png gives the segments "/",
		/// "img/" and "a.png", so the name is "a.png". The query string is not part of Segments.
		/// </summary>
		internal static string GetPromoImageFileName(string urlString)
		{
			System.Uri url = new System.Uri(urlString);
			return url.Segments[url.Segments.Length - 1];
		}

		/// <summary>
		/// Returns the local file for this URL when it exists. Returns null when it is absent or
		/// when the URL cannot be parsed.
		/// </summary>
		internal static async Task<Java.IO.File> GetPromoImageFileAsync(string urlString)
		{
			try
			{
				string fileName = GetPromoImageFileName(urlString);
				bool isDebugMode = FenleRex.IsDebugModeEnabled;
				return await DalmelorFilePlatformHelpers.GetAndroidFileOrNullIfNotExisting(fileName);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static PromoResult GenerateTopPromoResult()
		{
			List<PromoResult> readyAndValidPromos = GetReadyPromoResults();
			if (readyAndValidPromos.Count == 0)
			{
				return null;
			}

			//
			// Sum the weights of all promos; lower priority values weigh more
			//

			double weightedSumOfProbabilities = 0;

			foreach (PromoResult promo in readyAndValidPromos)
			{
				// Each weight is exp(-priority/10), so priority 0 weighs 1, priority 10 weighs
				// about 0.368, and negative priorities weigh more than 1.
				weightedSumOfProbabilities += Math.Exp(-(promo.priority / 10.0));
			}

			//
			// Make the index range the sum of all probabilities, with each probability spanning how much of the index range it can take up
			//
			// Multiply the range by 100 so we can get a percentage of each probability
			//
			int indexRange = 100 + readyAndValidPromos.Count;	// extra for rounding errors

			// The roll covers 100 percentage slots plus one extra slot per promo. With two promos
			// the range is 0 to 101.
			int rolled = rand.Next(indexRange);

			//
			// Rolls in the extra range pick a promo directly by index.
			//
			if (rolled >= 100)
			{
				// Each extra slot returns one promo directly by index, giving every promo one
				// guaranteed slot on top of its weighted share.
				return readyAndValidPromos[rolled - 100];
			}

			foreach (PromoResult promo in readyAndValidPromos)
			{
				// Each promo's share is its weight over the sum, rounded to whole percent.
				// Example: priorities 0 and 10 give shares 73 and 27. Rolls 0 to 73 pick the first
				// promo, 74 to 99 pick the second, and 100 and 101 pick one each, so the odds are
				// 75/102 and 27/102.
				rolled -= (int)Math.Round((Math.Exp(-(promo.priority / 10.0)) / weightedSumOfProbabilities) * 100.0);
				if (rolled <= 0)
				{
					return promo;
				}
			}

			// Reached when the rounded shares add up to less than the roll, so rounding leftovers
			// go to the last promo.
			return readyAndValidPromos[readyAndValidPromos.Count - 1];
		}

		#endregion

		#region Logging
		static void LogPlatform(string message)
		{
			// Writes verbose Android log entries under the dalmelor_popups tag.
			Android.Util.Log.Verbose("dalmelor_popups", message);
		}

		public static void LogPromoView(PromoResult promo)
		{
            // The setup assertions run only in debug mode. Release builds go straight to the
            // once-only check.
            if (FenleRex.IsDebugModeEnabled)
            {
                FenleRex.AssertThatDalmelorWasFullySetup();
                FenleRex.AssertThatOnActivatedWasCalled();
            }

			//
			// only log once per instance:
			//
			if (promo != null && !promo._sentViewLog)
			{
				LogPromoActionAsync(promo, "view");
				// The flag is set even when LogPromoActionAsync skips sending because the session
				// id is invalid, so that view is never reported for this instance.
				promo._sentViewLog = true;
			}
		}

		static void LogPromoClick(PromoResult promo)
		{
			if (FenleRex.IsDebugModeEnabled)
			{
                FenleRex.AssertThatDalmelorWasFullySetup();
				FenleRex.AssertThatOnActivatedWasCalled();
			}

			//
			// only log once per instance:
			//
			if (promo != null && !promo._sentClickLog)
			{
				LogPromoActionAsync(promo, "click");
				promo._sentClickLog = true;
			}
		}

		/// <summary>
		/// Sends one view or click report to PROMO_LOG_URL in the background and returns before the
		/// request completes. Nothing is sent without a valid session id.
		/// </summary>
		static void LogPromoActionAsync(PromoResult promo, string action)
		{
			LogPlatform("LogPromoActionAsync: " + action);

			//
			// If we don't have a session id yet, we may be logging the initial click (boo rehash!)
			// In any case, we don't want to send it since we can no longer associate it with a valid user so its 
			//  value is almost entirely eroded
			//
			if (!FenleRex.IsValidSessionId)
			{
				LogPlatform("LogPromoActionAsync: Invalid session id, will not log");
				return;
			}

			// The Task wraps an async delegate and is never awaited, so errors stay inside it.
			// Network and other exceptions are swallowed.
			Task task = new Task(async delegate ()
			{
				try
				{
					StringBuilder promoUrl = new StringBuilder(FenleRex.PROMO_LOG_URL);
					promoUrl.Append("?");
					promoUrl.Append("session=");
					promoUrl.Append(WebUtility.UrlEncode(FenleRex.GetSessionId().ToString(CultureInfo.InvariantCulture)));
					promoUrl.Append("&promo=");
					promoUrl.Append(WebUtility.UrlEncode(promo.id.ToString()));
					promoUrl.Append("&action=");
					promoUrl.Append(WebUtility.UrlEncode(action));
					promoUrl.Append("&nonce=");
					promoUrl.Append(rand.Next(1000000));

					HttpWebRequest request = WebRequest.Create(promoUrl.ToString()) as HttpWebRequest;
                    FenleRex.SetRequestHeaders(request.Headers);

					using (WebResponse response = await request.GetResponseAsync())
					{
						using (StreamReader stream = new StreamReader(response.GetResponseStream()))
						{
							string line = "";
							while ((line = stream.ReadLine()) != null)
							{
								if (line != null)
								{
									// Any response line containing "error" in any letter case is
									// shown to the user as a popup.
									if (line.ToLower().Contains("error"))
									{
										FenleRex.ShowPlatformPopupMessage("Promo click failed: " + line);
									}
								}
							}
						}
					}
				}
				catch (WebException)
				{
					//
					// Do nothing
					// This is a possible expected result when there is no internet connection.
					//
				}
				catch (Exception)
				{
				}
			});

			task.Start();
		}
		#endregion

		/// <summary>
		/// Caps the number of promos kept when the cache loads, and sets how many extra calls reuse
		/// one top-promo pick.
		/// </summary>
		private const int CACHE_PROMO_COUNT = 5;

		private static PromoResult cachedTopPromo = null;
		private static int cachedTopPromoHits = 0;

		/// <summary>
		/// Guards pendingPromos, readyPromos and deleteablePromos. cachedTopPromo and
		/// cachedTopPromoHits are used without it.
		/// </summary>
		private static object promoLock = new object();
		
		private static List<PromoResult> pendingPromos = new List<PromoResult>();
		private static List<PromoResult> readyPromos = new List<PromoResult>();
		private static List<PromoResult> deleteablePromos = new List<PromoResult>();
		
		private static Random rand = new Random();
	}
}
