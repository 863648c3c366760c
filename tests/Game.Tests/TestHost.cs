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

	// a fresh world and server: the server stand-in on a free port, the game pointed at it, the tables loaded
	public static GameServer Start()
	{
		Engine.Reset();
		Program.RegisterScenes();
		GameServer server = GameServer.Start(0);
		PhpManager.ServerURL = server.Url;
		GameData.Load();
		return server;
	}

	// Start, then the login that FirstScene makes (hub session, login): UserInfo holds the stored user
	public static GameServer Login()
	{
		GameServer server = Start();
		FishingResLogin resLogin = null;
		PhpManager.Instance.SendRequest(new FishingReqHubSession(), delegate(FishingResHubSession res)
		{
			PhpManager.Instance.SendRequest(new FishingReqLogin(), delegate(FishingResLogin res2) { resLogin = res2; });
		});
		Assert.True(Frames(() => resLogin != null), "login");
		Assert.False(resLogin.IsReturnFail);
		return server;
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
