/*
 * Stores a friend entry: hub id, hub UID, level, and two strings for last login and the last
 * energy send. The stream tags are 2, 3, 6, 8 and 9 rather than a run starting at 1. The JSON keys
 * use the same numbers ("m2", "m3", "m6", "m8", "m9"), so the two forms line up by number. The two
 * date values stay strings throughout, and nothing in this class parses them.
 */
using UnityEngine;
using System;

public class FishingFriend : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __strHubID;
    private BCryptInt64 __nHubUID;
    private BCryptInt __iLevel;
    /// <summary>
    /// Kept in a string wrapper, so the date text is stored exactly as it arrives, in whatever
    /// format the sender used.
    /// </summary>
    private BCryptString __dateLastLogin;
    private BCryptString __dateEnergySend;

    public FishingFriend()
    {
		__strHubID = new BCryptString();
		__nHubUID = new BCryptInt64();
		__iLevel = new BCryptInt();
		__dateLastLogin = new BCryptString();
		__dateEnergySend = new BCryptString();
	}

	public string m_strHubID
	{
		get { return __strHubID.val; }
		set { __strHubID.val = value; }
	}
	public long m_nHubUID
	{
		get { return __nHubUID.val; }
		set { __nHubUID.val = value; }
	}
	public int m_iLevel
	{
		get { return __iLevel.val; }
		set { __iLevel.val = value; }
	}
	public string m_dateLastLogin
	{
		get { return __dateLastLogin.val; }
		set { __dateLastLogin.val = value; }
	}
	public string m_dateEnergySend
	{
		get { return __dateEnergySend.val; }
		set { __dateEnergySend.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	public void Set(FishingFriend v)
	{
		__strHubID.val = v.m_strHubID;
		__nHubUID.val = v.m_nHubUID;
		__iLevel.val = v.m_iLevel;
		__dateLastLogin.val = v.m_dateLastLogin;
		__dateEnergySend.val = v.m_dateEnergySend;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__strHubID.SetCrypt();
		__nHubUID.SetCrypt();
		__iLevel.SetCrypt();
		__dateLastLogin.SetCrypt();
		__dateEnergySend.SetCrypt();
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		// The tags here are not consecutive. Read uses the identical set, so changing a number in
		// only one of the two methods would break the pairing for that field.
		if (!s.Write(__strHubID, 2))
			return false;
		if (!s.Write(__nHubUID, 3))
			return false;
		if (!s.Write(__iLevel, 6))
			return false;
		if (!s.Write(__dateLastLogin, 8))
			return false;
		if (!s.Write(__dateEnergySend, 9))
			return false;
		return true;
	}

	public override bool Read(BProtocolStreamRead s)
	{
		// Reading stops at the first failed field and returns false. Fields read before it keep
		// their new values.
		if (!s.Read(__strHubID, 2))
			return false;
		if (!s.Read(__nHubUID, 3))
			return false;
		if (!s.Read(__iLevel, 6))
			return false;
		if (!s.Read(__dateLastLogin, 8))
			return false;
		if (!s.Read(__dateEnergySend, 9))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m2", m_strHubID);
		json.SetField("m3", m_nHubUID);
		json.SetField("m6", m_iLevel);
		json.SetField("m8", m_dateLastLogin);
		json.SetField("m9", m_dateEnergySend);
    }
    public override void Read(JSONObject json)
    {
		m_strHubID = json["m2"].str;
		m_nHubUID = (long)json["m3"].n;
		m_iLevel = (int)json["m6"].n;
		m_dateLastLogin = json["m8"].str;
		m_dateEnergySend = json["m9"].str;
    }
}
