/*
 * Holds fixed rain schedule tables and global flags for post effects.
 */
using UnityEngine;


using Json;

public class WeatherData
{

	// 1st Rain Time
	public static readonly int[] n1stRainHour = { 0,  4,  8, 12, 16, 20};
	public static readonly int[] n1stRainMinute = {25, 30, 35, 40, 45, 50};

	// 2st Rain Time
	public static readonly int[] n2ndRainHour = { 1,  5,  9, 13, 17, 21};
	public static readonly int[] n2ndRainMinute = {25, 30, 35, 40, 45, 50};

	// 3rd Rain Time
	public static readonly int[] n3rdRainHour = { 2,  6, 10, 14, 18, 22};
	public static readonly int[] n3rdRainMinute = {25, 30, 35, 40, 45, 50};

	// 4st Rain Time
	public static readonly int[] n4thRainHour = { 3,  7, 11, 15, 19, 23};
	public static readonly int[] n4thRainMinute = {25, 30, 35, 40, 45, 50};
}

public class PostEffectType
{
	public static bool bDOF 			= false;
	public static bool bWaterRipple 	= false;
	public static bool bMotionBlur 		= false;
	
	/// <summary>
	/// bEnable starts true, while every individual effect flag starts false.
	/// </summary>
	public static bool bEnable 			= true;
}
