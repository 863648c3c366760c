/*
 * Holds one quest row of thirty "mN" columns, m1 to m30, each kept in a BCrypt holder behind a
 * property. Five reward columns arrive as single strings. LoadSecond splits them into lists
 * through GameData.MakeArrayString and MakeArrayInt, and the raw strings stay available. The Value
 * constructor fills only the columns and leaves the lists null until LoadSecond is called. The
 * copy constructor copies the columns and then calls LoadSecond, so a copy parses its own lists
 * from the raw strings.
 */
using System.Collections.Generic;
using Json;

//QuestData : csv datas of quest_data.csv.
public class QuestData
{
    /// <summary>
    /// This class never converts m_strPerformCondition to this enum. That field keeps the raw
    /// string read from m20.
    /// </summary>
    public enum EPerformCondition { buying }	// 퀘스트 수행 조건 (m_strPerformCondition 의 값, 소문자)
    /// <summary>
    /// The keys run without gaps from m1 to m30. Each field is fetched by a fixed key, so a column
    /// moved in the data lands in whichever field reads that key.
    /// </summary>
    public QuestData(Value value)
    {
		m_strID								= value["m1"].asString();
		m_iType								= value["m2"].asInt();
		m_strTitle							= value["m3"].asString();
		m_strDesc							= value["m4"].asString();
		m_iRewardExp						= value["m5"].asInt();
		m_iRewardGold						= value["m6"].asInt();
		m_iRewardShell						= value["m7"].asInt();
		// The five m__ reward columns (m8 to m12) are read as strings, even those that LoadSecond
		// later turns into int lists. The raw text stays reachable through these properties.
		m__RewardItem						= value["m8"].asString();
		m__RewardItemParam					= value["m9"].asString();
		m__RewardSelectItem					= value["m10"].asString();
		m__RewardSelectItemParam			= value["m11"].asString();
		m__RewardselectItemNumber			= value["m12"].asString();
		m_strPreQuest						= value["m13"].asString();
		m_strRepeat							= value["m14"].asString();
		m_strCondition						= value["m15"].asString();
		m_strConditionParam					= value["m16"].asString();
		m_strNPC							= value["m17"].asString();
		m_strMap							= value["m18"].asString();
		m_strCategory						= value["m19"].asString();
		m_strPerformCondition				= value["m20"].asString();
		m_strPerformTarget					= value["m21"].asString();
		m_strPerformParam					= value["m22"].asString();
		m_iCompleteByCash					= value["m23"].asInt();
		// m_strPrevQuestID and m_strNextQuestID come from m24 and m25, and m_strPreQuest comes
		// from m13. The constructor reads all three independently and does not link them.
		m_strPrevQuestID					= value["m24"].asString();
		m_strNextQuestID					= value["m25"].asString();
		// The level range is two ints from m26 and m27, stored as read with no check that the
		// minimum is below the maximum.
		m_iMinLevel							= value["m26"].asInt();
		m_iMaxLevel							= value["m27"].asInt();
		m_strComplete						= value["m28"].asString();
		m_strTitleShort						= value["m29"].asString();
		m_iProbablity						= value["m30"].asInt();
    }

    public QuestData(QuestData data)
    {
		// Every column is copied through the properties into this instance's own holders. The
		// parsed reward lists are not copied; LoadSecond rebuilds them at the end.
		m_strID								= data.m_strID;
		m_iType								= data.m_iType;
		m_strTitle							= data.m_strTitle;
		m_strDesc							= data.m_strDesc;
		m_iRewardExp						= data.m_iRewardExp;
		m_iRewardGold						= data.m_iRewardGold;
		m_iRewardShell						= data.m_iRewardShell;
		m__RewardItem						= data.m__RewardItem;
		m__RewardItemParam					= data.m__RewardItemParam;
		m__RewardSelectItem					= data.m__RewardSelectItem;
		m__RewardSelectItemParam			= data.m__RewardSelectItemParam;
		m__RewardselectItemNumber			= data.m__RewardselectItemNumber;
		m_strPreQuest						= data.m_strPreQuest;
		m_strRepeat							= data.m_strRepeat;
		m_strCondition						= data.m_strCondition;
		m_strConditionParam					= data.m_strConditionParam;
		m_strNPC							= data.m_strNPC;
		m_strMap							= data.m_strMap;
		m_strCategory						= data.m_strCategory;
		m_strPerformCondition				= data.m_strPerformCondition;
		m_strPerformTarget					= data.m_strPerformTarget;
		m_strPerformParam					= data.m_strPerformParam;
		m_iCompleteByCash					= data.m_iCompleteByCash;
		m_strPrevQuestID					= data.m_strPrevQuestID;
		m_strNextQuestID					= data.m_strNextQuestID;
		m_iMinLevel							= data.m_iMinLevel;
		m_iMaxLevel							= data.m_iMaxLevel;
		m_strComplete						= data.m_strComplete;
		m_strTitleShort						= data.m_strTitleShort;
		m_iProbablity						= data.m_iProbablity;
		// This call comes after all columns are set because it parses the m__ reward strings
		// copied above. The source's lists are never handed to the copy.
		LoadSecond();
	}

	//BCript ##############################################
	private BCryptString __strID = new BCryptString(true);
	/// <summary>
	/// All thirty columns follow the same pattern: each property reads and writes its holder's val.
	/// The holder exists before any constructor body runs because it is created in a field
	/// initializer.
	/// </summary>
	public string m_strID { get{return __strID.val;} set{__strID.val=value;} }
	private BCryptInt __iType = new BCryptInt(true);
	public int m_iType { get{return __iType.val;} set{__iType.val=value;} }
	private BCryptString __strTitle = new BCryptString(true);
	public string m_strTitle { get{return __strTitle.val;} set{__strTitle.val=value;} }
	private BCryptString __strDesc = new BCryptString(true);
	public string m_strDesc { get{return __strDesc.val;} set{__strDesc.val=value;} }
	private BCryptInt __iRewardExp = new BCryptInt(true);
	public int m_iRewardExp { get{return __iRewardExp.val;} set{__iRewardExp.val=value;} }
	private BCryptInt __iRewardGold = new BCryptInt(true);
	public int m_iRewardGold { get{return __iRewardGold.val;} set{__iRewardGold.val=value;} }
	private BCryptInt __iRewardShell = new BCryptInt(true);
	public int m_iRewardShell { get{return __iRewardShell.val;} set{__iRewardShell.val=value;} }
	private BCryptString ___RewardItem = new BCryptString(true);
	public string m__RewardItem { get{return ___RewardItem.val;} set{___RewardItem.val=value;} }
	private BCryptString ___RewardItemParam = new BCryptString(true);
	public string m__RewardItemParam { get{return ___RewardItemParam.val;} set{___RewardItemParam.val=value;} }
	private BCryptString ___RewardSelectItem = new BCryptString(true);
	public string m__RewardSelectItem { get{return ___RewardSelectItem.val;} set{___RewardSelectItem.val=value;} }
	private BCryptString ___RewardSelectItemParam = new BCryptString(true);
	public string m__RewardSelectItemParam { get{return ___RewardSelectItemParam.val;} set{___RewardSelectItemParam.val=value;} }
	private BCryptString ___RewardselectItemNumber = new BCryptString(true);
	public string m__RewardselectItemNumber { get{return ___RewardselectItemNumber.val;} set{___RewardselectItemNumber.val=value;} }
	private BCryptString __strPreQuest = new BCryptString(true);
	public string m_strPreQuest { get{return __strPreQuest.val;} set{__strPreQuest.val=value;} }
	private BCryptString __strRepeat = new BCryptString(true);
	public string m_strRepeat { get{return __strRepeat.val;} set{__strRepeat.val=value;} }
	private BCryptString __strCondition = new BCryptString(true);
	public string m_strCondition { get{return __strCondition.val;} set{__strCondition.val=value;} }
	private BCryptString __strConditionParam = new BCryptString(true);
	public string m_strConditionParam { get{return __strConditionParam.val;} set{__strConditionParam.val=value;} }
	private BCryptString __strNPC = new BCryptString(true);
	public string m_strNPC { get{return __strNPC.val;} set{__strNPC.val=value;} }
	private BCryptString __strMap = new BCryptString(true);
	public string m_strMap { get{return __strMap.val;} set{__strMap.val=value;} }
	private BCryptString __strCategory = new BCryptString(true);
	public string m_strCategory { get{return __strCategory.val;} set{__strCategory.val=value;} }
	private BCryptString __strPerformCondition = new BCryptString(true);
	public string m_strPerformCondition { get{return __strPerformCondition.val;} set{__strPerformCondition.val=value;} }
	private BCryptString __strPerformTarget = new BCryptString(true);
	public string m_strPerformTarget { get{return __strPerformTarget.val;} set{__strPerformTarget.val=value;} }
	private BCryptString __strPerformParam = new BCryptString(true);
	public string m_strPerformParam { get{return __strPerformParam.val;} set{__strPerformParam.val=value;} }
	private BCryptInt __iCompleteByCash = new BCryptInt(true);
	public int m_iCompleteByCash { get{return __iCompleteByCash.val;} set{__iCompleteByCash.val=value;} }
	private BCryptString __strPrevQuestID = new BCryptString(true);
	public string m_strPrevQuestID { get{return __strPrevQuestID.val;} set{__strPrevQuestID.val=value;} }
	private BCryptString __strNextQuestID = new BCryptString(true);
	public string m_strNextQuestID { get{return __strNextQuestID.val;} set{__strNextQuestID.val=value;} }
	private BCryptInt __iMinLevel = new BCryptInt(true);
	public int m_iMinLevel { get{return __iMinLevel.val;} set{__iMinLevel.val=value;} }
	private BCryptInt __iMaxLevel = new BCryptInt(true);
	public int m_iMaxLevel { get{return __iMaxLevel.val;} set{__iMaxLevel.val=value;} }
	private BCryptString __strComplete = new BCryptString(true);
	public string m_strComplete { get{return __strComplete.val;} set{__strComplete.val=value;} }
	private BCryptString __strTitleShort = new BCryptString(true);
	public string m_strTitleShort { get{return __strTitleShort.val;} set{__strTitleShort.val=value;} }
	private BCryptInt __iProbablity = new BCryptInt(true);
	public int m_iProbablity { get{return __iProbablity.val;} set{__iProbablity.val=value;} }


	//member
	public List<string> m_arrRewardItem;
	/// <summary>
	/// Item ids and their params are parsed from separate columns into separate lists, so nothing
	/// here ensures that m_arrRewardItem and m_arrRewardItemParam have the same length. The same
	/// holds for the three select-item lists.
	/// </summary>
	public List<int> m_arrRewardItemParam;
	public List<string> m_arrRewardSelectItem;
	public List<int> m_arrRewardSelectItemParam;
	public List<int> m_arrRewardSelectItemNumber;


	//second processing
    public void LoadSecond()
    {
		// Each line replaces its list with what GameData returns for the current raw string.
		// Calling LoadSecond again after an m__ column changes refreshes the lists.
		m_arrRewardItem = GameData.MakeArrayString(m__RewardItem);
		m_arrRewardItemParam = GameData.MakeArrayInt(m__RewardItemParam);
		m_arrRewardSelectItem = GameData.MakeArrayString(m__RewardSelectItem);
		m_arrRewardSelectItemParam = GameData.MakeArrayInt(m__RewardSelectItemParam);
		// The number list comes from column m12 through m__RewardselectItemNumber and is parsed
		// with MakeArrayInt, like the two param lists.
		m_arrRewardSelectItemNumber = GameData.MakeArrayInt(m__RewardselectItemNumber);
    }
}
