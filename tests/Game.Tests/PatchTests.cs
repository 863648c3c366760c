// Tests of the patch download: FirstScene.PatchAfter fetches hash.txt and the files it lists from the patch URL that the
// server gives (SResFirstData), into persistentDataPath/patch; PatchLoader2 then loads the game data from data.unity3d.
using System;
using System.Collections.Generic;
using System.IO;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class PatchTests
{
	static string PatchDir { get { return Application.persistentDataPath + "/patch/"; } }

	// the Player's start (LoadingScene -> FirstScene -> patch -> login -> MainTitleScene), the intro skipped when it plays
	// (a first start of the day): `send FirstScene OnSkipIntro`, what the background's touch invokes then
	static bool RunToMainTitle()
	{
		StartGame();
		return TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 60f);
	}

	static void StartGame()
	{
		UserInfo.DataVersion = string.Empty;
		Engine.LoadScene("LoadingScene");
		TestHost.Frames(() => FirstScene.Instance != null && FirstScene.Instance.m_btnBackground.methodToInvoke == "OnSkipIntro"
			|| UserInfo.DataVersion != string.Empty, 10f);
		if (UserInfo.DataVersion == string.Empty && FirstScene.Instance.m_btnBackground.methodToInvoke == "OnSkipIntro")
			TestHost.Send("FirstScene", "OnSkipIntro");
	}

	static Dictionary<string, DateTime> Files()
	{
		Dictionary<string, DateTime> d = new Dictionary<string, DateTime>();
		foreach (string f in Directory.GetFiles(PatchDir)) d[Path.GetFileName(f)] = File.GetLastWriteTimeUtc(f);
		return d;
	}

	[Fact]
	public void FirstStartDownloadsThePatchAndLoadsTheDataFromIt_SecondStartDownloadsNothing()
	{
		GameServer server = TestHost.Start();				// a new device: nothing in persistentDataPath
		try
		{
			Assert.True(RunToMainTitle(), "first start reached " + Application.loadedLevelName);
			Assert.Equal("1.0.0", UserInfo.DataVersion);		// the tables came from data.unity3d
			Assert.Equal(new HashSet<string>(GameData.ListBattleData.ConvertAll(b => b.m_strFishID)).Count, GameData.ListBattleData.Count);	// loaded from Resources, then from the patch: once each
			Assert.Equal(server.Patch.Version, File.ReadAllText(PatchDir + "ver.txt"));
			string hash = System.Text.Encoding.UTF8.GetString(server.Patch.Get(server.Patch.Version, "android", "hash.txt"));
			Dictionary<string, PatchInfo> listed = PatchInfo.Decode(hash);
			Assert.Contains("data.unity3d", listed.Keys);
			foreach (PatchInfo p in listed.Values)
				Assert.Equal(server.Patch.Get(server.Patch.Version, "android", p.name), File.ReadAllBytes(PatchDir + p.name));
			Assert.Equal(listed.Count, PatchInfo.Decode(File.ReadAllText(PatchDir + "hash.txt")).Count);
		}
		finally { server.Stop(); }

		Dictionary<string, DateTime> before = Files();
		System.Threading.Thread.Sleep(2100);				// the server started again later (a zip entry's time counts in 2 s)
		server = TestHost.Start(true);						// the same device again
		try
		{
			Assert.True(RunToMainTitle(), "second start reached " + Application.loadedLevelName);
			Assert.Equal(before, Files());
			Assert.Equal("1.0.0", UserInfo.DataVersion);
		}
		finally { server.Stop(); }
	}

	// AssetBundleManager (FishLoader's patch path): a bundle of persistentDataPath/patch is read once, every waiter gets it;
	// one that is not there stays unloaded and is tried again on the next request
	[Fact]
	public void AssetBundleManagerLoadsADownloadedBundleOnceForAllWaiters_AMissingOneStaysUnloaded()
	{
		GameServer server = TestHost.Start();
		try
		{
			Directory.CreateDirectory(PatchDir);
			File.WriteAllBytes(PatchDir + "data.unity3d", server.Patch.Get(server.Patch.Version, "android", "data.unity3d"));
			string url = PatchInfo.WWWFilePatchByName("data");
			Assert.Null(PatchInfo.WWWFilePatchByName("Resources/Fish/F_0001"));		// shipped in Resources, not patched

			List<AssetBundle> got = new List<AssetBundle>();
			AssetBundleManager.LoadAssetBundle(url, ab => got.Add(ab));
			AssetBundleManager.LoadAssetBundle(url, ab => got.Add(ab));
			Assert.Null(AssetBundleManager.GetAssetBundle(url));
			Assert.True(TestHost.Frames(() => got.Count == 2, 5f));
			Assert.Same(got[0], got[1]);
			Assert.Same(got[0], AssetBundleManager.GetAssetBundle(url));
			TextAsset data = got[0].Load("data", typeof(TextAsset)) as TextAsset;
			Assert.Equal("1.0.0", new JSONObject(PhpManager.DecryptTextStr(data.text))["version_name"].safeStr);

			string lost = PatchInfo.WWWFilePatchByName("fish");
			AssetBundleManager.LoadAssetBundle(lost, null);
			TestHost.Frames(() => false, 0.5f);
			Assert.Null(AssetBundleManager.GetAssetBundle(lost));
			File.WriteAllBytes(PatchDir + "fish.unity3d", server.Patch.Get(server.Patch.Version, "android", "data.unity3d"));
			AssetBundleManager.LoadAssetBundle(lost, null);
			Assert.True(TestHost.Frames(() => AssetBundleManager.GetAssetBundle(lost) != null, 5f), "not tried again");
		}
		finally { AssetBundleManager.Clean(); server.Stop(); }
	}

	[Fact]
	public void AFileMissingOnTheServerFailsThePatchWithItsMessage()
	{
		GameServer server = TestHost.Start();
		List<string> log = new List<string>();
		Action<string> keep = Engine.Log;
		Engine.Log = s => { lock (log) log.Add(s); keep(s); };
		try
		{
			server.Patch.Remove("font.unity3d");
			StartGame();
			Assert.True(TestHost.Frames(() => { lock (log) return log.Exists(s => s.Contains("LoginFail")); }, 40f), "no LoginFail");
			TestHost.Frames(() => false, 1f);

			string fail;
			lock (log) fail = log.Find(s => s.Contains("LoginFail"));
			Assert.Contains("font.unity3d: download fail, 404", fail);
			Assert.Equal("FirstScene", Application.loadedLevelName);
			Assert.False(File.Exists(PatchDir + "ver.txt"));						// the version is kept only when all came
			Assert.False(File.Exists(PatchDir + "font.unity3d"));
			PopupCamera popup = null;										// the message the player sees
			foreach (GameObject root in Engine.Roots)
				foreach (Component c in root.GetComponents<Component>())
					if (c is PopupCamera) popup = (PopupCamera)c;
			Assert.NotNull(popup);
			Assert.Equal(Localization.Get("#Error_ResIsNull"), popup.m_textContents.Text);
		}
		finally { Engine.Log = keep; server.Stop(); }
	}
}
