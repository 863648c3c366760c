using UnityEngine;

/// <summary>
/// 재도전: 같은 물고기를 다시 건 상태로 되돌린다 (줄, 낚싯대, 카메라 재준비). 물고기 체력은 재도전마다
/// FishDefData.fRetryDeduction 만큼 줄어든 채 다시 Hooking.
/// </summary>
public sealed class RetryState : FSMState<FishingState>
{
	public static RetryState Instance { get { return Singleton<RetryState>.Instance; } }

	public const float fRetryReadyTime = 1f;

	public RetryState()
	{
		if (D.L) Debug.Log("RetryState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("RetryState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Retry;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		TargetFishInfo.m_bRetry = true;
		InGameInfo.IncreaseRetryCnt();

		fishingState.m_bResultShown = false;
		fishingState.m_bRetrying = false;

		EquipInfo.m_fCurrTensionRatio = 0f;
		EquipInfo.m_fCurrTensionGage = 0f;
		EquipInfo.m_fOverTensionTime = 0f;
		EquipInfo.m_bLoseTension = false;
		EquipInfo.m_fLoseTensionVal = 0f;
		FightingInfo.Reset();
		TargetFishInfo.LastLineBreakReason = TargetFishInfo.LineBreakReason.None;

		// 끊어진 거리에서 다시 시작 (줄 길이 안으로)
		float fDist = TargetFishInfo.m_fVirtualDist;
		if (EquipInfo.currentLine != null && EquipInfo.currentLine.m_fLength > 0f)
		{
			fDist = Mathf.Min(fDist, EquipInfo.currentLine.m_fLength * 0.9f);
		}
		TargetFishInfo.m_fVirtualDist = Mathf.Max(fDist, MapEnvData.fLandingDist * 2f);

		inGameProc.m_RodObject.SetRodState(ROD_STATE.Ready);
		inGameProc.m_FishLineObject.SetLineState(LINE_STATE.RetryReady);
		inGameProc.m_FishObject.SetFishState(FISH_STATE.Retry);
		inGameProc.m_MainCamObject.SetCamState(MAIN_CAM_STATE.Retry);

		inGameProc.ActiveEquipment(true);
		inGameProc.ActiveInGamePanel(true);
		inGameProc.InitInGamePanelUI();
		inGameProc.m_uiInGamePanel.Reset();
		inGameProc.m_InGameTension.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
	}

	public override void Execute(FishingState fishingState)
	{
		if (fishingState.m_fStateTime < fRetryReadyTime)
		{
			return;
		}

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		inGameProc.ChangeFishingState(FISHING_STATE.Hooking);
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("RetryState Exit"); }
	}
}
