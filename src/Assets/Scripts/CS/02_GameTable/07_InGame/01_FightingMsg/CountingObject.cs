/*
 * Runs a timed countdown on one sprite, then moves the fishing game to the hooking state.
 * StartCounting switches Update into Counting. Each second, Counting resets the sprite's position,
 * scale and colour, shows the next paused frame (2, then 1, then 0) and plays a sound. Between
 * ticks the sprite slides down, and after 0.75 s it fades and grows. On the fourth tick it hides,
 * and EndCounting deactivates it and calls InGameProc.ChangeFishingState.
 */
using UnityEngine;



public class CountingObject : MonoBehaviour
{
	public PackedSprite			m_spriteCount;

	
	int				m_iCount;
	float			m_fTimer;						// 특정 연출을 하기 위한 카운터 타이머

	float			m_fAlpha;						// 알파값
	
	Transform		m_tmCounting;
	
	COUNTING_STATE	m_eCountingState;
	#region Member Function

/////
	
	private void Start()
	{
		Init();
	}

	private void Update()
	{
		switch( m_eCountingState )
		{			
			case COUNTING_STATE.Idle:					break;			
			case COUNTING_STATE.StartCounting:			StartCounting();			break;
			case COUNTING_STATE.Counting:				Counting();					break;
			case COUNTING_STATE.EndCounting:			EndCounting();				break;
		}
	}
	
/////

	private void Init()
	{
		m_tmCounting = m_spriteCount.transform;
		m_spriteCount.gameObject.SetActive( false );
							
		m_eCountingState = COUNTING_STATE.Idle;
	}

	private void Reset()
	{
		Vector3	vDefault	= Vector3.zero;
		vDefault.y			= 50f;
					
		m_tmCounting.localPosition	= vDefault;
		m_tmCounting.localScale		= Vector3.one;
		m_fAlpha					= 1f;
		m_spriteCount.SetColor( Color.white );
	}

	public void StartCounting()
	{
		m_iCount	= 0;
		m_fTimer	= 0f;
		m_spriteCount.gameObject.SetActive( true );
		// The sprite is active but hidden, so nothing shows during the first second before frame 2
		// appears.
		m_spriteCount.Hide( true );

		m_eCountingState = COUNTING_STATE.Counting;
	}

	private void Counting()
	{
		m_fTimer += Time.deltaTime;
		if( m_fTimer > 1f )
		{
			Reset();
			
			switch( m_iCount )
			{
				case 0 : m_spriteCount.Hide(false);	m_spriteCount.PlayAnim( 0 , 2 );	m_spriteCount.PauseAnim();	break;
				case 1 : 						m_spriteCount.PlayAnim( 0 , 1 );	m_spriteCount.PauseAnim();	break;
				case 2 : 						m_spriteCount.PlayAnim( 0 , 0 );	m_spriteCount.PauseAnim();	break;
				case 3 : m_spriteCount.Hide( true );	m_eCountingState = COUNTING_STATE.EndCounting;	return;
			}

			m_iCount++;
			m_fTimer = 0f;
			
			Singleton<InGameProc>.Instance.PlayEffectSound( INGAME_EFFECT_SOUND.Counting );
		}
		
		if( m_iCount > 0 )
		{
			// 연출 처리하는 부분.
			UpdateTranslate();
			
			// At 3.9 per second alpha falls from 1 to 0 in about 0.26 s, so the fade ends near the
			// next tick, where Reset restores it.
			if( m_fTimer > 0.75f )
			{
				UpdateAlphaDown();
				UpdateScale();
			}
		}
	}
	
	private void UpdateTranslate()
	{
		Vector3	vOffset	= m_tmCounting.localPosition;
		// Stops once y reaches 0, the target passed to SimpleFeedbackFloat.
		if( MathUtil.IsFloatValueEqual( vOffset.y , 0f ) == true )
		{
			return;
		}
		vOffset.y	= MathUtil.SimpleFeedbackFloat( vOffset.y , 0f , 10.5f , Time.deltaTime );
		
		m_tmCounting.localPosition	= vOffset;	
	}
	
	private void UpdateAlphaDown()
	{
		m_fAlpha -= Time.deltaTime * 3.9f;
		if( m_fAlpha < 0f )
		{
			m_fAlpha = 0f;
		}
		
		Color	cCounting	= Color.white;
		cCounting.a			= m_fAlpha;	
		m_spriteCount.SetColor( cCounting );
	}

	private void UpdateScale()
	{
		Vector3	vScale	= m_tmCounting.localScale;
		if( MathUtil.IsFloatValueEqual( vScale.y , 2f ) == true )
		{
			return;
		}
		
		vScale.x	= MathUtil.SimpleFeedbackFloat( vScale.x , 2f , 9f , Time.deltaTime );
		// Only x is stepped; y copies it and z stays as Reset left it.
		vScale.y	= vScale.x;
		m_tmCounting.localScale	= vScale;
	}
	
	private void EndCounting()
	{
		m_spriteCount.gameObject.SetActive( false );

		m_eCountingState = COUNTING_STATE.Idle;
		
		Singleton<InGameProc>.Instance.ChangeFishingState( FISHING_STATE.Hooking );
	}
	
/////

	#endregion
}
