using System;
using UnityEngine;
using System.Collections.Generic;

public class QuestInfo : QuestAndAchievementCommon

{
	/// <summary>
	/// Main quests keyed by quest id; when two params share an id, AddMainQuestDataAndParam keeps
	/// the first one.
	/// </summary>
	private Dictionary<string, QuestDataAndParam> m_dicQuest = new Dictionary<string, QuestDataAndParam>();
	/// <summary>
	/// Current daily quests keyed by quest id, cleared and refilled on every SetDailyQuest call,
	/// either by a fresh random pick or from the saved daily params.
	/// </summary>
	private Dictionary<string, QuestDataAndParam> m_dicCurrDailyQuest = new Dictionary<string, QuestDataAndParam>();

	/// <summary>
	/// Main quests grouped by map id; Load sorts each list by quest id, and that order is the
	/// progression GetDoingQuest walks.
	/// </summary>
	public Dictionary<string, List<QuestDataAndParam>> m_dicMapQuest = new Dictionary<string, List<QuestDataAndParam>>();
	
	/// <summary>
	/// A quest counts as finished only when IsComplete is true and its param string equals this
	/// flag; an empty param string never matches it.
	/// </summary>
	public const string CompleteFlag = "c";

	public const string PreformTarget_All = "all";
	public const string PreformTarget_None = "none";


	/// <summary>
	/// Static and shared: created and emptied by Load, filled by AddComplete with at most one entry
	/// per quest id, and drained from the front by RemoveFirstComplete.
	/// </summary>
	private static List<QuestDataAndParam> ListComplete;

	/// <summary>
	/// Created eagerly, so the null check in Instance only matters if the field is later set to
	/// null.
	/// </summary>
	private static QuestInfo sInstance = new QuestInfo();


	// 연속 5회 스핀 성공
	// 기절 횟수
	// 낚아챔 횟수
	public static int[] m_arrConsecutiveSpinsSuccess = new int[5]; // 2차원 배열도 가능하지만, 쿼스트의 게임로직상 1차원배열로 하자.
	/// <summary>
	/// These counters and the spin array are static, so every QuestInfo shares them and Load leaves
	/// them untouched; ResetQuestCountValue zeros them.
	/// </summary>
	public static int m_iUseStunCount = 0;
	public static int m_iUseJerkingCount = 0;

	/// <summary>
	/// When true, the next SetDailyQuest rerolls the daily quests whatever the date, then clears
	/// the flag.
	/// </summary>
	public static bool m_bRefreshDaily = false;

	// 퀘스트 보상버튼 클릭여부
	public static bool m_bRewardButton = false;
	// 카메라 못움직이게 할때
	public static bool m_bTalking = false;

	//퀘스트 호출 순서대로 저장 리스트 추가
	public static List<string> ListForInGameLanding = new List<string>();
	/// <summary>
	/// MakeCompareCategory rebuilds all three lists on each Load; one category can sit in more than
	/// one list, for example Jerking is in both the landing and the ready list.
	/// </summary>
	public static List<string> ListForInGameReady = new List<string>();
	public static List<string> ListForOther = new List<string>();

	//호출돼는 위치가 달라서 따로 리스트 선언해서 저장.


	
	public static QuestInfo Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new QuestInfo();
			}
			
			return sInstance;
		}
	}

	public QuestInfo()
	{
	}

	/// <summary>
	/// Zeros the five spin slots in place rather than replacing the array, so code holding the
	/// array reference sees the reset too.
	/// </summary>
	public void ResetQuestCountValue()
	{
		// 카메라설정 수정됐을 때 이미 진행중인 퀘스트의 카운트를 초기화시킴
		for (int i = 0; i < m_arrConsecutiveSpinsSuccess.Length ; i++)
		{
			m_arrConsecutiveSpinsSuccess[i] = 0;
		}

		m_iUseStunCount = 0;
		m_iUseJerkingCount = 0;
	}

	/// <summary>
	/// Clears both main-quest dictionaries and fills them from the saved params. If there are none,
	/// the player is treated as new: one empty-param entry per GameData main quest is added to
	/// UserInfo.ListQuestParam before registering it. Re-running Load rebuilds everything except
	/// the quest chain.
	/// </summary>
	public void Load()
	{
		if (ListComplete == null)
			ListComplete = new List<QuestDataAndParam>();

		// Clearing here drops any completion entries still queued from before the reload.
		ListComplete.Clear(); //달성 퀘스트 리스트 초기화

		BCryptList<FishingQuestParam> ListParam = UserInfo.ListQuestParam;
		
		QuestDataAndParam qp = null;

		m_dicQuest.Clear();
		m_dicMapQuest.Clear();

		if (ListParam.Count > 0)
		{
			// 유저 기존 퀘스트 데이터
			foreach (FishingQuestParam param in ListParam)
			{
				qp = new QuestDataAndParam(param);
				qp.Type = QuestType.Main;
				AddMainQuestDataAndParam(qp);
			}
		}
		else
		{
			// 신규유저
			FishingQuestParam param = null;
			// An empty param string means the quest starts unfinished, because it cannot equal
			// CompleteFlag.
			foreach (QuestData quest in GameData.GetMainQuestList())
			{
				param = new FishingQuestParam();
				param.m_strQuestID = quest.m_strID;
				param.m_strParam = string.Empty;
				UserInfo.ListQuestParam.Add(param);
				qp = new QuestDataAndParam(param);
				qp.Type = QuestType.Main;
				AddMainQuestDataAndParam(qp);
			}
		}

		//1. m_dicMapQuest에 로드한 각 퀘스트들을 퀘스트ID 오름차순 으로 정렬 (Sort)
		foreach (List<QuestDataAndParam> qpList in m_dicMapQuest.Values)
		{
			// The sort runs after AddMainQuestDataAndParam has set m_iQuestIdxInMap, so those
			// indices follow load order. GetDoingQuest resets the index of the quest it returns to
			// its sorted position.
			qpList.Sort(delegate(QuestDataAndParam p1, QuestDataAndParam p2){
				return p1.m_data.m_strID.CompareTo(p2.m_data.m_strID);
			});
		}
		
		// SetDailyQuest may reroll and save; MakeQuestChain builds only on its first call;
		// MakeCompareCategory rebuilds the lists each time.
		SetDailyQuest();
		MakeQuestChain();
		MakeCompareCategory();


		// 중복제거코드
		// 다음 데이터가 현재 데이터와 같으면 리스트에서 삭제
		for (int i = 0; i<UserInfo.ListQuestParam.Count; i++)
		{
			FishingQuestParam param1 = UserInfo.ListQuestParam.At(i);
			int j = i + 1;
			
			while (j < UserInfo.ListQuestParam.Count)
			{
				FishingQuestParam param2 = UserInfo.ListQuestParam[j];
				
				// j only advances when the ids differ, because a removal shifts the next param
				// into slot j. The dictionaries were built before this pass, so it changes only
				// the saved list.
				if (param1.m_strQuestID != param2.m_strQuestID)
				{
					j++;
				}
				else 
				{
					if (D.L)
					{
						Debug.LogWarning("UserInfo.Load: duplicate quest_id=" + param2.m_strQuestID);
					}
					UserInfo.ListQuestParam.Remove(param2);
				}
			}
		}

		//2. UserInfo.ListQuestParam의 각각 Param 들이 GameData.IsQuest(qid)로 존재하는지 체크하여 없으면 UserInfo.ListQuestParam에서 삭제함.
		int i1 = 0;
		// The index advances only for params whose quest id GameData.IsQuest accepts; on a removal
		// the same index is checked again.
		while (i1 < UserInfo.ListQuestParam.Count)
		{
			FishingQuestParam param = UserInfo.ListQuestParam[i1];
			

			if (GameData.IsQuest(param.m_strQuestID))
			{
				//qid가 존재할 때
				i1++;
			}
			else
			{
				UserInfo.ListQuestParam.Remove(param);
			}
		}

		int j2 = 0;
		// Same pruning for the saved daily params; m_dicCurrDailyQuest was already built from this
		// list by SetDailyQuest above and is not changed here.
		while (j2 < UserInfo.Data.m_listQuestDailyParam.Count)
		{
			FishingQuestParam param = UserInfo.Data.m_listQuestDailyParam[j2];
			
			if (GameData.IsQuest(param.m_strQuestID))
			{
				j2++;
			}
			else
			{
				if (D.L) {
					Debug.Log("UserInfo.Load: unknown quest_id=" + param.m_strQuestID);
				}

				UserInfo.Data.m_listQuestDailyParam.Remove(param);
			}
		}
	}

	void TestSetting()
	{
		List<QuestDataAndParam> list;
		string id = string.Empty;

		foreach (MapData data in GameData.ListMap)
		{
			id = data.m_strID;
			list = GetByMapID(id);
			int idx = 0;

			foreach (QuestDataAndParam qp in list)
			{
				if (qp.m_data.m_strID == "Q01034")
				{
					qp.Type = QuestType.Main;
					qp.m_iQuestIdxInMap = idx;
					return;
				}
				
				idx++;

				qp.m_param.m_strParam = CompleteFlag;
				m_prevMainQuest = qp;
			}
		}
	}

	/// <summary>
	/// Looks up main quests only; daily quests and ids not loaded give null.
	/// </summary>
	public QuestDataAndParam GetByQuestID(string questid)
	{
		if (m_dicQuest.ContainsKey(questid))
		{
			return m_dicQuest[questid];
		}
		else
		{
			return null;
		}
	}

	// POP UP MNG
	public List<QuestDataAndParam> GetByMapID(string mapid)
	{
		// Returns the stored list itself, so changes a caller makes alter the quest state; an
		// unknown map gets a new empty list that is not stored.
		if (m_dicMapQuest.ContainsKey(mapid))
		{
			return m_dicMapQuest[mapid];
		}
		
		return new List<QuestDataAndParam>();
	}

	/// <summary>
	/// Calls SetDailyQuest first, so it can reroll and save; the result is a new list, while its
	/// elements are the shared objects.
	/// </summary>
	public List<QuestDataAndParam> GetDaily()
	{
		SetDailyQuest();

		List<QuestDataAndParam> listResult = new List<QuestDataAndParam>();

		foreach (QuestDataAndParam qp in m_dicCurrDailyQuest.Values)
		{
			listResult.Add(qp);
		}
 
		return listResult;
	}

	// 각 맵에 대해 이전 맵 아이디를 저장함.
	private Dictionary<string, string>m_dicQuestChain;
	/// <summary>
	/// Last finished quest that GetDoingQuest passed over; it is shared across maps, so it reflects
	/// whichever map was queried last, and is null until then.
	/// </summary>
	private QuestDataAndParam m_prevMainQuest;


	/// <summary>
	/// Runs once, mapping each map id to the id of the map before it in GameData.ListMap. Maps
	/// whose id contains "_04" get no entry and are skipped as predecessors. For [M_01, M_02, M_04,
	/// M_05] it records M_02→M_01 and M_05→M_02. The first map gets no entry. Dictionary.Add throws
	/// if a map id repeats.
	/// </summary>
	private void MakeQuestChain()
	{
		if (m_dicQuestChain == null)
		{
			m_dicQuestChain = new Dictionary<string, string>();
		}
		else
		{
			return;
		}

		MapData prevMapData = null;
		MapData currMapData = null;
		for(int i = 1; i < GameData.ListMap.Count; i++)
		{
			currMapData = GameData.ListMap[i];
			prevMapData = GameData.ListMap[i-1];

			if(currMapData.m_strID.Contains("_04"))
			{
				continue;
			}

			if(prevMapData.m_strID.Contains("_04"))
			{
				// Stepping back two slots skips the "_04" map, so the map after it chains to the
				// one before it.
				prevMapData = GameData.ListMap[i-2];
			}
				
			m_dicQuestChain.Add(currMapData.m_strID, prevMapData.m_strID);
		}
	}

	/// <summary>
	/// Clears before adding, so repeated Loads do not pile up duplicates; within each list, the
	/// order of the Add calls is the list order.
	/// </summary>
	private void MakeCompareCategory()
	{
		ListForInGameLanding.Clear();
		ListForInGameReady.Clear();
		ListForOther.Clear();

		ListForInGameLanding.Add(PerformCategory_Fish);
		ListForInGameLanding.Add(PerformCategory_FishSize);
		ListForInGameLanding.Add(PerformCategory_MeterInside);
		ListForInGameLanding.Add(PerformCategory_MeterOutside);
		ListForInGameLanding.Add(PerformCategory_RarityOver);
		ListForInGameLanding.Add(PerformCategory_RarityUnder);
		ListForInGameLanding.Add(PerformCategory_SecOver);
		ListForInGameLanding.Add(PerformCategory_SecUnder);

		ListForInGameLanding.Add(PerformCategory_Jerking);
		ListForInGameLanding.Add(PerformCategory_Stun);
		ListForInGameLanding.Add(PerformCategory_Spin);

		ListForInGameLanding.Add(PerformCategory_Skills);


		ListForInGameReady.Add(PerformCategory_FishTank);
		ListForInGameReady.Add(PerformCategory_Gold);

		ListForInGameReady.Add(PerformCategory_Item);

		ListForInGameReady.Add(PerformCategory_Jerking);

		ListForInGameReady.Add(PerformCategory_Stun);

		ListForInGameReady.Add(PerformCategory_Spin);

		ListForInGameReady.Add(PerformCategory_Skills);

		ListForInGameReady.Add(PerformCategory_Contest);
		
		ListForInGameReady.Add(PerformCategory_FriendInvite);

		ListForOther.Add(PerformCategory_Gold);
		ListForOther.Add(PerformCategory_Item);
		ListForOther.Add(PerformCategory_FishTank);
		ListForOther.Add(PerformCategory_Gacha);
		ListForOther.Add(PerformCategory_FriendInvite);
		ListForOther.Add(PerformCategory_FriendVisit);
	}

	// Quest Chain 만들고 첫번째 맵아이디를 비교해서 이전맵완료여부 체크
	private bool CheckFirstMap(string mapId)
	{
		// Case-insensitive match against the first map in GameData.ListMap.
		if(string.Compare(GameData.ListMap[0].m_strID, mapId, true) == 0)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Needs MakeQuestChain to have run, since m_dicQuestChain is read directly. A map without a
	/// chain entry returns true only when it is the first map; any other unchained map, such as a
	/// "_04" map, returns false. An empty quest list for the previous map also gives false.
	/// </summary>
	public bool CheckPrevQuestComplete(string mapId)
	{
		// 초기 진입한 맵에 대한 예외처리
		// 초기 진입한 맵에 대해서만 예외로 처리(return) 하고 있음.
		
		// 예 : 맵 a,b,c,d가 있을 때 초기 진입한 맵은 a이 경우 m_dicQuestChain 에서 해당 a에 대한
		// 키값이 없으니 true를 반환함.

		bool completeQuest = false;

		if (!m_dicQuestChain.ContainsKey(mapId))
		{
			if(CheckFirstMap(mapId))
			{
				return true;
			}

			return false;
		}

		string id = m_dicQuestChain[mapId];
		List<QuestDataAndParam> list = GetByMapID(id);
		

		// 2. 매개변수로 들어오는 map id의 이전맵 의 퀘스트가 완료됐는지 체크
		// 예) m_dicQuestChain 데이터 중 mapId = OpenWorld_02_a03, id = OpenWorld_02_a02,
		// GetByMapID(id) 는 OpenWorld_02_a02 맵의 퀘스트 리스트.
		foreach (QuestDataAndParam qp in list)
		{
			if (qp.IsComplete && qp.m_param.m_strParam.CompareTo(CompleteFlag) == 0)
			{
				completeQuest = true;
			}
			else
			{
				completeQuest = false;
			}
		}

		return completeQuest;
	}

	/// <summary>
	/// Valid only after GetDoingQuest or GetDoingQuestList has run for some map.
	/// </summary>
	public QuestDataAndParam GetPrevMainQuest()
	{
		return m_prevMainQuest;
	}

	// 등록된 순서대로 퀘스트를 리턴 함.
	public QuestDataAndParam GetDoingQuest(string mapid)
	{
		// Walks the map's quests in sorted order and returns the first unfinished one, marking it
		// Main with its list position as index. For [Q1 finished, Q2 finished, Q3 open] it sets
		// the previous quest to Q2 and returns Q3 with index 2. It returns null when every quest
		// is finished or the map is unknown.
		List<QuestDataAndParam> list = GetByMapID(mapid);
		QuestDataAndParam qp = null;
		
		for (int i=0; i<list.Count; i++)
		{
			qp = list[i];

			if (qp.IsComplete && qp.m_param.m_strParam.CompareTo(CompleteFlag) == 0)
			{
				m_prevMainQuest = qp;
			}
			else
			{
				qp.Type = QuestType.Main;
				qp.m_iQuestIdxInMap = i;
				return qp;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Unfinished daily quests come first, each re-marked Daily; then at most one main quest per
	/// map, in GameData.ListMap order. It reads the daily dictionary without rerolling it, and it
	/// updates m_prevMainQuest through GetDoingQuest.
	/// </summary>
	public List<QuestDataAndParam> GetDoingQuestList()
	{
		List<QuestDataAndParam> list = new List<QuestDataAndParam>();

		foreach(QuestDataAndParam qp in m_dicCurrDailyQuest.Values)
		{
			if (qp.IsComplete == true && qp.m_param.m_strParam.CompareTo(CompleteFlag) == 0)
			{
				// 완료된 퀘스트는 continue
				continue;
			}
			else
			{
				qp.Type = QuestType.Daily;
				list.Add(qp);
			}
		}
		QuestDataAndParam questItem;

		//마을 갯수
		int count = GameData.ListMap.Count;

		MapData data;
		for (int i = 0; i < count; i++)
		{
			data = GameData.ListMap[i];

			questItem = GetDoingQuest(data.m_strID);

			if (questItem != null)
			{
				list.Add(questItem);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the live static list, which is null until Load has run.
	/// </summary>
	public List<QuestDataAndParam> GetCompleteList()
	{
		return ListComplete;
	}

	/// <summary>
	/// Quests without QuestData are logged and skipped. The index in the map is the list length
	/// before the add, so the third quest added for a map gets index 2.
	/// </summary>
	private void AddMainQuestDataAndParam(QuestDataAndParam qp)
	{
		if (qp.m_data == null)
		{
			if (D.L) {
				Debug.LogError("qp.m_data == null");
			}
			
			return;
		}
		
		string strQuestID = qp.m_data.m_strID;
		string strMapID = qp.m_data.m_strMap;
		
		if (!m_dicQuest.ContainsKey(strQuestID))
		{
			m_dicQuest.Add(strQuestID, qp);
		}
		
		// 속한 맵아이디가 m_dicMapQuest에 없으면 맵 퀘스트 리스트 추가.
		if (!m_dicMapQuest.ContainsKey(strMapID))
		{
			m_dicMapQuest.Add(strMapID, new List<QuestDataAndParam>());
		}
		
		qp.m_iQuestIdxInMap = m_dicMapQuest[strMapID].Count;
		m_dicMapQuest[strMapID].Add(qp);
	}

	/// <summary>
	/// Quest ids are compared case-insensitively, so adding a quest already queued does nothing.
	/// </summary>
	public void AddComplete(QuestDataAndParam qp)
	{
		List<QuestDataAndParam> list = QuestInfo.Instance.GetCompleteList();
		QuestDataAndParam qp2 = null;

		for (int i=0; i<list.Count; i++)
		{
			qp2 = list[i];

			if (string.Compare(qp2.m_data.m_strID, qp.m_data.m_strID, true) == 0)
			{
				return;
			}
		}
		
		ListComplete.Add(qp);
	}

	/// <summary>
	/// Completions leave in the order AddComplete queued them; an empty queue only logs.
	/// </summary>
	public void RemoveFirstComplete()
	{
		if (ListComplete.Count > 0)
		{
			ListComplete.RemoveAt(0);
		}
		else
		{
			if (D.L) {
				Debug.LogWarning("ListComplete count! " + ListComplete.Count);
			}
		}
	}

	public void ClearCompleteList()
	{
		ListComplete.Clear();
	}

	/// <summary>
	/// Picks one daily quest by weight from the given difficulty. The roll runs from 1 to the sum
	/// of all weights at that difficulty, and the eligible quests then subtract their weights in
	/// turn. For weights 5, 3, 2 and a roll of 7: 7−5=2, then 2−3=−1, so the second quest wins. The
	/// pick is returned as a new quest with an empty param string.
	/// </summary>
	private QuestDataAndParam GetRandomDailyQuest(int iDifficultyLevel)
	{
		 List<QuestData> list = GameData.GetDailyQuestList(iDifficultyLevel);
		
		// 전부 다 더함
		int iSum = 0;
		foreach (QuestData quest in list)
		{
			iSum += quest.m_iProbablity;
		}

		bool bValidData = false;
		bool bConflictData = false;
		
		// Unity's integer Random.Range excludes its upper bound, hence the +1.
		int iProbability = UnityEngine.Random.Range(1, iSum + 1);   // 확률만큼 난수 생성

		// A snapshot of the picks made so far; SetDailyQuest adds each pick before asking for the
		// next, so later picks avoid earlier ones.
		List<QuestDataAndParam> listQuest = new List<QuestDataAndParam>(m_dicCurrDailyQuest.Values);
		
		int userLevel = GameData.GetLevelByExp(UserInfo.Data.m_iExp);
		
		
		while (true)
		{	
			bValidData = false;
			
			foreach (QuestData questTemp in list)   // 모든 QuestData를 돌면서
			{	
				if (userLevel < questTemp.m_iMinLevel) 
				{
					continue;
				}
				// A maximum level of zero or less excludes the quest at every player level.
				if (questTemp.m_iMaxLevel <= 0 || userLevel > questTemp.m_iMaxLevel)
				{
					continue;
				}
				
				if (questTemp.m_strCategory == QuestInfo.PerformCondition_Collect)
				{
					continue;
				}
				
				bConflictData = false;
   				foreach (QuestDataAndParam currQuest in listQuest)
				{
					// A quest is rejected when a current daily quest already has the same category
					// and perform condition.
					if (currQuest.m_data.m_strCategory == questTemp.m_strCategory &&
						currQuest.m_data.m_strPerformCondition == questTemp.m_strPerformCondition)
					{
						bConflictData = true;
						break;
					}
				}
				
				if (bConflictData)   // 충돌하면
				{
					continue;
				}
				
				int iTemp = questTemp.m_iProbablity;   // 그 QuestData의 확률 추출
				if (iTemp > 0)
				{
					bValidData = true;
				}
				else
				{
					bValidData = false;
				}
				
				// The roll keeps shrinking across passes, so a walk that ends without a pick
				// resumes on the next pass from the leftover value.
				iProbability -= iTemp;   // 추출한 확률값에서 QuestData의 확률값을 뺀다
				if (iProbability < 0)
				{
					FishingQuestParam p = new FishingQuestParam();
					p.m_strQuestID = questTemp.m_strID;
					p.m_strParam = string.Empty;
					return new QuestDataAndParam(p);
				}
			}
			
			// bValidData reflects only the last eligible quest seen, and is false when none was
			// eligible; a false value ends the search with null.
			if (!bValidData)
			{
				if (D.L) {
					Debug.LogWarning("bValidData false");
				}
				break;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Rerolls when the remaining time is not negative and the stored date string differs from
	/// UnityUtil.GetDate8Now(), or when no daily params are saved, or when m_bRefreshDaily is set.
	/// Otherwise it rebuilds the dictionary from the saved params.
	/// </summary>
	private void SetDailyQuest()
	{
		// userinfo에서 날짜 비교해서 퀘스트 리프레시 해줌.
		
		bool bGetNewQuest = false;
		string strLastDate = UserInfo.Data.m_strDailyQuestDate;
		string strNow = UnityUtil.GetDate8Now();

		if (GetRemainTime().TotalSeconds >= 0 && strLastDate != strNow)
		{
			bGetNewQuest = true;
		}
		
		if (bGetNewQuest || UserInfo.Data.m_listQuestDailyParam.Count == 0 || m_bRefreshDaily)
		{	
			if (D.L) {
				Debug.LogError("GameData.GetLevelByExp(UserInfo.Data.m_iExp) : " + GameData.GetLevelByExp(UserInfo.Data.m_iExp));
			}

			m_dicCurrDailyQuest.Clear();
			
			m_bRefreshDaily = false;
			
			// One pick each for difficulty 11, 12 and 13, in that order; a null pick is skipped,
			// so fewer than three daily quests can result.
			QuestDataAndParam qp = GetRandomDailyQuest(11);
			if (qp != null)
				m_dicCurrDailyQuest.Add(qp.m_param.m_strQuestID, qp);
			
			qp = GetRandomDailyQuest(12);
			if (qp != null)
				m_dicCurrDailyQuest.Add(qp.m_param.m_strQuestID, qp);
			
			qp = GetRandomDailyQuest(13);
			if (qp != null)
				m_dicCurrDailyQuest.Add(qp.m_param.m_strQuestID, qp);
			
			// The saved list is rewritten with fresh empty params, so progress on the old daily
			// quests is gone. Then the date, the deadline and the save follow.
			UserInfo.Data.m_listQuestDailyParam.Clear();
			FishingQuestParam param = null;

			foreach (QuestDataAndParam item in m_dicCurrDailyQuest.Values)
			{
				param = new FishingQuestParam();
				param.m_strQuestID = item.m_param.m_strQuestID;
				param.m_strParam = string.Empty;
				UserInfo.Data.m_listQuestDailyParam.Add(param);
			}
			
			UserInfo.Data.m_strDailyQuestDate = strNow;

			UpdateLastDailyQuestDate();

			UserInfo.Save();
		}
		else
		{
			// Each saved param is wrapped directly, so progress written to these objects reaches
			// the saved list.
			m_dicCurrDailyQuest.Clear();

			foreach (FishingQuestParam param in UserInfo.Data.m_listQuestDailyParam)
			{
				m_dicCurrDailyQuest.Add(param.m_strQuestID, new QuestDataAndParam(param));
			}
		}
	}

	// POP UP
	// 지금 구매한 아이템에대한 퀘스트 진행중인 항목을 체크해서 구매를 할 수 있게
	public bool IsBuyQuestItem(string strItemID)
	{
		// True when any in-progress quest is an Item quest with the Buy condition whose target
		// matches the item id, ignoring case. Each call rebuilds the whole in-progress list.
		List<QuestDataAndParam> list = Instance.GetDoingQuestList();
		
		bool bQuestComplete = false;
		
		foreach (QuestDataAndParam data in list)
		{
			if (data.m_data.m_strCategory == QuestInfo.PerformCategory_Item &&
				data.m_data.m_strPerformCondition == QuestInfo.PerformCondition_Buy &&
					string.Compare(strItemID, data.m_data.m_strPerformTarget, true) == 0)
			{
				bQuestComplete = true;
				break;
			}
		}
		
		return bQuestComplete;
	}
	
	// POP UP
	// 지금 장착한 아이템에대한 퀘스트 진행중인 항목을 체크
	public bool IsEquipQuestItem(string strItemID)
	{
		// Same test as IsBuyQuestItem but for the Equip condition.
		List<QuestDataAndParam> list = Instance.GetDoingQuestList();
		
		bool bQuestComplete = false;
		
		foreach (QuestDataAndParam data in list)
		{
			if (data.m_data.m_strCategory == QuestInfo.PerformCategory_Item
				&& data.m_data.m_strPerformCondition == QuestInfo.PerformCondition_Equip
					&& string.Compare(strItemID, data.m_data.m_strPerformTarget, true) == 0)
			{
				bQuestComplete = true;
				break;
			}
		}
		
		return bQuestComplete;
	}

	public bool IsUpgradeQuestItem(string strItemID)
	{
		// Same test as IsBuyQuestItem but for the Upgrade condition.
		List<QuestDataAndParam> list = Instance.GetDoingQuestList();
		
		bool bQuestComplete = false;
		
		foreach (QuestDataAndParam data in list)
		{
			if (data.m_data.m_strCategory == QuestInfo.PerformCategory_Item
				&& data.m_data.m_strPerformCondition == QuestInfo.PerformCondition_Upgrade
					&& string.Compare(strItemID, data.m_data.m_strPerformTarget, true) == 0)
			{
				bQuestComplete = true;
				break;
			}
		}
		
		return bQuestComplete;
	}


	public bool CheckQuestMark(string strCompareCategory, string strCurrMapId)
	{
		// A quest of the given category counts when CheckTargetAll accepts its map or its map
		// equals the current map.
		List<QuestDataAndParam>  list = Instance.GetDoingQuestList();
		
		bool bQuestMark = false;
 		
		foreach (QuestDataAndParam data in list)
		{
			if (data.m_data.m_strCategory != strCompareCategory)
			{
				continue;
			}
			
			if(!data.CheckTargetAll(data.m_data.m_strMap) && data.m_data.m_strMap != strCurrMapId)
			{
				continue;
			}
			
			bQuestMark = true;
		}
		
		return bQuestMark;
	}
	
	public bool CheckDoingQuestCategoryAndMap(string strCompareMap, string strCompareCategory)
	{
		// Both the map and the category must match exactly and case-sensitively.
		List<QuestDataAndParam>  list = Instance.GetDoingQuestList();
		
		bool bQuestMark = false;
 		
		foreach (QuestDataAndParam data in list)
		{
			if (data.m_data.m_strMap == strCompareMap && data.m_data.m_strCategory == strCompareCategory)
			{
				bQuestMark = true;
			}
		}
		
		return bQuestMark;
	}

	public bool CheckDoingQuestCategory(string strCompareCategory)
	{
		// True as soon as any in-progress quest has the category; the loop does not stop early,
		// but the result is the same.
		List<QuestDataAndParam>  list = Instance.GetDoingQuestList();

		bool bQuestMark = false;

		foreach (QuestDataAndParam data in list)
		{
			if (data.m_data.m_strCategory == strCompareCategory)
			{
				bQuestMark = true;
			}
		}

		return bQuestMark;
	}

	public bool CheckDoingQuestMatching(string strCompareCategory, string[] strCompareCondition)
	{
		// Needs the category plus any one of the listed conditions; an empty condition array gives
		// false.
		List<QuestDataAndParam> list = Instance.GetDoingQuestList();

		bool bQuestMark = false;

		foreach (QuestDataAndParam data in list)
		{
			if(data.m_data.m_strCategory != strCompareCategory)
			{
				continue;
			}

			for(int i=0; i<strCompareCondition.Length; i++)
			{
				if(data.m_data.m_strPerformCondition == strCompareCondition[i])
				{
					bQuestMark = true;
					break;
				}
			}

			if(bQuestMark)
			{
				break;
			}
		}
		return bQuestMark;
	}

	/// <summary>
	/// 퀘스트 표시툴이 들어 가는 위치가 많아져서 공통 함수 따로 만듬
	/// </summary>
	public void UpdateQuestMarkUI()
	{
		// At most one scene branch runs. The shop and friend popups are refreshed afterwards in
		// every scene: the shop only while it is shown, the friend popups whenever they exist.
		if (UnityScene.IsInGame)
		{
			InGameEquipUI3.Instance.UpdateQuestMark();
			PopupInGamePauseCamera.Instance.UpdateQuestMark();
			TopbarV2UI.Instance.UpdateQuestMark();
		}
		else if(UnityScene.IsInMainTitle)
		{

			MainTitleScene.Instance.UpdateQuestMark();
			MainTitleScene.Instance.UpdateNewMark();
			MainTitleBottomUI.Instance.UpdateQuestMark();
			MainTitleBottomUI.Instance.UpdateNewMark();
		} 
		else if(UnityScene.IsInAqua)
		{
			if(PopupAquaListCamera.Instance != null)
			{
				PopupAquaListCamera.Instance.UpdateAquaListUI();
			}

			if(PopupAquaMoveListCamera.Instance != null)
			{
				PopupAquaMoveListCamera.Instance.UpdateQuestMark();
			}
		}
		else if(UnityScene.IsInGacha)
		{
			GachaV2UICamera.Instance.UpdateQuestMark();
		}
		else if(UnityScene.IsInWorldMap)
		{
			WorldMapBottomUI.Instance.UpdateQuestMark();
			WorldMapBottomUI.Instance.UpdateNewMark();
		}

		// 상점 퀘스트 마크
		if(PopupShopV7Camera.Instance != null && PopupShopV7Camera.Instance.IsShow)
		{
			PopupShopV7Camera.Instance.UpdateDoingQuestList();
			PopupShopV7Camera.Instance.UpdateQuestMarkInShop();
			PopupShopV7Camera.Instance.m_detail.UpdateUI();
		}
		
		if(PopupFriendV3Camera.Instance != null)
		{
			PopupFriendV3Camera.Instance.UpdateQuestMark();
		}

		if(PopupFriendV3InviteCamera.Instance != null)
		{
			PopupFriendV3InviteCamera.Instance.UpdateQuestMark();
		}
	}

	public TimeSpan GetRemainTime()
	{
		// Positive before the daily deadline and negative after it; with a deadline at midnight
		// and the time now 23:00, it is one hour.
		TimeSpan remainTimeSpan = UserInfo.LastDailyQuestDate - DateTime.Now;

		return remainTimeSpan;
	}

	// 하루가 넘어가는 시간 체크 하여 연장시킴.
	public bool UpdateLastDailyQuestDate()
	{
		// Once local time passes the deadline, the deadline moves to tomorrow's midnight and the
		// method returns true. Example: deadline yesterday at 00:00, now 10:00 today, so the new
		// deadline is tomorrow at 00:00.
		if (DateTime.Now > UserInfo.LastDailyQuestDate)
		{	
			UserInfo.LastDailyQuestDate = DateTime.Today;
			UserInfo.LastDailyQuestDate = UserInfo.LastDailyQuestDate.AddDays(1);

			return true;
		}

		return false;
	}


}
