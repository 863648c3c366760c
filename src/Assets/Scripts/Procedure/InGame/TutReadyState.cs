using UnityEngine;

/// <summary>
/// 튜토리얼 캐스팅 준비: Ready 와 같고, 현재 튜토리얼 단계의 NPC 대화를 띄운다.
/// </summary>
public sealed class TutReadyState : FSMState<FishingState>
{
	public static TutReadyState Instance { get { return Singleton<TutReadyState>.Instance; } }

	public TutReadyState()
	{
		if (D.L) Debug.Log("TutReadyState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutReadyState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.TutReady;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		ReadyState.ReadyScene(inGameProc, fishingState);

		inGameProc.SetEquipUIState(EQUIP_UI_STATE.BringIn);
		inGameProc.m_InGameCastingUI.Ready();
		inGameProc.InitNpcDialog();
		inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
	}

	public override void Execute(FishingState fishingState)
	{
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutReadyState Exit"); }

		Singleton<InGameProc>.Instance.SetEquipUIState(EQUIP_UI_STATE.Hide);
	}
}
