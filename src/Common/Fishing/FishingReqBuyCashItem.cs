/*
 * Carries a request to buy an item with cash, along with prices, aquarium details and related item
 * values, and converts it to and from a tagged binary stream and a JSON object. Each value sits in
 * a BCrypt wrapper field and is reached only through a property that reads or writes the wrapper's
 * val. The binary Write/Read pair and the JSON Write/Read pair walk the fields in the same order.
 * Each binary tag matches the digits of its JSON key. The matching reply type is built by NewRes
 * and passed to ResFunc callbacks.
 */
using System;
using UnityEngine;

/// <summary>
/// Request packet whose wire identity is PACKET_ID. BProtocolBase supplies IsCrypt and the base
/// SetCrypt that the overrides below call into.
/// </summary>
public class FishingReqBuyCashItem : BProtocolBase
{
    /// <summary>
    /// Every backing field is a wrapper allocated in the constructor, and none is reassigned
    /// afterwards. Set, Read and the property setters only ever change a wrapper's val.
    /// </summary>
    private BCryptString	__strItemID						;
    private BCryptInt		__iCashPrice						;
    private BCryptInt		__iGoldPrice						;
    private BCryptString	__strBaseUpgradeItemID			;
    private BCryptString	__strAction						;
    private BCryptInt64		__nItemUID						;
    private BCryptString	__strItemAttr						;
    private BCryptInt		__iItemCount						;
    private BCryptInt		__iItemUpgrade					;
    private BCryptString	__strAquaID						;
    private BCryptInt		__iAquaSize						;
    private BCryptInt		__iAquaUpgrade					;
    private BCryptInt		__iAddEnergy						;
    private BCryptInt64		__nAquaTouchUserUID				;
    private BCryptInt64		__nUseItemUID						;
    private BCryptInt		__iOriginalGoldPrice				;
    private BCryptInt		__iOriginalCashPrice				;

    /// <summary>
    /// Allocates each wrapper up front. Set, SetCrypt, Read and Write all dereference these fields
    /// without null checks, so any new field needs its allocation added here too.
    /// </summary>
    public FishingReqBuyCashItem()
    {
        __strItemID								= new BCryptString();
        __iCashPrice							= new BCryptInt();
        __iGoldPrice							= new BCryptInt();
        __strBaseUpgradeItemID					= new BCryptString();
        __strAction								= new BCryptString();
        __nItemUID								= new BCryptInt64();
        __strItemAttr							= new BCryptString();
        __iItemCount							= new BCryptInt();
        __iItemUpgrade							= new BCryptInt();
        __strAquaID								= new BCryptString();
        __iAquaSize								= new BCryptInt();
        __iAquaUpgrade							= new BCryptInt();
        __iAddEnergy							= new BCryptInt();
        __nAquaTouchUserUID						= new BCryptInt64();
        __nUseItemUID							= new BCryptInt64();
        __iOriginalGoldPrice					= new BCryptInt();
        __iOriginalCashPrice					= new BCryptInt();
    }

    /// <summary>
    /// Static so callers can get the id without an instance. The PacketID override returns this
    /// same value.
    /// </summary>
    public static UInt16 PACKET_ID	{ get { return 37;} }

    /// <summary>
    /// Callback shape for the reply. It receives a FishingResBuyCashItem, the same type NewRes
    /// builds.
    /// </summary>
    public delegate void ResFunc(FishingResBuyCashItem res);

    /// <summary>
    /// Creates a new, empty response on every access, so two reads of NewRes give two separate
    /// objects.
    /// </summary>
    public FishingResBuyCashItem NewRes		{ get { return new FishingResBuyCashItem(); } }

    /// <summary>
    /// Like every property below, this forwards straight to the wrapper's val with no checks of its
    /// own. Null strings or negative prices pass through here unchanged.
    /// </summary>
    public string m_strItemID
    {
        get { return __strItemID.val; }
        set { __strItemID.val = value; }
    }

    public int m_iCashPrice
    {
        get { return __iCashPrice.val; }
        set { __iCashPrice.val = value; }
    }

    public int m_iGoldPrice
    {
        get { return __iGoldPrice.val; }
        set { __iGoldPrice.val = value; }
    }

    public string m_strBaseUpgradeItemID
    {
        get { return __strBaseUpgradeItemID.val; }
        set { __strBaseUpgradeItemID.val = value; }
    }

    public string m_strAction
    {
        get { return __strAction.val; }
        set { __strAction.val = value; }
    }

    public Int64 m_nItemUID
    {
        get { return __nItemUID.val; }
        set { __nItemUID.val = value; }
    }

    public string m_strItemAttr
    {
        get { return __strItemAttr.val; }
        set { __strItemAttr.val = value; }
    }

    public int m_iItemCount
    {
        get { return __iItemCount.val; }
        set { __iItemCount.val = value; }
    }

    public int m_iItemUpgrade
    {
        get { return __iItemUpgrade.val; }
        set { __iItemUpgrade.val = value; }
    }

    public string m_strAquaID
    {
        get { return __strAquaID.val; }
        set { __strAquaID.val = value; }
    }

    public int m_iAquaSize
    {
        get { return __iAquaSize.val; }
        set { __iAquaSize.val = value; }
    }

    public int m_iAquaUpgrade
    {
        get { return __iAquaUpgrade.val; }
        set { __iAquaUpgrade.val = value; }
    }

    public int m_iAddEnergy
    {
        get { return __iAddEnergy.val; }
        set { __iAddEnergy.val = value; }
    }

    public Int64 m_nAquaTouchUserUID
    {
        get { return __nAquaTouchUserUID.val; }
        set { __nAquaTouchUserUID.val = value; }
    }

    public Int64 m_nUseItemUID
    {
        get { return __nUseItemUID.val; }
        set { __nUseItemUID.val = value; }
    }

    public int m_iOriginalGoldPrice
    {
        get { return __iOriginalGoldPrice.val; }
        set { __iOriginalGoldPrice.val = value; }
    }

    public int m_iOriginalCashPrice
    {
        get { return __iOriginalCashPrice.val; }
        set { __iOriginalCashPrice.val = value; }
    }

    public override UInt16 PacketID() { return PACKET_ID; }

    /// <summary>
    /// Assigns each of v's property values into this instance's existing wrappers, field by field.
    /// v is read directly, so it must not be null.
    /// </summary>
    public void Set(FishingReqBuyCashItem v)
    {
        __strItemID.val = v.m_strItemID;
        __iCashPrice.val = v.m_iCashPrice;
        __iGoldPrice.val = v.m_iGoldPrice;
        __strBaseUpgradeItemID.val = v.m_strBaseUpgradeItemID;
        __strAction.val = v.m_strAction;
        __nItemUID.val = v.m_nItemUID;
        __strItemAttr.val = v.m_strItemAttr;
        __iItemCount.val = v.m_iItemCount;
        __iItemUpgrade.val = v.m_iItemUpgrade;
        __strAquaID.val = v.m_strAquaID;
        __iAquaSize.val = v.m_iAquaSize;
        __iAquaUpgrade.val = v.m_iAquaUpgrade;
        __iAddEnergy.val = v.m_iAddEnergy;
        __nAquaTouchUserUID.val = v.m_nAquaTouchUserUID;
        __nUseItemUID.val = v.m_nUseItemUID;
        __iOriginalGoldPrice.val = v.m_iOriginalGoldPrice;
        __iOriginalCashPrice.val = v.m_iOriginalCashPrice;

        // SetCrypt runs only after every value has been assigned, and only when IsCrypt is true.
        // Otherwise the wrappers stay as the assignments left them.
        if( IsCrypt )
        {
            SetCrypt();
        }
    }

    /// <summary>
    /// Calls the base first, then each wrapper's SetCrypt in declaration order. A field added to
    /// the class but missing here would be left out of this pass.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();
        __strItemID.SetCrypt();
        __iCashPrice.SetCrypt();
        __iGoldPrice.SetCrypt();
        __strBaseUpgradeItemID.SetCrypt();
        __strAction.SetCrypt();
        __nItemUID.SetCrypt();
        __strItemAttr.SetCrypt();
        __iItemCount.SetCrypt();
        __iItemUpgrade.SetCrypt();
        __strAquaID.SetCrypt();
        __iAquaSize.SetCrypt();
        __iAquaUpgrade.SetCrypt();
        __iAddEnergy.SetCrypt();
        __nAquaTouchUserUID.SetCrypt();
        __nUseItemUID.SetCrypt();
        __iOriginalGoldPrice.SetCrypt();
        __iOriginalCashPrice.SetCrypt();
    }

    /// <summary>
    /// Writes each field with its tag in order. The first call that returns false ends the method
    /// with false, and the fields after it are not written.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if((s.Write(__strItemID, (byte) 1)) == false) { return false; }
        if((s.Write(__iCashPrice, (byte) 2)) == false) { return false; }
        if((s.Write(__iGoldPrice, (byte) 3)) == false) { return false; }
        if((s.Write(__strBaseUpgradeItemID, (byte) 4)) == false) { return false; }
        if((s.Write(__strAction, (byte) 5)) == false) { return false; }
        if((s.Write(__nItemUID, (byte) 6)) == false) { return false; }
        if((s.Write(__strItemAttr, (byte) 7)) == false) { return false; }
        if((s.Write(__iItemCount, (byte) 8)) == false) { return false; }
        if((s.Write(__iItemUpgrade, (byte) 9)) == false) { return false; }
        if((s.Write(__strAquaID, (byte) 10)) == false) { return false; }
        if((s.Write(__iAquaSize, (byte) 11)) == false) { return false; }
        if((s.Write(__iAquaUpgrade, (byte) 12)) == false) { return false; }
        // Tag 13 is not used in this packet, so numbering goes from 12 straight to 14. Read and
        // the JSON key m14 follow the same gap, so all three must change together.
        if((s.Write(__iAddEnergy, (byte) 14)) == false) { return false; }
        if((s.Write(__nAquaTouchUserUID, (byte) 15)) == false) { return false; }
        if((s.Write(__nUseItemUID, (byte) 16)) == false) { return false; }
        if((s.Write(__iOriginalGoldPrice, (byte) 17)) == false) { return false; }
        if((s.Write(__iOriginalCashPrice, (byte) 18)) == false) { return false; }

        return true;
    }

    /// <summary>
    /// Mirrors Write tag for tag. A false from any call returns false at once. Fields already read
    /// keep their new values, and later fields keep whatever they held before.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if((s.Read(__strItemID, (byte) 1)) == false) { return false; }
        if((s.Read(__iCashPrice, (byte) 2)) == false) { return false; }
        if((s.Read(__iGoldPrice, (byte) 3)) == false) { return false; }
        if((s.Read(__strBaseUpgradeItemID, (byte) 4)) == false) { return false; }
        if((s.Read(__strAction, (byte) 5)) == false) { return false; }
        if((s.Read(__nItemUID, (byte) 6)) == false) { return false; }
        if((s.Read(__strItemAttr, (byte) 7)) == false) { return false; }
        if((s.Read(__iItemCount, (byte) 8)) == false) { return false; }
        if((s.Read(__iItemUpgrade, (byte) 9)) == false) { return false; }
        if((s.Read(__strAquaID, (byte) 10)) == false) { return false; }
        if((s.Read(__iAquaSize, (byte) 11)) == false) { return false; }
        if((s.Read(__iAquaUpgrade, (byte) 12)) == false) { return false; }
        if((s.Read(__iAddEnergy, (byte) 14)) == false) { return false; }
        if((s.Read(__nAquaTouchUserUID, (byte) 15)) == false) { return false; }
        if((s.Read(__nUseItemUID, (byte) 16)) == false) { return false; }
        if((s.Read(__iOriginalGoldPrice, (byte) 17)) == false) { return false; }
        if((s.Read(__iOriginalCashPrice, (byte) 18)) == false) { return false; }

        return true;
    }

    /// <summary>
    /// Stores each property under the key m plus its binary tag number. For example, m_iAddEnergy
    /// goes to m14, just as it uses tag 14 in the stream.
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_strItemID);
        json.SetField("m2", m_iCashPrice);
        json.SetField("m3", m_iGoldPrice);
        json.SetField("m4", m_strBaseUpgradeItemID);
        json.SetField("m5", m_strAction);
        json.SetField("m6", m_nItemUID);
        json.SetField("m7", m_strItemAttr);
        json.SetField("m8", m_iItemCount);
        json.SetField("m9", m_iItemUpgrade);
        json.SetField("m10", m_strAquaID);
        json.SetField("m11", m_iAquaSize);
        json.SetField("m12", m_iAquaUpgrade);
        json.SetField("m14", m_iAddEnergy);
        json.SetField("m15", m_nAquaTouchUserUID);
        json.SetField("m16", m_nUseItemUID);
        json.SetField("m17", m_iOriginalGoldPrice);
        json.SetField("m18", m_iOriginalCashPrice);
    }

    /// <summary>
    /// Reads each key back through the properties. Numbers come from the .n member and are cast,
    /// and the cast truncates toward zero, so 150.7 under m2 sets m_iCashPrice to 150.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_strItemID = json["m1"].str;
        m_iCashPrice = (int) json["m2"].n;
        m_iGoldPrice = (int) json["m3"].n;
        m_strBaseUpgradeItemID = json["m4"].str;
        m_strAction = json["m5"].str;
        // The three UID fields use the same .n member but with an Int64 cast instead of int.
        m_nItemUID = (Int64) json["m6"].n;
        m_strItemAttr = json["m7"].str;
        m_iItemCount = (int) json["m8"].n;
        m_iItemUpgrade = (int) json["m9"].n;
        m_strAquaID = json["m10"].str;
        m_iAquaSize = (int) json["m11"].n;
        m_iAquaUpgrade = (int) json["m12"].n;
        m_iAddEnergy = (int) json["m14"].n;
        m_nAquaTouchUserUID = (Int64) json["m15"].n;
        m_nUseItemUID = (Int64) json["m16"].n;
        m_iOriginalGoldPrice = (int) json["m17"].n;
        m_iOriginalCashPrice = (int) json["m18"].n;
    }
}


// 캐쉬로 아이템(Fish) 구매함.
//
// Req
//  - 아이템 ID
//  - 아쿠아 ID
//
// Res
//  - 처리 결과
//  - 갱신된 캐쉬
//  - 아이템 ID
//  - 아쿠아 아이템을 구매한 경우 크기
