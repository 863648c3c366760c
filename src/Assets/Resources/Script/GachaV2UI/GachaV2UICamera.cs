/*
 * Drives the gacha screen: it builds reward lists for the three box kinds from level-based gacha
 * data, shows the price and key objects for whichever box m_gacha3dBoxUI has in front, and sends a
 * gacha request to the server. Start runs Init, which fills the lists and the best-item list, then
 * SetGuideAnimation configures three frame animations that Update advances each frame along with
 * the timer manager. UpdateUI calls UpdateKeyInfoUI, which calls MakeReqItemPacket, so m_reqGacha
 * is already built for the front box when OnOpenBox checks inventory space and sends it. The play
 * button's enabled state also serves as a busy flag: it is off during the opening delay, while a
 * request is pending, and until the 3D box reports its reward, and exiting is refused while it is
 * off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GachaV2UICamera : MonoBehaviour
{
	/// <summary>
	/// Seconds, measured in real time from Start, before the play button is first enabled and quest
	/// marks are placed.
	/// </summary>
	private const float FIRST_INPUT_BLOCK_TIME = 0.4f;

	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static GachaV2UICamera Instance;

	public Gacha3dBoxCamera m_gacha3dBoxUI;
	
	public Transform		m_tmGlow;
	public SpriteRoot		m_imgGlow;
	public SpriteRoot		m_imgWhitOut;
	public SpriteRoot		m_imgArrowLeft;
	public SpriteRoot		m_imgArrowRight;

	public UIPanel			m_whiteOutPanel;
	public UIPanel			m_keyInfoPanel;

	public UIScrollList		m_sclTicketItem;
	public UIScrollList		m_sclGoldItem;
	public UIScrollList		m_sclCashItem;	

	public UIListItemContainer m_item;

	public UIButton			m_btnPlayGacha;

	public SpriteText		m_textDesc;
	public SpriteText		m_textPrice;
	public SpriteText		m_textBtnName;
	public SpriteText		m_textKeyInfoTitle;
	public SpriteText		m_textGoMyKit;
	public SpriteText		m_textItemListDesc;
	public SpriteText		m_textBasicKeyCnt;
	public SpriteText		m_textCashKeyCnt;
	public SpriteText		m_textGoldKeyCnt;

	public PackedSprite		m_imgKeyInfoBG;

	public Transform		m_tmImgCashKey;
	public Transform		m_tmImgGoldKey;
	public Transform		m_tmImgBasicKey;

	public GameObject		m_objCashBoxKeyLarge;
	public GameObject		m_objGoldBoxKeyLarge;
	public GameObject		m_objBasicBoxKeyLarge;

	public GameObject		m_objCash;
	public GameObject		m_objGold;
	public GameObject		m_objTicket;

	public GameObject		m_objPriceCashKey;
	public GameObject		m_objPriceGoldKey;
	public GameObject		m_objGuideArrow;

	/// <summary>
	/// Drives the guide arrow twinkle; its callback counts finished cycles in m_iArrowTwinkleCnt.
	/// </summary>
	private LoopAnimation	m_aniGuideArrow	= new LoopAnimation(0.5f);
	/// <summary>
	/// Its callback writes m_fEffectAlpha1 and m_fEffectAlpha2 from m_fElapsedTime each frame.
	/// </summary>
	private LoopAnimation	m_aniAlpha		= new LoopAnimation(0.6f);
	/// <summary>
	/// Writes m_fEffectTime each frame, and its completion callback advances the best-item effect
	/// state.
	/// </summary>
	private RepeatAnimation	m_aniEffectBall	= new RepeatAnimation(0.6f);

	private Dictionary<string, GachaItemInfo>	m_dicCashItemInfo		= null;
	private Dictionary<string, GachaItemInfo>	m_dicTicketItemInfo		= null;
	private Dictionary<string, GachaItemInfo>	m_dicGoldItemInfo		= null;

	/// <summary>
	/// Collects the first two list items created for each box kind, so it holds up to six items
	/// across the three lists.
	/// </summary>
	private List<GachaV2ListItem>				m_listBestItem			= new List<GachaV2ListItem>();
	/// <summary>
	/// Every price and key object that UpdateKeyInfoUI first moves to layer 14 before raising the
	/// front box's objects to layer 13.
	/// </summary>
	private List<GameObject>					m_listKeyUI				= null;
	/// <summary>
	/// Message keys of the default popups now open; ShowPopupDefault uses it to refuse a second
	/// copy of the same message.
	/// </summary>
	private List<string>						m_listPopupMsg			= new List<string>();

	private GachaData		m_cashGachaData			= null;
	private GachaData		m_goldGachaData			= null;
	private GachaData		m_ticketGachaData		= null;

	/// <summary>
	/// Rebuilt by MakeReqItemPacket on every UpdateKeyInfoUI call, and sent as is by SendPacket and
	/// by the retry popup.
	/// </summary>
	private FishingReqGacha	m_reqGacha				= null;

	/// <summary>
	/// True until Update has seen FIRST_INPUT_BLOCK_TIME pass, after which the button is enabled
	/// once.
	/// </summary>
	private bool 			m_bOpenBtnLock			= true;
	private float			m_fStartTime			= 0.0f;

	private GameObject		m_objGachaQuestMark		= null;
	private GameObject		m_objShopQuestMark		= null;

	[HideInInspector]
	public float m_fEffectTime;

	public float m_fEffectAlpha1;
	public float m_fEffectAlpha2;

	public int m_iArrowTwinkleCnt = 0;

	public float m_fListItemAlpha = 1.0f;

	private float m_fElapsedTime = 0.0f;

	private TopbarCommonUI	m_commonTopbar	= null;

	void Awake()
	{
		// A later instance overwrites this reference.
		Instance = this;

		AppQuitCheckObject.On();
	}

	// Use this for initialization
	void Start()
	{
		// Set before Init so the glow image is prepared before any UI refresh.
		UnityUtil.SetQuarterImageToCircle(m_imgGlow);

		Init();
		ShowCommonTopbar(TopbarUIType.Gacha, OnGachaExit);
		
		// Records the start of the input block: the button stays disabled until Update sees 0.4
		// seconds of real time pass.
		m_bOpenBtnLock = true;
		m_fStartTime = Time.realtimeSinceStartup;
		m_btnPlayGacha.controlIsEnabled = false;

		SetGuideAnimation();
	}
	
	private void SetGuideAnimation()
	{
		float fY			= 5.0f;
		float fPosX			= 41;
		// Widens the arrow spacing as the orthographic size grows. For example, size 100 gives 41
		// - 41 = 0, so the arrows sit at x = ±41, while size 200 gives 41 - 20.5 = 20.5, so they
		// sit at x = ±61.5.
		float fAddPosX		= fPosX - fPosX * (100.0f / camera.orthographicSize);

		Vector3 v3Pos = m_imgArrowLeft.transform.localPosition;
		v3Pos.x = -fPosX - fAddPosX;
		v3Pos.y = fY;
		
		m_imgArrowLeft.transform.localPosition = v3Pos;
		
		v3Pos = m_imgArrowRight.transform.localPosition;
		v3Pos.x = fPosX + fAddPosX;
		v3Pos.y = fY;
		
		m_imgArrowRight.transform.localPosition = v3Pos;

		m_aniGuideArrow.SetAni((float v) =>
		{
			// After more than three counted cycles the arrows are made transparent, and a 10
			// second timer clears the count so twinkling can resume.
			if (m_iArrowTwinkleCnt > 3)
			{
				m_imgArrowLeft.Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				m_imgArrowRight.Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

				MyTimerManager.Instance.CreateTimer("GACHA_GUIDE_ARROW", 10f, () =>
				{
					m_iArrowTwinkleCnt = 0;

					MyTimerManager.Instance.ResetTimer("GACHA_GUIDE_ARROW");
				});
				return;
			}

			float fAlpha = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1.0f, 0.3f, 0.8f);
			m_imgArrowLeft.Color = new Color(1.0f, 1.0f, 1.0f, fAlpha);
			m_imgArrowRight.Color = new Color(1.0f, 1.0f, 1.0f, fAlpha);

			// v reaching 0 marks the start of a new loop, which counts as one twinkle.
			if (v == 0.0f)
			{
				m_iArrowTwinkleCnt++;
			}
		});
		m_aniGuideArrow.Play();

		float fPrevTime = 0.0f;
		m_aniAlpha.SetAni((float v) =>
		{
			// A drop in v means the loop wrapped around. From then on the elapsed value decays at
			// twice the frame time until the loop rises again.
			if (fPrevTime > v)
			{
				m_fElapsedTime -= Time.deltaTime * 2f;
				if (m_fElapsedTime < 0.0f) m_fElapsedTime = 0.0f;
			}
			else
			{
				m_fElapsedTime += Time.deltaTime;
				// Once past 0.7 it jumps straight to 1.0, so the rise finishes with a snap rather
				// than easing up to the cap.
				if (m_fElapsedTime > 0.7f) m_fElapsedTime = 1.0f;
			}

			fPrevTime = v;

			m_fEffectAlpha1	= UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialInOut, m_fElapsedTime, 1.0f, 0.0f, 1.0f);
			m_fEffectAlpha2	= UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialInOut, m_fElapsedTime, 1.0f, 0.0f, 3.5f);
		}, () => 
		{
		});

		m_aniEffectBall.SetAni((float v) =>
		{            
			m_fEffectTime = v;
		}, () => 
		{
			// Only the first best item's state is read; every best item is switched together by
			// SetBestItemEffectAniState, so it stands for all of them.
			if (m_listBestItem[0].GetEffectState() == GachaV2ListItem.EffectState.Invalid || m_listBestItem[0].GetEffectState() == GachaV2ListItem.EffectState.MoveBall1)
			{
				SetBestItemEffectAniState(GachaV2ListItem.EffectState.MoveBall2);
			}
			else if (m_listBestItem[0].GetEffectState() == GachaV2ListItem.EffectState.MoveBall2)
			{	
				// The second ball phase ends the cycle: both effects stop and go transparent, and
				// RepeatAni restarts them after a pause.
				m_fEffectAlpha1		= m_fEffectAlpha2 = 0.0f;
				m_aniAlpha.Stop();
				m_aniEffectBall.Stop();
				SetBestItemEffectAniState(GachaV2ListItem.EffectState.Invalid);				
				
				RepeatAni();
			}
		});

		if (D.L) Debug.Log("Start Time : " + Time.realtimeSinceStartup);
	}

	private void RepeatAni()
	{
		StartCoroutine(RepeatAniAfter());
	}

	private IEnumerator RepeatAniAfter()
	{
		// The 1.5 second wait also means that, when this is started from Init, SetGuideAnimation
		// has already configured the animations before Play runs.
		yield return new WaitForSeconds(1.5f);

		m_fEffectAlpha1	= 0.0f;
		m_fEffectAlpha2	= 0.0f;
		m_fElapsedTime	= 0.0f;
		// Puts every best item back into MoveBall1 and restarts both effect animations from zero,
		// beginning a new cycle.
		PlayGachaBestItemEffect();
		m_aniAlpha.Reset();
		m_aniAlpha.Play();
		m_aniEffectBall.Reset();
		m_aniEffectBall.Play();
	}

	public void ShowGuideArrow()
	{
		m_iArrowTwinkleCnt = 0;
		m_objGuideArrow.SetActive(true);
		// Resetting the timer together with the count lets the arrows twinkle again right away,
		// instead of waiting for the 10 second reset.
		MyTimerManager.Instance.ResetTimer("GACHA_GUIDE_ARROW");
	}

	public void HideGuideArrow()
	{
		m_objGuideArrow.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		// The timer manager is advanced here, so the arrow reset timer only runs while this screen
		// updates.
		MyTimerManager.Instance.Update();

		m_tmGlow.RotateAroundLocal(Vector3.forward, Time.deltaTime);

		// Uses real time rather than scaled time, so the 0.4 second block holds even if the time
		// scale changes.
		if (m_bOpenBtnLock == true && Time.realtimeSinceStartup - m_fStartTime > FIRST_INPUT_BLOCK_TIME)
		{
			m_btnPlayGacha.controlIsEnabled = true;
			m_bOpenBtnLock = false;

			// Quest marks are first placed only when the button becomes usable.
			UpdateQuestMark();
		}

		m_aniGuideArrow.Update();
		m_aniAlpha.Update();
		m_aniEffectBall.Update();
	}

	private void Init()
	{		
		UnityUtil.SetButtonScript(this);
		// Scales the white-out image 1.1 times past full size.
		UnityUtil.SetFullSizeMore(m_imgWhitOut, 1.1f);
		
		m_listKeyUI			= new List<GameObject>();
		m_listKeyUI.Add(m_objPriceCashKey);
		m_listKeyUI.Add(m_objPriceGoldKey);
		m_listKeyUI.Add(m_objCash);
		m_listKeyUI.Add(m_objGold);
		m_listKeyUI.Add(m_objTicket);	
		m_listKeyUI.Add(m_objCashBoxKeyLarge);
		m_listKeyUI.Add(m_objGoldBoxKeyLarge);
		m_listKeyUI.Add(m_objBasicBoxKeyLarge);

		m_item.gameObject.SetActive(false);

		// The lists must exist before RepeatAni and SetBestItemEffectAniState, which work on
		// m_listBestItem and whose callbacks index its first element.
		CreateListItem(GachaBoxName.Ticket);
		CreateListItem(GachaBoxName.Gold);
		CreateListItem(GachaBoxName.Cash);

		RepeatAni();
		SetBestItemEffectAniState(GachaV2ListItem.EffectState.MoveBall1);
		PlayGachaBestItemEffect();

		// Text 로컬라이징 처리
		m_textKeyInfoTitle.LocalizedText		= "#GachaKeyInfoTitle";
		m_textItemListDesc.LocalizedText		= "#GachaListDesc";
		m_textGoMyKit.LocalizedText				= "#S7_GoMyOwn";

		Localization.ResizeToSinglelineLocalizeText(m_textKeyInfoTitle, m_textKeyInfoTitle.Text);
		Localization.ResizeToSinglelineLocalizeText(m_textGoMyKit, m_textGoMyKit.Text);

		// For Turkish the list description uses a smaller character size, and the text is assigned
		// again after the size change.
		if (OptionInfo.eLanguage == LANGUAGE_OPTION.TURKISH)
		{
			m_textItemListDesc.characterSize = 4f;
			m_textItemListDesc.LocalizedText = "#GachaListDesc";
		}

		// Shows the list and prices for the initial front box and builds the first request.
		UpdateUI();
	}
	
	private void ShowCommonTopbar(TopbarUIType uiType, TopbarCommonUI.DelegateBack delBack)
	{
		// Created once and reused on later calls, for example when returning from the inventory.
		if (m_commonTopbar == null)
		{
			m_commonTopbar = TopbarCommonUI.Instantiate();
			m_commonTopbar.Init();
		}

		m_commonTopbar.Show(uiType, delBack);
	}
	
	private void HideCommonTopbar()
	{
		if (m_commonTopbar != null) m_commonTopbar.Hide();
	}
	
	private void SetBestItemEffectAniState(GachaV2ListItem.EffectState eState)
	{
		foreach (GachaV2ListItem item in m_listBestItem)
		{
			item.SetEffectState(eState);
		}
	}

	private void PlayGachaBestItemEffect()
	{
		foreach (GachaV2ListItem item in m_listBestItem)
		{
			item.SetEffectState(GachaV2ListItem.EffectState.MoveBall1);
		}
	}

	private void HideAllKeyUI()
	{
		foreach (GameObject item in m_listKeyUI)
		{
			// Every key object is sent to layer 14; UpdateKeyInfoUI then raises the ones it needs
			// to layer 13.
			UnityUtil.SetLayerRecursively(item, 14);
		}
	}

	public void UpdateQuestMark()
	{
		// Existing marks are destroyed first, so repeated calls never stack duplicate marks.
		if (m_objGachaQuestMark != null) GameObject.DestroyImmediate(m_objGachaQuestMark);
		if (m_objShopQuestMark != null) GameObject.DestroyImmediate(m_objShopQuestMark);

		List<QuestDataAndParam>	listQuest			= QuestInfo.Instance.GetDoingQuestList();
		bool					bQuestCondition		= false;
		bool					bButtonCondition	= false;
		string					strBoxId			= string.Empty;

		foreach (QuestDataAndParam item in listQuest)
		{
			if (item.m_data.m_strCategory == "gacha")
			{
				// The key ID comes from the front box rather than from how the box would be paid
				// for.
				strBoxId = GetBoxOpenKeyId();

				if (UserInfo.CheckGachaQuestBox(item, strBoxId) == true)
				{
					bQuestCondition = true;
				}
			}
		}
		
		// The shop mark depends only on there being an "item" category quest in progress.
		bButtonCondition = QuestInfo.Instance.CheckDoingQuestCategory("item");
		
		if (bQuestCondition == true)
		{
			m_objGachaQuestMark = UnityUtil.LoadQuestMark(m_btnPlayGacha.transform, new Vector3(0.0f, 7.0f, -1.0f));
		}
		
		if (bButtonCondition == true)
		{
			m_objShopQuestMark = UnityUtil.LoadQuestMark(m_textGoMyKit.transform, new Vector3(1.0f, 5.5f, 2.0f));
		}
	}

	public void ShowKeyInfoUI()
	{
		m_keyInfoPanel.BringIn();

		if (m_objShopQuestMark != null) m_objShopQuestMark.SetActive(true);
	}

	public void UpdateKeyInfoUI()
	{
		int	iPrice = 0;

		// Update ticket Info Text
		m_textBasicKeyCnt.Text	= "x " + UserInfo.Data.m_iGachaTicket;
		m_textCashKeyCnt.Text	= "x " + UserInfo.Data.m_iGachaCashTicket;
		m_textGoldKeyCnt.Text	= "x " + UserInfo.Data.m_iGachaGoldTicket;

		HideAllKeyUI();

		// Gold and cash boxes charge a matching key ticket when the user holds at least one, and
		// otherwise charge the currency price. MakeReqItemPacket makes the same choice, so the
		// shown price and the request agree.
		switch(m_gacha3dBoxUI.m_eFrontBox)
		{
			case GachaBoxName.Ticket:
				iPrice				= m_ticketGachaData.m_iTicketPrice;
				m_textPrice.LocalizedText = "x " + Localization.GetRealCurrency(iPrice);
				UnityUtil.SetLayerRecursively(m_objBasicBoxKeyLarge, 13);
				UnityUtil.SetLayerRecursively(m_objTicket, 13);
				break;
			
			case GachaBoxName.Gold:
				UnityUtil.SetLayerRecursively(m_objGoldBoxKeyLarge, 13);

				if (UserInfo.Data.m_iGachaGoldTicket > 0)
				{
					iPrice			= m_goldGachaData.m_iTicketPrice;
					UnityUtil.SetLayerRecursively(m_objPriceGoldKey, 13);
				}
				else
				{
					iPrice			= m_goldGachaData.m_iGoldPrice;
					UnityUtil.SetLayerRecursively(m_objGold, 13);
				}
				m_textPrice.LocalizedText	= "x " + Localization.GetRealCurrency(iPrice);
				break;
			
			case GachaBoxName.Cash:
				UnityUtil.SetLayerRecursively(m_objCashBoxKeyLarge, 13);

				if (UserInfo.Data.m_iGachaCashTicket > 0)
				{
					iPrice			= m_cashGachaData.m_iTicketPrice;
					UnityUtil.SetLayerRecursively(m_objPriceCashKey, 13);
				}
				else
				{
					iPrice			= m_cashGachaData.m_iCashPrice;
					UnityUtil.SetLayerRecursively(m_objCash, 13);
				}
			
				m_textPrice.LocalizedText	= "x " + Localization.GetRealCurrency(iPrice);
				break;
		}

		// Rebuilds the request so it always matches the front box and the current ticket counts.
		MakeReqItemPacket();
	}

	public void UpdateUI()
	{
		UIScrollList		scrSel	= null;

		// ImgKeyInfoBox Refresh		
		UpdateKeyInfoUI();
		
		// Scroll refresh
		// Show Box		
		// Scroll to 0
		if (m_gacha3dBoxUI.m_eFrontBox == GachaBoxName.Ticket)
		{
			m_textBtnName.LocalizedText = "#GachaOpenTicketBox";
			// The two hidden lists are moved to layer 14 and deactivated, and the shown list goes
			// to layer 8.
			UnityUtil.SetLayerRecursively(m_sclCashItem, 14);
			UnityUtil.SetLayerRecursively(m_sclGoldItem, 14);
			UnityUtil.SetLayerRecursively(m_sclTicketItem, 8);			
			m_sclCashItem.gameObject.SetActive(false);
			m_sclGoldItem.gameObject.SetActive(false);
			m_sclTicketItem.gameObject.SetActive(true);
			scrSel = m_sclTicketItem;
		}
		else if (m_gacha3dBoxUI.m_eFrontBox == GachaBoxName.Gold)
		{
			m_textBtnName.LocalizedText = "#GachaOpenGoldBox";
			UnityUtil.SetLayerRecursively(m_sclCashItem, 14);
			UnityUtil.SetLayerRecursively(m_sclTicketItem, 14);
			UnityUtil.SetLayerRecursively(m_sclGoldItem, 8);			
			m_sclCashItem.gameObject.SetActive(false);
			m_sclTicketItem.gameObject.SetActive(false);
			m_sclGoldItem.gameObject.SetActive(true);
			scrSel = m_sclGoldItem;
		}
		else if (m_gacha3dBoxUI.m_eFrontBox == GachaBoxName.Cash)
		{
			m_textBtnName.LocalizedText = "#GachaOpenCashBox";
			UnityUtil.SetLayerRecursively(m_sclTicketItem, 14);
			UnityUtil.SetLayerRecursively(m_sclGoldItem, 14);
			UnityUtil.SetLayerRecursively(m_sclCashItem, 8);
			m_sclTicketItem.gameObject.SetActive(false);
			m_sclGoldItem.gameObject.SetActive(false);
			m_sclCashItem.gameObject.SetActive(true);
			scrSel = m_sclCashItem;
		}
		
		// Only resets a list that has been scrolled, so the list shows from its top after each box
		// change.
		if (scrSel.ScrollPosition > 0.0f)
			scrSel.ScrollToItem(0, 0.0f);

		UpdateQuestMark();
	}

	private void CreateListItem(GachaBoxName eBoxName)
	{
		UIScrollList						scrSel		= null;
		GachaData							data		= null;
		
		GachaItemInfo						tempInfo	= null;
		GachaItemInfo						info		= null;

		Dictionary<string, GachaItemInfo>	dicItemInfo	= new Dictionary<string, GachaItemInfo>();
		List<GachaV2ListItem>				listItem	= new List<GachaV2ListItem>();
				
		switch (eBoxName)
		{			
			case GachaBoxName.Ticket:
				m_ticketGachaData = GameData.GetTicketGacha(UserInfo.Data.m_iLevel);
				data = m_ticketGachaData;
				scrSel = m_sclTicketItem;
				break;
			
			case GachaBoxName.Gold:
				m_goldGachaData = GameData.GetGoldGacha(UserInfo.Data.m_iLevel);
				data = m_goldGachaData;
				scrSel = m_sclGoldItem;
				break;
			
			case GachaBoxName.Cash:
				m_cashGachaData = GameData.GetCashGacha(UserInfo.Data.m_iLevel);
				data = m_cashGachaData;
				scrSel = m_sclCashItem;
				break;
		}

		// Entries with the same item ID are merged into one. For example, counts 1–3 and 2–5
		// become 1–5. The merged entry keeps the data of the first occurrence, because info refers
		// to the stored object itself.
		foreach (GachaItemData item in data.m_listItem)
		{
			if (dicItemInfo.ContainsKey(item.m_strItemID) == false)
			{				
				info = new GachaItemInfo();
				info.m_data = item;
				info.m_iMinCount = item.m_iMinCount;
				info.m_iMaxCount = item.m_iMaxCount;
				dicItemInfo.Add(item.m_strItemID, info);
			}
			else
			{
				info = new GachaItemInfo();
				tempInfo = dicItemInfo[item.m_strItemID];
				info = tempInfo;

				if (tempInfo.m_iMinCount > item.m_iMinCount)
					info.m_iMinCount = item.m_iMinCount;
				if (tempInfo.m_iMaxCount < item.m_iMaxCount)
					info.m_iMaxCount = item.m_iMaxCount;

				dicItemInfo.Remove(item.m_strItemID);
				dicItemInfo.Add(item.m_strItemID, info);
			}			
		}

		GameObject objPrefab	= null;
		IUIListObject cntItem = null;
		UnityEngine.Object pfGachaItem = null;

		int iCnt = 0;
		foreach (GachaItemInfo v in dicItemInfo.Values)
		{							
			// Each prefab copy is a template: it loads its icon, is handed to CreateItem, and is
			// destroyed once the list has made its own item.
			pfGachaItem = Resources.Load("UI/GachaPanel/GachaV2ListItem");

			objPrefab = Instantiate(pfGachaItem) as GameObject;			
			GachaV2ListItem item = objPrefab.GetComponent<GachaV2ListItem>();
			item.LoadItemIcon(v.m_data.m_strItemID);

			objPrefab = item.gameObject;
			cntItem = scrSel.CreateItem(objPrefab);			
			// The component is fetched again from the list's item, because the template copy is
			// destroyed below.
			item = cntItem.gameObject.GetComponent<GachaV2ListItem>();
    		item.Init(iCnt, v);
			listItem.Add(item);
			
			GameObject.DestroyImmediate(objPrefab);

			// Only the first two items of this list join the best-item effect.
			if (iCnt < 2)
				m_listBestItem.Add(item);

			iCnt++;
		}

		scrSel.UpdateCamera();
	}

	private void OnOpenBox()
	{
		if (D.L) Debug.Log("OnOpenBox");

		m_btnPlayGacha.controlIsEnabled = false;

		// Blocks the draw when the held item count is at or above the slot count.
		// DelegateFullSlotCommand re-enables the button.
		if (UserInfo.Data.m_iSlotRod <= UserInfo.Data.m_listItem.Count)
		{			
			ShowPopupDefault("#GachaFullSlotMsg", "#GachaFullSlotOK", DelegateFullSlotCommand);
			if (D.L) Debug.Log("Show popup(full slot)");
			return;
		}

		SendPacket();
	}

	private GachaItemData GetItem(GachaData gachaBox)
	{
		float fRange	= gachaBox.m_fTotalRatio;
		// Weighted pick: subtract each ratio from a random value in [0, total] until it drops to
		// zero or below. For example, with total 10, ratios 2, 3, 5 and a roll of 4: 4 - 2 = 2,
		// then 2 - 3 = -1, so the second item is chosen.
		float fValue	= UnityEngine.Random.Range(0f, fRange);

		foreach (GachaItemData item in gachaBox.m_listItem)
		{
			fValue	-= item.m_fRatio;

			if (fValue <= 0.0f)
				return item;
		}

		// Reached only if the ratios sum to less than the roll, and then null is returned.
		if (D.L) Debug.Log(gachaBox.m_listItem.Count);

		if (D.L) Debug.LogError("Error fValue : " + fValue);
		return null;
	}

	/// <summary>
	/// Returns the first in-progress quest in the "gacha" category, or null when there is none.
	/// </summary>
	private QuestDataAndParam FindGachaQuestInDoingQuest()
	{
		List<QuestDataAndParam>	listQuest	= QuestInfo.Instance.GetDoingQuestList();

		foreach (QuestDataAndParam item in listQuest)
		{
			if (item.m_data.m_strCategory == "gacha")
			{
				return item;
			}
		}

		return null;
	}

	private string GetBoxOpenKeyId(FishingReqGacha reqGacha)
	{
		if (reqGacha == null)
		{
			return null;
		}

		// Reads only the key-ticket price fields, with the cash ticket checked first. A request
		// paid with gold or cash currency yields null.
		if (reqGacha.m_iGachaCashTicketPrice > 0)
		{
			return "Ie_0003_01";
		}
		else if (reqGacha.m_iGachaGoldTicketPrice > 0)
		{
			return "Ie_0002_01";
		}
		else if (reqGacha.m_iGachaTicketPrice > 0)
		{
			return "Ie_0001_01";
		}

		return null;
	}

	/// <summary>
	/// Maps the front box to its key ID whatever the payment method, and returns an empty string
	/// for any other box value.
	/// </summary>
	private string GetBoxOpenKeyId()
	{
		string strKeyId = string.Empty;

		switch (m_gacha3dBoxUI.m_eFrontBox)
		{
			case GachaBoxName.Ticket: strKeyId = "Ie_0001_01"; break;
			case GachaBoxName.Gold: strKeyId = "Ie_0002_01"; break;
			case GachaBoxName.Cash: strKeyId = "Ie_0003_01"; break;
		}

		return strKeyId;
	}

	private void MakeReqItemPacket()
	{
		GachaData			gachaData		= null;

		m_reqGacha = new FishingReqGacha();

		switch (m_gacha3dBoxUI.m_eFrontBox)
		{
			case GachaBoxName.Ticket:
				gachaData = m_ticketGachaData;
				m_reqGacha.m_iGachaTicketPrice = gachaData.m_iTicketPrice;
				break;
			
			case GachaBoxName.Gold:
				gachaData = m_goldGachaData;

				// Mirrors the price choice in UpdateKeyInfoUI: at most one price field is set,
				// which tells the server how the box is paid for.
				if (UserInfo.Data.m_iGachaGoldTicket > 0)
				{
					m_reqGacha.m_iGachaGoldTicketPrice = gachaData.m_iTicketPrice;
				}
				else
				{
					m_reqGacha.m_iGoldPrice = gachaData.m_iGoldPrice;
				}
				break;
			
			case GachaBoxName.Cash:
				gachaData = m_cashGachaData;

				if (UserInfo.Data.m_iGachaCashTicket > 0)
				{
					m_reqGacha.m_iGachaCashTicketPrice = gachaData.m_iTicketPrice;
				}
				else
				{
					m_reqGacha.m_iCashPrice = gachaData.m_iCashPrice;
				}
				break;
		}

		m_reqGacha.m_strGachaID = gachaData.m_strID;

		GachaItemData	resultItem		= null;
		ShopItemData	newItem			= null;
		string			strItemID		= null;
		string			strItemAttr		= null;
		int				iItemCount		= 0;
		
		// The random pick is made on every rebuild even when a quest overrides it, because its
		// count range is still used below.
		resultItem = GetItem(gachaData);
		QuestDataAndParam targetQuest = FindGachaQuestInDoingQuest();

		if (targetQuest != null)
		{
			if (D.L) Debug.LogWarning("GetBoxOpenKeyId() : " + GetBoxOpenKeyId(m_reqGacha) + ", condition : " + targetQuest.m_data.m_strPerformCondition);
			// When an in-progress gacha quest accepts this key, the quest's target item replaces
			// the random result.
			if (UserInfo.CheckGachaQuestBox(targetQuest, GetBoxOpenKeyId(m_reqGacha)) == true)
			{
				strItemID = targetQuest.m_data.m_strPerformTarget;
			}
			else
			{
				strItemID = resultItem.m_strItemID;
			}
		}
		else
		{
			strItemID = resultItem.m_strItemID;
		}

		newItem			= ShopItemData.Create(strItemID);
		
		if (GameData.IsRod(strItemID) || GameData.IsReel(strItemID))
		{
			// Rods and reels always come as one piece with a random option chosen by the item's
			// grade.
			strItemAttr = GameData.GetRandomRodOption(newItem.m_iGrade);
			iItemCount	= 1;
		}
		else
		{
			// Integer Random.Range excludes its upper bound, hence the +1. For example, min 2 and
			// max 5 gives 2 to 5.
			iItemCount = Random.Range(resultItem.m_iMinCount, resultItem.m_iMaxCount + 1);
		}

		m_reqGacha.m_strItemID		= strItemID;
		m_reqGacha.m_iItemCount		= iItemCount;
		m_reqGacha.m_strItemAttr	= strItemAttr;
	}

	private void DelegatePacketCancel()
	{
		if (D.L) Debug.Log("DelegatePacketCancel");
		// Lets the player press again after the request is cancelled.
		m_btnPlayGacha.controlIsEnabled = true;
	}

	private void SendPacket()
	{
		PhpManager.Instance.SendRequest(m_reqGacha,
		(res) =>
		{
			if (res.IsReturnFail == true)
			{
				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
				m_btnPlayGacha.controlIsEnabled = true;

				// Server codes -2 to -6 each have their own popup; any other failure offers a
				// retry that resends the same request.
				if (res.IsReturn(-2) == true)
				{
					if (D.L) Debug.Log("Not enough cash");
					ShowPopupNotEnoughCash();
				}
				else if (res.IsReturn(-3) == true)
				{
					if (D.L) Debug.Log("Not enough gold");
					ShowPopupNotEnoughGold();
				}
				else if (res.IsReturn(-4) == true)
				{
					if (D.L) Debug.Log("Not enough ticket");
					ShowPopupDefault("#BuyWaitFail_NotEnoughTicket", "#QuestDone_OK", DelegatePopupGetMoreTicket);
				}
				else if (res.IsReturn(-5) == true)
				{
					if (D.L) Debug.Log("Not enough gold ticket");
					ShowPopupDefault("#BuyWaitFail_NotEnoughGoldTicket", "#QuestDone_OK", DelegatePopupGetMoreTicket);
				}
				else if (res.IsReturn(-6) == true)
				{
					if (D.L) Debug.Log("Not enough cash ticket");
					ShowPopupDefault("#BuyWaitFail_NotEnoughCashTicket", "#QuestDone_OK", DelegatePopupGetMoreTicket);
				}
				else
				{
					if (D.L) Debug.Log("Fail");
					ShowPopupDefault("#BuyWaitFail", "#GachaFailRetry", DelegatePopupRetry);
				}
			}
			else
			{
				if(m_reqGacha.m_iCashPrice > 0)				
					KontagentWrapper.SendEvent("Cash_Sink", "Ingame", "Gatcha", m_reqGacha.m_strGachaID, UserInfo.Data.m_iLevel, m_reqGacha.m_iItemCount);
				else if(m_reqGacha.m_iGoldPrice > 0)				
				{
					KontagentWrapper.SendEvent("Gold_Sink", "Ingame", "Gatcha", m_reqGacha.m_strGachaID, UserInfo.Data.m_iLevel, m_reqGacha.m_iItemCount);
					AchievementInfo.UpdateAchievementGold(UserInfo.Data.m_iGold);
				}

				if (GameData.IsRod(m_reqGacha.m_strItemID) == true)
				{
					Hub2Manager.Instance.socialFeed.CheckGachaRodGet(GameData.GetItemRod(m_reqGacha.m_strItemID).m_iGrade);
				}

				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);

				m_keyInfoPanel.Dismiss();
				if (m_objShopQuestMark != null) m_objShopQuestMark.SetActive(false);

				m_gacha3dBoxUI.PlayAnimation();
				// The reward shown comes from the server response, not from the request fields.
				m_gacha3dBoxUI.SetRewardItemInfo(res.m_strItemID, res.m_iAddItemCount, res.m_strItemAttr);
				// The button stays disabled until the 3D box reports that the reward is done,
				// which also blocks exit in the meantime.
				m_gacha3dBoxUI.m_delRewardComplete = () => {
					m_btnPlayGacha.controlIsEnabled = true;
				};
				
				// Read before m_reqGacha is cleared. UpdateKeyInfoUI then builds a fresh request
				// using the new ticket counts.
				string strKeyId = GetBoxOpenKeyId(m_reqGacha);

				m_reqGacha = null;

				UpdateKeyInfoUI();
				// Quest progress is counted only after the in-game tutorial has ended.
				if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)				
					UserInfo.UpdateQuestGacha(strKeyId);
			}
		}, DelegatePacketCancel);
	}

	private void ShowPopupDefault(string msg, string btnName, PopupCamera.DelegateCommand delegateCommand)
	{
		// A message already on screen is not shown again. The hide handler removes it, so it can
		// be shown later.
		if (m_listPopupMsg.Contains(msg) == true)
		{
			return;
		}

		m_listPopupMsg.Add(msg);

		var pc = PopupCamera.Instantiate();
		pc.m_textContents.LocalizedText		= msg;
		pc.m_buttonYes.LocalizedText		= btnName;
		pc.m_delegateHide					= (PopupCamera p) => 
		{
			m_listPopupMsg.Remove(msg);
		};
		pc.m_delegateCommand				= delegateCommand;
		pc.Show();
	}

	private void ShowPopupNotEnoughCash()
	{
		if (D.L) Debug.Log("ShowPopupNotEnoughCash");
		var popupFail = PopupCamera.Instantiate();
		popupFail.m_delegateHide			= z => { };
		popupFail.m_delegateCommand			= delegate(PopupCamera p, bool yes) 
		{
			popupFail.Hide();

			if (yes)
			{
				PopupCashV2Camera popupCash	= PopupCashV2Camera.InstantiateCashShop();
				popupCash.m_delegateClose	= () => { };
				popupCash.Show();
			}
		};
		popupFail.m_textContents.LocalizedText	= "#BuyWaitFail_NotEnoughCash";
		popupFail.m_buttonYes.LocalizedText		= "#ButtonGetMoreCash";
		popupFail.Show();
	}

	private void ShowPopupNotEnoughGold()
	{
		if (D.L) Debug.Log("ShowPopupNotEnoughGold");

		// Offers the gold shop only when it is enabled; otherwise a plain message popup appears.
		if (PopupCashV2Camera.EnableGoldShop == true)
		{
			PopupCamera popupFail = PopupCamera.Instantiate();
			popupFail.m_delegateHide = z => { };
			popupFail.m_delegateCommand = delegate (PopupCamera p, bool yes)
			{
				popupFail.Hide();

				if (yes)
				{
					PopupCashV2Camera popupCash			= PopupCashV2Camera.InstantiateGoldShop();
					popupCash.m_delegateClose			= () => { };
					popupCash.Show();
				}
			};
			popupFail.m_textContents.LocalizedText		= "#BuyWaitFail_NotEnoughGold";
			popupFail.m_buttonYes.LocalizedText			= "#ButtonGetMoreGold";
			popupFail.Show();
		}
		else
		{
			PopupCamera.InstantiateSimple("#BuyWaitFail_NotEnoughGold");
		}
	}

	private void DelegatePopupRetry(PopupCamera p, bool yes)
	{
		p.Hide();
		if (yes)
		{
			// Resends m_reqGacha unchanged, so the retry asks for the same item and count.
			SendPacket();
		}
	}

	private void DelegatePopupGetMoreTicket(PopupCamera p, bool yes)
	{
		p.Hide();
	}

	private void DelegateFullSlotCommand(PopupCamera p, bool yes)
	{
		p.Hide();
		m_btnPlayGacha.controlIsEnabled = true;
		if (yes)
		{
			OnMyInventory();
		}		
	}

	private void GoMyInvenAddSlot()
	{
		// Opens the MyKit shop at its add-slot view, with an empty hide handler.
		ShopPanel.s_box = Box.MyKit;
		ShopInfo.Instance.m_delegateHide = delegate { };
		ShopInfo.Instance.ShowGotoAddSlot();
	}

	private void OnMyInventory()
	{
		HideCommonTopbar();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		ShopPanel.s_box = Box.MyKit;
		// The top bar is hidden while the shop is open and shown again by the shop's hide handler.
		ShopInfo.Instance.m_delegateHide = delegate
		{ 
			ShowCommonTopbar(TopbarUIType.Gacha, OnGachaExit);
		};
		ShopInfo.Instance.Show();
	}

	public void OnGachaExit()
	{
		// Exit is ignored while the button is disabled: during the opening delay, during a pending
		// request, or during reward playback.
		if (m_btnPlayGacha.controlIsEnabled == false)
		{
			return;
		}

		MyTimerManager.Instance.ReleaseTimer("GACHA_GUIDE_ARROW", () => {});
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		StartCoroutine(OnGachaExitAfter());
	}

	IEnumerator OnGachaExitAfter()
	{
		// Waits one frame before changing scenes.
		yield return null;
		
		// Returns to the place last left: a game map goes through the loading screen with a short
		// wait, the world map shows the plugin loading, and anything else goes to the main scene.
		if (GameData.IsMap(MapInfo.m_strLastLeaveMapID))
		{
			LoadingCamera.BringIn(true);
			yield return new WaitForSeconds(0.1f);
			MapInfo.m_strMapID = MapInfo.m_strLastLeaveMapID;
			UnityScene.GoGame();
		}
		else if ("WorldMapScene" == MapInfo.m_strLastLeaveMapID)
		{
			PluginManager.Instance.ShowLoading();
			UnityScene.GoWorld();
		}
		else
		{
			UnityScene.GoMain();
		}
	}
}
