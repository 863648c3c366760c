using UnityEngine;

/// <summary>
/// Aqua V2 List Item
/// </summary>
public class AquaV2ListItem : MonoBehaviour {

	public delegate void DelegateMainAqua(AquaV2ListItem info);									// 메인으로 지정하기
	public delegate void DelegateEnterAqua(AquaV2ListItem info);									// 들어가기
	public delegate void DelegateAddSlot(AquaV2ListItem info);										// 슬롯 늘리기

	 public delegate void DelegateBuyAqua(AquaV2ListItem info);

	 
	public AquaV2ListItemType m_eItemType = AquaV2ListItemType.MyList;								// 아이템 타입 (My list, Shop 두종류)

	public SpriteText			m_textAquaName = null;												// 수조 이름 (예: Small Bowl)
	public SpriteText			m_textFishCount = null;												// 수조에 들어가 있는 어종 개체수
	public SpriteText			m_textMaxSlot = null;												// Max Slot 표시 (예: 6/10)
	public SpriteText			m_textDefalutAqua = null;											// 기본 aqua 라벨
	public UIButton				m_btnMainAqua = null;												// 메인지정 버튼
	public UIButton				m_btnEnterAqua = null;												// 들어가기 버튼
	public UIButton				m_btnAddSlot = null;												// 슬롯증가 버튼

	//-- Aqua shop
	public UIButton				m_btnBuyAqua = null;												// 수조 구입 버튼

	public PackedSprite			m_imgBuyAquaUnselect = null;
	public PackedSprite			m_imgBuyAquaSelect = null;
	
	public PackedSprite			m_imgMaxSlot = null;									// Max 이미지
	public GameObject			m_objAquaImgBlind = null;											// 수조 image를 가리는 gameobject 입니다.
	public GameObject			m_objPicBottomUI = null;											// 수조 image 하단 자원들 위치 및 상태를 변경하기 위한 gameobject 입니다.
	public GameObject			m_objCheckMainAqua = null;											// 메인로비에 선정되었는지 표시

	private GameObject			m_objAquaImg = null;												// 수조 image
	
	public int						m_iIdx = 0;														// 리스트에서의 인덱스
	public AquariumData				m_data = null;													// 수조 데이터
	[HideInInspector] public string	m_strAquaId = null;												// 수조  id
	public int						m_iFishCount = 0;												// 수조안에 설치된 어종의 갯수
	public int						m_iMaxSlotCnt = 0;												// 한 수조에서 Max Slot은 20개까지 늘릴수 있음.

	// 콜백 델리게이트
	public DelegateMainAqua			m_delBuyAqua = null;											// 구입하기
	public DelegateMainAqua			m_delMainAqua = null;											// 메인 수조 지정
	public DelegateEnterAqua		m_delEnterAqua = null;											// 수조 들어감
	public DelegateAddSlot			m_delAddSlot = null;											// 수조 슬롯 증가

	// Quest Mark
	private GameObject				m_objQuestMarkForBuy = null;										// Buy 가능을 가르키는 퀘스트 마크
	private GameObject				m_objQuestMarkForSlot = null;										// Slot 가능을 가르키는 퀘스트 마크

	void Start()
	{
		UnityUtil.SetButtonScript(this);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Init(int idx, AquariumData data)
	{
		m_iIdx = idx;
		m_data = data;

		m_strAquaId = m_data.m_strBaseID;

		m_textMaxSlot.LocalizedText = "#AquaMaxSlot";
		m_textAquaName.LocalizedText = m_strAquaId;
		m_btnAddSlot.LocalizedText = "#AddSlot";
		m_textDefalutAqua.LocalizedText = "#AquaMainView";	// Aqua in the main lobby

		Localization.ResizeToCustomLineLocalizedText(m_textDefalutAqua, "#AquaMainView", 2);

		// After the resize to at most two lines, a label that fits on one line is moved down to y
		// = -0.5; a two-line label keeps its prefab position.
		if(m_textDefalutAqua.GetDisplayLineCount() < 2)
		{
			Vector3 pos = m_textDefalutAqua.transform.localPosition;

			pos.y = -0.5f;

			m_textDefalutAqua.transform.localPosition = pos;
		}

		// 수조 shop 구입 버튼
		m_btnBuyAqua.AddInputDelegate(DelegateBuyBtnInput);

		// Consumable aquariums get a "+ " prefix on the localized buy text; the rest show the
		// update label, and OnBuyAqua answers them with a popup instead of the buy callback.
		if(m_data.m_bConsumable)
		{
			m_btnBuyAqua.LocalizedText = string.Format("+ {0}", Localization.Get("#BuyAquaNew"));
		}
		else
		{
			m_btnBuyAqua.LocalizedText = "#UpdateAquaBtn";
		}


		m_btnEnterAqua.LocalizedText = "#AquaShow";

		Localization.ResizeToSinglelineLocalizeText(m_btnEnterAqua.spriteText , "#AquaShow");

		LoadAquaImage();

		// Init always resets the type to MyList, so a shop row must call SetUIType after Init.
		m_eItemType = AquaV2ListItemType.MyList;

		UpdateUI();
	}

	/***************************************************************************************
	 * 함수 : LoadAquaImage
	 * 작성일 : 2012-09-25
	 * 파라메터 : none
	 * 리턴 : void
	 * 기능 : 수족관 이미지를 로딩합니다.
	****************************************************************************************/
	private void LoadAquaImage()
	{
		if(D.L){ Debug.Log("LoadAquaImage : " + m_strAquaId);}

		// The image is built only once; a second Init keeps the first image even if the id
		// changed.
		if(m_objAquaImg != null) return;

		string strImgName = null;
		int iAquaIdx = 1;
		string strPreBaseId = null;

		// 인덱스를 알아낸다 : 임시방편. 
		foreach(AquariumData each in GameData.ListAquarium)
		{ 
			// The match is case-insensitive on m_strID, while m_strAquaId comes from m_strBaseID
			// in Init.
			if(string.Compare(each.m_strID, m_strAquaId, true) == 0)
			{					
				strImgName = string.Format("feb_aqsm_{0:000}_01", iAquaIdx);
				break;
			}	
			else
			{	// 리소스에 찍혀 있는 index와의 매치를 위한 부분.
				// The resource index is 1 plus the number of base-id changes seen before the
				// match, and the first entry always counts as a change. With base ids A, A, B,
				// matching the first entry gives "feb_aqsm_001_01" and matching the third gives
				// "feb_aqsm_002_01".
				if(string.Compare(strPreBaseId, each.m_strBaseID, true) != 0)
				{
					strPreBaseId = each.m_strBaseID;
					iAquaIdx++;
				}
			}
		}

		// With no matching entry, no image is created and m_objAquaImg stays null, so a later call
		// searches again.
		if(strImgName == null)
		{
			if(D.L){ Debug.Log("strImgName == null!");}
			return;
		}

		Object o = Resources.Load("UI/iQuariumPanel/" + strImgName);
		
		if(D.L){ Debug.Log("Load image name : " + strImgName);}
		if(o == null && D.L){ Debug.Log("o == null. img name : " + strImgName);}

		m_objAquaImg = Instantiate(o) as GameObject;

		Transform tm = m_objAquaImg.transform;

		// Parenting to the main-aqua button makes the image move and hide with it; z = -0.1 draws
		// it just in front of the button.
		tm.parent = m_btnMainAqua.transform;
		tm.localScale = new Vector3(90.0f, 90.0f, 90.0f);
		tm.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
		UnityUtil.SetLayerRecursively(tm, GameLayer.iQuariumAndRetryLayer);		// IQUARIUM_AND_RETRY_LAYER
	}


	/***************************************************************************************
	 * 함수 : DelegateBuyBtnInput
	 * 작성일 : 2012-09-25
	 * 파라메터 : none
	 * 리턴 : void
	 * 기능 : 수족관 가격 표시판을 처리합니다.
	****************************************************************************************/
	private void DelegateBuyBtnInput(ref POINTER_INFO ptr)
	{
		// PRESS does nothing; TAP shows the selected sprite and any release restores the
		// unselected one, so only one of the pair is ever on a visible layer.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			UnityUtil.SetLayerRecursively(m_imgBuyAquaSelect, GameLayer.iQuariumLayer);
			UnityUtil.SetLayerRecursively(m_imgBuyAquaUnselect, GameLayer.iQuariumInVisibleLayer);
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP_UP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_UI || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			UnityUtil.SetLayerRecursively(m_imgBuyAquaSelect, GameLayer.iQuariumInVisibleLayer);
			UnityUtil.SetLayerRecursively(m_imgBuyAquaUnselect, GameLayer.iQuariumLayer);
		}
	}

	/***************************************************************************************
	 * 함수 : CheckMaxSlotUI
	 * 작성일 : 2012-09-25
	 * 파라메터 : none
	 * 리턴 : void
	 * 기능 : slot이 max 인지 체크합니다.
	****************************************************************************************/
	private void CheckMaxSlotUI()
	{
		// 20 is the slot cap, also shown in the shop's slot text. At or above it, the Max image
		// replaces the add-slot button. Nothing here shows the button again below the cap.
		if(m_iMaxSlotCnt >= 20)
		{
			UnityUtil.SetLayerRecursively(m_imgMaxSlot, GameLayer.iQuariumLayer);				// iQuarium
			UnityUtil.SetLayerRecursively(m_btnAddSlot, GameLayer.iQuariumInVisibleLayer);				// iQuarium
		}
	}

	// 메인로비의 수조에 대한 체크 부분.
	private void SetMainAqua()
	{
		if(string.Compare(UserInfo.Data.m_strMainAquaID, m_strAquaId, true) == 0)
		{
			UnityUtil.SetLayerRecursively(m_objCheckMainAqua, GameLayer.iQuariumLayer);
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_objCheckMainAqua, GameLayer.iQuariumInVisibleLayer);
		}
	}

	/***************************************************************************************
	 * 함수 : SetFishCountInfo
	 * 작성일 : 2012-09-25
	 * 파라메터 : none
	 * 리턴 : void
	 * 기능 : 어종 갯수를 설정합니다.
	****************************************************************************************/
	private void SetFishCountInfo()
	{
		// If the player owns no matching aquarium (a shop row), the count text and m_iMaxSlotCnt
		// keep their previous values.
		foreach(FishingAquarium each in UserInfo.Data.m_listAquarium)
		{
			if(string.Compare(each.m_strAquariumID, m_data.m_strID, true) == 0)
			{
				m_iFishCount = each.m_listAquaFish.Count;

				// Each upgrade past the first adds 2 slots: max size 6 at upgrade 3 gives 6 + 2 *
				// 2 = 10, and upgrade 1 gives exactly the base size.
				m_iMaxSlotCnt = m_data.m_iMaxSize + (each.m_nAquariumUpgrade - 1) * 2;

				m_textFishCount.Text = "(" + m_iFishCount + "/" + m_iMaxSlotCnt  + ")";

				CheckMaxSlotUI();
			}
		}
	}

	public void SetUIType(AquaV2ListItemType eType)
	{
		m_eItemType = eType;
		UpdateUI();
	}

	/***************************************************************************************
	 * 함수 : UpdateUI
	 * 작성일 : 2012-09-25
	 * 파라메터 : void
	 * 리턴 : void
	 * 기능 : ui 업데이트 해줍니다. 
	****************************************************************************************/
	public void UpdateUI()
	{
		// Visibility is switched by moving objects to the invisible layer, not by deactivating
		// them.
		if(m_eItemType == AquaV2ListItemType.Shop)
		{
			UnityUtil.SetLayerRecursively(m_textFishCount, GameLayer.iQuariumInVisibleLayer);
			UnityUtil.SetLayerRecursively(m_objPicBottomUI, GameLayer.iQuariumInVisibleLayer);
			
			UnityUtil.SetLayerRecursively(m_btnEnterAqua, GameLayer.iQuariumInVisibleLayer);

			UnityUtil.SetLayerRecursively(m_btnAddSlot, GameLayer.iQuariumInVisibleLayer);
			
			UnityUtil.SetLayerRecursively(m_objAquaImgBlind, GameLayer.iQuariumLayer);
			
			UnityUtil.SetLayerRecursively(m_btnBuyAqua, GameLayer.iQuariumAndRetryLayer);

			UnityUtil.SetLayerRecursively(m_imgBuyAquaUnselect, GameLayer.iQuariumLayer);
			UnityUtil.SetLayerRecursively(m_imgBuyAquaSelect, GameLayer.iQuariumInVisibleLayer);

			// Disabled in the shop so tapping the image cannot pick an aquarium the player does
			// not own as the main one.
			m_btnMainAqua.controlIsEnabled = false;
		}
		else
		{		
			UnityUtil.SetLayerRecursively(m_objAquaImgBlind, GameLayer.iQuariumInVisibleLayer);
			
			UnityUtil.SetLayerRecursively(m_btnBuyAqua, GameLayer.iQuariumInVisibleLayer);

			UnityUtil.SetLayerRecursively(m_imgBuyAquaUnselect, GameLayer.iQuariumInVisibleLayer);
			UnityUtil.SetLayerRecursively(m_imgBuyAquaSelect, GameLayer.iQuariumInVisibleLayer);

			UnityUtil.SetLayerRecursively(m_textFishCount, GameLayer.iQuariumAndRetryLayer);
			UnityUtil.SetLayerRecursively(m_objPicBottomUI, GameLayer.iQuariumAndRetryLayer);
			
			UnityUtil.SetLayerRecursively(m_btnEnterAqua, GameLayer.iQuariumAndRetryLayer);

			UnityUtil.SetLayerRecursively(m_btnAddSlot, GameLayer.iQuariumAndRetryLayer);

			m_btnMainAqua.controlIsEnabled = true;
		}
		
		// SetFishCountInfo must run after the layer changes above: at the slot cap, its
		// CheckMaxSlotUI hides the add-slot button that the MyList branch just made visible.
		UpdateQuestMark();
		
		SetMainAqua();
		
		SetFishCountInfo();
	}
	
	private void UpdateQuestMark()
	{
		// Old marks are destroyed first, so repeated UpdateUI calls never stack marks.
		if(m_objQuestMarkForBuy != null)
		{
			DestroyImmediate(m_objQuestMarkForBuy);
		}
		
		if(m_objQuestMarkForSlot != null)
		{
			DestroyImmediate(m_objQuestMarkForSlot);
		}

		var quests = QuestInfo.Instance.GetDoingQuestList();
		bool bBuyQuest = false;
		bool bSlotQuest = false;

		foreach(var each in quests)
		{
			if(each.m_data.m_strCategory == "fishtank")
			{
				if(each.m_data.m_strPerformCondition == "buying")
				{
					// A quest whose target covers all aquariums marks every row; otherwise only
					// the row whose id matches the quest target is marked.
					if(each.CheckTargetAll())
					{
						bBuyQuest = true;
					}
					else if(string.Compare(each.m_data.m_strPerformTarget, m_strAquaId, true) == 0)
					{
						bBuyQuest = true;
					}
				}

				if(each.m_data.m_strPerformCondition == "extension")
				{
					if(each.CheckTargetAll())
					{
						bSlotQuest = true;
					}
					else if(string.Compare(each.m_data.m_strPerformTarget, m_strAquaId, true) == 0)
					{
						bSlotQuest = true;
					}
				}
			}
		}

		if(!bBuyQuest && !bSlotQuest)
		{
			return;
		}
		
		// Buy marks appear only on shop rows and slot marks only on owned rows, even when a quest
		// of either kind is active.
		if(bBuyQuest && m_eItemType == AquaV2ListItemType.Shop)
		{
			m_objQuestMarkForBuy = UnityUtil.LoadQuestMark(m_btnBuyAqua.transform, new Vector3(0.0f, 8.5f, -1.0f));
		}
		
		if(bSlotQuest && m_eItemType == AquaV2ListItemType.MyList)
		{
			m_objQuestMarkForSlot = UnityUtil.LoadQuestMark(m_btnAddSlot.transform, new Vector3(0.0f, 8.0f, -1.0f));
		}
	}

	// 메인로비 수조로 지정.
	private void OnMainAqua()
	{
		if(m_delMainAqua != null)
		{
			m_delMainAqua(this);
		}
	}

	// 수족관 들어감.
	private void OnEnterAqua()
	{
		if(m_delEnterAqua != null)
		{
			m_delEnterAqua(this);
		}
	}

	// 수족관 슬롯 증가.
	private void OnAddSlot()
	{
		if(m_delAddSlot != null)
		{
			m_delAddSlot(this);
		}
	}

	/***************************************************************************************
	 * 함수 : OnBuyAqua
	 * 작성일 : 2012-09-25
	 * 파라메터 : none
	 * 리턴 : void
	 * 기능 : 클라이언트 업데이트 수족관 구매 예외처리 합니다.
	****************************************************************************************/
	private void OnBuyAqua()
	{
		// 업데이트 요청
		if(!m_data.m_bConsumable)
		{
			PopupCamera.InstantiateSimple("#UpdateAquaDesc");
			return;
		}

		if(m_delBuyAqua != null)
		{
			m_delBuyAqua(this);
		}
	}
}
