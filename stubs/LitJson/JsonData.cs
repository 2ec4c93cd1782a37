// Stand-in for the project's LitJson fork: JsonData/JsonMapper with the members the game calls; parsing and writing go to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    public enum JsonType { None, Object, Array, String, Int, Long, Double, Boolean }

    public class JsonData
    {
        JsonType type;
        Dictionary<string, JsonData> obj;
        List<JsonData> arr;
        string str;
        long num;
        double dbl;
        bool flag;

        public JsonData()
        {
        }

        JsonData(JsonType t) { type = t; }

        public static implicit operator JsonData(int data) { return new JsonData(JsonType.Int) { num = data }; }
        public static implicit operator JsonData(double data) { return new JsonData(JsonType.Double) { dbl = data }; }
        public static implicit operator JsonData(string data) { return new JsonData(JsonType.String) { str = data }; }

        // A missing key (or a JSON null) gives null.
        public JsonData this[string prop]
        {
            // A missing key gives null in this stub, where LitJson throws KeyNotFoundException; on
            // a string, number, bool or array LitJson throws InvalidOperationException, and the
            // stub again returns null.
            get
            {
                JsonData v;
                return type == JsonType.Object && obj.TryGetValue(prop, out v) ? v : null;
            }
            // Setting a key on an array or scalar here first turns it into an empty object,
            // discarding its content, where LitJson throws InvalidOperationException.
            set
            {
                if (type != JsonType.Object) SetJsonType(JsonType.Object);
                obj[prop] = value;
            }
        }

        public void SetJsonType(JsonType t)
        {
            type = t;
            obj = t == JsonType.Object ? new Dictionary<string, JsonData>() : null;
            arr = t == JsonType.Array ? new List<JsonData>() : null;
        }

        public int Add(object value)
        {
            if (type != JsonType.Array) SetJsonType(JsonType.Array);
            arr.Add(ToData(value));
            return arr.Count - 1;
        }

        /// <summary>
        /// In this stub a float becomes a double and any other unlisted type becomes its ToString
        /// text, where LitJson throws ArgumentException for values other than bool, int, long,
        /// double, string and JsonData.
        /// </summary>
        static JsonData ToData(object value)
        {
            if (value == null || value is JsonData) return (JsonData)value;
            if (value is int) return (int)value;
            if (value is long) return new JsonData(JsonType.Long) { num = (long)value };
            if (value is float || value is double) return Convert.ToDouble(value);
            if (value is bool) return new JsonData(JsonType.Boolean) { flag = (bool)value };
            return value.ToString();
        }

        public int ValueAsInt()
        {
            if (type != JsonType.Int && type != JsonType.Long) throw new InvalidOperationException("JsonData is not an int: " + type);
            return checked((int)num);
        }

        public double ValueAsDouble()
        {
            if (type == JsonType.Int || type == JsonType.Long) return num;
            if (type != JsonType.Double) throw new InvalidOperationException("JsonData is not a number: " + type);
            return dbl;
        }

        public string ValueAsString()
        {
            if (type != JsonType.String) throw new InvalidOperationException("JsonData is not a string: " + type);
            return str;
        }

        public IList<JsonData> ValueAsArray()
        {
            if (type != JsonType.Array) throw new InvalidOperationException("JsonData is not an array: " + type);
            return arr;
        }

        public string ToJson()
        {
            MemoryStream ms = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Write(w, this);
            }
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Write(Utf8JsonWriter w, JsonData d)
        {
            if (d == null) { w.WriteNullValue(); return; }
            switch (d.type)
            {
                case JsonType.Object:
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, JsonData> kv in d.obj) { w.WritePropertyName(kv.Key); Write(w, kv.Value); }
                    w.WriteEndObject();
                    break;
                case JsonType.Array:
                    w.WriteStartArray();
                    foreach (JsonData e in d.arr) Write(w, e);
                    w.WriteEndArray();
                    break;
                case JsonType.String: if (d.str == null) w.WriteNullValue(); else w.WriteStringValue(d.str); break;
                case JsonType.Int:
                case JsonType.Long: w.WriteNumberValue(d.num); break;
                case JsonType.Double: w.WriteNumberValue(d.dbl); break;
                case JsonType.Boolean: w.WriteBooleanValue(d.flag); break;
                default: w.WriteNullValue(); break;
            }
        }

        internal static JsonData FromElement(JsonElement e)
        {
            JsonData d = new JsonData();
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    d.SetJsonType(JsonType.Object);
                    foreach (JsonProperty p in e.EnumerateObject()) d.obj[p.Name] = FromElement(p.Value);
                    return d;
                case JsonValueKind.Array:
                    d.SetJsonType(JsonType.Array);
                    foreach (JsonElement x in e.EnumerateArray()) d.arr.Add(FromElement(x));
                    return d;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (e.TryGetInt32(out i)) return i;
                    if (e.TryGetInt64(out l)) return new JsonData(JsonType.Long) { num = l };
                    return e.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False: return new JsonData(JsonType.Boolean) { flag = e.GetBoolean() };
                default: return null;
            }
        }
    }

    public class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                return JsonData.FromElement(doc.RootElement);
            }
        }
    }
}
