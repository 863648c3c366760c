// Stand-in for UnityEngine assets (Unity engine): Resources.Load (TextAsset from the copied Resources folders, else placeholder prefabs and blank assets), textures, materials, shaders, meshes, sounds, asset bundles as zips of named assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, string> s_files;

		// every file below a folder named Resources under the output folder, keyed by its path inside that folder, without extension
		static Dictionary<string, string> Files
		{
			get
			{
				if (s_files != null) return s_files;
				s_files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				string baseDir = AppContext.BaseDirectory;
				foreach (string f in Directory.EnumerateFiles(baseDir, "*", SearchOption.AllDirectories))
				{
					if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".cs", StringComparison.OrdinalIgnoreCase)) continue;
					string[] parts = Path.GetRelativePath(baseDir, f).Replace('\\', '/').Split('/');
					for (int i = 0; i < parts.Length - 1; i++)
					{
						if (parts[i] != "Resources") continue;
						string key = string.Join("/", parts, i + 1, parts.Length - i - 1);
						int dot = key.LastIndexOf('.');
						if (dot > key.LastIndexOf('/')) key = key.Substring(0, dot);
						if (!s_files.ContainsKey(key)) s_files[key] = f;
					}
				}
				return s_files;
			}
		}

		// The kind of a placeholder asset when the caller does not say it: taken from the folder names the game uses.
		static Type KindOf(string path)
		{
			string p = path.Replace('\\', '/');
			string first = p.IndexOf('/') > 0 ? p.Substring(0, p.IndexOf('/')) : "";
			string last = p.Substring(p.LastIndexOf('/') + 1);
			if (first == "Shader") return typeof(Shader);
			if (first == "Sound") return typeof(AudioClip);
			if (p.IndexOf("Material", StringComparison.OrdinalIgnoreCase) >= 0) return typeof(Material);
			if (first == "Texture" || last.StartsWith("tex_", StringComparison.OrdinalIgnoreCase) || p.IndexOf("/Sky/", StringComparison.Ordinal) >= 0)
				return typeof(Texture2D);
			return typeof(GameObject);
		}

		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			path = path.Replace('\\', '/').TrimEnd('/');
			string file;
			if ((systemTypeInstance == null || systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object)) && Files.TryGetValue(path, out file))
				return TextAsset.FromFile(file, path.Substring(path.LastIndexOf('/') + 1));
			if (systemTypeInstance == typeof(TextAsset)) return null;
			Type kind = systemTypeInstance == null || systemTypeInstance == typeof(Object) ? KindOf(path) : systemTypeInstance;
			string key = kind.Name + ":" + path;
			Object cached;
			if (s_cache.TryGetValue(key, out cached) && cached) return cached;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object made;
			if (kind == typeof(GameObject)) made = Engine.MakePrefab(name, path);
			else if (typeof(Component).IsAssignableFrom(kind)) made = Engine.MakePrefab(name).GetComponent(kind);
			else if (!kind.IsAbstract && kind.GetConstructor(Type.EmptyTypes) != null) { made = (Object)Activator.CreateInstance(kind); made.m_name = name; }
			else return null;
			s_cache[key] = made;
			return made;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
		internal static TextAsset FromFile(string file, string name)
		{
			TextAsset t = new TextAsset();
			t.m_bytes = File.ReadAllBytes(file);
			if (t.m_bytes.Length >= 3 && t.m_bytes[0] == 0xEF && t.m_bytes[1] == 0xBB && t.m_bytes[2] == 0xBF)
			{
				byte[] b = new byte[t.m_bytes.Length - 3];
				Array.Copy(t.m_bytes, 3, b, 0, b.Length);
				t.m_bytes = b;
			}
			t.m_name = name;
			return t;
		}
		public override string ToString() { return text; }
	}

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }

	public class Texture : Object
	{
		internal int m_width = 64, m_height = 64;
		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D() { }
		public Texture2D(int width, int height) { m_width = width; m_height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; this.format = format; }
		Color[] Pixels { get { if (m_pixels == null || m_pixels.Length != m_width * m_height) m_pixels = new Color[m_width * m_height]; return m_pixels; } }
		void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) Pixels[y * m_width + x] = c; }
		// Nothing is rendered headless: reading the screen gives black pixels.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		// An uncompressed PNG of the pixels (RGBA, no filtering).
		public byte[] EncodeToPNG()
		{
			Color[] px = Pixels;
			MemoryStream raw = new MemoryStream();
			for (int y = m_height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < m_width; x++)
				{
					Color c = px[y * m_width + x];
					raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b)); raw.WriteByte(ToByte(c.a));
				}
			}
			MemoryStream z = new MemoryStream();
			using (System.IO.Compression.ZLibStream zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true))
				raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			WriteBE(ihdr, 0, (uint)m_width); WriteBE(ihdr, 4, (uint)m_height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte ToByte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }
		static void WriteBE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static uint Crc32(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4]; WriteBE(len, 0, (uint)data.Length); s.Write(len, 0, 4);
			byte[] td = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, td, 0); Array.Copy(data, 0, td, 4, data.Length);
			s.Write(td, 0, td.Length);
			byte[] crc = new byte[4]; WriteBE(crc, 0, Crc32(td)); s.Write(crc, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTextureFormat format;
		public int depth;
		public bool isPowerOfTwo;
		public bool useMipMap;
		bool m_created;
		public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
		public bool Create() { m_created = true; return true; }
		public void Release() { m_created = false; }
	}

	public class Shader : Object
	{
		public bool isSupported { get { return true; } }
		public static Shader Find(string name) { Shader s = new Shader(); s.m_name = name; return s; }
	}

	public class Material : Object
	{
		Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; m_props = new Dictionary<string, object>(source.m_props); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color c) { m_props[name] = c; }
		public Color GetColor(string name) { object v; return m_props.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white; }
		public void SetFloat(string name, float f) { m_props[name] = f; }
		public float GetFloat(string name) { object v; return m_props.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetTexture(string name, Texture t) { m_props[name] = t; }
		public Texture GetTexture(string name) { object v; return m_props.TryGetValue(name, out v) ? v as Texture : null; }
		public void SetTextureOffset(string name, Vector2 o) { m_props[name + "_Offset"] = o; }
		public Vector2 GetTextureOffset(string name) { object v; return m_props.TryGetValue(name + "_Offset", out v) ? (Vector2)v : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 s) { m_props[name + "_Scale"] = s; }
		public bool SetPass(int pass) { return true; }
	}

	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		int[] m_indices = new int[0];
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; m_indices = new int[0]; }
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { m_indices = indices; }
	}

	public class AudioClip : Object
	{
		public float length { get { return 1f; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset { get { return m_asset; } }
	}

	// An asset bundle is a zip of named assets: a text entry loads as a TextAsset; other kinds are blank assets of that name.
	public class AssetBundle : Object
	{
		internal byte[] m_bytes;
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				try
				{
					using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(new MemoryStream(m_bytes ?? new byte[0])))
						foreach (System.IO.Compression.ZipArchiveEntry e in zip.Entries)
							if (Path.GetFileNameWithoutExtension(e.Name) == name)
							{
								MemoryStream ms = new MemoryStream();
								using (Stream st = e.Open()) st.CopyTo(ms);
								TextAsset t = new TextAsset();
								t.m_bytes = ms.ToArray();
								t.m_name = name;
								return t;
							}
				}
				catch (InvalidDataException) { }
				if (type == typeof(TextAsset)) return null;
			}
			return Resources.Load(name, type);
		}
		public AssetBundleRequest LoadAsync(string name, Type type) { AssetBundleRequest r = new AssetBundleRequest(); r.m_asset = Load(name, type); return r; }
		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}
}
