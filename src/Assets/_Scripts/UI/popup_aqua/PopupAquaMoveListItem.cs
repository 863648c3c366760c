/*
 * Runs one row of the move list, which acts either as an owned aquarium (MyList) or as a shop
 * offer (Shop). Init must come before SetUIType, because SetUIType reads the consumable flag that
 * Init sets. The move button either forwards the row to m_delMoveFish or opens a PopupAquaCamera
 * purchase popup. Before that popup opens, a gold request and a cash request are prepared. The
 * popup's command callback picks one, checks the player's balance and sends it through PhpManager.
 * Delegate_ResBuyItem then refreshes the row, and a bought shop row turns into a MyList row.
 */
using UnityEngine;
using System.Collections.Generic;


public class PopupAquaMoveListItem : MonoBehaviour
{
	public UIButton m_btnMove;

	public Transform m_tmAquaImgPos;
	private GameObject m_objAquaImg;

	public GameObject m_objAddSlot;

	public GameObject m_objAquaImgBlind;

	public UIButton m_btnBuyOrMove;

	public SpriteText m_textAquaName;
	public SpriteText m_textFishCount;
	public SpriteText m_textBtnName;

	/// <summary>
	/// Current slot capacity; OnAddSlot also uses it as the key for looking up the next upgrade.
	/// </summary>
	private int m_iAquaMaxSlot;

	private bool m_bConsumable; // 소모성 아이템 여부.

	public FishingAquarium m_data;
	private AquaV2ListItemType m_eItemType;

	public delegate void DelegateMoveFish ( PopupAquaMoveListItem info );
	public DelegateMoveFish m_delMoveFish = null;

	private GameObject m_objQuestMarkForBuy = null;
	private GameObject m_objQuestMarkForSlot = null;

	// buy item request
	private FishingReqBuyCashItem m_slotReqCash;
	private FishingReqBuyCashItem m_slotReqGold;

	private FishingReqBuyCashItem m_aquaReqCash;
	private FishingReqBuyCashItem m_aquaReqGold;

	void Start () 
	{
		UnityUtil.SetButtonScript ( this );
	}
	
	void Update ()
	{}

	public void Init ( FishingAquarium aquaData )
	{
		m_data = aquaData;

		// 소모성이 아닐 경우 구매했다면 타입 한정으로 '업그레이드' 라는 텍스트를 붙여준다.
		m_bConsumable = GameData.GetAquarium ( m_data.m_strAquariumID ).m_bConsumable;

		// 어항 이름.
		string strAquaName = Localization.Get ( m_data.m_strAquariumID );
		// Non-consumable aquariums get the upgrade label appended and a narrower name width to
		// make room for it.
		if ( false == m_bConsumable )
		{
			m_textAquaName.maxWidth = 58.0f;

			strAquaName = string.Format ( "{0} ({1})", strAquaName, Localization.Get ( "#UpdateAquaBtn" ) );
		}
		m_textAquaName.LocalizedText = strAquaName;

		// Slots grow by 2 per upgrade level: level 1 gives 10, level 3 gives 10 + 2*2 = 14.
		m_iAquaMaxSlot = 10 + ((m_data.m_nAquariumUpgrade-1) * 2);

		int iCurAquaCount = m_data.m_listAquaFish.Count;

		m_textFishCount.Text = "("+iCurAquaCount+" / "+m_iAquaMaxSlot+")";

		// 슬롯추가 버튼을 누를수 있는가(active)
		UpdateAddSlotActiveState();

		// 어항 이미지 불러오기
		LoadAquaImage ( m_data.m_strAquariumID );
	}

	public void SetUIType ( AquaV2ListItemType eType )
	{
		m_eItemType = eType;

		Transform tmTextAquaName = m_textAquaName.transform;
		Vector3 vecTextAquaNamePos = tmTextAquaName.localPosition;
		switch ( m_eItemType )
		{
		case AquaV2ListItemType.MyList:
		{
			// MyList rows left-align the name and raise it to leave room for the fish count below.
			m_textAquaName.anchor = SpriteText.Anchor_Pos.Middle_Left;
			m_textAquaName.UpdateCamera();

			vecTextAquaNamePos.y = 0.3791504f;
			tmTextAquaName.localPosition = vecTextAquaNamePos;

			m_textFishCount.gameObject.SetActive ( true );

			m_objAquaImgBlind.SetActive ( false );

			m_textBtnName.LocalizedText = "#ButtonMove";
		}
			break;
		case AquaV2ListItemType.Shop:
		{
			m_textAquaName.anchor = SpriteText.Anchor_Pos.Middle_Center;
			m_textAquaName.UpdateCamera();
			
			vecTextAquaNamePos.y = 0.0f;
			tmTextAquaName.localPosition = vecTextAquaNamePos;

			m_textFishCount.gameObject.SetActive ( false );

			m_objAddSlot.SetActive ( false );

			m_objAquaImgBlind.SetActive ( true );

			// Non-consumable shop rows hide the buy button entirely, so they cannot be bought from
			// this list.
			if ( m_bConsumable )
			{
				m_textBtnName.LocalizedText = "#S7_Buy";
			}	
			else
			{
				m_btnBuyOrMove.gameObject.SetActive ( false );
			}
		}
			break;
		}

		// Quest marks depend on the row type, so they are rebuilt whenever the type changes.
		UpdateQuestMark();
	}

	public void UpdateQuestMark ()
	{
		// Old marks are destroyed first so that repeated calls do not stack marks.
		if ( null != m_objQuestMarkForBuy )
		{
			DestroyImmediate ( m_objQuestMarkForBuy );
		}

		if ( null != m_objQuestMarkForSlot )
		{
			DestroyImmediate ( m_objQuestMarkForSlot );
		}

		List < QuestDataAndParam > questList = QuestInfo.Instance.GetDoingQuestList();

		bool isQuestFishTankBuy = false;
		bool isQuestExtension = false;

		// Only quests in the "fishtank" category count; "buying" marks shop rows and "extension"
		// marks the add-slot button of owned rows.
		foreach ( QuestDataAndParam quest in questList )
		{
			if ( quest.m_data.m_strCategory == "fishtank" )
			{
				if ( quest.m_data.m_strPerformCondition == "buying" )
				{
					isQuestFishTankBuy = true;
				}

				if ( quest.m_data.m_strPerformCondition == "extension" )
				{
					isQuestExtension = true;
				}
			}
		}

		if ( !isQuestFishTankBuy && !isQuestExtension )
		{
			return;
		}

		if ( isQuestFishTankBuy && m_eItemType == AquaV2ListItemType.Shop )
		{
			m_objQuestMarkForBuy = UnityUtil.LoadQuestMark ( m_btnMove.transform, new Vector3 ( -3.5f, 3.0f, -1.0f ) );
		}

		if ( isQuestExtension && m_eItemType == AquaV2ListItemType.MyList )
		{
			m_objQuestMarkForSlot = UnityUtil.LoadQuestMark ( m_objAddSlot.transform, new Vector3 ( 9.0f, 0.0f, -1.0f ) );
		}
	}

	private void LoadAquaImage ( string strAquaId ) 
	{
		if ( D.L ) Debug.Log ( "LoadAquaImage : " + strAquaId );

		// Loads the image only once per row; later calls keep the existing image.
		if ( null != m_objAquaImg )
		{
			return;
		}

		string strImgName = null;
		string strBaseIdTmp = null;
		int iIdx = 1;

		// The image number starts at 1 and rises each time a non-matching entry has a different
		// base ID from the previous one, compared case-insensitively; if the first entry matches,
		// its image is "feb_aqsm_001_01" because {0:000} pads to three digits.
		foreach ( AquariumData aqData in GameData.ListAquarium )
		{
			if ( string.Compare ( aqData.m_strID, strAquaId, true ) == 0 )
			{
				strImgName = string.Format ( "feb_aqsm_{0:000}_01", iIdx );
				break;
			}

			if ( string.Compare ( strBaseIdTmp, aqData.m_strBaseID, true ) != 0 )
			{
				strBaseIdTmp = aqData.m_strBaseID;
				++iIdx;
			}
		}
		
		// No image is created when the ID is absent from GameData.ListAquarium.
		if ( null == strImgName )
		{
			if ( D.L ) Debug.Log ( "strImgName == null!" );
			return;
		}

		Object o = Resources.Load ( "UI/iQuariumPanel/" + strImgName );
		if (D.L) Debug.Log ("Load image name : " + strImgName);
		if ( o == null && D.L ) Debug.Log ( "o == null. img name : " + strImgName );
		m_objAquaImg = Instantiate ( o ) as GameObject;
		Transform tmAquaImg = m_objAquaImg.transform;
		tmAquaImg.parent = m_tmAquaImgPos;
		tmAquaImg.localScale = Vector3.one;
		// A slightly negative z places the image just in front of its anchor; the row's layer is
		// then applied to the image and all of its children.
		tmAquaImg.localPosition = new Vector3 ( 0.0f, 0.0f, -0.1f );
		UnityUtil.SetLayerRecursively ( tmAquaImg, 8 );
	}
	
	/// <summary>
	/// Image number for the purchase popup, matched against base IDs with a case-sensitive
	/// comparison; returns 0 when nothing matches. Example: with A1, A2 (base A) and B1 (base B),
	/// "A" gives 1, while "B" gives 2, because only the first change of base ID adds one.
	/// </summary>
	private int GetAquaImgIdx ( string strAquaId )
	{
		int iIdx = 1;
		string strBaseIdTmp = null;

		foreach ( AquariumData aqData in GameData.ListAquarium )
		{
			if ( aqData.m_strBaseID.CompareTo ( strAquaId ) == 0 )
			{
				return iIdx;	
			}
			
			if ( strBaseIdTmp == null || strBaseIdTmp.CompareTo ( aqData.m_strBaseID ) != 0 )
			{
				++iIdx;
			}
			
			strBaseIdTmp = aqData.m_strBaseID;
		}
		
		return 0;
	}

	private void OnAddSlot ()
	{
		if ( D.L ) Debug.Log ( "OnAddSlot" );
		
		SoundManager.Instance.PlayUISound (UI_SOUND.ButtonPress);

		string strAquaBaseId = m_data.m_strAquariumID;

		// 어항 데이터 구하기.
		AquariumData data = GameData.GetAquaUpgradeData ( strAquaBaseId, m_iAquaMaxSlot );
		// A null result means no further upgrade exists at the current capacity, so nothing opens.
		if ( null == data ) return; // 업그레이드 정보 데이터를 찾을 수 없을 경우.

		// 슬롯 구매 리퀘스트
		MakeBuySlotReqPacket ( data );

		// slot추가 되는 크기.
		int iSlotAccrue = data.m_iMaxSize - m_iAquaMaxSlot;

		// 구매후의 슬롯 크기.
		int iBuyAfterMaxSlot = data.m_iMaxSize;

		// 구매 전의 어항의 물고기수.
		int iAquaFishNum = m_data.m_listAquaFish.Count;
		string strAquaNameAnd = Localization.Get ( "#PauseV2Aquarium" );
		string strAquaName2 = string.Format ( "{0} [#FFFFFF]({1}/{2})",
		                                     strAquaNameAnd, iAquaFishNum, m_iAquaMaxSlot );

		PopupAquaCamera popup = PopupAquaCamera.Instantiate();
		popup.Init ( data );
		popup.m_delegateHide = (PopupAquaCamera a ) => {};
		popup.m_delegateCommand2 = DelegateBuySlotCommand;
		
		// "슬롯추가"
		popup.m_textPopupTitle.LocalizedText = "#AddAquaSlot";
		popup.m_iAquaImgNum = GetAquaImgIdx ( strAquaBaseId );
		popup.m_textAquaName1.LocalizedText = Localization.Get ( strAquaBaseId );
		popup.m_textAquaName2.LocalizedText = strAquaName2;
		popup.m_textAquaGold.Text = string.Format ( "{0:n0}", data.m_iGoldPrice );
		popup.m_textAquaCash.Text = string.Format ( "{0:n0}", data.m_iCashPrice ); // 관리자의 인건비
		
		popup.m_textBuySlotDesc1.LocalizedText = Localization.Get ( "#BuyAquaSlot", new object[]{iSlotAccrue} );
		popup.m_textBuySlotDesc2.LocalizedText = Localization.Get ( "#BuyAquaSlotDESC", new object[]{iBuyAfterMaxSlot} );
		
		// 두줄 텍스트에서 max length까지 사용안할 경우 한줄 컨텐츠로 바꾼다.
		// (ex. "관리자의 인건비 ... [한줄]" / 관리자의 인건비 ... [한줄]")
		if ( Localization.GetFontLengthRatio ( popup.m_textBuySlotDesc2 ) < 0.7f )
		{
			Localization.ResizeToSinglelineText ( popup.m_textBuySlotDesc2, popup.m_textBuySlotDesc2.Text );	
		}
		
		popup.Show(PopupAquaUIType.BuySlot); // 어항 슬롯 구매.
	}

	private void DelegateBuySlotCommand ( PopupAquaCamera popup, bool gold, bool cash )
	{
		// Neither currency chosen means the player cancelled; the popup only closes.
		if ( false == gold && false == cash )
		{
			popup.Hide();
			return;
		}
		else if ( gold ) // 골드구입일경우.
		{
			if ( UserInfo.Data.m_iGold < m_slotReqGold.m_iGoldPrice )
			{
				// On too little money the purchase popup stays open behind the message.
				ShowNotEnoughMoney ( false );
				return;
			}

			PhpManager.Instance.SendRequest ( m_slotReqGold, Delegate_ResBuyItem );
		}
		else if ( cash ) // 캐쉬구입일경우
		{
			if ( UserInfo.Data.m_iCash < m_slotReqCash.m_iCashPrice )
			{
				ShowNotEnoughMoney ( true );
				return;
			}

			PhpManager.Instance.SendRequest ( m_slotReqCash, Delegate_ResBuyItem );
		}

		// The popup closes and marks refresh as soon as the request is sent, without waiting for
		// the server reply.
		popup.Hide();

		UpdateQuestMark();
	}

	// 슬롯 구매 or 어항 구매 결과.
	private void Delegate_ResBuyItem ( FishingResBuyCashItem res ) 
	{
		// On failure the row is left unchanged and only a message is shown.
		if ( true == res.IsReturnFail )
		{
			PopupCamera.InstantiateSimple ( "#BuyAquaFail" );
			return;
		}

		// 해당 아이템을 구매하는데 성공했다.
		SoundManager.Instance.PlayUISound ( UI_SOUND.ButtonSell );

		int iCurAquaCount = 0;	// 현재 담겨있는 물고기 수.

		switch ( m_eItemType )
		{
		case AquaV2ListItemType.MyList:
		{
			// Capacity is recomputed from m_data's upgrade level with the same formula as Init.
			m_iAquaMaxSlot = 10 + ((m_data.m_nAquariumUpgrade-1) * 2);
			iCurAquaCount = m_data.m_listAquaFish.Count;
			
			m_textFishCount.Text = "("+iCurAquaCount+" / "+m_iAquaMaxSlot+")";

			// 슬롯추가 버튼을 누를수 있는가(active)
			UpdateAddSlotActiveState();

			// 어항 슬롯 확장 튜토
			// 메인 퀘스트 클리어 이후부터.
			if ( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd )
			{	// 퀘 : 어항 슬롯 확장하기.
				UserInfo.UpdateQuestFishTankAddSlot ( res.m_strAquaID );
				UserInfo.CheckQuestCompleteAndShow();
			}

			// The result is also forwarded to the main aquarium UI camera.
			iQuariumV2UICamera.Instance.Delegate_ResBuyItem ( res );
		}
			break;
		case AquaV2ListItemType.Shop:
		{
			// Turning the row into a MyList row also restores the count text, the move label and
			// the quest marks; a new aquarium starts empty, hence the count of 0.
			SetUIType ( AquaV2ListItemType.MyList ); // 상점에서 내가 산 어항리스트로 바꾼다.
			m_textFishCount.Text = "(0 / "+m_iAquaMaxSlot+")";

			// 어항 추가 구입 튜토.
			if ( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd )
			{	// 퀘 : "어항 추가 구입하기"
				UserInfo.UpdateQuestFishTankBuy ( res.m_strAquaID );
				UserInfo.CheckQuestCompleteAndShow();
			}
		}
			
			break;
		}
	}

	// 어항 구매 클릭
	private void DelegateBuyAquaCommand ( PopupAquaCamera popup, bool gold, bool cash )
	{
		// Same flow as DelegateBuySlotCommand, except that quest marks are not refreshed here.
		if ( false == gold && false == cash )
		{
			popup.Hide();
			return;
		}
		else if ( gold ) // 골드구입일경우.
		{
			if ( UserInfo.Data.m_iGold < m_aquaReqGold.m_iGoldPrice )
			{
				ShowNotEnoughMoney ( false );
				return;
			}
			
			PhpManager.Instance.SendRequest ( m_aquaReqGold, Delegate_ResBuyItem );
		}
		else if ( cash ) // 캐쉬구입일경우
		{
			if ( UserInfo.Data.m_iCash < m_aquaReqCash.m_iCashPrice )
			{
				ShowNotEnoughMoney ( true );
				return;
			}
			
			PhpManager.Instance.SendRequest ( m_aquaReqCash, Delegate_ResBuyItem );
		}

		popup.Hide();
	}
	
	// 슬롯추가 버튼을 누를수 있는가(active)
	private void UpdateAddSlotActiveState ()
	{
		// This only ever hides the add-slot button and never switches it back on.
		AquariumData data = GameData.GetAquaUpgradeData ( m_data.m_strAquariumID, m_iAquaMaxSlot );
		if (data == null)
		{
			m_objAddSlot.SetActive ( false );
		}
	}
	
	// 돈부족 메시지 창 출력
	private void ShowNotEnoughMoney ( bool isCash )
	{
		// Cash shortfalls always offer the cash shop; gold shortfalls offer the gold shop only
		// when it is enabled, otherwise a plain message is shown.
		if ( isCash )
		{
			PopupCamera popup = PopupCamera.Instantiate();
			popup.m_delegateHide = delegate ( PopupCamera a ) { };
			Localization.SetSpriteText( popup.m_textContents, "#BuyWaitFail_NotEnoughCash" );
			Localization.SetSpriteText( popup.m_buttonYes, "#ButtonGetMoreCash" ); // "더 구매하기"
			
			popup.m_delegateCommand = delegate ( PopupCamera p, bool yes )
			{
				p.Hide ();
				
				// 더 구매하기 : 캐쉬샵
				if ( yes )
				{
					PopupCashV2Camera script = PopupCashV2Camera.InstantiateCashShop();
					script.m_delegateClose = delegate() { };
					script.Show ();
				}
			};
			popup.Show();	
		}
		else
		{
			if ( PopupCashV2Camera.EnableGoldShop )
			{
				PopupCamera popup = PopupCamera.Instantiate();
				popup.m_delegateHide = delegate ( PopupCamera a ) { };
				Localization.SetSpriteText( popup.m_textContents, "#BuyWaitFail_NotEnoughGold" );
				Localization.SetSpriteText( popup.m_buttonYes, "#ButtonGetMoreGold" ); // "더 구매하기"
				
				popup.m_delegateCommand = delegate ( PopupCamera p, bool yes )
				{
					popup.Hide ();
					
					// 더 구매하기 : 골드샵
					if ( yes )
					{
						PopupCashV2Camera script = PopupCashV2Camera.InstantiateGoldShop();
						script.m_delegateClose = delegate() { };
						script.Show ();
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

	private void OnButton () 
	{
		if ( D.L ) Debug.Log ( "OnButton" );

		switch ( m_eItemType )
		{
		case AquaV2ListItemType.MyList:

			// MyList rows hand themselves to the list popup, which forwards them to its own
			// m_delMoveFish.
			m_delMoveFish ( this );

			break;
		case AquaV2ListItemType.Shop:
		{
			// Shop rows carry the base ID as their aquarium ID, so the purchase offer shows the
			// base version of the aquarium.
			AquariumData data = GameData.GetAquarium( m_data.m_strAquariumID );

			string strAquaBaseId = m_data.m_strAquariumID;
			string strAquaName2 = Localization.Get ( "#PauseV2Aquarium" );

			MakeBuyAquaReqPacket ( data );
			
			PopupAquaCamera popup = PopupAquaCamera.Instantiate();
			popup.Init ( data );
			popup.m_delegateHide = (PopupAquaCamera a ) => {};
			popup.m_delegateCommand2 = DelegateBuyAquaCommand;

			// "어항구입하기!"
			popup.m_textPopupTitle.LocalizedText = "#BuyAquaNew";
			popup.m_iAquaImgNum = GetAquaImgIdx ( strAquaBaseId );
			popup.m_textAquaName1.LocalizedText = Localization.Get ( strAquaBaseId );
			popup.m_textAquaName2.LocalizedText = strAquaName2;
			popup.m_textAquaGold.Text = string.Format ( "{0:n0}", data.m_iGoldPrice );
			popup.m_textAquaCash.Text = string.Format ( "{0:n0}", data.m_iCashPrice ); // 관리자의 인건비
			popup.m_textBuyAquaDesc.LocalizedText = Localization.Get ( "#BuyAquaNewDESC" );
			
			popup.Show( PopupAquaUIType.BuyAqua );			// 어항 구입 로직이다.
		}
			break;
		}
	}

	private void MakeBuySlotReqPacket ( AquariumData data )
	{
		// The cash and gold requests differ only in price; each zeroes the other currency, so the
		// one sent charges a single currency.
		m_slotReqCash = new FishingReqBuyCashItem();
		
		m_slotReqCash.m_strAquaID = data.m_strBaseID;
		m_slotReqCash.m_iAquaSize = data.m_iMaxSize;
		m_slotReqCash.m_iAquaUpgrade = GameData.GetAquaUpgradeNum ( data );
		m_slotReqCash.m_iCashPrice   = data.m_iCashPrice;
		m_slotReqCash.m_iGoldPrice   = 0;
		m_slotReqCash.m_strAction = "BUY_AQUASLOT"; // 슬롯
		
		m_slotReqGold = new FishingReqBuyCashItem();
		
		m_slotReqGold.m_strAquaID = data.m_strBaseID;
		m_slotReqGold.m_iAquaSize = data.m_iMaxSize;
		m_slotReqGold.m_iAquaUpgrade = GameData.GetAquaUpgradeNum ( data );
		m_slotReqGold.m_iCashPrice   = 0;
		m_slotReqGold.m_iGoldPrice   = data.m_iGoldPrice;
		m_slotReqGold.m_strAction = "BUY_AQUASLOT"; // 슬롯
	}
	
	private void MakeBuyAquaReqPacket ( AquariumData data )
	{
		m_aquaReqCash = new FishingReqBuyCashItem();
		
		m_aquaReqCash.m_strAquaID = data.m_strBaseID;
		m_aquaReqCash.m_iAquaSize = data.m_iMaxSize;
		// A newly bought aquarium always starts at upgrade level 1, matching the 10 slots shown
		// after purchase.
		m_aquaReqCash.m_iAquaUpgrade = 1;
		m_aquaReqCash.m_iCashPrice   = data.m_iCashPrice;
		m_aquaReqCash.m_iGoldPrice   = 0;
		m_aquaReqCash.m_strAction = "BUY_AQUA"; // 어항
		
		m_aquaReqGold = new FishingReqBuyCashItem();
		
		m_aquaReqGold.m_strAquaID = data.m_strBaseID;
		m_aquaReqGold.m_iAquaSize = data.m_iMaxSize;
		m_aquaReqGold.m_iAquaUpgrade = 1;
		m_aquaReqGold.m_iCashPrice   = 0;
		m_aquaReqGold.m_iGoldPrice   = data.m_iGoldPrice;
		m_aquaReqGold.m_strAction = "BUY_AQUA"; // 어항
	}
}
