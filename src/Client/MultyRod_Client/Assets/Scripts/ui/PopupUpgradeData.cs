/*
 * Holds the values shown by an item upgrade popup. Names, icon path and rod option are plain
 * strings, while prices, old and new stat values, grade and upgrade count are ints kept inside
 * BCryptInt fields.
 */
using UnityEngine;

public class PopupUpgradeData
{
	public string IconPath;
	public string ItemID;
	public string ItemNameBefore;
	public string ItemNameAfter;
	public string ItemDiffName;
	public string RodOption;
	
	/// <summary>
	/// Each int property below reads and writes the val of its BCryptInt, so callers see a plain
	/// int.
	/// </summary>
	BCryptInt __GoldPrice  = new BCryptInt(true);
	BCryptInt __CashPrice = new BCryptInt(true);
	BCryptInt __ItemDiffOldVal = new BCryptInt(true);
	BCryptInt __ItemDiffNewVal = new BCryptInt(true);
	BCryptInt __ItemGrade = new BCryptInt(true);
	BCryptInt __ItemUpgradeCount = new BCryptInt(true);
	
	public int GoldPrice
	{
		get {return __GoldPrice.val;}
		set {__GoldPrice.val=value;}
	}
	
	public int CashPrice
	{
		get {return __CashPrice.val;}
		set {__CashPrice.val=value;}
	}
	
	public int ItemDiffOldVal
	{
		get {return __ItemDiffOldVal.val;}
		set {__ItemDiffOldVal.val=value;}
	}
	
	public int ItemDiffNewVal
	{
		get {return __ItemDiffNewVal.val;}
		set {__ItemDiffNewVal.val=value;}
	}
	
	public int ItemGrade
	{
		get {return __ItemGrade.val;}
		set {__ItemGrade.val=value;}
	}
	
	public int ItemUpgradeCount
	{
		get {return __ItemUpgradeCount.val;}
		set {__ItemUpgradeCount.val=value;}
	}
}
