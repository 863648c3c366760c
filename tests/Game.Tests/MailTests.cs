// Tests of the mail box (MailBoxScene: PopupMailBoxV2Camera, MailBoxV2ListItem, FishingMail, TakeMailItem),
// driven as the Player does it: logged in, the scene of the Player's table, `send <path> <method>`.
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MailTests
{
	const string Popup = "popup 0 PopupMailBoxV2Camera";
	const string Item = Popup + "/m_listMail/m_prefabMailItem(Clone)";
	const string Detail = "popup 1 PopupMailDetailCamera";

	static void Wait(float s) { float t = 0f; TestHost.Frames(() => (t += 0.05f) > s); }

	static void Login()
	{
		FishingResLogin res = null;
		PhpManager.Instance.SendRequest(new FishingReqHubSession(), (FishingResHubSession h) =>
			PhpManager.Instance.SendRequest(new FishingReqLogin(), (FishingResLogin r) => res = r));
		Assert.True(TestHost.Frames(() => res != null));
		Assert.False(res.IsReturnFail);
	}

	// the login FirstScene makes (the device save first), then the mail box scene
	static GameServer Open(Action<StoredUser> seed = null)
	{
		GameServer server = TestHost.Login(seed);
		TestHost.Load("MailBoxScene", 2f);
		return server;
	}

	static SpriteText Text(string path) { return Program.FindPath(path).GetComponent<SpriteText>(); }

	static string PopupText()
	{
		string text = null;
		foreach (GameObject root in Engine.Roots)
		{
			PopupCamera p = root != null ? root.GetComponent<PopupCamera>() : null;
			if (p != null && root.activeInHierarchy) text = p.m_textContents.Text;
		}
		return text;
	}

	static StoredMail ItemMail()
	{
		return new StoredMail { uid = 3003, name = "Fishing Team", contents = "Bait for you", item_id = "Ba_0003_01", count = 5, date = "2017-06-03 10:00:00" };
	}

	[Fact]
	public void ItemMail_IsListed_AndTakingItGivesTheItem()
	{
		GameServer server = Open(user => user.mail.Insert(0, ItemMail()));
		Assert.Equal(3, UserInfo.Mail.Count);
		Assert.Equal("Bait for you", Text(Item + "[0]/m_textMsg").Text);
		Assert.Equal("3", Text(Popup + "/m_textMailCount").Text);

		TestHost.Send(Item + "[0]", "OnTakeItem");
		Wait(1f);
		Assert.DoesNotContain(UserInfo.Mail, m => m.m_nMailUID == 3003);
		Assert.Equal("2", Text(Popup + "/m_textMailCount").Text);
		Assert.DoesNotContain(server.User.mail, m => m.uid == 3003);
		Assert.Equal(5, server.User.GetItemByID("Ba_0003_01").count);
		Assert.False(Program.FindPath(Item + "[0]").GetComponent<MailBoxV2ListItem>().m_btnTakeItem.controlIsEnabled);

		// the answer carries no item: the device has it from the next login
		Login();
		Assert.True(UserInfo.Instance.IsExists("Ba_0003_01"));
	}

	[Fact]
	public void AMailsDetail_TakesItsItem_AndCloses_WithANotice()
	{
		GameServer server = Open(user => user.mail.Insert(0, ItemMail()));
		TestHost.Send(Item + "[0]", "OnSelectItem");
		Wait(1f);
		TestHost.Send(Detail, "OnBtnTake");
		Wait(1f);
		Assert.DoesNotContain(server.User.mail, m => m.uid == 3003);
		Assert.Equal(5, server.User.GetItemByID("Ba_0003_01").count);
		Assert.False(Program.FindPath(Item + "[0]").GetComponent<MailBoxV2ListItem>().m_btnTakeItem.controlIsEnabled);
		Assert.Equal("2", Text(Popup + "/m_textMailCount").Text);		// the box counts it as a take from the list

		Assert.Null(Program.FindPath(Detail));						// taken, the detail closes and says so
		Assert.Equal(ShopTests.Shown("#MAIL_ITEM_GET"), PopupText());
	}

	[Fact]
	public void TakingEveryMail_PaysThem_AndShowsTheEmptyBox()
	{
		GameServer server = Open();
		int gold = server.User.gold, energy = server.User.energy;

		TestHost.Send(Item + "[0]", "OnTakeItem");
		TestHost.Send(Item + "[1]", "OnTakeEnergy");
		Wait(1f);
		Assert.Empty(UserInfo.Mail);
		Assert.False(UserInfo.IsMailExists);
		Assert.Equal(Localization.Get("#MailBox_Empty"), Text(Popup + "/m_textEmpty").Text);
		Assert.Empty(server.User.mail);
		Assert.Equal(gold + 500, server.User.gold);
		Assert.Equal(energy + 1, server.User.energy);
	}

	[Fact]
	public void AnEmptyBox_ShowsItsEmptyState()
	{
		Open(user => user.mail.Clear());
		Assert.Empty(UserInfo.Mail);
		Assert.Equal(0, Program.FindPath(Popup + "/m_listMail").GetComponent<UIScrollList>().Count);
		Assert.Equal(Localization.Get("#MailBox_Empty"), Text(Popup + "/m_textEmpty").Text);
		Assert.Equal("0", Text(Popup + "/m_textMailCount").Text);
	}

	[Fact]
	public void AnItemForAFullInventory_IsRefused_AndTheMailStays()
	{
		GameServer server = Open(user => user.mail.Insert(0, ItemMail()));
		int slots = UserInfo.Data.m_iSlotRod;
		UserInfo.Data.m_iSlotRod = UserInfo.Data.m_listItem.Count;

		TestHost.Send(Item + "[0]", "OnTakeItem");
		Wait(1f);
		UserInfo.Data.m_iSlotRod = slots;
		Assert.Equal(Localization.Get("#GachaFullSlotMsg"), PopupText());
		Assert.Contains(UserInfo.Mail, m => m.m_nMailUID == 3003);
		Assert.Contains(server.User.mail, m => m.uid == 3003);
		Assert.Null(server.User.GetItemByID("Ba_0003_01"));

		// the same refusal met in the mail's detail: its OK opens the shop's bag, as the list's does
		TestHost.Send("popup 1 PopupCamera", "OnEscape");
		TestHost.Send(Item + "[0]", "OnSelectItem");
		Wait(1f);
		UserInfo.Data.m_iSlotRod = UserInfo.Data.m_listItem.Count;
		TestHost.Send(Detail, "OnBtnTake");
		Wait(1f);
		UserInfo.Data.m_iSlotRod = slots;
		Assert.Equal(Localization.Get("#GachaFullSlotMsg"), PopupText());
		TestHost.Send("popup 2 PopupCamera", "OnYes");
		Assert.True(TestHost.Frames(() => ShopInfo.Instance.IsShow));
	}

	[Fact]
	public void MailTheServerNoLongerHolds_FailsWithItsPopup()
	{
		GameServer server = Open();
		server.User.mail.Clear();

		TestHost.Send(Item + "[0]", "OnTakeItem");
		Wait(1f);
		Assert.Equal(Localization.Get("#Fail"), PopupText());
		Assert.Equal(2, UserInfo.Mail.Count);
		Assert.True(Program.FindPath(Item + "[0]").GetComponent<MailBoxV2ListItem>().m_btnTakeItem.controlIsEnabled);
	}
}
