/*
 * Shows a fishing battle detail popup: the target fish, its size and relay count, a scrollable
 * reward map, the reward for giving up, and buttons to start or give up the battle. Init pulls the
 * shared BattleInfo state into fields and fills the UI; Show and Hide then push and pop the popup
 * on PopupCameraManager. Button handlers send server requests. A failed start, or a give-up
 * answered with -2, re-fetches the battle list, resets BattleInfo and redraws through RefreshUI. A
 * successful start writes TargetFishInfo and moves to the game scene a frame later. Callers are
 * expected to create it with the static Instantiate, call Init, then Show.
 */
using UnityEngine;
using System.Collections;

public class PopupFishingBattleDetailCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateHide( PopupFishingBattleDetailCamera popup );
	
	public UIPanel			m_panel;
	public SpriteText		m_textTitle;
	public SpriteText		m_textFishNameTitle;
	public SpriteText		m_textFishName;
	public SpriteText 		m_textBattleCntTitle;
	public SpriteText		m_textBattleCnt;
	public SpriteText 		m_textFishSizeTitle;
	public SpriteText		m_textFishSize;
	public SpriteText		m_textGiveUpReward;
	public SpriteText		m_textGiveUpRewardName;
	public SpriteText		m_textNoReward;
	public SpriteText		m_textGiveUpRewardCnt;
	public UIScrollList		m_sclRewardMap;
	public PackedSprite		m_imgRewardItemColor;
	public Transform		m_tmGiveUpRewardPos;
	public Transform		m_tmFishPos;
	public UIButton			m_btnClose;
	public UIButton			m_btnStart;
	public UIButton			m_btnGiveUp;
	public GameObject		m_objDisableGiveUp;
	public GameObject		m_objDisableStart;
	public SpriteRoot		m_imgBlack;
	
	private GameObject		m_objFish;
	private int				m_iCurrPageNo;
	
	private BattleData		m_data;
	
	private string 			m_strFishId;
	private float			m_fFishLength;
	private int				m_iRelayCount;
	private string 			m_strItemId;
	private int 			m_iItemCnt;
	
	
	/// <summary>
	/// Starts as a no-op lambda, so HideAfter can invoke it without a null check when no owner has
	/// assigned a handler.
	/// </summary>
	public DelegateHide		m_delegateHide	= (a) => {};
	
	/// <summary>
	/// Drives the half-transparent black backdrop: DelegateAniBlack receives the progress v and
	/// maps it to alpha v * 0.5, so a fully shown backdrop sits at alpha 0.5.
	/// </summary>
	private TimeAnimation m_aniBlack = TimeAnimation.Empty;
	
	
	#region TIME_ANIMATION
	private void DelegateAniBlack( float v, TimeAnimation.Ani ani ) {
		m_imgBlack.Color = new Color( 1f, 1f, 1f, v * 0.5f );
		if ( ani == TimeAnimation.Ani.BeginShow ) {
			// The backdrop is resized only when a show begins, slightly larger than full screen,
			// before it is made visible.
			UnityUtil.SetFullSizeMore( m_imgBlack, 1.1f );
			m_imgBlack.gameObject.SetActive( true );
		}
		else if ( ani == TimeAnimation.Ani.EndHide ) {
			m_imgBlack.gameObject.SetActive( false );
		}
	}
	#endregion
	
	#region IPopupCamera implements
	public Camera GetCamera() { return base.camera; }
	/// <summary>
	/// Back-key handling behaves like the close button: press sound, then the delayed hide.
	/// </summary>
	public void OnEscape() {
		if ( D.L ) Debug.Log( "OnEscape" );
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		
		Hide();
	}
	#endregion
	
	#region MonoBehaviour
	private void Awake() {
		UnityUtil.CheckRenderCamera( this, camera );
		UnityUtil.SetButtonScript( this );
		
		m_aniBlack = new TimeAnimation( 0.2f, DelegateAniBlack );
		// The backdrop starts hidden at once, without animating, until Show fades it in.
		m_aniBlack.HideJust();
		
		m_textTitle.text = string.Empty;
		
		m_btnClose.Transitions = UnityUtil.DefaultButtonAnimation();
	}
	
	private void Update() {
		m_aniBlack.Update();
		
	}
	
	#endregion
	
	#region Init ( Data Structure -> UI )
	public void Init() {
		// Caches battle data, fish length and relay count once here; the SetGiveUpRewardUI and
		// SetTailButtonUI helpers instead re-read the relay count from BattleInfo, so they stay
		// current after RefreshUI.
		m_data = BattleInfo.Instance.GetData();
		m_fFishLength = BattleInfo.Instance.GetFishLength();
		m_iRelayCount = BattleInfo.Instance.GetRelayCnt();
		
		UnityUtil.SetButtonScript( this );
		
		m_textTitle.LocalizedText = "#BattleDetailTitle";
		
		// reward map
		Object oRewardMap = Resources.Load( "UI/FishingBattlePanel/FishingBattleRewardMapItem" );
		if ( null == oRewardMap && D.L )
		{
			Debug.LogError( "Resources.Load(FishingBattleRewardMapItem) fail" );
		}
		// The loaded prefab is cloned, filled by its own Init, handed to the scroll list to build
		// an item from, and then this temporary clone is destroyed.
		GameObject objRewardMap = Instantiate( oRewardMap ) as GameObject;					// reward map prefab ( clone )
		objRewardMap.GetComponent<FishingBattleRewardMapItem>().Init();						// display reward
		m_sclRewardMap.CreateItem( objRewardMap );											// instantiate scroll item
		DestroyImmediate( objRewardMap );
		
		SetBattleFishInfoUI();
		SetGiveUpRewardUI();
		SetTailButtonUI();
		
		// Scrolling is deferred to a coroutine rather than done right after the item is created.
		StartCoroutine( InitAfter() );
	}
	
	private IEnumerator InitAfter()
	{
		// Waits one frame before scrolling the list created in Init.
		yield return null;
		// scroll down reward map
		int iMaxRelayCount	= m_data.m_listReward.Count * 5;
		// Scroll position is the share of relays not yet done: with 4 rewards the maximum is 20,
		// and at relay 5 the list scrolls to (20 - 5) / 20 = 0.75.
		m_sclRewardMap.ScrollListTo( (float)(iMaxRelayCount - m_iRelayCount)/(float)iMaxRelayCount );
	}
	
	/// <summary>
	/// Used after the server battle list has been re-fetched; only the give-up reward, buttons and
	/// scroll position are redrawn, not the fish info.
	/// </summary>
	private void RefreshUI()
	{
		SetGiveUpRewardUI();
		SetTailButtonUI();
		
		StartCoroutine( InitAfter() );
	}
	
	private void SetTailButtonUI()
	{
		m_btnStart.LocalizedText	= "#BattleStart";
		m_btnGiveUp.LocalizedText	= "#BattleGiveUp";
		
		// Start is blocked only while a relay is in progress (count above zero) and BattleInfo
		// reports a waiting state.
		if ( BattleInfo.Instance.GetRelayCnt() > 0 && BattleInfo.Instance.GetWaitState() ) {		// can't battle for going
			m_btnStart.controlIsEnabled = false;
			UnityUtil.SetLayerRecursively( m_objDisableStart, 13 );		// show
		}
		else {
			m_btnStart.controlIsEnabled = true;	
			UnityUtil.SetLayerRecursively( m_objDisableStart, 14 );		// hide
		}
		
		// Give-up is available only once at least one relay has been done.
		if ( BattleInfo.Instance.GetRelayCnt() == 0 ) {
			m_btnGiveUp.controlIsEnabled = false;	
			UnityUtil.SetLayerRecursively( m_objDisableGiveUp, 13 );	// show
		}
		else {
			m_btnGiveUp.controlIsEnabled = true;	
			UnityUtil.SetLayerRecursively( m_objDisableGiveUp, 14 );	// hide
		}
	}
	
	private void SetBattleFishInfoUI()
	{
		m_strFishId		= m_data.m_strFishID;
		
		m_textFishNameTitle.LocalizedText			= "#BattleInfoFishNameTitle";
		m_textBattleCntTitle.LocalizedText			= "#BattleInfoCount";
		m_textFishSizeTitle.LocalizedText			= "#BattleInfoFishSizeTitle";
		m_textBattleCnt.LocalizedText				= string.Empty + m_iRelayCount;
		m_textFishSize.LocalizedText				= Localization.GetLengthOfFish( m_fFishLength );
		
		m_textFishName.LocalizedText				= m_strFishId;
		// When the fish name is resized to several lines, non-Korean text gets a tighter 0.9 line
		// spacing.
		if ( Localization.ResizeMultilineLocalizedText(m_textFishName, m_textFishName.Text) )
		{
			if ( false == Localization.IsKO ) m_textFishName.lineSpacing = 0.9f;
		}
		
		LoadFishIcon( m_strFishId );
	}
	
	private void SetGiveUpRewardUI()
	{
		// Under five relays there is no give-up reward, so the reward slot and name are moved to
		// the hidden layer and the no-reward text stays.
		if ( BattleInfo.Instance.GetRelayCnt() < 5 ) {
			m_textNoReward.LocalizedText			= "#NoGiveUpReward";
			UnityUtil.SetLayerRecursively( m_tmGiveUpRewardPos, 14 ); 
			UnityUtil.SetLayerRecursively( m_textGiveUpRewardName.transform, 14 );
		}
		else {
			UnityUtil.SetLayerRecursively( m_textNoReward.transform, 14 );
			
			// One reward step per five relays: relay count 7 gives 7 / 5 = 1, so entry 1 of the
			// reward list is shown.
			int iIdx			= BattleInfo.Instance.GetRelayCnt()/5;
			m_strItemId			= m_data.m_listReward[iIdx].m_strItemID;
			m_iItemCnt			= m_data.m_listReward[iIdx].m_iItemCount;
			
			m_textGiveUpReward.LocalizedText		= "#GiveUpRewardTitle";
			m_textGiveUpRewardName.LocalizedText	= m_strItemId;
			m_textGiveUpRewardCnt.Text				= "x " + m_iItemCnt;
			
			// Uses the m_strItemId just set above, so it must run after it.
			LoadRewardItem();
		}
	}
	
	private void LoadRewardItem() {
		// Icon path comes from the item id; failures are only logged when logging is on, and
		// loading continues regardless.
		string strIconPath = GameData.GetIconPath( m_strItemId );
		
		if ( strIconPath == string.Empty && D.L ) {										// always found path.
			Debug.LogError( "Not found item. " + m_strItemId );	
		}
		
		Object oIconTemp = Resources.Load( strIconPath );
		if ( null == oIconTemp && D.L ) {
			Debug.LogError( "Load fail. " + strIconPath );	
		}
		
		GameObject objIcon = Instantiate( oIconTemp ) as GameObject;
		
		// The icon is parented under the reward anchor at half scale and pushed slightly forward
		// in z, then resized by UnityUtil.
		objIcon.transform.parent		= m_tmGiveUpRewardPos;
		objIcon.transform.localScale	= new Vector3( 0.5f, 0.5f, 1f );
		objIcon.transform.localPosition	= new Vector3( 0f, 0f, -0.2f );
			
		UnityUtil.ResizeIcon( objIcon );
	}
	
	private void LoadFishIcon( string strFishId ) {
		UnityUtil.SetButtonScript( this );
		
		string strFishPath	= "FishSilhouette/Prefabs/";
		string strFileName	= strFishPath + strFishId;
		Object oTemp = Resources.Load( strFileName );
		// A fish without its own silhouette prefab falls back to a fixed default silhouette.
		if ( null == oTemp ) {
			if ( D.L ) Debug.LogWarning( "o is null! strFishPath : " + strFileName );
			oTemp = Resources.Load( "FishSilhouette/Prefabs/Fi_0006_01" );
		}
		
		// Any earlier fish instance is destroyed first, so repeated calls keep one silhouette
		// under m_tmFishPos.
		if ( m_objFish != null ) {
			DestroyImmediate( m_objFish );
		}
		m_objFish = Instantiate( oTemp ) as GameObject;
		
		UnityUtil.SetLayerRecursively( m_objFish.transform, 13 );
		
		Transform tm 		= m_objFish.transform;
		tm.parent			= m_tmFishPos;
		tm.localPosition	= new Vector3( 0f, 0f, -0.1f );
		// These two ids keep scale 1; every other fish is shrunk to 0.8.
		if ( strFishId == "Fi_0018_01" || strFishId == "Fi_0004_01" ) {	// to big fish
			tm.localScale		= Vector3.one;
		}
		else {
			tm.localScale		= new Vector3( 0.8f, 0.8f, 0.8f );
		}
	}
	
	#endregion
	
	#region action ( UI action )
	
	private void OnItemInfo() {
		if ( D.L ) Debug.Log( "OnItemInfo()" );
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		
		PopupItemDetailCamera objPopUp = PopupItemDetailCamera.Instantiate();
		// Opens the item detail popup for the give-up reward item and count stored by
		// SetGiveUpRewardUI.
		objPopUp.Show( m_strItemId, m_iItemCnt, 0, string.Empty, Box.MyKit );
	}
	private void OnClose() {
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		Hide();
	}
	/// <summary>
	/// Button target that swallows taps, so they do nothing.
	/// </summary>
	private void OnBlockInput() {
		// nothing to do
	}
	
	private void OnBattleStart() {
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		
		if ( D.L ) Debug.LogError( "OnBattleStart" );
		
		// Selects the world map page 0 to 3 matching the battle's map before the request is sent;
		// if no map flag matches, the page is left unchanged.
		MapInfo.m_strMapID	= m_data.m_strMapID;
		if ( MapInfo.IsMap1 )		WorldMapData.nSelMapPage = 0;
		else if ( MapInfo.IsMap2 )	WorldMapData.nSelMapPage = 1;
		else if ( MapInfo.IsMap3 )	WorldMapData.nSelMapPage = 2;
		else if ( MapInfo.IsMap4 )	WorldMapData.nSelMapPage = 3;
			
		FishingReqTryFishingBattle req = new FishingReqTryFishingBattle();
		req.m_nFriendHubUID	= BattleInfo.Instance.GetFriendHubUID();
		if ( D.L ) Debug.Log( "FishingReqTryFishingBattle.m_strFishId : " + BattleInfo.Instance.GetFishID() );
		req.m_strFishID		= BattleInfo.Instance.GetFishID();
		// Start requests always send a count of 0; the give-up request below sends a computed
		// count.
		req.m_iCount		= 0;
		PhpManager.Instance.SendRequest( req, (FishingResTryFishingBattle res)=> 
		{
			if ( res.IsReturnFail )
			{
				if ( D.L ) Debug.LogError( "ResponseFish: error=" + res.m_iReturnCode );
			
				PopupCamera.InstantiateErrorMsg( res );
				
				// 이미 다른 유저가 배틀 중이거나, 해당 조각을 이미 잡았음.. Battle Array 리셋..
				FishingReqGetFishingBattle reqBattle = new FishingReqGetFishingBattle();
				// After the error message, the battle list is re-fetched; only if that succeeds
				// are the local battle data reset and the popup redrawn.
				PhpManager.Instance.SendRequest( reqBattle, (FishingResGetFishingBattle resData)=> 
				{
					if ( resData.IsReturnFail )
					{
						PopupCamera.InstantiateErrorMsg( resData );
						return;
					}
					
					BattleInfo.ResetBattleDataList();
					RefreshUI();
				});
				
				return;
			}
			
			if ( D.L )
			{
				Debug.Log( "res.m_strFishID : " + res.m_strFishID + ", res.m_fFishLen : " + res.m_fFishLen + ", res.m_iCount : " + res.m_iCount );
			}
			
			// The server's fish id and length become the target for the next game, and the length
			// also seeds the fish HP value.
			TargetFishInfo.m_strFishID				= res.m_strFishID;
			TargetFishInfo.m_fFishLength			= res.m_fFishLen;
			TargetFishInfo.m_fFishLengthForHP		= res.m_fFishLen;
			
			UserInfo.LastFishRes					= null;
						
			// The scene change is deferred to a coroutine instead of running inside the response
			// callback.
			StartCoroutine( OnBattleStartAfter() );
		});
	}
	
	private IEnumerator OnBattleStartAfter()
	{
		yield return null;			// let be a packet. 
		// Marks battle play, shows the loading screen at zero progress and switches to the game
		// scene.
		BattleInfo.m_bPlay = true;
		LoadingCamera.BringIn( true );
		LoadingCamera.UpdateProgress( 0f );
		UnityScene.GoGame();
	}
	
	private void OnGiveUp() {
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		if ( D.L ) Debug.Log( "OnGiveUp" );
		
		// A confirmation popup asks before giving up; every answer first hides it, and only "yes"
		// sends the request.
		PopupCamera objPopUp = PopupCamera.Instantiate();
		objPopUp.m_textContents.LocalizedText 	= "#AskGiveUp";
		objPopUp.m_buttonYes.LocalizedText		= "#ButtonYes";
		
		objPopUp.m_delegateCommand = ( PopupCamera p, bool yes ) => 
		{
			p.Hide();
			
			if ( yes )
			{
				FishingReqRewardFishingBattle		 	req = new FishingReqRewardFishingBattle();
				req.m_nFriendHubUID	= BattleInfo.Instance.GetFriendHubUID();
				// Count is 5 times the relays past the last full step of five: at relay 7 it is 5
				// * (7 % 5) = 10.
				req.m_iCount						= 5 * ( BattleInfo.Instance.GetRelayCnt() % 5 );
				req.m_strAction						= "giveup";
				
				// Input stays locked until the server answers; the callback unlocks it before
				// checking for failure.
				UIManager.instance.LockInput();
				PhpManager.Instance.SendRequest( req, (FishingResRewardFishingBattle res)=> 
				{
					UIManager.instance.UnlockInput();
					if ( res.IsReturnFail ) {
						PopupCamera.InstantiateErrorMsg( res );
						return;
					}
					
					// Return code -2 is not treated as a failure here; the battle list is
					// re-fetched and redrawn instead, and this popup stays open.
					if ( res.m_iReturnCode == -2 ) {		// friend is fighting now
						if ( D.L ) Debug.LogError( "ReturnCode_Fail_FriendFightingNow" );	
						FishingReqGetFishingBattle req1 = new FishingReqGetFishingBattle();
						PhpManager.Instance.SendRequest( req1 , (FishingResGetFishingBattle resData)=> 
						{
							if ( resData.IsReturnFail )
							{
								PopupCamera.InstantiateErrorMsg( resData );
								return;
							}
							
							BattleInfo.ResetBattleDataList();
							RefreshUI();
						});
						
						return;
					}
					
					Hide();													// 닫고,  <- 새로 그려준다.
					// On success the popup closes, BattleInfo is reset and the battle list popup
					// redraws its current page.
					BattleInfo.Instance.ResetInfo();
					PopupFishingBattleCamera.Instance.RefreshCurrentPage();
				});
			}
		};
		
		objPopUp.Show();
	}
	#endregion
	
	#region popup show & hide
	public void Show() {
		StartCoroutine( ShowAfter( 0.1f ) );
	}
	
	public void Hide() {
		StartCoroutine( HideAfter() );
	}
	
	IEnumerator ShowAfter( float delay ) {
		// The popup is registered, faded in and shown only after a 0.1 second delay.
		yield return new WaitForSeconds( delay );
		PopupCameraManager.Push( this, GetType().ToString() );

		
		m_aniBlack.Show( true );
		m_panel.BringIn();
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPopUp );
	}
	
	/// <summary>
	/// Teardown order: pop from the manager, dismiss the panel, fade out the backdrop, notify the
	/// owner, then destroy this object immediately.
	/// </summary>
	IEnumerator HideAfter() {
		yield return null;
		
		PopupCameraManager.Pop( this );

		m_panel.Dismiss();

		m_aniBlack.Show( false );
		
		m_delegateHide( this );
		
		DestroyImmediate( gameObject );
	}
	#endregion
	
	/// <summary>
	/// Loads and clones the popup prefab. Returns null if the prefab or its component is missing;
	/// in the second case the clone is destroyed first.
	/// </summary>
	public static PopupFishingBattleDetailCamera Instantiate() 
	{
		Object objRoot = Resources.Load( "UI/PopupPanel/PopupFishingBattleDetailCamera" );
		if ( null == objRoot ) {
			if ( D.L ) Debug.LogError( "Resources.Load(PopupFishingBattleDetailCamera) fail" );
			return null;
		}
		
		GameObject go = Instantiate( objRoot ) as GameObject;
		PopupFishingBattleDetailCamera script = go.GetComponent<PopupFishingBattleDetailCamera>();	
		if ( null == script ) {
			if ( D.L ) Debug.LogError( "Resources.Load(PopupFishingBattleDetailCamera) -> GetComponent<PopupFishingBattleDetailCamera>() fail" );
			Destroy( go );
			return null;
		}
		
		return script;
	}

}
