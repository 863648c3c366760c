/*
 * Runs the loading screen. Start sizes the background to the camera's world-space height, sets up
 * the logo and white overlay at alpha 0, and builds one TimeAnimation that fades both together. It
 * then launches StartIntro. The coroutine waits a frame, picks a TimeHolder(1) wait from the
 * platform flags and IntroInfo.IsShowIntroMovie(), and then loads "FirstScene". OnSkip sets
 * m_skip, and every wait loop passes that flag to UpdateOrSkip.
 */
using UnityEngine;


public class LoadingScene : MonoBehaviour {
    public GameObject m_objAllIcon;
    public UIButton m_btnBackground;
    public SpriteRoot m_imgWhite;
    public SpriteText m_textLoading;
    public SpriteRoot m_imgGalrarexLogo;

    
    
    TimeAnimation m_aniWhite;
    
    bool m_skip;
    
    #region SceneBase
    
    void Awake()
    {
        // Makes this component the target the background button invokes its method on.
        m_btnBackground.scriptWithMethodToInvoke = this;
    }

    void Start()
    {
        m_textLoading.Text = string.Empty;
        m_objAllIcon.gameObject.layer = 14;
        

        const float wScreen = 160.002f;
        const float hScreen = 213.3359f;
        Vector3 vecPos;
        float wBg = 0.0f;
        float hBg = 0.0f;

        Vector2 resolution;
        UnityUtil.GetResolutionWorldSpace(camera, out resolution);
        hBg = resolution.y;

        // Scales the fixed 160.002 x 213.3359 background to the screen height and keeps its
        // aspect. For example, a world-space height of 426.6718 gives fRatio 2 and a width of
        // 320.004.
        float fRatio = hBg / hScreen;
        wBg = wScreen * fRatio;
        m_btnBackground.SetSize(wBg, hBg);


        // logo
        m_imgGalrarexLogo.Color = new Color(1, 1, 1, 0);
        m_imgGalrarexLogo.SetSize(7.952423f, 50.62023f);
		m_imgGalrarexLogo.gameObject.layer = 14;
        if(PluginCommonSetting.IsGoogle)
		{
			m_imgGalrarexLogo.gameObject.layer = 13;
		}		
        vecPos = m_imgGalrarexLogo.transform.localPosition;
        vecPos.z = 40;
        m_imgGalrarexLogo.transform.localPosition = vecPos;


        // white - google
        m_imgWhite.Color = new Color(1, 1, 1, 0);
        UnityUtil.SetFullSizeMore(m_imgWhite, 1.1f);
		m_imgWhite.gameObject.layer = 14;
        if(PluginCommonSetting.IsGoogle)
		{
			m_imgWhite.gameObject.layer = 13;
		}
        vecPos = m_imgWhite.transform.localPosition;
        vecPos.z = 41;
        m_imgWhite.transform.localPosition = vecPos;



        // The callback writes the same alpha v to the logo and the white overlay. On Samsung or
        // Apple builds showing the intro movie, it forces the overlay back to transparent on every
        // step, so only the logo fades.
        m_aniWhite = new TimeAnimation(
            0.5f,
            delegate(float v, TimeAnimation.Ani ani) 
            {
                Color c;
                c = m_imgGalrarexLogo.Color;
                c.a = v;
                m_imgGalrarexLogo.Color = c;

                
                c = m_imgWhite.Color;
                c.a = v;
                m_imgWhite.Color = c;

                if(PluginCommonSetting.IsSamsung || PluginCommonSetting.IsApple)
                {
                    if(IntroInfo.IsShowIntroMovie())
                    {
                        m_imgWhite.Color = new Color(1, 1, 1, 0);
                    }
                }
            }
        );
        m_aniWhite.ShowJust();



        StartCoroutine(StartIntro());
    }


    #endregion

    System.Collections.IEnumerator StartIntro()
    {
        // Waits one frame so Start finishes before any timing begins.
        yield return null;


        if(PluginCommonSetting.IsGoogle)
        {
            if(D.L)
            {
                Debug.Log("Loading: show white");
            }

            TimeHolder timer = new TimeHolder(1);
            do
            {
                timer.UpdateOrSkip(m_skip);
                yield return null;
            }
            while(timer.IsLive);
        }
        else
        {
            if(IntroInfo.IsShowIntroMovie())
            {
                if(D.L)
                {
                    Debug.Log("Loading: hide white");
                }
                // The movie branch moves the overlay to layer 8 and restarts the animation from
                // hidden with Show(true).
                m_imgWhite.gameObject.layer = 8;
                m_aniWhite.HideJust();
                m_aniWhite.Show(true);
                TimeHolder timer = new TimeHolder(1);
                do
                {
                    timer.UpdateOrSkip(m_skip);
                    // The animation only advances inside these loops, so its fade runs only while
                    // the timer is live.
                    m_aniWhite.Update();
                    yield return null;
                }
                while(timer.IsLive);
            }
            else
            {
                if(D.L)
                {
                    Debug.Log("Loading: hide white");
                }
                m_aniWhite.Show(false);
                TimeHolder timer = new TimeHolder(1);
                do
                {
                    timer.UpdateOrSkip(m_skip);
                    m_aniWhite.Update();
                    yield return null;
                }
                while(timer.IsLive);
                // After the Show(false) wait, HideJust sets the hidden state without a transition.
                m_aniWhite.HideJust();
            }


        }


        yield return null;

        Application.LoadLevel("FirstScene");
    }


    void OnSkip()
    {
        if(D.L)
        {
            Debug.Log("OnSkip");
        }
        else {}

        // m_skip is not reset in this class, so once set, every later UpdateOrSkip call receives
        // true.
        m_skip = true;
    }
}
