/*
 * Popup with two confirm buttons and a close action. Each confirm button is backed by a blue and a
 * red sprite, and SetBtnColor activates one of the two. Instantiate loads the prefab. Show waits,
 * pushes onto PopupCameraManager, fades in the backdrop, and three seconds later sets the colours
 * to blue then red. The confirm buttons report through m_delegateCommand with one flag per button,
 * while close and escape hide the popup, calling m_delegateHide before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class PopupCamera2 : MonoBehaviour, IPopupCamera
{
    public enum BTN_COLOR { Blue, Red };

    public UIPanel m_panel;
    public SpriteText m_textTitle;
    public SpriteText m_textContents;
    public PackedSprite m_imgBtnBlue1;
    public PackedSprite m_imgBtnBlue2;
    public PackedSprite m_imgBtnRed1;
    public PackedSprite m_imgBtnRed2;
    public UIButton m_buttonYes1;
    public UIButton m_buttonYes2;
    public UIButton m_buttonNo;
    public SpriteRoot m_imgBlack;

    public DelegateHide m_delegateHide = ((PopupCamera2 p) => { return; });
    public DelegateCommand m_delegateCommand = new DelegateCommand((popup, yes1, yes2) => { return; });

    TimeAnimation m_aniBlack = TimeAnimation.Empty;

    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1.0f, 1.0f, 1.0f, v * 0.5f);

        if (ani == TimeAnimation.Ani.Begin)
        {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (ani == TimeAnimation.Ani.EndHide)
        {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    public Camera GetCamera()
    {
        return camera;
    }

    public void OnEscape()
    {
        if (D.L) Debug.Log("OnEscape");
        OnClose();
    }

    private void Awake()
    {
        // Awake sets the default labels and transitions; the backdrop animation is built later, in
        // Start.
        m_textTitle.text = string.Empty;
        m_buttonYes1.LocalizedText = "#ButtonOK";

        m_buttonYes1.Transitions = UnityUtil.DefaultButtonAnimation();

        m_buttonYes2.LocalizedText = "#ButtonOK";

        m_buttonYes2.Transitions = UnityUtil.DefaultButtonAnimation();
        m_buttonNo.Transitions = UnityUtil.DefaultButtonAnimation();
  
    }
    private void Start()
    {
        UnityUtil.CheckRenderCamera(this, camera);
        UnityUtil.SetButtonScript(this);

        // Until Start runs, m_aniBlack is still TimeAnimation.Empty.
        m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));
        m_aniBlack.HideJust();
    }
    private void Update()
    {
        m_aniBlack.Update();
    }

    /// <summary>
    /// OnYes1 reports (true, false) and OnYes2 reports (false, true); neither hides the popup.
    /// </summary>
    void OnYes1()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
        m_delegateCommand(this, true, false);
    }

    void OnYes2()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
        m_delegateCommand(this, false, true);
    }

    void OnClose()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
        Hide();
    }

    /// <summary>
    /// btnIdx 0 selects the first button's sprites; any other value selects the second.
    /// </summary>
    private void SetBtnColor(int btnIdx, BTN_COLOR color)
    {
        PackedSprite image_blue = null;
        PackedSprite image_red = null;

        if (btnIdx == 0)
        {
            image_blue = m_imgBtnBlue1;
            image_red = m_imgBtnRed1;
        }
        else
        { 
            image_blue = m_imgBtnBlue2;
            image_red = m_imgBtnRed2;
        }

        switch (color)
        {
            case BTN_COLOR.Blue:
                image_blue.gameObject.SetActive(true);
                image_red.gameObject.SetActive(false);
                break;
            case BTN_COLOR.Red:
                image_blue.gameObject.SetActive(false);
                image_red.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Applies color1 to the first button and color2 to the second.
    /// </summary>
    public void SetBtnColor(BTN_COLOR color1, BTN_COLOR color2)
    {
        SetBtnColor(0, color1);
        SetBtnColor(1, color2);
    }

    public void Show()
    {
        StartCoroutine(ShowAfter(0.1f));
    }

    public void Show(float delay)
    {
        StartCoroutine(ShowAfter(delay));
    }

    public void Hide()
    {
        StartCoroutine(HideAfter());
    }

    IEnumerator ShowAfter(float delay)
    {
        yield return new WaitForSeconds(delay);

        PopupCameraManager.Push(this, GetType().ToString());

        m_aniBlack.Show(true);
        m_panel.BringIn();

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);

        // Three seconds after showing, the colours are set to blue for the first button and red
        // for the second, overriding any earlier SetBtnColor call; the coroutine stops if the
        // object is destroyed first.
        yield return new WaitForSeconds(3);
        
        SetBtnColor(BTN_COLOR.Blue, BTN_COLOR.Red);        
    }

    /// <summary>
    /// Pops and fades out one frame after Hide, calls m_delegateHide, then destroys the object;
    /// nothing may follow DestroyImmediate.
    /// </summary>
    IEnumerator HideAfter()
    {
        yield return null;

        PopupCameraManager.Pop(this);

        m_panel.Dismiss();
        m_aniBlack.Show(false);

        m_delegateHide(this);

        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Returns null if the prefab is missing, or if it has no PopupCamera2 component, in which case
    /// the new instance is destroyed first.
    /// </summary>
    public static PopupCamera2 Instantiate()
    {
        Object obj = Resources.Load("UI/PopupPanel/PopupCamera2");

        if (null == obj)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupCamera2) fail");
            return null;
        }

        GameObject gameObject = Instantiate(obj) as GameObject;
        PopupCamera2 popup2 = gameObject.GetComponent<PopupCamera2>();

        if (null == popup2)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupCamera2) -> GetComponent<PopupCamera2>() fail");

            Destroy(gameObject);
            return null;
        }


        return popup2;
    }
    
    public delegate void DelegateCommand(PopupCamera2 popup, bool yes1, bool yes2);
    public delegate void DelegateHide(PopupCamera2 popup);
}
