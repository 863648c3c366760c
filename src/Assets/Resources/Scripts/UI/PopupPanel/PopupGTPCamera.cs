/*
 * Shows a popup that offers Overwrite and UseOld choices and reports the player's pick through a
 * callback. The static Show(func) loads and instantiates the prefab, stores the callback and calls
 * the instance's Show. That starts a coroutine which waits a frame, fills the localized texts,
 * pushes the popup onto PopupCameraManager, brings in the panel and fades in the dim background.
 * Overwrite and UseOld only report their event. Close starts the hide coroutine and reports
 * PostClose at once, so the callback runs before the camera is popped and the panel is dismissed.
 */
using UnityEngine;
using System.Collections;

public class PopupGTPCamera : MonoBehaviour, IPopupCamera {
	public UIPanel m_panel = null;
	public SpriteRoot	m_imgBlack			= null;	// 팝업 배경 이미지
	
	public SpriteText	m_textQuestion		= null;
	public SpriteText	m_textTitle			= null;
	
	public UIButton		m_btnClose			= null;	// 확인/취소 버튼
	public UIButton		m_btnOverwrite		= null;
	public UIButton		m_btnUseOld			= null;
	
	/// <summary>
	/// Starts as the empty animation and is replaced in Awake by the background fade that Update
	/// drives.
	/// </summary>
	TimeAnimation		m_aniBlack			= TimeAnimation.Empty;

	public PopupDelegateClose			m_delegateClose 			= delegate () {  };
	public DelegateButtonEvent			m_delegateButtonEvent		= delegate(ButtonEvent evt) {  };
	
	public enum ButtonEvent {
		Overwrite,
		UseOld,
		PostClose,
	}
	public delegate void DelegateButtonEvent(ButtonEvent evt);

	public Camera GetCamera() {
		return camera;
	}

	public void OnEscape() { if(D.L)Debug.LogError("OnEscape");
	}
	
	void Awake() {
		UnityUtil.CheckRenderCamera(this, camera);
		UnityUtil.SetButtonScript(this);
		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnOverwrite.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnUseOld.transitions = UnityUtil.DefaultButtonAnimation();

		// A 0.2 second fade that sets the background alpha to v * 0.5, so a fully shown background
		// is half transparent. On Begin the image is enlarged to 1.1 times full size, activated
		// and set to y 0. On EndHide it is deactivated and moved to y 200.
		m_aniBlack = new TimeAnimation(0.2f, delegate(float v, TimeAnimation.Ani ani) {
				m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
				switch(ani) {
				case TimeAnimation.Ani.Begin:
					UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
					m_imgBlack.gameObject.active = true;
					Vector3 p = m_imgBlack.transform.localPosition;
					p.y = 0f;
					m_imgBlack.transform.localPosition = p;
					break;
				case TimeAnimation.Ani.EndHide:
					m_imgBlack.gameObject.active = false;
					p = m_imgBlack.transform.localPosition;
					p.y = 200f;
					m_imgBlack.transform.localPosition = p;
					break;
				}
			});
		// Puts the background in its hidden state before any Show, so the popup does not open with
		// the dim layer already visible.
		m_aniBlack.HideJust();
	}

	void Update () {
		m_aniBlack.Update();
	}

	void OnOverwrite() {
		if(D.L)Debug.Log("OnOverwrite");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_delegateButtonEvent.Invoke(ButtonEvent.Overwrite);
	}
	
	void OnUseOld() {
		if(D.L)Debug.Log("OnUseOld");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_delegateButtonEvent.Invoke(ButtonEvent.UseOld);
	}
	
	void OnClose() {
		if(D.L)Debug.Log("OnClose");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		Hide();
		// Hide only starts a coroutine, so this event is delivered a frame before the camera pop,
		// dismiss and m_delegateClose happen.
		m_delegateButtonEvent.Invoke(ButtonEvent.PostClose);
	}
	
	void Show() {
		StartCoroutine(ShowAfter());
	}
	
	public void Hide() {
		StartCoroutine(HideAfter());
	}
	
	IEnumerator ShowAfter() {
		yield return null;	// ActivePopupPanel 등에서 Active가 이루어질때까지 잠시 대기;
		// 텍스트
		m_textTitle.LocalizedText = "#GTP_Title";
		m_textQuestion.LocalizedText = "#GTP_Question";
		m_btnOverwrite.LocalizedText = "#GTP_Overwrite";
		m_btnUseOld.LocalizedText = "#GTP_UseOld";

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);	// 팝업창 소리
		
		// Registers under the runtime type name, which here is "PopupGTPCamera".
		PopupCameraManager.Push(this, this.GetType().ToString());
		
		m_panel.BringIn();
		m_aniBlack.Show(true);
	}
	
	IEnumerator HideAfter() {
		yield return null;
		
		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		
		m_delegateClose();	// 팝업 카메라 연결 정리
		
		// The one second delay lets the panel dismissal and the 0.2 second fade play out before
		// the object is removed.
		Destroy(gameObject, 1f);
	}
	
	static public void Show(DelegateButtonEvent func) {
		Object prefab = Resources.Load("UI/PopupPanel/PopupGTPCamera");
		if( null==prefab ) {
			if(D.L)Debug.LogError("Resources.Load(PopupGTPCamera) fail");
			return;
		}

		GameObject goPanel = Instantiate(prefab) as GameObject;
		PopupGTPCamera popup = goPanel.GetComponent<PopupGTPCamera>();
		if( null==popup ) {
			if(D.L)Debug.LogError("Resources.Load(PopupGTPCamera) -> GetComponent<PopupGTPCamera>() fail");
			Destroy(goPanel);
			return;
		}
		// Replaces the default no-op delegate, so the caller's function receives every button
		// event of this instance.
		popup.m_delegateButtonEvent = func;
		popup.Show();
	}
}
