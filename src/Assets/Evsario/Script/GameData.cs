/*
 * Holds the game's static tables (fish, gear, maps, quests, achievements, aquariums, gacha,
 * upgrades, levels) as paired dictionaries and lists, fills them in LoadGameDataFromJson, and
 * answers lookups, type checks and derived numbers from them. The data comes from the bundled
 * Resources file or from patch text passed through PhpManager.DecryptTextStr. All state is static
 * and shared: each load clears and refills the tables, attaches child rows (box contents, gacha
 * items, battle rewards) to parents loaded just before, builds one quest chain per map, and
 * finally runs GameDataLoadSecond.Proc over several tables. Lookups must run after a load; most
 * getters log and return null, 0 or an empty string for an unknown id. Rod options travel as
 * strings of two-character keys plus upgrade numbers, each ended by '/', and are parsed into
 * RodOptionValue lists that feed names and equipment stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
	/// <summary>
	/// Currency and experience ids. IsGold, IsCash, IsEnergy and MakeInBoxDesc compare against
	/// these with exact, case-sensitive equality.
	/// </summary>
	public const string ENERGY_ID = "Ie_9996_01";
	public const string GOLD_ID = "Ie_9998_01";
	public const string CASH_ID = "Ie_9999_01";
	public const string EXP_ID = "Ie_9997_01";
	public const string NORMAL_TICKET_ID = "Ie_0001_01";
	public const string GOLD_TICKET_ID = "Ie_0002_01";
	public const string CASH_TICKET_ID = "Ie_0003_01";
	/// <summary>
	/// Default gear ids. IsConsumable and IsOverlap return false for each of them before any table
	/// lookup.
	/// </summary>
	public const string DEFAULT_ROD_ID = "Ro_0001_01";
	public const string DEFAULT_LINE_ID = "Li_0001_01";
	public const string DEFAULT_LURE_ID = "Ba_0001_01";
	public const string DEFAULT_REEL_ID = "Re_0001_01";
	public const long DEFAULT_ROD_UID = -1L;
	public const long DEFAULT_LINE_UID = -2L;
	public const long DEFAULT_LURE_UID = -3L;
	public const long DEFAULT_REEL_UID = -4L;
	/// <summary>
	/// The empty booster is not in LIST_BOOSTER_ID, so IsBooster returns false for it.
	/// GetEtcIconPath returns a fixed icon path for it before looking up the etc table.
	/// </summary>
	public const string EMPTY_BOOSTER_ID = "bs_0000_01";
	public const string EXP_BOOSTER_ID = "bs_0001_01";
	public const string GOLD_BOOSTER_ID = "bs_0002_01";
	public const string RARE_BOOSTER_ID = "bs_0003_01";
	public const string DAMAGE_BOOSTER_ID = "bs_0004_01";
	public const string SIZE_BOOSTER_ID = "bs_0005_01";
	public const string STUN_BOOSTER_ID = "bs_0006_01";
	public const string RESET_RODOPTION_ID = "Ie_9001_01";

	private const int BOXTYPE_ALL = 1;
	private const int BOXTYPE_RANDOM = 2;

	/// <summary>
	/// Multiplier applied on top of the upgrade step bonus in all four upgrade price formulas.
	/// </summary>
	private const float K_UPGRADE_PRICE_MORE = 3.3f;

	/// <summary>
	/// Ids that IsKey accepts, compared ignoring case: the three ticket constants first, then
	/// twelve more literal ids.
	/// </summary>
	private static string[] LIST_KEY_ID =
	{
		GameData.NORMAL_TICKET_ID,
		GameData.GOLD_TICKET_ID,
		GameData.CASH_TICKET_ID,
		"Ie_2001_01",
		"Ie_2001_02",
		"Ie_2001_03",
		"Ie_2001_04",
		"Ie_2001_05",
		"Ie_2001_06",
		"Ie_2001_07",
		"Ie_2001_08",
		"Ie_2001_09",
		"Ie_2001_10",
		"Ie_2001_11",
		"Ie_2001_12"
	};

	/// <summary>
	/// Ids that IsBooster accepts, compared ignoring case; they repeat the six booster constants
	/// above.
	/// </summary>
	private static string[] LIST_BOOSTER_ID =
	{
		"bs_0001_01",
		"bs_0002_01",
		"bs_0003_01",
		"bs_0004_01",
		"bs_0005_01",
		"bs_0006_01"
	};

	public static int MaxRodShopStrength = 0;
	public static float MaxRodLength = 0.0f;
	public static int MaxBaitSize = 5;
	public static int MaxBaitRare = 5;
	public static int MaxLineTension = 0;
	public static float MaxLineLength = 0.0f;

	/// <summary>
	/// Each dictionary below indexes one table by id and mirrors a public list of the same rows.
	/// Both are cleared and refilled together on every load, so references taken before a reload
	/// point at the previous rows.
	/// </summary>
	private static Dictionary<string, FishData> dicFish = new Dictionary<string, FishData>();
	private static Dictionary<string, ItemBaitData> dicItemBait = new Dictionary<string, ItemBaitData>();
	private static Dictionary<string, ItemEtcData> dicItemEtc = new Dictionary<string, ItemEtcData>();
	private static Dictionary<string, ItemBoxData> dicItemBox = new Dictionary<string, ItemBoxData>();
	private static Dictionary<string, ItemRodData> dicItemRod = new Dictionary<string, ItemRodData>();
	private static Dictionary<string, ItemReelData> dicItemReel = new Dictionary<string, ItemReelData>();
	private static Dictionary<string, ItemLineData> dicItemLine = new Dictionary<string, ItemLineData>();
	private static Dictionary<string, MapData> dicMap = new Dictionary<string, MapData>();
	private static Dictionary<string, QuestData> dicQuest = new Dictionary<string, QuestData>();
	/// <summary>
	/// Main quests keyed by their m_strNextQuestID, so looking up a quest id returns the quest that
	/// leads into it.
	/// </summary>
	private static Dictionary<string, QuestData> dicQuestPrev = new Dictionary<string, QuestData>();
	/// <summary>
	/// For each map, the ordered chain of main quests built at load time by walking prev and next
	/// links.
	/// </summary>
	private static Dictionary<string, List<QuestData>> dicMapQuestList = new Dictionary<string, List<QuestData>>();
	private static Dictionary<string, AchievementData> dicAchievement = new Dictionary<string, AchievementData>();
	private static Dictionary<string, SocialFeed> dicSocialFeed = new Dictionary<string, SocialFeed>();
	private static Dictionary<string, AquariumData> dicAquarium = new Dictionary<string, AquariumData>();
	private static Dictionary<string, AquaFishData> dicAquaFish = new Dictionary<string, AquaFishData>();
	private static Dictionary<string, GachaData> dicGacha = new Dictionary<string, GachaData>();
	private static Dictionary<string, FishBookData> dicFishBook = new Dictionary<string, FishBookData>();
	private static Dictionary<string, BattleData> dicBattle = new Dictionary<string, BattleData>();
	/// <summary>
	/// For each fish id, the larger of the day and night maximum sizes from MapFishData; this is
	/// the denominator in GetFishGrade.
	/// </summary>
	private static Dictionary<string, float> dicFishMaxLen = new Dictionary<string, float>();
	public static Dictionary<int, UpgradeData> dicUpgrade = new Dictionary<int, UpgradeData>();

	/// <summary>
	/// Three daily quest buckets for quest types 11, 12 and 13, recreated on every load. The field
	/// is null until the first load, so daily quest calls made before loading throw.
	/// </summary>
	private static List<QuestData>[] ArrListDailyQuest = null;
	private static List<QuestData> ListCurrentDaily = new List<QuestData>();
	private static List<QuestData> ListMainQuest = new List<QuestData>();

	public static List<FishData> ListFish = new List<FishData>();
	public static List<ItemBaitData> ListItemBait = new List<ItemBaitData>();
	/// <summary>
	/// Lures and baits share one table, so this returns the same list object as ListItemBait.
	/// </summary>
	public static List<ItemBaitData> ListItemLure
	{
		get
		{
			return GameData.ListItemBait;
		}
	}
	public static List<ItemEtcData> ListItemEtc = new List<ItemEtcData>();
	public static List<ItemBoxData> ListItemBox = new List<ItemBoxData>();
	public static List<ItemRodData> ListItemRod = new List<ItemRodData>();
	public static List<ItemReelData> ListItemReel = new List<ItemReelData>();
	public static List<ItemLineData> ListItemLine = new List<ItemLineData>();
	public static List<MapData> ListMap = new List<MapData>();
	public static List<MapFishData> ListMapFish = new List<MapFishData>();
	public static List<QuestData> ListQuest = new List<QuestData>();
	public static List<AchievementData> ListAchievement = new List<AchievementData>();
	public static List<SocialFeed> ListSocialFeed = new List<SocialFeed>();
	public static List<LevelData> ListLevel = new List<LevelData>();
	public static List<AquariumData> ListAquarium = new List<AquariumData>();
	public static List<AquaFishData> ListAquaFish = new List<AquaFishData>();
	public static List<FishBookData> ListFishBook = new List<FishBookData>();
	public static List<RodOptionData> ListRodOption = new List<RodOptionData>();
	public static List<BattleData> ListBattleData = new List<BattleData>();
	private static List<DailyQuestResetData> ListDailyQuestRest = new List<DailyQuestResetData>();
	
	/// <summary>
	/// Only LoadDataFromPatch sets this. Once it is true, Load returns early, so a Resources load
	/// never replaces patched data; repeated Resources loads still run.
	/// </summary>
	private static bool Loaded = false;

	#region FishBook

	/// <summary>
	/// Every table getter here has the same shape: the dictionary indexer throws on a missing key
	/// (and on a null id), the catch logs the message, and the caller gets null.
	/// </summary>
	public static FishBookData GetFishBook(string id)
	{
		try
		{
			return GameData.dicFishBook[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetFishBook: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}

	#endregion

	#region BattleData

	public static BattleData GetBattleData(string fish_id)
	{
		try
		{
			return GameData.dicBattle[fish_id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetBattleData: key=" + fish_id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region FishData

	public static FishData GetFish(string id)
	{
		try
		{
			return GameData.dicFish[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetFish: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}

	/// <summary>
	/// Unlike GetFish, this checks ContainsKey first and returns 0 for an unknown fish instead of
	/// going through an exception.
	/// </summary>
	public static float GetFishMaxLength(string fish_id)
	{
		if (GameData.dicFishMaxLen.ContainsKey(fish_id))
		{
			return GameData.dicFishMaxLen[fish_id];
		}
		if (D.L)
		Debug.LogError("GetFishMaxLength: unknown fish_id=" + fish_id);
		return 0.0f;
	}

	private const int FishCategory_Shark = 1;

	private const int FishCategory_Marlin = 2;

	private const int FishCategory_Tuna = 3;

	private const int FishCategory_Etc = 4;

	private const int FishCategory_Special = 6;

	private const int FishCategory_Boss = 7;

	/// <summary>
	/// The grade comes from length divided by the fish's recorded maximum. For example, max 100 and
	/// length 120 give 1.2, which is above 1.10 and 1.17 but not above 1.27, so the result is
	/// FISH_GRADE_3. Any ratio above 1.62 falls through to grade 7.
	/// </summary>
	public static int GetFishGrade(FishingRecord data)
	{
		if (data == null)
		{
			if (D.L)
			Debug.LogError("GetFishGrade: data is null");
			return 0;
		}
		if (GameData.dicFishMaxLen.ContainsKey(data.m_strFishID) == false)
		{
			if (D.L)
			Debug.LogError("GetFishGrade: not exists fish=" + data.m_strFishID);
			return 0;
		}
		float maxLen = GameData.dicFishMaxLen[data.m_strFishID];

		// A zero maximum makes this infinity or NaN. Neither satisfies any comparison below, so
		// such a fish lands in the top grade.
		float levelValue = data.m_fFishLength / maxLen;
		
		if (levelValue <= 1.10f)
		{
			return (int)FISH_GRADE.FISH_GRADE_1;
		}
		else if (levelValue <= 1.17f)
		{
			return (int)FISH_GRADE.FISH_GRADE_2;
		}
		else if (levelValue <= 1.27f)
		{
			return (int)FISH_GRADE.FISH_GRADE_3;
		}
		else if (levelValue <= 1.42f)
		{
			return (int)FISH_GRADE.FISH_GRADE_4;
		}
		else if (levelValue <= 1.52f)
		{
			return (int)FISH_GRADE.FISH_GRADE_5;
		}
		else if (levelValue <= 1.62f)
		{
			return (int)FISH_GRADE.FISH_GRADE_6;
		}
		return (int)FISH_GRADE.FISH_GRADE_7;
	}

	/// <summary>
	/// The category helpers test whether m_arrCategory contains a fixed number. The literals match
	/// the FishCategory constants above (1 shark through 7 boss); no helper checks 5. A null fish
	/// is never in any category.
	/// </summary>
	public static bool IsSharkFish(FishData fish)
	{
		if (fish == null)
		{
			return false;
		}
		return fish.m_arrCategory.Contains((int)1);
	}

	public static bool IsMarlinFish(FishData fish)
	{
		if (fish == null)
		{
			return false;
		}
		return fish.m_arrCategory.Contains((int)2);
	}

	public static bool IsTunaFish(FishData fish)
	{
		if (fish == null)
		{
			return false;
		}
		return fish.m_arrCategory.Contains((int)3);
	}

	public static bool IsEtcFish(FishData fish)
	{
		if (fish == null)
		{
			return false;
		}
		return fish.m_arrCategory.Contains((int)4);
	}

	public static bool IsSpecialFish(FishData fish)
	{
		if (fish == null)
		{
			return false;
		}
		return fish.m_arrCategory.Contains((int)6);
	}

	public static bool IsBossFish(FishData fish)
	{
		if (fish == null)
		{
			return false;
		}
		return fish.m_arrCategory.Contains((int)7);
	}
	#endregion

	#region ItemBaitData

	/// <summary>
	/// Lures and baits share dicItemBait, so this is a plain alias.
	/// </summary>
	public static ItemBaitData GetItemLure(string id)
	{
		return GameData.GetItemBait(id);
	}

	public static ItemBaitData GetItemBait(string id)
	{
		try
		{
			return GameData.dicItemBait[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetItemBait: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region ItemEtcData

	public static ItemEtcData GetItemEtc(string id)
	{
		try
		{
			return GameData.dicItemEtc[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetItemEtc: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region ItemBoxData

	public static ItemBoxData GetItemBox(string id)
	{
		try
		{
			return GameData.dicItemBox[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetItemBox: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region ItemRodData

	public static ItemRodData GetItemRod(string id)
	{
		try
		{
			return GameData.dicItemRod[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetItemRod: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region ItemReelData

	public static ItemReelData GetItemReel(string id)
	{
		try
		{
			return GameData.dicItemReel[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetItemReel: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region ItemLineData

	public static ItemLineData GetItemLine(string id)
	{
		try
		{
			return GameData.dicItemLine[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetItemLine: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region MapData

	/// <summary>
	/// Returns the live ListMap, not a copy; changes made by a caller affect every other user.
	/// </summary>
	public static List<MapData> GetMapDataList()
	{
		return GameData.ListMap;
	}

	public static MapData GetMap(string id)
	{
		try
		{
			return GameData.dicMap[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetMap: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}

	/// <summary>
	/// Returns the map's m_strMainFishBookID, while GetMapBossID below returns m_strBossFishID.
	/// Both give an empty string for an unknown map.
	/// </summary>
	public static string GetMapBoosID(string map_id)
	{
		if (GameData.dicMap.ContainsKey(map_id) == false)
		{
			return string.Empty;
		}
		MapData map = GameData.dicMap[map_id];
		return map.m_strMainFishBookID;
	}

	public static string GetMapBossID(string map_id)
	{
		if (GameData.dicMap.ContainsKey(map_id) == false)
		{
			return string.Empty;
		}
		MapData map = GameData.dicMap[map_id];
		return map.m_strBossFishID;
	}
	#endregion

	#region RodOption

	public static List<RodOptionData> GetRodOption()
	{
		return GameData.ListRodOption;
	}

	/// <summary>
	/// Draws up to grade distinct options by weight from a copy of ListRodOption, leaving the
	/// shared list untouched. Each pick rolls in [0, sum of remaining ratios] and subtracts ratios
	/// in list order until the roll reaches zero or below. For example, ratios 1 and 3 with a roll
	/// of 2.5 leave 1.5 after the first and -1.5 after the second, so the second option wins and is
	/// removed before the next pick.
	/// </summary>
	public static string GetRandomRodOption(int grade)
	{
		List<RodOptionData> list = new List<RodOptionData>();
		foreach (RodOptionData data in GameData.ListRodOption)
		{
			list.Add(data);
		}

		// Each chosen option is written as its key, upgrade 0 and a '/'; two picks might give
		// "D_0/M10/", the format ParsingRodOption reads.
		string str = string.Empty;
		for (int i = 0; i < grade; ++i)
		{
			// Stops early once every option has been drawn, so a grade larger than the table
			// yields fewer segments.
			if (list.Count <= 0)
			{
				break;
			}
			float temp = 0.0f;
			foreach (RodOptionData data in list)
			{
				temp += data.m_fRatio;
			}
			float ratio = UnityEngine.Random.Range(0.0f, temp);
			foreach (RodOptionData data in list)
			{
				ratio -= data.m_fRatio;
				if (ratio > 0.0f)
				{
					continue;
				}
				str += data.m_strKey;
				str += "0/";
				// The removal inside the foreach is followed immediately by break, so enumeration
				// never continues over the changed list.
				list.Remove(data);
				break;
			}
		}
		return str;
	}

	/// <summary>
	/// Parses the options, raises every upgrade by one and writes the segments back in parsed
	/// order. For example, "D_0/M13/" becomes "D_1/M14/" if the sort keeps that order. Segments the
	/// parser dropped do not come back.
	/// </summary>
	public static string UpgradeRodOption(string options)
	{
		string str = string.Empty;
		List<RodOptionValue> list = GameData.ParsingRodOption(options);
		foreach (RodOptionValue data in list)
		{
			str += string.Format("{0}{1}/", data.key, data.upgrade + 1);
		}
		return str;
	}

	/// <summary>
	/// Reads segments ended by '/'. The first two characters are the key and the rest is the
	/// upgrade number, so "D_0/M13/" gives D_ at 0 and M1 at 3. Text after the last '/' is ignored,
	/// keys not in ListRodOption are dropped, and a null string yields an empty list.
	/// </summary>
	public static List<RodOptionValue> ParsingRodOption(string options)
	{
		List<RodOptionValue> list = new List<RodOptionValue>();
		if (options == null)
		{
			if (D.L)
			Debug.LogError("ParsingRodOption fail: options is null");
			return list;
		}
		int index = 0;
		string str = string.Empty;
		while (index < options.Length)
		{
			char c = options[index];
			++index;
			if (c != '/')
			{
				str += c;
				continue;
			}
			int num2 = -1;
			string subStr = UnityUtil.SafeSubstring(str, 0, 2);
			// On a failed parse TryParse sets num2 to 0, so an unreadable number counts as upgrade
			// 0. Only an explicit negative number causes the segment to be skipped.
			int.TryParse(UnityUtil.SafeSubstring(str, 2, 100), out num2);
			str = string.Empty;
			if (num2 < 0)
			{
				continue;
			}
			// The option's m_iOrder is copied so the sort below can order the list. Only the first
			// ListRodOption row with a matching key is used.
			foreach (RodOptionData data in GameData.ListRodOption)
			{
				if (data.m_strKey != subStr)
				{
					continue;
				}
				RodOptionValue tempData = new RodOptionValue();
				tempData.key = subStr;
				tempData.order = data.m_iOrder;
				tempData.upgrade = num2;
				list.Add(tempData);
				break;
			}
		}

		// After the sort, element 0 is the option LocalizationRodFirstName uses as the title.
		list.Sort(new Comparison<RodOptionValue>(RodOptionValue.Compare));

		return list;
	}

	/// <summary>
	/// Adds each parsed option's val to the matching field of info. For damage keys, is_rod chooses
	/// the rod or reel field; the U_, R_, B_, G_ and X_ keys always go to the shared fields. Values
	/// add up, so repeated keys, or separate calls for rod and reel, accumulate. Unknown keys only
	/// log a warning.
	/// </summary>
	public static void ParsingEquipOption(EquipAbilityInfo info, string option, bool is_rod)
	{
		List<RodOptionValue> list = GameData.ParsingRodOption(option);
		foreach (RodOptionValue optionData in list)
		{
			string key = optionData.key;
			float val = optionData.val;
			if (key == string.Empty)
			{
				continue;
			}
			else if (key == "D_")
			{
				if (is_rod)
				{
					info.RodOptionDamageAdd += val;
				}
				else
				{
					info.ReelOptionDamageAdd += val;
				}
			}
			else if (key == "M1")
			{
				if (is_rod)
				{
					info.RodOptionDamageMap1 += val;
				}
				else
				{
					info.ReelOptionDamageMap1 += val;
				}
			}
			else if (key == "M2")
			{
				if (is_rod)
				{
					info.RodOptionDamageMap2 += val;
				}
				else
				{
					info.ReelOptionDamageMap2 += val;
				}
			}
			else if (key == "M3")
			{
				if (is_rod)
				{
					info.RodOptionDamageMap3 += val;
				}
				else
				{
					info.ReelOptionDamageMap3 += val;
				}
			}
			else if (key == "M4")
			{
				if (is_rod)
				{
					info.RodOptionDamageMap4 += val;
				}
				else
				{
					info.ReelOptionDamageMap4 += val;
				}
			}
			else if (key == "MS")
			{
				if (is_rod)
				{
					info.RodOptionDamageSeaWater += val;
				}
				else
				{
					info.ReelOptionDamageSeaWater += val;
				}
			}
			else if (key == "MR")
			{
				if (is_rod)
				{
					info.RodOptionDamageFreshWater += val;
				}
				else
				{
					info.ReelOptionDamageFreshWater += val;
				}
			}
			else if (key == "Ds")
			{
				if (is_rod)
				{
					info.RodOptionDamageSmallFish += val;
				}
				else
				{
					info.ReelOptionDamageSmallFish += val;
				}
			}
			else if (key == "Dl")
			{
				if (is_rod)
				{
					info.RodOptionDamageLargeFish += val;
				}
				else
				{
					info.ReelOptionDamageLargeFish += val;
				}
			}
			else if (key == "DJ")
			{
				if (is_rod)
				{
					info.RodOptionDamageJerking += val;
				}
				else
				{
					info.ReelOptionDamageJerking += val;
				}
			}
			else if (key == "Du")
			{
				if (is_rod)
				{
					info.RodOptionDamageStun += val;
				}
				else
				{
					info.ReelOptionDamageStun += val;
				}
			}
			else if (key == "U_")
			{
				info.CommonOptionStunGaugeBonus += val;
			}
			else if (key == "R_")
			{
				info.CommonOptionRare += val;
			}
			else if (key == "B_")
			{
				info.CommonOptionBig += val;
			}
			else if (key == "G_")
			{
				info.CommonOptionGold += val;
			}
			else if (key == "X_")
			{
				info.CommonOptionExp += val;
			}
			else
			{
				if (D.L)
				Debug.LogWarning("ParsingRodOption fial: unknown key=" + key);
			}
		}
	}

	/// <summary>
	/// Builds "+upgrade title name". The upgrade part is left out when upgrade is 0 or below, and
	/// the title when the first option has none. For example, upgrade 3 gives "+3 ", then the
	/// title, then the localized rod name. For the three listed languages the title is joined to
	/// the name without a space.
	/// </summary>
	public static string LocalizationRodFullName(string rod_id, int upgrade, string options)
	{
		string str1 = Localization.Get(rod_id);
		string str2 = GameData.LocalizationRodFirstName(options);
		string str3 = string.Empty;
		if (upgrade > 0)
		{
			str3 = "+" + upgrade;
		}
		string str4 = string.Empty;
		if (str3.Length > 0)
		{
			str4 = str4 + str3 + " ";
		}
		if (str2.Length > 0)
		{
			if (OptionInfo.eLanguage == LANGUAGE_OPTION.LATINAMERICA
				|| OptionInfo.eLanguage == LANGUAGE_OPTION.BRAZIL
				|| OptionInfo.eLanguage == LANGUAGE_OPTION.PORTUGAL)
			{
				str4 += str2;
			}
			else
			{
				str4 = str4 + str2 + " ";
			}
		}
		str4 += str1;
		return str4;
	}
		
	/// <summary>
	/// The title comes from the first option after sorting. With no options the result is empty,
	/// and the full name gets no title.
	/// </summary>
	public static string LocalizationRodFirstName(string options)
	{
		string str = string.Empty;
		List<RodOptionValue> list = ParsingRodOption(options);
		if (list.Count > 0)
		{
			RodOptionValue data = list[0];
			string key = "#S7_OptionTitle_" + data.key;
			str = Localization.Get(key);
		}
		return str;
	}

	public static string LocalizationRodOptionNameValue(RodOptionValue data)
	{
		string name = LocalizationRodOptionName(data);
		string value = LocalizationRodOptionValue(data);
		return string.Format("{0} +{1}", name, value);
	}

	public static string LocalizationRodOptionName(RodOptionValue data)
	{
		return Localization.Get("#S7_OptionNameOnly_" + data.key);
	}

	/// <summary>
	/// Shows val as a percentage with at most one decimal: 0.125 gives "12.5%" and 0.1 gives "10%".
	/// </summary>
	public static string LocalizationRodOptionValue(RodOptionValue data)
	{
		return string.Format("{0:0.#}%", data.val * 100.0f);
	}

	#endregion

	#region Check type
	
	/// <summary>
	/// The type checks are plain key tests on the loaded tables and never log. A null id throws
	/// ArgumentNullException from ContainsKey. An id matches more than one check only if two tables
	/// share that id.
	/// </summary>
	public static bool IsRod(string id)
	{
		return GameData.dicItemRod.ContainsKey(id);
	}

	public static bool IsReel(string id)
	{
		
		return GameData.dicItemReel.ContainsKey(id);
	}

	public static bool IsLine(string id)
	{
		
		return GameData.dicItemLine.ContainsKey(id);
	}

	public static bool IsBait(string id)
	{
		
		return GameData.dicItemBait.ContainsKey(id);
	}

	/// <summary>
	/// Uses the same table as IsBait.
	/// </summary>
	public static bool IsLure(string id)
	{
		
		return GameData.dicItemBait.ContainsKey(id);
	}

	public static bool IsBox(string id)
	{
		
		return GameData.dicItemBox.ContainsKey(id);
	}

	public static bool IsEtc(string id)
	{
		
		return GameData.dicItemEtc.ContainsKey(id);
	}

	public static bool IsMap(string id)
	{
		return GameData.dicMap.ContainsKey(id);
	}

	public static bool IsFish(string id)
	{
		return GameData.dicFish.ContainsKey(id);
	}

	public static bool IsQuest(string id)
	{
		return GameData.dicQuest.ContainsKey(id);
	}

	public static bool IsAqua(string id)
	{
		return GameData.dicAquarium.ContainsKey(id);
	}

	/// <summary>
	/// Linear, case-insensitive scan, unlike IsGold and its siblings, which use exact equality.
	/// </summary>
	public static bool IsKey(string strItemID)
	{
		foreach (string keyID in LIST_KEY_ID)
		{
			if (string.Compare(keyID, strItemID, true) == 0)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsBooster(string strItemID)
	{
		foreach (string boosterID in LIST_BOOSTER_ID)
		{
			if (string.Compare(boosterID, strItemID, true) == 0)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsGold(string strItemID)
	{
		return (GameData.GOLD_ID == strItemID) ? true : false;
	}

	public static bool IsCash(string strItemID)
	{
		return (GameData.CASH_ID == strItemID) ? true : false;
	}

	public static bool IsEnergy(string strItemID)
	{
		return (GameData.ENERGY_ID == strItemID) ? true : false;
	}
	#endregion

	/// <summary>
	/// Returns the highest level whose range, from m_iNeedExpToThisLv to m_iNeedExpToNextLv with
	/// both ends included, contains exp, or 1 when none does. For example, if level 2 covers
	/// 100..250 and level 3 starts at 250, exp 250 fits both and Math.Max picks level 3.
	/// </summary>
	public static int GetLevelByExp(int exp)
	{
		int lv = 1;
		for (int i = 0; i < ListLevel.Count; ++i)
		{
			LevelData data = ListLevel[i];
			if (data.m_iNeedExpToNextLv < exp)
			{
				continue;
			}
			if (data.m_iNeedExpToThisLv > exp)
			{
				continue;
			}
			lv = Math.Max(lv, data.m_iLevel);
		}
		return lv;
	}
	
	#region DailyQuestResetData

	/// <summary>
	/// Picks the row with the highest m_iLevel not above level. On equal levels the later row wins,
	/// because the check skips a row only when the current pick's level is strictly larger. Returns
	/// null, with a log, when every row needs a higher level.
	/// </summary>
	public static DailyQuestResetData GetDailyQuestResetData(int level)
	{
		DailyQuestResetData item = null;
		foreach (DailyQuestResetData data in GameData.ListDailyQuestRest)
		{
			if (data.m_iLevel > level)
			{
				continue;
			}
			if (item != null && item.m_iLevel > data.m_iLevel)
			{
				continue;
			}
			item = data;
		}

		if (item == null)
		{
			if (D.L)
			{
				Debug.LogError("not found DailyQuestResetData: level=" + level + ", count=" + GameData.ListDailyQuestRest.Count);
			}
		}
		return item;
	}
	#endregion

	/// <summary>
	/// Tries rod damage, reel damage, lure number, line length and booster number in that order and
	/// keeps the first nonzero value. Each getter returns 0 for ids of another kind, so an id that
	/// fits none gives 0, as does a matching item whose own value is 0.
	/// </summary>
	public static int GetItemCompareData(string itemId)
	{
		int val = 0;

		if(D.L)
			Debug.LogWarning("itemid : " + itemId);
		val = GetRodItemDamage(itemId);
		if (D.L)
			Debug.LogWarning("Rod val : " + val);

		if (val == 0)
		{
			val = GetReelItemDamage(itemId);
		}
		if (D.L)
			Debug.LogWarning("Reel val : " + val);
		if (val == 0)
		{ 
			val = GetLureItemNo(itemId);
		}
		if (D.L)
			Debug.LogWarning("Lure val : " + val);
		if (val == 0)
		{
			val = GetLineItemLength(itemId);
		}
		if (D.L)
			Debug.LogWarning("Line val : " + val);
		if (val == 0)
		{
			val = GetBoosterItemNo(itemId);
		}
		if (D.L)
			Debug.LogWarning("Booster val : " + val);
		return val;
	}

	/// <summary>
	/// True only when the first rod's compare value is strictly greater. Equal values, or either id
	/// not being a rod, give false. The three methods below do the same for reels, lures and lines.
	/// </summary>
	public static bool isBetterRod(string strDestID, string strCompareID)
	{
		if (!IsRod(strDestID) || !IsRod(strCompareID))
		{
			if (D.L)
				Debug.LogError("Param error! param1 : "+ strDestID + ", param2 : "+ strCompareID);
			return false;
		}
		int val1 = GetItemCompareData(strDestID);
		int val2 = GetItemCompareData(strCompareID);

		if (val1 > val2)
			return true;

		return false;
	}

	public static bool isBetterReel(string strDestID, string strCompareID)
	{
		if (!IsReel(strDestID) || !IsReel(strCompareID))
		{
			if (D.L)
				Debug.LogError("Param error! param1 : " + strDestID + ", param2 : " + strCompareID);
			return false;
		}
		int val1 = GetItemCompareData(strDestID);
		int val2 = GetItemCompareData(strCompareID);

		if (val1 > val2)
			return true;

		return false;
	}

	public static bool isBetterLure(string strDestID, string strCompareID)
	{
		if (!IsLure(strDestID) || !IsLure(strCompareID))
		{
			if (D.L)
				Debug.LogError("Param error! param1 : " + strDestID + ", param2 : " + strCompareID);
			return false;
		}
		int val1 = GetItemCompareData(strDestID);
		int val2 = GetItemCompareData(strCompareID);

		if (val1 > val2)
			return true;

		return false;
	}

	public static bool isBetterLine(string strDestID, string strCompareID)
	{
		if (!IsLine(strDestID) || !IsLine(strCompareID))
		{
			if (D.L)
				Debug.LogError("Param error! param1 : " + strDestID + ", param2 : " + strCompareID);
			return false;
		}
		int val1 = GetItemCompareData(strDestID);
		int val2 = GetItemCompareData(strCompareID);

		if (val1 > val2)
			return true;

		return false;
	}

	#region Quest

	/// <summary>
	/// Returns the live quest list shared by all callers.
	/// </summary>
	public static List<QuestData> GetQuestList()
	{
		return GameData.ListQuest;
	}

	public static QuestData GetQuest(string id)
	{
		try
		{
			return dicQuest[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetQuest: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}

	/// <summary>
	/// Returns the main quest whose next id is id, that is the quest before it in its chain, or
	/// null.
	/// </summary>
	public static QuestData GetQuestPrev(string id)
	{
		if (GameData.dicQuestPrev.ContainsKey(id))
		{
			return GameData.dicQuestPrev[id];
		}
		return null;
	}

	public static int GetMapQuestListCount(string map_id)
	{
		if (GameData.dicMapQuestList.ContainsKey(map_id))
		{
			return GameData.dicMapQuestList[map_id].Count;
		}
		return 0;
	}

	/// <summary>
	/// Returns null, with a log, for a map without main quests; GetMapQuestListCount reports 0 for
	/// the same case.
	/// </summary>
	public static List<QuestData> GetMapQuestList(string map_id)
	{
		if (GameData.dicMapQuestList.ContainsKey(map_id))
		{
			return GameData.dicMapQuestList[map_id];
		}
		if (D.L)
			Debug.LogError("empty quest, map_id=" + map_id);
		return null;
	}
		
	#endregion

	#region Achievement

	/// <summary>
	/// Keyed by m_strGooglePlayID rather than an internal id; a miss logs only a warning.
	/// </summary>
	public static AchievementData GetAchievement(string id)
	{
		try
		{
			return dicAchievement[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogWarning("GameData.GetAchievement: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}
	#endregion

	#region SocialFeed

	public static SocialFeed GetSocialFeed(string id)
	{
		try
		{
			return dicSocialFeed[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogWarning("GameData.GetSocialFeed: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}

	#endregion

	#region AquariumFish

	public static AquariumData GetAquarium(string id)
	{
		try
		{
			return GameData.dicAquarium[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogWarning("GameData.GetAquarium: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}

	/// <summary>
	/// Parses the two characters at indices 8 and 9 of the aquarium id; a shorter id, or non-digits
	/// there, throws.
	/// </summary>
	public static int GetAquaUpgradeNum(AquariumData data)
	{
		return int.Parse(data.m_strID.Substring(8, 2));
	}

	/// <summary>
	/// Finds the first aquarium row with this base id and size. It then builds the next id from
	/// that row's first 8 characters plus its two-digit number increased by one, so an id ending in
	/// 03 leads to one ending in 04. Returns null if that id is not loaded, without trying later
	/// rows.
	/// </summary>
	public static AquariumData GetAquaUpgradeData(string strAquaID, int iMaxSize)
	{
		foreach (AquariumData data in GameData.ListAquarium)
		{
			if (data.m_strBaseID != strAquaID)
			{
				continue;
			}

			if (data.m_iMaxSize != iMaxSize)
			{
				continue;
			}

			int iNum = int.Parse(data.m_strID.Substring(8, 2));
			string strAquaIDNext = data.m_strID.Substring(0, 8) + string.Format("{0:00}", iNum + 1);
			if (IsAqua(strAquaIDNext) == false)
			{
				return null;
			}
			return GameData.GetAquarium(strAquaIDNext);
		}
		if (D.L)
			Debug.LogWarning("GetAquaUpgradeData: fail not found next aqua_id, AquaID:" + strAquaID + ", MaxSize:" + iMaxSize);

		return null;
	}

	public static AquaFishData GetAquaFish(string id)
	{
		try
		{
			return GameData.dicAquaFish[id];
		}
		catch (Exception exception)
		{
			if (D.L)
			{
				Debug.LogError("GameData.GetAquaFish: key=" + id + ", Message=" + exception.Message);
			}
			return null;
		}
	}

	/// <summary>
	/// True only when every aquarium the player owns holds at least as many fish as GetAquaMaxSize
	/// allows. A player with no aquariums counts as full.
	/// </summary>
	public static bool IsFullAqua()
	{
		foreach (FishingAquarium aqua in UserInfo.Data.m_listAquarium)
		{
			int iAquaMaxSize = GetAquaMaxSize(aqua);
			if (aqua.m_listAquaFish.Count < iAquaMaxSize)
			{
				return false;
			}
		}
		return true;
	}
	#endregion

	#region Gacha

	/// <summary>
	/// Collects every gacha of type 7 in dictionary order into a new list.
	/// </summary>
	public static List<GachaData> GetCashGachaList()
	{
		if (GameData.dicGacha == null)
		{
			return null;
		}

		List<GachaData> list = new List<GachaData>();
		foreach (GachaData data in GameData.dicGacha.Values)
		{
			if (data.m_iType != 7)
			{
				continue;
			}
			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Among type 7 gachas, picks the one with the highest m_iMinLevel not above level; equal
	/// minimum levels resolve to the later one in dictionary order. The ticket and gold versions
	/// below do the same for types 8 and 9.
	/// </summary>
	public static GachaData GetCashGacha(int level)
	{
		GachaData item = null;
		foreach (GachaData data in GameData.dicGacha.Values)
		{
			if (data.m_iType != 7)
			{
				continue;
			}
			if (data.m_iMinLevel > level)
			{
				continue;
			}
			if (item != null && item.m_iMinLevel > data.m_iMinLevel)
			{
				continue;
			}
			item = data;
		}

		if (item == null)
		{
			if (D.L)
			{
				Debug.LogError("GetCashGacha fail: level=" + level);
			}
		}
		return item;
	}

	public static GachaData GetTicketGacha(int level)
	{
		GachaData item = null;
		foreach (GachaData data in GameData.dicGacha.Values)
		{
			if (data.m_iType != 8)
			{
				continue;
			}
			if (data.m_iMinLevel > level)
			{
				continue;
			}
			if (item != null && item.m_iMinLevel > data.m_iMinLevel)
			{
				continue;
			}
			item = data;
		}

		if (item == null)
		{
			if (D.L)
			{
				Debug.LogError("GetCashGacha fail: level=" + level);
			}
		}
		return item;
	}

	public static GachaData GetGoldGacha(int level)
	{
		GachaData item = null;
		foreach (GachaData data in GameData.dicGacha.Values)
		{
			if (data.m_iType != 9)
			{
				continue;
			}
			if (data.m_iMinLevel > level)
			{
				continue;
			}
			if (item != null && item.m_iMinLevel > data.m_iMinLevel)
			{
				continue;
			}
			item = data;
		}

		if (item == null)
		{
			if (D.L)
			{
				Debug.LogError("GetCashGacha fail: level=" + level);
			}
		}
		return item;
	}		
	#endregion

	/// <summary>
	/// Linear filter of all map-fish rows by exact map id, returning a new list on each call.
	/// </summary>
	public static List<MapFishData> MakeMapFishArray(string mapid)
	{
		List<MapFishData> list = new List<MapFishData>();
		foreach (MapFishData data in GameData.ListMapFish)
		{
			if (data.m_strMapID == mapid)
			{
				list.Add(data);
			}
		}
		return list;
	}

	public static bool IsExists(List<int> vecInt, int n)
	{
		return vecInt.Contains(n);
	}

	#region Load

	/// <summary>
	/// Reads Resources/Data/data as a TextAsset. A missing asset is logged and the tables are left
	/// as they were.
	/// </summary>
	public static void Load()
	{
		if (GameData.Loaded)
		{
			return;
		}

		TextAsset textAsset = (TextAsset)Resources.Load("Data/data");
		if (textAsset == null)
		{
			if (D.L)
			Debug.LogError("LoadDataFromResources: data Load Fail");
			return;
		}
		LoadGameDataFromJson(textAsset.text, "Resources");
	}

	/// <summary>
	/// The text goes through PhpManager.DecryptTextStr before parsing. Loaded is set afterwards, so
	/// later Load calls skip the bundled file.
	/// </summary>
	public static void LoadDataFromPatch(string text)
	{
		string content = PhpManager.DecryptTextStr(text);
		LoadGameDataFromJson(content, "Patch");
		GameData.Loaded = true;
	}

	/// <summary>
	/// Rebuilds every table in a fixed order. Item boxes, gacha and battles are filled before their
	/// child rows so the children can attach; quests come before the per-map chains built from
	/// them; the GameDataLoadSecond passes run last, once every table is filled. In most tables
	/// Dictionary.Add throws on a repeated id, which stops the load partway.
	/// </summary>
	private static void LoadGameDataFromJson(string text, string srcname)
	{
		float fStartTime = Time.realtimeSinceStartup;
		JSONObject json = new JSONObject(text);
		// The data version is read from the JSON's version_name field before any table.
		UserInfo.DataVersion = json["version_name"].safeStr;

		GameData.ArrListDailyQuest = new List<QuestData>[3];
		for (int i = 0; i < GameData.ArrListDailyQuest.Length; ++i)
		{
			GameData.ArrListDailyQuest[i] = new List<QuestData>();
		}
		GameData.dicFish.Clear();
		GameData.ListFish.Clear();
		
		foreach (Json.Value jsonFish in json.GetList("FishData"))
		{
			FishData data = new FishData(jsonFish);
			dicFish.Add(data.m_strID, data);
			ListFish.Add(data);
		}

		GameData.dicItemBait.Clear();
		GameData.ListItemBait.Clear();
		foreach (Json.Value jsonItemBait in json.GetList("ItemBaitData"))
		{
			ItemBaitData data = new ItemBaitData(jsonItemBait);
			dicItemBait.Add(data.m_strID, data);
			ListItemBait.Add(data);
		}

		GameData.dicItemEtc.Clear();
		GameData.ListItemEtc.Clear();
		foreach (Json.Value jsonItemEtc in json.GetList("ItemEtcData"))
		{
			ItemEtcData data = new ItemEtcData(jsonItemEtc);
			dicItemEtc.Add(data.m_strID, data);
			ListItemEtc.Add(data);
		}

		GameData.dicItemBox.Clear();
		GameData.ListItemBox.Clear();
		foreach (Json.Value jsonItemBox in json.GetList("ItemBoxData"))
		{
			ItemBoxData data = new ItemBoxData(jsonItemBox);
			// The item list is created here, empty, so the BoxData rows below can append to it.
			data.m_listItem = new List<BoxData>();
			dicItemBox.Add(data.m_strID, data);
			ListItemBox.Add(data);
		}
		foreach (Json.Value jsonBox in json.GetList("BoxData"))
		{
			BoxData data = new BoxData(jsonBox);
			// Box rows whose id names no loaded item box are logged and skipped.
			if (!dicItemBox.ContainsKey(data.m_strID))
			{
				if (D.L)
				Debug.LogError("BoxData fail: not found ItemBox, id=" + data.m_strID);
				continue;
			}
			dicItemBox[data.m_strID].m_listItem.Add(data);
		}

		GameData.dicItemRod.Clear();
		GameData.ListItemRod.Clear();
		foreach (Json.Value jsonItemRod in json.GetList("ItemRodData"))
		{
			ItemRodData data = new ItemRodData(jsonItemRod);
			// Rods, and reels below, tolerate duplicate ids: the first row is kept and later ones
			// are logged and skipped.
			if (dicItemRod.ContainsKey(data.m_strID))
			{
				if (D.L)
				Debug.LogError("ItemRodData key duplicate: " + data.m_strID);
				continue;
			}
			dicItemRod.Add(data.m_strID, data);
			ListItemRod.Add(data);
		}

		GameData.dicItemReel.Clear();
		GameData.ListItemReel.Clear();
		foreach (Json.Value jsonItemReel in json.GetList("ItemReelData"))
		{
			ItemReelData data = new ItemReelData(jsonItemReel);
			if (dicItemReel.ContainsKey(data.m_strID))
			{
				if (D.L)
				Debug.LogError("ItemReelData key duplicate: " + data.m_strID);
				continue;
			}
			dicItemReel.Add(data.m_strID, data);
			ListItemReel.Add(data);
		}

		GameData.dicItemLine.Clear();
		GameData.ListItemLine.Clear();
		foreach (Json.Value jsonItemLine in json.GetList("ItemLineData"))
		{
			ItemLineData data = new ItemLineData(jsonItemLine);
			dicItemLine.Add(data.m_strID, data);
			ListItemLine.Add(data);
		}
		// Sorts the list by ascending m_iPriority; the dictionary is unaffected. List.Sort is not
		// stable, so lines with equal priority may come out in any order.
		ListItemLine.Sort(delegate(ItemLineData x, ItemLineData y)
		{
			if (x.m_iPriority > y.m_iPriority)
			{
				return 1;
			}
			if (x.m_iPriority < y.m_iPriority)
			{
				return -1;
			}
			return 0;
		});

		GameData.dicMap.Clear();
		GameData.ListMap.Clear();
		foreach (Json.Value jsonMap in json.GetList("MapData"))
		{
			MapData data = new MapData(jsonMap);
			dicMap.Add(data.m_strID, data);
			ListMap.Add(data);
		}

		GameData.ListMapFish.Clear();
		GameData.dicFishMaxLen.Clear();
		foreach (Json.Value jsonMapFish in json.GetList("MapFishData"))
		{
			MapFishData data = new MapFishData(jsonMapFish);
			GameData.ListMapFish.Add(data);

			// Keeps the larger of the day and night maximum sizes. If a fish appears on several
			// maps with different sizes, the mismatch is logged and the last row wins.
			float fishSize = Math.Max(data.m_fFishMaxSize, data.m_fFishMaxSizeNight);
			if (GameData.dicFishMaxLen.ContainsKey(data.m_strFishID))
			{
				float oldMaxSize = GameData.dicFishMaxLen[data.m_strFishID];
				if (oldMaxSize != fishSize)
				{
					if (D.L)
					Debug.LogError("duplicate fish_id other map, " + data.m_strFishID + ", " + data.m_strMapID);
				}
			}
			GameData.dicFishMaxLen[data.m_strFishID] = fishSize;
		}

		GameData.ListLevel.Clear();
		foreach (Json.Value jsonLevel in json.GetList("LevelData"))
		{
			LevelData data = new LevelData(jsonLevel);
			ListLevel.Add(data);
		}

		GameData.dicQuest.Clear();
		GameData.dicQuestPrev.Clear();
		GameData.ListQuest.Clear();
		GameData.ListMainQuest.Clear();
		foreach (Json.Value jsonQuest in json.GetList("QuestData"))
		{
			QuestData data = new QuestData(jsonQuest);

			GameData.dicQuest.Add(data.m_strID, data);
			GameData.ListQuest.Add(data);
			// Types 11, 12 and 13 go to the daily buckets. Every other type is a main quest and is
			// also indexed by its next quest id for the backward walks below.
			switch (data.m_iType)
			{
			case 11:
				GameData.ArrListDailyQuest[0].Add(data);
				break;
			case 12:
				GameData.ArrListDailyQuest[1].Add(data);
				break;
			case 13:
				GameData.ArrListDailyQuest[2].Add(data);
				break;
			default:
				GameData.ListMainQuest.Add(data);

				// A quest that names itself as next stays a main quest but is not linked. A self
				// link would make the backward walk below return the same quest forever.
				if (data.m_strNextQuestID == data.m_strID)
				{
					if (D.L)
					Debug.LogError("skip, next and prev quest id is same: " + data.m_strID);
					break;
				}
				// Add throws if two main quests share the same next quest id.
				GameData.dicQuestPrev.Add(data.m_strNextQuestID, data);
				break;
			}
		}

		// For the first quest seen on each map, walks back through dicQuestPrev while quests stay
		// on that map to find the chain start. It then walks forward through m_strNextQuestID
		// while the map matches. For example, a chain A→B→C on one map, first met at B, walks back
		// to A and records A, B, C. Only this one chain is recorded per map.
		GameData.dicMapQuestList.Clear();
		foreach (QuestData value in GameData.ListMainQuest)
		{
			if (GameData.dicMapQuestList.ContainsKey(value.m_strMap))
			{
				continue;
			}

			List<QuestData> list = new List<QuestData>();
			GameData.dicMapQuestList[value.m_strMap] = list;
			QuestData begin = value;
			QuestData temp = value;

			while ((temp = GetQuestPrev(temp.m_strID)) != null)
			{
				if (temp.m_strMap != value.m_strMap)
				{
					break;
				}
				begin = temp;
			}
			list.Add(begin);

			temp = begin;
			while (IsQuest(temp.m_strNextQuestID))
			{
				temp = GameData.GetQuest(temp.m_strNextQuestID);
				if (value.m_strMap != temp.m_strMap)
				{
					break;
				}
				list.Add(temp);
			}
		}

		GameData.dicAchievement.Clear();
		GameData.ListAchievement.Clear();
		foreach (Json.Value jsonAchieve in json.GetList("AchievementData"))
		{
			AchievementData data = new AchievementData(jsonAchieve);
			// Achievements are keyed by their Google Play id; a repeated id is logged and skipped.
			string key = data.m_strGooglePlayID;
			if (GameData.dicAchievement.ContainsKey(key))
			{
				if (D.L)
				Debug.LogError("Achievement key error! Check your achievement data, id=" + key);
				continue;
			}
			dicAchievement.Add(key, data);
			ListAchievement.Add(data);
		}

		GameData.dicSocialFeed.Clear();
		GameData.ListSocialFeed.Clear();
		foreach (Json.Value jsonSocial in json.GetList("SocialFeed"))
		{
			SocialFeed data = new SocialFeed(jsonSocial);
			// With the indexer, a repeated social feed id overwrites the earlier dictionary entry,
			// while the list keeps both rows.
			GameData.dicSocialFeed[data.m_strID] = data;
			GameData.ListSocialFeed.Add(data);
		}

		GameData.dicAquarium.Clear();
		GameData.ListAquarium.Clear();
		foreach (Json.Value jsonAqua in json.GetList("AquariumData"))
		{
			AquariumData data = new AquariumData(jsonAqua);
			dicAquarium.Add(data.m_strID, data);
			ListAquarium.Add(data);
		}

		GameData.dicAquaFish.Clear();
		GameData.ListAquaFish.Clear();
		foreach (Json.Value jsonAquaFish in json.GetList("AquaFishData"))
		{
			AquaFishData data = new AquaFishData(jsonAquaFish);
			// Aquarium fish are keyed by fish id, so each fish has one row.
			dicAquaFish.Add(data.m_strFishID, data);
			ListAquaFish.Add(data);
		}

		GameData.dicGacha.Clear();
		foreach (Json.Value jsonGacha in json.GetList("GachaData"))
		{
			GachaData data = new GachaData(jsonGacha);
			// As with boxes, each gacha gets an empty item list for the GachaItemData pass. That
			// pass skips items with an unknown gacha id without logging.
			data.m_listItem = new List<GachaItemData>();
			dicGacha.Add(data.m_strID, data);
		}
		foreach (Json.Value jsonGachaItem in json.GetList("GachaItemData"))
		{
			GachaItemData data = new GachaItemData(jsonGachaItem);
			if (!dicGacha.ContainsKey(data.m_strGachaID))
			{
				continue;
			}
			dicGacha[data.m_strGachaID].m_listItem.Add(data);
		}

		GameData.dicFishBook.Clear();
		GameData.ListFishBook.Clear();
		foreach (Json.Value jsonFishBook in json.GetList("FishBookData"))
		{
			FishBookData data = new FishBookData(jsonFishBook);
			GameData.ListFishBook.Add(data);
			GameData.dicFishBook.Add(data.m_strFishBookID, data);
		}

		GameData.ListRodOption.Clear();
		foreach (Json.Value jsonRodOption in json.GetList("RodOptionData"))
		{
			RodOptionData data = new RodOptionData(jsonRodOption);
			GameData.ListRodOption.Add(data);
		}

		dicUpgrade.Clear();
		foreach (Json.Value jsonUpgrade in json.GetList("UpgradeData"))
		{
			UpgradeData data = new UpgradeData(jsonUpgrade);
			// Upgrade rows are keyed by step number. GetMaxUpgradeGrade counts only steps from 1
			// up to the first gap.
			dicUpgrade.Add(data.m_iStep, data);
		}

		GameData.ListDailyQuestRest.Clear();
		foreach (Json.Value jsonDailyRest in json.GetList("DailyQuestResetData"))
		{
			DailyQuestResetData data = new DailyQuestResetData(jsonDailyRest);
			GameData.ListDailyQuestRest.Add(data);
		}

		GameData.dicBattle.Clear();
		GameData.ListBattleData.Clear();
		foreach (Json.Value jsonBattle in json.GetList("BattleData"))
		{
			BattleData data = new BattleData(jsonBattle);
			// Battle rewards attach to battles by fish id; rewards for unknown fish are skipped
			// without a log.
			data.m_listReward = new List<BattleRewardData>();
			GameData.dicBattle.Add(data.m_strFishID, data);
			GameData.ListBattleData.Add(data);
		}
		foreach (Json.Value jsonBattleReward in json.GetList("BattleRewardData"))
		{
			BattleRewardData data = new BattleRewardData(jsonBattleReward);
			if (!dicBattle.ContainsKey(data.m_strFishID))
			{
				continue;
			}
			dicBattle[data.m_strFishID].m_listReward.Add(data);
		}

		// The second pass starts only after every table above is filled, so each Proc call runs
		// with all tables already populated.
		foreach(FishData fish in ListFish)
		{
			GameDataLoadSecond.Proc(fish);
		}
		foreach (ItemBoxData itemBox in ListItemBox)
		{
			GameDataLoadSecond.Proc(itemBox);
		}
		foreach (MapData map in ListMap)
		{
			GameDataLoadSecond.Proc(map);
		}
		foreach (MapFishData mapFish in ListMapFish)
		{
			GameDataLoadSecond.Proc(mapFish);
		}
		foreach (AquaFishData aquaFish in ListAquaFish)
		{
			GameDataLoadSecond.Proc(aquaFish);
		}
		foreach (QuestData quest in ListQuest)
		{
			GameDataLoadSecond.Proc(quest);
		}
		foreach (UpgradeData upgrade in dicUpgrade.Values)
		{
			GameDataLoadSecond.Proc(upgrade);
		}

		// Load time affects only the log level: under 0.5 s a normal log, under 1 s a warning,
		// otherwise an error.
		float fElapseTime = Time.realtimeSinceStartup - fStartTime;
		if (fElapseTime < 0.5f)
		{
			if (D.L)
			Debug.Log("LoadGameFromJson: elapse=" + fElapseTime + ", scr=" + srcname);
		}
		else if (fElapseTime < 1.0f)
		{
			if (D.L)
			Debug.LogWarning("!! LoadGameFromJson: elapse=" + fElapseTime + ", scr=" + srcname);
		}
		else
		{
			if (D.L)
			Debug.LogError("!!!! LoadGameFromJson: elapse=" + fElapseTime + ", scr=" + srcname);
		}
	}
	#endregion

	#region MakeArray
	/// <summary>
	/// Splits on '[', ',', ':' and ']', parses each token as a float and truncates toward zero:
	/// "[1.9,-2.5:3]" gives 1, -2, 3. Empty tokens between neighbouring separators are ignored, and
	/// a last token with no closing bracket is still read.
	/// </summary>
	public static List<int> MakeArrayInt(string str)
	{
		List<int> list = new List<int>();
		string temp = string.Empty;
		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			if (c == '[' || c == ',' || c == ':' || c == ']')
			{
				if (temp.Length > 0)
				{
					float result = 0.0f;
					bool ret = float.TryParse(temp, out result);
					if (ret)
					{
						int num = (int)result;
						list.Add(num);
						temp = string.Empty;
					}
				}
			}
			else
			{
				temp += c;
			}
		}
		if (temp.Length > 0)
		{
			float result = 0.0f;
			bool ret = float.TryParse(temp, out result);
			if (ret)
			{
				int num = (int)result;
				list.Add(num);
			}
		}
		return list;
	}

	/// <summary>
	/// Uses the same separators as MakeArrayInt but keeps the raw tokens, spaces included: "[a, b]"
	/// gives "a" and " b".
	/// </summary>
	public static List<string> MakeArrayString(string str)
	{
		List<string> list = new List<string>();
		string str2 = string.Empty;
		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			if (c == '[' || c == ',' || c == ':' || c == ']')
			{
				if (str2.Length > 0)
				{
					list.Add(str2);
					str2 = string.Empty;
				}
			}
			else
			{
				str2 += c;
			}
		}
		if (str2.Length > 0)
		{
			list.Add(str2);
		}
		return list;
	}

	/// <summary>
	/// Pairs up the three arrays by position in the id list. A missing ratio becomes 0, but the
	/// count list must have at least as many entries as there are ids, or the indexing throws.
	/// </summary>
	public static List<InBoxInfo> MakeArrayInBoxInfo(string item, string ratio, string count)
	{
		List<string> idList = MakeArrayString(item);
		List<int> ratioList = MakeArrayInt(ratio);
		List<int> countList = MakeArrayInt(count);

		List<InBoxInfo> data = new List<InBoxInfo>();
		for (int i = 0; i < idList.Count; ++i)
		{
			InBoxInfo ret = new InBoxInfo();
			ret.m_strItemID = idList[i];
			ret.m_iRatio = ratioList.Count > i ? ratioList[i] : 0;
			ret.m_iCount = countList[i];
			data.Add(ret);
		}
		return data;
	}

	/// <summary>
	/// The appended comma ends the last number, so "1,2,3" gives (1, 2, 3). Missing components stay
	/// 0 and anything after the third is ignored. A component that fails to parse becomes 0,
	/// because TryParse clears its out value.
	/// </summary>
	public static Vector3 MakeVector3(string str)
	{
		str += ",";
		int num = 0;
		string tempStr = string.Empty;
		Vector3 result = Vector3.zero;
		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			if (c == ',')
			{
				if (num == 0)
				{
					float.TryParse(tempStr, out result.x);
				}
				else if (num == 1)
				{
					float.TryParse(tempStr, out result.y);
				}
				else if (num == 2)
				{
					float.TryParse(tempStr, out result.z);
					break;
				}
				tempStr = string.Empty;
				++num;
				continue;
			}
			else
			{
				tempStr += c;
			}
		}
		return result;
	}
	#endregion

	/// <summary>
	/// Truncates the rod's float damage toward zero.
	/// </summary>
	public static int GetRodShopStrength(ItemRodData data)
	{
		return (int)data.m_fDamage;
	}
	
	#region Mission

	/// <summary>
	/// Chooses a bucket from the weekday: Sunday is 0, so Sunday, Wednesday and Saturday use bucket
	/// 0, Monday and Thursday bucket 1, Tuesday and Friday bucket 2. Quests outside the level range
	/// are filtered out (a max level of 0 means no cap), then one is picked uniformly at random.
	/// Returns an empty string when none fit.
	/// </summary>
	public static string GetTodayQuest(int level)
	{
		int num = (int)DateTime.Today.DayOfWeek;
		num = num % 3;

		List<QuestData> todayList = GameData.ArrListDailyQuest[num];
		List<QuestData> filterList = new List<QuestData>();
		foreach (QuestData quest in todayList)
		{
			if (quest.m_iMinLevel > level)
			{
				continue;
			}
			if (quest.m_iMaxLevel > 0 && level > quest.m_iMaxLevel)
			{
				continue;
			}
			filterList.Add(quest);
		}
		
		if (filterList.Count == 0)
		{
			return string.Empty;
		}
		int index = UnityEngine.Random.Range(0, filterList.Count);
		return filterList[index].m_strID;
	}

	/// <summary>
	/// Weighted pick over eligible quests that QuestInfo does not already hold. The roll in [0,
	/// total) is reduced by each eligible quest's m_iProbablity, and the first quest that brings it
	/// to zero or below is returned, so a roll of 0 returns the first eligible quest. If nothing is
	/// chosen, passes over the list repeat with the reduced roll.
	/// </summary>
	private static QuestData CheckQuestCondition(int level, List<QuestData> list, int total)
	{
		int result = UnityEngine.Random.Range(0, total);
		QuestData data = null;

		int count = list.Count;
		while (data == null)
		{
			for (int i = 0; i < count; ++i)
			{
				if (list[i].m_iMinLevel > level)
				{
					continue;
				}

				if (list[i].m_iMaxLevel > 0 && list[i].m_iMaxLevel < level)
				{
					continue;
				}

				if (QuestInfo.Instance.GetByQuestID(list[i].m_strID) != null)
				{
					if (D.L)
					Debug.LogWarning("Continue : " + list[i].m_strID);
					continue;
				}

				result -= list[i].m_iProbablity;
				if (result <= 0)
				{
					if (D.L)
					Debug.Log("Quest id : " + list[i].m_strID + ", Quest Min : " + list[i].m_iMinLevel + ", my level : " + level);
					data = list[i];

					return data;
				}
			}
		}
		return null;
	}

	public static List<QuestData> GetMainQuestList()
	{
		return GameData.ListMainQuest;
	}

	/// <summary>
	/// Maps quest types 11, 12 and 13 to the daily buckets; any other value logs and returns null.
	/// </summary>
	public static List<QuestData> GetDailyQuestList(int iDifficultyLevel)
	{
		switch (iDifficultyLevel)
		{
			case 11:
				return GameData.ArrListDailyQuest[0];
			case 12:
				return GameData.ArrListDailyQuest[1];
			case 13:
				return GameData.ArrListDailyQuest[2];
			default:
				if (D.L)
				Debug.LogError("param error! : " + iDifficultyLevel);
				return null;
		}
	}
	
	/// <summary>
	/// Uses the same weekday bucket as the other GetTodayQuest. It keeps pickupCount randomly
	/// chosen quests by removing random indices until that many remain, so the kept quests stay in
	/// table order: five quests and a count of 3 mean two random removals. The target list is
	/// cleared first and then filled with entries whose parameter is empty.
	/// </summary>
	public static void GetTodayQuest(int level, BCryptList<FishingQuestParam> listQuestDaily, int pickupCount)
	{
		int num = (int)DateTime.Today.DayOfWeek;
		num = num % 3;
		List<QuestData> list1 = GameData.ArrListDailyQuest[num];
		if (list1.Count < 3 && D.L)
		{
			Debug.LogError("fail: list.Count=" + list1.Count);
		}

		List<QuestData> questList = new List<QuestData>();
		foreach (QuestData listData in list1)
		{
			questList.Add(listData);
		}

		pickupCount = Math.Min(pickupCount, questList.Count);

		List<int> okIndexList = new List<int>();
		if(pickupCount > 0)
		{
			for (int i = 0; i < questList.Count; ++i)
			{
				okIndexList.Add(i);
			}
			while (okIndexList.Count > pickupCount)
			{
				okIndexList.RemoveAt(UnityEngine.Random.Range(0, okIndexList.Count));
			}
		}

		listQuestDaily.Clear();
		foreach (int index in okIndexList)
		{
			FishingQuestParam temp = new FishingQuestParam();
			temp.m_strQuestID = questList[index].m_strID;
			temp.m_strParam = string.Empty;
			listQuestDaily.Add(temp);
		}

		// Three is the expected number of daily quests; any other count is only logged.
		if (listQuestDaily.Count != 3 && D.L)
		{
			Debug.LogError("fail: listQuestDaily.Count =" + listQuestDaily.Count);
		}
	}
	#endregion

	#region ItemBoxData
	public static InBoxInfo[] OpenBox(ItemBoxData box)
	{
		return null;
	}
	#endregion

	/// <summary>
	/// Lowercases condition, category and perform condition in place. The map id keeps its casing
	/// unless it is some casing of "all", which becomes "all". All these fields must be non-null,
	/// since ToLower is called on each.
	/// </summary>
	public static void SettingQuestData(QuestData data)
	{
		data.m_strCondition = data.m_strCondition.ToLower();
		data.m_strCategory = data.m_strCategory.ToLower();
		data.m_strPerformCondition = data.m_strPerformCondition.ToLower();
		if (data.m_strMap.ToLower() == "all")
		{
			data.m_strMap = "all";
		}
		if (data.m_strPerformCondition.ToLower() == "all")
		{
			data.m_strPerformCondition = "all";
		}
	}

	/// <summary>
	/// Cash, gold and exp use their own text keys with the count. Other items show their localized
	/// name, with the count only when it is above 0.
	/// </summary>
	public static string MakeInBoxDesc(InBoxInfo inbox)
	{
		string temp = Localization.Get(inbox.m_strItemID);

		string text;

		if (inbox.m_strItemID == CASH_ID)
		{
			text = Localization.Get("#InBoxCash", inbox.m_iCount);
		}
		else if (inbox.m_strItemID == GOLD_ID)
		{
			text = Localization.Get("#InBoxGold", inbox.m_iCount);
		}
		else if (inbox.m_strItemID == EXP_ID)
		{
			text = Localization.Get("#InBoxExp", inbox.m_iCount);
		}
		else if (inbox.m_iCount > 0)
		{
			text = Localization.Get("#InBoxItemCount", temp, inbox.m_iCount);
		}
		else
		{
			text = Localization.Get("#InBoxItem", temp);
		}
		return text;
	}

	#region IconPath

	/// <summary>
	/// Checks the tables in the order rod, reel, lure, line, etc, box and returns the path for the
	/// first match; unknown ids give an empty string.
	/// </summary>
	public static string GetIconPath(string id)
	{
		if (IsRod(id))
		{
			return GetRodIconPath(id);
		}
		else if (IsReel(id))
		{
			return GetReelIconPath(id);
		}
		else if (IsLure(id))
		{
			return GetLureIconPath(id);
		}
		else if (IsLine(id))
		{
			return GetLineIconPath(id);
		}
		else if (IsEtc(id))
		{
			return GetEtcIconPath(id);
		}
		else if (IsBox(id))
		{
			return GetBoxIconPath(id);
		}
		return string.Empty;
	}

	public static string GetRodIconPath(string id)
	{
		ItemRodData data = GetItemRod(id);
		return GetIconPath(data);
	}

	public static string GetReelIconPath(string id)
	{
		ItemReelData data = GetItemReel(id);
		return GetIconPath(data);
	}

	public static string GetLureIconPath(string lure_id)
	{
		ItemBaitData data = GetItemBait(lure_id);
		return GetIconPath(data);
	}

	public static string GetLineIconPath(string line_id)
	{
		ItemLineData data = GetItemLine(line_id);
		return GetIconPath(data);
	}

	/// <summary>
	/// The empty booster id gets a fixed path before the table lookup.
	/// </summary>
	public static string GetEtcIconPath(string etc_id)
	{
		if (etc_id == GameData.EMPTY_BOOSTER_ID)
		{
			return "Item/ShopV4Icon/bs_0000_01";
		}
		ItemEtcData data = GetItemEtc(etc_id);
		return GetIconPath(data);
	}

	public static string GetBoxIconPath(string box_id)
	{
		ItemBoxData data = GetItemBox(box_id);
		return GetIconPath(data);
	}

	/// <summary>
	/// Every item icon path is Item/ShopV4Icon/ followed by the row's m_strIcon.
	/// </summary>
	public static string GetIconPath(ItemEtcData data)
	{
		return "Item/ShopV4Icon/" + data.m_strIcon;
	}

	public static string GetIconPath(ItemRodData data)
	{
		return "Item/ShopV4Icon/" + data.m_strIcon;
	}

	public static string GetIconPath(ItemReelData data)
	{
		return "Item/ShopV4Icon/" + data.m_strIcon;
	}

	public static string GetIconPath(ItemBaitData data)
	{
		return "Item/ShopV4Icon/" + data.m_strIcon;
	}

	public static string GetIconPath(ItemLineData data)
	{
		return "Item/ShopV4Icon/" + data.m_strIcon;
	}

	public static string GetIconPath(ItemBoxData data)
	{
		return "Item/ShopV4Icon/" + data.m_strIcon;
	}

	/// <summary>
	/// Map icons come from the map's main fish book entry, under UI/FishBookPanel/.
	/// </summary>
	public static string GetIconPath(MapData data)
	{
		FishBookData item = GetFishBook(data.m_strMainFishBookID);
		return "UI/FishBookPanel/" + item.m_strIconID;
	}
	#endregion

	#region ModelPath
	public static string GetRodModelPath(ItemRodData data)
	{
		return "Item/Rod/Prefabs/" + data.m_strModel;
	}

	public static string GetReelModelPath(ItemReelData data)
	{
		return "Item/Reel/Prefabs/" + data.m_strReelModel;
	}

	public static string GetLureModelPath(ItemBaitData data)
	{
		return "Item/Lure/Prefabs/" + data.m_strModel;
	}

	public static string GetLineModelPath(ItemLineData data)
	{
		return "Item/Line/Prefabs/" + data.m_strModel;
	}
	#endregion

	#region ReelBtnPath
	public static string GetReelBtnPath(ItemReelData data)
	{
		return "UI/InGamePanel/" + data.m_strReelBtn;
	}

	/// <summary>
	/// Returns an empty string for an id that is not a reel; GetDefaultReelBtnPath gives the fixed
	/// default button.
	/// </summary>
	public static string GetReelBtnPath(string id)
	{
		if (IsReel(id))
		{
			ItemReelData item = GetItemReel(id);
			return GetReelBtnPath(item);
		}
		return string.Empty;
	}

	public static string GetDefaultReelBtnPath()
	{
		return "UI/InGamePanel/Re_0001_01_Btn";
	}
	#endregion

	#region ItemInfo - reel

	/// <summary>
	/// Reel attribute 1 is the reel's damage at upgrade step upgrade, as computed by
	/// GetUpgradeDamage.
	/// </summary>
	public static int GetReelAttr1Val(ItemReelData reel, int upgrade)
	{
		return GameData.GetUpgradeDamage(reel, upgrade);
	}

	public static int GetReelAttr2Val(ItemReelData rod, int upgrade)
	{
		return 0;
	}

	public static string GetReelAttr1(string id, int upgrade)
	{
		ItemReelData data = GetItemReel(id);
		if (data == null)
		{
			return string.Empty;
		}
		return string.Format("{0} {1}", Localization.Get("#S7_MyInfo_ReelDamage"), GetReelAttr1Val(data, upgrade));
	}

	public static string GetReelAttr2(string id, int upgrade)
	{
		return string.Empty;
	}

	/// <summary>
	/// Truncates the reel's float damage; 0 for non-reel ids, which lets GetItemCompareData fall
	/// through to the next getter.
	/// </summary>
	public static int GetReelItemDamage(string id)
	{
		if (GameData.IsReel(id))
		{
			return (int)GameData.GetItemReel(id).m_fDamage;
		}
		return 0;
	}

	#endregion

	#region ItemInfo - rod
	public static int GetRodAttr1Val(ItemRodData rod, int upgrade)
	{
		return GetUpgradeDamage(rod, upgrade);
	}

	public static int GetRodAttr2Val(ItemRodData rod, int upgrade)
	{
		return 0;
	}

	public static int GetRodItemNo(string id)
	{
		if (GameData.IsRod(id))
		{
			return GameData.GetItemRod(id).m_iNO;
		}
		return 0;
	}

	public static int GetRodItemDamage(string id)
	{
		if (GameData.IsRod(id))
		{
			return (int)GameData.GetItemRod(id).m_fDamage;
		}
		return 0;
	}

	public static string GetRodAttr1(string id, int upgrade)
	{
		ItemRodData data = GetItemRod(id);
		if (data == null)
		{
			return string.Empty;
		}
		return string.Format("{0} {1}", Localization.Get("#S7_MyInfo_RodDamage"), GetRodAttr1Val(data, upgrade));
	}

	public static string GetRodAttr2(string id, int upgrade)
	{
		return string.Empty;
	}
	#endregion

	#region ItemInfo - Lure
	/// <summary>
	/// The value is returned as stored. GetLureAttr1 shows it with one decimal and a percent sign
	/// without scaling by 100, unlike the line tension below.
	/// </summary>
	public static float GetLureAttr1Val(ItemBaitData lure)
	{
		if (lure == null)
		{
			return 0f;
		}
		return lure.m_fBigFishRatio;
	}

	public static int GetLureItemNo(string id)
	{
		if (GameData.IsLure(id))
		{
			return GameData.GetItemBait(id).m_iNO;
		}
		return 0;
	}
	
	public static string GetLureAttr1(string id)
	{
		ItemBaitData data = GetItemLure(id);
		return string.Format("{0} {1:0.#}%", Localization.Get("#S7_MyInfo_FishSizeBonus"), GetLureAttr1Val(data));
	}

	public static float GetLureAttr2Val(ItemBaitData lure)
	{
		if (lure == null)
		{
			return 0f;
		}
		return lure.m_fShopDisplayRareRatio;
	}

	public static string GetLureAttr2(string id)
	{
		ItemBaitData data = GetItemLure(id);
		return string.Format("{0} {1:0.#}%", Localization.Get("#S7_MyInfo_FishRareBonus"), GetLureAttr2Val(data));
	}
	#endregion

	#region ItemInfo - Line

	public static float GetLineAttr1Val(ItemLineData line)
	{
		if (line == null)
		{
			return 0.0f;
		}
		return line.m_fLineTension;
	}

	public static int GetLineAttr2Val(ItemLineData line)
	{
		if (line == null)
		{
			return 0;
		}
		return (int)line.m_fLength;
	}

	public static int GetLineItemNo(string id)
	{
		if (GameData.IsLine(id))
		{
			return GameData.GetItemLine(id).m_iNO;
		}
		return 0;
	}

	public static int GetLineItemLength(string id)
	{
		if (GameData.IsLine(id))
		{
			return (int)GameData.GetItemLine(id).m_fLength;
		}
		return 0;
	}

	/// <summary>
	/// Tension is multiplied by 100 and shown with up to two decimals: 0.755 gives "75.5%".
	/// </summary>
	public static string GetLineAttr1(string id)
	{
		ItemLineData data = GetItemLine(id);
		return string.Format("{0} {1:0.##}%", Localization.Get("#S7_MyInfo_LineTension"), GetLineAttr1Val(data) * 100f);
	}

	public static string GetLineAttr2(string id)
	{
		ItemLineData data = GetItemLine(id);
		int iLength = GetLineAttr2Val(data);
		// The length is formatted for display by Localization.GetLengthOfLineDistanceInt.
		string str = Localization.GetLengthOfLineDistanceInt(iLength);
		return string.Format("{0} {1}", Localization.Get("#S7_MyInfo_LineLength"), str);
	}

	#endregion

	#region ItemInfo - Booster
	public static int GetBoosterItemNo(string id)
	{
		if (GameData.IsBooster(id))
		{
			return GameData.GetItemEtc(id).m_iNO;
		}
		return 0;
	}

	/// <summary>
	/// The text key is built from the item id; returns an empty string when that key does not
	/// exist.
	/// </summary>
	public static string GetBoosterAttr1(string id)
	{
		ItemEtcData data = GetItemEtc(id);
		string keyID = string.Format("#S7_MyInfo_{0}", data.m_strID);
		if (Localization.IsExists(keyID))
		{
			return Localization.Get(keyID, GetBoosterAttr1Val(data));
		}
		return string.Empty;
	}

	/// <summary>
	/// Adds 1e-6 so truncating a scaled float does not drop a unit. For example, 0.29f is stored
	/// just below 0.29, so 0.29f * 100 truncates to 28, while the corrected value gives 29.
	/// </summary>
	private static float GetCorrectionFloat(float fValue)
	{
		return fValue + 0.000001f;
	}

	/// <summary>
	/// Only the first positive booster field, in the order shown, produces the value; an item with
	/// none gives 0.
	/// </summary>
	public static int GetBoosterAttr1Val(ItemEtcData data)
	{
		int val = 0;
		
		// 경험치
		if (data.m_fExpBooster > 0)
		{
			val = (int)(GetCorrectionFloat(data.m_fExpBooster) * 100);
		}

		// 골드
		else if (data.m_fGoldBooster > 0)
		{
			val = (int)(GetCorrectionFloat(data.m_fGoldBooster) * 100);
		}

		// 희귀도
		else if (data.m_fRareBooster > 0)
		{
			val = (int)(GetCorrectionFloat(data.m_fRareBooster) / 100);
		}

		// 데미지
		else if (data.m_fDamageBooster > 0)
		{
			val = (int)(GetCorrectionFloat(data.m_fDamageBooster) * 100);
		}

		// 크기
		else if (data.m_fSizeBooster > 0)
		{
			val = (int)(GetCorrectionFloat(data.m_fSizeBooster) * 100);
		}

		// 파워
		else if (data.m_fStunBooster > 0)
		{
			val = (int)(GetCorrectionFloat(data.m_fStunBooster) * 100);
		}

		return val;
	}
	#endregion

	#region Grade
	/// <summary>
	/// Checks rod, lure, line, etc and reel in that order. Ids found in none of them, boxes
	/// included, get ITEM_GRADE_D.
	/// </summary>
	public static int GetGrade(string strItemID)
	{
		if (IsRod(strItemID))
		{
			return GameData.GetItemRod(strItemID).m_iGrade;
		}
		else if (IsLure(strItemID))
		{
			return GameData.GetItemLure(strItemID).m_iGrade;
		}
		else if (IsLine(strItemID))
		{
			return GameData.GetItemLine(strItemID).m_iGrade;
		}
		else if (IsEtc(strItemID))
		{
			return GameData.GetItemEtc(strItemID).m_iGrade;
		}
		else if (IsReel(strItemID))
		{
			return GameData.GetItemReel(strItemID).m_iGrade;
		}
		return (int)ITEM_GRADE.ITEM_GRADE_D;
	}
	#endregion

	/// <summary>
	/// Capacity starts at 10 at upgrade 1 and grows by 2 per upgrade: upgrade 3 gives 14.
	/// </summary>
	public static int GetAquaMaxSize(FishingAquarium aqua)
	{
		return 10 + (aqua.m_nAquariumUpgrade - 1) * 2;
	}

	/// <summary>
	/// Shows only the largest whole unit, rounded down: 90000 seconds give 1 day, 7200 give 2
	/// hours, and 59 stay seconds.
	/// </summary>
	public static string GetBoosterLeftTime(int sec)
	{
		if (sec >= 86400)
		{
			return Localization.Get("#S7_Day_Amount", (sec / (60 * 60 * 24)));
		}
		if (sec >= 3600)
		{
			return Localization.Get("#S7_Hour_Amount", (sec / (60 * 60)));
		}
		if (sec >= 60)
		{
			return Localization.Get("#S7_Minute_Amount", (sec / 60));
		}
		return Localization.Get("#S7_Second_Amount", sec);
	}

	#region Upgrade

	/// <summary>
	/// The price is the base gold price times the step's m_fBonus times K_UPGRADE_PRICE_MORE,
	/// raised to at least 1 and rounded up. For example, base 10 and bonus 0.5 give 16.5, so 17. A
	/// base price of 0 or below, or a missing step, gives 0.
	/// </summary>
	public static int GetUpgradeGoldPrice(ItemRodData data, int up)
	{
		if (data.m_iUpgradeGoldPrice <= 0)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(up) == false)
		{
			return 0;
		}

		UpgradeData upgrade = dicUpgrade[up];
		float price = data.m_iUpgradeGoldPrice;
		float value = price * upgrade.m_fBonus * K_UPGRADE_PRICE_MORE;
		if (value < 1f)
		{
			value = 1f;
		}
		return (int)Math.Ceiling(value);
	}

	public static int GetUpgradeGoldPrice(ItemReelData data, int up)
	{
		if (data.m_iUpgradeGoldPrice <= 0)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(up) == false)
		{
			return 0;
		}

		UpgradeData upgrade = dicUpgrade[up];
		float price = data.m_iUpgradeGoldPrice;
		float value = price * upgrade.m_fBonus * K_UPGRADE_PRICE_MORE;
		if (value < 1f)
		{
			value = 1f;
		}
		return (int)Math.Ceiling(value);
	}

	/// <summary>
	/// Uses m_iUpgradeCashPrice as the base in the same formula; the early zero return tests
	/// m_iUpgradeGoldPrice, as in the gold version.
	/// </summary>
	public static int GetUpgradeCashPrice(ItemRodData data, int up)
	{
		if (data.m_iUpgradeGoldPrice <= 0)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(up) == false)
		{
			return 0;
		}

		UpgradeData upgrade = dicUpgrade[up];
		float price = data.m_iUpgradeCashPrice;
		float value = price * upgrade.m_fBonus * K_UPGRADE_PRICE_MORE;
		if (value < 1f)
		{
			value = 1f;
		}
		return (int)Math.Ceiling(value);
	}

	public static int GetUpgradeCashPrice(ItemReelData data, int up)
	{
		if (data.m_iUpgradeGoldPrice <= 0)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(up) == false)
		{
			return 0;
		}

		UpgradeData upgrade = dicUpgrade[up];
		float price = data.m_iUpgradeCashPrice;
		float value = price * upgrade.m_fBonus * K_UPGRADE_PRICE_MORE;
		if (value < 1f)
		{
			value = 1f;
		}
		return (int)Math.Ceiling(value);
	}

	/// <summary>
	/// Damage at step up is the base damage times one plus the step's m_fTotalBonus, truncated: 100
	/// with a total bonus of 0.5 gives 150. An unknown step returns the base damage.
	/// </summary>
	public static int GetUpgradeDamage(ItemRodData rod, int up)
	{
		if (rod == null)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(up) == false)
		{
			return (int)rod.m_fDamage;
		}

		UpgradeData upgrade = dicUpgrade[up];
		float damage = rod.m_fDamage * (1f + upgrade.m_fTotalBonus);
		return (int)damage;
	}

	public static int GetUpgradeDamage(ItemReelData reel, int up)
	{
		if (reel == null)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(up) == false)
		{
			return (int)reel.m_fDamage;
		}

		UpgradeData upgrade = dicUpgrade[up];
		float damage = reel.m_fDamage * (1f + upgrade.m_fTotalBonus);
		return (int)damage;
	}

	/// <summary>
	/// Needs the step to exist and both prices to be positive. Since the price functions raise any
	/// computed price to at least 1, a 0 comes only from their early returns. Ids that are neither
	/// rod nor reel cannot upgrade.
	/// </summary>
	public static bool CanUpgrade(string itemid, int up)
	{
		if (dicUpgrade.ContainsKey(up) == false)
		{
			return false;
		}
		if (IsRod(itemid))
		{
			ItemRodData data = GameData.GetItemRod(itemid);
			if (GetUpgradeGoldPrice(data, up) <= 0)
			{
				return false;
			}
			if (GetUpgradeCashPrice(data, up) <= 0)
			{
				return false;
			}
			return true;
		}
		else if (IsReel(itemid))
		{
			ItemReelData data = GameData.GetItemReel(itemid);
			if (GetUpgradeGoldPrice(data, up) <= 0)
			{
				return false;
			}
			if (GetUpgradeCashPrice(data, up) <= 0)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Counts steps upward from 1 until one is missing: steps 1, 2, 3 and 5 give 3.
	/// </summary>
	public static int GetMaxUpgradeGrade()
	{
		int step = 1;
		while (dicUpgrade.ContainsKey(step))
		{
			++step;
		}
		return step - 1;
	}

	/// <summary>
	/// The same formula as GetUpgradeDamage, applied to resultLv; an unknown level returns the base
	/// damage.
	/// </summary>
	public static int GetUpgradeFailDamage(ItemRodData rod, int resultLv)
	{
		if (rod == null)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(resultLv) == false)
		{
			return (int)rod.m_fDamage;
		}

		UpgradeData upgrade = dicUpgrade[resultLv];
		float damage = rod.m_fDamage * (1f + upgrade.m_fTotalBonus);
		return (int)damage;
	}

	public static int GetUpgradeFailDamage(ItemReelData reel, int resultLv)
	{
		if (reel == null)
		{
			return 0;
		}
		if (dicUpgrade.ContainsKey(resultLv) == false)
		{
			return (int)reel.m_fDamage;
		}

		UpgradeData upgrade = dicUpgrade[resultLv];
		float damage = reel.m_fDamage * (1f + upgrade.m_fTotalBonus);
		return (int)damage;
	}
	#endregion

	/// <summary>
	/// Experience needed to reach level, taken from the first matching row; 0 for an unknown level.
	/// </summary>
	public static int GetMinExp(int level)
	{
		int result = 0;
		foreach (LevelData data in GameData.ListLevel)
		{
			if (data.m_iLevel != level)
			{
				continue;
			}
			result = data.m_iNeedExpToThisLv;
			break;
		}
		return result;
	}

	/// <summary>
	/// There is no break, so with repeated levels the last row's value wins; 0 for an unknown
	/// level.
	/// </summary>
	public static int GetMaxExp(int level)
	{
		int result = 0;
		foreach (LevelData data in GameData.ListLevel)
		{
			if (data.m_iLevel != level)
			{
				continue;
			}
			result = data.m_iNeedExpToNextLv;
		}
		return result;
	}

	/// <summary>
	/// Progress within the level as a fraction: min 100, max 300 and cur 200 give 0.5. An unknown
	/// level has max 0 and reports 1 instead of dividing.
	/// </summary>
	public static float GetExpPercent(int level, int cur)
	{
		float max = (float)GameData.GetMaxExp(level);
		if (max == 0f)
		{
			return 1f;
		}

		float min = (float)GameData.GetMinExp(level);
		float total = max - min;
		float current = (float)cur - min;
		float ret = current / total;
		return ret;
	}

	#region Create Item
	/// <summary>
	/// Loads the rod prefab from Resources, clones it and names the clone after the rod id.
	/// </summary>
	public static GameObject CreateRod(ItemRodData rod)
	{
		var path = "Item/Rod/Prefabs/" + rod.m_strModel;
		var load = Resources.Load(path);
		var clone = UnityEngine.Object.Instantiate(load) as GameObject;
		clone.name = rod.m_strID;
		return clone;
	}

	/// <summary>
	/// If the reel's prefab is missing, the fixed default reel prefab is loaded instead. Unlike the
	/// other creators, the clone is named after the model, not the item id.
	/// </summary>
	public static GameObject CreateReel(ItemReelData reel)
	{
		string path = "Item/Reel/Prefabs/" + reel.m_strReelModel;
		UnityEngine.Object load = Resources.Load(path);

		if (load == null)
		{
			if (D.L)
			Debug.LogError("Load fail : " + path);
			load = Resources.Load("Item/Reel/Prefabs/Re_0001_01");
		}

		var clone = UnityEngine.Object.Instantiate(load) as GameObject;
		clone.name = reel.m_strReelModel;
		return clone;
	}

	public static GameObject CreateLure(ItemBaitData lure)
	{
		var path = "Item/Lure/Prefabs/" + lure.m_strModel;
		var load = Resources.Load(path);
		var clone = UnityEngine.Object.Instantiate(load) as GameObject;
		clone.name = lure.m_strID;
		return clone;
	}

	public static GameObject CreateLine(ItemLineData line)
	{
		var path = "Item/Line/Prefabs/" + line.m_strModel;
		var load = Resources.Load(path);
		var clone = UnityEngine.Object.Instantiate(load) as GameObject;
		clone.name = line.m_strID;
		return clone;
	}
	#endregion

	/// <summary>
	/// Looks only at direct children and returns the name of the first one with a
	/// SkinnedMeshRenderer, or an empty string.
	/// </summary>
	public static string GetRodMeshName(Transform tm)
	{
		for (int i = 0; i < tm.childCount; ++i)
		{
			var target = tm.GetChild(i).GetComponent<SkinnedMeshRenderer>();
			if (target == null)
			{
				continue;
			}
			return target.name;
		}
		return string.Empty;
	}

	/// <summary>
	/// Maps the first two characters, uppercased, to rod, line or lure; every other prefix gives
	/// "etc".
	/// </summary>
	public static string GetCategoryName(string strItemID)
	{
		string prefix = UnityUtil.SafeSubstring(strItemID, 0, 2).ToUpper();
		if (prefix == "RO")
		{
			return "rod";
		}
		else if (prefix == "LI")
		{
			return "line";
		}
		else if (prefix == "BA")
		{
			return "lure";
		} 
		return "etc";
	}

	#region IsConsumable
	/// <summary>
	/// Default gear is never consumable. Rods and reels are consumable only when m_iMaxDuration is
	/// positive. Any other id, unknown ones included, is consumable.
	/// </summary>
	public static bool IsConsumable(string strItemID)
	{
		if (DEFAULT_LURE_ID == strItemID)
		{
			return false;
		}

		if (DEFAULT_LINE_ID == strItemID)
		{
			return false;
		}

		if (DEFAULT_ROD_ID == strItemID)
		{
			return false;
		}

		if (DEFAULT_REEL_ID == strItemID)
		{
			return false;
		}

		if (IsRod(strItemID))
		{
			ItemRodData info = GameData.GetItemRod(strItemID);
			if (info.m_iMaxDuration <= 0)
			{
				return false;
			}
			return true;
		}
		else if (IsReel(strItemID))
		{
			ItemReelData info = GameData.GetItemReel(strItemID);
			if (info.m_iMaxDuration <= 0)
			{
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// False for default gear, rods and reels; true for anything else, unknown ids included.
	/// </summary>
	public static bool IsOverlap(string strItemID)
	{
		if (DEFAULT_LURE_ID == strItemID)
		{
			return false;
		}

		if (DEFAULT_LINE_ID == strItemID)
		{
			return false;
		}

		if (DEFAULT_ROD_ID == strItemID)
		{
			return false;
		}

		if (DEFAULT_REEL_ID == strItemID)
		{
			return false;
		}

		if (IsRod(strItemID))
		{
			return false;
		}
		else if (IsReel(strItemID))
		{
			return false;
		}
		return true;
	}
	#endregion

	#region Growth
	/// <summary>
	/// Fish grades 1 to 7 select the D through SSS gold fields; any other grade gives 0.
	/// </summary>
	public static int GetGrowthGoldPerGrade(int iFishGrade, FishData data)
	{
		int val = 0;

		if (data == null)
		{
			return 0;
		}

		switch (iFishGrade)
		{
			case 1:
				val = data.m_iGoldPerGrowthD;
				break;
			case 2:
				val = data.m_iGoldPerGrowthC;
				break;
			case 3:
				val = data.m_iGoldPerGrowthB;
				break;
			case 4:
				val = data.m_iGoldPerGrowthA;
				break;
			case 5:
				val = data.m_iGoldPerGrowthS;
				break;
			case 6:
				val = data.m_iGoldPerGrowthSS;
				break;
			case 7:
				val = data.m_iGoldPerGrowthSSS;
				break;
			default:
				val = 0;
				break;
		}
		return val;
	}

	/// <summary>
	/// Only whole growth periods count: prime gold 100, 5 per period, 30-minute periods and 95
	/// minutes elapsed give 3 periods and 115. A baseGrowthMinutes of 0 throws
	/// DivideByZeroException.
	/// </summary>
	public static int GetFishGold(int primeGold, int goldPerGrowth, int baseGrowthMinutes, int elapsedMinutes)
	{
		int val = 0;

		int remainElapsedMinutes = elapsedMinutes / baseGrowthMinutes;
		val = primeGold + goldPerGrowth * remainElapsedMinutes;

		return val;
	}
	#endregion
}
