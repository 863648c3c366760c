/*
 * Holds one achievement entry: an integer ID, a date string and a float progress value. Each is
 * kept in a BCrypt wrapper, and the public properties read and write it through val. Set copies
 * another entry and re-runs SetCrypt when IsCrypt is on. Write and Read move the three fields
 * through the binary stream under tags 1 to 3, and the JSON pair uses keys m1 to m3 for the same
 * fields in the same order.
 */
using UnityEngine;

public class FishingAchievement : BProtocolBase {

	private BCryptInt	__iAchievementID;
	private BCryptString	__strDate;
	private BCryptFloat	__fPrgress;

	public FishingAchievement ()
	{
		__iAchievementID = new BCryptInt ();
		__strDate = new BCryptString ();
		__fPrgress = new BCryptFloat ();
	}

	public int m_iAchievementID {
		get{ return __iAchievementID.val; }
		set{ __iAchievementID.val = value; }
	}
	public string m_strDate {
		get{ return __strDate.val; }
		set{ __strDate.val = value; }
	}
	public float m_fPrgress {
		get{ return __fPrgress.val; }
		set{ __fPrgress.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	public int Key
	{
		get { return m_iAchievementID; }
	}
	public void Set(FishingAchievement v)
	{
		
		__iAchievementID.val = v.m_iAchievementID;
		__strDate.val = v.m_strDate;
		__fPrgress.val = v.m_fPrgress;
		
		// Copying alone does not call SetCrypt. It is re-run here only for an entry whose IsCrypt
		// is already true, after all three values have been assigned.
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__iAchievementID.SetCrypt();
		__strDate.SetCrypt();
		__fPrgress.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if(s.Write(__iAchievementID, 1) == false)
			return false;
		if(s.Write(__strDate, 2) == false)
			return false;
		if(s.Write(__fPrgress, 3) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		if(s.Read(__iAchievementID, 1) == false)
			return false;
		if(s.Read(__strDate, 2) == false)
			return false;
		if(s.Read(__fPrgress, 3) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		
		json.SetField ("m1", m_iAchievementID);
		json.SetField ("m2", m_strDate);
		json.SetField ("m3", m_fPrgress);
	}
	public override void Read(JSONObject json)
	{
		
		m_iAchievementID = (int)json ["m1"].n;
		m_strDate = json ["m2"].str;
		m_fPrgress = (float)json ["m3"].n;
	}
	
}
