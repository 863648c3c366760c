/*
 * Drives a modal NPC dialog overlay. For each line it builds a localization tag from the current
 * mode and a step counter, styles one of the long, short, warning or information panels, slides
 * the chosen panels in over a fading backdrop, and dismisses them on hide. The public Show methods
 * set the mode, reset the counter, activate the object, prepare the first line through SetNextDesc
 * and bring the panels in after a short delay. OnYes then advances line by line, and Hide or
 * AutoHide tears the overlay down and calls m_delHide when it is set. For the in-game tutorial it
 * reads and advances the chapter and step enums kept in UserInfo, sends completion and reward
 * requests through PhpManager, and lets the player page through chapter summaries or skip a
 * chapter. Init must run before any Show call, and each line must set its input type and style
 * before BringInUI runs, because all of these share the same fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NPC_Dialog : MonoBehaviour
{
	/// <summary>
	/// Seconds that touch input stays locked after a dialog opens. ShowTutorial uses this value, or
	/// this value plus 0.7 for two PowerZone steps.
	/// </summary>
	private const float INPUT_FIRST_LOCK_TIME = 1.4f;
	/// <summary>
	/// Seconds of lock after each later tap. Update switches m_fInputLockTime to this value once
	/// the first, longer lock has run out.
	/// </summary>
	private const float INPUT_LOCK_TIME = 0.7f;

	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance woke last. The equip-tutorial hide
	/// callback clears its delegate through this reference.
	/// </summary>
	public static NPC_Dialog Instance;

	/// <summary>
	/// Decides whether a tap on the dialog advances it (OnYes) and whether the "press" hint blinks
	/// (UpdatePressTextAni).
	/// </summary>
	private DialogInputType m_eTutInputType;
	private Camera m_camUI;

	public Transform m_tmCenter;
	public Transform m_tmLeftBottom;
	public Transform m_tmRightBottom;
	public Transform m_tmLeft;
	public Transform m_tmRight;

	public UIPanel m_leftNpcPanel;
	public UIPanel m_rightNpcPanel;

	public UIPanel m_longDescPanel;
	public UIPanel m_shortDescPanel;
	public UIPanel m_infoPanel;
	public UIPanel m_descPanel;
	public UIPanel m_objPosPanel;
	public UIPanel m_npcPosPanel;
	public UIPanel m_skipPanel;
	public UIPanel m_skipSummaryPanel;
	public UIPanel m_leftNpcName;
	public UIPanel m_rightNpcName;

	public UIButton m_btnNextSummary;
	public UIButton m_btnPrevSummary;

	public SpriteRoot m_imgSkip;
	public SpriteRoot m_imgBlackScreen;
	public SpriteRoot m_imgBlueCircle;
	public SpriteRoot m_btnInputBlock;
	public SpriteRoot m_imgDescBG;
	public SpriteRoot m_imgNpcBG;
	public SpriteRoot[] m_arrDescLine;
	public SpriteRoot m_imgTopLineColor;
	public SpriteRoot m_imgTopLineWhite;
	public SpriteRoot m_imgTopLineBlue;
	public Transform m_tmNpcPos;
	public GameObject m_objWarningIcon;
	public Transform m_tmNpcFace1;
	public Transform m_tmNpcFace2;
	public Transform m_tmNpcFace3;
	public SpriteRoot[] m_arrNpcFace1;
	public SpriteRoot[] m_arrNpcFace2;
	public SpriteRoot[] m_arrNpcFace3;

	public SpriteText m_textLeftNpcName;
	public SpriteText m_textRightNpcName;

	public SpriteText m_textLongDesc;
	public SpriteText m_textShortDesc;
	public SpriteText m_textInfoDesc;

	public SpriteText m_textNpcNameLeft;
	public SpriteText m_textNpcNameRight;

	public SpriteText m_textTempText;
	private SpriteText m_textCurrDesc;

	public SpriteText m_textPress;

	/// <summary>
	/// Chooses how SetNextDesc builds the next tag and what NextState does once a sequence ends.
	/// </summary>
	private NPC_DIALOG_MODE m_eDialogMode;

	private string m_strCurrMapId;

	/// <summary>
	/// Base tag used in Custom mode. Line n resolves to "&lt;tag&gt;_0n", for example "Intro_02".
	/// </summary>
	private string m_strCustomTag;
	/// <summary>
	/// Counter for the current line, starting at 1. Tags print it with two digits ({0:00}), so 3
	/// becomes "03". Most builders post-increment it, and the Show methods and NextState reset it
	/// to 1.
	/// </summary>
	private int m_iDescNum;
	private bool m_bInit;
	/// <summary>
	/// Supplies the backdrop alpha, input type, panel type, alignment and NPC for every Custom-mode
	/// line.
	/// </summary>
	private NpcDialogUISytle m_customStyle;

	private float m_fElapsedTime;
	/// <summary>
	/// While true, Update counts m_fElapsedTime up to m_fInputLockTime, and OnYes, OnNextSummary
	/// and OnPrevSummary ignore input.
	/// </summary>
	private bool m_bInputBlock;
	private bool m_bAlphaUp;
	/// <summary>
	/// Set by the warning and information styles. SetInGameTutText consumes it once, copying the
	/// shown text into m_textTempText.
	/// </summary>
	private bool m_bCheckTempText;

	[HideInInspector]
	public TutorialObject m_TutorialObject;
	public bool m_bShowDialog;
	private GameObject m_objTutSummary;
	private Transform m_tmTutSummary;
	/// <summary>
	/// Panels to show for the current line. Each SetDialog* style method rebuilds it, BringInUI
	/// animates it in, and DismissUI animates it out and clears it.
	/// </summary>
	private List<UIPanel> m_listUIComponent;

	/// <summary>
	/// Starts at the long first-dialog lock. Update lowers it to INPUT_LOCK_TIME after the first
	/// unlock, and ShowTutorial raises it again.
	/// </summary>
	private float m_fInputLockTime = INPUT_FIRST_LOCK_TIME;

	//Black Screen Alpha value
	private float m_fBlackScreenAlpha = 0.01f;

	//Text Alpha
	private float m_fTextAlpha = 1.0f;

	/// <summary>
	/// Placeholder with an empty callback. Init replaces both animations with 0.2-second ones that
	/// drive the real sprites.
	/// </summary>
	private TimeAnimation m_aniBlack = new TimeAnimation( 1.0f ,
		delegate( float v , TimeAnimation.Ani ani ) {
	} );

	//파란테두리 원 효과 타임 애니메이션
	private TimeAnimation m_aniBlue = new TimeAnimation( 1.0f ,
		delegate( float v , TimeAnimation.Ani ani ) {
	} );

	/// <summary>
	/// Fades the full-screen dim sprite. It scales it to fill the screen when the fade-in begins
	/// and deactivates it once fully hidden.
	/// </summary>
	private void DelegateAniBlack( float v , TimeAnimation.Ani ani ) {
		// The final alpha is the animation value scaled by the per-line target. For example, v =
		// 0.5 with m_fBlackScreenAlpha = 0.75 gives 0.375.
		m_imgBlackScreen.Color = new Color( 1f , 1f , 1f , v * m_fBlackScreenAlpha );

		if( ani == TimeAnimation.Ani.BeginShow ) {

			// Resized here as well as in Init, so that the sprite is sized again each time the
			// fade-in begins.
			UnityUtil.SetFullSizeMore( m_imgBlackScreen , 1.1f );
			m_imgBlackScreen.gameObject.SetActive( true );

		} else if( ani == TimeAnimation.Ani.EndHide ) {
			m_imgBlackScreen.gameObject.SetActive( false );
		}
	}

	//파란테두리 원 효과 애니메이션
	private void DelegateAniBlue( float v , TimeAnimation.Ani ani ) {
		// Uses the same alpha multiplier as the dim sprite. ActiveBlackScreen only runs this
		// animation when that multiplier is exactly 1.
		m_imgBlueCircle.Color = new Color( 1f , 1f , 1f , v * m_fBlackScreenAlpha );

		if( ani == TimeAnimation.Ani.BeginShow ) {
			m_imgBlueCircle.gameObject.SetActive( true );

		} else if( ani == TimeAnimation.Ani.EndHide ) {
			m_imgBlueCircle.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Only records the instance and clears the init flag. Panel setup waits for Init, because it
	/// needs the UI camera.
	/// </summary>
	private void Awake() {
		m_bInit = false;
		Instance = this;
	}

	private void OnDestroy() {
	}

	/// <summary>
	/// Resets panel positions and button state before Init runs. Init repeats this, and the call is
	/// harmless when no camera is set yet.
	/// </summary>
	private void Start() {
		InitPanelUI();
	}

	/// <summary>
	/// Keeps exactly one summary instance. Any previous one is destroyed immediately before a fresh
	/// prefab copy is created, so summary paging starts from a clean object each time.
	/// </summary>
	private void LoadSummaryObject() {
		if( D.L ) {
			Debug.Log( "LoadSummaryObject" );
		}

		// DestroyImmediate removes the old instance within this call, so the old and new copies
		// never coexist for a frame.
		if( m_objTutSummary != null ) {
			DestroyImmediate( m_objTutSummary );
		}

		UnityEngine.Object obj = Resources.Load( "UI/NPC_DialogPanel/TutorialSummary" );
		if( obj == null && D.L ) {
			Debug.LogError( "TutorialSummary null!" );
		}

		// When the resource is missing, the error is logged in debug builds and the Instantiate
		// call still runs.
		m_objTutSummary = Instantiate( obj ) as GameObject;
		if( m_objTutSummary == null && D.L ) {
			Debug.LogError( "TutorialSummary gameobject null!" );
		}
	}

	/// <summary>
	/// Lets the caller supply the UI camera. The parameterless Init then skips its own camera
	/// lookup.
	/// </summary>
	public void Init( Camera camera ) {
		m_camUI = camera;
		Init();
	}

	/// <summary>
	/// Anchors each placement transform and the three side panels to a screen edge or the screen
	/// center of the UI camera. SetPressTextPos and SetDescPos later reparent onto these anchors.
	/// </summary>
	private void InitScreenPlacement() {
		UnityUtil.SetScreenPlacement( m_camUI , m_tmCenter , SCREEN_HORIZONTAL_ALIGN.CENTER , SCREEN_VERTICAL_ALIGN.CENTER );
		UnityUtil.SetScreenPlacement( m_camUI , m_tmLeft , SCREEN_HORIZONTAL_ALIGN.LEFT , SCREEN_VERTICAL_ALIGN.CENTER );
		UnityUtil.SetScreenPlacement( m_camUI , m_tmRight , SCREEN_HORIZONTAL_ALIGN.RIGHT , SCREEN_VERTICAL_ALIGN.CENTER );
		UnityUtil.SetScreenPlacement( m_camUI , m_tmLeftBottom , SCREEN_HORIZONTAL_ALIGN.LEFT , SCREEN_VERTICAL_ALIGN.BOTTOM );
		UnityUtil.SetScreenPlacement( m_camUI , m_tmRightBottom , SCREEN_HORIZONTAL_ALIGN.RIGHT , SCREEN_VERTICAL_ALIGN.BOTTOM );
		UnityUtil.SetScreenPlacement( m_camUI , m_objPosPanel.transform , SCREEN_HORIZONTAL_ALIGN.LEFT , SCREEN_VERTICAL_ALIGN.CENTER );
		UnityUtil.SetScreenPlacement( m_camUI , m_npcPosPanel.transform , SCREEN_HORIZONTAL_ALIGN.LEFT , SCREEN_VERTICAL_ALIGN.CENTER );
		UnityUtil.SetScreenPlacement( m_camUI , m_infoPanel.transform , SCREEN_HORIZONTAL_ALIGN.LEFT , SCREEN_VERTICAL_ALIGN.CENTER );
	}

	/// <summary>
	/// One-time setup, guarded by m_bInit. It resolves the camera, places and sizes the sprites,
	/// builds the fade animations, loads the tutorial summary when it is needed, and leaves the
	/// object inactive until a Show call.
	/// </summary>
	public void Init() {
		if( m_bInit ) {
			return;
		}
		m_bInit = true;

		// Options screens use the popup camera, and other scenes look up the object tagged
		// "UICamera".
		if( m_camUI == null ) {

			if( UnityScene.IsInOption ) {
				m_camUI = PopupOptionCamera.Instance.GetCamera();
			} else {
				m_camUI = GameObject.FindWithTag( "UICamera" ).GetComponent<Camera>();
			}
		}
		UnityUtil.SetRenderCamera( this );



		InitScreenPlacement();

		// The input blocker and the dim sprite are stretched slightly past full screen (factor
		// 1.1) so no edge shows.
		UnityUtil.SetFullSizeMore( m_btnInputBlock , 1.1f );
		UnityUtil.SetFullSizeMore( m_imgBlackScreen , 1.1f );
		UnityUtil.SetFullWidth( m_imgDescBG );

		for( int i = 0 ; i < m_arrDescLine.Length ; ++i ) {
			UnityUtil.SetFullWidth( m_arrDescLine[i] );
		}

		// The NPC background takes its width from the first face sprite and its height from the
		// description background.
		m_imgNpcBG.width = m_arrNpcFace1[0].width;
		m_imgNpcBG.height = m_imgDescBG.height;


		UnityUtil.SetResize3x3( this );
		UnityUtil.SetHalfImageToBar( m_imgSkip );

		// These replace the placeholder animations with real callbacks. HideJust then starts both
		// hidden, without a visible fade.
		m_aniBlack = new TimeAnimation( 0.2f , DelegateAniBlack );


		m_aniBlue = new TimeAnimation( 0.2f , DelegateAniBlue );


		m_aniBlack.HideJust();
		m_aniBlue.HideJust();


		// Line numbering is 1-based, so the first tag built is "_01".
		m_iDescNum = 1;
		m_listUIComponent = new List<UIPanel>();
		// The overlay stays inactive until one of the Show methods reactivates it.
		gameObject.SetActive( false );

		// The tutorial object is only fetched in game while the tutorial is unfinished.
		// UpdateTutorialUI and NextAfterInGameTutorial rely on it there.
		if( UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd && UnityScene.IsInGame ) {
			m_TutorialObject = InGameProc.Instance.m_TutorialObject;
		}

		// The summary object is needed for the options summary browser or an active tutorial. It
		// starts on layer 14, the same layer HideNpcFaces uses.
		if( UnityScene.IsInOption || UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd ) {
			LoadSummaryObject();
			UnityUtil.SetLayerRecursively( m_objTutSummary , 14 );
		}

		m_textPress.LocalizedText = "#PressScreen";

		InitPanelUI();
		m_eDialogMode = NPC_DIALOG_MODE.FirstReady;
	}
	/// <summary>
	/// Returns the panels to their resting state. HideAfter and AutoHideAfter call it after every
	/// hide, so it must not depend on the dialog mode.
	/// </summary>
	public void InitPanelUI() {
		HideNpcFaces( m_tmNpcFace1 );

		// Both panels are parked 300 units off to the side, which their bring-in transitions later
		// animate from.
		m_npcPosPanel.transform.localPosition = new Vector3( 300f , 0 , 0 );
		m_infoPanel.transform.localPosition = new Vector3( 300f , 0 , 0 );

		//카메라가 없을때 패널 위치 거리를 둬 딜레이 깜빡임 처리
		if( m_camUI == null ) {
			m_skipSummaryPanel.transform.localPosition = new Vector3( 300f , 0 , 0 );

		} else {
			// With a camera, the skip panel is placed at the bottom-right corner in world units.
			// For example, orthographic size 160 and aspect 1.5 give x = 240 and y = -160.
			Vector3 vPos = m_skipSummaryPanel.transform.localPosition;
			vPos.x = m_camUI.orthographicSize * m_camUI.aspect;
			vPos.y = -m_camUI.orthographicSize;
			m_skipSummaryPanel.transform.localPosition = vPos;
		}

		m_skipSummaryPanel.gameObject.SetActive( false );
		m_skipPanel.gameObject.SetActive( false );

		//GUI Button Setting by SummaryObject
		if( m_btnPrevSummary.gameObject.activeSelf ) {
			m_btnPrevSummary.gameObject.SetActive( false );
		}
		m_btnNextSummary.LocalizedText = "#NextSummary";
		m_btnPrevSummary.LocalizedText = "#PrevSummary";

		//최댓값으로 사용하고 꺼준다
		float fWidth = m_imgDescBG.width;
		// The long text is capped at 55% of the background width. For example, a width of 1000
		// gives 550.
		m_textLongDesc.maxWidth = fWidth * 0.55f;
	}

	/// <summary>
	/// Each frame either runs the input-lock timer or animates the hint, then advances both fade
	/// animations.
	/// </summary>
	private void Update() {
		if( m_bInputBlock ) {
			m_textPress.Color = new Color( 0 , 0 , 0 , 0 );
			m_fElapsedTime += Time.deltaTime;

			//현재 설정되어있는 대화창 입력 제한시간 이상이면 대화창 터치에 의한 다음 대화 요청 가능
			if( m_fInputLockTime < m_fElapsedTime ) {
				// The first unlock switches to the shorter lock, so later taps wait 0.7 s instead
				// of 1.4 s.
				m_fInputLockTime = INPUT_LOCK_TIME;
				m_bInputBlock = false;
				m_fElapsedTime = 0;
			}
		} else {
			UpdatePressTextAni();
		}

		m_aniBlack.Update();
		m_aniBlue.Update();
	}

	//대화창 터치하라는 Text 애니메이션 처리
	private void UpdatePressTextAni() {

		// The hint only pulses for input types that advance the dialog with a tap on the screen.
		// The listed types leave its color unchanged.
		switch( m_eTutInputType ) {
			case DialogInputType.None:
			case DialogInputType.Auto:
			case DialogInputType.OtherObject:
			case DialogInputType.ObjectAndSkipBtn:

				break;

			default:

				//Up, Down Text Alpha Setting
				if( false == m_bAlphaUp ) {
					// Alpha moves one unit per second between 0.3 and 1.0, so each half of the
					// pulse lasts about 0.7 s.
					m_fTextAlpha -= Time.deltaTime;

				} else {
					m_fTextAlpha += Time.deltaTime;
				}

				//Check 
				if( m_fTextAlpha <= 0.3f ) {
					// Clamping and flipping direction at the ends keeps the alpha inside [0.3,
					// 1.0] even after a long frame.
					m_fTextAlpha = 0.3f;
					m_bAlphaUp = true;

				} else if( m_fTextAlpha >= 1.0f ) {
					m_fTextAlpha = 1.0f;
					m_bAlphaUp = false;
				}

				m_textPress.Color = new Color( 0.45f , 0.835f , 1 , m_fTextAlpha );

				break;
		}
	}

	//Input Text Area Click
	public void OnYes() {
		// Taps are ignored on options screens and while the lock timer runs.
		if( UnityScene.IsInOption || m_bInputBlock ) {
			return;
		}

		//Touch Block
		switch( m_eTutInputType ) {
			// In these modes the dialog is advanced by other game code, not by a tap on the text
			// area.
			case DialogInputType.Auto:
			case DialogInputType.OtherObject:
			case DialogInputType.ObjectAndSkipBtn:
				if( D.L ) {
					Debug.Log( "Cancel! m_eTutInputType : " + m_eTutInputType );
				}
				return;
		}

		if( D.L ) {
			Debug.Log( "m_eTutInputType: " + m_eTutInputType );
		}

		//다음 대화 설정
		SetNextDesc();
		// The next line is prepared before listeners hear about the tap, so a listener sees the
		// updated m_iDescNum and mode.
		if( null != m_delCommand ) {
			m_delCommand( true );
		}
		// Starts a new lock window of m_fInputLockTime seconds, which Update clears.
		m_bInputBlock = true;
	}

	private void OnNo() {
		if( null != m_delCommand ) {
			m_delCommand( false );
		}
	}

	//터치 입력 처리
	private void SetDialogInputType( DialogInputType eType ) {

		//No Input with Only Desc
		if( UnityScene.IsInOption ) {
			// On options screens the dialog is display-only. Game input stays unlocked and the
			// hint stays hidden whatever type was requested.
			m_eTutInputType = DialogInputType.None;
			InGameData.bInputLock = false;
			m_textPress.Hide( true );
			return;
		}

		//Touch Block
		m_eTutInputType = eType;
		// Each case sets the global game input lock, the full-screen tap blocker and the hint
		// visibility together, so the three always change as a set.
		switch( m_eTutInputType ) {

			//Hide Text Press and Skip Button
			case DialogInputType.Auto:
				InGameData.bInputLock = true;
				m_btnInputBlock.gameObject.SetActive( true );
				m_textPress.Hide( true );
				break;

			case DialogInputType.BlackScreen:
			case DialogInputType.ScreenAndSkipBtn:
				// During the tutorial in game, sound effects are muted while a blocking line
				// shows. HideAfter turns them back on.
				if( UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd && UnityScene.IsInGame ) {
					InGameProc.Instance.m_SoundObject.SetSFXState( false );
				}
				InGameData.bInputLock = true;
				m_btnInputBlock.gameObject.SetActive( true );
				m_textPress.Hide( false );
				break;

			//Show Text Press and Skip Button
			case DialogInputType.OtherObject:
			case DialogInputType.ObjectAndSkipBtn:
				InGameData.bInputLock = false;
				m_btnInputBlock.gameObject.SetActive( false );
				m_textPress.Hide( true );
				break;

			//Default
			default:
				InGameData.bInputLock = false;
				m_btnInputBlock.gameObject.SetActive( false );
				m_textPress.Hide( true );
				break;
		}
	}

	/// <summary>
	/// Builds and shows the next line for the current mode. When a sequence runs out of localized
	/// tags it ends the dialog: by Hide, by HideAndNextState (which also advances game state), or
	/// by the tutorial reward path.
	/// </summary>
	private void SetNextDesc() {
		string strDesc = null;
		string strDescTag = null;

		switch( m_eDialogMode ) {
			case NPC_DIALOG_MODE.FirstReady:
				// The tag combines the map ID and the counter. For example, map "M" at step 3
				// gives "M_DESC_03" and leaves the counter at 4.
				strDescTag = string.Format( "{0}_DESC_{1:00}" , m_strCurrMapId , m_iDescNum++ );

				if( Localization.IsExists( strDescTag ) ) {
					strDesc = MapDesc( strDescTag );
					m_fBlackScreenAlpha = 0.75f;
					SetDialogInputType( DialogInputType.BlackScreen );
					SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Rachel_Large );

					// StartCoroutine runs the coroutine up to its first yield immediately, so the
					// text is assigned during this call.
					StartCoroutine( SetTextDescAfter( strDesc ) );

				} else {

					// A missing tag ends the map intro. NextState is not called here, so the
					// fishing state is not advanced by this path.
					Hide();
				}

				break;

			// The MainTitle and WorldMap sequences end through HideAndNextState, which hides the
			// dialog and then runs NextState for the scene.
			case NPC_DIALOG_MODE.MainTitleTutorial:
				strDescTag = string.Format( "MainTitle_Tut_{0:00}" , m_iDescNum++ );

				if( Localization.IsExists( strDescTag ) ) {
					strDesc = GetString( strDescTag );
					m_fBlackScreenAlpha = 1f;
					SetDialogInputType( DialogInputType.BlackScreen );
					SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Rachel_Large );

					StartCoroutine( SetTextDescAfter( strDesc ) );

				} else {

					HideAndNextState();
				}
				break;

			case NPC_DIALOG_MODE.InGameTutorial:
				// In-game tutorial lines come from the step enums in UserInfo, not from m_iDescNum
				// alone. When no tag exists, the dialog hides, possibly after a reward request.
				if( !SetInGameTutText() ) {
					RequestRewardAndHide();
				}

				break;

			case NPC_DIALOG_MODE.WorldMapGuide:
				strDescTag = string.Format( "WorldMap_Guide_{0:00}" , m_iDescNum++ );

				if( Localization.IsExists( strDescTag ) ) {
					strDesc = GetString( strDescTag );
					m_fBlackScreenAlpha = 1f;
					SetDialogInputType( DialogInputType.BlackScreen );
					SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Rachel_Large );

					StartCoroutine( SetTextDescAfter( strDesc ) );

				} else {
					HideAndNextState();
				}
				break;

			case NPC_DIALOG_MODE.PreQuest:
				// Quest dialogs pass the counter and post-increment it here, so SetLinkDialog
				// receives 1, 2, 3 and so on.
				SetLinkDialog( m_iDescNum++ , true );
				break;

			case NPC_DIALOG_MODE.PostQuest:
				SetLinkDialog( m_iDescNum++ , false );
				break;

			case NPC_DIALOG_MODE.Custom:
				// For example, base "Intro" with counter 2 looks up "Intro_02".
				strDescTag = string.Format( "{0}_{1:00}" , m_strCustomTag , m_iDescNum++ );

				if( Localization.IsExists( strDescTag ) ) {
					strDesc = GetString( strDescTag );
					// Every Custom line uses the same style object given to ShowCustomDialog.
					m_fBlackScreenAlpha = m_customStyle.m_fBgAlpha;
					SetDialogInputType( m_customStyle.eInputType );
					SetDialogStyle( m_customStyle.eType , m_customStyle.eDescAlign , m_customStyle.eNpcType );

					StartCoroutine( SetTextDescAfter( strDesc ) );

				} else {

					Hide();
				}
				break;
		}
	}

	//Desc Text Setting Coroutine(Need Wait 1Frame)
	private IEnumerator SetTextDescAfter( string strDesc ) {
		// The text is set before the yield, so it is applied immediately. The yield only ends the
		// coroutine one frame later.
		m_textCurrDesc.LocalizedText = strDesc;
		yield return null;
	}

	private string m_strQuestId;

	/// <summary>
	/// Speaker suffixes tried in this order when resolving a quest line. The first one with a
	/// localized entry wins.
	/// </summary>
	private string[] m_arrNpcInitial = new string[] { "R" , "C" , "V" , "S" , "A" , "D" };
	private string m_strPrevNpc = string.Empty;
	private string m_strCurrNpc = string.Empty;
	/// <summary>
	/// Maps the current speaker suffix to a portrait and text alignment. "R" puts the text on the
	/// right, other known letters put it on the left, and an unknown letter gives no NPC with
	/// centered text.
	/// </summary>
	private void SetQuestNPC( out NpcType eNpcType , out DescAlignment eAlignment ) {
		switch( m_strCurrNpc ) {
			case "R":
				eNpcType = NpcType.Rachel_Large;
				eAlignment = DescAlignment.Right;
				break;
			case "S":
				eNpcType = NpcType.Steve;
				eAlignment = DescAlignment.Left;
				break;
			case "C":
				eNpcType = NpcType.Camilla;
				eAlignment = DescAlignment.Left;
				break;
			case "V":
				eNpcType = NpcType.Victor;
				eAlignment = DescAlignment.Left;
				break;
			case "A":
				eNpcType = NpcType.Alexa;
				eAlignment = DescAlignment.Left;
				break;
			case "D":
				eNpcType = NpcType.Dominique;
				eAlignment = DescAlignment.Left;
				break;

			default:
				eNpcType = NpcType.None;
				eAlignment = DescAlignment.Center;
				break;
		}
	}

	/// <summary>
	/// Resolves one quest line. It first looks for a speaker-specific tag, then for a tag without a
	/// speaker, and hides the dialog when neither exists.
	/// </summary>
	private void SetLinkDialog( int descNum , bool bPre ) {
		string strQuestNum = m_strQuestId;
		string strDesc = null;

		string strDescTag = null;

		string currDesc = null;

		NpcType consolNpc = NpcType.None;
		DescAlignment descAlign = DescAlignment.Left;

		bool bShow = false;
		if( bPre ) {
			strDescTag = string.Format( "#{0}_PRE_{1:00}" , strQuestNum , descNum );
		} else {
			strDescTag = string.Format( "#{0}_POST_{1:00}" , strQuestNum , descNum );
		}

		// The speakers are probed in array order. For example, "#Q7_PRE_02_R" is checked before
		// "#Q7_PRE_02_C".
		for( int i = 0 ; i < m_arrNpcInitial.Length ; i++ ) {
			m_strCurrNpc = m_arrNpcInitial[i];
			strDesc = string.Format( "{0}_{1}" , strDescTag , m_strCurrNpc );
			if( D.L ) {
				Debug.Log( "Tag : " + strDesc );
			}

			if( Localization.IsExists( strDesc ) ) {

				SetQuestNPC( out consolNpc , out descAlign );

				currDesc = Localization.Get( strDesc );
				if( D.L ) {
					Debug.LogWarning( "strDesc - " + i + ", " + currDesc );
				}

				if( currDesc != null ) {
					m_fBlackScreenAlpha = 0.75f;
					SetDialogInputType( DialogInputType.BlackScreen );
					SetDialogStyle( DialogType.Long , descAlign , consolNpc );

					StartCoroutine( SetTextDescAfter( currDesc ) );

					bShow = true;
				}

				// Remembering the speaker lets SetDialogLong skip the panel re-entry animation
				// when the same NPC keeps talking.
				m_strPrevNpc = m_strCurrNpc;
				break;
			}
		}

		//npc가 없을 때
		if( !bShow ) {
			// A line without a speaker clears the previous speaker, so the next NPC line always
			// replays the panel entry.
			m_strPrevNpc = string.Empty;

			// The tag without a speaker is shown centered with no portrait. When this tag is also
			// missing, the dialog hides.
			if( Localization.IsExists( strDescTag ) ) {
				currDesc = Localization.Get( strDescTag );

				if( currDesc != null ) {
					m_fBlackScreenAlpha = 0.75f;
					SetDialogInputType( DialogInputType.BlackScreen );
					SetDialogStyle( DialogType.Long , DescAlignment.Center , NpcType.None );

					StartCoroutine( SetTextDescAfter( currDesc ) );
				}

			} else {
				Hide();
			}
		}
	}

	/// <summary>
	/// Shows one of the contest cheer lines as a short, non-blocking bubble with no dimming. Only
	/// Contest mode proceeds.
	/// </summary>
	private void SetContestCheerMsg() {
		if( m_eDialogMode != NPC_DIALOG_MODE.Contest ) {
			return;
		}

		string str = null;
		string strMsg = null;

		// The counter was set randomly by ShowContestCheer and is not advanced here. For example,
		// 3 gives "#ContestCheerMsg03".
		strMsg = string.Format( "#ContestCheerMsg{0:00}" , m_iDescNum );
		str = GetString( strMsg );
		m_fBlackScreenAlpha = 0f;

		SetDialogInputType( DialogInputType.None );
		SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );

		// When the lookup returns the tag text itself (compared ignoring case), the message counts
		// as missing and the dialog hides.
		if( 0 != string.Compare( str , strMsg , true ) ) {
			Localization.SetSpriteText( m_textCurrDesc , str );
		}
		else {
			Hide();
		}

	}

	/// <summary>
	/// Shows an information-style line for InGameInfo mode. It reads the MainTitle tutorial tags
	/// and hides when the tag comes back unchanged.
	/// </summary>
	private void SetInGameInfoDesc() {
		if( m_eDialogMode != NPC_DIALOG_MODE.InGameInfo ) {
			return;
		}

		string str = null;
		string strMsg = null;

		// This reuses the main-title tutorial tags. Each call advances the counter, so later calls
		// read the next tag.
		strMsg = string.Format( "MainTitle_Tut_{0:00}" , m_iDescNum++ );
		str = GetString( strMsg );
		m_fBlackScreenAlpha = 0;

		SetDialogInputType( DialogInputType.None );
		SetDialogStyle( DialogType.Infomation , NpcType.Rachel_Small );

		if( 0 != string.Compare( str , strMsg , true ) ) {
			Localization.SetSpriteText( m_textCurrDesc , str );
		} else {
			Hide();
		}
	}

	/// <summary>
	/// Returns the given string with "_Title" appended.
	/// </summary>
	private string GetTitleTag( string str ) {
		return string.Format( "{0}_Title" , str );
	}

	private string GetDescTag( string str ) {
		return string.Format( "{0}_Msg" , str );
	}

	/// <summary>
	/// Chooses the casting-tutorial step's tag and also applies its input type, backdrop alpha and
	/// panel style. The returned tag is later looked up by SetInGameTutText.
	/// </summary>
	private string GetInGameCastingTutDesc() {
		string desc = string.Empty;

		switch( UserInfo.eCurrInGameCastingTut ) {
			case UserInfo.InGameCastingTutorial.Summary:
				SetDialogInputType( DialogInputType.BlackScreen );
				// For example, counter 1 gives "Tut_Casting_01_Summary". Summary steps use the
				// full backdrop (alpha 1), which also triggers the blue circle.
				desc = string.Format( "Tut_Casting_{0:00}_Summary" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.None , true );
				break;
			case UserInfo.InGameCastingTutorial.HitGage:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_HitGage_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameCastingTutorial.Casting:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Casting_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameCastingTutorial.Complete:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Casting_{0:00}_Complete" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );

				// The Complete step reports the chapter to the server as soon as its line is
				// prepared, before the player taps through it.
				SaveCurrentInGameTutorial();

				break;
		}
		return desc;
	}

	/// <summary>
	/// Same pattern for the reeling steps. The Fighting step only changes the input type, so it
	/// returns an empty tag.
	/// </summary>
	private string GetInGameReelingTutDesc() {
		string desc = string.Empty;

		switch( UserInfo.eCurrInGameReelingTut ) {
			// No text or style is applied for this step, so the panels from the previous line stay
			// configured.
			case UserInfo.InGameReelingTutorial.Fighting:
				SetDialogInputType( DialogInputType.OtherObject );
				break;
			case UserInfo.InGameReelingTutorial.Summary:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Reeling_{0:00}_Summary" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.None , true );
				break;
			case UserInfo.InGameReelingTutorial.ReelPress:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Reeling_{0:00}_Press" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameReelingTutorial.ReelRelease:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Reeling_{0:00}_Release" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameReelingTutorial.HighTension:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_HighTension_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Warning , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameReelingTutorial.LowTension:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_LowTension_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Warning , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameReelingTutorial.Start:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Reeling_{0:00}_Start" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Center , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameReelingTutorial.Complete:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Reeling_{0:00}_Complete" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0.85f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.Rachel_Large );

				// Like casting, completing reeling is saved when its last line is prepared.
				// RequestRewardAndHide then sends the separate reward request for this step.
				SaveCurrentInGameTutorial();

				break;
		}
		return desc;
	}


	/// <summary>
	/// Equip-tutorial steps. This chapter has no event ID in SaveCurrentInGameTutorial, so its
	/// completion is reported through SaveInGameEquipTutorialComplete.
	/// </summary>
	private string GetInGameEquipTutDesc() {
		string desc = string.Empty;

		switch( UserInfo.eCurrInGameEquipTut ) {
			case UserInfo.InGameEquipTutorial.EnterShop:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Equip_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Right , NpcType.Rachel_Small , true );
				break;
			case UserInfo.InGameEquipTutorial.Introduce:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Shop_{0:00}_Introduce" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0.85f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Rachel_Large , true );
				break;
			case UserInfo.InGameEquipTutorial.Select:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Shop_{0:00}_Help" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Right , NpcType.Rachel_Small , true );

				//인게임 상점에 과녁 가림처리 
				Vector3 vPos = UIManager.instance.uiCameras[0].camera.transform.localPosition;
				// The short panel is placed 14 units above the first UI camera, at z = -980, so it
				// slides in at that spot during the shop step.
				vPos.y += 14f;
				vPos.z = -980;
				SetShortPanelPos( vPos );
				break;
			case UserInfo.InGameEquipTutorial.Desc:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Shop_{0:00}_Desc" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0.85f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Rachel_Large , true );
				break;
			case UserInfo.InGameEquipTutorial.Complete:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Equip_{0:00}_Complete" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0.85f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.Rachel_Large );
				break;
		}
		return desc;
	}

	/// <summary>
	/// Jerking steps. The short panel is reset to its default entry position first, and one step
	/// below moves it.
	/// </summary>
	private string GetInGameJerkingTutDesc() {
		string desc = string.Empty;

		//기본 간단 대화 위치
		SetShortPanelPos( new Vector3( 0 , 10 , 5 ) );

		switch( UserInfo.eCurrInGameJerkingTut ) {
			case UserInfo.InGameJerkingTutorial.Fighting:
				SetDialogInputType( DialogInputType.OtherObject );
				break;

			case UserInfo.InGameJerkingTutorial.Start:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Jerking_{0:00}_Start" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Center , NpcType.Rachel_Small , true );

				// Starting the jerking chapter also advances the scene's day-night cycle, once per
				// time this line is prepared.
				InGameProc.Instance.NextDayNightCycle();
				break;

			case UserInfo.InGameJerkingTutorial.PreSummary:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Jerking_{0:00}_Introduce" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0.85f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.Rachel_Large );
				break;

			case UserInfo.InGameJerkingTutorial.Summary:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Jerking_{0:00}_Summary" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.None , true );
				break;

			case UserInfo.InGameJerkingTutorial.HighTension:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_HighTension_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Warning , NpcType.Rachel_Small );
				break;
			case UserInfo.InGameJerkingTutorial.LowTension:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_LowTension_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Warning , NpcType.Rachel_Small );
				break;

			case UserInfo.InGameJerkingTutorial.Jerking:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Jerking_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				//옵션 가림 조절
				SetShortPanelPos( new Vector3( 0 , -24 , 5 ) );

				SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );
				break;

			case UserInfo.InGameJerkingTutorial.Reeling:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Jerking_Reeling_{0:00}" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Rachel_Small );
				break;

			case UserInfo.InGameJerkingTutorial.Complete:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Jerking_{0:00}_Complete" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.Rachel_Large );

				SaveCurrentInGameTutorial();
				break;
		}

		return desc;
	}

	/// <summary>
	/// PowerZone steps. Most of its lines use the NpcType.Steve portrait, and the chapter has no
	/// server event ID.
	/// </summary>
	private string GetInGamePowerZoneTutDesc() {
		string desc = string.Empty;

		//기본 간단 대화 위치
		SetShortPanelPos( new Vector3( 0 , 10 , 5 ) );

		switch( UserInfo.eCurrInGamePowerZoneTut ) {
			case UserInfo.InGamePowerZoneTutorial.Start:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Dragging_{0:00}_Start" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Left , NpcType.Rachel_Small , true );
				break;

			case UserInfo.InGamePowerZoneTutorial.Appear:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Dragging_{0:00}_Appear" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Steve , true );
				break;

			case UserInfo.InGamePowerZoneTutorial.Introduce:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Dragging_{0:00}_Introduce" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Steve , true );
				break;

			case UserInfo.InGamePowerZoneTutorial.Summary:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Dragging_{0:00}_Summary" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.None , true );
				break;

			case UserInfo.InGamePowerZoneTutorial.Fail:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Dragging_{0:00}_Fail" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Warning , DescAlignment.Left , NpcType.Steve , true );
				break;

			// Both pre-steps share the same tag pattern. The counter is what makes their tags
			// differ.
			case UserInfo.InGamePowerZoneTutorial.PreExPowerZone1:
			case UserInfo.InGamePowerZoneTutorial.PreExPowerZone2:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Dragging_{0:00}_Desc" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Left , NpcType.Steve , true );
				break;

			case UserInfo.InGamePowerZoneTutorial.ExPowerZone:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Dragging_{0:00}_Release" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Left , NpcType.Steve , true );
				break;

			case UserInfo.InGamePowerZoneTutorial.FirstSuccess:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Dragging_{0:00}_FirstSuccess" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Steve , true );
				break;

			case UserInfo.InGamePowerZoneTutorial.Success:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Dragging_{0:00}_Success" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Steve , true );
				break;
		}

		return desc;
	}

	/// <summary>
	/// Stun-chapter steps. Some of them also change the scene's weather and lighting while
	/// preparing their text.
	/// </summary>
	private string GetInGameStunTutDesc() {
		string desc = string.Empty;

		//기본 간단 대화 위치
		SetShortPanelPos( new Vector3( 0 , 10 , 5 ) );

		switch( UserInfo.eCurrInGameStunTut ) {

			case UserInfo.InGameStunTutorial.Introduce:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Stun_{0:00}_ComboIntroduce" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Steve );
				break;

			case UserInfo.InGameStunTutorial.ComboSummary:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Stun_{0:00}_ComboSummary" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.None , true );
				break;

			case UserInfo.InGameStunTutorial.PreSummary:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Stun_{0:00}_Introduce" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.Steve , true );
				break;

			case UserInfo.InGameStunTutorial.Summary:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Stun_{0:00}_Summary" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.None , true );
				break;



			// Auto input blocks game input and hides the hint, and OnYes also ignores taps, so
			// this line must be advanced by other code.
			case UserInfo.InGameStunTutorial.Relax:
				SetDialogInputType( DialogInputType.Auto );
				desc = string.Format( "Tut_Stun_{0:00}_Relax" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Right , NpcType.Steve , true );
				break;

			case UserInfo.InGameStunTutorial.InduceConsecutiveSpins:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Stun_{0:00}_InduceCombo" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Right , NpcType.Steve , true );
				break;

			case UserInfo.InGameStunTutorial.FirstExConsecutiveSpins:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Stun_{0:00}_UseCombo" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Left , NpcType.Steve , true );

				// The first combo attempt advances the day-night cycle and starts rain in the
				// scene.
				InGameProc.Instance.NextDayNightCycle();
				InGameProc.Instance.ActiveRain( true );
				break;

			case UserInfo.InGameStunTutorial.ExConsecutiveSpins:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Stun_{0:00}_UseCombo" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , DescAlignment.Left , NpcType.Steve , true );
				break;

			case UserInfo.InGameStunTutorial.PostExConsecutiveSpins:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Stun_{0:00}_ComboSuccess" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Left , NpcType.Steve , true );
				break;

			case UserInfo.InGameStunTutorial.Use:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Stun_{0:00}_Use" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Steve );
				break;

			case UserInfo.InGameStunTutorial.Reeling:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Stun_{0:00}_Reeling" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Steve );

				// The reeling step also switches on the lightning object in the scene.
				InGameProc.Instance.m_objLightning.SetActive( true );
				break;

			case UserInfo.InGameStunTutorial.PreRealFighting:
				SetDialogInputType( DialogInputType.OtherObject );
				desc = string.Format( "Tut_Stun_{0:00}_RealFighting" , m_iDescNum++ );
				m_fBlackScreenAlpha = 0f;
				SetDialogStyle( DialogType.Short , NpcType.Steve );
				break;

			case UserInfo.InGameStunTutorial.Complete:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Stun_{0:00}_Complete" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , NpcType.Steve );

				SaveCurrentInGameTutorial();
				break;

			case UserInfo.InGameStunTutorial.Reward:
				SetDialogInputType( DialogInputType.BlackScreen );
				desc = string.Format( "Tut_Stun_{0:00}_Reward" , m_iDescNum++ );
				m_fBlackScreenAlpha = 1.0f;
				SetDialogStyle( DialogType.Long , DescAlignment.Right , NpcType.Rachel_Large );
				break;
		}

		return desc;
	}

	/// <summary>
	/// Gives the closing line only once the chapter enum has reached InGameTutorialEnd, and an
	/// empty tag otherwise.
	/// </summary>
	private string GetInGameTutEndDesc() {
		string desc = string.Empty;
		if( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd ) {

			SetDialogInputType( DialogInputType.BlackScreen );
			desc = string.Format( "Tut_{0:00}_End" , m_iDescNum++ );
			m_fBlackScreenAlpha = 1.0f;
			SetDialogStyle( DialogType.Long , DescAlignment.Center , NpcType.None , true );
		}
		return desc;
	}


	//여기서부터 튜토리얼 설정
	private bool SetInGameTutText() {
		// The Get*TutDesc helpers style the panels as a side effect, so by this point
		// m_textCurrDesc already points at the right text sprite.
		string strTag = GetInGameTutorialTag();
		string strTitle = string.Empty;

		strTitle = strTag;

		if( Localization.IsExists( strTitle ) ) {
			Localization.SetSpriteText( m_textCurrDesc , strTitle );

			// The warning and information styles set the flag, so their text is mirrored into
			// m_textTempText only once per style change.
			if( m_bCheckTempText ) {
				SetTempText( m_textCurrDesc );
				m_bCheckTempText = false;
			}
			return true;

		} else {
			if( D.L ) {
				Debug.LogWarning( "IsExists false : " + strTitle );
			}
			return false;
		}
	}

	/// <summary>
	/// Dispatches on the current chapter. A chapter without a case, such as one that is still
	/// unset, returns an empty tag.
	/// </summary>
	private string GetInGameTutorialTag() {
		string strTag = string.Empty;

		//현재 진행하고 있는 튜토리얼에 따라 Tag 반환
		switch( UserInfo.eCurrInGameTutorial ) {

			//캐스팅 튜토
			case UserInfo.InGameTutorialV2.InGameCasting:
				strTag = GetInGameCastingTutDesc();
				break;

			//릴링 튜토
			case UserInfo.InGameTutorialV2.InGameReeling:
				strTag = GetInGameReelingTutDesc();
				break;

			//장비 튜토
			case UserInfo.InGameTutorialV2.InGameEquip:
				strTag = GetInGameEquipTutDesc();
				break;

			//제킹 튜토
			case UserInfo.InGameTutorialV2.InGameJerking:
				strTag = GetInGameJerkingTutDesc();
				break;


			// 강제줌 튜토
			case UserInfo.InGameTutorialV2.InGamePowerZone:
				strTag = GetInGamePowerZoneTutDesc();
				break;

			// 기절 튜토
			case UserInfo.InGameTutorialV2.InGameStun:
				strTag = GetInGameStunTutDesc();
				break;


			//모든 튜토 종료
			case UserInfo.InGameTutorialV2.InGameTutorialEnd:
				strTag = GetInGameTutEndDesc();
				break;
		}

		return strTag;
	}

	private string GetString( string strDescTag ) {
		return Localization.Get( strDescTag );
	}


	private string MapDesc( string strDescTag ) {
		return Localization.Get( strDescTag );
	}

	public void ActiveNPC_Dialog( bool bActive ) {
		gameObject.SetActive( bActive );
	}



	/// <summary>
	/// Ends the tutorial dialog. Only the Complete step of the reeling chapter first requests the
	/// "EV_TUT_1" reward, and every other state hides straight away.
	/// </summary>
	public void RequestRewardAndHide() {
		if( UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameReeling ) {

			Hide();

		} else if( UserInfo.eCurrInGameReelingTut != UserInfo.InGameReelingTutorial.Complete  ) {

			Hide();

		} else {
			// The session is kept across this request (m_bDoNotSessionClear). The dialog stays
			// open until the response arrives.
			FishingReqEventReward req = new FishingReqEventReward();
			req.m_strEventID = "EV_TUT_1";
			req.m_bDoNotSessionClear = true;
			PhpManager.Instance.SendRequest( req , delegate( FishingResEventReward res ) {

				// The reply code decides the outcome. -3 only logs and leaves the dialog open. -4
				// shows a popup and hides. Any other failure shows a popup without hiding. Success
				// hides.
				if( res.IsReturnFail ) {
					if( res.IsReturn( -3 ) ) {
						if( D.L ) {
							Debug.Log( "Request fail!" );
						}
					} else if( res.IsReturn( -4 ) ) {
						ShowPopup( "Aready complete" );
						Hide();
					} else {
						ShowPopup( "Request fail" );
					}
				} else {
					if( D.L ) {
						Debug.Log( "Success reward" );
					}
					Hide();
				}
			} );
		}

	}

	/// <summary>
	/// Opens a one-button popup with the given message. Its command closes only this popup and
	/// leaves the dialog state unchanged.
	/// </summary>
	private void ShowPopup( string msg ) {
		var p = PopupCamera.Instantiate();
		p.m_textContents.LocalizedText = msg;
		p.m_delegateHide = delegate( PopupCamera a ) {
		};
		p.m_delegateCommand = delegate( PopupCamera popup , bool yes ) {
			p.Hide();
		};
		p.Show();
	}

	/// <summary>
	/// Raised by OnYes with true on every accepted tap. OnNo raises it with false.
	/// </summary>
	public delegate void DelegateCommand( bool yes );
	public DelegateCommand m_delCommand;
	public delegate void DelegateHide();
	public DelegateHide m_delHide;

	//다음 상태로 넘어가는 졍리 처리 
	public void HideAndNextState() {
		if( D.L ) {
			Debug.LogWarning( "HideAndNextState" );
		}
		// activeInHierarchy is required because StartCoroutine fails on an inactive object. When
		// the dialog is already hidden, NextState is not run.
		if( gameObject.activeInHierarchy ) {
			StartCoroutine( HideAndNextAfter() );
		} else if( D.L ) {
			Debug.LogWarning( "Already hide" );
		}
	}

	//대화 창을 닫고 다음 다음으로 넘어가는 작업 처리 
	private IEnumerator HideAndNextAfter() {
		// Waiting one frame lets the current tap or text update finish before the hide begins.
		// NextState then runs immediately, without waiting for the hide to complete.
		yield return null;
		Hide();

		//다음 상태로 교체 요청 
		NextState();
		yield return new WaitForSeconds( 0.5f );

	}

	//NPC 다이얼로그가 등장하는 타이밍이 다 끝나고 다음 처리 부분
	public void NextState() {
		m_iDescNum = 1;

		switch( m_eDialogMode ) {

			case NPC_DIALOG_MODE.FirstReady:
				InGameProc.Instance.ChangeFishingState( FISHING_STATE.Ready );
				break;

			case NPC_DIALOG_MODE.MainTitleTutorial:
			case NPC_DIALOG_MODE.WorldMapGuide:
				MainTitleScene scene = GameObject.Find( "MainTitleScene" ).GetComponent<MainTitleScene>();
				scene.ActiveBoat();
				break;

			case NPC_DIALOG_MODE.InGameTutorial:
				NextAfterInGameTutorial();
				break;
		}
	}

	//인게임 튜토리얼이 끝나고 다음으로 넘어가는 처리 
	private void NextAfterInGameTutorial() {

		//튜토가 끝나고 다음 튜토리얼 진행을 할지에 대한 체크합니다
		//ex, 캐스팅 튜토 Summary를 완료했을때 다음 것을 요청하고 다음으로 넘어가는 작업 수행을 합니다
		switch( UserInfo.eCurrInGameTutorial ) {

			//캐스팅 튜토 
			case UserInfo.InGameTutorialV2.InGameCasting:
				if( D.L ) {
					Debug.Log( "Prev CastingTut : " + UserInfo.eCurrInGameCastingTut );
				}
				// The step enum is advanced by ++, so its declared order defines the tutorial
				// order. Reaching Max closes the chapter.
				UserInfo.eCurrInGameCastingTut++;
				if( D.L ) {
					Debug.Log( "Curr CastingTut : " + UserInfo.eCurrInGameCastingTut );
				}

				// At Max, the tutorial UI is refreshed and the chapter enum moves on by one
				// through SetTutNextChapter.
				if( UserInfo.eCurrInGameCastingTut == UserInfo.InGameCastingTutorial.Max ) {
					m_TutorialObject.UpdateTutorialUIState();
					SetTutNextChapter();
				}
				break;


			//릴링 튜토 
			case UserInfo.InGameTutorialV2.InGameReeling:
				if( D.L ) {
					Debug.Log( "Prev Reeling Tut : " + UserInfo.eCurrInGameReelingTut );
				}
				UserInfo.eCurrInGameReelingTut++;

				if( D.L ) {
					Debug.Log( "--> Curr Reeling Tut : " + UserInfo.eCurrInGameReelingTut );
				}

				if( UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.Max ) {
					//현재 튜토리얼 UI 없애고 다음 페이즈로 넘어감
					m_TutorialObject.UpdateTutorialUIState();
					SetTutNextChapter();
				}
				break;


			//장비 튜토
			case UserInfo.InGameTutorialV2.InGameEquip:
				if( D.L ) {
					Debug.Log( "Prev Equip Tut : " + UserInfo.eCurrInGameEquipTut );
				}
				UserInfo.eCurrInGameEquipTut++;
				if( D.L ) {
					Debug.Log( "--> Curr Equip Tut : " + UserInfo.eCurrInGameEquipTut );
				}

				if( UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Max ) {
					m_TutorialObject.UpdateTutorialUIState();
					SetTutNextChapter();
				}
				break;

			//제킹 튜토
			case UserInfo.InGameTutorialV2.InGameJerking:
				if( D.L ) {
					Debug.Log( "Prev Jerking Tut : " + UserInfo.eCurrInGameJerkingTut );
				}
				UserInfo.eCurrInGameJerkingTut++;
				if( D.L ) {
					Debug.Log( "--> Curr Jerking Tut : " + UserInfo.eCurrInGameJerkingTut );
				}

				if( UserInfo.eCurrInGameJerkingTut == UserInfo.InGameJerkingTutorial.Max ) {
					m_TutorialObject.UpdateTutorialUIState();
					SetTutNextChapter();
				}
				break;

			//강제줌
			case UserInfo.InGameTutorialV2.InGamePowerZone:
				if( D.L ) {
					Debug.Log( "Prev PowerZone Tut : " + UserInfo.eCurrInGamePowerZoneTut );
				}
				UserInfo.eCurrInGamePowerZoneTut++;
				if( D.L ) {
					Debug.Log( "--> Curr PowerZone Tut : " + UserInfo.eCurrInGamePowerZoneTut );
				}

				if( UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.Max ) {
					m_TutorialObject.UpdateTutorialUIState();
					SetTutNextChapter();
				}
				break;

			//기절 튜토
			case UserInfo.InGameTutorialV2.InGameStun:
				if( D.L ) {
					Debug.Log( "Prev Stun Tut : " + UserInfo.eCurrInGameStunTut );
				}
				UserInfo.eCurrInGameStunTut++;
				if( D.L ) {
					Debug.Log( "--> Curr Stun Tut : " + UserInfo.eCurrInGameStunTut );
				}

				if( UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Max ) {
					m_TutorialObject.UpdateTutorialUIState();
					SetTutNextChapter();
				}
				break;

			default:
				if( D.L ) {
					Debug.Log( "Not found state. " + UserInfo.eCurrInGameTutorial );
				}
				break;
		}
	}

	/// <summary>
	/// Moves to the next chapter by incrementing its enum, so the chapters run in their declared
	/// order, and keeps the old chapter in ePrevInGameTutorial.
	/// </summary>
	public void SetTutNextChapter() {
		UserInfo.ePrevInGameTutorial = UserInfo.eCurrInGameTutorial;
		UserInfo.eCurrInGameTutorial++;
	}

	/// <summary>
	/// Reports the equip chapter under its own event ID, because SaveCurrentInGameTutorial sends
	/// nothing for that chapter.
	/// </summary>
	public void SaveInGameEquipTutorialComplete() {
		if( D.L ) {
			Debug.Log( "SaveInGameEquipTutorialComplete = " + UserInfo.eCurrInGameTutorial + 1 );
		}
		SendTutCompletePacket( "EV_TUT_C_3" );
	}

	//현재 진행되어있는 상태를 서버에 저장합니다
	public void SaveCurrentInGameTutorial() {
		if( D.L ) {
			Debug.LogWarning( "SaveCurrentInGameTutorial req : " + UserInfo.eCurrInGameTutorial );
		}

		// IsInGameTutorialFirst decides whether this chapter still needs saving. When it returns
		// false, no request is sent.
		if( false == UserInfo.Instance.IsInGameTutorialFirst( UserInfo.eCurrInGameTutorial ) ) {
			if( D.L ) {
				Debug.LogError( "Already save : " + UserInfo.eCurrInGameTutorial );
			}
			return;
		}

		if( D.L ) {
			Debug.LogWarning( "SaveCurrentInGameTutorial req ok" );
		}

		string eventId = null;
		// Only casting, reeling, jerking and stun have event IDs here. Equip and PowerZone leave
		// eventId null, so nothing is sent for them.
		switch( UserInfo.eCurrInGameTutorial ) {
			case UserInfo.InGameTutorialV2.InGameCasting:
				eventId = "EV_TUT_C_1";
				break;
			case UserInfo.InGameTutorialV2.InGameReeling:
				eventId = "EV_TUT_C_2";
				break;
			case UserInfo.InGameTutorialV2.InGameEquip:
				break;
			case UserInfo.InGameTutorialV2.InGameJerking:
				eventId = "EV_TUT_C_4";
				break;
			case UserInfo.InGameTutorialV2.InGamePowerZone:
				break;
			case UserInfo.InGameTutorialV2.InGameStun:
				eventId = "EV_TUT_C_5";
				break;
		}

		// eventId stays null for chapters without an ID, so no packet goes out for them.
		if( eventId != null ) {
			SendTutCompletePacket( eventId );
		}
	}

	/// <summary>
	/// Sends a tutorial completion event. Failures only log, and a success stores the chapter
	/// locally.
	/// </summary>
	private void SendTutCompletePacket( string strEventID ) {
		FishingReqEventReward req = new FishingReqEventReward();
		req.m_strEventID = strEventID;
		req.m_bDoNotSessionClear = true;
		PhpManager.Instance.SendRequest( req , delegate( FishingResEventReward res ) {

			if( res.IsReturnFail ) {
				if( res.IsReturn( -3 ) ) {
					if( D.L ) {
						Debug.Log( "Request fail!" );
					}
				} else if( res.IsReturn( -4 ) ) {
					if( D.L ) {
						Debug.Log( "Request AlreadyExist!" );
					}
				} else if( D.L ) {
					Debug.Log( "Request fail" );
				}
				return;
			}

			if( D.L ) {
				Debug.Log( "TutPacket success. id : " + strEventID + ", CurrSaveState = " + UserInfo.eCurrInGameTutorial );
			}


			if( D.L ) {
				Debug.Log( "CurrSaveState = " + UserInfo.eCurrInGameTutorial );
			}
			// The chapter is read when the response arrives, so if it advanced while the request
			// was pending, the newer chapter is the one saved.
			UserInfo.Instance.SaveInGameTutorial( UserInfo.eCurrInGameTutorial );

		} );
	}

	/// <summary>
	/// Activates and animates in every panel collected for the current line, then starts the
	/// backdrop fades for the alpha chosen by the line.
	/// </summary>
	private void BringInUI() {
		switch( m_eDialogMode ) {
			case NPC_DIALOG_MODE.FirstReady:
				SetDialogInputType( DialogInputType.BlackScreen );
				break;
			case NPC_DIALOG_MODE.MainTitleTutorial:
				SetDialogInputType( DialogInputType.BlackScreen );
				break;
			case NPC_DIALOG_MODE.InGameTutorial:
				break;
		}

		// The order of the list is the order in which the panels start their transitions. The
		// SetDialog* methods and SetNPC add to it.
		for( int i = 0 ; i < m_listUIComponent.Count ; i++ ) {
			m_listUIComponent[i].gameObject.SetActive( true );
			m_listUIComponent[i].BringIn();
		}

		// The backdrop starts after the panels, using the m_fBlackScreenAlpha set while the line
		// was built.
		ActiveBlackScreen();
	}

	/// <summary>
	/// Cuts both fades instantly, plays the panels' dismiss transitions, releases the game input
	/// lock through the None input type, and empties the panel list.
	/// </summary>
	private void DismissUI() {
		m_aniBlack.HideJust();
		m_aniBlue.HideJust();

		for( int i = 0 ; i < m_listUIComponent.Count ; i++ ) {
			m_listUIComponent[i].Dismiss();
		}

		// The None type falls through to the default case, which clears InGameData.bInputLock and
		// hides the tap blocker.
		SetDialogInputType( DialogInputType.None );
		m_listUIComponent.Clear();
	}

	private void UpdateTutorialUI() {
		if( UnityScene.IsInGame && !UnityScene.IsInOption ) {
			m_TutorialObject.UpdateTutorialUIState();
		}
	}

	/// <summary>
	/// Alpha 0 removes the dim instantly. Any other alpha fades the dim in, and exactly 1 also
	/// shows the blue circle. For example, 0.75 dims without the circle and 1.0 dims with it.
	/// </summary>
	private void ActiveBlackScreen() {
		if( m_fBlackScreenAlpha == 0f ) {
			m_aniBlack.HideJust();
		} else {
			if( m_fBlackScreenAlpha == 1f ) {
				m_aniBlue.Show( false );
				m_aniBlue.Show( true );
			}

			m_aniBlack.Show( false );
			m_aniBlack.Show( true );
		}
	}

	private void SetDialogStyle( DialogType eType ) {
		SetDialogStyle( eType , DescAlignment.Left , NpcType.None );
	}
	private void SetDialogStyle( DialogType eType , NpcType eNpcType ) {
		SetDialogStyle( eType , DescAlignment.Left , eNpcType );
	}

	private void SetDialogStyle( DialogType eType , DescAlignment eDescAlign , NpcType eNpcType ) {
		SetDialogStyle( eType , eDescAlign , eNpcType , false );
	}

	/// <summary>
	/// Routes to the panel builder for the type. Only the long layout honors the alignment and the
	/// skip flag, and only long and short layouts use the skip flag.
	/// </summary>
	private void SetDialogStyle( DialogType eType , DescAlignment eDescAlign , NpcType eNpcType , bool bSkip ) {
		switch( eType ) {
			case DialogType.Long:
				SetDialogLong( eDescAlign , eNpcType , bSkip );
				break;
			case DialogType.Short:
				SetDialogShort( eNpcType , bSkip );
				break;
			case DialogType.Warning:
				SetDialogWarning( eNpcType );
				break;
			case DialogType.Infomation:
				SetDialogInfomation( eNpcType );
				break;
		}
	}

	public void SetShortPanelPos( Vector3 vPos ) {

		// Writes the entry offset into the first parameter of the short panel's BringInForward
		// transition. When the panel is already up and the offset changed, the bring-in is
		// replayed so the panel moves.
		if( m_shortDescPanel.gameObject.activeSelf && m_shortDescPanel.GetTransition( UIPanelManager.SHOW_MODE.BringInForward ).animParams[0].vec != vPos ) {
			m_shortDescPanel.GetTransition( UIPanelManager.SHOW_MODE.BringInForward ).animParams[0].vec = vPos;
			BringInUI();
		} else {
			m_shortDescPanel.GetTransition( UIPanelManager.SHOW_MODE.BringInForward ).animParams[0].vec = vPos;
		}
	}

	//Press Text Setting 
	private void SetPressTextPos( DescAlignment eDescAlign ) {
		// The hint is pinned 2 units inside a bottom corner. For example, orthographic size 160
		// and aspect 1.5 put left alignment at (-238, -158).
		Transform tm = m_textPress.transform;
		tm.localPosition = Vector3.zero;

		Vector3 v = tm.localPosition;
		if( eDescAlign == DescAlignment.Left ) {
			m_textPress.anchor = SpriteText.Anchor_Pos.Lower_Left;
			// The X coordinate of the left screen edge is -orthographicSize × aspect in the
			// camera's units.
			v.x = -m_camUI.orthographicSize * m_camUI.aspect + 2f;
			v.y = -m_camUI.orthographicSize + 2f;
			v.z = -0.1f;
			tm.localPosition = v;
		} else {
			m_textPress.anchor = SpriteText.Anchor_Pos.Lower_Right;
			v.x = m_camUI.orthographicSize * m_camUI.aspect - 2f;
			v.y = -m_camUI.orthographicSize + 2f;
			v.z = -0.1f;
			tm.localPosition = v;
		}
	}

	//Desc And Npc Setting
	private void SetDescPos( DescAlignment eDescAlign ) {
		// Reparents the text panel onto a screen anchor and sets its anchor, alignment and wrap
		// width. Only z = -0.1 is kept from its current position.
		Transform tm = m_descPanel.transform;

		//init
		Vector3 v = tm.localPosition;
		v.z = -0.1f;

		// Left and right both wrap at 55% of the background width. Center sets maxWidth to 0 and
		// raises the text by one character height.
		switch( eDescAlign ) {

			case DescAlignment.Left:
				tm.parent = m_tmLeftBottom;
				m_textCurrDesc.Anchor = SpriteText.Anchor_Pos.Middle_Left;
				m_textCurrDesc.SetAlignment( SpriteText.Alignment_Type.Left );
				m_textCurrDesc.maxWidth = m_imgDescBG.width * 0.55f;
				v.x = 3f;
				v.y = 107f;
				break;

			case DescAlignment.Center:
				tm.parent = m_tmCenter;
				m_textCurrDesc.Anchor = SpriteText.Anchor_Pos.Middle_Center;
				m_textCurrDesc.SetAlignment( SpriteText.Alignment_Type.Center );

				m_textCurrDesc.maxWidth = 0f;
				v.x = 0f;
				v.y = m_textCurrDesc.characterSize;
				break;

			case DescAlignment.Right:
				tm.parent = m_tmRightBottom;
				m_textCurrDesc.Anchor = SpriteText.Anchor_Pos.Middle_Left;
				m_textCurrDesc.SetAlignment( SpriteText.Alignment_Type.Left );
				m_textCurrDesc.maxWidth = m_imgDescBG.width * 0.55f;
				// The text is left-aligned but shifted left by its full wrap width, so it ends at
				// the right anchor. For example, a maximum width of 550 gives x = -550.
				v.x = -m_textCurrDesc.maxWidth;
				v.y = 107f;
				break;
		}

		//set
		tm.localPosition = v;
	}

	/// <summary>
	/// Plays the dismiss transitions of both name tags, both portrait panels and the small NPC
	/// panel, so a new speaker can enter fresh.
	/// </summary>
	private void HideNpcPanel() {
		m_leftNpcName.Dismiss();
		m_rightNpcName.Dismiss();
		m_leftNpcPanel.Dismiss();
		m_rightNpcPanel.Dismiss();
		m_npcPosPanel.Dismiss();
	}

	/// <summary>
	/// Moves the face hierarchy onto layer 13. HideNpcFaces uses layer 14, and the tutorial summary
	/// uses the same two layers.
	/// </summary>
	private void ShowNpcFace( Transform tm ) {
		UnityUtil.SetLayerRecursively( tm , 13 );
	}

	private void HideNpcFaces( Transform tm ) {
		UnityUtil.SetLayerRecursively( tm , 14 );
	}

	/// <summary>
	/// Selects the portrait and name for the speaker and adds the matching NPC panels to
	/// m_listUIComponent. It runs one frame after SetDialogLong, from SetNPCAfter.
	/// </summary>
	private void SetNPC( DescAlignment eDescAlign , NpcType eNpcType ) {
		SpriteText Npc_Name_Text = m_textNpcNameRight;
		// Korean text uses a smaller name size, 9, on both name sprites.
		if( Localization.IsKO ) {
			m_textNpcNameRight.characterSize = 9f;
			m_textNpcNameLeft.characterSize = 9f;
		}

		string npcName = string.Empty;
		HideNpcFaces( m_tmNpcFace1 );

		// The enum value indexes the face array directly. Values above -1 select a face, so
		// NpcType.None does not index the array.
		int npcNum = (int)eNpcType;

		//정상 캐릭터
		if( npcNum > -1 ) {
			ShowNpcFace( m_arrNpcFace1[npcNum].transform );
		}

		//보여질 캐릭터에 따라 연출을 다르게 한다
		switch( eNpcType ) {
			//npc 없음
			case NpcType.None:
				m_leftNpcPanel.gameObject.SetActive( false );
				m_leftNpcName.gameObject.SetActive( false );
				m_rightNpcPanel.gameObject.SetActive( false );
				m_rightNpcName.gameObject.SetActive( false );
				break;

			//레이첼
			case NpcType.Rachel_Large:
				// The large portrait sits opposite the text: text on the right puts the portrait
				// on the left and the name on the right, and the reverse for the other side.
				if( eDescAlign == DescAlignment.Right ) {
					m_listUIComponent.Add( m_leftNpcPanel );
					m_listUIComponent.Add( m_rightNpcName );
					Npc_Name_Text = m_textNpcNameRight;
					npcName = Localization.Get( "NPC01" );
					Npc_Name_Text.Text = npcName;
				} else {
					m_listUIComponent.Add( m_rightNpcPanel );
					m_listUIComponent.Add( m_leftNpcName );
					Npc_Name_Text = m_textNpcNameLeft;
					npcName = Localization.Get( "NPC01" );
				}

				if( Localization.IsEN ) {
					Npc_Name_Text.renderer.material.SetColor( "_Color" , Color.white );
					Npc_Name_Text.renderer.material.SetColor( "_OutlineColor" , Color.black );
				}
				break;

			case NpcType.Rachel_Small:

				npcName = Localization.Get( "NPC01" );
				m_listUIComponent.Add( m_npcPosPanel );
				m_listUIComponent.Add( m_rightNpcName );

				break;
			case NpcType.Camilla:
				npcName = Localization.Get( "NPC02" );
				m_listUIComponent.Add( m_npcPosPanel );
				m_listUIComponent.Add( m_rightNpcName );

				break;
			case NpcType.Victor:
				npcName = Localization.Get( "NPC03" );
				m_listUIComponent.Add( m_npcPosPanel );
				m_listUIComponent.Add( m_rightNpcName );
				break;
			case NpcType.Steve:
				npcName = Localization.Get( "NPC04" );
				m_listUIComponent.Add( m_npcPosPanel );
				m_listUIComponent.Add( m_rightNpcName );
				break;
			case NpcType.Alexa:
				npcName = Localization.Get( "NPC05" );
				m_listUIComponent.Add( m_npcPosPanel );
				m_listUIComponent.Add( m_rightNpcName );
				break;
			case NpcType.Dominique:
				npcName = Localization.Get( "NPC06" );
				m_listUIComponent.Add( m_npcPosPanel );
				m_listUIComponent.Add( m_rightNpcName );
				break;
		}

		// English writes the name directly. Other languages assign it through LocalizedText. The
		// name sprite defaults to the right-hand one when no case chose another.
		if( Localization.IsEN ) {
			Npc_Name_Text.Text = npcName;
		} else {
			Npc_Name_Text.LocalizedText = npcName;
		}
	}

	/// <summary>
	/// Builds the full-width layout. It adds the optional skip bar, the long panel and the text
	/// panel, positions the text and hint, and defers the NPC setup one frame.
	/// </summary>
	private void SetDialogLong( DescAlignment eDescAlign , NpcType eNpcType , bool bSkip ) {
		m_listUIComponent.Clear();
		m_shortDescPanel.gameObject.SetActive( false );
		m_infoPanel.gameObject.SetActive( false );
		m_longDescPanel.gameObject.SetActive( true );

		//스킵 처리
		if( bSkip && UnityScene.IsInOption ) {
			// The skip summary bar is added only on options screens, and only for lines styled
			// with the skip flag.
			m_listUIComponent.Add( m_skipSummaryPanel );
		}

		m_listUIComponent.Add( m_longDescPanel );

		//desc text pos (left, right)
		m_textCurrDesc = m_textLongDesc;
		SetDescPos( eDescAlign );
		m_listUIComponent.Add( m_descPanel );
		SetPressTextPos( eDescAlign );

		// SetNPC runs a frame later. When ShowAfter follows, its 0.3 s delay lets the NPC panels
		// join the list before BringInUI runs.
		StartCoroutine( SetNPCAfter( eDescAlign , eNpcType ) );

		if( m_eDialogMode == NPC_DIALOG_MODE.InGameTutorial ) {
			SetInGameSummaryImage();
		}

		//Show Animation Start!
		if( m_strPrevNpc != m_strCurrNpc ) {
			if( D.L ) {
				Debug.LogWarning( "m_strPrevNpc : " + m_strPrevNpc + ", m_strCurrNpc : " + m_strCurrNpc );
			}
			// When the speaker changes, the NPC panels are dismissed and the whole list is brought
			// in again 0.3 s later. An unchanged speaker, including two empty ones, keeps the
			// current panels.
			HideNpcPanel();
			StartCoroutine( ShowAfter( 0.3f ) );
		}
	}

	/// <summary>
	/// Delays SetNPC by one frame after the long layout is set up.
	/// </summary>
	private IEnumerator SetNPCAfter( DescAlignment eDescAlign , NpcType eNpcType ) {
		yield return null;
		SetNPC( eDescAlign , eNpcType );
	}

	/// <summary>
	/// Copies the size, wrap width and line mode of the given text so the temporary sprite lays out
	/// the same string the same way.
	/// </summary>
	private void SetTempText( SpriteText text ) {
		m_textTempText.characterSize = text.characterSize;
		m_textTempText.maxWidth = text.maxWidth;
		m_textTempText.multiline = text.multiline;
		m_textTempText.LocalizedText = text.Text;
	}

	private void SetDialogShort( NpcType eNpcType ) {
		SetDialogShort( eNpcType , false );
	}

	/// <summary>
	/// Builds the short bubble layout. Only the short panel is listed, and the face is taken from
	/// the second face set by the enum value.
	/// </summary>
	private void SetDialogShort( NpcType eNpcType , bool bSkip ) {
		m_listUIComponent.Clear();
		m_shortDescPanel.gameObject.SetActive( true );
		m_infoPanel.gameObject.SetActive( false );
		m_longDescPanel.gameObject.SetActive( false );
		m_listUIComponent.Add( m_shortDescPanel );

		m_textCurrDesc = m_textShortDesc;

		HideNpcFaces( m_tmNpcFace2 );

		int npcNum = (int)eNpcType;
		// The enum value indexes the array directly, with no check for a negative value.
		ShowNpcFace( m_arrNpcFace2[npcNum].transform );
	}

	/// <summary>
	/// Builds the warning bubble, with the warning icon on, in the information panel. The face
	/// comes from the third face set.
	/// </summary>
	private void SetDialogWarning( NpcType eNpcType ) {
		m_listUIComponent.Clear();
		m_shortDescPanel.gameObject.SetActive( false );
		m_infoPanel.gameObject.SetActive( true );
		m_objWarningIcon.SetActive( true );
		m_longDescPanel.gameObject.SetActive( false );
		m_listUIComponent.Add( m_infoPanel );

		m_textCurrDesc = m_textInfoDesc;

		//텍스트 강조를 적용할 플래그 세팅
		m_bCheckTempText = true;
		HideNpcFaces( m_tmNpcFace3 );

		int npcNum = (int)eNpcType;
		ShowNpcFace( m_arrNpcFace3[npcNum].transform );
	}

	private void SetDialogInfomation( NpcType eNpcType ) {
		m_listUIComponent.Clear();
		m_shortDescPanel.gameObject.SetActive( false );
		m_infoPanel.gameObject.SetActive( true );
		m_longDescPanel.gameObject.SetActive( false );
		m_objWarningIcon.SetActive( false );
		m_listUIComponent.Add( m_infoPanel );

		m_textCurrDesc = m_textInfoDesc;

		//텍스트 강조를 적용할 플래그 세팅
		m_bCheckTempText = true;
		HideNpcFaces( m_tmNpcFace3 );

		int npcNum = (int)eNpcType;
		ShowNpcFace( m_arrNpcFace3[npcNum].transform );
	}

	/// <summary>
	/// Shows the summary artwork only on summary steps of the current chapter and adds its panel to
	/// the list so it animates in with the text. On all other steps it hides the artwork.
	/// </summary>
	private bool SetInGameSummaryImage() {
		//인게임 샘머리 필요 체크
		bool b = false;

		switch( UserInfo.eCurrInGameTutorial ) {

			//캐스팅 튜토 
			case UserInfo.InGameTutorialV2.InGameCasting:
				if( UserInfo.eCurrInGameCastingTut == UserInfo.InGameCastingTutorial.Summary ) {
					b = true;
				}
				break;


			//릴링 튜토 
			case UserInfo.InGameTutorialV2.InGameReeling:
				if( UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.Summary ) {
					b = true;
				}
				break;


			//제킹 튜토
			case UserInfo.InGameTutorialV2.InGameJerking:
				if( UserInfo.eCurrInGameJerkingTut == UserInfo.InGameJerkingTutorial.Summary ) {
					b = true;
				}
				break;


			// 강제줌 튜토
			case UserInfo.InGameTutorialV2.InGamePowerZone:
				if( UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.Summary ) {
					b = true;
				}
				break;

			// 기절 튜토
			case UserInfo.InGameTutorialV2.InGameStun:
				if( UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ComboSummary || UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Summary ) {
					b = true;
				}
				break;

			default:
				break;
		}
		if( b ) {
			// Moves the summary onto layer 13, the layer ShowNpcFace uses for visible faces, and
			// parents it to the left-anchored object panel at 85% scale.
			UnityUtil.SetLayerRecursively( m_objTutSummary , 13 );
			m_tmTutSummary = m_objTutSummary.transform;
			m_tmTutSummary.parent = m_objPosPanel.transform;
			m_tmTutSummary.localScale = new Vector3( 0.85f , 0.85f , 0.85f );

			TutorialSummary ts = m_objTutSummary.GetComponent<TutorialSummary>();
			ts.SetRenderCamera( m_camUI );

			// Shifts the host panel 150 units left and drops the summary 10.7 units, so it sits
			// beside the right-aligned summary text.
			m_objPosPanel.transform.localPosition = new Vector3( -150 , 0 , 0 );

			Vector3 v = Vector3.zero;
			v.y = -10.7f;
			m_tmTutSummary.localPosition = v;

			m_objTutSummary.GetComponent<TutorialSummary>().EnableSummaryObject();

			//인게임 개요 창 자연스럽게 나타나도록 추가
			m_listUIComponent.Add( m_objPosPanel );

		} else {
			UnityUtil.SetLayerRecursively( m_objTutSummary , 14 );
			m_objTutSummary.GetComponent<TutorialSummary>().DisableSummaryObject();
		}

		return b;
	}

	//현재 튜토리얼을 스킵하는 부분
	private void OnSkipChapter() {
		// Plays the button sound, skips the chapter, and stores the current chapter locally right
		// away.
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		SkipTutChapter();
		UserInfo.Instance.SaveInGameTutorial( UserInfo.eCurrInGameTutorial );
	}

	/// <summary>
	/// Pages forward through the chapter summaries. The last summary ends the whole tutorial, and
	/// any other page rebuilds the summary object and re-shows the dialog in tutorial mode.
	/// </summary>
	public void OnNextSummary() {
		if( m_bInputBlock ) {
			return;
		}

		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );

		//인게임 튜토리얼 마지막까지 도달한 상태에서 Next Summary 이면 모든 상태를 종료합니다
		if( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameStun && UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Summary ) {
			// Every step enum is forced to Max and the chapter to InGameTutorialEnd, so each
			// chapter reads as finished.
			UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameTutorialEnd;
			UserInfo.eCurrInGameCastingTut = UserInfo.InGameCastingTutorial.Max;
			UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Max;
			UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Max;
			UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Max;
			UserInfo.eCurrInGamePowerZoneTut = UserInfo.InGamePowerZoneTutorial.Max;
			UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Max;

			Hide();
			return;
		} else if( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd ) {
			return;
		}

		// Input is blocked before the re-show, and ShowTutorial keeps it blocked until the lock
		// time passes.
		m_bInputBlock = true;

		// A fresh summary object is loaded before the state changes, so SetInGameSummaryImage
		// configures a clean instance.
		LoadSummaryObject();
		SetNextSummary();
		ShowTutorial( NPC_DIALOG_MODE.InGameTutorial );

	}

	/// <summary>
	/// Mirrors OnNextSummary in the backward direction. The first summary has no earlier page,
	/// because SetPrevSummary hides the Prev button there.
	/// </summary>
	private void OnPrevSummary() {
		if( m_bInputBlock ) {
			return;
		}

		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		m_bInputBlock = true;
		LoadSummaryObject();
		SetPrevSummary();
		ShowTutorial( NPC_DIALOG_MODE.InGameTutorial );
	}

	//장비 착용하기 튜토리얼 재화 지급 패킷 처리
	private void BuyRodForEquipTutorial() {
		// Buys the rod item "Ro_0039_01" for its listed gold price and zero cash, with an item
		// count of 20 and a random option from GameData.
		string code = "Ro_0039_01";
		ItemRodData rodData = GameData.GetItemRod( code );
		int goldPrice = rodData.m_iBuyGold;

		FishingReqBuyCashItem reqBuy = new FishingReqBuyCashItem();
		reqBuy.m_iCashPrice = 0;
		reqBuy.m_iGoldPrice = goldPrice;
		reqBuy.m_strAction = "BUY_ITEM";
		reqBuy.m_strItemID = code;
		// The item count is sent as 20.
		reqBuy.m_iItemCount = 20;
		reqBuy.m_strItemAttr = GameData.GetRandomRodOption( 1 );

		PhpManager.Instance.SendRequest( reqBuy , delegate( FishingResBuyCashItem res ) {
			if( res.IsReturnFail ) {
				PopupCamera p = PopupCamera.Instantiate();
				p.m_delegateHide = delegate( PopupCamera a ) {

				};
				// A failed purchase shows a popup whose Yes button retries the whole purchase.
				// Other answers only close it through the popup's own handling.
				p.m_delegateCommand = delegate( PopupCamera pop , bool yes ) {
					if( yes ) {
						pop.Hide();
						BuyRodForEquipTutorial();
					}
				};
				p.m_textTitle.LocalizedText = string.Empty;
				p.m_textContents.LocalizedText = "#QuestCompleteWaitFail";
				p.m_buttonYes.LocalizedText = "#GachaFailRetry";
				p.Show();

				return;
			}
			SoundManager.Instance.PlayUISound( UI_SOUND.ButtonBuy );

			// On success the equip chapter jumps to its Complete step, and the closing line is
			// shown at once.
			UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Complete;
			DismissUI();
			ShowTutorial( NPC_DIALOG_MODE.InGameTutorial );

			// Runs once, after the closing line hides. It advances the state, equips the bought
			// item, reloads the tackle, saves, and refreshes the equip UI.
			m_delHide = delegate() {
				NextState();
				ShowTutorial( NPC_DIALOG_MODE.InGameTutorial );
				InGameProc.Instance.SetEquipUIState( EQUIP_UI_STATE.Hide );

				//template->real Cash item
				UserInfo.Instance.Equip( res.m_nItemUID );

				InGameProc.Instance.LoadRod();
				InGameProc.Instance.LoadReel();
				InGameProc.Instance.LoadLure();
				InGameProc.Instance.ChangeFishLine();

				EquipUtil.SetEquipInfo();
				UserInfo.SaveNow();
				PhpManager.Instance.SendSimpleSReqSaveEquip();

				InGameProc.Instance.InitInGamePanelUI();
				InGameEquipUI3.Refresh();
				// Clearing the delegate here keeps a later hide from repeating the equip and save
				// steps.
				Instance.m_delHide = null;
			};
		} );
	}

	//Skip chapter
	private void SkipTutChapter() {
		// Restarts the line counter and saves the chapter before the coroutine changes it, so the
		// chapter saved is the one being skipped.
		m_iDescNum = 1;
		StartCoroutine( SkipTutChapterAfter() );
		UserInfo.Instance.SaveInGameTutorial( UserInfo.eCurrInGameTutorial );
	}

	//Skip chapter coroutine
	private IEnumerator SkipTutChapterAfter() {
		// The panels are dismissed first, and the 0.5 s wait lets their exit transitions play
		// before the state jumps.
		DismissUI();
		yield return new WaitForSeconds( 0.5f );

		//Tutorial Skip Chapter setting
		switch( UserInfo.eCurrInGameTutorial ) {

			//캐스팅 튜토
			case UserInfo.InGameTutorialV2.InGameCasting:
			//릴링 튜토
			case UserInfo.InGameTutorialV2.InGameReeling:
				// Skipping either casting or reeling lands on the reeling Complete step, with
				// casting recorded as the previous chapter, and the fishing state is reset to
				// TutReady.
				UserInfo.ePrevInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameReeling;
				UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Complete;

				InGameProc.Instance.m_InGameFishingInfo.SetFishingInfoState( FISHING_INFO_STATE.Dismiss );
				InGameProc.Instance.ChangeFishingState( FISHING_STATE.TutReady );
				break;

			//장비 튜토
			case UserInfo.InGameTutorialV2.InGameEquip:
				// The equip skip completes through the rod purchase. Its success callback shows
				// the closing line and later moves on.
				BuyRodForEquipTutorial();
				break;

			//제킹 튜토
			case UserInfo.InGameTutorialV2.InGameJerking:
				UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Complete;

				InGameProc.Instance.m_InGameFishingInfo.SetFishingInfoState( FISHING_INFO_STATE.Dismiss );
				InGameProc.Instance.ChangeFishingState( FISHING_STATE.TutReady );
				break;

			//기절 튜토
			case UserInfo.InGameTutorialV2.InGameStun:
				UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Complete;
				InGameProc.Instance.ChangeFishingState( FISHING_STATE.TutReady );
				break;
		}
	}

	//Set next summary
	private void SetNextSummary() {
		// Advances the summary page: casting, then reeling, jerking, PowerZone, stun ComboSummary
		// and stun Summary. Equip has no summary page and is passed over.
		switch( UserInfo.eCurrInGameTutorial ) {

			//캐스팅 튜토
			case UserInfo.InGameTutorialV2.InGameCasting:
				m_btnPrevSummary.gameObject.SetActive( true );
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameReeling;
				UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Summary;
				break;

			//릴링 튜토
			case UserInfo.InGameTutorialV2.InGameReeling:
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameJerking;
				UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Summary;
				break;

			//제킹 튜토
			case UserInfo.InGameTutorialV2.InGameJerking:
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGamePowerZone;
				UserInfo.eCurrInGamePowerZoneTut = UserInfo.InGamePowerZoneTutorial.Summary;
				break;

			//강제줌 튜토
			case UserInfo.InGameTutorialV2.InGamePowerZone:
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameStun;
				UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.ComboSummary;
				break;

			//기절 튜토
			case UserInfo.InGameTutorialV2.InGameStun:
				//마지막 Summary가 뜨는 Step (프리?Summary가 존재하기 때문).
				if( UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ComboSummary ) {
					// Stun has two summary pages, so moving forward goes from ComboSummary to
					// Summary inside the same chapter.
					UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameStun;
					UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Summary;
				}
				// On any stun page the Next button reads "end", and OnNextSummary closes the
				// tutorial from the Summary page.
				m_btnNextSummary.LocalizedText = "#EndSummary";

				break;
		}
	}

	//Set prev summary
	private void SetPrevSummary() {
		// The reverse of SetNextSummary. Casting has no case, so a Prev request from there changes
		// nothing.
		switch( UserInfo.eCurrInGameTutorial ) {

			//릴링 튜토
			case UserInfo.InGameTutorialV2.InGameReeling:
				m_btnPrevSummary.gameObject.SetActive( false );
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
				UserInfo.eCurrInGameCastingTut = UserInfo.InGameCastingTutorial.Summary;
				break;

			//제킹 튜토
			case UserInfo.InGameTutorialV2.InGameJerking:
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameReeling;
				UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Summary;
				break;

			//강제줌 튜토
			case UserInfo.InGameTutorialV2.InGamePowerZone:
				UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameJerking;
				UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Summary;
				break;

			//기절 튜토
			case UserInfo.InGameTutorialV2.InGameStun:
				// From ComboSummary the page steps back into PowerZone. From any other stun step
				// it returns to ComboSummary and restores the Next label.
				if( UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ComboSummary ) {
					UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGamePowerZone;
					UserInfo.eCurrInGamePowerZoneTut = UserInfo.InGamePowerZoneTutorial.Summary;
				} else {
					m_btnNextSummary.LocalizedText = "#NextSummary";
					UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameStun;
					UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.ComboSummary;
				}
				break;
		}
	}

	/// <summary>
	/// Shows the map intro only on the first visit. A map already in the first-enter list goes
	/// straight to the Ready fishing state and shows nothing.
	/// </summary>
	public void ShowFirstReady() {
		m_iDescNum = 1;
		m_eDialogMode = NPC_DIALOG_MODE.FirstReady;
		m_strCurrMapId = MapInfo.currentMap.m_strID;
		gameObject.SetActive( true );

		FishingKeyValue kvFirstEnter = new FishingKeyValue();
		kvFirstEnter.m_strID = MapInfo.currentMap.m_strID;

		// IDs are compared ignoring case, so "m01" and "M01" count as the same map.
		foreach( FishingKeyValue enterData in UserInfo.Data.m_listFirstEnter ) {

			if( string.Compare( enterData.m_strID , kvFirstEnter.m_strID , true ) == 0 ) {
				if( D.L ) {
					Debug.LogWarning( "Already entered" );
				}
				InGameProc.Instance.ChangeFishingState( FISHING_STATE.Ready );
				return;
			}
		}

		// The first line is prepared before the list is updated, and the panels come in 0.3 s
		// later.
		SetNextDesc();
		StartCoroutine( ShowAfter( 0.3f ) );

		//서버에 전송 
		UserInfo.Data.m_listFirstEnter.Add( kvFirstEnter );
		// Recording the visit right away means this intro will not be shown again, even if the
		// player leaves before finishing it.
		UserInfo.Save();


		//맵 입장시 시작 가이드 튜토리얼 최종 단계까지 진행 처리 
		if( UserInfo.eBeginnerGuide == UserInfo.BeginnerGuide.WorldMapGuide ) {
			UserInfo.eBeginnerGuide = UserInfo.BeginnerGuide.GuideEnd;
		}

		if( D.L ) {
			Debug.Log( "First enter. map id : " + kvFirstEnter.m_strID );
		}
	}

	/// <summary>
	/// Shows a random cheer for fShowingTime seconds. The bubble enters after 0.3 s and hides
	/// itself, without waiting for a tap.
	/// </summary>
	public void ShowContestCheer( float fShowingTime ) {
		// The integer Range excludes its upper bound, so the counter is 1 to 4 and the tags run
		// from "#ContestCheerMsg01" to "#ContestCheerMsg04".
		m_iDescNum = UnityEngine.Random.Range( 1 , 5 );
		m_eDialogMode = NPC_DIALOG_MODE.Contest;

		gameObject.SetActive( true );
		SetContestCheerMsg();

		StartCoroutine( ShowContestCheerAfter( 0.3f , fShowingTime ) );
	}

	//설정한 딜레이 이후에 콘테스트 응원 메시지 등장 및 퇴장
	private IEnumerator ShowContestCheerAfter( float fShowDelay , float fShowingTime ) {

		//등장 딜레이
		yield return new WaitForSeconds( fShowDelay );

		// Calls BringInUI directly instead of ShowAfter, so m_bShowDialog is not set for cheers.
		BringInUI();

		//설정한 응원 메시지 지속시간 이후에 종료
		AutoHide( fShowingTime );
	}

	/// <summary>
	/// Shows the first information line in InGameInfo mode and brings it in after 0.3 s.
	/// </summary>
	public void ShowInGameInfo() {
		m_iDescNum = 1;
		m_eDialogMode = NPC_DIALOG_MODE.InGameInfo;
		gameObject.SetActive( true );
		SetInGameInfoDesc();
		StartCoroutine( ShowAfter( 0.3f ) );
	}

	/// <summary>
	/// Marks the dialog as showing before the delay, so callers that check m_bShowDialog see it as
	/// open during the wait.
	/// </summary>
	private IEnumerator ShowAfter( float delay ) {
		m_bShowDialog = true;
		yield return new WaitForSeconds( delay );
		BringInUI();
	}

	//선행 혹은 후행 퀘스트 완료에 따른 NPC 대사 출력
	public void ShowLinkingDialog( string strQuestId , bool bPreQuest ) {
		m_strQuestId = strQuestId;
		m_iDescNum = 1;
		if( bPreQuest ) {
			m_eDialogMode = NPC_DIALOG_MODE.PreQuest;
		} else {
			m_eDialogMode = NPC_DIALOG_MODE.PostQuest;
		}

		if( D.L ) {
			Debug.LogWarning( "m_eDialogMode : " + m_eDialogMode );
		}

		gameObject.SetActive( true );
		SetNextDesc();
		StartCoroutine( ShowAfter( 0.3f ) );
	}

	/// <summary>
	/// Plays the lines "&lt;strBaseTag&gt;_01", "_02" and onward with the given style until a tag
	/// is missing, and then hides.
	/// </summary>
	public void ShowCustomDialog( string strBaseTag , NpcDialogUISytle style ) {
		m_strCustomTag = strBaseTag;
		m_customStyle = style;
		m_iDescNum = 1;
		m_eDialogMode = NPC_DIALOG_MODE.Custom;

		gameObject.SetActive( true );
		SetNextDesc();
		StartCoroutine( ShowAfter( 0.3f ) );
	}

	public void ShowTutorial( NPC_DIALOG_MODE eMode ) {
		ShowTutorial( eMode , 0.3f );
	}

	/// <summary>
	/// Sets the mode, resets the counter and arms a longer first input lock before showing. The
	/// panels appear after roughly 0.1 s plus fShowDelay.
	/// </summary>
	public void ShowTutorial( NPC_DIALOG_MODE eMode , float fShowDelay ) {
		m_eDialogMode = eMode;
		m_iDescNum = 1;

		//첫 대화만 입력 제한시간 길게 가져간다...
		if( UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.Appear || UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.Introduce ) {
			// The PowerZone Appear and Introduce steps lock input for 1.4 + 0.7 = 2.1 s. Other
			// steps lock it for 1.4 s.
			m_fInputLockTime = INPUT_FIRST_LOCK_TIME + 0.7f;
		} else {
			m_fInputLockTime = INPUT_FIRST_LOCK_TIME;
		}

		// Setting the lock now keeps the first line from being tapped away during the show delay.
		m_bInputBlock = true;

		gameObject.SetActive( true );
		StartCoroutine( ShowTutorialAfter( fShowDelay ) );
	}

	/// <summary>
	/// Builds the line and refreshes the tutorial UI first, and waits 0.1 s for both to settle
	/// before the delayed bring-in.
	/// </summary>
	private IEnumerator ShowTutorialAfter( float fShowDelay ) {

		SetNextDesc();
		UpdateTutorialUI();

		//텍스트 출력 및 튜토리얼 UI 변경에 대한 시간을 설정
		yield return new WaitForSeconds( 0.1f );

		// Nested coroutine: ShowAfter adds its own delay, and then BringInUI runs.
		StartCoroutine( ShowAfter( fShowDelay ) );
	}

	/// <summary>
	/// Schedules AutoHideAfter. activeSelf is checked because coroutines cannot start on an
	/// inactive object.
	/// </summary>
	public void AutoHide( float fDelayTime ) {
		if( gameObject.activeSelf ) {
			StartCoroutine( AutoHideAfter( fDelayTime ) );
		} else if( D.L ) {
			Debug.LogWarning( "Already hide" );
		}
	}

	/// <summary>
	/// Like HideAfter, but it neither clears the long text alpha nor restores sound effects.
	/// </summary>
	private IEnumerator AutoHideAfter( float delay ) {
		yield return new WaitForSeconds( delay );

		m_aniBlack.Show( false );
		m_aniBlue.Show( false );
		yield return null;
		// Clearing both speaker records means the next long line always replays the NPC entry.
		m_strCurrNpc = m_strPrevNpc = string.Empty;
		DismissUI();

		yield return new WaitForSeconds( 0.1f );
		// No yield follows this deactivation, so the rest of the method still runs even though
		// deactivating stops the object's coroutines.
		gameObject.SetActive( false );
		InitPanelUI();
		m_bShowDialog = false;

		if( m_delHide != null ) {
			if( D.L ) {
				Debug.Log( "Send delHide" );
			}
			m_delHide();
		}
	}

	//Instant Hide()
	public void Hide() {
		// Starts the hide only when the object is active. Otherwise there is nothing to hide and
		// the coroutine could not start.
		if( gameObject.activeSelf ) {
			StartCoroutine( HideAfter() );
		}
	}

	/// <summary>
	/// Keeps the RGB of the text color and sets only its alpha to zero.
	/// </summary>
	private void SetTextAlphaZero( SpriteText text ) {
		Color c = text.Color;
		c.a = 0;
		text.Color = c;
	}

	//즉시 퇴장
	private IEnumerator HideAfter() {
		// Fades start one frame before the panels are dismissed. DismissUI later cuts both fades
		// instantly.
		m_aniBlack.Show( false );
		m_aniBlue.Show( false );
		yield return null;

		SetTextAlphaZero( m_textLongDesc );

		m_strCurrNpc = m_strPrevNpc = string.Empty;
		DismissUI();

		yield return new WaitForSeconds( 0.1f );

		// The 0.1 s wait gives the dismiss transitions time to start before the whole overlay
		// switches off.
		gameObject.SetActive( false );

		InitPanelUI();
		// Restores the sound effects muted by the blocking input types during the in-game
		// tutorial.
		if( UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd && UnityScene.IsInGame ) {
			InGameProc.Instance.m_SoundObject.SetSFXState( true );
		}
		m_bShowDialog = false;

		// m_delHide runs after the overlay is fully off, so a callback that shows a new dialog
		// starts from a reset panel state.
		if( m_delHide != null ) {
			if( D.L ) {
				Debug.Log( "Send delHide" );
			}
			m_delHide();
		}
	}

	//대화 스타일 정의 (중복 호출을 줄여 관리하기 쉽도록) = *
	private enum DialogStyle {
		None, //기본 프리셋 없음
		Summary, //다이얼로그에 Summary 삽입하여 튜토리얼 설명 대행
		TitleAndDesc, //타이틀과 내용기술로 진행
		OnlyDesc, //내용만 표시함
		NPC_Talk //NPC와 일대일 대화 (항가레 대체)
	}
}
