/*
 * Handles the moment a hooked fish is landed, using scene objects from the shared InGameProc
 * singleton. Enter records how long the fight lasted and puts the rod, fish and camera into their
 * landing states. It also hides the equipment, in-game and tension UI and swaps the fight sound
 * for ambient and result sounds. Exit adds the caught fish to the fish book. Quest and fish book
 * updates both happen only once the in-game tutorial has ended.
 */
using UnityEngine;


public sealed class LandingState : FSMState<FishingState>
{
	public static LandingState Instance { get { return Singleton<LandingState>.Instance; } }
	public LandingState()
	{
		if (D.L) { Debug.Log("LandingState Constructor"); }
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("LandingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Landing;

		// Run time is the number of seconds from hooking to landing. For example, a fish hooked at
		// Time.time 12.0 and landed at 20.5 gives 8.5.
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

		if (TargetFishInfo.m_bSpecialHit)
		{
			inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.LandingResultBig);
		}
		else
		{
			inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.LandingResult);

			// Only a non-special catch with a rare rate of 2 or lower counts toward the
			// common-fish combo.
			if (TargetFishInfo.currentFish.m_iRareRate <= 2)
			{
				InAppRecommendation.UpdateCommonFishCombo();
			}
		}

		inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.LandingFish001);

		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			UserInfo.UpdateQuestCatch();
			UserInfo.UpdateQuestSkillSuccess();
			UserInfo.UpdateQuestSkillInvSuccess();
		}
	}

	public override void Execute(FishingState fishingState)
	{
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("LandingState Exit"); }

		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			FishBookInfo.Instance.UpdateFishBook(TargetFishInfo.currentFish.m_strID);
		}
	}
}
