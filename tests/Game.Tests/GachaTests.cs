// probe
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GachaTests
{
	static void Wait(float s) { float t = 0; TestHost.Frames(() => (t += 0.05f) > s); }
	static void Dump(string tag) { Console.WriteLine("=== " + tag + " t=" + UserInfo.Data.m_iGachaTicket + " gt=" + UserInfo.Data.m_iGachaGoldTicket + " ct=" + UserInfo.Data.m_iGachaCashTicket + " gold=" + UserInfo.Data.m_iGold + " items=" + UserInfo.Data.m_listItem.Count); foreach (var i in UserInfo.Data.m_listItem) Console.Write(i.m_strItemID + "x" + i.m_iCount + " "); Console.WriteLine(); }
	[Fact]
	public void Probe()
	{
		UserInfo.Instance.Load();
		var server = TestHost.Login();
		TestHost.Load("GachaV2Scene", 2f);
		Dump("start");
		System.IO.File.WriteAllText("/tmp/aqprobe/g1.txt", Program.Show());
		TestHost.Send("GachaV2UICamera/m_gacha3dBoxUI/m_btnBlockArea", "Swipe", "100"); Wait(3);
		Console.WriteLine("FRONT " + Gacha3dBoxCamera.Instance.m_eFrontBox);
		TestHost.Send("GachaV2UICamera", "OnOpenBox"); Wait(3);
		Dump("open1");
		TestHost.Send("GachaV2UICamera", "OnOpenBox"); Wait(3);
		Dump("open2");
		TestHost.Send("GachaV2UICamera", "OnOpenBox"); Wait(3);
		Dump("open3");
		System.IO.File.WriteAllText("/tmp/aqprobe/g2.txt", Program.Show());
	}
}
