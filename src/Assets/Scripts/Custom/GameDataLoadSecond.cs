/*
 * Second-pass setup of loaded game records: the Proc overloads fill derived fields from raw string
 * fields or other GameData tables. Upgrades sum bonuses across the whole upgrade table, maps and
 * map fish link to fish records, and quest rewards are split into parallel arrays.
 */
using System;
using UnityEngine;

public class GameDataLoadSecond
{
	#region Upgrades
	
	public static
	void Proc ( UpgradeData d )
	{
		// Reset first because the loop accumulates, so a second call would otherwise double the
		// total.
		d.m_fTotalBonus = 0;
		
		foreach ( UpgradeData i in GameData.dicUpgrade.Values)
		{
			// Cumulative: an upgrade at step 3 adds the bonuses of every table entry with step 3
			// or lower.
			if ( d.m_iStep < i.m_iStep ) continue;
			
			d.m_fTotalBonus += i.m_fBonus;
		}
	}
	
	#endregion
	#region Fish
	
	public static
	void Proc ( FishData d )
	{
		d.m_arrCategory = GameData.MakeArrayInt( d.m_strCategory );
	}

	#endregion
	#region ItemBox
	
	public static
	void Proc ( ItemBoxData d )
	{
	}

	#endregion
	#region Map
	
	public static
	void Proc ( MapData d )
	{
		d.m_fishes = GameData.MakeMapFishArray( d.m_strID );
	}

	#endregion
	#region Map
	
	public static
	void Proc ( MapFishData d )
	{
        d.m_fishData = GameData.GetFish(d.m_strFishID);
      
	}

	#endregion
	#region Map
	
	public static
	void Proc ( AquaFishData d )
	{
		d.m_v3FishCenterPos = GameData.MakeVector3( d.m_strFishCenterPos );
	}

    #endregion
    #region Quest

    public static
    void Proc(QuestData d)
    {
        // Lower-cased before SettingQuestData runs, so that call sees the normalized condition.
        d.m_strPerformCondition = d.m_strPerformCondition.ToLower();
        
        GameData.SettingQuestData(d);

        d.m_arrRewardItem = GameData.MakeArrayString(d.m__RewardItem);
        d.m_arrRewardItemParam = GameData.MakeArrayInt(d.m__RewardItemParam);
        d.m_arrRewardSelectItem = GameData.MakeArrayString(d.m__RewardSelectItem);
        d.m_arrRewardSelectItemParam = GameData.MakeArrayInt(d.m__RewardSelectItemParam);
        d.m_arrRewardSelectItemNumber = GameData.MakeArrayInt(d.m__RewardselectItemNumber);
    }

    #endregion
}
// end class
