/*
 * Loads an item's shop data by ID and shows it in a detail popup with a title, a row of grade
 * stars, an icon, an outline color and a contents row. The static Instantiate loads the prefab,
 * gets this component and runs Init; one of the Show overloads then fills the popup. Show pushes
 * the popup onto PopupCameraManager and builds one contents row in either the gacha list or the
 * regular list. It fills m_data, m_contents and m_goIcon, which SetStarGrade and later Show calls
 * reuse. OnClose, also reached through OnEscape, pops the popup, destroys it and notifies
 * m_delHide.
 */
using UnityEngine;

/** 아이템 디테일 카메라 */
public class PopupItemDetailCamera : MonoBehaviour, IPopupCamera
{
	/** 팝업 카메라 */
	public	Camera		m_cameraPopup;
	/** 상세 */
	public	GameObject	m_prefabContents;
	/** 스크롤 리스트 */
	public	UIScrollList	m_list;

	/** 스크롤 리스트 */
	public	UIScrollList	m_listForGacha;

	/** 트윙클 파티클 */
	public	Transform	m_tmTwinkleParticle;

	public Transform m_tmPanel;

	public	SpriteRoot	m_imgBlack;
	/** 디테일 배경 */
	public	SpriteRoot	m_imgDetailBG;
	/** 디테일 타이틀 */
	public	SpriteText	m_textDetailTitle;
	/** 디테일 상세 타이틀 */
	public	SpriteText	m_textDetailItemName;
	/** 디테일 개수 */
	public	SpriteText	m_textDetailCount;
	public	SpriteText	m_textDetailBuyOption;

	/** 취소버튼 */
	public	UIButton	m_btnClose;
	public SpriteRoot m_imgIcon;
	public SpriteRoot m_imgIconOutline;
	public GameObject[] m_arrObjStar;

	/// <summary>
	/// Called by OnClose with this popup after it has been popped and scheduled for destruction;
	/// when null, no one is notified.
	/// </summary>
	public DelegateHide		m_delHide	= null;
	PopupShopV7Contents2	m_contents	= null;

	/// <summary>
	/// Icon instance that Show parents under m_imgIcon; each Show destroys the old one first, so
	/// repeated calls don't stack icons.
	/// </summary>
	GameObject			m_goIcon	= null;

	ShopItemData		m_data	= null;

	public delegate void DelegateHide( PopupItemDetailCamera popup );

	public Camera GetCamera()
	{
		return m_cameraPopup;
	}

	public void OnEscape()
	{
		if ( D.L ) Debug.Log("OnEscape");
		OnClose();
	}

	/// <summary>
	/// Runs once from the static Instantiate, before any Show. It stretches the backdrop to 1.1
	/// times full size and zeroes the local y of the backdrop and the panel.
	/// </summary>
	void Init()
	{
		UnityUtil.CheckRenderCamera(this, m_cameraPopup);
		UnityUtil.SetButtonScript(this);

		UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
		Vector3 vecBlock = m_imgBlack.transform.localPosition;
		vecBlock.y = 0.0f;
		m_imgBlack.transform.localPosition = vecBlock;

		vecBlock = m_tmPanel.localPosition;
		vecBlock.y = 0.0f;
		m_tmPanel.localPosition = vecBlock;

		m_btnClose.LocalizedText	= "#ButtonClose";
		m_btnClose.transitions		= UnityUtil.DefaultButtonAnimation();
	}

	public void ShowParticle()
	{
		UnityUtil.SetLayerRecursively(m_tmTwinkleParticle, 13);
	}

	/** 데이터 표시 */
	public void Show(string strItemID)
	{
		// Counts of -1 skip both count blocks in the full overload, so m_data keeps the counts
		// from ShopItemData.Create, and Box.Invalid becomes Box.Shop.
		Show(strItemID, -1, -1, string.Empty, Box.Invalid);
	}

	public void Show(string strItemID, int iCount)
	{
		// Because iCount2 is 0, the duration text at the end is skipped even for a positive
		// iCount; only the count fields of m_data change.
		Show(strItemID, iCount, 0, string.Empty, Box.Invalid);
	}

	public void Show(string strItemID, int iCount1, int iCount2, string strItemAttr, Box eBoxType)
	{
		PopupCameraManager.Push( this, GetType().ToString() );

		m_data = ShopItemData.Create(strItemID);

		Box boxType;
		// Box.Invalid falls back to Box.Shop, so only an explicit Box.None picks the gacha layout
		// below.
		if ( eBoxType == Box.Invalid )
		{
			boxType = Box.Shop;
		}
		else
		{
			boxType = eBoxType;
		}

		IUIListObject obj = null;
		UIScrollList list = null;

		if ( boxType == Box.None )
		{
			obj = m_listForGacha.CreateItem(m_prefabContents);
			obj.gameObject.SetActive(true);
			m_listForGacha.UpdateCamera();

			m_contents = obj.gameObject.GetComponent<PopupShopV7Contents2>();
			m_contents.SetParentListSize(m_listForGacha.viewableArea);

			list = m_listForGacha;

			m_textDetailTitle.LocalizedText = "#GachaItemInfo";
			m_textDetailItemName.LocalizedText = m_data.m_strName;
			m_textDetailItemName.Color = ShopInfo.GetGradeColor( m_data.m_iGrade );
		}
		else
		{
			obj = m_list.CreateItem(m_prefabContents);
			obj.gameObject.SetActive(true);
			m_list.UpdateCamera();

			m_contents = obj.gameObject.GetComponent<PopupShopV7Contents2>();
			m_contents.SetParentListSize(m_list.viewableArea);

			list = m_list;

			m_textDetailTitle.LocalizedText = m_data.m_strName;
			m_textDetailItemName.Text = string.Empty;
			// Rods and reels with a grade above 0 get a grade-based option line; every other item
			// clears it.
			if ( GameData.IsRod( m_data.m_strItemID ) || GameData.IsReel( m_data.m_strItemID ) )
			{
				if ( m_data.m_iGrade > 0 )
				{
					m_textDetailBuyOption.LocalizedText = Localization.Get( "#S7_Option_Unknown", m_data.m_iGrade );
				}
				else
				{
					m_textDetailBuyOption.Text = string.Empty;
				}
			}
			else
			{
				m_textDetailBuyOption.Text = string.Empty;
			}
		}

		SetStarGrade();

		// Must be set before m_contents.Set below, which is handed m_data.
		m_data.m_strRodOption = strItemAttr;

		// One positive count is written into the have, buy and duration counts alike; zero or a
		// negative count keeps the values from ShopItemData.Create.
		if ( iCount1 > 0 )
		{
			m_data.m_iHaveCount 	= iCount1;
			m_data.m_iBuyCount		= iCount1;
			m_data.m_iDuration 		= iCount1;
		}

		float 	fScale = 0.75f;
		Vector3 vecIconPos = Vector3.zero;
		if ( m_goIcon != null )
		{
			Destroy(m_goIcon);
			m_goIcon = null;
		}

		UnityEngine.Object obj2 = Resources.Load( m_data.m_strIconPath );
		m_goIcon = Instantiate(obj2) as GameObject;

		m_goIcon.transform.parent		= m_imgIcon.transform;
		m_goIcon.transform.localScale   = new Vector3(fScale, fScale, fScale);
		m_goIcon.transform.localRotation= Quaternion.Euler( vecIconPos );

		m_goIcon.transform.localPosition = new Vector3( 0.0f, 0.0f, -0.5f );

		// Layer 13 is the same layer SetStarGrade gives to stars below the grade.
		m_goIcon.layer = 13;

		UnityUtil.ResizeIcon( m_goIcon );

		m_textDetailCount.Text = string.Empty;
		
		if ( GameData.IsGold(m_data.m_strItemID) || GameData.IsCash(m_data.m_strItemID)
			|| GameData.IsEnergy(m_data.m_strItemID) )
		{
			m_imgIconOutline.Color = Color.white;
		}
		else
		{
			m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor( m_data.m_iGrade );
		}

		// An empty attribute selects Shop mode and any other value selects MyKit mode; the same
		// string was stored as m_strRodOption above.
		if ( strItemAttr == string.Empty )
		{
			m_contents.Set( m_data, Box.Shop );
		}
		else
		{
			m_contents.Set( m_data, Box.MyKit );
		}

		// Both counts must be positive: 3 and 3 format as "3", while 2 and 5 format as "2 - 5".
		if ( (iCount1 > 0) && (iCount2 > 0) )
		{
			string strCount = string.Empty;
			if ( iCount1 == iCount2 )
			{
				strCount = string.Format( "{0}", iCount1 );
			}
			else
			{
				strCount = string.Format( "{0} - {1}", iCount1, iCount2 );
			}
			m_contents.m_textCount.LocalizedText = Localization.Get( "#S7_Duration_Count", strCount );
		}

		list.UpdateCamera();
	}

	/// <summary>
	/// With five stars and grade 3, indices 0 to 2 go to layer 13 and indices 3 and 4 go to layer
	/// 14; items that are etc items force grade 0, so every star goes to layer 14.
	/// </summary>
	void SetStarGrade()
	{
		int iGrade = m_data.m_iGrade;
		string strID = m_data.m_strItemID;

		if ( GameData.IsEtc(strID) )
		{
			iGrade = 0;
		}

		for ( int i = 0; i < m_arrObjStar.Length; ++i )
		{
			if ( i >= iGrade )
			{
				UnityUtil.SetLayerRecursively( m_arrObjStar[i], 14 );
			}
			else
			{
				UnityUtil.SetLayerRecursively( m_arrObjStar[i], 13 );
			}
		}
	}

	/// <summary>
	/// Destruction is delayed by 0.1 s, so m_delHide still receives a live, inactive object.
	/// </summary>
	void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		PopupCameraManager.Pop( this );

		gameObject.SetActive(false);

		Destroy( gameObject, 0.1f );

		if ( m_delHide != null ) m_delHide( this );
	}

	/// <summary>
	/// Returns null if the prefab fails to load or has no PopupItemDetailCamera component, and
	/// destroys the instance in the second case.
	/// </summary>
	public static PopupItemDetailCamera Instantiate()
	{
		UnityEngine.Object obj = Resources.Load( "UI/PopupPanel/PopupItemDetailCamera" );
		if ( null == obj )
		{
			if ( D.L ) Debug.LogError( "Resources.Load(PopupItemDetailCamera) fail" );
			return null;
		}

		GameObject goPopupItemDetail = Instantiate(obj) as GameObject;
		PopupItemDetailCamera popupItemDetailCamera = goPopupItemDetail.GetComponent<PopupItemDetailCamera>();
		if ( null == popupItemDetailCamera )
		{
			if ( D.L ) Debug.LogError( "Resources.Load(PopupItemDetailCamera) -> GetComponent<PopupItemDetailCamera>() fail" );
			Destroy( goPopupItemDetail );
			return null;
		}

		popupItemDetailCamera.Init();

		return popupItemDetailCamera;
	}
}
