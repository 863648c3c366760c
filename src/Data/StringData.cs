/*
 * Holds one text entry: a key plus eight language strings, each kept in a BCryptString wrapper and
 * read or written through a plain string property that forwards to the wrapper's val. An instance
 * is built either from a JSON object, whose fields m1 to m9 fill the properties in declaration
 * order, or by copying another StringData property by property. Each constructor creates all nine
 * wrappers before assigning anything.
 */
using UnityEngine;


[System.Serializable]
public class StringData
{
	#region encrypted members
	BCryptString __strKey;
	BCryptString __strKO;
	BCryptString __strEN;
	BCryptString __strZhHant;
	BCryptString __strZhHans;
	BCryptString __strJP;
	BCryptString __strRU;
	BCryptString __strFR;
	BCryptString __strDE;
	public string m_strKey {
		get { return __strKey.val; }
		set { __strKey.val = value; }
	}
	public string m_strKO {
		get { return __strKO.val; }
		set { __strKO.val = value; }
	}
	public string m_strEN {
		get { return __strEN.val; }
		set { __strEN.val = value; }
	}
	public string m_strZhHant {
		get { return __strZhHant.val; }
		set { __strZhHant.val = value; }
	}
	public string m_strZhHans {
		get { return __strZhHans.val; }
		set { __strZhHans.val = value; }
	}
	public string m_strJP {
		get { return __strJP.val; }
		set { __strJP.val = value; }
	}
	public string m_strRU {
		get { return __strRU.val; }
		set { __strRU.val = value; }
	}
	public string m_strFR {
		get { return __strFR.val; }
		set { __strFR.val = value; }
	}
	public string m_strDE {
		get { return __strDE.val; }
		set { __strDE.val = value; }
	}
	#endregion

	//--------------------------------------------------------------------------------------
	// 생성자
	//--------------------------------------------------------------------------------------
	public StringData(Json.Value value)
	{
		// All nine wrappers are constructed with false before any property is assigned, because
		// every setter below writes into its wrapper's val.
		__strKey = new BCryptString(false);
		__strKO = new BCryptString(false);
		__strEN = new BCryptString(false);
		__strZhHant = new BCryptString(false);
		__strZhHans = new BCryptString(false);
		__strJP = new BCryptString(false);
		__strRU = new BCryptString(false);
		__strFR = new BCryptString(false);
		__strDE = new BCryptString(false);
		// Fields map by position: m1 goes to the key, and m2 through m9 go to m_strKO through
		// m_strDE in the order the properties are declared. A renumbered JSON field would land in
		// the wrong language.
		m_strKey = value["m1"].asString();
		m_strKO = value["m2"].asString();
		m_strEN = value["m3"].asString();
		m_strZhHant = value["m4"].asString();
		m_strZhHans = value["m5"].asString();
		m_strJP = value["m6"].asString();
		m_strRU = value["m7"].asString();
		m_strFR = value["m8"].asString();
		m_strDE = value["m9"].asString();
	}
	public StringData(StringData data)
	{
		// The copy builds fresh wrappers of its own and moves plain string values across through
		// the getters and setters. It does not reuse the source's wrapper objects.
		__strKey = new BCryptString(false);
		__strKO = new BCryptString(false);
		__strEN = new BCryptString(false);
		__strZhHant = new BCryptString(false);
		__strZhHans = new BCryptString(false);
		__strJP = new BCryptString(false);
		__strRU = new BCryptString(false);
		__strFR = new BCryptString(false);
		__strDE = new BCryptString(false);
		m_strKey = data.m_strKey;
		m_strKO = data.m_strKO;
		m_strEN = data.m_strEN;
		m_strZhHant = data.m_strZhHant;
		m_strZhHans = data.m_strZhHans;
		m_strJP = data.m_strJP;
		m_strRU = data.m_strRU;
		m_strFR = data.m_strFR;
		m_strDE = data.m_strDE;
		LoadSecond();
	}
	public void LoadSecond()
	{
	}
}
