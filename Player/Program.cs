// The start: does what Unity's player does for the game — the scene table (what each scene's root objects carry),
// the frame loop in real time, and input from standard input as a device delivers it. Nothing more.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	// scene name -> the MonoBehaviours on its root objects (by class name, as a Unity scene file names its scripts)
	public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
	{
		{ "LoadingScene", new[] { "LoadingScene" } },
		{ "FirstScene", new[] { "FirstScene" } },
		{ "MainTitleScene", new[] { "MainTitleScene" } },
		{ "WorldMapScene", new[] { "WorldMapSceneManager" } },
		{ "InGameScene", new[] { "InGameSceneManager" } },
		{ "iQuariumV2Scene", new[] { "iQuariumSceneManager" } },
		{ "GachaV2Scene", new[] { "GachaSceneManager" } },
		{ "MailBoxScene", new[] { "MailBoxSceneManager" } },
		{ "AchievementScene", new[] { "PopupAchievementCamera" } },
		{ "CreditScene", new[] { "CreditProc" } },
		{ "OptionScene", new[] { "OptionSceneManager" } },
		{ "MainMenuScene", new[] { "MainUI", "UserInfoPanel", "MainMenuFishTank" } },
		{ "TestFishBook", new[] { "TestFishBook" } },
		{ "TestAssetBundles", new[] { "TestAssetBundles" } },
		{ "TestDOF", new[] { "TestDOF" } },
		{ "TestAndroidScene", new[] { "TestAndroidScene" } },
	};

	public static void RegisterScenes()
	{
		System.Reflection.Assembly game = System.Reflection.Assembly.Load("Game");
		foreach (KeyValuePair<string, string[]> scene in Scenes)
		{
			List<Type> types = new List<Type>();
			foreach (string name in scene.Value)
			{
				Type t = game.GetType(name);
				if (t != null) types.Add(t);
				else Console.Error.WriteLine("Player: scene " + scene.Key + ": no script " + name + " in the build");
			}
			Engine.RegisterScene(scene.Key, types.ToArray());
		}
	}

	static readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
	static volatile bool quit;

	public static int Main(string[] args)
	{
		RegisterScenes();
		string first = args.Length > 0 ? args[0] : "LoadingScene";
		Thread frames = new Thread(() => FrameLoop(first));
		frames.Start();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.StartsWith("wait "))
			{
				Thread.Sleep((int)(double.Parse(line.Substring(5), System.Globalization.CultureInfo.InvariantCulture) * 1000));
				continue;
			}
			if (line.Length > 0) commands.Enqueue(line);
			if (line == "quit") break;
		}
		commands.Enqueue("quit");
		frames.Join();
		return 0;
	}

	static void FrameLoop(string first)
	{
		Engine.LoadScene(first);
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		double last = 0;
		while (!quit)
		{
			string cmd;
			while (commands.TryDequeue(out cmd)) Run(cmd);
			if (quit) break;
			double now = clock.Elapsed.TotalSeconds;
			try { Engine.Step((float)(now - last)); }
			catch (Exception e) { Console.Error.WriteLine("Player: " + e); }
			last = now;
			Thread.Sleep(16);
		}
	}

	// one command, on the frame thread between frames
	public static void Run(string cmd)
	{
		string[] w = cmd.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
			case "quit": quit = true; break;
			case "scene": Console.WriteLine(Application.loadedLevelName); break;
			case "show": Console.Write(Show()); break;
			case "send":
				GameObject go = w.Length > 2 ? FindPath(w[1]) : null;
				if (go == null) { Console.WriteLine("no object " + (w.Length > 1 ? w[1] : "")); break; }
				if (w.Length > 3) go.SendMessage(w[2], w[3], SendMessageOptions.RequireReceiver);
				else go.SendMessage(w[2], SendMessageOptions.RequireReceiver);
				break;
			default: Console.WriteLine("commands: send <object path> <method> [arg], show, wait <seconds>, scene, quit"); break;
			}
		}
		catch (Exception e) { Console.Error.WriteLine("Player: " + e); }
	}

	// an object by its path from a root ("Root/Child/Leaf"), active or not
	public static GameObject FindPath(string path)
	{
		string[] parts = path.Split('/');
		foreach (GameObject root in Engine.Roots)
		{
			if (root == null || root.name != parts[0]) continue;
			if (parts.Length == 1) return root.gameObject;
			Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
			if (t != null) return t.gameObject;
		}
		return null;
	}

	// the screen: the active objects of the scene, with the texts they show
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene " + Application.loadedLevelName);
		foreach (GameObject root in Engine.Roots)
			if (root != null) Show(sb, root.transform, 0);
		return sb.ToString();
	}

	static void Show(StringBuilder sb, Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) return;
		sb.Append(' ', depth * 2).Append(t.name);
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			SpriteText text = c as SpriteText;
			if (text != null && !text.IsHidden() && !string.IsNullOrEmpty(text.Text)) sb.Append("  \"").Append(text.Text).Append('"');
		}
		sb.AppendLine();
		for (int i = 0; i < t.childCount; i++) Show(sb, t.GetChild(i), depth + 1);
	}
}
