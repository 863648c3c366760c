// Tests of friends and social (Hub2Manager with the Hub stand-in, PopupFriendV3Camera, PopupFriendV3InviteCamera,
// PopupFriendV2ReceivedItem, PopupFriendV3InfoCamera), driving the game's own code with the server stand-in in-process.
using System;
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class FriendTests
{
	// logged in, then made a Hub member as a guest does it: the main title's friend button (a guest's friend list), its Hub
	// button; the game starts FirstScene again (the member's save is new: the tutorial skipped again), whose login loads
	// the member's friends and the requests it received
	internal static GameServer Login()
	{
		TestHost.Login();
		TestHost.Send("MainTitleScene", "OnFriendInvitation");
		TestHost.Frames(() => false, 1f);
		TestHost.Send("PopupFriendV3Camera(Clone)", "OnHub");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "FirstScene", 10f), "first scene");
		TestHost.MainTitle();
		GameServer server = TestHost.SkipTutorial();
		Assert.False(Hub2Manager.Instance.IsGuest);
		return server;
	}

	internal static T Last<T>() where T : Component
	{
		T found = null;
		foreach (GameObject root in Engine.Roots)
			if (root != null)
				foreach (Component c in root.GetComponentsInChildren<Component>(true))
					if (c is T) found = (T)c;
		return found;
	}

	internal static List<T> All<T>() where T : Component
	{
		List<T> found = new List<T>();
		foreach (GameObject root in Engine.Roots)
			if (root != null)
				foreach (Component c in root.GetComponentsInChildren<Component>(true))
					if (c is T) found.Add((T)c);
		return found;
	}

	// the main title's friend button, which opens the invite popup for a Hub member, on the tab the player picks
	static PopupFriendV3InviteCamera OpenInvite(string tab)
	{
		TestHost.Send("MainTitleScene", "OnFriendInvitation");
		TestHost.Frames(() => false, 0.5f);
		PopupFriendV3InviteCamera invite = ShopTests.Showing<PopupFriendV3InviteCamera>();
		Assert.NotNull(invite);
		if (tab != null) invite.SendMessage(tab);
		TestHost.Frames(() => false, 0.3f);
		return invite;
	}

	// the friend list: the invite popup's back button (the invite popup opened first from the main title)
	static PopupFriendV3Camera OpenFriendList()
	{
		PopupFriendV3InviteCamera invite = ShopTests.Showing<PopupFriendV3InviteCamera>() ?? OpenInvite(null);
		invite.SendMessage("OnBack");
		TestHost.Frames(() => false, 1.5f);
		return ShopTests.Showing<PopupFriendV3Camera>();
	}

	static PopupFriendV3InfoCamera OpenInfo(string strHubID)
	{
		PopupFriendV3Item item = All<PopupFriendV3Item>().Find(i => i.GetData() != null && i.GetData().hub_id == strHubID);
		Assert.NotNull(item);
		item.SendMessage("OnDetailInfo");
		TestHost.Frames(() => false, 0.3f);
		return Last<PopupFriendV3InfoCamera>();
	}

	static List<Hub2Friend> HubFriends()
	{
		List<Hub2Friend> friends = null;
		Hub2Manager.Instance.Request_Friends((ok, list) => friends = list);
		Assert.True(TestHost.Frames(() => friends != null, 5f));
		return friends;
	}

	[Fact]
	public void AReceivedRequest_Accepted_ListsTheFriend()
	{
		GameServer server = Login();
		try
		{
			Assert.Equal(new long[] { 5004 }, UserInfo.ListFriendReceive.ConvertAll(r => r.hub_uid).ToArray());
			Assert.Equal(2, UserInfo.ListFriendInGame.Count);

			OpenFriendList().SendMessage("OnGoAddFriend");	// the friend list's "add friend" opens the invite popup
			TestHost.Frames(() => false, 1f);
			PopupFriendV3InviteCamera invite = Last<PopupFriendV3InviteCamera>();
			invite.SendMessage("OnChangeRequestList");
			TestHost.Frames(() => false, 0.3f);
			Last<PopupFriendV2ReceivedItem>().SendMessage("OnAcceptFriend");
			Assert.True(TestHost.Frames(() => UserInfo.ListFriendInGame.Count == 3, 5f), "accepted");

			Assert.Empty(UserInfo.ListFriendReceive);
			Assert.Equal("pike_pam", UserInfo.ListFriendInGame[2].hub_id);
			Assert.NotNull(server.User.friends.Find(f => f.hub_uid == 5004));
			Assert.Contains(HubFriends(), f => f.hub_uid == 5004);		// the Hub keeps the friendship

			OpenFriendList();
			Assert.Contains(All<PopupFriendV3Item>(), i => i.gameObject.activeInHierarchy && i.GetData().hub_id == "pike_pam");
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void ARejectedRequest_IsGone_AndNoFriendIsAdded()
	{
		GameServer server = Login();
		try
		{
			OpenInvite("OnChangeRequestList");
			Last<PopupFriendV2ReceivedItem>().SendMessage("OnRejectFriend");
			Assert.True(TestHost.Frames(() => UserInfo.ListFriendReceive.Count == 0, 5f), "rejected");

			Assert.Equal(2, UserInfo.ListFriendInGame.Count);
			Assert.Null(server.User.friends.Find(f => f.hub_uid == 5004));
			Assert.DoesNotContain(HubFriends(), f => f.hub_uid == 5004);
			List<FriendV2Receive> received = null;
			Hub2Manager.Instance.Request_FriendsReceiveList(list => received = list);
			Assert.True(TestHost.Frames(() => received != null, 5f));
			Assert.Empty(received);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AFriendRemoved_LeavesTheListAndTheServer()
	{
		GameServer server = Login();
		try
		{
			PopupFriendV3Camera list = OpenFriendList();
			Assert.Equal(2, list.m_list.Count);
			OpenInfo("marlin_mia").SendMessage("OnDeleteFriend");
			Assert.True(TestHost.Frames(() => server.User.friends.Find(f => f.hub_uid == 5002) == null, 5f), "removed");
			TestHost.Frames(() => false, 0.3f);
			Assert.Equal(1, list.m_list.Count);

			// removing one who is no friend fails on the server
			PopupFriendV3InfoCamera again = OpenInfo("bass_bob");
			server.User.friends.Clear();
			again.SendMessage("OnDeleteFriend");
			TestHost.Frames(() => false, 1f);
			Assert.Equal(1, list.m_list.Count);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void VisitingAFriendsAquarium_ShowsThatFriendsFish()
	{
		GameServer server = Login();
		try
		{
			OpenFriendList();
			OpenInfo("marlin_mia").SendMessage("OnGoFriendAqua");
			Assert.True(TestHost.Frames(() => AquaInfo.m_bSocialMode, 5f), "visit");
			StoredFriend mia = server.User.GetFriend(5002);
			Assert.Equal(5002, AquaInfo.m_nFriendHubUID);
			Assert.Equal(mia.aqua_fish.ConvertAll(f => f.fish_id).ToArray(),
				new List<FishingAquaFish>(AquaInfo.m_resFriendAqua.m_listAquaFish).ConvertAll(f => f.m_strFishID).ToArray());
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "iQuariumV2Scene", 5f), "aquarium scene");
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void InvitingAHubFriendWhoDoesNotPlay_SendsThroughTheHub()
	{
		GameServer server = Login();
		try
		{
			PopupFriendV3InviteCamera invite = OpenInvite("OnChangeInviteList");
			PopupFriendV2InviteItem tim = All<PopupFriendV2InviteItem>().Find(i => i.GetData() != null && i.GetData().hub_uid == 5005);
			Assert.NotNull(tim);
			tim.SendMessage("OnSelect");
			invite.SendMessage("OnInviteFriendAll");
			TestHost.Frames(() => false, 1f);
			Assert.Equal(ShopTests.Shown("#InviteHubFriendSuccess"), Last<PopupCamera>().m_textContents.Text);
			Assert.True(tim.GetData().send);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void ASearchWithNoResult_ShowsItsMessage()
	{
		GameServer server = Login();
		try
		{
			PopupFriendV3InviteCamera invite = OpenInvite("OnChangeAddList");
			int popups = All<PopupCamera>().Count;

			invite.m_textFieldForAdd.Text = "   ";	// nothing typed: nothing is asked
			invite.SendMessage("OnFindAndAddFriend");
			TestHost.Frames(() => false, 1f);
			Assert.Equal(popups, All<PopupCamera>().Count);

			invite.m_textFieldForAdd.Text = "nobody_here";
			invite.SendMessage("OnFindAndAddFriend");
			Assert.True(TestHost.Frames(() => All<PopupCamera>().Count > popups, 5f), "message");
			Assert.Equal(Localization.Get("#AddFriendWaitFailNotExists"), Last<PopupCamera>().m_textContents.Text);

			// a user the server knows: the request goes to the Hub, which keeps it for that user
			invite.m_textFieldForAdd.Text = "pike_pam";
			invite.SendMessage("OnFindAndAddFriend");
			Assert.True(TestHost.Frames(() => All<PopupCamera>().Count > popups + 1, 5f), "request");
			Assert.Equal(Localization.Get("#RequestAddFriend", "pike_pam"), Last<PopupCamera>().m_textContents.Text);
		}
		finally { server.Stop(); }
	}
}
