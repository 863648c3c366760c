// Stand-in for Json.Value (the data-table JSON reader, namespace Json): one row or field of the game's data file,
// read with value["m1"].asInt() / asFloat() / asString() / asBool(). The tree under it is a JSONObject.
namespace Json
{
	public class Value
	{
		readonly JSONObject m_json;

		internal Value(JSONObject json)
		{
			m_json = json;
		}

		// The named field; a missing field reads as 0 / "" / false.
		public Value this[string name]
		{
			get { return new Value(m_json == null ? null : m_json.GetField(name)); }
		}

		public int asInt()
		{
			return m_json == null ? 0 : m_json.safeInt;
		}

		public float asFloat()
		{
			return m_json == null ? 0f : m_json.AsFloat();
		}

		public string asString()
		{
			return m_json == null ? string.Empty : m_json.safeStr;
		}

		public bool asBool()
		{
			return m_json != null && m_json.safeBool;
		}
	}
}
