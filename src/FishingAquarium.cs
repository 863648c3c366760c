/*
 * Groups an aquarium ID, a list of FishingAquaFish and an upgrade level. The list is exposed only
 * through a getter, so callers can change its contents but never replace it, and Set copies
 * another aquarium's list through the list's own Set. In the binary stream the list is written and
 * read as one array under tag 2 by the stream's array helpers. The JSON methods build and parse a
 * nested array of fish objects under key m2.
 */
using UnityEngine;

public class FishingAquarium : BProtocolBase {

	private BCryptString	__strAquariumID;
	private BCryptList<FishingAquaFish>	__listAquaFish;
	private BCryptInt	__nAquariumUpgrade;

	public FishingAquarium ()
	{
		__strAquariumID = new BCryptString ();
		__listAquaFish = new BCryptList<FishingAquaFish>();
		__nAquariumUpgrade = new BCryptInt ();
	}

	public string m_strAquariumID {
		get{ return __strAquariumID.val; }
		set{ __strAquariumID.val = value; }
	}
	public BCryptList<FishingAquaFish> m_listAquaFish	{
		get{ return __listAquaFish; }
	}
	public int m_nAquariumUpgrade {
		get{ return __nAquariumUpgrade.val; }
		set{ __nAquariumUpgrade.val = value; }
	}
	public override ushort PacketID ()
	{
		
		return 0;
	}
	public string Key
	{
		get { return m_strAquariumID; }
	}
	public void Set(FishingAquarium v)
	{
		
		__strAquariumID.val = v.m_strAquariumID;
		__listAquaFish.Set( v.m_listAquaFish );
		__nAquariumUpgrade.val = v.m_nAquariumUpgrade;
		
		if( IsCrypt ) {
			SetCrypt();
		}
	}
	public override void SetCrypt()
	{
		base.SetCrypt ();
		__strAquariumID.SetCrypt();
		__listAquaFish.SetCrypt();
		__nAquariumUpgrade.SetCrypt();
		
	}
	public override bool Write(BProtocolStreamWrite s)
	{
		if(s.Write(__strAquariumID, 1) == false)
			return false;
		if(s.WriteArray<FishingAquaFish>(m_listAquaFish, 2) == false)
			return false;
		if(s.Write(__nAquariumUpgrade, 4) == false)
			return false;
		
		return true;
	}
	public override bool Read(BProtocolStreamRead s)
	{
		if(s.Read(__strAquariumID, 1) == false)
			return false;
		if(s.ReadArray<FishingAquaFish>(m_listAquaFish, 2) == false)
			return false;
		if(s.Read(__nAquariumUpgrade, 4) == false)
			return false;
		
		return true;
	}
	public override void Write(JSONObject json)
	{
		
		json.SetField ("m1", m_strAquariumID);
		JSONObject jsonList = JSONObject.arr;
		// Each fish is written into its own fresh JSON object, so an empty list still produces an
		// empty array under m2.
		foreach(FishingAquaFish obj in m_listAquaFish)
		{
			JSONObject jsonObj = JSONObject.obj;
			obj.Write( jsonObj );
			jsonList.Add( jsonObj );
		}
		json.SetField ("m2", jsonList);
		json.SetField ("m4", m_nAquariumUpgrade);
	}
	public override void Read(JSONObject json)
	{
		
		m_strAquariumID = json ["m1"].str;
		// Parsed fish are appended to the existing list without clearing it, so reading into an
		// aquarium that already holds fish keeps the old entries. If m2 is not an array, the list
		// is left as it was.
		if (json ["m2"].type == JSONObject.Type.ARRAY) {	
			foreach (JSONObject obj in json ["m2"].list) {
				// Elements that are not objects are skipped, and logged only when D.L is true.
				if( obj.type != JSONObject.Type.OBJECT ) {
					if( D.L ) { Debug.LogError( "json is not object," + obj.type ); }
					continue;
				}
				
				FishingAquaFish v = new FishingAquaFish();
				v.Read(obj);
				m_listAquaFish.Add(v);
			}
		}
		m_nAquariumUpgrade = (int)json ["m4"].n;
	}
	
}
