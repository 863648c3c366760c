/*
 * Purchase confirmation popup with a dimming backdrop. The static Instantiate creates it, Init
 * sets its gold or cash price button, and Show and Hide run it. Show and Hide each wait one frame
 * in a coroutine before pushing onto or popping from PopupCameraManager. Hide also invokes
 * m_delegateClose and destroys the object. The yes button hands the popup to m_delegateYes, while
 * escape and the hide button close it. m_aniBlack is advanced every frame in Update and fades the
 * backdrop up to half alpha.
 */
using UnityEngine;
using System.Collections;

public class PopupBuyCamera : MonoBehaviour, IPopupCamera
{
    public UIPanel m_panel;
    public SpriteRoot m_imgBlack;
    public SpriteText m_textTitle;
    public SpriteText m_textDesc;
    public SpriteText m_textBtnName;
    public GameObject m_objIconGold;
    public GameObject m_objIconCash;

    /// <summary>
    /// Both delegates default to no-op lambdas, so they can be invoked without null checks when the
    /// caller assigns nothing.
    /// </summary>
    public DelegateClose m_delegateClose = (PopupBuyCamera.DelegateClose)(() => { return; });
    public DelegateYes m_delegateYes = (PopupBuyCamera.DelegateYes)((p) => { return; });

    TimeAnimation m_aniBlack = TimeAnimation.Empty;

    /// <summary>
    /// Gold and cash amounts are stored in BCryptInt wrappers and read and written through these
    /// int properties.
    /// </summary>
    private BCryptInt __iGold = new BCryptInt(true);
    public int m_iGold { get { return __iGold.val; } set { __iGold.val = value; } }

    private BCryptInt __iCash = new BCryptInt(true);
    public int m_iCash { get { return __iCash.val; } set { __iCash.val = value; } }

    /// <summary>
    /// v scales the backdrop alpha from 0 to 0.5. On Begin the backdrop is activated and sized with
    /// factor 1.1 through SetFullSizeMore, and on EndHide it is deactivated.
    /// </summary>
    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1.0f, 1.0f, 1.0f, v * 0.5f);

        if (ani == TimeAnimation.Ani.Begin)
        {
            m_imgBlack.gameObject.SetActive(true);
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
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
        Hide();
    }

    private void Awake()
    {
        // A 0.2 second animation is created, then hidden at once so the backdrop starts invisible
        // before the first Show.
        m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));
        m_aniBlack.HideJust();
    }

    private void Start()
    {
        UnityUtil.CheckRenderCamera(this, camera);
        UnityUtil.SetButtonScript(this);
    }

    private void Update()
    {
        m_aniBlack.Update();
    }

    /// <summary>
    /// Gold wins whenever iGold &gt; 0; otherwise cash is shown, even when iCash is 0. Init(100,
    /// 300) shows the gold icon, a yellow label and 100, while Init(0, 300) shows the cash icon, a
    /// green label and 300. Both values are formatted by GetRealCurrency.
    /// </summary>
    public void Init(int iGold, int iCash)
    {
        bool bGold = iGold > 0 ? true : false;
        int finalValue = bGold ? iGold : iCash;
        
        if (bGold)
        {
            m_objIconGold.SetActive(true);
            m_objIconCash.SetActive(false);
            
            m_textBtnName.Color = new Color(1.0f, 0.93f, 0.49f);
        }
        else
        {
            m_objIconGold.SetActive(false);
            m_objIconCash.SetActive(true);
            
            m_textBtnName.Color = new Color(0.69f, 1.0f, 0.80f);
        }

        m_textBtnName.Text = Localization.GetRealCurrency(finalValue);
    }

    public void Show()
    {
        StartCoroutine(ShowAfter());
    }

    /// <summary>
    /// Pushes onto the popup stack one frame after Show, then fades in the backdrop, brings in the
    /// panel and plays the popup sound.
    /// </summary>
    IEnumerator ShowAfter()
    {
        yield return null;

        PopupCameraManager.Push(this, GetType().ToString());

        m_aniBlack.Show(true);
        m_panel.BringIn();

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

    public void Hide()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        StartCoroutine(HideAfter());
    }

    /// <summary>
    /// The close delegate runs before the pop and the destroy. After DestroyImmediate the object is
    /// gone, so no step may follow it.
    /// </summary>
    IEnumerator HideAfter()
    {
        yield return null;

        m_delegateClose();

        PopupCameraManager.Pop(this);
        
        m_panel.Dismiss();
        m_aniBlack.Show(false);

        DestroyImmediate(gameObject);
    }

    private void OnYes()
    {
        if (D.L) Debug.Log("OnYes");

        // Reports the yes press only; the popup stays open unless the delegate hides it.
        m_delegateYes(this);
    }

    private void OnHide()
    {
        if (D.L) Debug.Log("OnHide");

        Hide();
    }

    /// <summary>
    /// Returns null if the prefab is missing, or if it has no PopupBuyCamera component, in which
    /// case the new instance is destroyed first.
    /// </summary>
    public static PopupBuyCamera Instantiate()
    {
        Object obj = Resources.Load("UI/PopupPanel/PopupBuyCamera");

        if (null == obj)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupBuyCamera) fail");
            return null;
        }

        GameObject gameObject = Instantiate(obj) as GameObject;
        PopupBuyCamera p = gameObject.GetComponent<PopupBuyCamera>();

        if (null == p)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupBuyCamera) -> GetComponent<PopupBuyCamera>() fail");

            Destroy(gameObject);

            return null;
        }

        return p;
    }

    public delegate void DelegateClose();
    public delegate void DelegateYes(PopupBuyCamera p);
}
