using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// 게임 서버(PHP) 통신.
///
/// Wire format (both sides: this class and stubs/GameServer):
///   POST {GAME_SERVER_URL}packet   body: {"pk":req packet id, "hub_uid", "user_uid", "client_uid", "data":{req.Write(json)}}
///                                  answer: {"pk":res packet id, "user_uid", "data":{res json}[, "reward_levelup_data":{...}][, "notice":["..."]]
///                                         [, SyncLive: "contest_list", "inapp_shop", "energy_shop"]}
///   POST {GAME_SERVER_URL}simple   body: {"name":"SReqXxx", "hub_uid", "user_uid", "client_uid", "data":{public fields}}
///                                  answer: {"success":true|false, "data":{public fields of SResXxx}}
/// A failed call (no answer, HTTP error, unreadable answer) calls back with a fresh response
/// (return code RETURN_FAIL_NULL) or success == false.
/// </summary>
public class PhpManager : MonoBehaviour
{
	public const string ADBLOON_FILE = "adballoon.png";
	public static string ADBLOON_URL { get { return ServerURL + "adballoon/" + ADBLOON_FILE; } }

	const int TEXT_KEY = 7;

	static PhpManager s_instance;
	static string s_strServerURL;

	string m_strClientUID = string.Empty;

	public static PhpManager Instance
	{
		get
		{
			if (null != s_instance) return s_instance;
			GameObject obj = new GameObject("@PhpManager");
			s_instance = obj.AddComponent<PhpManager>();
			DontDestroyOnLoad(obj);
			return s_instance;
		}
	}

	/// 서버 주소: 환경변수 GAME_SERVER_URL (한번만 읽음, 기본 http://127.0.0.1:8980/)
	public static string ServerURL
	{
		get
		{
			if (s_strServerURL == null)
				ServerURL = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			return s_strServerURL;
		}
		set
		{
			string url = string.IsNullOrEmpty(value) ? "http://127.0.0.1:8980/" : value;
			if (!url.EndsWith("/")) url += "/";
			s_strServerURL = url;
		}
	}

	void Awake()
	{
		if (s_instance == null) s_instance = this;
		LoadClientUID();
	}

	void OnDestroy()
	{
		if (s_instance == this) s_instance = null;
	}

	/// Instance 를 만들어 두기 위한 호출.
	public void Nothing()
	{
	}

	/// 기기 고유 id: persistentDataPath/clientuid.txt, 없으면 새로 만든다.
	public void LoadClientUID()
	{
		string path = Application.persistentDataPath + "/clientuid.txt";
		try
		{
			if (File.Exists(path))
				m_strClientUID = File.ReadAllText(path).Trim();
		}
		catch (Exception e)
		{
			if (D.L) Debug.LogError("LoadClientUID: read fail, " + e.Message);
			m_strClientUID = string.Empty;
		}

		if (m_strClientUID.Length > 0)
			return;

		m_strClientUID = Guid.NewGuid().ToString("N");
		try
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(path, m_strClientUID);
		}
		catch (Exception e)
		{
			if (D.L) Debug.LogError("LoadClientUID: write fail, " + e.Message);
		}
	}

	#region crypt

	static byte[] Crypt(byte[] src, int key)
	{
		byte[] dst = new byte[src.Length];
		uint seed = (uint)key * 2654435761u + 12345u;
		for (int i = 0; i < src.Length; i++)
		{
			seed = seed * 1103515245u + 12345u;
			dst[i] = (byte)(src[i] ^ (byte)(seed >> 16));
		}
		return dst;
	}

	static string DecryptStr(string str, int key)
	{
		byte[] b = Convert.FromBase64String(str.Trim());
		return Encoding.UTF8.GetString(Crypt(b, key));
	}

	public static string EncryptJsonStr(JSONObject json, int key)
	{
		byte[] b = Encoding.UTF8.GetBytes(json.ToString());
		return Convert.ToBase64String(Crypt(b, key));
	}

	public static JSONObject DecryptJsonStr(string str, int key)
	{
		try
		{
			string text = DecryptStr(str, key);
			if (!text.StartsWith("{"))
				return null;
			JSONObject json = new JSONObject(text);
			if (json.type != JSONObject.Type.OBJECT)
				return null;
			return json;
		}
		catch (Exception e)
		{
			if (D.L) Debug.LogError("DecryptJsonStr fail: " + e.Message);
			return null;
		}
	}

	/// 패치로 받은 데이터 텍스트 복호화.
	public static string DecryptTextStr(string text)
	{
		try
		{
			return DecryptStr(text, TEXT_KEY);
		}
		catch (Exception e)
		{
			if (D.L) Debug.LogError("DecryptTextStr fail: " + e.Message);
			return string.Empty;
		}
	}

	#endregion

	public static List<JSONObject> safeList(JSONObject json)
	{
		if (json == null || json.type != JSONObject.Type.ARRAY || json.list == null)
			return new List<JSONObject>();
		return json.list;
	}

	#region BProtocol packets

	public void SendRequest<T>(BProtocolBase req, Action<T> func) where T : BProtocolBase, new()
	{
		StartCoroutine(RequestAfter<T>(req, func, null));
	}

	/// funcCancel: 서버 응답을 받지 못해 요청이 취소되었을 때 (func 대신) 불린다.
	public void SendRequest(FishingReqBuyCashItem req, FishingReqBuyCashItem.ResFunc func, PopupDelegateAction funcCancel) { StartCoroutine(RequestAfter<FishingResBuyCashItem>(req, res => { if (func != null) func(res); }, funcCancel)); }
	public void SendRequest(FishingReqGacha req, FishingReqGacha.ResFunc func, PopupDelegateAction funcCancel) { StartCoroutine(RequestAfter<FishingResGacha>(req, res => { if (func != null) func(res); }, funcCancel)); }

	public void SendRequest(FishingReqAcceptFriend req, FishingReqAcceptFriend.ResFunc func) { SendRequest<FishingResAcceptFriend>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqBuyCashItem req, FishingReqBuyCashItem.ResFunc func) { SendRequest<FishingResBuyCashItem>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqCheck req, FishingReqCheck.ResFunc func) { SendRequest<FishingResCheck>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqDelFriend req, FishingReqDelFriend.ResFunc func) { SendRequest<FishingResDelFriend>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqEventReward req, FishingReqEventReward.ResFunc func) { SendRequest<FishingResEventReward>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqFish req, FishingReqFish.ResFunc func) { SendRequest<FishingResFish>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqFishReward req, FishingReqFishReward.ResFunc func) { SendRequest<FishingResFishReward>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqFriendAccept req, FishingReqFriendAccept.ResFunc func) { SendRequest<FishingResFriendAccept>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqGTP req, FishingReqGTP.ResFunc func) { SendRequest<FishingResGTP>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqGacha req, FishingReqGacha.ResFunc func) { SendRequest<FishingResGacha>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqGameReset req, FishingReqGameReset.ResFunc func) { SendRequest<FishingResGameReset>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqGetAquaFishes req, FishingReqGetAquaFishes.ResFunc func) { SendRequest<FishingResGetAquaFishes>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqGetFishingBattle req, FishingReqGetFishingBattle.ResFunc func) { SendRequest<FishingResGetFishingBattle>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqGetMail req, FishingReqGetMail.ResFunc func) { SendRequest<FishingResGetMail>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqHubSession req, FishingReqHubSession.ResFunc func) { SendRequest<FishingResHubSession>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqInvitation req, FishingReqInvitation.ResFunc func) { SendRequest<FishingResInvitation>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqLogin req, FishingReqLogin.ResFunc func) { SendRequest<FishingResLogin>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqMoveAquaFish req, FishingReqMoveAquaFish.ResFunc func) { SendRequest<FishingResMoveAquaFish>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqPurchaseEnd2 req, FishingReqPurchaseEnd2.ResFunc func) { SendRequest<FishingResPurchaseEnd2>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqPurchaseInfo req, FishingReqPurchaseInfo.ResFunc func) { SendRequest<FishingResPurchaseInfo>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqRewardFishingBattle req, FishingReqRewardFishingBattle.ResFunc func) { SendRequest<FishingResRewardFishingBattle>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqSellAquaFish req, FishingReqSellAquaFish.ResFunc func) { SendRequest<FishingResSellAquaFish>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqSellItem req, FishingReqSellItem.ResFunc func) { SendRequest<FishingResSellItem>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqSendEnergy req, FishingReqSendEnergy.ResFunc func) { SendRequest<FishingResSendEnergy>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqSetMainAqua req, FishingReqSetMainAqua.ResFunc func) { SendRequest<FishingResSetMainAqua>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqSyncDevice req, FishingReqSyncDevice.ResFunc func) { SendRequest<FishingResSyncDevice>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqSyncLive req, FishingReqSyncLive.ResFunc func) { SendRequest<FishingResSyncLive>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqTakeMailItem req, FishingReqTakeMailItem.ResFunc func) { SendRequest<FishingResTakeMailItem>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqTryFishingBattle req, FishingReqTryFishingBattle.ResFunc func) { SendRequest<FishingResTryFishingBattle>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqUpdateWorldRecord req, FishingReqUpdateWorldRecord.ResFunc func) { SendRequest<FishingResUpdateWorldRecord>(req, res => { if (func != null) func(res); }); }
	public void SendRequest(FishingReqVisitFriendAqua req, FishingReqVisitFriendAqua.ResFunc func) { SendRequest<FishingResVisitFriendAqua>(req, res => { if (func != null) func(res); }); }

	IEnumerator RequestAfter<T>(BProtocolBase req, Action<T> func, PopupDelegateAction funcCancel) where T : BProtocolBase, new()
	{
		JSONObject jreq = MakeHeader();
		jreq.SetField("pk", (int)req.PacketID());
		JSONObject jdata = JSONObject.obj;
		req.Write(jdata);
		jreq.SetField("data", jdata);

		WWW web = new WWW(ServerURL + "packet", Encoding.UTF8.GetBytes(jreq.ToString()));
		yield return web;

		T res = new T();
		JSONObject jres = ReadAnswer(web, typeof(T).ToString());
		bool ok = false;
		if (jres != null && jres.IsExists("pk") && jres["pk"].safeInt == res.PacketID() && jres.IsExists("data"))
		{
			try
			{
				res.Read(jres["data"]);
				ok = true;
			}
			catch (Exception e)
			{
				if (D.L) Debug.LogError("PhpManager: " + typeof(T) + " read fail, " + e.Message);
			}
		}

		if (ok)
		{
			ReadHeader(jres);
			ProcPacket(req, res);
			PhpManagerProc.ProcRewardLevelUp(jres);
			if (res is FishingResGetFishingBattle) ProcFishingBattle(jres);
			if (res is FishingResSyncLive && jres.IsExists("contest_list")) ProcContest(jres);
			if (res is FishingResSyncLive && jres.IsExists("inapp_shop")) ProcInappShop(jres);
			if (res is FishingResSyncLive && jres.IsExists("energy_shop")) ProcEnergyShop(jres);
		}
		else
		{
			res = new T();
			SetReturnCode(res, BProtocolBase.RETURN_FAIL_NULL);
			if (funcCancel != null)
			{
				funcCancel();
				yield break;
			}
		}

		if (func != null)
			func(res);
	}

	static void SetReturnCode(BProtocolBase res, int code)
	{
		PropertyInfo prop = res.GetType().GetProperty("m_iReturnCode");
		if (prop != null && prop.CanWrite)
			prop.SetValue(res, code, null);
	}

	/// 받은 결과를 UserInfo 에 반영 (PhpManagerProc)
	static void ProcPacket(BProtocolBase req, BProtocolBase res)
	{
		if (res is FishingResBuyCashItem) PhpManagerProc.ProcPacket((FishingResBuyCashItem)res, (FishingReqBuyCashItem)req);
		else if (res is FishingResMoveAquaFish) PhpManagerProc.ProcPacket((FishingResMoveAquaFish)res, (FishingReqMoveAquaFish)req);
		else if (res is FishingResLogin) PhpManagerProc.ProcPacket((FishingResLogin)res, (FishingReqLogin)req);
		else if (res is FishingResAcceptFriend) PhpManagerProc.ProcPacket((FishingResAcceptFriend)res, (FishingReqAcceptFriend)req);
		else if (res is FishingResFishReward) PhpManagerProc.ProcPacket((FishingResFishReward)res, (FishingReqFishReward)req);
		else if (res is FishingResInvitation) PhpManagerProc.ProcPacket((FishingResInvitation)res, (FishingReqInvitation)req);
		else if (res is FishingResSellItem) PhpManagerProc.ProcPacket((FishingResSellItem)res, (FishingReqSellItem)req);
		else if (res is FishingResGacha) PhpManagerProc.ProcPacket((FishingResGacha)res, (FishingReqGacha)req);
		else if (res is FishingResFish) PhpManagerProc.ProcPacket((FishingResFish)res, (FishingReqFish)req);
		else if (res is FishingResSyncDevice) ProcSyncDevice((FishingResSyncDevice)res);
		else if (res is FishingResPurchaseEnd2) ProcPurchaseEnd((FishingResPurchaseEnd2)res);
		else if (res is FishingResSellAquaFish) ProcSellAquaFish((FishingResSellAquaFish)res);
		else if (res is FishingResEventReward) { ProcEventReward((FishingResEventReward)res); ProcFishBookReward((FishingReqEventReward)req, (FishingResEventReward)res); ProcEventComplete((FishingReqEventReward)req, (FishingResEventReward)res); }
	}

	/// 인앱 결제 완료: 서버가 지급한 캐시, 골드를 UserInfo 에
	static void ProcPurchaseEnd(FishingResPurchaseEnd2 res)
	{
		if (res.IsReturnFail)
			return;

		UserInfo.Data.m_iCash = res.m_iCash;
		UserInfo.Data.m_iGold = res.m_iGold;
	}

	/// 인앱 상점 (응답의 "inapp_shop") 을 InappShopInfo.LastList 에 (LiveServiceInfo.Swap 에서 적용)
	static void ProcInappShop(JSONObject jres)
	{
		List<InappShopInfo> list = new List<InappShopInfo>();
		foreach (JSONObject j in safeList(jres["inapp_shop"]))
		{
			InappShopInfo info = new InappShopInfo();
			info.ItemID = j["item_id"].safeStr;
			info.Order = j["order"].safeInt;
			info.PriceEN = j["price_en"].safeStr;
			info.PriceKO = j["price_ko"].safeStr;
			info.CashBase = j["cash_base"].safeInt;
			info.CashBonus1 = j["cash_bonus"].safeInt;
			info.GoldBase = j["gold_base"].safeInt;
			info.GoldBonus1 = j["gold_bonus"].safeInt;
			list.Add(info);
		}
		InappShopInfo.LastList = list;
	}

	/// 에너지 상점 (응답의 "energy_shop") 을 EnergyShopInfo.LastList 에 (LiveServiceInfo.Swap 에서 적용)
	static void ProcEnergyShop(JSONObject jres)
	{
		List<EnergyShopInfo> list = new List<EnergyShopInfo>();
		foreach (JSONObject j in safeList(jres["energy_shop"]))
		{
			EnergyShopInfo info = new EnergyShopInfo();
			info.ItemID = j["item_id"].safeStr;
			info.Order = j["order"].safeInt;
			info.CashPrice = j["cash_price"].safeInt;
			info.AddEnergy = j["add_energy"].safeInt;
			info.BonusEnergy1 = j["bonus_energy1"].safeInt;
			info.BonusEnergy2 = j["bonus_energy2"].safeInt;
			info.EventName = j["event_name"].safeStr;
			list.Add(info);
		}
		EnergyShopInfo.LastList = list;
	}

	/// 대회 목록 (응답의 "contest_list") 을 UserInfo 에
	static void ProcContest(JSONObject jres)
	{
		UserInfo.ListContest.Clear();
		foreach (JSONObject j in safeList(jres["contest_list"]))
		{
			FishingContest contest = new FishingContest();
			contest.Read(j);
			UserInfo.ListContest.Add(contest);
		}
	}

	/// 낚시 대결 목록과 기록 (응답의 "battle_list", "battle_log") 을 UserInfo 에
	static void ProcFishingBattle(JSONObject jres)
	{
		UserInfo.ListFishingBattle.Clear();
		foreach (JSONObject j in safeList(jres["battle_list"]))
		{
			FishingBattleInfo info = new FishingBattleInfo();
			info.hub_uid = j["hub_uid"].safeLong;
			info.state = j["state"].safeInt;
			info.fish_id = j["fish_id"].safeStr;
			info.target_hubuid = j["target_hubuid"].safeLong;
			info.count = j["count"].safeInt;
			UserInfo.ListFishingBattle.Add(info);
		}

		UserInfo.ListFishingBattleLog.Clear();
		foreach (JSONObject j in safeList(jres["battle_log"]))
		{
			FishingBattleLog log = new FishingBattleLog();
			log.hub_uid = j["hub_uid"].safeLong;
			log.type = j["type"].safeInt;
			log.fish_id = j["fish_id"].safeStr;
			log.count = j["count"].safeInt;
			DateTime.TryParse(j["date"].safeStr, out log.date);
			UserInfo.ListFishingBattleLog.Add(log);
		}
	}

	/// 이벤트 보상 (퀘스트, 도감...) : 서버가 더한 값 (음수는 낸 값) 과 받은 아이템을 기기에 반영
	static void ProcEventReward(FishingResEventReward res)
	{
		if (res.IsReturnFail)
			return;

		UserInfo.Data.m_iExp += res.m_iAddExp;
		UserInfo.Data.m_iGold += res.m_iAddGold;
		UserInfo.Data.m_iCash += res.m_iAddCash;
		UserInfo.Data.m_iGachaTicket += res.m_iAddGachaTicket;
		UserInfo.Data.m_iGachaGoldTicket += res.m_iAddGachaGoldTicket;
		UserInfo.Data.m_iGachaCashTicket += res.m_iAddGachaCashTicket;

		FishingItem item = res.m_NewItem;
		if (item != null && item.m_nItemUID != 0)
		{
			if (UserInfo.Instance.IsExists(item.m_nItemUID)) UserInfo.Instance.SetItemCount(item.m_nItemUID, item.m_iCount);
			else UserInfo.Instance.AddItem(item);
		}
	}

	/// 완료한 이벤트 (튜토리얼 완료 EV_TUT_* 등, 이미 완료된 것 포함) 는 유저의 이벤트 완료 목록에 남긴다 (FirstScene, EventInfo 가 읽는다).
	static void ProcEventComplete(FishingReqEventReward req, FishingResEventReward res)
	{
		if (res.IsReturnFail && !res.IsReturn(FishingResEventReward.ReturnCode_Fail_AlreadyExists))
			return;
		if (req.m_strEventID == null || !req.m_strEventID.StartsWith("EV_"))	// quests and fish books keep their own lists
			return;

		UserInfo.Instance.AppendEvent(req.m_strEventID, "1");
		UserInfo.Save();
	}

	/// 보상을 받은 도감 페이지는 기기의 도감 완료 목록 (SyncDevice 가 서버에서 가져오는 UserInfo.Data.m_listFishbook) 에도 넣는다.
	static void ProcFishBookReward(FishingReqEventReward req, FishingResEventReward res)
	{
		if (res.IsReturnFail || UserInfo.Instance.IsFishbookComplete(req.m_strEventID))
			return;
		if (!GameData.ListFishBook.Exists(b => b.m_iIdx > 0 && b.m_strFishBookID == req.m_strEventID))
			return;

		FishingKeyValue kv = new FishingKeyValue();
		kv.m_strID = req.m_strEventID;
		kv.m_strValue = "1";
		UserInfo.Data.m_listFishbook.Add(kv);
	}

	/// 어항 물고기 판매 : 서버가 준 골드/캐시를 받고, 팔린 물고기를 어항에서 뺀다.
	static void ProcSellAquaFish(FishingResSellAquaFish res)
	{
		if (res.IsReturnFail)
			return;

		UserInfo.Data.m_iGold = res.m_iGold;
		UserInfo.Data.m_iCash = res.m_iCash;

		foreach (FishingAquaFish sold in res.m_listSellAquaFish)
			foreach (FishingAquarium aqua in UserInfo.Data.m_listAquarium)
				for (int i = aqua.m_listAquaFish.Count - 1; i >= 0; i--)
					if (aqua.m_listAquaFish[i].m_nAquaFishUID == sold.m_nAquaFishUID)
						aqua.m_listAquaFish.RemoveAt(i);
	}

	/// 서버 DB 의 도감, 기록, 업적 완료를 기기로 가져온다.
	static void ProcSyncDevice(FishingResSyncDevice res)
	{
		if (res.IsReturnFail)
			return;

		UserInfo.Data.m_listFishbook.Clear();
		foreach (FishingKeyValue kv in res.m_listFishbook)
			UserInfo.Data.m_listFishbook.Add(kv);

		UserInfo.Data.m_listRecord.Clear();
		foreach (FishingRecord r in res.m_listRecord)
			UserInfo.Data.m_listRecord.Add(r);

		UserInfo.Data.m_listAchievementComplete.Clear();
		foreach (FishingKeyValue kv in res.m_listAchievement)
			UserInfo.Data.m_listAchievementComplete.Add(kv);
	}

	#endregion

	#region simple packets (SReq*)

	public void SendSimple(SReqRandomUser req, SReqRandomUser.ResFunc func) { SendSimple<SResRandomUser>(req, (s, r) => { if (func != null) func(s, r); }); }
	public void SendSimple(SReqUsersFishRecord req, SReqUsersFishRecord.ResFunc func) { SendSimple<SResUsersFishRecord>(req, (s, r) => { if (func != null) func(s, r); }); }
	public void SendSimple(SReqTopFishRecord req, SReqTopFishRecord.ResFunc func) { SendSimple<SResTopFishRecord>(req, (s, r) => { if (func != null) func(s, r); }); }
	public void SendSimple(SReqPointRanking req, SReqPointRanking.ResFunc func) { SendSimple<SResPointRanking>(req, (s, r) => { if (func != null) func(s, r); }); }
	public void SendSimple(SReqContestRanking req, SReqContestRanking.ResFunc func) { SendSimple<SResContestRanking>(req, (s, r) => { if (func != null) func(s, r); }); }
	public void SendSimple(SReqFirstData req, SReqFirstData.ResFunc func) { SendSimple<SResFirstData>(req, (s, r) => { if (func != null) func(s, r); }); }
	public void SendSimple(SReqFindHubID req, SReqFindHubID.ResFunc func) { SendSimple<SResFindHubID>(req, (s, r) => { if (func != null) func(s, r); }); }
	public void SendSimple(SReqBattleFigtingNow req, SReqBattleFigtingNow.ResFunc func) { SendSimple<SResBattleFigtingNow>(req, (s, r) => { if (func != null) func(s, r); }); }

	/// 현재 장착 장비를 서버에 저장 (응답 없음)
	public void SendSimpleSReqSaveEquip()
	{
		JSONObject jdata = JSONObject.obj;
		UserInfo.Data.m_equipment.Write(jdata);
		StartCoroutine(SimpleAfter<object>("SReqSaveEquip", jdata, null));
	}

	void SendSimple<T>(object req, Action<bool, T> func) where T : class, new()
	{
		StartCoroutine(SimpleAfter<T>(req.GetType().ToString(), WriteFields(req), func));
	}

	IEnumerator SimpleAfter<T>(string name, JSONObject jdata, Action<bool, T> func) where T : class, new()
	{
		JSONObject jreq = MakeHeader();
		jreq.SetField("name", name);
		jreq.SetField("data", jdata);

		WWW web = new WWW(ServerURL + "simple", Encoding.UTF8.GetBytes(jreq.ToString()));
		yield return web;

		T res = new T();
		JSONObject jres = ReadAnswer(web, name);
		bool success = false;
		if (jres != null && jres.IsExists("success") && jres["success"].b && jres.IsExists("data"))
		{
			try
			{
				ReadFields(res, jres["data"]);
				success = true;
			}
			catch (Exception e)
			{
				if (D.L) Debug.LogError("PhpManager: " + name + " read fail, " + e.Message);
				res = new T();
			}
		}

		if (func != null)
			func(success, res);
	}

	/// 객체의 public 필드를 json 으로
	public static JSONObject WriteFields(object obj)
	{
		JSONObject json = JSONObject.obj;
		foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(obj);
			if (v == null) continue;
			else if (v is string) json.SetField(f.Name, (string)v);
			else if (v is int) json.SetField(f.Name, (int)v);
			else if (v is long) json.SetField(f.Name, (long)v);
			else if (v is float) json.SetField(f.Name, (float)v);
			else if (v is bool) json.SetField(f.Name, (bool)v);
			else if (v is DateTime) json.SetField(f.Name, ((DateTime)v).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
			else if (v is IList)
			{
				JSONObject arr = JSONObject.arr;
				foreach (object o in (IList)v)
					arr.Add(WriteObject(o));
				json.SetField(f.Name, arr);
			}
			else json.SetField(f.Name, WriteObject(v));
		}
		return json;
	}

	static JSONObject WriteObject(object v)
	{
		if (v is BProtocolBase)
		{
			JSONObject j = JSONObject.obj;
			((BProtocolBase)v).Write(j);
			return j;
		}
		return WriteFields(v);
	}

	/// json 을 객체의 public 필드로
	public static void ReadFields(object obj, JSONObject json)
	{
		if (json == null || json.type != JSONObject.Type.OBJECT)
			return;
		foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!json.IsExists(f.Name))
				continue;
			f.SetValue(obj, ReadValue(f.FieldType, json[f.Name], f.GetValue(obj)));
		}
	}

	static object ReadValue(Type t, JSONObject j, object old)
	{
		if (t == typeof(string)) return j.safeStr;
		if (t == typeof(int)) return j.safeInt;
		if (t == typeof(long)) return j.safeLong;
		if (t == typeof(float)) return (float)j.n;
		if (t == typeof(bool)) return j.safeBool;
		if (t == typeof(DateTime))
		{
			DateTime d;
			if (DateTime.TryParseExact(j.safeStr, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d)) return d;
			return old;
		}
		if (typeof(BProtocolBase).IsAssignableFrom(t))
		{
			BProtocolBase pb = (old as BProtocolBase) ?? (BProtocolBase)Activator.CreateInstance(t);
			pb.Read(j);
			return pb;
		}
		if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
		{
			Type et = t.GetGenericArguments()[0];
			IList list = (IList)Activator.CreateInstance(t);
			foreach (JSONObject jo in safeList(j))
				list.Add(ReadValue(et, jo, null));
			return list;
		}
		object o = old ?? Activator.CreateInstance(t);
		ReadFields(o, j);
		return o;
	}

	#endregion

	JSONObject MakeHeader()
	{
		JSONObject json = JSONObject.obj;
		json.SetField("hub_uid", UserInfo.HubUID);
		json.SetField("user_uid", UserInfo.UserUID);
		json.SetField("client_uid", m_strClientUID);
		return json;
	}

	static void ReadHeader(JSONObject jres)
	{
		if (jres.IsExists("user_uid") && jres["user_uid"].safeLong != 0)
			UserInfo.UserUID = jres["user_uid"].safeLong;
		// the server's notices (text, or the address of a notice page), shown by FirstScene after the login
		foreach (JSONObject notice in safeList(jres["notice"]))
			FirstScene.ServerNotice.Add(notice.safeStr);
	}

	static JSONObject ReadAnswer(WWW web, string name)
	{
		if (web.error != null)
		{
			if (D.L) Debug.LogError("PhpManager: " + name + " fail, " + web.error);
			return null;
		}
		try
		{
			JSONObject json = new JSONObject(web.text);
			if (json.type != JSONObject.Type.OBJECT)
			{
				if (D.L) Debug.LogError("PhpManager: " + name + " answer is not json");
				return null;
			}
			return json;
		}
		catch (Exception e)
		{
			if (D.L) Debug.LogError("PhpManager: " + name + " answer fail, " + e.Message);
			return null;
		}
	}
}
