using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 레벨업 창
/// </summary>
public class PopupLevelUpCamera : MonoBehaviour, IPopupCamera
{
    #region Val.
    /// <summary> 카메라 </summary>
    public Camera m_cameraPopup;

    /// <summary> 스피너 인터페이스 </summary>
    public UIPanel m_panel;

    // --------------------------------------------------
    
    /// <summary> 화면 잠그는 빛 </summary>
    public SpriteRoot m_imgBlack;

    /// <summary> 배경 </summary>
    public SpriteRoot m_imgBG;

    /// <summary> 파티클 시스템( 폭죽 ) </summary>
    public ParticleSystem[] m_particle;

    /// <summary> 리본 </summary>
    public Transform m_tmRibbon;

    /// <summary> 왼쪽 리본 이미지 </summary>
    public SpriteRoot m_imgRibbonLeft;

    /// <summary> 별 </summary>
    public Transform m_tmStar;

    /// <summary> 별 이미지 </summary>
    public SpriteRoot m_imgStarLeft;

    /// <summary> 레벨 숫자 </summary>
    public SpriteText m_textLevelNum;

    /// <summary> 별 후광 </summary>
    public Transform m_tmStarGlow;

    /// <summary> 별 후광 이미지 </summary>
    public SpriteRoot m_imgStarGlow1;

    /// <summary> Close 버튼 </summary>
    public UIButton m_buttonClose;

    /// <summary> 레벨업 표시 </summary>
    public SpriteText m_textTitle;

    /// <summary> 자세한 내용 </summary>
    public SpriteText m_textDesc;

    // --------------------------------------------------

    /// <summary> 델리게이트 : 닫기 </summary>
    public DelegateClose m_delegateClose = () => { };

    /// <summary> 유저 레벨 </summary>
    int m_level;

    /// <summary> 도착지 위치 </summary>
    Vector3 m_posRibbon;

    // --------------------------------------------------

    TimeAnimation m_aniTitle = TimeAnimation.Empty;
    /// <summary>
    /// Every animation starts as Empty so that Update can tick it before Start and ShowNow build
    /// the real ones.
    /// </summary>
    TimeAnimation m_aniClose = TimeAnimation.Empty;
    TimeAnimation m_aniStar = TimeAnimation.Empty;
    LoopAnimation m_aniRibbon = LoopAnimation.Empty;
    TimeAnimation m_aniBlack = TimeAnimation.Empty;

    #endregion

    #region Property.
    /// <summary> 유저 레벨 </summary>
    public int UserLevel { set { m_level = value; } }

    /// <summary> 테스트 용 </summary>
    public Vector3 Test_m_posRibbon { get { return m_posRibbon; } }
    #endregion

    #region Method.


    /// <summary>
    /// The curtain's alpha is half of v, so even when fully shown it is at most 50% opaque. On
    /// BeginShow it is resized to 1.1 times full screen before it is activated, so it fits the
    /// current screen each time.
    /// </summary>
    void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);
        if (TimeAnimation.Ani.BeginShow == ani)
        {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (TimeAnimation.Ani.EndHide == ani)
        {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    /// <summary> 초기화 </summary>
    void Awake()
    {
        UnityUtil.CheckRenderCamera(this, m_cameraPopup);

        m_buttonClose.Transitions = UnityUtil.DefaultButtonAnimation();
    }

    /// <summary> 첫 Update() 전에 호출 </summary>
    void Start()
    {
        m_buttonClose.scriptWithMethodToInvoke = this;
        m_buttonClose.LocalizedText = "#ButtonClose";

        // Fireworks must not fire on their own. They stay stopped and non-looping until ShowAfter
        // plays them one at a time.
        foreach (ParticleSystem ps in m_particle)
        {
            ps.loop = false;
            ps.Stop();
        }

        // The curtain is built here and not in ShowNow. ShowAfter waits one frame before using it
        // so that this Start has run first.
        m_aniBlack = new TimeAnimation(0.1f, DelegateAniBlack);
        m_aniBlack.HideJust();
        // Records the ribbon's layout position, which Test_m_posRibbon exposes.
        m_posRibbon = m_tmRibbon.localPosition;
    }

    /// <summary> 갱신 </summary>
    void Update()
    {
        m_aniBlack.Update();
        m_aniTitle.Update();
        m_aniClose.Update();
        m_aniStar.Update();
        m_aniRibbon.Update();

        // Turns at 45 degrees per second around z, independent of frame rate.
        m_tmStarGlow.transform.Rotate(Vector3.forward, Time.deltaTime * 45.0f);
    }
    // --------------------------------------------------

    /// <summary> 닫기 </summary>
    void OnClose()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

        // Fireworks are stopped and moved to Layer3DOBJECT_2D before Hide begins the close.
        foreach(ParticleSystem ps in m_particle)
        {
            ps.Stop();
            ps.gameObject.layer = UnityUtil.Layer3DOBJECT_2D;
        }
        Hide();
    }

    void DelegateAniStar(float v, TimeAnimation.Ani ani)
    {
    }

    void DelegateAniRibbon(float v)
    {
    }

    /// <summary>
    /// Alpha follows v and scale follows an EaseOutElastic curve of v. On BeginShow the button is
    /// activated on the render layer. It gets layer 8 only once the show has finished.
    /// </summary>
    void DelegateAniClose(float v, TimeAnimation.Ani ani)
    {
        m_buttonClose.Color = new Color(1, 1, 1, v);
        float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.EaseOutElastic, v, 1.0f, 0.0f, 1.0f);
        m_buttonClose.transform.localScale = new Vector3(s, s, 1);
        if (TimeAnimation.Ani.BeginShow == ani)
        {
            m_buttonClose.gameObject.SetActive(true);
            m_buttonClose.gameObject.layer = UnityUtil.Layer3DOBJECT_2D_RENDER;
        }
        else if (TimeAnimation.Ani.EndShow == ani)
        {
            m_buttonClose.gameObject.layer = 8;
        }
        else if (TimeAnimation.Ani.EndHide == ani)
        {
            m_buttonClose.gameObject.SetActive(false);
        }
    }

    /// <summary> 카메라 얻기 </summary>
    public Camera GetCamera() { return m_cameraPopup; }

    /// <summary> 팝업창 닫기 </summary>
    /// <remarks> 안드로이드의 경우 백키 </remarks>
    public void OnEscape()
    {
        if(D.L)
        {
            Debug.Log("OnEscape");
        }

        Hide();
    }
    #endregion

    #region IPopupCamera I/F

    /// <summary> 보여달라고 요청( 예약이 되고 실행된 다음에 보여줌 ) </summary>
    public void Show()
    {
        // Stays inactive until PopupPriorityManager calls ShowNow, which activates it again.
        this.gameObject.SetActive(false);

        PopupPriorityManager.ShowRequest(this);
    }

    /// <summary> 팝업창 보여주기 </summary>
    public void ShowNow()
    {
        this.gameObject.SetActive(true);
        // Registered under its type name, and Hide pops it again.
        PopupCameraManager.Push(this, GetType().ToString());

        // 레벨 표시.
        m_textLevelNum.Text = m_level.ToString();

        // "레벨업"
        m_textTitle.LocalizedText = "#PopupLevelUpTitle";
        // 게임에서 얻을 수 있는 경험치가 증가해요~
        m_textDesc.LocalizedText = "#PopupLevelUp";

        // These are rebuilt on every ShowNow: a 1 s close-button animation and a 2 s ribbon loop.
        // The star and ribbon delegates are empty, so those two only advance time.
        m_aniClose = new TimeAnimation(1.0f, DelegateAniClose);
        m_aniStar = new TimeAnimation(1.0f, DelegateAniStar);
        m_aniRibbon = new LoopAnimation(2.0f, DelegateAniRibbon);
        StartCoroutine(ShowAfter());
    }

    /// <summary> 팝업창 닫기 </summary>
    public void Hide()
    {
        PopupCameraManager.Pop(this);
        StartCoroutine(HideAfter());
    }
    #endregion

    #region Show / Hide
    IEnumerator ShowAfter()
    {
        // 안보이게
        m_aniStar.HideJust();
        m_aniTitle.HideJust();
        m_aniClose.HideJust();

        // 레벨업 효과음

        SoundManager.Instance.PlayUISound( UI_SOUND.LevelUp );

        // Gives Start one frame to replace m_aniBlack with a real animation before Show(true) is
        // called on it.
        yield return null;

        // 연출 보여주기.
        m_aniBlack.Show(true);

        m_panel.BringIn();
        m_aniStar.Show(true);
        m_aniTitle.Show(true);

        m_aniClose.Show(true);
        // Input stays locked for the 1 s the close button takes to animate in, so it cannot be
        // pressed halfway through.
        UIManager.instance.LockInput();

        // 1초후에 종료 선택 가능.
        yield return new WaitForSeconds(1.0f);
        UIManager.instance.UnlockInput();

        // 0. 폭죽 순서 랜덤으로.
        UnityUtil.Shuffle(m_particle);
        // 폭죽 연출.
        foreach (ParticleSystem p in m_particle)
        {
            p.loop = false;
            p.Play();
            // 폭죽 효과음 
            InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.Firework);
            // Random gap of 0.4 to 0.7 s after each firework. For example, 5 systems spread over
            // roughly 2.0 to 3.5 s in shuffled order.
            yield return new WaitForSeconds( UnityEngine.Random.Range(0.4f, 0.7f));
        }
    }

    IEnumerator HideAfter()
    {
        // Runs one frame after PopupCameraManager.Pop.
        yield return null;

        m_panel.Dismiss();
        m_aniBlack.Show(false);

        // The close delegate fires right away. The object is destroyed 1 s later so the dismiss
        // and the 0.1 s curtain fade can play.
        m_delegateClose();
        Destroy(this.gameObject, 1.0f);
    }
    #endregion

    #region Instantiate
    /// <summary>
    /// Returns null, after logging when D.L is set, if the prefab is missing or has no component.
    /// In the second case the spawned object is destroyed. The achievement update runs only on
    /// success.
    /// </summary>
    public static PopupLevelUpCamera Instantiate()
    {
        UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupLevelUpCamera");
        if( null == obj )
        {
            if(D.L)
            {
                Debug.LogError("Resources.Load(PopupLevelUpCamera) fail");
            }
            return null;
        }
        GameObject go = Instantiate( obj ) as GameObject;
        PopupLevelUpCamera popup = go.GetComponent<PopupLevelUpCamera>();
        if( null == popup )
        {
            if(D.L)
            {
                Debug.LogError("Resources.Load(PopupLevelUpCamera) -> GetComponent<PopupLevelUpCamera>() fail");
            }
            Destroy(go);
            return null;
        }

        // 업적에 레벨업 정보 갱신.
        AchievementInfo.UpdateAchievementLvUp();

        return popup;
    }
    #endregion

    #region Delegate.
    /// <summary> 델리게이트 : 언로드 </summary>
    public delegate void DelegateClose();
    #endregion
}
