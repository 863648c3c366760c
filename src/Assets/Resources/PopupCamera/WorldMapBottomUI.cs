using UnityEngine;

public class WorldMapBottomUI : MonoBehaviour
{
	public static WorldMapBottomUI		Instance;
	
	public UIButton				m_btnBotAqua;
	public UIButton 			m_btnBotFriend;
	public UIButton				m_btnBotQuest;
	public UIButton				m_btnBotGacha;
	public UIButton 			m_btnBotShop;

	private Vector3				m_vMarkPos = new Vector3( 6.5f, 7.0f, -2 );
	private Vector3				m_vMarkQuestPos = new Vector3( 0f, 11f, -1 );		// 퀘스트 마크는 위치가 다르므로..
	private GameObject			m_objFriendQuestMark 	= null;		// 친구 마크만 퀘스트 메달인 경우에 생김
	private GameObject			m_objGachaQuestMark		= null;
	private GameObject			m_objShopQuestMark 		= null;
	private GameObject			m_objAquaQuestMark 		= null;
	private GameObject			m_objGachaNewMark		= null;

	void Awake( )
	{
		WorldMapBottomUI.Instance = this;
		m_btnBotAqua.transitions = UnityUtil.DefaultButtonAnimation( );
		m_btnBotFriend.transitions = UnityUtil.DefaultButtonAnimation( );
		m_btnBotQuest.transitions = UnityUtil.DefaultButtonAnimation( );
		m_btnBotGacha.transitions = UnityUtil.DefaultButtonAnimation( );
		m_btnBotShop.transitions = UnityUtil.DefaultButtonAnimation( );
	}

	void Start( )
	{
		UnityUtil.SetButtonScript( this );

		m_btnBotAqua.LocalizedText = "#PauseV2Aquarium";
		m_btnBotFriend.LocalizedText = "#MainTitle_Friend";
		m_btnBotQuest.LocalizedText = "#MainTitle_Quest";
		m_btnBotGacha.LocalizedText = "#MainTitle_Gacha";
		m_btnBotShop.LocalizedText = "#MainTitle_Shop";
		
		SpriteText[] textArray = new SpriteText[]{ m_btnBotAqua.spriteText, m_btnBotFriend.spriteText, m_btnBotQuest.spriteText, m_btnBotGacha.spriteText, m_btnBotShop.spriteText };
		Localization.ResizeMultilineLocalizedText( textArray );

		Camera cam = GameObject.Find( "UI Camera" ).camera;
		Vector3 vPos = Vector3.zero;

		// BG 위치 지정
		vPos = transform.localPosition;
		vPos.y = -cam.orthographicSize;
		transform.localPosition = vPos;

		UIButton[] menuArray = null;
		menuArray = new UIButton[] { m_btnBotAqua, m_btnBotFriend, m_btnBotQuest, m_btnBotGacha, m_btnBotShop };
		float lMost = 9999;
		float rMost = -9999;
		foreach( UIButton obj in menuArray )
		{
			if( lMost > obj.transform.localPosition.x )
				lMost = obj.transform.localPosition.x;
			if( rMost < obj.transform.localPosition.x )
				rMost = obj.transform.localPosition.x;
		}

		// lMost지점부터 (rMost - lMost) 거리만큼 등분
		float term = (rMost - lMost) / (menuArray.Length - 1);
		for( int i = 0; i < menuArray.Length; ++i )
		{
			vPos = menuArray[i].transform.localPosition;
			vPos.x = lMost + term * i;
			menuArray[i].transform.localPosition = vPos;
		}
		

		UpdateQuestMark();
		UpdateNewMark();
	}

	private void SafeDeleteGameObject( GameObject obj )
	{
		if( obj != null )
			DestroyImmediate( obj );
	}

	public void UpdateQuestMark()
	{
		SafeDeleteGameObject( m_objFriendQuestMark );
		SafeDeleteGameObject( m_objGachaQuestMark );
		SafeDeleteGameObject( m_objShopQuestMark );
		SafeDeleteGameObject( m_objAquaQuestMark );

		bool bFriendInviteQuest = false;
		bool bFriendVisitQuest = false;
		bool bFriendQuestMark = false;
		bFriendInviteQuest = QuestInfo.Instance.CheckDoingQuestCategory("friendinvite");
		bFriendVisitQuest = QuestInfo.Instance.CheckDoingQuestCategory("friendvisit");
		bFriendQuestMark = bFriendInviteQuest || bFriendVisitQuest;

		// 수조 퀘스트 판별...
		string[] arrKeyword = new string[]{ "buying", "extension" };
		bool bAquaQuestMark = false;
		bAquaQuestMark = QuestInfo.Instance.CheckDoingQuestMatching( "fishtank", arrKeyword );
		
		bool bGachaQuestMark = false;
		bGachaQuestMark = QuestInfo.Instance.CheckDoingQuestCategory("gacha");

		bool bShopQuestMark = false;
		bShopQuestMark = QuestInfo.Instance.CheckDoingQuestCategory("item");

		if( bAquaQuestMark )			// 수조관리..
			m_objAquaQuestMark = UnityUtil.LoadQuestMark( m_btnBotAqua.transform, m_vMarkQuestPos );


		if( bFriendQuestMark )
			m_objFriendQuestMark = UnityUtil.LoadQuestMark( m_btnBotFriend.transform, m_vMarkQuestPos );
		
		if( bGachaQuestMark )
			m_objGachaQuestMark = UnityUtil.LoadQuestMark( m_btnBotGacha.transform, m_vMarkQuestPos );
		
		if( bShopQuestMark )
			m_objShopQuestMark = UnityUtil.LoadQuestMark( m_btnBotShop.transform, m_vMarkQuestPos );
	}

	// 가챠.. new mark 달기
	// 가챠는 quest mark가 우선
	public void UpdateNewMark()
	{
		if( m_objGachaQuestMark != null )			// 퀘스트 마크 붙어있으면 new mark 생략
			return;

		SafeDeleteGameObject( m_objGachaNewMark );

		if( UserInfo.Data.m_iGachaTicket > 0 || UserInfo.Data.m_iGachaCashTicket > 0 || UserInfo.Data.m_iGachaGoldTicket > 0 )				// 가챠 티켓 보유한 상황이면
			m_objGachaNewMark = UnityUtil.LoadNewMark( m_btnBotGacha.transform, m_vMarkPos );
	}

	void OnAqua()
	{
#if LOG
		if( D.L ) Debug.Log( "OnAqua" );
#endif
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		UnityScene.GoAquarium();
	}
	
	void OnFriend()
	{
		if( PopupCameraManager.StackSize > 0)
			return;
#if LOG
		if( D.L ) Debug.Log( "OnFriend" );
#endif
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		PopupFriendV3Camera.InstantiateAndShow( ( ) =>
    	{
			m_btnBotFriend.controlIsEnabled = true;
			UpdateNewMark();
		} );
		m_btnBotFriend.controlIsEnabled = false;
	}
	
	void OnQuest()
	{
		if( PopupCameraManager.StackSize > 0)
			return;
#if LOG
		if( D.L ) Debug.Log( "OnQuest" );
#endif
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		PopupQuestV2Camera.Instance.SetPopupMode( QUEST_MODE.Default );
		PopupQuestV2Camera.Instance.Show();
	}
	
	void OnGacha()
	{
#if LOG
		if( D.L ) Debug.Log( "OnGacha" );
#endif
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonCancel);
		UnityScene.GoGacha();
	}

	void OnShop()
	{
		if( PopupCameraManager.StackSize > 0)
			return;
#if LOG
		if( D.L ) Debug.Log( "OnShop" );
#endif
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );

		ShopPanel.s_box = Box.Shop;
		ShopPanel.s_category = Category.All;
		ShopInfo.Instance.m_delegateHide = () =>
		{
		};
		ShopInfo.Instance.Show();
	}
	
	
}
