/*
 * Shows a tooltip whose frame fits its text and which closes on a touch or on escape. Show creates
 * the instance and marks it, and Start destroys any instance that is not marked before registering
 * with PopupCameraManager.
 */
using UnityEngine;
using System.Collections;

public class PopupTooltipCamera : MonoBehaviour, IPopupCamera
{
	public UIButton m_btn;	
	public SpriteRoot m_img;
	public SpriteText m_txt;

	bool m_show = false;
	
	public Camera GetCamera() { return camera; }
	public void	OnEscape() { if( D.L ) Debug.Log( "OnEscape" ); Hide(); }
	
	void Awake()
	{
		m_btn.transitions = UnityUtil.DefaultButtonAnimation();
	}
	
	void Start()
	{
		if( m_show == false )
		{
			Destroy( gameObject );
			return;
		}
		
		PopupCameraManager.Push( this, GetType().ToString() );
		
		// The button is fully transparent and 1.1 times full size, so it takes touches over the
		// whole screen.
		m_btn.scriptWithMethodToInvoke = this;
		UnityUtil.SetFullSizeMore( m_btn, 1.1f );
		// The frame is the text size plus 10 on each axis; for example, 100 by 20 text gives a 110
		// by 30 frame.
		Vector3 v = m_txt.Size;
		v.x += 10.0f;
		v.y += 10.0f;
		m_img.SetSize( v.x, v.y );
		m_btn.Color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
	}
	
	void OnTouch()
	{
		Hide();
	}
	
	void Hide()
	{
		StartCoroutine( HideAfter() );
	}
	
	IEnumerator HideAfter()
	{
		// The camera is turned off at once, and the object is destroyed one frame later.
		PopupCameraManager.Pop( this );
		camera.enabled = false;
		
		yield return null;
		
		Destroy( gameObject );		
	}
	
	/// <summary>
	/// Show the specified tip.
	/// </summary>
	/// <param name='tip'>
	/// tip.
	/// </param>
	static public void Show( string tip )
	{
		Object objPrefab = Resources.Load( "UI/PopupPanel/PopupTooltipCamera" );
		if( null == objPrefab )
		{
			if( D.L ) Debug.LogError( "Resources.Load(PopupTooltipCamera) fail" );
			return;
		}
		
		GameObject objInstance = Instantiate( objPrefab ) as GameObject;
		PopupTooltipCamera popup = objInstance.GetComponent<PopupTooltipCamera>();
		if( null == popup )
		{
			if( D.L ) Debug.LogError( "Resources.Load(PopupTooltipCamera) -> GetComponent<PopupTooltipCamera>() fail" );
			Destroy( objInstance );
			return;
		}
		
		popup.m_show = true;
		popup.m_txt.LocalizedText = tip;
		
		return;
	}
}
