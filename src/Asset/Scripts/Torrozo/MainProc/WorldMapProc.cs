using UnityEngine;

// 월드맵 씬 절차 : WorldMapSceneManager 가 SceneProcedure.Init(SCENE_PROC.WorldMap) 로 시작한다.
public sealed class WorldMapProc : FSMState<SceneProcedure>
{
	public override void Enter(SceneProcedure SceneProc)
	{
		if(D.L)	Debug.Log("WorldMapProc Enter");
	}

	public override void Execute(SceneProcedure SceneProc)
	{
	}

	public override void Exit(SceneProcedure SceneProc)
	{
		if(D.L)	Debug.Log("WorldMapProc Exit");
	}
}
