/*
 * Keeps one persistent object that plays the main background music and a fixed set of UI sounds.
 * The first instance to wake, or the one Instance creates on demand, survives scene loads and
 * loads its clips from Resources/Sound, while later copies destroy their own GameObject. Volumes
 * arrive as integers scaled by 0.01, and UI sounds are one-shots so they can overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	// 배경 음악은 한곡이라 로딩해 놓고 그냥 진행함...
	private static	AudioSource				m_AudioBGM;

	// 전체 UI 사운드...?
	public const int						UI_SOUND_MAX_NUM = 21;

	/// <summary>
	/// Order must match UI_SOUND: InitUISound loads entry i as clip i and PlayUISound indexes by
	/// the enum value. The array holds exactly UI_SOUND_MAX_NUM (21) names.
	/// </summary>
	private static readonly string[]	m_strUISound = 
	{
		"common_button01",
		"common_button02",
		"common_button03",
		"common_cancel",
		"common_go_fishing",
		
		"common_popup",
		"common_slide",
		"common_success",
		"shop_buy",
		"shop_sell",
		
		"play_reel_01",
		"02_ui_in_001",
		"02_ui_in_002",
		"02_ui_in_003",
		"02_ui_scroll",
		
		"02_play_popup02",
		"07_coin_effect",
		"07_play_coin_up",
		"07_play_menu_01",
		"07_play_menu_02",
		
		"result_break_record"
	};



	private static SoundManager instance = null;
	public static SoundManager Instance{
		get{
			if( instance == null){
				if(D.L) Debug.Log("Sound Manager Instantiate");
				
				GameObject		go	= new GameObject();
				// AddComponent runs Awake at once, and because instance is still null there, Awake
				// registers this component and loads the sounds before the getter assigns it.
				instance			= go.AddComponent<SoundManager>();
				go.name					= "SoundManager";
			}
			return(instance);
		}
	}

	void Awake(){
		// Any later copy destroys its whole GameObject, which keeps the static sources tied to the
		// first instance.
		if( instance ){
			Destroy(this.gameObject);
		}else{
			instance = this;
			DontDestroyOnLoad(this.gameObject);	//이 객체가 파괴되지 않도록 한다.
			Init();
		}
	}

	private static AudioSource			m_AudioSourceUI;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy(){
	
	}
	
	void Init(){
		//로드될 사운드 리스트를 만든다

		InitBGM();
		InitUISound();
	
	}
	private void InitBGM(){
		m_AudioBGM				= this.gameObject.AddComponent<AudioSource>();
		AudioClip serverCoords	= Resources.Load("Sound/"+"BGM_Main") as AudioClip;
		m_AudioBGM.clip			= serverCoords;
		m_AudioBGM.loop			= true;
		m_AudioBGM.playOnAwake	= false;
		m_AudioBGM.priority		= 0;
	}
	
	private void InitUISound(){
		m_AudioSourceUI			= this.gameObject.AddComponent<AudioSource>();
		m_AudioClipUI			= new AudioClip[UI_SOUND_MAX_NUM];		
		for( int i = 0; i < UI_SOUND_MAX_NUM; i++){
			m_AudioClipUI[i]	= Resources.Load("Sound/"+m_strUISound[i]) as AudioClip;
		}
		
		// UI에 대한 사운드는 따로 처리하지 않아도 될 것 같다...
		m_AudioSourceUI.playOnAwake	= false;
	}
	
	public void ChangeVolumeBGM( int nVol){
		// Scales to the 0-1 range of AudioSource.volume, so 50 gives 0.5.
		float fVol			= nVol * 0.01f;
		m_AudioBGM.volume	= fVol;
	}

	public void ChangeVolumeSFX( int nVol){
		float fVol			= nVol * 0.01f;
		m_AudioSourceUI.volume	= fVol;	
	}

	//
	//	배경 음악 기본 함수 제공...
	//
	public void	PlayBGM(){
		if( (!m_AudioBGM.isPlaying) && m_AudioBGM){
			m_AudioBGM.Play();
		}
	}

	public void	StopBGM(){
		if(m_AudioBGM){
			m_AudioBGM.Stop();
		}
	}
		

	//
	//	UI 

	private static AudioClip[]			m_AudioClipUI;

	public void PlayUISound(UI_SOUND eSound){
		// Values at or above 21 are ignored.
		if((int)eSound >= UI_SOUND_MAX_NUM) return;

		int nIndex					= (int)eSound;
		// PlayOneShot lets several UI sounds overlap on this one source.
		m_AudioSourceUI.PlayOneShot(m_AudioClipUI[nIndex]);
	}

}
