/*
 * One energy shop entry: cash price, energy added with two bonus amounts, sort order, item ID and
 * event name; InstanceList starts empty, LastList null.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnergyShopInfo
{
	static public List<EnergyShopInfo>	InstanceList = new List<EnergyShopInfo>();
	static public List<EnergyShopInfo>	LastList = null;
	
	public int		CashPrice			= 0;
	public int		AddEnergy			= 0;
	public int		BonusEnergy1		= 0;
	public int		BonusEnergy2		= 0;
	public int		Order				= 0;
	
	public string	ItemID				= string.Empty;
	public string	EventName			= string.Empty;
}
