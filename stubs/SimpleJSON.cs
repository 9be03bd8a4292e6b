// Stand-in for the SimpleJSON package: a parsed node with its count, its children by index or
// name, and its text; the parsing is System.Text.Json's.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) { return new JSONNode(JsonDocument.Parse(json).RootElement); }
    }

    public class JSONNode
    {
        JsonElement? element;
        public JSONNode(JsonElement? element) { this.element = element; }

        JsonValueKind kind { get { return element.HasValue ? element.Value.ValueKind : JsonValueKind.Undefined; } }

        public int Count
        {
            get
            {
                if (kind == JsonValueKind.Array) return element.Value.GetArrayLength();
                int n = 0;
                if (kind == JsonValueKind.Object) foreach (var p in element.Value.EnumerateObject()) n++;
                return n;
            }
        }

        public JSONNode this[int index]
        {
            get { return new JSONNode(kind == JsonValueKind.Array && index < Count ? element.Value[index] : (JsonElement?)null); }
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                return new JSONNode(kind == JsonValueKind.Object && element.Value.TryGetProperty(key, out child) ? child : (JsonElement?)null);
            }
        }

        // A missing value or null reads as null.
        public static explicit operator string(JSONNode node)
        {
            // Only this explicit cast gives text here, whereas SimpleJSON's own conversion from a
            // node to string is implicit.
            if (node.kind == JsonValueKind.String) return node.element.Value.GetString();
            if (node.kind == JsonValueKind.Undefined || node.kind == JsonValueKind.Null) return null;
            return node.element.Value.GetRawText();
        }
    }
}
