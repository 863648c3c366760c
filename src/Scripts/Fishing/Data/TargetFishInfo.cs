/*
 * Holds static state for the current target fish: its FishData, length, rewards, fight and jump
 * values, and hit flags. It also offers queries that relate the current length to the map's size
 * range and to the player's stored records.
 */
using UnityEngine;

public class TargetFishInfo
{
    private static FishData m_dataFish;
    public static float m_fFishLength = 1f;
    public static float m_fFishLengthForHP = 1f;
    public static bool m_bNight;
    public static float m_fFleeDistConst;

    public static int m_iFishExp;
    public static int m_iFishExpBefore;
    public static int m_iFishGold;
    public static int m_iFishGoldBefore;
    public static int m_iFishPoint;
    public static int m_iFishGrade;
    public static bool m_bRetry;
    public static bool m_bBossHit;
    public static bool m_bBigHit;
    public static bool m_bNewHit;
    public static bool m_bSpecialHit;

	public static bool m_bSharkType;
	public static bool m_bMarlinType;
	public static bool m_bTunaType;
	public static bool m_bEtcType;

    public static bool m_bSpecialType;

	public static float m_fHP;
	public static float m_fCurrHP;
    public static float m_fPower;
    public static float m_fToEquipPower;
	public static float m_fEquipEfficiencyPower;
	public static float m_fStamina;
	public static float m_fFightingTime;
	public static float m_fCurrFightingTime;
    public static float m_fRunAwayDist;
    public static float m_fInvRunAwayDist;

	public static float m_fRunAwayCurrDist;
	public static float m_fRunAwayTime;
	public static float m_fRunAwaySpeed;
	public static float m_fSpeed;
	
	public static bool m_bFightingTime;
	
	public static float m_fVirtualDist;
	public static float m_fMaxVirtualDist;
	public static bool m_bOverEuiqPower;
	public static bool m_bOverEuiqSetPower;	
	public static bool m_bMoveRight;
	public static bool m_bEnableZoomInJump;
    public static bool m_bJump;

	public static float m_fJumpHeightScale = 1.0f;
    public static float m_fJumpChance;
    public static float m_fTutJumpChance;
    public static float m_fJumpTimeMin;
    public static float m_fJumpTimeMax;

    public static bool m_bCountLineBreak;
	public static int m_iZoomInJumpChance;

    public static float m_fRunTime;
    public static float m_fHookingTime;

    public static FIGHTING_CYCLE_STATE m_eCycleState;
    public static float m_fQuestDistAddBonus;
    public static bool m_bUseGoldBooster;

    public enum LineBreakReason
    {
        None,
        TensionLow,
        TensionHigh,
        MaxLineLength
    }
    public static LineBreakReason LastLineBreakReason;

    public static string m_strQuestDistFishID = string.Empty;

    /// <summary>
    /// If no fish has been set, the first read loads Fi_0002_01. The setter below replaces the
    /// cached fish, and if its lookup returns null, the next read falls back to that default.
    /// </summary>
    public static FishData currentFish
    {
        get
        {
            if (m_dataFish == null)
            {
                m_dataFish = GameData.GetFish("Fi_0002_01");
            }
	        return m_dataFish;
        }
    }

    public static string m_strFishID
    {
        set
        {
            m_dataFish = GameData.GetFish (value);
        }
    }

    /// <summary>
    /// Returns the reward item ID from the last fishing result, or string.Empty when no result is
    /// stored.
    /// </summary>
    public static string m_strFishItemID
    {
        get
        {
            if (UserInfo.LastFishRes == null)
            {
                return string.Empty;
            }

            return UserInfo.LastFishRes.m_strRewardItemID;
        }
    }

    /// <summary>
    /// Picks the night or day flee constant from the map fish row; m_fFleeDistConst is the only
    /// field it changes.
    /// </summary>
    public static void SetMapFishData(MapFishData mapfish, bool bNnight)
    {
        if (bNnight == false)
        {
            m_fFleeDistConst = mapfish.m_fFleeDistConst;
        }
        else
        {
            m_fFleeDistConst = mapfish.m_fFleeDistConstNight;
        }
    }

    /// <summary>
    /// Places m_fFishLength within the current fish's min..max size, using the first entry for that
    /// fish on the current map. For example, min 40, max 120 and length 100 give (100 - 40) / (120
    /// - 40) = 0.75; lengths outside the range give values below 0 or above 1. If the fish is not
    /// listed on the map, it logs a warning when D.L is set and returns 0.
    /// </summary>
    public static float m_fSizeRatio
    {
        get
        {
            string strFishID = currentFish.m_strID;
            foreach (MapFishData fish in MapInfo.currentMap.m_fishes)
            {
                if (fish.m_strFishID != strFishID)
                    continue;

                float tmp1 = TargetFishInfo.m_fFishLength - fish.m_fFishMinSize;
                float tmp2 = fish.m_fFishMaxSize - fish.m_fFishMinSize;

                float iRet = tmp1 / tmp2;

                return iRet;
            }

            if (D.L) Debug.LogWarning("not found fish, map=" + MapInfo.currentMap.m_strID + ", fish=" + strFishID);
            return 0f;
        }
    }

    /// <summary>
    /// Returns true at the first stored record for this fish whose length is not greater than the
    /// current length, so a tie counts. It returns false when this fish has no record or every
    /// record for it is longer.
    /// </summary>
    public static bool IsNewRecord
    {
        get
        {
            FishData fish = currentFish;
            foreach (FishingRecord record in UserInfo.Data.m_listRecord)
            {
                if(record.m_strFishID != fish.m_strID)
                {
                    continue;
                }

                if(record.m_fFishLength > TargetFishInfo.m_fFishLength)
                {
                    continue;
                }

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Returns true when UserInfo.Data.m_listRecord holds no record with the current fish's ID.
    /// </summary>
    public static bool IsNewFish
    {
        get
        {
            FishData fish = currentFish;
            foreach (FishingRecord record in UserInfo.Data.m_listRecord)
            {
                if (record.m_strFishID != fish.m_strID)
                {
                    continue;
                }

                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    public static ItemBoxData m_boxData
    {
        get
        {
            return null;
        }
    }
}
