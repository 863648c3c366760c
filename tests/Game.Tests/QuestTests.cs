// Tests of quests and achievements (QuestInfo, UserInfo.UpdateQuest*, PopupQuestDescCamera, AchievementInfo,
// PopupAchievementCamera), driving the game's own code with the server stand-in in-process.
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class QuestTests
{
	const string MapID = "M_0001_01";

	// logged in (FirstScene loads the quests and achievements after the login packet)
	static GameServer Login()
	{
		GameServer server = TestHost.Login();
		MapInfo.m_strMapID = MapID;
		return server;
	}

	// fish landed on the map until one of strFishID, whose result is left open; the others sold, leaving the quest undone
	static void CatchUntil(InGameProc proc, string strFishID, QuestDataAndParam q)
	{
		for (int i = 0; i < 12; i++)
		{
			PopupLandingSuccessCamera landed = FishingTests.Land(proc);
			if (landed.m_strSetFishID == strFishID) return;
			Assert.False(q.IsComplete);
			landed.gameObject.SendMessage("OnSell");
			Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 15f), "ready: " + proc.m_eFishingState);
		}
		Assert.Fail("no " + strFishID + " landed");
	}

	// the in-game quest button: the map's main quest in its popup
	static PopupQuestDescCamera ShowMainQuest()
	{
		TestHost.Send("InGameEquipUI3", "OnTapMainQuest");
		TestHost.Frames(() => false, 1f);
		PopupQuestDescCamera popup = Shown();
		Assert.NotNull(popup);
		return popup;
	}

	// the quest popup shown now (on the popup stack: its camera named by PopupCameraManager), or null
	internal static PopupQuestDescCamera Shown()
	{
		return FriendTests.All<PopupQuestDescCamera>().Find(p =>
		{
			foreach (Transform c in p.transform) if (c.name.StartsWith("popup ") && c.name.EndsWith(" PopupQuestDescCamera")) return true;
			return false;
		});
	}

	[Fact]
	public void CatchingTheAskedFish_ShowsTheQuestCompleteOverTheResult_AndItsRewardIsPaid()
	{
		GameServer server = FishingTests.EnterMap(true);
		try
		{
			QuestDataAndParam q = QuestInfo.Instance.GetDoingQuest(MapID);
			Assert.Equal("Q_0001_01", q.m_data.m_strID);
			Assert.Equal("Fi_0001_01", q.m_data.m_strPerformTarget);
			Assert.Empty(QuestInfo.Instance.GetCompleteList());
			PopupQuestDescCamera asked = ShowMainQuest();				// the user reads the quest first
			Assert.False(asked.m_btnReward.gameObject.activeSelf);
			asked.SendMessage("OnHide");
			Assert.True(TestHost.Frames(() => Shown() == null, 5f), "quest closed");

			CatchUntil(Singleton<InGameProc>.Instance, "Fi_0001_01", q);
			Assert.True(q.IsComplete);
			Assert.Contains(q, QuestInfo.Instance.GetCompleteList());

			// over the result, while it is still Landing, the completed quests show themselves with their rewards (a daily quest
			// done by the same catches may come first): each taken until the asked one is
			int serverGold = server.User.gold;
			for (int i = 0; i < 4 && q.m_param.m_strParam != QuestInfo.CompleteFlag; i++)
			{
				PopupQuestDescCamera popup = null;
				Assert.True(TestHost.Frames(() => (popup = Shown()) != null, 10f), "quest complete popup");
				Assert.Equal(FISHING_STATE.Landing, Singleton<InGameProc>.Instance.m_eFishingState);
				Assert.True(popup.m_btnReward.gameObject.activeSelf);
				popup.SendMessage("OnReward");
				TestHost.Frames(() => q.m_param.m_strParam == QuestInfo.CompleteFlag || Shown() != popup, 5f);
			}
			Assert.Equal(QuestInfo.CompleteFlag, q.m_param.m_strParam);
			Assert.True(TestHost.Frames(() => server.User.gold >= serverGold + q.m_data.m_iRewardGold, 5f), "reward paid");

			// the next quest of the map is the one being done now
			Assert.Equal("Q_0002_01", QuestInfo.Instance.GetDoingQuest(MapID).m_data.m_strID);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AQuestNotDone_ShowsNoRewardButton()
	{
		GameServer server = FishingTests.EnterMap(true);
		try
		{
			QuestDataAndParam q = QuestInfo.Instance.GetDoingQuest(MapID);
			PopupQuestDescCamera popup = ShowMainQuest();
			Assert.False(q.IsComplete);
			Assert.False(popup.m_btnReward.gameObject.activeSelf);
			Assert.NotEqual(QuestInfo.CompleteFlag, q.m_param.m_strParam);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void SkippingAQuest_PaysItsCashPrice_OrFailsWithoutEnoughCash()
	{
		GameServer server = FishingTests.EnterMap(true);
		try
		{
			QuestDataAndParam q = QuestInfo.Instance.GetDoingQuest(MapID);
			int price = q.m_data.m_iCompleteByCash;

			// not enough cash: the server refuses, the quest stays undone
			server.User.cash = price - 1;
			UserInfo.Data.m_iCash = price - 1;
			PopupQuestDescCamera popup = ShowMainQuest();
			popup.SendMessage("OnSkip");
			TestHost.Frames(() => false, 0.5f);
			PopupBuyCamera buy = FriendTests.Last<PopupBuyCamera>();
			buy.SendMessage("OnYes");
			PopupCamera confirm = FriendTests.Last<PopupCamera>();
			confirm.SendMessage("OnYes");
			TestHost.Frames(() => false, 1f);
			Assert.Equal(price - 1, server.User.cash);
			Assert.NotEqual(QuestInfo.CompleteFlag, q.m_param.m_strParam);

			// enough cash: the price is paid, the quest is done and its reward paid
			server.User.cash = UserInfo.Data.m_iCash = price + 10;
			int gold = server.User.gold;
			popup = Shown();
			popup.SendMessage("OnSkip");
			TestHost.Frames(() => false, 0.5f);
			buy = FriendTests.Last<PopupBuyCamera>();
			buy.SendMessage("OnYes");
			confirm = FriendTests.Last<PopupCamera>();
			confirm.SendMessage("OnYes");
			Assert.True(TestHost.Frames(() => q.m_param.m_strParam == QuestInfo.CompleteFlag, 5f), "skip");
			Assert.Equal(10 + q.m_data.m_iRewardShell, server.User.cash);
			Assert.Equal(10 + q.m_data.m_iRewardShell, UserInfo.Data.m_iCash);
			Assert.Equal(gold + q.m_data.m_iRewardGold, server.User.gold);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void DailyQuests_ArePickedForTheUserLevel_AndRefreshOnANewDay()
	{
		GameServer server = FishingTests.EnterMap(true);
		try
		{
			Assert.True(GameData.GetLevelByExp(UserInfo.Data.m_iExp) < 10);
			for (int i = 0; i < 20; i++)
			{
				QuestInfo.m_bRefreshDaily = true;
				var daily = QuestInfo.Instance.GetDaily();
				Assert.Equal(3, daily.Count);
				Assert.DoesNotContain(daily, q => q.m_data.m_strID == "QD_0004_01");	// for level 10 and up
			}
			Assert.Equal(UnityUtil.GetDate8Now(), UserInfo.Data.m_strDailyQuestDate);

			// progress is kept the same day, and a new day gives fresh quests
			QuestDataAndParam fishing = QuestInfo.Instance.GetDaily().Find(q => q.m_data.m_strID == "QD_0001_01");
			FishingTests.Land(Singleton<InGameProc>.Instance);		// any fish
			Assert.Equal("1", QuestInfo.Instance.GetDaily().Find(q => q.m_data.m_strID == "QD_0001_01").m_param.m_strParam);
			UserInfo.Data.m_strDailyQuestDate = "20000101";
			Assert.Equal(string.Empty, QuestInfo.Instance.GetDaily().Find(q => q.m_data.m_strID == "QD_0001_01").m_param.m_strParam);
			Assert.Equal(UnityUtil.GetDate8Now(), UserInfo.Data.m_strDailyQuestDate);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AnAchievementReached_ShowsItsMessage_AndItsReward()
	{
		GameServer server = Login();
		try
		{
			AchievementData gold = GameData.ListAchievement.Find(a => a.m_strCategory == "gold");
			Assert.False(AchievementInfo.IsNewAchieve());

			AchievementInfo.UpdateAchievementGold(gold.m_iTargetParam - 1);
			Assert.False(AchievementInfo.IsNewAchieve());

			AchievementInfo.UpdateAchievementGold(gold.m_iTargetParam);	// what the gacha and the fish book report
			Assert.Equal(gold.m_iTargetParam, AchievementInfo.GetAchievementCount(gold.m_strGooglePlayID));
			Assert.True(AchievementInfo.IsNewAchieve());	// a reward waits

			AchievementInfo.SetOldCamera("MainMenu");
			TestHost.Load("AchievementScene");
			string screen = Program.Show();
			Assert.Contains(Localization.Get(gold.m_strID + "_BE"), screen);
			Assert.Contains(string.Format("{0}  {1}/{1}", Localization.Get(gold.m_strID), gold.m_iTargetParam), screen);
		}
		finally { server.Stop(); }
	}

	// the quest list the quest buttons open: the daily quests, the first one's title on its row
	static void AssertQuestListShown()
	{
		PopupQuestV2Camera popup = PopupQuestV2Camera.Instance;
		Assert.True(popup.m_DailyQuestPanel.gameObject.activeSelf, "quest list");
		Assert.Equal(ShopTests.Shown("#" + QuestInfo.Instance.GetDaily()[0].m_data.m_strID), popup.m_daily1.m_textTitle.Text);
	}

	[Fact]
	public void EachQuestButton_OpensTheQuestList()
	{
		GameServer server = Login();
		try
		{
			TestHost.Load("MainTitleScene");
			TestHost.Send("MainTitleScene", "OnMenu");
			TestHost.Frames(() => false, 0.5f);
			TestHost.Send("PopupMenuCamera(Clone)", "OnQuest");
			TestHost.Frames(() => false, 1f);
			AssertQuestListShown();

			TestHost.Load("WorldMapScene");
			TestHost.Send("WorldMapUI", "TapQuest");
			TestHost.Frames(() => false, 1f);
			AssertQuestListShown();

			TestHost.Load("WorldMapScene");
			TestHost.Send("WorldMapBottomUI", "OnQuest");
			TestHost.Frames(() => false, 1f);
			AssertQuestListShown();
		}
		finally { server.Stop(); }
	}
}
