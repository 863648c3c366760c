/*
 * Gathers the numbers for the equipped fishing gear in one object: base damage and tension of rod
 * and reel, line tension and length, lure size and rarity bases, the rod and reel option bonuses,
 * shared option bonuses, and booster totals. Every value sits in a private BCryptFloat or
 * BCryptInt holder and is reached only through a property that forwards to the holder's val. The
 * Set methods fill the object one item at a time. SetRod and SetReel take base values from
 * GameData at a given upgrade and then pass the option string to GameData.ParsingEquipOption.
 * SetBooster adds to its totals, and Print dumps every property as text.
 */
using UnityEngine;

public class EquipAbilityInfo
{
	/// <summary>
	/// Two-character keys for damage options. There are eleven, in the same order as the eleven
	/// RodOption and ReelOption fields below, but nothing in this class maps a key to a field.
	/// </summary>
	public const string Key_Damage			= "D_";
	public const string Key_Map1			= "M1";
	public const string Key_Map2			= "M2";
	public const string Key_Map3			= "M3";
	public const string Key_Map4			= "M4";
	public const string Key_SeaWater		= "MS";
	public const string Key_FreshWater		= "MR";
	public const string Key_SmallFish		= "Ds";
	public const string Key_LargeFish		= "Dl";
	public const string Key_DamageJerking	= "DJ";
	public const string Key_DamageStun		= "Du";
	
	/// <summary>
	/// Keys for the five common options, each a letter followed by an underscore, in the same order
	/// as the CommonOption fields.
	/// </summary>
	public const string Key_StunGaugeBonus	= "U_";
	public const string Key_Rare			= "R_";
	public const string Key_Big				= "B_";
	public const string Key_Gold			= "G_";
	public const string Key_Exp				= "X_";

	
	//-- 낚싯대
	private BCryptFloat __fRodOptionDamageAdd			= new BCryptFloat(true);
	
	/// <summary>
	/// Each option value has its own BCryptFloat, built with true. The fields are private, so the
	/// matching property is the only way in, and adding an option means adding a field and a
	/// property together.
	/// </summary>
	private BCryptFloat __fRodOptionDamageMap1			= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageMap2			= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageMap3			= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageMap4			= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageSeaWater		= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageFreshWater	= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageSmallFish		= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageLargeFish		= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageJerking		= new BCryptFloat(true);
	private BCryptFloat __fRodOptionDamageStun			= new BCryptFloat(true);

	/// <summary>
	/// Each property forwards get and set to the holder's val, so callers use them like plain
	/// fields, += included, while the value is stored through the holder.
	/// </summary>
	public float RodOptionDamageAdd			{ get { return __fRodOptionDamageAdd.val;		} set { __fRodOptionDamageAdd.val = value;} }
	public float RodOptionDamageMap1		{ get { return __fRodOptionDamageMap1.val;		} set { __fRodOptionDamageMap1.val = value;} }
	public float RodOptionDamageMap2		{ get { return __fRodOptionDamageMap2.val;		} set { __fRodOptionDamageMap2.val = value;} }
	public float RodOptionDamageMap3		{ get { return __fRodOptionDamageMap3.val;		} set { __fRodOptionDamageMap3.val = value;} }
	public float RodOptionDamageMap4		{ get { return __fRodOptionDamageMap4.val;		} set { __fRodOptionDamageMap4.val = value;} }
	public float RodOptionDamageSeaWater	{ get { return __fRodOptionDamageSeaWater.val;	} set { __fRodOptionDamageSeaWater.val = value;} }
	public float RodOptionDamageFreshWater	{ get { return __fRodOptionDamageFreshWater.val;} set { __fRodOptionDamageFreshWater.val = value;} }
	public float RodOptionDamageSmallFish	{ get { return __fRodOptionDamageSmallFish.val;	} set { __fRodOptionDamageSmallFish.val = value;} }
	public float RodOptionDamageLargeFish	{ get { return __fRodOptionDamageLargeFish.val;	} set { __fRodOptionDamageLargeFish.val = value;} }
	public float RodOptionDamageJerking		{ get { return __fRodOptionDamageJerking.val;	} set { __fRodOptionDamageJerking.val = value;} }
	public float RodOptionDamageStun		{ get { return __fRodOptionDamageStun.val;		} set { __fRodOptionDamageStun.val = value;} }	

	
	//-- 릴
	private BCryptFloat __fReelOptionDamageAdd			= new BCryptFloat(true);
	
	/// <summary>
	/// Reel option holders mirror the rod ones one for one, so rod and reel bonuses of the same
	/// kind sit side by side without overwriting each other.
	/// </summary>
	private BCryptFloat __fReelOptionDamageMap1			= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageMap2			= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageMap3			= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageMap4			= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageSeaWater		= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageFreshWater	= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageSmallFish	= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageLargeFish	= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageJerking		= new BCryptFloat(true);
	private BCryptFloat __fReelOptionDamageStun			= new BCryptFloat(true);
	
	/// <summary>
	/// Same forwarding as the rod option properties.
	/// </summary>
	public float ReelOptionDamageAdd		{ get { return __fReelOptionDamageAdd.val;		} set { __fReelOptionDamageAdd.val = value;} }
	public float ReelOptionDamageMap1		{ get { return __fReelOptionDamageMap1.val;		} set { __fReelOptionDamageMap1.val = value;} }
	public float ReelOptionDamageMap2		{ get { return __fReelOptionDamageMap2.val;		} set { __fReelOptionDamageMap2.val = value;} }
	public float ReelOptionDamageMap3		{ get { return __fReelOptionDamageMap3.val;		} set { __fReelOptionDamageMap3.val = value;} }
	public float ReelOptionDamageMap4		{ get { return __fReelOptionDamageMap4.val;		} set { __fReelOptionDamageMap4.val = value;} }
	public float ReelOptionDamageSeaWater	{ get { return __fReelOptionDamageSeaWater.val;	} set { __fReelOptionDamageSeaWater.val = value;} }
	public float ReelOptionDamageFreshWater	{ get { return __fReelOptionDamageFreshWater.val;	} set { __fReelOptionDamageFreshWater.val = value;} }
	public float ReelOptionDamageSmallFish	{ get { return __fReelOptionDamageSmallFish.val;		} set { __fReelOptionDamageSmallFish.val = value;} }
	public float ReelOptionDamageLargeFish	{ get { return __fReelOptionDamageLargeFish.val;		} set { __fReelOptionDamageLargeFish.val = value;} }
	public float ReelOptionDamageJerking	{ get { return __fReelOptionDamageJerking.val;		} set { __fReelOptionDamageJerking.val = value;} }
	public float ReelOptionDamageStun		{ get { return __fReelOptionDamageStun.val;		} set { __fReelOptionDamageStun.val = value;} }

	
	//-- 공용	
	private BCryptFloat __fCommonOptionStunGaugeBonus	= new BCryptFloat(true);
	/// <summary>
	/// Common options have one holder each, not a separate rod and reel pair.
	/// </summary>
	private BCryptFloat __fCommonOptionRare				= new BCryptFloat(true);
	private BCryptFloat __fCommonOptionBig				= new BCryptFloat(true);
	private BCryptFloat __fCommonOptionGold				= new BCryptFloat(true);
	private BCryptFloat __fCommonOptionExp				= new BCryptFloat(true);

	public float CommonOptionStunGaugeBonus	{ get { return __fCommonOptionStunGaugeBonus.val;	} set { __fCommonOptionStunGaugeBonus.val = value;} }
	public float CommonOptionRare			{ get { return __fCommonOptionRare.val;				} set { __fCommonOptionRare.val = value;} }
	public float CommonOptionBig			{ get { return __fCommonOptionBig.val;				} set { __fCommonOptionBig.val = value;} }
	public float CommonOptionGold			{ get { return __fCommonOptionGold.val;				} set { __fCommonOptionGold.val = value;} }
	public float CommonOptionExp			{ get { return __fCommonOptionExp.val;				} set { __fCommonOptionExp.val = value;} }

	
	//-- 부스터
	private BCryptFloat __fBoosterDamageAdd			= new BCryptFloat(true);
	/// <summary>
	/// Booster holders; within this class, SetBooster is the only code that accumulates into them
	/// instead of overwriting.
	/// </summary>
	private BCryptFloat __fBoosterStrunGaugeBonus	= new BCryptFloat(true);
	private BCryptFloat __fBoosterRare				= new BCryptFloat(true);
	private BCryptFloat __fBoosterBig				= new BCryptFloat(true);
	private BCryptFloat __fBoosterGold				= new BCryptFloat(true);
	private BCryptFloat __fBoosterExp				= new BCryptFloat(true);

	public float BoosterDamageAdd			{ get { return __fBoosterDamageAdd.val;		} set { __fBoosterDamageAdd.val = value;} }
	public float BoosterStrunGaugeBonus		{ get { return __fBoosterStrunGaugeBonus.val;	} set { __fBoosterStrunGaugeBonus.val = value;} }
	public float BoosterRare				{ get { return __fBoosterRare.val;				} set { __fBoosterRare.val = value;} }
	public float BoosterBig					{ get { return __fBoosterBig.val;				} set { __fBoosterBig.val = value;} }
	public float BoosterGold				{ get { return __fBoosterGold.val;				} set { __fBoosterGold.val = value;} }
	public float BoosterExp					{ get { return __fBoosterExp.val;				} set { __fBoosterExp.val = value;} }

	
	//-- 라인
	private BCryptFloat __fBaseLineTension			= new BCryptFloat(true);
	/// <summary>
	/// Line length is the one line value held as a BCryptInt; tension is a float.
	/// </summary>
	private BCryptInt __iBaseLineLength				= new BCryptInt(true);
	
	/// <summary>
	/// In this class, only SetLine writes these.
	/// </summary>
	public float BaseLineTension			{ get { return __fBaseLineTension.val;		} set { __fBaseLineTension.val = value;} }
	public int BaseLineLength				{ get { return __iBaseLineLength.val;			} set { __iBaseLineLength.val = value;} }

	
	//-- 루어
	private BCryptFloat __fBaseFishSize				= new BCryptFloat(true);
	private BCryptFloat __fBaseFishRare				= new BCryptFloat(true);
	
	/// <summary>
	/// In this class, only SetLure writes these, from the lure's two GameData attribute values.
	/// </summary>
	public float BaseFishSize				{ get { return __fBaseFishSize.val;			} set { __fBaseFishSize.val = value;} }
	public float BaseFishRare				{ get { return __fBaseFishRare.val;			} set { __fBaseFishRare.val = value;} }

	
	//-- 낚싯대
	private BCryptInt __iBaseRodDamage				= new BCryptInt(true);
	/// <summary>
	/// Rod damage is kept twice, at the equipped upgrade and at upgrade 0, so the gap between them
	/// is the damage the upgrade adds. RodUpgrade holds the level used for BaseRodDamage and
	/// BaseRodTension.
	/// </summary>
	private BCryptInt __iBaseRodDamageNoUpgrade		= new BCryptInt(true);
	private BCryptInt __iBaseRodTension				= new BCryptInt(true);
	private BCryptInt __iRodUpgrade					= new BCryptInt(true);
	
	/// <summary>
	/// These properties store whatever GameData returned; nothing here clamps the values.
	/// </summary>
	public int BaseRodDamage				{ get { return __iBaseRodDamage.val;			} set { __iBaseRodDamage.val = value;} }
	public int BaseRodDamageNoUpgrade		{ get { return __iBaseRodDamageNoUpgrade.val;	} set { __iBaseRodDamageNoUpgrade.val = value;} }
	public int BaseRodTension				{ get { return __iBaseRodTension.val;			} set { __iBaseRodTension.val = value;} }
	public int RodUpgrade					{ get { return __iRodUpgrade.val;				} set { __iRodUpgrade.val = value;} }

	
	//-- 릴
	private BCryptInt __iBaseReelDamage				= new BCryptInt(true);
	/// <summary>
	/// Reel counterparts of the rod integers, written by SetReel.
	/// </summary>
	private BCryptInt __iBaseReelDamageNoUpgrade	= new BCryptInt(true);
	private BCryptInt __iBaseReelTension			= new BCryptInt(true);
	private BCryptInt __iReelUpgrade				= new BCryptInt(true);
	
	public int BaseReelDamage				{ get { return __iBaseReelDamage.val;			} set { __iBaseReelDamage.val = value;} }
	public int BaseReelDamageNoUpgrade		{ get { return __iBaseReelDamageNoUpgrade.val;	} set { __iBaseReelDamageNoUpgrade.val = value;} }
	public int BaseReelTension				{ get { return __iBaseReelTension.val;			} set { __iBaseReelTension.val = value;} }
	public int ReelUpgrade					{ get { return __iReelUpgrade.val;				} set { __iReelUpgrade.val = value;} }

    /// <summary>
    /// Builds a multi-line dump of every property, grouped under section headings, with each line
    /// tagged eqab. Values go through default string conversion, so floats follow the current
    /// culture's format. Nothing is logged here; only the string is returned.
    /// </summary>
    public string Print()
    {
        string str = "eqab ==== EquipAbility =======================================";

        // Each entry begins with a newline, so the header stays alone on the first line and the
        // result has no trailing newline.
        str += "\n eqab rod option";
        str += "\n eqab RodOptionDamageAdd = " + RodOptionDamageAdd;
        str += "\n eqab RodOptionDamageMap1 = " + RodOptionDamageMap1;
        str += "\n eqab RodOptionDamageMap2 = " + RodOptionDamageMap2;
        str += "\n eqab RodOptionDamageMap3 = " + RodOptionDamageMap3;
        str += "\n eqab RodOptionDamageMap4 = " + RodOptionDamageMap4;
        str += "\n eqab RodOptionDamageSeaWater = " + RodOptionDamageSeaWater;
        str += "\n eqab RodOptionDamageFreshWater = " + RodOptionDamageFreshWater;
        str += "\n eqab RodOptionDamageSmallFish = " + RodOptionDamageSmallFish;
        str += "\n eqab RodOptionDamageLargeFish = " + RodOptionDamageLargeFish;
        str += "\n eqab RodOptionDamageJerking = " + RodOptionDamageJerking;
        str += "\n eqab RodOptionDamageStun = " + RodOptionDamageStun;

        str += "\n eqab reel option";
        str += "\n eqab ReelOptionDamageAdd = " + ReelOptionDamageAdd;
        str += "\n eqab ReelOptionDamageMap1 = " + ReelOptionDamageMap1;
        str += "\n eqab ReelOptionDamageMap2 = " + ReelOptionDamageMap2;
        str += "\n eqab ReelOptionDamageMap3 = " + ReelOptionDamageMap3;
        str += "\n eqab ReelOptionDamageMap4 = " + ReelOptionDamageMap4;
        str += "\n eqab ReelOptionDamageSeaWater = " + ReelOptionDamageSeaWater;
        str += "\n eqab ReelOptionDamageFreshWater = " + ReelOptionDamageFreshWater;
        str += "\n eqab ReelOptionDamageSmallFish = " + ReelOptionDamageSmallFish;
        str += "\n eqab ReelOptionDamageLargeFish = " + ReelOptionDamageLargeFish;
        str += "\n eqab ReelOptionDamageJerking = " + ReelOptionDamageJerking;
        str += "\n eqab ReelOptionDamageStun = " + ReelOptionDamageStun;

        str += "\n eqab common option";
        str += "\n eqab CommonOptionStunGaugeBonus = " + CommonOptionStunGaugeBonus;
        str += "\n eqab CommonOptionRare = " + CommonOptionRare;
        str += "\n eqab CommonOptionBig = " + CommonOptionBig;
        str += "\n eqab CommonOptionGold = " + CommonOptionGold;
        str += "\n eqab CommonOptionExp = " + CommonOptionExp;

        str += "\n eqab booster";
        str += "\n eqab BoosterDamageAdd = " + BoosterDamageAdd;
        str += "\n eqab BoosterStrunGaugeBonus = " + BoosterStrunGaugeBonus;
        str += "\n eqab BoosterRare = " + BoosterRare;
        str += "\n eqab BoosterBig = " + BoosterBig;
        str += "\n eqab BoosterGold = " + BoosterGold;
        str += "\n eqab BoosterExp = " + BoosterExp;

        str += "\n eqab line";
        str += "\n eqab BaseLineTension = " + BaseLineTension;
        str += "\n eqab BaseLineLength = " + BaseLineLength;

        str += "\n eqab lure";
        str += "\n eqab BaseFishSize = " + BaseFishSize;
        str += "\n eqab BaseFishRare = " + BaseFishRare;

        str += "\n eqab rod";
        str += "\n eqab BaseRodDamage = " + BaseRodDamage;
        str += "\n eqab BaseRodDamageNoUpgrade = " + BaseRodDamageNoUpgrade;
        str += "\n eqab BaseRodTension = " + BaseRodTension;
        str += "\n eqab RodUpgrade = " + RodUpgrade;

        str += "\n eqab reel";
        str += "\n eqab BaseReelDamage = " + BaseReelDamage;
        str += "\n eqab BaseReelDamageNoUpgrade = " + BaseReelDamageNoUpgrade;
        str += "\n eqab BaseReelTension = " + BaseReelTension;
        str += "\n eqab ReelUpgrade = " + ReelUpgrade;

        return str;
    }
    
	/// <summary>
	/// Writes the rod's base damage and tension at the given upgrade, the damage again at upgrade
	/// 0, and the upgrade level, then parses the option string. For example, upgrade 3 stores
	/// GetRodAttr1Val(data, 3) as damage and GetRodAttr1Val(data, 0) as the unupgraded damage.
	/// </summary>
	public void SetRod(ItemRodData data, string option, int upgrade)
	{
		BaseRodDamage			= GameData.GetRodAttr1Val(data, upgrade);
		// When upgrade is 0, both damage fields come from the identical call.
		BaseRodDamageNoUpgrade	= GameData.GetRodAttr1Val(data, 0);
		BaseRodTension			= GameData.GetRodAttr2Val(data, upgrade);
		RodUpgrade				= upgrade;
		
		// Option parsing runs after the base values are written and receives the whole object, so
		// it can set any public property. The option fields are not reset first, so values from an
		// earlier call stay unless the parser overwrites them. The true here is the only shown
		// difference from SetReel's call.
		GameData.ParsingEquipOption(this, option, true);
	}
	
	/// <summary>
	/// Reel twin of SetRod: the same three base lookups through the reel GameData accessors, then
	/// option parsing with false.
	/// </summary>
	public void SetReel(ItemReelData data, string option, int upgrade)
	{
		BaseReelDamage			= GameData.GetReelAttr1Val(data, upgrade);
		BaseReelDamageNoUpgrade	= GameData.GetReelAttr1Val(data, 0);
		BaseReelTension			= GameData.GetReelAttr2Val(data, upgrade);
		ReelUpgrade				= upgrade;
		
		GameData.ParsingEquipOption(this, option, false);
	}
	
	/// <summary>
	/// Overwrites both lure bases with the item's two attribute values; nothing else changes.
	/// </summary>
	public void SetLure(ItemBaitData lure)
	{
		BaseFishSize	= GameData.GetLureAttr1Val(lure);
		BaseFishRare	= GameData.GetLureAttr2Val(lure);
	}
	
	/// <summary>
	/// Overwrites line tension and line length.
	/// </summary>
	public void SetLine(ItemLineData line)
	{
		BaseLineTension	= GameData.GetLineAttr1Val(line);
		BaseLineLength	= GameData.GetLineAttr2Val(line);
	}
	
	/// <summary>
	/// Adds each booster's six values onto the current booster totals instead of replacing them. A
	/// second call with the same array adds the amounts again, an empty array changes nothing, and
	/// a null array throws when foreach starts.
	/// </summary>
	public void SetBooster(ItemEtcData[] boosters)
	{
		foreach(ItemEtcData booster in boosters)
		{
			// Example: boosters with damage 0.1 and 0.2 raise BoosterDamageAdd by 0.3, within
			// float rounding.
			BoosterDamageAdd		+= booster.m_fDamageBooster;
			BoosterStrunGaugeBonus	+= booster.m_fStunBooster;
			BoosterRare				+= booster.m_fRareBooster;
			BoosterBig				+= booster.m_fSizeBooster;
			BoosterGold				+= booster.m_fGoldBooster;
			BoosterExp				+= booster.m_fExpBooster;
		}
	}
}
