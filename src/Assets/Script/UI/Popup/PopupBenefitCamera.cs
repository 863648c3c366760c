/*
 * Shows a benefit popup with a fixed reward icon, localized texts and two choice buttons, using a
 * different layout on Samsung builds. Instantiate loads the prefab, Init fills in the content, and
 * Show pushes the popup onto PopupCameraManager a frame later and fades in the backdrop. The left
 * and right buttons only report the choice through m_delegateCommand. The close button hides the
 * popup, which pops it, calls m_delegateClose, fades it out and destroys it.
 */
using UnityEngine;
using System.Collections;

public class PopupBenefitCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateClose();
	/// <summary>
	/// Exactly one flag is true: the left button passes (true, false) and the right button passes
	/// (false, true).
	/// </summary>
	public delegate void DelegateCommand(bool bBtnLeft, bool bBtnRight);

	public UIPanel				m_panel;
	public SpriteRoot			m_imgBlack;						//배경.
	public Transform			m_tmRewardItemBG;				//보상 NPC Icon
	public GameObject			m_objBenefit1;					//보상 NPC Icon
	public GameObject			m_objBenefit2;					//보상 NPC Icon
	public SpriteText			m_textTitle;					//타이틀
	public SpriteText			m_textDesc;						//설명1
	public SpriteText			m_textBtnLeft;					//설명 컨텐츠
	public SpriteText			m_textBtnRight;					//설명 컨텐츠
	public SpriteText			m_textReward1;					//보상 종류
	public SpriteText			m_textReward2;					//보상 종류
	public SpriteText			m_textCharacter;				//캐릭터
	public SpriteText			m_textRewardCnt2;				//보상1 개수

	public DelegateClose		m_delegateClose = () => {};
	public DelegateCommand		m_delegateCommand = (bBtnLeft, bBtnRight) => {};

	private TimeAnimation		m_aniBlack = TimeAnimation.Empty;



	/// <summary>
	/// Backdrop alpha follows v * 0.5. When a show begins, the backdrop is enlarged to 1.1 times
	/// full size and shown; when a hide ends, it is hidden.
	/// </summary>
	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

		// Start
		if( ani == TimeAnimation.Ani.BeginShow )
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);

			m_imgBlack.gameObject.SetActive(true);
		}
		// End
		else
			if( ani == TimeAnimation.Ani.EndHide )
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	public Camera GetCamera()
	{
		return camera;
	}
	/// <summary>
	/// Escape only logs here; the popup stays open.
	/// </summary>
	public void OnEscape()
	{
		if(D.L) D.Log ("OnEscape");
	}

	// Use this for initialization
	void Awake ()
	{
		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
		m_aniBlack.HideJust();
	}


	// Use this for initialization
	void Start ()
	{
		UnityUtil.CheckRenderCamera (this, camera);
		UnityUtil.SetButtonScript (this);
	}

	// Update is called once per frame
	void Update ()
	{
		m_aniBlack.Update();
	}


	/// <summary>
	/// Call this after Instantiate and before Show. It sets the count outline, attaches the reward
	/// icon, sets the texts, hides the duplicate close button and applies the Samsung layout.
	/// </summary>
	public void Init()
	{
		Color clText = Color.white;
		Color clOutline = new Color( 0.435f, 0.223f, 0f);

		m_textRewardCnt2.OutlineTextColor = clText;
		m_textRewardCnt2.OutlineLineColor = clOutline;

		// 보상 모자 Icon 처리.
		SetRewardItem();

		SetDefaultText();

		//중복된 닫기 버튼을 숨김.
		Transform Popup_close_btn = m_textTitle.transform.parent.FindChild("2_BTN_Close");
		// The close button child is optional; nothing happens if it is not found.
		if(Popup_close_btn != null)
		{
			Popup_close_btn.gameObject.SetActive(false);
		}


		// On Samsung builds, the first benefit object is hidden and the second is moved to local y
		// = -35. Both objects must be assigned for this to apply.
		if (PluginCommonSetting.IsSamsung)
		{
			if (m_objBenefit1  != null && m_objBenefit2 != null)
			{
				m_objBenefit1.SetActive(false);

				//y축 -35 위치로 이동
				Vector3 vtPos = m_objBenefit2.transform.localPosition;
				vtPos.y = -35;
				m_objBenefit2.transform.localPosition = vtPos;
			}
		}
	}

	/// <summary>
	/// 작은 페트 와 모자 아이템을 로드 하고 달아줌!
	/// </summary>
	void SetRewardItem()
	{
		// Always loads the same icon prefab; the shown reward does not depend on any data.
		string strPath = "Item/ShopV4Icon/Ie_9999_01";

		// Pet icon 로드
		UnityEngine.Object objPet = Resources.Load(strPath);
		// Pet 정보가 없다!!
		if (objPet == null)
		{
			if(D.L)	D.LogError("Resources load fail");
		}


		//pet 정보를 m_tmRewardItemBG 아래 달아줌!
		GameObject goPet = UnityEngine.Object.Instantiate(objPet) as GameObject;
		Transform tmPet = goPet.transform;
		// The icon is parented under m_tmRewardItemBG at half scale and -0.1 on z.
		tmPet.parent = m_tmRewardItemBG;
		Vector3 vtScale = new Vector3(0.5f, 0.5f, 1f);
		Vector3 vtPos = new Vector3(0f, 0f, -0.1f);
		tmPet.localScale = vtScale;
		tmPet.localPosition = vtPos;
	}

	void SetDefaultText()
	{
		m_textTitle.LocalizedText = "#FirstScene_HubBenefitTitle";

		// Samsung builds use a single description key; other builds join two localized strings on
		// separate lines.
		if (PluginCommonSetting.IsSamsung)
		{
			m_textDesc.LocalizedText = "#FirstScene_HubBenefitDescNewSamsung";
		}
		else
		{
			m_textDesc.LocalizedText = Localization.Get("#FirstScene_HubBenefitDescNew") + "\n" + Localization.Get("#FirstScene_HubBenefitDescPlus");
		}


		// The reward count is fixed at 5 and shown as "x 5".
		m_textRewardCnt2.Text = "x " + 5;
		m_textReward1.LocalizedText = Localization.Get("#FirstScene_Reward") + " :";

		// m_textReward2 and m_textCharacter are optional and are skipped when unassigned.
		if (m_textReward2 != null)
		{
			m_textReward2.LocalizedText = "#FirstScene_HubBenefitCondition3";
		}

		if (m_textCharacter != null)
		{
			m_textCharacter.LocalizedText = "NPC01";
		}

		m_textBtnLeft.LocalizedText = "#FirstScene_HubBenefitLoginOrJoin";
		m_textBtnRight.LocalizedText = "#FirstScene_HubBenefitGuestLogin";

	}

	public void Show()
	{
		StartCoroutine(ShowAfter());
	}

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
		StartCoroutine(HideAfter());
	}
	/// <summary>
	/// Pops the popup from the manager before the one-frame wait, then calls m_delegateClose, fades
	/// out and destroys the object.
	/// </summary>
	IEnumerator HideAfter()
	{
		PopupCameraManager.Pop(this);
		yield return null;

		m_delegateClose();
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		DestroyImmediate(gameObject);
	}

	/// <summary>
	/// Does not hide the popup; the caller's m_delegateCommand decides what happens next.
	/// </summary>
	void OnBtnLeft()
	{
		if(D.L)	D.Log("OnBtnLeft()");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegateCommand.Invoke( true, false);
	}

	void OnBtnRight()
	{
		if(D.L)	D.Log("OnBtnRight()");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegateCommand.Invoke( false, true);
	}

	void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		Hide();
	}


	/// <summary>
	/// Loads the V2 prefab; otherwise it matches the parameterless overload, which loads the other
	/// prefab.
	/// </summary>
	public static PopupBenefitCamera Instantiate(bool bfirstScene)
	{
		UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupBenefitCameraV2");
		if (null == obj)
		{
			if(D.L)	D.LogError ("Resources.Load(PopupBenefitCamera) fail");
			return null;
		}

		GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
		PopupBenefitCamera popup = go.GetComponent<PopupBenefitCamera>();

		if (null == popup)
		{
			if(D.L) D.LogError("Resources.Load(PopupBenefitCamera) -> GetComponent<PopupBenefitCamera>() fail");
			Destroy(go);
			return null;
		}

		return popup;
	}

	public static PopupBenefitCamera Instantiate()
	{
		UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupBenefitCamera");
		if (null == obj)
		{
			if(D.L)	D.LogError ("Resources.Load(PopupBenefitCamera) fail");
			return null;
		}

		GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
		PopupBenefitCamera popup = go.GetComponent<PopupBenefitCamera>();

		if (null == popup)
		{
			if(D.L) D.LogError("Resources.Load(PopupBenefitCamera) -> GetComponent<PopupBenefitCamera>() fail");
			Destroy(go);
			return null;
		}

		return popup;
	}
}
