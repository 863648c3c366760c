/*
 * Holds the response that FishingReqFish.NewRes creates, under packet id 6. It carries a return
 * code, the fish and its rewards, best-catch and contest ranking lists, items and rank-change
 * flags. Each scalar sits in a BCrypt wrapper behind a val property, and each list is a BCryptList
 * exposed without a setter. Set copies another response, the lists through their own Set, and
 * re-runs SetCrypt when IsCrypt is on. Binary Write and Read share one field order and one tag
 * set, from 1 to 33 with gaps, and abort on the first failed step. The JSON forms key each field
 * as m plus its tag and carry the lists as arrays of objects.
 */
using System;

public class FishingResFish : BProtocolBase
{
    /// <summary>
    /// PacketID() returns this property; the paired request type FishingReqFish uses 5.
    /// </summary>
    public	static ushort PACKET_ID { get { return 6; } }

	/// <summary>
	/// These are the values ReturnCode() reports: 0 for success and negatives for failure causes.
	/// Nothing in this class checks that m_iReturnCode holds one of them.
	/// </summary>
	public const int ReturnCode_Success = 0;
	public const int ReturnCode_Fail_NotLogin = -1;
	public const int ReturnCode_Fail_NoData = -2;
	public const int ReturnCode_Fail_DB = -3;
	private BCryptInt __iReturnCode;
	private BCryptString __strFishID;
	private BCryptFloat __fFishLength;
	private BCryptInt __iRewardGold;
	private BCryptInt __iRewardCash;
	private BCryptString __strRewardItemID;
	private BCryptInt __iRewardExp;
	private BCryptList<FishingLandingRankData> __listWorldBest;
	private BCryptList<FishingLandingRankData> __listFriendBest;
	private BCryptInt __iRewardPoint;
	private BCryptBool __bNight;
	private BCryptList<FishingContestRankData> __listContestRank;
	private BCryptInt __iContestMyRank;
	private BCryptFloat __fContestMyValue;
	private BCryptList<FishingItem> __listItem;
	private BCryptInt __iFishGrade;
	private BCryptFloat __fFishLengthForHP;
	private BCryptBool __bRankChange;
	private BCryptFloat __fMyOldFishLength;
	private BCryptBool __bRankChangeFriend;
	private BCryptBool __bRankChangeWorld;
	private BCryptInt __iRewardExpBefore;
	private BCryptInt __iRewardGoldBefore;

    /// <summary>
    /// Creates every wrapper and list up front, so a new instance never holds a null field, and the
    /// properties and Set can dereference them without checks. Scalar defaults are whatever each
    /// wrapper starts with.
    /// </summary>
    public	FishingResFish()
	{
		__iReturnCode = new BCryptInt();
		__strFishID = new BCryptString();
		__fFishLength = new BCryptFloat();
		__iRewardGold = new BCryptInt();
		__iRewardCash = new BCryptInt();
		__strRewardItemID = new BCryptString();
		__iRewardExp = new BCryptInt();
		__listWorldBest = new BCryptList<FishingLandingRankData>();
		__listFriendBest = new BCryptList<FishingLandingRankData>();
		__iRewardPoint = new BCryptInt();
		__bNight = new BCryptBool();
		__listContestRank = new BCryptList<FishingContestRankData>();
		__iContestMyRank = new BCryptInt();
		__fContestMyValue = new BCryptFloat();
		__listItem = new BCryptList<FishingItem>();
		__iFishGrade = new BCryptInt();
		__fFishLengthForHP = new BCryptFloat();
		__bRankChange = new BCryptBool();
		__fMyOldFishLength = new BCryptFloat();
		__bRankChangeFriend = new BCryptBool();
		__bRankChangeWorld = new BCryptBool();
		__iRewardExpBefore = new BCryptInt();
		__iRewardGoldBefore = new BCryptInt();
	}

	/// <summary>
	/// Each scalar property forwards both get and set to its wrapper's val, so the value itself
	/// lives only inside the wrapper and never in a plain field.
	/// </summary>
	public	int m_iReturnCode
	{
		get { return __iReturnCode.val; }
		set { __iReturnCode.val = value; }
	}

	public	string m_strFishID
	{
		get { return __strFishID.val; }
		set { __strFishID.val = value; }
	}

	public	float m_fFishLength
	{
		get { return __fFishLength.val; }
		set { __fFishLength.val = value; }
	}

	public	int m_iRewardGold
	{
		get { return __iRewardGold.val; }
		set { __iRewardGold.val = value; }
	}

	public	int m_iRewardCash
	{
		get { return __iRewardCash.val; }
		set { __iRewardCash.val = value; }
	}

	public	string m_strRewardItemID
	{
		get { return __strRewardItemID.val; }
		set { __strRewardItemID.val = value; }
	}

	public	int m_iRewardExp
	{
		get { return __iRewardExp.val; }
		set { __iRewardExp.val = value; }
	}

	/// <summary>
	/// The list properties have only getters. Callers change the contents through the returned
	/// BCryptList, and Set and both Read methods fill these same instances instead of swapping in
	/// new ones.
	/// </summary>
	public	BCryptList<FishingLandingRankData> m_listWorldBest
	{
		get { return __listWorldBest; }
	}

	public	BCryptList<FishingLandingRankData> m_listFriendBest
	{
		get { return __listFriendBest; }
	}

	public	int m_iRewardPoint
	{
		get { return __iRewardPoint.val; }
		set { __iRewardPoint.val = value; }
	}

	public	bool m_bNight
	{
		get { return __bNight.val; }
		set { __bNight.val = value; }
	}

	public	BCryptList<FishingContestRankData> m_listContestRank
	{
		get { return __listContestRank; }
	}

	public	int m_iContestMyRank
	{
		get { return __iContestMyRank.val; }
		set { __iContestMyRank.val = value; }
	}

	public	float m_fContestMyValue
	{
		get { return __fContestMyValue.val; }
		set { __fContestMyValue.val = value; }
	}

	public	BCryptList<FishingItem> m_listItem
	{
		get { return __listItem; }
	}

	public	int m_iFishGrade
	{
		get { return __iFishGrade.val; }
		set { __iFishGrade.val = value; }
	}

	public	float m_fFishLengthForHP
	{
		get { return __fFishLengthForHP.val; }
		set { __fFishLengthForHP.val = value; }
	}

	public	bool m_bRankChange
	{
		get { return __bRankChange.val; }
		set { __bRankChange.val = value; }
	}

	public	float m_fMyOldFishLength
	{
		get { return __fMyOldFishLength.val; }
		set { __fMyOldFishLength.val = value; }
	}

	public	bool m_bRankChangeFriend
	{
		get { return __bRankChangeFriend.val; }
		set { __bRankChangeFriend.val = value; }
	}

	public	bool m_bRankChangeWorld
	{
		get { return __bRankChangeWorld.val; }
		set { __bRankChangeWorld.val = value; }
	}

	public	int m_iRewardExpBefore
	{
		get { return __iRewardExpBefore.val; }
		set { __iRewardExpBefore.val = value; }
	}

	public	int m_iRewardGoldBefore
	{
		get { return __iRewardGoldBefore.val; }
		set { __iRewardGoldBefore.val = value; }
	}

    public override ushort PacketID()
	{ 
		return PACKET_ID; 
	}

    /// <summary>
    /// Exposes m_iReturnCode through the base-class hook, so code holding a BProtocolBase can read
    /// the result without knowing this type. A result of 0 equals ReturnCode_Success.
    /// </summary>
    public override int ReturnCode() 
    { 
        return m_iReturnCode; 
    }

	/// <summary>
	/// Copies every field of v. Scalars go through val, so the wrapper objects here stay the same,
	/// and the four lists take v's contents through BCryptList.Set. When IsCrypt is on, SetCrypt
	/// runs once after all copies are done, so it covers every newly copied value.
	/// </summary>
	public void Set(FishingResFish v)
    {
		__iReturnCode.val = v.m_iReturnCode;
		__strFishID.val = v.m_strFishID;
		__fFishLength.val = v.m_fFishLength;
		__iRewardGold.val = v.m_iRewardGold;
		__iRewardCash.val = v.m_iRewardCash;
		__strRewardItemID.val = v.m_strRewardItemID;
		__iRewardExp.val = v.m_iRewardExp;
		__listWorldBest.Set(v.m_listWorldBest);
		__listFriendBest.Set(v.m_listFriendBest);
		__iRewardPoint.val = v.m_iRewardPoint;
		__bNight.val = v.m_bNight;
		__listContestRank.Set(v.m_listContestRank);
		__iContestMyRank.val = v.m_iContestMyRank;
		__fContestMyValue.val = v.m_fContestMyValue;
		__listItem.Set(v.m_listItem);
		__iFishGrade.val = v.m_iFishGrade;
		__fFishLengthForHP.val = v.m_fFishLengthForHP;
		__bRankChange.val = v.m_bRankChange;
		__fMyOldFishLength.val = v.m_fMyOldFishLength;
		__bRankChangeFriend.val = v.m_bRankChangeFriend;
		__bRankChangeWorld.val = v.m_bRankChangeWorld;
		__iRewardExpBefore.val = v.m_iRewardExpBefore;
		__iRewardGoldBefore.val = v.m_iRewardGoldBefore;

        if(IsCrypt)
        {
            SetCrypt();
        }
    }

    /// <summary>
    /// Calls the base first, then each of the 23 fields, lists included. A field added to the class
    /// must also be added here, as well as in Set, Write, Read and both JSON methods, or this step
    /// leaves it out.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();

		__iReturnCode.SetCrypt();
		__strFishID.SetCrypt();
		__fFishLength.SetCrypt();
		__iRewardGold.SetCrypt();
		__iRewardCash.SetCrypt();
		__strRewardItemID.SetCrypt();
		__iRewardExp.SetCrypt();
		__listWorldBest.SetCrypt();
		__listFriendBest.SetCrypt();
		__iRewardPoint.SetCrypt();
		__bNight.SetCrypt();
		__listContestRank.SetCrypt();
		__iContestMyRank.SetCrypt();
		__fContestMyValue.SetCrypt();
		__listItem.SetCrypt();
		__iFishGrade.SetCrypt();
		__fFishLengthForHP.SetCrypt();
		__bRankChange.SetCrypt();
		__fMyOldFishLength.SetCrypt();
		__bRankChangeFriend.SetCrypt();
		__bRankChangeWorld.SetCrypt();
		__iRewardExpBefore.SetCrypt();
		__iRewardGoldBefore.SetCrypt();
    }

    /// <summary>
    /// Writes the fields in a fixed order, each with a numeric tag that Read expects at the same
    /// position. The tags skip 2, 5, 6 and 11 to 17, so a new field needs an unused tag in both
    /// methods. Returns false at the first failed write and leaves the remaining fields unwritten.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
		if(!s.Write(__iReturnCode, 1)) // iReturnCode
		{
            return false;
		}

		if(!s.Write(__strFishID, 3)) // strFishID
		{
            return false;
		}

		if(!s.Write(__fFishLength, 4)) // fFishLength
		{
            return false;
		}

		if(!s.Write(__iRewardGold, 7)) // iRewardGold
		{
            return false;
		}

		if(!s.Write(__iRewardCash, 8)) // iRewardCash
		{
            return false;
		}

		if(!s.Write(__strRewardItemID, 9)) // strRewardItemID
		{
            return false;
		}

		if(!s.Write(__iRewardExp, 10)) // iRewardExp
		{
            return false;
		}

		// The lists go through WriteArray, typed by element. The property getter passes the same
		// BCryptList object that the field holds.
		if(!s.WriteArray<FishingLandingRankData>(m_listWorldBest, 18)) // listWorldBest
		{
            return false;
		}

		if(!s.WriteArray<FishingLandingRankData>(m_listFriendBest, 19)) // listFriendBest
		{
            return false;
		}

		if(!s.Write(__iRewardPoint, 20)) // iRewardPoint
		{
            return false;
		}

		if(!s.Write(__bNight, 21)) // bNight
		{
            return false;
		}

		if(!s.WriteArray<FishingContestRankData>(m_listContestRank, 22)) // listContestRank
		{
            return false;
		}

		if(!s.Write(__iContestMyRank, 23)) // iContestMyRank
		{
            return false;
		}

		if(!s.Write(__fContestMyValue, 24)) // fContestMyValue
		{
            return false;
		}

		if(!s.WriteArray<FishingItem>(m_listItem, 25)) // listItem
		{
            return false;
		}

		if(!s.Write(__iFishGrade, 26)) // iFishGrade
		{
            return false;
		}

		if(!s.Write(__fFishLengthForHP, 27)) // fFishLengthForHP
		{
            return false;
		}

		if(!s.Write(__bRankChange, 28)) // bRankChange
		{
            return false;
		}

		if(!s.Write(__fMyOldFishLength, 29)) // fMyOldFishLength
		{
            return false;
		}

		if(!s.Write(__bRankChangeFriend, 30)) // bRankChangeFriend
		{
            return false;
		}

		if(!s.Write(__bRankChangeWorld, 31)) // bRankChangeWorld
		{
            return false;
		}

		if(!s.Write(__iRewardExpBefore, 32)) // iRewardExpBefore
		{
            return false;
		}

		if(!s.Write(__iRewardGoldBefore, 33)) // iRewardGoldBefore
		{
            return false;
		}

        return true;
    }

    /// <summary>
    /// Fills the existing wrappers in place, in the same order and with the same tags as Write. On
    /// the first false it returns, so fields read before the failure keep their new values and
    /// later ones keep what they held.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if(!s.Read(__iReturnCode, 1)) // iReturnCode
		{
            return false;
		}

		if(!s.Read(__strFishID, 3)) // strFishID
		{
            return false;
		}

		if(!s.Read(__fFishLength, 4)) // fFishLength
		{
            return false;
		}

		if(!s.Read(__iRewardGold, 7)) // iRewardGold
		{
            return false;
		}

		if(!s.Read(__iRewardCash, 8)) // iRewardCash
		{
            return false;
		}

		if(!s.Read(__strRewardItemID, 9)) // strRewardItemID
		{
            return false;
		}

		if(!s.Read(__iRewardExp, 10)) // iRewardExp
		{
            return false;
		}

		// ReadArray is handed the list this response already owns, not a new one.
		if(!s.ReadArray<FishingLandingRankData>(m_listWorldBest, 18)) // listWorldBest
		{
            return false;
		}

		if(!s.ReadArray<FishingLandingRankData>(m_listFriendBest, 19)) // listFriendBest
		{
            return false;
		}

		if(!s.Read(__iRewardPoint, 20)) // iRewardPoint
		{
            return false;
		}

		if(!s.Read(__bNight, 21)) // bNight
		{
            return false;
		}

		if(!s.ReadArray<FishingContestRankData>(m_listContestRank, 22)) // listContestRank
		{
            return false;
		}

		if(!s.Read(__iContestMyRank, 23)) // iContestMyRank
		{
            return false;
		}

		if(!s.Read(__fContestMyValue, 24)) // fContestMyValue
		{
            return false;
		}

		if(!s.ReadArray<FishingItem>(m_listItem, 25)) // listItem
		{
            return false;
		}

		if(!s.Read(__iFishGrade, 26)) // iFishGrade
		{
            return false;
		}

		if(!s.Read(__fFishLengthForHP, 27)) // fFishLengthForHP
		{
            return false;
		}

		if(!s.Read(__bRankChange, 28)) // bRankChange
		{
            return false;
		}

		if(!s.Read(__fMyOldFishLength, 29)) // fMyOldFishLength
		{
            return false;
		}

		if(!s.Read(__bRankChangeFriend, 30)) // bRankChangeFriend
		{
            return false;
		}

		if(!s.Read(__bRankChangeWorld, 31)) // bRankChangeWorld
		{
            return false;
		}

		if(!s.Read(__iRewardExpBefore, 32)) // iRewardExpBefore
		{
            return false;
		}

		if(!s.Read(__iRewardGoldBefore, 33)) // iRewardGoldBefore
		{
            return false;
		}

        return true;
    }
    
	/// <summary>
	/// Writes every field under the key m plus its binary tag, so m1 is the return code and m33 the
	/// last field. Floats are widened to double for SetField.
	/// </summary>
	public override void Write(JSONObject json)
	{
		json.SetField("m1", m_iReturnCode); // iReturnCode
		json.SetField("m3", m_strFishID); // strFishID
		// Widening float to double is exact, and Read narrows back with a float cast, so a value
		// such as 1.25f survives the round trip unchanged.
		json.SetField("m4", (double)m_fFishLength); // fFishLength
		json.SetField("m7", m_iRewardGold); // iRewardGold
		json.SetField("m8", m_iRewardCash); // iRewardCash
		json.SetField("m9", m_strRewardItemID); // strRewardItemID
		json.SetField("m10", m_iRewardExp); // iRewardExp
		{
			// Each list becomes a JSON array with one object per element, in list order, filled by
			// that element's Write. An empty list still produces an empty array under its key.
			JSONObject arrayJson = JSONObject.arr;
			foreach(FishingLandingRankData a in m_listWorldBest)
			{
				JSONObject aJson = JSONObject.obj;
				a.Write(aJson);
				arrayJson.Add(aJson);
			}

			json.SetField("m18", arrayJson); // listWorldBest
		}
		{
			JSONObject arrayJson = JSONObject.arr;
			foreach(FishingLandingRankData a in m_listFriendBest)
			{
				JSONObject aJson = JSONObject.obj;
				a.Write(aJson);
				arrayJson.Add(aJson);
			}

			json.SetField("m19", arrayJson); // listFriendBest
		}
		json.SetField("m20", m_iRewardPoint); // iRewardPoint
		json.SetField("m21", m_bNight); // bNight
		{
			JSONObject arrayJson = JSONObject.arr;
			foreach(FishingContestRankData a in m_listContestRank)
			{
				JSONObject aJson = JSONObject.obj;
				a.Write(aJson);
				arrayJson.Add(aJson);
			}

			json.SetField("m22", arrayJson); // listContestRank
		}
		json.SetField("m23", m_iContestMyRank); // iContestMyRank
		json.SetField("m24", (double)m_fContestMyValue); // fContestMyValue
		{
			JSONObject arrayJson = JSONObject.arr;
			foreach(FishingItem a in m_listItem)
			{
				JSONObject aJson = JSONObject.obj;
				a.Write(aJson);
				arrayJson.Add(aJson);
			}

			json.SetField("m25", arrayJson); // listItem
		}
		json.SetField("m26", m_iFishGrade); // iFishGrade
		json.SetField("m27", (double)m_fFishLengthForHP); // fFishLengthForHP
		json.SetField("m28", m_bRankChange); // bRankChange
		json.SetField("m29", (double)m_fMyOldFishLength); // fMyOldFishLength
		json.SetField("m30", m_bRankChangeFriend); // bRankChangeFriend
		json.SetField("m31", m_bRankChangeWorld); // bRankChangeWorld
		json.SetField("m32", m_iRewardExpBefore); // iRewardExpBefore
		json.SetField("m33", m_iRewardGoldBefore); // iRewardGoldBefore
	}

	/// <summary>
	/// Reads each field from the key Write used. Numbers arrive as doubles in .n and are cast, so
	/// an int field stored as 3.7 becomes 3, and a float field is narrowed from double.
	/// </summary>
	public override void Read(JSONObject json)
	{
		m_iReturnCode = (int)json["m1"].n; // iReturnCode
		m_strFishID = json["m3"].str; // strFishID
		m_fFishLength = (float)json["m4"].n; // fFishLength
		m_iRewardGold = (int)json["m7"].n; // iRewardGold
		m_iRewardCash = (int)json["m8"].n; // iRewardCash
		m_strRewardItemID = json["m9"].str; // strRewardItemID
		m_iRewardExp = (int)json["m10"].n; // iRewardExp
		// The list is left untouched when its key's type is NULL. Otherwise each array entry that
		// is a JSON object is read into a new element and appended to whatever the list already
		// holds.
		if(json["m18"].type != JSONObject.Type.NULL) // listWorldBest
		{
            JSONObject arrayJson = json["m18"];
            foreach(JSONObject aJson in arrayJson.list)
            {
				// A non-object entry, such as a bare number inside the array, is dropped. An error
				// is logged only when D.L is true, and the loop goes on with the next entry.
				if(aJson.type != JSONObject.Type.OBJECT)
				{
					if(D.L)
					{
						UnityEngine.Debug.LogError("json is not object," + aJson.type);
					}
					continue;
				}

				FishingLandingRankData a = new FishingLandingRankData();
				a.Read(aJson);
				m_listWorldBest.Add(a);
            }
        }
		// The friend list gets the same NULL check and per-entry filtering as m18.
		if(json["m19"].type != JSONObject.Type.NULL) // listFriendBest
		{
            JSONObject arrayJson = json["m19"];
            foreach(JSONObject aJson in arrayJson.list)
            {
				if(aJson.type != JSONObject.Type.OBJECT)
				{
					if(D.L)
					{
						UnityEngine.Debug.LogError("json is not object," + aJson.type);
					}
					continue;
				}

				FishingLandingRankData a = new FishingLandingRankData();
				a.Read(aJson);
				m_listFriendBest.Add(a);
            }
        }
		m_iRewardPoint = (int)json["m20"].n; // iRewardPoint
		m_bNight = json["m21"].b; // bNight
		// Contest ranks follow the same pattern, building FishingContestRankData elements.
		if(json["m22"].type != JSONObject.Type.NULL) // listContestRank
		{
            JSONObject arrayJson = json["m22"];
            foreach(JSONObject aJson in arrayJson.list)
            {
				if(aJson.type != JSONObject.Type.OBJECT)
				{
					if(D.L)
					{
						UnityEngine.Debug.LogError("json is not object," + aJson.type);
					}
					continue;
				}

				FishingContestRankData a = new FishingContestRankData();
				a.Read(aJson);
				m_listContestRank.Add(a);
            }
        }
		m_iContestMyRank = (int)json["m23"].n; // iContestMyRank
		m_fContestMyValue = (float)json["m24"].n; // fContestMyValue
		// Items do the same, building FishingItem elements. All four list blocks append rather
		// than replace.
		if(json["m25"].type != JSONObject.Type.NULL) // listItem
		{
            JSONObject arrayJson = json["m25"];
            foreach(JSONObject aJson in arrayJson.list)
            {
				if(aJson.type != JSONObject.Type.OBJECT)
				{
					if(D.L)
					{
						UnityEngine.Debug.LogError("json is not object," + aJson.type);
					}
					continue;
				}

				FishingItem a = new FishingItem();
				a.Read(aJson);
				m_listItem.Add(a);
            }
        }
		// These last scalar reads, like the earlier ones, do not check the JSON type; only the
		// list keys are tested against NULL.
		m_iFishGrade = (int)json["m26"].n; // iFishGrade
		m_fFishLengthForHP = (float)json["m27"].n; // fFishLengthForHP
		m_bRankChange = json["m28"].b; // bRankChange
		m_fMyOldFishLength = (float)json["m29"].n; // fMyOldFishLength
		m_bRankChangeFriend = json["m30"].b; // bRankChangeFriend
		m_bRankChangeWorld = json["m31"].b; // bRankChangeWorld
		m_iRewardExpBefore = (int)json["m32"].n; // iRewardExpBefore
		m_iRewardGoldBefore = (int)json["m33"].n; // iRewardGoldBefore
	}
}
