/*
 * Response message with packet id 62 to FishingReqPurchaseInfo. It holds a return code and two
 * lists, one of FishingPurchaseInfo and one of FishingCash2GoldInfo. The lists go to the stream
 * with WriteArray and ReadArray under tags 2 and 3. In JSON each list becomes an array of objects,
 * with every element writing or reading itself. Reading JSON appends to the lists and skips any
 * element that is not a JSON object.
 */
using System;

public class FishingResPurchaseInfo : BProtocolBase
{
	// constant
	public const int ReturnCode_Success = 0;
	public const int ReturnCode_Fail_DB = -1;
	// members
	private BCryptInt __iReturnCode;
	private BCryptList<FishingPurchaseInfo> __listPurchaseInfo;
	private BCryptList<FishingCash2GoldInfo> __listCash2GoldInfo;
	// functions
	public FishingResPurchaseInfo()
	{
		__iReturnCode = new BCryptInt();
		__listPurchaseInfo = new BCryptList<FishingPurchaseInfo>();
		__listCash2GoldInfo = new BCryptList<FishingCash2GoldInfo>();
	}
	public static ushort PACKET_ID { get { return 62; } }
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }
	/// <summary>
	/// The lists have getters only. Callers change their contents in place, and the same list
	/// objects are kept for the life of this message.
	/// </summary>
	public BCryptList<FishingPurchaseInfo> m_listPurchaseInfo { get {return __listPurchaseInfo;} }
	public BCryptList<FishingCash2GoldInfo> m_listCash2GoldInfo { get {return __listCash2GoldInfo;} }

	// override
	public override ushort PacketID() { return PACKET_ID; }
	public override int ReturnCode() { return m_iReturnCode; }

	// functions
	public void Set(FishingResPurchaseInfo v)
	{
		__iReturnCode.val = v.m_iReturnCode;
		// Lists are filled through BCryptList.Set, unlike the return code, which is copied by
		// value.
		__listPurchaseInfo.Set(v.m_listPurchaseInfo);
		__listCash2GoldInfo.Set(v.m_listCash2GoldInfo);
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
		__listPurchaseInfo.SetCrypt(); 
		__listCash2GoldInfo.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		if (!s.Write(__iReturnCode, 1)) return false;
		// Arrays use WriteArray and ReadArray rather than Write and Read, and they keep tags 2 and
		// 3 in this order on both sides.
		if (!s.WriteArray(__listPurchaseInfo, 2)) return false;
		if (!s.WriteArray(__listCash2GoldInfo, 3)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__iReturnCode, 1)) return false;
		if (!s.ReadArray(__listPurchaseInfo, 2)) return false;
		if (!s.ReadArray(__listCash2GoldInfo, 3)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_iReturnCode); 
		// Each element writes itself into a new JSON object, and those objects are gathered into
		// an array that is stored under the list's key.
		JSONObject jsonPurchaseInfo = JSONObject.arr;
		foreach (var v in m_listPurchaseInfo)
		{
			JSONObject json1 = JSONObject.obj;
			v.Write(json1);
			jsonPurchaseInfo.Add(json1);
		}
		json.SetField("m2",jsonPurchaseInfo); 
		JSONObject jsonCash2GoldInfo = JSONObject.arr;
		foreach (var v in m_listCash2GoldInfo)
		{
			JSONObject json1 = JSONObject.obj;
			v.Write(json1);
			jsonCash2GoldInfo.Add(json1);
		}
		json.SetField("m3",jsonCash2GoldInfo); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_iReturnCode = (int)json["m1"].n;
		// The list is filled only when the field's type equals default(JSONObject.Type), the
		// enum's zero value. For any other type the list is left as it was.
		if (json["m2"].type == default(JSONObject.Type))
		{
			JSONObject json1 = json["m2"];
			foreach (JSONObject item in json1.list)
			{
				// Elements that are not JSON objects are skipped. An error is logged only when D.L
				// is true.
				if (item.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + item.type);
					continue;
				}
				FishingPurchaseInfo item1 = new FishingPurchaseInfo();
				item1.Read(item);
				// Items are added to whatever the list already holds, so reading into an instance
				// that already has items keeps the old ones ahead of the new.
				m_listPurchaseInfo.Add(item1);
			}
		}
		if (json["m3"].type == default(JSONObject.Type))
		{
			JSONObject json1 = json["m3"];
			foreach (JSONObject item in json1.list)
			{
				if (item.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + item.type);
					continue;
				}
				FishingCash2GoldInfo item1 = new FishingCash2GoldInfo();
				item1.Read(item);
				m_listCash2GoldInfo.Add(item1);
			}
		}
	}
}
