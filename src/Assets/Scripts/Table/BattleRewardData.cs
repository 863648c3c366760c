public class BattleRewardData
{
    private BCryptString    __strFishID;
    private BCryptString    __strItemID;
    private BCryptInt       __iItemCount;

    public BattleRewardData(Json.Value value)
    {
        __strFishID = new BCryptString(true);
        __strItemID = new BCryptString(true);
        __iItemCount = new BCryptInt(true);
    
        m_strFishID = value["m1"].asString();
        m_strItemID = value["m2"].asString();
        m_iItemCount = value["m3"].asInt();
    }

    public BattleRewardData(BattleRewardData data)
    {
        __strFishID = new BCryptString(true);
        __strItemID = new BCryptString(true);
        __iItemCount = new BCryptInt(true);

        m_strFishID = data.m_strFishID;
        m_strItemID = data.m_strItemID;
        m_iItemCount = data.m_iItemCount;

        LoadSecond();
    }
    public string m_strFishID
    {
        get { return __strFishID.val; }
        set { __strFishID.val = value; }
    }
    public string m_strItemID
    {
        get { return __strItemID.val; }
        set { __strItemID.val = value; }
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
