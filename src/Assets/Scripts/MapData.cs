/*
 * Holds one map row read from a Json Value and keeps each column in a private BCrypt holder behind
 * a plain property. The Value constructor only copies columns. The map's fish list is built by
 * LoadSecond, which looks up the map's m_strID through GameData. The copy constructor copies every
 * column and then calls LoadSecond itself, so a copy gets its fish list from GameData again
 * instead of taking the source's m_fishes.
 */
using System.Collections.Generic;
using Json;

//MapData : csv datas of map_data.csv.
public class MapData
{
    /// <summary>
    /// Columns are read by their "mN" keys. Keys with no field here (m3, m4, m5, m8, m13, m20) are
    /// skipped. LoadSecond is not called, so m_fishes stays null until a caller runs it after
    /// construction.
    /// </summary>
    public MapData(Value value)
    {
		m_iNO								= value["m1"].asInt();
		m_strID								= value["m2"].asString();
		m_iReqCash							= value["m6"].asInt();
		m_strFileName						= value["m7"].asString();
		m_iRequiresLevel					= value["m9"].asInt();
		m_iRequiresCastingEnergy			= value["m10"].asInt();
		// The distance bonus comes from two separate columns, m11 and m12. Both are stored exactly
		// as read, with no check that the minimum is not above the maximum.
		m_fDistanceBonusMin					= value["m11"].asFloat();
		m_fDistanceBonusMax					= value["m12"].asFloat();
		m_strBossFishBookID					= value["m14"].asString();
		m_strMainFishBookID					= value["m15"].asString();
		m_strBossFishID						= value["m16"].asString();
		m_strDiscountItemID					= value["m17"].asString();
		m_iDiscountItemCnt					= value["m18"].asInt();
		m_fDiscountRate						= value["m19"].asFloat();
		m_strPreOpenMapID					= value["m21"].asString();
		// The three discount lure slots alternate between id and count across m22 to m27: even
		// keys hold the id and odd keys hold the count. For example, slot 2 reads its id from m24
		// and its count from m25.
		m_strDiscountLureID1				= value["m22"].asString();
		m_iDiscountLureCnt1					= value["m23"].asInt();
		m_strDiscountLureID2				= value["m24"].asString();
		m_iDiscountLureCnt2					= value["m25"].asInt();
		m_strDiscountLureID3				= value["m26"].asString();
		m_iDiscountLureCnt3					= value["m27"].asInt();
    }

    /// <summary>
    /// Each value goes through the properties, so it is written into this instance's own holders
    /// and the source's holders are never shared.
    /// </summary>
    public MapData(MapData data)
    {
		m_iNO								= data.m_iNO;
		m_strID								= data.m_strID;
		m_iReqCash							= data.m_iReqCash;
		m_strFileName						= data.m_strFileName;
		m_iRequiresLevel					= data.m_iRequiresLevel;
		m_iRequiresCastingEnergy			= data.m_iRequiresCastingEnergy;
		m_fDistanceBonusMin					= data.m_fDistanceBonusMin;
		m_fDistanceBonusMax					= data.m_fDistanceBonusMax;
		m_strBossFishBookID					= data.m_strBossFishBookID;
		m_strMainFishBookID					= data.m_strMainFishBookID;
		m_strBossFishID						= data.m_strBossFishID;
		m_strDiscountItemID					= data.m_strDiscountItemID;
		m_iDiscountItemCnt					= data.m_iDiscountItemCnt;
		m_fDiscountRate						= data.m_fDiscountRate;
		m_strPreOpenMapID					= data.m_strPreOpenMapID;
		m_strDiscountLureID1				= data.m_strDiscountLureID1;
		m_iDiscountLureCnt1					= data.m_iDiscountLureCnt1;
		m_strDiscountLureID2				= data.m_strDiscountLureID2;
		m_iDiscountLureCnt2					= data.m_iDiscountLureCnt2;
		m_strDiscountLureID3				= data.m_strDiscountLureID3;
		m_iDiscountLureCnt3					= data.m_iDiscountLureCnt3;
		// LoadSecond comes after every assignment because it reads m_strID. Called earlier, it
		// would look up fish for an id that had not been copied yet.
		LoadSecond();
	}

	//BCript ##############################################
	private BCryptInt __iNO = new BCryptInt(true);
	/// <summary>
	/// Every holder is created in a field initializer, which runs before any constructor body, so
	/// the setters used by both constructors find a holder already created. Each property only
	/// forwards get and set to its holder's val.
	/// </summary>
	public int m_iNO { get{return __iNO.val;} set{__iNO.val=value;} }
	private BCryptString __strID = new BCryptString(true);
	public string m_strID { get{return __strID.val;} set{__strID.val=value;} }
	private BCryptInt __iReqCash = new BCryptInt(true);
	public int m_iReqCash { get{return __iReqCash.val;} set{__iReqCash.val=value;} }
	private BCryptString __strFileName = new BCryptString(true);
	public string m_strFileName { get{return __strFileName.val;} set{__strFileName.val=value;} }
	private BCryptInt __iRequiresLevel = new BCryptInt(true);
	public int m_iRequiresLevel { get{return __iRequiresLevel.val;} set{__iRequiresLevel.val=value;} }
	private BCryptInt __iRequiresCastingEnergy = new BCryptInt(true);
	public int m_iRequiresCastingEnergy { get{return __iRequiresCastingEnergy.val;} set{__iRequiresCastingEnergy.val=value;} }
	private BCryptFloat __fDistanceBonusMin = new BCryptFloat(true);
	public float m_fDistanceBonusMin { get{return __fDistanceBonusMin.val;} set{__fDistanceBonusMin.val=value;} }
	private BCryptFloat __fDistanceBonusMax = new BCryptFloat(true);
	public float m_fDistanceBonusMax { get{return __fDistanceBonusMax.val;} set{__fDistanceBonusMax.val=value;} }
	private BCryptString __strBossFishBookID = new BCryptString(true);
	public string m_strBossFishBookID { get{return __strBossFishBookID.val;} set{__strBossFishBookID.val=value;} }
	private BCryptString __strMainFishBookID = new BCryptString(true);
	public string m_strMainFishBookID { get{return __strMainFishBookID.val;} set{__strMainFishBookID.val=value;} }
	private BCryptString __strBossFishID = new BCryptString(true);
	public string m_strBossFishID { get{return __strBossFishID.val;} set{__strBossFishID.val=value;} }
	private BCryptString __strDiscountItemID = new BCryptString(true);
	public string m_strDiscountItemID { get{return __strDiscountItemID.val;} set{__strDiscountItemID.val=value;} }
	private BCryptInt __iDiscountItemCnt = new BCryptInt(true);
	public int m_iDiscountItemCnt { get{return __iDiscountItemCnt.val;} set{__iDiscountItemCnt.val=value;} }
	private BCryptFloat __fDiscountRate = new BCryptFloat(true);
	public float m_fDiscountRate { get{return __fDiscountRate.val;} set{__fDiscountRate.val=value;} }
	private BCryptString __strPreOpenMapID = new BCryptString(true);
	public string m_strPreOpenMapID { get{return __strPreOpenMapID.val;} set{__strPreOpenMapID.val=value;} }
	private BCryptString __strDiscountLureID1 = new BCryptString(true);
	public string m_strDiscountLureID1 { get{return __strDiscountLureID1.val;} set{__strDiscountLureID1.val=value;} }
	private BCryptInt __iDiscountLureCnt1 = new BCryptInt(true);
	public int m_iDiscountLureCnt1 { get{return __iDiscountLureCnt1.val;} set{__iDiscountLureCnt1.val=value;} }
	private BCryptString __strDiscountLureID2 = new BCryptString(true);
	public string m_strDiscountLureID2 { get{return __strDiscountLureID2.val;} set{__strDiscountLureID2.val=value;} }
	private BCryptInt __iDiscountLureCnt2 = new BCryptInt(true);
	public int m_iDiscountLureCnt2 { get{return __iDiscountLureCnt2.val;} set{__iDiscountLureCnt2.val=value;} }
	private BCryptString __strDiscountLureID3 = new BCryptString(true);
	public string m_strDiscountLureID3 { get{return __strDiscountLureID3.val;} set{__strDiscountLureID3.val=value;} }
	private BCryptInt __iDiscountLureCnt3 = new BCryptInt(true);
	public int m_iDiscountLureCnt3 { get{return __iDiscountLureCnt3.val;} set{__iDiscountLureCnt3.val=value;} }


	//member
	public List<MapFishData> m_fishes;


	//second processing
    public void LoadSecond()
    {
		// Replaces m_fishes with whatever GameData.MakeMapFishArray returns for the current
		// m_strID. Calling it again after m_strID changes rebuilds the list for the new id.
		m_fishes = GameData.MakeMapFishArray(m_strID); //Note : Must be LAST ROW...
    }
}
