using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 현재 언어의 문자열 사전. Localization.SetLocale 이 채우고, Localization.Get / SetSpriteText 가 찾는다.
/// 사전이 바뀌면 SpriteText.LocalizedText 도 이 사전으로 찾도록 건다.
/// </summary>
public static class LocalizationInEditorMode
{
	private static Dictionary<string, string>	s_dic		= null;
	private static TextAsset					s_font		= null;
	private static Material						s_material	= null;
	private static LANGUAGE_OPTION				s_language	= LANGUAGE_OPTION.NONE;

	public static bool IsEmpty
	{
		get { return s_dic == null || s_dic.Count == 0; }
	}

	public static void SetDictionary(Dictionary<string, string> dic, TextAsset font, Material material, LANGUAGE_OPTION language)
	{
		s_dic		= dic;
		s_font		= font;
		s_material	= material;
		s_language	= language;

		// 키가 사전에 있으면 번역, 없으면 그대로
		SpriteText.Localize = delegate(string key) {
			return IsExists(key) ? Get(key) : key;
		};

		if (D.L) Debug.Log("LocalizationInEditorMode.SetDictionary: language=" + s_language + ", count=" + (dic == null ? 0 : dic.Count)
			+ ", font=" + (s_font == null ? "null" : s_font.name) + ", material=" + (s_material == null ? "null" : s_material.name));
	}

	public static bool IsExists(string key)
	{
		return s_dic != null && key != null && s_dic.ContainsKey(key);
	}

	// 키의 문자열. args 가 있으면 {0} {1} ... 에 넣는다. 없는 키는 키 그대로.
	public static string Get(string key, params object[] args)
	{
		string value;
		if (s_dic == null || key == null || s_dic.TryGetValue(key, out value) == false)
		{
			if (D.L) Debug.LogWarning("Localization key not found: " + key);
			return key;
		}

		if (args == null || args.Length == 0)
		{
			return value;
		}

		try
		{
			return string.Format(value, args);
		}
		catch (FormatException e)
		{
			if (D.L) Debug.LogError("Localization format fail: key=" + key + ", " + e.Message);
			return value;
		}
	}

	public static void SetSpriteText(SpriteText spr, string key, params object[] args)
	{
		if (spr == null)
		{
			if (D.L) Debug.LogError("LocalizationInEditorMode.SetSpriteText: SpriteText is null, key=" + key);
			return;
		}

		spr.Text = Get(key, args);
	}
}
