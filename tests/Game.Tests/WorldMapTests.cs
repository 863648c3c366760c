// Tests of the world map job (WorldMapUI, PopupWorldmapCamera, MapInfo): choosing a map and going fishing there,
// through the game's own code as the Player drives it (scene table, frames, the server stand-in in-process).
// The stored user is level 5: M_0002_01 (level 5) is its highest open map, M_0002_02 (level 7) is above it.
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class WorldMapTests
{
	const string Popup = "PopupWorldmapCamera(Clone)";
	const string LevelLimitPopup = "popup 1 PopupBuyCamera";	// its camera (the root) is named by PopupCameraManager when shown

	// the logged-in user past the tutorial, on the world map
	static GameServer EnterWorldMap()
	{
		GameServer server = TestHost.Login();
		TestHost.Load("WorldMapScene");
		return server;
	}

	static bool Shown(string path)
	{
		GameObject go = Program.FindPath(path);
		return go != null && go.activeInHierarchy;
	}

	[Fact]
	public void ChoosingAnOpenMap_LoadsTheInGameSceneOnIt()
	{
		GameServer server = EnterWorldMap();
		try
		{
			// the world map opens on the page of the highest map the user's level opens
			Assert.Equal(1, WorldMapData.nSelMapPage);

			TestHost.Send("WorldMapUI", "TapMap01Button");
			Assert.True(Shown(Popup));
			Assert.Equal("M_0002_01", MapInfo.currentMap.m_strID);
			TestHost.Send(Popup, "OnYes");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene", 5f), Application.loadedLevelName);
			TestHost.Frames(() => false, 0.5f);
			Assert.Equal("M_0002_01", MapInfo.currentMap.m_strID);
			Assert.Equal(0, WorldMapData.nSelLocIndex);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AMapAboveTheUsersLevel_ShowsTheLevelLimitPopup_AndStays()
	{
		GameServer server = EnterWorldMap();
		try
		{
			TestHost.Send("WorldMapUI", "TapMap02Button");
			Assert.Equal("M_0002_02", MapInfo.currentMap.m_strID);
			TestHost.Send(Popup, "OnYes");
			TestHost.Frames(() => false, 2f);
			Assert.True(Shown(LevelLimitPopup), "level limit popup");
			Assert.Equal("WorldMapScene", Application.loadedLevelName);

			// closing it keeps the world map; going again asks again
			TestHost.Send(LevelLimitPopup, "OnHide");
			TestHost.Frames(() => false, 1f);
			Assert.False(Shown(LevelLimitPopup));
			TestHost.Send(Popup, "OnYes");
			TestHost.Frames(() => false, 1f);
			Assert.Equal("WorldMapScene", Application.loadedLevelName);
			Assert.True(Shown(LevelLimitPopup));
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AMapTicket_PaysItsCash_AndOpensTheMap()
	{
		GameServer server = EnterWorldMap();
		try
		{
			int cash = server.User.cash;
			TestHost.Send("WorldMapUI", "TapMap02Button");
			TestHost.Send(Popup, "OnYes");
			TestHost.Frames(() => Shown(LevelLimitPopup), 2f);
			TestHost.Send(LevelLimitPopup, "OnYes");
			Assert.True(TestHost.Frames(() => UserInfo.GetFirstEnter("M_0002_02") != null, 5f), "ticket");
			Assert.Equal(cash - MapInfo.currentMap.m_iReqCash, server.User.cash);

			TestHost.Send(Popup, "OnYes");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene", 5f), Application.loadedLevelName);
			TestHost.Frames(() => false, 0.5f);
			Assert.Equal("M_0002_02", MapInfo.currentMap.m_strID);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AMapWhosePreviousMapIsClosedToo_CannotBeBought()
	{
		GameServer server = EnterWorldMap();
		try
		{
			int cash = server.User.cash;
			TestHost.Send("WorldMapUI", "TapMap03Button");	// M_0002_03 (level 9) opens after M_0002_02 (level 7)
			TestHost.Send(Popup, "OnYes");
			TestHost.Frames(() => false, 1f);
			Assert.False(Shown(LevelLimitPopup));
			Assert.True(Shown("popup 1 PopupCamera"), "the cannot-buy message");

			Assert.Equal("WorldMapScene", Application.loadedLevelName);
			Assert.Equal(cash, server.User.cash);
		}
		finally { server.Stop(); }
	}
}
