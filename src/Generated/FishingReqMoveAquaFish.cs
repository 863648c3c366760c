/// <summary>
/// Request message with packet id 65 that names an aquarium by m_strAquaID and a fish by
/// m_nAquaFishUID, both kept in BCrypt wrappers behind plain-value properties. Set copies another
/// instance's values and reruns SetCrypt when IsCrypt is true. Write and Read move the two fields
/// through the binary stream under tags 1 and 2, and the JSON methods use keys m1 and m2 for the
/// same fields. NewRes returns a new FishingResMoveAquaFish, id 66.
/// </summary>
public class FishingReqMoveAquaFish : BProtocolBase
{
	// members
	private BCryptString __strAquaID;
	private BCryptInt64 __nAquaFishUID;

	// functions
	public FishingReqMoveAquaFish()
	{
		__strAquaID = new BCryptString();
		__nAquaFishUID = new BCryptInt64();
	}
	public static ushort PACKET_ID { get { return 65; } }
	public FishingResMoveAquaFish NewRes
	{
		get
		{
			return new FishingResMoveAquaFish();
		}
	}
	public string m_strAquaID { get { return __strAquaID.val; } set { __strAquaID.val = value; } }
	public long m_nAquaFishUID { get { return __nAquaFishUID.val; } set { __nAquaFishUID.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }

	// functions
	public void Set(FishingReqMoveAquaFish v)
	{
		__strAquaID.val = v.m_strAquaID;
		__nAquaFishUID.val = v.m_nAquaFishUID;
		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	// override
	public override void SetCrypt() 
	{ 
		base.SetCrypt(); 
		__strAquaID.SetCrypt(); 
		__nAquaFishUID.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		// The string goes first with tag 1; Read expects the same order, and a false from any call
		// stops the method early.
		if (!s.Write(__strAquaID, 1)) return false;
		if (!s.Write(__nAquaFishUID, 2)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__strAquaID, 1)) return false;
		if (!s.Read(__nAquaFishUID, 2)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_strAquaID); 
		json.SetField("m2",m_nAquaFishUID); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_strAquaID = json["m1"].str;
		m_nAquaFishUID = (long)json["m2"].n;
	}

	// delegate
	public delegate void ResFunc(FishingResMoveAquaFish res);
}
