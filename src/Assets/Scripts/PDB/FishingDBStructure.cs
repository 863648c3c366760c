/*
 * Defines two records that are carried both over a tagged binary stream and as JSON: a string
 * key/value pair, and a per-map mission record with nine fish-name slots, each paired with a catch
 * flag. Every field lives in a BCryptString or BCryptBool wrapper and is reached through a
 * property that reads or writes the wrapper's val. Stream Write and Read handle fields in a fixed
 * order with tags counting up from 1, and stop at the first failed call. The JSON keys are "m"
 * followed by the same tag number. Set copies another instance's values and then calls SetCrypt
 * again when IsCrypt is set.
 */
using UnityEngine;

/// <summary>
/// String key/value record whose Key is its ID, with the ID sent as tag 1 and the value as tag 2.
/// </summary>
public class FishingKeyValue : BProtocolBase
{
    private BCryptString __strID;
    private BCryptString __strValue;
    /// <summary>
    /// Both wrappers are created here, so the properties and SetCrypt can run on a fresh instance
    /// without a null wrapper.
    /// </summary>
    public FishingKeyValue()
    {
        __strID = new BCryptString();
        __strValue = new BCryptString();
    }

    /// <summary>
    /// The getter and setter go through the wrapper's val, so callers never touch the wrapper
    /// object itself.
    /// </summary>
    public string m_strID
    {
        get { return __strID.val; }
        set { __strID.val = value; }
    }
        
    public string m_strValue
    {
        get { return __strValue.val; }
        set { __strValue.val = value; }
    }
        
        
    /// <summary>
    /// Returns 0, so this record carries no packet id of its own.
    /// </summary>
    public override ushort PacketID()
    {
        return 0;
    }
    
    public string Key
    {
        get { return m_strID; }
    }

    /// <summary>
    /// Reads the source through its public getters and stores the values into this instance's own
    /// wrappers, so the two instances share no wrapper objects; a null v throws before anything is
    /// copied.
    /// </summary>
    public void Set(FishingKeyValue v)
    {
        __strID.val = v.m_strID;
        __strValue.val = v.m_strValue;
        // SetCrypt is run again only after both values are stored, so the newly assigned values
        // also go through it when this instance reports IsCrypt.
        if (IsCrypt) {
            SetCrypt();
        }
    }
    
    /// <summary>
    /// Calls the base class first, then each wrapper in field order.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();
        __strID.SetCrypt();
        __strValue.SetCrypt();
    }
    /// <summary>
    /// Tags 1 and 2 must match those in the stream Read below; if the first write fails, the second
    /// field is not written.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if(!s.Write(__strID, 1)) return false;
        if(!s.Write(__strValue, 2)) return false;
        return true;
    }
    /// <summary>
    /// Returns false at the first failed read, so the ID may already be overwritten while the value
    /// keeps its old content.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if(!s.Read(__strID, 1)) return false;
        if(!s.Read(__strValue, 2)) return false;
        return true;
    }
    /// <summary>
    /// Key "m1" holds the ID and "m2" holds the value, matching stream tags 1 and 2.
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_strID);
        json.SetField("m2", m_strValue);
    }
    /// <summary>
    /// Assigns through the property setters, so each JSON string is stored via the wrapper's val.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_strID = json["m1"].str;
        m_strValue = json["m2"].str;
    }
}




 
/// <summary>
/// Mission record for one map, keyed by map ID, with nine fish slots that each hold a name and a
/// caught flag.
/// </summary>
public class FishingMapMission : BProtocolBase
{
    /// <summary>
    /// The map ID comes first, followed by nine pairs of fish name and catch flag; this order fixes
    /// the tags and JSON keys used below.
    /// </summary>
    private BCryptString __strMapID;
    private BCryptString __strFish1;
    private BCryptBool __bFish1Catch;
    private BCryptString __strFish2;
    private BCryptBool __bFish2Catch;
    private BCryptString __strFish3;
    private BCryptBool __bFish3Catch;
    private BCryptString __strFish4;
    private BCryptBool __bFish4Catch;
    private BCryptString __strFish5;
    private BCryptBool __bFish5Catch;
    private BCryptString __strFish6;
    private BCryptBool __bFish6Catch;
    private BCryptString __strFish7;
    private BCryptBool __bFish7Catch;
    private BCryptString __strFish8;
    private BCryptBool __bFish8Catch;
    private BCryptString __strFish9;
    private BCryptBool __bFish9Catch;
    /// <summary>
    /// Creates all nineteen wrappers so that every property, Set and SetCrypt can run on a new
    /// instance.
    /// </summary>
    public FishingMapMission()
    {
        __strMapID = new BCryptString();
        __strFish1 = new BCryptString();
        __bFish1Catch = new BCryptBool();
        __strFish2 = new BCryptString();
        __bFish2Catch = new BCryptBool();
        __strFish3 = new BCryptString();
        __bFish3Catch = new BCryptBool();
        __strFish4 = new BCryptString();
        __bFish4Catch = new BCryptBool();
        __strFish5 = new BCryptString();
        __bFish5Catch = new BCryptBool();
        __strFish6 = new BCryptString();
        __bFish6Catch = new BCryptBool();
        __strFish7 = new BCryptString();
        __bFish7Catch = new BCryptBool();
        __strFish8 = new BCryptString();
        __bFish8Catch = new BCryptBool();
        __strFish9 = new BCryptString();
        __bFish9Catch = new BCryptBool();
    }

    /// <summary>
    /// Map ID, which is also returned by Key.
    /// </summary>
    public string m_strMapID
    {
        get { return __strMapID.val; }
        set { __strMapID.val = value; }
    }
        
    /// <summary>
    /// Fish slot 1 name; its catch flag is the property that follows, and slots 2 to 9 repeat the
    /// same pair.
    /// </summary>
    public string m_strFish1
    {
        get { return __strFish1.val; }
        set { __strFish1.val = value; }
    }
        
    public bool m_bFish1Catch 
    {
        get { return __bFish1Catch.val; }
        set { __bFish1Catch.val = value; }
    }
        
    public string m_strFish2
    {
        get { return __strFish2.val; }
        set { __strFish2.val = value; }
    }
        
    public bool m_bFish2Catch 
    {
        get { return __bFish2Catch.val; }
        set { __bFish2Catch.val = value; }
    }
        
    public string m_strFish3
    {
        get { return __strFish3.val; }
        set { __strFish3.val = value; }
    }
        
    public bool m_bFish3Catch 
    {
        get { return __bFish3Catch.val; }
        set { __bFish3Catch.val = value; }
    }
        
    public string m_strFish4
    {
        get { return __strFish4.val; }
        set { __strFish4.val = value; }
    }
        
    public bool m_bFish4Catch 
    {
        get { return __bFish4Catch.val; }
        set { __bFish4Catch.val = value; }
    }
        
    public string m_strFish5
    {
        get { return __strFish5.val; }
        set { __strFish5.val = value; }
    }
        
    public bool m_bFish5Catch 
    {
        get { return __bFish5Catch.val; }
        set { __bFish5Catch.val = value; }
    }
        
    public string m_strFish6
    {
        get { return __strFish6.val; }
        set { __strFish6.val = value; }
    }
        
    public bool m_bFish6Catch 
    {
        get { return __bFish6Catch.val; }
        set { __bFish6Catch.val = value; }
    }
        
    public string m_strFish7
    {
        get { return __strFish7.val; }
        set { __strFish7.val = value; }
    }
        
    public bool m_bFish7Catch 
    {
        get { return __bFish7Catch.val; }
        set { __bFish7Catch.val = value; }
    }
        
    public string m_strFish8
    {
        get { return __strFish8.val; }
        set { __strFish8.val = value; }
    }
        
    public bool m_bFish8Catch 
    {
        get { return __bFish8Catch.val; }
        set { __bFish8Catch.val = value; }
    }
        
    public string m_strFish9
    {
        get { return __strFish9.val; }
        set { __strFish9.val = value; }
    }
        
    public bool m_bFish9Catch 
    {
        get { return __bFish9Catch.val; }
        set { __bFish9Catch.val = value; }
    }
        
        
    /// <summary>
    /// Returns 0, the same as FishingKeyValue.
    /// </summary>
    public override ushort PacketID()
    {
        return 0;
    }
    
    public string Key
    {
        get { return m_strMapID; }
    }

    /// <summary>
    /// Copies all nineteen values from v through its getters into this instance's own wrappers; a
    /// null v throws before any field changes.
    /// </summary>
    public void Set(FishingMapMission v)
    {
        __strMapID.val = v.m_strMapID;
        __strFish1.val = v.m_strFish1;
        __bFish1Catch.val = v.m_bFish1Catch;
        __strFish2.val = v.m_strFish2;
        __bFish2Catch.val = v.m_bFish2Catch;
        __strFish3.val = v.m_strFish3;
        __bFish3Catch.val = v.m_bFish3Catch;
        __strFish4.val = v.m_strFish4;
        __bFish4Catch.val = v.m_bFish4Catch;
        __strFish5.val = v.m_strFish5;
        __bFish5Catch.val = v.m_bFish5Catch;
        __strFish6.val = v.m_strFish6;
        __bFish6Catch.val = v.m_bFish6Catch;
        __strFish7.val = v.m_strFish7;
        __bFish7Catch.val = v.m_bFish7Catch;
        __strFish8.val = v.m_strFish8;
        __bFish8Catch.val = v.m_bFish8Catch;
        __strFish9.val = v.m_strFish9;
        __bFish9Catch.val = v.m_bFish9Catch;
        // Runs SetCrypt again after every field has been assigned, so the copied values also pass
        // through it when this instance reports IsCrypt.
        if (IsCrypt) {
            SetCrypt();
        }
    }
    
    /// <summary>
    /// Calls the base class first, then every wrapper in declaration order.
    /// </summary>
    public override void SetCrypt()
    {
        base.SetCrypt();
        __strMapID.SetCrypt();
        __strFish1.SetCrypt();
        __bFish1Catch.SetCrypt();
        __strFish2.SetCrypt();
        __bFish2Catch.SetCrypt();
        __strFish3.SetCrypt();
        __bFish3Catch.SetCrypt();
        __strFish4.SetCrypt();
        __bFish4Catch.SetCrypt();
        __strFish5.SetCrypt();
        __bFish5Catch.SetCrypt();
        __strFish6.SetCrypt();
        __bFish6Catch.SetCrypt();
        __strFish7.SetCrypt();
        __bFish7Catch.SetCrypt();
        __strFish8.SetCrypt();
        __bFish8Catch.SetCrypt();
        __strFish9.SetCrypt();
        __bFish9Catch.SetCrypt();
    }
    /// <summary>
    /// The map ID is tag 1, fish N's name is tag 2N and its flag is tag 2N+1; for example, fish 5
    /// is sent as tags 10 and 11. Writing stops at the first failure.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if(!s.Write(__strMapID, 1)) return false;
        if(!s.Write(__strFish1, 2)) return false;
        if(!s.Write(__bFish1Catch, 3)) return false;
        if(!s.Write(__strFish2, 4)) return false;
        if(!s.Write(__bFish2Catch, 5)) return false;
        if(!s.Write(__strFish3, 6)) return false;
        if(!s.Write(__bFish3Catch, 7)) return false;
        if(!s.Write(__strFish4, 8)) return false;
        if(!s.Write(__bFish4Catch, 9)) return false;
        if(!s.Write(__strFish5, 10)) return false;
        if(!s.Write(__bFish5Catch, 11)) return false;
        if(!s.Write(__strFish6, 12)) return false;
        if(!s.Write(__bFish6Catch, 13)) return false;
        if(!s.Write(__strFish7, 14)) return false;
        if(!s.Write(__bFish7Catch, 15)) return false;
        if(!s.Write(__strFish8, 16)) return false;
        if(!s.Write(__bFish8Catch, 17)) return false;
        if(!s.Write(__strFish9, 18)) return false;
        if(!s.Write(__bFish9Catch, 19)) return false;
        return true;
    }
    /// <summary>
    /// Uses the same tag layout as Write. A false return can leave the earlier fields updated and
    /// the later fields unchanged, so the record is then only partly read.
    /// </summary>
    public override bool Read(BProtocolStreamRead s)
    {
        if(!s.Read(__strMapID, 1)) return false;
        if(!s.Read(__strFish1, 2)) return false;
        if(!s.Read(__bFish1Catch, 3)) return false;
        if(!s.Read(__strFish2, 4)) return false;
        if(!s.Read(__bFish2Catch, 5)) return false;
        if(!s.Read(__strFish3, 6)) return false;
        if(!s.Read(__bFish3Catch, 7)) return false;
        if(!s.Read(__strFish4, 8)) return false;
        if(!s.Read(__bFish4Catch, 9)) return false;
        if(!s.Read(__strFish5, 10)) return false;
        if(!s.Read(__bFish5Catch, 11)) return false;
        if(!s.Read(__strFish6, 12)) return false;
        if(!s.Read(__bFish6Catch, 13)) return false;
        if(!s.Read(__strFish7, 14)) return false;
        if(!s.Read(__bFish7Catch, 15)) return false;
        if(!s.Read(__strFish8, 16)) return false;
        if(!s.Read(__bFish8Catch, 17)) return false;
        if(!s.Read(__strFish9, 18)) return false;
        if(!s.Read(__bFish9Catch, 19)) return false;
        return true;
    }
    /// <summary>
    /// Uses key "mK" for stream tag K; names are written as strings and flags as JSON booleans, so
    /// fish 9's name goes under "m18" and its flag under "m19".
    /// </summary>
    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_strMapID);
        json.SetField("m2", m_strFish1);
        json.SetField("m3", m_bFish1Catch);
        json.SetField("m4", m_strFish2);
        json.SetField("m5", m_bFish2Catch);
        json.SetField("m6", m_strFish3);
        json.SetField("m7", m_bFish3Catch);
        json.SetField("m8", m_strFish4);
        json.SetField("m9", m_bFish4Catch);
        json.SetField("m10", m_strFish5);
        json.SetField("m11", m_bFish5Catch);
        json.SetField("m12", m_strFish6);
        json.SetField("m13", m_bFish6Catch);
        json.SetField("m14", m_strFish7);
        json.SetField("m15", m_bFish7Catch);
        json.SetField("m16", m_strFish8);
        json.SetField("m17", m_bFish8Catch);
        json.SetField("m18", m_strFish9);
        json.SetField("m19", m_bFish9Catch);
    }
    /// <summary>
    /// Reads names through .str and flags through .b, using the same key-to-field mapping as the
    /// JSON Write above, and stores each value through its property setter.
    /// </summary>
    public override void Read(JSONObject json)
    {
        m_strMapID = json["m1"].str;
        m_strFish1 = json["m2"].str;
        m_bFish1Catch = json["m3"].b;
        m_strFish2 = json["m4"].str;
        m_bFish2Catch = json["m5"].b;
        m_strFish3 = json["m6"].str;
        m_bFish3Catch = json["m7"].b;
        m_strFish4 = json["m8"].str;
        m_bFish4Catch = json["m9"].b;
        m_strFish5 = json["m10"].str;
        m_bFish5Catch = json["m11"].b;
        m_strFish6 = json["m12"].str;
        m_bFish6Catch = json["m13"].b;
        m_strFish7 = json["m14"].str;
        m_bFish7Catch = json["m15"].b;
        m_strFish8 = json["m16"].str;
        m_bFish8Catch = json["m17"].b;
        m_strFish9 = json["m18"].str;
        m_bFish9Catch = json["m19"].b;
    }
}
