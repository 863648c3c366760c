using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PatchInfo
{
	public string name = "";
	public string hash = "";
	public int size;

	/// <summary>
	/// Lines with fewer than three space-separated tokens, blank lines included, are skipped, and
	/// extra tokens are ignored. A repeated name keeps the last line, and a non-numeric size makes
	/// int.Parse throw.
	/// </summary>
	public static Dictionary<string, PatchInfo> Decode (string text)
	{
		Dictionary<string, PatchInfo> result = new Dictionary<string, PatchInfo>();
		string[] arr = text.Split('\n');
		
		foreach (string str in arr)
		{
			string[] tokens = str.Split(' ');
			if (tokens.Length < 3) continue;
			PatchInfo p = new PatchInfo();
			p.name = tokens[0];
			p.hash = tokens[1];
			p.size = int.Parse(tokens[2]);
			result[p.name] = p;
		}
		return result;
	}
	/// <summary>
	/// Writes the inverse of Decode, one line per entry in dictionary enumeration order; a name
	/// containing a space would not decode back to the same entry.
	/// </summary>
	public static string Encode (Dictionary<string, PatchInfo> dic)
	{
		string result = "";
		
		foreach(KeyValuePair<string, PatchInfo> kv in dic)
		{
			PatchInfo p = kv.Value;
			result += string.Format("{0} {1} {2}\n", p.name, p.hash, p.size);
		}
		return result;
	}
	
	public static string WWWFilePatchFish { get { return "file:///" + Application.persistentDataPath + "/patch/fish.unity3d"; } }
	
	/// <summary>
	/// Checks whether patch_name.unity3d exists and logs the path and result when D.L is set.
	/// </summary>
	public static bool IsPatchFishExists(string patch_name)
	{
		string fish_patch = Application.persistentDataPath + "/patch/" + patch_name + ".unity3d";
		bool isExists = File.Exists(fish_patch);
		
		if(D.L)
			Debug.LogError("exists patch file: " + fish_patch + ", " + isExists);
		return isExists;
	}
	
	public static string WWWFilePatchFont { get { return "file:///" + Application.persistentDataPath + "/patch/font.unity3d"; } }
	
	public static string WWWFilePatchData { get { return "file:///" + Application.persistentDataPath + "/patch/data.unity3d"; } }
	
	public static string WWWFilePatchWater1 { get { return "file:///" + Application.persistentDataPath + "/patch/tex_wave001.unity3d"; } }
	public static string WWWFilePatchWater2 { get { return "file:///" + Application.persistentDataPath + "/patch/tex_wave002.unity3d"; } }
	public static string WWWFilePatchWater4 { get { return "file:///" + Application.persistentDataPath + "/patch/tex_wave004.unity3d"; } }
	
	/// <summary>
	/// A name starting with Resources/ gets null instead of a URL.
	/// </summary>
	public static string WWWFilePatchByName(string patchName)
	{
		if(!patchName.StartsWith("Resources/"))
			return "file:///" + Application.persistentDataPath + "/patch/" + patchName + ".unity3d";
		else
			return null;
	}
}
