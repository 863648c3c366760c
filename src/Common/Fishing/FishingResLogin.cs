/*
 * Carries the login reply: return code, currencies, experience, user id, gacha tickets, the main
 * aquarium id, and two lists, one of aquariums and one of items. Scalars sit in BCrypt wrappers
 * behind get/set properties. The two lists are BCryptList instances exposed by getter only, so
 * callers fill or read them in place. Binary serialization hands each list to WriteArray/ReadArray
 * with its tag. JSON turns each list into an array of objects, one per element, which each element
 * writes and reads itself.
 */
using System;
using UnityEngine;

public class FishingResLogin : BProtocolBase
{
    public const int ReturnCode_Success	= 0;	// 성공
    public const int ReturnCode_Fail_DB	= -1;	// DB Fail

    private BCryptInt									__iReturnCode;					// ReturnCode
    private BCryptInt									__iCash;						// 캐쉬
    /// <summary>
    /// Like the item list below, this is created once in the constructor and never reassigned. Its
    /// contents change only through Set, ReadArray and Add.
    /// </summary>
    private BCryptList<FishingAquarium>					__listAquarium;					// 어장 목록
    private BCryptString								__strMainAquaID;				// 메인 어장 ID
    private BCryptInt									__iGold;						// 골드
    private BCryptInt									__iExp;						// 경험치
    private BCryptInt64								__nUserUID;					// User UID
    private BCryptBool									__bDailyBonus;					// 데일리 보너스 아이템 획득 여부
    private BCryptList<FishingItem>					__listItem;					// 아이템 목록
    private BCryptInt									__iGachaTicket;				// 뽑기 티켓
    private BCryptInt									__iGachaGoldTicket;			// 뽑기 골드 티켓
    private BCryptInt									__iGachaCashTicket;			// 뽑기 캐쉬 티켓
    private BCryptBool									__bNeedSyncDevice;				// 인벤토리 원본 디바이스와 동일한지 여부

    /// <summary>
    /// Both lists are created here along with the wrappers. The list getters therefore never return
    /// null, and Read can Add to them straight away.
    /// </summary>
    public FishingResLogin()
    {
        __iReturnCode							= new BCryptInt();
        __iCash								= new BCryptInt();
        __listAquarium							= new BCryptList<FishingAquarium>();
        __strMainAquaID						= new BCryptString();
        __iGold								= new BCryptInt();
        __iExp									= new BCryptInt();
        __nUserUID								= new BCryptInt64();
        __bDailyBonus							= new BCryptBool();
        __listItem								= new BCryptList<FishingItem>();
        __iGachaTicket							= new BCryptInt();
        __iGachaGoldTicket						= new BCryptInt();
        __iGachaCashTicket						= new BCryptInt();
        __bNeedSyncDevice						= new BCryptBool();
    }

    public static UInt16 PACKET_ID		{ get { return 46;} }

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

    /// <summary>
    /// There is no setter: the getter hands out the field itself. Anything a caller adds or removes
    /// changes this packet and what Write sends next.
    /// </summary>
    public BCryptList<FishingAquarium> m_listAquarium
    {
        get { return __listAquarium; }
    }

    public string m_strMainAquaID
    {
        get { return __strMainAquaID.val; }
        set { __strMainAquaID.val = value; }
    }

    public int m_iGold
    {
        get { return __iGold.val; }
        set { __iGold.val = value; }
    }

    public int m_iExp
    {
        get { return __iExp.val; }
        set { __iExp.val = value; }
    }

    public Int64 m_nUserUID
    {
        get { return __nUserUID.val; }
        set { __nUserUID.val = value; }
    }

    public bool m_bDailyBonus
    {
        get { return __bDailyBonus.val; }
        set { __bDailyBonus.val = value; }
    }

    public BCryptList<FishingItem> m_listItem
    {
        get { return __listItem; }
    }

    public int m_iGachaTicket
    {
        get { return __iGachaTicket.val; }
        set { __iGachaTicket.val = value; }
    }

    public int m_iGachaGoldTicket
    {
        get { return __iGachaGoldTicket.val; }
        set { __iGachaGoldTicket.val = value; }
    }

    public int m_iGachaCashTicket
    {
        get { return __iGachaCashTicket.val; }
        set { __iGachaCashTicket.val = value; }
    }

    public bool m_bNeedSyncDevice
    {
        get { return __bNeedSyncDevice.val; }
        set { __bNeedSyncDevice.val = value; }
    }

    public override UInt16 PacketID() { return PACKET_ID; }

    /// <summary>
    /// Hands the stored code to the base unchanged: 0 is ReturnCode_Success and -1 is
    /// ReturnCode_Fail_DB.
    /// </summary>
    public override int ReturnCode()
    {
        return m_iReturnCode;
    }

    /// <summary>
    /// Scalars are assigned by val, while each list goes through its BCryptList.Set with v's list.
    /// IsCrypt then decides whether SetCrypt runs over the new values. v must not be null.
    /// </summary>
    public void Set(FishingResLogin v)
    {
        __iReturnCode.val = v.m_iReturnCode;
        __iCash.val = v.m_iCash;
        __listAquarium.Set(v.m_listAquarium);
        __strMainAquaID.val = v.m_strMainAquaID;
        __iGold.val = v.m_iGold;
        __iExp.val = v.m_iExp;
        __nUserUID.val = v.m_nUserUID;
        __bDailyBonus.val = v.m_bDailyBonus;
        __listItem.Set(v.m_listItem);
        __iGachaTicket.val = v.m_iGachaTicket;
        __iGachaGoldTicket.val = v.m_iGachaGoldTicket;
        __iGachaCashTicket.val = v.m_iGachaCashTicket;
        __bNeedSyncDevice.val = v.m_bNeedSyncDevice;

        if( IsCrypt )
        {
            SetCrypt();
        }
    }

    /// <summary>
    /// Both lists take part through their own SetCrypt alongside the scalar wrappers, after the
    /// base call.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();
        __iReturnCode.SetCrypt();
        __iCash.SetCrypt();
        __listAquarium.SetCrypt();
        __strMainAquaID.SetCrypt();
        __iGold.SetCrypt();
        __iExp.SetCrypt();
        __nUserUID.SetCrypt();
        __bDailyBonus.SetCrypt();
        __listItem.SetCrypt();
        __iGachaTicket.SetCrypt();
        __iGachaGoldTicket.SetCrypt();
        __iGachaCashTicket.SetCrypt();
        __bNeedSyncDevice.SetCrypt();
    }

    /// <summary>
    /// Lists use WriteArray with an int tag rather than a byte cast. Tags jump, for example from 2
    /// to 15 and from 26 to 31. Read and the JSON keys must keep exactly the same numbers. The
    /// first false result ends the method.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if((s.Write(__iReturnCode, (byte) 1)) == false) { return false; }
        if((s.Write(__iCash, (byte) 2)) == false) { return false; }
        if((s.WriteArray<FishingAquarium>(m_listAquarium, 15)) == false) { return false; }
        if((s.Write(__strMainAquaID, (byte) 16)) == false) { return false; }
        if((s.Write(__iGold, (byte) 17)) == false) { return false; }
        if((s.Write(__iExp, (byte) 18)) == false) { return false; }
        if((s.Write(__nUserUID, (byte) 19)) == false) { return false; }
        if((s.Write(__bDailyBonus, (byte) 20)) == false) { return false; }
        if((s.WriteArray<FishingItem>(m_listItem, 25)) == false) { return false; }
        if((s.Write(__iGachaTicket, (byte) 26)) == false) { return false; }
        if((s.Write(__iGachaGoldTicket, (byte) 31)) == false) { return false; }
        if((s.Write(__iGachaCashTicket, (byte) 32)) == false) { return false; }
        if((s.Write(__bNeedSyncDevice, (byte) 37)) == false) { return false; }

        return true;
    }

    /// <summary>
    /// ReadArray receives the live lists, so elements land in this instance's own lists. Any false
    /// stops the read, leaving earlier fields already set.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if((s.Read(__iReturnCode, (byte) 1)) == false) { return false; }
        if((s.Read(__iCash, (byte) 2)) == false) { return false; }
        if((s.ReadArray<FishingAquarium>(m_listAquarium, 15)) == false) { return false; }
        if((s.Read(__strMainAquaID, (byte) 16)) == false) { return false; }
        if((s.Read(__iGold, (byte) 17)) == false) { return false; }
        if((s.Read(__iExp, (byte) 18)) == false) { return false; }
        if((s.Read(__nUserUID, (byte) 19)) == false) { return false; }
        if((s.Read(__bDailyBonus, (byte) 20)) == false) { return false; }
        if((s.ReadArray<FishingItem>(m_listItem, 25)) == false) { return false; }
        if((s.Read(__iGachaTicket, (byte) 26)) == false) { return false; }
        if((s.Read(__iGachaGoldTicket, (byte) 31)) == false) { return false; }
        if((s.Read(__iGachaCashTicket, (byte) 32)) == false) { return false; }
        if((s.Read(__bNeedSyncDevice, (byte) 37)) == false) { return false; }

        return true;
    }

    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
        json.SetField("m2", m_iCash);

        // Each aquarium is written into its own new JSON object and appended. m15 gets one object
        // per element in list order, and an empty list yields an empty array.
        JSONObject listAquariumObject = JSONObject.arr;
        foreach(FishingAquarium info in m_listAquarium)
        {
            JSONObject infoObject = JSONObject.obj;
            info.Write(infoObject);
            listAquariumObject.Add(infoObject);
        }

        json.SetField("m15", listAquariumObject);
        json.SetField("m16", m_strMainAquaID);
        json.SetField("m17", m_iGold);
        json.SetField("m18", m_iExp);
        json.SetField("m19", m_nUserUID);
        json.SetField("m20", m_bDailyBonus);

        // Items follow the same pattern and are stored under m25.
        JSONObject listItemObject = JSONObject.arr;
        foreach(FishingItem info in m_listItem)
        {
            JSONObject infoObject = JSONObject.obj;
            info.Write(infoObject);
            listItemObject.Add(infoObject);
        }

        json.SetField("m25", listItemObject);
        json.SetField("m26", m_iGachaTicket);
        json.SetField("m31", m_iGachaGoldTicket);
        json.SetField("m32", m_iGachaCashTicket);
        json.SetField("m37", m_bNeedSyncDevice);
    }

    /// <summary>
    /// The lists are only appended to, never cleared first. Reading into an instance whose lists
    /// already hold entries keeps those entries and adds the new ones after them.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int) json["m1"].n;
        m_iCash = (int) json["m2"].n;

        // A JSON null at m15 leaves the aquarium list untouched. Otherwise every array entry is
        // checked before use.
        if(json["m15"].type != JSONObject.Type.NULL)
        {
            JSONObject listAquariumArray = json["m15"];
            for(int i = 0; i < listAquariumArray.Count; ++i)
            {
                JSONObject listAquariumObject = listAquariumArray.list[i];
                // Entries that are not JSON objects are skipped, with an error logged when D.L is
                // true. For example, an array of object, 5, object yields two aquariums.
                if(listAquariumObject.type != JSONObject.Type.OBJECT)
                {
                    if(D.L)    Debug.LogError("json is not object," + listAquariumObject.type);
                    continue;
                }

                FishingAquarium info = new FishingAquarium();
                info.Read(listAquariumObject);
                m_listAquarium.Add(info);
            }
        }

        m_strMainAquaID = json["m16"].str;
        m_iGold = (int) json["m17"].n;
        m_iExp = (int) json["m18"].n;
        m_nUserUID = (Int64) json["m19"].n;
        m_bDailyBonus = json["m20"].b;

        // Items follow the same rules: a null at m25 skips the block, and entries that are not
        // objects are logged and dropped.
        if(json["m25"].type != JSONObject.Type.NULL)
        {
            JSONObject listItemArray = json["m25"];
            for(int i = 0; i < listItemArray.Count; ++i)
            {
                JSONObject listItemObject = listItemArray.list[i];
                if(listItemObject.type != JSONObject.Type.OBJECT)
                {
                    if(D.L)    Debug.LogError("json is not object," + listItemObject.type);
                    continue;
                }

                FishingItem info = new FishingItem();
                info.Read(listItemObject);
                m_listItem.Add(info);
            }
        }

        // Ticket counts come from .n with an int cast, so any fractional part is truncated toward
        // zero.
        m_iGachaTicket = (int) json["m26"].n;
        m_iGachaGoldTicket = (int) json["m31"].n;
        m_iGachaCashTicket = (int) json["m32"].n;
        m_bNeedSyncDevice = json["m37"].b;
    }
}
