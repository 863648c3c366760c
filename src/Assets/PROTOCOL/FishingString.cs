using UnityEngine;
using System;

/// <summary>
/// Wraps a single string, sent as tag 1 in the stream and under key m1 in JSON.
/// </summary>
public class FishingString : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __str;

    public FishingString()
    {
		__str = new BCryptString();
	}

	public string m_str
	{
		get { return __str.val; }
		set { __str.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// A null v throws. SetCrypt is re-run only when IsCrypt is set.
	/// </summary>
	public void Set(FishingString v)
	{
		__str.val = v.m_str;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__str.SetCrypt();
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__str, 1))
			return false;
		return true;
	}

	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__str, 1))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_str);
    }
    public override void Read(JSONObject json)
    {
		m_str = json["m1"].str;
    }
}
