// 퀘스트 팝업(PopupQuestV2Camera) 화면 모드. CurrDailyQuest1 ~ 3 은 연속된 값.
public enum QUEST_MODE
{
	Invalid = -1,
	CurrMainQuest,
	DoingMainQuest,
	Default = DoingMainQuest,
	CurrDailyQuest1,
	CurrDailyQuest2,
	CurrDailyQuest3,
	Complete,
}
