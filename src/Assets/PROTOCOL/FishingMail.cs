/*
 * Represents one mail entry. It holds a 64-bit mail UID, name, contents, an attached item id with
 * an attribute string and count, a date string, a create type, the sender's hub UID and a detail
 * string. Each of the ten values sits in a BCrypt wrapper behind an m_ property. Write and Read
 * carry them through the protocol stream with tags 1 to 10 in one order. The JSON methods use keys
 * "m1" to "m10" with the same numbering. Set copies another mail and then calls SetCrypt if
 * IsCrypt is on for this object.
 */
using UnityEngine;
using System;

public class FishingMail : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    public const int CreateType_Normal = 0;
    public const int CreateType_FriendEnergy = 1;

    private BCryptInt64 __nMailUID;
    private BCryptString __strName;
    private BCryptString __strContents;
    private BCryptString __strItemID;
    private BCryptString __strItemAttr;
    private BCryptInt __iItemCount;
    private BCryptString __strDate;
    private BCryptInt __iCreateType;
    private BCryptInt64 __nFromHubUID;
    private BCryptString __strDetail;

    /// <summary>
    /// All ten wrappers are built here, so later calls never meet a null field.
    /// </summary>
    public FishingMail()
    {
		__nMailUID = new BCryptInt64();
		__strName = new BCryptString();
		__strContents = new BCryptString();
		__strItemID = new BCryptString();
		__strItemAttr = new BCryptString();
		__iItemCount = new BCryptInt();
		__strDate = new BCryptString();
		__iCreateType = new BCryptInt();
		__nFromHubUID = new BCryptInt64();
		__strDetail = new BCryptString();
	}

	public long m_nMailUID
	{
		get { return __nMailUID.val; }
		set { __nMailUID.val = value; }
	}
	public string m_strName
	{
		get { return __strName.val; }
		set { __strName.val = value; }
	}
	public string m_strContents
	{
		get { return __strContents.val; }
		set { __strContents.val = value; }
	}
	public string m_strItemID
	{
		get { return __strItemID.val; }
		set { __strItemID.val = value; }
	}
	public string m_strItemAttr
	{
		get { return __strItemAttr.val; }
		set { __strItemAttr.val = value; }
	}
	public int m_iItemCount
	{
		get { return __iItemCount.val; }
		set { __iItemCount.val = value; }
	}
	public string m_strDate
	{
		get { return __strDate.val; }
		set { __strDate.val = value; }
	}
	public int m_iCreateType
	{
		get { return __iCreateType.val; }
		set { __iCreateType.val = value; }
	}
	public long m_nFromHubUID
	{
		get { return __nFromHubUID.val; }
		set { __nFromHubUID.val = value; }
	}
	public string m_strDetail
	{
		get { return __strDetail.val; }
		set { __strDetail.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// The assignments run before SetCrypt so the crypt step works on the copied values. It is
	/// skipped when IsCrypt is off.
	/// </summary>
	public void Set(FishingMail v)
	{
		__nMailUID.val = v.m_nMailUID;
		__strName.val = v.m_strName;
		__strContents.val = v.m_strContents;
		__strItemID.val = v.m_strItemID;
		__strItemAttr.val = v.m_strItemAttr;
		__iItemCount.val = v.m_iItemCount;
		__strDate.val = v.m_strDate;
		__iCreateType.val = v.m_iCreateType;
		__nFromHubUID.val = v.m_nFromHubUID;
		__strDetail.val = v.m_strDetail;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__nMailUID.SetCrypt();
		__strName.SetCrypt();
		__strContents.SetCrypt();
		__strItemID.SetCrypt();
		__strItemAttr.SetCrypt();
		__iItemCount.SetCrypt();
		__strDate.SetCrypt();
		__iCreateType.SetCrypt();
		__nFromHubUID.SetCrypt();
		__strDetail.SetCrypt();
	}
	/// <summary>
	/// Each field goes out with its tag, and Read uses the same tag for the same field. A new field
	/// needs the next free tag (11) in both methods.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__nMailUID, 1))
			return false;
		if (!s.Write(__strName, 2))
			return false;
		if (!s.Write(__strContents, 3))
			return false;
		if (!s.Write(__strItemID, 4))
			return false;
		if (!s.Write(__strItemAttr, 5))
			return false;
		if (!s.Write(__iItemCount, 6))
			return false;
		if (!s.Write(__strDate, 7))
			return false;
		if (!s.Write(__iCreateType, 8))
			return false;
		if (!s.Write(__nFromHubUID, 9))
			return false;
		if (!s.Write(__strDetail, 10))
			return false;
		return true;
	}

	/// <summary>
	/// Returns false at the first failed field, and fields read before it are already overwritten.
	/// </summary>
	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__nMailUID, 1))
			return false;
		if (!s.Read(__strName, 2))
			return false;
		if (!s.Read(__strContents, 3))
			return false;
		if (!s.Read(__strItemID, 4))
			return false;
		if (!s.Read(__strItemAttr, 5))
			return false;
		if (!s.Read(__iItemCount, 6))
			return false;
		if (!s.Read(__strDate, 7))
			return false;
		if (!s.Read(__iCreateType, 8))
			return false;
		if (!s.Read(__nFromHubUID, 9))
			return false;
		if (!s.Read(__strDetail, 10))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		// The long UIDs are passed to SetField as they are, and Read brings them back with a cast
		// from the JSON number.
		json.SetField("m1", m_nMailUID);
		json.SetField("m2", m_strName);
		json.SetField("m3", m_strContents);
		json.SetField("m4", m_strItemID);
		json.SetField("m5", m_strItemAttr);
		json.SetField("m6", m_iItemCount);
		json.SetField("m7", m_strDate);
		json.SetField("m8", m_iCreateType);
		json.SetField("m9", m_nFromHubUID);
		json.SetField("m10", m_strDetail);
    }
    public override void Read(JSONObject json)
    {
		// The cast to long drops any fraction of the JSON number.
		m_nMailUID = (long)json["m1"].n;
		m_strName = json["m2"].str;
		m_strContents = json["m3"].str;
		m_strItemID = json["m4"].str;
		m_strItemAttr = json["m5"].str;
		m_iItemCount = (int)json["m6"].n;
		m_strDate = json["m7"].str;
		m_iCreateType = (int)json["m8"].n;
		m_nFromHubUID = (long)json["m9"].n;
		m_strDetail = json["m10"].str;
    }
}
