/*
 * Runs the in-game fishing scene as one state of the scene procedure. Enter looks up the UI, fills
 * a table of loading steps and blanks the cameras. Execute then calls the step for the current
 * LOADING_STATE once per frame until the scene is built. Most steps spawn one part of the scene
 * (camera links, sound, map with animated water, boat, lights, rod, reel, lure, effects, line) and
 * advance the state at once. The water and fish requests instead leave an empty waiting step
 * running until their loader's callback advances it. Once loading is done, FishingManager is
 * driven each frame and switched through ChangeFishingState, while public wrappers let other code
 * drive UI panels, sounds, post effects and line-break handling.
 */
using UnityEngine;
using System;

public sealed class InGameProc : FSMState<SceneProcedure> {
	/// <summary>
	/// Resolves through Singleton&lt;InGameProc&gt;, so the static helpers at the end of the class
	/// and outside callers reach the same shared instance.
	/// </summary>
	public static InGameProc Instance { get { return Singleton<InGameProc>.Instance; } }

	/// <summary>
	/// Name of the loading state seen on the previous Execute; being static, it keeps its value
	/// across scene entries.
	/// </summary>
	private static string m_last_state = string.Empty;
	
	#region Variables For Access
	// Fishing Related Variables
	public GameObject m_objRod;
	public RodObject m_RodObject;
	
	public GameObject m_objReel;
	public ReelObject m_ReelObject;
	
	public GameObject m_objLure;
	public LureObject m_LureObject;
	
	public GameObject m_objFish;
	public FishObject m_FishObject;
	
	public GameObject m_objFishLine;
	public FishLineObject m_FishLineObject;
	
	public GameObject m_objCastPoint;
	public CastPointObject m_CastPointObject;
	
	public GameObject m_objJumpParticle;
	public ParticleSystem m_JumpParticleSys;
	
	public GameObject m_objSplashParticle;
	public ParticleSystem m_SplashParticleSys;
	
	public GameObject m_objLineParticle;
	public ParticleSystem m_LineParticleSys;
	
	public GameObject m_objFightingParticle;
	public ParticleSystem m_FightingParticleSys;
	
	public GameObject m_objLightning;
	public ParticleSystem m_LightningParticleSys;
	
	public InAppRecObject m_InAppRecObject;
	public CountingObject m_CountingObject;

	public TwinkleObject m_TwinkleObject;

	public LineWaveObject m_LineWaveObject;
	
	public AdBalloonObject m_AdBalloonObject;

	public UnderWaterObject	m_UnderWaterObject;

	public AchieveMsg m_AchieveMsgObject;
	
	public SpriteTexObject m_SpriteTexObject;

	public StrikeObject m_StrikeObject;
	
	public LensEffectObject m_LensEffectObject;

	public WeatherObject m_WeatherObject;
	
	public SoundObject m_SoundObject;
	// Camera Related Variables
	public MainCamObject m_MainCamObject;
	public SecondCamObject m_2ndCamObject;
	public OrthoCamObject m_OrthoCamObject;
	
	// MapEnv Related Variables
	public GameObject m_objMap;
	
	/// <summary>
	/// Boat spawned by SetBoat and destroyed in Exit.
	/// </summary>
	GameObject	m_objBoat;
	
	GameObject	m_objMapNPC;

	/// <summary>
	/// Rain effect created inactive in LoadEffect; ActiveRain reaches a null field if called before
	/// that step has run.
	/// </summary>
	GameObject	m_objRain;
	
	/// <summary>
	/// Main directional light from SetLight; the two landing lights below are copies of it parented
	/// to the map.
	/// </summary>
	public Transform m_tmMainLight;
	public Transform m_tm1stLandingLight;
	public Transform m_tm2ndLandingLight;

	/// <summary>
	/// Child transforms of the map prefab looked up by name; each stays null when its child is
	/// missing.
	/// </summary>
	public Transform m_tmWaterSurface;
	public Transform m_tmSky;
	public Transform m_tmFarObject;
	
	public DayNightCycle m_DayNightCycle;

	
	public GameObject m_objMainPanel;
	public InGamePanel m_uiInGamePanel;
	public InGameMiscUI2 m_InGameMiscUI;
	public InGameCastingUI m_InGameCastingUI;
	public InGameWhiteOut m_InGameWhiteOut;
	public InGameLineEffect m_InGameLineEffect;
	public InGameFishingInfo m_InGameFishingInfo;
	public InGameTension m_InGameTension;
	public InGameTensionWarning m_InGameTensionWarning;
	public TutorialObject m_TutorialObject;

	public JerkingEffect m_JerkingEffect;
	
	// NPC Related Variables
	public NPC_Dialog m_npcDialog;
	
	// etc
	public FightingMessage m_FightingMessage;

	
	/// <summary>
	/// Mirror of the state last requested from FishingManager; ChangeFishingState compares against
	/// it to refuse a repeated request.
	/// </summary>
	public FISHING_STATE m_eFishingState;
	
	public FishingContest m_currContest;
	#endregion
	
	#region Variables For inner Loading
	/// <summary>
	/// Index into m_delLoadingFunc; Execute runs the delegate stored at this position every frame.
	/// </summary>
	public LOADING_STATE m_eLoadingState;
	/// <summary>
	/// One delegate per LOADING_STATE, sized PostLoadComplete + 1 so every state up to
	/// PostLoadComplete has a slot.
	/// </summary>
	private LoadingFunc[] m_delLoadingFunc;
	#endregion
	
	private DateTime m_DateTime;

	/// <summary>
	/// True from Enter until progress first reaches 1, so UIManager.UnlockInput is called only once
	/// per load.
	/// </summary>
	private bool m_bLockInput;
	/// <summary>
	/// Culling mask of the main camera saved on Enter; Enter sets the live mask to 0 so nothing
	/// draws while loading, and LoadingEtc writes this value back.
	/// </summary>
	private static int s_iMainCameraMask;
	
	/// <summary>
	/// Runs once when the singleton is built and only initialises FishingManager; scene setup waits
	/// for Enter.
	/// </summary>
	public InGameProc() {
		if (D.L) Debug.Log("TutInGameProc Constructor");
		FishingManager.Instance.Init();
	}
	
    /// <summary>
    /// InitUI must come before Resume, because Resume reads the in-game panel and casting UI that
    /// InitUI looks up. Resume also sets Time.timeScale back to 1, so a scene entered after Pause
    /// does not stay frozen.
    /// </summary>
    public override void Enter(SceneProcedure SceneProc) {
		if (D.L) Debug.Log ("InGameProc Enter");
		Resources.UnloadUnusedAssets();

		InitUI();
		Resume();

		EquipUtil.SetEquipInfo();

		// 로딩 시퀀스 함수 등록.
		m_eLoadingState = LOADING_STATE.LoadInGameCamera;
		// The table is rebuilt on every Enter. Slots without a delegate stay null, so
		// m_eLoadingState may only take the values registered here, or Execute calls a null
		// delegate.
		m_delLoadingFunc = new LoadingFunc[(int)LOADING_STATE.PostLoadComplete + 1];
		m_delLoadingFunc[(int)LOADING_STATE.LoadInGameCamera]	= LoadingInGameCamera;
		m_delLoadingFunc[(int)LOADING_STATE.LoadSound]			= LoadingSound;

		m_delLoadingFunc[(int)LOADING_STATE.LoadWaterReq]		= LoadingWaterReq;
		m_delLoadingFunc[(int)LOADING_STATE.LoadWaterWaiting]	= LoadingWaterWaiting;

		m_delLoadingFunc[(int)LOADING_STATE.LoadMap]			= LoadingMap;
		m_delLoadingFunc[(int)LOADING_STATE.LoadRod]			= LoadingRod;
		m_delLoadingFunc[(int)LOADING_STATE.LoadReel]			= LoadingReel;
		m_delLoadingFunc[(int)LOADING_STATE.LoadCastingBar]		= LoadingCastingBar;
		m_delLoadingFunc[(int)LOADING_STATE.LoadLure]			= LoadingLure;
		m_delLoadingFunc[(int)LOADING_STATE.LoadEffect]			= LoadingEffect;
		m_delLoadingFunc[(int)LOADING_STATE.LoadLine]			= LoadingLine;

		m_delLoadingFunc[(int)LOADING_STATE.LoadFishReq]		= LoadingFishReq;
		m_delLoadingFunc[(int)LOADING_STATE.LoadFishWaiting]	= LoadingFishWaiting;

		m_delLoadingFunc[(int)LOADING_STATE.LoadEtc]			= LoadingEtc;
		m_delLoadingFunc[(int)LOADING_STATE.PostLoadComplete]	= PostLoadingComplete;

		// Input stays locked until UpdateProgressRate sees progress reach 1 at PostLoadComplete.
		m_bLockInput = true;
		UIManager.instance.LockInput();

		// The main camera and the first UI camera stop drawing during loading; LoadingEtc restores
		// both once the scene is built.
		s_iMainCameraMask = Camera.main.cullingMask;
		Camera.main.cullingMask = 0;
		UIManager.instance.uiCameras[0].camera.enabled = false;

		// The contest lookup uses the current map ID, so MapInfo.currentMap must be set before
		// entering.
		m_currContest = ContestInfo.GetCurrentContestData(MapInfo.currentMap.m_strID);
		// While the in-game tutorial is unfinished the map page is forced to 2, which picks page
		// 2's water sheet, environment scripts and fish setup in the later steps.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			WorldMapData.nSelMapPage = 2;
		}

		if (D.L) Debug.Log ("InGameProc Enter End");

		// In battle mode a periodic server check starts; its timer advances only through the
		// MyTimerManager update in Execute.
		if (InGameInfo.IsBattleMode)
		{
			SetBattleFightingTimer();
		}
	}

	/// <summary>
	/// Called once per frame. A step that finishes synchronously advances m_eLoadingState, so the
	/// next step runs on the next frame. The two waiting steps do nothing and hold the load until
	/// an async callback moves the state on.
	/// </summary>
	public override void Execute(SceneProcedure SceneProc) {
		if (InGameInfo.IsBattleMode)
		{
			MyTimerManager.Instance.Update();
		}

		// The stored name is replaced only when the state actually changes.
		if (m_last_state != m_eLoadingState.ToString())
		{
			m_last_state = m_eLoadingState.ToString();
		}

		m_delLoadingFunc[(int)m_eLoadingState]();
	}
	
	/// <summary>
	/// Turning DOF and water ripple off goes through ActivePostEffect, which drops the
	/// render-texture setup once no effect is left. FishingManager is put back into InitState
	/// before the objects it works with are destroyed.
	/// </summary>
	public override void Exit(SceneProcedure SceneProc) {
		if (D.L) Debug.Log ("InGameProc Exit");
		ActiveDOF(false);
		ActiveWaterRipple(false, null);
		
		m_uiInGamePanel.Ready();

		FishingManager.Instance.SetState(InitState.Instance);
		
		// Objects spawned by the loading steps are destroyed here; the landing lights are children
		// of the map and go with it.
		GameObject.Destroy(m_objJumpParticle);
		GameObject.Destroy(m_objSplashParticle);
		GameObject.Destroy(m_objLineParticle);
		GameObject.Destroy(m_objFightingParticle);
		GameObject.Destroy(m_objCastPoint);
		GameObject.Destroy(m_objFish);
		GameObject.Destroy(m_objFishLine);
		GameObject.Destroy(m_objLure);
		GameObject.Destroy(m_objReel);
		GameObject.Destroy(m_objRod);
		GameObject.Destroy(m_objBoat);
		GameObject.Destroy(m_objMap);
		GameObject.Destroy(m_objMapNPC);
	}
	
	/// <summary>
	/// Maps the enum to the matching FishingManager state singleton. A request for the state
	/// already held is logged and ignored, so that state's entry code does not run twice. A value
	/// with no case is logged but is still stored in m_eFishingState, while FishingManager keeps
	/// its current state.
	/// </summary>
	public void ChangeFishingState(FISHING_STATE eState) {
		if (m_eFishingState == eState) {
			if (D.L) Debug.LogError("ChangeFishingState error! Prev : " + m_eFishingState + ", Curr : " + eState);
			return;
		}
		
		switch (eState) {
		case FISHING_STATE.Init : 			FishingManager.Instance.ChangeState(InitState.Instance); break;
		case FISHING_STATE.FirstReady : 	FishingManager.Instance.ChangeState(FirstReadyState.Instance); break;
		case FISHING_STATE.TutReady : 		FishingManager.Instance.ChangeState(TutReadyState.Instance); break;
		case FISHING_STATE.Ready : 			FishingManager.Instance.ChangeState(ReadyState.Instance); break;
		case FISHING_STATE.Casting : 		FishingManager.Instance.ChangeState(CastingState.Instance); break;
		case FISHING_STATE.TutWaiting : 	FishingManager.Instance.ChangeState(TutWaitingState.Instance);  break;
		case FISHING_STATE.Waiting : 		FishingManager.Instance.ChangeState(WaitingState.Instance);  break;
		case FISHING_STATE.Loading : 		FishingManager.Instance.ChangeState(LoadingState.Instance);  break;
		case FISHING_STATE.Hooking : 		FishingManager.Instance.ChangeState(HookingState.Instance);  break;
		
		case FISHING_STATE.TutBraking : 	FishingManager.Instance.ChangeState(TutBrakingState.Instance);  break;
		case FISHING_STATE.Braking : 		FishingManager.Instance.ChangeState(BrakingState.Instance);  break;

		case FISHING_STATE.TutFighting : 	FishingManager.Instance.ChangeState(TutFightingState.Instance);  break;
		case FISHING_STATE.Fighting : 		FishingManager.Instance.ChangeState(FightingState.Instance);  break;
		case FISHING_STATE.TutLanding : 	FishingManager.Instance.ChangeState(TutLandingState.Instance);  break;
		case FISHING_STATE.Landing : 		FishingManager.Instance.ChangeState(LandingState.Instance);  break;
		case FISHING_STATE.PostLanding : 	FishingManager.Instance.ChangeState(PostLandingState.Instance);  break;
		
		case FISHING_STATE.LineBreaking : 	FishingManager.Instance.ChangeState(LineBreakingState.Instance);  break;
		case FISHING_STATE.LineBreakingNoti : 	FishingManager.Instance.ChangeState(LineBreakingNotiState.Instance);  break;
		case FISHING_STATE.LooseTension : 	FishingManager.Instance.ChangeState(LooseTensionState.Instance);  break;
		case FISHING_STATE.Retry : 			FishingManager.Instance.ChangeState(RetryState.Instance);  break;
		
		default : 
			if (D.L) Debug.LogError("Not Defined Fishing State.");
			break;
		}
		
		m_eFishingState = eState;
	}
	
	#region Loading Related
	

	/// <summary>
	/// Progress is the state's enum value divided by PostLoadComplete's value; a state whose value
	/// is half of PostLoadComplete's shows 0.5. PostLoadComplete is the highest slot in the table,
	/// so the rate reaches 1 only there, and that is where input is unlocked.
	/// </summary>
	private void UpdateProgressRate() {
		float fRate = (int)m_eLoadingState / (float)LOADING_STATE.PostLoadComplete; 
		LoadingCamera.UpdateProgress(fRate);
		if (fRate >= 1f) {
			if (m_bLockInput) {
				m_bLockInput = false;
				UIManager.instance.UnlockInput();
			}
		}
	}


	/// <summary>
	/// Runs first because later steps use the camera components it finds: SetDayNightCycle reads
	/// the main camera and LoadFishLine the second camera.
	/// </summary>
	private void LoadingInGameCamera()
	{
		LoadCamera();

		m_eLoadingState = LOADING_STATE.LoadSound;
		UpdateProgressRate();
		if (D.L) Debug.Log("LoadingInGameCamera OK");
	}

	/// <summary>
	/// Sound is set up before LoadingEtc calls ChangeSoundVolume and before the sound wrappers are
	/// used.
	/// </summary>
	private void LoadingSound()
	{
		LoadSound();

		m_eLoadingState = LOADING_STATE.LoadWaterReq;
		UpdateProgressRate();
		if (D.L) Debug.Log("LoadingSound OK");
	}

	/// <summary>
	/// Spawns the map prefab named after the current map ID and turns its water mesh into an
	/// animated sprite sheet. The texture request is asynchronous. The state first moves to
	/// LoadWaterWaiting, whose step is empty, and the loader's callback later loads the textures,
	/// enables the animation and moves the state to LoadMap.
	/// </summary>
	void LoadingWaterReq() {
		// A map left from an earlier load is destroyed before the new one is spawned.
		if (m_objMap) {
			GameObject.Destroy(m_objMap);
		}

		string strBasePath = string.Empty;
		strBasePath = "Map/Prefabs/" + MapInfo.currentMap.m_strID;
		m_objMap = GameObject.Instantiate(Resources.Load(strBasePath)) as GameObject;
		m_objMap.transform.localPosition = Vector3.zero;

		// The water mesh is found by child name; when it is missing the method logs and returns
		// before changing the state.
		if (false == UnityUtil.GetChild(m_objMap.transform, "msh_wave000", out m_tmWaterSurface)) {
			if (D.L) Debug.LogError("Add Water Script FAILED!");
			return;
		}

		// Only the X angle is overwritten, so the prefab's Y and Z rotation are kept.
		Vector3 v3 = m_tmWaterSurface.eulerAngles;
		v3.x = -90;
		m_tmWaterSurface.eulerAngles = v3;

		m_tmWaterSurface.renderer.material.shader = Shader.Find("Mobile/VertexLit (Only Directional Lights)");

		m_SpriteTexObject = m_tmWaterSurface.gameObject.AddComponent<SpriteTexObject>();

		// Sprite sheet layout chosen per map page. In each case rows times unit size fits within
		// the total size: 4×512 = 2048, 5×408 = 2040 of 2048, and 5×204 = 1020 of 1024. Any other
		// page is only logged, and the component keeps whatever values it had.
		switch (WorldMapData.nSelMapPage)
		{
		case 0:
			m_SpriteTexObject.m_iTexNum = 3;
			m_SpriteTexObject.m_iTotRowNum = 4;
			m_SpriteTexObject.m_iTotColumnNum = 4;
			m_SpriteTexObject.m_iAniFramePerSec = 30;
			m_SpriteTexObject.m_fTotTexSize = 2048f;
			m_SpriteTexObject.m_fUnitTexSize = 512;
			m_SpriteTexObject.m_fPadding = 0.0f;
			break;

		
		case 1:
			m_SpriteTexObject.m_iTexNum = 1;
			m_SpriteTexObject.m_iTotRowNum = 5;
			m_SpriteTexObject.m_iTotColumnNum = 5;
			m_SpriteTexObject.m_iAniFramePerSec = 30;
			m_SpriteTexObject.m_fTotTexSize = 2048f;
			m_SpriteTexObject.m_fUnitTexSize = 408;
			m_SpriteTexObject.m_fPadding = 0.0f;
			break;

		case 2:
			m_SpriteTexObject.m_iTexNum = 4;
			m_SpriteTexObject.m_iTotRowNum = 4;
			m_SpriteTexObject.m_iTotColumnNum = 4;
			m_SpriteTexObject.m_iAniFramePerSec = 33;
			m_SpriteTexObject.m_fTotTexSize = 2048f;
			m_SpriteTexObject.m_fUnitTexSize = 512;
			m_SpriteTexObject.m_fPadding = 0.0f;
			break;

		
		case 3:
			m_SpriteTexObject.m_iTexNum = 1;
			m_SpriteTexObject.m_iTotRowNum = 5;
			m_SpriteTexObject.m_iTotColumnNum = 5;
			m_SpriteTexObject.m_iAniFramePerSec = 30;
			m_SpriteTexObject.m_fTotTexSize = 1024f;
			m_SpriteTexObject.m_fUnitTexSize = 204;
			m_SpriteTexObject.m_fPadding = 0.0f;
			break;

		default:
			if (D.L) Debug.LogError("WorldMapData.nSelMapPage=" + WorldMapData.nSelMapPage);
			break;
		}

		// The component stays disabled until the callback has given it textures.
		m_SpriteTexObject.m_bUseLoadDefault = false;
		m_SpriteTexObject.enabled = false;

		// The loader index is one-based: page 0 asks for water set 1 and page 2 for set 3.
		int iIndex = WorldMapData.nSelMapPage + 1;
		PatchLoader2.LoadWater(iIndex, delegate(Texture[] waters) { 
			m_SpriteTexObject.LoadTexture(waters);
			m_SpriteTexObject.enabled = true;
			
			m_eLoadingState = LOADING_STATE.LoadMap;
			UpdateProgressRate();
		});

		// Set after the request is issued. The callback's own assignment of LoadMap is what ends
		// the waiting step.
		m_eLoadingState = LOADING_STATE.LoadWaterWaiting;
		UpdateProgressRate();
		if (D.L) Debug.Log("LoadingWaterReq OK");
	}

	/// <summary>
	/// Runs every frame while the water textures load and does nothing, so the state changes only
	/// through the loader callback.
	/// </summary>
	void LoadingWaterWaiting() {
	}
	
	/// <summary>
	/// Needs m_objMap from the water step and m_MainCamObject from the camera step.
	/// </summary>
	private void LoadingMap() {
		LoadMapEnv();
		m_eLoadingState = LOADING_STATE.LoadRod;
		UpdateProgressRate();
		if (D.L) {
			Debug.Log("LoadingMap OK");
		}
	}
	
	/// <summary>
	/// The rod is loaded before the reel, lure and line; the line step needs the rod's guide.
	/// </summary>
	private void LoadingRod() {
		LoadRod();
		m_eLoadingState = LOADING_STATE.LoadReel;
		UpdateProgressRate();
		if (D.L) {
			Debug.Log("LoadingRod OK");
		}
	}
	
	private void LoadingReel() {
		LoadReel();
		m_eLoadingState = LOADING_STATE.LoadCastingBar;
		UpdateProgressRate();
		if (D.L) {
			Debug.Log("LoadingReel OK");
		}
	}
	
	private void LoadingCastingBar() {
		LoadCastingBar();
		m_eLoadingState = LOADING_STATE.LoadLure;
		UpdateProgressRate();
		if (D.L) {
			Debug.Log("LoadingCastingBar OK");
		}
	}
	
	/// <summary>
	/// The lure must exist before the line and fish steps, which both read its transform.
	/// </summary>
	private void LoadingLure() {
		LoadLure();
		m_eLoadingState = LOADING_STATE.LoadEffect;
		UpdateProgressRate();
		if (D.L) {
			Debug.Log("LoadingLure OK");
		}
	}
	
	private void LoadingEffect() {
		LoadEffect();
		m_eLoadingState = LOADING_STATE.LoadLine;
		UpdateProgressRate();
		if (D.L) {
			Debug.Log("LoadingEffect OK");
		}
	}
	
	/// <summary>
	/// Ties the line between the rod guide and the lure, so it must follow both.
	/// </summary>
	private void LoadingLine() {
		LoadFishLine();
		m_eLoadingState = LOADING_STATE.LoadFishReq;
		UpdateProgressRate();
		if (D.L) {
			Debug.Log("LoadingLine OK");
		}
	}
	
	/// <summary>
	/// Starts the fish load and parks Execute on the empty LoadFishWaiting step. The callback
	/// advances to LoadEtc and updates the progress bar; this method leaves the bar unchanged.
	/// </summary>
	private void LoadingFishReq() {
		LoadFishAsync(delegate {
			m_eLoadingState = LOADING_STATE.LoadEtc;
			UpdateProgressRate();
			if (D.L) {
				Debug.Log("LoadingFish OK");
			}
		});
		
		m_eLoadingState = LOADING_STATE.LoadFishWaiting;
		
		if (D.L) {
			Debug.Log("LoadingFishReq OK");
		}
	}	

	/// <summary>
	/// Runs every frame while the fish loads and does nothing; LoadFishAsync's callback moves the
	/// state on.
	/// </summary>
	private void LoadingFishWaiting() {
	}
	
	/// <summary>
	/// Final build step. It finds the remaining tagged helpers, applies sound volume and chooses
	/// the first fishing state. It then marks loading complete and restores the cameras.
	/// </summary>
	private void LoadingEtc() {
		if (D.L) {
			Debug.Log("LoadingEtc()");
		}
		// The tagged objects found here are used without null checks, so each must already be
		// present in the scene.
		GameObject objFight = GameObject.FindWithTag("FightingMessage");
		m_FightingMessage = objFight.GetComponent<FightingMessage>();

		GameObject obj = GameObject.FindWithTag("AdBalloonObject");
		m_AdBalloonObject = obj.GetComponent<AdBalloonObject>();
		m_AdBalloonObject.Init();

		GameObject objUnderWater = GameObject.FindWithTag("UnderWaterObject");
		m_UnderWaterObject = objUnderWater.GetComponent<UnderWaterObject>();
		m_UnderWaterObject.ActiveUnderWater(false);

		GameObject objAchieveMsg = GameObject.Find("AchieveMessage");
		m_AchieveMsgObject = objAchieveMsg.GetComponent<AchieveMsg>();
		
		ChangeSoundVolume();
		
		// Set directly rather than through ChangeFishingState, so the request below is never
		// refused as a repeat. For example, if a previous visit ended in Ready, asking for Ready
		// again would otherwise be ignored.
		m_eFishingState = FISHING_STATE.Init;
		
		// Tutorial players start in TutReady. Other players start in Ready when the map ID is in
		// m_listFirstEnter, or when the map has no '<mapID>_DESC_01' text, which also enables the
		// cheer popup. In every other case FirstReady is used.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd) {
			ChangeFishingState(FISHING_STATE.TutReady);
		}
		else {
			bool bEnter = false;
			string strMapID = MapInfo.currentMap.m_strID;
			string strKey = string.Format("{0}_DESC_01", strMapID);

			// The IDs are compared case-insensitively and the loop has no break, so every entry is
			// checked; one match is enough.
			foreach(FishingKeyValue value in UserInfo.Data.m_listFirstEnter)
			{
				if( string.Compare(value.m_strID, strMapID, true) == 0 )
				{
					bEnter = true;
				}
			}

			if( bEnter == true )
			{
				ChangeFishingState(FISHING_STATE.Ready);
			}
			else if( false == Localization.IsExists(strKey) )
			{
				ContestInfo.IsCheerPopupEnable = true;
				ChangeFishingState(FISHING_STATE.Ready);
			}
			else {
				ChangeFishingState(FISHING_STATE.FirstReady);
			}
		}
		
		TargetFishInfo.m_bRetry = false;
		
		// Post effects are forced off after every load, whatever flags were left over from before.
		ActivePostEffect(false);

		// Reaching PostLoadComplete gives progress 1, which unlocks input.
		m_eLoadingState = LOADING_STATE.PostLoadComplete;
		UpdateProgressRate();

		Camera.main.cullingMask = s_iMainCameraMask;
		UIManager.instance.uiCameras[0].camera.enabled = true;

		// The page and location just loaded become the previous ones.
		WorldMapData.nPrevMapPage = WorldMapData.nSelMapPage;
		WorldMapData.nPrevLocIdx = WorldMapData.nSelLocIndex;

		if (D.L) { Debug.Log("LoadingEtc OK"); }
	}
	
	/// <summary>
	/// Steady state after loading: each frame drives the fishing state machine.
	/// </summary>
	private void PostLoadingComplete() {
		FishingManager.Instance.Update();
	}
	#endregion
	
	/// <summary>
	/// The main camera must carry MainCamObject; the second and ortho cameras are found by tag. The
	/// two water-drop textures are loaded and the results dropped; LineBreaking later passes the
	/// line-break one by name to ActiveWaterRipple.
	/// </summary>
	private void LoadCamera() {
		m_MainCamObject = (Camera.main as Camera).GetComponent<MainCamObject>();
		m_MainCamObject.SetCamState(MAIN_CAM_STATE.Idle);

		GameObject objSecondCam = GameObject.FindWithTag("SecondCamera");
		m_2ndCamObject = objSecondCam.GetComponent<SecondCamObject>();

		GameObject objOrthoCam = GameObject.FindWithTag("OrthoCamera");
		m_OrthoCamObject = objOrthoCam.GetComponent<OrthoCamObject>();
		
		Resources.Load("Texture/LandingWaterDrop");
		Resources.Load("Texture/LineBreakWaterDrop");
	}
	
	/// <summary>
	/// Stops the BGM, then builds a holder object named and tagged for sound, attaches a
	/// SoundObject set up for the InGame scene and starts the ambient sound.
	/// </summary>
	public void LoadSound()
	{
		SoundManager.Instance.StopBGM();
		
		GameObject obj = new GameObject();
		obj.name = "SoundDummyObject";
		UnityUtil.SetTag(obj.transform, obj.name, "Sound");
		
		m_SoundObject = obj.AddComponent<SoundObject>();
		m_SoundObject.Init(SCENE_PROC.InGame);
		
		PlayAmbientSound();
	}
	
	/// <summary>
	/// Order matters where calls share state: SetEnvScript, SetLight and SetDynamicObject attach to
	/// m_objMap, and SetDayNightCycle reads components from m_MainCamObject.
	/// </summary>
	private void LoadMapEnv() {
		SetBoat();
		SetEnvScript();
		
		SetLight();
		SetSky();
		SetFarObject();
		SetDayNightCycle();
		SetDynamicObject();
	}
	
	/// <summary>
	/// The boat prefab name comes from the map ID with 'M_' replaced by 'Bo_'. At location 3, '_04'
	/// is then replaced by '_01', so an ID 'M_X_04' gives 'Bo_X_01'. Replace acts on every
	/// occurrence of the text.
	/// </summary>
	private void SetBoat() {
		if (m_objBoat) {
			GameObject.Destroy(m_objBoat);
		}
		
		string strID = MapInfo.currentMap.m_strID;
		string strBoat = strID.Replace("M_", "Bo_");
		switch (WorldMapData.nSelLocIndex) {
		case 0 :
		case 1 :
		case 2 :
			break;
		case 3 :
			strBoat = strBoat.Replace("_04", "_01");
			break;
		}
		
		string strBasePath = "Item/Boat/Prefabs/" + strBoat;

		m_objBoat = GameObject.Instantiate(Resources.Load(strBasePath)) as GameObject;
		m_objBoat.AddComponent<BoatObject>();
	}
	
	/// <summary>
	/// Adds map-specific behaviour components and is skipped entirely during the in-game tutorial.
	/// Only three page and location pairs get one: page 0 location 0, page 1 location 3, and page 2
	/// location 0. The other cases are empty.
	/// </summary>
	private void SetEnvScript() {
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd) {
			return;
		}
		switch (WorldMapData.nSelMapPage) {
		case 0 :
			switch (WorldMapData.nSelLocIndex) {
			case 0 :
				m_objMap.AddComponent<NightTexAniObject>();
				break;
			case 1 :
			case 2 :
			case 3 :
				break;
			}
			break;
			
		case 1 :
			switch (WorldMapData.nSelLocIndex) {
			case 0 : 
			case 1 : 
			case 2 :
				break;
			case 3 :
				m_objMap.AddComponent<TrainObject>();
				break;
			}
			break;
			
		case 2 :
			switch (WorldMapData.nSelLocIndex) {
			case 0 : 
				m_objMap.AddComponent<VesselObject>();
				break;
			case 1 : 
			case 2 :
			case 3 :
				break;
			}
			break;
			
		case 3 :
			switch (WorldMapData.nSelLocIndex) {
			case 0 : 
			case 1 : 
			case 2 :
			case 3 : 
				break;
			}
			break;
			
		default :
			break;
		}
		
		// Location 3 always gets fireworks. Elsewhere, except on page 2, Random.Range(0, 10)
		// returns 0 to 9 and values 0 to 4 add them, a 5 in 10 chance per load.
		if (WorldMapData.nSelLocIndex == 3) {
			m_objMap.AddComponent<FireWorkObject>();
		}
		else {
			if (WorldMapData.nSelMapPage != 2) {
				int iRand = UnityEngine.Random.Range(0, 10);
				if (iRand < 5) {
					m_objMap.AddComponent<FireWorkObject>();
				}
			}
		}
	}
	
	/// <summary>
	/// Creates the main directional light from MapEnvData, then two copies of it on layer 18 as
	/// landing lights. The copies are parented to the map, so they are destroyed with it in Exit or
	/// in the next water step.
	/// </summary>
	private void SetLight() {
		GameObject objLight = new GameObject("MainLight");
		objLight.AddComponent<Light>();
		objLight.light.color = Color.white;
		objLight.light.type = LightType.Directional;
		objLight.light.cullingMask = 524319;
		
		m_tmMainLight = objLight.transform;
		m_tmMainLight.position = MapEnvData.vLightPos;
		m_tmMainLight.eulerAngles = MapEnvData.vLightRot;
		
		GameObject lightObj = (GameObject)GameObject.Instantiate(m_tmMainLight.gameObject);
		lightObj.layer = 18;
		m_tm1stLandingLight = lightObj.transform;
		m_tm1stLandingLight.name = "LandingLight1st";
		m_tm1stLandingLight.parent = m_objMap.transform; 		
		m_tm1stLandingLight.position = Vector3.zero;
		m_tm1stLandingLight.eulerAngles = new Vector3(330, 141, 0);
		
		m_tm1stLandingLight.light.type = LightType.Directional;
		m_tm1stLandingLight.light.intensity = 1f;
		m_tm1stLandingLight.light.enabled = true;
		// 1 << 9 plus 1 << 18 limits this light to objects on layers 9 and 18.
		m_tm1stLandingLight.light.cullingMask = (1 << 9) + (1 << 18);
		
		
		lightObj = (GameObject)GameObject.Instantiate(m_tmMainLight.gameObject);
		lightObj.layer = 18;
		m_tm2ndLandingLight = lightObj.transform;
		m_tm2ndLandingLight.name = "LandingLight2nd";
		
		m_tm2ndLandingLight.parent = m_objMap.transform;
		m_tm2ndLandingLight.position = Vector3.zero;
		m_tm2ndLandingLight.eulerAngles = new Vector3(33, 330, 0);
		
		m_tm2ndLandingLight.light.type = LightType.Directional;
		m_tm2ndLandingLight.light.intensity = 1f;
		m_tm2ndLandingLight.light.enabled = true;
		m_tm2ndLandingLight.light.cullingMask = (1 << 9) + (1 << 18);
	}
	
	/// <summary>
	/// Switches the sky mesh to a custom shader; a missing sky child is only logged and leaves
	/// m_tmSky null.
	/// </summary>
	private void SetSky() {

		if (false == UnityUtil.GetChild(m_objMap.transform, "msh_all_sky001", out m_tmSky)) {
			if (D.L) Debug.Log("Get Sky Object FAILED!");
			return;
		}

		m_tmSky.renderer.material.shader = Shader.Find("Custom/WC_Sky");
	}
	
	/// <summary>
	/// Only stores the named child's transform for later use; a missing child is logged.
	/// </summary>
	private void SetFarObject() {
		if (false == UnityUtil.GetChild(m_objMap.transform, "msh_m001_001", out m_tmFarObject)) {
			if (D.L) Debug.Log("Get Far Object FAILED!");
			return;
		}
	}
	
	
	
	/// <summary>
	/// Once the tutorial is done the normal cycle starts. During the tutorial a cheat cycle begins
	/// at day time, and NextDayNightCycle advances it only in that case. Weather on the main camera
	/// is initialised here too.
	/// </summary>
	private void SetDayNightCycle() {
		m_DayNightCycle = m_MainCamObject.GetComponent<DayNightCycle>();
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd) {
			m_DayNightCycle.InitDayNightCycle( true );
		}
		else {
			m_DayNightCycle.InitCheatDayNightCycle(SCENE_PROC.InGame, DAY_NIGHT_CYCLE.StartDayTime);
		}

		m_WeatherObject = m_MainCamObject.GetComponent<WeatherObject>();
		m_WeatherObject.Init();
	}
	
	/// <summary>
	/// DayNightMapObject is added to the map itself, so it is destroyed together with the map.
	/// </summary>
	private void SetDynamicObject() {
		DayNightMapObject objDayNightMapObject = m_objMap.AddComponent<DayNightMapObject>();
		objDayNightMapObject.Init();
	}
	
	public void NextDayNightCycle() {
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd) {
			m_DayNightCycle.ChangeNextState();
		}
	}
	
	public void ActiveRain(bool bActive) {
		m_objRain.SetActive(bActive);
	}
	
	public void EnableInGameLight(bool bEnable) {
		m_tmMainLight.light.enabled = bEnable;
	}
	
	/// <summary>
	/// Replaces any existing rod. Without an equipped rod the default prefab is used. Otherwise the
	/// name comes from GetRodNameDirection, which swaps the rod model's last character for the
	/// reel's.
	/// </summary>
	public void LoadRod() {
		if (m_objRod) { GameObject.Destroy(m_objRod); }
		
		string strBasePath = null;
		if (EquipInfo.currentRod == null) {
			strBasePath = "Item/Rod/Prefabs/Ro_0000_01";	// 기본 낚시대
		}
		else {
			strBasePath = "Item/Rod/Prefabs/" + GetRodNameDirection();
		}
		
		Quaternion qRodRot = Quaternion.identity;
		qRodRot.eulerAngles = TackleData.vRodInitRot;
		UnityEngine.Object	oRodBody = Resources.Load(strBasePath);
		if (null == oRodBody)
		{
			if (D.L) Debug.LogError("Resources.Load fail path="+ strBasePath);
		}
		
		// The rod spawns at TackleData's initial position and rotation, and RodObject is attached
		// at runtime.
		m_objRod = GameObject.Instantiate(oRodBody, TackleData.vRodInitPos, qRodRot) as GameObject;
		m_RodObject = m_objRod.AddComponent<RodObject>();
		m_RodObject.Init();
		
		if (D.L) {
			Debug.Log("Resources Rod Load : " + (EquipInfo.currentRod == null ? strBasePath : EquipInfo.currentRod.m_strModel));
		}
	}

	/// <summary>
	/// Replaces any existing reel and spawns it from the equipped model or the default prefab. It
	/// then loads the matching reel button into the in-game panel, keyed by the reel's ID or by a
	/// fixed ID when no reel is equipped.
	/// </summary>
	public void LoadReel() {
		if (m_objReel) { GameObject.Destroy(m_objReel); }
		
		ItemReelData tmpReelData = EquipInfo.currentReel;
		string strBasePath = null;
		if (tmpReelData == null) {
			strBasePath = "Item/Reel/Prefabs/Re_0000_01";
		}
		else {
			strBasePath = "Item/Reel/Prefabs/" + EquipInfo.currentReel.m_strReelModel;
		}
		
		Quaternion qReelRot = Quaternion.identity;
		qReelRot.eulerAngles = TackleData.vRodInitRot;
		m_objReel = GameObject.Instantiate(Resources.Load(strBasePath)) as GameObject;
		m_ReelObject = m_objReel.AddComponent<ReelObject>();
		m_ReelObject.Init();

		if (tmpReelData == null) {
			m_uiInGamePanel.LoadReelButton("Ro_0001_01");
		}
		else {
			m_uiInGamePanel.LoadReelButton(EquipInfo.currentReel.m_strID);
		}

		if (D.L) {
			Debug.Log("Resources Reel Load : " + (tmpReelData == null ? strBasePath : EquipInfo.currentReel.m_strReelModel));
		}
	}
	
	/// <summary>
	/// Only initialises the casting UI found in InitUI; nothing is spawned.
	/// </summary>
	public void LoadCastingBar() {
		m_InGameCastingUI.Init();
	}
	
	/// <summary>
	/// Replaces the lure with the equipped model, or with the default prefab when none is equipped.
	/// If Resources.Load finds nothing, the method logs and returns after the old lure has already
	/// been destroyed.
	/// </summary>
	public void LoadLure() {
		if (m_objLure) { GameObject.Destroy(m_objLure); }
		
		string strBasePath = null;
		if (EquipInfo.currentLure == null) {
			strBasePath = "Item/Lure/Prefabs/Ba_0000_01";
		}
		else {
			strBasePath = "Item/Lure/Prefabs/" + EquipInfo.currentLure.m_strModel;
		}
		
		UnityEngine.Object oLureBody = Resources.Load(strBasePath);
		if (null == oLureBody)
		{
			if (D.L) Debug.LogError("Resources.Load fail: path=" + strBasePath);
			return;
		}

		m_objLure = GameObject.Instantiate(oLureBody) as GameObject;
		m_LureObject = m_objLure.AddComponent<LureObject>();
		m_LureObject.Init();
	}
	
	/// <summary>
	/// The splash prefab is loaded once and instantiated twice, giving separate splash and fighting
	/// particle systems. Rain is switched on later through ActiveRain. Lightning also starts
	/// inactive, and its particle system sits on a child, hence GetComponentInChildren.
	/// </summary>
	private void LoadEffect() {
		string strEffectPath = "Effect/Prefabs/feb_efj001";
		m_objJumpParticle = GameObject.Instantiate(Resources.Load(strEffectPath)) as GameObject;
		m_JumpParticleSys = m_objJumpParticle.GetComponent<ParticleSystem>();
		
		strEffectPath = "Effect/Prefabs/feb_efs001";
		UnityEngine.Object rsObj = Resources.Load(strEffectPath);
		m_objSplashParticle = GameObject.Instantiate(rsObj) as GameObject;
		m_SplashParticleSys = m_objSplashParticle.GetComponent<ParticleSystem>();
		
		m_objFightingParticle = GameObject.Instantiate(rsObj) as GameObject;
		m_FightingParticleSys = m_objFightingParticle.GetComponent<ParticleSystem>();
		
		strEffectPath = "Effect/Prefabs/feb_efl001";
		m_objLineParticle = GameObject.Instantiate(Resources.Load(strEffectPath)) as GameObject;
		m_LineParticleSys = m_objLineParticle.GetComponent<ParticleSystem>();
		
		GameObject obj = GameObject.FindWithTag("TwinkleObject");
		m_TwinkleObject = obj.GetComponent<TwinkleObject>();
		m_TwinkleObject.Init();
		
		
		GameObject objLineWaveObject = GameObject.FindWithTag("LineWaveObject");
		m_LineWaveObject = objLineWaveObject.GetComponent<LineWaveObject>();
		m_LineWaveObject.Init();
		
		
		// Particle Rain
		string strBasePath = "Effect/Prefabs/feb_rain";
		m_objRain = GameObject.Instantiate(Resources.Load(strBasePath)) as GameObject;
		m_objRain.SetActive(false);
		// Particle Lightning
		string strLightningPath = "Effect/Prefabs/feb_spark";
		m_objLightning = GameObject.Instantiate(Resources.Load(strLightningPath)) as GameObject;
		m_LightningParticleSys = m_objLightning.GetComponentInChildren<ParticleSystem>();
		m_objLightning.SetActive(false);
	}
	
	/// <summary>
	/// The line component lives on the second camera and is bound to the rod's guide and the lure
	/// transform, so the rod and lure must be loaded first.
	/// </summary>
	public void LoadFishLine() {
		m_FishLineObject = m_2ndCamObject.GetComponent<FishLineObject>();
		m_FishLineObject.Init(m_RodObject.GetGuide(), m_LureObject.GetTransform());
	}
	
	/// <summary>
	/// Rebinds the line to the current rod guide and lure; it is needed after LoadRod or LoadLure
	/// replace those objects.
	/// </summary>
	public void ChangeFishLine() {
		m_FishLineObject.ChangeFishLine(m_RodObject.GetGuide(), m_LureObject.GetTransform());
	}
	
	/// <summary>
	/// Destroys any previous fish, then loads the target fish by one of two routes. When PatchInfo
	/// reports the patched file exists, FishLoader hands back a ready GameObject. Otherwise
	/// PatchLoader2's result is instantiated here. Both routes end in LoadFishComplete, which calls
	/// func.
	/// </summary>
	public void LoadFishAsync(PopupDelegateAction func) {
		if (m_objFish) { GameObject.Destroy(m_objFish); }
		m_objFish = null;
		
		string strModel = TargetFishInfo.currentFish.m_strModel;

		string strLocalFilePath = TargetFishInfo.currentFish.m_strModelPatch;
		if (PatchInfo.IsPatchFishExists(strLocalFilePath))
		{
			if (D.L) { Debug.LogError("fish_load2: " + strModel +", " + strLocalFilePath); }

			FishLoader.LoadFish(TargetFishInfo.currentFish, delegate(GameObject objNewFish) {
				LoadFishComplete(objNewFish, func);
			});
		}
		else
		{
			if (D.L) { Debug.LogError("fish_load: " + strModel); }

			PatchLoader2.LoadFish(strModel, delegate(UnityEngine.Object objFish) {
				GameObject objNewFish = GameObject.Instantiate(objFish) as GameObject;
				
				LoadFishComplete(objNewFish, func);
			});
		}
	}
	
	/// <summary>
	/// Attaches FishObject, and on map page 3 only also a SphereCollider. The fish is initialised
	/// at the lure's current position, so m_LureObject must be loaded. func runs last, after
	/// m_objFish and m_FishObject are set.
	/// </summary>
	private void LoadFishComplete(GameObject objNewFish, PopupDelegateAction func) {
		m_objFish = objNewFish;
		
		m_FishObject = m_objFish.AddComponent<FishObject>();
		int iMapPage = WorldMapData.nSelMapPage;
		switch (iMapPage) {
		case 0 : break;
		case 1 : break;
		case 2 : break;
		case 3 : m_objFish.AddComponent<SphereCollider>(); break;
		}
		m_FishObject.Init(m_LureObject.GetTransform().position);
		
		func();
	}

	/// <summary>
	/// Builds the NPC dialog once; later calls do nothing while m_npcDialog is set. The dialog is
	/// parented to the first UI camera at local (0, 0, 3) and initialised with the camera on the
	/// in-game panel's object.
	/// </summary>
	public void InitNpcDialog()
	{
		if (m_npcDialog == null)
		{
			UnityEngine.Object	rsNpcDialog = Resources.Load ("UI/NPC_DIalogPanel/NPC_DialogUI");
			if (rsNpcDialog == null)
			{
				if (D.L) Debug.LogError ("NPC_Dialog load fail");
			}
			GameObject objBase = (GameObject)GameObject.Instantiate(rsNpcDialog);
			m_npcDialog = objBase.GetComponent<NPC_Dialog>();

			Camera	uiCamera = UIManager.instance.uiCameras[0].camera;
			objBase.transform.parent = uiCamera.transform;
			Vector3 vPos			= objBase.transform.localPosition;
			vPos.x					= 0f;
			vPos.y					= 0f;
			vPos.z					= 3f;
			objBase.transform.localPosition = vPos;

			m_npcDialog.Init((m_uiInGamePanel as MonoBehaviour).gameObject.camera);
		}
	}

	/// <summary>
	/// Looks up each UI helper by tag, with no null checks, so all these tags must exist in the
	/// scene. The NPC dialog is set up only when the UI camera already has a child named
	/// NPC_DialogUI.
	/// </summary>
	private void InitUI() {
		Transform	tfTemp;
		GameObject	objUiCamera			= GameObject.FindWithTag("UICamera");
		GameObject objCtrl = GameObject.FindWithTag("InGamePanelCtrl");
		m_uiInGamePanel = objCtrl.GetComponent<InGamePanel>();
		if ( UnityUtil.GetChild(objUiCamera.transform, "NPC_DialogUI", out tfTemp) ) {
			if (D.L) Debug.LogWarning("InitUI");
			InitNpcDialog();
		}

		GameObject objMisc = GameObject.FindWithTag("InGameMiscUI");
		m_InGameMiscUI = objMisc.GetComponent<InGameMiscUI2>();
		
		GameObject objCasting = GameObject.FindWithTag("CastingUI");
		m_InGameCastingUI = objCasting.GetComponent<InGameCastingUI>();
		
		GameObject objWhiteOut = GameObject.FindWithTag("WhiteOutObject");
		m_InGameWhiteOut = objWhiteOut.GetComponent<InGameWhiteOut>();
		
		GameObject objLine = GameObject.FindWithTag("LineEffectObject");
		m_InGameLineEffect = objLine.GetComponent<InGameLineEffect>();
		
		GameObject objStrike = GameObject.FindWithTag("StrikeObject");
		m_StrikeObject = objStrike.GetComponent<StrikeObject>();
		
		GameObject objInfo = GameObject.FindWithTag("FishingInfoObject");
		m_InGameFishingInfo = objInfo.GetComponent<InGameFishingInfo>();
		
		GameObject objTension = GameObject.FindWithTag("TensionObject");
		m_InGameTension = objTension.GetComponent<InGameTension>();
		
		GameObject objWarning = GameObject.FindWithTag("TensionWarningObject");
		m_InGameTensionWarning = objWarning.GetComponent<InGameTensionWarning>();
		
		GameObject objInAppRec = GameObject.FindWithTag("InAppRecObject");
		m_InAppRecObject = objInAppRec.GetComponent<InAppRecObject>();
		
		GameObject objCountting = GameObject.FindWithTag("CountingObject");
		m_CountingObject = objCountting.GetComponent<CountingObject>();
		
		GameObject objTutorial = GameObject.FindWithTag("TutorialObject");
		m_TutorialObject = objTutorial.GetComponent<TutorialObject>();
		
		GameObject objJerking = GameObject.FindWithTag("JerkingEffObject");
		m_JerkingEffect = objJerking.GetComponent<JerkingEffect>();
		
		GameObject objLens = GameObject.FindWithTag("LensEffectObject");
		m_LensEffectObject = objLens.GetComponent<LensEffectObject>();
		
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd) {
			//TensionPanel
			//튜토리얼에서만 장력바 위치를 바꿔줍니다.
			Vector3 pos = m_InGameTension.transform.localPosition;
			// Only X changes; Y and Z keep their scene values.
			pos.x = -6.479206f;
			m_InGameTension.transform.localPosition = pos;
		}
		// A negative page resets page and location to 0 before Enter and the loading steps use
		// them as switch keys and loader indices.
		if( WorldMapData.nSelMapPage < 0 )
		{
			WorldMapData.nSelMapPage = 0;
			WorldMapData.nSelLocIndex = 0;
		}
	}
	
	/// <summary>
	/// These sound wrappers forward to m_SoundObject, which LoadSound creates.
	/// </summary>
	public void PlayAmbientSound() {
		m_SoundObject.PlayAmbientSound();
	}
	
	public void StopAmbientSound() {
		m_SoundObject.StopAmbientSound();
	}
	
	public void PlayFightingSound() {
		m_SoundObject.PlayFightingSound();
	}
	
	public void StopFightingSound() {
		m_SoundObject.StopFightingSound();
	}
	
	public void PlayEffectSound(INGAME_EFFECT_SOUND eSound) {
		m_SoundObject.PlayEffectSound(eSound);
	}
	
	public void StopEffectSound(INGAME_EFFECT_SOUND eSound) {
		
		// Returns quietly when the sound object has not been created yet.
		if (m_SoundObject == null) { return; }
		
		m_SoundObject.StopEffectSound(eSound);
	}
	
	/// <summary>
	/// Applies the stored BGM and SFX volumes; LoadingEtc calls it once sound exists.
	/// </summary>
	public void ChangeSoundVolume() {
		m_SoundObject.ChangeVolumeBGM();
		m_SoundObject.ChangeVolumeSFX();
	}
	
	/// <summary>
	/// Freezes scaled time and sets the pause flag, then silences effect sounds through the guarded
	/// static helper and cancels vibration.
	/// </summary>
	public void Pause() {
		Time.timeScale = 0f;
		InGameInfo.m_bGamePause = true;

		InGameProc.SafeStopAllEffectSound();

		VibrationSingleton.Instance.VibeCancel();
	}
	
	/// <summary>
	/// Restores the time scale and clears the pause flag. If a rod exists and is idle, the
	/// device-rotation hint is shown only when accelerometer casting is on. In that mode the cast
	/// and push prompts are hidden, the start prompt is shown and the casting panel is dismissed.
	/// </summary>
	public void Resume() {
		Time.timeScale = 1f;
		InGameInfo.m_bGamePause = false;
		
		if (m_RodObject != null && m_RodObject.GetRodState() == ROD_STATE.Idle) {
			m_uiInGamePanel.m_spriteDeviceRotation.Hide(!OptionInfo.bUseDeviceAccelation);
			m_uiInGamePanel.m_spriteDeviceRotation.PlayAnim(0);
			if (OptionInfo.bUseDeviceAccelation) {
				m_uiInGamePanel.m_spriteCast.Hide(true);
				m_uiInGamePanel.m_spritePush.Hide(true);
				m_uiInGamePanel.m_spriteStart.Hide(false);
				m_InGameCastingUI.m_CastingUIPanel.Dismiss();
			}
		}
	}
	
	/// <summary>
	/// Hides the three direction controls and dismisses the tension panel.
	/// </summary>
	public void InitInGamePanelUI() {
		ShowUI(MAIN_PANEL_CTRL.StunDir, false);
		ShowUI(MAIN_PANEL_CTRL.LeftDir, false);
		ShowUI(MAIN_PANEL_CTRL.RightDir, false);
		SetTensionPanelState(TENSION_PANEL_STATE.Dismiss);
	}
	
	public void ResumeInGameCastingUI() {
		m_InGameCastingUI.Resume();
	}
	public void PauseInGameCastingUI() {
		m_InGameCastingUI.Pause();
	}
	
	/// <summary>
	/// Handles a snapped line by comparing the fish's virtual distance with the equipped line
	/// length. With a line length of 100, a distance of 120 counts as running out of line and 80 as
	/// too much tension. Each branch bumps its own in-app recommendation combo and resets the
	/// other's counter. Tension is then zeroed, rod, fish and line enter LineBreaking, the UI is
	/// dismissed and the line-break water ripple starts.
	/// </summary>
	public void LineBreaking() {
		if (OptionInfo.bDeviceVib) { VibrationSingleton.Instance.Vibe(500);}
		if (TargetFishInfo.m_fVirtualDist > EquipInfo.currentLine.m_fLength) {
			InAppRecommendation.UpdateOverLineCombo();
			m_InAppRecObject.RecommendInApp(RECOMMEND_IN_APP_TYPE.OverLine);
			TargetFishInfo.LastLineBreakReason = TargetFishInfo.LineBreakReason.MaxLineLength;
			m_InAppRecObject.ResetOverTensionCount();
		}
		else {
			InAppRecommendation.UpdateOverTensionCombo();
			m_InAppRecObject.RecommendInApp(RECOMMEND_IN_APP_TYPE.OverTension);
			TargetFishInfo.LastLineBreakReason = TargetFishInfo.LineBreakReason.TensionHigh;
			m_InAppRecObject.ResetOverLineCount();
		}
		EquipInfo.m_fCurrTensionRatio = 0f;
		
		m_RodObject.SetRodState(ROD_STATE.LineBreaking);
		m_FishObject.SetFishState(FISH_STATE.LineBreaking);
		m_FishLineObject.SetLineState(LINE_STATE.LineBreaking);
		m_TwinkleObject.DisableTwinkleEffectAll();
		m_uiInGamePanel.Reset();
		SetTensionPanelState(TENSION_PANEL_STATE.Dismiss);
		m_InGameFishingInfo.SetFishingInfoState(FISHING_INFO_STATE.Dismiss);
		m_InGameTensionWarning.SetTensionWarningState(TENSION_WARNING_STATE.Dismiss);
        ActiveWaterRipple(true, "LineBreakWaterDrop");
		
		StopEffectSound(INGAME_EFFECT_SOUND.Reeling);
		StopEffectSound(INGAME_EFFECT_SOUND.ReelReleasing);
		PlayEffectSound(INGAME_EFFECT_SOUND.LineSnapped);
		PlayEffectSound(INGAME_EFFECT_SOUND.FightingFailBG);
	}
	
	/// <summary>
	/// Same teardown as LineBreaking, but with the low-tension reason and a plain device vibration.
	/// There is no in-app recommendation and no water ripple.
	/// </summary>
	public void LooseTension() {
		if (OptionInfo.bDeviceVib) Handheld.Vibrate();
		
		EquipInfo.m_fCurrTensionRatio = 0f;
		TargetFishInfo.LastLineBreakReason = TargetFishInfo.LineBreakReason.TensionLow;
		
		m_RodObject.SetRodState(ROD_STATE.LineBreaking);
		m_FishObject.SetFishState(FISH_STATE.LineBreaking);
		m_FishLineObject.SetLineState(LINE_STATE.LineBreaking);
		m_TwinkleObject.DisableTwinkleEffectAll();
		m_uiInGamePanel.Reset();
		SetTensionPanelState(TENSION_PANEL_STATE.Dismiss);
		m_InGameFishingInfo.SetFishingInfoState(FISHING_INFO_STATE.Dismiss);
		m_InGameTensionWarning.SetTensionWarningState(TENSION_WARNING_STATE.Dismiss);
		
		StopEffectSound(INGAME_EFFECT_SOUND.Reeling);
		StopEffectSound(INGAME_EFFECT_SOUND.ReelReleasing);
		PlayEffectSound(INGAME_EFFECT_SOUND.LineSnapped);
		PlayEffectSound(INGAME_EFFECT_SOUND.FightingFailBG);
	}
	
	/// <summary>
	/// Each object is checked before use, so this works before loading or when some parts are
	/// missing.
	/// </summary>
	public void ActiveEquipment(bool bActive) {
		if (m_objLure) {m_objLure.SetActive(bActive);}
		if (m_objReel) {m_objReel.SetActive(bActive);}
		if (m_objRod) {m_objRod.SetActive(bActive);}
        if (m_FishLineObject) {
		    m_FishLineObject.RenderLine(bActive);
		    m_FishLineObject.RenderGuideLine(bActive);
        }
	}
	
	public void ShowUI(MAIN_PANEL_CTRL eCtrl, bool bShow) {
        m_uiInGamePanel.Show(eCtrl, bShow);
	}
	public void ShowMiscUI(MISC_PANEL_CTRL eCtrl, bool bShow) {
        m_InGameMiscUI.Show(eCtrl, bShow);
	}

	/// <summary>
	/// Hide and HideAfterDismiss both just hide the equipment UI. BringIn shows it only after the
	/// tutorial or at its InGameEquip step, and any other state is logged.
	/// </summary>
	public void SetEquipUIState(EQUIP_UI_STATE eState)
	{
		if (eState == EQUIP_UI_STATE.Hide || eState == EQUIP_UI_STATE.HideAfterDismiss)
		{
			InGameEquipUI3.Instance.Show( false );
		}
		else if( eState == EQUIP_UI_STATE.BringIn )
		{
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd || UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
			{
				InGameEquipUI3.Instance.Show( true );
			}
		}
		else
		{
			if (D.L) Debug.LogError("SetEquipUIState fail: unknown eState = " + eState);
		}
	}

	public void InitShopArrowInTutorial()
	{
		InGameEquipUI3.Instance.InitTutArrow();
	}

	public void ActiveShopButtonInTutorial()
	{
		InGameEquipUI3.Instance.ActiveShopButtonInTutorial();
	}

	public void ResetShopButtonPosInTutorial()
	{
		InGameEquipUI3.Instance.ResetShopButtonInTutorial();
	}

	/// <summary>
	/// Has no body, so calls do nothing.
	/// </summary>
	public void ShowMapMissionUI(bool bShow) 
	{
	}

	public void SetWhiteOutState(WHITE_OUT_STATE eState) {
		m_InGameWhiteOut.SetWhiteOutState(eState);
	}

	public void SetTensionPanelState(TENSION_PANEL_STATE eState) {
		m_InGameTension.SetTensionPanelState(eState);
	}

	public void SetTensionWarnState(TENSION_WARNING_STATE eState) {
        m_InGameTensionWarning.SetTensionWarningState(eState);
	}

	public void SetTutStunDamage(float fDamage) {
		m_InGameTension.SetTutStunDamage(fDamage);
	}

	public void SetStunDamage(float fDamage) {
		m_InGameTension.SetStunDamage(fDamage);
	}

	/// <summary>
	/// Toggles each child of the tagged panel, not the panel object itself, so the panel's own
	/// active state is left alone.
	/// </summary>
	public void ActiveInGamePanel(bool bActive) {

		GameObject objPanel = GameObject.FindWithTag("InGamePanel");
		Transform tmPanel = objPanel.transform;
		foreach (Transform tmChild in tmPanel) {
			tmChild.gameObject.SetActive(bActive);
		}
	}
	
	public void ResetReelButtonUI() {
		m_uiInGamePanel.ResetReelButtonPosition();
	}
	
	public float GetReelRotAngle() {
		return m_uiInGamePanel.GetReelRotAngle();
	}
	
	public void SendTutFightingMessage(FIGHTING_MSG eMsg) {
		m_FightingMessage.ShowTutFightingMessage(eMsg);
	}
	
	public void SendFightingMessage(FIGHTING_MSG eMsg) {
		m_FightingMessage.ShowFightingMessage(eMsg);
	}
	
	#region PostEffect
	/// <summary>
	/// Forces the whole post-effect pipeline on or off regardless of the DOF, ripple and blur
	/// flags, which it leaves unchanged. With screen effects off in options it always switches the
	/// pipeline off. Switching off calls all three cameras directly, so LoadCamera must have run.
	/// </summary>
	public void ActivePostEffect(bool bActive) {
		if( !OptionInfo.bScreenEffect )
		{
			bActive = false;
		}

		PostEffectType.bEnable = bActive;
		if (bActive) {
			if (m_OrthoCamObject) { 
				m_OrthoCamObject.EnableOrthoCamera(true);
				m_OrthoCamObject.SetClearFlag(CameraClearFlags.SolidColor);
			}
			if (m_2ndCamObject) { 
				m_2ndCamObject.SetClearFlag(CameraClearFlags.SolidColor);
				m_2ndCamObject.ActiveRenderTexture(true);
			}
			if (m_MainCamObject) { 
				m_MainCamObject.ActiveRenderTexture(true);
			}
		}
		else {
			m_OrthoCamObject.EnableOrthoCamera(false);
			m_2ndCamObject.SetClearFlag(CameraClearFlags.Nothing);
			m_OrthoCamObject.SetClearFlag(CameraClearFlags.Nothing);
			m_MainCamObject.ActiveRenderTexture(false);
			m_2ndCamObject.ActiveRenderTexture(false);
		}
	}
	
	/// <summary>
	/// Derives the pipeline state from the three effect flags: if any flag is set the pipeline is
	/// on. It returns early when the pipeline is already in that state. For example, with DOF and
	/// ripple on, turning DOF off keeps the pipeline on, and turning ripple off after that disables
	/// it. When screen effects are off in options, all three flags are cleared first.
	/// </summary>
	public void ActivePostEffect() {
		if( !OptionInfo.bScreenEffect )
		{
			PostEffectType.bMotionBlur = PostEffectType.bWaterRipple = PostEffectType.bDOF =
				false;
		}
		
		if (PostEffectType.bDOF || PostEffectType.bWaterRipple || PostEffectType.bMotionBlur) {
			if (PostEffectType.bEnable) { return; }

			PostEffectType.bEnable = true;

			m_OrthoCamObject.EnableOrthoCamera(true);
			m_2ndCamObject.SetClearFlag(CameraClearFlags.SolidColor);
			m_OrthoCamObject.SetClearFlag(CameraClearFlags.SolidColor);
			m_MainCamObject.ActiveRenderTexture(true);
			m_2ndCamObject.ActiveRenderTexture(true);
		}
		else {
			if (PostEffectType.bEnable == false) { return; }

			PostEffectType.bEnable = false;
			
			if(m_OrthoCamObject) 	{
				m_OrthoCamObject.EnableOrthoCamera(false);
				m_OrthoCamObject.SetClearFlag(CameraClearFlags.Nothing);
			}
			if(m_2ndCamObject) 		{
				m_2ndCamObject.ActiveRenderTexture(false);
				m_2ndCamObject.SetClearFlag(CameraClearFlags.Nothing);
			}
			if(m_MainCamObject) 	{
				m_MainCamObject.ActiveRenderTexture(false);
			}
		}
	}
	
	/// <summary>
	/// Each of these setters clears its request when screen effects are off, records the flag and
	/// then lets ActivePostEffect() recompute the pipeline.
	/// </summary>
	public void ActiveDOF(bool bActive) {
		if( !OptionInfo.bScreenEffect )
		{
			bActive = false;
		}

		PostEffectType.bDOF = bActive;
		ActivePostEffect();
	}
	
	/// <summary>
	/// The ortho camera's result is returned as is, and the flag is stored whatever that result is.
	/// </summary>
	public bool ActiveWaterRipple(bool bActive, string strBumpTexName) {
		if( !OptionInfo.bScreenEffect )
		{
			bActive = false;
		}

		bool bResult = m_OrthoCamObject.EnableWaterRipple(bActive, strBumpTexName);
		PostEffectType.bWaterRipple = bActive;
		ActivePostEffect();
		return bResult;
	}
	
	public void ActiveMotionBlur(bool bActive) {
		if( !OptionInfo.bScreenEffect )
		{
			bActive = false;
		}

		m_OrthoCamObject.EnableMotionBlur(bActive);
		PostEffectType.bMotionBlur = bActive;
		ActivePostEffect();
	}
	#endregion
	
	#region DebugInfo
	/// <summary>
	/// The debug helpers join their arguments with newlines into one of the panel's two debug
	/// labels.
	/// </summary>
	public void ShowDebugInfo(string strText) {
		m_uiInGamePanel.m_textDebug.Text = strText;
	}
	
	public void ShowDebugInfo(string strText1, string strText2, string strText3) {
		m_uiInGamePanel.m_textDebug.Text = strText1 + "\n" + strText2 + "\n" + strText3;
	}
	
	public void ShowDebugInfo2(string strText) {
		m_uiInGamePanel.m_textDebug2.Text = strText;
	}
	
	public void ShowDebugInfo(string strText1, string strText2, string strText3, string strText4, string strText5) {
		m_uiInGamePanel.m_textDebug.Text = strText1 + "\n" + strText2 + "\n" + strText3 + "\n" + strText4 + "\n" + strText5;
	}
	
	public void ShowDebugInfo2(string strText1, string strText2, string strText3, string strText4, string strText5) {
		m_uiInGamePanel.m_textDebug2.Text = strText1 + "\n" + strText2 + "\n" + strText3 + "\n" + strText4 + "\n" + strText5;
	}
	#endregion

	/// <summary>
	/// Builds a rod prefab name from the rod model minus its last character plus the reel model's
	/// last character. With rod 'Ro_0000_01' and a reel model ending in '2', the result is
	/// 'Ro_0000_02'. A missing rod or reel falls back to the default model name.
	/// </summary>
	public string GetRodNameDirection() {
		ItemReelData tmpReelData = EquipInfo.currentReel;
		string strReelName;
		if (tmpReelData == null) {
			strReelName = "Re_0000_01";
		}
		else {
			strReelName = EquipInfo.currentReel.m_strReelModel;
		}
		
		string strReel = UnityUtil.SafeSubstring(strReelName, strReelName.Length - 1, 1);
		
		string strRodName = null;
		if (EquipInfo.currentRod == null) {
			strRodName = "Ro_0000_01";	// 기본 낚시대
		}
		else {
			strRodName = EquipInfo.currentRod.m_strModel;
		}
		
		return (UnityUtil.SafeSubstring(strRodName, 0, strRodName.Length - 1) + strReel);
	}

	#region Tutorial -> change dept

	/// <summary>
	/// Depth 6 makes the ortho camera render after cameras of lower depth; ResetFishInfoInTutorial
	/// sets it back to 3.
	/// </summary>
	public void ActiveFishInfoInTutorial()
	{
		m_OrthoCamObject.camera.depth = 6;
	}

	public void ResetFishInfoInTutorial()
	{
		m_OrthoCamObject.camera.depth = 3;
	}
	#endregion

	/// <summary>
	/// Static helpers for callers that may run when no in-game instance or sound object exists; in
	/// that case each one returns silently.
	/// </summary>
	public static void SafePlayEffectSound(INGAME_EFFECT_SOUND eSound)
	{
		InGameProc	proc = Singleton<InGameProc>.Instance;
		if ( proc == null )
			return;
		
		if (proc.m_SoundObject == null)
			return;
		
		proc.PlayEffectSound(eSound);
	}
	public static void SafeStopEffectSound(INGAME_EFFECT_SOUND eSound)
	{
		InGameProc	proc = Singleton<InGameProc>.Instance;
		if ( proc == null )
			return;
		
		if (proc.m_SoundObject == null)
			return;
		
		proc.StopEffectSound(eSound);
	}

	public static void SafeStopAllEffectSound()
	{
		InGameProc	proc = Singleton<InGameProc>.Instance;
		if ( proc == null )
			return;
		
		if (proc.m_SoundObject == null)
			return;
		
		// Stops enum values 0 to 47 one at a time by casting the loop index.
		for (int iSound = 0; iSound < 48; iSound++)
		{
			proc.StopEffectSound((INGAME_EFFECT_SOUND)iSound);
		}
	}

	/// <summary>
	/// Creates a named timer with the value 10, which advances only through Execute while in battle
	/// mode. When it fires, it resets the same timer and asks the server whether the battle with
	/// the friend's hub UID still exists. If the request succeeds and the battle is gone, a popup
	/// is shown, and hiding it shows the loading screen at 0 progress and returns to the main
	/// scene. A failed request does nothing.
	/// </summary>
	public void SetBattleFightingTimer()
	{
		if (D.L) Debug.Log("SetBattleFightingTimer");

		MyTimerManager.Instance.CreateTimer("SetBattleFightingTimer", 10, delegate() {
			MyTimerManager.Instance.ResetTimer("SetBattleFightingTimer");
			
			if (D.L) Debug.Log("SetBattleFightingTimerAfter" + DateTime.Now);

			SReqBattleFigtingNow req = new SReqBattleFigtingNow();
			req.friend_hubuid = BattleInfo.Instance.GetFriendHubUID();

			PhpManager.Instance.SendSimple(req, delegate(bool success, SResBattleFigtingNow res) {
				if (success)
				{
					if (!res.exists)
					{
						PopupCamera popCamera = PopupCamera.InstantiateSimple("ErrorTest");
						popCamera.m_delegateHide = delegate(PopupCamera camera) {
							LoadingCamera.BringIn(false);
							LoadingCamera.UpdateProgress(0f);
							
							UnityScene.GoMain();
						};
					}
				}
			});
		});
	}
}
