/*
 * A scene state whose Enter, Execute and Exit are all empty, so the procedure stays in it until it
 * is changed elsewhere.
 */
using UnityEngine;

public sealed class OptionProc : FSMState<SceneProcedure>
{
	public override void Enter(SceneProcedure SceneProc)
	{
	}
	
	public override void Execute(SceneProcedure SceneProc)
	{
	}
	
	public override void Exit(SceneProcedure SceneProc)
	{
	}

}
