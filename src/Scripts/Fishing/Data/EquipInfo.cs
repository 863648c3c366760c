/*
 * Resolves the player's equipped items into game data and caches their combined ability. Each slot
 * UID is read from UserInfo.Data.m_equipment, looked up as an owned FishingItem through
 * UserInfo.Instance, and then mapped by its item ID to a GameData row. ResetAbility builds an
 * EquipAbilityInfo from every resolvable slot and records a snapshot of the UIDs it used.
 * currentAbility compares that snapshot with the live equipment and rebuilds only when a UID
 * differs. The public static floats are shared mutable state that other code reads and writes.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipInfo
{
    public static bool m_bLoseTension;
    public static float m_fLoseTensionVal;
    public static float m_fPower;
    public static float m_fSetPower;
    public static float m_fGearRatio;
    public static float m_fInvGearRatio;
    public static float m_fGearRatioPower;
    public static float m_fEfficiencyPower;
    public static float m_fTensionQuantity;
    public static float m_fCurrTensionGage;
    public static float m_fCurrTensionRatio;
    public static float m_fReelingDist;
    public static float m_fInvReelingDist;
    public static float m_fToFishPower;
    public static float m_fSetToFishPower;
    public static float m_fOverTensionTime;
    public static float m_fDrivingDist;
    public static float m_fCurrDrivingDist;

    /// <summary>
    /// The four m_strLast*ID getters read UserInfo.Data.m_equipment on each call, so they show
    /// whatever that object holds at that moment.
    /// </summary>
    public static string m_strLastRodID
    {
        get
        {
            return UserInfo.Data.m_equipment.m_strLastRodID;
        }
    }
    public static string m_strLastReelID
    {
        get
        {
            return UserInfo.Data.m_equipment.m_strLastReelID;
        }
    }
    public static string m_strLastLureID
    {
        get
        {
            return UserInfo.Data.m_equipment.m_strLastLureID;
        }
    }
    public static string m_strLastLineID
    {
        get
        {
            return UserInfo.Data.m_equipment.m_strLastLineID;
        }
    }

    /// <summary>
    /// Resolves the rod in two steps: first the UID to an owned FishingItem, then that item's
    /// m_strItemID to an ItemRodData row. A UID of 0 means an empty slot and returns null without
    /// logging. An unowned UID, or an item ID missing from GameData, also returns null and logs an
    /// error when D.L is set. Callers must handle null in all three cases.
    /// </summary>
    public static ItemRodData currentRod
    {
        get
        {
            if(UserInfo.Data.m_equipment.m_nRodUID == 0)
            {
                return null;
            }

            FishingItem item = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nRodUID);
            if (item == null)
            {
                if (D.L) Debug.LogError("EquipInfo.currentRod fail: item is not exists, item_uid=" + UserInfo.Data.m_equipment.m_nRodUID);
                return null;
            }

            ItemRodData data = GameData.GetItemRod(item.m_strItemID);
            if(data == null)
            {
                if (D.L) Debug.LogError("EquipInfo.currentRod fail: GameData.GetItemRod is not exists, item_uid=" + item.m_strItemID);
                return null;
            }

            return data;
        }
    }

    /// <summary>
    /// Uses the same two-step lookup and the same null and logging rules as currentRod, applied to
    /// the reel slot and GameData.GetItemReel.
    /// </summary>
    public static ItemReelData currentReel
    {
        get
        {
            if (UserInfo.Data.m_equipment.m_nReelUID == 0)
            {
                return null;
            }

            FishingItem item = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nReelUID);
            if (item == null)
            {
                if (D.L) Debug.LogError("EquipInfo.currentReel fail: item is not exists, item_uid=" + UserInfo.Data.m_equipment.m_nReelUID);
                return null;
            }

            ItemReelData data = GameData.GetItemReel(item.m_strItemID);
            if (data == null)
            {
                if (D.L) Debug.LogError("EquipInfo.currentReel fail: GameData.GetItemReel is not exists, item_uid=" + item.m_strItemID);
                return null;
            }

            return data;
        }
    }

    /// <summary>
    /// Returns the rod item's m_strAttr, or string.Empty when IsExists reports no owned item for
    /// the rod UID; that path logs nothing.
    /// </summary>
    public static string currentRodOption
    {
        get
        {
            if (!UserInfo.Instance.IsExists(UserInfo.Data.m_equipment.m_nRodUID))
            {
                return string.Empty;
            }

            FishingItem userItem = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nRodUID);
            return userItem.m_strAttr;
        }
    }

    /// <summary>
    /// Returns the rod item's upgrade level, or 0 when IsExists reports no such item, so this value
    /// alone cannot tell an absent rod from an unupgraded one.
    /// </summary>
    public static int currentRodUpgrade
    {
        get
        {
            if (!UserInfo.Instance.IsExists(UserInfo.Data.m_equipment.m_nRodUID))
            {
                return 0;
            }

            FishingItem userItem = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nRodUID);
            return userItem.m_iUpgrade;
        }
    }

    /// <summary>
    /// These are the reel counterparts of the rod option and upgrade getters, with the same
    /// fallbacks of string.Empty and 0.
    /// </summary>
    public static string currentReelOption
    {
        get
        {
            if (!UserInfo.Instance.IsExists(UserInfo.Data.m_equipment.m_nReelUID))
            {
                return string.Empty;
            }

            FishingItem userItem = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nReelUID);
            return userItem.m_strAttr;
        }
    }

    public static int currentReelUpgrade
    {
        get
        {
            if (!UserInfo.Instance.IsExists(UserInfo.Data.m_equipment.m_nReelUID))
            {
                return 0;
            }

            FishingItem userItem = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nReelUID);
            return userItem.m_iUpgrade;
        }
    }

    /// <summary>
    /// Uses the same lookup as currentRod for the line slot, except that a missing owned item is
    /// logged as a warning instead of an error. A missing GameData row is still logged as an error.
    /// </summary>
    public static ItemLineData currentLine
    {
        get
        {
            if(UserInfo.Data.m_equipment.m_nLineUID == 0)
            {
                return null;
            }

            FishingItem item = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nLineUID);
            if (item == null)
            {
                if (D.L) Debug.LogWarning("EquipInfo.currentLine fail: item is not exists, item_uid=" + UserInfo.Data.m_equipment.m_nLineUID);
                return null;
            }

            ItemLineData data = GameData.GetItemLine(item.m_strItemID);
            if(data == null)
            {
                if (D.L) Debug.LogError("EquipInfo.currentLine fail: GameData.GetItemLine is not exists, item_id=" + item.m_strItemID);
                return null;
            }

            return data;
        }
    }

    /// <summary>
    /// Resolves the lure slot with the same warning and error split as currentLine. The row comes
    /// from GetItemLure and is typed ItemBaitData.
    /// </summary>
    public static ItemBaitData currentLure
    {
        get
        {
            if (UserInfo.Data.m_equipment.m_nLureUID == 0)
            {
                return null;
            }

            FishingItem item = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nLureUID);
            if (item == null)
            {
                if (D.L) Debug.LogWarning("EquipInfo.currentLure fail: item is not exists, item_uid=" + UserInfo.Data.m_equipment.m_nLureUID);
                return null;
            }

            ItemBaitData data = GameData.GetItemLure(item.m_strItemID);
            if (data == null)
            {
                if (D.L) Debug.LogError("EquipInfo.currentLure fail: GameData.GetItemLure is not exists, item_id=" + item.m_strItemID);
                return null;
            }

            return data;
        }
    }

    /// <summary>
    /// Collects booster data in slot order 1, 2, 3. A slot is skipped without logging when its UID
    /// is 0, its item is not owned, or its item ID has no ItemEtcData row. Each call returns a new
    /// array, which is empty rather than null when no slot qualifies. For example, UIDs {0, 55,
    /// 77}, where item 77 has no GameData row, give a one-element array holding item 55's data.
    /// </summary>
    public static ItemEtcData[] currentBoosters
    {
        get
        {
            List<ItemEtcData> boosters = new List<ItemEtcData>();
            long[] boosterUids = new long[]
            {
                UserInfo.Data.m_equipment.m_nBossterUID_1,
                UserInfo.Data.m_equipment.m_nBossterUID_2,
                UserInfo.Data.m_equipment.m_nBossterUID_3
            };

            foreach(long boosterUid in boosterUids)
            {
                if(boosterUid == 0)
                {
                    continue;
                }
                FishingItem item = UserInfo.Instance.GetItem(boosterUid);
                if (item == null)
                {
                    continue;
                }

                ItemEtcData data = GameData.GetItemEtc(item.m_strItemID);
                if(data == null)
                {
                    continue;
                }

                boosters.Add(data);
            }

            return boosters.ToArray();
        }
    }

    public static float m_fAutoReel = 3.0f;
    /// <summary>
    /// Holds the ability built by the last ResetAbility; currentAbility returns this same object
    /// while the slot UIDs stay unchanged.
    /// </summary>
    static EquipAbilityInfo lastEquipAbility = new EquipAbilityInfo();
    /// <summary>
    /// Records the equipment the cache was built from; ResetAbility fills it through Set, and
    /// currentAbility compares it field by field.
    /// </summary>
    static FishingEquipment lastEquipment = new FishingEquipment();
    /// <summary>
    /// Rebuilds the ability from the current equipment. Rod, reel, lure and line are each resolved
    /// only when IsExists confirms the UID; otherwise an error is logged when D.L is set and that
    /// part stays null. A booster is added only when its data row is found, and missing boosters
    /// are not logged. Only non-null parts reach the EquipAbilityInfo setters, so any missing part
    /// keeps the new object's defaults.
    /// </summary>
    public static void ResetAbility()
    {
        ItemRodData rodData = null;
        string rodOption = string.Empty;
        int rodUpgrade = 0;

        ItemReelData reelData = null;
        string reelOption = string.Empty;
        int reelUpgrade = 0;

        ItemBaitData lureData = null;
        ItemLineData lineData = null;
        List<ItemEtcData> boosters = new List<ItemEtcData>();

        FishingEquipment eq = UserInfo.Data.m_equipment;
        // Unlike currentRod, a GetItemRod miss here is not logged; rodData simply stays null and
        // SetRod is skipped further down.
        if (UserInfo.Instance.IsExists(eq.m_nRodUID))
        {
            FishingItem rodItem = UserInfo.Instance.GetItem(eq.m_nRodUID);
            rodData = GameData.GetItemRod(rodItem.m_strItemID);
            rodOption = rodItem.m_strAttr;
            rodUpgrade = rodItem.m_iUpgrade;
        }
        else
        {
            if (D.L) Debug.LogError("rod is null");
        }

        if (UserInfo.Instance.IsExists(eq.m_nReelUID))
        {
            FishingItem reelItem = UserInfo.Instance.GetItem(eq.m_nReelUID);
            reelData = GameData.GetItemReel(reelItem.m_strItemID);
            reelOption = reelItem.m_strAttr;
            reelUpgrade = reelItem.m_iUpgrade;
        }
        else
        {
            if (D.L) Debug.LogError("reel is null");
        }

        if (UserInfo.Instance.IsExists(eq.m_nLureUID))
        {
            FishingItem lureItem = UserInfo.Instance.GetItem(eq.m_nLureUID);
            lureData = GameData.GetItemLure(lureItem.m_strItemID);
        }
        else
        {
            if (D.L) Debug.LogError("lure is null");
        }

        if (UserInfo.Instance.IsExists(eq.m_nLineUID))
        {
            FishingItem lineItem = UserInfo.Instance.GetItem(eq.m_nLineUID);
            lineData = GameData.GetItemLine(lineItem.m_strItemID);
        }
        else
        {
            if (D.L) Debug.LogError("line is null");
        }

        // Boosters are handled slot by slot here rather than through currentBoosters, but they end
        // up in the same order: slot 1, then 2, then 3.
        if (UserInfo.Instance.IsExists(eq.m_nBossterUID_1))
        {
            FishingItem boosterItem = UserInfo.Instance.GetItem(eq.m_nBossterUID_1);
            ItemEtcData boosterData = GameData.GetItemEtc(boosterItem.m_strItemID);
            if (boosterData != null)
            {
                boosters.Add(boosterData);
            }
        }

        if (UserInfo.Instance.IsExists(eq.m_nBossterUID_2))
        {
            FishingItem boosterItem = UserInfo.Instance.GetItem(eq.m_nBossterUID_2);
            ItemEtcData boosterData = GameData.GetItemEtc(boosterItem.m_strItemID);
            if (boosterData != null)
            {
                boosters.Add(boosterData);
            }
        }

        if (UserInfo.Instance.IsExists(eq.m_nBossterUID_3))
        {
            FishingItem boosterItem = UserInfo.Instance.GetItem(eq.m_nBossterUID_3);
            ItemEtcData boosterData = GameData.GetItemEtc(boosterItem.m_strItemID);
            if (boosterData != null)
            {
                boosters.Add(boosterData);
            }
        }

        EquipAbilityInfo eqAb = new EquipAbilityInfo();
        eqAb = new EquipAbilityInfo();
        if(rodData != null)
        {
            eqAb.SetRod(rodData, rodOption, rodUpgrade);
        }
        if(reelData != null)
        {
            eqAb.SetReel(reelData, reelOption, reelUpgrade);
        }
        if(lureData != null)
        {
            eqAb.SetLure(lureData);
        }
        if(lineData != null)
        {
            eqAb.SetLine(lineData);
        }
        // SetBooster is called only when at least one booster was found, so it never receives an
        // empty array.
        if(boosters.Count > 0)
        {
            eqAb.SetBooster(boosters.ToArray());
        }

        // The snapshot and the cached ability are replaced together at the end, which keeps the
        // compared UIDs in step with the ability built from them.
        lastEquipment.Set(eq);
        lastEquipAbility = eqAb;
    }

    /// <summary>
    /// Compares all seven slot UIDs in the snapshot (rod, reel, lure, line and three boosters) with
    /// the live equipment and calls ResetAbility if any differ. A change that keeps the same UIDs,
    /// such as a new upgrade level or m_strAttr on the equipped rod, is not reflected until
    /// ResetAbility is called directly.
    /// </summary>
    public static EquipAbilityInfo currentAbility
    {
        get
        {
            FishingEquipment eq1 = lastEquipment;
            FishingEquipment eq2 = UserInfo.Data.m_equipment;

            bool bIsSame = true;
            if (eq1.m_nRodUID != eq2.m_nRodUID) bIsSame = false;
            if (eq1.m_nReelUID != eq2.m_nReelUID) bIsSame = false;
            if (eq1.m_nLureUID != eq2.m_nLureUID) bIsSame = false;
            if (eq1.m_nLineUID != eq2.m_nLineUID) bIsSame = false;
            if (eq1.m_nBossterUID_1 != eq2.m_nBossterUID_1) bIsSame = false;
            if (eq1.m_nBossterUID_2 != eq2.m_nBossterUID_2) bIsSame = false;
            if (eq1.m_nBossterUID_3 != eq2.m_nBossterUID_3) bIsSame = false;

            if (bIsSame == false)
            {
                ResetAbility();
            }

            return lastEquipAbility;
        }
    }
}
