// Stand-in for the JSON add-on (MiniJSON), not a rebuild: Deserialize hands the parsing on to
// System.Text.Json and gives the plain types that the game's scripts read.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSONOriginal
{
    public static class Json
    {
        /// <summary>Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
        public static object Deserialize(string json)
        {
            using (var document = JsonDocument.Parse(json)) return Convert(document.RootElement);
        }

        static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array: return element.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.Number: return element.TryGetInt64(out long whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
