/*
 * Keeps one PopupManager alive across scene loads, created on first access to Instance from the
 * Module/PopupManager prefab in Resources.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
	private static PopupManager s_instance;
	public static PopupManager Instance
	{
		get
		{
			// Later accesses return the cached component without loading the prefab again.
			if (null != s_instance)
			{
				return s_instance;
			}
			// 모듈 로드
			GameObject load = Resources.Load("Module/PopupManager") as GameObject;
			// 모듈 생성
			GameObject objManager = Instantiate(load) as GameObject;
			objManager.name = "@PopupManager";
			// 인스턴스 초기화
			s_instance = objManager.GetComponent<PopupManager>();
			// 씬 이동시에도 유지
			DontDestroyOnLoad(objManager);
			
			return s_instance;
		}
	}

	public GameObject[] m_prefabs;

	public void Do()
	{
	}

}
