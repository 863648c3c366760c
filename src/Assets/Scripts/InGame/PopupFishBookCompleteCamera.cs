/*
 * Shows a fish book completion popup with a dimmed background, a springing title and button, a
 * spinning star glow and particles played in turn. Instantiate only loads the prefab; the caller
 * assigns m_delegateClose and calls Show, which deactivates the object and hands it to
 * PopupPriorityManager. ShowNow activates it, pushes the camera and starts ShowAfter. Hide,
 * reached from OnClose or OnEscape, pops the camera and runs HideAfter, which dismisses the panel
 * and destroys the object two seconds later. OnFishBook also opens the fish book popup.
 */
using UnityEngine;
using System.Collections;

public class PopupFishBookCompleteCamera : MonoBehaviour, IPopupCamera
{

    public Camera m_cameraPopup = null;
    public UIPanel m_panel = null;

    public SpriteRoot m_imgBlack = null;
    public SpriteRoot m_imgBG = null;

    public ParticleSystem[] m_particle = null;

    public Transform m_tmRibbon = null;
    public SpriteRoot m_imgRibbonLeft = null;

    public Transform m_tmStarGlow = null;
    public SpriteRoot m_imgStarGlow1 = null;

    public UIButton m_btnGoFishBook = null;
    public SpriteText m_textPopupTitle = null;
    public SpriteText m_textTitle = null;
    public SpriteText m_textDesc = null;

    /// <summary>
    /// Ribbon local position captured in Start, readable through Test_m_posRibbon.
    /// </summary>
    private Vector3 m_posRibbon = Vector3.zero;

    /// <summary>
    /// The animations are built in Start and ticked every frame in Update.
    /// </summary>
    private TimeAnimation m_aniBlack = null;
    private TimeAnimation m_aniTitle = TimeAnimation.Empty;
    private TimeAnimation m_aniClose = TimeAnimation.Empty;
    private TimeAnimation m_aniStar = TimeAnimation.Empty;
    private LoopAnimation m_aniRibbon = LoopAnimation.Empty;

    public Vector3 Test_m_posRibbon
    {
        get { return m_posRibbon; }
    }

    /// <summary>
    /// Must be assigned before Show; OnClose calls it without a null check.
    /// </summary>
    public PopupFishBookCompleteCamera.DelegateClose m_delegateClose = null;

    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        // Background alpha is half the animation value, so a fully shown background is 0.5 opaque.
        m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);

        if (ani == TimeAnimation.Ani.StartShow)
        {
            // On show start, the background is resized to 1.1 times full size before being
            // enabled.
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (ani == TimeAnimation.Ani.EndHide)
        {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        UnityUtil.SetResize3x3(m_imgBG);
        UnityUtil.SetHalfImageToBar(m_imgRibbonLeft);
        UnityUtil.SetQuarterImageToCircle(m_imgStarGlow1);
        m_btnGoFishBook.SetCustomMeshResize3x3();
        m_btnGoFishBook.scriptWithMethodToInvoke = this;
        m_btnGoFishBook.Transitions = UnityUtil.DefaultButtonAnimation();
        m_btnGoFishBook.LocalizedText = "#GoFishBook";

        // Particles are made non-looping and stopped, so they play only from ShowAfter.
        for (int i = 0; i < m_particle.Length; i++)
        {
            m_particle[i].loop = false;
            m_particle[i].Stop();
        }

        m_aniTitle = new TimeAnimation(1.0f, DelegateAniTitle);
        m_aniClose = new TimeAnimation(1.0f, DelegateAniClose);
        m_aniStar = new TimeAnimation(1.0f, DelegateAniStar);
        m_aniRibbon = new LoopAnimation(2.0f, DelegateAniRibbon);
        m_aniBlack = new TimeAnimation(0.1f, DelegateAniBlack);
        // The background starts hidden; the other timed animations are reset in ShowAfter.
        m_aniBlack.HideJust();

        m_posRibbon = m_tmRibbon.transform.localPosition;
    }

    private void Update()
    {
        m_aniBlack.Update();
        m_aniTitle.Update();
        m_aniClose.Update();
        m_aniStar.Update();
        m_aniRibbon.Update();
        // Spins the star glow around its local z axis by Time.deltaTime every frame.
        m_tmStarGlow.transform.RotateAroundLocal(Vector3.forward, Time.deltaTime);
    }

    private void OnFishBook()
    {
        // Closes this popup first, then opens the fish book popup with an empty hide callback.
        OnClose();

        PopupFishBookCamera popup = PopupFishBookCamera.Instantiate();
        popup.m_delegateHide = delegate(PopupFishBookCamera p)
        {
        };
        popup.Show();
    }

    private void OnClose()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
        for (int i = 0; i < m_particle.Length; i++)
        {
            m_particle[i].Stop();
            // Moves each particle object to layer 14 as it is stopped.
            m_particle[i].gameObject.layer = 14;
        }
        m_delegateClose();
        Hide();
    }

    private void DelegateAniTitle(float v, TimeAnimation.Ani ani)
    {
        Color color = m_textTitle.Color;
        color.a = v;
        m_textTitle.Color = color;

        float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Spring, v, 1.0f, 0.0f, 1.0f);
        m_textTitle.transform.localScale = new Vector3(s, s, 1.0f);

        if (ani == TimeAnimation.Ani.StartShow)
        {
            m_textTitle.gameObject.SetActive(true);
        }
        else if (ani == TimeAnimation.Ani.EndHide)
        {
            m_textTitle.gameObject.SetActive(false);
        }
    }

    private void DelegateAniStar(float v, TimeAnimation.Ani ani)
    {
    }

    private void DelegateAniRibbon(float v)
    {
    }

    private void DelegateAniClose(float v, TimeAnimation.Ani ani)
    {
        m_btnGoFishBook.Color = new Color(1, 1, 1, v);

        float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Spring, v, 1.0f, 0.0f, 1.0f);
        m_btnGoFishBook.transform.localScale = new Vector3(s, s, 1.0f);

        if (ani == TimeAnimation.Ani.StartShow)
        {
            m_btnGoFishBook.gameObject.SetActive(true);
            // The button sits on layer 13 while it grows in and moves to layer 8 once the show
            // ends.
            UnityUtil.SetLayerRecursively(m_btnGoFishBook, 13);
        }
        else if (ani == TimeAnimation.Ani.EndShow)
        {
            UnityUtil.SetLayerRecursively(m_btnGoFishBook, 8);
        }
        else if (ani == TimeAnimation.Ani.EndHide)
        {
            m_btnGoFishBook.gameObject.SetActive(false);
        }
    }

    public Camera GetCamera()
    {
        return m_cameraPopup;
    }

    public void OnEscape()
    {
        if (D.L) Debug.Log("OnEscape");
        Hide();
    }

    private void Awake()
    {
        UnityUtil.CheckRenderCamera(this, m_cameraPopup);
    }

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
        _ShowRequest();
    }

    // Method : Hide()
    // ------------------------------------------------------------------------
    /*! 
         \brief Hide Popup
         \param void
         \return void
     */
    // ------------------------------------------------------------------------
    public void Hide()
    {
        _Hide();
    }

// private ---------------------------------------------------------------------

    private void _ShowRequest()
    {
        if (m_delegateClose == null && D.L) Debug.LogError("link is null");
        // The object stays inactive until ShowNow activates it.
        base.gameObject.SetActive(false);

        PopupPriorityManager.ShowRequest(this);
    }

    public void ShowNow()
    {
        base.gameObject.SetActive(true);
        // Pushed here and popped again in _Hide.
        PopupCameraManager.Push(this, this.GetType().ToString());

        m_textPopupTitle.LocalizedText = "#FishBookComplete";
        m_textTitle.LocalizedText = "#PopupLevelUpTitle";
        m_textDesc.LocalizedText = "#FishBookComplete_Msg";

        StartCoroutine(ShowAfter());
    }

    private void _Hide()
    {
        PopupCameraManager.Pop(this);
        StartCoroutine(HideAfter());
    }

    private IEnumerator ShowAfter()
    {
        m_aniStar.HideJust();
        m_aniTitle.HideJust();
        m_aniClose.HideJust();

        // Waits one frame after the resets before starting the show animations.
        yield return null;

        m_aniBlack.Show(true);
        m_panel.BringIn();

        SoundManager.Instance.PlayUISound(UI_SOUND.LevelUp);
        m_aniStar.Show(true);
        m_aniTitle.Show(true);
        m_aniClose.Show(true);

        // Particles start one after another, 0.5 seconds apart.
        foreach (ParticleSystem p in m_particle)
        {
            p.loop = false;
            p.Play();
            yield return new WaitForSeconds(0.5f);
        }
    }

    private IEnumerator HideAfter()
    {
        yield return null;

        m_panel.Dismiss();

        m_aniBlack.Show(false);
        // Destruction is delayed two seconds so the dismiss and the background fade can play.
        Destroy(gameObject, 2.0f);
    }

    // Static Method ---------------------------------------------------------

    // Method : Instantiate()
    // ------------------------------------------------------------------------
    /*! 
         \brief 객체 생성
         \param void
         \return PopupFishBookCompleteCamera
    */
    // ------------------------------------------------------------------------
    public static PopupFishBookCompleteCamera Instantiate()
    {
        // Returns the popup without showing it, or null if the prefab or its component is missing.
        Object prefab = Resources.Load("UI/PopupPanel/PopupFishBookCompleteCamera");
        if (null == prefab)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupFishBookCompleteCamera) fail");
            return null;
        }

        GameObject cTempObj = Instantiate(prefab) as GameObject;
        PopupFishBookCompleteCamera cTemp = cTempObj.GetComponent<PopupFishBookCompleteCamera>();
        if (null == cTemp)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupFishBookCompleteCamera) -> GetComponent<PopupFishBookCompleteCamera>() fail");
            Destroy(cTempObj);
            return null;
        }
        return cTemp;
    }

    public delegate void DelegateClose();
}
