/*
 * Builds four kinds of item records from JSON objects and keeps every value inside a BCryptString,
 * BCryptInt, BCryptFloat or BCryptBool wrapper. Each value is reached through a public property
 * that only reads or writes the wrapper's val. Each class has two constructors. One reads fixed
 * "m"-numbered keys from a Json.Value. The other copies another instance of the same class through
 * its public getters. Both constructors create all of their wrappers before assigning any
 * property, because the properties hold no data of their own. Key names are chosen per class, so
 * the same key, such as "m1", feeds different fields in different classes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One gacha row: a gacha ID, an item ID, a minimum and maximum count, and a ratio, all filled from
/// a JSON record or copied from another instance.
/// </summary>
public class GachaItemData
{
    /// <summary>
    /// Backing wrappers for the five properties below. Only this class's constructors assign these
    /// fields. The setters change a wrapper's val but never replace the wrapper itself.
    /// </summary>
    BCryptString __strGachaID;
    BCryptString __strItemID;
    BCryptInt    __iMinCount;
    BCryptInt    __iMaxCount;
    BCryptFloat  __fRatio;

    public string		m_strGachaID
    {
        get { return __strGachaID.val; }
        set { __strGachaID.val = value; }
    }
	
    public string		m_strItemID
    {
        get { return __strItemID.val; }
        set { __strItemID.val = value; }
    }
	
    /// <summary>
    /// Stored exactly as read. This class neither compares nor reorders m_iMinCount and
    /// m_iMaxCount, so any relation between them has to hold in the source data.
    /// </summary>
    public int		m_iMinCount
    {
        get { return __iMinCount.val; }
        set { __iMinCount.val = value; }
    }
	
    public int		m_iMaxCount
    {
        get { return __iMaxCount.val; }
        set { __iMaxCount.val = value; }
    }
	
    public float		m_fRatio
    {
        get { return __fRatio.val; }
        set { __fRatio.val = value; }
    }

    /// <summary>
    /// Reads keys m1 to m5 in order. For example, a record whose "m3" is 2 and "m4" is 5 stores 2
    /// in __iMinCount.val and 5 in __iMaxCount.val, and the getters later return those same
    /// numbers.
    /// </summary>
    public GachaItemData( Json.Value value )
    {
		// Every wrapper is created before the assignments below, because each property setter
		// writes into its wrapper's val. Moving an assignment above its wrapper's construction
		// would write into a field that has not been set up yet.
		__strGachaID	= new BCryptString(true);
		__strItemID	= new BCryptString(true);
		__iMinCount	= new BCryptInt(true);
		__iMaxCount	= new BCryptInt(true);
		__fRatio	= new BCryptFloat(true);

		m_strGachaID	= value["m1"].asString();
		m_strItemID	= value["m2"].asString();
		m_iMinCount	= value["m3"].asInt();
		m_iMaxCount	= value["m4"].asInt();
		m_fRatio	= value["m5"].asFloat();
	}
    /// <summary>
    /// Copies through data's public getters, so data must not be null; the first read,
    /// data.m_strGachaID, would throw a NullReferenceException. The source object is only read,
    /// never changed.
    /// </summary>
    public GachaItemData( GachaItemData data )
    {
		// Fresh wrappers are built instead of assigning data's wrapper fields. This means the copy
		// never shares a wrapper object with data, and later setters on either object affect only
		// that object.
		__strGachaID	= new BCryptString(true);
		__strItemID	= new BCryptString(true);
		__iMinCount	= new BCryptInt(true);
		__iMaxCount	= new BCryptInt(true);
		__fRatio	= new BCryptFloat(true);

		m_strGachaID	= data.m_strGachaID;
		m_strItemID	= data.m_strItemID;
		m_iMinCount	= data.m_iMinCount;
		m_iMaxCount	= data.m_iMaxCount;
		m_fRatio	= data.m_fRatio;
		LoadSecond();
    }
	
	public void LoadSecond()
	{
	}
}

/// <summary>
/// One bait item row. It holds identity and level, five fish-ID/parameter pairs, shop and display
/// ordering, model, mesh and icon names, prices, four fish-size values, grade, and several ratios.
/// </summary>
public class ItemBaitData
{
    /// <summary>
    /// One wrapper per property. Adding a value to this class means adding a wrapper here, a
    /// property, a construction line in both constructors, a key read, and a copy line.
    /// </summary>
    BCryptInt __iNO;
    BCryptString __strID;
    BCryptInt __iLevel;
    BCryptInt __iCount;
    BCryptString __strFishID1;
    BCryptFloat __fFishParam1;
    BCryptString __strFishID2;
    BCryptFloat __fFishParam2;
    BCryptString __strFishID3;
    BCryptFloat __fFishParam3;
    BCryptInt __iShopOrder;
    BCryptInt __iDisplayOrder;
    BCryptString __strModel;
    BCryptString __strMesh;
    BCryptString __strIcon;
    BCryptInt __iBuyGold;
    BCryptInt __iSellGold;
    BCryptInt __iBuyCash;
    BCryptFloat __fFishSize25;
    BCryptFloat __fFishSize50;
    BCryptFloat __fFishSize75;
    BCryptFloat __fFishSize100;
    BCryptInt __iGrade;
    BCryptFloat __fBigFishRatio;
    BCryptFloat __fShopDisplayRareRatio;
    BCryptInt __iRareRatio;
    BCryptString __strMapHeadID;
    BCryptString __strFishID4;
    BCryptFloat __fFishParam4;
    BCryptString __strFishID5;
    BCryptFloat __fFishParam5;

    public int		m_iNO
    {
        get { return __iNO.val; }
        set { __iNO.val = value; }
    }
	
    public string		m_strID
    {
        get { return __strID.val; }
        set { __strID.val = value; }
    }
	
    public int		m_iLevel
    {
        get { return __iLevel.val; }
        set { __iLevel.val = value; }
    }
	
    public int		m_iCount
    {
        get { return __iCount.val; }
        set { __iCount.val = value; }
    }
	
    /// <summary>
    /// Fish IDs and parameters come in numbered pairs. m_strFishID1 goes with m_fFishParam1, and so
    /// on through pair 5, and each pair is read from two adjacent JSON keys.
    /// </summary>
    public string		m_strFishID1
    {
        get { return __strFishID1.val; }
        set { __strFishID1.val = value; }
    }
	
    public float		m_fFishParam1
    {
        get { return __fFishParam1.val; }
        set { __fFishParam1.val = value; }
    }
	
    public string		m_strFishID2
    {
        get { return __strFishID2.val; }
        set { __strFishID2.val = value; }
    }
	
    public float		m_fFishParam2
    {
        get { return __fFishParam2.val; }
        set { __fFishParam2.val = value; }
    }
	
    public string		m_strFishID3
    {
        get { return __strFishID3.val; }
        set { __strFishID3.val = value; }
    }
	
    public float		m_fFishParam3
    {
        get { return __fFishParam3.val; }
        set { __fFishParam3.val = value; }
    }
	
    public int		m_iShopOrder
    {
        get { return __iShopOrder.val; }
        set { __iShopOrder.val = value; }
    }
	
    public int		m_iDisplayOrder
    {
        get { return __iDisplayOrder.val; }
        set { __iDisplayOrder.val = value; }
    }
	
    public string		m_strModel
    {
        get { return __strModel.val; }
        set { __strModel.val = value; }
    }
	
    public string		m_strMesh
    {
        get { return __strMesh.val; }
        set { __strMesh.val = value; }
    }
	
    public string		m_strIcon
    {
        get { return __strIcon.val; }
        set { __strIcon.val = value; }
    }
	
    public int		m_iBuyGold
    {
        get { return __iBuyGold.val; }
        set { __iBuyGold.val = value; }
    }
	
    public int		m_iSellGold
    {
        get { return __iSellGold.val; }
        set { __iSellGold.val = value; }
    }
	
    public int		m_iBuyCash
    {
        get { return __iBuyCash.val; }
        set { __iBuyCash.val = value; }
    }
	
    /// <summary>
    /// These four sizes are read from consecutive keys m33 to m36, in the order 25, 50, 75, 100.
    /// </summary>
    public float		m_fFishSize25
    {
        get { return __fFishSize25.val; }
        set { __fFishSize25.val = value; }
    }
	
    public float		m_fFishSize50
    {
        get { return __fFishSize50.val; }
        set { __fFishSize50.val = value; }
    }
	
    public float		m_fFishSize75
    {
        get { return __fFishSize75.val; }
        set { __fFishSize75.val = value; }
    }
	
    public float		m_fFishSize100
    {
        get { return __fFishSize100.val; }
        set { __fFishSize100.val = value; }
    }
	
    public int		m_iGrade
    {
        get { return __iGrade.val; }
        set { __iGrade.val = value; }
    }
	
    public float		m_fBigFishRatio
    {
        get { return __fBigFishRatio.val; }
        set { __fBigFishRatio.val = value; }
    }
	
    public float		m_fShopDisplayRareRatio
    {
        get { return __fShopDisplayRareRatio.val; }
        set { __fShopDisplayRareRatio.val = value; }
    }
	
    public int		m_iRareRatio
    {
        get { return __iRareRatio.val; }
        set { __iRareRatio.val = value; }
    }
	
    public string		m_strMapHeadID
    {
        get { return __strMapHeadID.val; }
        set { __strMapHeadID.val = value; }
    }
	
    /// <summary>
    /// Pairs 4 and 5 are declared after m_strMapHeadID, not next to pairs 1 to 3, and they are read
    /// from keys m47 to m50.
    /// </summary>
    public string		m_strFishID4
    {
        get { return __strFishID4.val; }
        set { __strFishID4.val = value; }
    }
	
    public float		m_fFishParam4
    {
        get { return __fFishParam4.val; }
        set { __fFishParam4.val = value; }
    }
	
    public string		m_strFishID5
    {
        get { return __strFishID5.val; }
        set { __strFishID5.val = value; }
    }
	
    public float		m_fFishParam5
    {
        get { return __fFishParam5.val; }
        set { __fFishParam5.val = value; }
    }
	
    /// <summary>
    /// Reads 31 sparse keys from m1 to m50. Keys that are not listed, such as m3 to m5 or m7 and
    /// m8, are never read, so whatever they hold in the record has no effect on this object.
    /// </summary>
    public ItemBaitData( Json.Value value )
    {
		// Same rule as in the other classes: every wrapper is constructed before any property
		// writes into it.
		__iNO	= new BCryptInt(true);
		__strID	= new BCryptString(true);
		__iLevel	= new BCryptInt(true);
		__iCount	= new BCryptInt(true);
		__strFishID1	= new BCryptString(true);
		__fFishParam1	= new BCryptFloat(true);
		__strFishID2	= new BCryptString(true);
		__fFishParam2	= new BCryptFloat(true);
		__strFishID3	= new BCryptString(true);
		__fFishParam3	= new BCryptFloat(true);
		__iShopOrder	= new BCryptInt(true);
		__iDisplayOrder	= new BCryptInt(true);
		__strModel	= new BCryptString(true);
		__strMesh	= new BCryptString(true);
		__strIcon	= new BCryptString(true);
		__iBuyGold	= new BCryptInt(true);
		__iSellGold	= new BCryptInt(true);
		__iBuyCash	= new BCryptInt(true);
		__fFishSize25	= new BCryptFloat(true);
		__fFishSize50	= new BCryptFloat(true);
		__fFishSize75	= new BCryptFloat(true);
		__fFishSize100	= new BCryptFloat(true);
		__iGrade	= new BCryptInt(true);
		__fBigFishRatio	= new BCryptFloat(true);
		__fShopDisplayRareRatio	= new BCryptFloat(true);
		__iRareRatio	= new BCryptInt(true);
		__strMapHeadID	= new BCryptString(true);
		__strFishID4	= new BCryptString(true);
		__fFishParam4	= new BCryptFloat(true);
		__strFishID5	= new BCryptString(true);
		__fFishParam5	= new BCryptFloat(true);

		// Here "m1" is the number and "m2" the ID. In GachaItemData, "m1" is the gacha ID and "m2"
		// the item ID, so key meanings cannot be carried from one class to another.
		m_iNO	= value["m1"].asInt();
		m_strID	= value["m2"].asString();
		m_iLevel	= value["m6"].asInt();
		m_iCount	= value["m9"].asInt();
		// Pairs 1 to 3 come from m12/m13, m14/m15 and m16/m17, with the string ID first and the
		// float parameter second in each pair.
		m_strFishID1	= value["m12"].asString();
		m_fFishParam1	= value["m13"].asFloat();
		m_strFishID2	= value["m14"].asString();
		m_fFishParam2	= value["m15"].asFloat();
		m_strFishID3	= value["m16"].asString();
		m_fFishParam3	= value["m17"].asFloat();
		m_iShopOrder	= value["m18"].asInt();
		m_iDisplayOrder	= value["m19"].asInt();
		m_strModel	= value["m20"].asString();
		m_strMesh	= value["m21"].asString();
		m_strIcon	= value["m23"].asString();
		m_iBuyGold	= value["m25"].asInt();
		m_iSellGold	= value["m26"].asInt();
		m_iBuyCash	= value["m27"].asInt();
		// For example, a record with "m33" = 1.2 and "m36" = 3.0 gives m_fFishSize25 = 1.2 and
		// m_fFishSize100 = 3.0.
		m_fFishSize25	= value["m33"].asFloat();
		m_fFishSize50	= value["m34"].asFloat();
		m_fFishSize75	= value["m35"].asFloat();
		m_fFishSize100	= value["m36"].asFloat();
		m_iGrade	= value["m42"].asInt();
		m_fBigFishRatio	= value["m43"].asFloat();
		m_fShopDisplayRareRatio	= value["m44"].asFloat();
		m_iRareRatio	= value["m45"].asInt();
		m_strMapHeadID	= value["m46"].asString();
		// Pairs 4 and 5 continue the same string-then-float pattern at m47/m48 and m49/m50.
		m_strFishID4	= value["m47"].asString();
		m_fFishParam4	= value["m48"].asFloat();
		m_strFishID5	= value["m49"].asString();
		m_fFishParam5	= value["m50"].asFloat();
	}
	
    /// <summary>
    /// Copies every property from data through its getters into newly built wrappers. data must not
    /// be null, since reading data.m_iNO would throw a NullReferenceException.
    /// </summary>
    public ItemBaitData( ItemBaitData data )
    {
		// New wrappers, for the same reason as in the JSON constructor; the copy keeps none of
		// data's wrapper objects.
		__iNO	= new BCryptInt(true);
		__strID	= new BCryptString(true);
		__iLevel	= new BCryptInt(true);
		__iCount	= new BCryptInt(true);
		__strFishID1	= new BCryptString(true);
		__fFishParam1	= new BCryptFloat(true);
		__strFishID2	= new BCryptString(true);
		__fFishParam2	= new BCryptFloat(true);
		__strFishID3	= new BCryptString(true);
		__fFishParam3	= new BCryptFloat(true);
		__iShopOrder	= new BCryptInt(true);
		__iDisplayOrder	= new BCryptInt(true);
		__strModel	= new BCryptString(true);
		__strMesh	= new BCryptString(true);
		__strIcon	= new BCryptString(true);
		__iBuyGold	= new BCryptInt(true);
		__iSellGold	= new BCryptInt(true);
		__iBuyCash	= new BCryptInt(true);
		__fFishSize25	= new BCryptFloat(true);
		__fFishSize50	= new BCryptFloat(true);
		__fFishSize75	= new BCryptFloat(true);
		__fFishSize100	= new BCryptFloat(true);
		__iGrade	= new BCryptInt(true);
		__fBigFishRatio	= new BCryptFloat(true);
		__fShopDisplayRareRatio	= new BCryptFloat(true);
		__iRareRatio	= new BCryptInt(true);
		__strMapHeadID	= new BCryptString(true);
		__strFishID4	= new BCryptString(true);
		__fFishParam4	= new BCryptFloat(true);
		__strFishID5	= new BCryptString(true);
		__fFishParam5	= new BCryptFloat(true);

		// This copy list follows the same order as the JSON reads, one line per property. A
		// property left out here would keep whatever value its freshly constructed wrapper starts
		// with.
		m_iNO	= data.m_iNO;
		m_strID	= data.m_strID;
		m_iLevel	= data.m_iLevel;
		m_iCount	= data.m_iCount;
		m_strFishID1	= data.m_strFishID1;
		m_fFishParam1	= data.m_fFishParam1;
		m_strFishID2	= data.m_strFishID2;
		m_fFishParam2	= data.m_fFishParam2;
		m_strFishID3	= data.m_strFishID3;
		m_fFishParam3	= data.m_fFishParam3;
		m_iShopOrder	= data.m_iShopOrder;
		m_iDisplayOrder	= data.m_iDisplayOrder;
		m_strModel	= data.m_strModel;
		m_strMesh	= data.m_strMesh;
		m_strIcon	= data.m_strIcon;
		m_iBuyGold	= data.m_iBuyGold;
		m_iSellGold	= data.m_iSellGold;
		m_iBuyCash	= data.m_iBuyCash;
		m_fFishSize25	= data.m_fFishSize25;
		m_fFishSize50	= data.m_fFishSize50;
		m_fFishSize75	= data.m_fFishSize75;
		m_fFishSize100	= data.m_fFishSize100;
		m_iGrade	= data.m_iGrade;
		m_fBigFishRatio	= data.m_fBigFishRatio;
		m_fShopDisplayRareRatio	= data.m_fShopDisplayRareRatio;
		m_iRareRatio	= data.m_iRareRatio;
		m_strMapHeadID	= data.m_strMapHeadID;
		m_strFishID4	= data.m_strFishID4;
		m_fFishParam4	= data.m_fFishParam4;
		m_strFishID5	= data.m_strFishID5;
		m_fFishParam5	= data.m_fFishParam5;
		LoadSecond();
    }
	
	public void LoadSecond()
	{
	}
}

/// <summary>
/// One box item row. It holds ID, level, count, box type, a key ID, a UI type, a total cash value,
/// shop order, icon, several prices with two discount pairs, an event flag, grade and a best level,
/// plus a list of BoxData.
/// </summary>
public class ItemBoxData
{
    BCryptString __strID;
    BCryptInt __iLevel;
    BCryptInt __iCount;
    BCryptInt __iBoxType;
    BCryptString __strKeyID;
    BCryptInt __iUIType;
    BCryptInt __iTotalCash;
    BCryptInt __iShopOrder;
    BCryptString __strIcon;
    BCryptInt __iBuyCash;
    BCryptInt __iBuyGold;
    BCryptInt __iBuyCash1;
    BCryptInt __iBuyDiscountRate1;
    BCryptInt __iBuyCash2;
    BCryptInt __iBuyDiscountRate2;
    /// <summary>
    /// The only BCryptBool wrapper in this file. It backs m_bEvent.
    /// </summary>
    BCryptBool __bEvent;
    BCryptInt __iGrade;
    BCryptInt __iBestLevel;

    public string		m_strID
    {
        get { return __strID.val; }
        set { __strID.val = value; }
    }
	
    public int		m_iLevel
    {
        get { return __iLevel.val; }
        set { __iLevel.val = value; }
    }
	
    public int		m_iCount
    {
        get { return __iCount.val; }
        set { __iCount.val = value; }
    }
	
    public int		m_iBoxType
    {
        get { return __iBoxType.val; }
        set { __iBoxType.val = value; }
    }
	
    public string		m_strKeyID
    {
        get { return __strKeyID.val; }
        set { __strKeyID.val = value; }
    }
	
    public int		m_iUIType
    {
        get { return __iUIType.val; }
        set { __iUIType.val = value; }
    }
	
    public int		m_iTotalCash
    {
        get { return __iTotalCash.val; }
        set { __iTotalCash.val = value; }
    }
	
    public int		m_iShopOrder
    {
        get { return __iShopOrder.val; }
        set { __iShopOrder.val = value; }
    }
	
    public string		m_strIcon
    {
        get { return __strIcon.val; }
        set { __strIcon.val = value; }
    }
	
    public int		m_iBuyCash
    {
        get { return __iBuyCash.val; }
        set { __iBuyCash.val = value; }
    }
	
    public int		m_iBuyGold
    {
        get { return __iBuyGold.val; }
        set { __iBuyGold.val = value; }
    }
	
    public int		m_iBuyCash1
    {
        get { return __iBuyCash1.val; }
        set { __iBuyCash1.val = value; }
    }
	
    public int		m_iBuyDiscountRate1
    {
        get { return __iBuyDiscountRate1.val; }
        set { __iBuyDiscountRate1.val = value; }
    }
	
    public int		m_iBuyCash2
    {
        get { return __iBuyCash2.val; }
        set { __iBuyCash2.val = value; }
    }
	
    public int		m_iBuyDiscountRate2
    {
        get { return __iBuyDiscountRate2.val; }
        set { __iBuyDiscountRate2.val = value; }
    }
	
    /// <summary>
    /// Read from "m18" with asBool, unlike the numeric fields around it.
    /// </summary>
    public bool		m_bEvent
    {
        get { return __bEvent.val; }
        set { __bEvent.val = value; }
    }
	
    public int		m_iGrade
    {
        get { return __iGrade.val; }
        set { __iGrade.val = value; }
    }
	
    public int		m_iBestLevel
    {
        get { return __iBestLevel.val; }
        set { __iBestLevel.val = value; }
    }
	
	/// <summary>
	/// A plain public field, not held in a wrapper like the values above.
	/// </summary>
	public List<BoxData> m_listItem;
    /// <summary>
    /// Reads keys m2 to m20, except that m4 is never read, and m1 is not read either. m_listItem is
    /// not touched here.
    /// </summary>
    public ItemBoxData( Json.Value value )
    {
		// Wrappers are constructed first, so each setter below has a wrapper to write into.
		__strID	= new BCryptString(true);
		__iLevel	= new BCryptInt(true);
		__iCount	= new BCryptInt(true);
		__iBoxType	= new BCryptInt(true);
		__strKeyID	= new BCryptString(true);
		__iUIType	= new BCryptInt(true);
		__iTotalCash	= new BCryptInt(true);
		__iShopOrder	= new BCryptInt(true);
		__strIcon	= new BCryptString(true);
		__iBuyCash	= new BCryptInt(true);
		__iBuyGold	= new BCryptInt(true);
		__iBuyCash1	= new BCryptInt(true);
		__iBuyDiscountRate1	= new BCryptInt(true);
		__iBuyCash2	= new BCryptInt(true);
		__iBuyDiscountRate2	= new BCryptInt(true);
		__bEvent	= new BCryptBool(true);
		__iGrade	= new BCryptInt(true);
		__iBestLevel	= new BCryptInt(true);

		m_strID	= value["m2"].asString();
		m_iLevel	= value["m3"].asInt();
		m_iCount	= value["m5"].asInt();
		m_iBoxType	= value["m6"].asInt();
		m_strKeyID	= value["m7"].asString();
		m_iUIType	= value["m8"].asInt();
		m_iTotalCash	= value["m9"].asInt();
		m_iShopOrder	= value["m10"].asInt();
		m_strIcon	= value["m11"].asString();
		// Prices are read in this order: m12 cash and m13 gold, then two cash/discount-rate pairs
		// from m14/m15 and m16/m17.
		m_iBuyCash	= value["m12"].asInt();
		m_iBuyGold	= value["m13"].asInt();
		m_iBuyCash1	= value["m14"].asInt();
		m_iBuyDiscountRate1	= value["m15"].asInt();
		m_iBuyCash2	= value["m16"].asInt();
		m_iBuyDiscountRate2	= value["m17"].asInt();
		m_bEvent	= value["m18"].asBool();
		m_iGrade	= value["m19"].asInt();
		m_iBestLevel	= value["m20"].asInt();
	}
    /// <summary>
    /// Copies the eighteen wrapped values from data through its getters. data must not be null,
    /// since reading data.m_strID would throw a NullReferenceException.
    /// </summary>
    public ItemBoxData( ItemBoxData data )
    {
		// Fresh wrappers, so the copy and data never share a wrapper object.
		__strID	= new BCryptString(true);
		__iLevel	= new BCryptInt(true);
		__iCount	= new BCryptInt(true);
		__iBoxType	= new BCryptInt(true);
		__strKeyID	= new BCryptString(true);
		__iUIType	= new BCryptInt(true);
		__iTotalCash	= new BCryptInt(true);
		__iShopOrder	= new BCryptInt(true);
		__strIcon	= new BCryptString(true);
		__iBuyCash	= new BCryptInt(true);
		__iBuyGold	= new BCryptInt(true);
		__iBuyCash1	= new BCryptInt(true);
		__iBuyDiscountRate1	= new BCryptInt(true);
		__iBuyCash2	= new BCryptInt(true);
		__iBuyDiscountRate2	= new BCryptInt(true);
		__bEvent	= new BCryptBool(true);
		__iGrade	= new BCryptInt(true);
		__iBestLevel	= new BCryptInt(true);

		// Only the wrapped values are copied. m_listItem is not part of this list.
		m_strID	= data.m_strID;
		m_iLevel	= data.m_iLevel;
		m_iCount	= data.m_iCount;
		m_iBoxType	= data.m_iBoxType;
		m_strKeyID	= data.m_strKeyID;
		m_iUIType	= data.m_iUIType;
		m_iTotalCash	= data.m_iTotalCash;
		m_iShopOrder	= data.m_iShopOrder;
		m_strIcon	= data.m_strIcon;
		m_iBuyCash	= data.m_iBuyCash;
		m_iBuyGold	= data.m_iBuyGold;
		m_iBuyCash1	= data.m_iBuyCash1;
		m_iBuyDiscountRate1	= data.m_iBuyDiscountRate1;
		m_iBuyCash2	= data.m_iBuyCash2;
		m_iBuyDiscountRate2	= data.m_iBuyDiscountRate2;
		m_bEvent	= data.m_bEvent;
		m_iGrade	= data.m_iGrade;
		m_iBestLevel	= data.m_iBestLevel;
		LoadSecond();
    }
	
	public void LoadSecond()
	{
	}
}

/// <summary>
/// One miscellaneous item row. It holds identity, level and count, three increment values,
/// ordering, model and icon names, two prices, grade, and six float booster values.
/// </summary>
public class ItemEtcData
{
    BCryptInt __iNO;
    BCryptString __strID;
    BCryptInt __iLevel;
    BCryptInt __iCount;
    /// <summary>
    /// These three increment values are plain ints read from consecutive keys m10 to m12.
    /// </summary>
    BCryptInt __iIncAqua;
    BCryptInt __iIncEnergy;
    BCryptInt __iIncAutoReel;
    BCryptInt __iShopOrder;
    BCryptInt __iDisplayOrder;
    BCryptString __strModel;
    BCryptString __strIcon;
    BCryptInt __iBuyGold;
    BCryptInt __iBuyCash;
    BCryptInt __iGrade;
    /// <summary>
    /// The six booster values are all floats and are read from consecutive keys m26 to m31, in the
    /// order Exp, Gold, Rare, Damage, Size, Stun.
    /// </summary>
    BCryptFloat __fExpBooster;
    BCryptFloat __fGoldBooster;
    BCryptFloat __fRareBooster;
    BCryptFloat __fDamageBooster;
    BCryptFloat __fSizeBooster;
    BCryptFloat __fStunBooster;

    public int		m_iNO
    {
        get { return __iNO.val; }
        set { __iNO.val = value; }
    }
	
    public string		m_strID
    {
        get { return __strID.val; }
        set { __strID.val = value; }
    }
	
    public int		m_iLevel
    {
        get { return __iLevel.val; }
        set { __iLevel.val = value; }
    }
	
    public int		m_iCount
    {
        get { return __iCount.val; }
        set { __iCount.val = value; }
    }
	
    public int		m_iIncAqua
    {
        get { return __iIncAqua.val; }
        set { __iIncAqua.val = value; }
    }
	
    public int		m_iIncEnergy
    {
        get { return __iIncEnergy.val; }
        set { __iIncEnergy.val = value; }
    }
	
    public int		m_iIncAutoReel
    {
        get { return __iIncAutoReel.val; }
        set { __iIncAutoReel.val = value; }
    }
	
    public int		m_iShopOrder
    {
        get { return __iShopOrder.val; }
        set { __iShopOrder.val = value; }
    }
	
    public int		m_iDisplayOrder
    {
        get { return __iDisplayOrder.val; }
        set { __iDisplayOrder.val = value; }
    }
	
    public string		m_strModel
    {
        get { return __strModel.val; }
        set { __strModel.val = value; }
    }
	
    public string		m_strIcon
    {
        get { return __strIcon.val; }
        set { __strIcon.val = value; }
    }
	
    public int		m_iBuyGold
    {
        get { return __iBuyGold.val; }
        set { __iBuyGold.val = value; }
    }
	
    public int		m_iBuyCash
    {
        get { return __iBuyCash.val; }
        set { __iBuyCash.val = value; }
    }
	
    public int		m_iGrade
    {
        get { return __iGrade.val; }
        set { __iGrade.val = value; }
    }
	
    public float		m_fExpBooster
    {
        get { return __fExpBooster.val; }
        set { __fExpBooster.val = value; }
    }
	
    public float		m_fGoldBooster
    {
        get { return __fGoldBooster.val; }
        set { __fGoldBooster.val = value; }
    }
	
    public float		m_fRareBooster
    {
        get { return __fRareBooster.val; }
        set { __fRareBooster.val = value; }
    }
	
    public float		m_fDamageBooster
    {
        get { return __fDamageBooster.val; }
        set { __fDamageBooster.val = value; }
    }
	
    public float		m_fSizeBooster
    {
        get { return __fSizeBooster.val; }
        set { __fSizeBooster.val = value; }
    }
	
    public float		m_fStunBooster
    {
        get { return __fStunBooster.val; }
        set { __fStunBooster.val = value; }
    }
	
    /// <summary>
    /// Reads twenty sparse keys from m1 to m31. Keys between them, such as m3 to m5, m16, m17, m19,
    /// m21, m23 and m24, are never read.
    /// </summary>
    public ItemEtcData( Json.Value value )
    {
		// Every wrapper is constructed before any property writes into it.
		__iNO	= new BCryptInt(true);
		__strID	= new BCryptString(true);
		__iLevel	= new BCryptInt(true);
		__iCount	= new BCryptInt(true);
		__iIncAqua	= new BCryptInt(true);
		__iIncEnergy	= new BCryptInt(true);
		__iIncAutoReel	= new BCryptInt(true);
		__iShopOrder	= new BCryptInt(true);
		__iDisplayOrder	= new BCryptInt(true);
		__strModel	= new BCryptString(true);
		__strIcon	= new BCryptString(true);
		__iBuyGold	= new BCryptInt(true);
		__iBuyCash	= new BCryptInt(true);
		__iGrade	= new BCryptInt(true);
		__fExpBooster	= new BCryptFloat(true);
		__fGoldBooster	= new BCryptFloat(true);
		__fRareBooster	= new BCryptFloat(true);
		__fDamageBooster	= new BCryptFloat(true);
		__fSizeBooster	= new BCryptFloat(true);
		__fStunBooster	= new BCryptFloat(true);

		// "m1" and "m2" are the number and ID here, as in ItemBaitData, and so are "m6" and "m9"
		// for level and count. After m9 the key layout differs from ItemBaitData.
		m_iNO	= value["m1"].asInt();
		m_strID	= value["m2"].asString();
		m_iLevel	= value["m6"].asInt();
		m_iCount	= value["m9"].asInt();
		m_iIncAqua	= value["m10"].asInt();
		m_iIncEnergy	= value["m11"].asInt();
		m_iIncAutoReel	= value["m12"].asInt();
		m_iShopOrder	= value["m13"].asInt();
		m_iDisplayOrder	= value["m14"].asInt();
		m_strModel	= value["m15"].asString();
		m_strIcon	= value["m18"].asString();
		m_iBuyGold	= value["m20"].asInt();
		m_iBuyCash	= value["m22"].asInt();
		m_iGrade	= value["m25"].asInt();
		// For example, a record with "m26" = 1.5 stores 1.5 in __fExpBooster.val, and
		// m_fExpBooster returns 1.5.
		m_fExpBooster	= value["m26"].asFloat();
		m_fGoldBooster	= value["m27"].asFloat();
		m_fRareBooster	= value["m28"].asFloat();
		m_fDamageBooster	= value["m29"].asFloat();
		m_fSizeBooster	= value["m30"].asFloat();
		m_fStunBooster	= value["m31"].asFloat();
	}
    /// <summary>
    /// Copies all twenty values from data through its getters into new wrappers. data must not be
    /// null, since reading data.m_iNO would throw a NullReferenceException.
    /// </summary>
    public ItemEtcData( ItemEtcData data )
    {
		__iNO	= new BCryptInt(true);
		__strID	= new BCryptString(true);
		__iLevel	= new BCryptInt(true);
		__iCount	= new BCryptInt(true);
		__iIncAqua	= new BCryptInt(true);
		__iIncEnergy	= new BCryptInt(true);
		__iIncAutoReel	= new BCryptInt(true);
		__iShopOrder	= new BCryptInt(true);
		__iDisplayOrder	= new BCryptInt(true);
		__strModel	= new BCryptString(true);
		__strIcon	= new BCryptString(true);
		__iBuyGold	= new BCryptInt(true);
		__iBuyCash	= new BCryptInt(true);
		__iGrade	= new BCryptInt(true);
		__fExpBooster	= new BCryptFloat(true);
		__fGoldBooster	= new BCryptFloat(true);
		__fRareBooster	= new BCryptFloat(true);
		__fDamageBooster	= new BCryptFloat(true);
		__fSizeBooster	= new BCryptFloat(true);
		__fStunBooster	= new BCryptFloat(true);

		// The copy order matches the JSON reads. Each property is assigned exactly once, so the
		// copy holds the same values as data but in its own wrappers.
		m_iNO	= data.m_iNO;
		m_strID	= data.m_strID;
		m_iLevel	= data.m_iLevel;
		m_iCount	= data.m_iCount;
		m_iIncAqua	= data.m_iIncAqua;
		m_iIncEnergy	= data.m_iIncEnergy;
		m_iIncAutoReel	= data.m_iIncAutoReel;
		m_iShopOrder	= data.m_iShopOrder;
		m_iDisplayOrder	= data.m_iDisplayOrder;
		m_strModel	= data.m_strModel;
		m_strIcon	= data.m_strIcon;
		m_iBuyGold	= data.m_iBuyGold;
		m_iBuyCash	= data.m_iBuyCash;
		m_iGrade	= data.m_iGrade;
		m_fExpBooster	= data.m_fExpBooster;
		m_fGoldBooster	= data.m_fGoldBooster;
		m_fRareBooster	= data.m_fRareBooster;
		m_fDamageBooster	= data.m_fDamageBooster;
		m_fSizeBooster	= data.m_fSizeBooster;
		m_fStunBooster	= data.m_fStunBooster;
		LoadSecond();
    }
	
	public void LoadSecond()
	{
	}
}

//eof
