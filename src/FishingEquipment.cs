/*
 * Holds equipment state: the last rod, lure, line and reel IDs as strings, the 64-bit UIDs of the
 * rod, lure, line and reel, and three booster UIDs. Each value sits in a BCrypt wrapper with a
 * val-forwarding property. It defines no Key property. Set copies every field and calls SetCrypt
 * when IsCrypt is on. The binary and JSON methods share one tag numbering, running 1 and then 3 to
 * 12.
 */
using UnityEngine;

public class FishingEquipment : BProtocolBase {

	private BCryptString	__strLastRodID;
	private BCryptString	__strLastLureID;
	private BCryptString	__strLastLineID;
	private BCryptInt64	__nRodUID;
	private BCryptInt64	__nLureUID;
	private BCryptInt64	__nLineUID;
	private BCryptInt64	__nBossterUID_1;
	private BCryptInt64	__nBossterUID_2;
	private BCryptInt64	__nBossterUID_3;
	/// <summary>
	/// The reel ID and reel UID are declared after the booster UIDs and also get the last tags, 11
	/// and 12, rather than sitting with the other gear.
	/// </summary>
	private BCryptString	__strLastReelID;
	private BCryptInt64	__nReelUID;

	public FishingEquipment ()
	{
		__strLastRodID = new BCryptString ();
		__strLastLureID = new BCryptString ();
		__strLastLineID = new BCryptString ();
		__nRodUID = new BCryptInt64 ();
		__nLureUID = new BCryptInt64 ();
		__nLineUID = new BCryptInt64 ();
		__nBossterUID_1 = new BCryptInt64 ();
		__nBossterUID_2 = new BCryptInt64 ();
		__nBossterUID_3 = new BCryptInt64 ();
		__strLastReelID = new BCryptString ();
		__nReelUID = new BCryptInt64 ();
	}

	public string m_strLastRodID {
		get{ return __strLastRodID.val; }
		set{ __strLastRodID.val = value; }
	}
	public string m_strLastLureID {
		get{ return __strLastLureID.val; }
		set{ __strLastLureID.val = value; }
	}
	public string m_strLastLineID {
		get{ return __strLastLineID.val; }
		set{ __strLastLineID.val = value; }
	}
	public long m_nRodUID {
		get{ return __nRodUID.val; }
		set{ __nRodUID.val = value; }
	}
	public long m_nLureUID {
		get{ return __nLureUID.val; }
		set{ __nLureUID.val = value; }
	}
	public long m_nLineUID {
		get{ return __nLineUID.val; }
		set{ __nLineUID.val = value; }
	}
	public long m_nBossterUID_1 {
		get{ return __nBossterUID_1.val; }
		set{ __nBossterUID_1.val = value; }
	}
	public long m_nBossterUID_2 {
		get{ return __nBossterUID_2.val; }
		set{ __nBossterUID_2.val = value; }
	}
	public long m_nBossterUID_3 {
		get{ return __nBossterUID_3.val; }
		set{ __nBossterUID_3.val = value; }
	}
	public string m_strLastReelID {
		get{ return __strLastReelID.val; }
		set{ __strLastReelID.val = value; }
	}
	public long m_nReelUID {
		get{ return __nReelUID.val; }
		set{ __nReelUID.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	/// <summary>
	/// Copies field by field through v's getters into this object's own wrappers, so the two
	/// objects keep separate wrappers afterwards.
	/// </summary>
	public void Set(FishingEquipment v)
	{
		
		__strLastRodID.val = v.m_strLastRodID;
		__strLastLureID.val = v.m_strLastLureID;
		__strLastLineID.val = v.m_strLastLineID;
		__nRodUID.val = v.m_nRodUID;
		__nLureUID.val = v.m_nLureUID;
		__nLineUID.val = v.m_nLineUID;
		__nBossterUID_1.val = v.m_nBossterUID_1;
		__nBossterUID_2.val = v.m_nBossterUID_2;
		__nBossterUID_3.val = v.m_nBossterUID_3;
		__strLastReelID.val = v.m_strLastReelID;
		__nReelUID.val = v.m_nReelUID;
		
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	/// <summary>
	/// Base SetCrypt runs first, then all eleven wrappers in declaration order.
	/// </summary>
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__strLastRodID.SetCrypt();
		__strLastLureID.SetCrypt();
		__strLastLineID.SetCrypt();
		__nRodUID.SetCrypt();
		__nLureUID.SetCrypt();
		__nLineUID.SetCrypt();
		__nBossterUID_1.SetCrypt();
		__nBossterUID_2.SetCrypt();
		__nBossterUID_3.SetCrypt();
		__strLastReelID.SetCrypt();
		__nReelUID.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		// Tag 2 is not used: the rod ID is tag 1 and the lure ID is tag 3. A failed write returns
		// false immediately and leaves the remaining fields unwritten.
		if(s.Write(__strLastRodID, 1) == false)
			return false;
		if(s.Write(__strLastLureID, 3) == false)
			return false;
		if(s.Write(__strLastLineID, 4) == false)
			return false;
		if(s.Write(__nRodUID, 5) == false)
			return false;
		if(s.Write(__nLureUID, 6) == false)
			return false;
		if(s.Write(__nLineUID, 7) == false)
			return false;
		if(s.Write(__nBossterUID_1, 8) == false)
			return false;
		if(s.Write(__nBossterUID_2, 9) == false)
			return false;
		if(s.Write(__nBossterUID_3, 10) == false)
			return false;
		if(s.Write(__strLastReelID, 11) == false)
			return false;
		if(s.Write(__nReelUID, 12) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		// Read uses the same tags in the same order as Write. Returning false part way leaves
		// earlier fields updated and later ones unchanged.
		if(s.Read(__strLastRodID, 1) == false)
			return false;
		if(s.Read(__strLastLureID, 3) == false)
			return false;
		if(s.Read(__strLastLineID, 4) == false)
			return false;
		if(s.Read(__nRodUID, 5) == false)
			return false;
		if(s.Read(__nLureUID, 6) == false)
			return false;
		if(s.Read(__nLineUID, 7) == false)
			return false;
		if(s.Read(__nBossterUID_1, 8) == false)
			return false;
		if(s.Read(__nBossterUID_2, 9) == false)
			return false;
		if(s.Read(__nBossterUID_3, 10) == false)
			return false;
		if(s.Read(__strLastReelID, 11) == false)
			return false;
		if(s.Read(__nReelUID, 12) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		// JSON keys follow the stream tags, so there is no m2 key either.
		json.SetField ("m1", m_strLastRodID);
		json.SetField ("m3", m_strLastLureID);
		json.SetField ("m4", m_strLastLineID);
		json.SetField ("m5", m_nRodUID);
		json.SetField ("m6", m_nLureUID);
		json.SetField ("m7", m_nLineUID);
		json.SetField ("m8", m_nBossterUID_1);
		json.SetField ("m9", m_nBossterUID_2);
		json.SetField ("m10", m_nBossterUID_3);
		json.SetField ("m11", m_strLastReelID);
		json.SetField ("m12", m_nReelUID);
	}
	public override void Read(JSONObject json)
	{
		m_strLastRodID = json ["m1"].str;
		m_strLastLureID = json ["m3"].str;
		m_strLastLineID = json ["m4"].str;
		// UIDs come back from the JSON number .n through a cast to long, which drops any
		// fractional part.
		m_nRodUID = (long)json ["m5"].n;
		m_nLureUID = (long)json ["m6"].n;
		m_nLineUID = (long)json ["m7"].n;
		m_nBossterUID_1 = (long)json ["m8"].n;
		m_nBossterUID_2 = (long)json ["m9"].n;
		m_nBossterUID_3 = (long)json ["m10"].n;
		m_strLastReelID = json ["m11"].str;
		m_nReelUID = (long)json ["m12"].n;
	}
	
}
