/*
 * Defines three request/reply message pairs for a networked client: fetching the aqua-fish list
 * for a hub UID (packets 27/28), deleting a friend (29/30) and finishing a purchase (35/36). Every
 * field sits in a BCrypt wrapper, and a property reads or writes the wrapper's val, so callers
 * only handle plain values. Each message serializes two ways: to a binary stream where every field
 * carries a numeric tag, and to a JSON object keyed "m" plus that same tag. Read mirrors Write
 * field by field and tag by tag. Set copies another instance and, when IsCrypt is on, re-runs
 * SetCrypt so the copied values are wrapped the same way.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

/// <summary>
/// Request sent as packet 27 that carries only a hub UID. Its reply type is
/// FishingResGetAquaFishes, which travels as packet 28.
/// </summary>
public class FishingReqGetAquaFishes : BProtocolBase
{
    //원시형
    private BCryptInt64 __nHubUID;

    /// <summary>
    /// Creates the wrapper up front so the property, Set, SetCrypt and both serializers can use it
    /// without a null check.
    /// </summary>
    public FishingReqGetAquaFishes()
    {
        __nHubUID = new BCryptInt64();
    }

    /// <summary>
    /// Callback signature that takes the matching reply type, so a handler for this request
    /// receives a typed FishingResGetAquaFishes.
    /// </summary>
    public delegate void ResFunc(FishingResGetAquaFishes res);
    /// <summary>
    /// Static so the ID can be read without an instance. PacketID() returns the same value through
    /// a BProtocolBase reference.
    /// </summary>
    public static ushort PACKET_ID
    {
        get { return 27; }
    }

    /// <summary>
    /// Builds a new, empty reply on every get, ready for Read to fill. Two gets give two separate
    /// objects.
    /// </summary>
    public FishingResGetAquaFishes NewRes
    {
        get { return new FishingResGetAquaFishes(); }
    }

    /// <summary>
    /// Plain-value view of the wrapped UID. Get and set both go through the wrapper's val, so this
    /// class never holds a bare long.
    /// </summary>
    public long m_nHubUID
    {
        get { return __nHubUID.val; }
        set { __nHubUID.val = value; }
    }

    public override ushort PacketID()
    {
        return PACKET_ID;
    }

    /// <summary>
    /// Replaces only the value inside the existing wrapper and leaves the wrapper object itself in
    /// place. When this message is in crypt mode, SetCrypt runs after the copy so the new value is
    /// wrapped again.
    /// </summary>
    public void Set( FishingReqGetAquaFishes v )
    {
        __nHubUID.val = v.m_nHubUID;

        if( IsCrypt )
            SetCrypt();
    }

    /// <summary>
    /// Calls the base first, then the field wrapper. Any wrapper field added to this message needs
    /// its own SetCrypt call here.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();

        __nHubUID.SetCrypt();
    }

    /// <summary>
    /// Writes the UID under tag 2, and the JSON key "m2" mirrors that tag. A false from the stream
    /// is returned unchanged to the caller.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if (false == s.Write(__nHubUID, 2))
            return false;

        return true;
    }

    /// <summary>
    /// Must use the same tag as Write. If the stream cannot supply tag 2, this returns false.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if (false == s.Read(__nHubUID, 2))
            return false;

        return true;
    }

    /// <summary>
    /// The JSON key is "m" plus the binary tag, so the UID sent under tag 2 lands under "m2".
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m2", m_nHubUID);
    }

    /// <summary>
    /// Takes the numeric value of the "m2" node and casts it to long.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_nHubUID = (long)json["m2"].n;
    }
}

/// <summary>
/// Reply to packet 27, sent as packet 28. It carries a return code, a list of FishingAquaFish
/// entries and the hub UID being answered.
/// </summary>
public class FishingResGetAquaFishes : BProtocolBase
{
    /// <summary>
    /// Return codes named in this class: 0 for success and -1 for a database failure. No other
    /// values are defined here.
    /// </summary>
    public const int ReturnCode_Success = 0;
    public const int ReturnCode_Fail_DB = -1;
    //원시형
    private BCryptInt __iReturnCode;
    /// <summary>
    /// A list whose elements are messages in their own right. It has no property setter, so
    /// decoding and Set fill this same list instance.
    /// </summary>
    private BCryptList<FishingAquaFish> __listAquaFish;
    private BCryptInt64 __nHubUID;

    /// <summary>
    /// All three wrappers are created here, so an unread reply still returns 0, an empty wrapper
    /// list and 0 through its properties.
    /// </summary>
    public FishingResGetAquaFishes()
    {
        __iReturnCode = new BCryptInt();
        __listAquaFish = new BCryptList<FishingAquaFish>();
        __nHubUID = new BCryptInt64();
    }
    public static ushort PACKET_ID
    {
        get { return 28; }
    }

    public int m_iReturnCode
    {
        get { return __iReturnCode.val; }
        set { __iReturnCode.val = value; }
    }

    /// <summary>
    /// Returns the live list, not a copy. Adding to or clearing the result changes this message.
    /// </summary>
    public BCryptList<FishingAquaFish> m_listAquaFish
    {
        get { return __listAquaFish; }
    }

    public long m_nHubUID
    {
        get { return __nHubUID.val; }
        set { __nHubUID.val = value; }
    }

    public override ushort PacketID()
    {
        return PACKET_ID;
    }

    /// <summary>
    /// Exposes the return code through BProtocolBase, so code holding only the base type can read
    /// it.
    /// </summary>
    public override int ReturnCode()
    {
        return m_iReturnCode;
    }

    /// <summary>
    /// Copies the scalars by value and hands the list to the list wrapper's own Set. The crypt pass
    /// comes last so it covers all three fields.
    /// </summary>
    public void Set( FishingResGetAquaFishes v )
    {
        __iReturnCode.val = v.m_iReturnCode;
        __listAquaFish.Set(v.m_listAquaFish);
        __nHubUID.val = v.m_nHubUID;

        if( IsCrypt )
            SetCrypt();
    }

    /// <summary>
    /// The list wrapper gets its own SetCrypt call, just like the two scalar wrappers.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();

        __iReturnCode.SetCrypt();
        __listAquaFish.SetCrypt();
        __nHubUID.SetCrypt();
    }

    /// <summary>
    /// Fields go out under tags 1, 3 and 4, in that order, and tag 2 is unused in this message. The
    /// list is written as one array field under tag 3, and the first failing write returns false,
    /// so later fields are not sent.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if (false == s.Write(__iReturnCode, 1))
            return false;
        if (false == s.WriteArray<FishingAquaFish>(m_listAquaFish, 3))
            return false;
        if (false == s.Write(__nHubUID, 4))
            return false;

        return true;
    }

    /// <summary>
    /// Follows Write's order and tags. If the list read at tag 3 fails, the UID at tag 4 is never
    /// read and keeps its previous value.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if (false == s.Read(__iReturnCode, 1))
            return false;
        if (false == s.ReadArray<FishingAquaFish>(m_listAquaFish, 3))
            return false;
        if (false == s.Read(__nHubUID, 4))
            return false;

        return true;
    }

    /// <summary>
    /// Each fish writes itself into its own JSON object. Those objects are gathered into one array
    /// stored under "m3", the JSON twin of binary tag 3.
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);

        JSONObject subJArr = JSONObject.arr;
        foreach (FishingAquaFish subProtocol in m_listAquaFish)
        {
            JSONObject subJObj = JSONObject.obj;
            subProtocol.Write(subJObj);
            subJArr.Add(subJObj);
        }
        json.SetField("m3", subJArr);

        json.SetField("m4", m_nHubUID);
    }

    /// <summary>
    /// Reads "m3" only when it is an array node; otherwise the list is left as it was. Entries are
    /// appended without clearing first. For example, a reply that already holds 2 fish and reads an
    /// array of 3 objects ends up holding 5.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int)json["m1"].n;
        if (json["m3"].type == JSONObject.Type.ARRAY)
        {
            JSONObject subJArr = json["m3"];
            foreach (JSONObject subJObj in subJArr.list)
            {
                // An entry that is not an object, such as a bare number inside the array, is
                // skipped. It is logged only when D.L is true, and the remaining entries still
                // load.
                if (subJObj.type != JSONObject.Type.OBJECT)
                {
                    if (D.L)
                        Debug.LogError("json is not object," + subJObj.type);

                    continue;
                }
                // Each entry gets a fresh FishingAquaFish filled by its own Read before it is
                // appended.
                FishingAquaFish subProtocol = new FishingAquaFish();
                subProtocol.Read(subJObj);

                m_listAquaFish.Add(subProtocol);
            }
        }
        // "m4" is read after the list whether or not "m3" was an array.
        m_nHubUID = (long)json["m4"].n;
    }
}

/// <summary>
/// Request sent as packet 29 that names the friend's hub UID. Its reply is FishingResDelFriend,
/// packet 30. Unlike the aqua-fish request, its only field uses tag 1 and JSON key "m1".
/// </summary>
public class FishingReqDelFriend : BProtocolBase
{
    //원시형
    private BCryptInt64 __nFriendHubUID;

    public FishingReqDelFriend()
    {
        __nFriendHubUID = new BCryptInt64();
    }

    public delegate void ResFunc(FishingResDelFriend res);
    public static ushort PACKET_ID
    {
        get { return 29; }
    }

    /// <summary>
    /// Returns a new reply object on each access.
    /// </summary>
    public FishingResDelFriend NewRes
    {
        get { return new FishingResDelFriend(); }
    }

    public long m_nFriendHubUID
    {
        get { return __nFriendHubUID.val; }
        set { __nFriendHubUID.val = value; }
    }

    public override ushort PacketID()
    {
        return PACKET_ID;
    }

    /// <summary>
    /// Same copy-then-rewrap order as the other messages: the value is copied first, and SetCrypt
    /// runs only if IsCrypt is set.
    /// </summary>
    public void Set( FishingReqDelFriend v )
    {
        __nFriendHubUID.val = v.m_nFriendHubUID;

        if( IsCrypt )
            SetCrypt();
    }

    public override void SetCrypt()
    {
        base.SetCrypt();

        __nFriendHubUID.SetCrypt();
    }

    /// <summary>
    /// Tag 1 here must match Read and the JSON key "m1".
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if (false == s.Write(__nFriendHubUID, 1))
            return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if (false == s.Read(__nFriendHubUID, 1))
            return false;

        return true;
    }

    /// <summary>
    /// Stores the friend UID under "m1", matching binary tag 1.
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_nFriendHubUID);
    }

    public override void Read(JSONObject json)
    {
        m_nFriendHubUID = (long)json["m1"].n;
    }
}

/// <summary>
/// Reply sent as packet 30. It carries only a return code, using the same 0 and -1 constants as the
/// other replies.
/// </summary>
public class FishingResDelFriend : BProtocolBase
{
    public const int ReturnCode_Success = 0;
    public const int ReturnCode_Fail_DB = -1;
    //원시형
    private BCryptInt __iReturnCode;

    public FishingResDelFriend()
    {
        __iReturnCode = new BCryptInt();
    }
    public static ushort PACKET_ID
    {
        get { return 30; }
    }

    public int m_iReturnCode
    {
        get { return __iReturnCode.val; }
        set { __iReturnCode.val = value; }
    }

    public override ushort PacketID()
    {
        return PACKET_ID;
    }

    /// <summary>
    /// Lets base-class code read the result without casting to this type.
    /// </summary>
    public override int ReturnCode()
    {
        return m_iReturnCode;
    }

    public void Set( FishingResDelFriend v )
    {
        __iReturnCode.val = v.m_iReturnCode;

        if( IsCrypt )
            SetCrypt();
    }

    public override void SetCrypt()
    {
        base.SetCrypt();

        __iReturnCode.SetCrypt();
    }

    /// <summary>
    /// With a single field, a false here means nothing was written for this reply.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if (false == s.Write(__iReturnCode, 1))
            return false;

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if (false == s.Read(__iReturnCode, 1))
            return false;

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
/// Purchase-completion request sent as packet 35, carrying sixteen string fields. Write emits all
/// of them in turn, so every field is sent regardless of which purchase path fills it.
/// </summary>
public class FishingReqPurchaseEnd2 : BProtocolBase
{
    //원시형
    private BCryptString __strItemID;
    private BCryptString __strPrice;
    private BCryptString __strGoogleReceipt;
    private BCryptString __strGoogleSignature;
    private BCryptString __strSamsungPaymentID;
    private BCryptString __strSamsungPurchaseID;
    private BCryptString __strSamsungItemID;
    private BCryptString __strSamsungVerifyURL;
    private BCryptString __strSamsungParam1;
    private BCryptString __strSamsungParam2;
    private BCryptString __strSamsungParam3;
    private BCryptString __strProductID;
    private BCryptString __strTransactionID;
    private BCryptString __strTitle;
    private BCryptString __strLeviBilling;
    private BCryptString __strMarketID;

    /// <summary>
    /// All sixteen wrappers are created up front, so any property can be set in any order before
    /// sending.
    /// </summary>
    public FishingReqPurchaseEnd2()
    {
        __strItemID = new BCryptString();
        __strPrice = new BCryptString();
        __strGoogleReceipt = new BCryptString();
        __strGoogleSignature = new BCryptString();
        __strSamsungPaymentID = new BCryptString();
        __strSamsungPurchaseID = new BCryptString();
        __strSamsungItemID = new BCryptString();
        __strSamsungVerifyURL = new BCryptString();
        __strSamsungParam1 = new BCryptString();
        __strSamsungParam2 = new BCryptString();
        __strSamsungParam3 = new BCryptString();
        __strProductID = new BCryptString();
        __strTransactionID = new BCryptString();
        __strTitle = new BCryptString();
        __strLeviBilling = new BCryptString();
        __strMarketID = new BCryptString();
    }

    /// <summary>
    /// Callback signature for handling the matching FishingResPurchaseEnd2.
    /// </summary>
    public delegate void ResFunc(FishingResPurchaseEnd2 res);
    public static ushort PACKET_ID
    {
        get { return 35; }
    }

    /// <summary>
    /// A fresh, empty reply each time, ready for Read.
    /// </summary>
    public FishingResPurchaseEnd2 NewRes
    {
        get { return new FishingResPurchaseEnd2(); }
    }

    /// <summary>
    /// Each string property forwards to its wrapper's val. The same pattern repeats for all sixteen
    /// fields below.
    /// </summary>
    public string m_strItemID
    {
        get { return __strItemID.val; }
        set { __strItemID.val = value; }
    }

    public string m_strPrice
    {
        get { return __strPrice.val; }
        set { __strPrice.val = value; }
    }

    public string m_strGoogleReceipt
    {
        get { return __strGoogleReceipt.val; }
        set { __strGoogleReceipt.val = value; }
    }

    public string m_strGoogleSignature
    {
        get { return __strGoogleSignature.val; }
        set { __strGoogleSignature.val = value; }
    }

    public string m_strSamsungPaymentID
    {
        get { return __strSamsungPaymentID.val; }
        set { __strSamsungPaymentID.val = value; }
    }

    public string m_strSamsungPurchaseID
    {
        get { return __strSamsungPurchaseID.val; }
        set { __strSamsungPurchaseID.val = value; }
    }

    public string m_strSamsungItemID
    {
        get { return __strSamsungItemID.val; }
        set { __strSamsungItemID.val = value; }
    }

    public string m_strSamsungVerifyURL
    {
        get { return __strSamsungVerifyURL.val; }
        set { __strSamsungVerifyURL.val = value; }
    }

    public string m_strSamsungParam1
    {
        get { return __strSamsungParam1.val; }
        set { __strSamsungParam1.val = value; }
    }

    public string m_strSamsungParam2
    {
        get { return __strSamsungParam2.val; }
        set { __strSamsungParam2.val = value; }
    }

    public string m_strSamsungParam3
    {
        get { return __strSamsungParam3.val; }
        set { __strSamsungParam3.val = value; }
    }

    public string m_strProductID
    {
        get { return __strProductID.val; }
        set { __strProductID.val = value; }
    }

    public string m_strTransactionID
    {
        get { return __strTransactionID.val; }
        set { __strTransactionID.val = value; }
    }

    public string m_strTitle
    {
        get { return __strTitle.val; }
        set { __strTitle.val = value; }
    }

    public string m_strLeviBilling
    {
        get { return __strLeviBilling.val; }
        set { __strLeviBilling.val = value; }
    }

    public string m_strMarketID
    {
        get { return __strMarketID.val; }
        set { __strMarketID.val = value; }
    }
    public override ushort PacketID()
    {
        return PACKET_ID;
    }

    /// <summary>
    /// Copies every field in declaration order, then re-applies crypt when IsCrypt is set. A new
    /// field must be added here, in SetCrypt, in both stream methods and in both JSON methods, or
    /// it will be dropped on that path.
    /// </summary>
    public void Set( FishingReqPurchaseEnd2 v )
    {
        __strItemID.val = v.m_strItemID;
        __strPrice.val = v.m_strPrice;
        __strGoogleReceipt.val = v.m_strGoogleReceipt;
        __strGoogleSignature.val = v.m_strGoogleSignature;
        __strSamsungPaymentID.val = v.m_strSamsungPaymentID;
        __strSamsungPurchaseID.val = v.m_strSamsungPurchaseID;
        __strSamsungItemID.val = v.m_strSamsungItemID;
        __strSamsungVerifyURL.val = v.m_strSamsungVerifyURL;
        __strSamsungParam1.val = v.m_strSamsungParam1;
        __strSamsungParam2.val = v.m_strSamsungParam2;
        __strSamsungParam3.val = v.m_strSamsungParam3;
        __strProductID.val = v.m_strProductID;
        __strTransactionID.val = v.m_strTransactionID;
        __strTitle.val = v.m_strTitle;
        __strLeviBilling.val = v.m_strLeviBilling;
        __strMarketID.val = v.m_strMarketID;

        if( IsCrypt )
            SetCrypt();
    }

    /// <summary>
    /// Wraps all sixteen string fields after the base call.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();

        __strItemID.SetCrypt();
        __strPrice.SetCrypt();
        __strGoogleReceipt.SetCrypt();
        __strGoogleSignature.SetCrypt();
        __strSamsungPaymentID.SetCrypt();
        __strSamsungPurchaseID.SetCrypt();
        __strSamsungItemID.SetCrypt();
        __strSamsungVerifyURL.SetCrypt();
        __strSamsungParam1.SetCrypt();
        __strSamsungParam2.SetCrypt();
        __strSamsungParam3.SetCrypt();
        __strProductID.SetCrypt();
        __strTransactionID.SetCrypt();
        __strTitle.SetCrypt();
        __strLeviBilling.SetCrypt();
        __strMarketID.SetCrypt();
    }

    /// <summary>
    /// Tags run from 4 through 19 with no gaps, one per field in declaration order, and tags 1 to 3
    /// are unused. Writing stops at the first refused field. For example, a failure at tag 10
    /// returns false after tags 4 to 9 have already gone to the stream.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if (false == s.Write(__strItemID, 4))
            return false;
        if (false == s.Write(__strPrice, 5))
            return false;
        if (false == s.Write(__strGoogleReceipt, 6))
            return false;
        if (false == s.Write(__strGoogleSignature, 7))
            return false;
        if (false == s.Write(__strSamsungPaymentID, 8))
            return false;
        if (false == s.Write(__strSamsungPurchaseID, 9))
            return false;
        if (false == s.Write(__strSamsungItemID, 10))
            return false;
        if (false == s.Write(__strSamsungVerifyURL, 11))
            return false;
        if (false == s.Write(__strSamsungParam1, 12))
            return false;
        if (false == s.Write(__strSamsungParam2, 13))
            return false;
        if (false == s.Write(__strSamsungParam3, 14))
            return false;
        if (false == s.Write(__strProductID, 15))
            return false;
        if (false == s.Write(__strTransactionID, 16))
            return false;
        if (false == s.Write(__strTitle, 17))
            return false;
        if (false == s.Write(__strLeviBilling, 18))
            return false;
        if (false == s.Write(__strMarketID, 19))
            return false;

        return true;
    }

    /// <summary>
    /// Must keep Write's order and tags exactly. On a failure at some tag, the fields before it
    /// hold newly read values, and the fields after it keep whatever they held before.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if (false == s.Read(__strItemID, 4))
            return false;
        if (false == s.Read(__strPrice, 5))
            return false;
        if (false == s.Read(__strGoogleReceipt, 6))
            return false;
        if (false == s.Read(__strGoogleSignature, 7))
            return false;
        if (false == s.Read(__strSamsungPaymentID, 8))
            return false;
        if (false == s.Read(__strSamsungPurchaseID, 9))
            return false;
        if (false == s.Read(__strSamsungItemID, 10))
            return false;
        if (false == s.Read(__strSamsungVerifyURL, 11))
            return false;
        if (false == s.Read(__strSamsungParam1, 12))
            return false;
        if (false == s.Read(__strSamsungParam2, 13))
            return false;
        if (false == s.Read(__strSamsungParam3, 14))
            return false;
        if (false == s.Read(__strProductID, 15))
            return false;
        if (false == s.Read(__strTransactionID, 16))
            return false;
        if (false == s.Read(__strTitle, 17))
            return false;
        if (false == s.Read(__strLeviBilling, 18))
            return false;
        if (false == s.Read(__strMarketID, 19))
            return false;

        return true;
    }

    /// <summary>
    /// The keys "m4" to "m19" match the binary tags one to one, so a field's JSON key and stream
    /// tag always share a number.
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m4", m_strItemID);
        json.SetField("m5", m_strPrice);
        json.SetField("m6", m_strGoogleReceipt);
        json.SetField("m7", m_strGoogleSignature);
        json.SetField("m8", m_strSamsungPaymentID);
        json.SetField("m9", m_strSamsungPurchaseID);
        json.SetField("m10", m_strSamsungItemID);
        json.SetField("m11", m_strSamsungVerifyURL);
        json.SetField("m12", m_strSamsungParam1);
        json.SetField("m13", m_strSamsungParam2);
        json.SetField("m14", m_strSamsungParam3);
        json.SetField("m15", m_strProductID);
        json.SetField("m16", m_strTransactionID);
        json.SetField("m17", m_strTitle);
        json.SetField("m18", m_strLeviBilling);
        json.SetField("m19", m_strMarketID);
    }

    /// <summary>
    /// Mirrors Write: each key from "m4" to "m19" is read through .str into the property with the
    /// same tag.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_strItemID = json["m4"].str;
        m_strPrice = json["m5"].str;
        m_strGoogleReceipt = json["m6"].str;
        m_strGoogleSignature = json["m7"].str;
        m_strSamsungPaymentID = json["m8"].str;
        m_strSamsungPurchaseID = json["m9"].str;
        m_strSamsungItemID = json["m10"].str;
        m_strSamsungVerifyURL = json["m11"].str;
        m_strSamsungParam1 = json["m12"].str;
        m_strSamsungParam2 = json["m13"].str;
        m_strSamsungParam3 = json["m14"].str;
        m_strProductID = json["m15"].str;
        m_strTransactionID = json["m16"].str;
        m_strTitle = json["m17"].str;
        m_strLeviBilling = json["m18"].str;
        m_strMarketID = json["m19"].str;
    }
}

/// <summary>
/// Reply sent as packet 36. It carries the return code, cash and gold values, the purchased item
/// ID, and the gold and cash amounts added.
/// </summary>
public class FishingResPurchaseEnd2 : BProtocolBase
{
    public const int ReturnCode_Success = 0;
    public const int ReturnCode_Fail_DB = -1;
    //원시형
    private BCryptInt __iReturnCode;
    private BCryptInt __iCash;
    private BCryptInt __iGold;
    private BCryptString __strPurchaseItemID;
    private BCryptInt __iAddGold;
    private BCryptInt __iAddCash;

    /// <summary>
    /// All six wrappers are created here, so an unread reply exposes 0 through each of its numeric
    /// properties.
    /// </summary>
    public FishingResPurchaseEnd2()
    {
        __iReturnCode = new BCryptInt();
        __iCash = new BCryptInt();
        __iGold = new BCryptInt();
        __strPurchaseItemID = new BCryptString();
        __iAddGold = new BCryptInt();
        __iAddCash = new BCryptInt();
    }
    public static ushort PACKET_ID
    {
        get { return 36; }
    }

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

    public int m_iGold
    {
        get { return __iGold.val; }
        set { __iGold.val = value; }
    }

    public string m_strPurchaseItemID
    {
        get { return __strPurchaseItemID.val; }
        set            { __strPurchaseItemID.val = value; }
    }

    public int m_iAddGold
    {
        get { return __iAddGold.val; }
        set { __iAddGold.val = value; }
    }

    public int m_iAddCash
    {
        get { return __iAddCash.val; }
        set { __iAddCash.val = value; }
    }

    public override ushort PacketID()
    {
        return PACKET_ID;
    }

    /// <summary>
    /// Returns the decoded return code, so base-class code can test for 0 (success) or -1 (database
    /// failure).
    /// </summary>
    public override int ReturnCode()
    {
        return m_iReturnCode;
    }

    /// <summary>
    /// Copies all six values, with the item ID taken as a string, then wraps them again if IsCrypt
    /// is set.
    /// </summary>
    public void Set( FishingResPurchaseEnd2 v )
    {
        __iReturnCode.val = v.m_iReturnCode;
        __iCash.val = v.m_iCash;
        __iGold.val = v.m_iGold;
        __strPurchaseItemID.val = v.m_strPurchaseItemID;
        __iAddGold.val = v.m_iAddGold;
        __iAddCash.val = v.m_iAddCash;

        if( IsCrypt )
            SetCrypt();
    }

    public override void SetCrypt()
    {
        base.SetCrypt();

        __iReturnCode.SetCrypt();
        __iCash.SetCrypt();
        __iGold.SetCrypt();
        __strPurchaseItemID.SetCrypt();
        __iAddGold.SetCrypt();
        __iAddCash.SetCrypt();
    }

    /// <summary>
    /// Tags are 1, 2, 5, 6, 7 and 8; 3 and 4 are skipped, so gold goes out under tag 5 rather than
    /// 3. Read and the JSON keys keep the same gaps, so a new field must not reuse a tag that is
    /// already in use.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if (false == s.Write(__iReturnCode, 1))
            return false;
        if (false == s.Write(__iCash, 2))
            return false;
        if (false == s.Write(__iGold, 5))
            return false;
        if (false == s.Write(__strPurchaseItemID, 6))
            return false;
        if (false == s.Write(__iAddGold, 7))
            return false;
        if (false == s.Write(__iAddCash, 8))
            return false;

        return true;
    }

    /// <summary>
    /// Same order and tags as Write. A failure at tag 5, for example, leaves the purchased item ID
    /// and both added amounts untouched.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if (false == s.Read(__iReturnCode, 1))
            return false;
        if (false == s.Read(__iCash, 2))
            return false;
        if (false == s.Read(__iGold, 5))
            return false;
        if (false == s.Read(__strPurchaseItemID, 6))
            return false;
        if (false == s.Read(__iAddGold, 7))
            return false;
        if (false == s.Read(__iAddCash, 8))
            return false;

        return true;
    }

    /// <summary>
    /// The JSON keys follow the binary tags, so cash sits under "m2" and gold under "m5", with
    /// nothing under "m3" or "m4".
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_iReturnCode);
        json.SetField("m2", m_iCash);
        json.SetField("m5", m_iGold);
        json.SetField("m6", m_strPurchaseItemID);
        json.SetField("m7", m_iAddGold);
        json.SetField("m8", m_iAddCash);
    }

    /// <summary>
    /// Numeric fields are cast to int from each node's numeric value, while "m6" is read as a
    /// string.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_iReturnCode = (int)json["m1"].n;
        m_iCash = (int)json["m2"].n;
        m_iGold = (int)json["m5"].n;
        m_strPurchaseItemID = json["m6"].str;
        m_iAddGold = (int)json["m7"].n;
        m_iAddCash = (int)json["m8"].n;
    }
}
