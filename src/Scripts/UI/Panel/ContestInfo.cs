using System;
using System.Collections.Generic;

// 대회 정보 : 서버가 준 대회 목록(UserInfo.ListContest) 에서 진행 중/예정 대회와 진행 중/끝난 대회를 나누고,
// 대회 시간(서버 시간, 1970-01-01 UTC 기준 초) 을 화면용 시간으로 바꾼다.
public class ContestInfo
{
	// 대회 모드로 인게임에 들어가는지 (PopupContestCamera 의 낚시하러 가기)
	public static bool IsInGameContestMode = false;

	// 대회 응원 팝업을 띄울지 (InGameProc)
	public static bool IsCheerPopupEnable = false;

	private static readonly DateTime s_dtEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private static List<FishingContest> s_listDoing = new List<FishingContest>();		// 진행 중 + 예정 대회 (시작 시간 순)
	private static List<FishingContest> s_listResult = new List<FishingContest>();		// 진행 중 + 끝난 대회 (최근 끝난 순)

	private static DateTime ToLocalDate(int iTime)
	{
		return s_dtEpoch.AddSeconds(iTime).ToLocalTime();
	}

	public static DateTime GetContestBeginDate(FishingContest data)
	{
		return ToLocalDate(data.m_iTimeBegin);
	}

	public static DateTime GetContestEndDate(FishingContest data)
	{
		return ToLocalDate(data.m_iTimeEnd);
	}

	// { 시, 분 }
	public static int[] GetUITime(DateTime dt)
	{
		return new int[] { dt.Hour, dt.Minute };
	}

	// 지금 대회 시간 안인지
	public static bool CheckPlayingContest(FishingContest data)
	{
		if (data == null)
			return false;

		DateTime now = DateTime.Now;
		return GetContestBeginDate(data) <= now && now < GetContestEndDate(data);
	}

	// 대회 참가 자격 (레벨 제한)
	public static bool CheckLicense(FishingContest data)
	{
		if (data == null)
			return false;

		int iLevel = UserInfo.Data.m_iLevel;
		return data.m_iLevelMin <= iLevel && iLevel <= data.m_iLevelMax;
	}

	// 대회 목록을 진행 중/예정 대회와 진행 중/끝난 대회로 나눈다.
	public static void SortingContestData()
	{
		s_listDoing.Clear();
		s_listResult.Clear();

		DateTime now = DateTime.Now;
		foreach (FishingContest data in UserInfo.ListContest)
		{
			if (data == null)
				continue;

			if (GetContestBeginDate(data) <= now)
				s_listResult.Add(data);
			if (now < GetContestEndDate(data))
				s_listDoing.Add(data);
		}

		s_listDoing.Sort((a, b) => a.m_iTimeBegin.CompareTo(b.m_iTimeBegin));
		s_listResult.Sort((a, b) => b.m_iTimeEnd.CompareTo(a.m_iTimeEnd));
	}

	public static List<FishingContest> GetDoingContestList(string strMapID)
	{
		return s_listDoing.FindAll(x => x.m_strMapID == strMapID);
	}

	public static List<FishingContest> GetResultContestList(string strMapID)
	{
		return s_listResult.FindAll(x => x.m_strMapID == strMapID);
	}

	// 이 맵에서 지금 열리고 있는 대회, 없으면 null
	public static FishingContest GetCurrentContestData(string strMapID)
	{
		foreach (FishingContest data in UserInfo.ListContest)
		{
			if (data == null || data.m_strMapID != strMapID)
				continue;

			if (CheckPlayingContest(data))
				return data;
		}
		return null;
	}
}
