/*
 * Shows a limited-time offer popup for one item box. Init loads the item icon and fills the price,
 * discount and description texts, using either the normal or the special discount layout. ShowNow
 * pushes the popup onto PopupCameraManager after a short delay and fades in a black backdrop.
 * While the popup is open, Update advances the backdrop animation and, while event time remains,
 * spins a glow and refreshes a countdown to the end date. Button choices go to the caller through
 * m_delCommand; Hide pops and destroys the popup, then invokes m_delClose.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PopupEvent2Camera : MonoBehaviour, IPopupCamera
{
	public Camera m_camera;
	public UIPanel m_panel;

	public SpriteRoot m_imgBlack;
	public SpriteRoot m_imgCancelLine1, m_imgCancelLine2, m_imgCancelLine3;

	public Transform m_tmIconPos;
	public Transform m_tmStarGlow;
	public GameObject m_objPriceParent;
	public GameObject m_objOriginalPrice;
	public GameObject m_objEventPrice;
	public GameObject m_objSpecialPrice;

	public GameObject m_objGold1, m_objGold2, m_objGold3;
	public GameObject m_objCash1, m_objCash2, m_objCash3;

	public SpriteText m_textPopupTitle;
	public SpriteText m_textItemName;
	public SpriteText m_textOriginalPrice;
	public SpriteText m_textEventPrice;
	public SpriteText m_textSpecialPrice;
	public SpriteText m_textEvent;
	public SpriteText m_textSpecialEvent;
	public SpriteText m_textDesc;
	public SpriteText m_textRemainTimeDesc;
	public SpriteText m_textItemInfoDesc;
	public SpriteText m_textDiscountRate;
	public SpriteText m_textOff;
	public SpriteText m_textBtnLater;
	public SpriteText m_textBtnYes;

	DateTime m_startDate;
	DateTime m_endDate;
	ItemBoxData m_data;
	/// <summary>
	/// Price the user is charged. SetInfo overwrites it with m_iBuyCash1 or m_iBuyCash2, and
	/// GetEventItemPrice and the item info popup read it.
	/// </summary>
	int m_iItemPrice = 9999;
	/// <summary>
	/// Set by Init. It is cleared once the countdown passes m_endDate, which stops both the glow
	/// rotation and further countdown updates.
	/// </summary>
	bool m_bRemainTime;
	string m_strEventID;

	public Camera GetCamera()
	{
		return m_camera;
	}

	/// <summary>
	/// Stays Empty until Init builds the real animation, so Update can call it safely before Init.
	/// </summary>
	TimeAnimation m_aniBlack = TimeAnimation.Empty;

	/// <summary>
	/// Callback for m_aniBlack. The backdrop alpha is half of v, so v = 1 gives 0.5. On Show the
	/// backdrop is enabled and stretched to 1.1 times full size; on EndHide it is disabled.
	/// </summary>
	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

		if (ani == TimeAnimation.Ani.Show)
		{
			m_imgBlack.gameObject.SetActive(true);
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	#region CALLBACK
	public void OnEscape()
	{
		if (D.L) Debug.Log("OnEscape");

		Hide();
	}
	/// <summary>
	/// Opens the item info popup with the total cash and the current event price. Confirming there
	/// closes that popup and reports a Yes through m_delCommand, as if this popup's Yes button had
	/// been pressed.
	/// </summary>
	public void OnItemInfo()
	{
		if (D.L) Debug.Log("OnItemInfo");

		PopupBoxItemInfoCamera popup = PopupBoxItemInfoCamera.Instantiate();

		popup.SetCashPrice(m_data.m_iTotalCash, m_iItemPrice);
		popup.m_delCommand = (bOK) =>
		{
			popup.Hide();
			if (bOK)
			{
				if (D.L) Debug.Log("OnItemInfo Yes");

				m_delCommand(this, false, true);
			}
		};
		popup.Show(m_data);
	}
	#endregion

	#region MONO
    void Start()
    {
    }
    void Update()
    {
        m_aniBlack.Update();

		if(m_bRemainTime)
		{
			// The angle scales with frame time, so the spin speed does not depend on frame rate.
			m_tmStarGlow.RotateAround(Vector3.forward, Time.deltaTime);
			UpdateRemainTimeText();
		}
    }
	#endregion

	/// <summary>
	/// OnNo sends (false, false), OnLater sends (true, false), and OnYes and the item info
	/// confirmation send (false, true).
	/// </summary>
	public delegate void DelegateCommand(PopupEvent2Camera popup, bool bLater, bool bYes);
	public DelegateCommand m_delCommand;
	public delegate void DelegateClose();
	public DelegateClose m_delClose;

	public void Init(string strEventID, ItemBoxData data, DateTime eventEndDate, bool bSpecialDiscount)
	{
		if(D.L) Debug.Log("PopupEvent2Camera Init");

		UnityUtil.SetButtonScript(this);
		m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));

		m_bRemainTime = true;
		m_strEventID = strEventID;
		m_data = data;
		m_endDate = eventEndDate;
		
		////////////////////////////////////////
		m_textItemName.LocalizedText = Localization.Get(m_data.m_strID);

		m_tmIconPos.gameObject.SetActive(true);

		// If the icon is missing, an error is logged and the popup is shown without an icon.
		UnityEngine.Object icon = Resources.Load(GameData.GetIconPath(m_data.m_strID));
		if (null == icon)
		{
			if (D.L) Debug.LogError("Load icon error! : " + m_data.m_strID);
		}
		else
		{
			GameObject objIcon = Instantiate(icon) as GameObject;
			Transform trIcon = objIcon.transform;
			trIcon.parent = m_tmIconPos;
			trIcon.localScale = Vector3.one;
			trIcon.localPosition = new Vector3(0f, 0f, -1f);
		}

		// Only the gold markers are hidden here; the cash markers keep their prefab state.
		m_objGold1.SetActive(false);
		m_objGold2.SetActive(false);
		m_objGold3.SetActive(false);

		// The defaults must come first, because SetInfo then overwrites the button text, the
		// description and the special event label.
		SetDefaultLocalization();

		SetInfo(bSpecialDiscount);
	}

	public int GetEventItemPrice() { return m_iItemPrice; }

	void SetDefaultLocalization()
	{
		string popupTitle = string.Format("{0}!", Localization.Get("#EventLimitedTitle"));
		m_textPopupTitle.LocalizedText = popupTitle;
		m_textDesc.LocalizedText = "#StarterEvent";
		m_textEvent.LocalizedText = string.Format("({0})", Localization.Get("#EventApply"));
		m_textSpecialEvent.LocalizedText = string.Format("({0})", Localization.Get("#SpecialEventApply"));
		m_textBtnLater.LocalizedText = "#ButtonLater";
		m_textBtnYes.LocalizedText = "999";
		m_textItemInfoDesc.LocalizedText = "#EventItemInfoDESC";
	}

	void SetInfo(bool bSpecialDiscount)
	{
		if (bSpecialDiscount)
		{
			SetSpecialEventPrice();
		}
		else
		{
			SetNormalEventPrice();
		}
	}

	/// <summary>
	/// Two-price layout: the struck-through total cash and the charged m_iBuyCash1. For example,
	/// with a total of 100 and m_iBuyCash1 of 60, the event price slot shows 100 with a cancel
	/// line, and the special slot and Yes button show 60. The discount rate is read from the data,
	/// not computed.
	/// </summary>
	void SetNormalEventPrice()
	{
		float fOriginalPrice = 0.0f;
		float fEventPrice = 0.0f;

		// A total cash of zero or less is shown as zero.
		if (m_data.m_iTotalCash > 0)
		{
			fOriginalPrice = m_data.m_iTotalCash;
		}
		
		m_iItemPrice = m_data.m_iBuyCash1;
		fEventPrice = m_iItemPrice;

		m_textBtnYes.LocalizedText = Localization.GetRealCurrency(fEventPrice);

		// The original price slot and event label are hidden because this layout shows only two
		// prices.
		m_objOriginalPrice.SetActive(false);
		m_textEvent.gameObject.SetActive(false);
		m_textEventPrice.Text = Localization.GetRealCurrency(fOriginalPrice);
		m_textSpecialPrice.Text = Localization.GetRealCurrency(fEventPrice);
		m_textSpecialEvent.LocalizedText = string.Format("({0})", Localization.Get("#EventApply"));

		m_textDiscountRate.Text = string.Format("{0}%", m_data.m_iBuyDiscountRate1);
		m_textOff.Text = "OFF";

		// Each cancel line is sized to its text's width plus 5, so it spans the text it crosses
		// out.
		m_imgCancelLine1.SetSize(m_textEventPrice.TotalWidth + 5, m_imgCancelLine1.height);
		m_imgCancelLine2.SetSize(m_textSpecialEvent.TotalWidth + 5, m_imgCancelLine2.height);
		m_imgCancelLine1.UpdateCamera();
		m_imgCancelLine2.UpdateCamera();

		Vector3 pos = m_objPriceParent.transform.localPosition;
		// Only this layout moves the price block, to y = 20. The special layout keeps the prefab
		// position.
		pos.y = 20f;
		m_objPriceParent.transform.localPosition = pos;

		m_textRemainTimeDesc.LocalizedText = string.Empty;
		ItemBoxData dataNoblesse = GameData.GetItemBox("box_0001_04");

		// Event IDs not listed here keep the description set by SetDefaultLocalization.
		switch(m_strEventID)
		{
			case "EV_PACK2":
			{
				m_textDesc.LocalizedText = "#StarterEvent";
			}
			break;
			case "EV_PACK3":
			{
				m_textDesc.LocalizedText = "#PremiumEvent1";
			}
			break;
			case "EV_PACK4":
			{
				if (dataNoblesse.m_iShopOrder == -999)
				{
					m_textDesc.LocalizedText = "#NoblesseEventDesc1";
				}
				else
				{
					m_textDesc.LocalizedText = "#NoblesseEventDesc2";
				}
			}
			break;
		}
	}

	/// <summary>
	/// Three-price layout: total cash, m_iBuyCash1 and the charged m_iBuyCash2. For example, 100,
	/// 60 and 40 show 100 and 60 struck through, with 40 on the special slot and on the Yes button.
	/// </summary>
	void SetSpecialEventPrice()
	{
		float fOriginalPrice = 0.0f;
		float fEventPrice = 0.0f;
		float fSpecialPrice = 0.0f;

		if (m_data.m_iTotalCash > 0)
		{
			fOriginalPrice = m_data.m_iTotalCash;
		}

		fEventPrice = m_data.m_iBuyCash1;
		m_iItemPrice = m_data.m_iBuyCash2;
		fSpecialPrice = m_iItemPrice;

		m_textBtnYes.LocalizedText = Localization.GetRealCurrency(fSpecialPrice);

		m_textOriginalPrice.Text = Localization.GetRealCurrency(fOriginalPrice);
		m_textEventPrice.Text = Localization.GetRealCurrency(fEventPrice);
		m_textSpecialPrice.Text = Localization.GetRealCurrency(fSpecialPrice);

		m_textDiscountRate.Text = string.Format("{0}%", m_data.m_iBuyDiscountRate2);
		m_textOff.Text = "OFF";

		m_imgCancelLine1.SetSize(m_textOriginalPrice.TotalWidth + 15, m_imgCancelLine1.height);
		m_imgCancelLine2.SetSize(m_textEventPrice.TotalWidth + 15, m_imgCancelLine2.height);
		// The third cancel line crosses out the event label.
		m_imgCancelLine3.SetSize(m_textEvent.TotalWidth + 1, m_imgCancelLine3.height);
		m_imgCancelLine1.UpdateCamera();
		m_imgCancelLine2.UpdateCamera();
		m_imgCancelLine3.UpdateCamera();

		// This fixed clock is shown only until the first Update replaces it with the live
		// countdown.
		m_textRemainTimeDesc.LocalizedText = Localization.Get("#EventRemainTimeDESC", "72:00:00");

		ItemBoxData dataNoblesse = GameData.GetItemBox("box_0001_04");

		switch (m_strEventID)
		{
			case "EV_PACK2":
			{
				m_textDesc.LocalizedText = "#EventItemInfoDESC";
			}
			break;
			case "EV_PACK3":
			{
				m_textDesc.LocalizedText = "#PremiumEvent2";
			}
			break;
			case "EV_PACK4":
			{
				if (dataNoblesse.m_iShopOrder == -999)
				{
					m_textDesc.LocalizedText = "#NoblesseEventDesc1";
				}
				else
				{
					m_textDesc.LocalizedText = "#NoblesseEventDesc2";
				}
			}
			break;
		}
	}

	/// <summary>
	/// Days are folded into the hours so the clock can exceed 24 hours. For example, 1 day, 2 h, 3
	/// m and 4 s gives 26:03:04, wrapped in white and then grey colour tags. The end date is
	/// compared with local DateTime.Now.
	/// </summary>
	void UpdateRemainTimeText()
	{
		long difference = m_endDate.Ticks - DateTime.Now.Ticks;
		if (difference > 0L)
		{
			m_bRemainTime = true;
			TimeSpan ts = TimeSpan.FromTicks(difference);
			int hours = ts.Days * 24;
			string clockText = string.Format("[#FFFFFF]{0:00}:{1:00}:{2:00}[#929292]", ts.Hours + hours, ts.Minutes, ts.Seconds);
			m_textRemainTimeDesc.LocalizedText = Localization.Get("#EventRemainTimeDESC", clockText);
		}
		else
		{
			if (D.L) Debug.Log("End event");

			// This runs once, because clearing m_bRemainTime stops Update from calling this method
			// again.
			UserInfo.Instance.AppendFirstEnter(m_strEventID, string.Empty);
			m_bRemainTime = false;
			m_textRemainTimeDesc.LocalizedText = string.Empty;
		}
	}

	public void ShowNow()
	{
		// The wait of 0.2 s inside ShowAfter delays both the push and the activation.
		StartCoroutine(ShowAfter());
	}

	public void Hide()
	{
		StartCoroutine(HideAfter());
	}

	IEnumerator ShowAfter()
	{
		yield return new WaitForSeconds(0.2f);

		PopupCameraManager.Push(this, GetType().ToString());
		gameObject.SetActive(true);

		m_aniBlack.Show(true);
		m_panel.BringIn();
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	IEnumerator HideAfter()
	{
		// Waits one frame, then pops, dismisses and destroys the popup. m_delClose runs after the
		// object has been destroyed.
		yield return null;

		PopupCameraManager.Pop(this);

		m_panel.Dismiss();
		m_aniBlack.Show(false);

		gameObject.SetActive(false);
		DestroyImmediate(gameObject);
		if (null != m_delClose)
			m_delClose();
	}

	/// <summary>
	/// Without a command delegate the popup stays open; otherwise the choice is reported first and
	/// then the popup hides.
	/// </summary>
	void OnNo()
	{
		if (null == m_delCommand)
			return;

		m_delCommand(this, false, false);

		Hide();
	}

	/// <summary>
	/// Neither Later nor Yes hides the popup, so closing it is up to the m_delCommand handler.
	/// </summary>
	void OnLater()
	{
		if (null == m_delCommand)
			return;

		m_delCommand(this, true, false);
	}

	void OnYes()
	{
		if (null == m_delCommand)
			return;

		m_delCommand(this, false, true);
	}

	/// <summary>
	/// Loads the popup prefab and clones it. If the clone lacks this component, the clone is
	/// destroyed and null is returned.
	/// </summary>
	public static PopupEvent2Camera Instantiate()
	{
		UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupEvent2Camera");
		GameObject go = Instantiate(obj) as GameObject;
		PopupEvent2Camera popup = go.GetComponent<PopupEvent2Camera>();
		if (null == popup)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupEvent2Camera) -> GetComponent<PopupEvent2Camera>() fail");
			Destroy(go);
			return null;
		}
		return popup;
	}
}
