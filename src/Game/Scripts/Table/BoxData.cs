public class BoxData
{
    private BCryptString    __strID;
    private BCryptInt       __iUIType;
    private BCryptString    __strItemId;
    private BCryptInt       __iItemCount;

    public BoxData(Json.Value value)
    {
        __strID = new BCryptString(true);
        __iUIType = new BCryptInt(true);
        __strItemId = new BCryptString(true);
        __iItemCount = new BCryptInt(true);
    
        m_strID = value["m1"].asString();
        m_iUIType = value["m2"].asInt();
        m_strItemId = value["m3"].asString();
        m_iItemCount = value["m4"].asInt();
    }

    public BoxData(BoxData data)
    {
        __strID = new BCryptString(true);
        __iUIType = new BCryptInt(true);
        __strItemId = new BCryptString(true);
        __iItemCount = new BCryptInt(true);

        m_strID = data.m_strID;
        m_iUIType = data.m_iUIType;
        m_strItemId = data.m_strItemId;
        m_iItemCount = data.m_iItemCount;

        LoadSecond();
    }
    public string m_strID
    {
        get { return __strID.val; }
        set { __strID.val = value; }
    }
    public int m_iUIType
    {
        get { return __iUIType.val; }
        set { __iUIType.val = value; }
    }
    public string m_strItemId
    {
        get { return __strItemId.val; }
        set { __strItemId.val = value; }
    }
    public int m_iItemCount
    {
        get { return __iItemCount.val; }
        set { __iItemCount.val = value; }
    }

    public void LoadSecond()
    {
    }
}
