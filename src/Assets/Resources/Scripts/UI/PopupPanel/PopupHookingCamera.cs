/*
 * Shows a timed discount offer for one item, with a gold price, a cash price or both. Instantiate
 * loads the prefab and calls Init; the caller then sets the item fields and both delegates and
 * calls Show. Show deactivates the popup and queues it with PopupPriorityManager, and ShowNow
 * later reactivates it, pushes the camera, loads the item icon, lays out the prices and starts the
 * show coroutine. Update spins the glow and runs a 60 second countdown that closes the popup at
 * zero. The item detail view pauses the countdown while it is open. Buttons report through
 * m_delegateCommand, and hiding ends in m_delegateHide and a delayed destroy.
 */
using UnityEngine;
using System.Collections;

public class PopupHookingCamera : MonoBehaviour, IPopupCamera {
	public delegate void DelegateHide(PopupHookingCamera popup);
	/// <summary>
	/// Called from HideAfter after the panel is dismissed; HideAfter calls it without a null check.
	/// </summary>
	public DelegateHide	m_delegateHide = null;
	public delegate void DelegateCommand(PopupHookingCamera popup, bool yes1, bool yes2);
	/// <summary>
	/// Receives (popup, yes1, yes2): gold purchase is (true, false), cash is (false, true) and No
	/// is (false, false).
	/// </summary>
	public DelegateCommand m_delegateCommand = null;

	public Camera m_cameraPopup;
	public UIPanel m_panel;
	public Transform m_tmItem;
	public Transform m_tmItemGlow;

	public Transform m_tmLine;
	public Transform m_tmItemPos;

	public Transform m_tmOriginPrice; // 원가 위치 이동
	public Transform m_tmSalePrice; // 할인가 위치 이동
	public GameObject m_objOriginGold; // 원가 골드
	public GameObject m_objSaleGold; // 할인가 골드
	public GameObject m_objOriginCash; // 원가 캐쉬
	public GameObject m_objSaleCash; // 할인가 캐쉬

	public GameObject m_goTag; // 한정품 태그
	public UIPanel m_stampPanel; // 까짐 스템프 이미지 페널

	public SpriteRoot	m_imgItemBGColor;
	
	public SpriteText m_textDummy; // 길이 측정용
	public SpriteText	m_textItemName; // 아이템 이름
	public SpriteText	m_textItemNameShadow; // 그림자
	public SpriteText	m_textDesc; // 설명
	public SpriteText	m_textDiscountRate; // 몇% 할인 텍스트
	public SpriteText	m_textGoldPrice; // 원가 골드
	public SpriteText	m_textCashPrice; // 원가 캐쉬
	public SpriteText	m_textResGold; // 할인가 골드
	public SpriteText	m_textResCash; // 할인가 캐쉬
	public SpriteText	m_textBtnGoldPrice; // 버튼 골드 가격
	public SpriteText	m_textBtnCashPrice; // 버튼 캐쉬 가격

	public SpriteText	m_textPopupTitle;
	public SpriteText	m_textNpcDesc;
	public SpriteText	m_textRemainTime; // 타임바 시간

	public UIButton		m_buttonNo;
	public SpriteRoot	m_imgBG;
	public SpriteRoot	m_imgBlack;
	public UIButton m_btnOK1; // 예 : 골드
	public UIButton m_btnOK2; // 예 : 캐쉬
	
	public PackedSprite m_imgGoldCancelLine; // 버튼 원가 골드 취소선 이미지
	public PackedSprite m_imgCashCancelLine; // 버튼 원가 캐쉬 취소선 이미지
	public PackedSprite m_imgSaleBG; // 할인가 뱃지 BG : 빨간색 뱃지
	public PackedSprite m_imgSaleShadowBG; // 할인가 뱃지 Shadow : 검은색 뱃지
	public PackedSprite m_imgItemGlow; // 배경 이펙트 스타 frame 11 또는 돌아가는 광선  frame 7
	public PackedSprite m_imgTimerBG; // 시계바 바깥 원
	public PackedSprite m_imgTimerBar; // 타임바 원(타이머바)

	public Vector3 m_vItemScale;
	public string m_strItemId;
	public string m_strItemPath; // item prefab path, in Resources
	public string m_strItemAttr;
	public int m_iItemCount;
	public int m_iLevel;
	public int m_iSaleGold;
	public int m_iSaleCash;
	public float m_fGold;
	public float m_fCash; // 원가
	public float m_fDiscountRate; // 할인율
	private float m_fElapsedTime;
	/// <summary>
	/// Remaining fraction of the countdown, from 1 down to 0. It is 0 until the first
	/// AnimationTimer tick, so the glow spins fast on the very first frame.
	/// </summary>
	private float m_fValue;
	/// <summary>
	/// Accumulator for the red-bar blink, advanced at three times real time.
	/// </summary>
	private float m_fOnOffTimer;
	private float m_fTimeLimit; // 타임바 설정 시간(초)
	private Color m_timerColor;
	private bool m_bTimeBarOn;
	private bool m_bPauseTimer;
	private GameObject m_goLoadItem;

	/// <summary>
	/// A no-op placeholder so the field is never null before Init replaces it with the 0.2 second
	/// fade.
	/// </summary>
	private TimeAnimation m_aniBlack = new TimeAnimation(1f, delegate(float a, TimeAnimation.Ani b) {  });

	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// Alpha is half of the animation value, so the shown background reaches alpha 0.5.
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
		switch(ani)
		{
		case TimeAnimation.Ani.Begin: // Show
			m_imgBlack.gameObject.SetActive(true);
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			break;
		case TimeAnimation.Ani.EndHide: // Hide
			m_imgBlack.gameObject.SetActive(false);
			break;
		}
	}
	
	public Camera GetCamera() {
		return m_cameraPopup;
	}
		
	public void OnEscape() { if(D.L)Debug.Log("OnEscape");
		Hide();
	}

	/// <summary>
	/// Called once from Instantiate. It resets the countdown to 60 seconds and green, and clears
	/// m_strItemAttr so the rod option is rolled on the first detail view.
	/// </summary>
	void Init()
	{
		m_bPauseTimer = false;
		m_fElapsedTime = 0f;
		m_fValue = 0f;
		m_fOnOffTimer = 0f;
		m_fTimeLimit = 60f;
		m_timerColor = Color.green;
		m_bTimeBarOn = false;
		m_strItemAttr = null;
		
		UnityUtil.SetResize3x3(this);
		UnityUtil.SetButtonScript(this);
		m_buttonNo.Transitions = UnityUtil.DefaultButtonAnimation();

		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
		m_aniBlack.HideJust();

		// 108도 Convert to 90 * 90
		UnityUtil.SetQuarterImageToCircle(m_imgSaleBG);
		UnityUtil.SetQuarterImageToCircle(m_imgSaleShadowBG);
		UnityUtil.SetQuarterImageToCircle(m_imgItemGlow);
	}

	/// <summary>
	/// Since the timer grows three times as fast as real time and flips at 0.5, the bar toggles
	/// about every 1/6 second.
	/// </summary>
	void AnimationBarOnOff()
	{
		m_fOnOffTimer += Time.deltaTime * 3f;
		if (m_fOnOffTimer > 0.5f)
		{
			m_fOnOffTimer = 0f;
			m_bTimeBarOn = !m_bTimeBarOn;
			m_imgTimerBar.Hide(m_bTimeBarOn);
		}
	}
	
	void AnimationTimer() 
	{
		// timer bar
		m_fElapsedTime += Time.deltaTime; // tick
		// For example, 30 s elapsed of 60 gives 0.5; the value drops below 0.4 after 36 s, with 24
		// s left.
		m_fValue = 1f - (m_fElapsedTime / m_fTimeLimit);
		
		// The cast truncates toward zero, so 59.7 seconds remaining displays as 59.
		int iSec = (int)(m_fTimeLimit - m_fElapsedTime);
		string strSec = Localization.Get("#InduceRemainTime", iSec);
		
		if (m_fValue < 0.4f) {
			// 40% 미만일때 색상바뀜과 깜박거리는 이펙트
			m_timerColor = Color.red;
			AnimationBarOnOff();
		} else {
			m_timerColor = Color.green;
		}
		
		// Setting the pause flag stops Update from calling AnimationTimer again, so the closing
		// coroutine is started only once.
		if (m_fValue <= 0f) {
			m_fValue = 0f;
			m_textRemainTime.LocalizedText = "#InduceClosing";
			m_bPauseTimer = true;
			StartCoroutine(InduceClosing());
		}
		else {
			m_textRemainTime.LocalizedText = strSec;
		}
		
		// Resize
		UnityUtil.SetResize2x2(m_imgTimerBar, m_fValue);
		m_imgTimerBar.SetColor(m_timerColor);
	}
	
	IEnumerator InduceClosing()
	{
		yield return new WaitForSeconds(0.1f);
		Hide();
	}

	void Update () {
		m_aniBlack.Update();

		// Below 40 percent remaining, the glow turns at twice its normal rate.
		if (m_fValue < 0.4f) {
			// 40% 미만일때 Item 광선 빠르게
			m_tmItemGlow.RotateAroundLocal(Vector3.forward, Time.deltaTime * 2f);
		}else {
			m_tmItemGlow.RotateAroundLocal(Vector3.forward, Time.deltaTime);
		}
		
		if (m_bPauseTimer == false) // 아이템 상세 보기(카메라) 실행시 타이머 멈춤
		{
			AnimationTimer();
		}
	} // Update();
	
	/// <summary>
	/// These handlers only report the choice and play a sound; none of them calls Hide.
	/// </summary>
	void OnYes1() { // 골드 결제
		m_delegateCommand (this, true, false);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);
	}
	
	void OnYes2() { // 캐쉬 결제
		m_delegateCommand (this, false, true);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);
	}
	
	void OnNo() { // 창 닫기
		m_delegateCommand(this, false, false);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
	}
	
	public void PauseTimer(bool bPause)
	{
		m_bPauseTimer = bPause;
	}
	
	public void Show() {
		_ShowRequest ();
	}
	
	public void Hide() {
		_Hide ();
	}
	
	/// <summary>
	/// Missing delegates are only logged here. The popup stays inactive and invisible until
	/// PopupPriorityManager leads to ShowNow.
	/// </summary>
	void _ShowRequest() {
		if ( null == m_delegateHide ) if(D.L)Debug.LogError("link is null");
		if ( null == m_delegateCommand ) if(D.L)Debug.LogError("link is null");
		
		// 현재는 팝업 대기라인에 전달후 ShowNow()가 선처리된후 다시 여기에 진입합니다.
		
		gameObject.SetActive(false);
		PopupPriorityManager.ShowRequest(this);
	}
	
	string GetCurrencyFormat(float fPrice) {
		// Formats with group separators and no decimals; for example, 12345.6 becomes "12,346".
		return string.Format("{0:n0}", fPrice);
	}
	
	void ShowItemDetail()
	{
		// For rods, a random option is rolled from the rod grade only while m_strItemAttr is null,
		// so reopening the detail view shows the same option. The countdown stays paused until the
		// detail popup's m_delHide fires.
		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
		int iLevel = 0;
		if (GameData.IsRod(m_strItemId)) {
			if (m_strItemAttr == null) {
				iLevel = GameData.GetItemRod(m_strItemId).m_iGrade;
				m_strItemAttr = GameData.GetRandomRodOption(iLevel);
			}
			popup.Show(m_strItemId, m_iItemCount, -1, m_strItemAttr, Box.MyKit);
		}else {
			popup.Show(m_strItemId, m_iItemCount);
		}
		m_bPauseTimer = true;
		popup.m_delHide = delegate(PopupItemDetailCamera p) {
			m_bPauseTimer = false;
		};
	}
	
	public void OnItemInfo() {
		if(D.L)Debug.LogWarning ("OnItemInfo : " + m_strItemId);
		ShowItemDetail();
	}

	public void ShowNow()
	{	
		base.gameObject.SetActive(true);
		PopupCameraManager.Push(this, this.GetType().ToString());

		// The level comes from the item's type table; for other item types it keeps the value the
		// caller set. It picks the grade color of the name.
		if (GameData.IsRod(m_strItemId)) {
			m_iLevel = GameData.GetItemRod(m_strItemId).m_iLevel;
		}else if (GameData.IsLure(m_strItemId)) {
			m_iLevel = GameData.GetItemLure(m_strItemId).m_iLevel;
		}else if (GameData.IsLine(m_strItemId)) {
			m_iLevel = GameData.GetItemLine(m_strItemId).m_iLevel;
		}else if (GameData.IsReel(m_strItemId)) {
			m_iLevel = GameData.GetItemReel(m_strItemId).m_iLevel;
		}
		
		m_textItemName.SetColor(ShopInfo.GetGradeColor(m_iLevel));
		
		// item prefab load
		m_strItemPath = GameData.GetIconPath(m_strItemId);
		Object goItemPrefab = Resources.Load(m_strItemPath);
		if(goItemPrefab == null) if(D.L)Debug.LogError("Load item error! Item path : " + m_strItemPath);
		// The icon is parented under m_tmItemPos with z -0.1 and drawn at 0.85 scale.
		m_goLoadItem = Instantiate(goItemPrefab) as GameObject;
		Transform t = m_goLoadItem.transform;
		t.parent = m_tmItemPos;
		t.localPosition = new Vector3 (0f, 0f, -0.1f);
		t.localScale = new Vector3 (0.85f, 0.85f, 1f); // 원래 사이즈 : 1.2f
		
		// 아이템 해상도 차이에 따른 [원가]와 [할인가] x 좌표 이동
		Vector3 vMovePos = Vector3.zero;
		// Three layouts are chosen here. With no cash sale price, the gold prices and the OK1
		// button are centered and all cash elements are hidden. Otherwise, with no gold sale
		// price, the prices shift to x -40.1 and OK2 takes OK1's centered position. If both prices
		// are below 1, the gold-only branch wins.
		if (m_iSaleCash < 1)
		{
			vMovePos = m_tmOriginPrice.localPosition;
			vMovePos.x = 0;
			m_tmOriginPrice.localPosition = vMovePos;
			
			vMovePos = m_tmSalePrice.localPosition;
			vMovePos.x = 0;
			m_tmSalePrice.localPosition = vMovePos;
			
			m_objOriginCash.SetActive(false);
			m_objSaleCash.SetActive(false);
			
			vMovePos = m_btnOK1.transform.localPosition;
			vMovePos.x = 0;
			m_btnOK1.transform.localPosition = vMovePos;
			m_btnOK2.gameObject.SetActive(false);
		}
		else if (m_iSaleGold < 1)
		{
			vMovePos = m_tmOriginPrice.localPosition;
			vMovePos.x = -40.1f; // - x_pos
			m_tmOriginPrice.localPosition = vMovePos;
			
			vMovePos = m_tmSalePrice.localPosition;
			vMovePos.x = -40.1f; // - x_pos
			m_tmSalePrice.localPosition = vMovePos;
			
			m_objOriginGold.gameObject.SetActive(false);
			m_objSaleGold.gameObject.SetActive(false);
			
			vMovePos = m_btnOK1.transform.localPosition;
			vMovePos.x = 0;
			m_btnOK1.gameObject.SetActive(false);
			m_btnOK2.transform.localPosition = vMovePos;
		}
		else
		{
			m_objOriginCash.SetActive(true);
			m_objSaleCash.SetActive(true);
			m_btnOK2.gameObject.SetActive(true);
		}
		
		// Shown as a percentage number; for example, a rate of 0.3 displays as 30.
		m_textDiscountRate.Text = "" + (m_fDiscountRate * 100f); // 할인률
		m_textResGold.Text = GetCurrencyFormat(m_iSaleGold); // 할인가 골드
		m_textResCash.Text = GetCurrencyFormat(m_iSaleCash); // 할인가 캐쉬
		m_textBtnGoldPrice.Text = GetCurrencyFormat(m_iSaleGold); // 버튼 골드 가격
		m_textBtnCashPrice.Text = GetCurrencyFormat(m_iSaleCash); // 버튼 캐쉬 가격

		// 원가
		m_textGoldPrice.Text = GetCurrencyFormat(m_fGold);
		m_textCashPrice.Text = GetCurrencyFormat(m_fCash);

		// 아이템명
		m_textItemName.LocalizedText = m_strItemId;
		m_textItemNameShadow.LocalizedText = m_strItemId;
		
		// 취소선
		Localization.SetSpriteText(m_textDummy, GetCurrencyFormat(m_fGold)); // 골드
		m_imgGoldCancelLine.SetSize(m_textDummy.TotalWidth + 16, m_imgGoldCancelLine.height);
		Localization.SetSpriteText(m_textDummy, GetCurrencyFormat(m_fCash)); // 캐쉬
		m_imgCashCancelLine.SetSize(m_textDummy.TotalWidth + 16, m_imgCashCancelLine.height);
		
		// 설명
		m_textDesc.LocalizedText = "#EventItemInfoDESC";

		UnityUtil.SetResize3x3(m_imgGoldCancelLine);
		UnityUtil.SetResize3x3(m_imgCashCancelLine);
		
		StartCoroutine(ShowAfter());
	}
	
	void _Hide() {
		// Only a popup that has gone through ShowNow and loaded an item is hidden; calling Hide
		// before that does nothing.
		if (m_goLoadItem != null)
		{
			m_imgTimerBG.gameObject.SetActive(false); // 타이머 바 포함
			Destroy(m_goLoadItem); // 아이템 프리팹 로딩 된거 삭제
			
			PopupCameraManager.Pop(this);
			StartCoroutine(HideAfter());
		}
	}
	
	/// <summary>
	/// Waits one frame, fades in the background, brings in the panel and plays the popup sound. The
	/// stamp panel is brought in 0.3 seconds later.
	/// </summary>
	IEnumerator ShowAfter() {
		yield return null;	// ActivePopupPanel 등에서 Active가 이루어질때까지 잠시 대기;
		
		m_aniBlack.Show(true);
		m_panel.BringIn();
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);	// 팝업창 소리

		yield return new WaitForSeconds (0.3f);
		
		m_stampPanel.BringIn();
	}
	
	IEnumerator HideAfter() {
		yield return null;
		
		m_panel.Dismiss();
		m_aniBlack.Show(false);

		m_delegateHide (this);
		
		// The half second delay lets the dismiss and 0.2 second fade finish before the object is
		// destroyed.
		Destroy(gameObject,0.5f);
	}
	
	/// <summary>
	/// Returns null if the prefab or its component is missing. On success Init has already run, so
	/// the caller only sets the fields and delegates and then calls Show.
	/// </summary>
	static public PopupHookingCamera Instantiate() {
		Object prefab = Resources.Load("UI/PopupPanel/PopupHookingCamera");
		if( null==prefab ) {
			if(D.L)Debug.LogError("Resources.Load(PopupHookingCamera) fail");
			return null;
		}

		GameObject goPanel = Instantiate(prefab) as GameObject;
		PopupHookingCamera zapPopup = goPanel.GetComponent<PopupHookingCamera>();
		if( null==zapPopup ) {
			if(D.L)Debug.LogError("Resources.Load(PopupHookingCamera) -> GetComponent<PopupHookingCamera>() fail");
			Destroy(goPanel);
			return null;
		}
		zapPopup.Init();
		return zapPopup;
	}
}
