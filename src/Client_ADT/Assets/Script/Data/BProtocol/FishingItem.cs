/// <summary>
/// Holds one item record: item ID, count, attribute string, 64-bit UID (also returned as Key) and
/// upgrade value, each kept in a BCrypt wrapper behind a plain property. The same five fields move
/// through two formats: binary streams with tags 1 to 5, and JSON with keys m1 to m5 in the same
/// order. SetCrypt calls the base version first and then each wrapper's own SetCrypt.
/// </summary>
public class FishingItem : BProtocolBase
{
    public FishingItem()
    {
        __strItemID = new BCryptString();
        __iCount = new BCryptInt();
        __strAttr = new BCryptString();
        __nItemUID = new BCryptInt64();
        __iUpgrade = new BCryptInt();
    }

    private BCryptString __strItemID;
    public string m_strItemID
    {
        get { return __strItemID.val; }
        set { __strItemID.val = value; }
    }

    private BCryptInt __iCount;
    public int m_iCount
    {
        get { return __iCount.val; }
        set { __iCount.val = value; }
    }

    private BCryptString __strAttr;
    public string m_strAttr
    {
        get { return __strAttr.val; }
        set { __strAttr.val = value; }
    }

    private BCryptInt64 __nItemUID;
    public long m_nItemUID
    {
        get { return __nItemUID.val; }
        set { __nItemUID.val = value; }
    }

    private BCryptInt __iUpgrade;
    public int m_iUpgrade
    {
        get { return __iUpgrade.val; }
        set { __iUpgrade.val = value; }
    }

    public override ushort PacketID() { return 0; }

    public long Key { get { return m_nItemUID; } }

    /// <summary>
    /// Copies all five values into this object's own wrappers through val, then calls SetCrypt only
    /// when IsCrypt is true, so the copied values get the same wrapper treatment as the rest of the
    /// object.
    /// </summary>
    public void Set(FishingItem v)
    {
        __strItemID.val = v.m_strItemID;
        __iCount.val = v.m_iCount;
        __strAttr.val = v.m_strAttr;
        __nItemUID.val = v.m_nItemUID;
        __iUpgrade.val = v.m_iUpgrade;

        if (IsCrypt)
        {
            SetCrypt();
        }
    }

    public override void SetCrypt()
    {
        base.SetCrypt();

        __strItemID.SetCrypt();
        __iCount.SetCrypt();
        __strAttr.SetCrypt();
        __nItemUID.SetCrypt();
        __iUpgrade.SetCrypt();
    }

    /// <summary>
    /// Returns false at the first field the stream rejects, and later fields are not written; Read
    /// expects the same tags 1 to 5 in the same order.
    /// </summary>
    public override bool Write(BProtocolStreamWrite s)
    {
        if (!s.Write(__strItemID, 1)) { return false; }
        if (!s.Write(__iCount, 2)) { return false; }
        if (!s.Write(__strAttr, 3)) { return false; }
        if (!s.Write(__nItemUID, 4)) { return false; }
        if (!s.Write(__iUpgrade, 5)) { return false; }

        return true;
    }

    public override bool Read(BProtocolStreamRead s)
    {
        if (!s.Read(__strItemID, 1)) { return false; }
        if (!s.Read(__iCount, 2)) { return false; }
        if (!s.Read(__strAttr, 3)) { return false; }
        if (!s.Read(__nItemUID, 4)) { return false; }
        if (!s.Read(__iUpgrade, 5)) { return false; }

        return true;
    }

    public override void Write(JSONObject json)
    {
        json.SetField("m1", m_strItemID);
        json.SetField("m2", m_iCount);
        json.SetField("m3", m_strAttr);
        json.SetField("m4", m_nItemUID);
        json.SetField("m5", m_iUpgrade);
    }
    public override void Read(JSONObject json)
    {
        m_strItemID = json["m1"].str;
        m_iCount = (int)json["m2"].n;
        m_strAttr = json["m3"].str;
        m_nItemUID = (long)json["m4"].n;
        m_iUpgrade = (int)json["m5"].n;
    }    
}
