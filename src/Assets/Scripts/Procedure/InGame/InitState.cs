/*
 * Entry state of the fishing state machine. Enter only records FISHING_STATE.Init in
 * FishingManager.eFishingState, Execute does nothing, and Exit only logs when D.L is set.
 */
using UnityEngine;


public sealed class InitState : FSMState<FishingState>
{
	public static InitState Instance { get { return Singleton<InitState>.Instance; } }
	public InitState()
	{
		if (D.L) Debug.Log("InitState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("InitState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Init;
	}

	public override void Execute(FishingState fishingState)
	{
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("InitState Exit"); }
	}
}
