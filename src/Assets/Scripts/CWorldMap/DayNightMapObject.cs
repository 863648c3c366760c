//----------------------------------------------
//------- 기능별로 오브젝트가 존재하는 맵의 경우 
//------- 매터리얼의 수가 많아지면 배치 횟수가 많아짐. 
//------- 메모리에 효율적인 환경을 위함. 오브젝트들 정리
//----------------------------------------------
using UnityEngine;

/// <summary>
/// Shows and hides the map's day and night object groups as the day-night state changes, tints the
/// vertex-lit groups with the main light colour, and moves the moon during the night. Init must be
/// called before the first Update, because Start is empty and Update reads the InGameProc that Init
/// caches.
/// </summary>
public class DayNightMapObject : MonoBehaviour
{
	
	
	// Materials
	// Day / Night Objects
	
	int m_iDayMtrlNum;
	int m_iNightMtrlNum;
	int m_iAllDayMtrlNum;
	
	
	
	Material m_mtrlMoonObj;
	
	/// <summary>
	/// One material per direct child of the group, in child order. A slot stays null when the child
	/// is missing, and the tint loops skip null slots.
	/// </summary>
	Material[] m_mtrlDayObjVt;
	Material[] m_mtrlNightObjVt;
	Material[] m_mtrlAllDayObjVt;
	

	// Flags
	bool m_bDayObjOn;
	/// <summary>
	/// The ...On flags hold whether a group is shown now, so SetActive runs only when the state
	/// crosses into or out of the group's phases, not every frame.
	/// </summary>
	bool m_bNightObjOn;

	/// <summary>
	/// The m_bIs... flags record that Init found the group under the map; Update calls a group's
	/// handler only when its flag is set.
	/// </summary>
	bool m_bIsDayObject;
	bool m_bIsNightObject;

	bool m_bDayObjVtOn;
	bool m_bNightObjVtOn;
	
	bool m_bIsDayObjectVt;
	bool m_bIsNightObjectVt;

	bool m_bMoonObjOn;

	/// <summary>
	/// True means the moon rises from below toward y 5; false means it sinks from y 5 toward y -1.
	/// It is rerolled each night.
	/// </summary>
	bool m_bMoonObjUp = true;
	
	float m_fMoonLerpT;
	float m_fMoonFadeAwayTime;
	
	/// <summary>
	/// Set by Init when the all-day group exists and cleared after the first steady-phase tint, so
	/// the steady phases retint only once.
	/// </summary>
	bool m_bInitAllDayMtrl;
	bool m_bIsAllDayObjectVt;
	
	
	

	Vector3 m_vStartMoonPos;
	Vector3 m_vEndMoonPos;
	

	// Transforms
	Transform m_tmMainLight;

	Transform m_tmDayObject;
	Transform m_tmNightObject;

	Transform m_tmDayObjectVt;
	Transform m_tmNightObjectVt;
	Transform m_tmAllDayObjectVt;

	Transform m_tmMoonObject;
	
	
	
	
	
	DAY_NIGHT_CYCLE m_eDNCycle;
	
	InGameProc m_InGameProc;




	
	void Start () 
	{
	}

	public void Init( )
	{
		m_bDayObjOn = false;
		m_bNightObjOn = false;

		m_bDayObjVtOn = false;
		m_bNightObjVtOn = false;

		m_bIsDayObject = false;
		m_bIsNightObject = false;

		m_bIsDayObjectVt = false;
		m_bIsNightObjectVt = false;

		m_bIsAllDayObjectVt = false;




		// The map root, main light and day-night cycle all come from this singleton, so m_objMap
		// must already be assigned when Init runs.
		m_InGameProc = Singleton< InGameProc >.Instance;

		m_tmMainLight = m_InGameProc.m_tmMainLight;



		// Each group is found by child name. A found group starts hidden and gets its flag set; a
		// missing one leaves the flag false and the transform null.
		if ( UnityUtil.GetChild( m_InGameProc.m_objMap.transform, "feb_dayobj", out m_tmDayObject ) )
		{
			m_bIsDayObject = true;
			m_tmDayObject.gameObject.SetActive ( false );
		}
		else
		{
			m_tmDayObject = null;
		}



		if ( UnityUtil.GetChild( m_InGameProc.m_objMap.transform, "feb_nightobj", out m_tmNightObject ) )
		{
			if ( m_tmNightObject )
			{
				// The moon material is switched to an alpha shader so that InitMoonObject and
				// UpdateMoonFadeAway can drive its _Alpha.
				UnityUtil.GetChild( m_InGameProc.m_objMap.transform, "feb_moon001", out m_tmMoonObject );

				if ( m_tmMoonObject )
				{
					m_mtrlMoonObj = m_tmMoonObject.renderer.material;
					m_mtrlMoonObj.shader = Shader.Find( "Custom/WC_UnlitAlpha" );
				}
				else
				{
					m_mtrlMoonObj = null;
				}
			}


			m_bIsNightObject = true;
			m_tmNightObject.gameObject.SetActive ( false );
		}
		else
		{
			m_tmNightObject = null;

		}


		if ( UnityUtil.GetChild( m_InGameProc.m_objMap.transform, "feb_dayobj_vt", out m_tmDayObjectVt ) )
		{
			m_bIsDayObjectVt = true;
			
			m_iDayMtrlNum = m_tmDayObjectVt.childCount;
			m_mtrlDayObjVt = new Material[ m_iDayMtrlNum ];



			GameObject lMtrlObj;
				for ( int i = 0; i < m_iDayMtrlNum; ++i )
				{
					lMtrlObj = m_tmDayObjectVt.GetChild( i ).gameObject;

					if ( lMtrlObj )
					{
						// Reading renderer.material gives this renderer its own material instance,
						// so the shader swap and later _Color tint affect only this child.
						m_mtrlDayObjVt[ i ] = lMtrlObj.renderer.material;
						m_mtrlDayObjVt[ i ].shader = Shader.Find( "Custom/WC_AlphaVertexLit" );
					}
					else
					{
						m_mtrlDayObjVt[ i ] = null;
					}
				}
			m_tmDayObjectVt.gameObject.SetActive ( false );
		}
		else
		{
			m_tmDayObjectVt = null;
		}



		if ( UnityUtil.GetChild( m_InGameProc.m_objMap.transform, "feb_nightobj_vt", out m_tmNightObjectVt ) )
		{
			m_bIsNightObjectVt = true;

			m_iNightMtrlNum = m_tmNightObjectVt.childCount;
			m_mtrlNightObjVt = new Material[ m_iNightMtrlNum ];



			
			GameObject lMtrlObj;
				for ( int i = 0; i < m_iNightMtrlNum; ++i )
				{
					lMtrlObj = m_tmNightObjectVt.GetChild( i ).gameObject;
					
					if ( lMtrlObj )
					{
						m_mtrlNightObjVt[ i ] = lMtrlObj.renderer.material;
						m_mtrlNightObjVt[ i ].shader = Shader.Find( "Custom/WC_AlphaVertexLit" );
					}
					else
					{
						m_mtrlNightObjVt[ i ] = null;
					}
				}
			m_tmNightObjectVt.gameObject.SetActive ( false );
		}
		else
		{
			m_tmNightObjectVt = null;
		}



		// Unlike the other groups, the all-day group stays active from the start; only its tint
		// follows the cycle.
		if ( UnityUtil.GetChild( m_InGameProc.m_objMap.transform, "feb_alldayobj_vt", out m_tmAllDayObjectVt ) )
		{
			m_bInitAllDayMtrl = true;

			m_bIsAllDayObjectVt = true;
			
			m_iAllDayMtrlNum = m_tmAllDayObjectVt.childCount;
			m_mtrlAllDayObjVt = new Material[ m_iAllDayMtrlNum ];
			
			
			
			GameObject lMtrlObj;
				for ( int i = 0; i < m_iAllDayMtrlNum; ++i )
				{
					lMtrlObj = m_tmAllDayObjectVt.GetChild( i ).gameObject;
					
					if ( lMtrlObj )
					{
						m_mtrlAllDayObjVt[ i ] = lMtrlObj.renderer.material;
						m_mtrlAllDayObjVt[ i ].shader = Shader.Find( "Custom/WC_AlphaVertexLit" );
					}
					else
					{
						m_mtrlAllDayObjVt[ i ] = null;
					}
				}
			m_tmAllDayObjectVt.gameObject.SetActive ( true );
		}
		else
		{
			m_tmAllDayObjectVt = null;
			m_bInitAllDayMtrl = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_eDNCycle = m_InGameProc.m_DayNightCycle.GetDayNightState(); 
		
		
		
		if ( m_bIsDayObject )
		{
			UpdateDayObject();
		}
		
		if ( m_bIsNightObject )
		{
			UpdateNightObject();
		}
		
		
		if ( m_bIsDayObjectVt )
		{
			UpdateDayObjectVt();
		}
		
		if ( m_bIsNightObjectVt )
		{
			UpdateNightObjectVt();
		}



		if ( m_bIsAllDayObjectVt )
		{
			UpdateAllDayObjectVt();
		}


	}



	/// <summary>
	/// Day objects show from StartDayTime through DayToSunset. Any other state, including
	/// StartSunsetTime and SunsetTime, hides them.
	/// </summary>
	void UpdateDayObject()
	{
		switch( m_eDNCycle )
		{
		case DAY_NIGHT_CYCLE.StartDayTime		:
		case DAY_NIGHT_CYCLE.DayTime			:
		case DAY_NIGHT_CYCLE.StartDayToSunset	:
		case DAY_NIGHT_CYCLE.DayToSunset		:
			if ( !m_bDayObjOn )
			{
				m_bDayObjOn = true;
				
				if ( m_tmDayObject )
				{
					m_tmDayObject.gameObject.SetActive ( true );
				}
				
			}
			break;
		default :
			if ( m_bDayObjOn )
			{
				m_bDayObjOn = false;
				
				if ( m_tmDayObject )
				{
					m_tmDayObject.gameObject.SetActive ( false );
				}
				
			}
			break;
		}
	}
	
	/// <summary>
	/// Night objects show in the six states from StartSunsetToNight through NightToNextDay. The
	/// moon is reset once on entering them and stops moving in any other state.
	/// </summary>
	void UpdateNightObject()
	{
		switch( m_eDNCycle )
		{
		case DAY_NIGHT_CYCLE.StartSunsetToNight	:
		case DAY_NIGHT_CYCLE.SunsetToNight		:
		case DAY_NIGHT_CYCLE.StartNightTime		:
		case DAY_NIGHT_CYCLE.NightTime			:
		case DAY_NIGHT_CYCLE.StartNightToNextDay	:
		case DAY_NIGHT_CYCLE.NightToNextDay		:
			if ( !m_bNightObjOn )
			{
				m_bNightObjOn = true;

				if ( m_tmNightObject )
				{
					m_tmNightObject.gameObject.SetActive ( true );
					m_bMoonObjOn = false;
					
					if ( m_tmMoonObject )
					{
						InitMoonObject();
					}	
				}
				
			}
			break;
		default :
			if ( m_bNightObjOn )
			{
				m_bNightObjOn = false;
				
				if ( m_tmNightObject )
				{
					m_tmNightObject.gameObject.SetActive ( false );
				}
			}

			m_bMoonObjOn = false;
			break;
		}
		
		// The moon moves on every night frame and, only in NightToNextDay, also fades.
		if ( m_bMoonObjOn )
		{
			UpdateMoonObject();
			
			if ( m_eDNCycle == DAY_NIGHT_CYCLE.NightToNextDay )
			{
				UpdateMoonFadeAway();
			}
		}
	}
	
	void InitMoonObject()
	{
		m_bMoonObjOn = true;
		
		m_fMoonLerpT = 0.0f;
		m_fMoonFadeAwayTime = 0.0f;
		
		if ( m_mtrlMoonObj )
		{
			m_mtrlMoonObj.SetFloat( "_Alpha", 1.0f );
		}
		
		// Range over ints excludes 10, so f is 0 to 9 and the rising path is taken when f is 0 to
		// 6, about 70% of nights.
		int f = Random.Range( 0, 10 );

		if (f < 7)
						m_bMoonObjUp = true;
		else
			m_bMoonObjUp = false;


		if ( m_bMoonObjUp )
		{
			m_vEndMoonPos.x = 0.0f;
			m_vEndMoonPos.y = 5.0f;
			m_vEndMoonPos.z = 14.0f;
		}
		else
		{
			m_vEndMoonPos.x = 0.0f;
			m_vEndMoonPos.y = -1.0f;
			m_vEndMoonPos.z = 14.0f;
		}

		// Returning to the same map page and location resumes from the stored position so the moon
		// does not jump. This path leaves the end x at 0.
		if ( WorldMapData.nSelMapPage != -1 && WorldMapData.nSelLocIndex != -1 )
		{
			if( WorldMapData.nPrevMapPage == WorldMapData.nSelMapPage && WorldMapData.nPrevLocIdx == WorldMapData.nSelLocIndex )
			{
				m_vStartMoonPos = MapEnvData.vCurrMoonPos;
				m_tmMoonObject.position = MapEnvData.vCurrMoonPos;
				return;
			}
		}

		m_vStartMoonPos.x = Random.Range( -5.0f, 5.0f );

		if ( m_bMoonObjUp )
		{
			m_vStartMoonPos.y = -1.5f;
		}
		else
		{
			m_vStartMoonPos.y = 5.0f;
		}

		// The end x lands on the opposite side of the start. For example, a start x of -2 gives an
		// end x between 1.5 and 3.5.
		if ( m_vStartMoonPos.x < 0.0f )
		{
			m_vEndMoonPos.x = Random.Range( 1.5f, 3.5f );
		}
		else
		{
			m_vEndMoonPos.x = Random.Range( -3.5f, -1.5f );
		}
		
		m_tmMoonObject.position = m_vStartMoonPos;
		
		MapEnvData.vCurrMoonPos = m_vStartMoonPos;
	}
	
	void UpdateMoonObject()
	{
		// At 0.002 per second, T reaches 1.0, the end point, after 500 seconds of night.
		m_fMoonLerpT += Time.deltaTime * 0.002f;
		
		Vector3 v = m_tmMoonObject.position;
		
		v.x = m_vStartMoonPos.x + ( m_vEndMoonPos.x - m_vStartMoonPos.x ) * m_fMoonLerpT;
		v.y = m_vStartMoonPos.y + ( m_vEndMoonPos.y - m_vStartMoonPos.y ) * m_fMoonLerpT;
		v.z = 14.0f;
		
		m_tmMoonObject.position = v;
		
		// Stored every frame so that the resume path in InitMoonObject sees the latest position.
		MapEnvData.vCurrMoonPos = v;
	}
	
	void UpdateMoonFadeAway()
	{
		if ( m_mtrlMoonObj )
		{
			// Alpha falls from 1 by 0.1 per second and reaches 0 after 10 seconds in
			// NightToNextDay, where it is held.
			m_fMoonFadeAwayTime += Time.deltaTime * 0.1f;
			
			float f = 1.0f - m_fMoonFadeAwayTime;
			
			if ( f < 0.0f )
			{
				f = 0.0f;
			}
			
			m_mtrlMoonObj.SetFloat( "_Alpha", f );
		}
	}
	
	void UpdateDayObjectVt()
	{
		switch( m_eDNCycle )
		{
		case DAY_NIGHT_CYCLE.StartDayTime		:
		case DAY_NIGHT_CYCLE.DayTime			:
		case DAY_NIGHT_CYCLE.StartDayToSunset	:
		case DAY_NIGHT_CYCLE.DayToSunset		:
			if ( !m_bDayObjVtOn )
			{
				m_bDayObjVtOn = true;
				
				if ( m_tmDayObjectVt )
				{
					m_tmDayObjectVt.gameObject.SetActive ( true );
				}
			}
			break;
		default :
			if ( m_bDayObjVtOn )
			{
				m_bDayObjVtOn = false;
				
				if ( m_tmDayObjectVt )
				{
					m_tmDayObjectVt.gameObject.SetActive ( false );
				}
			}
			break;
		}
		
		// While shown, each material's _Color follows the main light colour every frame.
		if ( m_bDayObjVtOn )
		{
			for ( int i = 0; i < m_iDayMtrlNum; ++ i )
			{
				if ( m_mtrlDayObjVt[ i ] )
				{
					m_mtrlDayObjVt[ i ].SetColor( "_Color", m_tmMainLight.light.color );
				}
			}
		}
	}
	
	void UpdateNightObjectVt()
	{
		switch( m_eDNCycle )
		{
		case DAY_NIGHT_CYCLE.StartSunsetToNight	:
		case DAY_NIGHT_CYCLE.SunsetToNight		:
		case DAY_NIGHT_CYCLE.StartNightTime		:
		case DAY_NIGHT_CYCLE.NightTime			:
		case DAY_NIGHT_CYCLE.StartNightToNextDay:
		case DAY_NIGHT_CYCLE.NightToNextDay		:
			if ( !m_bNightObjVtOn )
			{
				m_bNightObjVtOn = true;
				
				if ( m_tmNightObjectVt )
				{
					m_tmNightObjectVt.gameObject.SetActive ( true );
				}
			}
			break;
		default :
			if ( m_bNightObjVtOn )
			{
				m_bNightObjVtOn = false;
				
				if ( m_tmNightObjectVt )
				{
					m_tmNightObjectVt.gameObject.SetActive ( false );
				}
			}
			break;
		}
		
		if ( m_bNightObjVtOn )
		{
			for ( int i = 0; i < m_iNightMtrlNum; ++ i )
			{
				if ( m_mtrlNightObjVt[ i ] )
				{
					m_mtrlNightObjVt[ i ].SetColor( "_Color", m_tmMainLight.light.color );
				}
			}
		}
	}



	/// <summary>
	/// Retints every frame in the three transition phases and once in the steady Day, Sunset and
	/// Night phases. For example, Init during DayTime tints once, DayToSunset tints each frame, and
	/// SunsetTime then skips because the flag is already cleared.
	/// </summary>
	void UpdateAllDayObjectVt()
	{
		switch( m_eDNCycle )
		{
		case DAY_NIGHT_CYCLE.StartDayTime		:
		case DAY_NIGHT_CYCLE.DayTime			:
			if ( m_bInitAllDayMtrl )
			{
				UpdateAllDayObjVtMtrl();
				m_bInitAllDayMtrl = false;
			}
			break;
		case DAY_NIGHT_CYCLE.StartDayToSunset	:
		case DAY_NIGHT_CYCLE.DayToSunset		:
				UpdateAllDayObjVtMtrl();
			break;
		case DAY_NIGHT_CYCLE.StartSunsetTime	:
		case DAY_NIGHT_CYCLE.SunsetTime			:
			if ( m_bInitAllDayMtrl )
			{
				UpdateAllDayObjVtMtrl();
				m_bInitAllDayMtrl = false;
			}
			break;
		case DAY_NIGHT_CYCLE.StartSunsetToNight	:
		case DAY_NIGHT_CYCLE.SunsetToNight		:
			UpdateAllDayObjVtMtrl();
			break;
		case DAY_NIGHT_CYCLE.StartNightTime		:
		case DAY_NIGHT_CYCLE.NightTime			:
			if ( m_bInitAllDayMtrl )
			{
				UpdateAllDayObjVtMtrl();
				m_bInitAllDayMtrl = false;
			}
			break;
		case DAY_NIGHT_CYCLE.StartNightToNextDay	:
		case DAY_NIGHT_CYCLE.NightToNextDay		:
			UpdateAllDayObjVtMtrl();
			break;
		default : 
			break;
		}
	}



	void UpdateAllDayObjVtMtrl()
	{
		for ( int i = 0; i < m_iAllDayMtrlNum; ++ i )
		{
			if ( m_mtrlAllDayObjVt[ i ] )
			{
				m_mtrlAllDayObjVt[ i ].SetColor( "_Color", m_tmMainLight.light.color );
			}
		}
	}
}
