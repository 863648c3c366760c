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
	// scene name -> its root objects: a class name is an object carrying that MonoBehaviour (as a Unity scene file names
	// its scripts), any other name a plain object that the code finds by that name
	public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
	{
		{ "LoadingScene", new[] { "LoadingScene" } },
		{ "FirstScene", new[] { "FirstScene" } },
		{ "MainTitleScene", new[] { "MainTitleScene", "feb_effect_maintitle_ship" } },
		{ "WorldMapScene", new[] { "WorldMapSceneManager" } },
		{ "InGameScene", new[] { "InGameSceneManager", "InGameEquipUI3", "AchieveMessage" } },
		{ "iQuariumV2Scene", new[] { "iQuariumSceneManager", "iQuariumV2UICamera", "eff_bubbleup", "eff_bubble_fs", "eff_bubble_L", "AquaBackgroundCamera" } },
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

	// the children that the code finds by walking a prefab or scene object (UnityUtil.GetChild), as its file holds them:
	// Resources folder or path (the prefabs loaded from it), or scene object name -> child paths
	public static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]>
	{
		{ "Map/Prefabs", new[] { "msh_wave000", "msh_all_sky001", "msh_m001_001" } },
		{ "Map/Prefabs/M_0001_01", new[] { "feb_neon/msh_neon" } },
		{ "FightingMessage", new[] { "TopMsgPanel/MainMsg", "TopMsgPanel/SubMsg", "TopMsgPanel/ImageStart", "TopMsgPanel/ImageEnd",
			"MiddleMsgPanel/MainMsg", "MiddleMsgPanel/SubMsg", "MiddleMsgPanel/ImageStart", "MiddleMsgPanel/ImageEnd",
			"BottomMsgPanel/MainMsg", "BottomMsgPanel/SubMsg", "BottomMsgPanel/ImageStart", "BottomMsgPanel/ImageEnd" } },
	};

	public static void RegisterScenes()
	{
		foreach (KeyValuePair<string, string[]> c in Children) Engine.RegisterChildren(c.Key, c.Value);
		System.Reflection.Assembly game = System.Reflection.Assembly.Load("Game");
		foreach (KeyValuePair<string, string[]> scene in Scenes)
		{
			List<Type> types = new List<Type>();
			List<string> plain = new List<string>();
			foreach (string name in scene.Value)
			{
				Type t = game.GetType(name);
				if (t != null) types.Add(t);
				else plain.Add(name);
			}
			Engine.RegisterScene(scene.Key, types.ToArray(), plain.ToArray());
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
