using UnityEngine;

/// <summary>
/// 캐스팅: 캐스팅 게이지로 정해진 거리(EquipInfo.m_fCurrDrivingDist)로 루어가 날아간다.
/// 이때 서버에 물고기를 요청한다 (FishingReqFish). 루어가 물에 닿고 카메라가 내려오면 Waiting.
/// </summary>
public sealed class CastingState : FSMState<FishingState>
{
	public static CastingState Instance { get { return Singleton<CastingState>.Instance; } }

	// 루어가 물에 닿은 뒤 카메라가 Waiting 으로 넘기지 못했을 때의 대기 한계
	public const float fLandedWaitMax = 3f;

	private float m_fLandedTime = -1f;

	public CastingState()
	{
		if (D.L) Debug.Log("CastingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("CastingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Casting;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		m_fLandedTime = -1f;
		fishingState.ResetCast();

		GameMissionData.fCastingDist = EquipInfo.m_fCurrDrivingDist;
		TargetFishInfo.m_fVirtualDist = EquipInfo.m_fCurrDrivingDist;
		TargetFishInfo.m_fMaxVirtualDist = EquipInfo.m_fCurrDrivingDist;

		inGameProc.ShowUI(MAIN_PANEL_CTRL.StunDir, false);
		inGameProc.m_MainCamObject.SetCamState(MAIN_CAM_STATE.CastLookUp);
		inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.LureCasting);

		fishingState.RequestFish();
	}

	public override void Execute(FishingState fishingState)
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		if (inGameProc.m_LureObject.IsLanded() == false)
		{
			return;
		}

		if (m_fLandedTime < 0f)
		{
			m_fLandedTime = fishingState.m_fStateTime;

			inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.LureFallInto);
			inGameProc.m_MainCamObject.SetCamState(CastingGageData.bPerfect ? MAIN_CAM_STATE.PerfectCasting : MAIN_CAM_STATE.Waiting);
			return;
		}

		// 카메라(MainCamObject)가 제자리로 돌아오면 Waiting 으로 넘긴다. 넘기지 못하면 여기서.
		if (fishingState.m_fStateTime - m_fLandedTime > fLandedWaitMax)
		{
			inGameProc.ChangeFishingState(FISHING_STATE.Waiting);
		}
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("CastingState Exit"); }
	}
}
