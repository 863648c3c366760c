/*
 * Fills one item row of a box popup from a BoxData entry. Init stores the entry, and SetTextData
 * sorts the item id into rod, reel, line, lure or etc through GameData, collecting a grade and up
 * to three option strings. The grade then sets the lit stars and one outline colour shared by the
 * grade frame and the item name. It also loads the icon prefab from Resources and parents it under
 * the grade frame. All serialized references must be assigned before Init, because every text,
 * star and the frame is written in that single call.
 */
using UnityEngine;

public class PopupBoxItemInfoItem : MonoBehaviour
{
    public SpriteRoot m_imgItemGrade;
    public SpriteText m_textItemName;
    public SpriteText m_textItemOption1;
    public SpriteText m_textItemOption2;
    public SpriteText m_textItemOption3;
    public GameObject[] m_arrObjStar;

    private BoxData m_data;
    private GameObject m_objItemIcon;

    /// <summary>
    /// ColorCount tints the third option when it shows a count (line, lure and etc items);
    /// ColorRodOption tints it for rods and reels, where it holds the unknown-option text.
    /// </summary>
    private Color ColorCount = new Color(1.0f, 0.87f, 0.44f);
    private Color ColorRodOption = new Color(0.26f, 0.59f, 0.87f);

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// The only entry point; it runs the whole fill synchronously, and each call also runs
    /// LoadItemIcon, which instantiates a new icon object.
    /// </summary>
    public void Init(BoxData data)
    {
        m_data = data;

        SetTextData();
    }

    /// <summary>
    /// The booster test is made on the etc entry's own id through GameData.
    /// </summary>
    private bool IsBooster(ItemEtcData data)
    {
        return GameData.IsBooster(data.m_strID);
    }

    private void SetTextData()
    {
        // Options start empty and the grade at 0, so an id that matches no category keeps these
        // defaults: no stars lit and the grade-0 outline colour.
        string strItemId = m_data.m_strItemId;
        string strItemOp1 = string.Empty;
        string strItemOp2 = string.Empty;
        string strItemOp3 = string.Empty;

        int nCount = m_data.m_iItemCount;
        int nGrade = 0;

        // Categories are tested in this order and the first match wins.
        if (GameData.IsRod(strItemId))
        {
            ItemRodData data = GameData.GetItemRod(strItemId);

            nGrade = data.m_iGrade;

            strItemOp1 = GameData.GetRodAttr1(strItemId, 0);
            strItemOp2 = GameData.GetRodAttr2(strItemId, 0);
            // Rods and reels with grade above 0 show the unknown-option text with the grade as
            // argument; grade 0 leaves the third line empty.
            strItemOp3 = (data.m_iGrade > 0) ? Localization.Get("#S7_Option_Unknown", data.m_iGrade) : string.Empty;

            m_textItemOption3.Color = ColorRodOption;
        }
        else if (GameData.IsReel(strItemId))
        {
            ItemReelData data = GameData.GetItemReel(strItemId);

            nGrade = data.m_iGrade;

            strItemOp1 = GameData.GetReelAttr1(strItemId, 0);
            strItemOp2 = GameData.GetReelAttr2(strItemId, 0);
            strItemOp3 = (data.m_iGrade > 0) ? Localization.Get("#S7_Option_Unknown", data.m_iGrade) : string.Empty;
            
            m_textItemOption3.Color = ColorRodOption;
        }
        else if (GameData.IsLine(strItemId))
        {
            ItemLineData data = GameData.GetItemLine(strItemId);

            nGrade = data.m_iGrade;

            strItemOp1 = GameData.GetLineAttr1(strItemId);
            strItemOp2 = GameData.GetLineAttr2(strItemId);
            // For lines, lures and etc items the third line is the box count from m_iItemCount,
            // formatted through #S7_Duration_Count.
            strItemOp3 = Localization.Get("#S7_Duration_Count", nCount);
            
            m_textItemOption3.Color = ColorCount;
        }
        else if (GameData.IsLure(strItemId))
        {
            ItemBaitData data = GameData.GetItemLure(strItemId);

            nGrade = data.m_iGrade;

            strItemOp1 = GameData.GetLureAttr1(strItemId);
            strItemOp2 = GameData.GetLureAttr2(strItemId);
            strItemOp3 = Localization.Get("#S7_Duration_Count", nCount);
            
            m_textItemOption3.Color = ColorCount;
        }
        else if (GameData.IsEtc(strItemId))
        {
            ItemEtcData data = GameData.GetItemEtc(strItemId);

            nGrade = data.m_iGrade;

            // Only boosters show a first option; other etc items leave both option lines empty.
            if (IsBooster(data))
            {
                strItemOp1 = GameData.GetBoosterAttr1(strItemId);
                strItemOp2 = string.Empty;
            }
            else
            {
                strItemOp1 = string.Empty;
                strItemOp2 = string.Empty;
            }

            strItemOp3 = Localization.Get("#S7_Duration_Count", nCount);
            
            m_textItemOption3.Color = ColorCount;
        }
        else
        {
            // An unknown id only logs a warning when D.L is set; the fill continues with the
            // defaults above.
            if (D.L) Debug.LogWarning("Not found item : " + strItemId);
        }

        SetStarGrade(nGrade);

        m_textItemOption1.LocalizedText = strItemOp1;
        m_textItemOption2.LocalizedText = strItemOp2;
        m_textItemOption3.LocalizedText = strItemOp3;

        // The same grade colour goes to the frame here and to the item name below.
        Color grade = ShopInfo.GetGradeOutlineColor(nGrade);
        m_imgItemGrade.Color = grade;

        LoadItemIcon(strItemId);
        
        m_textItemName.Color = grade;
        // The name is set from the item id itself through LocalizedText, then resized against the
        // resulting Text.
        m_textItemName.LocalizedText = m_data.m_strItemId;
        Localization.ResizeMultilineLocalizedText(m_textItemName, m_textItemName.Text);
        
        // Every option field is resized after its text is set, including fields left empty.
        Localization.ResizeMultilineLocalizedText(m_textItemOption1, m_textItemOption1.Text);
        Localization.ResizeMultilineLocalizedText(m_textItemOption2, m_textItemOption2.Text);
        Localization.ResizeMultilineLocalizedText(m_textItemOption3, m_textItemOption3.Text);
    }

    /// <summary>
    /// Star i is faded on when i &lt; grade and faded off otherwise. With 5 stars and grade 3,
    /// stars 0–2 are on and 3–4 are off. A grade of 0 or less turns all stars off, and a grade
    /// above the star count turns them all on.
    /// </summary>
    private void SetStarGrade(int grade)
    {
        for (int i = 0; i < m_arrObjStar.Length; ++i)
        {
            if (i >= grade)
            {
                UnityUtil.SetLayerRecursively(m_arrObjStar[i], (int)GAME_LAYER.UI_FADEOFF);
            }
            else
            {
                UnityUtil.SetLayerRecursively(m_arrObjStar[i], (int)GAME_LAYER.UI_FADEON);
            }
        }
    }

    /// <summary>
    /// Resolves the icon path through GameData and loads it from Resources. If the resource is
    /// missing, it logs a warning and returns, leaving m_objItemIcon unchanged.
    /// </summary>
    public void LoadItemIcon(string strItemId)
    {
        string path = GameData.GetIconPath(strItemId);

        Object objResource = (Resources.Load(path));
        
        if (objResource == null)
        {
            if (D.L) Debug.LogWarning("obj(" + strItemId + ") null");
            return;
        }

        m_objItemIcon = Instantiate(objResource) as GameObject;
        
        Transform trans = m_objItemIcon.transform;
        // The parent is set before localPosition and localScale so both are measured in the grade
        // frame's space: centred, offset -0.1 on z, at half scale.
        trans.parent = m_imgItemGrade.transform;
        
        Vector3 pos = Vector3.zero;
        pos.z = -0.1f;
        trans.localPosition = pos;
        
        trans.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }
}
