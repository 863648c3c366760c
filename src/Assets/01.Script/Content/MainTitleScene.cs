/*
 * Drives the main title screen. Awake and Start place and animate its widgets, then the StartAfter
 * coroutine decides whether to run the tutorial, the world map guide or the in-app event chain. It
 * finishes by clearing leftover input locks and loading indicators and starting store setup. The
 * buttons stay disabled until Update sees one second of real time has passed since Start. Button
 * handlers open popups or change scenes. The store purchase callback sends the receipt to the
 * server, and Delegate_ResPurchaseEnd tells the in-app plugin to finish the purchase only when the
 * server does not report a failure.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MainTitleScene : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no title scene object exists.
	/// </summary>
	public static MainTitleScene Instance;

	#region PUBLIC MEMBER
	public Transform m_tmBotLeft;

	//UI Object
	public SpriteText m_textVersion;

	public UIButton m_btnMainAqua;
	public UIButton m_btnMenu;
	public UIButton m_btnMailBox;
	public UIButton m_btnFriendInvitation;

	public UIButton m_buttonAqua;
	public UIButton m_buttonFishingBattle;

	public SpriteRoot m_spriteMainAquaTextEN;
	public SpriteRoot m_spriteMainAquaTextKO;

	public Transform m_tmFish;

	public Transform m_tmTopLeft;
	public SpriteRoot m_spriteAquaEN;
	public SpriteRoot m_spriteAquaKO;
	public SpriteRoot m_spriteAquaGlow;
	public SpriteRoot m_spriteLogo;

	public Transform m_tmTopRight;
	public SpriteRoot m_spriteBG;
	public SpriteRoot m_spriteLeftBotBG;
	public SpriteRoot m_spriteShip;
	public SpriteText m_textUserID;

	public UIPanel m_skipPanel;
	public UIButton m_btnSkip;
	public UIButton m_btnBlackScreen;
	public GameObject m_objArrow;
	private Transform m_tmArrow;

	private PopupNpcDialogCamera m_popupNpcDialog;
	private bool m_bTutorial = false;

	public UIButton m_buttonGo;
	public SpriteRoot m_spriteGoEN;
	public SpriteRoot m_spriteGoKO;

	public PackedSprite m_spriteWave;

	/// <summary>
	/// Every sprite in this array is moved to layer 14 in Start, and IsUseless leaves these sprites
	/// out of the bottom button layout.
	/// </summary>
	public SpriteRoot[] m_arrSpriteUseless;

	/// <summary>
	/// Exposes m_bTutorial, which is true only while the main title tutorial started by
	/// InitTutorial has not been skipped.
	/// </summary>
	public bool Temp_m_vOrgPos
	{
		get { return m_bTutorial; }
	}
	#endregion

	#region PRIVATE MEMBER
	private const float FIRST_INPUT_LOCK_TIME = 1f;
	/// <summary>
	/// Starts true; Update clears it once it re-enables the buttons that Start disabled.
	/// </summary>
	private bool m_bInputLock = true;
	#endregion

	public void OnSceneEscape()
	{
		if (D.L) Debug.Log("Scene Escape");
		PluginManager.Instance.HideLoading();
		UIManager.SafeUnlockInput();

		// m_bQuitPopup keeps a second quit popup from stacking on the first; the popup's hide
		// delegate clears it.
		if (m_bQuitPopup == false)
		{
			PopupCamera2 popup = PopupCamera2.Instantiate();
			popup.SetBtnColor(PopupCamera2.BTN_COLOR.Blue, PopupCamera2.BTN_COLOR.Red);
			popup.m_delegateHide = (PopupCamera2 p) =>
			{
				m_bQuitPopup = false;
			};

			// The first choice quits the application. Any other choice opens the more-games dialog
			// instead.
			popup.m_delegateCommand = (PopupCamera2 p, bool bYes1, bool bYes2) =>
			{
				p.Hide();
				if (bYes1 == true)
				{
					Application.Quit();
				}
				else
				{
                    Hub2Manager.Instance.ShowMoreGamesDialog();
				}
			}; 
			popup.m_textContents.LocalizedText = "#PopupQuit";
			popup.m_buttonYes1.LocalizedText = "#ButtonQuit";
			popup.m_buttonYes2.LocalizedText = "#MoreGames";
			popup.Show();
			m_bQuitPopup = true;
		}
	}

	void Awake()
	{
		Instance = this;
		// Needs a scene object with this exact name; otherwise GetComponent is called on null. The
		// particles stay stopped until OnGo plays them.
		m_particleShip = GameObject.Find("feb_effect_maintitle_ship").GetComponent<ParticleSystem>();
		m_particleShip.Stop();

		this.m_buttonAqua.AddInputDelegate(this.DelegateAquaButton);
		SetBattleBtnUI();
	}

	void SetBattleBtnUI()
	{
        // With battle UI disabled the button is only moved to layer 14. Otherwise it is scaled by
        // the screen aspect relative to 0.6666667, e.g. a 1280x720 screen gives 1.7778 / 0.6667 ≈
        // 2.67.
        if (BattleInfo.IsEnableUI == false)
        {
            UnityUtil.SetLayerRecursively(this.m_buttonFishingBattle.transform, 14);
        }
        else
        {
            this.m_buttonFishingBattle.LocalizedText = "#FishingBattleTitle";
            Camera camRender = UIManager.instance.uiCameras[0].camera;
            float mRatio = 0.6666667f;  //해상도 4:6*3 비율로 맞추기
            float width = (float)Screen.width;
            float height = (float)Screen.height;
            float mAspectRatio = width / height;
            float ratio = mAspectRatio / mRatio;

            Transform trans = this.m_buttonFishingBattle.transform;
            Vector3 pos = trans.localPosition;
            // orthographicSize * aspect is half the camera width, so x sits at 1.3 half-widths
            // from the parent origin and y is one button height plus ten percent below the top
            // edge.
            pos.x = (camRender.orthographicSize * camRender.aspect) * 1.3f;
            pos.y = camRender.orthographicSize - this.m_buttonFishingBattle.height * 1.1f;
            trans.localScale = new Vector3(ratio, ratio, 1f);
            trans.localPosition = pos;

            Vector3 highVec3 = new Vector3(ratio, ratio, 1f);
            // The focus state is 0.05 larger than the highlight state on both axes, so the pressed
            // button grows slightly past its resting scale.
            Vector3 focusVec3 = new Vector3(ratio + 0.05f, ratio + 0.05f, 1f);
            this.m_buttonFishingBattle.transitions = UnityUtil.DefaultButtonAnimation(highVec3, focusVec3);

            this.m_buttonFishingBattle.UpdateCamera();
        }
	}

	void OnDestroy()
	{
		Instance = null;
		PopupCameraManager.PopAll();
	}

	/// <summary>
	/// Started by name at the end of StartAfter. It waits for the plugin before registering the
	/// purchase callback, then waits for the store before starting it, because each step needs the
	/// previous one to be ready.
	/// </summary>
	IEnumerator CheckStoreInit()
	{
		while (!PluginManager.Instance.pluginInitialized)
		{
			yield return null;
		}
		yield return null;
		PluginManager.Instance.InAppCB.SetBuySuccessDelegate(PluginInApp_EndBuySuccess);

		while (!InAppCallBack.IsStoreInit)
		{
			if (D.L) Debug.Log("not yet store init");
			yield return null;
		}
		PluginManager.Instance.InAppPlugIn.iapStoreStart();
		yield return null;
	}

	public bool m_bQuitPopup = false;
	private float m_fStartTime;

	private LoopAnimation m_aniShip;
	private LoopAnimation m_aniGo;
	private TimeAnimation m_aniShipForward;

	private Vector3 m_posShip;

	private ParticleSystem m_particleShip;
	/// <summary>
	/// Shows the glow while the Aqua button is pressed and hides it when the pointer moves or is
	/// released off the button. Other events leave the glow as it is.
	/// </summary>
	void DelegateAquaButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			m_spriteAquaGlow.gameObject.SetActive(true);
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
		{
			m_spriteAquaGlow.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// m_btnMenu is not part of this set, so the one-second lock and OnGoAfter never disable it.
	/// </summary>
	void SetButtonUIInputState(bool bEnable)
	{
		m_btnMailBox.controlIsEnabled = bEnable;
		m_btnMainAqua.controlIsEnabled = bEnable;
		m_buttonGo.controlIsEnabled = bEnable;
		m_buttonAqua.controlIsEnabled = bEnable;
		m_btnFriendInvitation.controlIsEnabled = bEnable;
	}

    private RenderTexture m_renderTexture;

	/// <summary>
	/// Locks the buttons, lays out the screen against the UI camera, and builds the ship bobbing,
	/// Go pulsing and ship departure animations. It then refreshes the marks and hands off to
	/// StartAfter.
	/// </summary>
	void Start()
	{
		AppQuitCheckObject.On();

		m_bInputLock = true;
		m_fStartTime = Time.realtimeSinceStartup;

		SetButtonUIInputState(false);


		UnityUtil.SetButtonScript(this);
		
		UnityUtil.SetResize3x3(this);

		SoundManager.Instance.PlayBGM();

		MapInfo.m_strLastLeaveMapID = "MainTitleScene";

		// The bobbing animation adds its offset to this saved rest position each frame, so the
		// offset does not accumulate.
		m_posShip = m_spriteShip.transform.localPosition;
		foreach (SpriteRoot item in m_arrSpriteUseless)
		{
			UnityUtil.SetLayerRecursively(item.transform, 14);
		}

		m_aniShip = new LoopAnimation(1.7f, (float v) =>
		{
			Vector3 pos = m_posShip;
			pos.y = pos.y + UnityUtil.Interpolation(EZAnimation.EASING_TYPE.easeInOutQuad, v, 1.0f, 0.0f, 1.0f);
			m_spriteShip.transform.localPosition = pos;
		});
		m_aniShip.Play();

		// 60 / 30.0f gives a period of 2. The Go sprites' alpha runs from 0.5 at v = 0 to 1.0 at v
		// = 1.
		m_aniGo = new LoopAnimation((60 / 30.0f), (float v) =>
		{
			Color c = new Color(1.0f, 1.0f, 1.0f, 0.5f + v * 0.5f);
			m_spriteGoKO.Color = c;
			m_spriteGoEN.Color = c;
		});
		m_aniGo.Play();

		Vector3 begin = m_spriteShip.transform.localPosition;
		Vector3 delta = new Vector3(250.0f, 160.0f, 0.0f);
		// The ship eases out along (250, 160). The Go text alpha is 0.2 - v clamped at zero, e.g.
		// v = 0.1 gives 0.1, so the text is fully gone once v reaches 0.2.
		m_aniShipForward = new TimeAnimation(60 / 15.0f, (float v, TimeAnimation.Ani ani) =>
		{
			float f = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.easeOutQuad, v, 1.0f, 0.0f, 1.0f);
			m_spriteShip.transform.localPosition = begin + (delta * f);

			float a = 1.0f - v - 0.8f;
			if (a < 0.0f)
				a = 0.0f;
			Color c = new Color(1.0f, 1.0f, 1.0f, a);
			m_spriteGoEN.Color = c;
			m_spriteGoKO.Color = c;
		});
		// Kept hidden until OnGo shows it.
		m_aniShipForward.HideJust();

		m_spriteGoEN.gameObject.layer = UnityLayer.CommonGlobalUI;
		m_spriteGoKO.gameObject.layer = UnityLayer.KoreanUI;

		m_spriteWave.PlayAnim(0);

		Camera camRender = UIManager.instance.uiCameras[0].camera;

		// The three anchors are placed at the bottom-left, top-left and top-right corners of the
		// orthographic view, using half-height orthographicSize and half-width orthographicSize *
		// aspect.
		m_tmBotLeft.localPosition = new Vector3(-camRender.orthographicSize * camRender.aspect,
			-camRender.orthographicSize, 0.0f);

		m_tmTopLeft.localPosition = new Vector3(-camRender.orthographicSize * camRender.aspect,
			camRender.orthographicSize, 0.00f);

		m_tmTopRight.localPosition = new Vector3(camRender.orthographicSize * camRender.aspect,
			camRender.orthographicSize, 0.00f);


		UnityUtil.SetFullSizeMore(m_spriteBG, 1.1f);


		// arr[0] needs at least one of Menu or MailBox to be absent from m_arrSpriteUseless.
		List<SpriteRoot> list = new List<SpriteRoot>();
		if (IsUseless(m_btnMenu) == false) list.Add(m_btnMenu);
		if (IsUseless(m_btnMailBox) == false) list.Add(m_btnMailBox);
		SpriteRoot[] arr = list.ToArray();

		// The variable x holds the vertical coordinate. For a width of 40, off is 34 and y is -36,
		// and buttons sit at x = 34, 82, ... in steps of 48.
		float size = arr[0].width;
		float off = size * 0.85f;
		float x = -size * 0.9f;
		float z = m_btnMenu.transform.localPosition.z;
		for (int j = 0; j < arr.Length; ++j)
		{
			arr[j].transform.localPosition = new Vector3(off + size * 1.2f * j, x, z);
		}

		Vector3 pos = m_btnFriendInvitation.transform.localPosition;
		// Friend invitation always takes slot 2, at x = off + 2.4 * size, no matter how many
		// buttons the loop placed, and it keeps its own y.
		m_btnFriendInvitation.transform.localPosition = new Vector3(off + size * 1.2f * 2f, pos.y, z);

		m_buttonGo.transitions = UnityUtil.DefaultButtonAnimation();

		m_btnMenu.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnMailBox.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnFriendInvitation.transitions = UnityUtil.DefaultButtonAnimation();

		m_btnMenu.LocalizedText = "#MainTitle_Menu";
		m_btnMailBox.LocalizedText = "#MainTitle_Mail";
		m_btnFriendInvitation.LocalizedText = "#MainTitle_FriendInvitation";

		this.ResizeBtnText(this.m_btnMenu);
		this.ResizeBtnText(this.m_btnMailBox);
		this.ResizeBtnText(this.m_btnFriendInvitation);

		//logo pos
		var camW = camRender.orthographicSize * 2f * camRender.aspect;
		var aquaX = this.m_btnMainAqua.transform.localPosition.x;
		var aquaW = this.m_btnMainAqua.width / 2f;
		var gapW = (camW - (aquaX + aquaW)) / 2f + 3f;
		var posLogo = this.m_spriteLogo.transform.localPosition;
		posLogo.x = aquaX + aquaW + gapW;
		this.m_spriteLogo.transform.localPosition = posLogo;


		string COPYRIGHT = Localization.Get("#Copyright");

		m_textVersion.Text = "V1.0.6\n" + COPYRIGHT;
		m_textUserID.Text = string.Empty;

		m_btnSkip.LocalizedText = "#NextChapter";
		UnityUtil.SetLayerRecursively(m_skipPanel, 14);
		// The skip panel starts on layer 14 and shifted right; ActiveBoat moves it to layer 8 and
		// brings it in during the tutorial.
		m_skipPanel.transform.localPosition = new Vector3(300.0f, 0.0f, 0.0f);
		m_bTutorial = false;

		m_objArrow.SetActive(false);
		ActiveBlackScreen(false);

		// UpdateQuestMark must run before UpdateNewMark, because the friend new mark depends on
		// whether an invitation quest mark exists.
		UpdateQuestMark();
		UpdateNewMark();

		StartCoroutine(StartAfter());

		SetAquaRenderTexture();
	}

	/// <summary>
	/// Text with a font length ratio over 0.6 is laid out on up to two lines; anything else is
	/// shrunk to fit a single line.
	/// </summary>
	void ResizeBtnText(UIButton btn)
	{
		var sp = btn.spriteText;
		var bigFont = (Localization.GetFontLengthRatio(sp) > 0.6f) ? true : false;
		if (bigFont == true)
            Localization.ResizeToCustomLineLocalizedText(sp, sp.Text, 2);
		else
			Localization.ResizeToSinglelineLocalizeText(sp, sp.Text);
	}


	/// <summary>
	/// m_renderCamera draws into a 256x256 RGB565 texture with a 16-bit depth buffer, and
	/// m_render's material shows that texture as its _MainTex. Both public references must be
	/// assigned before Start.
	/// </summary>
	void SetAquaRenderTexture()
	{
		m_renderTexture = new RenderTexture(256, 256, 16, RenderTextureFormat.RGB565);
		m_renderTexture.wrapMode = TextureWrapMode.Clamp;
		m_renderTexture.useMipMap = false;
		m_renderTexture.isPowerOfTwo = true;
		m_renderTexture.filterMode = FilterMode.Bilinear;
		m_renderTexture.Create();

		m_renderCamera.aspect = 1.0f;
		m_renderCamera.depth = 0.0f;
		m_renderCamera.targetTexture = m_renderTexture;
		m_renderCamera.depthTextureMode = DepthTextureMode.None;

		
		m_render.material.SetTexture("_MainTex", m_renderTexture);
	}
	/// <summary>
	/// Creates the NPC dialog popup once and reuses it afterward. InitGuide and InitTutorial both
	/// call this before using m_popupNpcDialog.
	/// </summary>
	private void LoadNpcDialog()
	{
		if (m_popupNpcDialog == null)
		{
			m_popupNpcDialog = PopupNpcDialogCamera.Instantiate();
		}
	}

	private void InitGuide()
	{
		LoadNpcDialog();
		if (D.L) Debug.LogWarning("Init Guide");

		m_tmArrow = m_objArrow.transform;
		m_objArrow.SetActive(false);
		ActiveBlackScreen(false);


		m_popupNpcDialog.ShowTutorialDialog(NPC_DIALOG_MODE.WorldMapGuide);
		// Recording the first enter lets later checks of GetFirstEnter("WorldMapGuide") skip
		// showing the guide again.
		UserInfo.Instance.AppendFirstEnter("WorldMapGuide");
	}
	private void InitTutorial()
	{
		LoadNpcDialog();

		m_bTutorial = true;
		m_tmArrow = m_objArrow.transform;
		m_objArrow.SetActive(false);
		InitBlackScreen();

		m_popupNpcDialog.ShowTutorialDialog(NPC_DIALOG_MODE.MainTitleTutorial);
	}
	/// <summary>
	/// Shows the overlay at full tint, then sizes it to the world-space resolution plus 30 on each
	/// axis, so it covers the whole view.
	/// </summary>
	private void InitBlackScreen()
	{
		Camera cam = UIManager.instance.uiCameras[0].camera;
		Vector2 vRes = Vector2.zero;

		ActiveBlackScreen(true, true);

		UnityUtil.GetResolutionWorldSpace(cam, out vRes);
		m_btnBlackScreen.SetSize(vRes.x + 30f, vRes.y + 30f);
	}
	/// <summary>
	/// bDark gives a fully opaque white tint; otherwise the alpha is 0.8.
	/// </summary>
	private void ActiveBlackScreen(bool bActive, bool bDark = false)
	{
		m_btnBlackScreen.gameObject.SetActive(bActive);
		if (!bDark)
		{
			m_btnBlackScreen.Color = new Color(1f, 1f, 1f, 0.8f);
		}
		else
		{
			m_btnBlackScreen.Color = Color.white;
		}
	}
	/// <summary>
	/// Pushes the Go button to z = 30. During the in-game tutorial it shows the arrow, the dim
	/// overlay and the skip panel. During the world map guide it shows only the arrow. m_tmArrow
	/// must already be set by InitTutorial or InitGuide.
	/// </summary>
	public void ActiveBoat()
	{
		Vector3 vPos = m_buttonGo.transform.position;
		vPos.z = 30f;
		m_buttonGo.transform.position = vPos;

		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			if (D.L) Debug.LogWarning("UserInfo.eCurrInGameTutorial : " + UserInfo.eCurrInGameTutorial);

			InitTutArrow(0f, new Vector3(12f, -4f, 0f));
			ActiveBlackScreen(true, false);
			UnityUtil.SetLayerRecursively(m_skipPanel, 8);
			m_skipPanel.BringIn();
		}
		else if (UserInfo.eBeginnerGuide == UserInfo.BeginnerGuide.WorldMapGuide)
		{
			if (D.L) Debug.LogWarning("UserInfo.eBeginnerGuide : " + UserInfo.eBeginnerGuide);

			ActiveBlackScreen(false);
			InitTutArrow(0f, new Vector3(12f, -4f, 0f));
		}
        else
        {
            if (D.L) Debug.LogWarning("Else UserInfo.eBeginnerGuide : " + UserInfo.eBeginnerGuide);
        }
	}
	private void InitTutArrow(float fRot, Vector3 vStartPos)
	{
		Quaternion q = Quaternion.identity;
		// Rotation is around z only, in degrees. The position is local to the arrow's parent.
		q.eulerAngles = new Vector3(0f, 0f, fRot);

		m_tmArrow.rotation = q;
		m_tmArrow.localPosition = vStartPos;

		m_objArrow.SetActive(true);
	}
	/// <summary>
	/// On the first choice it asks for the tutorial reward, clears the tutorial overlay, arrow and
	/// skip panel, and switches to the world map guide. The guide opens only if it has not been
	/// entered before.
	/// </summary>
	private void ShowTutSkipConfirm()
	{
		PopupSimpleConfirmCamera popup = PopupSimpleConfirmCamera.Instantiate();
		popup.Init("#TutorialSkipTitle", "#TutorialSkipDESC", string.Empty, "#TutorialSkipWarn");
		popup.Show();
		popup.m_btnYes1.LocalizedText = "#ButtonSkip";
		popup.m_btnYes2.LocalizedText = "#ButtonNoSkip";
		popup.m_delCommand = delegate(PopupSimpleConfirmCamera p, bool bYes1, bool bYes2)
		{  
			p.Hide();
			if (bYes1)
			{
				//튜토리얼 끝남 보상 달라고 하기 기다리게 하기 메시지가 나올 수 있으니까.
				RequestTutCompleteReward();

				m_bTutorial = false;
				m_objArrow.SetActive(false);
				ActiveBlackScreen(false);
				UnityUtil.SetLayerRecursively(m_skipPanel, 14);

				UserInfo.eBeginnerGuide = UserInfo.BeginnerGuide.WorldMapGuide;

				if (UserInfo.GetFirstEnter("WorldMapGuide") == null)
				{
					InitGuide();
				}
				else
				{
					if (D.L) Debug.LogWarning("Already exist WorldMapGuide in FirstEnter");
				}
			}
		};
	}

	private void OnTutAllSkip()
	{
		ShowTutSkipConfirm();
	}
	/// <summary>
	/// For return code -3 it only logs. For -4 it marks the tutorial as ended, saves, and moves to
	/// the mailbox. On success it sets every tutorial stage to its end value and saves. Any other
	/// failure code changes nothing.
	/// </summary>
	private void RequestTutCompleteReward()
	{
		FishingReqEventReward rq = new FishingReqEventReward();
		rq.m_strEventID = "EV_TUT_C_A";
		rq.m_bDoNotSessionClear = true;


		PhpManager.Instance.SendRequest(rq,
			delegate(FishingResEventReward res)
			{
				if (res.IsReturnFail)
				{
					if (res.IsReturn(-3))
					{
						if (D.L) { Debug.Log("Request fail!"); }
						return;
					}
					else if(res.IsReturn(-4))
					{
						UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameTutorialEnd;
						m_popupNpcDialog.SaveCurrentInGameTutorial();
						UnityScene.GoMailBox();
						return;
					}
				}
				else
				{
					if (D.L) Debug.Log("Success reward");

					UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameTutorialEnd;
					UserInfo.eCurrInGameCastingTut = UserInfo.InGameCastingTutorial.Max;
					UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Max;
					UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Max;
					UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Max;
					UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Max;
					m_popupNpcDialog.SaveCurrentInGameTutorial();
				}
			}
		);
	}

	/// <summary>
	/// Input stays locked through the loading screen. If loading is showing, the screen waits 2
	/// seconds, fills the progress bar and unlocks. Battle mode opens the fishing battle popup
	/// first.
	/// </summary>
	IEnumerator StartAfter()
	{
		UIManager.SafeLockInput();

		m_spriteAquaEN.gameObject.layer = UnityLayer.CommonGlobalUI;
		Localization.Show(m_spriteAquaKO, LANGUAGE_OPTION.KO_KR);

		m_spriteGoEN.gameObject.layer = UnityLayer.CommonGlobalUI;
		Localization.Show(m_spriteGoKO, LANGUAGE_OPTION.KO_KR);


		m_spriteAquaGlow.gameObject.SetActive(false);

		yield return null;

		if (LoadingCamera.IsShow)
		{
            if (InGameInfo.ePlayMode == INGAME_MODE.Battle)
            {
                this.ShowFishingBattle();
            }
            yield return new WaitForSeconds(2f);
			LoadingCamera.UpdateProgress(1f);
			UIManager.SafeUnlockInput();
		}
		else
		{
			yield return null;
		}

		// The tutorial takes priority. Only after it has ended does the beginner guide stage pick
		// between the in-app event and the world map guide.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			InitTutorial();
			yield return null;
		}
		else
		{
			if (UserInfo.eBeginnerGuide == UserInfo.BeginnerGuide.InAppAndHUB)
			{
				ShowPopup_InAppEvent();
			}
			else if (UserInfo.eBeginnerGuide == UserInfo.BeginnerGuide.WorldMapGuide)
			{
				if (UserInfo.GetFirstEnter("WorldMapGuide") == null)
				{
					InitGuide();
				}
				else
				{
					if (D.L) Debug.LogWarning("Already exist WorldMapGuide in FirstEnter");
				}
			}

			// This counter and the friend popup check run only when the tutorial is not active.
			SceneData.nEnterMainTitleCnt++;
			if (SocialInfo.bShowFriendPopup == true)
			{
				SocialInfo.bShowFriendPopup = false;
				PopupFriendV3Camera.InstantiateAndShow(() => { });
			}
		}

		// Releases every outstanding input lock and loading indicator, not just the ones taken
		// here. This way nothing left from earlier scenes or steps keeps the title blocked.
		int count = UIManager.GetLockInputCount();
		for (int i = 0; i < count; ++i)
		{
			UIManager.SafeUnlockInput();
		}
		count = PluginManager.Instance.GetLoadingCount();
		for (int i = 0; i < count; ++i)
		{
			PluginManager.Instance.HideLoading();
		}

		StartCoroutine("CheckStoreInit");
	}

	public Camera m_renderCamera;
	public Renderer m_render;

	/// <summary>
	/// The three animations advance each frame. After more than one second of real time since
	/// Start, the buttons are enabled once.
	/// </summary>
	void Update()
	{
		m_aniShip.Update();
		m_aniGo.Update();
		m_aniShipForward.Update();
		
		if (m_bInputLock)
		{
			if (Time.realtimeSinceStartup - m_fStartTime > 1.0f)
			{
				SetButtonUIInputState(true);
				m_bInputLock = false;
			}
		}

		PopupPriorityManager.Update();
	}

	/// <summary>
	/// DestroyImmediate removes the old mark before a new one is loaded in the same call. Unity's
	/// null comparison then treats the destroyed reference as null.
	/// </summary>
	private void SafeDeleteGameObject (GameObject obj)
	{
		if (obj != null)
			DestroyImmediate(obj);
	}

	// 메인화면 퀘스트마크
	private GameObject m_objAquaQuestMark = null;
	private GameObject m_objInvitationQuestMark = null;

	private GameObject m_objMailNewMark = null;
	private GameObject m_objFriendNewMark = null;

	/// <summary>
	/// Removes both quest marks and reloads each only while a matching quest is in progress:
	/// fishtank quests matching buying or extension for Aqua, and the friendinvite category for
	/// invitations.
	/// </summary>
	public void UpdateQuestMark()
	{
		SafeDeleteGameObject(m_objInvitationQuestMark);
		SafeDeleteGameObject(m_objAquaQuestMark);

		string[] keyInfoMatch = { "buying", "extension" };
		bool bShowQuestInAqua = false;
		bShowQuestInAqua = QuestInfo.Instance.CheckDoingQuestMatching("fishtank", keyInfoMatch);
		bool bShowQuestInInviation = false;
		bShowQuestInInviation = QuestInfo.Instance.CheckDoingQuestCategory("friendinvite");
		

		if (bShowQuestInAqua)
		{
			m_objAquaQuestMark = UnityUtil.LoadQuestMark(m_btnMainAqua.transform, new Vector3(0.75f, 5.2f, -0.2f));
		}

		if (bShowQuestInInviation)
		{
			m_objInvitationQuestMark = UnityUtil.LoadQuestMark(m_btnFriendInvitation.transform, new Vector3(0.0f, 10.0f, -0.2f));
		}
	}

	// 메인화면 new 마크
	public void UpdateNewMark()
	{
		SafeDeleteGameObject(m_objMailNewMark);
		if (UserInfo.IsMailExists == true)
		{
			m_objMailNewMark = UnityUtil.LoadNewMark(m_btnMailBox.transform, new Vector3(9f, 7f, -0.2f));
		}

		SafeDeleteGameObject(m_objFriendNewMark);
		// The friend new mark appears only when there is no invitation quest mark and at least one
		// received friend entry exists, so the two marks never overlap on that button.
		if (m_objInvitationQuestMark == null && UserInfo.ListFriendReceive.Count > 0)
		{
			m_objFriendNewMark = UnityUtil.LoadNewMark(m_btnFriendInvitation.transform, new Vector3(6f, 6.4f, -2f));
		}
	}


	/// <summary>
	/// Checks by reference against m_arrSpriteUseless.
	/// </summary>
	private bool IsUseless(SpriteRoot s)
	{
		foreach (SpriteRoot item in m_arrSpriteUseless)
		{
			if (s == item)
				return true;
		}
		return false;
	}


	// 클라 이벤트 관리 부분 에 등록되어 있는 첫구매 이벤트의 유저가 만료날짜를 보고 이벤트창을 띄어줌
	private void ShowPopup_InAppEvent()
	{
		// Starts the event when missing, so an end date can be read. If no end date is available,
		// no popup is shown.
		if (false == EventInfo.IsExistEvent("EV_PACK1"))
		{
			EventInfo.StartEvent("EV_PACK1");
		}

		System.DateTime limitDate = default(System.DateTime);
		if (false == EventInfo.GetEventEndDateTime("EV_PACK1", out limitDate))
		{
			if (D.L) { Debug.Log("Fail GetEventEndDateTime"); }
			return;
		}

		// Cash is recorded before the shop opens, so the close handler can treat any increase as a
		// completed purchase.
		int iCurrCash = UserInfo.Data.m_iCash;
		PopupEventCamera popup = PopupEventCamera.Instantiate();
		popup.Init(limitDate);
		popup.m_delClose = delegate ()
		{
			//튜토리얼 끝 -> in app 유도 -> 이벤트창 취소 -> (여기) mainTitle 설정으로 끝
		};

		popup.m_delCommand = delegate (PopupEventCamera p, bool bLater, bool bYes)
		{
			if (bYes)
			{
				//에고 캐쉬 샾 띄우기.
				PopupCashV2Camera popupCash;

				popupCash = PopupCashV2Camera.InstantiateCashShop();
				popupCash.m_delegateClose = delegate()
				{
					if( UserInfo.Data.m_iCash > iCurrCash)
					{
						StartCoroutine(BuyCashAfter(popup));

						if (D.L) Debug.LogWarning("AppendFirstEnter FirstBuyCashEvent FirstBuyCashEvent 0");

						EventInfo.EndEvent("EV_PACK1");
					}
				};
				popupCash.Show();
			}
			else
			{
				//mainTitle 끝
				popup.Hide();
				UserInfo.eBeginnerGuide = UserInfo.BeginnerGuide.WorldMapGuide;
				InitGuide();
			}
        };

		// The same box id is used again in BuyCashAfter for the completion popup.
		ItemBoxData test = GameData.GetItemBox("box_0001_01");
		popup.Show(test);
	}
	/// <summary>
	/// Hides the event popup one frame later, waits 0.5 seconds, then shows the completion popup.
	/// Closing it leads guests to the hub recommendation and everyone else to the world map guide.
	/// </summary>
	private IEnumerator BuyCashAfter(PopupEventCamera p)
	{
		yield return null;
		p.Hide();

		yield return new WaitForSeconds(0.5f);
		PopupEventCompleteCamera popup = PopupEventCompleteCamera.Instantiate();
		string strBoxItemId = "box_0001_01";

		string strCash = Localization.Get("#Cash");
		string strComplete = Localization.Get("#EventComplete", strCash);
		string strItemName = Localization.Get(strBoxItemId);
		string strConfirm = "* " + Localization.Get("#EventConfirm", strItemName);

		popup.Init(strBoxItemId, "#DailyBonusSuccessTitle", strComplete, strConfirm);

		popup.m_delClose = delegate ()
		{
			if (Hub2Manager.Instance.IsGuest)
			{
				ShowPopup_RecommendHub();
			}
			else
			{
				UserInfo.eBeginnerGuide = UserInfo.BeginnerGuide.WorldMapGuide;
				InitGuide();
			}
		};
		popup.Show();
	}

	private void ShowPopup_RecommendHub()
	{
		if (D.L) Debug.Log("ShowPopup_RecommendHub");
		StartCoroutine(ShowPopup_RecommendHubAfter());
	}

	/// <summary>
	/// The first choice gives up on hub linking and starts the world map guide. The second opens
	/// the hub login view.
	/// </summary>
	private void ShowReconfirm()
	{
		PopupSimpleConfirmCamera popup = PopupSimpleConfirmCamera.Instantiate();
		popup.Init("#GuestReconfirmTitle", "#GuestReconfirmDesc", "#GuestReconfirmInfo", "#GuestReconfirmWarning");
		popup.Show();
		popup.m_delCommand = delegate(PopupSimpleConfirmCamera p, bool bYes1, bool bYes2)
		{
			p.Hide();
			if (bYes1)
			{
				// 취소 허브 연동 하고 싶지 않습니다 in app 유도 끝
				UserInfo.eBeginnerGuide = UserInfo.BeginnerGuide.WorldMapGuide;
				InitGuide();
			}
			else if (bYes2)
			{
				// 허브 연동 하기
                PluginManager.Instance.ShowHubLoginView();
			}
		};
	}

	/// <summary>
	/// After 0.5 seconds it offers the guest hub linking popup. Later leads to ShowReconfirm, and
	/// yes opens the hub login view.
	/// </summary>
	private IEnumerator ShowPopup_RecommendHubAfter()
	{
		yield return new WaitForSeconds(0.5f);
		PopupConfirmCamera popup = PopupConfirmCamera.Instantiate();
		popup.Init("#GuestBuyInAppTitle", "#GuestBuyInAppDesc");
		popup.SetReward("Ie_9996_01", 10, 5);
		popup.ShowNow();
		popup.m_delCommand = delegate (PopupConfirmCamera p, bool bLater, bool bYes)
		{
			p.Hide();
			if (bLater)
			{
				ShowReconfirm();
			}
			else if (bYes)
			{
                PluginManager.Instance.ShowHubLoginView();
			}
		};
	}


	private void OnAqua()
	{
		if (D.L) Debug.Log("OnAqua");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoAqua);
		
		LoadLevel("iQuariumV2Scene");
	}

	/// <summary>
	/// Stops the idle loops, hides the wave on layer 14, and starts the departure animation and
	/// particles. OnGoAfter then does the scene change.
	/// </summary>
	private void OnGo()
	{
		if (D.L) Debug.Log("Go time : " + Time.realtimeSinceStartup);

		if (D.L) Debug.Log("OnGo");

		m_aniShip.Stop();
		m_aniGo.Stop();
		m_spriteWave.gameObject.layer = 14;
		m_aniShipForward.Show(true);
		m_particleShip.Play();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSailing);

		if (m_objArrow.activeSelf)
			m_objArrow.SetActive(false);

		StartCoroutine(OnGoAfter());
	}

	/// <summary>
	/// Disables the buttons for the 1.5-second departure. In the tutorial it equips -1 to -4 and
	/// sends the player to map M_0003_02 on page 2.
	/// </summary>
	IEnumerator OnGoAfter()
	{
		SetButtonUIInputState(false);
		yield return new WaitForSeconds(1.5f);

		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			LoadingCamera.BringIn(true);
			LoadingCamera.UpdateProgress(0.0f);
			yield return new WaitForSeconds(0.1f);

			//미리 UserInfo에 장착되어 있다는 설정 (나중에 패치할시 서버에게 장착 명령 하면 됨)
			UserInfo.Instance.Equip(-1);
			UserInfo.Instance.Equip(-2);
			UserInfo.Instance.Equip(-3);
			UserInfo.Instance.Equip(-4);

			MapInfo.m_strMapID = "M_0003_02";
            WorldMapData.nSelMapPage = 2;

			UnityScene.GoGame();
		}
		else
		{
            int level;
            level = 999;
            // Later checks overwrite earlier ones, so the lowest map whose required level is not
            // met decides the page. For example, a level below M_0003_01's requirement but not
            // below M_0002_01's gives page 1.
            if (UserInfo.Data.m_iLevel < level)
            {
                WorldMapData.nSelMapPage = 3;
            }
            level = GameData.GetMap("M_0004_01").m_iRequiresLevel;
            if (UserInfo.Data.m_iLevel < level)
            {
                WorldMapData.nSelMapPage = 2;
            }
			level = GameData.GetMap("M_0003_01").m_iRequiresLevel;
			if (UserInfo.Data.m_iLevel < level)
			{
				WorldMapData.nSelMapPage = 1;
			}
			level = GameData.GetMap("M_0002_01").m_iRequiresLevel;
			if (UserInfo.Data.m_iLevel < level)
			{
				WorldMapData.nSelMapPage = 0;
			}

			UnityScene.GoWorld();
		}
	}

	/// <summary>
	/// Ignored while any popup is on the stack. The Menu button stays disabled until the menu
	/// popup's hide delegate re-enables it.
	/// </summary>
	private void OnMenu()
	{
		if (PopupCameraManager.StackSize > 0)
			return;

		if (D.L) Debug.Log("OnMenu");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		PopupMenuCamera popup = PopupMenuCamera.Instantiate();
		popup.m_delegateHide = () =>
		{
			m_btnMenu.controlIsEnabled = true;
		};
		popup.Init();
		popup.Show();
		m_btnMenu.controlIsEnabled = false;
	}

	private void OnMailBox()
	{
		if (D.L) Debug.Log("OnMailBox");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		UnityScene.GoMailBox();
	}

	/// <summary>
	/// Guests get the friend popup and others get the invite popup. Either way the button stays
	/// disabled and the new mark is refreshed when that popup closes.
	/// </summary>
	private void OnFriendInvitation()
	{
		if (PopupCameraManager.StackSize > 0)
			return;
		
		if (D.L) Debug.Log("OnFriendInvitation");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if (Hub2Manager.Instance.IsGuest)
		{
			PopupFriendV3Camera.InstantiateAndShow(() =>
			{
				m_btnFriendInvitation.controlIsEnabled = true;
				UpdateNewMark();
			});
		}
		else
		{
			PopupFriendV3InviteCamera popup = PopupFriendV3InviteCamera.Instantiate();
			popup.m_delegateHide = () =>
			{
				m_btnFriendInvitation.controlIsEnabled = true;
				UpdateNewMark();
			};
			popup.Show();
		}

		m_btnFriendInvitation.controlIsEnabled = false;
	}

	private void OnFishingBattle()
	{
        if (PopupCameraManager.StackSize > 0)
            return;

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        this.ShowFishingBattle();
    }

    /// <summary>
    /// Also called from StartAfter in battle mode. It does nothing when battle UI is disabled.
    /// </summary>
    private void ShowFishingBattle()
    {
        if (BattleInfo.IsEnableUI == false)
            return;

        PopupFishingBattleCamera.Instantiate().Show();
    }

	private void LoadLevel(string name)
	{
		StartCoroutine(LoadLevelAfter(name));
	}
	/// <summary>
	/// Waits 0.1 seconds before changing scene.
	/// </summary>
	private IEnumerator LoadLevelAfter(string name)
	{
		yield return new WaitForSeconds(0.1f);
		UnityScene.Go(name);
	}

	/// <summary>
	/// Hides the loading indicator, unlocks input, and builds the purchase end request from the
	/// plugin's positional args. The indices differ for Samsung, the Lebi path and Google, and each
	/// sets its own market id.
	/// </summary>
	private void PluginInApp_EndBuySuccess(string product_id, string[] args)
	{
		PluginManager.Instance.HideLoading();
		UIManager.SafeUnlockInput();

		if (D.L) Debug.Log("inappv2: PluginInApp_EndBuySuccess");
		for (int i = 0; i < args.Length; i++)
		{
			if (D.L) Debug.Log(string.Format("inappv2: [{0}], length {1}", i, args[i] != null ? args[i].Length : 0));
		}

		FishingReqPurchaseEnd2 req = new FishingReqPurchaseEnd2();
		req.m_strItemID = string.Empty;
		req.m_strPrice = string.Empty;
		req.m_strProductID = product_id;
		req.m_strTitle = string.Empty;

		if (PluginCommonSetting.IsSamsung)
		{
			req.m_strTransactionID = args[13];
			req.m_strSamsungPaymentID = args[13];
			req.m_strSamsungPurchaseID = args[14];
			req.m_strSamsungItemID = args[15];
			req.m_strSamsungVerifyURL = args[16];
			req.m_strSamsungParam1 = args[17];
			req.m_strSamsungParam2 = args[18];
			req.m_strSamsungParam3 = args[19];
			req.m_strMarketID = "SA";
		}
		else if (PluginCommonSetting.IsGoogle)
		{
			if (InAppCallBack.IsLebi)
			{
				req.m_strLeviBilling = args[12];
				req.m_strMarketID = "LB";
			}
			else
			{
				req.m_strGoogleReceipt = args[35];
				req.m_strGoogleSignature = args[36];
				req.m_strMarketID = "GO";
			}
		}
		else
		{
			if (D.L) Debug.LogError("PluginInApp_EndBuySuccess: unknown store=" + Store.Google);
		}

		PhpManager.Instance.SendRequest(req, Delegate_ResPurchaseEnd);
	}

	/// <summary>
	/// A failed response shows a popup and does not call iapBuyFinish. Success finishes the
	/// purchase only if the in-app plugin exists.
	/// </summary>
	private void Delegate_ResPurchaseEnd(FishingResPurchaseEnd2 res)
	{
		// 여기서 마무리 짓긴 하는데. 네트워크 이슈로 락이 풀릴 수도 있어. 풀리면? <- OnBillingFinish에서 검증처리
		if (res.IsReturnFail)
		{
			PopupCamera.InstantiateSimple("#BuyWaitFail");
			return;
		}

		if (PluginManager.Instance.InAppPlugIn != null)
		{
			PluginManager.Instance.InAppPlugIn.iapBuyFinish();
		}
	}
}
