/*
 * Defines the request and response message classes for selling an item, drawing from a gacha,
 * fetching mail, taking mail items and opening a hub session. Every class derives from
 * BProtocolBase and keeps each value in a BCrypt wrapper that its public properties read and write
 * through `.val`. Each class follows the same cycle. The constructor allocates the wrappers, `Set`
 * copies values from another instance, `SetCrypt` is forwarded to every wrapper, and paired
 * `Write`/`Read` methods move the fields through a binary stream by numeric tag or through a
 * JSONObject by "m"-prefixed keys. Request classes expose `NewRes` and a `ResFunc` delegate naming
 * their matching response type.
 */
using UnityEngine;
using System;

/// <summary>
/// Sell request carrying a 64-bit item UID and an int gold price. Its PACKET_ID is 67, and `NewRes`
/// pairs it with FishingResSellItem (68).
/// </summary>
public class FishingReqSellItem : BProtocolBase
{
    /// <summary>
    /// Copies only the `.val` of each wrapper from `v`, so this instance keeps its own wrapper
    /// objects. When `IsCrypt` is true it then calls `SetCrypt`, so the freshly assigned values get
    /// the same pass the instance's flag calls for.
    /// </summary>
    public  void Set(FishingReqSellItem v)
    {
        __nItemUID.val = v.__nItemUID.val;
        __iSellGoldPrice.val = v.__iSellGoldPrice.val;

        if (IsCrypt)
        {
            SetCrypt();
        }
    }

    /// <summary>
    /// Calls the base step first, then each field's wrapper. A field added to this class must also
    /// be added here, in `Set`, in the constructor, and in both `Write`/`Read` pairs.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();

        __nItemUID.SetCrypt();
        __iSellGoldPrice.SetCrypt();
    }

	private	BCryptInt64     __nItemUID;	
	private	BCryptInt     __iSellGoldPrice;	
	
	/// <summary>
	/// Allocates every wrapper up front, so the properties, `Set` and `Read` never dereference a
	/// null field.
	/// </summary>
	public FishingReqSellItem() 
	{ 
		__nItemUID = new BCryptInt64();
		__iSellGoldPrice = new BCryptInt();
	}
	
	/// <summary>
	/// Static, so it can be read without an instance. `PacketID()` returns the same value for code
	/// that holds only a BProtocolBase.
	/// </summary>
	public 	static ushort PACKET_ID				{ get { return 67; } } // base method
	/// <summary>
	/// Builds a new, empty response on every access; callers that need one object must keep the
	/// result.
	/// </summary>
	public 	FishingResSellItem NewRes				{ get { return new FishingResSellItem(); } } // base method
	
	///////////////////////////////
	// field properties
	public long m_nItemUID { get { return __nItemUID.val; } set { __nItemUID.val=value; } }		
	public int m_iSellGoldPrice { get { return __iSellGoldPrice.val; } set { __iSellGoldPrice.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	
	
	/// <summary>
	/// Callback signature for code that receives the FishingResSellItem answering this request.
	/// </summary>
	public delegate void ResFunc (FishingResSellItem res);
	
	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// Fields go out in a fixed order under tags 1 and 2, and `Read` expects the same tags. On
		// the first false the method returns at once, so the stream may already hold the fields
		// written before it.
		if (!s.Write(__nItemUID, 1))
		{
			return false;
		}				
		if (!s.Write(__iSellGoldPrice, 2))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Mirrors `Write` tag for tag. If tag 2 fails, `__nItemUID` has already been overwritten,
		// so a false result can leave the object partly updated.
		if (!s.Read(__nItemUID, 1))
		{			
			return false;
		}		
		if (!s.Read(__iSellGoldPrice, 2))
		{			
			return false;
		}		
		return true;
	}

	public override void Write(JSONObject json)
	{
		// JSON keys reuse the stream tag numbers: tag 1 becomes "m1" and tag 2 becomes "m2".
		json.SetField("m1", m_nItemUID);		
		json.SetField("m2", m_iSellGoldPrice);		
	}
	public override void Read(JSONObject json)
	{
		// The C# casts truncate toward zero, so a JSON number 12.9 yields 12 and -3.7 yields -3.
		m_nItemUID = (long)json["m1"].n;		
		m_iSellGoldPrice = (int)json["m2"].n;		
	}
};

/// <summary>
/// Sell response carrying a return code and a gold amount, with PACKET_ID 68.
/// </summary>
public class FishingResSellItem : BProtocolBase
{
	/// <summary>
	/// Only these two codes are declared here: 0 for success and -1 for the DB failure case.
	/// Compare them against `m_iReturnCode`.
	/// </summary>
	public 	const int ReturnCode_Success = 0;
	public 	const int ReturnCode_Fail_DB = -1;
	
	private	BCryptInt     __iReturnCode;	
	private	BCryptInt     __iGold;	
	
	public FishingResSellItem() 
	{ 
		__iReturnCode = new BCryptInt();
		__iGold = new BCryptInt();
	}
	
	public 	static ushort PACKET_ID				{ get { return 68; } } // base method
	
	
	///////////////////////////////
	// field properties
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val=value; } }		
	public int m_iGold { get { return __iGold.val; } set { __iGold.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	/// <summary>
	/// Exposes the decoded return code through the base-class method, so callers can test success
	/// without knowing the concrete type.
	/// </summary>
	public 	override int ReturnCode()				{ return m_iReturnCode; }
	
	/// <summary>
	/// Same copy rule as the request's `Set`: values are copied, wrappers are kept, and `SetCrypt`
	/// is reapplied when `IsCrypt` is set.
	/// </summary>
	public void Set(FishingResSellItem v)
	{
		__iReturnCode.val = v.__iReturnCode.val;
		__iGold.val = v.__iGold.val;

		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__iGold.SetCrypt();
	}

	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// Writes the return code under tag 1 and gold under tag 2, stopping at the first failure.
		if (!s.Write(__iReturnCode, 1))
		{
			return false;
		}				
		if (!s.Write(__iGold, 2))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Reads in the same tag order as `Write`. A failure on tag 2 leaves the return code
		// already replaced.
		if (!s.Read(__iReturnCode, 1))
		{			
			return false;
		}		
		if (!s.Read(__iGold, 2))
		{			
			return false;
		}		
		return true;
	}

	public override void Write(JSONObject json)
	{
		// The keys "m1" and "m2" match the stream tags.
		json.SetField("m1", m_iReturnCode);		
		json.SetField("m2", m_iGold);		
	}
	public override void Read(JSONObject json)
	{
		// Both values pass through an int cast, which drops any fractional part of the JSON
		// number.
		m_iReturnCode = (int)json["m1"].n;		
		m_iGold = (int)json["m2"].n;		
	}
};

/// <summary>
/// Gacha request with ten fields: a gacha ID, five prices, and three item descriptors plus an item
/// count. Its PACKET_ID is 69, answered by FishingResGacha (70).
/// </summary>
public class FishingReqGacha : BProtocolBase
{
    public  void Set(FishingReqGacha v)
    {
        // Copies all ten values. The copy order does not matter, but every field listed in the
        // constructor must appear here, or `Set` silently keeps the old value.
        __strGachaID.val = v.__strGachaID.val;
        __iCashPrice.val = v.__iCashPrice.val;
        __iGoldPrice.val = v.__iGoldPrice.val;
        __iGachaTicketPrice.val = v.__iGachaTicketPrice.val;
        __strItemID.val = v.__strItemID.val;
        __iItemUpgrade.val = v.__iItemUpgrade.val;
        __iItemCount.val = v.__iItemCount.val;
        __strItemAttr.val = v.__strItemAttr.val;
        __iGachaGoldTicketPrice.val = v.__iGachaGoldTicketPrice.val;
        __iGachaCashTicketPrice.val = v.__iGachaCashTicketPrice.val;

        if (IsCrypt)
        {
            SetCrypt();
        }
    }

    /// <summary>
    /// Forwards `SetCrypt` to all ten wrappers after the base call. The set of fields matches `Set`
    /// and the constructor.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();

        __strGachaID.SetCrypt();
        __iCashPrice.SetCrypt();
        __iGoldPrice.SetCrypt();
        __iGachaTicketPrice.SetCrypt();
        __strItemID.SetCrypt();
        __iItemUpgrade.SetCrypt();
        __iItemCount.SetCrypt();
        __strItemAttr.SetCrypt();
        __iGachaGoldTicketPrice.SetCrypt();
        __iGachaCashTicketPrice.SetCrypt();
    }

	/// <summary>
	/// Three of the fields are strings (BCryptString) and the rest are ints. The string properties
	/// expose `.val` as string.
	/// </summary>
	private	BCryptString     __strGachaID;	
	private	BCryptInt     __iCashPrice;	
	private	BCryptInt     __iGoldPrice;	
	private	BCryptInt     __iGachaTicketPrice;	
	private	BCryptString     __strItemID;	
	private	BCryptInt     __iItemUpgrade;	
	private	BCryptInt     __iItemCount;	
	private	BCryptString     __strItemAttr;	
	private	BCryptInt     __iGachaGoldTicketPrice;	
	private	BCryptInt     __iGachaCashTicketPrice;	
	
	/// <summary>
	/// Creates all ten wrappers, so a new request can be written before any property is assigned.
	/// </summary>
	public FishingReqGacha() 
	{ 
		__strGachaID = new BCryptString();
		__iCashPrice = new BCryptInt();
		__iGoldPrice = new BCryptInt();
		__iGachaTicketPrice = new BCryptInt();
		__strItemID = new BCryptString();
		__iItemUpgrade = new BCryptInt();
		__iItemCount = new BCryptInt();
		__strItemAttr = new BCryptString();
		__iGachaGoldTicketPrice = new BCryptInt();
		__iGachaCashTicketPrice = new BCryptInt();
	}
	
	public 	static ushort PACKET_ID				{ get { return 69; } } // base method
	public 	FishingResGacha NewRes				{ get { return new FishingResGacha(); } } // base method
	
	///////////////////////////////
	// field properties
	public string m_strGachaID { get { return __strGachaID.val; } set { __strGachaID.val=value; } }		
	public int m_iCashPrice { get { return __iCashPrice.val; } set { __iCashPrice.val=value; } }		
	public int m_iGoldPrice { get { return __iGoldPrice.val; } set { __iGoldPrice.val=value; } }		
	public int m_iGachaTicketPrice { get { return __iGachaTicketPrice.val; } set { __iGachaTicketPrice.val=value; } }		
	public string m_strItemID { get { return __strItemID.val; } set { __strItemID.val=value; } }		
	public int m_iItemUpgrade { get { return __iItemUpgrade.val; } set { __iItemUpgrade.val=value; } }		
	public int m_iItemCount { get { return __iItemCount.val; } set { __iItemCount.val=value; } }		
	public string m_strItemAttr { get { return __strItemAttr.val; } set { __strItemAttr.val=value; } }		
	public int m_iGachaGoldTicketPrice { get { return __iGachaGoldTicketPrice.val; } set { __iGachaGoldTicketPrice.val=value; } }		
	public int m_iGachaCashTicketPrice { get { return __iGachaCashTicketPrice.val; } set { __iGachaCashTicketPrice.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	
	
	public delegate void ResFunc (FishingResGacha res);
	
	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// Writes tags 1 through 10 in declaration order. `Read` must use the identical sequence,
		// so inserting a field means renumbering both methods together.
		if (!s.Write(__strGachaID, 1))
		{
			return false;
		}				
		if (!s.Write(__iCashPrice, 2))
		{
			return false;
		}				
		if (!s.Write(__iGoldPrice, 3))
		{
			return false;
		}				
		if (!s.Write(__iGachaTicketPrice, 4))
		{
			return false;
		}				
		if (!s.Write(__strItemID, 5))
		{
			return false;
		}				
		if (!s.Write(__iItemUpgrade, 6))
		{
			return false;
		}				
		if (!s.Write(__iItemCount, 7))
		{
			return false;
		}				
		if (!s.Write(__strItemAttr, 8))
		{
			return false;
		}				
		if (!s.Write(__iGachaGoldTicketPrice, 9))
		{
			return false;
		}				
		if (!s.Write(__iGachaCashTicketPrice, 10))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Reads tags 1 through 10 in the order `Write` used. An early false leaves the later
		// fields at their previous values and the earlier ones already overwritten.
		if (!s.Read(__strGachaID, 1))
		{			
			return false;
		}		
		if (!s.Read(__iCashPrice, 2))
		{			
			return false;
		}		
		if (!s.Read(__iGoldPrice, 3))
		{			
			return false;
		}		
		if (!s.Read(__iGachaTicketPrice, 4))
		{			
			return false;
		}		
		if (!s.Read(__strItemID, 5))
		{			
			return false;
		}		
		if (!s.Read(__iItemUpgrade, 6))
		{			
			return false;
		}		
		if (!s.Read(__iItemCount, 7))
		{			
			return false;
		}		
		if (!s.Read(__strItemAttr, 8))
		{			
			return false;
		}		
		if (!s.Read(__iGachaGoldTicketPrice, 9))
		{			
			return false;
		}		
		if (!s.Read(__iGachaCashTicketPrice, 10))
		{			
			return false;
		}		
		return true;
	}

	public override void Write(JSONObject json)
	{
		// Keys "m1" to "m10" follow the stream tags one to one. The string fields are stored as
		// JSON strings and the rest as numbers.
		json.SetField("m1", m_strGachaID);		
		json.SetField("m2", m_iCashPrice);		
		json.SetField("m3", m_iGoldPrice);		
		json.SetField("m4", m_iGachaTicketPrice);		
		json.SetField("m5", m_strItemID);		
		json.SetField("m6", m_iItemUpgrade);		
		json.SetField("m7", m_iItemCount);		
		json.SetField("m8", m_strItemAttr);		
		json.SetField("m9", m_iGachaGoldTicketPrice);		
		json.SetField("m10", m_iGachaCashTicketPrice);		
	}
	public override void Read(JSONObject json)
	{
		// String fields come from `.str` and numeric ones from `.n` with an int cast. A JSON
		// number such as 5.5 becomes 5.
		m_strGachaID = json["m1"].str;		
		m_iCashPrice = (int)json["m2"].n;		
		m_iGoldPrice = (int)json["m3"].n;		
		m_iGachaTicketPrice = (int)json["m4"].n;		
		m_strItemID = json["m5"].str;		
		m_iItemUpgrade = (int)json["m6"].n;		
		m_iItemCount = (int)json["m7"].n;		
		m_strItemAttr = json["m8"].str;		
		m_iGachaGoldTicketPrice = (int)json["m9"].n;		
		m_iGachaCashTicketPrice = (int)json["m10"].n;		
	}
};

/// <summary>
/// Gacha response with fifteen fields: balances, the granted item's UID, ID, upgrade, count and
/// attributes, added gold and cash, an action string, and an added item count. Its PACKET_ID is 70.
/// </summary>
public class FishingResGacha : BProtocolBase
{
	/// <summary>
	/// Success is 0, and each negative code below -1 names the balance that was short: cash -2,
	/// gold -3, gacha ticket -4, gold ticket -5, cash ticket -6.
	/// </summary>
	public 	const int ReturnCode_Success = 0;
	public 	const int ReturnCode_Fail_DB = -1;
	public 	const int ReturnCode_Fail_NotEnough_Cash = -2;
	public 	const int ReturnCode_Fail_NotEnough_Gold = -3;
	public 	const int ReturnCode_Fail_NotEnough_GachaTicket = -4;
	public 	const int ReturnCode_Fail_NotEnough_GachaGoldTicket = -5;
	public 	const int ReturnCode_Fail_NotEnough_GachaCashTicket = -6;
	
	private	BCryptInt     __iReturnCode;	
	private	BCryptInt     __iCash;	
	private	BCryptInt     __iGold;	
	private	BCryptInt     __iGachaTicket;	
	/// <summary>
	/// The item UID is the only 64-bit field here. It is written under tag 5 and read back through
	/// a long cast.
	/// </summary>
	private	BCryptInt64     __nItemUID;	
	private	BCryptString     __strItemID;	
	private	BCryptInt     __iItemUpgrade;	
	private	BCryptInt     __iItemCount;	
	private	BCryptString     __strItemAttr;	
	private	BCryptInt     __iGachaGoldTicket;	
	private	BCryptInt     __iGachaCashTicket;	
	private	BCryptInt     __iAddGold;	
	private	BCryptInt     __iAddCash;	
	private	BCryptString     __strAction;	
	private	BCryptInt     __iAddItemCount;	
	
	public FishingResGacha() 
	{ 
		__iReturnCode = new BCryptInt();
		__iCash = new BCryptInt();
		__iGold = new BCryptInt();
		__iGachaTicket = new BCryptInt();
		__nItemUID = new BCryptInt64();
		__strItemID = new BCryptString();
		__iItemUpgrade = new BCryptInt();
		__iItemCount = new BCryptInt();
		__strItemAttr = new BCryptString();
		__iGachaGoldTicket = new BCryptInt();
		__iGachaCashTicket = new BCryptInt();
		__iAddGold = new BCryptInt();
		__iAddCash = new BCryptInt();
		__strAction = new BCryptString();
		__iAddItemCount = new BCryptInt();
	}
	
	public 	static ushort PACKET_ID				{ get { return 70; } } // base method
	
	
	///////////////////////////////
	// field properties
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val=value; } }		
	public int m_iCash { get { return __iCash.val; } set { __iCash.val=value; } }		
	public int m_iGold { get { return __iGold.val; } set { __iGold.val=value; } }		
	public int m_iGachaTicket { get { return __iGachaTicket.val; } set { __iGachaTicket.val=value; } }		
	public long m_nItemUID { get { return __nItemUID.val; } set { __nItemUID.val=value; } }		
	public string m_strItemID { get { return __strItemID.val; } set { __strItemID.val=value; } }		
	public int m_iItemUpgrade { get { return __iItemUpgrade.val; } set { __iItemUpgrade.val=value; } }		
	public int m_iItemCount { get { return __iItemCount.val; } set { __iItemCount.val=value; } }		
	public string m_strItemAttr { get { return __strItemAttr.val; } set { __strItemAttr.val=value; } }		
	public int m_iGachaGoldTicket { get { return __iGachaGoldTicket.val; } set { __iGachaGoldTicket.val=value; } }		
	public int m_iGachaCashTicket { get { return __iGachaCashTicket.val; } set { __iGachaCashTicket.val=value; } }		
	public int m_iAddGold { get { return __iAddGold.val; } set { __iAddGold.val=value; } }		
	public int m_iAddCash { get { return __iAddCash.val; } set { __iAddCash.val=value; } }		
	
	public string m_strAction { get { return __strAction.val; } set { __strAction.val=value; } }		
	public int m_iAddItemCount { get { return __iAddItemCount.val; } set { __iAddItemCount.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	/// <summary>
	/// Returns the decoded `m_iReturnCode`, so base-class code can compare it with the constants
	/// above.
	/// </summary>
	public 	override int ReturnCode()				{ return m_iReturnCode; }
	
	/// <summary>
	/// Copies the values of all fifteen wrappers, then reapplies `SetCrypt` when `IsCrypt` is true.
	/// </summary>
	public void Set(FishingResGacha v)
	{
		__iReturnCode.val = v.__iReturnCode.val;
		__iCash.val = v.__iCash.val;
		__iGold.val = v.__iGold.val;
		__iGachaTicket.val = v.__iGachaTicket.val;
		__nItemUID.val = v.__nItemUID.val;
		__strItemID.val = v.__strItemID.val;
		__iItemUpgrade.val = v.__iItemUpgrade.val;
		__iItemCount.val = v.__iItemCount.val;
		__strItemAttr.val = v.__strItemAttr.val;
		__iGachaGoldTicket.val = v.__iGachaGoldTicket.val;
		__iGachaCashTicket.val = v.__iGachaCashTicket.val;
		__iAddGold.val = v.__iAddGold.val;
		__iAddCash.val = v.__iAddCash.val;
		__strAction.val = v.__strAction.val;
		__iAddItemCount.val = v.__iAddItemCount.val;

		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	/// <summary>
	/// Runs the base step and then each of the fifteen wrappers, in the same order as `Set`.
	/// </summary>
	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__iCash.SetCrypt();
		__iGold.SetCrypt();
		__iGachaTicket.SetCrypt();
		__nItemUID.SetCrypt();
		__strItemID.SetCrypt();
		__iItemUpgrade.SetCrypt();
		__iItemCount.SetCrypt();
		__strItemAttr.SetCrypt();
		__iGachaGoldTicket.SetCrypt();
		__iGachaCashTicket.SetCrypt();
		__iAddGold.SetCrypt();
		__iAddCash.SetCrypt();
		__strAction.SetCrypt();
		__iAddItemCount.SetCrypt();
	}

	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// Tags 1 through 15 follow declaration order. `Read` below uses the same numbering, and a
		// false return may leave a partial packet in the stream.
		if (!s.Write(__iReturnCode, 1))
		{
			return false;
		}				
		if (!s.Write(__iCash, 2))
		{
			return false;
		}				
		if (!s.Write(__iGold, 3))
		{
			return false;
		}				
		if (!s.Write(__iGachaTicket, 4))
		{
			return false;
		}				
		if (!s.Write(__nItemUID, 5))
		{
			return false;
		}				
		if (!s.Write(__strItemID, 6))
		{
			return false;
		}				
		if (!s.Write(__iItemUpgrade, 7))
		{
			return false;
		}				
		if (!s.Write(__iItemCount, 8))
		{
			return false;
		}				
		if (!s.Write(__strItemAttr, 9))
		{
			return false;
		}				
		if (!s.Write(__iGachaGoldTicket, 10))
		{
			return false;
		}				
		if (!s.Write(__iGachaCashTicket, 11))
		{
			return false;
		}				
		if (!s.Write(__iAddGold, 12))
		{
			return false;
		}				
		if (!s.Write(__iAddCash, 13))
		{
			return false;
		}				
		if (!s.Write(__strAction, 14))
		{
			return false;
		}				
		if (!s.Write(__iAddItemCount, 15))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Reads tags 1 through 15 in `Write` order. A false return at tag N leaves tags 1 to N-1
		// already overwritten.
		if (!s.Read(__iReturnCode, 1))
		{			
			return false;
		}		
		if (!s.Read(__iCash, 2))
		{			
			return false;
		}		
		if (!s.Read(__iGold, 3))
		{			
			return false;
		}		
		if (!s.Read(__iGachaTicket, 4))
		{			
			return false;
		}		
		if (!s.Read(__nItemUID, 5))
		{			
			return false;
		}		
		if (!s.Read(__strItemID, 6))
		{			
			return false;
		}		
		if (!s.Read(__iItemUpgrade, 7))
		{			
			return false;
		}		
		if (!s.Read(__iItemCount, 8))
		{			
			return false;
		}		
		if (!s.Read(__strItemAttr, 9))
		{			
			return false;
		}		
		if (!s.Read(__iGachaGoldTicket, 10))
		{			
			return false;
		}		
		if (!s.Read(__iGachaCashTicket, 11))
		{			
			return false;
		}		
		if (!s.Read(__iAddGold, 12))
		{			
			return false;
		}		
		if (!s.Read(__iAddCash, 13))
		{			
			return false;
		}		
		if (!s.Read(__strAction, 14))
		{			
			return false;
		}		
		if (!s.Read(__iAddItemCount, 15))
		{			
			return false;
		}		
		return true;
	}

	public override void Write(JSONObject json)
	{
		// Keys "m1" to "m15" match the stream tags. The 64-bit item UID is stored as "m5".
		json.SetField("m1", m_iReturnCode);		
		json.SetField("m2", m_iCash);		
		json.SetField("m3", m_iGold);		
		json.SetField("m4", m_iGachaTicket);		
		json.SetField("m5", m_nItemUID);		
		json.SetField("m6", m_strItemID);		
		json.SetField("m7", m_iItemUpgrade);		
		json.SetField("m8", m_iItemCount);		
		json.SetField("m9", m_strItemAttr);		
		json.SetField("m10", m_iGachaGoldTicket);		
		json.SetField("m11", m_iGachaCashTicket);		
		json.SetField("m12", m_iAddGold);		
		json.SetField("m13", m_iAddCash);		
		json.SetField("m14", m_strAction);		
		json.SetField("m15", m_iAddItemCount);		
	}
	public override void Read(JSONObject json)
	{
		m_iReturnCode = (int)json["m1"].n;		
		m_iCash = (int)json["m2"].n;		
		m_iGold = (int)json["m3"].n;		
		m_iGachaTicket = (int)json["m4"].n;		
		// The UID passes through a long cast of `.n`. The string fields at "m6", "m9" and "m14"
		// are read from `.str` instead.
		m_nItemUID = (long)json["m5"].n;		
		m_strItemID = json["m6"].str;		
		m_iItemUpgrade = (int)json["m7"].n;		
		m_iItemCount = (int)json["m8"].n;		
		m_strItemAttr = json["m9"].str;		
		m_iGachaGoldTicket = (int)json["m10"].n;		
		m_iGachaCashTicket = (int)json["m11"].n;		
		m_iAddGold = (int)json["m12"].n;		
		m_iAddCash = (int)json["m13"].n;		
		m_strAction = json["m14"].str;		
		m_iAddItemCount = (int)json["m15"].n;		
	}
};

/// <summary>
/// Mail fetch request carrying a 64-bit last mail UID and a receive count. Its PACKET_ID is 71, and
/// `NewRes` creates FishingResGetMail (72).
/// </summary>
public class FishingReqGetMail : BProtocolBase
{
    /// <summary>
    /// Copies both values and reapplies `SetCrypt` when `IsCrypt` is true.
    /// </summary>
    public  void Set(FishingReqGetMail v)
    {
        __nLastMailUID.val = v.__nLastMailUID.val;
        __iRecvMailCount.val = v.__iRecvMailCount.val;

        if (IsCrypt)
        {
            SetCrypt();
        }
    }

    public override void SetCrypt()
    {
        base.SetCrypt();

        __nLastMailUID.SetCrypt();
        __iRecvMailCount.SetCrypt();
    }

	private	BCryptInt64     __nLastMailUID;	
	private	BCryptInt     __iRecvMailCount;	
	
	public FishingReqGetMail() 
	{ 
		__nLastMailUID = new BCryptInt64();
		__iRecvMailCount = new BCryptInt();
	}
	
	public 	static ushort PACKET_ID				{ get { return 71; } } // base method
	public 	FishingResGetMail NewRes				{ get { return new FishingResGetMail(); } } // base method
	
	///////////////////////////////
	// field properties
	public long m_nLastMailUID { get { return __nLastMailUID.val; } set { __nLastMailUID.val=value; } }		
	public int m_iRecvMailCount { get { return __iRecvMailCount.val; } set { __iRecvMailCount.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	
	
	public delegate void ResFunc (FishingResGetMail res);
	
	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// The UID goes under tag 1 and the count under tag 2. The method stops at the first failed
		// write.
		if (!s.Write(__nLastMailUID, 1))
		{
			return false;
		}				
		if (!s.Write(__iRecvMailCount, 2))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Mirrors `Write`. If the count fails to read, the UID has already been replaced.
		if (!s.Read(__nLastMailUID, 1))
		{			
			return false;
		}		
		if (!s.Read(__iRecvMailCount, 2))
		{			
			return false;
		}		
		return true;
	}

	public override void Write(JSONObject json)
	{
		json.SetField("m1", m_nLastMailUID);		
		json.SetField("m2", m_iRecvMailCount);		
	}
	public override void Read(JSONObject json)
	{
		// The UID uses a long cast and the count an int cast, each truncating any fraction.
		m_nLastMailUID = (long)json["m1"].n;		
		m_iRecvMailCount = (int)json["m2"].n;		
	}
};

/// <summary>
/// Mail fetch response holding a return code and a list of FishingMail entries. Its PACKET_ID is
/// 72.
/// </summary>
public class FishingResGetMail : BProtocolBase
{
	public 	const int ReturnCode_Success = 0;
	public 	const int ReturnCode_Fail_DB = -1;
	
	private	BCryptInt     __iReturnCode;	
	/// <summary>
	/// The list is created once in the constructor. `m_listMail` has only a getter, so callers
	/// change its contents rather than replace it.
	/// </summary>
	private  BCryptList<FishingMail> __listMail;			
	
	public FishingResGetMail() 
	{ 
		__iReturnCode = new BCryptInt();
		__listMail = new BCryptList<FishingMail>();
	}
	
	public 	static ushort PACKET_ID				{ get { return 72; } } // base method
	
	
	///////////////////////////////
	// field properties
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val=value; } }		
	public BCryptList<FishingMail> m_listMail { get { return __listMail; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	public 	override int ReturnCode()				{ return m_iReturnCode; }
	
	public void Set(FishingResGetMail v)
	{
		__iReturnCode.val = v.__iReturnCode.val;
		// The list is copied through its own `Set` rather than by reassigning the reference, so
		// this instance keeps its own list object.
		__listMail.Set(v.__listMail);

		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	/// <summary>
	/// Forwards `SetCrypt` to the return code and to the list wrapper after the base call.
	/// </summary>
	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__listMail.SetCrypt();
	}

	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		if (!s.Write(__iReturnCode, 1))
		{
			return false;
		}				
		// The list uses tag 3, not 2: the stream numbering here skips 2, and `Read` reads the list
		// with the same tag 3.
		if (!s.WriteArray<FishingMail>(m_listMail, 3))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		if (!s.Read(__iReturnCode, 1))
		{			
			return false;
		}		
		
		// Reads the list under tag 3, matching `Write`. A false return after tag 1 leaves the
		// return code updated.
		if (!s.ReadArray<FishingMail>(m_listMail, 3))
		{
			return false;
		}
				
		return true;
	}

	public override void Write(JSONObject json)
	{
		// The JSON keys follow the stream tags, so the list goes under "m3" and there is no "m2".
		json.SetField("m1", m_iReturnCode);		
		
		// Builds a JSON array holding one object per mail, each filled by `FishingMail.Write`, in
		// list order.
		JSONObject jsonList = JSONObject.arr;
		foreach (FishingMail st in m_listMail)
		{		
			JSONObject jsonT = JSONObject.obj;
			st.Write(jsonT);		
			jsonList.Add(jsonT);	
		}
		json.SetField("m3", jsonList);
		
		
	}
	public override void Read(JSONObject json)
	{
		// The return code is always taken from "m1". The list is filled only when "m3" is present
		// and not NULL.
		m_iReturnCode = (int)json["m1"].n;		
		
		// A NULL "m3" leaves `m_listMail` exactly as it was, rather than clearing it.
		if (json["m3"].type != JSONObject.Type.NULL)
		{			
			JSONObject jsonList = json["m3"];
			foreach (JSONObject jsonElement in jsonList.list)
			{							
				// Elements that are not JSON objects are skipped. The error is logged only when
				// `D.L` is true, and the loop continues with the next element.
				if (jsonElement.type != JSONObject.Type.OBJECT)
				{
					if (D.L)
					{
						Debug.LogError("json is not object," + jsonElement.type);					
					}
					continue;
				}
				
				// Each valid element becomes a new FishingMail appended to the list. Nothing
				// clears the list first, so reading into a filled instance adds to the existing
				// entries.
				FishingMail st = new FishingMail();
				st.Read(jsonElement);
				m_listMail.Add(st);
			}
		}												
	}
};

/// <summary>
/// Request to take mail items, carrying two string fields of mail UIDs. Its PACKET_ID is 73,
/// answered by FishingResTakeMailItem (74).
/// </summary>
public class FishingReqTakeMailItem : BProtocolBase
{
    /// <summary>
    /// Copies both string values and reapplies `SetCrypt` when `IsCrypt` is true.
    /// </summary>
    public  void Set(FishingReqTakeMailItem v)
    {
        __strTakeMailUIDS.val = v.__strTakeMailUIDS.val;
        __strReplyEnergyMailUIDS.val = v.__strReplyEnergyMailUIDS.val;

        if (IsCrypt)
        {
            SetCrypt();
        }
    }

    public override void SetCrypt()
    {
        base.SetCrypt();

        __strTakeMailUIDS.SetCrypt();
        __strReplyEnergyMailUIDS.SetCrypt();
    }

	private	BCryptString     __strTakeMailUIDS;	
	private	BCryptString     __strReplyEnergyMailUIDS;	
	
	public FishingReqTakeMailItem() 
	{ 
		__strTakeMailUIDS = new BCryptString();
		__strReplyEnergyMailUIDS = new BCryptString();
	}
	
	public 	static ushort PACKET_ID				{ get { return 73; } } // base method
	public 	FishingResTakeMailItem NewRes				{ get { return new FishingResTakeMailItem(); } } // base method
	
	///////////////////////////////
	// field properties
	public string m_strTakeMailUIDS { get { return __strTakeMailUIDS.val; } set { __strTakeMailUIDS.val=value; } }		
	public string m_strReplyEnergyMailUIDS { get { return __strReplyEnergyMailUIDS.val; } set { __strReplyEnergyMailUIDS.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	
	
	public delegate void ResFunc (FishingResTakeMailItem res);
	
	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// This class writes its fields under tags 4 and 5, not 1 and 2. `Read` and the JSON keys
		// "m4" and "m5" use the same numbers.
		if (!s.Write(__strTakeMailUIDS, 4))
		{
			return false;
		}				
		if (!s.Write(__strReplyEnergyMailUIDS, 5))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Reads tags 4 and 5 in order, returning false at the first failure.
		if (!s.Read(__strTakeMailUIDS, 4))
		{			
			return false;
		}		
		if (!s.Read(__strReplyEnergyMailUIDS, 5))
		{			
			return false;
		}		
		return true;
	}

	public override void Write(JSONObject json)
	{
		json.SetField("m4", m_strTakeMailUIDS);		
		json.SetField("m5", m_strReplyEnergyMailUIDS);		
	}
	public override void Read(JSONObject json)
	{
		// Both fields are strings taken from `.str` under the same "m4" and "m5" keys that `Write`
		// sets.
		m_strTakeMailUIDS = json["m4"].str;		
		m_strReplyEnergyMailUIDS = json["m5"].str;		
	}
};

/// <summary>
/// Take-mail response that carries only a return code. Its PACKET_ID is 74.
/// </summary>
public class FishingResTakeMailItem : BProtocolBase
{
	public 	const int ReturnCode_Success = 0;
	public 	const int ReturnCode_Fail_DB = -1;
	
	private	BCryptInt     __iReturnCode;	
	
	public FishingResTakeMailItem() 
	{ 
		__iReturnCode = new BCryptInt();
	}
	
	public 	static ushort PACKET_ID				{ get { return 74; } } // base method
	
	
	///////////////////////////////
	// field properties
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	/// <summary>
	/// Exposes `m_iReturnCode` so base-class code can test it against 0 or -1.
	/// </summary>
	public 	override int ReturnCode()				{ return m_iReturnCode; }
	
	public void Set(FishingResTakeMailItem v)
	{
		__iReturnCode.val = v.__iReturnCode.val;

		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
	}

	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// The whole body is a single tag-1 int. A false return means the return code was not
		// written.
		if (!s.Write(__iReturnCode, 1))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		if (!s.Read(__iReturnCode, 1))
		{			
			return false;
		}		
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
};
/// <summary>
/// Hub session request with no fields. Its PACKET_ID is 81, and `NewRes` creates
/// FishingResHubSession (82).
/// </summary>
public class FishingReqHubSession : BProtocolBase
{
    /// <summary>
    /// With no fields to copy, `Set` only reapplies `SetCrypt` when `IsCrypt` is true.
    /// </summary>
    public  void Set(FishingReqHubSession v)
    {

        if (IsCrypt)
        {
            SetCrypt();
        }
    }

    public override void SetCrypt()
    {
        base.SetCrypt();

    }

	public FishingReqHubSession() 
	{ 
	}
	
	public 	static ushort PACKET_ID				{ get { return 81; } } // base method
	public 	FishingResHubSession NewRes				{ get { return new FishingResHubSession(); } } // base method
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	
	
	public delegate void ResFunc (FishingResHubSession res);
	
	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
						
		// Writes nothing and always reports success, so the packet body is empty.
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Reads nothing and always succeeds, matching the empty `Write`.
		return true;
	}

	public override void Write(JSONObject json)
	{
	}
	public override void Read(JSONObject json)
	{
	}
};

/// <summary>
/// Hub session response carrying a return code and an update URL string. Its PACKET_ID is 82.
/// </summary>
public class FishingResHubSession : BProtocolBase
{
	/// <summary>
	/// Declared codes are 0 for success, -1 for DB failure and -3 for the app-version case. No -2
	/// is defined in this class.
	/// </summary>
	public 	const int ReturnCode_Success = 0;
	public 	const int ReturnCode_Fail_DB = -1;
	public 	const int ReturnCode_Fail_AppVersion = -3;
	
	private	BCryptInt     __iReturnCode;	
	private	BCryptString     __strUpdateUrl;	
	
	public FishingResHubSession() 
	{ 
		__iReturnCode = new BCryptInt();
		__strUpdateUrl = new BCryptString();
	}
	
	public 	static ushort PACKET_ID				{ get { return 82; } } // base method
	
	
	///////////////////////////////
	// field properties
	public int m_iReturnCode { get { return __iReturnCode.val; } set { __iReturnCode.val=value; } }		
	public string m_strUpdateUrl { get { return __strUpdateUrl.val; } set { __strUpdateUrl.val=value; } }		
	
	
	///////////////////////////////
	// base methods
	public 	override ushort PacketID()				{ return PACKET_ID; }
	public 	override int ReturnCode()				{ return m_iReturnCode; }
	
	/// <summary>
	/// Copies the return code and URL values, then reapplies `SetCrypt` when `IsCrypt` is true.
	/// </summary>
	public void Set(FishingResHubSession v)
	{
		__iReturnCode.val = v.__iReturnCode.val;
		__strUpdateUrl.val = v.__strUpdateUrl.val;

		if (IsCrypt)
		{
			SetCrypt();
		}
	}

	public override void SetCrypt()
	{
		base.SetCrypt();

		__iReturnCode.SetCrypt();
		__strUpdateUrl.SetCrypt();
	}

	///////////////////////////////
	// wriet, readd
 	public 	override bool Write(BProtocolStreamWrite s) 
	{ 
										
		// The return code uses tag 1 and the URL tag 4. `Read` and the JSON keys "m1" and "m4"
		// repeat that numbering.
		if (!s.Write(__iReturnCode, 1))
		{
			return false;
		}				
		if (!s.Write(__strUpdateUrl, 4))
		{
			return false;
		}						
		return true; 
	}
	
 	public 	override bool Read(BProtocolStreamRead s) 
	{ 
								
		// Reads tag 1 then tag 4. If the URL fails, the return code has already been replaced.
		if (!s.Read(__iReturnCode, 1))
		{			
			return false;
		}		
		if (!s.Read(__strUpdateUrl, 4))
		{			
			return false;
		}		
		return true;
	}

	public override void Write(JSONObject json)
	{
		json.SetField("m1", m_iReturnCode);		
		json.SetField("m4", m_strUpdateUrl);		
	}
	public override void Read(JSONObject json)
	{
		// The code is int-cast from `.n` and the URL is taken from `.str`, under the same keys
		// `Write` uses.
		m_iReturnCode = (int)json["m1"].n;		
		m_strUpdateUrl = json["m4"].str;		
	}
};
