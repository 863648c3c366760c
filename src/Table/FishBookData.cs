public class FishBookData
{
    private BCryptString    __strFishBookID;
    private BCryptInt       __iIdx;
    private BCryptString    __strIconID;
    private BCryptInt       __iFishCount;
    private BCryptString    __strFishID1;
    private BCryptString    __strFishID2;
    private BCryptString    __strFishID3;
    private BCryptString    __strRewardID;
    private BCryptInt       __iRewardCount;

    public FishBookData(Json.Value value)
    {
        __strFishBookID = new BCryptString(true);
        __iIdx = new BCryptInt(true);
        __strIconID = new BCryptString(true);
        __iFishCount = new BCryptInt(true);
        __strFishID1 = new BCryptString(true);
        __strFishID2 = new BCryptString(true);
        __strFishID3 = new BCryptString(true);
        __strRewardID = new BCryptString(true);
        __iRewardCount = new BCryptInt(true);
    
        m_strFishBookID = value["m1"].asString();
        m_iIdx = value["m2"].asInt();
        m_strIconID = value["m3"].asString();
        m_iFishCount = value["m4"].asInt();
        m_strFishID1 = value["m5"].asString();
        m_strFishID2 = value["m6"].asString();
        m_strFishID3 = value["m7"].asString();
        m_strRewardID = value["m8"].asString();
        m_iRewardCount = value["m9"].asInt();
    }

    public FishBookData(FishBookData data)
    {
        __strFishBookID = new BCryptString(true);
        __iIdx = new BCryptInt(true);
        __strIconID = new BCryptString(true);
        __iFishCount = new BCryptInt(true);
        __strFishID1 = new BCryptString(true);
        __strFishID2 = new BCryptString(true);
        __strFishID3 = new BCryptString(true);
        __strRewardID = new BCryptString(true);
        __iRewardCount = new BCryptInt(true);

        m_strFishBookID = data.m_strFishBookID;
        m_iIdx = data.m_iIdx;
        m_strIconID = data.m_strIconID;
        m_iFishCount = data.m_iFishCount;
        m_strFishID1 = data.m_strFishID1;
        m_strFishID2 = data.m_strFishID2;
        m_strFishID3 = data.m_strFishID3;
        m_strRewardID = data.m_strRewardID;
        m_iRewardCount = data.m_iRewardCount;

        LoadSecond();
    }
    public string m_strFishBookID
    {
        get { return __strFishBookID.val; }
        set { __strFishBookID.val = value; }
    }
    public int m_iIdx
    {
        get { return __iIdx.val; }
        set { __iIdx.val = value; }
    }
    public string m_strIconID
    {
        get { return __strIconID.val; }
        set { __strIconID.val = value; }
    }
    public int m_iFishCount
    {
        get { return __iFishCount.val; }
        set { __iFishCount.val = value; }
    }
    public string m_strFishID1
    {
        get { return __strFishID1.val; }
        set { __strFishID1.val = value; }
    }
    public string m_strFishID2
    {
        get { return __strFishID2.val; }
        set { __strFishID2.val = value; }
    }
    public string m_strFishID3
    {
        get { return __strFishID3.val; }
        set { __strFishID3.val = value; }
    }
    public string m_strRewardID
    {
        get { return __strRewardID.val; }
        set { __strRewardID.val = value; }
    }
    public int m_iRewardCount
    {
        get { return __iRewardCount.val; }
        set { __iRewardCount.val = value; }
    }

    public void LoadSecond()
    {
    }
}
