/*
 * Defines the fishing game's request and response packets for device sync, live sync and the
 * fishing battle flow. It also holds the registration list for packet pairs and a gacha data
 * holder read from JSON. Each packet class keeps its fields in BCrypt wrapper objects and exposes
 * them through plain properties. Each packet can serialize itself two ways: to a binary stream
 * where each field carries a numeric tag, and to a JSONObject whose keys are "m" plus that same
 * tag. Requests name their response through NewRes and a ResFunc callback type, and
 * ProtocolList.Init hands each request and response type to BProtocolMaker.Register.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Response to a device sync, packet ID 99: a return code plus four lists, three of key/value
/// entries and one of records.
/// </summary>
public class FishingResSyncDevice : BProtocolBase
{
    /// <summary>
    /// PACKET_ID is a static property rather than a const, and PacketID() returns it, so changing
    /// this value changes the ID every instance reports.
    /// </summary>
    public static ushort PACKET_ID
    {
        get { return 99; }
    }
    /// <summary>
    /// Zero means success; this response defines no failure codes of its own, so any other value
    /// comes straight from the sender.
    /// </summary>
    public const int ReturnCode_Success = 0;

	BCryptInt	__iReturnCode;
	/// <summary>
	/// The lists are created at declaration and exposed only through getters, so callers fill them
	/// in place instead of swapping in another list object.
	/// </summary>
	BCryptList<FishingKeyValue>	__listFishbook			=new BCryptList<FishingKeyValue>();
	BCryptList<FishingKeyValue>	__listQuest	=new BCryptList<FishingKeyValue>();
	BCryptList<FishingKeyValue>	__listAchievement	=new BCryptList<FishingKeyValue>();
	BCryptList<FishingRecord>	__listRecord	=new BCryptList<FishingRecord>();


    public FishingResSyncDevice()
    {
        // Only the return code wrapper is built here because the lists already exist; without it,
        // the m_iReturnCode property would dereference null.
        __iReturnCode = new BCryptInt();
	}

    /// <summary>
    /// Reads and writes pass through the wrapper's val, so the property behaves like a plain int to
    /// callers.
    /// </summary>
    public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }
	public BCryptList<FishingKeyValue> m_listFishbook { get {return __listFishbook;}}
	public BCryptList<FishingKeyValue> m_listQuest { get {return __listQuest;}}
	public BCryptList<FishingKeyValue> m_listAchievement { get {return __listAchievement;}}
	public BCryptList<FishingRecord> m_listRecord { get {return __listRecord;}}

    public override ushort PacketID() { return PACKET_ID; }
    public override int ReturnCode() { return m_iReturnCode; }

    /// <summary>
    /// Copies another instance field by field: the return code by value and each list through its
    /// own Set, keeping this instance's list objects. If this packet is already in crypt mode
    /// (base.IsCrypt), SetCrypt runs again afterward so the copied values are put into that mode
    /// too.
    /// </summary>
    public void Set(FishingResSyncDevice v)
    {
        __iReturnCode.val = v.m_iReturnCode;
		m_listFishbook.Set(v.m_listFishbook);
		m_listQuest.Set(v.m_listQuest);
		m_listAchievement.Set(v.m_listAchievement);
		m_listRecord.Set(v.m_listRecord);

        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    /// <summary>
    /// Calls the base first, then every field's own SetCrypt. A field added to the class must also
    /// be added here, or it stays out of this step.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();
        __iReturnCode.SetCrypt();
		m_listFishbook.SetCrypt();
		m_listQuest.SetCrypt();
		m_listAchievement.SetCrypt();
		m_listRecord.SetCrypt();
	}


	/// <summary>
	/// Writes fields in tag order 1, 2, 3, 4, 7; tags 5 and 6 are unused. The first write that
	/// returns false stops the method with false and skips the later fields. Read below must use
	/// the same tags.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
    {
        if ( s.Write(__iReturnCode, 1) == false ) return false;
		if ( s.WriteArray<FishingKeyValue>(m_listFishbook, 2) == false ) return false;
		if ( s.WriteArray<FishingKeyValue>(m_listQuest, 3) == false ) return false;
		if ( s.WriteArray<FishingKeyValue>(m_listAchievement, 4) == false ) return false;
		if ( s.WriteArray<FishingRecord>(m_listRecord, 7) == false ) return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        // Mirrors Write with the same tags. On a false return the remaining fields keep what they
        // held before, so a partly read packet is possible and the caller has to check the result.
        if ( s.Read(__iReturnCode, 1) == false ) return false;
		if ( s.ReadArray<FishingKeyValue>(m_listFishbook, 2) == false ) return false;
		if ( s.ReadArray<FishingKeyValue>(m_listQuest, 3) == false ) return false;
		if ( s.ReadArray<FishingKeyValue>(m_listAchievement, 4) == false ) return false;
		if ( s.ReadArray<FishingRecord>(m_listRecord, 7) == false ) return false;

        return true;
    }

    /// <summary>
    /// Uses the binary tags as JSON keys m1, m2, m3, m4 and m7. Each list becomes an array in which
    /// every element writes itself into a fresh JSON object; a fishbook of two entries yields "m2"
    /// as an array of two objects.
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
		JSONObject jsonm_listFishbook = JSONObject.arr;
		for ( int i = 0 ; i < m_listFishbook.Count ; ++i )
		{
			JSONObject j = JSONObject.obj;
			m_listFishbook[i].Write(j);
			jsonm_listFishbook.Add(j);
		}
		json.SetField("m2", jsonm_listFishbook);
		JSONObject jsonm_listQuest = JSONObject.arr;
		for ( int i = 0 ; i < m_listQuest.Count ; ++i )
		{
			JSONObject j = JSONObject.obj;
			m_listQuest[i].Write(j);
			jsonm_listQuest.Add(j);
		}
		json.SetField("m3", jsonm_listQuest);
		JSONObject jsonm_listAchievement = JSONObject.arr;
		for ( int i = 0 ; i < m_listAchievement.Count ; ++i )
		{
			JSONObject j = JSONObject.obj;
			m_listAchievement[i].Write(j);
			jsonm_listAchievement.Add(j);
		}
		json.SetField("m4", jsonm_listAchievement);
		JSONObject jsonm_listRecord = JSONObject.arr;
		for ( int i = 0 ; i < m_listRecord.Count ; ++i )
		{
			JSONObject j = JSONObject.obj;
			m_listRecord[i].Write(j);
			jsonm_listRecord.Add(j);
		}
		json.SetField("m7", jsonm_listRecord);
    }

    public override void Read(JSONObject json)
    {
        // The return code is taken from m1 with no type check and cast to int, so a fractional
        // number is truncated toward zero, e.g. 2.7 becomes 2.
        m_iReturnCode = (int)json["m1"].n;
		// Each list key is read only when it holds an array; a missing or non-array key leaves
		// that list as it was.
		if ( json["m2"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonm_listFishbook = json["m2"];
			foreach (JSONObject j in jsonm_listFishbook.list) 
			{
				// A non-object element is logged only when D.L is true and is then skipped. For
				// example, an array [object, 5, object] adds two entries.
				if (j.type != JSONObject.Type.OBJECT) 
				{
					if ( D.L ) Debug.LogError("json is not object," + j.type);
					continue;
				}
				FishingKeyValue data = new FishingKeyValue();
				data.Read(j);
				// Entries are appended with Add and the list is not cleared first, so reading into
				// an instance that already holds entries keeps the old ones ahead of the new.
				m_listFishbook.Add(data);
			}
		}
		if ( json["m3"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonm_listQuest = json["m3"];
			foreach (JSONObject j in jsonm_listQuest.list) 
			{
				if (j.type != JSONObject.Type.OBJECT) 
				{
					if ( D.L ) Debug.LogError("json is not object," + j.type);
					continue;
				}
				FishingKeyValue data = new FishingKeyValue();
				data.Read(j);
				m_listQuest.Add(data);
			}
		}
		if ( json["m4"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonm_listAchievement = json["m4"];
			foreach (JSONObject j in jsonm_listAchievement.list) 
			{
				if (j.type != JSONObject.Type.OBJECT) 
				{
					if ( D.L ) Debug.LogError("json is not object," + j.type);
					continue;
				}
				FishingKeyValue data = new FishingKeyValue();
				data.Read(j);
				m_listAchievement.Add(data);
			}
		}
		if ( json["m7"].type == JSONObject.Type.ARRAY )
		{
			JSONObject jsonm_listRecord = json["m7"];
			foreach (JSONObject j in jsonm_listRecord.list) 
			{
				if (j.type != JSONObject.Type.OBJECT) 
				{
					if ( D.L ) Debug.LogError("json is not object," + j.type);
					continue;
				}
				// Records go through the same loop but are built as FishingRecord instead of
				// FishingKeyValue.
				FishingRecord data = new FishingRecord();
				data.Read(j);
				m_listRecord.Add(data);
			}
		}
    }
}

/// <summary>
/// Request for live sync, packet ID 100, with no payload. Its binary and JSON methods write and
/// read nothing and the binary ones return true, so the packet ID alone identifies it.
/// </summary>
public class FishingReqSyncLive : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 100; }
    }

    /// <summary>
    /// Builds a new FishingResSyncLive on every access, giving callers the response type that pairs
    /// with this request.
    /// </summary>
    public FishingResSyncLive NewRes { get { return new FishingResSyncLive(); } }

    /// <summary>
    /// Callback type that receives the response matching this request.
    /// </summary>
    public delegate void ResFunc(FishingResSyncLive res);

    public FishingReqSyncLive()
    {
	}
    public override ushort PacketID() { return PACKET_ID; }

    /// <summary>
    /// There are no fields to copy, so this only re-applies crypt mode when base.IsCrypt is set.
    /// </summary>
    public void Set(FishingReqSyncLive v)
    {
        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    public override void SetCrypt()
    {
        base.SetCrypt();
    }


	public override bool Write(BProtocolStreamWrite s)
    {
        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        return true;
    }

    public override void Write(JSONObject json)
    {
    }

    public override void Read(JSONObject json)
    {
    }
}

/// <summary>
/// Response to the live sync, packet ID 101, carrying only a return code under tag 1 and JSON key
/// m1.
/// </summary>
public class FishingResSyncLive : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 101; }
    }
    public const int ReturnCode_Success = 0;

	BCryptInt	__iReturnCode;


    public FishingResSyncLive()
    {
        __iReturnCode = new BCryptInt();
	}

    public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }

    public override ushort PacketID() { return PACKET_ID; }
    public override int ReturnCode() { return m_iReturnCode; }

    public void Set(FishingResSyncLive v)
    {
        __iReturnCode.val = v.m_iReturnCode;

        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    public override void SetCrypt()
    {
        base.SetCrypt();
        __iReturnCode.SetCrypt();
	}


	public override bool Write(BProtocolStreamWrite s)
    {
        // A false result from the stream is passed straight back to the caller.
        if ( s.Write(__iReturnCode, 1) == false ) return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if ( s.Read(__iReturnCode, 1) == false ) return false;

        return true;
    }

    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
    }

    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int)json["m1"].n;
    }
}

/// <summary>
/// Request to get the fishing battle, packet ID 102, with no payload; only its ID and paired
/// response type carry meaning.
/// </summary>
public class FishingReqGetFishingBattle : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 102; }
    }

    public FishingResGetFishingBattle NewRes { get { return new FishingResGetFishingBattle(); } }

    public delegate void ResFunc(FishingResGetFishingBattle res);

    public FishingReqGetFishingBattle()
    {
	}
    public override ushort PacketID() { return PACKET_ID; }

    public void Set(FishingReqGetFishingBattle v)
    {
        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    public override void SetCrypt()
    {
        base.SetCrypt();
    }


	public override bool Write(BProtocolStreamWrite s)
    {
        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        return true;
    }

    public override void Write(JSONObject json)
    {
    }

    public override void Read(JSONObject json)
    {
    }
}

/// <summary>
/// Response to the battle request, packet ID 103, holding only a return code where 0 is success.
/// </summary>
public class FishingResGetFishingBattle : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 103; }
    }
    public const int ReturnCode_Success = 0;

	BCryptInt	__iReturnCode;


    public FishingResGetFishingBattle()
    {
        __iReturnCode = new BCryptInt();
	}

    public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }

    public override ushort PacketID() { return PACKET_ID; }
    public override int ReturnCode() { return m_iReturnCode; }

    public void Set(FishingResGetFishingBattle v)
    {
        __iReturnCode.val = v.m_iReturnCode;

        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    public override void SetCrypt()
    {
        base.SetCrypt();
        __iReturnCode.SetCrypt();
	}


	public override bool Write(BProtocolStreamWrite s)
    {
        if ( s.Write(__iReturnCode, 1) == false ) return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if ( s.Read(__iReturnCode, 1) == false ) return false;

        return true;
    }

    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
    }

    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int)json["m1"].n;
    }
}

/// <summary>
/// Battle fishing attempt request, packet ID 104: a friend hub UID (tag 1), a fish ID string (tag
/// 2) and a count (tag 3).
/// </summary>
public class FishingReqTryFishingBattle : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 104; }
    }

    public FishingResTryFishingBattle NewRes { get { return new FishingResTryFishingBattle(); } }

    public delegate void ResFunc(FishingResTryFishingBattle res);

	BCryptInt64	__nFriendHubUID;
	/// <summary>
	/// The string wrapper is created at declaration, while the two numeric wrappers are created in
	/// the constructor; both must exist before any property is touched.
	/// </summary>
	BCryptString	__strFishID			=new BCryptString();
	BCryptInt	__iCount;


    public FishingReqTryFishingBattle()
    {
        __nFriendHubUID = new BCryptInt64();
        __iCount = new BCryptInt();
	}

	public long m_nFriendHubUID { get {return __nFriendHubUID.val;} set { __nFriendHubUID.val = value;}}
	public string m_strFishID { get {return __strFishID.val;} set { __strFishID.val = value;}}
    public int m_iCount { get { return __iCount.val; } set { __iCount.val = value; } }

    public override ushort PacketID() { return PACKET_ID; }

    /// <summary>
    /// Only values move between instances; this request keeps its own wrapper objects, so later
    /// changes to the source do not reach it.
    /// </summary>
    public void Set(FishingReqTryFishingBattle v)
    {
		__nFriendHubUID.val = v. m_nFriendHubUID;
		__strFishID.val = v. m_strFishID;
        __iCount.val = v.m_iCount;

        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    public override void SetCrypt()
    {
        base.SetCrypt();
		__nFriendHubUID.SetCrypt();
		__strFishID.SetCrypt();
        __iCount.SetCrypt();
	}


	public override bool Write(BProtocolStreamWrite s)
    {
		// The field order 1, 2, 3 here must match Read, since each call is tagged and checked in
		// turn.
		if ( s.Write(__nFriendHubUID, 1) == false ) return false;
		if ( s.Write(__strFishID, 2) == false ) return false;
        if (s.Write(__iCount, 3) == false) return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
		if ( s.Read(__nFriendHubUID, 1) == false ) return false;
		if ( s.Read(__strFishID, 2) == false ) return false;
        if (s.Read(__iCount, 3) == false) return false;

        return true;
    }

    public override void Write(JSONObject json)
    {
		// The 64-bit UID is passed to SetField as a long; Read casts the stored number back to
		// long.
		json.SetField("m1", m_nFriendHubUID);
		json.SetField("m2", m_strFishID);
        json.SetField("m3", m_iCount);
    }

    public override void Read(JSONObject json)
    {
		// Keys are read without checking that they exist or have the right type; the values go
		// through casts exactly as stored.
		m_nFriendHubUID = (long)json["m1"].n;
		m_strFishID = (string)json["m2"].str;
        m_iCount = (int)json["m3"].n;
    }
}

/// <summary>
/// Response to a battle attempt, packet ID 105: return code, fish ID, fish length, count, state and
/// a retry cash amount, tagged 1 through 6 in that order.
/// </summary>
public class FishingResTryFishingBattle : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 105; }
    }
    public const int ReturnCode_Success = 0;
    /// <summary>
    /// Failure codes are negative (-1 database, -2 friend already started), so 0 is the only
    /// success value here; ReturnCode() exposes the raw number.
    /// </summary>
    public const int ReturnCode_Fail_DB = -1;
    public const int ReturnCode_Fail_FriendAlreadyStarted = -2;

	BCryptInt	__iReturnCode;
	BCryptString	__strFishID			=new BCryptString();
	BCryptFloat	__fFishLen;
	BCryptInt	__iCount;
	BCryptInt	__iState;
	BCryptInt	__iRetryCash;


    public FishingResTryFishingBattle()
    {
        __iReturnCode = new BCryptInt();
        // Every numeric wrapper needs building here; only the fish ID string is created at its
        // declaration.
        __fFishLen = new BCryptFloat();
        __iCount = new BCryptInt();
        __iState = new BCryptInt();
        __iRetryCash = new BCryptInt();
	}

    public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }
	public string m_strFishID { get {return __strFishID.val;} set { __strFishID.val = value;}}
    public float m_fFishLen { get { return __fFishLen.val; } set { __fFishLen.val = value; } }
    public int m_iCount { get { return __iCount.val; } set { __iCount.val = value; } }
    public int m_iState { get { return __iState.val; } set { __iState.val = value; } }
    public int m_iRetryCash { get { return __iRetryCash.val; } set { __iRetryCash.val = value; } }

    public override ushort PacketID() { return PACKET_ID; }
    public override int ReturnCode() { return m_iReturnCode; }

    /// <summary>
    /// Copies all six values in declaration order, then re-applies crypt mode if this packet
    /// already uses it.
    /// </summary>
    public void Set(FishingResTryFishingBattle v)
    {
        __iReturnCode.val = v.m_iReturnCode;
		__strFishID.val = v. m_strFishID;
        __fFishLen.val = v.m_fFishLen;
        __iCount.val = v.m_iCount;
        __iState.val = v.m_iState;
        __iRetryCash.val = v.m_iRetryCash;

        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    public override void SetCrypt()
    {
        base.SetCrypt();
        __iReturnCode.SetCrypt();
		__strFishID.SetCrypt();
        __fFishLen.SetCrypt();
        __iCount.SetCrypt();
        __iState.SetCrypt();
        __iRetryCash.SetCrypt();
	}


	/// <summary>
	/// Tags run 1 through 6 with no gaps, so the binary and JSON layouts line up one to one.
	/// </summary>
	public override bool Write(BProtocolStreamWrite s)
    {
        if ( s.Write(__iReturnCode, 1) == false ) return false;
		if ( s.Write(__strFishID, 2) == false ) return false;
        if (s.Write(__fFishLen, 3) == false) return false;
        if (s.Write(__iCount, 4) == false) return false;
        if (s.Write(__iState, 5) == false) return false;
        if (s.Write(__iRetryCash, 6) == false) return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if ( s.Read(__iReturnCode, 1) == false ) return false;
		if ( s.Read(__strFishID, 2) == false ) return false;
        if (s.Read(__fFishLen, 3) == false) return false;
        if (s.Read(__iCount, 4) == false) return false;
        if (s.Read(__iState, 5) == false) return false;
        if (s.Read(__iRetryCash, 6) == false) return false;

        return true;
    }

    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
		json.SetField("m2", m_strFishID);
        // The float length is widened to double for SetField, and Read narrows it back with a
        // float cast; a length of 12.5 goes out as 12.5 and returns as 12.5f.
        json.SetField("m3", (double)m_fFishLen);
        json.SetField("m4", m_iCount);
        json.SetField("m5", m_iState);
        json.SetField("m6", m_iRetryCash);
    }

    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int)json["m1"].n;
		m_strFishID = (string)json["m2"].str;
        m_fFishLen = (float)json["m3"].n;
        m_iCount = (int)json["m4"].n;
        m_iState = (int)json["m5"].n;
        m_iRetryCash = (int)json["m6"].n;
    }
}

/// <summary>
/// Request for a battle reward, packet ID 106: a friend hub UID (tag 1), a count (tag 2) and an
/// action string (tag 4).
/// </summary>
public class FishingReqRewardFishingBattle : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 106; }
    }

    public FishingResRewardFishingBattle NewRes { get { return new FishingResRewardFishingBattle(); } }

    public delegate void ResFunc(FishingResRewardFishingBattle res);

	BCryptInt64	__nFriendHubUID;
	BCryptInt	__iCount;
	/// <summary>
	/// The action string is the only wrapper created at declaration; the constructor builds the UID
	/// and count wrappers.
	/// </summary>
	BCryptString	__strAction			=new BCryptString();


    public FishingReqRewardFishingBattle()
    {
        __nFriendHubUID = new BCryptInt64();
        __iCount = new BCryptInt();
	}

	public long m_nFriendHubUID { get {return __nFriendHubUID.val;} set { __nFriendHubUID.val = value;}}
    public int m_iCount { get { return __iCount.val; } set { __iCount.val = value; } }
	public string m_strAction { get {return __strAction.val;} set { __strAction.val = value;}}

    public override ushort PacketID() { return PACKET_ID; }

    public void Set(FishingReqRewardFishingBattle v)
    {
		__nFriendHubUID.val = v. m_nFriendHubUID;
        __iCount.val = v.m_iCount;
		__strAction.val = v. m_strAction;

        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


    public override void SetCrypt()
    {
        base.SetCrypt();
		__nFriendHubUID.SetCrypt();
        __iCount.SetCrypt();
		__strAction.SetCrypt();
	}


	public override bool Write(BProtocolStreamWrite s)
    {
		if ( s.Write(__nFriendHubUID, 1) == false ) return false;
        if (s.Write(__iCount, 2) == false) return false;
		// The action uses tag 4 and tag 3 is unused, so Read must also read tag 4 and the JSON key
		// is m4, not m3.
		if ( s.Write(__strAction, 4) == false ) return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
		if ( s.Read(__nFriendHubUID, 1) == false ) return false;
        if (s.Read(__iCount, 2) == false) return false;
		if ( s.Read(__strAction, 4) == false ) return false;

        return true;
    }

    public override void Write(JSONObject json)
    {
		json.SetField("m1", m_nFriendHubUID);
        json.SetField("m2", m_iCount);
		json.SetField("m4", m_strAction);
    }

    public override void Read(JSONObject json)
    {
		m_nFriendHubUID = (long)json["m1"].n;
        m_iCount = (int)json["m2"].n;
		m_strAction = (string)json["m4"].str;
    }
}

/// <summary>
/// Response to the battle reward, packet ID 107: return code, fish ID, state, count, a nested item,
/// a new-mail flag and a target hub UID, tagged 1 through 7.
/// </summary>
public class FishingResRewardFishingBattle : BProtocolBase
{
    public static ushort PACKET_ID
    {
        get { return 107; }
    }
    public const int ReturnCode_Success = 0;
    public const int ReturnCode_Fail_DB = -1;
    /// <summary>
    /// As with the attempt response, failures are negative: -1 database and -2 friend fighting now.
    /// </summary>
    public const int ReturnCode_Fail_FriendFightingNow = -2;

	BCryptInt	__iReturnCode;
	BCryptString	__strFishID			=new BCryptString();
	BCryptInt	__iState;
	BCryptInt	__iCount;
	/// <summary>
	/// The item is a nested object created at declaration and exposed only through m_item, which
	/// has no setter.
	/// </summary>
	FishingItem	__item			=new FishingItem();
	BCryptBool	__bNewMail;
	BCryptInt64	__nTargetHubUID;


    public FishingResRewardFishingBattle()
    {
        __iReturnCode = new BCryptInt();
        __iState = new BCryptInt();
        __iCount = new BCryptInt();
        __bNewMail = new BCryptBool();
        __nTargetHubUID = new BCryptInt64();
	}

    public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val = value; } }
	public string m_strFishID { get {return __strFishID.val;} set { __strFishID.val = value;}}
    public int m_iState { get { return __iState.val; } set { __iState.val = value; } }
    public int m_iCount { get { return __iCount.val; } set { __iCount.val = value; } }
	public FishingItem m_item { get {return __item;}}
    public bool m_bNewMail { get { return __bNewMail.val; } set { __bNewMail.val = value; } }
	public long m_nTargetHubUID { get {return __nTargetHubUID.val;} set { __nTargetHubUID.val = value;}}

    public override ushort PacketID() { return PACKET_ID; }
    public override int ReturnCode() { return m_iReturnCode; }

    public void Set(FishingResRewardFishingBattle v)
    {
        __iReturnCode.val = v.m_iReturnCode;
		__strFishID.val = v. m_strFishID;
        __iState.val = v.m_iState;
        __iCount.val = v.m_iCount;
		// The nested item is handed to its own Set rather than assigned, so this response keeps
		// its own item instance.
		__item.Set(v. m_item);
        __bNewMail.val = v.m_bNewMail;
		__nTargetHubUID.val = v. m_nTargetHubUID;

        if (base.IsCrypt)
        {
            SetCrypt();
        }
    }


	/// <summary>
	/// This is the only way to change the item from outside, since m_item is read-only; it keeps
	/// the same instance and calls its Set.
	/// </summary>
	public void m_item_Set(FishingItem v) { __item.Set(v); }

    public override void SetCrypt()
    {
        base.SetCrypt();
        __iReturnCode.SetCrypt();
		__strFishID.SetCrypt();
        __iState.SetCrypt();
        __iCount.SetCrypt();
		// Crypt mode reaches the nested item through the item's own SetCrypt, so whatever that
		// method covers is included here.
		__item.SetCrypt();
        __bNewMail.SetCrypt();
		__nTargetHubUID.SetCrypt();
	}


	public override bool Write(BProtocolStreamWrite s)
    {
        if ( s.Write(__iReturnCode, 1) == false ) return false;
		if ( s.Write(__strFishID, 2) == false ) return false;
        if (s.Write(__iState, 3) == false) return false;
        if (s.Write(__iCount, 4) == false) return false;
		// The item goes through WriteClass under tag 5, between the count and the mail flag;
		// ReadClass in Read is given the existing m_item instance.
		if ( s.WriteClass<FishingItem>(m_item, 5) == false ) return false;
        if (s.Write(__bNewMail, 6) == false) return false;
		if ( s.Write(__nTargetHubUID, 7) == false ) return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if ( s.Read(__iReturnCode, 1) == false ) return false;
		if ( s.Read(__strFishID, 2) == false ) return false;
        if (s.Read(__iState, 3) == false) return false;
        if (s.Read(__iCount, 4) == false) return false;
		if ( s.ReadClass<FishingItem>(m_item, 5) == false ) return false;
        if (s.Read(__bNewMail, 6) == false) return false;
		if ( s.Read(__nTargetHubUID, 7) == false ) return false;

        return true;
    }

    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
		json.SetField("m2", m_strFishID);
        json.SetField("m3", m_iState);
        json.SetField("m4", m_iCount);
		// The item writes itself into a fresh JSON object stored under m5, the same way list
		// elements are written in the sync response.
		JSONObject jsonm_item = JSONObject.obj;
		m_item.Write(jsonm_item);
		json.SetField("m5", jsonm_item);
        json.SetField("m6", m_bNewMail);
		json.SetField("m7", m_nTargetHubUID);
    }

    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int)json["m1"].n;
		m_strFishID = (string)json["m2"].str;
        m_iState = (int)json["m3"].n;
        m_iCount = (int)json["m4"].n;
		// Unlike the list keys above, m5 is passed to the item's Read without checking that it
		// holds an object.
		m_item.Read(json["m5"]);
        // The new-mail flag is read through the boolean field .b from key m6, the same key Write
        // uses.
        m_bNewMail = (bool)json["m6"].b;
		m_nTargetHubUID = (long)json["m7"].n;
    }
}


/// <summary>
/// 패킷 타입 ID 와 구조들.
/// </summary>
public class ProtocolList
{

    /// <summary>
    /// Each block hands one request type and then its response type to BProtocolMaker.Register, and
    /// the Korean comment above each block names its feature. Nothing else happens here, so this
    /// list is where the pairs are passed to BProtocolMaker.
    /// </summary>
    public static void Init()
    {
        // 물고기 잡기.
		BProtocolMaker.Register<FishingReqFish>();
		BProtocolMaker.Register<FishingResFish>();
		
		// 보상 가챠 뽑기.
		BProtocolMaker.Register<FishingReqFishReward>();
		BProtocolMaker.Register<FishingResFishReward>();

		// 친구 신청 보내고 받기.
		BProtocolMaker.Register<FishingReqFriendAccept>();
		BProtocolMaker.Register<FishingResFriendAccept>();

		// 우주물고기 팔기.
		BProtocolMaker.Register<FishingReqSellAquaFish>();
		BProtocolMaker.Register<FishingResSellAquaFish>();

		// 우주물고기 가져오기.
		BProtocolMaker.Register<FishingReqGetAquaFishes>();
		BProtocolMaker.Register<FishingResGetAquaFishes>();

		// 친구 화면에서 친구 삭제.
		BProtocolMaker.Register<FishingReqDelFriend>();
		BProtocolMaker.Register<FishingResDelFriend>();

		// 펄 직접 구매.
		BProtocolMaker.Register<FishingReqPurchaseEnd2>();
		BProtocolMaker.Register<FishingResPurchaseEnd2>();

		// 캐시 아이템 구매.
		BProtocolMaker.Register<FishingReqBuyCashItem>();
		BProtocolMaker.Register<FishingResBuyCashItem>();

		// 로그인.
		BProtocolMaker.Register<FishingReqLogin>();
		BProtocolMaker.Register<FishingResLogin>();

		// 친구 받아들이기.
		BProtocolMaker.Register<FishingReqAcceptFriend>();
		BProtocolMaker.Register<FishingResAcceptFriend>();

		// 친구 우주 방문.
		BProtocolMaker.Register<FishingReqVisitFriendAqua>();
		BProtocolMaker.Register<FishingResVisitFriendAqua>();

		// 최대치 보고.
		BProtocolMaker.Register<FishingReqUpdateWorldRecord>();
		BProtocolMaker.Register<FishingResUpdateWorldRecord>();

		// 펄 구매 진행정보 등록 / 체크.
		BProtocolMaker.Register<FishingReqPurchaseInfo>();
		BProtocolMaker.Register<FishingResPurchaseInfo>();

		// 메인 우주 선택.
		BProtocolMaker.Register<FishingReqSetMainAqua>();
		BProtocolMaker.Register<FishingResSetMainAqua>();

		// 우주 물고기의 위치 이동.
		BProtocolMaker.Register<FishingReqMoveAquaFish>();
		BProtocolMaker.Register<FishingResMoveAquaFish>();

		// 아이템 판매.
		BProtocolMaker.Register<FishingReqSellItem>();
		BProtocolMaker.Register<FishingResSellItem>();

		// 랜덤 뽑기 시도.
		BProtocolMaker.Register<FishingReqGacha>();
		BProtocolMaker.Register<FishingResGacha>();
		
		// 우편 받기.
		BProtocolMaker.Register<FishingReqGetMail>();
		BProtocolMaker.Register<FishingResGetMail>();

		// 우편에서 선물 받기.
		BProtocolMaker.Register<FishingReqTakeMailItem>();
		BProtocolMaker.Register<FishingResTakeMailItem>();

		//  프렌드에서 온 에너지 중복 카운트 체크.
		BProtocolMaker.Register<FishingReqHubSession>();
		BProtocolMaker.Register<FishingResHubSession>();

		// global event 보상 


		BProtocolMaker.Register<FishingReqEventReward>();
		BProtocolMaker.Register<FishingResEventReward>();

		// 게스트 계정 이관 


		BProtocolMaker.Register<FishingReqGTP>();
		BProtocolMaker.Register<FishingResGTP>();

        // 게임 리셋 (개발용)

        BProtocolMaker.Register<FishingReqGameReset>();
        BProtocolMaker.Register<FishingResGameReset>();

        // 클라이언트 세션 채크

        BProtocolMaker.Register<FishingReqCheck>();
        BProtocolMaker.Register<FishingResCheck>();

        // 초대장
        BProtocolMaker.Register<FishingReqInvitation>();
		BProtocolMaker.Register<FishingResInvitation>();
		
		// 초대 보상
		BProtocolMaker.Register<FishingReqSendEnergy>();
		BProtocolMaker.Register<FishingResSendEnergy>();
		
		// DB 연동 싱크.
		BProtocolMaker.Register<FishingReqSyncDevice>();
		// The last four pairs use the classes defined above, whose shown packet IDs run from 99
		// (device sync response) to 107 (battle reward response).
		BProtocolMaker.Register<FishingResSyncDevice>();
		
		// 라이브 연동 싱크.
		BProtocolMaker.Register<FishingReqSyncLive>();
		BProtocolMaker.Register<FishingResSyncLive>();

		// 배틀 물고기 얻기
		BProtocolMaker.Register<FishingReqGetFishingBattle>();
		BProtocolMaker.Register<FishingResGetFishingBattle>();

		// 배틀 낚시 시도.
		BProtocolMaker.Register<FishingReqTryFishingBattle>();
		BProtocolMaker.Register<FishingResTryFishingBattle>();

		// 배틀 보상 뽑기.
		BProtocolMaker.Register<FishingReqRewardFishingBattle>();
		BProtocolMaker.Register<FishingResRewardFishingBattle>();
    }
}

/// <summary>
/// Holds one gacha entry: an ID, a type, a minimum level, three prices and a total ratio. Each
/// value is kept in a BCrypt wrapper created with true, and the entry is built either from a
/// Json.Value or by copying another GachaData.
/// </summary>
public class GachaData
{
    public List<GachaItemData> m_listItem;

    private BCryptString __strID;
    private BCryptInt __iType;
    private BCryptInt __iMinLevel;

	private BCryptInt __iCashPrice;
	private BCryptInt __iTicketPrice;
	private BCryptInt __iGoldPrice;

	private BCryptFloat __fTotalRatio;


    /// <summary>
    /// Reads keys m2 through m8 and never m1. The wrappers are created first because every property
    /// assignment writes through its wrapper's val and would dereference null otherwise.
    /// </summary>
    public GachaData(Json.Value value)
    {
        __strID = new BCryptString(true);
        __iType = new BCryptInt(true);
        __iMinLevel = new BCryptInt(true);

		__iCashPrice = new BCryptInt(true);
		__iTicketPrice = new BCryptInt(true);
		__iGoldPrice = new BCryptInt(true);
		
		__fTotalRatio = new BCryptFloat(true);

        // asString, asInt and asFloat convert each JSON value to the property's type as they are
        // assigned.
        m_strID = value["m2"].asString();
        m_iType = value["m3"].asInt();
        m_iMinLevel = value["m4"].asInt();

		m_iCashPrice = value["m5"].asInt();
		m_iTicketPrice = value["m6"].asInt();
		m_iGoldPrice = value["m7"].asInt();

		m_fTotalRatio = value["m8"].asFloat();
    }

    /// <summary>
    /// Copies every value through the properties into new wrappers of its own, so the copy shares
    /// no wrappers with the source. It then calls LoadSecond, which the JSON constructor does not
    /// call.
    /// </summary>
    public GachaData(GachaData data)
    {
        __strID = new BCryptString(true);
        __iType = new BCryptInt(true);
        __iMinLevel = new BCryptInt(true);

		__iCashPrice = new BCryptInt(true);
		__iTicketPrice = new BCryptInt(true);
		__iGoldPrice = new BCryptInt(true);

		__fTotalRatio = new BCryptFloat(true);

        m_strID = data.m_strID;
        m_iType = data.m_iType;
        m_iMinLevel = data.m_iMinLevel;

		m_iCashPrice = data.m_iCashPrice;
		m_iTicketPrice = data.m_iTicketPrice;
		m_iGoldPrice = data.m_iGoldPrice;

		m_fTotalRatio = data.m_fTotalRatio;

        LoadSecond();
    }

    public string m_strID { get { return __strID.val; } set { __strID.val = value; } }
    public int m_iType { get { return __iType.val; } set { __iType.val = value; } }
    public int m_iMinLevel { get { return __iMinLevel.val; } set { __iMinLevel.val = value; } }

	/// <summary>
	/// Getter and setter are written in the opposite order to the properties above, but they behave
	/// the same way through val.
	/// </summary>
	public int m_iCashPrice { set { __iCashPrice.val = value; } get { return __iCashPrice.val; } }
	public int m_iTicketPrice { set { __iTicketPrice.val = value; } get { return __iTicketPrice.val; } }
	public int m_iGoldPrice { set { __iGoldPrice.val = value; } get { return __iGoldPrice.val; } }

	public float m_fTotalRatio { set { __fTotalRatio.val = value; } get { return __fTotalRatio.val; } }

    public void LoadSecond()
    {
    }
}
