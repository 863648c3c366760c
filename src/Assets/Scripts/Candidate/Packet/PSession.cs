/*
 * Defines plain request and response message shapes for server calls: user lookups, fish records,
 * rankings, first data, hub ID search, a fighting-failure report and a multiplayer fight check.
 * Every request class except SReqFightingFail pairs with its response class in two ways: a NewRes
 * property that returns a fresh empty response, and a ResFunc delegate that receives a success
 * flag and that response. String fields start as string.Empty, lists as empty lists, nested rank
 * data as new objects and DateTime fields as UnityUtil.DefaultDate, so a new instance holds none
 * of these as null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region packet

public class SReqRandomUser
{
    /// <summary>
    /// Each read builds a new SResRandomUser, so a caller that needs one shared response must keep
    /// the returned instance rather than read the property again.
    /// </summary>
    public SResRandomUser NewRes { get { return new SResRandomUser(); } }
    public delegate void ResFunc(bool success, SResRandomUser res);
}

public class SResRandomUser
{
    public List<RandomUserInfo> m_listRandomUserInfo = new List<RandomUserInfo>();

    public class RandomUserInfo
    {
        public long hub_uid;
        public int level;
    }
}

public class SReqUsersFishRecord
{
    public SResUsersFishRecord NewRes { get { return new SResUsersFishRecord(); } }
    public delegate void ResFunc(bool success, SResUsersFishRecord res);

    public string fish_id = string.Empty;
    /// <summary>
    /// One entry per user to query, each pairing a hub_uid with a server_time and built through
    /// NewHubUIDDate.
    /// </summary>
    public List<HubUIDDate> list_hubuid = new List<HubUIDDate>();

    public HubUIDDate NewHubUIDDate { get { return new HubUIDDate(); } }
    public class HubUIDDate
    {
        public long hub_uid;
        public int server_time;
    }
}

public class SResUsersFishRecord
{
    public int server_time;
    public List<FishRecord> list_record = new List<FishRecord>();

    public FishRecord NewFishRecrod { get { return new FishRecord(); } }
    public class FishRecord
    {
        public long hub_uid;
        public float fish_len;
        /// <summary>
        /// Holds UnityUtil.DefaultDate until a date is filled in.
        /// </summary>
        public DateTime fish_date = UnityUtil.DefaultDate;
    }
}

public class SReqTopFishRecord
{
    public SResTopFishRecord NewRes { get { return new SResTopFishRecord(); } }
    public delegate void ResFunc(bool success, SResTopFishRecord res);

    public string m_strFishID = string.Empty;
}

public class SResTopFishRecord
{
    public long m_nWorldBestHubUID;
    public float m_fWorldBestFishLength;
    /// <summary>
    /// A float despite its n prefix, the same type as m_fWorldBestFishLength.
    /// </summary>
    public float m_nMyBestFishLength;
    public DateTime m_dateWorldBest = UnityUtil.DefaultDate;
    public DateTime m_dateMyBest = UnityUtil.DefaultDate;
}

public class SReqPointRanking
{
    public SResPointRanking NewRes { get { return new SResPointRanking(); } }
    public delegate void ResFunc(bool success, SResPointRanking res);

    public long user_uid;
    public long hub_uid;
}

public class SResPointRanking
{
    public int m_iPointRankWorldMe;
    public int m_iLeftResetTime;
    public List<FishingPointRankData> m_listPointRankWorld = new List<FishingPointRankData>();
    public List<FishingPointRankData> m_listPointRankFriend = new List<FishingPointRankData>();
    public FishingPointRankData m_dataPointRankMe = new FishingPointRankData();
}

public class SReqContestRanking
{
    public SResContestRanking NewRes { get { return new SResContestRanking(); } }
    public delegate void ResFunc(bool success, SResContestRanking res);

    public string rule_id = string.Empty;
    public string contest_id = string.Empty;
}

public class SResContestRanking
{
    public bool m_bNotYet;
    public int m_iPointRankWorldMe;
    public int m_iLeftResetTime;
    public List<FishingContestRankData> m_listContestRank = new List<FishingContestRankData>();
    public FishingContestRankData m_dataContestRankMe = new FishingContestRankData();
}

public class SReqFirstData
{
    public SResFirstData NewRes { get { return new SResFirstData(); } }
    public delegate void ResFunc(bool success, SResFirstData res);
}

public class SResFirstData
{
    public bool m_bNotSupportDevice;
    public string m_strPatchVersion = string.Empty;
    public string m_strPatchURL = string.Empty;
}

public class SReqFindHubID
{
    public SResFindHubID NewRes { get { return new SResFindHubID(); } }
    public delegate void ResFunc(bool success, SResFindHubID res);

    public string m_strFindHubID = string.Empty;
}

public class SResFindHubID
{
    /// <summary>
    /// Named values for m_iCode: Found is 100 and NotExists is -2; no other codes are named here.
    /// </summary>
    public const int Found = 100;
    public const int NotExists = -2;
    public int m_iCode;
    public long m_nFoundHubUID;
}
#endregion
#region packet
/// <summary>
/// Unlike the other requests, it has no NewRes or ResFunc, so there is no typed response to hand to
/// a callback; fish_id, map_id, contest_id and reason default to empty strings.
/// </summary>
public class SReqFightingFail
{
    public string fish_id = string.Empty;
    public string map_id = string.Empty;
    public float fish_len;
    public float fighting_time;
    public int retry_count;
    public string contest_id = string.Empty;
    public string reason = string.Empty;
}
#endregion

#region packet multiplay

public class SReqBattleFigtingNow
{
    public SResBattleFigtingNow NewRes { get { return new SResBattleFigtingNow(); } }
    public delegate void ResFunc(bool success, SResBattleFigtingNow res);

    public long friend_hubuid;
}

public class SResBattleFigtingNow
{
    public bool exists;
}

#endregion
