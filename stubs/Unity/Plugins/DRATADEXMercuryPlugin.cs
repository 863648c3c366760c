// Stand-in for DRATADEXMercuryPlugin (the publisher's notice-board SDK, a component on @PluginManager). There is no
// notice server here: there is never a notice to show.
using UnityEngine;

public class DRATADEXMercuryPlugin : MonoBehaviour
{
	bool m_created = false;
	bool m_log = false;
	string m_uid = string.Empty;

	public void createPlugin()
	{
		m_created = true;
	}

	public void setLog(bool b)
	{
		m_log = b;
	}

	public void setUid(string uid)
	{
		m_uid = uid;
	}

	public void showForNotice(string uid)
	{
		if (m_log) Debug.Log("DRATADEXMercuryPlugin: showForNotice(" + uid + "): no notices");
	}

	public void forcedShowForNotice(string uid)
	{
		if (m_log) Debug.Log("DRATADEXMercuryPlugin: forcedShowForNotice(" + uid + "): no notices");
	}
}
