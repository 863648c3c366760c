/*
 * Names one rod option by key and upgrade level, computes its value from the rod option table, and
 * orders options by their order field.
 */
using UnityEngine;

public class RodOptionValue
{
	public string		key;
	public int			order;
	public int			upgrade;
	
	public float		val
	{
		get
		{
			foreach(RodOptionData option in GameData.GetRodOption())
			{
				if(key != option.m_strKey)
					continue;
				
				// The first table row with a matching key wins; base 2, add 0.5 and upgrade 3 give
				// 3.5, and an unmatched key gives 0.
				float tot = option.m_fBase + option.m_fAdd * upgrade;
				return tot;
			}
			return 0;
		}
	}
	
	public static int Compare(RodOptionValue a, RodOptionValue b)
	{
		if(a.order == b.order)
			return 0;
		
		return (a.order > b.order ? 1 : -1);
	}
}
