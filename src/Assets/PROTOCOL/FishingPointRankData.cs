/*
 * Holds one point-ranking row: hub id, hub UID, level, country, a 64-bit point total and a picture
 * string. Unlike the contest rank row, it has no rank field. The values live in BCrypt wrappers
 * behind m_ properties. They go through the stream with tags 1 to 6 or through JSON with keys "m1"
 * to "m6", using the same numbers in both forms. Set copies another row and re-runs SetCrypt when
 * IsCrypt is on.
 */
using UnityEngine;
using System;

public class FishingPointRankData : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __strHubID;
    private BCryptInt64 __nHubUID;
    private BCryptInt __iLevel;
    private BCryptString __strCountry;
    /// <summary>
    /// Points use a 64-bit wrapper, while level uses a 32-bit one, so the JSON Read casts points to
    /// long and level to int.
    /// </summary>
    private BCryptInt64 __nPoint;
    private BCryptString __strPicture;

    public FishingPointRankData()
    {
		__strHubID = new BCryptString();
		__nHubUID = new BCryptInt64();
		__iLevel = new BCryptInt();
		__strCountry = new BCryptString();
		__nPoint = new BCryptInt64();
		__strPicture = new BCryptString();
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
	public string m_strCountry
	{
		get { return __strCountry.val; }
		set { __strCountry.val = value; }
	}
	public long m_nPoint
	{
		get { return __nPoint.val; }
		set { __nPoint.val = value; }
	}
	public string m_strPicture
	{
		get { return __strPicture.val; }
		set { __strPicture.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// The copy reads v through its properties and writes this object's wrappers directly. SetCrypt
	/// follows only if IsCrypt is on.
	/// </summary>
	public void Set(FishingPointRankData v)
	{
		__strHubID.val = v.m_strHubID;
		__nHubUID.val = v.m_nHubUID;
		__iLevel.val = v.m_iLevel;
		__strCountry.val = v.m_strCountry;
		__nPoint.val = v.m_nPoint;
		__strPicture.val = v.m_strPicture;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__strHubID.SetCrypt();
		__nHubUID.SetCrypt();
		__iLevel.SetCrypt();
		__strCountry.SetCrypt();
		__nPoint.SetCrypt();
		__strPicture.SetCrypt();
	}
	/// <summary>
	/// Fields are written in tag order 1 to 6. Any failure returns false at once, and the later
	/// fields are not written.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__strHubID, 1))
			return false;
		if (!s.Write(__nHubUID, 2))
			return false;
		if (!s.Write(__iLevel, 3))
			return false;
		if (!s.Write(__strCountry, 4))
			return false;
		if (!s.Write(__nPoint, 5))
			return false;
		if (!s.Write(__strPicture, 6))
			return false;
		return true;
	}

	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__strHubID, 1))
			return false;
		if (!s.Read(__nHubUID, 2))
			return false;
		if (!s.Read(__iLevel, 3))
			return false;
		if (!s.Read(__strCountry, 4))
			return false;
		if (!s.Read(__nPoint, 5))
			return false;
		if (!s.Read(__strPicture, 6))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_strHubID);
		json.SetField("m2", m_nHubUID);
		json.SetField("m3", m_iLevel);
		json.SetField("m4", m_strCountry);
		json.SetField("m5", m_nPoint);
		json.SetField("m6", m_strPicture);
    }
    /// <summary>
    /// Each key is read without a prior check. Numbers are cast to long or int, which drops any
    /// fraction.
    /// </summary>
    public override void Read(JSONObject json)
    {
		m_strHubID = json["m1"].str;
		m_nHubUID = (long)json["m2"].n;
		m_iLevel = (int)json["m3"].n;
		m_strCountry = json["m4"].str;
		m_nPoint = (long)json["m5"].n;
		m_strPicture = json["m6"].str;
    }
}
