/*
 * Shows a modal notice popup with text, an OK/No button pair, a dimming backdrop and an optional
 * picture loaded from a URL. A static factory loads the prefab, and one of the InstantiateX
 * helpers fills in the text, button label and callbacks, moves unused parts to layer 14 and calls
 * Show. Show waits in a coroutine, then pushes the popup onto PopupCameraManager, starts the black
 * fade, which Update ticks, and brings in the panel. The buttons report through m_delegateCommand,
 * and the helpers' command calls Hide. Hide reverses the show a frame later, fires m_delegateHide
 * and destroys the object.
 */
using System.Collections;

using UnityEngine;

//------------------------------------------------------------------------------
public class PopupNoticeCamera : MonoBehaviour, IPopupCamera
{
    public UIPanel m_panel;
    public SpriteText m_textTitle;
    public SpriteText m_textContents;
    public SpriteText m_textCheckBoxDesc;
    public UIButton m_buttonYes;
    public UIButton m_buttonNo;
    public SpriteRoot m_imgBG;
    public SpriteRoot m_imgBlack;
    public Transform m_tmCheckBoxParent;
    public GameObject m_objCheckBox;
    public SpriteRoot m_imgCheck;
    public Transform m_tmHead;
    public Transform m_tmTail;
    public GameObject m_picNotice;

    bool m_bBlockDeviceInput = false;
    [HideInInspector] public bool m_bDefaultSound;

    public bool BlockDeviceInput { get { return m_bBlockDeviceInput; } }

    public delegate void DelegateHide(PopupNoticeCamera popup);
    /// <summary>
    /// The per-helper hide callbacks start as empty delegates, so m_delegateHide always has a
    /// target when HideAfter or HideForce invokes it without a null check.
    /// </summary>
    private static DelegateHide s_delegateHideInstantiateSimple = delegate(PopupNoticeCamera popup) { };
    private static DelegateHide s_delegateHideInstantiateErrorResIsNull = delegate(PopupNoticeCamera popup) { };
    private static DelegateHide s_delegateHideInstantiateErrorResDbFail = delegate(PopupNoticeCamera popup) { };
    private static DelegateHide s_delegateHideInstantiateSendItemByMail = delegate(PopupNoticeCamera popup) { ; };
    private static DelegateHide s_delegateHideInstantiateSendItemByMailKeyword = delegate(PopupNoticeCamera popup) { ; };
    /// <summary>
    /// Defaults to an empty delegate, so a popup whose caller never sets a hide callback can still
    /// be closed.
    /// </summary>
    public DelegateHide m_delegateHide = delegate(PopupNoticeCamera popup) { };

    public delegate void DelegateCommand(PopupNoticeCamera popup, bool yes);
    public DelegateCommand m_delegateCommand = delegate(PopupNoticeCamera popup, bool bShow) { };

    public delegate void DelegateCheckBox(PopupNoticeCamera popup, bool isCheck);
    public DelegateCheckBox m_delegateCheckBox = delegate(PopupNoticeCamera popup, bool isCheck) { };

    private bool m_bCheck = false;

    /// <summary>
    /// Starts as TimeAnimation.Empty and is replaced in Awake, so Update has something to tick even
    /// before Awake's setup runs.
    /// </summary>
    TimeAnimation m_aniBlack = TimeAnimation.Empty;
    /// <summary>
    /// Base width of the notice picture; its height is derived from this and the texture's aspect
    /// ratio in Show(string).
    /// </summary>
    float m_fResizeScale = 5.5f;

    /// <summary>
    /// Called by m_aniBlack with the current progress v. The overlay alpha is half of v, so v = 0.6
    /// gives 0.3. Show stretches the overlay to 1.1 times full size before activating it. Hide only
    /// fades. EndHide deactivates the overlay once the fade-out ends.
    /// </summary>
    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
        if (ani == TimeAnimation.Ani.Show)
        {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
            return;
        }
        if (ani == TimeAnimation.Ani.Hide)
        {
            return;
        }
        if (ani == TimeAnimation.Ani.EndHide)
        {
            m_imgBlack.gameObject.SetActive(false);
            return;
        }
    }

    public Camera GetCamera()
    {
        return GetComponent<Camera>();
    }
    
    /// <summary>
    /// Plays the press sound first, then closes through the deferred Hide unless
    /// SetBlockDeviceInput(true) has been called.
    /// </summary>
    public void OnEscape()
    {
        if (D.L) Debug.Log("OnEscape");
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        if (m_bBlockDeviceInput == true)
        {
            return;
        }
        Hide();
    }

    /// <summary>
    /// Builds the 0.2-second backdrop animation and snaps it to hidden so the overlay starts
    /// invisible. The Yes label set here is a default; the static helpers overwrite it after
    /// Instantiate returns, because Awake has already run by then.
    /// </summary>
    void Awake()
    {
        UnityUtil.CheckRenderCamera(this, GetComponent<Camera>());
        UnityUtil.SetButtonScript(this);
        m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
        m_aniBlack.HideJust();
        m_textTitle.text = string.Empty;
        m_buttonYes.LocalizedText = "#ButtonOK";
        m_buttonYes.Transitions = UnityUtil.DefaultButtonAnimation();
        m_buttonNo.Transitions = UnityUtil.DefaultButtonAnimation();
    }

    void Update()
    {
        // Ticking here is what drives DelegateAniBlack; without it the backdrop would never fade
        // in or out.
        m_aniBlack.Update();
    }

    /// <summary>
    /// Only reports true to m_delegateCommand; the popup does not close itself, so closing depends
    /// on the command delegate, as in the helpers that call Hide.
    /// </summary>
    private void OnYes()
    {
        m_delegateCommand(this, true);
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
    }

    private void OnNo()
    {
        m_delegateCommand(this, false);
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
    }

    /// <summary>
    /// Flips the stored check state and moves the check mark to layer 13 when checked or 14 when
    /// unchecked, then reports the new state.
    /// </summary>
    private void OnCheckBox()
    {
        m_bCheck = !m_bCheck;
        if (m_bCheck)
        {
            UnityUtil.SetLayerRecursively(m_imgCheck, 13);
        }
        else
        {
            UnityUtil.SetLayerRecursively(m_imgCheck, 14);
        }
        if (m_delegateCheckBox != null)
        {
            m_delegateCheckBox(this, m_bCheck);

        }
    }

    public void Show()
    {
        this.Show(null);
    }


    /// <summary>
    /// With a null URL this is just a 0.1-second delayed show. With a URL, the picture sits on
    /// layer 14 until the texture arrives, then moves to layer 13 and the layout is resized around
    /// it.
    /// </summary>
    public void Show(System.String strNoticeURL)
    {
        if (strNoticeURL != null)
        {
            m_picNotice.gameObject.layer = 14;
            PictureManager.Instance.RequestProfile(strNoticeURL, delegate(Texture tex)
                {
                    if (tex == null)
                    {
                        return;
                    }
                    // The request can complete after the popup was destroyed; Unity's overloaded
                    // == reports a destroyed component as null, so the callback stops here.
                    if (this == null)
                    {
                        return;
                    }
                    m_picNotice.gameObject.layer = 13;
                    m_picNotice.renderer.material.SetTexture("_MainTex", tex);
                    Transform tm = m_picNotice.transform;
                    // Height-to-width ratio. A 200x400 texture gives z = 2 and a scale of 5.5 by
                    // 11. A 400x200 texture gives z = 0.5 and a scale of 5.5 by 2.75.
                    float z = ((float)tex.height/(float)tex.width);
                    Vector3 v3 = tm.localScale;
                    if (z > 1)
                    {
                        v3.x = m_fResizeScale;
                        v3.y = m_fResizeScale * z;
                    }
                    else if (z == 1)
                    {
                        v3.x = m_fResizeScale;
                        v3.y = m_fResizeScale;
                    }
                    else
                    {
                        v3.x = m_fResizeScale;
                        v3.y = m_fResizeScale * z;
                    }
                    tm.localScale = v3;

                    // The background is stretched by the same ratio. Head and tail are then placed
                    // 0.49 of the new height above and below the background's centre.
                    m_imgBG.height *= z;
                    m_imgBG.UpdateCamera();
                    v3 = m_tmTail.localPosition;
                    v3.y = m_imgBG.transform.localPosition.y - (m_imgBG.height * 0.49f);
                    m_tmTail.localPosition = v3;

                    v3 = m_tmHead.localPosition;
                    v3.y = m_imgBG.transform.localPosition.y + (m_imgBG.height * 0.49f);
                    m_tmHead.localPosition = v3;
                }
            );
        }


        // The show is scheduled immediately and does not wait for the picture, which is applied
        // whenever its callback fires.
        StartCoroutine(ShowAfter(0.1f));
    }

    public void Show(float delay)
    {
        StartCoroutine(ShowAfter(delay));
    }

    /// <summary>
    /// Immediate variant of ShowAfter: no delay and no pop-up sound, but it fits the background to
    /// the text line count first.
    /// </summary>
    public void ShowForce()
    {
        PopupCameraManager.Push(this, this.GetType().ToString());
        PopupSizeFitable();
        m_aniBlack.Show(true);
        m_panel.BringIn();
    }

    /// <summary>
    /// Same teardown as HideAfter without the one-frame wait. m_delegateHide runs before
    /// DestroyImmediate, so the callback still receives a live object.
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
        // Deferred by a frame, so a Hide called from inside a button callback lets that callback
        // finish before DestroyImmediate removes the object.
        StartCoroutine(HideAfter());
    }

    private IEnumerator ShowAfter(float delay)
    {
        // Because the push happens only after the wait, the popup is not registered with
        // PopupCameraManager during the delay.
        yield return new WaitForSeconds(delay);

        PopupCameraManager.Push(this, this.GetType().ToString());
        m_aniBlack.Show(true);
        m_panel.BringIn();
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

    private IEnumerator HideAfter()
    {
        yield return null;

        PopupCameraManager.Pop(this);
        m_panel.Dismiss();
        m_aniBlack.Show(false);
        m_delegateHide(this);
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Returns null if the prefab is missing from Resources or lacks this component; in the latter
    /// case the stray instance is destroyed first.
    /// </summary>
    public static PopupNoticeCamera Instantiate()
    {
        Object prefab = Resources.Load("UI/PopupPanel/PopupNoticeCamera");
        if (null == prefab)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupNoticeCamera) fail");
            return null;
        }
        GameObject goIns = Instantiate(prefab) as GameObject;
        PopupNoticeCamera popup = goIns.GetComponent<PopupNoticeCamera>();
        if (null == popup)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupNoticeCamera) -> GetComponent<PopupNoticeCamera>() fail");
            Destroy(goIns);
            return null;
        }
        return popup;
    }

    public static PopupNoticeCamera InstantiateSimple(string text)
    {
        // 인스턴스 생성
        PopupNoticeCamera popup = PopupNoticeCamera.Instantiate();

        // 텍스트 input
        popup.m_textContents.LocalizedText = text;

        // UI input
        popup.m_buttonYes.LocalizedText = "#Error_Done";

        // 동작 input
        popup.m_delegateHide = s_delegateHideInstantiateSimple;
        // The yes/no flag is ignored, so either button simply closes the popup.
        popup.m_delegateCommand = delegate(PopupNoticeCamera a, bool b)
        {
            popup.Hide();
        };

        // 예전 버튼 기능 안씀
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, 14);
        
        // 체크박스 기능은 안씀
        UnityUtil.SetLayerRecursively(popup.m_tmHead, 14);

        popup.Show();

        return popup;
    }

    public static void InstantiateErrorResIsNull()
    {
        // 인스턴스 생성
        PopupNoticeCamera popup = PopupNoticeCamera.Instantiate();

        // 텍스트 input
        popup.m_textContents.LocalizedText = "#Error_ResIsNull";

        // UI input
        popup.m_buttonYes.LocalizedText = "#Error_Done";

        // 동작 input
        popup.m_delegateHide = s_delegateHideInstantiateErrorResIsNull;
        popup.m_delegateCommand = delegate(PopupNoticeCamera a, bool b)
        {
            popup.Hide();
        };

        // 예전 버튼 기능 안씀
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, 14);

        // 체크박스 기능은 안씀
        UnityUtil.SetLayerRecursively(popup.m_tmHead, 14);

        popup.Show();
    }

    public static void InstantiateErrorResDbFail()
    {
        // 인스턴스 생성
        PopupNoticeCamera popup = PopupNoticeCamera.Instantiate();

        // 텍스트 input
        popup.m_textContents.LocalizedText = "#Error_ResFail";

        // UI input
        popup.m_buttonYes.LocalizedText = "#Error_Done";

        // 동작 input
        popup.m_delegateHide = s_delegateHideInstantiateErrorResDbFail;
        popup.m_delegateCommand = delegate(PopupNoticeCamera a, bool b)
        {
            popup.Hide();
        };

        // 예전 버튼 기능 안씀
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, 14);

        // 체크박스 기능은 안씀
        UnityUtil.SetLayerRecursively(popup.m_tmHead, 14);

        popup.Show();
    }

    public static void InstantiateSendItemByMail(string item_id)
    {
        if (D.L) Debug.LogWarning("item_id : " + item_id);

        string msg_mail = string.Empty;
        if (Localization.IsExists(item_id))
        {
            string item = Localization.Get(item_id, new object[0]);
            // A known item key is localized to a name and inserted into the new-mail message. An
            // unknown key falls back to the generic no-item message.
            msg_mail = Localization.Get("#Error_NewMail", item);
        }
        else
        {
            msg_mail = Localization.Get("#Error_NewMail_None");
        }

        msg_mail = msg_mail.Trim();

        // 인스턴스 생성
        PopupNoticeCamera popup = PopupNoticeCamera.Instantiate();

        // 텍스트 input
        popup.m_textContents.LocalizedText = msg_mail;

        // UI input
        popup.m_buttonYes.LocalizedText = "#Error_Done";

        // 동작 input
        popup.m_delegateHide = s_delegateHideInstantiateSendItemByMail;
        popup.m_delegateCommand = delegate(PopupNoticeCamera a, bool b)
        {
            popup.Hide();
        };

        // 예전 버튼 기능 안씀
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, 14);

        // 체크박스 기능은 안씀
        UnityUtil.SetLayerRecursively(popup.m_tmHead, 14);

        popup.Show();
    }

    public static void InstantiateSendItemByMailKeyword(string msg)
    {
        if (D.L) Debug.LogWarning("msg : " + msg);

        // Here the argument itself is the message key. It is kept if it exists and replaced by the
        // fallback key otherwise, then trimmed before display.
        if (!Localization.IsExists(msg))
        {
            msg = Localization.Get("#Error_NewMail_None");
        }
        msg = msg.Trim();

        // 인스턴스 생성
        PopupNoticeCamera popup = PopupNoticeCamera.Instantiate();

        // 텍스트 input
        popup.m_textContents.LocalizedText = msg;

        // UI input
        popup.m_buttonYes.LocalizedText = "#Error_Done";

        // 동작 input
        popup.m_delegateHide = s_delegateHideInstantiateSendItemByMailKeyword;
        popup.m_delegateCommand = delegate(PopupNoticeCamera a, bool b)
        {
            popup.Hide();
        };

        // 예전 버튼 기능 안씀
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, 14);

        // 체크박스 기능은 안씀
        UnityUtil.SetLayerRecursively(popup.m_tmHead, 14);

        popup.Show();
    }

    /// <summary>
    /// 에러메세지 팝업 보여주기.
    /// </summary>
    public static bool InstantiateErrorMsg(BProtocolBase res)
    {
        if (res.IsReturnFail == false)
        {
            return false;
        }

        string strErrorMsgBody = string.Empty;
        // A positive code maps straight to a key: 105 gives "#ErrorMsg_105". Zero or negative
        // codes are prefixed with the type's full name, so a type ResA with code -3 gives
        // "#ErrorMsg_ResA-3".
        if (res.ReturnCode() > 0)
        {
            string retCode = res.ReturnCode().ToString();
            strErrorMsgBody = "#ErrorMsg_" + retCode;
        }
        else
        {
            string strProtocol = res.GetType().ToString();
            string retCode = res.ReturnCode().ToString();
            strErrorMsgBody = "#ErrorMsg_" + strProtocol + retCode;
        }

        if (Localization.IsExists(strErrorMsgBody) == false)
        {
            if (D.L) Debug.LogError("PopupNoticeCamera.InstantiateErrorMsg: key is not exists, key=" + strErrorMsgBody);
            // Any code without its own localization entry falls back to the generic message.
            strErrorMsgBody = "#ErrorMsg";
        }
        PopupNoticeCamera.InstantiateSimple(strErrorMsgBody);
        return true;
    }

    public void PopupSizeFitable()
    {
        // background 사이즈 조절
        int cntLine = m_textContents.GetDisplayLineCount();
        // Ten units per displayed line plus 40 of padding: 3 lines give 70. The tail then sits at
        // the background centre minus 25, and the head at the centre plus 35.
        m_imgBG.height = 10 * cntLine + 40;
        m_imgBG.SetCustomMeshResize3x3();

        // tail 위치 조절
        Vector3 v3 = m_tmTail.localPosition;
        v3.y = m_imgBG.transform.localPosition.y - (m_imgBG.height * 0.5f) + 10f;
        m_tmTail.localPosition = v3;

        // head 위치 조절
        v3 = m_tmHead.localPosition;
        v3.y = m_imgBG.transform.localPosition.y + (m_imgBG.height * 0.5f);
        m_tmHead.localPosition = v3;
    }

    public void SetBlockDeviceInput(bool inputBlock)
    {
        // Read only by OnEscape; buttons still work while blocked.
        m_bBlockDeviceInput = inputBlock;

    }
}
