using UnityEngine;

/// <summary>
/// 캐스팅 준비: 장비와 카메라를 처음 위치로, 캐스팅 게이지를 띄우고 캐스팅 입력(InGamePanel.OnCasting)을 기다린다.
/// </summary>
public sealed class ReadyState : FSMState<FishingState>
{
	public static ReadyState Instance { get { return Singleton<ReadyState>.Instance; } }

	public ReadyState()
	{
		if (D.L) Debug.Log("ReadyState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("ReadyState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Ready;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		ReadyScene(inGameProc, fishingState);

		inGameProc.SetEquipUIState(EQUIP_UI_STATE.BringIn);
		inGameProc.m_InGameCastingUI.Ready();
	}

	public override void Execute(FishingState fishingState)
	{
		PopupPriorityManager.Update();	// the quests done in Ready (PopupQuestV2Camera.TryShow), the level-up of the last catch
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("ReadyState Exit"); }

		Singleton<InGameProc>.Instance.SetEquipUIState(EQUIP_UI_STATE.Hide);
	}

	/// <summary>
	/// 낚싯대, 루어, 줄, 물고기, 카메라를 준비 상태로 되돌리고 이번 캐스팅 값을 비운다.
	/// </summary>
	public static void ReadyScene(InGameProc inGameProc, FishingState fishingState)
	{
		fishingState.ResetCast();

		TargetFishInfo.m_fVirtualDist = 0f;
		TargetFishInfo.m_fMaxVirtualDist = 0f;
		TargetFishInfo.m_bJump = false;
		TargetFishInfo.m_bBossHit = false;
		TargetFishInfo.m_bBigHit = false;
		TargetFishInfo.m_bNewHit = false;
		TargetFishInfo.m_bSpecialHit = false;
		TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.Invalid;
		TargetFishInfo.LastLineBreakReason = TargetFishInfo.LineBreakReason.None;

		EquipInfo.m_fCurrTensionRatio = 0f;
		EquipInfo.m_fCurrTensionGage = 0f;
		EquipInfo.m_fOverTensionTime = 0f;
		EquipInfo.m_bLoseTension = false;
		EquipInfo.m_fLoseTensionVal = 0f;
		CastingGageData.bPerfect = false;

		FightingInfo.Reset();

		inGameProc.m_RodObject.SetRodState(ROD_STATE.Ready);
		inGameProc.m_LureObject.SetLureState(LURE_STATE.Ready);
		inGameProc.m_FishLineObject.SetLineState(LINE_STATE.Ready);
		inGameProc.m_FishLineObject.EmitParticle(false);
		inGameProc.m_FishObject.SetFishState(FISH_STATE.Ready);
		inGameProc.m_MainCamObject.SetCamState(MAIN_CAM_STATE.Ready);

		inGameProc.ActiveEquipment(true);
		inGameProc.ActiveInGamePanel(true);
		inGameProc.InitInGamePanelUI();
		inGameProc.m_uiInGamePanel.Ready();

		inGameProc.SetTensionWarnState(TENSION_WARNING_STATE.Dismiss);
		inGameProc.m_InGameFishingInfo.SetFishingInfoState(FISHING_INFO_STATE.Dismiss);
		inGameProc.m_InGameTension.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
	}
}
