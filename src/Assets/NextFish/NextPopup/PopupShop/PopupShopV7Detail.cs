/*
 * Drives the detail panel of the shop popup for one ShopItemData. Awake caches the price buttons'
 * authored x positions and clones five rod-option rows from a template. InitUI sizes and places
 * the panel against PopupShopV7Camera's bottom-right background, so Awake must have run first
 * because it sets m_tm. UpdateUI needs m_data, m_box and m_category to be set; it rebuilds the
 * single list entry, icon, stat differences, stars, quest marks and rod options, and picks visible
 * buttons by moving them between layers. Button handlers lock input for 0.5 seconds and forward an
 * event carrying m_data to PopupShopV7Camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupShopV7Detail : MonoBehaviour 
{
	/// <summary>
	/// Cached in Awake; InitUI reads and moves it, so calling InitUI before Awake would fail.
	/// </summary>
	[HideInInspector] public Transform m_tm;
	public GameObject m_prefabContents;
	public UIScrollList m_list;
	public Transform m_tmTopLeft;
	public Transform m_tmTopRight;
	public Transform m_tmBottom;
	public Transform m_tmDetailIcon;
	public SpriteRoot m_imgDetailBG;
	public SpriteRoot m_imgDetailBlackBG;
	public SpriteText m_textDetailTitle;
	public SpriteText m_textDetailBuyOption;
	public UIButton m_btnClose;
	public UIButton m_btnBuyMore;
	public SpriteRoot m_imgIcon;
	/// <summary>
	/// Path of the icon currently instantiated, so SetIcon can skip reloading when the same item is
	/// shown again.
	/// </summary>
	string m_strIcon = string.Empty;
	/// <summary>
	/// Icon instance owned by this panel; SetIcon destroys it before loading a different path.
	/// </summary>
	GameObject m_goIcon;
	public SpriteRoot[] m_imgIconOutline;
	public UIButton m_btnEquip;
	public UIButton m_btnCash;
	public UIButton m_btnGold;
	public SpriteRoot m_imgGoldGray;
	public UIButton m_btnGacha;
	public SpriteRoot m_imgGachaGray;
	public UIButton m_btnEquipAlready;
	public UIButton m_btnSell;
	public UIButton m_btnResetRodOption;
	public GameObject m_goRodOption;
	public GameObject[] m_arrObjStar;
	/// <summary>
	/// Chooses between the shop and kit button sets in UpdateUI; the background tint and quest
	/// marks read ShopPanel.s_box instead.
	/// </summary>
	[HideInInspector] public Box m_box;
	/// <summary>
	/// Only Category.Etc is tested, to hide the icon outlines.
	/// </summary>
	[HideInInspector] public Category m_category;
	public ShopItemData m_data = null;
	PopupShopV7Contents2 m_contents;
	/// <summary>
	/// Authored x positions captured in Awake, so UpdateUI can restore a price button after
	/// centering it at x 0 when it was the only one shown.
	/// </summary>
	float m_fCashPosX;
	float m_fGoldPosX;
	void Awake()
	{
		m_tm = transform;
		m_fCashPosX = m_btnCash.transform.localPosition.x;
		m_fGoldPosX = m_btnGold.transform.localPosition.x;
		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnBuyMore.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnGold.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnCash.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnEquip.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnSell.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnResetRodOption.transitions = UnityUtil.DefaultButtonAnimation(1.0f, 1.2f, 1.2f);
		m_btnGacha.transitions = UnityUtil.DefaultButtonAnimation(1.0f, 1.2f, 1.2f);
		
		// Exactly five rows exist; UpdateUI shows at most five parsed options, and OnToopTip_0 to
		// OnToopTip_4 index these slots directly.
		m_arrRodOption = new PopupRodOptionItem[5];
		for(int i=0; i<m_arrRodOption.Length; ++i)
		{
			// Each row is a clone placed 6 units below the previous one, so row 0 sits at the
			// template's y and row 4 at y minus 24.
			GameObject goRodOption = (GameObject)Instantiate(m_goRodOption);
			m_arrRodOption[i] = new PopupRodOptionItem(goRodOption, i);
			// Sharing the template's parent keeps the clones' local positions in the same space as
			// the template.
			m_arrRodOption[i].m_tm.parent = m_goRodOption.transform.parent;
			m_arrRodOption[i].Show(false);
			
			Vector3 pos = m_goRodOption.transform.localPosition;
			pos.y -= i*6f;
			goRodOption.transform.localPosition = pos;
		}
		
		// Base character size, read before any resizing, is kept so every UpdateUI resizes from
		// the same starting size.
		m_fRodOptionTxtSize = m_arrRodOption[0].m_text.characterSize;
		
		m_btnResetRodOption.LocalizedText = "#S7_Reset_RodOption";
		// The width follows the text just assigned, plus a 7-unit margin, so the text must be set
		// first.
		m_btnResetRodOption.width = m_btnResetRodOption.spriteText.TotalWidth + 7f;
		m_btnResetRodOption.SetCustomMeshResize3x3();
		
		Vector3 posBtn = m_goRodOption.transform.localPosition;
		// The center goes half the width plus 4 to the right; for a width of 30 the button sits at
		// x 19.
		posBtn.x = m_btnResetRodOption.width/2f + 4f;
		m_btnResetRodOption.transform.localPosition = posBtn;
		// The template is hidden only after all clones are made, so only the clones are seen.
		m_goRodOption.SetActive(false);
	}
	
	void Start()
	{
		UnityUtil.SetButtonScript(this);
		m_btnSell.LocalizedText = "#S7_Sell";
	}
	
	/// <summary>
	/// Lays the panel out from the camera's bottom-right background each time it is called; nothing
	/// here depends on m_data.
	/// </summary>
	public void InitUI()
	{
		PopupShopV7Camera cam = PopupShopV7Camera.Instance;
		float fBottomBGHeight = cam.m_imgBottomBGRight.height;
		
		Vector3 vPos = m_tmDetailIcon.transform.localPosition;
		// The icon's z is pushed to -20 only once the in-game tutorial has ended; otherwise it
		// keeps its current z.
		if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
			vPos.z = -20.0f;
		m_tmDetailIcon.transform.localPosition = vPos;
		
		
		// 아이콘 배경 위치 조정
		vPos = cam.m_imgUpgradeEmpty.transform.position;
		// The empty upgrade image is placed one unit below the icon's z.
		vPos.z = m_tmDetailIcon.transform.position.z-1f;
		cam.m_imgUpgradeEmpty.transform.position = vPos;
		
		vPos = cam.m_imgBottomBGRight.transform.position;
		// The panel origin goes one background height below the background and half its width to
		// the right, keeping the panel's own z.
		vPos.y -= fBottomBGHeight;
		vPos.x += cam.m_imgBottomBGRight.width/2f;
		vPos.z = m_tm.position.z;
		m_tm.position = vPos;
		
		m_imgDetailBlackBG.width = cam.m_imgBottomBGRight.width;
		m_imgDetailBlackBG.height = cam.m_imgBottomBGRight.height;
		m_imgDetailBlackBG.SetCustomMeshResize3x3();
		
		// The inner background is 2 narrower and 1 shorter than the black one beneath it.
		m_imgDetailBG.width = cam.m_imgBottomBGRight.width - 2f;
		m_imgDetailBG.height = cam.m_imgBottomBGRight.height - 1f;
		m_imgDetailBG.SetCustomMeshResize3x3();
		
		vPos.x = 0f;
		// With an inner height of H minus 1 and a center at H/2 minus 0.5, the inner background
		// spans local y 0 to H minus 1.
		vPos.y = fBottomBGHeight/2f-0.5f;
		vPos.z = -30.0f;
		m_imgDetailBG.transform.localPosition = vPos;
		
		// The anchors take the inner background's half sizes; for width 80 and height 99 the
		// top-left is (-40, 49.5).
		vPos.x = -m_imgDetailBG.width/2f;
		vPos.y = m_imgDetailBG.height/2f;
		vPos.z = -29.0f;
		m_tmTopLeft.localPosition = vPos;
		
		vPos.x = m_imgDetailBG.width/2f;
		vPos.y = m_imgDetailBG.height/2f;
		vPos.z = 0.0f;
		m_tmTopRight.localPosition = vPos;
		
		vPos.x = 0f;
		vPos.y = -m_imgDetailBG.height/2f;
		vPos.z = 0.0f;
		m_tmBottom.localPosition = vPos;
		
		vPos = m_list.gameObject.transform.localPosition;
		// The list is set 1.5 above the background's lower half and made 34.4 shorter than the
		// background; UpdateCamera applies the new viewable area.
		vPos.y = -(m_imgDetailBG.height/2f) + 1.5f;
		m_list.gameObject.transform.localPosition = vPos;
		m_list.viewableArea.y = m_imgDetailBG.height - 34.4f;
		m_list.UpdateCamera();
	}
	
	/// <summary>
	/// Loads the icon prefab for m_data only when its path differs from the last one used.
	/// </summary>
	void SetIcon()
	{
		if( m_strIcon == m_data.m_strIconPath )
			return;
		
		if( m_goIcon != null )
		{
			Destroy(m_goIcon);
			m_goIcon = null;
		}
		
		// The path is recorded before loading, so a path that failed to load is not retried until
		// a different path has been shown.
		m_strIcon = m_data.m_strIconPath;
		UnityEngine.Object prefab = Resources.Load(m_data.m_strIconPath);
		if( prefab == null )
		{
			if(D.L)  Debug.LogError("SetIcon Load Fail: " + m_data.m_strItemID + "="+m_data.m_strIconPath);
			return;
		}
		
		float fScaleRatio = 1f;
		
		// The icon is parented under m_imgIcon at scale 0.77 on layer 13, then
		// UnityUtil.ResizeIcon adjusts it.
		m_goIcon = (GameObject)Instantiate(prefab);
		m_goIcon.transform.parent = m_imgIcon.transform;
		m_goIcon.transform.localPosition = new Vector3(0.1f, 0.1f, -0.5f);
		m_goIcon.transform.localScale = new Vector3(fScaleRatio*0.77f, fScaleRatio*0.77f, fScaleRatio*0.77f);
		m_goIcon.layer = 13;
		
		UnityUtil.ResizeIcon(m_goIcon);
	}
	
	/// <summary>
	/// Rebuilds the whole panel for m_data; with m_data null it returns and leaves the panel as it
	/// was.
	/// </summary>
	public void UpdateUI()
	{
		if( m_data == null )
			return;
		m_contents = null;
		// The list is cleared and one content entry created on every call; m_contents must exist
		// before the diff texts and UpdateQuestMark use it.
		m_list.ClearList(true);
		this.gameObject.SetActive(true);
		
		bool isRod = GameData.IsRod(m_data.m_strItemID);
		bool isReel = GameData.IsReel(m_data.m_strItemID);
		bool isLure = GameData.IsLure(m_data.m_strItemID);
		bool isLine = GameData.IsLine(m_data.m_strItemID);
		bool isEquip = UserInfo.Instance.IsEquip(m_data.m_nItemUID);

		// A price counts as offered only when it is above zero.
		bool isCash = m_data.m_iCashPrice > 0;
		bool isGold = m_data.m_iGoldPrice > 0;
		bool isBooster = GameData.IsBooster(m_data.m_strItemID);

		bool isGotcha = m_data.m_bConnectGacha;

		if( ShopPanel.s_box == Box.MyKit )
			m_imgDetailBG.Color = ShopInfo.colorBagBG;
		else
			m_imgDetailBG.Color = ShopInfo.colorShopBG;
		
		IUIListObject obj = m_list.CreateItem(m_prefabContents);
		obj.gameObject.SetActive(true);
		m_contents = obj.gameObject.GetComponent<PopupShopV7Contents2>();
		m_contents.SetParentListSize(m_list.viewableArea);
		m_contents.Set(m_data, m_box);
		
		SetIcon();
		
		string strGold = string.Empty;
		string strDiamond = string.Empty;
		// The comparison is the shown item's base stats minus the player's current ones, on two
		// lines; strGold gets a color tag per line and strDiamond stays plain. The item types are
		// tested in else-if order, so only the first matching branch runs.
		if(isRod || isReel || isLure || isLine)
		{
			EquipAbilityInfo myAbility = PopupShopV7Camera.Instance.GetAbilityInfoMe();
			EquipAbilityInfo showNowAbility = PopupShopV7Camera.Instance.GetAbilityInfoShowNow();
			
			if(isRod)
			{
				//Common
				int iDiffRodDamage = showNowAbility.BaseRodDamage - myAbility.BaseRodDamage;
				// A difference of zero adds no text, but the newline is still added, so the second
				// stat stays on line two. For damage 120 against 100, "+20" is written; n0 adds
				// thousand separators.
				if(iDiffRodDamage > 0)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0:n0}", iDiffRodDamage);
					strDiamond += string.Format("+{0:n0}", iDiffRodDamage);
				}
				else if(iDiffRodDamage < 0)
				{
					strGold += "[#fc1919]";
					strGold += string.Format("{0:n0}", iDiffRodDamage);
					strDiamond += string.Format("{0:n0}", iDiffRodDamage);
				}
				
				strGold += "\n";
				strDiamond += "\n";
				int iDiffRodTension = showNowAbility.BaseRodTension - myAbility.BaseRodTension;
				if(iDiffRodTension > 0)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0:n0}", iDiffRodTension);
					strDiamond += string.Format("+{0:n0}", iDiffRodTension); 
				}
				else if(iDiffRodTension < 0)
				{
					strGold += "[#fc1919]";
					strGold += string.Format("{0:n0}", iDiffRodTension);
					strDiamond += string.Format("{0:n0}", iDiffRodTension);
				}
			}
			//----------------------------------------------
			else if(isReel)
			{
				//Common
				int iDiffReelDamage = showNowAbility.BaseReelDamage - myAbility.BaseReelDamage;
				if(iDiffReelDamage > 0)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0:n0}", iDiffReelDamage);
					strDiamond += string.Format("+{0:n0}", iDiffReelDamage);
				}
				else if(iDiffReelDamage < 0)
				{
					strGold += "[#fc1919]";
					strGold += string.Format("{0:n0}", iDiffReelDamage);
					strDiamond += string.Format("{0:n0}", iDiffReelDamage);
				}
				
				strGold += "\n";
				strDiamond += "\n";
				int iDiffReelTenstion = showNowAbility.BaseReelTension - myAbility.BaseReelTension;
				if(iDiffReelTenstion > 0)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0:n0}", iDiffReelTenstion);
					strDiamond += string.Format("+{0:n0}", iDiffReelTenstion);
				}
				else if(iDiffReelTenstion < 0)
				{
					strGold += "[#fc1919]";
					strGold += string.Format("{0:n0}", iDiffReelTenstion); 
					strDiamond += string.Format("{0:n0}", iDiffReelTenstion); 
				}
			}
			//----------------------------------------------
			else if(isLine)
			{
				// Common
				float fDiffLineTenstion = showNowAbility.BaseLineTension - myAbility.BaseLineTension;
				// The difference is multiplied by 100 and shown with up to three decimals, so
				// 0.0125 becomes "+1.25%".
				if(fDiffLineTenstion > 0.0f)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0:0.###}%", fDiffLineTenstion*100f);
					strDiamond += string.Format("+{0:0.###}%", fDiffLineTenstion*100f); 
				}
				else if(fDiffLineTenstion < 0.0f)
				{
					strGold += "[#fc1919]";
					strGold += string.Format("{0:0.###}%", fDiffLineTenstion*100f);
					
					strDiamond += string.Format("{0:0.###}%", fDiffLineTenstion*100f); 
				}
				
				strGold += "\n";
				strDiamond += "\n";
				int iDifLineLength = showNowAbility.BaseLineLength - myAbility.BaseLineLength;
				// The length text comes from Localization; the negative case appends it without
				// adding a sign of its own.
				string szDiffLineLength = Localization.GetLengthOfLineDistanceInt(iDifLineLength);
				if(iDifLineLength > 0)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0}", szDiffLineLength);
					strDiamond += string.Format("+{0}", szDiffLineLength);
				}
				else if(iDifLineLength < 0)
				{
					strGold += "[#fc1919]";
					strGold += szDiffLineLength;
					strDiamond += szDiffLineLength;
				}
			}//----------------------------------------------
			else if(isLure)
			{
				// Lure differences are shown as percents without scaling, with at most one
				// decimal, so 2.5 becomes "+2.5%".
				float fDiffFishSize = showNowAbility.BaseFishSize - myAbility.BaseFishSize;
				if(fDiffFishSize > 0)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0:0.#}%", fDiffFishSize);
					strDiamond += string.Format("+{0:0.#}%", fDiffFishSize); 
				}
				else if(fDiffFishSize < 0)
				{
					strGold += "[#fc1919]";
					strGold += string.Format("{0:0.#}%", fDiffFishSize);
					strDiamond += string.Format("{0:0.#}%", fDiffFishSize); 
				}
				
				strGold += "\n";
				strDiamond += "\n";
				float fDiffFishRare = showNowAbility.BaseFishRare - myAbility.BaseFishRare;
				if(fDiffFishRare > 0)
				{
					strGold += "[#68fe3f]";
					strGold += string.Format("+{0:0.#}%", fDiffFishRare);
					strDiamond += string.Format("+{0:0.#}%", fDiffFishRare); 
				}
				else if(fDiffFishRare < 0)
				{
					strGold += "[#fc1919]";
					strGold += string.Format("{0:0.#}%", fDiffFishRare);
					strDiamond += string.Format("{0:0.#}%", fDiffFishRare); 
				}
			}
		}
		
		// Slot 0 receives the color-tagged text and slot 1 the plain text.
		m_contents.m_textDiff[0].LocalizedText = strGold;
		m_contents.m_textDiff[1].LocalizedText = strDiamond;
		
		m_textDetailTitle.LocalizedText = m_data.m_strName;
		m_textDetailTitle.Color = Color.white;
		
		// For Etc items the outlines go to layer 14; for other items they go to layer 13 and take
		// the grade's outline color.
		if(m_category == Category.Etc)
		{
			foreach(SpriteRoot obj2 in m_imgIconOutline)
			{
				obj2.gameObject.layer = 14;
			}
		}
		else
		{
			foreach(SpriteRoot obj2 in m_imgIconOutline)
			{
				obj2.gameObject.layer = 13;
				obj2.Color = ShopInfo.GetGradeOutlineColor(m_data.m_iGrade);
			}
		}
		
		SetStarGrade();
		
		// The unknown-option notice appears only for shop rods and reels with a grade above zero;
		// in every other case the text is cleared.
		if(m_box == Box.Shop && (isRod || isReel) && m_data.m_iGrade > 0)
			m_textDetailBuyOption.LocalizedText = Localization.Get("#S7_Option_Unknown", m_data.m_iGrade);
		else
			m_textDetailBuyOption.Text = string.Empty;
		
		UIButton btnUpgrade = m_contents.m_btnRodUpgrade;
		// In the kit, a rod or reel shows an upgrade button. It is enabled only if the next
		// upgrade level, m_iUpgrade plus 1, is allowed and the equip tutorial is not running.
		// Enabled means full opacity, layer 8 and this script as target; disabled means half
		// opacity on layer 13.
		if(m_box == Box.MyKit && (isRod || isReel))
		{
			btnUpgrade.LocalizedText = "#S7_Upgrade";
			
			bool canUpgrade = GameData.CanUpgrade(m_data.m_strItemID, m_data.m_iUpgrade+1);
			if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
				canUpgrade = false;
			
			if(canUpgrade)
			{
				Color color = new Color(1f, 1f, 1f, 1f);
				btnUpgrade.SetColor(color);
				btnUpgrade.spriteText.SetColor(color);
				UnityUtil.SetLayerRecursively(btnUpgrade, 8);
				btnUpgrade.scriptWithMethodToInvoke = this;
			}
			else
			{
				Color color = new Color(1f, 1f, 1f, 0.5f);
				btnUpgrade.SetColor(color);
				btnUpgrade.spriteText.SetColor(color);
				UnityUtil.SetLayerRecursively(btnUpgrade, 13);
			}
		}
		else
			UnityUtil.SetLayerRecursively(btnUpgrade, 14);
		
		// Buy-more is offered only in the kit, for priced items that are not rods or reels, and
		// its label includes the buy count.
		if(isRod || isReel)
		{
			UnityUtil.SetLayerRecursively(m_btnBuyMore, 14);
		}
		else if(m_box == Box.MyKit && (isCash || isGold))
		{
			UnityUtil.SetLayerRecursively(m_btnBuyMore, 8);
			m_btnBuyMore.LocalizedText = Localization.Get("#S7_BuyMore", m_data.m_iBuyCount);
		}
		else
			UnityUtil.SetLayerRecursively(m_btnBuyMore, 14);
		
		UIButton btnRepair = m_contents.m_btnRodRepair;
		if(m_box == Box.MyKit && (isRod || isReel))
		{
			string szRepair = m_data.m_bRepairable ? "#S7_Repair" : "#S7_RepairDisable";
			btnRepair.LocalizedText = szRepair;
			
			// Repair is enabled only when the item is repairable, consumable and below its max
			// duration; at 40 of 50 it is enabled, at 50 of 50 it is dimmed.
			if(m_data.m_bRepairable && m_data.m_bConsumable &&
				m_data.m_iDuration < m_data.m_iMaxDuration)
			{
				Color color = new Color(1f, 1f, 1f, 1f);
				btnRepair.SetColor(color);
				btnRepair.spriteText.SetColor(color);
				UnityUtil.SetLayerRecursively(btnRepair, 8);
				btnRepair.scriptWithMethodToInvoke = this;
			}
			else
			{
				Color color = new Color(1f, 1f, 1f, 0.5f);
				btnRepair.SetColor(color);
				btnRepair.spriteText.SetColor(color);
				UnityUtil.SetLayerRecursively(btnRepair, 13);
			}
		}
		else
			UnityUtil.SetLayerRecursively(btnRepair, 14);
		
		
		// Sell
		if(m_box == Box.Shop)
		{
			// Selling is offered only outside the shop, for a positive sell price, and only when
			// the item is not equipped.
			UnityUtil.SetLayerRecursively(m_btnSell, 14);
		}
		else if(m_data.m_iSellGoldPrice <= 0)
		{
			UnityUtil.SetLayerRecursively(m_btnSell, 14);
		}
		else if(isEquip)
		{
			UnityUtil.SetLayerRecursively(m_btnSell, 14);
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_btnSell, 8);
		}
		
		// The marks are rebuilt before the equip label, so an equipped booster has its new equip
		// mark removed just below.
		UpdateQuestMark();
		
		if(isEquip && isBooster){
			m_btnEquip.LocalizedText = "#S7_EquipRelease";
			if(m_objEquipQuestMark != null){
				DestroyImmediate(m_objEquipQuestMark);
			}
		}
		else
		{
			m_btnEquip.LocalizedText = "#S7_Equip";
		}
		
		// Equip
		if(m_box == Box.Shop)
		{
			UnityUtil.SetLayerRecursively(m_btnEquip, 14);
			UnityUtil.SetLayerRecursively(m_btnEquipAlready, 14);
		}
		else if(m_box == Box.MyKit)
		{
			if(isEquip)
			{
				m_btnEquipAlready.LocalizedText = "#S7_Equiped";
				if(isBooster)
				{
					UnityUtil.SetLayerRecursively(m_btnEquip, 8);
					UnityUtil.SetLayerRecursively(m_btnEquipAlready, 14);
				}
				else
				{
					UnityUtil.SetLayerRecursively(m_btnEquip, 14);
					UnityUtil.SetLayerRecursively(m_btnEquipAlready, 13);
				}
			}
			else if(isBooster || isRod || isReel || isLure || isLine)
			{
				UnityUtil.SetLayerRecursively(m_btnEquip, 8);
				UnityUtil.SetLayerRecursively(m_btnEquipAlready, 14);
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_btnEquip, 14);
				UnityUtil.SetLayerRecursively(m_btnEquipAlready, 14);
			}
		}
		else
		{
			if(D.L)  Debug.LogError("unknown equip button state, just hide");
			UnityUtil.SetLayerRecursively(m_btnEquip, 14);
			UnityUtil.SetLayerRecursively(m_btnEquipAlready, 14);
		}
		
		
		// Buy...
		if(m_box == Box.Shop && isCash && !isGotcha)
		{
			m_btnCash.spriteText.Color = ShopInfo.colorCash_TopBar;
			m_btnCash.Text = string.Format("{0:n0}", m_data.m_iCashPrice);
			UnityUtil.SetLayerRecursively(m_btnCash, 8);
			
			Vector3 vPos = m_btnCash.transform.localPosition;
			vPos.x = m_fCashPosX;
			if(!isGold) // 골드 비활성시 위치를 가운데로
				vPos.x = 0;
			m_btnCash.transform.localPosition = vPos;
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_btnCash, 14);
		}
		
		if(m_box == Box.Shop && isGold && !isGotcha)
		{
			UnityUtil.SetLayerRecursively(m_btnGold, 8);
			m_btnGold.spriteText.Color = ShopInfo.colorGold_TopBar;
			m_btnGold.Text = string.Format("{0:n0}", m_data.m_iGoldPrice);
			
			Vector3 vPos = m_btnGold.transform.localPosition;
			vPos.x = m_fGoldPosX;
			if(!isCash)
				vPos.x = 0;
			m_btnGold.transform.localPosition = vPos;
			
			// When the item's level is above the player's, only the gold button's own object goes
			// to layer 14, not its children; otherwise the gray image goes to layer 14.
			if(m_data.m_iLevel > UserInfo.Data.m_iLevel)
			{
				m_btnGold.gameObject.layer = 14;
			}
			else
			{
				m_imgGoldGray.gameObject.layer = 14;
			}
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_btnGold, 14);
		}
		
		// Buy Gotcha
		if(m_box == Box.Shop && isGotcha)
		{
			UnityUtil.SetLayerRecursively(m_btnGacha, 8);
			if( m_data.m_iGachaLevel > UserInfo.Data.m_iLevel )
			{
				UnityUtil.SetLayerRecursively(m_imgGachaGray, 13);
				m_btnGacha.controlIsEnabled = false;
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_imgGachaGray, 14);
				m_btnGacha.controlIsEnabled = true;
			}
			
			m_btnGacha.LocalizedText = Localization.Get("#Q01012_InGame");
			
			UnityUtil.SetLayerRecursively(m_btnCash, 14);
			UnityUtil.SetLayerRecursively(m_btnGold, 14);
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_btnGacha, 14);
		}
		
		// Rod Option
		m_listRodOption = GameData.ParsingRodOption(m_data.m_strRodOption);
		List<SpriteText> arrSpriteText = new List<SpriteText>();
		for(int i=0; i<m_arrRodOption.Length; ++i)
		{
			if(i < m_listRodOption.Count)
			{
				arrSpriteText.Add(m_arrRodOption[i].m_text);
				
				m_arrRodOption[i].Set(m_listRodOption[i], this);
				m_arrRodOption[i].Show(true);
				m_arrRodOption[i].PlayReady();
				m_arrRodOption[i].Play(1.0f);
				m_arrRodOption[i].m_btn.scriptWithMethodToInvoke = this;
				
				// The reset button sits 9.5 below the last shown row; with three options that row
				// is at the template's y minus 12, so the button lands at y minus 21.5.
				if(i == m_listRodOption.Count-1)
				{
					Vector3 pos = m_btnResetRodOption.transform.localPosition;
					pos.y = m_arrRodOption[i].m_tm.localPosition.y - 9.5f;
					m_btnResetRodOption.transform.localPosition = pos;
				}
			}
			else
			{
				m_arrRodOption[i].Show(false);
			}
		}
		
		// Reset is offered only in the kit. It is dimmed during the equip tutorial, enabled when
		// at least one option exists, and hidden otherwise.
		if(m_box == Box.MyKit)
		{
			if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
			{
				Color color = new Color(1f, 1f, 1f, 0.5f);
				m_btnResetRodOption.SetColor(color);
				m_btnResetRodOption.spriteText.SetColor(color);
				UnityUtil.SetLayerRecursively(m_btnResetRodOption, 13);
			}
			else if(m_listRodOption.Count > 0)
			{
				Color color = new Color(1f, 1f, 1f, 1f);
				m_btnResetRodOption.SetColor(color);
				m_btnResetRodOption.spriteText.SetColor(color);
				UnityUtil.SetLayerRecursively(m_btnResetRodOption, 8);
			}
			else
				UnityUtil.SetLayerRecursively(m_btnResetRodOption, 14);
		}
		else
			UnityUtil.SetLayerRecursively(m_btnResetRodOption, 14);
		
		SpriteText[] arrtext = arrSpriteText.ToArray();
		// Only the shown rows are resized to fit on one line, starting from the size captured in
		// Awake.
		Localization.ResizeToSinglelineLocalizeText(arrtext, m_fRodOptionTxtSize);
		
		m_list.UpdateCamera();
	}
	
	/// <summary>
	/// Shows the first iGrade stars on layer 13 and puts the rest on layer 14. With grade 3 and
	/// five stars, stars 0 to 2 show. Etc items show none, and a grade of zero or less shows none.
	/// </summary>
	void SetStarGrade()
	{
		int iGrade = m_data.m_iGrade;
		bool isEtc = GameData.IsEtc(m_data.m_strItemID);
		if(isEtc)
			iGrade = 0;
		
		for(int i=0; i<m_arrObjStar.Length; ++i)
		{
			if(i >= iGrade)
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
	/// Marks from the previous call are destroyed at the start of each UpdateQuestMark and then
	/// recreated as needed.
	/// </summary>
	GameObject m_objBuyQuestMark;
	GameObject m_objEquipQuestMark;
	GameObject m_objUpgradeQuestMark;
	/// <summary>
	/// Item ids set from outside; a case-insensitive match with the shown item forces the equip or
	/// upgrade mark in the kit.
	/// </summary>
	string m_strSubEquipQuestItem;
	string m_strSubUpgradeQuestItem;
	/// <summary>
	/// In the shop, the buy mark goes on the cash button when there is a cash price, else on the
	/// gold button unless the item's level is above the player's. Outside the shop, the equip and
	/// upgrade marks are placed instead.
	/// </summary>
	void UpdateQuestMark()
	{
		if(m_objBuyQuestMark != null){
			DestroyImmediate(m_objBuyQuestMark);
		}
		if(m_objEquipQuestMark != null){
			DestroyImmediate(m_objEquipQuestMark);
		}
		if(m_objUpgradeQuestMark != null){
			DestroyImmediate(m_objUpgradeQuestMark);
		}

		if(ShopPanel.s_box == Box.Shop){
			bool bBuyQuest = QuestInfo.Instance.IsBuyQuestItem(m_data.m_strItemID);
			if(bBuyQuest){
				Transform tmTarget = null;
				if(m_data.m_iCashPrice > 0){
					tmTarget = m_btnCash.transform;
				}
				else{
					if(m_data.m_iLevel > UserInfo.Data.m_iLevel){
						tmTarget = null;
					}else{
					tmTarget = m_btnGold.transform;
				}
			}
			
			if(tmTarget != null){
				m_objBuyQuestMark = UnityUtil.LoadQuestMark(tmTarget.transform, new Vector3(0f, 6f, -1f));
				}
			}
		} else {
		
			bool bEquipQuest = QuestInfo.Instance.IsEquipQuestItem(m_data.m_strItemID);
			bool bUpgradeQuest = QuestInfo.Instance.IsUpgradeQuestItem(m_data.m_strItemID);
			
			// string.Compare with ignoreCase true returns 0 only on a match; a null stored id
			// never matches a non-null item id.
			if(string.Compare(m_strSubEquipQuestItem, m_data.m_strItemID, true) == 0)
				bEquipQuest = true;
			if(string.Compare(m_strSubUpgradeQuestItem, m_data.m_strItemID, true) == 0)
				bUpgradeQuest = true;
			
			if(bEquipQuest){
				m_objEquipQuestMark = UnityUtil.LoadQuestMark(m_btnEquip.transform, new Vector3(0f, 6f, -1f));
			}
			
			UIButton btnUpgrade = m_contents.m_btnRodUpgrade;
			if(bUpgradeQuest){
				m_objUpgradeQuestMark = UnityUtil.LoadQuestMark(btnUpgrade.transform, new Vector3(0f, 5.5f, -2f));
			}
		}
	}
	
	/// <summary>
	/// Takes effect on the next UpdateQuestMark, which runs inside UpdateUI.
	/// </summary>
	public void SetSubEquipQuestItem(string strSubItemId)
	{
		m_strSubEquipQuestItem = strSubItemId;
	}
	
	public void SetSubUpgradeQuestItem(string strSubItemId)
	{
		m_strSubUpgradeQuestItem = strSubItemId;
	}
	
	void OnClose()
	{
		// Every handler below locks input for 0.5 seconds before forwarding its event with the
		// current m_data.
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailClose, m_data);
	}
	
	void OnEquip()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailEquip, m_data);
	}
	
	void OnBuyMore()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailBuyMore, m_data);
	}
	
	void OnUpgrade()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailUpgrade, m_data);
	}
	
	void OnResetRodOption()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailResetRodOption, m_data);
	}
	
	void OnBuyCash()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailBuyCash, m_data);
	}
	
	void OnBuyGold()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailBuyGold, m_data);
	}
	
	void OnSell()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailSell, m_data);
	}
	
	void OnRepair()
	{
		PluginManager.LockInputTimer(0.5f);
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailRepair, m_data);	
	}
	
	/// <summary>
	/// Unlike the other handlers, this one sends no event to the camera and goes straight to the
	/// gacha scene.
	/// </summary>
	void OnGoGacha()
	{
		PluginManager.LockInputTimer(0.5f);
		UnityScene.GoGacha();
	}
	
	/// <summary>
	/// Filled by UpdateUI from m_data's option string; its count decides how many rows show.
	/// </summary>
	List<RodOptionValue> m_listRodOption;
	/// <summary>
	/// One tooltip handler per row slot, 0 to 4; each builds its key from that row's Key and
	/// anchors the tooltip to the row's button.
	/// </summary>
	void OnToopTip_0()
	{
		PopupRodOptionItem item = m_arrRodOption[0];
		string strDesc = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(strDesc, item.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_1()
	{
		PopupRodOptionItem item = m_arrRodOption[1];
		string strDesc = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(strDesc, item.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_2()
	{
		PopupRodOptionItem item = m_arrRodOption[2];
		string strDesc = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(strDesc, item.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_3()
	{
		PopupRodOptionItem item = m_arrRodOption[3];
		string strDesc = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(strDesc, item.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_4()
	{
		PopupRodOptionItem item = m_arrRodOption[4];
		string strDesc = "#S7_Tooltip_Option_" + item.Key;
		GParticleCamera.ShowToolTip(strDesc, item.m_btn.transform, TextAnchor.LowerRight);
	}
	
	/// <summary>
	/// Base character size of the option text, captured once in Awake.
	/// </summary>
	float m_fRodOptionTxtSize;
	PopupRodOptionItem[] m_arrRodOption;
}
