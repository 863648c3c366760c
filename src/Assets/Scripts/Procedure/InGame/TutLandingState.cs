using UnityEngine;

/// <summary>
/// 튜토리얼 랜딩: Landing 과 같은 연출, 퀘스트/도감 갱신은 하지 않는다. 물고기 연출이 끝나면 PostLanding.
/// </summary>
public sealed class TutLandingState : FSMState<FishingState>
{
	public static TutLandingState Instance { get { return Singleton<TutLandingState>.Instance; } }

	public TutLandingState()
	{
		if (D.L) Debug.Log("TutLandingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutLandingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.TutLanding;

		TargetFishInfo.m_fRunTime = Time.time - TargetFishInfo.m_fHookingTime;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		inGameProc.m_FishLineObject.EmitParticle(false);

		inGameProc.m_RodObject.SetRodState(ROD_STATE.Landing);
		inGameProc.m_FishObject.SetFishState(FISH_STATE.Landing);
		inGameProc.m_MainCamObject.SetCamState(MAIN_CAM_STATE.Landing);

		inGameProc.ActiveEquipment(false);
		inGameProc.ActiveInGamePanel(false);

		inGameProc.m_InGameTension.SetStunDamageState(STUN_DAMAGE_STATE.Invalid);
		inGameProc.SetTensionPanelState(TENSION_PANEL_STATE.Dismiss);
		inGameProc.SetTensionWarnState(TENSION_WARNING_STATE.Dismiss);

		inGameProc.m_FightingMessage.DismissAllPanel();

		inGameProc.StopFightingSound();
		inGameProc.PlayAmbientSound();
		InGameProc.SafeStopAllEffectSound();

		inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.LandingResult);
		inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.LandingFish001);

		// 물고기를 낚았다: 그 장의 완료 (결과 뒤 TutReady 에서 그 대화, 넘기면 보상과 다음 장)
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameReeling)
			UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Complete;
		else if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameJerking)
			UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Complete;
		else if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameStun)
			UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Complete;
	}

	public override void Execute(FishingState fishingState)
	{
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("TutLandingState Exit"); }
	}
}
