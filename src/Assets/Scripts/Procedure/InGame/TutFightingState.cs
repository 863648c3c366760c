using UnityEngine;

/// <summary>
/// 튜토리얼 파이팅: 파이팅과 같은 규칙, 단 줄이 끊어지거나 빠져나가지 않는다 (처음 과장력은 안내 LineBreakingNoti).
/// </summary>
public sealed class TutFightingState : FSMState<FishingState>
{
	public static TutFightingState Instance { get { return Singleton<TutFightingState>.Instance; } }

	public TutFightingState()
	{
		if (D.L) Debug.Log("TutFightingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutFightingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.TutFighting;

		FightingState.EnterFighting(Singleton<InGameProc>.Instance);
	}

	public override void Execute(FishingState fishingState)
	{
		FightingState.UpdateFighting(Singleton<InGameProc>.Instance, true);
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutFightingState Exit"); }

		FightingState.ExitFighting(Singleton<InGameProc>.Instance);
	}
}
