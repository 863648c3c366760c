/*
 * Carries one cash-to-gold offer: an item id, a cash price, the gold it adds and the aqua size it
 * adds. It can travel through a binary protocol stream, where each field is numbered, or through a
 * JSON object with keys "m1" to "m4". Each value sits in a BCrypt wrapper built in the
 * constructor, and the public properties read and write that wrapper's val. Set copies another
 * offer, then calls SetCrypt only when IsCrypt is on for this object.
 */
using UnityEngine;
using System;

public class FishingCash2GoldInfo : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __strItemID;
    private BCryptFloat __fPriceCash;
    private BCryptInt __iAddGold;
    private BCryptInt __iAddAquaSize;

    /// <summary>
    /// All four wrappers are created here, so the properties, Set and both Read/Write pairs can
    /// assume the fields are not null.
    /// </summary>
    public FishingCash2GoldInfo()
    {
		__strItemID = new BCryptString();
		__fPriceCash = new BCryptFloat();
		__iAddGold = new BCryptInt();
		__iAddAquaSize = new BCryptInt();
	}

	public string m_strItemID
	{
		get { return __strItemID.val; }
		set { __strItemID.val = value; }
	}
	public float m_fPriceCash
	{
		get { return __fPriceCash.val; }
		set { __fPriceCash.val = value; }
	}
	public int m_iAddGold
	{
		get { return __iAddGold.val; }
		set { __iAddGold.val = value; }
	}
	public int m_iAddAquaSize
	{
		get { return __iAddAquaSize.val; }
		set { __iAddAquaSize.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	public void Set(FishingCash2GoldInfo v)
	{
		__strItemID.val = v.m_strItemID;
		__fPriceCash.val = v.m_fPriceCash;
		__iAddGold.val = v.m_iAddGold;
		__iAddAquaSize.val = v.m_iAddAquaSize;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__strItemID.SetCrypt();
		__fPriceCash.SetCrypt();
		__iAddGold.SetCrypt();
		__iAddAquaSize.SetCrypt();
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		// Fields go out in order with tags 1 to 4. The first failed write returns false, and the
		// fields after it are not written. Read must use the same tag for each field.
		if (!s.Write(__strItemID, 1))
			return false;
		if (!s.Write(__fPriceCash, 2))
			return false;
		if (!s.Write(__iAddGold, 3))
			return false;
		if (!s.Write(__iAddAquaSize, 4))
			return false;
		return true;
	}

	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__strItemID, 1))
			return false;
		if (!s.Read(__fPriceCash, 2))
			return false;
		if (!s.Read(__iAddGold, 3))
			return false;
		if (!s.Read(__iAddAquaSize, 4))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_strItemID);
		// The float price is widened to double for JSON, and Read narrows it back with a float
		// cast.
		json.SetField("m2", (double)m_fPriceCash);
		json.SetField("m3", m_iAddGold);
		json.SetField("m4", m_iAddAquaSize);
    }
    public override void Read(JSONObject json)
    {
		m_strItemID = json["m1"].str;
		m_fPriceCash = (float)json["m2"].n;
		m_iAddGold = (int)json["m3"].n;
		m_iAddAquaSize = (int)json["m4"].n;
    }
}
