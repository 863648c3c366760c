/*
 * Carries three values, m_nHubUID, m_strDate and m_fFishLength, each held in a BCrypt wrapper
 * behind a property that forwards to the wrapper's val. Set copies another instance and then calls
 * SetCrypt when IsCrypt is set. Write and Read move the fields through a stream under tags 1, 2
 * and 3, and the JSON methods use keys m1, m2 and m3, built from the same numbers.
 */
using UnityEngine;

public class FishingLandingRankData : BProtocolBase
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

	private BCryptFloat __fFishLength;
	public float m_fFishLength
	{
		get{ return __fFishLength.val; }
		set{ __fFishLength.val = value; }
	}




	public FishingLandingRankData()
	{

		__nHubUID = new BCryptInt64();
		__strDate = new BCryptString();
		__fFishLength = new BCryptFloat();
	}

	public override ushort PacketID ()
	{
		return  0;
	}

	public void Set(FishingLandingRankData v)
	{
				__nHubUID.val =  		v.m_nHubUID;
				__strDate.val =  		v.m_strDate;
				__fFishLength.val =  		v.m_fFishLength;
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
				__fFishLength.SetCrypt();
    }


	public override bool Write(BProtocolStreamWrite s)
	{
		if (!s.Write( __nHubUID, 1 )) 
		{
			return false;
		}

		if (!s.Write( __strDate, 2 )) 
		{
			return false;
		}

		if (!s.Write( __fFishLength, 3 )) 
		{
			return false;
		}


		return true;
	}


	/// <summary>
	/// Reads in the same order and with the same tags as Write and returns false at the first
	/// failed field; fields read before that point keep their new values.
	/// </summary>
	public override bool Read(BProtocolStreamRead s)
	{
		if (!s.Read( __nHubUID, 1 )) 
		{
			return false;
		}
	
		if (!s.Read( __strDate, 2 )) 
		{
			return false;
		}
	
		if (!s.Read( __fFishLength, 3 )) 
		{
			return false;
		}
	

		return true;
	}

	public override void Write(JSONObject json)
	{
				json.SetField("m1", m_nHubUID );
				json.SetField("m2", m_strDate );
				json.SetField("m3", m_fFishLength );
	}

	public override void Read(JSONObject json)
	{
				m_nHubUID =  		(long)json["m1"].n;
				m_strDate =  		json["m2"].str;
				m_fFishLength =  		(float)json["m3"].n;
	}
}
