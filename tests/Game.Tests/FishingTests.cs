// Tests of the fishing state rules (FishingManager, the fishing states, FightingUtil), driving the game's own code:
// the in-game scene as the Player loads it, the server stand-in in-process, frames stepped by hand.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class FishingTests
{
	const string MapID = "M_0001_01";

	// steps frames of dt game seconds until done() or the game time is up
	static bool Frames(Func<bool> done, float gameSeconds, float dt = 0.05f)
	{
		Stopwatch clock = Stopwatch.StartNew();
		float t = 0f;
		while (!done())
		{
			if (t > gameSeconds || clock.Elapsed.TotalSeconds > 60) return false;
			Engine.Step(dt);
			t += dt;
			Thread.Sleep(1);
		}
		return true;
	}

	static List<string> MapFishIDs(string strMapID)
	{
		List<string> ids = new List<string>();
		foreach (MapFishData mf in GameData.GetMap(strMapID).m_fishes) ids.Add(mf.m_strFishID);
		return ids;
	}

	// ---- rules without the scene

	[Fact]
	public void ChosenFish_IsOfTheMapList_AndSizedWithinItsRange()
	{
		GameData.Load();
		MapData map = GameData.GetMap(MapID);
		List<string> ids = MapFishIDs(MapID);
		Assert.NotEmpty(ids);

		for (int i = 0; i < 100; i++)
		{
			float r = i / 100f;
			MapFishData mf = FightingUtil.ChooseFish(map, 0f, r);
			Assert.Contains(mf.m_strFishID, ids);

			float len = FightingUtil.ChooseFishLength(mf, false, 0f, r);
			Assert.InRange(len, mf.m_fFishMinSize, mf.m_fFishMaxSize);
		}

		// the distribution is the weight: the first fish at the start, the last at the end
		Assert.Equal(map.m_fishes[0].m_strFishID, FightingUtil.ChooseFish(map, 0f, 0f).m_strFishID);
		Assert.Equal(map.m_fishes[map.m_fishes.Count - 1].m_strFishID, FightingUtil.ChooseFish(map, 0f, 0.9999f).m_strFishID);

		// a Perfect casting (size bonus) never gives a smaller fish
		MapFishData first = map.m_fishes[0];
		Assert.True(FightingUtil.ChooseFishLength(first, false, FightingUtil.GetSizeBonus(SUCCESS_STATE.Perfect), 0.3f)
			>= FightingUtil.ChooseFishLength(first, false, 0f, 0.3f));
	}

	[Fact]
	public void BiteTime_FollowsTheWaitingTable()
	{
		// nBiteChance {0, 70, 100}: never at the first time, 70% at the second, the rest at the third
		Assert.Equal(WaitingProcData.fWaitingTime[1], WaitingState.PickBiteTime(0));
		Assert.Equal(WaitingProcData.fWaitingTime[1], WaitingState.PickBiteTime(69));
		Assert.Equal(WaitingProcData.fWaitingTime[2], WaitingState.PickBiteTime(70));
		Assert.Equal(WaitingProcData.fWaitingTime[2], WaitingState.PickBiteTime(99));
	}

	// ---- the scene

	// the patch files as FirstScene downloads them: what the server's hash.txt lists, into persistentDataPath/patch
	static void InstallPatch(GameServer server)
	{
		string dir = Application.persistentDataPath + "/patch/";
		System.IO.Directory.CreateDirectory(dir);
		string hash = System.Text.Encoding.UTF8.GetString(server.Patch.Get(server.Patch.Version, "android", "hash.txt"));
		foreach (PatchInfo patch in PatchInfo.Decode(hash).Values)
			System.IO.File.WriteAllBytes(dir + patch.name, server.Patch.Get(server.Patch.Version, "android", patch.name));
	}

	static GameServer EnterMap()
	{
		GameData.Load();
		UserInfo.Instance.Load();	// FirstScene loads the saved user before its login (the fish book with it)
		GameServer server = TestHost.Login();
		if (Environment.GetEnvironmentVariable("FJ_LOG") != null) Engine.Log = s => System.IO.File.AppendAllText(Environment.GetEnvironmentVariable("FJ_LOG"), s + "\n");
		InstallPatch(server);

		UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameTutorialEnd;
		MapInfo.m_strMapID = MapID;
		FishingKeyValue entered = new FishingKeyValue();
		entered.m_strID = MapID;
		UserInfo.Data.m_listFirstEnter.Add(entered);

		Engine.LoadScene("InGameScene");

		InGameProc proc = Singleton<InGameProc>.Instance;
		Assert.True(Frames(() => proc.m_eLoadingState == LOADING_STATE.PostLoadComplete && proc.m_eFishingState == FISHING_STATE.Ready, 30f),
			"ready: " + proc.m_eLoadingState + " " + proc.m_eFishingState);
		return server;
	}

	// ready -> cast -> bite -> hook -> fighting
	static void CastAndHook(InGameProc proc)
	{
		Assert.True(Frames(() => proc.m_InGameCastingUI.GetCastingUIState() == CASTING_STATE.Show, 5f));
		proc.m_uiInGamePanel.gameObject.SendMessage("OnCasting");
		Assert.Equal(FISHING_STATE.Casting, proc.m_eFishingState);
		Assert.True(EquipInfo.m_fCurrDrivingDist >= TackleData.fDrivingStdDist);

		Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.Loading, 20f), "bite: " + proc.m_eFishingState);
		Assert.Contains(TargetFishInfo.currentFish.m_strID, MapFishIDs(MapID));

		proc.m_uiInGamePanel.gameObject.SendMessage("OnHooking");
		Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.Fighting, 10f), "fighting: " + proc.m_eFishingState);
		Assert.True(TargetFishInfo.m_fHP > 0f);
	}

	[Fact]
	public void OverTension_BreaksTheLine()
	{
		GameServer server = EnterMap();
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			CastAndHook(proc);

			// a strong run while the reel is held: the tension goes over 1 and the line breaks
			TargetFishInfo.m_fVirtualDist = 40f;
			proc.m_FishObject.SetFightingCycleState(FIGHTING_CYCLE_STATE.Fighting3StepCycle);
			EquipInfo.m_fCurrTensionRatio = 0.9f;
			proc.m_uiInGamePanel.gameObject.SendMessage("OnReelDown");

			Assert.True(Frames(() => proc.m_eFishingState != FISHING_STATE.Fighting, 5f));
			Assert.Equal(FISHING_STATE.LineBreaking, proc.m_eFishingState);
			Assert.Equal(TargetFishInfo.LineBreakReason.TensionHigh, TargetFishInfo.LastLineBreakReason);

			// the fish flees, then the fail popup; giving up goes back to Ready
			proc.m_uiInGamePanel.gameObject.SendMessage("OnReelUp");
			Assert.True(Frames(() => PopupLandingFailCamera.Instance != null && PopupLandingFailCamera.Instance.gameObject.activeSelf, 10f));
			FishingManager.Instance.fishingState.OnLandingFailEvent(LandingFailEvent.GiveUp);
			Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 10f), "after fail: " + proc.m_eFishingState);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void SlackLine_LetsTheFishGo()
	{
		GameServer server = EnterMap();
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			CastAndHook(proc);

			// never reeling: the tension falls to 0 and stays there, the fish gets away
			proc.m_FishObject.SetFightingCycleState(FIGHTING_CYCLE_STATE.Fighting1StepCycle);
			TargetFishInfo.m_fVirtualDist = 15f;
			Assert.True(Frames(() => proc.m_eFishingState != FISHING_STATE.Fighting, FightingUtil.fLooseTensionTime + 5f));
			Assert.Equal(FISHING_STATE.LooseTension, proc.m_eFishingState);
			Assert.Equal(TargetFishInfo.LineBreakReason.TensionLow, TargetFishInfo.LastLineBreakReason);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void CarefulReeling_LandsAFishOfTheMap_AndShowsTheReward()
	{
		GameServer server = EnterMap();
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			int goldBefore = UserInfo.Data.m_iGold;
			CastAndHook(proc);

			// reel while the tension is below the power zone, let go above it
			TargetFishInfo.m_fVirtualDist = 15f;
			GameObject panel = proc.m_uiInGamePanel.gameObject;
			bool reeling = false;
			bool landed = Frames(() =>
			{
				FISHING_STATE s = proc.m_eFishingState;
				if (s != FISHING_STATE.Fighting && s != FISHING_STATE.Braking) return true;
				float t = EquipInfo.m_fCurrTensionRatio;
				if (!reeling && t < 0.6f) { panel.SendMessage("OnReelDown"); reeling = true; }
				else if (reeling && t > 0.8f) { panel.SendMessage("OnReelUp"); reeling = false; }
				return false;
			}, 180f);
			panel.SendMessage("OnReelUp");
			Assert.True(landed);
			Assert.True(proc.m_eFishingState == FISHING_STATE.Landing, proc.m_eFishingState + " " + TargetFishInfo.LastLineBreakReason);
			Assert.True(TargetFishInfo.m_fVirtualDist <= MapEnvData.fLandingDist);

			// the result with its reward
			Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.PostLanding, 10f), "post landing: " + proc.m_eFishingState);
			PopupLandingSuccessCamera popup = PopupLandingSuccessCamera.Instance;
			Assert.NotNull(popup);
			Assert.Contains(popup.m_strSetFishID, MapFishIDs(MapID));
			Assert.Equal(TargetFishInfo.currentFish.m_strID, popup.m_strSetFishID);
			Assert.True(popup.m_iSetGold > 0);
			Assert.Equal(TargetFishInfo.m_fFishLength, popup.m_fSetFishLen);

			// selling sends FishReward: the server adds the gold, the popup closes, and it is Ready again
			int reward = popup.m_iSetGold;
			FishingManager.Instance.fishingState.OnLandingSuccessEvent(LandingSuccessEvent.Sell);
			Assert.True(Frames(() => server.User.gold == goldBefore + reward, 10f), "gold " + server.User.gold + " expected " + (goldBefore + reward));
			Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 15f), "after result: " + proc.m_eFishingState);
		}
		finally { server.Stop(); }
	}
}
