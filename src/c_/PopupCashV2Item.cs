/*
 * Shows one purchasable pack in a cash or gold shop list and runs its in-app purchase. Init stores
 * the slot index, icon, shop data and shop kind, then lays out the icon and fills the amount,
 * bonus and price texts. OnBuy leads to Request. On a device, Request registers the store-plugin
 * callbacks, checks with the server and starts the store purchase while input is locked. In the
 * editor it sends the purchase-end request at once. The success callback forwards the store
 * receipt to the server, and Delegate_ResPurchaseEnd handles the reply by finishing the store
 * transaction and calling m_delBuyEnd.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class PopupCashV2Item : MonoBehaviour
{
	private const float m_fCashBoxScale0 = 0.9f;

	private const float m_fCashBoxScale1 = 0.7f;

	private const float m_fGoldBoxScale0 = 0.95f;

	private const float m_fGoldBoxScale1 = 0.7f;

	private const string InappTestbudleId = "com.galrarex.acefishing.normal.freefull.google.global.android.common";

	private const string InappSamsungBundleID = "com.galrarex.acefishing.normal.freefull.samsungapps.global.android.samsung";

	public SpriteText m_textGameMoney;

	public SpriteText m_textBonusMoney;

	public SpriteText m_textRealPrice;

	/// <summary>
	/// Position of this pack in the list; index 0 gets the larger box-icon scale in
	/// SetIconTransform.
	/// </summary>
	private int m_iIdx;

	/// <summary>
	/// True for the cash shop, false for the gold shop; it picks the box icon ids, scales, offsets,
	/// unit name and which amounts of m_data are shown.
	/// </summary>
	private bool m_isCashShop;

	private string m_strIconId;

	private Transform m_tmIcon;

	private InappShopInfo m_data;

	/// <summary>
	/// Invoked only from Delegate_ResPurchaseEnd, after the server has accepted the purchase-end
	/// request.
	/// </summary>
	public PopupCashV2Item.DelegateBuyEnd m_delBuyEnd;

	public void Init(int idx, string strIconId, Transform tmIcon, InappShopInfo data, bool bCashShop)
	{
		UnityUtil.SetButtonScript(this);
		this.m_iIdx = idx;
		this.m_strIconId = strIconId;
		this.m_tmIcon = tmIcon;
		this.m_data = data;
		this.m_isCashShop = bCashShop;
		// SetData reads every field assigned above, so it must run after them.
		this.SetData();
	}

	public void SetDelegate(PopupCashV2Item.DelegateBuyEnd delBuyEnd)
	{
		this.m_delBuyEnd = delBuyEnd;
	}

	/// <summary>
	/// True only for the box icons of the current shop: "205" or "206" in the cash shop, "105" or
	/// "106" in the gold shop; any other id, including null, gives false.
	/// </summary>
	private bool CheckBoxIcon()
	{
		if (this.m_isCashShop)
		{
			if (this.m_strIconId == "206" || this.m_strIconId == "205")
			{
				return true;
			}
		}
		if (!this.m_isCashShop)
		{
			if (this.m_strIconId == "106" || this.m_strIconId == "105")
			{
				return true;
			}
		}
		return false;
	}

	private void SetData()
	{
		this.SetIconTransform();
		this.SetTextUI();
	}

	private void SetIconTransform()
	{
		// The icon is reparented under this item first, so the local scale and position set below
		// are relative to this item.
		this.m_tmIcon.parent = base.transform;
		Vector3 vector = Vector3.one;
		Vector3 firstScale = Vector3.one;
		Vector3 otherScale = Vector3.one;
		if (this.m_isCashShop)
		{
			firstScale = new Vector3(0.9f, 0.9f, 1f);
			otherScale = new Vector3(0.7f, 0.7f, 1f);
			vector = new Vector3(-12.5f, -1.5f, 0f);
		}
		else
		{
			firstScale = new Vector3(0.95f, 0.95f, 1f);
			otherScale = new Vector3(0.7f, 0.7f, 1f);
			vector = new Vector3(-13f, -1.5f, 0f);
		}
		// Only box icons are scaled down, and the first slot less than the rest: a cash-shop "206"
		// gets 0.9 at index 0 and 0.7 at index 3, while a non-box icon stays at 1.
		if (this.CheckBoxIcon())
		{
			if (this.m_iIdx == 0)
			{
				this.m_tmIcon.localScale = firstScale;
			}
			else
			{
				this.m_tmIcon.localScale = otherScale;
			}
		}
		else
		{
			this.m_tmIcon.localScale = Vector3.one;
		}
		// The offset depends only on the shop kind: (-12.5, -1.5) for cash, (-13, -1.5) for gold.
		this.m_tmIcon.localPosition = vector;
	}

	private void SetTextUI()
	{
		float baseAmount = 0f;
		float bonusAmount1 = 0f;
		float bonusAmount2 = 0f;
		string unitName = null;
		string bonusText1 = null;
		string bonusText2 = null;
		string moneyText = null;
		if (this.m_isCashShop)
		{
			unitName = Localization.Get("Ie_9999_01", new object[0]);
			baseAmount = this.m_data.CashBase;
			bonusAmount1 = this.m_data.CashBonus1;
			bonusAmount2 = this.m_data.CashBonus2;
		}
		else
		{
			unitName = Localization.Get("Ie_9998_01", new object[0]);
			baseAmount = this.m_data.GoldBase;
			bonusAmount1 = this.m_data.GoldBonus1;
			bonusAmount2 = this.m_data.GoldBonus2;
		}
		moneyText = string.Format("{0} {1}", Localization.GetRealCurrency(baseAmount), unitName);
		this.m_textGameMoney.LocalizedText = moneyText;
		bonusText1 = Localization.GetRealCurrency(bonusAmount1);
		bonusText2 = Localization.GetRealCurrency(bonusAmount2);
		bonusText1 = string.Format("+{0} {1}", bonusText1, unitName);
		bonusText2 = string.Format("+{0} {1}", bonusText2, unitName);
		string localizedText;
		// Two bonuses use the smaller character size 4 so both lines fit. With bonuses 500 and 0
		// the text is "+500 <unit>" at size 5, and with both zero the bonus text is empty.
		if (bonusAmount2 > 0f)
		{
			localizedText = bonusText1 + "\n" + bonusText2;
			this.m_textBonusMoney.characterSize = 4f;
		}
		else
		{
			if (bonusAmount1 == 0f)
			{
				localizedText = string.Empty;
			}
			else
			{
				localizedText = bonusText1;
			}
			this.m_textBonusMoney.characterSize = 5f;
		}
		this.m_textBonusMoney.LocalizedText = localizedText;
		string priceText;
		// Korean uses PriceKO; English and every other language fall back to PriceEN.
		switch (OptionInfo.eLanguage)
		{
		case LANGUAGE_OPTION.KO:
			priceText = this.m_data.PriceKO;
			break;
		case LANGUAGE_OPTION.EN:
			priceText = this.m_data.PriceEN;
			break;
		default:
			priceText = this.m_data.PriceEN;
			break;
		}
		// Under IsLebi, the store's own formatted price replaces the table price when the plugin
		// finds the item and its string is non-empty. The label is narrowed, wrapped and
		// right-aligned to hold the appended "#S7_Lebi" suffix.
		if (InAppCallBack.IsLebi)
		{
			ItemList itemList = PluginManager.FindInAppItem(this.m_data.ItemID);
			if (itemList != null && itemList.formattedString.Length > 0)
			{
				priceText = itemList.formattedString;
			}
			this.m_textRealPrice.maxWidth = 25f;
			this.m_textRealPrice.multiline = true;
			this.m_textRealPrice.alignment = SpriteText.Alignment_Type.Right;
			this.m_textRealPrice.LocalizedText = priceText + " " + Localization.Get("#S7_Lebi", new object[0]);
		}
		else
		{
			this.m_textRealPrice.LocalizedText = priceText;
		}
	}

	private void Request()
	{
		if (D.L)
		{
			Debug.Log("inapp source : " + PluginManager.GetInAppProductID(this.m_data.ItemID));
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		// A device buys through the store plugin. The editor skips the store and reports a
		// finished purchase with transaction id "editor" and market "ED".
		if (!Application.isEditor)
		{
			string inAppProductID = PluginManager.GetInAppProductID(this.m_data.ItemID);
			// The order key is the product id plus ".orderkey" and the current tick count, so
			// repeated buys of one product get distinct keys.
			string key = inAppProductID + ".orderkey" + DateTime.Now.Ticks;
			if (D.L)
			{
				Debug.Log("HUB UID befor buy: " + UserInfo.HubUID + " userUid :" + UserInfo.UserUID);
			}
			string hub_uid = UserInfo.HubUID.ToString();
			if (D.L)
			{
				Debug.Log(string.Concat(new string[]
				{
					"InAppPlugin.iapBuyItem: data_id=",
					this.m_data.ItemID,
					", source=",
					inAppProductID,
					", key=",
					key,
					", hub_uid=",
					hub_uid
				}));
			}
			// All three result callbacks are registered before the purchase starts, so any plugin
			// outcome returns to this item.
			PluginManager.Instance.InAppCB.SetBuySuccessDelegate(new InAppCallBack.DelegateBuySuccess(this.PluginInApp_EndBuySuccess));
			PluginManager.Instance.InAppCB.SetBuyFailedDelegate(new InAppCallBack.DelegateBuyFailed(this.PluginInApp_EndBuyFailed));
			PluginManager.Instance.InAppCB.SetBuyCancelDelegate(new InAppCallBack.DelegateBuyCancel(this.PluginInApp_EndBuyCancel));
			// The server check runs first; if it returns an error, InstantiateErrorMsg handles it
			// and the store purchase is never started.
			PhpManager.Instance.SendRequest(new FishingReqCheck(), new FishingReqCheck.ResFunc(delegate(FishingResCheck res)
			{
				if (PopupCamera.InstantiateErrorMsg(res))
				{
					return;
				}
				PluginManager.Instance.InAppPlugIn.iapBuyItem(inAppProductID, 1, hub_uid, key);
				// Input stays locked and the loading indicator shown until the success, failure or
				// cancel callback undoes both.
				UIManager.SafeLockInput();
				PluginManager.Instance.ShowLoading();
			}));
		}
		else
		{
			FishingReqPurchaseEnd2 fishingReqPurchaseEnd = new FishingReqPurchaseEnd2();
			fishingReqPurchaseEnd.m_strItemID = this.m_data.ItemID;
			// In the editor the price sent is whatever the price label currently displays.
			fishingReqPurchaseEnd.m_strPrice = this.m_textRealPrice.Text;
			fishingReqPurchaseEnd.m_strProductID = PluginManager.GetInAppProductID(this.m_data.ItemID);
			fishingReqPurchaseEnd.m_strTransactionID = "editor";
			fishingReqPurchaseEnd.m_strMarketID = "ED";
			FishingReqPurchaseEnd2 req = fishingReqPurchaseEnd;
			PhpManager.Instance.SendRequest(req, new FishingReqPurchaseEnd2.ResFunc(this.Delegate_ResPurchaseEnd));
		}
	}

	private void Delegate_ResPurchaseEnd(FishingResPurchaseEnd2 res)
	{
		// On a failed response only the popup is shown; the store transaction is not finished and
		// m_delBuyEnd is not called.
		if (res.IsReturnFail)
		{
			PopupCamera.InstantiateSimple("#BuyWaitFail");
			return;
		}
		// PriceEN loses its first character before parsing, so "$4.99" becomes 4.99. The invariant
		// culture reads the dot as the decimal point, and a value that fails to parse or is not
		// above zero is not uploaded.
		string text = this.m_data.PriceEN;
		if (text.Length > 0)
		{
			text = text.Substring(1);
		}
		double price;
		if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out price) && price > 0.0)
		{
			Fiksu.UploadPurchaseEvent(string.Empty, price, "USD");
		}
		if (PluginManager.Instance.InAppPlugIn != null)
		{
			PluginManager.Instance.InAppPlugIn.iapBuyFinish();
		}
		if (this.m_delBuyEnd != null)
		{
			this.m_delBuyEnd();
		}
		bool isGuest = Hub2Manager.Instance.IsGuest;
		bool hasFirstEnter = null != UserInfo.GetFirstEnter("rec_hub_by_inapp");
	}

	private void OnBuy()
	{
		if (D.L)
		{
			Debug.Log("OnBuy");
		}
		this.Request();
	}

	private void PluginInApp_EndBuySuccess(string product_id, string[] args)
	{
		// Undoes the lock and loading indicator from Request before the receipt is forwarded.
		UIManager.SafeUnlockInput();
		PluginManager.Instance.HideLoading();
		if (D.L)
		{
			Debug.Log("inappv2: PluginInApp_EndBuySuccess");
		}
		for (int i = 0; i < args.Length; i++)
		{
			if (D.L)
			{
				Debug.Log(string.Concat(new object[]
				{
					"inappv2: [",
					i,
					"], ",
					args[i]
				}));
			}
		}
		// The store item is looked up again so its formatted price and localized title go to the
		// server.
		ItemList itemList = PluginManager.FindInAppItem(this.m_data.ItemID);
		if (D.L)
		{
			Debug.Log("inappv2: pid=" + itemList.productID);
		}
		if (D.L)
		{
			Debug.Log("inappv2: fms=" + itemList.formattedString);
		}
		if (D.L)
		{
			Debug.Log("inappv2: tit=" + itemList.localizedTitle);
		}
		if (D.L)
		{
			Debug.Log("inappv2: dsc=" + itemList.localizedDescription);
		}
		FishingReqPurchaseEnd2 req = new FishingReqPurchaseEnd2
		{
			m_strItemID = this.m_data.ItemID,
			m_strPrice = itemList.formattedString,
			m_strProductID = product_id,
			m_strTitle = itemList.localizedTitle
		};
		// Receipt fields come from fixed positions of args that depend on the store branch, so
		// args must be at least that long: 13 to 19 under IsSamsung, 12 under IsLebi, and 35 and
		// 36 for the other IsGoogle case. The market id records which branch was taken.
		if (PluginCommonSetting.IsSamsung)
		{
			req.m_strTransactionID = args[13];
			req.m_strSamsungPaymentID = args[13];
			req.m_strSamsungPurchaseID = args[14];
			req.m_strSamsungItemID = args[15];
			req.m_strSamsungVerifyURL = args[16];
			req.m_strSamsungParam1 = args[17];
			req.m_strSamsungParam2 = args[18];
			req.m_strSamsungParam3 = args[19];
			req.m_strMarketID = "SA";
		}
		else if (PluginCommonSetting.IsGoogle)
		{
			if (InAppCallBack.IsLebi)
			{
				req.m_strLeviBilling = args[12];
				req.m_strMarketID = "LB";
				if (D.L)
				{
					Debug.LogError("Lebi m_strMarketID:" + req.m_strMarketID + "Lebi m_strLeviBilling : " + req.m_strLeviBilling);
				}
			}
			else
			{
				req.m_strGoogleReceipt = args[35];
				req.m_strGoogleSignature = args[36];
				req.m_strMarketID = "GO";
			}
		}
		else if (D.L)
		{
			Debug.LogError("PluginInApp_EndBuySuccess: unknown store=" + Store.Google);
		}
		// The reply goes to Delegate_ResPurchaseEnd; the purchase event here parses the store's
		// formatted price string as a number.
		PhpManager.Instance.SendRequest(req, new FishingReqPurchaseEnd2.ResFunc(this.Delegate_ResPurchaseEnd));
		Fiksu.UploadPurchaseEvent(string.Empty, double.Parse(req.m_strPrice), "USD");
	}

	private void PluginInApp_EndBuyFailed()
	{
		if (D.L)
		{
			Debug.LogError("PluginInApp_EndBuyFailed");
		}
		// Failure feedback is shown by a coroutine rather than at once.
		base.StartCoroutine(this.PluginInApp_EndBuyFailedAfter("#BuyWaitFail"));
	}

	/// <summary>
	/// A cancel only undoes the input lock and loading indicator; no message is shown.
	/// </summary>
	private void PluginInApp_EndBuyCancel()
	{
		if (D.L)
		{
			Debug.LogWarning("PluginInApp_EndBuyCancel");
		}
		UIManager.SafeUnlockInput();
		PluginManager.Instance.HideLoading();
	}

	private IEnumerator PluginInApp_EndBuyFailedAfter(string text)
	{
		if (D.L)
		{
			Debug.Log("PluginInApp_EndBuyFailedAfter 1");
		}
		// Waits half a second before unlocking input and hiding the loading indicator, then
		// another half second before showing the failure popup with the given text.
		yield return new WaitForSeconds(0.5f);
		if (D.L)
		{
			Debug.Log("PluginInApp_EndBuyFailedAfter 2");
		}
		UIManager.SafeUnlockInput();
		PluginManager.Instance.HideLoading();
		yield return new WaitForSeconds(0.5f);
		PopupCamera.InstantiateSimple(text);
		if (D.L)
		{
			Debug.Log("PluginInApp_EndBuyFailedAfter 3");
		}
		yield break;
	}

	/// <summary>
	/// Signature of the parameterless m_delBuyEnd callback.
	/// </summary>
	public delegate void DelegateBuyEnd();
}
