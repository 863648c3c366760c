public class DailyQuestResetData
{
    private BCryptString    __strID;
    private BCryptInt       __iLevel;
    private BCryptString    __strItemID;
    private BCryptInt       __iCount;

    public DailyQuestResetData(Json.Value value)
    {
        __strID = new BCryptString(true);
        __iLevel = new BCryptInt(true);
        __strItemID = new BCryptString(true);
        __iCount = new BCryptInt(true);
    
        m_strID = value["m1"].asString();
        m_iLevel = value["m2"].asInt();
        m_strItemID = value["m3"].asString();
        m_iCount = value["m4"].asInt();
    }

    public DailyQuestResetData(DailyQuestResetData data)
    {
        __strID = new BCryptString(true);
        __iLevel = new BCryptInt(true);
        __strItemID = new BCryptString(true);
        __iCount = new BCryptInt(true);

        m_strID = data.m_strID;
        m_iLevel = data.m_iLevel;
        m_strItemID = data.m_strItemID;
        m_iCount = data.m_iCount;

        LoadSecond();
    }
    public string m_strID
    {
        get { return __strID.val; }
        set { __strID.val = value; }
    }
    public int m_iLevel
    {
        get { return __iLevel.val; }
        set { __iLevel.val = value; }
    }
    public string m_strItemID
    {
        get { return __strItemID.val; }
        set { __strItemID.val = value; }
    }
    public int m_iCount
    {
        get { return __iCount.val; }
        set { __iCount.val = value; }
    }

    public void LoadSecond()
    {
    }
}
