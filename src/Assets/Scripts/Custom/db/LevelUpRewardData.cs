/*
 * One level-up reward: level, title and description (empty by default) and an initially empty item
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUpRewardData
{
	public int level;		
	public string title = string.Empty;
	public string desc = string.Empty;			
	
	public List<FishingItem> list_item = new List<FishingItem>();
}
