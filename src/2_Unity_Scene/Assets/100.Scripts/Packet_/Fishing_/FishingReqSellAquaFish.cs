/*
 * Holds the data for request packet 25, which is answered by FishingResSellAquaFish and carries an
 * aquarium fish UID, an aquarium asset ID and a flag for selling only the largest fish. The three
 * wrapped values are copied by Set and get SetCrypt in the same order, then are serialized under
 * tags 3, 4 and 5, in binary or as JSON keys m3 to m5.
 */
using UnityEngine;

public class FishingReqSellAquaFish : BProtocolBase
{
	
	//======================================================
	// get/set
	//======================================================

	// 컨텐츠>수족관 물고기 고유 문자
	private BCryptInt64 __nAquaFishUID;
	public long m_nAquaFishUID {
		get { return __nAquaFishUID.val; }
		set { __nAquaFishUID.val = value; }
	}

	// 컨테츠>수족관 asset id
	private BCryptString __strAquaID;
	public string m_strAquaID {
		get { return __strAquaID.val; }
		set { __strAquaID.val = value; }
	}

	// 최대 크기 물고기만 판매
	private BCryptBool __bSellMaxFishOnly;
	public bool m_bSellMaxFishOnly {
		get { return __bSellMaxFishOnly.val; }
		set { __bSellMaxFishOnly.val = value; }
	}

	//======================================================
	// 공용.
	//======================================================
	public FishingReqSellAquaFish()
	{
		__nAquaFishUID = new BCryptInt64(); 
		__strAquaID = new BCryptString(); 
		__bSellMaxFishOnly = new BCryptBool(); 
	}

	/**
	 * Req 패킷 번호.
	 */
	public static ushort PACKET_ID {
		// The paired response uses 26, this id plus one.
		get { return 25; }
	}

	/**
	 * 동일 프로토콜 응답 인스턴스 생성.
	 */
	public FishingResSellAquaFish NewRes {
		get { return new FishingResSellAquaFish(); }
	}
	
	/**
	 * Res 패킷용 Resfunc.
	 */
	public delegate void ResFunc(FishingResSellAquaFish res);

	/**
	 * PacketID.
	 */
	public override ushort PacketID()
	{
		return FishingReqSellAquaFish.PACKET_ID;
	}

	/**
	 * 값 심기.
	 */
	public void Set(FishingReqSellAquaFish v)
	{
		__nAquaFishUID.val = v.m_nAquaFishUID;
		__strAquaID.val = v.m_strAquaID;
		__bSellMaxFishOnly.val = v.m_bSellMaxFishOnly;

		// SetCrypt is applied only when the inherited IsCrypt flag is on, after all three values
		// have been copied.
		if( IsCrypt ) SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__nAquaFishUID.SetCrypt();
		__strAquaID.SetCrypt();
		__bSellMaxFishOnly.SetCrypt();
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
		// Tags start at 3, so tags 1 and 2 are unused here. Writing stops with false at the first
		// field that fails.
		if( false == s.Write(__nAquaFishUID, 3) ) return false; 
		if( false == s.Write(__strAquaID, 4) ) return false; 
		if( false == s.Write(__bSellMaxFishOnly, 5) ) return false; 
		return true;
	}
//=----
	/**
	 * Read.
	 */
	public override bool Read(BProtocolStreamRead s)
	{
		// The order and tags must match Write exactly. A failure leaves the later fields
		// unchanged.
		if( false == s.Read(__nAquaFishUID, 3) ) return false; 
		if( false == s.Read(__strAquaID, 4) ) return false; 
		if( false == s.Read(__bSellMaxFishOnly, 5) ) return false; 

		return true;
	}

	public override void Write(JSONObject json)
	{
		json.SetField("m3", m_nAquaFishUID);
		json.SetField("m4", m_strAquaID);
		json.SetField("m5", m_bSellMaxFishOnly);
	}
	public override void Read(JSONObject json)
	{
		// The UID comes from the node's number and is cast to long, while the flag comes from the
		// b value.
		m_nAquaFishUID = (long)json["m3"].n;
		m_strAquaID = json["m4"].str;
		m_bSellMaxFishOnly = json["m5"].b;
	}
}
