/// <summary>
/// Holds a request under packet id 5: seven values sit in BCrypt wrappers that the public
/// properties reach through val, and the equipment is a nested object with no setter, filled in
/// place by Set or m_equipment_Set. Set copies another request field by field, then re-runs
/// SetCrypt on every field when IsCrypt is on. Binary Write and Read walk the fields in one order
/// with matching tags 1, 2, 6, 7, 10, 12, 13 and 14, and stop at the first failed step, so a failed
/// Read leaves earlier fields overwritten. JSON keys are m plus the tag.
/// </summary>
public class FishingReqFish : BProtocolBase
{
    public	static ushort PACKET_ID { get { return 5; } }
	public	FishingResFish NewRes { get { return new FishingResFish(); } }

	public	delegate void ResFunc(FishingResFish res);

	private BCryptString __strMapID;
	private FishingEquipment __equipment;
	private BCryptInt __iLevel;
	private BCryptBool __bCastingMission;
	private BCryptBool __bNight;
	private BCryptString __strContestID;
	private BCryptString __strContestRuleID;
	private BCryptString __strContestFishID;

    public	FishingReqFish()
	{
		__strMapID = new BCryptString();
		__equipment = new FishingEquipment();
		__iLevel = new BCryptInt();
		__bCastingMission = new BCryptBool();
		__bNight = new BCryptBool();
		__strContestID = new BCryptString();
		__strContestRuleID = new BCryptString();
		__strContestFishID = new BCryptString();
	}

	public	string m_strMapID
	{
		get { return __strMapID.val; }
		set { __strMapID.val = value; }
	}

	public	FishingEquipment m_equipment
	{
		get { return __equipment; }
	}

	public	int m_iLevel
	{
		get { return __iLevel.val; }
		set { __iLevel.val = value; }
	}

	public	bool m_bCastingMission
	{
		get { return __bCastingMission.val; }
		set { __bCastingMission.val = value; }
	}

	public	bool m_bNight
	{
		get { return __bNight.val; }
		set { __bNight.val = value; }
	}

	public	string m_strContestID
	{
		get { return __strContestID.val; }
		set { __strContestID.val = value; }
	}

	public	string m_strContestRuleID
	{
		get { return __strContestRuleID.val; }
		set { __strContestRuleID.val = value; }
	}

	public	string m_strContestFishID
	{
		get { return __strContestFishID.val; }
		set { __strContestFishID.val = value; }
	}

    public override ushort PacketID()
	{ 
		return PACKET_ID; 
	}

	public void Set(FishingReqFish v)
    {
		__strMapID.val = v.m_strMapID;
		__equipment.Set(v.m_equipment);
		__iLevel.val = v.m_iLevel;
		__bCastingMission.val = v.m_bCastingMission;
		__bNight.val = v.m_bNight;
		__strContestID.val = v.m_strContestID;
		__strContestRuleID.val = v.m_strContestRuleID;
		__strContestFishID.val = v.m_strContestFishID;

        if(IsCrypt)
        {
            SetCrypt();
        }
    }

	public void m_equipment_Set(FishingEquipment v)
	{
		__equipment.Set(v);
	}

    public override void SetCrypt()
    {
        base.SetCrypt();

		__strMapID.SetCrypt();
		__equipment.SetCrypt();
		__iLevel.SetCrypt();
		__bCastingMission.SetCrypt();
		__bNight.SetCrypt();
		__strContestID.SetCrypt();
		__strContestRuleID.SetCrypt();
		__strContestFishID.SetCrypt();
    }

    public override bool Write(BProtocolStreamWrite s)
    {
		if(!s.Write(__strMapID, 1)) // strMapID
		{
            return false;
		}

		if(!s.WriteClass<FishingEquipment>(m_equipment, 2)) // equipment
		{
            return false;
		}

		if(!s.Write(__iLevel, 6)) // iLevel
		{
            return false;
		}

		if(!s.Write(__bCastingMission, 7)) // bCastingMission
		{
            return false;
		}

		if(!s.Write(__bNight, 10)) // bNight
		{
            return false;
		}

		if(!s.Write(__strContestID, 12)) // strContestID
		{
            return false;
		}

		if(!s.Write(__strContestRuleID, 13)) // strContestRuleID
		{
            return false;
		}

		if(!s.Write(__strContestFishID, 14)) // strContestFishID
		{
            return false;
		}

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if(!s.Read(__strMapID, 1)) // strMapID
		{
            return false;
		}

		if(!s.ReadClass<FishingEquipment>(m_equipment, 2)) // equipment
		{
            return false;
		}

		if(!s.Read(__iLevel, 6)) // iLevel
		{
            return false;
		}

		if(!s.Read(__bCastingMission, 7)) // bCastingMission
		{
            return false;
		}

		if(!s.Read(__bNight, 10)) // bNight
		{
            return false;
		}

		if(!s.Read(__strContestID, 12)) // strContestID
		{
            return false;
		}

		if(!s.Read(__strContestRuleID, 13)) // strContestRuleID
		{
            return false;
		}

		if(!s.Read(__strContestFishID, 14)) // strContestFishID
		{
            return false;
		}

        return true;
    }
    
	public override void Write(JSONObject json)
	{
		json.SetField("m1", m_strMapID); // strMapID
		{
			JSONObject classJson = JSONObject.obj;
			m_equipment.Write(classJson);
			json.SetField("m2", classJson); // equipment
		}
		json.SetField("m6", m_iLevel); // iLevel
		json.SetField("m7", m_bCastingMission); // bCastingMission
		json.SetField("m10", m_bNight); // bNight
		json.SetField("m12", m_strContestID); // strContestID
		json.SetField("m13", m_strContestRuleID); // strContestRuleID
		json.SetField("m14", m_strContestFishID); // strContestFishID
	}

	public override void Read(JSONObject json)
	{
		m_strMapID = json["m1"].str; // strMapID
        m_equipment.Read(json["m2"]); // equipment
		m_iLevel = (int)json["m6"].n; // iLevel
		m_bCastingMission = json["m7"].b; // bCastingMission
		m_bNight = json["m10"].b; // bNight
		m_strContestID = json["m12"].str; // strContestID
		m_strContestRuleID = json["m13"].str; // strContestRuleID
		m_strContestFishID = json["m14"].str; // strContestFishID
	}
}
