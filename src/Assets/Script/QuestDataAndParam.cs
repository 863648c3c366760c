/*
 * Pairs one quest's live progress with its static quest definition and turns the pair into a
 * completion check and localized display text. The definition is looked up by quest ID through
 * GameData.GetQuest and cached. Progress lives in m_param as text. The requirement comes from the
 * definition's category, perform condition, perform target and perform param. IsComplete compares
 * the parsed progress with the parsed requirement, GetDailyQuestDesc builds a one-line
 * description, and GetConditionText dispatches on category to a builder that returns an objective
 * string and a "progress / required" string. Every text builder reads m_data without a null check,
 * so a quest with no definition must be screened with IsExists first.
 */
using UnityEngine;

public class QuestDataAndParam
{
    private QuestType m_eQuestType;
    public int m_iQuestIdxInMap;
    /// <summary>
    /// Cache behind m_data. It is reused only while its m_strID still equals m_param.m_strQuestID.
    /// </summary>
    private QuestData m_dataQuest;
    /// <summary>
    /// Live progress state. m_strQuestID selects the definition, and m_strParam holds the progress
    /// count as text. The value "c" in m_strParam counts as complete whatever the requirement is.
    /// </summary>
    public FishingQuestParam m_param;

    public QuestDataAndParam(FishingQuestParam param)
    {
        // Assigned before the check calls, because the quest ID behind every m_data lookup is read
        // from m_param.
        m_param = param;
        CheckValidLocalizationText();
        CheckValidData();
    }

    /// <summary>
    /// Resolves the definition lazily. The quest ID is read fresh on every access, so replacing
    /// m_param or its ID makes the next read fetch the matching definition instead of returning a
    /// stale one.
    /// </summary>
    public QuestData m_data
    {
        get
        {
            // An empty ID yields null without calling GameData, and IsExists then reports false.
            if (m_param.m_strQuestID.Length <= 0)
                return null;
            // Cache hit: for example, with "A" cached and the ID still "A", no lookup happens. If
            // the ID has become "B", the code falls through and the cache is refilled.
            if (m_dataQuest != null && m_param.m_strQuestID == m_dataQuest.m_strID)
                return m_dataQuest;
            // The result, including null, is stored. A null result is not treated as a cache hit,
            // so each later access retries the lookup.
            m_dataQuest = GameData.GetQuest(m_param.m_strQuestID);
            return m_dataQuest;
        }
    }

    public QuestType Type
    {
        get { return m_eQuestType; }
        set { m_eQuestType = value; }
    }

    public bool IsExists
    {
        // Goes through m_data, so it may trigger the GameData lookup. Check it before calling any
        // text method.
        get { return null != m_data; }
    }

    public bool IsComplete
    {
        get { return IsQuestComplete(); }
    }

    // 데이터 오류 처리
    private void PrintDataError(string strMsg)
    {
        // Writes the error only while D.L is true, prefixing it with the quest ID so the log line
        // points at the bad data row.
        if (D.L)
            Debug.LogError("Quest ID : " + m_param.m_strQuestID + " - " + strMsg);
    }

    private void CheckValidLocalizationText()
    {
    }

    private void CheckValidData()
    {
    }

    // 퀘스트 수행 목표
    public bool CheckPerformTarget(string strTarget)
    {
        // The comparison ignores case, so "Carp" matches a perform target of "carp". Needs a
        // non-null m_data.
        if (string.Compare(strTarget, m_data.m_strPerformTarget, true) == 0)
            return true;

        return false;
    }

    // 목표에 all이 있는지?
    public bool CheckTargetAll(string strTarget)
    {
        // Treats both "all" and "none" as the wildcard target, ignoring case. For example, "NONE"
        // returns true, and any specific ID returns false.
        if (string.Compare(strTarget, "all", true) == 0 ||
            string.Compare(strTarget, "none", true) == 0)
            return true;

        return false;
    }

    // 목표에 all이 있는지?
    public bool CheckTargetAll()
    {
        // Same wildcard test as the overload above, applied to the definition's own perform
        // target. The text builders use it to choose between the generic text and the named-target
        // text.
        string strPerformTarget = m_data.m_strPerformTarget;
        if (string.Compare(strPerformTarget, "all", true) == 0 ||
            string.Compare(strPerformTarget, "none", true) == 0)
            return true;

        return false;
    }

    // 퀘스트 완료 체크
    private bool IsQuestComplete()
    {
        // A missing definition never counts as complete, so IsComplete is safe to call even when
        // IsExists is false.
        if (m_data == null) return false;

        string strCategory = m_data.m_strCategory;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;

        // "c" short-circuits before any parsing, which marks a quest complete regardless of its
        // numeric requirement.
        if (strParam == "c") return true;

        int iParam = 0, iPerformParam = 0;
        // A failed parse leaves the value at 0. For example, empty progress against a perform
        // param of "5" compares 0 >= 5 and gives false.
        int.TryParse(strParam, out iParam);
        int.TryParse(strPerformParam, out iPerformParam);

        // For these four categories, the perform param holds a measure used in the objective text
        // rather than a count. The requirement is forced to a single success, so progress "1"
        // completes the quest and "0" does not.
        if ("meterinside" == strCategory ||
            "meteroutside" == strCategory ||
            "secondover" == strCategory ||
            "secondunder" == strCategory)
        {
            iPerformParam = 1;
        }

        // Example: progress "3" with perform param "5" gives false, while "5" or "7" gives true.
        return (iParam >= iPerformParam) ? true : false;
    }

    // 데일리 퀘스트 상태 텍스트
    public string GetDailyQuestDesc()
    {
        string strDesc = string.Empty;
        string strCategory = m_data.m_strCategory;

        // Covers fewer categories than GetConditionText. Categories such as "item", "gacha",
        // "skills" or the meter and second ones fall to the default branch and produce "Error".
        switch (strCategory)
        {
            case "fishing":
                strDesc = GetFishingDescText();
                break;

            case "gold":
                strDesc = GetGoldDescText();
                break;

            case "consecutivespins":
                strDesc = GetSpinDescText();
                break;

            case "stungage":
                strDesc = GetStunDescText();
                break;

            case "fishtank":
                strDesc = GetFishTankDescText();
                break;

            case "stargradeover":
                strDesc = GetRarityOverDescText();
                break;

            case "stargradeunder":
                strDesc = GetRarityUnderDescText();
                break;

            case "jerking":
                strDesc = GetJerkingDescText();
                break;

            case "fishsize":
                strDesc = GetFishSizeDescText();
                break;
            // The unknown category is logged only while D.L is true, but "Error" is returned
            // either way so the UI still gets a string.
            default:
                if (D.L) Debug.LogError("Unknown category : " + strCategory);
                strDesc = "Error";
                break;
        }

        return strDesc;
    }

    private string GetFishingDescText()
    {
        string strPerformParam = m_data.m_strPerformParam;
        // Only the required count fills the localized template. The current progress is not part
        // of the description.
        string strDesc = Localization.Get("#QuestDescCatchAll", strPerformParam);
        return strDesc;
    }

    private string GetGoldDescText()
    {
        string strPerformParam = m_data.m_strPerformParam;
        string strDesc = Localization.Get("#QuestDescEarn", strPerformParam);
        return strDesc;
    }

    private string GetSpinDescText()
    {
        string strPerformTarget = m_data.m_strPerformTarget;
        string strPerformParam = m_data.m_strPerformParam;
        // The target (the spin streak length) is passed before the required count, so the
        // template's placeholders must follow that order.
        string strDesc = Localization.Get("#QuestDescConsecutiveSpins", strPerformTarget, strPerformParam);
        return strDesc;
    }

    private string GetStunDescText()
    {
        string strPerformParam = m_data.m_strPerformParam;
        string strDesc = Localization.Get("#QuestDescStunSuccess", strPerformParam);
        return strDesc;
    }

    private string GetJerkingDescText()
    {
        string strPerformParam = m_data.m_strPerformParam;
        string strDesc = Localization.Get("#QuestDescJerkingSuccess", strPerformParam);
        return strDesc;
    }

    private string GetFishTankDescText()
    {
        string strPerformParam = m_data.m_strPerformParam;
        string strDesc = Localization.Get("#QuestDescAddAquaAll", strPerformParam);
        return strDesc;
    }

    private string GetRarityOverDescText()
    {
        string strPerformTarget = m_data.m_strPerformTarget;
        string strPerformParam = m_data.m_strPerformParam;
        string strDesc = Localization.Get("#QuestDescRarityOverCatch", strPerformTarget, strPerformParam);
        return strDesc;
    }

    private string GetRarityUnderDescText()
    {
        string strPerformTarget = m_data.m_strPerformTarget;
        string strPerformParam = m_data.m_strPerformParam;
        string strDesc = Localization.Get("#QuestDescRarityUnderCatch", strPerformTarget, strPerformParam);
        return strDesc;
    }

    private string GetFishSizeDescText()
    {
        string strPerformTarget = m_data.m_strPerformTarget;
        string strPerformParam = m_data.m_strPerformParam;
        float fLength = 0f;
        // The perform target holds a length as text. A failed parse leaves 0, which is then passed
        // to the length formatter.
        float.TryParse(strPerformTarget, out fLength);
        string strLength = Localization.GetLengthOfFish(fLength, false);
        strLength = string.Format("{0:00}", strLength);
        string strDesc = Localization.Get("#QuestDescFishSizeCatchAll", strLength, strPerformParam);
        return strDesc;
    }

    // 퀘스트 목표 텍스트 (상태 표시용)
    // 0 : 목표, 1 : 수량(완료/대상)
    public string[] GetConditionText(bool bComplete)
    {
        // Returns two strings: index 0 is the objective and index 1 is the progress as "done /
        // required". Passing bComplete true makes the builders show the requirement as already
        // reached.
        string strCategory = m_data.m_strCategory;

        switch (strCategory)
        {
            case "fishing":          // 낚시.
                return GetFishingConditionText(bComplete);

            case "item":             // 아이템.
                return GetItemConditionText(bComplete);

            case "gold":             // 골드벌기.
                return GetGoldConditionText(bComplete);

            case "consecutivespins": // 스핀.
                return GetConsecutiveSpinsConditionText(bComplete);

            case "meterinside":      // 범위 안.
                return GetMeterInsideConditionText(bComplete);

            case "meteroutside":     // 범위 밖.
                return GetMeterOutsideConditionText(bComplete);
            case "secondover":       // 시간 이상.
                return GetSecondOverConditionText(bComplete);
            case "secondunder":      // 시간 이하.
                return GetSecondUnderConditionText(bComplete);

            case "stungage":         // 기절.
                return GetStunConditionText(bComplete);

            case "fishtank":         // 금붕어장.
                return GetFishTankConditionText(bComplete);

            case "stargradeover":    // 희귀도 이상.
                return GetRarityOverConditionText(bComplete);
            case "stargradeunder":   // 희귀도 이하.
                return GetRarityUnderConditionText(bComplete);

            // "skills" and "jerking" share one builder, which picks its wording from the category
            // itself.
            case "skills":           // 물고기 상태(기술).
            case "jerking":
                return GetSkillsConditionText(bComplete);

            case "fishsize":         // 물고기 크기.
                return GetFishSizeConditionText(bComplete);

            case "gacha":            // 뽑기.
                return GetGachaConditionText(bComplete);

            // Both friend categories share one builder, which switches on the category again to
            // choose the text.
            case "friendinvite":     // 친구.
            case "friendvisit":
                return GetFriendConditionText(bComplete);

            case "contestenter":     // 대회 참가.
                return GetContestEnterConditionText(bComplete);

            // An unknown category falls out of the switch to the two-empty-strings result below,
            // so callers always get a two-element array.
            default:
                if (D.L) Debug.LogError("Unknown category : " + m_data.m_strCategory);
                break;
        }
        return new string[] { string.Empty, string.Empty };
    }

    // 낚시 퀘스트 목표 텍스트
    public string[] GetFishingConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        FishData fishData = null;
        string strFishID = string.Empty;
        string strFishName = string.Empty;

        strFishID = m_data.m_strPerformTarget;
        strPerformParam = m_data.m_strPerformParam;
        // When bComplete is true, the required amount replaces the live progress. For example,
        // progress "2" with perform param "10" shows "10 / 10" instead of "2 / 10".
        strParam = (bComplete) ? strPerformParam : strParam;

        if ("catch" == strCondition)
        {
            int.TryParse(strParam, out iParam);

            // The wildcard target ("all" or "none") gets the generic catch text with no fish name.
            if (CheckTargetAll())
            {
                rgResult[0] = Localization.Get("#QuestConditionCatchAll");
            }
            else
            {
                // The fish lookup only feeds the error log. The displayed name comes from
                // localizing the fish ID directly, so a missing FishData still produces text.
                fishData = GameData.GetFish(strFishID);
                if (fishData == null && D.L)
                    Debug.LogError("Target data error! Target id : " + strFishID);

                strFishName = Localization.Get(strFishID);
                rgResult[0] = Localization.Get("#QuestConditionCatch", strFishName);
            }

            // Progress is shown as the parsed integer, so non-numeric progress appears as 0. The
            // required side is the raw perform param string.
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogWarning("Unknown condition : " + strCondition);

        // A condition other than "catch" only logs a warning and leaves both strings empty.
        return rgResult;
    }

    // 물고기 크기 퀘스트 목표 텍스트
    public string[] GetFishSizeConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        string strTarget = string.Empty;
        string strFishName = string.Empty;
        float fLength = 0f;

        strTarget = m_data.m_strPerformTarget;
        strPerformParam = m_data.m_strPerformParam;
        // The same bComplete substitution as the fishing builder: a completed quest shows the
        // required count as progress.
        strParam = (bComplete) ? strPerformParam : strParam;

        if ("catch" == strCondition)
        {
            int.TryParse(strParam, out iParam);
            // The target is a length, not a fish ID. It is parsed to a float and formatted through
            // Localization.GetLengthOfFish before being placed in the objective.
            float.TryParse(strTarget, out fLength);
            strTarget = Localization.GetLengthOfFish(fLength, false);
            string strLength = string.Format("{0:00}", strTarget);
            rgResult[0] = Localization.Get("#QuestConditionFishSizeCatchAll", strLength);
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogWarning("Unknown condition : " + strCondition);

        return rgResult;
    }

    // 친구 퀘스트 목표 텍스트
    public string[] GetFriendConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCategory = m_data.m_strCategory;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        // Unlike most builders, this one and the contest builder switch on the category rather
        // than the perform condition.
        strParam = (bComplete) ? strPerformParam : strParam;

        // Any other category leaves both strings empty without logging. The dispatcher only routes
        // the two friend categories here.
        switch (strCategory)
        {
            case "friendinvite":
                int.TryParse(strParam, out iParam);
                rgResult[0] = Localization.Get("#QuestConditionFriendInvite");
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;

            case "friendvisit":
                int.TryParse(strParam, out iParam);
                rgResult[0] = Localization.Get("#QuestConditionFriendAquaVisit");
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;
        }

        return rgResult;
    }

    // 대회 참가 퀘스트 목표 텍스트
    public string[] GetContestEnterConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCategory = m_data.m_strCategory;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        strParam = (bComplete) ? strPerformParam : strParam;

        // Only "contestenter" fills the result. Any other category returns two empty strings
        // silently.
        switch (strCategory)
        {
            case "contestenter":
                int.TryParse(strParam, out iParam);
                rgResult[0] = Localization.Get("#QuestConditionContestEnter");
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;
        }

        return rgResult;
    }

    // 뽑기 퀘스트 목표 텍스트
    public string[] GetGachaConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        strParam = (bComplete) ? strPerformParam : strParam;

        // The three gacha conditions share one text and one count. Any other condition returns
        // empty strings without a log entry.
        switch (strCondition)
        {
            case "gachakey":
            case "gachagold":
            case "gachacash":
                int.TryParse(strParam, out iParam);
                rgResult[0] = Localization.Get("#QuestConditionGachaSuccess");
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;
        }

        return rgResult;
    }

    // 아이템 퀘스트 목표 텍스트
    public string[] GetItemConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        string strTarget = m_data.m_strPerformTarget;
        string strTargetName = string.Empty;

        // The bComplete substitution happens before the switch, so every item condition shows
        // "required / required" once complete.
        strParam = (bComplete) ? strPerformParam : strParam;

        switch (strCondition)
        {
            case "buying":
                int.TryParse(strParam, out iParam);
                // For buying, the perform target is used directly as a localization key for the
                // item name.
                strTargetName = Localization.Get(strTarget);
                rgResult[0] = Localization.Get("#QuestConditionBuy", strTargetName);
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;

            case "equipment":
                int.TryParse(strParam, out iParam);
                // Equipment targets are either a localizable item key or a bare grade number. The
                // existence check decides which, so a numeric target never gets localized as a
                // name.
                if (Localization.IsExists(strTarget))
                {
                    strTargetName = Localization.Get(strTarget);
                    rgResult[0] = Localization.Get("#QuestConditionEquip", strTargetName);
                }
                else
                {
                    int nGrade = 0;
                    // The grade becomes a key such as "#S7_ItemGrade_3" for target "3". A
                    // non-numeric target parses to 0 and gives "#S7_ItemGrade_0".
                    int.TryParse(strTarget, out nGrade);
                    string strGradeKey = string.Format("#S7_ItemGrade_{0:0}", nGrade);
                    strTargetName = Localization.Get(strGradeKey);
                    rgResult[0] = Localization.Get("#QuestConditionEquipGrade", strTargetName);
                }
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;

            case "upgrade":
                int.TryParse(strParam, out iParam);
                // Upgrade checks the wildcard first. A target that is neither a wildcard nor a
                // localization key leaves the objective empty, while the count line below is still
                // filled.
                if (CheckTargetAll(strTarget))
                {
                    rgResult[0] = Localization.Get("#QuestConditionUpgradeAll");
                }
                else if (Localization.IsExists(strTarget))
                {
                    strTargetName = Localization.Get(strTarget);
                    rgResult[0] = Localization.Get("#QuestConditionUpgrade", strTargetName);
                }
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;

            default:
                if (D.L) Debug.LogError("Unknown condition : " + strCondition);
                break;
        }

        return rgResult;
    }

    // 골드벌기 퀘스트 목표 텍스트
    public string[] GetGoldConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        strParam = (bComplete) ? strPerformParam : strParam;

        // Only the "collect" condition produces text. Anything else logs while D.L is true and
        // returns empty strings.
        if ("collect" == strCondition)
        {
            int.TryParse(strParam, out iParam);
            rgResult[0] = Localization.Get("#QuestConditionEarn");
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // 스핀 퀘스트 목표 텍스트
    public string[] GetConsecutiveSpinsConditionText(bool bComplete)
    {
        int iParam = 0;
        int iTarget = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string strTargetParam = m_data.m_strPerformTarget;
        string[] rgResult = { string.Empty, string.Empty };

        strParam = (bComplete) ? strPerformParam : strParam;

        // The perform target carries the streak length and the perform param carries how many
        // streaks are required.
        if ("successjudge" == strCondition)
        {
            int.TryParse(strParam, out iParam);
            int.TryParse(strTargetParam, out iTarget);
            // The streak length is passed as an int, so an unparseable target is shown as 0.
            rgResult[0] = Localization.Get("#QuestConditionConsecutiveSpins", iTarget);
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // MeterInside 퀘스트 목표 텍스트
    public string[] GetMeterInsideConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        string strTarget = string.Empty;
        string strFishName = string.Empty;

        strTarget = m_data.m_strPerformTarget;
        strPerformParam = m_data.m_strPerformParam;

        // Meter quests are a single-success objective, matching IsQuestComplete's override of the
        // requirement to 1.
        if ("catch" == strCondition)
        {
            // When complete, progress is forced to "1" rather than the perform param, because here
            // the perform param is the measure shown in the text, not a count.
            strParam = (bComplete) ? "1" : strParam;
            int.TryParse(strParam, out iParam);

            // The fish name is localized before the wildcard check, even though only the named
            // branch uses it.
            strFishName = Localization.Get(strTarget);

            // The wildcard text takes no arguments. The named text takes the measure (perform
            // param) and then the fish name, in that order.
            if (CheckTargetAll())
            {
                rgResult[0] = Localization.Get("#QuestConditionMeterInsideAll");
            }
            else
            {
                rgResult[0] = Localization.Get("#QuestConditionMeterInside", strPerformParam, strFishName);
            }
            // The required side is the literal 1, never the perform param. Progress "0" shows "0 /
            // 1" and a completed quest shows "1 / 1".
            rgResult[1] = string.Format("{0} / {1}", iParam, 1);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // MeterOutside 퀘스트 목표 텍스트
    public string[] GetMeterOutsideConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        string strTarget = string.Empty;
        string strFishName = string.Empty;

        strTarget = m_data.m_strPerformTarget;
        strPerformParam = m_data.m_strPerformParam;

        if ("catch" == strCondition)
        {
            // Mirrors the meter-inside builder: completion shows "1", and the count line below is
            // always against a fixed 1.
            strParam = (bComplete) ? "1" : strParam;
            int.TryParse(strParam, out iParam);

            strFishName = Localization.Get(strTarget);

            if (CheckTargetAll())
            {
                rgResult[0] = Localization.Get("#QuestConditionMeterOutsideAll");
            }
            else
            {
                rgResult[0] = Localization.Get("#QuestConditionMeterOutside", strPerformParam, strFishName);
            }
            // A fixed requirement of 1, matching the override in IsQuestComplete for
            // "meteroutside".
            rgResult[1] = string.Format("{0} / {1}", iParam, 1);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // SecondOver 퀘스트 목표 텍스트
    public string[] GetSecondOverConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        string strTarget = m_data.m_strPerformTarget;
        string strFishName = Localization.Get(strTarget);

        if ("catch" == strCondition)
        {
            // Time quests are also single-success, so completion forces progress to "1".
            strParam = (bComplete) ? "1" : strParam;
            int.TryParse(strParam, out iParam);

            strFishName = Localization.Get(strTarget);
            if (CheckTargetAll())
            {
                // Unlike the meter wildcard text, the wildcard time text still receives the
                // seconds value from the perform param.
                rgResult[0] = Localization.Get("#QuestConditionSecOverAll", strPerformParam);
            }
            else
            {
                rgResult[0] = Localization.Get("#QuestConditionSecOver", strPerformParam, strFishName);
            }
            rgResult[1] = string.Format("{0} / {1}", iParam, 1);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // SecondUnder 퀘스트 목표 텍스트
    public string[] GetSecondUnderConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        string strTarget = m_data.m_strPerformTarget;
        string strFishName = Localization.Get(strTarget);

        if ("catch" == strCondition)
        {
            // Same single-success rule as the other time builder, with the fish name resolved
            // before the condition test.
            strParam = (bComplete) ? "1" : strParam;
            int.TryParse(strParam, out iParam);
            if (CheckTargetAll())
            {
                // The wildcard text receives the seconds threshold, and the named text receives
                // the threshold followed by the fish name.
                rgResult[0] = Localization.Get("#QuestConditionSecUnderAll", strPerformParam);
            }
            else
            {
                rgResult[0] = Localization.Get("#QuestConditionSecUnder", strPerformParam, strFishName);
            }
            rgResult[1] = string.Format("{0} / {1}", iParam, 1);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // 기절 퀘스트 목표 텍스트
    public string[] GetStunConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string strCategory = m_data.m_strPerformTarget;
        string[] rgResult = { string.Empty, string.Empty };

        // For stun quests the perform param is a count, so completion substitutes it as the
        // progress, as in the count-based builders.
        strParam = (bComplete) ? strPerformParam : strParam;

        // "successjudge" uses one generic text. "inversesuccessjudge" additionally names the
        // perform target unless it is a wildcard.
        if ("successjudge" == strCondition)
        {
            int.TryParse(strParam, out iParam);
            rgResult[0] = Localization.Get("#QuestConditionStunSuccess");
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if ("inversesuccessjudge" == strCondition)
        {
            int.TryParse(strParam, out iParam);

            if (CheckTargetAll())
            {
                rgResult[0] = Localization.Get("#QuestConditionStunInvSuccessAll");
            }
            else
            {
                // The local strCategory holds the perform target, which is localized here and
                // placed in the inverse-success text.
                string strCategoryKey = Localization.Get(strCategory);
                rgResult[0] = Localization.Get("#QuestConditionStunInvSuccess", strCategoryKey);
            }
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // 금붕어장 퀘스트 목표 텍스트
    public string[] GetFishTankConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };
        // The substitution is done once before the switch, so all three fish-tank conditions share
        // it.
        strParam = (bComplete) ? strPerformParam : strParam;

        string strTarget = m_data.m_strPerformTarget;
        // The target name is localized up front and is only used by the non-wildcard branches.
        string strTargetName = Localization.Get(strTarget);

        // Each condition (add, buying, extension) has its own pair of wildcard and named texts,
        // while the count line is built the same way.
        switch (strCondition)
        {
            case "add":
                int.TryParse(strParam, out iParam);
                if (CheckTargetAll())
                {
                    rgResult[0] = Localization.Get("#QuestConditionAddAquaAll");
                }
                else
                {
                    rgResult[0] = Localization.Get("#QuestConditionAddAqua", strTargetName);
                }
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;

            case "buying":
                int.TryParse(strParam, out iParam);
                if (CheckTargetAll())
                {
                    rgResult[0] = Localization.Get("#QuestConditionBuyAquaAll");
                }
                else
                {
                    rgResult[0] = Localization.Get("#QuestConditionBuyAqua", strTargetName);
                }
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;

            case "extension":
                int.TryParse(strParam, out iParam);
                if (CheckTargetAll())
                {
                    rgResult[0] = Localization.Get("#QuestConditionAquaExtension");
                }
                else
                {
                    rgResult[0] = Localization.Get("#QuestConditionExtension", strTargetName);
                }
                rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
                break;

            // Unknown conditions log while D.L is true and return empty strings.
            default:
                if (D.L) Debug.LogError("Unknown condition : " + strCondition);
                break;
        }

        return rgResult;
    }

    // 희귀도 이상 퀘스트 목표 텍스트
    public string[] GetRarityOverConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        strParam = (bComplete) ? strPerformParam : strParam;

        if ("catch" == strCondition)
        {
            int.TryParse(strParam, out iParam);

            string strTarget = m_data.m_strPerformTarget;
            // The rarity target is inserted into the template as raw text, without localization.
            rgResult[0] = Localization.Get("#QuestConditionRarityOverCatch", strTarget);
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // 희귀도 퀘스트 목표 텍스트
    public string[] GetRarityUnderConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        strParam = (bComplete) ? strPerformParam : strParam;

        if ("catch" == strCondition)
        {
            int.TryParse(strParam, out iParam);

            string strTarget = m_data.m_strPerformTarget;
            // Same shape as the rarity-over builder, with a separate template key and the raw
            // target inserted.
            rgResult[0] = Localization.Get("#QuestConditionRarityUnderCatch", strTarget);
            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }

    // 기술 퀘스트 목표 텍스트
    public string[] GetSkillsConditionText(bool bComplete)
    {
        int iParam = 0;
        string strCategory = m_data.m_strCategory;
        string strCondition = m_data.m_strPerformCondition;
        string strParam = m_param.m_strParam;
        string strPerformParam = m_data.m_strPerformParam;
        string[] rgResult = { string.Empty, string.Empty };

        // The count-based completion substitution applies to both "skills" and "jerking".
        strParam = (bComplete) ? strPerformParam : strParam;

        if ("successjudge" == strCondition)
        {
            int.TryParse(strParam, out iParam);

            // The wording comes from the category, because both categories reach this builder with
            // the same "successjudge" condition.
            if ("jerking" == strCategory)
                rgResult[0] = Localization.Get("#QuestConditionJerkingSuccess");
            else
                rgResult[0] = Localization.Get("#QuestConditionSkillsSuccess");

            rgResult[1] = string.Format("{0} / {1}", iParam, strPerformParam);
        }
        else if (D.L)
            Debug.LogError("Unknown condition : " + strCondition);

        return rgResult;
    }
}
