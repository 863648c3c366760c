/*
 * A scene state that logs Enter and Exit under the MainTitleProc label and, on Execute, hands the
 * procedure straight on to WorldMapProc.
 */
using UnityEngine;

public sealed class MainMenuProc : FSMState<SceneProcedure>
{
	public override void Enter(SceneProcedure SceneProc)
	{
		if(D.L)	Debug.Log("MainTitleProc Enter"); 
	}
	
	public override void Execute(SceneProcedure SceneProc)
	{		
		SceneProc.ChangeState(Singleton<WorldMapProc>.Instance);
	}
	
	public override void Exit(SceneProcedure SceneProc)
	{
		if(D.L)	Debug.Log("MainTitleProc Exit"); 
	}
}
