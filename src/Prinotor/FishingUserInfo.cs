/// <summary>
/// Holds a user's fishing-game state (level, currencies, items, equipment, quests, aquariums,
/// counters and completion lists) as a protocol object that can be copied, passed through SetCrypt,
/// and moved through both a tagged binary stream and JSON. Every value sits in a BCrypt wrapper,
/// list or nested protocol object created in the constructor. Scalar properties read and write the
/// wrapper's val, while list and nested-object properties return the shared instance itself. Set
/// copies another instance member by member and then calls SetCrypt when IsCrypt is true, and
/// SetCrypt passes the call to the base and to every member. Binary Write and Read pair each member
/// with a fixed numeric tag, and the JSON pair uses the same numbers as keys "m1" to "m42", so all
/// four methods must keep one tag table and one order.
/// </summary>
public class FishingUserInfo : BProtocolBase
{
	/// <summary>
	/// Each scalar field is a wrapper reached from outside only through its val. Write, Read and
	/// SetCrypt work on the wrappers directly, not on the plain values.
	/// </summary>
	private BCryptInt __iLevel;
	private BCryptInt __iExp;
	private BCryptInt __iCash;
	private BCryptInt __iGold;
	/// <summary>
	/// List fields are never reassigned after construction. Callers get this same list through
	/// m_listItem, and both Read methods fill it in place.
	/// </summary>
	private BCryptList<FishingItem> __listItem;
	/// <summary>
	/// Nested protocol objects have no property setter. m_equipment_Set copies into this instance
	/// instead of swapping the reference.
	/// </summary>
	private FishingEquipment __equipment;
	private BCryptList<FishingRecord> __listRecord;
	private BCryptList<FishingAchievement> __listAchievement;
	private BCryptInt __iEnergy;
	/// <summary>
	/// Kept as a plain string. Nothing in this class parses or checks its format.
	/// </summary>
	private BCryptString __dateLastTime;
	private FishingQuestList __quests;
	/// <summary>
	/// Several lists share FishingKeyValue as their element type: tickets, first-enter, fishbook
	/// and the two completion lists. They differ only by field and tag.
	/// </summary>
	private BCryptList<FishingKeyValue> __listTicket;
	/// <summary>
	/// The only float member. JSON Read casts the incoming number with (float) at key m16.
	/// </summary>
	private BCryptFloat __fBuffAmount;
	private BCryptString __strDailyQuestDate;
	private BCryptString __strBuffEndDate;
	private BCryptList<FishingMapMission> __listMapMission;
	/// <summary>
	/// This list and the next share FishingQuestParam and are kept apart only by their tags, 20 and
	/// 21, in both the binary and JSON forms.
	/// </summary>
	private BCryptList<FishingQuestParam> __listQuestParam;
	private BCryptList<FishingQuestParam> __listQuestDailyParam;
	private BCryptList<FishingAquarium> __listAquarium;
	private BCryptString __strMainAquaID;
	private BCryptList<FishingKeyValue> __listFirstEnter;
	private BCryptInt __iSlotRod;
	private BCryptInt __iGachaTicket;
	private BCryptList<FishingKeyValue> __listFishbook;
	private BCryptInt __iCommonFishCombo;
	private BCryptInt __iOverTensionCombo;
	private BCryptInt __iOverLineCombo;
	private BCryptInt __iAskBuyLureCnt;
	private BCryptInt __iAskBuyRodCnt;
	private BCryptInt __iAskBuyLineCnt;
	private BCryptInt __iGachaGoldTicket;
	private BCryptInt __iGachaCashTicket;
	/// <summary>
	/// The only bool member. It is written with tag 39 and read from JSON through .b.
	/// </summary>
	private BCryptBool __bSocialPopup;
	/// <summary>
	/// Serialized as a nested object with tag 40, like the equipment (6) and the quest list (13).
	/// </summary>
	private FishingQuestCompleteV2 __QuestComplete;
	private BCryptList<FishingKeyValue> __listAchievementComplete;
	private BCryptList<FishingKeyValue> __listEventComplete;

	/// <summary>
	/// Allocates every wrapper, list and nested object up front. As a result, no getter, Set,
	/// SetCrypt, Write or Read meets a null member on a newly constructed instance.
	/// </summary>
	public FishingUserInfo()
	{
this.__iLevel = new BCryptInt();
this.__iExp = new BCryptInt();
this.__iCash = new BCryptInt();
this.__iGold = new BCryptInt();
this.__listItem = new BCryptList<FishingItem>();
this.__equipment = new FishingEquipment();
this.__listRecord = new BCryptList<FishingRecord>();
this.__listAchievement = new BCryptList<FishingAchievement>();
this.__iEnergy = new BCryptInt();
this.__dateLastTime = new BCryptString();
this.__quests = new FishingQuestList();
this.__listTicket = new BCryptList<FishingKeyValue>();
this.__fBuffAmount = new BCryptFloat();
this.__strDailyQuestDate = new BCryptString();
this.__strBuffEndDate = new BCryptString();
this.__listMapMission = new BCryptList<FishingMapMission>();
this.__listQuestParam = new BCryptList<FishingQuestParam>();
this.__listQuestDailyParam = new BCryptList<FishingQuestParam>();
this.__listAquarium = new BCryptList<FishingAquarium>();
this.__strMainAquaID = new BCryptString();
this.__listFirstEnter = new BCryptList<FishingKeyValue>();
this.__iSlotRod = new BCryptInt();
this.__iGachaTicket = new BCryptInt();
this.__listFishbook = new BCryptList<FishingKeyValue>();
this.__iCommonFishCombo = new BCryptInt();
this.__iOverTensionCombo = new BCryptInt();
this.__iOverLineCombo = new BCryptInt();
this.__iAskBuyLureCnt = new BCryptInt();
this.__iAskBuyRodCnt = new BCryptInt();
this.__iAskBuyLineCnt = new BCryptInt();
this.__iGachaGoldTicket = new BCryptInt();
this.__iGachaCashTicket = new BCryptInt();
this.__bSocialPopup = new BCryptBool();
this.__QuestComplete = new FishingQuestCompleteV2();
this.__listAchievementComplete = new BCryptList<FishingKeyValue>();
this.__listEventComplete = new BCryptList<FishingKeyValue>();
	}


	/// <summary>
	/// Scalar properties forward to the wrapper's val. A setter stores into the existing wrapper
	/// and never replaces it, so the wrapper SetCrypt and Write see is always the one this object
	/// owns.
	/// </summary>
	public int m_iLevel
	{
		get{ return this.__iLevel.val; }	
		set{ this.__iLevel.val = value; }	
	}

	public int m_iExp
	{
		get{ return this.__iExp.val; }	
		set{ this.__iExp.val = value; }	
	}

	public int m_iCash
	{
		get{ return this.__iCash.val; }	
		set{ this.__iCash.val = value; }	
	}

	public int m_iGold
	{
		get{ return this.__iGold.val; }	
		set{ this.__iGold.val = value; }	
	}

	/// <summary>
	/// Returns the live list, not a copy. Changes a caller makes to it change this object's state
	/// and show up in later Write output.
	/// </summary>
	public BCryptList<FishingItem> m_listItem
	{
		get{ return this.__listItem; }	
	}
	
	public FishingEquipment m_equipment
	{
		get{ return this.__equipment; }	
	}
	
	public BCryptList<FishingRecord> m_listRecord
	{
		get{ return this.__listRecord; }	
	}
	
	public BCryptList<FishingAchievement> m_listAchievement
	{
		get{ return this.__listAchievement; }	
	}

	public int m_iEnergy
	{
		get{ return this.__iEnergy.val; }	
		set{ this.__iEnergy.val = value; }	
	}

	/// <summary>
	/// Exposes the wrapper's string as is. Nothing converts it to a date type, despite the prefix.
	/// </summary>
	public string m_dateLastTime
	{
		get{ return this.__dateLastTime.val; }	
		set{ this.__dateLastTime.val = value; }	
	}
	
	public FishingQuestList m_quests
	{
		get{ return this.__quests; }	
	}
	
	public BCryptList<FishingKeyValue> m_listTicket
	{
		get{ return this.__listTicket; }	
	}

	/// <summary>
	/// Getter and setter pass a float through the float wrapper without rounding or range checks.
	/// </summary>
	public float m_fBuffAmount
	{
		get{ return this.__fBuffAmount.val; }	
		set{ this.__fBuffAmount.val = value; }	
	}

	public string m_strDailyQuestDate
	{
		get{ return this.__strDailyQuestDate.val; }	
		set{ this.__strDailyQuestDate.val = value; }	
	}

	public string m_strBuffEndDate
	{
		get{ return this.__strBuffEndDate.val; }	
		set{ this.__strBuffEndDate.val = value; }	
	}
	
	public BCryptList<FishingMapMission> m_listMapMission
	{
		get{ return this.__listMapMission; }	
	}
	
	public BCryptList<FishingQuestParam> m_listQuestParam
	{
		get{ return this.__listQuestParam; }	
	}
	
	public BCryptList<FishingQuestParam> m_listQuestDailyParam
	{
		get{ return this.__listQuestDailyParam; }	
	}
	
	public BCryptList<FishingAquarium> m_listAquarium
	{
		get{ return this.__listAquarium; }	
	}

	public string m_strMainAquaID
	{
		get{ return this.__strMainAquaID.val; }	
		set{ this.__strMainAquaID.val = value; }	
	}
	
	public BCryptList<FishingKeyValue> m_listFirstEnter
	{
		get{ return this.__listFirstEnter; }	
	}

	/// <summary>
	/// Like every int property here, the setter takes any int value. No bounds are enforced in this
	/// class.
	/// </summary>
	public int m_iSlotRod
	{
		get{ return this.__iSlotRod.val; }	
		set{ this.__iSlotRod.val = value; }	
	}

	public int m_iGachaTicket
	{
		get{ return this.__iGachaTicket.val; }	
		set{ this.__iGachaTicket.val = value; }	
	}
	
	public BCryptList<FishingKeyValue> m_listFishbook
	{
		get{ return this.__listFishbook; }	
	}
	
	public int m_iCommonFishCombo
	{
		get{ return this.__iCommonFishCombo.val; }	
		set{ this.__iCommonFishCombo.val = value; }	
	}

	public int m_iOverTensionCombo
	{
		get{ return this.__iOverTensionCombo.val; }	
		set{ this.__iOverTensionCombo.val = value; }	
	}

	public int m_iOverLineCombo
	{
		get{ return this.__iOverLineCombo.val; }	
		set{ this.__iOverLineCombo.val = value; }	
	}

	public int m_iAskBuyLureCnt
	{
		get{ return this.__iAskBuyLureCnt.val; }	
		set{ this.__iAskBuyLureCnt.val = value; }	
	}

	public int m_iAskBuyRodCnt
	{
		get{ return this.__iAskBuyRodCnt.val; }	
		set{ this.__iAskBuyRodCnt.val = value; }	
	}

	public int m_iAskBuyLineCnt
	{
		get{ return this.__iAskBuyLineCnt.val; }	
		set{ this.__iAskBuyLineCnt.val = value; }	
	}

	public int m_iGachaGoldTicket
	{
		get{ return this.__iGachaGoldTicket.val; }	
		set{ this.__iGachaGoldTicket.val = value; }	
	}

	public int m_iGachaCashTicket
	{
		get{ return this.__iGachaCashTicket.val; }	
		set{ this.__iGachaCashTicket.val = value; }	
	}

	public bool m_bSocialPopup
	{
		get{ return this.__bSocialPopup.val; }	
		set{ this.__bSocialPopup.val = value; }	
	}
	
	/// <summary>
	/// Read-only reference to the nested object. Replace its contents with m_QuestComplete_Set, not
	/// by assignment.
	/// </summary>
	public FishingQuestCompleteV2 m_QuestComplete
	{
		get{ return this.__QuestComplete; }	
	}
	
	public BCryptList<FishingKeyValue> m_listAchievementComplete
	{
		get{ return this.__listAchievementComplete; }	
	}
	
	public BCryptList<FishingKeyValue> m_listEventComplete
	{
		get{ return this.__listEventComplete; }	
	}
	

	/// <summary>
	/// Returns the constant 0 whatever the object's state.
	/// </summary>
	public override ushort PacketID()
	{
		return 0;
	}
	
	//복사하기
	public void Set(FishingUserInfo v)
	{
		// Copies v into this instance member by member. Scalars go through v's property getters
		// into this object's own wrappers, and lists and nested objects go through their own Set.
		// Every field therefore keeps pointing at the same instance that callers may already hold.
		this.__iLevel.val = v.m_iLevel;
		this.__iExp.val = v.m_iExp;
		this.__iCash.val = v.m_iCash;
		this.__iGold.val = v.m_iGold;
		// List members are copied with the list's Set instead of assignment, which keeps this
		// field on this object's own list rather than v's.
		this.__listItem.Set(v.m_listItem);
		this.__equipment.Set(v.m_equipment);
		this.__listRecord.Set(v.m_listRecord);
		this.__listAchievement.Set(v.m_listAchievement);
		this.__iEnergy.val = v.m_iEnergy;
		this.__dateLastTime.val = v.m_dateLastTime;
		this.__quests.Set(v.m_quests);
		this.__listTicket.Set(v.m_listTicket);
		this.__fBuffAmount.val = v.m_fBuffAmount;
		this.__strDailyQuestDate.val = v.m_strDailyQuestDate;
		this.__strBuffEndDate.val = v.m_strBuffEndDate;
		this.__listMapMission.Set(v.m_listMapMission);
		this.__listQuestParam.Set(v.m_listQuestParam);
		this.__listQuestDailyParam.Set(v.m_listQuestDailyParam);
		this.__listAquarium.Set(v.m_listAquarium);
		this.__strMainAquaID.val = v.m_strMainAquaID;
		this.__listFirstEnter.Set(v.m_listFirstEnter);
		this.__iSlotRod.val = v.m_iSlotRod;
		this.__iGachaTicket.val = v.m_iGachaTicket;
		this.__listFishbook.Set(v.m_listFishbook);
		this.__iCommonFishCombo.val = v.m_iCommonFishCombo;
		this.__iOverTensionCombo.val = v.m_iOverTensionCombo;
		this.__iOverLineCombo.val = v.m_iOverLineCombo;
		this.__iAskBuyLureCnt.val = v.m_iAskBuyLureCnt;
		this.__iAskBuyRodCnt.val = v.m_iAskBuyRodCnt;
		this.__iAskBuyLineCnt.val = v.m_iAskBuyLineCnt;
		this.__iGachaGoldTicket.val = v.m_iGachaGoldTicket;
		this.__iGachaCashTicket.val = v.m_iGachaCashTicket;
		this.__bSocialPopup.val = v.m_bSocialPopup;
		this.__QuestComplete.Set(v.m_QuestComplete);
		this.__listAchievementComplete.Set(v.m_listAchievementComplete);
		this.__listEventComplete.Set(v.m_listEventComplete);
		
		// SetCrypt runs only after every member has been copied, so it covers the new values.
		// IsCrypt comes from the base class and decides whether it runs at all.
		if(IsCrypt) SetCrypt();
	}
	
	
	/// <summary>
	/// Copies v into the existing equipment object. Unlike Set(FishingUserInfo), this method does
	/// not call SetCrypt.
	/// </summary>
	public void m_equipment_Set(FishingEquipment v)
	{
		this.__equipment.Set(v);
	}
	
	/// <summary>
	/// Copies v into the existing quest list. As with the equipment helper, SetCrypt is not called
	/// here.
	/// </summary>
	public void m_quests_Set(FishingQuestList v)
	{
		this.__quests.Set(v);
	}
	
	/// <summary>
	/// Copies v into the existing completion object. SetCrypt is not called here either.
	/// </summary>
	public void m_QuestComplete_Set(FishingQuestCompleteV2 v)
	{
		this.__QuestComplete.Set(v);
	}

	

	/// <summary>
	/// Forwards SetCrypt to the base and then to all 36 members in declaration order, lists and
	/// nested objects included. A member added to the class needs a line here as well as in Set,
	/// Write and Read.
	/// </summary>
	public override void SetCrypt()
	{
		// The base call comes first, before any member.
		base.SetCrypt();
		this.__iLevel.SetCrypt();
		this.__iExp.SetCrypt();
		this.__iCash.SetCrypt();
		this.__iGold.SetCrypt();
		this.__listItem.SetCrypt();
		this.__equipment.SetCrypt();
		this.__listRecord.SetCrypt();
		this.__listAchievement.SetCrypt();
		this.__iEnergy.SetCrypt();
		this.__dateLastTime.SetCrypt();
		this.__quests.SetCrypt();
		this.__listTicket.SetCrypt();
		this.__fBuffAmount.SetCrypt();
		this.__strDailyQuestDate.SetCrypt();
		this.__strBuffEndDate.SetCrypt();
		this.__listMapMission.SetCrypt();
		this.__listQuestParam.SetCrypt();
		this.__listQuestDailyParam.SetCrypt();
		this.__listAquarium.SetCrypt();
		this.__strMainAquaID.SetCrypt();
		this.__listFirstEnter.SetCrypt();
		this.__iSlotRod.SetCrypt();
		this.__iGachaTicket.SetCrypt();
		this.__listFishbook.SetCrypt();
		this.__iCommonFishCombo.SetCrypt();
		this.__iOverTensionCombo.SetCrypt();
		this.__iOverLineCombo.SetCrypt();
		this.__iAskBuyLureCnt.SetCrypt();
		this.__iAskBuyRodCnt.SetCrypt();
		this.__iAskBuyLineCnt.SetCrypt();
		this.__iGachaGoldTicket.SetCrypt();
		this.__iGachaCashTicket.SetCrypt();
		this.__bSocialPopup.SetCrypt();
		this.__QuestComplete.SetCrypt();
		this.__listAchievementComplete.SetCrypt();
		this.__listEventComplete.SetCrypt();
	}

	/// <summary>
	/// Writes each member to the binary stream with a fixed numeric tag. At the first call that
	/// returns false it stops and returns false, and members already written stay in the stream.
	/// Tags 8, 10, 15, 26, 27 and 28 are not used. Read mirrors this exact sequence, so changing a
	/// tag or a position means changing both methods.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
	{
		// The scalar wrapper itself is passed with its tag, not its val.
		if (false == s.Write(this.__iLevel, 1)) return false;
		if (false == s.Write(this.__iExp, 2)) return false;
		if (false == s.Write(this.__iCash, 3)) return false;
		if (false == s.Write(this.__iGold, 4)) return false;
		// Lists go through WriteArray and nested objects through WriteClass. Both are given the
		// property, which returns the same instance as the field.
		if (false == s.WriteArray<FishingItem>(m_listItem, 5)) return false;
		if (false == s.WriteClass<FishingEquipment>(m_equipment, 6)) return false;
		if (false == s.WriteArray<FishingRecord>(m_listRecord, 7)) return false;
		// Tag 8 is skipped between the record list (7) and this list (9), and Read skips it as
		// well.
		if (false == s.WriteArray<FishingAchievement>(m_listAchievement, 9)) return false;
		if (false == s.Write(this.__iEnergy, 11)) return false;
		if (false == s.Write(this.__dateLastTime, 12)) return false;
		if (false == s.WriteClass<FishingQuestList>(m_quests, 13)) return false;
		if (false == s.WriteArray<FishingKeyValue>(m_listTicket, 14)) return false;
		if (false == s.Write(this.__fBuffAmount, 16)) return false;
		if (false == s.Write(this.__strDailyQuestDate, 17)) return false;
		if (false == s.Write(this.__strBuffEndDate, 18)) return false;
		if (false == s.WriteArray<FishingMapMission>(m_listMapMission, 19)) return false;
		if (false == s.WriteArray<FishingQuestParam>(m_listQuestParam, 20)) return false;
		if (false == s.WriteArray<FishingQuestParam>(m_listQuestDailyParam, 21)) return false;
		if (false == s.WriteArray<FishingAquarium>(m_listAquarium, 22)) return false;
		if (false == s.Write(this.__strMainAquaID, 23)) return false;
		if (false == s.WriteArray<FishingKeyValue>(m_listFirstEnter, 24)) return false;
		if (false == s.Write(this.__iSlotRod, 25)) return false;
		// Tags jump from 25 to 29 here, and Read makes the same jump.
		if (false == s.Write(this.__iGachaTicket, 29)) return false;
		if (false == s.WriteArray<FishingKeyValue>(m_listFishbook, 30)) return false;
		if (false == s.Write(this.__iCommonFishCombo, 31)) return false;
		if (false == s.Write(this.__iOverTensionCombo, 32)) return false;
		if (false == s.Write(this.__iOverLineCombo, 33)) return false;
		if (false == s.Write(this.__iAskBuyLureCnt, 34)) return false;
		if (false == s.Write(this.__iAskBuyRodCnt, 35)) return false;
		if (false == s.Write(this.__iAskBuyLineCnt, 36)) return false;
		if (false == s.Write(this.__iGachaGoldTicket, 37)) return false;
		if (false == s.Write(this.__iGachaCashTicket, 38)) return false;
		if (false == s.Write(this.__bSocialPopup, 39)) return false;
		if (false == s.WriteClass<FishingQuestCompleteV2>(m_QuestComplete, 40)) return false;
		if (false == s.WriteArray<FishingKeyValue>(m_listAchievementComplete, 41)) return false;
		if (false == s.WriteArray<FishingKeyValue>(m_listEventComplete, 42)) return false;
		
		// Reached only when every one of the 36 writes succeeded.
		return true;
	}
	
	/// <summary>
	/// Reads members back in the same order and with the same tags as Write, returning false at the
	/// first failed read. Members read before the failure keep their new values, and the rest keep
	/// whatever they held.
	/// </summary>
	public override bool Read(BProtocolStreamRead s)
	{
		// Scalar reads store straight into this object's wrappers, replacing their current values.
		if (false == s.Read(this.__iLevel, 1)) return false;
		if (false == s.Read(this.__iExp, 2)) return false;
		if (false == s.Read(this.__iCash, 3)) return false;
		if (false == s.Read(this.__iGold, 4)) return false;
		// ReadArray and ReadClass fill the existing list or nested object taken from the read-only
		// properties, so no member is reallocated.
		if (false == s.ReadArray<FishingItem>(m_listItem, 5)) return false;
		if (false == s.ReadClass<FishingEquipment>(m_equipment, 6)) return false;
		if (false == s.ReadArray<FishingRecord>(m_listRecord, 7)) return false;
		if (false == s.ReadArray<FishingAchievement>(m_listAchievement, 9)) return false;
		if (false == s.Read(this.__iEnergy, 11)) return false;
		if (false == s.Read(this.__dateLastTime, 12)) return false;
		if (false == s.ReadClass<FishingQuestList>(m_quests, 13)) return false;
		if (false == s.ReadArray<FishingKeyValue>(m_listTicket, 14)) return false;
		if (false == s.Read(this.__fBuffAmount, 16)) return false;
		if (false == s.Read(this.__strDailyQuestDate, 17)) return false;
		if (false == s.Read(this.__strBuffEndDate, 18)) return false;
		if (false == s.ReadArray<FishingMapMission>(m_listMapMission, 19)) return false;
		if (false == s.ReadArray<FishingQuestParam>(m_listQuestParam, 20)) return false;
		if (false == s.ReadArray<FishingQuestParam>(m_listQuestDailyParam, 21)) return false;
		if (false == s.ReadArray<FishingAquarium>(m_listAquarium, 22)) return false;
		if (false == s.Read(this.__strMainAquaID, 23)) return false;
		if (false == s.ReadArray<FishingKeyValue>(m_listFirstEnter, 24)) return false;
		if (false == s.Read(this.__iSlotRod, 25)) return false;
		if (false == s.Read(this.__iGachaTicket, 29)) return false;
		if (false == s.ReadArray<FishingKeyValue>(m_listFishbook, 30)) return false;
		if (false == s.Read(this.__iCommonFishCombo, 31)) return false;
		if (false == s.Read(this.__iOverTensionCombo, 32)) return false;
		if (false == s.Read(this.__iOverLineCombo, 33)) return false;
		if (false == s.Read(this.__iAskBuyLureCnt, 34)) return false;
		if (false == s.Read(this.__iAskBuyRodCnt, 35)) return false;
		if (false == s.Read(this.__iAskBuyLineCnt, 36)) return false;
		if (false == s.Read(this.__iGachaGoldTicket, 37)) return false;
		if (false == s.Read(this.__iGachaCashTicket, 38)) return false;
		if (false == s.Read(this.__bSocialPopup, 39)) return false;
		if (false == s.ReadClass<FishingQuestCompleteV2>(m_QuestComplete, 40)) return false;
		if (false == s.ReadArray<FishingKeyValue>(m_listAchievementComplete, 41)) return false;
		if (false == s.ReadArray<FishingKeyValue>(m_listEventComplete, 42)) return false;
		
		return true;
	}
	

	/// <summary>
	/// Writes the same members to JSON under keys built from the binary tag: "m" plus the number,
	/// so tag 11 becomes "m11". Scalars go in as values, nested objects as JSON objects, and lists
	/// as arrays of objects. The key gaps match the tag gaps.
	/// </summary>
	public override void Write(JSONObject json)
	{
		// Scalars are read through the properties, so the plain value goes into JSON, not the
		// wrapper.
		json.SetField("m1", this.m_iLevel);
		json.SetField("m2", this.m_iExp);
		json.SetField("m3", this.m_iCash);
		json.SetField("m4", this.m_iGold);
		{
			// Each list becomes a fresh JSON array with one object per element, filled by that
			// element's own Write. An empty list still produces an empty array under its key.
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingItem v in m_listItem)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m5", jsonArray);
		}
		{
			// Nested objects write into a new JSON object, which is then attached under the key.
			JSONObject jsonData = JSONObject.obj; 
			m_equipment.Write(jsonData); 
			json.SetField("m6", jsonData);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingRecord v in m_listRecord)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m7", jsonArray);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingAchievement v in m_listAchievement)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m9", jsonArray);
		}
		json.SetField("m11", this.m_iEnergy);
		json.SetField("m12", this.m_dateLastTime);
		{
			JSONObject jsonData = JSONObject.obj; 
			m_quests.Write(jsonData); 
			json.SetField("m13", jsonData);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingKeyValue v in m_listTicket)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m14", jsonArray);
		}
		// The buff amount is written as a JSON number, and Read casts it back with (float).
		json.SetField("m16", this.m_fBuffAmount);
		json.SetField("m17", this.m_strDailyQuestDate);
		json.SetField("m18", this.m_strBuffEndDate);
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingMapMission v in m_listMapMission)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m19", jsonArray);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingQuestParam v in m_listQuestParam)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m20", jsonArray);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingQuestParam v in m_listQuestDailyParam)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m21", jsonArray);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingAquarium v in m_listAquarium)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m22", jsonArray);
		}
		json.SetField("m23", this.m_strMainAquaID);
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingKeyValue v in m_listFirstEnter)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m24", jsonArray);
		}
		json.SetField("m25", this.m_iSlotRod);
		json.SetField("m29", this.m_iGachaTicket);
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingKeyValue v in m_listFishbook)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m30", jsonArray);
		}
		json.SetField("m31", this.m_iCommonFishCombo);
		json.SetField("m32", this.m_iOverTensionCombo);
		json.SetField("m33", this.m_iOverLineCombo);
		json.SetField("m34", this.m_iAskBuyLureCnt);
		json.SetField("m35", this.m_iAskBuyRodCnt);
		json.SetField("m36", this.m_iAskBuyLineCnt);
		json.SetField("m37", this.m_iGachaGoldTicket);
		json.SetField("m38", this.m_iGachaCashTicket);
		// Written as a JSON boolean and read back through .b.
		json.SetField("m39", this.m_bSocialPopup);
		{
			JSONObject jsonData = JSONObject.obj; 
			m_QuestComplete.Write(jsonData); 
			json.SetField("m40", jsonData);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingKeyValue v in m_listAchievementComplete)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m41", jsonArray);
		}
		{
			JSONObject jsonArray = JSONObject.arr; 
			foreach(FishingKeyValue v in m_listEventComplete)
			{
				JSONObject jsonData = JSONObject.obj; 
				v.Write(jsonData); 
				jsonArray.Add(jsonData); 
			} 
			json.SetField("m42", jsonArray);
		}
	}
	
	/// <summary>
	/// Fills this instance from JSON using the keys that Write(JSONObject) produces. Integers come
	/// from .n with an (int) cast, which truncates toward zero. For example, 12.9 under m1 gives
	/// level 12, and -2.5 gives -2.
	/// </summary>
	public override void Read(JSONObject json)
	{
		this.m_iLevel = (int)json["m1"].n;
		this.m_iExp = (int)json["m2"].n;
		this.m_iCash = (int)json["m3"].n;
		this.m_iGold = (int)json["m4"].n;
		// A list key is processed only when it holds an array. Any other type leaves the list
		// untouched, and nothing is logged.
		if ( json["m5"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m5"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				// Array elements that are not JSON objects are skipped, and an error is logged
				// only when D.L is true. The remaining elements are still read.
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				// Each accepted element becomes a new object filled by its own Read. Add is then
				// called on the existing list, and nothing in this method clears the list first.
				FishingItem data = new FishingItem();
				data.Read(jsonData);
				m_listItem.Add(data);
			} 
		}
		// Nested objects are read without the type check that lists get. Whatever sits under m6 is
		// handed to the equipment's own Read in place.
		m_equipment.Read(json["m6"]);
		if ( json["m7"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m7"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingRecord data = new FishingRecord();
				data.Read(jsonData);
				m_listRecord.Add(data);
			} 
		}
		// Key m8 is never read, matching Write, which writes none.
		if ( json["m9"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m9"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingAchievement data = new FishingAchievement();
				data.Read(jsonData);
				m_listAchievement.Add(data);
			} 
		}
		this.m_iEnergy = (int)json["m11"].n;
		// Strings are taken from .str without conversion or validation.
		this.m_dateLastTime = json["m12"].str;
		m_quests.Read(json["m13"]);
		if ( json["m14"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m14"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingKeyValue data = new FishingKeyValue();
				data.Read(jsonData);
				m_listTicket.Add(data);
			} 
		}
		// Cast to float to fit the float wrapper behind m_fBuffAmount.
		this.m_fBuffAmount = (float)json["m16"].n;
		this.m_strDailyQuestDate = json["m17"].str;
		this.m_strBuffEndDate = json["m18"].str;
		if ( json["m19"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m19"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingMapMission data = new FishingMapMission();
				data.Read(jsonData);
				m_listMapMission.Add(data);
			} 
		}
		if ( json["m20"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m20"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingQuestParam data = new FishingQuestParam();
				data.Read(jsonData);
				m_listQuestParam.Add(data);
			} 
		}
		if ( json["m21"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m21"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingQuestParam data = new FishingQuestParam();
				data.Read(jsonData);
				m_listQuestDailyParam.Add(data);
			} 
		}
		if ( json["m22"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m22"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingAquarium data = new FishingAquarium();
				data.Read(jsonData);
				m_listAquarium.Add(data);
			} 
		}
		// The main aquarium ID is stored as a string. Nothing here checks it against the m22
		// aquarium list.
		this.m_strMainAquaID = json["m23"].str;
		if ( json["m24"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m24"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingKeyValue data = new FishingKeyValue();
				data.Read(jsonData);
				m_listFirstEnter.Add(data);
			} 
		}
		this.m_iSlotRod = (int)json["m25"].n;
		// As in the binary form, m29 follows m25 with no keys in between.
		this.m_iGachaTicket = (int)json["m29"].n;
		if ( json["m30"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m30"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingKeyValue data = new FishingKeyValue();
				data.Read(jsonData);
				m_listFishbook.Add(data);
			} 
		}
		this.m_iCommonFishCombo = (int)json["m31"].n;
		this.m_iOverTensionCombo = (int)json["m32"].n;
		this.m_iOverLineCombo = (int)json["m33"].n;
		this.m_iAskBuyLureCnt = (int)json["m34"].n;
		this.m_iAskBuyRodCnt = (int)json["m35"].n;
		this.m_iAskBuyLineCnt = (int)json["m36"].n;
		this.m_iGachaGoldTicket = (int)json["m37"].n;
		this.m_iGachaCashTicket = (int)json["m38"].n;
		// The bool is read through .b rather than .n.
		this.m_bSocialPopup = json["m39"].b;
		// Same in-place nested read as m6 and m13, again without a type check.
		m_QuestComplete.Read(json["m40"]);
		if ( json["m41"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m41"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingKeyValue data = new FishingKeyValue();
				data.Read(jsonData);
				m_listAchievementComplete.Add(data);
			} 
		}
		// The last list, m42, follows the same pattern as every other list block in this method,
		// so any change to element handling must be repeated in each block.
		if ( json["m42"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonArray = json["m42"]; 
			foreach (JSONObject jsonData in jsonArray.list)
			{
				if (jsonData.type != JSONObject.Type.OBJECT)
				{
					if (D.L) UnityEngine.Debug.LogError("json is not object," + jsonData.type);
					continue; 
				} 
				FishingKeyValue data = new FishingKeyValue();
				data.Read(jsonData);
				m_listEventComplete.Add(data);
			} 
		}
	}
}
