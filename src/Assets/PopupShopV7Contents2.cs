/*
 * Fills one shop entry's detail panel from a ShopItemData: category-specific attribute text, a
 * duration or count line, a required-level line coloured against the player's level, an item
 * description, and tooltip button wiring. Awake sets the animation and layer 14 on the rod repair
 * and upgrade buttons. SetParentListSize should be called before Set, since Set reads the stored
 * size to pin the level text to the list's bottom edge. Set also stores the item and makes this
 * component the script the tooltip buttons invoke, so the tooltip handlers depend on a prior Set.
 */
using UnityEngine;


public class PopupShopV7Contents2 : MonoBehaviour
{	
	public SpriteText[] m_textAttr;
	public SpriteText[] m_textDiff;
	public SpriteText m_textShopOption;
	public SpriteText m_textLevel;
	public SpriteText m_textCount;
	public UIButton m_btnTooltipCount;
	public UIButton m_btnTooltipAttr1;
	public UIButton m_btnTooltipAttr2;
	public UIButton m_btnRodRepair;
	public UIButton m_btnRodUpgrade;

	/// <summary>
	/// Item from the last Set; the tooltip handlers read its category.
	/// </summary>
	ShopItemData m_data;
	/// <summary>
	/// Zero means no size was given, and Set then leaves the level label where it is.
	/// </summary>
	Vector2 m_vParentListSize = Vector2.zero;
	

	void Awake()
	{
		m_btnRodRepair.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnRodUpgrade.transitions = UnityUtil.DefaultButtonAnimation();

		UnityUtil.SetLayerRecursively( m_btnRodRepair, 14 );
		UnityUtil.SetLayerRecursively( m_btnRodUpgrade, 14 );
	}


	public void SetParentListSize( Vector2 vSize )
	{
		m_vParentListSize = vSize;
	}

	
	/// <summary>
	/// m_box selects the count shown (owned count in MyKit, purchase count elsewhere) and whether
	/// the level line appears at all (Shop only).
	/// </summary>
	public void Set( ShopItemData data, Box m_box )
	{		
		m_data = data;

		bool bRod = ( m_data.m_category == Category.Rod );
		bool bReel = ( m_data.m_category == Category.Reel );
		bool bLure = ( m_data.m_category == Category.Lure );
		bool bLine = ( m_data.m_category == Category.Line );
		bool bEtc = ( m_data.m_category == Category.Etc );

		// Rod and reel move the first attribute and diff labels to a fixed y; the other categories
		// leave positions as they are. Every attribute label receives both attributes as one
		// two-line string.
		if( bRod == true )
		{
			Vector3 v = m_textAttr[0].transform.localPosition;
			v.y = -8.092064f;
			m_textAttr[0].transform.localPosition = v;
			v = m_textDiff[0].transform.localPosition;
			v.y = -8.092064f;
			m_textDiff[0].transform.localPosition = v;

			string strDesc = GameData.GetRodAttr1( m_data.m_strItemID, m_data.m_iUpgrade )
				+ "\n" + GameData.GetRodAttr2( m_data.m_strItemID, m_data.m_iUpgrade );

			foreach( SpriteText ss in m_textAttr ) ss.LocalizedText = strDesc;
		}
		else if( bReel == true )
		{
			Vector3 v = m_textAttr[0].transform.localPosition;
			v.y = -8.092064f;
			m_textAttr[0].transform.localPosition = v;
			v = m_textDiff[0].transform.localPosition;
			v.y = -8.092064f;
			m_textDiff[0].transform.localPosition = v;

			string strDesc = GameData.GetReelAttr1( m_data.m_strItemID, m_data.m_iUpgrade )
				+ "\n" + GameData.GetReelAttr2( m_data.m_strItemID, m_data.m_iUpgrade );

			foreach( SpriteText ss in m_textAttr ) ss.LocalizedText = strDesc;
		}
		else if( bLure == true )
		{
			string strDesc = GameData.GetLureAttr1( m_data.m_strItemID )
				+ "\n" + GameData.GetLureAttr2( m_data.m_strItemID );

			foreach( SpriteText ss in m_textAttr ) ss.LocalizedText = strDesc;
		}
		else if( bLine == true )
		{
			string strDesc = GameData.GetLineAttr1( m_data.m_strItemID )
				+ "\n" + GameData.GetLineAttr2( m_data.m_strItemID );

			foreach( SpriteText ss in m_textAttr )
            {
                // For French, each attribute and diff label is made 0.7 smaller than its current
                // size.
                if (Localization.IsFR)
                    ss.characterSize = ss.characterSize - 0.7f;

                ss.LocalizedText = strDesc;
            }
            foreach (SpriteText ss in m_textDiff)
            {
                if (Localization.IsFR)
                    ss.characterSize = ss.characterSize - 0.7f;
            }
		}
		else if( bEtc == true )
		{
			// Etc items show a single attribute line.
			string strEtc = GameData.GetBoosterAttr1( m_data.m_strItemID );
			foreach( SpriteText ss in m_textAttr ) ss.LocalizedText = strEtc;
		}
		else if( D.L == true )
		{
			UnityEngine.Debug.LogError( "PopupShopv7Contents2.Set: unknown category=" + m_data.m_category );
		}

		// Diff labels are emptied for every category.
		foreach( SpriteText ss in m_textDiff ) ss.Text = string.Empty;


		// Consumable rods and reels show remaining duration, with the maximum only when
		// repairable; other consumables show a count. Non-consumables show an unlimited key
		// instead.
		if( m_data.m_bConsumable == true )
		{
			if( bRod == true || bReel == true )
			{
				if( m_data.m_bRepairable == true ) m_textCount.LocalizedText = Localization.Get( "#S7_Duration_Rod", m_data.m_iDuration, m_data.m_iMaxDuration );
				else m_textCount.LocalizedText = Localization.Get( "#S7_Duration_Rod_NoRepair", m_data.m_iDuration );
			}
			else if( bEtc == true )
			{
				if( m_data.m_bConsumable == true )
				{
					if( m_box == Box.MyKit ) m_textCount.LocalizedText = Localization.Get( "#S7_Duration_Count", m_data.m_iHaveCount );
					else m_textCount.LocalizedText = Localization.Get( "#S7_Duration_Count", m_data.m_iBuyCount );
				}
				else m_textCount.Text = string.Empty;
			}
			else
			{
				if( m_box == Box.MyKit ) m_textCount.LocalizedText = Localization.Get( "#S7_Duration_Count", m_data.m_iHaveCount );
				else m_textCount.LocalizedText = Localization.Get( "#S7_Duration_Count", m_data.m_iBuyCount );
			}
		}
		else
		{
			if( bRod == true || bReel == true )
			{
				m_textCount.LocalizedText = "#S7_Duration_Rod_Unlimit";	
			}
			else
			{
				m_textCount.LocalizedText = "#S7_Duration_Count_Unlimit";
			}
		}



		// The level line is hidden for items at level 1 or below, or with no positive gold price.
		// Otherwise it is green when the player's level reaches the item's level and red when it
		// does not: item level 5 with player level 3 is red.
		if( m_box == Box.Shop )
		{
			if( m_data.m_iLevel <= 1 )
			{
				m_textLevel.LocalizedText = string.Empty;
			}
			else if( m_data.m_iGoldPrice <= 0 )
			{
				m_textLevel.LocalizedText = string.Empty;
			}
			else if( m_data.m_iLevel <= UserInfo.Data.m_iLevel )
			{
				string strText = "[#68fe3f]";
				strText += Localization.Get( "#S7_BuyLevel", m_data.m_iLevel );
				m_textLevel.LocalizedText = strText;
				m_textLevel.SetMaxWidth( 60f );
			}
			else
			{
				string strText = "[#fc1919]";
				strText += Localization.Get( "#S7_BuyLevel", m_data.m_iLevel );
				m_textLevel.LocalizedText = strText;
				m_textLevel.SetMaxWidth( 60f );
			}

			if( m_vParentListSize != Vector2.zero )
			{
				Vector3 v = m_textLevel.transform.localPosition;
				// Puts the label one character height plus 0.1 above the list's bottom: list
				// height 20 and character size 3 give y = -20 + 3 + 0.1 = -16.9.
				v.y = - m_vParentListSize.y + m_textLevel.characterSize + 0.1f;
				m_textLevel.transform.localPosition = v;
			}
		}
		else
		{
			m_textLevel.Text = string.Empty;
		}

		// Shop rods get no description; otherwise the text under the item ID plus "_DESC" is used
		// when that key exists, with its width capped at 60.
		if( m_box == Box.Shop && bRod == true )
		{
			m_textShopOption.Text = string.Empty;
		}
		else
		{
			string strKey = m_data.m_strItemID + "_DESC";
			if( Localization.IsExists( strKey ) == true )
			{
                m_textShopOption.maxWidth = 60f;
				m_textShopOption.LocalizedText = Localization.Get( strKey );
			}
			else
			{
				m_textShopOption.LocalizedText = string.Empty;
			}
		}


		// Button callbacks go to this component. The second attribute button takes layer 14, the
		// same as the rod buttons, only for rods.
		m_btnTooltipCount.scriptWithMethodToInvoke = this;
		m_btnTooltipCount.gameObject.layer = 12;
		m_btnTooltipAttr1.scriptWithMethodToInvoke = this;
		m_btnTooltipAttr1.gameObject.layer = 12;
		m_btnTooltipAttr2.scriptWithMethodToInvoke = this;
		m_btnTooltipAttr2.gameObject.layer = ( bRod == true ? 14 : 12 );
	}

	/// <summary>
	/// Chooses the tooltip key from the stored item's category and anchors it below-centre on the
	/// button; reel and etc items get no tooltip.
	/// </summary>
	void OnToopTip_Count()
	{
		if( m_data.m_category == Category.Rod )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_RodDuration", m_btnTooltipCount.transform, TextAnchor.LowerCenter ); 
		}
		else if( m_data.m_category == Category.Lure )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_LureCount", m_btnTooltipCount.transform, TextAnchor.LowerCenter ); 
		}
		else if( m_data.m_category == Category.Line )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_LineCount", m_btnTooltipCount.transform, TextAnchor.LowerCenter ); 
		}
	}

	/// <summary>
	/// Same category dispatch as the count tooltip, with first-attribute keys.
	/// </summary>
	void OnToopTip_Attr1()
	{
		if( m_data.m_category == Category.Rod )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_RodAttr1", m_btnTooltipAttr1.transform, TextAnchor.LowerCenter ); 
		}
		else if( m_data.m_category == Category.Lure )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_LureAttr1", m_btnTooltipAttr1.transform, TextAnchor.LowerCenter ); 
		}
		else if( m_data.m_category == Category.Line )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_LineAttr1", m_btnTooltipAttr1.transform, TextAnchor.LowerCenter ); 
		}
	}

	/// <summary>
	/// Same dispatch with second-attribute keys; reels and etc again show nothing.
	/// </summary>
	void OnToopTip_Attr2()
	{
		if( m_data.m_category == Category.Rod )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_RodAttr2", m_btnTooltipAttr2.transform, TextAnchor.LowerCenter ); 
		}
		else if( m_data.m_category == Category.Lure )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_LureAttr2", m_btnTooltipAttr2.transform, TextAnchor.LowerCenter ); 
		}
		else if( m_data.m_category == Category.Line )
		{
			GParticleCamera.ShowToolTip( "#S7_Tooltip_LineAttr2", m_btnTooltipAttr2.transform, TextAnchor.LowerCenter ); 
		}
	}
}
