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

	// Start (then `seed` changes the stored user), then the login that FirstScene makes (hub session, the device's save
	// loaded, login): UserInfo holds the stored user
	public static GameServer Login(Action<StoredUser> seed = null)
	{
		GameServer server = Start();
		if (seed != null) seed(server.User);
		FishingResLogin resLogin = null;
		PhpManager.Instance.SendRequest(new FishingReqHubSession(), delegate(FishingResHubSession res)
		{
			UserInfo.Instance.Load();
			PhpManager.Instance.SendRequest(new FishingReqLogin(), delegate(FishingResLogin res2) { resLogin = res2; });
		});
		Assert.True(Frames(() => resLogin != null), "login");
		Assert.False(resLogin.IsReturnFail);
		return server;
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
