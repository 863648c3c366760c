/*
 * Holds the text fields, buy button and item id for one shop entry; OnBuy and OnBuyPopup only log
 * an error, and only when D.L is true.
 */
using UnityEngine;
public class ShopGameItem : MonoBehaviour
{
    string m_strID;

    public string ItemID
    {
        get { return m_strID; }
        set { m_strID = value; }
    }


	public SpriteText m_textIcon;
    public SpriteText m_textName;
    public SpriteText m_textSpec;
    public SpriteText m_textPrice;
    public UIButton m_buttonBuy;

    public SpriteText m_textBuy;
    public JustRotate m_JustRotate;
 

	// Use this for initialization
	void Start ()
    {

    }

    void OnBuy()
    {
        if (D.L) Debug.LogError("aaaaa");
    }

    void OnBuyPopup(int id)
    {
        if (D.L) Debug.LogError("bbbbb");
    }

 
}
