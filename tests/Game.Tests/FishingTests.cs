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

	// ---- the scene

	// logged in past the tutorial, the main title's boat to the world map, onto MapID (or a page back, FirstMapID), until
	// the fishing is Ready
	internal static GameServer EnterMap(bool firstMap = false, System.Func<GameServer> login = null)
	{
		GameServer server = login != null ? login() : TestHost.Login();
		TestHost.Send("MainTitleScene", "OnGo");
		Assert.True(Frames(() => Application.loadedLevelName == "WorldMapScene", 5f), "world map");
		TestHost.Frames(() => false, 1f);
		if (firstMap) TestHost.Send("WorldMapUI", "TapPrevMapButton");
		TestHost.Send("WorldMapUI", "TapMap01Button");
		TestHost.Send("PopupWorldmapCamera(Clone)", "OnYes");
		Assert.True(Frames(() => Application.loadedLevelName == "InGameScene", 5f));
		Assert.Equal(firstMap ? FirstMapID : MapID, MapInfo.currentMap.m_strID);

		InGameProc proc = Singleton<InGameProc>.Instance;
		Assert.True(Frames(() => proc.m_eLoadingState == LOADING_STATE.PostLoadComplete && proc.m_eFishingState == FISHING_STATE.Ready, 30f),
			"ready: " + proc.m_eLoadingState + " " + proc.m_eFishingState);
		// the map's main quest shows itself at the first Ready: the user reads it and closes it
		if (TestHost.Frames(() => QuestTests.Shown() != null, 2f))
		{
			TestHost.Frames(() => false, 1f);
			QuestTests.Shown().SendMessage("OnHide");
			Assert.True(TestHost.Frames(() => QuestTests.Shown() == null && PopupCameraManager.StackSize == 0, 5f), "quest closed");
		}
		return server;
	}

	// ready -> cast -> bite -> hook -> fighting
	internal static void CastAndHook(InGameProc proc)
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
	public void ShopButton_OpensTheShop()
	{
		GameServer server = EnterMap();
		try
		{
			TestHost.Send("InGameEquipUI3", "OnTapShopIcon");
			Assert.True(Frames(() => ShopInfo.Instance.IsShow, 5f));

			// closed again (the top bar's back): the casting gauge is back and a cast goes through
			TestHost.Frames(() => false, 1f);
			LevelEnergyTests.Find<TopbarCommonUI>().gameObject.SendMessage("OnTopbarBack");
			Assert.True(Frames(() => !ShopInfo.Instance.IsShow, 5f));
			InGameProc proc = Singleton<InGameProc>.Instance;
			Assert.True(Frames(() => proc.m_InGameCastingUI.GetCastingUIState() == CASTING_STATE.Show, 5f), "gauge: " + proc.m_InGameCastingUI.GetCastingUIState());
			proc.m_uiInGamePanel.gameObject.SendMessage("OnCasting");
			Assert.Equal(FISHING_STATE.Casting, proc.m_eFishingState);
		}
		finally { server.Stop(); }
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

			// never reeling: the tension falls to 0 and stays there (a jump left unanswered raises it a while), the fish gets away
			Assert.True(Frames(() => proc.m_eFishingState != FISHING_STATE.Fighting, FightingUtil.fLooseTensionTime + 60f));
			Assert.Equal(FISHING_STATE.LooseTension, proc.m_eFishingState);
			Assert.Equal(TargetFishInfo.LineBreakReason.TensionLow, TargetFishInfo.LastLineBreakReason);
		}
		finally { server.Stop(); }
	}

	// fights gently (the tension kept low) until the fish jumps and the rod's jerk time is open; true then
	static bool FightUntilJerkTime(InGameProc proc)
	{
		GameObject panel = proc.m_uiInGamePanel.gameObject;
		bool reeling = false;
		bool jump = Frames(() =>
		{
			if (InGameInfo.m_bRodJerkTime || proc.m_eFishingState != FISHING_STATE.Fighting) return true;
			float t = EquipInfo.m_fCurrTensionRatio;
			if (!reeling && t < 0.2f) { panel.SendMessage("OnReelDown"); reeling = true; }
			else if (reeling && t > 0.4f) { panel.SendMessage("OnReelUp"); reeling = false; }
			return false;
		}, 30f);
		panel.SendMessage("OnReelUp");
		return jump && InGameInfo.m_bRodJerkTime;
	}

	// what the Player's `drag` does: a finger across the screen, sideways from the middle
	static void Swipe(bool right)
	{
		Vector2 from = new Vector2(Screen.width * 0.5f, Screen.height * 0.3f);
		Input.Drag(from, from + new Vector2(right ? 200f : -200f, 0f), 8);
	}

	[Fact]
	public void JumpingFish_IsAnsweredWithAJerkToItsSide_AJerkToTheOtherSideFails()
	{
		GameServer server = EnterMap();
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			CastAndHook(proc);
			TargetFishInfo.m_fJumpChance = 1f;	// this fish jumps at each change of its fighting cycle
			FishData fish = TargetFishInfo.currentFish;

			// the jump: the arrow of its side shows; a swipe the other way is a jerking fail: the tension up, the fish farther off
			Assert.True(FightUntilJerkTime(proc), "jump: " + proc.m_eFishingState + " " + TargetFishInfo.m_eCycleState);
			Assert.Equal(FIGHTING_CYCLE_STATE.DirectionalJumpCycle, TargetFishInfo.m_eCycleState);
			bool right = !proc.m_uiInGamePanel.m_spriteRightDir.IsHidden();
			Assert.NotEqual(right, !proc.m_uiInGamePanel.m_spriteLeftDir.IsHidden());
			float dist = TargetFishInfo.m_fVirtualDist;
			Swipe(!right);
			Assert.True(Frames(() => TargetFishInfo.m_eCycleState != FIGHTING_CYCLE_STATE.DirectionalJumpCycle, 1f));
			Assert.False(InGameInfo.m_bRodJerkSuccess);
			Assert.Contains(TargetFishInfo.m_eCycleState, new[] { FIGHTING_CYCLE_STATE.JerkingFail1Cycle, FIGHTING_CYCLE_STATE.JerkingFail2Cycle });
			Assert.True(EquipInfo.m_fCurrTensionRatio >= Mathf.Min(fish.m_fJerkingFail_1_Tension, fish.m_fJerkingFail_2_Tension) - 0.05f, "tension " + EquipInfo.m_fCurrTensionRatio);
			Assert.True(TargetFishInfo.m_fVirtualDist >= dist + Mathf.Min(fish.m_fJerkingFail_1_RunAwayDist, fish.m_fJerkingFail_2_RunAwayDist), "dist " + dist + " -> " + TargetFishInfo.m_fVirtualDist);

			// the next jump answered to its side: the rod's jerk hurts the fish and leaves it groggy a moment
			Assert.True(FightUntilJerkTime(proc), "second jump: " + proc.m_eFishingState + " " + TargetFishInfo.m_eCycleState);
			right = !proc.m_uiInGamePanel.m_spriteRightDir.IsHidden();
			float hp = TargetFishInfo.m_fCurrHP;
			int jerks = QuestInfo.m_iUseJerkingCount;
			Swipe(right);
			Assert.True(Frames(() => TargetFishInfo.m_eCycleState != FIGHTING_CYCLE_STATE.DirectionalJumpCycle, 1f));
			Assert.True(InGameInfo.m_bRodJerkSuccess);
			Assert.Equal(FIGHTING_CYCLE_STATE.TempGroggyCycle, TargetFishInfo.m_eCycleState);
			Assert.True(TargetFishInfo.m_fCurrHP <= Mathf.Max(0f, hp - FishDefData.fDecJerkHP));
			Assert.Equal(jerks + 1, QuestInfo.m_iUseJerkingCount);
		}
		finally { server.Stop(); }
	}

	// ready -> cast -> hook -> reeled with care (let go only while the tension is near breaking, a jerk toward the fish when it jumps) to the landing: the result.
	// A fish that gets away (the line run out) is given up, and the next one cast for, as the user does
	internal static PopupLandingSuccessCamera Land(InGameProc proc)
	{
		for (int attempt = 0; attempt < 5; attempt++)
		{
			CastAndHook(proc);
			TargetFishInfo.m_fVirtualDist = 15f;
			GameObject panel = proc.m_uiInGamePanel.gameObject;
			bool reeling = false, jerking = false;
			Assert.True(Frames(() =>
			{
				FISHING_STATE s = proc.m_eFishingState;
				if (s != FISHING_STATE.Fighting && s != FISHING_STATE.Braking) return true;
				if (InGameInfo.m_bRodJerkTime && !jerking) Swipe(!proc.m_uiInGamePanel.m_spriteRightDir.IsHidden());	// toward the jumping fish
				jerking = InGameInfo.m_bRodJerkTime;
				float t = EquipInfo.m_fCurrTensionRatio;
				if (!reeling && t < 0.75f) { panel.SendMessage("OnReelDown"); reeling = true; }
				else if (reeling && t > 0.95f) { panel.SendMessage("OnReelUp"); reeling = false; }
				return false;
			}, 180f), "fight: " + proc.m_eFishingState);
			panel.SendMessage("OnReelUp");
			if (proc.m_eFishingState != FISHING_STATE.Landing)
			{
				Assert.True(Frames(() => PopupLandingFailCamera.Instance != null && PopupLandingFailCamera.Instance.gameObject.activeSelf, 10f), "fail: " + proc.m_eFishingState);
				TestHost.Frames(() => false, 1f);				// the popup's buttons on
				PopupLandingFailCamera.Instance.gameObject.SendMessage("OnGiveUp");
				Assert.True(Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 15f), "after fail: " + proc.m_eFishingState);
				continue;
			}
			Assert.True(TargetFishInfo.m_fVirtualDist <= MapEnvData.fLandingDist);
			// the result shows while the state is still Landing (where the quest-complete popup of a catch is offered)
			Assert.True(Frames(() => PopupLandingSuccessCamera.Instance != null && PopupLandingSuccessCamera.Instance.gameObject.activeSelf, 10f), "result: " + proc.m_eFishingState);
			Assert.Equal(FISHING_STATE.Landing, proc.m_eFishingState);
			TestHost.Frames(() => false, 1f);					// the result's buttons on
			return PopupLandingSuccessCamera.Instance;
		}
		Assert.Fail("no fish landed: " + TargetFishInfo.LastLineBreakReason);
		return null;
	}

	[Fact]
	public void CarefulReeling_LandsAFishOfTheMap_AndShowsTheReward()
	{
		GameServer server = EnterMap(true);
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			int goldBefore = UserInfo.Data.m_iGold;

			// the result with its reward
			PopupLandingSuccessCamera popup = Land(proc);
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
			Assert.True(Frames(() => TopbarV2UI.Instance.m_textGold.Text == string.Format("{0:n0}", UserInfo.Data.m_iGold), 3f), "top bar gold");
			Assert.NotNull(Land(proc));
		}
		finally { server.Stop(); }
	}
}
