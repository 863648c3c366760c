// Tests of the menus, pause and notices job: the in-game pause menu leaving for another scene, the popup stack's
// Escape, the server's maintenance flag and notices (its data folder's server.json) shown by FirstScene, the main title's in-app event popup.
using System;
using System.IO;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class EventMenuTests
{
	static T Find<T>() where T : MonoBehaviour { return LevelEnergyTests.Find<T>(); }

	static void StartFirstScene() { TutorialTests.StartFirstScene(true); }

	// a copy of the server's data folder (Data/ beside it) whose server.json the operator wrote as given
	static string DataFolder(string serverJson)
	{
		string from = Path.Combine(AppContext.BaseDirectory, "Data"), to = Path.Combine(Path.GetTempPath(), "gd-server-" + Guid.NewGuid().ToString("N"));
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(to, Path.GetRelativePath(from, f));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(f, copy);
		}
		File.WriteAllText(Path.Combine(to, "server.json"), serverJson);
		return to;
	}

	[Fact]
	public void PauseMenu_LeavesTheGameForTheChosenScene()
	{
		GameServer server = FishingTests.EnterMap(true);
		InGameProc proc = Singleton<InGameProc>.Instance;
		TestHost.Frames(() => !UIManager.instance.blockInput, 5f);
		TopbarV2UI.Instance.gameObject.SendMessage("OnPause");	// the top bar's pause button (the bar hangs under the UI camera)
		PopupInGamePauseCamera pause = PopupInGamePauseCamera.Instance;
		Assert.True(PopupCameraManager.StackSize == 1, "pause shown: stack " + PopupCameraManager.StackSize + ", block " + UIManager.instance.blockInput + ", state " + proc.m_eFishingState);
		Assert.True(pause.gameObject.activeSelf);
		TestHost.Frames(() => false, 1f);

		pause.gameObject.SendMessage("OnWorldMap");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "WorldMapScene", 10f), "world map");
		Assert.Equal("M_0001_01", MapInfo.m_strLastLeaveMapID);
		Assert.Equal(0, PopupCameraManager.StackSize);
		server.Stop();
	}

	[Fact]
	public void PauseDuringACast_ShowsTheMenu_WithoutTheButtonsThatLeaveTheCast()
	{
		GameServer server = FishingTests.EnterMap(true);
		InGameProc proc = Singleton<InGameProc>.Instance;
		Assert.True(TestHost.Frames(() => proc.m_InGameCastingUI.GetCastingUIState() == CASTING_STATE.Show, 5f), "ready");
		TestHost.Frames(() => !UIManager.instance.blockInput, 5f);
		proc.m_uiInGamePanel.gameObject.SendMessage("OnCasting");
		Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Waiting, 10f), "cast: " + proc.m_eFishingState);

		TopbarV2UI.Instance.gameObject.SendMessage("OnPause");
		PopupInGamePauseCamera pause = PopupInGamePauseCamera.Instance;
		Assert.True(PopupCameraManager.StackSize == 1, "pause shown: stack " + PopupCameraManager.StackSize + ", state " + proc.m_eFishingState);
		TestHost.Frames(() => false, 1f);
		Assert.True(pause.m_buttons[8].gameObject.activeSelf);
		Assert.Equal(13, pause.m_buttons[8].gameObject.layer);		// achievements: not while the line is out
		Assert.Equal(8, pause.m_buttons[1].gameObject.layer);		// the world map: yes
		server.Stop();
	}

	[Fact]
	public void BackKey_ClosesTheTopPopupFirst_ThenAsksToQuitOnTheMainTitle()
	{
		TestHost.Login();
		LocalizationData.LoadFontFromResources();				// the strings, as FirstScene loads them
		MapInfo.m_strLastLeaveMapID = "MainTitleScene";			// the options opened from the main title's menu
		TestHost.Load("OptionScene");
		Assert.Equal(1, PopupCameraManager.StackSize);
		TestHost.Send("PopupOptionCamera(Clone)", "OnGameReset");	// its confirm popup on top
		Assert.True(TestHost.Frames(() => PopupCameraManager.StackSize == 2, 2f), "confirm popup");
		TestHost.Frames(() => false, 0.5f);

		Program.Run("key Escape");								// the device's back key
		Assert.True(TestHost.Frames(() => PopupCameraManager.StackSize == 1, 2f), "confirm closed");
		Assert.Equal("OptionScene", Application.loadedLevelName);
		Assert.NotNull(PopupOptionCamera.Instance);

		Program.Run("key Escape");								// then the options: back to the main title
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 5f), "main title");
		TestHost.Frames(() => false, 1f);
		Assert.Equal(0, PopupCameraManager.StackSize);

		Program.Run("key Escape");								// no popup left: the scene's own escape asks to quit
		PopupCamera2 quit = null;
		Assert.True(TestHost.Frames(() => (quit = Find<PopupCamera2>()) != null && PopupCameraManager.StackSize == 1, 2f), "quit popup");
		Assert.Equal("Quit the game?", quit.m_textContents.Text);
	}

	[Fact]
	public void Maintenance_ShowsItsPopup_AndStopsTheLogin()
	{
		TestHost.Start(false, DataFolder("{ \"maintenance\": true }"));
		StartFirstScene();
		PopupCamera popup = null;
		Assert.True(TestHost.Frames(() => (popup = Find<PopupCamera>()) != null && popup.m_textContents.Text != "", 600f), "maintenance popup");
		Assert.Equal("The server is under maintenance.", popup.m_textContents.Text);
		TestHost.Frames(() => false, 5f);
		Assert.Equal("FirstScene", Application.loadedLevelName);
	}

	[Fact]
	public void ServerNotice_IsShownAfterTheLogin_ThenTheMainTitle()
	{
		TestHost.Start(false, DataFolder("{ \"notices\": [ \"Double gold this weekend!\" ] }"));
		StartFirstScene();
		PopupTTFCamera popup = null;
		Assert.True(TestHost.Frames(() => (popup = Find<PopupTTFCamera>()) != null && popup.m_textContents.text != "", 600f), "notice popup");
		Assert.Equal("Double gold this weekend!", popup.m_textContents.text);
		Assert.Equal("FirstScene", Application.loadedLevelName);
		TestHost.Frames(() => false, 1f);
		popup.gameObject.SendMessage("OnClose");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");
	}
}
