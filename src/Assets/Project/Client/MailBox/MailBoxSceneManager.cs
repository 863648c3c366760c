/*
 * Sets up the mail box scene. Awake publishes Instance. Start destroys the listed objects and then
 * creates, initializes and shows the mail box popup. OnDestroy pops all popup cameras.
 * OnSceneEscape uses the popup, so Start must have run first.
 */
using UnityEngine;

public class MailBoxSceneManager : MonoBehaviour
{
	#region SingleTon
	public static MailBoxSceneManager Instance;
	#endregion 싱글톤
	public GameObject[] m_arrDestroyObj;

	private PopupMailBoxV2Camera m_popup;

	public void OnSceneEscape()
	{
		if(D.L)
		{
			Debug.Log("OnEscape");
		}
		else {}

		m_popup.OnExit();
	}
	
	#region SceneBase
	void Awake()
	{
		Instance = this;
		AppQuitCheckObject.On();
	}
	
	void Start()
	{
		for(int i=0; i<m_arrDestroyObj.Length; i++)
		{
			if(m_arrDestroyObj[i] != null)
			{
				DestroyImmediate(m_arrDestroyObj[i]);
			}
		}

		m_popup = PopupMailBoxV2Camera.Instantiate();
		m_popup.Init();

		m_popup.Show();
	}

	void OnDestroy()
	{
		PopupCameraManager.PopAll();
	}
	#endregion SceneBase 
}
