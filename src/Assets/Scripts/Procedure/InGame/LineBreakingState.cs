/*
 * Entered when the line breaks. Enter records FISHING_STATE.LineBreaking, swaps the fight sound
 * for ambient sound and hands off to InGameProc.LineBreaking. While the state is active, each
 * Execute call pumps PopupPriorityManager.
 */
using UnityEngine;


public sealed class LineBreakingState : FSMState<FishingState>
{
	public static LineBreakingState Instance { get { return Singleton<LineBreakingState>.Instance; } }
    public LineBreakingState()
    {
        if (D.L) { Debug.Log("LineBreakingingState Constructor"); }
    }

    public override void Enter(FishingState fishingState)
    {
        if (D.L) { Debug.Log("LineBreakingingState Enter"); }

        FishingManager.eFishingState = FISHING_STATE.LineBreaking;

        Singleton<InGameProc>.Instance.StopFightingSound();
        Singleton<InGameProc>.Instance.PlayAmbientSound();

        Singleton<InGameProc>.Instance.LineBreaking();
    }

    public override void Execute(FishingState fishingState)
    {
		PopupPriorityManager.Update();
    }

    public override void Exit(FishingState fishingState)
    {
    }
}
