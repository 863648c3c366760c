/*
 * Shows a popup that lists the user's aquariums, followed by catalog aquariums the user can still
 * buy, in one of two scroll lists chosen by guest status. The static Show creates the prefab,
 * whose Init scales the layout to the camera and sets texts, and then fills the list; Start later
 * pushes the popup on the popup stack and shows the shared top bar. Each list item calls back here
 * to set the main aquarium, enter it, add slots or buy it. A buy first prebuilds a gold request
 * and a cash request in fields, then opens a confirmation popup whose command sends one of them;
 * the response handler turns m_currItemInfo into an owned entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// iQuarium PopupAqua 카메라
/// </summary>
public class PopupAquaListCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Set in Awake, which runs inside Instantiate, so Show can reach the object it has just
	/// created through this field.
	/// </summary>
	public static PopupAquaListCamera Instance;
	public Camera m_cameraPopup;
	/// <summary>
	/// When a caller assigns m_delegateHide, OnClose calls it instead of popping the popup and
	/// quitting the scene manager.
	/// </summary>
	public delegate void DelegateHide(PopupAquaListCamera popup);

	/// <summary>
	/// Init activates only one of these roots; each ForGuest list, slider and slider background is
	/// the guest counterpart of m_sclAquaList, m_sliderAqua and m_imgSliderBG.
	/// </summary>
	public GameObject m_objHubUserUI;
	public GameObject m_objGuestUserUI;
	public UIScrollList m_sclAquaListForGuest;
	public UISlider m_sliderAquaForGuest;
	public SpriteRoot m_imgSliderBGForGuest;

	public SpriteText m_textAboutHub;
	public SpriteText m_textDescForGuest;
	public SpriteText m_textHub;

	public GameObject m_objIconHub;
	public GameObject m_objIconHubAndFacebook;

	public SpriteRoot m_imgTop;
	public SpriteRoot m_imgTopBarBG;
	public SpriteRoot m_imgSliderBG;
	
	public SpriteText m_textDesc;
	
	public UIButton m_btnClose;
	
	public UIScrollList m_sclAquaList;
	public UISlider m_sliderAqua;

	/// <summary>
	/// The slot pair is filled by MakeBuySlotReqPacket and the aqua pair by MakeBuyAquaReqPacket
	/// before the confirmation popup opens; the command delegates only read these fields and send
	/// the one matching the chosen currency.
	/// </summary>
	private FishingReqBuyCashItem m_slotReqCash;
	private FishingReqBuyCashItem m_slotReqGold;
	private FishingReqBuyCashItem m_aquaReqCash;
	private FishingReqBuyCashItem m_aquaReqGold;
	/// <summary>
	/// m_listItemScript holds owned entries and m_listShopScript holds purchasable ones;
	/// UpdateAquaListUI refreshes both lists, and purchases append to the owned list.
	/// </summary>
	private List<AquaV2ListItem> m_listItemScript;
	private List<AquaV2ListItem> m_listShopScript;
	/// <summary>
	/// The entry whose slot or buy popup was opened last; the purchase response handlers update
	/// this entry, so it must be set before the request is sent.
	/// </summary>
	private AquaV2ListItem m_currItemInfo = null;

	private TopbarCommonUI m_topbar;

	public DelegateHide m_delegateHide;

	/// <summary>
	/// Created on the first ShowCommonTopbar call and reused after that.
	/// </summary>
	TopbarCommonUI m_commonTopbar = null;

	/// <summary>
	/// Set while entering an aquarium, so a second tap before the change completes is ignored; the
	/// completion callback clears it.
	/// </summary>
	private bool m_bAlreadyEnter;


	public Camera GetCamera()
	{
		return m_cameraPopup;
	}

	// OnEscape 이벤트는 자신이 가장 위에 있을 때(Active = true)만 동작하도록 일단 처리
	// 가장 위에 및 활성화 중이어야 하는 이유는 떠 있는 팝업이 Escape 눌럿을 때 실행 되면 복구할 방법이 없기 때문
	// 예시: 팝업 A, B가 떠있을 때(A는 하부 B는 상부 레이어), A의 OnEscape이 실행 되면 A Pop으로 시스템 팝업 스택에서 Pop 되는데 실제 에셋은 Active 처리만 되고 여전히 떠 있는 상태
	public void OnEscape()
	{
		if(D.L){Debug.Log("OnEscape");}
		// Escape follows the same path as the top bar's back button.
		OnClose();
	}


	// Awake() gets called on all scene objects
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start()
	{
		// Start runs after Instantiate and Show have returned, so the popup is pushed on the stack
		// after its list is already filled.
		PopupCameraManager.Push(this, GetType().ToString()); // 팝업 스택에 삽입
		if(D.L){Debug.Log("GetType().ToString() : " + GetType().ToString());}
		
		ShowCommonTopbar(TopbarUIType.Aqua, OnClose);
	}

	/// <summary>
	/// Creates and initializes the top bar only on the first call; later calls show the existing
	/// bar again with the given type and back callback.
	/// </summary>
	void ShowCommonTopbar(TopbarUIType uiType, TopbarCommonUI.DelegateBack delBack)
	{
		if(m_commonTopbar == null)
		{
			m_commonTopbar = TopbarCommonUI.Instantiate();
			m_commonTopbar.Init();
		}
		m_commonTopbar.Show(uiType, delBack);
	}

	private void Init()
	{
		// Layout is scaled by orthographic size over 100. For example, size 80 gives ratio 0.8, so
		// a viewable height of 400 becomes 320 and the list moves up by 0.5 × (400 − 320) = 40.
		float fRadius = GetCamera().orthographicSize;
		float fRatio = fRadius / 100f;
		float fHeight = 0f;

		if(D.L){	Debug.LogWarning("fRatio : " + fRatio);	}
		Vector3 tPos = Vector3.zero;

		m_listItemScript = new List<AquaV2ListItem>();
		m_listShopScript = new List<AquaV2ListItem>();

		UnityUtil.SetButtonScript(this);
		
		// Width gap between a slider and its background. Guest: the background is scaled and the
		// slider is 15 narrower. Hub: the slider is scaled and the background is made 14 wider, so
		// slider 200 at ratio 0.8 gives 160 and 174.
		const float sliderSpaceBG = 15f;

		if(Hub2Manager.Instance.IsGuest) // 게스트면
		{
			InitForGuestUser();

			// view area.
			fHeight = m_sclAquaListForGuest.viewableArea.y;
			fHeight *= fRatio;

			// pos.
			tPos = m_sclAquaListForGuest.transform.localPosition;
			tPos.y += 0.5f * (m_sclAquaListForGuest.viewableArea.y - fHeight);	
			m_sclAquaListForGuest.transform.localPosition = tPos;

			// set
			m_sclAquaListForGuest.viewableArea.y = fHeight;
			// Called after viewableArea.y changes so the list takes on its new height.
			m_sclAquaListForGuest.UpdateCamera();
			m_imgSliderBGForGuest.width *= fRatio;
			m_sliderAquaForGuest.width = m_imgSliderBGForGuest.width - sliderSpaceBG;
		}
		else
		{
			m_objGuestUserUI.SetActive(false);
			m_objHubUserUI.SetActive(true);

			m_sclAquaListForGuest.gameObject.SetActive(false);
			m_sliderAquaForGuest.gameObject.SetActive(false);
			m_imgSliderBGForGuest.gameObject.SetActive(false);


			// view area.
			fHeight = m_sclAquaList.viewableArea.y;
			fHeight *= fRatio;
			
			// pos.
			tPos = m_sclAquaList.transform.localPosition;
			tPos.y += 0.5f * (m_sclAquaList.viewableArea.y - fHeight);	
			m_sclAquaList.transform.localPosition = tPos;
			
			// set
			m_sclAquaList.viewableArea.y = fHeight;
			m_sclAquaList.UpdateCamera();

			m_sliderAqua.width *= fRatio;
			m_imgSliderBG.width = m_sliderAqua.width + sliderSpaceBG - 1;
		}

		Vector2 textureSize;
		// Both top images get 110% of the camera's world-space width, so 20 units wide gives 22.
		UnityUtil.GetResolutionWorldSpace(GetCamera(), out textureSize);
		m_imgTopBarBG.width = textureSize.x * 1.1f;
		m_imgTop.width = textureSize.x * 1.1f;

		UnityUtil.SetResize3x3(this);

		// GUI 텍스트 세팅.
		SetDefaultText();

		// 퀘스트
		foreach( FishingAquarium aqua in UserInfo.Data.m_listAquarium )
		{
			UserInfo.UpdateQuestFishTankBuy(aqua.m_strAquariumID);
			UserInfo.CheckQuestCompleteAndShow();
		}
	}


	void InitForGuestUser()
	{
		m_objHubUserUI.SetActive(false);
		m_objGuestUserUI.SetActive(true);

		m_sclAquaList.gameObject.SetActive(false);
		m_sliderAqua.gameObject.SetActive(false);
		m_imgSliderBG.gameObject.SetActive(false);
		SetHubIcon();
	}

	// 허브 or 허브 + Fb 아이콘 셋팅.
	void SetHubIcon()
	{
		// A platform setting flag decides whether the hub-only icon or the combined icon is shown.
		if(PluginCommonSetting.IsSamsung)
		{
			m_objIconHub.SetActive(true);
			m_objIconHubAndFacebook.SetActive(false);
		}
		else
		{
			m_objIconHub.SetActive(false);
			m_objIconHubAndFacebook.SetActive(true);
		}
	}


	void SetDefaultText()
	{
		// 새로추가 
		if(Localization.IsKO)
		{
			// Korean text uses 1.1 line spacing and every other language 0.8.
			m_textAboutHub.lineSpacing = 1.1f;
		}
		else
		{
			m_textAboutHub.lineSpacing = 0.8f;
		}
		// 새로추가

		m_textDesc.LocalizedText = "#AquaListDesc";
		m_textDescForGuest.LocalizedText = "#AquaListDesc";

		m_textHub.LocalizedText = "#ButtonJoin";
		m_textAboutHub.LocalizedText = "#GuestAquaDescShort";
	}

	/// <summary>
	/// Clears whichever list matches the guest state, then fills it in two passes: owned aquariums
	/// first, then catalog entries the user can buy. Init must have run before this, because it
	/// creates the item-script lists.
	/// </summary>
	void AddAquariumList()
	{
		if(Hub2Manager.Instance.IsGuest ==false)   // 로그인 유저일때
			m_sclAquaList.ClearList(true);
		else										// 게스트 유저일때 
			m_sclAquaListForGuest.ClearList(true);


		GameObject prefab = Resources.Load("UI/iQuariumPanel/AquaV2ListItem") as GameObject;
		// A missing prefab is only logged, and only when debug logging is on.
		if(prefab == null && D.L)
		{
			Debug.LogError("go(UI/iQuariumPanel/AquaV2ListItem) null");
		}
		
		IUIListObject item = null;
		AquaV2ListItem script = null;
		int i = 0;
		
		// 초기화
		AquariumData data = null;
		m_listItemScript.Clear();
		m_listShopScript.Clear();
		
		// 1. 내가 가지고 있는 어항 목록.
		foreach (FishingAquarium aquarium in UserInfo.Data.m_listAquarium)
		{
			// Owned items get their index 0, 1, 2… in m_listAquarium order and their catalog data
			// by aquarium ID.
			if(Hub2Manager.Instance.IsGuest ==false)																						// 로그인 유저일때
				item = m_sclAquaList.CreateItem(prefab);
			else																														// 게스트 유저일때 
				 item = m_sclAquaListForGuest.CreateItem(prefab);

			script = item.gameObject.GetComponent<AquaV2ListItem>();
			// Owned items get the main, enter and add-slot callbacks; shop items get only the buy
			// callback.
			script.m_delMainAqua = OnMainAqua;
			script.m_delEnterAqua = OnEnterAqua;
			script.m_delAddSlot = OnAddSlot;
			data = GameData.GetAquarium(aquarium.m_strAquariumID);
			script.Init(i, data);
			m_listItemScript.Add(script);
			script.SetUIType(AquaV2ListItemType.MyList);

			++i;
		}
		
		// 2. 구매할 수 있는 어항을 리스트에 더한다.
		bool bFind = false;
		// Shop items are created without incrementing i, so each one receives the count of owned
		// items as its index.
		List<AquariumData> aqua_list = GameData.ListAquarium;
		foreach (AquariumData data_aqua in aqua_list)
		{
			// 크기 10(기본 크기)인 어항만 상점 항목이다.
			if (data_aqua.m_iMaxSize != 10)
				continue;
			
			// 유저 보유 어항 목록에 이미 있는 어항인가?
			foreach (FishingAquarium my_aqua in UserInfo.Data.m_listAquarium)
			{
				// A catalog entry is skipped when its base ID equals an owned aquarium ID. For
				// example, an owned "X" hides the size-10 catalog entry whose base ID is "X".
				if (string.Compare(data_aqua.m_strBaseID, my_aqua.m_strAquariumID) == 0)
				{
					bFind = true;
					break;
				}
			}
			
			if (!bFind)	// 구매할 수 있는 어항이다. 
			{
				if(Hub2Manager.Instance.IsGuest ==false)																					// 로그인 유저일때
					item = m_sclAquaList.CreateItem(prefab);
				else																														// 게스트 유저일때 
					item = m_sclAquaListForGuest.CreateItem(prefab);
				
				script = item.gameObject.GetComponent<AquaV2ListItem>();
				script.Init(i, data_aqua);
				script.m_delBuyAqua = OnBuyAqua;
				script.SetUIType(AquaV2ListItemType.Shop);
				m_listShopScript.Add(script);
			}
			// Reset after every catalog entry so the next one starts as not owned.
			bFind = false;
		}
	}
	
	void Update()
	{}


	/// <summary>
	/// 어항 리스트 이미지에 사용할 이미지 번호 반환
	/// </summary>
	/// <param name="strAquaId"></param>
	/// <returns></returns>
	int GetAquaImgIdx(string strAquaId)
	{
		// Walks the catalog and counts runs of equal base IDs starting at 1, returning the number
		// of the first entry whose base ID matches, or 0 if none does. For example, with base IDs
		// A, A, B, A returns 1 and B returns 2, because the counter rises only when the base ID
		// changes.
		int iImgNum = 1;


		// 마지막 어항
		string strLast = null;

		// 순회
		foreach (AquariumData data in GameData.ListAquarium)
		{
			if (data.m_strBaseID.CompareTo(strAquaId) == 0)
			{
				return iImgNum;
			}

			if (strLast == null || strLast.CompareTo(data.m_strBaseID) != 0)
			{
				++iImgNum;
			}

			strLast = data.m_strBaseID;
		}


		return 0;
	}

	void OnHub()
	{
		if(D.L){	Debug.Log("OnHub");	}

		PluginManager.Instance.ShowHubLoginView();
	}

	void OnMainAqua(AquaV2ListItem info)
	{
		if(D.L){	Debug.Log("OnMainAqua. id : " + info.m_strAquaId);	}
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// On failure only the #Fail popup appears and local data stays unchanged. On success the
		// main ID is stored and saved, and only the owned items are refreshed.
		FishingReqSetMainAqua req = new FishingReqSetMainAqua();
		req.m_strMainAquaID = info.m_strAquaId;
		PhpManager.Instance.SendRequest(req,delegate(FishingResSetMainAqua res) {
			if (res.IsReturnFail)
			{
				ShowDefaultPopup("#Fail");
				return;
			}
			
			UserInfo.Data.m_strMainAquaID = info.m_strAquaId;
			UserInfo.Save();
			
			// UI
			foreach (AquaV2ListItem item in m_listItemScript)
			{
				item.UpdateUI();
			}
		});
	}


	/// <summary>
	/// 어항 입장.
	/// </summary>
	void OnEnterAqua(AquaV2ListItem info)
	{

		if (D.L) { Debug.Log("OnEnterAqua"); }

		if (m_bAlreadyEnter)
		{
			if (D.L) { Debug.LogError("Already enter"); }
			return;
		}

		// Loading is shown and the scene state is switched before the aquarium changes; the
		// callback pops and destroys this popup only if the flag is still set.
		m_bAlreadyEnter = true;
		PluginManager.Instance.ShowLoading();
		iQuariumSceneManager.Instance.m_SceneProc.ChangeState(Singleton<iQuariumProc>.Instance);
		Singleton<iQuariumProc>.Instance.ChangeAquarium(info.m_data.m_strID, delegate() {
			if (m_bAlreadyEnter)
			{
				m_bAlreadyEnter = false;
				PopupCameraManager.Pop(this);
				PluginManager.Instance.HideLoading();
				// DestroyImmediate removes the popup within the callback rather than at the end of
				// the frame.
				DestroyImmediate(gameObject);
			}
		});
	}


	void OnAddSlot(AquaV2ListItem info)
	{
		if(D.L){	Debug.Log("OnAddSlot");	}
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// 현재 수정중인 어항 아이템 정보를 보관.
		m_currItemInfo = info;

		string strAquaID     = info.m_strAquaId;
		int iMaxSlotCnt      = info.m_iMaxSlotCnt;		// 어항 넓이
		
		// 다음 어항 데이터
		AquariumData nextData = GameData.GetAquaUpgradeData(strAquaID, iMaxSlotCnt);
		
		if (null == nextData)			// 개발중
		{
			return;
		}
		
		// 소모되는 재화별 리퀘스트 패킷을 구성해 놓는다.
		MakeBuySlotReqPacket(nextData);
		
		// UI에 표시될 내용.
		int iNextSize        = nextData.m_iMaxSize;				// 다음 단계의 크기
		// For example, a current size of 20 with a next size of 30 gives iInc 10 and a second name
		// line of "Aquarium (fishCount/20)".
		int iInc             = iNextSize - iMaxSlotCnt;			// 증가폭
		string strAquaName = Localization.Get("#PauseV2Aquarium");	// 어항
		string strName = string.Format("{0} [#FFFFFF]({1}/{2})", strAquaName, info.m_iFishCount, info.m_iMaxSlotCnt);
		
		// 팝업 Open
		PopupAquaCamera popup = PopupAquaCamera.Instantiate();
		popup.Init(nextData);
		popup.m_delegateHide = delegate(PopupAquaCamera a) {};
		popup.m_delegateCommand2 = DelegateBuySlotCommand;
		popup.m_textPopupTitle.LocalizedText = "#AddAquaSlot";
		// Image number comes from GetAquaImgIdx, based on the item's run position in the catalog.
		popup.m_iAquaImgNum = GetAquaImgIdx(strAquaID);
		popup.m_textAquaName1.LocalizedText = Localization.Get(strAquaID);
		popup.m_textAquaName2.LocalizedText = strName;
		popup.m_textAquaGold.Text = string.Format("{0:n0}", nextData.m_iGoldPrice);
		popup.m_textAquaCash.Text = string.Format("{0:n0}", nextData.m_iCashPrice);
		popup.m_textBuySlotDesc1.LocalizedText = Localization.Get("#BuyAquaSlot", iInc);			//+10칸 구매하시겠습니까?
		popup.m_textBuySlotDesc2.LocalizedText = Localization.Get("#BuyAquaSlotDESC", iNextSize);//이전에 구매한 슬롯은 환산 적용되지 않습니다. 60어항 : nn칸	
		
		// When the measured length ratio is below 0.7, the second description is re-laid out as
		// single-line text.
		if (Localization.GetFontLengthRatio(popup.m_textBuySlotDesc2) < 0.7f)
		{
			Localization.ResizeToSinglelineText(popup.m_textBuySlotDesc2, popup.m_textBuySlotDesc2.Text);
		}
		
		popup.Show(PopupAquaUIType.BuySlot);
	}
	
	void OnBuyAqua(AquaV2ListItem info)
	{
		if(D.L){	Debug.Log("OnBuyAqua");	}
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// 현재 수정중인 어항 아이템 정보를 보관.
		m_currItemInfo = info;
		
		AquariumData data = info.m_data;
		// The shop entry's base ID serves as the aquarium ID for the request, the image index and
		// the localized name.
		string strAquaID = data.m_strBaseID;					// 어항이름(스트링ID)
		string strAquaName = Localization.Get("#PauseV2Aquarium");	// 어항
		
		// 소모되는 재화별 리퀘스트 패킷을 구성해 놓는다.
		MakeBuyAquaReqPacket(data);
		
		// 팝업 Open
		PopupAquaCamera popup = PopupAquaCamera.Instantiate();
		popup.Init(data);
		popup.m_delegateHide = delegate(PopupAquaCamera a) {};
		popup.m_delegateCommand2 = DelegateBuyAquaCommand;
		popup.m_textPopupTitle.LocalizedText = "#BuyAquaNew";
		popup.m_iAquaImgNum = GetAquaImgIdx(strAquaID);
		popup.m_textAquaName1.LocalizedText = Localization.Get(strAquaID);
		popup.m_textAquaName2.LocalizedText = strAquaName;
		popup.m_textAquaGold.Text = string.Format("{0:n0}", data.m_iGoldPrice);
		popup.m_textAquaCash.Text = string.Format("{0:n0}", data.m_iCashPrice);
		popup.m_textBuyAquaDesc.LocalizedText = Localization.Get("#BuyAquaNewDESC");
		popup.Show(PopupAquaUIType.BuyAqua);
	}

	void MakeBuySlotReqPacket(AquariumData data)
	{
		// The cash and gold requests are identical apart from the price: each carries only its own
		// currency's price and 0 for the other. The upgrade level comes from GameData.
		m_slotReqCash = new FishingReqBuyCashItem();
		m_slotReqCash.m_strAquaID     = data.m_strBaseID;				// 어항 ID
		m_slotReqCash.m_iAquaSize     = data.m_iMaxSize;				// 어항 size
		m_slotReqCash.m_iAquaUpgrade  = GameData.GetAquaUpgradeNum(data);// 어항개량 정도
		m_slotReqCash.m_iCashPrice    = data.m_iCashPrice;
		m_slotReqCash.m_iGoldPrice    = 0;
		m_slotReqCash.m_strAction     = "BUY_AQUASLOT";
		
		m_slotReqGold = new FishingReqBuyCashItem();
		m_slotReqGold.m_strAquaID     = data.m_strBaseID;				// 어항 ID
		m_slotReqGold.m_iAquaSize     = data.m_iMaxSize;				// 어항 size
		m_slotReqGold.m_iAquaUpgrade  = GameData.GetAquaUpgradeNum(data);// 어항개량 정도
		m_slotReqGold.m_iCashPrice    = 0;
		m_slotReqGold.m_iGoldPrice    = data.m_iGoldPrice;
		m_slotReqGold.m_strAction     = "BUY_AQUASLOT";
	}
	
	void MakeBuyAquaReqPacket(AquariumData data)
	{
		// A new aquarium is always requested at upgrade level 1, with the same split of gold and
		// cash prices as the slot requests.
		m_aquaReqCash                     = new FishingReqBuyCashItem();
		m_aquaReqCash.m_strAquaID         = data.m_strBaseID;			// 어항 ID
		m_aquaReqCash.m_iAquaSize         = data.m_iMaxSize;			// 어항 size
		m_aquaReqCash.m_iAquaUpgrade      = 1;							// 어항개량 정도
		m_aquaReqCash.m_iCashPrice        = data.m_iCashPrice;
		m_aquaReqCash.m_iGoldPrice        = 0;
		m_aquaReqCash.m_strAction         = "BUY_AQUA";
		
		m_aquaReqGold                     = new FishingReqBuyCashItem();
		m_aquaReqGold.m_strAquaID         = data.m_strBaseID;			// 어항 ID
		m_aquaReqGold.m_iAquaSize         = data.m_iMaxSize;			// 어항 size
		m_aquaReqGold.m_iAquaUpgrade      = 1;							// 어항개량 정도
		m_aquaReqGold.m_iCashPrice        = 0;
		m_aquaReqGold.m_iGoldPrice        = data.m_iGoldPrice;
		m_aquaReqGold.m_strAction         = "BUY_AQUA";
	}
	
	void DelegateBuySlotCommand(PopupAquaCamera popup, bool gold, bool cash)
	{
		// With neither flag set, the popup closes without sending anything. Gold is checked first,
		// so if both flags are true, the gold request is sent.
		if (!gold && !cash)
		{
			popup.Hide();
			return;
		}
		if (gold)
		{
			// If the balance is short, for example 500 gold against a price of 800, the not-enough
			// popup appears and this confirmation popup stays open because the method returns
			// before Hide.
			if (UserInfo.Data.m_iGold < m_slotReqGold.m_iGoldPrice)
			{
				ShowNotEnoughMoney(false);
				return;
			}
			PhpManager.Instance.SendRequest(m_slotReqGold, Delegate_ResBuyAquaSlot);
		}
		else if (cash)
		{
			if (UserInfo.Data.m_iCash < m_slotReqCash.m_iCashPrice)
			{
				ShowNotEnoughMoney(true);
				return;
			}
			PhpManager.Instance.SendRequest(m_slotReqCash, Delegate_ResBuyAquaSlot);
		}
		
		popup.Hide();
	}
	
	void DelegateBuyAquaCommand(PopupAquaCamera popup, bool gold, bool cash)
	{
		if (!gold && !cash)
		{
			popup.Hide();
			return;
		}
		if (gold)
		{
			if (UserInfo.Data.m_iGold < m_aquaReqGold.m_iGoldPrice)
			{
				ShowNotEnoughMoney(false);
				return;
			}
			PhpManager.Instance.SendRequest(m_aquaReqGold, Delegate_ResBuyAqua);
		}
		else if (cash)
		{
			if (UserInfo.Data.m_iCash < m_aquaReqCash.m_iCashPrice)
			{
				ShowNotEnoughMoney(true);
				return;
			}
			PhpManager.Instance.SendRequest(m_aquaReqCash, Delegate_ResBuyAqua);
		}
		
		popup.Hide();
	}
	
	void Delegate_ResBuyAquaSlot(FishingResBuyCashItem res)
	{
		// Failure shows the error popup built from the response. Success converts the current item
		// and counts the add-slot quest only after the in-game tutorial has ended.
		if (res.IsReturnFail)
		{
			PopupCamera.InstantiateErrorMsg(res);
		}
		else
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
			UpdateBuyItemAfter();

			// 퀘스트
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
			{
				UserInfo.UpdateQuestFishTankAddSlot(res.m_strAquaID);
				UserInfo.CheckQuestCompleteAndShow();
			}
		}
	}
	
	void Delegate_ResBuyAqua(FishingResBuyCashItem res)
	{
		// On failure nothing is shown, and the item stays a shop entry.
		if (res.IsReturnFail)	// 스토어에 결제요청해둔 상태에서 다른 기기를 통해 구매를 진행할 경우 발생함
		{
			return;
		}
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
		UpdateBuyItemAfter();
		
		// 퀘스트
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			UserInfo.UpdateQuestFishTankBuy(res.m_strAquaID);
			UserInfo.CheckQuestCompleteAndShow();
		}
	}
	
	void UpdateBuyItemAfter()
	{
		// All four callbacks are assigned because shop items were created with only the buy
		// callback. The item is then appended to the owned list, and every owned item is
		// refreshed.
		m_currItemInfo.SetUIType(AquaV2ListItemType.MyList);
		m_currItemInfo.m_delAddSlot = OnAddSlot;
		m_currItemInfo.m_delBuyAqua = OnBuyAqua;
		m_currItemInfo.m_delEnterAqua = OnEnterAqua;
		m_currItemInfo.m_delMainAqua = OnMainAqua;
		m_currItemInfo.UpdateUI();
		m_listItemScript.Add(m_currItemInfo);
		
		// UI
		foreach (AquaV2ListItem item in m_listItemScript)
		{
			item.UpdateUI();
		}	
	}

	/// <summary>
	/// Public refresh that redraws both the owned and the shop entries.
	/// </summary>
	public void UpdateAquaListUI()
	{
		if (D.L)
			Debug.LogWarning("UpdateAquaListUI()");

		foreach (AquaV2ListItem item in m_listItemScript)
		{
			item.UpdateUI();
		}

		foreach (AquaV2ListItem item in m_listShopScript)
		{
			item.UpdateUI();
		}
	}
	


	void ShowDefaultPopup(string msg)
	{
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = delegate(PopupCamera a) {};
		// Single-button message; the button only hides the popup.
		popup.m_delegateCommand = delegate (PopupCamera p,bool yes) {p.Hide();};
		popup.m_textContents.LocalizedText = msg;
		popup.m_buttonYes.LocalizedText = "#QuestDone_OK";
		popup.Show();
	}
	
	void ShowNotEnoughMoney(bool isCash)
	{
		// Cash shortage offers the cash shop on yes. Gold shortage offers the gold shop only when
		// it is enabled, and otherwise shows a plain message.
		if (isCash)
		{
			PopupCamera popup = PopupCamera.Instantiate();
			popup.m_delegateHide = delegate(PopupCamera a) {};
			Localization.SetSpriteText(popup.m_textContents,"#BuyWaitFail_NotEnoughCash");
			Localization.SetSpriteText(popup.m_buttonYes,"#ButtonGetMoreCash");
			popup.m_delegateCommand = delegate(PopupCamera p,bool yes) {
				p.Hide();
				if (yes)
				{
					PopupCashV2Camera shop = PopupCashV2Camera.InstantiateCashShop();
					shop.m_delegateClose = delegate() {};
					shop.Show();
				}
			};
			popup.Show();
		}
		else
		{
			if (PopupCashV2Camera.EnableGoldShop)
			{
				PopupCamera popup = PopupCamera.Instantiate();
				popup.m_delegateHide = delegate(PopupCamera a) {};
				Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughGold");
				Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreGold");
				popup.m_delegateCommand = delegate(PopupCamera p, bool yes) {
					popup.Hide();
					if (yes)
					{
						PopupCashV2Camera shop = PopupCashV2Camera.InstantiateGoldShop();
						shop.m_delegateClose = delegate() {};
						shop.Show();
					}
				};
				popup.Show();
			}
			else
			{
				PopupCamera.InstantiateSimple("#BuyWaitFail_NotEnoughGold");
			}
		}
	}
	

	void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if(D.L){	Debug.Log("OnClose()");	}
		
		// 팝업 종료시 설정된 딜리게이트가 존재 하고 있으면 팝업을 제거 하지 않는다.
		if (null != m_delegateHide)
		{
			m_delegateHide(this);
		}
		else // 딜리게이트가 존재 하지 않으면 팝업 제거
		{
			PopupCameraManager.Pop(this);
			iQuariumSceneManager.Instance.OnQuit();
		}
	}
	
	
	///-------------------------------------------------------------------------------------------
	/// Static.
	///-------------------------------------------------------------------------------------------
	
	public static void Show()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);

		// Instantiate already ran Init, so the item lists exist when AddAquariumList uses them
		// through Instance.
		Instantiate();
		Instance.AddAquariumList();
	}
	
	public static PopupAquaListCamera Instantiate()
	{
		// Returns null when the prefab fails to load, and destroys the instance and returns null
		// when it lacks this component. Otherwise Init runs before the popup is returned.
		Object prefab = Resources.Load("UI/PopupPanel/PopupAquaListCamera");
		if (null == prefab)
		{
			if(D.L){	Debug.LogError("Resources.Load(PopupAquaListCamera) fail");	}
			return null;
		}
		
		// prefab 으로 부터 instance 생성
		GameObject instance = Instantiate(prefab) as GameObject;
		PopupAquaListCamera popup = instance.GetComponent<PopupAquaListCamera>();
		if (null == popup)
		{
			if(D.L){	Debug.LogError("Resources.Load(PopupAquaListCamera) -> GetComponent<PopupAquaListCamera>() fail");	}
			
			Destroy(instance);	// 인스턴스 제거
			return null;
		}
		
		popup.Init();
		return popup;
	}


	void OnBlockInput()
	{
		if(D.L){	Debug.Log("OnBlockInput");	}
	}
}
