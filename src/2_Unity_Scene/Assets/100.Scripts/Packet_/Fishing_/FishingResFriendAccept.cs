/*
 * Holds the reply to request packet 19 under id 20. It carries a return code, where 0 means
 * success and -1 the DB failure, plus a level and two int values named as left login and left
 * energy send times. The four wrapped fields are copied by Set, receive SetCrypt, and serialize
 * under tags 1 to 4, in binary or as JSON keys m1 to m4.
 */
using UnityEngine;

public class FishingResFriendAccept : BProtocolBase
{
	
	//======================================================
	// 공용.
	//======================================================

	public const int ReturnCode_Success = 0;

	// DB 오류.
	public const int ReturnCode_Fail_DB = -1;


	//======================================================
	// get/set
	//======================================================
	private BCryptInt __iReturnCode;
	/// <summary>
	/// Holds the value that ReturnCode() reports. Compare it with ReturnCode_Success and
	/// ReturnCode_Fail_DB.
	/// </summary>
	public int m_iReturnCode {
		get { return __iReturnCode.val; }
		set { __iReturnCode.val = value; }
	}

	// 친구 레벨.
	private BCryptInt __iLevel;
	public int m_iLevel {
		get { return __iLevel.val; }
		set { __iLevel.val = value; }
	}

	/// <summary>
	/// Sent under tag 3 and key m3. The code gives no unit for either of the two left times.
	/// </summary>
	private BCryptInt __iLeftLoginTime;
	public int m_iLeftLoginTime {
		get { return __iLeftLoginTime.val; }
		set { __iLeftLoginTime.val = value; }
	}
	private BCryptInt __iLeftEnergySendTime;
	public int m_iLeftEnergySendTime {
		get { return __iLeftEnergySendTime.val; }
		set { __iLeftEnergySendTime.val = value; }
	}

	//======================================================
	// 공용.
	//======================================================
	public FishingResFriendAccept()
	{
		__iReturnCode = new BCryptInt(); 
		__iLevel = new BCryptInt(); 
		__iLeftLoginTime = new BCryptInt(); 
		__iLeftEnergySendTime = new BCryptInt(); 
	}

	/**
	 * Res 패킷 번호.
	 */
	public static ushort PACKET_ID {
		get { return 20; }
	}

	/**
	 * PacketID.
	 */
	public override ushort PacketID()
	{
		return FishingResFriendAccept.PACKET_ID;
	}
	/// <summary>
	/// Lets the base class see the result without knowing this class.
	/// </summary>
	public override int ReturnCode()
	{
		return m_iReturnCode;
	}

	/**
	 * 값 심기.
	 */
	public void Set(FishingResFriendAccept v)
	{
		__iReturnCode.val = v.m_iReturnCode;
		__iLevel.val = v.m_iLevel;
		__iLeftLoginTime.val = v.m_iLeftLoginTime;
		__iLeftEnergySendTime.val = v.m_iLeftEnergySendTime;

		// The copy happens first, and SetCrypt follows only when the inherited flag is on.
		if( IsCrypt ) SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__iLevel.SetCrypt();
		__iLeftLoginTime.SetCrypt();
		__iLeftEnergySendTime.SetCrypt();
	}

	//======================================================
	// 직렬.
	//======================================================
//=----
	/**
	 * Write.
	 */
	public override bool Write(BProtocolStreamWrite s)
	{
		// The tags run 1 to 4 with no gaps. Writing stops with false at the first field that
		// fails.
		if( false == s.Write(__iReturnCode, 1) ) return false; 
		if( false == s.Write(__iLevel, 2) ) return false; 
		if( false == s.Write(__iLeftLoginTime, 3) ) return false; 
		if( false == s.Write(__iLeftEnergySendTime, 4) ) return false; 
		return true;
	}
//=----
	/**
	 * Read.
	 */
	public override bool Read(BProtocolStreamRead s)
	{
		// Same order as Write. A failed read leaves the later fields unchanged.
		if( false == s.Read(__iReturnCode, 1) ) return false; 
		if( false == s.Read(__iLevel, 2) ) return false; 
		if( false == s.Read(__iLeftLoginTime, 3) ) return false; 
		if( false == s.Read(__iLeftEnergySendTime, 4) ) return false; 

		return true;
	}

	public override void Write(JSONObject json)
	{
		json.SetField("m1", m_iReturnCode);
		json.SetField("m2", m_iLevel);
		json.SetField("m3", m_iLeftLoginTime);
		json.SetField("m4", m_iLeftEnergySendTime);
	}
	public override void Read(JSONObject json)
	{
		// Each JSON number is cast to int, which drops any fraction.
		m_iReturnCode = (int)json["m1"].n;
		m_iLevel = (int)json["m2"].n;
		m_iLeftLoginTime = (int)json["m3"].n;
		m_iLeftEnergySendTime = (int)json["m4"].n;
	}
}
