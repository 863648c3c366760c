/*
 * Shows a sale-price popup with gold and cash amounts over a fading black backdrop, and passes the
 * confirm press to m_delegateYes. Instantiate loads the prefab and returns the component, or null.
 * The caller then fills it with Init and the delegates and calls Show. Show and Hide each wait one
 * frame in a coroutine, then push onto or pop from PopupCameraManager, run the panel transition
 * and drive the backdrop animation, which Update advances each frame. Hide also runs
 * m_delegateHide and destroys the object one second later.
 */
using UnityEngine;
using System.Collections;

public class PopupSellCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateHide();
	/// <summary>
	/// Both defaults only log, so invoking either delegate never hits a null reference when the
	/// caller assigns nothing.
	/// </summary>
	public DelegateHide m_delegateHide = () =>
    {
        if (D.L) Debug.Log("Default hide delegate");
    };
    public delegate void DelegateYes(PopupSellCamera popup);
	public DelegateYes m_delegateYes = (PopupSellCamera popup) =>
    {
        if (D.L) Debug.LogError("Not exist error! DelegateYes()");
    };

	//--------------------
	// UNITY
	//--------------------
	public Camera m_camera;
    public SpriteRoot m_imgBlack;
    public UIPanel m_panel;

	public SpriteText m_textPopupTitle;
    public SpriteText m_textDesc;
    public SpriteText m_textSellTitle;

    public SpriteText m_textBtnName;

	public SpriteText m_textGold;
	public SpriteText m_textCash;
	public GameObject m_objGold;
	public GameObject m_objCash;

    private TimeAnimation m_aniBlack = TimeAnimation.Empty;
    /// <summary>
    /// Callback for the backdrop animation: progress v maps to alpha from 0 to 0.5, so v of 1 gives
    /// 0.5. The backdrop is sized a little past full screen and enabled when a show begins, and
    /// disabled once a hide ends.
    /// </summary>
    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

        if (ani == TimeAnimation.Ani.BeginShow) {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (ani == TimeAnimation.Ani.EndHide) {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

	//--------------------
	// PUBLIC
	//--------------------
	public Camera GetCamera()
    {
		return m_camera;
	}

	public void OnEscape()
    {
        if (D.L) Debug.Log("OnEscape");

		Hide();
	}

	// Use this for initialization
	void Start()
    {
        UnityUtil.SetButtonScript(this);

        m_textSellTitle.LocalizedText = "#SalePrice";

        m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
        // HideJust puts the backdrop in its hidden state before any Show.
        m_aniBlack.HideJust();
    }

	public void Init(int gold, int cash)
	{
		// 골드 캐쉬 표시
		m_objGold.SetActive(gold > 0 ? true : false);
		m_objCash.SetActive(cash > 0 ? true : false);
		
		
		m_textGold.LocalizedText = Localization.GetRealCurrency(gold);
		m_textCash.LocalizedText = Localization.GetRealCurrency(cash);
	}

	// Update is called once per frame
	void Update()
    {
        m_aniBlack.Update();
	}

	//--------------------
	// EVENT
	//--------------------
	void OnYes()
    {
        if (D.L) Debug.Log("OnYes");

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		// Confirming does not close the popup; the delegate receives this popup and decides
		// whether to call Hide.
		m_delegateYes(this);
	}

	void OnHide()
    {
        if (D.L) Debug.Log("OnHide");

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		Hide();
	}
	
    //------------------------------------------------------------------
    // PUBLIC
    //------------------------------------------------------------------
    public void Show()
    {
        StartCoroutine(ShowAfter());
    }

    //------------------------------------------------------------------
    // PUBLIC
    //------------------------------------------------------------------
    public void Hide()
    {
        StartCoroutine(HideAfter());
    }

    //------------------------------------------------------------------
    // PRIVATE
    //------------------------------------------------------------------
    IEnumerator ShowAfter()
    {
        // Waits one frame before registering with the manager and starting the transition.
        yield return null;

        PopupCameraManager.Push(this, this.GetType().ToString());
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

        m_delegateHide();
        // The one-second delay leaves the Dismiss transition and backdrop fade time to play before
        // the object is removed.
        Destroy(gameObject, 1f);
    }
    
    //------------------------------------------------------------------
    // STATIC
    //------------------------------------------------------------------
    public static PopupSellCamera Instantiate()
    {
        Object prefab = Resources.Load("UI/PopupPanel/PopupSellCamera");
        if (null == prefab) {
            if (D.L) Debug.LogError("Resources.Load(PopupSellCamera) fail");
            return null;
        }

        GameObject obj = Instantiate(prefab) as GameObject;
        PopupSellCamera ui = obj.GetComponent<PopupSellCamera>();
        // A prefab without this component is destroyed and null is returned, so callers must check
        // the result.
        if (null == ui) {
            if (D.L) Debug.LogError("Resources.Load(PopupSellCamera) -> GetComponent<PopupSellCamera>() fail");
            Destroy(obj);
            return null;
        }

        return ui;
    }
}
