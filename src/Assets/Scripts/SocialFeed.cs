/*
 * Holds one social feed row: four strings and an int read from columns m1 and m4 to m7, each kept
 * in a BCrypt holder behind a property. Nothing is derived from them, so LoadSecond has an empty
 * body.
 */
using Json;

//SocialFeed : csv datas of social_feed.csv.
public class SocialFeed
{
    /// <summary>
    /// Columns m2 and m3 are skipped. m7 is the only numeric column and is read with asInt into
    /// m_iPerformTargetParam.
    /// </summary>
    public SocialFeed(Value value)
    {
		m_strID								= value["m1"].asString();
		m_strCategory						= value["m4"].asString();
		m_strCondition						= value["m5"].asString();
		m_strPerformTarget					= value["m6"].asString();
		m_iPerformTargetParam				= value["m7"].asInt();
    }

    public SocialFeed(SocialFeed data)
    {
		m_strID								= data.m_strID;
		m_strCategory						= data.m_strCategory;
		m_strCondition						= data.m_strCondition;
		m_strPerformTarget					= data.m_strPerformTarget;
		m_iPerformTargetParam				= data.m_iPerformTargetParam;
		// LoadSecond runs last, after all five columns are copied, and its body is empty.
		LoadSecond();
	}

	//BCript ##############################################
	private BCryptString __strID = new BCryptString(true);
	public string m_strID { get{return __strID.val;} set{__strID.val=value;} }
	private BCryptString __strCategory = new BCryptString(true);
	public string m_strCategory { get{return __strCategory.val;} set{__strCategory.val=value;} }
	private BCryptString __strCondition = new BCryptString(true);
	public string m_strCondition { get{return __strCondition.val;} set{__strCondition.val=value;} }
	private BCryptString __strPerformTarget = new BCryptString(true);
	public string m_strPerformTarget { get{return __strPerformTarget.val;} set{__strPerformTarget.val=value;} }
	private BCryptInt __iPerformTargetParam = new BCryptInt(true);
	public int m_iPerformTargetParam { get{return __iPerformTargetParam.val;} set{__iPerformTargetParam.val=value;} }



	//second processing
    public void LoadSecond()
    {
    }
}
