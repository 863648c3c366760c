// probe
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class AquariumTests
{
	static void Wait(float s) { float t = 0; TestHost.Frames(() => (t += 0.05f) > s); }
	static void Dump(string tag)
	{
		Console.WriteLine("=== " + tag + " gold=" + UserInfo.Data.m_iGold + " cash=" + UserInfo.Data.m_iCash + " main=" + UserInfo.Data.m_strMainAquaID);
		foreach (FishingAquarium a in UserInfo.Data.m_listAquarium) Console.WriteLine("  AQUA " + a.m_strAquariumID + " up=" + a.m_nAquariumUpgrade + " fish=" + a.m_listAquaFish.Count);
	}
	[Fact]
	public void Probe()
	{
		var server = TestHost.Login();
		TestHost.Load("iQuariumV2Scene", 2f);
		Dump("start");
		TestHost.Send("PopupAquaListCamera(Clone)/m_sclAquaList/AquaV2ListItem(Clone)[1]", "OnBuyAqua"); Wait(1);
		TestHost.Send("PopupAquaCamera(Clone)", "OnYesGold"); Wait(1);
		Dump("bought");
		TestHost.Send("PopupAquaListCamera(Clone)/m_sclAquaList/AquaV2ListItem(Clone)[0]", "OnAddSlot"); Wait(1);
		TestHost.Send("PopupAquaCamera(Clone)", "OnYesGold"); Wait(1);
		Dump("slot");
		TestHost.Send("PopupAquaListCamera(Clone)/m_sclAquaList/AquaV2ListItem(Clone)[1]", "OnMainAqua"); Wait(1);
		Dump("main");
		TestHost.Send("PopupAquaListCamera(Clone)/m_sclAquaList/AquaV2ListItem(Clone)[0]", "OnEnterAqua"); Wait(2);
		TestHost.Send("iQuariumV2UICamera/m_sclFishList/FishListItem(Clone)[0]", "OnSelect"); Wait(1);
		TestHost.Send("iQuariumV2UICamera", "OnMoveFish"); Wait(1);
		System.IO.File.WriteAllText("/tmp/aqprobe/show.txt", Program.Show());
		TestHost.Send("PopupAquaMoveListCamera(Clone)/m_sclMyAqua/m_objItem(Clone)[1]", "OnButton"); Wait(2);
		Dump("moved");
		TestHost.Send("iQuariumV2UICamera/m_sclFishList/FishListItem(Clone)[0]", "OnSelect"); Wait(1);
		TestHost.Send("iQuariumV2UICamera", "OnSellFish"); Wait(1);
		TestHost.Send("PopupSellCamera(Clone)", "OnYes"); Wait(2);
		Dump("sold");
		Console.WriteLine("SERVER gold=" + server.User.gold + " main=" + server.User.main_aqua_id);
		foreach (var a in server.User.aquariums) Console.WriteLine("  SAQUA " + a.id + " up=" + a.upgrade + " fish=" + a.fish.Count);
		System.IO.File.WriteAllText("/tmp/aqprobe/show2.txt", Program.Show());
	}
}
