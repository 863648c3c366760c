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
		{ "FirstScene", new[] { "IntroMovie", "FirstScene" } },
		{ "MainTitleScene", new[] { "MainTitleScene", "feb_effect_maintitle_ship", "PopupQuestV2Camera" } },
		{ "WorldMapScene", new[] { "WorldMapSceneManager", "TopbarV2UI", "WorldMapUI", "WorldMapBottomUI", "UI Camera", "PopupQuestV2Camera" } },
		{ "InGameScene", new[] { "InGameSceneManager", "InGameEquipUI3", "AchieveMessage", "TopbarV2UI", "PopupInGamePauseCamera", "PopupQuestV2Camera" } },
		{ "iQuariumV2Scene", new[] { "iQuariumSceneManager", "iQuariumV2UICamera", "eff_bubbleup", "eff_bubble_fs", "eff_bubble_L", "AquaBackgroundCamera" } },
		{ "GachaV2Scene", new[] { "GachaSceneManager", "GachaV2UICamera" } },
		{ "MailBoxScene", new[] { "MailBoxSceneManager" } },
		{ "AchievementScene", new[] { "PopupAchievementCamera" } },
		{ "CreditScene", new[] { "CreditProc" } },
		{ "OptionScene", new[] { "OptionSceneManager" } },
		{ "LaunchingScene", new[] { "LaunchingUI" } },
		{ "MainMenuScene", new[] { "MainUI", "UserInfoPanel", "MainMenuFishTank", "ShopScroll" } },
		{ "TestFishBook", new[] { "TestFishBook" } },
		{ "TestAssetBundles", new[] { "TestAssetBundles" } },
		{ "TestDOF", new[] { "TestDOF" } },
		{ "TestAndroidScene", new[] { "TestAndroidScene" } },
		{ "FishWorld", new[] { "FishWorld" } },
		{ "InAppSample", new[] { "InAppSampleScript" } },
	};

	static readonly string[] WorldMapPage = { "MapBG", "Loc01/DescBG", "Loc01/StateIcon", "Loc01/Lv", "Loc01/Name", "Loc02/DescBG", "Loc02/StateIcon", "Loc02/Lv", "Loc02/Name", "Loc03/DescBG", "Loc03/StateIcon", "Loc03/Lv", "Loc03/Name", "Loc04" };

	// the tags of scene roots (the main camera carries the scene's camera script)
	public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>
	{
		{ "IntroMovie", "MainCamera" },
		{ "CreditProc", "MainCamera" },
	};

	// the scene scripts whose inspector fields the scene file leaves empty: they load or find everything they hold
	public static readonly string[] Unfilled = { "IntroMovie", "CreditProc" };

	// arrays of serializable entries as the prefab holds them: "Class.field" -> each entry's number of objects
	// (CreditUIObject.m_CreditData: one entry per credit title, one name text per name)
	public static readonly Dictionary<string, int[]> EntryArrays = new Dictionary<string, int[]>
	{
		{ "CreditUIObject.m_CreditData", new[] { 1, 1, 1, 1, 1, 2, 4, 2, 1, 1, 1, 4, 2, 11, 5, 4, 1, 10, 7, 18, 1 } },
	};

	// the inspector values of a prefab or scene object that the code needs, where a placeholder's would not do: "Class.field"
	// (every object carrying the script) or "object/Class.field" (the prefab or placeholder object of that name, and its
	// copies) -> the value; for an array of placeholders, its length (the code indexes it by an enum or a constant)
	public static readonly Dictionary<string, object> PrefabValues = new Dictionary<string, object>
	{
		{ "PopupInGamePauseCamera.m_buttons", 10 },			// by BtnNameIdx: MainTitle .. Close
		{ "PopupMenuCamera.m_buttons", 7 },					// fish book (0) .. achievements (6)
		{ "PopupOptionCamera.m_arrLanguageOnOff", 8 },		// by LANGUAGE_OPTION: the eight the popup offers, KOREA .. SPANISH
		{ "NPC_Dialog.m_arrNpcFace1", 7 },					// by NpcType: Rachel_Large .. Dominique
		{ "NPC_Dialog.m_arrNpcFace2", 7 },
		{ "NPC_Dialog.m_arrNpcFace3", 7 },
		{ "m_prefabFleeFish/FishAI.m_flee_enable", false },	// FishWorld's fled fish flees no one (itself: a zero distance)
	};

	// the children that the code finds by walking a prefab or scene object (UnityUtil.GetChild), as its file holds them:
	// Resources folder or path (the prefabs loaded from it), or scene object name -> child paths
	public static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]>
	{
		{ "Map/Prefabs", new[] { "msh_wave000", "msh_all_sky001", "msh_m001_001" } },
		{ "CreditUIObject", new[] { "m_CreditData20_m_tmParent/m_tmLastCredit" } },	// the end mark under the last credit ("Thank you for playing")
		{ "Item/Rod/Prefabs", new[] { "Dummy_guide001", "Dummy_guide002", "Dummy_guide003", "Dummy_guide004", "Dummy_guide005", "Dummy_guide006",
			"Bone rod 01", "Bone rod 02", "Bone rod 03", "Bone rod 04", "Bone rod 05", "Bone rod 06", "Bone rod 07" } },
		{ "Map/Prefabs/M_0001_01", new[] { "feb_neon/msh_neon" } },
		{ "Fish/Prefabs", new[] { "Model/Mesh" } },
		{ "GachaV2UICamera", new[] { "m_gacha3dBoxUI/m_tmCashBox/Model", "m_gacha3dBoxUI/m_tmTicketBox/Model", "m_gacha3dBoxUI/m_tmGoldBox/Model",
			"m_gacha3dBoxUI/m_tmCashKey/Model", "m_gacha3dBoxUI/m_tmGoldKey/Model", "m_gacha3dBoxUI/m_tmBasicKey/Model" } },
		{ "Effect/Prefabs/feb_Twinkle", new[] { "msh_twinkle" } },
		{ "Effect/Prefabs/feb_firew001", new[] { "Emitter" } },
		{ "Effect/Prefabs/feb_firew002", new[] { "Emitter" } },
		{ "Effect/Prefabs/feb_firew003", new[] { "Emitter" } },
		{ "Effect/Prefabs/feb_firew004", new[] { "Emitter" } },
		{ "Effect/Prefabs/feb_firew005", new[] { "Emitter" } },
		{ "WorldMapBasePanel", new[] { "IconBG", "QuestBtn", "GachaBtn", "AquaBtn", "StoreBtn", "MapPage01", "MapPage02", "MapPage03", "MapPage04" } },
		{ "UI/WorldMapPanel/WorldMap1st", WorldMapPage },
		{ "UI/WorldMapPanel/WorldMap2nd", WorldMapPage },
		{ "UI/WorldMapPanel/WorldMap3rd", WorldMapPage },
		{ "UI/WorldMapPanel/WorldMap4th", WorldMapPage },
		{ "UI/PopupPanel/PopupFishBookInfoCamera", new[] { "m_tmBestUser/m_objBestUserPicture" } },	// the best user's picture and frame
		{ "FightingMessage", new[] { "TopMsgPanel/MainMsg", "TopMsgPanel/SubMsg", "TopMsgPanel/ImageStart", "TopMsgPanel/ImageEnd",
			"MiddleMsgPanel/MainMsg", "MiddleMsgPanel/SubMsg", "MiddleMsgPanel/ImageStart", "MiddleMsgPanel/ImageEnd",
			"BottomMsgPanel/MainMsg", "BottomMsgPanel/SubMsg", "BottomMsgPanel/ImageStart", "BottomMsgPanel/ImageEnd" } },
	};

	public static void RegisterScenes()
	{
		foreach (KeyValuePair<string, string[]> c in Children) Engine.RegisterChildren(c.Key, c.Value);
		foreach (KeyValuePair<string, string> t in Tags) Engine.RegisterTag(t.Key, t.Value);
		foreach (string u in Unfilled) Engine.RegisterUnfilled(u);
		foreach (KeyValuePair<string, int[]> e in EntryArrays) Engine.RegisterEntryArray(e.Key, e.Value);
		foreach (KeyValuePair<string, object> v in PrefabValues) Engine.RegisterPrefabValue(v.Key, v.Value);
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
		while (!quit && !Engine.QuitRequested)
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
		Engine.Quit();
		if (!quit) Environment.Exit(0);		// the game quit itself (Application.Quit): no more input is read
	}

	// one command, on the frame thread between frames
	public static void Run(string cmd)
	{
		string[] w = cmd.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		// a path with spaces (PopupCameraManager names a popup's camera "popup <level> <type>") is quoted: send "<path>" <method> [arg]
		int end = cmd.StartsWith("send \"") ? cmd.IndexOf('"', 6) : -1;
		if (end > 0)
		{
			List<string> q = new List<string> { "send", cmd.Substring(6, end - 6) };
			q.AddRange(cmd.Substring(end + 1).Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries));
			w = q.ToArray();
		}
		try
		{
			switch (w[0])
			{
			case "quit": quit = true; break;
			case "scene": Console.WriteLine(Application.loadedLevelName); break;
			case "show": Console.Write(Show()); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "gui": GUI.Press(cmd.Substring(4)); break;
			case "drag":	// drag <x0> <y0> <x1> <y1>: a finger across the screen (pixels, from the bottom left)
				float[] p = Array.ConvertAll(cmd.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1..5], s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
				Input.Drag(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]), 8);
				break;
			case "send":
				GameObject go = w.Length > 2 ? FindPath(w[1]) : null;
				if (go == null) { Console.WriteLine("no object " + (w.Length > 1 ? w[1] : "")); break; }
				if (w.Length > 3) go.SendMessage(w[2], w[3], SendMessageOptions.RequireReceiver);
				else go.SendMessage(w[2], SendMessageOptions.RequireReceiver);
				break;
			default: Console.WriteLine("commands: send <object path> <method> [arg], key <key>, gui <button text>, drag <x0> <y0> <x1> <y1>, show, wait <seconds>, scene, quit"); break;
			}
		}
		catch (Exception e) { Console.Error.WriteLine("Player: " + e); }
	}

	// an object by its path from a root ("Root/Child/Leaf"), active or not; "Name[n]" is the n-th (from 0) of the
	// children so named, as `show` lists them (the items of a list all carry their prefab's name)
	public static GameObject FindPath(string path)
	{
		string[] parts = path.Split('/');
		foreach (GameObject root in Engine.Roots)
		{
			if (root == null || root.name != parts[0]) continue;
			Transform t = root.transform;
			for (int i = 1; i < parts.Length && t != null; i++) t = FindChild(t, parts[i]);
			if (t != null) return t.gameObject;
		}
		return null;
	}

	static Transform FindChild(Transform parent, string part)
	{
		int open = part.LastIndexOf('['), n;
		if (open <= 0 || !part.EndsWith("]") || !int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n)) return parent.Find(part);
		string name = part.Substring(0, open);
		for (int i = 0; i < parent.childCount; i++)
			if (parent.GetChild(i).name == name && n-- == 0) return parent.GetChild(i);
		return null;
	}

	// the screen: the active objects of the scene, with the texts they show
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene " + Application.loadedLevelName);
		foreach (GameObject root in Engine.Roots)
			if (root != null) Show(sb, root.transform, 0);
		foreach (string drawn in GUI.Drawn) sb.AppendLine("gui " + drawn);
		return sb.ToString();
	}

	static void Show(StringBuilder sb, Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) return;
		sb.Append(' ', depth * 2).Append(t.name);
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			SpriteText text = c as SpriteText;
			TextMesh mesh = c as TextMesh;
			if (text != null && !text.IsHidden() && !string.IsNullOrEmpty(text.Text)) sb.Append("  \"").Append(text.Text).Append('"');
			if (mesh != null && !string.IsNullOrEmpty(mesh.text)) sb.Append("  \"").Append(mesh.text).Append('"');
			if (c is UIProgressBar || c is UISlider) sb.Append("  ").Append((c is UISlider ? ((UISlider)c).Value : ((UIProgressBar)c).Value).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
		}
		sb.AppendLine();
		for (int i = 0; i < t.childCount; i++) Show(sb, t.GetChild(i), depth + 1);
	}
}
