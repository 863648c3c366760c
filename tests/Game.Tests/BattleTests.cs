// Tests of the fishing battle with a friend (PopupFishingBattleCamera, FishingBattleItem, PopupSelectFishCamera,
// PopupFishingBattleDetailCamera, PopupBattleResultCamera, BattleInfo, the in-game battle timer of InGameProc),
// driving the game's own code with the server stand-in in-process.
using System;
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// the main title's battle button
	static PopupFishingBattleCamera OpenBattles()
	{
		TestHost.Send("MainTitleScene", "OnFishingBattle");
		TestHost.Frames(() => false, 1f);
		return FriendTests.Last<PopupFishingBattleCamera>();
	}

	static FishingBattleItem Item(string strHubID)
	{
		FishingBattleItem item = FriendTests.All<FishingBattleItem>().Find(i => i.m_textName.Text == strHubID);
		Assert.NotNull(item);
		return item;
	}

	// from the battle list: an opponent, the select popup's first fish, the start; the game scene loads
	static BattleData StartBattle()
	{
		OpenBattles();
		Item("marlin_mia").SendMessage("OnBattle");			// no battle yet: the fish is chosen first
		TestHost.Frames(() => false, 0.5f);
		string first = GameData.ListBattleData[0].m_strFishID;		// the select popup's first fish
		FishingBattleFishInfo fish = FriendTests.All<FishingBattleFishInfo>().Find(f => f.m_textFishName.Text == Localization.Get(first));
		fish.SendMessage("OnSelectFish");
		TestHost.Frames(() => false, 0.5f);
		PopupFishingBattleDetailCamera detail = FriendTests.Last<PopupFishingBattleDetailCamera>();
		BattleData data = BattleInfo.Instance.GetData();
		Assert.NotNull(data);
		Assert.Equal(data.m_fBaseLength, BattleInfo.Instance.GetFishLength());

		detail.SendMessage("OnBattleStart");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene", 10f), "game scene");
		return data;
	}

	[Fact]
	public void ChoosingAnOpponent_StartsATimedBattleInTheGameScene_ThatEndsWhenTheFightIsOver()
	{
		GameServer server = FriendTests.Login();
		try
		{
			BattleData data = StartBattle();
			Assert.True(InGameInfo.IsBattleMode);
			Assert.Equal(data.m_strMapID, MapInfo.currentMap.m_strID);
			Assert.Equal(data.m_fBaseLength, TargetFishInfo.m_fFishLength);
			Assert.Equal(5002, server.User.fighting_hub_uid);
			Assert.Contains(server.User.battles, b => b.hub_uid == 5002 && b.fish_id == data.m_strFishID);

			// every 10 seconds the game asks the server whether the fight goes on: it does
			TestHost.Frames(() => false, 12f);
			Assert.Equal("InGameScene", Application.loadedLevelName);
			Assert.Null(FriendTests.All<PopupCamera>().Find(p => p.gameObject.activeInHierarchy && p.m_textContents.Text == Localization.Get("ErrorTest")));

			// once the server holds no fight any more, the next check ends the battle: a message, then the main title
			server.User.fighting_hub_uid = 0;
			PopupCamera end = null;
			Assert.True(TestHost.Frames(() => (end = FriendTests.All<PopupCamera>().Find(p => p.m_textContents.Text == Localization.Get("ErrorTest"))) != null, 12f), "end");
			end.SendMessage("OnYes");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 10f), "main");
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void TheBattlesFish_IsTheOneThatBites()
	{
		GameServer server = FriendTests.Login();
		try
		{
			TestHost.InstallPatch(server);
			BattleData data = StartBattle();
			InGameProc proc = Singleton<InGameProc>.Instance;
			Assert.True(TestHost.Frames(() => proc.m_eLoadingState == LOADING_STATE.PostLoadComplete && proc.m_eFishingState == FISHING_STATE.Ready, 30f), "ready: " + proc.m_eLoadingState + " " + proc.m_eFishingState);

			FishingTests.CastAndHook(proc);
			Assert.Equal(data.m_strFishID, TargetFishInfo.currentFish.m_strID);
			Assert.Equal(data.m_fBaseLength, TargetFishInfo.m_fFishLength);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AWonBattle_ShowsItsResult_AndItsRewardGoesToTheMail()
	{
		GameServer server = FriendTests.Login();
		try
		{
			OpenBattles();
			FishingBattleItem bob = Item("bass_bob");				// a battle whose reward waits (seeded: 5 relays on Fi_0006_01)
			Assert.True(bob.m_objBtnReward.activeSelf);
			int mails = server.User.mail.Count;

			bob.SendMessage("OnReward");
			PopupBattleResultCamera result = null;
			Assert.True(TestHost.Frames(() => (result = FriendTests.Last<PopupBattleResultCamera>()) != null, 5f), "result");
			BattleData data = GameData.GetBattleData("Fi_0006_01");
			string reward = data.m_listReward[0].m_strItemID;			// REWARD_COUNT * (5 % 5) relays: the first reward
			Assert.Equal(Localization.Get(reward), result.m_textItemName.Text);
			Assert.Equal(mails + 1, server.User.mail.Count);
			Assert.Equal(reward, server.User.mail[mails].item_id);
			Assert.DoesNotContain(server.User.battles, b => b.hub_uid == 5003);

			// the reward is taken once
			bob.SendMessage("OnReward");
			TestHost.Frames(() => false, 1f);
			Assert.Equal(mails + 1, server.User.mail.Count);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void GivingUp_EndsTheBattle_WithARewardOnlyFromFiveRelays()
	{
		GameServer server = FriendTests.Login();
		try
		{
			server.User.battles.Add(new StoredBattle { hub_uid = 5002, target_hubuid = 5001, state = BattleInfo.STATE_MY_TURN, fish_id = "Fi_0004_01", count = 2 });
			OpenBattles();
			Item("marlin_mia").SendMessage("OnBattle");
			TestHost.Frames(() => false, 0.5f);
			PopupFishingBattleDetailCamera detail = FriendTests.Last<PopupFishingBattleDetailCamera>();
			Assert.Equal(2, BattleInfo.Instance.GetRelayCnt());
			int mails = server.User.mail.Count;

			detail.SendMessage("OnGiveUp");
			TestHost.Frames(() => false, 0.3f);
			PopupCamera ask = FriendTests.Last<PopupCamera>();
			ask.SendMessage("OnYes");
			Assert.True(TestHost.Frames(() => !server.User.battles.Exists(b => b.hub_uid == 5002), 5f), "given up");
			Assert.Equal(mails, server.User.mail.Count);				// under 5 relays: no reward
			Assert.Equal(2, server.User.battle_log[server.User.battle_log.Count - 1].type);
			PopupFishingBattleCamera battles = OpenBattles();
			Assert.NotEmpty(UserInfo.ListFishingBattleLog);
			Assert.True(TestHost.Frames(() => battles.m_sclLastInfo.Count == UserInfo.ListFishingBattleLog.Count, 3f), "each entry of the log listed once");

			// a battle waiting for the friend's turn can't be fought now
			server.User.battles.Add(new StoredBattle { hub_uid = 5002, target_hubuid = 5001, state = 1, fish_id = "Fi_0004_01", count = 3 });
			bool? failed = null;
			PhpManager.Instance.SendRequest(new FishingReqTryFishingBattle { m_nFriendHubUID = 5002, m_strFishID = "Fi_0004_01" }, (FishingResTryFishingBattle res) => failed = res.IsReturnFail);
			Assert.True(TestHost.Frames(() => failed != null, 5f));
			Assert.True(failed.Value);
			Assert.Equal(0, server.User.fighting_hub_uid);
		}
		finally { server.Stop(); }
	}
}
