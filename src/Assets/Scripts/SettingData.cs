/*
 * Two identical key/value row types read "m_strKey" and "m_strValue" by name into plain public
 * string fields, with no BCrypt holders and no copy constructor.
 */
using Json;

//SettingValue
public class SettingValue
{
	public SettingValue(Value value)
	{
		m_strKey = value ["m_strKey"].asString();
		m_strValue = value ["m_strValue"].asString();
	}

	public string m_strKey;
	public string m_strValue;
}

//SettingData : csv datas of setting_data.csv.
public class SettingData
{
	public SettingData(Value value)
	{
		m_strKey = value ["m_strKey"].asString();
		m_strValue = value ["m_strValue"].asString();
	}

	public string m_strKey;
	public string m_strValue;
}
