public class AquariumData
{
    private BCryptString    __strID;
    private BCryptInt       __iMaxSize;
    private BCryptInt       __iGoldPrice;
    private BCryptInt       __iCashPrice;
    private BCryptString    __strAquaBgID;
    private BCryptString    __strBaseID;
    private BCryptBool      __bConsumable;

    public AquariumData(Json.Value value)
    {
        __strID = new BCryptString(true);
        __iMaxSize = new BCryptInt(true);
        __iGoldPrice = new BCryptInt(true);
        __iCashPrice = new BCryptInt(true);
        __strAquaBgID = new BCryptString(true);
        __strBaseID = new BCryptString(true);
        __bConsumable = new BCryptBool(true);
    
        m_strID = value["m2"].asString();
        m_iMaxSize = value["m3"].asInt();
        m_iGoldPrice = value["m4"].asInt();
        m_iCashPrice = value["m5"].asInt();
        m_strAquaBgID = value["m6"].asString();
        m_strBaseID = value["m7"].asString();
        m_bConsumable = value["m8"].asBool();
    }

    public AquariumData(AquariumData data)
    {
        __strID = new BCryptString(true);
        __iMaxSize = new BCryptInt(true);
        __iGoldPrice = new BCryptInt(true);
        __iCashPrice = new BCryptInt(true);
        __strAquaBgID = new BCryptString(true);
        __strBaseID = new BCryptString(true);
        __bConsumable = new BCryptBool(true);

        m_strID = data.m_strID;
        m_iMaxSize = data.m_iMaxSize;
        m_iGoldPrice = data.m_iGoldPrice;
        m_iCashPrice = data.m_iCashPrice;
        m_strAquaBgID = data.m_strAquaBgID;
        m_strBaseID = data.m_strBaseID;
        m_bConsumable = data.m_bConsumable;

        LoadSecond();
    }
    public string m_strID
    {
        get { return __strID.val; }
        set { __strID.val = value; }
    }
    public int m_iMaxSize
    {
        get { return __iMaxSize.val; }
        set { __iMaxSize.val = value; }
    }
    public int m_iGoldPrice
    {
        get { return __iGoldPrice.val; }
        set { __iGoldPrice.val = value; }
    }
    public int m_iCashPrice
    {
        get { return __iCashPrice.val; }
        set { __iCashPrice.val = value; }
    }
    public string m_strAquaBgID
    {
        get { return __strAquaBgID.val; }
        set { __strAquaBgID.val = value; }
    }
    public string m_strBaseID
    {
        get { return __strBaseID.val; }
        set { __strBaseID.val = value; }
    }
    public bool m_bConsumable
    {
        get { return __bConsumable.val; }
        set { __bConsumable.val = value; }
    }

    public void LoadSecond()
    {
    }
}
