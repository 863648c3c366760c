/*
 * Runs the in-game pause menu: a dimming backdrop, divider lines and a grid of buttons that lead
 * to other scenes or popups. Show decides which buttons are usable from the tutorial and fishing
 * state, pushes this popup camera, then plays the backdrop, lines and buttons in sequence.
 * HideAfter plays them back in reverse and pops the camera. The per-frame Update drives the three
 * TimeAnimations, and their callbacks toggle visibility, button layers and the quest and new
 * marks. Scene-changing buttons go straight to the target scene when fishing is in a ready state,
 * and otherwise ask for confirmation first.
 */
using System.Collections;
using UnityEngine;

public class PopupInGamePauseCamera : MonoBehaviour, IPopupCamera {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no pause menu exists.
    /// </summary>
    public static PopupInGamePauseCamera Instance;

    public Camera m_camera;

    public SpriteRoot m_imgBlack;
    public SpriteRoot m_imgLine1;
    public SpriteRoot m_imgLine2;
    // Button.
    public SpriteText m_textMainMenu;
    public SpriteText m_textWorldMap;
    public SpriteText m_textAquarium;
    public SpriteText m_textShop;
    public SpriteText m_textMailBox;
    public SpriteText m_textOption;
    public SpriteText m_textRanking;
    public SpriteText m_textFishList;
    public SpriteText m_textAchievement;

    public Transform m_center;
    /// <summary>
    /// Indexed by BtnNameIdx, so the inspector order must match the enum and hold at least ten
    /// entries, because Close is index 9.
    /// </summary>
    public Transform[] m_buttons;
    public Transform[] m_lines;
    /// <summary>
    /// Invoked at the start of HideAfter, before any hide animation plays; it may be left null.
    /// </summary>
    public DelegateHide m_delegateHide;
    TimeAnimation m_aniButtons;
    TimeAnimation m_aniLines;
    /// <summary>
    /// One flag per entry of m_buttons. Show sets the flags, and DelegateAniButtons reads them to
    /// pick each button's final alpha and layer.
    /// </summary>
    private bool[] m_bEnables;
    public delegate void DelegateHide();
    TimeAnimation m_aniBlack;

    GameObject m_objAquaQuestMark;
    GameObject m_objGachaQuestMark;
    GameObject m_objMyKitQuestMark;
    
    GameObject m_objFriendQuestMark;
    GameObject m_objFriendInviteQuestMark;

    GameObject m_objGachaNewMark;
    GameObject m_objAchievementNewMark;
    GameObject m_objFishBookNewMark;
    GameObject m_objMailNewMark;


    /// <summary>
    /// Raised at the start of the button show animation and cleared after the first enabled button
    /// finishes, so the marks are rebuilt once per show and not once per button.
    /// </summary>
    private bool m_bNeedUpdateMark;

    /// <summary>
    /// Positions in m_buttons; several values are only read as indices when placing marks or
    /// disabling buttons.
    /// </summary>
    enum BtnNameIdx : int
    {
        MainTitle = 0,
        Woldmap = 1,
        Aquarium = 2,
        MyKit = 3,
        MailBox = 4,
        Option = 5,
        Ranking = 6,
        FishBook = 7,
        Achievement = 8,
        Close = 9,
    }

    /// <summary>
    /// At full show (v = 1) the backdrop reaches alpha 0.65, and at v = 0.5 it is 0.325. It is
    /// enlarged to 1.1 times full size when shown and turned off once fully hidden.
    /// </summary>
    void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1, 1, 1, v * 0.65f);

        if (TimeAnimation.Ani.StartShow == ani)
        {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (TimeAnimation.Ani.EndHide == ani)
        {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    #region Popup Camera
    public Camera GetCamera()
    {
        return this.m_camera;
    }

    /// <summary>
    /// The back key behaves like the main menu button, which can leave the level or ask for
    /// confirmation; nothing happens while UIManager blocks input.
    /// </summary>
    public void OnEscape()
    {
        if (D.L) Debug.Log("OnEscape");

        if (UIManager.instance.blockInput)
        {
           if (D.L) Debug.LogWarning("BlockInput");

           return;
        }

        OnMainMenu();
    }
    #endregion

    void Awake()
    {
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
    }

    // Use this for initialization
    void Start()
    {
        // NOTE : 버튼 애니메이션 재설정.
        UIButton[] temp = base.GetComponentsInChildren<UIButton>();
        foreach (UIButton button in temp)
            button.transitions = UnityUtil.DefaultButtonAnimation();
        
        UnityUtil.CheckRenderCamera(this, this.m_camera);

        // Set shad bt script.
        UnityUtil.SetButtonScript(this);

        // Set size.
        foreach (Transform tmItem in this.m_lines)
        {
            SpriteRoot resize = tmItem.gameObject.GetComponent<SpriteRoot>();
            UnityUtil.SetResize3x3(resize);
        }
        UIButton[] arrButton = base.GetComponentsInChildren<UIButton>();
        foreach (UIButton button in arrButton)
            button.Transitions = UnityUtil.DefaultButtonAnimation();

        // NOTE : 텍스트 설정.
        m_textMainMenu.LocalizedText = "#PauseV2MainMenu";
        m_textFishList.LocalizedText = "#PauseV2FishList";
        m_textAquarium.LocalizedText = "#PauseAquarium";
        m_textWorldMap.LocalizedText = "#PauseV2WorldMap";
        m_textRanking.LocalizedText = "#MainTitle_Ranking";
        m_textShop.LocalizedText = "#PauseV2MyOwn";
        m_textMailBox.LocalizedText = "#MainTitle_Mail";
        m_textOption.LocalizedText = "#MainTitle_Option";
        m_textAchievement.LocalizedText = "#MainTitle_Achieve";
        Localization.ResizeToSinglelineLocalizeText(m_textAquarium, m_textAquarium.Text);
        
        this.m_center.localPosition		= Vector3.zero;

        // Every button starts enabled; Show recomputes these flags each time the menu opens.
        this.m_bEnables = new bool[this.m_buttons.Length];
        for (int i = 0; i < this.m_buttons.Length; ++i)
            this.m_bEnables[i] = true;

        // Buttons fade in 0.1 s, the backdrop in 0.1 s and the lines in 0.2 s; HideJust puts each
        // into its hidden state at once, with no animation.
        this.m_aniButtons		= new TimeAnimation(0.1f, this.DelegateAniButtons);
        this.m_aniButtons.HideJust();
        this.m_aniBlack			= new TimeAnimation(0.1f, this.DelegateAniBlack);
        this.m_aniBlack.HideJust();
        this.m_aniLines			= new TimeAnimation(0.2f, this.DelegateAniLines);
        this.m_aniLines.HideJust();

        // The menu stays inactive after setup until Show activates it.
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The animations only advance here, so they stop while this object is inactive.
        m_aniBlack.Update();
        m_aniButtons.Update();
        m_aniLines.Update();
    }

    /// <summary>
    /// Uses DestroyImmediate so the old mark is gone before a new one is loaded onto the same
    /// button.
    /// </summary>
    void SafeDeleteGameObject(GameObject obj)
    {
        if (null != obj)
            DestroyImmediate(obj);
    }

    /// <summary>
    /// Rebuilds the quest markers on the menu buttons from the quests currently in progress. It
    /// does nothing until the in-game tutorial has ended.
    /// </summary>
    public void UpdateQuestMark()
    {
        if (UserInfo.InGameTutorialV2.InGameTutorialEnd != UserInfo.eCurrInGameTutorial)
            return;

        // Clearing the old marks first keeps repeated calls from stacking duplicate markers.
        SafeDeleteGameObject(m_objAquaQuestMark);
        SafeDeleteGameObject(m_objGachaQuestMark);
        SafeDeleteGameObject(m_objMyKitQuestMark);
        SafeDeleteGameObject(m_objFriendQuestMark);
        SafeDeleteGameObject(m_objFriendInviteQuestMark);

        string[] strField = { "buying", "extension" };

        bool bExistQuestCategory = false;
        
        // A fishtank quest matching either the buying or the extension field puts a mark on the
        // Aquarium button.
        bExistQuestCategory = QuestInfo.Instance.CheckDoingQuestMatching("fishtank", strField);

        if (bExistQuestCategory)
        {
            m_objAquaQuestMark = UnityUtil.LoadQuestMark(this.m_buttons[(int)BtnNameIdx.Aquarium].transform, new Vector3(0, 10, -1));
            m_objAquaQuestMark.transform.localScale = Vector3.one;
        }

        bool bExistQuestCategory2 = false;
        bExistQuestCategory2 = QuestInfo.Instance.CheckDoingQuestCategory("item");
        if (bExistQuestCategory2)
        {
            m_objMyKitQuestMark = UnityUtil.LoadQuestMark(this.m_buttons[(int)BtnNameIdx.MyKit].transform, new Vector3(0, 10, -1));
            m_objMyKitQuestMark.transform.localScale = Vector3.one;
        }

        bool bExistQuestCategory3 = false;
        bool bExistQuestCategory4 = false;
        bExistQuestCategory3 = QuestInfo.Instance.CheckDoingQuestCategoryAndMap(MapInfo.currentMap.m_strID, "friendinvite");
        bExistQuestCategory4 = QuestInfo.Instance.CheckDoingQuestCategoryAndMap(MapInfo.currentMap.m_strID, "friendvisit");

        // Friend invite or visit quests on the current map are marked on the MainTitle button.
        if (bExistQuestCategory4 || bExistQuestCategory3)
        {
            m_objFriendQuestMark = UnityUtil.LoadQuestMark(this.m_buttons[(int)BtnNameIdx.MainTitle].transform, new Vector3(0, 10, -1));
            m_objFriendQuestMark.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Places "new" markers on the mail, fish book and achievement buttons. Like UpdateQuestMark,
    /// it is skipped during the in-game tutorial.
    /// </summary>
    public void UpdateNewMark()
    {
        if (UserInfo.InGameTutorialV2.InGameTutorialEnd != UserInfo.eCurrInGameTutorial)
            return;

        SafeDeleteGameObject(m_objMailNewMark);
        if (UserInfo.IsMailExists)
        {
            m_objMailNewMark = UnityUtil.LoadNewMark(this.m_buttons[(int)BtnNameIdx.MailBox].transform, new Vector3(8, 7.8f, -1));
        }

        SafeDeleteGameObject(m_objFishBookNewMark);
        bool bExistNew = false;
        // Only books with m_iIdx 0 are checked; the loop stops at the first one that reports a new
        // completion.
        foreach (FishBookData fishBookData in GameData.ListFishBook)
        {
            if (fishBookData.m_iIdx == 0)
            {
                bExistNew = FishBookInfo.Instance.IsExistNewComplete(fishBookData.m_strFishBookID);
                if (bExistNew)
                    break;
            }
        }
        if (bExistNew)
        {
            m_objFishBookNewMark = UnityUtil.LoadNewMark(this.m_buttons[(int)BtnNameIdx.FishBook].transform, new Vector3(8, 7.8f, -1));
        }

        // An achievement mark is created only when none is currently held, so an existing mark
        // stays until it is destroyed.
        if (null == m_objAchievementNewMark)
        {
            SafeDeleteGameObject(m_objAchievementNewMark);
            bool bAchieveComplete = AchievementInfo.IsNewAchieve();
            if (bAchieveComplete)
            {
                m_objAchievementNewMark = UnityUtil.LoadNewMark(this.m_buttons[(int)BtnNameIdx.Achievement].transform, new Vector3(8, 7.8f, -1));
            }
        }
    }

    #region Delegate
    /// <summary>
    /// Scales and fades every divider line together: at v = 0.5 each line is half size at alpha
    /// 0.5.
    /// </summary>
    void DelegateAniLines(float v, TimeAnimation.Ani ani)
    {
        foreach (Transform tItem in this.m_lines)
        {
            tItem.localScale = new Vector3(v, v, 1);
            SpriteRoot sLine = tItem.gameObject.GetComponent<SpriteRoot>();
            sLine.Color = new Color(1, 1, 1, v);
            
            if (TimeAnimation.Ani.StartShow == ani)
                sLine.gameObject.SetActive(true);
            else if (TimeAnimation.Ani.EndHide == ani)
                sLine.gameObject.SetActive(false);
        }
    }
    void DelegateAniButtons(float v, TimeAnimation.Ani ani)
    {
        float s = v;
        Vector3 vScale = new Vector3(s, s, 1);
        foreach (Transform tItem in this.m_buttons)
            tItem.localScale = vScale;

        // m_bEnables and m_buttons are walked by the same index, so both arrays must be the same
        // length.
        for (int n = 0; n < this.m_bEnables.Length; ++n)
        {
            bool bEnable = this.m_bEnables[n];
            // The final argument is 1.0 for enabled buttons and 0.5 for disabled ones, so disabled
            // buttons settle visibly dimmer. The same colour is applied to the button's text.
            float c = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Quad_EaseIn, v, 1, 0, bEnable ? 1.0f : 0.5f);
            Color color = new Color(1, 1, 1, c);
            UIButton button = this.m_buttons[n].gameObject.GetComponent<UIButton>();
            button.Color = color;
            if (null != button.spriteText)
                button.spriteText.Color = color;

            if (TimeAnimation.Ani.StartShow == ani)
            {
                // Arms the single mark refresh that runs when the show animation ends.
                m_bNeedUpdateMark = true;

                this.m_buttons[n].gameObject.SetActive(true);
            }
            else if (TimeAnimation.Ani.EndShow == ani)
            {
                if (bEnable)
                {
                    // Enabled buttons move to layer 8 and disabled ones to layer 13 when the show
                    // ends, which separates them by layer from that point on.
                    this.m_buttons[n].gameObject.layer = 8;
                
                    if (m_bNeedUpdateMark)
                    {
                        UpdateQuestMark();
                        UpdateNewMark();
                        m_bNeedUpdateMark = false;       
                    }
                }
                else
                    this.m_buttons[n].gameObject.layer = 13;
            }
            else if (TimeAnimation.Ani.EndHide == ani)
                this.m_buttons[n].gameObject.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// Until the in-game tutorial ends, only Close is usable. After it, every button is enabled,
    /// then some are disabled depending on the fishing state.
    /// </summary>
    public void Show()
    {
        if (UserInfo.InGameTutorialV2.InGameTutorialEnd != UserInfo.eCurrInGameTutorial)
        {
            for (int i = 0; i < this.m_bEnables.Length; ++i)
                this.m_bEnables[i] = false;

            this.m_bEnables[(int)BtnNameIdx.Close] = true;
        }
        else
        {
            for (int i = 0; i < this.m_bEnables.Length; ++i)
                this.m_bEnables[i] = true;

            // Outside Ready and TutReady, My Kit, Achievement, Fish Book, Option and Ranking are
            // disabled.
            if (FishingManager.eFishingState != FISHING_STATE.Ready && FishingManager.eFishingState != FISHING_STATE.TutReady)// Ready 가 아니면 못나가게.
            {
                this.m_bEnables[(int)BtnNameIdx.MyKit] = false;
                this.m_bEnables[(int)BtnNameIdx.Achievement] = false;
                this.m_bEnables[(int)BtnNameIdx.FishBook] = false;
                this.m_bEnables[(int)BtnNameIdx.Option] = false;
                this.m_bEnables[(int)BtnNameIdx.Ranking] = false;
            }
            // NOTE : 캐스팅 중일때만 불가능.
            else if (FishingManager.eFishingState == FISHING_STATE.Ready && Singleton<InGameProc>.Instance.m_InGameCastingUI.GetCastingUIState() == CASTING_STATE.Show)
            {
                // In Ready, only My Kit is blocked, and only while the casting UI is shown.
                this.m_bEnables[(int)BtnNameIdx.MyKit] = false;
            }
        }

        // Effect Sound chanded.
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        // Effect Sound chanded.
        SoundManager.Instance.PlayUISound(UI_SOUND.OpenMenu);

        // 카메라 추가.
        PopupCameraManager.Push(this, this.GetType().ToString());
        this.gameObject.SetActive(true);

        // The camera is pushed and the object activated before the coroutine starts, because
        // StartCoroutine needs an active object.
        StartCoroutine(this.ShowAfter());
    }
    /// <summary>
    /// Input stays locked while the backdrop, lines and buttons start 0.2 s apart; it unlocks once
    /// the button animation has begun, not when it finishes.
    /// </summary>
    IEnumerator ShowAfter()
    {
        UIManager.instance.LockInput();

        yield return null;
        this.m_aniBlack.Show(true);

        // Real time is used so the delays elapse even when Time.timeScale is 0, as it may be in a
        // pause.
        float start1 = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start1 < 0.2f)
            yield return null;
        this.m_aniLines.Show(true);

        float start2 = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start2 < 0.2f)
            yield return null;
        this.m_aniButtons.Show(true);

        UIManager.instance.UnlockInput();
    }

    private void OnHide()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.CloseMenu);

        StartCoroutine(this.HideAfter());
    }
    /// <summary>
    /// Reverses ShowAfter: buttons, then lines, then backdrop, 0.2 s apart. The camera is popped
    /// and the object deactivated only after the backdrop has had time to fade.
    /// </summary>
    IEnumerator HideAfter()
    {
        UIManager.instance.LockInput();

        if (null != m_delegateHide)
            m_delegateHide();

        m_aniButtons.Show(false);

        float start1 = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start1 < 0.2f)
            yield return null;
        m_aniLines.Show(false);

        float start2 = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start2 < 0.2f)
            yield return null;
        m_aniBlack.Show(false);

        float start3 = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - start3 < 0.2f)
            yield return null;
        
        // 카메라 제거.
        PopupCameraManager.Pop(this);

        // Input is unlocked before the deactivation that ends this coroutine.
        UIManager.instance.UnlockInput();

        this.gameObject.SetActive(false);
    }

    // 각 버튼 함수.
    private void OnMainMenu()
    {
        // Outside Ready and TutReady, leaving goes through a confirmation popup instead of
        // changing scene directly; the aquarium, world map, gacha and mailbox buttons follow the
        // same pattern.
        if (FishingManager.eFishingState != FISHING_STATE.Ready &&
            FishingManager.eFishingState != FISHING_STATE.TutReady)
        {
            OnShowExitPopup("MainTitleScene");
            return;
        }

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);        

        StartCoroutine(this.SceneChangeAfter("MainTitleScene"));
    }

    private void OnShop()
    {
        if (InGameSceneManager.Instance == null)
        {
            SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
            if (D.L) Debug.LogWarning("InGameSceneManager.Instance == null");

            return;
        }

        // The pause menu starts hiding while the shop panel opens with the My Kit box selected.
        this.OnHide();

        // NOTE : Shop Panel.
        ShopPanel.s_box = Box.MyKit;
        ShopInfo.Instance.m_delegateHide = delegate()
        {
        };
        ShopInfo.Instance.Show();
    }

    private void OnFishList()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        PopupFishBookCamera p = PopupFishBookCamera.Instantiate();
        // When the fish book closes, the new marks are recomputed, because viewing it can clear
        // the fish book mark.
        p.m_delegateHide = delegate(PopupFishBookCamera popup)
        {
            UpdateNewMark();
        };
        p.Show();

        this.OnHide();
    }

    private void OnAqua()
    {
        if (FishingManager.eFishingState != FISHING_STATE.Ready &&
            FishingManager.eFishingState != FISHING_STATE.TutReady)
        {
            OnShowExitPopup("iQuariumV2Scene");
            return;
        }

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoAqua);
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);        

        StartCoroutine(this.SceneChangeAfter("iQuariumV2Scene"));
    }

    private void OnWorldMap()
    {
        if (FishingManager.eFishingState != FISHING_STATE.Ready &&
            FishingManager.eFishingState != FISHING_STATE.TutReady)
        {
            OnShowExitPopup("WorldMapScene");
            return;
        }

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);        

        StartCoroutine(this.SceneChangeAfter("WorldMapScene"));
    }

    private void OnQuest()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        // Opens the ranking popup on top of the pause menu without hiding it.
        PopupRankingCamera.InstantiateAndShow(delegate()
        {
        });
    }

    private void OnGacha()
    {
        if (FishingManager.eFishingState != FISHING_STATE.Ready &&
            FishingManager.eFishingState != FISHING_STATE.TutReady)
        {
            OnShowExitPopup("GachaV2Scene");
            return;
        }

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        StartCoroutine(this.SceneChangeAfter("GachaV2Scene"));
    }

    private void OnMailBox()
    {
        if (FishingManager.eFishingState != FISHING_STATE.Ready &&
            FishingManager.eFishingState != FISHING_STATE.TutReady)
        {
            OnShowExitPopup("MailBoxScene");
            return;
        }

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);        

        StartCoroutine(this.SceneChangeAfter("MailBoxScene"));
    }

    private void OnOption()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        this.OnHide();

        PopupOptionCamera.InstantiateAndShow(true);
        // The callback is set after the option popup is created, and it reopens the pause menu
        // when the options close.
        PopupOptionCamera.Instance.m_delHide = delegate()
            {
               Show();
            };
    }

    private void OnAchievement()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        StartCoroutine(this.SceneChangeAfter("AchievementScene"));
    }

    private void OnFriend()
    {
        // Starts the hide sequence directly, so no close sound is played.
        StartCoroutine(HideAfter());
        
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
    }
    
    private void OnFriendInvitation()
    {
        StartCoroutine(HideAfter());
        
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
    }

    /// <summary>
    /// Raises QuestInfo.m_bTalking and selects the current main quest mode before showing the quest
    /// popup, but only when a new main quest is reported.
    /// </summary>
    private void CheckNewQuestAndShow()
    {
        bool bNewQuestExist = PopupQuestV2Camera.Instance.CheckNewMainQuest();
        if (D.L) Debug.LogWarning("Check new quest state : " + bNewQuestExist);
        if (bNewQuestExist)
        {
            QuestInfo.m_bTalking = true;
            PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.CurrMainQuest);

            PopupQuestV2Camera.Instance.Show();
        }
    }

    /// <summary>
    /// Pops the camera and records the map being left, then changes scene after a short delay.
    /// </summary>
    IEnumerator SceneChangeAfter(string name)
    {
        PopupCameraManager.Pop(this);

        MapInfo.m_strLastLeaveMapID = MapInfo.currentMap.m_strID;

        // WaitForSeconds runs on scaled time, so timeScale has to be 1 before the wait or the 0.1
        // s delay would never end while paused.
        Time.timeScale = 1.0f; // For Title.
        yield return new WaitForSeconds(0.1f);

        UnityScene.Go(name);

        SoundManager.Instance.PlayBGM();
    }

    /// <summary>
    /// Confirmation before leaving mid-fishing. Yes performs the same steps as SceneChangeAfter
    /// without its delay or camera pop; No or closing only hides the popup.
    /// </summary>
    void OnShowExitPopup(string gotoSceneName)
    {
        // 확인팝업 중첩 방지를 위해, 팝업을 열어놓고 수정.
        PopupCamera popup = PopupCamera.Instantiate();

        popup.SetBlockDeviceInput(true);
        popup.m_delegateHide = delegate(PopupCamera a)
        {
            popup.Hide();
        };
        popup.m_delegateCommand = delegate(PopupCamera p, bool yes)
        {
            if (yes)
            {
                MapInfo.m_strLastLeaveMapID = MapInfo.currentMap.m_strID;

                Time.timeScale = 1.0f; // For Title.
                UnityScene.Go(gotoSceneName);

                SoundManager.Instance.PlayBGM();
            }
            else
            {
                popup.Hide();
            }
        };
        popup.m_textTitle.LocalizedText = "#IngameWarning";
        popup.m_textContents.LocalizedText = "#IngameOut";
        popup.m_buttonYes.LocalizedText = "#IngameOutTitle";
        popup.ShowForce();
    }
}
