/*
 * Defines a SceneProcedure state whose Enter, Execute and Exit all do nothing, so entering it
 * changes no scene behaviour.
 */
using UnityEngine;

public sealed class AquariumProc : FSMState<SceneProcedure>
{
    public AquariumProc ()
    {
    }

    public override void Enter (SceneProcedure SceneProc)
    {
    }

    public override void Execute (SceneProcedure SceneProc)
    {
    }

    public override void Exit (SceneProcedure SceneProc)
    {			
    }
}
