// 퀘스트 종류 (QuestDataAndParam.Type)
public enum QuestType
{
	Main,
	Daily,

	MainQuest = Main,
}
