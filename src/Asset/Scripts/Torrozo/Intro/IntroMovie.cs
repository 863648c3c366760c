/*
 * Plays a scripted fishing intro. It loads the map, boat, lights, tackle, fish, effects and sound,
 * then drives them through a per-frame state machine. Start builds a handler table indexed by
 * INTRO_STATE and hides the object. LoadStart stores an end callback, reactivates the object and
 * loads everything, and ShowStart puts the machine in Ready. Ready, Casting, Hooking and Ending
 * each act in a single frame and then switch state, while Waiting polls a timer. Ending hands
 * control back through the callback and removes the map and boat three seconds later.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class IntroMovie : MonoBehaviour
{
	/// <summary>
	/// Seconds counted by UpdateWaiting; UpdateCasting zeroes it, so the wait is measured from the
	/// cast.
	/// </summary>
	private float			m_AccumTime = 0.0f;

	// Object
	public GameObject		m_objIntroRod = null;
	public IntroRodObject	m_IntroRodObject = null;
	public GameObject		m_objIntroReel = null;
	public IntroReelObject	m_IntroReelObject = null;
	public GameObject		m_objIntroLure = null;
	public IntroLureObject	m_IntroLureObject = null;
	public GameObject		m_objIntroFish = null;
	public IntroFishObject	m_IntroFishObject = null;
	public GameObject		m_objIntroFishLine = null;
	public IntroFishLineObject m_IntroFishLineObject = null;
	// Effect
	public GameObject		m_objJumpParticle	= null;
	public ParticleSystem	m_JumpParticleSys	= null;
	// Cam
	public IntroMainCamObject m_IntroMainCam	= null;
	// Etc
	public IntroTwinkleObject m_IntroTwinkleObject = null;
	public IntroLineWaveObject m_IntroLineWaveObject = null;
	// Effect
	public GameObject		m_objLineParticle	= null;
	public ParticleSystem	m_LineParticleSys	= null;
	// Effect
	public GameObject		m_objFightingParticle = null;
	public ParticleSystem	m_FightingParticleSys = null;
	// Tex Obj
	public SpriteTexObject	m_SpriteTexObject = null;			
	// Sound
	public SoundObject		m_SoundObject = null;	
	// Map & Env
	private GameObject		m_objIntroMap = null;
	private GameObject		m_objIntroBoat = null;
	public IntroWaterRipple m_IntroWaterRipple = null;
	public Transform		m_tmMainLight = null;
	public Transform		m_tm1stLandingLight = null;
	public Transform		m_tm2ndLandingLight = null;
	public Transform		m_tmWaterSurface = null;
	public Transform		m_tmSky;
	public Transform		m_tmFarObject;

	public DayNightCycle	m_DayNightCycle;

	public INTRO_STATE		m_eIntroState = INTRO_STATE.Idle;
	/// <summary>
	/// Handler table indexed by (int)INTRO_STATE and sized to InvalidState, so each state before it
	/// has a slot; Start fills it.
	/// </summary>
	private UpdateIntroFunc[] m_delIntroFunc;

	/// <summary>
	/// Starts as a no-op so UpdateEnding can call it without a null check; LoadStart replaces it.
	/// </summary>
	private UpdateIntroFunc m_delegateEnd = delegate() { };
	
	// Use this for initialization
	void Start () 
	{

		m_eIntroState = INTRO_STATE.Idle;
		
		m_delIntroFunc = new UpdateIntroFunc [(int)INTRO_STATE.InvalidState];
		m_delIntroFunc[(int)INTRO_STATE.Idle]		= UpdateIdle;	
		m_delIntroFunc[(int)INTRO_STATE.Ready]		= UpdateReady;
		m_delIntroFunc[(int)INTRO_STATE.Casting]	= UpdateCasting;
		m_delIntroFunc[(int)INTRO_STATE.Waiting]	= UpdateWaiting;
		m_delIntroFunc[(int)INTRO_STATE.Hooking]	= UpdateHooking;
		m_delIntroFunc[(int)INTRO_STATE.Braking]	= UpdateBraking;
		m_delIntroFunc[(int)INTRO_STATE.Fighting]	= UpdateFighting;
		m_delIntroFunc[(int)INTRO_STATE.Ending]		= UpdateEnding;
		
		// Keeps Update from running until LoadStart reactivates the object; LoadStart therefore
		// needs to run after Start, or Start would undo it.
		gameObject.SetActive(false);
	}

	public void LoadStart(UpdateIntroFunc func)
	{
		m_delegateEnd = func;
		
		gameObject.SetActive(true);
		// Activation comes first so the state machine can run once the objects below are loaded.
		Init();
	}
	
	public void ShowStart()
	{
		// Writes the field directly instead of going through SetIntroMovieState; the next Update
		// runs UpdateReady.
		m_eIntroState = INTRO_STATE.Ready;
	}
	
	public void ShowStop()
	{
		SetIntroMovieState(INTRO_STATE.Idle);
	}

	// Update is called once per frame
	void Update () 
	{
		// States ordered before Idle in the enum skip dispatch; Idle and the states after it index
		// into the handler table.
		if(INTRO_STATE.Idle > m_eIntroState)
			return;
		
		m_delIntroFunc[(int)m_eIntroState]();
	}
	
	/// <summary>
	/// Order matters here. LoadCamera must come first because LoadMapEnv (through SetDayNightCycle)
	/// and LoadEtc read m_IntroMainCam. LoadRod and LoadLure must come before LoadFishLine, which
	/// uses the rod guide and the lure transform.
	/// </summary>
	void Init()
	{
		// MainCamera & Light
		LoadCamera();
		
		// Sound
		LoadSound();
		
		// Env
		LoadMapEnv();

		// Rod
		LoadRod();

		// Reel
		LoadReel();
		
		// Lure
		LoadLure();

		// Effect
		LoadEffect();

		// Fish Line
		LoadFishLine();
		
		// Fish
		LoadFish();
		
		// Etc
		LoadEtc();
	}
	
	void LoadCamera()
	{
		// Needs an object tagged MainCamera that carries IntroMainCamObject; without it the next
		// line throws.
		GameObject objCamObject = GameObject.FindWithTag("MainCamera");
		m_IntroMainCam			= objCamObject.GetComponent<IntroMainCamObject>();
		m_IntroMainCam.SetCamState(MAIN_CAM_STATE.Idle);
	}
	
	void LoadSound()
	{
		// A fresh sound holder is built on each load, set up for the Intro scene, and ambient
		// sound starts at load time rather than at ShowStart.
		GameObject SoundDummyObject = new GameObject();
		SoundDummyObject.name = "SoundDummyObject";
		UnityUtil.SetTag(SoundDummyObject.transform, SoundDummyObject.name, "Sound");
		m_SoundObject = SoundDummyObject.AddComponent<SoundObject>();		
		m_SoundObject.Init(SCENE_PROC.Intro);
		
		m_SoundObject.PlayAmbientSound();
	}
	
	void LoadMapEnv()
	{
		// A repeated load replaces the earlier map; Destroy takes effect at the end of the frame.
		if(m_objIntroMap) GameObject.Destroy(m_objIntroMap);
		
		string assetPath = "Map/Prefabs/" + "M_0003_02";
		m_objIntroMap = Instantiate(Resources.Load(assetPath)) as GameObject;
		
		WorldMapData.nSelMapPage = 2;
		
		// Each helper below searches or parents to the map just created, so they must follow the
		// instantiation.
		AddWaterScript();
		SetBoat();
		SetLight();
		SetSky();
		SetFarObject();
		SetDayNightCycle();
	}
		
	private void AddWaterScript()
	{
		// The water mesh is found by child name; if it is missing, the method logs and returns
		// without adding the sprite animation.
		if(!UnityUtil.GetChild(m_objIntroMap.transform, "msh_wave000", out m_tmWaterSurface))
			
		{
			if(D.L)	Debug.Log("Add Water Script FAILED!");			
			return;
		}
		
		Vector3 vecRot = m_tmWaterSurface.eulerAngles;
		vecRot.x = -90.0f;
		m_tmWaterSurface.eulerAngles = vecRot;
		
		m_tmWaterSurface.renderer.material.shader = Shader.Find("Mobile/VertexLit (Only Directional Lights)");
		
		m_SpriteTexObject = m_tmWaterSurface.gameObject.AddComponent<SpriteTexObject>();
		m_SpriteTexObject.m_iTexNum = 4;
		m_SpriteTexObject.m_iTotRowNum = 4;
		m_SpriteTexObject.m_iTotColumnNum = 4;
		m_SpriteTexObject.m_iAniFramePerSec = 30;
		// A 2048-pixel sheet of 512-pixel tiles gives 2048 / 512 = 4 tiles per side, matching the
		// 4 rows and 4 columns.
		m_SpriteTexObject.m_fTotTexSize = 2048;
		m_SpriteTexObject.m_fUnitTexSize = 512;
		m_SpriteTexObject.m_fPadding = 0;
	}
	
	private void SetBoat()
	{
		if(m_objIntroBoat)
			GameObject.Destroy(m_objIntroBoat);
		
		string strBoatName = "Item/Boat/Prefabs/" + "Bo_0003_02";
		m_objIntroBoat = Instantiate(Resources.Load(strBoatName)) as GameObject;
		
		// The boat is not parented to the map, so DestroyObject removes it separately.
		m_objIntroBoat.AddComponent<IntroBoatObject>();
	}
	
	private void SetLight()
	{
		// Create Main Light
		GameObject objMainLit = new GameObject("MainLight");
		objMainLit.AddComponent<Light>();
		objMainLit.light.color = Color.white;
		objMainLit.light.type = LightType.Directional;
		objMainLit.light.cullingMask = 524319;
	
		m_tmMainLight = objMainLit.transform;
		m_tmMainLight.position = MapEnvData.vLightPos;
		m_tmMainLight.eulerAngles = MapEnvData.vLightRot;
		
		// 1st Landing Light
		GameObject o = Instantiate(m_tmMainLight.gameObject) as GameObject;
		o.layer = 18;
		
		m_tm1stLandingLight = o.transform;
		m_tm1stLandingLight.name = "LandingLight1st";
		m_tm1stLandingLight.parent = m_objIntroMap.transform;
		m_tm1stLandingLight.position = Vector3.zero;
		m_tm1stLandingLight.eulerAngles = new Vector3(330.0f, 141.0f, 0.0f);
		
		m_tm1stLandingLight.light.type = LightType.Directional;
		m_tm1stLandingLight.light.intensity = 7.0f;
		m_tm1stLandingLight.light.range = 3.5f;
		m_tm1stLandingLight.light.enabled = true;
		m_tm1stLandingLight.light.cullingMask = 512;
		
		// 2nd Landing Light
		o = Instantiate(m_tmMainLight.gameObject) as GameObject;
		o.layer = 18;
		
		m_tm2ndLandingLight = o.transform;
		m_tm2ndLandingLight.name = "LandingLight2nd";
		m_tm2ndLandingLight.parent = m_objIntroMap.transform;
		m_tm2ndLandingLight.position = Vector3.zero;
		m_tm2ndLandingLight.eulerAngles = new Vector3(33.0f, 330.0f, 0.0f);
		
		m_tm2ndLandingLight.light.type = LightType.Directional;
		m_tm2ndLandingLight.light.intensity = 7.0f;
		m_tm2ndLandingLight.light.range = 3.5f;
		m_tm2ndLandingLight.light.enabled = true;
		m_tm2ndLandingLight.light.cullingMask = 512;
	}

	private void SetSky()
	{
		if(!UnityUtil.GetChild(m_objIntroMap.transform, "msh_all_sky001", out m_tmSky))
		{
			if(D.L)	Debug.Log("Get Sky Object FAILED!");			
			return;
		}
		
		// If the sky child is missing, the method logs and skips the shader swap.
		m_tmSky.renderer.material.shader = Shader.Find("Custom/WC_Sky");		
	}
	
	private void SetFarObject()
	{
		// Only stores the transform in m_tmFarObject; nothing else is changed.
		if(!UnityUtil.GetChild(m_objIntroMap.transform, "msh_m001_001", out m_tmFarObject))
		{
			if(D.L)	Debug.Log("Get Far Object FAILED!");			
			return;
		}	
	}

	// Rod
	public void LoadRod()
	{
		if(m_objIntroRod)
			GameObject.Destroy(m_objIntroRod);
		
		string AssetName = "Item/Rod/Prefabs/";
		AssetName += "Ro_0013_01";
		
		// Resources.Load gives null when no asset exists at the path; the method then logs and
		// returns before spawning.
		Object objRodObj = Resources.Load(AssetName);	
	
		if(null == objRodObj)
		{
			if(D.L)	Debug.Log("Load Rod Object FAILED!");			
			return;
		}
		
		Quaternion rodRot = Quaternion.identity;
		rodRot.eulerAngles = TackleData.vRodInitRot;
		// The rod spawns at the TackleData start position, with the rotation built from Euler
		// angles.
		m_objIntroRod = Instantiate(objRodObj, TackleData.vRodInitPos, rodRot) as GameObject;
		m_IntroRodObject = m_objIntroRod.AddComponent<IntroRodObject>();

		m_IntroRodObject.Init();
	}

	public void LoadReel()
	{
		if(m_objIntroReel)
			GameObject.Destroy(m_objIntroReel);
		
		string AssetName = "Item/Reel/Prefabs/";
		AssetName += "Re_0013_01";
		
		Object objReelObj = Resources.Load(AssetName);
		
		if(null == objReelObj)
		{
			if(D.L)	Debug.Log("Load Reel Object FAILED!");			
			return;
		}

		// The reel spawns at the world origin with no rotation.
		m_objIntroReel = Instantiate(objReelObj, Vector3.zero, Quaternion.identity) as GameObject;
		m_IntroReelObject = m_objIntroReel.AddComponent<IntroReelObject>();
	
		m_IntroReelObject.Init();
	}
	
	public void LoadLure()
	{
		if(m_objIntroLure)
			GameObject.Destroy(m_objIntroLure);
		
		string AssetName = "Item/Lure/Prefabs/";
		AssetName += "Ba_0016_01";

		Object objLureObj = Resources.Load(AssetName);	
	
		if(null == objLureObj)
		{
			if(D.L)	Debug.Log("Load Lure Object FAILED!");			
			return;
		}
		
		m_objIntroLure		= Instantiate(objLureObj) as GameObject;
		m_IntroLureObject	= m_objIntroLure.AddComponent<IntroLureObject>();

		m_IntroLureObject.Init();		
	}
	
	// Effect
	private void LoadEffect()
	{
		// Jump Particle
		string str = "Effect/Prefabs/" + "feb_efj001";
		m_objJumpParticle = Instantiate(Resources.Load(str)) as GameObject;
		// Each effect's ParticleSystem is cached; UpdateEnding stops the line and fighting systems
		// through these fields.
		m_JumpParticleSys = m_objJumpParticle.GetComponent<ParticleSystem>();
		
		// 낚시 느낌 표시 Particle
		str = "Effect/Prefabs/" + "feb_efs001";
		Object obj= Resources.Load(str);
		m_objFightingParticle = Instantiate(obj) as GameObject;
		m_FightingParticleSys = m_objFightingParticle.GetComponent<ParticleSystem>();
		
	
		// 루어 눈 particle
		str = "Effect/Prefabs/" + "feb_efl001";
		m_objLineParticle = Instantiate(Resources.Load(str)) as GameObject;
		m_LineParticleSys = m_objLineParticle.GetComponent<ParticleSystem>();
		
		// TwinkleObject
		GameObject twinkleObject = GameObject.FindWithTag("TwinkleObject");
		m_IntroTwinkleObject = twinkleObject.GetComponent<IntroTwinkleObject>();
		m_IntroTwinkleObject.Init();		

		// LineWaveObject
		GameObject lineWaveObject = GameObject.FindWithTag("LineWaveObject");
		m_IntroLineWaveObject = lineWaveObject.GetComponent<IntroLineWaveObject>();
		m_IntroLineWaveObject.Init();
	}
	
	
	// Fish Line
	public void LoadFishLine()
	{
		// The fish-line component sits on the MainCamera object, and Init ties the rod guide to
		// the lure transform.
		GameObject fishLineObject = GameObject.FindWithTag("MainCamera");
		m_IntroFishLineObject = fishLineObject.GetComponent<IntroFishLineObject>();
		m_IntroFishLineObject.Init(m_IntroRodObject.GetGuide(), m_IntroLureObject.GetTransform());
	}
	
	// Monster
	public void LoadFish()
	{
		if(m_objIntroFish)
			GameObject.Destroy(m_objIntroFish);
		
		string AssetName = "Fish/Prefabs/";	
		AssetName += "feb_fi_0091_01";
			
		Object objFishObj = Resources.Load(AssetName);
		
		if(null == objFishObj)
		{
			if(D.L)	Debug.Log("Load Fish Object FAILED!");			
			return;
		}
		
		m_objIntroFish = Instantiate(objFishObj) as GameObject;
		m_IntroFishObject = m_objIntroFish.AddComponent<IntroFishObject>();
		m_IntroFishObject.Init(Vector3.zero);
	}
	
	// Etc
	void LoadEtc()
	{
		// The ripple effect on the camera is reset and switched off so the intro starts without
		// ripples.
		m_IntroWaterRipple = m_IntroMainCam.GetComponent<IntroWaterRipple>();
		m_IntroWaterRipple.Reset();
		m_IntroWaterRipple.SetEnableWaterRipple(false);
	}
	
	private void SetDayNightCycle()
	{
		m_DayNightCycle = m_IntroMainCam.GetComponent<DayNightCycle>();
	}
	
	public void SetIntroMovieState(INTRO_STATE eState)
	{	
		// A request for the current state is ignored. A change runs no enter or exit step; the
		// next Update simply calls the new handler.
		if(m_eIntroState == eState)			
			return;
		
		
		m_eIntroState = eState;				
	}

	void UpdateIdle()
	{
	}
	
	void UpdateReady()
	{
		// Set Parameter
		m_IntroRodObject.SetRodState(ROD_STATE.Ready);
		m_IntroLureObject.SetLureState(LURE_STATE.Ready);
		m_IntroFishLineObject.SetLineState(LINE_STATE.Ready);
		m_IntroMainCam.SetCamState(MAIN_CAM_STATE.Ready);
		m_IntroFishObject.SetFishState(FISH_STATE.Ready);

		// The day-night cycle is restarted at StartDayTime for the Intro scene on every Ready.
		m_DayNightCycle.InitCheatDayNightCycle(SCENE_PROC.Intro, DAY_NIGHT_CYCLE.StartDayTime);
		
		FightingInfo.Reset();
		
		// Next State
		SetIntroMovieState(INTRO_STATE.Casting);
	}
	
	void UpdateCasting()
	{
		// Set Parameter
		m_AccumTime = 0.0f;
		// After wind-up the machine parks in Idle. Within this class, Waiting, Braking, Fighting
		// and Ending are reached only through SetIntroMovieState or the public m_eIntroState
		// field.
		m_IntroRodObject.SetRodState(ROD_STATE.WindUp);
		
		// Next State
		SetIntroMovieState(INTRO_STATE.Idle);
	}

   
	void UpdateWaiting()
	{
		// At 30 frames per second the 4.5-second threshold is passed after 135 frames.
		m_AccumTime += Time.deltaTime;
		
		if(4.5f > m_AccumTime)
			return;

		// Moves the fish and all its children to layer 9 before hooking begins.
		UnityUtil.SetLayerRecursively(m_objIntroFish, 9);
		
		SetIntroMovieState(INTRO_STATE.Hooking);
	}

	void UpdateHooking()
	{
		// Set Parameter
		m_IntroFishObject.SetFishState(FISH_STATE.BiteLure);
		// The fish, line, rod, lure, camera and line wave are switched together in one frame to
		// start the fight.
		m_IntroFishLineObject.EmitParticle(true);
		m_IntroFishLineObject.SetLineState(LINE_STATE.CurveToStraight);
		m_IntroRodObject.SetRodState(ROD_STATE.Hooking);		
		m_IntroLureObject.SetLureState(LURE_STATE.StopAnimate);
		m_IntroMainCam.SetCamState(MAIN_CAM_STATE.FishChase);
		m_IntroLineWaveObject.StopLineWaveParticle();

		// Sound
		PlayEffectSound(INTRO_EFFECT_SOUND.Hooking);
		// Clears the static boss-hit flag before the fight starts.
		TargetFishInfo.m_bBossHit = false;
		
		// Ambient sound gives way to the fighting loop.
		m_SoundObject.StopAmbientSound();
		m_SoundObject.PlayFightingSound();
		
		// Next State
		SetIntroMovieState(INTRO_STATE.Braking);
	}

	
	/// <summary>
	/// Braking and Fighting do nothing, so the machine stays in them until its state is set from
	/// outside this method.
	/// </summary>
	void UpdateBraking()
	{
	}
	
	void UpdateFighting()
	{

	}
	
	void UpdateEnding()
	{
		// Set Parameter
		m_IntroMainCam.SetCamState(MAIN_CAM_STATE.Idle);
		m_IntroRodObject.SetRodState(ROD_STATE.Idle);
		m_IntroLureObject.SetLureState(LURE_STATE.Idle);
		m_IntroFishLineObject.SetLineState(LINE_STATE.InvalidState);
		m_IntroFishObject.SetFishState(FISH_STATE.Idle);
		
		// Only the line and fighting particles are stopped here; the jump particle is left as it
		// is.
		m_LineParticleSys.Stop();
		m_FightingParticleSys.Stop();
		m_IntroLineWaveObject.StopLineWaveParticle();
		
		// Sound
		StopAllSound();
		// Background music starts only after StopAllSound has silenced the intro sounds.
		SoundManager.Instance.PlayBGM();
		
		// Go to next
		m_delegateEnd();
		// Unity halts coroutines when the GameObject is deactivated, so the map and boat are
		// removed only if this object stays active for the delay.
		StartCoroutine(DestroyObject());
		
		// Next State
		SetIntroMovieState(INTRO_STATE.Idle);
	}
		
	IEnumerator DestroyObject()
	{
		yield return new WaitForSeconds(3.0f);
		
		if(m_objIntroMap)
			GameObject.Destroy(m_objIntroMap);
		
		if(m_objIntroBoat)
			GameObject.Destroy(m_objIntroBoat);
	}
	
	
	// Sound Function
	public void PlayEffectSound(INTRO_EFFECT_SOUND eSound) 	{ m_SoundObject.PlayEffectSound(eSound); }
	public void StopEffectSound(INTRO_EFFECT_SOUND eSound)	{ m_SoundObject.StopEffectSound(eSound); }
	
	private void StopAllSound()
	{
		// Stops ambient, fighting and the Reeling and RodSound01 effects; other effect sounds keep
		// playing.
		m_SoundObject.StopAmbientSound();
		m_SoundObject.StopFightingSound();
		m_SoundObject.StopEffectSound(INTRO_EFFECT_SOUND.Reeling);
		m_SoundObject.StopEffectSound(INTRO_EFFECT_SOUND.RodSound01);
	}
}
