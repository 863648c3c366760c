/*
 * One gacha price entry with gold, cash, second cash and key prices; EndDate defaults to the clock
 * time at construction, not to a fixed date.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GachaPriceInfo
{
	static public List<GachaPriceInfo>	InstanceList = new List<GachaPriceInfo>();
	static public List<GachaPriceInfo>	LastList = null;
	
	public int		GoldPrice			= 0;
	public int		CashPrice			= 0;
	public int		CashPrice2			= 0;
	public int		KeyPrice			= 0;
	
	public string	GachaID				= string.Empty;
	public string	EventName			= string.Empty;
	public DateTime	EndDate				= DateTime.Now;
}
