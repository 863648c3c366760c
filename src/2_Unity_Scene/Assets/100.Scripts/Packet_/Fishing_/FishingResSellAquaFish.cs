/*
 * Holds the reply to request packet 25 under id 26. It carries a return code, where 0 means
 * success, -1 the DB failure and -2 a fish that does not exist, plus a list of FishingAquaFish
 * entries for the fish sold, the cash and gold held, and the gold and cash added by the sale. The
 * list is exposed without a setter and is filled in place by Set, ReadArray or JSON Read. The
 * scalar fields travel as wrapped values under fixed tags, and the list travels as an array under
 * tag 3.
 */
using UnityEngine;

public class FishingResSellAquaFish : BProtocolBase
{
	
	//======================================================
	// 공용.
	//======================================================

	public const int ReturnCode_Success = 0;

	// DB 오류.
	public const int ReturnCode_Fail_DB = -1;
	// 존재하지 않은 물고기.
	public const int ReturnCode_Fail_NotExists = -2;


	//======================================================
	// get/set
	//======================================================
	private BCryptInt __iReturnCode;
	public int m_iReturnCode {
		get { return __iReturnCode.val; }
		set { __iReturnCode.val = value; }
	}

	// 판매된 물고기 정보.
	private BCryptList<FishingAquaFish> __listSellAquaFish;
	/// <summary>
	/// There is only a getter, so callers change the list's contents but cannot swap the list for
	/// another.
	/// </summary>
	public BCryptList<FishingAquaFish> m_listSellAquaFish {
		get { return __listSellAquaFish; }
	}

	// 캐시 보유량 (보석).
	private BCryptInt __iCash;
	public int m_iCash {
		get { return __iCash.val; }
		set { __iCash.val = value; }
	}
	// 골드 보유량.
	private BCryptInt __iGold;
	public int m_iGold {
		get { return __iGold.val; }
		set { __iGold.val = value; }
	}

	// 물고기 판매 골드.
	private BCryptInt __iAddGold;
	public int m_iAddGold {
		get { return __iAddGold.val; }
		set { __iAddGold.val = value; }
	}
	// 물고기 판매 캐시.
	private BCryptInt __iAddCash;
	public int m_iAddCash {
		get { return __iAddCash.val; }
		set { __iAddCash.val = value; }
	}

	//======================================================
	// 공용.
	//======================================================
	public FishingResSellAquaFish()
	{
		// The list must exist before Read or Set is called, because both add to it in place.
		__iReturnCode = new BCryptInt(); 
		__listSellAquaFish = new BCryptList<FishingAquaFish>();
		__iCash = new BCryptInt(); 
		__iGold = new BCryptInt(); 
		__iAddGold = new BCryptInt(); 
		__iAddCash = new BCryptInt(); 
	}

	/**
	 * Res 패킷 번호.
	 */
	public static ushort PACKET_ID {
		get { return 26; }
	}

	/**
	 * PacketID.
	 */
	public override ushort PacketID()
	{
		return FishingResSellAquaFish.PACKET_ID;
	}
	public override int ReturnCode()
	{
		return m_iReturnCode;
	}

	/**
	 * 값 심기.
	 */
	public void Set(FishingResSellAquaFish v)
	{
		__iReturnCode.val = v.m_iReturnCode;
		// The list is filled through its own Set rather than by taking v's list reference.
		__listSellAquaFish.Set(v.m_listSellAquaFish);
		__iCash.val = v.m_iCash;
		__iGold.val = v.m_iGold;
		__iAddGold.val = v.m_iAddGold;
		__iAddCash.val = v.m_iAddCash;

		// The SetCrypt pass runs only when IsCrypt is set, and it then reaches the list as well.
		if( IsCrypt ) SetCrypt();
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
		// The list receives SetCrypt in the same pass as the scalar wrappers.
		__listSellAquaFish.SetCrypt();
		__iCash.SetCrypt();
		__iGold.SetCrypt();
		__iAddGold.SetCrypt();
		__iAddCash.SetCrypt();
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
		if( false == s.Write(__iReturnCode, 1) ) return false; 
		// The list goes out as one array under tag 3. Tags 4 to 6 are unused, so the cash follows
		// at 7.
		if( false == s.WriteArray(m_listSellAquaFish, 3) ) return false; 
		if( false == s.Write(__iCash, 7) ) return false; 
		if( false == s.Write(__iGold, 8) ) return false; 
		if( false == s.Write(__iAddGold, 9) ) return false; 
		if( false == s.Write(__iAddCash, 10) ) return false; 
		return true;
	}
//=----
	/**
	 * Read.
	 */
	public override bool Read(BProtocolStreamRead s)
	{
		if( false == s.Read(__iReturnCode, 1) ) return false; 
		// ReadArray fills the existing list. A failure here leaves the cash and gold fields
		// untouched.
		if( false == s.ReadArray(m_listSellAquaFish, 3) ) return false; 
		if( false == s.Read(__iCash, 7) ) return false; 
		if( false == s.Read(__iGold, 8) ) return false; 
		if( false == s.Read(__iAddGold, 9) ) return false; 
		if( false == s.Read(__iAddCash, 10) ) return false; 

		return true;
	}

	public override void Write(JSONObject json)
	{
		json.SetField("m1", m_iReturnCode);
		// An empty list still produces an empty array under m3.
		JSONObject listm3 = JSONObject.arr;
		foreach( FishingAquaFish v in m_listSellAquaFish )
		{
			JSONObject t = JSONObject.obj;
			// Each fish writes itself into its own fresh object, which is then appended in list
			// order.
			v.Write(t);
			listm3.Add(t);
		}
		json.SetField("m3", listm3);
		json.SetField("m7", m_iCash);
		json.SetField("m8", m_iGold);
		json.SetField("m9", m_iAddGold);
		json.SetField("m10", m_iAddCash);
	}
	public override void Read(JSONObject json)
	{
		m_iReturnCode = (int)json["m1"].n;
		// list
		if( JSONObject.Type.NULL != json["m3"].type ) 
		{
			JSONObject o = json["m3"];
			foreach( JSONObject t in o.list ) 
			{ 
				// Entries that are not objects are skipped. The error is logged only when D.L is
				// true.
				if( JSONObject.Type.OBJECT != t.type ) 
				{ if( D.L ) Debug.LogError("json is not object," + t.type); else {} continue; }
				// Each parsed fish is appended to the list, which is not cleared first, so a
				// second Read adds to the entries already there.
				FishingAquaFish v = new FishingAquaFish(); v.Read(t); m_listSellAquaFish.Add(v);
			}
		}
		// After the list, the four amounts are cast from JSON numbers to int, which drops any
		// fraction.
		m_iCash = (int)json["m7"].n;
		m_iGold = (int)json["m8"].n;
		m_iAddGold = (int)json["m9"].n;
		m_iAddCash = (int)json["m10"].n;
	}
}
