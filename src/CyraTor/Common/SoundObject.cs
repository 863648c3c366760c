/*
 * Loads and plays the sounds of one scene, chosen by the SCENE_PROC passed to Init. Init first
 * loads the ambient clip and, for Intro and InGame, the music sources. It then loads that scene's
 * effect clips in effect-enum order, gives looping or non-overlapping effects their own
 * AudioSource on separate GameObjects, and applies OptionInfo volumes. Play and Stop methods check
 * OptionInfo switches: dedicated sources start only when idle, and all other effects use
 * PlayOneShot on one shared source so they overlap. Init must run before any Play or Stop call.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundObject : MonoBehaviour 
{
	/// <summary>
	/// Holds only the effect clips of the scene last passed to Init, indexed by that scene's effect
	/// enum value. An enum from another scene indexes the wrong list or runs past its end.
	/// </summary>
	private AudioClip[]			m_auClipEffect;
	private AudioClip			m_auClipAmbient;
	private AudioClip			m_auClipFighting;
	private AudioClip			m_auClipBossFighting;
	/// <summary>
	/// The shared source for one-shot effects. Every other effect source here carries a single
	/// fixed clip so it can be looped, stopped or checked with isPlaying.
	/// </summary>
	private AudioSource			m_auSourceEffect;
	/// <summary>
	/// Created only for Intro, InGame and iQuarium, so the volume and play methods test it before
	/// use.
	/// </summary>
	private AudioSource			m_auSourceAmbient;
	private AudioSource			m_auSourceFighting;
	private AudioSource			m_auSourceBossFighting;
	private AudioClip			m_auClipReelReleasing;
	private AudioSource			m_auSourceReelReleasing;
	private AudioClip			m_auClipReeling;
	private AudioSource			m_auSourceReeling;
	private AudioClip			m_auClipSplash;
	private AudioSource			m_auSourceSplash;
	private AudioClip			m_auClipStruggling;
	private AudioSource			m_auSourceStruggling;
	private AudioClip			m_auClipCount;
	private AudioSource			m_auSourceCount;
	private AudioClip			m_auClipBigNum;
	private AudioSource			m_auSourceBigNum;
	private AudioClip			m_auClipTensionWarning;
	private AudioSource			m_auSourceTensionWarning;

	private static readonly string[]	m_strIntroAmbientSound = 
	{
		"amb_sea_01"
	};

	/// <summary>
	/// Positions must match INTRO_EFFECT_SOUND: InitEffectSound loads entry i for enum value i, so
	/// REELING (0) gets the first name and MAX (9) is the number of loads.
	/// </summary>
	private static readonly string[]	m_strIntroEffectSound = 
	{
		"07_play_reel_01",
		"Intro_impact",
		"IntroBGM01",
		"play_casting_01",
		"play_casting_01_01",
		"play_casting_02",
		"play_Fish_fight",
		"play_fish_jump01_01",
		"play_fishing_rod01"
	};

	public enum INTRO_AMBIENT_SOUND{
		MAX
	}

	public enum INTRO_EFFECT_SOUND{
		REELING,
		INTRO_IMPACT,
		INTRO_BGM,
		CASTING1,
		CASTING2,
		CASTING3,
		FISH_FIGHT,
		FISH_JUMP,
		THROW_ROD,
		MAX
	}



	//InGame

	private static readonly string[]		m_strInGameAmbientSound = 
	{
		"amb_sea_vacation_spot",	//바다
		"amb_lake",				//호수
		"amb_sea_01",				//바다
		"amb_river",				//강
	};

	/// <summary>
	/// Order must match INGAME_EFFECT_SOUND, whose MAX of 48 is the number loaded. For example,
	/// FishSplash is value 32 and so gets the 33rd name, play_fish_jump04.
	/// </summary>
	private static readonly string[]	m_strInGameEffectSound = 
	{
		"02_play_energy_use",
		"02_play_gauge_select_001",
		"02_play_gauge_select_002",
		"02_play_hit_001",
		"02_play_hit_002",
		"02_play_lose",
		"02_play_nice",
		"02_play_perfect",
		"02_play_slash",
		"02_play_warning",
		"02_result_fish_001",
		"02_result_fish_002",
		"03_play_count",
		"03_play_gauge_01",
		"03_result_fish_touch",
		"07_play_big_num",
		"07_play_escape",
		"07_play_excellent_01",
		"07_play_excellent_02",
		"07_play_excellent_03",
		"07_play_excellent_04",
		"07_play_excellent_05",
		"07_play_reel_01",
		"07_play_result_firework",
		"07_play_result_mark",
		"07_play_result_new_fish",
		"play_casting_01",
		"play_casting_01_01",
		"play_casting_02",
		"play_Fish_fight",
		"play_fish_jump01_01",
		"play_fish_jump01_03",
		"play_fish_jump04",
		"play_fish_zoom_in",
		"play_fishing_gut_snaps",
		"play_fishing_rod01",
		"play_fishing_rod02",
		"play_reel_02",
		"play_snatch",
		"play_thunder_01",
		"result_break_record",
		"result_fish",
		"result_fish_aquarium",
		"result_fish_big",
		"result_fish_landing",
		"result_score_check",
		"text_effect_01",
		"text_effect_03",
	};

	//우리는 바다랑 강은 공용으로 들어간다
	//아래는 강이 빠졌었다.
	public enum INGAME_AMBIENT_SOUND{
		AMB_SEA_VACATION_SPOT,	//바다
		AMB_LAKE,				//호수
		AMB_SEA_01,				//바다
		AMB_RIVER,				//강
		MAX
	}

	/// <summary>
	/// Values index both m_strInGameEffectSound and m_auClipEffect, so a member added here needs
	/// its name inserted at the same position in the array.
	/// </summary>
	public enum INGAME_EFFECT_SOUND{
		USE_ENERGY,
		GAUGE_SELECT_001,
		GAUGE_SELECT_002,
		CONTROL_HIT_001,	//"02_play_hit_001"
		CONTROL_HIT_002,	//"02_play_hit_002"
		LOSE,
		NICE,
		PERFECT,
		SLASH,
		TensionWarning,		//"02_play_warning"
		RESULT_FISH_001,
		RESULT_FISH_002,
		PLAY_COUNT,		//"03_play_count"
		ULTIMATE_SHOT_AVAILABLE,	//"03_play_gauge_01"
		RESULT_FISH_TOUCH,
		BigNumber,
		CATCH_FISH,		//"07_play_escape"
		EXCELLENT1,
		EXCELLENT2,
		EXCELLENT3,
		EXCELLENT4,
		EXCELLENT5,
		Reeling,		//"07_play_reel_01",
		RESULT_FIREWORK,	//"07_play_result_firework",
		RESULT_MARK,		//"07_play_result_mark",
		NEW_FISH_UNLOCKED, //	"07_play_result_new_fish",
		CASTING1,		//"play_casting_01",
		CASTING2,		//"play_casting_01_01",
		CASTING3,		//"play_casting_02",
		FISH_FIGHT,		//"play_Fish_fight",
		FISH_JUMP1,		//"play_fish_jump01_01",
		FISH_JUMP2,		//"play_fish_jump01_03",
		FishSplash,		//"play_fish_jump04",
		FISH_ZOOM_IN,		//"play_fish_zoom_in",
		GUT_SNAPS,		//"play_fishing_gut_snaps",
		THROW_ROD,		//"play_fishing_rod01",
		LANDING_ROD,		//"play_fishing_rod02",
		ReelReleasing,			// 'play_reel_02'
		SNATCH,	//"play_snatch",
		ROD_EQUIP_OR_REPAIR,	//	"play_thunder_01",
		RESULT_BREAK_RECORD,	// "result_break_record",
		RESULT_FISH_ROLLING,	// "result_fish",
		RESULT_FISH_AQUARIUM,	// "result_fish_aquarium",
		RESULT_FISH_BIG,	// "result_fish_big",
		FishStruggling,	// "result_fish_landing",
		CountLength, // "result_score_check",
		SKILL_UPGRADE_COUNT_DOWN, // "text_effect_01",
		ULTIMATE_SHOT_CUTIN, // "text_effect_03"
		MAX
	}

	//Aqua
	//	"aquarium_water",
	//"none"	
	public enum AQUA_AMBIENT_SOUND{
		AQUARIUM_WATER,
		NONE,
		MAX
	}

	//	"02_aquarium_touch"
	//	"03_aquarium_move"
	//	"07_play_result_mark"
	//	"aquarium_fish"
	public enum AQUA_EFFECT_SOUND{
		WATER_TOUCH,
		FISH_MOVE,
		ENCYCLOPEDIA_OPEN,
		FISH_SPAWNED,
		MAX
	}

	/// <summary>
	/// Only entry 0 is loaded, because InitAmbientSound for iQuarium always reads index 0.
	/// </summary>
	private static readonly string[]	m_strAquaAmbientSound = 
	{
		"aquarium_water",
		"none",
	};
	
	private static readonly string[]	m_strAquaEffectSound = 
	{
		"02_aquarium_touch",
		"03_aquarium_move",
		"07_play_result_mark",
		"aquarium_fish",
	};

	// Gacha
	// "03_gift_box_turn"
	// "03_gift_box_01"
	// "03_gift_box_02"
	// "03_gift_box_03"

	public enum GACHA_EFFECT_SOUND{
		GIFT_BOX_TURN,
		GIFT_BOX_OPEN1,
		GIFT_BOX_OPEN2,
		GIFT_BOX_OPEN3,
		MAX
	}

	/// <summary>
	/// Gacha has no ambient or music source; Init loads only these four clips for it.
	/// </summary>
	private static readonly string[]	m_strGachaEffectSound = 
	{
		"03_gift_box_turn",
		"03_gift_box_01",
		"03_gift_box_02",
		"03_gift_box_03",
	};

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//
	//	사운드 초기화 
	//
	public void Init(SCENE_PROC eSceneProc){
		// Ambient setup comes first and InitEffectSound builds the effect sources next. The two
		// volume calls run last because they only touch sources that already exist.
		InitAmbientSound(eSceneProc);
		InitEffectSound(eSceneProc);

		ChangeVolumeBGM();
		ChangeVolumeSFX();
	}
	//
	// 초기화 하는 부분 인트로는 따로 뺐다.
	//
	private void InitAmbientSound(SCENE_PROC eSceneProc){
		// Intro and InGame also build music sources, and iQuarium gets only ambient. Any other
		// scene, Gacha included, returns with no ambient source.
		switch( eSceneProc ){
		case SCENE_PROC.Intro :
			m_auClipAmbient							= Resources.Load("Sound/"+m_strIntroAmbientSound[0]) as AudioClip;

			// Each Init call makes new GameObjects and overwrites the references to any made by an
			// earlier call.
			GameObject goForFightingSound			= new GameObject();
			goForFightingSound.name					= "FightingSound";
			m_auSourceFighting						= (AudioSource)goForFightingSound.AddComponent<AudioSource>();
			m_auClipFighting						= Resources.Load("Sound/"+"IntroBGM01") as AudioClip;//1129 -> IntroBGM01
			
			m_auSourceFighting.clip					= m_auClipFighting;
			// Intro music plays once, unlike the looping InGame tracks.
			m_auSourceFighting.loop					= false;
			m_auSourceFighting.playOnAwake			= false;
			// Intro ambient does not loop, while InGame and iQuarium pass true.
			CreateAmbientSound(false);
			break;
		case SCENE_PROC.InGame :
			//인게임에서는 여러장소를 알고 있다.
			int		nMapNo							= WorldMapData.nSelMapPage;
			// A negative page falls back to the first map's ambient. Pages 0 to 3 pick sea
			// vacation spot, lake, sea and river in array order.
			if(nMapNo < 0){
				if (D.L) Debug.LogWarning("nMapNo < 0");
				nMapNo								= 0;
			}
			m_auClipAmbient							= Resources.Load("Sound/"+m_strInGameAmbientSound[nMapNo]) as AudioClip;

			GameObject goForFightingSound1			= new GameObject();
			goForFightingSound1.name				= "FightingSound";
			m_auSourceFighting						= (AudioSource)goForFightingSound1.AddComponent<AudioSource>();
			m_auClipFighting						= Resources.Load("Sound/"+"BGM_Fish") as AudioClip;//1129 -> BGM_Fish
			
			m_auSourceFighting.clip					= m_auClipFighting;
			m_auSourceFighting.loop					= true;
			m_auSourceFighting.playOnAwake			= false;
			
			// 보스...
			GameObject goForBossFightingSound		= new GameObject();
			goForBossFightingSound.name				= "BossFightingSound";
			m_auSourceBossFighting					= (AudioSource)goForBossFightingSound.AddComponent<AudioSource>();
			m_auClipBossFighting					= Resources.Load("Sound/"+"BGM_Boss") as AudioClip;//1129 -> BGM_Boss
			
			m_auSourceBossFighting.clip				= m_auClipBossFighting;
			m_auSourceBossFighting.loop				= true;
			m_auSourceBossFighting.playOnAwake		= false;

			CreateAmbientSound(true);
			break;

		case SCENE_PROC.iQuarium :
			m_auClipAmbient							= Resources.Load("Sound/"+m_strAquaAmbientSound[0]) as AudioClip;
			CreateAmbientSound(true);
			break;

		default :

			return;
		}
	}

	private void CreateAmbientSound(bool bLoop){
		// Reads m_auClipAmbient, so callers must load that clip before calling.
		GameObject goForAmbientSound			= new GameObject();
		goForAmbientSound.name					= "AmbientSound";
		m_auSourceAmbient						= (AudioSource)goForAmbientSound.AddComponent<AudioSource>();

		m_auSourceAmbient.clip					= m_auClipAmbient;
		m_auSourceAmbient.loop					= bLoop;
		m_auSourceAmbient.playOnAwake			= false;
	}
	
	private void InitEffectSound(SCENE_PROC eSceneProc){
		// Names are gathered first so that one loading loop below serves every scene. nClipNum is
		// the scene enum's MAX, for example 4 for Gacha.
		int		nClipNum						= 0;
		List<string>	strDataName				= new List<string>();

		switch( eSceneProc ){
		case SCENE_PROC.Intro :
			nClipNum							= (int)INTRO_EFFECT_SOUND.MAX;
			for( int i = 0; i < nClipNum; i++){
				strDataName.Add("Sound/"+m_strIntroEffectSound[i]);
			}
			break;
		case SCENE_PROC.InGame :
			nClipNum							= (int)INGAME_EFFECT_SOUND.MAX;
			for( int i = 0; i < nClipNum; i++){
				strDataName.Add("Sound/"+m_strInGameEffectSound[i]);
			}
			break;
			
		case SCENE_PROC.iQuarium :
			nClipNum							= (int)AQUA_EFFECT_SOUND.MAX;
			for( int i = 0; i < nClipNum; i++){
				strDataName.Add("Sound/"+m_strAquaEffectSound[i]);
			}
			break;

		case SCENE_PROC.Gacha :
			nClipNum							= (int)GACHA_EFFECT_SOUND.MAX;
			for( int i = 0; i < nClipNum; i++){
				strDataName.Add("Sound/"+m_strGachaEffectSound[i]);
			}
			break;
			
		default :
			// Scenes without an effect list leave m_auSourceEffect and m_auClipEffect as they
			// were.
			return;
		}
		
		GameObject goForEffectSound				= new GameObject();
		goForEffectSound.name					= "EffectSound";
		m_auSourceEffect						= (AudioSource)goForEffectSound.AddComponent<AudioSource>();
		
		m_auClipEffect							= new AudioClip[nClipNum];		
		for( int i = 0; i < nClipNum; i++){
			// A missing resource leaves a null entry, since the as cast yields null.
			m_auClipEffect[i]					= Resources.Load(strDataName[i]) as AudioClip;
		}

		//안나는 게 몇개 있어서 그냥 이렇게 한다.
		switch(eSceneProc){
		case SCENE_PROC.Intro:
			InitIndividualIntroEffectSound();
			break;
		case SCENE_PROC.InGame:
			InitIndividualInGameEffectSound();
			break;
		}
	}

	private void InitIndividualIntroEffectSound(){
		//REELING
		GameObject goForReelingSound			= new GameObject();
		goForReelingSound.name					= "ReelingSound";

		m_auSourceReeling						= (AudioSource)goForReelingSound.AddComponent<AudioSource>();
		// Reuses the clip already loaded at REELING's index instead of loading it again. This
		// source loops until StopEffectSound stops it.
		m_auSourceReeling.clip					= m_auClipEffect[(int)INTRO_EFFECT_SOUND.REELING];
		m_auSourceReeling.loop					= true;
		m_auSourceReeling.playOnAwake			= false;
	}
	private void InitIndividualInGameEffectSound(){
		//ReelReleasing
		GameObject goForReelReleasingSound		= new GameObject();
		goForReelReleasingSound.name			= "ReelReleasingSound";

		m_auSourceReelReleasing					= (AudioSource)goForReelReleasingSound.AddComponent<AudioSource>();
		// Each dedicated source takes its clip from m_auClipEffect by enum value, so the array
		// must be filled first. Loop is true for Reeling, FishSplash, CountLength and BigNumber,
		// and false for ReelReleasing, FishStruggling and TensionWarning.
		m_auSourceReelReleasing.clip			= m_auClipEffect[(int)INGAME_EFFECT_SOUND.ReelReleasing];
		m_auSourceReelReleasing.loop			= false;
		m_auSourceReelReleasing.playOnAwake		= false;
		
		//Reeling
		GameObject goForReelingSound			= new GameObject();
		goForReelingSound.name					= "ReelingSound";
		
		m_auSourceReeling						= (AudioSource)goForReelingSound.AddComponent<AudioSource>();
		m_auSourceReeling.clip					= m_auClipEffect[(int)INGAME_EFFECT_SOUND.Reeling];
		m_auSourceReeling.loop					= true;
		m_auSourceReeling.playOnAwake			= false;

		//FishSplash
		GameObject goForFishSplashSound			= new GameObject();
		goForFishSplashSound.name				= "SplashSound";

		m_auSourceSplash						= (AudioSource)goForFishSplashSound.AddComponent<AudioSource>();
		m_auSourceSplash.clip					= m_auClipEffect[(int)INGAME_EFFECT_SOUND.FishSplash];
		m_auSourceSplash.loop					= true;
		m_auSourceSplash.playOnAwake			= false;

		//FishStruggling
		GameObject goForStrugglingSound			= new GameObject();
		goForStrugglingSound.name				= "StrugglingSound";

		m_auSourceStruggling					= (AudioSource)goForStrugglingSound.AddComponent<AudioSource>();
		m_auSourceStruggling.clip				= m_auClipEffect[(int)INGAME_EFFECT_SOUND.FishStruggling];
		m_auSourceStruggling.loop				= false;
		m_auSourceStruggling.playOnAwake		= false;

		//CountLength
		GameObject goForCountSound				= new GameObject();
		goForCountSound.name					= "CountSound";

		m_auSourceCount							= (AudioSource)goForCountSound.AddComponent<AudioSource>();
		m_auSourceCount.clip					= m_auClipEffect[(int)INGAME_EFFECT_SOUND.CountLength];
		m_auSourceCount.loop					= true;
		m_auSourceCount.playOnAwake				= false;

		//BigNumber
		GameObject goForBigNumberSound			= new GameObject();
		goForBigNumberSound.name				= "BigNumber";

		m_auSourceBigNum						= (AudioSource)goForBigNumberSound.AddComponent<AudioSource>();
		m_auSourceBigNum.clip					= m_auClipEffect[(int)INGAME_EFFECT_SOUND.BigNumber];
		m_auSourceBigNum.loop					= true;
		m_auSourceBigNum.playOnAwake			= false;

		//TensionWarning
		GameObject goForTensionWarningSound		= new GameObject();
		goForTensionWarningSound.name			= "TensionWarning";
		
		m_auSourceTensionWarning				= (AudioSource)goForTensionWarningSound.AddComponent<AudioSource>();
		m_auSourceTensionWarning.clip			= m_auClipEffect[(int)INGAME_EFFECT_SOUND.TensionWarning];
		m_auSourceTensionWarning.loop			= false;
		m_auSourceTensionWarning.playOnAwake	= false;
	}

	////	사운드 제어를 한다. Volume는 0 ~ 1까지이다.
	////	볼륨 변경 설정 할 때는 슬라이드바 같은건 할 수 없어서 값 넘거주는 용도는 아니다.
	public void ChangeBGMState(){
		//on일때는 off인 상태에서 재설정을 하는 거면 볼륨을 설정
		if(OptionInfo.m_bBGM) {
			// Turning music back on restores the OptionInfo volume, not a remembered value.
			ChangeVolumeBGM();
		}
		//off는 바로 볼륨을 0으로 셋팅한다.
		else{
			// Off only mutes: the three music sources keep playing silently, and new
			// PlayAmbientSound or PlayFightingSound calls return early.
			float fVol = 0;
			if(m_auSourceAmbient) m_auSourceAmbient.volume		= fVol;
			if(m_auSourceFighting) m_auSourceFighting.volume		= fVol;
			if(m_auSourceBossFighting) m_auSourceBossFighting.volume	= fVol;
		}
	}

	public void ChangeVolumeBGM(){
		// Scales by 0.01 to the 0-1 range of AudioSource.volume, so 80 gives 0.8. The implicit
		// bool checks skip sources the current scene never created.
		float fVol					= OptionInfo.nVolumeBGM * 0.01f;
		
		if(m_auSourceAmbient) m_auSourceAmbient.volume		= fVol;
		if(m_auSourceFighting) m_auSourceFighting.volume		= fVol;
		if(m_auSourceBossFighting) m_auSourceBossFighting.volume	= fVol;
	}


	/// <summary>
	/// Turning off only clears the flag. Later effect calls return early, but sounds already
	/// playing keep their volume, unlike ChangeSFXState, which zeroes them.
	/// </summary>
	public void SetSFXState(bool bOn){
		OptionInfo.m_bSFX		= bOn;
		if(OptionInfo.m_bSFX){
			ChangeVolumeSFX();
		}
	}


	public void ChangeSFXState(){
		//on일때는 off인 상태에서 재설정을 하는 거면 볼륨을 설정
		if(OptionInfo.m_bSFX) {
			ChangeVolumeSFX();
		}
		//off는 바로 볼륨을 0으로 셋팅한다.
		else{
			// Mutes all eight effect sources, the shared one-shot source included, without
			// stopping them.
			float fVol						= 0;
			if(m_auSourceReelReleasing) m_auSourceReelReleasing.volume					= fVol;
			if(m_auSourceReeling) m_auSourceReeling.volume							= fVol;
			if(m_auSourceSplash) m_auSourceSplash.volume							= fVol;
			if(m_auSourceStruggling) m_auSourceStruggling.volume						= fVol;
			if(m_auSourceCount) m_auSourceCount.volume							= fVol;
			if(m_auSourceBigNum) m_auSourceBigNum.volume							= fVol;
			if(m_auSourceEffect) m_auSourceEffect.volume							= fVol;
			if(m_auSourceTensionWarning) m_auSourceTensionWarning.volume					= fVol;
		}
	}

	public void ChangeVolumeSFX(){
		// Same 0.01 scaling as ChangeVolumeBGM, applied to the eight effect sources.
		float fVol					= OptionInfo.nVolumeSFX * 0.01f;
		
		if(m_auSourceReelReleasing) m_auSourceReelReleasing.volume					= fVol;
		if(m_auSourceReeling) m_auSourceReeling.volume							= fVol;
		if(m_auSourceSplash) m_auSourceSplash.volume							= fVol;
		if(m_auSourceStruggling) m_auSourceStruggling.volume						= fVol;
		if(m_auSourceCount) m_auSourceCount.volume							= fVol;
		if(m_auSourceBigNum) m_auSourceBigNum.volume							= fVol;
		if(m_auSourceEffect) m_auSourceEffect.volume							= fVol;
		if(m_auSourceTensionWarning) m_auSourceTensionWarning.volume					= fVol;
	}
	
	//
	// 배경 음악
	// 
	public void	PlayAmbientSound(){
		// Returns before starting when the music switch is off. Play restarts the clip from the
		// beginning if it is already playing.
		if(!OptionInfo.m_bBGM)	return;

		if(m_auSourceAmbient){
			m_auSourceAmbient.Play();
		}
	}
	
	public void	StopAmbientSound(){
		if(m_auSourceAmbient){
			m_auSourceAmbient.Stop();
		}
	}
	
	public void	PlayFightingSound(){
		if(!OptionInfo.m_bBGM)	return;

		// The boss flag picks which track starts. StopFightingSound reads the same flag, so the
		// flag must stay unchanged between play and stop, or the other track is the one stopped.
		if(TargetFishInfo.m_bBossHit){
			if(m_auSourceBossFighting){
				m_auSourceBossFighting.Play();
			}
		}
		else{
			if(m_auSourceFighting){
				m_auSourceFighting.Play();
			}
		}
	}
	
	public void	StopFightingSound(){
		if(TargetFishInfo.m_bBossHit){
			if(m_auSourceBossFighting){
				m_auSourceBossFighting.Stop();
			}
		}
		else{
			if(m_auSourceFighting){
				m_auSourceFighting.Stop();
			}
		}
		
	}

	//
	//	EFFECT Sound
	//
	////	한번 플레이를 지원하기 위해서 PlayOneShot 사용... 그래야지만 플레이 중에 겹치는 효과를 넣을 수 있음.
	////	일단 루핑되는 거는 제외...
	public void PlayEffectSound(INTRO_EFFECT_SOUND eSoundIdx){
		if(!OptionInfo.m_bSFX)	return;

		switch(eSoundIdx){
		case INTRO_EFFECT_SOUND.REELING :
			// A reel sound that is already running is left alone, so calling this every frame does
			// not restart it.
			if(m_auSourceReeling.isPlaying){
				return;
			}else{
				m_auSourceReeling.Play();
			}	
			break;
		default :
			// Every other intro value, INTRO_BGM included, is a one-shot on the shared source, and
			// StopEffectSound cannot stop it.
			m_auSourceEffect.PlayOneShot(m_auClipEffect[(int)eSoundIdx]);
			break;
		}	
	}

	public void StopEffectSound(INTRO_EFFECT_SOUND eSoundIdx){
		switch(eSoundIdx){
		case INTRO_EFFECT_SOUND.REELING :
			m_auSourceReeling.Stop();
			break;
		default :
			break;
		}	
	}

	public void PlayEffectSound(INGAME_EFFECT_SOUND eSoundIdx){
		// Also stays silent while an InGameSceneManager exists and reports a pause; sounds already
		// running are not paused here.
		if(!OptionInfo.m_bSFX || (InGameSceneManager.Instance != null && InGameSceneManager.Instance.IsInGamePause)) return;

		switch(eSoundIdx){
		case INGAME_EFFECT_SOUND.ReelReleasing :
			// Each dedicated source starts only when idle, so repeated calls neither restart a
			// loop nor stack copies.
			if(m_auSourceReelReleasing.isPlaying) return;
			
			m_auSourceReelReleasing.Play();
			break;
		case INGAME_EFFECT_SOUND.Reeling :
			if(m_auSourceReeling.isPlaying) return;
			
			m_auSourceReeling.Play();
			break;
		case INGAME_EFFECT_SOUND.FishSplash :
			if(m_auSourceSplash.isPlaying) return;
			
			m_auSourceSplash.Play();
			break;
		case INGAME_EFFECT_SOUND.FishStruggling :
			if(m_auSourceStruggling.isPlaying) return;
			
			m_auSourceStruggling.Play();
			break;
		case INGAME_EFFECT_SOUND.CountLength :
			if(m_auSourceCount.isPlaying) return;
			
			m_auSourceCount.Play();
			break;
		case INGAME_EFFECT_SOUND.BigNumber :
			if(m_auSourceBigNum.isPlaying) return;
			
			m_auSourceBigNum.Play();
			break;
		case INGAME_EFFECT_SOUND.TensionWarning :
			if(m_auSourceTensionWarning.isPlaying) return;
			
			m_auSourceTensionWarning.Play();
			break;
		default :
			// 한번 플레이이기 때문에 PlayOneShot 사용... 그래야지만 플레이 중에 겹치는 효과를 넣을 수 있다.
			m_auSourceEffect.PlayOneShot(m_auClipEffect[(int)eSoundIdx]);
			break;
		}
	}
	
	public void StopEffectSound(INGAME_EFFECT_SOUND eSoundIdx){
		// Only six dedicated sources can be stopped here. FishStruggling and every one-shot effect
		// fall to default and play to their end.
		switch(eSoundIdx){
		case INGAME_EFFECT_SOUND.ReelReleasing :
			m_auSourceReelReleasing.Stop();
			break;
		case INGAME_EFFECT_SOUND.Reeling :
			m_auSourceReeling.Stop();
			break;
		case INGAME_EFFECT_SOUND.FishSplash :
			m_auSourceSplash.Stop();
			break;
		case INGAME_EFFECT_SOUND.CountLength :
			m_auSourceCount.Stop();
			break;
		case INGAME_EFFECT_SOUND.BigNumber :
			m_auSourceBigNum.Stop();
			break;
		case INGAME_EFFECT_SOUND.TensionWarning :
			m_auSourceTensionWarning.Stop();
			break;
		default :
			break;
		}
	}

	//// AQUAQIUM
	public void PlayEffectSound(AQUA_EFFECT_SOUND eSoundIdx){
		// Needs Init(SCENE_PROC.iQuarium) to have run, since the enum value indexes the aquarium
		// clip list; for example, ENCYCLOPEDIA_OPEN (2) plays 07_play_result_mark.
		if(OptionInfo.m_bSFX){
			m_auSourceEffect.PlayOneShot(m_auClipEffect[(int)eSoundIdx]);
		}
	}
	////	GACHA
	public void PlayEffectSound(GACHA_EFFECT_SOUND eSoundIdx){
		// Works like the aquarium overload, but indexes the four gacha clips loaded by
		// Init(SCENE_PROC.Gacha).
		if(OptionInfo.m_bSFX){
			m_auSourceEffect.PlayOneShot(m_auClipEffect[(int)eSoundIdx]);
		}
	}
	/// <summary>
	/// These overloads take the top-level enums of the same names and convert by number, so each
	/// global enum must keep its members in the same order as the nested one here.
	/// </summary>
	public void PlayEffectSound(global::INTRO_EFFECT_SOUND e){ PlayEffectSound((INTRO_EFFECT_SOUND)(int)e); }
	public void StopEffectSound(global::INTRO_EFFECT_SOUND e){ StopEffectSound((INTRO_EFFECT_SOUND)(int)e); }
	public void PlayEffectSound(global::INGAME_EFFECT_SOUND e){ PlayEffectSound((INGAME_EFFECT_SOUND)(int)e); }
	public void StopEffectSound(global::INGAME_EFFECT_SOUND e){ StopEffectSound((INGAME_EFFECT_SOUND)(int)e); }
	public void PlayEffectSound(global::AQUA_EFFECT_SOUND e){ PlayEffectSound((AQUA_EFFECT_SOUND)(int)e); }
	public void PlayEffectSound(global::GACHA_EFFECT_SOUND e){ PlayEffectSound((GACHA_EFFECT_SOUND)(int)e); }
}
