/*
 * Drives a press effect on a UIButton. A PRESS event makes a timer count up toward 0.3 seconds,
 * and TAP, RELEASE or RELEASE_OFF make it count back down to 0. Each frame the timer and m_timeMax
 * go to UnityUtil.Interpolation to set the button's alpha (from the pair 1, 0.5) and its uniform
 * scale (from 1, 1.2).
 */
using UnityEngine;

[AddComponentMenu("Fishing/Fish Button")]
[RequireComponent( typeof( UIButton ) )]
public class FishButtonHelper : MonoBehaviour 
{	
	UIButton	m_button;
	Transform	m_tm;
	
	bool	m_change;
	bool	m_push;
	float	m_time;
	const float	m_timeMax = 0.3f;
	
	public EZAnimation.EASING_TYPE	EasingAlpha = EZAnimation.EASING_TYPE.ExponentialIn;
	public EZAnimation.EASING_TYPE	EasingScale = EZAnimation.EASING_TYPE.ExponentialIn;
	
	void Awake( )
	{
		m_button = GetComponent<UIButton>( );
		m_tm	 = m_button.transform;
	}

	void Start () 
	{	
		m_button.AddInputDelegate( OnEvent );

		m_change	= false;
		m_push		= false;
		m_time		= 0f;
	}

	void Update()
	{
		// m_change stays true until the timer reaches a bound, so later frames do nothing. A press
		// cut short by a release runs back from the current m_time instead of starting over.
		if(false==m_change) return;
		
		if(m_push)
		{
			m_time += Time.deltaTime;
			if(m_timeMax < m_time)
			{
				m_time		= m_timeMax;
				m_change	= false;	
			}
		}
		else
		{
			m_time -= Time.deltaTime;
			if(m_time < 0f)
			{
				m_time		= 0f;
				m_change	= false;	
			}
		}
		
		float	a = UnityUtil.Interpolation( EasingAlpha, m_time, m_timeMax, 1f, 0.5f );
		UnityUtil.ChangeButtonAlpha( m_button, a );
		
		float	s = UnityUtil.Interpolation( EasingScale, m_time, m_timeMax, 1f, 1.2f );
		m_tm.localScale = new Vector3( s, s, s );
	}
	
	private void OnEvent( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) 
		{
			m_change	= true;
			m_push		= true;
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
				 ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
				 ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF )
		{
			m_change	= true;
			m_push		= false;
		}
	}
}
