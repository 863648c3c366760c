// Tests of the gacha (GachaV2Scene: GachaV2UICamera, Gacha3dBoxCamera, GachaV2ListItem, GachaData/GachaItemData),
// driven as the Player does it: logged in, the scene of the Player's table, a swipe across the boxes, `send ... OnOpenBox`.
using System;
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GachaTests
{
	const string Boxes = "GachaV2UICamera/m_gacha3dBoxUI/m_btnBlockArea";

	static void Wait(float s) { float t = 0f; TestHost.Frames(() => (t += 0.05f) > s); }

	// the login FirstScene makes (the device save first), then the gacha scene
	static GameServer Open(Action<StoredUser> seed = null)
	{
		GameServer server = TestHost.Login(seed);
		TestHost.Load("GachaV2Scene", 2f);
		return server;
	}

	// a swipe to the right brings the ticket box to the front (Cash, Ticket, Gold -> Ticket, Gold, Cash)
	static void SwipeToTicketBox()
	{
		TestHost.Send(Boxes, "Swipe", "100");
		Wait(2f);
		Assert.Equal(GachaBoxName.Ticket, Gacha3dBoxCamera.Instance.m_eFrontBox);
	}

	static void OpenBox() { TestHost.Send("GachaV2UICamera", "OnOpenBox"); Wait(3f); }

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

	static int Count(string itemID)
	{
		int n = 0;
		foreach (FishingItem i in UserInfo.Data.m_listItem) if (i.m_strItemID == itemID) n += i.m_iCount;
		return n;
	}

	[Fact]
	public void TicketBox_WithATicket_SpendsIt_AndGivesOneOfItsItems()
	{
		GameServer server = Open();
		SwipeToTicketBox();
		GachaData box = GameData.GetTicketGacha(UserInfo.Data.m_iLevel);
		Dictionary<string, int> before = new Dictionary<string, int>();
		foreach (GachaItemData i in box.m_listItem) before[i.m_strItemID] = Count(i.m_strItemID);
		int tickets = UserInfo.Data.m_iGachaTicket, cash = UserInfo.Data.m_iCash, gold = UserInfo.Data.m_iGold;

		OpenBox();
		Assert.Equal(tickets - box.m_iTicketPrice, UserInfo.Data.m_iGachaTicket);
		Assert.Equal(UserInfo.Data.m_iGachaTicket, server.User.gacha_ticket);
		Assert.Equal(cash, UserInfo.Data.m_iCash);
		Assert.Equal(gold, UserInfo.Data.m_iGold);

		// exactly one of the box's items grew, within its row's count, on both sides
		List<string> got = new List<string>();
		foreach (GachaItemData i in box.m_listItem)
		{
			int added = Count(i.m_strItemID) - before[i.m_strItemID];
			if (added == 0) continue;
			got.Add(i.m_strItemID);
			Assert.InRange(added, i.m_iMinCount, Math.Max(i.m_iMinCount, i.m_iMaxCount));
			Assert.NotNull(server.User.GetItemByID(i.m_strItemID));
		}
		Assert.Single(got);
	}

	[Fact]
	public void TicketBox_WithoutATicket_AsksForOne_AndGivesNothing()
	{
		GameServer server = Open(user => user.gacha_ticket = 0);
		SwipeToTicketBox();
		int items = UserInfo.Data.m_listItem.Count, serverItems = server.User.items.Count;

		OpenBox();
		Assert.Equal(Localization.Get("#BuyWaitFail_NotEnoughTicket"), PopupText());
		Assert.Equal(0, server.User.gacha_ticket);
		Assert.Equal(items, UserInfo.Data.m_listItem.Count);
		Assert.Equal(serverItems, server.User.items.Count);
		Assert.True(GachaV2UICamera.Instance.m_btnPlayGacha.controlIsEnabled);
	}

	[Fact]
	public void CashBox_InFrontWithoutACashTicket_PaysItsCashPrice_OrAsksForCash()
	{
		GameServer server = Open(user => user.gacha_cash_ticket = 0);
		Assert.Equal(GachaBoxName.Cash, Gacha3dBoxCamera.Instance.m_eFrontBox);
		GachaData box = GameData.GetCashGacha(UserInfo.Data.m_iLevel);
		int cash = UserInfo.Data.m_iCash;

		OpenBox();
		Assert.Equal(cash - box.m_iCashPrice, UserInfo.Data.m_iCash);
		Assert.Equal(UserInfo.Data.m_iCash, server.User.cash);

		server.User.cash = box.m_iCashPrice - 1;
		UserInfo.Data.m_iCash = server.User.cash;
		TestHost.Frames(() => GachaV2UICamera.Instance.m_btnPlayGacha.controlIsEnabled, 10f);
		OpenBox();
		Assert.Equal(Localization.Get("#BuyWaitFail_NotEnoughCash"), PopupText());
		Assert.Equal(box.m_iCashPrice - 1, server.User.cash);
	}

	[Fact]
	public void AFullInventory_RefusesToOpen()
	{
		GameServer server = Open();
		SwipeToTicketBox();
		int slots = UserInfo.Data.m_iSlotRod;
		UserInfo.Data.m_iSlotRod = UserInfo.Data.m_listItem.Count;

		OpenBox();
		UserInfo.Data.m_iSlotRod = slots;
		Assert.Equal(Localization.Get("#GachaFullSlotMsg"), PopupText());
		Assert.Equal(2, server.User.gacha_ticket);
	}
}
