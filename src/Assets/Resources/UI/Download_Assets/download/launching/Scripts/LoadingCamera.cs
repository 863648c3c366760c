/*
 * Provides a loading overlay kept as a single static instance. BringIn instantiates the prefab
 * from Resources, keeps it across scene loads and stores it. UpdateProgress forwards a fraction to
 * the instance, which stretches its bar and destroys itself once the fraction reaches 1. Start
 * picks the tip text: a random localized tip once the tutorial has ended, otherwise tutorial start
 * or restart text. IsShow reports whether an instance exists.
 */
using UnityEngine;
using System;

public class LoadingCamera : MonoBehaviour
{
	public Camera m_cam;
    public SpriteText m_textTipTitle;
    public SpriteText m_textTip;

    public UIPanel m_panel;
    public UIButton m_btnBG;

    public Transform m_tmBottom;

    public SpriteRoot m_loadingProgressEmpty;
    public SpriteRoot m_loadingProgress;

    public SpriteText m_loadingText;

    private static LoadingCamera Instance = null;

    private bool m_bDestroy;

    void Start()
    {
        // Uses the same 0 to 1 factor that UpdateLoadingProgress later passes, so the fill starts
        // at 0 against an empty bar at 1.
        UnityUtil.SetResize2x2(m_loadingProgressEmpty, 1);
        UnityUtil.SetResize2x2(m_loadingProgress, 0);

        UnityUtil.SetFullSizeMore(m_btnBG, 1.1f);

        m_loadingText.LocalizedText = "#LoadingPleaseWait";

        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            m_textTipTitle.Text = "TIP!";
       		m_textTip.Text = string.Empty;

            // Makes up to 100 random picks from 1 to 35 (the int Range upper bound is exclusive),
            // formatted with two digits such as #Tip_Loading_07. Keys missing from Localization
            // are skipped, and if all 100 miss, the tip stays empty.
            for (int i = 0; i < 100; ++i) // 더이상 없으면 Tip 출력하지 않는다.
            {
                int tipIndex = UnityEngine.Random.Range(1, 36);
            
                string strText = string.Format("#Tip_Loading_{0:00}", tipIndex);
            
                if (Localization.IsExists(strText) == false)
                    continue;
            
                m_textTip.LocalizedText = strText;
                break;
            }            
        }
        else
        {
            m_textTipTitle.characterSize = 7.0f;

            if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.None)
            {
                m_textTipTitle.LocalizedText = "#Tip_Tut_Start";
                m_textTip.LocalizedText = "#Tip_Tut_Loading_01";
            }
            else
            {
                m_textTipTitle.LocalizedText = "#Tip_Tut_Restart";
                m_textTip.LocalizedText = "#Tip_Tut_Loading_02";
            }
        }

        Vector3 v = this.m_btnBG.transform.localPosition;
        v.x = 0;
        v.y = 0;
        this.m_btnBG.transform.localPosition = v;

        v = this.m_tmBottom.localPosition;		
		v.x = 0;
		// Places the bottom anchor on the lower edge of the orthographic view, for example y = -5
		// for a size of 5.
		v.y = -this.m_cam.orthographicSize;
        this.m_tmBottom.localPosition = v;

        m_panel.BringIn();
    }

    public void UpdateLoadingProgress(float v)
    {
        // Clamps to 0..1, so 1.3 becomes 1 and triggers the teardown below.
        if (v < 0)
            v = 0f;
        if (1f < v)
            v = 1f;
        UnityUtil.SetResize2x2(m_loadingProgress, v);

        // Keeps the teardown to a single run if this method is called again on the same component.
        if (false == m_bDestroy)
        {
            if (v >= 1.0f)
            {
                m_bDestroy = true;

                DestroyImmediate(this.gameObject);
                // Clearing Instance makes IsShow false and lets BringIn create a new overlay.
                Instance = null;
            }
        }
    }


    public static bool IsShow
    {
        get { return null != Instance; }
    }

    public static void BringIn(bool b)
    {
        // Only one overlay exists at a time; a second BringIn logs and returns without changing
        // the existing bar's visibility.
        if (null != Instance)
        {
            if (D.L) Debug.LogError("LoadingCamera: all ready exists");
            return;
        }

        UnityEngine.Object o = Resources.Load("UI/LoadingPanel/LoadingCamera");
        GameObject g = Instantiate(o) as GameObject;
        // Keeps the overlay through scene loads until the progress reaches 1.
        GameObject.DontDestroyOnLoad(g);
        Instance = g.GetComponent<LoadingCamera>();

        // b decides whether the empty bar background is shown.
        Instance.m_loadingProgressEmpty.gameObject.SetActive(b);
    }

    public static void UpdateProgress(float v)
    {
        if (null == Instance)
            return;

        Instance.UpdateLoadingProgress(v);
    }
}
