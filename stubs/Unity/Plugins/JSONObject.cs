// Stand-in for JSONObject (the "JSONObject" JSON library for Unity, global namespace): a JSON tree node that the
// game builds packets with and reads answers from. Parsing and writing are handed on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	// ARRAY first: the generated packet readers test a list field with `type == default(JSONObject.Type)`
	public enum Type
	{
		ARRAY,
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		BOOL,
	}

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public string str;
	public double n;
	public bool b;

	// field names of an OBJECT, one per entry of list
	List<string> m_keys;
	// a NUMBER that is whole keeps its exact value here (ids do not fit a double's precision)
	bool m_isInteger;
	long m_integer;

	static readonly JsonDocumentOptions s_readOptions = new JsonDocumentOptions
	{
		AllowTrailingCommas = true,
		CommentHandling = JsonCommentHandling.Skip,
	};

	static readonly JsonWriterOptions s_writeOptions = new JsonWriterOptions
	{
		Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
	};

	public JSONObject()
	{
	}

	// Parses JSON text; text that is not JSON gives a NULL node, as the library did.
	public JSONObject(string text)
	{
		if (string.IsNullOrEmpty(text)) return;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text, s_readOptions))
			{
				Load(doc.RootElement);
			}
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT) { list = new List<JSONObject>(); m_keys = new List<string>(); }
		else if (t == Type.ARRAY) { list = new List<JSONObject>(); }
	}

	JSONObject(JsonElement e)
	{
		Load(e);
	}

	void Load(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			list = new List<JSONObject>();
			m_keys = new List<string>();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				m_keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			list = new List<JSONObject>();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(new JSONObject(item));
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			str = e.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			long l;
			if (e.TryGetInt64(out l)) SetNumber(l);
			else n = e.GetDouble();
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			b = e.GetBoolean();
			break;
		default:
			type = Type.NULL;
			break;
		}
	}

	void SetNumber(long value)
	{
		m_isInteger = true;
		m_integer = value;
		n = value;
	}

	public static JSONObject obj
	{
		get { return new JSONObject(Type.OBJECT); }
	}

	public static JSONObject arr
	{
		get { return new JSONObject(Type.ARRAY); }
	}

	public static JSONObject MakeValue(long value)
	{
		JSONObject j = new JSONObject(Type.NUMBER);
		j.SetNumber(value);
		return j;
	}

	static JSONObject MakeValue(double value)
	{
		JSONObject j = new JSONObject(Type.NUMBER);
		if (value == Math.Floor(value) && Math.Abs(value) < 9.0e15) j.SetNumber((long)value);
		else j.n = value;
		return j;
	}

	static JSONObject MakeValue(string value)
	{
		if (value == null) return new JSONObject(Type.NULL);
		JSONObject j = new JSONObject(Type.STRING);
		j.str = value;
		return j;
	}

	static JSONObject MakeValue(bool value)
	{
		JSONObject j = new JSONObject(Type.BOOL);
		j.b = value;
		return j;
	}

	// number of entries of an ARRAY or OBJECT
	public int Count
	{
		get { return list == null ? 0 : list.Count; }
	}

	public JSONObject this[string name]
	{
		get { return GetField(name); }
	}

	int IndexOf(string name)
	{
		if (type != Type.OBJECT || m_keys == null) return -1;
		return m_keys.IndexOf(name);
	}

	// The field's node, or null when the object has no such field.
	public JSONObject GetField(string name)
	{
		int i = IndexOf(name);
		return i < 0 ? null : list[i];
	}

	public bool IsExists(string name)
	{
		return IndexOf(name) >= 0;
	}

	// The rows of an array field, each as a Json.Value (how the game reads its data tables).
	public List<Json.Value> GetList(string name)
	{
		List<Json.Value> rows = new List<Json.Value>();
		JSONObject field = GetField(name);
		if (field != null && field.type == Type.ARRAY)
		{
			foreach (JSONObject row in field.list)
				rows.Add(new Json.Value(row));
		}
		return rows;
	}

	void MakeObject()
	{
		if (type == Type.OBJECT) return;
		type = Type.OBJECT;
		list = new List<JSONObject>();
		m_keys = new List<string>();
		str = null;
		n = 0;
		b = false;
		m_isInteger = false;
	}

	public void AddField(string name, JSONObject value)
	{
		MakeObject();
		m_keys.Add(name);
		list.Add(value ?? new JSONObject(Type.NULL));
	}

	public void SetField(string name, JSONObject value)
	{
		int i = IndexOf(name);
		if (i < 0) AddField(name, value);
		else list[i] = value ?? new JSONObject(Type.NULL);
	}

	public void SetField(string name, string value) { SetField(name, MakeValue(value)); }
	public void SetField(string name, bool value) { SetField(name, MakeValue(value)); }
	public void SetField(string name, int value) { SetField(name, MakeValue((long)value)); }
	public void SetField(string name, long value) { SetField(name, MakeValue(value)); }
	public void SetField(string name, double value) { SetField(name, MakeValue(value)); }

	// A float keeps its shortest decimal form, so that it reads back as the same float.
	public void SetField(string name, float value)
	{
		SetField(name, MakeValue(double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)));
	}

	public void Add(JSONObject value)
	{
		if (type != Type.ARRAY)
		{
			type = Type.ARRAY;
			list = new List<JSONObject>();
			m_keys = null;
		}
		list.Add(value ?? new JSONObject(Type.NULL));
	}

	string NumberText()
	{
		if (m_isInteger) return m_integer.ToString(CultureInfo.InvariantCulture);
		return n.ToString("R", CultureInfo.InvariantCulture);
	}

	public string safeStr
	{
		get
		{
			switch (type)
			{
			case Type.STRING: return str ?? string.Empty;
			case Type.NUMBER: return NumberText();
			case Type.BOOL: return b ? "true" : "false";
			case Type.NULL: return string.Empty;
			default: return ToString();
			}
		}
	}

	public long safeLong
	{
		get
		{
			switch (type)
			{
			case Type.NUMBER: return m_isInteger ? m_integer : (long)n;
			case Type.BOOL: return b ? 1 : 0;
			case Type.STRING:
				long l;
				if (long.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
				double d;
				if (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (long)d;
				return 0;
			default: return 0;
			}
		}
	}

	public int safeInt
	{
		get { return (int)safeLong; }
	}

	public bool safeBool
	{
		get
		{
			switch (type)
			{
			case Type.BOOL: return b;
			case Type.NUMBER: return n != 0;
			case Type.STRING: return string.Equals(str, "true", StringComparison.OrdinalIgnoreCase) || str == "1";
			default: return false;
			}
		}
	}

	// The float value of a NUMBER, or of a STRING that holds one (Json.Value reads tables with it).
	internal float AsFloat()
	{
		switch (type)
		{
		case Type.NUMBER: return (float)n;
		case Type.BOOL: return b ? 1f : 0f;
		case Type.STRING:
			float f;
			if (float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
			return 0f;
		default: return 0f;
		}
	}

	public override string ToString()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, s_writeOptions))
			{
				Write(w);
			}
			return Encoding.UTF8.GetString(ms.ToArray());
		}
	}

	void Write(Utf8JsonWriter w)
	{
		switch (type)
		{
		case Type.OBJECT:
			w.WriteStartObject();
			for (int i = 0; i < list.Count; i++)
			{
				w.WritePropertyName(m_keys[i]);
				list[i].Write(w);
			}
			w.WriteEndObject();
			break;
		case Type.ARRAY:
			w.WriteStartArray();
			foreach (JSONObject item in list) item.Write(w);
			w.WriteEndArray();
			break;
		case Type.STRING:
			w.WriteStringValue(str);
			break;
		case Type.NUMBER:
			if (m_isInteger) w.WriteNumberValue(m_integer);
			else if (double.IsNaN(n) || double.IsInfinity(n)) w.WriteNullValue();
			else w.WriteNumberValue(n);
			break;
		case Type.BOOL:
			w.WriteBooleanValue(b);
			break;
		default:
			w.WriteNullValue();
			break;
		}
	}
}
