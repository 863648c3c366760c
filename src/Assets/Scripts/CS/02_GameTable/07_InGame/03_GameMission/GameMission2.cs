/*
 * Drives the casting-mission panel through a state table: each frame, Update calls the delegate
 * stored at the current state's index. SetMissionState is the only outside entry point. Present
 * rolls a casting distance, shows it and drops to Idle. Fail waits a second before Complete, and
 * Complete dismisses the panel.
 */
using System;
using UnityEngine;



public class GameMission2 : MonoBehaviour
{
	#region Member Variable
	
/////

	public UIPanel						m_panelGameMission;
	public SpriteText					m_textTitle;
	public SpriteText					m_textContents;

	float								m_fAccumTime;
	
	GAME_MISSION_STATE					m_eMissionState;
	GameMissionFunc []					m_delGameMissionFunc;

/////

	#endregion



	#region Member Function

/////	

	private void Start()
	{
		Init();
	}
	
	private void Update()
	{
		// Negative state values are skipped instead of being used to index the table.
		if( m_eMissionState < 0 )
		{
			return;
		}		
		
		m_delGameMissionFunc[ (int)m_eMissionState ]();
	}

/////

	private void Init()
	{
		m_fAccumTime		= 0f;
		m_eMissionState		= GAME_MISSION_STATE.Invalid;		
		
		m_delGameMissionFunc	= new GameMissionFunc[(int)GAME_MISSION_STATE.Max];
		m_delGameMissionFunc[ (int)GAME_MISSION_STATE.Idle ]		= UpdateIdle;
		m_delGameMissionFunc[ (int)GAME_MISSION_STATE.Present ]		= UpdatePresent;
		m_delGameMissionFunc[ (int)GAME_MISSION_STATE.Success ]		= UpdateSuccess;
		m_delGameMissionFunc[ (int)GAME_MISSION_STATE.Fail ]		= UpdateFail;
		m_delGameMissionFunc[ (int)GAME_MISSION_STATE.Complete ]	= UpdateComplete;
	}
	
	public void SetMissionState( GAME_MISSION_STATE eState )
	{
		m_eMissionState = eState;
	}

	private void UpdateIdle()
	{
		// Do Nothing.
	}

	private void UpdatePresent()
	{
		m_fAccumTime = 0f;
		
		m_textTitle.Text	= "Mission";

		float 	fDistanceMin		= MapInfo.currentMap.m_fDistanceBonusMin;     
    	float 	fDistanceMax    	= MapInfo.currentMap.m_fDistanceBonusMax;     		

		// Random.Range with floats can return either bound, and flooring makes the result whole.
		// Example: min 10, max 20 and a roll of 14.7 store 14.
		float fDistanceBonus    = UnityEngine.Random.Range(fDistanceMin, fDistanceMax);
		fDistanceBonus			= Mathf.Floor(fDistanceBonus);


		GameMissionData.fCastingDist	= fDistanceBonus;
		
		string strDist = Localization.GetLengthOfLineDistance(GameMissionData.fCastingDist);
		
		Localization.SetSpriteText( m_textContents , "#CastingMission" , strDist );		
		m_panelGameMission.BringIn();
		
		m_eMissionState	= GAME_MISSION_STATE.Idle;
	}
	
	/// <summary>
	/// There is no transition out of Success: the texts are rewritten every frame until
	/// SetMissionState changes the state.
	/// </summary>
	private void UpdateSuccess()
	{
		Localization.SetSpriteText( m_textTitle , "#Success" );
		Localization.SetSpriteText( m_textContents , "#GameMissionReward" );
	}

	private void UpdateFail()
	{
		// The timer is zeroed only in Init and UpdatePresent, so Fail's one-second wait assumes it
		// starts from zero.
		m_fAccumTime += Time.deltaTime;
		
		if( m_fAccumTime < 1f )
		{
			return;
		}
		
		m_eMissionState = GAME_MISSION_STATE.Complete;
	}
	
	private void UpdateComplete()
	{
		m_panelGameMission.Dismiss();
		
		m_eMissionState = GAME_MISSION_STATE.Idle;
	}
	
/////

	#endregion
}
