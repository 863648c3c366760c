// Stand-in for DRATADEXInAppPlugin (the publisher's in-app billing SDK, a component on @PluginManager). A plain
// stand-in: there is no store on this machine, so store targeting fails, no product list arrives, and every purchase
// answers BUY_FAILED (not paid). Only a test's own call may set TestAnswerPaid, which makes the store list its
// products and purchases answer BUY_SUCCESS with a receipt (which VerifyReceipt, the store's check that the game's
// server makes, accepts once). Answers reach the callback one frame later, as the native store's do.
using System.Collections.Generic;
using UnityEngine;

public class DRATADEXInAppPlugin : MonoBehaviour
{
	// For tests only: when true, iapBuyItem answers BUY_SUCCESS (paid). Off by default: purchases are not paid.
	public static bool TestAnswerPaid = false;

	// store numbers as the game knows them (C2SInAppPluginInterface)
	const int GooglePlayBilling = 15;
	const int SuccessStateValueCount = 39;

	bool m_created = false;
	bool m_logged = false;
	bool m_testServer = false;
	bool m_storeOpen = false;
	int m_billingTarget = 0;
	string[] m_productIds = new string[0];
	object m_callback = null;
	object m_targetCallback = null;
	readonly List<string> m_unfinishedOrders = new List<string>();
	// the receipts of the purchases answered paid, not yet verified by the game's server
	static readonly List<string> s_paidReceipts = new List<string>();

	public void createPlugin()
	{
		m_created = true;
	}

	public string getVersion()
	{
		return "stand-in";
	}

	public void setLogged(bool b)
	{
		m_logged = b;
	}

	// callback: the game's IInAppCallback
	public void setCallback(object callback)
	{
		m_callback = callback;
	}

	public void iapUseTestServer()
	{
		m_testServer = true;
	}

	// callback: the game's ISelectTargetCallback. No store to target here: answers TARGETING_FAILED.
	public void iapSelectTarget(object callback)
	{
		m_targetCallback = callback;
		Log("iapSelectTarget: no store on this machine");
		PluginMessages.Post(delegate() { PluginCallbacks.Call(m_targetCallback, "TARGETING_FAILED", -1); });
	}

	public int iapInitialize(int billingTarget, string[] pids, string appid, bool autoVerify)
	{
		if (!m_created) return -1;
		m_billingTarget = billingTarget;
		m_productIds = pids ?? new string[0];
		Log("iapInitialize: target=" + billingTarget + ", products=" + m_productIds.Length + ", test server=" + m_testServer);
		// a store that answers paid (a test's) lists its products, at no price: nothing is charged on this machine
		if (TestAnswerPaid && m_callback != null)
		{
			object cb = m_callback;
			System.Array items = System.Array.CreateInstance(cb.GetType().Assembly.GetType("ItemList"), m_productIds.Length);
			for (int i = 0; i < m_productIds.Length; i++)
				items.SetValue(PluginCallbacks.Make(cb, "ItemList", "productID", m_productIds[i], "formattedString", "0",
					"localizedTitle", m_productIds[i], "localizedDescription", string.Empty), i);
			PluginMessages.Post(delegate() { PluginCallbacks.Call(cb, "GET_ITEM_LIST", null, items.Length, null, null, items); });
		}
		return 0;
	}

	public void iapStoreStart()
	{
		m_storeOpen = true;
	}

	public void iapStoreEnd()
	{
		m_storeOpen = false;
	}

	public void iapBuyItem(string pid, int quantity, string hubuid, string orderKey)
	{
		Log("iapBuyItem: pid=" + pid + ", quantity=" + quantity + ", paid=" + TestAnswerPaid);
		object cb = m_callback;
		if (TestAnswerPaid)
		{
			m_unfinishedOrders.Add(orderKey);
			string[] stateValues = new string[SuccessStateValueCount];
			for (int i = 0; i < stateValues.Length; i++) stateValues[i] = string.Empty;
			stateValues[0] = (m_billingTarget == 0 ? GooglePlayBilling : m_billingTarget).ToString();
			stateValues[1] = "stand-in";
			stateValues[35] = orderKey;
			s_paidReceipts.Add(orderKey);
			PluginMessages.Post(delegate() { PluginCallbacks.Call(cb, "BUY_SUCCESS", pid, quantity, hubuid, orderKey, stateValues); });
		}
		else
		{
			PluginMessages.Post(delegate()
			{
				object error = PluginCallbacks.Make(cb, "ErrorStateValue",
					"errorCode", "-1", "errorValue", "-1", "errorMsg", "no store on this machine: not paid");
				PluginCallbacks.Call(cb, "BUY_FAILED", pid, quantity, hubuid, orderKey, error);
			});
		}
	}

	// The store's receipt check, as the game's server asks it (Google Play's purchase verification): true once for
	// the receipt of a purchase this store answered paid.
	public static bool VerifyReceipt(string receipt)
	{
		return !string.IsNullOrEmpty(receipt) && s_paidReceipts.Remove(receipt);
	}

	// Ends the oldest purchase that was answered but not finished yet.
	public void iapBuyFinish()
	{
		if (m_unfinishedOrders.Count > 0) m_unfinishedOrders.RemoveAt(0);
	}

	// The store-wallet balance: nothing is ever paid in here.
	public int iapRequestBalance(string uid)
	{
		return m_created ? 0 : -1;
	}

	void Log(string msg)
	{
		if (m_logged) Debug.Log("DRATADEXInAppPlugin: " + msg);
	}
}
