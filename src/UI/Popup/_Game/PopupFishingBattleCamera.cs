/*
 * Runs a popup that lists friends' fishing-battle entries in two pages of up to 50 rows, plus a
 * log of past battles sorted newest first. Show sends a server request. On success it rebuilds the
 * battle data and calls Init, which lays out the screen, fills the log list and loads page 0; Show
 * then pushes the popup onto the camera stack and slides the panel in. Friend rows are created ten
 * at a time by a coroutine. The list's move callback turns off rows outside the visible band,
 * queues visible rows so Update can request their images once scrolling stops, and loads the next
 * ten rows when the last created row comes into view. A load-id counter lets a newer page load end
 * a running one, and Hide stops row creation, dismisses the panel and destroys the object half a
 * second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupFishingBattleCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened popup.
	/// </summary>
	public static PopupFishingBattleCamera Instance;
	
	public Camera m_camera;
	public UIPanel		m_panel;
	public UIButton		m_btnBack;
	public SpriteRoot	m_imgBG;
	public Transform	m_tmScreenBottom;
	public SpriteRoot	m_imgTopBarBG;
	public SpriteRoot	m_imgDescArea;
	public UIScrollList	m_sclFriends;
	public UISlider 	m_sliderFriends;
	public UIScrollList m_sclLastInfo;
	public UISlider		m_sliderLastInfo;
	public PackedSprite	m_imgSliderBG;
	public PackedSprite	m_imgSliderLastInfoBG;
	public SpriteRoot	m_imgPageBtnBG;
	public SpriteText	m_textTitle;
	public SpriteText	m_textDesc;
	public SpriteText	m_textLastInfoTitle;
	public UIButton		m_btnPrevPage;
	public UIButton		m_btnNextPage;
	public SpriteText	m_textPageInfo;
	public SpriteText	m_textFriendEmpty;
	public GameObject	m_prefabBattle;
	public GameObject	m_prefabLastInfo;

	public delegate void DelegateHide(PopupFishingBattleCamera popup);
	/// <summary>
	/// Called from HideAfter after the panel is dismissed and before the half-second wait that ends
	/// in Destroy.
	/// </summary>
	public DelegateHide m_delegateHide;
	
	//Paging Variable
	private int m_iPrevPageNo = -1;
	private int m_iCurrPageNo = -1;
	/// <summary>
	/// Page p covers battle indexes p*50 up to p*50+49.
	/// </summary>
	private int m_iItemCntPerPage = 50;
	/// <summary>
	/// True while a SetFriendListItemAfter run started by SetFriendListItem is in progress.
	/// </summary>
	private bool m_bFriendLoading = false;
	/// <summary>
	/// Each increment makes any running SetFriendListItemAfter exit at its next id check.
	/// </summary>
	private int m_iFriendLoadId = 0;
	
	/// <summary>
	/// Rows created for the current page, in index order; the move callback's paging test relies on
	/// that order.
	/// </summary>
	private List<FishingBattleItem> m_realitems = new List<FishingBattleItem>();
	/// <summary>
	/// Rows found inside the visible band on the last move callback; Update drains this list.
	/// </summary>
	private List<FishingBattleItem> m_showitems = new List<FishingBattleItem>();

	public Camera GetCamera()
	{
		return m_camera;
	}

	public void OnEscape()
	{
		if (D.L)
		{Debug.LogError("OnEscape");
		}
		OnExit();
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Runs after every successful battle request: the top bar is widened to 110% of the screen's
	/// world width and set at orthographicSize minus 40% of its height, before SetScrollListSize
	/// reads that height.
	/// </summary>
	void Init()
	{		
		//Set Resize and UI Align
		Vector2 vSize;
		UnityUtil.GetResolutionWorldSpace(GetCamera(), out vSize);
		m_imgTopBarBG.width = vSize.x * 1.1f;
		
		UnityUtil.SetResize3x3(this);
		
		Transform tmTopBarBG = m_imgTopBarBG.transform;
		Vector3 v3TopBarBGPos = tmTopBarBG.localPosition;
		v3TopBarBGPos.x = 0.0f;
		v3TopBarBGPos.y = GetCamera().orthographicSize - m_imgTopBarBG.height * 0.4f;
		tmTopBarBG.localPosition = v3TopBarBGPos;
		
		UnityUtil.SetFullSizeMore(m_imgBG, 1.5f);
		//End
		
		SetDefaultLocalization();
		SetSriptWithMethodToInvoke();
		
		SetScrollListSize();
		
		SetLastInfoUI();
		SetFishingBattleList();
		
		// Hooked after page 0 has been requested, because the callback computes ranges from
		// m_iCurrPageNo.
		m_sclFriends.m_delegateMove = DelegateListMove;
	}

	private void FirstLoad()
	{
		PatchLoader2.LoadFish("feb_fi_0002_01", delegate(UnityEngine.Object o) {return;});
	}

	void SetDefaultLocalization()
	{
		m_textTitle.LocalizedText		= "#FishingBattleTitle";
		m_textDesc.LocalizedText		= "#FishingBattleDesc";
		m_textLastInfoTitle.LocalizedText = "#BattleLastInfoTitle";
	}

	void SetSriptWithMethodToInvoke()
	{
		UnityUtil.SetButtonScript(this);
	}

	/// <summary>
	/// The friend list fills the space between the top of the page-button background and the bottom
	/// of the description area. Example: orthographic size 5, button background at y 0.2 with
	/// height 0.8 gives -4.0; a top bar of height 1 and a description of height 1.5 give 5-0.6-1.5
	/// = 2.9. The view is then 6.9 high, the slider 6.072, its background 20.072, and the list
	/// centre sits at 2.9-3.657 = -0.757.
	/// </summary>
	void SetScrollListSize()
	{
		//PosY ====================================
		float fOrthographicSize = GetCamera().orthographicSize;
		float fScrBottomPosY	= -fOrthographicSize;
		float fBtnPageMaxPosY	= fScrBottomPosY + m_imgPageBtnBG.transform.localPosition.y + m_imgPageBtnBG.height;
		float fScrTopPosY		= fOrthographicSize - m_imgTopBarBG.height*0.6f - m_imgDescArea.height;
		//=========================================
		
		//LIST================================================================================
		float fScrollViewHeight		= fScrTopPosY - fBtnPageMaxPosY;
		Vector2 viewableAreaFriends = m_sclFriends.viewableArea;
		viewableAreaFriends.y		= fScrollViewHeight;
		m_sclFriends.viewableArea	= viewableAreaFriends;
		m_sclFriends.UpdateCamera();
		
		//Slider
		m_sliderFriends.width		= (fScrollViewHeight * 0.88f);
		m_sliderFriends.UpdateCamera();
		
		//Slider BG
		float fSliderBGResizeInterval	= 15f;
		m_imgSliderBG.width				= m_sliderFriends.width + fSliderBGResizeInterval - 1f;
		m_imgSliderBG.UpdateCamera();
		
		//ScrollList Pos
		Vector3 v3Pos	= m_sclFriends.transform.localPosition;
		v3Pos.y			= fScrTopPosY - fScrollViewHeight*0.53f;
		m_sclFriends.transform.localPosition  = v3Pos;
		
		//Screen Bottom Pos
		Vector3 v3ScreenBottomPos	= m_tmScreenBottom.localPosition;
		v3ScreenBottomPos.y			= fScrBottomPosY;
		m_tmScreenBottom.localPosition = v3ScreenBottomPos;
		//================================================================================================
		
		//LAST INFO LIST =================================================================================
		Transform tmLastInfoTitle = m_textLastInfoTitle.transform;
		Vector2 lastinfoViewableArea = m_sclLastInfo.viewableArea;
		// Log view height is the distance from the screen bottom to a point three character sizes
		// below the log title, measured relative to the top of the page-button background.
		lastinfoViewableArea.y = Mathf.Abs(fScrBottomPosY) - Mathf.Abs(fBtnPageMaxPosY + tmLastInfoTitle.localPosition.y - m_textLastInfoTitle.characterSize*3f);
		m_sclLastInfo.viewableArea = lastinfoViewableArea;
		m_sclLastInfo.UpdateCamera();
		
		//Slider
		m_sliderLastInfo.width		= (lastinfoViewableArea.y * 0.65f);
		m_sliderLastInfo.UpdateCamera();

		//Last Info Slider BG
		fSliderBGResizeInterval	= 9f;
		m_imgSliderLastInfoBG.width	= m_sliderLastInfo.width + fSliderBGResizeInterval - 2f;
		m_imgSliderLastInfoBG.UpdateCamera();
		//================================================================================================
	}
	
	void SetFishingBattleList()
	{
		// SetFriendListItem(0) does nothing if page 0 is already marked as loaded, so callers
		// clear m_iPrevPageNo first when they need a reload.
		m_sclFriends.ClearList(true);
		
		SetFriendListItem(0);
	}
	
	public void ResetPrevPage()
	{
		m_iPrevPageNo = -1;
	}
	
	/// <summary>
	/// Refetches from the server and clears the page marker so that the page-0 reload in Init is
	/// not skipped as a repeat.
	/// </summary>
	public void RefreshCurrentPage()
	{
		FishingReqGetFishingBattle req = new FishingReqGetFishingBattle();
		PhpManager.Instance.SendRequest(req, delegate (FishingResGetFishingBattle res) {
			PluginManager.Instance.HideLoading();
			if(res.IsReturnFail)
			{
				PopupCamera.InstantiateErrorMsg(res);
			}
			else
			{
				//successProc

				if(D.L)
				{Debug.LogError("FishingReqGetFishingBattle success. UserInfo.ListFishingBattle.Count : " + UserInfo.ListFishingBattle.Count);}

				ResetPrevPage();
				BattleInfo.SetBattleDataList();
				Init();
			}
		});
	}
	
	/// <summary>
	/// The band is the list's world y plus or minus half the viewable height plus a fixed offset. A
	/// row is turned on or off only when its inside/outside state differs from the previous call,
	/// or on a first pass, detected by the -9999 sentinel in m_fOldY; once set, isFirst stays true
	/// for every later row in the same pass.
	/// </summary>
	void DelegateListMove()
	{
		//ListItem 줄 간격 / 2의 수치 + ListItem size  =============================//
		float fHeightOffset = 10.52289f;
		//==========================================================================//
		float fHeightMultiply = m_sclFriends.viewableArea.y/2f;
		
		//List Space for Topper and Down side==========================//
		float fPlusHeight	= m_sclFriends.transform.position.y + fHeightMultiply + fHeightOffset;
		float fMinusHeight	= m_sclFriends.transform.position.y - fHeightMultiply - fHeightOffset;
		//================================================================//
		
		m_showitems.Clear();
		
		int iTotalCount = BattleInfo.GetCount();
		// Exclusive end of the current page, and the total is capped to it: with 73 battles, page
		// 1 gives a max of 100 and a total of 73, and page 0 gives 50.
		int iCurPageMaxNo = m_iCurrPageNo*m_iItemCntPerPage + m_iItemCntPerPage;
		if(iTotalCount > iCurPageMaxNo)
			iTotalCount = iCurPageMaxNo;

		bool isRequestPaging = false;
		bool isFirst = false;
		foreach(FishingBattleItem item in m_realitems)
		{			
			float fCurrentY = item.m_tm.position.y;	
			float fOldY = item.m_fOldY;
			
			if(fOldY == -9999f)
				isFirst = true;
			
			item.m_fOldY = fCurrentY;
			
			bool bCurreYInThePlusLimitHeight	= (fCurrentY > fPlusHeight) ? true : false;	// if Curre Y out of the List(Area)	-> return true
			bool bCurreYInThTheMinusLimitHeight	= (fCurrentY < fMinusHeight) ? true : false;// if Curre Y out of the List(Area)	-> return true
			
			bool bCurreYInHeight = false;
			bool bOldYInHeight	= false;
			// Despite its name, true means the row is outside the band.
			bCurreYInHeight		= (bCurreYInThePlusLimitHeight || bCurreYInThTheMinusLimitHeight) ? true : false;
			bOldYInHeight		= (fOldY > fPlusHeight || fOldY < fMinusHeight) ? true : false;
			
			if(bCurreYInHeight != bOldYInHeight || isFirst)
			{
				if(bCurreYInHeight) //Outside
				{
					item.gameObject.SetActive(false);
				}
				else				//Inside
				{
					item.gameObject.SetActive(true);
					
					
					int iCurPageMinNo = m_iCurrPageNo*m_iItemCntPerPage;
					
					// Paging is requested only after the first pass, while the page has rows left
					// to create and the row entering view is the last one created: on page 1 with
					// 20 rows created, row index 69 matches because 20-1 == 69-50.
					if(!isFirst)
					if(m_realitems.Count<iTotalCount)
					if(m_realitems.Count-1 == item.GetIndex()-iCurPageMinNo)
					{
						isRequestPaging = true;
					}
				}
			}
			
			if(!bCurreYInHeight)
			{
				m_showitems.Add(item);
			}
		}
		
		if(isRequestPaging)
		{
			isRequestPaging = false;
			
			int iLoadCnt = 10;
			// The next batch continues right after the created rows: page 1 with 20 rows loads 70
			// to 80, capped at the page end. This path does not set m_bFriendLoading.
			int iStartIdx= m_realitems.Count + m_iCurrPageNo*m_iItemCntPerPage;
			int iEndIdx = iStartIdx + iLoadCnt;
			if(iEndIdx > iCurPageMaxNo)
				iEndIdx = iCurPageMaxNo;
			
			StartCoroutine(SetFriendListItemAfter(m_iCurrPageNo, iStartIdx, iEndIdx, iLoadCnt));
		}
		
	}

	/// <summary>
	/// A load already running is ended by bumping the load id and hiding the loading indicator.
	/// Asking for the page already shown returns without rebuilding. Prev is enabled only away from
	/// page 0 and Next only on page 0. The first batch covers up to ten indexes, capped at the
	/// battle count.
	/// </summary>
	void SetFriendListItem(int iPageNo)
	{
		//for fisrt load-------
		if(m_bFriendLoading)
		{
			if(D.L)
			{Debug.LogError("m_bFriendLoading : " + m_bFriendLoading);}
			m_bFriendLoading = false;
			StopCoroutine("SetFriendListItemAfter");
			++m_iFriendLoadId;
			PluginManager.Instance.HideLoading();
			m_iPrevPageNo = -1;
		}
		//-------
		
		if(m_iPrevPageNo != iPageNo)
		{
			m_iCurrPageNo	= iPageNo;
			m_iPrevPageNo	= m_iCurrPageNo;
		}
		else
		{
			if(D.L)
			{Debug.LogWarning("Same page : " + m_iPrevPageNo);}
			return;
		}
		
		if(D.L)
		{Debug.Log("SetFriendListItem iPageNo= " + iPageNo +", m_bFriendLoading : " + m_bFriendLoading);}
		
		m_sclFriends.ClearList(true);
		m_realitems.Clear();
		
		if(iPageNo == 0)
		{
			m_btnPrevPage.controlIsEnabled	= false;
			m_btnNextPage.controlIsEnabled	= true;
		}
		else
		{
			m_btnPrevPage.controlIsEnabled	= true;
			m_btnNextPage.controlIsEnabled	= false;
		}
		
		m_btnPrevPage.gameObject.SetActive(true);
		m_btnNextPage.gameObject.SetActive(true);
		
		m_btnPrevPage.scriptWithMethodToInvoke	= this;
		m_btnNextPage.scriptWithMethodToInvoke	= this;
		
		// The page total shown is always 2.
		m_textPageInfo.LocalizedText = string.Format("{0}/2", iPageNo + 1);
		
		int iLoadCnt = 10;
		
		int iStartIdx	= iPageNo*m_iItemCntPerPage;
		int iEndIdx		= iStartIdx + iLoadCnt;
		
		if(iEndIdx > BattleInfo.GetCount())
			iEndIdx = BattleInfo.GetCount();
		
		if(BattleInfo.GetFriendDataList() != null && BattleInfo.GetCount() > 0)
		{
			m_textFriendEmpty.LocalizedText = string.Empty;			
			m_bFriendLoading = true;
			StartCoroutine(SetFriendListItemAfter(iPageNo, iStartIdx, iEndIdx, iLoadCnt));
		}
		else
		{
			m_textFriendEmpty.LocalizedText = "#Friend_Empty";
		}
	}
	
	/// <summary>
	/// The load id is captured before the first yield, and the coroutine exits if a newer load has
	/// bumped it by then. Row creation stops at the battle count or once m_destroy is set; null
	/// data and prefabs without FishingBattleItem are skipped. The final check leaves the loading
	/// flag and indicator to a newer run if one has started.
	/// </summary>
	private IEnumerator SetFriendListItemAfter(int iPageNo, int iStartIdx, int iEndIdx, int iLoadOffset)
	{
		int iLoadId = m_iFriendLoadId;
		PluginManager.Instance.ShowLoading();
		yield return null;
		if (iLoadId != m_iFriendLoadId)
			yield break;
		
		FriendBattleData myFriendInfo = null;

		int iMaxIdx = iPageNo*m_iItemCntPerPage + m_iItemCntPerPage;
		if(iEndIdx > iMaxIdx)
			iEndIdx = iMaxIdx;
		

		for(int i=iStartIdx; i<iEndIdx; ++i)
		{
			if(i > BattleInfo.GetCount()-1)
				break;

			myFriendInfo = BattleInfo.GetFriendData(i);
			
			if(m_destroy)
			{
				break;
			}
			
			if(myFriendInfo == null)
				continue;
			
			IUIListObject itemObject		= m_sclFriends.CreateItem(m_prefabBattle);
			FishingBattleItem item		= itemObject.gameObject.GetComponent<FishingBattleItem>();
			
			if (item == null)
				continue;
			
			item.Set(i, myFriendInfo);
			
			m_realitems.Add(item);
		}

		if(m_sclFriends.Count == 0)
		{
			m_textFriendEmpty.LocalizedText = "#Friend_Empty";
		}

		yield return null;
		if (iLoadId != m_iFriendLoadId)
			yield break;
		m_bFriendLoading = false;
		PluginManager.Instance.HideLoading();
	}

	/// <summary>
	/// Each log entry becomes a list row titled from the key "#BattleLastInfoType" plus its type,
	/// filled with the hub id ("None" if unknown), the fish name and a length of base plus increase
	/// times count (0.5 when no battle data exists). Types outside 1 to 3 get no title.
	/// </summary>
	void SetLastInfoUI()
	{
		m_sclLastInfo.ClearList(true);
		IUIListObject obj						= null;
		FishingBattleLastInfoItem addItem		= null;
		
		if(D.L)
		{Debug.LogWarning("UserInfo.ListFishingBattleLog.Count : " + UserInfo.ListFishingBattleLog.Count);}
		
		string strHubID 	= string.Empty;
		string strFishName 	= string.Empty;
		string strLength	= string.Empty;
		string title		= string.Empty;
		
		BattleData curData = null;

		Hub2UserInfo hub2UserInfo = null;
		// Sorts the shared UserInfo list in place, so other readers of it also see newest-first
		// order.
		UserInfo.ListFishingBattleLog.Sort(delegate(FishingBattleLog a, FishingBattleLog b) {
			if(a.date > b.date) return -1;
			if(a.date < b.date) return 1;
			return 0;
		});


		foreach(FishingBattleLog log in UserInfo.ListFishingBattleLog)
		{
			obj						= m_sclLastInfo.CreateItem(m_prefabLastInfo);
			addItem					= obj.gameObject.GetComponent<FishingBattleLastInfoItem>();
			
			hub2UserInfo = Hub2Manager.Instance.GetHub2UserInfo(log.hub_uid);
			if(hub2UserInfo != null)
			{
				strHubID = hub2UserInfo.hub_id;
			}
			else
			{
				strHubID = "None";
			}
			
			if(log.type < 1 || log.type > 3)
				continue;
			
			curData			= GameData.GetBattleData(log.fish_id);
			
			if(D.L)
			{Debug.LogError("log.fish_id:"+log.fish_id);}
			
			strFishName		= Localization.Get(log.fish_id);
			
			
			if(curData != null)
			{
				strLength		= Localization.GetLengthOfFish(curData.m_fBaseLength +  curData.m_fIncreaseLength*log.count);
			}
			else
			{
				strLength		= Localization.GetLengthOfFish(0.5f);
			}
			
			title			= Localization.Get("#BattleLastInfoType" + log.type.ToString(), strHubID, strFishName, strLength);
			
			
			addItem.Init(title, log.date.Date.ToString("yyyy-MM-dd"));
		}
	}

	/// <summary>
	/// Image requests wait until scrolling stops. The queue is then cleared, so each row is
	/// requested once per move callback that saw it in view.
	/// </summary>
	void Update()
	{
		if(!m_sclFriends.IsScrolling)
		{	
			foreach(FishingBattleItem item in m_showitems)
			{
				item.RequestImage();
			}
			m_showitems.Clear();
		}
	}


	/// <summary>
	/// Invoked by the page buttons through scriptWithMethodToInvoke; a 0.1 second input lock blocks
	/// rapid repeat taps.
	/// </summary>
	private void OnPrevPage()
	{
		if(D.L)
		{Debug.LogWarning("OnPrevPage");}
		PluginManager.LockInputTimer(0.1f);
		SetFriendListItem(0);
	}

	private void OnNextPage()
	{
		if(D.L)
		{Debug.LogWarning("OnNextPage");}
		PluginManager.LockInputTimer(0.1f);
		SetFriendListItem(1);
	}

	private void OnExit()
	{
		SoundManager.Instance.PlayUISound (UI_SOUND.ButtonCancel);
		
		Hide();
	}
	
	
	public void Show()
	{
		SoundManager.Instance.PlayUISound (UI_SOUND.ButtonPopUp);
		PluginManager.Instance.ShowLoading();

		FishingReqGetFishingBattle req = new FishingReqGetFishingBattle();
		PhpManager.Instance.SendRequest(req, delegate (FishingResGetFishingBattle res) {
			PluginManager.Instance.HideLoading();
			if(res.IsReturnFail)
			{
				PopupCamera.InstantiateErrorMsg(res);
			}
			else
			{
				//successProc
				
				if(D.L)
				{Debug.LogError("FishingReqGetFishingBattle success. UserInfo.ListFishingBattle.Count : " + UserInfo.ListFishingBattle.Count);}
				
				BattleInfo.SetBattleDataList();
				Init();
				
				PopupCameraManager.Push(this, this.GetType().ToString());
				
				m_panel.BringIn();
			}
		});
	}

	/// <summary>
	/// Clears the loading flag before HideAfter sets m_destroy, which also stops a running row
	/// loop.
	/// </summary>
	public void Hide()
	{
		if(m_bFriendLoading)
		{
			m_bFriendLoading = false;
			StopCoroutine("SetFriendListItemAfter");
		}
		StartCoroutine(HideAfter());
	}

	/// <summary>
	/// Two frames pass before popping and dismissing the panel. The half-second wait uses
	/// realtimeSinceStartup, so it runs even if timeScale is zero.
	/// </summary>
	private IEnumerator HideAfter()
	{
		float start = 0f;

		m_destroy = true;

		yield return null;
		yield return null;

		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		
		//call delegate
		if (m_delegateHide != null)
		{
			m_delegateHide(this);
		}

		start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < 0.5f)
			yield return null;

		Destroy(gameObject);
		
		yield break;
	}


	/// <summary>
	/// Returns null if the prefab cannot be loaded, or if it lacks this component, in which case
	/// the created object is destroyed. Callers then call Show to fetch data and open the popup.
	/// </summary>
	public static PopupFishingBattleCamera Instantiate()
	{
		UnityEngine.Object o = Resources.Load("UI/PopupPanel/PopupFishingBattleCamera");
		if(null == o)
		{
			if(D.L)
			{Debug.LogError("Resources.Load(PopupFishingBattleCamera) fail");}

			return null;
		}

		GameObject go = Instantiate(o) as GameObject;
		
		PopupFishingBattleCamera result = go.GetComponent<PopupFishingBattleCamera>();
		if(null == result)
		{
			if(D.L)
			{Debug.LogError("Resources.Load(PopupFishingBattleCamera) -> GetComponent<PopupFishingBattleCamera>() fail");}
			Destroy(go);
			return null;
		}

		return result;
	}

	void OnBlockInput()
	{
		if(D.L)
		{Debug.Log("OnBlockInput");}
	}

	bool m_destroy = false;
}
