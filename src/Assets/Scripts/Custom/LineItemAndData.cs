/*
 * Pairs a line's table data with a FishingItem so both travel together.
 */
using UnityEngine;

public class LineItemAndData
{
	public ItemLineData data;
	public FishingItem item;
}
