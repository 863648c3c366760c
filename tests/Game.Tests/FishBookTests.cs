// Tests of the fish book (PopupFishBookCamera, FishBookMainListItem, FishBookSubListItem, PopupFishBookInfoCamera,
// FishBookInfo, FishBookData, FishingRecord), driven as the Player does it: logged in, the main title's menu, the book.
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FishBookTests
{
	const string Book = "PopupFishBookCamera(Clone)";
	const string Main = Book + "/m_sclListMainFishBook/FishBookMainListItem(Clone)(Clone)";
	const string Page = Book + "/m_sclListSubFishBook/FishBookSubListItem(Clone)(Clone)";
	const string Info = "PopupFishBookInfoCamera(Clone)";

	static void Wait(float s) { float t = 0f; TestHost.Frames(() => (t += 0.05f) > s); }

	static void Send(string path, string method) { TestHost.Send(path, method); Wait(1f); }

	// the login FirstScene makes on a new device (save, login, sync), then the main title's menu
	static GameServer Login()
	{
		GameServer server = TestHost.Login();
		FishingResSyncDevice sync = null;
		PhpManager.Instance.SendRequest(new FishingReqSyncDevice(), (FishingResSyncDevice r) => sync = r);
		Assert.True(TestHost.Frames(() => sync != null));
		TestHost.Load("MainTitleScene", 2f);
		Send("MainTitleScene", "OnMenu");
		return server;
	}

	// the menu's fish book, one main book's pages
	static void OpenPages(int mainBook)
	{
		Send("PopupMenuCamera(Clone)", "OnFishList");
		Send(Main + "[" + mainBook + "]", "OnEnter");
	}

	static string Text(string path) { return Program.FindPath(path).GetComponent<SpriteText>().Text; }

	static FishBookSubListItem.FishBookState State(int page) { return Program.FindPath(Page + "[" + page + "]").GetComponent<FishBookSubListItem>().GetFishBookState(); }

	static void Catch(string fishID, float length)
	{
		FishingReqFishReward req = new FishingReqFishReward();
		req.m_strFishID = fishID;
		req.m_fFishLength = length;
		req.m_strMapID = "M_0001_01";
		FishingResFishReward res = null;
		PhpManager.Instance.SendRequest(req, (FishingResFishReward r) => res = r);
		Assert.True(TestHost.Frames(() => res != null));
	}

	[Fact]
	public void CatchingAPagesFish_CompletesIt_AndItsRewardIsPaidOnce()
	{
		GameServer server = Login();
		OpenPages(1);
		Assert.Equal("???", Text(Page + "[0]/m_arrTextFishName0"));
		Assert.Equal(FishBookSubListItem.FishBookState.Collecting, State(0));

		Catch("Fi_0004_01", 1.205f);
		Send(Book, "OnExit");
		OpenPages(1);
		Assert.Equal(Localization.Get("Fi_0004_01"), Text(Page + "[0]/m_arrTextFishName0"));
		Assert.Equal(FishBookSubListItem.FishBookState.CollectingComplete, State(0));

		FishBookData page = FishBookInfo.Instance.GetFishBookData("FB_0002_01");
		int cash = UserInfo.Data.m_iCash;
		Send(Page + "[0]", "OnReward");
		Assert.Equal(FishBookSubListItem.FishBookState.RewardComplete, State(0));
		Assert.Equal(cash + page.m_iRewardCount, UserInfo.Data.m_iCash);
		Assert.Equal(UserInfo.Data.m_iCash, server.User.cash);
		Assert.True(UserInfo.Instance.IsFishbookComplete("FB_0002_01"));
		Assert.Contains(server.User.fishbook, f => f.id == "FB_0002_01");

		// opened again, the page stays rewarded; the server pays a page once
		Send(Book, "OnExit");
		OpenPages(1);
		Assert.Equal(FishBookSubListItem.FishBookState.RewardComplete, State(0));
		FishingReqEventReward again = new FishingReqEventReward();
		again.m_strEventID = "FB_0002_01";
		FishingResEventReward res = null;
		PhpManager.Instance.SendRequest(again, (FishingResEventReward r) => res = r);
		Assert.True(TestHost.Frames(() => res != null));
		Assert.True(res.IsReturn(FishingResEventReward.ReturnCode_Fail_AlreadyExists));
		Assert.Equal(cash + page.m_iRewardCount, server.User.cash);
	}

	[Fact]
	public void ACaughtFish_ShowsItsBestSize_AndTheTopRecord()
	{
		Login();
		OpenPages(0);
		Assert.Equal(FishBookSubListItem.FishBookState.RewardComplete, State(0));
		Assert.Equal(Localization.Get("Fi_0003_01"), Text(Page + "[0]/m_arrTextFishName2"));

		Send(Page + "[0]", "OnFishInfo3");
		Assert.Equal(Localization.Get("Fi_0003_01"), Text(Info + "/m_textTitle"));
		Assert.Equal(Localization.GetLengthOfFish(0.552f), Text(Info + "/m_textMyBestRecord"));
		// bass_bob's, from the server's answer
		Assert.True(TestHost.Frames(() => Text(Info + "/m_textBestLength") == Localization.GetLengthOfFish(0.61f)), Text(Info + "/m_textBestLength"));
	}

	[Fact]
	public void AnUncaughtFish_ShowsAsUnknown_ThenAnotherFishsDetailOpens()
	{
		Login();
		OpenPages(0);
		Assert.Equal("???", Text(Page + "[1]/m_arrTextFishName0"));
		Assert.Equal(FishBookSubListItem.FishBookState.Collecting, State(1));

		Send(Page + "[1]", "OnFishInfo1");
		Assert.Equal("???", Text(Info + "/m_textTitle"));
		Assert.Equal("---", Text(Info + "/m_textMyBestRecord"));
		Assert.True(Program.FindPath(Info).activeInHierarchy);			// no top record: only the best user's picture is hidden

		// closed, the book opens the next detail
		Send(Info, "OnNo");
		Assert.True(TestHost.Frames(() => Program.FindPath(Info) == null, 5f), "detail closed");
		Send(Page + "[0]", "OnFishInfo3");
		Assert.Equal(Localization.Get("Fi_0003_01"), Text(Info + "/m_textTitle"));
	}

	[Fact]
	public void Records_KeepTheBestSize_AndBooksCountTheirFish()
	{
		TestHost.Start();
		FishingRecord r = new FishingRecord();
		r.m_strFishID = "Fi_0005_01"; r.m_fFishLength = 0.5f; r.m_strDate = "20170601";
		UserInfo.Instance.AppendFish(r);
		FishingRecord shorter = new FishingRecord();
		shorter.m_strFishID = "Fi_0005_01"; shorter.m_fFishLength = 0.4f; shorter.m_strDate = "20170602";
		UserInfo.Instance.AppendFish(shorter);
		Assert.Single(UserInfo.Data.m_listRecord);
		Assert.Equal(0.5f, UserInfo.Data.m_listRecord.At(0).m_fFishLength);
		FishingRecord longer = new FishingRecord();
		longer.m_strFishID = "Fi_0005_01"; longer.m_fFishLength = 0.6f; longer.m_strDate = "20170603";
		UserInfo.Instance.AppendFish(longer);
		Assert.Equal(0.6f, UserInfo.Data.m_listRecord.At(0).m_fFishLength);

		// one of the two fish of FB_0001_02: counted, not complete; the main book sums its pages
		FishBookInfo.Instance = new FishBookInfo();
		FishBookInfo.Instance.Init();
		Assert.Equal(1, FishBookInfo.Instance.GetDataParam("FB_0001_02").m_iGotFishCount);
		Assert.False(FishBookInfo.Instance.IsComplete("FB_0001_02"));
		int sum = 0;
		foreach (FishBookData d in GameData.ListFishBook)
		{
			FishBookDataParam p = FishBookInfo.Instance.GetDataParam(d.m_strFishBookID);
			if (d.m_iIdx > 0 && p.m_strMainBookID == "FB_0001") sum += p.m_iGotFishCount;
		}
		Assert.Equal(sum, FishBookInfo.Instance.GetDataParam("FB_0001").m_iGotFishCount);

		FishingRecord other = new FishingRecord();
		other.m_strFishID = "Fi_0006_01"; other.m_fFishLength = 0.7f; other.m_strDate = "20170603";
		UserInfo.Instance.AppendFish(other);
		FishBookInfo.Instance.UpdateFishBook("Fi_0006_01");		// as the landing does: the main book has a new complete page
		Assert.True(FishBookInfo.Instance.IsExistNewComplete("FB_0001"));
		FishBookInfo.Instance.Init();
		Assert.True(FishBookInfo.Instance.IsComplete("FB_0001_02"));
		Assert.True(FishBookInfo.Instance.IsExistNewComplete("FB_0001"));
		Assert.False(FishBookInfo.Instance.IsRewardComplete("FB_0001_02"));
	}
}
