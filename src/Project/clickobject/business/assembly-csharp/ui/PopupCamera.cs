/*
 * General message popup with a title, contents, yes and no buttons, an optional check box and a
 * dimmed backdrop, sized to fit its text. The static Instantiate loads the prefab, and the
 * Instantiate* helpers turn it into a one-button notice that hides itself on any command and then
 * shows it. Show waits 0.1 s by default before pushing onto PopupCameraManager, fitting the
 * background to the content line count and fading in. Hide waits one frame, pops, fades out, calls
 * m_delegateHide and destroys the object. Button presses reach the caller through
 * m_delegateCommand and m_delegateCheckBox, which default to no-ops.
 */
using UnityEngine;
using System.Collections;

public class PopupCamera : MonoBehaviour, IPopupCamera
{
    public UIPanel m_panel;
    public SpriteText m_textTitle;
    public SpriteText m_textContents;
    public UIButton m_buttonYes;
    public UIButton m_buttonYes2;
    public UIButton m_buttonNo;
    public Transform m_tmCheckBoxParent;
    public GameObject m_objCheckBox;
    public SpriteRoot m_imgCheck;
    public SpriteRoot m_imgBG;
    public SpriteRoot m_imgBlack;
    public Transform m_tmHead;
    public Transform m_tmTail;

    /// <summary>
    /// Set only through SetBlockDeviceInput and exposed read-only through BlockDeviceInput.
    /// </summary>
    private bool m_bBlockDeviceInput = false;
    public bool BlockDeviceInput
    {
        get
        {
            return m_bBlockDeviceInput;
        }
    }

    [HideInInspector]
    public bool m_bDefaultSound = false;
    /// <summary>
    /// m_bCheck starts false and only OnCheckBox flips it; EnableCheckBox hides the check mark
    /// without resetting it.
    /// </summary>
    private bool m_bCheck = false;

    public DelegateHide m_delegateHide = new DelegateHide((PopupCamera a) => { return; });
    public DelegateCommand m_delegateCommand = new DelegateCommand((PopupCamera a, bool b) => { return; });
    public DelegateCheckBox m_delegateCheckBox = new DelegateCheckBox((PopupCamera a, bool b) => { return; });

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
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Hide();
    }

    /// <summary>
    /// Awake runs during Instantiate for an active prefab, so these defaults (empty title,
    /// #ButtonOK label) come before the label overrides the helpers set right after Instantiate.
    /// </summary>
    private void Awake()
    {
        UnityUtil.CheckRenderCamera(this, camera);
        UnityUtil.SetButtonScript(this);

        m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));
        m_aniBlack.HideJust();

        m_textTitle.text = string.Empty;
        m_buttonYes.LocalizedText = "#ButtonOK";
        m_buttonYes.Transitions = UnityUtil.DefaultButtonAnimation();
        m_buttonNo.Transitions = UnityUtil.DefaultButtonAnimation();
    }

    void Update()
    {
        m_aniBlack.Update();
    }

    /// <summary>
    /// Reports true without hiding; the caller's m_delegateCommand decides whether to call Hide.
    /// </summary>
    void OnYes()
    {
        m_delegateCommand(this, true);
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
    }

    void OnNo()
    {
        m_delegateCommand(this, false);
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
    }

    /// <summary>
    /// Each press flips the state, fades the check mark on or off to match, then passes the new
    /// state to m_delegateCheckBox.
    /// </summary>
    void OnCheckBox()
    {
        m_bCheck = !m_bCheck;

        if (m_bCheck)
        {
            UnityUtil.SetLayerRecursively(m_imgCheck, (int)GAME_LAYER.UI_FADEON);
        }
        else
        {
            UnityUtil.SetLayerRecursively(m_imgCheck, (int)GAME_LAYER.UI_FADEOFF);
        }

        if (m_delegateCheckBox != null)
        {
            m_delegateCheckBox(this, m_bCheck);
        }
    }

    /// <summary>
    /// When enabled, the check box parent is moved to the origin and shown with the mark off, and
    /// the second yes button replaces the first. When disabled, the box and the second yes button
    /// are deactivated and faded off, and the first yes button is shown.
    /// </summary>
    public void EnableCheckBox(bool bEnable)
    {
        if (bEnable)
        {
            m_tmCheckBoxParent.localPosition = Vector3.zero;
            
            UnityUtil.SetLayerRecursively(m_objCheckBox, (int)GAME_LAYER.UI);
            UnityUtil.SetLayerRecursively(m_imgCheck, (int)GAME_LAYER.UI_FADEOFF);
            UnityUtil.SetLayerRecursively(m_buttonYes, (int)GAME_LAYER.UI_FADEOFF);
            UnityUtil.SetLayerRecursively(m_buttonYes2, (int)GAME_LAYER.UI);
        }
        else
        {
            m_objCheckBox.SetActive(false);
            m_buttonYes2.gameObject.SetActive(false);

            UnityUtil.SetLayerRecursively(m_objCheckBox, (int)GAME_LAYER.UI_FADEOFF);
            UnityUtil.SetLayerRecursively(m_buttonYes, (int)GAME_LAYER.UI);
            UnityUtil.SetLayerRecursively(m_buttonYes2, (int)GAME_LAYER.UI_FADEOFF);
        }
    }

    public void Show()
    {
        StartCoroutine(ShowAfter(0.1f));
    }

    public void Show(float delay)
    {
        StartCoroutine(ShowAfter(delay));
    }

    /// <summary>
    /// Same steps as ShowAfter, but with no delay and no popup sound.
    /// </summary>
    public void ShowForce()
    {
        PopupCameraManager.Push(this, GetType().ToString());

        PopupSizeFitable();

        m_aniBlack.Show(true);
        m_panel.BringIn();
    }

    /// <summary>
    /// Same steps as HideAfter, but without the one-frame wait; the object is destroyed before this
    /// call returns.
    /// </summary>
    public void HideForce()
    {
        PopupCameraManager.Pop(this);

        m_panel.Dismiss();
        m_aniBlack.Show(false);
        
        m_delegateHide(this);
        
        DestroyImmediate(gameObject);
    }

    public void Hide()
    {
        StartCoroutine(HideAfter());
    }

    /// <summary>
    /// The delay comes from Show: 0.1 s for the parameterless overload. The background is fitted
    /// after the push and before the panel is brought in.
    /// </summary>
    IEnumerator ShowAfter(float delay)
    {
        yield return new WaitForSeconds(delay);

        PopupCameraManager.Push(this, GetType().ToString());

        PopupSizeFitable();

        m_aniBlack.Show(true);
        m_panel.BringIn();

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

    IEnumerator HideAfter()
    {
        yield return null;

        PopupCameraManager.Pop(this);

        m_panel.Dismiss();
        m_aniBlack.Show(false);

        m_delegateHide(this);

        DestroyImmediate(gameObject);
    }

    public static PopupCamera Instantiate()
    {
        Object obj = Resources.Load("UI/PopupPanel/PopupCamera");

        if (null == obj)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupCamera) fail");
            return null; 
        }

        GameObject gameObject = Instantiate(obj) as GameObject;
        PopupCamera popup = gameObject.GetComponent<PopupCamera>();

        if (null == popup)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupCamera) -> GetComponent<PopupCamera>() fail");

            Destroy(gameObject);

            return null;
        }

        return popup;
    }

    /// <summary>
    /// text is assigned as a localization key. Any command, yes or no, hides the popup. The no
    /// button and head are faded off, leaving a single-button notice. The popup is returned, though
    /// Show has only started its delayed coroutine.
    /// </summary>
    public static PopupCamera InstantiateSimple(string text)
    {
        PopupCamera popup = Instantiate();
        
        popup.m_textContents.LocalizedText = text;
        popup.m_buttonYes.LocalizedText = "#Error_Done";
        popup.m_delegateHide = new PopupCamera.DelegateHide((PopupCamera a) => { return; });
        popup.m_delegateCommand = new PopupCamera.DelegateCommand((PopupCamera a, bool b) => { popup.Hide(); return; });
        
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, (int)GAME_LAYER.UI_FADEOFF);
        UnityUtil.SetLayerRecursively(popup.m_tmHead, (int)GAME_LAYER.UI_FADEOFF);

        popup.Show();
        return popup;
    }

    public static void InstantiateErrorResIsNull()
    {
        PopupCamera popup = Instantiate();
        
        popup.m_textContents.LocalizedText = "#Error_ResIsNull";
        popup.m_buttonYes.LocalizedText = "#Error_Done";
        popup.m_delegateHide = new PopupCamera.DelegateHide((PopupCamera a) => { return; });
        popup.m_delegateCommand = new PopupCamera.DelegateCommand((PopupCamera a, bool b) => { popup.Hide(); return; });

        UnityUtil.SetLayerRecursively(popup.m_buttonNo, (int)GAME_LAYER.UI_FADEOFF);
        UnityUtil.SetLayerRecursively(popup.m_tmHead, (int)GAME_LAYER.UI_FADEOFF);

        popup.Show();
    }

    public static void InstantiateErrorResDbFail()
    {
        PopupCamera popup = Instantiate();
        
        popup.m_textContents.LocalizedText = "#Error_ResFail";
        popup.m_buttonYes.LocalizedText = "#Error_Done";
        popup.m_delegateHide = new PopupCamera.DelegateHide((PopupCamera a) => { return; });
        popup.m_delegateCommand = new PopupCamera.DelegateCommand((PopupCamera a, bool b) => { popup.Hide(); return; });

        UnityUtil.SetLayerRecursively(popup.m_buttonNo, (int)GAME_LAYER.UI_FADEOFF);
        UnityUtil.SetLayerRecursively(popup.m_tmHead, (int)GAME_LAYER.UI_FADEOFF);
        
        popup.Show();
    }

    /// <summary>
    /// If item_id exists as a localization key, its localized name is formatted into
    /// #Error_NewMail; otherwise the generic #Error_NewMail_None text is used. The trimmed message
    /// is then shown as a notice.
    /// </summary>
    public static void InstantiateSendItemByMail(string item_id)
    {
        if (D.L) Debug.LogWarning("item_id : " + item_id);

        string msg = string.Empty;

        if (Localization.IsExists(item_id))
        {
            string item_n = Localization.Get(item_id);
            msg = Localization.Get("#Error_NewMail", item_n);
        }
        else
        {
            msg = Localization.Get("#Error_NewMail_None");
        }
        
        msg = msg.Trim();

        PopupCamera popup = Instantiate();
        
        popup.m_textContents.LocalizedText = msg;
        popup.m_buttonYes.LocalizedText = "#Error_Done";
        popup.m_delegateHide = new PopupCamera.DelegateHide((PopupCamera a) => { return; });
        popup.m_delegateCommand = new PopupCamera.DelegateCommand((PopupCamera a, bool b) => { popup.Hide(); return; });
        
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, (int)GAME_LAYER.UI_FADEOFF);
        UnityUtil.SetLayerRecursively(popup.m_tmHead, (int)GAME_LAYER.UI_FADEOFF);

        popup.Show();
    }

    /// <summary>
    /// msg is kept as given when it exists as a localization key; otherwise it is replaced by the
    /// localized #Error_NewMail_None text.
    /// </summary>
    public static void InstantiateSendItemByMailKeyword(string msg)
    {
        if (D.L) Debug.LogWarning("msg : " + msg);

        if (!Localization.IsExists(msg))
        {
            msg = Localization.Get("#Error_NewMail_None");
        }

        msg = msg.Trim();

        PopupCamera popup = Instantiate();

        popup.m_textContents.LocalizedText = msg;
        popup.m_buttonYes.LocalizedText = "#Error_Done";
        popup.m_delegateHide = new PopupCamera.DelegateHide((PopupCamera a) => { return; });
        popup.m_delegateCommand = new PopupCamera.DelegateCommand((PopupCamera a, bool b) => { popup.Hide(); return; });

        UnityUtil.SetLayerRecursively(popup.m_buttonNo, (int)GAME_LAYER.UI_FADEOFF);
        UnityUtil.SetLayerRecursively(popup.m_tmHead, (int)GAME_LAYER.UI_FADEOFF);

        popup.Show();
    }
    
    /// <summary>
    /// Returns false and shows nothing unless the response is a failure. A positive code builds a
    /// key such as #ErrorMsg_105 for code 105. Zero or a negative code also takes in the response's
    /// full type name, giving a key such as #ErrorMsg_Foo-3 for type Foo and code -3. A key missing
    /// from localization falls back to #ErrorMsg.
    /// </summary>
    public static bool InstantiateErrorMsg(BProtocolBase res)
    {
        if (!res.IsReturnFail) 
            return false;

        string strKey = string.Empty;

        if (res.ReturnCode() > 0)
        {
            string strReturnCode = res.ReturnCode().ToString();
            strKey = "#ErrorMsg_" + strReturnCode;
        }
        else
        {
            string resClassName = res.GetType().ToString();
            string strReturnCode = res.ReturnCode().ToString();
            strKey = "#ErrorMsg_" + resClassName + strReturnCode;
        }

        if (!Localization.IsExists(strKey))
        {
            if (D.L) Debug.LogError("PopupCamera.InstantiateErrorMsg: key is not exists, key=" + strKey);
            
            strKey = "#ErrorMsg";
        }

        InstantiateSimple(strKey);

        return true;
    }


    /// <summary>
    /// The background height is 10 per displayed line plus 40. The tail is placed 10 above its
    /// bottom edge and the head at its top edge, both measured from the background's local y. With
    /// 3 lines the height is 70, so the tail sits at centre −25 and the head at centre +35.
    /// </summary>
    public void PopupSizeFitable()
    {
        int lines = m_textContents.GetDisplayLineCount();
        
        m_imgBG.height = 10 * lines + 40;
        m_imgBG.SetCustomMeshResize3x3();

        Vector3 v = m_tmTail.localPosition;
        v.y = m_imgBG.transform.localPosition.y - m_imgBG.height * 0.5f + 10;
        
        m_tmTail.localPosition = v;
        
        v = m_tmHead.localPosition;
        v.y = m_imgBG.transform.localPosition.y + m_imgBG.height * 0.5f;
        
        m_tmHead.localPosition = v;
    }

    // this delegate type must exactly match the method type we want to use
    public delegate void DelegateHide(PopupCamera popup);
    public delegate void DelegateCommand(PopupCamera popup, bool yes);
    public delegate void DelegateCheckBox(PopupCamera popup, bool isCheck);

    /// <summary>
    /// Only stores the flag; BlockDeviceInput returns it.
    /// </summary>
    public void SetBlockDeviceInput(bool inputBlock)
    {
        m_bBlockDeviceInput = inputBlock;
    }
}
