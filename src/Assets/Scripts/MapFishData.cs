/*
 * Holds one row linking a fish to a map, with separate day and night columns for size and flee
 * distance, each kept in a BCrypt holder behind a property. LoadSecond resolves m_strFishID to a
 * FishData through GameData.GetFish. The Value constructor leaves that step to the caller. The
 * copy constructor copies the columns and then resolves the fish again.
 */
using Json;


//MapFishData : csv datas of map_fish.csv.
public class MapFishData
{
    /// <summary>
    /// Columns are read by "mN" key, with gaps where no field is kept (m4, m7, m9 and m12 to m14).
    /// m_bFishCollection is an int property filled with asInt, so callers get a number from it.
    /// </summary>
    public MapFishData(Value value)
    {
		m_iNO								= value["m1"].asInt();
		m_strMapID							= value["m2"].asString();
		m_strFishID							= value["m3"].asString();
		m_fFishMinSize						= value["m5"].asFloat();
		m_fFishMaxSize						= value["m6"].asFloat();
		m_fDistribution						= value["m8"].asFloat();
		m_bFishCollection					= value["m10"].asInt();
		m_fFleeDistConst					= value["m11"].asFloat();
		// The night columns m15 to m17 parallel the day columns m5, m6 and m11. They are read and
		// stored independently, so a night value never falls back to its day value here.
		m_fFishMinSizeNight					= value["m15"].asFloat();
		m_fFishMaxSizeNight					= value["m16"].asFloat();
		m_fFleeDistConstNight				= value["m17"].asFloat();
		m_iRetryCashPrice					= value["m18"].asInt();
    }

    public MapFishData(MapFishData data)
    {
		m_iNO								= data.m_iNO;
		m_strMapID							= data.m_strMapID;
		m_strFishID							= data.m_strFishID;
		m_fFishMinSize						= data.m_fFishMinSize;
		m_fFishMaxSize						= data.m_fFishMaxSize;
		m_fDistribution						= data.m_fDistribution;
		m_bFishCollection					= data.m_bFishCollection;
		m_fFleeDistConst					= data.m_fFleeDistConst;
		m_fFishMinSizeNight					= data.m_fFishMinSizeNight;
		m_fFishMaxSizeNight					= data.m_fFishMaxSizeNight;
		m_fFleeDistConstNight				= data.m_fFleeDistConstNight;
		m_iRetryCashPrice					= data.m_iRetryCashPrice;
		// LoadSecond runs last because GetFish needs m_strFishID, which is only set by the line
		// above it in order.
		LoadSecond();
	}

	//BCript ##############################################
	private BCryptInt __iNO = new BCryptInt(true);
	public int m_iNO { get{return __iNO.val;} set{__iNO.val=value;} }
	private BCryptString __strMapID = new BCryptString(true);
	public string m_strMapID { get{return __strMapID.val;} set{__strMapID.val=value;} }
	private BCryptString __strFishID = new BCryptString(true);
	public string m_strFishID { get{return __strFishID.val;} set{__strFishID.val=value;} }
	private BCryptFloat __fFishMinSize = new BCryptFloat(true);
	public float m_fFishMinSize { get{return __fFishMinSize.val;} set{__fFishMinSize.val=value;} }
	private BCryptFloat __fFishMaxSize = new BCryptFloat(true);
	public float m_fFishMaxSize { get{return __fFishMaxSize.val;} set{__fFishMaxSize.val=value;} }
	private BCryptFloat __fDistribution = new BCryptFloat(true);
	public float m_fDistribution { get{return __fDistribution.val;} set{__fDistribution.val=value;} }
	private BCryptInt __bFishCollection = new BCryptInt(true);
	public int m_bFishCollection { get{return __bFishCollection.val;} set{__bFishCollection.val=value;} }
	private BCryptFloat __fFleeDistConst = new BCryptFloat(true);
	public float m_fFleeDistConst { get{return __fFleeDistConst.val;} set{__fFleeDistConst.val=value;} }
	private BCryptFloat __fFishMinSizeNight = new BCryptFloat(true);
	public float m_fFishMinSizeNight { get{return __fFishMinSizeNight.val;} set{__fFishMinSizeNight.val=value;} }
	private BCryptFloat __fFishMaxSizeNight = new BCryptFloat(true);
	public float m_fFishMaxSizeNight { get{return __fFishMaxSizeNight.val;} set{__fFishMaxSizeNight.val=value;} }
	private BCryptFloat __fFleeDistConstNight = new BCryptFloat(true);
	public float m_fFleeDistConstNight { get{return __fFleeDistConstNight.val;} set{__fFleeDistConstNight.val=value;} }
	private BCryptInt __iRetryCashPrice = new BCryptInt(true);
	public int m_iRetryCashPrice { get{return __iRetryCashPrice.val;} set{__iRetryCashPrice.val=value;} }


	//member
	public FishData m_fishData;


	//second processing
    public void LoadSecond()
    {
		// m_fishData is not backed by any column. It holds whatever GameData.GetFish returns for
		// m_strFishID at call time, so run LoadSecond again after changing the fish id.
		m_fishData = GameData.GetFish(m_strFishID); //Note : Must be LAST ROW...
    }
}
