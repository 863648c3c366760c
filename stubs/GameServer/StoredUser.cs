// Stand-in for the game's PHP server: the one stored user (its DB rows), kept in memory, seeded from Data/user.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServerStandIn
{
	public class StoredItem
	{
		public long uid;
		public string id = "";
		public int count;
		public string attr = "";
		public int upgrade;
	}

	public class StoredAquaFish
	{
		public long uid;
		public string fish_id = "";
		public float length;
		public string map_id = "";
		public string date = "";
		public int gold;
		public int grade;
		public bool stamp_boss, stamp_big_fish, stamp_special, stamp_new_fish, stamp_new_record, booster_gold;
	}

	public class StoredAquarium
	{
		public string id = "";
		public int upgrade = 1;
		public List<StoredAquaFish> fish = new List<StoredAquaFish>();
	}

	public class StoredRecord
	{
		public string fish_id = "";
		public float length;
		public string date = "";
	}

	public class StoredKeyValue
	{
		public string id = "";
		public string value = "";
	}

	public class StoredFriend
	{
		public long hub_uid;
		public string hub_id = "";
		public int level = 1;
		public long point;
		public string country = "";
		public bool game_friend = true;
		public string main_aqua_id = "";
		public List<StoredAquaFish> aqua_fish = new List<StoredAquaFish>();
		public List<StoredRecord> records = new List<StoredRecord>();
	}

	public class StoredMail
	{
		public long uid;
		public string name = "";
		public string contents = "";
		public string item_id = "";
		public string item_attr = "";
		public int count;
		public string date = "";
		public int create_type;
		public long from_hub_uid;
		public string detail = "";
	}

	/// A fishing battle (relay) with a friend: whose turn (state 2: mine, 3: reward waits, else the friend's), the fish, the relays.
	public class StoredBattle
	{
		public long hub_uid;
		public long target_hubuid;
		public int state;
		public string fish_id = "";
		public int count;
	}

	public class StoredBattleLog
	{
		public long hub_uid;
		public int type;
		public string fish_id = "";
		public int count;
		public string date = "";
	}

	/// A fishing contest held on a map: its day (days from today), begin and end time ("HH:mm", "24:00" the day's end),
	/// its rule ("1": fish count, "2": the longest fish) and the entries made by catches on its map while it is open.
	public class StoredContest
	{
		public string id = "", map_id = "", fish_id = "", rule_id = "";
		public int day;
		public string begin = "00:00", end = "24:00";
		public int level_min = 1, level_max = 99, cost_gold, cost_cash;
		public string gold = "", cash = "";
		public List<StoredContestEntry> entries = new List<StoredContestEntry>();
	}

	public class StoredContestEntry
	{
		public long hub_uid;
		public string hub_id = "";
		public int level;
		public float value;
	}

	/// An in-app product of the cash or gold shop (InappShopInfo): its shop order, the real-money price, what it gives.
	public class StoredPurchase
	{
		public string item_id = "";
		public int order;
		public float price;
		public string price_ko = "";
		public int add_cash, bonus_cash, add_gold, bonus_gold;
	}

	public class StoredEnergyShop
	{
		public string item_id = "", event_name = "";
		public int order, cash_price, add_energy, bonus_energy1, bonus_energy2;
	}

	public class StoredEquipment
	{
		public string rod_id = "", reel_id = "", line_id = "", lure_id = "";
		public long rod_uid, reel_uid, line_uid, lure_uid;
	}

	/// The stored user: what the PHP server's DB held for one player.
	public class StoredUser
	{
		public long user_uid;
		public long hub_uid;
		public string hub_id = "";
		public string country = "";
		public int level = 1;
		public int exp;
		public int gold;
		public int cash;
		public int energy;
		public long point;
		public int slot_rod;
		public int gacha_ticket, gacha_gold_ticket, gacha_cash_ticket;
		public string main_aqua_id = "";
		public string daily_bonus_date;		// the day (yyyyMMdd) of the last login: the first login of another day gives the daily bonus
		public StoredEquipment equipment = new StoredEquipment();
		public List<StoredItem> items = new List<StoredItem>();
		public List<StoredAquarium> aquariums = new List<StoredAquarium>();
		public List<StoredRecord> records = new List<StoredRecord>();
		public List<StoredKeyValue> fishbook = new List<StoredKeyValue>();      // fish books whose reward was taken
		public List<StoredKeyValue> events = new List<StoredKeyValue>();
		public List<StoredFriend> friends = new List<StoredFriend>();
		public List<StoredFriend> others = new List<StoredFriend>();
		public List<StoredMail> mail = new List<StoredMail>();
		public List<StoredPurchase> purchase_info = new List<StoredPurchase>();
		public List<StoredEnergyShop> energy_shop = new List<StoredEnergyShop>();
		public List<StoredBattle> battles = new List<StoredBattle>();
		public List<StoredContest> contests = new List<StoredContest>();
		public List<StoredBattleLog> battle_log = new List<StoredBattleLog>();
		public long fighting_hub_uid;		// the friend whose battle is being fought in the game now (0: none)
		public long next_uid = 1000;

		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		public static StoredUser Load(string path)
		{
			return JsonSerializer.Deserialize<StoredUser>(File.ReadAllText(path), s_options);
		}

		public long NewUID()
		{
			return ++next_uid;
		}

		public StoredItem GetItem(long uid)
		{
			foreach (StoredItem item in items) if (item.uid == uid) return item;
			return null;
		}

		public StoredItem GetItemByID(string id)
		{
			foreach (StoredItem item in items) if (item.id == id) return item;
			return null;
		}

		public StoredAquarium GetAquarium(string id)
		{
			foreach (StoredAquarium aqua in aquariums) if (aqua.id == id) return aqua;
			return null;
		}

		public StoredFriend GetFriend(long hub_uid)
		{
			foreach (StoredFriend f in friends) if (f.hub_uid == hub_uid) return f;
			foreach (StoredFriend f in others) if (f.hub_uid == hub_uid) return f;
			return null;
		}

		/// Adds count of an item: the gacha tickets, cash and gold items go to their counters,
		/// a stackable item already held grows, else a new item row. Returns the row (null for counters).
		public StoredItem AddItem(string id, int count, string attr, int upgrade)
		{
			if (string.IsNullOrEmpty(id) || count == 0) return null;
			switch (id)
			{
			case "Ie_0001_01": gacha_ticket += count; return null;
			case "Ie_0002_01": gacha_gold_ticket += count; return null;
			case "Ie_0003_01": gacha_cash_ticket += count; return null;
			case "Ie_9999_01": cash += count; return null;
			case "Ie_9998_01": gold += count; return null;
			case "Ie_9997_01": exp += count; return null;
			case "Ie_9996_01": energy += count; return null;
			}
			StoredItem item = GetItemByID(id);
			if (item != null && IsStackable(id))
			{
				item.count += count;
				return item;
			}
			item = new StoredItem { uid = NewUID(), id = id, count = count, attr = attr ?? "", upgrade = upgrade };
			items.Add(item);
			return item;
		}

		/// Counters an item id stands for (tickets, cash), as the client reads them back.
		public int CounterOf(string id)
		{
			switch (id)
			{
			case "Ie_0001_01": return gacha_ticket;
			case "Ie_0002_01": return gacha_gold_ticket;
			case "Ie_0003_01": return gacha_cash_ticket;
			case "Ie_9999_01": return cash;
			case "Ie_9998_01": return gold;
			case "Ie_9997_01": return exp;
			case "Ie_9996_01": return energy;
			}
			return 0;
		}

		// Rods and reels are single pieces (each has its own upgrade and options); the rest stack.
		static bool IsStackable(string id)
		{
			return !(id.StartsWith("Ro_") || id.StartsWith("Re_"));
		}

		public void AddRecord(string fish_id, float length, string date)
		{
			records.Add(new StoredRecord { fish_id = fish_id, length = length, date = date });
		}

		public float BestLength(string fish_id)
		{
			float best = 0f;
			foreach (StoredRecord r in records) if (r.fish_id == fish_id && r.length > best) best = r.length;
			return best;
		}
	}
}
