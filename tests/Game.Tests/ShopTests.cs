// Tests of the shop (PopupShopV7Camera and its detail, SendBuyItem -> FishingReqBuyCashItem -> PhpManagerProc), driving
// the game's own code as the Player joins it: the main title's menu opens the bag, the shop tab, an item, its buy button.
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ShopTests
{
	const string Shop = "PopupShopV7Camera(Clone)";

	static void Wait(float s) { float t = 0f; TestHost.Frames(() => (t += 0.05f) > s); }

	// what the screen shows for a text key
	internal static string Shown(string key) { return SpriteText.Localize != null ? SpriteText.Localize(key) : key; }

	// logged in (with the stored user first changed by `before`): main title -> menu -> my bag, then the shop box on
	// the tab of the category
	internal static GameServer OpenShop(string tab, Action<StoredUser> before = null)
	{
		GameServer server = TestHost.Login(before);
		TestHost.Load("MainTitleScene");
		TestHost.Send("MainTitleScene", "OnMenu");
		Wait(0.5f);
		TestHost.Send("PopupMenuCamera(Clone)", "OnMyBag");
		Wait(1f);
		if (tab != null)
		{
			TestHost.Send(Shop, "OnShop");
			TestHost.Send(Shop, tab);
			Wait(0.5f);
		}
		return server;
	}

	// touches the list item that shows itemID (the items of the list all carry their prefab's name)
	internal static void TouchItem(string itemID)
	{
		Transform list = Program.FindPath(Shop + "/m_list").transform;
		int n = 0;
		for (int i = 0; i < list.childCount; i++)
		{
			Transform c = list.GetChild(i);
			if (c.name != "m_prefabItem(Clone)") continue;
			PopupShopV7Item item = c.GetComponent<PopupShopV7Item>();
			if (item.m_data != null && item.m_data.m_strItemID == itemID)
			{
				TestHost.Send(Shop + "/m_list/m_prefabItem(Clone)[" + n + "]", "OnClick");
				Wait(0.5f);
				return;
			}
			n++;
		}
		Assert.Fail("no shop item " + itemID);
	}

	static void Buy(string itemID, string button)
	{
		TouchItem(itemID);
		TestHost.Send(Shop + "/m_detail", button);
		Wait(1f);
	}

	internal static FishingItem Held(string itemID)
	{
		foreach (FishingItem item in UserInfo.Data.m_listItem) if (item.m_strItemID == itemID) return item;
		return null;
	}

	static int CountOf(string itemID)
	{
		int n = 0;
		foreach (FishingItem item in UserInfo.Data.m_listItem) if (item.m_strItemID == itemID) n++;
		return n;
	}

	// the popup of that type that is showing now, or null
	internal static T Showing<T>() where T : Component
	{
		foreach (GameObject root in Engine.Roots)
		{
			if (root == null || !root.activeSelf) continue;
			T[] popups = root.GetComponentsInChildren<T>();      // (a placeholder adds what GetComponentInChildren asks)
			if (popups.Length > 0) return popups[0];
		}
		return null;
	}

	// the simple popup's text that is showing now, or null
	internal static string PopupText()
	{
		PopupCamera popup = Showing<PopupCamera>();
		return popup != null ? popup.m_textContents.Text : null;
	}

	[Fact]
	public void BuyWithGoldAndWithCash_PaysTheListedPrice_AndAddsTheItem()
	{
		GameServer server = OpenShop("OnRod");
		try
		{
			int gold = UserInfo.Data.m_iGold, cash = UserInfo.Data.m_iCash;
			ItemRodData rod = GameData.GetItemRod("Ro_0002_01");
			ItemBaitData lure = GameData.GetItemBait("Ba_0003_01");
			Assert.True(rod.m_iBuyGold > 0 && lure.m_iBuyCash > 0);
			int rods = CountOf(rod.m_strID);

			Buy(rod.m_strID, "OnBuyGold");
			Assert.Equal(gold - rod.m_iBuyGold, UserInfo.Data.m_iGold);
			Assert.Equal(cash, UserInfo.Data.m_iCash);
			Assert.Equal(rods + 1, CountOf(rod.m_strID));         // a rod is a piece of its own
			Assert.NotNull(Showing<PopupRodOptionCamera>());        // the new rod's options are shown
			Wait(1.5f);
			Assert.Equal(string.Format("{0:n0}", UserInfo.Data.m_iGold), TopbarCommonUI.Instance.m_textGold.Text);	// the shop's top bar

			TestHost.Send(Shop + "/m_detail", "OnClose");
			TestHost.Send(Shop, "OnLure");
			Wait(0.5f);
			Buy(lure.m_strID, "OnBuyCash");
			Assert.Equal(gold - rod.m_iBuyGold, UserInfo.Data.m_iGold);
			Assert.Equal(cash - lure.m_iBuyCash, UserInfo.Data.m_iCash);
			FishingItem bought = Held(lure.m_strID);
			Assert.NotNull(bought);
			Assert.Equal(lure.m_iCount, bought.m_iCount);
			Wait(1.5f);
			Assert.Equal(string.Format("{0:n0}", UserInfo.Data.m_iCash), TopbarCommonUI.Instance.m_textCash.Text);

			// the server keeps the same
			Assert.Equal(UserInfo.Data.m_iGold, server.User.gold);
			Assert.Equal(UserInfo.Data.m_iCash, server.User.cash);
			Assert.Equal(bought.m_iCount, server.User.GetItem(bought.m_nItemUID).count);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void ABoughtReel_IsComparedWithTheEquippedReelAndItsUpgrade()
	{
		// equipped: the same reel at upgrade 5 (damage 2), beside the rod at upgrade 0; the new one has damage 1
		long uid = 0;
		GameServer server = OpenShop("OnReel", u => uid = u.AddItem("Re_0002_01", 100, "", 5).uid);
		try
		{
			UserInfo.Instance.Equip(uid);
			Buy("Re_0002_01", "OnBuyGold");
			Assert.Equal("-1\n", Showing<PopupRodOptionCamera>().m_textItemAttrValue[1].Text);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void TheWorldMapTopBar_ShowsTheMoney_AndTheCashLeftAfterBuyingEnergy()
	{
		GameServer server = TestHost.Login();
		try
		{
			bool live = false;
			PhpManager.Instance.SendRequest(new FishingReqSyncLive(), delegate(FishingResSyncLive res) { LiveServiceInfo.Swap(); live = true; });
			Assert.True(TestHost.Frames(() => live), "live data");
			TestHost.Load("WorldMapScene");
			TopbarV2UI bar = TopbarV2UI.Instance;
			Assert.Equal(string.Format("{0:n0}", UserInfo.Data.m_iGold), bar.m_textGold.Text);
			Assert.Equal(string.Format("{0:n0}", UserInfo.Data.m_iCash), bar.m_textCash.Text);

			// the top bar's energy shop: bought with cash, closed, the bar counts to what is left
			int cash = UserInfo.Data.m_iCash;
			bar.gameObject.SendMessage("OnBuyEnergy");
			Wait(0.5f);
			FriendTests.Last<PopupEnergyV2Camera>().m_arrItemScript[1].gameObject.SendMessage("OnBuy");
			Assert.True(TestHost.Frames(() => UserInfo.Data.m_iCash != cash, 5f), "bought");
			Wait(2f);
			Assert.Equal(string.Format("{0:n0}", UserInfo.Data.m_iCash), bar.m_textCash.Text);
			Assert.Equal(string.Format("{0}/{1}", UserInfo.Data.m_iEnergy, 15), bar.m_textEnergy.Text);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void NotEnoughGoldOrCash_ShowsTheShortagePopup_AndChangesNothing()
	{
		GameServer server = OpenShop("OnRod");
		try
		{
			server.User.gold = 10;
			server.User.cash = 1;
			UserInfo.Data.m_iGold = 10;
			UserInfo.Data.m_iCash = 1;
			int items = UserInfo.Data.m_listItem.Count, serverItems = server.User.items.Count;

			Buy("Ro_0002_01", "OnBuyGold");
			Assert.Equal(Shown("#BuyWaitFail_NotEnoughGold"), PopupText());
			Showing<PopupCamera>().gameObject.SendMessage("OnNo");     // not to the gold shop
			Wait(1f);
			Assert.Null(PopupText());

			TestHost.Send(Shop + "/m_detail", "OnClose");
			TestHost.Send(Shop, "OnLure");
			Wait(0.5f);
			Buy("Ba_0003_01", "OnBuyCash");
			Assert.Equal(Shown("#BuyWaitFail_NotEnoughCash"), PopupText());

			Assert.Equal(10, UserInfo.Data.m_iGold);
			Assert.Equal(1, UserInfo.Data.m_iCash);
			Assert.Equal(items, UserInfo.Data.m_listItem.Count);
			Assert.Equal(10, server.User.gold);
			Assert.Equal(1, server.User.cash);
			Assert.Equal(serverItems, server.User.items.Count);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void FullBag_ShowsTheFullSlotPopup_AndSendsNothing()
	{
		GameServer server = OpenShop("OnRod");
		try
		{
			UserInfo.Data.m_iSlotRod = UserInfo.Data.m_listItem.Count;
			int gold = server.User.gold, serverItems = server.User.items.Count;

			Buy("Ro_0002_01", "OnBuyGold");
			Assert.Equal(Shown("#GachaFullSlotMsg"), PopupText());
			Assert.Equal(gold, server.User.gold);
			Assert.Equal(serverItems, server.User.items.Count);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void BuyingALineAlreadyHeld_AddsToItsCount()
	{
		GameServer server = OpenShop("OnLine");
		try
		{
			ItemLineData line = GameData.GetItemLine("Li_0002_01");
			FishingItem held = Held(line.m_strID);
			Assert.NotNull(held);
			int count = held.m_iCount, items = UserInfo.Data.m_listItem.Count;

			Buy(line.m_strID, "OnBuyGold");
			Assert.Equal(items, UserInfo.Data.m_listItem.Count);
			Assert.Equal(count + line.m_iCount, UserInfo.Instance.GetItem(held.m_nItemUID).m_iCount);
			Assert.Equal(count + line.m_iCount, server.User.GetItem(held.m_nItemUID).count);
		}
		finally { server.Stop(); }
	}

	// ---- the cash and gold shops (PopupCashV2Camera, PopupCashV2Item: in-app billing -> FishingReqPurchaseEnd2)

	// the shop open, the billing (which FirstScene's plug-ins start) answering paid or not from the program's start
	static GameServer OpenWithBilling(bool paid = false)
	{
		GameServer server = OpenShop(null, user => DRATADEXInAppPlugin.TestAnswerPaid = paid);
		Assert.True(InAppCallBack.IsStoreInit, "billing");
		return server;
	}

	// opens the cash (or gold) shop from the shop's top bar and touches the product of that order
	static InappShopInfo BuyInApp(bool cash, int order)
	{
		TestHost.Send(Shop, cash ? "OnBuyCash" : "OnBuyGold");
		Wait(0.5f);
		InappShopInfo product = InappShopInfo.InstanceList.Find(i => i.Order == order && (cash ? i.CashBase : i.GoldBase) > 0);
		TestHost.Send("PopupCashV2Camera(Clone)/m_arrItemScript" + order + (order == 0 ? "[1]" : ""), "OnBuy");
		Wait(2f);
		return product;
	}

	[Fact]
	public void InAppPurchase_Unpaid_AddsNoCash_AndSaysSo()
	{
		GameServer server = OpenWithBilling();
		try
		{
			Assert.False(DRATADEXInAppPlugin.TestAnswerPaid);
			int cash = UserInfo.Data.m_iCash, gold = UserInfo.Data.m_iGold;

			BuyInApp(true, 1);
			Assert.Equal(Shown("#BuyWaitFail"), PopupText());
			Assert.Equal(cash, UserInfo.Data.m_iCash);
			Assert.Equal(cash, server.User.cash);
			Assert.Equal(gold, server.User.gold);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void InAppPurchase_Paid_GetsTheCashAndTheGoldThroughTheServersAnswer()
	{
		GameServer server = OpenWithBilling(true);
		try
		{
			int cash = UserInfo.Data.m_iCash, gold = UserInfo.Data.m_iGold;

			InappShopInfo pearls = BuyInApp(true, 1);
			Assert.Equal(cash + pearls.CashBase + pearls.CashBonus1, UserInfo.Data.m_iCash);
			Assert.Null(Showing<PopupCashV2Camera>());        // bought: the shop closes

			InappShopInfo coins = BuyInApp(false, 2);
			Assert.Equal(gold + coins.GoldBase + coins.GoldBonus1, UserInfo.Data.m_iGold);
			Assert.Equal(cash + pearls.CashBase + pearls.CashBonus1, UserInfo.Data.m_iCash);

			Assert.Equal(UserInfo.Data.m_iCash, server.User.cash);
			Assert.Equal(UserInfo.Data.m_iGold, server.User.gold);
		}
		finally { server.Stop(); }
	}
}
