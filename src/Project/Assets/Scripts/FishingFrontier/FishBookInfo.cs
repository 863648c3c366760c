/*
 * Builds a per-user fish book index from the GameData.ListFishBook table. A row with m_iIdx 0
 * starts a main book, and the rows after it, up to the next such row, are its sub-books. Init must
 * run first: it creates the collections and walks the table once. For each sub-book it counts how
 * many of its up to three fish slots appear in the user's catch records, marks it complete when
 * all slots are caught, and adds the count to the parent main book. The main book also keeps
 * m_iCompleteCnt, the number of completed sub-books with no entry in UserInfo.Data.m_listFishbook.
 * UpdateFishBook later recounts unfinished sub-books and raises IsNewComplete, while
 * UpdateRewardComplete lowers the pending count.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishBookInfo
{
    /// <summary>
    /// UpdateRewardComplete and IsExistNewComplete read through this static handle rather than
    /// through this, so it must refer to an initialised FishBookInfo before they run.
    /// </summary>
    public static FishBookInfo Instance = null;

    /// <summary>
    /// Row positions in GameData.ListFishBook of each main book, in table order; entry n is the nth
    /// main book.
    /// </summary>
    List<int> m_listMainBookIdx;
    /// <summary>
    /// Holds both main and sub-books keyed by fish book ID; the key match here is exact, unlike the
    /// case-insensitive string compares used elsewhere in the class.
    /// </summary>
    Dictionary<string, FishBookDataParam> m_dicFishBookInfo;
    /// <summary>
    /// Within this class only UpdateFishBook sets this, and only to true; clearing it is left to
    /// the setter.
    /// </summary>
    bool m_bNewComplete = false;
    public bool IsNewComplete
    {
        get { return m_bNewComplete; }
        set { m_bNewComplete = value; }
    }

    public FishBookInfo()
    {
    }

    public void Init()
    {
        m_listMainBookIdx = new List<int>();
        m_dicFishBookInfo = new Dictionary<string, FishBookDataParam>();

        SetFishBookDataInfo();
    }

    public void
    SetFishBookDataInfo()
    {
        FishBookDataParam data = null;

        int idx = 0;
        int cnt = 0;
        // Tracks the current main book so each following sub-book can find its parent, which
        // requires the table to start with a main-book row.
        string strCurMainBookId = null;
        foreach (FishBookData tbl_data in GameData.ListFishBook)
        {
            data = new FishBookDataParam();
            data.Init();
            // Main-book rows only record their position; their counts are built up by the
            // sub-books that follow.
            if (tbl_data.m_iIdx == 0)
            {
                strCurMainBookId = tbl_data.m_strFishBookID;

                data.m_data = tbl_data;
                data.m_strMainBookID = strCurMainBookId;
                data.m_iCurrIdx = idx;
                data.m_iNextIdx = idx + 1;
                m_listMainBookIdx.Add(idx);
                // Dictionary.Add throws on a repeated key, so each fish book ID must appear once
                // in the table.
                m_dicFishBookInfo.Add(tbl_data.m_strFishBookID, data);
            }
            else
            {
                cnt = 0;

                data.m_data = tbl_data;
                data.m_strMainBookID = strCurMainBookId;
                data.m_iCurrIdx = idx;
                data.m_iNextIdx = idx + 1;
                data.m_iGotFishCount = CountingGotFishInBook(tbl_data);
                data.m_bBookComplete = false;
                data.m_bRewardComplete = false;
                cnt = GetFishCountInBook(tbl_data);
                // The reward lookup only runs for completed sub-books, so an incomplete one keeps
                // m_bRewardComplete false even if its ID is listed.
                if (data.m_iGotFishCount == cnt)
                {
                    data.m_bBookComplete = true;

                    foreach (FishingKeyValue complete_data in UserInfo.Data.m_listFishbook)
                    {
                        if (string.Compare(complete_data.m_strID, tbl_data.m_strFishBookID, true) == 0)
                        {
                            data.m_bRewardComplete = true;
                            break;
                        }
                    }
                }
                m_dicFishBookInfo.Add(tbl_data.m_strFishBookID, data);

                // Example: sub-books with 2 of 3 and 3 of 3 fish caught add 2 and then 3 to the
                // main book's m_iGotFishCount; if the full one has no reward entry, m_iCompleteCnt
                // goes up by 1.
                m_dicFishBookInfo[strCurMainBookId].m_iGotFishCount += data.m_iGotFishCount;
                if (data.m_bRewardComplete == false && data.m_bBookComplete)
                {
                    m_dicFishBookInfo[strCurMainBookId].m_iCompleteCnt++;
                    if (D.L)
                    {
                        UnityEngine.Debug.LogWarning("MainFishBook Info. id : " + tbl_data.m_strFishBookID + ", CompleteCnt : " + m_dicFishBookInfo[strCurMainBookId].m_iCompleteCnt);
                    }
                }
            }

            ++idx;
        }
    }

    /// <summary>
    /// idx is the ordinal among main books, not a table row. Example: for rows [main, sub, sub,
    /// main, sub] the list is [0, 3], so idx 1 returns row 3 and idx 2 returns null.
    /// </summary>
    public FishBookData GetMainFishBookData(int idx)
    {
        if (idx < m_listMainBookIdx.Count)
        {
            return GameData.ListFishBook[m_listMainBookIdx[idx]];
        }
        return null;
    }

    public FishBookDataParam GetDataParam(string strFishBookId)
    {
        if (m_dicFishBookInfo.ContainsKey(strFishBookId))
        {
            return m_dicFishBookInfo[strFishBookId];
        }
        return null;
    }

    /// <summary>
    /// Returns the internal list itself, so changes made by a caller affect this object.
    /// </summary>
    public List<int> GetMainBookIdxList()
    {
        return m_listMainBookIdx;
    }

    /// <summary>
    /// Case-insensitive search of the whole table; List.Find gives null when no row matches.
    /// </summary>
    public FishBookData GetFishBookData(string strID)
    {
        return GameData.ListFishBook.Find(obj => string.Compare(obj.m_strFishBookID, strID, true) == 0 ? true : false);
    }

    FishBookData GetFishBookData(int iIdx)
    {
        return GameData.ListFishBook[iIdx];
    }

    /// <summary>
    /// A slot holding "0" is treated as empty and left out of both counts below.
    /// </summary>
    bool CheckValidFishId(string strFishId)
    {
        if (string.Compare(strFishId, "0", true) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Counts the non-empty slots, from 0 to 3. A book with all three slots empty gives 0, matching
    /// a caught count of 0, so it is marked complete.
    /// </summary>
    int GetFishCountInBook(FishBookData data)
    {
        int cnt = 0;
        if (CheckValidFishId(data.m_strFishID1))
        {
            cnt++;
        }
        if (CheckValidFishId(data.m_strFishID2))
        {
            cnt++;
        }
        if (CheckValidFishId(data.m_strFishID3))
        {
            cnt++;
        }
        return cnt;
    }

    /// <summary>
    /// For each non-empty slot, scans the user's catch records and stops at the first record with
    /// the same ID, ignoring case. Each slot therefore adds at most 1, however many times that fish
    /// was caught.
    /// </summary>
    int CountingGotFishInBook(FishBookData data)
    {
        List<string> listFishId = new List<string>();
        if (CheckValidFishId(data.m_strFishID1))
        {
            listFishId.Add(data.m_strFishID1);
        }
        if (CheckValidFishId(data.m_strFishID2))
        {
            listFishId.Add(data.m_strFishID2);
        }
        if (CheckValidFishId(data.m_strFishID3))
        {
            listFishId.Add(data.m_strFishID3);
        }

        int cnt = 0;
        foreach (string fishId in listFishId)
        {
            foreach (FishingRecord record in UserInfo.Data.m_listRecord)
            {
                if (string.Compare(fishId, record.m_strFishID, true) == 0)
                {
                    cnt++;
                    break;
                }
            }
        }
        return cnt;
    }

    /// <summary>
    /// Case-insensitive equality, the same test the other methods write inline.
    /// </summary>
    bool IsEqualString(string strId1, string strId2)
    {
        if (string.Compare(strId1, strId2, true) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Brings stored counts up to date with the catch records by rewalking the table in the same
    /// order as SetFishBookDataInfo, so the table must not have changed since Init.
    /// </summary>
    public void UpdateFishBook(string strTargetFishId)
    {
        if (!InGameInfo.IsDefaultMode)
        {
            if (D.L)
            {
                Debug.Log("Ignore UpdateFishBook InGameMode : " + InGameInfo.ePlayMode);
            }
            return;
        }

        FishBookDataParam param = null;
        int gotCount = 0, currCount = 0, totalCnt = 0, addedCount = 0;
        string strCurMainBookId = null;
        foreach (FishBookData data in GameData.ListFishBook)
        {
            addedCount = 0;
            gotCount = 0;
            currCount = 0;
            if (data.m_iIdx == 0)
            {
                strCurMainBookId = data.m_strFishBookID;
                param = m_dicFishBookInfo[strCurMainBookId];
                addedCount = param.m_iGotFishCount;
            }
            else
            {
                param = m_dicFishBookInfo[data.m_strFishBookID];
                // Completed sub-books are skipped, so their counts stay as they were.
                if (param.m_bBookComplete)
                {
                    //이미 완성한 상태
                    if (D.L)
                    {
                        UnityEngine.Debug.LogWarning("Already book complete : " + data.m_strFishBookID);
                    }
                    continue;
                }
                gotCount = param.m_iGotFishCount;

                currCount = CountingGotFishInBook(data);
                // The new count is stored even if it went down, but only a rise is passed on to
                // the main book.
                param.m_iGotFishCount = currCount;
                // Example: stored 1, recount 3 of 3 slots, so the book is marked complete,
                // IsNewComplete becomes true, the main book's m_iCompleteCnt rises by 1 and its
                // m_iGotFishCount by 2.
                if (gotCount != currCount && gotCount < currCount)
                {
                    totalCnt = GetFishCountInBook(data);
                    if (param.m_iGotFishCount == totalCnt)
                    {
                        param.m_bBookComplete = true;
                        IsNewComplete = true;
                        m_dicFishBookInfo[strCurMainBookId].m_iCompleteCnt++;
                    }

                    addedCount += (currCount - gotCount);
                    m_dicFishBookInfo[strCurMainBookId].m_iGotFishCount += addedCount;
                }
            }
        }
    }

    /// <summary>
    /// Flags a sub-book's reward as taken and lowers its main book's pending count; at 0 the main
    /// book itself is flagged. Each call subtracts one whatever the flag held before, and an
    /// unknown ID throws from the indexer.
    /// </summary>
    public void UpdateRewardComplete(string strFishBookID)
    {
        m_dicFishBookInfo[strFishBookID].m_bRewardComplete = true;
        FishBookDataParam param = Instance.GetDataParam(strFishBookID);
        string strMainBookId = param.m_strMainBookID;
        m_dicFishBookInfo[strMainBookId].m_iCompleteCnt -= 1;

        if (m_dicFishBookInfo[strMainBookId].m_iCompleteCnt == 0)
        {
            m_dicFishBookInfo[strMainBookId].m_bRewardComplete = true;
        }
    }

    /// <summary>
    /// True while the main book has completed sub-books still counted as pending; an unknown ID
    /// makes GetDataParam return null, and reading from it then throws.
    /// </summary>
    public bool IsExistNewComplete(string strMainBookID)
    {
        FishBookDataParam param = Instance.GetDataParam(strMainBookID);
        if (param.m_iCompleteCnt > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// These two use the indexer directly, so unlike GetDataParam an ID not built by Init throws
    /// KeyNotFoundException.
    /// </summary>
    public bool IsComplete(string strFishBookID)
    {
        return m_dicFishBookInfo[strFishBookID].m_bBookComplete;
    }

    public bool IsRewardComplete(string strFishBookID)
    {
        return m_dicFishBookInfo[strFishBookID].m_bRewardComplete;
    }
}
