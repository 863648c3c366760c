// 친구 한 명의 낚시 대결 정보 : 대결 기록 + 허브 친구 정보 (BattleInfo.GetFriendData)
public class FriendBattleData
{
	public FishingBattleInfo m_battleInfo;
	public Hub2Friend m_friendData;
}
