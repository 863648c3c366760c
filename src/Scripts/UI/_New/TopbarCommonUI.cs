/*
 * Drives the top bar of menu screens: the title and icon for the current screen, animated gold and
 * cash counters, a back button and buttons that open the shops. A bar is loaded from Resources,
 * attached to a camera by Init and parked 15 units above the screen top. Show then sets its
 * layers, title and numbers and lets Update slide it down, while Hide parks it again. Show and
 * Hide also push this bar to GParticleCamera and pop it from there, and OnDestroy pops it too.
 * Shop popups refresh both counters through SetGold and SetCash when they close.
 */
using UnityEngine;
using System.Collections;
using System;

public class TopbarCommonUI : MonoBehaviour, ITopbar
{
	/// <summary>
	/// Set in Awake, so the most recently woken bar wins; OnDestroy clears it only while it still
	/// points at this bar.
	/// </summary>
	public static TopbarCommonUI Instance;
	
	private Camera				m_cam;
	public Transform			m_tm;
	public Transform			m_tmLeftUI;

	public GameObject			m_objIconParent;
	public GameObject			m_objIconAqua;
	public GameObject			m_objIconGacha;
	public GameObject			m_objIconMailBox;
	public GameObject			m_objIconFishBook;
	public GameObject			m_objIconShop;
	public GameObject			m_objIconBag;
	
	public UIButton				m_btnGold;
	public UIButton				m_btnCash;
	public UIButton				m_btnBack;
	
	public SpriteText			m_textTitle;
	public SpriteText			m_textGold;
	public SpriteText			m_textGoldDummy;
	public SpriteText			m_textCash;

	public Transform			m_tmGold;
	public Transform			m_tmCash;
	
	public bool					m_bShowAni;

	// 20140314 해상도 문제.
	private static GameObject m_topbar;
	
	/// <summary>
	/// m_vTopbarPos is the bar's current position during the slide, and m_vScreenTop is the
	/// screen-top point where the slide ends.
	/// </summary>
	private Vector3				m_vTopbarPos = Vector3.zero;
	private Vector3				m_vScreenTop = Vector3.zero;

	private TopbarUIType		m_eTopbarUIType = TopbarUIType.None;

	public delegate void		DelegateBack();
	/// <summary>
	/// Called by OnTopbarBack; it may be left null.
	/// </summary>
	public DelegateBack			m_delBack;

	public UIButton				m_btnBg;
	public SpriteRoot			m_imgBgAlpha;
	public SpriteRoot			m_imgGoldBg;
	public SpriteRoot			m_imgGoldBgAlpha;
	public SpriteRoot			m_imgCashBg;
	public SpriteRoot			m_imgCashBgAlpha;
	
	private float				m_fElapsedTime;
	
	//-----------------------------------------------
	public Component GetComponent()
	{
		return this;
	}
	
	public Vector3 GetGoldScreenPos()
	{
		// m_cam is only set by Init or SetCamera, so one of them has to run before these
		// screen-position getters.
		return m_cam.WorldToScreenPoint( m_tmGold.position );
	}

	public Vector3 GetCashScreenPos()
	{
		return m_cam.WorldToScreenPoint( m_tmCash.position );
	}

	public Vector3 GetXpScreenPos()
	{
		return Vector3.zero;
	}

	public Vector3 GetEnergyScreenPos()
	{
		return Vector3.zero;
	}

	//-----------------------------------------------필요할때 호출하는 Set계열함수 
	
	public void SetGold()
	{
		// The currently displayed number is the start of the count-up, so the text must hold only
		// digits and commas; int.Parse throws FormatException otherwise.
		string s = m_textGold.Text.Replace( ",", string.Empty );
		int start = int.Parse(s, System.Globalization.NumberStyles.AllowThousands);
		StartCoroutine( SetGoldAfter(start, UserInfo.Data.m_iGold) );
	}

	public void SetShow()
	{
		m_textGold.Text = string.Format("{0:n0}", UserInfo.Data.m_iGold);
		// The dummy gets the same string at a size that is not shrunk; when it fits one line, the
		// gold text, which may have been shrunk earlier, goes back to size 6.2.
		m_textGoldDummy.Text = string.Format("{0:n0}", UserInfo.Data.m_iGold);
		if( m_textGold.GetDisplayLineCount() > 1 ) {
			Localization.ResizeToSinglelineText(m_textGold, m_textGold.Text);
		} else if( m_textGold.characterSize != 6.2f && m_textGoldDummy.GetDisplayLineCount() == 1 ) {
			m_textGold.SetCharacterSize(6.2f);
		}
		m_textCash.Text = string.Format("{0:n0}", UserInfo.Data.m_iCash);
	}

	public void SetCash()
	{
		string s = m_textCash.Text.Replace( ",", string.Empty );
		int start = int.Parse(s, System.Globalization.NumberStyles.AllowThousands);
		StartCoroutine( SetCashAfter(start, UserInfo.Data.m_iCash) );
	}

	public void SetExp()
	{
	}

	public void SetEnergy()
	{
	}

	IEnumerator SetGoldAfter(int start, int end)
	{
		SpriteText text = m_textGold;

		// Counts over one second of real time with QuadOut easing, so most of the change shows
		// early; each frame writes the eased value with thousands separators.
		float last = Time.realtimeSinceStartup;
		float life = 1f;
		float delta;
		do
		{
			delta = Time.realtimeSinceStartup - last;
			float r = delta / life;
			int cur = (int)UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuadOut, r, 1, start, end);
			text.Text = string.Format("{0:n0}", cur);
			yield return null;
		}
		while( delta < life );
		
		// The last frame rarely lands exactly on the end of the second, so the exact end value is
		// written after the loop.
		text.Text = string.Format("{0:n0}", end);
		if( m_textGold.GetDisplayLineCount() > 1 ) {
			Localization.ResizeToSinglelineText(m_textGold, m_textGold.Text);
		} else {
			m_textGoldDummy.Text = m_textGold.Text;
			if( m_textGold.characterSize != 6.2f && m_textGoldDummy.GetDisplayLineCount() == 1 ) {
				m_textGold.SetCharacterSize(6.2f);
			}
		}
	}

	IEnumerator SetCashAfter(int start, int end)
	{
		SpriteText text = m_textCash;
		
		float last = Time.realtimeSinceStartup;
		float life = 1f;
		float delta;
		do
		{
			delta = Time.realtimeSinceStartup - last;
			float r = delta / life;
			int cur = (int)UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuadOut, r, 1, start, end);
			text.Text = string.Format("{0:n0}", cur);
			yield return null;
		}
		while( delta < life );
		
		text.Text = string.Format("{0:n0}", end);
	}




	//----------------------------------------------우리가 건드릴 필요 없는 함수들 
	
	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;

		//--------------------------------
		GParticleCamera.PopTopbar( this );
	}
	
	void Start()
	{
		// The gold button is shown only when the gold shop is enabled.
		if( PopupCashV2Camera.EnableGoldShop ) {
			m_btnGold.gameObject.SetActive(true);
		} else {
			m_btnGold.gameObject.SetActive(false);
		}
	}
	
	IEnumerator ShowAfter()
	{
		yield return null;

		// Runs one frame later and stops if no instance exists; it sets the target positions and
		// the flag, and Update then does the actual moving.
		if (Instance == null) {
			if( D.L ) Debug.LogError("TopbarCommonUI Instance null");
			yield break;
		}

		m_vScreenTop.x = UnityUtil.GetWorldPosX(m_cam, UnityUtil.ScrAnchorTop, 0f);
		m_vScreenTop.y = UnityUtil.GetWorldPosY(m_cam, UnityUtil.ScrAnchorTop, 0f);
		m_vScreenTop.z = 1f;
		m_vTopbarPos = m_vScreenTop;
		m_vTopbarPos.y += 15f;
		
		Vector3 vPos = m_tmLeftUI.localPosition;
		vPos.x = UnityUtil.GetWorldPosX(m_cam, UnityUtil.ScrAnchorLeft, 0f);
		m_tmLeftUI.localPosition = vPos;
		
		m_bShowAni = true;
		if( D.L ) Debug.LogError("TopbarCommonUI LeftTop vPos : " + vPos);
	}
	
	void Update()
	{
		// Each frame eases y toward the screen top; after more than one second y snaps to the
		// exact top and the timer is cleared for the next slide.
		if( m_bShowAni ) {
			m_fElapsedTime += Time.deltaTime;
			m_vTopbarPos.y = MathUtil.SimpleFeedbackFloat(m_vTopbarPos.y, m_vScreenTop.y, 2f, m_fElapsedTime);
			m_tm.localPosition = m_vTopbarPos;
			if( m_fElapsedTime > 1f ) {
				m_fElapsedTime = 0f;
				m_bShowAni = false;
				m_vTopbarPos.y = m_vScreenTop.y;
				m_tm.localPosition = m_vTopbarPos;
			}
		}
	}

	/// <summary>
	/// Create only returns the new bar, while Instantiate also keeps it in m_topbar and moves it to
	/// (0, 1000, 500) until Init parents it to a camera.
	/// </summary>
	public static TopbarCommonUI Create()
	{
		// 20140314 해상도 문제.
		UnityEngine.Object obj = Resources.Load("UI/Common/TopbarCommonUI");
		GameObject go = Instantiate(obj) as GameObject;
		return go.GetComponent<TopbarCommonUI>();
	}
	
	public void SetCamera( Camera c )
	{
		m_cam = c;	
		UnityUtil.SetRenderCamera(m_cam, this);
		// The semi-transparent background covers the full visible width plus 20 units; for
		// example, orthographic size 160 and aspect 1.5 give 160 × 1.5 × 2 + 20 = 500.
		m_imgBgAlpha.width = m_cam.orthographicSize * m_cam.aspect * 2 + 20;
		m_imgBgAlpha.SetCustomMeshResize3x3();
	}
	
	public static TopbarCommonUI Instantiate()
	{
		// 20140314 해상도 문제.
		UnityEngine.Object obj = Resources.Load("UI/Common/TopbarCommonUI");
		m_topbar = Instantiate(obj) as GameObject;
		m_topbar.transform.localPosition = new Vector3(0f, 1000f, 500f);
		return m_topbar.GetComponent<TopbarCommonUI>();
	}
	
	public void Init()
	{
		// Uses the first UI camera of UIManager.
		Init(UIManager.instance.uiCameras[0].camera);
	}

	public void Init(Camera cam)
	{
		m_cam = cam;
		
		// Parenting to the camera makes the bar follow it.
		m_tm.parent = m_cam.transform;

		// 초기화 - Use Realcurrency
		m_textGold.Text = Localization.GetRealCurrency(UserInfo.Data.m_iGold);
		m_textCash.Text = Localization.GetRealCurrency(UserInfo.Data.m_iCash);
		
		m_vScreenTop.x = UnityUtil.GetWorldPosX(m_cam, UnityUtil.ScrAnchorTop, 0f);
		m_vScreenTop.y = UnityUtil.GetWorldPosY(m_cam, UnityUtil.ScrAnchorTop, 0f);
		m_vScreenTop.z = 1f;
		m_vTopbarPos = m_vScreenTop;
		// Starts 15 units above the screen top so that Show can slide it down into place.
		m_vTopbarPos.y += 15f;
		m_tm.localPosition = m_vTopbarPos;
		
		Vector3 vPos = m_tmLeftUI.localPosition;
		vPos.x = UnityUtil.GetWorldPosX(m_cam, UnityUtil.ScrAnchorLeft, 0f);
		m_tmLeftUI.localPosition = vPos;
	}

	public void Show(TopbarUIType eType, DelegateBack delBack)
	{
		m_delBack = delBack;

		UnityUtil.SetButtonScript(this);
		UnityUtil.SetRenderCamera(this);
		
		// The whole bar goes to layer 8 first; SetUIType2 then moves selected parts to other
		// layers, so this order matters.
		UnityUtil.SetLayerRecursively(m_tm, 8);
		SetUIType2(eType);
		SetShow();

		m_bShowAni = true;
		
		GParticleCamera.PushTopbar( this );
	}

	public void Hide()
	{
		m_bShowAni = false;
		// The bar is parked back above the top, and its layers are returned to UI.
		m_vTopbarPos = m_vScreenTop;
		m_vTopbarPos.y += 15f;
		m_tm.localPosition = m_vTopbarPos;
		
		UnityUtil.SetLayerRecursively(m_tm, (int)(G.Layer.UI));
		
		GParticleCamera.PopTopbar( this );
	}
	
	//-----------------------------------------------------------
	public static void SetUIType(TopbarUIType eType)
	{
		// Instance must be set.
		Instance.SetUIType2(eType);
	}
	
	/// <summary>
	/// Every icon under the parent goes back to the UI layer before the chosen icon moves to
	/// UIOverlap. Shop and Bag switch to the bright style: white title, and the alpha and opaque
	/// backgrounds swap layers. Types not listed keep the "Title" text.
	/// </summary>
	public void SetUIType2(TopbarUIType eType)
	{
		string title = "Title";
		GameObject obj = null;
		bool isLow = true;
	
		UnityUtil.SetLayerRecursively(m_objIconParent, (int)(G.Layer.UI));
		switch(eType)
		{
		case TopbarUIType.Gacha :
			title = "#MainTitle_Gacha";
			obj = m_objIconGacha;			
			break;
		case TopbarUIType.Aqua :
			title = "#PauseV2Aquarium";
			obj = m_objIconAqua;			
			break;
		case TopbarUIType.FishBook :
			title = "#FishListTitle";
			obj = m_objIconFishBook;			
			break;
		case TopbarUIType.MailBox :
			title = "#MainTitle_Mail";
			obj = m_objIconMailBox;
			break;
		case TopbarUIType.Shop :
			title = "#MainTitle_Shop";
			obj = m_objIconShop;
			isLow = false;
			break;
		case TopbarUIType.Bag :
			title = "#S7_MyOwn";
			obj = m_objIconBag;
			isLow = false;			
			break;
		}
		m_eTopbarUIType = eType;
		UnityUtil.SetLayerRecursively(obj, (int)(G.Layer.UIOverlap));
		m_textTitle.LocalizedText = title;
		
		if( isLow ) {
			m_textTitle.Color = new Color(0.11f, 0.25f, 0.54f);
			m_imgBgAlpha.gameObject.layer = (int)(G.Layer.UI);
			m_imgGoldBgAlpha.gameObject.layer = (int)(G.Layer.UI);
			m_imgCashBgAlpha.gameObject.layer = (int)(G.Layer.UI);
			
			m_btnBg.gameObject.layer = 8;
			m_imgGoldBg.gameObject.layer = 8;
			m_imgCashBg.gameObject.layer = 8;
		} else {
			m_textTitle.Color = Color.white;
			m_imgBgAlpha.gameObject.layer = (int)(G.Layer.UIOverlap);
			m_imgGoldBgAlpha.gameObject.layer = (int)(G.Layer.UIOverlap);
			m_imgCashBgAlpha.gameObject.layer = (int)(G.Layer.UIOverlap);
			
			m_btnBg.gameObject.layer = (int)(G.Layer.UI);
			m_imgGoldBg.gameObject.layer = (int)(G.Layer.UI);
			m_imgCashBg.gameObject.layer = (int)(G.Layer.UI);
		}
	}
	
	/// <summary>
	/// Does nothing when the bar already shows Shop. Only the shop and bag icons swap layers here,
	/// and then the icon parent pulses.
	/// </summary>
	public void ChangeShopWithAnimation()
	{
		if( D.L ) Debug.Log("ChangeShopWithAnimation: " + m_eTopbarUIType);
		if( m_eTopbarUIType == TopbarUIType.Shop ) {
			return;
		}
		m_eTopbarUIType = TopbarUIType.Shop;
		m_textTitle.LocalizedText = "#MainTitle_Shop";
		m_objIconShop.gameObject.layer = (int)(G.Layer.UIOverlap);
		m_objIconBag.gameObject.layer = (int)(G.Layer.UI);
		Transform[] arr = new Transform[]{m_objIconParent.transform}; 
		StartCoroutine(ChangeWithAnimationAfter(arr));
	}
	
	/// <summary>
	/// Mirror of ChangeShopWithAnimation for the bag screen.
	/// </summary>
	public void ChangeBagWhithAnimation()
	{
		if( m_eTopbarUIType == TopbarUIType.Bag ) {
			return;
		}
		m_eTopbarUIType = TopbarUIType.Bag;
		m_textTitle.LocalizedText = "#S7_MyOwn";
		m_objIconShop.gameObject.layer = (int)(G.Layer.UI);
		m_objIconBag.gameObject.layer = (int)(G.Layer.UIOverlap);
		Transform[] arr = new Transform[]{m_objIconParent.transform}; 
		StartCoroutine(ChangeWithAnimationAfter(arr));
	}
	
	/// <summary>
	/// Waits one frame, then grows the icons from 1 to 1.5 with QuadOut over 0.15 s. The timer is
	/// then reset with the same length and the icons shrink back with QuadIn.
	/// </summary>
	IEnumerator ChangeWithAnimationAfter(Transform[] arr)
	{
		yield return null;

		Vector3 s = Vector3.one;

		TimeHolder timer = new TimeHolder(0.15f);
		do {
			timer.Update();
			
			s.x = s.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuadOut, timer.Ratio, 1, 1f, 1.5f);
			foreach( var i in arr ) {
				i.localScale = s;
			}

			yield return null;
		}
		while( timer.IsLive );
		
		timer.Reset(timer.Max);
		
		do {
			timer.Update();
			
			s.x = s.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuadIn, timer.Ratio, 1, 1.5f, 1f);
			foreach( var i in arr ) {
				i.localScale = s;
			}
			
			yield return null;
		}
		while( timer.IsLive );
	}

	IEnumerator GetInappItemAndShowCashShop(bool isCashShop)
	{
		// The handler runs synchronously, and the coroutine then yields one frame.
		if(isCashShop == true)
			OnBuyCashAfter();
		else
			OnBuyGoldAfter();
		
		yield return null;
	}
	
	void OnBuyCash()
	{
		StartCoroutine("GetInappItemAndShowCashShop", true);
	}
	
	void OnBuyGold()
	{
		StartCoroutine("GetInappItemAndShowCashShop", false);
	}
	
	void OnBuyCashAfter()
	{
		// Buying is ignored until the in-game tutorial has ended.
		if( UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd ) {
			return;
		}
		if( D.L ) Debug.Log("OnBuyCash");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// 200 엔 이벤트 보여주기
		// 보유 이벤트 상품 체크. 조건 추가.
		if( TopbarV2UI.Check_InAppEvent() ) {
			ShowPopup_InAppEvent();
			return;
		}
		
		PopupCashV2Camera cameraCashShop = PopupCashV2Camera.InstantiateCashShop();
		// When the shop closes, both counters count up from their shown values to the stored ones.
		cameraCashShop.m_delegateClose = delegate() {
			SetGold();
			SetCash();
		};
		cameraCashShop.Show();
	}
	
	void ShowPopup_InAppEvent()
	{
		// 항상 이벤트를 인서트해야 한다.
		if( !EventInfo.IsExistEvent( "EV_PACK1" ) ) {
			EventInfo.StartEvent( "EV_PACK1" );
		}
		
		// 이벤트가 인서트 되지 않았다면 -> 로직 수행할 수 없음.
		DateTime dtEnd = new DateTime();
		if( EventInfo.GetEventEndDateTime( "EV_PACK1", out dtEnd ) == false ) {
			if( D.L ) Debug.Log("Fail GetEventEndDateTime");
			return;
		}
		
		// 현재 캐시 저장
		int iCurrCash = UserInfo.Data.m_iCash;
		
		// POPUP
		PopupEventCamera popup = PopupEventCamera.Instantiate();
		popup.Init( dtEnd );
		popup.m_delClose = delegate() {
		};
		popup.m_delCommand = delegate(PopupEventCamera p, bool bLater, bool bYes) {
			if( bYes ) {
				PopupCashV2Camera cameraCashShop = PopupCashV2Camera.InstantiateCashShop();
				cameraCashShop.m_delegateClose = delegate() {
					popup.Hide();

					// Any rise in cash counts as a purchase: after 0.5 s the completion popup is
					// shown and the event ends.
					if(UserInfo.Data.m_iCash > iCurrCash) {
						StartCoroutine(BuyCashAfter());
						EventInfo.EndEvent("EV_PACK1");
					}
				};
				cameraCashShop.Show();
			} else {
				popup.Hide();
			}
		};
		// The popup shows the contents of this item box, the same one the completion popup names.
		ItemBoxData b = GameData.GetItemBox("box_0001_01");
		popup.Show(b);
	}

	IEnumerator BuyCashAfter() 
	{
		yield return new WaitForSeconds(0.5f);
		
		PopupEventCompleteCamera popup = PopupEventCompleteCamera.Instantiate();
		string strBoxItemId = "box_0001_01";
		
		string strCash = Localization.Get ("#Cash");
		// The completion and confirm messages are built from localized keys, with the localized
		// cash and item names as arguments.
		string strComplete = Localization.Get ("#EventComplete", strCash);
		
		string strItemName = Localization.Get (strBoxItemId);
		string strConfirm = Localization.Get ("#EventConfirm", strItemName);
		
		popup.Init(strBoxItemId, "#DailyBonusSuccessTitle", strComplete, strConfirm);
		
		popup.m_delClose = delegate() {
		};
		popup.Show();
	}
	
	/// <summary>
	/// Same tutorial check as the cash path, then the gold shop, which refreshes both counters when
	/// it closes.
	/// </summary>
	void OnBuyGoldAfter()
	{
		if( UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd ) {
			return;
		}
		if( D.L ) Debug.Log("OnBuyGold");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		PopupCashV2Camera cameraCashShop = PopupCashV2Camera.InstantiateGoldShop();
		cameraCashShop.m_delegateClose = delegate() {
			SetGold();
			SetCash();
		};
		cameraCashShop.Show();
	}
	
	void OnTopbarBack()
	{
		if( D.L ) Debug.Log("OnTopbarBack");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if( m_delBack != null ) {
			m_delBack();
		}
	}
	
	void OnTopbarArea()
	{
		if( D.L ) Debug.Log("OnTopbarArea");
	}
	
	public void InitTutArrow() 
	{
		// Loads an arrow effect and places it on the back button, pointing down, 7 units below the
		// button's centre.
		UnityEngine.Object obj = Resources.Load("Effect/Prefabs/feb_arrow_01");
		if( obj == null ) {
			if( D.L ) Debug.LogError("feb_arrow_01 load error");
		}
		GameObject arrow = Instantiate(obj) as GameObject;
		
		Transform tm = arrow.transform;
		Quaternion rot = Quaternion.identity;
		rot.eulerAngles = new Vector3(0f, 0f, 180f);
		
		tm.parent = m_btnBack.transform;
		tm.localScale = Vector3.one;
		// The rotation is set in world space, so the arrow turns 180° on z whatever the button's
		// own rotation is.
		tm.rotation = rot;
		tm.localPosition = new Vector3(0f, -7f, 0f);
	}
	
	public void ActiveBackButtonInTutorial()
	{
		// Sets z to 0 and re-enables the control, so the back button can be pressed during the
		// tutorial.
		Vector3 lp = m_btnBack.transform.localPosition;
		lp.z = 0;
		m_btnBack.transform.localPosition = lp;
		m_btnBack.controlIsEnabled = true;
	}
	
	public void InActiveBackButtonInTutorial()
	{
		m_btnBack.controlIsEnabled = false;
	}
}
