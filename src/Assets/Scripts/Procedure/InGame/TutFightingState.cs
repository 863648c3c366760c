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

		// 줄 끊어짐 안내에서 돌아왔다: 멈춘 파이팅을 이어서
		bool bFromNoti = (FishingManager.eFishingState == FISHING_STATE.LineBreakingNoti);
		FishingManager.eFishingState = FISHING_STATE.TutFighting;

		if (bFromNoti)
		{
			EquipInfo.m_fOverTensionTime = 0f;
			ResumeFight(Singleton<InGameProc>.Instance);
			return;
		}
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
						bWait = true;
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
		// 장의 마지막 파이팅 단계 전에는 끌어올리지 않는다 (가르칠 것이 남았다)
		if (IsLandingStep() == false)
		{
			TargetFishInfo.m_fVirtualDist = Mathf.Max(TargetFishInfo.m_fVirtualDist, MapEnvData.fLandingDist * 2f);
		}
		FightingState.UpdateFighting(inGameProc, true);
	}

	static bool IsLandingStep()
	{
		switch (UserInfo.eCurrInGameTutorial)
		{
			case UserInfo.InGameTutorialV2.InGameJerking: return UserInfo.eCurrInGameJerkingTut >= UserInfo.InGameJerkingTutorial.Reeling;
			case UserInfo.InGameTutorialV2.InGamePowerZone: return false;
			case UserInfo.InGameTutorialV2.InGameStun: return UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.RealFighting;
		}
		return true;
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
				return true;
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

	// 이 단계로 넘기고 그 대화
	static void SetStep(UserInfo.InGamePowerZoneTutorial eStep)
	{
		UserInfo.eCurrInGamePowerZoneTut = eStep;
		Singleton<InGameProc>.Instance.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
	}

	static void SetStep(UserInfo.InGameStunTutorial eStep)
	{
		UserInfo.eCurrInGameStunTut = eStep;
		Singleton<InGameProc>.Instance.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
	}

	// 물고기 정보가 깜빡이는 중 (TutorialObject.PlayFishInfoAnimation)
	static bool IsFishInfoAnimation(InGameProc inGameProc)
	{
		return inGameProc.m_InGameFishingInfo.m_delChangeTutFishStateUI != null;
	}

	// 파워존 연습 단계의 물고기 정보 깜빡임이 끝나고 대화를 띄웠는가, 스턴 게이지가 찼는가
	private static bool s_bPowerZoneLine = false;
	private static bool s_bPowerGageFull = false;

	// 물고기 정보를 깜빡이고 (그동안 대화는 닫힌다) 끝나면 그 단계의 대화
	static void PlayFishInfo(InGameProc inGameProc, UserInfo.InGamePowerZoneTutorial eStep)
	{
		UserInfo.eCurrInGamePowerZoneTut = eStep;
		inGameProc.m_TutorialObject.PlayFishInfoAnimation();
		s_bPowerZoneLine = false;
	}

	/// <summary>
	/// 파워존 장: 등장 (탭) -> 물고기 정보 -> 소개 (탭) -> 설명 (탭) -> 물고기 정보 -> 파워존까지 감기 -> 첫 성공 (탭)
	/// -> 한 번 더 (센 물고기) -> 성공 (탭) -> 파워존에서 감아 스턴 게이지를 채운다 -> 게이지 연출, 손을 떼면 스턴 장.
	/// </summary>
	static bool UpdatePowerZoneTutorial(InGameProc inGameProc, bool bReeling)
	{
		UserInfo.InGamePowerZoneTutorial eStep = UserInfo.eCurrInGamePowerZoneTut;
		bool bHidden = IsDialogHidden(inGameProc);
		switch (eStep)
		{
			case UserInfo.InGamePowerZoneTutorial.Appear:
			case UserInfo.InGamePowerZoneTutorial.Introduce:
			case UserInfo.InGamePowerZoneTutorial.Summary:
			case UserInfo.InGamePowerZoneTutorial.FirstSuccess:
			case UserInfo.InGamePowerZoneTutorial.Success:
				return true;
			// 물고기 정보를 봤다 (TutorialObject 가 PreIntroduce 로): 소개, 설명
			case UserInfo.InGamePowerZoneTutorial.PreIntroduce:
				if (!bHidden) break;
				SetStep(UserInfo.InGamePowerZoneTutorial.Introduce);
				OnTapHide(() =>
				{
					SetStep(UserInfo.InGamePowerZoneTutorial.Summary);
					OnTapHide(() =>
					{
						SetStep(UserInfo.InGamePowerZoneTutorial.PostSummary);
						inGameProc.m_TutorialObject.PlayFishInfoAnimation();
					});
				});
				return true;
			case UserInfo.InGamePowerZoneTutorial.PostSummary:
				if (IsFishInfoAnimation(inGameProc) || !bHidden) break;
				PlayFishInfo(inGameProc, UserInfo.InGamePowerZoneTutorial.PreExPowerZone1);
				break;
			// 파워존까지 감아 보세요: 들어가면 (첫) 성공
			case UserInfo.InGamePowerZoneTutorial.PreExPowerZone1:
			case UserInfo.InGamePowerZoneTutorial.PreExPowerZone2:
				if (!s_bPowerZoneLine)
				{
					if (IsFishInfoAnimation(inGameProc) || !bHidden) break;
					SetStep(eStep);
					s_bPowerZoneLine = true;
				}
				else if (EquipInfo.m_fCurrTensionRatio >= InGameData.fPowerZoneRatio && EquipInfo.m_fCurrTensionRatio < 1f)
				{
					bool bFirst = (eStep == UserInfo.InGamePowerZoneTutorial.PreExPowerZone1);
					SetStep(bFirst ? UserInfo.InGamePowerZoneTutorial.FirstSuccess : UserInfo.InGamePowerZoneTutorial.Success);
					OnTapHide(() => PlayFishInfo(inGameProc, bFirst ? UserInfo.InGamePowerZoneTutorial.PreExPowerZone2 : UserInfo.InGamePowerZoneTutorial.ExPowerZone));
					s_bPowerGageFull = false;
					return true;
				}
				break;
			// 파워존에서 감아 스턴 게이지를 채웠다: 게이지 연출 뒤 손을 떼라는 대화, 떼면 스턴 장 (TutorialObject.PlayTutPowerGageEffect)
			case UserInfo.InGamePowerZoneTutorial.ExPowerZone:
				if (s_bPowerGageFull == false)
				{
					if (IsFishInfoAnimation(inGameProc)) break;
					if (!s_bPowerZoneLine)
					{
						// 깜빡임이 감춘 릴 버튼을 다시
						inGameProc.m_TutorialObject.SetTutorialUIState(TUTORIAL_UI_STATE.ShowReelButton);
						s_bPowerZoneLine = true;
					}
					STUN_DAMAGE_STATE eStun = inGameProc.m_InGameTension.GetStunDamageState();
					if (eStun != STUN_DAMAGE_STATE.Full && eStun != STUN_DAMAGE_STATE.WaitForUnlock) break;
					// 게이지가 찼다 (스턴은 스턴 장에서)
					inGameProc.m_InGameTension.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
					inGameProc.ShowUI(MAIN_PANEL_CTRL.StunDir, false);
					s_bPowerGageFull = true;
					inGameProc.m_TutorialObject.PlayTutPowerGageEffect();
				}
				else if (!bReeling && inGameProc.m_npcDialog.m_delHide != null && inGameProc.m_npcDialog.m_bShowDialog)
				{
					inGameProc.m_npcDialog.Hide();
				}
				break;
		}
		return false;
	}

	// 실제 상황 전 대화 시간, 기본 상황과 콤보 유도의 시간 (초): InGameStunTutorial 주석
	public const float fPreRealFightingTime = 0.5f;
	const float fRelaxTime = 5f;
	const float fPostRelaxTime = 0.7f;
	const float fPreExConsecutiveSpinsTime = 0.82f;
	const float fInduceConsecutiveSpinsTime = 0.62f;
	const float fFirstExConsecutiveSpinsTime = 3f;

	// 스턴 게이지를 비운다: 콤보로 다시 채운다
	static void EmptyStunGauge(InGameProc inGameProc)
	{
		FightingInfo.m_fCurrStunDamage = 0f;
		inGameProc.m_InGameTension.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
	}

	/// <summary>
	/// 스턴 장 (파워존 장의 파이팅에 이어서): 소개, 콤보 설명 (탭) -> 약식설명 (탭) -> 기본 상황 (5 초, 스스로 닫힌다) -> 0.7 초 -> 0.82 초
	/// -> 콤보 유도 0.62 초 -> 첫 콤보 3 초 -> 감아서 콤보 스턴 (게이지가 차면 InGameTension 이 성공, 설명, 사용으로)
	/// -> 밀어 올려 스턴 -> 스턴 동안 감기 -> 스턴이 끝나면 실제 상황 -> 랜딩.
	/// </summary>
	static bool UpdateStunTutorial(InGameProc inGameProc, bool bReeling)
	{
		UserInfo.InGameStunTutorial eStep = UserInfo.eCurrInGameStunTut;
		float fStepTime = StepTime(500 + (int)eStep);
		switch (eStep)
		{
			case UserInfo.InGameStunTutorial.Introduce:
			case UserInfo.InGameStunTutorial.ComboSummary:
			case UserInfo.InGameStunTutorial.PreSummary:
			case UserInfo.InGameStunTutorial.PostExConsecutiveSpins:
			case UserInfo.InGameStunTutorial.Summary:
				return true;
			// 콤보 안내는 한 번 (물고기 정보의 대리자가 이 단계로 넘겼다): 약식설명, 기본 상황 (입력 잠김, 자동으로 닫힌다)
			case UserInfo.InGameStunTutorial.ExConsecutiveSpins:
				if (IsFishInfoAnimation(inGameProc))
				{
					inGameProc.m_InGameFishingInfo.m_delChangeTutFishStateUI = null;
					EmptyStunGauge(inGameProc);
					SetStep(UserInfo.InGameStunTutorial.PreSummary);
					OnTapHide(() =>
					{
						SetStep(UserInfo.InGameStunTutorial.Relax);
						inGameProc.m_npcDialog.AutoHide(fRelaxTime);
						OnTapHide(() => UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.PostRelax);
					});
					return true;
				}
				break;
			case UserInfo.InGameStunTutorial.PostRelax:
				if (fStepTime >= fPostRelaxTime) UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.PreExConsecutiveSpins;
				break;
			case UserInfo.InGameStunTutorial.PreExConsecutiveSpins:
				if (fStepTime >= fPreExConsecutiveSpinsTime) SetStep(UserInfo.InGameStunTutorial.InduceConsecutiveSpins);
				break;
			case UserInfo.InGameStunTutorial.InduceConsecutiveSpins:
				if (fStepTime >= fInduceConsecutiveSpinsTime) SetStep(UserInfo.InGameStunTutorial.FirstExConsecutiveSpins);
				break;
			// 첫 콤보 뒤: 빈 게이지를 콤보로 채운다
			case UserInfo.InGameStunTutorial.FirstExConsecutiveSpins:
				if (fStepTime < fFirstExConsecutiveSpinsTime) break;
				EmptyStunGauge(inGameProc);
				SetStep(UserInfo.InGameStunTutorial.ExConsecutiveSpins);
				break;
			// 스턴 중에 감았다: 스턴이 풀리면 InGameTension 이 실제 상황 전으로
			case UserInfo.InGameStunTutorial.Reeling:
				if (bReeling) SetStep(UserInfo.InGameStunTutorial.ReelingOK);
				break;
			case UserInfo.InGameStunTutorial.PreRealFighting:
				if (fStepTime >= fPreRealFightingTime) UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.RealFighting;
				break;
		}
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
		// 파워존: 등장을 넘기면 물고기 정보 (깜빡임이 끝나면 PreIntroduce)
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGamePowerZone)
		{
			OnTapHide(() =>
			{
				SetStep(UserInfo.InGamePowerZoneTutorial.PostAppear);
				inGameProc.m_TutorialObject.PlayFishInfoAnimation();
			});
		}
	}

	/// <summary>
	/// 챔질 성공: 캐스팅 장을 끝내고 (다음 장: 릴링) 릴링 요약. 요약을 넘기면 릴 누르기 안내와 함께 파이팅.
	/// </summary>
	public static void StartReelingTutorial()
	{
		TutReadyState.NextTutStep();
		OnTapHide(() =>
		{
			TutReadyState.NextTutStep();
			Singleton<InGameProc>.Instance.ChangeFishingState(FISHING_STATE.TutFighting);
		});
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutFightingState Exit"); }

		FightingState.ExitFighting(Singleton<InGameProc>.Instance);
	}
}
