/*
 * Runs a step-by-step tutorial overlay on top of the landing success popup, reached through a
 * lazily created singleton loaded from a Resources prefab. The SetShortPanelPos overload that
 * takes a close callback opens it, showing the description panel and a dimming screen. Each tap
 * then goes GoPageNext → PageNext → PrintState. PrintState walks the guide states in order and
 * pages through localized text that SetEmphasizeObject splits into pages, while an arrow points at
 * the popup elements being explained and those elements are enlarged. Taps are ignored while
 * m_bInputBlock is set; PrintState clears it when a step ends, or Update clears it after a lock
 * time. When the state reaches MAX, the dialog calls the close callback and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LandingGuideDialog : MonoBehaviour 
{
    // public
    public List<LandingGuideInfo> m_listGuideInfo = new List<LandingGuideInfo>();
    public delegate void DelegateGuideClose();
    /// <summary>
    /// HideAndDestroy calls this once. The empty default means that call still works when the
    /// dialog was opened without a callback.
    /// </summary>
    public DelegateGuideClose m_delegateClose = () => { };

    public Transform m_tmRight;
    public SpriteRoot m_imgBlackScreen;
    public SpriteRoot m_btnInputBlock;
    public SpriteRoot m_imgDescBG;
    public SpriteRoot m_NpcFace1;
    public SpriteRoot m_imgWhiteLine1;
    public SpriteText m_textPress;
    public SpriteText m_textSubject;
    public SpriteText m_textContents;
    public SpriteText m_textPageNum;
    public UIPanel m_shortDescPanel;
    public PopupLandingSuccessCamera m_popupSuccessCam;

    // private
    Camera m_cam;
    Transform m_tm;
    bool m_bInit;
    Vector3 m_UIoldPos;
    /// <summary>
    /// Peak alpha of the dimming screen. The animation value is multiplied by it, so full progress
    /// gives an alpha of 0.5. ActiveBlackScreen treats the values 0 and 1 as special cases.
    /// </summary>
    float m_fBlackScreenAlpha = 0.5f;
    /// <summary>
    /// Placeholder with a no-op callback. Init replaces it with a 0.5 timed animation driven by
    /// DelegateAniBlack.
    /// </summary>
    TimeAnimation m_aniBlack = new TimeAnimation(1.0f, (v, ani) => { });
    /// <summary>
    /// Current alpha of the press prompt, moved back and forth between 0.3 and 1.0 by
    /// UpdatePressTextAni.
    /// </summary>
    float m_fTextAlpha = 1.0f;

	#region Instance
	static LandingGuideDialog sInstance = null;
	#endregion

    /// <summary>
    /// Callback for m_aniBlack. It scales the black screen's alpha by the animation value and shows
    /// or hides the object depending on the animation phase.
    /// </summary>
    void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlackScreen.Color = new Color(1.0f, 1.0f, 1.0f,
                                     v * m_fBlackScreenAlpha);

        // On the zero-valued phase, the screen is resized with SetFullSizeMore before it is
        // activated, so every appearance uses the current screen size.
        if ((int)ani == 0)
        {
            UnityUtil.SetFullSizeMore(m_imgBlackScreen, 1.1f);
            m_imgBlackScreen.gameObject.SetActive(true);
        }
        else if (ani == TimeAnimation.Ani.EndHide)
            m_imgBlackScreen.gameObject.SetActive(false);
    }

	public static LandingGuideDialog Instance 
	{
		get {
			// The dialog is created on first access. HideAndDestroy clears this field so the next
			// access loads a fresh copy. If Instantiate returns null, every access tries again.
			if(sInstance == null)
			{
				sInstance = Instantiate();
			}
			return sInstance;
		}
	}

	
	void Awake() 
	{
		m_bInit = false;
		
        m_tm = transform;
		// The dialog is parented to the first UI camera, and the success popup component is looked
		// up on that camera's GameObject. The popup must therefore sit on the same object as the
		// camera.
		m_cam = UIManager.instance.uiCameras [0].camera;
		m_tm.parent = m_cam.transform;
		m_popupSuccessCam =  m_tm.parent.GetComponent<PopupLandingSuccessCamera>();
		if (m_popupSuccessCam == null && D.L)
			UnityEngine.Debug.LogError ("Get (PopupLandingSuccessCamera) fail");
        m_tm.localPosition = new Vector3(0.0f, 0.0f, 10.0f);

        UnityUtil.SetRenderCamera(this);
		// Awake runs Init directly. m_bInit makes any later Init call return early, so a second
		// set of list entries is never added.
		Init();
			
       
	}

    public void InitLocalizationText() 
    {
        m_textPageNum.Text = string.Empty;
        m_textPress.LocalizedText = "#PressScreen";
        m_textContents.LocalizedText = "#LandingTip_FishIntro_01";
    }


    public void Init()
    {
        if (m_bInit == true)
            return;
        
        // Seven placeholders are created. Entries are later replaced by index, so this count must
        // cover every GUIDE_STATE value used as an index below MAX.
        for (int i = 0; i < (int)(7); i++)
        {
            LandingGuideInfo tempLandingGuideInfo;
            tempLandingGuideInfo = new LandingGuideInfo();
            tempLandingGuideInfo.m_guideState = (int)GUIDE_STATE.LANDING;
            tempLandingGuideInfo.m_listGuideContentsText = new List<string>();
            m_listGuideInfo.Add(tempLandingGuideInfo);
        }
       

        m_bInit = true;
       
        UnityUtil.SetFullSizeMore(m_btnInputBlock, 1.1f);
      

        UnityUtil.SetFullSizeMore(m_imgBlackScreen, 1.1f);

        UnityUtil.SetFullWidth(m_imgWhiteLine1);
        UnityUtil.SetFullWidth(m_imgDescBG);

		// init sprites for auto resizing.
        UnityUtil.SetResize3x3(this);
       
        // Set ui cam
        UnityUtil.SetRenderCamera(this);
        

        // Set Ani
        m_aniBlack = new TimeAnimation((0.5f), DelegateAniBlack);


        m_iCurAllCnt = 0;
        // Total page count shown in the page label. When m_bBringAuto is false, the label shows
        // one less because the FINISH state is skipped.
        m_iPageAllCnt = (int)(7);
        m_iDescNum = 0;


        m_listUIComponent = new List<UIPanel>();



        UnityUtil.SetButtonScript(this);

        // The arrow stays hidden until SetEmphasizeObject places it for the first time.
        m_tmArrow1.gameObject.SetActive(false);
        m_aniArrow1 = m_tmArrow1.gameObject.GetComponentInChildren<Animation>();
        InitLocalizationText();
		// Needs m_cam, which Awake assigns before it calls Init.
		InitScreenPlacement();
    }
	
	/// <summary>
	/// Writes vPos into the first animation parameter of the panel's BringInForward transition,
	/// then shows the panel so the transition plays with that value. The value is stored whether or
	/// not the panel is already active.
	/// </summary>
	public void SetShortPanelPos(Vector3 vPos)
	{
		if(m_shortDescPanel.gameObject.activeSelf && m_shortDescPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInForward).animParams[0].vec != vPos)
		{
			m_shortDescPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInForward).animParams[0].vec = vPos; // Set vec3
		}
		else
		{
			m_shortDescPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInForward).animParams[0].vec = vPos; // Set vec3
		}

        m_shortDescPanel.gameObject.SetActive(true);
        m_shortDescPanel.BringIn();
	}

	void InitScreenPlacement()
	{
		m_NpcFace1.anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_RIGHT;
		// Move
		Vector3 localPos = m_NpcFace1.transform.localPosition;
		// orthographicSize * aspect is half the visible width in camera units. For size 320 and
		// aspect 1.5, the left edge is x = -480 and the right edge is x = 480.
		localPos.x = m_cam.orthographicSize * m_cam.aspect * -1;
		m_NpcFace1.transform.localPosition = localPos;
		localPos = m_textPress.transform.localPosition;
		localPos.x = m_cam.orthographicSize * m_cam.aspect * 1;
		// The press prompt sits 92 units above the bottom edge; with size 320 that is y = -228.
		localPos.y = m_cam.orthographicSize * -1 + 92.0f;
		m_textPress.transform.localPosition = localPos;

		localPos = m_textContents.transform.localPosition;
		// Both text blocks start 5 units inside the left edge.
		localPos.x = m_cam.orthographicSize * m_cam.aspect * -1 + 5;
		m_textContents.transform.localPosition = localPos;
		
		localPos = m_textSubject.transform.localPosition;
		localPos.x = m_cam.orthographicSize * m_cam.aspect * -1 + 5;
		m_textSubject.transform.localPosition = localPos;
        
	}

    /// <summary>
    /// Opens the guide. It stores the close callback, resolves the camera again if it is missing,
    /// shows the short description panel and fades in the black screen.
    /// </summary>
    public void SetShortPanelPos(DelegateGuideClose funcClose)
    {
        UnityUtil.SetRenderCamera(this);
        if (m_cam == null)
            m_cam = UIManager.instance.uiCameras[0].camera;

        m_delegateClose = funcClose;
        m_shortDescPanel.gameObject.SetActive(true);
        m_shortDescPanel.BringIn();
        ActiveBlackScreen();
    }

    public void HideAndDestroy() 
    {
        // The callback runs before any teardown, while the panel and the singleton still exist.
        m_delegateClose();
        m_guideOldState = -1;
        m_guideState = (int)(GUIDE_STATE.LANDING);
        m_foldVpos = (float)m_fnewVpos;
        m_shortDescPanel.Dismiss();
        m_shortDescPanel.gameObject.SetActive(false);
        DisActiveBlackScreen();
        // Moves the input blocker to layer 14, the same layer GoPageNext sets before each step.
        UnityUtil.SetLayerRecursively(m_btnInputBlock, (int)(14));
        
        // reset Singleton
        DestroyObject(this.gameObject);
        // Clearing the singleton lets Instance load a new dialog later.
        sInstance = null;
    }

    /// <summary>
    /// Input lock durations in seconds used by Update. The first unlock waits 1.4 s, and every
    /// later one waits 0.7 s.
    /// </summary>
    const float INPUT_FIRST_LOCK_TIME = 1.4f;
    const float INPUT_LOCK_TIME = 0.7f;
    public void GoPageNext() 
    {
        if (D.L) UnityEngine.Debug.Log("PageNext");
        UnityUtil.SetLayerRecursively(m_btnInputBlock, (int)(14));
        PluginManager.LockInputTimer(0.2f);
        // The coroutine is started by name, so PageNext runs on this component.
        StartCoroutine("PageNext");
    }
    /// <summary>
    /// The z given to highlighted transforms while they are enlarged. m_foldVpos is the z used
    /// while shrinking: it is -70 until the first enlargement sets it to -2, and HideAndDestroy
    /// restores -70.
    /// </summary>
    const float m_fnewVpos = -70.0f;
    float m_foldVpos = m_fnewVpos;
    /// <summary>
    /// Current guide state as an int. It serves as the index into m_listGuideInfo and is compared
    /// with GUIDE_STATE values.
    /// </summary>
    int m_guideState = 0;
    public IEnumerator PageNext() 
    {
        
        // Taps that arrive while a step is still running are dropped, so two PrintState runs never
        // overlap.
        if (m_bInputBlock == false)
        {
            m_bInputBlock = true;
            StartCoroutine("PrintState");

            // The blocker is on layer 12 while a step runs; GoPageNext and HideAndDestroy put it
            // back on 14.
            UnityUtil.SetLayerRecursively(m_btnInputBlock, (int)(12));
        }
        yield return null;
    }


    public static LandingGuideDialog Instantiate() 
    {
        
        // A missing prefab is only logged here.
        UnityEngine.Object prefab = Resources.Load("UI/NPC_DIalogPanel/LANDING_DialogUI");
        if( null == prefab && D.L )
    		UnityEngine.Debug.LogError( "Resources.Load(LANDING_DialogUI) fail" );
        
        GameObject ins_object = Instantiate(prefab) as GameObject;
        LandingGuideDialog ins = ins_object.GetComponent<LandingGuideDialog>();
        // When the prefab lacks this component, the spawned object is destroyed and null is
        // returned.
        if( null == ins )
        {
			if (D.L) UnityEngine.Debug.LogError( "Resources.Load(LANDING_DialogUI) -> GetComponent<LandingGuideDialog>() fail" );
            Destroy(ins_object);
        }
        return ins;
    }

    void Update()
    {
        // While input is unblocked, the press prompt pulses. While it is blocked, the prompt is
        // fully transparent and the lock timer runs.
        if (m_bInputBlock == false)
        {
            UpdatePressTextAni();
        }
        else
        {
            m_textPress.Color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
            m_fElapsedTime += Time.deltaTime;
            // Once the elapsed time passes the lock time, input is released and every later lock
            // uses 0.7 s. With 1/60 s frames, the first release comes after about 85 frames.
            if (m_fInputLockTime < m_fElapsedTime)
            {
                m_fInputLockTime = INPUT_LOCK_TIME;
                m_bInputBlock = false;
                m_fElapsedTime = 0.0f;
            }
        }

            // The black screen animation advances every frame, whether or not input is blocked.
            m_aniBlack.Update();
    }

    void UpdatePressTextAni()
    {
        // Alpha moves by one unit per second and bounces between 0.3 and 1.0, so one fade down and
        // back up takes about 1.4 s.
        if (m_bAlphaUp == false)
            m_fTextAlpha -= Time.deltaTime;
        else
            m_fTextAlpha += Time.deltaTime;

        if (m_fTextAlpha <= 0.3f)
        {
            m_fTextAlpha = 0.3f;
            m_bAlphaUp = true;
        }
        else if (m_fTextAlpha >= 1.0f)
        {
            m_fTextAlpha = 1.0f;
            m_bAlphaUp = false;
        }

        m_textPress.Color = new Color(0.45f, 0.835f, 1.0f, m_fTextAlpha);
    }

    void ActiveBlackScreen()
    {
        // A zero alpha hides the screen at once instead of animating it. An alpha of exactly 1
        // calls Show(false) before Show(true).
        if (m_fBlackScreenAlpha == 0.0f)
        {
            m_aniBlack.HideJust();
        }
        else
        {
            if (m_fBlackScreenAlpha == 1.0f)
                m_aniBlack.Show(false);
            m_aniBlack.Show(true);
        }
    }

    void DisActiveBlackScreen()
    {
        m_aniBlack.HideJust();
    }

    /// <summary>
    /// Splits a localized text into pages by word, closing a page once the counted letters reach
    /// 1000. Spaces are not counted, and each word keeps a trailing space.
    /// </summary>
    List<string> MakeGuideTextList(string localizeTextName)
    {
        string strText = Localization.Get(localizeTextName);
        if (strText != null)
        {
            List<string> listText = new List<string>();
            int iLength = 0;
            string[] words = strText.Split(new char[] { ' ' });
            string strPage = string.Empty;
            foreach (string word in words)
            {
                if (iLength < 1000)
                {
                    strPage = strPage + word + " ";
                    iLength += word.Length;
                    // Example: words of 600 and 450 letters close a page at the second word (1050
                    // letters), and the count restarts at 0 for the next page.
                    if (iLength >= 1000)
                    {
                        iLength = 0;
                        listText.Add(strPage);
                        strPage = string.Empty;
                    }
                }
            }
            // Leftover words form the last page. An empty text splits into a single word of length
            // 0, so the returned list is empty.
            if (iLength > 0)
                listText.Add(strPage);
            return listText;
        }

        if (D.L) UnityEngine.Debug.Log("no string item");
        // When the lookup gives null, null is returned instead of a list.
        return null;
    }
    
    bool m_bInputOnlyGuide = false;
    string m_strCurrMapId = null;
    string m_strCustomTag = null;
    private int m_iDescNum = 0;
    private int m_guideOldState = (int)(-1);
    List<UIPanel> m_listUIComponent;
    bool m_bInputBlock = false;


    bool m_bAlphaUp = false;
    float m_fElapsedTime = 0.0f;
    /// <summary>
    /// Starts at the longer first lock; Update switches it to INPUT_LOCK_TIME after the first
    /// release.
    /// </summary>
    float m_fInputLockTime = (float)INPUT_FIRST_LOCK_TIME;
    /// <summary>
    /// Handles one tap. It refreshes the current state's highlight and text, and shrinks the old
    /// highlight when its pages are used up. It then shows the next page or moves to the next
    /// state, enlarges the new state's highlight, and tears the dialog down at MAX.
    /// </summary>
    IEnumerator PrintState()
    {
        SetEmphasizeObject(m_guideState);
        if (m_tmSclaeUp != null)
        {
            // The shrink runs when every page of this state has been shown, and always for state
            // 0.
            if (m_listGuideInfo[(int)m_guideState].m_listGuideContentsText.Count == m_iDescNum || m_guideState == 0)
            {
                Vector3 vscale = new Vector3(1,1,1);
                do
                {
                    foreach (Transform t in m_tmSclaeUp)
                    {
                        Vector3 vPos = t.localPosition;
                        vPos.z = (float)m_foldVpos;
                        t.localPosition = vPos;
                        vscale = t.localScale;
                        // Scale drops by 10 per second, so going from 1.5 to 1 takes about 0.05 s.
                        // The loop checks the scale of the last transform, and afterwards every
                        // transform is snapped to exactly 1.
                        vscale.x -= Time.deltaTime * 10.0f;
                        vscale.y -= Time.deltaTime * 10.0f;
                        t.localScale = vscale;
                    }
                    yield return null;
                } while (vscale.x > 1.0f || vscale.y > 1.0f);
                foreach (Transform t in m_tmSclaeUp)
                {
                    t.localScale = new Vector3(1,1,1);
                    Vector3 vPos = t.localPosition;
                    vPos.z = (float)m_foldVpos;
                    t.localPosition = vPos;
                }

                if (m_guideState > (int)(GUIDE_STATE.LANDING))
                    m_iDescNum++;
            }
        }
        // get data
        if (m_listGuideInfo[(int)m_guideState].m_listGuideContentsText.Count > m_iDescNum)
        {
           m_textContents.Text = m_listGuideInfo[(int)m_guideState].m_listGuideContentsText[m_iDescNum];
           m_iDescNum++;
           if (m_guideState >= (int)GUIDE_STATE.LANDING)
           {
               if (m_bBringAuto == false)
                   m_textPageNum.Text = string.Format("{0}/{1}", m_guideState + 1, (int)(m_iPageAllCnt - 1));
               else
                   m_textPageNum.Text = string.Format("{0}/{1}", m_guideState + 1, m_iPageAllCnt);

           }
        }
        else
        {
            m_iDescNum = 0;
            m_guideState++;
            // When m_bBringAuto is false the FINISH state is skipped, which is why the label's
            // total drops by one.
            if (m_bBringAuto == false && m_guideState == (int)GUIDE_STATE.FINISH)
                m_guideState++;
            

            // it for next state
            SetEmphasizeObject(m_guideState);
            // MAX has no list entry, so its text lookup is skipped.
            if (m_guideState != (int)(GUIDE_STATE.MAX))
            {
                if (m_listGuideInfo[(int)m_guideState].m_listGuideContentsText.Count - 1 >= m_iDescNum)
                {
                    m_textContents.Text = m_listGuideInfo[(int)m_guideState].m_listGuideContentsText[m_iDescNum];
                    m_iDescNum++;
                }
            }

            if (m_guideState >= (int)GUIDE_STATE.LANDING)
            {
                if (m_bBringAuto == false)
                    m_textPageNum.Text = string.Format("{0}/{1}", m_guideState + 1, (int)(m_iPageAllCnt - 1));
                else
                    m_textPageNum.Text = string.Format("{0}/{1}", m_guideState + 1, m_iPageAllCnt);

            }
        }

        
        if (m_guideState != (int)GUIDE_STATE.MAX)
        {
            // The highlight is enlarged only when the state differs from the last one enlarged, so
            // further pages of the same state keep it at 1.5.
            if (m_tmSclaeUp != null && m_guideOldState != m_guideState)
            {
                // Later shrinks place the transforms at z = -2 instead of -70.
                m_foldVpos = -2.0f;
                Vector3 vscale = new Vector3(1, 1, 1);
                do
                {
                    foreach (Transform t in m_tmSclaeUp)
                    {
                        Vector3 vPos = t.localPosition;
                        vPos.z = (float)m_fnewVpos;
                        t.localPosition = vPos;
                        
                        
                        vscale = t.localScale;
                        // Grows at 10 per second until both axes of the last transform reach 1.5;
                        // afterwards every transform is snapped to exactly 1.5.
                        vscale.x += Time.deltaTime * 10.0f;
                        vscale.y += Time.deltaTime * 10.0f;
                        t.localScale = vscale;
                        
                    }
                    yield return null;
                } while (vscale.x < 1.5f || vscale.y < 1.5f);
                foreach (Transform t in m_tmSclaeUp)
                {
                    t.localScale = new Vector3((float)1.5, (float)1.5, 1);
                }
                m_guideOldState = m_guideState;
            }
        }
        else
        {
            // At MAX, the last highlight is reset to scale 1 before teardown.
            foreach (Transform t in m_tmSclaeUp)
            {
                t.localScale = Vector3.one;
                Vector3 vPos = t.localPosition;
                vPos.z = (float)m_foldVpos;
                t.localPosition = vPos;
            }
           
            HideAndDestroy();
            yield return null;
            
        }




       
        // Releases input for the next tap, which can happen before Update's lock timer does.
        m_bInputBlock = false;
        yield return null;
    }

    int m_iPageAllCnt = 0;
    int m_iCurAllCnt = 0;
    public Transform m_tmArrow1 = null;
    Animation m_aniArrow1;
    /// <summary>
    /// The popup transforms that the current state highlights. SetEmphasizeObject sets them and
    /// PrintState scales them.
    /// </summary>
    Transform[] m_tmSclaeUp = null;
    /// <summary>
    /// When false, the FINISH step is skipped and page totals count one fewer.
    /// </summary>
    public bool m_bBringAuto = false;

    /// <summary>
    /// For a given state, rebuilds its text pages from a localization key, picks the popup
    /// transforms to highlight and moves the arrow beside them. The arrow's x usually lines up with
    /// m_tmStamp2, and its y with the first highlighted transform.
    /// </summary>
    void SetEmphasizeObject(int i_state)
    {
        m_tmArrow1.gameObject.SetActive(true);
        m_aniArrow1 = m_tmArrow1.gameObject.GetComponentInChildren<Animation>();
        m_aniArrow1.Play();
        if (i_state == (int)GUIDE_STATE.LANDING)
        {
            m_tmSclaeUp = new Transform[1] { m_popupSuccessCam.m_tmStars };
            Vector3 hMemoryTevPos = m_tmArrow1.position;
            hMemoryTevPos.x = m_popupSuccessCam.m_tmStamp2.position.x;
            hMemoryTevPos.y = (float)m_tmSclaeUp[0].position.y;
            m_tmArrow1.position = hMemoryTevPos;
            LandingGuideInfo newLandingGuideInfo;
            newLandingGuideInfo.m_guideState = (int)GUIDE_STATE.LANDING;
            newLandingGuideInfo.m_listGuideContentsText =
                MakeGuideTextList("#LandingTip_FishStar_01");
            m_listGuideInfo[(int)GUIDE_STATE.LANDING] = newLandingGuideInfo;
        }
        else if (i_state == (int)GUIDE_STATE.LENGTH)
        {
            m_tmSclaeUp = new Transform[2]
            { 
                 m_popupSuccessCam.GetTransformLenGrade(),
                 m_popupSuccessCam.m_textFishLength[0].transform
            };
            Vector3 hMemoryTevPos = m_tmArrow1.position;
            hMemoryTevPos.x = m_popupSuccessCam.m_tmStamp2.position.x;
            hMemoryTevPos.y = (float)m_tmSclaeUp[0].position.y;
            m_tmArrow1.position = hMemoryTevPos;
            LandingGuideInfo newLandingGuideInfo;
            newLandingGuideInfo.m_guideState = (int)GUIDE_STATE.LENGTH;
            newLandingGuideInfo.m_listGuideContentsText =
               MakeGuideTextList("#LandingTip_FishLength_01");
            m_listGuideInfo[(int)GUIDE_STATE.LENGTH] = newLandingGuideInfo;
        }
        else if (i_state == (int)GUIDE_STATE.REWARD)
        {
            m_tmSclaeUp = new Transform[2]
            { 
                 m_popupSuccessCam.m_textExp[0].transform,
                 m_popupSuccessCam.m_textGold[0].transform
            };
            Vector3 hMemoryTevPos = m_tmArrow1.position;
            hMemoryTevPos.x = m_popupSuccessCam.m_tmStamp2.position.x;
            hMemoryTevPos.y = (float)m_tmSclaeUp[0].position.y;
            m_tmArrow1.position = hMemoryTevPos;
            LandingGuideInfo newLandingGuideInfo;
            newLandingGuideInfo.m_guideState = (int)GUIDE_STATE.REWARD;
            newLandingGuideInfo.m_listGuideContentsText =
              MakeGuideTextList("#LandingTip_FishSell_01");
            m_listGuideInfo[(int)GUIDE_STATE.REWARD] = newLandingGuideInfo;
        }
        else if (i_state == (int)GUIDE_STATE.REWARDPOINT)
        {
            LandingGuideInfo newLandingGuideInfo;
            newLandingGuideInfo.m_guideState = (int)GUIDE_STATE.REWARDPOINT;
            newLandingGuideInfo.m_listGuideContentsText =
            MakeGuideTextList("#LandingTip_FishPoint_01");
            m_listGuideInfo[(int)GUIDE_STATE.REWARDPOINT] = newLandingGuideInfo;

            m_tmSclaeUp = new Transform[1] { m_popupSuccessCam.m_tmAllPointsText };
            Vector3 hMemoryTevPos = m_tmArrow1.position;
            hMemoryTevPos.x = m_popupSuccessCam.m_tmStamp2.position.x;
            hMemoryTevPos.y = (float)m_tmSclaeUp[0].position.y;
            m_tmArrow1.position = hMemoryTevPos;
        }
        else if (i_state == (int)GUIDE_STATE.AQUA)
        {
            LandingGuideInfo newLandingGuideInfo;
            newLandingGuideInfo.m_guideState = (int)GUIDE_STATE.AQUA;
            newLandingGuideInfo.m_listGuideContentsText =
           MakeGuideTextList("#LandingTip_FishPlace_01");

            m_listGuideInfo[(int)GUIDE_STATE.AQUA] = newLandingGuideInfo;
            
            m_tmSclaeUp = new Transform[1] 
            {
                m_popupSuccessCam.m_btnAqua.transform
            };

            Vector3 hMemoryTevPos = m_tmArrow1.position;
            // Here the arrow sits 15 units left of the aqua button instead of at the stamp column.
            hMemoryTevPos.x = m_tmSclaeUp[0].position.x - 15.0f;
            hMemoryTevPos.y = (float)m_tmSclaeUp[0].position.y;
            m_tmArrow1.position = hMemoryTevPos;
            
        }
        else if (i_state == (int)GUIDE_STATE.PLACEFISH)
        {
            LandingGuideInfo newLandingGuideInfo;
            newLandingGuideInfo.m_guideState = (int)GUIDE_STATE.PLACEFISH;
            newLandingGuideInfo.m_listGuideContentsText =
           MakeGuideTextList("#LandingTip_FishTank_01");
            m_listGuideInfo[(int)GUIDE_STATE.PLACEFISH] = newLandingGuideInfo;

            m_tmSclaeUp = new Transform[1] { m_popupSuccessCam.m_tmFishFullGrowthReward };
           
            Vector3 hMemoryTevPos = m_tmArrow1.position;
            hMemoryTevPos.x = m_popupSuccessCam.m_tmStamp2.position.x;
            hMemoryTevPos.y = (float)m_tmSclaeUp[0].position.y;
            m_tmArrow1.position = hMemoryTevPos;

        }
        else if (i_state == (int)GUIDE_STATE.FINISH)
        {
            LandingGuideInfo newLandingGuideInfo;
            newLandingGuideInfo.m_guideState = (int)GUIDE_STATE.FINISH;
            newLandingGuideInfo.m_listGuideContentsText =
           MakeGuideTextList("#LandingTip_FishFinish_01");
            m_listGuideInfo[(int)GUIDE_STATE.FINISH] = newLandingGuideInfo;

            m_tmSclaeUp = new Transform[1] 
            { 
                m_popupSuccessCam.m_btnLandingGuide.transform
            };

            // The finish button is moved to layer 13 while it is highlighted.
            UnityUtil.SetLayerRecursively(m_popupSuccessCam.m_btnLandingGuide.transform,13);
            Vector3 hMemoryTevPos = m_tmArrow1.position;
            hMemoryTevPos.x = m_popupSuccessCam.m_tmStamp2.position.x;
            hMemoryTevPos.y = (float)m_tmSclaeUp[0].position.y;
            m_tmArrow1.position = hMemoryTevPos;
        }
        else if (i_state == (int)GUIDE_STATE.MAX)
        {
        }
        else
        {
            // Any other value only logs an error; MAX leaves the previous highlight in place for
            // PrintState to reset.
            if (D.L) UnityEngine.Debug.LogError("Get starTransform fail");
            
        }
    }
}
