// Tests of the world map job (WorldMapUI, PopupWorldmapCamera, MapInfo): choosing a map and going fishing there,
// through the game's own code as the Player drives it (scene table, frames, the server stand-in in-process).
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class WorldMapTests
{
	// the logged-in user past the tutorial, on the world map
	static GameServer EnterWorldMap()
	{
		GameData.Load();
		UserInfo.Instance.Load();	// FirstScene loads the saved user before its login (the fish book with it)
		GameServer server = TestHost.Login();
		if (Environment.GetEnvironmentVariable("FJ_LOG") != null) Engine.Log = s => System.IO.File.AppendAllText(Environment.GetEnvironmentVariable("FJ_LOG"), s + "\n");
		UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameTutorialEnd;
		WorldMapData.nSelMapPage = -1;
		TestHost.Load("WorldMapScene");
		return server;
	}

	[Fact]
	public void ChoosingAnOpenMap_LoadsTheInGameSceneOnIt()
	{
		GameServer server = EnterWorldMap();
		try
		{
			TestHost.Send("WorldMapUI", "TapMap02Button");
			Assert.NotNull(Program.FindPath("PopupWorldmapCamera(Clone)"));
			TestHost.Send("PopupWorldmapCamera(Clone)", "OnYes");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene", 5f), Application.loadedLevelName);
			Assert.Equal("M_0001_02", MapInfo.currentMap.m_strID);
		}
		finally { server.Stop(); }
	}
}
