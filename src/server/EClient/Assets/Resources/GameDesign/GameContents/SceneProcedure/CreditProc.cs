/*
 * Runs a scripted fishing sequence for the credit scene. On Start it builds the map, lights,
 * tackle, effects, fish line, fish and sound, then drives a per-frame state machine whose handlers
 * push states into the rod, lure, line, fish and camera objects. Init's load order matters because
 * later loaders read fields set by earlier ones, such as the cameras, map, rod and lure. Water and
 * fish arrive through PatchLoader2 callbacks, and UpdateLoadingProgress moves the state from Idle
 * to Ready only once both have called back. Most handlers act once and hand over to another state,
 * while Idle, Braking and Fighting do nothing and hold until SetCreditProcState is called again.
 */
using UnityEngine;

public class CreditProc : MonoBehaviour
{	
    /// <summary>
    /// Seconds counted by UpdateWaiting; UpdateCasting zeroes it, so the wait is measured from the
    /// start of casting.
    /// </summary>
    private float m_AccumTime = 0.0f;
    // Object
    public GameObject m_objRod;
    public CreditRodObject m_RodObject;
    public GameObject m_objReel;
    public CreditReelObject m_ReelObject;
    public GameObject m_objLure;
    public CreditLureObject m_LureObject;
    public GameObject m_objFish;
    public CreditFishObject m_FishObject;
    public GameObject m_objFishLine;
    public CreditFishLineObject m_FishLineObject;
    public GameObject m_objJumpParticle;
    public ParticleSystem m_JumpParticleSys;
    public GameObject m_objSplashParticle;
    public ParticleSystem m_SplashParticleSys;
    
    public CreditMainCamObject m_MainCamObject;
    public Credit2ndCamObject m_2ndCamObject;
    public CreditOrthoCamObject m_OrthoCamObject;
    public CreditLineWaveObject m_LineWaveObject;
    public CreditWhiteOutObject m_WhiteOutObject;
    public CreditUIObject m_UIObject;
    
    public GameObject m_objLineParticle;        // 장력에 따른 낚시줄 파티클
    public ParticleSystem m_LineParticleSys;    // 낚시줄 파티클 
    public GameObject m_objFightingParticle;    // 캐스팅, 착수 시 파티클
    public ParticleSystem m_FightingParticleSys;// 캐스팅, 착수 시 파티클
    
    // Water Ripple
    public SpriteTexObject m_SpriteTexObject;
    
    // Sound Object
    public SoundObject m_SoundObject;
    
    // Map = waterfront + boat
    private GameObject m_objMap;
    private GameObject m_objBoat;			// boat
        
    public Transform m_tmMainLight;		// Main Light (directional light)
    public Transform m_tm1stLandingLight;// 1st Landing Light
    public Transform m_tm2ndLandingLight;// 2nd Landing Light
    public Transform m_tmWaterSurface;	// Water suface object on Map
    public Transform m_tmSky;			// Sky Dome   ON Map
    public Transform m_tmFarObject;      // Far Object ON Map
    
    public DayNightCycle m_DayNightCycle;
    
    /// <summary>
    /// NonSerialized keeps this public field out of scene data, so no saved value can replace the
    /// Invalid start.
    /// </summary>
    [System.NonSerialized]
    public CREDIT_STATE m_eCreditState = CREDIT_STATE.Invalid;
    
    /// <summary>
    /// One handler per state, indexed by the state's numeric value; built in Start and used by
    /// Update.
    /// </summary>
    private UpdateCreditFunc[]	m_delCreditFunc;

    /// <summary>
    /// Set by the fish and water load callbacks; UpdateLoadingProgress needs both set before it
    /// moves the state to Ready.
    /// </summary>
    private bool m_bLoadFish = false;
    private bool m_bLoadWater = false;
    

    /// <summary>
    /// Init runs before the handler table exists, but Unity calls Update only after Start returns,
    /// so the table is ready by the first dispatch even if loading has already moved the state to
    /// Ready.
    /// </summary>
    private void Start() 
    {		 	
        m_eCreditState = CREDIT_STATE.Invalid;
        
        Init();
        
        // Nine slots, so every state dispatched here must have a numeric value from 0 to 8.
        m_delCreditFunc = new UpdateCreditFunc[9];
        m_delCreditFunc[(int)CREDIT_STATE.Idle] 	= new UpdateCreditFunc( UpdateIdle );
        m_delCreditFunc[(int)CREDIT_STATE.Ready] 	= new UpdateCreditFunc( UpdateReady );
        m_delCreditFunc[(int)CREDIT_STATE.Casting] 	= new UpdateCreditFunc( UpdateCasting );
        m_delCreditFunc[(int)CREDIT_STATE.Waiting] 	= new UpdateCreditFunc( UpdateWaiting );
        m_delCreditFunc[(int)CREDIT_STATE.Hooking] 	= new UpdateCreditFunc( UpdateHooking );
        m_delCreditFunc[(int)CREDIT_STATE.Braking] 	= new UpdateCreditFunc( UpdateBraking );
        m_delCreditFunc[(int)CREDIT_STATE.Fighting] = new UpdateCreditFunc( UpdateFighting );
        m_delCreditFunc[(int)CREDIT_STATE.Landing] 	= new UpdateCreditFunc( UpdateLanding );
        m_delCreditFunc[(int)CREDIT_STATE.Ending] 	= new UpdateCreditFunc( UpdateEnding );
    }
    
    /// <summary>
    /// Reruns the full load; the map, boat, rod, reel, lure and fish loaders destroy their previous
    /// object before creating a new one.
    /// </summary>
    public void LoadStart()
    {
        Init();
    }
    
    private void Update() 
    {				
        // A negative state value dispatches nothing, so no handler runs for such a state.
        if(m_eCreditState < 0) return;
        m_delCreditFunc[(int)m_eCreditState]();		
    }
    
    /// <summary>
    /// Order matters: SetDayNightCycle inside LoadMapEnv reads the main camera from LoadCamera,
    /// LoadFishLine needs the second camera, rod and lure, and LoadEtc's ActivePostEffect uses all
    /// three cameras. The state is set to Idle before the progress update, which moves it on to
    /// Ready if both async loads have already reported.
    /// </summary>
    private void Init()
    {
        LoadCamera();		
        LoadMapEnv();		
        LoadRod();
        LoadReel();
        LoadLure();
        LoadEffect();
        LoadFishLine();		
        LoadFish();
        LoadSound(); 
        LoadEtc();
        
        SetCreditProcState( CREDIT_STATE.Idle );
        UpdateLoadingProgress();
    }
    
    private void LoadCamera()
    {
        // Each tagged camera must exist in the scene and carry the listed component, because the
        // next lines use the result without a null check.
        GameObject goMainCam = GameObject.FindWithTag( "MainCamera" );
        m_MainCamObject = goMainCam.GetComponent<CreditMainCamObject>();
        m_MainCamObject.SetCamState( MAIN_CAM_STATE.Idle );
        
        GameObject goSecondCam = GameObject.FindWithTag( "SecondCamera" );
        m_2ndCamObject = goSecondCam.GetComponent<Credit2ndCamObject>();
        
        GameObject goOrthoCam = GameObject.FindWithTag( "OrthoCamera" );
        m_OrthoCamObject = goOrthoCam.GetComponent<CreditOrthoCamObject>();
                        
        // 수면 이펙트용 텍스쳐 사전 로딩
        Resources.Load("Texture/LandingWaterDrop");
    }
    
    /// <summary>
    /// The ambient sound started here is swapped for the fighting sound in UpdateHooking and back
    /// again in UpdateLanding.
    /// </summary>
    private void LoadSound()
    {	
        // 로딩 중 #0 만 플레이되는것 방지 위해
        SoundManager.Instance.StopBGM();

        // Sound Dummy Object
        GameObject goNewObj = new GameObject();
        goNewObj.name = "SoundDummyObject";
        UnityUtil.SetTag( goNewObj.transform, goNewObj.name, "Sound" );					
        
        m_SoundObject = goNewObj.AddComponent<SoundObject>();
        // The sound object is set up with the in-game procedure rather than a credit-specific one.
        m_SoundObject.Init( SCENE_PROC.InGame );
        m_SoundObject.PlayAmbientSound();
    }
    
    /// <summary>
    /// Destroying the old map also removes the two landing lights, since SetLight parents them to
    /// the map.
    /// </summary>
    private void LoadMapEnv()
    {
        if( m_objMap )
        {
            GameObject.Destroy( m_objMap );
        }		
        
        string strPath = "Map/Prefabs/M_0002_02";
        m_objMap = Instantiate(Resources.Load(strPath)) as GameObject;
        
        // Records the previously selected page and forces page 1 while this map is shown.
        WorldMapData.nPrevMapPage = WorldMapData.nSelMapPage;
        WorldMapData.nSelMapPage = 1;
        
        // Each of these reads m_objMap, so they must run after the map is instantiated above;
        // SetDayNightCycle also needs the main camera.
        AddWaterScript();			
        SetBoat();
        SetLight();
        SetSky();
        SetFarObject();
        SetDayNightCycle();
    }
    
    private void AddWaterScript()
    {
        // If the water mesh is missing, the method returns before the texture request, so
        // m_bLoadWater stays false and loading never reaches Ready.
        bool bResult = UnityUtil.GetChild( m_objMap.transform, "msh_wave000", out m_tmWaterSurface );
        if( false == bResult )
        {
            if( D.L ) Debug.Log("Add Water Script FAILED!");
            return;
        }
        // Only the x angle is forced to -90; y and z keep the prefab's values.
        Vector3 vEuler = m_tmWaterSurface.eulerAngles;
        vEuler.x = -90;
        m_tmWaterSurface.eulerAngles = vEuler;
        
        m_tmWaterSurface.renderer.material.shader = Shader.Find( "Mobile/VertexLit (Only Directional Lights)" );
        m_SpriteTexObject = m_tmWaterSurface.gameObject.AddComponent<SpriteTexObject>();
        
        // A 5 by 5 sheet of 204-pixel cells spans 5 × 204 = 1020 of the 1024-pixel texture, with
        // no padding.
        m_SpriteTexObject.m_iTexNum				= 1;
        m_SpriteTexObject.m_iTotRowNum			= 5;
        m_SpriteTexObject.m_iTotColumnNum		= 5;
        m_SpriteTexObject.m_iAniFramePerSec		= 30;
        m_SpriteTexObject.m_fTotTexSize			= 1024.0f;
        m_SpriteTexObject.m_fUnitTexSize		= 204.0f;
        m_SpriteTexObject.m_fPadding			= 0.0f;
        // Default texture loading is switched off; the textures come from the LoadWater callback
        // below instead.
        m_SpriteTexObject.m_bUseLoadDefault 	= false;
        
        // The callback can run after Init has returned; it hands the textures over, marks water as
        // loaded and re-evaluates progress, which may move the state to Ready.
        PatchLoader2.LoadWater(2, (Texture[] water) => {
            m_SpriteTexObject.LoadTexture(water);
            m_bLoadWater = true;
            UpdateLoadingProgress();
        });
    }
    
    /// <summary>
    /// Replaces any previous boat with a fresh instance and adds the credit boat behaviour to it.
    /// </summary>
    private void SetBoat()
    {
        if( m_objBoat )
        {
            Object.Destroy( m_objBoat );
        }		
        
        string strName = "Item/Boat/Prefabs/Bo_0002_02";
        m_objBoat = Instantiate(Resources.Load(strName)) as GameObject;
        m_objBoat.AddComponent<CreditBoatObject>();
    }
    
    /// <summary>
    /// The two landing lights are clones of the main light, so they start with its colour, type and
    /// culling mask before overriding layer, rotation, intensity, range and mask.
    /// </summary>
    private void SetLight()
    {
        // 메인 광원
        GameObject goObj = new GameObject("MainLight");
        goObj.AddComponent<Light>();
        goObj.light.color = Color.white;
        goObj.light.type = LightType.Directional;
        goObj.light.cullingMask = 524319;
        
        m_tmMainLight = goObj.transform;			
        // Position and rotation come from MapEnvData rather than from the map prefab.
        m_tmMainLight.position = MapEnvData.vLightPos;
        m_tmMainLight.eulerAngles = MapEnvData.vLightRot;
        
        // 1st Landing Light		
        GameObject goLandingLight01 = Instantiate( goObj ) as GameObject;
        goLandingLight01.layer = 18;
        m_tm1stLandingLight = goLandingLight01.transform;
        m_tm1stLandingLight.name = "LandingLight1st";
        
        // Parenting to the map means the next LoadMapEnv call destroys these lights along with the
        // old map.
        m_tm1stLandingLight.parent = m_objMap.transform;
        m_tm1stLandingLight.position = Vector3.zero;
        m_tm1stLandingLight.eulerAngles = new Vector3(330.0f, 141.0f, 0.0f);
        
        m_tm1stLandingLight.light.type = LightType.Directional;
        m_tm1stLandingLight.light.intensity = 7.0f;
        m_tm1stLandingLight.light.range = 3.5f;
        m_tm1stLandingLight.light.enabled = true;		
        // (1 << 18) + (1 << 9) = 262144 + 512 = 262656, so these lights affect only layers 18 and
        // 9; UpdateWaiting moves the fish onto layer 9 so that it falls under them.
        m_tm1stLandingLight.light.cullingMask = (1 << 18) + (1 << 9);
        
        // 2nd Landing Light		
        GameObject goLandingLight02 = Instantiate( goObj ) as GameObject;
        goLandingLight02.layer = 18;
        m_tm2ndLandingLight = goLandingLight02.transform;
        m_tm2ndLandingLight.name = "LandingLight2nd";
        
        m_tm2ndLandingLight.parent = m_objMap.transform;
        m_tm2ndLandingLight.position = Vector3.zero;
        m_tm2ndLandingLight.eulerAngles = new Vector3(33.0f, 330.0f, 0.0f);
        
        m_tm2ndLandingLight.light.type = LightType.Directional;
        m_tm2ndLandingLight.light.intensity = 7.0f;
        m_tm2ndLandingLight.light.range = 3.5f;
        m_tm2ndLandingLight.light.enabled = true;		
        m_tm2ndLandingLight.light.cullingMask = (1 << 18) + (1 << 9);
    }
    
    /// <summary>
    /// Swaps the sky mesh's shader; a missing sky mesh is logged and skipped.
    /// </summary>
    private void SetSky()
    {
        bool bResult = UnityUtil.GetChild( m_objMap.transform, "msh_all_sky001", out m_tmSky );
        if( false == bResult )
        {
            if( D.L ) Debug.Log("Get Sky Object FAILED!");
            return;
        }
        m_tmSky.renderer.material.shader = Shader.Find( "Custom/WC_Sky" );							
    }
    
    /// <summary>
    /// Only looks up and stores the far-object transform; nothing else is done with it here.
    /// </summary>
    private void SetFarObject()
    {
        bool bResult = UnityUtil.GetChild( m_objMap.transform, "msh_m001_001", out m_tmFarObject );
        if( false == bResult )
        {
            if( D.L ) Debug.Log("Get Far Object FAILED!");
            return;
        }
    }
    
    /// <summary>
    /// 낚시대 생성
    /// </summary>
    public void LoadRod()
    {
        if( m_objRod )
        {
            Destroy( m_objRod );
        }
        
        string strName = "Item/Rod/Prefabs/Ro_0014_01";
        Object objRod = Resources.Load( strName );
        if( null == objRod )
        {
            if( D.L ) Debug.Log("Load Rod Object FAILED!");
            return;
        }
        
        // TackleData holds the rotation as Euler angles, so it is converted to a quaternion for
        // Instantiate.
        Quaternion qRot = Quaternion.identity;
        qRot.eulerAngles = TackleData.vRodInitRot;
        m_objRod = Instantiate( objRod, TackleData.vRodInitPos, qRot ) as GameObject;
        m_RodObject = m_objRod.AddComponent<CreditRodObject>();
        m_RodObject.Init();		
    }

    /// <summary>
    /// 릴 생성
    /// </summary>
    public void LoadReel()
    {
        if( m_objReel )
        {
            Destroy( m_objReel );
        }
        
        string strName = "Item/Reel/Prefabs/Re_0014_01";
        Object objReel = Resources.Load( strName );
        if( null == objReel )
        {
            if( D.L ) Debug.Log("Load Reel Object FAILED!");
            return;
        }
        
        m_objReel = Instantiate( objReel, Vector3.zero, Quaternion.identity ) as GameObject;				
        m_ReelObject = m_objReel.AddComponent<CreditReelObject>();
        m_ReelObject.Init();
    }
    
    /// <summary>
    /// 루어 생성
    /// </summary>
    public void LoadLure()
    {
        if( m_objLure )
        {
            Destroy( m_objLure );
        }
        
        string strName = "Item/Lure/Prefabs/Ba_0016_01";
        Object objLure = Resources.Load( strName );
        if( null == objLure )
        {
            if( D.L ) Debug.Log("Load Lure Object FAILED!");
            return;
        }
        
        m_objLure = Instantiate( objLure ) as GameObject;
        m_LureObject = m_objLure.AddComponent<CreditLureObject>();
        m_LureObject.Init();
    }
    
    /// <summary>
    /// 입질, 캐스팅 잔잔한 물 파티클
    /// </summary>
    private void LoadEffect()
    {
        // 입수 시 Particle
        string strPath = "Effect/Prefabs/feb_efj001";
        m_objJumpParticle = Instantiate(Resources.Load(strPath)) as GameObject;
        m_JumpParticleSys = m_objJumpParticle.GetComponent<ParticleSystem>();
        
        // 천이 물에 닿을 때 스플래쉬 Particle
        // feb_efs001
        strPath = "Effect/Prefabs/feb_efs001";
        Object objSplashEffect = Resources.Load( strPath );
        m_objSplashParticle = Instantiate( objSplashEffect ) as GameObject;
        m_SplashParticleSys = m_objSplashParticle.GetComponent<ParticleSystem>();
                
        // 캐스팅, 착수 시 Particle			
        m_objFightingParticle = Instantiate( objSplashEffect ) as GameObject;
        m_FightingParticleSys = m_objFightingParticle.GetComponent<ParticleSystem>();
        
        // 낚시줄에 연결되어 작용하는 물보라 파티클
        strPath = "Effect/Prefabs/feb_efl001";
        m_objLineParticle = Instantiate(Resources.Load(strPath)) as GameObject;
        m_LineParticleSys = m_objLineParticle.GetComponent<ParticleSystem>();
        
        // Line Wave
        GameObject goLineWaveObject = GameObject.FindWithTag( "LineWaveObject" );
        m_LineWaveObject = goLineWaveObject.GetComponent<CreditLineWaveObject>();
        m_LineWaveObject.Init();
    }
    
    /// <summary>
    /// 낚시줄 생성
    /// </summary>
    public void LoadFishLine()
    {
        if(D.L) Debug.Log("Load Fish Line");
        
        m_FishLineObject = m_2ndCamObject.GetComponent<CreditFishLineObject>();
        m_FishLineObject.Init( m_RodObject.GetGuide(), m_LureObject.GetTransform());
    }
    
    /// <summary>
    /// 물고기 생성
    /// </summary>
    public void LoadFish()
    {
        if(D.L) Debug.Log("Load Fish");
        
        if( m_objFish != null )
        {
            Object.Destroy( m_objFish );
        }
        
        PatchLoader2.LoadFish("feb_fi_0079_01", (UnityEngine.Object obj) => {
            // make GameObject
            m_objFish = Instantiate(obj) as GameObject;
            m_FishObject = m_objFish.AddComponent<CreditFishObject>();
            m_FishObject.Init( Vector3.zero );
            m_bLoadFish = true;
            UpdateLoadingProgress();
        });
    }
    
    /// <summary>
    /// 입수 이펙트 용 MainCam Texture, 상하 영역 Black Out, UI 생성
    /// </summary>
    private void LoadEtc()
    {
        GameObject goWhiteOutObj = GameObject.FindWithTag( "WhiteOutObject" );
        m_WhiteOutObject = goWhiteOutObj.GetComponent<CreditWhiteOutObject>();
        
        GameObject goUIObj = GameObject.FindWithTag( "CreditUIObject" );
        m_UIObject = goUIObj.GetComponent<CreditUIObject>();
        
        ActivePostEffect( false );
    }
    
    /// <summary>
    /// The cycle component is read from the main camera and started at the sunset start time for
    /// the credit procedure.
    /// </summary>
    private void SetDayNightCycle()
    {
        m_DayNightCycle = m_MainCamObject.GetComponent<DayNightCycle>();
        m_DayNightCycle.InitCheatDayNightCycle( SCENE_PROC.Credit, DAY_NIGHT_CYCLE.StartSunsetTime );
    }
    
    /// <summary>
    /// 포스트 이펙트 활성화
    /// </summary>
    public void ActivePostEffect( bool bActive ) 
    {		

        if( false == OptionInfo.bScreenEffect )
        {
            bActive = false;
        }
        
        PostEffectType.bEnable = bActive;
        if( bActive )
        {						
            // Camera
            m_OrthoCamObject.EnableOrthoCamera( true );
            m_2ndCamObject.SetClearFlag( CameraClearFlags.SolidColor );
            m_OrthoCamObject.SetClearFlag( CameraClearFlags.SolidColor );
            
            m_MainCamObject.ActiveRenderTexture( true );
            m_2ndCamObject.ActiveRenderTexture( true );
        }
        else
        {		
            m_OrthoCamObject.EnableOrthoCamera( false );
            m_2ndCamObject.SetClearFlag( CameraClearFlags.Nothing );
            m_OrthoCamObject.SetClearFlag( CameraClearFlags.Nothing );
            
            m_MainCamObject.ActiveRenderTexture( false );
            m_2ndCamObject.ActiveRenderTexture( false );
        }
    }
    
    /// <summary>
    /// Derives the master state from the DOF, water-ripple and motion-blur flags: any one set turns
    /// effects on, none set turns them off. The bEnable checks make a repeated call with no change
    /// do nothing. With the option off, all three flags are cleared first, so effects end up off.
    /// </summary>
    public void ActivePostEffect() 
    {		
        if( false == OptionInfo.bScreenEffect )
        {
            PostEffectType.bMotionBlur		= false;
            PostEffectType.bWaterRipple		= false;
            PostEffectType.bDOF				= false;
        }
        
        if(PostEffectType.bDOF ||
            PostEffectType.bWaterRipple ||
            PostEffectType.bMotionBlur)
        {		
            if(PostEffectType.bEnable)
                return;
            
            PostEffectType.bEnable = true;
            
            // Camera										
            m_OrthoCamObject.EnableOrthoCamera( true );
            m_2ndCamObject.SetClearFlag( CameraClearFlags.SolidColor );
            m_OrthoCamObject.SetClearFlag( CameraClearFlags.SolidColor );
            
            m_MainCamObject.ActiveRenderTexture( true );
            m_2ndCamObject.ActiveRenderTexture( true );
        }
        else
        {						
            if(!PostEffectType.bEnable)
                return;
            
            PostEffectType.bEnable = false;
            
            // Camera										
            m_OrthoCamObject.EnableOrthoCamera( false );
            m_2ndCamObject.SetClearFlag( CameraClearFlags.Nothing );
            m_OrthoCamObject.SetClearFlag( CameraClearFlags.Nothing );
            
            m_MainCamObject.ActiveRenderTexture( false );
            m_2ndCamObject.ActiveRenderTexture( false );
        }						
    }
    
    /// <summary>
    /// Stores the DOF flag, forced to false when the option is off, then lets ActivePostEffect()
    /// recompute the camera setup.
    /// </summary>
    public void ActiveDOF( bool bActive )
    {				
        if( false == OptionInfo.bScreenEffect )
        {
            bActive = false;
        }
        
        PostEffectType.bDOF = bActive;				
        
        ActivePostEffect();
    }
    
    /// <summary>
    /// The flag is stored and the camera setup recomputed whatever EnableWaterRipple returns; its
    /// result is only passed back to the caller.
    /// </summary>
    public bool ActiveWaterRipple( bool bActive, string strBumpTexName )
    {				
        if( false == OptionInfo.bScreenEffect )
        {
            bActive = false;
        }
        
        bool bResult = m_OrthoCamObject.EnableWaterRipple( bActive, strBumpTexName );
        
        PostEffectType.bWaterRipple = bActive;		
        
        ActivePostEffect();
        
        return bResult;
    }

    /// <summary>
    /// Setting the current state again changes nothing; the new state's handler runs at the next
    /// Update dispatch.
    /// </summary>
    public void SetCreditProcState( CREDIT_STATE eState )
    {
        if( m_eCreditState == eState ) return;		
        
        m_eCreditState = eState;		
    }
    
    private void UpdateIdle()
    {
    }
    
    /// <summary>
    /// Runs for one frame: puts rod, lure, line, camera and fish into their ready states, resets
    /// FightingInfo and moves on to Casting.
    /// </summary>
    private void UpdateReady()
    {
        m_RodObject.SetRodState( ROD_STATE.Ready );
        m_LureObject.SetLureState( LURE_STATE.Ready );
        m_FishLineObject.SetLineState( LINE_STATE.Ready );
        m_MainCamObject.SetCamState( MAIN_CAM_STATE.Ready );
        m_FishObject.SetFishState( FISH_STATE.Ready );
        FightingInfo.Reset();
        
        SetCreditProcState( CREDIT_STATE.Casting );
    }
    
    /// <summary>
    /// Runs once: zeroes the wait timer, starts the rod's wind-up and parks the state at Idle, so
    /// Waiting begins only when SetCreditProcState is called with it.
    /// </summary>
    private void UpdateCasting()
    {
        m_AccumTime = 0.0f;
        m_RodObject.SetRodState( ROD_STATE.WindUp );
        SetCreditProcState( CREDIT_STATE.Idle );
    }
    
    private void UpdateWaiting()
    {
        // The timer was zeroed at casting, so Waiting moves on once 4.5 s have built up, about 270
        // frames at 60 fps; layer 9 is one of the two layers the landing lights affect.
        m_AccumTime += Time.deltaTime;
        
        if( m_AccumTime < 4.5f ) return;
        						
        UnityUtil.SetLayerRecursively( m_objFish, 9 );
        SetCreditProcState( CREDIT_STATE.Hooking );
    }
    
    /// <summary>
    /// Applies the bite in one frame: the fish bites, the line straightens with particles, the rod
    /// hooks, the lure stops, the camera chases and ambient sound gives way to fighting sound. It
    /// then moves to Braking, whose handler is empty, so the state holds there until
    /// SetCreditProcState is called again.
    /// </summary>
    private void UpdateHooking()
    {
        m_FishObject.SetFishState( FISH_STATE.BiteLure );
        
        m_FishLineObject.EmitParticle( true );
        m_FishLineObject.SetLineState( LINE_STATE.CurveToStraight );
        
        m_RodObject.SetRodState( ROD_STATE.Hooking );
        m_LureObject.SetLureState( LURE_STATE.StopAnimate );
        m_MainCamObject.SetCamState( MAIN_CAM_STATE.FishChase );
        m_LineWaveObject.StopLineWaveParticle();
        
        // Sound
        PlayEffectSound( INGAME_EFFECT_SOUND.Hooking );
        
        m_SoundObject.StopAmbientSound();
        m_SoundObject.PlayFightingSound();
        
        SetCreditProcState( CREDIT_STATE.Braking );
    }
    
    private void UpdateBraking()
    {
    }
    
    private void UpdateFighting()
    {
    }
    
    /// <summary>
    /// Hides the line and its particles and deactivates the rod and reel before setting the landing
    /// states. It then swaps the fighting sound back to ambient, plays the big landing effect and
    /// parks at Idle.
    /// </summary>
    private void UpdateLanding()
    {
        m_FishLineObject.RenderLine( false );
        m_FishLineObject.RenderGuideLine( false );
        m_FishLineObject.EmitParticle( false );
        
        m_objRod.SetActive( false );
        m_objReel.SetActive( false );
        
        m_RodObject.SetRodState( ROD_STATE.Landing );		
        m_FishObject.SetFishState( FISH_STATE.Landing );				
        m_MainCamObject.SetCamState( MAIN_CAM_STATE.Landing );
        
        // Sound		
        m_SoundObject.StopFightingSound();
        
        m_SoundObject.PlayAmbientSound();
        m_SoundObject.PlayEffectSound(INGAME_EFFECT_SOUND.LandingResultBig);
        
        SetCreditProcState( CREDIT_STATE.Idle );
    }
    
    /// <summary>
    /// Does nothing but return the state to Idle.
    /// </summary>
    private void UpdateEnding()
    {
        SetCreditProcState( CREDIT_STATE.Idle );
    }

    /// <summary>
    /// These methods forward to the white-out and sound objects, so LoadEtc and LoadSound must have
    /// run before any of them is called.
    /// </summary>
    public void SetWhiteOutState( WHITE_OUT_STATE eState )
    {
        m_WhiteOutObject.SetWhiteOutState( eState );
    }

    public void PlayFightingSound()
    {
        m_SoundObject.PlayFightingSound();
    }
    
    public void PlayEffectSound(INGAME_EFFECT_SOUND eSound)
    {
        m_SoundObject.PlayEffectSound(eSound);
    }
    
    public void StopEffectSound(INGAME_EFFECT_SOUND eSound)
    {
        m_SoundObject.StopEffectSound(eSound);
    }
    
    /// <summary>
    /// Stops only the ambient sound; fighting and effect sounds keep playing.
    /// </summary>
    private void StopAllSound()
    {
        m_SoundObject.StopAmbientSound();
    }
    
    /// <summary>
    /// Progress starts at 0.33 and adds 0.33 for each finished async load: fish alone gives 0.66,
    /// and both give 0.99, which is raised to 1. Reaching both also moves the state to Ready; Init
    /// and each callback call this, so whichever load finishes last triggers it.
    /// </summary>
    private void UpdateLoadingProgress()
    {
        float progress = 0.33f;
        if (m_bLoadFish) progress += 0.33f;
        if (m_bLoadWater) progress += 0.33f;
        if (m_bLoadFish && m_bLoadWater) progress = 1f;
        
        if (m_bLoadFish && m_bLoadWater)
            SetCreditProcState(CREDIT_STATE.Ready);
        
        LoadingCamera.UpdateProgress(progress);
    }
}
