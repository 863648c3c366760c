/*
 * Holds the data for request packet 7, which is answered by FishingResFishReward: the caught
 * fish's identity and size, the level and fight time, map, contest and aquarium targets, reward
 * amounts, stamp flags, booster and grade. Each value lives in a wrapper object whose val the
 * matching public property reads and writes, so the constructor must build every wrapper before
 * any property is used. Set copies another instance field by field and then calls SetCrypt when
 * the inherited IsCrypt flag is on. The binary Write and Read walk the 21 fields in one fixed
 * order with numeric tags, and the JSON pair uses those tags as keys prefixed with m.
 */
using UnityEngine;

public class FishingReqFishReward : BProtocolBase
{
	
	//======================================================
	// get/set
	//======================================================

	// 낚인 물고기 고유 문자.
	private BCryptString __strFishCacheID;
	/// <summary>
	/// Like every property here, this only forwards to the wrapper's val, so it throws
	/// NullReferenceException if the constructor has not yet created the wrapper.
	/// </summary>
	public string m_strFishCacheID {
		get { return __strFishCacheID.val; }
		set { __strFishCacheID.val = value; }
	}

	// 플레이어 레벨 (낚인 당시).
	private BCryptInt __iLevel;
	public int m_iLevel {
		get { return __iLevel.val; }
		set { __iLevel.val = value; }
	}

	// 물고기와 싸운 시간.
	private BCryptFloat __fFightingTime;
	/// <summary>
	/// Stored as a float and sent under tag 5; tags 3 and 4 are not used by this class.
	/// </summary>
	public float m_fFightingTime {
		get { return __fFightingTime.val; }
		set { __fFightingTime.val = value; }
	}

	// Fish Resource ID.
	private BCryptString __strFishID;
	/// <summary>
	/// Sent under tag 8 (JSON key m8); tags 6 and 7 are not used, so this comes right after the
	/// fight time on the wire.
	/// </summary>
	public string m_strFishID {
		get { return __strFishID.val; }
		set { __strFishID.val = value; }
	}

	// 낚인 물고기 길이(cm).
	private BCryptFloat __fFishLength;
	public float m_fFishLength {
		get { return __fFishLength.val; }
		set { __fFishLength.val = value; }
	}

	// 보상 골드.
	private BCryptInt __iAddGold;
	public int m_iAddGold {
		get { return __iAddGold.val; }
		set { __iAddGold.val = value; }
	}

	// 보상 아이템 ID.
	private BCryptString __strAddItemID;
	/// <summary>
	/// Sent under tag 12; tag 11 is skipped between the gold at 10 and this item ID.
	/// </summary>
	public string m_strAddItemID {
		get { return __strAddItemID.val; }
		set { __strAddItemID.val = value; }
	}

	// 보상 경험치.
	private BCryptInt __iAddExp;
	public int m_iAddExp {
		get { return __iAddExp.val; }
		set { __iAddExp.val = value; }
	}

	// 보상 캐시.
	private BCryptInt __iAddCash;
	public int m_iAddCash {
		get { return __iAddCash.val; }
		set { __iAddCash.val = value; }
	}

	// 낚인 어종 고유 포인트.
	private BCryptFloat __fFishPoint;
	public float m_fFishPoint {
		get { return __fFishPoint.val; }
		set { __fFishPoint.val = value; }
	}

	// 낚시 맵 아이디.
	private BCryptString __strMapID;
	public string m_strMapID {
		get { return __strMapID.val; }
		set { __strMapID.val = value; }
	}

	// 매직 콘테스트 아이디.
	private BCryptString __strContestID;
	public string m_strContestID {
		get { return __strContestID.val; }
		set { __strContestID.val = value; }
	}

	// 컨텐츠 > 수족관 에셋 ID.
	private BCryptString __strAquariumID;
	public string m_strAquariumID {
		get { return __strAquariumID.val; }
		set { __strAquariumID.val = value; }
	}

	// 컨텐츠 > 수족관 마릿수.
	private BCryptInt __iAquariumMaxSize;
	public int m_iAquariumMaxSize {
		get { return __iAquariumMaxSize.val; }
		set { __iAquariumMaxSize.val = value; }
	}

	// 도장 > 보스.
	private BCryptBool __bStampBoss;
	public bool m_bStampBoss {
		get { return __bStampBoss.val; }
		set { __bStampBoss.val = value; }
	}

	// 도장 > 특별.
	private BCryptBool __bStampSpecial;
	public bool m_bStampSpecial {
		get { return __bStampSpecial.val; }
		set { __bStampSpecial.val = value; }
	}

	// 도장 > 대물.
	private BCryptBool __bStampBigFish;
	public bool m_bStampBigFish {
		get { return __bStampBigFish.val; }
		set { __bStampBigFish.val = value; }
	}

	// 도장 > 신기록.
	private BCryptBool __bStampNewRecord;
	public bool m_bStampNewRecord {
		get { return __bStampNewRecord.val; }
		set { __bStampNewRecord.val = value; }
	}

	// 도장 > 신어종.
	private BCryptBool __bStampNewFish;
	public bool m_bStampNewFish {
		get { return __bStampNewFish.val; }
		set { __bStampNewFish.val = value; }
	}

	/// <summary>
	/// Sent under tag 25 and JSON key m25, after the five stamp flags at tags 20 to 24.
	/// </summary>
	private BCryptBool __bBoosterGold;
	public bool m_bBoosterGold {
		get { return __bBoosterGold.val; }
		set { __bBoosterGold.val = value; }
	}

	/// <summary>
	/// The last field in every serializer, under tag 26 and JSON key m26.
	/// </summary>
	private BCryptInt __iFishGrade;
	public int m_iFishGrade {
		get { return __iFishGrade.val; }
		set { __iFishGrade.val = value; }
	}

	//======================================================
	// 공용.
	//======================================================
		public FishingReqFishReward()
	{
		// The order of creation here has no effect on the wire; only the order in Write and Read
		// matters. A new field needs a line here, in Set, in SetCrypt and in all four serializers.
		__strFishCacheID = new BCryptString(); 
		__iLevel = new BCryptInt(); 
		__fFightingTime = new BCryptFloat(); 
		__strFishID = new BCryptString(); 
		__fFishLength = new BCryptFloat(); 
		__iAddGold = new BCryptInt(); 
		__strAddItemID = new BCryptString(); 
		__iAddExp = new BCryptInt(); 
		__iAddCash = new BCryptInt(); 
		__fFishPoint = new BCryptFloat(); 
		__strMapID = new BCryptString(); 
		__strContestID = new BCryptString(); 
		__strAquariumID = new BCryptString(); 
		__iAquariumMaxSize = new BCryptInt(); 
		__bStampBoss = new BCryptBool(); 
		__bStampSpecial = new BCryptBool(); 
		__bStampBigFish = new BCryptBool(); 
		__bStampNewRecord = new BCryptBool(); 
		__bStampNewFish = new BCryptBool(); 
		__bBoosterGold = new BCryptBool(); 
		__iFishGrade = new BCryptInt(); 
	}

	/**
	 * Req 패킷 번호.
	 */
	public static ushort PACKET_ID {
		// The paired response, FishingResFishReward, uses 8, which is this id plus one.
		get { return 7; }
	}

	/**
	 * 동일 프로토콜 응답 인스턴스 생성.
	 */
	public FishingResFishReward NewRes {
		// A new, empty response is built on each access; nothing is cached, so two reads give two
		// separate objects.
		get { return new FishingResFishReward(); }
	}
	
	/**
	 * Res 패킷용 Resfunc.
	 */
	public delegate void ResFunc(FishingResFishReward res);

	/**
	 * PacketID.
	 */
	public override ushort PacketID()
	{
		// Returns the static id so that the instance value and the type value cannot differ.
		return FishingReqFishReward.PACKET_ID;
	}

	/**
	 * 값 심기.
	 */
	public void Set(FishingReqFishReward v)
	{
		// The values are read through v's public getters, so v must not be null. Passing this
		// instance itself just writes each value back unchanged.
		__strFishCacheID.val = v.m_strFishCacheID;
		__iLevel.val = v.m_iLevel;
		__fFightingTime.val = v.m_fFightingTime;
		__strFishID.val = v.m_strFishID;
		__fFishLength.val = v.m_fFishLength;
		__iAddGold.val = v.m_iAddGold;
		__strAddItemID.val = v.m_strAddItemID;
		__iAddExp.val = v.m_iAddExp;
		__iAddCash.val = v.m_iAddCash;
		__fFishPoint.val = v.m_fFishPoint;
		__strMapID.val = v.m_strMapID;
		__strContestID.val = v.m_strContestID;
		__strAquariumID.val = v.m_strAquariumID;
		__iAquariumMaxSize.val = v.m_iAquariumMaxSize;
		__bStampBoss.val = v.m_bStampBoss;
		__bStampSpecial.val = v.m_bStampSpecial;
		__bStampBigFish.val = v.m_bStampBigFish;
		__bStampNewRecord.val = v.m_bStampNewRecord;
		__bStampNewFish.val = v.m_bStampNewFish;
		__bBoosterGold.val = v.m_bBoosterGold;
		__iFishGrade.val = v.m_iFishGrade;

		// Values are copied with plain assignment first, and the SetCrypt pass follows only when
		// the base's IsCrypt is true.
		if( IsCrypt ) SetCrypt();
	}

	public override void SetCrypt()
	{
		// The base part runs before the wrappers. Any wrapper left out of this list would miss the
		// SetCrypt call while its siblings get it.
		base.SetCrypt();

		__strFishCacheID.SetCrypt();
		__iLevel.SetCrypt();
		__fFightingTime.SetCrypt();
		__strFishID.SetCrypt();
		__fFishLength.SetCrypt();
		__iAddGold.SetCrypt();
		__strAddItemID.SetCrypt();
		__iAddExp.SetCrypt();
		__iAddCash.SetCrypt();
		__fFishPoint.SetCrypt();
		__strMapID.SetCrypt();
		__strContestID.SetCrypt();
		__strAquariumID.SetCrypt();
		__iAquariumMaxSize.SetCrypt();
		__bStampBoss.SetCrypt();
		__bStampSpecial.SetCrypt();
		__bStampBigFish.SetCrypt();
		__bStampNewRecord.SetCrypt();
		__bStampNewFish.SetCrypt();
		__bBoosterGold.SetCrypt();
		__iFishGrade.SetCrypt();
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
		// Each field is written with its tag in a fixed order. The first failed write returns
		// false, and the fields already written stay in the stream. Read must keep exactly this
		// order and these tags.
		if( false == s.Write(__strFishCacheID, 1) ) return false; 
		if( false == s.Write(__iLevel, 2) ) return false; 
		if( false == s.Write(__fFightingTime, 5) ) return false; 
		if( false == s.Write(__strFishID, 8) ) return false; 
		if( false == s.Write(__fFishLength, 9) ) return false; 
		if( false == s.Write(__iAddGold, 10) ) return false; 
		if( false == s.Write(__strAddItemID, 12) ) return false; 
		if( false == s.Write(__iAddExp, 13) ) return false; 
		if( false == s.Write(__iAddCash, 14) ) return false; 
		if( false == s.Write(__fFishPoint, 15) ) return false; 
		if( false == s.Write(__strMapID, 16) ) return false; 
		if( false == s.Write(__strContestID, 17) ) return false; 
		if( false == s.Write(__strAquariumID, 18) ) return false; 
		if( false == s.Write(__iAquariumMaxSize, 19) ) return false; 
		if( false == s.Write(__bStampBoss, 20) ) return false; 
		if( false == s.Write(__bStampSpecial, 21) ) return false; 
		if( false == s.Write(__bStampBigFish, 22) ) return false; 
		if( false == s.Write(__bStampNewRecord, 23) ) return false; 
		if( false == s.Write(__bStampNewFish, 24) ) return false; 
		if( false == s.Write(__bBoosterGold, 25) ) return false; 
		if( false == s.Write(__iFishGrade, 26) ) return false; 
		return true;
	}
//=----
	/**
	 * Read.
	 */
	public override bool Read(BProtocolStreamRead s)
	{
		// Mirrors Write. On a failure it returns false at once, so the fields read before that
		// point hold new values and the rest keep their old ones.
		if( false == s.Read(__strFishCacheID, 1) ) return false; 
		if( false == s.Read(__iLevel, 2) ) return false; 
		if( false == s.Read(__fFightingTime, 5) ) return false; 
		if( false == s.Read(__strFishID, 8) ) return false; 
		if( false == s.Read(__fFishLength, 9) ) return false; 
		if( false == s.Read(__iAddGold, 10) ) return false; 
		if( false == s.Read(__strAddItemID, 12) ) return false; 
		if( false == s.Read(__iAddExp, 13) ) return false; 
		if( false == s.Read(__iAddCash, 14) ) return false; 
		if( false == s.Read(__fFishPoint, 15) ) return false; 
		if( false == s.Read(__strMapID, 16) ) return false; 
		if( false == s.Read(__strContestID, 17) ) return false; 
		if( false == s.Read(__strAquariumID, 18) ) return false; 
		if( false == s.Read(__iAquariumMaxSize, 19) ) return false; 
		if( false == s.Read(__bStampBoss, 20) ) return false; 
		if( false == s.Read(__bStampSpecial, 21) ) return false; 
		if( false == s.Read(__bStampBigFish, 22) ) return false; 
		if( false == s.Read(__bStampNewRecord, 23) ) return false; 
		if( false == s.Read(__bStampNewFish, 24) ) return false; 
		if( false == s.Read(__bBoosterGold, 25) ) return false; 
		if( false == s.Read(__iFishGrade, 26) ) return false; 

		return true;
	}

	public override void Write(JSONObject json)
	{
		// Each JSON key is m followed by the field's binary tag; for example, the fight time uses
		// tag 5, so its key is m5.
		json.SetField("m1", m_strFishCacheID);
		json.SetField("m2", m_iLevel);
		json.SetField("m5", m_fFightingTime);
		json.SetField("m8", m_strFishID);
		json.SetField("m9", m_fFishLength);
		json.SetField("m10", m_iAddGold);
		json.SetField("m12", m_strAddItemID);
		json.SetField("m13", m_iAddExp);
		json.SetField("m14", m_iAddCash);
		json.SetField("m15", m_fFishPoint);
		json.SetField("m16", m_strMapID);
		json.SetField("m17", m_strContestID);
		json.SetField("m18", m_strAquariumID);
		json.SetField("m19", m_iAquariumMaxSize);
		json.SetField("m20", m_bStampBoss);
		json.SetField("m21", m_bStampSpecial);
		json.SetField("m22", m_bStampBigFish);
		json.SetField("m23", m_bStampNewRecord);
		json.SetField("m24", m_bStampNewFish);
		json.SetField("m25", m_bBoosterGold);
		json.SetField("m26", m_iFishGrade);
	}
	public override void Read(JSONObject json)
	{
		m_strFishCacheID = json["m1"].str;
		// Numbers come from the node's n value and are cast, and the int cast drops the fraction;
		// for example, 12.9 becomes 12.
		m_iLevel = (int)json["m2"].n;
		m_fFightingTime = (float)json["m5"].n;
		m_strFishID = json["m8"].str;
		m_fFishLength = (float)json["m9"].n;
		m_iAddGold = (int)json["m10"].n;
		m_strAddItemID = json["m12"].str;
		m_iAddExp = (int)json["m13"].n;
		m_iAddCash = (int)json["m14"].n;
		m_fFishPoint = (float)json["m15"].n;
		m_strMapID = json["m16"].str;
		m_strContestID = json["m17"].str;
		m_strAquariumID = json["m18"].str;
		m_iAquariumMaxSize = (int)json["m19"].n;
		// The stamp and booster flags come from each node's b value rather than from n.
		m_bStampBoss = json["m20"].b;
		m_bStampSpecial = json["m21"].b;
		m_bStampBigFish = json["m22"].b;
		m_bStampNewRecord = json["m23"].b;
		m_bStampNewFish = json["m24"].b;
		m_bBoosterGold = json["m25"].b;
		m_iFishGrade = (int)json["m26"].n;
	}
}
