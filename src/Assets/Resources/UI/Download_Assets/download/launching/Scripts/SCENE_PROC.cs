// 씬 절차 (SceneProcedure.Init, 씬 매니저들의 eSceneProc, DayNightCycle)
public enum SCENE_PROC
{
	Intro,
	WorldMap,
	InGame,
	iQuarium,
	Gacha,
	Credit,
}
