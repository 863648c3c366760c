// Tests of equipping and upgrading gear in the bag (PopupShopV7Camera's MyKit box, its detail, PopupUpgradeCamera,
// UserInfo.Equip -> SReqSaveEquip, FishingReqBuyCashItem UPGRADE_ITEM -> PhpManagerProc), as the Player drives them.
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EquipTests
{
	const string Detail = "PopupShopV7Camera(Clone)/m_detail";
	const long RodUID = 1001;     // the stored user's Carbon Rod (Ro_0002_01)

	static void Wait(float s) { float t = 0f; TestHost.Frames(() => (t += 0.05f) > s); }

	// the bag, on the tab of the category, with the item shown in the detail
	static GameServer OpenInBag(string tab, string itemID, Action<StoredUser> before = null)
	{
		GameServer server = ShopTests.OpenShop(null, before);
		TestHost.Send("PopupShopV7Camera(Clone)", tab);
		Wait(0.5f);
		ShopTests.TouchItem(itemID);
		return server;
	}

	// the upgrade popup's buy button (gold asks once more), the upgrade animation to its end, the result closed
	static void Upgrade(bool gold)
	{
		TestHost.Send(Detail, "OnUpgrade");
		// the first upgrade explains itself first (an NPC dialog, its lines touched through), then the upgrade popup
		PopupUpgradeCamera popup = null;
		float sinceTap = 0f;
		TestHost.Frames(() =>
		{
			foreach (GameObject root in Engine.Roots)
				if (root != null && root.GetComponents<PopupUpgradeCamera>().Length > 0) popup = root.GetComponents<PopupUpgradeCamera>()[0];
			NPC_Dialog npc = NPC_Dialog.Instance;
			if (npc != null && npc.gameObject.activeInHierarchy && (sinceTap += 0.05f) > 1.6f) { npc.gameObject.SendMessage("OnYes"); sinceTap = 0f; }
			return popup != null && (npc == null || !npc.gameObject.activeInHierarchy);
		}, 15f);
		Wait(0.5f);
		Assert.NotNull(popup);
		popup.gameObject.SendMessage(gold ? "OnBuyGold" : "OnBuyCash");
		Wait(0.5f);
		if (gold) ShopTests.Showing<PopupCamera>().gameObject.SendMessage("OnYes");
		Wait(8f);
		PopupUpgradeCamera open;
		while ((open = ShopTests.Showing<PopupUpgradeCamera>()) != null)
		{
			open.gameObject.SendMessage("OnClose");     // the result's OK
			Wait(1f);
		}
	}

	[Fact]
	public void EquippingAnotherRodAndLine_ChangesTheFishingGear_AndIsSavedOnTheServer()
	{
		GameServer server = OpenInBag("OnRod", "Ro_0002_01");
		try
		{
			Assert.Equal("Ro_0001_01", EquipInfo.currentRod.m_strID);
			TestHost.Send(Detail, "OnEquip");
			Assert.Equal("Ro_0002_01", EquipInfo.currentRod.m_strID);

			TestHost.Send(Detail, "OnClose");
			TestHost.Send("PopupShopV7Camera(Clone)", "OnLine");
			Wait(0.5f);
			ShopTests.TouchItem("Li_0002_01");
			TestHost.Send(Detail, "OnEquip");
			Assert.Equal("Li_0002_01", EquipInfo.currentLine.m_strID);

			long lineUID = ShopTests.Held("Li_0002_01").m_nItemUID;
			Assert.True(TestHost.Frames(() => server.User.equipment.line_uid == lineUID, 5f), "saved on the server");
			Assert.Equal(RodUID, server.User.equipment.rod_uid);
			Assert.Equal("Ro_0002_01", server.User.equipment.rod_id);
			Assert.Equal("Li_0002_01", server.User.equipment.line_id);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void UpgradingARod_RaisesItsLevel_WithGoldKeepsTheOptions_WithCashRaisesThem()
	{
		GameServer server = OpenInBag("OnRod", "Ro_0002_01", u => u.GetItem(RodUID).attr = "M10/M21/");
		try
		{
			ItemRodData rod = GameData.GetItemRod("Ro_0002_01");
			int gold = UserInfo.Data.m_iGold, cash = UserInfo.Data.m_iCash;

			Upgrade(true);
			FishingItem item = UserInfo.Instance.GetItem(RodUID);
			Assert.Equal(1, item.m_iUpgrade);
			Assert.Equal("M10/M21/", item.m_strAttr);
			Assert.Equal(gold - GameData.GetUpgradeGoldPrice(rod, 1), UserInfo.Data.m_iGold);
			Assert.Equal(cash, UserInfo.Data.m_iCash);

			Upgrade(false);
			item = UserInfo.Instance.GetItem(RodUID);
			Assert.Equal(2, item.m_iUpgrade);
			Assert.Equal("M11/M22/", item.m_strAttr);
			Assert.Equal(cash - GameData.GetUpgradeCashPrice(rod, 2), UserInfo.Data.m_iCash);
			foreach (RodOptionValue v in GameData.ParsingRodOption(item.m_strAttr))
			{
				RodOptionData data = GameData.GetRodOption().Find(o => o.m_strKey == v.key);
				Assert.True(v.val > data.m_fBase);
			}

			StoredItem stored = server.User.GetItem(RodUID);
			Assert.Equal(2, stored.upgrade);
			Assert.Equal("M11/M22/", stored.attr);
			Assert.Equal(UserInfo.Data.m_iGold, server.User.gold);
			Assert.Equal(UserInfo.Data.m_iCash, server.User.cash);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void ARodAtTheTopLevel_CannotBeUpgradedFurther()
	{
		GameServer server = OpenInBag("OnRod", "Ro_0002_01", u => u.GetItem(RodUID).upgrade = 5);
		try
		{
			Assert.False(GameData.CanUpgrade("Ro_0002_01", 6));
			int gold = server.User.gold, cash = server.User.cash;

			TestHost.Send(Detail, "OnUpgrade");
			Wait(1f);
			Assert.Null(ShopTests.Showing<PopupUpgradeCamera>());
			Assert.Equal(5, UserInfo.Instance.GetItem(RodUID).m_iUpgrade);
			Assert.Equal(5, server.User.GetItem(RodUID).upgrade);
			Assert.Equal(gold, server.User.gold);
			Assert.Equal(cash, server.User.cash);
		}
		finally { server.Stop(); }
	}
}
