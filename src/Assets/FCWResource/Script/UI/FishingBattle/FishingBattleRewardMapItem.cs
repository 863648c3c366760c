/*
 * Builds the vertical reward map from the BattleInfo data. It loads the reward set prefab once,
 * makes one instance per reward entry, names each by its index (FishingBattleRewardSet.OnItemInfo
 * reads the index back from that name) and stacks them 45 units apart. Afterwards the step image
 * is whitened or the wait marker is shown, depending on relay count and wait state.
 */
using UnityEngine;

public class FishingBattleRewardMapItem : MonoBehaviour 
{
	const int					LAYER_SHOW = 13;

	public PackedSprite			m_imgStep;
	public Transform			m_tmImgWait;

	/// <summary>
	/// Static, so it is shared by every map instance and replaced by each Init.
	/// </summary>
	static GameObject[]			m_arrRewardSet	= null;

	BattleData					m_data			= null;

	/////////////////////////////////////////////////////////////////
	#region Unity Event

	void Start () 
	{
	}

	void Update () 
	{
	}

	#endregion

	/////////////////////////////////////////////////////////////////
	#region NotSync Member Method

	public void Init()
	{
		m_data = BattleInfo.Instance.GetData();

		Object o = Resources.Load("UI/FishingBattlePanel/FishingBattleRewardSet");
		if(o==null)
		{
			if(D.L) Debug.LogError("Load fail. FishingBattleRewardSet");
			return;
		}

		int iSetCnt = m_data.m_listReward.Count;
		m_arrRewardSet = new GameObject[iSetCnt];
		for(int i = 0; i < iSetCnt; i++)
		{
			m_arrRewardSet[i] = Instantiate(o) as GameObject;
			m_arrRewardSet[i].name = i.ToString();

			FishingBattleRewardSet set = m_arrRewardSet[i].GetComponent<FishingBattleRewardSet>();
			set.Init(i);

			if(m_arrRewardSet[i]==null && D.L) Debug.LogError("m_arrRewardSet[i] null");

			Transform tmSet = m_arrRewardSet[i].transform;
			tmSet.parent = this.transform;
			Vector3 v = tmSet.localPosition;
			v.x = 0;
			// Sets are stacked upward by index; the third set (i = 2) sits at y = 90.
			v.y = i * 45;
			tmSet.localPosition = v;
		}

		// A positive relay count takes precedence; the wait marker is considered only when no
		// relay has started.
		if(BattleInfo.Instance.GetRelayCnt() > 0)
		{
			m_imgStep.Color = Color.white;
		}
		else if(BattleInfo.Instance.GetWaitState())
		{
			UnityUtil.SetLayerRecursively(m_tmImgWait, LAYER_SHOW);
		}
	}

	#endregion
}
