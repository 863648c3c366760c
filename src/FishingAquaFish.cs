/*
 * Describes one fish placed in an aquarium, with every field held in a BCrypt wrapper behind a
 * val-forwarding property. The fields are a species ID, length, date, aquarium and map IDs, a
 * 64-bit UID, five stamp flags, a booster flag, a gold amount and a grade. Key returns the UID.
 * Set copies every field from another fish and then calls SetCrypt when IsCrypt is set. The binary
 * Write and Read visit the fields in one fixed order with tags 1, 2, 3, 8, 9 and 12 to 20, and the
 * JSON methods reuse those numbers as keys m1 through m20.
 */
using UnityEngine;

public class FishingAquaFish : BProtocolBase {
	
	/// <summary>
	/// Grade values rise from 1 for D to 7 for SSS. m_iFishGrade is a plain int, and this class
	/// does not check it against that range.
	/// </summary>
	public const int Grade_D = 1;
	public const int Grade_C = 2;
	public const int Grade_B = 3;
	public const int Grade_A = 4;
	public const int Grade_S = 5;
	public const int Grade_SS = 6;
	public const int Grade_SSS = 7;
	
	private BCryptString	__strFishID;
	private BCryptFloat	__fFishLength;
	private BCryptString	__strDate;
	private BCryptString	__strAquariumID;
	private BCryptInt64	__nAquaFishUID;
	private BCryptString	__strMapID;
	private BCryptBool	__bStampBoss;
	private BCryptBool	__bStampBigFish;
	private BCryptBool	__bStampSpecial;
	private BCryptBool	__bStampNewFish;
	private BCryptBool	__bStampNewRecord;
	private BCryptBool	__bBoosterGold;
	private BCryptInt	__iFishGold;
	private BCryptInt	__iFishGrade;

	public FishingAquaFish ()
	{
		__strFishID = new BCryptString ();
		__fFishLength = new BCryptFloat ();
		__strDate = new BCryptString ();
		__strAquariumID = new BCryptString ();
		__nAquaFishUID = new BCryptInt64 ();
		__strMapID = new BCryptString ();
		__bStampBoss = new BCryptBool ();
		__bStampBigFish = new BCryptBool ();
		__bStampSpecial = new BCryptBool ();
		__bStampNewFish = new BCryptBool ();
		__bStampNewRecord = new BCryptBool ();
		__bBoosterGold = new BCryptBool ();
		__iFishGold = new BCryptInt ();
		__iFishGrade = new BCryptInt ();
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
	public string m_strAquariumID {
		get{ return __strAquariumID.val; }
		set{ __strAquariumID.val = value; }
	}
	public long m_nAquaFishUID {
		get{ return __nAquaFishUID.val; }
		set{ __nAquaFishUID.val = value; }
	}
	public string m_strMapID {
		get{ return __strMapID.val; }
		set{ __strMapID.val = value; }
	}
	public bool m_bStampBoss {
		get{ return __bStampBoss.val; }
		set{ __bStampBoss.val = value; }
	}
	public bool m_bStampBigFish {
		get{ return __bStampBigFish.val; }
		set{ __bStampBigFish.val = value; }
	}
	public bool m_bStampSpecial {
		get{ return __bStampSpecial.val; }
		set{ __bStampSpecial.val = value; }
	}
	public bool m_bStampNewFish {
		get{ return __bStampNewFish.val; }
		set{ __bStampNewFish.val = value; }
	}
	public bool m_bStampNewRecord {
		get{ return __bStampNewRecord.val; }
		set{ __bStampNewRecord.val = value; }
	}
	public bool m_bBoosterGold {
		get{ return __bBoosterGold.val; }
		set{ __bBoosterGold.val = value; }
	}
	public int m_iFishGold {
		get{ return __iFishGold.val; }
		set{ __iFishGold.val = value; }
	}
	public int m_iFishGrade {
		get{ return __iFishGrade.val; }
		set{ __iFishGrade.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	/// <summary>
	/// Key is the 64-bit m_nAquaFishUID rather than the fish ID, so two fish of the same species
	/// still get distinct keys as long as their UIDs differ.
	/// </summary>
	public long Key
	{
		get { return m_nAquaFishUID; }
	}
	public void Set(FishingAquaFish v)
	{
		
		__strFishID.val = v.m_strFishID;
		__fFishLength.val = v.m_fFishLength;
		__strDate.val = v.m_strDate;
		__strAquariumID.val = v.m_strAquariumID;
		__nAquaFishUID.val = v.m_nAquaFishUID;
		__strMapID.val = v.m_strMapID;
		__bStampBoss.val = v.m_bStampBoss;
		__bStampBigFish.val = v.m_bStampBigFish;
		__bStampSpecial.val = v.m_bStampSpecial;
		__bStampNewFish.val = v.m_bStampNewFish;
		__bStampNewRecord.val = v.m_bStampNewRecord;
		__bBoosterGold.val = v.m_bBoosterGold;
		__iFishGold.val = v.m_iFishGold;
		__iFishGrade.val = v.m_iFishGrade;
		
		// All new values are assigned first and SetCrypt runs after, so it sees the copied data
		// rather than the old values.
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	public override void SetCrypt()
	{
		// The base class's SetCrypt runs first, then each of the fourteen wrappers in declaration
		// order.
		base.SetCrypt ();
		__strFishID.SetCrypt();
		__fFishLength.SetCrypt();
		__strDate.SetCrypt();
		__strAquariumID.SetCrypt();
		__nAquaFishUID.SetCrypt();
		__strMapID.SetCrypt();
		__bStampBoss.SetCrypt();
		__bStampBigFish.SetCrypt();
		__bStampSpecial.SetCrypt();
		__bStampNewFish.SetCrypt();
		__bStampNewRecord.SetCrypt();
		__bBoosterGold.SetCrypt();
		__iFishGold.SetCrypt();
		__iFishGrade.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		// Each field is written with its tag number. The first write that returns false ends the
		// method with false, and the fields after it are not written. Tags are not contiguous (3
		// jumps to 8, and 9 jumps to 12), and Read must use the same number for each field.
		if(s.Write(__strFishID, 1) == false)
			return false;
		if(s.Write(__fFishLength, 2) == false)
			return false;
		if(s.Write(__strDate, 3) == false)
			return false;
		if(s.Write(__strAquariumID, 8) == false)
			return false;
		if(s.Write(__nAquaFishUID, 9) == false)
			return false;
		if(s.Write(__strMapID, 12) == false)
			return false;
		if(s.Write(__bStampBoss, 13) == false)
			return false;
		if(s.Write(__bStampBigFish, 14) == false)
			return false;
		if(s.Write(__bStampSpecial, 15) == false)
			return false;
		if(s.Write(__bStampNewFish, 16) == false)
			return false;
		if(s.Write(__bStampNewRecord, 17) == false)
			return false;
		if(s.Write(__bBoosterGold, 18) == false)
			return false;
		if(s.Write(__iFishGold, 19) == false)
			return false;
		if(s.Write(__iFishGrade, 20) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		// Reads mirror Write tag for tag. A failed read returns false at once, so fields read
		// before it already hold the new values while the rest keep what they had.
		if(s.Read(__strFishID, 1) == false)
			return false;
		if(s.Read(__fFishLength, 2) == false)
			return false;
		if(s.Read(__strDate, 3) == false)
			return false;
		if(s.Read(__strAquariumID, 8) == false)
			return false;
		if(s.Read(__nAquaFishUID, 9) == false)
			return false;
		if(s.Read(__strMapID, 12) == false)
			return false;
		if(s.Read(__bStampBoss, 13) == false)
			return false;
		if(s.Read(__bStampBigFish, 14) == false)
			return false;
		if(s.Read(__bStampSpecial, 15) == false)
			return false;
		if(s.Read(__bStampNewFish, 16) == false)
			return false;
		if(s.Read(__bStampNewRecord, 17) == false)
			return false;
		if(s.Read(__bBoosterGold, 18) == false)
			return false;
		if(s.Read(__iFishGold, 19) == false)
			return false;
		if(s.Read(__iFishGrade, 20) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		
		// JSON keys are "m" plus the stream tag; for example, the UID written under tag 9 goes to
		// key m9.
		json.SetField ("m1", m_strFishID);
		json.SetField ("m2", m_fFishLength);
		json.SetField ("m3", m_strDate);
		json.SetField ("m8", m_strAquariumID);
		json.SetField ("m9", m_nAquaFishUID);
		json.SetField ("m12", m_strMapID);
		json.SetField ("m13", m_bStampBoss);
		json.SetField ("m14", m_bStampBigFish);
		json.SetField ("m15", m_bStampSpecial);
		json.SetField ("m16", m_bStampNewFish);
		json.SetField ("m17", m_bStampNewRecord);
		json.SetField ("m18", m_bBoosterGold);
		json.SetField ("m19", m_iFishGold);
		json.SetField ("m20", m_iFishGrade);
	}
	public override void Read(JSONObject json)
	{
		
		m_strFishID = json ["m1"].str;
		// Numbers come back through .n and are converted with C# casts, so a fractional grade such
		// as 4.7 becomes 4.
		m_fFishLength = (float)json ["m2"].n;
		m_strDate = json ["m3"].str;
		m_strAquariumID = json ["m8"].str;
		m_nAquaFishUID = (long)json ["m9"].n;
		m_strMapID = json ["m12"].str;
		// Flags are read from .b, pairing with the bool values SetField wrote for keys m13 to m18.
		m_bStampBoss = json ["m13"].b;
		m_bStampBigFish = json ["m14"].b;
		m_bStampSpecial = json ["m15"].b;
		m_bStampNewFish = json ["m16"].b;
		m_bStampNewRecord = json ["m17"].b;
		m_bBoosterGold = json ["m18"].b;
		m_iFishGold = (int)json ["m19"].n;
		m_iFishGrade = (int)json ["m20"].n;
	}
	
}
