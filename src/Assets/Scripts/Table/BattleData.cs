using System.Collections.Generic;
public class BattleData
{
    private BCryptInt       __iNO;
    private BCryptString    __strFishID;
    private BCryptString    __strMapID;
    private BCryptFloat     __fBaseLength;
    private BCryptFloat     __fIncreaseLength;
    private BCryptInt       __iRetryCash;

    public List<BattleRewardData> m_listReward;
    public BattleData(Json.Value value)
    {
        __iNO = new BCryptInt(true);
        __strFishID = new BCryptString(true);
        __strMapID = new BCryptString(true);
        __fBaseLength = new BCryptFloat(true);
        __fIncreaseLength = new BCryptFloat(true);
        __iRetryCash = new BCryptInt(true);
    
        m_iNO = value["m1"].asInt();
        m_strFishID = value["m2"].asString();
        m_strMapID = value["m3"].asString();
        m_fBaseLength = value["m4"].asFloat();
        m_fIncreaseLength = value["m5"].asFloat();
        m_iRetryCash = value["m6"].asInt();
    }

    public BattleData(BattleData data)
    {
        __iNO = new BCryptInt(true);
        __strFishID = new BCryptString(true);
        __strMapID = new BCryptString(true);
        __fBaseLength = new BCryptFloat(true);
        __fIncreaseLength = new BCryptFloat(true);
        __iRetryCash = new BCryptInt(true);

        m_iNO = data.m_iNO;
        m_strFishID = data.m_strFishID;
        m_strMapID = data.m_strMapID;
        m_fBaseLength = data.m_fBaseLength;
        m_fIncreaseLength = data.m_fIncreaseLength;
        m_iRetryCash = data.m_iRetryCash;

        LoadSecond();
    }
    public int m_iNO
    {
        get { return __iNO.val; }
        set { __iNO.val = value; }
    }
    public string m_strFishID
    {
        get { return __strFishID.val; }
        set { __strFishID.val = value; }
    }
    public string m_strMapID
    {
        get { return __strMapID.val; }
        set { __strMapID.val = value; }
    }
    public float m_fBaseLength
    {
        get { return __fBaseLength.val; }
        set { __fBaseLength.val = value; }
    }
    public float m_fIncreaseLength
    {
        get { return __fIncreaseLength.val; }
        set { __fIncreaseLength.val = value; }
    }
    public int m_iRetryCash
    {
        get { return __iRetryCash.val; }
        set { __iRetryCash.val = value; }
    }

    public void LoadSecond()
    {
    }
}
