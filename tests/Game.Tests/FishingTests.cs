// Tests of the fishing state rules (FishingManager, the fishing states, FightingUtil), driving the game's own code:
// the in-game scene entered from the world map as the Player does, the server stand-in in-process, frames stepped by hand.
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class FishingTests
{
	// the world map opens on page 2 for the stored user (level 5): its first location is M_0002_01 (fish up to 1.8 m);
	// a page back, M_0001_01 has the smallest fish
	const string MapID = "M_0002_01";
	const string FirstMapID = "M_0001_01";

	static bool Frames(System.Func<bool> done, float gameSeconds) { return TestHost.Frames(done, gameSeconds); }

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

	// logged in past the tutorial, from the world map onto MapID (or a page back, FirstMapID), until the fishing is Ready
	static GameServer EnterMap(bool firstMap = false)
	{
		GameServer server = TestHost.Login();
		TestHost.InstallPatch(server);
		TestHost.Load("WorldMapScene");
		if (firstMap) TestHost.Send("WorldMapUI", "TapPrevMapButton");
		TestHost.Send("WorldMapUI", "TapMap01Button");
		TestHost.Send("PopupWorldmapCamera(Clone)", "OnYes");
		Assert.True(Frames(() => Application.loadedLevelName == "InGameScene", 5f));
		Assert.Equal(firstMap ? FirstMapID : MapID, MapInfo.currentMap.m_strID);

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
		Assert.Contains(TargetFishInfo.currentFish.m_strID, MapFishIDs(MapInfo.currentMap.m_strID));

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

			// the reel held down: the tension goes over 1 and the line breaks
			proc.m_uiInGamePanel.gameObject.SendMessage("OnReelDown");

			Assert.True(Frames(() => proc.m_eFishingState != FISHING_STATE.Fighting, 5f));
			Assert.Equal(FISHING_STATE.LineBreaking, proc.m_eFishingState);
			Assert.Equal(TargetFishInfo.LineBreakReason.TensionHigh, TargetFishInfo.LastLineBreakReason);

			// the fish flees, then the fail popup; giving up goes back to Ready
			proc.m_uiInGamePanel.gameObject.SendMessage("OnReelUp");
			Assert.True(Frames(() => PopupLandingFailCamera.Instance != null && PopupLandingFailCamera.Instance.gameObject.activeSelf, 10f));
			PopupLandingFailCamera.Instance.gameObject.SendMessage("OnGiveUp");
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
			Assert.True(Frames(() => proc.m_eFishingState != FISHING_STATE.Fighting, FightingUtil.fLooseTensionTime + 5f));
			Assert.Equal(FISHING_STATE.LooseTension, proc.m_eFishingState);
			Assert.Equal(TargetFishInfo.LineBreakReason.TensionLow, TargetFishInfo.LastLineBreakReason);
		}
		finally { server.Stop(); }
	}

	// reel, and let go only while the tension is near breaking, until the fish is landed (or lost)
	static void ReelIn(InGameProc proc)
	{
		TargetFishInfo.m_fVirtualDist = 15f;
		GameObject panel = proc.m_uiInGamePanel.gameObject;
		bool reeling = false;
		Frames(() =>
		{
			FISHING_STATE s = proc.m_eFishingState;
			if (s != FISHING_STATE.Fighting && s != FISHING_STATE.Braking) return true;
			float t = EquipInfo.m_fCurrTensionRatio;
			if (!reeling && t < 0.75f) { panel.SendMessage("OnReelDown"); reeling = true; }
			else if (reeling && t > 0.95f) { panel.SendMessage("OnReelUp"); reeling = false; }
			return false;
		}, 180f);
		panel.SendMessage("OnReelUp");
	}

	// casts (from Ready) and reels until a fish is landed and its result shown, up to four casts: a strong fish may break the
	// line whatever the reeling (its result popup given up, the next cast)
	static bool CatchAFish(InGameProc proc)
	{
		for (int i = 0; i < 4; i++)
		{
			if (proc.m_eFishingState == FISHING_STATE.Ready) CastAndHook(proc);
			ReelIn(proc);
			Frames(() => proc.m_eFishingState == FISHING_STATE.PostLanding || proc.m_eFishingState == FISHING_STATE.Fighting, 20f);
			if (proc.m_eFishingState == FISHING_STATE.PostLanding) return true;
			if (proc.m_eFishingState == FISHING_STATE.Fighting) continue;		// the lost fish taken again (a retry)
			PopupLandingFailCamera.Instance.gameObject.SendMessage("OnGiveUp");
			Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 15f), "given up: " + proc.m_eFishingState);
		}
		return false;
	}

	[Fact]
	public void CarefulReeling_LandsAFishOfTheMap_AndShowsTheReward()
	{
		GameServer server = EnterMap(true);
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			int goldBefore = UserInfo.Data.m_iGold;
			Assert.True(CatchAFish(proc), "first catch: " + proc.m_eFishingState);

			// the result with its reward; past the tutorial, the first catch also opens the landing guide
			PopupLandingSuccessCamera popup = PopupLandingSuccessCamera.Instance;
			Assert.NotNull(popup);
			Assert.Contains(popup.m_strSetFishID, MapFishIDs(FirstMapID));
			Assert.Equal(TargetFishInfo.currentFish.m_strID, popup.m_strSetFishID);
			Assert.True(popup.m_iSetGold > 0);
			Assert.Equal(TargetFishInfo.m_fFishLength, popup.m_fSetFishLen);
			Assert.True(Frames(() => UserInfo.GetFirstEnter(PopupLandingSuccessCamera.str_showLandingGuide) != null, 15f), "landing guide");
			Frames(() => false, 3f);
			Assert.Same(popup, PopupLandingSuccessCamera.Instance);

			// selling sends FishReward: the server adds the gold, the popup closes, and it is Ready again for a second catch
			int reward = popup.m_iSetGold;
			popup.gameObject.SendMessage("OnSell");
			Assert.True(Frames(() => server.User.gold == goldBefore + reward, 10f), "gold " + server.User.gold + " expected " + (goldBefore + reward));
			Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 15f), "after result: " + proc.m_eFishingState);
			Assert.True(CatchAFish(proc), "second catch: " + proc.m_eFishingState);
		}
		finally { server.Stop(); }
	}
}
