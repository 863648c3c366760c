/*
 * Caches the current MapData and classifies it by map family and water type, using substring tests
 * on its ID.
 */
using UnityEngine;

public class MapInfo
{
    public const int TotalLocationCnt = 4;
    public static string m_strLastLeaveMapID = string.Empty;
    public static bool m_bGotCurrentMapBoss;

    private static MapData m_dataMap;
    /// <summary>
    /// Loads the default map ID on the first read, and again after a setter call whose lookup
    /// returned null.
    /// </summary>
    public static MapData currentMap
    {
        get
        {
            if (m_dataMap == null)
            {
                m_dataMap = GameData.GetMap(FishDefData.DefaultMapID);
            }

            return m_dataMap;
        }
    }

    /// <summary>
    /// This property is write-only; assigning an ID immediately replaces the cached map with
    /// GameData.GetMap(value).
    /// </summary>
    public static string m_strMapID
    {
        set
        {
            m_dataMap = GameData.GetMap(value);
        }
    }

    public static bool IsMap1
    {
        get
        {
            return currentMap.m_strID.Contains ("M_0001");
        }
    }

    public static bool IsMap2
    {
        get
        {
            return currentMap.m_strID.Contains("M_0002");
        }
    }

    public static bool IsMap3
    {
        get
        {
            return currentMap.m_strID.Contains("M_0003");
        }
    }

    public static bool IsMap4
    {
        get
        {
            return currentMap.m_strID.Contains("M_0004");
        }
    }

    /// <summary>
    /// Map 1 or 3 counts as sea water and map 2 or 4 as fresh water; an ID that contains none of
    /// the four is neither.
    /// </summary>
    public static bool IsSeaWater
    {
        get
        {
            return IsMap1 || IsMap3;
        }
    }

    public static bool IsFreshWater
    {
        get
        {
            return IsMap2 || IsMap4;
        }
    }
}
