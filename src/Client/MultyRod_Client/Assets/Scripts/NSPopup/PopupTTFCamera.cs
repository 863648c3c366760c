/*
 * Shows a modal message popup with a title, body text and one close button. Show builds it from a
 * prefab and sets the texts and the close handler. Start registers it with PopupCameraManager and
 * fades it in. Closing, by the button or by escape, unregisters it, fades the body out, calls the
 * handler and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class PopupTTFCamera : MonoBehaviour, IPopupCamera
{
	public SpriteRoot m_imgBlack;
	public bool m_bShowBlack = true;

	public UIPanel m_panel;

	public SpriteText m_textTitle;
	public TextMesh m_textContents;
	public UIButton m_btnClose;
	public SpriteRoot m_imgBtn;
	public SpriteText m_textBtn;
	
	/// <summary>
	/// Called once from HideAfter after the fade-out, just before the popup is destroyed.
	/// </summary>
	public PopupDelegateAction m_delegateClose = delegate { };
	
	TimeAnimation	m_aniBlack = TimeAnimation.Empty;
	/// <summary>
	/// Maps the animation value v to overlay alpha at half strength, so v = 1 gives 0.5; the
	/// overlay is resized to 1.1 times full size and enabled as showing begins, and disabled once
	/// hiding ends.
	/// </summary>
	void DelegateAniBlack( float v, TimeAnimation.Ani ani )
	{
		m_imgBlack.Color = new Color( 1.0f, 1.0f, 1.0f, v * 0.5f );
		if( ani == TimeAnimation.Ani.BeginShow )
		{
			UnityUtil.SetFullSizeMore( m_imgBlack, 1.1f );
			m_imgBlack.gameObject.SetActive( true );
		}
		else if( ani == TimeAnimation.Ani.EndHide )
		{
			m_imgBlack.gameObject.SetActive( false );
		}
	}
	
	public Camera GetCamera() { return camera; }
	public void	OnEscape() { OnClose(); }
	
	void Awake()
	{
		m_textTitle.Text = string.Empty;
		m_textContents.text = string.Empty;
		m_btnClose.Transitions = UnityUtil.DefaultButtonAnimation();
		m_btnClose.LocalizedText = "#ButtonOK";
	}
	
	// Use this for initialization
	void Start()
	{
		UnityUtil.CheckRenderCamera( this, camera );
		UnityUtil.SetButtonScript( this );
		// A 0.1 second overlay animation, set hidden at once so no overlay shows before StartAfter
		// runs.
		m_aniBlack = new TimeAnimation( 0.1f, DelegateAniBlack );
		m_aniBlack.HideJust();
		StartCoroutine( StartAfter() );
	}
	
	IEnumerator StartAfter()
	{
		// Input stays locked until the fade-in loop below ends.
		UIManager.SafeLockInput();
		PopupCameraManager.Push( this, GetType().ToString() );
		m_btnClose.gameObject.SetActive( false );
		
		yield return null;
		
		if( m_bShowBlack )
			m_aniBlack.Show( true );
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPopUp );
		m_panel.BringIn();
		m_btnClose.gameObject.SetActive( true );
		
		// Fades over the overlay's duration, with alpha following the timer ratio, so halfway
		// through it is 0.5; the do-while runs at least one step.
		TimeHolder timer = new TimeHolder( m_aniBlack.Max );
		Color c = Color.white;
		do
		{
			timer.Update();
			c.a = timer.Ratio;
			UnityUtil.SetTextMeshColor( m_textContents, c );
			m_btnClose.Color = c;
			m_imgBtn.Color = c;
			m_textBtn.Color = c;
			yield return null;
		} while( timer.IsLive );

		UIManager.SafeUnlockInput();
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_aniBlack.Update();
	}
	
	void OnClose()
	{
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );
		PopupCameraManager.Pop( this );
		StartCoroutine( HideAfter() );
	}
	
	IEnumerator HideAfter()
	{
		yield return null;
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPopUp );
		m_panel.Dismiss();
		if( m_bShowBlack )
			m_aniBlack.Show( false );
		
		// Only the body text fades out here, over 0.3 seconds: alpha is 1 minus the ratio, so at
		// ratio 0.25 it is 0.75.
		TimeHolder timer = new TimeHolder( 0.3f );
		Color c = Color.white;
		do
		{
			timer.Update();
			c.a = 1.0f - timer.Ratio;
			UnityUtil.SetTextMeshColor( m_textContents, c );
			yield return null;
		} while( timer.IsLive );
		
		m_delegateClose();
		Destroy( gameObject );
	}
	
	public static PopupTTFCamera Show( string title, string contents, PopupDelegateAction func )
	{
		// Returns null, logging when D.L is true, if the prefab is missing or lacks this
		// component.
		Object objPrefab = Resources.Load( "UI/PopupPanel/PopupTTFCamera" );
		if( null == objPrefab )
		{
			if( D.L ) Debug.LogError( "Resources.Load(PopupTTFCamera) fail" );
			return null;
		}
		
		GameObject objInstance = Instantiate( objPrefab ) as GameObject;
		PopupTTFCamera popup = objInstance.GetComponent<PopupTTFCamera>();
		if( null == popup )
		{
			if( D.L ) Debug.LogError( "Resources.Load(PopupTTFCamera) -> GetComponent<PopupTTFCamera>() fail" );
			Destroy( objInstance );
			return null;
		}
		
		popup.m_textTitle.LocalizedText = title;
		// The body text is passed through Localization.Get, while the title goes through the
		// LocalizedText setter.
		popup.m_textContents.text = Localization.Get( contents );
		popup.m_delegateClose = func;
		
		return popup;
	}
	
	

}
