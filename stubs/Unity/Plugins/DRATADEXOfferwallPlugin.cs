// Stand-in for DRATADEXOfferwallPlugin (the publisher's offer-wall SDK, a component on @PluginManager). Offers show
// nothing: the wall is never opened, so its callback is never called.
using UnityEngine;

public class DRATADEXOfferwallPlugin : MonoBehaviour
{
	public const int OFFERWALL_OPEN = 1;
	public const int OFFERWALL_CLOSE = 2;
	public const int OFFERWALL_NETWORK_DISCONNECT = 3;

	bool m_created = false;
	bool m_logged = false;
	bool m_paused = false;
	string m_userId = string.Empty;
	bool m_test = false;
	object m_callback = null;

	public void createPlugin()
	{
		m_created = true;
	}

	public void setLogged(bool b)
	{
		m_logged = b;
	}

	// callback: the game's DRATADEXOfferwallCallback
	public void initialize(string userId, bool isTest, object callback)
	{
		m_userId = userId;
		m_test = isTest;
		m_callback = callback;
		if (m_logged) Debug.Log("DRATADEXOfferwallPlugin: initialize user=" + userId + ", test=" + isTest);
	}

	public string getVersion()
	{
		return "stand-in";
	}

	public void onActivityPaused()
	{
		m_paused = true;
	}

	public void onActivityResumed()
	{
		m_paused = false;
	}

	public void destroy()
	{
		m_created = false;
		m_callback = null;
	}
}
