/*
 * Holds three daily date strings in BCrypt wrappers, exposed as m_strDailyDate1 to 3 through their
 * val. Set copies all three from another instance and calls SetCrypt when IsCrypt is on. The
 * stream methods use tags 1 to 3 and the JSON methods use keys m1 to m3 for the same slots in
 * order.
 */
using UnityEngine;

public class FishingQuestCompleteV2 : BProtocolBase {

	private BCryptString	__strDailyDate1;
	private BCryptString	__strDailyDate2;
	private BCryptString	__strDailyDate3;

	public FishingQuestCompleteV2 ()
	{
		__strDailyDate1 = new BCryptString ();
		__strDailyDate2 = new BCryptString ();
		__strDailyDate3 = new BCryptString ();
	}

	public string m_strDailyDate1 {
		get{ return __strDailyDate1.val; }
		set{ __strDailyDate1.val = value; }
	}
	public string m_strDailyDate2 {
		get{ return __strDailyDate2.val; }
		set{ __strDailyDate2.val = value; }
	}
	public string m_strDailyDate3 {
		get{ return __strDailyDate3.val; }
		set{ __strDailyDate3.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	public void Set(FishingQuestCompleteV2 v)
	{
		
		__strDailyDate1.val = v.m_strDailyDate1;
		__strDailyDate2.val = v.m_strDailyDate2;
		__strDailyDate3.val = v.m_strDailyDate3;
		
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__strDailyDate1.SetCrypt();
		__strDailyDate2.SetCrypt();
		__strDailyDate3.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		// Writing stops at the first failed field and returns false, leaving the later dates
		// unwritten.
		if(s.Write(__strDailyDate1, 1) == false)
			return false;
		if(s.Write(__strDailyDate2, 2) == false)
			return false;
		if(s.Write(__strDailyDate3, 3) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		if(s.Read(__strDailyDate1, 1) == false)
			return false;
		if(s.Read(__strDailyDate2, 2) == false)
			return false;
		if(s.Read(__strDailyDate3, 3) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		json.SetField ("m1", m_strDailyDate1);
		json.SetField ("m2", m_strDailyDate2);
		json.SetField ("m3", m_strDailyDate3);
	}
	public override void Read(JSONObject json)
	{
		// Each date is taken from the .str of its key and stored as given, with no parsing or date
		// check.
		m_strDailyDate1 = json ["m1"].str;
		m_strDailyDate2 = json ["m2"].str;
		m_strDailyDate3 = json ["m3"].str;
	}
	
}
