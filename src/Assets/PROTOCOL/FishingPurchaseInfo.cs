/*
 * Records one purchase offer: an item id, a float price and the cash it adds. The values sit in
 * BCrypt wrappers behind m_ properties. They are serialized with stream tags 1 to 3 or JSON keys
 * "m1" to "m3".
 */
using UnityEngine;
using System;

public class FishingPurchaseInfo : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __strItemID;
    private BCryptFloat __fPrice;
    private BCryptInt __iAddCash;

    public FishingPurchaseInfo()
    {
		__strItemID = new BCryptString();
		__fPrice = new BCryptFloat();
		__iAddCash = new BCryptInt();
	}

	public string m_strItemID
	{
		get { return __strItemID.val; }
		set { __strItemID.val = value; }
	}
	public float m_fPrice
	{
		get { return __fPrice.val; }
		set { __fPrice.val = value; }
	}
	public int m_iAddCash
	{
		get { return __iAddCash.val; }
		set { __iAddCash.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// Copies all three values, then re-runs SetCrypt if IsCrypt is set on this object.
	/// </summary>
	public void Set(FishingPurchaseInfo v)
	{
		__strItemID.val = v.m_strItemID;
		__fPrice.val = v.m_fPrice;
		__iAddCash.val = v.m_iAddCash;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__strItemID.SetCrypt();
		__fPrice.SetCrypt();
		__iAddCash.SetCrypt();
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__strItemID, 1))
			return false;
		if (!s.Write(__fPrice, 2))
			return false;
		if (!s.Write(__iAddCash, 3))
			return false;
		return true;
	}

	/// <summary>
	/// Stops at the first failed field and returns false, leaving earlier fields already replaced.
	/// </summary>
	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__strItemID, 1))
			return false;
		if (!s.Read(__fPrice, 2))
			return false;
		if (!s.Read(__iAddCash, 3))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_strItemID);
		// The float price is widened to double for JSON, and Read narrows it back with a float
		// cast.
		json.SetField("m2", (double)m_fPrice);
		json.SetField("m3", m_iAddCash);
    }
    public override void Read(JSONObject json)
    {
		m_strItemID = json["m1"].str;
		m_fPrice = (float)json["m2"].n;
		m_iAddCash = (int)json["m3"].n;
    }
}
