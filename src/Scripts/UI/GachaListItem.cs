/*
 * One row of a gacha item list. Init fills the name, count range and grade texts from the item
 * data and tints them by grade, and LoadItemIcon places the item's icon under m_tmItemPos.
 * OnItemInfo opens the item detail popup, and the icon is destroyed along with the row.
 */
using UnityEngine;

public class GachaListItem : MonoBehaviour 
{
    private GachaItemData m_gachaItemData = null;
    public SpriteText m_textItemName = null;
    public SpriteText m_textItemCntInfo = null;
	public SpriteText m_textItemGrade = null;
	public PackedSprite m_spriteItemBG = null;
	public PackedSprite m_spriteItemColor = null;
    public Transform m_tmItemPos = null;

    public ShopItemData m_shopData = null;

    public GameObject m_objItemIcon = null;

    void OnDestroy()
    {
        Destroy();
    }
	
	void Start () 
    {
        UnityUtil.SetButtonScript(this);
	}

	void Update () 
    {
		
	}

    /// <summary>
    /// If the icon resource is not found, only a warning is logged and no icon is created;
    /// otherwise the copy is parented to m_tmItemPos, centered and scaled to 0.8.
    /// </summary>
    public void LoadItemIcon(string strItemId)
    {
        string path = GameData.GetIconPath(strItemId);
        Object obj = Resources.Load(path);
        if (obj == null)
        {
            if (D.L)
            {
                Debug.LogWarning("obj(" + strItemId + ") null");
            }
            return;
        }
        m_objItemIcon = Instantiate(obj) as GameObject;
        
        Transform tm = m_objItemIcon.transform;
        tm.parent = m_tmItemPos;

        tm.localPosition = Vector3.zero;
        tm.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    /// <summary>
    /// Must run before OnItemInfo, which reads the stored item data. The name text and both sprites
    /// take the grade's decoration color, and the grade text takes the grade's text color.
    /// </summary>
    public void Init(GachaItemInfo itemData)
    {
        m_gachaItemData = itemData.m_data; 
        string strItemId = m_gachaItemData.m_strItemID;
        string strItemCntInfo = Localization.Get("#GachaItemCntRange", itemData.m_iMinCount, itemData.m_iMaxCount);
        
        m_shopData = ShopItemData.Create(strItemId);
        int iGrade = m_shopData.m_iGrade;

        Localization.SetSpriteText(m_textItemName, strItemId);
        Localization.SetSpriteText(m_textItemCntInfo, strItemCntInfo);
        
        Localization.SetSpriteText(m_textItemGrade, ShopInfo.GetGradeName(iGrade));
        Color clrText = ShopInfo.GetGradeTextColor(iGrade);        
        Color clrDeco = ShopInfo.GetGradeColor(iGrade);
        if (D.L)
        {
            Debug.LogWarning(clrDeco);
        }
        m_textItemName.SetColor(clrDeco);
        m_textItemGrade.SetColor(clrText);

        

        m_spriteItemColor.Color = clrDeco;
        m_spriteItemBG.SetColor(clrDeco);
    }

    void OnItemInfo()
    {
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        if (D.L)
        {
            Debug.Log("OnItemInfo()");
        }
        PopupItemDetailCamera popupItemInfo = PopupItemDetailCamera.Instantiate();
        popupItemInfo.Show(m_gachaItemData.m_strItemID);
    }

    /// <summary>
    /// Also run from OnDestroy; clearing the reference makes a second call do nothing.
    /// </summary>
    public void Destroy()
    {
        if (m_objItemIcon != null)
        {
            DestroyImmediate(m_objItemIcon);
            m_objItemIcon = null;
        }
    }
}
