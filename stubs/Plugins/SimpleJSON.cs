// Stand-in for SimpleJSON: a small replacement that hands the parsing to System.Text.Json and keeps
// its own node tree. A missing key gives an empty node (Count 0, (string) null) that becomes a real
// object once something is assigned through it (n["A"]["A00"] = "1" creates "A"); `==` with a string
// compares the text; ToString() writes valid JSON.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }

    public class JSONNode
    {
        private enum Kind { Missing, Object, Array, String, Number, Bool, Null }

        private Kind _kind;
        private string _value;
        private List<string> _keys;
        private Dictionary<string, JSONNode> _children;
        private List<JSONNode> _items;
        // For a missing node: where it gets attached once something is assigned through it.
        private JSONNode _parent;
        private string _parentKey;

        private JSONNode(Kind kind, string value = null)
        {
            _kind = kind;
            _value = value;
            if (kind == Kind.Object) MakeObject();
            if (kind == Kind.Array) _items = new List<JSONNode>();
        }

        private void MakeObject()
        {
            _kind = Kind.Object;
            _keys = new List<string>();
            _children = new Dictionary<string, JSONNode>();
        }

        public static JSONNode Parse(string aJSON)
        {
            // JsonDocument.Parse accepts only strict JSON and throws a JsonException otherwise,
            // for example on unquoted keys such as {a:1}. SimpleJSON's own parser reads such keys
            // as plain tokens.
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
                return From(doc.RootElement);
        }

        private static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONNode o = new JSONNode(Kind.Object);
                    foreach (JsonProperty p in e.EnumerateObject()) o.Set(p.Name, From(p.Value));
                    return o;
                case JsonValueKind.Array:
                    JSONNode a = new JSONNode(Kind.Array);
                    foreach (JsonElement item in e.EnumerateArray()) a._items.Add(From(item));
                    return a;
                case JsonValueKind.String: return new JSONNode(Kind.String, e.GetString());
                case JsonValueKind.Number: return new JSONNode(Kind.Number, e.GetRawText());
                case JsonValueKind.True: return new JSONNode(Kind.Bool, "true");
                case JsonValueKind.False: return new JSONNode(Kind.Bool, "false");
                default: return new JSONNode(Kind.Null);
            }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JSONNode child;
                if (_kind == Kind.Object && _children.TryGetValue(aKey, out child)) return child;
                return new JSONNode(Kind.Missing) { _parent = this, _parentKey = aKey };
            }
            set { Set(aKey, value ?? new JSONNode(Kind.Null)); }
        }

        private void Set(string key, JSONNode value)
        {
            if (_kind == Kind.Missing)
            {
                MakeObject();
                if (!ReferenceEquals(_parent, null)) _parent.Set(_parentKey, this);
            }
            if (_kind != Kind.Object) return;
            if (!_children.ContainsKey(key)) _keys.Add(key);
            _children[key] = value;
        }

        public int Count
        {
            get
            {
                if (_kind == Kind.Object) return _keys.Count;
                if (_kind == Kind.Array) return _items.Count;
                return 0;
            }
        }

        /// <summary>The text of a string, number or bool; null for anything else.</summary>
        public string Value
        {
            // An object or an array gives null here. SimpleJSON's object and array nodes give an
            // empty string, so casting such a node to string yields null in this stub where
            // SimpleJSON yields "".
            get { return _kind == Kind.String || _kind == Kind.Number || _kind == Kind.Bool ? _value : null; }
        }

        public static implicit operator JSONNode(string s)
        {
            return s == null ? new JSONNode(Kind.Null) : new JSONNode(Kind.String, s);
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        private static bool IsNothing(object o)
        {
            JSONNode n = o as JSONNode;
            return o == null || (n is object && (n._kind == Kind.Missing || n._kind == Kind.Null));
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (IsNothing(a) || IsNothing(b)) return IsNothing(a) && IsNothing(b);
            return a.Equals(b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            string s = obj as string;
            if (s != null) return Value != null && Value == s;
            JSONNode n = obj as JSONNode;
            return n is object && Value != null && Value == n.Value;
        }

        public override int GetHashCode()
        {
            return Value != null ? Value.GetHashCode() : base.GetHashCode();
        }

        public override string ToString()
        {
            MemoryStream stream = new MemoryStream();
            JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                Write(writer);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        private void Write(Utf8JsonWriter w)
        {
            switch (_kind)
            {
                case Kind.Object:
                    w.WriteStartObject();
                    foreach (string key in _keys)
                    {
                        w.WritePropertyName(key);
                        _children[key].Write(w);
                    }
                    w.WriteEndObject();
                    break;
                case Kind.Array:
                    w.WriteStartArray();
                    foreach (JSONNode item in _items) item.Write(w);
                    w.WriteEndArray();
                    break;
                case Kind.String: w.WriteStringValue(_value); break;
                case Kind.Number:
                case Kind.Bool: w.WriteRawValue(_value); break;
                default: w.WriteNullValue(); break;
            }
        }
    }
}
