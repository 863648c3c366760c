/*
 * Pairs a quest ID with one parameter string, both in BCrypt wrappers, and is the element type
 * nested three times in FishingQuestList. Key returns the quest ID. Set copies both strings and
 * calls SetCrypt when IsCrypt is on. Stream tags 1 and 2 match JSON keys m1 and m2.
 */
using UnityEngine;

public class FishingQuestParam : BProtocolBase {

	private BCryptString	__strQuestID;
	private BCryptString	__strParam;

	public FishingQuestParam ()
	{
		__strQuestID = new BCryptString ();
		__strParam = new BCryptString ();
	}

	public string m_strQuestID {
		get{ return __strQuestID.val; }
		set{ __strQuestID.val = value; }
	}
	public string m_strParam {
		get{ return __strParam.val; }
		set{ __strParam.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	public string Key
	{
		get { return m_strQuestID; }
	}
	public void Set(FishingQuestParam v)
	{
		
		__strQuestID.val = v.m_strQuestID;
		__strParam.val = v.m_strParam;
		
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__strQuestID.SetCrypt();
		__strParam.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if(s.Write(__strQuestID, 1) == false)
			return false;
		if(s.Write(__strParam, 2) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		if(s.Read(__strQuestID, 1) == false)
			return false;
		if(s.Read(__strParam, 2) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		
		json.SetField ("m1", m_strQuestID);
		json.SetField ("m2", m_strParam);
	}
	public override void Read(JSONObject json)
	{
		
		// Both values are read from .str. The parameter stays a raw string and is not parsed here.
		m_strQuestID = json ["m1"].str;
		m_strParam = json ["m2"].str;
	}
	
}
