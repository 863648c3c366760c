/*
 * Fishing-state handler for a tutorial braking step, reached through its singleton Instance. Enter
 * publishes TutBraking as the global fishing state, caches the game and tension objects, matches
 * the equipment to the target fish, and swaps ambient sound for fighting sound.
 */
using UnityEngine;

public sealed class TutBrakingState : FSMState <FishingState>
{
	public static TutBrakingState Instance { get { return Singleton<TutBrakingState>.Instance; } }
	InGameProc  m_InGameProc	= null;
	InGameTension  m_InGameTension   = null;

	public TutBrakingState()
	{
		if(D.L)Debug.Log ("TutBrakingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if(D.L)Debug.Log ("TutBrakingState Enter");

		FishingManager.eFishingState = FISHING_STATE.TutBraking;

		m_InGameProc   	    = Singleton<InGameProc>.Instance;
		m_InGameTension     = m_InGameProc.m_InGameTension;

		FightingUtil.SetEquipVsTargetFish();
		m_InGameProc.StopAmbientSound();
		m_InGameProc.PlayFightingSound();
	}

	public override void Execute(FishingState fishingState)
	{   
        // Pins tension at 0.5 on every tick, using the tension object that Enter cached.
        m_InGameTension.SetTension(0.5f);            
	}

	public override void Exit(FishingState fishingState)
	{
		if(D.L)Debug.Log ("TutBrakingState Exit");
	}
}
