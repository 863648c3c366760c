/*
 * Bundles three FishingQuestParam slots that are created once in the constructor and exposed
 * read-only, so their contents change through Set calls and never by replacing the objects. The
 * stream methods write and read each slot as a nested class under tags 1 to 3. The JSON methods
 * nest each slot's object under m1 to m3.
 */
using UnityEngine;

public class FishingQuestList : BProtocolBase {

	private FishingQuestParam	__quest1;
	private FishingQuestParam	__quest2;
	private FishingQuestParam	__quest3;

	public FishingQuestList ()
	{
		__quest1 = new FishingQuestParam ();
		__quest2 = new FishingQuestParam ();
		__quest3 = new FishingQuestParam ();
	}

	public FishingQuestParam m_quest1	{
		get{ return __quest1; }
	}
	public FishingQuestParam m_quest2	{
		get{ return __quest2; }
	}
	public FishingQuestParam m_quest3	{
		get{ return __quest3; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	public void Set(FishingQuestList v)
	{
		
		// Each slot copies through FishingQuestParam.Set, which runs the slot's own IsCrypt check
		// before this list checks its own.
		__quest1.Set(v.m_quest1);
		__quest2.Set(v.m_quest2);
		__quest3.Set(v.m_quest3);
		
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	/// <summary>
	/// These single-slot setters call only the slot's Set. Unlike Set above, they do not check this
	/// list's IsCrypt.
	/// </summary>
	public void m_quest1_Set(FishingQuestParam v)
	{
		__quest1.Set(v);
	}
	public void m_quest2_Set(FishingQuestParam v)
	{
		__quest2.Set(v);
	}
	public void m_quest3_Set(FishingQuestParam v)
	{
		__quest3.Set(v);
	}
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__quest1.SetCrypt();
		__quest2.SetCrypt();
		__quest3.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if(s.WriteClass<FishingQuestParam>(m_quest1, 1) == false)
			return false;
		if(s.WriteClass<FishingQuestParam>(m_quest2, 2) == false)
			return false;
		if(s.WriteClass<FishingQuestParam>(m_quest3, 3) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		if(s.ReadClass<FishingQuestParam>(m_quest1, 1) == false)
			return false;
		if(s.ReadClass<FishingQuestParam>(m_quest2, 2) == false)
			return false;
		if(s.ReadClass<FishingQuestParam>(m_quest3, 3) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		JSONObject jsonObj;
		jsonObj = JSONObject.obj;
		m_quest1.Write( jsonObj );
		json.SetField("m1", jsonObj);
		jsonObj = JSONObject.obj;
		m_quest2.Write( jsonObj );
		json.SetField("m2", jsonObj);
		jsonObj = JSONObject.obj;
		m_quest3.Write( jsonObj );
		json.SetField("m3", jsonObj);
	}
	public override void Read(JSONObject json)
	{
		// Each slot reads its fields in place from its nested object; no new slot objects are
		// created.
		m_quest1.Read( json["m1"] );
		m_quest2.Read( json["m2"] );
		m_quest3.Read( json["m3"] );
	}
	
}
