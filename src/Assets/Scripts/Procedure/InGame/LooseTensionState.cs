using UnityEngine;

/// <summary>
/// 장력이 풀려 물고기가 빠져나감. 물고기가 도망가는 연출이 끝나면 (FishObject) 실패 팝업.
/// </summary>
public sealed class LooseTensionState : FSMState<FishingState>
{
	public static LooseTensionState Instance { get { return Singleton<LooseTensionState>.Instance; } }

	public LooseTensionState()
	{
		if (D.L) Debug.Log("LooseTensionState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("LooseTensionState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.LooseTension;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		inGameProc.StopFightingSound();
		inGameProc.PlayAmbientSound();

		inGameProc.LooseTension();
	}

	public override void Execute(FishingState fishingState)
	{
		PopupPriorityManager.Update();
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("LooseTensionState Exit"); }
	}
}
