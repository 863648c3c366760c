// Stand-in for the game's patch CDN: serves `<version>/android/hash.txt` and the files it lists, built at start
// from the shipped data (the game's data.json and font.json): data.unity3d and font.unity3d, each a zip archive
// holding one text asset ("data.txt": the tables, encrypted as PhpManager.DecryptTextStr reads them; "font.txt": the strings);
// and the water bundles tex_wave00N.unity3d (blank textures).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace GameServerStandIn
{
	public class PatchStore
	{
		const int TEXT_KEY = 7;     // PhpManager.TEXT_KEY
		static readonly DateTimeOffset ENTRY_TIME = new DateTimeOffset(2017, 6, 26, 0, 0, 0, TimeSpan.Zero);	// one time for every entry: the same data gives the same files

		public string Version { get; private set; }
		readonly Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>();

		public PatchStore(string version, string dataJson, string fontJson)
		{
			Version = version;
			m_files["data.unity3d"] = Bundle("data.txt", Encrypt(dataJson, TEXT_KEY));
			if (fontJson != null)
				m_files["font.unity3d"] = Bundle("font.txt", fontJson);
			// the water surface frames of the map pages (PatchLoader2.LoadWater: tex_wave00N_01.. in tex_wave00N.unity3d; page 3's ship in Resources)
			foreach (int water in new[] { 1, 2, 4 })
				m_files[string.Format("tex_wave{0:000}.unity3d", water)] = Bundle(string.Format("tex_wave{0:000}_01.png", water), "");

			StringBuilder hash = new StringBuilder();
			foreach (KeyValuePair<string, byte[]> kv in m_files)
				hash.AppendFormat("{0} {1} {2}\n", kv.Key, Md5(kv.Value), kv.Value.Length);
			m_files["hash.txt"] = Encoding.UTF8.GetBytes(hash.ToString());
		}

		/// The bytes of `<version>/android/<name>`, or null.
		public byte[] Get(string version, string platform, string name)
		{
			if (version != Version || platform != "android") return null;
			byte[] b;
			return m_files.TryGetValue(name, out b) ? b : null;
		}

		/// A CDN that lost a file: `name` is no longer served, hash.txt still lists it.
		public void Remove(string name)
		{
			m_files.Remove(name);
		}

		static byte[] Bundle(string entryName, string text)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
				{
					ZipArchiveEntry e = zip.CreateEntry(entryName);
					e.LastWriteTime = ENTRY_TIME;
					using (Stream s = e.Open())
					{
						byte[] b = Encoding.UTF8.GetBytes(text);
						s.Write(b, 0, b.Length);
					}
				}
				return ms.ToArray();
			}
		}

		static string Md5(byte[] b)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte x in MD5.HashData(b)) sb.Append(x.ToString("X2"));
			return sb.ToString();
		}

		// The same stream cipher as PhpManager.Crypt (base64 of the xor with a keyed LCG stream).
		static string Encrypt(string text, int key)
		{
			byte[] src = Encoding.UTF8.GetBytes(text);
			byte[] dst = new byte[src.Length];
			uint seed = (uint)key * 2654435761u + 12345u;
			for (int i = 0; i < src.Length; i++)
			{
				seed = seed * 1103515245u + 12345u;
				dst[i] = (byte)(src[i] ^ (byte)(seed >> 16));
			}
			return Convert.ToBase64String(dst);
		}
	}
}
