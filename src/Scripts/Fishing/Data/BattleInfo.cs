using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 친구와의 낚시 대결(릴레이): 대결 목록(친구 + 대결 기록), 지금 고른 친구와 어종, 릴레이 횟수.
/// 대결 판에서는 기준 길이 + 릴레이마다 늘어나는 길이보다 큰 물고기를 잡아야 한다.
/// </summary>
public class BattleInfo
{
	// 보상 한 단계에 필요한 릴레이 수
	public const int REWARD_COUNT = 5;

	// 대결 기록의 상태
	public const int STATE_MY_TURN = 2;
	public const int STATE_REWARD = 3;

	private static BattleInfo s_Instance = null;
	public static BattleInfo Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new BattleInfo();
			}
			return s_Instance;
		}
	}

	// 대결 중 (인게임 대결 모드)
	public static bool m_bPlay = false;
	public static bool IsPlay
	{
		get { return m_bPlay; }
	}

	// 대결 메뉴를 보여줄 수 있는가 (인게임 튜토리얼을 마친 뒤)
	public static bool IsEnableUI
	{
		get { return UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd; }
	}

	private static List<FriendBattleData> s_listFriendData = new List<FriendBattleData>();

	private long m_nFriendHubUID = 0;
	private FishingBattleInfo m_info = null;
	private string m_strFishID = string.Empty;

	#region Friend List
	/// <summary>
	/// 게임 친구마다 대결 기록(UserInfo.ListFishingBattle)을 붙여 목록을 만든다.
	/// </summary>
	public static void SetBattleDataList()
	{
		s_listFriendData.Clear();
		foreach (Hub2Friend friend in UserInfo.ListFriendInGame)
		{
			FriendBattleData data = new FriendBattleData();
			data.m_friendData = friend;
			data.m_battleInfo = null;
			foreach (FishingBattleInfo info in UserInfo.ListFishingBattle)
			{
				if (info.hub_uid == friend.hub_uid || info.target_hubuid == friend.hub_uid)
				{
					data.m_battleInfo = info;
					break;
				}
			}
			s_listFriendData.Add(data);
		}
	}

	public static void ResetBattleDataList()
	{
		s_listFriendData.Clear();
	}

	public static int GetCount()
	{
		return s_listFriendData.Count;
	}

	public static FriendBattleData GetFriendData(int iIndex)
	{
		if (iIndex < 0 || iIndex >= s_listFriendData.Count)
		{
			return null;
		}
		return s_listFriendData[iIndex];
	}

	public static List<FriendBattleData> GetFriendDataList()
	{
		return s_listFriendData;
	}
	#endregion

	#region Current Battle
	public void SetFriendHubUID(long nHubUID)
	{
		m_nFriendHubUID = nHubUID;
	}

	public long GetFriendHubUID()
	{
		return m_nFriendHubUID;
	}

	// 이어가는 대결
	public void SetBattleInfo(FishingBattleInfo info)
	{
		m_info = info;
		m_strFishID = (info != null) ? info.fish_id : string.Empty;
	}

	// 새 대결: 어종만 고른 상태
	public void SetFirstBattleInfo(string strFishID)
	{
		m_info = null;
		m_strFishID = strFishID;
	}

	public void ResetInfo()
	{
		m_info = null;
		m_strFishID = string.Empty;
		m_bPlay = false;
	}

	public string GetFishID()
	{
		return m_strFishID;
	}

	public BattleData GetData()
	{
		return GameData.GetBattleData(m_strFishID);
	}

	public int GetRelayCnt()
	{
		return (m_info != null) ? m_info.count : 0;
	}

	// 상대 차례를 기다리는 중
	public bool GetWaitState()
	{
		if (m_info == null)
		{
			return false;
		}
		return m_info.state != STATE_MY_TURN && m_info.state != STATE_REWARD;
	}

	// 이번 릴레이에서 넘어야 하는 길이
	public float GetFishLength()
	{
		BattleData data = GetData();
		if (data == null)
		{
			return 0f;
		}
		return data.m_fBaseLength + data.m_fIncreaseLength * GetRelayCnt();
	}
	#endregion
}
