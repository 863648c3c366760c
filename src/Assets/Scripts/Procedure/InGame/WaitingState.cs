using UnityEngine;

/// <summary>
/// 입질 기다리기: WaitingProcData 의 시간표와 누적 확률로 입질 시각을 정하고,
/// 서버가 물고기를 정해 주면(또는 맵 어종에서 직접 고르면) 그 시각에 입질 → Loading.
/// </summary>
public sealed class WaitingState : FSMState<FishingState>
{
	public static WaitingState Instance { get { return Singleton<WaitingState>.Instance; } }

	public WaitingState()
	{
		if (D.L) Debug.Log("WaitingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("WaitingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Waiting;

		EnterWaiting(Singleton<InGameProc>.Instance, fishingState);
	}

	public override void Execute(FishingState fishingState)
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		// 튜토리얼 중에는 튜토리얼 대기로
		if (InGameInfo.IsTutorialMode)
		{
			inGameProc.ChangeFishingState(FISHING_STATE.TutWaiting);
			return;
		}

		UpdateWaiting(inGameProc, fishingState);
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("WaitingState Exit"); }
	}

	public static void EnterWaiting(InGameProc inGameProc, FishingState fishingState)
	{
		inGameProc.m_RodObject.SetRodState(ROD_STATE.Waiting);
		inGameProc.m_FishLineObject.SetLineState(LINE_STATE.Curve);
		inGameProc.m_FishObject.SetFishState(FISH_STATE.Idle);

		TargetFishInfo.m_fVirtualDist = inGameProc.m_LureObject.GetVirtualDist();
		TargetFishInfo.m_fMaxVirtualDist = TargetFishInfo.m_fVirtualDist;

		fishingState.m_bBite = false;
		fishingState.m_fBiteTime = PickBiteTime(Random.Range(0, 100));
	}

	/// <summary>
	/// 입질 시각: 0~99 의 주사위가 WaitingProcData.nBiteChance[i] 보다 작은 첫 구간의 fWaitingTime[i].
	/// </summary>
	private static float PickBiteTime(int iDice)
	{
		float[] times = WaitingProcData.fWaitingTime;
		int[] chances = WaitingProcData.nBiteChance;
		for (int i = 0; i < times.Length && i < chances.Length; i++)
		{
			if (iDice < chances[i])
			{
				return times[i];
			}
		}
		return times[times.Length - 1];
	}

	public static void UpdateWaiting(InGameProc inGameProc, FishingState fishingState)
	{
		if (fishingState.m_fStateTime < fishingState.m_fBiteTime)
		{
			return;
		}

		// 물고기가 아직 정해지지 않았으면 (서버 응답 대기) 기다린다.
		if (fishingState.IsFishDecided() == false)
		{
			return;
		}

		fishingState.m_bBite = true;
		inGameProc.ChangeFishingState(FISHING_STATE.Loading);
	}
}
