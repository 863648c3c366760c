using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 프로필 사진 / 국기 / 공지 이미지 다운로드 : 주소마다 한 번만 받고 받은 텍스쳐를 재사용한다.
// 허브 유저 정보(Hub2Manager) 가 없거나 받기에 실패하면 콜백에 null 을 준다.
public class PictureManager : MonoBehaviour
{
	public delegate void DelegateTexture(Texture tex);

	private static PictureManager s_instance;

	public static PictureManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("@PictureManager");
				go.layer = 14;
				s_instance = go.AddComponent<PictureManager>();
				s_instance.Init();

				GameObject.DontDestroyOnLoad(s_instance);
			}
			return s_instance;
		}
	}

	// 사진이 없을 때 쓰는 기본 프로필 사진
	public Texture m_texDefaultProfilePicture;

	private Dictionary<string, Texture> m_dicTexture = new Dictionary<string, Texture>();
	private Dictionary<string, List<DelegateTexture>> m_dicWaiting = new Dictionary<string, List<DelegateTexture>>();

	void Init()
	{
		m_texDefaultProfilePicture = Resources.Load("Texture/DefaultProfilePicture") as Texture;
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	// 인스턴스만 만들어 둔다.
	public void Nothing()
	{
	}

	public void RequestProfile(long hub_uid, DelegateTexture func)
	{
		Hub2UserInfo info = Hub2Manager.Instance.GetHub2UserInfo(hub_uid);
		if (info == null || string.IsNullOrEmpty(info.picture))
		{
			func(null);
			return;
		}

		RequestProfile(info.picture, func);
	}

	public void RequestCountryFlag(long hub_uid, DelegateTexture func)
	{
		Hub2UserInfo info = Hub2Manager.Instance.GetHub2UserInfo(hub_uid);
		if (info == null || string.IsNullOrEmpty(info.country))
		{
			func(null);
			return;
		}

		RequestProfile(PluginManager.GetCountryFlag(info.country), func);
	}

	// 주소의 이미지를 받는다.
	public void RequestProfile(string strURL, DelegateTexture func)
	{
		if (string.IsNullOrEmpty(strURL))
		{
			func(null);
			return;
		}

		Texture tex;
		if (m_dicTexture.TryGetValue(strURL, out tex))
		{
			func(tex);
			return;
		}

		List<DelegateTexture> listWait;
		if (m_dicWaiting.TryGetValue(strURL, out listWait))
		{
			listWait.Add(func);
			return;
		}

		listWait = new List<DelegateTexture>();
		listWait.Add(func);
		m_dicWaiting.Add(strURL, listWait);

		StartCoroutine(Download(strURL));
	}

	IEnumerator Download(string strURL)
	{
		WWW www = new WWW(strURL);
		yield return www;

		Texture tex = null;
		if (string.IsNullOrEmpty(www.error))
		{
			tex = www.texture;
			m_dicTexture[strURL] = tex;
		}
		else
		{
			if (D.L) Debug.LogWarning("PictureManager download fail: " + strURL + ", " + www.error);
		}

		List<DelegateTexture> listWait = m_dicWaiting[strURL];
		m_dicWaiting.Remove(strURL);

		foreach (DelegateTexture func in listWait)
		{
			func(tex);
		}
	}
}
