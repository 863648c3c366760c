/*
 * Builds one achievement record from a Json Value whose fields are keyed m1 through m9. Each field
 * is exposed as a public property that reads and writes through the val of a private BCryptString
 * or BCryptInt wrapper.
 */
using Json;

//AchievementData : csv datas of achievement.csv.
public class AchievementData
{
	/// <summary>
	/// Keys map by position: m1 to m4 fill ID, category, condition and target, m5 the target
	/// parameter, m6 and m7 the reward item and count, and m8 and m9 the Game Center and Google
	/// Play IDs.
	/// </summary>
	public AchievementData(Value value)
	{
		m_strID								= value["m1"].asString();
		m_strCategory						= value["m2"].asString();
		m_strCondition						= value["m3"].asString();
		m_strTarget							= value["m4"].asString();
		// Only m5 and m7 use asInt, matching their BCryptInt backing fields.
		m_iTargetParam						= value["m5"].asInt();
		m_strRewardItemID					= value["m6"].asString();
		m_iRewardItemCnt					= value["m7"].asInt();
		m_strGameCenterID					= value["m8"].asString();
		m_strGooglePlayID					= value["m9"].asString();
	}

	//BCript ##############################################
	private BCryptString __strID = new BCryptString(true);
	/// <summary>
	/// Field initializers run before the constructor body, so the constructor's assignments always
	/// reach an existing wrapper.
	/// </summary>
	public string m_strID { get{return __strID.val;} set{__strID.val=value;} }
	private BCryptString __strCategory = new BCryptString(true);
	public string m_strCategory { get{return __strCategory.val;} set{__strCategory.val=value;} }
	private BCryptString __strCondition = new BCryptString(true);
	public string m_strCondition { get{return __strCondition.val;} set{__strCondition.val=value;} }
	private BCryptString __strTarget = new BCryptString(true);
	public string m_strTarget { get{return __strTarget.val;} set{__strTarget.val=value;} }
	private BCryptInt __iTargetParam = new BCryptInt(true);
	public int m_iTargetParam { get{return __iTargetParam.val;} set{__iTargetParam.val=value;} }
	private BCryptString __strRewardItemID = new BCryptString(true);
	public string m_strRewardItemID { get{return __strRewardItemID.val;} set{__strRewardItemID.val=value;} }
	private BCryptInt __iRewardItemCnt = new BCryptInt(true);
	public int m_iRewardItemCnt { get{return __iRewardItemCnt.val;} set{__iRewardItemCnt.val=value;} }
	private BCryptString __strGameCenterID = new BCryptString(true);
	public string m_strGameCenterID { get{return __strGameCenterID.val;} set{__strGameCenterID.val=value;} }
	private BCryptString __strGooglePlayID = new BCryptString(true);
	public string m_strGooglePlayID { get{return __strGooglePlayID.val;} set{__strGooglePlayID.val=value;} }
}
