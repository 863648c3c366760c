/*
 * Holds one contest ranking row: rank, a float score, hub UID, hub id, country, level and a
 * picture string. The seven values live in BCrypt wrappers reached through the m_ properties.
 * There are two serialized forms: a binary stream with field tags 1 to 7, and a JSON object with
 * keys "m1" to "m7". Each field's stream tag and JSON key suffix use the same number. Set copies
 * another row and re-runs SetCrypt when IsCrypt is on for this row.
 */
using UnityEngine;
using System;

public class FishingContestRankData : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptInt __iRank;
    private BCryptFloat __fValue;
    private BCryptInt64 __nHubUID;
    private BCryptString __strHubID;
    private BCryptString __strCountry;
    private BCryptInt __iLevel;
    private BCryptString __strPicture;

    /// <summary>
    /// Every wrapper must exist before any property, Set or Read touches it, which is why all seven
    /// are built here.
    /// </summary>
    public FishingContestRankData()
    {
		__iRank = new BCryptInt();
		__fValue = new BCryptFloat();
		__nHubUID = new BCryptInt64();
		__strHubID = new BCryptString();
		__strCountry = new BCryptString();
		__iLevel = new BCryptInt();
		__strPicture = new BCryptString();
	}

	public int m_iRank
	{
		get { return __iRank.val; }
		set { __iRank.val = value; }
	}
	public float m_fValue
	{
		get { return __fValue.val; }
		set { __fValue.val = value; }
	}
	public long m_nHubUID
	{
		get { return __nHubUID.val; }
		set { __nHubUID.val = value; }
	}
	public string m_strHubID
	{
		get { return __strHubID.val; }
		set { __strHubID.val = value; }
	}
	public string m_strCountry
	{
		get { return __strCountry.val; }
		set { __strCountry.val = value; }
	}
	public int m_iLevel
	{
		get { return __iLevel.val; }
		set { __iLevel.val = value; }
	}
	public string m_strPicture
	{
		get { return __strPicture.val; }
		set { __strPicture.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// Values are taken from v through its properties, so v must already be constructed. Only v's
	/// getters are called, so v is not changed.
	/// </summary>
	public void Set(FishingContestRankData v)
	{
		__iRank.val = v.m_iRank;
		__fValue.val = v.m_fValue;
		__nHubUID.val = v.m_nHubUID;
		__strHubID.val = v.m_strHubID;
		__strCountry.val = v.m_strCountry;
		__iLevel.val = v.m_iLevel;
		__strPicture.val = v.m_strPicture;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		// The base class step runs first, then each field's wrapper. A field added later needs its
		// own SetCrypt line here, or it is left out of this step.
		base.SetCrypt();
		__iRank.SetCrypt();
		__fValue.SetCrypt();
		__nHubUID.SetCrypt();
		__strHubID.SetCrypt();
		__strCountry.SetCrypt();
		__iLevel.SetCrypt();
		__strPicture.SetCrypt();
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__iRank, 1))
			return false;
		if (!s.Write(__fValue, 2))
			return false;
		if (!s.Write(__nHubUID, 3))
			return false;
		if (!s.Write(__strHubID, 4))
			return false;
		if (!s.Write(__strCountry, 5))
			return false;
		if (!s.Write(__iLevel, 6))
			return false;
		if (!s.Write(__strPicture, 7))
			return false;
		return true;
	}

	public override bool Read(BProtocolStreamRead s)
	{
		// Reading stops at the first failure and returns false. Fields read before that point are
		// already overwritten with the new values.
		if (!s.Read(__iRank, 1))
			return false;
		if (!s.Read(__fValue, 2))
			return false;
		if (!s.Read(__nHubUID, 3))
			return false;
		if (!s.Read(__strHubID, 4))
			return false;
		if (!s.Read(__strCountry, 5))
			return false;
		if (!s.Read(__iLevel, 6))
			return false;
		if (!s.Read(__strPicture, 7))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_iRank);
		json.SetField("m2", (double)m_fValue);
		json.SetField("m3", m_nHubUID);
		json.SetField("m4", m_strHubID);
		json.SetField("m5", m_strCountry);
		json.SetField("m6", m_iLevel);
		json.SetField("m7", m_strPicture);
    }
    public override void Read(JSONObject json)
    {
		// Casting the JSON number to int drops any fraction, so 3.7 becomes 3.
		m_iRank = (int)json["m1"].n;
		m_fValue = (float)json["m2"].n;
		m_nHubUID = (long)json["m3"].n;
		m_strHubID = json["m4"].str;
		m_strCountry = json["m5"].str;
		m_iLevel = (int)json["m6"].n;
		m_strPicture = json["m7"].str;
    }
}
