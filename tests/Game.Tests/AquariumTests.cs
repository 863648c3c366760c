// Tests of the aquarium (iQuariumV2Scene: PopupAquaListCamera, AquaV2ListItem, PopupAquaCamera, iQuariumProc,
// iQuariumV2UICamera, AquaFishInfo, PopupAquaMoveListCamera/Item, PopupSellCamera), driven as the Player does it:
// logged in, the scene of the Player's table, `send <path> <method>` on the objects it shows.
using System;
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class AquariumTests
{
	const string List = "PopupAquaListCamera(Clone)/m_sclAquaListForGuest/AquaV2ListItem(Clone)";	// a Hub guest's list
	const string FishList = "iQuariumV2UICamera/m_sclFishList/FishListItem(Clone)";
	const string MoveList = "PopupAquaMoveListCamera(Clone)/m_sclMyAqua/m_objItem(Clone)";

	static void Wait(float s) { float t = 0f; TestHost.Frames(() => (t += 0.05f) > s); }

	static void Send(string path, string method) { TestHost.Send(path, method); Wait(1f); }

	// logged in, the main title's aquarium button
	static GameServer Enter(Action<StoredUser> seed = null)
	{
		GameServer server = TestHost.Login(seed);
		TestHost.Send("MainTitleScene", "OnAqua");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "iQuariumV2Scene", 5f), "aquarium");
		Wait(2f);
		return server;
	}

	static FishingAquarium Aqua(string id)
	{
		foreach (FishingAquarium a in UserInfo.Data.m_listAquarium) if (a.m_strAquariumID == id) return a;
		return null;
	}

	static List<long> FishUIDs(FishingAquarium aqua)
	{
		List<long> uids = new List<long>();
		foreach (FishingAquaFish f in aqua.m_listAquaFish) uids.Add(f.m_nAquaFishUID);
		return uids;
	}

	// the text of the popup PopupCamera shows last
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

	[Fact]
	public void CatchMoveBuySlotMainAndSell_AsThePlayerPlaysIt()
	{
		// a fish landed in the game and kept goes into the main aquarium
		GameServer server = FishingTests.EnterMap(true);
		InGameProc proc = Singleton<InGameProc>.Instance;
		List<long> before = FishUIDs(Aqua("Aq_0001_01"));
		FishingTests.Land(proc).gameObject.SendMessage("OnAqua");
		Assert.True(TestHost.Frames(() => Aqua("Aq_0001_01").m_listAquaFish.Count == before.Count + 1, 10f), "kept");
		long fishUID = FishUIDs(Aqua("Aq_0001_01")).Find(uid => !before.Contains(uid));
		Assert.Contains(server.User.GetAquarium("Aq_0001_01").fish, f => f.uid == fishUID);
		Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Ready, 15f), "ready");
		int gold = UserInfo.Data.m_iGold;

		// to the aquarium: the top bar's pause, its world map button, the world map's aquarium button
		TestHost.Frames(() => !UIManager.instance.blockInput, 5f);
		TopbarV2UI.Instance.gameObject.SendMessage("OnPause");
		Wait(1f);
		PopupInGamePauseCamera.Instance.gameObject.SendMessage("OnWorldMap");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "WorldMapScene", 10f), "world map");
		Wait(1f);
		TestHost.Send("WorldMapUI", "TapAqua");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "iQuariumV2Scene", 5f), "aquarium");
		Wait(2f);

		// buy the second aquarium for its gold price (the list's shop item)
		Send(List + "[1]", "OnBuyAqua");
		Send("PopupAquaCamera(Clone)", "OnYesGold");
		Assert.NotNull(Aqua("Aq_0002_01"));
		Assert.Equal(gold - GameData.GetAquarium("Aq_0002_01").m_iGoldPrice, UserInfo.Data.m_iGold);
		Assert.NotNull(server.User.GetAquarium("Aq_0002_01"));
		Assert.Equal(UserInfo.Data.m_iGold, server.User.gold);

		// add slots to the first: its next row is paid, the size grows by 2
		gold = UserInfo.Data.m_iGold;
		Send(List + "[0]", "OnAddSlot");
		Send("PopupAquaCamera(Clone)", "OnYesGold");
		Assert.Equal(12, GameData.GetAquaMaxSize(Aqua("Aq_0001_01")));
		Assert.Equal(gold - GameData.GetAquarium("Aq_0001_02").m_iGoldPrice, UserInfo.Data.m_iGold);
		Assert.Equal(2, server.User.GetAquarium("Aq_0001_01").upgrade);

		// the new one becomes the main aquarium
		Send(List + "[1]", "OnMainAqua");
		Assert.Equal("Aq_0002_01", UserInfo.Data.m_strMainAquaID);
		Assert.Equal("Aq_0002_01", server.User.main_aqua_id);

		// enter the first, pick the caught fish, move it into the new one: it is there, on both sides
		Send(List + "[0]", "OnEnterAqua");
		List<FishingAquaFish> shown = iQuariumV2UICamera.Instance.GetCurrentAquaFishList();
		int idx = shown.FindIndex(f => f.m_nAquaFishUID == fishUID);
		Send(FishList + "[" + idx + "]", "OnSelect");
		Send("iQuariumV2UICamera", "OnMoveFish");
		Send(MoveList + "[1]", "OnButton");
		Wait(1f);
		Assert.Contains(fishUID, FishUIDs(Aqua("Aq_0002_01")));
		Assert.DoesNotContain(fishUID, FishUIDs(Aqua("Aq_0001_01")));
		Assert.Contains(server.User.GetAquarium("Aq_0002_01").fish, f => f.uid == fishUID);
		Assert.DoesNotContain(shown, f => f.m_nAquaFishUID == fishUID);

		// sell the first fish left (grown full: its growth cash): the price the popup shows is paid, it leaves the aquarium
		FishingAquaFish sold = shown[0];
		gold = UserInfo.Data.m_iGold;
		int cash = UserInfo.Data.m_iCash;
		Send(FishList + "[0]", "OnSelect");
		Send("iQuariumV2UICamera", "OnSellFish");
		PopupSellCamera sell = Program.FindPath("PopupSellCamera(Clone)").GetComponent<PopupSellCamera>();
		Assert.False(sell.m_objGold.activeSelf);
		Assert.Equal(Localization.GetRealCurrency(GameData.GetFish(sold.m_strFishID).m_iGrowthCompleteCash), sell.m_textCash.Text);
		Send("PopupSellCamera(Clone)", "OnYes");
		Assert.Equal(gold, UserInfo.Data.m_iGold);
		Assert.Equal(sell.m_textCash.Text, Localization.GetRealCurrency(UserInfo.Data.m_iCash - cash));
		Assert.Equal(UserInfo.Data.m_iGold, server.User.gold);
		Assert.Equal(UserInfo.Data.m_iCash, server.User.cash);
		Assert.DoesNotContain(sold.m_nAquaFishUID, FishUIDs(Aqua("Aq_0001_01")));
		Assert.DoesNotContain(server.User.GetAquarium("Aq_0001_01").fish, f => f.uid == sold.m_nAquaFishUID);
	}

	[Fact]
	public void AFishKeptFromTheResult_GoesIntoTheMainAquarium()
	{
		// two aquariums with room, the second the main one
		GameServer server = FishingTests.EnterMap(true, () => TestHost.Login(u => { u.aquariums.Add(new StoredAquarium { id = "Aq_0002_01" }); u.main_aqua_id = "Aq_0002_01"; }));
		try
		{
			InGameProc proc = Singleton<InGameProc>.Instance;
			PopupLandingSuccessCamera result = FishingTests.Land(proc);
			int first = server.User.GetAquarium("Aq_0001_01").fish.Count;

			result.gameObject.SendMessage("OnAqua");
			Assert.True(TestHost.Frames(() => Aqua("Aq_0002_01").m_listAquaFish.Count == 1, 10f), "not in the main aquarium");
			Assert.Single(server.User.GetAquarium("Aq_0002_01").fish);
			Assert.Equal(first, server.User.GetAquarium("Aq_0001_01").fish.Count);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void MovingIntoAFullOrTheSameAquarium_IsRefusedWithItsPopup()
	{
		GameServer server = Enter(user =>
		{
			StoredAquarium full = new StoredAquarium { id = "Aq_0002_01", upgrade = 1 };
			for (int i = 0; i < 10; i++) full.fish.Add(new StoredAquaFish { uid = 9000 + i, fish_id = "Fi_0001_01", length = 0.2f, date = "20170601120000", gold = 10 });
			user.aquariums.Add(full);
		});
		Assert.Equal(10, Aqua("Aq_0002_01").m_listAquaFish.Count);

		Send(List + "[0]", "OnEnterAqua");
		Send(FishList + "[0]", "OnSelect");
		Send("iQuariumV2UICamera", "OnMoveFish");
		Send(MoveList + "[1]", "OnButton");
		Assert.Equal(Localization.Get("#AquaFullSlotMsg"), PopupText());
		Assert.Equal(2, Aqua("Aq_0001_01").m_listAquaFish.Count);
		Assert.Equal(10, server.User.GetAquarium("Aq_0002_01").fish.Count);

		Send(MoveList + "[0]", "OnButton");
		Assert.Equal(Localization.Get("#AquaCurrentMsg"), PopupText());
		Assert.Equal(2, server.User.GetAquarium("Aq_0001_01").fish.Count);
	}

	[Fact]
	public void BuyingWithoutEnoughGold_IsRefused_AndNothingIsBought()
	{
		GameServer server = Enter(user => user.gold = 100);

		Send(List + "[1]", "OnBuyAqua");
		Send("PopupAquaCamera(Clone)", "OnYesGold");
		Assert.Equal(Localization.Get("#BuyWaitFail_NotEnoughGold"), PopupText());
		Assert.Null(Aqua("Aq_0002_01"));
		Assert.Null(server.User.GetAquarium("Aq_0002_01"));
		Assert.Equal(100, UserInfo.Data.m_iGold);
	}

	[Fact]
	public void AquariumRows_ChainBySize_AndTheLastHasNoUpgrade()
	{
		GameData.Load();
		FishingAquarium aqua = new FishingAquarium();
		aqua.m_strAquariumID = "Aq_0001_01";
		aqua.m_nAquariumUpgrade = 1;
		Assert.Equal(10, GameData.GetAquaMaxSize(aqua));

		AquariumData next = GameData.GetAquaUpgradeData("Aq_0001_01", 10);
		Assert.Equal("Aq_0001_02", next.m_strID);
		Assert.Equal(2, GameData.GetAquaUpgradeNum(next));
		aqua.m_nAquariumUpgrade = GameData.GetAquaUpgradeNum(next);
		Assert.Equal(next.m_iMaxSize, GameData.GetAquaMaxSize(aqua));
		Assert.Null(GameData.GetAquaUpgradeData("Aq_0001_01", next.m_iMaxSize));

		// every buyable aquarium is the first row of its kind
		foreach (AquariumData d in GameData.ListAquarium)
			Assert.Equal(d.m_strBaseID, GameData.GetAquarium(d.m_strBaseID).m_strBaseID);
	}

	[Fact]
	public void SellingAGrowingFish_PaysItsGoldSoFar()
	{
		// a Bluegill of grade 3 put in 2 hours ago: its catch gold and 2 growth steps (60 minutes) of its grade's gold
		GameServer server = Enter(user =>
		{
			user.aquariums[0].fish.Clear();
			user.aquariums[0].fish.Add(new StoredAquaFish { uid = 9100, fish_id = "Fi_0001_01", length = 0.2f, date = DateTime.Now.AddMinutes(-125).ToString("yyyyMMddHHmmss"), gold = 20, grade = 3 });
		});
		int gold = UserInfo.Data.m_iGold, cash = UserInfo.Data.m_iCash;
		int price = 20 + 2 * GameData.GetFish("Fi_0001_01").m_iGoldPerGrowthB;

		Send(List + "[0]", "OnEnterAqua");
		Send(FishList + "[0]", "OnSelect");
		Send("iQuariumV2UICamera", "OnSellFish");
		PopupSellCamera sell = Program.FindPath("PopupSellCamera(Clone)").GetComponent<PopupSellCamera>();
		Assert.Equal(Localization.GetRealCurrency(price), sell.m_textGold.Text);
		Assert.False(sell.m_objCash.activeSelf);
		Send("PopupSellCamera(Clone)", "OnYes");
		Assert.Equal(gold + price, UserInfo.Data.m_iGold);
		Assert.Equal(cash, UserInfo.Data.m_iCash);
		Assert.Equal(gold + price, server.User.gold);
	}
}
