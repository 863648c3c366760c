/*
 * Shows one fish book entry in the main list: its localized title, an icon prefab loaded by its
 * icon ID, a progress count and an animated "new" badge. Init fills the item, and Start then calls
 * UpdateUI, which reapplies the stored new-complete flag through SetNewComplete. While that flag
 * is set, Update advances the badge's fade loop. OnEnter hands the item back to the delegate
 * passed to Init, and that delegate opens the sub book.
 */
using UnityEngine;

public class FishBookMainListItem : MonoBehaviour
{
    public SpriteText m_textMainTitle;
    public SpriteText m_textCollectFish;
    public SpriteText m_textProgress;
    public SpriteText m_textGotFishTitle;
    public SpriteText m_textEnter;

    public Transform m_tmMainImgPos;

    public Transform m_tmNew;
    public SpriteRoot m_imgNew;

    public int m_iIdx;
    public bool m_bNewComplete;

    public FishBookData m_data;
    public  delegate void DelegateEnter( FishBookMainListItem fishbookMapListItem );
    DelegateEnter m_delEnter;
    /// <summary>
    /// Drives the badge alpha through the callback set in SetNewComplete, and only advances while
    /// m_bNewComplete is true.
    /// </summary>
    LoopAnimation m_aniNew = new LoopAnimation(0.7f);

    void Start()
    {
        UnityUtil.SetButtonScript(this);

        // Runs after Init, so the badge's layer and position follow whatever flag was set before
        // the item became active.
        UpdateUI();
    }

    void Update()
    {
        if (m_bNewComplete) m_aniNew.Update();
    }

    public void Init( int iNo, FishBookData data, DelegateEnter delEnter)
    {
        m_iIdx = iNo;
        // Init always clears the badge flag, so callers must mark the entry as new after calling
        // Init.
        m_bNewComplete = false;
        m_data = data;
        m_delEnter = delEnter;
        
        // 메인북 타이틀
        m_textMainTitle.LocalizedText = Localization.Get(m_data.m_strFishBookID);
        if (D.L) Debug.Log("data.m_strIconID : " + data.m_strIconID);
        string strPath = "UI/FishBookPanel/" + data.m_strIconID;
        Object o = Resources.Load(strPath);
        // A missing icon prefab falls back to one fixed icon, so the item always gets an image as
        // long as that fallback exists.
        if (o == null)
        {
            o = Resources.Load("UI/FishBookPanel/feb_fb001_01");
            if (D.L) Debug.LogWarning("o error! : " + strPath);
        }
        GameObject obj = (GameObject)(Instantiate(o));
        Transform tm = obj.transform;
        tm.parent = m_tmMainImgPos;
        // The z offset of -0.1 sets the icon slightly in front of its anchor.
        tm.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        tm.localPosition = new Vector3(0, 0, -0.1f);

        SetDefaultText();
    }

    void SetDefaultText()
    {
        if (Localization.IsDE)
        {
            m_textEnter.SetMaxWidth(30);
            m_textEnter.lineSpacing = 0.8f;
        }
        m_textEnter.LocalizedText = "#FishBookEnter";
        // 획득한 물고기 : 
        m_textGotFishTitle.LocalizedText = "#FishBookGotFishTitle";
    }

    public void SetProgressText( int iCompleteCount )
    {
        // With 2 of 5 fish collected this gives "[#73EAFF]2[#FFFFFF]/5", so only the collected
        // count is tinted.
        string st = "[#73EAFF]" +iCompleteCount+"[#FFFFFF]/" +m_data.m_iFishCount;
        m_textProgress.Text = st;
    }

    public void SetNewComplete(bool bComplete)
    {
        m_bNewComplete = bComplete;

        Vector3 v = m_tmNew.localPosition;
        // Places the badge 5 units past the end of the title text. For example, a title at x = -40
        // with a width of 60 puts the badge at x = 25. This runs whether or not the flag is set.
        v.x = m_textMainTitle.transform.localPosition.x + m_textMainTitle.TotalWidth + 5;
        m_tmNew.localPosition = v;

        if (m_bNewComplete)
        {
            m_aniNew.Play();
            m_aniNew.SetAni((alpha) =>
            {
                m_imgNew.Color = new Color(1f, 1f, 1f, alpha);
            });

            // The badge is shown by moving it onto CoverGameUI and hidden by moving it onto
            // IgnoreRaycast; the fade loop is only started when the flag is true.
            UnityUtil.SetLayerRecursively(m_tmNew, (int)GameLayer.CoverGameUI);
        }
        else
        {
            UnityUtil.SetLayerRecursively(m_tmNew, (int)GameLayer.IgnoreRaycast);
        }
    }

    public bool IsNewComplete()
    {
        return m_bNewComplete;
    }

    public void OnEnter()
    {
        if(D.L) Debug.Log("OnEnter");
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        // The button sound has already played, so a press with no handler still makes a sound.
        if (m_delEnter == null)
        {
            if (D.L) Debug.Log("m_delEnter == null");
            return;
        }
        // 서브 북 생성하기
        m_delEnter(this);
    }
    
    public void UpdateUI()
    {
        SetNewComplete(m_bNewComplete);
    }

}
