/*
 * Stands in for Xamarin's System.Json (JsonValue, JsonObject, JsonArray), which is not served for
 * net10.0. A mutable JSON tree; parsing and writing are handed on to System.Text.Json. ToString
 * gives compact JSON: strings quoted, numbers as bare digits, object keys in ordinal order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace System.Json
{
    internal enum JsonType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
    }

    public abstract partial class JsonValue
    {
        /// <summary>
        /// Internal in this stub. In System.Json the JsonType enum and this property are public, so
        /// code there can switch on a value's kind.
        /// </summary>
        internal abstract JsonType JsonType { get; }

        public static JsonValue Parse(string jsonString)
        {
            if (jsonString == null)
                throw new ArgumentNullException(nameof(jsonString));
            using (JsonDocument document = JsonDocument.Parse(jsonString))
            {
                return FromElement(document.RootElement);
            }
        }

        static JsonValue FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                        obj[property.Name] = FromElement(property.Value);
                    return obj;
                case JsonValueKind.Array:
                    JsonArray array = new JsonArray();
                    foreach (JsonElement item in element.EnumerateArray())
                        array.Add(FromElement(item));
                    return array;
                case JsonValueKind.String:
                    return new JsonPrimitive(element.GetString());
                case JsonValueKind.Number:
                    return JsonPrimitive.Number(element.GetRawText());
                case JsonValueKind.True:
                    return new JsonPrimitive(true);
                case JsonValueKind.False:
                    return new JsonPrimitive(false);
                default:
                    return null;
            }
        }

        public override string ToString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    Write(writer);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        internal abstract void Write(Utf8JsonWriter writer);

        internal static void Write(Utf8JsonWriter writer, JsonValue value)
        {
            if (value == null)
                writer.WriteNullValue();
            else
                value.Write(writer);
        }

        public static implicit operator JsonValue(string value)
        {
            return value == null ? null : new JsonPrimitive(value);
        }

        public static implicit operator JsonValue(int value)
        {
            return JsonPrimitive.Number(value.ToString(CultureInfo.InvariantCulture));
        }

        public static implicit operator JsonValue(float value)
        {
            return JsonPrimitive.Number(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Only a JSON string converts; a number, boolean, object or array throws.
        /// </summary>
        public static explicit operator string(JsonValue value)
        {
            if (value == null)
                return null;
            JsonPrimitive primitive = Primitive(value);
            if (primitive.JsonType != JsonType.String)
                throw new InvalidCastException("A JSON " + primitive.JsonType + " is not a string.");
            return (string)primitive.Value;
        }

        public static explicit operator double(JsonValue value)
        {
            return Convert.ToDouble(Primitive(value).Value, CultureInfo.InvariantCulture);
        }

        static JsonPrimitive Primitive(JsonValue value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            JsonPrimitive primitive = value as JsonPrimitive;
            if (primitive == null)
                throw new InvalidCastException("A JSON " + value.JsonType + " is not a primitive value.");
            return primitive;
        }
    }

    public partial class JsonPrimitive : JsonValue
    {
        readonly JsonType type;

        /// <summary>
        /// string for strings and numbers (a number keeps its JSON text), bool for booleans.
        /// </summary>
        internal readonly object Value;

        internal JsonPrimitive(string value)
        {
            type = JsonType.String;
            Value = value;
        }

        internal JsonPrimitive(bool value)
        {
            type = JsonType.Boolean;
            Value = value;
        }

        JsonPrimitive(JsonType type, object value)
        {
            this.type = type;
            Value = value;
        }

        internal static JsonPrimitive Number(string jsonText)
        {
            return new JsonPrimitive(JsonType.Number, jsonText);
        }

        internal override JsonType JsonType
        {
            get { return type; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            switch (type)
            {
                case JsonType.String:
                    writer.WriteStringValue((string)Value);
                    break;
                case JsonType.Boolean:
                    writer.WriteBooleanValue((bool)Value);
                    break;
                default:
                    writer.WriteRawValue((string)Value, true);
                    break;
            }
        }
    }

    public partial class JsonObject : JsonValue
    {
        readonly SortedDictionary<string, JsonValue> map = new SortedDictionary<string, JsonValue>(StringComparer.Ordinal);

        internal override JsonType JsonType
        {
            get { return JsonType.Object; }
        }

        /// <summary>
        /// Setting replaces an existing key; reading a missing key throws KeyNotFoundException.
        /// </summary>
        public JsonValue this[string key]
        {
            get { return map[key]; }
            set { map[key] = value; }
        }

        /// <summary>
        /// Throws ArgumentException when the key is already present.
        /// </summary>
        public void Add(string key, JsonValue value)
        {
            map.Add(key, value);
        }

        public void Add(KeyValuePair<string, JsonValue> pair)
        {
            map.Add(pair.Key, pair.Value);
        }

        public bool ContainsKey(string key)
        {
            return map.ContainsKey(key);
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<string, JsonValue> pair in map)
            {
                writer.WritePropertyName(pair.Key);
                Write(writer, pair.Value);
            }
            writer.WriteEndObject();
        }
    }

    public partial class JsonArray : JsonValue, IEnumerable<JsonValue>
    {
        readonly List<JsonValue> list = new List<JsonValue>();

        internal override JsonType JsonType
        {
            get { return JsonType.Array; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public JsonValue this[int index]
        {
            get { return list[index]; }
        }

        public void Add(JsonValue item)
        {
            list.Add(item);
        }

        public IEnumerator<JsonValue> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (JsonValue item in list)
                Write(writer, item);
            writer.WriteEndArray();
        }
    }
}
