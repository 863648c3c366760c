/*
 * Pairs bait table data with a FishingItem so both travel together.
 */
using UnityEngine;

public class LureItemAndData
{	
	public ItemBaitData data;
	public FishingItem item;
}
