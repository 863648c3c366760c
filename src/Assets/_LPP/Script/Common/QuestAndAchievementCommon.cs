/*
 * Gathers the string codes that quest and achievement records use: the PerformCategory values name
 * what the player must do, and the PerformCondition values name the condition attached to it. A
 * nested enum lists five spin combo kinds. The class is abstract and holds only constants and a
 * type, so everything is reached through the class name and never through an instance. Only the
 * string value identifies a code, so renaming a constant leaves behaviour alone, but changing its
 * text changes which records it stands for.
 */
using UnityEngine;

/// <summary>
/// 퀘스트 및 업적 공통 정의 클래스
/// m_strPerformCategory	: 수행 항목
/// m_strPerformCondition	: 수행 조건 항목
/// </summary>
public abstract class QuestAndAchievementCommon 
{
	//--------------------------------------------------------------------
	// m_strPerformCategory.
	//
	public const string		PerformCategory_Fish			= "fishing";
	public const string		PerformCategory_FishSize		= "fishsize";
	public const string		PerformCategory_Item			= "item";
	public const string		PerformCategory_Gold			= "gold";
	public const string		PerformCategory_Spin			= "consecutivespins";
	public const string		PerformCategory_MeterInside		= "meterinside";
	public const string		PerformCategory_MeterOutside	= "meteroutside";
	public const string		PerformCategory_SecOver  		= "secondover";
	public const string		PerformCategory_SecUnder 		= "secondunder";
	public const string		PerformCategory_Stun 			= "stungage";
	public const string		PerformCategory_Jerking 		= "jerking";
	public const string		PerformCategory_FishTank 		= "fishtank";
	public const string		PerformCategory_RarityOver  	= "stargradeover";
	public const string		PerformCategory_RarityUnder 	= "stargradeunder";
	public const string		PerformCategory_Skills 			= "skills";
	public const string		PerformCategory_Gacha 			= "gacha";
	public const string		PerformCategory_FriendInvite 	= "friendinvite";
	public const string		PerformCategory_FriendVisit 	= "friendvisit";
	public const string		PerformCategory_Contest		 	= "contestenter";
	

	/// <summary>
	/// Condition codes form a separate set from the category codes above; the three gacha key codes
	/// share the gacha prefix and differ only in the suffix.
	/// </summary>
	public const string		PerformCondition_Catch			= "catch";
	public const string		PerformCondition_GachaNormalKey	= "gachakey";
	public const string		PerformCondition_GachaGoldKey	= "gachagold";
	public const string		PerformCondition_GachaCashKey	= "gachacash";
	public const string		PerformCondition_Buy			= "buying";
	public const string		PerformCondition_Equip			= "equipment";
	public const string		PerformCondition_Upgrade		= "upgrade";
	public const string		PerformCondition_Add			= "add";
	public const string		PerformCondition_Extension		= "extension";
	public const string		PerformCondition_Success		= "successjudge";
	public const string		PerformCondition_InvSuccess		= "inversesuccessjudge";
	public const string		PerformCondition_Collect		= "collect";
	
	//--------------------------------------------------------------------
	// 스핀 콤보 종류
	//--------------------------------------------------------------------
	public enum SpinCombo 
	{
		/// <summary>
		/// Members take the default values 0 to 4 in the order listed, so inserting one in the
		/// middle renumbers every member after it.
		/// </summary>
		ReelingCombo01,
		ReelingCombo02,
		ReelingCombo03,
		ReelingCombo04,
		ReelingCombo05
	}



}
