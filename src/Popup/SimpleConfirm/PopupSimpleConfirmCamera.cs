/*
 * A two-button confirmation popup loaded from Resources. Callers create it with the static
 * Instantiate, fill its texts with Init, then call Show, which pushes it on PopupCameraManager and
 * a frame later activates it and fades in a dimming image. Each button reports which one was
 * pressed through m_delCommand without closing the popup. Hide, also used by Escape, pops it a
 * frame later, destroys it and then calls m_delClose.
 */
using UnityEngine;

public class PopupSimpleConfirmCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// The button flags are (true, false) for m_btnYes1 and (false, true) for m_btnYes2.
	/// </summary>
	public delegate void DelegateCommand(PopupSimpleConfirmCamera popup, bool bYes1, bool bYes2);
	public delegate void DelegateClose();

	public Camera m_camera;
	public UIPanel m_panel;
	public SpriteText m_textTitle;
	public SpriteText m_textDesc1;
	public SpriteText m_textDesc2;
	public SpriteText m_textWarnDesc;
	public UIButton m_btnYes1;
	public UIButton m_btnYes2;
	public SpriteRoot m_imgBlack;

	public DelegateCommand m_delCommand;
	public DelegateClose m_delClose;

	private TimeAnimation m_aniBlack = TimeAnimation.Empty;


	public Camera GetCamera()
	{
		return m_camera;
	}

	/// <summary>
	/// The dimmer reaches at most half alpha; for example, v = 1 gives 0.5. It is enlarged and
	/// shown at the start of showing and turned off at the end of hiding.
	/// </summary>
	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
		if (ani == TimeAnimation.Ani.BeginShow)
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	public void OnEscape()
	{
		if (D.L) Debug.Log("OnEscape");
		Hide();
	}

	private void Start()
	{
	}

	private void Update()
	{
		m_aniBlack.Update();
	}

	/// <summary>
	/// Must run before Show, since it creates the animation that Update and ShowAfter use, starting
	/// it fully hidden.
	/// </summary>
	public void Init(string strTitle, string strDesc1, string strDesc2, string strWarnDesc)
	{
		UnityUtil.SetButtonScript(this);

		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
		m_aniBlack.HideJust();

		m_textTitle.LocalizedText = strTitle;
		m_textDesc1.LocalizedText = strDesc1;
		m_textDesc2.LocalizedText = strDesc2;
		m_textWarnDesc.LocalizedText = strWarnDesc;
		m_btnYes2.LocalizedText = "#ButtonJoin";	// YES
		m_btnYes1.LocalizedText = "#ButtonLater";	// NO

		// 설명문이 하나일 경우 Y 축 조정
		if (strDesc2 == string.Empty)
		{
			Transform tmTextDesc1 = m_textDesc1.transform;
			Transform tmTextDesc2 = m_textDesc2.transform;

			Vector3 vPos = m_textDesc1.transform.localPosition;
			float fHeight = tmTextDesc1.localPosition.y - tmTextDesc2.localPosition.y;
			fHeight *= 0.5f;    // Half
			vPos.y -= fHeight;
			m_textDesc1.transform.localPosition = vPos;
		}
	}

	private void OnYes1()
	{
		if (m_delCommand != null)
		{
			m_delCommand(this, true, false);
		}
	}

	private void OnYes2()
	{
		if (m_delCommand != null)
		{
			m_delCommand(this, false, true);
		}
	}

	/// <summary>
	/// The push happens at once; activation and the fade-in wait one frame in ShowAfter.
	/// </summary>
	public void Show()
	{
		PopupCameraManager.Push(this, GetType().ToString());
		StartCoroutine(ShowAfter());
	}

	public void Hide()
	{
		StartCoroutine(HideAfter());
	}

	private System.Collections.IEnumerator ShowAfter()
	{
		yield return null;
		gameObject.SetActive(true);
		m_aniBlack.Show(true);
		m_panel.BringIn();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	/// <summary>
	/// m_delClose runs last, after the popup's object has already been destroyed.
	/// </summary>
	private System.Collections.IEnumerator HideAfter()
	{
		yield return null;
		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		DestroyImmediate(this.gameObject);
		if (m_delClose != null)
		{
			m_delClose();
		}
	}

	/// <summary>
	/// Returns null, and destroys the new instance, if the prefab lacks this component.
	/// </summary>
	public static PopupSimpleConfirmCamera Instantiate()
	{
		Object obj = Resources.Load("UI/PopupPanel/PopupSimpleConfirmCamera");
		GameObject goPopup = Instantiate(obj) as GameObject;
		PopupSimpleConfirmCamera popup = goPopup.GetComponent<PopupSimpleConfirmCamera>();
		if (null == popup)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupSimpleConfirmCamera) -> GetComponent<PopupSimpleConfirmCamera>() fail");
			Destroy(goPopup);
			return null;
		}
		return popup;
	}
}
