/*
 * Holds one world record entry: a fish id string and a float fish length, each in a BCrypt
 * wrapper. They are serialized with stream tags 1 and 2 or JSON keys "m1" and "m2".
 */
using UnityEngine;
using System;

public class FishingWorldRecord : BProtocolBase
{
    // 고정된 멤버변수는 _로 시작하면서 프로퍼티로 처리가 안됨.
    private BCryptString __strFishID;
    private BCryptFloat __fFishLen;

    public FishingWorldRecord()
    {
		__strFishID = new BCryptString();
		__fFishLen = new BCryptFloat();
	}

	public string m_strFishID
	{
		get { return __strFishID.val; }
		set { __strFishID.val = value; }
	}
	public float m_fFishLen
	{
		get { return __fFishLen.val; }
		set { __fFishLen.val = value; }
	}

	public override System.UInt16 PacketID() { return 0; }	// 프로토콜은 각 클래스내에서 선언하는 곳이 있을 수 있기 때문에 0으로 리턴

	/// <summary>
	/// Copies both values, then calls SetCrypt only when IsCrypt is on.
	/// </summary>
	public void Set(FishingWorldRecord v)
	{
		__strFishID.val = v.m_strFishID;
		__fFishLen.val = v.m_fFishLen;
		if(IsCrypt)
			SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();
		__strFishID.SetCrypt();
		__fFishLen.SetCrypt();
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write(__strFishID, 1))
			return false;
		if (!s.Write(__fFishLen, 2))
			return false;
		return true;
	}

	/// <summary>
	/// Returns false if either field fails. If the length read fails, the fish id has already been
	/// replaced.
	/// </summary>
	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read(__strFishID, 1))
			return false;
		if (!s.Read(__fFishLen, 2))
			return false;
		return true;
	}

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_strFishID);
		// The length is widened to double for JSON and cast back to float in Read.
		json.SetField("m2", (double)m_fFishLen);
    }
    public override void Read(JSONObject json)
    {
		m_strFishID = json["m1"].str;
		m_fFishLen = (float)json["m2"].n;
    }
}
