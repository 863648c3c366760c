// Stand-in for DRATADEXChartboostPlugin (the publisher's Chartboost interstitial-ad SDK). Ads show nothing: a load
// answers CB_LOAD_FAILED (4) to the notifier, so no interstitial is ever ready to show.
using UnityEngine;

public class DRATADEXChartboostPlugin
{
	const string CB_LOAD_FAILED = "4";

	bool m_log = false;
	bool m_enabled = false;
	string m_appId = string.Empty;
	string m_notifierObject = string.Empty;
	string m_notifierMethod = string.Empty;
	bool m_paused = false;

	public string getVersion()
	{
		return "stand-in";
	}

	public void setLog(bool b)
	{
		m_log = b;
	}

	public void setEnable(bool b)
	{
		m_enabled = b;
	}

	public void install(string appId, string appSignature)
	{
		m_appId = appId;
	}

	public void setNotifier(string objectName, string method)
	{
		m_notifierObject = objectName;
		m_notifierMethod = method;
	}

	public void loadInterstitial()
	{
		if (m_log) Debug.Log("DRATADEXChartboostPlugin: loadInterstitial (" + m_appId + "): no ads here");
		if (m_notifierObject.Length > 0) PluginMessages.Send(m_notifierObject, m_notifierMethod, CB_LOAD_FAILED);
	}

	// Nothing was loaded, so nothing is shown.
	public void showInterstitial()
	{
		if (m_log) Debug.Log("DRATADEXChartboostPlugin: showInterstitial: nothing loaded, enabled=" + m_enabled);
	}

	public void pause()
	{
		m_paused = true;
	}

	public void resume()
	{
		m_paused = false;
	}
}
