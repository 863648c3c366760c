using UnityEngine;

/// <summary>
/// 튜토리얼 입질 기다리기: 반드시 첫 시간표 이후에 입질한다.
/// </summary>
public sealed class TutWaitingState : FSMState<FishingState>
{
	public static TutWaitingState Instance { get { return Singleton<TutWaitingState>.Instance; } }

	public TutWaitingState()
	{
		if (D.L) Debug.Log("TutWaitingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutWaitingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.TutWaiting;

		WaitingState.EnterWaiting(Singleton<InGameProc>.Instance, fishingState);
		fishingState.m_fBiteTime = WaitingProcData.fWaitingTime[0];
		// 던졌다: 캐스팅 완료 (입질을 기다려요)
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameCasting && UserInfo.eCurrInGameCastingTut == UserInfo.InGameCastingTutorial.Casting)
			TutReadyState.NextTutStep();
	}

	public override void Execute(FishingState fishingState)
	{
		WaitingState.UpdateWaiting(Singleton<InGameProc>.Instance, fishingState);
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutWaitingState Exit"); }
	}
}
