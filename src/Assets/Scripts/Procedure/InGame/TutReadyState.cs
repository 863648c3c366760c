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
		ArmTapStep();
	}

	/// <summary>
	/// 탭으로 넘기는 대화(캐스팅 요약, 각 장의 완료, 보상, 끝)가 끝나면 다음 단계. 다른 것이 넘기는 단계(상점 입장 등)는 두지 않는다.
	/// 튜토리얼 끝 대화 다음은 보통 낚시: 시작 가이드(인앱 유도)와 메인 타이틀.
	/// </summary>
	static void ArmTapStep()
	{
		NPC_Dialog npcDialog = Singleton<InGameProc>.Instance.m_npcDialog;
		if (IsTapStep() == false)
		{
			return;
		}
		npcDialog.m_delHide = () =>
		{
			npcDialog.m_delHide = null;
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
			{
				UserInfo.eBeginnerGuide = UserInfo.BeginnerGuide.InAppAndHUB;
				UserInfo.SaveNow();
				UnityScene.GoMain();
				return;
			}
			NextTutStep();
			ArmTapStep();
		};
	}

	static bool IsTapStep()
	{
		switch (UserInfo.eCurrInGameTutorial)
		{
			case UserInfo.InGameTutorialV2.InGameCasting: return UserInfo.eCurrInGameCastingTut == UserInfo.InGameCastingTutorial.Summary;
			case UserInfo.InGameTutorialV2.InGameReeling: return UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.Complete;
			case UserInfo.InGameTutorialV2.InGameJerking: return UserInfo.eCurrInGameJerkingTut == UserInfo.InGameJerkingTutorial.Complete;
			case UserInfo.InGameTutorialV2.InGameStun: return UserInfo.eCurrInGameStunTut >= UserInfo.InGameStunTutorial.Complete;
			case UserInfo.InGameTutorialV2.InGameTutorialEnd: return true;
		}
		return false;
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
