// probe
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class AquariumTests
{
	[Fact]
	public void Probe()
	{
		TestHost.Login();
		TestHost.Load("iQuariumV2Scene", 2f);
		foreach (FishingAquarium a in UserInfo.Data.m_listAquarium) Console.WriteLine("AQUA " + a.m_strAquariumID + " " + a.m_listAquaFish.Count);
		GameObject go = Program.FindPath("PopupAquaListCamera(Clone)/m_sclAquaList/AquaV2ListItem(Clone)");
		Console.WriteLine("GO " + go + " " + go.GetComponent<AquaV2ListItem>().m_delEnterAqua);
		TestHost.Send("PopupAquaListCamera(Clone)/m_sclAquaList/AquaV2ListItem(Clone)", "OnEnterAqua");
		float t = 0; TestHost.Frames(() => (t += 0.05f) > 3f);
		System.IO.File.WriteAllText("/tmp/aqprobe/show.txt", Program.Show());
	}
}
