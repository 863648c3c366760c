// Tests of quests and achievements (QuestInfo, UserInfo.UpdateQuest*, PopupQuestV2Camera, PopupQuestDescCamera,
// AchievementInfo), driving the game's own code with the server stand-in in-process.
using System;
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class QuestTests
{
	[Fact]
	public void Explore()
	{
		GameServer server = TestHost.Login();
		try
		{
			QuestInfo.Instance.Load();
			TestHost.Load("WorldMapScene");
			Console.WriteLine(Program.Show());
			MapInfo.m_strMapID = "M_0001_01";
			QuestDataAndParam q = QuestInfo.Instance.GetDoingQuest("M_0001_01");
			Console.WriteLine("doing " + q.m_data.m_strID + " param=" + q.m_param.m_strParam);
			FightingUtil.SetTargetFish(GameData.GetMap("M_0001_01").m_fishes[0], 30f, false);
			UserInfo.UpdateQuestCatch();
			Console.WriteLine("complete " + QuestInfo.Instance.GetCompleteList().Count + " param=" + q.m_param.m_strParam);
			PopupQuestDescCamera popup = PopupQuestDescCamera.Instantiate();
			popup.ShowCompleteMainQuest(q);
			TestHost.Frames(() => false, 1f);
			Console.WriteLine(Program.Show());
			int gold = UserInfo.Data.m_iGold;
			popup.SendMessage("OnReward");
			TestHost.Frames(() => false, 2f);
			Console.WriteLine("gold " + gold + " -> " + UserInfo.Data.m_iGold + " server " + server.User.gold + " param=" + q.m_param.m_strParam);
		}
		finally { server.Stop(); }
	}
}
