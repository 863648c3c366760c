/*
 * Promotes pending live-service data into the copies the game reads, and rate-limits the sync
 * request to the server. Swap copies each non-null "Last" value or list into its "Instance"
 * counterpart and then clears the pending slot, so a given batch is applied once. Request sends a
 * FishingReqSyncLive through PhpManager no more than once per ten minutes, timed by
 * UserInfo.LastSyncLiveDate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Json;
public class LiveServiceInfo
{
	static FishingReqSyncLive.ResFunc wt;

	public static List<string> ListMapLock = new List<string>();

	const int UPDATE_INTERVAL_SEC = 10 * 60; // 10 min

	public static void Swap()
	{   
		// 친구초대 보상
		if( FriendInvitationInfo.Last != null )
		{
			FriendInvitationInfo.Instance = FriendInvitationInfo.Last;
			FriendInvitationInfo.Last = null;
		}

		//동적 상점 정보 갱신
		if (null != LiveShopItemPriceInfo.LastList)
		{
			// The shop price dictionary is cleared and rebuilt keyed by ItemID; if the pending
			// list holds the same ID twice, the later entry wins.
			LiveShopItemPriceInfo.InstanceList.Clear();
			foreach(LiveShopItemPriceInfo li in LiveShopItemPriceInfo.LastList)
			{                    
				if (!LiveShopItemPriceInfo.InstanceList.ContainsKey(li.ItemID))
					LiveShopItemPriceInfo.InstanceList.Add(li.ItemID, null);

				LiveShopItemPriceInfo.InstanceList[li.ItemID] = li;
			}

			LiveShopItemPriceInfo.LastList = null;
		}

		if (null != LiveShopPackagePriceInfo.LastList)
		{
			LiveShopPackagePriceInfo.InstanceList.Clear();
			foreach (LiveShopPackagePriceInfo li in LiveShopPackagePriceInfo.LastList)
			{
				if (!LiveShopPackagePriceInfo.InstanceList.ContainsKey(li.PackageID))
					LiveShopPackagePriceInfo.InstanceList.Add(li.PackageID, null);

				LiveShopPackagePriceInfo.InstanceList[li.PackageID] = li;
			}

			LiveShopPackagePriceInfo.LastList = null;
		}

		if (null != GachaPriceInfo.LastList)
		{
			// Unlike the shop price dictionaries, these lists are replaced by reference rather
			// than copied entry by entry.
			GachaPriceInfo.InstanceList = GachaPriceInfo.LastList;
			GachaPriceInfo.LastList = null;
		}

		if (null != MapBonusInfo.LastList)
		{
			MapBonusInfo.InstanceList = MapBonusInfo.LastList;
			MapBonusInfo.LastList = null;
		}

		if (null != InappShopInfo.LastList)
		{
			InappShopInfo.InstanceList = InappShopInfo.LastList;
			InappShopInfo.LastList = null;
		}

		if (null != EnergyShopInfo.LastList)
		{
			EnergyShopInfo.InstanceList = EnergyShopInfo.LastList;
			EnergyShopInfo.LastList = null;
		}
	}

    public static void Request()
    {
        DateTime now = DateTime.Now;
        TimeSpan time = now - UserInfo.LastSyncLiveDate;
        // Exactly ten minutes still counts as too soon, because the check is <= rather than <.
        if (time.TotalSeconds <= UPDATE_INTERVAL_SEC)
            return;

        // The timestamp is stored before the request is sent, so a request that fails still holds
        // off the next attempt for ten minutes.
        UserInfo.LastSyncLiveDate = now;   
        FishingReqSyncLive req = new FishingReqSyncLive();

        PhpManager.Instance.SendRequest(req, (FishingResSyncLive r1) =>
        {

        });
    }
}
