/*
 * Runs the quest popup: a main (map) quest list, three daily quests, description and completion
 * popups, NPC dialog around main quests, a paid daily refresh, and a daily countdown updated every
 * frame. TryShow reads the popup mode and fishing state and calls either Show or ShowComplete.
 * Closing goes through OnClose and CloseAfter, which dismiss the panels and pop this popup from
 * PopupCameraManager. CurrentQuest, m_eQuestPopupMode and m_isShowPopup are shared by all these
 * paths. ShowLinkingDialog invokes m_delPreTalkingAfter or m_delPostTalkingAfter, so the matching
 * delegate has to be assigned before it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupQuestV2Camera : MonoBehaviour, IPopupCamera
{	
	/// <summary>
	/// When set, ShowLinkingDialog looks up dialog keys for quest id "Q0000" in place of the
	/// current quest's id.
	/// </summary>
	public bool m_bTestMode = false;
	public bool m_bTestComplete = false;
	private const int OneDayTotalSecond = 86400;

	/// <summary>
	/// Assigned in Awake, so it holds whichever instance woke last.
	/// </summary>
	public static PopupQuestV2Camera Instance = null;
	
	/// <summary>
	/// Escape takes the same close path as the OK button, including removal of a completed quest in
	/// Complete mode.
	/// </summary>
	public void OnEscape()
	{
		if (D.L) 	Debug.Log( "OnEscape" );
		OnClose();
	}
	
	void Awake() 
	{
		// Set in Awake rather than Start, so other objects' Start methods can already reach the
		// instance.
		Instance = this;
	}
	
	// Use this for initialization
					
	void Start() 
	{
		// The object stays inactive until DefaultObjState turns it on. Update and the countdown
		// therefore run only while a popup path has activated it.
		gameObject.SetActive( false );
		Init();
	}

	IEnumerator StartAfter()
	{
		yield return new WaitForSeconds(1.0f);
	}

	// Update is called once per frame
	void Update()
	{
		UpdateQuestTimeLimit();
	}
							
	public delegate void DelegateDo( );
	public DelegateDo m_delegateComplete = null;
	
	delegate void DelegatePreTalkingAfter( );
	delegate void DelegatePostTalkingAfter( );
	
	public UnityEngine.Camera m_cameraPopup;
	
	/// <summary>
	/// The quest the description and completion popups act on. Show, ShowComplete, ShowDailyQuest,
	/// DelegateSelectDailyItem and ShowLinkingDialog all overwrite it, so its value depends on
	/// which path ran last.
	/// </summary>
	private QuestDataAndParam CurrentQuest = null;

	public PackedSprite m_imgBackground;
	
	public Transform m_tmSwitchBtn;
	public Transform m_tmTail;

	public UIScrollList m_scrollMainList;

	public SpriteRoot m_imgItemGrade;
	/// <summary>
	/// The icon object instantiated by SetRewardIcon, together with the reward item id and count
	/// resolved for the player's level.
	/// </summary>
	private GameObject m_objLoadItem;
	private string m_strItemId;
	private int m_iItemCount;
	
	public SpriteText	m_textReward_notchange;
	public SpriteText	m_textRewardCount;
	public SpriteText	m_textRewardItemName;
	public Transform m_tmRewardItem;
	
	public UIPanel m_BaseQuestPanel;
	public UIPanel m_BlackBGPanel;
	public UIPanel m_MainQuestPanel;
	public UIPanel m_DailyQuestPanel;
	public UIPanel m_ButtonUIPanel;
	
	public GameObject m_objTopHeadParent;
	public SpriteRoot m_spriteBlackBG;
	public UIPanel m_DailyPanel;
	public UIPanel m_RefreshPanel;

	
	/// <summary>
	/// Rows of the main quest scroll list. They are created on the first AddMainQuestListInfo call
	/// and reused by index on later calls.
	/// </summary>
	private List<MapQuestListItem> m_listMapQuestItem;

	Vector3		m_vOriginTopLinePos;
	public UIButton	m_btnOK;
	
	public SpriteText m_textDailyQuestOn;
	public SpriteText m_textDailyQuestOff;	
	public SpriteText m_textMainQuestOn;
	public SpriteText m_textMainQuestOff;	

	public SpriteText m_textDailyInfo1;
	public SpriteText m_textDailyInfo2;
	
	public SpriteText m_textRefreshDesc;
	public SpriteText m_textRefreshCash;
	public SpriteText m_textRefreshName;
	
	public GameObject m_objMainBtnOn;
	public GameObject m_objMainBtnOff;
	public GameObject m_objDailyBtnOn;
	public GameObject m_objDailyBtnOff;

	public DailyQuestListItem m_daily1;
	public DailyQuestListItem m_daily2;
	public DailyQuestListItem m_daily3;

	/// <summary>
	/// Mode that TryShow switches to once no completed quests remain. It is set through
	/// SetWaitingState and cleared by Init and ShowCurrentMainQuest.
	/// </summary>
	QUEST_MODE m_eWaitingQuestUI;	// Main Quest 이벤트 대사 출력 후 UI 출력
	/// <summary>
	/// Drives the branches in Show, TryShow, OnClose and CloseAfter. TryShow's range test needs
	/// CurrDailyQuest1 to CurrDailyQuest3 to be consecutive enum values.
	/// </summary>
	QUEST_MODE m_eQuestPopupMode;
											

	/// <summary>
	/// ChangeQuestUI changes panels only for Main and Daily. The other values are only stored in
	/// m_eCurrQuestUI.
	/// </summary>
	enum QUESTUI_STATE
	{
		Invalid = 0,
		Main,
		Daily,
		Detail,
		AllComplete,
		Total,
	}
	
	enum QUESTUI_BTN_EVENT
	{
		Invalid = 0,
		Ok,
		Reward,
		Back,
		Close,
		Switch,
		Select,
	}
	
	enum CloseMode
	{
		Invalid = 0,
		CloseAndComplete,
	}
	
	enum PanelAnimType
	{
		BringInForward = 0,
		DismissForward = 2,
	}
	
	/// <summary>
	/// Invalid means no tab is showing. GetShowState reads it, and CloseAfter resets it.
	/// </summary>
	QUESTUI_STATE m_eCurrQuestUI = QUESTUI_STATE.Invalid;
	
	/// <summary>
	/// Guard read by ShowAfter so the full popup is not pushed twice. Several hide delegates and
	/// CloseAfter clear it.
	/// </summary>
	bool m_isShowPopup = false;
	
	/// <summary>
	/// Countdown text in HH:MM:SS, rewritten every frame by UpdateQuestTimeLimit.
	/// </summary>
	string m_strRemainTime;
	
	List<InBoxInfo> m_listReward = null;
	
	/// <summary>
	/// GetCurrentQuest uses this map id when not in game. It stays empty until ShowComplete runs.
	/// </summary>
	string m_strCompleteQuestMapId = string.Empty;	// 완료 메시지 표시할 때 Map name 출력을 위한 Map ID
	
	/// <summary>
	/// Suffixes tried in array order when building dialog keys. The first suffix whose key exists
	/// decides that a dialog is shown.
	/// </summary>
	string[] m_strNpcInitial = new string[]{"R","C","V","S","A","D"};
	
	InGameProc m_inGameProc = null;
	
	NPC_Dialog m_npcDialog;
	
	DelegatePreTalkingAfter m_delPreTalkingAfter;
	DelegatePostTalkingAfter m_delPostTalkingAfter;

	/// <summary>
	/// Wait before ShowAfter or ShowCompleteAfter reveals the popup. TryShow overwrites it with 0.5
	/// while landing, 0 while ready and 0.3 outside the game scene.
	/// </summary>
	float m_fDelay = 0.0f;


	public string Test4()
	{
		return m_strRemainTime;
	}
					
	public Camera GetCamera ()
	{
		return m_cameraPopup;
	}
	
	/// <summary>
	/// Resets the view state and fills the static texts. Show and TryShow read m_inGameProc, so
	/// this must run before them. Start calls it once.
	/// </summary>
	public void Init()
	{
		m_inGameProc = Singleton<InGameProc>.Instance;
		
		m_isShowPopup = false;
		m_eWaitingQuestUI = QUEST_MODE.Invalid;
		m_eCurrQuestUI = QUESTUI_STATE.Invalid;
		
		Localization.SetSpriteText(m_btnOK,"#QuestDone_OK");
		
		Localization.SetSpriteText(m_textDailyInfo1,	"#DailyQuest_Info_01");  //"LEVEL에 맞는 매일 퀘스트 3개가 주어집니다."
	  	Localization.SetSpriteText(m_textDailyQuestOn,"#DailyQuest_Title");
	  	Localization.SetSpriteText(m_textMainQuestOn, "#MainQuest_Title");
		Localization.SetSpriteText(m_textDailyQuestOff,"#DailyQuest_Title");
		Localization.SetSpriteText(m_textMainQuestOff, "#MainQuest_Title");
		
		// A fresh list here drops any rows tracked before, so the next main list build creates new
		// rows.
		m_listMapQuestItem = new List<MapQuestListItem>();

		UnityUtil.SetFullSizeMore(m_spriteBlackBG, 1.2f);
		
		// This call also builds the reward icon, so UserInfo level data must already be loaded.
		SetRefreshDailyText();
		
		CurrentQuest = null;

	    ((UIPanelBase)m_BlackBGPanel).Dismiss();
		UnityUtil.SetResize3x3(this);
	}

	public bool IsShow
	{
		get { return m_isShowPopup; }
	}
								
	/// <summary>
	/// True whenever a tab state has been recorded since the last CloseAfter.
	/// </summary>
	bool GetShowState()
	{
		if(m_eCurrQuestUI == QUESTUI_STATE.Invalid)
			return false;
		else
			return true;
	}
	
	/// <summary>
	/// The displayed cost of 1 matches the m_iCashPrice sent in DelegateRefreshQuestCommand.
	/// </summary>
	void SetRefreshDailyText()
	{
		int	i_cash = 1;
		m_textRefreshCash.Text = "" + i_cash;
		Localization.SetSpriteText(m_textRefreshName,	"#DailyQuestRefresh_01" );
		Localization.SetSpriteText(m_textRefreshDesc,	"#Min_0025", "1");
		
		SetRewardIcon();
	}
	
	Vector3 GetObjLocalPosition(Transform tm)
	{
		return tm.localPosition;
	}
						
	/// <summary>
	/// Walks the map data in order. It skips every map whose id contains "_04" except the first,
	/// and every map with no quests. Only kept maps advance k. Example: maps A, B_04 and C, all
	/// with quests, give A row 0 and C row 1, and B_04 is skipped. In the reuse case the number of
	/// kept maps must not exceed the rows built on the first call, or m_listMapQuestItem[k] throws.
	/// </summary>
	void AddMainQuestListInfo()
	{
		GameObject objQuestItem = Resources.Load("UI/QuestPanel/MapQuestListItem") as GameObject;
		IUIListObject iuiListObject = null;
		MapQuestListItem qlItem = null;
		List<MapData> listMap = GameData.GetMapDataList();
		int k = 0; bool bExist = true;
		
		if(m_listMapQuestItem.Count == 0)
			bExist = false;
		
		for(int i = 0; i < listMap.Count; i++)
		{
			string s = listMap[i].m_strID;
			
			if(i != 0 && s.Contains("_04")) continue;
			if(QuestInfo.Instance.GetByMapID(s).Count == 0) continue;
			
			if(!bExist)
			{
				iuiListObject = m_scrollMainList.CreateItem(objQuestItem,null);
				qlItem = iuiListObject.gameObject.GetComponent<MapQuestListItem>();
				m_listMapQuestItem.Add(qlItem);
			} else {
				qlItem = m_listMapQuestItem[k];
			}
			
			qlItem.Init(k++, s );
			
			// A row is locked only when the player is below the map's required level and UserInfo
			// also reports the map as locked.
			if(UserInfo.Data.m_iLevel < listMap[i].m_iRequiresLevel)
				if(UserInfo.Instance.IsLock(s))
					qlItem.QuestLock();
				
			qlItem.m_delSelect = DelegateSelectMainItem;
		}
	}
	
	/// <summary>
	/// GetDaily must return at least three quests, because indexes 0 to 2 are read directly.
	/// </summary>
	void AddDailyQuestListInfo()
	{
		List<QuestDataAndParam> list = null;
		
		list = QuestInfo.Instance.GetDaily();
		
		m_daily1.Init(0,list[0]);
		m_daily2.Init(1,list[1]);
		m_daily3.Init(2,list[2]);
		
		m_daily1.m_delSelect = DelegateSelectDailyItem;
		m_daily2.m_delSelect = DelegateSelectDailyItem;
		m_daily3.m_delSelect = DelegateSelectDailyItem;
			
		bool b1 = m_daily1.IsComplete();
		bool b2 = m_daily2.IsComplete();
		bool b3 = m_daily3.IsComplete();
	
		// The & operator evaluates all three flags. Example: true, true, false gives false, so the
		// daily list stays visible and the refresh panel is hidden.
		bool b = b1 & b2 & b3;	// 모두 완료하고 처음 접속했을 때
		if (b) // 모두 완료 상태
		{
			m_DailyPanel.gameObject.SetActive(false);
			m_RefreshPanel.gameObject.SetActive(true);
		}
		else
		{
			m_DailyPanel.gameObject.SetActive(true);
			m_RefreshPanel.gameObject.SetActive(false);
		}
		
	}
							

						
	/// <summary>
	/// The OK text is reset on every call. States other than Daily and Main fall through the
	/// switch, so only m_eCurrQuestUI changes for them.
	/// </summary>
	void ChangeQuestUI(QUESTUI_STATE eState)
	{
		m_eCurrQuestUI = eState;
	    Localization.SetSpriteText(m_btnOK,"#QuestDone_OK");

		switch(m_eCurrQuestUI)
		{		
			case QUESTUI_STATE.Daily:
			{
				m_MainQuestPanel.gameObject.SetActive(false);
				m_DailyQuestPanel.gameObject.SetActive(true);
				((UIPanelBase)m_DailyQuestPanel).BringIn();

				SetDailyQuestUI();
			}
			break;
				
			case QUESTUI_STATE.Main:
			{
				m_MainQuestPanel.gameObject.SetActive(true);
				m_DailyQuestPanel.gameObject.SetActive(false);
				((UIPanelBase)m_MainQuestPanel).BringIn();
					
				SetMainQuestUI();
			}
			break;
		}
	}
	
	
	// Main(맵) Quest 리스트에서 진행중인 Quest
	void ShowMapQuestList(string strMapId)
	{		
		PopupMapQuestCamera popupQuest = PopupMapQuestCamera.Instantiate();
		popupQuest.Init(strMapId);
		popupQuest.Show();
		StartCoroutine(HideQuestPanel());
		
		popupQuest.m_delBack = delegate()
		{
			((UIPanelBase)m_BaseQuestPanel).BringIn();
			SetMainQuestUI();
		};
		
		popupQuest.m_delHide = delegate()
		{
			StartCoroutine(CloseAfter());
		};
	}
	
	
	/// <summary>
	/// In DoingMainQuest mode the base panel is hidden and brought back when the description
	/// closes. In any other mode, closing only clears m_isShowPopup. Each hide delegate clears
	/// itself, so it runs once.
	/// </summary>
	void ShowDescPopup( bool bMainQuest )
	{
		PopupQuestDescCamera	popup = PopupQuestDescCamera.Instantiate();
		if(bMainQuest)
		{			
			popup.ShowMainQuest( CurrentQuest );
		}
		else
		{
			popup.ShowDailyQuest( CurrentQuest );
		}
		
		if(GetPopupMode() == QUEST_MODE.DoingMainQuest)
		{		
			StartCoroutine(HideQuestPanel());
			
			popup.m_delHide = delegate()
			{
				((UIPanelBase)m_BaseQuestPanel).BringIn();
				popup.m_delHide = null;
			};
			
		}
		else
		{
			popup.m_delHide = delegate()
			{
				m_isShowPopup = false; 
				
				popup.m_delHide = null;
			};
		}
	}
	

	
	/// <summary>
	/// Runs only after the in-game tutorial has ended and only for quests whose category is "item".
	/// It reports the currently equipped item whose type matches the quest target, or every active
	/// booster. Then it asks UserInfo to check for completion.
	/// </summary>
	void CheckAutoCompleteAndShow()
	{
		if(UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
			return;
		
		if( CurrentQuest != null )
		{
			if( "item" == CurrentQuest.m_data.m_strCategory )
			{
				if (D.L) Debug.LogWarning( "Req CheckAutoCompleteAndShow" );
				
				string strTargetId = CurrentQuest.m_data.m_strPerformTarget; 
				
				if( GameData.IsRod ( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentRod.m_strID );
				else if( GameData.IsReel( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentReel.m_strID );
				else if( GameData.IsLure( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentLure.m_strID );
				else if( GameData.IsLine( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentLine.m_strID );
				else if (GameData.IsBooster( strTargetId )) {
					foreach(ItemEtcData itemEtcData in EquipInfo.currentBoosters) {
						UserInfo.UpdateQuestEquipItem ( itemEtcData.m_strID );
					}
				}
				UserInfo.CheckQuestCompleteAndShow();
			}
		}
	}

	/// <summary>
	/// The popup variant follows CurrentQuest.Type, not the popup mode.
	/// </summary>
	void ShowCompletePopup()
	{
		PopupQuestDescCamera popup = PopupQuestDescCamera.Instantiate();
		
		if(CurrentQuest == null)
		{
			if(D.L) Debug.LogWarning("CurrentQuest null in ShowCompletePopup");
			return;
		}
		
		if(D.L) Debug.LogWarning("ShowCompletePopup id : "+CurrentQuest.m_param.m_strQuestID);
				
		if(CurrentQuest.Type == QuestType.Main)
			popup.ShowCompleteMainQuest( CurrentQuest );
		else
			popup.ShowCompleteDailyQuest( CurrentQuest );
				
		if(GetPopupMode() == QUEST_MODE.DoingMainQuest)
		{		
			StartCoroutine(HideQuestPanel());
			
			popup.m_delHide = delegate()
			{
				((UIPanelBase)m_BaseQuestPanel).BringIn();
			};
		} 
		else
		{
			popup.m_delHide = delegate()
			{
				m_isShowPopup = false;
				
				// Once the last completed quest has been shown, the mode returns to CurrMainQuest,
				// so the next TryShow can offer a new main quest.
				if(QuestInfo.Instance.GetCompleteList().Count == 0)	// 완료된 퀘스트가 더 이상 없으면
				{
					// While fishing in game in any state other than Ready, the mode is left
					// unchanged.
					if(UnityScene.IsInGame && m_inGameProc.m_eFishingState != FISHING_STATE.Ready)
					{
					} 
					else
						SetPopupMode(QUEST_MODE.CurrMainQuest);
					
					QuestInfo.Instance.UpdateQuestMarkUI();	
				}
			};
		}
	}

				
	/// <summary>
	/// Callers start this coroutine without waiting on it. The dismiss takes effect as soon as it
	/// starts.
	/// </summary>
	IEnumerator HideQuestPanel()
	{	
		((UIPanelBase)m_BaseQuestPanel).Dismiss();
		yield return new WaitForSeconds(0.1f);
	}
	
	void Invalid()
	{
	}
	
	/// <summary>
	/// Tab visuals use 0 for daily, followed by a rebuild of the three daily rows.
	/// </summary>
	void SetDailyQuestUI()
	{
		UpdateChangeButtonOn(0);

		AddDailyQuestListInfo();

		m_btnOK.transform.localPosition = new Vector3(0f, 0f, -0.1f);
	}
	
	/// <summary>
	/// Tab visuals use 1 for main, followed by a rebuild or reuse of the map rows.
	/// </summary>
	void SetMainQuestUI()
	{
		UpdateChangeButtonOn(1);
				
		AddMainQuestListInfo();

		m_btnOK.transform.localPosition = new Vector3(0f, 0f, -0.1f);
	}
	
	/// <summary>
	/// Non-null while the refresh confirmation is open. UpdateQuestTimeLimit rewrites its text
	/// every frame while it is set.
	/// </summary>
	PopupCamera m_refreshPopup;

	void ShowRefreshPopup()
	{
		// Built with a zero time. The next Update replaces it with the real remaining time.
		string strRemainLine1 = Localization.Get("#DailyQuestRefresh_02", 0,0,0);
		string strRemainLine2 = Localization.Get("#DailyQuestRefresh_03");
		
		
		m_refreshPopup = PopupCamera.Instantiate();		
		m_refreshPopup.m_delegateHide    	= DelegateRefreshQuestHide;
		m_refreshPopup.m_delegateCommand 	= DelegateRefreshQuestCommand;
		m_refreshPopup.m_textContents.alignment = SpriteText.Alignment_Type.Center;
		m_refreshPopup.m_textContents.LocalizedText = strRemainLine1 + "\n\n" + strRemainLine2;
		m_refreshPopup.m_buttonYes.LocalizedText = "#DailyQuestRefreshButton";
		m_refreshPopup.Show();
	}
	
	void DelegateRefreshQuestHide(PopupCamera popup)
	{	
	}
	
	/// <summary>
	/// Yes sends a cash purchase with price 1 for the reset item. The reply goes to
	/// Delegate_ResBuyCashItem. m_resetData comes from the last GetRewardItemId call, so that call
	/// must have found reset data.
	/// </summary>
	void DelegateRefreshQuestCommand(PopupCamera popup, bool yes)
	{
		popup.Hide();
		m_refreshPopup = null;

		if( yes ) {
			FishingReqBuyCashItem req = new FishingReqBuyCashItem();
			req.m_strItemID = m_resetData.m_strID;
			req.m_iCashPrice = 1;
			req.m_strAction = "REFRESH_DAILYQUEST";
			PhpManager.Instance.SendRequest(req, Delegate_ResBuyCashItem);

		}
	}
	void ShowPopup(string msg)
	{
		PopupCamera popup = PopupCamera.Instantiate();		
		popup.m_delegateHide    	= delegate(PopupCamera hidden) { };
		popup.m_delegateCommand 	= DelegatePopupNothing;
		Localization.SetSpriteText(popup.m_textContents, msg);
		Localization.SetSpriteText(popup.m_buttonYes,   "#QuestDone_OK");
		popup.Show();		
	}
	
	void DelegatePopupNothing(PopupCamera popup, bool yes)
	{
		popup.Hide();
	}

	/// <summary>
	/// A return code of -2 opens a prompt that leads to the cash shop. Any other failure shows a
	/// generic failure popup. On success the refresh panel is swapped for the daily list, the daily
	/// rows are rebuilt and the in-game equipment UI is told to refresh its quest view.
	/// </summary>
	void Delegate_ResBuyCashItem(FishingResBuyCashItem res)
	{		
		if(res.IsReturnFail) 
		{
			if(res.IsReturn(-2))	// notEnoughCash
			{
				if(D.L) Debug.LogWarning("pk.m_iReturnCode = ReturnCode_Fail_NotEnoughCash");
				
				PopupCamera popupGetMoreCash = PopupCamera.Instantiate();
				popupGetMoreCash.m_delegateHide    	 	= DelegatePopupGetMoreCashHide;
				popupGetMoreCash.m_delegateCommand 	= DelegatePopupGetMoreCash;

				Localization.SetSpriteText(popupGetMoreCash.m_textContents,	"#BuyWaitFail_NotEnoughCash"); //캐시가 부족합니다.
				Localization.SetSpriteText(popupGetMoreCash.m_buttonYes,   	"#ButtonGetMoreCash"); // 캐시충전
				popupGetMoreCash.Show();
			}
			else
			{
				ShowPopup("#BuyWaitFail");
			}
			return;
		}

		string str = Localization.Get("GoldItemBuyMsg_Success");
		ShowPopup(str);
		
		m_RefreshPanel.gameObject.SetActive(false);
		m_DailyPanel.gameObject.SetActive(true);
		((UIPanelBase)m_DailyPanel).BringIn();
		// UpdateQuestTimeLimit overwrites this flag on the next frame, so it stays true only until
		// then.
		QuestInfo.m_bRefreshDaily = true;
		AddDailyQuestListInfo();
		if(InGameEquipUI3.Instance != null) InGameEquipUI3.Instance.RefreshQuest();
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
	}

	
	void DelegatePopupCashClose(){}
	
	/// <summary>
	/// Yes opens the cash shop, and the shop's close callback does nothing here.
	/// </summary>
	void DelegatePopupGetMoreCash(PopupCamera popup, bool yes)
	{
		popup.Hide();
		
		if(yes)
		{
			PopupCashV2Camera	popupCash = PopupCashV2Camera.InstantiateCashShop();
			popupCash.m_delegateClose = DelegatePopupCashClose;
			
			popupCash.Show();
		}
	}
					
	void OnRefreshDaily()
	{
		if(D.L) Debug.Log("OnRefreshDaily");
		
		ShowRefreshPopup();
	}
						
	/// <summary>
	/// Opens the map-quest popup for the map id stored on the clicked row.
	/// </summary>
	void DelegateSelectMainItem(MapQuestListItem	item)
	{
		string strId = item.GetItemMapId();
		ShowMapQuestList(strId);
	}
	
	/// <summary>
	/// The type is forced to Daily before ShowDescPopup reads CurrentQuest.
	/// </summary>
	void DelegateSelectDailyItem(DailyQuestListItem item)
	{		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		CurrentQuest = item.GetData();
		CurrentQuest.Type = QuestType.Daily;
		ShowDescPopup(false);
	}

	/// <summary>
	/// When on, objOn goes to layer 13 and objOff to layer 14. When off, objOff goes to layer 8 and
	/// objOn to layer 14. Layers are set recursively on children too.
	/// </summary>
	void ChangeSwitchButton(GameObject objOn, GameObject objOff, bool isOn)
	{
		if(isOn)
		{
			UnityUtil.SetLayerRecursively(objOn, 13);
			UnityUtil.SetLayerRecursively(objOff, 14);
		} 
		else
		{
			UnityUtil.SetLayerRecursively(objOff, 8);
			UnityUtil.SetLayerRecursively(objOn, 14);
		}
	}

	/// <summary>
	/// Daily puts the daily-on and main-off texts on layer 13 and the other two on 14. Main mirrors
	/// this.
	/// </summary>
	void ChangeSwitchText(bool isDaily)
	{
		if (isDaily)
		{
			UnityUtil.SetLayerRecursively(m_textDailyQuestOn, 13);
			UnityUtil.SetLayerRecursively(m_textMainQuestOff, 13);
			UnityUtil.SetLayerRecursively(m_textDailyQuestOff, 14);
			UnityUtil.SetLayerRecursively(m_textMainQuestOn, 14);
		}
		else
		{
			
			UnityUtil.SetLayerRecursively(m_textMainQuestOn, 13);
			UnityUtil.SetLayerRecursively(m_textMainQuestOff, 14);
			UnityUtil.SetLayerRecursively(m_textDailyQuestOn, 14);
			UnityUtil.SetLayerRecursively(m_textDailyQuestOff, 13);
		}
	}

	/// <summary>
	/// Any value other than 0 is treated as main.
	/// </summary>
	void UpdateChangeButtonOn( int mode )
	{
		// 0 : daily, 1 : main quest
		if (mode == 0) // daily
		{
			ChangeSwitchButton(m_objDailyBtnOn, m_objDailyBtnOff, true);
			ChangeSwitchButton(m_objMainBtnOn, m_objMainBtnOff, false);
			ChangeSwitchText(true);
		}
		else // main quest
		{
			ChangeSwitchButton(m_objMainBtnOn, m_objMainBtnOff, true);
			ChangeSwitchButton(m_objDailyBtnOn, m_objDailyBtnOff, false);
			ChangeSwitchText(false);
		}
	}
	
	void OnChangeDailyMode()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		ChangeQuestUI(QUESTUI_STATE.Daily);
	}
	
	void OnChangeMainMode()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		ChangeQuestUI(QUESTUI_STATE.Main);
	}
	
	/// <summary>
	/// Same close path as OnEscape. Only the log differs.
	/// </summary>
	void OnOK()
	{
		
		if(D.L) Debug.LogWarning("OnOK!!! m_eQuestPopupMode : "+m_eQuestPopupMode);
		OnClose();
	}
	
	void DelegatePopupGetMoreCashHide( PopupCamera popup )
	{}
	
	/// <summary>
	/// Differs from DelegatePopupGetMoreCash only in the close callback it gives the cash shop.
	/// </summary>
	void DelegatePopupGetMoreCashCommand( PopupCamera popup, bool yes )
	{
		popup.Hide();
		
		if( yes == false ) return ;
		
		PopupCashV2Camera	popupCash = PopupCashV2Camera.InstantiateCashShop();
		popupCash.m_delegateClose = DelegateCashPopupClose;
		popupCash.Show();
	}
	
	void DelegateCashPopupClose()
	{
	}
	
	/// <summary>
	/// OnClose only starts the CloseAfter coroutine, so the lines below run before its half-second
	/// wait ends.
	/// </summary>
	void OKComplete()
	{
		if (D.L) Debug.Log("OKComplete : "+CurrentQuest.m_param.m_strParam);
		
			OnClose();
			
		if(m_listReward != null) 
		{
			if (D.L) Debug.LogError("PopupRewardCamera no more use");
						
			m_listReward.Clear();
			m_listReward = null;
		}
			
		// CheckNewMainQuest keeps "c" but resets any other value to "0".
		CurrentQuest.m_param.m_strParam = "c";
		FISHING_STATE eCurrState = m_inGameProc.m_eFishingState;
		// When the player is ready to fish and a new main quest applies, CurrMainQuest is queued.
		// TryShow then shows it once no completed quests remain.
		if(eCurrState == FISHING_STATE.Ready && CheckNewMainQuest())
		{
			SetWaitingState(QUEST_MODE.CurrMainQuest);
		}
		
		InGameEquipUI3.Quest(null);
	}
	
	void DefaultObjState()
	{		
		// Reactivates the object deactivated in Start. Coroutines can only be started on an active
		// object, so this comes before StartCoroutine.
		gameObject.SetActive( true );
	}
	
	public QUEST_MODE GetPopupMode()
	{
		return m_eQuestPopupMode;
	}
	
	public void SetPopupMode(QUEST_MODE ePopupMode)
	{
		if(D.L) Debug.LogWarning("SetPopupMode - ePopupMode : "+ePopupMode);
		m_eQuestPopupMode = ePopupMode;
	}
	
	public void SetShowDelay(float fDelay)
	{
		m_fDelay = fDelay;
	}
	
	/// <summary>
	/// Returns true only when a doing quest exists for the current map, differs case-insensitively
	/// from the previous main quest, and its data id has no first-enter record. Show records that
	/// id through AppendFirstEnter, so the same quest is not offered twice. When true, it also
	/// sends a Quest_Start event built from m_strMap at offset 0 (6 chars) and offset 7 (2 chars),
	/// plus the data id and player level.
	/// </summary>
	public bool CheckNewMainQuest()
	{
		QuestDataAndParam qdapCurr = null;
		qdapCurr = GetCurrentQuest();
		
		QuestDataAndParam qdapPrev = QuestInfo.Instance.GetPrevMainQuest();
			
		if(qdapPrev != null && qdapCurr != null)
		{
			if(string.Compare(qdapCurr.m_param.m_strQuestID, qdapPrev.m_param.m_strQuestID, true) == 0)	// 이전 퀘스트 진행 중이면 넘어간다. 이전 퀘스트는 완료되지 않은 첫 번째 퀘스트를 기본으로 반환해 준다.
			{
				return false;
			}
		}
					
		if(qdapCurr == null)
		{
			return false;
		}
						
		string strMap = qdapCurr.m_data.m_strID;
		
		if(UserInfo.GetFirstEnter(strMap) != null) return false;
		
		if (qdapCurr.m_param.m_strParam != "c") 
		{
			qdapCurr.m_param.m_strParam = "0";
		}
		KontagentWrapper.SendEvent("Quest_Start", UnityUtil.SafeSubstring(qdapCurr.m_data.m_strMap, 0, 6), UnityUtil.SafeSubstring(qdapCurr.m_data.m_strMap, 7, 2), strMap, UserInfo.Data.m_iLevel);
		return true;
	}
	
	/// <summary>
	/// The 0.1 s wait lets the current call finish before Show runs with the adopted waiting mode.
	/// </summary>
	IEnumerator WaitingQuestShowAfter()
	{
		yield return new WaitForSeconds(0.1f);
		Show();
	}
					
	// Front Ground UI에서 퀘스트를 체크한 대로 보여준다.	
	public void TryShow()
	{
		FISHING_STATE eCurrState = m_inGameProc.m_eFishingState;
		
		
		if(GetPopupMode() == QUEST_MODE.DoingMainQuest)
		{
			return;
		}
		// This range test relies on the enum order of the daily modes.
		if(GetPopupMode() >= QUEST_MODE.CurrDailyQuest1 && GetPopupMode() <= QUEST_MODE.CurrDailyQuest3)
		{
			return;
		}
		
		if(GetPopupMode() != QUEST_MODE.Complete)
		{
			if(!CheckNewMainQuest())
				return;
			Show();
			return;
		}

		
		List<QuestDataAndParam> qdList = QuestInfo.Instance.GetCompleteList();
		// With no completed quests left, a queued mode is shown instead, if one exists.
		if(qdList == null || qdList.Count <= 0) 
		{
			if(m_eWaitingQuestUI != QUEST_MODE.Invalid)
			{
				m_eQuestPopupMode = m_eWaitingQuestUI;
				StartCoroutine(WaitingQuestShowAfter());
			}
			
			return;
		}
		
		List<string> list = new List<string>();
		
		if(UnityScene.IsInGame)
		{
			if(eCurrState == FISHING_STATE.Landing)
			{
				list = QuestInfo.ListForInGameLanding;
				m_fDelay = 0.5f;
			} 
			else if(eCurrState == FISHING_STATE.Ready)
			{
				list.Clear();
				list = QuestInfo.ListForInGameReady;
				m_fDelay = 0.0f;
			}
		} 
		else
		{
			list.Clear();
			list = QuestInfo.ListForOther;
			m_fDelay = 0.3f;
		}
		
		foreach(string category in list)
		{
			foreach(QuestDataAndParam item in qdList)
			{
				if(string.Compare(category, item.m_data.m_strCategory,true) == 0)
				{
					ShowComplete(m_fDelay);
					return;
				}
			}
		}
	}
	
	public void StampTest()
	{
	}
	
	/// <summary>
	/// The first completed quest is shown. OnClose later removes that same first entry in Complete
	/// mode. Its map id is stored so GetCurrentQuest can resolve quests outside the game scene.
	/// </summary>
	public void ShowComplete(float fDelayTime)
	{
		if (D.L) Debug.LogWarning("ShowComplete");
		
		UIManager.instance.LockInput();
		
		DefaultObjState();
		
		List<QuestDataAndParam> qdList = QuestInfo.Instance.GetCompleteList();
		
		if(qdList.Count <= 0)
		{
			if(D.L) Debug.LogWarning("qdList.Count <= 0"); 
			return;
		}
		
		CurrentQuest = qdList[0];
		m_strCompleteQuestMapId = CurrentQuest.m_data.m_strMap;
		
		if(D.L) Debug.LogWarning("m_strCompleteQuestMapId : "+m_strCompleteQuestMapId);
		
		if(CurrentQuest == null)
		{
			if(D.L) Debug.LogWarning("CurrentQuest null");
			UIManager.instance.UnlockInput();
			return;
		} 

		StartCoroutine(ShowCompleteAfter(fDelayTime));
		
	}
	
	/// <summary>
	/// The flag is set before the delay, so ShowAfter refuses to open the full popup while a
	/// completion is pending.
	/// </summary>
	IEnumerator ShowCompleteAfter(float fDelayTime)
	{
		m_isShowPopup = true;
	
		yield return new WaitForSeconds(fDelayTime);
		UIManager.instance.UnlockInput();
		ShowCompletePopup();
	}
	
	/// <summary>
	/// StartCoroutine runs ShowAfter synchronously up to its wait. The push to PopupCameraManager
	/// and the flag therefore happen before the lines below.
	/// </summary>
	public void ShowMainQuestAllComplete()
	{
		UIManager.instance.LockInput();
		
		DefaultObjState();
		StartCoroutine(ShowAfter(QUESTUI_STATE.AllComplete, 1.0f));

		ChangeQuestUI(QUESTUI_STATE.AllComplete);
		Localization.SetSpriteText(m_btnOK,"#QuestGetReward");
	}

	
	public void SetWaitingState(QUEST_MODE eNextState)
	{
		m_eWaitingQuestUI = eNextState;
	}

	/// <summary>
	/// Pre dialogs use the current doing quest, and post dialogs use the previous main quest. Keys
	/// take the form "#&lt;id&gt;_PRE_01_&lt;suffix&gt;" or "#&lt;id&gt;_POST_01_&lt;suffix&gt;",
	/// with the map file index fixed at 1. If no key exists, the after-delegate runs at once. If
	/// the quest is null, it returns before either delegate runs, so the caller's follow-up never
	/// happens.
	/// </summary>
	public void ShowLinkingDialog(bool bQuestPre)
	{
		if(bQuestPre)
		{
			CurrentQuest = GetCurrentQuest();
		}
		else
		{
			CurrentQuest = QuestInfo.Instance.GetPrevMainQuest();
		}
				
		if(CurrentQuest == null)
		{	
			if(D.L) Debug.LogWarning("CurrentQuest null. ShowLinkingDialog()");
			return;
		}
		
		string strQuestId = CurrentQuest.m_data.m_strID;
		
		int iMapFileIdx = 1;
		string strKey = null;
		bool bDialogExist = false;
		
		if(m_bTestMode)
			strQuestId = "Q0000";
		
		for(int i = 0; i < m_strNpcInitial.Length; i++)
		{
			if(bQuestPre)
			{
				// Example: quest id Q0000 with the first suffix gives "#Q0000_PRE_01_R". The key
				// only tests for existence, and the dialog popup receives the quest id.
				strKey = string.Format("#{0}_PRE_{1:00}_{2}", strQuestId, iMapFileIdx, m_strNpcInitial[i]);
			}
			else
			{
				strKey = string.Format("#{0}_POST_{1:00}_{2}", strQuestId, iMapFileIdx, m_strNpcInitial[i]);
			}
			
			if(Localization.IsExists(strKey))
			{
				bDialogExist = true;
				PopupNpcDialogCamera	pndCamera = PopupNpcDialogCamera.Instantiate();
				pndCamera.m_delegateClose = delegate()
				{
					if(bQuestPre)
					{
						m_delPreTalkingAfter();
					}
					else
					{
						m_delPostTalkingAfter();
					}
				};
				
				m_isShowPopup = true;
				pndCamera.ShowLinkingDialog(strQuestId, bQuestPre);
				break;
			}
		}
		
		if(bDialogExist == false)
		{
			if(bQuestPre)
			{
				m_delPreTalkingAfter();
			}
			else
			{
				m_delPostTalkingAfter();
			}
		}
	}

	/// <summary>
	/// Clearing the waiting mode keeps TryShow from showing this main quest again.
	/// </summary>
	void ShowCurrentMainQuest()
	{
		m_eWaitingQuestUI = QUEST_MODE.Invalid;
		ShowDescPopup( true );
	}
	
	/// <summary>
	/// Modes outside the three daily ones leave CurrentQuest unchanged before the description
	/// opens.
	/// </summary>
	void ShowDailyQuest()
	{
		switch(m_eQuestPopupMode)
		{
		case QUEST_MODE.CurrDailyQuest1:
			CurrentQuest = QuestInfo.Instance.GetDaily()[0];
			CurrentQuest.Type = QuestType.Daily;
			break;
		case QUEST_MODE.CurrDailyQuest2:
			CurrentQuest = QuestInfo.Instance.GetDaily()[1];
			CurrentQuest.Type = QuestType.Daily;
			break;
		case QUEST_MODE.CurrDailyQuest3:
			CurrentQuest = QuestInfo.Instance.GetDaily()[2];
			CurrentQuest.Type = QuestType.Daily;
			break;
		}
		
		ShowDescPopup( false );
	}
	
	/// <summary>
	/// In game it looks up the current map. Otherwise it uses the map of the last completed quest,
	/// which is empty until ShowComplete has run.
	/// </summary>
	QuestDataAndParam GetCurrentQuest()
	{
		QuestDataAndParam qdReturn = null;
		
		if(UnityScene.IsInGame)		// 인게임이면
		{
			qdReturn = QuestInfo.Instance.GetDoingQuest(MapInfo.currentMap.m_strID);
		}
		else
		{
			qdReturn = QuestInfo.Instance.GetDoingQuest(m_strCompleteQuestMapId);
		}
		
		return qdReturn;
	}
	
	/// <summary>
	/// DoingMainQuest opens the full popup on the daily tab after m_fDelay. CurrMainQuest records
	/// the first entry and opens the main description, preceded by the pre dialog when talking is
	/// enabled. Every other mode opens a daily description.
	/// </summary>
	public void Show()
	{
		if(m_eQuestPopupMode == QUEST_MODE.DoingMainQuest)
		{
			UIManager.instance.LockInput();
			DefaultObjState();
			StartCoroutine(ShowAfter(QUESTUI_STATE.Daily, m_fDelay));	// Daily
		}
		else if(m_eQuestPopupMode == QUEST_MODE.CurrMainQuest)
		{

			CurrentQuest = GetCurrentQuest();
			// GetCurrentQuest must return a quest here. TryShow ensures this through
			// CheckNewMainQuest.
			UserInfo.Instance.AppendFirstEnter(CurrentQuest.m_data.m_strID);
			UserInfo.Save();
			
			if(QuestInfo.m_bTalking)
			{
				m_delPreTalkingAfter = delegate()
				{
					m_isShowPopup = true;
					ShowCurrentMainQuest();
				};

				ShowLinkingDialog(true);
			}
			else
			{
				m_isShowPopup = true;
				// An empty delegate keeps any later invocation harmless.
				m_delPreTalkingAfter = delegate(){};
				ShowCurrentMainQuest();
			}
		}
		else
		{
			DefaultObjState();
			m_isShowPopup = true;
			ShowDailyQuest();
		}
	}
	
	/// <summary>
	/// The popup is pushed and input is unlocked before the delay. The sound, panels and tab appear
	/// only after the delay.
	/// </summary>
	IEnumerator ShowAfter(QUESTUI_STATE uiState, float fDelayTime)
	{
		if(m_isShowPopup)
		{
			if(D.L)	Debug.LogWarning("Already show");
			UIManager.instance.UnlockInput();
			yield break;
		}
		
		m_isShowPopup = true;
		
		UIManager.instance.UnlockInput();
		PopupCameraManager.Push(this, this.GetType().ToString());

		yield return new WaitForSeconds(fDelayTime);
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
		
		((UIPanelBase)m_BlackBGPanel).BringIn();
		((UIPanelBase)m_BaseQuestPanel).BringIn();
		
		switch(uiState)
		{
		case QUESTUI_STATE.Daily:
			ChangeQuestUI(QUESTUI_STATE.Daily);
			break;
		case QUESTUI_STATE.AllComplete:
			ChangeQuestUI(QUESTUI_STATE.AllComplete);
			break;
		}
	}
	
	void OnInputBlockArea()
	{
		if(D.L) Debug.Log("OnInputBlockArea");
	}
	
	/// <summary>
	/// In Complete mode the first completed quest, the one ShowComplete displayed, is removed. The
	/// post-talk delegate is replaced so the post dialog's close pops this popup.
	/// </summary>
	void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if(m_eQuestPopupMode == QUEST_MODE.Complete)
		{
			QuestInfo.Instance.RemoveFirstComplete();
		}
		
		m_delPostTalkingAfter = delegate(){
			if(D.L) Debug.Log("QuestPopupCamera pop");
			PopupCameraManager.Pop(this);
		};
		
		StartCoroutine(CloseAfter());
	}
	
	/// <summary>
	/// Panels are dismissed right away, and the tab buttons are reset to daily after 0.5 s. A
	/// completed main quest runs the post dialog before popping, while all other cases pop
	/// directly. After one more frame, item quests are re-checked and the show flag is cleared.
	/// </summary>
	IEnumerator CloseAfter()
	{		
		((UIPanelBase)m_BlackBGPanel).Dismiss();
		((UIPanelBase)m_BaseQuestPanel).Dismiss();
		
		m_eCurrQuestUI = QUESTUI_STATE.Invalid;
		
		yield return new WaitForSeconds(0.5f);
		
		UpdateChangeButtonOn(0);

		if(m_eQuestPopupMode == QUEST_MODE.Complete)
		{
			if(CurrentQuest != null)
			{
				if(CurrentQuest.Type == QuestType.Main)
				{
					// This reassigns CurrentQuest to the previous main quest, so the item check
					// below sees that quest.
					ShowLinkingDialog(false);
					
					PopupCameraManager.Pop(this);
				}
				else
				{
					PopupCameraManager.Pop(this);
				}
			}
			else
			{
				PopupCameraManager.Pop(this);
			}
		}
		else
		{
			PopupCameraManager.Pop(this);
		}

		yield return null;
		// 인게임 튜토리얼이 끝났고 장비 퀘스트를 받은 경우 장비 퀘스트의 완료 조건 목표물을 배에 든 장비 목록에 삽입해 준다.
		if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			if(CurrentQuest != null)
			{
				if( "item" == CurrentQuest.m_data.m_strCategory )
				{
					string strTargetId = CurrentQuest.m_data.m_strPerformTarget; 
				
					if( GameData.IsRod ( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentRod.m_strID );
					else if( GameData.IsReel( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentReel.m_strID );
					else if( GameData.IsLure( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentLure.m_strID );
					else if( GameData.IsLine( strTargetId ) ) UserInfo.UpdateQuestEquipItem ( EquipInfo.currentLine.m_strID );
					else if (GameData.IsBooster( strTargetId )) {
						foreach(ItemEtcData itemEtcData in EquipInfo.currentBoosters) {
							UserInfo.UpdateQuestEquipItem ( itemEtcData.m_strID );
						}
					}
				}
			}
		}
		
		m_isShowPopup = false;
	}
	
	
	/// <summary> 일별퀘스트 남은 시간 갱신 </summary>
	void UpdateQuestTimeLimit()
	{
	
		System.TimeSpan timespan = QuestInfo.Instance.GetRemainTime();
		
		QuestInfo.m_bRefreshDaily = QuestInfo.Instance.UpdateLastDailyQuestDate();
		
		if(QuestInfo.m_bRefreshDaily)
		{
			SetDailyQuestUI();
		}

		int iHour = timespan.Hours;
		int iMin  = timespan.Minutes;
		int iSec  = timespan.Seconds;
		

		m_strRemainTime = string.Format("{0:00}:{1:00}:{2:00}", iHour, iMin, iSec);

		if(m_refreshPopup != null)
		{
			string strRemainLine1 = Localization.Get("#DailyQuestRefresh_02", iHour, iMin, iSec);
			string strRemainLine2 = Localization.Get("#DailyQuestRefresh_03");
			
			m_refreshPopup.m_textContents.LocalizedText = strRemainLine1 + "\n\n" + strRemainLine2;
		}
			
		if(m_textDailyInfo2 != null)
		{
			Localization.SetSpriteText(m_textDailyInfo2, Localization.Get("#DailyQuest_Info_02", iHour, iMin, iSec));	//리프레쉬까지 남은시간 ({0} : {1} : {2})
		}
		
	}
	
	/// <summary>
	/// Returns the stored list itself when the map is known. Otherwise it returns a new empty list.
	/// </summary>
	public List<QuestDataAndParam> GetByMapID(string mapid)
	{
		if(QuestInfo.Instance.m_dicMapQuest.ContainsKey(mapid))
			return QuestInfo.Instance.m_dicMapQuest[mapid];
		  
		return new List<QuestDataAndParam>();
	}
	
	/// <summary>
	/// idx must be below the list count, or the indexer throws. The Type and index are written onto
	/// the stored entry.
	/// </summary>
	public QuestDataAndParam GetTestQuest(string mapid, int idx)
	{
		List<QuestDataAndParam> lst = GetByMapID(mapid);
	
		if(D.L) Debug.Log("list.Count : "+lst.Count);
	
		
		
		lst[idx].Type = QuestType.Main;
		lst[idx].m_iQuestIdxInMap = idx;
					
		return lst[idx];
	}
	
	/// <summary>
	/// The first argument is used as a map id. The quest is marked with "c" so CheckNewMainQuest
	/// keeps that value.
	/// </summary>
	public void TestShowDesc(string strQuestId, int idx)
	{
		CurrentQuest = GetTestQuest(strQuestId, idx);
		CurrentQuest.m_param.m_strParam = "c";
	}
	
	/// <summary>
	/// Show's CurrMainQuest branch reassigns CurrentQuest from GetCurrentQuest, replacing the test
	/// quest picked here.
	/// </summary>
	public void TestShowMainQuest(string strQuestId, int idx, NPC_Dialog npcDialog)
	{
		m_npcDialog = npcDialog;
		m_npcDialog.Init();
		
		CurrentQuest = GetTestQuest(strQuestId, idx);
		CurrentQuest.m_param.m_strParam = "c";
	
		QuestInfo.m_bTalking = true;
		m_eQuestPopupMode = QUEST_MODE.CurrMainQuest;
		
		Show();
	}
	

	/// <summary>
	/// Set by GetRewardItemId and read when the refresh purchase is sent.
	/// </summary>
	DailyQuestResetData m_resetData;

	/// <summary>
	/// Returns an empty string when no reset data exists for the level or its item id is null.
	/// </summary>
	public string GetRewardItemId (int i_playerLv)
	{
		string str_itemID = string.Empty;
		m_resetData =GameData.GetDailyQuestResetData(i_playerLv);
		if (m_resetData == null) { 
			if (D.L) Debug.LogError ("not found Reset reward Data");
			return str_itemID;
		}
		if (m_resetData.m_strItemID != null) {
			str_itemID = m_resetData.m_strItemID;	
		}
		else {
			if (D.L) Debug.LogError ("not found Reset reward str_rewardId");

		}
		return str_itemID;
	}
	/// <summary>
	/// Returns 0 when no reset data exists or its count is not positive.
	/// </summary>
	public int GetRewardItemCount (int i_playerLv)
	{
		int i_rewardCount = 0;
		DailyQuestResetData resetData = GameData.GetDailyQuestResetData(i_playerLv);
		if (resetData == null) {
			if (D.L) Debug.LogError ("not found Reset reward Data");
			return i_rewardCount;
		}
		if (resetData.m_iCount > 0) {
			i_rewardCount = resetData.m_iCount;	
		}
		else {
			if (D.L) Debug.LogError ("not found Reset reward item Count");
			
		}
		return i_rewardCount;
	}

	/// <summary>
	/// Resolves the reward item and count for the player's level, then loads and instantiates its
	/// icon prefab. The icon is scaled to half and placed slightly in front at z -0.2. The grade
	/// image is tinted by the item's grade. Example: a count of 3 shows "x3".
	/// </summary>
	public void SetRewardIcon()
	{
		m_strItemId = GetRewardItemId(UserInfo.Data.m_iLevel);
		m_iItemCount = GetRewardItemCount(UserInfo.Data.m_iLevel);
		
		string strIconPath = GameData.GetIconPath(m_strItemId);
		// A missing path only logs. The null check on the loaded object below is what stops the
		// method.
		if(strIconPath == string.Empty)
			if(D.L) Debug.LogError("Not found item. "+m_strItemId);
		
		Object loadObj = Resources.Load(strIconPath);
		if(loadObj == null)
		{
			if(D.L) Debug.LogError("Load fail. "+strIconPath);
			return;
		}
		
		m_objLoadItem = Instantiate(loadObj) as GameObject;
		m_objLoadItem.transform.parent = m_tmRewardItem;
		
		Vector3 vIconPos = Vector3.zero;
		vIconPos.z = -0.2f;
		
		// The later parent assignment wins, so the icon ends up under m_imgItemGrade.
		m_objLoadItem.transform.parent = m_imgItemGrade.transform;
		
		m_objLoadItem.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		m_objLoadItem.transform.localPosition = vIconPos;
		
		m_textRewardCount.Text = "x" + m_iItemCount.ToString();
		m_textRewardCount.OutlineLineColor = Color.black;
		m_textRewardCount.OutlineTextColor = Color.white;
		
		int grade;
		// Item types are checked in the order rod, reel, line, lure, and anything else is read as
		// an etc item. The raw item id is used as the name's localization key.
		if(GameData.IsRod(m_strItemId)) 
		{
			grade = GameData.GetItemRod(m_strItemId).m_iGrade;
			m_textRewardItemName.LocalizedText = m_strItemId;
			
		} 
		else if(GameData.IsReel(m_strItemId)) 
		{
			grade = GameData.GetItemReel(m_strItemId).m_iGrade;
			m_textRewardItemName.LocalizedText = m_strItemId;
		} 
		else if(GameData.IsLine(m_strItemId)) 
		{
			grade = GameData.GetItemLine(m_strItemId).m_iGrade;
			m_textRewardItemName.LocalizedText = m_strItemId;
		}
		else if(GameData.IsLure(m_strItemId)) 
		{
			grade = GameData.GetItemLure(m_strItemId).m_iGrade;
			m_textRewardItemName.LocalizedText = m_strItemId;
		}
		else
		{
			grade = GameData.GetItemEtc(m_strItemId).m_iGrade;
			m_textRewardItemName.LocalizedText = m_strItemId;
		}

		m_imgItemGrade.Color = ShopInfo.GetGradeColor(grade);
		m_textReward_notchange.LocalizedText = "#Reward";		//리워드 - 퀘스트이벤트 팝업
	}

}
