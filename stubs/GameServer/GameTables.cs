// Stand-in for the game's PHP server: the few table rows it reads from the game's data file
// (src/Assets/Resources/Data/data.json, shipped beside it): which fish live in a map, and a fish's gold and growth.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace GameServerStandIn
{
	public class GameTables
	{
		public class MapFish
		{
			public string mapID, fishID;
			public float min, max, minNight, maxNight, distribution;
		}

		public class Fish
		{
			public string id;
			public float gold;
			public int growthMinute, growthMax;
		}

		readonly List<MapFish> m_mapFish = new List<MapFish>();
		readonly Dictionary<string, Fish> m_fish = new Dictionary<string, Fish>();

		public string Text { get; private set; }

		public static GameTables Load(string path)
		{
			GameTables t = new GameTables();
			t.Text = File.ReadAllText(path);
			using (JsonDocument doc = JsonDocument.Parse(t.Text))
			{
				JsonElement root = doc.RootElement;
				JsonElement rows;
				if (root.TryGetProperty("MapFishData", out rows))
				{
					foreach (JsonElement r in rows.EnumerateArray())
					{
						t.m_mapFish.Add(new MapFish
						{
							mapID = Str(r, "m2"), fishID = Str(r, "m3"),
							min = Num(r, "m5"), max = Num(r, "m6"), distribution = Num(r, "m8"),
							minNight = Num(r, "m15"), maxNight = Num(r, "m16"),
						});
					}
				}
				if (root.TryGetProperty("FishData", out rows))
				{
					foreach (JsonElement r in rows.EnumerateArray())
					{
						Fish f = new Fish { id = Str(r, "m2"), gold = Num(r, "m16"), growthMinute = (int)Num(r, "m48"), growthMax = (int)Num(r, "m49") };
						t.m_fish[f.id] = f;
					}
				}
			}
			return t;
		}

		static string Str(JsonElement r, string key)
		{
			JsonElement v;
			if (!r.TryGetProperty(key, out v)) return string.Empty;
			return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
		}

		static float Num(JsonElement r, string key)
		{
			JsonElement v;
			if (!r.TryGetProperty(key, out v)) return 0f;
			if (v.ValueKind == JsonValueKind.Number) return (float)v.GetDouble();
			float f;
			float.TryParse(v.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out f);
			return f;
		}

		public Fish GetFish(string id)
		{
			Fish f;
			return m_fish.TryGetValue(id ?? string.Empty, out f) ? f : null;
		}

		/// One fish of the map, drawn by the rows' distribution weights.
		public MapFish PickFish(string mapID, Random random)
		{
			List<MapFish> rows = m_mapFish.FindAll(r => r.mapID == mapID);
			if (rows.Count == 0) return null;
			float total = 0f;
			foreach (MapFish r in rows) total += Math.Max(0f, r.distribution);
			if (total <= 0f) return rows[random.Next(rows.Count)];
			double x = random.NextDouble() * total;
			foreach (MapFish r in rows)
			{
				x -= Math.Max(0f, r.distribution);
				if (x <= 0) return r;
			}
			return rows[rows.Count - 1];
		}

		/// An aquarium fish has grown full when its growth time (minutes per step x steps) has passed since it was put in.
		public bool IsFullGrown(StoredAquaFish aquaFish)
		{
			Fish f = GetFish(aquaFish.fish_id);
			DateTime put;
			if (f == null || !DateTime.TryParseExact(aquaFish.date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out put))
				return false;
			return (DateTime.Now - put).TotalMinutes >= f.growthMinute * f.growthMax;
		}
	}
}
