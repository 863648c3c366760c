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
		// 탭으로 넘기는 대화(캐스팅 요약, 완료)가 끝나면 다음 단계
		inGameProc.m_npcDialog.m_delHide = () => { inGameProc.m_npcDialog.m_delHide = null; NextTutStep(); };
	}

	public override void Execute(FishingState fishingState)
	{
		// 게이지 안내 중 릴 버튼을 누르면: 지금 던지세요 (캐스팅 게이지)
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameCasting && UserInfo.eCurrInGameCastingTut == UserInfo.InGameCastingTutorial.HitGage
			&& Singleton<InGameProc>.Instance.m_uiInGamePanel.m_bReelBtnDn)
			NextTutStep();
	}

	/// <summary>
	/// 현재 튜토리얼의 다음 단계와 그 대화 (장의 마지막 단계 다음은 다음 장: NPC_Dialog.NextState).
	/// </summary>
	public static void NextTutStep()
	{
		NPC_Dialog npcDialog = Singleton<InGameProc>.Instance.m_npcDialog;
		npcDialog.NextState();
		npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutReadyState Exit"); }

		Singleton<InGameProc>.Instance.SetEquipUIState(EQUIP_UI_STATE.Hide);
	}
}
