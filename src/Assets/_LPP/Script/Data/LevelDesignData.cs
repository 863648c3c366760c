/*
 * Has only an empty constructor and no fields, so instances carry no data.
 */
using UnityEngine;

public class LevelDesignData
{
	public LevelDesignData()
	{
	}	
}
