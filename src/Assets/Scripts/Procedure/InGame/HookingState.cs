using UnityEngine;

/// <summary>
/// 챔질 성공: 물고기가 루어를 물고, 줄이 팽팽해지고, 낚싯대가 당긴다. 장비 대 물고기 능력치를 맞추고 Braking.
/// </summary>
public sealed class HookingState : FSMState<FishingState>
{
	public static HookingState Instance { get { return Singleton<HookingState>.Instance; } }

	public const float fHookingTime = 0.5f;

	public HookingState()
	{
		if (D.L) Debug.Log("HookingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("HookingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Hooking;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		TargetFishInfo.m_fHookingTime = Time.time;
		FightingUtil.SetEquipVsTargetFish();
		if (TargetFishInfo.m_bRetry)
		{
			// 재도전: 지친 물고기
			float fDeduction = Mathf.Clamp01(FishDefData.fRetryDeduction * InGameInfo.GetRetryCnt());
			TargetFishInfo.m_fCurrHP = TargetFishInfo.m_fHP * (1f - fDeduction);
		}

		inGameProc.m_FishObject.SetFishState(FISH_STATE.BiteLure);
		inGameProc.m_FishLineObject.EmitParticle(true);
		inGameProc.m_FishLineObject.SetLineState(LINE_STATE.CurveToStraight);
		inGameProc.m_RodObject.SetRodState(ROD_STATE.Hooking);
		inGameProc.m_LureObject.SetLureState(LURE_STATE.StopAnimate);
		inGameProc.m_MainCamObject.SetCamState(MAIN_CAM_STATE.FishChase);
		inGameProc.m_LineWaveObject.StopLineWaveParticle();

		inGameProc.m_StrikeObject.ShowStrikeObject();

		inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Hooking);
		inGameProc.PlayEffectSound(TargetFishInfo.m_bBossHit ? INGAME_EFFECT_SOUND.SpecialBossHit : INGAME_EFFECT_SOUND.NormalHit);
		inGameProc.StopAmbientSound();
		inGameProc.PlayFightingSound();
	}

	public override void Execute(FishingState fishingState)
	{
		if (fishingState.m_fStateTime < fHookingTime)
		{
			return;
		}

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		inGameProc.ChangeFishingState(InGameInfo.IsTutorialMode ? FISHING_STATE.TutBraking : FISHING_STATE.Braking);
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameCasting)
			TutFightingState.StartReelingTutorial();
		else if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameJerking || UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGamePowerZone)
			TutFightingState.StartFightingTutorial();
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("HookingState Exit"); }
	}
}
