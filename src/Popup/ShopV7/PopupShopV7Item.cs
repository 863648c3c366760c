/*
 * Builds and refreshes one entry of the shop or bag grid from a ShopItemData: its price, tag,
 * grade stars, icon, count text, quest mark and event countdown. Init stores the data and picks
 * the package or default layout, which decides which name text, cash text, tag transform and icon
 * parent the later methods write to. SetButtonSize records the slot size used to place the tag.
 * Start wires the button callbacks and sets m_start. UpdateUI sets m_update, and ForceUpdateUI
 * draws only once both flags are set, so Init must run first. Branches depend on the shared static
 * ShopPanel.s_box and ShopPanel.s_category, and Update pulses the tag animation and keeps the
 * event countdown ticking.
 */
using UnityEngine;

public class PopupShopV7Item : MonoBehaviour
{
	/// <summary>
	/// Final local scale of an instantiated icon; Aim items get the larger scaleIconHit instead.
	/// </summary>
	private static Vector3 scaleIcon = new Vector3(0.6f, 0.6f, 1.0f);
	private static Vector3 scaleIconHit = new Vector3(0.9f, 0.9f, 1.0f);
	/// <summary>
	/// C maps a 0-255 channel to 0-1, so these are opaque colors built from byte values.
	/// </summary>
	public static Color colorLight = new Color(C(255), C(246), C(221));
	public static Color colorDark = new Color(C(30), C(10), C(20));
	public static Color colorWood = new Color(C(116), C(67), C(26));

	// Button/Bkgd
	public UIButton m_button;
	public UIButton m_buttonLarge;
	// Cash
	public SpriteRoot m_imgCash;
	/// <summary>
	/// Points at m_textDefaultCash or m_textPackageCash depending on the layout chosen in Init; it
	/// is null until Init runs.
	/// </summary>
	private SpriteText m_textCash;
	public SpriteText m_textDefaultCash;
	public SpriteText m_textPackageCash;
	// Gold
	public SpriteRoot m_imgGold;
	public SpriteText m_textGold;
	// Lock Gold
	public SpriteRoot m_imgGoldLock;
	public SpriteText m_textGoldLock;
	// Event remain time
	public SpriteText m_textEventRemainTime;
	// Icon
	public SpriteRoot m_imgIcon;
	public SpriteRoot m_imgIconOutline;
	// Count
	public SpriteText m_textCount;
	// Name
	public SpriteRoot m_imgName;
	/// <summary>
	/// Set by Init to the item or package name text, like m_textCash.
	/// </summary>
	private SpriteText m_textName;
	public SpriteText m_textItemName;
	public SpriteText m_textPackageName;
	// Tab
	public SpriteRoot m_imgTab;
	public SpriteText m_textTab;
	public SpriteText m_textPackageTab;
	public SpriteText m_textGachaBtn;
	/// <summary>
	/// Parent for the loaded icon object: the package glow in package layout, otherwise the icon
	/// sprite's transform.
	/// </summary>
	private Transform m_tmItemPos;
	/// <summary>
	/// Tag transform repositioned by ForceUpdateUI; it is the package tag or the regular tab,
	/// chosen in Init.
	/// </summary>
	private Transform m_tmTag;
	public SpriteRoot m_btnGoGacha;
	public SpriteRoot m_imgGacha;
	public SpriteRoot m_imgGachaLock;
	public Transform m_tmPackItemGlow;
	public Transform m_tmPackageTag;

	public GameObject m_objPackage;
	public GameObject m_objItem;
	public GameObject m_objEventRemain;

	public GameObject m_objStar;
	public GameObject[] m_arrObjStar;
	public ParticleSystem m_particleTwinkle;


	[HideInInspector] public Tap m_tap;
	[HideInInspector] public ItemGrade m_grade;
	public ShopItemData m_data;
	/// <summary>
	/// Extra item ids a non-buying item quest may match in UpdateQuestMark; they take effect only
	/// if set before UpdateUI.
	/// </summary>
	private string m_strSubEquipQuestItem;
	private string m_strSubUpgradeQuestItem;
	/// <summary>
	/// Path of the currently loaded icon, so SetIcon reloads only when the data's icon path
	/// changes.
	/// </summary>
	private string m_strIcon = string.Empty;
	private GameObject m_goIcon;
	private GameObject m_objQuestMark;
	/// <summary>
	/// Both flags must be true before ForceUpdateUI draws: m_start is set in Start, m_update in
	/// UpdateUI, in whichever order they arrive.
	/// </summary>
	private bool m_start;
	private bool m_update;
	/// <summary>
	/// Set to true by UpdateEventInfo while an event countdown is running, and reported by
	/// GetPackageDisountState.
	/// </summary>
	private bool m_bPackageDiscount;
	/// <summary>
	/// Starts true so Update calls UpdateEventInfo every frame until an event is found expired or
	/// no event key applies.
	/// </summary>
	private bool m_bUpdateEventInfo = true;
	/// <summary>
	/// Width and height recorded by SetButtonSize; ForceUpdateUI uses them to pin the tag to the
	/// button's top-left corner.
	/// </summary>
	private Vector2 m_vBtnSize = Vector2.zero;
	private Vector3 m_vGachaIconPos;

	/// <summary>
	/// Drives the alpha of m_textPackageTab through the callback set in Init; it advances only for
	/// event or best items.
	/// </summary>
	private LoopAnimation m_aniTag = new LoopAnimation(0.7f);

	public enum Tap
	{
		None,
		New,
		Hot,
		Event,
		Sale
	}


	/// <summary>
	/// Sets outline colors, hooks both buttons to this component's methods and hides the go-gacha
	/// button until UpdateEventPrice shows it.
	/// </summary>
	private void Start()
	{
		m_textCount.OutlineLineColor = Color.black;
		m_textCount.OutlineTextColor = Color.white;

		UnityUtil.SetResize3x3(this);
		m_button.scriptWithMethodToInvoke = this;
		if (m_buttonLarge != null)
		{
			m_buttonLarge.scriptWithMethodToInvoke = this;
		}

		m_btnGoGacha.gameObject.SetActive(false);

		m_start = true;

		// The gacha icon's stored position is shifted left by the label width plus 9; for example,
		// a 30-wide label moves it by 39.
		float fWidth = m_textGachaBtn.TotalWidth + 9.0f;

		m_vGachaIconPos = m_imgGacha.transform.localPosition;

		m_vGachaIconPos.x -= fWidth;

		// Draws only if UpdateUI has already run; otherwise the first UpdateUI call does the
		// drawing.
		ForceUpdateUI();
	}

	private void Update()
	{
		if (m_data != null)
		{
			if (m_data.m_bEvent == true ||
				m_data.m_bBest == true)
			{
				m_aniTag.Update();
			}
		}
		// Keeps the countdown text current every frame while an event on this item is still
		// active.
		if (m_bUpdateEventInfo == true)
		{
			UpdateEventInfo();
		}
	}

	/// <summary>
	/// Ignored while the detail view is open, so the grid cannot open a second detail over the
	/// first.
	/// </summary>
	public void OnClick()
	{
		if (PopupShopV7Camera.Instance.m_detail.gameObject.activeSelf == true)
		{
			if (D.L) Debug.LogError("PopupShopV7Item OnClick: not active, " + m_data.m_strItemID);
			return;
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupShopV7Camera.Instance.OnClick(this);
	}

	/// <summary>
	/// m_data must already be set by Init, because ForceUpdateUI and UpdateQuestMark read it.
	/// </summary>
	public void UpdateUI(System.Collections.Generic.List<QuestDataAndParam> listDoingQuest)
	{
		m_update = true;
		ForceUpdateUI();
		UpdateQuestMark(listDoingQuest);
	}

	void PlayParticleTwinkle(bool bPlay)
	{
		if (m_particleTwinkle == null)
		{
			return;
		}

		if (bPlay == true)
		{
			m_particleTwinkle.Play();
		}
		else
		{
			m_particleTwinkle.Stop();
		}
	}

	/// <summary>
	/// Chooses the layout from the current category, then starts the twinkle and tag animation only
	/// for event or best items. In package layout the tag shows only for those items; elsewhere it
	/// always shows.
	/// </summary>
	public void Init(ShopItemData data)
	{
		m_data = data;

		// 패키지 이벤트인가
		if (ShopPanel.s_category == Category.Package)
		{
			SetPackageItemUI();
			m_tmTag.gameObject.SetActive(m_data.m_bEvent | m_data.m_bBest);
			m_objEventRemain.SetActive(m_data.m_bEvent);
		}
		else
		{
			SetDefaultItemUI();
			m_tmTag.gameObject.SetActive(true);
		}

		if (m_data.m_bEvent == true ||
			m_data.m_bBest == true)
		{
			PlayParticleTwinkle(true);
			m_aniTag.Play();
		}
		else
		{
			PlayParticleTwinkle(false);
			m_aniTag.Stop();
		}

		// The animation value becomes the alpha of the package tab text, producing a fade in and
		// out.
		m_aniTag.SetAni((float v) =>
		{
			m_textPackageTab.Color = new Color(1.0f, 1.0f, 1.0f, v);
		});
	}

	/// <summary>
	/// Redirects the shared references (icon parent, tag, name, cash) to the package widgets.
	/// </summary>
	private void SetPackageItemUI()
	{
		m_objPackage.SetActive(true);
		m_objItem.SetActive(false);

		Transform tmPackage = m_objPackage.transform;
		tmPackage.localScale = Vector3.one;

		m_tmItemPos = m_tmPackItemGlow;
		m_tmTag = m_tmPackageTag;
		m_textName = m_textPackageName;
		m_textCash = m_textPackageCash;
	}

	/// <summary>
	/// m_objPackage may be absent here, and it is both zero-scaled and deactivated when present.
	/// </summary>
	private void SetDefaultItemUI()
	{
		if (m_objPackage != null)
		{
			m_objPackage.transform.localScale = Vector3.zero;
			m_objPackage.SetActive(false);
		}
		m_objItem.SetActive(true);

		m_tmItemPos = m_imgIcon.transform;
		m_tmTag = m_imgTab.transform;
		m_textName = m_textItemName;
		m_textCash = m_textDefaultCash;
	}

	/// <summary>
	/// Package slots use the large button at 1.2 times the regular button's height (a height of 40
	/// gives 48) and hide the regular one. Call this before UpdateUI so the tag position uses the
	/// real size.
	/// </summary>
	public void SetButtonSize(float fWidth)
	{
		m_vBtnSize.x = fWidth;

		if (ShopPanel.s_category == Category.Package)
		{
			m_buttonLarge.width = fWidth;
			m_buttonLarge.height = m_button.height * 1.2f;
			m_vBtnSize.y = m_buttonLarge.height;

			m_button.gameObject.SetActive(false);
			m_buttonLarge.gameObject.SetActive(true);

			m_buttonLarge.SetCustomMeshResize3x3();
		}
		else
		{
			m_button.width = fWidth;
			m_vBtnSize.y = m_button.height;

			m_button.gameObject.SetActive(true);

			m_button.SetCustomMeshResize3x3();
		}
	}

	/// <summary>
	/// Rebuilds the quest marker: it destroys the old one, then scans the doing quests of category
	/// "item". Buying quests match this item id only in the shop box. Other conditions match the
	/// item id or either sub id only outside the shop. Comparisons ignore case, and the first match
	/// ends the scan.
	/// </summary>
	private void UpdateQuestMark(System.Collections.Generic.List<QuestDataAndParam> listDoingQuest)
	{
		if (m_objQuestMark != null)
		{
			DestroyImmediate(m_objQuestMark);
		}

		bool bIsQuestTargetAtThisBox = false;

		string strCompareItemId = m_data.m_strItemID;

		foreach (QuestDataAndParam param in listDoingQuest)
		{
			if (param.m_data.m_strCategory != "item")
			{
				continue;
			}

			if (param.m_data.m_strPerformCondition == "buying")
			{
				if (string.Compare(strCompareItemId, param.m_data.m_strPerformTarget, true) == 0 &&
					ShopPanel.s_box == Box.Shop)
				{
					bIsQuestTargetAtThisBox = true;
					break;
				}
			}
			else
			{
				if (string.Compare(strCompareItemId, param.m_data.m_strPerformTarget, true) == 0 ||
					string.Compare(m_strSubEquipQuestItem, strCompareItemId, true) == 0 ||
					string.Compare(m_strSubUpgradeQuestItem, strCompareItemId, true) == 0)
				{
					if (ShopPanel.s_box != Box.Shop)
					{
						bIsQuestTargetAtThisBox = true;
						break;
					}
				}
			}
		}

		if (bIsQuestTargetAtThisBox == false)
		{
			return;
		}

		float fX = m_imgIcon.width * (0.5f);
		float fY = m_imgIcon.height * (0.5f);

		// The marker sits under the icon at y equal to half the icon height; for example, an icon
		// 40 high gives y = 20.
		m_objQuestMark = UnityUtil.LoadQuestMark(m_imgIcon.transform, new Vector3(8.5f, fY, -2f));
	}

	public void SetSubEquipQuestItemId(string strSubEquipQuestItem)
	{
		m_strSubEquipQuestItem = strSubEquipQuestItem;
	}

	public void SetSubUpgradeQuestItemId(string strSubUpgradeQuestItem)
	{
		m_strSubUpgradeQuestItem = strSubUpgradeQuestItem;
	}

	/// <summary>
	/// Tag placement example: a 200 by 48 button gives x = -100.1 and y = 24.31, just past the
	/// top-left corner.
	/// </summary>
	private void ForceUpdateUI()
	{
		if (m_start == false)
		{
			return;
		}

		if (m_update == false)
		{
			return;
		}

		Vector3 vec = m_tmTag.localPosition;
		vec.x = ((m_vBtnSize.x / -2.0f) - 0.1f);
		vec.y = ((m_vBtnSize.y / 2.0f) + 0.31f);
		m_tmTag.localPosition = vec;

		// 컬러 변경
		if (ShopPanel.s_category == Category.Package)
		{
			if (m_buttonLarge != null)
			{
				m_buttonLarge.Color = ShopInfo.colorPackageBG;

				// Glow Img pos set
				float fWidth = m_tmPackItemGlow.GetComponent<SpriteRoot>().width * 1.4f;
				Vector3 vItemPos = m_tmPackItemGlow.localPosition;
				vItemPos.x = vec.x + fWidth;
				m_tmPackItemGlow.localPosition = vItemPos;
			}
		}
		else
		{
			m_button.Color = (ShopPanel.s_box == Box.MyKit) ? ShopInfo.colorBagBG : ShopInfo.colorShopBG;
		}

		m_textCount.OutlineTextColor = Color.white;
		m_textCount.OutlineLineColor = Color.black;

		if (m_data != null)
		{
			SetTap();
			SetGrade();
			SetIcon();
		}

		// Count text appears only for consumables, by moving it to layer 13 with "x" and the count
		// ("x{0:#0}" turns 5 into "x5" and 0 into "x0"). The shop shows the buy count and the bag
		// shows the owned count; every other case sets layer 14.
		if (ShopPanel.s_box == Box.Shop)
		{
			if (m_data.m_category == Category.Rod)
			{
				m_textCount.gameObject.layer = 14;
			}
			else if (m_data.m_category == Category.Reel)
			{
				m_textCount.gameObject.layer = 14;
			}
			else if (m_data.m_category == Category.Aim)
			{
				m_textCount.gameObject.layer = 14;
			}
			else if (m_data.m_bConsumable == true)
			{
				m_textCount.gameObject.layer = 13;
				m_textCount.Text = string.Format("x{0:#0}", m_data.m_iBuyCount);
			}
			else
			{
				m_textCount.gameObject.layer = 14;
			}
		}
		else
		{
			if (m_data.m_category == Category.Rod)
			{
				m_textCount.gameObject.layer = 14;
			}
			else if (m_data.m_category == Category.Reel)
			{
				m_textCount.gameObject.layer = 14;
			}
			else if (m_data.m_bConsumable == true)
			{
				m_textCount.gameObject.layer = 13;
				m_textCount.Text = string.Format("x{0:#0}", m_data.m_iHaveCount);
			}
			else
			{
				m_textCount.gameObject.layer = 14;
			}
		}

		if (m_data != null)
		{
			UpdateEventPrice(false);
		}

		m_textName.LocalizedText = m_data.m_strName;

		if (ShopPanel.s_box == Box.Shop)
		{
			// "{0:n0}" adds group separators with no decimals, for example 12000 becomes "12,000"
			// in an English culture.
			m_textCash.Text = string.Format("{0:n0}", m_data.m_iCashPrice);
			m_imgName.height = 10;
			m_imgName.SetCustomMeshResize3x3();
		}
		else if (ShopPanel.s_box == Box.MyKit)
		{
			vec = m_imgName.transform.localPosition;
			vec.y = 0f;
			m_imgName.transform.localPosition = vec;
			m_imgName.height = 17;
			m_imgName.SetCustomMeshResize3x3();
		}

		if (ShopPanel.s_category == Category.Package)
		{
			if (m_textEventRemainTime != null)
			{
				m_textEventRemainTime.Text = string.Empty;
			}
		}

		// Box items in the shop get their countdown and discount price written right away instead
		// of waiting for the next Update.
		if (ShopPanel.s_box == Box.Shop &&
			GameData.IsBox(m_data.m_strItemID) == true)
		{
			UpdateEventInfo();
		}
	}

	/// <summary>
	/// Only gacha-linked items change: gold is hidden, the cash image moves to layer 14 and the
	/// label shows "Lv" with the minimum level. The lock image stays on while the user's level is
	/// below that minimum.
	/// </summary>
	public void UpdateGachaItemUI(int gachaMinLevel)
	{
		if (m_data.m_bConnectGacha == false)
		{
			return;
		}

		m_imgGold.gameObject.SetActive(false);
		UnityUtil.SetLayerRecursively(m_imgCash, 14);
		m_textGachaBtn.Text = string.Format("Lv {0:##}", gachaMinLevel);

		if (UserInfo.Data.m_iLevel >= gachaMinLevel)
		{
			m_imgGachaLock.gameObject.SetActive(false);
		}
		else
		{
			m_imgGachaLock.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Maps three box item ids to event keys; the last two apply only while the related DC event
	/// exists. If the end time cannot be read it returns early with the flag unchanged, so Update
	/// retries next frame.
	/// </summary>
	private void UpdateEventInfo()
	{
		if (m_data == null)
		{
			return;
		}

		string bundleKey = string.Empty;
		if (m_data.m_strItemID == "box_0001_02")
		{
			bundleKey = "EV_PACK2";
		}
		else if (m_data.m_strItemID == "box_0001_03")
		{
			if (EventInfo.IsExistEvent("EV_DC1") == true)
			{
				bundleKey = "EV_PACK3";
			}
		}
		else if (m_data.m_strItemID == "box_0001_04")
		{
			if (EventInfo.IsExistEvent("EV_DC2") == true)
			{
				bundleKey = "EV_PACK4";
			}
		}

		if (bundleKey != string.Empty)
		{
			System.DateTime dtEventEnd = System.DateTime.Now;
			if (EventInfo.GetEventEndDateTime(bundleKey, out dtEventEnd) == false)
			{
				return;
			}

			// Remaining time is shown in total hours; for example, 1 day 3 h 5 min 9 s gives
			// "27:05:09".
			System.TimeSpan span = dtEventEnd - System.DateTime.Now;

			if (dtEventEnd < System.DateTime.Now)
			{
				m_objEventRemain.SetActive(false);
				m_textEventRemainTime.Text = string.Empty;
				m_bUpdateEventInfo = false;
			}
			else
			{
				m_objEventRemain.SetActive(true);
				m_bPackageDiscount = true;

				m_bUpdateEventInfo = true;

				int nToHour = span.Days * 24;
				m_textEventRemainTime.Text
					= string.Format("{0:00}:{1:00}:{2:00}",
					(span.Hours + nToHour),
					span.Minutes,
					span.Seconds);
			}

			// The flag is true only while the event is still running, so the discounted price
			// shows only then.
			UpdateEventPrice(m_bUpdateEventInfo);
		}
		else
		{
			m_bUpdateEventInfo = false;
			UpdateEventPrice(false);
		}
	}

	/// <summary>
	/// Gacha-linked shop items show only the go-gacha button and skip all price and tag setup. For
	/// gold, a level requirement above the user's level replaces the price with a "Lv" lock label.
	/// For cash, the discount uses price 2 if it is positive, else price 1 (0 and 900 give 900).
	/// Package tags take EVENT first, then BEST, then the live event text.
	/// </summary>
	private void UpdateEventPrice(bool bDiscount)
	{
		if (ShopPanel.s_box == Box.Shop &&
			m_data.m_bConnectGacha == true)
		{
			m_btnGoGacha.gameObject.SetActive(true);
			return;
		}

		if (ShopPanel.s_box == Box.Shop)
		{
			if (m_data.m_iGoldPrice > 0)
			{
				m_textGold.gameObject.SetActive(true);
				m_imgGoldLock.gameObject.SetActive(false);
				m_textGoldLock.gameObject.SetActive(false);

				m_textGold.Text = string.Format(
					"{0:n0}",
					m_data.m_iGoldPrice);

				// 레벨 제한
				if (m_data.m_iLevel > UserInfo.Data.m_iLevel)
				{
					m_textGold.gameObject.SetActive(false);
					m_imgGoldLock.gameObject.SetActive(true);
					m_textGoldLock.gameObject.SetActive(true);
					m_textGoldLock.Text = string.Format("Lv {0:##}", m_data.m_iLevel);
				}

				// 이미지 위치 조정
				if (m_data.m_iCashPrice <= 0)
				{
					m_imgGold.transform.localPosition = m_imgGold.transform.localPosition;
				}
			}
			else
			{
				m_imgGold.gameObject.SetActive(false);
			}
		}
		else if (ShopPanel.s_box == Box.MyKit)
		{
			m_imgGold.gameObject.SetActive(false);
		}

		if (ShopPanel.s_box == Box.Shop)
		{
			if (m_data.m_iCashPrice > 0)
			{
				if (bDiscount == true)
				{
					int iPrice = (m_data.m_iCashDiscountPrice2 > 0) ? m_data.m_iCashDiscountPrice2 : m_data.m_iCashDiscountPrice1;
					m_textCash.Text = string.Format("{0:n0}", iPrice);
				}
				else
				{
					m_textCash.Text = string.Format("{0:n0}", m_data.m_iCashPrice);
				}

				// cash 이미지 위치 조정
				if (m_data.m_iGoldPrice <= 0)
				{
					m_imgCash.transform.localPosition = m_imgCash.transform.localPosition;
				}
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_imgCash, 14);
			}
		}
		else if (ShopPanel.s_box == Box.MyKit)
		{
			UnityUtil.SetLayerRecursively(m_imgCash, 14);
		}

		if (ShopPanel.s_category == Category.Package)
		{
			if (m_data.m_bEvent == true)
			{
				UnityUtil.SetLayerRecursively(m_tmTag, 13);
				m_textPackageTab.Text = "EVENT";
			}
			else if (m_data.m_bBest == true)
			{
				UnityUtil.SetLayerRecursively(m_tmTag, 13);
				m_textPackageTab.Text = "BEST";
			}
			else if (m_data.m_strLiveEvent.Length > 0)
			{
				UnityUtil.SetLayerRecursively(m_tmTag, 13);
				m_textPackageTab.LocalizedText = m_data.m_strLiveEvent;
			}
		}
		else
		{
			if (m_data.m_strLiveEvent.Length > 0)
			{
				UnityUtil.SetLayerRecursively(m_imgTab, 13);
				m_textTab.LocalizedText = m_data.m_strLiveEvent;
				m_imgTab.Color = ShopInfo.colorTagRed;
			}
		}
	}

	public bool GetPackageDisountState()
	{
		return m_bPackageDiscount;
	}

	public bool IsEquiped()
	{
		return UserInfo.Instance.IsEquip(m_data.m_nItemUID);
	}

	/// <summary>
	/// Slots of type Add, Max and Empty get no tab. In the bag, Equipped wins over NEW; in the
	/// shop, only package items show HOT. Any other box or slot is logged.
	/// </summary>
	private void SetTap()
	{
		if (m_data.m_slot == ShopSlot.Add ||
			m_data.m_slot == ShopSlot.Max ||
			m_data.m_slot == ShopSlot.Empty)
		{
			UnityUtil.SetLayerRecursively(m_imgTab, 14);
		}
		else if (m_data.m_slot == ShopSlot.Item)
		{
			if (ShopPanel.s_box == Box.MyKit)
			{
				bool bIsEquiped = IsEquiped();

				if (bIsEquiped == true)
				{
					UnityUtil.SetLayerRecursively(m_imgTab, 13);
					m_textTab.LocalizedText = "#S7_Equiped";
					m_imgTab.Color = ShopInfo.colorTagBlue;
				}
				else if (m_data.m_bNew == true)
				{
					UnityUtil.SetLayerRecursively(m_imgTab, 13);
					m_textTab.LocalizedText = "NEW";
					m_imgTab.Color = ShopInfo.colorTagRed;
				}
				else
				{
					UnityUtil.SetLayerRecursively(m_imgTab, 14);
				}
			}
			else if (ShopPanel.s_box == Box.Shop)
			{
				if (ShopPanel.s_category == Category.Package)
				{
					UnityUtil.SetLayerRecursively(m_imgTab, 13);
					m_textTab.LocalizedText = "HOT";
					m_imgTab.Color = ShopInfo.colorTagRed;
				}
				else
				{
					UnityUtil.SetLayerRecursively(m_imgTab, 14);
				}
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_imgTab, 14);
				if (D.L) Debug.LogError("unknown box: " + ShopPanel.s_box);
			}
		}
		else
		{
			if (D.L) Debug.LogError("unknown slot: " + m_data.m_slot);
		}
	}

	/// <summary>
	/// Byte to unit range, for example C(116) = 116 / 255, about 0.455.
	/// </summary>
	private static float C(int i)
	{
		return (float)i / 255.0f;
	}

	/// <summary>
	/// Takes a 1-based index: with 3 elements, i = 3 returns list[2], while i = 0 or 4 falls back
	/// to list[0]. An empty array throws.
	/// </summary>
	private static T SafeSelect<T>(T[] list, int i)
	{
		--i;
		if (list.Length <= i || 0 > i)
		{
			return list[0];
		}
		return list[i];
	}

	/// <summary>
	/// Placeholder slots get the grade-1 outline color and no stars; Empty puts the outline on
	/// layer 14, while Add and Max use layer 13. For real items, Aim hides both icon and outline
	/// with colorHide, and Etc moves the outline to layer 14 instead of recoloring it.
	/// </summary>
	private void SetGrade()
	{
		if (m_data.m_slot == ShopSlot.Empty ||
			m_data.m_slot == ShopSlot.Add ||
			m_data.m_slot == ShopSlot.Max)
		{
			if (m_data.m_slot == ShopSlot.Empty)
			{
				UnityUtil.SetLayerRecursively(m_imgIconOutline.transform, 14);
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_imgIconOutline.transform, 13);
			}
			m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor(1);
			m_objStar.SetActive(false);
		}
		else if (m_data.m_slot == ShopSlot.Item)
		{
			m_textName.Color = ShopInfo.GetGradeColor(m_data.m_iGrade);

			if (m_data.m_category == Category.Aim)
			{
				m_imgIconOutline.Color = ShopInfo.colorHide;
				m_imgIcon.Color = ShopInfo.colorHide;
				m_objStar.SetActive(false);
			}
			else
			{
				if (m_data.m_category == Category.Etc)
				{
					m_imgIconOutline.gameObject.layer = 14;
				}
				else
				{
					m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor(m_data.m_iGrade);
				}

				// star
				SetStarGrade();
			}
		}
		else
		{
			if (D.L) Debug.LogError("unknown slot: " + m_data.m_slot);
		}
	}

	/// <summary>
	/// The first iGrade stars go to layer 13 and the rest to 14; for example, grade 3 with 5 stars
	/// leaves indices 3 and 4 on 14. Etc items count as grade 0.
	/// </summary>
	private void SetStarGrade()
	{
		int iGrade = m_data.m_iGrade;
		if (GameData.IsEtc(m_data.m_strItemID))
		{
			// etc item
			iGrade = 0;
		}

		for (int i = 0; i < m_arrObjStar.Length; ++i)
		{
			if (i >= iGrade)
			{
				UnityUtil.SetLayerRecursively(m_arrObjStar[i], 14);
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_arrObjStar[i], 13);
			}
		}
	}

	/// <summary>
	/// The old icon is destroyed before any new one is loaded, so placeholder slots end with no
	/// icon. Only Item slots update m_strIcon and load from Resources. The scale is set after
	/// ResizeIcon, and only the root object gets layer 13.
	/// </summary>
	private void SetIcon()
	{
		if (m_strIcon == m_data.m_strIconPath)
		{
			return;
		}

		if (m_goIcon != null)
		{
			Destroy(m_goIcon);
			m_goIcon = null;
		}

		if (m_data.m_slot == ShopSlot.Empty ||
			m_data.m_slot == ShopSlot.Add ||
			m_data.m_slot == ShopSlot.Max)
		{
			//대체 아이콘 비활성
		}
		else if (m_data.m_slot == ShopSlot.Item)
		{
			m_strIcon = m_data.m_strIconPath;
			Object obj = Resources.Load(m_data.m_strIconPath);
			if (obj != null)
			{
				m_goIcon = Instantiate(obj) as GameObject;
				m_goIcon.transform.parent = m_tmItemPos;
				m_goIcon.transform.localPosition = new Vector3(0f, 0f, -0.5f);
				UnityUtil.ResizeIcon(m_goIcon);
				if (m_data.m_category == Category.Aim)
				{
					m_goIcon.transform.localScale = scaleIconHit;
				}
				else
				{
					m_goIcon.transform.localScale = scaleIcon;
				}
				m_goIcon.layer = 13;
			}
			else
			{
				//대체 아이콘 비활성
			}
		}
		else
		{
			if (D.L) Debug.LogError("unknown slot: " + m_data.m_slot);
		}
	}

	void OnGoGacha()
	{
		UnityScene.GoGacha();
	}
}
