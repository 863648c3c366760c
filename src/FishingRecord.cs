/*
 * Stores one fish record: a fish ID, a float length and a date string, each in a BCrypt wrapper
 * behind a val-forwarding property. Key is the fish ID. Set copies all three values and calls
 * SetCrypt when IsCrypt is on.
 */
using UnityEngine;

public class FishingRecord : BProtocolBase {

	private BCryptString	__strFishID;
	private BCryptFloat	__fFishLength;
	private BCryptString	__strDate;

	public FishingRecord ()
	{
		__strFishID = new BCryptString ();
		__fFishLength = new BCryptFloat ();
		__strDate = new BCryptString ();
	}

	public string m_strFishID {
		get{ return __strFishID.val; }
		set{ __strFishID.val = value; }
	}
	public float m_fFishLength {
		get{ return __fFishLength.val; }
		set{ __fFishLength.val = value; }
	}
	public string m_strDate {
		get{ return __strDate.val; }
		set{ __strDate.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	public string Key
	{
		get { return m_strFishID; }
	}
	public void Set(FishingRecord v)
	{
		
		__strFishID.val = v.m_strFishID;
		__fFishLength.val = v.m_fFishLength;
		__strDate.val = v.m_strDate;
		
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__strFishID.SetCrypt();
		__fFishLength.SetCrypt();
		__strDate.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if(s.Write(__strFishID, 1) == false)
			return false;
		if(s.Write(__fFishLength, 2) == false)
			return false;
		// The date uses tag 4, not 3. Read and the JSON key m4 use the same number, so all three
		// must change together.
		if(s.Write(__strDate, 4) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		if(s.Read(__strFishID, 1) == false)
			return false;
		if(s.Read(__fFishLength, 2) == false)
			return false;
		if(s.Read(__strDate, 4) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		
		json.SetField ("m1", m_strFishID);
		json.SetField ("m2", m_fFishLength);
		json.SetField ("m4", m_strDate);
	}
	public override void Read(JSONObject json)
	{
		
		m_strFishID = json ["m1"].str;
		// The length comes back through a cast from .n to float, matching the float written under
		// m2.
		m_fFishLength = (float)json ["m2"].n;
		m_strDate = json ["m4"].str;
	}
	
}
