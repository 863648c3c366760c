/*
 * Hosts the aquarium scene. On load it clears any stacked loading indicators and darkens the
 * ambient light while saving the old value. It then starts a SceneProcedure in the iQuarium state
 * and advances it each frame along with popup priorities. In social mode the friend's main
 * aquarium loads directly; otherwise the aquarium list popup opens, and hiding it quits. Quitting
 * restores the saved ambient and returns to the last map, the world map or the main scene.
 */
using UnityEngine;
using System.Collections;

public class iQuariumSceneManager : MonoBehaviour
{
    public static iQuariumSceneManager Instance;

    public SceneProcedure m_SceneProc;

    private Color m_saveAmbientColor;
    private static SCENE_PROC m_eSceneProc;
    public static SCENE_PROC eSceneProc
    {
        get
        {
            return m_eSceneProc;
        }

        set
        {
            m_eSceneProc = value;
        }
    }

    public void OnSceneEscape()
    {
        if(D.L)
            Debug.Log("iQuariumScene Escape");

        iQuariumV2UICamera.Instance.OnTopbarBack();
    }

    void Awake()
    {
        Instance = this;

        int iLoadingCount = PluginManager.Instance.GetLoadingCount();

        // Hides once per outstanding loading request, because the indicator count carried over
        // from the previous scene may be above one.
        for(int i = 0; i < iLoadingCount; ++i)
        {
            PluginManager.Instance.HideLoading();
        }
    }

    void Start () 
    {
        AppQuitCheckObject.On();
        SetEnvironment();

        StartCoroutine(LoadingComplete());

        m_SceneProc = new SceneProcedure();
        m_SceneProc.Init(SCENE_PROC.iQuarium);

        StartCoroutine(StartAfter());
	}

    IEnumerator StartAfter()
    {
        if(AquaInfo.m_bSocialMode)
        {
            Singleton<iQuariumProc>.Instance.ChangeAquarium(AquaInfo.m_resFriendAqua.m_strMainAquaID, () =>
            {

            }
            );
        }
        
        else
        {
            PopupAquaListCamera.Show();
            PopupAquaListCamera.Instance.m_delegateHide = delegate(PopupAquaListCamera p)
            {
                PopupCameraManager.Pop(p);
                OnQuit();
            };
        }

        yield return null;
    }

   

    IEnumerator LoadingComplete()
    {
        yield return null;
        LoadingCamera.UpdateProgress(1f);
    }

	void Update () 
    {
        m_SceneProc.Update();

        PopupPriorityManager.Update();
	}
    
    void OnDestroy()
    {
        PopupCameraManager.PopAll();
        UnsetEnvironment();
        Instance = null;

        if(D.L)
            Debug.Log("iQuaScene Manager Destroy");
    }

    void SetEnvironment()
    {
        RenderSettings.fog = false;
        // The current ambient colour is saved so UnsetEnvironment can restore it on quit or
        // destroy.
        m_saveAmbientColor = RenderSettings.ambientLight;
        RenderSettings.ambientLight = new Color(0.2f,0.2f,0.2f,1f);
    }

    void UnsetEnvironment()
    {
        RenderSettings.fog = false; 
        RenderSettings.ambientLight = m_saveAmbientColor;
    }

    public void OnQuit()
    {
        if(D.L){
            Debug.Log("OnQuit");
        }


        UnsetEnvironment();
        AquaInfo.m_bSocialMode = false;

        StartCoroutine(QuitAfter());
        
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
    }

    IEnumerator QuitAfter()
    {
        // Waits one frame before the scene change, so the quit's sound and state changes take
        // effect first.
        yield return null;

        // A valid map id returns to the game scene, the literal "WorldMapScene" returns to the
        // world map, and anything else falls back to the main scene.
        if(GameData.IsMap(MapInfo.m_strLastLeaveMapID))
        {
            LoadingCamera.BringIn(true);
            yield return new WaitForSeconds(0.1f);

            MapInfo.m_strMapID = MapInfo.m_strLastLeaveMapID;

            UnityScene.GoGame();
        }

		else if ("WorldMapScene" == MapInfo.m_strLastLeaveMapID)
		{
			PluginManager.Instance.ShowLoading();
			UnityScene.GoWorld();
		}

		else
		{
			PluginManager.Instance.ShowLoading();
			UnityScene.GoMain();
		}
            
    }
}
