/*
 * Shows a shop popup that lists either cash items or gold items in one prefab. The static factory
 * methods load the prefab from Resources and call Init with the mode. Init fills in the localized
 * texts and builds the ID list, the shop data and the icon maps, then sets up each item slot. Show
 * registers with PopupCameraManager and, one frame later, fades in a black backdrop and brings in
 * the panel. Hide pops the stack, fires the close callback and destroys the object after a short
 * delay. The static Instance lets the free-item tile read the current mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupCashV2Camera : MonoBehaviour, IPopupCamera {

    /// <summary>
    /// Set in Awake to the most recently spawned popup; PopupCashV2FreeItem reads it in Start to
    /// learn the shop mode.
    /// </summary>
    public static PopupCashV2Camera Instance;

    public Camera m_camera;
    public UIPanel m_panel;
    public GameObject m_objParticle;
    public GameObject m_objCashIconParent;
    public GameObject m_objGoldIconParent;

    public Transform[] m_arrCashIcon;
    public Transform[] m_arrGoldIcon;
    public PopupCashV2Item[] m_arrItemScript;
    public PopupCashV2FreeItem m_freeItemScript;
    public SpriteText m_textBtnName;
    public SpriteText m_textChanceTag;
    public SpriteText[] m_arrGameMoney;
    public SpriteText[] m_arrBonusMoney;
    public SpriteText[] m_arrTier;
    public SpriteText m_textLastLebi;
    public SpriteRoot m_imgBlack;

    bool m_bCashShop;

    List<string> m_listCashIconId;
    List<string> m_listGoldIconId;
    Dictionary<string, Transform> m_dicCashIcon;
    Dictionary<string, Transform> m_dicGoldIcon;

    Dictionary<string, InappShopInfo> m_dicCashShopData;
    Dictionary<string, InappShopInfo> m_dicGoldShopData;

    public DelegateClose m_delegateClose;

    public delegate void DelegateClose();

    /// <summary>
    /// Init replaces this with a 0.3-second animation that drives DelegateAniBlack, and Update
    /// advances it every frame.
    /// </summary>
    TimeAnimation m_aniBlack = TimeAnimation.Empty;

    public static bool EnableGoldShop
    {
        get {
            return true;
        }
    }

    public Camera GetCamera()
    {
        return m_camera;
    }
    public void OnEscape()
    {
        if(D.L)Debug.Log("OnEscape");
        Hide();        
    }  

    void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        // The backdrop alpha is half the animation value, so a full show (v=1) gives 0.5. EndShow
        // pins the alpha at 0.5, and both BeginShow and EndShow stretch the backdrop to 1.1 times
        // full size.
        m_imgBlack.Color = new Color(1.0f,1.0f,1.0f,v*0.5f);
        if(ani == TimeAnimation.Ani.BeginShow) {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        } else if(ani == TimeAnimation.Ani.EndShow) {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
            m_imgBlack.Color = new Color(1.0f,1.0f,1.0f,0.5f);
        } else if(ani == TimeAnimation.Ani.EndHide) {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        m_aniBlack.Update();        

    }

    //@here_Init (true : Cash , false : Gold)
    void Init(bool bCashShop)
    {
        if(D.L) Debug.Log("Init : " + bCashShop);

        UnityUtil.SetButtonScript(this);

        // The chance tag uses the EventName of the first Order-0 item that has one; otherwise it
        // keeps this default localization key.
        string strCashText = "#CashShop_SpecialChance";
        foreach(InappShopInfo info in InappShopInfo.InstanceList) {

            if (info.Order != 0)
                continue;

            if (info.EventName.Length <= 0)
                continue;

            strCashText = info.EventName;
            break;
        }

        m_textChanceTag.LocalizedText = strCashText;
        bool isRaido = false;
        // Text whose font length ratio exceeds 0.74 is wrapped onto two lines; shorter text is
        // fitted to a single line.
        if (Localization.GetFontLengthRatio(m_textChanceTag) > 0.74f)
            isRaido = true;
        
        if (isRaido)
        {
            Localization.ResizeToCustomLineLocalizedText(m_textChanceTag, m_textChanceTag.Text, 2);
        }
        else
        {
                Localization.ResizeToSinglelineLocalizeText(m_textChanceTag, m_textChanceTag.Text);
        } 

        m_textBtnName.LocalizedText = "#ButtonOK";
        m_aniBlack = new TimeAnimation(0.3f, DelegateAniBlack);
        m_bCashShop = bCashShop;

        if (m_bCashShop) {
            SetCashUI();
        } else {
            SetGoldUI();
        }
        
    }

    void SetCashUI()
    {
        // Cash mode hides both icon parents, while gold mode shows the gold one.
        m_objCashIconParent.SetActive(false);
        m_objGoldIconParent.SetActive(false);

        SetCashData();
        SetCashIconID();
        SetCashItem();
    }

    void SetCashData()
    {
        //@memo_Cash_Info
        m_listCashIconId = new List<string>();

        string strId = null;
        // Builds the six IDs "201" through "206"; SetCashIconID and SetCashItem both rely on this
        // order.
        for(int i = 1; i < 7; i++) {
            strId = string.Format("20{0}",i);
            m_listCashIconId.Add(strId);
        }

        //@here Cash Data
        m_dicCashShopData = new Dictionary<string, InappShopInfo>();
        foreach(InappShopInfo info in InappShopInfo.InstanceList) {

            // Only items with a positive CashBase are kept, keyed by ItemID; a repeated ItemID
            // makes Add throw.
            if(info.CashBase <= 0)
                continue;

            m_dicCashShopData.Add(info.ItemID, info);
        }

        
    }

    void SetCashIconID()
    {
        //@memo_Cash_IconID
        m_dicCashIcon = new Dictionary<string, Transform>();

        string strId = null;
        // Pairs each ID with the icon at the same index, so m_arrCashIcon needs at least as many
        // entries as the ID list.
        for(int i = 0; i < m_listCashIconId.Count; i++) {
            strId = m_listCashIconId[i];
            m_dicCashIcon.Add(strId, m_arrCashIcon[i]);
        }
    }

    void SetCashItem()
    {
        int iOrder = 0;
        string strID = null;
        InappShopInfo info = null;
        Transform iconTrasnform = null;
        for(int i = 0; i < m_listCashIconId.Count; i++) {
            strID = m_listCashIconId[i];
            // Each of the six IDs must exist in the shop data, or the indexer throws
            // KeyNotFoundException. The slot is chosen by info.Order, not the loop index, so ID
            // "203" with Order 0 fills m_arrItemScript[0].
            info = m_dicCashShopData[strID];
            
            iOrder = info.Order;
            iconTrasnform = m_dicCashIcon[strID];

            m_arrItemScript[iOrder].Init(iOrder, strID, iconTrasnform, info, true);
            m_arrItemScript[iOrder].SetDelegate(DelegateBuyEnd);
            
        }

        m_freeItemScript.Init();
        m_freeItemScript.m_delSelectFree = DelegateSelectFree;

        // The balance label is shown only when IsLebi holds; otherwise it is moved to the HIDE
        // layer.
        if (InAppCallBack.IsLebi) 
        {
            UpdateCurLebi();
        } 
        else 
        {
            UnityUtil.SetLayerRecursively(m_textLastLebi.transform, GameObjectLayer.HIDE);
        }
    }

    void DelegateBuyEnd()
    {
        // Given to every item as its purchase delegate, so a finished purchase closes the popup.
        Hide();
    }

    void SetGoldUI()
    {
        //@memo_Gold_IconAttach
        m_dicGoldIcon = new Dictionary<string, Transform>();
        
        m_objCashIconParent.SetActive(false);
        m_objGoldIconParent.SetActive(true);

        SetGoldData();
        SetGoldIconID();
        SetGoldItem();
    }

    void SetGoldData()
    {
        //@memo_Gold_Info
        m_listGoldIconId = new List<string>();

        string strId = null;
        for(int i = 1; i < 7; i++) {
            // Gold mode uses the IDs "101" to "106" and the items with a positive GoldBase, and
            // otherwise follows the same steps as the cash setup.
            strId = string.Format("10{0}",i);
            m_listGoldIconId.Add(strId);
        }
        
        //@here Gold Data
        m_dicGoldShopData = new Dictionary<string, InappShopInfo>();
        foreach(InappShopInfo info in InappShopInfo.InstanceList) {

            if(info.GoldBase <= 0)
                continue;

            m_dicGoldShopData.Add(info.ItemID, info);
        }
    }
    
    void SetGoldIconID()
    {
        //@momo_Gold_IconID
        m_dicGoldIcon = new Dictionary<string, Transform>();

        string strId = null;
        for(int i = 0; i < m_listGoldIconId.Count; i++) {
            strId = m_listGoldIconId[i] ;
            m_dicGoldIcon.Add(strId, m_arrGoldIcon[i]);
        }
    }

    void SetGoldItem()
    {
        int iOrder = 0;
        string strID = null;
        InappShopInfo info = null;
        Transform iconTrasnform = null;
        for(int i = 0; i < m_listGoldIconId.Count; i++) {
            strID = m_listGoldIconId[i];
            info = m_dicGoldShopData[strID];

            

            iOrder = info.Order;
            iconTrasnform = m_dicGoldIcon[strID];

            m_arrItemScript[iOrder].Init(iOrder, strID, iconTrasnform, info, false);
            m_arrItemScript[iOrder].SetDelegate(DelegateBuyEnd);
        }

        m_freeItemScript.Init();
        m_freeItemScript.m_delSelectFree = DelegateSelectFree;

        if (InAppCallBack.IsLebi) 
        {
            UpdateCurLebi();
        } 
        else 
        {
            UnityUtil.SetLayerRecursively(m_textLastLebi.transform, GameObjectLayer.HIDE);
        }
    }

    public void UpdateCurLebi()
    {
        int newBalance = 0;

        if(PluginManager.Instance.InAppPlugIn) {
            // Without an in-app plugin the balance stays 0 and is displayed as 0; a negative
            // balance from the plugin hides the label.
            newBalance = PluginManager.Instance.InAppPlugIn.iapRequestBalance(UserInfo.HubUID.ToString());
        }

        if(newBalance >= 0)
        {
            UnityUtil.SetLayerRecursively(m_textLastLebi.transform, GameObjectLayer.UI_POPUP);
            m_textLastLebi.LocalizedText = Localization.Get("#S7_Lebi") + " " + newBalance.ToString();
        }
        else
        {
            UnityUtil.SetLayerRecursively(m_textLastLebi.transform, GameObjectLayer.HIDE);
        }
    }

    void DelegateSelectFree(PopupCashV2FreeItem item)
    {
        // In cash mode the free tile does nothing. In gold mode it jumps to the best box, either
        // inside the shop if it is already visible or by presetting ShopPanel's static box and
        // category, setting an empty hide callback and opening the shop there.
        if(IsCashShop()) {


        } else {
            if(ShopInfo.Instance.IsShow) {
                ShopInfo.Instance.GotoHitTab(item.GetBestBoxId());
            } else {
                ShopPanel.s_box = Box.Shop;
                ShopPanel.s_category = Category.Hit;
                ShopInfo.Instance.m_delegateHide = delegate() {
                };
                ShopInfo.Instance.ShowGotoInShop(item.GetBestBoxId());
            }
        }
    }

    public bool IsCashShop()
    {
        return m_bCashShop;
    }

    public void Show()
    {
        _Show(true);
    }

    public void Hide()
    {
        _Show(false);
    }

    void _Show(bool show)
    {
        if(show) {

            
            m_objParticle.SetActive(true);
            // Pushes onto the popup stack first so this camera takes over uiCameras[0]; the fade
            // and the panel slide wait one frame in ShowAfter.
            PopupCameraManager.Push(this, GetType().ToString());
            StartCoroutine(ShowAfter());
        } else {
            m_objParticle.SetActive(false);
            // The free tile's icon is destroyed immediately, before the stack pop and the delayed
            // teardown.
            m_freeItemScript.DestoryLoadedObject();
            PopupCameraManager.Pop(this);
            StartCoroutine(HideAfter());
        }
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
        // The close callback fires in the same frame as Hide, before the one-frame wait.
        if(m_delegateClose != null) {
            m_delegateClose();
        }

        yield return null;

        m_panel.Dismiss();
        m_aniBlack.Show(false);
        // The half-second delay leaves time for the 0.3-second fade-out and the panel dismissal
        // before the object is removed.
        Destroy(gameObject, 0.5f);
    }

    void OnClose()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Hide();
    }

    public static PopupCashV2Camera InstantiateCashShop()
    {
        return Instantiate(true);
    }

    public static PopupCashV2Camera InstantiateGoldShop()
    {
        return Instantiate(false);
    }

    static PopupCashV2Camera Instantiate(bool bCashShop)
    {
        // Returns null if the prefab is missing or lacks this component, and destroys the spawned
        // object in the second case. Init runs right after instantiation, so Awake has already set
        // Instance and child Start methods run later.
        UnityEngine.Object res = Resources.Load("UI/PopupPanel/PopupCashV2Camera");
        if(null == res) {
            if(D.L) Debug.LogError("Resources.Load(PopupCashV2Camera) fail");
            return null;
        }
        GameObject obj = UnityEngine.Object.Instantiate(res) as GameObject;
        PopupCashV2Camera ui = obj.GetComponent<PopupCashV2Camera>();
        if(null == ui) {
            if(D.L) Debug.LogError("Resources.Load(PopupCashV2Camera) -> GetComponent<PopupCashV2Camera>() fail");
            Destroy(obj);
            return null;
        }

        ui.Init(bCashShop);

        return ui;
    }
}
