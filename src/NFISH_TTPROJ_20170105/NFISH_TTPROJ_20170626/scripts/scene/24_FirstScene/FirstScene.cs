/*
 * Runs the title scene from splash to main game. Start sets up the logo, white-screen and prompt
 * animations and the agreement flow, which leads into either the intro movie or a plain title
 * fade. When the title fade finishes, it requests device registration; a tap then, or an automatic
 * start, begins a guest or hub login. After that come a manifest-based patch download checked by
 * size and MD5, the game data load, and a chain of server requests that advance the loading bar.
 * The sequence ends with tutorial-state fixes, an optional social auth, queued notices and the
 * daily bonus, then the main scene loads. Any failure goes through LoginFail, which brings back
 * the tap prompt so the user can retry.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;



/// <summary>
/// Every later step is started from a callback or coroutine of an earlier one. Update must keep
/// running, or the animation end callbacks that continue the flow never fire.
/// </summary>
public class FirstScene : MonoBehaviour
{
	/// <summary>
	/// Step numbers in TryLogin3's request chain. Each is passed with LOGIN2_MAX to
	/// UnityUtil.GetRatioInt to place the loading bar, and LoginSuccessAfter passes LOGIN2_MAX
	/// itself to fill the bar.
	/// </summary>
	private const int LOGIN2_BEGIN = 0;
	private const int LOGIN2_RESHUB = 1;
	private const int LOGIN2_RESLOGIN = 2;
	private const int LOGIN2_RESDEVICE = 3;
	private const int LOGIN2_RESLIVE = 4;
	private const int LOGIN2_MAX = 5;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is non-null only while this scene object
    /// exists.
    /// </summary>
    public  static FirstScene           Instance            = null;

    public  IntroMovie                  m_Intro;

    public  UIButton                    m_btnBackground;
    public  SpriteRoot                  m_imgLogoDefault;
    public  SpriteRoot                  m_imgLogoJP;
    public  SpriteRoot                  m_imgLogoKR;
    public  SpriteRoot                  m_imgLogoCH_Hant;
    public  SpriteRoot                  m_imgLogoCH_Hans;

    public  SpriteRoot                  m_imgWhiteScreen;
    public  SpriteRoot                  m_imgGoogleSplitScreen;

    public  SpriteRoot                  m_imgAllIcon;

    public  Transform                   m_tmTouchToStart;
    public  SpriteRoot                  m_imgTouchToStart;
    public  SpriteText                  m_textTouchToStart;
    public  SpriteText                  m_textTouchToStartBlue;

    public  Transform                   m_tmLoading;
    public  SpriteRoot                  m_imgLoadingEmpty;
    public  SpriteRoot                  m_imgLoadingFull;
    public  SpriteText                  m_textLoading;
    public  SpriteText                  m_textLoadingShadow;
    public  SpriteText                  m_textCopyright;
    public  SpriteText                  m_textCopyrightShadow;

    /// <summary>
    /// Built in Start and advanced only by Update. Their delegates take an animation value v that
    /// the code uses directly as alpha.
    /// </summary>
    private TimeAnimation               m_aniWhiteScreen;
    private TimeAnimation               m_aniTitleImage;
    private LoopAnimation               m_aniTouchToStart;

    /// <summary>
    /// GoMainAfter polls this flag while a server notice or daily bonus popup is open. The notice
    /// chain's end coroutine or the bonus callback clears it.
    /// </summary>
    private bool                        m_bBlockGoToMainTitle   = false;
    /// <summary>
    /// Set when a notice popup was shown as the title fade ended. OnHub2_device_registered then
    /// clears it once and waits for a tap instead of starting by itself.
    /// </summary>
    private bool                        m_bBlockAutoStart       = false;
    /// <summary>
    /// Static, so it survives scene reloads and can be set before this scene starts.
    /// "#ErrorMsg_201" opens the maintenance popup and any other non-empty value shows a simple
    /// popup; it is emptied after one display.
    /// </summary>
    public  static string               LastNotice              = string.Empty;
    /// <summary>
    /// Queue of notice strings that ShowServerNotice consumes from the front in GoMainAfter.
    /// </summary>
    public  static List<string>         ServerNotice            = new List<string>();
    /// <summary>
    /// DeviceBlock is consumed once in OnHub2_device_registered. LoginBlock chooses the block
    /// message on guest or hub login failure, and OnHubLogin clears it after showing the popup.
    /// </summary>
    public  static bool                 DeviceBlock             = false;
    public  static bool                 LoginBlock              = false;

    /// <summary>
    /// Fonts and option data load here, before Start reads OptionInfo.eLanguage to pick the logo.
    /// LastLoginRes is cleared so only this session's login result is there later.
    /// </summary>
    private void Awake()
	{
        // Accesses PhpManager.Instance here, ahead of the requests sent later in the login chain.
        LocalizationData.LoadFontFromResources();
        OptionInfo.LoadOptionData();
        UserInfo.LastLoginRes = null;

        PhpManager.Instance.Nothing();

        Instance            = this;
    }

    /// <summary>
    /// Closes every popup still open so none outlive the scene.
    /// </summary>
    private void OnDestroy()
	{
		PopupCameraManager.PopAll();

        Instance            = null;
    }

    /// <summary>
    /// Quit dialog for the back key. Yes1 quits the application, and Yes2 opens the more-games
    /// dialog instead. The hide delegate does nothing.
    /// </summary>
    public void OnSceneEscape()
	{
        PopupCamera2 popup_select = PopupCamera2.Instantiate();
        popup_select.SetBtnColor( PopupCamera2.BTN_COLOR.Blue, PopupCamera2.BTN_COLOR.Red );
        popup_select.m_delegateHide = delegate( PopupCamera2 p )
		{
		};
        popup_select.m_delegateCommand = delegate( PopupCamera2 p, bool bYes1, bool bYes2 )
		{
		    p.Hide();
            if( bYes1 == true )
			{
				Application.Quit();
			}
			else
			{
                Hub2Manager.Instance.ShowMoreGamesDialog();
			}
		};

        popup_select.m_textContents.LocalizedText = "#PopupQuit";
        popup_select.m_buttonYes1.LocalizedText = "#ButtonQuit";
        popup_select.m_buttonYes2.LocalizedText = "#MoreGames";

        popup_select.Show();
    }

    /// <summary>
    /// Writes the main text and its shadow together so the two stay the same.
    /// </summary>
    private void SetLoadingText( string strText )
	{
		m_textLoading.LocalizedText = strText;
		m_textLoadingShadow.LocalizedText = strText;
	}

    private void Start()
	{
        // Starts the white overlay transparent, then each platform flag decides which images sit
        // on layer 13 and which on 14.
        m_imgWhiteScreen.Color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
        m_imgGoogleSplitScreen.SetSize( 7.952423f, 50.62023f );
        m_imgGoogleSplitScreen.gameObject.layer = 14;
        m_imgAllIcon.gameObject.layer = 14;
        if( PluginCommonSetting.IsGoogle == true )
		{
            // Only the IsGoogle flag moves the split-screen image to layer 13; on other platforms
            // it stays on 14 with the icon image.
            m_imgGoogleSplitScreen.gameObject.layer = 13;
        }

        // The split image goes to z 40 and the white screen to z 41, which fixes their depth order
        // against each other.
        Vector3 v3LocalPos = m_imgGoogleSplitScreen.transform.localPosition;
        v3LocalPos.z = 40.0f;
        m_imgGoogleSplitScreen.transform.localPosition = v3LocalPos;

        m_tmLoading.gameObject.SetActive( false );

        m_textLoading.characterSize = 4.5f;
        m_textLoadingShadow.characterSize = 4.5f;
        SetLoadingText( string.Empty );

        // The white screen is stretched 1.1 times past full size and made opaque on layer 13. With
        // IsSamsung or IsApple it is made transparent on layer 14 instead, and the background is
        // shown fully opaque.
        UnityUtil.SetFullSizeMore( m_imgWhiteScreen, 1.1f );
        m_imgWhiteScreen.Color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
        m_imgWhiteScreen.gameObject.layer = 13;
        
        if( PluginCommonSetting.IsSamsung == true || PluginCommonSetting.IsApple == true)
        {
            m_imgWhiteScreen.Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            m_imgWhiteScreen.gameObject.layer = 14;
            m_btnBackground.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        v3LocalPos = m_imgWhiteScreen.transform.localPosition;
        v3LocalPos.z = 41.0f;
        m_imgWhiteScreen.transform.localPosition = v3LocalPos;
        // One-second fade whose value becomes alpha. With IsGoogle it fades the white screen and
        // the split image; with IsSamsung or IsApple it fades the background and, using the same
        // color, the icon image. Otherwise the delegate changes nothing.
        m_aniWhiteScreen = new TimeAnimation( 1.0f,
			delegate( float v, TimeAnimation.Ani ani )
			{
                if (PluginCommonSetting.IsGoogle == true)
				{
                    Color clr = m_imgWhiteScreen.Color;
                    clr.a = v;
                    m_imgWhiteScreen.Color = clr;

                    clr = m_imgGoogleSplitScreen.Color;
                    clr.a = v;
                    m_imgGoogleSplitScreen.Color = clr; ;
                }
                else if (PluginCommonSetting.IsSamsung == true || PluginCommonSetting.IsApple == true)
				{
                    Color clr = m_btnBackground.Color;
                    clr.a = v;
                    m_btnBackground.Color = clr;

                    m_imgAllIcon.Color = clr;
                }
            }
		);

		// Picks the starting state of the white-screen animation: shown at once with IsGoogle,
		// force-shown for Samsung or Apple when the intro will play, and hidden at once otherwise.
		if( PluginCommonSetting.IsGoogle == true )
		{
			m_aniWhiteScreen.ShowJust();
		}
		else if( IntroInfo.IsShowIntroMovie() == true )
        {
            if (PluginCommonSetting.IsGoogle == true)
            {
                m_aniWhiteScreen.ShowJust();
            }
            else if (PluginCommonSetting.IsSamsung == true || PluginCommonSetting.IsApple == true)
            {
                m_aniWhiteScreen.ForcedShow();
            }
        }
        else
        {
			m_aniWhiteScreen.HideJust();
        }

		// Every logo goes to layer 14 first, then only the logo for the current language is moved
		// to 13. A language with no own branch uses the default logo.
		m_imgAllIcon.gameObject.layer = 14;
        m_imgLogoDefault.gameObject.layer = 14;
        m_imgLogoKR.gameObject.layer = 14;
        m_imgLogoJP.gameObject.layer = 14;
        m_imgLogoCH_Hant.gameObject.layer = 14;
        m_imgLogoCH_Hans.gameObject.layer = 14;
        if ( OptionInfo.eLanguage == LANGUAGE_OPTION.Korean )
		{
			m_imgLogoKR.gameObject.layer = 13;
			m_imgAllIcon.gameObject.layer = 14;
        }
		else if( OptionInfo.eLanguage == LANGUAGE_OPTION.Japanese )
		{
			m_imgLogoJP.gameObject.layer = 13;
		}
		else if( OptionInfo.eLanguage == LANGUAGE_OPTION.ChineseHant )
		{
            m_imgLogoCH_Hant.gameObject.layer = 13;
        }
		else if( OptionInfo.eLanguage == LANGUAGE_OPTION.ChineseHans )
		{
            m_imgLogoCH_Hans.gameObject.layer = 13;
        }
        else
		{
            m_imgLogoDefault.gameObject.layer = 13;
        }

        // Two-second title fade that gives the same alpha to the background, all logos and the
        // icons. Reaching EndShow is the only trigger that moves the flow on to device
        // registration.
        m_aniTitleImage = new TimeAnimation( 2.0f,
            delegate( float v, TimeAnimation.Ani ani )
            {
                Color clr = m_btnBackground.Color;
                clr.a = v;
                m_btnBackground.Color = clr;
                m_imgLogoKR.Color = clr;
                m_imgLogoJP.Color = clr;
                m_imgLogoDefault.Color = clr;
                m_imgLogoCH_Hant.Color = clr;
                m_imgLogoCH_Hans.Color = clr;
                m_imgAllIcon.Color = clr;

                if (ani == TimeAnimation.Ani.EndShow )
                {

                    // The movie is marked as ending and its component disabled, so no intro logic
                    // runs after the title is up.
                    m_Intro.SetIntroMovieState( INTRO_STATE.Ending );
                    m_Intro.enabled = false;

                    // Assume a popup will be shown, and undo that only when no notice is pending,
                    // so auto-start never happens on top of a popup.
                    m_bBlockAutoStart = true;

                    if( LastNotice == "#ErrorMsg_201" )
                    {
                        ShowMaintenance();
                    }
                    else if( LastNotice != string.Empty )
                    {
                        PopupCamera.InstantiateSimple( LastNotice );
                    }
                    else
                    {
                        m_bBlockAutoStart = false;
                    }
                    LastNotice = string.Empty;

                    // Input stays locked from the request until its callback, so a tap cannot
                    // start a second login while registration is pending.
                    UIManager.SafeLockInput();
                    Hub2Manager.Instance.Request_device_registered( delegate()
                    {
                        Hub2Manager.Instance.PrintCurrentInformation( "Request_device_registered (Start)" );
                        UIManager.SafeUnlockInput();

                        OnHub2_device_registered();
                    });

                }
            }
		);
        m_aniTitleImage.HideJust();

		Vector3 v3LocalPosTouchToStart = m_tmTouchToStart.transform.localPosition;
		// orthographicSize is half the view height, so this puts the prompt 13.5 units above the
		// bottom edge. For a size of 100, y becomes -86.5.
		v3LocalPosTouchToStart.y = -camera.orthographicSize + 13.5f;;

		m_tmTouchToStart.transform.localPosition = v3LocalPosTouchToStart;
		m_tmTouchToStart.gameObject.SetActive( false );
        
		m_imgTouchToStart.gameObject.SetActive( false );
		m_textTouchToStart.transform.localPosition = m_imgTouchToStart.transform.localPosition;
		m_textTouchToStart.LocalizedText = "#FirstScene_TapToStart";
		m_textTouchToStartBlue.LocalizedText = "#FirstScene_TapToStart";
		m_textTouchToStart.gameObject.SetActive( true );
		m_textTouchToStart.gameObject.layer = 13;
		m_textTouchToStartBlue.gameObject.SetActive( true );
		m_textTouchToStartBlue.gameObject.layer = 13;
		// Reacts only at values 0 and 1, setting full opacity or full transparency, so the prompt
		// blinks instead of fading. The blue text is black with its alpha switched the same way.
		m_aniTouchToStart = new LoopAnimation( 1.0f,
			delegate( float v )
			{
				if( v == 0.0f )
				{
					m_imgTouchToStart.Color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
					m_textTouchToStart.Color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
					m_textTouchToStartBlue.Color = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
				}
				else if( v == 1.0f )
				{
					m_imgTouchToStart.Color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
					m_textTouchToStart.Color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
					m_textTouchToStartBlue.Color = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
				}
			}
		);
		// Stays stopped until device registration succeeds. LoginFail checks IsPlay to decide
		// whether to bring the prompt back.
		m_aniTouchToStart.Stop();

		m_textCopyright.LocalizedText = "#FirstScene_CopyrightCorp";
        m_textCopyrightShadow.LocalizedText = "#FirstScene_CopyrightCorp";

		Vector3 v3LocalPosLoading = m_tmLoading.transform.localPosition;
		v3LocalPosLoading.y = -camera.orthographicSize + 13.5f;;

		m_tmLoading.transform.localPosition = v3LocalPosLoading;
		m_tmLoading.gameObject.SetActive( false );

        m_imgLoadingFull.SetCustomMeshResizeBar( 0.0f );
        SetLoadingText( "#FirstScene_Downloading" );

        // 배경
        float fImgBgWidth = 150.0f;
		// The 150 by 200 background is scaled to the screen height while keeping its aspect. A
		// world-space height of 300 gives a ratio of 1.5, so the size is 225 by 300.
		float fImgBgHeight = 200.0f;
		float fScreenWidth = 0.0f;
		float fScreenHeight = 0.0f;

		Vector2 v2Resolution;
		UnityUtil.GetResolutionWorldSpace( camera, out v2Resolution );
		fScreenHeight = v2Resolution.y;

		float fScreenRatio = (float)fScreenHeight / fImgBgHeight;

		fScreenWidth = fImgBgWidth * fScreenRatio;

		m_btnBackground.SetSize( fScreenWidth, fScreenHeight );

        StartCoroutine( StartAfter() );
    }

    /// <summary>
    /// Waits one frame, clears patch loader state and starts the agreement flow, which calls
    /// AgreementComplete when done. It then releases each input lock and loading indicator still
    /// counted, once per count, so nothing from an earlier scene blocks taps.
    /// </summary>
    private IEnumerator StartAfter()
	{
        yield return null;

        PatchLoader2.Clean();

        PluginManager.Instance.InitAgreement( AgreementComplete );

        // Each count is read once before its loop, so the loop runs exactly that many release
        // calls.
        int nCnt = UIManager.GetLockInputCount();
		for( int i = 0; i < nCnt; ++i )
		{
			UIManager.SafeUnlockInput();
		}

		nCnt = PluginManager.Instance.GetLoadingCount();
		for( int i = 0; i < nCnt; ++i )
		{
			PluginManager.Instance.HideLoading();
        }

        yield return null;
    }

    private void AgreementComplete()
	{
		// The intro choice is read again here, after the agreement, and picks one of two
		// coroutines that both end in the title fade.
		bool bShowMovie = IntroInfo.IsShowIntroMovie();
		if( bShowMovie == true )
		{
			StartCoroutine( StartIntroAfter() );
		}
		else
		{
			StartCoroutine( StartNoIntroAfter() );
		}
    }

    /// <summary>
    /// After a 0.3 second pause, the title appears at once. ShowJust does not wait for the fade, so
    /// the EndShow branch runs the device registration request right away; the white-screen fade
    /// also starts.
    /// </summary>
    private IEnumerator StartNoIntroAfter()
	{
        yield return new WaitForSeconds( 0.3f );

        m_aniTitleImage.ShowJust();
        m_aniWhiteScreen.Show( false );
    }

    private IEnumerator StartIntroAfter()
	{
        if( D.L ) Debug.Log( "FirstScene: StartIntroAfter" );

        yield return new WaitForSeconds( 0.3f );

        // During the intro, a background tap calls OnSkipIntro. Once device registration succeeds,
        // the button is switched to OnTouchToStart.
        m_btnBackground.methodToInvoke = "OnSkipIntro";

        // Stores today's day of the month as the last play day and saves it before the movie
        // starts.
        System.DateTime dt = System.DateTime.Now;
        IntroInfo.ChangeLastPlayDay( dt.Day );
        IntroInfo.SaveIntroData();

        // When m_Intro invokes this callback, the title fades in through Show(true), and that
        // fade's EndShow continues the login flow.
        m_Intro.LoadStart(
            delegate()
			{
              m_aniTitleImage.Show(true);
            }
		);

        // The movie starts 0.1 seconds after loading begins, and the white-screen fade starts one
        // frame after that.
        yield return new WaitForSeconds( 0.1f );

        m_Intro.ShowStart();

        yield return null;

        m_aniWhiteScreen.Show( false );
	}

    /// <summary>
    /// Drives all three animations. Without these calls no fade advances and the EndShow that
    /// starts registration never fires.
    /// </summary>
    private void Update()
	{
		m_aniTitleImage.Update();
		m_aniWhiteScreen.Update();
		m_aniTouchToStart.Update();
    }

    private void OnHub2_device_registered()
    {
        if( D.L ) Debug.Log( "FirstScene: OnHub2_device_registered: state=" + Hub2Manager.Instance.state );

        // A bound or guest state arms tap-to-start. It then either clears the one-shot block left
        // by a notice or calls OnTouchToStart at once.
        if( Hub2Manager.Instance.state == Hub2Manager.LoginState.BINDED ||
			Hub2Manager.Instance.state == Hub2Manager.LoginState.GUEST )
		{
			m_btnBackground.methodToInvoke = "OnTouchToStart";
			m_tmTouchToStart.gameObject.SetActive( true );
			m_aniTouchToStart.Play();

			if( m_bBlockAutoStart == true )
			{
				m_bBlockAutoStart = false;
            }
            else
            {
                OnTouchToStart();
            }
		}
		else
		{
            if( D.L ) Debug.LogError( "OnHub2_device_registered: unknown state=" + Hub2Manager.Instance.state );

            // Other states still arm the prompt, so a tap can retry registration through
            // OnTouchToStart. The popup is chosen by priority: device block message, then a silent
            // block already consumed, then a generic error.
            m_btnBackground.methodToInvoke = "OnTouchToStart";
            m_tmTouchToStart.gameObject.SetActive( true );
            m_aniTouchToStart.Play();

            if ( DeviceBlock == true )
            {
                PopupCamera.InstantiateSimple( "#FirstScene_Notice_DeviceBlock" );
                DeviceBlock = false;
            }
            else if ( m_bBlockAutoStart == true )
            {
                m_bBlockAutoStart = false;
            }
            else
			{
				PopupCamera.InstantiateSimple( "#ErrorMsg" );
			}
		}
    }

    private void OnSkipIntro()
	{
        if( D.L ) Debug.Log( "OnSkipIntro" );

        // Clearing the button method makes further taps do nothing until the flow sets
        // OnTouchToStart.
        m_btnBackground.methodToInvoke = string.Empty;

        // Lowers the title animation's Max to 0.3 before Show(true), so the title animation runs
        // toward EndShow without waiting for the movie.
        m_aniTitleImage.Max = 0.3f;
		m_aniTitleImage.Show( true );
    }

    private void OnTouchToStart()
	{
        // A shown loading indicator means a login request is in flight, so repeated taps are
        // ignored until it is hidden.
        if( PluginManager.Instance.GetLoadingCount() > 0 )
		{
            if( D.L ) Debug.LogError( "OnTouchToStart: IsShowLoading" );
            return;
        }

        if( D.L ) Debug.Log( "OnTouchToStart: state=" + Hub2Manager.Instance.state );

        SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );

        // The prompt is hidden here. LoginFail and the failure branches bring it back when the
        // attempt ends.
        m_tmTouchToStart.gameObject.SetActive( false );

        if( Hub2Manager.Instance.state == Hub2Manager.LoginState.GUEST )
        {
			OnGuestLogin();
		}
		else if( Hub2Manager.Instance.state == Hub2Manager.LoginState.BINDED )
		{
			OnHubLogin();
		}
		else
		{
            // Any state other than guest or bound asks for device registration again and goes back
            // through OnHub2_device_registered.
            if( D.L ) Debug.LogError( "OnTouchToStart: device_registered try again" );

            Hub2Manager.Instance.Request_device_registered( delegate()
            {
                Hub2Manager.Instance.PrintCurrentInformation("Request_device_registered (OnTapToStart)");

                OnHub2_device_registered();
            } );
        }
    }

    private void OnGuestLogin()
	{
        // Same re-entry guard as OnTouchToStart, because this can be reached by automatic start as
        // well as a tap.
        if( PluginManager.Instance.GetLoadingCount() > 0 )
		{
            if( D.L ) Debug.LogError( "OnGuestLogin: count=" + PluginManager.Instance.GetLoadingCount() );
            return;
        }

        if( D.L ) Debug.Log( "OnGuestLogin" );

        PluginManager.Instance.ShowLoading();
        Hub2Manager.Instance.Request_guest(
			delegate()
			{
				Hub2Manager.Instance.PrintCurrentInformation( "Request_guest" );

                // If the guest request did not end in the GUEST state, the prompt comes back, the
                // loading indicator is hidden and a block or retry message appears. Login stops
                // here.
                if( Hub2Manager.Instance.state != Hub2Manager.LoginState.GUEST )
                {
                    m_tmTouchToStart.gameObject.SetActive( true );
                    PluginManager.Instance.HideLoading();

                    if( LoginBlock == true )
                    {
                        PopupCamera.InstantiateSimple( "#FirstScene_Notice_LoginBlock" );
                    }
                    else
                    {
                        PopupCamera.InstantiateSimple( "#LoginWaitFail" );
                    }
                    return;
                }

                // The guest uid string is parsed into the numeric HubUID, which is also used to
                // look up the user name.
                long lTmpUID = long.Parse( Hub2Manager.Instance.guestuid );
                UserInfo.HubUID = lTmpUID;
                UserInfo.HubID = Hub2Manager.Instance.GetHub2UserName( lTmpUID );

                TryLogin();
            } );
    }

    private void OnHubLogin()
	{
        if( PluginManager.Instance.GetLoadingCount() > 0 )
		{
            if( D.L ) Debug.LogError( "OnHubLogin: count=" + PluginManager.Instance.GetLoadingCount() );
            return;
        }

        if( D.L ) Debug.Log( "OnHubLogin" );

        PluginManager.Instance.ShowLoading();

        // Only a Success result goes on to TryLogin. Cancel ends quietly through LoginFail, and
        // any other result also shows a block or retry popup.
        Hub2Manager.Instance.Request_user(
            delegate(Hub2Manager.Result_Response_user result)
            {
                Hub2Manager.Instance.PrintCurrentInformation("Request_user: " + result);

                if (result == Hub2Manager.Result_Response_user.Success)
                {
                    UserInfo.HubUID = Hub2Manager.Instance.uid;
                    UserInfo.HubID = Hub2Manager.Instance.id;

                    // All three friend lists are emptied first, so each login rebuilds them
                    // instead of adding duplicates.
                    UserInfo.ListFriendInGame.Clear();
                    UserInfo.ListFriendNoGameHub.Clear();
                    UserInfo.ListFriendReceive.Clear();

                    // Received friend requests load first, then the friend list is split by
                    // game_friend. TryLogin runs only from the innermost callback.
                    Hub2Manager.Instance.Request_FriendsReceiveList(
                        delegate( List<FriendV2Receive> receive_list )
                        {
                            foreach( FriendV2Receive receive in receive_list )
                            {
                                UserInfo.ListFriendReceive.Add( receive );
                            }

                            Hub2Manager.Instance.Request_Friends(
                                delegate( bool success, List<Hub2Friend> friend_list )
                                {
                                    foreach( Hub2Friend friend in friend_list )
                                    {
                                        if( friend.game_friend == true )
                                            UserInfo.ListFriendInGame.Add( friend );
                                        else
                                            UserInfo.ListFriendNoGameHub.Add( friend );
                                    }

                                    TryLogin();
                                }
                            );
                        }
                    );
                }
                else if (result == Hub2Manager.Result_Response_user.Cancel)
                {
                    LoginFail("login dialog / cancel", false);
                }
                else
                {
                    LoginFail("login dialog / unknown, res=" + result, false);

                    if (LoginBlock == true)
                    {
                        PopupCamera.InstantiateSimple("#FirstScene_Notice_LoginBlock");
                        LoginBlock = false;
                    }
                    else
                    {
                        PopupCamera.InstantiateSimple("#LoginWaitFail");
                    }
                }
            }
		);
    }

    private void TryLogin()
	{
		// Shows the loading bar from zero and sends the first-data request. A failed send or an
		// unsupported device stops with a popup; otherwise patching starts with the server's patch
		// version and URL.
		m_tmLoading.gameObject.SetActive( true );
        m_imgLoadingFull.SetCustomMeshResizeBar( 0.0f );
        SetLoadingText( "#FirstScene_Loading_TryLogin" );

        SReqFirstData req = new SReqFirstData();
        PhpManager.Instance.SendSimple( req,
            delegate( bool success, SResFirstData res )
            {
                if( success == false )
                {
                    PopupCamera.InstantiateSimple( "#Error_ResFail" );
                    LoginFail( "SReqFirstData fail", false );
                    return;
                }

                if( res.m_bNotSupportDevice == true )
                {
                    PopupCamera.InstantiateSimple( "#Error_ResFail_NotSupportDevice" );
                    LoginFail( "SReqFirstData fail, not support device", false );
                    return;
                }

				StartCoroutine( PatchAfter(res) );
			}
		);
    }

    /// <summary>
    /// PatchLoader2.Load completes through a plain delegate, so this starts the coroutine that
    /// waits for the game data.
    /// </summary>
    private void TryLogin2()
    {
        StartCoroutine( TryLogin2After() );
    }

    private IEnumerator TryLogin2After()
    {
        // The loader's callback sets these flags, and the loop below polls loaded each frame.
        bool loaded = false;
        string result = null;

        PatchLoader2.LoadGameData(
            delegate(string res)
            {
                loaded = true;
                result = res;
            }
        );

        while (loaded == false)
        {
            yield return null;
        }

        // A null result reloads this scene from the start instead of going on without game data.
        if (result == null)
        {
            Application.LoadLevel("FirstScene");
            yield break;
        }

        GameData.LoadDataFromPatch(result);

        TryLogin3();
    }

    private void TryLogin3()
    {
        // Chain of four requests: hub session, login, optional device sync, then live sync. Each
        // success moves the loading bar up by one LOGIN2 step before LoginSuccessAfter.
        m_imgLoadingFull.SetCustomMeshResizeBar(UnityUtil.GetRatioInt(0, LOGIN2_MAX));
        SetLoadingText("#FirstScene_Loading_TryLogin");

        FishingReqHubSession reqHub = new FishingReqHubSession();
        PhpManager.Instance.SendRequest(reqHub,
            delegate( FishingResHubSession resHub )
            {
				// Return code -3 shows an app version popup whose button opens the server's update
				// URL. Code 201 shows maintenance, and any code that InstantiateErrorMsg reports
				// as an error also ends the attempt.
				if( resHub.m_iReturnCode == -3 )
				{
					PopupCamera popupFail = PopupCamera.Instantiate();
					popupFail.m_delegateHide = delegate( PopupCamera p )
					{
					};
					popupFail.m_delegateCommand = delegate( PopupCamera p, bool yes )
					{
                        PluginInfo.OpenURL( resHub.m_strUpdateUrl );
                        popupFail.Hide();
                    };

                    popupFail.m_textContents.LocalizedText = "#ErrorMsg_AppVersion";
                    popupFail.m_buttonYes.LocalizedText = "#Error_Done";
					popupFail.m_buttonNo.gameObject.SetActive( false );
					popupFail.Show();

					LoginFail( "FishingResHubSession fail: ReturnCode_Fail_AppVersion", false );
				}
				else if ( resHub.m_iReturnCode == 201 )
				{
					LoginFail( "FishingResHubSession fail: RETURN_FAIL_MAINTENANCE", false );
                    ShowMaintenance();
                }
				else if( PopupCamera.InstantiateErrorMsg(resHub) == true )
				{
					LoginFail( "FishingResHubSession fail: " + resHub.m_iReturnCode, false );
				}
				else
				{
					m_imgLoadingFull.SetCustomMeshResizeBar( UnityUtil.GetRatioInt( LOGIN2_RESHUB, LOGIN2_MAX ) );
					SetLoadingText( "#FirstScene_Loading_HubSession" );

                            // User data loads only after the hub session succeeds and before the
                            // login request is sent.
                            UserInfo.Instance.Load();

                            KontagentWrapper.StartSession(PluginCommonSetting.IsShowKontagentLog);
                            KontagentWrapper.SendDeviceInfomation();

					FishingReqLogin reqLogin = new FishingReqLogin();
					PhpManager.Instance.SendRequest( reqLogin,
						delegate( FishingResLogin resLogin )
						{
							if( PopupCamera.InstantiateErrorMsg( resLogin ) == true )
							{
								LoginFail( "FishingReqLogin fail: " + resLogin.m_iReturnCode, false );
							}
							else
							{
								m_imgLoadingFull.SetCustomMeshResizeBar( UnityUtil.GetRatioInt( LOGIN2_RESLOGIN, LOGIN2_MAX ) );
								SetLoadingText( "#FirstScene_Loading_Login" );

								QuestInfo.Instance.Load();
								AchievementInfo.AddAchievementFromLocal();

								// With no local save data, a device sync is forced even if the
								// server did not ask for one.
								if( UserInfo.FirstLogin == true ) // 데이터가 없음
								{
									if( D.L ) Debug.LogError( "not found save file, need SyncDevice" );
									resLogin.m_bNeedSyncDevice = true;
								}

								if( resLogin.m_bNeedSyncDevice == true )
								{
									FishingReqSyncDevice reqSyncDevice = new FishingReqSyncDevice();
									PhpManager.Instance.SendRequest( reqSyncDevice,
										delegate( FishingResSyncDevice resSyncDevice )
										{
											// Sync failures here use LoginFail with a message
											// popup. The prompt comes back when that popup is
											// closed.
											if( resSyncDevice.IsReturnFail == true )
											{
												LoginFail( "FishingResSyncDevice: " + resSyncDevice.m_iReturnCode, true );
											}
											else
											{
												m_imgLoadingFull.SetCustomMeshResizeBar( UnityUtil.GetRatioInt( LOGIN2_RESDEVICE, LOGIN2_MAX ) );
												SetLoadingText( "#FirstScene_Loading_SyncDevice" );

												FishingReqSyncLive reqSyncLive = new FishingReqSyncLive();
												PhpManager.Instance.SendRequest( reqSyncLive,
													delegate( FishingResSyncLive resSyncLive )
													{
														if( resSyncLive.IsReturnFail == true )
														{
															LoginFail( "FishingResSyncLive: " + resSyncLive.m_iReturnCode, true );
														}
														else
														{
															m_imgLoadingFull.SetCustomMeshResizeBar( UnityUtil.GetRatioInt( LOGIN2_RESLIVE, LOGIN2_MAX ) );
															SetLoadingText( "#FirstScene_Loading_SyncLive" );

															LiveServiceInfo.Swap();

															StartCoroutine( LoginSuccessAfter() );
														}
													}
												);
											}
										}
									);
								}
								else
								{
									// In the branch without device sync, a live sync failure is
									// handled here instead of in LoginFail. It restores the prompt
									// only if the blink animation is playing, hides the loading
									// indicator and shows the retry message.
									FishingReqSyncLive reqSyncLive = new FishingReqSyncLive();
									PhpManager.Instance.SendRequest( reqSyncLive,
										delegate( FishingResSyncLive resSyncLive )
										{
											if( resSyncLive.IsReturnFail == true )
											{
												if( m_aniTouchToStart.IsPlay == true )
												{
													m_tmTouchToStart.gameObject.SetActive( true );
												}
												PluginManager.Instance.HideLoading();
                                                PopupCamera.InstantiateSimple( "#LoginWaitFail" );
                                            }
											else
											{
												m_imgLoadingFull.SetCustomMeshResizeBar( UnityUtil.GetRatioInt( LOGIN2_RESLIVE, LOGIN2_MAX ) );
												SetLoadingText( "#FirstScene_Loading_SyncLive" );

												// Both branches run LiveServiceInfo.Swap before the
												// same success coroutine.
												LiveServiceInfo.Swap();

												StartCoroutine( LoginSuccessAfter() );
											}
										}
									);
								}
							}
						}
					);
				}
			}
		);
    }

    private IEnumerator LoginSuccessAfter()
    {
        yield return null;

        // The loading bar is filled and the saved tutorial step becomes the current step before
        // the event records below adjust it.
        m_imgLoadingFull.SetCustomMeshResizeBar( UnityUtil.GetRatioInt( LOGIN2_MAX, LOGIN2_MAX ) );
        UserInfo.eCurrInGameTutorial = UserInfo.Instance.GetInGameTutorial();

        // A finished tutorial is reset to casting, and every sub-tutorial goes back to its first
        // stage.
        if( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.End )
        {
            UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
            UserInfo.eCurrInGameCastingTut = UserInfo.InGameCastingTutorial.Summary;
            UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Summary;
            UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.EnterShop;
            UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Start;
            UserInfo.eCurrInGamePowerZoneTut = UserInfo.InGamePowerZoneTutorial.Start;
            UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Introduce;

            // For each InGameTutorialV2 name from 0 up to Max, RemoveFirstEnter repeats until it
            // returns false, so duplicate first-enter records of one name are also removed.
            int nStart = 0;
            int nMax = (int)UserInfo.InGameTutorialV2.Max;
            while( nStart < nMax )
            {
                string strName = ( (UserInfo.InGameTutorialV2)nStart ).ToString();
                while( UserInfo.Instance.RemoveFirstEnter( strName ) == true )
                {}

                ++nStart;
            }
        }
        else if( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameReeling )
        {
			// The reeling step gets the same reset as a finished tutorial, starting over from
			// casting.
			UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
			UserInfo.eCurrInGameCastingTut = UserInfo.InGameCastingTutorial.Summary;
			UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Summary;
			UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.EnterShop;
			UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.Start;
			UserInfo.eCurrInGamePowerZoneTut = UserInfo.InGamePowerZoneTutorial.Start;
			UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Introduce;

			int nStart = 0;
			int nMax = (int)UserInfo.InGameTutorialV2.Max;
			while( nStart < nMax )
			{
				string strName = ( (UserInfo.InGameTutorialV2)nStart ).ToString();
				while( UserInfo.Instance.RemoveFirstEnter( strName ) == true )
				{}

				++nStart;
			}
		}

        // Completed events can only move the step forward, by comparing enum values as integers.
        // For example, "EV_TUT_C_4" raises a lower step to InGamePowerZone, and a later
        // "EV_TUT_C_A" sets InGameTutorialEnd and stops the loop. The break happens only when that
        // raise actually takes place.
        foreach (FishingKeyValue kv in UserInfo.Data.m_listEventComplete)
        {
            if (D.L) Debug.Log("[Event] : " + kv.m_strID);

            if (kv.m_strID == "EV_TUT_C_A")
            {
                if ((int)UserInfo.eCurrInGameTutorial < (int)UserInfo.InGameTutorialV2.InGameTutorialEnd)
                {
                    UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameTutorialEnd;
                    break;
                }
            }
            else if (kv.m_strID == "EV_TUT_C_5")
            {
                if ((int)UserInfo.eCurrInGameTutorial < (int)UserInfo.InGameTutorialV2.InGameTutorialEnd)
                {
                    UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameTutorialEnd;
                    break;
                }
            }
            else if (kv.m_strID == "EV_TUT_C_4")
            {
                if ((int)UserInfo.eCurrInGameTutorial < (int)UserInfo.InGameTutorialV2.InGamePowerZone)
                {
                    UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGamePowerZone;
                }
            }
            else if (kv.m_strID == "EV_TUT_C_3")
            {
                if ((int)UserInfo.eCurrInGameTutorial < (int)UserInfo.InGameTutorialV2.InGameJerking)
                {
                    UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameJerking;
                }
            }
            else if (kv.m_strID == "EV_TUT_1")
            {
                if ((int)UserInfo.eCurrInGameTutorial < (int)UserInfo.InGameTutorialV2.InGameEquip)
                {
                    UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameEquip;
                }
            }
        }

        // Event and friend data are set up only after the tutorial step is final.
        EventInfo.Init();

        if (D.L) Debug.Log( "UserInfo.eCurrInGameTutorial : " + UserInfo.eCurrInGameTutorial );

        FriendInfo.Instance.Init();

        // With Facebook auth, the retry-counted auth runs before LoginComplete; otherwise the flow
        // goes straight to LoginComplete.
        if( Hub2Manager.Instance.IsFacebookAuth == true )
		{
			GetFacebookAuth();
		}
		else
		{
            LoginComplete();
        }

    }

    private IEnumerator PatchAfter( SResFirstData res )
	{
        // A default base URL is used unless the server sends a non-empty m_strPatchURL.
        string server_version = res.m_strPatchVersion;
        string server_url = "http://cdn.fishing.example/";
        if ( res.m_strPatchURL.Length > 0 )
            server_url = res.m_strPatchURL;

        // The progress text starts at 0% and the patch folder is made before any read or write.
        SetLoadingText( string.Format( "{0} {1:#0}%", Localization.Get( "#FirstScene_Downloading" ), 0 ) );

        Directory.CreateDirectory( Application.persistentDataPath + "/patch/" );

        string client_version = string.Empty;
        bool is_latest = false;
        // A missing or unreadable ver.txt leaves is_latest false, so the manifest check runs in
        // full.
        try
        {
            client_version = File.ReadAllText( Application.persistentDataPath + "/patch/ver.txt" );
            if ( client_version == server_version )
                is_latest = true;
        }
        catch ( System.Exception )
        {}

        if ( is_latest == false )
        {
            if ( D.L ) Debug.LogWarning( "Patch Version: Not Match, c=" + client_version + ", s=" + server_version );

            // Files come from base URL + version + a fixed "/android/" path, with the manifest in
            // hash.txt.
            string platform = "/android/";
            string url = server_url + server_version + platform;

            WWW web_list = new WWW( url + "hash.txt" );
            yield return web_list;
            if ( web_list.error != null )
            {
                LoginFail("hash.txt: download fail, " + web_list.error, true);
                yield break;
            }

            Dictionary<string, PatchInfo> dic_web = new Dictionary<string, PatchInfo>();
            dic_web = PatchInfo.Decode(web_list.text);

            Dictionary<string, PatchInfo> dic_local = new Dictionary<string, PatchInfo>();
            // A missing or unparsable local manifest counts as empty, so every listed file is
            // downloaded.
            try
            {
                string text = File.ReadAllText(Application.persistentDataPath + "/patch/hash.txt");
                dic_local = PatchInfo.Decode(text);
            }
            catch (System.Exception)
            {
                dic_local.Clear();
            }

            int total_size = 0;
            Dictionary<string, PatchInfo> dic_need = new Dictionary<string, PatchInfo>();
            // A file is needed when it is missing locally or its size or hash differs, and only
            // needed sizes go into total_size. For web A(100,h1), B(200,h2) against local
            // A(100,h1), B(200,hX), only B is fetched and total_size is 200.
            foreach ( KeyValuePair<string,PatchInfo> kv in dic_web )
            {
                if ( false == dic_local.ContainsKey( kv.Key ) )
                {
                    dic_need[kv.Key] = kv.Value;
                    total_size += kv.Value.size;
                }
                else
                {
                    PatchInfo ploc = dic_local[kv.Key];
                    PatchInfo pweb = kv.Value;
                    if ( ploc.size != pweb.size || ploc.hash != pweb.hash )
                    {
                        dic_need[kv.Key] = pweb;
                        total_size += kv.Value.size;
                    }
                }
            }

            // Only ReachableViaLocalAreaNetwork counts as Wi-Fi. On other networks, more than 1024
            // bytes to fetch needs the user's consent.
            bool is_wifi = UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork;
            if ( is_wifi == false && total_size > 1024 )
            {
                PluginInfo.HideIndicator();

                bool wait = true;
                bool ok = false;

                string str_total_size = string.Empty;
                // Integer division truncates the size, so 500000 bytes shows as "488 KB" and
                // 1500000 as "1 MB".
                if( total_size < 1048576 )
                {
                    str_total_size = string.Format( "{0} KB", ( total_size / 1024 ) );
                }
                else
                {
                    str_total_size = string.Format( "{0} MB", ( total_size / 1048576 ) );
                }
                
                PopupCamera popup_wait = PopupCamera.Instantiate();
                if( Localization.IsDE == true || Localization.IsFR == true )
                {
                    popup_wait.m_textTitle.lineSpacing = 0.75f;
                }
                popup_wait.m_textTitle.LocalizedText = "#FirstScene_Download_Q_Title";
                popup_wait.m_textContents.LocalizedText = Localization.Get( "#FirstScene_Download_Q", str_total_size );
                popup_wait.m_buttonYes.LocalizedText = "#Error_Done";

                // The popup callback ends the wait loop below. A No answer stops the patch through
                // LoginFail without an error popup.
                popup_wait.m_delegateCommand = delegate( PopupCamera p, bool yes)
                {
                    wait = false;
                    ok = yes;
                    popup_wait.Hide();
                };
                popup_wait.Show();

                while ( wait )
                {
                    yield return null;
                }

                if ( ok == false )
                {
                    LoginFail( "download cancel", false );
                    yield break;
                }

                PluginInfo.ShowIndicator();
            }

            // Progress is (current file progress + files done) / files needed. With 4 files, 2
            // done and the third half loaded, that gives (0.5+2)/4 = 0.625, shown as 62%. When
            // nothing is needed, the loop never runs.
            float count = 0;
            float total_progress = (float)dic_need.Count;

            foreach ( KeyValuePair<string, PatchInfo> kv in dic_need )
            {
                PatchInfo patch = kv.Value;

                WWW web_file = new WWW(url + patch.name);
                while ( false == web_file.isDone )
                {
                    float ratio = ( web_file.progress + count ) / total_progress;

                    m_imgLoadingFull.SetCustomMeshResizeBar( ratio );
                    SetLoadingText( string.Format( "{0} {1:#0}%", Localization.Get( "#FirstScene_Downloading" ), (int)( ratio * 100.0f ) ) );

                    yield return null;

                    // The error is checked after each frame yield, so a failed download stops the
                    // patch with a popup.
                    if ( web_file.error != null )
                    {
                        LoginFail( patch.name + ": download fail, " + web_file.error, true );
                        yield break;
                    }
                }

                count++;

                // A file is accepted only if its byte count matches the manifest and its MD5, as
                // uppercase hex, equals the manifest hash string exactly.
                if ( web_file.bytes.Length != patch.size )
                {
                    LoginFail( patch.name + ": " + web_file.bytes.Length + " != " + patch.size, true);
                    yield break;
                }

                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] md5_bin = md5.ComputeHash( web_file.bytes );
                string web_hash = string.Empty;
                foreach ( byte b in md5_bin )
                {
                    web_hash += b.ToString("X2");
                }

                if ( web_hash != patch.hash )
                {
                    LoginFail( patch.name + ": " + web_hash + " != " + patch.hash, true );
                    yield break;
                }

                // Each file is written and then recorded in the local manifest, which is saved
                // again at once, so a stopped download keeps the files already verified.
                string path = Application.persistentDataPath + "/patch/" + patch.name;
                File.WriteAllBytes( path, web_file.bytes );

                dic_local[patch.name] = patch;
                {
                    string text = PatchInfo.Encode( dic_local );
                    File.WriteAllText(Application.persistentDataPath + "/patch/hash.txt", text);
                }
            }

            // ver.txt is written only after every needed file is stored, so a stopped run checks
            // the manifest again next time.
            File.WriteAllText(Application.persistentDataPath + "/patch/ver.txt", server_version);
        }

        m_imgLoadingFull.SetCustomMeshResizeBar( 1.0f );
        SetLoadingText( "#FirstScene_Loading_DownLoadComplete" );

        yield return null;

        // The patch loader is cleared and loaded again. Its progress moves the bar, and its
        // completion continues to TryLogin2.
        PatchLoader2.Clean();
        PatchLoader2.Load(
            (PopupDelegateAction) delegate()
            {
                TryLogin2();
            },
			(PopupDelegateProcress) delegate( float fValue )
			{
				m_imgLoadingFull.SetCustomMeshResizeBar( fValue );
			}
        );
    }

	/// <summary>
	/// 페북 연동 카운트 파일 삭제
	/// </summary>
	private void DeleteFBAuthCntFile()
	{
		// A failure to delete the retry counter file is only logged; the caller carries on either
		// way.
		try
		{
			if( File.Exists( Hub2Manager.Instance.m_strRetryCntPath ) == true )
			{
				File.Delete( Hub2Manager.Instance.m_strRetryCntPath );
			}
		}
		catch( System.Exception ex )
		{
            if( D.L ) Debug.LogError( "Exception ex : " + ex.ToString() );
			return;
		}
	}

	/// <summary>
	/// LoginComplete를 시작하기 전에 미리 GetFacebookAuth를 한다.
	/// </summary>
	private void GetFacebookAuth()
	{
		// A retry counter kept in a file limits the auth attempts. If the file text does not
		// parse, TryParse sets the count to 0. For a maximum of 3, a stored "3" is raised to 4 and
		// written back; the next run sees 4 > 3, deletes the file, sets the connect guide flag and
		// skips auth.
		try
		{
			string path = Hub2Manager.Instance.m_strRetryCntPath;

			if( File.Exists( path ) == true )
			{
				string txt = File.ReadAllText(path);
				int.TryParse( txt, out Hub2Manager.Instance.m_iCallFBAuthCount );
			}

			if( Hub2Manager.Instance.m_iCallFBAuthCount > Hub2Manager.Instance.m_iFBRetryMax )
			{
				DeleteFBAuthCntFile();

				Hub2Manager.Instance.m_bFBConnectGuide = true;
				LoginComplete();
			}
			else
			{
				Hub2Manager.Instance.m_iCallFBAuthCount++;

				File.WriteAllText( path, "" + Hub2Manager.Instance.m_iCallFBAuthCount );

                if( D.L ) Debug.LogWarning( "GetFacebookAuth : " + Hub2Manager.Instance.fb_id + ", CallFBAuthCount : " + Hub2Manager.Instance.m_iCallFBAuthCount );

				// The success and skip callbacks both continue to LoginComplete, so the login
				// never stops here.
				Hub2Manager.Instance.GetFacebookAuth(
					delegate()
					{
						if( D.L ) Debug.LogWarning( "GetFacebookAuth After. Call LoginComplete" );

						LoginComplete();
					},
					delegate()
					{
						if( D.L ) Debug.LogWarning( "GetFacebookAuth Skip" );

						LoginComplete();
					}
				);
			}
		}
		catch( Exception ex )
		{
            if( D.L ) Debug.LogError( "Exception ex : " + ex.ToString() );
			LoginComplete();
			return;
		}
	}

	/// <summary>
	/// UIHubCamera_Connect.cs가 닫혀질때 처리 될 델리게이트
	/// 연동을 했으면 GetFacebookAuth()를 호출하고, 연동을 하지 않았으면 연동 상태(Hub2Manager.Instance.IsFB_FriendPermission)를 false로 셋팅한다.
	/// </summary>
	/// <param name="isConnect">연동여부</param>
	private void DelegateEditFacebookClose( bool isConnect )
	{
		// With isConnect, auth is requested and LoginComplete runs only on success; the skip
		// callback returns without going on. Without isConnect, both permission flags are cleared
		// and the flow continues.
		if( isConnect == true )
		{
			Hub2Manager.Instance.GetFacebookAuth
			(
				delegate()
				{
					LoginComplete();
				},
				delegate()
				{
					return;
				}
			);
		}
		else
		{
			Hub2Manager.Instance.IsFB_FriendPermission = false;
            Hub2Manager.Instance.IsFB_UploadPermission = false;
			LoginComplete();
		}
	}

	private void LoginComplete()
	{
        // Last step before leaving. Everything from here on runs in GoMainAfter.
        SetLoadingText( "#FirstScene_Loading_Complete" );
        StartCoroutine( this.GoMainAfter() );
	}

    private IEnumerator GoMainAfter()
    {
        // Plugins start up, then fonts load again from patched data and the locale is reapplied,
        // each step followed by a 0.1 second wait.
        PluginManager.Instance.Init();

        yield return new WaitForSeconds( 0.1f );

        LocalizationData.LoadFontFromPatch();
        Localization.SetLocale(Localization.currentLanguage, true);
        yield return new WaitForSeconds( 0.1f );

        // Loading indicators are hidden until none are left so the popups can be used. The
        // coroutine then waits until the notice chain clears m_bBlockGoToMainTitle.
        if ( ServerNotice.Count > 0 )
        {
            while ( PluginManager.Instance.GetLoadingCount() > 0 )
            {
                PluginManager.Instance.HideLoading();
            }

            m_bBlockGoToMainTitle = true;
            ShowServerNotice();
            while ( m_bBlockGoToMainTitle )
            {
                yield return null;
            }
        }

        // The daily bonus popup blocks the same way, and its close callback clears the flag.
        if ( UserInfo.LastLoginRes.m_bDailyBonus == true )
        {
            while ( PluginManager.Instance.GetLoadingCount() > 0 )
            {
                PluginManager.Instance.HideLoading();
            }

            m_bBlockGoToMainTitle = true;
            PopupDailyBonus2Camera.Show(
                delegate()
                {
                    m_bBlockGoToMainTitle = false;
                }
            );
            while ( m_bBlockGoToMainTitle )
            {
                yield return null;
            }
        }

        LoadingCamera.BringIn( false );
        yield return new WaitForSeconds( 0.3f );
        try
        {
            // The run folder is emptied by deleting it recursively and making it again. If the
            // delete throws, for example because the folder is missing, the folder is simply
            // created.
            Directory.Delete( Application.temporaryCachePath + "/run", true );
            Directory.CreateDirectory( Application.temporaryCachePath + "/run" );
        }
        catch ( System.Exception )
		{
            Directory.CreateDirectory( Application.temporaryCachePath + "/run" );
        }

        // The notice display is started for this user's hub uid just before the main scene loads.
        PluginManager.Instance.InitMercury();
        PluginManager.Instance.Mercury.showForNotice( UserInfo.HubUID.ToString() );

        UnityScene.GoMain();
    }

    /// <summary>
    /// Hides the loading bar, resets it, and hides one loading indicator. The tap prompt comes back
    /// only if its blink animation is playing: after the error popup closes when showmsg is set, or
    /// at once otherwise.
    /// </summary>
    private void LoginFail( string log, bool showmsg )
    {
        if( D.L ) Debug.LogError( "LoginFail: log=" + log + ", msg=" + showmsg );

        m_tmLoading.gameObject.SetActive( false );
        m_imgLoadingFull.SetCustomMeshResizeBar( 0.0f );
		PluginManager.Instance.HideLoading();

        if ( showmsg == true )
        {
			PopupCamera popup = PopupCamera.InstantiateSimple("#Error_ResIsNull");
			popup.m_delegateCommand = delegate( PopupCamera a, bool b )
			{
				popup.Hide();
				if( m_aniTouchToStart.IsPlay == true )
				{
					m_tmTouchToStart.gameObject.SetActive( true );
				}
			};
        }
        else
        {
			if( m_aniTouchToStart.IsPlay == true )
			{
				m_tmTouchToStart.gameObject.SetActive( true );
			}
        }
    }

    /// <summary>
    /// Shows one queued notice at a time. Each popup's close calls this again, and an empty queue
    /// ends the chain through a delayed flag clear.
    /// </summary>
    private void ShowServerNotice()
    {
        if ( ServerNotice.Count <= 0 )
        {
            StartCoroutine(ShowServerNoticeEndAfter());
        }
        else
        {
            string strMsg = ServerNotice[0];
            ServerNotice.RemoveAt(0);

            if (D.L)
            {
                Debug.LogError("msg=" + strMsg);
            }

            if (strMsg.IndexOf("http://") != 0)
            {
                PopupTTFCamera.Show( "#FirstScene_Notice", strMsg, (PopupDelegateAction)delegate(){ ShowServerNotice(); });
            }
            else
            {
                PopupNoticeCamera popup_notice = PopupNoticeCamera.Instantiate();
                popup_notice.m_delegateCommand = delegate(PopupNoticeCamera p, bool yes)
                {
                    p.Hide();
                    ShowServerNotice();
                };
				// Checking the box stores today's date under "FirstSceneNotice", and unchecking
				// stores an empty string.
				popup_notice.m_delegateCheckBox = delegate( PopupNoticeCamera popup, bool isCheck )
				{
					if( isCheck == true )
					{
						UserInfo.Instance.AppendEvent( "FirstSceneNotice", System.DateTime.Today.ToString() );
					}
					else
					{
						UserInfo.Instance.AppendEvent( "FirstSceneNotice", string.Empty );
					}
				};

				popup_notice.m_textTitle.LocalizedText = "#FirstScene_Notice";
				// Contents stay empty here because the message is passed to Show below.
				popup_notice.m_textContents.Text = string.Empty;
				// 다시는 보지 않습니다.
				popup_notice.m_textCheckBoxDesc.LocalizedText = "#FirstScene_NotLookBack";


				// A stored date that equals today (a difference of 0 days) skips the popup and
				// moves on. A date from yesterday gives -1, so the popup is shown.
				string str = UserInfo.GetFirstEnter( "FirstSceneNotice" );
				bool bShowPopup = true;
				if ( str != null && str != string.Empty )
				{
					double fDays = Convert.ToDateTime( str ).Subtract( DateTime.Today ).TotalDays;
					bShowPopup = ( fDays == 0 ) ? false : true;
				}

                if ( bShowPopup )
				{
					popup_notice.Show(strMsg);
				}
				else
				{
					ShowServerNotice();
				}
			}
        }
    }

    private IEnumerator ShowServerNoticeEndAfter()
    {
        // The 0.3 second delay after the last notice comes before GoMainAfter may go on.
        yield return new WaitForSeconds(0.3f);
        m_bBlockGoToMainTitle = false;
    }




    private void ShowMaintenance()
    {
        // Maintenance popup with a detail button, whose head is moved to layer 8 recursively.
        PopupCamera popup_notice = PopupCamera.InstantiateSimple( "#ErrorMsg_201" );
        popup_notice.m_buttonYes.LocalizedText = "#Error_Detail";
        UnityUtil.SetLayerRecursively( popup_notice.m_tmHead, 8 );

        popup_notice.m_delegateCommand = delegate(PopupCamera popup, bool yes)
        {
            // The detail button opens the notice display and leaves the popup open, while the
            // other answer closes it.
            if( yes == true )
            {
                if (D.L) Debug.Log("forced show mercury");
                PluginManager.Instance.InitMercury();
                PluginManager.Instance.Mercury.forcedShowForNotice( UserInfo.HubUID.ToString() );                
            }
            else
            {
                popup_notice.Hide();
            }
        };
    }
}
