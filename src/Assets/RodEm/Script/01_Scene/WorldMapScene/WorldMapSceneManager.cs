using UnityEngine;

public class WorldMapSceneManager : MonoBehaviour
{
	#region - Singleton -
	
	public static	WorldMapSceneManager	Instance;
	#endregion

    static public SCENE_PROC eSceneProc { get { return m_eSceneProc; } set { m_eSceneProc = value; } }	//EDITOR 에서 확인용 ...

	// Procedure
	public	SceneProcedure	m_SceneProc;
		
	static  SCENE_PROC      m_eSceneProc;

    #region - Control -

	// From Control
	public void OnSceneEscape()
	{
		if (D.L) {
			Debug.Log("Scene Escape");
		}

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

        UnityScene.GoMain();
	}
    #endregion

    #region - MonoBehaviour -

    // Awake
	void Awake()
	{
		if (D.L) {
			Debug.Log("WorldMapSceneManager Manager Awake");
		}

		// Set in Awake so objects loaded with the scene can reach the manager from their own
		// Start, which runs after every Awake.
		Instance = this;

		m_SceneProc = new SceneProcedure();
		m_SceneProc.Init(SCENE_PROC.WorldMap);			// 대회 시작 절차
	}
	
	void OnDestroy()
	{
		if (D.L) {
			Debug.Log("WorldMapSceneManager Manager Destroy");
		}

        PopupCameraManager.PopAll();

		// Cleared so code checking Instance finds no manager once the scene is torn down.
		Instance = null;
	}
	
	// Use this for initialization
	void Start()
	{
		if (D.L) {
			Debug.Log("WorldMapSceneManager Manager Start");
		}

		AppQuitCheckObject.On();						// Case : Managers / WorldMapSceneManager 지역전 출석 체크시 앱 끊김 안되도록..
	}
	
	// Update is called once per frame
	void Update()
	{	
		// m_SceneProc is created in Awake, so it exists by the first Update.
		m_SceneProc.Update();									// 대회 시작 절차
	}
    #endregion

}
