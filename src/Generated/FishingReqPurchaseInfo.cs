/// <summary>
/// Request with packet id 61 and no fields. Write and Read return true without touching the stream,
/// and both JSON methods do nothing. What it does add is a link to FishingResPurchaseInfo (id 62)
/// as the reply type, through NewRes and ResFunc.
/// </summary>
public class FishingReqPurchaseInfo : BProtocolBase
{
	// functions
	public FishingReqPurchaseInfo()
	{
	}
	public static ushort PACKET_ID { get { return 61; } }
	public FishingResPurchaseInfo NewRes
	{
		get
		{
			return new FishingResPurchaseInfo();
		}
	}

	// override
	public override ushort PacketID() { return PACKET_ID; }

	// functions
	public void Set(FishingReqPurchaseInfo v)
	{
		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	// override
	public override void SetCrypt() 
	{ 
		base.SetCrypt(); 
	}

	public override bool Write(BProtocolStreamWrite s) 
	{
		return true; 
	}
	public override bool Read(BProtocolStreamRead s) 
	{ 
		return true; 
	}
	// json
	public override void Write(JSONObject json)
	{ 
	}
	public override void Read(JSONObject json) 
	{ 
	}

	// delegate
	public delegate void ResFunc(FishingResPurchaseInfo res);
}
