/*
 * Shows the detail popup for one owned item, identified by m_nItemUID. Instances must come from
 * the static Show, because it alone sets m_show, and Start destroys any object without it. Start
 * builds the fade animation and calls UpdateUI, which rebuilds m_data from UserInfo and refreshes
 * the list row, rod option rows, icon, name and button states. ShowAfter then pushes the popup
 * onto PopupCameraManager and animates it in. Buy and repair send a request and call UpdateUI
 * again on success. Close, equip change and upgrade end in HideAfter, which reverses the show
 * sequence and destroys the object. A button's layer doubles as its state, and UpdateUI and
 * ShowAfter read it back later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupEquipDetailCamera : MonoBehaviour, IPopupCamera
{
	public GameObject m_prefabContents;
	public SpriteRoot m_imgBlack;
	public UIPanel m_panel;
	public UIButton m_btnBuyMore;
	public UIButton m_btnClose;
	public UIButton m_btnEquipChange;
	public SpriteRoot m_imgIcon;
	public SpriteRoot m_imgIconOutline;
	public UIScrollList m_list;
	public SpriteText m_textName;
	public GameObject m_goRodOption;

	/// <summary>
	/// Must be set by the caller before Start runs, because UpdateUI looks the item up by this id.
	/// </summary>
	[HideInInspector]
	public long m_nItemUID;
	/// <summary>
	/// These default to empty lambdas, so they can be invoked without null checks.
	/// </summary>
	public PopupDelegateUpdateUI m_delegateUpdateUI = () => {};
	public PopupDelegateAction m_delegateEquipChange = () => {};
	public PopupDelegateAction m_delegateUpgradeGuide = () => {};

	public const float PanelAnimationTime = 0.3f;
	private const int LayerNGUI = 8;
	private const int LayerNGUIDisable = 13;
	private const int LayerNGUIHidden = 14;
	/// <summary>
	/// Replaced with the real fade in Start, so Update can call it safely before that.
	/// </summary>
	private TimeAnimation m_aniBlack = TimeAnimation.Empty;
	private ShopItemData m_data;
	/// <summary>
	/// Caches the path of the loaded icon, so UpdateUI reloads the icon only when the path changes.
	/// </summary>
	private string m_strIcon = string.Empty;
	private PopupShopV7Contents2 m_contents;
	private GameObject m_goIcon = null;
	/// <summary>
	/// Set only by Show; Start destroys the object when it is still false.
	/// </summary>
	private bool m_show = false;

	/// <summary>
	/// Five reusable option rows are created in Awake and filled or hidden by UpdateUI.
	/// </summary>
	private PopupRodOptionItem[] m_arrRodOption = null;
	private List<RodOptionValue> m_listRodOption = null;

	public Camera GetCamera()
	{
		return camera;
	}

	public void OnEscape()
	{
		OnClose();
	}

	/// <summary>
	/// Clones the m_goRodOption template five times under the same parent. Each clone sits 7 units
	/// lower than the one before, so row 3 is at the template's y minus 21. The template is then
	/// deactivated and the clones stay hidden until UpdateUI fills them.
	/// </summary>
	private void Awake()
	{
		UnityUtil.CheckRenderCamera(this, camera);

		m_btnBuyMore.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnEquipChange.transitions = UnityUtil.DefaultButtonAnimation();


		m_arrRodOption = new PopupRodOptionItem[5];
		for (int i = 0; i < m_arrRodOption.Length; ++i)
		{
			GameObject goPopupRodOption = Instantiate(m_goRodOption) as GameObject;
			m_arrRodOption[i] = new PopupRodOptionItem(goPopupRodOption, i);
			m_arrRodOption[i].m_tm.parent = m_goRodOption.transform.parent;
			m_arrRodOption[i].Show(false);
			Vector3 v = m_goRodOption.transform.localPosition;
			v.y -= i * 7;
			goPopupRodOption.transform.localPosition = v;
		}
		m_goRodOption.SetActive(false);
	}

	private void Start()
	{
		// This path is taken for objects not created through Show.
		if (!m_show)
		{
			if (D.L)
			{
				Debug.LogWarning("PopupEquipDetailCamera: Destroy");
			}
			else
			{
				// no log
			}

			Destroy(gameObject);
			return;
		}

		UnityUtil.SetButtonScript(this);

		m_btnEquipChange.LocalizedText = "#ButtonEquipChange";
		// Aligns the buy-more button vertically with the equip-change button.
		Vector3 vBuyMore = m_btnBuyMore.transform.localPosition;
		vBuyMore.y = m_btnEquipChange.transform.localPosition.y;
		m_btnBuyMore.transform.localPosition = vBuyMore;

		// The fade maps progress v to alpha v * 0.5, so a fully shown backdrop is half-opaque. On
		// BeginShow it resizes the backdrop to 1.1 times full size, activates it and centres it in
		// x and y. On EndHide it deactivates it.
		m_aniBlack = new TimeAnimation(0.2f, (float v, TimeAnimation.Ani ani) =>
		{
			m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
				m_imgBlack.gameObject.SetActive(true);
				Vector3 vPosition = m_imgBlack.transform.localPosition;
				vPosition.x = vPosition.y = 0;
				m_imgBlack.transform.localPosition = vPosition;
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_imgBlack.gameObject.SetActive(false);
			}
		});
		// Starts hidden, so ShowAfter can fade it in.
		m_aniBlack.HideJust();

		UpdateUI();

		StartCoroutine(ShowAfter());
	}

	private void Update()
	{
		m_aniBlack.Update();
	}

	/// <summary>
	/// Locks input for 0.5 s so the closing popup takes no further taps; HideAfter plays the press
	/// sound.
	/// </summary>
	private void OnClose()
	{
		PluginManager.LockInputTimer(0.5f);

		if (D.L)
		{
			Debug.Log("OnClose");
		}
		else
		{
			// no log
		}

		StartCoroutine(HideAfter());
	}

	private void OnBuyMore()
	{
		PluginManager.LockInputTimer(0.5f);

		if (D.L)
		{
			Debug.Log("OnBuyMore");
		}
		else
		{
			// no log
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		ShopItemData data = m_data;
		// A price of 0 means that currency is not offered, and the buy popup gets only the nonzero
		// prices.
		bool bCash = data.m_iCashPrice != 0;
		bool bGold = data.m_iGoldPrice != 0;
		long nItemUID = data.m_nItemUID;

		PopupShopBuyCamera popupBuy = PopupShopBuyCamera.Instantiate();
		popupBuy.TitleName = "#BuyMoreButton";
		popupBuy.IconPath = data.m_strIconPath;
		popupBuy.Grade = data.m_iGrade;
		popupBuy.m_textCount.Text = string.Format("x{0}", data.m_iBuyCount);
		popupBuy.ContentsText = Localization.Get("#S7_BuyItemQuestion", data.m_strName, ShopInfo.GetGradeColorStrOnBright(data.m_iGrade));
		if (bGold) popupBuy.GoldPrice = data.m_iGoldPrice;
		if (bCash) popupBuy.CashPrice = data.m_iCashPrice;
		popupBuy.m_delegateHide = (PopupShopBuyCamera a) => { };
		// Close only hides the buy popup. The two buy buttons send the purchase, leaving the popup
		// open until the reply.
		popupBuy.m_delegateCommand = (PopupShopBuyCamera.ButtonType b) =>
		{
			if (b == PopupShopBuyCamera.ButtonType.Close) popupBuy.Hide();
			else if (b == PopupShopBuyCamera.ButtonType.BuyCash) SendBuyPacket(popupBuy, true);
			else if (b == PopupShopBuyCamera.ButtonType.BuyGold) SendBuyPacket(popupBuy, false);
		};
		popupBuy.Show();
	}

	private void OnEquipChange()
	{
		PluginManager.LockInputTimer(0.5f);

		if (D.L)
		{
			Debug.Log("OnEquipChange");
		}
		else
		{
			// no log
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// The equip-change delegate runs before the hide sequence starts.
		m_delegateEquipChange();

		StartCoroutine(HideAfter());
	}

	private void OnUpgrade()
	{
		PluginManager.LockInputTimer(0.5f);

		if (D.L)
		{
			Debug.Log("OnUpgrade");
		}
		else
		{
			// no log
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		m_delegateUpgradeGuide();

		StartCoroutine(HideAfter());
	}

	private void OnRepair()
	{
		PluginManager.LockInputTimer(0.5f);

		if (D.L) Debug.Log("OnRepair");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		ShopItemData data = m_data;

		PopupShopBuyCamera popup = PopupShopBuyCamera.Instantiate();
		popup.IconPath = data.m_strIconPath;
		popup.Grade = data.m_iGrade;
		popup.TitleName = "#S7_Repair";
		// The question text begins with the grade colour tag and the item name, followed by a grey
		// line with the localized repair cost.
		popup.ContentsText = ShopInfo.GetGradeColorStr(data.m_iGrade) + data.m_strName + "\n[#C8C8C8]" + Localization.Get("#Repair_Question", data.m_iTotalRepairGoldPrice);
		popup.GoldPrice = data.m_iTotalRepairGoldPrice;
		// Any button other than BuyGold just hides the repair popup.
		popup.m_delegateCommand = (PopupShopBuyCamera.ButtonType b) =>
		{
			if (b == PopupShopBuyCamera.ButtonType.BuyGold)
				SendRepair(popup);
			else
				popup.Hide();
		};
		popup.Show();
	}

	private void SendRepair(PopupShopBuyCamera popup)
	{
		FishingReqBuyCashItem req = new FishingReqBuyCashItem();
		req.m_nItemUID = m_data.m_nItemUID;
		// The repair request sends m_iMaxDuration as the item count, together with the total
		// repair gold price.
		req.m_iItemCount = m_data.m_iMaxDuration;
		req.m_iGoldPrice = m_data.m_iTotalRepairGoldPrice;
		req.m_strAction = "REPAIR_ROD";

		PhpManager.Instance.SendRequest(req, (FishingResBuyCashItem res) =>
		{
			if (res.IsReturnFail)
			{
				// Code -3 offers the gold shop, and any other failure shows the database error
				// popup. In both cases the repair popup stays open.
				if (res.IsReturn(-3))
				{
					Popup_BuyFail_NotEnoughGold();
				}
				else
				{
					PopupCamera.InstantiateErrorResDbFail();
				}
				return;
			}

			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);

			// On success the UI is refreshed from UserInfo before the repair popup closes.
			UpdateUI();
			popup.Hide();
		});
	}

	private void SendBuyPacket(PopupShopBuyCamera popupBuy, bool is_cash)
	{
		ShopItemData data = m_data;
		long nItemUID = data.m_nItemUID;
		bool bGold = !is_cash;

		FishingReqBuyCashItem req = new FishingReqBuyCashItem();
		// Exactly one currency carries a price in the request; the other is sent as 0.
		req.m_iCashPrice = bGold ? 0 : data.m_iCashPrice;
		req.m_iGoldPrice = bGold ? data.m_iGoldPrice : 0;
		req.m_strAction = "BUY_ITEM";
		req.m_nItemUID = nItemUID;
		req.m_strItemID = data.m_strItemID;
		req.m_iItemCount = data.m_iBuyCount;

		PhpManager.Instance.SendRequest(req, (FishingResBuyCashItem res) =>
		{
			if (res.IsReturnFail)
			{
				// Codes -2 and -3 keep the buy popup open behind the shortage message, and other
				// failures close it before showing the generic error.
				if (res.IsReturn(-2))
				{
					Popup_BuyFail_NotEnoughCash();
				}
				else if (res.IsReturn(-3))
				{
					Popup_BuyFail_NotEnoughGold();
				}
				else
				{
					popupBuy.Hide();
					Popup_BuyFail();
				}
				return;
			}

			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);

			// data is the m_data captured when this method ran; the UpdateUI call below replaces
			// m_data with a new object built from UserInfo.
			if (GameData.IsLure(data.m_strItemID))
			{
				ItemBaitData itemBaitData = GameData.GetItemLure(data.m_strItemID);
				data.m_iHaveCount += itemBaitData.m_iCount;
			}
			else if (GameData.IsLine(data.m_strItemID))
			{
				ItemLineData itemLineData = GameData.GetItemLine(data.m_strItemID);
				data.m_iHaveCount += itemLineData.m_iCount;
			}

			popupBuy.Hide();
			UpdateUI();

			PopupCamera popupComplete = PopupCamera.Instantiate();
			popupComplete.m_textContents.LocalizedText = "#BuyComplete";
			popupComplete.m_buttonYes.LocalizedText = "#QuestDone_OK";
			popupComplete.m_delegateHide = (PopupCamera a) => { };
			popupComplete.m_delegateCommand = (PopupCamera a, bool b) =>
			{
				popupComplete.Hide();
			};
			popupComplete.Show();
		});
	}

	private void UpdateUI()
	{
		// m_data is rebuilt on every call, so earlier references to it no longer follow the
		// popup's state.
		FishingItem fishingItem = UserInfo.Instance.GetItem(m_nItemUID);
		m_data = ShopItemData.Create(fishingItem.m_strItemID);
		m_data.UpdateMyItem(fishingItem);

		m_delegateUpdateUI();

		bool bRod = m_data.m_category == Category.Rod;
		bool bReel = m_data.m_category == Category.Reel;
		bool bLure = m_data.m_category == Category.Lure;
		bool bFishingLine = m_data.m_category == Category.Line;
		bool bCash = m_data.m_iCashPrice != 0;
		bool bGold = m_data.m_iGoldPrice != 0;

		// list
		m_list.ClearList(true);
		// The scroll list is cleared and rebuilt with exactly one contents row for this item.
		IUIListObject item = m_list.CreateItem(m_prefabContents);
		m_contents = (item as Component).gameObject.GetComponent<PopupShopV7Contents2>();
		m_contents.Set(m_data, Box.MyKit);

		List<SpriteText> arrSpriteText = new List<SpriteText>();
		// Options fill rows from 0 upward, and the remaining rows are hidden. For example, 2
		// options show rows 0 and 1 and hide rows 2 to 4. The loop is bounded by the five rows, so
		// options beyond the fifth are not shown.
		m_listRodOption = GameData.ParsingRodOption(m_data.m_strRodOption);
		for (int i = 0; i < m_arrRodOption.Length; ++i)
		{
			if (i < m_listRodOption.Count)
			{
				m_arrRodOption[i].Set(m_listRodOption[i], this);
				m_arrRodOption[i].Show(true);
				m_arrRodOption[i].PlayReady();
				m_arrRodOption[i].Play(1.0f);

				arrSpriteText.Add(m_arrRodOption[i].m_text);
			}
			else
			{
				m_arrRodOption[i].Show(false);
			}
		}

		if (arrSpriteText.Count > 0)
		{
			// All shown option texts are resized together, using the first text's character size.
			SpriteText[] arrResizeSpriteText = arrSpriteText.ToArray();
			float characterSize = arrSpriteText[0].characterSize;
			Localization.ResizeToSinglelineLocalizeText(arrResizeSpriteText, characterSize);
		}

		// icon
		if (m_strIcon != m_data.m_strIconPath)
		{
			// Any previous icon instance is destroyed before the new path is loaded.
			if (m_goIcon != null)
			{
				Destroy(m_goIcon);
				m_goIcon = null;
			}

			m_strIcon = m_data.m_strIconPath;

			Object objRes = Resources.Load(m_data.m_strIconPath);
			// When loading fails there is no icon, but m_strIcon already holds the new path, so
			// later calls do not retry it.
			if (objRes == null)
			{
				if (D.L)
				{
					Debug.LogError("PopupEquipDetailCamera fail: load icon, path=" + m_data.m_strIconPath);
				}
				else
				{
					// no log
				}
			}
			else
			{
				m_goIcon = Instantiate(objRes) as GameObject;
				m_goIcon.transform.parent = m_imgIcon.transform;
				m_goIcon.transform.localPosition = new Vector3(0, 0, -0.5f);
				m_goIcon.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				m_goIcon.layer = LayerNGUIDisable;
				UnityUtil.ResizeIcon(m_goIcon);
			}
		}

		// grade
		m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor(m_data.m_iGrade);

		// name
		m_textName.LocalizedText = m_data.m_strName;

		// buy more, equip change 위치
		if (bLure || bFishingLine)
		{
			// Buy-more is shown only for lure or line items that have a gold or cash price and are
			// consumable; its label includes the buy count.
			bool bBuy = bGold || bCash;
			if (bBuy && m_data.m_bConsumable)
			{
				UnityUtil.SetLayerRecursively(m_btnBuyMore, LayerNGUI);
				m_btnBuyMore.LocalizedText = Localization.Get("#S7_BuyMore", m_data.m_iBuyCount);
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_btnBuyMore, LayerNGUIHidden);
			}
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_btnBuyMore, LayerNGUIHidden);
		}

		// When buy-more is not on the visible layer, the equip-change button is centred at x = 0.
		if (m_btnBuyMore.gameObject.layer == LayerNGUI)
		{
			// no chage
		}
		else
		{
			Vector3 vPos = m_btnEquipChange.transform.localPosition;
			vPos.x = 0;
			m_btnEquipChange.transform.localPosition = vPos;
		}

		// rod repair button
		UIButton btn = m_contents.m_btnRodRepair;
		if (bRod || bReel)
		{
			string strRepair = m_data.m_bRepairable ? "#S7_Repair" : "#S7_RepairDisable";
			btn.LocalizedText = strRepair;
			// Repair is active only when the item is repairable, consumable and below full
			// duration. For example, 80/100 enables it, while 100/100 dims it to alpha 0.5 on the
			// disabled layer.
			if (m_data.m_bRepairable && m_data.m_bConsumable && m_data.m_iDuration < m_data.m_iMaxDuration)
			{
				Color cMenuButtonNormalState = new Color(1f, 1f, 1f, 1f);
				btn.SetColor(cMenuButtonNormalState);
				btn.spriteText.SetColor(cMenuButtonNormalState);
				UnityUtil.SetLayerRecursively(btn, LayerNGUI);
				btn.scriptWithMethodToInvoke = this;
			}
			else
			{
				Color cMenuButtonDiabledState = new Color(1f, 1f, 1f, 0.5f);
				btn.SetColor(cMenuButtonDiabledState);
				btn.spriteText.SetColor(cMenuButtonDiabledState);
				UnityUtil.SetLayerRecursively(btn, LayerNGUIDisable);
			}
		}
		else
		{
			btn.LocalizedText = "#S7_RepairDisable";
			UnityUtil.SetLayerRecursively(btn, LayerNGUIHidden);
		}

		// rod upgrade button
		btn = m_contents.m_btnRodUpgrade;
		if (bRod || bReel)
		{
			// Checks whether the next upgrade level, m_iUpgrade + 1, exists for this item. A
			// dimmed upgrade button goes to the hidden layer, not the disabled one, so ShowAfter's
			// fade does not touch it.
			bool bCanUpgrade = GameData.CanUpgrade(m_data.m_strItemID, m_data.m_iUpgrade + 1);
			btn.LocalizedText = "#S7_UpgradeTitle";
			if (bCanUpgrade && m_data.m_bConsumable)
			{
				Color cMenuButtonNormalState = new Color(1f, 1f, 1f, 1f);
				btn.SetColor(cMenuButtonNormalState);
				btn.spriteText.SetColor(cMenuButtonNormalState);
				UnityUtil.SetLayerRecursively(btn, LayerNGUI);
				btn.scriptWithMethodToInvoke = this;
			}
			else
			{
				Color cMenuButtonDiabledState = new Color(1f, 1f, 1f, 0.5f);
				btn.SetColor(cMenuButtonDiabledState);
				btn.spriteText.SetColor(cMenuButtonDiabledState);
				UnityUtil.SetLayerRecursively(btn, LayerNGUIHidden);
			}
		}
		else
		{
			// no chage
		}
	}

	/// <summary>
	/// The order is: register with the manager, wait one frame, fade in the backdrop, then bring in
	/// the panel. A repair button on the disabled layer then has its alpha ramped from 0 up to the
	/// 0.5 that UpdateUI set, over 0.31 s.
	/// </summary>
	private IEnumerator ShowAfter()
	{
		PopupCameraManager.Push(this, GetType().ToString());

		yield return null;

		m_aniBlack.Show(true);
		yield return new WaitForSeconds(m_aniBlack.Max);

		m_panel.BringIn();

		if (m_contents.m_btnRodRepair.gameObject.layer == LayerNGUIDisable)
		{
			TimeHolder timer = new TimeHolder(0.31f);
			do
			{
				timer.Update();
				Color c = m_contents.m_btnRodRepair.Color;
				c.a = timer.Ratio * 0.5f;
				m_contents.m_btnRodRepair.Color = c;

				c = m_contents.m_btnRodRepair.spriteText.Color;
				c.a = timer.Ratio * 0.5f;
				m_contents.m_btnRodRepair.spriteText.Color = c;
				yield return null;
			} while (timer.IsLive);
		}
	}

	/// <summary>
	/// Reverses ShowAfter: unregister, wait one frame, dismiss the panel and wait
	/// PanelAnimationTime, fade out the backdrop, then destroy the popup.
	/// </summary>
	private IEnumerator HideAfter()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		PopupCameraManager.Pop(this);

		yield return null;

		m_panel.Dismiss();
		yield return new WaitForSeconds(PanelAnimationTime);

		m_aniBlack.Show(false);
		yield return new WaitForSeconds(m_aniBlack.Max);

		Destroy(gameObject);
	}

	private void Popup_BuyFail_NotEnoughGold()
	{
		// The link to the gold shop is offered only when EnableGoldShop is set; otherwise a plain
		// message is shown.
		if (PopupCashV2Camera.EnableGoldShop)
		{
			PopupCamera popupFail = PopupCamera.Instantiate();
			popupFail.m_delegateHide = (PopupCamera a) => { };
			popupFail.m_delegateCommand = (PopupCamera popup, bool yes) =>
			{
				popupFail.Hide();

				if (yes)
				{
					PopupCashV2Camera cash = PopupCashV2Camera.InstantiateGoldShop();
					cash.m_delegateClose = () => { };
					cash.Show();
				}
			};
			popupFail.m_textContents.LocalizedText = "#BuyWaitFail_NotEnoughGold";
			popupFail.m_buttonYes.LocalizedText = "#ButtonGetMoreGold";
			popupFail.Show();
		}
		else
		{
			PopupCamera.InstantiateSimple("#BuyWaitFail_NotEnoughGold");
		}
	}

	/// <summary>
	/// The popup is hidden first, and the cash shop opens only on yes.
	/// </summary>
	private void DelegatePopupGetMoreCash(PopupCamera popup, bool yes)
	{
		popup.Hide();

		if (yes)
		{
			// 캐시 팝업 enable
			PopupCashV2Camera cash = PopupCashV2Camera.InstantiateCashShop();
			cash.m_delegateClose = () => { };
			cash.Show();
		}
	}

	private void Popup_BuyFail_NotEnoughCash()
	{
		PopupCamera popupFail = PopupCamera.Instantiate();
		popupFail.m_delegateHide = (PopupCamera a) => { };
		popupFail.m_delegateCommand = DelegatePopupGetMoreCash;
		popupFail.m_textContents.LocalizedText = "#BuyWaitFail_NotEnoughCash";
		popupFail.m_buttonYes.LocalizedText = "#ButtonGetMoreCash";
		popupFail.Show();
	}

	private void Popup_BuyFail()
	{
		PopupCamera popupFail = PopupCamera.Instantiate();
		popupFail.m_textContents.LocalizedText = "#BuyWaitFail";
		popupFail.m_delegateHide = (PopupCamera a) => { };
		popupFail.m_delegateCommand = (PopupCamera a, bool b) =>
		{
			popupFail.Hide();
		};
		popupFail.Show();
	}

	/// <summary>
	/// Shows the tooltip for option row 0, built from that row's Key and anchored at its button;
	/// the sibling handlers do the same for rows 1 to 4.
	/// </summary>
	private void OnToopTip_0()
	{
		PopupRodOptionItem item = m_arrRodOption[0];
		string localizeKey = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(localizeKey, item.m_btn.transform, TextAnchor.LowerRight);
	}

	private void OnToopTip_1()
	{
		PopupRodOptionItem item = m_arrRodOption[1];
		string localizeKey = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(localizeKey, item.m_btn.transform, TextAnchor.LowerRight);
	}

	private void OnToopTip_2()
	{
		PopupRodOptionItem item = m_arrRodOption[2];
		string localizeKey = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(localizeKey, item.m_btn.transform, TextAnchor.LowerRight);
	}

	private void OnToopTip_3()
	{
		PopupRodOptionItem item = m_arrRodOption[3];
		string localizeKey = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(localizeKey, item.m_btn.transform, TextAnchor.LowerRight);
	}

	private void OnToopTip_4()
	{
		PopupRodOptionItem item = m_arrRodOption[4];
		string localizeKey = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(localizeKey, item.m_btn.transform, TextAnchor.LowerRight);
	}

	/// <summary>
	/// Returns null if the prefab fails to load, or if it lacks this component, in which case the
	/// instance is destroyed. Setting m_show lets Start keep the popup. The caller should then set
	/// m_nItemUID and the delegates before Start runs.
	/// </summary>
	public static PopupEquipDetailCamera Show()
	{
		Object prefab = Resources.Load("UI/PopupPanel/PopupEquipDetailCamera");
		if (null == prefab)
		{
			if (D.L)
			{
				Debug.LogError("Resources.Load(PopupEquipDetailCamera) fail");
			}
			else
			{
				// no log
			}
			return null;
		}

		GameObject goPopup = Instantiate(prefab) as GameObject;
		UnityUtil.SetLayerRecursively(goPopup, LayerNGUI);
		PopupEquipDetailCamera popup = goPopup.GetComponent<PopupEquipDetailCamera>();
		if (null == popup)
		{
			if (D.L)
			{
				Debug.LogError("Resources.Load(PopupEquipDetailCamera) -> GetComponent<PopupEquipDetailCamera>() fail");
			}
			else
			{
				// no log
			}
			Destroy(goPopup);
			return null;
		}

		popup.m_show = true;

		return popup;
	}
}
