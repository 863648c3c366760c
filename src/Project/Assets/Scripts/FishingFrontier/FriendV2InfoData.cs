/*
 * Plain records for friend energy sends, sent invitations and invitation targets, plus a lazily
 * created FriendInfo singleton. FriendInfo resets the stored Facebook friend list and reports
 * whether an invitation was already sent to a given user ID.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FriendV2Receive
{
    public long hub_uid;
}

public class FriendV2SendEnergyData
{
    public long hub_uid;
    public DateTime last_date = UnityUtil.DefaultDate;
}

public class FriendV2SendInvitationData
{
    public long uid;
    public DateTime last_date = UnityUtil.DefaultDate;
    public string service_code = string.Empty;
}

public class FishingInvitationData
{
    public const string FACEBOOK = "f";
    public const string HUB = "h";

    public string platform;
    public long user_uid;
    public long fb_uid;
    public long hub_uid;
    public string hub_id;
    public string name;
    public string pic;
    public string country;
    public bool send;
}

public class FriendInfo
{
    static FriendInfo s_Instance = null;
    /// <summary>
    /// Created on first read and then returned on every later read.
    /// </summary>
    public static FriendInfo Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new FriendInfo();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Replaces UserInfo's Facebook friend list with a new empty list, dropping earlier entries.
    /// </summary>
    public void Init()
    {
        UserInfo.ListFriendFacebook = new List<Hub2InvitationData>();
    }

    /// <summary>
    /// Returns false when the map is null or empty; otherwise it returns whether the UID is a key.
    /// </summary>
    public bool GetInvitationState(long uid)
    {
        if (UserInfo.MapFriendSendInvitation != null && UserInfo.MapFriendSendInvitation.Count > 0)
        {
            return UserInfo.MapFriendSendInvitation.ContainsKey(uid);
        }
        return false;
    }
}
