/*
 * Runs a popup where the player toggles paid items before fishing and sees the total gold cost.
 * Instantiate loads the prefab and runs Init, which also clears the static Use flags, and Show
 * fades in a backdrop and brings in the panel. Each item toggle recomputes the cost. Confirming
 * with enough gold copies the choices into the static flags, deducts gold and hides the popup,
 * which calls m_delegateHide and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class PopupInstantShopCamera : MonoBehaviour, IPopupCamera
{
	public DelegateHide m_delegateHide;
	public Camera m_cameraPopup;

    public UIPanel m_panel;
    public UIButton m_buttonHide;	
	public UIButton m_buttonItem1;
	public UIButton m_buttonItem2;
	public UIButton m_buttonItem3;
	public UIButton m_buttonItem4;

    public SpriteRoot m_imgBG;
	public SpriteRoot m_imgBlack;

	public SpriteText m_textCost;
	public SpriteText m_textTitle;

	/// <summary>
	/// Selected item buttons are tinted with on, unselected ones with off.
	/// </summary>
	Color on = new Color(1.00f, 0.00f, 1.00f, 1.0f);
	Color off = new Color(1.00f, 1.00f, 1.00f, 1.0f);

	int m_iCost;
	public int Cost
	{
		get { return m_iCost; }
	}

	bool m_bItem1;
	bool m_bItem2;
	bool m_bItem3;
	bool m_bItem4;

	// from global variable.
	public static bool UseBigFish = false;
	public static bool UseRareFish = false;
	public static bool UseStunGauge = false;

	public bool Item1
	{
		get { return m_bItem1; }
	}
	public bool Item2
	{
		get { return m_bItem2; }
	}
	public bool Item3
	{
		get { return m_bItem3; }
	}
	public bool Item4
	{
		get { return m_bItem4; }
	}

    public delegate void DelegateHide(PopupInstantShopCamera popup);

	TimeAnimation	m_aniBlack;
	
	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		this.m_imgBlack.Color = new Color(1.00f, 1.00f, 1.00f, v * 0.50f);

		if (TimeAnimation.Ani.StartShow == ani)
		{
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
	        this.m_imgBlack.gameObject.active = true;
		}
		else if (TimeAnimation.Ani.EndHide == ani)
			this.m_imgBlack.gameObject.active = false;
	}

	#region Popup Camera
	public Camera GetCamera()
	{
		return this.m_cameraPopup;
	}

	/// <summary>
	/// The back key only logs here, so it never closes this popup.
	/// </summary>
	public void OnEscape()
	{
		// Do NOT set Position function.
        if (D.L) Debug.LogError("OnEscape");
	}
	#endregion

    // Use this for initialization
    void Init()
    {
        UnityUtil.SetResize3x3(m_imgBG);
        // Set size.
        UnityUtil.SetButtonScript(this);

        // The backdrop fades over 0.5 s, and HideJust leaves it hidden until Show.
        this.m_aniBlack = new TimeAnimation(0.5f, this.DelegateAniBlack);
        this.m_aniBlack.HideJust();

        // NOTE : Langauge.
        m_textTitle.LocalizedText = "#InstantShop_Title";
        m_buttonItem1.LocalizedText = "#InstantShop_Item1";
        m_buttonItem2.LocalizedText = "#InstantShop_Item2";
        m_buttonItem4.LocalizedText = "#InstantShop_Item4";
            
        // For reset.
        UseBigFish = false;
        UseRareFish = false;
	 	UseStunGauge = false;

        // NOTE : Cost.
        RefreshCost();
    }

		// Update is called once per frame
		void Update ()
		{
			this.m_aniBlack.Update();
		}

        /// <summary>
        /// Recolours the item buttons and rebuilds the cost from the four flags at 100 gold each;
        /// for example, items 1 and 4 selected give 200.
        /// </summary>
        void RefreshCost()
        {
            m_buttonItem1.Color = m_bItem1 ? on : off;
            m_buttonItem2.Color = m_bItem2 ? on : off;
            m_buttonItem4.Color = m_bItem4 ? on : off;

            m_iCost = 0;
            m_iCost += m_bItem1 ? 100 : 0;                     // base cost.
            m_iCost += m_bItem2 ? 100 : 0;                  // base cost.
            m_iCost += m_bItem3 ? 100 : 0;                      // base cost.
            m_iCost += m_bItem4 ? 100 : 0;                  // base cost.

            m_textCost.Text = m_iCost.ToString();
            // Red marks a non-zero cost the player cannot cover; a cost of 0 always shows white.
            if (m_iCost > 0 && UserInfo.Data.m_iGold < m_iCost)
                m_textCost.Color = Color.red;
            else
                m_textCost.Color = Color.white;
        }

        /// <summary>
        /// When gold is short the popup stays open and either the gold shop or a simple message
        /// opens. Otherwise the popup hides, the choices are stored and the cost is subtracted;
        /// with nothing selected, 0 is subtracted.
        /// </summary>
        private void OnClose()
        {
            if (m_iCost > 0 && UserInfo.Data.m_iGold < m_iCost)
            {
                SoundManager.Instance.PlayUISound(UI_SOUND.ButtonNotYet);

                if(PopupCashV2Camera.EnableGoldShop)
                {
                    PopupCashV2Camera popup = PopupCashV2Camera.InstantiateGoldShop();
                    popup.m_delegateClose = delegate()
                    {
                    };
                    popup.Show();
                }
                else
                {
                    // "Not enough Gold."
                    PopupCamera.InstantiateSimple("#BuyWaitFail_NotEnoughGold");
                }
            }
            else
            {
                SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
                Hide();
                UseBigFish = m_bItem1;
                UseRareFish = m_bItem2;
                UseStunGauge = m_bItem4;
                UserInfo.Data.m_iGold -= m_iCost;
            }
		}

		/// <summary>
		/// Each item handler flips its flag and refreshes the cost, so tapping twice returns to the
		/// prior total.
		/// </summary>
		private void OnItem1()
		{
			if (D.L)  Debug.Log("OnItem1");
			m_bItem1 = !m_bItem1;
			RefreshCost();
		}

		private void OnItem2()
		{
			if (D.L)  Debug.Log("OnItem2");
			m_bItem2 = !m_bItem2;
			RefreshCost();
		}

		private void OnItem3()
		{
			if (D.L)  Debug.Log("OnItem3");
			m_bItem3 = !m_bItem3;
			RefreshCost();
		}

        private void OnItem4()
        {
            if (D.L) Debug.Log("OnItem4");
            m_bItem4 = !m_bItem4;
            RefreshCost();
        }

		public void Show()
		{
			this._Show(true);
		}
		public void Hide()
		{
			this._Show(false);
		}
		/// <summary>
		/// Show pushes this popup camera and Hide pops it, each before its animation coroutine
		/// starts.
		/// </summary>
		private void _Show(bool show)
		{
			if (null == m_delegateHide && D.L)  Debug.LogError("link is null");

			if (show)
			{
                PopupCameraManager.Push(this, this.GetType().ToString());

                StartCoroutine(this.ShowAfter());
            }
            else
            {
                PopupCameraManager.Pop(this);

                StartCoroutine(this.HideAfter());
            }
        }
    /// <summary>
    /// Input stays locked for 0.5 s, then the backdrop fades in over 0.5 s before the panel slides
    /// in; these waits run on scaled time.
    /// </summary>
    IEnumerator ShowAfter()
        {
            UIManager.instance.LockInput();

				yield return new WaitForSeconds(0.5f);
				this.m_aniBlack.Show(true);

				yield return new WaitForSeconds(0.5f);
				this.m_panel.BringIn();

				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);

            UIManager.instance.UnlockInput();
    }
    // NOTE : 나갈때만 Delay 주는게 이쁘다.
    IEnumerator HideAfter()
        {
				yield return null;
				this.m_panel.Dismiss();

				yield return new WaitForSeconds(0.5f);
				this.m_aniBlack.Show(false);

                // m_delegateHide must be set before Hide, because it is called here without a null
                // check.
                this.m_delegateHide(this);

                // The 1 s destroy delay lets the 0.5 s backdrop fade finish first.
                Destroy(this.gameObject, 1.0f);
        }
   
    /// <summary>
    /// Loads the prefab from Resources, returning null if it or its component is missing; in the
    /// second case the spawned object is destroyed first.
    /// </summary>
    public static PopupInstantShopCamera Instantiate()
    {
            Object o = Resources.Load("UI/PopupPanel/PopupInstantShopCamera");
            if (null == o)
            {
                if (D.L) Debug.LogError("Resources.Load(PopupInstantShopCamera) fail");
                return null;
            }

            GameObject go = Instantiate(o) as GameObject;
            PopupInstantShopCamera p = go.GetComponent<PopupInstantShopCamera>();
            if (null == p)
            {
                if (D.L) Debug.LogError("Resources.Load(PopupInstantShopCamera) -> GetComponent<PopupInstantShopCamera>() fail");
                Destroy(go);
                return null;
            }

        // Init has to run before Show, because it creates m_aniBlack, which Update and both
        // coroutines use.
        p.Init();

        return p;
        }
		//end : public static PopupInstantShopCamera Instantiate()
}
