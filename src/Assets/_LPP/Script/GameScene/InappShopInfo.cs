/*
 * One in-app shop entry: sort order, base gold and base cash with two bonus amounts each, item ID,
 * the price strings PriceEN and PriceKO, and event name, kept in a static list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InappShopInfo
{
	static public List<InappShopInfo>	InstanceList = new List<InappShopInfo>();
	static public List<InappShopInfo>	LastList = null;

	public int		Order				= 0;
	
	public int		GoldBase			= 0;
	public int		GoldBonus1			= 0;
	public int		GoldBonus2			= 0;
	public int		CashBase			= 0;
	public int		CashBonus1			= 0;
	public int		CashBonus2			= 0;
	
	public string	ItemID				= string.Empty;
	public string	PriceEN				= string.Empty;
	public string	PriceKO				= string.Empty;
	public string	EventName			= string.Empty;
}
