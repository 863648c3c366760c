/*
 * Runs the fish book popup. It has a main list of books, a sub list of entries for the chosen
 * book, a fish info popup and a shortcut to the shop. Instantiate loads the prefab and calls Init,
 * which registers the camera, scales the lists to the camera and builds the main list. Show or
 * ShowSubFishBook refreshes the rows and turns off the in-game light. The panel switches keep
 * m_eCurrUIState in step, and OnEscape reads it to go back or exit. OnExit destroys the list
 * templates and the popup, pops the camera and calls m_delegateHide.
 */
using UnityEngine;

/// <summary>
/// Popup Fish Book Camera 
/// </summary>
public class PopupFishBookCamera : MonoBehaviour, IPopupCamera
{
    // Common
    public static PopupFishBookCamera Instance;                 // Static Instance

    public Camera m_cameraPopup;                                //!< Camera

    public GameObject m_objMainBookPanel = null;                //!< Main Book Panel
    public GameObject m_objSubBookPanel = null;                 //!< Sub Book Panel
    /// <summary>
    /// Template instance made from the main list item prefab in AddMainBookList; the scroll list
    /// clones it for each row and OnExit destroys it.
    /// </summary>
    private GameObject m_objMainListItem = null;                //!< Main List Item

    // Common UI
    public SpriteRoot         m_imgSubPanelTop = null;          //!< Sub Panel Top    
    public SpriteRoot         m_imgTopBarBG1 = null;            //!< 상단 UI 배경

    public UIScrollList       m_sclListMainFishBook = null;     //!< Main Fish Book List
    public UISlider           m_sliderMainFishBook = null;      //!< Main Slider

    public UIScrollList       m_sclListSubFishBook = null;      //!< Sub Book List
    public UISlider           m_sliderSubFishBook = null;       //!< Sub Slider

    public PackedSprite       m_imgMainSliderBG;
    public PackedSprite       m_imgSubSliderBG;

    public SpriteText m_textTitle;
    public SpriteText m_textDesc;


	// Sub
	private GameObject m_objFishBookSubListItem = null;			// Fish Book Sub List Item

	// Main
	private System.Collections.Generic.List<FishBookMainListItem> m_listMainFishBookScript = null;	//!< 지도 목록 스크립트 리스트

    /// <summary>
    /// m_bScaleAni is flipped every 0.5 seconds by UpdateAnimation and gates the reward pulse;
    /// m_bScaleUp holds the pulse direction.
    /// </summary>
    private bool m_bScaleAni = false;
    private bool m_bScaleUp = true;
    /// <summary>
    /// Pulsing scale kept between 1.0 and 1.05 on x and y by UpdateBtnRewardAni; Init resets it to
    /// one.
    /// </summary>
    public Vector3 m_vRewardBtnScale = Vector3.zero;

    /// <summary>
    /// Non-null while a fish info popup is open; OnRequestFishInfo opens at most one, and that
    /// popup's hide callback clears this.
    /// </summary>
    private PopupFishBookInfoCamera m_popupInfo = null;

    //! 낚시지도 UI 상태
    private FishBookUIState m_eCurrUIState = FishBookUIState.Main;

    /// <summary>
    /// Called at the very end of OnExit, after the popup has been destroyed and popped from the
    /// camera stack.
    /// </summary>
    public DelegateHide m_delegateHide = null;

    public float m_fElapsedTime = 0.0f;


    /// <summary>
    /// Created on first use by ShowCommonTopbar and reused afterwards; HideCommonTopbar relies on
    /// it already existing.
    /// </summary>
    private TopbarCommonUI m_commonTopbar = null;

    public Camera GetCamera()
    {
        return m_cameraPopup;
    }

    /// <summary>
    /// In the main list, escape closes the whole popup; in a sub list it returns to the main list,
    /// the same as the top bar's back callback.
    /// </summary>
    public void OnEscape()
    {
        if (D.L) Debug.Log("OnEscape");
        switch (m_eCurrUIState)
        {
            case FishBookUIState.Main:
                OnExit();
                break;
            case FishBookUIState.Sub:
                OnMainList();
                break;
        }        
    }


	// ------------------------------------------------------------------------
	// Method
	// ------------------------------------------------------------------------

	// Method : Awake()
	// ------------------------------------------------------------------------
	/*! 
		 \brief　생성자(?)
		 \param void
		 \return void
	 */
	// ------------------------------------------------------------------------
	private void Awake()
	{
		Instance = this;    
	}

	// Method : Init()
	// ------------------------------------------------------------------------
	/*! 
		 \brief	Init
		 \param void
		 \return void
	 */
	// ------------------------------------------------------------------------
	private void Init()
	{
        // Registers this popup on the camera stack; OnExit pops it again.
        PopupCameraManager.Push(this, this.GetType().ToString());

        m_popupInfo = null;
        float fCameraOrthographicSize = this.GetCamera().orthographicSize;
        // Scale factor for list heights and slider widths relative to an orthographic size of 100,
        // e.g. a size of 120 gives a ratio of 1.2.
        float fRatio = fCameraOrthographicSize / 100.0f;

        if (D.L) Debug.LogWarning("fCameraOrthographicSize : " + fCameraOrthographicSize);
        if (D.L) Debug.LogWarning("fRatio : " + fRatio);

        m_bScaleAni = false;
        m_bScaleUp = true;
        m_vRewardBtnScale = Vector3.one;

        // Main Scroll 조정
        Vector2 size = m_sclListMainFishBook.viewableArea;
        size.y = size.y * fRatio;
        m_sclListMainFishBook.viewableArea = size;
        m_sclListMainFishBook.UpdateCamera();

        // Sub Scroll 조정
        size = m_sclListSubFishBook.viewableArea;
        size.y = size.y * fRatio;

        // Moves the sub list by half the height change, read before viewableArea is overwritten
        // below; a 400 high area grown to 480 shifts it 40 down.
        float ySubScrollPos = ((0.5f) * ( m_sclListSubFishBook.viewableArea.y - size.y ) );
        Vector3 vPosSubScroll = m_sclListSubFishBook.transform.localPosition;
        vPosSubScroll.y += ySubScrollPos;
        m_sclListSubFishBook.transform.localPosition = vPosSubScroll;
        m_sclListSubFishBook.viewableArea = size;

        m_sclListSubFishBook.UpdateCamera();

        // Slider 조정
        m_sliderMainFishBook.width = m_sliderMainFishBook.width * fRatio;
        m_sliderSubFishBook.width = m_sliderSubFishBook.width * fRatio;

        float fBGMargin = 15.0f;
        // Each background is the slider width plus 14 (margin 15 minus 1), so a 300 wide slider
        // gets a 314 wide background.
        m_imgMainSliderBG.width = m_sliderMainFishBook.width + fBGMargin - 1.0f;
        m_imgSubSliderBG.width = m_sliderSubFishBook.width + fBGMargin - 1.0f;

        // UI Buttons
        UnityUtil.SetButtonScript(this);

        Vector2 vWorldResolution;
        UnityUtil.GetResolutionWorldSpace(GetCamera(), out vWorldResolution);

        // Top bar images are made 10% wider than the world-space screen width.
        m_imgTopBarBG1.width = (vWorldResolution.x * 1.1f);
        m_imgSubPanelTop.width = (vWorldResolution.x * 1.1f);

        UnityUtil.SetResize3x3(this);

        // Must exist before AddMainBookList, which fills it with the row scripts.
        m_listMainFishBookScript = new System.Collections.Generic.List<FishBookMainListItem>();

        // 목록 만들기
        AddMainBookList();

        // Player Status : UI state
        m_eCurrUIState = FishBookUIState.Main;
		// Starts with the main panel active on layer 8 and the sub panel inactive on layer 14; the
		// panel switches below swap these two layer numbers.
		m_objMainBookPanel.SetActive( true );
		m_objSubBookPanel.SetActive( false );

        UnityUtil.SetLayerRecursively(m_objMainBookPanel, 8);
        UnityUtil.SetLayerRecursively(m_objSubBookPanel, 14);

        SetDefaultLocalization();

        FirstLoad();
	}

    /// <summary>
    /// Requests one fish model up front; the callback does nothing with the loaded result.
    /// </summary>
    private void FirstLoad()
    {
        // 처음 리소스 로딩하므,.. 속도 느림을 방지하기 위해
        PatchLoader2.LoadFish("feb_fi_0002_01", (o) =>
        {
        });
    }

    private void SetDefaultLocalization()
    {
        m_textTitle.LocalizedText = "#FishMainListTitle";
        m_textDesc.LocalizedText = "#FishBookDesc";
    }

    // 현재 잡힌 물고기 갯수
    int GetColletFishCount(FishBookData data)
    {
        // Counts how many of the book's three fish IDs appear in the player's fishing records,
        // case-insensitively. Each ID counts at most once because the inner loop breaks on its
        // first match, and "pass" only marks the local array. Example: IDs A, B, C with records
        // for A and C give 2.
        int iCount = 0;
        string[] arrFishIdList = new string[3];
        arrFishIdList[0] = data.m_strFishID1;
        arrFishIdList[1] = data.m_strFishID2;
        arrFishIdList[2] = data.m_strFishID3;
        

        for (int i = 0; i < 3; i++)
        {
            foreach (FishingRecord record in UserInfo.Data.m_listRecord)
            {
                if (string.Compare(record.m_strFishID, arrFishIdList[i], true) == 0)
                {
                    arrFishIdList[i] = "pass";
                    iCount++;
                    break;
                }
            }
        }
        
        return iCount;
    }


    // ------------------------------------------------------------------------
    // Main

    // Method : AddMainBookList()
    // ------------------------------------------------------------------------
    /*! 
         \brief Add Main List
         \param void
         \return void
     */
    // ------------------------------------------------------------------------
    private void AddMainBookList()
    {
        // Refreshes the book data before the sorted indices and per-book params are read below.
        FishBookInfo.Instance.Init();

        if (D.L) Debug.LogWarning("AddMainBookList()");
        // Rows are rebuilt from scratch, so earlier row script references are dropped first.
        if (m_listMainFishBookScript.Count > 0)
        {
            m_listMainFishBookScript.Clear();
        }

        // FishBookMainListItem 생성
	    Object prefab = (Object)Resources.Load( "UI/FishBookPanel/FishBookMainListItem" );
        if (prefab == null && D.L) Debug.LogError("Error! AddMainBookList");
		// A single template instance; CreateItem clones it for every row.
		m_objMainListItem = Instantiate( prefab ) as GameObject;

        FishBookMainListItem script = null;
        IUIListObject item = null;

        // 정렬된 인덱스 통해 출력
        System.Collections.Generic.List<int> listMainBookIdx = FishBookInfo.Instance.GetMainBookIdxList();
        if (D.L) Debug.Log("ListMainBookIdx.Count : " + listMainBookIdx.Count);

        FishBookData data = null;

        FishBookDataParam dataparam = null;
        
        int iGotFishCount = 0;

        int i = 0;
        int iMapIdx = 0;

        int scrollPos = -1;

        // Walks books in the order from GetMainBookIdxList; i is the row position passed to the
        // row's Init, while iMapIdx indexes GameData.ListFishBook.
        for (i = 0; i < listMainBookIdx.Count; i++)
        {
            iMapIdx = listMainBookIdx[i];
            data = GameData.ListFishBook[iMapIdx];

            item = m_sclListMainFishBook.CreateItem(m_objMainListItem);
            script = ((IUIObject)item).gameObject.GetComponent<FishBookMainListItem>();
            script.Init(i, data, new FishBookMainListItem.DelegateEnter(OnEnterFishBook));

            dataparam = FishBookInfo.Instance.GetDataParam(data.m_strFishBookID);
            iGotFishCount = dataparam.m_iGotFishCount;
            script.SetProgressText(iGotFishCount);
            
            // When a book's next index reaches the end of ListFishBook, the list ends there. Its
            // row is already created but is not added to m_listMainFishBookScript, and no later
            // books get rows.
            if (dataparam.m_iNextIdx >= GameData.ListFishBook.Count)
            {
                break;
            }

            // Books with completed entries are flagged, and the first such row becomes the scroll
            // target.
            if ( dataparam.m_iCompleteCnt > 0)
            {
                script.SetNewComplete(true);
                if (scrollPos == -1)
                {
                    scrollPos = i;
                }
            }
            else
            {                
                script.SetNewComplete(false);
            }
            
            m_listMainFishBookScript.Add(script);
        }

        // Scrolls only when the target row is past index 2: a first completed book at row 5
        // scrolls there, while one at row 1 leaves the list at the top.
        if (scrollPos > 2)
            m_sclListMainFishBook.ScrollToItem(scrollPos, 1.0f);
    }

    private void UpdateMainBookList()
    {
        // Refreshes progress text and the completion flag on rows already built, without
        // recreating them; used on Show and when returning from a sub list.
        foreach (FishBookMainListItem script in m_listMainFishBookScript)
        {
            script.SetProgressText( FishBookInfo.Instance.GetDataParam(script.m_data.m_strFishBookID).m_iGotFishCount );
            script.SetNewComplete(FishBookInfo.Instance.IsExistNewComplete(script.m_data.m_strFishBookID));
        }
        m_sclListMainFishBook.UpdateCamera();
    }

    // ------------------------------------------------------------------------
    // Sub

    // Method : ClearSubFishBookList()
    // ------------------------------------------------------------------------
    /*! 
         \brief Clear Sub List
         \param void
         \return void
     */
    // ------------------------------------------------------------------------
    private void ClearSubFishBookList()
    {
        // The sub item template is rebuilt on each entry, so the previous one is destroyed before
        // the list rows are cleared.
        if (m_objFishBookSubListItem != null)
        {
            UnityEngine.Object.DestroyImmediate(m_objFishBookSubListItem);
            m_objFishBookSubListItem = null;
        }

        m_sclListSubFishBook.ClearList(true);
    }

    // Method : AddSubFishBookList()
    // ------------------------------------------------------------------------
    /*! 
         \brief Add Sub List
         \param void
         \return void
     */
    // ------------------------------------------------------------------------
    private void AddSubFishBookList(int idx)
    {
        
        Object prefab = (Object)Resources.Load("UI/FishBookPanel/FishBookSubListItem");
        if (prefab == null && D.L) Debug.LogError("Error! AddSubFishBookList");
        m_objFishBookSubListItem = Instantiate(prefab) as GameObject;

        FishBookSubListItem script = null;
        IUIListObject item = null;

        // idx is the main row's index; the following main book bounds the range of sub entries.
        FishBookData dataMain = FishBookInfo.Instance.GetMainFishBookData(idx);
        FishBookData dataNextMain = FishBookInfo.Instance.GetMainFishBookData(idx + 1);
        FishBookData dataSub = null;

        // startidx -> completeidx
        int begin = FishBookInfo.Instance.GetDataParam( dataMain.m_strFishBookID ).m_iNextIdx;
        
        int end = GameData.ListFishBook.Count;

        if (dataNextMain != null)
        {
            end = FishBookInfo.Instance.GetDataParam(dataNextMain.m_strFishBookID).m_iCurrIdx;
        }
        
        int scrollPos = 0;
        int count = 0;
        for (int i = begin; i < end; i++)
        {

            item = m_sclListSubFishBook.CreateItem(m_objFishBookSubListItem);
            script = ((IUIObject)item).gameObject.GetComponent<FishBookSubListItem>();

            dataSub = GameData.ListFishBook[i];
            
            // 낚시지도 UI
            script.Init(dataMain.m_strFishBookID, dataSub);
            
            // Each row reports reward completion, fish info requests and inventory requests back
            // to this popup.
            script.m_delRewardComplete = OnFishBookRewardComplete;

            script.m_delRequestFishInfo = OnRequestFishInfo;

            script.m_delGoMyInven = OnMyInven;

            // The first entry in the CollectingComplete state becomes the scroll target; 0 also
            // stands for none found yet.
            if (scrollPos == 0 && script.GetFishBookState() == FishBookSubListItem.FishBookState.CollectingComplete)
            {
                scrollPos = count;
            }

            count++;
        }


        // set progress
        // m_sliderSubFishBook는 참조 해제가 아니므로 setProgress 사용 할 수 없음
        float fElementHeight = (script != null) ? script.m_imgBGItem.height : 0.0f;
        float fSpacing = m_sclListSubFishBook.itemSpacing * (count - 1);
        // Covers count-1 rows plus count-1 gaps. Rows 100 high with spacing 10 and 4 rows give
        // 330, so in a 480 high view the slider and its background are hidden.
        float fTotalHeight = (fElementHeight * (count - 1)) + fSpacing;

        if (fTotalHeight >= m_sclListSubFishBook.viewableArea.y)
        {
            m_sliderSubFishBook.Hide(false);
            m_imgSubSliderBG.Hide(false);
        }
        else
        {
            m_sliderSubFishBook.Hide(true);
            m_imgSubSliderBG.Hide(true);
        }

        // Scrolls only when the target is beyond the fourth row.
        if (scrollPos > 3 )
            m_sclListSubFishBook.ScrollToItem(scrollPos, 1.0f);
    }

    // ------------------------------------------------------------------------
    // Events

    private void OnRequestFishInfo(FishBookSubListItem script, string strFishId, bool bGotFish)
    {
        // 물고기 정보 팝업창 워드
        if ( m_popupInfo != null )
        {
            // Only one info popup at a time; further requests while it is open are ignored.
            return;
        }

        m_popupInfo = PopupFishBookInfoCamera.Instantiate();

        // Clearing the reference on hide lets the next request open a new popup.
        m_popupInfo.m_delegateHide = delegate(PopupFishBookInfoCamera popup)
        {
            m_popupInfo = null;
        };

        // The popup closes on any command, whatever answer it carries.
        m_popupInfo.m_delegateCommand = delegate(PopupFishBookInfoCamera popup, bool yes)
        {
            popup.Hide();
        };

        string strTemp = Localization.Get(strFishId);
        
        // Uncaught fish show ??? as the title, but the resize below always uses the real name's
        // text.
        if (bGotFish)
            m_popupInfo.m_textTitle.LocalizedText = strTemp;
        else
            m_popupInfo.m_textTitle.LocalizedText = "???";
        Localization.ResizeMultilineLocalizedText(m_popupInfo.m_textTitle, strTemp);

        FishData data = GameData.GetFish(strFishId);
        string strFishModel = data.m_strModel;
        int iRareRate = data.m_iRareRate;

        string strMapNameList = string.Empty;
        // Collects the localized names of maps that hold this fish, skipping any map ID containing
        // _04. Names are one per line, with a newline added before every name but the first.
        foreach (MapFishData m in GameData.ListMapFish)
        {
            if (m.m_strMapID.Contains("_04"))
            {
                continue;
            }
            if (string.Compare(m.m_strFishID, strFishId, true) == 0)
            {
                if (strMapNameList.CompareTo(string.Empty) != 0)
                {
                    strMapNameList += "\n";
                }

                strMapNameList += Localization.GetMapName(m.m_strMapID);
            }
        }
        m_popupInfo.Show(strFishId, strFishModel, strMapNameList, bGotFish, 63.0f, iRareRate);
    }

    private void OnFishBookRewardComplete( FishBookSubListItem script )
    {
        // Passes the book ID from the row's own data to FishBookInfo.
        FishBookInfo.Instance.UpdateRewardComplete(script.m_data.m_strFishBookID);
    }

    private void OnMyInven()
    {        
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        // Opens the shop on the MyKit box; the shop's hide callback restores the fish book top
        // bar, with its back button leading to OnMainList.
        ShopPanel.s_box = Box.MyKit;
        ShopInfo.Instance.m_delegateHide = delegate()
        {
            ShowCommonTopbar(TopbarUIType.FishBook, OnMainList);
        };
        ShopInfo.Instance.Show();
    }


    private void Update()
    {
        UpdateAnimation();
    }

    private void UpdateAnimation()
    {
        // Flipping m_bScaleAni every 0.5 seconds makes the pulse run for half a second, pause for
        // half a second, and repeat.
        m_fElapsedTime += Time.deltaTime;

        if (m_fElapsedTime > 0.5f)
        {
            m_fElapsedTime = 0.0f;
            m_bScaleAni = !m_bScaleAni;
        }

        if (m_bScaleAni)
        {
            UpdateBtnRewardAni(0.5f);
        }
    }

    private void UpdateBtnRewardAni(float fSpeed)
    {
        if (m_bScaleUp)
        {
            // At speed 0.5 the scale moves 0.5 per second, so from 1.0 it reaches the 1.05 cap in
            // about 0.1 seconds and turns back.
            m_vRewardBtnScale += (Vector3.one * (Time.deltaTime * fSpeed));
        }
        else
        {
            m_vRewardBtnScale -= (Vector3.one * (Time.deltaTime * fSpeed));
        } 

        // Clamps and reverses at either bound; the upper clamp also keeps z at 1.
        if (m_vRewardBtnScale.x > 1.05f)
        {
            m_bScaleUp = false;

            m_vRewardBtnScale = new Vector3(1.05f, 1.05f, 1.0f);
        }
        else if (m_vRewardBtnScale.x < 1.0f)
        {
            m_bScaleUp = true;

            m_vRewardBtnScale = Vector3.one;
        }
    }

    // TopBar 부분 Show & Hide 반복처리를 하지 않도록 교체.
    // Show 하는 컨텐츠의 Event Function 을 Hide 전에 Hide 를 하면 NullReference 에러가 발생해서 생긴 문제

    private void ShowCommonTopbar(TopbarUIType uiType, TopbarCommonUI.DelegateBack delBack)
    {
        // The top bar is created and initialised only once; later calls just show it with the new
        // type and back callback.
        if(m_commonTopbar == null)
        {
            m_commonTopbar = TopbarCommonUI.Instantiate();
            m_commonTopbar.Init();
        }
        
        m_commonTopbar.Show(uiType, delBack);
    }
    private void HideCommonTopbar()
    {
        // Requires ShowCommonTopbar to have run at least once; OnMainList is its caller.
        m_commonTopbar.Hide();
    }

    // 메인 > 서브로 진입
    private void OnEnterFishBook(FishBookMainListItem fishbookMainListItem)
    {
        if (D.L) Debug.Log("OnEnterFishBook - map idx : " + fishbookMainListItem.m_iIdx);

        // Sub makes OnEscape return to the main list instead of exiting.
        m_eCurrUIState = FishBookUIState.Sub;

        ShowCommonTopbar(TopbarUIType.FishBook, OnMainList);

        m_objSubBookPanel.SetActive(true);
        m_objMainBookPanel.SetActive(false);

        // Swaps the layer numbers set in Init, so the sub panel gets layer 8 and the main panel
        // layer 14.
        UnityUtil.SetLayerRecursively(m_objMainBookPanel, 14);
        UnityUtil.SetLayerRecursively(m_objSubBookPanel, 8);

        // Clearing first removes the old template and rows before the new book's rows are built.
        ClearSubFishBookList();
        AddSubFishBookList(fishbookMainListItem.m_iIdx);
    }

    private void EnterSubFishBook( string strMainBookId )
    {
        // Same switch as OnEnterFishBook but without the top bar; ShowSubFishBook shows it
        // afterwards.
        m_eCurrUIState = FishBookUIState.Sub;
        m_objSubBookPanel.SetActive(true);
        m_objMainBookPanel.SetActive(false);
        UnityUtil.SetLayerRecursively(m_objMainBookPanel, 14);
        UnityUtil.SetLayerRecursively(m_objSubBookPanel, 8);

        ClearSubFishBookList();
        // Finds the main row whose book ID matches case-insensitively and uses its index to build
        // the sub list.
        int idx = m_listMainFishBookScript.Find( obj=> string.Compare( obj.m_data.m_strFishBookID, strMainBookId, true ) == 0 ? true : false ).m_iIdx;
        AddSubFishBookList(idx);
    }

    // 서브 > 메인 이동
    private void OnMainList()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        m_eCurrUIState = FishBookUIState.Main;
        // Hides the top bar, restores the main panel and the layers from Init, and refreshes
        // progress on the existing rows.
        HideCommonTopbar();
        if ( D.L ) Debug.Log("OnMapList()");
        m_objMainBookPanel.SetActive(true);
        m_objSubBookPanel.SetActive(false);
        UnityUtil.SetLayerRecursively(m_objMainBookPanel, 8);
        UnityUtil.SetLayerRecursively(m_objSubBookPanel, 14);
        UpdateMainBookList();
    }

    private void OnExit()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        if( D.L ) Debug.Log("OnExit()");
        // Turns the in-game light back on under the same map check that Show used to turn it off.
        if (GameData.IsMap(MapInfo.m_strLastLeaveMapID))
        {
            InGameProc.Instance.EnableInGameLight(true);
        }
        // The templates are separate instances, so they are destroyed along with the popup object
        // itself.
        UnityEngine.Object.DestroyImmediate( m_objMainListItem );
        UnityEngine.Object.DestroyImmediate(m_objFishBookSubListItem);
        UnityEngine.Object.DestroyImmediate( this.gameObject );

        // Pops from the camera stack after destruction, then notifies the owner.
        PopupCameraManager.Pop(this);

        if (m_delegateHide != null)
            m_delegateHide(this);
    }

    // ------------------------------------------------------------------------
    // Public

    // Method : Show()
    // ------------------------------------------------------------------------
    /*! 
         \brief Show Popup
         \param void
         \return void
     */
    // ------------------------------------------------------------------------
    public void Show()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
        // Refreshes the rows through the static Instance, which Awake set to the most recently
        // created popup.
        Instance.UpdateMainBookList();
        if (GameData.IsMap(MapInfo.m_strLastLeaveMapID))
        {
            InGameProc.Instance.EnableInGameLight(false);
        }
    }

    /// <summary>
    /// Opens straight onto the sub list of the given main book. It refreshes the main rows,
    /// switches panels, dims the in-game light and shows the top bar with back leading to
    /// OnMainList.
    /// </summary>
    public void ShowSubFishBook(string strMainBookId)
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
        UpdateMainBookList();
        EnterSubFishBook( strMainBookId );
        if (GameData.IsMap(MapInfo.m_strLastLeaveMapID))
        {
            InGameProc.Instance.EnableInGameLight(false);
        }
        
        ShowCommonTopbar(TopbarUIType.FishBook, OnMainList);
    }

    // ------------------------------------------------------------------------
    // Static Instantiate

    // Method : Instantiate()
    // ------------------------------------------------------------------------
    /*! 
         \brief Instantiate
         \param void
         \return void
     */
    // ------------------------------------------------------------------------
    public static PopupFishBookCamera Instantiate()
    {
        // Instantiating runs Awake, which sets Instance, and then Init builds the popup. Returns
        // null if the prefab or its component is missing, destroying the created object in the
        // second case.
        Object prefab = (Object)Resources.Load("UI/PopupPanel/PopupFishBookCamera");
        if (null == prefab)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupFishBookCamera) fail");
            return null;
        }

        GameObject obj = Instantiate(prefab) as GameObject;
        PopupFishBookCamera script = obj.GetComponent<PopupFishBookCamera>();
        if (null == script)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupFishBookCamera) -> GetComponent<PopupFishBookCamera>() fail");
            Destroy(obj);
            return null;
        }

        script.Init();
        return script;
    }
    
    // ------------------------------------------------------------------------
    // CallBack

    // Method : OnBlockInput()
    // ------------------------------------------------------------------------
    /*! 
         \brief Blocking 알림
         \param void
         \return void
     */
    // ------------------------------------------------------------------------
    private void OnBlockInput()
    {
        if (D.L) Debug.Log("OnBlockInput");
    }

    /// <summary>
    /// The state decides what OnEscape does: exit from Main, go back from Sub.
    /// </summary>
    private enum FishBookUIState
    {
        Main = 0,
        Sub,
    }

    public delegate void DelegateHide(PopupFishBookCamera popup);
}
