// Stand-in for the game's PHP server: answers each BProtocol packet (FishingReq*) with its response class,
// taking the values from the stored user and applying the request's own numbers to it. No game rules beyond that.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
	public class PacketHandlers
	{
		public const int SUCCESS = BProtocolBase.RETURN_SUCCESS;

		readonly GameServer m_server;
		readonly Dictionary<int, Func<JSONObject, BProtocolBase>> m_handlers = new Dictionary<int, Func<JSONObject, BProtocolBase>>();
		readonly Random m_random = new Random();

		StoredUser User { get { return m_server.User; } }

		public PacketHandlers(GameServer server)
		{
			m_server = server;

			On<FishingReqHubSession>(HubSession);
			On<FishingReqLogin>(Login);
			On<FishingReqSyncDevice>(SyncDevice);
			On<FishingReqSyncLive>(SyncLive);
			On<FishingReqCheck>(req => new FishingResCheck { m_iReturnCode = SUCCESS });
			On<FishingReqGameReset>(GameReset);
			On<FishingReqGTP>(req => new FishingResGTP { m_iReturnCode = SUCCESS });
			On<FishingReqBuyCashItem>(BuyCashItem);
			On<FishingReqFish>(Fish);
			On<FishingReqFishReward>(FishReward);
			On<FishingReqUpdateWorldRecord>(UpdateWorldRecord);
			On<FishingReqMoveAquaFish>(MoveAquaFish);
			On<FishingReqSellAquaFish>(SellAquaFish);
			On<FishingReqSetMainAqua>(SetMainAqua);
			On<FishingReqGetAquaFishes>(GetAquaFishes);
			On<FishingReqVisitFriendAqua>(VisitFriendAqua);
			On<FishingReqAcceptFriend>(AcceptFriend);
			On<FishingReqFriendAccept>(FriendAccept);
			On<FishingReqDelFriend>(DelFriend);
			On<FishingReqSendEnergy>(req => new FishingResSendEnergy { m_iReturnCode = SUCCESS });
			On<FishingReqInvitation>(req => new FishingResInvitation { m_iReturnCode = SUCCESS });
			On<FishingReqPurchaseInfo>(PurchaseInfo);
			On<FishingReqPurchaseEnd2>(PurchaseEnd2);
			On<FishingReqGetMail>(GetMail);
			On<FishingReqTakeMailItem>(TakeMailItem);
			On<FishingReqEventReward>(EventReward);
			On<FishingReqGacha>(Gacha);
			On<FishingReqSellItem>(SellItem);
			On<FishingReqGetFishingBattle>(GetFishingBattle);
			On<FishingReqTryFishingBattle>(TryFishingBattle);
			On<FishingReqRewardFishingBattle>(RewardFishingBattle);
		}

		void On<TReq>(Func<TReq, BProtocolBase> handler) where TReq : BProtocolBase, new()
		{
			m_handlers[new TReq().PacketID()] = data =>
			{
				TReq req = new TReq();
				req.Read(data);
				return handler(req);
			};
		}

		// fields that the answer carries beside the packet (as the PHP server's "reward_levelup_data"): set by a handler
		readonly Dictionary<string, JSONObject> m_extra = new Dictionary<string, JSONObject>();

		/// Puts the fields the last handler set beside the packet into the answer.
		public void WriteExtra(JSONObject answer)
		{
			foreach (KeyValuePair<string, JSONObject> kv in m_extra) answer.SetField(kv.Key, kv.Value);
			m_extra.Clear();
		}

		/// The response to packet `pk` with fields `data`, or null for a packet the server does not know.
		public BProtocolBase Handle(int pk, JSONObject data)
		{
			Func<JSONObject, BProtocolBase> handler;
			if (!m_handlers.TryGetValue(pk, out handler)) return null;
			return handler(data);
		}

		static string Now8 { get { return DateTime.Now.ToString("yyyyMMdd"); } }

		static FishingItem ToItem(StoredItem s)
		{
			FishingItem item = new FishingItem();
			item.m_nItemUID = s.uid;
			item.m_strItemID = s.id;
			item.m_iCount = s.count;
			item.m_strAttr = s.attr;
			item.m_iUpgrade = s.upgrade;
			return item;
		}

		static FishingAquaFish ToAquaFish(StoredAquaFish s, string aqua_id)
		{
			FishingAquaFish f = new FishingAquaFish();
			f.m_nAquaFishUID = s.uid;
			f.m_strFishID = s.fish_id;
			f.m_fFishLength = s.length;
			f.m_strDate = s.date;
			f.m_strAquariumID = aqua_id;
			f.m_strMapID = s.map_id;
			f.m_iFishGold = s.gold;
			f.m_iFishGrade = s.grade;
			f.m_bStampBoss = s.stamp_boss;
			f.m_bStampBigFish = s.stamp_big_fish;
			f.m_bStampSpecial = s.stamp_special;
			f.m_bStampNewFish = s.stamp_new_fish;
			f.m_bStampNewRecord = s.stamp_new_record;
			f.m_bBoosterGold = s.booster_gold;
			return f;
		}

		static FishingKeyValue ToKeyValue(StoredKeyValue s)
		{
			FishingKeyValue kv = new FishingKeyValue();
			kv.m_strID = s.id;
			kv.m_strValue = s.value;
			return kv;
		}

		// Pays a price; false (nothing paid) when the user has not enough.
		bool Pay(int cash, int gold)
		{
			if (cash > User.cash || gold > User.gold) return false;
			User.cash -= cash;
			User.gold -= gold;
			return true;
		}

		BProtocolBase HubSession(FishingReqHubSession req)
		{
			return new FishingResHubSession { m_iReturnCode = m_server.Settings.maintenance ? BProtocolBase.RETURN_FAIL_MAINTENANCE : SUCCESS, m_strUpdateUrl = string.Empty };
		}

		BProtocolBase Login(FishingReqLogin req)
		{
			FishingResLogin res = new FishingResLogin();
			res.m_iReturnCode = SUCCESS;
			// the daily bonus (a bronze key, Ie_0001_01) is given at the first login of a day
			bool bDailyBonus = User.daily_bonus_date != Now8;
			User.daily_bonus_date = Now8;
			if (bDailyBonus) User.gacha_ticket += 1;
			res.m_nUserUID = User.user_uid;
			res.m_iCash = User.cash;
			res.m_iGold = User.gold;
			res.m_iExp = User.exp;
			res.m_iGachaTicket = User.gacha_ticket;
			res.m_iGachaGoldTicket = User.gacha_gold_ticket;
			res.m_iGachaCashTicket = User.gacha_cash_ticket;
			res.m_strMainAquaID = User.main_aqua_id;
			res.m_bDailyBonus = bDailyBonus;
			if (m_server.Settings.notices.Count > 0)
				m_extra["notice"] = new JSONObject(System.Text.Json.JsonSerializer.Serialize(m_server.Settings.notices,
					new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
			res.m_bNeedSyncDevice = false;
			foreach (StoredItem item in User.items) res.m_listItem.Add(ToItem(item));
			foreach (StoredAquarium aqua in User.aquariums)
			{
				FishingAquarium a = new FishingAquarium();
				a.m_strAquariumID = aqua.id;
				a.m_nAquariumUpgrade = aqua.upgrade;
				foreach (StoredAquaFish f in aqua.fish) a.m_listAquaFish.Add(ToAquaFish(f, aqua.id));
				res.m_listAquarium.Add(a);
			}
			return res;
		}

		BProtocolBase SyncDevice(FishingReqSyncDevice req)
		{
			FishingResSyncDevice res = new FishingResSyncDevice();
			res.m_iReturnCode = SUCCESS;
			foreach (StoredKeyValue kv in User.fishbook) res.m_listFishbook.Add(ToKeyValue(kv));
			foreach (StoredRecord r in User.records)
			{
				FishingRecord rec = new FishingRecord();
				rec.m_strFishID = r.fish_id;
				rec.m_fFishLength = r.length;
				rec.m_strDate = r.date;
				res.m_listRecord.Add(rec);
			}
			return res;
		}

		/// The live data beside the packet: the contests ("contest_list"), their times as server seconds (1970 UTC).
		BProtocolBase SyncLive(FishingReqSyncLive req)
		{
			JSONObject list = JSONObject.arr;
			foreach (StoredContest c in User.contests)
			{
				FishingContest contest = new FishingContest();
				contest.m_strID = c.id;
				contest.m_iTimeBegin = (int)new DateTimeOffset(ContestTime(c, c.begin)).ToUnixTimeSeconds();
				contest.m_iTimeEnd = (int)new DateTimeOffset(ContestTime(c, c.end)).ToUnixTimeSeconds();
				contest.m_strMapID = c.map_id;
				contest.m_strFishID = c.fish_id;
				contest.m_strRuleID = c.rule_id;
				contest.m_iCostGold = c.cost_gold;
				contest.m_iCostCash = c.cost_cash;
				contest.m_iLevelMin = c.level_min;
				contest.m_iLevelMax = c.level_max;
				contest.m_strGold = c.gold;
				contest.m_strCash = c.cash;
				JSONObject j = JSONObject.obj;
				contest.Write(j);
				list.Add(j);
			}
			m_extra["contest_list"] = list;
			// the in-app shop (InappShopInfo): the cash and gold products
			JSONObject shop = JSONObject.arr;
			foreach (StoredPurchase p in User.purchase_info)
			{
				JSONObject j = JSONObject.obj;
				j.SetField("item_id", p.item_id);
				j.SetField("order", p.order);
				j.SetField("price_en", "$" + p.price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
				j.SetField("price_ko", p.price_ko);
				j.SetField("cash_base", p.add_cash);
				j.SetField("cash_bonus", p.bonus_cash);
				j.SetField("gold_base", p.add_gold);
				j.SetField("gold_bonus", p.bonus_gold);
				shop.Add(j);
			}
			m_extra["inapp_shop"] = shop;
			// the energy shop (EnergyShopInfo): energy for cash
			JSONObject energy = JSONObject.arr;
			foreach (StoredEnergyShop e in User.energy_shop)
			{
				JSONObject j = JSONObject.obj;
				j.SetField("item_id", e.item_id);
				j.SetField("order", e.order);
				j.SetField("cash_price", e.cash_price);
				j.SetField("add_energy", e.add_energy);
				j.SetField("bonus_energy1", e.bonus_energy1);
				j.SetField("bonus_energy2", e.bonus_energy2);
				j.SetField("event_name", e.event_name);
				energy.Add(j);
			}
			m_extra["energy_shop"] = energy;
			return new FishingResSyncLive { m_iReturnCode = SUCCESS };
		}

		public static DateTime ContestTime(StoredContest c, string hhmm)
		{
			string[] p = hhmm.Split(':');
			return DateTime.Today.AddDays(c.day).AddHours(int.Parse(p[0])).AddMinutes(p.Length > 1 ? int.Parse(p[1]) : 0);
		}

		public static bool ContestOpen(StoredContest c)
		{
			DateTime now = DateTime.Now;
			return ContestTime(c, c.begin) <= now && now < ContestTime(c, c.end);
		}

		BProtocolBase GameReset(FishingReqGameReset req)
		{
			m_server.ResetUser();
			return new FishingResGameReset { m_iReturnCode = SUCCESS };
		}

		BProtocolBase BuyCashItem(FishingReqBuyCashItem req)
		{
			FishingResBuyCashItem res = new FishingResBuyCashItem();
			res.m_strAction = req.m_strAction;
			res.m_strItemID = req.m_strItemID;
			res.m_strAquaID = req.m_strAquaID;
			if (req.m_iCashPrice > User.cash) { res.m_iReturnCode = FishingResBuyCashItem.ReturnCode_Fail_NotEnoughCash; return res; }
			if (req.m_iGoldPrice > User.gold) { res.m_iReturnCode = FishingResBuyCashItem.ReturnCode_Fail_NotEnoughGold; return res; }
			Pay(req.m_iCashPrice, req.m_iGoldPrice);

			switch (req.m_strAction)
			{
			case BProtocolBase.ACTION_BUY_ITEM:
			case BProtocolBase.ACTION_BUY_PACKAGE:
				{
					StoredItem item = User.AddItem(req.m_strItemID, Math.Max(1, req.m_iItemCount), req.m_strItemAttr, req.m_iItemUpgrade);
					if (item != null)
					{
						res.m_nItemUID = item.uid;
						res.m_iItemCount = item.count;
						res.m_strItemAttr = item.attr;
						res.m_iItemUpgrade = item.upgrade;
					}
					else res.m_iItemCount = User.CounterOf(req.m_strItemID);
				}
				break;
			case BProtocolBase.ACTION_BUY_ENERGY:
				User.energy += req.m_iAddEnergy;
				break;
			case BProtocolBase.ACTION_BUY_AQUA:
				if (User.GetAquarium(req.m_strAquaID) == null)
					User.aquariums.Add(new StoredAquarium { id = req.m_strAquaID, upgrade = 1 });
				res.m_iAquaUpgrade = 1;
				res.m_iAquaSize = req.m_iAquaSize;
				break;
			case BProtocolBase.ACTION_BUY_AQUASLOT:
				{
					StoredAquarium aqua = User.GetAquarium(req.m_strAquaID);
					if (aqua != null) aqua.upgrade = req.m_iAquaUpgrade;
					res.m_iAquaUpgrade = req.m_iAquaUpgrade;
					res.m_iAquaSize = req.m_iAquaSize;
				}
				break;
			case BProtocolBase.ACTION_UPGRADE_ITEM:
			case BProtocolBase.ACTION_RESET_RODOPTION:
				{
					StoredItem item = User.GetItem(req.m_nItemUID);
					if (item == null) { User.cash += req.m_iCashPrice; User.gold += req.m_iGoldPrice; res.m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL; return res; }
					item.upgrade = req.m_iItemUpgrade;
					item.attr = req.m_strItemAttr ?? "";
					res.m_nItemUID = item.uid;
					res.m_iItemUpgrade = item.upgrade;
					res.m_strItemAttr = item.attr;
					res.m_iItemCount = item.count;
					if (req.m_nUseItemUID != 0)
					{
						StoredItem use = User.GetItem(req.m_nUseItemUID);
						if (use != null)
						{
							use.count--;
							if (use.count <= 0) User.items.Remove(use);
							res.m_iUseItemCount = Math.Max(0, use.count);
						}
					}
				}
				break;
			case BProtocolBase.ACTION_REPAIR_ROD:
				{
					StoredItem item = User.GetItem(req.m_nItemUID);
					if (item != null)
					{
						item.count = req.m_iItemCount;
						res.m_nItemUID = item.uid;
						res.m_iItemCount = item.count;
					}
				}
				break;
			case BProtocolBase.ACTION_BUY_INVENSLOT:
				User.slot_rod++;
				res.m_strItemAttr = req.m_strItemAttr;
				break;
			default:
				// BUY_TICKET, RETRY, AQUATOUCH, REFRESH_DAILYQUEST: the price only
				break;
			}

			res.m_iReturnCode = SUCCESS;
			res.m_iCash = User.cash;
			res.m_iGold = User.gold;
			return res;
		}

		BProtocolBase Fish(FishingReqFish req)
		{
			FishingResFish res = new FishingResFish();
			GameTables.MapFish pick = m_server.Tables.PickFish(req.m_strMapID, m_random);
			if (pick == null) { res.m_iReturnCode = FishingResFish.ReturnCode_Fail_NoData; return res; }

			float min = req.m_bNight && pick.maxNight > 0 ? pick.minNight : pick.min;
			float max = req.m_bNight && pick.maxNight > 0 ? pick.maxNight : pick.max;
			float length = (float)Math.Round(min + (max - min) * m_random.NextDouble(), 3);		// metres (the tables' unit), to the millimetre
			GameTables.Fish fish = m_server.Tables.GetFish(pick.fishID);

			res.m_iReturnCode = SUCCESS;
			res.m_strFishID = pick.fishID;
			res.m_fFishLength = length;
			res.m_fFishLengthForHP = length;
			res.m_bNight = req.m_bNight;
			res.m_iRewardGold = fish != null ? (int)Math.Round(fish.gold) : 0;
			res.m_iRewardGoldBefore = res.m_iRewardGold;
			res.m_iRewardExp = Math.Max(1, (int)Math.Round(length * 100.0));		// a point per centimetre
			res.m_iRewardExpBefore = res.m_iRewardExp;
			res.m_fMyOldFishLength = User.BestLength(pick.fishID);

			// fishing in a contest open now: its best three and my rank so far
			StoredContest contest = User.contests.Find(c => c.id == req.m_strContestID);
			if (contest != null && ContestOpen(contest))
			{
				List<StoredContestEntry> entries = new List<StoredContestEntry>(contest.entries);
				entries.Sort((a, b) => b.value.CompareTo(a.value));
				for (int i = 0; i < entries.Count; i++)
				{
					if (i < 3)
					{
						FishingContestRankData d = new FishingContestRankData();
						d.m_iRank = i + 1; d.m_fValue = entries[i].value; d.m_nHubUID = entries[i].hub_uid; d.m_strHubID = entries[i].hub_id; d.m_iLevel = entries[i].level;
						res.m_listContestRank.Add(d);
					}
					if (entries[i].hub_uid == User.hub_uid) { res.m_iContestMyRank = i + 1; res.m_fContestMyValue = entries[i].value; }
				}
			}

			// the bait used for the cast is spent
			StoredItem lure = User.GetItem(req.m_equipment.m_nLureUID);
			if (lure != null && lure.count > 0)
			{
				lure.count--;
				res.m_listItem.Add(ToItem(lure));
			}
			return res;
		}

		BProtocolBase FishReward(FishingReqFishReward req)
		{
			FishingResFishReward res = new FishingResFishReward();
			int level = m_server.Tables.LevelOf(User.exp);
			User.gold += req.m_iAddGold;
			User.exp += req.m_iAddExp;
			LevelUp(level);
			User.cash += req.m_iAddCash;
			User.AddRecord(req.m_strFishID, req.m_fFishLength, Now8);

			// a catch of its fish on the map of a contest open now enters it: one more fish (rule "1") or the longest fish (rule "2")
			StoredContest contest = User.contests.Find(c => c.id == req.m_strContestID);
			if (contest != null && contest.map_id == req.m_strMapID && contest.fish_id == req.m_strFishID && ContestOpen(contest))
			{
				StoredContestEntry entry = contest.entries.Find(e => e.hub_uid == User.hub_uid);
				if (entry == null) contest.entries.Add(entry = new StoredContestEntry { hub_uid = User.hub_uid, hub_id = User.hub_id });
				entry.level = User.level;
				entry.value = contest.rule_id == "2" ? Math.Max(entry.value, req.m_fFishLength) : entry.value + 1;
			}

			if (!string.IsNullOrEmpty(req.m_strAddItemID))
			{
				StoredItem item = User.AddItem(req.m_strAddItemID, 1, "", 0);
				res.m_strItemID = req.m_strAddItemID;
				if (item != null) { res.m_nItemUID = item.uid; res.m_iItemCount = item.count; }
				else res.m_iItemCount = User.CounterOf(req.m_strAddItemID);
			}

			if (!string.IsNullOrEmpty(req.m_strAquariumID))
			{
				StoredAquarium aqua = User.GetAquarium(req.m_strAquariumID);
				if (aqua != null && (req.m_iAquariumMaxSize <= 0 || aqua.fish.Count < req.m_iAquariumMaxSize))
				{
					StoredAquaFish fish = new StoredAquaFish
					{
						uid = User.NewUID(), fish_id = req.m_strFishID, length = req.m_fFishLength, map_id = req.m_strMapID,
						date = DateTime.Now.ToString("yyyyMMddHHmmss"), gold = req.m_iAddGold, grade = req.m_iFishGrade,
						stamp_boss = req.m_bStampBoss, stamp_big_fish = req.m_bStampBigFish, stamp_special = req.m_bStampSpecial,
						stamp_new_fish = req.m_bStampNewFish, stamp_new_record = req.m_bStampNewRecord, booster_gold = req.m_bBoosterGold,
					};
					aqua.fish.Add(fish);
					res.m_nAquaFishUID = fish.uid;
				}
			}

			res.m_iReturnCode = SUCCESS;
			res.m_iCash = User.cash;
			res.m_iGold = User.gold;
			res.m_iExp = User.exp;
			return res;
		}

		// the exp passed levels of the level table: the user is at the new level and gets the reward of each level passed
		// (Data/server.json), which the answer carries ("reward_levelup_data")
		void LevelUp(int level)
		{
			User.level = m_server.Tables.LevelOf(User.exp);
			foreach (LevelUpReward reward in m_server.Settings.levelup_rewards)
			{
				if (reward.level <= level || reward.level > User.level) continue;
				foreach (RewardItem item in reward.item_list) User.AddItem(item.id, item.count, "", 0);
				m_extra["reward_levelup_data"] = new JSONObject(System.Text.Json.JsonSerializer.Serialize(reward, new System.Text.Json.JsonSerializerOptions { IncludeFields = true,
					Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
			}
		}

		BProtocolBase UpdateWorldRecord(FishingReqUpdateWorldRecord req)
		{
			if (req.m_fFishLength > User.BestLength(req.m_strFishID))
				User.AddRecord(req.m_strFishID, req.m_fFishLength, Now8);
			return new FishingResUpdateWorldRecord { m_iReturnCode = SUCCESS };
		}

		BProtocolBase MoveAquaFish(FishingReqMoveAquaFish req)
		{
			StoredAquarium to = User.GetAquarium(req.m_strAquaID);
			StoredAquaFish fish = null;
			foreach (StoredAquarium aqua in User.aquariums)
			{
				fish = aqua.fish.Find(f => f.uid == req.m_nAquaFishUID);
				if (fish != null && to != null) { aqua.fish.Remove(fish); break; }
			}
			if (fish == null || to == null) return new FishingResMoveAquaFish { m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL };
			to.fish.Add(fish);
			return new FishingResMoveAquaFish { m_iReturnCode = SUCCESS };
		}

		BProtocolBase SellAquaFish(FishingReqSellAquaFish req)
		{
			FishingResSellAquaFish res = new FishingResSellAquaFish();
			List<StoredAquaFish> sold = new List<StoredAquaFish>();
			string soldFrom = req.m_strAquaID;
			foreach (StoredAquarium aqua in User.aquariums)
			{
				foreach (StoredAquaFish f in aqua.fish)
				{
					bool pick;
					if (req.m_nAquaFishUID != 0) pick = f.uid == req.m_nAquaFishUID;
					else pick = aqua.id == req.m_strAquaID && (!req.m_bSellMaxFishOnly || m_server.Tables.IsFullGrown(f));
					if (pick) { sold.Add(f); soldFrom = aqua.id; }
				}
				aqua.fish.RemoveAll(f => sold.Contains(f));
			}
			if (sold.Count == 0) { res.m_iReturnCode = FishingResSellAquaFish.ReturnCode_Fail_NotExists; return res; }

			int addGold = 0, addCash = 0;
			foreach (StoredAquaFish f in sold)
			{
				int[] price = m_server.Tables.SellPrice(f);
				addGold += price[0];
				addCash += price[1];
				res.m_listSellAquaFish.Add(ToAquaFish(f, soldFrom));
			}
			User.gold += addGold;
			User.cash += addCash;
			res.m_iReturnCode = SUCCESS;
			res.m_iAddGold = addGold;
			res.m_iAddCash = addCash;
			res.m_iGold = User.gold;
			res.m_iCash = User.cash;
			return res;
		}

		BProtocolBase SetMainAqua(FishingReqSetMainAqua req)
		{
			if (User.GetAquarium(req.m_strMainAquaID) == null) return new FishingResSetMainAqua { m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL };
			User.main_aqua_id = req.m_strMainAquaID;
			return new FishingResSetMainAqua { m_iReturnCode = SUCCESS };
		}

		BProtocolBase GetAquaFishes(FishingReqGetAquaFishes req)
		{
			FishingResGetAquaFishes res = new FishingResGetAquaFishes();
			res.m_nHubUID = req.m_nHubUID;
			if (req.m_nHubUID == 0 || req.m_nHubUID == User.hub_uid)
			{
				foreach (StoredAquarium aqua in User.aquariums)
					foreach (StoredAquaFish f in aqua.fish) res.m_listAquaFish.Add(ToAquaFish(f, aqua.id));
			}
			else
			{
				StoredFriend friend = User.GetFriend(req.m_nHubUID);
				if (friend == null) { res.m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL; return res; }
				foreach (StoredAquaFish f in friend.aqua_fish) res.m_listAquaFish.Add(ToAquaFish(f, friend.main_aqua_id));
			}
			res.m_iReturnCode = SUCCESS;
			return res;
		}

		BProtocolBase VisitFriendAqua(FishingReqVisitFriendAqua req)
		{
			FishingResVisitFriendAqua res = new FishingResVisitFriendAqua();
			StoredFriend friend = User.GetFriend(req.m_nFriendHubUID);
			if (friend == null) { res.m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL; return res; }
			foreach (StoredAquaFish f in friend.aqua_fish) res.m_listAquaFish.Add(ToAquaFish(f, friend.main_aqua_id));
			res.m_strMainAquaID = friend.main_aqua_id;
			res.m_iMainAquaSize = friend.aqua_fish.Count;
			res.m_iReturnCode = SUCCESS;
			return res;
		}

		BProtocolBase AcceptFriend(FishingReqAcceptFriend req)
		{
			FishingResAcceptFriend res = new FishingResAcceptFriend();
			res.m_nFriendHubUID = req.m_nFriendHubUID;
			StoredFriend other = User.GetFriend(req.m_nFriendHubUID);
			// the client asks only after the Hub took the friend request: the user becomes a game friend
			if (other == null) other = new StoredFriend { hub_uid = req.m_nFriendHubUID };
			User.others.Remove(other);
			if (!User.friends.Contains(other)) User.friends.Add(other);
			res.m_iFriendLevel = other.level;
			res.m_iReturnCode = SUCCESS;
			return res;
		}

		BProtocolBase FriendAccept(FishingReqFriendAccept req)
		{
			StoredFriend other = User.GetFriend(req.m_nFriendHubUID);
			FishingResFriendAccept res = new FishingResFriendAccept();
			res.m_iReturnCode = SUCCESS;
			res.m_iLevel = other != null ? other.level : 1;
			return res;
		}

		BProtocolBase DelFriend(FishingReqDelFriend req)
		{
			int removed = User.friends.RemoveAll(f => f.hub_uid == req.m_nFriendHubUID);
			return new FishingResDelFriend { m_iReturnCode = removed > 0 ? SUCCESS : BProtocolBase.RETURN_FAIL_NULL };
		}

		BProtocolBase PurchaseInfo(FishingReqPurchaseInfo req)
		{
			FishingResPurchaseInfo res = new FishingResPurchaseInfo();
			foreach (StoredPurchase p in User.purchase_info)
			{
				if (p.add_gold > 0)
				{
					FishingCash2GoldInfo gold = new FishingCash2GoldInfo();
					gold.m_strItemID = p.item_id;
					gold.m_fPriceCash = p.price;
					gold.m_iAddGold = p.add_gold + p.bonus_gold;
					res.m_listCash2GoldInfo.Add(gold);
					continue;
				}
				FishingPurchaseInfo info = new FishingPurchaseInfo();
				info.m_strItemID = p.item_id;
				info.m_fPrice = p.price;
				info.m_iAddCash = p.add_cash + p.bonus_cash;
				res.m_listPurchaseInfo.Add(info);
			}
			res.m_iReturnCode = SUCCESS;
			return res;
		}

		// The product is granted only for a receipt that the store verifies as paid (once); the store here is the
		// billing stand-in, which pays nothing unless a test makes it answer paid: otherwise nothing is granted.
		BProtocolBase PurchaseEnd2(FishingReqPurchaseEnd2 req)
		{
			FishingResPurchaseEnd2 res = new FishingResPurchaseEnd2();
			res.m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL;
			res.m_strPurchaseItemID = req.m_strItemID;
			StoredPurchase product = User.purchase_info.Find(p => p.item_id == req.m_strItemID);
			if (product != null && req.m_strMarketID == "GO" && DRATADEXInAppPlugin.VerifyReceipt(req.m_strGoogleReceipt))
			{
				res.m_iAddCash = product.add_cash + product.bonus_cash;
				res.m_iAddGold = product.add_gold + product.bonus_gold;
				User.cash += res.m_iAddCash;
				User.gold += res.m_iAddGold;
				res.m_iReturnCode = SUCCESS;
			}
			res.m_iCash = User.cash;
			res.m_iGold = User.gold;
			return res;
		}

		BProtocolBase GetMail(FishingReqGetMail req)
		{
			FishingResGetMail res = new FishingResGetMail();
			foreach (StoredMail m in User.mail)
			{
				FishingMail mail = new FishingMail();
				mail.m_nMailUID = m.uid;
				mail.m_strName = m.name;
				mail.m_strContents = m.contents;
				mail.m_strItemID = m.item_id;
				mail.m_strItemAttr = m.item_attr;
				mail.m_iItemCount = m.count;
				mail.m_strDate = m.date;
				mail.m_iCreateType = m.create_type;
				mail.m_nFromHubUID = m.from_hub_uid;
				mail.m_strDetail = m.detail;
				res.m_listMail.Add(mail);
			}
			res.m_iReturnCode = SUCCESS;
			return res;
		}

		static List<long> ParseUIDs(string s)
		{
			List<long> list = new List<long>();
			if (string.IsNullOrEmpty(s)) return list;
			foreach (string tok in s.Split(','))
			{
				long uid;
				if (long.TryParse(tok.Trim(), out uid)) list.Add(uid);
			}
			return list;
		}

		BProtocolBase TakeMailItem(FishingReqTakeMailItem req)
		{
			List<long> take = ParseUIDs(req.m_strTakeMailUIDS);
			List<long> reply = ParseUIDs(req.m_strReplyEnergyMailUIDS);
			int done = 0;
			foreach (StoredMail m in User.mail.ToArray())
			{
				if (take.Contains(m.uid))
				{
					User.AddItem(m.item_id, m.count, m.item_attr, 0);
					User.mail.Remove(m);
					done++;
				}
				else if (reply.Contains(m.uid))
				{
					User.mail.Remove(m);
					done++;
				}
			}
			return new FishingResTakeMailItem { m_iReturnCode = done > 0 ? SUCCESS : BProtocolBase.RETURN_FAIL_NULL };
		}

		BProtocolBase EventReward(FishingReqEventReward req)
		{
			FishingResEventReward res = new FishingResEventReward();
			if (!Pay(req.m_iCashPrice, 0)) { res.m_iReturnCode = FishingResEventReward.ReturnCode_Fail_NotEnoughCash; return res; }
			// a fish book page's reward is its row's item, once (the books whose reward was taken are the user's fishbook rows)
			GameTables.FishBook book = m_server.Tables.GetFishBook(req.m_strEventID);
			if (book != null)
			{
				if (User.fishbook.Exists(f => f.id == book.id))
				{
					User.cash += req.m_iCashPrice;
					res.m_iReturnCode = FishingResEventReward.ReturnCode_Fail_AlreadyExists;
					return res;
				}
				User.fishbook.Add(new StoredKeyValue { id = book.id, value = "1" });
				int exp0 = User.exp, gold0 = User.gold, cash0 = User.cash, t0 = User.gacha_ticket, g0 = User.gacha_gold_ticket, c0 = User.gacha_cash_ticket;
				StoredItem got = User.AddItem(book.rewardID, book.rewardCount, "", 0);
				if (got != null) res.m_NewItem_Set(ToItem(got));
				res.m_iAddExp = User.exp - exp0;
				res.m_iAddGold = User.gold - gold0;
				res.m_iAddCash = User.cash - cash0 - req.m_iCashPrice;
				res.m_iAddGachaTicket = User.gacha_ticket - t0;
				res.m_iAddGachaGoldTicket = User.gacha_gold_ticket - g0;
				res.m_iAddGachaCashTicket = User.gacha_cash_ticket - c0;
				res.m_iReturnCode = SUCCESS;
				return res;
			}
			// a quest's reward is its row's (exp, gold, shell, items); a daily quest can be done again on another day
			GameTables.Quest quest = m_server.Tables.GetQuest(req.m_strEventID);
			bool daily = quest != null && quest.IsDaily;
			if (User.events.Exists(e => e.id == req.m_strEventID && (!daily || e.value == Now8)))
			{
				User.cash += req.m_iCashPrice;
				res.m_iReturnCode = FishingResEventReward.ReturnCode_Fail_AlreadyExists;
				return res;
			}
			User.events.RemoveAll(e => e.id == req.m_strEventID);
			User.events.Add(new StoredKeyValue { id = req.m_strEventID, value = Now8 });
			res.m_iAddCash = -req.m_iCashPrice;
			if (quest != null)
			{
				User.exp += quest.exp;
				User.gold += quest.gold;
				User.cash += quest.shell;
				res.m_iAddExp = quest.exp;
				res.m_iAddGold = quest.gold;
				res.m_iAddCash += quest.shell;
				for (int i = 0; i < quest.items.Count; i++)
				{
					StoredItem item = User.AddItem(quest.items[i], i < quest.counts.Count ? quest.counts[i] : 1, "", 0);
					if (item != null && i == 0) res.m_NewItem_Set(ToItem(item));
				}
			}
			res.m_iReturnCode = SUCCESS;
			return res;
		}

		BProtocolBase Gacha(FishingReqGacha req)
		{
			FishingResGacha res = new FishingResGacha();
			if (req.m_iCashPrice > User.cash) { res.m_iReturnCode = FishingResGacha.ReturnCode_Fail_NotEnough_Cash; return res; }
			if (req.m_iGoldPrice > User.gold) { res.m_iReturnCode = FishingResGacha.ReturnCode_Fail_NotEnough_Gold; return res; }
			if (req.m_iGachaTicketPrice > User.gacha_ticket) { res.m_iReturnCode = FishingResGacha.ReturnCode_Fail_NotEnough_GachaTicket; return res; }
			if (req.m_iGachaGoldTicketPrice > User.gacha_gold_ticket) { res.m_iReturnCode = FishingResGacha.ReturnCode_Fail_NotEnough_GachaGoldTicket; return res; }
			if (req.m_iGachaCashTicketPrice > User.gacha_cash_ticket) { res.m_iReturnCode = FishingResGacha.ReturnCode_Fail_NotEnough_GachaCashTicket; return res; }
			Pay(req.m_iCashPrice, req.m_iGoldPrice);
			User.gacha_ticket -= req.m_iGachaTicketPrice;
			User.gacha_gold_ticket -= req.m_iGachaGoldTicketPrice;
			User.gacha_cash_ticket -= req.m_iGachaCashTicketPrice;

			int gold0 = User.gold, cash0 = User.cash;
			StoredItem item = User.AddItem(req.m_strItemID, Math.Max(1, req.m_iItemCount), req.m_strItemAttr, req.m_iItemUpgrade);
			res.m_strItemID = req.m_strItemID;
			res.m_iAddItemCount = Math.Max(1, req.m_iItemCount);
			if (item != null)
			{
				res.m_nItemUID = item.uid;
				res.m_iItemCount = item.count;
				res.m_strItemAttr = item.attr;
				res.m_iItemUpgrade = item.upgrade;
			}
			res.m_iAddGold = User.gold - gold0;
			res.m_iAddCash = User.cash - cash0;
			res.m_iReturnCode = SUCCESS;
			res.m_iCash = User.cash;
			res.m_iGold = User.gold;
			res.m_iGachaTicket = User.gacha_ticket;
			res.m_iGachaGoldTicket = User.gacha_gold_ticket;
			res.m_iGachaCashTicket = User.gacha_cash_ticket;
			return res;
		}

		BProtocolBase SellItem(FishingReqSellItem req)
		{
			StoredItem item = User.GetItem(req.m_nItemUID);
			if (item == null) return new FishingResSellItem { m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL, m_iGold = User.gold };
			User.items.Remove(item);
			User.gold += req.m_iSellGoldPrice;
			return new FishingResSellItem { m_iReturnCode = SUCCESS, m_iGold = User.gold };
		}

		StoredBattle GetBattle(long friend)
		{
			return User.battles.Find(b => b.hub_uid == friend);
		}

		/// The battles with friends and their log, beside the packet ("battle_list", "battle_log").
		BProtocolBase GetFishingBattle(FishingReqGetFishingBattle req)
		{
			JSONObject list = JSONObject.arr;
			foreach (StoredBattle b in User.battles)
			{
				JSONObject j = JSONObject.obj;
				j.SetField("hub_uid", b.hub_uid);
				j.SetField("state", b.state);
				j.SetField("fish_id", b.fish_id);
				j.SetField("target_hubuid", b.target_hubuid);
				j.SetField("count", b.count);
				list.Add(j);
			}
			JSONObject log = JSONObject.arr;
			foreach (StoredBattleLog l in User.battle_log)
			{
				JSONObject j = JSONObject.obj;
				j.SetField("hub_uid", l.hub_uid);
				j.SetField("type", l.type);
				j.SetField("fish_id", l.fish_id);
				j.SetField("count", l.count);
				j.SetField("date", l.date);
				log.Add(j);
			}
			m_extra["battle_list"] = list;
			m_extra["battle_log"] = log;
			return new FishingResGetFishingBattle { m_iReturnCode = SUCCESS };
		}

		/// A relay of the battle with a friend starts (a new battle on the fish asked for): the fish to land is the
		/// battle table's length for this relay; the battle is being fought until a reward, give-up or fail ends it.
		BProtocolBase TryFishingBattle(FishingReqTryFishingBattle req)
		{
			FishingResTryFishingBattle res = new FishingResTryFishingBattle();
			StoredBattle battle = GetBattle(req.m_nFriendHubUID);
			string fishID = battle != null ? battle.fish_id : req.m_strFishID;
			GameTables.Battle table = m_server.Tables.GetBattle(fishID);
			if (!User.friends.Exists(f => f.hub_uid == req.m_nFriendHubUID) || table == null) { res.m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL; return res; }
			if (battle != null && battle.state != BattleInfo.STATE_MY_TURN) { res.m_iReturnCode = -2; return res; }	// the friend's turn, or a reward waits
			if (battle == null)
			{
				battle = new StoredBattle { hub_uid = req.m_nFriendHubUID, target_hubuid = User.hub_uid, state = BattleInfo.STATE_MY_TURN, fish_id = fishID };
				User.battles.Add(battle);
			}
			User.fighting_hub_uid = req.m_nFriendHubUID;
			res.m_iReturnCode = SUCCESS;
			res.m_strFishID = battle.fish_id;
			res.m_fFishLen = table.baseLength + table.increaseLength * battle.count;
			res.m_iCount = battle.count;
			return res;
		}

		/// A battle ends: "success" takes the reward that waits, "giveup" takes the give-up reward (from 5 relays on),
		/// "fail" ends the fight in the game. The reward (the table's, for the request's relay count) goes to the mail.
		BProtocolBase RewardFishingBattle(FishingReqRewardFishingBattle req)
		{
			FishingResRewardFishingBattle res = new FishingResRewardFishingBattle();
			res.m_nTargetHubUID = req.m_nFriendHubUID;
			res.m_iCount = req.m_iCount;
			StoredBattle battle = GetBattle(req.m_nFriendHubUID);
			if (battle == null || (req.m_strAction == "success" && battle.state != BattleInfo.STATE_REWARD)) { res.m_iReturnCode = BProtocolBase.RETURN_FAIL_NULL; return res; }

			GameTables.Battle table = m_server.Tables.GetBattle(battle.fish_id);
			bool reward = req.m_strAction == "success" || (req.m_strAction == "giveup" && battle.count >= BattleInfo.REWARD_COUNT);
			if (reward && table != null && table.rewards.Count > 0)
			{
				KeyValuePair<string, int> item = table.rewards[Math.Min(req.m_iCount / BattleInfo.REWARD_COUNT, table.rewards.Count - 1)];
				User.mail.Add(new StoredMail { uid = User.NewUID(), name = "#FishingBattleTitle", contents = "#BattleResult", item_id = item.Key, count = item.Value, date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), from_hub_uid = battle.hub_uid });
			}
			int type = req.m_strAction == "success" ? 1 : req.m_strAction == "giveup" ? 2 : 3;
			User.battle_log.Add(new StoredBattleLog { hub_uid = battle.hub_uid, type = type, fish_id = battle.fish_id, count = battle.count, date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
			User.battles.Remove(battle);
			if (User.fighting_hub_uid == battle.hub_uid) User.fighting_hub_uid = 0;
			res.m_iReturnCode = SUCCESS;
			return res;
		}
	}
}
