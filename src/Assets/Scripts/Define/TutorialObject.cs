/*
 * Runs the in-game tutorial's UI as a small state machine. UpdateTutorialUIState reads the current
 * tutorial stage and sub-stage from UserInfo and records a matching TUTORIAL_UI_STATE. Each frame
 * in game, Update calls that state's handler from a delegate table built in Start. Every handler
 * except UpdateIdle does its one-shot work on InGameProc's panels and then sets Idle, so each
 * request runs once. The handlers share two lazily created arrow instances, a fading black screen
 * and a blinking fish-info animation, and PlayTutPowerGageEffect and PlayFishInfoAnimation push
 * the tutorial forward through chained dialog and fish-state callbacks.
 */
using UnityEngine;
using System.Collections;

public class TutorialObject : MonoBehaviour
{
	#region ----- Variables -----
		// UI
		public UIButton m_btnBlackScreen = null;
		
		/// <summary>
		/// Created on first use by InitTutArrow1 and reused after that. After DestroyArrow1,
		/// Unity's overloaded null check treats the destroyed transform as null, so the next
		/// InitTutArrow1 loads a fresh arrow.
		/// </summary>
		private Transform m_tmArrow1 = null;
		private Animation m_aniArrow1 = null;
		
		private Transform m_tmArrow2 = null;
		private Animation m_aniArrow2 = null;
		
		/// <summary>
		/// Captured inside ShowReelButtonInTutorial callbacks in UpdateStart and UpdateHitGage,
		/// then used as the arrow parent by UpdateReeling, UpdateGoalGagePoint and UpdateBoost;
		/// while it is still null those calls keep the arrow's current parent.
		/// </summary>
		private Transform m_tmInGamePanel = null;
		
		private Camera m_camUI = null;
		
		private InGameProc m_InGameProc = null;
		
		/// <summary>
		/// The pending UI request. Update runs its handler and the handler sets it back to Idle, so
		/// a request made between frames runs once on the next in-game frame.
		/// </summary>
		private TUTORIAL_UI_STATE m_eTutorialUIState;
		
		/// <summary>
		/// Indexed by (int)TUTORIAL_UI_STATE and sized to Max, with one handler per state.
		/// </summary>
		private TutorialUIFunc[] m_delTutorialUIFunc = null;
		/// <summary>
		/// Its callback does nothing; Init replaces it with a 0.3 second fade wired to
		/// DelegateAniBlack.
		/// </summary>
		private TimeAnimation m_aniBlack = new TimeAnimation(1f, (float a, TimeAnimation.Ani b) => {});
		/// <summary>
		/// Peak alpha of the black screen. The fade value is multiplied by it, so with 0.8 a fade
		/// value of 0.5 gives alpha 0.4.
		/// </summary>
		private float m_fBlackScreenAlpha;
		
		// Animation
		private LoopAnimation m_aniTutFishInfo = null;
	#endregion
	
	#region ----- Black Screen Animation -----
		/// <summary>
		/// Receives the fade value v and the fade phase. Alpha is v times the peak, so it reaches
		/// 0.8 at v = 1 after UpdateShowBlackScreen. On BeginShow the button is enlarged to 1.1 of
		/// full size and switched on. On EndHide it is switched off, so a fully hidden screen no
		/// longer takes input or draws.
		/// </summary>
		private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
		{
			m_btnBlackScreen.Color = new Color(1f, 1f, 1f, v * m_fBlackScreenAlpha);
			
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				UnityUtil.SetFullSizeMore(m_btnBlackScreen, 1.1f);
				m_btnBlackScreen.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide) m_btnBlackScreen.gameObject.SetActive(false);
		}
	#endregion
	
	#region MonoBehaviour_Func
		private void Start()
		{
			// Init runs first because it finds the UI camera, replaces the fade and may deactivate
			// the whole object when the tutorial has already ended.
			Init();
			
			// 튜토리얼 UI func 초기화
			m_delTutorialUIFunc = new TutorialUIFunc[(int)TUTORIAL_UI_STATE.Max];
			
			// Every value below Max needs an entry here. A missing one leaves its slot null, and
			// Update would fail when it invokes that slot.
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Idle] = UpdateIdle;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Reset] = UpdateReset;			
				// 캐스팅
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Start] = UpdateStart;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Complete] = UpdateComplete;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.HitGage] = UpdateHitGage;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Casting] = UpdateCasting;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Reeling] = UpdateReeling;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.ReelingOK] = UpdateReelingOK;
				// 장비
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.EnterShop] = UpdateEnterShop;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.SelectItem] = UpdateSelectItem;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.ItemDetail] = UpdateItemDetail;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.ItemPopup] = UpdateItemPopup;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.CloseShop] = UpdateCloseShop;			
				// 파이팅
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.PauseFighting] = UpdatePauseFighting;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Fighting] = UpdateFighting;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.GoalGagePoint] = UpdateGoalGagePoint;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.TensionWarning] = UpdateTensionWarning;		
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.DirJump] = UpdateDirJump;			
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.DirJumpOK] = UpdateDirJumpOK;
					// 스턴
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.StunGage] = UpdateStunGage;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.InputStun] = UpdateInputStun;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.StunOK] = UpdateStunOK;
					// 부스트
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.Boost] = UpdateBoost;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.BoostOK] = UpdateBoostOK;	
					// 기타
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.ShowReelButton] = UpdateShowReelButton;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.HideReelButton] = UpdateHideReelButton;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.SafeTension] = UpdateSafeTension;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.ShowBlackScreen] = UpdateShowBlackScreen;
			m_delTutorialUIFunc[(int)TUTORIAL_UI_STATE.HideBlackScreen] = UpdateHideBlackScreen;
		}
			
		private void Update()
		{
			// Advanced before the scene check so the black screen can keep fading outside the game
			// scene.
			m_aniBlack.Update();
			
			if (!UnityScene.IsInGame)
				return;

			// 애니메이션 update
			if (m_aniTutFishInfo != null)
				m_aniTutFishInfo.Update();
			
			// Runs the handler for the current request. Handlers reset the state to Idle, whose
			// handler is empty, so later frames do nothing until a new state is set.
			m_delTutorialUIFunc[(int)m_eTutorialUIState]();
		}
	#endregion
		
	private void Init()
	{
		// The UI camera is located by its tag, and the world-space screen size below is measured
		// through it.
		m_camUI = GameObject.FindWithTag("UICamera").camera;

		m_aniBlack = new TimeAnimation(0.3f, DelegateAniBlack);
		// Starts from a fully hidden black screen without playing the fade.
		m_aniBlack.HideJust();

		// 튜토리얼 진행중이라면
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			Vector2 v2ScreenSize = Vector2.zero;
			
			m_btnBlackScreen.gameObject.SetActive(true);
			UnityUtil.GetResolutionWorldSpace(m_camUI, out v2ScreenSize);
			// Covers the screen with a 30-unit margin on each axis; for example, a world size of
			// 960 by 640 gives a 990 by 670 button.
			m_btnBlackScreen.SetSize(v2ScreenSize.x+30, v2ScreenSize.y+30);
			
			gameObject.SetActive(true);

			// 기기 가속도 센서 비활성화
			OptionInfo.ChangeDeviceAccel(false);
		}
		else
		{
			// Deactivating the object stops Update, so once the tutorial has ended no handler
			// runs.
			gameObject.SetActive(false);
			SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
		}
		
		// Cached last; every handler reaches the panels, tension UI and fish objects through this
		// reference.
		m_InGameProc = InGameProc.Instance;
	}
	
	/// <summary>
	/// Each call instantiates a new copy of the arrow prefab from Resources; the caller keeps the
	/// only reference to it.
	/// </summary>
	private Transform LoadArrow()
	{
		if (D.L)
			Debug.LogWarning("LoadArrow");
		
		Object prefabArrow = Resources.Load("Effect/Prefabs/feb_arrow_01");
		if (prefabArrow == null && D.L)
			Debug.LogError("feb_arrow_01 load error");
	
		return (Instantiate(prefabArrow) as GameObject).transform;
	}
	
	private void DestroyArrow1()
	{
		if (m_tmArrow1 != null)
		{
			// DestroyImmediate removes the arrow at once, so an InitTutArrow1 call later in the
			// same frame already sees it as null and creates a new one.
			DestroyImmediate(m_tmArrow1.gameObject);
			m_aniArrow1 = null;
		}
	}
	
	private void DestroyArrow2()
	{
		if (m_tmArrow2 != null)
		{
			DestroyImmediate(m_tmArrow2.gameObject);
			m_aniArrow2 = null;
		}
	}
	
	#region ----- 튜토리얼 상태 찾기 -----
	public void UpdateTutorialUIState()
	{
		// Sends the main tutorial stage to its sub-stage mapper. InGameTutorialEnd leaves the
		// request unchanged, and an unknown stage is only logged.
		switch (UserInfo.eCurrInGameTutorial)
		{
			case UserInfo.InGameTutorialV2.InGameCasting: UpdateCastingTutorialUIState(); break;
			case UserInfo.InGameTutorialV2.InGameReeling: UpdateReelingTutorialUIState(); break;
			case UserInfo.InGameTutorialV2.InGameEquip: UpdateEquipTutorialUIState(); break;
			case UserInfo.InGameTutorialV2.InGameJerking: UpdateJerkingTutorialUIState(); break;
			case UserInfo.InGameTutorialV2.InGamePowerZone: UpdatePowerZoneTutorialUIState(); break;
			case UserInfo.InGameTutorialV2.InGameStun: UpdateStunTutorialUIState(); break;
			case UserInfo.InGameTutorialV2.InGameTutorialEnd: break;
			default :
				if (D.L)
					Debug.LogError("Not found state : " + UserInfo.eCurrInGameTutorial);
			break;
		}
	}
	
	private void UpdateCastingTutorialUIState()
	{
		if (D.L)
			Debug.LogWarning("UpdateCastingTutorial : " + UserInfo.eCurrInGameCastingTut);

		switch (UserInfo.eCurrInGameCastingTut)
		{	
			case UserInfo.InGameCastingTutorial.HitGage: SetTutorialUIState(TUTORIAL_UI_STATE.HitGage); break;
			case UserInfo.InGameCastingTutorial.Casting: SetTutorialUIState(TUTORIAL_UI_STATE.Casting); break;
			case UserInfo.InGameCastingTutorial.Complete: break;
			// Complete keeps the current request; any unlisted sub-stage clears arrows and panel
			// changes through Reset.
			default: SetTutorialUIState(TUTORIAL_UI_STATE.Reset); break;
		}
	}
	
	private void UpdateReelingTutorialUIState()
	{
		if (D.L)
			Debug.Log("UpdateReelingTutorialUIState : " + UserInfo.eCurrInGameReelingTut);

		switch (UserInfo.eCurrInGameReelingTut)
		{	
			case UserInfo.InGameReelingTutorial.Fighting: SetTutorialUIState(TUTORIAL_UI_STATE.Fighting); break;
			case UserInfo.InGameReelingTutorial.Summary: SetTutorialUIState(TUTORIAL_UI_STATE.HideReelButton); break;
			// ReelPress and ReelRelease share one UI state; UpdateReeling reads the sub-stage
			// again to place the arrow.
			case UserInfo.InGameReelingTutorial.ReelPress:
			case UserInfo.InGameReelingTutorial.ReelRelease: SetTutorialUIState(TUTORIAL_UI_STATE.Reeling); break;
			case UserInfo.InGameReelingTutorial.Start: SetTutorialUIState(TUTORIAL_UI_STATE.Start); break;	
			case UserInfo.InGameReelingTutorial.HighTension:
			case UserInfo.InGameReelingTutorial.LowTension: SetTutorialUIState(TUTORIAL_UI_STATE.TensionWarning); break;
			case UserInfo.InGameReelingTutorial.Complete: SetTutorialUIState(TUTORIAL_UI_STATE.Complete); break;
			default: SetTutorialUIState(TUTORIAL_UI_STATE.Reset); break;
		}	
	}
	
	private void UpdateEquipTutorialUIState()
	{
		if (D.L)
			Debug.Log("UpdateEquipTutorialUIState : " + UserInfo.eCurrInGameEquipTut);
		
		switch (UserInfo.eCurrInGameEquipTut)
		{	
			case UserInfo.InGameEquipTutorial.EnterShop: SetTutorialUIState(TUTORIAL_UI_STATE.EnterShop); break;	
			case UserInfo.InGameEquipTutorial.Select: SetTutorialUIState(TUTORIAL_UI_STATE.SelectItem); break;	
			case UserInfo.InGameEquipTutorial.Detail: SetTutorialUIState(TUTORIAL_UI_STATE.ItemDetail); break;	
			// Buy and Equip both point at the popup after UpdateItemPopup's delay. This switch has
			// no default, so Complete and any unlisted sub-stage leave the request unchanged.
			case UserInfo.InGameEquipTutorial.Buy: SetTutorialUIState(TUTORIAL_UI_STATE.ItemPopup); break;	
			case UserInfo.InGameEquipTutorial.Equip: SetTutorialUIState(TUTORIAL_UI_STATE.ItemPopup); break;	
			case UserInfo.InGameEquipTutorial.Back: SetTutorialUIState(TUTORIAL_UI_STATE.CloseShop); break;	
			case UserInfo.InGameEquipTutorial.Complete: break;	
		}
	}
	
	private void UpdateJerkingTutorialUIState()
	{
		if (D.L)
			Debug.LogWarning("UpdateJerkingTutorialUIState : " + UserInfo.eCurrInGameJerkingTut);

		switch (UserInfo.eCurrInGameJerkingTut)
		{					
			case UserInfo.InGameJerkingTutorial.HighTension:
			case UserInfo.InGameJerkingTutorial.LowTension: SetTutorialUIState(TUTORIAL_UI_STATE.TensionWarning); break;
			case UserInfo.InGameJerkingTutorial.Start: SetTutorialUIState(TUTORIAL_UI_STATE.Start); break;
			case UserInfo.InGameJerkingTutorial.PauseFighting: SetTutorialUIState(TUTORIAL_UI_STATE.PauseFighting); break;
			// PreSummary hides the reel button and PostSummary shows it again.
			case UserInfo.InGameJerkingTutorial.PreSummary: SetTutorialUIState(TUTORIAL_UI_STATE.HideReelButton); break;
			case UserInfo.InGameJerkingTutorial.PostSummary: SetTutorialUIState(TUTORIAL_UI_STATE.ShowReelButton); break;
			case UserInfo.InGameJerkingTutorial.Jerking: SetTutorialUIState(TUTORIAL_UI_STATE.DirJump); break;	
			case UserInfo.InGameJerkingTutorial.JerkingOK: SetTutorialUIState(TUTORIAL_UI_STATE.DirJumpOK); break;	
			case UserInfo.InGameJerkingTutorial.Reeling: SetTutorialUIState(TUTORIAL_UI_STATE.Reeling); break;
			case UserInfo.InGameJerkingTutorial.ReelingOK: SetTutorialUIState(TUTORIAL_UI_STATE.ReelingOK); break;
			case UserInfo.InGameJerkingTutorial.Complete: SetTutorialUIState(TUTORIAL_UI_STATE.Complete); break;
			default: SetTutorialUIState(TUTORIAL_UI_STATE.Reset); break;
		}
	}
	
	private void UpdatePowerZoneTutorialUIState()
	{
		switch (UserInfo.eCurrInGamePowerZoneTut)
		{
			case UserInfo.InGamePowerZoneTutorial.Start: SetTutorialUIState(TUTORIAL_UI_STATE.Start); break;
			case UserInfo.InGamePowerZoneTutorial.Appear: SetTutorialUIState(TUTORIAL_UI_STATE.Fighting); break;
			case UserInfo.InGamePowerZoneTutorial.PreExPowerZone1: 
			case UserInfo.InGamePowerZoneTutorial.PreExPowerZone2: SetTutorialUIState(TUTORIAL_UI_STATE.Reeling); break;
			// Sub-stages such as PostAppear, PreIntroduce and ExPowerZone are not listed here and
			// fall through to Reset.
			default: SetTutorialUIState(TUTORIAL_UI_STATE.Reset); break;
		}		
	}
	
	private void UpdateStunTutorialUIState()
	{
		switch (UserInfo.eCurrInGameStunTut)
		{
			case UserInfo.InGameStunTutorial.Introduce: SetTutorialUIState(TUTORIAL_UI_STATE.HideReelButton); break;
			case UserInfo.InGameStunTutorial.ComboSummary: SetTutorialUIState(TUTORIAL_UI_STATE.SafeTension); break;
			case UserInfo.InGameStunTutorial.Use: SetTutorialUIState(TUTORIAL_UI_STATE.InputStun); break;
			// Four stun sub-stages all reuse the Reeling UI, which places the arrow under the
			// in-game panel for this stage.
			case UserInfo.InGameStunTutorial.InduceConsecutiveSpins:
			case UserInfo.InGameStunTutorial.FirstExConsecutiveSpins:
			case UserInfo.InGameStunTutorial.PreRealFighting:
			case UserInfo.InGameStunTutorial.Reeling: SetTutorialUIState(TUTORIAL_UI_STATE.Reeling); break;
			case UserInfo.InGameStunTutorial.Complete: SetTutorialUIState(TUTORIAL_UI_STATE.Complete); break;
			// ExConsecutiveSpins, set by PlayTutPowerGageEffect, is not listed and so maps to
			// Reset.
			default: SetTutorialUIState(TUTORIAL_UI_STATE.Reset); break;
		}
	}
	#endregion
	/// <summary>
	/// Only records the request; the work happens on the next frame in which Update runs in game.
	/// </summary>
	public void SetTutorialUIState(TUTORIAL_UI_STATE eState)
	{
		m_eTutorialUIState = eState;
	}
	
	#region ----- 화살표 -----
	// fRot은 Z
	public void InitTutArrow1(float fRot, Vector3 vStartPos)
	{
		InitTutArrow1(fRot, vStartPos, null);
	}
	/// <summary>
	/// fRot is a world rotation about Z, so 180 turns the arrow upside down compared with 0, while
	/// vStartPos is local to the parent. The parent changes only when one is given.
	/// </summary>
	public void InitTutArrow1(float fRot, Vector3 vStartPos, Transform tmParent)
	{
		if (m_tmArrow1 == null)
		{
			m_tmArrow1 = LoadArrow();
			m_aniArrow1 = (m_tmArrow1.gameObject).GetComponentInChildren<Animation>();
		}
			
		Quaternion quat = Quaternion.identity;
		quat.eulerAngles = new Vector3(0f, 0f, fRot);
		
		if (tmParent != null) m_tmArrow1.parent = tmParent;
		// Scale is set back to one because reparenting keeps the world transform and can change
		// the local scale.
		m_tmArrow1.localScale = Vector3.one;
		m_tmArrow1.rotation = quat;
		m_tmArrow1.localPosition = vStartPos;
		
		// Playing again restarts the arrow's animation even when an existing arrow is reused.
		m_aniArrow1.Play();
	}
	
	public void InitTutArrow2(float fRot, Vector3 vStartPos)
	{
		InitTutArrow2(fRot, vStartPos, null);
	}
	
	public void InitTutArrow2(float fRot, Vector3 vStartPos, Transform tmParent)
	{
		if (m_tmArrow2 == null)
		{
			m_tmArrow2 = LoadArrow();
			m_aniArrow2 = (m_tmArrow2.gameObject).GetComponentInChildren<Animation>();
		}
			
		Quaternion quat = Quaternion.identity;
		quat.eulerAngles = new Vector3(0f, 0f, fRot);
		
		if (tmParent != null) m_tmArrow2.parent = tmParent;
		m_tmArrow2.localScale = Vector3.one;
		m_tmArrow2.rotation = quat;
		m_tmArrow2.localPosition = vStartPos;
		
		m_aniArrow2.Play();
	}
	#endregion
	
	#region ----- 튜토리얼 UI 함수 -----
	private void UpdateIdle(){}
	/// <summary>
	/// Clears both arrows, hides the black screen at once, restores the reel button's position and
	/// turns off the boost effect.
	/// </summary>
	private void UpdateReset()
	{
		DestroyArrow1();
		DestroyArrow2();
		m_aniBlack.HideJust();
		
		m_InGameProc.m_uiInGamePanel.ResetReelButtonPos();		
		m_InGameProc.m_uiInGamePanel.ActiveReelBoostEffect(false);
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateStart()
	{
		// The arrow is created inside the callback, so it is placed only when that callback runs,
		// and it is parented to the panel transform captured there.
		m_InGameProc.m_uiInGamePanel.ShowReelButtonInTutorial(delegate(){
			m_tmInGamePanel = m_InGameProc.m_uiInGamePanel.GetTransform();
			InitTutArrow1(0, new Vector3(0, -40f, 1), m_tmInGamePanel);
		});
		
		m_InGameProc.m_uiInGamePanel.ResetReelButtonPos();		
		// Returns the tension UI to its tutorial position after the reel button is reset.
		m_InGameProc.m_InGameTension.ResetTensionPosInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateComplete()
	{
		DestroyArrow1();
		m_InGameProc.m_uiInGamePanel.ActiveReelBoostEffect(false);
		m_InGameProc.m_uiInGamePanel.HideReelButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateHitGage()
	{
		m_InGameProc.m_uiInGamePanel.ShowReelButtonInTutorial(delegate(){
			m_tmInGamePanel = m_InGameProc.m_uiInGamePanel.GetTransform();
			InitTutArrow1(0, new Vector3(0, -40f, 1), m_tmInGamePanel);
		});
		m_InGameProc.m_uiInGamePanel.ActiveReelButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}

	private void UpdateCasting()
	{
		DestroyArrow1();
		// The arrow from HitGage is removed first, then the reel button and the casting gauge are
		// enabled for the casting step.
		m_InGameProc.m_uiInGamePanel.ActiveReelButtonInTutorial();
		m_InGameProc.m_InGameCastingUI.ActiveCastingGageInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateReeling()
	{
		// The empty callback shows the button without creating an arrow; the arrow is placed below
		// depending on the stage.
		m_InGameProc.m_uiInGamePanel.ShowReelButtonInTutorial(delegate(){});
		switch (UserInfo.eCurrInGameTutorial)
		{
			case UserInfo.InGameTutorialV2.InGameReeling:
				// While the player already holds the reel button, no arrow is drawn, except in
				// ReelRelease. For example, ReelPress with the button down draws nothing, while
				// ReelRelease with the button down draws the arrow at x 0.
				if (UserInfo.eCurrInGameReelingTut != UserInfo.InGameReelingTutorial.ReelRelease
					&& m_InGameProc.m_uiInGamePanel.m_bReelBtnDn)
					break;
				
				// ReelPress points at x 51.5 on the tension UI and ReelRelease at x 0, both at y
				// 82 and turned by 180.
				if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.ReelPress)
					InitTutArrow1(180f, new Vector3(51.5f, 82f, 1), m_InGameProc.m_InGameTension.transform);
				else if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.ReelRelease)
					InitTutArrow1(180f, new Vector3(0f, 82f, 1), m_InGameProc.m_InGameTension.transform);
			break;
			
			case UserInfo.InGameTutorialV2.InGameJerking:
			case UserInfo.InGameTutorialV2.InGamePowerZone:
			case UserInfo.InGameTutorialV2.InGameStun:
				// Other stages reuse the arrow under the in-game panel, at the same spot as in
				// UpdateStart.
				InitTutArrow1(0, new Vector3(0, -40f, 1), m_tmInGamePanel);
			break;
		}
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateReelingOK()
	{
		DestroyArrow1();
		m_InGameProc.m_uiInGamePanel.ResetReelButtonPos();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	
	}
	#region ----- 튜토리얼 장비상점 UI 함수 -----
	private void UpdateEnterShop()
	{
		// Input stays locked for the shop steps that follow and is unlocked in UpdateCloseShop.
		InGameData.bInputLock = true;
		m_InGameProc.SetEquipUIState(EQUIP_UI_STATE.BringIn);
		
		m_InGameProc.InitShopArrowInTutorial();
		m_InGameProc.ActiveShopButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateSelectItem()
	{
		PopupShopV7Camera.Instance.InitTutArrow();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
		// The back button is disabled here, and UpdateCloseShop enables it again.
		TopbarCommonUI.Instance.InActiveBackButtonInTutorial();
	}
	
	private void UpdateItemDetail()
	{
		PopupShopV7Camera.Instance.InitTutArrow();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateItemPopup()
	{
		// The coroutine runs on this component; the shop arrow appears two seconds later, after
		// the request is already back to Idle.
		StartCoroutine(UpdateItemPopupAfter());
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private IEnumerator UpdateItemPopupAfter()
	{
		yield return new WaitForSeconds(2f);
		PopupShopV7Camera.Instance.InitTutArrow();
	}
	
	private void UpdateCloseShop()
	{
		// Unlocks the input locked in UpdateEnterShop before the arrow points at the back button.
		InGameData.bInputLock = false;
		m_InGameProc.ResetShopButtonPosInTutorial();
		
		TopbarCommonUI.Instance.InitTutArrow();
		TopbarCommonUI.Instance.ActiveBackButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	#endregion
	private void ChangeTutFightingState()
	{
		// The fishing state changes only when it is not already TutFighting, so calling this from
		// several handlers does not restart that state.
		if (m_InGameProc.m_eFishingState != FISHING_STATE.TutFighting)
		{
			if (D.L)
				Debug.LogWarning(string.Empty + m_InGameProc.m_eFishingState.ToString() + "-> TutFighting");

			m_InGameProc.ChangeFishingState(FISHING_STATE.TutFighting);
		}
	}
	
	private void UpdatePauseFighting()
	{
		ChangeTutFightingState();
		
		// Enters the fight state and hides the reel button at the same time.
		m_InGameProc.m_uiInGamePanel.HideReelButtonInTutorial();
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateFighting()
	{
		DestroyArrow1();
		m_InGameProc.m_uiInGamePanel.ShowReelButtonInTutorial(delegate(){});
		m_InGameProc.m_uiInGamePanel.ResetReelButtonPos();
		m_InGameProc.m_InGameTension.ResetTensionPosInTutorial();
		
		// The tension warning is forced to Safe so that a warning left over from an earlier step
		// is cleared.
		m_InGameProc.m_InGameTensionWarning.SetTensionWarningState(TENSION_WARNING_STATE.Safe);
		
		ChangeTutFightingState();
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateGoalGagePoint()
	{
		// The black screen is removed at once, without a fade, before the arrow points at the
		// power gauge.
		m_aniBlack.HideJust();
		
		InitTutArrow1(0, new Vector3(0, -40f, 1), m_tmInGamePanel);
		m_InGameProc.m_uiInGamePanel.ShowReelButtonInTutorial(delegate(){});
		m_InGameProc.m_InGameTension.ActivePowerGageUIInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateTensionWarning()
	{
		bool bHigh = false;
		bool bLow = false;
		
		// Only the Reeling and Jerking stages set a flag; in any other stage no arrow is drawn,
		// but the fight state is still entered.
		switch (UserInfo.eCurrInGameTutorial)
		{
			case UserInfo.InGameTutorialV2.InGameReeling:
				if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.HighTension)
					bHigh = true;
				else if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.LowTension)
					bLow = true;
			break;
			case UserInfo.InGameTutorialV2.InGameJerking:
				if (UserInfo.eCurrInGameJerkingTut == UserInfo.InGameJerkingTutorial.HighTension)
					bHigh = true;
				else if (UserInfo.eCurrInGameJerkingTut == UserInfo.InGameJerkingTutorial.LowTension)
					bLow = true;
			break;
		}	
		
		// A high-tension warning points at x 51.5 and a low-tension warning at x -19, both at y 87
		// on the tension UI.
		if (bHigh)
			InitTutArrow1(180f, new Vector3(51.5f, 87f, 1), m_InGameProc.m_InGameTension.transform);
		if (bLow)
			InitTutArrow1(180f, new Vector3(-19f, 87f, 1), m_InGameProc.m_InGameTension.transform);
		
		ChangeTutFightingState();
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	#region ----- 연타 tutorial -----
	private void UpdateDirJump()
	{
		m_InGameProc.m_uiInGamePanel.ActiveReelButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateDirJumpOK()
	{
		m_InGameProc.m_uiInGamePanel.ResetReelButtonPos();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	#endregion
	#region ----- 스턴 tutorial -----
	private void UpdateStunGage()
	{		
		// Points at the stun gauge on the tension UI.
		InitTutArrow1(180f, new Vector3(51f, 73f, 1), m_InGameProc.m_InGameTension.transform);
		
		// 때어졌을 때 켜진 찌와 낚시대 움직임멈추기
		m_InGameProc.m_FishObject.Pause();
		m_InGameProc.m_RodObject.Pause();
		
		// The tension UI moves to its tutorial position and the reel button is hidden while the
		// gauge is explained.
		m_InGameProc.m_InGameTension.ActiveTensionPosInTutorial();
		m_InGameProc.m_uiInGamePanel.HideReelButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateInputStun()
	{
		DestroyArrow1();
		
		m_InGameProc.m_uiInGamePanel.ActiveReelButtonInTutorial();
		// After the stun arrow is removed, the reel button is enabled and shown again for the stun
		// input.
		m_InGameProc.m_uiInGamePanel.ShowReelButtonInTutorial(delegate(){});
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateStunOK()
	{
		DestroyArrow1();
		
		// Undoes the pauses set in UpdateStunGage.
		m_InGameProc.m_FishObject.Resume();
		m_InGameProc.m_RodObject.Resume();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	#endregion
	#region ----- 기술사용 tutorial -----
	private void UpdateBoost()
	{
		// Points at the reel button under the in-game panel and enables it for the boost step.
		InitTutArrow1(0, new Vector3(0, -40f, 1), m_tmInGamePanel);
		
		m_InGameProc.m_uiInGamePanel.ActiveReelButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateBoostOK()
	{
		DestroyArrow1();
		
		m_InGameProc.m_uiInGamePanel.ActiveReelButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	#endregion
	
	private void UpdateShowReelButton()
	{
		m_InGameProc.m_uiInGamePanel.ShowReelButtonInTutorial(()=>{});
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}

	private void UpdateHideReelButton()
	{
		m_InGameProc.m_uiInGamePanel.HideReelButtonInTutorial();
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	
	private void UpdateSafeTension()
	{
		// Gauge and ratio are set together so that they stay consistent; for example, a tension
		// quantity of 200 gives a gauge of 100 and a ratio of 0.5.
		EquipInfo.m_fCurrTensionGage = EquipInfo.m_fTensionQuantity*0.5f;
		EquipInfo.m_fCurrTensionRatio = 0.5f;
		
		m_InGameProc.m_InGameTension.SetTension(EquipInfo.m_fCurrTensionRatio);
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}

	private void UpdateShowBlackScreen()
	{
		// The peak must be set before Show so that DelegateAniBlack scales the fade to 0.8 from
		// the first step.
		m_fBlackScreenAlpha = 0.8f;
		m_aniBlack.Show(true);
		
		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}	
	
	private void UpdateHideBlackScreen()
	{
		// Keeps the existing peak; DelegateAniBlack switches the button off when the fade reports
		// EndHide.
		m_aniBlack.Show(false);

		SetTutorialUIState(TUTORIAL_UI_STATE.Idle);
	}
	#endregion	
	
	public void PlayTutPowerGageEffect()
	{
		m_InGameProc.m_uiInGamePanel.HideReelButtonInTutorial();
		
		// Chains four steps through dialog hide callbacks. Each callback clears m_delHide first,
		// updates the stage, shows the next dialog and then installs the next callback. Order:
		// effect ends, first dialog; on hide, stun Introduce with tension at 50%; on hide,
		// ComboSummary with the reel button shown; on hide, tension at 30% and a fish-state
		// callback.
		m_InGameProc.m_InGameTension.PlayTutPowerGageEffect(
			() =>
			{
				m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
				m_InGameProc.m_npcDialog.m_delHide = ()=>
				{
					m_InGameProc.m_npcDialog.m_delHide = null;
					UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameStun;
					UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Introduce;
					
					// Resets tension to the midpoint, the same way as UpdateSafeTension.
					EquipInfo.m_fCurrTensionGage = EquipInfo.m_fTensionQuantity*0.5f;
					EquipInfo.m_fCurrTensionRatio = 0.5f;
					m_InGameProc.m_InGameTension.SetTension(EquipInfo.m_fCurrTensionRatio);
					
					m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
					m_InGameProc.m_npcDialog.m_delHide = ()=>
					{
						m_InGameProc.m_npcDialog.m_delHide = null;
						
						UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.ComboSummary;
						m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
						
						m_InGameProc.m_TutorialObject.SetTutorialUIState(TUTORIAL_UI_STATE.ShowReelButton);
						
						m_InGameProc.m_npcDialog.m_delHide = ()=>
						{
							m_InGameProc.m_npcDialog.m_delHide = null;
							
							// Lowers tension to 30%; for example, a tension quantity of 200 gives
							// a gauge of 60.
							EquipInfo.m_fCurrTensionGage = EquipInfo.m_fTensionQuantity*0.3f;
							EquipInfo.m_fCurrTensionRatio = 0.3f;
							m_InGameProc.m_InGameTension.SetTension(EquipInfo.m_fCurrTensionRatio);
							
							// This callback never clears itself, so each later fish-state change
							// sets ExConsecutiveSpins and shows the dialog again until another
							// callback replaces it.
							m_InGameProc.m_InGameFishingInfo.m_delChangeTutFishStateUI =
								(FIGHTING_CYCLE_STATE eState, PackedSprite fishSprite)=>
								{
									UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.ExConsecutiveSpins;
									m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
								};
							// 연타 tutorial 시작	
						};
					};
				};
			}
		);	
	}
	
	public void PlayDefaultFishInfoAnimation()
	{

	}
	
	public void PlayFishInfoAnimation()
	{
		// Installs a fish-state callback that starts a blink of the fish-info sprite on its first
		// call. While the blink runs, later calls return at once because m_aniTutFishInfo is
		// non-null.
		m_InGameProc.m_InGameFishingInfo.m_delChangeTutFishStateUI =
			(FIGHTING_CYCLE_STATE eState, PackedSprite fishInfo)=>	
			{
				if (m_aniTutFishInfo != null)
					return;
				
				m_InGameProc.m_npcDialog.Hide();

				m_aniTutFishInfo = new LoopAnimation(0.5f);
				
				m_InGameProc.ActiveFishInfoInTutorial();
				// At PostAppear the reel button stays visible; in every other stage it is hidden
				// during the blink.
				if (UserInfo.eCurrInGamePowerZoneTut != UserInfo.InGamePowerZoneTutorial.PostAppear)
					m_InGameProc.m_uiInGamePanel.HideReelButtonInTutorial();
				m_aniTutFishInfo.Play();
				
				// iCnt counts how many times alpha has risen back to 1, and bAlphaUp holds the
				// current direction; both live in the closure across calls.
				int iCnt = 0;
				bool bAlphaUp = false;
				Color color = fishInfo.Color;
				m_aniTutFishInfo.SetAni((fV)=>
					{
						// The blink ends on the call after the third return to full alpha. The
						// callback is removed, alpha is fixed at 1 and the animation is cleared so
						// a later fish-state change can start a new blink.
						if (iCnt == 3)
						{
							// 깜빡깜빡 애니 끝	
							m_InGameProc.m_InGameFishingInfo.m_delChangeTutFishStateUI = null;
							color.a = 1f;
							fishInfo.Color = color;
							m_aniTutFishInfo.Stop();
							m_aniTutFishInfo = null;
							
							m_InGameProc.ResetFishInfoInTutorial();
							// Moves on by stage: PostAppear advances to PreIntroduce; ExPowerZone
							// sets stun damage to zero and resets the over-tension count. The stun
							// Use check runs only when the power-zone stage is neither of these.
							if (UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.PostAppear)
							{
								UserInfo.eCurrInGamePowerZoneTut = UserInfo.InGamePowerZoneTutorial.PreIntroduce;	
							}
							else if (UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.ExPowerZone)
							{
								m_InGameProc.SetTutStunDamage(0f);
								// 라인 안 터지게
								FightingInfo.m_bEscapeLineBreak = false;
								FightingInfo.m_iOverTensionCnt = 0;
							}
							else if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Use)
							{
								// Resumes the fish paused in UpdateStunGage and moves the stun
								// tutorial on to Reeling.
								m_InGameProc.m_FishObject.Resume();
								
								UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Reeling;
								m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
							}
						}
						
						color = fishInfo.Color;
						// Alpha moves 2 per second, so it falls from 1 to 0 in about 0.5 s and one
						// full blink takes about 1 s. Starting at alpha 1 and falling, iCnt
						// becomes 3 after about three seconds.
						if (bAlphaUp == true)
							color.a += Time.deltaTime*2f;
						else
							color.a -= Time.deltaTime*2f;
						
						// Alpha is clamped at each end and the direction flips; only reaching 1
						// counts a blink.
						if (color.a >= 1) 
						{
							iCnt++;
							color.a = 1f;
							bAlphaUp = false;
						}
						else if (color.a <= 0)
						{
							color.a = 0f;
							bAlphaUp = true;
						}
						fishInfo.Color = color;
					}
				);
			};
	}
}
