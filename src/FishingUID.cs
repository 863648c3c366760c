/*
 * Wraps a single 64-bit UID in a BCrypt wrapper behind m_nUID and returns it as Key. Set copies it
 * and calls SetCrypt when IsCrypt is on. The UID travels under tag 1 in the stream and key m1 in
 * JSON.
 */
using UnityEngine;

public class FishingUID : BProtocolBase {

	private BCryptInt64	__nUID;

	public FishingUID ()
	{
		__nUID = new BCryptInt64 ();
	}

	public long m_nUID {
		get{ return __nUID.val; }
		set{ __nUID.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	public long Key
	{
		get { return m_nUID; }
	}
	public void Set(FishingUID v)
	{
		
		__nUID.val = v.m_nUID;
		
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__nUID.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if(s.Write(__nUID, 1) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		if(s.Read(__nUID, 1) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		
		json.SetField ("m1", m_nUID);
	}
	public override void Read(JSONObject json)
	{
		
		m_nUID = (long)json ["m1"].n;
	}
	
}
