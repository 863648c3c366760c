using UnityEngine;

/// <summary>
/// 파이팅: 릴을 감으면 줄이 줄고 장력이 오른다, 물고기는 상태(FIGHTING_CYCLE_STATE)에 따라 줄을 당긴다.
/// 장력이 1 을 넘은 채 InGameData.fLineBreakTime 이 지나거나 줄 길이를 넘으면 줄이 끊어지고 (LineBreaking),
/// 장력이 FightingUtil.fLooseTensionTime 동안 0 이면 물고기가 빠져나간다 (LooseTension).
/// 거리가 MapEnvData.fLandingDist 이하가 되면 Landing.
/// </summary>
public sealed class FightingState : FSMState<FishingState>
{
	public static FightingState Instance { get { return Singleton<FightingState>.Instance; } }

	// 연속 릴링 콤보 시간 (초): ReelingCombo01 ~ 05
	public static readonly float[] fReelingComboTime = { 2f, 4f, 6f, 8f, 10f };
	// 파워존에서 스턴 게이지가 오르는 간격 (초)
	public const float fPowerZoneStunInterval = 1f;

	private static float s_fReelingTime = 0f;
	private static int s_iReelingCombo = 0;
	private static float s_fPowerZoneTime = 0f;
	private static bool s_bGroggyMsg = false;

	public FightingState()
	{
		if (D.L) Debug.Log("FightingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("FightingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Fighting;

		EnterFighting(Singleton<InGameProc>.Instance);
	}

	public override void Execute(FishingState fishingState)
	{
		UpdateFighting(Singleton<InGameProc>.Instance, false);
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("FightingState Exit"); }

		ExitFighting(Singleton<InGameProc>.Instance);
	}

	public static void EnterFighting(InGameProc inGameProc)
	{
		s_fReelingTime = 0f;
		s_iReelingCombo = 0;
		s_fPowerZoneTime = 0f;
		s_bGroggyMsg = false;

		EquipInfo.m_fOverTensionTime = 0f;
		EquipInfo.m_bLoseTension = false;
		EquipInfo.m_fLoseTensionVal = 0f;

		inGameProc.m_FishObject.SetFishState(FISH_STATE.Fighting);
		inGameProc.m_FishObject.SetRandomFightingCycle();
		inGameProc.m_RodObject.SetRodState(ROD_STATE.Pulling);
		inGameProc.m_FishLineObject.SetLineState(LINE_STATE.Straight);

		inGameProc.SetTensionPanelState(TENSION_PANEL_STATE.BringIn);
		inGameProc.m_InGameFishingInfo.SetFishingInfoState(FISHING_INFO_STATE.BringIn);
		inGameProc.SetTensionWarnState(TENSION_WARNING_STATE.Safe);
		inGameProc.m_uiInGamePanel.SetReelUIAniState(REEL_UI_ANI_STATE.ReelUIActive);
	}

	public static void ExitFighting(InGameProc inGameProc)
	{
		inGameProc.StopEffectSound(INGAME_EFFECT_SOUND.Reeling);
		inGameProc.StopEffectSound(INGAME_EFFECT_SOUND.ReelReleasing);
		inGameProc.ShowMiscUI(MISC_PANEL_CTRL.OverTensionPanel, false);
	}

	/// <summary>
	/// 한 프레임의 파이팅. 상태를 바꿨으면 true.
	/// </summary>
	public static bool UpdateFighting(InGameProc inGameProc, bool bTutorial)
	{
		if (InGameInfo.m_bGamePause || InGameData.bInputLock)
		{
			return false;
		}

		float fDelta = Time.deltaTime;
		TargetFishInfo.m_fCurrFightingTime += fDelta;

		FIGHTING_CYCLE_STATE eCycle = TargetFishInfo.m_eCycleState;
		if (eCycle == FIGHTING_CYCLE_STATE.Invalid)
		{
			eCycle = FIGHTING_CYCLE_STATE.Fighting1StepCycle;
		}
		int iCycle = (int)eCycle;

		bool bReeling = inGameProc.m_uiInGamePanel.m_bReelBtnDn;
		float fPowerRatio = TargetFishInfo.m_fToEquipPower;
		float fTension = EquipInfo.m_fCurrTensionRatio;
		float fDist = TargetFishInfo.m_fVirtualDist;
		float fPull = FightingUtil.fFishPullTension[iCycle] * fPowerRatio;

		if (bReeling)
		{
			fTension += fDelta * (FightingUtil.fReelingTension * FishDefData.fReelingTensionConst[iCycle] * fPowerRatio + fPull);
			fDist -= fDelta * EquipInfo.m_fReelingDist * FishDefData.fReelingDistConst[iCycle];

			// 릴링 피해: 파워존에서는 두 배
			bool bPowerZone = fTension >= InGameData.fPowerZoneRatio;
			FightingUtil.DecreaseHealth(fDelta * EquipInfo.m_fPower * FightingUtil.fReelingDamage * (bPowerZone ? 2f : 1f));

			UpdateReelingCombo(inGameProc, fDelta, bPowerZone, bTutorial);
		}
		else
		{
			fTension += fDelta * (fPull - FightingUtil.fReleaseTension);
			fDist += fDelta * FightingUtil.fReleasingSpeed * FishDefData.fReleasingDistConst[iCycle] * fPowerRatio;

			s_fReelingTime = 0f;
			s_iReelingCombo = 0;
		}

		fTension = Mathf.Clamp(fTension, 0f, 1.2f);
		fDist = Mathf.Max(0f, fDist);

		EquipInfo.m_fCurrTensionRatio = fTension;
		EquipInfo.m_fCurrTensionGage = fTension;
		TargetFishInfo.m_fVirtualDist = fDist;
		if (fDist > TargetFishInfo.m_fMaxVirtualDist)
		{
			TargetFishInfo.m_fMaxVirtualDist = fDist;
		}

		inGameProc.m_InGameTension.SetTension(fTension);

		// 체력이 다 빠지면 그로기
		if (TargetFishInfo.m_fCurrHP <= 0f && TargetFishInfo.m_eCycleState != FIGHTING_CYCLE_STATE.GroggyCycle
			&& TargetFishInfo.m_eCycleState != FIGHTING_CYCLE_STATE.StunCycle)
		{
			inGameProc.m_FishObject.SetFightingCycleState(FIGHTING_CYCLE_STATE.GroggyCycle);
			if (s_bGroggyMsg == false)
			{
				s_bGroggyMsg = true;
				SendMessage(inGameProc, FIGHTING_MSG.Groggy, bTutorial);
			}
		}

		// 과장력: 줄이 끊어진다
		if (fTension >= 1f)
		{
			EquipInfo.m_fOverTensionTime += fDelta;
			inGameProc.ShowMiscUI(MISC_PANEL_CTRL.OverTensionPanel, true);

			if (EquipInfo.m_fOverTensionTime > InGameData.fLineBreakTime)
			{
				FightingInfo.m_iOverTensionCnt++;
				if (bTutorial || FightingInfo.m_bEscapeLineBreak)
				{
					if (bTutorial && FightingInfo.m_iOverTensionCnt == 1)
					{
						inGameProc.ChangeFishingState(FISHING_STATE.LineBreakingNoti);
						return true;
					}
					EquipInfo.m_fCurrTensionRatio = InGameData.fPowerZoneRatio - 0.1f;
					EquipInfo.m_fOverTensionTime = 0f;
				}
				else
				{
					inGameProc.ChangeFishingState(FISHING_STATE.LineBreaking);
					return true;
				}
			}
		}
		else
		{
			if (EquipInfo.m_fOverTensionTime > 0f)
			{
				inGameProc.ShowMiscUI(MISC_PANEL_CTRL.OverTensionPanel, false);
			}
			EquipInfo.m_fOverTensionTime = 0f;
		}

		// 줄 길이를 넘음: 줄이 끊어진다
		if (bTutorial == false && EquipInfo.currentLine != null && EquipInfo.currentLine.m_fLength > 0f
			&& fDist > EquipInfo.currentLine.m_fLength)
		{
			inGameProc.ChangeFishingState(FISHING_STATE.LineBreaking);
			return true;
		}

		// 장력이 풀림: 물고기가 빠져나간다
		if (fTension <= 0f)
		{
			EquipInfo.m_bLoseTension = true;
			EquipInfo.m_fLoseTensionVal += fDelta;
			if (bTutorial == false && EquipInfo.m_fLoseTensionVal > FightingUtil.fLooseTensionTime)
			{
				inGameProc.ChangeFishingState(FISHING_STATE.LooseTension);
				return true;
			}
		}
		else
		{
			EquipInfo.m_bLoseTension = false;
			EquipInfo.m_fLoseTensionVal = 0f;
		}

		// 끌어올렸다
		if (fDist <= MapEnvData.fLandingDist)
		{
			inGameProc.ChangeFishingState(bTutorial ? FISHING_STATE.TutLanding : FISHING_STATE.Landing);
			return true;
		}

		return false;
	}

	static void UpdateReelingCombo(InGameProc inGameProc, float fDelta, bool bPowerZone, bool bTutorial)
	{
		s_fReelingTime += fDelta;
		if (s_iReelingCombo < fReelingComboTime.Length && s_fReelingTime >= fReelingComboTime[s_iReelingCombo])
		{
			FIGHTING_MSG eMsg = (FIGHTING_MSG)((int)FIGHTING_MSG.ReelingCombo01 + s_iReelingCombo);
			switch (eMsg)
			{
				case FIGHTING_MSG.ReelingCombo01: FightingInfo.m_fReelingCombo01 += 1f; break;
				case FIGHTING_MSG.ReelingCombo02: FightingInfo.m_fReelingCombo02 += 1f; break;
				case FIGHTING_MSG.ReelingCombo03: FightingInfo.m_fReelingCombo03 += 1f; break;
				case FIGHTING_MSG.ReelingCombo04: FightingInfo.m_fReelingCombo04 += 1f; break;
				case FIGHTING_MSG.ReelingCombo05: FightingInfo.m_fReelingCombo05 += 1f; break;
			}
			s_iReelingCombo++;
			SendMessage(inGameProc, eMsg, bTutorial);
		}

		if (bPowerZone)
		{
			s_fPowerZoneTime += fDelta;
			if (s_fPowerZoneTime >= fPowerZoneStunInterval)
			{
				s_fPowerZoneTime = 0f;
				SendMessage(inGameProc, FIGHTING_MSG.OverTensionGage, bTutorial);
			}
		}
		else
		{
			s_fPowerZoneTime = 0f;
		}
	}

	static void SendMessage(InGameProc inGameProc, FIGHTING_MSG eMsg, bool bTutorial)
	{
		if (bTutorial)
		{
			inGameProc.SendTutFightingMessage(eMsg);
		}
		else
		{
			inGameProc.SendFightingMessage(eMsg);
		}
	}
}
