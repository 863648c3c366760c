/*
 * Decides when to offer a discounted rod, line or lure, driven by counts of repeated in-game
 * events, and prices the offer. Each Update*Combo method increments a combo counter in
 * UserInfo.Data. Every m_iMaxComboCnt hits closes one set, counted in the static m_iComboSetCnt.
 * Once the sets reach the persisted ask count, the method picks an item, computes its discounted
 * gold and cash prices, and stores the offer in the matching nested class. CheckEnoughMoney
 * decides whether the offer flag is raised, and the Is*Recommendation properties expose those
 * flags and let callers change them.
 */
using UnityEngine;

public class InAppRecommendation
{
    /// <summary>
    /// Holds the rod offer state written by UpdateOverTensionCombo. When an offer is rejected,
    /// m_data, the discount fields and the flag are all cleared.
    /// </summary>
    public class AskBuyRod
    {
        public static int m_iMaxComboCnt = 3;
        public static int m_iMaxCnt = 10;

        public static bool m_bRecommendation = false;
        public static int m_iComboSetCnt;
        public static ItemRodData m_data;
        public static int m_iItemCount = 1;
        public static float m_fDiscountRate;
        public static int m_iDiscountGold;
        public static int m_iDiscountCash;
    }

    /// <summary>
    /// Holds the line offer state. Count and rate are constants here, and UpdateOverLineCombo
    /// prices with a fixed 0.7 multiplier instead of reading m_fDiscountRate.
    /// </summary>
    public class AskBuyLine
    {
        public static int m_iMaxComboCnt = 2;
        public static int m_iMaxCnt = 10;

        public static bool m_bRecommendation = false;
        public static int m_iComboSetCnt;
        public static ItemLineData m_data;
        public const int m_iItemCount = 20;
        public const float m_fDiscountRate = 0.3f;
        public static int m_iDiscountGold;
        public static int m_iDiscountCash;
    }

    /// <summary>
    /// Holds the lure offer state. UpdateCommonFishCombo sets the rate, prices and count for each
    /// offer, and these stay in place even when the money check fails.
    /// </summary>
    public class AskBuyLure
    {
        public static int m_iMaxComboCnt = 5;
        public static int m_iMaxCnt = 10;

        public static bool m_bRecommendation = false;
        public static int m_iComboSetCnt;
        public static ItemBaitData m_data;
        public static int m_iItemCount = 0;
        public static float m_fDiscountRate = 0;
        public static int m_iDiscountGold = 0;
        public static int m_iDiscountCash = 0;
    }

    /// <summary>
    /// Lists the lure discount rates; one is picked uniformly at random for each offer.
    /// </summary>
    private static float[] m_lureDiscountTable = new float[]{ 0.3f, 0.35f, 0.4f, 0.45f, 0.5f };

    /// <summary>
    /// Returns true on any map other than M_0001_01 (compared case-insensitively). On that map, the
    /// offer passes only if a positive gold price is affordable or a positive cash price is
    /// affordable. For example, a gold price of 700 with 650 gold and a cash price of 0 fails, and
    /// prices of 0 and 0 also fail.
    /// </summary>
    private static bool CheckEnoughMoney(int iDiscountGold, int iDiscountCash)
    {
        if (string.Compare(MapInfo.currentMap.m_strID, "M_0001_01", true) != 0)
        {
            return true;
        }

        if (iDiscountGold > 0)
        {
            if (UserInfo.Data.m_iGold >= iDiscountGold)
            {
                return true;
            }
        }

        if (iDiscountCash > 0)
        {
            if (UserInfo.Data.m_iCash >= iDiscountCash)
            {
                return true;
            }
        }

        if (D.L) Debug.LogWarning("Not enough money. DCGold : " + iDiscountGold + ", my gold : " + UserInfo.Data.m_iGold +
                        ", DCCash : " + iDiscountCash + ", my cash : " + UserInfo.Data.m_iCash);
        return false;
    }

    /// <summary>
    /// Returns true when the player already owns a rod whose m_fDamage is at least the offered
    /// rod's damage; only item IDs that GameData reports as rods are counted. With no rods owned,
    /// maxDamage stays 0, so an offered rod with positive damage gives false. For example, owned
    /// damages 12 and 18 against an offer of 18 give true, because 18 is not greater than 18.
    /// </summary>
    private static bool FindBetterRod(float fDCItemDamage)
    {
        ItemRodData itemdata = null;
        string itemId = null;
        float maxDamage = 0;

        foreach (FishingItem fsItem in UserInfo.Data.m_listItem)
        {
            itemId = fsItem.m_strItemID;
            if (!GameData.IsRod(itemId))
            {
                continue;
            }

            itemdata = GameData.GetItemRod(itemId);

            if (itemdata.m_fDamage > maxDamage)
            {
                maxDamage = itemdata.m_fDamage;
            }
        }

        if (fDCItemDamage > maxDamage)
            return false;

        return true;
    }

    /// <summary>
    /// Runs once per over-tension event; with m_iMaxComboCnt at 3, every third call closes a set.
    /// With the persisted ask count at 0, the first set triggers an offer (1 &gt;= 0) and raises
    /// the count to 1. The next set triggers at 1 &gt;= 1, after which two sets are needed, then
    /// three, so offers come less often as the count grows.
    /// </summary>
    public static void UpdateOverTensionCombo()
    {
        // Once an offer has been made, having rod Ro_0001_01 equipped keeps the combo at zero.
        // currentRod must resolve to a rod here, because its m_strID is read without a null check.
        if (UserInfo.Data.m_iAskBuyRodCnt > 0 && string.Compare("Ro_0001_01", EquipInfo.currentRod.m_strID, true) == 0)
        {
            UserInfo.Data.m_iOverTensionCombo = 0;
            return;
        }

        UserInfo.Data.m_iOverTensionCombo++;

        if (UserInfo.Data.m_iOverTensionCombo < InAppRecommendation.AskBuyRod.m_iMaxComboCnt)
        {
            return;
        }

        // The combo is reset before the set check, so the next set starts from zero whether or not
        // an offer fires.
        UserInfo.Data.m_iOverTensionCombo = 0;

        InAppRecommendation.AskBuyRod.m_iComboSetCnt++;
        if (InAppRecommendation.AskBuyRod.m_iComboSetCnt >= UserInfo.Data.m_iAskBuyRodCnt)
        {
            InAppRecommendation.AskBuyRod.m_iComboSetCnt = 0;

            UserInfo.Data.m_iAskBuyRodCnt++;

            // Level rows are indexed by level - 1, so level 1 reads ListLevel[0]; that row
            // supplies both the discounted rod ID and the discount rate.
            LevelData level = GameData.ListLevel[UserInfo.Data.m_iLevel - 1];
            InAppRecommendation.AskBuyRod.m_data = GameData.GetItemRod(level.m_strDiscountItemID);
            ItemRodData discountItem = InAppRecommendation.AskBuyRod.m_data;
            InAppRecommendation.AskBuyRod.m_fDiscountRate = level.m_fDiscountRate;

            // For example, a rate of 0.25 on a 1000-gold rod gives FloorToInt(1000 * 0.75) = 750
            // gold; cash uses the same multiplier and is also floored.
            float fDiscountRatePoint = (1.0f - InAppRecommendation.AskBuyRod.m_fDiscountRate);

            if (discountItem != null)
            {
                InAppRecommendation.AskBuyRod.m_iDiscountGold = Mathf.FloorToInt(discountItem.m_iBuyGold * fDiscountRatePoint);
                InAppRecommendation.AskBuyRod.m_iDiscountCash = Mathf.FloorToInt(discountItem.m_iBuyCash * fDiscountRatePoint);
                InAppRecommendation.AskBuyRod.m_iItemCount = 1;

                // Raises the flag only if no owned rod matches the offered damage and the player
                // can pay; otherwise every offer field is cleared.
                if (FindBetterRod(discountItem.m_fDamage) == false && CheckEnoughMoney(InAppRecommendation.AskBuyRod.m_iDiscountGold, InAppRecommendation.AskBuyRod.m_iDiscountCash))
                {
                    InAppRecommendation.AskBuyRod.m_bRecommendation = true;
                }
                else
                {
                    InAppRecommendation.AskBuyRod.m_bRecommendation = false;
                    InAppRecommendation.AskBuyRod.m_data = null;
                    InAppRecommendation.AskBuyRod.m_fDiscountRate = 0;
                    InAppRecommendation.AskBuyRod.m_iDiscountCash = 0;
                    InAppRecommendation.AskBuyRod.m_iDiscountGold = 0;
                }
            }
            else
            {
                if (D.L) Debug.LogError("discountItem null. " + level.m_strDiscountItemID);
                InAppRecommendation.AskBuyRod.m_bRecommendation = false;
            }
        }

        // Once the persisted ask count passes m_iMaxCnt (10), it drops back to 5, so the number of
        // sets required between offers stops growing and repeats from that lower value.
        if (UserInfo.Data.m_iAskBuyRodCnt > InAppRecommendation.AskBuyRod.m_iMaxCnt)
        {
            UserInfo.Data.m_iAskBuyRodCnt = 5;
        }
    }

    /// <summary>
    /// Walks GameData.ListItemLine from the current line's m_iPriority, used as a start index,
    /// looking for a line that is not an event item. Each step checks index i + 1, clamped to the
    /// last index. Example with 5 lines and priority 2: it checks index 3, then index 4 if 3 is an
    /// event item, then index 4 again because of the clamp, and returns index 4's ID even if that
    /// is an event item. If m_iPriority is at least the list length, the loop does not run and the
    /// current line's own ID is returned.
    /// </summary>
    private static string GetRecommendLineID()
    {
        // currentLine is read here without a null check, so this path needs an equipped line that
        // resolves.
        ItemLineData itemdata = EquipInfo.currentLine;        
        string strItemID = itemdata.m_strID;

        System.Collections.Generic.List<ItemLineData> listItemLine = GameData.ListItemLine;
        if (D.L) Debug.LogWarning("listItemLine.Count : " + listItemLine.Count + ", data.m_iPriority : " + itemdata.m_iPriority);
        int iListCount = listItemLine.Count;
        int iTargetIndex = 0;
        for (int i = itemdata.m_iPriority; i < iListCount; ++i)
        {
            iTargetIndex = i + 1;
            if (iTargetIndex >= iListCount) 
            {
                iTargetIndex = i;
            }          

            bool IsEventItem = listItemLine[iTargetIndex].m_bEventItem;            
            strItemID = listItemLine[iTargetIndex].m_strID;

            if (IsEventItem == false)
            {
                break;
            }
        }

        return strItemID;
    }

    /// <summary>
    /// Uses the same combo, set and ask-count scheme as UpdateOverTensionCombo, but with
    /// m_iMaxComboCnt at 2, for line events, and with line Li_0001_01 exempt after the first offer.
    /// </summary>
    public static void UpdateOverLineCombo()
    {
        if (UserInfo.Data.m_iAskBuyLineCnt > 0 && string.Compare("Li_0001_01", EquipInfo.currentLine.m_strID, true) == 0)
        {
            UserInfo.Data.m_iOverLineCombo = 0;
            return;
        }

        UserInfo.Data.m_iOverLineCombo++;

        if (UserInfo.Data.m_iOverLineCombo < InAppRecommendation.AskBuyLine.m_iMaxComboCnt)
        {
            return;
        }

        UserInfo.Data.m_iOverLineCombo = 0;

        InAppRecommendation.AskBuyLine.m_iComboSetCnt++;
        if (InAppRecommendation.AskBuyLine.m_iComboSetCnt >= UserInfo.Data.m_iAskBuyLineCnt)
        {
            InAppRecommendation.AskBuyLine.m_iComboSetCnt = 0;

            UserInfo.Data.m_iAskBuyLineCnt++;

            string strRecommendedID = GetRecommendLineID();
            InAppRecommendation.AskBuyLine.m_data = GameData.GetItemLine(strRecommendedID);
            ItemLineData discountItem = InAppRecommendation.AskBuyLine.m_data;
            if (discountItem != null)
            {
                // Applies a fixed 30% discount: for example, a 500-gold line costs FloorToInt(500
                // * 0.7) = 350.
                InAppRecommendation.AskBuyLine.m_iDiscountGold = Mathf.FloorToInt(discountItem.m_iBuyGold * 0.7f);
                InAppRecommendation.AskBuyLine.m_iDiscountCash = Mathf.FloorToInt(discountItem.m_iBuyCash * 0.7f);

                // When the money check fails, the prices are zeroed but m_data keeps the chosen
                // line, unlike the rod path.
                if (CheckEnoughMoney(InAppRecommendation.AskBuyLine.m_iDiscountGold, InAppRecommendation.AskBuyLine.m_iDiscountCash))
                {
                    InAppRecommendation.AskBuyLine.m_bRecommendation = true;
                }
                else
                {
                    InAppRecommendation.AskBuyLine.m_bRecommendation = false;
                    InAppRecommendation.AskBuyLine.m_iDiscountCash = 0;
                    InAppRecommendation.AskBuyLine.m_iDiscountGold = 0;
                }
            }
            else
            {
                if (D.L) Debug.LogError("discountItem null. " + strRecommendedID);
                InAppRecommendation.AskBuyLine.m_bRecommendation = false;
            }
        }

        if (UserInfo.Data.m_iAskBuyLineCnt > InAppRecommendation.AskBuyLine.m_iMaxCnt)
        {
            UserInfo.Data.m_iAskBuyLineCnt = 5;
        }
    }

    /// <summary>
    /// Runs the scheme with m_iMaxComboCnt at 5 for common-fish events; there is no exempt item, so
    /// every call increments the combo.
    /// </summary>
    public static void UpdateCommonFishCombo()
    {
        UserInfo.Data.m_iCommonFishCombo++;

        if (UserInfo.Data.m_iCommonFishCombo < InAppRecommendation.AskBuyLure.m_iMaxComboCnt)
        {
            return;
        }

        UserInfo.Data.m_iCommonFishCombo = 0;

        InAppRecommendation.AskBuyLure.m_iComboSetCnt++;
        if (InAppRecommendation.AskBuyLure.m_iComboSetCnt >= UserInfo.Data.m_iAskBuyLureCnt)
        {
            InAppRecommendation.AskBuyLure.m_iComboSetCnt = 0;

            UserInfo.Data.m_iAskBuyLureCnt++;

            ItemBaitData discountLure = null;
            int discountLureCnt = 10;

            // Picks the offered lure from the current map's discount slots based on the equipped
            // lure: slot 1 leads to slot 2, slot 2 leads to slot 3, slot 3 stays on slot 3, and
            // any other lure leads to slot 1, each with its own count. currentLure must resolve,
            // because its m_strID is read without a check.
            string curLureID = EquipInfo.currentLure.m_strID;
            if (MapInfo.currentMap.m_strDiscountLureID1 == curLureID)
            {
                discountLure = GameData.GetItemLure(MapInfo.currentMap.m_strDiscountLureID2);
                discountLureCnt = MapInfo.currentMap.m_iDiscountLureCnt2;
            }
            else if (MapInfo.currentMap.m_strDiscountLureID2 == curLureID)
            {
                discountLure = GameData.GetItemLure(MapInfo.currentMap.m_strDiscountLureID3);
                discountLureCnt = MapInfo.currentMap.m_iDiscountLureCnt3;
            }
            else if (MapInfo.currentMap.m_strDiscountLureID3 == curLureID)
            {
                discountLure = GameData.GetItemLure(MapInfo.currentMap.m_strDiscountLureID3);
                discountLureCnt = MapInfo.currentMap.m_iDiscountLureCnt3;
            }
            else
            {
                discountLure = GameData.GetItemLure(MapInfo.currentMap.m_strDiscountLureID1);
                discountLureCnt = MapInfo.currentMap.m_iDiscountLureCnt1;
            }

            // If the lure row is missing, the method returns here, after the ask count was already
            // raised and before the cap check below.
            if (discountLure == null)
            {
                if (D.L) Debug.LogError("Discount lure null");
                return;
            }

            // Random.Range with int arguments excludes the upper bound, so index 0 to 4 can be
            // picked. For example, index 2 gives a rate of 0.4, and a 300-gold lure then costs
            // FloorToInt(300 * 0.6) = 180.
            int iRandVal = Random.Range(0, m_lureDiscountTable.Length);
            InAppRecommendation.AskBuyLure.m_data = discountLure;
            InAppRecommendation.AskBuyLure.m_fDiscountRate = m_lureDiscountTable[iRandVal];

            float fDiscountRatePoint = (1.0f - InAppRecommendation.AskBuyLure.m_fDiscountRate);
            InAppRecommendation.AskBuyLure.m_iDiscountGold = Mathf.FloorToInt(discountLure.m_iBuyGold * fDiscountRatePoint);
            InAppRecommendation.AskBuyLure.m_iDiscountCash = Mathf.FloorToInt(discountLure.m_iBuyCash * fDiscountRatePoint);
            InAppRecommendation.AskBuyLure.m_iItemCount = discountLureCnt;

            if(CheckEnoughMoney(InAppRecommendation.AskBuyLure.m_iDiscountGold, InAppRecommendation.AskBuyLure.m_iDiscountCash))
            {
                InAppRecommendation.AskBuyLure.m_bRecommendation = true;
            }
            else
            {
                InAppRecommendation.AskBuyLure.m_bRecommendation = false;
            }
        }

        if (UserInfo.Data.m_iAskBuyLureCnt > InAppRecommendation.AskBuyLure.m_iMaxCnt)
        {
            UserInfo.Data.m_iAskBuyLureCnt = 5;
        }
    }

    /// <summary>
    /// These properties read and write the nested offer flags directly, so callers can raise or
    /// clear an offer without going through the update methods.
    /// </summary>
    public static bool IsBuyRodRecommendation
    {
        get
        {
            return InAppRecommendation.AskBuyRod.m_bRecommendation;
        }
        set
        {
            InAppRecommendation.AskBuyRod.m_bRecommendation = value;
        }
    }

    public static bool IsBuyLineRecommendation
    {
        get
        {
            return InAppRecommendation.AskBuyLine.m_bRecommendation;
        }
        set
        {
            InAppRecommendation.AskBuyLine.m_bRecommendation = value;
        }
    }

    public static bool IsBuyLureRecommendation
    {
        get
        {
            return InAppRecommendation.AskBuyLure.m_bRecommendation;
        }
        set
        {
            InAppRecommendation.AskBuyLure.m_bRecommendation = value;
        }
    }
}
