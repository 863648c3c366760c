using UnityEngine;

// 씬 종료 절차 : 씬 매니져가 파괴될 때 (InGameSceneManager.OnDestroy) 마지막 상태로 바꾼다.
public sealed class EndProc : FSMState<SceneProcedure>
{
	public override void Enter(SceneProcedure SceneProc)
	{
		if(D.L)	Debug.Log("EndProc Enter");
	}

	public override void Execute(SceneProcedure SceneProc)
	{
	}

	public override void Exit(SceneProcedure SceneProc)
	{
		if(D.L)	Debug.Log("EndProc Exit");
	}
}
