/*
 * Shows a timed event-package popup. Instantiate loads the prefab. Init starts the countdown and
 * sets the default texts. Show pushes the popup onto PopupCameraManager and either renders the
 * package's rod, line, lure and reel models into a render texture or places an icon, then fades in
 * a frame later. Update drives the black-overlay fade and refreshes the remaining-time label every
 * frame until the end date passes, which hides the popup on its own. Button handlers report the
 * choice through m_delCommand. Hide pops the popup, frees the model camera and render texture,
 * destroys the whole object and then calls m_delClose.
 */
using UnityEngine;
using System;
using System.Collections;

public class PopupEventCamera : MonoBehaviour, IPopupCamera
{
	public Camera		m_camera;
	public UIPanel		m_panel;
	public SpriteRoot	m_imgBlack;
	public SpriteRoot	m_imgPriceBG;
	
	public Renderer		m_renderTopShopModelNormal;
	public Camera		m_cameraShopModelNormal;
	/// <summary>
	/// Created in Show and released in HideAfter; it stays null when Show takes the icon branch,
	/// which is why HideAfter checks it.
	/// </summary>
	RenderTexture 		m_texShopModelNormal = null;
	
	public GameObject 	m_objRenderTexture;
	public GameObject	m_objRTBG;
	
	public Transform	m_tmShopModelRod;
	public Transform	m_tmShopModelReel;
	public Transform	m_tmShopModelLure;
	public Transform	m_tmShopModelLine;
	public Transform	m_tmIconPos;
	public Transform	m_tmStarGlow;
	public Transform	m_tmCash;
	public Transform	m_tmGold;
	
	/// <summary>
	/// Model currently shown in the rod slot, on layer 10. The matching Temp field holds the model
	/// it replaced, moved to layer 14 and kept so CreateModelRod can hand it back if the same id is
	/// asked for again. The reel, lure and line pairs below follow the same rule.
	/// </summary>
	[HideInInspector]
	public GameObject	m_goShopModelRod = null;
	[HideInInspector]
	public GameObject	m_goShopModelRodTemp = null;
	[HideInInspector]
	public GameObject	m_goShopModelReel = null;
	[HideInInspector]
	public GameObject	m_goShopModelReelTemp = null;
	[HideInInspector]
	public GameObject	m_goShopModelLure = null;
	[HideInInspector]
	public GameObject	m_goShopModelLureTemp = null;
	[HideInInspector]
	public GameObject	m_goShopModelLine = null;
	[HideInInspector]
	public GameObject	m_goShopModelLineTemp = null;
	
	public SpriteText 	m_textPopupTitle;
	public SpriteText 	m_textFreeTag;
	
	public SpriteText 	m_textValueTag;
	public SpriteText 	m_textPrice;
	
	public SpriteText 	m_textDesc;
	public SpriteText 	m_textRemainTimeDesc;
	public SpriteText 	m_textItemInfoDesc;
	
	public SpriteText 	m_textFree;
	public SpriteText 	m_textPackage;
	public SpriteText 	m_textBtnLater;
	public SpriteText 	m_textBtnYes;
	
	/// <summary>
	/// Starts as TimeAnimation.Empty so Update can tick it before Init replaces it with the 0.2 s
	/// fade.
	/// </summary>
	TimeAnimation		m_aniBlack = TimeAnimation.Empty;
	
	DateTime		m_startDate;
	DateTime		m_endDate;
	ItemBoxData		m_data;
	int				m_iUIType;
	/// <summary>
	/// Set by Init and cleared once the end date passes; while true, Update recomputes the
	/// countdown text every frame.
	/// </summary>
	bool			m_bRemainTime;
	
	/// <summary>
	/// Called as (this, bLater, bYes): No sends (false, false), Later sends (true, false), and both
	/// Yes and the item-info popup's Yes send (false, true).
	/// </summary>
	public DelegateCommand	m_delCommand;
	
	public DelegateClose	m_delClose;
	
	public Camera		GetCamera()			{ return m_camera; }
	
	/// <summary>
	/// Fade callback for m_aniBlack: alpha is half of v, so v = 1 gives 0.5. Showing activates the
	/// overlay and stretches it to 1.1 times full size, EndShow pins alpha at 0.5, and EndHide
	/// deactivates it.
	/// </summary>
	private void		DelegateAniBlack( float v, TimeAnimation.Ani ani )
	{
		m_imgBlack.Color = new Color( 1.0f, 1.0f, 1.0f, v * 0.5f );
		if ( TimeAnimation.Ani.Showing == ani )
		{
			m_imgBlack.gameObject.SetActive(true);
			UnityUtil.SetFullSizeMore( m_imgBlack, 1.1f );
		}
		else if ( TimeAnimation.Ani.EndShow == ani )
		{
			m_imgBlack.Color = new Color( 1.0f, 1.0f, 1.0f, v * 0.5f );
			m_imgBlack.gameObject.SetActive(true);
			m_imgBlack.Color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );
		}
		else if ( TimeAnimation.Ani.EndHide == ani )
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}
	
	public void	OnEscape()
	{
		if (D.L)	Debug.Log( "OnEscape" );
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );
		Hide();
	}
	
	/// <summary>
	/// Opens a PopupBoxItemInfoCamera for the same ItemBoxData. That popup hides itself on either
	/// answer; its Yes is forwarded like OnYes, while its No only closes it and leaves this popup
	/// open.
	/// </summary>
	public void 	OnItemInfo()
	{
		if (D.L)	Debug.Log( "OnItemInfo" );
		
		PopupBoxItemInfoCamera	popup= PopupBoxItemInfoCamera.Instantiate();
		popup.m_delCommand = delegate ( bool bYes )
		{
			popup.Hide();
			
			if ( bYes )
			{
				if (D.L)	Debug.Log( "OnItemInfo Yes" );
				
				m_delCommand( this, false, true );
			}
		};
		popup.Show( m_data );
	}
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Ticks the overlay fade; before Init this is the Empty animation.
		m_aniBlack.Update();
		
		if ( m_bRemainTime )
		{
			// Only UI type 1 spins the star glow, by Time.deltaTime each frame.
			if ( 1 == m_iUIType )
				m_tmStarGlow.RotateAround( Vector3.forward, Time.deltaTime );
			
			UpdateRemainTimeText();
		}
	}
	
	/// <summary>
	/// Must run before Show: it passes this to UnityUtil.SetButtonScript, builds the 0.2 s fade and
	/// starts the countdown toward eventEndDate. Without it, m_bRemainTime stays false and Update
	/// never refreshes the time.
	/// </summary>
	public void Init( DateTime eventEndDate )
	{
		if (D.L)	Debug.Log( "PopupEventCamera Init" );
		
		UnityUtil.SetButtonScript( this );
		
		m_aniBlack = new TimeAnimation( 0.2f, DelegateAniBlack );
		
		m_bRemainTime = true;
		m_endDate = eventEndDate;
		
		SetDefaultLocalization();
	}
	
	private void	SetDefaultLocalization()
	{
		// The title and free tag get a "!" appended after localization; the other labels are set
		// by key.
		string	str0 = string.Format("{0}!", Localization.Get("#EventLimitedTitle"));
		m_textPopupTitle.LocalizedText = str0;
		
		string	str1 = string.Format("{0}!", Localization.Get("#Free"));
		m_textFreeTag.LocalizedText = str1;
		
		m_textValueTag.LocalizedText = "#EventValue";
		m_textDesc.LocalizedText = "#EventDESC";
		// Placeholder countdown until the first Update replaces it with the real remaining time.
		m_textRemainTimeDesc.LocalizedText = Localization.Get( "#EventRemainTimeDESC", "72:00:00" );
		m_textItemInfoDesc.LocalizedText = "#EventItemInfoDESC";
		
		// Default price until Show calls SetValueText with the package's m_iTotalCash.
		SetValueText( 149 );
		
		m_textFree.LocalizedText = "#Free";
		m_textPackage.LocalizedText = "#Package";
		m_textBtnLater.LocalizedText = "#ButtonLater";
		m_textBtnYes.LocalizedText = "#BuyMapTicketButtonBuyCash";
		
		// Sizes the price background to the price text width plus 8, then places the cash icon at
		// minus that width. For example, a 40-wide text gives a 48-wide background and the icon at
		// x = -48.
		float	fPriceWidth = m_textPrice.TotalWidth;
		m_imgPriceBG.width = fPriceWidth + 8.0f;
		Vector3	pos = m_tmCash.localPosition;
		pos.x = -m_imgPriceBG.width;
		m_tmCash.localPosition = pos;
		
		m_textPrice.Color = ShopInfo.colorCash_OnDarkBG;
		UnityUtil.SetLayerRecursively( m_tmGold, 14 );	// tmp only show cash price
	}
	
	private void	SetValueText( int totalCash )
	{
		m_textPrice.Text = Localization.GetRealCurrency( (float)totalCash );
	}
	
	/// <summary>
	/// Remaining time is the end date minus the local DateTime.Now, in ticks. At or past zero it
	/// hides the popup, records "EV_PACK1" through AppendFirstEnter and clears m_bRemainTime so
	/// Update stops calling here.
	/// </summary>
	private void	UpdateRemainTimeText()
	{
		Int64	iRemainTicks = m_endDate.Ticks - DateTime.Now.Ticks;
		
		if ( iRemainTicks > 0 )
		{
			m_bRemainTime = true;
		}
		else
		{
			if (D.L)	Debug.Log( "Hide - end event" );
			
			Hide();
			UserInfo.Instance.AppendFirstEnter( "EV_PACK1" );
			
			m_bRemainTime = false;
		}
		
		// Days are folded into hours so the label can exceed 24: 1 day 2 h 3 min 4 s reads
		// "26:03:04". The digits are wrapped in a white color tag, and the text after them returns
		// to #929292.
		TimeSpan	remainTime = TimeSpan.FromTicks( iRemainTicks );
		int			nHours = remainTime.Days * 24;
		string	str = string.Format( "[#FFFFFF]{0:00}:{1:00}:{2:00}[#929292]", remainTime.Hours + nHours, remainTime.Minutes, remainTime.Seconds );
		m_textRemainTimeDesc.LocalizedText = Localization.Get( "#EventRemainTimeDESC", str );
	}
	
	public void	Show( ItemBoxData data )
	{
		// Registers this popup with PopupCameraManager before anything is built; HideAfter pops it
		// again.
		PopupCameraManager.Push( this, GetType().ToString() );
		
		m_data = data;
		m_iUIType = m_data.m_iUIType;
		
		m_iUIType = 0;	// temp only normal!
		if ( 0 == m_iUIType )
		{
			m_objRenderTexture.SetActive( true );
			m_objRTBG.SetActive( true );
			
			m_tmIconPos.gameObject.SetActive( false );
			
			// A 1024x1024 RGB565 texture with a 16-bit depth buffer. The model camera draws into
			// it, and the same texture becomes _MainTex of m_renderTopShopModelNormal's material,
			// which is how the 3D models appear inside the UI.
			m_texShopModelNormal = new RenderTexture( 1024, 1024, 16, RenderTextureFormat.RGB565 );
			m_texShopModelNormal.wrapMode = TextureWrapMode.Clamp;
			m_texShopModelNormal.useMipMap = false;
			m_texShopModelNormal.isPowerOfTwo = true;
			m_texShopModelNormal.filterMode = FilterMode.Bilinear;
			m_texShopModelNormal.Create();
			
			m_cameraShopModelNormal.aspect = 1.75f;
			m_cameraShopModelNormal.depth = 0.0f;
			m_cameraShopModelNormal.targetTexture = m_texShopModelNormal;
			m_cameraShopModelNormal.depthTextureMode = DepthTextureMode.None;
			m_renderTopShopModelNormal.material.SetTexture( "_MainTex", m_texShopModelNormal );
			
			
			// 아이템 모델 표시
			string	itemId = string.Empty;
			// Fills each model slot with the first matching item only. Once a slot is non-null its
			// branch is skipped, so a second rod is ignored for the rod slot but is still tested
			// against line, lure and reel in that order.
			foreach ( BoxData boxData in m_data.m_listItem )
			{
				itemId = boxData.m_strItemId;
				
				if ( m_goShopModelRod == null && GameData.IsRod( itemId ) )
				{
					SetModelRod( itemId );
				}
				else if ( m_goShopModelLine == null && GameData.IsLine( itemId ) )
				{
					SetModelLine( itemId );
				}
				else if ( m_goShopModelLure == null && GameData.IsLure( itemId ) )
				{
					SetModelLure( itemId );
				}
				else if ( m_goShopModelReel == null && GameData.IsReel( itemId ) )
				{
					SetModelReel( itemId );
				}
			}
			
			// Replaces the default price from SetDefaultLocalization with the package total.
			SetValueText( data.m_iTotalCash );
		}
		else
		{
			// Icon branch: the icon prefab for m_data.m_strID is parented under m_tmIconPos at 1.5
			// scale and z -1.
			m_objRenderTexture.SetActive( false );
			m_objRTBG.SetActive( false );
			
			m_tmIconPos.gameObject.SetActive( true );
			UnityEngine.Object	prefabIcon = Resources.Load( GameData.GetIconPath( m_data.m_strID ) );
			GameObject	goIcon = Instantiate( prefabIcon ) as GameObject;
			
			Transform	tmIcon = goIcon.transform;
			tmIcon.parent = m_tmIconPos;
			tmIcon.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
			tmIcon.localPosition = new Vector3( 0.0f, 0.0f, -1.0f );
		}
		
		// The popup becomes visible one frame later, in ShowAfter.
		StartCoroutine( ShowAfter() );
	}
	
	/// <summary>
	/// Reached from OnEscape, OnNo and the expired countdown; OnLater and OnYes leave closing to
	/// the m_delCommand receiver.
	/// </summary>
	public void	Hide()
	{
		StartCoroutine( HideAfter() );
	}

	IEnumerator ShowAfter()
	{
		// Waits one frame so the content built in Show exists before the panel animates in.
		yield return null;
		gameObject.SetActive( true );
		
		m_aniBlack.Show( true );
		m_panel.BringIn();
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPopUp );
	}

	IEnumerator HideAfter()
	{
		// After a frame: pop from the manager, dismiss and fade, destroy the model camera, the
		// render-top object, the render texture and finally this popup, and only then notify
		// m_delClose.
		yield return null;
		
		PopupCameraManager.Pop( this );
		
		m_panel.Dismiss();
		m_aniBlack.Show( false );
		
		gameObject.SetActive( false );
		
		GameObject.DestroyImmediate( m_cameraShopModelNormal.gameObject );
		GameObject.DestroyImmediate( m_renderTopShopModelNormal.gameObject );
		
		// Release frees the texture's hardware resources before Destroy removes the asset.
		if ( m_texShopModelNormal != null )
		{
			m_texShopModelNormal.Release();
			Destroy( m_texShopModelNormal );
			m_texShopModelNormal = null;
		}
		
		GameObject.DestroyImmediate( gameObject );
		
		if ( m_delClose != null )
			m_delClose();
	}
	
	
	/// <summary>
	/// Reports (false, false) and closes; with no m_delCommand it plays the sound and returns
	/// without hiding.
	/// </summary>
	private void	OnNo()
	{
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );
		if ( m_delCommand == null )	return;
		m_delCommand( this, false, false );
		
		Hide();
	}
	
	/// <summary>
	/// Reports (true, false) and keeps the popup open.
	/// </summary>
	private void	OnLater()
	{
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );
		if ( m_delCommand == null )	return;
		m_delCommand( this, true, false );
	}
	
	/// <summary>
	/// Reports (false, true); the popup stays open unless the receiver hides it.
	/// </summary>
	private void	OnYes()
	{
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );
		if ( m_delCommand == null )	return;
		
		m_delCommand( this, false, true );
	}
	
	/// <summary>
	/// Loads the prefab from Resources and returns its PopupEventCamera; if that component is
	/// missing, the instance is destroyed and null is returned. The caller still has to call Init
	/// and Show.
	/// </summary>
	static public PopupEventCamera	Instantiate()
	{
		UnityEngine.Object	obj = Resources.Load( "UI/PopupPanel/PopupEventCamera" );
		GameObject			go = Instantiate( obj ) as GameObject;
		
		PopupEventCamera	popup = go.GetComponent<PopupEventCamera>();
		if ( null == popup ) { if (D.L)	Debug.LogError( "Resources.Load(PopupEventCamera) -> GetComponent<PopupEventCamera>() fail" ); Destroy( go ); return null; }
		
		return popup;
	}
	
	#region --Model_Reel--
	/// <summary>
	/// The reel id is mapped to a reel model id, and that model id is what gets compared with the
	/// current and parked objects. Unknown reel data logs and returns with nothing changed.
	/// </summary>
	private void SetModelReel(string reelid)
	{
		ItemReelData data = GameData.GetItemReel(reelid);
		
		if(data == null) {
			if(D.L) {
				Debug.LogError("SetModelReel data null. reel id : " + reelid);
			}
			return;
		}
		
		string reelModelId = data.m_strReelModel;
		
		GameObject target = null;
		// If the same model is already shown there is nothing to do; otherwise the current model
		// is held in target to be parked as the Temp copy.
		if(m_goShopModelReel != null) {
			if(m_goShopModelReel.name == reelModelId)
				return;
			target = m_goShopModelReel;
		}
		
		m_goShopModelReel = CreateModelReel(reelModelId);
		
		if(m_goShopModelReel == null) {
			if(D.L) {
				Debug.LogError("m_goShopModelReel null. reel id : " + reelModelId);
			}
			return;
		}
		m_goShopModelReel.transform.parent = m_tmShopModelReel;
		SetModelReelGoodPosition();
		
		// The new model goes to layer 10 and the replaced one to layer 14, where it waits in the
		// Temp field for reuse.
		UnityUtil.SetLayerRecursively(m_goShopModelReel, 10);
		
		if(target != null) {
			UnityUtil.SetLayerRecursively(target, 14);
			m_goShopModelReelTemp = target;
		}
	}
	#endregion
	
	#region --Model_Rod--
	/// <summary>
	/// Same swap as SetModelReel, but the id itself is compared with the shown model's name.
	/// </summary>
	private void SetModelRod(string id)
	{
		GameObject target = null;
		if(m_goShopModelRod != null) {
			if(m_goShopModelRod.name == id)
				return;
			target = m_goShopModelRod;
		}
		
		m_goShopModelRod = CreateModelRod(id);
		m_goShopModelRod.transform.parent = m_tmShopModelRod;
		SetModelRodGoodPosition();
		
		UnityUtil.SetLayerRecursively(m_goShopModelRod, 10);
		
		if(target != null) {
			UnityUtil.SetLayerRecursively(target, 14);
			m_goShopModelRodTemp = target;
		}
	}
	#endregion
	
	#region --Model_Lure--
	private void SetModelLure(string id)
	{
		GameObject target = null;
		if(m_goShopModelLure != null) {
			if(m_goShopModelLure.name == id)
				return;
			target = m_goShopModelLure;
		}
		
		m_goShopModelLure = CreateModelLure(id);
		m_goShopModelLure.transform.parent = m_tmShopModelLure;
		SetModelLureGoodPosition();
		
		UnityUtil.SetLayerRecursively(m_goShopModelLure, 10);
		
		if(target != null) {
			UnityUtil.SetLayerRecursively(target, 14);
			m_goShopModelLureTemp = target;
		}
	}
	#endregion
	
	#region --Model_Line--
	private void SetModelLine(string id)
	{
		GameObject target = null;
		if(m_goShopModelLine != null) {
			if(m_goShopModelLine.name == id)
				return;
			target = m_goShopModelLine;
		}
		
		m_goShopModelLine = CreateModelLine(id);
		m_goShopModelLine.transform.parent = m_tmShopModelLine;
		SetModelLineGoodPosition();
		
		UnityUtil.SetLayerRecursively(m_goShopModelLine, 10);
		
		if(target != null) {
			UnityUtil.SetLayerRecursively(target, 14);
			m_goShopModelLineTemp = target;
		}
	}
	#endregion

	#region --Create_Model--
	/// <summary>
	/// Reuses the parked Temp reel when its name equals the model name and clears the field so it
	/// is handed out only once. A Temp with any other name is destroyed, so at most one reel is
	/// parked; otherwise GameData.CreateReel builds a new one.
	/// </summary>
	private GameObject CreateModelReel(string id)
	{
		ItemReelData data = GameData.GetItemReel(id);
		id = data.m_strReelModel;
		
		if(m_goShopModelReelTemp != null) {
			if(m_goShopModelReelTemp.name == id) {
				GameObject result = m_goShopModelReelTemp;
				m_goShopModelReelTemp = null;
				return result;
			} else {
				Destroy(m_goShopModelReelTemp);
				m_goShopModelReelTemp = null;
			}
		}
		
		GameObject obj = GameData.CreateReel(data);
		
		return obj;
	}
	
	/// <summary>
	/// Same reuse-or-destroy rule for rods, then builds from ItemRodData.
	/// </summary>
	private GameObject CreateModelRod(string id)
	{
		if(m_goShopModelRodTemp != null) {
			if(m_goShopModelRodTemp.name == id) {
				GameObject result = m_goShopModelRodTemp;
				m_goShopModelRodTemp = null;
				return result;
			} else {
				Destroy(m_goShopModelRodTemp);
				m_goShopModelRodTemp = null;
			}
		}
		
		ItemRodData data = GameData.GetItemRod(id);
		GameObject obj = GameData.CreateRod(data);
		
		return obj;
	}
	
	private GameObject CreateModelLure(string id)
	{
		if(m_goShopModelLureTemp != null) {
			if(m_goShopModelLureTemp.name == id) {
				GameObject result = m_goShopModelLureTemp;
				m_goShopModelLureTemp = null;
				return result;
			} else {
				Destroy(m_goShopModelLureTemp);
				m_goShopModelLureTemp = null;
			}
		}
		
		ItemBaitData data = GameData.GetItemLure(id);
		GameObject obj = GameData.CreateLure(data);
		
		return obj;
	}
	
	private GameObject CreateModelLine(string id)
	{
		if(m_goShopModelLineTemp != null) {
			if(m_goShopModelLineTemp.name == id) {
				GameObject result = m_goShopModelLineTemp;
				m_goShopModelLineTemp = null;
				return result;
			} else {
				Destroy(m_goShopModelLineTemp);
				m_goShopModelLineTemp = null;
			}
		}
		
		ItemLineData data = GameData.GetItemLine(id);
		GameObject obj = GameData.CreateLine(data);
		
		return obj;
	}
	#endregion
	
	#region --GoodPosition--
	void SetModelRodGoodPosition()
	{
		Transform tr = m_goShopModelRod.transform;
		
		// msh_rod004 is lifted and turned differently; every other name gets the origin and a
		// shared rotation, all at a scale of about 13.425.
		string meshName = GameData.GetRodMeshName(tr);
		
		
		if(meshName == "msh_rod004") {
			tr.localPosition = new Vector3(0.0000000f, 0.2658691f, 0.0000000f);
			tr.localRotation = Quaternion.Euler(273.8185f, 113.4075f, 304.1161f);
			tr.localScale = new Vector3(13.42501f, 13.42500f, 13.42500f);
		} else if(meshName == "msh_rod001" ||
					meshName == "msh_rod002" || 
					meshName == "msh_rod003") {
			tr.localPosition = new Vector3(0, 0, 0);
			tr.localRotation = Quaternion.Euler(273.2251f, 159.0724f, 258.5281f);
			tr.localScale = new Vector3(13.42501f, 13.42500f, 13.42500f);
		} else {
			tr.localPosition = new Vector3(0, 0, 0);
			tr.localRotation = Quaternion.Euler(273.2251f, 159.0724f, 258.5281f);
			tr.localScale = new Vector3(13.42501f, 13.42500f, 13.42500f);
		}
	}
	
	void SetModelReelGoodPosition()
	{
		// Reading MeshFilter.mesh gives an instanced copy whose name carries an " Instance"
		// suffix, so the suffix is stripped before comparing. Each known reel mesh gets its own
		// offset and rotation at a scale of about 25.887.
		Mesh mesh = m_goShopModelReel.GetComponent<MeshFilter>().mesh;
		string meshName = mesh.name.Replace(" Instance", "");
		
		Transform tr = m_goShopModelReel.transform;
		
		if(meshName == "msh_reel001") {
			tr.localPosition = new Vector3(0, -0.005126f, 0);
			tr.localRotation = Quaternion.Euler(359.8224f, 149.5589f, 3.596307f);
			tr.localScale = new Vector3(25.88697f, 25.88697f, 25.88697f);
		} else if(meshName == "msh_reel002") {
			tr.localPosition = new Vector3(0, -0.419189f, 0);
			tr.localRotation = Quaternion.Euler(82.45776f, 317.2282f, 180f);
			tr.localScale = new Vector3(25.88697f, 25.88697f, 25.88697f);
		} else if(meshName == "msh_reel003") {
			tr.localPosition = new Vector3(0, -0.034545f, 0);
			tr.localRotation = Quaternion.Euler(13.6792f, 137.2282f, 2.216926f);
			tr.localScale = new Vector3(25.88697f, 25.88697f, 25.88697f);
		} else if(meshName == "msh_reel004") {
			tr.localPosition = new Vector3(-0.2340240f, -0.0421142f, 0.6824951f);
			tr.localRotation = Quaternion.Euler(30.10106f, 165.3172f, 3.551008f);
			tr.localScale = new Vector3(25.88697f, 25.88697f, 25.88697f);
		} else {
			// Unknown reel meshes log and fall back to the identity transform.
			if(D.L) {
				Debug.LogError("SetModelReelGoodPosition: mesh_name = " + meshName);
			}
			tr.localPosition = Vector3.zero;
			tr.localRotation = Quaternion.Euler(0, 0, 0);
			tr.localScale = Vector3.one;
		}
	}
	
	void SetModelLureGoodPosition()
	{
		// Same name handling as reels; lures share a scale of about 16.788, and msh_lure003 and
		// 004 share a position but differ in tilt.
		Mesh mesh = m_goShopModelLure.GetComponent<MeshFilter>().mesh;
		string meshName = mesh.name.Replace(" Instance", "");
		
		Transform tr = m_goShopModelLure.transform;
		
		if(meshName == "msh_lure001") {
			tr.localPosition = new Vector3(0, -0.322876f, 0);
			tr.localRotation = Quaternion.Euler(5.606957f, 237.0225f, 6.434086f);
			tr.localScale = new Vector3(16.78842f, 16.78842f, 16.78842f);
		} else if(meshName == "msh_lure002") {
			tr.localPosition = new Vector3(0, -0.145141f, 0);
			tr.localRotation = Quaternion.Euler(359.4806f, 246.3369f, 1.7f);
			tr.localScale = new Vector3(16.78842f, 16.78842f, 16.78842f);
		} else if(meshName == "msh_lure003") {
			tr.localPosition = new Vector3(0, 0.0479736f, 0);
			tr.localRotation = Quaternion.Euler(8.2915100f, 250.165600f, -0.000514f);
			tr.localScale = new Vector3(16.78842f, 16.78842f, 16.78842f);
		} else if(meshName == "msh_lure004") {
			tr.localPosition = new Vector3(0, 0.0479736f, 0);
			tr.localRotation = Quaternion.Euler(14.06943f, 250.1655f, -0.000522f);
			tr.localScale = new Vector3(16.78842f, 16.78842f, 16.78842f);
		} else {
			if(D.L) {
				Debug.LogError("SetModelLureGoodPosition: mesh_name = " + meshName);
			}
			tr.localPosition = Vector3.zero;
			tr.localRotation = Quaternion.Euler(0, 0, 0);
			tr.localScale = Vector3.one;
		}
	}
	
	void SetModelLineGoodPosition()
	{
		// Lines take the identity transform under m_tmShopModelLine, with no per-mesh tuning.
		Transform tr = m_goShopModelLine.transform;
		
		tr.localPosition = Vector3.zero;
		tr.localRotation = Quaternion.Euler(0, 0, 0);
		tr.localScale = Vector3.one;
	}
	#endregion
	
	/// <summary>
	/// bLater and bYes are never both true in the calls made here.
	/// </summary>
	public delegate void	DelegateCommand( PopupEventCamera popup, bool bLater, bool bYes );
	public delegate void	DelegateClose();
}
