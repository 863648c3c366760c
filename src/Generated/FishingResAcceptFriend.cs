/// <summary>
/// Response message with packet id 50 to FishingReqAcceptFriend. It holds a return code and five
/// further values, each in a BCrypt wrapper behind a plain-value property. ReturnCode() exposes
/// m_iReturnCode through the base-class override, so generic code can check the outcome without
/// knowing this type. The binary tags are 1 and 3 to 7, with no tag 2, and the JSON keys use the
/// same numbers (m1, m3 to m7). Set copies every value from another instance, and SetCrypt covers
/// all six wrappers plus the base.
/// </summary>
public class FishingResAcceptFriend : BProtocolBase
{
	// constant
	public const int ReturnCode_Success = 0;
	public const int ReturnCode_Fail_DB = -1;
	// members
	private BCryptInt __iReturnCode;
	private BCryptInt64 __nFriendHubUID;
	private BCryptInt __iFriendLevel;
	private BCryptInt __iLeftLastLoginTime;
	private BCryptInt __iLeftEnergySendTime;
	private BCryptBool __bNotYet;
	// functions
	public FishingResAcceptFriend()
	{
		__iReturnCode = new BCryptInt();
		__nFriendHubUID = new BCryptInt64();
		__iFriendLevel = new BCryptInt();
		__iLeftLastLoginTime = new BCryptInt();
		__iLeftEnergySendTime = new BCryptInt();
		__bNotYet = new BCryptBool();
	}
	public static ushort PACKET_ID { get { return 50; } }
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }
	public long m_nFriendHubUID { get { return __nFriendHubUID.val; } set { __nFriendHubUID.val = value; } }
	public int m_iFriendLevel { get { return __iFriendLevel.val; } set { __iFriendLevel.val = value; } }
	public int m_iLeftLastLoginTime { get { return __iLeftLastLoginTime.val; } set { __iLeftLastLoginTime.val = value; } }
	public int m_iLeftEnergySendTime { get { return __iLeftEnergySendTime.val; } set { __iLeftEnergySendTime.val = value; } }
	public bool m_bNotYet { get { return __bNotYet.val; } set { __bNotYet.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }
	/// <summary>
	/// Returns the plain value of the wrapped return code, so callers can compare it straight with
	/// ReturnCode_Success.
	/// </summary>
	public override int ReturnCode() { return m_iReturnCode; }

	// functions
	public void Set(FishingResAcceptFriend v)
	{
		__iReturnCode.val = v.m_iReturnCode;
		__nFriendHubUID.val = v.m_nFriendHubUID;
		__iFriendLevel.val = v.m_iFriendLevel;
		__iLeftLastLoginTime.val = v.m_iLeftLastLoginTime;
		__iLeftEnergySendTime.val = v.m_iLeftEnergySendTime;
		__bNotYet.val = v.m_bNotYet;
		// This runs after all six values are copied, so SetCrypt sees the final values when
		// IsCrypt is true.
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
		__nFriendHubUID.SetCrypt(); 
		__iFriendLevel.SetCrypt(); 
		__iLeftLastLoginTime.SetCrypt(); 
		__iLeftEnergySendTime.SetCrypt(); 
		__bNotYet.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		// Tag 2 is skipped. m_nFriendHubUID takes tag 3, the same tag FishingReqAcceptFriend uses
		// for its field of that name. Read must follow this exact sequence.
		if (!s.Write(__iReturnCode, 1)) return false;
		if (!s.Write(__nFriendHubUID, 3)) return false;
		if (!s.Write(__iFriendLevel, 4)) return false;
		if (!s.Write(__iLeftLastLoginTime, 5)) return false;
		if (!s.Write(__iLeftEnergySendTime, 6)) return false;
		if (!s.Write(__bNotYet, 7)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__iReturnCode, 1)) return false;
		if (!s.Read(__nFriendHubUID, 3)) return false;
		if (!s.Read(__iFriendLevel, 4)) return false;
		if (!s.Read(__iLeftLastLoginTime, 5)) return false;
		if (!s.Read(__iLeftEnergySendTime, 6)) return false;
		if (!s.Read(__bNotYet, 7)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_iReturnCode); 
		json.SetField("m3",m_nFriendHubUID); 
		json.SetField("m4",m_iFriendLevel); 
		json.SetField("m5",m_iLeftLastLoginTime); 
		json.SetField("m6",m_iLeftEnergySendTime); 
		json.SetField("m7",m_bNotYet); 
	}
	public override void Read(JSONObject json) 
	{ 
		// JSON numbers are read from n and cast down to int or long, and the boolean comes from b.
		// Key m2 is never read, matching Write.
		m_iReturnCode = (int)json["m1"].n;
		m_nFriendHubUID = (long)json["m3"].n;
		m_iFriendLevel = (int)json["m4"].n;
		m_iLeftLastLoginTime = (int)json["m5"].n;
		m_iLeftEnergySendTime = (int)json["m6"].n;
		m_bNotYet = json["m7"].b;
	}
}
