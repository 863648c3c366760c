// What the tests share: the game as the Player joins it (scene table, frames), the server stand-in in-process.
using System;
using System.Diagnostics;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, as Unity is: tests that drive it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
	// steps frames of dt game seconds until done() or the game time is up; false when it timed out
	public static bool Frames(Func<bool> done, float gameSeconds = 30f, float dt = 0.05f)
	{
		Stopwatch clock = Stopwatch.StartNew();
		for (float t = 0f; !done(); t += dt)
		{
			if (t > gameSeconds || clock.Elapsed.TotalSeconds > 60) return false;
			Engine.Step(dt);
			Thread.Sleep(1);
		}
		return true;
	}

	static GameServer s_server;

	// a fresh world and server: the state of a fresh start of the program (FreshProcess: statics; the device's files a new
	// empty folder, or with sameDevice those of the start before: the program started again on the same device),
	// the server stand-in on a free port with the shipped data folder or dataDir (the one of the start before stopped),
	// its user logged in earlier today (the daily bonus taken), the game pointed at it, the tables loaded
	public static GameServer Start(bool sameDevice = false, string dataDir = null)
	{
		Engine.Reset();
		if (s_server != null) s_server.Stop();
		FreshProcess.Reset(!sameDevice);
		Program.RegisterScenes();
		GameServer server = s_server = GameServer.Start(0, dataDir);
		server.User.daily_bonus_date = DateTime.Now.ToString("yyyyMMdd");
		PhpManager.ServerURL = server.Url;
		GameData.Load();
		return server;
	}

	// the stored user on a device of its own, as the Player gets there: the first start on a new device (the intro skipped,
	// FirstScene's login, the main title), its tutorial skipped, the program started again: UserInfo holds the stored user
	public static GameServer Login(Action<StoredUser> seed = null)
	{
		Start();
		StartGame();
		return SkipTutorial(seed);
	}

	// the main title's tutorial (a device without a save) skipped as the user skips it: the NPC's lines touched through,
	// "skip all", yes; its reward was taken before, so the game goes on to the mail box. Then the program started again on
	// that device (`seed` first changes the stored user) up to the main title, the device's save holding the tutorial done
	public static GameServer SkipTutorial(Action<StoredUser> seed = null)
	{
		MainTitleScene title = MainTitleScene.Instance;
		float sinceTap = 0f;
		Assert.True(Frames(() =>						// a touch a line (after the dialog's input lock)
		{
			if (title.m_objArrow.activeSelf) return true;
			NPC_Dialog npc = NPC_Dialog.Instance;
			if (npc != null && npc.gameObject.activeInHierarchy && (sinceTap += 0.05f) > 1.6f) { npc.gameObject.SendMessage("OnYes"); sinceTap = 0f; }
			return false;
		}, 30f), "tutorial lines");
		Send("MainTitleScene", "OnTutAllSkip");
		Frames(() => false, 0.5f);
		Send("PopupSimpleConfirmCamera(Clone)", "OnYes1");
		Assert.True(Frames(() => Application.loadedLevelName == "MailBoxScene", 10f), "tutorial skipped");

		GameServer server = Start(true);
		if (seed != null) seed(server.User);
		StartGame();
		Assert.Equal(UserInfo.InGameTutorialV2.InGameTutorialEnd, UserInfo.eCurrInGameTutorial);
		return server;
	}

	// the program as the Player starts it (LoadingScene, FirstScene with its intro skipped if it plays, the login) up to
	// the main title set up
	static void StartGame()
	{
		Load("LoadingScene", 0f);
		Assert.True(Frames(() => Application.loadedLevelName == "FirstScene", 10f), "first scene");
		Frames(() => FirstScene.Instance != null && FirstScene.Instance.m_btnBackground.methodToInvoke == "OnSkipIntro", 0.5f);
		if (FirstScene.Instance.m_btnBackground.methodToInvoke == "OnSkipIntro") Send("FirstScene", "OnSkipIntro");
		MainTitle();
	}

	// FirstScene's login going on to the main title, until it is set up: the loading screen gone, the input unlocked, its
	// buttons on (a second after its start)
	public static void MainTitle()
	{
		Assert.True(Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");
		Assert.True(Frames(() => !LoadingCamera.IsShow && UIManager.GetLockInputCount() == 0, 10f), "main title set up");
		Frames(() => false, 1.1f);
	}

	// the patch files as FirstScene downloads them: what the server's hash.txt lists, into persistentDataPath/patch
	// (the in-game scene loads its fish, waves and fonts from them)
	public static void InstallPatch(GameServer server)
	{
		string dir = Application.persistentDataPath + "/patch/";
		System.IO.Directory.CreateDirectory(dir);
		string hash = System.Text.Encoding.UTF8.GetString(server.Patch.Get(server.Patch.Version, "android", "hash.txt"));
		foreach (PatchInfo patch in PatchInfo.Decode(hash).Values)
			System.IO.File.WriteAllBytes(dir + patch.name, server.Patch.Get(server.Patch.Version, "android", patch.name));
	}

	// loads a scene of the Player's table and runs a few frames (Awake, Start, first Updates)
	public static void Load(string scene, float seconds = 1f)
	{
		Engine.LoadScene(scene);
		float t = 0f;
		Frames(() => (t += 0.05f) > seconds);
	}

	// what the Player's `send <path> <method> [arg]` does
	public static void Send(string path, string method, string arg = null)
	{
		GameObject go = Program.FindPath(path);
		Assert.True(go != null, "no object " + path);
		if (arg != null) go.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
		else go.SendMessage(method, SendMessageOptions.RequireReceiver);
	}
}
