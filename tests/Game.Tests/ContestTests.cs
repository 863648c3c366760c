// Tests of contests and rankings (ContestInfo, PopupContestCamera, PopupContestItem, PopupContestRankingCamera,
// PopupRankingCamera), driving the game's own code with the server stand-in in-process.
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class ContestTests
{
	const string MapID = "M_0001_04";		// the first region's contest location, a map of its own

	// a Hub member logged in (FirstScene's login asks for the live data: the contests)
	static GameServer Login()
	{
		GameServer server = FriendTests.Login();
		MapInfo.m_strMapID = MapID;
		return server;
	}

	// the world map by the main title's boat, a page back to the first region, its contest location
	static PopupContestCamera OpenContests()
	{
		TestHost.Send("MainTitleScene", "OnGo");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "WorldMapScene", 5f), "world map");
		TestHost.Frames(() => false, 1f);
		TestHost.Send("WorldMapUI", "TapPrevMapButton");
		TestHost.Frames(() => false, 1f);
		TestHost.Send("WorldMapUI", "TapMap04Button");
		TestHost.Frames(() => false, 0.5f);
		PopupContestCamera popup = ShopTests.Showing<PopupContestCamera>();
		Assert.NotNull(popup);
		return popup;
	}

	// the rank an item shows: a frame for the first three, else its text
	static string Rank(PopupContestRankingItem i)
	{
		int shown = (int)EditLayer.UITop;
		return i.m_imgRank1.gameObject.layer == shown ? "1" : i.m_imgRank2.gameObject.layer == shown ? "2" : i.m_imgRank3.gameObject.layer == shown ? "3" : i.m_textRank.Text;
	}

	static string Rank(PopupRankingItem i)
	{
		int shown = (int)Layer.UIName;
		return i.m_imgRank1.gameObject.layer == shown ? "1" : i.m_imgRank2.gameObject.layer == shown ? "2" : i.m_imgRank3.gameObject.layer == shown ? "3" : i.m_textRank.Text;
	}

	static List<PopupContestRankingItem> ShowRanking(PopupContestItem item)
	{
		item.SendMessage("OnButtonTap");
		TestHost.Frames(() => false, 1f);
		PopupContestRankingCamera ranking = FriendTests.Last<PopupContestRankingCamera>();
		Assert.NotNull(ranking);
		List<PopupContestRankingItem> rows = FriendTests.All<PopupContestRankingItem>().FindAll(i => i.transform.parent == ranking.m_list.transform);
		return rows;
	}

	[Fact]
	public void AContestOpenNow_IsShownWithItsRule_AndItsDetail()
	{
		GameServer server = Login();
		try
		{
			FishingContest open = ContestInfo.GetCurrentContestData(MapID);
			Assert.Equal("CT_0001", open.m_strID);
			Assert.True(ContestInfo.CheckPlayingContest(open));

			PopupContestCamera popup = OpenContests();
			Assert.Equal(string.Format("{0} {1}", Localization.Get(open.m_strFishID), Localization.Get("#ContestRule" + open.m_strRuleID)), popup.m_contestItem1.m_textContestTitle.Text);
			Assert.Equal(Localization.Get("#PopupGofishingButton"), popup.m_contestItem1.m_textButtonName.Text);
			Assert.Equal("00:00 - 00:00", popup.m_contestItem1.m_textContestTime.Text);

			popup.SendMessage("OnChangeContestResult");
			popup.SendMessage("OnChangeContestSchedule");
			TestHost.Frames(() => false, 0.3f);
			popup.m_contestItem1.SendMessage("OnButtonTap");	// the contest's detail
			TestHost.Frames(() => false, 0.5f);
			Assert.NotNull(FriendTests.Last<PopupContestInfoCamera>());
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AFishLandedOnTheMapOfAHeldContest_EntersIt_IfItIsTheContestsFish()
	{
		GameServer server = Login();
		try
		{
			// the contest's detail, its enter button: fishing on the contest's map
			PopupContestCamera popup = OpenContests();
			popup.m_contestItem1.SendMessage("OnButtonTap");
			TestHost.Frames(() => false, 1f);
			FriendTests.Last<PopupContestInfoCamera>().SendMessage("OnEnterContest");
			InGameProc proc = null;
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene" && (proc = Singleton<InGameProc>.Instance) != null
				&& proc.m_eLoadingState == LOADING_STATE.PostLoadComplete && proc.m_eFishingState == FISHING_STATE.Ready, 30f), "ready");
			Assert.Equal(MapID, MapInfo.currentMap.m_strID);
			string fish = ContestInfo.GetCurrentContestData(MapID).m_strFishID;	// a Bluegill; the map has Perch and others too
			PopupLandingSuccessCamera landed = null;
			for (int i = 0; i < 8; i++)
			{
				landed = FishingTests.Land(proc);
				if (landed.m_strSetFishID == fish) break;
				landed.gameObject.SendMessage("OnSell");					// another fish is reported too, and enters nothing
				Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 15f), "ready");
				Assert.DoesNotContain(server.User.contests[0].entries, e => e.hub_uid == server.User.hub_uid);
			}
			Assert.Equal(fish, landed.m_strSetFishID);
			float length = landed.m_fSetFishLen;
			landed.gameObject.SendMessage("OnSell");					// the catch is reported with the contest held on the map
			Assert.True(TestHost.Frames(() => server.User.contests[0].entries.Exists(e => e.hub_uid == server.User.hub_uid), 10f), "entered");
			Assert.Equal(length, server.User.contests[0].entries.Find(e => e.hub_uid == server.User.hub_uid).value);
			Assert.Equal(3, server.User.contests[0].entries.Count);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void ARunningContestsRanking_ListsTheStoredEntriesInOrder()
	{
		GameServer server = Login();
		try
		{
			// the results tab lists the contest being held first, with its ranking button
			PopupContestCamera popup = OpenContests();
			popup.SendMessage("OnChangeContestResult");
			TestHost.Frames(() => false, 0.3f);
			Assert.Equal(Localization.Get("#ContestRankingButton"), popup.m_contestItem1.m_textButtonName.Text);
			List<PopupContestRankingItem> rows = ShowRanking(popup.m_contestItem1);
			Assert.Equal(new[] { "1", "2" }, rows.ConvertAll(Rank).ToArray());
			Assert.Equal(new[] { 0.385f, 0.21f }.Select(v => Localization.GetLengthOfFish(v)).ToArray(), rows.ConvertAll(r => r.m_textPoint.Text).ToArray());
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AFinishedContest_ShowsAsClosed_WithItsRanking()
	{
		GameServer server = Login();
		try
		{
			FishingContest closed = UserInfo.ListContest.Find(c => c.m_strID == "CT_0002");
			Assert.False(ContestInfo.CheckPlayingContest(closed));
			Assert.True(ContestInfo.GetContestEndDate(closed) <= DateTime.Now);

			PopupContestCamera popup = OpenContests();
			popup.SendMessage("OnChangeContestResult");
			TestHost.Frames(() => false, 0.3f);
			PopupContestItem item = popup.m_contestItem2;		// after the contest being held
			Assert.Equal(Localization.Get("#ContestResultButton"), item.m_textButtonName.Text);

			List<PopupContestRankingItem> rows = ShowRanking(item);
			Assert.Equal(new[] { 6, 4 }.Select(v => Localization.Get("#ContestRecordRuleCount", v)).ToArray(), rows.ConvertAll(r => r.m_textPoint.Text).ToArray());
			Assert.Equal("2", Rank(FriendTests.Last<PopupContestRankingCamera>().m_myitem));
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void ThePointRanking_ListsUsersByPoints_WithTheUsersOwnRank()
	{
		GameServer server = Login();
		try
		{
			TestHost.Send("MainTitleScene", "OnGo");			// the world map's ranking button
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "WorldMapScene", 5f), "world map");
			TestHost.Frames(() => false, 1f);
			TestHost.Send("WorldMapUI", "TapRanking");
			TestHost.Frames(() => false, 1f);
			PopupRankingCamera ranking = FriendTests.Last<PopupRankingCamera>();
			List<PopupRankingItem> rows = FriendTests.All<PopupRankingItem>().FindAll(i => i.transform.parent == ranking.m_list.transform);
			List<long> points = new List<long> { server.User.point };
			foreach (StoredFriend f in server.User.friends) points.Add(f.point);
			foreach (StoredFriend f in server.User.others) points.Add(f.point);
			points.Sort((a, b) => b.CompareTo(a));
			Assert.Equal(points.ConvertAll(p => string.Format("{0:n0}", p)).ToArray(), rows.ConvertAll(r => r.m_textPoint.Text).ToArray());
			Assert.Equal((points.IndexOf(server.User.point) + 1).ToString(), Rank(ranking.m_myitem));
		}
		finally { server.Stop(); }
	}
}
