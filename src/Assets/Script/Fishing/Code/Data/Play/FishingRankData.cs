/*
 * Carries five values, m_nHubUID, m_strDate, m_strFishID, m_fFishLength and m_strMapID, each held
 * in a BCrypt wrapper behind a property that forwards to the wrapper's val. Set copies another
 * instance and calls SetCrypt when IsCrypt is set. Write and Read move the fields through a stream
 * under tags 2, 5, 6, 7 and 9, and the JSON methods use keys m2, m5, m6, m7 and m9, built from
 * those same numbers.
 */
using UnityEngine;

public class FishingRankData : BProtocolBase
{
	private BCryptInt64 __nHubUID;
	public long m_nHubUID
	{
		get{ return __nHubUID.val; }
		set{ __nHubUID.val = value; }
	}

	private BCryptString __strDate;
	public string m_strDate
	{
		get{ return __strDate.val; }
		set{ __strDate.val = value; }
	}

	private BCryptString __strFishID;
	public string m_strFishID
	{
		get{ return __strFishID.val; }
		set{ __strFishID.val = value; }
	}

	private BCryptFloat __fFishLength;
	public float m_fFishLength
	{
		get{ return __fFishLength.val; }
		set{ __fFishLength.val = value; }
	}

	private BCryptString __strMapID;
	public string m_strMapID
	{
		get{ return __strMapID.val; }
		set{ __strMapID.val = value; }
	}




	public FishingRankData()
	{

		__nHubUID = new BCryptInt64();
		__strDate = new BCryptString();
		__strFishID = new BCryptString();
		__fFishLength = new BCryptFloat();
		__strMapID = new BCryptString();
	}

	public override ushort PacketID ()
	{
		return  0;
	}

	public void Set(FishingRankData v)
	{
				__nHubUID.val =  		v.m_nHubUID;
				__strDate.val =  		v.m_strDate;
				__strFishID.val =  		v.m_strFishID;
				__fFishLength.val =  		v.m_fFishLength;
				__strMapID.val =  		v.m_strMapID;
	        if (IsCrypt)
	        {
	            SetCrypt();
	        }
	}

   	public override void SetCrypt()
    {
        base.SetCrypt();
				__nHubUID.SetCrypt();
				__strDate.SetCrypt();
				__strFishID.SetCrypt();
				__fFishLength.SetCrypt();
				__strMapID.SetCrypt();
    }


	/// <summary>
	/// Returns false at the first field the stream rejects. The tag numbers skip 1, 3, 4 and 8, and
	/// each must equal the number Read uses for the same field.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write( __nHubUID, 2 )) 
		{
			return false;
		}

		if (!s.Write( __strDate, 5 )) 
		{
			return false;
		}

		if (!s.Write( __strFishID, 6 )) 
		{
			return false;
		}

		if (!s.Write( __fFishLength, 7 )) 
		{
			return false;
		}

		if (!s.Write( __strMapID, 9 )) 
		{
			return false;
		}


		return true;
	}


	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read( __nHubUID, 2 )) 
		{
			return false;
		}
	
		if (!s.Read( __strDate, 5 )) 
		{
			return false;
		}
	
		if (!s.Read( __strFishID, 6 )) 
		{
			return false;
		}
	
		if (!s.Read( __fFishLength, 7 )) 
		{
			return false;
		}
	
		if (!s.Read( __strMapID, 9 )) 
		{
			return false;
		}
	

		return true;
	}

	public override void Write(JSONObject json)
	{
				json.SetField("m2", m_nHubUID );
				json.SetField("m5", m_strDate );
				json.SetField("m6", m_strFishID );
				json.SetField("m7", m_fFishLength );
				json.SetField("m9", m_strMapID );
	}

	public override void Read(JSONObject json)
	{
				// The ID comes back through a (long) cast of the JSON number n, which drops any
				// fraction, so 42.7 would load as 42.
				m_nHubUID =  		(long)json["m2"].n;
				m_strDate =  		json["m5"].str;
				m_strFishID =  		json["m6"].str;
				m_fFishLength =  		(float)json["m7"].n;
				m_strMapID =  		json["m9"].str;
	}
}
