// Stand-in for the game's PHP server: the few table rows it reads from the game's data file
// (src/Assets/Resources/Data/data.json, shipped beside it): which fish live in a map, a fish's gold and growth, the levels.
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
			public int growthMinute, growthMax, growthCash;
			public int[] goldPerGrowth;	// grade 1 (D) .. 7 (SSS)
		}

		public class Quest
		{
			public string id;
			public int type, exp, gold, shell;
			public List<string> items = new List<string>();
			public List<int> counts = new List<int>();
			public bool IsDaily { get { return type >= 11 && type <= 13; } }
		}

		readonly List<MapFish> m_mapFish = new List<MapFish>();
		readonly Dictionary<string, Quest> m_quest = new Dictionary<string, Quest>();

		public class Battle
		{
			public string fishID;
			public float baseLength, increaseLength;
			public List<KeyValuePair<string, int>> rewards = new List<KeyValuePair<string, int>>();	// per 5 relays
		}
		readonly Dictionary<string, Battle> m_battle = new Dictionary<string, Battle>();
		readonly Dictionary<string, Fish> m_fish = new Dictionary<string, Fish>();

		// a fish book page (FishBookData row of idx > 0) and the reward its completion gives
		public class FishBook
		{
			public string id, rewardID;
			public int rewardCount;
		}
		readonly Dictionary<string, FishBook> m_fishBook = new Dictionary<string, FishBook>();

		// the level table (LevelData): each level and the exp it starts at
		readonly Dictionary<int, int> m_levelExp = new Dictionary<int, int>();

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
						Fish f = new Fish { id = Str(r, "m2"), gold = Num(r, "m16"), growthMinute = (int)Num(r, "m48"), growthMax = (int)Num(r, "m49"), growthCash = (int)Num(r, "m58") };
						f.goldPerGrowth = new int[] { (int)Num(r, "m51"), (int)Num(r, "m52"), (int)Num(r, "m53"), (int)Num(r, "m54"), (int)Num(r, "m55"), (int)Num(r, "m56"), (int)Num(r, "m57") };
						t.m_fish[f.id] = f;
					}
				}
				if (root.TryGetProperty("QuestData", out rows))
				{
					foreach (JsonElement r in rows.EnumerateArray())
					{
						Quest q = new Quest { id = Str(r, "m1"), type = (int)Num(r, "m2"), exp = (int)Num(r, "m5"), gold = (int)Num(r, "m6"), shell = (int)Num(r, "m7") };
						q.items.AddRange(List(Str(r, "m8")));
						foreach (string c in List(Str(r, "m9"))) q.counts.Add((int)float.Parse(c, CultureInfo.InvariantCulture));
						t.m_quest[q.id] = q;
					}
				}
				if (root.TryGetProperty("BattleData", out rows))
					foreach (JsonElement r in rows.EnumerateArray())
						t.m_battle[Str(r, "m2")] = new Battle { fishID = Str(r, "m2"), baseLength = Num(r, "m4"), increaseLength = Num(r, "m5") };
				if (root.TryGetProperty("BattleRewardData", out rows))
					foreach (JsonElement r in rows.EnumerateArray())
						if (t.m_battle.ContainsKey(Str(r, "m1")))
							t.m_battle[Str(r, "m1")].rewards.Add(new KeyValuePair<string, int>(Str(r, "m2"), (int)Num(r, "m3")));
				if (root.TryGetProperty("FishBookData", out rows))
					foreach (JsonElement r in rows.EnumerateArray())
						if (Num(r, "m2") > 0)
							t.m_fishBook[Str(r, "m1")] = new FishBook { id = Str(r, "m1"), rewardID = Str(r, "m8"), rewardCount = (int)Num(r, "m9") };
				if (root.TryGetProperty("LevelData", out rows))
					foreach (JsonElement r in rows.EnumerateArray())
						t.m_levelExp[(int)Num(r, "m1")] = (int)Num(r, "m5");
			}
			return t;
		}

		// "[a,b]" / "a:b" -> a, b (the table's list cells)
		static List<string> List(string cell)
		{
			List<string> list = new List<string>();
			foreach (string s in cell.Split('[', ']', ',', ':'))
				if (s.Trim().Length > 0) list.Add(s.Trim());
			return list;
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

		public Battle GetBattle(string fishID)
		{
			Battle b;
			return m_battle.TryGetValue(fishID ?? string.Empty, out b) ? b : null;
		}

		public Quest GetQuest(string id)
		{
			Quest q;
			return m_quest.TryGetValue(id ?? string.Empty, out q) ? q : null;
		}

		public FishBook GetFishBook(string id)
		{
			FishBook b;
			return m_fishBook.TryGetValue(id ?? string.Empty, out b) ? b : null;
		}

		/// The level of an exp: the highest level whose start it has reached (a level's first exp belongs to it).
		public int LevelOf(int exp)
		{
			int level = 1;
			foreach (KeyValuePair<int, int> kv in m_levelExp) if (kv.Value <= exp) level = Math.Max(level, kv.Key);
			return level;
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

		/// A fish's price as the aquarium shows it (AquaFishInfo, iQuariumV2UICamera): grown full, its growth cash when it
		/// has one; else its gold at the catch plus its grade's gold for each growth step passed. { gold, cash }
		public int[] SellPrice(StoredAquaFish aquaFish)
		{
			Fish f = GetFish(aquaFish.fish_id);
			DateTime put;
			if (f == null || f.growthMinute <= 0 || !DateTime.TryParseExact(aquaFish.date, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out put))
				return new int[] { aquaFish.gold, 0 };
			if (IsFullGrown(aquaFish) && f.growthCash > 0)
				return new int[] { 0, f.growthCash };
			int minutes = (int)Math.Min(Math.Max((DateTime.Now - put).TotalMinutes, 0), f.growthMinute * f.growthMax);
			int perGrowth = aquaFish.grade >= 1 && aquaFish.grade <= f.goldPerGrowth.Length ? f.goldPerGrowth[aquaFish.grade - 1] : 0;
			return new int[] { aquaFish.gold + perGrowth * (minutes / f.growthMinute), 0 };
		}
	}
}
