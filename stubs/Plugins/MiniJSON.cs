// Stands in for the MiniJSON plug-in (and the copy bundled with the VK plug-in), over System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
    /// <summary>
    /// Parsing goes through System.Text.Json: a whole number that fits a long comes back as long,
    /// any other number as double, and malformed text throws.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            using (var doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (var i in e.EnumerateArray()) l.Add(Convert(i));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long n;
                    return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj)
        {
            return obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType());
        }
    }
}

namespace com.playGenesis.VkUnityPlugin.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
        public static string Serialize(object obj) { return global::MiniJSON.Json.Serialize(obj); }
    }
}
