// Stand-in for the game's PHP server: answers the simple requests (the SReq* classes of PSession.cs and SReqSaveEquip)
// with their SRes* classes, read and written with PhpManager's own field mapping, from the stored user.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
	public class SimpleHandlers
	{
		readonly GameServer m_server;
		readonly Dictionary<string, Func<JSONObject, JSONObject>> m_handlers = new Dictionary<string, Func<JSONObject, JSONObject>>();

		StoredUser User { get { return m_server.User; } }

		public SimpleHandlers(GameServer server)
		{
			m_server = server;
			On<SReqFirstData, SResFirstData>(FirstData);
			On<SReqRandomUser, SResRandomUser>(RandomUser);
			On<SReqUsersFishRecord, SResUsersFishRecord>(UsersFishRecord);
			On<SReqTopFishRecord, SResTopFishRecord>(TopFishRecord);
			On<SReqPointRanking, SResPointRanking>(PointRanking);
			On<SReqContestRanking, SResContestRanking>(ContestRanking);
			On<SReqFindHubID, SResFindHubID>(FindHubID);
			On<SReqBattleFigtingNow, SResBattleFigtingNow>(req => new SResBattleFigtingNow { exists = User.fighting_hub_uid != 0 && User.fighting_hub_uid == req.friend_hubuid });
			m_handlers["SReqSaveEquip"] = SaveEquip;
		}

		void On<TReq, TRes>(Func<TReq, TRes> handler) where TReq : new()
		{
			m_handlers[typeof(TReq).ToString()] = data =>
			{
				TReq req = new TReq();
				PhpManager.ReadFields(req, data);
				TRes res = handler(req);
				return res == null ? null : PhpManager.WriteFields(res);
			};
		}

		/// The answer's data for the simple request `name`, or null (a failed request).
		public JSONObject Handle(string name, JSONObject data)
		{
			Func<JSONObject, JSONObject> handler;
			if (!m_handlers.TryGetValue(name, out handler)) return null;
			return handler(data);
		}

		SResFirstData FirstData(SReqFirstData req)
		{
			return new SResFirstData
			{
				m_bNotSupportDevice = false,
				m_strPatchVersion = m_server.Patch.Version,
				m_strPatchURL = m_server.Url + "patch/",
			};
		}

		SResRandomUser RandomUser(SReqRandomUser req)
		{
			SResRandomUser res = new SResRandomUser();
			foreach (StoredFriend f in User.others)
				res.m_listRandomUserInfo.Add(new SResRandomUser.RandomUserInfo { hub_uid = f.hub_uid, level = f.level });
			return res;
		}

		SResUsersFishRecord UsersFishRecord(SReqUsersFishRecord req)
		{
			SResUsersFishRecord res = new SResUsersFishRecord();
			res.server_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (SReqUsersFishRecord.HubUIDDate h in req.list_hubuid)
			{
				List<StoredRecord> records = h.hub_uid == User.hub_uid ? User.records : (User.GetFriend(h.hub_uid) != null ? User.GetFriend(h.hub_uid).records : null);
				if (records == null) continue;
				StoredRecord best = null;
				foreach (StoredRecord r in records) if (r.fish_id == req.fish_id && (best == null || r.length > best.length)) best = r;
				if (best == null) continue;
				SResUsersFishRecord.FishRecord fr = new SResUsersFishRecord.FishRecord { hub_uid = h.hub_uid, fish_len = best.length };
				fr.fish_date = ParseDate(best.date, fr.fish_date);
				res.list_record.Add(fr);
			}
			return res;
		}

		static DateTime ParseDate(string s, DateTime def)
		{
			DateTime d;
			if (DateTime.TryParseExact(s, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out d)) return d;
			return def;
		}

		SResTopFishRecord TopFishRecord(SReqTopFishRecord req)
		{
			SResTopFishRecord res = new SResTopFishRecord();
			foreach (StoredRecord r in User.records)
			{
				if (r.fish_id != req.m_strFishID) continue;
				if (r.length > res.m_nMyBestFishLength) { res.m_nMyBestFishLength = r.length; res.m_dateMyBest = ParseDate(r.date, res.m_dateMyBest); }
				if (r.length > res.m_fWorldBestFishLength) { res.m_fWorldBestFishLength = r.length; res.m_nWorldBestHubUID = User.hub_uid; res.m_dateWorldBest = ParseDate(r.date, res.m_dateWorldBest); }
			}
			List<StoredFriend> all = new List<StoredFriend>(User.friends);
			all.AddRange(User.others);
			foreach (StoredFriend f in all)
				foreach (StoredRecord r in f.records)
					if (r.fish_id == req.m_strFishID && r.length > res.m_fWorldBestFishLength)
					{
						res.m_fWorldBestFishLength = r.length;
						res.m_nWorldBestHubUID = f.hub_uid;
						res.m_dateWorldBest = ParseDate(r.date, res.m_dateWorldBest);
					}
			return res;
		}

		FishingPointRankData RankData(long hub_uid, string hub_id, int level, string country, long point)
		{
			FishingPointRankData d = new FishingPointRankData();
			d.m_nHubUID = hub_uid;
			d.m_strHubID = hub_id;
			d.m_iLevel = level;
			d.m_strCountry = country;
			d.m_nPoint = point;
			d.m_strPicture = string.Empty;
			return d;
		}

		/// Rankings by the users' points: the world is everybody the server knows, the friends list is me and my friends.
		SResPointRanking PointRanking(SReqPointRanking req)
		{
			SResPointRanking res = new SResPointRanking();
			List<FishingPointRankData> world = new List<FishingPointRankData>();
			List<FishingPointRankData> friends = new List<FishingPointRankData>();
			FishingPointRankData me = RankData(User.hub_uid, User.hub_id, User.level, User.country, User.point);
			world.Add(me);
			friends.Add(RankData(User.hub_uid, User.hub_id, User.level, User.country, User.point));
			foreach (StoredFriend f in User.friends)
			{
				world.Add(RankData(f.hub_uid, f.hub_id, f.level, f.country, f.point));
				friends.Add(RankData(f.hub_uid, f.hub_id, f.level, f.country, f.point));
			}
			foreach (StoredFriend f in User.others) world.Add(RankData(f.hub_uid, f.hub_id, f.level, f.country, f.point));
			world.Sort((a, b) => b.m_nPoint.CompareTo(a.m_nPoint));
			friends.Sort((a, b) => b.m_nPoint.CompareTo(a.m_nPoint));
			res.m_listPointRankWorld.AddRange(world);
			res.m_listPointRankFriend.AddRange(friends);
			res.m_iPointRankWorldMe = world.IndexOf(me) + 1;
			res.m_dataPointRankMe = RankData(User.hub_uid, User.hub_id, User.level, User.country, User.point);
			DateTime now = DateTime.Now;
			res.m_iLeftResetTime = (int)(now.Date.AddDays(7 - (int)now.DayOfWeek) - now).TotalSeconds;
			return res;
		}

		/// A contest's entries, best first (equal values share a rank), and mine; "not yet" before it begins.
		SResContestRanking ContestRanking(SReqContestRanking req)
		{
			SResContestRanking res = new SResContestRanking();
			StoredContest contest = User.contests.Find(c => c.id == req.contest_id);
			if (contest == null || DateTime.Now < PacketHandlers.ContestTime(contest, contest.begin)) { res.m_bNotYet = true; return res; }
			List<StoredContestEntry> entries = new List<StoredContestEntry>(contest.entries);
			entries.Sort((a, b) => b.value.CompareTo(a.value));
			int rank = 0;
			for (int i = 0; i < entries.Count; i++)
			{
				if (i == 0 || entries[i].value != entries[i - 1].value) rank = i + 1;
				FishingContestRankData d = new FishingContestRankData();
				d.m_iRank = rank;
				d.m_fValue = entries[i].value;
				d.m_nHubUID = entries[i].hub_uid;
				d.m_strHubID = entries[i].hub_id;
				d.m_iLevel = entries[i].level;
				d.m_strCountry = string.Empty;
				d.m_strPicture = string.Empty;
				res.m_listContestRank.Add(d);
				if (entries[i].hub_uid == User.hub_uid)
				{
					res.m_iPointRankWorldMe = rank;
					res.m_dataContestRankMe.m_iRank = rank;
					res.m_dataContestRankMe.m_fValue = entries[i].value;
				}
			}
			res.m_iLeftResetTime = (int)Math.Max(0, (PacketHandlers.ContestTime(contest, contest.end) - DateTime.Now).TotalSeconds);
			return res;
		}

		SResFindHubID FindHubID(SReqFindHubID req)
		{
			SResFindHubID res = new SResFindHubID { m_iCode = SResFindHubID.NotExists };
			List<StoredFriend> all = new List<StoredFriend>(User.friends);
			all.AddRange(User.others);
			foreach (StoredFriend f in all)
			{
				if (string.Equals(f.hub_id, req.m_strFindHubID, StringComparison.OrdinalIgnoreCase))
				{
					res.m_iCode = SResFindHubID.Found;
					res.m_nFoundHubUID = f.hub_uid;
					break;
				}
			}
			return res;
		}

		JSONObject SaveEquip(JSONObject data)
		{
			FishingEquipment eq = new FishingEquipment();
			eq.Read(data);
			User.equipment.rod_id = eq.m_strLastRodID;
			User.equipment.reel_id = eq.m_strLastReelID;
			User.equipment.line_id = eq.m_strLastLineID;
			User.equipment.lure_id = eq.m_strLastLureID;
			User.equipment.rod_uid = eq.m_nRodUID;
			User.equipment.reel_uid = eq.m_nReelUID;
			User.equipment.line_uid = eq.m_nLineUID;
			User.equipment.lure_uid = eq.m_nLureUID;
			return JSONObject.obj;
		}
	}
}
