/*
 * Holds a contest record: an id, begin and end times, map, fish and rule ids, gold and cash costs,
 * level bounds, a reward list and two more strings. Each scalar sits in a BCrypt wrapper behind a
 * val property. Unlike the two packets in this set, it has no PACKET_ID and its PacketID returns
 * 0. Set copies another record and re-runs SetCrypt when IsCrypt is on. Binary Write and Read
 * share tags 1 and 3 to 14 in the same order and stop at the first failure. JSON keys are m plus
 * the tag, with the rewards as an array of objects.
 */
using System;

public class FishingContest : BProtocolBase
{
    private BCryptString __strID;
	private BCryptInt __iTimeBegin;
	private BCryptInt __iTimeEnd;
	private BCryptString __strMapID;
	private BCryptString __strFishID;
	private BCryptString __strRuleID;
	private BCryptInt __iCostGold;
	private BCryptInt __iCostCash;
	private BCryptInt __iLevelMin;
	private BCryptInt __iLevelMax;
	private BCryptList<FishingContestReward> __listReward;
	private BCryptString __strCash;
	private BCryptString __strGold;

    /// <summary>
    /// Builds all twelve scalar wrappers and the reward list here, so none is null and the
    /// properties dereference them directly.
    /// </summary>
    public	FishingContest()
	{
		__strID = new BCryptString();
		__iTimeBegin = new BCryptInt();
		__iTimeEnd = new BCryptInt();
		__strMapID = new BCryptString();
		__strFishID = new BCryptString();
		__strRuleID = new BCryptString();
		__iCostGold = new BCryptInt();
		__iCostCash = new BCryptInt();
		__iLevelMin = new BCryptInt();
		__iLevelMax = new BCryptInt();
		__listReward = new BCryptList<FishingContestReward>();
		__strCash = new BCryptString();
		__strGold = new BCryptString();
	}

	public	string m_strID
	{
		get { return __strID.val; }
		set { __strID.val = value; }
	}

	public	int m_iTimeBegin
	{
		get { return __iTimeBegin.val; }
		set { __iTimeBegin.val = value; }
	}

	public	int m_iTimeEnd
	{
		get { return __iTimeEnd.val; }
		set { __iTimeEnd.val = value; }
	}

	public	string m_strMapID
	{
		get { return __strMapID.val; }
		set { __strMapID.val = value; }
	}

	public	string m_strFishID
	{
		get { return __strFishID.val; }
		set { __strFishID.val = value; }
	}

	public	string m_strRuleID
	{
		get { return __strRuleID.val; }
		set { __strRuleID.val = value; }
	}

	public	int m_iCostGold
	{
		get { return __iCostGold.val; }
		set { __iCostGold.val = value; }
	}

	public	int m_iCostCash
	{
		get { return __iCostCash.val; }
		set { __iCostCash.val = value; }
	}

	/// <summary>
	/// m_iLevelMin and m_iLevelMax are stored as given; this class never compares them.
	/// </summary>
	public	int m_iLevelMin
	{
		get { return __iLevelMin.val; }
		set { __iLevelMin.val = value; }
	}

	public	int m_iLevelMax
	{
		get { return __iLevelMax.val; }
		set { __iLevelMax.val = value; }
	}

	/// <summary>
	/// The reward list has only a getter; Set and both Read methods fill this one instance.
	/// </summary>
	public	BCryptList<FishingContestReward> m_listReward
	{
		get { return __listReward; }
	}

	public	string m_strCash
	{
		get { return __strCash.val; }
		set { __strCash.val = value; }
	}

	public	string m_strGold
	{
		get { return __strGold.val; }
		set { __strGold.val = value; }
	}

    /// <summary>
    /// Returns 0 instead of a named packet constant, unlike FishingReqFish (5) and FishingResFish
    /// (6).
    /// </summary>
    public override ushort PacketID()
	{ 
		return 0; 
	}

	/// <summary>
	/// Copies v field by field, with the rewards going through BCryptList.Set. It then calls
	/// SetCrypt once when IsCrypt is on, so the wrappers holding new values are processed after the
	/// copy.
	/// </summary>
	public void Set(FishingContest v)
    {
		__strID.val = v.m_strID;
		__iTimeBegin.val = v.m_iTimeBegin;
		__iTimeEnd.val = v.m_iTimeEnd;
		__strMapID.val = v.m_strMapID;
		__strFishID.val = v.m_strFishID;
		__strRuleID.val = v.m_strRuleID;
		__iCostGold.val = v.m_iCostGold;
		__iCostCash.val = v.m_iCostCash;
		__iLevelMin.val = v.m_iLevelMin;
		__iLevelMax.val = v.m_iLevelMax;
		__listReward.Set(v.m_listReward);
		__strCash.val = v.m_strCash;
		__strGold.val = v.m_strGold;

        if(IsCrypt)
        {
            SetCrypt();
        }
    }

    /// <summary>
    /// Calls the base first, then all 13 fields in declaration order. Any new field must be added
    /// here as well as in Set, Write, Read and the JSON methods.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();

		__strID.SetCrypt();
		__iTimeBegin.SetCrypt();
		__iTimeEnd.SetCrypt();
		__strMapID.SetCrypt();
		__strFishID.SetCrypt();
		__strRuleID.SetCrypt();
		__iCostGold.SetCrypt();
		__iCostCash.SetCrypt();
		__iLevelMin.SetCrypt();
		__iLevelMax.SetCrypt();
		__listReward.SetCrypt();
		__strCash.SetCrypt();
		__strGold.SetCrypt();
    }

    /// <summary>
    /// Tags run 1, then 3 to 14, with 2 unused, and Read must use the same tag and position for
    /// each field. The first failed write returns false and skips the rest.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
		if(!s.Write(__strID, 1)) // strID
		{
            return false;
		}

		if(!s.Write(__iTimeBegin, 3)) // iTimeBegin
		{
            return false;
		}

		if(!s.Write(__iTimeEnd, 4)) // iTimeEnd
		{
            return false;
		}

		if(!s.Write(__strMapID, 5)) // strMapID
		{
            return false;
		}

		if(!s.Write(__strFishID, 6)) // strFishID
		{
            return false;
		}

		if(!s.Write(__strRuleID, 7)) // strRuleID
		{
            return false;
		}

		if(!s.Write(__iCostGold, 8)) // iCostGold
		{
            return false;
		}

		if(!s.Write(__iCostCash, 9)) // iCostCash
		{
            return false;
		}

		if(!s.Write(__iLevelMin, 10)) // iLevelMin
		{
            return false;
		}

		if(!s.Write(__iLevelMax, 11)) // iLevelMax
		{
            return false;
		}

		// The reward list is written as a typed array between the level bounds and the two
		// trailing strings.
		if(!s.WriteArray<FishingContestReward>(m_listReward, 12)) // listReward
		{
            return false;
		}

		if(!s.Write(__strCash, 13)) // strCash
		{
            return false;
		}

		if(!s.Write(__strGold, 14)) // strGold
		{
            return false;
		}

        return true;
    }

    /// <summary>
    /// Mirrors Write. A false from any step returns at once, leaving earlier fields updated and
    /// later ones untouched.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if(!s.Read(__strID, 1)) // strID
		{
            return false;
		}

		if(!s.Read(__iTimeBegin, 3)) // iTimeBegin
		{
            return false;
		}

		if(!s.Read(__iTimeEnd, 4)) // iTimeEnd
		{
            return false;
		}

		if(!s.Read(__strMapID, 5)) // strMapID
		{
            return false;
		}

		if(!s.Read(__strFishID, 6)) // strFishID
		{
            return false;
		}

		if(!s.Read(__strRuleID, 7)) // strRuleID
		{
            return false;
		}

		if(!s.Read(__iCostGold, 8)) // iCostGold
		{
            return false;
		}

		if(!s.Read(__iCostCash, 9)) // iCostCash
		{
            return false;
		}

		if(!s.Read(__iLevelMin, 10)) // iLevelMin
		{
            return false;
		}

		if(!s.Read(__iLevelMax, 11)) // iLevelMax
		{
            return false;
		}

		if(!s.ReadArray<FishingContestReward>(m_listReward, 12)) // listReward
		{
            return false;
		}

		if(!s.Read(__strCash, 13)) // strCash
		{
            return false;
		}

		if(!s.Read(__strGold, 14)) // strGold
		{
            return false;
		}

        return true;
    }
    
	/// <summary>
	/// The JSON keys copy the binary tags, so m2 is absent here too.
	/// </summary>
	public override void Write(JSONObject json)
	{
		json.SetField("m1", m_strID); // strID
		json.SetField("m3", m_iTimeBegin); // iTimeBegin
		json.SetField("m4", m_iTimeEnd); // iTimeEnd
		json.SetField("m5", m_strMapID); // strMapID
		json.SetField("m6", m_strFishID); // strFishID
		json.SetField("m7", m_strRuleID); // strRuleID
		json.SetField("m8", m_iCostGold); // iCostGold
		json.SetField("m9", m_iCostCash); // iCostCash
		json.SetField("m10", m_iLevelMin); // iLevelMin
		json.SetField("m11", m_iLevelMax); // iLevelMax
		{
			// The rewards become an array of objects, one per element in list order, each filled
			// by that reward's Write; an empty list gives an empty array.
			JSONObject arrayJson = JSONObject.arr;
			foreach(FishingContestReward a in m_listReward)
			{
				JSONObject aJson = JSONObject.obj;
				a.Write(aJson);
				arrayJson.Add(aJson);
			}

			json.SetField("m12", arrayJson); // listReward
		}
		json.SetField("m13", m_strCash); // strCash
		json.SetField("m14", m_strGold); // strGold
	}

	/// <summary>
	/// Int fields come from the double .n and are truncated by the cast, so 12.9 gives 12.
	/// </summary>
	public override void Read(JSONObject json)
	{
		m_strID = json["m1"].str; // strID
		m_iTimeBegin = (int)json["m3"].n; // iTimeBegin
		m_iTimeEnd = (int)json["m4"].n; // iTimeEnd
		m_strMapID = json["m5"].str; // strMapID
		m_strFishID = json["m6"].str; // strFishID
		m_strRuleID = json["m7"].str; // strRuleID
		m_iCostGold = (int)json["m8"].n; // iCostGold
		m_iCostCash = (int)json["m9"].n; // iCostCash
		m_iLevelMin = (int)json["m10"].n; // iLevelMin
		m_iLevelMax = (int)json["m11"].n; // iLevelMax
		// A NULL m12 leaves the reward list as it is. Otherwise object entries are read into new
		// FishingContestReward items and appended after any existing ones.
		if(json["m12"].type != JSONObject.Type.NULL) // listReward
		{
            JSONObject arrayJson = json["m12"];
            foreach(JSONObject aJson in arrayJson.list)
            {
				// Non-object entries are skipped, with an error logged only when D.L is true.
				if(aJson.type != JSONObject.Type.OBJECT)
				{
					if(D.L)
					{
						UnityEngine.Debug.LogError("json is not object," + aJson.type);
					}
					continue;
				}

				FishingContestReward a = new FishingContestReward();
				a.Read(aJson);
				m_listReward.Add(a);
            }
        }
		// m13 and m14 are read after the list, matching Write's order. JSON lookup is by key, so
		// the order has no effect here.
		m_strCash = json["m13"].str; // strCash
		m_strGold = json["m14"].str; // strGold
	}
}
