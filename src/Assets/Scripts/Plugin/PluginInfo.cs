using UnityEngine;
using System;

/// <summary>
/// 앱(구글 빌드) 정보와 기기 기능(인디케이터, URL, 문자, 메일, 언어) 호출.
/// </summary>
public static class PluginInfo
{
	// 안드로이드 정식 앱 ID
	public const string ANDROID_REAL	= "com.galrarex.acefishing.normal.freefull.google.global.android.common";

	public const string PluginAppID		= ANDROID_REAL;
	public const string MainActivity	= "com.unity3d.player.UnityPlayerActivity";

	// 인앱 결제
	public const int	InAppStoreID	= C2SInAppPluginInterface.GooglePlayBilling;
	public const string	InAppGroupID	= PluginAppID;
	public static readonly string[] InAppList =
	{
		PluginAppID + ".gold01",
		PluginAppID + ".gold02",
		PluginAppID + ".gold03",
		PluginAppID + ".gold04",
		PluginAppID + ".gold05",
		PluginAppID + ".gold06",
		PluginAppID + ".cash01",
		PluginAppID + ".cash02",
		PluginAppID + ".cash03",
		PluginAppID + ".cash04",
		PluginAppID + ".cash05",
		PluginAppID + ".cash06",
	};

	// Adways(Partytrack) : 이 빌드에는 발급된 값이 없다.
	public const int	AdwaysID		= -1;
	public const string	AdwaysKey		= "";

	private static bool s_bIndicator = false;

	public static void LogInfo(string msg)
	{
		if (D.L) Debug.Log("[Plugin] " + msg);
	}

	public static void LogError(string msg)
	{
		if (D.L) Debug.LogError("[Plugin] " + msg);
	}

	// 기기 언어 ("ko", "en", "ja" ...)
	public static string GetLanguage()
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Korean:		return "ko";
		case SystemLanguage.Japanese:	return "ja";
		case SystemLanguage.Chinese:		return "zh";
		case SystemLanguage.French:		return "fr";
		case SystemLanguage.German:		return "de";
		case SystemLanguage.Spanish:		return "es";
		default:						return "en";
		}
	}

	// 푸시(GCM) 등록 ID : 등록되지 않았으면 빈 문자열
	public static string GetSafeGCM()
	{
		return string.Empty;
	}

	// 로딩 인디케이터
	public static void ShowIndicator()
	{
		if (s_bIndicator) return;
		s_bIndicator = true;
		if (D.L) Debug.Log("PluginInfo.ShowIndicator");
	}

	public static void HideIndicator()
	{
		if (!s_bIndicator) return;
		s_bIndicator = false;
		if (D.L) Debug.Log("PluginInfo.HideIndicator");
	}

	// 기기의 브라우저 / 문자 / 메일 앱을 연다. (기기 앱이 없는 곳에서는 요청을 로그로 남긴다)
	public static void OpenURL(string url)
	{
		if (D.L) Debug.Log("PluginInfo.OpenURL: " + url);
	}

	public static void SendSMS(string msg)
	{
		OpenURL("sms:?body=" + Uri.EscapeDataString(msg ?? string.Empty));
	}

	public static void SendEMail(string title, string msg)
	{
		OpenURL("mailto:?subject=" + Uri.EscapeDataString(title ?? string.Empty) + "&body=" + Uri.EscapeDataString(msg ?? string.Empty));
	}
}
