// probe
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FishBookTests
{
	static void Wait(float s) { float t = 0; TestHost.Frames(() => (t += 0.05f) > s); }
	[Fact]
	public void Probe()
	{
		GameData.Load();
		UserInfo.Instance.Load();
		var server = TestHost.Login();
		FishingResSyncDevice sync = null;
		PhpManager.Instance.SendRequest(new FishingReqSyncDevice(), (FishingResSyncDevice r) => sync = r);
		TestHost.Frames(() => sync != null);
		Console.WriteLine("RECORDS " + UserInfo.Data.m_listRecord.Count + " FB " + UserInfo.Data.m_listFishbook.Count);
		TestHost.Load("MainTitleScene", 3f);
		System.IO.File.WriteAllText("/tmp/aqprobe/fb0.txt", Program.Show());
		TestHost.Send("MainTitleScene", "OnMenu"); Wait(1);
		TestHost.Send("PopupMenuCamera(Clone)", "OnFishList"); Wait(1);
		TestHost.Send("PopupFishBookCamera(Clone)/m_sclListMainFishBook/FishBookMainListItem(Clone)(Clone)[1]", "OnEnter"); Wait(1);
		System.IO.File.WriteAllText("/tmp/aqprobe/fb1.txt", Program.Show());
		TestHost.Send("PopupFishBookCamera(Clone)/m_sclListSubFishBook/FishBookSubListItem(Clone)(Clone)[0]", "OnFishInfo1"); Wait(1);
		System.IO.File.WriteAllText("/tmp/aqprobe/fb2.txt", Program.Show());
		FishingReqFishReward fr = new FishingReqFishReward(); fr.m_strFishID = "Fi_0004_01"; fr.m_fFishLength = 120.5f; fr.m_strMapID = "M_0001_01";
		FishingResFishReward frr = null;
		PhpManager.Instance.SendRequest(fr, (FishingResFishReward r) => frr = r);
		TestHost.Frames(() => frr != null);
		Console.WriteLine("RECORDS " + UserInfo.Data.m_listRecord.Count + " cash=" + UserInfo.Data.m_iCash);
		TestHost.Send("PopupFishBookCamera(Clone)", "OnExit"); Wait(1);
		TestHost.Send("PopupMenuCamera(Clone)", "OnFishList"); Wait(1);
		TestHost.Send("PopupFishBookCamera(Clone)/m_sclListMainFishBook/FishBookMainListItem(Clone)(Clone)[1]", "OnEnter"); Wait(1);
		TestHost.Send("PopupFishBookCamera(Clone)/m_sclListSubFishBook/FishBookSubListItem(Clone)(Clone)[0]", "OnReward"); Wait(1);
		Console.WriteLine("AFTER cash=" + UserInfo.Data.m_iCash + " server cash=" + server.User.cash + " fb=" + UserInfo.Data.m_listFishbook.Count);
		System.IO.File.WriteAllText("/tmp/aqprobe/fb3.txt", Program.Show());
	}
}
