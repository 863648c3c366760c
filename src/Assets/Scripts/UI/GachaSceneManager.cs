/*
 * Gacha scene hooks: escape goes to the gacha UI's exit, popup priorities update each frame, and
 * destruction pops all popups.
 */
using UnityEngine;

public class GachaSceneManager : MonoBehaviour
{
	public static GachaSceneManager				Instance;

	public void OnSceneEscape()
    {
		if (D.L)
		{
			Debug.Log("GachaScene Escape");
		}
		GachaV2UICamera.Instance.OnGachaExit();
    }

	private void OnDestroy()
	{
	    PopupCameraManager.PopAll();
	}
	
	private void Awake()
    {
		Instance = this;
    }
	

	private void Start()
	{
		EventInfo.bShowGachaArrow = false;
	}

	
	private void Update()
	{
	    PopupPriorityManager.Update();
	}
}
