/*
 * Represents one row in an add-friend list. A row either shows a user record with an Add button,
 * or acts as a "more friends" entry showing only a platform-dependent label. Set fills the row.
 * RequestImage lazily loads the profile and flag textures for real user rows, and DestroyImage
 * hides them again by moving them to a hidden layer. Pressing Add sends a friend request through
 * Hub2Manager, after a friend-count limit check, and notifies the owner through
 * m_delOnButtonAction on success.
 */
using UnityEngine;

public class PopupFriendV2AddItem : MonoBehaviour
{
	public delegate void DelegateOnAction( PopupFriendV2AddItem info );
	
	[HideInInspector] public Transform 	m_tm;
	
	// to show
	public TextMesh 	m_textName;
	public SpriteRoot	m_imgProfileOutline;
	public GameObject 	m_picCountry;
	public GameObject 	m_picProfile;
	
	// to show control
	public GameObject	m_objBtnAdd;
	
	public UIButton		m_btnAdd;
	
	private Hub2UserInfo		m_data;
	private int					m_iIdx;
	
	/// <summary>
	/// When true, the row is the "more friends" entry and m_data is left unassigned, so image and
	/// data paths return early.
	/// </summary>
	private bool 				m_bMoreFriendsType = false;
	
	private FriendUIState 		m_eUIState;
	
	public delegate void		DelegateOnAddFriend( PopupFriendV2AddItem info );
	public DelegateOnAddFriend	m_delOnAcceptFriend;
	
	public DelegateOnAction 	m_delOnButtonAction;
	
	[HideInInspector] public float m_fOldY = -9999f;
	
	#region MonoBehaviour
	private void Awake()
	{
		m_tm = transform;
	}
	
	private void Start()
	{
		UnityUtil.SetButtonScript( this );
	}
	
	#endregion
	
	public void SetIndex( int iNewIdx ) {
		m_iIdx = iNewIdx;
	}
	public int GetIndex() {
		return m_iIdx;
	}
	
	public Hub2UserInfo GetData() {
		return m_data;
	}
	
	public void Set( int iIdx, Hub2UserInfo data, bool bMoreFriendsType ) {
		// The Add button is pointed at this row each time, so its handler methods run on this
		// instance.
		m_btnAdd.scriptWithMethodToInvoke = this;
		m_iIdx 						= iIdx;
		m_bMoreFriendsType			= bMoreFriendsType;
		
		UnityUtil.SetLayerRecursively( this, 8 );									// always
		
		if ( m_bMoreFriendsType ) {
			// On Samsung builds the label reads as generic other friends; otherwise the
			// Facebook-worded key is used.
			if ( PluginCommonSetting.IsSamsung ) {
				m_textName.text 	= Localization.Get( "#OtherFriends" );
			}
			else {
				m_textName.text 	= Localization.Get( "#OtherHubFacebookFriends" );	
			}
		}
		else {
			m_data 						= data;
			m_textName.text				= m_data.hub_id;
			
			SetDefaultText();
		}
	}
	
	private void Update()
	{
		
	}
	
	
	
	private void SetDefaultText()
	{
		m_btnAdd.LocalizedText			= "#Add";
		Localization.ResizeToSinglelineLocalizeText( m_btnAdd.spriteText, "#Add" );
	}
	

	public void ChangeUIState( FriendUIState eState ) {
		m_eUIState	= eState;
	
		// The state is stored before this check, so UpdateUI can reapply it later even when the
		// row has no add button.
		if ( m_objBtnAdd == null ) return;	// it case : In Popup use
		UnityUtil.SetLayerRecursively( m_objBtnAdd, 8 );	// always, top층
	}
	
	public void UpdateUI() {
		ChangeUIState( m_eUIState );
	}
	
	public void RequestImage()
	{
		if ( m_bMoreFriendsType ) return;
		if ( m_data == null ) return;
		
		// A uid of zero or below has no server pictures; the flag is hidden and no request is
		// made.
		if ( m_data.hub_uid <= 0 ) {	// 아직 DB에 uid 가 입력되지 않았다.
			UnityUtil.SetLayerRecursively( m_picCountry, 14 );
			return;
		}
		
		PictureManager.Instance.RequestProfile( m_data.hub_uid, 
			( Texture tex ) => { 
				if ( tex == null ) return;
				// The row may be destroyed before the texture arrives; Unity's null comparison on
				// this catches that, so the callback skips the update.
				if ( this == null ) return;
				if ( m_picProfile == null ) return;
				m_picProfile.renderer.material.SetTexture( "_MainTex", tex );
		});		
		PictureManager.Instance.RequestCountryFlag( m_data.hub_uid, 
			( Texture tex ) => { 
				if ( tex == null ) return;
				if ( this == null ) return;
				if ( m_picCountry == null ) return;
				UnityUtil.SetLayerRecursively( m_picCountry, 13 );	// show
				m_picCountry.renderer.material.SetTexture( "_MainTex", tex );
		});
	}
	
	/// <summary>
	/// Pictures are only moved to the hidden layer 14; the textures stay assigned and RequestImage
	/// can show them again.
	/// </summary>
	public void DestroyImage()
	{
		if ( m_picProfile != null ) {
			m_picProfile.gameObject.layer 	= 14;	// Hide
		}
		if ( m_picCountry != null ) {
			m_picCountry.gameObject.layer 	= 14;	// Hide
		}
	}
	
	private void OnDetailInfo() {
		if (D.L) Debug.Log( "OnDetailInfo id : " + m_data.hub_id );
	}
		
	private void OnAddFriend() {	
		// Input is locked briefly so repeated taps do not send duplicate requests.
		PluginManager.LockInputTimer( 0.5f );
		SendRequestAddPacket( m_data.hub_uid );
	}
	
	private void DelegateCommand( PopupCamera popup, bool yes ) {
		popup.Hide();
	}
	
	
	
	
	/////////////////////////////////// request
	
	// 친구신청 보냄. 
	private void SendRequestAddPacket( long hub_uid ) {
		
		// Stops at 100 or more in-game friends and shows the limit message instead of sending.
		if ( UserInfo.ListFriendInGame.Count > 99 ) {
			PopupCamera.InstantiateSimple( "#FriendListLimit" );
			return;
		}
		
		Hub2Manager.Instance.Request_FriendRequest( hub_uid, (bool success, bool add_friend) => {
			if( success ){
				PopupCamera.InstantiateSimple( "#RequestAddFriend" );
				
				// The owner is notified only on success, after the confirmation message is shown.
				if( m_delOnButtonAction != null )
					m_delOnButtonAction(this);
			}
		});
	}
}
