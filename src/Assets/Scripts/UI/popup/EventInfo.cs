using System;
using System.Collections.Generic;

// 기간 한정 이벤트 (패키지 할인 EV_PACK*, 할인 EV_DC*, 리뷰 보상 EV_REVIEW_C ...)
// 이벤트를 시작하면 그 때부터 EVENT_HOURS 시간 동안 진행되고, 끝나는 시각을 유저 데이터(FirstEnter 목록) 에 남긴다.
// 서버가 완료한 이벤트(m_listEventComplete) 와 EndEvent 한 이벤트는 "있지만 끝난" 이벤트다.
public class EventInfo
{
	public const string ANDROID_LINK_URL = "https://play.google.com/store/apps/details?id=com.galrarex.acefishing.normal.freefull.google.global.android.common";
	public const string IOS_LINK_URL = "https://itunes.apple.com/app/ace-fishing/id";

	// 이벤트 진행 시간 (PopupEvent2Camera : "72:00:00")
	public const int EVENT_HOURS = 72;

	private const string ENDED = "0";

	// 가챠 씬에 들어가기 전까지 인게임 장비 UI 에서 가챠 안내 화살표를 보인다.
	public static bool bShowGachaArrow = true;

	// 이벤트 ID -> 끝나는 시각 (Ticks, 끝난 이벤트는 ENDED)
	private static Dictionary<string, string> s_dicEvent = null;

	// 로그인 후 유저 데이터에서 이벤트 목록을 읽는다.
	public static void Init()
	{
		s_dicEvent = new Dictionary<string, string>();

		foreach (FishingKeyValue kv in UserInfo.Data.m_listEventComplete)
		{
			if (kv.m_strID != null && kv.m_strID.StartsWith("EV_"))
				s_dicEvent[kv.m_strID] = ENDED;
		}

		foreach (FishingKeyValue kv in UserInfo.Data.m_listFirstEnter)
		{
			if (kv.m_strID == null || !kv.m_strID.StartsWith("EV_"))
				continue;

			long ticks;
			if (long.TryParse(kv.m_strValue, out ticks) && !(s_dicEvent.ContainsKey(kv.m_strID) && s_dicEvent[kv.m_strID] == ENDED))
				s_dicEvent[kv.m_strID] = kv.m_strValue;
			else if (!s_dicEvent.ContainsKey(kv.m_strID))
				s_dicEvent[kv.m_strID] = ENDED;
		}
	}

	private static Dictionary<string, string> Events
	{
		get
		{
			if (s_dicEvent == null)
				Init();
			return s_dicEvent;
		}
	}

	private static void SetEvent(string strEventID, string strValue)
	{
		Events[strEventID] = strValue;
		UserInfo.Instance.AppendFirstEnter(strEventID, strValue);
		UserInfo.Save();
	}

	// 한 번이라도 시작된 이벤트인지 (끝난 이벤트 포함)
	public static bool IsExistEvent(string strEventID)
	{
		return Events.ContainsKey(strEventID);
	}

	public static void StartEvent(string strEventID)
	{
		DateTime dtEnd = DateTime.Now.AddHours(EVENT_HOURS);
		SetEvent(strEventID, dtEnd.Ticks.ToString());
	}

	// 이벤트 상품을 샀거나 더 보이지 않을 이벤트
	public static void EndEvent(string strEventID)
	{
		SetEvent(strEventID, ENDED);
	}

	// 진행 중인(끝내지 않은) 이벤트면 끝나는 시각을 주고 true. 시간이 지났는지는 부르는 쪽이 본다.
	public static bool GetEventEndDateTime(string strEventID, out DateTime dtEnd)
	{
		dtEnd = DateTime.MinValue;

		string strValue;
		if (!Events.TryGetValue(strEventID, out strValue) || strValue == ENDED)
			return false;

		long ticks;
		if (!long.TryParse(strValue, out ticks))
			return false;

		dtEnd = new DateTime(ticks);
		return true;
	}
}
