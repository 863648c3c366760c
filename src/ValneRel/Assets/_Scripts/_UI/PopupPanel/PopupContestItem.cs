/*
 * Drives one row of a contest list popup. Init takes a FishingContest, fills in the title,
 * weekday, time range and level range, picks the button label and the action behind it, and spawns
 * a fish silhouette. The bool passed to Init decides the row type: a schedule row's button opens
 * the contest detail popup, and a result row's button opens the ranking popup. Update checks every
 * frame whether the contest is running and calls UpdateUI only when that answer flips, which swaps
 * layers and starts or stops the pulsing in-progress text. SetScheduleText stores the begin and
 * end times, and a tap later hands them to the detail popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class PopupContestItem : MonoBehaviour
{
    /// <summary>
    /// Action of the single button. Init sets it and OnButtonTap switches on it. Ranking and Result
    /// open the same ranking popup.
    /// </summary>
    enum ContestUIBtnState
    {
        Detail,
        Ranking,
        Result,
    }

    private ContestUIBtnState m_eUIBtnState;

    public Transform     m_tmFishBG;
    public Transform     m_tmBtnToolTip;

    public SpriteText   m_textButtonName;
    public SpriteText   m_textContestTitle;
    public SpriteText   m_textContestDate;
    public SpriteText   m_textContestTime;
    public SpriteText   m_textRequireLevel;
    public SpriteText   m_textIng;

    public SpriteRoot   m_imgIngTag;

    public GameObject   m_objBtnBlue;
    public GameObject   m_objBtnOrange;

    private GameObject  m_objContestFish;
    private GameObject  m_objQuestMark;
    private FishingContest m_data;

    /// <summary>
    /// Hour and minute pairs from ContestInfo.GetUITime, with index 0 the hour and index 1 the
    /// minute. SetScheduleText fills them, and the detail popup receives them on tap.
    /// </summary>
    private int[] m_arrBeginTime = new int[2];
    private int[] m_arrEndTIme = new int[2];

    private string  m_strContestMainTitle;

    /// <summary>
    /// Loop animation, built with 0.8f, whose per-step value becomes the alpha of m_textIng while
    /// the contest runs.
    /// </summary>
    private LoopAnimation m_aniTextIng = new LoopAnimation(0.8f);

    private bool    m_bPlayingContest;
    /// <summary>
    /// Running state seen at the last refresh. It starts false, so a contest that is already
    /// running triggers one more UpdateUI on the first Update after Init.
    /// </summary>
    private bool    m_bPrevContestState;

    public delegate void DelegateGoFishing();
    public DelegateGoFishing m_delGoFishing;

    void Start()
    {
        UnityUtil.SetButtonScript(this);
    }

    void Update()
    {
        // Checked every frame, so the row switches to the running look when the start time passes
        // and back when the contest ends, without Init being called again.
        m_bPlayingContest = ContestInfo.CheckPlayingContest(m_data);

        if(m_bPlayingContest)
            m_aniTextIng.Update();

        if( m_bPrevContestState != m_bPlayingContest )
        {
            UpdateUI();
            m_bPrevContestState = m_bPlayingContest;
        }
    }
    void UpdateUI()
    {
        // Whatever the contest state, the blue button is raised to UITop and the orange one
        // lowered to UIBottom.
        UnityUtil.SetLayerRecursively(m_objBtnBlue, (int)EditLayer.UITop);
        UnityUtil.SetLayerRecursively(m_objBtnOrange, (int)EditLayer.UIBottom);

        if(m_bPlayingContest == true)
        {
            m_aniTextIng.Play();
            // Each animation step writes its value into the alpha of the white in-progress text,
            // which makes it pulse.
            m_aniTextIng.SetAni((float v) => {
                m_textIng.Color = new Color(1f, 1f, 1f, v);
            });

            UnityUtil.SetHalfImageToBar(m_imgIngTag);
            UnityUtil.SetLayerRecursively(    m_imgIngTag, (int)EditLayer.UITop);
        }
        else
        {
            m_aniTextIng.Stop();
            UnityUtil.SetLayerRecursively(    m_imgIngTag, (int)EditLayer.UIBottom);
        }
    }

    /// <summary>
    /// Must run before the first tap, because OnButtonTap and OnToolTipPress read m_data and the
    /// stored times. A null contest only drops the whole row to the UIBottom layer and leaves every
    /// field unset.
    /// </summary>
    public void Init(string strContestMainTitle, FishingContest data, bool bScheduleUI) // bScheduleUI == true 이면 스케쥴 대회, false 면 결과 페이지
    {
        if(data == null)
        {
            UnityUtil.SetLayerRecursively(gameObject, (int)EditLayer.UIBottom);
            return;
        }

        m_strContestMainTitle = strContestMainTitle;
        
        m_data = data;
        
        string strFish = Localization.Get(m_data.m_strFishID);
        string strRule = Localization.Get("#ContestRule" + m_data.m_strRuleID);

        // The title is the localized fish name and the localized rule name joined by a space.
        m_textContestTitle.LocalizedText = string.Format("{0} {1}", strFish, strRule);

        SetScheduleText();

                
        m_bPlayingContest = ContestInfo.CheckPlayingContest( m_data );

        // Schedule rows always use the Detail action. Only the label differs: it reads go fishing
        // while the contest runs and detail otherwise.
        if(bScheduleUI == true)
        {
            if(m_bPlayingContest == true)
            {
                m_textButtonName.LocalizedText = "#PopupGofishingButton";
            }
            else
            {
                m_textButtonName.LocalizedText = "#ContestDetailButton";
            }

            m_eUIBtnState = ContestUIBtnState.Detail;

            SetQuestMark();
        }
        else
        {
            // Result rows never show the quest mark, so any mark left from an earlier
            // schedule-mode Init is removed.
            if(m_objQuestMark != null)
                DestroyImmediate(m_objQuestMark);


            if(m_bPlayingContest == true)
            {
                m_textButtonName.LocalizedText = "#ContestRankingButton";

                m_eUIBtnState = ContestUIBtnState.Ranking;
            }
            else
            {
                m_textButtonName.LocalizedText = "#ContestResultButton";

                m_eUIBtnState = ContestUIBtnState.Result;
            }
        }

        // Applied once here, because Update refreshes only when the running state changes.
        UpdateUI();

        m_textIng.LocalizedText = "#Ing";

        LoadContestFish();
    }

    private void SetQuestMark()
    {
        // 헬퍼 퀘스트 떠있으면
        if(m_objQuestMark != null)
            DestroyImmediate(m_objQuestMark);

        // The mark appears when any quest in progress has the category contestenter; one match is
        // enough.
        List<QuestDataAndParam> list_doingquest = QuestInfo.Instance.GetDoingQuestList();

        bool bHasQuest = false;
        foreach(QuestDataAndParam f in list_doingquest)
        {
            if(f.m_data.m_strCategory == "contestenter")
            {
                bHasQuest = true;
            }

        }


        if(bHasQuest == false) return;
        
        // The mark is placed relative to the button label at offset (0, 6.5, -1).
        m_objQuestMark = UnityUtil.LoadQuestMark(m_textButtonName.transform, new Vector3(0f, 6.5f, -1f));
    }

    // 01:00 - 01:00 이런식으로 나옴..
    private void SetScheduleText()
    {
        string strDay = string.Empty;
        string strTime = string.Empty;
        string strLevel  = string.Empty;

        System.DateTime dtBegin = ContestInfo.GetContestBeginDate(m_data);
        System.DateTime dtEnd   = ContestInfo.GetContestEndDate(m_data);

        // The weekday key comes from the begin date's DayOfWeek, 0 for Sunday through 6 for
        // Saturday, so a Wednesday start gives #Day3. Only the start day is shown.
        strDay = string.Format("#Day{0}", (int)dtBegin.DayOfWeek);

        m_arrBeginTime   = ContestInfo.GetUITime(dtBegin);
        m_arrEndTIme   = ContestInfo.GetUITime(dtEnd);

        int nBeginHour = m_arrBeginTime[0];
        int nBeginMin  = m_arrBeginTime[1];
        int nEndHour = m_arrEndTIme[0];
        int nEndMin  = m_arrEndTIme[1];

        // Hours and minutes print with two digits; for example, begin 9:05 and end 21:00 give
        // 09:05 - 21:00.
        strTime = string.Format("{0:#00}:{1:00} - {2:#00}:{3:00}", nBeginHour, nBeginMin, nEndHour, nEndMin);

        strLevel = string.Format("Lv {0} - Lv {1}", m_data.m_iLevelMin, m_data.m_iLevelMax);

        m_textContestDate.LocalizedText = strDay;
        m_textContestTime.LocalizedText = strTime;
        m_textRequireLevel.LocalizedText = strLevel;
    }

    private void OnButtonTap()
    {
        if(D.L) Debug.Log("OnButtonTap : " + m_eUIBtnState);

        SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );

        switch(m_eUIBtnState)
        {
            // Opens the detail popup with the contest and the times from SetScheduleText. Its
            // go-fishing callback is forwarded to m_delGoFishing, which the owner of this row must
            // assign.
            case ContestUIBtnState.Detail:
                PopupContestInfoCamera cam_ci = PopupContestInfoCamera.Instantiate();
                cam_ci.Init(m_data, m_arrBeginTime, m_arrEndTIme);
                cam_ci.m_delGoFishing = () => {
                    m_delGoFishing.Invoke();
                };

                // The loading indicator and input lock stay on until the detail popup reports back
                // through its Show callback. The popup is also told whether this row carries a
                // quest mark.
                PluginManager.Instance.ShowLoading();
                UIManager.SafeLockInput();
                cam_ci.SetQuestMark(m_objQuestMark != null ? true : false);
                cam_ci.Show(m_bPlayingContest, () => {
                    PluginManager.Instance.HideLoading();
                    UIManager.SafeUnlockInput();
                });
                break;
            case ContestUIBtnState.Ranking:
                PopupContestRankingCamera.InstantiateAndShow(m_strContestMainTitle, m_data, () => {});
                break;
            case ContestUIBtnState.Result:
                PopupContestRankingCamera.InstantiateAndShow(m_strContestMainTitle, m_data, () => {});
                break;
        }
    }

    private void LoadContestFish()
    {
        // A fish ID of "0" means no silhouette is loaded.
        if(m_data.m_strFishID == "0") return;

        // The prefab is looked up by fish ID under FishSilhouette/Prefabs in Resources. A missing
        // prefab only logs a warning.
        Object obj = Resources.Load("FishSilhouette/Prefabs/" + m_data.m_strFishID);

        if(obj == null)
        {
            if(D.L) Debug.LogWarning("obj error : " + m_data.m_strFishID);
            return;
        }

        m_objContestFish = Instantiate(obj) as GameObject;

        UnityUtil.SetLayerRecursively(m_objContestFish, (int)EditLayer.UITop);

        Transform trFish = m_objContestFish.transform;

        // Parented to the fish background at local z -0.1 and scaled to 95%.
        trFish.parent = m_tmFishBG;
        trFish.localPosition = new Vector3(0, 0, -0.1f);
        trFish.localScale = new Vector3(0.95f, 0.95f, 0.95f);
    }

    //resource assetbundle에서 로드해왓으니 manager가 destroy하지 않음.
    public void UnloadContestFish()
    {
        // Destroys the silhouette from LoadContestFish if it exists. Unity reports a destroyed
        // object as null, so repeat calls do nothing.
        if(m_objContestFish != null)
            DestroyImmediate(m_objContestFish);
    }

    private void OnToolTipPress()
    {
        // The help text key depends on the rule, for example rule 2 gives #ContestRuleHelp2, and
        // the tooltip is anchored at m_tmBtnToolTip.
        string tk = string.Format("#ContestRuleHelp{0}",m_data.m_strRuleID);
        GParticleCamera.ShowToolTip(tk, m_tmBtnToolTip, TextAnchor.MiddleRight);
    }
}
