/// <summary>
/// Request message with packet id 51 that carries only m_nFriendHubUID in a BCrypt wrapper. Its one
/// field uses tag 3 on the stream and key m3 in JSON. NewRes returns FishingResVisitFriendAqua, id
/// 52.
/// </summary>
public class FishingReqVisitFriendAqua : BProtocolBase
{
	// members
	private BCryptInt64 __nFriendHubUID;

	// functions
	public FishingReqVisitFriendAqua()
	{
		__nFriendHubUID = new BCryptInt64();
	}
	public static ushort PACKET_ID { get { return 51; } }
	public FishingResVisitFriendAqua NewRes
	{
		get
		{
			return new FishingResVisitFriendAqua();
		}
	}
	public long m_nFriendHubUID { get { return __nFriendHubUID.val; } set { __nFriendHubUID.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }

	// functions
	public void Set(FishingReqVisitFriendAqua v)
	{
		__nFriendHubUID.val = v.m_nFriendHubUID;
		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	// override
	public override void SetCrypt() 
	{ 
		base.SetCrypt(); 
		__nFriendHubUID.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		// The field is tagged 3, not 1, and the JSON key m3 follows that number; Read must ask for
		// the same tag.
		if (!s.Write(__nFriendHubUID, 3)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__nFriendHubUID, 3)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m3",m_nFriendHubUID); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_nFriendHubUID = (long)json["m3"].n;
	}

	// delegate
	public delegate void ResFunc(FishingResVisitFriendAqua res);
}
