/*
 * Drives the aquarium screen's overlay UI: a scrollable list of the fish in one aquarium, a detail
 * panel for the selected fish with a live growth bar and sale value, stamps, and sell, move,
 * add-slot and buy-aquarium actions. UpdateIQuariumUICamera is the entry point: it resolves the
 * aquarium from UserInfo, then Init builds the list from sorted fish data and positions UI against
 * the camera's orthographic size. Three collections stay index-aligned: m_listCurrFish (fish
 * data), m_listItemMyFish (list items) and the scroll list's own items. Fish come first, then
 * empty slots up to capacity, then possibly an add-slot or buy-aquarium button. Sell and move
 * requests go through PhpManager, and their callbacks edit those collections in step with the fish
 * unloaded from iQuariumProc. m_bSelectFishLock blocks new selections while those removal effects
 * play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iQuariumV2UICamera : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. It is null before the object wakes and after it is
	/// destroyed.
	/// </summary>
	public static iQuariumV2UICamera		Instance;

	/// <summary>
	/// Callback type that UpdateIQuariumUICamera invokes once, synchronously, as its last step. It
	/// is called without a null check, so callers must pass one.
	/// </summary>
	public delegate void DelegateUpdateUIAfter();

	public UnityEngine.Camera				m_uiCamera;
	public UIButton							m_btnUIBlockInputArea;
	
	public UIPanel							m_FishInfoPanel;
	public SpriteText						m_textSellFish;
	public SpriteText						m_textMoveFish;

	public SpriteText						m_textGotFishMapTitle;
	public SpriteText						m_textGotFishDateTitle;
	public SpriteText						m_textGotFishMap;
	public SpriteText						m_textGotFishDate;
	public SpriteText						m_textGrowthValueTitle;
	public SpriteText						m_textGrowthValue;

	public SpriteText						m_textGold;
	public SpriteText						m_textCash;

	public SpriteText						m_textRemainTime;

	public GameObject						m_objFishInfoBG_Small;
	public GameObject						m_objFishInfoBG_Large;

	public GameObject						m_objCashInfo;
	public GameObject						m_objGoldInfo;

	public Transform						m_tmGrowthBarUI;
	public Transform						m_tmFishInfoButtons;

	public AquaFishValueInfoUI				m_objMaxCashUI;
	public AquaFishValueInfoUI				m_objMaxGoldUI;
	public AquaFishValueInfoUI				m_objNextGoldUI;

	public SpriteText						m_textGrowthBarTitle;
	public SpriteText						m_textGrowthBarTitleShadow;
	public SpriteRoot						m_imgBarGray;
	public SpriteRoot						m_imgBarBlue;

	public GameObject						m_objGoldBoosterIcon;

	public UIPanel							m_stampPanel;
	public Transform						m_tmStampPos;
	public Transform						m_tmStampBoss;
	public Transform						m_tmStampNewRec;
	public Transform						m_tmStampSpecial;
	public Transform						m_tmStampNewFish;
	public Transform						m_tmStampBig;

	/// <summary>
	/// Stamps shown for the current selection, in display order. Each stamp after the first is
	/// reparented under an earlier one, so SetFishInfoUI walks this list to undo that chain before
	/// building a new one.
	/// </summary>
	private List<Transform>					m_listStampInfo;

	public UIButton							m_btnSellFish;
	public UIButton							m_btnMoveFish;

	/// <summary>
	/// List item whose details are on screen. While non-null, Update refreshes the growth UI every
	/// frame. Its m_iIndex is used to find the same fish in m_listCurrFish when selling or moving.
	/// </summary>
	private AquaFishInfo					m_selectedFish;

	public UIPanel							m_sellFishAllPanel;
	public UIButton							m_btnSellFishAll;
	public UIButton							m_btnSellMaxFishAll;

	public UIPanel							m_fullBtnPanel;
	public UIButton							m_btnFull;

	public Transform						m_tmTopLeft;
	public Transform						m_tmBottom;
	public UIPanel							m_bottomPanel;
	public UIPanel							m_fishListPanel;

	public UIButton							m_btnOpenList;
	public UIButton							m_btnCloseList;

	public Transform						m_tmFishInfoBG;

	public SpriteText						m_textSellFishAll;
	public SpriteText						m_textAquaName;
	public SpriteText						m_textAquarium;
	public SpriteText						m_textAquaFishCnt;

	public UIScrollList						m_sclFishList;

	/// <summary>
	/// Looping alpha animation, configured once in InitGrowthBarUI. Its callback writes the two
	/// alpha fields below.
	/// </summary>
	private LoopAnimation					m_aniAlpha = new LoopAnimation(0.7f);
	[HideInInspector] public float			m_fAlphaForMaxTextUI = 1f;
	public float							m_fAlphaForMaxUI = 1f;

	private iQuariumProc					m_iQuariumProc;
	/// <summary>
	/// Guards InitGrowthBarUI, so the bar is offset and the animation set up only once even if Init
	/// runs again for another aquarium.
	/// </summary>
	private bool							m_bGrowthBarInit;
	/// <summary>
	/// Turned on by OnFullScreen. Update turns it off again on the first touch.
	/// </summary>
	private bool							m_bFullScreen;

	private string							m_strCurrAquaId;
	private int								m_iMaxFishCnt;

	private GameObject						m_particleBigBubble;

	private	FishingAquarium					m_currAquarium;

	/// <summary>
	/// Fish data for the shown aquarium, grown fish first. Index i matches m_listItemMyFish[i] and
	/// scroll item i for every fish entry.
	/// </summary>
	private List<FishingAquaFish>			m_listCurrFish;
	/// <summary>
	/// Every list item, in scroll order: fish entries, then empty slots, then any trailing add-slot
	/// or buy-aquarium button.
	/// </summary>
	private List<AquaFishInfo>				m_listItemMyFish;

	private FishingReqSellAquaFish			m_sellFishReq;
	private FishingReqSellAquaFish			m_sellAllFishReq;

	private FishingReqBuyCashItem			m_slotReqCash;
	private FishingReqBuyCashItem			m_slotReqGold;

	private PopupAquaMoveListCamera			m_movePopup;

	/// <summary>
	/// True from the moment ShowSocialPopup starts until a queued social popup's hide callback
	/// clears it. StartAfter queues nothing new while it is set.
	/// </summary>
	private bool							m_isShowSocialPopup;
	private List<PopupCamera>				m_listSocialPopup;

	private TopbarCommonUI 					m_commonTopbar;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	private void Start()
	{
		StartCoroutine(StartAfter());
	}

	/// <summary>
	/// Waits one second after Start. In friend-visit mode it then shows the first queued social
	/// popup after a further 0.5 s. If none is queued, it waits until PopupCameraManager reports an
	/// empty stack and then checks for completed quests.
	/// </summary>
	private IEnumerator StartAfter()
	{
		yield return new WaitForSeconds(1f);
		if (AquaInfo.m_bSocialMode)
		{
			if (!m_isShowSocialPopup)
			{
				if (m_listSocialPopup.Count > 0)
				{
					StartCoroutine(ShowSocialPopup(m_listSocialPopup[0], 0.5f));
				}
				else
				{
					// Polled once per frame, so the quest popup never opens on top of another
					// popup.
					while (PopupCameraManager.StackSize > 0)
						yield return null;

					UserInfo.CheckQuestCompleteAndShow();
				}
			}
		}
	}

	/// <summary>
	/// Per-frame work: leave full-screen mode on any touch, refresh the selected fish's growth
	/// display, and tick the alpha loop.
	/// </summary>
	private void Update()
	{
		if (m_bFullScreen)
		{
			// Any touch count above zero restores the top bar, the bottom panel and the
			// full-screen button. One touch anywhere is enough to exit.
			if (Input.touchCount > 0)
			{
				ShowCommonTopbar();
				m_bottomPanel.BringIn();
				m_btnFull.controlIsEnabled = true;
				m_bFullScreen = false;
			}
		}

		if(m_selectedFish != null)
		{
			UpdateGrowthUI();
		}

		// Ticked after UpdateGrowthUI, so anything the loop's callback writes to the
		// remaining-time outline lands after the defaults UpdateGrowthBarUI sets each frame.
		m_aniAlpha.Update();
	}

	/// <summary>
	/// Back button of the common top bar. In friend-visit mode it quits the scene at once.
	/// Otherwise it does nothing while the fish-info camera is animating, and then opens the
	/// aquarium list.
	/// </summary>
	public void OnTopbarBack()
	{
		if (AquaInfo.m_bSocialMode)
		{
			iQuariumSceneManager.Instance.OnQuit();
			return;
		}

		if (iQuariumFishInfoCamera.Instance.IsEndAnimation() == false)
		{
			return;
		}

		// With fish details open, the 1.5 s delay leaves room for the info hide that
		// ShowAquariumList triggers through OnCloseFishList. With no details open, a 0.1 s delay
		// is enough.
		if(iQuariumFishInfoCamera.Instance.IsShowFishInfo() == true)
		{
			StartCoroutine(ShowAquariumList(1.5f));
		}
		else
		{
			StartCoroutine(ShowAquariumList(0.1f));
		}
	}

	public string GetCurrentAquaId()
	{
		return m_strCurrAquaId;
	}

	/// <summary>
	/// Lays out the UI for a freshly chosen aquarium and rebuilds the fish list.
	/// UpdateIQuariumUICamera must set m_currAquarium and m_strCurrAquaId first, because
	/// InitFishInfo and UpdateLocalization read them.
	/// </summary>
	private void Init()
	{
		// orthographicSize is half the view height. The bottom anchor goes to (0, -size). The
		// top-left anchor goes to (-size * aspect, size), for example (-240, 160) with size 160
		// and aspect 1.5. Both keep the bottom anchor's z.
		Vector3 vPos = m_tmBottom.localPosition;
		vPos.x = 0;
		vPos.y = -camera.orthographicSize;
		m_tmBottom.localPosition = vPos;

		vPos.x = (-camera.orthographicSize * camera.aspect);
		vPos.y = camera.orthographicSize;
		m_tmTopLeft.localPosition = vPos;

		UnityUtil.SetButtonScript(this);

		m_bFullScreen = false;

		// Looked up by name once per Init. PlayBigBubbleAfter plays its ParticleSystem for every
		// sell and move effect.
		m_particleBigBubble = GameObject.Find("eff_bubble_L");

		m_listStampInfo = new List<Transform>();

		InitLocalization();
		InitFishInfo();
		InitGrowthBarUI();

		m_btnOpenList.gameObject.SetActive(true);
		m_btnCloseList.gameObject.SetActive(false);
		// The fish list starts open, so the open button is first activated and OnOpenFishList
		// immediately swaps it for the close button.
		OnOpenFishList();
	}

	/// <summary>
	/// Shifts the growth bar for screens taller than the 100-unit baseline and starts the alpha
	/// pulse used for fully grown fish.
	/// </summary>
	private void InitGrowthBarUI()
	{
		if (m_bGrowthBarInit)
			return;

		// Example with orthographicSize 160: fScale 0.625 and margin 60. A bar at y = -100 moves
		// by (-100 + 62.5) + 60 - 6 = 16.5, to -83.5. A margin of 10 or less leaves the position
		// unchanged.
		float fScale = 100f / camera.orthographicSize;
		Vector3 vPos = m_tmGrowthBarUI.localPosition;
		float fMargin = camera.orthographicSize - 100;
		if (fMargin>10)
		{
			vPos.y += (vPos.y - (vPos.y * fScale)) + fMargin - 6;
		}
		m_tmGrowthBarUI.localPosition = vPos;

		m_aniAlpha.SetAni
		(
				delegate (float v)
				{
					// Both alphas come from the loop value v. The text alpha is eased within 0.3
					// to 0.8 and the icon alpha within 0 to 0.3, so the max labels pulse and never
					// fully vanish.
					m_fAlphaForMaxTextUI = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 0.7f, 0.3f, 0.8f);
					m_fAlphaForMaxUI = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 0.7f, 0.0f, 0.3f);

					// Applied only when the growth rate is exactly 1. Below that,
					// UpdateGrowthBarUI writes full opacity every frame.
					if (m_selectedFish != null && m_selectedFish.m_fGrowthRate == 1)
					{
						m_textRemainTime.OutlineLineColor = new Color(0f, 0f, 0f, m_fAlphaForMaxTextUI);
						m_textRemainTime.OutlineTextColor = new Color(1f, 1f, 1f, m_fAlphaForMaxTextUI);
						m_objMaxCashUI.UpdateAlpha(m_fAlphaForMaxTextUI);
						m_objMaxGoldUI.UpdateAlpha(m_fAlphaForMaxTextUI);
					}
				}
		);

		m_aniAlpha.Play();

		m_bGrowthBarInit = true;
	}

	private void InitLocalization()
	{
		m_btnSellMaxFishAll.LocalizedText = "#AquaSellMaxFishAllBtn";

		m_textSellFishAll.LocalizedText = "#AquaSellFishAllBtn";

		m_textGrowthBarTitle.LocalizedText = "#FishGrowthBarTitle";
		m_textGrowthBarTitleShadow.LocalizedText = "#FishGrowthBarTitle";

		// Size
		Localization.ResizeToSinglelineLocalizeText(m_textGrowthBarTitle, m_textGrowthBarTitle.Text);
		Localization.ResizeToSinglelineLocalizeText(m_textGrowthBarTitleShadow, m_textGrowthBarTitleShadow.Text);

		// Also fills in the aquarium name and the fish count. If no aquarium is resolved outside
		// friend-visit mode, it leaves those labels untouched.
		UpdateLocalization();
	}

	/// <summary>
	/// Replaces both fish collections with new empty lists before AddFishInfoList fills them, so
	/// nothing from a previously shown aquarium survives.
	/// </summary>
	private void InitFishInfo()
	{
		if (m_listCurrFish != null)
		{
			m_listCurrFish.Clear();
			m_listCurrFish = null;
		}

		if (m_listItemMyFish != null)
		{
			m_listItemMyFish.Clear();
			m_listItemMyFish = null;
		}

		m_listCurrFish = new List<FishingAquaFish>();
		m_listItemMyFish = new List<AquaFishInfo>();

		// Set layer
		UnityUtil.SetLayerRecursively(m_sellFishAllPanel, 14);

		// Show full btu
		m_fullBtnPanel.BringIn();

		AddFishInfoList();
		Localization.SetSpriteText(m_textSellFish, "#AquaSellFish");
		Localization.SetSpriteText(m_textMoveFish, "#AquaMoveTo");
	}

	/// <summary>
	/// Friend-visit setup. It moves the owner-only sell and move controls to layer 14, shortens the
	/// info background, and queues up to two popups for StartAfter to show.
	/// </summary>
	private void InitSocialMode()
	{
		UnityUtil.SetLayerRecursively(m_sellFishAllPanel, 14);
		UnityUtil.SetLayerRecursively(m_tmFishInfoButtons, 14);

		// 1.0 ==> 0.72 local scale
		m_tmFishInfoBG.localScale = new Vector3(1f, 0.72f, 1f);

		m_listSocialPopup = new List<PopupCamera>();

		// 오늘 처음 방문시 팝업  (EnergyInfo 연출)
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			// 유저가 튜토리얼을 완료한 상황이면 퀘스트 완료처리.
			UserInfo.UpdateQuestFriendVisit();
		}

		// First visit today queues the reward notice. Its hide callback removes it from the queue
		// and clears m_isShowSocialPopup.
		if (AquaInfo.m_resFriendAqua.m_bVisitTodayFirst)
		{
			PopupCamera popupVisit = PopupCamera.Instantiate();
			popupVisit.m_delegateHide = delegate (PopupCamera p) {
				m_listSocialPopup.Remove(popupVisit);
				m_isShowSocialPopup = false;
			};
			popupVisit.m_delegateCommand = delegate (PopupCamera p, bool yes) {
				p.Hide();
				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			};
			popupVisit.m_textContents.LocalizedText = "#AquaVisitReward";
			popupVisit.m_buttonYes.LocalizedText = "#DailyBonus_OK";

			m_listSocialPopup.Add(popupVisit);


			KontagentWrapper.SendEvent("Energy_Source", "Ingame", "Social", "Visit Friend", UserInfo.Data.m_iLevel, 0);
		}

		// Shown only while the player's setting allows it and this is the first aquarium touch
		// today. Ticking the checkbox stores the inverse and saves, which turns the notice off for
		// later visits.
		if (UserInfo.Data.m_bSocialPopup && AquaInfo.m_resFriendAqua.m_bAquaTouchTodayFirst)
		{
			PopupCamera popupInfo = PopupCamera.Instantiate();
			popupInfo.EnableCheckBox(true);
			popupInfo.m_delegateCheckBox = delegate (PopupCamera p, bool isCheck) {
				UserInfo.Data.m_bSocialPopup = !isCheck;
				UserInfo.Save();
			};

			popupInfo.m_delegateHide = delegate (PopupCamera p) {
				m_listSocialPopup.Remove(popupInfo);
				m_isShowSocialPopup = false;
			};
			popupInfo.m_delegateCommand = delegate (PopupCamera p, bool yes) {
				p.Hide();
			};
			popupInfo.m_textContents.LocalizedText = "#AquaSocialInfo";
			popupInfo.m_buttonYes2.LocalizedText = "#QuestDone_OK";

			m_listSocialPopup.Add(popupInfo);
		}
	}

	/// <summary>
	/// Raises m_isShowSocialPopup before the delay, so the flag already covers the wait before the
	/// popup appears.
	/// </summary>
	private IEnumerator ShowSocialPopup(PopupCamera p, float fDelay)
	{
		m_isShowSocialPopup = true;

		yield return new WaitForSeconds(fDelay);

		p.Show();
	}

	private IEnumerator ShowPopupDelay(PopupCamera p, float fDelayTime)
	{
		yield return new WaitForSeconds(fDelayTime);
		p.Show();
	}

	/// <summary>
	/// Creates an empty-slot list item at scroll index iSclIdx and inserts it at the same index in
	/// m_listItemMyFish, so the two stay aligned. The slot is labelled iSclIdx + 1.
	/// </summary>
	private void InsertEmptyFishButton(int iSclIdx)
	{
		GameObject itemRes = Resources.Load("UI/iQuariumPanel/FishListItem") as GameObject;

		IUIListObject scrollItem = null;
		AquaFishInfo item = null;

		scrollItem = m_sclFishList.CreateItem(itemRes, iSclIdx);
		item = scrollItem.gameObject.GetComponent<AquaFishInfo>();
		item.Init(iSclIdx + 1, null);
		item.SetUISate(AquaFishInfo.FishInfoUIType.EmptySlot);
		item.m_delSelectFish = OnEmptySlot;
		m_listItemMyFish.Insert(iSclIdx, item);
	}

	/// <summary>
	/// Returns the milliseconds left until the fish reaches full growth, counted from its catch
	/// time. The value is zero or negative once the fish is grown. It returns 0 for unknown fish
	/// ids and for dates that fail parsing, so those count as grown.
	/// </summary>
	private int GetRemainTimeFromNow(string fishId, string gotFishDate)
	{
		if (GameData.IsFish(fishId) == false)
			return 0;
			
		FishData fishData = GameData.GetFish(fishId);
		if (fishData == null)
			return 0;
	
		// 해당 어종의 최대 성장 분
		int iFishMaxGrowthMin = fishData.m_iGrowthMax * fishData.m_iGrowthMinute;
		
		// 포획시간을 파싱하여 연월일 시간 획들 적출
		int iGotFishYear, iGotFishMonth, iGotFishDay;
		int iGotFishHours, iGotFishMin, iGotFishSec;
		string strGotFishDate = gotFishDate;
		DateTime curDt = DateTime.Now;
		
		if (GotFishDateParsing(strGotFishDate, out iGotFishYear, out iGotFishMonth, out iGotFishDay, out iGotFishHours, out iGotFishMin, out iGotFishSec) == true)
		{
			// Builds the catch moment from the parsed parts and compares it with DateTime.Now, the
			// local clock. A fish caught 100 minutes ago with 300 growth minutes has 200 minutes,
			// or 12,000,000 ms, left.
			DateTime dt = new DateTime(iGotFishYear, iGotFishMonth, iGotFishDay);
			
			TimeSpan ts = new TimeSpan(iGotFishHours, iGotFishMin, iGotFishSec);

			dt += ts;

			DateTime dtResult = dt.AddMinutes(iFishMaxGrowthMin);
			
			TimeSpan remaindt = dtResult - curDt;

			// TotalMilliseconds is a double. Clamping to the int range avoids overflow once the
			// gap passes about 24.8 days.
			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, remaindt.TotalMilliseconds));
		}
		
		return 0;
	}

	/// <summary>
	/// Appends the aquarium's fish to m_listCurrFish in two groups: fully grown first, then still
	/// growing. Each group is sorted by localized name, ignoring case. Fish with ids GameData does
	/// not know are left out, so list indices can differ from the source list.
	/// </summary>
	private void SortingMyFishList(BCryptList<FishingAquaFish> listAquaFish)
	{
		List<FishingAquaFish> listCompleteGrowth = new List<FishingAquaFish>();
		List<FishingAquaFish> listNotCompleteGrowth = new List<FishingAquaFish>();
			
		foreach (FishingAquaFish itemAquaFish in listAquaFish)
		{
			if (GameData.IsFish(itemAquaFish.m_strFishID) == false)
				continue;

			// Grown means a remaining time of zero or less. CheckExistMaxFish and GetMaxFishCount
			// use the same test, so the sell-max count matches this grouping.
			if (GetRemainTimeFromNow(itemAquaFish.m_strFishID, itemAquaFish.m_strDate) <= 0)
			{
				listCompleteGrowth.Add(itemAquaFish);
			}
			else
			{
				listNotCompleteGrowth.Add(itemAquaFish);
			}
		}
		
		// 완료된 아쿠아 리스트
		listCompleteGrowth.Sort(
			delegate (FishingAquaFish f1, FishingAquaFish f2)
			{
				string f1Name = Localization.Get(f1.m_strFishID);
				string f2Name = Localization.Get(f2.m_strFishID);
			
				return System.String.Compare(f1Name, f2Name, true);
			});
		
		// 진행중인 아쿠아 리스트
		listNotCompleteGrowth.Sort(
			delegate (FishingAquaFish f1, FishingAquaFish f2)
			{
				string f1Name = Localization.Get(f1.m_strFishID);
				string f2Name = Localization.Get(f2.m_strFishID);
			
				return System.String.Compare(f1Name, f2Name, true);
			});

		// 완료된 어종과 진행중인 어종 순으로 정렬된 목록을 보여준다.
		foreach (FishingAquaFish itemAquaFish in listCompleteGrowth)
		{
			if (D.L)
			{
				Debug.LogWarning("Complete fish id : " + itemAquaFish.m_strFishID);
			}

			m_listCurrFish.Add(itemAquaFish);
		}
			
		foreach (FishingAquaFish itemAquaFish in listNotCompleteGrowth)
		{
			if (D.L)
			{
				Debug.LogWarning("Growthing fish id : " + itemAquaFish.m_strFishID);
			}

			m_listCurrFish.Add(itemAquaFish);
		}
	}

	/// <summary>
	/// Rebuilds the scroll list: one fish item per sorted fish, then, outside friend-visit mode,
	/// empty slots up to capacity and at most one trailing button. Without a resolved aquarium
	/// outside friend-visit mode, it returns before clearing anything.
	/// </summary>
	private void AddFishInfoList()
	{
		if (AquaInfo.m_bSocialMode == false && m_currAquarium == null)
		{
			if (D.L)
			{
				Debug.LogWarning("Current aquarium null");
			}
			return;
		}

		m_listCurrFish.Clear();
		m_listItemMyFish.Clear();
		m_sclFishList.ClearList(true);

		// 완료된 것 우선적으로 리스트 앞쪽에 삽입
		if (AquaInfo.m_bSocialMode)
		{
			if (AquaInfo.m_resFriendAqua.m_listAquaFish == null)
			{
				if (D.L)
				{
					Debug.LogWarning("AquaInfo.m_resFriendAqua.m_listAquaFish null");
				}

				// A friend aquarium without a fish list ends the visit. In friend-visit mode,
				// OnTopbarBack quits the scene.
				OnTopbarBack();
				return;
			}

			if (D.L)
			{
				Debug.Log("Friend fish count : " + AquaInfo.m_resFriendAqua.m_listAquaFish.Count);
			}
			SortingMyFishList(AquaInfo.m_resFriendAqua.m_listAquaFish);
		}
		else
		{
			SortingMyFishList(m_currAquarium.m_listAquaFish);
		}
		if (m_listCurrFish == null)
		{
			if (D.L)
			{
				Debug.LogWarning("Fish list null!");
			}
			return;
		}

		GameObject itemRes = Resources.Load("UI/iQuariumPanel/FishListItem") as GameObject;

		IUIListObject scrollItem = null;
		AquaFishInfo item = null;

		// Fish item i gets index i, matching m_listCurrFish. OnSelectFish, selling and moving rely
		// on this index.
		for (int i = 0; i < m_listCurrFish.Count; i++)
		{
			scrollItem = m_sclFishList.CreateItem(itemRes);
			item = scrollItem.gameObject.GetComponent<AquaFishInfo>();
			item.Init(i, m_listCurrFish[i]);
			item.m_delSelectFish = OnSelectFish;
			item.SetUISate(AquaFishInfo.FishInfoUIType.FishInfo);
			m_listItemMyFish.Add(item);
		}

		// Friend aquariums get no empty slots and no add or buy buttons.
		if (AquaInfo.m_bSocialMode)
		{
			return;
		}

		AddEmptyFishButton();

		int maxSize = GameData.GetAquaMaxSize(m_currAquarium);

		// Append add slot
		if (GameData.GetAquaUpgradeData(m_strCurrAquaId, maxSize) != null)
		{
			// Empty slots pad the list to maxSize, so this count equals maxSize whenever fish do
			// not exceed capacity. The add-slot button then appears only while a further upgrade
			// exists.
			if (m_listItemMyFish.Count == maxSize)
			{
				AppendAddSlotButton();
			}
		}

		// 마지막 슬롯인 경우 - (어항 추가 버튼 표시:)
		if (GameData.GetAquaUpgradeData(m_strCurrAquaId, maxSize) == null)
		{
			// 보유할 어항이 7개 미만인 경우 - (어항 추가 버튼 표시:)
			if (UserInfo.Data.m_listAquarium.Count < 7)
			{
				AppendBuyAquaButton();
			}
		}
	}

	/// <summary>
	/// Appends numbered empty slots from the current fish count up to capacity. Example: capacity
	/// 12 and 9 fish add three slots labelled 10, 11 and 12. Nothing is added when the fish count
	/// is at or above capacity.
	/// </summary>
	private void AddEmptyFishButton()
	{
		GameObject itemRes = Resources.Load("UI/iQuariumPanel/FishListItem") as GameObject;

		IUIListObject scrollItem = null;
		AquaFishInfo item = null;

		int maxSize = GameData.GetAquaMaxSize(m_currAquarium);
		int currcnt = m_listCurrFish.Count;

		for (int i = currcnt; i < maxSize; i++)
		{
			scrollItem = m_sclFishList.CreateItem(itemRes);
			item = scrollItem.gameObject.GetComponent<AquaFishInfo>();
			item.Init((i + 1), null);
			item.SetUISate(AquaFishInfo.FishInfoUIType.EmptySlot);
			item.m_delSelectFish = OnEmptySlot;
			m_listItemMyFish.Add(item);
		}
	}

	/// <summary>
	/// Trailing button with index -1. Selecting it runs OnAddSlot.
	/// </summary>
	private void AppendAddSlotButton()
	{
		GameObject itemRes = Resources.Load("UI/iQuariumPanel/FishListItem") as GameObject;

		IUIListObject scrollItem = null;
		AquaFishInfo item = null;

		scrollItem = m_sclFishList.CreateItem(itemRes);
		item = scrollItem.gameObject.GetComponent<AquaFishInfo>();
		item.Init(-1, null);
		item.m_delSelectFish = OnAddSlot;
		item.SetUISate(AquaFishInfo.FishInfoUIType.AddSlot);
		m_listItemMyFish.Add(item);
	}

	/// <summary>
	/// Trailing button with index -1 that opens the aquarium list through OnGoAquaShop, with its
	/// button alpha animation playing.
	/// </summary>
	private void AppendBuyAquaButton()
	{
		if (D.L)
		{
			Debug.Log("AppendBuyAquaButton");
		}

		GameObject itemRes = Resources.Load("UI/iQuariumPanel/FishListItem") as GameObject;

		IUIListObject scrollItem = null;
		AquaFishInfo item = null;

		scrollItem = m_sclFishList.CreateItem(itemRes);
		item = scrollItem.gameObject.GetComponent<AquaFishInfo>();
		item.Init(-1, null);
		item.m_delSelectFish = OnGoAquaShop;
		item.SetUISate(AquaFishInfo.FishInfoUIType.BuyAqua);
		item.PlayBtnAlphaAni(true);
		m_listItemMyFish.Add(item);
	}

	/// <summary>
	/// Removes one sold or moved fish from the UI and from the aquarium view, keeping the slot
	/// count unchanged by adding an empty slot in its place.
	/// </summary>
	private void RemoveFishInfoList(AquaFishInfo selectedFishInfo)
	{
		int iRemoveIndex = selectedFishInfo.m_iIndex;
		long iAquaFishUid = selectedFishInfo.m_data.m_nAquaFishUID;

		bool isGrowthComplete = selectedFishInfo.m_bGrowthComplete;

		if (m_currAquarium.m_listAquaFish.Count < iRemoveIndex)
		{
			// 인덱스가 벗어나면 안됨
			return;
		}
		if (m_listCurrFish.Count < iRemoveIndex)
		{
			// 인덱스가 벗어나면 안됨
			return;
		}
		if (m_sclFishList.Count < iRemoveIndex)
		{
			// 인덱스가 벗어나면 안됨
			return;
		}
		if (m_listItemMyFish.Count < iRemoveIndex)
		{
			// 인덱스가 벗어나면 안됨
			return;
		}

		// UI 목록에서 삭제 동작.
		m_listCurrFish.RemoveAt(iRemoveIndex);
		// The data entry and the scroll item are removed at the same index as the list item,
		// keeping the three collections aligned.
		m_sclFishList.RemoveItem(iRemoveIndex, true);

		// 인덱스를 다시 갱신해 줌....
		if ((iRemoveIndex + 1) < m_listItemMyFish.Count)
		{
			// Later items move up one place, so their m_iIndex drops by one. Example: removing
			// index 2 from 5 items turns indices 3 and 4 into 2 and 3, which still match
			// m_listCurrFish.
			for (int i = iRemoveIndex + 1; i < m_listItemMyFish.Count; i++)
			{
				m_listItemMyFish[i].m_iIndex--;
			}
		}

		// 체인 하나 제거 - 물고기 숨김 연출 조작
		iQuariumFishInfoCamera.Instance.RemoveFirstChain();

		// 제거하기
		m_listItemMyFish.RemoveAt(iRemoveIndex);

		// 엔진에서 물고기를 제거한다.
		m_iQuariumProc.UnloadFish(iAquaFishUid);

		int currCnt = m_listCurrFish.Count;
		// The replacement empty slot goes right after the remaining fish, ahead of the existing
		// empty slots. Its label is that position plus one.
		InsertEmptyFishButton(currCnt);

		// 저장
		UserInfo.Save();

		UpdateLocalization();
	}

	/// <summary>
	/// Removes the final list item only if it is an add-slot button, leaving any other trailing
	/// item in place.
	/// </summary>
	private void RemoveAddSlotButton()
	{
		int index = m_listItemMyFish.Count - 1;

		if (m_listItemMyFish[index].GetUIType() == AquaFishInfo.FishInfoUIType.AddSlot)
		{
			m_listItemMyFish.RemoveAt(index);
			m_sclFishList.RemoveItem(index, true);
		}
	}

	/// <summary>
	/// After a sell-max request succeeds, unloads each sold fish by UID and rebuilds the whole list
	/// from the aquarium data.
	/// </summary>
	private void RemoveAllMaxFishList(BCryptList<FishingAquaFish> listSellAquaFish)
	{
		// UI 전체 목록에서 삭제 동작.
		m_sclFishList.ClearList(true);

		foreach (FishingAquaFish data in listSellAquaFish)
		{
			// 어항에서 제거
			m_iQuariumProc.UnloadFish(data.m_nAquaFishUID);
		}

		m_listItemMyFish.Clear();

		AddFishInfoList();
		// The sell-max button stays on layer 8 only if grown fish remain after the rebuild.
		// Otherwise it moves to layer 14, the same choice OnOpenFishList makes.
		if (CheckExistMaxFish())
		{
			UnityUtil.SetLayerRecursively(m_btnSellMaxFishAll, 8);
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_btnSellMaxFishAll, 14);
		}

		// 저장
		UserInfo.Save();

		UpdateLocalization();
	}

	/// <summary>
	/// True as soon as one fish in the resolved aquarium is fully grown. Unknown fish ids are
	/// skipped.
	/// </summary>
	private bool CheckExistMaxFish()
	{
		bool isExist = false;

		foreach (FishingAquaFish itemAquaFish in m_currAquarium.m_listAquaFish)
		{
			if (GameData.IsFish(itemAquaFish.m_strFishID) == false)
				continue;

			if (GetRemainTimeFromNow(itemAquaFish.m_strFishID, itemAquaFish.m_strDate) <= 0)
			{
				isExist = true;
				break;
			}
		}

		return isExist;
	}

	/// <summary>
	/// Counts the grown fish for the sell-max confirmation text, using the same test as the list
	/// sort.
	/// </summary>
	private int GetMaxFishCount()
	{
		int count = 0;

		foreach (FishingAquaFish itemAquaFish in m_currAquarium.m_listAquaFish)
		{
			if (GameData.IsFish(itemAquaFish.m_strFishID) == false)
				continue;

			if (GetRemainTimeFromNow(itemAquaFish.m_strFishID, itemAquaFish.m_strDate) <= 0)
				count++;
		}

		return count;
	}

	/// <summary>
	/// After a sell-all request succeeds, clears all three collections, unloads every fish from the
	/// aquarium view, and rebuilds. The rebuild leaves only empty slots and buttons if the aquarium
	/// data is now empty.
	/// </summary>
	private void RemoveAllFishInfoList()
	{
		// UI 전체 목록에서 삭제 동작.
		m_listCurrFish.Clear();
		m_sclFishList.ClearList(true);
		m_listItemMyFish.Clear();

		m_iQuariumProc.UnloadFishes();

		// 새로 재생성
		AddFishInfoList();

		// 저장
		UserInfo.Save();

		UpdateLocalization();
	}

	/// <summary>
	/// Writes the aquarium name, its title and a "(fish/capacity)" label. A friend aquarium uses
	/// the friend's fish count and main-aquarium size. Its own aquarium data is only looked up for
	/// the log.
	/// </summary>
	private void UpdateLocalization()
	{
		int fishCount = 0;
		int aquaSize = 0;

		if (AquaInfo.m_bSocialMode)
		{
			fishCount = AquaInfo.m_resFriendAqua.m_listAquaFish.Count;
			AquariumData friendAquaData = GameData.GetAquarium(AquaInfo.m_resFriendAqua.m_strMainAquaID);

			if (D.L)
			{
				Debug.Log("AquaInfo.m_resFriendAqua.m_strMainAquaID : " + AquaInfo.m_resFriendAqua.m_strMainAquaID);
			}

			if (friendAquaData == null)
			{
				if (D.L)
				{
					Debug.LogError("friendAquaData null");
				}
			}

			aquaSize = AquaInfo.m_resFriendAqua.m_iMainAquaSize;
		}
		else
		{
			if (m_currAquarium == null)
			{
				if (D.L)
				{
					Debug.LogWarning("m_currAquarium null");
				}
				return;
			}

			fishCount = m_currAquarium.m_listAquaFish.Count;
			aquaSize = GameData.GetAquaMaxSize(m_currAquarium);
		}

		// Example: 9 fish in a 12-slot aquarium produce "(9/12)".
		string strAquaCount = string.Format("({0}/{1})", fishCount, aquaSize);

		Localization.SetSpriteText(m_textAquaName, m_strCurrAquaId);
		Localization.SetSpriteText(m_textAquarium, "#PauseV2Aquarium");
		Localization.SetSpriteText(m_textAquaFishCnt, strAquaCount);

		// Set position
		Vector3 vPos = m_textAquaFishCnt.transform.localPosition;
		// The count label is placed 2 units after the right edge of the aquarium title, measured
		// from the title's rendered width, so it follows the title's length in each language.
		vPos.x = m_textAquarium.transform.localPosition.x + m_textAquarium.TotalWidth + 2;
		m_textAquaFishCnt.transform.localPosition = vPos;
	}

	/// <summary>
	/// Fills the detail panel for m_selectedFish: catch map, growth value, catch date and the
	/// stamps earned. It then plays the stamp sound and brings in the stamp panel. Callers set
	/// m_selectedFish first.
	/// </summary>
	private void SetFishInfoUI()
	{
		// UI 정보
		{
			m_textGotFishMapTitle.LocalizedText = "#AquaGotFishMap";
			m_textGotFishMap.LocalizedText = Localization.GetMapName(m_selectedFish.m_data.m_strMapID);

			FishData fishCtrlData = GameData.GetFish(m_selectedFish.m_data.m_strFishID);
			m_textGrowthValueTitle.LocalizedText = "#FishGrowthValueTitle";
			int gold = GameData.GetGrowthGoldPerGrade(m_selectedFish.m_data.m_iFishGrade, fishCtrlData);
			m_textGrowthValue.LocalizedText = Localization.Get("#FishGrowthValue", gold, fishCtrlData.m_iGrowthMinute);

			// 포획 날짜 파싱.
			string strGotFishDate = m_selectedFish.m_data.m_strDate;

			m_textGotFishDateTitle.LocalizedText = "#AquaGotFishDate";
			// Only the first 8 characters, the year, month and day part of the stored date, are
			// shown. Shorter strings leave the previous date text in place.
			if (strGotFishDate.Length >= 8)
			{
				m_textGotFishDate.Text = Localization.GetShortDate(strGotFishDate.Substring(0, 8));
			}
		}

		// Clear
		for (int i = 0; i < m_listStampInfo.Count; i++)
		{
			// Moves every previously chained stamp back under m_tmStampPos before the list is
			// cleared, so a stamp from the last selection is not left parented to another.
			m_listStampInfo[i].parent = m_tmStampPos;
		}
		m_listStampInfo.Clear();


		// Captured before the flags are reset below, because the layout loop needs it.
		bool bStampBoss = m_selectedFish.m_data.m_bStampBoss;


		// 보스
		if (m_selectedFish.m_data.m_bStampBoss)
		{
			m_listStampInfo.Add(m_tmStampBoss);
		}

		// 최고기록
		if (m_selectedFish.m_data.m_bStampNewRecord)
		{
			m_listStampInfo.Add(m_tmStampNewRec);
		}

		// 특이기록				
		if (m_selectedFish.m_data.m_bStampSpecial)
		{
			m_listStampInfo.Add(m_tmStampSpecial);
		}

		// 신기록
		if (m_selectedFish.m_data.m_bStampNewFish)
		{
			m_listStampInfo.Add(m_tmStampNewFish);
		}

		// 대형 어종
		if (m_selectedFish.m_data.m_bStampBigFish)
		{
			m_listStampInfo.Add(m_tmStampBig);
		}

		// Each flag is cleared after it is read, so a fish's stamps show only the first time it is
		// selected.
		m_selectedFish.m_data.m_bStampBoss = false;
		m_selectedFish.m_data.m_bStampNewRecord = false;
		m_selectedFish.m_data.m_bStampSpecial = false;
		m_selectedFish.m_data.m_bStampNewFish = false;
		m_selectedFish.m_data.m_bStampBigFish = false;

		// All five stamps go to layer 14 first. The loop then moves only the earned ones to layer
		// 13.
		UnityUtil.SetLayerRecursively(m_tmStampBoss, 14);
		UnityUtil.SetLayerRecursively(m_tmStampNewRec, 14);
		UnityUtil.SetLayerRecursively(m_tmStampSpecial, 14);
		UnityUtil.SetLayerRecursively(m_tmStampNewFish, 14);
		UnityUtil.SetLayerRecursively(m_tmStampBig, 14);

		// 연결
		Vector3 pos = Vector3.zero;
		// Positions are local to each stamp's parent. The first stamp sits under m_tmStampPos, the
		// second under the first, and each later one under the stamp before it, so every offset is
		// relative to the previous stamp.
		for (int i = 0; i < m_listStampInfo.Count; i++)
		{
			UnityUtil.SetLayerRecursively(m_listStampInfo[i], 13);
			if (i == 0)
			{
				// The boss stamp, when present, is always first and stays at the origin. Without
				// it, the first stamp is raised to y = 6.7.
				m_listStampInfo[0].parent = m_tmStampPos;
				if (bStampBoss == false)
					pos.y = 6.7f;
			}
			else if(i == 1)
			{
				// After a boss stamp, the second stamp sits 23 right and 6.7 up. Otherwise it sits
				// 18 right at the same height. Example: boss, record, big gives (0,0), (23,6.7)
				// and then (18,0) relative to the record.
				if (bStampBoss)				
				{
					pos.x += 23f;
					pos.y = 6.7f;
				}
				else
				{
					pos.x += 18f;
				}
				m_listStampInfo[i].parent = m_listStampInfo[0];
			}
			else
			{
				pos.x += 18f;
				m_listStampInfo[i].parent = m_listStampInfo[i - 1];
			}
			
			m_listStampInfo[i].localPosition = pos;
			// Reset after each stamp, because offsets are relative and must not accumulate.
			pos = Vector3.zero;
		}

		m_iQuariumProc.m_SoundObject.PlayEffectSound(AQUA_EFFECT_SOUND.ResultMark);
		m_stampPanel.BringIn();
	}
	
	/// <summary>
	/// Returns the live list the UI uses, so changes the caller makes show up here.
	/// </summary>
	public List<FishingAquaFish> GetCurrentAquaFishList()
	{
		return m_listCurrFish;
	}
	
	/// <summary>
	/// Entry point for showing an aquarium. It resolves the aquarium, lays out and fills the list,
	/// hands the info panel to iQuariumFishInfoCamera, prepares friend-visit popups in that mode,
	/// and finally runs delUpdateAfter.
	/// </summary>
	public void UpdateIQuariumUICamera(string strAquaId, DelegateUpdateUIAfter delUpdateAfter)
	{
		if (D.L)
		{
			Debug.Log("UpdateIQuariumUICamera");
		}
		
		m_strCurrAquaId = strAquaId;
		m_iQuariumProc = iQuariumProc.Instance;
		
		// 현재 선택된 아쿠아 데이터 탐색
		foreach (FishingAquarium itemAquarium in UserInfo.Data.m_listAquarium)
		{
			// The id match ignores case. If nothing matches, m_currAquarium keeps its previous
			// value, which is null on first use.
			if (string.Compare(GetCurrentAquaId(), itemAquarium.m_strAquariumID, true) == 0)
			{
				m_currAquarium = itemAquarium;
				break;
			}
		}
		
		m_bFullScreen = false;
		UnityUtil.SetFullSizeMore(m_btnUIBlockInputArea, 1.1f);
		
		// Init runs before InitSocialMode, so the friend-visit layer and scale changes are applied
		// after the list and panels are set up.
		Init();

		iQuariumFishInfoCamera.Instance.SetFishInfoPanel(m_FishInfoPanel);
		iQuariumFishInfoCamera.Instance.Reset();

		// The common top bar appears 0.1 s later, not during this call.
		StartCoroutine(UpdateIQuariumUICameraAfter());

		if (AquaInfo.m_bSocialMode)
		{
			SocialInfo.bShowFriendPopup = true;
			InitSocialMode();
		}

		delUpdateAfter();
	}

	private IEnumerator UpdateIQuariumUICameraAfter()
	{
		yield return new WaitForSeconds(0.1f);

		ShowCommonTopbar();
	}

	private void ShowCommonTopbar()
	{
		ShowCommonTopbar(TopbarUIType.Aqua, OnTopbarBack);
	}

	private void HideCommonTopbar()
	{
		m_commonTopbar.Hide();
	}

	/// <summary>
	/// The top bar is created and initialised once, on first use. Later calls only show it with the
	/// given type and back handler.
	/// </summary>
	private void ShowCommonTopbar(TopbarUIType uiType, TopbarCommonUI.DelegateBack delBack)
	{
		if (m_commonTopbar == null)
		{
			m_commonTopbar = TopbarCommonUI.Instantiate();
			m_commonTopbar.Init();
		}

		m_commonTopbar.Show(uiType, delBack);
	}

	/// <summary>
	/// Handler for a fish list item. It shows the fish in the info camera, marks it as selected and
	/// fills the detail panels. It is ignored while a sell or move effect holds m_bSelectFishLock.
	/// </summary>
	private void OnSelectFish(AquaFishInfo selectFish)
	{
		if (m_bSelectFishLock)
		{
			return;
		}

		m_btnMoveFish.controlIsEnabled = true;
		UnityUtil.SetLayerRecursively(m_sellFishAllPanel, 14);

		if (m_selectedFish != null)
		{
			// Switching fish is refused while the info camera is still animating. The earlier
			// checks have already run, so the move button stays enabled and the sell-all panel
			// stays on layer 14.
			if (iQuariumFishInfoCamera.Instance.IsEndAnimation() == false)
			{
				return;
			}

			// The previously selected item is reactivated before the new one is deactivated, so at
			// most one item is inactive at a time.
			m_selectedFish.SetActive(true);
		}

		if (D.L)
		{
			Debug.Log("SelectFish idx : " + selectFish.m_iIndex);
		}
		if (D.L)
		{
			Debug.Log("SelectFish info : " + selectFish.m_strFishId);
		}

		selectFish.SetActive(false);
		string strFishId = selectFish.m_data.m_strFishID;

		// The item's index goes to the info camera along with the fish's UID and id.
		iQuariumFishInfoCamera.Instance.ShowFishInfo(selectFish.m_data.m_nAquaFishUID, strFishId, selectFish.m_iIndex);

		m_selectedFish = selectFish;

		SetFishInfoUI();
		SetMaxValueUI();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
	}

	/// <summary>
	/// Splits a "yyyyMMddHHmmss"-style string by fixed offsets: year at 0 to 4, then two digits
	/// each for month, day, hour, minute and second. Strings shorter than 14 characters return
	/// false with every part at 0.
	/// </summary>
	private bool GotFishDateParsing(string strDate, out int Year, out int Month, out int Day, out int Hours, out int Min, out int Sec)
	{
		Year = Month = Day = Hours = Min = Sec = 0;

		if (strDate.Length < 14)
		{
			if (D.L)
			{
				Debug.LogError("Unknown date format. " + strDate);
			}
			return false;
		}

		// 포획날짜 연월일 파싱
		string strYear = strDate.Substring(0, 4);
		string strMonth = strDate.Substring(4, 2);
		string strDay = strDate.Substring(6, 2);

		// 포획날짜 시분초 파싱
		string strHours = strDate.Substring(8, 2);
		string strMin = strDate.Substring(10, 2);
		string strSec = strDate.Substring(12, 2);

		// TryParse results are ignored. A part that fails to parse comes out as 0, and the method
		// still returns true.
		int.TryParse(strYear, out Year);
		int.TryParse(strMonth, out Month);
		int.TryParse(strDay, out Day);

		int.TryParse(strHours, out Hours);
		int.TryParse(strMin, out Min);
		int.TryParse(strSec, out Sec);

		return true;
	}

	/// <summary>
	/// Chooses which full-growth value to show: the cash marker when the fish has a cash value,
	/// otherwise the maximum gold.
	/// </summary>
	private void SetMaxValueUI()
	{
		m_objNextGoldUI.PlayAlphaAni();

		if (m_selectedFish.m_iCash > 0)
		{
			m_objMaxCashUI.gameObject.SetActive(true);
			m_objMaxGoldUI.gameObject.SetActive(false);
			m_objMaxCashUI.SetFishValue(m_selectedFish.m_iCash);
		}
		else
		{
			m_objMaxCashUI.gameObject.SetActive(false);
			m_objMaxGoldUI.gameObject.SetActive(true);
			m_objMaxGoldUI.SetFishValue(m_selectedFish.m_iMaxGold);
		}
	}

	/// <summary>
	/// Gold after a number of growth hours. Example: prime 100, 20 per growth and 3 hours give 160.
	/// </summary>
	private int GetFishGold(int primeGold, int goldPerGrowth, int elapsedHours)
	{
		int gold = 0;

		gold =  primeGold + (goldPerGrowth * elapsedHours);

		return gold;
	}

	/// <summary>
	/// Per-frame refresh for the selected fish, called from Update only while a fish is selected.
	/// </summary>
	private void UpdateGrowthUI()
	{
		m_objGoldBoosterIcon.SetActive(m_selectedFish.m_data.m_bBoosterGold);
		UpdateGrowthBarUI();
		UpdateFishValueUI();
	}

	/// <summary>
	/// Sets the blue bar to the growth rate, as a fraction of full growth.
	/// </summary>
	private void UpdateGrowthBarUI()
	{
		float growthVal = m_selectedFish.m_fGrowthRate;
		m_imgBarBlue.SetCustomMeshResizeBar(growthVal);

		// Default outline colours are written every frame, so when a fish is below full growth the
		// alpha pulse is undone.
		m_textRemainTime.OutlineLineColor = new Color(0, 0, 0, 0.5f);
		m_textRemainTime.OutlineTextColor = Color.white;

		if (growthVal < 1.0f)
		{
			m_textRemainTime.Text = m_selectedFish.m_strRemainTitme;

			m_textRemainTime.OutlineLineColor = new Color(0, 0, 0, 0.5f);
			m_textRemainTime.OutlineTextColor = Color.white;

			m_objMaxCashUI.UpdateAlpha(1);
			m_objMaxGoldUI.UpdateAlpha(1);
		}
		else
		{
			// At full growth the timer text becomes "MAX". Its outline colours are left for the
			// alpha loop's callback, which writes them only when the rate equals 1.
			m_textRemainTime.Text = "MAX";
		}
	}

	/// <summary>
	/// The next-gold marker rides the growth bar at the growth fraction and shows the current gold.
	/// It is hidden only when the rate equals 1.0 exactly.
	/// </summary>
	private void UpdateCurrGoldPos()
	{
		float growthVal = m_selectedFish.m_fGrowthRate;
		int gold = m_selectedFish.m_iCurrGold;

		if (growthVal == 1.0f)
		{
			m_objNextGoldUI.SetActive(false);
		}
		else
		{
			m_objNextGoldUI.SetActive(true);
			m_objNextGoldUI.SetPos(growthVal);
			m_objNextGoldUI.SetFishValue(gold);
		}
	}

	private void UpdateFishValueUI()
	{
		if (m_selectedFish == null)
		{
			if (D.L)
			{
				Debug.LogWarning("null");
			}
			return;
		}

		// Text 갱신
		int gold = m_selectedFish.m_iCurrGold;
		float growthVal = m_selectedFish.m_fGrowthRate;

		// Current gold is written in every state, even when the cash panel is the one shown.
		m_textGold.Text = Localization.GetRealCurrency(gold);
		
		// A growing fish always shows the gold panel. A fully grown fish shows the cash panel if
		// it has a cash value, otherwise the gold panel. The small background is used in all three
		// cases.
		if (growthVal < 1.0f)
		{
			m_objCashInfo.SetActive(false);
			m_objGoldInfo.SetActive(true);

			m_objFishInfoBG_Small.SetActive(true);
			m_objFishInfoBG_Large.SetActive(false);
		}
		else
		{
			int cash = m_selectedFish.m_iCash;

			if (cash > 0)
			{
				m_objCashInfo.SetActive(true);
				m_objGoldInfo.SetActive(false);

				m_textCash.Text = Localization.GetRealCurrency(cash);

				m_objFishInfoBG_Small.SetActive(true);
				m_objFishInfoBG_Large.SetActive(false);

				// 위치 보정
				Vector3 cashInfoLocalPos = m_objCashInfo.transform.localPosition;
				// With the cash panel shown, it is placed at y = -12 and the action buttons at y =
				// 12.
				cashInfoLocalPos.y = -12f;
				m_objCashInfo.transform.localPosition = cashInfoLocalPos;

				Vector3 vPos = m_tmFishInfoButtons.localPosition;
				vPos.y = 12f;
				m_tmFishInfoButtons.localPosition = vPos;
			}
			else
			{
				m_objCashInfo.SetActive(false);
				m_objGoldInfo.SetActive(true);

				m_objFishInfoBG_Small.SetActive(true);
				m_objFishInfoBG_Large.SetActive(false);

				// 위치 보정
				Vector3 vPos = m_tmFishInfoButtons.localPosition;
				vPos.y = 12f;
				m_tmFishInfoButtons.localPosition = vPos;
			}
		}
		
		UpdateCurrGoldPos();
	}
	
	/// <summary>
	/// Empty slots have no action beyond an optional log.
	/// </summary>
	private void OnEmptySlot(AquaFishInfo selectAddSlot)
	{
		if (D.L)
		{
			Debug.Log("OnEmptySlot");
		}
	}

	/// <summary>
	/// Returns the 1-based group number of strAquaId among runs of equal base ids in
	/// GameData.ListAquarium, or 0 if none matches. Example: base ids A, A, B, B, C give 1 for A, 2
	/// for B and 3 for C.
	/// </summary>
	private int GetAquaImgIdx(string strAquaId)
	{
		int idx = 1;
		string prevStrId = null;

		foreach (AquariumData item in GameData.ListAquarium)
		{
			if (item.m_strBaseID.CompareTo(strAquaId) == 0)
			{
				return idx;
			}

			if (prevStrId == null)
			{
				idx++;
			}
			else if (prevStrId.CompareTo(item.m_strBaseID) != 0)
			{
				idx++;
			}

			prevStrId = item.m_strBaseID;
		}

		return 0;
	}
	
	/// <summary>
	/// Opens the slot-purchase popup for the current aquarium. Both purchase requests are built
	/// beforehand, so DelegateBuySlotCommand only checks funds and sends one of them.
	/// </summary>
	private void OnAddSlot(AquaFishInfo fishInfo)
	{
		if (D.L)
		{
			Debug.Log("OnAddSlot");
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		int currMaxSize = 10;
		AquariumData currAquaData = null;
		FishingAquarium currAquaInstance = null;

		// 현재 유저 db에 설정된 어항을 예상하고 설정.
		foreach (FishingAquarium item in UserInfo.Data.m_listAquarium)
		{
			if (string.Compare(item.m_strAquariumID, m_strCurrAquaId, true) == 0)
			{
				currAquaInstance = item;
				break;
			}
		}

		currAquaData = GameData.GetAquarium(m_strCurrAquaId);
		// Current capacity is the base size plus 2 per upgrade after the first. Example: base 10
		// at upgrade 3 gives 14. The starting value of 10 above is always overwritten here.
		currMaxSize = currAquaData.m_iMaxSize + ((currAquaInstance.m_nAquariumUpgrade - 1) * 2);

		// 유저 data에 설정된 코스트를 알아낼 때 사용한다.
		AquariumData upgradeData = GameData.GetAquaUpgradeData(m_strCurrAquaId, currMaxSize);

		MakeBuySlotReqPacket(upgradeData);

		// Slots gained are the next size minus the current size. Example: going from 12 to 14 adds
		// 2.
		int iCurrBuySlotCnt = upgradeData.m_iMaxSize - currMaxSize;
		int iAquaMaxSlotCnt = upgradeData.m_iMaxSize;

		string strAquaOpend = Localization.Get("#PauseV2Aquarium");
		// The count part of the label is preceded by an inline white colour tag.
		string strAquaCount = string.Format("{0} [#FFFFFF]({1}/{2})", strAquaOpend, currAquaInstance.m_listAquaFish.Count, currMaxSize);

		PopupAquaCamera popup = PopupAquaCamera.Instantiate();
		popup.Init(upgradeData);
		popup.m_delegateHide = delegate (PopupAquaCamera a) {
			
		};
		popup.m_delegateCommand2 = DelegateBuySlotCommand;

		popup.m_iAquaImgNum = GetAquaImgIdx(m_strCurrAquaId);
		popup.m_textAquaName1.LocalizedText = Localization.Get(m_strCurrAquaId);
		popup.m_textAquaName2.LocalizedText = strAquaCount;

		popup.m_textPopupTitle.LocalizedText = "#AddAquaSlot";

		// 가격
		popup.m_textAquaGold.Text = string.Format("{0:n0}", upgradeData.m_iGoldPrice);
		popup.m_textAquaCash.Text = string.Format("{0:n0}", upgradeData.m_iCashPrice);

		popup.m_textBuySlotDesc1.LocalizedText = Localization.Get("#BuyAquaSlot", iCurrBuySlotCnt);
		popup.m_textBuySlotDesc2.LocalizedText = Localization.Get("#BuyAquaSlotDESC", iAquaMaxSlotCnt);

		// Resize		
		if (Localization.GetFontLengthRatio(popup.m_textBuySlotDesc2) < 0.7f)
		{
			// The description is rewritten to fit one line only when its font length ratio is
			// below 0.7.
			Localization.ResizeToSinglelineText(popup.m_textBuySlotDesc2, popup.m_textBuySlotDesc2.Text);
		}

		popup.Show(PopupAquaUIType.BuySlot);
	}

	/// <summary>
	/// Handler for the buy-aquarium button. It follows the same animation check and delays as
	/// OnTopbarBack before opening the aquarium list.
	/// </summary>
	private void OnGoAquaShop(AquaFishInfo selectBuyAqua)
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)
		{
			Debug.Log("OnGoAquaShop()");
		}

		if (iQuariumFishInfoCamera.Instance.IsEndAnimation() == false)
		{
			return;
		}

		if (iQuariumFishInfoCamera.Instance.IsShowFishInfo() == true)
		{
			StartCoroutine(ShowAquariumList(1.5f));
		}
		else
		{
			StartCoroutine(ShowAquariumList(0.1f));
		}
	}

	/// <summary>
	/// Closes the fish list, and with it the info panel, before waiting, so the aquarium list opens
	/// over a closed list.
	/// </summary>
	private IEnumerator ShowAquariumList(float fDelay)
	{
		OnCloseFishList();

		yield return new WaitForSeconds(fDelay);

		PopupAquaListCamera.Show();
	}

	/// <summary>
	/// Opens the destination picker for the selected fish. The server request is sent only after
	/// the local checks in the callback pass.
	/// </summary>
	private void OnMoveFish()
	{
		if (D.L)
		{
			Debug.Log("OnMoveFish");
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		m_movePopup = PopupAquaMoveListCamera.Instantiate();
		m_movePopup.m_delMoveFish = 
		delegate (PopupAquaMoveListItem p) {

			// 이동하려는 아쿠아가 현재 아쿠아일 경우
			if (string.Compare(m_strCurrAquaId, p.m_data.m_strAquariumID, true) == 0)
			{
				ShowDefaultPopup("#AquaCurrentMsg");				
				return;
			}

			// 선택한 아쿠아의 최대 수용가능량을 체크
			AquariumData selectAquaData = GameData.GetAquarium(p.m_data.m_strAquariumID);
			// Same capacity rule as OnAddSlot. Example: base 10 at upgrade 2 holds 12, so a target
			// that already has 12 fish is refused.
			int realMaxSize = selectAquaData.m_iMaxSize + ((p.m_data.m_nAquariumUpgrade - 1) * 2);

			// 이동하려는 아쿠아의 국고량 체크
			int currFishCnt = p.m_data.m_listAquaFish.Count;
			if (currFishCnt >= realMaxSize)
			{
				ShowDefaultPopup("#AquaFullSlotMsg");
				return;
			}

			// 팝업 미출력, 네트워크 이동

			FishingAquarium aquaData = p.m_data;
			// The UID comes from m_listCurrFish at the selected item's index, which relies on the
			// index alignment that RemoveFishInfoList keeps.
			FishingAquaFish currFishData = m_listCurrFish[m_selectedFish.m_iIndex];
			FishingReqMoveAquaFish moveReq = new FishingReqMoveAquaFish();
			moveReq.m_nAquaFishUID = currFishData.m_nAquaFishUID;
			moveReq.m_strAquaID = aquaData.m_strAquariumID;
			PhpManager.Instance.SendRequest(moveReq, Delegate_ResMoveFish);
		};

		m_movePopup.m_delClose = 
		delegate () {
			m_movePopup.Hide();																																 
		};

		m_movePopup.Show();
	}

	/// <summary>
	/// Sell-max total as {gold, cash}, from grown fish only. Each fish adds its cash value if it
	/// has one, otherwise its current gold. Example: grown fish worth 5 cash and 200 gold give
	/// {200, 5}.
	/// </summary>
	private int[] GetMyMaxFishTotalPrice()
	{
		int[] arrPrice = new int[2];		// 0: Gold   1: Cash

		foreach (AquaFishInfo item in m_listItemMyFish)
		{
			if (item.m_bGrowthComplete)
			{
				// Cash
				if (item.m_iCash > 0)
				{
					arrPrice[1] += item.m_iCash;
				}
				// Gold
				else
				{
					arrPrice[0] += item.m_iCurrGold;
				}
			}
		}

		return arrPrice;
	}

	/// <summary>
	/// Sell-all total. Grown fish count as in GetMyMaxFishTotalPrice, and growing fish add their
	/// current gold. Adding a growing fish worth 50 gold to the example above gives {250, 5}.
	/// </summary>
	private int[] GetMyFishTotalPrice()
	{
		int[] arrPrice = new int[2];		// 0: Gold   1: Cash

		foreach (AquaFishInfo item in m_listItemMyFish)
		{
			if (item.m_bGrowthComplete)
			{
				// Cash
				if (item.m_iCash > 0)
				{
					arrPrice[1] += item.m_iCash;
				}
				// Gold
				else
				{
					arrPrice[0] += item.m_iCurrGold;
				}
			}
			// Warn: 성장이 완료되지 않은 경우도 포함하여 가격 산정
			else
			{
				arrPrice[0] += item.m_iCurrGold;
			}
		}

		return arrPrice;
	}

	/// <summary>
	/// Confirmation for selling every fish. The count comes from m_listCurrFish, which excludes
	/// unknown fish ids.
	/// </summary>
	private void OnSellFishAll()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupSellCamera popup = PopupSellCamera.Instantiate();
		popup.m_delegateHide = delegate () {
		};
		popup.m_delegateYes = DelegateSellFishAllCommand;

		int fishCnt = m_listCurrFish.Count;
		string sellTitle = Localization.Get("#AquaSellFishAll");
		string aquaName = Localization.Get(m_strCurrAquaId);
		string sellDesc = Localization.Get("#AquaSellFishAllDESC", aquaName, fishCnt + "");

		popup.m_textPopupTitle.LocalizedText = sellTitle;
		popup.m_textDesc.LocalizedText = sellDesc;
		popup.m_textBtnName.LocalizedText = "#AquaSell";
		int[] arrPrice = GetMyFishTotalPrice();
		int gold = arrPrice[0];
		int cash = arrPrice[1];
		popup.Init(gold, cash);
		popup.Show();
	}

	private void OnSellMaxFishAll()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupSellCamera popup = PopupSellCamera.Instantiate();
		popup.m_delegateHide = delegate () {
		};
		popup.m_delegateYes = DelegateSellMaxFishAllCommand;

		int fishCnt = GetMaxFishCount();
		string sellTitle = Localization.Get("#AquaSellMaxFishAllTitle");
		string aquaName = Localization.Get(m_strCurrAquaId);
		string sellDesc = Localization.Get("#AquaSellFishAllDESC", aquaName, fishCnt + "");

		popup.m_textPopupTitle.LocalizedText = sellTitle;
		popup.m_textDesc.LocalizedText = sellDesc;
		popup.m_textBtnName.LocalizedText = "#AquaSell";
		int[] arrPrice = GetMyMaxFishTotalPrice();
		int gold = arrPrice[0];
		int cash = arrPrice[1];
		popup.Init(gold, cash);
		popup.Show();
	}

	/// <summary>
	/// Confirmation for selling the selected fish, available only while its details are shown. Only
	/// one currency is shown: cash is dropped for growing fish, and gold is dropped when cash
	/// remains. A growing fish with 80 gold and 3 cash shows 80 gold.
	/// </summary>
	private void OnSellFish()
	{
		if (iQuariumFishInfoCamera.Instance.IsShowFishInfo() == false)
		{
			return;
		}

		if (D.L)
		{
			Debug.Log("OnSellFish()");
		}

		string fishId = Localization.Get(m_selectedFish.m_strFishId);

		PopupSellCamera popup = PopupSellCamera.Instantiate();
		popup.m_delegateHide = delegate () {
		};
		popup.m_delegateYes = DelegateSellFishCommand;

		popup.m_textPopupTitle.LocalizedText = "#AquaSellFish";
		popup.m_textDesc.LocalizedText = Localization.Get("#AquaSellFishDESC", fishId);
		popup.m_textBtnName.LocalizedText = "#AquaSell";
		int gold = m_selectedFish.m_iCurrGold;
		int cash = m_selectedFish.m_iCash;
		if (m_selectedFish.m_bGrowthComplete == false)
			cash = 0;
		if (cash > 0)
			gold = 0;
		popup.Init(gold, cash);
		popup.Show();
	}

	/// <summary>
	/// Touches on the full-screen blocking button are passed to iQuariumProc.
	/// </summary>
	private void OnBlockInput()
	{
		if (D.L)
		{
			Debug.Log("OnBlockInput");
		}

		m_iQuariumProc.UpdateTouchEvent();
	}

	private void OnOpenAquaList()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupAquaListCamera.Show();
	}
	
	/// <summary>
	/// Entering full-screen hides the top bar and the bottom panel and disables the button. Update
	/// restores all three on the next touch. The else branch re-enables the button if the flag is
	/// still set.
	/// </summary>
	private void OnFullScreen()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)
		{
			Debug.Log("OnFullScreen()");
		}

		if (m_bFullScreen == false)
		{
			HideCommonTopbar();
			m_bottomPanel.Dismiss();
			m_btnFull.controlIsEnabled = false;
		}
		else
		{
			m_btnFull.controlIsEnabled = true;
		}

		m_bFullScreen = !m_bFullScreen;
	}

	/// <summary>
	/// A single list toggle that acts according to whichever of the open and close buttons is
	/// currently active.
	/// </summary>
	private void OnFishListBtn()
	{
		if (m_btnOpenList.gameObject.activeSelf)
		{
			OnOpenFishList();
		}
		else if (m_btnCloseList.gameObject.activeSelf)
		{
			OnCloseFishList();
		}
	}

	private void OnOpenFishList()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		// The scroll target is the item count at the moment of the call. Both the panel and the
		// scroll run one frame later, in OpenFishListAfter.
		StartCoroutine(OpenFishListAfter(m_sclFishList.Count));

		m_btnOpenList.gameObject.SetActive(false);
		m_btnCloseList.gameObject.SetActive(true);

		// The full-screen button is hidden and disabled while the list is open. OnCloseFishList
		// brings it back.
		m_fullBtnPanel.Dismiss();
		m_btnFull.controlIsEnabled = false;

		if (AquaInfo.m_bSocialMode)
		{
			return;
		}

		// Sell-all controls appear only in the player's own aquarium and only if it holds fish.
		// Sell-max is enabled only when at least one fish is grown.
		if (m_listCurrFish.Count > 0)
		{
			// 전체 판매 버튼 Enable
			UnityUtil.SetLayerRecursively(m_sellFishAllPanel, 8);

			if (CheckExistMaxFish())
			{
				UnityUtil.SetLayerRecursively(m_btnSellMaxFishAll, 8);
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_btnSellMaxFishAll, 14);
			}

			m_sellFishAllPanel.BringIn();
		}
	}

	private IEnumerator OpenFishListAfter(int iSclIdx)
	{
		yield return null;

		m_fishListPanel.BringIn();
		m_sclFishList.ScrollToItem(iSclIdx, 0.1f);
	}

	/// <summary>
	/// Closes the list and the fish details, restoring the controls of the list-closed state. It
	/// does nothing while the info camera is animating, apart from the first button sound.
	/// </summary>
	private void OnCloseFishList()
	{
		if (D.L)
		{
			Debug.Log("OnCloseFishList");
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if (iQuariumFishInfoCamera.Instance.IsEndAnimation() == false)
		{
			return;
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if (m_selectedFish != null)
		{
			m_selectedFish.SetActive(true);
		}

		// 내부 알아서 판단하도록
		iQuariumFishInfoCamera.Instance.HideFishInfo();

		// The list panel is dismissed one frame later, in CloseFishListAfter. The buttons switch
		// immediately.
		StartCoroutine(CloseFishListAfter());

		m_btnOpenList.gameObject.SetActive(true);
		m_btnCloseList.gameObject.SetActive(false);

		m_btnMoveFish.controlIsEnabled = false;
		UnityUtil.SetLayerRecursively(m_sellFishAllPanel, 14);

		m_fullBtnPanel.BringIn();
		m_btnFull.controlIsEnabled = true;

		m_stampPanel.Dismiss();
	}

	private IEnumerator CloseFishListAfter()
	{
		yield return null;

		m_fishListPanel.Dismiss();
	}

	/// <summary>
	/// Builds the two slot-purchase requests for the target size in data. The cash request carries
	/// a gold price of 0, and the gold request carries a cash price of 0.
	/// </summary>
	private void MakeBuySlotReqPacket(AquariumData data)
	{
		m_slotReqCash = new FishingReqBuyCashItem();
		m_slotReqCash.m_strAquaID = data.m_strBaseID;
		m_slotReqCash.m_iAquaSize = data.m_iMaxSize;
		m_slotReqCash.m_iAquaUpgrade = GameData.GetAquaUpgradeNum(data);
		m_slotReqCash.m_iCashPrice = data.m_iCashPrice;
		m_slotReqCash.m_iGoldPrice = 0;
		m_slotReqCash.m_strAction = "BUY_AQUASLOT";

		m_slotReqGold = new FishingReqBuyCashItem();
		m_slotReqGold.m_strAquaID = data.m_strBaseID;
		m_slotReqGold.m_iAquaSize = data.m_iMaxSize;
		m_slotReqGold.m_iAquaUpgrade = GameData.GetAquaUpgradeNum(data);
		m_slotReqGold.m_iCashPrice = 0;
		m_slotReqGold.m_iGoldPrice = data.m_iGoldPrice;
		m_slotReqGold.m_strAction = "BUY_AQUASLOT";
	}

	/// <summary>
	/// Popup result: neither flag set means cancel. Gold wins when both are set. With too little of
	/// the chosen currency, the popup stays open and a shortage notice appears.
	/// </summary>
	private void DelegateBuySlotCommand(PopupAquaCamera popup, bool gold, bool cash)
	{
		// 취소
		if (gold == false && cash == false)
		{
			popup.Hide();
			return;
		}
		if (gold)
		{
			// 재화 확인
			if (UserInfo.Data.m_iGold < m_slotReqGold.m_iGoldPrice)
			{
				ShowNotEnoughMoney(false);
				return;
			}
			// 기능 진행
			PhpManager.Instance.SendRequest(m_slotReqGold, Delegate_ResBuyItem);
		}
		else if (cash)
		{
			// 재화 확인
			if (UserInfo.Data.m_iCash < m_slotReqCash.m_iCashPrice)
			{
				ShowNotEnoughMoney(true);
				return;
			}
			// 기능 진행
			PhpManager.Instance.SendRequest(m_slotReqCash, Delegate_ResBuyItem);
		}

		popup.Hide();
	}

	/// <summary>
	/// Result of a slot purchase. On success it adds two empty slots and swaps the add-slot button
	/// for a buy-aquarium button once no upgrade remains.
	/// </summary>
	public void Delegate_ResBuyItem(FishingResBuyCashItem res)
	{
		if (res.IsReturnFail)
		{
			ShowDefaultPopup("#AquaAddSlotFail");
			return;
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
		UpdateLocalization();

		// Each insert goes before the last item, so both land ahead of the add-slot button. Each
		// insert increases the count, which places the second after the first.
		InsertEmptyFishButton(m_sclFishList.Count - 1);				// 확장 버튼전에 빈 슬롯 추가 (어항 2칸)
		InsertEmptyFishButton(m_sclFishList.Count - 1);				// 확장 버튼전에 빈 슬롯 추가

		// 맥스 갯수인 경우 - (어항 확장 버튼 표시를 지워줌:)
		int maxSize = GameData.GetAquaMaxSize(m_currAquarium);
		// The capacity is read again here, and the add-slot button is removed if no further
		// upgrade exists for it.
		if (GameData.GetAquaUpgradeData(m_strCurrAquaId, maxSize) == null)
		{
			RemoveAddSlotButton();
		}

		// 마지막 슬롯인 경우 - (어항 추가 버튼 표시:)
		if (GameData.GetAquaUpgradeData(m_strCurrAquaId, maxSize) == null)
		{
			// 보유할 어항이 7개 미만인 경우
			if (UserInfo.Data.m_listAquarium.Count < 7)
			{
				AppendBuyAquaButton(); 
			}
		}

		// Quest progress for adding slots is counted only after the in-game tutorial has finished.
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			UserInfo.UpdateQuestFishTankAddSlot(res.m_strAquaID);
			UserInfo.CheckQuestCompleteAndShow();
		}

		UserInfo.Save();
	}

	/// <summary>
	/// Hides the confirmation first, then sends the sell request for the selected fish. The list
	/// and view are updated only after the server reports success.
	/// </summary>
	private void DelegateSellFishCommand(PopupSellCamera popup)
	{
		popup.Hide();

		int selectFishIndex = m_selectedFish.m_iIndex;

		FishingReqSellAquaFish sellFishReq = new FishingReqSellAquaFish();
		sellFishReq.m_nAquaFishUID = m_listCurrFish[selectFishIndex].m_nAquaFishUID;
		PhpManager.Instance.SendRequest(sellFishReq,
		(FishingResSellAquaFish res) => {
			if (res.IsReturnFail)
			{
				ShowDefaultPopup("#AquaSellFishFail");					
				return;
			}

			UserInfo.SaveNow();

			// 보이지 않게
			m_stampPanel.Dismiss();

			// A count of 1 makes ReleaseFishAfterEffect remove this single fish from the list and
			// hide its details.
			StartCoroutine(ReleaseFishAfterEffect(1));
		});
	}

	/// <summary>
	/// Sells only the grown fish. The popup stays open on failure and is hidden only after the list
	/// has been rebuilt.
	/// </summary>
	private void DelegateSellMaxFishAllCommand(PopupSellCamera popup)
	{
		FishingReqSellAquaFish sellFishReq = new FishingReqSellAquaFish();
		sellFishReq.m_strAquaID = m_strCurrAquaId;
		sellFishReq.m_bSellMaxFishOnly = true;
		PhpManager.Instance.SendRequest(sellFishReq,
		(FishingResSellAquaFish res) => {
			if (res.IsReturnFail)
			{
				ShowDefaultPopup("#AquaSellFishFail");					
				return;
			}

			UserInfo.SaveNow();
			PalyBigBubble(0.2f);
			RemoveAllMaxFishList(res.m_listSellAquaFish);
			StartCoroutine(ReleaseFishAfterEffect(3));
			
			popup.Hide();
		});
	}

	/// <summary>
	/// Sells every fish in the aquarium. As with sell-max, the popup closes only on success.
	/// </summary>
	private void DelegateSellFishAllCommand(PopupSellCamera popup)
	{
		// 전체 팔기 Api 호출
		FishingReqSellAquaFish sellFishReq = new FishingReqSellAquaFish();
		sellFishReq.m_strAquaID = m_strCurrAquaId;
		PhpManager.Instance.SendRequest(sellFishReq,
		(FishingResSellAquaFish res) => {
			if (res.IsReturnFail)
			{
				ShowDefaultPopup("#AquaSellFishFail");					
				return;
			}

			UserInfo.SaveNow();
				
			PalyBigBubble(0.2f);

			RemoveAllFishInfoList();
			StartCoroutine(ReleaseFishAfterEffect(3));

			popup.Hide();
		});
	}

	/// <summary>
	/// Set by the sell and move effects for their whole duration. OnSelectFish ignores taps while
	/// it is set.
	/// </summary>
	private bool m_bSelectFishLock;

	/// <summary>
	/// Holds the selection lock through a sale's effects. Only a count of 1 removes the selected
	/// fish here, 0.4 s after a one-frame wait. Any other count plays the sound and releases the
	/// lock 0.5 s later.
	/// </summary>
	private IEnumerator ReleaseFishAfterEffect(int count)
	{
		m_bSelectFishLock = true;

		yield return null;

		if (count == 1)
		{
			yield return new WaitForSeconds(0.4f);
			
			PalyBigBubble(0.2f);

			// 출력 사라짐 - 연출 수행 했다는 가정
			RemoveFishInfoList(m_selectedFish);
			iQuariumFishInfoCamera.Instance.HideFishInfo();
			m_FishInfoPanel.Dismiss();
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
		yield return new WaitForSeconds(0.5f);
		m_bSelectFishLock = false;
	}

	/// <summary>
	/// On success, hides the destination picker and runs the removal effect. On failure, the picker
	/// stays open behind an error message.
	/// </summary>
	private void Delegate_ResMoveFish(FishingResMoveAquaFish res)
	{
		if (res.IsReturnFail)
		{
			if (D.L)
			{
				Debug.LogWarning("Delegate_ResMoveFish error");
			}
			ShowDefaultPopup("#MoveFishFail");
			return;
		}

		m_movePopup.Hide();

		StartCoroutine(MoveFishAfter(true));
		UserInfo.Save();
	}

	/// <summary>
	/// Under the selection lock, hides the stamps, waits 0.2 s, then removes the moved fish from
	/// the list and hides its details. The bubble and move sound follow, and the lock is released
	/// 0.5 s later.
	/// </summary>
	private IEnumerator MoveFishAfter(bool bMove)
	{
		m_bSelectFishLock = true;

		yield return new WaitForSeconds(0.3f);

		if (bMove)
		{
			// 보이지 않게
			m_stampPanel.Dismiss();

			yield return new WaitForSeconds(0.2f);

			// 출력 사라짐 - 연출 수행 했다는 가정
			RemoveFishInfoList(m_selectedFish);
			iQuariumFishInfoCamera.Instance.HideFishInfo();

			PalyBigBubble();

			// 이동 연출 재생
			m_iQuariumProc.m_SoundObject.PlayEffectSound(AQUA_EFFECT_SOUND.MoveFish);
		}
		yield return new WaitForSeconds(0.5f);

		m_bSelectFishLock = false;
	}

	private void PalyBigBubble()
	{
		PalyBigBubble(0);
	}

	/// <summary>
	/// Plays the bubble particle found in Init after fDelay seconds. A delay of 0 still waits for
	/// WaitForSeconds to return before playing.
	/// </summary>
	private void PalyBigBubble(float fDelay)
	{
		StartCoroutine(PlayBigBubbleAfter(fDelay));
	}

	private IEnumerator PlayBigBubbleAfter(float fDelay)
	{
		yield return new WaitForSeconds(fDelay);

		m_particleBigBubble.GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// Shortage notice. For cash it offers the cash shop. For gold it offers the gold shop when
	/// EnableGoldShop is true, otherwise it shows a simple message.
	/// </summary>
	private void ShowNotEnoughMoney(bool isCash)
	{
		if (isCash)
		{
			PopupCamera popup = PopupCamera.Instantiate();
			popup.m_delegateHide = delegate (PopupCamera a) {

			};
			Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughCash");
			Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreCash");
			popup.m_delegateCommand = delegate (PopupCamera p, bool yes) {
				popup.Hide();

				if (yes)
				{
					PopupCashV2Camera popup2 = PopupCashV2Camera.InstantiateCashShop();
					popup2.m_delegateClose = delegate () {

					};
					popup2.Show();
				}
			};
			popup.Show();

		}
		else
		{
			if (PopupCashV2Camera.EnableGoldShop)
			{
				PopupCamera popup = PopupCamera.Instantiate();
				popup.m_delegateHide = delegate (PopupCamera a) {

				};
				Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughGold");
				Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreGold");
				popup.m_delegateCommand = delegate (PopupCamera p, bool yes) {
					popup.Hide();

					if (yes)
					{
						PopupCashV2Camera popup2 = PopupCashV2Camera.InstantiateGoldShop();
						popup2.m_delegateClose = delegate () {

						};
						popup2.Show();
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

	/// <summary>
	/// One-button message popup. Its button hides it, and its hide callback does nothing.
	/// </summary>
	private void ShowDefaultPopup(string msg)
	{
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = delegate (PopupCamera a) {

		};

		popup.m_delegateCommand = delegate (PopupCamera p, bool yes) {
			p.Hide();
		};

		popup.m_textContents.LocalizedText = msg;
		popup.m_buttonYes.LocalizedText = "#QuestDone_OK";
		popup.Show();
	}
}
