/*
 * Shows a friend's profile popup with id, last connection text, profile picture and country flag.
 * It offers two actions: visiting the friend's aquarium and deleting the friend. Init must be
 * given the list item before Show, because the text and picture requests read the friend record
 * from it. Both actions report back through owner-assigned delegates. Show and Hide push and pop
 * the popup on PopupCameraManager with a faded black backdrop, as in the other popup cameras.
 */
using UnityEngine;
using System.Collections;

public class PopupFriendInfoCamera : MonoBehaviour, IPopupCamera
{
	public UIPanel			m_panel;
	public GameObject		m_picCountry;
	public GameObject 		m_picProfile;
	public SpriteRoot		m_imgBlack;
	public SpriteText 		m_textTitle;
	public SpriteText 		m_textId;
	public SpriteText 		m_textLastConnection;
	public SpriteText 		m_textDesc;
	public SpriteText 		m_textGoAqua;
	public SpriteText 		m_textDeleteFriend;
	
	/// <summary>
	/// Source list item; its friend record (GetData) and index drive everything the popup shows and
	/// removes.
	/// </summary>
	private PopupFriendV2Item m_data;
	
	public delegate void 	DelegateOnDeleteFriend( PopupFriendInfoCamera info );
	/// <summary>
	/// Called after the server confirms a deletion; this popup does not hide itself on that path.
	/// </summary>
	public DelegateOnDeleteFriend m_delOnDeleteFriend;
	
	public delegate void	DelegateGoFriendAqua();
	public DelegateGoFriendAqua	m_delGoFriendAqua;
	
	private TimeAnimation m_aniBlack = TimeAnimation.Empty;
	
	#region TIME_ANIMATION
	private void DelegateAniBlack( float v, TimeAnimation.Ani ani ) {
		// Backdrop alpha is half the animation progress, so it peaks at 0.5.
		m_imgBlack.Color = new Color( 1f, 1f, 1f, v * 0.5f );
		if ( ani == TimeAnimation.Ani.BeginShow ) {
			m_imgBlack.gameObject.SetActive( true );
			UnityUtil.SetFullSizeMore( m_imgBlack, 1.1f );
		}
		else if ( ani == TimeAnimation.Ani.EndHide ) {
			m_imgBlack.gameObject.SetActive( false );
		}
	}
	#endregion
	
	#region IPopupCamera implements
	public Camera GetCamera() { return base.camera; }
	public void OnEscape() {
		if ( D.L ) Debug.Log( "OnEscape" );
		Hide();
	}
	#endregion

	#region MonoBehaviour
	private void Awake() {
		// Backdrop is created here and hidden at once, while camera checks and button wiring wait
		// until Start.
		m_aniBlack = new TimeAnimation( 0.2f, DelegateAniBlack );
		m_aniBlack.HideJust();
	}
	
	private void Start() {
		
		UnityUtil.CheckRenderCamera( this, camera );
		UnityUtil.SetButtonScript( this );
	}
	
	private void Update() {
		m_aniBlack.Update();
	}
	#endregion
	
	public void Init( PopupFriendV2Item data ) {
		m_data = data;
		
		SetDefaultText();
		SetUserInfoTexture();
	}
	
	private void SetUserInfoTexture() {
		PictureManager.Instance.RequestProfile( m_data.GetData().hub_uid, 
			( Texture tex ) => {
				// The profile texture is applied as delivered, without a null check.
				m_picProfile.renderer.material.SetTexture( "_MainTex", tex );
		});
		
		PictureManager.Instance.RequestCountryFlag( m_data.GetData().hub_uid,
			( Texture tex ) => {
				// The flag is moved to the visible layer only when a texture arrived; a null
				// texture is still assigned but leaves the layer unchanged.
				if ( tex != null ) UnityUtil.SetLayerRecursively( m_picCountry, 13 );		// Show
				m_picCountry.renderer.material.SetTexture( "_MainTex", tex );
		});
	}
	
	private void SetDefaultText() {
		m_textTitle.LocalizedText 			= "#FriendInfo";
		// German and French get a tighter 0.75 line spacing for the description.
		if ( Localization.IsDE || Localization.IsFR ) m_textDesc.lineSpacing = 0.75f;
		m_textDesc.LocalizedText 			= "#VisitFriendAquaGuide";
		m_textGoAqua.LocalizedText 			= "#VisitAqua";
		m_textDeleteFriend.LocalizedText	= "#DeleteFriend";
	
		m_textId.LocalizedText 				= m_data.GetData().hub_id;
		// Copies the already formatted last-connection text from the list item rather than
		// formatting it again.
		m_textLastConnection.LocalizedText 	= m_data.m_textLastConnection.Text;
	}
	
	/// <summary>
	/// Returns the source item's index, so an owner can tell which list entry a deletion refers to.
	/// </summary>
	public int GetRemoveItemIdx() {
		return m_data.GetIndex();
	}
	
	#region popup show & hide
	public void Show() {	
		StartCoroutine( ShowAfter() );
	}
	
	IEnumerator ShowAfter() {
		yield return null;	// for init, 하고는 이펙트 떄문에 다른 panel 들이 번갈아 함께 보이는 것 같다. 
		PopupCameraManager.Push( this, GetType().ToString() );
		
		m_aniBlack.Show( true );
		m_panel.BringIn();
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPopUp );
	}

	/// <summary>
	/// Plays the press sound itself, so OnEscape and OnHide both get it.
	/// </summary>
	public void Hide() {
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		StartCoroutine( HideAfter() );
	}
	
	IEnumerator HideAfter() {
		// Waits one frame, then pops, dismisses, fades out and destroys this object immediately.
		yield return null;
		
		PopupCameraManager.Pop( this );

		m_panel.Dismiss();

		m_aniBlack.Show( false );
		
		DestroyImmediate( gameObject );
	}
	#endregion

	private void OnHide() {
		if ( D.L ) Debug.Log( "OnHide" );
		Hide();
	}
	
	private void OnGoFriendAqua() {
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonGoAqua );
		// A loading indicator covers the request and is hidden first in the callback, whatever the
		// result.
		PluginManager.Instance.ShowLoading();
		
		var req = new FishingReqVisitFriendAqua();
		req.m_nFriendHubUID 	= m_data.GetData().hub_uid;

		PhpManager.Instance.SendRequest( req, ( FishingResVisitFriendAqua res ) => {
			PluginManager.Instance.HideLoading();
			if ( res.IsReturnFail ) {
				PopupCamera.InstantiateSimple( "#Error_ResFail" );
				return;
			}
			
			// On success the response, friend uid and social mode are stored in AquaInfo statics
			// for the aquarium view; then the popup hides and the owner's callback runs.
			AquaInfo.m_resFriendAqua	= res;
			AquaInfo.m_nFriendHubUID	= req.m_nFriendHubUID;
			AquaInfo.m_bSocialMode		= true;
			
			if (D.L) Debug.Log("[Friend]");
			if (D.L) Debug.Log("MainAquaId : " + AquaInfo.m_resFriendAqua.m_strMainAquaID);
			if (D.L) Debug.Log("ItemId : " + AquaInfo.m_resFriendAqua.m_strItemID);
			if (D.L) Debug.Log("ItemCount : " + AquaInfo.m_resFriendAqua.m_iItemCount);
			if (D.L) Debug.Log("FishCount : " + AquaInfo.m_resFriendAqua.m_listAquaFish.Count);
			
			Hide();
			
			if( m_delGoFriendAqua != null )
				m_delGoFriendAqua();
			
		});
	}
	
	private void OnDeleteFriend() {
		if ( D.L ) Debug.LogWarning( "OnDeleteFriend()" );
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPress );
		
		Hub2Friend Data = m_data.GetData();
		// A missing friend record aborts before any request is sent.
		if ( Data == null ){
			if ( D.L ) Debug.LogError( "data null" );
			return;
		}
		
		FishingReqDelFriend req = new FishingReqDelFriend();
		req.m_nFriendHubUID = Data.hub_uid;
		PhpManager.Instance.SendRequest( req, (FishingResDelFriend res)=>
		{
			if ( res.IsReturnFail ) {
				if ( D.L ) Debug.LogWarning( "Fail" );
				PopupCamera.InstantiateErrorMsg( res );
				return;
			}
			
			if( m_delOnDeleteFriend != null ){
				m_delOnDeleteFriend( this );
			} else {
				if ( D.L ) Debug.LogError( "m_delOnDeleteFriend null" );
			}
		});
	}
	
	public static PopupFriendInfoCamera Instantiate() 
	{		
		Object objRoot = Resources.Load( "UI/PopupPanel/PopupFriendInfoCamera" );
		if ( null == objRoot ) {
			if ( D.L ) Debug.LogError( "Resources.Load(PopupFriendInfoCamera) fail" );
			return null;
		}
		
		GameObject go = Instantiate( objRoot ) as GameObject;
		PopupFriendInfoCamera script = go.GetComponent<PopupFriendInfoCamera>();	
		if ( null == script ) {
			if ( D.L ) Debug.LogError( "Resources.Load(PopupFriendInfoCamera) -> GetComponent<PopupFriendInfoCamera>() fail" );
			Destroy( go );
			return null;
		}
		
		return script;
	}

}
