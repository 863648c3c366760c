/*
 * Holds the reply to request packet 7 under id 8: a return code, the cash, item, gold, experience
 * and item count granted, the UIDs of an aquarium fish and an item, and the contest timeover and
 * new mail flags. The return code is compared with the constants declared at the top, where 0
 * means success and failures are negative, and the ReturnCode override passes it to the base. As
 * in the request, the values sit in wrappers that are copied by Set, receive SetCrypt, and are
 * serialized in one fixed tag order shared by the binary and JSON forms.
 */
using UnityEngine;

public class FishingResFishReward : BProtocolBase
{
	
	//======================================================
	// 공용.
	//======================================================

	public const int ReturnCode_Success = 0;

	// 로그인 안됨.
	public const int ReturnCode_Fail_NotLogin = -1;
	// FishID가 잘못됨.
	public const int ReturnCode_Fail_FishID = -2;
	/// <summary>
	/// Code -3 sits after -1 for not logged in and -2 for a bad FishID.
	/// </summary>
	public const int ReturnCode_Fail_DB = -3;


	//======================================================
	// get/set
	//======================================================
	private BCryptInt __iReturnCode;
	/// <summary>
	/// Holds 0 on success or one of the negative constants above; m_iReturnCode, ReturnCode() and
	/// JSON key m1 all read this same wrapper.
	/// </summary>
	public int m_iReturnCode {
		get { return __iReturnCode.val; }
		set { __iReturnCode.val = value; }
	}

	// 지급된 캐시
	private BCryptInt __iCash;
	public int m_iCash {
		get { return __iCash.val; }
		set { __iCash.val = value; }
	}
	
	/// <summary>
	/// Sent under tag 10 (JSON key m10), between the cash at 8 and the gold at 12.
	/// </summary>
	private BCryptString __strItemID;
	public string m_strItemID {
		get { return __strItemID.val; }
		set { __strItemID.val = value; }
	}

	// 보상 
	private BCryptInt __iGold;
	public int m_iGold {
		get { return __iGold.val; }
		set { __iGold.val = value; }
	}
	private BCryptInt __iExp;
	public int m_iExp {
		get { return __iExp.val; }
		set { __iExp.val = value; }
	}

	private BCryptInt __iItemCount;
	public int m_iItemCount {
		get { return __iItemCount.val; }
		set { __iItemCount.val = value; }
	}

	/// <summary>
	/// The 64-bit UIDs use BCryptInt64 and go out under tags 15 and 16.
	/// </summary>
	private BCryptInt64 __nAquaFishUID;
	public long m_nAquaFishUID {
		get { return __nAquaFishUID.val; }
		set { __nAquaFishUID.val = value; }
	}
	private BCryptInt64 __nItemUID;
	public long m_nItemUID {
		get { return __nItemUID.val; }
		set { __nItemUID.val = value; }
	}

	// 컨테스트 타임오버 여부
	private BCryptBool __bContestTimeover;
	/// <summary>
	/// Sent under tag 26; tags 17 to 25 are not used by this response.
	/// </summary>
	public bool m_bContestTimeover {
		get { return __bContestTimeover.val; }
		set { __bContestTimeover.val = value; }
	}

	// 새로운 메일의 존재여부
	private BCryptBool __bNewMail;
	public bool m_bNewMail {
		get { return __bNewMail.val; }
		set { __bNewMail.val = value; }
	}

	//======================================================
	// 공용.
	//======================================================
	public FishingResFishReward()
	{
		__iReturnCode = new BCryptInt(); 
		__iCash = new BCryptInt(); 
		__strItemID = new BCryptString(); 
		__iGold = new BCryptInt(); 
		__iExp = new BCryptInt(); 
		__iItemCount = new BCryptInt(); 
		__nAquaFishUID = new BCryptInt64(); 
		__nItemUID = new BCryptInt64(); 
		__bContestTimeover = new BCryptBool(); 
		__bNewMail = new BCryptBool(); 
	}

	/**
	 * Res 패킷 번호.
	 */
	public static ushort PACKET_ID {
		get { return 8; }
	}

	/**
	 * PacketID.
	 */
	public override ushort PacketID()
	{
		return FishingResFishReward.PACKET_ID;
	}
	/// <summary>
	/// Exposes the wrapped code to the base class through the override.
	/// </summary>
	public override int ReturnCode()
	{
		return m_iReturnCode;
	}

	/**
	 * 값 심기.
	 */
	public void Set(FishingResFishReward v)
	{
		__iReturnCode.val = v.m_iReturnCode;
		__iCash.val = v.m_iCash;
		__strItemID.val = v.m_strItemID;
		__iGold.val = v.m_iGold;
		__iExp.val = v.m_iExp;
		__iItemCount.val = v.m_iItemCount;
		__nAquaFishUID.val = v.m_nAquaFishUID;
		__nItemUID.val = v.m_nItemUID;
		__bContestTimeover.val = v.m_bContestTimeover;
		__bNewMail.val = v.m_bNewMail;

		// The SetCrypt pass runs only when IsCrypt is set, after all ten fields have been copied.
		if( IsCrypt ) SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__iCash.SetCrypt();
		__strItemID.SetCrypt();
		__iGold.SetCrypt();
		__iExp.SetCrypt();
		__iItemCount.SetCrypt();
		__nAquaFishUID.SetCrypt();
		__nItemUID.SetCrypt();
		__bContestTimeover.SetCrypt();
		__bNewMail.SetCrypt();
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
		// Fields go out in ascending tag order: 1, 8, 10, 12 to 16, 26 and 27. The first failure
		// returns false.
		if( false == s.Write(__iReturnCode, 1) ) return false; 
		if( false == s.Write(__iCash, 8) ) return false; 
		if( false == s.Write(__strItemID, 10) ) return false; 
		if( false == s.Write(__iGold, 12) ) return false; 
		if( false == s.Write(__iExp, 13) ) return false; 
		if( false == s.Write(__iItemCount, 14) ) return false; 
		if( false == s.Write(__nAquaFishUID, 15) ) return false; 
		if( false == s.Write(__nItemUID, 16) ) return false; 
		if( false == s.Write(__bContestTimeover, 26) ) return false; 
		if( false == s.Write(__bNewMail, 27) ) return false; 
		return true;
	}
//=----
	/**
	 * Read.
	 */
	public override bool Read(BProtocolStreamRead s)
	{
		// The order matches Write. If it stops early, the remaining fields keep the values they
		// held before.
		if( false == s.Read(__iReturnCode, 1) ) return false; 
		if( false == s.Read(__iCash, 8) ) return false; 
		if( false == s.Read(__strItemID, 10) ) return false; 
		if( false == s.Read(__iGold, 12) ) return false; 
		if( false == s.Read(__iExp, 13) ) return false; 
		if( false == s.Read(__iItemCount, 14) ) return false; 
		if( false == s.Read(__nAquaFishUID, 15) ) return false; 
		if( false == s.Read(__nItemUID, 16) ) return false; 
		if( false == s.Read(__bContestTimeover, 26) ) return false; 
		if( false == s.Read(__bNewMail, 27) ) return false; 

		return true;
	}

	public override void Write(JSONObject json)
	{
		// Each JSON key repeats the binary tag; for example, the new mail flag at tag 27 is
		// written as m27.
		json.SetField("m1", m_iReturnCode);
		json.SetField("m8", m_iCash);
		json.SetField("m10", m_strItemID);
		json.SetField("m12", m_iGold);
		json.SetField("m13", m_iExp);
		json.SetField("m14", m_iItemCount);
		json.SetField("m15", m_nAquaFishUID);
		json.SetField("m16", m_nItemUID);
		json.SetField("m26", m_bContestTimeover);
		json.SetField("m27", m_bNewMail);
	}
	public override void Read(JSONObject json)
	{
		m_iReturnCode = (int)json["m1"].n;
		m_iCash = (int)json["m8"].n;
		m_strItemID = json["m10"].str;
		m_iGold = (int)json["m12"].n;
		m_iExp = (int)json["m13"].n;
		m_iItemCount = (int)json["m14"].n;
		// Both UIDs are cast from the node's number to long.
		m_nAquaFishUID = (long)json["m15"].n;
		m_nItemUID = (long)json["m16"].n;
		m_bContestTimeover = json["m26"].b;
		m_bNewMail = json["m27"].b;
	}
}
