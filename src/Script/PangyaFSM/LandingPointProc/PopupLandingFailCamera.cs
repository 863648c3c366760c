/*
 * Shows the landing-fail popup after a fish gets away: a star row, the fish name and length, paged
 * NPC talk, and shop, retry and give-up buttons. Every choice the user makes is reported through
 * one LandingFailEvent delegate. Create instantiates the prefab and Awake sets the static
 * Instance. Start lays out the corners, builds three slide animations and deactivates the object,
 * so callers set the public fish fields and then call Show. Show fills the content and pushes the
 * camera. It then starts the slide-in after 0.5 s, or on one path first requests the EV_RETRY
 * event reward. Hide reverses this. ShowUnderWater and HideUnderWater drive a render-texture scale
 * animation that Update advances, with focus sprites blinking while it is idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupLandingFailCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it refers to the most recently awakened popup.
	/// </summary>
	public static PopupLandingFailCamera Instance = null;

	public delegate void DelegateLandingFailEvent( LandingFailEvent evt );

	/// <summary>
	/// Assigned by Show and cleared by HideAfter after it sends Hide; the button handlers invoke it
	/// directly, so they depend on Show having run.
	/// </summary>
	public DelegateLandingFailEvent m_delegateEvent;

	public Camera m_cam;

	public Transform m_tmLeftBottom;
	public Transform m_tmRightBottom;

	public SpriteRoot[] m_imgStars;				// 별 이미지

	public SpriteText m_textFail;				// 실패 타이틀 문구
	public SpriteText m_textFishName;			// 물고기 이름
	public SpriteText[] m_textFishLength;		// 물고기 길이
	public SpriteText m_textNpcTalk;			// NPC 대사
	public SpriteText m_textCurrDescNo;			// 현재 몇번째 대사인지 (대사가 2개 이상일 때만 표시)
	public SpriteRoot m_imgTalkBG;				// 대사배경 (길이에 따라 + - 필요)

	// 왼쪽아래 컨테이너
	public GameObject m_objBtnForRetry;			// 다음 대사 넘기기 버튼 (대사가 2개 이상일 때만 표시)
	public UIButton m_buttonNextDesc;
	public UIButton m_buttonPrevDesc;

	// 오른쪽 컨테이너
	public UIButton m_buttonDummy;
	public GameObject m_buttonParent;
	public UIButton m_btnShop;					// 상점 버튼
	public UIButton m_btnRetry;					// 재도전 버튼
	public SpriteText m_textRetryPrice;			// 재도전시 캐쉬가격
	public UIButton m_btnGiveUp;				// 그만하기 버튼

	public PackedSprite m_spriteLeftFocus;		// 왼쪽아래 카메라 포커스 이미지
	public PackedSprite m_spriteRightFocus;		// 오른쪽 카메라 포커스 이미지

	public PackedSprite m_spriteOutlineQuater;

	public Transform m_tmRT;
	public Renderer m_rendererRT;

	TimeAnimation m_aniLeft;
	TimeAnimation m_aniRight;
	TimeAnimation m_aniRightButtons;

	bool m_bShow = false;

	/// <summary>
	/// These fields are inputs that Show reads, so callers set them before calling it.
	/// </summary>
	public string m_strFishID;
	public float m_fFishLen;
	public int m_iFishStar;
	public bool m_bRetry;
	bool bBoss = false;
	public bool m_bBig = false;
	public bool m_bNewfish = false;
	public bool m_bNewRecord = false;
	public bool m_bSpecial = false;
	public TargetFishInfo.LineBreakReason m_eLineBreakReason = TargetFishInfo.LineBreakReason.None;

	/// <summary>
	/// The retry price is kept in a BCryptInt and read through the property below; Show sets it
	/// when retry is offered.
	/// </summary>
	BCryptInt __iRetryPrice = new BCryptInt(true);
	private int m_iRetryPrice
	{
		get		{ return __iRetryPrice.val; }
		set		{ __iRetryPrice.val = value; }
		}

	public int RetryPrice	{ get { return m_iRetryPrice; } }

	/** 인앱 추천 타입 */
	public RECOMMEND_IN_APP_TYPE m_eRecommandInAppType = RECOMMEND_IN_APP_TYPE.None;

	public bool m_bBoss
	{
		get	{ return bBoss; }
		set { bBoss = value;
			if ( D.L ) Debug.LogWarning( "bBoss : " + bBoss );
		}
		}

	public Camera GetCamera()
	{
		return m_cam;
	}

	public void OnEscape()
	{
	}

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void Start()
	{
		UnityUtil.CheckRenderCamera( this, m_cam );

		UnityUtil.SetButtonScript(this);
		m_btnShop.transitions	= UnityUtil.DefaultButtonAnimation();
		m_btnRetry.transitions	= UnityUtil.DefaultButtonAnimation();
		m_btnGiveUp.transitions	= UnityUtil.DefaultButtonAnimation();

		Vector3 vec = Vector3.zero;

		// Half the width of the orthographic view; for example, size 100 and aspect 1.5 put the
		// left anchor at x -150 and the right anchor at x +150.
		float fSizeX = m_cam.orthographicSize * m_cam.aspect;

		vec = m_tmLeftBottom.localPosition;
		vec.x = -fSizeX;
		vec.z = 50.0f;
		m_tmLeftBottom.localPosition = vec;

		vec = m_tmRightBottom.localPosition;
		vec.x = fSizeX;
		vec.z = 50.0f;
		m_tmRightBottom.localPosition = vec;

		m_textNpcTalk.Text = string.Empty;

		if ( !Localization.IsKO )
		{
			m_textFail.lineSpacing = 0.8f;
		}
		else
		{
			m_textFail.lineSpacing = 1.1f;
		}

		m_textFail.LocalizedText = "#LandingFail_Fail";
		m_textFail.UpdateCamera();

		UnityUtil.SetQuarterImageToCircle( m_spriteOutlineQuater );

		// Each animation eases its x coordinate over 0.5 s with ExponentialOut between two fixed
		// values, for example -205 and -66.666 for the left container.
		m_aniLeft	= new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani){
			Vector3 vecPos = m_tmLeftBottom.localPosition;
			vecPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1.0f, -205.0f, -66.666f);
			m_tmLeftBottom.localPosition = vecPos;
		} );
		m_aniLeft.HideJust();

		m_aniRight	= new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani){
			Vector3 vecPos = m_tmRightBottom.localPosition;
			vecPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1.0f, 266.6666f, 66.666f);
			m_tmRightBottom.localPosition = vecPos;
		} );
		m_aniRight.HideJust();

		m_aniRightButtons = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani){
			Vector3 vecPos = m_buttonParent.transform.localPosition;
			vecPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1.0f, 66.6666f, -4.5f);
			m_buttonParent.transform.localPosition = vecPos;
		} );
		m_aniRight.HideJust();

		m_eRenderTextureAni = RenderTextureAni.Invalid;

		m_tmRT.localPosition = new Vector3( 40.0f, 0.0f, 0.0f );

		// Deactivating here stops Update until Show reactivates the object.
		gameObject.SetActive( false );
	}

	void Update()
	{
		m_aniLeft.Update();
		m_aniRight.Update();
		m_aniRightButtons.Update();

		AnimateRenderTexture();

		PopupPriorityManager.Update();
	}

	public void Show( DelegateLandingFailEvent func )
	{
		string strFishID = m_strFishID;
		float fFishLen = m_fFishLen;
		int iStar = m_iFishStar;
		bool bRetry = m_bRetry;

		// m_bShow blocks a second Show until Hide clears it.
		if ( m_bShow == true )
		{
			if ( D.L ) Debug.LogWarning( "already show" );
			return;
		}
		m_bShow = true;
		gameObject.SetActive( true );

		// The stars are centred. With 3 stars, fTotal is 16.5, so they sit at x -8.25, 0 and 8.25.
		// Stars past the count keep the 8.25 spacing and go to layer 14.
		float x = 8.25f;
		float fTotal = (iStar-1) * x;
		float xx = -(fTotal / 2);
		for ( int i = 0; i < m_imgStars.Length; ++i )
		{
			m_imgStars[i].gameObject.layer = ( (i < iStar) ? 13 : 14 );

			Vector3 vecPos = m_imgStars[i].transform.localPosition;
			vecPos.x = xx + (i * x);
			m_imgStars[i].transform.localPosition = vecPos;
		}

		m_textFishName.LocalizedText = strFishID;

		string strText = Localization.GetLengthOfFish( fFishLen );
		foreach ( SpriteText text in m_textFishLength )
		{
			text.Text = strText;
		}

		m_iDescNo = 0;

		// Show empties the page list and resets the index, so each Show starts on the first page.
		if ( null == m_listDescTag ) m_listDescTag = new List<string>();
		m_listDescTag.Clear();

		// 마음속의 소리 (상태에 따른 NPC 대화 내용)
		string strStateComment = string.Empty;
		// A None reason leaves the comment empty, and that empty string is still added as a page
		// below.
		if ( m_eLineBreakReason == TargetFishInfo.LineBreakReason.TensionLow )
		{
			strStateComment = Localization.Get("#LandingFail_NPCMSG_01");
		}
		else if ( m_eLineBreakReason == TargetFishInfo.LineBreakReason.TensionHigh )
		{
			strStateComment = Localization.Get("#LandingFail_NPCMSG_02");
		}
		else if ( m_eLineBreakReason == TargetFishInfo.LineBreakReason.MaxLineLength )
		{
			strStateComment = Localization.Get("#LandingFail_NPCMSG_03");
		}
		else if ( m_eLineBreakReason == TargetFishInfo.LineBreakReason.None )
		{
		}
		else if ( D.L ) Debug.LogError( "PopupLandingFailCamera.Show: reason unknown: " + m_eLineBreakReason );
		// While the tutorial is unfinished, no pages are built; SetNpcTalkText then clears the
		// talk text.
		if ( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd ) // 인게임 튜토리얼 완료
		{
			if( bRetry )
			{
				UnityUtil.SetLayerRecursively( m_objBtnForRetry.transform, 8 );

				int iDescStart = Random.Range( 1, 4 );
				int iDescNo = iDescStart;
				string strNoField = "#LandingFail_Retry_";
				string strDescField = null;
				for ( int i = 0; i < 3; ++i )
				{
					iDescStart = iDescNo = iDescNo + 1;
					if ( iDescNo > 3 )
					{
						iDescStart = 1;
						iDescNo = 1;
					}
					strDescField = string.Format( "{0}{1:00}", strNoField, iDescNo );
					m_listDescTag.Add( Localization.Get( strDescField ) );
				}

				if ( Random.Range( 0, 2 ) == 0 )
				{
					m_listDescTag.Insert( 0, strStateComment );
				}
				else
				{
					m_listDescTag.Add( strStateComment );
				}
			}
			else
			{
				m_listDescTag.Add( strStateComment );
				UnityUtil.SetLayerRecursively( m_objBtnForRetry.transform, 14 );
			}
		}

		SetNpcTalkText();

		if ( bRetry )
		{
			m_buttonParent.SetActive( true );
			m_buttonDummy.gameObject.SetActive( false );

			// The price defaults to 1. Battle mode takes it from the battle data; otherwise it
			// comes from the first map fish entry whose ID matches the current fish, and it stays
			// 1 if none matches.
			int iPrice = 1;
			if ( InGameInfo.IsBattleMode )
			{
				iPrice = BattleInfo.Instance.GetData().m_iRetryCash;
			}
			else
			{
				foreach ( MapFishData mapFishData in MapInfo.currentMap.m_fishes )
				{
					if ( mapFishData.m_strFishID != TargetFishInfo.currentFish.m_strID ) continue;
					iPrice = mapFishData.m_iRetryCashPrice;
					break;
				}
			}
			m_iRetryPrice = iPrice;
			m_textRetryPrice.Text = iPrice.ToString();

			// 재도전, 재도전 안할래요, 상점 문구
			m_btnShop.LocalizedText		= "#S7_Shop";
			m_btnRetry.LocalizedText	= "#LandingFail_Retry";
			m_btnGiveUp.LocalizedText	= "#LandingFail_GiveUp";
			m_textNpcTalk.maxWidth		= 75.0f;
			m_imgTalkBG.width			= 125f;
			UnityUtil.SetResize3x3( m_imgTalkBG );
		}
		else
		{
			m_buttonParent.SetActive( false );
			m_buttonDummy.gameObject.SetActive( true );

			m_textNpcTalk.maxWidth = 75.0f;
			m_imgTalkBG.width = 125.0f;
			UnityUtil.SetResize3x3( m_imgTalkBG );
		}

		m_delegateEvent = func;

		PopupCameraManager.Push( this, GetType().ToString() );
		m_spriteLeftFocus.Hide(true);
		m_spriteRightFocus.Hide(true);

		m_eRenderTextureAni = RenderTextureAni.Invalid;
		// The render texture starts at zero scale until ShowUnderWater scales it up.
		m_tmRT.localScale = new Vector3(0.0f, 0.0f, 1.0f);

		if( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd ) // weeklyMission
		{
			UserInfo.UpdateQuestSkillSuccess();
		}

		if ( null != UserInfo.GetFirstEnter( "EV_RETRY" ) )
			if ( D.L ) Debug.LogWarning( "Already complete(Retry experience)" );

		// The event path needs this map, a boss fish, no stored EV_RETRY and no better rod. On
		// this path the slide-in runs only if the request fails. On success, the event is recorded
		// and a dialog is shown. When the dialog closes, the rewarded item is equipped, the gear
		// is reloaded, RetryExperience is raised and the state is saved.
		if ( string.Compare( MapInfo.currentMap.m_strID, "M_0001_01", true ) == 0 // 초록 호수
			&& m_bBoss 
			&& null == UserInfo.GetFirstEnter( "EV_RETRY" )
			&& !FindBetterRodInMyKit( 1700.0f ) )
		{
			FishingReqEventReward req = new FishingReqEventReward();

			req.m_strEventID = "EV_RETRY";

			long itemUID = 0;
			PhpManager.Instance.SendRequest( req,
				delegate( FishingResEventReward res )
				{
					if ( res.IsReturnFail )
					{
						StartCoroutine( ShowAfter() );
						return;
					}

					UserInfo.Instance.AppendFirstEnter( "EV_RETRY" );
					UserInfo.Save();
					// Captured by the close delegate so it can equip the rewarded item.
					itemUID = res.m_NewItem.m_nItemUID;
					NpcDialogUISytle style = new NpcDialogUISytle( DialogType.Long, DialogInputType.BlackScreen, DescAlignment.Left, NpcType.Steve, 0.75f );
					PopupNpcDialogCamera popup = PopupNpcDialogCamera.Instantiate();
					popup.ShowCustomDialog( "#Experience_Retry", style );
					popup.m_delegateClose = delegate()
					{
						UserInfo.Instance.Equip( itemUID );
						InGameProc proc = InGameProc.Instance;
						proc.LoadRod();
						proc.LoadReel();
						proc.LoadLure();
						proc.ChangeFishLine();
						EquipUtil.SetEquipInfo();

						OnRetryExperience();

						UserInfo.SaveNow();
						PhpManager.Instance.SendSimpleSReqSaveEquip();
					};
				} );
		}
		else
		{
			StartCoroutine( ShowAfter() );
		}
	}

	/// <summary>
	/// Returns true at the first owned rod, excluding the one ID that is skipped, whose damage is
	/// strictly greater than the threshold; a damage of exactly 1700 against 1700 does not count.
	/// </summary>
	public bool FindBetterRodInMyKit( float fCompareDamage )
	{
		ItemRodData rod_data		= null;
		bool bFind					= false;
		foreach ( FishingItem item in UserInfo.Data.m_listItem )
		{
			rod_data = null;
			if ( "Ro_0042_01" == item.m_strItemID ) continue;

			if ( GameData.IsRod( item.m_strItemID ) )
			{
				rod_data = GameData.GetItemRod( item.m_strItemID );
				if ( rod_data.m_fDamage > fCompareDamage )
				{
					bFind = true;
					break;
				}
			}
		}
		return bFind;
	}

	/// <summary>
	/// After 0.5 s both containers slide in, and the button group snaps shown or hidden depending
	/// on m_bRetry.
	/// </summary>
	IEnumerator ShowAfter()
	{
		yield return new WaitForSeconds(0.5f);
		m_aniLeft.Show(true);
		m_aniRight.Show(true);

		if ( m_bRetry )
		{
			m_aniRightButtons.ShowJust();
		}
		else
		{
			m_aniRightButtons.HideJust();
		}
	}

	void OnNext()
	{
		// The index stays within 0 to Count-1, so pressing past either end only refreshes the
		// text.
		if(m_iDescNo < m_listDescTag.Count -1) m_iDescNo++;
		SetNpcTalkText();
	}

	void OnPrev()
	{
		if(m_iDescNo > 0) m_iDescNo--;
		SetNpcTalkText();
	}

	void SetNpcTalkText()
	{
		// The arrow at an end of the pages is dimmed to half alpha, and the counter reads, for
		// example, "2/4". With fewer than two pages the navigation object is hidden.
		if ( m_iDescNo == m_listDescTag.Count-1 )
		{
			m_buttonNextDesc.Color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
		else
		{
			m_buttonNextDesc.Color = Color.white;
		}
		if ( m_iDescNo == 0 )
		{
			m_buttonPrevDesc.Color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
		else
		{
			m_buttonPrevDesc.Color = Color.white;
		}
		if ( m_listDescTag.Count < 2 )
		{
			m_objBtnForRetry.SetActive( false );
		}
		else
		{
			m_objBtnForRetry.SetActive( true );
			m_textCurrDescNo.Text = string.Format("{0}/{1}", m_iDescNo+1, m_listDescTag.Count.ToString());
		}

		if ( m_listDescTag.Count > 0 )
		{
			m_textNpcTalk.LocalizedText = m_listDescTag[m_iDescNo];
		}
		else
		{
			m_textNpcTalk.Text = string.Empty;
		}

		if ( !Localization.IsKO )
		{
			m_textNpcTalk.lineSpacing = 0.8f;
		}
		else
		{
			m_textNpcTalk.lineSpacing = 1.1f;
		}

		m_textNpcTalk.UpdateCamera();
	}

	/** 렌더 와이프 에이니 */
	private enum RenderTextureAni
	{
		Invalid = -1,

		Idle,
		ScaleUp,
		ScaleDown,
	}

	/** Ani를 요청하는 메시지 */
	public void ShowUnderWater( RenderTexture rt )
	{
		// The call is ignored unless the popup is shown. A null texture keeps the previous one.
		// The scale-up starts from zero at a fixed position.
		if ( m_bShow == false ) return;

		if ( rt != null )
		{
			m_rendererRT.material.SetTexture( "_MainTex", rt );
		}
		m_eRenderTextureAni = RenderTextureAni.ScaleUp;

		m_tmRT.localPosition = new Vector3( -44.0f, 150.0f, 0.0f );
		m_tmRT.localScale = new Vector3(0.0f, 0.0f, 1.0f);

		if( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd ) // 인게임 튜토리얼 완료
		{
			StartCoroutine( ShowInAppRecAfter() );
		}
		else
		{
			PluginManager.LockInputTimer( 0.7f );
		}
	}

	/// <summary>
	/// After locking input for 1.5 s and waiting 1 s, OverTension opens the rod recommendation and
	/// OverLine opens the line recommendation. Both send InAppRecShow, and InAppRecHide when they
	/// close. Any other type is reset to None and sends InAppRecHide at once.
	/// </summary>
	IEnumerator ShowInAppRecAfter()
	{
		// 후출구면 버튼 입력 잠시 막기
		PluginManager.LockInputTimer( 1.5f );

		// 애니키 입력 여유시간 제공
		yield return new WaitForSeconds(1.0f);

		switch ( m_eRecommandInAppType )
		{
		case RECOMMEND_IN_APP_TYPE.OverTension:
			m_delegateEvent.Invoke( LandingFailEvent.InAppRecShow );
			InAppRecObject.Instance.ShowBuyRodRecommendationPopUp( OnHideInAppRecommand );
			break;

		case RECOMMEND_IN_APP_TYPE.OverLine:
			m_delegateEvent.Invoke( LandingFailEvent.InAppRecShow );
			InAppRecObject.Instance.ShowBuyLineRecommendationPopUp( OnHideInAppRecommand );
			break;

		default:
			if ( D.L ) Debug.Log( "ShowUnderWaterAfter: else, m_eRecommandInAppType =" + m_eRecommandInAppType );
			m_eRecommandInAppType = RECOMMEND_IN_APP_TYPE.None;
			OnHideInAppRecommand();
			break;
		}
	}

	/** Ani를 요청하는 메시지 */
	public void HideUnderWater()
	{
		m_eRenderTextureAni = RenderTextureAni.ScaleDown;
	}

	void OnHideInAppRecommand()
	{
		if ( D.L ) Debug.Log( "OnHideInAppRecommand: retry=" + m_bRetry );
		m_delegateEvent.Invoke( LandingFailEvent.InAppRecHide );
	}

	public void Hide()
	{
		if ( m_bShow == false )
		{
			if ( D.L ) Debug.LogWarning( "already hide" );
			return;
		}
		// The camera is popped at once; the slide-out starts one frame later in HideAfter.
		m_bShow = false;

		m_eRecommandInAppType = RECOMMEND_IN_APP_TYPE.None;

		PopupCameraManager.Pop( this );
		StartCoroutine(HideAfter());
	}

	IEnumerator HideAfter()
	{
		yield return null;

		m_aniLeft.Show(false);
		m_aniRight.Show(false);
		m_aniRightButtons.Show(false);

		// The wait is the longer of the left and right animation lengths plus 1 s. After it, Hide
		// is sent and the delegate is dropped, and the object is deactivated one frame later.
		float life = Mathf.Max( m_aniLeft.Max, m_aniRight.Max );
		yield return new WaitForSeconds(life + 1.0f );

		if ( m_delegateEvent != null )
		{
			m_delegateEvent.Invoke( LandingFailEvent.Hide );
			m_delegateEvent = null;
		}

		yield return null;

		gameObject.SetActive( false );
	}

	void OnShop()
	{
		// The shop, retry, give-up and tap handlers lock input for 0.5 s and then forward their
		// event; OnRetryExperience forwards without a lock.
		PluginManager.LockInputTimer( 0.5f );
		m_delegateEvent.Invoke( LandingFailEvent.Shop );
	}

	void OnRetry()
	{
		PluginManager.LockInputTimer( 0.5f );
		m_delegateEvent.Invoke( LandingFailEvent.Retry );
	}

	void OnRetryExperience()
	{
		m_delegateEvent.Invoke( LandingFailEvent.RetryExperience );
	}

	void OnGiveUp()
	{
		PluginManager.LockInputTimer( 0.5f );
		m_delegateEvent.Invoke( LandingFailEvent.GiveUp );
	}

	void OnTap()
	{
		PluginManager.LockInputTimer( 0.5f );
		m_delegateEvent.Invoke( LandingFailEvent.SkipWithNoRetry );
	}

	// Animate Render Texture
	void AnimateRenderTexture()
	{
		// Invalid is -1, the only negative value, so the animation stays stopped until
		// ShowUnderWater or HideUnderWater sets a state.
		if ( m_eRenderTextureAni < 0 ) return;

		switch ( m_eRenderTextureAni )
		{
		case RenderTextureAni.Idle:		UpdateIdle(); 			break;
		case RenderTextureAni.ScaleUp:	UpdateScaleUp(); 		break;
		case RenderTextureAni.ScaleDown:UpdateScaleDown(); 		break;
		}
	}

	void UpdateIdle()
	{
		AnimateFocus();
	}

	void UpdateScaleUp()
	{
		Vector3 scale = m_tmRT.localScale;
		// The scale grows 15 per second, so going from 0 to 1 takes about 1/15 s, roughly four
		// frames at 60 fps. It then clamps to 1 and switches to Idle.
		scale.x += ( Time.deltaTime * 15.0f );
		scale.y = scale.x;

		if ( scale.x > 1.0f )
		{
			scale.x = 1.0f;
			scale.y = 1.0f;
			m_eRenderTextureAni = RenderTextureAni.Idle;
		}

		m_tmRT.localScale = scale;
	}

	void UpdateScaleDown()
	{
		Vector3 scale = m_tmRT.localScale;
		// The scale shrinks at the same rate, then clamps to 0 and returns to Invalid, which stops
		// the animation.
		scale.x -= ( Time.deltaTime * 15.0f );
		scale.y = scale.x;

		if ( scale.x < 0.0f )
		{
			scale.x = 0.0f;
			scale.y = 0.0f;
			m_eRenderTextureAni = RenderTextureAni.Invalid;
		}

		m_tmRT.localScale = scale;
	}

	/// <summary>
	/// Every 0.3 s of Idle the two focus sprites toggle, giving a full blink cycle of 0.6 s.
	/// </summary>
	void AnimateFocus()
	{
		m_fCamFocusTime += Time.deltaTime;

		if ( m_bShowCamFocus == true )
		{
			if ( m_fCamFocusTime > 0.3f )
			{
				m_fCamFocusTime = 0.0f;
				m_bShowCamFocus = false;

				m_spriteLeftFocus.Hide(true);
				m_spriteRightFocus.Hide(true);
			}
		}
		else
		{
			if ( m_fCamFocusTime > 0.3f )
			{
				m_fCamFocusTime = 0.0f;
				m_bShowCamFocus = true;

				m_spriteLeftFocus.Hide(false);
				m_spriteRightFocus.Hide(false);
			}
		}
	}

	bool m_bShowCamFocus = false;
	float m_fCamFocusTime = 0.0f;

	RenderTextureAni m_eRenderTextureAni;


	int m_iDescNo;
	List<string>m_listDescTag;

	/// <summary>
	/// Any exception during load or instantiation is logged and returns null; otherwise the method
	/// returns whatever GetComponent finds.
	/// </summary>
	static public PopupLandingFailCamera Create()
	{
		try
		{
			UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupLandingFailCamera");
			GameObject go = Instantiate(obj) as GameObject;
			PopupLandingFailCamera script = go.GetComponent<PopupLandingFailCamera>();
			return script;
		}
		catch ( System.Exception e )
		{
			if ( D.L ) Debug.LogError( "PopupLandingFailCamera Create Fail: " + e.Message );
			return null;
		}
	}
}
