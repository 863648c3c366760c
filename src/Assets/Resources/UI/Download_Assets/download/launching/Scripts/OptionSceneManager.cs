/*
 * Runs the option scene. On Awake it registers itself as the static Instance and calls HideLoading
 * once for each loading indicator the plugin reports. Start plays the BGM and shows the option
 * popup. Escape or the hide callback returns to the main scene after 0.1 s, and destruction pops
 * all popup cameras.
 */
using UnityEngine;
using System.Collections;

public class OptionSceneManager : MonoBehaviour
{
    #region Singleton
	public static OptionSceneManager Instance;
    #endregion


    public void OnSceneEscape()
    {
        if (D.L) Debug.Log("OptionScene Escape");
        StartCoroutine(this.hideAfter());
    }

	private void Awake()
	{
        Instance = this;

        if (D.L) Debug.Log("OptionSceneManager Awake() - LoadOptionData");

        int loadCount =  PluginManager.Instance.GetLoadingCount();

        for(int i = 0; i < loadCount; ++i)
        {
            PluginManager.Instance.HideLoading();
        }
	}

    // Use this for initialization
    void Start ()
    {
        AppQuitCheckObject.On();

        SoundManager.Instance.PlayBGM();

        PopupOptionCamera.InstantiateAndShow(false);
	}

    void DelegateOptionHide()
    {
        StartCoroutine(this.hideAfter());
    }

    IEnumerator hideAfter()
    {
        yield return new WaitForSeconds(0.1f);

        UnityScene.GoMain();
    }


    void OnDestroy()
    {
        PopupCameraManager.PopAll();
    }
}
