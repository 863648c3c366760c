/*
 * Drives the casting aim marker, which moves back and forth between zero and the equipped driving
 * distance, shrinking and rising as it goes, while two labels show the resulting distance. Start
 * builds a handler table indexed by CAST_POINT_STATE, and Update adds the frame time, then calls
 * the handler for the current state. Init must run before the marker works, because the handlers
 * use the transform and labels it sets. The live distance is written to
 * EquipInfo.m_fCurrDrivingDist.
 */
using UnityEngine;

public class CastPointObject : MonoBehaviour
{
	float m_fAccumTime;
	int	  m_iFlickerCnt;
	
	bool  m_bFarAway;
	float m_fMapSizeRatio;
	float m_fCurrDist;
	float m_fDrivingMaxDist;
	float m_fCastPointSpeed;
	
	Transform 			m_tmThis;
	GameObject  	    m_objCastDist;
	SpriteText  	    m_textCastingDist01;
	SpriteText  	    m_textCastingDist02;
	
	CAST_POINT_STATE m_eCastPointState;
	UpdateCastPointFunc[] m_delUpdateCastPointFunc;
	
	void Start () 
	{
		m_fAccumTime 		= 0f;
		m_eCastPointState	= CAST_POINT_STATE.BackAndForth;
		
		m_delUpdateCastPointFunc = new UpdateCastPointFunc[(int)CAST_POINT_STATE.Max];
		m_delUpdateCastPointFunc[(int)CAST_POINT_STATE.Idle]             		= UpdateIdle;
		m_delUpdateCastPointFunc[(int)CAST_POINT_STATE.Visible]          		= UpdateVisible;
		m_delUpdateCastPointFunc[(int)CAST_POINT_STATE.BackAndForth]            = UpdateBackAndForth;
		m_delUpdateCastPointFunc[(int)CAST_POINT_STATE.FadeAway]             	= UpdateFadeAway;
		m_delUpdateCastPointFunc[(int)CAST_POINT_STATE.FadeAwayAnimate]    		= UpdateFadeAwayAnimate;
	}
	
	void Update () 
	{
		m_fAccumTime += Time.deltaTime;
		m_delUpdateCastPointFunc[(int)m_eCastPointState]();	
	}
	
	void Reset()
	{
		m_iFlickerCnt 		 = 0;
		m_fCurrDist 		 = 0f;
		m_fAccumTime		 = 0f;
		
		ActiveCastDist(true);
		
		m_fMapSizeRatio		 = 1f;		
		// Speed scales with the equipped distance, so one sweep always takes fDrivingMaxDist /
		// fCastPointMaxSpeed seconds; e.g. max 100 and max speed 50 with 40 equipped gives speed
		// 20, and 40 / 20 = 2 s, the same as 100 / 50.
		m_fCastPointSpeed	 = TackleData.fCastPointMaxSpeed * EquipInfo.m_fDrivingDist / TackleData.fDrivingMaxDist;
		
	    m_bFarAway				= true;	
		renderer.enabled       	= true;
		m_textCastingDist01.renderer.enabled 	= true;
		m_textCastingDist02.renderer.enabled 	= true;	
		
		
		m_tmThis.position 		= new Vector3(-0.26f, 0.0f,  9f);
	}
	
	public void Init()
	{
		m_tmThis = transform;
		
		string objName = "Etc/CastingDist";
        m_objCastDist = Instantiate(Resources.Load(objName)) as GameObject;
        m_objCastDist.transform.position = new Vector3(-0.26f, 1.0f, 9f);
        
        Transform tmChild;
        if( UnityUtil.GetChild( m_objCastDist.transform, "CastingDist01", out tmChild ) == true )
        {
        	m_textCastingDist01   = tmChild.GetComponent<SpriteText>();
        	m_textCastingDist01.Text = "0.0 m";
        }
        
        if( UnityUtil.GetChild( m_objCastDist.transform, "CastingDist02", out tmChild ) == true )
        {
        	m_textCastingDist02   = tmChild.GetComponent<SpriteText>();
        	m_textCastingDist02.Text = "0.0 m";
        }
		
		Reset();
	}
	
	public void ActiveCastDist( bool bActive )
	{
		m_objCastDist.active = bActive;
	}
	
	public void SetCastPointState( CAST_POINT_STATE eState )
	{
		// Setting the current state again does nothing.
		if( m_eCastPointState == eState )
		{
			return;
		}
		
		m_eCastPointState = eState;
	}	
	
	void UpdateIdle()
	{
	}
	
	void UpdateVisible()
	{
		// Visible lasts one frame: it resets the marker and hands over to BackAndForth.
		Reset();
		m_eCastPointState = CAST_POINT_STATE.BackAndForth;
	}
	
	void UpdateBackAndForth()
	{
		float scale = 1.0f;
		
		if( m_bFarAway == true )
		{
			// The distance ping-pongs between 0 and m_fDrivingDist; it is clamped at each end,
			// where the direction flips and the timer restarts.
			m_fCurrDist += m_fCastPointSpeed * Time.deltaTime;
			if( m_fCurrDist > EquipInfo.m_fDrivingDist )
			{
				m_fAccumTime = 0f;
				m_fCurrDist  = EquipInfo.m_fDrivingDist;
				m_bFarAway	 = false;
			}							
		}
		else
		{
			m_fCurrDist -= m_fCastPointSpeed * Time.deltaTime;
			if( m_fCurrDist < 0 )
			{
				m_fAccumTime = 0f;
				m_fCurrDist  = 0f;
				m_bFarAway   = true;
			}							
		}
		
		// Scale falls linearly from 1 at zero to 0 at fDrivingMaxDist, while height climbs to
		// fCastPointMaxHeight there; e.g. halfway out, the marker is half size at half the maximum
		// height.
		scale    = (TackleData.fDrivingMaxDist - m_fCurrDist) / TackleData.fDrivingMaxDist;
		
		Vector3 vPosition 		   = m_tmThis.position;
		vPosition.y 			   = TackleData.fCastPointMaxHeight / TackleData.fDrivingMaxDist * m_fCurrDist;
		m_tmThis.localScale 	   = new Vector3(scale, scale, scale);
        m_tmThis.position 		   = vPosition;
        // m_fMapSizeRatio is 1 after Reset, so the published distance is fDrivingStdDist plus the
        // marker distance.
        EquipInfo.m_fCurrDrivingDist = TackleData.fDrivingStdDist + (m_fCurrDist * m_fMapSizeRatio);
		
		// The format drops decimals and groups thousands, e.g. 1234.6 shows as "1,235 m"; the
		// second label mirrors the first.
		m_textCastingDist01.Text   = string.Format( "{0:#,##0} {1}", EquipInfo.m_fCurrDrivingDist, "m" );
		m_textCastingDist02.Text   = m_textCastingDist01.Text;
	}
	
	void UpdateFadeAway()
	{
		m_iFlickerCnt 			= 0;
		m_fAccumTime 			= 0f;
		
		// FadeAway runs once: it hides the marker, zeroes the flicker counters and moves on to the
		// animation state.
		renderer.enabled        = false;
		
		SetCastPointState( CAST_POINT_STATE.FadeAwayAnimate );		
	}
	
	void UpdateFadeAwayAnimate()
	{
		if( m_fAccumTime > 0.15f )
		{
			m_fAccumTime 			= 0f;
			
			m_textCastingDist01.renderer.enabled 	= !m_textCastingDist01.renderer.enabled;
			m_textCastingDist02.renderer.enabled 	= !m_textCastingDist02.renderer.enabled;
			m_iFlickerCnt++;
		}
		
		// The labels toggle every 0.15 s; after the seventh toggle, about 1.05 s, they end
		// opposite to how they started, and the object is deactivated, which stops Update until it
		// is enabled again.
		if( m_iFlickerCnt > 6 )
		{
			gameObject.active 	 = false;
			SetCastPointState( CAST_POINT_STATE.Idle );
		}
	}
}
