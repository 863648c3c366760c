// Tests of the tutorial job: the intro movie (shown once a day, skippable), the new user's NPC lines in the main
// title, the tutorial skipped and rewarded (EV_TUT_C_A) and so marked done at the next start, the in-game tutorial
// led chapter by chapter (casting, reeling, equipment, jerking, power zone, stun) to its end, the NPC dialog's
// input rules.
using System.IO;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class TutorialTests : System.IDisposable
{
	readonly GameStateSnapshot m_state = new GameStateSnapshot();
	public void Dispose() { m_state.Dispose(); }

	// the game as the Player starts it: strings loaded (LoadingScene), then FirstScene. The plug-in flags are static, the
	// plug-ins live on PluginManager: a fresh world (TestHost.Start) is a fresh app start for them too.
	public static void StartFirstScene(bool skipIntro)
	{
		if (PluginManager.Instance.IsMercuryInit && PluginManager.Instance.Mercury == null)
			typeof(PluginManager).GetField("b_initMercury", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		LocalizationData.LoadFontFromResources();
		Localization.SetLocale(LANGUAGE_OPTION.USA, true);
		TestHost.Load("FirstScene", 0.5f);
		if (skipIntro && FirstScene.Instance.m_btnBackground.methodToInvoke == "OnSkipIntro") TestHost.Send("FirstScene", "OnSkipIntro");
	}

	static void NewDevice()
	{
		File.Delete(Application.persistentDataPath + "/intro.txt");
		if (File.Exists(Application.persistentDataPath + "/patch/ver.txt")) File.Delete(Application.persistentDataPath + "/patch/ver.txt");		// the patch (strings with it) downloaded again
		if (Directory.Exists(Application.persistentDataPath))
			foreach (string save in Directory.GetFiles(Application.persistentDataPath, "save2.txt", SearchOption.AllDirectories)) File.Delete(save);
		UserInfo.Data.m_listFirstEnter.Clear();
		UserInfo.Data.m_listEventComplete.Clear();
	}

	static string NpcLine()
	{
		NPC_Dialog npc = NPC_Dialog.Instance;
		return npc == null || !npc.gameObject.activeInHierarchy ? null : npc.m_textLongDesc.Text;
	}

	[Fact]
	public void NewUser_HearsTheNpcLines_SkipsTheTutorial_AndIsNotShownItAgain()
	{
		GameServer server = TestHost.Start();
		server.User.events.RemoveAll(e => e.id.StartsWith("EV_TUT"));	// a user who has not done the tutorial
		NewDevice();
		StartFirstScene(true);
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");
		Assert.Equal(UserInfo.InGameTutorialV2.InGameCasting, UserInfo.eCurrInGameTutorial);
		MainTitleScene title = MainTitleScene.Instance;

		// the NPC's lines, one per touch (each after the dialog's input lock)
		foreach (string key in new[] { "MainTitle_Tut_01", "MainTitle_Tut_02", "MainTitle_Tut_03" })
		{
			string line = Localization.Get(key);
			Assert.NotEqual(key, line);
			Assert.True(TestHost.Frames(() => NpcLine() == line, 10f), "line: " + line + " (shown: " + NpcLine() + ")");
			Assert.True(title.Temp_m_vOrgPos);				// the main title is in its tutorial
			TestHost.Frames(() => false, 1.6f);
			NPC_Dialog.Instance.gameObject.SendMessage("OnYes");
		}
		// after the last line: the arrow to the boat and the "skip" panel
		Assert.True(TestHost.Frames(() => title.m_objArrow.activeSelf, 5f), "arrow");

		title.gameObject.SendMessage("OnTutAllSkip");
		PopupSimpleConfirmCamera confirm = null;
		Assert.True(TestHost.Frames(() => (confirm = LevelEnergyTests.Find<PopupSimpleConfirmCamera>()) != null, 5f), "skip confirm");
		TestHost.Frames(() => false, 0.5f);
		confirm.gameObject.SendMessage("OnYes1");
		Assert.True(TestHost.Frames(() => UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd, 600f), "tutorial done");
		Assert.Contains(server.User.events, e => e.id == "EV_TUT_C_A");
		Assert.Equal("1", UserInfo.GetFirstEnter("EV_TUT_C_A"));
		Assert.False(title.m_objArrow.activeSelf);
		UserInfo.SaveNow();

		// the next start: the tutorial is done, the main title shows no lines
		UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
		StartFirstScene(true);
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title again");
		Assert.Equal(UserInfo.InGameTutorialV2.InGameTutorialEnd, UserInfo.eCurrInGameTutorial);
		TestHost.Frames(() => false, 3f);
		Assert.Null(NpcLine());
	}

	[Fact]
	public void NewUser_TakingTheBoat_IsToldInTheGameHowToCast()
	{
		GameServer server = TestHost.Start();
		server.User.events.RemoveAll(e => e.id.StartsWith("EV_TUT"));
		NewDevice();
		StartFirstScene(true);
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");
		TestHost.Frames(() => false, 3f);						// the title set up (its ship animations)
		TestHost.Send("MainTitleScene", "OnGo");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene", 20f), "game scene");
		// the tutorial's ready state opens the NPC dialog (InGameProc.InitNpcDialog) with the casting chapter's first line
		Assert.True(TestHost.Frames(() => NpcLine() == Localization.Get("Tut_Casting_01_Summary"), 30f), "casting line: " + NpcLine());
		Assert.Equal(FISHING_STATE.TutReady, Singleton<InGameProc>.Instance.m_eFishingState);
	}

	// the line a dialog shows now (long or short style): the game's own, or a popup's (the shop's steps)
	static bool Says(string key)
	{
		return Saying(key) != null;
	}

	static NPC_Dialog Saying(string key)
	{
		string line = Localization.Get(key);
		InGameProc proc = Singleton<InGameProc>.Instance;
		foreach (NPC_Dialog npc in new[] { NPC_Dialog.Instance, proc == null ? null : proc.m_npcDialog })
		{
			SpriteText curr = npc == null ? null : (SpriteText)typeof(NPC_Dialog).GetField("m_textCurrDesc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(npc);
			if (npc != null && npc.gameObject.activeInHierarchy && curr != null && curr.Text == line) return npc;
		}
		return null;
	}

	// reeled in as told to the landing, the result's sell
	static void LandAndSell(InGameProc proc, GameObject panel)
	{
		bool reeling = false;
		Assert.True(TestHost.Frames(() =>
		{
			if (proc.m_eFishingState != FISHING_STATE.TutFighting) return true;
			Reel(panel, ref reeling);
			return false;
		}, 600f), "landing: " + proc.m_eFishingState + " " + UserInfo.eCurrInGameTutorial);
		panel.SendMessage("OnReelUp");
		Assert.True(TestHost.Frames(() => PopupLandingSuccessCamera.Instance != null && proc.m_eFishingState == FISHING_STATE.PostLanding, 15f), "result: " + proc.m_eFishingState);
		TestHost.Frames(() => false, 1f);
		PopupLandingSuccessCamera.Instance.gameObject.SendMessage("OnSell");
	}

	// the reel button held while the tension is low, let go when high
	static void Reel(GameObject panel, ref bool reeling)
	{
		reeling = panel.GetComponent<InGamePanel>().m_bReelBtnDn;
		float t = EquipInfo.m_fCurrTensionRatio;
		if (!reeling && t < 0.6f) { panel.SendMessage("OnReelDown"); reeling = true; }
		else if (reeling && t > 0.9f) { panel.SendMessage("OnReelUp"); reeling = false; }
	}

	// the reel button held to the power zone, let go over it
	static void PowerZone(GameObject panel, ref bool reeling)
	{
		reeling = panel.GetComponent<InGamePanel>().m_bReelBtnDn;
		float t = EquipInfo.m_fCurrTensionRatio;
		if (!reeling && t < InGameData.fPowerZoneRatio + 0.03f) { panel.SendMessage("OnReelDown"); reeling = true; }
		else if (reeling && t > 0.98f) { panel.SendMessage("OnReelUp"); reeling = false; }
	}

	// a touch on the dialog that shows this line (after its input lock)
	static void Tap(string key)
	{
		Assert.True(TestHost.Frames(() => Says(key), 20f), "line " + key + ": " + UserInfo.eCurrInGameTutorial + " " + Singleton<InGameProc>.Instance.m_eFishingState);
		TestHost.Frames(() => false, 2.2f);
		Saying(key).OnYes();
	}

	[Fact]
	public void NewUser_IsLedThroughEveryChapter_ToTheTutorialsEnd_ThenPlaysOn()
	{
		GameServer server = TestHost.Start();
		server.User.events.RemoveAll(e => e.id.StartsWith("EV_TUT"));
		NewDevice();
		StartFirstScene(true);
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");
		TestHost.Frames(() => false, 3f);
		TestHost.Send("MainTitleScene", "OnGo");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene", 20f), "game scene");
		InGameProc proc = Singleton<InGameProc>.Instance;
		System.Action tap = () => { TestHost.Frames(() => false, 1.6f); NPC_Dialog.Instance.OnYes(); };

		// casting: the summary (a tap), the gauge (the reel button), "cast now" (the cast), then "wait for a bite"
		Assert.True(TestHost.Frames(() => Says("Tut_Casting_01_Summary"), 30f), "summary");
		GameObject panel = proc.m_uiInGamePanel.gameObject;
		tap();
		Assert.True(TestHost.Frames(() => Says("Tut_HitGage_01"), 5f), "gauge");
		panel.SendMessage("OnReelDown");
		Assert.True(TestHost.Frames(() => Says("Tut_Casting_01"), 5f), "cast now");
		panel.SendMessage("OnReelUp");
		panel.SendMessage("OnCasting");
		Assert.True(TestHost.Frames(() => Says("Tut_Casting_01_Complete"), 10f), "wait for a bite: " + proc.m_eFishingState);
		Assert.True(TestHost.Frames(() => server.User.events.Exists(e => e.id == "EV_TUT_C_1"), 5f), "casting chapter saved");

		// the bite, hooked: the reeling chapter's summary (a tap), then "hold it" while fighting
		Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Loading, 30f), "bite: " + proc.m_eFishingState);
		panel.SendMessage("OnHooking");
		Assert.True(TestHost.Frames(() => Says("Tut_Reeling_01_Summary"), 10f), "reeling summary: " + proc.m_eFishingState);
		Assert.Equal(UserInfo.InGameTutorialV2.InGameReeling, UserInfo.eCurrInGameTutorial);
		tap();
		Assert.True(TestHost.Frames(() => Says("Tut_Reeling_01_Press") && proc.m_eFishingState == FISHING_STATE.TutFighting, 5f), "hold it: " + proc.m_eFishingState);
		panel.SendMessage("OnReelDown");
		Assert.True(TestHost.Frames(() => Says("Tut_Reeling_01_Release"), 20f), "let go");
		panel.SendMessage("OnReelUp");
		Assert.True(TestHost.Frames(() => Says("Tut_Reeling_01_Start"), 20f), "reel in");

		// reeling in as told (held while the tension is low, let go when high) to the landing
		bool reeling = false;
		Assert.True(TestHost.Frames(() =>
		{
			if (proc.m_eFishingState != FISHING_STATE.TutFighting) return true;
			Reel(panel, ref reeling);
			return false;
		}, 600f), "landing: " + proc.m_eFishingState + " " + EquipInfo.m_fCurrTensionRatio + " " + UserInfo.eCurrInGameTutorial);
		panel.SendMessage("OnReelUp");
		Assert.Equal(FISHING_STATE.TutLanding, proc.m_eFishingState);

		// the result, then "you caught your first fish": a tap takes the reward and the next chapter
		Assert.True(TestHost.Frames(() => PopupLandingSuccessCamera.Instance != null && proc.m_eFishingState == FISHING_STATE.PostLanding, 15f), "result: " + proc.m_eFishingState);
		TestHost.Frames(() => false, 1f);
		PopupLandingSuccessCamera.Instance.gameObject.SendMessage("OnSell");
		Assert.True(TestHost.Frames(() => Says("Tut_Reeling_01_Complete"), 20f), "first fish: " + proc.m_eFishingState);
		Assert.True(TestHost.Frames(() => server.User.events.Exists(e => e.id == "EV_TUT_C_2"), 5f), "reeling chapter saved");
		tap();
		Assert.True(TestHost.Frames(() => UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip, 10f), "next chapter: " + UserInfo.eCurrInGameTutorial);
		Assert.Contains(server.User.events, e => e.id == "EV_TUT_1");

		// equipment: "enter the shop" (the shop button; casting is locked meanwhile), then the shop's own steps
		Assert.True(TestHost.Frames(() => Says("Tut_Equip_01"), 10f), "enter the shop");
		TestHost.Frames(() => false, 0.5f);
		panel.SendMessage("OnCasting");
		TestHost.Frames(() => false, 0.5f);
		Assert.Equal(FISHING_STATE.TutReady, proc.m_eFishingState);
		TestHost.Send("InGameEquipUI3", "OnTapShopIcon");
		Tap("Tut_Shop_01_Introduce");
		Assert.True(TestHost.Frames(() => Says("Tut_Shop_01_Help"), 10f), "pick a rod: " + UserInfo.eCurrInGameEquipTut);
		PopupShopV7Camera shop = PopupShopV7Camera.Instance;
		shop.m_list.GetItem(1).gameObject.SendMessage("OnClick");
		Assert.True(TestHost.Frames(() => UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Detail, 5f), "detail");
		TestHost.Frames(() => false, 1f);
		shop.m_detail.gameObject.SendMessage("OnBuyGold");
		PopupRodOptionCamera option = null;
		Assert.True(TestHost.Frames(() => (option = LevelEnergyTests.Find<PopupRodOptionCamera>()) != null, 10f), "bought: " + UserInfo.eCurrInGameEquipTut);
		Assert.True(TestHost.Frames(() => server.User.events.Exists(e => e.id == "EV_TUT_C_3"), 5f), "equipment chapter saved");
		TestHost.Frames(() => false, 1f);
		option.gameObject.SendMessage("OnYes");
		Tap("Tut_Shop_01_Desc");
		Assert.True(TestHost.Frames(() => UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Back, 5f), "back: " + UserInfo.eCurrInGameEquipTut);
		TestHost.Frames(() => false, 1f);
		LevelEnergyTests.Find<TopbarCommonUI>().gameObject.SendMessage("OnTopbarBack");
		Tap("Tut_Equip_01_Complete");

		// jerking: cast, then the free fight
		Assert.True(TestHost.Frames(() => Says("Tut_Jerking_01_Start"), 10f), "jerking: " + UserInfo.eCurrInGameTutorial + " " + UserInfo.eCurrInGameJerkingTut);
		TestHost.Frames(() => false, 1f);
		panel.SendMessage("OnCasting");
		Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Loading, 60f), "bite: " + proc.m_eFishingState);
		panel.SendMessage("OnHooking");
		Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.TutFighting, 5f), "free fight: " + proc.m_eFishingState);
		Assert.Equal(UserInfo.InGameJerkingTutorial.FreeFighting, UserInfo.eCurrInGameJerkingTut);
		// fought as told, then the brake: two briefs (a tap each), the fish jumps
		Assert.True(TestHost.Frames(() => { Reel(panel, ref reeling); return Says("Tut_Jerking_01_Introduce"); }, 30f), "brake: " + UserInfo.eCurrInGameJerkingTut);
		panel.SendMessage("OnReelUp"); reeling = false;
		Tap("Tut_Jerking_01_Introduce");
		Tap("Tut_Jerking_01_Summary");
		Assert.True(TestHost.Frames(() => Says("Tut_Jerking_01") && InGameInfo.m_bRodJerkTime, 10f), "jerk now: " + UserInfo.eCurrInGameJerkingTut);
		Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
		Input.Drag(from, from + new Vector2(TargetFishInfo.m_bMoveRight ? 200f : -200f, 0f), 8);
		Assert.True(TestHost.Frames(() => Says("Tut_Jerking_Reeling_01"), 10f), "reel in: " + UserInfo.eCurrInGameJerkingTut);
		LandAndSell(proc, panel);
		Tap("Tut_Jerking_01_Complete");
		Assert.True(TestHost.Frames(() => server.User.events.Exists(e => e.id == "EV_TUT_C_4"), 5f), "jerking chapter saved");

		// power zone: cast, the fish appears (a tap)
		Assert.True(TestHost.Frames(() => Says("Tut_Dragging_01_Start"), 10f), "power zone: " + UserInfo.eCurrInGameTutorial + " " + UserInfo.eCurrInGamePowerZoneTut);
		TestHost.Frames(() => false, 1f);
		panel.SendMessage("OnCasting");
		Assert.True(TestHost.Frames(() => proc.m_eFishingState == FISHING_STATE.Loading, 60f), "bite: " + proc.m_eFishingState);
		panel.SendMessage("OnHooking");
		Tap("Tut_Dragging_01_Appear");
		Tap("Tut_Dragging_01_Introduce");
		Tap("Tut_Dragging_01_Summary");
		// reeled into the power zone (held, let go only over it), twice
		foreach (string key in new[] { "Tut_Dragging_01_FirstSuccess", "Tut_Dragging_01_Success" })
		{
			Assert.True(TestHost.Frames(() => Says("Tut_Dragging_01_Desc"), 20f), "into the power zone: " + UserInfo.eCurrInGamePowerZoneTut);
			Assert.True(TestHost.Frames(() => { PowerZone(panel, ref reeling); return Says(key); }, 30f), key + ": " + UserInfo.eCurrInGamePowerZoneTut + " " + EquipInfo.m_fCurrTensionRatio);
			panel.SendMessage("OnReelUp"); reeling = false;
			Tap(key);
		}
		// held in the power zone: over it the line-break notice (let go, on again), the stun gauge fills, then "let go"
		bool notice = false;
		Assert.True(TestHost.Frames(() =>
		{
			reeling = panel.GetComponent<InGamePanel>().m_bReelBtnDn;
			if (proc.m_eFishingState == FISHING_STATE.LineBreakingNoti)
			{
				if (Says("#RealTime_LineBreakNoti_01") && reeling) { notice = true; panel.SendMessage("OnReelUp"); reeling = false; }
			}
			else if (!reeling) { panel.SendMessage("OnReelDown"); reeling = true; }
			return Says("Tut_Dragging_01_Release");
		}, 60f), "gauge full: " + UserInfo.eCurrInGamePowerZoneTut + " " + FightingInfo.m_fCurrStunDamage + " " + proc.m_eFishingState);
		Assert.True(notice, "line-break notice");
		panel.SendMessage("OnReelUp"); reeling = false;

		// stun
		Tap("Tut_Stun_01_ComboIntroduce");
		Tap("Tut_Stun_01_ComboSummary");
		Tap("Tut_Stun_01_Introduce");
		// the line to relax closes itself (input locked meanwhile), then the nudge to a combo and the first combo
		Assert.True(TestHost.Frames(() => Says("Tut_Stun_01_Relax") && InGameData.bInputLock, 5f), "relax: " + UserInfo.eCurrInGameStunTut);
		Assert.True(TestHost.Frames(() => Says("Tut_Stun_01_InduceCombo"), 10f), "induce: " + UserInfo.eCurrInGameStunTut);
		Assert.True(TestHost.Frames(() => UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.FirstExConsecutiveSpins, 5f), "first combo: " + UserInfo.eCurrInGameStunTut);
		// reeled on and on: the combo fills the stun gauge
		Assert.True(TestHost.Frames(() => Says("Tut_Stun_01_UseCombo") && UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ExConsecutiveSpins, 10f), "combo: " + UserInfo.eCurrInGameStunTut);
		panel.SendMessage("OnReelDown");
		Assert.True(TestHost.Frames(() => Says("Tut_Stun_01_ComboSuccess"), 60f), "combo stun: " + UserInfo.eCurrInGameStunTut + " " + FightingInfo.m_fCurrStunDamage);
		panel.SendMessage("OnReelUp");
		Tap("Tut_Stun_01_ComboSuccess");
		Tap("Tut_Stun_01_Summary");
		// the swipe up stuns the fish, reeled in meanwhile, then the real fight to the landing
		Assert.True(TestHost.Frames(() => Says("Tut_Stun_01_Use"), 10f), "stun it: " + UserInfo.eCurrInGameStunTut);
		TestHost.Frames(() => false, 1f);
		Vector2 bottom = new Vector2(Screen.width / 2, Screen.height * 0.2f);
		Input.Drag(bottom, bottom + new Vector2(0f, Screen.height * 0.5f), 8);
		Assert.True(TestHost.Frames(() => Says("Tut_Stun_01_Reeling"), 10f), "reel while stunned: " + UserInfo.eCurrInGameStunTut);
		panel.SendMessage("OnReelDown");
		Assert.True(TestHost.Frames(() => Says("Tut_Stun_01_RealFighting"), 20f), "real fight: " + UserInfo.eCurrInGameStunTut);
		LandAndSell(proc, panel);
		Tap("Tut_Stun_01_Complete");
		Assert.True(TestHost.Frames(() => server.User.events.Exists(e => e.id == "EV_TUT_C_5"), 5f), "stun chapter saved");
		Tap("Tut_Stun_01_Reward");
		System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
		System.Action<string> keep = Engine.Log;
		Engine.Log = l => { if (l.Contains("Exception")) errors.Add(l); keep(l); };
		try
		{
			Tap("Tut_01_End");
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 30f), "main title");
			Assert.True(TestHost.Frames(() => LevelEnergyTests.Find<PopupEventCamera>() != null, 10f), "the in-app guide");
		}
		finally { Engine.Log = keep; }
		Assert.Empty(errors);
		Assert.Equal(UserInfo.InGameTutorialV2.InGameTutorialEnd, UserInfo.eCurrInGameTutorial);
		Assert.Equal(UserInfo.BeginnerGuide.InAppAndHUB, UserInfo.eBeginnerGuide);

		// then plays on normally: the boat to the normal fishing state
		TestHost.Frames(() => false, 3f);
		PopupCameraManager.PopAll();
		TestHost.Send("MainTitleScene", "OnGo");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName != "MainTitleScene", 20f), "boat");
		Assert.Equal("WorldMapScene", Application.loadedLevelName);
		TestHost.Frames(() => false, 2f);
		TestHost.Send("WorldMapUI", "TapMap01Button");
		TestHost.Frames(() => false, 0.5f);
		TestHost.Send("PopupWorldmapCamera(Clone)", "OnYes");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "InGameScene" && Singleton<InGameProc>.Instance.m_eFishingState == FISHING_STATE.Ready, 30f), "normal fishing: " + Application.loadedLevelName);

		// a second start: the tutorial is done
		UserInfo.SaveNow();
		UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
		StartFirstScene(true);
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title again");
		Assert.Equal(UserInfo.InGameTutorialV2.InGameTutorialEnd, UserInfo.eCurrInGameTutorial);
	}

	[Fact]
	public void Intro_PlaysOnceADay_AndSkippingItGoesStraightOn()
	{
		GameServer server = TestHost.Start();
		NewDevice();
		Assert.True(IntroInfo.IsShowIntroMovie());
		StartFirstScene(false);
		Assert.Equal("OnSkipIntro", FirstScene.Instance.m_btnBackground.methodToInvoke);	// the intro plays
		Assert.False(IntroInfo.IsShowIntroMovie());						// and not again today

		TestHost.Send("FirstScene", "OnSkipIntro");
		Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");
	}

	[Fact]
	public void Intro_NotSkipped_PlaysTheCatchThrough_ThenTheLoginGoesOn()
	{
		TestHost.Start();
		NewDevice();
		System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
		System.Action<string> keep = Engine.Log;
		Engine.Log = s => { if (s.Contains("Exception")) errors.Add(s); keep(s); };
		try
		{
			StartFirstScene(false);
			IntroMovie intro = FirstScene.Instance.m_Intro;
			System.Collections.Generic.List<INTRO_STATE> seen = new System.Collections.Generic.List<INTRO_STATE>();
			// cast, wait, bite, fight: the fish's jump ends the movie (Ending), then the title shows (and sets Ending again)
			Assert.True(TestHost.Frames(() =>
			{
				if (seen.Count == 0 || seen[seen.Count - 1] != intro.m_eIntroState) seen.Add(intro.m_eIntroState);
				return FirstScene.Instance.m_btnBackground.methodToInvoke != "OnSkipIntro";
			}, 60f), "intro end");
			Assert.Equal("Idle,Ready,Casting,Idle,Waiting,Hooking,Braking,Fighting,Ending,Idle,Ending", string.Join(",", seen));
			Assert.True(TestHost.Frames(() => Application.loadedLevelName == "MainTitleScene", 600f), "main title");
			Assert.Empty(errors);
		}
		finally { Engine.Log = keep; }
	}

	[Fact]
	public void NpcDialog_IgnoresATouchTooSoonAfterALine()
	{
		TestHost.Start();
		LocalizationData.LoadFontFromResources();
		Localization.SetLocale(LANGUAGE_OPTION.USA, true);
		UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
		TestHost.Load("MainTitleScene", 0.5f);
		string first = Localization.Get("MainTitle_Tut_01"), second = Localization.Get("MainTitle_Tut_02");
		Assert.True(TestHost.Frames(() => NpcLine() == first, 10f), "first line");
		TestHost.Frames(() => false, 1.6f);
		NPC_Dialog.Instance.OnYes();
		Assert.True(TestHost.Frames(() => NpcLine() == second, 2f), "second line");
		NPC_Dialog.Instance.OnYes();						// too soon: 0.7 s after each line
		TestHost.Frames(() => false, 0.3f);
		Assert.Equal(second, NpcLine());
		TestHost.Frames(() => false, 0.6f);
		NPC_Dialog.Instance.OnYes();
		Assert.True(TestHost.Frames(() => NpcLine() == Localization.Get("MainTitle_Tut_03"), 2f), "third line");
	}
}

// What a test of these jobs changes in the process-wide game state (static in the game's code), put back after it
// so that the next test starts as a fresh app would: no popup on the stack, the tutorial state as it was.
public sealed class GameStateSnapshot : System.IDisposable
{
	readonly UserInfo.InGameTutorialV2 m_tutorial = UserInfo.eCurrInGameTutorial;
	readonly string m_lastLeaveMap = MapInfo.m_strLastLeaveMapID;

	public void Dispose()
	{
		PopupCameraManager.PopAll();
		FirstScene.ServerNotice.Clear();
		UserInfo.eCurrInGameTutorial = m_tutorial;
		MapInfo.m_strLastLeaveMapID = m_lastLeaveMap;
	}
}
