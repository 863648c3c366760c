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
		bool bWait = false;
		switch (UserInfo.eCurrInGameTutorial)
		{
			case UserInfo.InGameTutorialV2.InGameReeling:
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
							ResumeFight(inGameProc);
							UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Fighting;
							inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
						}
						break;
				}
				break;
			case UserInfo.InGameTutorialV2.InGameJerking:
				bWait = UpdateJerkingTutorial(inGameProc, bReeling);
				break;
			case UserInfo.InGameTutorialV2.InGamePowerZone:
				bWait = UpdatePowerZoneTutorial(inGameProc, bReeling);
				break;
			case UserInfo.InGameTutorialV2.InGameStun:
				bWait = UpdateStunTutorial(inGameProc, bReeling);
				break;
		}

		// 단계의 대화가 다른 행동을 기다리는 동안 파이팅도 기다린다
		if (bWait || inGameProc.m_FishObject.IsPauseForBeginner)
		{
			return;
		}
		FightingState.UpdateFighting(inGameProc, true);
	}

	// 자유 파이팅 시간 (초): 그 뒤 브레이크와 4 초 약식설명, 2 초 약식설명 (InGameJerkingTutorial 주석)
	public const float fFreeFightingTime = 4f;
	public const float fPostSummaryTime = 2f;

	private static int s_iStep = -1;
	private static float s_fStepTime = 0f;

	// 지금 단계에 머문 시간
	static float StepTime(int iStep)
	{
		if (iStep != s_iStep)
		{
			s_iStep = iStep;
			s_fStepTime = 0f;
		}
		else
		{
			s_fStepTime += Time.deltaTime;
		}
		return s_fStepTime;
	}

	static void ResumeFight(InGameProc inGameProc)
	{
		inGameProc.m_FishObject.Resume();
		inGameProc.m_RodObject.Resume();
	}

	static void PauseFight(InGameProc inGameProc)
	{
		inGameProc.m_FishObject.Pause();
		inGameProc.m_RodObject.Pause();
	}

	// 대화가 없는 단계가 대화창을 다 닫았다 (닫히는 중에 다음 대화를 띄우지 않는다)
	static bool IsDialogHidden(InGameProc inGameProc)
	{
		return inGameProc.m_npcDialog.gameObject.activeSelf == false;
	}

	// 대화를 탭으로 넘기면 이 일
	static void OnTapHide(NPC_Dialog.DelegateHide delNext)
	{
		NPC_Dialog npcDialog = Singleton<InGameProc>.Instance.m_npcDialog;
		npcDialog.m_delHide = () =>
		{
			npcDialog.m_delHide = null;
			delNext();
		};
	}

	// 이 단계로 넘기고 그 대화 (대화가 없는 단계는 대화창을 닫는다)
	static void SetStep(UserInfo.InGameJerkingTutorial eStep)
	{
		UserInfo.eCurrInGameJerkingTut = eStep;
		Singleton<InGameProc>.Instance.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
	}

	/// <summary>
	/// 저킹 장: 자유 파이팅 (장력 경고) -> 브레이크 -> 약식설명 (탭) -> 2 초 -> 설명 (탭) -> 파이팅, 물고기가 점프 -> 저킹 -> 릴링 -> 랜딩.
	/// 파이팅을 멈추면 true.
	/// </summary>
	static bool UpdateJerkingTutorial(InGameProc inGameProc, bool bReeling)
	{
		UserInfo.InGameJerkingTutorial eStep = UserInfo.eCurrInGameJerkingTut;
		float fStepTime = StepTime(300 + (int)eStep);
		bool bHidden = IsDialogHidden(inGameProc);
		switch (eStep)
		{
			case UserInfo.InGameJerkingTutorial.FreeFighting:
				if (fStepTime >= fFreeFightingTime)
				{
					PauseFight(inGameProc);
					SetStep(UserInfo.InGameJerkingTutorial.PauseFighting);
				}
				break;
			case UserInfo.InGameJerkingTutorial.PauseFighting:
				if (!bHidden) return true;
				SetStep(UserInfo.InGameJerkingTutorial.PreSummary);
				OnTapHide(() => SetStep(UserInfo.InGameJerkingTutorial.PostSummary));
				return true;
			case UserInfo.InGameJerkingTutorial.PreSummary:
				return true;
			case UserInfo.InGameJerkingTutorial.PostSummary:
				if (fStepTime >= fPostSummaryTime)
				{
					SetStep(UserInfo.InGameJerkingTutorial.Summary);
					OnTapHide(() =>
					{
						ResumeFight(inGameProc);
						SetStep(UserInfo.InGameJerkingTutorial.Fighting);
					});
				}
				return true;
			case UserInfo.InGameJerkingTutorial.Summary:
				return true;
			// 경고대로 했다: 다시 자유 파이팅
			case UserInfo.InGameJerkingTutorial.HighTension:
			case UserInfo.InGameJerkingTutorial.LowTension:
				if (bReeling == (eStep == UserInfo.InGameJerkingTutorial.LowTension))
				{
					ResumeFight(inGameProc);
					SetStep(UserInfo.InGameJerkingTutorial.FreeFighting);
				}
				break;
			// 물고기가 점프한다: 저킹하세요
			case UserInfo.InGameJerkingTutorial.Fighting:
				if (!bHidden) break;
				inGameProc.m_FishObject.SetFightingCycleState(FIGHTING_CYCLE_STATE.DirectionalJumpCycle);
				SetStep(UserInfo.InGameJerkingTutorial.Jerking);
				break;
			case UserInfo.InGameJerkingTutorial.Jerking:
				if (InGameInfo.m_bRodJerkSuccess)
				{
					SetStep(UserInfo.InGameJerkingTutorial.JerkingOK);
				}
				else if (TargetFishInfo.m_eCycleState != FIGHTING_CYCLE_STATE.DirectionalJumpCycle)
				{
					// 놓쳤다: 다시 점프
					inGameProc.m_FishObject.SetFightingCycleState(FIGHTING_CYCLE_STATE.DirectionalJumpCycle);
				}
				break;
			case UserInfo.InGameJerkingTutorial.JerkingOK:
				if (!bHidden) break;
				SetStep(UserInfo.InGameJerkingTutorial.Reeling);
				break;
			case UserInfo.InGameJerkingTutorial.Reeling:
				if (bReeling) SetStep(UserInfo.InGameJerkingTutorial.ReelingOK);
				break;
		}
		return false;
	}

	static bool UpdatePowerZoneTutorial(InGameProc inGameProc, bool bReeling)
	{
		return false;
	}

	static bool UpdateStunTutorial(InGameProc inGameProc, bool bReeling)
	{
		return false;
	}

	/// <summary>
	/// 챔질 성공 (저킹, 파워존 장): 그 장의 첫 파이팅 단계 (자유 파이팅, 등장)와 파이팅.
	/// </summary>
	public static void StartFightingTutorial()
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		TutReadyState.NextTutStep();
		inGameProc.ChangeFishingState(FISHING_STATE.TutFighting);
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
