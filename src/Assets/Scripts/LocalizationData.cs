/*
 * Loads the localized string table, a JSON list under "StringData", into ListString, which
 * Localization.SetLocale reads. The table can come from the built-in Resources asset or from the
 * "font" asset in the patch bundle. LoadFontFromResources skips the load once Loaded is set or
 * ListString has entries, but LoadFontFromPatch always reloads and replaces the list. Parsing
 * keeps one entry per key, and the time it took is logged at a level that rises with its length.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Json;

public class LocalizationData
{
    public static List<StringData> ListString = new List<StringData>();

	static bool Loaded = false;

	public static void LoadFontFromResources()
	{
		if(Loaded)
			return;

		// Even when Loaded is false, an existing list is kept. This stops the Resources copy from
		// overwriting strings already loaded from the patch.
		if( 0 < ListString.Count )
		{
			if (D.L){
				Debug.LogWarning("GameData.Load: ListString already exists: "+ListString.Count);
			}
			return;
		}

		TextAsset obj = Resources.Load("Data/font") as TextAsset;
		if( obj == null )
		{
			if (D.L){
				Debug.LogError("GameData.Load: Data/font Load Fail");
			}
			return;
		}

		LoadFontFromJson(obj.text, "Resources");

		Loaded = true;
	}

	public static void LoadFontFromPatch()
	{
		AssetBundle ab = PatchLoader2.GetFont();
		if( ab == null )
		{
			if (D.L){
				Debug.LogError("GameData.LoadFontFromPatch Fail: AssetBundle is not exists");
			}
			return;
		}

		TextAsset obj = ab.Load("font", typeof(TextAsset)) as TextAsset;
		if( obj == null )
		{
			if (D.L){
				Debug.LogError("GameData.LoadFontFromPatch Fail: Font is not exists");
			}
			return;
		}

		LoadFontFromJson(obj.text, "Patch");

		Loaded = true;
	}

	static void LoadFontFromJson(string text, string srcname)
	{
		float now1 = Time.realtimeSinceStartup;

		JSONObject json = new JSONObject( text );
		Dictionary< string, StringData> dict = new Dictionary<string, StringData>();

		foreach(Value v in json.GetList( "StringData" )) {
			StringData data = new StringData( v );
			// Duplicate keys collapse to one entry, with the last one in the JSON winning.
			// Localization.SetLocale relies on this, because its Dictionary.Add would throw on a
			// repeated key.
			if( dict.ContainsKey( data.m_strKey ) ) dict[data.m_strKey] = data;
			else dict.Add( data.m_strKey, data );
		}

		ListString.Clear();
		foreach(StringData strdata in dict.Values) {
			ListString.Add(strdata);
		}

		float elapse1 = Time.realtimeSinceStartup - now1;
		// Under 0.5 s is logged as info, under 1 s as a warning, and anything longer as an error.
		// Every level is logged only when D.L is set.
		if(elapse1 < 0.5f) {
			if (D.L){
				Debug.Log("LoadFontFromJson: elapse="+elapse1+", scr="+srcname);
			}
		} else if(elapse1 < 1.0f) {
			if (D.L){
				Debug.LogWarning("!! LoadFontFromJson: elapse="+elapse1+", scr="+srcname);
			}
		} else {
			if (D.L){
				Debug.LogError("!!!! LoadFontFromJson: elapse="+elapse1+", scr="+srcname);
			}
		}
	}
}
