// Tests of the level-up, energy and daily bonus job: a catch's exp in the top bar (TopbarV2UI) with the level-up popups and
// the level's reward that the server's answer carries, energy bought (BUY_ENERGY) and refilled over time, and the daily
// bonus of the day's first login (server stand-in) shown by FirstScene.
using System;
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class LevelEnergyTests
{
	// the shown popup of that type, a scene root (looked up without GetComponent, which a placeholder answers by adding)
	public static T Find<T>() where T : MonoBehaviour
	{
		foreach (GameObject root in Engine.Roots)
			if (root != null && root.activeInHierarchy)
				foreach (MonoBehaviour mb in root.GetComponents<MonoBehaviour>())
					if (mb is T) return (T)mb;
		return null;
	}

	static JSONObject LevelUpAnswer(int level, string items)
	{
		return new JSONObject("{\"reward_levelup_data\":{\"level\":" + level + ",\"text_title\":\"t\",\"text_desc\":\"d\",\"item_list\":[" + items + "]}}");
	}

	[Fact]
	public void ACatchPastALevel_ShowsTheLevelUp_ThenItsReward_WhichTheServerHolds()
	{
		GameServer server = FishingTests.EnterMap();				// a map with no main quest to complete over the result
		server.User.exp = GameData.GetMaxExp(5) - 1;			// one exp short of level 6
		int energy = server.User.energy;
		InGameProc proc = Singleton<InGameProc>.Instance;
		FishingTests.Land(proc).gameObject.SendMessage("OnSell");

		PopupLevelUpCamera levelUp = null;
		Assert.True(TestHost.Frames(() => (levelUp = Find<PopupLevelUpCamera>()) != null && PopupCameraManager.StackSize > 0, 15f), "level-up popup");
		Assert.Equal(6, UserInfo.Data.m_iLevel);
		Assert.Equal("6", levelUp.m_textLevelNum.Text);
		Assert.Equal("6", TopbarV2UI.Instance.m_textLevel.Text);
		Assert.Equal(6, server.User.level);						// the server holds the level's reward
		Assert.Equal(energy + 15, server.User.energy);
		Assert.Equal(10, server.User.GetItemByID("Li_0003_01").count);

		TestHost.Frames(() => false, 1.1f);				// the close button works after a second
		TestHost.Send("PopupLevelUpCamera(Clone)", "OnClose");
		PopupLevelUpRewardItemCamera reward = null;
		Assert.True(TestHost.Frames(() => (reward = Find<PopupLevelUpRewardItemCamera>()) != null, 5f), "reward popup");
		Assert.Empty(UserInfo.ListLevelUpReward);		// the level-6 reward is taken once
		TestHost.Frames(() => false, 0.2f);
		reward.gameObject.SendMessage("OnOK");		// the popup's root is its camera, named by PopupCameraManager
		Assert.True(TestHost.Frames(() => Find<PopupLevelUpRewardItemCamera>() == null, 5f), "reward popup closed");
		server.Stop();
	}

	[Fact]
	public void LevelTable_GivesTheLevelAndTheBarOfAnExp()
	{
		GameData.Load();
		Assert.Equal(1, GameData.GetLevelByExp(0));
		Assert.Equal(1, GameData.GetLevelByExp(99));
		Assert.Equal(2, GameData.GetLevelByExp(100));		// a level's first exp belongs to it
		Assert.Equal(5, GameData.GetLevelByExp(999));
		Assert.Equal(6, GameData.GetLevelByExp(1000));
		Assert.Equal(1000, GameData.GetMaxExp(5));
		Assert.Equal(0.5f, GameData.GetExpPercent(5, 850), 3);
	}

	[Fact]
	public void LevelUpReward_IsKeptOnlyWhenTheAnswerCarriesItems()
	{
		TestHost.Start();
		PhpManagerProc.ProcRewardLevelUp(new JSONObject("{\"pk\":1}"));
		Assert.Null(UserInfo.ListLevelUpReward);
		PhpManagerProc.ProcRewardLevelUp(LevelUpAnswer(6, ""));
		Assert.Null(UserInfo.ListLevelUpReward);

		PhpManagerProc.ProcRewardLevelUp(LevelUpAnswer(6, "{\"id\":\"Ie_9996_01\",\"count\":15},{\"id\":\"Li_0003_01\",\"count\":10}"));
		LevelUpRewardData data = Assert.Single(UserInfo.ListLevelUpReward);
		Assert.Equal(6, data.level);
		Assert.Equal(2, data.list_item.Count);
		Assert.Equal("Li_0003_01", data.list_item[1].m_strItemID);
		Assert.Equal(10, data.list_item[1].m_iCount);
	}

	[Fact]
	public void Energy_RefillsOnePer600Seconds_UpToFull()
	{
		TestHost.Start();
		UserInfo.Data.m_iEnergy = 10;
		UserInfo.Instance.SetEnergyData(1250);				// the last refill was 1250 s ago
		Assert.Equal(UserInfo.EnergyState.Change, UserInfo.Instance.RefreshEnergy());
		Assert.Equal(12, UserInfo.Data.m_iEnergy);
		Assert.InRange(UserInfo.LeftEnergySecond, 549, 550);	// 50 s of the next one passed

		UserInfo.Instance.SetEnergyData(20 * 600);
		UserInfo.Instance.RefreshEnergy();
		Assert.Equal(UserInfo.FullEnergy, UserInfo.Data.m_iEnergy);
		Assert.Equal(UserInfo.EnergyState.Full, UserInfo.Instance.RefreshEnergy());
	}

	[Fact]
	public void Casting_TakesTheMapsEnergy_AndWithoutEnoughOpensTheEnergyShop()
	{
		GameServer server = FishingTests.EnterMap();
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			int cost = MapInfo.currentMap.m_iRequiresCastingEnergy;
			Assert.True(cost > 2);
			UserInfo.Data.m_iEnergy = 4;	// the energy is the device's: 4 left

			FishingTests.CastAndHook(proc);
			Assert.Equal(4 - cost, UserInfo.Data.m_iEnergy);
			Assert.True(TestHost.Frames(() => TopbarV2UI.Instance.m_textEnergy.Text == (4 - cost) + "/15", 2f), "top bar " + TopbarV2UI.Instance.m_textEnergy.Text);

			// the fish let go, back to Ready: the next cast lacks energy, the energy shop opens instead
			Assert.True(TestHost.Frames(() => PopupLandingFailCamera.Instance != null && PopupLandingFailCamera.Instance.gameObject.activeSelf, FightingUtil.fLooseTensionTime + 15f), "fail: " + proc.m_eFishingState);
			PopupLandingFailCamera.Instance.gameObject.SendMessage("OnGiveUp");
			Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Ready && proc.m_InGameCastingUI.GetCastingUIState() == CASTING_STATE.Show, 15f), "ready: " + proc.m_eFishingState);
			proc.m_uiInGamePanel.gameObject.SendMessage("OnCasting");
			Assert.Equal(FISHING_STATE.Ready, proc.m_eFishingState);
			Assert.Equal(4 - cost, UserInfo.Data.m_iEnergy);
			Assert.True(TestHost.Frames(() => Find<PopupEnergyV2Camera>() != null, 2f), "energy shop");
		}
		finally { server.Stop(); }
	}

	// the energy shop of the world map's top bar: its rows come with the live data of FirstScene's login
	static PopupEnergyV2Camera OpenEnergyShop()
	{
		TestHost.Load("WorldMapScene");
		TopbarV2UI.Instance.gameObject.SendMessage("OnBuyEnergy");
		PopupEnergyV2Camera popup = null;
		Assert.True(TestHost.Frames(() => (popup = Find<PopupEnergyV2Camera>()) != null, 5f), "energy shop");
		TestHost.Frames(() => false, 0.5f);
		return popup;
	}

	[Fact]
	public void BuyingEnergy_AddsItAndItsBonus_AndCostsItsPrice_OrFailsWithoutCash()
	{
		GameServer server = TestHost.Login();
		PopupEnergyV2Camera popup = OpenEnergyShop();
		Assert.Equal(5, EnergyShopInfo.InstanceList.Count);
		int cash = UserInfo.Data.m_iCash, energy = UserInfo.Data.m_iEnergy, serverEnergy = server.User.energy;

		PopupEnergyV2Item item = popup.m_arrItemScript[1];			// "302": 10 energy and 1 more, for 9 pearls
		Assert.StartsWith("9 ", item.m_textRealPrice.Text);
		item.gameObject.SendMessage("OnBuy");
		Assert.True(TestHost.Frames(() => UserInfo.Data.m_iCash != cash, 5f), "bought");
		Assert.Equal(cash - 9, UserInfo.Data.m_iCash);
		Assert.Equal(energy + 11, UserInfo.Data.m_iEnergy);
		Assert.Equal(cash - 9, server.User.cash);
		Assert.Equal(serverEnergy + 11, server.User.energy);
		Assert.True(TestHost.Frames(() => Find<PopupEnergyV2Camera>() == null, 5f), "the shop closes");

		// more than the cash: the server refuses (-2), nothing changes, the "not enough" popup shows
		server.User.cash = UserInfo.Data.m_iCash = 4;
		popup = OpenEnergyShop();
		popup.m_arrItemScript[0].gameObject.SendMessage("OnBuy");		// "301": 5 pearls
		PopupCamera fail = null;
		Assert.True(TestHost.Frames(() => (fail = Find<PopupCamera>()) != null, 5f), "fail popup");
		Assert.Equal(ShopTests.Shown("#BuyWaitFail_NotEnoughCash"), fail.m_textContents.Text);
		Assert.Equal(4, UserInfo.Data.m_iCash);
		Assert.Equal(energy + 11, UserInfo.Data.m_iEnergy);
		Assert.Equal(4, server.User.cash);
	}

	[Fact]
	public void FirstStartOfTheDay_ShowsTheDailyBonus_ThenTheMainTitle_ASecondStartDoesNot()
	{
		GameServer server = TestHost.Start();
		server.ResetUser();						// the shipped user, not logged in today
		TutorialTests.StartFirstScene(true);
		PopupDailyBonus2Camera popup = null;
		Assert.True(TestHost.Frames(() => (popup = Find<PopupDailyBonus2Camera>()) != null && PopupCameraManager.StackSize > 0, 600f), "daily bonus popup");
		Assert.Equal("FirstScene", Application.loadedLevelName);
		Assert.Equal("Bronze Key", popup.m_textItemName.Text);		// Ie_0001_01
		popup.gameObject.SendMessage("OnYes");		// the popup's root is its camera, named by PopupCameraManager
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");

		TutorialTests.StartFirstScene(true);			// the second start of the day: no daily bonus
		bool shown = false;
		Assert.True(TestHost.Frames(() => (shown |= Find<PopupDailyBonus2Camera>() != null) || Application.loadedLevelName == "MainTitleScene", 600f), "main title again");
		Assert.False(shown);
	}
}
