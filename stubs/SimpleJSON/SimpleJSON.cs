// Stand-in for SimpleJSON: parses and prints JSON; a missing key reads as a node equal to null that can be assigned into.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		static readonly CultureInfo IC = CultureInfo.InvariantCulture;

		public virtual JSONNode this[string key] { get { return new JSONLazyCreator(null, null); } set { } }
		public virtual JSONNode this[int i] { get { return new JSONLazyCreator(null, null); } set { } }
		/// <summary>
		/// Setting Value on a missing key adds it here through SetLeaf; SimpleJSON's base setter
		/// does nothing, so the key stays missing there.
		/// </summary>
		public virtual string Value { get { return ""; } set { SetLeaf(value, 0); } }
		public virtual int Count { get { return 0; } }
		public virtual void Add(string key, JSONNode item) { }
		public void Add(JSONNode item) { Add(null, item); }
		public virtual JSONNode Remove(string key) { return null; }
		public virtual JSONNode Remove(int i) { return null; }
		public virtual JSONNode Remove(JSONNode node) { return node; }
		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
		public virtual IEnumerator GetEnumerator() { return Childs.GetEnumerator(); }
		// kind: 0 string, 1 number, 2 bool
		internal virtual void SetLeaf(string v, int kind) { }
		internal virtual void Write(StringBuilder sb) { sb.Append("null"); }
		// a bare JSONNode prints "JSONNode", as in SimpleJSON (M_PetMain tests it)
		public override string ToString() { if (GetType() == typeof(JSONNode)) return "JSONNode"; var sb = new StringBuilder(); Write(sb); return sb.ToString(); }

		public virtual int AsInt
		{
			// A non-integer text such as "2.7" gives 2 here through AsDouble; SimpleJSON's AsInt
			// gives 0 when int parsing fails.
			get { int i; if (int.TryParse(Value, NumberStyles.Integer, IC, out i)) return i; return (int)AsDouble; }
			set { SetLeaf(value.ToString(IC), 1); }
		}
		public virtual float AsFloat { get { return (float)AsDouble; } }
		public virtual double AsDouble { get { double d; return double.TryParse(Value, NumberStyles.Float, IC, out d) ? d : 0; } }
		public virtual bool AsBool
		{
			// Numeric text counts as false only when it is zero, and "null" counts as false.
			// SimpleJSON returns true for any non-empty text that is not a bool, "0" and "null"
			// included.
			get { bool b; double d; var v = Value; if (bool.TryParse(v, out b)) return b; if (double.TryParse(v, NumberStyles.Float, IC, out d)) return d != 0; return v != "" && v != "null"; }
		}
		public virtual JSONArray AsArray { get { return this as JSONArray; } }
		public virtual JSONClass AsObject { get { return this as JSONClass; } }

		public static implicit operator JSONNode(string s) { return new JSONData(s ?? "", 0); }
		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

		static bool IsNull(object o) { return o == null || o is JSONLazyCreator; }
		public static bool operator ==(JSONNode a, object b)
		{
			// A JSONData equals a string or another JSONData with the same text here. SimpleJSON
			// compares such nodes by reference, so node == "x" is false there unless both are the
			// same object.
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			if (a is JSONData && (b is string || b is JSONData)) return a.Value == (b is string ? (string)b : ((JSONData)b).Value);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		internal static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default: if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c); break;
				}
			}
			sb.Append('"');
		}

		public static JSONNode Parse(string text)
		{
			if (text == null || text.Trim() == "") return null;
			int p = 0;
			var n = ParseValue(text, ref p);
			Skip(text, ref p);
			if (p < text.Length) throw new FormatException("JSON: unexpected '" + text[p] + "' at " + p);
			return n;
		}

		static void Skip(string s, ref int p) { while (p < s.Length && char.IsWhiteSpace(s[p])) p++; }

		static JSONNode ParseValue(string s, ref int p)
		{
			Skip(s, ref p);
			if (p >= s.Length) throw new FormatException("JSON: unexpected end");
			char c = s[p];
			if (c == '{')
			{
				var o = new JSONClass(); p++; Skip(s, ref p);
				if (p < s.Length && s[p] == '}') { p++; return o; }
				while (true)
				{
					Skip(s, ref p);
					// Keys must be quoted here; SimpleJSON's tokenizer also accepts unquoted keys.
					if (p >= s.Length || s[p] != '"') throw new FormatException("JSON: key expected at " + p);
					string k = ParseString(s, ref p);
					Skip(s, ref p);
					if (p >= s.Length || s[p] != ':') throw new FormatException("JSON: ':' expected at " + p);
					p++;
					o.Add(k, ParseValue(s, ref p));
					if (End(s, ref p, '}')) return o;
				}
			}
			if (c == '[')
			{
				var a = new JSONArray(); p++; Skip(s, ref p);
				if (p < s.Length && s[p] == ']') { p++; return a; }
				while (true)
				{
					a.Add(ParseValue(s, ref p));
					if (End(s, ref p, ']')) return a;
				}
			}
			if (c == '"') return new JSONData(ParseString(s, ref p), 0);
			int st = p;
			while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '-' || s[p] == '+' || s[p] == '.')) p++;
			string t = s.Substring(st, p - st);
			double d;
			if (t == "true" || t == "false") return new JSONData(t, 2);
			if (t == "null") return new JSONData("null", 0); // as SimpleJSON: reads as the string "null" (MainCore.json_is_null)
			if (t != "" && double.TryParse(t, NumberStyles.Float, IC, out d)) return new JSONData(t, 1);
			throw new FormatException("JSON: bad token at " + st);
		}

		static bool End(string s, ref int p, char close)
		{
			Skip(s, ref p);
			if (p < s.Length && s[p] == ',') { p++; return false; }
			if (p < s.Length && s[p] == close) { p++; return true; }
			throw new FormatException("JSON: ',' or '" + close + "' expected at " + p);
		}

		static string ParseString(string s, ref int p)
		{
			var sb = new StringBuilder();
			p++;
			while (p < s.Length && s[p] != '"')
			{
				char c = s[p++];
				if (c != '\\') { sb.Append(c); continue; }
				if (p >= s.Length) break;
				c = s[p++];
				switch (c)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u': sb.Append((char)int.Parse(s.Substring(p, 4), NumberStyles.HexNumber)); p += 4; break;
					default: sb.Append(c); break;
				}
			}
			if (p >= s.Length) throw new FormatException("JSON: unterminated string");
			p++;
			return sb.ToString();
		}
	}

	public class JSONData : JSONNode
	{
		string v;
		int kind;
		internal JSONData(string value, int k) { v = value; kind = k; }
		public override string Value { get { return v; } set { v = value ?? ""; kind = 0; } }
		internal override void SetLeaf(string value, int k) { v = value; kind = k; }
		internal override void Write(StringBuilder sb) { if (kind == 0) Quote(sb, v); else sb.Append(v); }
	}

	public class JSONArray : JSONNode
	{
		List<JSONNode> list = new List<JSONNode>();
		public override JSONNode this[int i]
		{
			get { return i >= 0 && i < list.Count ? list[i] : new JSONLazyCreator(this, null); }
			set { if (i >= 0 && i < list.Count) list[i] = value; else list.Add(value); }
		}
		public override int Count { get { return list.Count; } }
		public override void Add(string key, JSONNode item) { list.Add(item); }
		public void Insert(int i, JSONNode item) { list.Insert(i, item); }
		public override JSONNode Remove(int i) { if (i < 0 || i >= list.Count) return null; var n = list[i]; list.RemoveAt(i); return n; }
		public override JSONNode Remove(JSONNode node) { list.Remove(node); return node; }
		public override IEnumerable<JSONNode> Childs { get { return list.ToArray(); } }
		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); list[i].Write(sb); }
			sb.Append(']');
		}
	}

	public class JSONClass : JSONNode
	{
		Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();
		public override JSONNode this[string key]
		{
			get { JSONNode n; return key != null && dict.TryGetValue(key, out n) ? n : new JSONLazyCreator(this, key); }
			set { dict[key] = value; }
		}
		public override JSONNode this[int i]
		{
			// An index out of range gives a node equal to null here; SimpleJSON returns null
			// itself, so reading a member of it throws there.
			get { return i >= 0 && i < dict.Count ? new List<JSONNode>(dict.Values)[i] : new JSONLazyCreator(null, null); }
			set { if (i >= 0 && i < dict.Count) dict[new List<string>(dict.Keys)[i]] = value; }
		}
		public override int Count { get { return dict.Count; } }
		/// <summary>
		/// Only a null key gets a generated key here; SimpleJSON also gives an empty key a
		/// generated one.
		/// </summary>
		public override void Add(string key, JSONNode item) { dict[key ?? Guid.NewGuid().ToString()] = item; }
		public override JSONNode Remove(string key) { JSONNode n; if (!dict.TryGetValue(key, out n)) return null; dict.Remove(key); return n; }
		public override JSONNode Remove(int i) { if (i < 0 || i >= dict.Count) return null; return Remove(new List<string>(dict.Keys)[i]); }
		public override JSONNode Remove(JSONNode node)
		{
			foreach (var kv in dict) if (ReferenceEquals(kv.Value, node)) { dict.Remove(kv.Key); break; }
			return node;
		}
		public override IEnumerable<JSONNode> Childs { get { return new List<JSONNode>(dict.Values); } }
		public override IEnumerator GetEnumerator() { return new List<KeyValuePair<string, JSONNode>>(dict).GetEnumerator(); }
		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			bool first = true;
			foreach (var kv in dict)
			{
				if (!first) sb.Append(',');
				first = false;
				Quote(sb, kv.Key);
				sb.Append(':');
				kv.Value.Write(sb);
			}
			sb.Append('}');
		}
	}

	// A missing key or index: equals null; assigning into it creates it on the parent.
	class JSONLazyCreator : JSONNode
	{
		JSONNode parent, made;
		string key;
		public JSONLazyCreator(JSONNode parent, string key) { this.parent = parent; this.key = key; }
		void Set(JSONNode n) { if (!ReferenceEquals(parent, null)) parent.Add(key, n); }
		JSONNode Make<T>() where T : JSONNode, new() { if (ReferenceEquals(made, null)) Set(made = new T()); return made; }
		public override JSONNode this[string k]
		{
			get { return ReferenceEquals(made, null) ? new JSONLazyCreator(this, k) : made[k]; }
			set { Make<JSONClass>()[k] = value; }
		}
		public override JSONNode this[int i]
		{
			get { return ReferenceEquals(made, null) ? new JSONLazyCreator(this, null) : made[i]; }
			set { Make<JSONArray>()[i] = value; }
		}
		public override void Add(string k, JSONNode item) { if (k == null) Make<JSONArray>().Add(item); else Make<JSONClass>().Add(k, item); }
		public override JSONArray AsArray { get { return Make<JSONArray>() as JSONArray; } }
		public override JSONClass AsObject { get { return Make<JSONClass>() as JSONClass; } }
		internal override void SetLeaf(string v, int kind) { Set(new JSONData(v ?? "", kind)); }
		internal override void Write(StringBuilder sb) { }
	}

	public static class JSON
	{
		public static JSONNode Parse(string text) { return JSONNode.Parse(text); }
	}
}
