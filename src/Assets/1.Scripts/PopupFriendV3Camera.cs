/*
 * Drives the friend popup. It is created from a prefab by one of the two static InstantiateAndShow
 * methods, which call Init, attach the hide callback and then Show. Non-guest users get a list of
 * up to two pages of in-game friends, built a few rows per frame by a coroutine chain that a load
 * id can cancel. Guests get a join panel with a reward preview. A static cache of random hub users
 * is filled once, across popup instances. Hide fades the popup out, pops it from
 * PopupCameraManager, runs the hide callback and destroys the object half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupFriendV3Camera : MonoBehaviour, IPopupCamera
{
	public static PopupFriendV3Camera Instance;

	public enum FriendPopupAni
	{
		Invalid = 0,
		Left,
		Right,
		Total,
	}

	private enum FriendPanelUIState
	{
		List = 0,
		Action,
	}
	
    [HideInInspector] public Camera m_cam;
    
    public SpriteRoot m_imgBlack;
    public SpriteRoot m_imgBodyBG;
    public SpriteRoot m_imgInviteProgressBar;
    public Transform m_tmHead;
    public Transform m_tmTail;
    
    public UIPanel m_mainPanel;
    private Transform m_tmMainPanel;
    
    public GameObject m_objScrollSlider;
    public GameObject m_objScrollBG;
    public UIButton m_btnClose;
    public UIButton m_btnPrevPage;
    public UIButton m_btnNextPage;
    public SpriteText m_textPageInfo;

	public PopupFriendV3Item m_item;
    private List<PopupFriendV3Item> m_realitems = new List<PopupFriendV3Item>();
    private List<PopupFriendV3Item> m_showitems = new List<PopupFriendV3Item>();
    public UIScrollList m_list;
    
    public UIButton		m_btnFriendList;
    public SpriteRoot   m_imgFriendList;
    public SpriteText	m_textFriendList;
    public SpriteText   m_textGuide;
    
    public UIButton	    m_btnFellowship;
    public SpriteRoot   m_imgFellowship;
    public SpriteText	m_textFellowship;
    
    public SpriteText   m_textSend;
    public SpriteText   m_textSendCount;
    public SpriteText   m_textAddFriend;
    public SpriteText   m_textDesc;
    
    public SpriteText   m_textFriendEmpty;
    
    public SpriteText m_textNpcName;
    public SpriteText m_textHubDesc;
    public SpriteText m_textRewardTitle;
    public SpriteText m_textRewardCount;
    public SpriteText m_textGold;
    public SpriteText m_textEXP;
    public SpriteText m_textCash;
    
    // Hub 팝업 UI.
    public GameObject    m_objGuestUserUI;
    public GameObject    m_objHubUserBtn;
    public GameObject	 m_objGuestUserBtn;
    
    public GameObject m_objIconHub;
    public GameObject m_objIconHubAndFacebook;
    public Transform m_tmRewardItem;
    public SpriteRoot m_imgItemGrade;
    
    public GameObject	 m_objHubUserUI;
    public UIButton		m_btnCloseForGuestUser;
    public UIButton m_btnHub;
    
    /// <summary>
    /// Static, so it outlives each popup. Start only requests random users while this is empty, and
    /// a failed user-info request clears it so a later popup asks again.
    /// </summary>
    public static List<Hub2UserInfo> ListRandomUser = new List<Hub2UserInfo>();

    public PopupFriendV3Item m_addFriendItem;

    /// <summary>
    /// Panel positions computed in Init: one visible screen width to the left, one to the right,
    /// and centred.
    /// </summary>
    private Vector3 m_vEndPosLeft, m_vEndPosRight, m_vEndPosCenter;
    
    private GameObject m_objLoadItem;
    private string m_strItemId;
    private int    m_iItemCount;
    
    private FriendPopupAni m_ePopupAniState;
    private FriendPanelUIState m_eCurrPanelUIState;
    
    public delegate void DelegateHide();
    public DelegateHide m_delegateHide;
    
    #region Camera (IPopupCamera)
	public Camera GetCamera()
	{
		return m_cam;
	}
	
	public void OnEscape()
	{
		if (D.L) Debug.Log("OnEscape");
		
		OnClose();
	}
	#endregion

	private delegate void DelegateFriendPopupAni();
	/// <summary>
	/// Indexed by (int)FriendPopupAni; Init fills only the first three slots, so Total has no
	/// handler.
	/// </summary>
	private DelegateFriendPopupAni[] m_delFriendPopupAni;
    
    /// <summary>
    /// Publishes the newest popup through the static Instance; a second popup replaces the
    /// reference.
    /// </summary>
    void Awake()
    {
    	Instance = this;
    }
    
	void Start() 
	{
		UnityUtil.CheckRenderCamera(this, m_cam);
		UnityUtil.SetResize3x3(this);
		UnityUtil.SetButtonScript(this);
		
		// m_aniBlack is only created here, so nothing may call its Show before Start has run;
		// ShowAfter yields one frame before using it.
		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
		
		m_textFriendList.LocalizedText = "#FriendList";
		m_textFellowship.LocalizedText = "#Fellowship";
		m_textGuide.LocalizedText = "#DeleteFriendGuide";
		
		m_list.slider.SetSize(m_list.viewableArea.y - 14,m_list.slider.height);	// 상하버튼 크기 때문.
		m_list.m_delegateMove = DelegateListMove;

		SetDefaultText();
		
		UpdateSendEnergyCount();

		if(ListRandomUser.Count == 0)
		{
			if (D.L) Debug.Log ("random_friend request");
			// The lambda adds to this captured reference, which is the same static list, so
			// results land in the cache even if this popup is gone.
			List<Hub2UserInfo> listTempRandomUser = ListRandomUser;

			PhpManager.Instance.SendSimple(new SReqRandomUser(), 
				(bool success, SResRandomUser res) => 
				{
					// Ids whose hub info is not cached yet; they are fetched in one batch, and
					// OnResponse_UserInfo appends the results.
					List<long> listId = new List<long>();

					foreach (SResRandomUser.RandomUserInfo randomUserInfo in res.m_listRandomUserInfo)
					{
						Hub2UserInfo info = Hub2Manager.Instance.GetHub2UserInfo(randomUserInfo.hub_uid);
						if (info != null)
						{
							listTempRandomUser.Add(info);
							if (D.L) Debug.Log("random_friend add: " + info.hub_uid + ", " + info.display_name);
						}
						else
						{
							listId.Add(randomUserInfo.hub_uid);
						}
					}

					// Hub2User Info 재요청.
					Hub2Manager.Instance.Request_users(listId, OnResponse_UserInfo);
				});
		}
	}

	/// <summary>
	/// On failure the whole cache is cleared, including users the random-user callback already
	/// added, so the next Start finds it empty and retries.
	/// </summary>
	private void OnResponse_UserInfo(bool b_success, Dictionary<long, Hub2UserInfo> dic_users)
	{
		if (b_success == false)
		{
			if (D.L) Debug.LogError("random_friend info fail");
			ListRandomUser.Clear();
			return;
		}

		foreach (var v in dic_users)
		{
			Hub2UserInfo info = v.Value;
			ListRandomUser.Add(info);
		}
	}
	
	private void SetDefaultText()
	{
		m_textSend.LocalizedText = "#Send";
		m_textAddFriend.LocalizedText = "#AddFriend";
		
		string desc_send_energy = Localization.Get("#SendEnergyDesc");
		string desc_visit_aqua = Localization.Get("#VisitAquaDesc");
		string desc = string.Format("*{0}\n*{1}", desc_send_energy, desc_visit_aqua);
		m_textDesc.LocalizedText = desc;
		
		UpdateInvitationCount();
	}

	private void UpdateInvitationCount()
	{
	}
	
	private int m_iSendEnergyCnt = 0;
	public int SendEnergyCount { get { return m_iSendEnergyCnt; } }
	
	/// <summary>
	/// Counts friends whose last energy send was under one day ago, caps the count at 30 and
	/// refreshes the counter and bar.
	/// </summary>
	private void UpdateSendEnergyCount()
	{
		Hub2Friend tempFriend = null;
		m_iSendEnergyCnt = 0;
		for(int i = 0; i < UserInfo.ListFriendInGame.Count; ++i)
		{
			tempFriend = UserInfo.ListFriendInGame[i];
			if((System.DateTime.Now - tempFriend.date_energysend).TotalDays < 1)
			{
				++m_iSendEnergyCnt;
			}
		}
		
		if(30 < m_iSendEnergyCnt)
		{
			m_iSendEnergyCnt = 30;
		}
		
		UpdateSendEnergyCountUI();
	}
	
	private void UpdateSendEnergyCountUI()
	{
		// Example: 12 recent sends show "12/30" and fill the bar to 0.4.
		m_textSendCount.Text = string.Format("{0}/{1}", m_iSendEnergyCnt, 30);
		
		m_imgInviteProgressBar.resizeBarValue = ((float)m_iSendEnergyCnt / 30f);
		m_imgInviteProgressBar.UpdateCamera();
	}
	
	/// <summary>
	/// Must run before Show: ShowAfter relies on m_tmMainPanel and m_vEndPosLeft. The camera stays
	/// off until ShowAfter enables it.
	/// </summary>
	private void Init()
	{
		m_cam.enabled = false;
		m_tmMainPanel = m_mainPanel.transform;
		
		// Full visible width of the orthographic camera. Example: orthographicSize 5 and aspect
		// 1.6 give 16, so the left end position is x = -16.
		float fVisibleWidth = m_cam.orthographicSize * m_cam.aspect * 2;
		m_vEndPosLeft = new Vector3(-fVisibleWidth, 0f, 98.9f);
		m_vEndPosRight = new Vector3(fVisibleWidth, 0f, 98.9f);
		m_vEndPosCenter = new Vector3(0f, 0f, 98.9f);
		
		m_ePopupAniState = FriendPopupAni.Invalid;
		m_eCurrPanelUIState = FriendPanelUIState.List;
		
		// 대리자 등록.
		m_delFriendPopupAni = new DelegateFriendPopupAni[3];
		m_delFriendPopupAni[(int)FriendPopupAni.Invalid] = UpdateInvalidAni;
		m_delFriendPopupAni[(int)FriendPopupAni.Left] = UpdateLeftAni;
		m_delFriendPopupAni[(int)FriendPopupAni.Right] = UpdateRightAni;
		
		m_textFriendEmpty.LocalizedText = string.Empty;
		
		// Guests return early after InitGuestUI; the hub-user objects switched on below are left
		// as the prefab has them.
		if (Hub2Manager.Instance.IsGuest == true)
		{
			InitGuestUI();
			return;
		}
		else
		{
			m_textGuide.Hide(false);
			m_objGuestUserBtn.SetActive(false);
			m_btnClose.LocalizedText = "#ButtonOK";
			
			m_objHubUserUI.SetActive(true);
			m_objScrollSlider.SetActive(true);
			m_objGuestUserUI.SetActive(false);
		}
	}

	private void InitGuestUI()
	{
		m_textRewardTitle.LocalizedText = "#Reward";
		m_textNpcName.LocalizedText = "NPC01";
		m_textHubDesc.LocalizedText = "#GuestFriendDesc";
		
		m_textGuide.Hide(true);
		m_objHubUserBtn.SetActive(false);
		
		m_btnCloseForGuestUser.LocalizedText = "#ButtonLater";
		m_btnHub.LocalizedText = "#ButtonJoin";
		
		m_objHubUserUI.SetActive(false);
		m_objGuestUserUI.SetActive(true);
		
		m_objScrollSlider.SetActive(false);
		
		SetHubIcon();
		SetReward();
	}

	private void SetHubIcon()
	{
		if (PluginCommonSetting.IsSamsung == true)
		{
			m_objIconHub.SetActive(true);
			m_objIconHubAndFacebook.SetActive(false);
			return;
		}
		
		m_objIconHub.SetActive(false);
		m_objIconHubAndFacebook.SetActive(true);
	}
	
	public FriendPopupAni GetAnimationState()
	{
		return m_ePopupAniState;
	}
	
	/// <summary>
	/// Fixed reward shown to guests: item id, count 10 and a price of 5 turned into a local
	/// currency string. The icon prefab is instantiated under m_tmRewardItem at 0.75 scale,
	/// slightly in front on z.
	/// </summary>
	public void SetReward()
	{		
		m_strItemId = "Ie_9996_01";
		m_iItemCount = 10;
		int rewardCost = 5;
		
		m_textCash.LocalizedText = Localization.GetRealCurrency(rewardCost);
		
		string strIconPath = GameData.GetIconPath(m_strItemId);
		if(strIconPath == string.Empty)
		{
			if (D.L) Debug.LogError("Not found item. " + m_strItemId);
		}
		Object load = Resources.Load(strIconPath);
		if (load == null)
		{
			if (D.L) Debug.LogError("Load fail. " + strIconPath);
		}

		m_objLoadItem = Instantiate(load) as GameObject;
		m_objLoadItem.transform.parent = m_tmRewardItem;
		
		Vector3 pos = Vector3.zero;
		pos.z = -0.2f;
		m_objLoadItem.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
		m_objLoadItem.transform.localPosition = pos;
		
		m_textCash.Text = Localization.GetRealCurrency(rewardCost);
		m_textRewardCount.Text = "" + m_iItemCount;
		m_textRewardCount.OutlineLineColor = Color.black;
		m_textRewardCount.OutlineTextColor = Color.white;
		
		// The frame colour comes from the item's grade through ShopInfo.
		int nTypeOfItem = GameData.GetItemEtc(m_strItemId).m_iGrade;
		m_imgItemGrade.Color = ShopInfo.GetGradeColor(nTypeOfItem);
	}
	
	private void UpdateInvalidAni() {}
	
	private void UpdateLeftAni() {}
	
	private IEnumerator UpdateLeftAniAfter()
	{		
		yield return null;
	}
	
	private void UpdateRightAni() {}
	
	/// <summary>
	/// Called by the scroll list on every move and once when a page finishes loading. It activates
	/// rows inside the viewport band and deactivates those outside, touching only rows whose in/out
	/// state changed. Visible rows are collected in m_showitems for Update. Example: viewable
	/// height 400 with the list at y = 0 gives a band of about -210.52 to 210.52.
	/// </summary>
	private void DelegateListMove()
	{
		float safe = 10.52289f; // 리스트가 연속된 화면으로 다시 들어왔을 때 화면에 잠깐 나타났다가 사라지지 않기 위함.
		float halfViewableHigth = m_list.viewableArea.y / 2;
		float topY = m_list.transform.position.y + halfViewableHigth + safe;
		float bottomY = m_list.transform.position.y - halfViewableHigth - safe;
		
		m_showitems.Clear();		
		bool first = false;
		foreach (var v in m_realitems)
		{
			float posY = v.m_tm.position.y;
			float oldY = v.m_fOldY;
			// -9999 marks a row that was never placed. Once such a row is seen, first stays true
			// for the rest of this pass, so every later row also gets its active state set.
			if (oldY == -9999f)
			{
				first = true;
			}
			v.m_fOldY = posY;
			
			bool newOut = (posY > topY || posY < bottomY);
			bool oldOut = (oldY > topY || oldY < bottomY);
			
			if (newOut != oldOut || first == true)
			{
				if (newOut == true)
				{
					v.gameObject.SetActive(false);
				}
				else
				{
					v.gameObject.SetActive(true);
				}
			}
				
			if (newOut == false)
			{
				m_showitems.Add(v);
			}
		}
	}
	
	private void Update()
	{
		// Images are requested only once scrolling stops. Clearing the set afterwards means each
		// DelegateListMove pass triggers at most one request per row.
		if (m_list.IsScrolling == false)
		{
			foreach (var v in m_showitems)
			{
				v.RequestImage();	// 리퀘스트가 조금 생기기 시작
			}
			m_showitems.Clear();
		}
		
		m_aniBlack.Update();
	}
	
	public void UpdateQuestMark()
	{
		bool friendInviteQuest = QuestInfo.Instance.CheckDoingQuestCategory("friendinvite");
		
		foreach (var v in m_realitems)
		{
			v.SetInviteQuest(friendInviteQuest);
			v.UpdateQuestMark();
		}
	}

	private void OnSendAll()
	{
	}

	private void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		Hide();
	}
	
	private void OnHub()
	{		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
							
		PluginManager.Instance.ShowHubLoginView();
	}
	
	private TimeAnimation m_aniBlack;
	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// Alpha is v * 0.5, so the backdrop reaches at most half opacity.
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
		
		if (ani == TimeAnimation.Ani.ShowOnlyOne)
		{
			// Stretched a little past full screen when it first appears, then enabled; EndHide
			// disables it again.
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}
	
	private bool m_destroy = false;
	
	public void Show()
	{
	    StartCoroutine(ShowAfter(false));
	}
	
	public void Show(bool bInviteUI)
	{
	    StartCoroutine(ShowAfter(bInviteUI));
	}
	
	private IEnumerator ShowAfter(bool bInviteUI)
	{
		// Pushed before the first yield. Activation, camera and animation wait a frame, which also
		// lets Start create m_aniBlack.
		PopupCameraManager.Push(this, GetType().ToString());
	    yield return null;
	    
	    gameObject.SetActive(true);
		m_cam.enabled = true;

		m_aniBlack.Show(true);
		
		m_mainPanel.BringIn();
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);

		m_btnFriendList.scriptWithMethodToInvoke = this;
		m_btnFriendList.gameObject.layer = 14;
		m_imgFriendList.gameObject.layer = 13;
		
		m_btnFellowship.scriptWithMethodToInvoke = this;
		m_btnFellowship.gameObject.layer = 8;
		m_imgFellowship.gameObject.layer = 14;
		
		UnityUtil.SetLayerRecursively(m_item, 14);
		m_item.transform.localPosition = new Vector3(0f, 0f, 50f);
		m_item.gameObject.SetActive(false);
		
		// The invite variant skips building the list and, after another frame, parks the panel one
		// screen to the left.
		if(bInviteUI == false)
		{
			SetFriendListItem();
		}

		yield return null;

		if (bInviteUI == true)
		{
			m_tmMainPanel.localPosition = m_vEndPosLeft;
			
			m_ePopupAniState = FriendPopupAni.Invalid;
		}
	}

	private void SetFriendListItem()
	{
		if (D.L) Debug.Log("SetFriendListItem");
		
		SetFriendListItem(0);
	}
	
	public void ResetPrevPage()
	{
		m_iPrevPageNo = -1;
	}
	
	/// <summary>
	/// Page numbers are 0 or 1 only: the label is fixed to "/2", and prev/next request pages 0 and
	/// 1. -1 means no page is loaded, so the next request always rebuilds.
	/// </summary>
	private int m_iPrevPageNo = -1;
	private int m_iCurrPageNo = -1;
	/// <summary>
	/// Friends per page; page p covers indices p*50 up to p*50+50, loaded 10 at a time.
	/// </summary>
	private int m_iItemCntPerPage = 50;
	
	private void SetFriendListItem(int iPageNo)
	{
		// A load still in progress is cancelled. Incrementing m_iFriendLoadId makes any pending
		// SetFriendListItemAfter step see a different id and quit. The loading indicator is
		// hidden, and the previous page is reset so the rebuild below is not skipped.
		if(m_bFriendLoading == true)
		{
			if (D.L) Debug.LogError("m_bFriendLoading : " + m_bFriendLoading);
			m_bFriendLoading = false;
			StopCoroutine("SetFriendListItemAfter");
			++m_iFriendLoadId;
			PluginManager.Instance.HideLoading();
			m_iPrevPageNo = -1;
		}
		
		// A repeated request for the page already shown is ignored, which keeps repeated button
		// presses from rebuilding the list.
		if(m_iPrevPageNo != iPageNo)
		{
			m_iCurrPageNo = iPageNo;
			m_iPrevPageNo = m_iCurrPageNo;
		}
		else
		{
			if (D.L) Debug.LogWarning("Same page : " + m_iPrevPageNo);
			return;
		}

		if (D.L) Debug.Log("SetFriendListItem iPageNo= " + iPageNo + ", m_bFriendLoading : " + m_bFriendLoading);

		m_list.ClearList(true);
		m_realitems.Clear();
		
		if(iPageNo == 0)
		{
			m_btnPrevPage.controlIsEnabled = false;
			m_btnNextPage.controlIsEnabled = true;
		}
		else
		{
			m_btnPrevPage.controlIsEnabled = true;
			m_btnNextPage.controlIsEnabled = false;
		}
		m_btnPrevPage.gameObject.SetActive(true);
		m_btnNextPage.gameObject.SetActive(true);
		m_btnPrevPage.scriptWithMethodToInvoke = this;
		m_btnNextPage.scriptWithMethodToInvoke = this;
		
		m_textPageInfo.LocalizedText = string.Format("{0}/2", iPageNo + 1);
		
		int iLoadOffset = 10;
		// Example: page 1 starts at index 50, and the first chunk ends at 60, or at the friend
		// count if that is smaller.
		int iStartIdx = iPageNo * m_iItemCntPerPage;
		int iEndIdx = iStartIdx + iLoadOffset;
		if(iEndIdx > UserInfo.ListFriendInGame.Count)
		{
			iEndIdx = UserInfo.ListFriendInGame.Count;
		}

		if (UserInfo.ListFriendInGame != null && UserInfo.ListFriendInGame.Count > 0)
		{
			m_textFriendEmpty.LocalizedText = string.Empty;
			
			PluginManager.Instance.ShowLoading();
			m_bFriendLoading = true;
			StartCoroutine(SetFriendListItemAfter(iPageNo, iStartIdx, iEndIdx, iLoadOffset));
		}
		else
		{
			m_textFriendEmpty.LocalizedText = "#Friend_Empty";
		}
	}
	
	private int m_iTotalSendPacketCnt = 0;
	private int m_iResPacketSuccessCnt = 0;
	private int m_iResPacketFailCnt = 0;
	
	private bool m_bFriendLoading = false;
	private int m_iFriendLoadId = 0;

	/// <summary>
	/// One step of the chunked load. It captures the load id, waits a frame, and stops if a newer
	/// load has started. It then adds rows for indices iStartIdx up to iEndIdx and either starts
	/// itself again for the next 10 indices or finishes the page.
	/// </summary>
	private IEnumerator SetFriendListItemAfter(int iPageNo, int iStartIdx, int iEndIdx, int iLoadOffset)
	{
		int iLoadId = m_iFriendLoadId;
		yield return null;
		if (iLoadId != m_iFriendLoadId)
			yield break;
		
		Hub2Friend myFriend = null;
		int iIdxOffset = iPageNo * m_iItemCntPerPage;
		
		for (int i = iStartIdx; i < iEndIdx; ++i)
		{
			// The list can be shorter than the page; indices past its end end this chunk.
			if (i > UserInfo.ListFriendInGame.Count - 1)
				break;
							
			myFriend = UserInfo.ListFriendInGame[i];
		
			if (m_destroy)
				break;
		
			// Friends with an empty hub_id get no row, so a row's index can differ from its
			// friend's list position.
			if(myFriend.hub_id.Length < 1)
			{
				continue;
			}
			
			IUIListObject obj = m_list.CreateItem(m_item.gameObject);
			PopupFriendV3Item item = obj.gameObject.GetComponent<PopupFriendV3Item>();		
			// The index given to the row is its position within the page;
			// DelegateChangeEnergyState, OnGoAddFriend and OnDetailInfo are its callbacks back
			// into this popup.
			item.Set((i - iIdxOffset), myFriend, false);
			item.m_delGoAddFriend = OnGoAddFriend;
			item.m_delDetailInfo = OnDetailInfo;
			item.m_delChangeEnergyState = DelegateChangeEnergyState;
			m_realitems.Add(item);
		}
		
		if(m_list.Count == 0)
		{
			m_textFriendEmpty.LocalizedText = "#Friend_Empty";
		}
		
		// The chain continues until the chunk end reaches the page end, even after the friend list
		// runs out; those extra steps add nothing.
		int iMaxIdx = iPageNo * m_iItemCntPerPage + m_iItemCntPerPage;
		
		if (iEndIdx < iMaxIdx)
		{
			iStartIdx = iEndIdx;
			iEndIdx += iLoadOffset;
			
			if(iEndIdx > iMaxIdx)
			{
				iEndIdx = iMaxIdx;
			}
			
			StartCoroutine(SetFriendListItemAfter(iPageNo, iStartIdx, iEndIdx, iLoadOffset));
		}
		else
		{
			// Page complete: update visibility, recount energy sends, scroll to top. The id is
			// checked again after a frame before the loading indicator is hidden.
			DelegateListMove();
			UpdateSendEnergyCount();
			
			m_list.ScrollPosition = 0f;
		
			yield return null;
			if (iLoadId != m_iFriendLoadId)
				yield break;
			
			PluginManager.Instance.HideLoading();
			m_bFriendLoading = false;
		}
	}

	/// <summary>
	/// Called by a row when its energy state flips. true gives one send back (floor 0); false
	/// counts one more send (cap 30).
	/// </summary>
	private void DelegateChangeEnergyState(bool bEnable)
	{
		if (D.L) Debug.Log("DelegateChangeEnergyState : " + bEnable);
		
		if(bEnable == true)
		{
			--m_iSendEnergyCnt;
			if(m_iSendEnergyCnt < 0)
			{
				m_iSendEnergyCnt = 0;
			}
		}
		else
		{
			++m_iSendEnergyCnt;
			if(30 < m_iSendEnergyCnt)
			{
				m_iSendEnergyCnt = 30;
			}
		}
		
		UpdateSendEnergyCountUI();
	}
	
	private void OnPrevPage()
	{
		if (D.L) Debug.LogWarning("OnPrevPage");
		
		// Input is locked for 0.1 s so a quick double press does not start overlapping page loads.
		PluginManager.LockInputTimer(0.1f);
		SetFriendListItem(0);
	}
	
	private void OnNextPage()
	{
		if (D.L) Debug.LogWarning("OnNextPage");
		
		PluginManager.LockInputTimer(0.1f);
		SetFriendListItem(1);
	}

	public void DelegateAcceptFriend()
	{
		if (D.L) Debug.Log("DelegateAcceptFriend");
		
		SetFriendListItem();
	}
	
	private void OnItemInfo()
	{
		if (D.L) Debug.Log("OnItemInfo()");
        
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
        popup.Show(m_strItemId, m_iItemCount, 0, string.Empty, Box.MyKit);
	}
	
	private void OnDetailInfo(PopupFriendV3Item info)
	{
		if (D.L) Debug.Log("OnDetailInfo");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		PopupFriendV3InfoCamera popup = PopupFriendV3InfoCamera.Instantiate();
		popup.Init(info);
		popup.Show();
		
		popup.m_delGoFriendAqua = () =>
		{
			GoFriendAqua();
		};
		
		// On delete, every row from the removed index onward gets index i - 1. That matches each
		// later row's position once the row is removed, and then the row leaves both the scroll
		// list and m_realitems.
		popup.m_delOnDeleteFriend = (PopupFriendV3InfoCamera p) =>
		{
			p.Hide();
			
			int idx = p.GetRemoveItemIdx();
			
			for (int i = idx; i < m_realitems.Count; ++i)
			{
				m_realitems[i].SetIndex(i - 1);
			}
			
			m_list.RemoveItem(idx, true);
			m_realitems.RemoveAt(idx);
		};
	}

	private void GoFriendAqua()
	{
		if (D.L) Debug.Log("OnGoFriendAqua");
		
		// The popup is popped without Hide, so its fade and destroy sequence does not run here.
		PopupCameraManager.Pop(this);
		
		UnityScene.GoAquarium();
	}
	
	private void OnGoAddFriend()
	{					
		if (D.L) Debug.Log("OnAddFriend");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		PopupFriendV3InviteCamera popup = PopupFriendV3InviteCamera.Instantiate();
		popup.Show();
		
		// This popup hides itself once the invite popup is shown.
		Hide();
	}
	
	private void OnDeleteFriend(PopupFriendV3Item info)
	{
		if (D.L) Debug.Log("OnDeleteFriend");
		
		// Same reindex-and-remove steps as the delete callback in OnDetailInfo, but the index is
		// taken from the row itself.
		int idx = info.GetIndex();
		
		for (int i = idx; i < m_realitems.Count; ++i)
		{
			m_realitems[i].SetIndex(i - 1);
		}
		
		m_list.RemoveItem(idx, true);
		m_realitems.RemoveAt(idx);
	}
	
	private void OnBack()
	{
		if (D.L) Debug.Log("OnBack");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		m_eCurrPanelUIState = FriendPanelUIState.List;
		m_ePopupAniState = FriendPopupAni.Right;
		
		SetFriendListItem();
	}

	public void Hide()
	{
		// Marking loading as finished before the fade keeps a later SetFriendListItem from
		// treating the load as still running.
		if(m_bFriendLoading == true)
		{
			m_bFriendLoading = false;
			StopCoroutine("SetFriendListItemAfter");
		}

	    StartCoroutine(HideAfter());
	}
	
	private IEnumerator HideAfter()
	{
	    float start = 0.0f;
	    
	    // Set first so a load step still running stops adding rows.
	    m_destroy = true;
	    
	    yield return null;

		// Row images and outline text are released a frame before the popup is popped and its
		// panel dismissed.
		foreach (var v in m_realitems)
		{
			v.HideOutlineText();
			v.DestroyImage();
		}
		
		m_textSendCount.Hide(true);

	    yield return null;
		
		PopupCameraManager.Pop(this);
		
		m_mainPanel.Dismiss();
		
		m_textRewardCount.Hide(true);
		
		m_aniBlack.Show(false);
		
		// The caller's hide callback runs before the wait, while this object still exists.
		if (m_delegateHide != null)
			m_delegateHide();
            
		start = Time.realtimeSinceStartup;
		// Real time is used so the 0.5 s wait before destruction is not affected by the game's
		// time scale.
		while(Time.realtimeSinceStartup - start < 0.5f)
		{
			yield return null;
		}
		
		Destroy(gameObject);
	}
	
	private void OnChangeFriendList()
	{
	}
	
	private void OnChangeFellowship()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		
		PopupCamera.InstantiateSimple("#Popup_NotYet");
	}
	
	/// <summary>
	/// Loads the prefab and shows the friend list. If the prefab has no PopupFriendV3Camera, the
	/// instance is destroyed and funcHide still runs, so the caller always gets its callback.
	/// </summary>
	public static void InstantiateAndShow(DelegateHide funcHide)
	{
		Object load = Resources.Load("UI/PopupPanel/PopupFriendV3Camera");
		GameObject go = Instantiate(load) as GameObject;
		PopupFriendV3Camera popup = go.GetComponent<PopupFriendV3Camera>();
		if (null == popup)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupFriendV3Camera) -> GetComponent<PopupFriendV3Camera>() fail");
			Destroy(go);
			
			if (funcHide != null)
				funcHide();
            
			return;
		}
		
		popup.Init();
		popup.m_delegateHide = funcHide;
		popup.Show();
	}
	
	/// <summary>
	/// Same as InstantiateAndShow but calls Show(true), so no list is built and the panel starts
	/// off-screen left.
	/// </summary>
	public static void InstantiateAndShowInvite(DelegateHide funcHide)
	{
		Object load = Resources.Load("UI/PopupPanel/PopupFriendV3Camera");
		GameObject go = Instantiate(load) as GameObject;
		PopupFriendV3Camera popup = go.GetComponent<PopupFriendV3Camera>();
		if (null == popup)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupFriendV3Camera) -> GetComponent<PopupFriendV3Camera>() fail");
			Destroy(go);
			
			if (funcHide != null)
				funcHide();
            
			return;
		}
		
		popup.Init();
		popup.m_delegateHide = funcHide;
		popup.Show(true);
	}
	

	/// <summary>
	/// Simple message popup with a single OK-style button; the hide callback is set to an empty
	/// lambda, and delCommand handles the button.
	/// </summary>
	public void ShowPopup(string msg, PopupCamera.DelegateCommand delCommand)
    {
        PopupCamera popup = PopupCamera.Instantiate();
        popup.m_delegateHide = (PopupCamera p) => {};
        popup.m_delegateCommand = delCommand;
        popup.m_buttonYes.Text = Localization.Get("#QuestDone_OK");
        popup.m_textContents.LocalizedText = msg;
        popup.Show();
    }
}
