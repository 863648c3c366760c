// NPC 대화창(NPC_Dialog) 모드
public enum NPC_DIALOG_MODE
{
	FirstReady,
	MainTitleTutorial,
	InGameTutorial,
	WorldMapGuide,
	PreQuest,
	PostQuest,
	Contest,
	InGameInfo,
	Custom,
}
