/*
 * Keeps the player's unfinished achievements in eight static dictionaries, one per category. It
 * loads them from the local achievement table (AddAchievementFromLocal) and from server progress
 * (AddAchievementFromServer). Gameplay hooks call the Update* methods, which raise counters or set
 * flags in UserInfo.PlayData and compare them with each entry's m_iTargetParam. On a match they
 * show a completion notice through SendAchieveMsg and remove ids after the loop.
 * GetAchievementCount reads the same counters back per category, and IsNewAchieve uses it to find
 * achievements that are reached but not yet claimed. Every method is static, but the dictionaries
 * and the cached InGameProc exist only after the constructor has run, which the static sInstance
 * initializer does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementInfo : QuestAndAchievementCommon
{
	/// <summary>
	/// Cached by the constructor and used only by SendAchieveMsg to reach m_AchieveMsgObject; it
	/// stays null until an instance has been built.
	/// </summary>
	static InGameProc m_InGameProc;
	
	/// <summary>
	/// Name of the camera to go back to, written by SetOldCamera and read by GetOldCameraName; it
	/// stays null until first set.
	/// </summary>
	static string m_beforeStateCamera = null;
	
	/// <summary>
	/// Each dictionary holds the entries of one category that are still open, keyed by the id
	/// string given to SafeAddDictionary.
	/// </summary>
	public static Dictionary<string, AchievementDataAndParam> m_dicAchieveRarityOver;
	public static Dictionary<string, AchievementDataAndParam> m_dicAchieveGold;
	public static Dictionary<string, AchievementDataAndParam> m_dicAchieveSpins;
	public static Dictionary<string, AchievementDataAndParam> m_dicAchieveItem;
	public static Dictionary<string, AchievementDataAndParam> m_dicAchieveStun;
	public static Dictionary<string, AchievementDataAndParam> m_dicAchieveJerking;
	public static Dictionary<string, AchievementDataAndParam> m_dicAchieveFishTank;
	public static Dictionary<string, AchievementDataAndParam> m_dicAchievePlayerLv;
	
	/// <summary>
	/// Replaces all eight static dictionaries with empty ones, so building another instance
	/// discards every entry loaded into the previous ones.
	/// </summary>
	public AchievementInfo()
	{
		m_InGameProc = Singleton<InGameProc>.Instance;
		m_dicAchieveRarityOver = new Dictionary<string, AchievementDataAndParam>();
		m_dicAchieveGold = new Dictionary<string, AchievementDataAndParam>();
		m_dicAchieveSpins = new Dictionary<string, AchievementDataAndParam>();
		m_dicAchieveItem = new Dictionary<string, AchievementDataAndParam>();
		m_dicAchieveStun = new Dictionary<string, AchievementDataAndParam>();
		m_dicAchieveJerking = new Dictionary<string, AchievementDataAndParam>();
		m_dicAchieveFishTank = new Dictionary<string, AchievementDataAndParam>();
		m_dicAchievePlayerLv = new Dictionary<string, AchievementDataAndParam>();
	}
	
    #region Query Singleton

    /// <summary>
    /// Singleton 객체 설정
    /// </summary>
    private static AchievementInfo sInstance = new AchievementInfo();

    /// <summary>
    /// 객체에 접근합니다.
    /// </summary>
    public static AchievementInfo Instance
    {
        // Returns the shared instance, building one only if the field is null; the field
        // initializer above has normally set it already.
        get
        {
            if (sInstance == null)
            {
                sInstance = new AchievementInfo();
            }

            return sInstance;
        }
    }

    #endregion
	
	/// <summary>
	/// 조건을 읽어서 dic에 등록
	/// </summary>
	/// <param name="dic"></param>
	/// <param name="id"></param>
	/// <param name="progress"></param>
	/// <param name="qp"></param>
	private static void SafeAddDictionary( Dictionary<string, AchievementDataAndParam> dic, string id, float progress, AchievementDataAndParam qp )
	{
		// A new id stores qp as given. For an id already present, only the stored entry's
		// m_fProgress is overwritten and qp is dropped. Example: the local load adds "A" with
		// progress 0, then the server reports 40, and the same entry now holds 40.
		if ( !dic.ContainsKey(id) )
		{
			dic.Add(id, qp);
		}
		else
		{
			dic[id].m_fProgress = progress;
		}
	}

	/// <summary>
	/// 업적을 모두 등록해주는 초기 로딩 가능
	/// </summary>
	public static void AddAchievementFromLocal() 
	{
		// Registers every row of GameData.ListAchievement with progress 0, so this is the load
		// that fills the dictionaries before any Update* call can find entries.
		foreach( AchievementData data in GameData.ListAchievement )
		{
			if ( null == data )
			{
				if (D.L) { Debug.LogWarning( "data null. id : " + data ); }
				continue;
			}
			
			// The Game Center id read here is overwritten on the next line, so the dictionary key
			// is the row's Google Play id.
			string gameCenterId = data.m_strGameCenterID;
			gameCenterId = data.m_strGooglePlayID;
			
			AchievementDataAndParam qp = new AchievementDataAndParam( data, 0 );
			
			// Sorts the entry into its category dictionary. "ConsecutiveSpins" and "Lv" are
			// matched as literal strings and the rest through inherited constants. Any other
			// category is only logged and not registered.
			switch( data.m_strCategory )
			{
				case PerformCategory_RarityOver:	SafeAddDictionary( m_dicAchieveRarityOver	, gameCenterId, 0, qp ); break;
				case PerformCategory_Gold: 			SafeAddDictionary( m_dicAchieveGold			, gameCenterId, 0, qp ); break;
				case "ConsecutiveSpins": 		SafeAddDictionary( m_dicAchieveSpins 		, gameCenterId, 0, qp ); break;
				case PerformCategory_Item:			SafeAddDictionary( m_dicAchieveItem			, gameCenterId, 0, qp ); break;
				case PerformCategory_Stun:			SafeAddDictionary( m_dicAchieveStun			, gameCenterId, 0, qp ); break;
				case PerformCategory_Jerking:		SafeAddDictionary( m_dicAchieveJerking		, gameCenterId, 0, qp ); break;
				case PerformCategory_FishTank:		SafeAddDictionary( m_dicAchieveFishTank		, gameCenterId, 0, qp ); break;
				case "Lv":		SafeAddDictionary( m_dicAchievePlayerLv		, gameCenterId, 0, qp ); break;
				default:
				{
					if ( D.L )
					{
						Debug.Log( "No found. id : " + gameCenterId );
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// 서버에서 값을 받아와 dic작업
	/// </summary>
	/// <param name="id"></param>
	/// <param name="progress"></param>
	public static void AddAchievementFromServer( string id, float progress )
	{
		// Unknown ids are logged and ignored, leaving the dictionaries as they were.
		AchievementData data 		= GameData.GetAchievement( id );

		if ( null == data )
		{
			if (D.L) { Debug.LogWarning( "data null. id : " + id ); }
			return;
		}

		AchievementDataAndParam qp 	= new AchievementDataAndParam( data, progress );
		
		// Progress of 100 or more marks a finished achievement, so it is neither added nor updated
		// here; an entry already loaded locally for that id is left untouched.
		if ( progress >= 100f )
		{
			// 이미 완료한 업적이다.
			return;
		}
		
		// Here the key is the id passed in, while the local load keys by Google Play id, so server
		// progress only merges into a local entry when the two strings are equal.
		string gameCenterId = id;
		switch( data.m_strCategory )
		{
			case PerformCategory_RarityOver:	SafeAddDictionary( m_dicAchieveRarityOver	, gameCenterId, progress, qp ); break;
			case PerformCategory_Gold: 			SafeAddDictionary( m_dicAchieveGold			, gameCenterId, progress, qp ); break;
			case "ConsecutiveSpins": 		SafeAddDictionary( m_dicAchieveSpins 		, gameCenterId, progress, qp ); break;
			case PerformCategory_Item:			SafeAddDictionary( m_dicAchieveItem			, gameCenterId, progress, qp ); break;
			case PerformCategory_Stun:			SafeAddDictionary( m_dicAchieveStun			, gameCenterId, progress, qp ); break;
			case PerformCategory_Jerking:		SafeAddDictionary( m_dicAchieveJerking		, gameCenterId, progress, qp ); break;
			case PerformCategory_FishTank:		SafeAddDictionary( m_dicAchieveFishTank		, gameCenterId, progress, qp ); break;
			// Level entries get progress 0 rather than the server value, so an existing level
			// entry has its m_fProgress reset to 0.
			case "Lv":		SafeAddDictionary( m_dicAchievePlayerLv		, gameCenterId, 0       , qp ); break;
			default:
			{
				if ( D.L )
				{
					Debug.LogError( "No found. id : " + id );
				}
			}
			break;
		}
	}
	
	public static int CheckFinishAchievement()
	{
		return 0;
	}
	
	/// <summary>
	/// 업적에 연결된 값을 반환한다.
	/// </summary>
	/// <param name="achieveId"></param>
	/// <returns></returns>
	public static int GetAchievementCount( string achieveId )
	{
		// Returns the live counter or flag that matches the achievement's category and target, as
		// an int. An unknown id returns 0.
		AchievementData data = GameData.GetAchievement( achieveId );
		if( null == data )
		{
			return 0;
		}
		string strId = data.m_strTarget;
		int changedID;
		// A non-numeric m_strTarget leaves changedID at 0, which sends each branch below to its
		// fallback case.
		int.TryParse( strId, out changedID );
		
		switch( data.m_strCategory )
		{
			// Target 4 reads the rare-or-better landing counter, and any other target reads the
			// total landing counter.
			case PerformCategory_RarityOver:
			{
				// 물고기 잡은거
				if ( 4 == changedID )
				// 레어 등급이상
				{
					// 뽑은 친구중에 레어 이상
					return UserInfo.PlayData.m_iAchieveLandingLv4FishX5000;
				}
				else
				{
					// 그냥 다잡은 친구
					return UserInfo.PlayData.m_iAchieveLandingFishX10000;
				}
			}
			// UpdateAchievementGold stores each gold milestone as its own target value, or 1 for
			// the million milestone, once it is earned. A match therefore returns the target
			// itself. Example: the target is 100000 and m_iAchieve100ThousandG is 100000, so the
			// result is 100000; with no match the current gold in m_iGold is returned.
			case PerformCategory_Gold:
			{
				// 골드모으기
				// 지금 보유한 골드로 체크할 수도 있지만
				// 다 쓰면?..
				
				// 가장 높이가진 친구로..
				if ( UserInfo.PlayData.m_iAchieve10ThousandG == data.m_iTargetParam )
				{
					return UserInfo.PlayData.m_iAchieve10ThousandG;
				}
				else if ( UserInfo.PlayData.m_iAchieve100ThousandG == data.m_iTargetParam )
				{
					return UserInfo.PlayData.m_iAchieve100ThousandG;
				}
				else if ( UserInfo.PlayData.m_iAchieveMillionG == 1 && data.m_iTargetParam == 1000000 )
				{
					return data.m_iTargetParam;
				}
				else if ( UserInfo.PlayData.m_iAchieve500ThousandG == data.m_iTargetParam )
				{
					return UserInfo.PlayData.m_iAchieve500ThousandG;
				}
				
				return UserInfo.Data.m_iGold;
			}
			// Target 9 reads the 9-cycle counter and 15 reads the 15-cycle counter; any other
			// target breaks out and returns 0.
			case "ConsecutiveSpins":
			{
				if ( 9 == changedID )
				{
					return UserInfo.PlayData.m_iAchieve9CycleX100;
				}
				else if ( 15 == changedID )
				{
					return UserInfo.PlayData.m_iAchieve15CycleX1000;
				}
			}
			break;
			// Item grades 3, 4 and 5 return 1 once their flag has been set by
			// UpdateAchievementItem; an unset flag or any other grade falls through to 0.
			case PerformCategory_Item:
			{
				// 격별 별 착용해보기
				if ( 3 == changedID )
				{
					// 스페셜
					if ( UserInfo.PlayData.m_bAchieveSetSpecialItem )
					{
						return 1;
					}
				}
				else if ( 4 == changedID )
				{
					if ( UserInfo.PlayData.m_bAchieveSetNamedItem )
					{
						// 네임드
						return 1;
					}
				}
				else if ( 5 == changedID )
				{
					// 유니크
					if ( UserInfo.PlayData.m_bAchieveSetLegendItem )
					{
						return 1;
					}
				}
			}
			break;
			// Returns the raw counter incremented by UpdateAchievementStun.
			case PerformCategory_Stun:
			{
				// 기절0
				// 현재 몇 %
				return UserInfo.PlayData.m_iAchieveActivePowerSkillX1000;
			}
			// Returns the raw counter incremented by UpdateAchievementJerking.
			case PerformCategory_Jerking:
			{
				return UserInfo.PlayData.m_iAchieveActiveJerkX1000;
			}
			// Compares the target with each map's boss id in order and returns that map's flag as
			// 1 or 0, so the first matching map decides the result. The target "all" returns the
			// total aquarium-put count, and an unmatched target breaks to 0.
			case PerformCategory_FishTank:
			{
				// 모든 보스게임 교체
				if ( strId == GameData.GetMapBossID( "M_0001_01" ) )
				{
					if ( UserInfo.PlayData.m_bPutWaikikiBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0001_02" ) )
				{
					if ( UserInfo.PlayData.m_bPutHanaumaBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0001_03" ) )
				{
					if ( UserInfo.PlayData.m_bPutLahainaBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0002_01" ) )
				{
					if ( UserInfo.PlayData.m_bPutLowerLakeBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0002_02" ) )
				{
					if ( UserInfo.PlayData.m_bPutBigIslandBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0002_03" ) )
				{
					if ( UserInfo.PlayData.m_bPutCristalBayBoss )
						{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0003_01" ) )
				{
					if ( UserInfo.PlayData.m_bPutChallengerDeepBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0003_02" ) )
				{
					if ( UserInfo.PlayData.m_bPutPhillippineSeaBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0003_03" ) )
				{
					if ( UserInfo.PlayData.m_bPutPacificOceanBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0004_01" ) )
				{
					if ( UserInfo.PlayData.m_bPutAmazonDeltaBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0004_02" ) )
				{
					if ( UserInfo.PlayData.m_bPutAmazonRiverBoss )
					{
						return 1;
					}
					return 0;
				}
				else if ( strId == GameData.GetMapBossID( "M_0004_03" ) )
				{
					if ( UserInfo.PlayData.m_bPutNegroBoss )
					{
						return 1;
					}
					return 0;
				}
				else
				if ( strId == "all" )
				{
					// 모두 교체 1000번이다.
					return UserInfo.PlayData.m_iAchievePutFishAquariumX1000;
				}
			}
			break;
			// Level achievements read the player's current level directly.
			case "Lv":
			{
				return UserInfo.Data.m_iLevel;
			}
			default:
			{
				if ( D.L )
				{
					Debug.Log( "No found. achievement id: " + achieveId );
				}
			}
			break;
		}
		// The result for categories whose branch breaks instead of returning, and for unknown
		// categories.
		return 0;
	}
	
	/// <summary>
	/// Sends the progress value to the platform's achievement service through the plugin, then
	/// saves the user data.
	/// </summary>
	public static void ReportAchievement( string strId, float fProgress )
	{
		PluginManager.Instance.GameCenter.ReportAchievementProgress( strId, fProgress );
		UserInfo.Save();
	}
	/// <summary>
	/// Highest level that UpdateAchievementLvUp accepts for a level milestone.
	/// </summary>
	private static  int m_maximumLv = 80;
	/// <summary>
	/// Counts one more landed fish, plus one more rare-or-better fish when the current fish
	/// qualifies. It then completes any rarity entry whose milestone equals the counter it tracks.
	/// TargetFishInfo.currentFish must be set before this call.
	/// </summary>
	public static void UpdateAchievementRarityOver()
	{
		int iTarget = 0;
		int iTargetParam = 0;
		int iTargetRarity = 0;
		string strTargetRarity = null;
		string strTarget = null;
		string strRarityCondition = null;
		List<string> showItems = new List<string>();
		// 별 물고기 횟수 중가
		UserInfo.PlayData.m_iAchieveLandingFishX10000++;
		if ( TargetFishInfo.currentFish.m_iRareRate >= (int)eRareType.Rare )
		{
			UserInfo.PlayData.m_iAchieveLandingLv4FishX5000++;
		}
		int index = 0;
		foreach( AchievementDataAndParam ap in m_dicAchieveRarityOver.Values )
		{
			strTarget			= ap.m_data.m_strTarget;
			strRarityCondition	= ap.m_data.m_strCondition;
			iTargetParam		= ap.m_data.m_iTargetParam;
			strTargetRarity		= ap.m_data.m_strTarget;
			
			int.TryParse( strTarget, out iTarget );
			int.TryParse( strTargetRarity, out iTargetRarity );
			
			bool bIsComplete = false;
			// A rare-or-better fish only checks entries with target 4, and a lesser fish only
			// checks the other entries. So a rare landing raises the total counter but cannot
			// complete a total-count entry in this call.
			if ( TargetFishInfo.currentFish.m_iRareRate >= (int)eRareType.Rare && 4 == iTargetRarity )
			{
				// Completion needs exact equality, so a milestone fires only on the call where the
				// counter reaches it. In this branch some pairs differ: target 500 completes when
				// the rare counter is 200, 5000 at 1000, and 10000 at 5000.
				if ( 10 == UserInfo.PlayData.m_iAchieveLandingLv4FishX5000 && 10 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 100 == UserInfo.PlayData.m_iAchieveLandingLv4FishX5000 && 100 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 200 == UserInfo.PlayData.m_iAchieveLandingLv4FishX5000 && 500 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 500 == UserInfo.PlayData.m_iAchieveLandingLv4FishX5000 && 1000 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 1000 == UserInfo.PlayData.m_iAchieveLandingLv4FishX5000 && 5000 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 5000 == UserInfo.PlayData.m_iAchieveLandingLv4FishX5000 && 10000 == iTargetParam  )
				{
					bIsComplete = true;
				}
			}
			else if ( TargetFishInfo.currentFish.m_iRareRate < (int)eRareType.Rare && 4 != iTargetRarity )
			{
				if ( 10 == UserInfo.PlayData.m_iAchieveLandingFishX10000 && 10 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 100 == UserInfo.PlayData.m_iAchieveLandingFishX10000 && 100 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 500 == UserInfo.PlayData.m_iAchieveLandingFishX10000 && 500 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 1000 == UserInfo.PlayData.m_iAchieveLandingFishX10000 && 1000 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 5000 == UserInfo.PlayData.m_iAchieveLandingFishX10000 && 5000 == iTargetParam  )
				{
					bIsComplete = true;
				}
				else if ( 10000 == UserInfo.PlayData.m_iAchieveLandingFishX10000 && 10000 == iTargetParam  )
				{
					bIsComplete = true;
				}
			}
		
			// The notice and removal happen only when the entry has a Google Play id or the build
			// is a Samsung one. The notice uses the localization key "<m_strID>_BE" as both its
			// text source and its recent-list id.
			if ( bIsComplete )
			{
				// 완료종 메세지 띄우기
				string gameCenterId = null;
				gameCenterId = ap.m_data.m_strGooglePlayID;
				if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
				{
					string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
					SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );

					showItems.Add( ap.m_data.m_strID );
				}
				bIsComplete = false;
			}
			
			++index;
		}
		
		// Ids are gathered during the loop and removed afterwards, because removing from a
		// Dictionary while enumerating its Values throws InvalidOperationException.
		foreach( string id in showItems )
		{
			m_dicAchieveRarityOver.Remove( id );
		}
	}

	/// <summary>
	/// Completes a level entry only when the current level is a multiple of 10 between 0 and
	/// m_maximumLv and equals the entry's target. Example: at level 30 a target of 30 completes,
	/// while level 35 completes nothing.
	/// </summary>
	public static void UpdateAchievementLvUp()
	{
		int iTargetParam = 0;
		string strTargetRarity = null;
		string strTarget = null;
		string strRarityCondition = null;
		List<string> showItems = new List<string>();

		int index = 0;
		foreach( AchievementDataAndParam ap in m_dicAchievePlayerLv.Values )
		{
			strTarget			= ap.m_data.m_strTarget;
			strRarityCondition	= ap.m_data.m_strCondition;
			iTargetParam= ap.m_data.m_iTargetParam;
			
			bool bIsComplete = false;
			if(UserInfo.Data.m_iLevel % 10 == 0 && UserInfo.Data.m_iLevel >= 0 && UserInfo.Data.m_iLevel <= m_maximumLv 
			   && iTargetParam == UserInfo.Data.m_iLevel)
				bIsComplete = true;
			
			if ( bIsComplete )
			{
				// 완료종 메세지 띄우기
				string gameCenterId = null;
				gameCenterId = ap.m_data.m_strGooglePlayID;

				if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
				{
					string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
					SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );
					
					showItems.Add( ap.m_data.m_strID );
					bIsComplete = false;
				}
			}
			
			++index;
		}
		
		foreach( string id in showItems )
		{
			m_dicAchievePlayerLv.Remove( id );
		}
	}
	
	/// <summary>
	/// Each gold milestone is recorded in PlayData as its target value, or as 1 for the million, so
	/// it fires only once. Example: earning 150000 completes both the 10000 entry and the 100000
	/// entry if neither was set yet. The record is written before the id check below, so a skipped
	/// notice still marks the milestone.
	/// </summary>
	public static void UpdateAchievementGold(int iEarnGold)
	{
		int iTargetParam = 0;
		string strTarget = null;
		string strRarityCondition = null;
		List<string> showItems = new List<string>();

		int index = 0;
		foreach( AchievementDataAndParam ap in m_dicAchieveGold.Values )
		{
			strTarget			= ap.m_data.m_strTarget;
			strRarityCondition	= ap.m_data.m_strCondition;
			iTargetParam		= ap.m_data.m_iTargetParam;
			
			bool bIsComplete = false;
			if ( UserInfo.PlayData.m_iAchieve10ThousandG != 10000 && 
			     iEarnGold >= 10000 && 
			     iTargetParam == 10000  )
			{
				UserInfo.PlayData.m_iAchieve10ThousandG = 10000;
				bIsComplete = true;
			}
			else if ( UserInfo.PlayData.m_iAchieve100ThousandG != 100000 && 
			     iEarnGold >= 100000 && 
			     iTargetParam == 100000  )
			{
				UserInfo.PlayData.m_iAchieve100ThousandG = 100000;
				bIsComplete = true;
			}
			else if ( UserInfo.PlayData.m_iAchieve500ThousandG != 500000 && 
			     iEarnGold >= 500000 && 
			     iTargetParam == 500000 )
			{
				UserInfo.PlayData.m_iAchieve500ThousandG = 500000;
				bIsComplete = true;
			}
			else if ( UserInfo.PlayData.m_iAchieveMillionG != 1 && 
			     iEarnGold >= 1000000 && 
			     iTargetParam == 1000000 )
			{
				UserInfo.PlayData.m_iAchieveMillionG = 1;
				bIsComplete = true;
			}
		
		
			if ( bIsComplete )
			{
				// 완료종 메세지 띄우기
				string gameCenterId = null;
				gameCenterId = ap.m_data.m_strGooglePlayID;
				if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
				{
					string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
					SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );
					if( D.L )
					{
						Debug.Log("check achievement gamecenter id :" + gameCenterId );
					}
					showItems.Add( ap.m_data.m_strID );
				}
				bIsComplete = false;
			}
			
			++index;
		}
		
		foreach( string id in showItems )
		{
			m_dicAchieveRarityOver.Remove( id );
		}
	}
	
	/// <summary>
	/// Takes the grade of the given item from GameData. Grades 3, 4 and 5 each set their PlayData
	/// flag on the first match, so later items of the same grade do not complete again.
	/// </summary>
	public static void UpdateAchievementItem( string strItemID )
	{
		int iTargetGrade = 0;
		int iTargetParam = 0;
		string strTarget = null;
		string strCondition = null;
		string strTargetGrade = null;
		List<string> showItems = new List<string>();

		int changeGrade = GameData.GetGrade( strItemID );
		
		int index = 0;
		foreach( AchievementDataAndParam ap in m_dicAchieveItem.Values )
		{
			strTarget			= ap.m_data.m_strTarget;			// grade
			strCondition		= ap.m_data.m_strCondition;
			iTargetParam		= ap.m_data.m_iTargetParam;
			strTargetGrade		= ap.m_data.m_strTarget;
			
			int.TryParse( strTargetGrade, out iTargetGrade );
			bool bIsComplete = false;
			if ( changeGrade == iTargetGrade && 3 == iTargetGrade && !UserInfo.PlayData.m_bAchieveSetSpecialItem )
			{
				UserInfo.PlayData.m_bAchieveSetSpecialItem = true;
				bIsComplete = true;
			}
			else if ( changeGrade == iTargetGrade && 4 == iTargetGrade && !UserInfo.PlayData.m_bAchieveSetNamedItem )
			{
				UserInfo.PlayData.m_bAchieveSetNamedItem = true;
				bIsComplete = true;
			}
			else if ( changeGrade == iTargetGrade && 5 == iTargetGrade && !UserInfo.PlayData.m_bAchieveSetLegendItem )
			{
				UserInfo.PlayData.m_bAchieveSetLegendItem = true;
				bIsComplete = true;
			}
		
		
			if ( bIsComplete )
			{
				// 완료종 메세지 띄우기
				string gameCenterId = null;
				gameCenterId = ap.m_data.m_strGooglePlayID;
				if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
				{
					string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
					SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );
					if( D.L )
					{
						Debug.Log("check achievement gamecenter id :" + gameCenterId );
					}
					
					showItems.Add( ap.m_data.m_strID );
					bIsComplete = false;
				}
			}
			
			++index;
		}
		
		foreach( string id in showItems )
		{
			m_dicAchieveRarityOver.Remove( id );
		}
	}
	
	/// <summary>
	/// Counts one more fish placed in the aquarium, then checks two rules per entry. The put count
	/// must exactly equal a milestone of 10, 50, 100, 500 or 1000. Or the entry names the current
	/// fish, and the current map's boss flag is still unset.
	/// </summary>
	public static void UpdateAchievementAddAquaFish()
	{
		string strFishId = TargetFishInfo.currentFish.m_strID;
		int iTargetParam = 0;
		string strRarityCondition = null;
		string strTarget = null;
		List<string> showItems = new List<string>();

		// 물고기 교체 횟수 증가
		UserInfo.PlayData.m_iAchievePutFishAquariumX1000++;
		
		int index = 0;
		foreach( AchievementDataAndParam ap in m_dicAchieveFishTank.Values )
		{
			strRarityCondition	= ap.m_data.m_strCondition;
			iTargetParam		= ap.m_data.m_iTargetParam;
			strTarget			= ap.m_data.m_strTarget;
			
			bool bIsComplete = false;
			if ( 10 == UserInfo.PlayData.m_iAchievePutFishAquariumX1000 && 10 == iTargetParam  )
			{
				bIsComplete = true;
			}
			else if ( 50 == UserInfo.PlayData.m_iAchievePutFishAquariumX1000 && 50 == iTargetParam  )
			{
				bIsComplete = true;
			}
			else if ( 100 == UserInfo.PlayData.m_iAchievePutFishAquariumX1000 && 100 == iTargetParam  )
			{
				bIsComplete = true;
			}
			else if ( 500 == UserInfo.PlayData.m_iAchievePutFishAquariumX1000 && 500 == iTargetParam  )
			{
				bIsComplete = true;
			}
			else if ( 1000 == UserInfo.PlayData.m_iAchievePutFishAquariumX1000 && 1000 == iTargetParam  )
			{
				bIsComplete = true;
			}

			// Entries targeting "all" are count milestones only. The others compare the current
			// map id without regard to case and set that map's flag together with bIsComplete in
			// one assignment.
			if ( "all" != strTarget && TargetFishInfo.currentFish.m_strID == strTarget )
			{
				// 모두 교체해보기
				if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0001_01", true ) 
				     && !UserInfo.PlayData.m_bPutWaikikiBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutWaikikiBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0001_02", true ) 
				          && !UserInfo.PlayData.m_bPutHanaumaBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutHanaumaBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0001_03", true ) 
				          && !UserInfo.PlayData.m_bPutLahainaBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutLahainaBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0002_01", true ) 
				          && !UserInfo.PlayData.m_bPutLowerLakeBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutLowerLakeBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0002_02", true ) 
				          && !UserInfo.PlayData.m_bPutBigIslandBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutBigIslandBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0002_03", true ) 
				          && !UserInfo.PlayData.m_bPutCristalBayBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutCristalBayBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0003_01", true ) 
				          && !UserInfo.PlayData.m_bPutChallengerDeepBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutChallengerDeepBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0003_02", true ) 
				          && !UserInfo.PlayData.m_bPutPhillippineSeaBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutPhillippineSeaBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0003_03", true ) 
				          && !UserInfo.PlayData.m_bPutPacificOceanBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutPacificOceanBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0004_01", true ) 
				          && !UserInfo.PlayData.m_bPutAmazonDeltaBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutAmazonDeltaBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0004_02", true ) 
				          && !UserInfo.PlayData.m_bPutAmazonRiverBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutAmazonRiverBoss = true;
				}
				else if ( 0 == string.Compare( MapInfo.currentMap.m_strID, "M_0004_03", true ) 
				          && !UserInfo.PlayData.m_bPutNegroBoss )
				{
					bIsComplete = UserInfo.PlayData.m_bPutNegroBoss = true;
				}
			}
			if ( bIsComplete )
			{
				// 완료종 메세지 띄우기
				string gameCenterId = null;
				gameCenterId = ap.m_data.m_strGooglePlayID;
				if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
				{
					string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
					SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );
					if( D.L )
					{
						Debug.Log("check achievement gamecenter id :" + gameCenterId );
					}
					
					showItems.Add( ap.m_data.m_strID );
					bIsComplete = false;
				}
			}
			
			++index;
		}
		
		foreach( string id in showItems )
		{
			m_dicAchieveRarityOver.Remove( id );
		}
	}
	
	public static void	UpdateAchievementSkills()
	{
	}
	
	/// <summary>
	/// Does nothing until the in-game tutorial is over. i_Target 2 counts a 9-cycle and 3 counts a
	/// 15-cycle. Each entry's own target then has to match the kind of cycle just counted. Example:
	/// with i_Target 2 and the 9-cycle counter reaching 10, an entry with target "9" and param 10
	/// completes.
	/// </summary>
	public static void	UpdateAchievementSpins( int i_Target)
	{
		if ( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd )
		{
			// 9루프 횟수 증가
			if ( 2 == (int)i_Target )
			{
				UserInfo.PlayData.m_iAchieve9CycleX100++;
			}
			if ( 3 == (int)i_Target )
			{
				UserInfo.PlayData.m_iAchieve15CycleX1000++;
			}

			int				iTarget = (int)i_Target;	// 9 or 15
			int				iTargetParam = 0;
			string			strTarget = null;
			string			strRarityCondition = null;
			List<string> showItems = new List<string>();
			int index = 0;

			int getComboCheckIdx = 0;

			foreach( AchievementDataAndParam ap in m_dicAchieveSpins.Values )
			{
				strTarget			= ap.m_data.m_strTarget;
				strRarityCondition	= ap.m_data.m_strCondition;
				iTargetParam		= ap.m_data.m_iTargetParam;
				
				bool bIsComplete = false;
				
				// iTarget is overwritten here by each entry's parsed target, replacing the value
				// taken from i_Target; a non-numeric target gives 0 and matches no branch.
				int.TryParse(strTarget, out iTarget);
				getComboCheckIdx = UserInfo.GetSpinComboCheckIdx(iTarget);
				
				if ((9 == iTarget) && (10 == iTargetParam) && ((int)i_Target == 2)  ) // 9루프 10회
				{
					if ( iTargetParam == UserInfo.PlayData.m_iAchieve9CycleX100  )
					{
						bIsComplete = true;
					}
				}
				else if ( (9 == iTarget) && ( 100 == iTargetParam )  && ((int)i_Target == 2)  ) // 9루프 100회
				{
					if ( iTargetParam == UserInfo.PlayData.m_iAchieve9CycleX100  )
					{
						bIsComplete = true;
					}
				}
				else if ( (15 == iTarget) && ( 100 == iTargetParam )  && ((int)i_Target == 3))
				{
					if ( iTargetParam == UserInfo.PlayData.m_iAchieve15CycleX1000  )
					{
						bIsComplete = true;
					}
				}
				else if ( (15 == iTarget) && ( 500 == iTargetParam )  && ((int)i_Target == 3)  ) // 15루프 500회
				{
					if ( iTargetParam == UserInfo.PlayData.m_iAchieve15CycleX1000  )
					{
						bIsComplete = true;
					}
				}
				else if ( (15 == iTarget) && (1000 == iTargetParam) && ((int)i_Target == 3)  ) // 15루프 1000회
				{
					if ( iTargetParam == UserInfo.PlayData.m_iAchieve15CycleX1000  )
					{
						bIsComplete = true;
					}
				}
				
				if ( bIsComplete )
				{
					// 완료종 메세지 띄우기
					string gameCenterId = null;
					gameCenterId = ap.m_data.m_strGooglePlayID;
					if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
					{
						string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
						SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );
						if( D.L )
						{
							Debug.Log("check achievement gamecenter id :" + gameCenterId );
						}
						showItems.Add( ap.m_data.m_strID );
						bIsComplete = false;
					}
				}
				
				++index;
			}
			
			foreach( string id in showItems )
			{
				m_dicAchieveSpins.Remove( id );
			}
		}
	}
	
	/// <summary>
	/// Counts a stun only after the tutorial has ended, and completes entries whose param of 1, 10,
	/// 100, 500 or 1000 equals the new count exactly.
	/// </summary>
	public static void	UpdateAchievementStun()
	{
		if ( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd )
		{
			int iTarget = 0;
			int iTargetParam = 0;
			string strTarget = null;
			string strCondition = null;
			List<string> showItems = new List<string>();

			// 기절 카운트 증가 ( 강제로 하는 기절 제외 )
			UserInfo.PlayData.m_iAchieveActivePowerSkillX1000++;
			
			int index = 0;
			foreach( AchievementDataAndParam ap in m_dicAchieveStun.Values )
			{
				strTarget			= ap.m_data.m_strTarget;
				strCondition	= ap.m_data.m_strCondition;
				iTargetParam		= ap.m_data.m_iTargetParam;
				
				bool bIsComplete = false;
				int.TryParse( strTarget, out iTarget );

				if ( 1 == iTargetParam && 1 == UserInfo.PlayData.m_iAchieveActivePowerSkillX1000 )
				{
					bIsComplete = true;
				}
				else if ( 10 == iTargetParam && 10 == UserInfo.PlayData.m_iAchieveActivePowerSkillX1000 )
				{
					bIsComplete = true;
				}
				else if ( 100 == iTargetParam && 100 == UserInfo.PlayData.m_iAchieveActivePowerSkillX1000 )
				{
					bIsComplete = true;
				}
				else if ( 500 == iTargetParam && 500 == UserInfo.PlayData.m_iAchieveActivePowerSkillX1000 )
				{
					bIsComplete = true;
				}
				else if ( 1000 == iTargetParam && 1000 == UserInfo.PlayData.m_iAchieveActivePowerSkillX1000 )
				{
					bIsComplete = true;
				}

				if ( bIsComplete )
				{
					// 완료종 메세지 띄우기
					string gameCenterId = null;
					gameCenterId = ap.m_data.m_strGooglePlayID;
					if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
					{
						string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
						SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );
						if( D.L )
						{
							Debug.Log("check achievement gamecenter id :" + gameCenterId );
						}
						
						showItems.Add( ap.m_data.m_strID );
						bIsComplete = false;
					}
				}
				
				++index;
			}
			
			foreach( string id in showItems )
			{
				m_dicAchieveRarityOver.Remove( id );
			}
		}
	}
	
	
	/// <summary>
	/// Same flow as UpdateAchievementStun but for the jerk counter: counted only after the
	/// tutorial, with milestones 1, 10, 100, 500 and 1000 matched exactly.
	/// </summary>
	public static void	UpdateAchievementJerking()
	{
		if ( UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd )
		{
			int iTarget = 0;
			int iTargetParam = 0;
			string strTarget = null;
			string strCondition = null;
			List<string> showItems = new List<string>();
			
			UserInfo.PlayData.m_iAchieveActiveJerkX1000++;
			
			int index = 0;
			foreach( AchievementDataAndParam ap in m_dicAchieveJerking.Values )
			{
				strTarget			= ap.m_data.m_strTarget;
				strCondition	= ap.m_data.m_strCondition;
				iTargetParam		= ap.m_data.m_iTargetParam;
				
				bool bIsComplete = false;
				int.TryParse( strTarget, out iTarget );

				if ( 1 == iTargetParam && 1 == UserInfo.PlayData.m_iAchieveActiveJerkX1000 )
				{
					bIsComplete = true;
				}
				else if ( 10 == iTargetParam && 10 == UserInfo.PlayData.m_iAchieveActiveJerkX1000 )
				{
					bIsComplete = true;
				}
				else if ( 100 == iTargetParam && 100 == UserInfo.PlayData.m_iAchieveActiveJerkX1000 )
				{
					bIsComplete = true;
				}
				else if ( 500 == iTargetParam && 500 == UserInfo.PlayData.m_iAchieveActiveJerkX1000 )
				{
					bIsComplete = true;
				}
				else if ( 1000 == iTargetParam && 1000 == UserInfo.PlayData.m_iAchieveActiveJerkX1000 )
				{
					bIsComplete = true;
				}
				
				if ( D.L )
				{
					Debug.Log("ap.m_data.m_strGameCenterID id :" + ap.m_data.m_strGameCenterID );
				}
				if ( bIsComplete )
				{
					// 완료종 메세지 띄우기
					string gameCenterId = null;
					gameCenterId = ap.m_data.m_strGooglePlayID;
					if ( D.L )
					{
						Debug.Log("strGameCenterId id :" + gameCenterId );
					}
					if ( gameCenterId != null || PluginCommonSetting.IsSamsung )
					{
						string strClearMent = Localization.Get( ap.m_data.m_strID + "_BE" );
						SendAchieveMsg( false, strClearMent, ap.m_data.m_strID + "_BE" );
						if( D.L )
						{
							Debug.Log("check achievement gamecenter id :" + gameCenterId );
						}
						
						showItems.Add( ap.m_data.m_strID );
						bIsComplete = false;
					}
				}
				
				++index;
			}
			
			foreach( string id in showItems )
			{
				m_dicAchieveRarityOver.Remove( id );
			}
		}
	}

	/// <summary>
	/// Returns the GameData list itself when it has rows, and null when it is empty, so callers
	/// must check for null as IsNewAchieve does.
	/// </summary>
	public static List< AchievementData > GetAchievementListData()
	{
		if( GameData.ListAchievement.Count > 0 )
		{
			return GameData.ListAchievement;
		}
		else
		{
			if ( D.L ) { Debug.LogError( "ListAchievement null" ); }
		}
		return null;
	}
	/// <summary>
	/// Acts only for completion notices (b_nowProgress false). It adds the id to the recent list
	/// first, then shows the panel in game unless the shop popup is open, so the recent list is
	/// updated even when the panel is held back.
	/// </summary>
	public static void SendAchieveMsg( bool b_nowProgress, string str_AchieveTitle, string achieveId )
	{
		if ( b_nowProgress == false )
		{
			AchieveSendMsg	tempSend	= new AchieveSendMsg();
				tempSend.m_bProgress			= b_nowProgress;
				tempSend.m_strAchieveTitle		= str_AchieveTitle;
				tempSend.m_strAchieveProgressCnt = string.Empty;
			
			if ( b_nowProgress == false )
			{
				// 성공했으면 최근 성공한 항목에 넣어준다.
				PopupAchievementCamera.AddResentlyAchieveText( achieveId );
			}
			
			if ( UnityScene.IsInGame )
			{
				// 샵 광고창이 열려있으면 업적 알림 처리하지 않는다. 
				if( null != PopupShopV7Camera.Instance && true == PopupShopV7Camera.Instance.IsShow)
				{
					return;
				}
				m_InGameProc.m_AchieveMsgObject.BringAchievePanel( tempSend );
			}
		}
	}

	/// <summary>
	/// Variant that carries a progress count text. It shows the panel in game without checking the
	/// shop popup, and records the id in the recent list after the panel.
	/// </summary>
	public static void SendAchieveMsg( bool b_nowProgress, string str_AchieveTitle, string str_AchieveProgressCnt, string achieveId )
	{
		if ( b_nowProgress == false )
		{
			AchieveSendMsg	tempSend	= new AchieveSendMsg();
				tempSend.m_bProgress			= b_nowProgress;
				tempSend.m_strAchieveTitle		= str_AchieveTitle;
				tempSend.m_strAchieveProgressCnt = str_AchieveProgressCnt;
			
			if ( UnityScene.IsInGame )
			{
				m_InGameProc.m_AchieveMsgObject.BringAchievePanel( tempSend );
			}
			
			if ( b_nowProgress == false )
			{
				// 성공했으면 최근 성공한 항목에 넣어준다.
				PopupAchievementCamera.AddResentlyAchieveText( achieveId );
			}
		}
	}
	
	/// <summary>
	/// Stores the camera name that GetOldCameraName returns later.
	/// </summary>
	public static void SetOldCamera( string oldCamera )
	{
		m_beforeStateCamera = oldCamera;
	}
	/// <summary>
	/// Falls back to an empty string, logging an error, when no camera name has been stored.
	/// </summary>
	public static string GetOldCameraName()
	{
		if ( m_beforeStateCamera != null )
		{
			return m_beforeStateCamera;
		}
		else
		{
			if ( D.L ) { Debug.LogError( "no camera object" ); }
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Handles a reward response: it stops when CheckError reports a failure, and otherwise saves
	/// the user data at once.
	/// </summary>
	private static void	Delegate_ResAchieveComplete( FishingResEventReward res )
	{
		if ( !CheckError( res ) )
		{
			return; 
		}
		
		if ( D.L ) { Debug.Log( res 
			+ " success"
			); 
		}

		UserInfo.SaveNow();
	}
	
	/// <summary>
	/// Returns true only when the response is not a failure. A purchase-conversion failure opens
	/// the cash shop, and any other failure shows the error popup and saves; both of those return
	/// false.
	/// </summary>
	static private bool	CheckError( FishingResEventReward res )
	{
		// 오류라면
		if ( true == res.IsReturnFail )
		{
			//오류처리
			if( res.IsReturn( FishingFailType.ConversionFaildPurchaseFail ) )
			{
				PopupCashV2Camera popup = PopupCashV2Camera.InstantiateCashShop();
				popup.m_delegateClose = () => {
				};
				popup.Show();
				return false;
			}
			else // 진짜 오류다
			{
				ShowFaildPopup();
				UserInfo.Save();

				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Builds the generic popup with localized failure and confirm keys; its command handler only
	/// hides it.
	/// </summary>
	private static void ShowFaildPopup()
	{
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = delegate(PopupCamera p) {
		};
		popup.m_delegateCommand = DelegatePopupCommand;
		popup.m_textContents.LocalizedText = "#QuestCompleteWaitFail";
		popup.m_buttonYes.LocalizedText = "#Error_Done";
		popup.Show();
	}
	
	
	static private void DelegatePopupCommand( PopupCamera popup, bool yes )
	{
		popup.Hide();
	}
	
	/// <summary>
	/// Result of the last IsNewAchieve scan; SetNewAchieveState can overwrite it directly.
	/// </summary>
	static bool		m_bNewAchieve		= false;
	/// <summary>
	/// Returns true at the first achievement whose current count equals its target, that is not
	/// listed in m_listAchievementComplete (matched without regard to case) and that has a nonzero
	/// reward count. Example: target 30 with level 30 and a reward of 3 is new, but at level 31 the
	/// count no longer equals 30 and the row is skipped.
	/// </summary>
	public static bool IsNewAchieve()
	{
		List<AchievementData> temp = GetAchievementListData();
		if ( null == temp )
		{
			return false;
		}
		for( int index = 0; index < temp.Count; ++index )
		{
			if( temp[index].m_iTargetParam == GetAchievementCount(temp[index].m_strGooglePlayID) )
			{
				m_bNewAchieve = true;
				if ( D.L ) { Debug.Log("id : " + GameData.ListAchievement[index].m_strID + 
					" param : " + GameData.ListAchievement[index].m_iTargetParam + 
					" count : " + GetAchievementCount(GameData.ListAchievement[index].m_strGooglePlayID)); }
				
				if ( D.L ) { Debug.Log("rewardItem : " + GameData.ListAchievement[index].m_strRewardItemID); }

				foreach(FishingKeyValue tempKey in UserInfo.Data.m_listAchievementComplete )
				{
					if (String.Compare( tempKey.m_strID, temp[index].m_strID, true) == 0 )
					{
						m_bNewAchieve = false;
					}
				}

				if( temp[index].m_iRewardItemCnt == 0 )
				{
					m_bNewAchieve = false;
				}

				if(m_bNewAchieve)
				{
					return m_bNewAchieve;
				}
			}
		}
		return false;
	}
	public static void SetNewAchieveState(bool bState)
	{
		m_bNewAchieve = bState;
	}
}
