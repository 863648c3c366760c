/*
 * Fills one page of fish selection cells from GameData.ListBattleData. A page holds 12 fish in
 * three rows of four; Init runs Update for each row, and Update passes each fish id in that row's
 * range to the matching FishingBattleFishInfo cell.
 */
using UnityEngine;

public class FishingBattleSelectListItem : MonoBehaviour 
{
	const int						PAGE_FISH_COUNT = 12;
	const int						ROW_FISH_COUNT = 4;

	public FishingBattleFishInfo[]	m_arrFishInfo;

	/////////////////////////////////////////////////////////////////
	#region Unity Event

	void Start () 
	{
	}

	void Update () 
	{
	}

	#endregion

	/////////////////////////////////////////////////////////////////
	#region Public Member Method

	public void Init(int iPage)
	{
		for(int i = 0; i < PAGE_FISH_COUNT / ROW_FISH_COUNT ; i++)
			Update(iPage, i);
	}

	public void Update(int iPage, int iMapIdx)
	{
		FishingBattleFishInfo vInfo;
		int iBeginPage = (iPage) * PAGE_FISH_COUNT;
		int iPageCnt = ROW_FISH_COUNT;
		// For page 1, row 2 the range is 12 + 8 = 20 up to 24.
		int iFrom = iBeginPage + iMapIdx*iPageCnt;
		int iTo = iFrom + iPageCnt;
		int iVectorIdx = 0;
		
		// A row that starts past the end of the list is left untouched, and a partial row fills
		// only its leading cells.
		if(iFrom >= GameData.ListBattleData.Count)
			return;
		
		// Update Fish Item
		for (int i = iFrom; i < iTo && i < GameData.ListBattleData.Count; i++)
		{
			vInfo = m_arrFishInfo[iVectorIdx++];
			vInfo.Init(GameData.ListBattleData[i].m_strFishID);
		}
	}
	#endregion
}
