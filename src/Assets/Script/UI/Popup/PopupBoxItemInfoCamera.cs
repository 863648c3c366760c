/*
 * Shows the contents of an item box as a scrolling list, with a price button that can display a
 * cash or gold price, optionally struck through next to a discounted price. Instantiate loads the
 * prefab and runs Init, which binds the buttons and creates the backdrop fade. Show(data) pushes
 * the popup onto PopupCameraManager, builds one list row per box entry and fades in a frame later.
 * Yes only reports through m_delCommand. Close and Escape report false and hide the popup, which
 * is destroyed a frame after it is popped.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PopupBoxItemInfoCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateCommand(bool bYes);
	public delegate void DelegateHide();

	public UnityEngine.Camera	m_camera;
	public UIPanel				m_panel;
	public SpriteRoot			m_imgBlack;
	public GameObject			m_objSlider;
	public GameObject			m_objSliderBG;
	public GameObject			m_objItem;
	public UIScrollList			m_sclItem;
	public SpriteText			m_textTitle;
	public SpriteRoot			m_imgCashIcon;
	public SpriteRoot			m_imgGoldIcon;
	public SpriteRoot			m_imgCancelLine;
	public SpriteText			m_textBtnName;
	public SpriteText			m_textPrice;
	/// <summary>
	/// Setting a cash price clears the button label, shows the cash icon on layer 13, hides the
	/// gold icon on layer 14, and writes the price in green.
	/// </summary>
	public int					CashPrice // 캐쉬 구매니까 캐쉬 아이콘 표시
	{
		set
		{
			m_textBtnName.Text = string.Empty;
			m_imgCashIcon.gameObject.layer = 13;
			m_imgGoldIcon.gameObject.layer = 14;
			m_textPrice.gameObject.layer = 13;
			m_textPrice.Text = Localization.GetRealCurrency(value);
			m_textPrice.Color = new Color(0.3f, 0.87f, 0.33f, 1f);
		}
	}

	public int GoldPrice // 골드 구매니까 골드 아이콘 표시
	{
		set
		{
			m_textBtnName.Text = string.Empty;
			m_imgCashIcon.gameObject.layer = 14;
			m_imgGoldIcon.gameObject.layer = 13;
			m_textPrice.gameObject.layer = 13;
			m_textPrice.Text = Localization.GetRealCurrency(value);
			m_textPrice.Color = new Color(1f, 0.89f, 0.5f, 1f);
		}
	}
	public void SetCashPrice(int iRealCash, int iDiscountCash) // 할인된 금액일때는 글씨 길이만큼 취소선 표시
	{
		m_textBtnName.Text = string.Empty;
		m_imgCashIcon.gameObject.layer = 13;
		m_imgGoldIcon.gameObject.layer = 14;
		m_textPrice.gameObject.layer = 13;
		m_textPrice.Text = Localization.GetRealCurrency(iRealCash);

		float fCancelLineWidth = m_textPrice.TotalWidth * 1.3f;
		UnityUtil.SetLayerRecursively(m_imgCancelLine.transform, 13);
		m_imgCancelLine.SetSize(fCancelLineWidth, 0.5f);
		UnityUtil.SetResize3x3(m_imgCancelLine);
		m_imgCancelLine.UpdateCamera();
		m_textPrice.Text = string.Format("{0} {1} {2}", Localization.GetRealCurrency(iRealCash), Localization.Get("#S7_->"), Localization.GetRealCurrency(iDiscountCash));
		Vector3 vtNewPos = m_imgCancelLine.transform.localPosition;
		vtNewPos.x = -m_textPrice.TotalWidth * 0.55f;
		m_imgCancelLine.transform.localPosition = vtNewPos;

		m_textPrice.Color = ShopInfo.colorCash_TopBar;
	}

	/// <summary>
	/// Same layout as SetCashPrice, but with the gold icon shown and the gold top bar colour.
	/// </summary>
	public void SetGoldPrice(int iRealGold, int iDiscountGold) // 할인된 금액일때는 글씨 길이만큼 취소선 표시
	{
		m_textBtnName.Text = string.Empty;
		m_imgCashIcon.gameObject.layer = 14;
		m_imgGoldIcon.gameObject.layer = 13;
		m_textPrice.gameObject.layer = 13;
		m_textPrice.Text = Localization.GetRealCurrency(iRealGold);
		float fCancelLineWidth = m_textPrice.TotalWidth * 1.3f;
		UnityUtil.SetLayerRecursively(m_imgCancelLine.transform, 13);
		m_imgCancelLine.SetSize(fCancelLineWidth, 0.5f);
		UnityUtil.SetResize3x3(m_imgCancelLine);
		m_textPrice.Text = string.Format("{0} {1} {2}", Localization.GetRealCurrency(iRealGold), Localization.Get("#S7_->"), Localization.GetRealCurrency(iDiscountGold));
		Vector3 vtNewPos = m_imgCancelLine.transform.localPosition;
		vtNewPos.x = -m_textPrice.TotalWidth * 0.55f;
		m_imgCancelLine.transform.localPosition = vtNewPos;

		m_textPrice.Color = ShopInfo.colorGold_TopBar;
	}

	/// <summary>
	/// Default empty handlers allow both delegates to be invoked without a subscriber.
	/// </summary>
	public DelegateCommand		m_delCommand = (bYes) => {};
	public DelegateHide			m_delHide = () => {};

	/// <summary>
	/// Stays Empty until Init runs; Update advances it every frame.
	/// </summary>
	private TimeAnimation		m_aniBlack = TimeAnimation.Empty;



	public Camera GetCamera()
	{
		return m_camera;
	}
	public void OnEscape()
	{
		OnClose();
	}

	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

		// Start
		if( ani == TimeAnimation.Ani.BeginShow )
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);

			m_imgBlack.gameObject.SetActive(true);
		}
		// End
		else
			if( ani == TimeAnimation.Ani.EndHide )
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Clears the price and hides both currency icons until a price setter runs.
	/// </summary>
	void Awake()
	{
		m_textPrice.Text = string.Empty;			// 가격 출력 텍스트 초기화
		m_imgGoldIcon.gameObject.layer = 14;		// 골드 아이콘 레이어 안보이게
		m_imgCashIcon.gameObject.layer = 14;		// 캐시 아이콘 레이어 안보이게
	}

	void Update()
	{
		m_aniBlack.Update();
	}

	/// <summary>
	/// Private, and called only by Instantiate, so a popup created any other way has no button
	/// binding or fade animation.
	/// </summary>
	void Init()
	{
		UnityUtil.SetButtonScript(this);
		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
		m_aniBlack.HideJust();
		m_textBtnName.LocalizedText = "#BuyMapTicketButtonBuyCash";
	}
	public void Show(ItemBoxData data)
	{
		PopupCameraManager.Push(this, GetType().ToString());

		List<BoxData> listRewardBoxData = data.m_listItem;
		m_textTitle.LocalizedText = data.m_strID;

		// Six or more entries show the slider; five or fewer hide it.
		if ( listRewardBoxData.Count < 6 ) // box 아이템 갯수에 따라 슬라이더 여부 결정
		{
			m_objSlider.SetActive( false );
			m_objSliderBG.SetActive( false );
		}
		else
		{
			m_objSlider.SetActive( true );
			m_objSliderBG.SetActive( true );
		}

		foreach ( BoxData itemData in listRewardBoxData )
		{
			// Each entry clones the m_objItem template into the scroll list and initializes its
			// row component. The template itself is hidden only after all clones exist.
			IUIListObject 		obj = m_sclItem.CreateItem( m_objItem );
			PopupBoxItemInfoItem item =  ((IUIObject)obj).gameObject.GetComponent<PopupBoxItemInfoItem>();
			item.Init( itemData );
		}

		m_objItem.SetActive( false );

		StartCoroutine(ShowAfter());
	}

	/// <summary>
	/// Pops the popup immediately; the fade out, m_delHide and destroy follow one frame later.
	/// </summary>
	public void Hide()
	{
		PopupCameraManager.Pop(this);

		StartCoroutine(HideAfter());
	}

	IEnumerator ShowAfter()
	{
		yield return null;

		m_aniBlack.Show(true);
		m_panel.BringIn();
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	IEnumerator HideAfter()
	{
		yield return null;

		m_panel.Dismiss();
		m_aniBlack.Show(false);
		m_delHide();
		DestroyImmediate(gameObject);
	}

	/// <summary>
	/// Does not hide the popup; the handler decides whether to close it.
	/// </summary>
	void OnYes()
	{
		if(D.L)	D.Log("OnYes");
		m_delCommand.Invoke(true);
	}

	void OnClose()
	{
		if(D.L)	D.Log("OnClose");
		m_delCommand.Invoke(false);

		Hide();
	}



	/// <summary>
	/// Loads the prefab, runs Init and returns the component. If the clone lacks the component, it
	/// is destroyed and null is returned.
	/// </summary>
	public static PopupBoxItemInfoCamera Instantiate()
	{
		UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupBoxItemInfoCamera");

		GameObject go = Instantiate(obj) as GameObject;
		PopupBoxItemInfoCamera popup = go.GetComponent<PopupBoxItemInfoCamera>();

		if (null == popup)
		{
			if(D.L) D.LogError("Resources.Load(PopupBoxItemInfoCamera) -> GetComponent<PopupBoxItemInfoCamera>() fail");
			Destroy(go);
			return null;
		}

		popup.Init();
		return popup;
	}
}
