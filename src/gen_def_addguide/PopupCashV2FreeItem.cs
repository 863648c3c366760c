/*
 * Shows a recommendation tile in the gold shop and hides itself in the cash shop, using the mode
 * read from PopupCashV2Camera.Instance in Start. In gold mode it picks a best box for the player's
 * level, loads that box's icon prefab and parents it to the tile. Clicking calls m_delSelectFree,
 * which the owning popup assigns, and DestoryLoadedObject removes the loaded icon.
 */
using System;
using UnityEngine;

 public class PopupCashV2FreeItem : MonoBehaviour
{
    public SpriteText m_textFreeTag;
    public SpriteText m_textMsg;
    public SpriteText m_textBtnName;

    GameObject m_objBox;

    string m_strBestBoxID;

    public delegate void DelegateSelectFree(PopupCashV2FreeItem item);

    /// <summary>
    /// By default this only logs an error; PopupCashV2Camera replaces it during its item setup.
    /// </summary>
    public DelegateSelectFree m_delSelectFree = delegate(PopupCashV2FreeItem item)
    {
        if (D.L) Debug.LogError("Need to delegate");
    };

    void Start()
    {

        UnityUtil.SetButtonScript(this);

        if (Localization.IsKO)
        {
            m_textMsg.lineSpacing = m_textFreeTag.lineSpacing = 1.1f;
        }
        else
        {
            m_textMsg.lineSpacing = m_textFreeTag.lineSpacing = 0.8f;
        }

        if(PopupCashV2Camera.Instance.IsCashShop()) {
            UnityUtil.SetLayerRecursively(gameObject, GameObjectLayer.HIDE);
        } else {
            m_textFreeTag.LocalizedText = "#S7_Tab_Feature";
            m_textBtnName.LocalizedText = "#S7_Tab_Feature";

            m_textMsg.LocalizedText = "#CashShop_Recommend";

            //@memo_BestItem_Info
            int iLevel = UserInfo.Data.m_iLevel;
            string bestIconName = null;
            // Keeps the last box in list order whose m_iBestLevel is at most the player's level,
            // skipping entries set to -999. With box levels 1, 5 and 10 and a player at level 7,
            // the level-5 box is picked.
            foreach(ItemBoxData data in GameData.ListItemBox) {
                if (data.m_iBestLevel == -999)
                    continue;

                if(data.m_iBestLevel <= iLevel) {
                    m_strBestBoxID = data.m_strID;
                    bestIconName = data.m_strIcon;
                }    
            }

            //@memo_BestItem_Create
            UnityEngine.Object obj = Resources.Load("Item/ShopV4Icon/" + bestIconName);
            if( obj == null )
            {
                obj = Resources.Load("Item/ShopV4Icon/" + bestIconName);
            }
            m_objBox = Instantiate(obj) as GameObject;

            //@memo_BestItem_Transform
            Transform objTrans = m_objBox.transform;
            objTrans.parent = transform;
            // The icon sits at a fixed local offset on this tile until DestoryLoadedObject removes
            // it when the popup hides.
            objTrans.localPosition = new Vector3(-15.5f,0.0f,-0.1f);

        }        
    }

    void Update()
    {

    }
    
    public void Init()
    {
        UnityUtil.SetButtonScript(this);
    }

    public void DestoryLoadedObject()
    {
        DestroyImmediate(m_objBox);
    }

    public string GetBestBoxId()
    {
        return m_strBestBoxID;
    }

    void OnFree()
    {
        m_delSelectFree(this);
        if(D.L) Debug.Log("OnFree()");
    }
}
