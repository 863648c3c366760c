/// <summary>
/// Response message with packet id 60 to FishingReqUpdateWorldRecord. It carries only a return code
/// in a BCrypt wrapper, with tag 1 on the stream and key m1 in JSON. ReturnCode() exposes that code
/// to code that works through the base class.
/// </summary>
public class FishingResUpdateWorldRecord : BProtocolBase
{
	// constant
	public const int ReturnCode_Success = 0;
	public const int ReturnCode_Fail_DB = -1;
	// members
	private BCryptInt __iReturnCode;
	// functions
	public FishingResUpdateWorldRecord()
	{
		__iReturnCode = new BCryptInt();
	}
	public static ushort PACKET_ID { get { return 60; } }
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }

	// override
	public override ushort PacketID() { return PACKET_ID; }
	/// <summary>
	/// Returns the unwrapped m_iReturnCode, so callers can compare it straight with
	/// ReturnCode_Success (0) or ReturnCode_Fail_DB (-1).
	/// </summary>
	public override int ReturnCode() { return m_iReturnCode; }

	// functions
	public void Set(FishingResUpdateWorldRecord v)
	{
		__iReturnCode.val = v.m_iReturnCode;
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
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		if (!s.Write(__iReturnCode, 1)) return false;
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		if (!s.Read(__iReturnCode, 1)) return false;
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
		json.SetField("m1",m_iReturnCode); 
	}
	public override void Read(JSONObject json) 
	{ 
		m_iReturnCode = (int)json["m1"].n;
	}
}
