/*
 * Carries the reply to a cash purchase: a return code, updated cash and gold, and the item,
 * aquarium and upgrade values that result. Values live in BCrypt wrappers behind m_ properties.
 * The same four serializers as the request move them over a tagged binary stream, or over JSON
 * keyed m plus the tag. ReturnCode exposes m_iReturnCode so generic code can check the result.
 * Tags here are independent of the request's: m_strItemID is tag 1 there but tag 5 here.
 */
using System;

public class FishingResBuyCashItem : BProtocolBase
{
    /// <summary>
    /// Zero means success and each failure is a distinct negative value. A caller can compare
    /// against ReturnCode_Success and branch on the rest.
    /// </summary>
    public const int ReturnCode_Success				= 0;
    public const int ReturnCode_Fail_DB				= -1;
    public const int ReturnCode_Fail_NotEnoughCash	= -2;
    public const int ReturnCode_Fail_NotEnoughGold	= -3;

    /// <summary>
    /// The single enum member is bound to the cash-shortfall constant, so
    /// (int)RES_CD.INSUFFICIENT_MONEY equals -2. The gold shortfall, -3, has no enum name and is
    /// reachable only through its constant.
    /// </summary>
    public enum RES_CD { INSUFFICIENT_MONEY = ReturnCode_Fail_NotEnoughCash }

    /// <summary>
    /// Each wrapper is allocated in the constructor and never replaced. Set, Read and the property
    /// setters only change its val.
    /// </summary>
    private BCryptInt		__iReturnCode						;
    private BCryptInt		__iCash							;
    private BCryptString	__strItemID						;
    private BCryptInt		__iAquaSize						;
    private BCryptInt64		__nItemUID						;
    private BCryptInt		__iGold							;
    private BCryptString	__strItemAttr						;
    private BCryptInt		__iItemCount						;
    private BCryptInt		__iItemUpgrade					;
    private BCryptString	__strAction						;
    private BCryptString	__strAquaID						;
    private BCryptInt		__iAquaUpgrade					;
    private BCryptInt		__iBoosterLeft					;
    private BCryptInt		__iUseItemCount					;
    /// <summary>
    /// The two flags are BCryptBool wrappers. In JSON they travel as booleans and are read back
    /// through .b rather than .n.
    /// </summary>
    private BCryptBool		__bItemUpgradeFail				;
    private BCryptBool		__bNewMail						;

    public FishingResBuyCashItem()
    {
        __iReturnCode							= new BCryptInt();
        __iCash								= new BCryptInt();
        __strItemID							= new BCryptString();
        __iAquaSize							= new BCryptInt();
        __nItemUID								= new BCryptInt64();
        __iGold								= new BCryptInt();
        __strItemAttr							= new BCryptString();
        __iItemCount							= new BCryptInt();
        __iItemUpgrade							= new BCryptInt();
        __strAction							= new BCryptString();
        __strAquaID							= new BCryptString();
        __iAquaUpgrade							= new BCryptInt();
        __iBoosterLeft							= new BCryptInt();
        __iUseItemCount						= new BCryptInt();
        __bItemUpgradeFail						= new BCryptBool();
        __bNewMail								= new BCryptBool();
    }

    /// <summary>
    /// One above the request's id of 37. PacketID returns this same value.
    /// </summary>
    public static UInt16 PACKET_ID	{ get { return 38;} }

    public int m_iReturnCode
    {
        get { return __iReturnCode.val; }
        set { __iReturnCode.val = value; }
    }

    public int m_iCash
    {
        get { return __iCash.val; }
        set { __iCash.val = value; }
    }

    public string m_strItemID
    {
        get { return __strItemID.val; }
        set { __strItemID.val = value; }
    }

    public int m_iAquaSize
    {
        get { return __iAquaSize.val; }
        set { __iAquaSize.val = value; }
    }

    public Int64 m_nItemUID
    {
        get { return __nItemUID.val; }
        set { __nItemUID.val = value; }
    }

    public int m_iGold
    {
        get { return __iGold.val; }
        set { __iGold.val = value; }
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

    public string m_strAction
    {
        get { return __strAction.val; }
        set { __strAction.val = value; }
    }

    public string m_strAquaID
    {
        get { return __strAquaID.val; }
        set { __strAquaID.val = value; }
    }

    public int m_iAquaUpgrade
    {
        get { return __iAquaUpgrade.val; }
        set { __iAquaUpgrade.val = value; }
    }

    public int m_iBoosterLeft
    {
        get { return __iBoosterLeft.val; }
        set { __iBoosterLeft.val = value; }
    }

    public int m_iUseItemCount
    {
        get { return __iUseItemCount.val; }
        set { __iUseItemCount.val = value; }
    }

    public bool m_bItemUpgradeFail
    {
        get { return __bItemUpgradeFail.val; }
        set { __bItemUpgradeFail.val = value; }
    }

    public bool m_bNewMail
    {
        get { return __bNewMail.val; }
        set { __bNewMail.val = value; }
    }

    public override UInt16 PacketID() { return PACKET_ID; }

    /// <summary>
    /// Returns the stored code unchanged. A packet read from a stream reports whatever tag 1
    /// carried, for example -2, which is ReturnCode_Fail_NotEnoughCash.
    /// </summary>
    public override int ReturnCode()
    {
        return m_iReturnCode;
    }

    /// <summary>
    /// Assigns every value of v into this instance's wrappers, then runs SetCrypt when IsCrypt is
    /// true. v must not be null.
    /// </summary>
    public void Set(FishingResBuyCashItem v)
    {
        __iReturnCode.val = v.m_iReturnCode;
        __iCash.val = v.m_iCash;
        __strItemID.val = v.m_strItemID;
        __iAquaSize.val = v.m_iAquaSize;
        __nItemUID.val = v.m_nItemUID;
        __iGold.val = v.m_iGold;
        __strItemAttr.val = v.m_strItemAttr;
        __iItemCount.val = v.m_iItemCount;
        __iItemUpgrade.val = v.m_iItemUpgrade;
        __strAction.val = v.m_strAction;
        __strAquaID.val = v.m_strAquaID;
        __iAquaUpgrade.val = v.m_iAquaUpgrade;
        __iBoosterLeft.val = v.m_iBoosterLeft;
        __iUseItemCount.val = v.m_iUseItemCount;
        __bItemUpgradeFail.val = v.m_bItemUpgradeFail;
        __bNewMail.val = v.m_bNewMail;

        if( IsCrypt )
        {
            SetCrypt();
        }
    }

    /// <summary>
    /// Runs the base first, then every wrapper in declaration order. A newly added field needs its
    /// own line here to be included.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();
        __iReturnCode.SetCrypt();
        __iCash.SetCrypt();
        __strItemID.SetCrypt();
        __iAquaSize.SetCrypt();
        __nItemUID.SetCrypt();
        __iGold.SetCrypt();
        __strItemAttr.SetCrypt();
        __iItemCount.SetCrypt();
        __iItemUpgrade.SetCrypt();
        __strAction.SetCrypt();
        __strAquaID.SetCrypt();
        __iAquaUpgrade.SetCrypt();
        __iBoosterLeft.SetCrypt();
        __iUseItemCount.SetCrypt();
        __bItemUpgradeFail.SetCrypt();
        __bNewMail.SetCrypt();
    }

    /// <summary>
    /// Tags 3 and 4 are not used: after tag 2 the next field is tag 5. Read and the JSON keys keep
    /// the same gap. The first false result stops the write and is passed up to the caller.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if((s.Write(__iReturnCode, (byte) 1)) == false) { return false; }
        if((s.Write(__iCash, (byte) 2)) == false) { return false; }
        if((s.Write(__strItemID, (byte) 5)) == false) { return false; }
        if((s.Write(__iAquaSize, (byte) 6)) == false) { return false; }
        if((s.Write(__nItemUID, (byte) 7)) == false) { return false; }
        if((s.Write(__iGold, (byte) 8)) == false) { return false; }
        if((s.Write(__strItemAttr, (byte) 9)) == false) { return false; }
        if((s.Write(__iItemCount, (byte) 10)) == false) { return false; }
        if((s.Write(__iItemUpgrade, (byte) 11)) == false) { return false; }
        if((s.Write(__strAction, (byte) 12)) == false) { return false; }
        if((s.Write(__strAquaID, (byte) 13)) == false) { return false; }
        if((s.Write(__iAquaUpgrade, (byte) 14)) == false) { return false; }
        if((s.Write(__iBoosterLeft, (byte) 15)) == false) { return false; }
        if((s.Write(__iUseItemCount, (byte) 16)) == false) { return false; }
        if((s.Write(__bItemUpgradeFail, (byte) 17)) == false) { return false; }
        if((s.Write(__bNewMail, (byte) 18)) == false) { return false; }

        return true;
    }

    /// <summary>
    /// Must list the same fields with the same tags as Write. A false from any call returns at
    /// once, with earlier fields already overwritten.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if((s.Read(__iReturnCode, (byte) 1)) == false) { return false; }
        if((s.Read(__iCash, (byte) 2)) == false) { return false; }
        if((s.Read(__strItemID, (byte) 5)) == false) { return false; }
        if((s.Read(__iAquaSize, (byte) 6)) == false) { return false; }
        if((s.Read(__nItemUID, (byte) 7)) == false) { return false; }
        if((s.Read(__iGold, (byte) 8)) == false) { return false; }
        if((s.Read(__strItemAttr, (byte) 9)) == false) { return false; }
        if((s.Read(__iItemCount, (byte) 10)) == false) { return false; }
        if((s.Read(__iItemUpgrade, (byte) 11)) == false) { return false; }
        if((s.Read(__strAction, (byte) 12)) == false) { return false; }
        if((s.Read(__strAquaID, (byte) 13)) == false) { return false; }
        if((s.Read(__iAquaUpgrade, (byte) 14)) == false) { return false; }
        if((s.Read(__iBoosterLeft, (byte) 15)) == false) { return false; }
        if((s.Read(__iUseItemCount, (byte) 16)) == false) { return false; }
        if((s.Read(__bItemUpgradeFail, (byte) 17)) == false) { return false; }
        if((s.Read(__bNewMail, (byte) 18)) == false) { return false; }

        return true;
    }

    /// <summary>
    /// Keys follow the binary tags, so m_strItemID sits under m5 here, although the request stores
    /// it under m1.
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
        json.SetField("m2", m_iCash);
        json.SetField("m5", m_strItemID);
        json.SetField("m6", m_iAquaSize);
        json.SetField("m7", m_nItemUID);
        json.SetField("m8", m_iGold);
        json.SetField("m9", m_strItemAttr);
        json.SetField("m10", m_iItemCount);
        json.SetField("m11", m_iItemUpgrade);
        json.SetField("m12", m_strAction);
        json.SetField("m13", m_strAquaID);
        json.SetField("m14", m_iAquaUpgrade);
        json.SetField("m15", m_iBoosterLeft);
        json.SetField("m16", m_iUseItemCount);
        json.SetField("m17", m_bItemUpgradeFail);
        json.SetField("m18", m_bNewMail);
    }

    /// <summary>
    /// Numbers arrive through .n and are cast to int, so 1200.9 under m2 sets m_iCash to 1200. The
    /// two flags are read directly from .b.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int) json["m1"].n;
        m_iCash = (int) json["m2"].n;
        m_strItemID = json["m5"].str;
        m_iAquaSize = (int) json["m6"].n;
        m_nItemUID = (Int64) json["m7"].n;
        m_iGold = (int) json["m8"].n;
        m_strItemAttr = json["m9"].str;
        m_iItemCount = (int) json["m10"].n;
        m_iItemUpgrade = (int) json["m11"].n;
        m_strAction = json["m12"].str;
        m_strAquaID = json["m13"].str;
        m_iAquaUpgrade = (int) json["m14"].n;
        m_iBoosterLeft = (int) json["m15"].n;
        m_iUseItemCount = (int) json["m16"].n;
        m_bItemUpgradeFail = json["m17"].b;
        m_bNewMail = json["m18"].b;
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
