/*
 * Controls the fishing scene. It drives a SceneProcedure every frame and routes equipment-UI taps,
 * pause requests and shop visits. Each shop entry coroutine waits a frame and stops if the shop is
 * already showing. Otherwise it pauses the casting UI, waits briefly and snapshots the four
 * equipped item UIDs before opening the shop. OnShopHide and the retry callback compare current
 * gear to that snapshot and reload gear only if something changed. m_bPauseShow stops pause popups
 * from stacking.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Hashtable = System.Collections.Hashtable;
using Random = UnityEngine.Random;

public class InGameSceneManager : MonoBehaviour
{
	public static InGameSceneManager Instance;

	public SceneProcedure m_SceneProc;
	static SCENE_PROC m_eSceneProc;

	public UIPanel m_panelMain;

	InGameProc m_InGameProc;

	/// <summary>
	/// Equipped item UIDs captured just before the shop opens. When the shop closes, they are
	/// compared with the current equipment to decide whether gear must be reloaded and saved.
	/// </summary>
	long m_nOldRodUID;
	long m_nOldReelUID;
	long m_nOldLureUID;
	long m_nOldLineUID;

	public static SCENE_PROC eSceneProc
	{
		get { return m_eSceneProc; }
		set { m_eSceneProc = value; }
	}

	/// <summary>
	/// True while the pause menu or the battle-exit popup is up. OnPause refuses to open another
	/// while it is set, and DelegatePauseContinueAfter clears it.
	/// </summary>
	bool m_bPauseShow = false;
	public bool IsInGamePause
	{
		get { return m_bPauseShow; }
	}

	public void OnSceneEscape()
	{
		if (D.L) { Debug.Log("Scene Escape"); }

		// 메뉴 프록 : 일반 상태에서는 ESC가 끝내기였으나, 결제 계정설정 보관함 외에 속성창을 달 수 있어서 Pause로 호출함.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			return;
		}

		// 재시도 안내 등의 경우에 포즈 UI 처리 문제가 있어서 체크
		if (m_InGameProc.m_eLoadingState != LOADING_STATE.PostLoadComplete)
		{
			return;
		}
		
		OnPause();
	}

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Teardown runs in order: the scene procedure moves to EndProc, every popup camera is popped,
	/// and then the static Instance is cleared.
	/// </summary>
	void OnDestroy()
	{
		m_SceneProc.ChangeState(Singleton<EndProc>.Instance);
		PopupCameraManager.PopAll();

		Instance = null;
	}

	/// <summary>
	/// m_SceneProc and m_InGameProc are assigned only here, so Update, OnPause and every shop path
	/// depend on Start having run.
	/// </summary>
	void Start()
	{
		if (D.L) { Debug.Log("InGameScenManager Start"); }

		AppQuitCheckObject.On();

		PluginManager plugin = PluginManager.Instance;

		// Replaces any earlier hide callback with a no-op. Each shop entry path installs its own
		// callback before showing the shop.
		ShopInfo.Instance.m_delegateHide = delegate()
		{
		};

		InGameEquipUI3.SetDelegateEvent(DelegateInGameEquipEvent);

		m_SceneProc = new SceneProcedure();
		m_SceneProc.Init(SCENE_PROC.InGame);

		// Initial snapshot, used by ShopHideInFromRecommand or LandingAfterEquipChange if either
		// runs before any shop entry has refreshed it.
		m_nOldRodUID = UserInfo.Data.m_equipment.m_nRodUID;
		m_nOldReelUID = UserInfo.Data.m_equipment.m_nReelUID;
		m_nOldLureUID = UserInfo.Data.m_equipment.m_nLureUID;
		m_nOldLineUID = UserInfo.Data.m_equipment.m_nLineUID;

		PopupLandingFailCamera.Create();
		PopupLandingSuccessCamera.Create();

		// The top bar's pause button goes through the same OnPause checks as Escape and app
		// suspension.
		TopbarV2UI.DelegatePause = OnPause;
		m_InGameProc = Singleton<InGameProc>.Instance;

		InGameData.bInputLock = false;

		if (D.L) { Debug.Log("InGameScenManager End"); }
	}

	// 장비 스테이터스 UI
	public void DelegateInGameEquipEvent(EQUIP_UI_EVENT evt)
	{
		// Rod and reel taps open a detail popup whose callbacks refresh the UI, open the
		// owned-item box, or open the equipped item for upgrade. Line and lure taps do the same
		// only if IsExists accepts the equipped UID. Otherwise they open the buy page for the
		// last-used ID.
		if (D.L) { Debug.Log("DelegateInGameEquipEvent = " + evt); }

		// During the tutorial, only TapEquipInfo does anything; every other event returns
		// silently.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			// 장비보기 버튼만 사용 가능
			if (evt == EQUIP_UI_EVENT.TapEquipInfo)
			{
				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
				StartCoroutine(GoShop());
			}
			return;
		}

		if (evt == EQUIP_UI_EVENT.TapEquipInfo)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			StartCoroutine(GoShop());
		}
		else if (evt == EQUIP_UI_EVENT.TapKeys)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			UnityScene.GoGacha();
		}
		else if (evt == EQUIP_UI_EVENT.TapRod)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			PopupEquipDetailCamera camera = PopupEquipDetailCamera.Show();
			camera.m_nItemUID = UserInfo.Data.m_equipment.m_nRodUID;
			camera.m_delegateUpdateUI = delegate ()
			{
				InGameEquipUI3.Refresh();
			};
			camera.m_delegateEquipChange = delegate ()
			{
				// Passes -99999 instead of a UID here, whereas the upgrade guide below passes the
				// equipped rod's UID.
				StartCoroutine(GoShopWithMybox(-99999, Category.Rod));
			};
			camera.m_delegateUpgradeGuide = delegate () 
			{
				StartCoroutine(GoShopWithMybox(UserInfo.Data.m_equipment.m_nRodUID, Category.Rod));
			};
		}
		else if (evt == EQUIP_UI_EVENT.TapReel)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			PopupEquipDetailCamera camera = PopupEquipDetailCamera.Show();
			camera.m_nItemUID = UserInfo.Data.m_equipment.m_nReelUID;
			camera.m_delegateUpdateUI = delegate ()
			{
				InGameEquipUI3.Refresh();
			};
			camera.m_delegateEquipChange = delegate ()
			{
				StartCoroutine(GoShopWithMybox(-99999, Category.Reel));
			};
			camera.m_delegateUpgradeGuide = delegate ()
			{
				StartCoroutine(GoShopWithMybox(UserInfo.Data.m_equipment.m_nReelUID, Category.Reel));
			};
		}
		else if (evt == EQUIP_UI_EVENT.TapLine)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			// If IsExists rejects the equipped line UID, the player goes to the shop's buy page
			// for EquipInfo.m_strLastLineID instead of a detail popup.
			if (UserInfo.Instance.IsExists(UserInfo.Data.m_equipment.m_nLineUID))
			{
				PopupEquipDetailCamera camera = PopupEquipDetailCamera.Show();
				camera.m_nItemUID = UserInfo.Data.m_equipment.m_nLineUID;
				camera.m_delegateUpdateUI = delegate ()
				{
					InGameEquipUI3.Refresh();
				};
				camera.m_delegateEquipChange = delegate ()
				{
					StartCoroutine(GoShopWithMybox(-99999, Category.Line));
				};
			}
			else
			{
				StartCoroutine(GoShopWithBuyDetail(EquipInfo.m_strLastLineID));
			}
		}
		else if (evt == EQUIP_UI_EVENT.TapLure)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			if (UserInfo.Instance.IsExists(UserInfo.Data.m_equipment.m_nLureUID))
			{
				PopupEquipDetailCamera camera = PopupEquipDetailCamera.Show();
				camera.m_nItemUID = UserInfo.Data.m_equipment.m_nLureUID;
				camera.m_delegateUpdateUI = delegate ()
				{
					InGameEquipUI3.Refresh();
				};
				camera.m_delegateEquipChange = delegate ()
				{
					StartCoroutine(GoShopWithMybox(-99999, Category.Lure));
				};
			}
			else
			{
				StartCoroutine(GoShopWithBuyDetail(EquipInfo.m_strLastLureID));
			}
		}
		else if (evt == EQUIP_UI_EVENT.TapMission)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonNotYet);
		}
		else if (evt == EQUIP_UI_EVENT.TapQuest)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
			OnQuest();
		}
		else if (evt == EQUIP_UI_EVENT.TapBooster1)
		{
			long uid = UserInfo.Data.m_equipment.m_nBossterUID_1;
			// A zero UID sends the player to the buy page for a fixed item. Any other UID opens
			// the owned box on the Etc category at that booster.
			if (uid == 0)
			{
				StartCoroutine(GoShopWithBuyDetail("bs_0000_01"));
			}
			else
			{
				StartCoroutine(GoShopWithMybox(uid, Category.Etc));
			}
		}
		else if (evt == EQUIP_UI_EVENT.TapBooster2)
		{
			long uid = UserInfo.Data.m_equipment.m_nBossterUID_2;
			if (uid == 0)
			{
				StartCoroutine(GoShopWithBuyDetail("bs_0000_01"));
			}
			else
			{
				StartCoroutine(GoShopWithMybox(uid, Category.Etc));
			}
		}
		else if (evt == EQUIP_UI_EVENT.TapBooster3)
		{
			long uid = UserInfo.Data.m_equipment.m_nBossterUID_3;
			if (uid == 0)
			{
				StartCoroutine(GoShopWithBuyDetail("bs_0000_01"));
			}
			else
			{
				StartCoroutine(GoShopWithMybox(uid, Category.Etc));
			}
		}
		else
		{
			if (D.L) { Debug.LogError("unknown evt = " + evt); }
		}
	}
	// 상점으로 들어가기
	IEnumerator GoShop()
	{
		yield return null;

		// 이미 보이고 있는 경우, 딜레이 동안 누른 경우에 구매창으로 완전히 들어가버리는 문제 때문에 블럭해줌
		if (ShopInfo.Instance.IsShow == false)
		{
			m_panelMain.Dismiss();
			m_InGameProc.PauseInGameCastingUI();

			// Waits 0.2 s of unscaled real time, so the delay still elapses when Time.timeScale is
			// 0.
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - start < 0.2f)
			{
				yield return null;
			}

			// The snapshot is taken after the wait, just before the shop opens, so OnShopHide
			// compares against the gear worn on entry.
			m_nOldRodUID = UserInfo.Data.m_equipment.m_nRodUID;
			m_nOldReelUID = UserInfo.Data.m_equipment.m_nReelUID;
			m_nOldLureUID = UserInfo.Data.m_equipment.m_nLureUID;
			m_nOldLineUID = UserInfo.Data.m_equipment.m_nLineUID;

			// Forces the shop to open on its Shop box and Hit category.
			ShopPanel.s_box = Box.Shop;
			ShopPanel.s_category = Category.Hit;
			ShopInfo.Instance.m_delegateHide = OnShopHide;
			ShopInfo.Instance.Show();

			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
			{
				m_InGameProc.m_npcDialog.Hide();
			}
		}
	}

	IEnumerator GoShopInLanding()
	{
		// Same entry sequence as GoShop, but it keeps the shop's current box and category and
		// closes through OnShopHideInLanding. That callback only re-enables the camera and plays a
		// sound, leaving gear reloading to LandingAfterEquipChange.
		yield return null;

		// 이미 보이고 있는 경우, 딜레이 동안 누른 경우에 구매창으로 완전히 들어가버리는 문제 때문에 블럭해줌
		if (ShopInfo.Instance.IsShow == false)
		{
			m_panelMain.Dismiss();
			m_InGameProc.PauseInGameCastingUI();

			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - start < 0.2f)
			{
				yield return null;
			}

			m_nOldRodUID = UserInfo.Data.m_equipment.m_nRodUID;
			m_nOldReelUID = UserInfo.Data.m_equipment.m_nReelUID;
			m_nOldLureUID = UserInfo.Data.m_equipment.m_nLureUID;
			m_nOldLineUID = UserInfo.Data.m_equipment.m_nLineUID;

			ShopInfo.Instance.m_delegateHide = OnShopHideInLanding;
			ShopInfo.Instance.Show();
		}
	}

	IEnumerator GoShopWithMybox(long nItemUID, Category category)
	{
		// Opens the owned-item box at the given UID and category through ShowGotoInMy; closing
		// runs OnShopHide.
		yield return null;

		// 이미 보이고 있는 경우, 딜레이 동안 누른 경우에 구매창으로 완전히 들어가버리는 문제 때문에 블럭해줌
		if (ShopInfo.Instance.IsShow == false)
		{
			m_panelMain.Dismiss();
			m_InGameProc.PauseInGameCastingUI();

			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - start < 0.2f)
			{
				yield return null;
			}

			m_nOldRodUID = UserInfo.Data.m_equipment.m_nRodUID;
			m_nOldReelUID = UserInfo.Data.m_equipment.m_nReelUID;
			m_nOldLureUID = UserInfo.Data.m_equipment.m_nLureUID;
			m_nOldLineUID = UserInfo.Data.m_equipment.m_nLineUID;

			ShopInfo.Instance.m_delegateHide = OnShopHide;
			ShopInfo.Instance.ShowGotoInMy(nItemUID, category);
		}
	}

	IEnumerator GoShopWithBuyDetail(string strItemID)
	{
		// Same sequence as GoShop written with an early yield break. It opens the buy page for
		// strItemID through ShowGotoInShop.
		yield return null;

		// 이미 보이고 있는 경우, 딜레이 동안 누른 경우에 구매창으로 완전히 들어가버리는 문제 때문에 블럭해줌
		if (ShopInfo.Instance.IsShow == true)
		{
			yield break;
		}

		m_panelMain.Dismiss();
		m_InGameProc.PauseInGameCastingUI();

		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < 0.2f)
		{
			yield return null;
		}

		m_nOldRodUID = UserInfo.Data.m_equipment.m_nRodUID;
		m_nOldReelUID = UserInfo.Data.m_equipment.m_nReelUID;
		m_nOldLureUID = UserInfo.Data.m_equipment.m_nLureUID;
		m_nOldLineUID = UserInfo.Data.m_equipment.m_nLineUID;

		ShopInfo.Instance.m_delegateHide = OnShopHide;
		ShopInfo.Instance.ShowGotoInShop(strItemID);
	}

	public void DelegateCheckQuestComplete()
	{
	}

	void Update()
	{
		// Both calls use fields that are assigned in Start.
		m_SceneProc.Update();
		m_InGameProc.m_InGameCastingUI.Update();
	}

	/// <summary>
	/// The shop opens only while fishing is in Ready; any other state is logged and refused.
	/// </summary>
	public bool IsShopAvailable()
	{
		if (m_InGameProc.m_eFishingState != FISHING_STATE.Ready)
		{
			if (D.L) { Debug.Log(m_InGameProc.m_eFishingState); }
			return false;
		}

		return true;
	}

	bool IsQuestAvailable()
	{
		if (m_InGameProc.m_eFishingState != FISHING_STATE.Ready)
		{
			return false;
		}

		return true;
	}

	// 상점
	public void OnShop()
	{
		{
			if (!IsShopAvailable())
			{
				if (D.L) { Debug.Log("OnShop: IsShopAvailable fail"); }
				return;
			}
		}

		if (D.L) { Debug.Log("OnShop"); }

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		StartCoroutine(GoShop());
	}

	// 결과 화면->장비 수정하고 재시도
	public void OnShopFromRetry()
	{
		if (D.L) { Debug.Log("OnShop"); }

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		StartCoroutine(OnShopEnterFromRetry());
	}

	// 상점
	public void OnShopInLanding()
	{
		if (D.L) { Debug.Log("OnShopInLanding"); }

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		StartCoroutine(GoShopInLanding());
	}

	IEnumerator OnShopEnterFromRetry()
	{
		// Unlike GoShop, this path leaves the main panel up and waits using TimeHolder. The shop's
		// box and category are saved before Box.Shop is forced, and restored when the shop hides.
		yield return null;

		// 이미 보이고 있는 경우, 딜레이 동안 누른 경우에 구매창으로 완전히 들어가버리는 문제 때문에 블럭해줌
		if (ShopInfo.Instance.IsShow == false)
		{
			m_InGameProc.PauseInGameCastingUI();

			TimeHolder timer = new TimeHolder(0.2f);
			while (timer.Update())
			{
				yield return null;
			}

			m_nOldRodUID = UserInfo.Data.m_equipment.m_nRodUID;
			m_nOldReelUID = UserInfo.Data.m_equipment.m_nReelUID;
			m_nOldLureUID = UserInfo.Data.m_equipment.m_nLureUID;
			m_nOldLineUID = UserInfo.Data.m_equipment.m_nLineUID;

			Box old_box = ShopPanel.s_box;
			Category old_cat = ShopPanel.s_category;

			ShopPanel.s_box = Box.Shop;
			ShopInfo.Instance.m_delegateHide = delegate ()
			{
				ShopPanel.s_box = old_box;
				ShopPanel.s_category = old_cat;

				if (m_nOldRodUID != UserInfo.Data.m_equipment.m_nRodUID
				 || m_nOldReelUID != UserInfo.Data.m_equipment.m_nReelUID
				 || m_nOldLureUID != UserInfo.Data.m_equipment.m_nLureUID
				 || m_nOldLineUID != UserInfo.Data.m_equipment.m_nLineUID)
				{
					m_InGameProc.LoadRod();
					m_InGameProc.LoadReel();
					m_InGameProc.LoadLure();

					m_InGameProc.ChangeFishLine();

					EquipUtil.SetEquipInfo();
					UserInfo.SaveNow();

					InGameEquipUI3.Refresh();
				}

				m_InGameProc.ResumeInGameCastingUI();
			};
			ShopInfo.Instance.Show();

			timer.Reset(0.5f);
			while (timer.Update())
			{
				yield return null;
			}
		}
	}

	public void ShopHideInFromRecommand()
	{
		// Reloads and saves only when one of the four UIDs differs from the snapshot. The
		// equipment UI is refreshed either way, but the casting UI is not resumed here.
		if (m_nOldRodUID != UserInfo.Data.m_equipment.m_nRodUID
		 || m_nOldReelUID != UserInfo.Data.m_equipment.m_nReelUID
		 || m_nOldLureUID != UserInfo.Data.m_equipment.m_nLureUID
		 || m_nOldLineUID != UserInfo.Data.m_equipment.m_nLineUID)
		{
			m_InGameProc.LoadRod();
			m_InGameProc.LoadReel();
			m_InGameProc.LoadLure();

			m_InGameProc.ChangeFishLine();

			EquipUtil.SetEquipInfo();
			UserInfo.SaveNow();
		}

		InGameEquipUI3.Refresh();
	}

	void OnShopHide()
	{
		// A single changed UID triggers the whole block. For example, swapping only the lure still
		// reloads the rod, reel and lure, changes the line and saves.
		if (m_nOldRodUID != UserInfo.Data.m_equipment.m_nRodUID
		 || m_nOldReelUID != UserInfo.Data.m_equipment.m_nReelUID
		 || m_nOldLureUID != UserInfo.Data.m_equipment.m_nLureUID
		 || m_nOldLineUID != UserInfo.Data.m_equipment.m_nLineUID)
		{
			m_InGameProc.LoadRod();
			m_InGameProc.LoadReel();
			m_InGameProc.LoadLure();

			m_InGameProc.ChangeFishLine();

			EquipUtil.SetEquipInfo();
			UserInfo.SaveNow();
		}

		InGameEquipUI3.Refresh();
		m_InGameProc.ResumeInGameCastingUI();

		// Input stays locked until OnShopHideAfter unlocks it about 0.3 s later; the tutorial
		// branch ends in the same coroutine.
		UIManager.instance.LockInput();
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			OnShopHideInTutorial();
		}
		else
		{
			StartCoroutine(OnShopHideAfter(0.3f));
		}
	}

	void OnShopHideInTutorial()
	{
		// 장비 착용 튜토리얼 끝냄
		if (UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Complete)
		{
			// Once the equipment tutorial is Complete, the next dialog hide moves the tutorial to
			// the jerking step. The callback then clears itself, so it runs only once.
			m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
			m_InGameProc.m_npcDialog.m_delHide = delegate ()
			{
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameJerking;
				UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Start;

				m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);

				m_InGameProc.SetEquipUIState(EQUIP_UI_STATE.Hide);

				m_InGameProc.m_npcDialog.m_delHide = null;
			};
		}

		StartCoroutine(OnShopHideAfter(0.3f));
	}

	IEnumerator OnShopHideAfter(float sleep)
	{
		// Counts down using real-time deltas measured after each yielded frame. For example, with
		// 0.1 s frames a sleep of 0.3 ends after about three frames; a sleep of 0 or less skips
		// the wait.
		float last = Time.realtimeSinceStartup;
		float life = sleep;
		while (life > 0f)
		{
			yield return null;
			life -= (Time.realtimeSinceStartup - last);
			last = Time.realtimeSinceStartup;
		}
		// 약 0.3 초 쉬어준다

		m_panelMain.BringIn();
		m_InGameProc.InitInGamePanelUI();

		Camera.mainCamera.enabled = true;

		UIManager.instance.UnlockInput();

		// 인게임 튜토리얼 중에는 이벤트 체크 제외
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			if (PopupQuestV2Camera.Instance.CheckNewMainQuest())
			{
				PopupQuestV2Camera.Instance.SetShowDelay(0.5f);
				PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.CurrMainQuest);
				PopupQuestV2Camera.Instance.Show();
			}
		}
	}

	void OnShopHideInLanding()
	{
		Camera.mainCamera.enabled = true;

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
	}

	public void LandingAfterEquipChange()
	{
		// Uses the same change check as OnShopHide against the snapshot taken by GoShopInLanding.
		// It brings back the main panel directly, with no 0.3 s delay, no input lock and no
		// casting UI resume.
		if (m_nOldRodUID != UserInfo.Data.m_equipment.m_nRodUID
		 || m_nOldReelUID != UserInfo.Data.m_equipment.m_nReelUID
		 || m_nOldLureUID != UserInfo.Data.m_equipment.m_nLureUID
		 || m_nOldLineUID != UserInfo.Data.m_equipment.m_nLineUID)
		{
			m_InGameProc.LoadRod();
			m_InGameProc.LoadReel();
			m_InGameProc.LoadLure();

			m_InGameProc.ChangeFishLine();

			EquipUtil.SetEquipInfo();

			UserInfo.SaveNow();
		}

		m_panelMain.BringIn();
		m_InGameProc.InitInGamePanelUI();
	}

	void OnApplicationPause(bool isPause)
	{
		// When the app is suspended, only the Waiting and Fighting states open the pause menu, and
		// OnPause's own checks still apply.
		if (isPause == true)
		{
			if (m_InGameProc.m_eFishingState == FISHING_STATE.Waiting || m_InGameProc.m_eFishingState == FISHING_STATE.Fighting)
			{
				OnPause();
			}
		}
	}

	void OnShowExitBattle()
	{
		// Battle mode shows a yes/no exit popup instead of the pause menu. Yes reports the battle
		// as failed, then resets retries and returns to the main scene even if the response is a
		// failure. No hides the popup, whose hide callback resumes through DelegatePauseContinue.
		m_InGameProc.Pause();

		m_bPauseShow = true;

		PopupCamera popup = PopupCamera.Instantiate();
		popup.SetBlockDeviceInput(true);
		popup.m_delegateHide = delegate (PopupCamera ppopup)
		{
			DelegatePauseContinue();
		};
		popup.m_delegateCommand = delegate (PopupCamera p, bool yes)
		{
			if (yes == true)
			{
				FishingReqRewardFishingBattle req = new FishingReqRewardFishingBattle();
				req.m_nFriendHubUID = BattleInfo.Instance.GetFriendHubUID();
				req.m_iCount = BattleInfo.Instance.GetRelayCnt();
				req.m_strAction = "fail";

				PluginManager.Instance.ShowLoading();
				UIManager.instance.LockInput();
				PhpManager.Instance.SendRequest(req, delegate (FishingResRewardFishingBattle res)
				{
					PluginManager.Instance.HideLoading();
					UIManager.instance.UnlockInput();

					if (res.IsReturnFail)
					{
						if (D.L) { Debug.LogError("Return fail"); }
					}

					InGameInfo.ResetRetryCnt();

					LoadingCamera.BringIn(false);
					LoadingCamera.UpdateProgress(0f);
					Time.timeScale = 1f;
					UnityScene.GoMain();

				});
			}
			else
			{
				popup.Hide();
			}
		};
		popup.m_textTitle.LocalizedText = "#IngameWarning";
		popup.m_textContents.LocalizedText = "#IngameOut";
		popup.m_buttonYes.LocalizedText = "#IngameOutTitle";
		popup.ShowForce();
	}

	void OnPause()
	{
		// Checks run in order: blocked UI input, battle mode, an already open pause, a missing
		// pause popup, and the FirstReady, Landing and PostLanding states. Battle mode comes
		// before the m_bPauseShow guard, so that guard never applies to it.
		if (D.L) { Debug.Log("OnPause"); }

		if (UIManager.instance.blockInput == true)
		{
			if (D.L) { Debug.LogWarning("InGameSceneManager OnPause: UIManager.instance.blockInput true"); }
			return;
		}

		if (InGameInfo.ePlayMode == INGAME_MODE.Battle)
		{
			OnShowExitBattle();
			return;
		}

		if (m_bPauseShow == true)
		{
			if (D.L) { Debug.LogWarning("InGameSceneManager OnPause: m_bPauseShow == true"); }
			return;
		}

		if (PopupInGamePauseCamera.Instance == null)
		{
			if (D.L) { Debug.LogWarning("InGameSceneManager OnPause: PopupInGamePauseCamera.Instance == null"); }
			return;
		}

		// 파이팅 첫 프레임 동안에 튜토리얼 버튼이 안눌리는 문제 때문에 체크해줌
		if (m_InGameProc.m_eFishingState == FISHING_STATE.FirstReady || m_InGameProc.m_eFishingState == FISHING_STATE.Landing || m_InGameProc.m_eFishingState == FISHING_STATE.PostLanding)
		{
			return;
		}

		// InGameProc.Pause is skipped in Ready, but the casting UI is paused in every state that
		// reaches this point.
		if (m_InGameProc.m_eFishingState != FISHING_STATE.Ready)
		{
			m_InGameProc.Pause();
		}
		m_InGameProc.PauseInGameCastingUI();

		PopupInGamePauseCamera.Instance.m_delegateHide = DelegatePauseContinue;
		PopupInGamePauseCamera.Instance.Show();

		m_panelMain.Dismiss();

		m_bPauseShow = true;
	}

	void DelegatePauseContinue()
	{
		if (D.L) { Debug.Log("DelegatePauseContinue"); }

		StartCoroutine(DelegatePauseContinueAfter());
	}
	IEnumerator DelegatePauseContinueAfter()
	{
		// m_bPauseShow is cleared immediately, so OnPause can open a new pause during the 1 s
		// real-time wait before InGameProc resumes. In battle mode, the main panel and casting UI
		// are left as they are.
		if (D.L) { Debug.Log("DelegatePauseContinueAfter"); }

		m_bPauseShow = false;

		if (InGameInfo.IsBattleMode == false)
		{
			m_panelMain.BringIn();
		}

		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < 1f)
		{
			yield return null;
		}
		
		m_InGameProc.Resume();
		if (InGameInfo.IsBattleMode == false)
		{
			m_InGameProc.ResumeInGameCastingUI();
		}
	}

	void OnQuest()
	{
		if (!IsQuestAvailable())
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonNotYet);
			return;
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		if (null != PopupQuestV2Camera.Instance)
		{
		}
	}
}
