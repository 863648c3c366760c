using UnityEngine;

/// <summary>
/// 맵에 처음 들어왔을 때: 맵 소개 대화(NPC_Dialog.ShowFirstReady). 대화가 끝나면 NPC_Dialog 가 Ready 로 넘긴다.
/// </summary>
public sealed class FirstReadyState : FSMState<FishingState>
{
	public static FirstReadyState Instance { get { return Singleton<FirstReadyState>.Instance; } }

	public FirstReadyState()
	{
		if (D.L) Debug.Log("FirstReadyState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("FirstReadyState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.FirstReady;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		ReadyState.ReadyScene(inGameProc, fishingState);

		inGameProc.InitNpcDialog();
		inGameProc.m_npcDialog.ShowFirstReady();
	}

	public override void Execute(FishingState fishingState)
	{
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("FirstReadyState Exit"); }
	}
}
