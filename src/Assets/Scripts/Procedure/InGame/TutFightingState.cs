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
		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		bool bReeling = inGameProc.m_uiInGamePanel.m_bReelBtnDn;
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameReeling)
		{
			switch (UserInfo.eCurrInGameReelingTut)
			{
				// 장력이 높을 때 손을 뗐다: 경고를 다시 본다 (0.3 이하가 되면 InGameTensionWarning 이 Start 로)
				case UserInfo.InGameReelingTutorial.ReelRelease:
					if (!bReeling) inGameProc.SetTensionWarnState(TENSION_WARNING_STATE.Safe);
					break;
				// 릴을 눌렀다: 파이팅
				case UserInfo.InGameReelingTutorial.Start:
					if (bReeling) TutReadyState.NextTutStep();
					break;
				// 경고대로 했다 (높으면 떼고, 낮으면 감고): 다시 파이팅
				case UserInfo.InGameReelingTutorial.HighTension:
				case UserInfo.InGameReelingTutorial.LowTension:
					if (bReeling == (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.LowTension))
					{
						inGameProc.m_FishObject.Resume();
						inGameProc.m_RodObject.Resume();
						UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Fighting;
						inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
					}
					break;
			}
		}

		FightingState.UpdateFighting(inGameProc, true);
	}

	/// <summary>
	/// 챔질 성공: 캐스팅 장을 끝내고 (다음 장: 릴링) 릴링 요약. 요약을 넘기면 릴 누르기 안내와 함께 파이팅.
	/// </summary>
	public static void StartReelingTutorial()
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		TutReadyState.NextTutStep();
		inGameProc.m_npcDialog.m_delHide = () =>
		{
			inGameProc.m_npcDialog.m_delHide = null;
			TutReadyState.NextTutStep();
			inGameProc.ChangeFishingState(FISHING_STATE.TutFighting);
		};
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutFightingState Exit"); }

		FightingState.ExitFighting(Singleton<InGameProc>.Instance);
	}
}
