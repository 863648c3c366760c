/*
 * Builds a popup that lists the player's aquariums as places to move a fish to, followed by shop
 * entries for aquariums the player owns no version of. Instantiate loads the prefab and calls
 * Init, which fills the scroll list with PopupAquaMoveListItem rows and points each row's move
 * callback at OnMoveFish, which passes the chosen row on to m_delMoveFish. Show pushes the popup
 * onto PopupCameraManager and fades in a dark backdrop. Hide, also reached through OnEscape, pops
 * it and destroys the whole object, so an instance is shown only once.
 */
using UnityEngine;
using System.Collections.Generic;


public class PopupAquaMoveListCamera : MonoBehaviour, IPopupCamera
{
	/////////////////////////////////////////////
	// public properties.
	public static PopupAquaMoveListCamera Instance; // singleton.
	public Camera m_cameraPopup;
	/// <summary>
	/// Template row handed to CreateItem for every entry; Init deactivates it only after all rows
	/// have been created from it.
	/// </summary>
	public GameObject m_objItem;
	public SpriteText m_textTitle;
	public UIPanel m_mainPanel;
	public UIScrollList m_sclMyAqua = null;
	public SpriteRoot m_imgBlack;

	/////////////////////////////////////////////
	// private properties
	private List<PopupAquaMoveListItem> m_listItem;

	public delegate void DelegateMoveFish ( PopupAquaMoveListItem info );
	public delegate void DelegateClose ();
	/// <summary>
	/// Receives the row whose move button was pressed; while it stays null, presses are ignored.
	/// </summary>
	public DelegateMoveFish m_delMoveFish = null;
	public DelegateClose m_delClose = null;

	#region IPopupCamera

	public Camera GetCamera()
	{
		return m_cameraPopup;
	}

	public void OnEscape()
	{
		if ( D.L ) Debug.Log ( "OnEscape" );

		Hide();
	}

	#endregion

	private void Awake () {
		Instance = this; // singleton.
	}
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Advances the backdrop fade every frame; the field initializer gives a do-nothing
		// animation so this call works before Init replaces it.
		m_aniBlack.Update();
	}

	// Black Screen
	TimeAnimation m_aniBlack = new TimeAnimation ( 1.0f, delegate(float v, TimeAnimation.Ani ani){} );
	private void DelegateAniBlack ( float v, TimeAnimation.Ani ani ) {
		// Alpha is v*0.5, so a fully shown backdrop is at most half opaque.
		m_imgBlack.Color = new Color(1,1,1,v*0.5f);
		if ( ani == TimeAnimation.Ani.Init ) {
			// On Init the backdrop is stretched to 1.1 times full size before being shown; on
			// EndHide it is switched off.
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		} else if ( ani == TimeAnimation.Ani.EndHide ) {
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	//---------------------------------------------
	// Function
	//---------------------------------------------
	public static PopupAquaMoveListCamera Instantiate () 
	{
		// Returns null if the prefab is missing or lacks this component, so callers must check
		// before calling Show.
		Object prefab = Resources.Load ( "UI/PopupPanel/PopupAquaMoveListCamera" );
		if ( null == prefab ) 
		{
			if ( D.L ) Debug.LogError ("Resources.Load(PopupAquaMoveListCamera) fail");
			return null;
		}
		
		GameObject obj = Instantiate ( prefab ) as GameObject;
		PopupAquaMoveListCamera script = obj.GetComponent<PopupAquaMoveListCamera> ();
		if ( null == script ) 
		{
			if ( D.L ) Debug.LogError ("Resources.Load(PopupAquaMoveListCamera) -> GetComponent<PopupAquaMoveListCamera>() fail");
			// The spawned object is destroyed so a failed load leaves nothing behind in the scene.
			Destroy ( obj );
			return null;
		}
		script.Init();
		return script;
	}

	private void Init () 
	{
		IUIListObject listObject = null;
		PopupAquaMoveListItem listAquaScript = null;

		m_listItem = new List<PopupAquaMoveListItem>();

		// Base IDs of the aquariums the player owns, used by the second pass to drop shop entries
		// for aquariums already owned in some version.
		List<string> createdListAquaOrg = new List<string>();	//	through create event
		string strAquaBaseIdTmp = string.Empty;
		string strHadCreatedAquaBaseId = string.Empty;

		foreach ( FishingAquarium aquaData in UserInfo.Data.m_listAquarium )
		{
			listObject = m_sclMyAqua.CreateItem ( m_objItem );
			listAquaScript = listObject.gameObject.GetComponent< PopupAquaMoveListItem >();
			listAquaScript.Init ( aquaData );
			listAquaScript.SetUIType( AquaV2ListItemType.MyList );

			listAquaScript.m_delMoveFish = OnMoveFish;

			strAquaBaseIdTmp = GameData.GetAquarium ( aquaData.m_strAquariumID ).m_strBaseID;
			createdListAquaOrg.Add ( strAquaBaseIdTmp );

			m_listItem.Add ( listAquaScript );
		}

		FishingAquarium fakeAquaShopItem = null;
		bool bExist = false;

		// Example: with entries A1 and A2 (base A) and B1 (base B), and A1 owned, both A entries
		// are skipped and B1 becomes a shop row whose ID is "B".
		foreach ( AquariumData aqData in GameData.ListAquarium )
		{
			bExist = false;	
			strAquaBaseIdTmp = aqData.m_strBaseID;

			// 다른 어항으로 업그레이드된 애들을 거른다.
			foreach ( string strExist in createdListAquaOrg )
			{
				if ( strAquaBaseIdTmp == strExist )
				{
					bExist = true;
					break;
				}
			}

			if ( bExist )
			{
				continue;
			}
			else if ( strHadCreatedAquaBaseId == strAquaBaseIdTmp )
			{
				// 이미 같은 BaseID의 다른 어항을 구매했다면 거른다.
				// (ex. 어항 1을 샀을 경우 어항 2는 상점의 아이템 목록에 안 나와야 한다.)
				continue;
			}
			else
			{
				fakeAquaShopItem = new FishingAquarium();
				// Shop rows get an upgrade level of 1 and the base ID as their aquarium ID, so the
				// row shows the starting version's slot count of 10.
				fakeAquaShopItem.m_nAquariumUpgrade = 1;
				fakeAquaShopItem.m_strAquariumID = aqData.m_strBaseID;

				listObject = m_sclMyAqua.CreateItem ( m_objItem );
				listAquaScript = listObject.gameObject.GetComponent< PopupAquaMoveListItem >();
				listAquaScript.Init ( fakeAquaShopItem );
				listAquaScript.SetUIType( AquaV2ListItemType.Shop );

				listAquaScript.m_delMoveFish = OnMoveFish;

				m_listItem.Add ( listAquaScript );

				strHadCreatedAquaBaseId = strAquaBaseIdTmp;
			}
		}

		m_objItem.SetActive ( false );

		UnityUtil.SetLayerRecursively( m_objItem, 14 );

		// Replaces the placeholder with a 0.1 second fade driven by DelegateAniBlack; HideJust
		// starts it hidden.
		m_aniBlack = new TimeAnimation(0.1f, DelegateAniBlack);	
		m_aniBlack.HideJust();

		SetDefaultText ();
	}

	private void SetDefaultText () 
	{
		m_textTitle.LocalizedText = "#AquaMoveTitle";
	}

	public void UpdateQuestMark ()
	{
		if ( D.L ) Debug.LogWarning ( "UpdateQuestMark in MoveListCamera" );
		
		foreach ( PopupAquaMoveListItem obj in m_listItem )
		{
			obj.UpdateQuestMark();
		}
	}

	public void Show () 
	{
		SoundManager.Instance.PlayUISound (UI_SOUND.ButtonPopUp);
		// Registered under the class name; Hide pops this same instance.
		PopupCameraManager.Push ( this, GetType().ToString() );
		m_aniBlack.Show(true);
		m_mainPanel.BringIn();
	}

	public void Hide () 
	{
		SoundManager.Instance.PlayUISound (UI_SOUND.ButtonPopUp);
		PopupCameraManager.Pop ( this );
		m_aniBlack.HideJust();
		// Destroying the object removes the popup and every row it created right away.
		DestroyImmediate ( gameObject );
	}

	private void OnMoveFish ( PopupAquaMoveListItem info )
	{
		if ( null != m_delMoveFish )
		{
			m_delMoveFish ( info );
		}
	}
		
	private void OnClose () 
	{
		if ( null != m_delClose )
		{	
			m_delClose ();
		}
	}

}
