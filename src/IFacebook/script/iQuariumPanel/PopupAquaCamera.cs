/*
 * Drives a modal aquarium popup with its own camera, in one of three layouts: selling a fish,
 * buying an aquarium or buying a slot. A caller gets an instance from the static Instantiate,
 * assigns the delegates, m_iAquaImgNum and data through Init, then calls Show. Show registers with
 * PopupCameraManager, switches panels and fades in a dark overlay. Button handlers report the
 * choice through DelegateCommand2 when set, otherwise DelegateCommand. Hide removes the preview,
 * pops the camera, and dismisses the active panel before destroying the whole object.
 */
using UnityEngine;
using System.Collections;

public class PopupAquaCamera : MonoBehaviour, IPopupCamera
{
	public delegate		void							DelegateHide ( PopupAquaCamera popup );
	public delegate		void							DelegateCommand ( PopupAquaCamera popup, bool yes );
	public delegate		void							DelegateCommand2 ( PopupAquaCamera popup, bool gold, bool cash );

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened popup, or
	/// null once it is destroyed.
	/// </summary>
	public static		PopupAquaCamera					Instance;
	public				DelegateHide					m_delegateHide;
	public				DelegateCommand					m_delegateCommand;
	public				DelegateCommand2				m_delegateCommand2;
	public				Camera							m_cameraPopup;
	public				SpriteRoot						m_imgBlack;
	public				SpriteRoot[]					m_arrBg3x3;
	public				UIButton[]						m_arrBtn;

	public				UIPanel							m_FishPanel;
	public				SpriteText						m_textFishTitle;
	public				SpriteText						m_textSellFishDesc;
	public				SpriteText						m_textFishGold;

	public				UIPanel							m_AquaPanel;
	public				Transform						m_tmIconGold1;
	public				Transform						m_tmIconGold2;
	public				Transform						m_tmIconCash;
	public				Transform						m_tmAquaImgPos;
	public				SpriteText						m_textAquaName1;
	public				SpriteText						m_textAquaName2;
	public				SpriteText						m_textBuyAquaDesc;
	public				SpriteText						m_textAquaCash;
	public				SpriteText						m_textAquaGold;
	public				SpriteText						m_textBuySlotDesc1;
	public				SpriteText						m_textBuySlotDesc2;
	public				SpriteText						m_textPopupTitle;
	public				GameObject						m_goBuyAquaParent;
	public				GameObject						m_goBuySlotParent;
	public				GameObject						m_objAquaImg;

	public				PopupAquaUIType					m_eUIType;
	public				int								m_iAquaImgNum;

	private				AquariumData					m_data;
	[HideInInspector]		public bool					m_bDefaultSound = false;

	/// <summary>
	/// Placeholder with an empty callback; Init replaces it with a 0.1 s animation wired to
	/// DelegateAniBlack.
	/// </summary>
	private				TimeAnimation					m_aniBlack = new TimeAnimation(1.0f, delegate(float v, TimeAnimation.Ani ani) { });

	void	DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// Alpha scales the animation value by half, so the overlay is at most 0.5 opaque (v = 1
		// gives 0.5, v = 0.4 gives 0.2).
		m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);
		if (ani == TimeAnimation.Ani.BeginShow)
		{
			// The overlay is resized slightly beyond full size each time it begins to show, so it
			// covers the screen edges.
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	public		Camera		GetCamera ()
	{
		return m_cameraPopup;
	}

	public		void		OnEscape ()
	{
		Hide();
	}
	
	void	Awake ()
	{
		Instance = this;

		UnityUtil.CheckRenderCamera(this, m_cameraPopup);
	}

	void	OnDestroy()
	{
		Instance = null;
	}

	void	InitLocalization()
	{
		Localization.SetSpriteText(m_textSellFishDesc, "#SellAquaFishDESC", "Fish name");
	}

	public		void	Init (AquariumData data)
	{
		// SetButtonUI reads the gold and cash prices from this data, so Init must run before Show
		// for the buy layouts.
		m_data = data;
		UnityUtil.SetButtonScript(this);

		InitLocalization();
		
		for (int i = 0; i < m_arrBg3x3.Length; ++i)
		{
			if (m_arrBg3x3[i] != null)
			{
				UnityUtil.SetResize3x3(m_arrBg3x3[i]);
			}
		}
		for (int i = 0; i < m_arrBtn.Length; ++i)
		{
			UnityUtil.SetResize3x3((SpriteRoot)m_arrBtn[i]);
			m_arrBtn[i].Transitions = UnityUtil.DefaultButtonAnimation();
		}
		
		// Rebinds the overlay animation so each change drives DelegateAniBlack, then calls
		// HideJust on it before the first Show.
		m_aniBlack = new TimeAnimation(0.1f, new TimeAnimation.DelegateAni(DelegateAniBlack));
		m_aniBlack.HideJust();
	}

	void	Update ()
	{
		m_aniBlack.Update();
	}

	void	OnYesGold()
	{
		// DelegateCommand2 takes priority; the plain command is only a fallback and receives just
		// "yes".
		if (m_delegateCommand2 != null)
		{
			m_delegateCommand2(this, true, false);
		}
		else if (m_delegateCommand != null)
		{
			m_delegateCommand(this, true);
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_bDefaultSound = true;
	}

	void	OnYesCash()
	{
		if (m_delegateCommand2 != null)
		{
			m_delegateCommand2(this, false, true);
		}
		else if (m_delegateCommand != null)
		{
			m_delegateCommand(this, true);
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_bDefaultSound = true;
	}

	void	OnYes()
	{
		// Unlike the other handlers, this calls m_delegateCommand without a null check, so it must
		// be assigned.
		m_delegateCommand(this, true);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_bDefaultSound = true;
	}

	void	OnNo()
	{
		// Both delegates are notified if both are set, each with every flag false.
		if (m_delegateCommand != null)
		{
			m_delegateCommand(this, false);
		}
		if (m_delegateCommand2 != null)
		{
			m_delegateCommand2(this, false, false);
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		m_bDefaultSound = true;
	}
	private void LoadAquaImage(int i)
	{
		// The number is zero-padded to three digits, so 7 yields "feb_aqsm_007_01" and 123 yields
		// "feb_aqsm_123_01".
		string AquaName = string.Format("feb_aqsm_{0:000}_01", i);
		Object prefab = Resources.Load("UI/iQuariumPanel/" + AquaName);

		if (D.L)
		{
			Debug.Log("Load image name : " + AquaName);
		}
		if (prefab == null && D.L)
		{
			Debug.Log("o == null. img name : " + AquaName);
		}

		m_objAquaImg = Instantiate(prefab) as GameObject;

		Transform tmAquaImg = m_objAquaImg.transform;
		tmAquaImg.parent = m_tmAquaImgPos;
		// The instance is parented under m_tmAquaImgPos, scaled up by 70 and pushed slightly
		// forward in z so it draws in front of the panel.
		tmAquaImg.localScale = new Vector3(70, 70, 70);
		tmAquaImg.localPosition = new Vector3(0, 0, -0.1f);
		UnityUtil.SetLayerRecursively(tmAquaImg, 13);
	}
	private void ChangeUI(PopupAquaUIType eUIType)
	{
		Vector3 pos = m_arrBtn[3].gameObject.transform.localPosition;
		switch (eUIType)
		{
			// Sell-fish keeps the fish panel active and hides the aquarium panel; the buy layouts
			// do the opposite, and _Show later picks its coroutine by which panel stays active.
			case PopupAquaUIType.SellFish:
				m_AquaPanel.gameObject.SetActive(false);
				break;
			case PopupAquaUIType.BuyAqua:
				LoadAquaImage(m_iAquaImgNum);
				SetButtonUI();
				m_goBuySlotParent.SetActive(false);
				m_FishPanel.gameObject.SetActive(false);
				break;
			case PopupAquaUIType.BuySlot:
				LoadAquaImage(m_iAquaImgNum);
				SetButtonUI();
				m_goBuyAquaParent.SetActive(false);
				m_FishPanel.gameObject.SetActive(false);
				break;
		}
	}
	private void SetButtonUI()
	{
		int GoldLine = 2;
		int CashLine = 3;

		// Indices 2 and 3 are the gold and cash buttons. When only one stays visible, it is moved
		// to x = 0 with the gold button's y and z.
		Vector3 PosRef = m_arrBtn[GoldLine].gameObject.transform.localPosition;

		// Gold, Cash 둘다 있을 때
		if (m_data.m_iGoldPrice > 0 && m_data.m_iCashPrice > 0)
		{
			m_arrBtn[CashLine].gameObject.SetActive(true);
			m_arrBtn[GoldLine].gameObject.SetActive(true);

		}
		// Gold가 0, Cash가 있을 때
		else if (m_data.m_iGoldPrice == 0 && m_data.m_iCashPrice > 0)
		{
			m_arrBtn[CashLine].gameObject.SetActive(false);
			m_arrBtn[GoldLine].gameObject.SetActive(true);
			m_arrBtn[GoldLine].gameObject.transform.localPosition = new Vector3(0, PosRef.y, PosRef.z);
		}
		// Gold가 있고, Cash가 0 일때
		else if (m_data.m_iGoldPrice > 0 && m_data.m_iCashPrice == 0)
		{
			m_arrBtn[GoldLine].gameObject.SetActive(false);
			m_arrBtn[CashLine].gameObject.transform.localPosition = new Vector3(0, PosRef.y, PosRef.z);
		}
	}
	public		void	Show (PopupAquaUIType eUIType)
	{
		// Stored before _Show because ChangeUI and the Hide logging read this field, not the
		// argument.
		m_eUIType = eUIType;															// 아쿠라 상점에서 누른 버튼의 타입
										
		_Show(eUIType);
	}

	public		void	Hide ()
	{
		_Hide();
	}

	private void _Show(PopupAquaUIType eUIType)
	{
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);

		PopupCameraManager.Push(this, GetType().ToString());

		ChangeUI(m_eUIType);																// 누른 버튼에 따라 팝업 바꿔줌.

		if (m_FishPanel.gameObject.activeSelf)
		{
			StartCoroutine(ShowFishPanelAfter());
		}
		else
		{
			StartCoroutine(ShowAquaPanelAfter());
		}	
	}	

	void	_Hide ()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if (m_delegateHide == null && D.L)
		{
			Debug.LogError("link is null");
		}
		if (m_delegateCommand == null && m_delegateCommand2 == null && D.L)
		{
			Debug.LogError("link is null");
		}
		
		// The preview image is destroyed immediately, before the panel's dismiss animation starts.
		DestroyImmediate(m_objAquaImg);

		PopupCameraManager.Pop(this);

		if (D.L)
		{
			Debug.Log(m_eUIType);
		}

		if (m_FishPanel.gameObject.activeSelf)
		{
			StartCoroutine(HideFishPanelAfter());
		}
		else
		{
			StartCoroutine(HideAquaPanelAfter());
		}
	}

	IEnumerator		ShowAquaPanelAfter ()
	{
		// Panels animate one frame later; then the overlay starts fading in, and the panel slides
		// in 0.1 s after that.
		yield return null;	// wait nextframe for destroy immediate of prev node

		m_aniBlack.Show(true);
		yield return new WaitForSeconds(0.1f);
		m_AquaPanel.BringIn();
	}

	IEnumerator		ShowFishPanelAfter()
	{
		yield return null;	// wait nextframe for destroy immediate of prev node

		m_aniBlack.Show(true);
		yield return new WaitForSeconds(0.1f);
		m_FishPanel.BringIn();
	}

	IEnumerator		HideAquaPanelAfter ()
	{
		yield return null;	// wait nextframe for destroy immediate of prev node

		m_AquaPanel.Dismiss();

		yield return new WaitForSeconds(0.2f);
		// The overlay fades out 0.2 s after the panel starts dismissing. The hide delegate is
		// invoked directly, so a caller must set it, and the object is destroyed 0.5 s later.
		m_aniBlack.Show(false);

		m_delegateHide(this);
		Destroy(this.gameObject, 0.5f);


	}

	IEnumerator		HideFishPanelAfter()
	{
		yield return null;	// wait nextframe for destroy immediate of prev node

		m_FishPanel.Dismiss();

		yield return new WaitForSeconds(0.2f);
		m_aniBlack.Show(false);

		m_delegateHide(this);
		Destroy(this.gameObject, 0.5f);
	}

	public		static	PopupAquaCamera		Instantiate ()
	{
		// Returns null when the prefab is missing. If the clone lacks this component, the clone is
		// destroyed and null is returned.
		Object o = Resources.Load("UI/PopupPanel/PopupAquaCamera");
		if (null == o)
		{
			if (D.L)
			{
				Debug.LogError("Resources.Load(PopupAquaCamera) fail");
			}
			return null;
		}

		GameObject g = (GameObject)Instantiate(o);
		PopupAquaCamera popup = g.GetComponent<PopupAquaCamera>();
		if (null == popup)
		{
			if (D.L)
			{
				Debug.LogError("Resources.Load(PopupAquaCamera) -> GetComponent<PopupAquaCamera>() fail");
			}
			Destroy(g);
			return null;
		}

		return popup;
	}
}
