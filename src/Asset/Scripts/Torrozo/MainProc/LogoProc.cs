/*
 * A scene state that logs on Enter and Exit and, on its first Execute, moves the procedure
 * straight on to the MainMenuProc singleton.
 */
using UnityEngine;

public sealed class LogoProc : FSMState<SceneProcedure>
{
	public override void Enter(SceneProcedure SceneProc)
	{
		
		if(D.L)	Debug.Log("LogoProc Enter"); 
	}
	
	public override void Execute(SceneProcedure SceneProc)
	{
		// 로고는 스킵?
		SceneProc.ChangeState(Singleton<MainMenuProc>.Instance);
	}
	
	public override void Exit(SceneProcedure SceneProc)
	{
		if(D.L)	Debug.Log("LogoProc Exit"); 
	}
}
