/*
 * Runs a three-tab friend popup (invite, add, received requests) inside a Unity scene. Show pushes
 * it onto PopupCameraManager, waits a frame, fades in and opens the Invite tab. ChangeUIState and
 * the tab handlers route through ChangeScrollUI, which toggles the tab panels and rebuilds that
 * tab's scroll list. Each list keeps a "real" list of every row component and a "show" list of
 * rows inside the visible band. The band is recomputed by the list's move delegate, and Update
 * requests images for shown rows once scrolling stops. Hide dismisses the panel, waits half a
 * second of real time, then destroys the object and pops it from the manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
	
/// <summary>
/// Implements IPopupCamera through GetCamera and OnEscape; Escape goes through the same path as the
/// close buttons.
/// </summary>
public class PopupFriendV3InviteCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateBack();

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened popup.
	/// </summary>
	public static PopupFriendV3InviteCamera Instance;
	public Camera				m_cam;
	public SpriteRoot			m_imgBlack;
	public UIPanel				m_panel;

	/// <summary>
	/// Current tab, written only by ChangeScrollUI; Update drains the invite or received "show"
	/// list only when this matches that tab.
	/// </summary>
	private FriendUIState m_eUIState = FriendUIState.Invite;
	public  PopupFriendV2InviteItem	m_itemMore;
	public  PopupFriendV2InviteItem m_itemInvite;
	public	PopupFriendV2AddItem	m_itemAdd;
	public	PopupFriendV2ReceivedItem	m_itemReceived;
	public	UIScrollList m_listReceived;
	public	UIScrollList m_listAdd;
	public	UIScrollList m_listInvite;
	public	UIScrollList m_listResSearch;
	public	GameObject m_objInviteUIParent;
	public	UIScrollList m_sclInviteUIDesc;
	public	SpriteText m_textInviteUIDesc;
	public	UITextField m_textFieldForInvite;
	public 	UITextField m_textFieldForAdd;
	public	GameObject m_objBtnInvitationAll;
	private	UIButton m_btnInvitationAll;
	public	UIButton m_btnSelectAll;
	public	UIButton m_btnRequestAdd;
	public	UIButton m_btnBack;

	public	GameObject	m_objBtnInvite;
	public	GameObject	m_objBtnAdd;
	public	GameObject	m_objBtnReceive;
	public	GameObject	m_objInviteOn;
	public	GameObject	m_objAddOn;
	public	GameObject	m_objReceiveOn;
	public	GameObject	m_objSearchBar;
	public	GameObject	m_objCheck;
	public	GameObject m_objInviteUI;
	public	GameObject m_objAddUI;
	public	GameObject	m_objReceivedUI;
	public 	GameObject  m_objTailForInvite;
	public	GameObject	m_objTailForOther;
	public	UIButton m_btnSMS;
	public	UIButton m_btnEMail;
	public	UIButton m_btnClose1;
	public	UIButton m_btnClose2;
	public	UIButton m_btnFacebook;
	public	Transform m_tmRewardPos1;
	public	Transform m_tmRewardPos2;
	public	Transform m_tmRewardPos3;

	public	SpriteText	m_textInvite;
	public	SpriteText	m_textAdd;
	public	SpriteText	m_textReceive;
	public	SpriteText	m_textSelectAll;
	public	SpriteText	m_textBtnInvite;
	public	SpriteText	m_textProgressTitle;
	public	SpriteText	m_textProgressCount;
	public	SpriteText	m_textCondition1;
	public	SpriteText	m_textCondition2;
	public	SpriteText	m_textCondition3;
	public	SpriteText	m_textRewardCnt1;
	public	SpriteText	m_textRewardCnt2;
	public	SpriteText	m_textRewardCnt3;
	public	SpriteText	m_textMaxRewardName;
	public	SpriteText	m_textInviteDesc;
	public	SpriteText	m_textRemainResetTime;
	public	SpriteText	m_textTextFieldBtnAdd;
	private	GameObject[] m_arrBtnOff;
	private	GameObject[] m_arrBtnOn;
	private	SpriteText[] m_arrBtnName;
	
	public	Transform	m_tmBlueBar;
	public	Transform	m_tmItemGlow;

	public	SpriteRoot	m_imgInviteProgressBar;
	public	UIPanel		m_stampPanel1;
	public	UIPanel		m_stampPanel2;
	public	UIPanel		m_stampPanel3;

	/// <summary>
	/// Toggled by OnSelectAll; SetCheckUI reads this field, not its argument, to decide whether the
	/// invite-all button is visible.
	/// </summary>
	private	bool		m_bSelect = false;
	/// <summary>
	/// Number of checked invite rows, kept between 0 and 50 by DelegateSelectInvitationItem and
	/// recounted from scratch by ResetItemUI.
	/// </summary>
	private	int 		m_iSelectItemCnt = 0;

	/// <summary>
	/// Local position each list's slider is moved to in Start.
	/// </summary>
	private Vector3 m_vShowSliderPos = new Vector3(53.05627f, 0f, -0.1f);
	
	/// <summary>
	/// Source entries for the invite tab, Facebook entries first and hub friends after; row k of
	/// m_realInviteItems shows entry k, plus an optional trailing "more" row.
	/// </summary>
	private	List<FishingInvitationData> m_listInvitationData = new List<FishingInvitationData>();
	/// <summary>
	/// Rows of the search-result list, scanned by DelegateSearchInviteListMove and by
	/// OnInviteFriendAll when the invite text field is not empty.
	/// </summary>
	private List<PopupFriendV2InviteItem> m_resSearchInviteItems = new List<PopupFriendV2InviteItem>();
	private List<PopupFriendV2InviteItem> m_showSearchInviteItems = new List<PopupFriendV2InviteItem>();
	/// <summary>
	/// Every invite row currently created, in list order; the "show" list beside it is rebuilt on
	/// each move and emptied by Update after image requests.
	/// </summary>
	private List<PopupFriendV2InviteItem> m_realInviteItems = new List<PopupFriendV2InviteItem>();
	private List<PopupFriendV2InviteItem> m_showInviteItems = new List<PopupFriendV2InviteItem>();
	/// <summary>
	/// Add-tab rows; each row's stored index must equal its position, which RemoveFriendInAddList
	/// maintains.
	/// </summary>
	private List<PopupFriendV2AddItem> m_realAddItems = new List<PopupFriendV2AddItem>();
	private List<PopupFriendV2AddItem> m_showAddItems = new List<PopupFriendV2AddItem>();
	/// <summary>
	/// Received-tab rows, with the same index-equals-position rule kept by
	/// RemoveFriendInReceivedList.
	/// </summary>
	private List<PopupFriendV2ReceivedItem> m_realReceivedItems = new List<PopupFriendV2ReceivedItem>();
	private List<PopupFriendV2ReceivedItem> m_showReceivedItems = new List<PopupFriendV2ReceivedItem>();

	private int m_iInviteRewardCondition1;
	private int m_iInviteRewardCondition2;
	private int m_iInviteRewardCondition3;
	/// <summary>
	/// Make each stamp's BringIn animation play once per popup instance, although
	/// UpdateInvitationCount runs again after every invitation.
	/// </summary>
	private	bool m_isInvitationReward1 = false;
	private bool m_isInvitationReward2 = false;
	private bool m_isInvitationReward3 = false;
	/// <summary>
	/// True while the reward period end date is in the future; Update then rebuilds the
	/// remaining-time text every frame.
	/// </summary>
	private bool m_bShowResetTime = false;
	
	/// <summary>
	/// Captured from UserInfo when the component is constructed and inserted into the SMS and
	/// e-mail invitation text.
	/// </summary>
	private string m_strHubId = UserInfo.HubID;
	public	DelegateBack m_delBack;
	public delegate void DelegateAddFriendAfter();
	public DelegateAddFriendAfter m_delAcceptFriendAfter;
	public	delegate void DelegateChangeState(FriendUIState eState);
	/// <summary>
	/// Filled in Init with ChangeScrollUI for each of the three states, indexed by the state cast
	/// to int.
	/// </summary>
	private DelegateChangeState[] m_delChangeState;

	/// <summary>
	/// Badge on the Receive tab button, created on demand and destroyed by UpdateNewMark.
	/// </summary>
	private	GameObject m_objNewReqMark;
	/// <summary>
	/// 0.2 second dimming animation created in Start, driven by Show and Hide and advanced every
	/// Update.
	/// </summary>
	private	TimeAnimation m_aniBlack;

	/// <summary>
	/// Label colour for tabs that are not active; the active tab's label is white.
	/// </summary>
	private	Color COLOR_TEXT_ON = new Color (0.15f, 0.37f, 0.58f, 1.0f);
	
	public	delegate	void DelegateHide();
	public	DelegateHide	m_delegateHide;

	/// <summary>
	/// Rows included in the last batch invite, split by channel, so each request's success callback
	/// marks exactly those rows complete; reused and cleared by OnInviteFriendAll.
	/// </summary>
	private List<PopupFriendV2InviteItem> m_listFBInvitation;
	private List<PopupFriendV2InviteItem> m_listHubInvitation;

	public Camera GetCamera()
	{
		return m_cam;
	}

	public void OnEscape()
	{
		if (D.L)		Debug.Log("OnEscape");
		
		OnClose();
	}


	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		UnityUtil.CheckRenderCamera(this, m_cam);
	
		if( D.L )	Debug.LogWarning("UserInfo.ListFriendReceive.Count : " + UserInfo.ListFriendReceive.Count);
		
		// Init runs before m_aniBlack exists; the animation must be created here because Update
		// and ShowAfter call into it.
		Init();
		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);

		// Points each tab button's invocation target at this component so its click method is
		// looked up here.
		m_objBtnInvite.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		m_objBtnAdd.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		m_objBtnReceive.GetComponent<UIButton>().scriptWithMethodToInvoke = this;

		
		
		// Slider length becomes the list's visible height minus 12 with its height kept; the same
		// setup is repeated for each list with its own move delegate.
		m_listInvite.slider.SetSize( m_listInvite.viewableArea.y - 12f, ((SpriteRoot)m_listInvite.slider).height );	
		m_listInvite.slider.transform.localPosition = m_vShowSliderPos;
		m_listInvite.m_delegateMove = DelegateInviteListMove;
		
		
		m_listResSearch.slider.SetSize( m_listResSearch.viewableArea.y - 12f, ((SpriteRoot)m_listResSearch.slider).height );	
		m_listResSearch.slider.transform.localPosition = m_vShowSliderPos;
		m_listResSearch.m_delegateMove = DelegateSearchInviteListMove;
		
		
		
		m_listAdd.slider.SetSize( m_listAdd.viewableArea.y - 12f, ((SpriteRoot)m_listAdd.slider).height );	
		m_listAdd.slider.transform.localPosition = m_vShowSliderPos;
		
		m_listAdd.m_delegateMove = DelegateAddListMove;
		
		
		
		m_listReceived.slider.SetSize( m_listReceived.viewableArea.y - 12f, ((SpriteRoot)m_listReceived.slider).height );
		m_listReceived.slider.transform.localPosition = m_vShowSliderPos;	
		m_listReceived.m_delegateMove = DelegateReceivedListMove;
		
		
	}

	/// <summary>
	/// Animation callback: alpha is 0.5 times the progress, so v = 0.4 gives 0.2 and a full show
	/// gives 0.5. Begin sizes the overlay to 1.1 times full size and enables it; EndHide disables
	/// it.
	/// </summary>
	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, 0.5f * v);
		if (ani == TimeAnimation.Ani.Begin)
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		}
		else
		if (ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	//리스트의 위젯이 움직였을때 각 항목들이 보여지는지 혹은 보이지 말아야 하는지를 결정하세요.
	//보여지건 보이지 말아야 되건 호출되는 콜백이니 여기서 결정들을 모두 하셔야 됩니다.
	private void DelegateInviteListMove()
	{
		// Visible band is the list's world y plus or minus half its visible height plus 10.5.
		// Example: list at y = 0 with viewableArea.y = 200 gives a band from -110.5 to 110.5, and
		// a row moving from 105 to 115 gets deactivated.
		float OFFSET_Y = 10.5f;									//영역의 offset y값. 이 값은 프리팹의 배경 이미지의 크기에 더해진 offset 값이다.
		float h_2 = m_listInvite.viewableArea.y / 2f;			//유효영역의 2분의1.
		float maxY = m_listInvite.transform.position.y + h_2 + OFFSET_Y;	//유효영역의 ymax값
		float minY = m_listInvite.transform.position.y - h_2 - OFFSET_Y;	//유효영역의 ymin값
		m_showInviteItems.Clear();
		PopupFriendV2InviteItem i = null;
		float cur;
		float old;
		bool bCur;
		bool bOld;
		// Active state is changed only when a row crosses the band edge between two calls, so rows
		// that stay inside or outside are not toggled again.
		int cnt = m_realInviteItems.Count;
		for (int idx = 0; idx < cnt; ++idx)
		{
			i = m_realInviteItems[idx];
			cur = i.m_tm.position.y;
			old = i.m_fOldY;
			// The current y becomes the old y before comparing, so the next move call measures
			// from this position.
			i.m_fOldY = cur;
			bCur = (cur > maxY || (cur < minY)) ? true : false;
			bOld = (old > maxY || (old < minY)) ? true : false;
			if (bCur != bOld)
			{
				if(bCur)
				{
					i.gameObject.SetActive(false);
					i.UpdateUI();
				}
				else
				{
					i.gameObject.SetActive(true);
					i.UpdateUI();
				}
			}
			if (!bCur)
			{
				// Unlike the other three move delegates, this one also refreshes every visible
				// row's UI on each move.
				m_showInviteItems.Add(i);	//차즘 보이는 놈들의 리스트만 추가한다.
				i.UpdateUI();
			}
		}
	}
	private void DelegateSearchInviteListMove()
	{
		float OFFSET_Y = 10.5f;									//영역의 offset y값. 이 값은 프리팹의 배경 이미지의 크기에 더해진 offset 값이다.
		float h_2 = m_listResSearch.viewableArea.y / 2f;			//유효영역의 2분의1.
		float maxY = m_listResSearch.transform.position.y + h_2 + OFFSET_Y;	//유효영역의 ymax값
		float minY = m_listResSearch.transform.position.y - h_2 - OFFSET_Y;	//유효영역의 ymin값
		m_showSearchInviteItems.Clear();
		PopupFriendV2InviteItem i = null;
		float cur;
		float old;
		bool bCur;
		bool bOld;
		int cnt = m_resSearchInviteItems.Count;
		for (int idx = 0; idx < cnt; ++idx)
		{
			i = m_resSearchInviteItems[idx];
			cur = i.m_tm.position.y;
			old = i.m_fOldY;
			i.m_fOldY = cur;
			bCur = (cur > maxY || (cur < minY)) ? true : false;
			bOld = (old > maxY || (old < minY)) ? true : false;
			if (bCur != bOld)
			{
				if(bCur)
				{
					i.gameObject.SetActive(false);
					i.UpdateUI();
				}
				else
				{
					i.gameObject.SetActive(true);
					i.UpdateUI();
				}
			}
			if (!bCur)
			{
				m_showSearchInviteItems.Add(i);	//차즘 보이는 놈들의 리스트만 추가한다.
			}
		}
	}
	private void DelegateAddListMove()
	{
		float OFFSET_Y = 10.5f;									//영역의 offset y값. 이 값은 프리팹의 배경 이미지의 크기에 더해진 offset 값이다.
		float h_2 = m_listAdd.viewableArea.y / 2f;			//유효영역의 2분의1.
		float maxY = m_listAdd.transform.position.y + h_2 + OFFSET_Y;	//유효영역의 ymax값
		float minY = m_listAdd.transform.position.y - h_2 - OFFSET_Y;	//유효영역의 ymin값
		m_showAddItems.Clear();
		PopupFriendV2AddItem i = null;
		float cur;
		float old;
		bool bCur;
		bool bOld;
		int cnt = m_realAddItems.Count;
		for (int idx = 0; idx < cnt; ++idx)
		{
			i = m_realAddItems[idx];
			cur = i.m_tm.position.y;
			old = i.m_fOldY;
			i.m_fOldY = cur;
			bCur = (cur > maxY || (cur < minY)) ? true : false;
			bOld = (old > maxY || (old < minY)) ? true : false;
			if (bCur != bOld)
			{
				if(bCur)
				{
					i.gameObject.SetActive(false);
					i.UpdateUI();
				}
				else
				{
					i.gameObject.SetActive(true);
					i.UpdateUI();
				}
			}
			if (!bCur)
			{
				m_showAddItems.Add(i);	//차즘 보이는 놈들의 리스트만 추가한다.
			}
		}
	}
	private void DelegateReceivedListMove()
	{
		float OFFSET_Y = 10.5f;									//영역의 offset y값. 이 값은 프리팹의 배경 이미지의 크기에 더해진 offset 값이다.
		float h_2 = m_listReceived.viewableArea.y / 2f;			//유효영역의 2분의1.
		float maxY = m_listReceived.transform.position.y + h_2 + OFFSET_Y;	//유효영역의 ymax값
		float minY = m_listReceived.transform.position.y - h_2 - OFFSET_Y;	//유효영역의 ymin값
		m_showReceivedItems.Clear();
		PopupFriendV2ReceivedItem i = null;
		float cur;
		float old;
		bool bCur;
		bool bOld;
		int cnt = m_realReceivedItems.Count;
		for (int idx = 0; idx < cnt; ++idx)
		{
			i = m_realReceivedItems[idx];
			
			if (i.m_tm == null) continue;
			
			cur = i.m_tm.position.y;
			old = i.m_fOldY;
			i.m_fOldY = cur;
			bCur = (cur > maxY || (cur < minY)) ? true : false;
			bOld = (old > maxY || (old < minY)) ? true : false;
			if (bCur != bOld)
			{
				if(bCur)
				{
					i.gameObject.SetActive(false);
					i.UpdateUI();
				}
				else
				{
					i.gameObject.SetActive(true);
					i.UpdateUI();
				}
			}
			if (!bCur)
			{
				m_showReceivedItems.Add(i);	//차즘 보이는 놈들의 리스트만 추가한다.
			}
		}
	}

	public void	Init()
	{
		m_listInvitationData.Clear();
		
		m_textInvite.LocalizedText	= "#InviteFriendTitle";
		m_textAdd.LocalizedText = "#AddFriend";
		m_textReceive.LocalizedText = "#ReceivedListTitle";
		m_textTextFieldBtnAdd.LocalizedText = "#Add";
		
		bool bMulti = false;
		// The result for the Receive label decides whether the other two tab labels take its
		// character size, so all three tabs match when that label wraps.
		bMulti = Localization.ResizeMultilineLocalizedText(m_textReceive, m_textReceive.Text);
		Localization.ResizeMultilineLocalizedText(m_textTextFieldBtnAdd, m_textTextFieldBtnAdd.Text);
		if (bMulti)
		{
			float nChSize = m_textReceive.characterSize;
			m_textInvite.characterSize = nChSize;
			// Re-applies the current text after the size change.
			m_textInvite.LocalizedText = m_textInvite.Text;
			m_textAdd.characterSize = nChSize;
			m_textAdd.LocalizedText = m_textAdd.Text;
		}
		
		m_delChangeState = new DelegateChangeState[3];
		m_delChangeState[(int)FriendUIState.Invite] = ChangeScrollUI;
		m_delChangeState[(int)FriendUIState.Add] = ChangeScrollUI;
		m_delChangeState[(int)FriendUIState.Receive] = ChangeScrollUI;

		m_textFieldForInvite.gameObject.SetActive(false);

		m_textFieldForAdd.AddValueChangedDelegate(DelegateAddFriendText);
		
		m_btnInvitationAll = m_objBtnInvitationAll.GetComponent<UIButton>();
		// The Select All and Back buttons get their invocation target only 0.5 seconds later, in
		// InitAfter.
		StartCoroutine(InitAfter());

		// m_bSelect is still false here, so the check mark and the invite-all button both end up
		// hidden.
		SetCheckUI(false);
		// Order matters: SetCompleteStamp hides all stamps and sets the bar to 0.5, and
		// SetDefaultText then runs UpdateInvitationCount, which sets the real bar value and
		// re-shows reached stamps.
		SetCompleteStamp();
		SetDefaultText();
		SetInvitationRewardUI();
		
		UpdateNewMark();
	}
	
	private IEnumerator InitAfter()
	{
		yield return new WaitForSeconds(0.5f);
		m_btnSelectAll.scriptWithMethodToInvoke = this;
		m_btnBack.scriptWithMethodToInvoke = this;
	}
	
	/// <summary>
	/// Highlights the Invite tab button only; unlike OnChangeInviteList it plays no sound and does
	/// not rebuild any list.
	/// </summary>
	public void	SetDefaultUI()
	{
		if (D.L)	Debug.Log("OnChangeInviteList");
		
		SetInviteBtnState(true);
		SetAddBtnState(false);
		SetReceiveBtnState(false);
	}
	
	/// <summary>
	/// Clears the source data and the list widget; m_realInviteItems is emptied later by
	/// SetInvitationListUI.
	/// </summary>
	private	void	ResetInvitationListData()
	{
		m_listInvitationData.Clear();
		m_listInvite.ClearList(true);
	}
	
	private void SetDefaultText()
	{
		m_textBtnInvite.LocalizedText = "#Invite";
		m_textProgressTitle.LocalizedText = "#InviteProgressTitle";
		m_textSelectAll.LocalizedText = "#SelectAll";
		m_textInviteDesc.LocalizedText = "#RewardPerInviteDesc";
		m_btnClose1.LocalizedText = "#ButtonOK";
		m_btnClose2.LocalizedText = "#ButtonOK";
		
		UpdateInvitationCount();
	}
	
	/// <summary>
	/// Fills the three reward tiers from FriendInvitationInfo: the count condition text, "x N"
	/// amounts and icons, with the third tier's item name shown as the top reward.
	/// </summary>
	private void SetInvitationRewardUI()
	{
		FriendInvitationInfo info = FriendInvitationInfo.Instance;
		
		m_textCondition1.LocalizedText = Localization.Get("#InvitationRewardCondition", info.Item1_InvitationCount );
		m_textCondition2.LocalizedText = Localization.Get("#InvitationRewardCondition", info.Item2_InvitationCount );
		m_textCondition3.LocalizedText = Localization.Get("#InvitationRewardCondition", info.Item3_InvitationCount );
		m_textRewardCnt1.Text = "x " + info.Item1_ItemCount;
		m_textRewardCnt2.Text = "x " + info.Item2_ItemCount;
		m_textRewardCnt3.Text = "x " + info.Item3_ItemCount;
		m_textMaxRewardName.LocalizedText = Localization.Get(info.Item3_ItemID);

		
		string	strRewardItem1 = info.Item1_ItemID;
		string	strRewardItem2 = info.Item2_ItemID;
		string	strRewardItem3 = info.Item3_ItemID;
		LoadRewardItem(strRewardItem1, m_tmRewardPos1);
		LoadRewardItem(strRewardItem2, m_tmRewardPos2);
		LoadRewardItem(strRewardItem3, m_tmRewardPos3);

		UpdateResetTime();
	}

	private void UpdateResetTime()
	{
		int iTimeIndex = 0;
		string strLastTime = string.Empty;
		
		FriendInvitationInfo info = FriendInvitationInfo.Instance;
		
		TimeSpan diff = info.EndDate - DateTime.Now;
		
		// Once the end date has passed the label is cleared and the flag turns off, which stops
		// the per-frame refresh in Update.
		if (info.EndDate > DateTime.Now)
		{
			m_bShowResetTime = true;
		}
		else
		{
			m_bShowResetTime = false;
			m_textRemainResetTime.LocalizedText = string.Empty;
			return;
		}
		
		if (diff.Days > 0)
		{
			strLastTime += diff.Days + "d";
		}
		
		if (diff.Hours > 0)
		{
			strLastTime += string.Format(" {0:00}h", diff.Hours);
			iTimeIndex++;
		}
		
		if (diff.Minutes > 0)
		{
			strLastTime += string.Format(" {0:00}m", diff.Minutes);
			iTimeIndex++;
		}
		
		// Days are not counted, so seconds are shown whenever fewer than two of the hour and
		// minute parts are non-zero.
		if (iTimeIndex < 2)
		{
			strLastTime += string.Format(" {0:00}s", diff.Seconds);
		}

		
		
		m_textRemainResetTime.LocalizedText = Localization.Get("#InvitationRewardRemainTime") + ": " + strLastTime;
	}
	
	private void LoadRewardItem(string strItemID, Transform tmParent)
	{
		string strPath = "Item/ShopV4Icon/" + strItemID;
		Object resource = Resources.Load(strPath);
		
		if (resource == null)
		{
			if (D.L)	Debug.LogWarning("Load fail. item : " + strPath);
			return;
		}
		
		GameObject obj = Instantiate(resource) as GameObject;
		
		Transform tmItem = obj.transform;
		
		// The Transform.parent setter keeps world placement, so the local scale and position are
		// set explicitly afterwards.
		tmItem.parent = tmParent;
		
		// Gold and cash icons are drawn at 0.4 scale, keys at 0.7, everything else at 0.6, all
		// pushed to z -0.3 under the anchor.
		if (GameData.IsGold(strItemID) || GameData.IsCash(strItemID))
		{
			tmItem.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		}
		else if (GameData.IsKey(strItemID))
		{
			tmItem.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		else
		{
			tmItem.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		}
		
		tmItem.localPosition = new Vector3(0f, 0f, -0.3f);
	}
	
	/// <summary>
	/// Reaching the goal exactly counts as complete, so 5 of 5 returns true.
	/// </summary>
	private bool CheckInvitationComplete(int currInvitationCount, int goalCount)
	{
		if (currInvitationCount >= goalCount)
			return true;
		
		return false;
	}

	private void UpdateInvitationCount()
	{
		FriendInvitationInfo info = FriendInvitationInfo.Instance;
		
		int currCount = UserInfo.MapFriendSendInvitation.Count;
		int maxCount = info.Item3_InvitationCount;
		
		m_textProgressCount.Text = string.Format("{0}/{1}", currCount, maxCount);

		// Both operands are floats, so a maxCount of 0 yields infinity or NaN instead of throwing.
		m_imgInviteProgressBar.resizeBarValue = (float)currCount / (float)maxCount;

		m_imgInviteProgressBar.UpdateCamera();
		
		// Reached stamps are re-activated on every call, but BringIn plays only the first time per
		// instance.
		if (CheckInvitationComplete(currCount, info.Item1_InvitationCount))
		{
			m_stampPanel1.gameObject.SetActive(true);
			if (!m_isInvitationReward1)
			{
				m_stampPanel1.BringIn();
				m_isInvitationReward1 = true;
			}
		}
		
		if (CheckInvitationComplete(currCount, info.Item2_InvitationCount))
		{
			m_stampPanel2.gameObject.SetActive(true);
			if (!m_isInvitationReward2)
			{
				m_stampPanel2.BringIn();
				m_isInvitationReward2 = true;
			}
		}
		
		if (CheckInvitationComplete(currCount, info.Item3_InvitationCount))
		{
			m_stampPanel3.gameObject.SetActive(true);
			if (!m_isInvitationReward3)
			{
				m_stampPanel3.BringIn();
				m_isInvitationReward3 = true;
			}
		}
	}
	
	private void DelegateAddFriendText(IUIObject obj)
	{
		if (m_textFieldForAdd.Text.Length > 12)
		{
			m_textFieldForAdd.Text = m_textFieldForAdd.Text.Substring(0, 12);
		}
	}
	
	private void SetCompleteStamp()
	{
		m_stampPanel1.gameObject.SetActive(false);
		m_stampPanel2.gameObject.SetActive(false);
		m_stampPanel3.gameObject.SetActive(false);
		// Placeholder value; UpdateInvitationCount replaces it with the real ratio right after in
		// Init.
		m_imgInviteProgressBar.resizeBarValue = 0.5f;
	}
	
	void	Update()
	{
		// Image requests wait until the active list stops scrolling; the show list is then cleared
		// so each visible set is requested once until the next move refills it.
		if (m_eUIState == FriendUIState.Invite)
		{
			if (!m_listInvite.IsScrolling)
			{
				for (int idx = 0; idx < m_showInviteItems.Count; ++idx)
				{
					PopupFriendV2InviteItem item = m_showInviteItems[idx];
					item.RequestImage();
				}
				m_showInviteItems.Clear();
			}
		}
		
		if (m_eUIState == FriendUIState.Receive)
		{
			if (!m_listReceived.IsScrolling)
			{
				for (int idx = 0; idx < m_showReceivedItems.Count; ++idx)
				{
					PopupFriendV2ReceivedItem item = m_showReceivedItems[idx];
					item.RequestImage();
				}
				m_showReceivedItems.Clear();
			}
		}

		if (m_tmItemGlow != null)
		{
			// RotateAroundLocal takes radians, so the glow turns about one radian per second.
			m_tmItemGlow.RotateAroundLocal(Vector3.forward, Time.deltaTime);
		}
		
		if (m_bShowResetTime)
		{
			UpdateResetTime();
		}
		
		m_aniBlack.Update();
	}
		
	/// <summary>
	/// Pushes whether a "friendinvite" quest category is in progress to every invite row, the
	/// trailing "more" row included.
	/// </summary>
	public	void	UpdateQuestMark()
	{
		bool bInvite = QuestInfo.Instance.CheckDoingQuestCategory( "friendinvite" );
		for (int i = 0; i < m_realInviteItems.Count; ++i)
		{
			m_realInviteItems[i].SetInviteQuest(bInvite);
			m_realInviteItems[i].UpdateQuestMark();
		}
	}
	
	private void	UpdateNewMark()
	{
		// The badge follows UserInfo.ListFriendReceive.Count: it is created once at (11, 6, -0.1)
		// under the Receive tab when requests exist, and removed otherwise.
		bool bNew = (UserInfo.ListFriendReceive.Count > 0) ? true : false;
		if (bNew)
		{
			if (m_objNewReqMark == null)
			{
				m_objNewReqMark = UnityUtil.LoadNewMark(m_objBtnReceive.transform, new Vector3(11f, 6f, -0.1f));
			}
		}
		else
		{
			if (m_objNewReqMark != null)
			{
				// After DestroyImmediate, Unity's == treats the reference as null, so a later call
				// can create a new badge.
				DestroyImmediate(m_objNewReqMark);
			}
		}
	}

	private void ResetItemUI(bool bSelectItem)
	{
		if (m_realInviteItems.Count < 2)
		{
			return;
		}
		
		SetCheckUI (bSelectItem);
		m_iSelectItemCnt = 0;

		PopupFriendV2InviteItem item = null;
		int MAX_SELECT_COUNT = 50;
		
		for (int i = 0; i < m_realInviteItems.Count; i++)
		{
			item = m_realInviteItems[i];

			if (item.SetCheckUINoDelegate(bSelectItem))
			{

				m_iSelectItemCnt++;
			}

			// When the 50th row is counted, the flag flips to false, so all later rows are
			// unchecked and the limit popup is shown once.
			if( bSelectItem && m_iSelectItemCnt == MAX_SELECT_COUNT )
			{
				bSelectItem = false;
				PopupCamera.InstantiateSimple("#SelectFriendsMax");
			}
		}
	}
	
	private	void	OnBack( ) 
	{
		if (D.L)	Debug.Log("OnBack");
	
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		m_textFieldForInvite.Text = string.Empty;
		m_textFieldForAdd.Text = string.Empty;
		ResetItemUI(false);
		
		Hide();
		PopupFriendV3Camera.InstantiateAndShow
		( delegate()
		  {
		}
		);
	}
	
	public	void	SetCheckUI(bool bSelect)
	{
		if (m_objCheck == null)	
		{
			return;
		}
		
		m_objCheck.SetActive(bSelect);
		if (m_bSelect)
		{
			ShowBtnInvitationAll(true);
		}
		else
		{
			ShowBtnInvitationAll(false);
		}
	}
	
	private void ShowBtnInvitationAll(bool bShow)
	{
		m_objBtnInvitationAll.SetActive(bShow);

		// The invocation target is re-applied on each show or hide call.
		m_btnInvitationAll.scriptWithMethodToInvoke = this;
	}
	
	private void SetInviteFriendsList(bool bUseFacebook)
	{
		if (D.L)	Debug.Log("bUseFacebook=" + bUseFacebook + ". UserInfo.ListFriendFacebook.Count : " + UserInfo.ListFriendFacebook.Count);
		
		if (bUseFacebook)
		{
			// Loading
			if (PluginManager.Instance.GetLoadingCount() == 0)
				PluginManager.Instance.ShowLoading();

			
			if (UserInfo.ListFriendFacebook.Count > 0)
			{
				m_btnFacebook.gameObject.SetActive(false);

				foreach (Hub2InvitationData data in UserInfo.ListFriendFacebook)
				{
					m_listInvitationData.Add(MakeFishingInvitationData(data));
				}
				
				SetHubInvitationData();

				SetInvitationListUI();

				PluginManager.Instance.HideLoading();
			}
			else
			{
				// Asynchronous path: rows are built inside the callback, and loading is hidden
				// only there.
				Hub2Manager.Instance.Request_invitation_list
				( delegate(List<Hub2InvitationData> listInvitation)
					{
						if (D.L)	Debug.LogWarning("Request_invitation_list: Count=" + listInvitation.Count);
						foreach (Hub2InvitationData data in listInvitation)
						{
							UserInfo.ListFriendFacebook.Add(data);
							m_listInvitationData.Add(MakeFishingInvitationData(data));
						}

						// The Facebook button is hidden only when the server returned at least one
						// friend.
						if( listInvitation.Count > 0 )
						{
							m_btnFacebook.gameObject.SetActive(false);
						}
						
						SetHubInvitationData();

						SetInvitationListUI();
						
						
						
						// Loading
						PluginManager.Instance.HideLoading();
					}
				);
			}
		}
		else
		{
			SetHubInvitationData();
			
			SetInvitationListUI();
		}
	}
	
	private FishingInvitationData MakeFishingInvitationData(Hub2InvitationData data)
	{
		FishingInvitationData invitationData = new FishingInvitationData();
		invitationData.country = string.Empty;
		invitationData.hub_uid = -1;
		invitationData.platform = "f";
		invitationData.fb_uid = data.fb_uid;
		invitationData.name = data.fb_name;
		invitationData.pic = data.pic;
		
		bool bState = FriendInfo.Instance.GetInvitationState(invitationData.fb_uid);
		invitationData.send = bState;
		
		return invitationData;
	}
	
	private FishingInvitationData MakeFishingInvitationData(Hub2Friend data, DateTime lastInvitationTime)
	{
		FishingInvitationData invitationData = new FishingInvitationData();
		
		invitationData.pic = string.Empty;
		invitationData.name = string.Empty;
		invitationData.platform = "h";
		invitationData.hub_uid = data.hub_uid;
		invitationData.hub_id = data.hub_id;
		bool bState = FriendInfo.Instance.GetInvitationState(invitationData.hub_uid);
		invitationData.send = bState;
		
		return invitationData;
	}

	private void SetHubInvitationData()
	{
		DateTime lastInvitationTime = DateTime.Now;

		for (int i = 0; i < UserInfo.ListFriendNoGameHub.Count; ++i)
		{
			Hub2Friend friend = UserInfo.ListFriendNoGameHub[i];
			
			m_listInvitationData.Add(MakeFishingInvitationData(friend, lastInvitationTime));
		}
	}
	
	private void SetInvitationListUI()
	{
		// search
		m_listResSearch.ClearList(true);
		m_listResSearch.gameObject.SetActive(false);
		
		// exist others
		m_listInvite.ClearList(true);
		m_realInviteItems.Clear();
		
		UnityUtil.SetLayerRecursively(m_itemInvite, 14);
		UnityUtil.SetLayerRecursively(m_itemMore, 14);
		
		m_itemInvite.gameObject.transform.localPosition = new Vector3(0f, 0f, 50f);
		m_itemMore.gameObject.transform.localPosition = new Vector3(0f, 0f, 50f);
		
		m_itemInvite.gameObject.SetActive(false);
		m_itemMore.gameObject.SetActive(false);
		
		int iValue = 0;

		if (D.L)	Debug.LogWarning("m_listInvitationData.Count : " + m_listInvitationData.Count);

		foreach (FishingInvitationData data in m_listInvitationData)
		{
			// At most five rows are created at first. Example: 12 entries create rows 0 to 4, then
			// AddMoreFriendBtn(5).
			if(iValue > 4)
				break;
			
			IUIListObject invite = m_listInvite.CreateItem(m_itemInvite.gameObject);
			PopupFriendV2InviteItem item = ((MonoBehaviour)invite).gameObject.GetComponent<PopupFriendV2InviteItem>();
			item.Set(iValue, data, false);

			item.ChangeUIState(FriendUIState.Invite);
			item.m_delSelectItem = DelegateSelectInvitationItem;
			item.m_delInviteAfter = DelegateInvitationAfter;
			m_realInviteItems.Add (item);
			
			iValue++;
		}
		
		AddMoreFriendBtn(iValue);
		m_listInvite.m_delegateMove = DelegateInviteListMove;
		
		
		// Jumps to the end and back so the list lands at its top after a real position change.
		m_listInvite.ScrollPosition = 1f;
		m_listInvite.ScrollPosition = 0f;
		
		m_listInvite.UpdateCamera();
	}
	
	private void AddMoreFriendBtn(int i)
	{
		bool isMoreFriendOn = false;

		if (!Hub2Manager.Instance.IsFacebookAuth)
		{
			isMoreFriendOn = true;
		}
		else if (!Hub2Manager.Instance.IsFB_FriendPermission)
		{
			isMoreFriendOn = true;
		}
		
		if (isMoreFriendOn || m_realInviteItems.Count < m_listInvitationData.Count)
		{
			IUIListObject more = m_listInvite.CreateItem(m_itemMore.gameObject);
			PopupFriendV2InviteItem item = ((MonoBehaviour)more).gameObject.GetComponent<PopupFriendV2InviteItem>();
			item.Set(i, new FishingInvitationData(), true);
			item.m_delOnMoreFriends = OnMoreFriends;

			item.gameObject.SetActive(true);
			m_realInviteItems.Add (item);
			
			m_listInvite.m_delegateMove = DelegateInviteListMove;
		}

		if (D.L)	Debug.LogWarning("bMoreFriendOn : " + isMoreFriendOn + ", m_realInviteItems.Count : " + m_realInviteItems.Count + ", m_listInvitationData.Count : " + m_listInvitationData.Count);
	}
	
	private void UpdateInvitationListUI()
	{
		if (m_realInviteItems.Count == 0) return;
		
		int i = 0;
		
		foreach (FishingInvitationData data in m_listInvitationData)
		{
			if (i >= m_realInviteItems.Count)
			{
				break;
			}
			
			m_realInviteItems[i].SetCheckUI(false);
			m_realInviteItems[i].UpdateData(data);
			i++;
		}
		
		m_listInvite.UpdateCamera();
	}
	
	private void	DelegateSelectInvitationItem(PopupFriendV2InviteItem p, bool bSelect)
	{
		if (bSelect)
		{
			m_iSelectItemCnt++;
		}
		else
		{
			m_iSelectItemCnt--;
		}
		
		if (m_iSelectItemCnt < 0)
		{
			m_iSelectItemCnt = 0;
		}
		
		if (m_iSelectItemCnt > 0)
		{
			ShowBtnInvitationAll(true);
			int MAX_SELECT_COUNT = 50;

			if (m_iSelectItemCnt > MAX_SELECT_COUNT)
			{
				PopupCamera.InstantiateSimple("#SelectFriendsMax");
				p.SetCheckUINoDelegate(false);
				m_iSelectItemCnt = MAX_SELECT_COUNT;
			}
		}
		else
		{
			// At zero checked, both the check mark and the invite-all button are hidden.
			m_objCheck.SetActive(false);
			ShowBtnInvitationAll(false);
		}
	}
	
	private void	DelegateInvitationAfter(PopupFriendV2InviteItem p)
	{
		p.UpdateInviteState();
		UpdateInvitationCount();
	}
	
	private void SetAddFriendList()
	{
		SetCheckUI(false);
		m_listAdd.ClearList(true);
		m_realAddItems.Clear();
		int i = 0;
		if (D.L)	Debug.Log("Recommend frined count : " + PopupFriendV3Camera.ListRandomUser.Count);
		foreach (Hub2UserInfo data in PopupFriendV3Camera.ListRandomUser)
		{
			IUIListObject add = m_listAdd.CreateItem(m_itemAdd.gameObject);
			PopupFriendV2AddItem item = ((MonoBehaviour)add).gameObject.GetComponent<PopupFriendV2AddItem>();
			item.m_delOnButtonAction	+= OnAddFriend;
			item.Set(i, data, false);
			item.ChangeUIState(FriendUIState.Add);
			item.RequestImage();
			m_realAddItems.Add (item);
			i++;
		}
		
		m_listAdd.UpdateCamera();
	}
	
	private	void SetReceivedFriendList()
	{
		m_listReceived.ClearList(true);
		m_realReceivedItems.Clear();
		int cnt = 0;

		foreach (FriendV2Receive tData in UserInfo.ListFriendReceive)
		{
			if (D.L)	Debug.LogWarning("fs_friendv2: SetReceivedFriendList hub_uid=" + tData.hub_uid);
			IUIListObject item1 = m_listReceived.CreateItem(m_itemReceived.gameObject);
			
			PopupFriendV2ReceivedItem item = ((MonoBehaviour)item1).gameObject.GetComponent<PopupFriendV2ReceivedItem>();
			item.m_delOnButtonAction	+= OnRejectFriend;
			item.m_delOnAcceptFriend	+= OnAcceptFriend;
			item.Set(cnt, tData, false);
			item.ChangeUIState(FriendUIState.Receive);
			item.RequestImage();
			m_realReceivedItems.Add (item);
			
			cnt++;
		}
		
		m_listReceived.ScrollPosition = 1f;
		m_listReceived.ScrollPosition = 0f;
	}

	private void OnInviteFriendAll()
	{
		PluginManager.LockInputTimer(0.1f);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if (m_listFBInvitation != null)
		{
			m_listFBInvitation.Clear();
		}
		else
		{
			m_listFBInvitation = new List<PopupFriendV2InviteItem>();
		}
		
		if (m_listHubInvitation != null)
		{
			m_listHubInvitation.Clear();
		}
		else
		{
			m_listHubInvitation = new List<PopupFriendV2InviteItem>();
		}
		
		string fb_uids = string.Empty;
		string hub_uids = string.Empty;
		string hub_uid = string.Empty;

		// A non-empty invite text field selects the search-result rows; otherwise the main invite
		// rows are used.
		if (m_textFieldForInvite.Text.Length > 0)
		{
			foreach (PopupFriendV2InviteItem item in m_resSearchInviteItems)
			{
				hub_uid = item.GetUID();
				
				if (hub_uid == null || hub_uid == "-1")
				{
					continue;
				}
				
				if (item.IsChecked() && item.GetData() != null && item.GetData().send == false)
				{
					if (item.IsFacebookUser())
					{
						// This path leaves a trailing comma ("a,b,"), while the main path below
						// joins without one ("a,b").
						fb_uids += hub_uid + ",";
						m_listFBInvitation.Add(item);
					}
					else
					{
						hub_uids += hub_uid + ",";
						m_listHubInvitation.Add(item);
					}
				}
			}
		}
		else
		{
			foreach (PopupFriendV2InviteItem item in m_realInviteItems)
			{
				hub_uid = item.GetUID();

				if (hub_uid == null || hub_uid == "-1")
				{
					continue;
				}

				if (item.IsChecked() && item.GetData() != null && item.GetData().send == false)
				{
					if (item.IsFacebookUser())
					{
						fb_uids += (fb_uids == string.Empty) ? hub_uid : ("," + hub_uid);
						m_listFBInvitation.Add(item);
					}
					else
					{
						hub_uids += (hub_uids == string.Empty) ? hub_uid : ("," + hub_uid);
						m_listHubInvitation.Add(item);
					}
				}
			}
		}

		if (fb_uids != string.Empty)
		{
			if (D.L)	Debug.Log("fb_uids : " + fb_uids);
			SendInvitePacketForFacebook(fb_uids);
		}

		if (hub_uids != string.Empty)
		{
			if (D.L)	Debug.Log("hub_uids : " + hub_uids);
			SendInvitePacketForHub(hub_uids);
		}
	}
	
	private void SendInvitePacketForHub(string hub_uids)
	{
		string message = Localization.Get("#InvitationMsg");
		
		Hub2Manager.Instance.Request_invitation_hub(hub_uids, message, 
		( bool isSuccess ) => {
		  if (isSuccess)
		  {
				ShowPopup("#InviteHubFriendSuccess", DelegateCommand);
					
			  foreach (PopupFriendV2InviteItem item in m_listHubInvitation)
			  {
				item.ProcessInvitationComplete();
			  }
			
				m_textFieldForInvite.Text = string.Empty;
			  
			  if (D.L)	Debug.LogWarning("Request_invitation_hub success.");
		  }
		  else
		  {
				if (D.L)	Debug.LogWarning("Request_invitation_hub fail.");
				PopupCamera.InstantiateSimple("#InviteHubFriendsFail");
		  }
		  return;
		}
	  );
	}
	
	private void SendInvitePacketForFacebook(string fb_uids)
	{
		string message = Localization.Get("#InvitationMsg");
		
		Hub2Manager.Instance.Request_invitation_facebook(fb_uids, message, 
		( bool isSuccess ) => {
		  if(isSuccess)
		  {
				if (D.L)	Debug.LogWarning("SendInvitePacketForFacebook true : " + fb_uids);

				ShowPopup("#InviteFBFriendSuccess", DelegateCommand);
				
				foreach (PopupFriendV2InviteItem item in m_listFBInvitation)
				{
					item.ProcessInvitationComplete();
				}

				m_textFieldForInvite.Text = string.Empty;
		    
				if (D.L)	Debug.LogWarning("Request_invitation_facebook success.");
			}
			else
			{
				if (D.L)	Debug.LogWarning("Request_invitation_facebook fail.");
				PopupCamera.InstantiateSimple("#InviteFBFriendsFail");
			}
		  return;
		}
	  );
	}

	private void OnAddFriend( PopupFriendV2AddItem info )
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)	Debug.Log("OnAddFriend idx : " + info.GetIndex());
		RemoveFriendInAddList(info.GetIndex());
		
		int idx = 0;
		foreach (Hub2UserInfo receive in PopupFriendV3Camera.ListRandomUser)
		{
			if (receive.hub_uid == info.GetData().hub_uid)
			{
				break;
			}
			idx++;
		}
		if (PopupFriendV3Camera.ListRandomUser.Count > idx)
		{
			PopupFriendV3Camera.ListRandomUser.RemoveAt(idx);
		}
	}
	
	private void OnRejectFriend( PopupFriendV2ReceivedItem info )
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)	Debug.Log("OnRejectFriend idx : " + info.GetIndex());
		RemoveFriendInReceivedList(info.GetIndex());
		UpdateNewMark();
	}
	
	private void OnAcceptFriend( PopupFriendV2ReceivedItem info )
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)	Debug.Log("OnAcceptFriend idx : " + info.GetIndex());
		RemoveFriendInReceivedList(info.GetIndex());
		PopupFriendV3Camera.Instance.ResetPrevPage();
		UpdateNewMark();
	}
	
	private void RemoveFriendInAddList(int iIdx)
	{
		int iMax = 0;
		for (int iRemove = iIdx; iRemove < m_realAddItems.Count; ++iRemove)
		{
			iMax = m_realAddItems[iRemove].GetIndex() - 1;
			m_realAddItems[iRemove].SetIndex(iMax);
		}

		m_listAdd.RemoveItem(iIdx, true);
		m_realAddItems.RemoveAt(iIdx);
	}
	
	private void RemoveFriendInReceivedList(int iIdx)
	{
		int iMax = 0;
		for (int iRemove = iIdx; iRemove < m_realReceivedItems.Count; ++iRemove)
		{
			iMax = m_realReceivedItems[iRemove].GetIndex() - 1;
			m_realReceivedItems[iRemove].SetIndex(iMax);
		}

		// The received version removes the row only when the widget has more than iIdx rows.
		if (m_listReceived.Count > iIdx)
		{
			m_listReceived.RemoveItem(iIdx, true);
			m_realReceivedItems.RemoveAt(iIdx);
		}
	}

	private void OnMoreFriends()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)	Debug.Log("OnMoreFriends");
		
		if (m_listInvitationData.Count == m_realInviteItems.Count - 1)
		{
			if (D.L)	Debug.Log("No exist more friends");
			
			if (PluginCommonSetting.IsSamsung)
			{
				return;
			}
			
			Hub2Manager.Instance.ShowEditFacebookDialog(DelegateEditFacebookClose);
			return;
		}
		
		// Assumes the last row is the "more" row.
		int iIdx = m_listInvite.Count - 1;
		m_listInvite.RemoveItem(iIdx, true);
		m_realInviteItems.RemoveAt(iIdx);
		
		int iMax = 0;
		
		// Example: 12 entries and 5 rows gives iMax 10 and creates rows 5 to 9; the next press
		// gives iMax 12 and creates rows 10 and 11.
		if (m_realInviteItems.Count + 5 < m_listInvitationData.Count)
		{
			iMax = m_realInviteItems.Count + 5;
		}
		else
		{
			iMax = m_listInvitationData.Count;
		}
		
		if (D.L)	Debug.Log("m_realInviteItems.Count : " + m_realInviteItems.Count);
		if (D.L)	Debug.Log("m_listInvitationData.Count : " + m_listInvitationData.Count);
		if (D.L)	Debug.Log("iMax : " + iMax);
		
		int iIndex = 0;
		iIndex = m_realInviteItems.Count;

		for (; iIndex < iMax; ++iIndex)
		{
			IUIListObject tsr = m_listInvite.CreateItem(m_itemInvite.gameObject);
			PopupFriendV2InviteItem item = ((MonoBehaviour)tsr).gameObject.GetComponent<PopupFriendV2InviteItem>();
			item.m_delSelectItem = DelegateSelectInvitationItem;
			item.m_delInviteAfter = DelegateInvitationAfter;
			item.Set(iIndex, m_listInvitationData[iIndex], false);
			
			item.ChangeUIState(FriendUIState.Invite);
			m_realInviteItems.Add(item);
		}
		AddMoreFriendBtn(iIndex);
		m_listInvite.UpdateCamera();
		// Scrolls to the new trailing row, which is the "more" row when one was added.
		m_listInvite.ScrollToItem(iIndex, 0.1f);
	}
	
	private void OnFindAndAddFriend()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)	Debug.Log("OnFindAndAddFriend");

		SendRequestAddPacket();
	}
	
	private void SendRequestAddPacket()
	{
		// Comparison uses the trimmed, lowercased text, but the server query below sends the
		// trimmed text in its original case.
		string strFindId = m_textFieldForAdd.Text.Trim().ToLower();
		
		if (strFindId.Length <= 0)
		{
			if (D.L)	Debug.LogError("Please input text : " + m_textFieldForAdd.Text.Length);
			return;
		}

		List<Hub2Friend> friends = UserInfo.ListFriendInGame;
		
		for (int idx = 0; idx < friends.Count; ++idx)
		{
			if (friends[idx].hub_id.ToLower() != strFindId) continue;
		
				ShowPopup("#AddFriendWaitFailAlreadyExists", DelegateCommand);
			return;
		}
		
		
		
		if (D.L)	Debug.Log("SendRequestAddPacket() - request id : " + strFindId);
		SReqFindHubID param = new SReqFindHubID();
		param.m_strFindHubID = m_textFieldForAdd.Text.Trim();
		
		PhpManager.Instance.SendSimple( param,
			( success, res) => 
			{
				if (D.L)	Debug.Log("fs_friendv2: SResFindHubID, success=" + success + ", " + res.m_iCode + ", " + res.m_nFoundHubUID);
				// Code 100 means a user was found and a friend request follows; -2 shows the
				// not-exists popup, and any other code shows a generic failure.
				if ( res.m_iCode == 100 )
				{
					Hub2Manager.Instance.Request_FriendRequest
					(
						res.m_nFoundHubUID,
						( success2, add_friend ) =>
						{
							if ( success2 )
							{
								// The success message is built from the field text before the
								// field is cleared.
								string msg = Localization.Get("#RequestAddFriend", m_textFieldForAdd.Text);
								m_textFieldForAdd.Text = string.Empty;
								ShowPopup(msg, DelegateCommand);
							}
							else
							{
									ShowPopup("#AddFriendWaitFail", DelegateCommand);
							}
						}
					);
				}
				else if ( res.m_iCode == -2 )
				{
					ShowPopup("#AddFriendWaitFailNotExists", DelegateCommand);
				}
				else
				{
					ShowPopup("#AddFriendWaitFail", DelegateCommand);
				}
			}
		);
	}
	
	public void ShowPopup(string msg, PopupCamera.DelegateCommand delCommand)
	{
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = delegate(PopupCamera a){ return; };
		popup.m_delegateCommand = delCommand;
		popup.m_buttonYes.Text = Localization.Get("#QuestDone_OK");
		popup.m_textContents.LocalizedText = msg;
		popup.Show();
	}

	private void DelegateCommand(PopupCamera popup, bool yes)
	{
		popup.Hide();
	}

	public void DestroyImage()
	{
		foreach (PopupFriendV2InviteItem item in m_realInviteItems)
		{
			item.DestroyImage();
		}
	}
	
	public	void	ChangeUIState(FriendUIState eMenuState)
	{
		if (D.L)	Debug.LogWarning("ChangeUIState : " + eMenuState);
		
		m_textFieldForInvite.Text = string.Empty;
		m_textFieldForAdd.Text = string.Empty;

		switch (eMenuState)
		{
			case FriendUIState.Invite:
				OnChangeInviteList();
				break;
			case FriendUIState.Add:
				OnChangeAddList();
				break;
			case FriendUIState.Receive:
				OnChangeRequestList();
				break;
		}
	}
	
	private void OnChangeInviteList()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if (D.L)	Debug.Log("OnChangeInviteList");
		
		SetInviteBtnState(true);
		SetAddBtnState(false);
		SetReceiveBtnState(false);

		ChangeScrollUI(FriendUIState.Invite);
	}
	
	private void OnChangeAddList()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if (D.L)	Debug.Log("OnChangeAddList");
		
		ChangeScrollUI(FriendUIState.Add);

		SetInviteBtnState(false);
		SetAddBtnState(true);
		SetReceiveBtnState(false);
	}

	private void OnChangeRequestList()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if (D.L)	Debug.Log("OnChangeRequestList");
		
		ChangeScrollUI(FriendUIState.Receive);
		SetInviteBtnState(false);
		SetAddBtnState(false);
		SetReceiveBtnState(true);
	}
	
	private void SetInviteBtnState(bool isOn)
	{
		m_objBtnInvite.SetActive(!isOn);
		m_objInviteOn.SetActive(isOn);
		if (isOn)
			m_textInvite.Color = Color.white;
		else
			m_textInvite.Color = COLOR_TEXT_ON;
		
		m_textInvite.UpdateCamera();
	}
	
	private void SetAddBtnState(bool isOn)
	{
		m_objBtnAdd.SetActive(!isOn);
		m_objAddOn.SetActive(isOn);
		if (isOn)
			m_textAdd.Color = Color.white;
		else
			m_textAdd.Color = COLOR_TEXT_ON;
		
		m_textAdd.UpdateCamera();
	}
	
	private void SetReceiveBtnState(bool isOn)
	{
		m_objBtnReceive.SetActive(!isOn);
		m_objReceiveOn.SetActive(isOn);
		if (isOn)
			m_textReceive.Color = Color.white;
		else
			m_textReceive.Color = COLOR_TEXT_ON;
		
		m_textReceive.UpdateCamera();
	}
	
	private void ShowAskPopupForMoreFriend()
	{
		PopupBenefitCamera popup = PopupBenefitCamera.Instantiate();
		
		popup.Init();
		
		popup.m_objBenefit2.SetActive(false);
		popup.m_textTitle.LocalizedText = "#FB_Share_Title";
		popup.m_textReward1.LocalizedText = "#FB_Share_Title";
		popup.m_textDesc.anchor = SpriteText.Anchor_Pos.Lower_Center;
		popup.m_textDesc.LocalizedText = string.Empty;
		popup.m_textBtnLeft.LocalizedText = "#FB_Share_Yes";
		popup.m_textBtnRight.LocalizedText = "#FB_Share_No";

		popup.m_delegateCommand = delegate(bool bBtnLeft, bool bBtnRightn)
		{
			popup.Hide();

			if (bBtnLeft)
			{
				OptionInfo.ChangeUseFacebookFeed((int)GameDefine.FacebookToFishingInvitation.Use);
				OptionInfo.SaveOptionData();
				
				// The empty delegate stops visibility passes over m_realInviteItems, which still
				// holds removed rows, until SetInvitationListUI reinstalls DelegateInviteListMove.
				m_listInvite.m_delegateMove = delegate() {};
				ResetInvitationListData();
				SetInviteFriendsList(true);
			}
			else
			{
				OptionInfo.ChangeUseFacebookFeed((int)GameDefine.FacebookToFishingInvitation.DoNotUse);
				OptionInfo.SaveOptionData();
				
				SetInviteFriendsList(false);
			}
		};

		popup.Show();
	}

	private	void	ChangeScrollUI(FriendUIState eUIState)
	{
		m_eUIState	= eUIState;
		
		m_tmBlueBar.localScale = Vector3.one;
		
		switch (m_eUIState)
		{
			case	FriendUIState.Invite:
				m_objInviteUIParent.SetActive(false);
				m_objTailForInvite.SetActive(true);
				m_objTailForOther.SetActive(false);
				m_objReceivedUI.SetActive(false);
				m_objAddUI.SetActive(false);
				m_objInviteUI.SetActive(true);
				
				m_objSearchBar.SetActive(false);
				
				
					// The invite list is built only while no entries exist, so returning to this
					// tab keeps existing rows and checks. Samsung builds skip Facebook, while
					// authorisation with friend permission loads Facebook friends. Otherwise the
					// Facebook button is shown and only hub friends are loaded.
					if (m_listInvitationData.Count == 0)
					{
						if (PluginCommonSetting.IsSamsung)
						{
							m_btnFacebook.gameObject.SetActive(false);
							SetInviteFriendsList(false);
						}
						else if (Hub2Manager.Instance.IsFacebookAuth && 
						         Hub2Manager.Instance.IsFB_FriendPermission)
						{
							m_btnFacebook.gameObject.SetActive(false);
							SetInviteFriendsList(true);
						}
						else
						{
							m_btnFacebook.gameObject.SetActive(true);
							SetInviteFriendsList(false);
						}
					}

				m_btnClose1.scriptWithMethodToInvoke = this;
				m_btnSMS.scriptWithMethodToInvoke = this;
				m_btnEMail.scriptWithMethodToInvoke = this;
				m_btnFacebook.scriptWithMethodToInvoke = this;
				break;
			
			
			
			case	FriendUIState.Add:
				m_objInviteUIParent.SetActive(true);
				m_objTailForInvite.SetActive(false);
				m_objTailForOther.SetActive(true);
				m_objReceivedUI.SetActive(false);
				m_objAddUI.SetActive(true);
				m_objInviteUI.SetActive(false);
				
				m_textInviteUIDesc.LocalizedText = Localization.Get("#FriendInviteDesc");
				m_sclInviteUIDesc.UpdateCamera();

				SetAddFriendList();
				
				m_btnClose2.scriptWithMethodToInvoke = this;
				m_btnRequestAdd.scriptWithMethodToInvoke = this;
				break;
			
			
			
			case	FriendUIState.Receive:
				m_objInviteUIParent.SetActive(false);
				m_objTailForInvite.SetActive(false);
				m_objTailForOther.SetActive(true);
				m_objReceivedUI.SetActive(true);
				m_objAddUI.SetActive(false);
				m_objInviteUI.SetActive(false);
				
				
				SetReceivedFriendList();
				
				m_btnClose2.scriptWithMethodToInvoke = this;

				break;
		}
	}

	private void	OnSelectAll()
	{
		if (D.L)	Debug.Log("OnSelectAll");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if (m_resSearchInviteItems.Count > 0 || m_realInviteItems.Count > 2)
		{
			m_bSelect = !m_bSelect;
			ResetItemUI(m_bSelect);
		}
	}
	
	private	void	OnAddSearchFriend()
	{
		string strFindId = m_textFieldForAdd.Text.Trim();
		
		if (strFindId.Length < 1)
		{
			return;
		}
		
		if (UserInfo.ListFriendInGame.Count > 99)
		{
			PopupCamera.InstantiateSimple("#FriendListLimit");
			return;
		}
	
		bool bFlag = false;
		foreach (Hub2Friend fr in UserInfo.ListFriendInGame)
		{
			if (string.Compare(fr.hub_id, strFindId, true) == 0)
			{
				bFlag = true;
				break;
			}
		}
		
		if (bFlag)
		{
			PopupCamera.InstantiateSimple("#AddFriendWaitFailAlreadyExists");
			return;
		}


		SendRequestAddPacket(strFindId);

	}


	private void SendRequestAddPacket(string strHubID)
	{
		strHubID = strHubID.Trim();
		if (strHubID.Length <= 0)
		{
			if (D.L)	Debug.LogError("PopupFriendV3InviteCamera.SendRequestAddPacket: empty");
			return;
		}
		
		if (D.L)	Debug.Log("fs_frienvv2, PopupFriendV3InviteCamera.SendRequestAddPacket: " + strHubID);
		SReqFindHubID param = new SReqFindHubID();
		param.m_strFindHubID = strHubID;
		
		PhpManager.Instance.SendSimple( param,
			( success, res) => 
			{
				if ( res.m_iCode == 100 )
				{
					if (UserInfo.HubUID == res.m_nFoundHubUID)
					{
						ShowPopup("#SelfAddError", DelegateCommand);
						return;
					}
					
					Hub2Manager.Instance.Request_FriendRequest
					(
						res.m_nFoundHubUID,
						( success2, add_friend ) =>
						{
							if ( success2 && add_friend )
							{
								ShowPopup("#RequestAddFriend", DelegateCommand);
							}
							else if ( success2 && !add_friend )
							{
								ShowPopup("#RequestAddFriend", DelegateCommand);
							}
							else
							{
								ShowPopup("#AddFriendWaitFail", DelegateCommand);
							}
						}
					);
				}
				else if ( res.m_iCode == -2 )
				{
					ShowPopup("#AddFriendWaitFailNotExists", DelegateCommand);
				}
				else
				{
					ShowPopup("#AddFriendWaitFail", DelegateCommand);
				}
			}
		);

	}
	
	private void OnSendSMS()
	{
		if (D.L)	Debug.LogWarning("SMS");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		string strMsg = Localization.Get("#InvitationPhoneMessage",	m_strHubId,
		                                 m_strHubId,
		                                 EventInfo.ANDROID_LINK_URL,
		                                 EventInfo.IOS_LINK_URL);
		
		PluginInfo.SendSMS(strMsg);
	}
	
	private void OnSendEMail()
	{
		if (D.L)	Debug.LogWarning("EMail");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		string strTitle = Localization.Get("#InvitationPhoneTitle");
		
		string strMsg = Localization.Get("#InvitationPhoneMessage", m_strHubId,
		                                 m_strHubId,
		                                 EventInfo.ANDROID_LINK_URL,
		                                 EventInfo.IOS_LINK_URL);
		PluginInfo.SendEMail(strTitle, strMsg);
	}
	
	private void OnFacebook()
	{
		if (D.L)	Debug.Log("OnFacebook");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if (D.L)	Debug.Log("Facebook info Auth: " + Hub2Manager.Instance.IsFacebookAuth + ", init state : " + Hub2Manager.Instance.GetFBInitState());
		
		if (D.L)	Debug.Log("Facebook info IsFB_FriendPermission: " + Hub2Manager.Instance.IsFB_FriendPermission + ", IsFB_UploadPermission: " + Hub2Manager.Instance.IsFB_UploadPermission);
		
		Hub2Manager.Instance.ShowEditFacebookDialog(DelegateEditFacebookClose);
	}
	
	private void DelegateEditFacebookClose(bool isConnect)
	{
		if (isConnect)
		{
			Hub2Manager.Instance.GetFacebookAuth
			(
				delegate()
				{
					if (Hub2Manager.Instance.IsFB_FriendPermission)
					{
						m_listInvite.m_delegateMove = delegate() {};
						
						ResetInvitationListData();
						SetInviteFriendsList(true);
					}
					else
					{
						PopupCamera.InstantiateSimple("#FB_FriendPermissionError");
					}
				},
				delegate()
				{
				}
			);
		}
		else
		{
			Hub2Manager.Instance.IsFB_FriendPermission = false;
			Hub2Manager.Instance.IsFB_UploadPermission = false;
		}
	}
	
	private void OnFacebookShareRequest()
	{
		if (D.L)	Debug.Log("OnShareRequest");
		
		JSONObject json = JSONObject.obj;
		json.SetField("message", Localization.Get("#FB_Share_Request_Message"));
		int ret = DRATADEXHub2Plugin.DRATADEXHub.plugin.SocialRequest(
			DRATADEXHub2Plugin.SocialService.Facebook,
			DRATADEXHub2Plugin.SocialRequestType.AppInvitation,
			json.ToString (),
			gameObject,
			"OnFacebookShareRequest2"
		);
		if (D.L)	Debug.Log("OnShareRequest1: FBShowDialog: " + ret);
	}
	
	private void OnFacebookShareRequest2(string json)
	{
		if (D.L)	Debug.Log("OnShareRequest2: " + json);
	}
	
	private void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		
		Hide();
	}

	private void OnItemInfo1()
	{
		ShowItemDetailInfo(FriendInvitationInfo.Instance.Item1_ItemID, FriendInvitationInfo.Instance.Item1_ItemCount);
	}
	
	private void OnItemInfo2()
	{
		ShowItemDetailInfo(FriendInvitationInfo.Instance.Item2_ItemID, FriendInvitationInfo.Instance.Item2_ItemCount);
	}
	
	private void OnItemInfo3()
	{
		ShowItemDetailInfo(FriendInvitationInfo.Instance.Item3_ItemID, FriendInvitationInfo.Instance.Item3_ItemCount);
	}
	
	private void ShowItemDetailInfo(string strId, int iCount)
	{
		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
		popup.Show(strId, iCount);
	}

	//카메라 보이기
	public	void	Show()
	{
		// StartCoroutine needs this GameObject to be active when Show is called.
		StartCoroutine(ShowAfter());
	}

	private	IEnumerator ShowAfter()
	{
		PopupCameraManager.Push(this, this.GetType().ToString());
		yield return null;
		
		gameObject.SetActive(true);

		m_aniBlack.Show(true);
		m_panel.BringIn();
		
		ChangeUIState(FriendUIState.Invite);
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}
	
	//카메라 감추기
	public	void Hide()
	{
		StartCoroutine(HideAfter());
	}
	
	private	IEnumerator HideAfter()
	{
		float	start = 0f;

		yield return null;

		m_objInviteUI.SetActive(false);
		m_listAdd.gameObject.SetActive(false);
		m_listInvite.gameObject.SetActive(false);
		m_listResSearch.gameObject.SetActive(false);
		m_listReceived.gameObject.SetActive(false);

		m_panel.Dismiss();
		m_aniBlack.Show(false);
		
		if (m_delegateHide != null)	m_delegateHide();

		// Real time is used so the 0.5 second wait ignores Time.timeScale; the object is then
		// destroyed and popped from the manager.
		start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < 0.5f)
		{
			yield return null;
		}
		
		Destroy(gameObject);

		PopupCameraManager.Pop(this);
	}

	static	public	PopupFriendV3InviteCamera	Instantiate()
	{
		Object resource = Resources.Load("UI/PopupPanel/PopupFriendV3InviteCamera");
		
		if (null == resource)
		{
			if (D.L)	Debug.LogError("Resources.Load(PopupFriendV3InviteCamera) -> GetComponent<PopupFriendV3InviteCamera>() fail");
			return null;
		}
		
		GameObject popup = Instantiate(resource) as GameObject;
		
		return popup.GetComponent<PopupFriendV3InviteCamera>();
	}
}
