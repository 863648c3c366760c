/*
 * Pairs a hub id with a hub UID for a last-login entry. Both are held as strings in BCrypt
 * wrappers and serialized with stream tags 1 and 2 or JSON keys "m1" and "m2".
 */
using UnityEngine;
using System;

public class FishingLastLoginInfo : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __strHubID;
    /// <summary>
    /// Unlike the UID fields in the other records here, this one is a string wrapper, so JSON reads
    /// it with .str rather than a numeric cast.
    /// </summary>
    private BCryptString __strHubUID;

    public FishingLastLoginInfo()
    {
		__strHubID = new BCryptString();
		__strHubUID = new BCryptString();
	}

	public string m_strHubID
	{
		get { return __strHubID.val; }
		set { __strHubID.val = value; }
	}
	public string m_strHubUID
	{
		get { return __strHubUID.val; }
		set { __strHubUID.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// Copies both values, then re-applies SetCrypt when IsCrypt is on.
	/// </summary>
	public void Set(FishingLastLoginInfo v)
	{
		__strHubID.val = v.m_strHubID;
		__strHubUID.val = v.m_strHubUID;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__strHubID.SetCrypt();
		__strHubUID.SetCrypt();
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__strHubID, 1))
			return false;
		if (!s.Write(__strHubUID, 2))
			return false;
		return true;
	}

	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__strHubID, 1))
			return false;
		if (!s.Read(__strHubUID, 2))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_strHubID);
		json.SetField("m2", m_strHubUID);
    }
    public override void Read(JSONObject json)
    {
		m_strHubID = json["m1"].str;
		m_strHubUID = json["m2"].str;
    }
}
