/*
 * Response message with packet id 52 to FishingReqVisitFriendAqua. It holds a return code, a list
 * of FishingAquaFish and six further scalar values, each in a BCrypt wrapper behind a property.
 * The binary tags are 1, 3 and 6 to 11, with no tag 2, 4 or 5, and the JSON keys reuse those
 * numbers. The list goes to the stream with WriteArray/ReadArray and to JSON as an array of
 * objects. Set copies every field, then reruns SetCrypt when IsCrypt is true.
 */
using System;

public class FishingResVisitFriendAqua : BProtocolBase
{
	// constant
	public const int ReturnCode_Success = 0;
	public const int ReturnCode_Fail_DB = -1;
	// members
	private BCryptInt __iReturnCode;
	private BCryptList<FishingAquaFish> __listAquaFish;
	private BCryptString __strItemID;
	private BCryptInt __iItemCount;
	private BCryptString __strMainAquaID;
	private BCryptBool __bVisitTodayFirst;
	private BCryptBool __bAquaTouchTodayFirst;
	private BCryptInt __iMainAquaSize;
	// functions
	public FishingResVisitFriendAqua()
	{
		__iReturnCode = new BCryptInt();
		__listAquaFish = new BCryptList<FishingAquaFish>();
		__strItemID = new BCryptString();
		__iItemCount = new BCryptInt();
		__strMainAquaID = new BCryptString();
		__bVisitTodayFirst = new BCryptBool();
		__bAquaTouchTodayFirst = new BCryptBool();
		__iMainAquaSize = new BCryptInt();
	}
	public static ushort PACKET_ID { get { return 52; } }
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }
	/// <summary>
	/// Getter only: callers add to or read this list in place, and the wrapper list object itself
	/// is never replaced.
	/// </summary>
	public BCryptList<FishingAquaFish> m_listAquaFish { get {return __listAquaFish;} }
	public string m_strItemID { get { return __strItemID.val; } set { __strItemID.val = value; } }
	public int m_iItemCount { get { return __iItemCount.val; } set { __iItemCount.val = value; } }
	public string m_strMainAquaID { get { return __strMainAquaID.val; } set { __strMainAquaID.val = value; } }
	public bool m_bVisitTodayFirst { get { return __bVisitTodayFirst.val; } set { __bVisitTodayFirst.val = value; } }
	public bool m_bAquaTouchTodayFirst { get { return __bAquaTouchTodayFirst.val; } set { __bAquaTouchTodayFirst.val = value; } }
	public int m_iMainAquaSize { get { return __iMainAquaSize.val; } set { __iMainAquaSize.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }
	public override int ReturnCode() { return m_iReturnCode; }

	// functions
	public void Set(FishingResVisitFriendAqua v)
	{
		__iReturnCode.val = v.m_iReturnCode;
		// The list is filled through BCryptList.Set, while every scalar is copied by value through
		// its getter.
		__listAquaFish.Set(v.m_listAquaFish);
		__strItemID.val = v.m_strItemID;
		__iItemCount.val = v.m_iItemCount;
		__strMainAquaID.val = v.m_strMainAquaID;
		__bVisitTodayFirst.val = v.m_bVisitTodayFirst;
		__bAquaTouchTodayFirst.val = v.m_bAquaTouchTodayFirst;
		__iMainAquaSize.val = v.m_iMainAquaSize;
		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	// override
	public override void SetCrypt() 
	{ 
		base.SetCrypt(); 
		__iReturnCode.SetCrypt(); 
		// The list has its own SetCrypt call, so the wrapper list is covered along with the seven
		// scalar wrappers and the base.
		__listAquaFish.SetCrypt(); 
		__strItemID.SetCrypt(); 
		__iItemCount.SetCrypt(); 
		__strMainAquaID.SetCrypt(); 
		__bVisitTodayFirst.SetCrypt(); 
		__bAquaTouchTodayFirst.SetCrypt(); 
		__iMainAquaSize.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		if (!s.Write(__iReturnCode, 1)) return false;
		// Tags jump from 1 to 3 and then to 6. Read uses the same numbers in the same order, and
		// the first failing call returns false.
		if (!s.WriteArray(__listAquaFish, 3)) return false;
		if (!s.Write(__strItemID, 6)) return false;
		if (!s.Write(__iItemCount, 7)) return false;
		if (!s.Write(__strMainAquaID, 8)) return false;
		if (!s.Write(__bVisitTodayFirst, 9)) return false;
		if (!s.Write(__bAquaTouchTodayFirst, 10)) return false;
		if (!s.Write(__iMainAquaSize, 11)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__iReturnCode, 1)) return false;
		if (!s.ReadArray(__listAquaFish, 3)) return false;
		if (!s.Read(__strItemID, 6)) return false;
		if (!s.Read(__iItemCount, 7)) return false;
		if (!s.Read(__strMainAquaID, 8)) return false;
		if (!s.Read(__bVisitTodayFirst, 9)) return false;
		if (!s.Read(__bAquaTouchTodayFirst, 10)) return false;
		if (!s.Read(__iMainAquaSize, 11)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_iReturnCode); 
		// Each fish writes itself into a new JSON object, and the objects are collected into an
		// array stored under m3, which matches the list's stream tag.
		JSONObject jsonAquaFish = JSONObject.arr;
		foreach (var v in m_listAquaFish)
		{
			JSONObject json1 = JSONObject.obj;
			v.Write(json1);
			jsonAquaFish.Add(json1);
		}
		json.SetField("m3",jsonAquaFish); 
		json.SetField("m6",m_strItemID); 
		json.SetField("m7",m_iItemCount); 
		json.SetField("m8",m_strMainAquaID); 
		json.SetField("m9",m_bVisitTodayFirst); 
		json.SetField("m10",m_bAquaTouchTodayFirst); 
		json.SetField("m11",m_iMainAquaSize); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_iReturnCode = (int)json["m1"].n;
		// The array is read only when m3's type equals default(JSONObject.Type), the enum's zero
		// value. Otherwise the list is left untouched.
		if (json["m3"].type == default(JSONObject.Type))
		{
			JSONObject json1 = json["m3"];
			foreach (JSONObject item in json1.list)
			{
				// Array entries that are not JSON objects are skipped, with an error logged only
				// when D.L is true.
				if (item.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + item.type);
					continue;
				}
				FishingAquaFish item1 = new FishingAquaFish();
				item1.Read(item);
				// New fish are appended after any fish the list already holds; the list is not
				// cleared first.
				m_listAquaFish.Add(item1);
			}
		}
		// The remaining scalars come from keys m6 to m11, matching their stream tags. Numbers are
		// cast from n, strings come from str and booleans from b.
		m_strItemID = json["m6"].str;
		m_iItemCount = (int)json["m7"].n;
		m_strMainAquaID = json["m8"].str;
		m_bVisitTodayFirst = json["m9"].b;
		m_bAquaTouchTodayFirst = json["m10"].b;
		m_iMainAquaSize = (int)json["m11"].n;
	}
}
