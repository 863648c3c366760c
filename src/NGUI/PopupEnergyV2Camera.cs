/*
 * Lists the energy shop offers. Instantiate loads the prefab and runs Init. Init binds the
 * buttons, creates a 0.3-second backdrop fade, picks the tag text from the first EnergyShopInfo
 * with Order 0 and a non-empty event name, fits that tag to one or two lines and builds the item
 * rows. SetEnergyUI runs three steps in order: build the icon ids and a shop-info dictionary keyed
 * by item id, pair each id with the icon transform at the same index, then initialise the row
 * script whose index is that info's Order. Show and Hide push or pop PopupCameraManager at once
 * and animate a frame later; a completed purchase in any row hides the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupEnergyV2Camera : MonoBehaviour, IPopupCamera
{
    public delegate void DelegateClose();

    public Camera               m_camera;
    public UIPanel              m_panel;

    public GameObject           m_objParticle;

    public Transform[]          m_arrEnergyIcon;
    public PopupEnergyV2Item[]  m_arrItemScript;

    public SpriteText           m_textBtnName;
    public SpriteText           m_textChanceTag;
    public SpriteText[]         m_arrGameMoney;
    public SpriteText[]         m_arrBonusMoney;

    public SpriteRoot			m_imgBlack;

    /// <summary>
    /// Holds the ids "301" to "305", built by SetEnergyData.
    /// </summary>
    List<string> m_listEnergyIconId;
    Dictionary<string, Transform> m_dicEnergyIcon;
    Dictionary<string, EnergyShopInfo> m_dicEnergyShopData;

    /// <summary>
    /// TimeAnimation.Empty until Init installs the real fade, so Update has something to call.
    /// </summary>
    TimeAnimation m_aniBlack = TimeAnimation.Empty;

    /// <summary>
    /// Called at the start of HideAfter, before the one-frame wait.
    /// </summary>
    public DelegateClose m_delegateClose = null;

    #region IPopupCamera
    public Camera GetCamera()
    {
        return m_camera;
    }

	private void DelegateAniBlack( float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color( 1,1,1, v * 0.5f );		
		if( TimeAnimation.Ani.BeginShow == ani ){
			UnityUtil.SetFullSizeMore( m_imgBlack, 1.1f ) ;
			m_imgBlack.gameObject.SetActive(true) ;
		}else if( TimeAnimation.Ani.EndHide == ani ){
			m_imgBlack.gameObject.SetActive(false) ;
		}
	}
    #endregion

    #region unity
    public void OnEscape()
    {
        if(D.L) Debug.Log("OnEscape" ) ;
        Hide();
    }

    void Start()
    {
        

    }

    void Update()
    {
        m_aniBlack.Update();
    }
    #endregion

    #region implementation

    void Init()
    {
        if (D.L) Debug.Log("Init");
        UnityUtil.SetButtonScript(this);

        m_aniBlack = new TimeAnimation(0.3f, new TimeAnimation.DelegateAni(DelegateAniBlack));

        // Kept as the tag key when no entry has Order 0 and a non-empty event name.
        string eventName = "#CashShop_SpecialChance";

        foreach (EnergyShopInfo info in EnergyShopInfo.InstanceList)
        {
            if (info.Order != 0)
                continue;

            if (info.EventName.Length <= 0)
                continue;

            eventName = info.EventName;
            break;
        }

        m_textBtnName.LocalizedText = "#ButtonOK";
        m_textChanceTag.LocalizedText = eventName;

        // A length ratio above 0.74 wraps the tag onto two lines, so 0.8 gives two lines and 0.5
        // stays single-line.
        bool isMultiLine = Localization.GetFontLengthRatio(m_textChanceTag) > 0.74f ? true : false;

        if (isMultiLine)
        {
            Localization.ResizeToCustomLineLocalizedText(m_textChanceTag, m_textChanceTag.Text, 2);
        }
        else
        {
            Localization.ResizeToSinglelineLocalizeText(m_textChanceTag, m_textChanceTag.Text);
        }

        SetEnergyUI();
    }

    void SetEnergyUI()
    {
        SetEnergyData();
        SetEnergyIconID();
        SetEnergyItem();
    }

    void SetEnergyData()
    {
        m_listEnergyIconId = new List<string>();
        m_dicEnergyShopData = new Dictionary<string, EnergyShopInfo>();

        string iconID = null;

        // i runs from 1 to 5, giving "301" to "305"; m_arrEnergyIcon therefore needs at least five
        // entries.
        for (int i = 1; i < 6; ++i)
        {
            iconID = string.Format("30{0}", i);
            m_listEnergyIconId.Add(iconID);
        }

        foreach (EnergyShopInfo info in EnergyShopInfo.InstanceList)
        {
            // Dictionary.Add throws on a duplicate ItemID.
            m_dicEnergyShopData.Add(info.ItemID, info);
        }
    }

    void SetEnergyIconID()
    {
        m_dicEnergyIcon = new Dictionary<string, Transform>();

        string id = null;

        for (int i = 0; i < m_listEnergyIconId.Count; ++i)
        {
            id = m_listEnergyIconId[i];
            // The icon at position i belongs to the i-th id, so m_arrEnergyIcon must be ordered to
            // match.
            m_dicEnergyIcon.Add(id, m_arrEnergyIcon[i]);
        }
    }

    void SetEnergyItem()
    {
        int order = 0;
        string energyIconIdx = null;
        EnergyShopInfo info = null;
        
        Transform tmpIcon = null;

        for (int i = 0; i < this.m_listEnergyIconId.Count; ++i)
        {
            energyIconIdx = this.m_listEnergyIconId[i];
            // The indexer throws KeyNotFoundException when no shop entry has this id.
            info = this.m_dicEnergyShopData[energyIconIdx];
            order = info.Order;

            tmpIcon = m_dicEnergyIcon[energyIconIdx];

            // The row is chosen by the entry's Order, not by the loop index. If "303" has Order 2,
            // it fills m_arrItemScript[2], so every Order must fall within the array.
            this.m_arrItemScript[order].Init(order, energyIconIdx, tmpIcon, info);
            this.m_arrItemScript[order].SetDelegate(new PopupEnergyV2Item.DelegateBuyEnd(DelegateBuyEnd));
        }
    }

    void DelegateBuyEnd()
    {
        Hide();
    }
    #endregion

    #region interface
    /// <summary>
    /// Pushing happens at once; the fade and panel animation start a frame later.
    /// </summary>
    public void Show()
    {
        m_objParticle.SetActive(true);
        PopupCameraManager.Push(this, GetType().ToString());
        StartCoroutine(ShowAfter());
    }

    public void Hide()
    {
        m_objParticle.SetActive(false);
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
        // The close callback runs before the frame wait and the panel dismissal.
        if (m_delegateClose != null)
        {
            m_delegateClose();
        }

        yield return null;
        m_panel.Dismiss();
        m_aniBlack.Show(false);
        // The object is removed 0.5 seconds later, after the dismiss and the 0.3-second fade.
        Destroy(gameObject, 0.5f);
    }
    #endregion

    #region command

    void OnClose()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Hide();
    }

    public static PopupEnergyV2Camera Instantiate()
    {
        UnityEngine.Object load = Resources.Load("UI/PopupPanel/PopupEnergyV2Camera");

        if (null == load)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupEnergyV2Camera) fail");
            return null;
        }

        GameObject loadObj = Instantiate(load) as GameObject;
        PopupEnergyV2Camera popup = loadObj.GetComponent<PopupEnergyV2Camera>();

        if (null == popup)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupEnergyV2Camera) -> GetComponent<PopupEnergyV2Camera>() fail");
            Destroy(loadObj);
            return null;
        }

        popup.Init();
        return popup;
    }

    #endregion

    void OnFree()
    {
        // Shows a simple popup with the #Popup_NotYet text.
        PopupCamera popup = PopupCamera.InstantiateSimple("#Popup_NotYet");
    }
}
