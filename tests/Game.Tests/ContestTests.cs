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
	const string MapID = "M_0001_01";

	// a Hub member logged in (FirstScene's login asks for the live data: the contests)
	static GameServer Login()
	{
		GameServer server = FriendTests.Login();
		MapInfo.m_strMapID = MapID;
		return server;
	}

	// what WorldMapUI opens for a contest location
	static PopupContestCamera OpenContests()
	{
		PopupContestCamera popup = PopupContestCamera.InstantiateAndShow("M_0001_Name");
		TestHost.Frames(() => false, 0.5f);
		return popup;
	}

	// a landed fish on the map, reported as PopupLandingSuccessCamera does (the contest open now on the map)
	static void Catch(string strFishID, float fLength)
	{
		FishingReqFishReward req = new FishingReqFishReward();
		req.m_strFishID = strFishID;
		req.m_fFishLength = fLength;
		req.m_strMapID = MapInfo.currentMap.m_strID;
		FishingContest contest = ContestInfo.GetCurrentContestData(MapInfo.currentMap.m_strID);
		req.m_strContestID = contest != null ? contest.m_strID : string.Empty;
		FishingResFishReward got = null;
		PhpManager.Instance.SendRequest(req, (FishingResFishReward res) => got = res);
		Assert.True(TestHost.Frames(() => got != null, 5f), "fish reward");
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
	public void AContestOpenNow_IsShownWithItsRule_AndACatchOnItsMapEntersItsRanking()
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

			Catch("Fi_0003_01", 0.405f);
			Assert.Equal(0.405f, server.User.contests[0].entries.Find(e => e.hub_uid == server.User.hub_uid).value);
			Catch("Fi_0003_01", 0.3f);		// rule 2: the longest fish counts
			Assert.Equal(0.405f, server.User.contests[0].entries.Find(e => e.hub_uid == server.User.hub_uid).value);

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
	public void TheRanking_ListsTheStoredEntriesInOrder_WithTheUsersOwnRank()
	{
		GameServer server = Login();
		try
		{
			Catch("Fi_0003_01", 0.3f);		// between the two stored entries (0.385, 0.21)
			// the ranking PopupContestItem opens for a contest being held
			PopupContestRankingCamera.InstantiateAndShow("M_0001_Name", ContestInfo.GetCurrentContestData(MapID), () => { });
			TestHost.Frames(() => false, 1f);
			List<PopupContestRankingItem> rows = FriendTests.All<PopupContestRankingItem>().FindAll(i => i.transform.parent == FriendTests.Last<PopupContestRankingCamera>().m_list.transform);
			PopupContestRankingCamera ranking = FriendTests.Last<PopupContestRankingCamera>();
			Assert.Equal(3, rows.Count);
			Assert.Equal(new[] { "1", "2", "3" }, rows.ConvertAll(Rank).ToArray());
			Assert.Equal(new[] { 0.385f, 0.3f, 0.21f }.Select(v => Localization.GetLengthOfFish(v)).ToArray(), rows.ConvertAll(r => r.m_textPoint.Text).ToArray());
			Assert.Equal("2", Rank(ranking.m_myitem));
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AFinishedContest_ShowsAsClosed_AndTakesNoMoreEntries()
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
			PopupContestItem item = popup.m_contestItem1;
			Assert.Equal(Localization.Get("#ContestResultButton"), item.m_textButtonName.Text);

			// a catch sent for the finished contest enters nothing
			int before = server.User.contests[1].entries.Count;
			FishingReqFishReward req = new FishingReqFishReward { m_strFishID = "Fi_0002_01", m_fFishLength = 0.2f, m_strMapID = MapID, m_strContestID = "CT_0002" };
			bool done = false;
			PhpManager.Instance.SendRequest(req, (FishingResFishReward res) => done = true);
			Assert.True(TestHost.Frames(() => done, 5f));
			Assert.Equal(before, server.User.contests[1].entries.Count);

			List<PopupContestRankingItem> rows = ShowRanking(item);
			Assert.Equal(new[] { 6, 4 }.Select(v => Localization.Get("#ContestRecordRuleCount", v)).ToArray(), rows.ConvertAll(r => r.m_textPoint.Text).ToArray());
			Assert.Equal("2", Rank(FriendTests.Last<PopupContestRankingCamera>().m_myitem));
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AContestNotBegun_HasNoRankingYet()
	{
		GameServer server = Login();
		try
		{
			server.User.contests[0].day = 1;
			FishingContest later = UserInfo.ListContest.Find(c => c.m_strID == "CT_0001");
			int popups = FriendTests.All<PopupCamera>().Count;
			bool hidden = false;
			PopupContestRankingCamera.InstantiateAndShow("M_0001_Name", later, () => hidden = true);
			Assert.True(TestHost.Frames(() => hidden, 5f), "not yet");
			Assert.Equal(Localization.Get("#ContestRankingNotYet"), FriendTests.Last<PopupCamera>().m_textContents.Text);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void ThePointRanking_ListsUsersByPoints_WithTheUsersOwnRank()
	{
		GameServer server = Login();
		try
		{
			PopupRankingCamera.InstantiateAndShow(() => { });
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
