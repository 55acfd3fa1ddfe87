// Stand-in for MiniJSON (MiniJSON.Json.Serialize/Deserialize). Objects come back as
// Dictionary<string, object>, arrays as List<object>, whole numbers as long, other numbers as
// double, as its callers read them. Parsing and writing are handed to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Returns null for text that is not JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                    return ToObject(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dict[p.Name] = ToObject(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                        return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static string Serialize(object obj)
        {
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(writer, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        private static void Write(Utf8JsonWriter w, object value)
        {
            if (value == null) { w.WriteNullValue(); return; }
            if (value is string) { w.WriteStringValue((string)value); return; }
            if (value is bool) { w.WriteBooleanValue((bool)value); return; }
            if (value is char) { w.WriteStringValue(value.ToString()); return; }
            if (value is IDictionary)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    w.WritePropertyName(entry.Key.ToString());
                    Write(w, entry.Value);
                }
                w.WriteEndObject();
                return;
            }
            // Any non-dictionary IEnumerable becomes an array here. MiniJSON writes only an IList
            // as an array and writes other values as their ToString() string.
            if (value is IEnumerable)
            {
                w.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                    Write(w, item);
                w.WriteEndArray();
                return;
            }
            if (value is float || value is double || value is decimal)
            {
                // Here a float is widened to double, so 0.1f is written as 0.10000000149011612,
                // where MiniJSON writes 0.1.
                w.WriteRawValue(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
                return;
            }
            // Enums are written as numbers here, while MiniJSON writes an enum's name as a string.
            if (value is Enum) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            if (value is IConvertible)
            {
                w.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }
            w.WriteStringValue(value.ToString());
        }
    }
}
