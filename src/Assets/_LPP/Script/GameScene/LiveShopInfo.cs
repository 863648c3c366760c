/*
 * Holds live shop prices for single items and for packages in two classes with one pattern: a
 * static dictionary keyed by ID, a LastList that starts null, and a Get lookup. Entries have to be
 * added to InstanceList before Get can find them.
 */
using UnityEngine;
using System.Collections.Generic;


public class LiveShopItemPriceInfo
{
	static public Dictionary<string, LiveShopItemPriceInfo>	InstanceList = new Dictionary<string, LiveShopItemPriceInfo>();
	static public List<LiveShopItemPriceInfo>		LastList = null;
	
	/// <summary>
	/// Returns null instead of throwing when the ID is absent; a null ID still throws, because
	/// Dictionary.ContainsKey rejects null keys.
	/// </summary>
	static public LiveShopItemPriceInfo Get( string strItemID )
	{
		if( !InstanceList.ContainsKey( strItemID ) )
			return null;
		
		return InstanceList[ strItemID ];
	}
	
	public int		GoldPrice			= 0;
	public int		CashPrice			= 0;
	public int		ShopOrder			= 0;
	public int		Count				= 0;
	
	public string	ItemID				= string.Empty;
	public string	EventName			= string.Empty;
}


public class LiveShopPackagePriceInfo
{
	static public Dictionary<string, LiveShopPackagePriceInfo>	InstanceList = new Dictionary<string, LiveShopPackagePriceInfo>();
	static public List<LiveShopPackagePriceInfo>	LastList = null;
	
	/// <summary>
	/// Same lookup as the item version: null for an unknown package ID.
	/// </summary>
	static public LiveShopPackagePriceInfo Get( string strItemID )
	{
		if( !InstanceList.ContainsKey( strItemID ) )
			return null;
		
		return InstanceList[ strItemID ];
	}
	
	public int		CashPrice			= 0;
	public int		CashPrice1			= 0;
	public int		CashPrice2			= 0;
	public int		CashPercent1		= 0;
	public int		CashPercent2		= 0;
	public int		ShopOrder			= 0;
	
	public string	PackageID			= string.Empty;
	public string	EventName			= string.Empty;
}
