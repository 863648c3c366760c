// Tests of the first-commit parts that a scene of the Player's table holds (nothing in the code starts them): the
// launcher (LaunchingUI -> MainMenuScene: UserInfoPanel, ShopScroll) and the fish steering prototype (FishWorld, FishAI
// with the MiniGames helpers UtilAI, Wall, SmoothVector2), the developers' OnGUI screens (TestFishBook).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PartsTests
{
	static T Root<T>(string name) where T : Component
	{
		foreach (GameObject root in Engine.Roots)
			if (root != null && root.name == name)
				foreach (Component c in root.GetComponents<Component>())
					if (c is T) return (T)c;
		return null;
	}

	[Fact]
	public void LaunchingOpensTheMainMenu_WhichShowsTheUserAndFillsTheShop()
	{
		GameServerStandIn.GameServer server = TestHost.Login();
		try
		{
			Engine.LoadScene("LaunchingScene");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainMenuScene", 2f), "launching stayed");
			TestHost.Frames(() => false, 0.2f);

			UserInfoPanel info = Root<UserInfoPanel>("UserInfoPanel");
			Assert.Equal(UserInfo.Data.m_iLevel.ToString(), info.m_textLevel.Text);
			Assert.Equal(UserInfo.Data.m_iExp.ToString(), info.m_textExp.Text);
			Assert.Equal(server.User.gold.ToString(), info.m_textGold.Text);
			Assert.Equal(server.User.cash.ToString(), info.m_textShell.Text);

			UserInfo.Data.m_iGold += 25;								// what the panel shows follows the user, frame by frame
			TestHost.Frames(() => false, 0.1f);
			Assert.Equal((server.User.gold + 25).ToString(), info.m_textGold.Text);

			UIScrollList shop = Root<ShopScroll>("ShopScroll").GetComponent<UIScrollList>();
			Assert.Equal(16, shop.Count);								// UI/ShopPanel/ScrollItem01 .. 16
		}
		finally { server.Stop(); }
	}

	// the developers' fish book screen: OnGUI draws its buttons each frame; the Player's `gui <text>` presses one
	[Fact]
	public void TestFishBookScreen_ShowOpensTheFishBook_GoWorldMapLeaves()
	{
		TestHost.Login();
		TestHost.Load("TestFishBook");
		Assert.Contains("button \"GoWorldMap\"", GUI.Drawn);

		Program.Run("gui Show");
		Assert.True(TestHost.Frames(() => PopupFishBookCamera.Instance != null && PopupCameraManager.StackSize == 1, 2f), "fish book");

		Program.Run("gui GoWorldMap");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "WorldMapScene", 2f), "world map");
	}

	[Fact]
	public void FishWorldSpawnsItsFishWhichSwimInsideTheBox()
	{
		TestHost.Start().Stop();
		Engine.LoadScene("FishWorld");
		FishWorld world = Root<FishWorld>("FishWorld");
		TestHost.Frames(() => false, 0.1f);
		List<FishAI> fish = new List<FishAI>();
		foreach (Transform t in world.transform)
			if (t.name.EndsWith("(Clone)")) fish.Add(t.GetComponent<FishAI>());
		Assert.Equal(world.m_fishCount + 1, fish.Count);				// m_fishCount fish and the one they flee
		Assert.Same(fish[fish.Count - 1], world.FleeTarget);

		Vector3 start = fish[0].transform.position;
		TestHost.Frames(() => false, 1f);
		Assert.NotEqual(start, fish[0].transform.position);
		Vector3 ext = world.m_box.extents;
		foreach (FishAI f in fish)
		{
			Vector3 p = f.transform.position;
			Assert.InRange(p.x, -ext.x, ext.x);
			Assert.InRange(p.y, -ext.y, ext.y);
		}
	}

	[Fact]
	public void SteeringHelpers_IntersectWithinBothSegments_WallNormalsPointLeft_SmoothingAveragesTheLastN()
	{
		Vector2 p = Vector2.zero;
		Assert.True(UtilAI.LineIntersection2D(new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, -1), new Vector2(0, 1), ref p));
		Assert.Equal(0f, p.x, 4);
		Assert.Equal(0f, p.y, 4);
		Assert.False(UtilAI.LineIntersection2D(new Vector2(-1, 0), new Vector2(-0.5f, 0), new Vector2(0, -1), new Vector2(0, 1), ref p));	// the lines cross outside the first segment
		Assert.False(UtilAI.LineIntersection2D(new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1), ref p));		// parallel
		Assert.Equal(Vector2.zero, UtilAI.Normalize(Vector2.zero));

		// FishWorld's top wall runs from right to left: its normal points down, into the box
		Wall top = new Wall(new Vector2(1, 1), new Vector2(-1, 1));
		Assert.Equal(0f, top.N.x, 4);
		Assert.Equal(-1f, top.N.y, 4);

		SmoothVector2 s = new SmoothVector2(2);
		s.Add(new Vector2(10, 0));
		s.Add(new Vector2(2, 0));
		s.Add(new Vector2(4, 2));								// the first falls out
		Assert.Equal(new Vector2(3, 1), s.Get());
	}
}
