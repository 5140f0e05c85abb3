// Stands in for Boomlagoon.JSON (JSONObject, JSONArray, JSONValue, JSONValueType), the JSON
// library the game's scripts call to read server answers and level data and to write requests.
// Written from those calls: parsing hands on to System.Text.Json; ToString writes JSON text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Number, Object, Array, Boolean, Null }

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		string str;
		double number;
		bool boolean;
		public JSONObject Obj { get; private set; }
		public JSONArray Array { get; private set; }

		public JSONValue(string s) { if (s == null) Type = JSONValueType.Null; else { Type = JSONValueType.String; str = s; } }
		public JSONValue(double n) { Type = JSONValueType.Number; number = n; }
		public JSONValue(bool b) { Type = JSONValueType.Boolean; boolean = b; }
		public JSONValue(JSONObject o) { if (o == null) Type = JSONValueType.Null; else { Type = JSONValueType.Object; Obj = o; } }
		public JSONValue(JSONArray a) { if (a == null) Type = JSONValueType.Null; else { Type = JSONValueType.Array; Array = a; } }
		JSONValue() { Type = JSONValueType.Null; }

		/// <summary>The text of a string; for a number or boolean its JSON text; else null.</summary>
		public string Str
		{
			get { return Type == JSONValueType.String ? str : Type == JSONValueType.Number || Type == JSONValueType.Boolean ? ToString() : null; }
		}

		/// <summary>The number; a string holding a number is read as one; else 0.</summary>
		public double Number
		{
			get
			{
				double d;
				if (Type == JSONValueType.Number) return number;
				return Type == JSONValueType.String && double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
			}
		}

		public bool Boolean { get { return Type == JSONValueType.Boolean ? boolean : Type == JSONValueType.String && str == "true"; } }

		public static implicit operator JSONValue(string s) { return new JSONValue(s); }
		public static implicit operator JSONValue(double n) { return new JSONValue(n); }
		public static implicit operator JSONValue(bool b) { return new JSONValue(b); }
		public static implicit operator JSONValue(JSONObject o) { return new JSONValue(o); }
		public static implicit operator JSONValue(JSONArray a) { return new JSONValue(a); }

		static readonly JsonSerializerOptions quoting = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>The value as JSON text (a string comes quoted).</summary>
		public override string ToString()
		{
			switch (Type)
			{
				case JSONValueType.String: return JsonSerializer.Serialize(str, quoting);
				case JSONValueType.Number: return number.ToString("R", CultureInfo.InvariantCulture);
				case JSONValueType.Boolean: return boolean ? "true" : "false";
				case JSONValueType.Object: return Obj.ToString();
				case JSONValueType.Array: return Array.ToString();
				default: return "null";
			}
		}

		internal static JSONValue From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return new JSONValue(e.GetString());
				case JsonValueKind.Number: return new JSONValue(e.GetDouble());
				case JsonValueKind.True: return new JSONValue(true);
				case JsonValueKind.False: return new JSONValue(false);
				case JsonValueKind.Object:
					JSONObject o = new JSONObject();
					foreach (JsonProperty p in e.EnumerateObject()) o.Add(p.Name, From(p.Value));
					return new JSONValue(o);
				case JsonValueKind.Array:
					JSONArray a = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) a.Add(From(item));
					return new JSONValue(a);
				default: return new JSONValue();
			}
		}

		/// <summary>Parses JSON text; null when it is not valid JSON.</summary>
		internal static JSONValue Parse(string text)
		{
			if (string.IsNullOrEmpty(text)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
					return From(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}
	}

	public class JSONObject
	{
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();
		readonly List<string> keys = new List<string>();

		/// <summary>The object in the text; null when the text is not a JSON object.</summary>
		public static JSONObject Parse(string text)
		{
			JSONValue v = JSONValue.Parse(text);
			return v == null ? null : v.Obj;
		}

		public void Add(string key, JSONValue value)
		{
			if (!values.ContainsKey(key)) keys.Add(key);
			values[key] = value ?? new JSONValue((string)null);
		}

		public bool ContainsKey(string key) { return values.ContainsKey(key); }

		/// <summary>The value under the key; null when the key is missing or holds null.</summary>
		public JSONValue GetValue(string key)
		{
			JSONValue v;
			return values.TryGetValue(key, out v) && v.Type != JSONValueType.Null ? v : null;
		}

		public string GetString(string key) { JSONValue v = GetValue(key); return v == null ? null : v.Str; }
		public double GetNumber(string key) { JSONValue v = GetValue(key); return v == null ? 0 : v.Number; }
		public bool GetBoolean(string key) { JSONValue v = GetValue(key); return v != null && v.Boolean; }
		public JSONObject GetObject(string key) { JSONValue v = GetValue(key); return v == null ? null : v.Obj; }
		public JSONArray GetArray(string key) { JSONValue v = GetValue(key); return v == null ? null : v.Array; }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{");
			for (int i = 0; i < keys.Count; i++)
			{
				if (i > 0) sb.Append(',');
				sb.Append(new JSONValue(keys[i])).Append(':').Append(values[keys[i]]);
			}
			return sb.Append('}').ToString();
		}
	}

	public class JSONArray
	{
		readonly List<JSONValue> items = new List<JSONValue>();

		public JSONArray() { }

		/// <summary>A copy of the other array's items; empty when it is null.</summary>
		public JSONArray(JSONArray other) { if (other != null) items.AddRange(other.items); }

		/// <summary>The array in the text; null when the text is not a JSON array.</summary>
		public static JSONArray Parse(string text)
		{
			JSONValue v = JSONValue.Parse(text);
			return v == null ? null : v.Array;
		}

		public void Add(JSONValue value) { items.Add(value ?? new JSONValue((string)null)); }
		public JSONValue this[int index] { get { return items[index]; } set { items[index] = value; } }
		public int Length { get { return items.Count; } }

		public override string ToString() { return "[" + string.Join(",", items) + "]"; }
	}
}
