/*
 * Static helpers over System.Json for building JSON objects and reading typed values back out of
 * them. The read methods cast a value straight to the requested JSON type or to double, so a value
 * of another type makes the cast throw. The one exception is the nullable string read, which
 * returns null for a missing key.
 */
using System.Json;

namespace Draronor
{
	public class DraronorJsonHelpers
	{
		#region Parsing helpers

		public static JsonObject ParseToObject(string jsonString)
		{
			// The cast fails unless the root of the parsed text is a JSON object.
			return (JsonObject)JsonValue.Parse(jsonString);
		}

		public static void AddNullableStringToJsonObject(JsonObject obj, string key, string value)
		{
			// A null value leaves the key out entirely, so ReadNullableStringFromJsonObject later
			// yields null for it.
			if (value != null)
				obj[key] = value;
		}

		public static void AddIntToJsonObject(JsonObject obj, string key, int value)
		{
			obj.Add(new System.Collections.Generic.KeyValuePair<string, JsonValue>(key, value));
		}

		public static void AddFloatToJsonObject(JsonObject obj, string key, float value)
		{
			obj.Add(new System.Collections.Generic.KeyValuePair<string, JsonValue>(key, value));
		}

		public static JsonValue ReadJsonValue(JsonObject obj, string key)
		{
			return obj[key];
		}

		public static void AddStringToArray(JsonArray jsonArray, string val)
		{
			jsonArray.Add(val);
		}

		public static JsonObject ReadObjectFromValue(JsonValue val)
		{
			return (JsonObject)val;
		}

		public static JsonObject ReadObjectFromJson(JsonObject val, string key)
		{
			return (JsonObject)val[key];
		}

		public static JsonArray ReadArray(JsonObject value, string key)
		{
			return (JsonArray)value[key];
		}

		public static double[] ConvertJsonArrayToDoubleArray(JsonObject obj, string arrayKey)
		{
			JsonArray arr = ReadArray(obj, arrayKey);
			double[] ret = new double[arr.Count];

			for (int i = 0; i < arr.Count; i++)
			{
				// Each element is converted to double one by one; the array must hold numbers
				// only.
				ret[i] = (double)arr[i];
			}

			return ret;
		}

		/// <summary>
		/// Unlike ReadJsonValue, a missing key yields null here instead of an indexer lookup on an
		/// absent key.
		/// </summary>
		public static string ReadNullableStringFromJsonObject(JsonObject obj, string key)
		{
			if (obj.ContainsKey(key))
				return (string)obj[key];
			return null;
		}

		public static int ReadIntFromJsonObject(JsonObject obj, string key)
		{
			int ret = 0;
			// The value's JSON text is parsed, not the value itself. A number 5 gives "5" and so
			// 5, but a JSON string "5" keeps its quotes, and 5.5 is not an integer; both leave ret
			// at 0.
			int.TryParse(obj[key].ToString(), out ret);
			return ret;
		}

		#endregion
	}
}
