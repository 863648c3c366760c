/*
 * One map bonus entry: gold and experience ratios for a map ID, with EndDate defaulting to the
 * time of construction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapBonusInfo
{
	static public List<MapBonusInfo>	InstanceList = new List<MapBonusInfo>();
	static public List<MapBonusInfo>	LastList = null;
	
	public float	GoldRatio			= 0.0f;
	public float	ExpRatio			= 0.0f;

	public string	MapID				= string.Empty;
	public DateTime	EndDate				= DateTime.Now;
}
