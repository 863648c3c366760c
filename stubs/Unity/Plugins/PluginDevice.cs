// Stand-in for the device identity the publisher's native SDKs share (the "DID"): a number made once on this machine
// and kept in PlayerPrefs. Internal to the plug-in stand-ins.
using System;
using UnityEngine;

internal static class PluginDevice
{
	const string KeyDID = "DRATADEX.did";

	public static string DID
	{
		get
		{
			string did = PlayerPrefs.GetString(KeyDID, string.Empty);
			if (did.Length == 0)
			{
				did = NewId().ToString();
				PlayerPrefs.SetString(KeyDID, did);
				PlayerPrefs.Save();
			}
			return did;
		}
	}

	// A fresh positive id below 2^53 (so that it survives any JSON reader).
	public static long NewId()
	{
		long id = BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0) & ((1L << 53) - 1);
		return id == 0 ? 1 : id;
	}
}
