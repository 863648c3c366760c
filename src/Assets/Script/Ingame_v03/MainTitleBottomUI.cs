/*
 * Runs the title screen's bottom bar of Event, Friend, Ranking, Gacha and Shop buttons. On start
 * it localizes the labels, pins the bar to the bottom of the UI camera, spaces the buttons evenly
 * and adds quest and new marks. After a short delay it passes itself to UnityUtil.SetButtonScript.
 * The static Instance lets other code refresh the marks. UpdateQuestMark should run before
 * UpdateNewMark, because the gacha new mark checks for the gacha quest mark. Most handlers ignore
 * presses while a popup camera is stacked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainTitleBottomUI : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so it points to the most recently awakened bar.
	/// </summary>
	public static MainTitleBottomUI Instance = null;

	public UIButton m_btnBotEvent = null;			// ボタン　イベント
	public UIButton m_btnBotFriend = null;			// ボタン　フレンド
	public UIButton m_btnBotRanking = null;			// ボタン　アワード
	public UIButton m_btnBotGacha = null;			// ボタン　ガチャ
	public UIButton m_btnBotShop = null;			// ボタン　ショップ

	GameObject m_objFriendQuestMark = null;			// クエストマーク
	GameObject m_objGachaQuestMark  = null;			// クエストマーク
	GameObject m_objShopQuestMark  = null;			// クエストマーク
	
	/// <summary>
	/// Local offsets under a button's transform: m_vMarkPos places new marks and m_vMarkQuestPos
	/// places quest marks.
	/// </summary>
	private Vector3 m_vMarkPos = new Vector3(6.5f, 7f, -2f);
	private Vector3 m_vMarkQuestPos = new Vector3(0f, 0f + 11f, 0f +-1f);
	GameObject m_objEventNewMark = null;
	GameObject m_objGachaNewMark = null;
	

	// ****************************************
	// separatorool TOP-METHOD
	// ****************************************
	// ========================================
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake ( ) {
		Instance = this;
		// Transitions are assigned in Awake, so they exist before any Start runs.
		m_btnBotEvent.transitions   = UnityUtil.DefaultButtonAnimation();
		m_btnBotFriend.transitions  = UnityUtil.DefaultButtonAnimation();
		m_btnBotGacha.transitions   = UnityUtil.DefaultButtonAnimation();
		m_btnBotRanking.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnBotShop.transitions    = UnityUtil.DefaultButtonAnimation();
	}

	// ========================================
	/// <summary>
	/// スタート
	/// </summary>
	void Start ( ) {
		// ローカライズ
		m_btnBotEvent.LocalizedText   = "#MainTitle_Event";
		m_btnBotFriend.LocalizedText  = "#MainTitle_Friend";
		m_btnBotRanking.LocalizedText = "#MainTitle_Ranking";
		m_btnBotGacha.LocalizedText   = "#MainTitle_Gacha";
		m_btnBotShop.LocalizedText    = "#MainTitle_Shop";
		var spriteTexts = new SpriteText[]{
			m_btnBotEvent.spriteText,
			m_btnBotFriend.spriteText,
			m_btnBotRanking.spriteText,
			m_btnBotGacha.spriteText,
			m_btnBotShop.spriteText,
		};

		Localization.ResizeMultilineLocalizedText(spriteTexts);

		//ボタンを下にする.
		Camera cam = GameObject.Find("UI Camera").camera;
		Vector3 pos = Vector3.zero;

		pos = transform.localPosition;
		// The orthographic size is half the view height, so -orthographicSize is the bottom edge
		// in camera units.
		pos.y = -cam.orthographicSize;
		transform.localPosition = pos;
		
		UIButton[] btns = null;

		// Buttons are spread evenly between the leftmost and rightmost x, in this array order.
		// Example: extremes of -20 and 20 with five buttons give a margin of 10, so x becomes -20,
		// -10, 0, 10, 20.
		btns = new UIButton[]{ m_btnBotEvent, m_btnBotFriend,m_btnBotRanking,m_btnBotGacha,m_btnBotShop };

		//最大、最小描画,マージンの取得.
		float minx = 9999.0f;
		float maxx = -9999.0f;
		foreach( UIButton btn in btns ){
			if( minx > btn.transform.localPosition.x ){
				minx = btn.transform.localPosition.x;
			}

			if( maxx < btn.transform.localPosition.x ){
				maxx = btn.transform.localPosition.x;
			}

		}
		//間隔を求める.
		float margin = (maxx-minx)/(btns.Length-1);

		//間隔を過不足なく配置する
		for( int i = 0 ; i < btns.Length ; ++i){
			pos = btns[i].transform.localPosition;
			pos.x = minx + margin*i;
			btns[i].transform.localPosition = pos;
		}

		// クエストマーク
		UpdateQuestMark();
		// Runs after UpdateQuestMark because the gacha new mark depends on whether a gacha quest
		// mark exists.
		UpdateNewMark();

		StartCoroutine(StartAfter());
	}

	// ========================================
	/// <summary>
	/// １フレーム遅らせてボタンのイベント再取得
	/// </summary>
	/// <returns>IEnumerator</returns>
	IEnumerator StartAfter ( ) {
		// 1f 以上にしておくとたまにエラーが起きる
		yield return new WaitForSeconds(0.3f);
		UnityUtil.SetButtonScript(this);
	}

	// ========================================
	/// <summary>
	/// ゲームオブジェクトをSFしてからDestroyする
	/// </summary>
	/// <param name="obj">GameObject</param>
	void SafeDeleteGameObject ( GameObject obj ) {
		if ( obj != null ) {
			// DestroyImmediate removes the mark within this call, so a replacement made right
			// after never sits beside it.
			DestroyImmediate(obj);
		}
	}

	public void UpdateQuestMark(){
		SafeDeleteGameObject(m_objFriendQuestMark);
		SafeDeleteGameObject(m_objGachaQuestMark);
		SafeDeleteGameObject(m_objShopQuestMark);
		
		bool bFriendInvite = false;
		bool bFriendVisit = false;
		bool bFriend = false;
		
		bFriendInvite = QuestInfo.Instance.CheckDoingQuestCategory("friendinvite");
		bFriendVisit  = QuestInfo.Instance.CheckDoingQuestCategory("friendvisit");
		// One friend mark covers either the invite or the visit quest category.
		bFriend = bFriendInvite || bFriendVisit;
		
		
		bool bGacha = false;
		bool bShop = false;
		
		bGacha = QuestInfo.Instance.CheckDoingQuestCategory("gacha");
		bShop  = QuestInfo.Instance.CheckDoingQuestCategory("item");
		
		if( bFriend ) {
			m_objFriendQuestMark = UnityUtil.LoadQuestMark(m_btnBotFriend.transform, m_vMarkQuestPos);
		}
		
		if( bGacha ) {
			m_objGachaQuestMark  = UnityUtil.LoadQuestMark(m_btnBotGacha.transform, m_vMarkQuestPos);
		}
		
		if( bShop ) {
			m_objShopQuestMark  = UnityUtil.LoadQuestMark(m_btnBotShop.transform, m_vMarkQuestPos);
		}
	}
		
	public void UpdateNewMark() {
		SafeDeleteGameObject(m_objEventNewMark);
		// Unity's equality treats a destroyed object as null, so after the delete the event mark
		// is always reloaded.
		if( m_objEventNewMark == null ){
			m_objEventNewMark = UnityUtil.LoadNewMark(m_btnBotEvent.transform, m_vMarkPos);
		}
		
		SafeDeleteGameObject(m_objGachaNewMark);
		if( m_objGachaQuestMark == null && m_objGachaQuestMark == null ){
			// Shown only when no gacha quest mark exists and at least one of the three gacha
			// ticket counts is positive.
			if (UserInfo.Data.m_iGachaTicket > 0 || UserInfo.Data.m_iGachaCashTicket > 0 || UserInfo.Data.m_iGachaGoldTicket > 0) {
				m_objGachaNewMark  = UnityUtil.LoadNewMark(m_btnBotGacha.transform, m_vMarkPos);
			}
		}
	}
	// ========================================
	/// <summary>
	/// ランキングボタン
	/// </summary>
	void OnRanking ( ) {
		if ( PopupCameraManager.StackSize > 0 ) {
			return;
		}

		if ( D.L ) UnityEngine.Debug.Log("OnRanking");

		// 再生
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// The button stays disabled until the popup calls this back, so repeated presses cannot
		// open a second popup.
		PopupRankingCamera.InstantiateAndShow(delegate {
			m_btnBotRanking.controlIsEnabled = true;
		});

		// イベント登録を切る
		m_btnBotRanking.controlIsEnabled = false;
	}

	// ========================================
	/// <summary>
	/// イベントボタン
	/// </summary>
	void OnEvent ( ) {
		if ( PopupCameraManager.StackSize > 0 ) {
			return;
		}

		// 再生
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		//お知らせへ遷移する
		PluginManager.Instance.InitMercury();
		PluginManager.Instance.Mercury.forcedShowForNotice (UserInfo.HubUID.ToString());
		
		PluginManager.LockInputTimer(0.5f);
	}

	// ========================================
	/// <summary>
	/// フレンドボタン
	/// </summary>
	void OnFriend ( ) {
		if ( PopupCameraManager.StackSize > 0 ) {
			return;
		}

		if ( D.L ) UnityEngine.Debug.Log("OnFriend");

		// 再生
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		

		PopupFriendV3Camera.InstantiateAndShow(delegate {
			m_btnBotFriend.controlIsEnabled = true;
			// The friend popup's callback also refreshes the new marks.
			UpdateNewMark();
		});

		// イベント登録を切る
		m_btnBotFriend.controlIsEnabled = false;

	}

	// ========================================
	/// <summary>
	/// ショップボタン
	/// </summary>
	void OnShop ( ) {
		if ( PopupCameraManager.StackSize > 0 ) {
			return;
		}

		// 再生
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// These static fields select the shop box and category before Show opens the shop.
		ShopPanel.s_box      = Box.Shop;
		ShopPanel.s_category = Category.All;

		// Replaces any earlier hide handler with one that does nothing.
		ShopInfo.Instance.m_delegateHide = delegate {
		};
		ShopInfo.Instance.Show();
	}

	// ========================================
	/// <summary>
	/// ガチャボタン
	/// </summary>
	void OnGacha ( ) {
		// 再生
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// Unlike the other handlers, this one makes no popup check before playing the sound and
		// changing to the gacha scene.
		UnityScene.GoGacha();

	}
}
