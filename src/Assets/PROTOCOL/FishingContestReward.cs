/*
 * Describes one contest reward: an id, gold, cash, an item id and an item count, each stored in a
 * BCrypt wrapper behind an m_ property. Write and Read move the five fields through the protocol
 * stream in one fixed order with tags 1 to 5. The JSON pair uses keys "m1" to "m5" in the same
 * order. Set copies another reward and calls SetCrypt only when IsCrypt is on for this object.
 */
using UnityEngine;
using System;

public class FishingContestReward : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __strID;
    private BCryptInt __iGold;
    private BCryptInt __iCash;
    private BCryptString __strItemID;
    private BCryptInt __iItemCount;

    public FishingContestReward()
    {
		__strID = new BCryptString();
		__iGold = new BCryptInt();
		__iCash = new BCryptInt();
		__strItemID = new BCryptString();
		__iItemCount = new BCryptInt();
	}

	public string m_strID
	{
		get { return __strID.val; }
		set { __strID.val = value; }
	}
	public int m_iGold
	{
		get { return __iGold.val; }
		set { __iGold.val = value; }
	}
	public int m_iCash
	{
		get { return __iCash.val; }
		set { __iCash.val = value; }
	}
	public string m_strItemID
	{
		get { return __strItemID.val; }
		set { __strItemID.val = value; }
	}
	public int m_iItemCount
	{
		get { return __iItemCount.val; }
		set { __iItemCount.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// Copies field by field. SetCrypt comes after all five assignments, so it acts on the new
	/// values.
	/// </summary>
	public void Set(FishingContestReward v)
	{
		__strID.val = v.m_strID;
		__iGold.val = v.m_iGold;
		__iCash.val = v.m_iCash;
		__strItemID.val = v.m_strItemID;
		__iItemCount.val = v.m_iItemCount;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__strID.SetCrypt();
		__iGold.SetCrypt();
		__iCash.SetCrypt();
		__strItemID.SetCrypt();
		__iItemCount.SetCrypt();
	}
	/// <summary>
	/// Returns false as soon as one field fails, so a false result can mean a partly written
	/// record.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__strID, 1))
			return false;
		if (!s.Write(__iGold, 2))
			return false;
		if (!s.Write(__iCash, 3))
			return false;
		if (!s.Write(__strItemID, 4))
			return false;
		if (!s.Write(__iItemCount, 5))
			return false;
		return true;
	}

	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__strID, 1))
			return false;
		if (!s.Read(__iGold, 2))
			return false;
		if (!s.Read(__iCash, 3))
			return false;
		if (!s.Read(__strItemID, 4))
			return false;
		if (!s.Read(__iItemCount, 5))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_strID);
		json.SetField("m2", m_iGold);
		json.SetField("m3", m_iCash);
		json.SetField("m4", m_strItemID);
		json.SetField("m5", m_iItemCount);
    }
    public override void Read(JSONObject json)
    {
		m_strID = json["m1"].str;
		// Gold, cash and count come back from JSON as numbers cast to int, which drops any
		// fractional part.
		m_iGold = (int)json["m2"].n;
		m_iCash = (int)json["m3"].n;
		m_strItemID = json["m4"].str;
		m_iItemCount = (int)json["m5"].n;
    }
}
