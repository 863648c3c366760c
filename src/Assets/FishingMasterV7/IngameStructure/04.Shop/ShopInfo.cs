/*
 * Gathers the shop UI's shared display constants: grade numbers 1 to 5, bracketed hex color
 * strings, Unity Color values built from 0–255 channels, slot item ids and icon resource paths.
 * The grade helpers turn a grade into a color, a tag string or a localized name, and grade 1 and
 * any unlisted value fall through to each helper's default. Instance returns the live
 * PopupShopV7Camera, or instantiates its prefab when none exists. ShopPanel holds the static
 * current box and category, starting at Shop and Rod.
 */
using System;
using UnityEngine;

/// <summary>
/// Static fields, so every user of ShopPanel shares one current box and category.
/// </summary>
public class ShopPanel
{
	public static Box s_box = Box.Shop;
	public static Category s_category = Category.Rod;
}

public class ShopInfo
{
	public const int GradeNormal = 1;
	public const int GradeRare = 2;
	public const int GradeNamed = 3;
	public const int GradeSpecial = 4;
	public const int GradeLegend = 5;

	/// <summary>
	/// Hex RGB codes in brackets; the grade helpers below return some of them as strings.
	/// </summary>
	public const string strBlue = "[#025e8e]";
	public const string strGreen = "[#38a542]";
	public const string strRed = "[#c24a2c]";
	public const string strGray = "[#777777]";

	public const string strNormal = "[#C8C8C8]";
	public const string strRare = "[#54dd5d]";
	public const string strEpic = "[#1b96ff]";
	public const string strLegend = "[#d43fff]";
	public const string strLuxury = "[#ff811b]";

	public const string strDiffPlus = "[#68fe3f]";
	public const string strDiffMinus = "[#fc1919]";

	/// <summary>
	/// Channels are given as 0–255 integers and scaled by C; the three-argument Unity Color
	/// constructor sets alpha to 1.
	/// </summary>
	public static Color colorAttr = new Color(C(64), C(168), C(254));
	public static Color colorCurVal = new Color(C(253), C(253), C(253));
	public static Color colorDiffPlus = new Color(C(104), C(254), C(63));
	public static Color colorDiffMinus = new Color(C(252), C(25), C(25));

	public static Color colorTagBlue = new Color(C(104), C(63), C(254));
	public static Color colorTagRed = new Color(C(252), C(25), C(25));

	public static Color colorPackageBG = new Color(C(60), C(160), C(255));
	public static Color colorShopBG = new Color(C(80), C(127), C(244));
	public static Color colorBagBG = new Color(C(4), C(154), C(146));
	public static Color colorOptionText = new Color(C(63), C(212), C(255));
	public static Color colorShopText = new Color(C(36), C(95), C(150));
	public static Color colorBagText = new Color(C(0), C(120), C(105));
	
	/// <summary>
	/// Alpha 0, so anything tinted with it is fully transparent.
	/// </summary>
	public static Color colorHide = new Color(1f, 1f, 1f, 0f);
	public static Color colorTabBlue = new Color(0.14f, 0.36f, 0.57f, 1f);
	public static Color colorTabWhite = new Color(1f, 1f, 1f, 1f);
	
	public static Color color1 = new Color(C(200), C(200), C(200));
	public static Color colorOutline = new Color(C(128), C(128), C(128));
	public static Color colorWood = new Color(C(116), C(67), C(26));
	public static Color colorLight = new Color(C(240), C(183), C(46));
	public static Color colorDark = new Color(C(30), C(10), C(20));
	
	public static Color colorGray = new Color(C(20), C(20), C(20));
	public static Color colorWhite = new Color(C(255), C(255), C(255));
	public static Color color2 = new Color(C(84), C(221), C(93));
	public static Color color3 = new Color(C(27), C(150), C(255));
	public static Color color4 = new Color(C(212), C(63), C(255));
	public static Color color5 = new Color(C(255), C(129), C(27));

	public static Color colorGold_OnBrightBG = new Color(C(188), C(150), C(44));
	/// <summary>
	/// Each Color and its string twin hold the same channels, for example 188, 150, 44 is BC, 96,
	/// 2C, so edit them together.
	/// </summary>
	public static string strColorGold_OnBrightBG = "[#BC962C]";
	public static Color colorCash_OnBrightBG = new Color(C(47), C(148), C(12));
	public static string strColorCash_OnBrightBG = "[#2F940C]";
	public static Color colorGold_OnDarkBG = new Color(C(243), C(215), C(57));
	public static string strColorGold_OnDarkBG = "[#F3D739]";
	public static Color colorCash_OnDarkBG = new Color(C(146), C(198), C(128));
	public static string strColorCash_OnDarkBG = "[#92C680]";

	public static Color colorCash_TopBar = new Color(C(188), C(255), C(185));
	public static Color colorGold_TopBar = new Color(C(255), C(247), C(175));

	public const string ItemID_SlotRod = "slot_rod";
	public const string ItemID_SlotLure = "slot_lure";
	public const string ItemID_SlotLine = "slot_line";
	public const string ItemID_SlotETC = "slot_etc";

	public const string IconPath_BuySlot = "Item/ShopV4Icon/Ie_plus";
	public const string IconPath_Accessory = "Item/ShopV4Icon/Ie_accessory";

	/// <summary>
	/// Scales a 0–255 channel to Unity's 0–1 range with float division: C(255) is 1 and C(51) is
	/// 0.2.
	/// </summary>
	private static float C(int i)
	{
		return (float)(i / 255.0f);
	}

	/// <summary>
	/// When no PopupShopV7Camera instance exists, every call loads the prefab from Resources and
	/// instantiates a new copy. The prefab must sit at that Resources path and carry a
	/// PopupShopV7Camera component.
	/// </summary>
	public static PopupShopV7Camera Instance
	{
		get 
		{
			if(PopupShopV7Camera.Instance != null)
			{
				return PopupShopV7Camera.Instance;
			}
			else
			{
				UnityEngine.Object prefab = Resources.Load("UI/PopupPanel/PopupShopV7Camera");
				GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;

				PopupShopV7Camera popup = obj.GetComponent<PopupShopV7Camera>();

				return popup;
			}
		}
	}

	/// <summary>
	/// Grades 2 to 5 map to color2 to color5; grade 1 and any other value, such as 0 or 6, get
	/// color1.
	/// </summary>
	public static Color GetGradeColor(int grade)
	{
		if (grade == GradeRare) return color2;
		else if (grade == GradeNamed) return color3;
		else if (grade == GradeSpecial) return color4;
		else if (grade == GradeLegend) return color5;

		return color1;
	}

	/// <summary>
	/// Same mapping as GetGradeColor, but the fallback is colorOutline.
	/// </summary>
	public static Color GetGradeOutlineColor(int grade)
	{
		if (grade == GradeRare) return color2;
		else if (grade == GradeNamed) return color3;
		else if (grade == GradeSpecial) return color4;
		else if (grade == GradeLegend) return color5;

		return colorOutline;
	}

	/// <summary>
	/// White for grades 2 to 5, and colorGray for grade 1 or any other value.
	/// </summary>
	public static Color GetGradeTextColor(int grade)
	{
		if (grade == GradeRare) return colorWhite;
		else if (grade == GradeNamed) return colorWhite;
		else if (grade == GradeSpecial) return colorWhite;
		else if (grade == GradeLegend) return colorWhite;

		return colorGray;
	}

	/// <summary>
	/// Same mapping as GetGradeColor, but the fallback is colorGray.
	/// </summary>
	public static Color GetGradeColorWithBright(int grade)
	{
		if (grade == GradeRare) return color2;
		else if (grade == GradeNamed) return color3;
		else if (grade == GradeSpecial) return color4;
		else if (grade == GradeLegend) return color5;

		return colorGray;
	}
	
	/// <summary>
	/// Every branch, including the fallback, returns colorWhite.
	/// </summary>
	public static Color GetGradeTextColorWithBright(int grade)
	{
		if (grade == GradeRare) return colorWhite;
		else if (grade == GradeNamed) return colorWhite;
		else if (grade == GradeSpecial) return colorWhite;
		else if (grade == GradeLegend) return colorWhite;
		
		return colorWhite;
	}

	/// <summary>
	/// The tag names run one step ahead of the grade names: grade 2 gives strRare, 3 gives strEpic,
	/// 4 (GradeSpecial) gives strLegend and 5 (GradeLegend) gives strLuxury; anything else gives
	/// strNormal.
	/// </summary>
	public static string GetGradeColorStr(int grade)
	{
		if (grade == GradeRare) return strRare;
		else if (grade == GradeNamed) return strEpic;
		else if (grade == GradeSpecial) return strLegend;
		else if (grade == GradeLegend) return strLuxury;
		
		return strNormal;
	}

	/// <summary>
	/// Same mapping as GetGradeColorStr, with a gray tag as the fallback.
	/// </summary>
	public static string GetGradeColorStrOnBright(int grade)
	{
		if (grade == GradeRare) return strRare;
		else if (grade == GradeNamed) return strEpic;
		else if (grade == GradeSpecial) return strLegend;
		else if (grade == GradeLegend) return strLuxury;

		return "[#808080]";
	}

	/// <summary>
	/// The key suffix equals the grade for 2 to 5; any other grade uses the _1 key.
	/// </summary>
	public static string GetGradeName(int grade)
	{
		if (grade == GradeRare) return Localization.Get("#S7_ItemGrade_2");
		else if (grade == GradeNamed) return Localization.Get("#S7_ItemGrade_3");
		else if (grade == GradeSpecial) return Localization.Get("#S7_ItemGrade_4");
		else if (grade == GradeLegend) return Localization.Get("#S7_ItemGrade_5");
		
		return Localization.Get("#S7_ItemGrade_1");
	}

	public static string GetSlotBuyMsg(Category category)
	{
		// 슬롯 구매 단가 변경됨.
		int price = 10;
		// Passes the price 10 into the localized #S7_Q_BuySlot text as its format argument.
		return Localization.Get("#S7_Q_BuySlot", price);
	}
}
