/// <summary>
/// Request message with packet id 59 that carries a fish id string and a float length, each wrapped
/// in a BCrypt type. The binary stream uses tags 1 and 2, and JSON uses keys m1 and m2. The float
/// is widened to double for JSON and narrowed back on read. NewRes returns
/// FishingResUpdateWorldRecord, id 60.
/// </summary>
public class FishingReqUpdateWorldRecord : BProtocolBase
{
	// members
	private BCryptString __strFishID;
	private BCryptFloat __fFishLength;

	// functions
	public FishingReqUpdateWorldRecord()
	{
		__strFishID = new BCryptString();
		__fFishLength = new BCryptFloat();
	}
	public static ushort PACKET_ID { get { return 59; } }
	public FishingResUpdateWorldRecord NewRes
	{
		get
		{
			return new FishingResUpdateWorldRecord();
		}
	}
	public string m_strFishID { get { return __strFishID.val; } set { __strFishID.val = value; } }
	public float m_fFishLength { get { return __fFishLength.val; } set { __fFishLength.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }

	// functions
	public void Set(FishingReqUpdateWorldRecord v)
	{
		__strFishID.val = v.m_strFishID;
		__fFishLength.val = v.m_fFishLength;
		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	// override
	public override void SetCrypt() 
	{ 
		base.SetCrypt(); 
		__strFishID.SetCrypt(); 
		__fFishLength.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		if (!s.Write(__strFishID, 1)) return false;
		if (!s.Write(__fFishLength, 2)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__strFishID, 1)) return false;
		if (!s.Read(__fFishLength, 2)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_strFishID); 
		// The float is cast to double before it goes into the JSON object, and Read casts it back
		// to float. A value such as 12.5 is exact in both types, so it round-trips unchanged.
		json.SetField("m2",(double)m_fFishLength); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_strFishID = json["m1"].str;
		m_fFishLength = (float)json["m2"].n;
	}

	// delegate
	public delegate void ResFunc(FishingResUpdateWorldRecord res);
}
