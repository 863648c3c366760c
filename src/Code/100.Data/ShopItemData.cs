/*
 * Builds shop list entries from item table rows and holds their prices, counts and sort orders.
 * CreateOrNull asks GameData which table an ID belongs to and calls the matching constructor, or
 * builds an "add" or "empty" placeholder; Create wraps it and substitutes an Empty placeholder for
 * null. Once built, UpdateMyItem layers an owned item over the table values (UID, counts, repair
 * cost, sell price), and SetLiveData layers live prices over them, first copying the table values
 * into the Original fields. Most prices and counts sit in BCryptInt wrappers reached only through
 * the properties further down. CompareDisplayOrder and CompareShopOrder sort ascending, and
 * placeholders carry large order values so they fall behind ordinary items.
 */
using UnityEngine;

public enum ShopSlot
{
    Normal,
    Add,    
    Max,
    Empty,
    /// <summary>
    /// Item has the same underlying value as Normal, so comparisons and switches cannot tell the
    /// two apart.
    /// </summary>
    Item = Normal,
}

public class ShopItemData
{
    public bool	m_bRepairable		= false;			// is repairable?
    public int	m_iShopOrder		= 0;				// order of shop list, if 1, it means the item will be displayed first
    public bool	m_bConsumable		= false;			// is consumable?
    public ShopSlot	m_slot			= ShopSlot.Normal;
    public bool	m_bNew				= false;			// is new?
    public bool	m_bBest				= false;			// is best?
    public bool	m_bEvent			= false;			// is event?
    public bool	m_bConnectGacha		= false;			// is connected gacha?

    /// <summary>
    /// The initializer reads ShopPanel.s_box again for each new instance, so the tab is whatever
    /// the panel holds at construction; UpdateMyItem later replaces it with Box.MyKit.
    /// </summary>
    public Box m_box = ShopPanel.s_box;					// which tab is this on
    public Category m_category = Category.Etc;			// for sorting

    /// <summary>
    /// Backing wrapper for m_nItemUID; the prices, counts and durations below follow the same
    /// pattern, each read and written only through its matching property.
    /// </summary>
    BCryptInt64 __ItemUID = new BCryptInt64(true);
    public string m_strItemID = string.Empty;
    public string m_strName = string.Empty;

    BCryptInt __iGoldPrice = new BCryptInt(true);
    BCryptInt __iCashPrice = new BCryptInt(true);
    BCryptInt __iCashDiscountPrice1 = new BCryptInt(true);
    BCryptInt __iCashDiscountPrice2 = new BCryptInt(true);
    BCryptInt __iSellGoldPrice = new BCryptInt(true);

    BCryptInt __iRepairGoldPrice = new BCryptInt(true);
    BCryptInt __iTotalRepairGoldPrice = new BCryptInt(true);
    
    /// <summary>
    /// Stays 9999 unless a constructor sets it: item tables supply their own value, box items use
    /// 0, and placeholders use 999998 or 999999.
    /// </summary>
    public int		m_iDisplayOrder = 9999;
    public string	m_strModelPath = string.Empty;
    public string	m_strIconPath = string.Empty;

    BCryptInt __iLevel = new BCryptInt(true);
    BCryptInt __iBuyCount = new BCryptInt(true);

    BCryptInt __iHaveCount = new BCryptInt(true);
    public int		m_iGrade = 1;

    BCryptInt __iDuration = new BCryptInt(true);
    BCryptInt __iMaxDuration = new BCryptInt(true);
    BCryptInt __iUpgrade = new BCryptInt(true);
    public string	m_strRodOption = string.Empty;

    public string	m_strLiveEvent = string.Empty;
    BCryptInt __iOriginalGoldPrice = new BCryptInt(true);
    BCryptInt __iOriginalCashPrice = new BCryptInt(true);
    BCryptInt __iOriginalBuyCount = new BCryptInt(true);

    BCryptInt __iLiveCashPrice1 = new BCryptInt(true);
    BCryptInt __iLiveCashPrice2 = new BCryptInt(true);
    /// <summary>
    /// Holds -99 until SetGachaLevel is called.
    /// </summary>
    public int		m_iGachaLevel = -99;

    /// <summary>
    /// Placeholder constructor. Empty gets order 999998 and Add and Max get 999999, so in an
    /// ascending sort empty slots come just before add/max slots and after items with normal
    /// orders. Passing Normal only logs and keeps the defaults (shop order 0, display order 9999).
    /// </summary>
    public ShopItemData(ShopSlot slot)
    {
        m_slot = slot;
        if (slot == ShopSlot.Empty)
        {
            m_iDisplayOrder = m_iShopOrder = 999998;
        }
        else if (slot == ShopSlot.Add)
        {
            m_iDisplayOrder = m_iShopOrder = 999999;
        }
        else if (slot == ShopSlot.Max)
        {
            m_iDisplayOrder = m_iShopOrder = 999999;
        }
        else
        {
            if (D.L) Debug.LogError("unknown slot: " + slot);
        }
    }

    /// <summary>
    /// Buy count, duration and max duration all take the table's max duration, so a fresh rod
    /// starts at full durability and UpdateMyItem can later lower the duration for an owned copy.
    /// </summary>
    public ShopItemData(ItemRodData data)
    {
        m_category = Category.Rod;
        m_strItemID = data.m_strID;
        m_strName = Localization.Get(data.m_strID);
        m_iGoldPrice = data.m_iBuyGold;
        m_iCashPrice = data.m_iBuyCash;
        m_iShopOrder = data.m_iShopOrder;
        m_iDisplayOrder = data.m_iDisplayOrder;
        m_strModelPath = "Item/Shop/shop_" + data.m_strModel;
        m_strIconPath = GameData.GetIconPath(data);
        m_iLevel = data.m_iLevel;
        m_bConsumable = GameData.IsConsumable(data.m_strID);
        m_iBuyCount = data.m_iMaxDuration;
        m_iDuration = data.m_iMaxDuration;
        m_iMaxDuration = data.m_iMaxDuration;
        m_iGrade = data.m_iGrade;
        m_slot = ShopSlot.Normal;

        m_iRepairGoldPrice = data.m_iRepairGoldPrice;
        // The table's repairable flag is kept only when a positive repair price exists; a price of
        // 0 or less forces the item to be non-repairable.
        if (m_iRepairGoldPrice > 0)
        {
            m_bRepairable = data.m_bRepairable;
        }
            else
        {
            m_bRepairable = false;
        }

        m_bConnectGacha = data.m_bConnectGacha;
    }

    /// <summary>
    /// Same steps as the rod constructor, but the model path uses the reel model field.
    /// </summary>
    public ShopItemData(ItemReelData data)
    {
        m_category = Category.Reel;
        m_strItemID = data.m_strID;
        m_strName = Localization.Get(data.m_strID);
        m_iGoldPrice = data.m_iBuyGold;
        m_iCashPrice = data.m_iBuyCash;
        m_iShopOrder = data.m_iShopOrder;
        m_iDisplayOrder = data.m_iDisplayOrder;
        m_strModelPath = "Item/Shop/shop_" + data.m_strReelModel;
        m_strIconPath = GameData.GetIconPath(data);
        m_iLevel = data.m_iLevel;
        m_bConsumable = GameData.IsConsumable(data.m_strID);
        m_iBuyCount = data.m_iMaxDuration;
        m_iDuration = data.m_iMaxDuration;
        m_iMaxDuration = data.m_iMaxDuration;
        m_iGrade = data.m_iGrade;
        m_slot = ShopSlot.Normal;

        m_iRepairGoldPrice = data.m_iRepairGoldPrice;
        if (m_iRepairGoldPrice > 0)
        {
            m_bRepairable = data.m_bRepairable;
        }
            else
        {
            m_bRepairable = false;
        }

        m_bConnectGacha = data.m_bConnectGacha;
    }

    /// <summary>
    /// Lures have no duration; buy count comes from the pack count and the duration fields stay 0.
    /// </summary>
    public ShopItemData(ItemBaitData data)
    {
        m_category = Category.Lure;
        m_strItemID = data.m_strID;
        m_strName = Localization.Get(data.m_strID);
        m_iGoldPrice = data.m_iBuyGold;
        m_iCashPrice = data.m_iBuyCash;
        m_iShopOrder = data.m_iShopOrder;
        m_iDisplayOrder = data.m_iDisplayOrder;
        m_strModelPath = "Item/Shop/shop_" + data.m_strModel;
        m_strIconPath = GameData.GetIconPath(data);
        m_iLevel = data.m_iLevel;
        m_bConsumable = GameData.IsConsumable(data.m_strID);
        m_iBuyCount = data.m_iCount;
        m_iGrade = data.m_iGrade;
        m_slot = ShopSlot.Normal;
    }

    public ShopItemData(ItemLineData data)
    {
        m_category = Category.Line;
        m_strItemID = data.m_strID;
        m_strName = Localization.Get(data.m_strID);
        m_iGoldPrice = data.m_iBuyGold;
        m_iCashPrice = data.m_iBuyCash;
        m_iShopOrder = data.m_iShopOrder;
        m_iDisplayOrder = data.m_iDisplayOrder;
        m_strModelPath = "Item/Shop/shop_" + data.m_strModel;
        m_strIconPath = GameData.GetIconPath(data);
        m_iLevel = data.m_iLevel;
        m_bConsumable = GameData.IsConsumable(data.m_strID);
        m_iBuyCount = data.m_iCount;
        m_iGrade = data.m_iGrade;
        m_slot = ShopSlot.Normal;
    }

    public ShopItemData(ItemEtcData data)
    {
        m_category = Category.Etc;
        m_strItemID = data.m_strID;
        m_strName = Localization.Get(data.m_strID);
        m_iGoldPrice = data.m_iBuyGold;
        m_iCashPrice = data.m_iBuyCash;
        m_iShopOrder = data.m_iShopOrder;
        m_iDisplayOrder = data.m_iDisplayOrder;
        m_strModelPath = "Item/Shop/shop_" + data.m_strModel;
        // Unlike the other item types, the icon path is built directly from the table's icon name
        // rather than through GameData.GetIconPath.
        m_strIconPath = "Item/ShopV4Icon/" + data.m_strIcon;
        m_iLevel = data.m_iLevel;
        m_bConsumable = GameData.IsConsumable(data.m_strID);
        m_iBuyCount = data.m_iCount;
        m_iGrade = data.m_iGrade;
        m_slot = ShopSlot.Normal;
    }

    /// <summary>
    /// Box rows are filed under Category.Hit, are the only rows that fill the two cash discount
    /// prices, and take display order 0 so they sort ahead of table-ordered items.
    /// </summary>
    public ShopItemData(ItemBoxData data)
    {
        m_category = Category.Hit;
        m_strItemID = data.m_strID;
        m_strName = Localization.Get(data.m_strID);
        m_iGoldPrice = data.m_iBuyGold;
        m_iCashPrice = data.m_iBuyCash;
        m_iCashDiscountPrice1 = data.m_iBuyCash1;
        m_iCashDiscountPrice2 = data.m_iBuyCash2;
        m_iShopOrder = data.m_iShopOrder;
        m_iDisplayOrder = 0;
        m_strModelPath = "Item/Shop/shop_" + data.m_strID;
        m_strIconPath = GameData.GetBoxIconPath(data.m_strID);
        m_iLevel = data.m_iLevel;
        m_bConsumable = GameData.IsConsumable(data.m_strID);
        m_iBuyCount = data.m_iCount;
        m_iGrade = data.m_iGrade;
        m_slot = ShopSlot.Normal;
    }
    
    /// <summary>
    /// Never returns null: an unknown ID logs (when D.L is set) and yields an Empty placeholder.
    /// </summary>
    public static ShopItemData Create(string strItemID)
    {
        ShopItemData newItem = CreateOrNull(strItemID);
        if (newItem == null)
        {
            if (D.L) Debug.LogError("ShopItemData.Create Fail: " + strItemID);
            return new ShopItemData(ShopSlot.Empty);
        }

        return newItem;
    }

    public static ShopItemData CreateOrNull(string strItemID)
    {
        // The table checks run in this order, so an ID matched by an earlier check never reaches a
        // later one; the literal IDs "add" and "empty" are tested only after every table check
        // fails.
        if (GameData.IsRod(strItemID))
        {
            ItemRodData rodData = GameData.GetItemRod(strItemID);
            return new ShopItemData(rodData);
        }
        else if (GameData.IsReel(strItemID))
        {
            ItemReelData reelData = GameData.GetItemReel(strItemID);
            return new ShopItemData(reelData);
        }
        else if (GameData.IsLure(strItemID))
        {
            ItemBaitData baitData = GameData.GetItemBait(strItemID);
            return new ShopItemData(baitData);
        }
        else if (GameData.IsLine(strItemID))
        {
            ItemLineData lineData = GameData.GetItemLine(strItemID);
            return new ShopItemData(lineData);
        }
        else if (GameData.IsEtc(strItemID))
        {
            ItemEtcData etcData = GameData.GetItemEtc(strItemID);
            return new ShopItemData(etcData);
        }
        else if ("add" == strItemID)
        {
            return new ShopItemData(ShopSlot.Add);
        }
        else if ("empty" == strItemID)
        {
            return new ShopItemData(ShopSlot.Empty);
        }
        else
        {
            if (D.L) Debug.LogError("ShopItemData.Create(" + strItemID + ") is not exists");
        }
        return null;
    }

    /// <summary>
    /// Each property here simply forwards to its wrapper's val, so code outside this class never
    /// touches the wrappers directly.
    /// </summary>
    public long		m_nItemUID { get { return __ItemUID.val; } set { { __ItemUID.val = value; } } }

    public int		m_iGoldPrice { get { {} return __iGoldPrice.val; } set { {} __iGoldPrice.val = value; } }
    public int		m_iCashPrice { get { {} return __iCashPrice.val; } set { {} __iCashPrice.val = value; } }
    public int      m_iCashDiscountPrice1 {get{{} return __iCashDiscountPrice1.val;} set{{} __iCashDiscountPrice1.val = value;}}
    public int      m_iCashDiscountPrice2 {get{{} return __iCashDiscountPrice2.val;} set{{} __iCashDiscountPrice2.val = value;}}
    public int		m_iSellGoldPrice { get { {} return __iSellGoldPrice.val; } set { {} __iSellGoldPrice.val = value; } }

    public int		m_iRepairGoldPrice {get{{} return __iRepairGoldPrice.val;} set{{} __iRepairGoldPrice.val = value;}}
    public int		m_iTotalRepairGoldPrice { get { {} return __iTotalRepairGoldPrice.val; } set { {} __iTotalRepairGoldPrice.val = value; } }

    public int		m_iLevel { get { {} return __iLevel.val; } set { {} __iLevel.val = value; } }
    public int		m_iBuyCount { get { {} return  __iBuyCount.val; } set { {} __iBuyCount.val = value; } }

    public int      m_iHaveCount { get { {} return __iHaveCount.val; } set { {} __iHaveCount.val = value; } }
    public int		m_iDuration { get { {} return __iDuration.val; } set { {} __iDuration.val = value; } }
    public int		m_iMaxDuration { get { {} return __iMaxDuration.val; } set { {} __iMaxDuration.val = value; } }
    public int		m_iUpgrade { get { {} return __iUpgrade.val; } set { {} __iUpgrade.val = value; } }

    public int		m_iOriginalGoldPrice { get { {} return __iOriginalGoldPrice.val; } set { {} __iOriginalGoldPrice.val = value; } }
    public int		m_iOriginalCashPrice { get { {} return __iOriginalCashPrice.val; } set { {} __iOriginalCashPrice.val = value; } }
    public int		m_iOriginalBuyCount { get { {} return __iOriginalBuyCount.val; } set { {} __iOriginalBuyCount.val = value; } }

    public int		m_iLiveCashPrice1 { get { {} return __iLiveCashPrice1.val; } set { {} __iLiveCashPrice1.val = value; } }
    public int		m_iLiveCashPrice2 { get { {} return __iLiveCashPrice2.val; } set { {} __iLiveCashPrice2.val = value; } }


    public void SetGachaLevel(int iLevel)
    {
        m_iGachaLevel = iLevel;
    }

    /// <summary>
    /// Turns a table-built entry into an owned-item entry. The UID must be set before IsNewItem,
    /// because the new flag is looked up by that UID.
    /// </summary>
    public void UpdateMyItem(FishingItem item)
    {
        m_nItemUID = item.m_nItemUID;
        m_bNew = UserInfo.Instance.IsNewItem(m_nItemUID);
        m_box = Box.MyKit;

        if (m_category == Category.Rod || m_category == Category.Reel)
        {
            m_strRodOption = item.m_strAttr;
            // For rods and reels the displayed name is rebuilt from the owned item's ID, upgrade
            // level and attribute string instead of the plain localized name.
            m_strName = GameData.LocalizationRodFullName(item.m_strItemID, item.m_iUpgrade, m_strRodOption);
        }

        // Counts are copied only for consumable items; for others m_iHaveCount keeps its earlier
        // value (0 on a new entry).
        if (m_bConsumable)
        {
            if (m_category == Category.Rod || m_category == Category.Reel)
            {
                m_iHaveCount = m_iDuration = item.m_iCount;
                // Repair cost scales with missing durability: max 100, current 60 and repair price
                // 5 give (100 - 60) * 5 = 200.
                m_iTotalRepairGoldPrice = (m_iMaxDuration - m_iDuration) * m_iRepairGoldPrice;
                m_iUpgrade = item.m_iUpgrade;
            }
                else
            {
                m_iHaveCount = item.m_iCount;
            }
        }

        // Reset first so the price stays 0 when the UID is 0 or negative, or the category is Etc
        // or Hit.
        m_iSellGoldPrice = 0;
        if (m_nItemUID > 0)
        {
            
            if (m_category == Category.Rod)
            {
                ItemRodData rodData = GameData.GetItemRod(m_strItemID);
                m_iSellGoldPrice = rodData.m_iSellGold;
            } 
            else if (m_category == Category.Reel)
            {
                ItemReelData reelData = GameData.GetItemReel(m_strItemID);
                m_iSellGoldPrice = reelData.m_iSellGold;
            }
            else if (m_category == Category.Line)
            {
                ItemLineData lineData = GameData.GetItemLine(m_strItemID);
                // Integer division truncates the per-unit price: sell gold 100 over a pack of 30
                // gives 3 each, so 7 held sell for 21. A table count of 0 raises
                // DivideByZeroException.
                int each = lineData.m_iSellGold/lineData.m_iCount;
                m_iSellGoldPrice = each*m_iHaveCount;
            }
            else if (m_category == Category.Lure)
            {
                ItemBaitData baitData = GameData.GetItemLure(m_strItemID);
                int each = baitData.m_iSellGold/baitData.m_iCount;
                m_iSellGoldPrice = each*m_iHaveCount;
            }
        }
    }
    
    // Lure의 size를 int로 변환해서 리턴한다.
    public static int BaitSize(ItemBaitData bait)
    {
        // Ranks the four size weights and returns 4 only when the 100 weight is strictly above the
        // other three, otherwise 3 when 75 beats 25 and 50, otherwise 2 when 50 beats 25,
        // otherwise 1. Ties drop to the lower size: weights 0.1, 0.4, 0.4, 0.2 give 2, since 75
        // does not beat 50.
        if (bait.m_fFishSize100 > bait.m_fFishSize25 &&
        bait.m_fFishSize100 > bait.m_fFishSize50 &&
        bait.m_fFishSize100 > bait.m_fFishSize75)
        {
            return 4;
        }
        if (bait.m_fFishSize75 > bait.m_fFishSize25 &&
            bait.m_fFishSize75 > bait.m_fFishSize50)
        {
            return 3;
        }
        else if (bait.m_fFishSize50 > bait.m_fFishSize25)
        {
            return 2;
        }
        else return 1;
    }

    /// <summary>
    /// Null leaves the entry as it is. The current values are saved into the Original fields before
    /// being overwritten, so a second call would save the first call's live prices as the
    /// originals.
    /// </summary>
    public void SetLiveData(LiveShopItemPriceInfo livedata)
    {
        if (livedata == null) return;
        m_iOriginalGoldPrice = m_iGoldPrice;
        m_iOriginalCashPrice = m_iCashPrice;
        m_iOriginalBuyCount = m_iBuyCount;

        m_iShopOrder = livedata.ShopOrder;
        m_iGoldPrice = livedata.GoldPrice;
        m_iCashPrice = livedata.CashPrice;
        // A live count of 0 or less keeps the existing buy count.
        if (livedata.Count > 0) m_iBuyCount = livedata.Count;
        // Single-item prices clear the package live prices so values from an earlier package call
        // do not linger.
        m_iLiveCashPrice1 = 0;
        m_iLiveCashPrice2 = 0;

        m_strLiveEvent = livedata.EventName;
    }

    /// <summary>
    /// Package pricing sets the gold price to 0, so the price helpers below fall through to the
    /// shell or cash price; the buy count is left unchanged.
    /// </summary>
    public void SetLiveData(LiveShopPackagePriceInfo livedata)
    {
        if (livedata == null) return;
        m_iOriginalGoldPrice = m_iGoldPrice;
        m_iOriginalCashPrice = m_iCashPrice;
        m_iOriginalBuyCount = m_iBuyCount;
        m_iShopOrder = livedata.ShopOrder;
        m_iGoldPrice = 0;
        m_iCashPrice = livedata.CashPrice;
        m_iLiveCashPrice1 = livedata.CashPrice1;
        m_iLiveCashPrice2 = livedata.CashPrice2;

        m_strLiveEvent = livedata.EventName;
    }

    public void SetEventTag(bool bEvent)
    {
        m_bEvent = bEvent;
    }

    public void SetBestTag(bool bBest)
    {
        m_bBest = bBest;
    }

    /// <summary>
    /// Chooses by priority gold, then shell, then dollar, using the first positive value; with all
    /// three 0 or less it falls back to Gold. Arguments (0, 50, 3) give Shell.
    /// </summary>
    public static PriceType MakePriceType(int gold, int shell, int dollar)
    {
        if (gold > 0) return PriceType.Gold;
        if (shell > 0) return PriceType.Shell;
        if (dollar > 0) return PriceType.Cash;
        return PriceType.Gold;
    }

    /// <summary>
    /// Same priority as MakePriceType, but when gold and shell are both 0 or less the dollar value
    /// is returned as it is, so (0, 0, 0) gives "0" even though the type was reported as Gold.
    /// </summary>
    public static string MakePriceString(int gold, int shell, int dollar)
    {
        if (gold > 0) return gold.ToString();
        if (shell > 0) return shell.ToString();
        
        return dollar.ToString();
    }

    /// <summary>
    /// Numeric form of MakePriceString with the same priority and fallback.
    /// </summary>
    public static int MakePriceInt(int gold, int shell, int dollar)
    {
        if (gold > 0) return gold;
        if (shell > 0) return shell;
        
        return dollar;
    }

    /// <summary>
    /// Ascending comparison usable as a Comparison&lt;ShopItemData&gt; for List.Sort; equal orders
    /// return 0, and since List.Sort is not stable, tied entries may swap.
    /// </summary>
    public static int CompareDisplayOrder(ShopItemData a, ShopItemData b)
    {
        if (a.m_iDisplayOrder == b.m_iDisplayOrder) return 0;
        if (a.m_iDisplayOrder > b.m_iDisplayOrder) return 1;
        return -1;
    }

    public static int CompareShopOrder(ShopItemData a, ShopItemData b)
    {
        if (a.m_iShopOrder == b.m_iShopOrder) return 0;
        if (a.m_iShopOrder > b.m_iShopOrder) return 1;
        return -1;
    }
}
