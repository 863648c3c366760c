/*
 * Shows a completion popup with an item icon, three description lines and a spinning star glow,
 * over a black overlay that fades in 0.1 s. Callers use Instantiate, Init with the item id and
 * texts, then Show. OnClose or OnEscape run Hide, which pops the popup from PopupCameraManager at
 * once. A frame later the panel is dismissed, m_delClose is called, and the object is destroyed
 * after one second.
 */
using UnityEngine;
using System.Collections;

public class PopupEventCompleteCamera : MonoBehaviour, IPopupCamera 
{
	public Camera	m_cameraPopup;
	public UIPanel	m_panel;
	
	public SpriteRoot		m_imgBlack;
	public SpriteRoot		m_imgBG;
	
	public ParticleSystem[]	m_particle;
	
	public Transform	m_tmIconPos;
	public Transform	m_tmStarGlow;
	public UIButton		m_buttonClose;
	
	TimeAnimation 	m_aniBlack = TimeAnimation.Empty;
	
	public SpriteText m_textDesc1;
	public SpriteText m_textDesc2;
	public SpriteText m_textDesc3;

	
	/// <summary>
	/// Defaults to an empty delegate so HideAfter can call it without a null check.
	/// </summary>
	public DelegateClose	m_delClose = delegate() { };
	
	private void	DelegateAniBlack( float v, TimeAnimation.Ani ani )
	{
		m_imgBlack.Color = new Color( 1.0f, 1.0f, 1.0f, v * 0.5f );
		if ( TimeAnimation.Ani.Showing == ani )
		{
			UnityUtil.SetFullSizeMore( m_imgBlack, 1.1f );
			m_imgBlack.gameObject.SetActive(true);
		}
		else if ( TimeAnimation.Ani.EndHide == ani )
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}
	
	void	Awake()
	{
		UnityUtil.CheckRenderCamera( this, m_cameraPopup );
		
		m_buttonClose.Transitions = UnityUtil.DefaultButtonAnimation();
	}
	
	// Use this for initialization
	void Start()
	{
		m_buttonClose.scriptWithMethodToInvoke = this;
		m_buttonClose.LocalizedText = "#ButtonOK";
		
		// Particles are made one-shot and stopped, so none play when the popup opens.
		foreach ( ParticleSystem ps in m_particle )
		{
			ps.loop = false;
			ps.Stop();
		}
		
		// HideJust puts the overlay in its hidden state without a fade.
		m_aniBlack = new TimeAnimation( 0.1f, DelegateAniBlack );
		m_aniBlack.HideJust();
	}

	// Update is called once per frame
	void Update()
	{
		m_aniBlack.Update();
		
		m_tmStarGlow.RotateAround( Vector3.forward, Time.deltaTime );
	}
	
	public void	Init( string itemId, string strDesc1, string strDesc2, string strDesc3 )
	{
		LoadItemIcon( itemId );
		
		m_textDesc1.LocalizedText = strDesc1;
		m_textDesc2.LocalizedText = strDesc2;
		m_textDesc3.LocalizedText = strDesc3;
	}
	
	private void	OnClose()
	{
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonCancel );
		
		Hide();
	}
	
	/// <summary>
	/// Close-button animation callback: v is the button's alpha and, through the easeOutInBack
	/// curve, its scale. The button sits on layer 13 while appearing and moves to layer 8 once
	/// fully shown.
	/// </summary>
	private void	DelegateAniClose( float v, TimeAnimation.Ani ani )
	{
		m_buttonClose.Color = new Color( 1.0f, 1.0f, 1.0f, v );
		float	fScale = UnityUtil.Interpolation( EZAnimation.EASING_TYPE.easeOutInBack, v, 1.0f, 0.0f, 1.0f );
		m_buttonClose.transform.localScale = new Vector3( fScale, fScale, 1.0f );
		
		if ( TimeAnimation.Ani.Showing == ani )
		{
			m_buttonClose.gameObject.SetActive(true);
			m_buttonClose.gameObject.layer = 13;	// 버튼이 보일때 input이 막혀야 된다
		}
		else if ( TimeAnimation.Ani.EndShow == ani )
		{
			m_buttonClose.gameObject.layer = 8;
		}
		else if ( TimeAnimation.Ani.EndHide == ani )
		{
			m_buttonClose.gameObject.SetActive(false);
		}
	}
	
	public Camera		GetCamera()		{ return m_cameraPopup; }
	
	// escape
	public void		OnEscape()
	{
		if (D.L)	Debug.Log( "OnEscape" );
		
		Hide();
	}
	
	// show anytime you want
	public void Show()
	{
		gameObject.SetActive( true );
		
		PopupCameraManager.Push( this, GetType().ToString() );
		
		StartCoroutine( ShowAfter() );
	}
	
	// hide anytime you want
	public void Hide()
	{
		// The pop happens at once, before the one-frame wait in HideAfter.
		PopupCameraManager.Pop( this );
		
		StartCoroutine( HideAfter() );
	}
	
	private IEnumerator	ShowAfter()
	{
		// The sound plays right away; the fade and the panel start a frame later.
		SoundManager.Instance.PlayUISound( UI_SOUND.LevelUp );
			
		yield return null;
		m_aniBlack.Show( true );
		
		m_panel.BringIn();
	}
	
	public void	LoadItemIcon( string strItemId )
	{
		string				strPath = GameData.GetIconPath( strItemId );
		
		UnityEngine.Object	obj = Resources.Load( strPath );
		// A missing icon resource logs and leaves m_tmIconPos empty.
		if ( obj == null )
		{
			if (D.L)	Debug.LogError( "obj(" + strItemId + ") null" );
			return;
		}
		
		GameObject	goIcon = Instantiate( obj ) as GameObject;
		UnityUtil.SetLayerRecursively( goIcon, 13 );
		
		Transform	tmIcon = goIcon.transform;
		tmIcon.parent	= m_tmIconPos;
		Vector3	pos		= Vector3.zero;
		pos.z			= -0.1f;
		tmIcon.localPosition	= pos;
		tmIcon.localScale		= new Vector3( 1.2f, 1.2f, 1.2f );
	}
	
	private IEnumerator	HideAfter()
	{
		yield return null;
		
		m_panel.Dismiss();
		
		m_aniBlack.Show( false );
		
		m_delClose();
		
		// The one-second delay is longer than the 0.1 s overlay fade.
		Destroy( gameObject, 1.0f );
	}
	
	/// <summary>
	/// Returns null if the prefab or its PopupEventCompleteCamera component is missing, destroying
	/// the instance in the second case.
	/// </summary>
	static public PopupEventCompleteCamera	Instantiate()
	{
		UnityEngine.Object	obj = Resources.Load( "UI/PopupPanel/PopupEventCompleteCamera" );
		if ( null == obj )	{ if (D.L)	Debug.LogError( "Resources.Load(PopupEventCompleteCamera) fail" ); return null; }
		
		GameObject			go = Instantiate( obj ) as GameObject;
		
		PopupEventCompleteCamera	popup = go.GetComponent<PopupEventCompleteCamera>();
		if ( null == popup ) { if (D.L)	Debug.LogError( "Resources.Load(PopupEventCompleteCamera) -> GetComponent<PopupEventCompleteCamera>() fail" ); Destroy( go ); return null; }
		
		return popup;
	}
	
	public delegate void	DelegateClose();
}
