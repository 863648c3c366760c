// Stand-in for the Java side of the in-app billing module (com.com2us.module.inapp.unityplugin.InAppUnityPlugin), which
// C2SInAppPlugin (the plug-in's sample) reaches through AndroidJavaObject. Its calls go to the billing stand-in
// (DRATADEXInAppPlugin: no store on this machine, purchases not paid), and its answers come back as the Java module
// sends them, by UnitySendMessage to the plug-in's GameObject: setPid, setQuantity, setUid, setOrderKey, setStateValue
// (tab-separated), then sendCallback(state); setTARGETING_FAILED. There is no licence server here: the licence is refused.
// Internal to the plug-in stand-ins.
using System.Reflection;
using UnityEngine;

internal class InAppUnityPlugin
{
	public const string ClassName = "com.com2us.module.inapp.unityplugin.InAppUnityPlugin";

	readonly string m_object;
	readonly DRATADEXInAppPlugin m_store = new DRATADEXInAppPlugin();

	// args: the activity, the name of the GameObject that gets the answers
	public InAppUnityPlugin(object[] args)
	{
		m_object = args.Length > 1 ? args[1] as string : null;
		m_store.createPlugin();
		m_store.setCallback(this);
	}

	public object Call(string method, object[] args)
	{
		switch (method)
		{
		case "setLogged": m_store.setLogged((bool)args[0]); break;
		case "getVersion": return m_store.getVersion();
		case "iapUseTestServer": m_store.iapUseTestServer(); break;
		case "iapSelectTarget": m_store.iapSelectTarget(this); break;
		case "iapAuthorizeLicense": PluginMessages.Send(m_object, "setAUTHORIZE_LICENSE_FAILED", "no licence server on this machine"); break;
		case "iapInitialize": return m_store.iapInitialize((int)args[0], (string[])args[1], (string)args[2], (bool)args[3]);
		case "iapStoreStart": m_store.iapStoreStart(); break;
		case "iapStoreEnd": m_store.iapStoreEnd(); break;
		case "iapBuyItem": m_store.iapBuyItem((string)args[0], (int)args[1], (string)args[2], (string)args[3]); break;
		case "iapBuyFinish": m_store.iapBuyFinish(); break;
		case "iapRequestBalance": return m_store.iapRequestBalance((string)args[0]);
		default: Debug.Log("InAppUnityPlugin." + method + ": not in the module"); break;
		}
		return null;
	}

	// the billing stand-in's answers, handed on as the Java module's messages
	public void TARGETING_FAILED(int error) { PluginMessages.Send(m_object, "setTARGETING_FAILED", error.ToString()); }
	public void BUY_FAILED(string pid, int quantity, string hubuid, string orderKey, object error)
	{
		Answer("BUY_FAILED", pid, quantity, hubuid, orderKey, Field(error, "errorCode") + "\t" + Field(error, "errorValue") + "\t" + Field(error, "errorMsg"));
	}

	// the state and its values, as the module sends them (the billing stand-in answers the frame after the call)
	void Answer(string state, string pid, int quantity, string hubuid, string orderKey, string stateValue)
	{
		GameObject go = GameObject.Find(m_object);
		if (go == null) { Debug.LogError("InAppUnityPlugin " + state + ": no GameObject named " + m_object); return; }
		go.SendMessage("setPid", pid);
		go.SendMessage("setQuantity", quantity.ToString());
		go.SendMessage("setUid", hubuid);
		go.SendMessage("setOrderKey", orderKey);
		go.SendMessage("setStateValue", stateValue);
		go.SendMessage("sendCallback", state);
	}

	static string Field(object o, string name)
	{
		FieldInfo f = o == null ? null : o.GetType().GetField(name);
		return f == null ? string.Empty : (string)f.GetValue(o);
	}
}
