// Stand-in for DRATADEXActiveUserPlugin (the publisher's active-user / terms-agreement SDK). start() records the
// device as active and answers the user-agree callback (this machine has no terms screen to show, so the start goes
// on as after the agreement) and then the active-user callback, through the GameObject and method names given,
// one frame later.
using UnityEngine;

public class DRATADEXActiveUserPlugin
{
	bool m_logged = false;
	bool m_testServer = false;
	bool m_userAgreeUI = true;
	bool m_paused = false;
	string m_agreeObject = string.Empty;
	string m_agreeMethod = string.Empty;
	string m_activeObject = string.Empty;
	string m_activeMethod = string.Empty;

	public string getVersion()
	{
		return "stand-in";
	}

	public void setLogged(bool b)
	{
		m_logged = b;
	}

	public void useTestServer()
	{
		m_testServer = true;
	}

	public void setUserAgreeCallback(string objectName, string method)
	{
		m_agreeObject = objectName;
		m_agreeMethod = method;
	}

	public void setActiveUserCallback(string objectName, string method)
	{
		m_activeObject = objectName;
		m_activeMethod = method;
	}

	public void setEnableUserAgreeUI(int enable)
	{
		m_userAgreeUI = enable != 0;
	}

	public void start()
	{
		if (m_logged) Debug.Log("DRATADEXActiveUserPlugin: start, did=" + getDID() + ", terms UI=" + m_userAgreeUI);
		if (m_agreeObject.Length > 0) PluginMessages.Send(m_agreeObject, m_agreeMethod, "1");
		if (m_activeObject.Length > 0) PluginMessages.Send(m_activeObject, m_activeMethod, getDID());
	}

	public string getDID()
	{
		return PluginDevice.DID;
	}

	public void onApplicationPaused()
	{
		m_paused = true;
	}

	public void onApplicationResumed()
	{
		m_paused = false;
	}

	// There are no terms to show on this machine.
	public void showUserAgreeTerms()
	{
		if (m_logged) Debug.Log("DRATADEXActiveUserPlugin: showUserAgreeTerms: no terms screen here");
	}
}
