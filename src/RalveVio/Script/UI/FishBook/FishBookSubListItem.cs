/*
 * Builds one sub book page. It has up to three fish slots and a reward button. Init stores the
 * book data and calls SetCollectionListUI. That method loads a fish image for each slot, either
 * the silhouette or the real one depending on the player's records, and derives a state of
 * Collecting, CollectingComplete or RewardComplete. SetRewardIcon and SetRewardState then build
 * the reward icon and style the button for that state. Pressing the reward button checks inventory
 * space for rod, line and lure rewards, then sends a completion request. On success the state
 * becomes RewardComplete, the stamp animation plays and m_delRewardComplete is notified.
 */
using UnityEngine;

public class FishBookSubListItem : MonoBehaviour
{
    // 서브북 내용(합성 필요)
    public Transform[] m_arrTmFishInfoBox;

    /// <summary>
    /// Holds one grade mark per slot, created lazily by AddGradeMark. Like m_arrGotFish, it is
    /// indexed 0–2 to match m_strFishID1–3.
    /// </summary>
    private GameObject[] m_arrGradeMark = new GameObject[3];
    public SpriteText[] m_arrTextFishName;
    public bool[] m_arrGotFish = new bool[3];

    public PackedSprite m_imgBGItem;

    private FishBookState m_eFishBookState;

    /// <summary>
    /// Material of the reward count text. It is taken in SetRewardIcon and recolored in
    /// SetRewardState, so SetRewardIcon must run first.
    /// </summary>
    private Material m_mtrlItemCountText;

    // state
    public enum FishBookState
    {
        Collecting,
        CollectingComplete,
        RewardComplete
    }

    public UIPanel m_stampPanel;

    public UIButton m_btnReward;
    private Transform m_tmReward;
    private SpriteRoot m_imgReward;

    public GameObject m_objActiveBtn;
    public GameObject m_objActiveBtnCover;
    public GameObject m_objDeactiveBtn;
    public SpriteText m_textBookTitle;
    public SpriteText m_textRewardBtnName;
    public SpriteText m_textRewardItemName;
    public SpriteText m_textRewardItemCount;

    // etc
    public string m_strMainBookId;
    public FishBookData m_data;
    public delegate void DelegateGoShop();
    public delegate void DelegateRequestFishInfo(FishBookSubListItem subFishBook, string strFishId, bool bGotFish);
    public delegate void DelegateRewardComplete(FishBookSubListItem subFishBook);
    public DelegateRequestFishInfo m_delRequestFishInfo;
    public DelegateRewardComplete m_delRewardComplete;
    public DelegateGoShop m_delGoMyInven;

    // pos 설정
    private Vector3 m_vGradePos = new Vector3(10.0f, 8.0f, -0.1f);

    void Start()
    {
        UnityUtil.SetButtonScript(this);
    }

	void Update ()
    {
        // While the reward is claimable, the button takes its scale every frame from
        // PopupFishBookCamera.Instance, so all claimable buttons share one scale value. The other
        // states reset the scale to one in SetRewardState.
        if (m_eFishBookState == FishBookState.CollectingComplete)
        {
            m_btnReward.transform.localScale = PopupFishBookCamera.Instance.m_vRewardBtnScale;
        }
	}

    public void Init( string mainBookId, FishBookData data )
    {
        // stampPanel
        UnityUtil.SetLayerRecursively(m_stampPanel.transform, (int)GameLayer.IgnoreRaycast);
        m_strMainBookId = mainBookId;
        m_data = data;
        m_textBookTitle.LocalizedText = data.m_strFishBookID;
        m_tmReward = m_btnReward.transform;
        SetCollectionListUI();
    }

    public FishBookState GetFishBookState()
    {
        return m_eFishBookState;
    }

    private void PlayStampAnimation()
    {
        UnityUtil.SetLayerRecursively(m_stampPanel.transform, (int)GameLayer.CoverGameUI);
        m_stampPanel.BringIn();
        SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);
    }

    /// <summary>
    /// The ID "0" (compared case-insensitively) marks an unused slot; every other ID counts as a
    /// fish.
    /// </summary>
    private bool IsExistFishBookList(string strFishId)
    {
        if (string.Compare(strFishId, "0", true) != 0) return true;
        return false;
    }

    // 이미지 로드
    private bool AddFishIcon(int i, string strFishId)
    {
        bool bGotFish = false;

        GameObject obj = null;
        Transform tm = null;
        Object o = null;

        // path
        string strPath = "FishSilhouette/Prefabs/";
        string strFishPath = null;

        // 실루엣 처리
        string strFishIcon = strFishId.Insert(3, "b");
        // visible fish : false, silhoutte fish :true 
        string strFish = strFishIcon;

        // ### 피쉬정보, 갯수
        // 이미 등록했다면, 피쉬정보 볼 수 있게!
        // 현재는 같은 종류의 피쉬를 여러번 잡으면 기록이 n개 추가되지만, 이는 추후 수정할 수 있으므로 이런식으로 코드를 짬
        FishingRecord record = null;
        // A fish counts as caught when any record matches its ID, ignoring case. The first match
        // supplies the grade mark, and the loop stops there.
        foreach (FishingRecord container in UserInfo.Data.m_listRecord)
        {
            if (string.Compare(container.m_strFishID, strFishId, true) == 0)
            {
                strFish = strFishId;
                bGotFish = true;
                m_arrGotFish[i] = true;
                record = container;
                break;
            }
        }

        strFishPath = strPath + strFish;

        string strFishName = Localization.Get(strFishId);
        // Uncaught fish show "???", but the resize below is measured on the real name, so the
        // label layout is the same in both cases.
        if (m_arrGotFish[i])
        {
            m_arrTextFishName[i].LocalizedText = strFishName;
        }
        else
        {
            m_arrTextFishName[i].LocalizedText = "???";
        }

        bool isResized = Localization.ResizeMultilineLocalizedText(m_arrTextFishName[i], strFishName);
        if (isResized && !Localization.IsKO)
        {
            m_arrTextFishName[i].lineSpacing = 0.9f;
        }

        // ex) FishSilhouette/Prefabs/Fi_0001_02 or FishSilhouette/Prefabs/Fi_0103_02(없음 0103 -> 0101)
        o = Resources.Load(strFishPath);
        if (o == null)
        {
            if (D.L) Debug.LogWarning("o is null! strFishPath : " + strFishPath);
            // A missing prefab, for example when no silhouette exists for that ID, falls back to
            // one fixed fish prefab.
            o = Resources.Load("FishSilhouette/Prefabs/Fi_0006_01");
        }

        obj = (GameObject)(Instantiate(o));
        UnityUtil.SetLayerRecursively(obj.transform, (int)GameLayer.GameUI);
        tm = obj.transform;
        tm.parent = m_arrTmFishInfoBox[i];
        tm.localPosition = new Vector3(0, 0, -0.1f);
        // Two specific fish keep full scale; every other fish image is shrunk to 0.8.
        if (strFishId == "Fi_0018_01" || strFishId == "Fi_0004_01")
            tm.localScale = Vector3.one;
        else
            tm.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        if (record != null)
        {
            AddGradeMark(i, record);
        }

        return bGotFish;
    }

    private void AddGradeMark(int idx, FishingRecord record)
    {
        // Returns early when the slot already has a mark, so a repeated call for the same slot
        // never stacks a second grade mark.
        if (m_arrGradeMark[idx] != null)
        {
            return;
        }

        m_arrGradeMark[idx] = UnityUtil.LoadGradeMark(m_arrTmFishInfoBox[idx], m_vGradePos);
        int imgIdx = GameData.GetFishGrade(record);
        GradeMark grade = m_arrGradeMark[idx].GetComponent<GradeMark>();
        grade.SetGrade(imgIdx);
    }

    // 1. list scene
    private void SetCollectionListUI()
    {
        bool bRewardComplete = UserInfo.Instance.IsFishbookComplete(m_data.m_strFishBookID);
        // Starts true and is only cleared by a slot whose fish is not caught. Unused slots never
        // clear it, so a book whose three IDs are all "0" counts as fully collected.
        bool bCollectingComplete = true;
        string[] arrStrFishId = { m_data.m_strFishID1, m_data.m_strFishID2, m_data.m_strFishID3 };

        for (int i = 0; i < arrStrFishId.Length; i++)
        {
            if (IsExistFishBookList(arrStrFishId[i]))
            {
                if (AddFishIcon(i, arrStrFishId[i]) == true)
                {
                }
                else
                {
                    bCollectingComplete = false;
                }
            }
            else
            {
                // 없으면 fish 정보를 렌더링할 필요 없음
                UnityUtil.SetLayerRecursively(m_arrTmFishInfoBox[i], (int)GameLayer.IgnoreRaycast);
                UnityUtil.SetLayerRecursively(m_arrTextFishName[i], (int)GameLayer.IgnoreRaycast);
            }
        }

        // state 설정
        if (bRewardComplete)
        {
            m_eFishBookState = FishBookState.RewardComplete;
        }
        else if (bCollectingComplete)
        {
            m_eFishBookState = FishBookState.CollectingComplete;
        }
        else
        {
            m_eFishBookState = FishBookState.Collecting;
        }

        // reward icon
        SetRewardIcon();
        // SetRewardIcon must come first, because it creates m_imgReward and m_mtrlItemCountText,
        // which SetRewardState recolors.
        SetRewardState();
    }

    /// <summary>
    /// 실제 아이콘 내용을 생성한다.
    /// </summary>
    private void SetRewardIcon()
    {
        GameObject obj = null;
        Transform tm = null;
        Object o = null;

        o = Resources.Load(GameData.GetIconPath(m_data.m_strRewardID));
        if (o == null)
        {
            if (D.L) Debug.LogError("o is null!");
        }
        obj = (GameObject)(Instantiate(o));
        // The instantiated icon becomes a child of the reward button and is later tinted gray by
        // SetRewardState.
        m_imgReward = obj.GetComponent<SpriteRoot>();
        if (m_imgReward == null)
        {
            if (D.L) Debug.LogError("reward icon null");
        }

        tm = obj.transform;
        tm.parent = m_btnReward.transform;
        tm.localPosition = new Vector3(0, 0.4f, -0.1f);
        tm.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        UnityUtil.ResizeIcon(obj);
        m_textRewardItemName.LocalizedText = Localization.Get(m_data.m_strRewardID);
        m_textRewardItemCount.Text = "x" + m_data.m_iRewardCount;
        if (m_textRewardItemCount.gameObject)
        {
            m_mtrlItemCountText = m_textRewardItemCount.gameObject.renderer.material;
        }

        Localization.ResizeMultilineLocalizedText(m_textRewardItemName, m_textRewardItemName.Text);
    }

    private void SetRewardState()
    {
        bool isGray = false;
        switch (m_eFishBookState)
        {
            // The only state in which the reward is grayed out: the inactive button art is shown,
            // the active art and cover are hidden, and the button is disabled.
            case FishBookState.Collecting:
				isGray = true;
                m_textRewardItemName.Color = Color_Gray;
				m_imgReward.Color = new Color(0.45f, 0.45f, 0.45f, 1.0f);
                UnityUtil.SetLayerRecursively(m_textRewardBtnName, (int)GameLayer.IgnoreRaycast);
                UnityUtil.SetLayerRecursively(m_objDeactiveBtn, (int)GameLayer.GameUI);
                UnityUtil.SetLayerRecursively(m_objActiveBtn, (int)GameLayer.IgnoreRaycast);
                UnityUtil.SetLayerRecursively(m_objActiveBtnCover, (int)GameLayer.IgnoreRaycast);
                m_btnReward.transform.localScale = Vector3.one;
                m_btnReward.controlIsEnabled = false;
                break;
            // The button is enabled and its scale is left to Update, which copies the shared scale
            // each frame.
            case FishBookState.CollectingComplete:
                isGray = false;
                // 보상 받기
                m_textRewardBtnName.LocalizedText = Localization.Get("#QuestGetReward");
                m_textRewardBtnName.Color = Color_Brown;
                m_textRewardItemName.Color = Color_Brown;
                UnityUtil.SetLayerRecursively(m_textRewardBtnName, (int)GameLayer.GameUI);
                UnityUtil.SetLayerRecursively(m_objActiveBtnCover, (int)GameLayer.GameUI);
                UnityUtil.SetLayerRecursively(m_objActiveBtn, (int)GameLayer.GameUI);
                UnityUtil.SetLayerRecursively(m_objDeactiveBtn, (int)GameLayer.IgnoreRaycast);
                m_btnReward.controlIsEnabled = true;
                break;
            // The active art is shown without its cover, the stamp is made visible, and the button
            // is disabled so the reward cannot be claimed twice.
            case FishBookState.RewardComplete:
                isGray = false;
                m_textRewardBtnName.LocalizedText = Localization.Get("#RewardComplete");
                m_textRewardBtnName.Color = Color_Brown;
                m_textRewardItemName.Color = Color_Brown;
                UnityUtil.SetLayerRecursively(m_objActiveBtn, (int)GameLayer.GameUI);
                UnityUtil.SetLayerRecursively(m_objDeactiveBtn, (int)GameLayer.IgnoreRaycast);
                UnityUtil.SetLayerRecursively(m_objActiveBtnCover, (int)GameLayer.IgnoreRaycast);
                UnityUtil.SetLayerRecursively(m_stampPanel.transform, (int)GameLayer.GameUI);
                m_btnReward.transform.localScale = Vector3.one;
                m_btnReward.controlIsEnabled = false;
                break;
        }
        if (isGray)
        {
            // The count text color is set on its material rather than through SpriteText, so a
            // gray and a normal color pair are both needed.
            m_mtrlItemCountText.SetColor("_Color", new Color(0.847f, 0.847f, 0.847f));
            m_mtrlItemCountText.SetColor("_OutlineColor", new Color(0.368f, 0.368f, 0.368f));
        }
        else
        {
            m_mtrlItemCountText.SetColor("_Color", Color.white);
            m_mtrlItemCountText.SetColor("_OutlineColor", new Color(0.28f, 0.16f, 0.01f));
        }
        // Called for every state, so the button label is fitted to at most two lines after each
        // state change.
        Localization.ResizeToCustomLineLocalizedText(m_textRewardBtnName, m_textRewardBtnName.Text, 2);
    }


    private void OnReward()
    {
        if (D.L) Debug.Log("OnReward");
        // Only rod, line and lure rewards need a free inventory slot; other rewards skip this
        // check.
        if (GameData.IsRod(m_data.m_strRewardID) ||
            GameData.IsLine(m_data.m_strRewardID) ||
            GameData.IsLure(m_data.m_strRewardID))
        {
            // check inven slot
            if (UserInfo.Data.m_iSlotRod <= UserInfo.Data.m_listItem.Count)
            {
				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
                Popup_FullSlot();
                return;
            }
        }

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSuccess);
        // These events use the configured reward count and are sent when the button is pressed,
        // before the server replies. The callback below sends events again with the amounts from
        // the server.
        if (GameData.IsCash(m_data.m_strRewardID))
        {
            KontagentWrapper.SendEvent("Cash_source", "Ingame", "Fishbook", m_data.m_strFishBookID, UserInfo.Data.m_iLevel, m_data.m_iRewardCount);
        }
        else if (GameData.IsGold(m_data.m_strRewardID))
        {
            KontagentWrapper.SendEvent("Gold_source", "Ingame", "Fishbook", m_data.m_strFishBookID, UserInfo.Data.m_iLevel, m_data.m_iRewardCount);
            AchievementInfo.UpdateAchievementGold(UserInfo.Data.m_iGold);
        }

        RequestFishBookComplete();
    }

    private void RequestFishBookComplete()
    {
        // req
        FishingReqEventReward req = new FishingReqEventReward();
        req.m_strEventID = m_data.m_strFishBookID;
        PhpManager.Instance.SendRequest(req, (res) =>
        {
            // On failure the state stays unchanged, so the button remains claimable.
            if (res.IsReturnFail)
            {
                PopupCamera.InstantiateErrorResDbFail();
                return;
            }

            PlayStampAnimation();

            // 버튼 텍스트 변경. 활성화
            m_eFishBookState = FishBookState.RewardComplete;
            SetRewardState();

            if (m_delRewardComplete != null)
            {
                m_delRewardComplete(this);
            }

            // # 카통 이벤트 :: [FISHBOOK]
            KontagentWrapper.SendEvent("Fishbook", string.Empty, string.Empty, req.m_strEventID, UserInfo.Data.m_iLevel, 0);
            if (res.m_iAddCash > 0)
            {
                KontagentWrapper.SendEvent("Cash_source", "Ingame", "Fishbook", req.m_strEventID, UserInfo.Data.m_iLevel, res.m_iAddCash);
            }
            else if (res.m_iAddGold > 0)
            {
                KontagentWrapper.SendEvent("Gold_source", "Ingame", "Fishbook", req.m_strEventID, UserInfo.Data.m_iLevel, res.m_iAddGold);
                AchievementInfo.UpdateAchievementGold(UserInfo.Data.m_iGold);
            }

            // Q_161-4 :: 낚시중일 경우, new mark 삭제하기!
            if (UnityScene.IsInGame)
            {
                InGameEquipUI3.Refresh();
                PopupInGamePauseCamera.Instance.UpdateNewMark();
            }
        }
        );
    }

    private void OnFishInfo1()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Popup_FishInfo(m_data.m_strFishID1, m_arrGotFish[0]);
    }

    private void OnFishInfo2()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Popup_FishInfo(m_data.m_strFishID2, m_arrGotFish[1]);
    }

    private void OnFishInfo3()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Popup_FishInfo(m_data.m_strFishID3, m_arrGotFish[2]);
    }

    private void Popup_FishInfo(string strFishId, bool bGotFish)
    {
        // Slot 0–2 maps to the matching fish ID and its caught flag, so the handler can choose
        // between full info and the uncaught view.
        m_delRequestFishInfo(this, strFishId, bGotFish);
    }

    private void Popup_FullSlot()
    {
        PopupCamera popup = PopupCamera.Instantiate();

        Localization.SetSpriteText(popup.m_textContents, "#GachaFullSlotMsg");
        Localization.SetSpriteText(popup.m_buttonYes, "#GachaFullSlotOK");

        // The hide callback does nothing; all handling happens in m_delegateCommand.
        popup.m_delegateHide = (p) => {};
        popup.m_delegateCommand = (p, yes) =>
                                {
                                    popup.Hide();
                                    // Yes opens the inventory through m_delGoMyInven when a
                                    // handler is set; either answer closes the popup.
                                    if (yes && m_delGoMyInven != null)
                                    {
                                        m_delGoMyInven();
                                    }
                                };
        popup.Show();
    }

    static Color Color_Brown = new Color(0.29f, 0.16f, 0.02f);
    static Color Color_Gray = new Color(0.2f, 0.2f, 0.2f, 1.0f);

    public Transform TestCode
    {
        get { return m_tmReward; }
    }
}
