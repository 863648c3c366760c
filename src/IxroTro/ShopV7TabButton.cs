/*
 * Wraps one shop tab button and its child sprites. It sizes, stacks and recolours them, and places
 * a quest mark when an active item quest matches the tab type. The constructor finds the children
 * by name, resizes the button and both backgrounds to w by h, and stacks tabs downwards by index.
 * Show, Toggle and UpdateQuestMark all read ShopPanel.s_box to choose between the shop and bag
 * looks. Toggle reuses the last stored quest list, so the mark follows the tab's on state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopV7TabButton
{
	public ShopV7TabButtonType m_type;
	public UIButton m_button;
	public SpriteRoot m_icon;
	public SpriteRoot m_bg;
	public SpriteRoot m_bg_bag;
	public SpriteText m_text;

	private GameObject m_objQuestMark = null;
	private bool m_bTabOn;
	private List<QuestDataAndParam> m_listDoingQuest;


	//---------------------------------------------------------------------------
	// PUBLIC METHOD
	//---------------------------------------------------------------------------
	public ShopV7TabButton(ShopV7TabButtonType type, UIButton btn, float w, float h, Vector3 pos, int idx)
	{
		m_type = type;
		m_button = btn;
		m_icon = SafeGetSpriteRoot("IMG_ICON");
		m_bg = SafeGetSpriteRoot("IMG_BG");
		m_bg_bag = SafeGetSpriteRoot("IMG_BG_BAG");
		m_text = SafeGetSpriteText("TEXT");
		m_bTabOn = false;

		m_button.width = w;
		m_button.height = h;
		m_button.SetCustomMeshResize3x3();

		m_bg.width = w;
		m_bg.height = h;
		m_bg.SetCustomMeshResize3x3();

		m_bg_bag.width = w;
		m_bg_bag.height = h;
		m_bg_bag.SetCustomMeshResize3x3();

		// Tab idx sits idx heights below pos, so h 10 and idx 2 lowers y by 20. Icon and text are
		// then placed at y -h/2, and the icon at a fixed x.
		pos.y -= h * idx;
		m_button.transform.localPosition = pos;

		Vector3 vTemp = m_icon.transform.localPosition;
		vTemp.y = -(h / 2f);
		vTemp.x = -9.727509f;
		m_icon.transform.localPosition = vTemp;

		vTemp = m_text.transform.localPosition;
		vTemp.y = -(h / 2f);
		m_text.transform.localPosition = vTemp;
	}

	private SpriteText SafeGetSpriteText(string name)
	{
		GameObject iconObj = m_button.transform.FindChild(name).gameObject;
		if (iconObj == null) return null;
		return iconObj.GetComponent<SpriteText>();
	}

	private SpriteRoot SafeGetSpriteRoot(string name)
	{
		// Returns null when the named child is missing; the static helpers below skip null
		// components.
		Transform imgIcon = m_button.transform.FindChild(name);
		if (imgIcon == null) return null;
		GameObject imgObj = imgIcon.gameObject;
		return imgObj.GetComponent<SpriteRoot>();
	}

	//---------------------------------------------------------------------------
	// PUBLIC METHOD
	//---------------------------------------------------------------------------
	public void Hide()
	{
		m_button.gameObject.SetActive(false);
		UnityUtil.SetLayerRecursively(m_button, 14);
	}

	public void Show()
	{
		m_button.gameObject.SetActive(true);

        if (ShopPanel.s_box == Box.Shop) {
			SafeSetActive(m_bg, true);
			SafeSetActive(m_bg_bag, false);
		}
		else if (ShopPanel.s_box == Box.MyKit) {
			SafeSetActive(m_bg, false);
			SafeSetActive(m_bg_bag, true);
		}
	}

	/// <summary>
	/// Layers come from SafeShow. A selected tab puts the button on 13 and the backgrounds on 14,
	/// and an unselected one puts the button on 8 and the backgrounds on 13. Icon and text always
	/// go to 13.
	/// </summary>
	public void Toggle(bool on)
	{
		m_bTabOn = on;

		SafeShow(m_button, !on);
		SafeShow(m_icon, true); // true 로주는이유는 폰트의 기본 설정이 꺼져있기 때문이다.

        SafeShow(m_bg, !on); // 에디터 시점이 아닌 타이밍에 호출된다. 
        SafeShow(m_bg_bag, !on); // 에디터 시점이 아닌 타이밍에 호출된다.

		SafeShow(m_text, true); // true 로주는이유는 폰트의 기본 설정이 꺼져있기 때문이다.

		// Base colours are set first, and the on-state block below overrides text and icon, so
		// only the button colour survives from here. In the shop, the rod tab gets its own fixed
		// button colour.
		if (ShopPanel.s_box == Box.Shop)
        {
			if(m_type == ShopV7TabButtonType.ROD)
			{
				m_text.Color = ShopInfo.colorShopText;
				m_button.Color = new Color(0.03f, 0.67f, 0.66f, 1.0f);
			}
			else
			{
				m_text.Color = m_button.Color = ShopInfo.colorShopText;
			}
		}
		else
		{
			m_text.Color = m_button.Color = ShopInfo.colorBagText;
		}


		if(on)
		{
			m_text.Color = m_icon.Color = ShopInfo.colorTabWhite;
		}
		else
		{
			if (ShopPanel.s_box == Box.Shop)
			{
				m_text.Color = m_icon.Color = ShopInfo.colorShopText;
			}
			else
			{
				m_text.Color = m_icon.Color = ShopInfo.colorBagText;
			}
		}

		UpdateQuestMark(m_listDoingQuest);
	}

	public void UpdateQuestMark(List<QuestDataAndParam> listDoingQuest)
	{
		// The old mark is always removed first. A null list leaves no mark and keeps the
		// previously stored list.
		if (m_objQuestMark != null) {
			Object.DestroyImmediate(m_objQuestMark);
		}

		if (listDoingQuest == null) {
			return;
		}

		m_listDoingQuest = listDoingQuest;

		bool b = false;
		// A mark needs an item quest whose target matches this tab's type. The tab must be off,
		// and the quest must be a buying quest in the shop or a non-buying quest elsewhere.
		foreach (var e in listDoingQuest) {
			if (e.m_data.m_strCategory != "item") continue;

			string s = e.m_data.m_strPerformTarget;

			if (GameData.IsRod(s) && m_type == ShopV7TabButtonType.ROD)
				b = true;
			else if (GameData.IsReel(s) && m_type == ShopV7TabButtonType.REEL)
				b = true;
			else if (GameData.IsLine(s) && m_type == ShopV7TabButtonType.LINE)
				b = true;
			else if (GameData.IsLure(s) && m_type == ShopV7TabButtonType.LURE)
				b = true;
			else if (GameData.IsEtc(s) && m_type == ShopV7TabButtonType.ETC)
				b = true;

			if (m_bTabOn) b = false;
			if (e.m_data.m_strPerformCondition == QuestData.EPerformCondition.buying.ToString() && ShopPanel.s_box != Box.Shop) b = false;
			if (e.m_data.m_strPerformCondition != QuestData.EPerformCondition.buying.ToString() && ShopPanel.s_box == Box.Shop) b = false;
		}
		if (!b) return;
		m_objQuestMark = UnityUtil.LoadQuestMark(m_button.transform, new Vector3(10.15f, -2.5f, -2.5f));
	}

	//---------------------------------------------------------------------------
	// PRIVATE METHOD
	//---------------------------------------------------------------------------
	private static void SafeSetActive(MonoBehaviour mb, bool active)
	{
		if (mb == null) return;
		mb.gameObject.SetActive(active);
	}

	private static void SafeShow(MonoBehaviour mb, bool show)
	{
		if (mb == null) return;

		// This is an exact type match, so a subclass of UIButton takes the non-button layers.
		if (mb.GetType() == typeof(UIButton))
		{
			mb.gameObject.layer = show ? 8 : 13;
		}
		else
		{
			mb.gameObject.layer = show ? 13 : 14;
		}
	}
}
