/*
 * Holds the data for request packet 19, which is answered by FishingResFriendAccept and carries
 * one 64-bit value, the friend's UID. The value is written under binary tag 2 and under JSON key
 * m2.
 */
using UnityEngine;

public class FishingReqFriendAccept : BProtocolBase
{
	
	//======================================================
	// get/set
	//======================================================

	// 보낸 에너지 받기. (친구UID).
	private BCryptInt64 __nFriendHubUID;
	public long m_nFriendHubUID {
		get { return __nFriendHubUID.val; }
		set { __nFriendHubUID.val = value; }
	}

	//======================================================
	// 공용.
	//======================================================
	public FishingReqFriendAccept()
	{
		__nFriendHubUID = new BCryptInt64(); 
	}

	/**
	 * Req 패킷 번호.
	 */
	public static ushort PACKET_ID {
		// The paired response uses 20, this id plus one.
		get { return 19; }
	}

	/**
	 * 동일 프로토콜 응답 인스턴스 생성.
	 */
	public FishingResFriendAccept NewRes {
		get { return new FishingResFriendAccept(); }
	}
	
	/**
	 * Res 패킷용 Resfunc.
	 */
	public delegate void ResFunc(FishingResFriendAccept res);

	/**
	 * PacketID.
	 */
	public override ushort PacketID()
	{
		return FishingReqFriendAccept.PACKET_ID;
	}

	/**
	 * 값 심기.
	 */
	public void Set(FishingReqFriendAccept v)
	{
		__nFriendHubUID.val = v.m_nFriendHubUID;

		// The copy happens first, and SetCrypt runs only when the inherited flag is on.
		if( IsCrypt ) SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__nFriendHubUID.SetCrypt();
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
		// The only field goes out under tag 2, and tag 1 is not used by this request. Read must
		// use the same tag.
		if( false == s.Write(__nFriendHubUID, 2) ) return false; 
		return true;
	}
//=----
	/**
	 * Read.
	 */
	public override bool Read(BProtocolStreamRead s)
	{
		if( false == s.Read(__nFriendHubUID, 2) ) return false; 

		return true;
	}

	public override void Write(JSONObject json)
	{
		json.SetField("m2", m_nFriendHubUID);
	}
	public override void Read(JSONObject json)
	{
		// The JSON number is cast to long.
		m_nFriendHubUID = (long)json["m2"].n;
	}
}
