// Replacement for the SimpleJSON library's reading side, over System.Text.Json: Parse, string and
// int indexers (an object's i-th value too), Count, and conversion to string (numbers as their
// text). Written here from its callers; not the library's code.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON {
    public class JSONNode {
        private readonly JsonElement m_element;

        internal JSONNode(JsonElement aElement) {
            m_element = aElement;
        }

        public int Count {
            get {
                switch (m_element.ValueKind) {
                    case JsonValueKind.Array: return m_element.GetArrayLength();
                    case JsonValueKind.Object: return m_element.EnumerateObject().Count();
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// A missing key gives null.
        /// </summary>
        public JSONNode this[string aKey] {
            get {
                return m_element.ValueKind == JsonValueKind.Object && m_element.TryGetProperty(aKey, out JsonElement v) ? new JSONNode(v) : null;
            }
        }

        public JSONNode this[int aIndex] {
            get {
                if (aIndex < 0 || aIndex >= Count) {
                    return null;
                }
                return new JSONNode(m_element.ValueKind == JsonValueKind.Array ? m_element[aIndex] : m_element.EnumerateObject().ElementAt(aIndex).Value);
            }
        }

        public string Value {
            get {
                switch (m_element.ValueKind) {
                    case JsonValueKind.String: return m_element.GetString();
                    case JsonValueKind.Null: return null;
                    default: return m_element.GetRawText();
                }
            }
        }

        public static implicit operator string(JSONNode aNode) {
            return aNode?.Value;
        }
    }

    public static class JSON {
        public static JSONNode Parse(string aJson) {
            using (JsonDocument doc = JsonDocument.Parse(aJson)) {
                return new JSONNode(doc.RootElement.Clone());
            }
        }
    }
}
