/*
 * Fades a UIButton toward half alpha while pressed and back on release, then can call a named
 * method on another script. The TimeAnimation, stepped in Update, reports a value v that sets
 * alpha to 0.5 + v*0.5, so v of 1 is fully opaque.
 */
using UnityEngine;

[AddComponentMenu("Fishing/Fish Button(alpha 50%)")]
[RequireComponent( typeof( UIButton ) )]
public class FishMainMenuBarButtonHelper : MonoBehaviour 
{	
	public MonoBehaviour scriptWithMethodToInvoke;
	public string        methodToInvoke;
	
	UIButton			m_button;

	TimeAnimation		m_aniBtn;
	bool				m_tapped;

	void Awake( )
	{
		m_button = GetComponent<UIButton>( );
	}

	void Start () 
	{	
		m_button.AddInputDelegate( OnEvent );	
		m_aniBtn = new TimeAnimation( 0.1f, DelegateAni );
	}

	void Update()
	{
		m_aniBtn.Update( );
	}
	
	void DelegateAni( float v, TimeAnimation.Ani ani )
	{
		Color	c = m_button.Color;
		c.a = 0.5f + (v*0.5f);
		m_button.Color = c;

		// m_tapped only records that the hide animation reached its end. The next EndShow invokes
		// methodToInvoke, delayed by m_aniBtn.Max seconds, if that happened and a target script is
		// set, and then clears the flag.
		if(TimeAnimation.Ani.EndHide==ani)
		{
			if(D.L) Debug.Log( ani );
			m_tapped = true;
		}
		else if(TimeAnimation.Ani.EndShow==ani)
		{
			if(D.L) Debug.Log( ani );
			if(m_tapped && null != scriptWithMethodToInvoke)
			{
				scriptWithMethodToInvoke.Invoke( methodToInvoke, m_aniBtn.Max );
			}
			m_tapped = false;
		}
	}
	
	
	private void OnEvent( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) 
		{
			m_aniBtn.Show( false );
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
				 ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF ||
				 ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
				 ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF )
		{
			m_aniBtn.Show( true );
		}
	}
	
}
