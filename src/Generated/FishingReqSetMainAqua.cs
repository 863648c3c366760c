/// <summary>
/// Request message with packet id 63 that carries m_strMainAquaID and m_nAquaFishUID. Both live in
/// BCrypt wrappers and are read and written through plain-value properties, so callers never handle
/// the wrappers directly. The binary stream uses tags 1 and 2 and JSON uses keys m1 and m2, in the
/// same order. NewRes gives a new FishingResSetMainAqua, id 64.
/// </summary>
public class FishingReqSetMainAqua : BProtocolBase
{
	// members
	private BCryptString __strMainAquaID;
	private BCryptInt64 __nAquaFishUID;

	// functions
	public FishingReqSetMainAqua()
	{
		__strMainAquaID = new BCryptString();
		__nAquaFishUID = new BCryptInt64();
	}
	public static ushort PACKET_ID { get { return 63; } }
	public FishingResSetMainAqua NewRes
	{
		get
		{
			return new FishingResSetMainAqua();
		}
	}
	public string m_strMainAquaID { get { return __strMainAquaID.val; } set { __strMainAquaID.val = value; } }
	public long m_nAquaFishUID { get { return __nAquaFishUID.val; } set { __nAquaFishUID.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }

	// functions
	public void Set(FishingReqSetMainAqua v)
	{
		// Copying goes through the getters rather than by sharing wrappers, so each instance keeps
		// its own. SetCrypt is then rerun only when IsCrypt is set.
		__strMainAquaID.val = v.m_strMainAquaID;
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
		__strMainAquaID.SetCrypt(); 
		__nAquaFishUID.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		if (!s.Write(__strMainAquaID, 1)) return false;
		if (!s.Write(__nAquaFishUID, 2)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__strMainAquaID, 1)) return false;
		if (!s.Read(__nAquaFishUID, 2)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_strMainAquaID); 
		json.SetField("m2",m_nAquaFishUID); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_strMainAquaID = json["m1"].str;
		m_nAquaFishUID = (long)json["m2"].n;
	}

	// delegate
	public delegate void ResFunc(FishingResSetMainAqua res);
}
