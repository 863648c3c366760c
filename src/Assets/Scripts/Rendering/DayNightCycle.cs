/*
 * Runs an hourly day, sunset and night cycle over the sky material, main light, far-object
 * materials, water mesh and fishing lights, and plays lightning flashes at night. Every frame,
 * Update calls UpdateCycle, which maps the wall-clock seconds within the hour, shifted by a
 * per-map offset, to a phase and sets a Start state. The handler table then runs that state. Start
 * handlers call SetDayNightCycle to load textures and set lights at blend 0, and transition states
 * blend them over m_fChangeTime seconds. The night state drives a second handler table for
 * lightning. In cheat mode the clock is ignored and ChangeNextState advances the phases.
 */
using UnityEngine;

public class DayNightCycle : MonoBehaviour
{
  /// <summary>
  /// Indexes into m_iTimeTotal; each entry is the second within the hour at which that phase ends,
  /// and Max sizes the array.
  /// </summary>
  private enum TIME_TOTAL
  {
    EndDayTime,
    EndDayToSunset,
    EndSunsetTime,
    EndSunsetToNight,
    EndNightTime,
    EndNightToNextDay,

    Max,
  }

  /// <summary>
  /// One-shot flag set by InitSkyTexture, so the next LoadSkyTexture call keeps the textures it
  /// chose instead of shifting them.
  /// </summary>
  private bool m_bInitSkyTexture          = false;
  private float m_fRestSec                = 0.0f;
  /// <summary>
  /// Blend factor from 0 to 1 that InterpolateSky and the light interpolators share.
  /// </summary>
  private float m_fLerpT                  = 0.0f;
  /// <summary>
  /// Seconds spent so far in the current transition, reset by each transition's Start handler.
  /// </summary>
  private float m_fAccumTime              = 0.0f;
  /// <summary>
  /// Per-map offset in seconds that UpdateCycle subtracts from the wall-clock seconds within the
  /// hour.
  /// </summary>
  private int   m_iStartSec               = 0;
  private bool m_bCheat                   = false;
  /// <summary>
  /// True while a 10-second transition window is blending, so UpdateCycle stops re-reading the
  /// clock until UpdateInterpolation clears it.
  /// </summary>
  private bool m_bChangeTime              = false;
  /// <summary>
  /// Length of a transition blend in seconds; the normal setup sets it to 10, the width of each
  /// transition window in m_iTimeTotal.
  /// </summary>
  private float m_fChangeTime;
  private int[] m_iTimeTotal              = null;


  private SpriteTexObject m_SpriteTexObj  = null;
  private int m_iMeshNum                  = 0;
  /// <summary>
  /// Water mesh index last applied; -1 guarantees that the first SetDayNightCycle swaps in a mesh.
  /// </summary>
  private int m_iOldMeshIdx;
  /// <summary>
  /// Wave meshes indexed 0 to 4, loaded by InitWaterSurface; null slots are skipped whenever a swap
  /// is made.
  /// </summary>
  private Mesh[] m_meshWater              = null;
  private MeshFilter m_meshfilterWater    = null;

  /// <summary>
  /// Number of light table entries, used as the modulus when an entry blends toward the next one.
  /// </summary>
  private int m_iLitTransNum              = 0;
  /// <summary>
  /// Light table entry for the current phase; interpolation blends from it toward entry (m_iLitIdx
  /// + 1) % m_iLitTransNum.
  /// </summary>
  private int m_iLitIdx                   = 0;
  private Transform m_tmMainLight         = null;
  private Transform m_tm1stLandingLight   = null;
  private Transform m_tm2ndLandingLight   = null;

  /// <summary>
  /// Lotus light color, written only by InterpolateLotusLightClr from the same light index and
  /// blend factor.
  /// </summary>
  public Color m_clrLotus;

  private int m_iFarMtrlNum               = 0;
  private Transform m_tmFarObject         = null;
  /// <summary>
  /// One material per child of m_tmFarObject, in child order; null entries are skipped when colors
  /// are applied.
  /// </summary>
  private Material[] m_mtrlFarObject      = null;

  private Material m_mtrlSky              = null;
  private Texture2D m_texCurrSky          = null;
  /// <summary>
  /// Sky texture that the blend moves toward; LoadSkyTexture moves it into the current slot at the
  /// next phase change.
  /// </summary>
  private Texture2D m_texNextSky          = null;
  private InGameProc m_InGameProc         = null;

  /// <summary>
  /// Current cycle state, which Update uses as the index into m_delUpdateDNFunc.
  /// </summary>
  private DAY_NIGHT_CYCLE m_eDNState;
  /// <summary>
  /// Written by SetDayNightState together with m_eDNState and compared in UpdateCycle to decide
  /// whether the sky textures are rebuilt.
  /// </summary>
  private DAY_NIGHT_CYCLE m_ePrevDNState;
  /// <summary>
  /// Handler per DAY_NIGHT_CYCLE value; entries are only assigned for the twelve Start and steady
  /// states.
  /// </summary>
  private UpdateDNCycleFunc[] m_delUpdateDNFunc =  null;

  // 번개 처리
  private Color m_colorLightning;
  /// <summary>
  /// Main light color last set by InterpolateLightColor; a lightning flash fades back to this
  /// color.
  /// </summary>
  private Color m_colorMainLight;
  /// <summary>
  /// Random delay in seconds before a bolt fires, chosen by SetLightningFlash.
  /// </summary>
  private float m_fLightningTime    = 0.0f;
  /// <summary>
  /// Timer shared by the StartBolt, StartLightning and Lightning states; each reset puts it back to
  /// 0.
  /// </summary>
  private float m_fLightningAccum   = 0.0f;
  /// <summary>
  /// Reciprocal of the flash fade length, so that accum * decay reaches 1 when the fade ends.
  /// </summary>
  private float m_fLightningDecay   = 0.0f;

  /// <summary>
  /// Current lightning state, which UpdateNightTime uses as the index into
  /// m_delUpdateLightningFunc.
  /// </summary>
  private LIGHTNING_STATE m_eLightningState;
  private UpdateLightningFunc[] m_delUpdateLightningFunc = null;

  //============================================================

  //============================================================
  // mono
  private void Start()
  {
    // Start resets the state to Invalid, so Update stays idle until an init method sets a state;
    // an init call made before Start runs would be overwritten here.
    m_eDNState      = DAY_NIGHT_CYCLE.Invalid;
    m_ePrevDNState  = DAY_NIGHT_CYCLE.Invalid;

    // Each state indexes its own handler; for example, UpdateStartDayTime runs once, then switches
    // to DayTime, whose handler does nothing.
    m_delUpdateDNFunc = new UpdateDNCycleFunc[(int)DAY_NIGHT_CYCLE.Max];
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.StartDayTime]        = UpdateStartDayTime;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.DayTime]             = UpdateDayTime;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.StartDayToSunset]    = UpdateStartDayToSunset;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.DayToSunset]         = UpdateDayToSunset;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.StartSunsetTime]     = UpdateStartSunsetTime;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.SunsetTime]          = UpdateSunsetTime;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.StartSunsetToNight]  = UpdateStartSunsetToNight;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.SunsetToNight]       = UpdateSunsetToNight;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.StartNightTime]      = UpdateStartNightTime;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.NightTime]           = UpdateNightTime;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.StartNightToNextDay] = UpdateStartNightToNextDay;
    m_delUpdateDNFunc[(int)DAY_NIGHT_CYCLE.NightToNextDay]      = UpdateNightToNextDay;

    // Lightning stays off until UpdateStartNightTime sets it to Idle.
    m_eLightningState = LIGHTNING_STATE.Invalid;

    m_delUpdateLightningFunc = new UpdateLightningFunc[(int)LIGHTNING_STATE.Max];
    m_delUpdateLightningFunc[(int)LIGHTNING_STATE.Idle]           = UpdateIdle;
    m_delUpdateLightningFunc[(int)LIGHTNING_STATE.StartBolt]      = UpdateStartBolt;
    m_delUpdateLightningFunc[(int)LIGHTNING_STATE.StartLightning] = UpdateStartLightning;
    m_delUpdateLightningFunc[(int)LIGHTNING_STATE.Lightning]      = UpdateLightning;
    m_delUpdateLightningFunc[(int)LIGHTNING_STATE.EndLightning]   = UpdateEndLightning;
  }

  //============================================================
  // init
  private void InitCurrDayNightState()
  {
    // Picks a Start state from the wall clock's minutes and seconds alone, without subtracting
    // m_iStartSec, using the same thresholds as UpdateCycle.
    System.DateTime cr_time = System.DateTime.Now;
    int iHourSec   = cr_time.Minute * 60 + cr_time.Second;

    // 낮일때 
    if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndDayTime])
    {
      SetDayNightState(DAY_NIGHT_CYCLE.StartDayTime);
    }
    // 해질때 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndDayToSunset])
    {
      SetDayNightState(DAY_NIGHT_CYCLE.StartDayToSunset);
    }
    // 노울때 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndSunsetTime])
    {
      SetDayNightState(DAY_NIGHT_CYCLE.StartSunsetTime);
    }
    // 해가 지는 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndSunsetToNight])
    {
      SetDayNightState(DAY_NIGHT_CYCLE.StartSunsetToNight);
    }
    // 밤일때 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndNightTime])
    {
      SetDayNightState(DAY_NIGHT_CYCLE.StartNightTime);
    }
    // 밤에서 낮이 시작할때 
    else
    {
      SetDayNightState(DAY_NIGHT_CYCLE.StartNightToNextDay);
    }
  }

  public void InitSetting()
  {
    m_bCheat = false;
    m_bInitSkyTexture = false;
    m_bChangeTime = false;
    m_fChangeTime = 10.0f;
    m_eDNState    = DAY_NIGHT_CYCLE.Max;
    // Evaluates left to right as ((page % 4) * 15 % 60) * 60; for page 2: 2 * 15 = 30 minutes, or
    // 1800 seconds; for page 5: 1 * 15 gives 900 seconds.
    m_iStartSec   = WorldMapData.nSelMapPage % 4 * 15 % 60 * 60;

    // Phase layout in seconds: day is 0 to 1199, day to sunset is 1200 to 1209, sunset is 1210 to
    // 2399, sunset to night is 2400 to 2409, night is 2410 to 3589, and night to day is 3590 to
    // 3599.
    m_iTimeTotal    = new int[(int)TIME_TOTAL.Max];
    m_iTimeTotal[(int)TIME_TOTAL.EndDayTime]        = 20 * 60;
    m_iTimeTotal[(int)TIME_TOTAL.EndDayToSunset]    = 20 * 60 + 10;

    m_iTimeTotal[(int)TIME_TOTAL.EndSunsetTime]     = 40 * 60;
    m_iTimeTotal[(int)TIME_TOTAL.EndSunsetToNight]  = 40 * 60 + 10;

    m_iTimeTotal[(int)TIME_TOTAL.EndNightTime]      = 59 * 60 + 50;
    m_iTimeTotal[(int)TIME_TOTAL.EndNightToNextDay] = 60 * 60 ;
  }

  // 테스트 체크 
  public void InitCheatSetting()
  {
    // Cheat mode makes UpdateCycle return at once, so the phase only changes through
    // ChangeNextState or an explicit SetDayNightState.
    m_bCheat            = true;
    m_bInitSkyTexture   = false;
    m_fAccumTime        = 0.0f;
    m_bChangeTime       = false;
    m_fChangeTime       = 10.0f;

    m_iTimeTotal = new int[(int)TIME_TOTAL.Max];
    // These values exceed any seconds-within-hour value (at most 3599), so no clock threshold is
    // ever crossed.
    m_iTimeTotal[(int)TIME_TOTAL.EndDayTime]        = 100000;
    m_iTimeTotal[(int)TIME_TOTAL.EndDayToSunset]    = 100000;
    m_iTimeTotal[(int)TIME_TOTAL.EndSunsetTime]     = 100000;
    m_iTimeTotal[(int)TIME_TOTAL.EndSunsetToNight]  = 100000;
    m_iTimeTotal[(int)TIME_TOTAL.EndNightTime]      = 100000;
    m_iTimeTotal[(int)TIME_TOTAL.EndNightToNextDay] = 100000;
  }

  public void InitDayNightCycle( bool bInGame )
  {
    // In game, the scene references come from the InGameProc singleton; otherwise they come from
    // the IntroMovie component on the MainCamera object.
    if( bInGame )
    {
      m_InGameProc        = Singleton<InGameProc>.Instance;
      m_mtrlSky           = m_InGameProc.m_tmSky.renderer.material;
      m_tmMainLight       = m_InGameProc.m_tmMainLight;
      m_SpriteTexObj      = m_InGameProc.m_SpriteTexObject;
      m_meshfilterWater   = ( m_InGameProc.m_tmWaterSurface.GetComponent< MeshFilter >() );
      m_tmFarObject       = m_InGameProc.m_tmFarObject;
      //여기서 조명 설정 
      m_tm1stLandingLight = m_InGameProc.m_tm1stLandingLight;
      m_tm2ndLandingLight = m_InGameProc.m_tm2ndLandingLight;
      // Starting intensity and grey color of the first landing light; UpdateFishLight overrides
      // the intensity per phase once a phase is set.
      m_tm1stLandingLight.light.intensity = 6.0f;
      m_tm1stLandingLight.light.color     = new Color( 0.7747f, 0.7747f, 0.7747f, 1.0f );
    }
    else
    {
      GameObject goCamera = GameObject.FindWithTag("MainCamera");
      IntroMovie movie    = goCamera.GetComponent<IntroMovie>();

      m_mtrlSky           = movie.m_tmSky.renderer.material;
      m_tmMainLight       = movie.m_tmMainLight;
      m_SpriteTexObj      = movie.m_SpriteTexObject;
      m_meshfilterWater   = (movie.m_tmWaterSurface.GetComponent< MeshFilter >());
      m_tmFarObject       = movie.m_tmFarObject;

      // intro에서도 조명 설정 
      m_tm1stLandingLight = movie.m_tm1stLandingLight;
      m_tm2ndLandingLight = movie.m_tm2ndLandingLight;
      m_tm1stLandingLight.light.intensity = 6.0f;
      m_tm1stLandingLight.light.color     = new Color( 0.7747f, 0.7747f, 0.7747f, 1.0f );
    }

    // InitSetting leaves the state at Max, which has no handler; the first UpdateCycle replaces it
    // with a Start state before Update looks up the handler.
    InitSetting();
    InitSky();
    InitLight();
    InitFarObject();
    InitWaterSurface();
  }

  public void InitCheatDayNightCycle( SCENE_PROC eProc, DAY_NIGHT_CYCLE eCycle )
  {
    // Intro and Credit never assign m_InGameProc; the lightning code fetches it itself in
    // UpdateIdle.
    switch (eProc)
    {
      case SCENE_PROC.InGame:
        m_InGameProc        = Singleton<InGameProc>.Instance;
        m_mtrlSky           = m_InGameProc.m_tmSky.renderer.material;
        m_tmMainLight       = m_InGameProc.m_tmMainLight;
        m_SpriteTexObj      = m_InGameProc.m_SpriteTexObject;
        m_meshfilterWater   = (m_InGameProc.m_tmWaterSurface.GetComponent<MeshFilter>());
        m_tmFarObject       = m_InGameProc.m_tmFarObject;
        //여기서 조명 설정 
        m_tm1stLandingLight = m_InGameProc.m_tm1stLandingLight;
        m_tm2ndLandingLight = m_InGameProc.m_tm2ndLandingLight;
        m_tm1stLandingLight.light.intensity = 6.0f;
        m_tm1stLandingLight.light.color = new Color(0.7747f, 0.7747f, 0.7747f, 1.0f);
        break;

      case SCENE_PROC.Intro:
        {
          GameObject goCamera = GameObject.FindWithTag("MainCamera");
          IntroMovie movie    = goCamera.GetComponent<IntroMovie>();

          m_mtrlSky           = movie.m_tmSky.renderer.material;
          m_tmMainLight       = movie.m_tmMainLight;
          m_SpriteTexObj      = movie.m_SpriteTexObject;
          m_meshfilterWater   = (movie.m_tmWaterSurface.GetComponent<MeshFilter>());
          m_tmFarObject       = movie.m_tmFarObject;
          // intro에서도 조명 설정 
          m_tm1stLandingLight = movie.m_tm1stLandingLight;
          m_tm2ndLandingLight = movie.m_tm2ndLandingLight;
          m_tm1stLandingLight.light.intensity = 6.0f;
          m_tm1stLandingLight.light.color = new Color(0.7747f, 0.7747f, 0.7747f, 1.0f);
        }
        break;

      case SCENE_PROC.Credit:
        {
          GameObject goCamera = GameObject.FindWithTag("MainCamera");
          CreditProc movie = goCamera.GetComponent<CreditProc>();

          m_mtrlSky = movie.m_tmSky.renderer.material;
          m_tmMainLight = movie.m_tmMainLight;
          m_SpriteTexObj = movie.m_SpriteTexObject;
          m_meshfilterWater = (movie.m_tmWaterSurface.GetComponent<MeshFilter>());
          m_tmFarObject = movie.m_tmFarObject;
          m_tm1stLandingLight = movie.m_tm1stLandingLight;
          m_tm2ndLandingLight = movie.m_tm2ndLandingLight;
          m_tm1stLandingLight.light.intensity = 6.0f;
          m_tm1stLandingLight.light.color = new Color(0.7747f, 0.7747f, 0.7747f, 1.0f);
        }
        break;


    }
 
    // InitCheatSetting does not touch m_iStartSec or m_eDNState; the state comes from eCycle
    // below.
    InitCheatSetting();
    InitSky();
    InitLight();
    InitFarObject();
    InitWaterSurface();
    // The textures are loaded here and the flag is set, so the Start handler's SetDayNightCycle
    // keeps them rather than shifting them.
    InitSkyTexture( eCycle );
    SetDayNightState( eCycle );
  }

  public bool IsNightTime()
  {
    // The sunset-to-night transition already counts as night; Invalid, Max and any other value
    // give false.
    bool bResult = false;
    switch( m_eDNState )
    {
      case DAY_NIGHT_CYCLE.StartDayTime:
      case DAY_NIGHT_CYCLE.DayTime:
      case DAY_NIGHT_CYCLE.StartDayToSunset:
      case DAY_NIGHT_CYCLE.DayToSunset:
      case DAY_NIGHT_CYCLE.StartSunsetTime:
      case DAY_NIGHT_CYCLE.SunsetTime:
      {
        bResult = false;
      }
      break;

      case DAY_NIGHT_CYCLE.StartSunsetToNight:
      case DAY_NIGHT_CYCLE.SunsetToNight:
      case DAY_NIGHT_CYCLE.StartNightTime:
      case DAY_NIGHT_CYCLE.NightTime:
      case DAY_NIGHT_CYCLE.StartNightToNextDay:
      case DAY_NIGHT_CYCLE.NightToNextDay:
      {
        bResult = true;
      }
      break;
    }
    return bResult;
  }
  // sky - skybox
  private void InitSky()
  {
    // Cleared so that the first InitSkyTexture loads both slots fresh.
    m_texCurrSky    = null;
    m_texNextSky    = null;
  }


  // sky - light
  private void InitLight()
  {
    // Uses the enum's Max as the entry count, so the last entry wraps to entry 0 when it blends
    // forward.
    m_iLitTransNum = (int)SCENE_LIGHT.Max;
  }

  private void InitWaterSurface()
  {
    // Five variants, loaded from msh_wave000 to msh_wave004, matching the indices 0 to 4 that
    // SetDayNightCycle uses.
    m_iMeshNum      = 5;
    m_iOldMeshIdx   = -1;

    GameObject goWave   = null;
    string strWaveMesh  = "Map/WaterSurface/msh_wave";
    m_meshWater         = new Mesh[m_iMeshNum];
    for (int i = 0; i < m_iMeshNum; i++)
    {
      strWaveMesh = string.Format("{0}{1:000}", "Map/WaterSurface/msh_wave", i);
      // The prefab is instantiated only to take its MeshFilter mesh; if the result is not a
      // GameObject, the slot stays null.
      goWave              = Instantiate(Resources.Load(strWaveMesh)) as GameObject;

      if (goWave)
      {
        m_meshWater[i]  = goWave.GetComponent<MeshFilter>().mesh;
        // The instance is hidden, since only its mesh is assigned to the water surface.
        goWave.gameObject.SetActive(false);
      }
      else
      {
        m_meshWater[i]  = null;
      }
    }
  }
  

  // sky - object
  private void InitFarObject()
  {
    // Each child's renderer gets its own material with the vertex-lit shader, so that the _Color
    // tint can follow the main light.
    m_iFarMtrlNum       = m_tmFarObject.childCount;
    m_mtrlFarObject     = new Material[m_iFarMtrlNum];

    GameObject goLitObj = null;
		for( int i = 0; i < m_iFarMtrlNum; i++ )
    {
			goLitObj = m_tmFarObject.GetChild( i ).gameObject;

			if( goLitObj )
			{
        m_mtrlFarObject[i]          = goLitObj.renderer.material;
        m_mtrlFarObject[i].shader   = Shader.Find("Custom/RGB_A_VertexLit");
			}
			else
      {
        m_mtrlFarObject[i] = null;
			}
		}
	}

  //============================================================
  // update - only day ~ night update
  private void Update()
  {
    // A negative state has no handler, so the frame is skipped, which keeps the cycle idle until
    // initialized.
    if( (int)m_eDNState < 0 )
    {
      return;
    }

    // Must run before the handler call: it may replace the state, for example Max after
    // InitSetting, with a valid Start state.
    UpdateCycle();
    m_delUpdateDNFunc[(int)m_eDNState]();
  }

  private void UpdateCycle()
  {
    // In cheat mode the wall clock is ignored completely.
    if (m_bCheat)
    {
      return;
    }

    // While a transition blends, the clock is not consulted; UpdateInterpolation clears this flag
    // after m_fChangeTime seconds.
    if (m_bChangeTime)
    {
      return;
    }

    System.DateTime cr_time = System.DateTime.Now;

    // Seconds within the current hour, 0 to 3599.
    int iHourSec = cr_time.Minute * 60 + cr_time.Second;

    // Shifts by the map offset and wraps; for 10:00 past the hour (600 s) with an offset of 1800:
    // 600 - 1800 = -1200, plus 3600 = 2400, which falls in the sunset-to-night window.
    iHourSec	   -= m_iStartSec;
    if (iHourSec < 0)
    {
      iHourSec += 60 * 60;
    }

    // 낮일때 
    if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndDayTime])
    {
      if (m_eDNState == DAY_NIGHT_CYCLE.DayTime)
      {
	      return;
      }

      // Rebuilding both sky slots gives a correct starting texture pair when this phase is entered
      // without the matching transition before it; otherwise LoadSkyTexture's shift supplies the
      // pair.
      if (m_ePrevDNState != DAY_NIGHT_CYCLE.NightToNextDay)
      {
        InitSkyTexture(DAY_NIGHT_CYCLE.StartDayTime);
      }

      m_bChangeTime = false;
      SetDayNightState(DAY_NIGHT_CYCLE.StartDayTime);
    }
    // 해질때 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndDayToSunset])
    {
      if (m_eDNState == DAY_NIGHT_CYCLE.DayToSunset)
      {
        return;
      }

      if (m_ePrevDNState != DAY_NIGHT_CYCLE.DayTime)
      {
        InitSkyTexture(DAY_NIGHT_CYCLE.StartDayToSunset);
      }
 
      // The transition branches set this flag, so the clock is not checked again until the
      // 10-second blend ends.
      m_bChangeTime = true;
      SetDayNightState(DAY_NIGHT_CYCLE.StartDayToSunset);
    }
    // 노을때 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndSunsetTime])
    {
      if (m_eDNState == DAY_NIGHT_CYCLE.SunsetTime)
      {
	      return;
      }

      if (m_ePrevDNState != DAY_NIGHT_CYCLE.DayToSunset)
      {
        InitSkyTexture(DAY_NIGHT_CYCLE.StartSunsetTime);
      }

      m_bChangeTime = false;
      SetDayNightState(DAY_NIGHT_CYCLE.StartSunsetTime);
    }
    // 해가 지는 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndSunsetToNight])
    {
      if (m_eDNState == DAY_NIGHT_CYCLE.SunsetToNight)
      {
	      return;
      }

      if (m_ePrevDNState != DAY_NIGHT_CYCLE.SunsetTime)
      {
        InitSkyTexture(DAY_NIGHT_CYCLE.StartSunsetToNight);
      }

      m_bChangeTime = true;
      SetDayNightState(DAY_NIGHT_CYCLE.StartSunsetToNight);
    }
    // 밤일때 
    else if (iHourSec < m_iTimeTotal[(int)TIME_TOTAL.EndNightTime])
    {
      if (m_eDNState == DAY_NIGHT_CYCLE.NightTime)
      {
	      return;
      }
      
      if (m_ePrevDNState != DAY_NIGHT_CYCLE.SunsetToNight)
      {
        InitSkyTexture(DAY_NIGHT_CYCLE.StartNightTime);
      }

      m_bChangeTime = false;
      SetDayNightState(DAY_NIGHT_CYCLE.StartNightTime);
    }
    // 밤에서 낮이 시작할때 
    else
    {
      if (m_eDNState == DAY_NIGHT_CYCLE.NightToNextDay)
      {
	      return;
      }
      
      if (m_ePrevDNState != DAY_NIGHT_CYCLE.NightTime)
      {
        InitSkyTexture(DAY_NIGHT_CYCLE.StartNightToNextDay);
      }

      m_bChangeTime = true;
      SetDayNightState(DAY_NIGHT_CYCLE.StartNightToNextDay);
    }
  }

  /// <summary>
  /// Sets both landing lights for the current phase; the second light takes the main light's color,
  /// and the sunset and night cases then replace it with a fixed tint.
  /// </summary>
  public void UpdateFishLight()
  {
    //낚시 관련 Light 디폴트 세팅
    m_tm2ndLandingLight.light.color = m_tmMainLight.light.color;
    // 시간대 마다 1stLight 및 2ndLight 세팅을 해주어야 함.
    switch (m_eDNState)
    {
      case DAY_NIGHT_CYCLE.StartDayTime:
      case DAY_NIGHT_CYCLE.DayTime:
        {
          m_tm1stLandingLight.light.intensity = 3.5f;
          m_tm2ndLandingLight.light.intensity = 0.77f;
          break;
        }
      case DAY_NIGHT_CYCLE.StartDayToSunset:
      case DAY_NIGHT_CYCLE.DayToSunset:
        {
          m_tm1stLandingLight.light.intensity = 3.5f;
          m_tm2ndLandingLight.light.intensity = 0.75f;
          break;
        }

      case DAY_NIGHT_CYCLE.StartSunsetTime:
      case DAY_NIGHT_CYCLE.SunsetTime:
        {
          m_tm1stLandingLight.light.intensity = 5.0f;
          m_tm2ndLandingLight.light.intensity = 0.75f; ;
          m_tm2ndLandingLight.light.color     = new Color(0.82352f, 0.58823f, 0.58823f, 1.0f);
          break;
        }


      case DAY_NIGHT_CYCLE.StartSunsetToNight:
      case DAY_NIGHT_CYCLE.SunsetToNight:
        {
          m_tm1stLandingLight.light.intensity = 5.5f;
          m_tm2ndLandingLight.light.intensity = 0.75f;
          m_tm2ndLandingLight.light.color     = new Color(0.72352f, 0.58823f, 0.58823f, 1.0f);
          break;
        }

      case DAY_NIGHT_CYCLE.StartNightTime:
      case DAY_NIGHT_CYCLE.NightTime:
        {
          m_tm1stLandingLight.light.intensity = 6.5f;
          m_tm2ndLandingLight.light.intensity = 0.95f; 
          m_tm2ndLandingLight.light.color     = new Color(0.58823f, 0.58823f, 0.82352f, 1.0f);
          break;
        }

      case DAY_NIGHT_CYCLE.StartNightToNextDay:
      case DAY_NIGHT_CYCLE.NightToNextDay:
        {
          m_tm1stLandingLight.light.intensity = 5.0f;
          m_tm2ndLandingLight.light.intensity = 0.85f;
          m_tm2ndLandingLight.light.color     = new Color(0.58823f, 0.58823f, 0.72352f, 1.0f);
          break;
        }

      // Reached for values outside the twelve phase states, such as Invalid or Max.
      default:
        {
          m_tm1stLandingLight.light.intensity = 0.7f;
          m_tm2ndLandingLight.light.intensity = 0.7f;
          break;
        }
    }
  }

  //============================================================
  // DN state update
  public DAY_NIGHT_CYCLE GetDayNightState()
  {
    return m_eDNState;
  }

  public void SetDayNightState( DAY_NIGHT_CYCLE eState )
  {
    // Both fields end up holding eState, so later prev-state checks compare against the state set
    // last.
    m_eDNState      = eState;
    m_ePrevDNState  = m_eDNState;
  }

  /// <summary>
  /// Each Start handler runs for one frame: it applies the phase through SetDayNightCycle, which
  /// reads the Start state, then moves to the steady or blending state.
  /// </summary>
  private void UpdateStartDayTime()
  {
    SetDayNightCycle();
    SetDayNightState(DAY_NIGHT_CYCLE.DayTime);
  }

  private void UpdateDayTime()
  {
  }

  private void UpdateStartDayToSunset()
  {
    // The transition's clock restarts, so the blend runs from 0 over m_fChangeTime seconds.
    m_fAccumTime = 0.0f;
    SetDayNightCycle();
    SetDayNightState(DAY_NIGHT_CYCLE.DayToSunset);
  }

  private void UpdateDayToSunset()
  {
    UpdateInterpolation();
  }

  private void UpdateStartSunsetTime()
  {
    SetDayNightCycle();
    SetDayNightState(DAY_NIGHT_CYCLE.SunsetTime);
  }

  private void UpdateSunsetTime()
  {
  }

  private void UpdateStartSunsetToNight()
  {
    m_fAccumTime = 0.0f;
    SetDayNightCycle();
    SetDayNightState(DAY_NIGHT_CYCLE.SunsetToNight);
  }

  private void UpdateSunsetToNight()
  {
    UpdateInterpolation();
  }

  private void UpdateStartNightTime()
  {
    SetDayNightCycle();
    SetDayNightState(DAY_NIGHT_CYCLE.NightTime);
    // Night is the only phase that arms lightning; UpdateNightTime drives it from here.
    m_eLightningState = LIGHTNING_STATE.Idle;
  }

  private void UpdateNightTime()
  {
    // The lightning handler runs only while a valid lightning state is set.
    if ((int)m_eLightningState < 0)
    {
      return;
    }

    m_delUpdateLightningFunc[(int)m_eLightningState]();
  }

  private void UpdateStartNightToNextDay()
  {
    m_fAccumTime = 0.0f;
    SetDayNightCycle();
    SetDayNightState(DAY_NIGHT_CYCLE.NightToNextDay);
  }

  private void UpdateNightToNextDay()
  {
    UpdateInterpolation();
  }

  private void UpdateInterpolation()
  {
     // Advances the blend by frame time; with m_fChangeTime at 10 and 60 fps, each frame adds
     // about 0.017 to m_fLerpT.
     m_fAccumTime += Time.deltaTime;

    // At the end of the blend no further interpolation runs, so the last frame's values, just
    // under t = 1, remain until the next Start handler.
    if (m_fAccumTime > m_fChangeTime)
    {
      m_bChangeTime = false;

      // In cheat mode no clock drives phases, so a finished transition advances itself; steady
      // phases wait for an explicit ChangeNextState call.
      if (m_bCheat)
      {
        ChangeNextState();
      }

      return;
    }
    
    // Example: 2.5 s into a 10 s change gives t = 0.25.
    m_fLerpT = m_fAccumTime / m_fChangeTime;
    m_fLerpT = Mathf.Clamp( m_fLerpT, 0.0f, 1.0f );
    
    InterpolateSky();
    InterpolateLightColor();
    InterpolateLightIntensity();
    InterpolateFarObject();
  }

  /// <summary>
  /// Reads m_eDNState, normally the Start state, to choose the water mesh, the light entry and the
  /// next sky texture, then applies everything at t = 0 and refreshes the landing lights.
  /// </summary>
  public void SetDayNightCycle()
  {
    string  strNextSkyPath  = null;
    int iMeshIdx            = 0;
    // Random.Range with integer arguments excludes the maximum, so this gives 0 or 1, which
    // selects a sky variant.
    int iRandom             = Random.Range(0, 2);

    if( iRandom > 1 )
    {
      iRandom = 1;
    }

    // sky 텍스쳐 세팅 
    switch( m_eDNState )
    {
      case DAY_NIGHT_CYCLE.StartDayTime:
      case DAY_NIGHT_CYCLE.DayTime:
      {
        iMeshIdx      = 0;
        m_iLitIdx     = (int)SCENE_LIGHT.Day;
        strNextSkyPath = null;
      }
      break;
        
      case DAY_NIGHT_CYCLE.StartDayToSunset:
      case DAY_NIGHT_CYCLE.DayToSunset:
      {
        iMeshIdx       = 1;
        m_iLitIdx      = (int)SCENE_LIGHT.Day;
        strNextSkyPath  = string.Format("{0}{1:000}", "Map/Sky/tex_sunset_", iRandom);
      }
      break;

      case DAY_NIGHT_CYCLE.StartSunsetTime:
      case DAY_NIGHT_CYCLE.SunsetTime:
      {
        iMeshIdx      = 2;
        m_iLitIdx     = (int)SCENE_LIGHT.Sunset;
        strNextSkyPath = null;
      }
      break;

      case DAY_NIGHT_CYCLE.StartSunsetToNight:
      case DAY_NIGHT_CYCLE.SunsetToNight:
      {
        iMeshIdx       = 3;
        m_iLitIdx      = (int)SCENE_LIGHT.Sunset;
        strNextSkyPath = string.Format("{0}{1:000}", "Map/Sky/tex_night_", 0);
      }
      break;

      case DAY_NIGHT_CYCLE.StartNightTime:
      case DAY_NIGHT_CYCLE.NightTime:
      {
        iMeshIdx      = 4;
        m_iLitIdx     = (int)SCENE_LIGHT.Night;
        strNextSkyPath = null;
      }
      break;

      case DAY_NIGHT_CYCLE.StartNightToNextDay:
      case DAY_NIGHT_CYCLE.NightToNextDay:
      {
        iMeshIdx       = 2;
        m_iLitIdx      = (int)SCENE_LIGHT.Night;
        strNextSkyPath  = string.Format("{0}{1:000}", "Map/Sky/tex_day_", iRandom);
      }
      break;

      default:
      {
        iMeshIdx      = 0;
        m_iLitIdx     = (int)SCENE_LIGHT.Day;
        strNextSkyPath = null;
      }
      break;
    }

    // Swaps the water mesh only when the index changes and the slot is loaded, then remaps the
    // sprite UVs for the new mesh.
    if ((m_iOldMeshIdx != iMeshIdx) && (m_meshWater[iMeshIdx]))
    {
      m_meshfilterWater.mesh  = m_meshWater[iMeshIdx];
      m_SpriteTexObj.RemapSpriteUV();
      m_iOldMeshIdx           = iMeshIdx;
    }

    // A null path, used by the steady phases, keeps the previous next texture, so both slots show
    // the same sky.
    LoadSkyTexture(strNextSkyPath);
    // Resets to the phase's starting values, so a steady phase shows light entry m_iLitIdx
    // unblended.
    m_fLerpT = 0.0f;
    InterpolateSky();
    InterpolateLightColor();
    InterpolateLightIntensity();
    InterpolateFarObject();
    UpdateFishLight();
  }

  // sky - skybox
  private void InitSkyTexture( DAY_NIGHT_CYCLE eCycle )
  {
    // Gives 0 or 1 to pick a day or sunset variant; night always uses variant 000.
    int iRandom = Random.Range(0, 2);
    
    if( iRandom > 1 )
    {
      iRandom = 1;
    }

    string  strCurrSky = null;
    string  strNextSky = null;

    switch( eCycle )
    {
      case DAY_NIGHT_CYCLE.StartDayTime:
      case DAY_NIGHT_CYCLE.DayTime:
      {
        strCurrSky = string.Format("{0}{1:000}", "Map/Sky/tex_day_", iRandom);
        strNextSky = strCurrSky;
      }
      break;
      
      case DAY_NIGHT_CYCLE.StartDayToSunset:
      case DAY_NIGHT_CYCLE.DayToSunset:
      {
        strCurrSky = string.Format("{0}{1:000}", "Map/Sky/tex_day_", iRandom);
        strNextSky = string.Format("{0}{1:000}", "Map/Sky/tex_sunset_", iRandom);
      }
      break;
     
      case DAY_NIGHT_CYCLE.StartSunsetTime:
      case DAY_NIGHT_CYCLE.SunsetTime:
      {
        strCurrSky = string.Format("{0}{1:000}", "Map/Sky/tex_sunset_", iRandom);
        strNextSky = strCurrSky;
      }
      break;

      case DAY_NIGHT_CYCLE.StartSunsetToNight:
      case DAY_NIGHT_CYCLE.SunsetToNight:
      {
        strCurrSky = string.Format("{0}{1:000}", "Map/Sky/tex_sunset_", iRandom);
        strNextSky = string.Format("{0}{1:000}", "Map/Sky/tex_night_", 0);
      }
      break;

      case DAY_NIGHT_CYCLE.StartNightTime:
      case DAY_NIGHT_CYCLE.NightTime:
      {
        strCurrSky = string.Format("{0}{1:000}", "Map/Sky/tex_night_", 0);
        strNextSky = strCurrSky;
      }
      break;

      case DAY_NIGHT_CYCLE.StartNightToNextDay:
      case DAY_NIGHT_CYCLE.NightToNextDay:
      {
        strCurrSky = string.Format("{0}{1:000}", "Map/Sky/tex_night_", 0);
        strNextSky = string.Format("{0}{1:000}", "Map/Sky/tex_day_", iRandom);
      }
      break;

      default:
      {
        strCurrSky = null;
        strNextSky = null;
      }
      break;
    }

    // Loads the texture pair for a phase from nothing: the current slot is the phase's own sky,
    // and the next slot is the sky it blends toward.
    m_texCurrSky = Resources.Load(strCurrSky) as Texture2D;

    // A case-insensitive match, which includes both being null, reuses the one loaded texture for
    // both slots.
    if (0 == string.Compare(strCurrSky, strNextSky, true))
    {
      m_texNextSky = m_texCurrSky;
    }
    else
    {
      m_texNextSky = Resources.Load(strNextSky) as Texture2D;
    }

    m_mtrlSky.SetTexture("_MainTex", m_texCurrSky);
    m_mtrlSky.SetTexture("_Texture2", m_texNextSky);
    m_bInitSkyTexture = true;
  }
  
  /// <summary>
  /// Shifts the sky pair forward: the former target becomes the current texture, and the new path,
  /// if any, becomes the target.
  /// </summary>
  private void LoadSkyTexture( string strNextSky )
  {
    // Consumes the one-shot flag from InitSkyTexture, so the textures it just set are not shifted
    // on the same phase entry.
    if (m_bInitSkyTexture)
    {
      m_bInitSkyTexture = false;
      return;
    }

    // Example: after day to sunset, curr = day and next = sunset; entering sunset with a null path
    // gives curr = sunset and next = sunset.
    m_texCurrSky = m_texNextSky;

    if (null != strNextSky)
    {
      m_texNextSky = Resources.Load(strNextSky) as Texture2D;
    }

    m_mtrlSky.SetTexture("_MainTex", m_texCurrSky);
    m_mtrlSky.SetTexture("_Texture2", m_texNextSky);
  }

  private void InterpolateSky()
  {
    m_mtrlSky.SetFloat("_Blend", m_fLerpT);
  }
  
  private void InterpolateLightColor()
  {
    // Linear blend toward the next light entry: colors A and B at t = 0.25 give A + (B - A) *
    // 0.25.
    int iIdx  = (m_iLitIdx + 1) % m_iLitTransNum;
    Color clr = MapEnvData.vMainLightColor[m_iLitIdx] + (MapEnvData.vMainLightColor[iIdx] - MapEnvData.vMainLightColor[m_iLitIdx]) * m_fLerpT;
    m_colorMainLight  = clr;
    m_tmMainLight.light.color = clr;
  }

  private void InterpolateLotusLightClr()
  {
    // Same blend as the main light color, applied to the lotus light table.
    int iIdx            = (m_iLitIdx + 1) % m_iLitTransNum;
    m_clrLotus = MapEnvData.vLotusLightColor[m_iLitIdx] + (MapEnvData.vLotusLightColor[iIdx] - MapEnvData.vLotusLightColor[m_iLitIdx]) * m_fLerpT;
  }

  private void InterpolateLightIntensity()
  {
    // Example: intensities of 1.0 and 0.5 at t = 0.25 give 1.0 - 0.5 * 0.25 = 0.875.
    int iIdx            = (m_iLitIdx + 1) % m_iLitTransNum;
    float fIntensity    = MapEnvData.fMainLightIntensity[m_iLitIdx] + (MapEnvData.fMainLightIntensity[iIdx] - MapEnvData.fMainLightIntensity[m_iLitIdx]) * m_fLerpT;

    m_tmMainLight.light.intensity = fIntensity;
  }

  private void InterpolateFarObject()
  {
    // Tints every far-object material with the light color that was just interpolated, so
    // InterpolateLightColor must run first.
    for (int i = 0; i < m_iFarMtrlNum; i++)
    {
      if (m_mtrlFarObject[i])
      {
        m_mtrlFarObject[i].SetColor("_Color", m_tmMainLight.light.color);
      }
    }
  }

  private void InterpolateNightToDayWaterSurface()
  {
    // Steps the water mesh through a night-to-day blend by thirds: below 0.33 nothing changes, t =
    // 0.5 selects mesh 2, t = 0.8 selects mesh 1, and t of 1 or more selects mesh 0.
    if (m_fLerpT < 0.33f)
    {
      return;
    }
    
    int iMeshIdx = 0;

    if (m_fLerpT < 0.66f)
    {
      iMeshIdx = 2;
    }
    else if (m_fLerpT < 1.0f)
    {
      iMeshIdx = 1;
    }
    else
    {
      iMeshIdx = 0;
    }

    if ((m_iOldMeshIdx != iMeshIdx) && (m_meshWater[iMeshIdx]))
    {
      m_meshfilterWater.mesh  = m_meshWater[iMeshIdx];
      m_SpriteTexObj.RemapSpriteUV();
      m_iOldMeshIdx           = iMeshIdx;
    }
  }

  //============================================================
  // lightning update
  public void SetLightningState( LIGHTNING_STATE eState )
  {
    m_eLightningState = eState;
  }
  
  private void SetLightningFlash()
  {
    // Arms one flash: a random wait before the bolt, a fade speed and a per-map color.
    m_fLightningAccum = 0.0f; 

    if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
    {
      // During the in-game tutorial the wait is shorter, at most 7 s instead of 25 s.
      m_fLightningTime = Random.Range(0.5f, 7.0f);
    }
    else
    {
      m_fLightningTime = Random.Range(0.5f, 25.0f);
    }

    // A fade length between 0.45 and 0.75 s; for example, 0.5 s gives a decay of 2, so the fade
    // completes 0.5 s into the Lightning state.
    m_fLightningDecay = 1.0f / Random.Range(0.45f, 0.75f);

    //낚시상태일 때 번개 Light 설정
    m_colorLightning = Color.white;
    // Picks the flash color by map page; unknown pages use the first entry.
    switch (WorldMapData.nSelMapPage)
    {
      case (int)WORLDMAP_LOCALNUMBER.SELECTED_MOONLIGHT: m_colorLightning = MapEnvData.vLightningColor[0]; break;
      case (int)WORLDMAP_LOCALNUMBER.SELECTED_SEAWINDOW: m_colorLightning = MapEnvData.vLightningColor[1]; break;
      case (int)WORLDMAP_LOCALNUMBER.SELECTED_BLUEREEF: m_colorLightning = MapEnvData.vLightningColor[2]; break;
      case (int)WORLDMAP_LOCALNUMBER.SELECTED_LOSTCITY: m_colorLightning = MapEnvData.vLightningColor[3]; break;
      default: m_colorLightning = MapEnvData.vLightningColor[0]; break;
    }
  }

  private void UpdateIdle()
  {
    // Fetched here because the Intro and Credit init paths never set m_InGameProc, and the
    // following lightning states use it.
    m_InGameProc = Singleton<InGameProc>.Instance;

    // While the tutorial is running, a flash is always armed; afterwards, a flash is armed only
    // when the weather object reports one.
    if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
    {
      SetLightningFlash();
      m_eLightningState = LIGHTNING_STATE.StartBolt;
      return;
    }

    if (m_InGameProc.m_WeatherObject.IsLightningFlash())
    {
      SetLightningFlash();
      m_eLightningState = LIGHTNING_STATE.StartBolt;
    }
  }

  private void UpdateStartBolt()
  {
    // Waits m_fLightningTime seconds; if the lightning object is inactive at that point, the timer
    // restarts and the wait repeats.
    m_fLightningAccum += Time.deltaTime;

    if (m_fLightningAccum > m_fLightningTime)
    {
      m_fLightningAccum = 0.0f;

      // The bolt is placed at a random position, its particles play, and the light flash follows
      // after a short delay.
      if (m_InGameProc.m_objLightning.activeSelf)
      {
        // 1. 번개 위치 조정
        Vector3 vPos      = m_InGameProc.m_objLightning.transform.position;
        // Per the existing note, 3.5 is the screen-edge bound, so x stays within ±3.5.
        vPos.x            = Random.Range(-3.5f, 3.5f); // 화면 보다 바깥은 3.5
        vPos.y            = Random.Range( 0.0f, 0.95f);
        m_InGameProc.m_objLightning.transform.position = vPos;

        // 2. 번개 파티클 실행
        m_InGameProc.m_LightningParticleSys.Play();

        // 3. 번개 빛 처리
        m_eLightningState = LIGHTNING_STATE.StartLightning;
      }
    }
  }

  private void UpdateStartLightning()
  {
    m_fLightningAccum += Time.deltaTime;
    // Holds 0.215 s after the bolt particles start before the light flash begins.
    if (m_fLightningAccum > 0.215f)
    {
      m_fLightningAccum = 0.0f;
      m_eLightningState = LIGHTNING_STATE.Lightning;
    }
  }

  private void UpdateLightning()
  {
    m_fLightningAccum += Time.deltaTime;
    // Fade progress: with a decay of 2, t reaches 1 after 0.5 s; the value is clamped at 1, and
    // the thunder sound plays once as the state moves on.
    float fLerpT = m_fLightningAccum * m_fLightningDecay;
    if (fLerpT > 1.0f)
    {
      fLerpT = 1.0f;
      m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Thunder01);

      m_eLightningState = LIGHTNING_STATE.EndLightning;
    }

    // Far objects jump to white and fade back toward the cached main light color.
    Color farLightObjColor = Color.Lerp(Color.white, m_colorMainLight, fLerpT);
    for (int i = 0; i < m_iFarMtrlNum; i++)
    {
      if (m_mtrlFarObject[i])
      {
        m_mtrlFarObject[i].SetColor("_Color", farLightObjColor);
      }
    }

    // The main light starts at the map's flash color and returns to m_colorMainLight, which leaves
    // the phase color in place when t = 1.
    Color mainLightColor = Color.Lerp(m_colorLightning, m_colorMainLight, fLerpT);    
    m_tmMainLight.light.color = mainLightColor;
  }

  private void UpdateEndLightning()
  {
    // Returns to Idle, which arms the next flash under the same conditions as before.
    m_eLightningState = LIGHTNING_STATE.Idle;
  }

  //============================================================
  // test code
  private void TestCode()
  {
    // Pressing T switches to cheat mode and advances one phase.
    if( Input.GetKeyUp( KeyCode.T ) )
    {
      m_bCheat = true;

      ChangeNextState();
    }
  }

  public void ChangeNextState()
  {
    // Moves to the next phase's Start state in the order day, day to sunset, sunset, sunset to
    // night, night, night to day, and back to day.
    switch( m_eDNState )
    {
      case DAY_NIGHT_CYCLE.StartDayTime:
      case DAY_NIGHT_CYCLE.DayTime:
      {
        SetDayNightState( DAY_NIGHT_CYCLE.StartDayToSunset );
      }
      break;
      
      case DAY_NIGHT_CYCLE.StartDayToSunset:
      case DAY_NIGHT_CYCLE.DayToSunset:
      {
        SetDayNightState( DAY_NIGHT_CYCLE.StartSunsetTime );
      }
      break;

      case DAY_NIGHT_CYCLE.StartSunsetTime:
      case DAY_NIGHT_CYCLE.SunsetTime:
      {
        SetDayNightState( DAY_NIGHT_CYCLE.StartSunsetToNight );
      }
      break;

      case DAY_NIGHT_CYCLE.StartSunsetToNight:
      case DAY_NIGHT_CYCLE.SunsetToNight:
      {
        SetDayNightState( DAY_NIGHT_CYCLE.StartNightTime );
      }
      break;
 
      case DAY_NIGHT_CYCLE.StartNightTime:
      case DAY_NIGHT_CYCLE.NightTime:
      {
        SetDayNightState( DAY_NIGHT_CYCLE.StartNightToNextDay );
      }
      break;

      case DAY_NIGHT_CYCLE.StartNightToNextDay:
      case DAY_NIGHT_CYCLE.NightToNextDay:
      {
        SetDayNightState( DAY_NIGHT_CYCLE.StartDayTime );
      }
      break;

      default:
      {
	      // Any other value, including Invalid or Max, starts the day-to-sunset transition, and
	      // m_ePrevDNState is left as it was.
	      m_eDNState = DAY_NIGHT_CYCLE.StartDayToSunset;
      }
      break;
    }
  }
}
