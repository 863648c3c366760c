using UnityEngine;
using System.Collections.Generic;

// 어항에서 고른 물고기를 크게 보여주는 카메라 : 물고기 모델을 불러 정보 패널과 함께 올리고(Show), 내린다(Hide).
// 연출 중에 들어온 요청은 체인(순서 대기열) 에 걸어 두었다가 연출이 끝나면 차례로 처리한다.
public class iQuariumFishInfoCamera : MonoBehaviour
{
	private static iQuariumFishInfoCamera s_instance;

	public static iQuariumFishInfoCamera Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("iQuariumFishInfoCamera");
				s_instance = go.AddComponent<iQuariumFishInfoCamera>();
			}
			return s_instance;
		}
	}

	private class ShowRequest
	{
		public long m_nAquaFishUID;
		public string m_strFishID;
		public int m_iIndex;
	}

	const float ANI_TIME = 0.5f;			// 올리기/내리기 연출 시간
	const float FISH_SCALE = 3f;

	private UIPanel m_panelFishInfo;
	private GameObject m_objFish;
	private float m_fAniTime;
	private bool m_bShow;
	private long m_nShowFishUID = -1;
	private List<ShowRequest> m_listChain = new List<ShowRequest>();

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	void Update()
	{
		if (m_fAniTime > 0f)
		{
			m_fAniTime -= Time.deltaTime;
			if (m_fAniTime > 0f)
				return;
			m_fAniTime = 0f;
		}

		if (m_listChain.Count > 0)
		{
			ShowRequest req = m_listChain[0];
			m_listChain.RemoveAt(0);
			_ShowFishInfo(req);
		}
	}

	public void SetFishInfoPanel(UIPanel panel)
	{
		m_panelFishInfo = panel;
	}

	public void Reset()
	{
		m_listChain.Clear();
		UnloadFish();
		m_bShow = false;
		m_fAniTime = 0f;
		m_nShowFishUID = -1;
	}

	public bool IsEndAnimation()
	{
		return m_fAniTime <= 0f;
	}

	public bool IsShowFishInfo()
	{
		return m_bShow;
	}

	public void ShowFishInfo(long nAquaFishUID, string strFishID, int iIndex)
	{
		ShowRequest req = new ShowRequest();
		req.m_nAquaFishUID = nAquaFishUID;
		req.m_strFishID = strFishID;
		req.m_iIndex = iIndex;

		if (IsEndAnimation() && m_listChain.Count == 0)
			_ShowFishInfo(req);
		else
			m_listChain.Add(req);
	}

	// 어항에서 물고기 하나가 빠졌다 : 기다리던 첫 요청은 더 보여줄 물고기가 아니다.
	public void RemoveFirstChain()
	{
		if (m_listChain.Count > 0)
			m_listChain.RemoveAt(0);
	}

	public void HideFishInfo()
	{
		m_listChain.Clear();

		if (!m_bShow)
			return;

		m_bShow = false;
		m_nShowFishUID = -1;
		m_fAniTime = ANI_TIME;

		if (m_panelFishInfo != null)
			m_panelFishInfo.Dismiss();

		UnloadFish();
	}

	private void _ShowFishInfo(ShowRequest req)
	{
		m_bShow = true;
		m_nShowFishUID = req.m_nAquaFishUID;
		m_fAniTime = ANI_TIME;

		if (m_panelFishInfo != null)
			m_panelFishInfo.BringIn();

		UnloadFish();

		FishData fish = GameData.GetFish(req.m_strFishID);
		if (fish == null)
		{
			if (D.L) Debug.LogError("iQuariumFishInfoCamera: fish is not exists: " + req.m_strFishID);
			return;
		}

		long nUID = req.m_nAquaFishUID;
		PatchLoader2.LoadFish(fish.m_strModel, (Object o) =>
		{
			// 불러오는 사이에 다른 물고기로 바뀌었거나 닫혔으면 버린다.
			if (this == null || !m_bShow || m_nShowFishUID != nUID || o == null)
				return;

			UnloadFish();

			m_objFish = Instantiate(o) as GameObject;
			if (m_objFish == null)
				return;

			Transform tm = m_objFish.transform;
			tm.parent = transform;
			tm.localPosition = Vector3.zero;
			tm.localEulerAngles = new Vector3(0f, 90f, 0f);
			tm.localScale = new Vector3(FISH_SCALE, FISH_SCALE, FISH_SCALE);
			UnityUtil.SetLayerRecursively(m_objFish, gameObject.layer);
		});
	}

	private void UnloadFish()
	{
		if (m_objFish != null)
		{
			Destroy(m_objFish);
			m_objFish = null;
		}
	}
}
