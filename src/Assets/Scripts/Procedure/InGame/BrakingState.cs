using UnityEngine;

/// <summary>
/// 챔질 직후 물고기의 첫 질주: 물고기가 줄을 끌고 나가며 장력이 걸린다 (드랙 브레이크). 끝나면 Fighting.
/// </summary>
public sealed class BrakingState : FSMState<FishingState>
{
	public static BrakingState Instance { get { return Singleton<BrakingState>.Instance; } }

	public const float fBrakingTime = 1.5f;
	public const float fBrakingTension = 0.5f;

	private InGameProc m_InGameProc = null;

	public BrakingState()
	{
		if (D.L) Debug.Log("BrakingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("BrakingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Braking;

		m_InGameProc = Singleton<InGameProc>.Instance;

		TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.RunAwayCycle;
		m_InGameProc.m_FishObject.SetFishState(FISH_STATE.RunAway);

		m_InGameProc.SetTensionPanelState(TENSION_PANEL_STATE.BringIn);
		m_InGameProc.m_InGameFishingInfo.SetFishingInfoState(FISHING_INFO_STATE.BringIn);
		m_InGameProc.SetTensionWarnState(TENSION_WARNING_STATE.Safe);
		m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.ReelReleasing);
	}

	public override void Execute(FishingState fishingState)
	{
		float fDelta = Time.deltaTime;
		int iCycle = (int)FIGHTING_CYCLE_STATE.RunAwayCycle;

		// 물고기가 줄을 끌고 나간다
		TargetFishInfo.m_fVirtualDist += fDelta * FishDefData.fReleasingDistConst[iCycle] * TargetFishInfo.m_fToEquipPower * 2f;
		if (TargetFishInfo.m_fVirtualDist > TargetFishInfo.m_fMaxVirtualDist)
		{
			TargetFishInfo.m_fMaxVirtualDist = TargetFishInfo.m_fVirtualDist;
		}

		EquipInfo.m_fCurrTensionRatio = fBrakingTension;
		EquipInfo.m_fCurrTensionGage = fBrakingTension;
		m_InGameProc.m_InGameTension.SetTension(fBrakingTension);

		if (fishingState.m_fStateTime > fBrakingTime)
		{
			m_InGameProc.StopEffectSound(INGAME_EFFECT_SOUND.ReelReleasing);
			m_InGameProc.ChangeFishingState(FISHING_STATE.Fighting);
		}
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("BrakingState Exit"); }
	}
}
