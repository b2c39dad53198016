// Stand-in for the SimpleJSON library (JSON.Parse, JSONNode, JSONClass, JSONArray, JSONData): real parsing (handed
// on to System.Text.Json) and writing. Every value is kept as its text and written as a JSON string, so a record
// saved with it reads back exactly. A missing key or index reads as an empty node (Value "", AsInt 0) that becomes
// a real entry of its parent once something is added or assigned through it, as the library does.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int index] { get { return new JSONLazyCreator(this, null); } set { } }
		public virtual JSONNode this[string key] { get { return new JSONLazyCreator(this, key); } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual void Add(string key, JSONNode item) { }
		public void Add(JSONNode item) { Add(null, item); }

		public int AsInt { get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; } }
		public float AsFloat { get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; } }
		public bool AsBool { get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); } }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return (object)d == null ? null : d.Value; }

		public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
		internal virtual void Write(StringBuilder sb) { sb.Append(Quote(Value)); }

		static readonly JsonSerializerOptions writeOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		internal static string Quote(string s) { return JsonSerializer.Serialize(s, writeOptions); }
	}

	public class JSONData : JSONNode
	{
		string value;
		public JSONData(string value) { this.value = value; }
		public override string Value { get { return value; } set { this.value = value; } }
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> list = new List<JSONNode>();
		public override JSONNode this[int index]
		{
			get { return index < 0 || index >= list.Count ? new JSONLazyCreator(this, null) : list[index]; }
			set { if (index < 0 || index >= list.Count) list.Add(value); else list[index] = value; }
		}
		public override int Count { get { return list.Count; } }
		public override void Add(string key, JSONNode item) { list.Add(item); }
		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); list[i].Write(sb); }
			sb.Append(']');
		}
	}

	public class JSONClass : JSONNode
	{
		readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();
		public override JSONNode this[string key]
		{
			get { JSONNode n; return dict.TryGetValue(key, out n) ? n : new JSONLazyCreator(this, key); }
			set { dict[key] = value; }
		}
		public override int Count { get { return dict.Count; } }
		public override void Add(string key, JSONNode item) { dict[key ?? System.Guid.NewGuid().ToString()] = item; }
		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			bool first = true;
			foreach (var kv in dict)
			{
				if (!first) sb.Append(',');
				first = false;
				sb.Append(Quote(kv.Key)).Append(':');
				kv.Value.Write(sb);
			}
			sb.Append('}');
		}
	}

	// A read of a missing entry: empty until written through, then it puts a real node into its parent.
	class JSONLazyCreator : JSONNode
	{
		readonly JSONNode parent;
		readonly string key;
		public JSONLazyCreator(JSONNode parent, string key) { this.parent = parent; this.key = key; }
		void Set(JSONNode node) { parent.Add(key, node); }
		public override JSONNode this[int index] { set { var a = new JSONArray(); a.Add(value); Set(a); } }
		public override JSONNode this[string k] { set { var c = new JSONClass(); c.Add(k, value); Set(c); } }
		public override void Add(string k, JSONNode item)
		{
			JSONNode n = k == null ? (JSONNode)new JSONArray() : new JSONClass();
			n.Add(k, item);
			Set(n);
		}
	}

	public static class JSON
	{
		static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		public static JSONNode Parse(string text)
		{
			using (var doc = JsonDocument.Parse(text, options)) return From(doc.RootElement);
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var c = new JSONClass();
					foreach (var p in e.EnumerateObject()) c.Add(p.Name, From(p.Value));
					return c;
				case JsonValueKind.Array:
					var a = new JSONArray();
					foreach (var v in e.EnumerateArray()) a.Add(From(v));
					return a;
				case JsonValueKind.String:
					return new JSONData(e.GetString());
				default: // numbers, true, false, null: their text as written
					return new JSONData(e.GetRawText());
			}
		}
	}
}
