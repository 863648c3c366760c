// probe
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MailTests
{
	static void Wait(float s) { float t = 0; TestHost.Frames(() => (t += 0.05f) > s); }
	[Fact]
	public void Probe()
	{
		UserInfo.Instance.Load();
		var server = TestHost.Login();
		TestHost.Load("MailBoxScene", 2f);
		System.IO.File.WriteAllText("/tmp/aqprobe/mail1.txt", Program.Show());
		Console.WriteLine("MAIL " + UserInfo.Mail.Count + " gold=" + UserInfo.Data.m_iGold);
		TestHost.Send("popup 0 PopupMailBoxV2Camera/m_listMail/m_prefabMailItem(Clone)[0]", "OnTakeItem"); Wait(1);
		Console.WriteLine("MAIL " + UserInfo.Mail.Count + " gold=" + UserInfo.Data.m_iGold + " server gold=" + server.User.gold + " smail=" + server.User.mail.Count);
		TestHost.Send("popup 0 PopupMailBoxV2Camera/m_listMail/m_prefabMailItem(Clone)[1]", "OnTakeEnergy"); Wait(1);
		Console.WriteLine("MAIL " + UserInfo.Mail.Count + " energy=" + UserInfo.Data.m_iEnergy + " server energy=" + server.User.energy + " smail=" + server.User.mail.Count);
		System.IO.File.WriteAllText("/tmp/aqprobe/mail2.txt", Program.Show());
	}
}
