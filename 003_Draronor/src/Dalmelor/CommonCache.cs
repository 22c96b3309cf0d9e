/*
 * Holds the data types for served ads and for cached promos and popups, plus thin wrappers over
 * System.Json. Capability instances register their network codes in a static map, and
 * ParseCapabilityString uses that map to turn a comma-separated list into instances. AdData
 * carries one ad request's outcome back to the caller through its Requestor callback. PromoResult
 * and PopupResult each round-trip through GetAsJson and FromJsonValue using JsonHelpers, and image
 * bytes and some in-memory state are left out of that JSON. PopupResult also counts impressions
 * and keeps a next-show time, and both gate whether a cached popup may be shown.
 */
using System;
using System.Collections.Generic;
using System.Json;

namespace Dalmelor {
	/// <summary>
	/// A closed set of network codes: the constructor is private, so the six static fields below
	/// are the only instances, and each is registered under its code.
	/// </summary>
	class Capability {

		private Capability (string code)
		{
			Code = code;
			// Registering here lets ParseCapabilityString find the instance by its code; a
			// repeated code would replace the earlier entry.
			CapabilityMap [code] = this;
		}

		internal string Code;

		public override string ToString ()
		{
			return Code;
		}

		/// <summary>
		/// Declared above the instances because static fields initialize in text order, and each
		/// instance's constructor writes into this map.
		/// </summary>
		private static Dictionary<string, Capability> CapabilityMap = new Dictionary<string, Capability>();

        internal static Capability Dalmelor = new Capability("dalmelor");
        internal static Capability Pubcenter = new Capability("pubcenter");
		internal static Capability AOL = new Capability("aol");
		internal static Capability Inneractive = new Capability("ia");
		internal static Capability Smaato = new Capability("soma");
		internal static Capability Velis = new Capability("velis");

		/// <summary>
		/// The banner networks this client can show: only banners served by Dalmelor itself, as no
		/// other network SDK is built in. Runs in a static initializer of FenleRex, so it must not
		/// throw.
		/// </summary>
		internal static List<Capability> GetComputedBannerAdCapabilities()
		{
			return new List<Capability> () { Dalmelor };
		}

		/// <summary>
		/// Keeps the order of the input and any duplicates, and silently drops unknown codes. Parts
		/// are not trimmed, so "aol,ia,xyz" gives AOL and Inneractive, while "aol, ia" gives only
		/// AOL. A null string throws at Split.
		/// </summary>
		public static List<Capability> ParseCapabilityString(string str)
		{
			var result = new List<Capability> ();

			var parts = str.Split (',');
			foreach (var part in parts) {
				if (CapabilityMap.ContainsKey (part)) {
					result.Add (CapabilityMap [part]);
				}
			}

			return result;
		}

	}

	/// <summary>
	/// One ad request's result, handed back through Requestor with a flag that is true from Finish
	/// and false from FinishAndFallback.
	/// </summary>
	class AdData {

		internal string ClickUrl;
		internal string ImageUrl;
		internal ResponseType ResponseType;
		internal string MarketId;
		internal string ErrorMessage;
		internal Action<AdData,bool> Requestor;
		internal List<Capability> Fallback;

		internal int SomaPublisherId;
		internal int SomaAdSpaceId;

		internal string VelisKey;

		/// <summary>
		/// Needs Requestor, which only the callback constructor sets; it leaves ResponseType as it
		/// is.
		/// </summary>
		internal void Finish()
		{
			Requestor (this, true);
		}

		internal void FinishAndFallback()
		{
			FinishAndFallback ("Could not retrieve ad");
		}

		internal void FinishAndFallback(string error)
		{
			// The message and Fallback type are set before the callback runs, so the requestor
			// sees both.
			ErrorMessage = error;
			ResponseType = ResponseType.Fallback;

			Requestor (this, false);
		}

		/// <summary>
		/// A ready-made fallback result that names Pubcenter as the network to try next; Requestor
		/// stays null here.
		/// </summary>
		internal AdData(string error)
		{
			ErrorMessage = error;
			ResponseType = ResponseType.Fallback;

			Fallback = new List<Capability> () { Capability.Pubcenter};
		}

		internal AdData(Action<AdData, bool> requestor)
		{
			// Unknown until FinishAndFallback or other code sets it.
			Requestor = requestor;
			ResponseType = ResponseType.Unknown;
		}
	}
	/// <summary>
	/// Static helpers for the JSON round trips below; apart from ReadNullableStringFromJsonObject,
	/// the read methods index or cast directly and do no presence check on the key.
	/// </summary>
	public class JsonHelpers {
		
		public static JsonObject ParseToObject(string jsonString) {
			return (JsonObject) JsonObject.Parse(jsonString);	
		}
		
		/// <summary>
		/// Skipping null leaves the key absent, which ReadNullableStringFromJsonObject later reads
		/// back as null.
		/// </summary>
		public static void AddNullableStringToJsonObject(JsonObject obj, string key, string value) {
			if (value != null) {
				obj[key] = value;
			}
		}
		
		public static void AddIntToJsonObject(JsonObject obj, string key, int value) {
			obj.Add(new KeyValuePair<string, JsonValue>(key, value));
		}
		
		public static JsonValue ReadJsonValue(JsonObject obj, string key) {
			return obj[key];
		}
		
		public static void AddStringToArray(JsonArray jsonArray, string val) {
			jsonArray.Add(val);
		}

		public static string ReadStringFromValue(JsonValue val) {
			return (string) val;
		}

		public static JsonObject ReadObjectFromValue(JsonValue val) {
			return (JsonObject) val;
		}

		public static JsonObject ReadObjectFromJson(JsonObject val, string key) {
			return (JsonObject) val[key];
		}
		
		public static JsonArray ReadArray(JsonObject value, string key) {
			return (JsonArray)value[key];
		}
		
		/// <summary>
		/// Each element must convert to double; the result keeps the array's length and order.
		/// </summary>
		public static double[] ConvertJsonArrayToDoubleArray(JsonObject obj, string arrayKey) {
			JsonArray jsonArray = ReadArray(obj, arrayKey);
			double[] doubleArray = new double[jsonArray.Count];
			for (int index = 0; index < jsonArray.Count; index++) {
				doubleArray[index] = (double) jsonArray[index];
			}
			return doubleArray;
		}
		
		public static string ReadNullableStringFromJsonObject(JsonObject obj, string key) {
			if (obj.ContainsKey(key)) {
				return (string) obj[key];	
			}
			return null;
		}
		
		/// <summary>
		/// Parses the value's JSON text: a number stored by AddIntToJsonObject, such as 5, prints
		/// as "5" and reads back as 5, while text that does not parse as an int, such as a quoted
		/// string, leaves res at 0. The key must exist.
		/// </summary>
		public static int ReadIntFromJsonObject(JsonObject obj, string key) {
			int res = 0;
			int.TryParse(obj[key].ToString(), out res);
			return res;
		}
				
	}

	/// <summary>
	/// A cached promo entry whose sort order comes from priority alone.
	/// </summary>
	public class PromoResult : IComparable<PromoResult> {

		public string id { get; internal set; }
		public int priority { get; internal set; }
		public string clickUrl { get; internal set; }
		public string gridButton { get; internal set; }
		public string portrait { get; internal set; }
		public string landscape { get; internal set; }
		public string marketId { get; internal set; }
		
		internal System.DateTime _retrievedTime;
		
		/// <summary>
		/// Not written by GetAsJson, so a promo loaded through FromJsonValue starts with both flags
		/// false.
		/// </summary>
		internal bool _sentViewLog = false;
		internal bool _sentClickLog = false;
		
		public void ResetLoggingFlags() {
			_sentViewLog = false;
			_sentClickLog = false;
		}
		
		public JsonValue portraitButtonData { get; internal set; }
		public JsonValue landscapeButtonData { get; internal set; }
		
		public byte[] gridImageBytes { get; internal set; }
		public byte[] landscapeImageBytes { get; internal set; }
		public byte[] portraitImageBytes { get; internal set; }
		
		/// <summary>
		/// The portrait check tests portraitImageBytes, like the landscape check.
		/// </summary>
		internal bool IsValidToShow(bool needsLandscapeImage, bool needsPortraitImage) {
			// A grid image is always required; the landscape and portrait images are required only
			// when the caller asks for them.
			bool gridImageExists = this.gridImageBytes != null;
			
			bool landscapeImageExistenceRequirementSatisfied = true;
			
			bool portraitImageExistenceRequirementSatisfied = true;
			
			if (needsLandscapeImage) {
				landscapeImageExistenceRequirementSatisfied = this.landscapeImageBytes != null;	
			}
			
			if (needsPortraitImage) {
				portraitImageExistenceRequirementSatisfied = this.portraitImageBytes != null;	
			}
			
			return gridImageExists && landscapeImageExistenceRequirementSatisfied && portraitImageExistenceRequirementSatisfied;
		}
		
		/// <summary>
		/// The image bytes are not written, so a promo rebuilt from this JSON fails IsValidToShow
		/// until its grid image bytes are set again.
		/// </summary>
		internal JsonObject GetAsJson() {
			JsonObject resultObject = new JsonObject();
			
			JsonHelpers.AddNullableStringToJsonObject(resultObject, "id", this.id);
			JsonHelpers.AddIntToJsonObject(resultObject, "priority", this.priority);
			
			JsonHelpers.AddNullableStringToJsonObject(resultObject, "clickUrl", this.clickUrl);
			JsonHelpers.AddNullableStringToJsonObject(resultObject, "gridButton", this.gridButton);
			
			JsonHelpers.AddNullableStringToJsonObject(resultObject, "portrait", this.portrait);
			JsonHelpers.AddNullableStringToJsonObject(resultObject, "landscape", this.landscape);
			
			JsonHelpers.AddNullableStringToJsonObject(resultObject, "marketId", this.marketId);
			
			// Added even when null, unlike the strings above, because FromJsonValue reads these
			// two keys with ReadJsonValue and no presence check.
			resultObject.Add("portraitButtonHtml", this.portraitButtonData);
			resultObject.Add("landscapeButtonHtml", this.landscapeButtonData);
			
			// Stored as local-time ticks and read back in FromJsonValue as local time.
			JsonHelpers.AddNullableStringToJsonObject(resultObject, "_retrievedTime", this._retrievedTime.ToLocalTime().Ticks.ToString());
			
			return resultObject;
		}
		
		/// <summary>
		/// String fields come back null when their key is absent, priority becomes 0 if it does not
		/// parse, and a missing time leaves _retrievedTime at its default.
		/// </summary>
		internal static PromoResult FromJsonValue(JsonObject cacheItem) {
			PromoResult objectToReturn = new PromoResult();
			
			objectToReturn.id = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "id");
			objectToReturn.priority = JsonHelpers.ReadIntFromJsonObject(cacheItem, "priority");
			objectToReturn.clickUrl = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "clickUrl");
			objectToReturn.gridButton = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "gridButton");
			objectToReturn.portrait = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "portrait");
			objectToReturn.landscape = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "landscape");
			objectToReturn.marketId = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "marketId");

			objectToReturn.portraitButtonData = JsonHelpers.ReadJsonValue(cacheItem, "portraitButtonHtml");
			objectToReturn.landscapeButtonData = JsonHelpers.ReadJsonValue(cacheItem, "landscapeButtonHtml");
			
			string ticksStr = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "_retrievedTime");
			if (ticksStr != null) {
				objectToReturn._retrievedTime = new DateTime(long.Parse(ticksStr), DateTimeKind.Local);
			}
			
			return objectToReturn;
		}
		
		/// <summary>
		/// Priority only, so a lower priority sorts first and equal priorities count as equal
		/// whatever their ids; other must not be null.
		/// </summary>
		public int CompareTo(PromoResult other) {
			return this.priority.CompareTo(other.priority);
		}
	}

	/// <summary>
	/// A cached popup with a date window and an impression cap. Its show count and next-show time
	/// are saved with it, and the gap between shows is worked out again each time it is loaded.
	/// </summary>
	public class PopupResult
	{
		public long id { get; internal set; }
		public int priority { get; internal set; }
		public string clickUrl { get; internal set; }
		public string imageKey { get; internal set; }
		public string marketId { get; internal set; }
		public int impressionCap { get; internal set; }
		
		public System.DateTime startDate { get; internal set; }
		public System.DateTime endDate { get; internal set; }
		
		// due to the fact that these times are dealt with in local terms only
		// we set default showtime to be now, meaning first time we use a popup it is guaranteed to be shown
		// this fits in with our use of this system, where preload is (allowed to be) made by a later SDK
		// version than show.
		
		// it does not work the other way around
		private System.DateTime _timeAtWhichToShowAdAgain = System.DateTime.Now;
		
		/// <summary>
		/// Shows made on this device; it is compared with impressionCap and saved in the JSON.
		/// </summary>
		private int _numImpressionsMadeByUser = 0;

		// interval after which to try to show popup again
		private System.TimeSpan _intervalBetweenPopupShows = System.TimeSpan.FromDays(100000);
		
		public JsonValue yesButtonData { get; internal set; }
		public JsonValue noButtonData { get; internal set; }
		public JsonValue titleTextData { get; internal set; }
		public JsonValue subtitleTextData { get; internal set; }
		
		public byte[] imageBytes { get; internal set; }

		/// <summary>
		/// All checks must pass: fewer shows than the cap (so a cap of 0 never passes), a session
		/// count above 1, and the local time within startDate to endDate inclusive.
		/// </summary>
		internal bool IsStillValidForCache()
		{
			// 1. Impression cap check
			var impressionCapNotMet = _numImpressionsMadeByUser < impressionCap;

			// 2.1 Check whether user has made more than one popup session on this instance
			bool isNotFirstSessionForUser = FenleRex._commonCache.SessionCount > 1;
			
			// 2.2 is within time limit
			var now = DateTime.Now;
			// Dates loaded by FromJsonValue are midnight of their day, so any time after midnight
			// on the end day falls outside the window.
			var isWithinDateLimit = (now >= startDate && now <= endDate);
			
			return impressionCapNotMet && IsCurrentDateInRange() && isNotFirstSessionForUser && isWithinDateLimit;
		}
		
		internal bool IsStillValidToShowToUser()
		{
			// On top of the cache checks, the image must be loaded and the next-show time set by
			// MarkWasShownToUser must have passed.
			bool belowRateThreshold = _timeAtWhichToShowAdAgain <= System.DateTime.Now;
			return this.imageBytes != null && IsStillValidForCache() && belowRateThreshold;
		}
	
		internal void MarkWasShownToUser()
		{
            this._numImpressionsMadeByUser++;
			// With a cap of 2 over a 30-day window, the interval is 10 days, so the next show is
			// allowed 10 days after this one.
			this._timeAtWhichToShowAdAgain = System.DateTime.Now.Add(_intervalBetweenPopupShows);
			
			// fire and forget here
			DalmelorPopupLib.SavePopupCacheAsync(this);
		}

		private bool IsCurrentDateInRange()
		{
			var now = System.DateTime.Now;
			return now >= startDate && now <= endDate;
		}
	
		/// <summary>
		/// Dates are stored without their time of day, and id as a decimal string. The interval is
		/// not stored; FromJsonValue computes it again.
		/// </summary>
		internal JsonObject GetAsJson() {
			string dateStartString = this.startDate.ToString("yyyy-MM-dd");
			string dateEndString = this.endDate.ToString("yyyy-MM-dd");
			// Stored as local-time ticks, like the promo time, and read back as local time.
			string timeAtNextShowString = this._timeAtWhichToShowAdAgain.ToLocalTime().Ticks.ToString();
			JsonObject toReturn = new JsonObject();
			
			JsonHelpers.AddNullableStringToJsonObject(toReturn, "id", this.id.ToString() ?? "");
			JsonHelpers.AddIntToJsonObject(toReturn, "priority", this.priority);
			
			JsonHelpers.AddNullableStringToJsonObject(toReturn, "clickUrl", this.clickUrl);
			JsonHelpers.AddNullableStringToJsonObject(toReturn, "imageKey", this.imageKey);
			JsonHelpers.AddNullableStringToJsonObject(toReturn, "marketId", this.marketId);
			
			JsonHelpers.AddNullableStringToJsonObject(toReturn, "dateStart", dateStartString);
			JsonHelpers.AddNullableStringToJsonObject(toReturn, "dateEnd", dateEndString);
			
			toReturn.Add("yesButtonData", this.yesButtonData);
			toReturn.Add("noButtonData", this.noButtonData);
			toReturn.Add("titleTextData", this.titleTextData);
			toReturn.Add("subtitleTextData", this.subtitleTextData);
			
			JsonHelpers.AddIntToJsonObject(toReturn, "impressionCap", this.impressionCap);
			JsonHelpers.AddIntToJsonObject(toReturn, "_numImpressionsMadeByUser", this._numImpressionsMadeByUser);
			
			JsonHelpers.AddNullableStringToJsonObject(toReturn, "_timeAtWhichToShowAdAgain", timeAtNextShowString);
			
			return toReturn;
		}
		
		/// <summary>
		/// Unlike the promo version, this throws if id, dateStart or dateEnd is missing or does not
		/// parse.
		/// </summary>
		internal static PopupResult FromJsonValue(JsonObject cacheItem) {
			PopupResult objectToReturn = new PopupResult();
			
			objectToReturn.id = Int64.Parse(JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "id"));
			objectToReturn.priority = JsonHelpers.ReadIntFromJsonObject(cacheItem, "priority");
			objectToReturn.clickUrl = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "clickUrl");
			objectToReturn.imageKey = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "imageKey");
			objectToReturn.marketId = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "marketId");
			
			objectToReturn.impressionCap = JsonHelpers.ReadIntFromJsonObject(cacheItem, "impressionCap");
			
			objectToReturn.startDate = DateTime.Parse(JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "dateStart"));
			objectToReturn.endDate = DateTime.Parse(JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "dateEnd"));
			
			objectToReturn.yesButtonData = JsonHelpers.ReadJsonValue(cacheItem, "yesButtonData");
			objectToReturn.noButtonData = JsonHelpers.ReadJsonValue(cacheItem, "noButtonData");
			objectToReturn.titleTextData = JsonHelpers.ReadJsonValue(cacheItem, "titleTextData");
			objectToReturn.subtitleTextData = JsonHelpers.ReadJsonValue(cacheItem, "subtitleTextData");
			
			objectToReturn._numImpressionsMadeByUser = JsonHelpers.ReadIntFromJsonObject(cacheItem, "_numImpressionsMadeByUser");
			
			string ticksStr = JsonHelpers.ReadNullableStringFromJsonObject(cacheItem, "_timeAtWhichToShowAdAgain");
			if (ticksStr != null) {
				objectToReturn._timeAtWhichToShowAdAgain = new System.DateTime(long.Parse(ticksStr), DateTimeKind.Local);
			}
			
			// Must run after impressionCap and both dates are set, since the interval is derived
			// from them.
			objectToReturn.computeTimeToShowInterval();
			
			return objectToReturn;
		}

		/// <summary>
		/// Splits the date window into impressionCap + 1 equal gaps. A cap of 2 over 30 days gives
		/// 2,592,000 seconds / 3 = 864,000 seconds, or 10 days between shows.
		/// </summary>
		private void computeTimeToShowInterval()
		{
			// impressionCap is inclusive, i.e for impressionCap = 2, we want to show at 0, 1 and 2 seconds to user
			// i.e: divide the datetimeinterval by 3
			float divisor = (impressionCap + 1);
			// Reached for a cap of -1 or lower, and also for int.MaxValue in an unchecked context,
			// where + 1 wraps to a negative int before the float conversion.
			if (divisor <= 0)
			{
				// failsafe, means never to be shown
				_intervalBetweenPopupShows = System.TimeSpan.FromDays(100000);
				return;
			}
			
			try {
				double totalIntervalSeconds = (this.endDate.Subtract(this.startDate)).TotalSeconds;
				// An end before the start is replaced by 100,000,000 seconds, about 1,157 days, so
				// the interval stays positive.
				if (totalIntervalSeconds < 0)
				{
					totalIntervalSeconds = 100000000;	
				}
			
				double interval = totalIntervalSeconds / divisor;
			

				_intervalBetweenPopupShows = System.TimeSpan.FromSeconds(interval);
			}
			catch (Exception e) {
				// Outside debug mode the error is swallowed and the interval keeps the value it
				// had before the call.
				if (FenleRex.IsDebugModeEnabled) {
					throw new DalmelorException("computeTimeToShowInterval fail: " + e.ToString());
				}
			}			
		}
	}
}
