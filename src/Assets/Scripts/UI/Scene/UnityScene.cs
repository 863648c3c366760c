using UnityEngine;

/// <summary>
/// 씬 이동. 씬 이름은 빌드 세팅(Player 의 씬 표)에 등록된 이름.
/// </summary>
public static class UnityScene
{
	public const string FIRST			= "FirstScene";
	public const string MAIN_TITLE		= "MainTitleScene";
	public const string WORLD_MAP		= "WorldMapScene";
	public const string IN_GAME			= "InGameScene";
	public const string AQUARIUM		= "iQuariumV2Scene";
	public const string GACHA			= "GachaV2Scene";
	public const string MAIL_BOX		= "MailBoxScene";
	public const string ACHIEVEMENT		= "AchievementScene";
	public const string CREDIT			= "CreditScene";
	public const string OPTION			= "OptionScene";

	public static void Go(string name)
	{
		if (D.L) Debug.Log("UnityScene.Go: " + Application.loadedLevelName + " -> " + name);
		Application.LoadLevel(name);
	}

	public static void GoFirst()		{ Go(FIRST); }
	public static void GoMain()			{ Go(MAIN_TITLE); }
	public static void GoWorld()		{ Go(WORLD_MAP); }
	public static void GoGame()			{ Go(IN_GAME); }
	public static void GoAquarium()		{ Go(AQUARIUM); }
	public static void GoGacha()		{ Go(GACHA); }
	public static void GoMailBox()		{ Go(MAIL_BOX); }
	public static void GoAchievement()	{ Go(ACHIEVEMENT); }
	public static void GoCredit()		{ Go(CREDIT); }
	public static void GoOption()		{ Go(OPTION); }

	public static bool IsInMainTitle	{ get { return Application.loadedLevelName == MAIN_TITLE; } }
	public static bool IsInWorldMap		{ get { return Application.loadedLevelName == WORLD_MAP; } }
	public static bool IsInGame			{ get { return Application.loadedLevelName == IN_GAME; } }
	public static bool IsInAqua			{ get { return Application.loadedLevelName == AQUARIUM; } }
	public static bool IsInGacha		{ get { return Application.loadedLevelName == GACHA; } }
	public static bool IsInOption		{ get { return Application.loadedLevelName == OPTION; } }
}
