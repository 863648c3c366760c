/*
 * Builds a purchase popup for a shop item with an icon, star grade, title, text and up to four
 * action buttons, and reports each press to m_delegateCommand as a ButtonType. Instantiate marks
 * the instance as shown, and the caller then sets the properties. Awake puts the buttons on layer
 * 14, and each price or button setter moves its button to layer 8. Start then centres one layer-8
 * button or spaces two, and any other count closes the popup at once. Show only logs because Start
 * launches ShowAfter, while Hide may update the in-game tutorial state before HideAfter pops the
 * manager and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupShopBuyCamera : MonoBehaviour, IPopupCamera
{
	public enum ButtonType
	{
		BuyCash,
		BuyGold,
		Normal,
		Sub,
        Close,
	}
	public delegate void DelegateCommand(ButtonType b);
	public delegate void DelegateHide(PopupShopBuyCamera popup);
	/// <summary>
	/// Empty defaults keep the calls in Start, HideAfter and the button handlers from hitting null
	/// when the caller assigns nothing.
	/// </summary>
	public DelegateHide m_delegateHide = (PopupShopBuyCamera a)=>
	{
		// do nothing
	};
	public DelegateCommand m_delegateCommand = (ButtonType a)=>
	{
		// do nothing
	};

	//------------------------------------------------------------------
	// UNITY
	//------------------------------------------------------------------
	public Camera m_cam;
    public SpriteRoot m_imgBlack;
    public UIPanel m_panel;
	public SpriteRoot m_imgIcon;
    public SpriteRoot m_imgIconOutline;
	public SpriteText m_textTitle;
	public SpriteText m_textContents;
    public SpriteText m_textCount;
    public UIButton m_btnBuyGold;
	public SpriteText m_textGoldPrice;
    public UIButton m_btnBuyCash;
	public SpriteText m_textCashPrice;
	public UIButton m_buttonNormal;
    public UIButton m_buttonSub;
    public UIButton m_buttonClose;
    /// <summary>
    /// Star objects in display order; SetStarGrade enables the first Grade of them.
    /// </summary>
    public GameObject[] m_arrObjStar = null;
	private int m_iGrade = 0;
	

    /// <summary>
    /// Set only by Instantiate; Start destroys any instance whose flag is still false.
    /// </summary>
    private bool m_show = false;
	private GameObject m_objQuestMark = null;
	
	

    //------------------------------------------------------------------
    // BLACK
    //------------------------------------------------------------------
    private TimeAnimation m_aniBlack = new TimeAnimation(1f, (float a, TimeAnimation.Ani b) => { });
    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

        if (ani == TimeAnimation.Ani.BeginShow) {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            {
                // After resizing, x and y are zeroed so the backdrop sits at the panel origin, and
                // z is kept.
                Vector3 vTemp = m_imgBlack.transform.localPosition;
                vTemp.x = vTemp.y = 0f;
                m_imgBlack.transform.localPosition = vTemp;
            }
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (ani == TimeAnimation.Ani.EndHide) {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    //------------------------------------------------------------------
    // IPopupCamera 
    //------------------------------------------------------------------
	public Camera GetCamera() { return m_cam; }
	public void OnEscape()
	{
		Hide();
	}

    //------------------------------------------------------------------
    // UNITY
    //------------------------------------------------------------------
	void Awake()
    {
        UnityUtil.CheckRenderCamera(this, m_cam);
        UnityUtil.SetButtonScript(this);

        m_textContents.Text = string.Empty;
        m_textCount.Text = string.Empty;

        m_buttonNormal.Transitions = UnityUtil.DefaultButtonAnimation();
		m_btnBuyCash.Transitions = UnityUtil.DefaultButtonAnimation();
		m_btnBuyGold.Transitions = UnityUtil.DefaultButtonAnimation();
        m_buttonClose.Transitions = UnityUtil.DefaultButtonAnimation();
        m_buttonSub.Transitions = UnityUtil.DefaultButtonAnimation();

        // The four selectable buttons start on layer 14, and a setter must move a button to layer
        // 8 for Start to lay it out. Close keeps its prefab layer and is never repositioned.
        UnityUtil.SetLayerRecursively(m_btnBuyCash, 14);
        UnityUtil.SetLayerRecursively(m_btnBuyGold, 14);
        UnityUtil.SetLayerRecursively(m_buttonSub, 14);
        UnityUtil.SetLayerRecursively(m_buttonNormal, 14);

        m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
        m_aniBlack.HideJust();
	}
	void Start()
	{

#region hack
        // An instance not created through Instantiate is destroyed before any layout or show.
        if (!m_show) {
            Destroy(gameObject);
            return;
        }
#endregion

        // Collects the buttons the caller enabled through CashPrice, GoldPrice, ButtonNormal or
        // ButtonSub, in the order cash, gold, normal, sub.
        List<UIButton> list = new List<UIButton>();
        if(m_btnBuyCash.gameObject.layer == 8) {
            list.Add(m_btnBuyCash);
        }
        if(m_btnBuyGold.gameObject.layer == 8) {
            list.Add(m_btnBuyGold);
        }
        if(m_buttonNormal.gameObject.layer == 8) {
            list.Add(m_buttonNormal);
        }
        if(m_buttonSub.gameObject.layer == 8) {
            list.Add(m_buttonSub);
        }
        /////////////////////////////////////////////////////////////////////
        // 버튼 자동 배치
        /////////////////////////////////////////////////////////////////////
        if(list.Count == 1) {
            // A single button is moved to the centre and keeps its z.
            Vector3 vt = list[0].transform.localPosition;
            vt.x = 0f;
            vt.y = 0f;
            list[0].transform.localPosition = vt;
        }
        // 이벤트 ver.Chritmas_2012 2버튼 간격
        else if(list.Count == 2) {
            // Two buttons sit 45 units apart around the centre, both at y -0.3. The first in
            // collection order goes left at -22.5, so with gold and normal set, gold is on the
            // left.
            Vector3 vt = list[0].transform.localPosition;

            vt.x = -22.5f;
            vt.y = -0.3f;
            list[0].transform.localPosition = vt;

            vt = list[1].transform.localPosition;
            vt.x = + 22.5f;
			vt.y = -0.3f;
            list[1].transform.localPosition = vt;
        }
        else {
            // error. killme
            if (D.L) Debug.LogError("PopupShopBuyCamera.Show LandingFailEvent: list.Count=" +  list.Count);
            // With zero or more than two buttons, the caller gets Close and the hide callback, and
            // the popup is destroyed without ever showing.
            m_delegateCommand(ButtonType.Close);
            m_delegateHide(this);
            Destroy(gameObject);
            return;
        }
        StartCoroutine(ShowAfter());
    }


    private void SetQuestMark()
    {
        // Any earlier mark is destroyed immediately before a new one is loaded under the normal
        // button, so repeated calls leave at most one mark.
        if (m_objQuestMark != null)
        {
            DestroyImmediate(m_objQuestMark);
        }
        m_objQuestMark = UnityUtil.LoadQuestMark(m_buttonNormal.transform, new Vector3(0f, 2.5f, -1f));
    }
	
	public void InitTutArrow(Transform tmArrow)
    {
		// Parents the arrow to the gold button and turns it 90 degrees about z in world space. It
		// is placed at local x -27, y 0, z -1, and all three coordinates are set explicitly.
		tmArrow.parent = m_btnBuyGold.transform;
		
		Quaternion qRotation = Quaternion.identity;
		qRotation.eulerAngles = new Vector3(0f, 0f, 90f);
		tmArrow.rotation = qRotation;
		
		Vector3 posArrow = m_btnBuyGold.transform.localPosition;
		posArrow.x = -27f;
		posArrow.y = 0f;
        posArrow.z = -1f;
			
		tmArrow.localPosition = posArrow;
	}

	void Update()
	{
		m_aniBlack.Update();
	}
	
	//------------------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------------------
	public int Grade
	{
		set
		{
			// Stores the grade, tints the icon outline for it, then shows that many stars. With
			// five stars, grade 3 enables indices 0 to 2 and disables 3 and 4, and a grade above
			// the array length shows all stars.
			m_iGrade = value;
				
			m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor(value);
            
            SetStarGrade();
		}
		get { return m_iGrade; }
	}
	
	private void SetStarGrade()
	{
		for (int i = 0; i < m_arrObjStar.Length; ++i)
		{
			if (i >= Grade)
			{
				m_arrObjStar[i].SetActive(false);
			}
			else
			{
				m_arrObjStar[i].SetActive(true);
			}
		}
	}
	
	public string IconPath
	{
		set
		{
            const float iconScale = 0.75f; // 전부 이미지 크기가 동일하며 프레임 제작시 크게 만들어 졌기 때문에 잠시 하드코딩
            string path = value;
            float fScale = iconScale;

			// Loads the prefab at the given Resources path and places a new instance under the
			// icon sprite at z -1, scaled to 0.75. A missing prefab only logs and adds nothing.
			Object prefab = Resources.Load(path);
			if (prefab == null)
			{
				if (D.L) Debug.LogError("IconPath fail: path=" + path);
				return;
			}
			
			GameObject objIcon = Instantiate(prefab) as GameObject;
			objIcon.transform.parent = m_imgIcon.transform;
			objIcon.transform.localPosition = new Vector3(0f, 0f, -1f);
			objIcon.transform.localScale = new Vector3(fScale, fScale, fScale);
		}
	}

    public string TitleName
    {
        set
        {
            m_textTitle.LocalizedText = value;
        }
    }

    public string ContentsText
    {
        set
        {
            m_textContents.LocalizedText = value;
        }
    }

	public int GoldPrice
    {
        set
        {
            // Moving the button onto layer 8 makes Start include it in the layout. The price uses
            // group separators and no decimals under the current culture, so 12500 shows as 12,500
            // with a comma separator.
            UnityUtil.SetLayerRecursively(m_btnBuyGold, 8);
			m_textGoldPrice.Color = ShopInfo.colorGold_TopBar;
			m_textGoldPrice.LocalizedText = string.Format("{0:n0}", value);
        }
    }
	
	public int CashPrice
    {
        set
        {
            UnityUtil.SetLayerRecursively(m_btnBuyCash, 8);
			m_textCashPrice.Color = ShopInfo.colorCash_TopBar;
			m_textCashPrice.LocalizedText = string.Format("{0:n0}", value);
        }
    }

    public string ButtonNormal
    {
        set
        {
			UnityUtil.SetLayerRecursively(m_buttonNormal, 8);
			m_buttonNormal.LocalizedText = value;
        }
    }

    public string ButtonSub
    {
        set
        {
            // 무조건 right 모서리에있는 버튼을 떼어낸다. 우측으로 이펙트도 옮김 culprit.
            Vector3 v3 = m_buttonSub.transform.localPosition;
            v3.x = -(m_buttonSub.transform.localPosition.x);
            m_buttonSub.transform.localPosition = v3;
            UnityUtil.SetLayerRecursively(m_buttonSub, 8);
            m_buttonSub.LocalizedText = value;
		}
	}


	public bool QuestMark
	{
		set
		{
			if (D.L) Debug.LogWarning("QuestMark");
			// False does nothing, and an existing mark stays.
			if (value)
			{
				SetQuestMark();
			}
		}
	}
    
    public void Show()
    {
        // Start, not this method, begins the display.
        if (D.L) Debug.LogWarning("BuyCamera show");
    }

    public void Hide()
    {

        // In game with the tutorial finished, the popup just hides. Otherwise the tutorial UI is
        // refreshed first, and an equip step other than Equip is first moved to Detail. All of
        // this happens before HideAfter runs a frame later.
        if(UnityScene.IsInGame){
            if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd) {
                // 게임에서 상점이 hide 되면 처리하는 함수 hide 이후 처리가 더 빠르게 진행되여 tut 로직 수정 hide 이전에 호출되면 문제가 된다.
                StartCoroutine(HideAfter());
                return;
            }

            if(UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Equip) {
                Singleton<InGameProc>.Instance.m_TutorialObject.UpdateTutorialUIState();
            } else {
                UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Detail;
                Singleton<InGameProc>.Instance.m_TutorialObject.UpdateTutorialUIState(); 
            }
        }
        StartCoroutine(HideAfter());
    }

	IEnumerator ShowAfter()
	{
		yield return null;

        m_aniBlack.Show(true);
        PopupCameraManager.Push(this, GetType().ToString());
        m_panel.BringIn();
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

	IEnumerator HideAfter()
	{
		yield return null;

		PopupCameraManager.Pop(this);
        m_panel.Dismiss();
        m_aniBlack.Show(false);

		m_delegateHide(this);
        // Swapping in a no-op means a second HideAfter, such as from a repeated Hide, does not
        // notify the caller again.
        m_delegateHide = (PopupShopBuyCamera a) => { };
        Destroy(gameObject, 0.5f);
    }

	//------------------------------------------------------------------
	// EVENT
	//------------------------------------------------------------------
    void OnClose() { SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel); m_delegateCommand(ButtonType.Close); }
    void OnNormal() { SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm); m_delegateCommand(ButtonType.Normal); }
    void OnSub() { SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm); m_delegateCommand(ButtonType.Sub); }
    void OnBuyGold() { SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm); m_delegateCommand(ButtonType.BuyGold); }
    void OnBuyCash() { SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm); m_delegateCommand(ButtonType.BuyCash); }

	//------------------------------------------------------------------
	// Static
	//------------------------------------------------------------------
    public static PopupShopBuyCamera Instantiate()
    {
        Object prefab = Resources.Load("UI/PopupPanel/PopupShopBuyCamera");
        if (null == prefab) {
            if (D.L) Debug.LogError("Resources.Load(PopupShopBuyCamera) fail");
            return null;
        }

        GameObject obj = Instantiate(prefab) as GameObject;
        PopupShopBuyCamera ui = obj.GetComponent<PopupShopBuyCamera>();
        if (null == ui) {
            if (D.L) Debug.LogError("Resources.Load(PopupShopBuyCamera) -> GetComponent<PopupCamera>() fail");
            Destroy(obj);
            return null;
        }

        // Start requires this flag before it lays out and shows the popup.
        ui.m_show = true;
        return ui;
    }
}
