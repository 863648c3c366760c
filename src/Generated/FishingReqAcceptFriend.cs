/// <summary>
/// Request message with packet id 49 that carries m_nFriendUserUID, m_ok and m_nFriendHubUID, each
/// held in its own BCrypt wrapper and reached through a plain-value property. The three fields
/// travel to a binary stream under tags 1 to 3 and to JSON under keys m1 to m3, with each key
/// number matching its stream tag. NewRes and ResFunc tie it to FishingResAcceptFriend, whose id is
/// 50.
/// </summary>
public class FishingReqAcceptFriend : BProtocolBase
{
	// members
	private BCryptInt64 __nFriendUserUID;
	private BCryptBool __ok;
	private BCryptInt64 __nFriendHubUID;

	// functions
	public FishingReqAcceptFriend()
	{
		// Every wrapper is created here, so the properties and the stream methods can use them
		// without null checks.
		__nFriendUserUID = new BCryptInt64();
		__ok = new BCryptBool();
		__nFriendHubUID = new BCryptInt64();
	}
	public static ushort PACKET_ID { get { return 49; } }
	public FishingResAcceptFriend NewRes
	{
		get
		{
			// Each get builds a new, empty response object; nothing is cached between calls.
			return new FishingResAcceptFriend();
		}
	}
	public long m_nFriendUserUID { get { return __nFriendUserUID.val; } set { __nFriendUserUID.val = value; } }
	public bool m_ok { get { return __ok.val; } set { __ok.val = value; } }
	public long m_nFriendHubUID { get { return __nFriendHubUID.val; } set { __nFriendHubUID.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }

	// functions
	public void Set(FishingReqAcceptFriend v)
	{
		// Values pass through v's getters into this instance's own wrappers, so the two objects
		// still hold separate wrapper objects afterwards.
		__nFriendUserUID.val = v.m_nFriendUserUID;
		__ok.val = v.m_ok;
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
			__nFriendUserUID.SetCrypt();
			__ok.SetCrypt();
			__nFriendHubUID.SetCrypt();
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		// Fields are written in tag order, and the first write that fails ends the method with
		// false, so later fields are not written.
		if (!s.Write(__nFriendUserUID, 1)) return false;
		if (!s.Write(__ok, 2)) return false;
		if (!s.Write(__nFriendHubUID, 3)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		// Read must use the same tags in the same order as Write for a message to round-trip.
		if (!s.Read(__nFriendUserUID, 1)) return false;
		if (!s.Read(__ok, 2)) return false;
		if (!s.Read(__nFriendHubUID, 3)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_nFriendUserUID);
		json.SetField("m2",m_ok); 
		json.SetField("m3",m_nFriendHubUID); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_nFriendUserUID = (long)json["m1"].n;
		m_ok = json["m2"].b;
		m_nFriendHubUID = (long)json["m3"].n;
	}

	// delegate
	public delegate void ResFunc(FishingResAcceptFriend res);
}
