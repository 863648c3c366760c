/*
 * Plays a fireworks show during the night phases of the day-night cycle. Init loads five particle
 * prefabs. Each frame, UpdateDayNightCycle arms or stops the show, and while it is armed a
 * four-state machine (Idle, Start, Play, Stop), run through a delegate table, decides when to
 * fire. The Start state launches five self-restarting coroutines, one per emitter, which the Stop
 * state and StopFireWorks end by name.
 */
using UnityEngine;
using System.Collections;

public class FireWorkObject : MonoBehaviour
{
	int m_iFireworksNum;
	
	
	
	bool m_bFireworksOn;
	
	
	
	ParticleSystem[] m_FireworksPtc;
	
	int[] m_iTakenIdx;
	
	
	float m_fIdleTime;
	float m_fPlayTime;
	float m_fAccumTime;
	
	
	
	Transform[] m_tmParticle;
	
	InGameProc m_InGameProc;
	
	FIREWORKS_STATE m_eFireWorksState;
	
	delegate void FireWorksFunc( );
	/// <summary>
	/// Indexed by the integer value of m_eFireWorksState, so the order assigned in Start must match
	/// the FIREWORKS_STATE values.
	/// </summary>
	FireWorksFunc[] m_delFireWorksFunc;
	
	
	void Start()
	{
		Init();
		
		
		m_eFireWorksState = FIREWORKS_STATE.Idle;
		
		
		m_delFireWorksFunc = new FireWorksFunc[ 4 ];
		
		m_delFireWorksFunc[ 0 ] = UpdateIdle;
		m_delFireWorksFunc[ 1 ] = UpdateStart;
		m_delFireWorksFunc[ 2 ] = UpdatePlay;
		m_delFireWorksFunc[ 3 ] = UpdateStop;
	}
	
	
	void OnDestroy()
	{
		StopFireWorks();
	}
	
	void StopFireWorks()
	{
		
		for ( int i = 0; i < m_iFireworksNum; ++i )
		{
			if ( m_FireworksPtc[ i ] )
			{
				m_FireworksPtc[ i ].Stop();
			}
		}

		StopCoroutine( "TimeToPlay01" );
		StopCoroutine( "TimeToPlay02" );
		StopCoroutine( "TimeToPlay03" );
		StopCoroutine( "TimeToPlay04" );
		StopCoroutine( "TimeToPlay05" );
	}
	void Init()
	{
		m_fIdleTime = 0.0f;
		m_fPlayTime = 0.0f;
		m_fAccumTime = 0.0f;
		
		m_iFireworksNum = 5;
		
		m_bFireworksOn = false;
		
		m_iTakenIdx = new int[ m_iFireworksNum ];
		
		m_tmParticle = new Transform[ m_iFireworksNum ];
		m_FireworksPtc = new ParticleSystem[ m_iFireworksNum ];
		
		GameObject objParticle;
		GameObject objParticleEmitter;
		
		
		for ( int i = 0; i < m_iFireworksNum; ++i )
		{
			m_iTakenIdx[ i ] = i;
			// The three-digit suffix makes i 0 load feb_firew001 and i 4 load feb_firew005.
			string szName = string.Format( "{0}{1:000}", "Effect/Prefabs/feb_firew", i + 1 );
			
			objParticle = Instantiate( Resources.Load( szName ) ) as GameObject;
			
			if ( !objParticle )
			{
				if ( D.L ) Debug.LogError( "Load Particle Object Failed!" );
				continue;
			}


			m_tmParticle[ i ] = objParticle.transform;


			// The ParticleSystem sits on the prefab's first child. The prefab root stays inactive
			// until night.
			objParticleEmitter = m_tmParticle[ i ].GetChild( 0 ).gameObject;

			if ( !objParticleEmitter )
			{
				if ( D.L ) Debug.LogError( "Load Particle Child Object Failed!" );
				continue;
			}
			
			m_FireworksPtc[ i ] =  objParticleEmitter.GetComponent<ParticleSystem>();
			m_tmParticle[ i ].gameObject.SetActive ( false );
		}

		m_InGameProc = Singleton< InGameProc >.Instance;
	}
	
	void Update()
	{
		UpdateDayNightCycle();
		
		
		
		if ( m_bFireworksOn )
		{
			m_delFireWorksFunc[ ( int ) m_eFireWorksState ]();
		}
	}
	
	void UpdateDayNightCycle()
	{
		DAY_NIGHT_CYCLE eCurrState = m_InGameProc.m_DayNightCycle.GetDayNightState();
		
		switch( eCurrState )
		{
		case DAY_NIGHT_CYCLE.StartSunsetToNight	:
		case DAY_NIGHT_CYCLE.SunsetToNight		:
		case DAY_NIGHT_CYCLE.StartNightTime		:
		case DAY_NIGHT_CYCLE.NightTime			:
		case DAY_NIGHT_CYCLE.StartNightToNextDay	:
		case DAY_NIGHT_CYCLE.NightToNextDay		:
			if ( !m_bFireworksOn )
			{
				m_fPlayTime = 0.0f;
				m_fAccumTime = 0.0f;
				// Entering night arms the show. The first burst waits a random 60 to 180 seconds,
				// and all five prefabs are placed at z 12 and activated.
				m_fIdleTime = Random.Range( 60.0f, 180.0f );
				m_bFireworksOn = true;
				m_eFireWorksState = FIREWORKS_STATE.Idle;
				
				for ( int i = 0; i < m_iFireworksNum; ++i )
				{
					m_tmParticle[ i ].position = new Vector3( 0.0f, 0.0f, 12.0f );
					m_tmParticle[ i ].gameObject.SetActive ( true );
				}
			}
			break;
		default :
			// Leaving night stops the emitters and coroutines; the next night rearms with a fresh
			// idle wait.
			if ( m_bFireworksOn )
			{
				StopFireWorks();
				m_bFireworksOn = false;
			}
			break;
		}
	}
	
	void UpdateIdle()
	{
		m_fAccumTime += Time.deltaTime;
		
		if ( m_fAccumTime < m_fIdleTime )
		{
			return;
		}
		
		// If it is raining once the wait is over, the timer restarts and the show waits another
		// full idle period.
		if ( m_InGameProc.m_WeatherObject.IsRaining() )
		{
			m_fAccumTime = 0.0f;
			
			return;
		}
		
		
		m_eFireWorksState = FIREWORKS_STATE.Start;
	}
	
	void UpdateStart()
	{
		m_fAccumTime = 0.0f;
		// The show lasts a random 30 to 45 seconds. The emitters start staggered about a second
		// apart, between 0.5 and 5 seconds in.
		m_fPlayTime = Random.Range( 30.0f, 45.0f );

		StartCoroutine( "TimeToPlay01", Random.Range( 0.5f, 1.0f ) );
		StartCoroutine( "TimeToPlay02", Random.Range( 1.5f, 2.0f ) );
		StartCoroutine( "TimeToPlay03", Random.Range( 2.5f, 3.0f ) );
		StartCoroutine( "TimeToPlay04", Random.Range( 3.5f, 4.0f ) );
		StartCoroutine( "TimeToPlay05", Random.Range( 4.5f, 5.0f ) );

		m_eFireWorksState = FIREWORKS_STATE.Play;
	}
	
	void UpdatePlay()
	{
		m_fAccumTime += Time.deltaTime;
		
		if ( m_fAccumTime < m_fPlayTime )
		{
			return;
		}
		
		m_eFireWorksState = FIREWORKS_STATE.Stop;
	}
	
	void UpdateStop()
	{
		m_fAccumTime = 0.0f; 
		
		// A later show in the same night waits 1800 seconds.
		m_fIdleTime = 1800.0f;
		
		for ( int i = 0; i < m_iFireworksNum; ++i )
		{
			m_FireworksPtc[ i ].Stop();
		}

		StopCoroutine( "TimeToPlay01" );
		StopCoroutine( "TimeToPlay02" );
		StopCoroutine( "TimeToPlay03" );
		StopCoroutine( "TimeToPlay04" );
		StopCoroutine( "TimeToPlay05" );


		m_eFireWorksState = FIREWORKS_STATE.Idle;
	}

	
	/// <summary>
	/// Waits, fires emitter 0, then restarts itself by name with a 2.5 to 3.9 second delay. It
	/// loops until StopCoroutine with its name ends it; TimeToPlay02 to 05 do the same for emitters
	/// 1 to 4.
	/// </summary>
	IEnumerator TimeToPlay01( float fWaitTime )
	{
		yield return new WaitForSeconds( fWaitTime );
		
		m_FireworksPtc[ 0 ].Play();

		float fNextTime = Random.Range( 2.5f, 3.9f );

		StartCoroutine( "TimeToPlay01", fNextTime );
	}
	
	IEnumerator TimeToPlay02( float fWaitTime )
	{
		yield return new WaitForSeconds( fWaitTime );
		
		m_FireworksPtc[ 1 ].Play();
		
		float fNextTime = Random.Range( 2.5f, 3.9f );
		
		StartCoroutine( "TimeToPlay02", fNextTime );
	}
	
	IEnumerator TimeToPlay03( float fWaitTime )
	{
		yield return new WaitForSeconds( fWaitTime );
		
		m_FireworksPtc[ 2 ].Play();
		
		float fNextTime = Random.Range( 2.5f, 3.9f );
		
		StartCoroutine( "TimeToPlay03", fNextTime );
	}
	
	IEnumerator TimeToPlay04( float fWaitTime )
	{
		yield return new WaitForSeconds( fWaitTime );
		
		m_FireworksPtc[ 3 ].Play();
		
		float fNextTime = Random.Range( 2.5f, 3.9f );
		
		StartCoroutine( "TimeToPlay04", fNextTime );
	}
	
	IEnumerator TimeToPlay05( float fWaitTime )
	{
		yield return new WaitForSeconds( fWaitTime );
		
		m_FireworksPtc[ 4 ].Play();
		
		float fNextTime = Random.Range( 2.5f, 3.9f );
		
		StartCoroutine( "TimeToPlay05", fNextTime );
	}
}
