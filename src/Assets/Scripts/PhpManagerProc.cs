/*
 * Applies successful server responses to the client's cached player state in UserInfo and reports
 * spending, earning and play events through KontagentWrapper.SendEvent. Each ProcPacket overload
 * takes a response and the request that produced it and returns at once when IsReturnFail is set.
 * Otherwise it mostly copies server totals such as cash, gold, exp, ticket and item counts over
 * the local values; energy and the rod slot count are instead changed locally. Purchase and sale
 * handlers call SendToMoneyInfoKontagent, which picks a sink or source event from the cash amount
 * and uses ExportItemType to name item purchases. The static retry fields keep their values
 * between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhpManagerProc
{
    /// <summary>
    /// Fish that was the target at the previous Retry report; it is compared with
    /// TargetFishInfo.currentFish to decide whether m_iTryCount continues or restarts at 1.
    /// </summary>
    static FishData m_lastTryFishData;
    static int      m_iTryCount = 0;

    // audience country
    static Dictionary<string,int>    m_mapAudienceCountry;
    static Dictionary<string,int>    m_mapAudienceAge;

    /// <summary>
    /// Reads an optional reward_levelup_data object and returns without change when the key is
    /// missing. A reward is queued on UserInfo.ListLevelUpReward only when item_list yields at
    /// least one item, so a level-up entry with no items is dropped. The list is created here on
    /// first use.
    /// </summary>
    public static void ProcRewardLevelUp(JSONObject jres)
    {
        if (jres.IsExists("reward_levelup_data") == false)
            return ;

        JSONObject jdata = jres["reward_levelup_data"];

        LevelUpRewardData  levelupData = new LevelUpRewardData();
        levelupData.level = jdata["level"].safeInt;
        levelupData.title = jdata["text_title"].safeStr;
        levelupData.desc = jdata["text_desc"].safeStr;

        foreach(JSONObject jdata2 in PhpManager.safeList(jdata["item_list"]))
        {
            // Each element becomes one FishingItem with only its ID and count set; uid, attributes
            // and upgrade stay at their defaults.
            FishingItem item = new FishingItem();
            item.m_strItemID    = jdata2["id"].safeStr;
            item.m_iCount       = jdata2["count"].safeInt;
            levelupData.list_item.Add(item);
        }

        if(levelupData.list_item.Count>0)
        {
            if(UserInfo.ListLevelUpReward==null)
            {
                UserInfo.ListLevelUpReward = new List<LevelUpRewardData>();
            }
            UserInfo.ListLevelUpReward.Add(levelupData);
        }
    }

    /// <summary>
    /// Actions the buy cash item.
    /// </summary>
    /// <param name="res">Res.</param>
    /// <param name="req">Req.</param>
    public static void ProcPacket(FishingResBuyCashItem res,FishingReqBuyCashItem req)
    {
        // Overwrites cash and gold with the server totals, then branches on res.m_strAction; an
        // unrecognised action only logs. The quest update and save at the end run for every
        // non-failed response, whatever the action, but only once the in-game tutorial has ended.
        if (res.IsReturnFail)
            return;

        // These are absolute totals from the server, so they are set before any branch and hold
        // even for actions that send no event.
        UserInfo.Data.m_iCash = res.m_iCash;
        UserInfo.Data.m_iGold = res.m_iGold;

        if ("BUY_ITEM" == res.m_strAction)
        {
            //
            // item
            //
            FishingItem item = UserInfo.Instance.GetItem(res.m_nItemUID);
            // When the player already owns this uid, the count is replaced in place with the
            // server's new count. Otherwise a new item is registered with upgrade 0.
            if (item == null)
            {
                item = new FishingItem();
                item.m_nItemUID = res.m_nItemUID;
                item.m_strItemID = res.m_strItemID;
                item.m_iCount = res.m_iItemCount;
                item.m_strAttr = res.m_strItemAttr;
                item.m_iUpgrade = 0;
                UserInfo.Instance.AddItem(item);
            }
            else
            {
                item.m_iCount = res.m_iItemCount;
            }

            // PhpManagerProc.SendToMoneyInfoKontagent
            if (req.m_iCashPrice > 0)
            {
                // At most one sink event is sent per purchase: the cash price wins when both
                // prices are set, and nothing is sent when both are zero. SendToMoneyInfoKontagent
                // has no special branch for these statuses, so they reach its final switch.
                SendToMoneyInfoKontagent(true, "Cash_Sink", res.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, 0);
            }
            else if (req.m_iGoldPrice > 0)
            {
                SendToMoneyInfoKontagent(true, "Gold_Sink", res.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, 0);
            }
            // PhpManagerProc.SendToMoneyInfoKontagent

        }
        else if ("BUY_ENERGY" == res.m_strAction)
        {
            // Energy is raised by the request's amount rather than replaced by a server total, so
            // applying the same response twice adds it twice.
            UserInfo.Data.m_iEnergy += req.m_iAddEnergy;
            
            // PhpManagerProc.SendToMoneyInfoKontagent
            
            if (req.m_iCashPrice > 0)
            {
                SendToMoneyInfoKontagent(true, "Cash_Sink", res.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, 0);
            }
            else if (req.m_iGoldPrice > 0)
            {
                SendToMoneyInfoKontagent(true, "Gold_Sink", res.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, 0);
            }

            if (D.L)
            {
                Debug.Log("ADD ENERGY: " + req.m_iAddEnergy + ", item_id=" + res.m_strItemID);
            }
        }
        else if ("BUY_TICKET" == res.m_strAction)
        {
            // Uses the request's item ID, not the response's, as the event key.
            UserInfo.Instance.AppendEvent(req.m_strItemID, UnityUtil.GetLeftTimeDateStr(0));
        }
        else if ("BUY_AQUA" == res.m_strAction)
        {
            // A bought aquarium starts at upgrade level 1 and is appended whether or not an
            // aquarium with the same ID is already listed.
            FishingAquarium aqua = new FishingAquarium();
            aqua.m_strAquariumID = res.m_strAquaID;
            aqua.m_nAquariumUpgrade = 1;
            UserInfo.Data.m_listAquarium.Add(aqua);

            SendToMoneyInfoKontagent(true, "Aquarium_Buy", res.m_strAquaID, req.m_iCashPrice, req.m_iGoldPrice, 0);
        }
        else if ("BUY_AQUASLOT" == res.m_strAction)
        {
            // procDone records whether the aquarium ID was found. The new upgrade level comes from
            // the request, and the event carries that level as optionCount.
            bool procDone = false;

            foreach (FishingAquarium aqua in UserInfo.Data.m_listAquarium)
            {
                if (aqua.m_strAquariumID != res.m_strAquaID)
                    continue;

                procDone = true;

                aqua.m_nAquariumUpgrade = req.m_iAquaUpgrade;
                SendToMoneyInfoKontagent(true, "Aquarium_Extend", res.m_strAquaID, req.m_iCashPrice, req.m_iGoldPrice, aqua.m_nAquariumUpgrade);
                break;
            }

            if (false == procDone)
            {
                if (D.L)
                {
                    Debug.LogError("ACTION_BUY_AQUASLOT fail: aqua_id=" + res.m_strAquaID);
                }
            }
        }
        else if ("REFRESH_DAILYQUEST" == res.m_strAction)
        {
            if (D.L)
            {
                Debug.Log("ACTION_REFRESH_DAILYQUEST");
            }
        }
        else if ("UPGRADE_ITEM" == res.m_strAction)
        {
            //
            // item
            //
            FishingItem item = UserInfo.Instance.GetItem(res.m_nItemUID);
            item.m_iUpgrade = res.m_iItemUpgrade;
            item.m_strAttr = res.m_strItemAttr;

            // The event is named by the stored item's ID, not by res.m_strItemID.
            SendToMoneyInfoKontagent(true, "Enhance", item.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, 0);
        }
        else if ("BUY_INVENSLOT" == res.m_strAction)
        {
            // The slot count goes up by one locally before the event is sent, so the Locker_Buy
            // branch of SendToMoneyInfoKontagent reports the new count.
            UserInfo.Data.m_iSlotRod++;
            SendToMoneyInfoKontagent(true, "Locker_Buy", res.m_strItemAttr, req.m_iCashPrice, req.m_iGoldPrice, 0);
            if (D.L)
            {
                Debug.Log("UserInfo.Data.m_iSlotRod = " + UserInfo.Data.m_iSlotRod);
            }
        }
        else if ("REPAIR_ROD" == res.m_strAction)
        {
            if (D.L)
            {
                Debug.Log("ACTION_REPAIR_ROD");
            }

            // A repair whose uid is not in the inventory is ignored, and no event is sent.
            // Otherwise the server's count replaces the local one and is reported as optionCount.
            FishingItem item = UserInfo.Instance.GetItem(res.m_nItemUID);
            if (item != null)
            {
                item.m_iCount = res.m_iItemCount;
                SendToMoneyInfoKontagent(true, "Repair", item.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, item.m_iCount);

                if (D.L)
                {
                    Debug.Log("Repair Rod: uid=" + item.m_nItemUID + ", id=" + item.m_strItemID + ", count=" + item.m_iCount );
                }
            }
        }
        else if ("AQUATOUCH" == res.m_strAction)
        {
        }
        else if ("RETRY" == res.m_strAction)
        {
            // Goes through the Retry branch of SendToMoneyInfoKontagent, which counts consecutive
            // retries on the same target fish.
            SendToMoneyInfoKontagent(true, "Retry", req.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, 0);
        }
        else if ("BUY_PACKAGE" == res.m_strAction)
        {
        }
        else if ("RESET_RODOPTION" == res.m_strAction)
        {
            if (D.L)
            {
                Debug.Log("ACTION_RESET_RODOPTION");
            }

            // UseRod
            if (res.m_iUseItemCount > 0)
            {
                // A consumed item with a positive remaining count keeps that count; at zero or
                // below it is removed from the inventory. The target item, if present, then takes
                // the server's new attributes and upgrade.
                FishingItem useitem = UserInfo.Instance.GetItem(req.m_nUseItemUID);
                useitem.m_iCount = res.m_iUseItemCount;
            }
            else
            {
                UserInfo.Instance.RemoveItem(req.m_nUseItemUID);
            }

            FishingItem item = UserInfo.Instance.GetItem(req.m_nItemUID);
            if (item != null)
            {
                item.m_strAttr = res.m_strItemAttr;
                item.m_iUpgrade = res.m_iItemUpgrade;
            }

        }
        else
        {
            if (D.L)
            {
                Debug.LogError("unknown action: " + res.m_strAction + ", item_id=" + res.m_strItemID);
            }
        }

        // Quest progress and the save happen only after the tutorial; during the tutorial the
        // purchase is applied but not saved here. The quest-complete check is further limited to
        // scenes outside gameplay.
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            UserInfo.UpdateQuestBuyItem(res.m_strItemID);
            UserInfo.SaveNow();

            if (!UnityScene.IsInGame)
            {
                UserInfo.CheckQuestCompleteAndShow();
            }
        }

    }

    public static void ProcPacket(FishingResMoveAquaFish res, FishingReqMoveAquaFish req)
    {
        if (res.IsReturnFail)
            return;

        //
        // fish
        //
        FishingAquaFish fish = null;
        // Works in two passes. The first finds the fish with the requested uid and removes it from
        // the aquarium that holds it; the second appends that same object to the aquarium named in
        // the request. The inner break ends the scan of one aquarium only, and the outer loop goes
        // on over the rest.
        for (int i = 0; i < UserInfo.Data.m_listAquarium.Count; i++)
        {
            for (int j = 0; j < UserInfo.Data.m_listAquarium[i].m_listAquaFish.Count; j++)
            {
                if (req.m_nAquaFishUID != UserInfo.Data.m_listAquarium[i].m_listAquaFish[j].m_nAquaFishUID)
                    continue;
                fish = UserInfo.Data.m_listAquarium[i].m_listAquaFish[j];
                UserInfo.Data.m_listAquarium[i].m_listAquaFish.RemoveAt(j);
                break;
            }
        }

        // Nothing is moved when the uid is not found.
        if (fish == null)
        {
            if (D.L)
            {
                Debug.LogError("not found fish:  " + req.m_strAquaID + ", " + req.m_nAquaFishUID);
            }

            return;
        }

        for (int i = 0; i < UserInfo.Data.m_listAquarium.Count; i++)
        {
            if (UserInfo.Data.m_listAquarium[i].m_strAquariumID != req.m_strAquaID)
                continue;

            UserInfo.Data.m_listAquarium[i].m_listAquaFish.Add(fish);
            break;
        }
    }

    public static void ProcPacket(FishingResLogin res, FishingReqLogin req)
    {
        if (res.IsReturnFail)
            return;

        // Login replaces rather than merges. The item and aquarium lists are cleared and refilled
        // with the response's own objects, so cached items that are not in the response are
        // dropped. LastLoginDate is local time.
        UserInfo.LastLoginRes = res;
        UserInfo.LastLoginDate = DateTime.Now;

        UserInfo.UserUID                        = res.m_nUserUID;

        UserInfo.Data.m_iCash                   = res.m_iCash;
        UserInfo.Data.m_iGold                   = res.m_iGold;
        UserInfo.Data.m_iExp                    = res.m_iExp;

        UserInfo.Data.m_iGachaTicket            = res.m_iGachaTicket;
        UserInfo.Data.m_iGachaGoldTicket        = res.m_iGachaGoldTicket;
        UserInfo.Data.m_iGachaCashTicket        = res.m_iGachaCashTicket;
            
        UserInfo.Data.m_strMainAquaID           = res.m_strMainAquaID;

        UserInfo.Data.m_listItem.Clear();
        foreach (FishingItem item in res.m_listItem)
            UserInfo.Data.m_listItem.Add(item);

        UserInfo.Data.m_listAquarium.Clear();
        foreach (FishingAquarium aqua in res.m_listAquarium)
            UserInfo.Data.m_listAquarium.Add(aqua);

        // Runs only after the item and aquarium lists have been rebuilt.
        UserInfo.Instance.SafeEquipSetting();
    }

    public static void ProcPacket(FishingResAcceptFriend res, FishingReqAcceptFriend req)
    {
        if (res.IsReturnFail)
            return;

        //
        // find my friend_v2_receive by (hub_uid)
        //
        FriendV2Receive fr_r = null;
        // Accepting needs both the pending request, found by hub uid in ListFriendReceive, and the
        // cached hub user profile; if either is missing, the method logs and stops. The pending
        // request is removed before the profile lookup, so a missing profile still clears it.
        foreach (FriendV2Receive fr_receive in UserInfo.ListFriendReceive)
        {
            if (fr_receive.hub_uid != res.m_nFriendHubUID)
                continue;
            fr_r = fr_receive;
            break;
        }

        if (fr_r == null)
        {
            if (D.L)
            {
                Debug.LogError("ProcPacket.FishingReqAcceptFriend Fail: success but, not found hub_uid=" + res.m_nFriendHubUID);
            }

            return;
        }

        UserInfo.ListFriendReceive.Remove(fr_r);

        // find hub2_user_info
        Hub2UserInfo hub2_userinfo = Hub2Manager.Instance.GetHub2UserInfo(res.m_nFriendHubUID);
        if (hub2_userinfo == null)
        {
            if (D.L)
            {
                Debug.LogError("ProcPacket.FishingReqAcceptFriend Fail: success but, not found hubuserub_uid=" + res.m_nFriendHubUID);
            }
            return;
        }

        // The new friend combines profile fields from Hub2UserInfo with the level and the two
        // left-time values from the response, each turned into a date by
        // UnityUtil.GetLeftTimeDate.
        Hub2Friend inGameFriend = new Hub2Friend();

        // Hub2User
        inGameFriend.hub_uid = hub2_userinfo.hub_uid;
        inGameFriend.hub_id = hub2_userinfo.hub_id;
        inGameFriend.real_name = hub2_userinfo.real_name;
        inGameFriend.game_friend = true;
        inGameFriend.picture = hub2_userinfo.picture;
        inGameFriend.country = hub2_userinfo.country;

        // res
        inGameFriend.level = res.m_iFriendLevel;
        inGameFriend.date_energysend = UnityUtil.GetLeftTimeDate(res.m_iLeftEnergySendTime);
        inGameFriend.date_login = UnityUtil.GetLeftTimeDate(res.m_iLeftLastLoginTime);

        UserInfo.ListFriendInGame.Add(inGameFriend);

        if (D.L)
        {
            Debug.Log("fs_friendv2: ProcPacket.FishingReqAcceptFriend: success, new_friend - " + inGameFriend.hub_id
                      + ", " + inGameFriend.date_energysend + ", input=" + res.m_iLeftEnergySendTime);
        }

        // Sends two Friends_Count events: first the new count with 1, then the previous count with
        // -1. For example, going from 4 to 5 friends sends (5, 1) and then (4, -1).
        KontagentWrapper.SendEvent("Friends", string.Empty, string.Empty,
                         "Friends_Count", UserInfo.ListFriendInGame.Count, 1);
        KontagentWrapper.SendEvent("Friends", string.Empty, string.Empty,
                                   "Friends_Count", UserInfo.ListFriendInGame.Count - 1, -1);
    }

    public static void ProcPacket(FishingResFishReward res, FishingReqFishReward req)
    {
        if (res.IsReturnFail)
            return;

        //
        // user_data
        //
        UserInfo.Data.m_iCash = res.m_iCash;
        // Balances are set first, then the reward item, the catch record and the aquarium fish;
        // the save runs once at the end.
        UserInfo.Data.m_iGold = res.m_iGold;
        UserInfo.Data.m_iExp = res.m_iExp;

        // With a non-zero req.m_iAddCash this is reported as Cash_source with the cash amount;
        // otherwise it is Gold_source with the gold amount.
        SendToMoneyInfoKontagent(false, "Sell_Fish", req.m_strFishID, req.m_iAddCash, req.m_iAddGold, 0);
        // The map ID is split with SafeSubstring into its first six characters and the two
        // characters from index 7, skipping index 6. For example, a nine-character ID gives
        // characters 0 to 5 and 7 to 8.
        KontagentWrapper.SendEvent("Play_Count",
                                   UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2),
                                    req.m_strFishID, UserInfo.Data.m_iLevel, 0);

        //
        // DailyReward
        //
        if ("Ie_0001_01" == res.m_strItemID)
        {
            // Three reward IDs set the matching gacha ticket count from the server value instead
            // of creating an inventory item, and each sends a Key_Source event.
            UserInfo.Data.m_iGachaTicket = res.m_iItemCount;
            KontagentWrapper.SendEvent("Key_Source",
                                       "Bronze_Key", UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2),
                                        UserInfo.Data.m_iLevel, 0);
        }
        else if ("Ie_0002_01" == res.m_strItemID)
        {
            UserInfo.Data.m_iGachaGoldTicket = res.m_iItemCount;
            KontagentWrapper.SendEvent("Key_Source",
                                        "Silver_Key", UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2),
                                        UserInfo.Data.m_iLevel, 0);
        }
        else if ("Ie_0003_01" == res.m_strItemID)
        {
            UserInfo.Data.m_iGachaCashTicket = res.m_iItemCount;
            KontagentWrapper.SendEvent("Key_Source",
                                        "Gold_Key", UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2),
                                        UserInfo.Data.m_iLevel, 0);
        }
        else if ("Ie_9999_01" == res.m_strItemID)
        {
            // Sets cash to the item count, overwriting the res.m_iCash value assigned above.
            UserInfo.Data.m_iCash = res.m_iItemCount;
        }
        else if (res.m_nItemUID != 0)
        {
            //
            // item
            //
            FishingItem item = UserInfo.Instance.GetItem(res.m_nItemUID);
            // Reached only for a non-zero item uid. An existing entry gets the server count; a new
            // one is added without attributes or upgrade.
            if (item == null)
            {
                item = new FishingItem();
                item.m_nItemUID = res.m_nItemUID;
                item.m_strItemID = res.m_strItemID;
                item.m_iCount = res.m_iItemCount;
                UserInfo.Instance.AddItem(item);
            }
            else
            {
                item.m_iCount = res.m_iItemCount;
            }
        }

        //
        // fishingrecord
        //
        FishingRecord r = new FishingRecord();
        // Every non-failed reward appends a catch record with the request's fish ID and length,
        // dated by UnityUtil.GetDate8Now.
        r.m_strFishID = req.m_strFishID;
        r.m_fFishLength = req.m_fFishLength;
        r.m_strDate = UnityUtil.GetDate8Now();
        UserInfo.Instance.AppendFish(r);

        //
        // aqua_fish
        //
        if (res.m_nAquaFishUID != 0)
        {
            // A fish is placed only when the server returned a non-zero aqua fish uid. Its date
            // string is local time in the 14-character yyyyMMddHHmmss form.
            FishingAquaFish fish = new FishingAquaFish();

            fish.m_nAquaFishUID = res.m_nAquaFishUID;
            fish.m_strFishID = req.m_strFishID;
            fish.m_iFishGold = req.m_iAddGold;
            fish.m_strMapID = req.m_strMapID;
            fish.m_strAquariumID = req.m_strAquariumID;
            fish.m_fFishLength = req.m_fFishLength;
            fish.m_strDate = DateTime.Now.ToString("yyyyMMddHHmmss");

            // stamp_boss
            fish.m_bStampBoss = req.m_bStampBoss;
            fish.m_bStampSpecial = req.m_bStampSpecial;
            fish.m_bStampBigFish = req.m_bStampBigFish;
            fish.m_bStampNewRecord = req.m_bStampNewRecord;
            fish.m_bStampNewFish = req.m_bStampNewFish;
            fish.m_bBoosterGold = req.m_bBoosterGold;
            fish.m_iFishGrade = req.m_iFishGrade;

            bool procDone = false;
            foreach (FishingAquarium aqua in UserInfo.Data.m_listAquarium)
            {
                if (aqua.m_strAquariumID != fish.m_strAquariumID)
                    continue;
                procDone = true;
                aqua.m_listAquaFish.Add(fish);

                // The fish's uid, as a string, is also added to m_listFirstEnter, but only when
                // its aquarium was found.
                FishingKeyValue firstEnter = new FishingKeyValue();
                firstEnter.m_strID = res.m_nAquaFishUID.ToString();
                UserInfo.Data.m_listFirstEnter.Add(firstEnter);
                break;
            }

            if (false == procDone)
            {
                if (D.L)
                {
                    Debug.LogError("not found aquarium, aqua_id=" + req.m_strAquariumID);
                }
            }
        }

        UserInfo.SaveNow();
    }

    public static void ProcPacket(FishingResInvitation res, FishingReqInvitation req)
    {
        if (res.IsReturnFail)
            return;

        FriendV2SendInvitationData data = new FriendV2SendInvitationData();
        data.uid = req.m_nSocialUserUID;
        data.service_code = req.m_strService;
        data.last_date = DateTime.Now;
        // Keyed by the social user uid, so a repeat invitation to the same user replaces the
        // earlier entry and its last_date.
        UserInfo.MapFriendSendInvitation[data.uid] = data;
    }

    public static void ProcPacket(FishingResSellItem res, FishingReqSellItem req)
    {
        if (res.IsReturnFail)
            return;

        // The item is looked up before RemoveItem because the event needs its ID. The cash
        // argument is 0, so the sale is reported as Gold_source with the sell price.
        FishingItem item = UserInfo.Instance.GetItem(req.m_nItemUID);
        SendToMoneyInfoKontagent(false, "Sell_Equip", item.m_strItemID, 0, req.m_iSellGoldPrice, 0);

        //
        // user_data
        //
        UserInfo.Data.m_iGold = res.m_iGold;

        //
        // item
        //
        UserInfo.Instance.RemoveItem(req.m_nItemUID);
    }

    public static void ProcPacket(FishingResGacha res, FishingReqGacha req)
    {
        if (res.IsReturnFail)
            return;

        //
        // user_data
        //
        UserInfo.Data.m_iCash = res.m_iCash;
        UserInfo.Data.m_iGold = res.m_iGold;

        //
        // data
        //
        UserInfo.Data.m_iGachaTicket = res.m_iGachaTicket;
        UserInfo.Data.m_iGachaGoldTicket = res.m_iGachaGoldTicket;
        UserInfo.Data.m_iGachaCashTicket = res.m_iGachaCashTicket;

        //
        // item
        //
        if (res.m_nItemUID != 0)
        {
            // An item is granted only for a non-zero uid; an existing entry gets the server count,
            // and a new one takes the attributes and upgrade 0.
            FishingItem item = UserInfo.Instance.GetItem(res.m_nItemUID);
            if (item == null)
            {
                item = new FishingItem();
                item.m_nItemUID = res.m_nItemUID;
                item.m_strItemID = res.m_strItemID;
                item.m_strAttr = res.m_strItemAttr;
                item.m_iCount = res.m_iItemCount;
                item.m_iUpgrade = 0;
                UserInfo.Instance.AddItem(item);
            }
            else
            {
                item.m_iCount = res.m_iItemCount;
            }
        }

        SendToMoneyInfoKontagent(true, "Gatcha", res.m_strItemID, req.m_iCashPrice, req.m_iGoldPrice, 0);
        // Sends one Key_Sink event for each ticket type with a positive request price, so a
        // payment that mixes ticket types sends up to three.
        if (req.m_iGachaTicketPrice > 0)
        {
            KontagentWrapper.SendEvent("Key_Sink",
                                       "Ie_0001_01", GameData.GetCategoryName(res.m_strItemID), res.m_strItemID,
                                        UserInfo.Data.m_iLevel, req.m_iGachaTicketPrice);
        }
        if (req.m_iGachaGoldTicketPrice > 0)
        {
            KontagentWrapper.SendEvent("Key_Sink",
                                        "Ie_0002_01", GameData.GetCategoryName(res.m_strItemID), res.m_strItemID,
                                        UserInfo.Data.m_iLevel, req.m_iGachaGoldTicketPrice);
        }
        if (req.m_iGachaCashTicketPrice > 0)
        {
            KontagentWrapper.SendEvent("Key_Sink",
                                        "Ie_0003_01", GameData.GetCategoryName(res.m_strItemID), res.m_strItemID,
                                        UserInfo.Data.m_iLevel, req.m_iGachaCashTicketPrice);
        }
    }

    public static void ProcPacket(FishingResFish res, FishingReqFish req)
    {
        if (res.IsReturnFail)
            return;

        //
        // item
        //
        foreach (FishingItem item in res.m_listItem)
        {
            // Server counts overwrite the local counts for each listed item uid.
            UserInfo.Instance.SetItemCount(item.m_nItemUID, item.m_iCount);
        }

        // Three equipment events report the request's last rod, lure and line IDs with the split
        // map ID.
        KontagentWrapper.SendEvent("Item_Rod", req.m_equipment.m_strLastRodID, UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2), UserInfo.Data.m_iLevel, 0);
        KontagentWrapper.SendEvent("Item_Lure", req.m_equipment.m_strLastLureID, UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2), UserInfo.Data.m_iLevel, 0);
        KontagentWrapper.SendEvent("Item_Line", req.m_equipment.m_strLastLineID, UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2), UserInfo.Data.m_iLevel, 0);

        KontagentWrapper.SendEvent("Competition", req.m_equipment.m_strLastLineID, UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), UnityUtil.SafeSubstring(req.m_strMapID, 7, 2), UserInfo.Data.m_iLevel, 0);

        // An empty contest ID means no contest Try event.
        if (req.m_strContestID.Length > 0)
        {
            KontagentWrapper.SendEvent("Competition", "Try", UnityUtil.SafeSubstring(req.m_strMapID, 0, 6), req.m_strContestID, UserInfo.Data.m_iLevel, 0);
        }
    }

    /// <summary>
    /// 
    ///  1. 정의
    ///  -. GOLD_SINK    : "Gold_Sink",      //구매
    ///  -. CASH_SINK    : "Cash_Sink",      //구매
    ///  -. GOLD_SOURCE  : "Gold_source",    //판매
    ///  -. CASH_SOURCE  : "Cash_source",    //판매
    ///  
    /// </summary>
    /// <param name="buy"></param>
    /// <param name="status"></param>
    /// <param name="name"></param>
    /// <param name="cash"></param>
    /// <param name="gold"></param>
    /// <param name="optionCount"></param>
    public static void SendToMoneyInfoKontagent(bool buy, string status, string name, int cash, int gold, int optionCount)
    {
        // statusLeft depends only on buy and on whether cash is zero. For example, buy=true with
        // cash=0 gives Gold_Sink, and buy=false with cash=30 gives Cash_source. The statuses
        // Locker_Buy, Retry, Aquarium_Extend, Repair and Gacha send their own event and return;
        // any other status falls through to the switch on statusLeft.
        string statusLeft = String.Empty;

        if (buy)
        {
            if (cash == 0)  // 골드로 샀을 경우
                statusLeft = "Gold_Sink";
            else            // 캐시로 샀을 경우
                statusLeft = "Cash_Sink";
        }
        else
        {
            if (cash == 0)  // 골드로 팔았을 경우
                statusLeft = "Gold_source";
            else            // 캐시로 팔았을 경우
                statusLeft = "Cash_source";
        }

        if (status == "Locker_Buy")
        {
            // Reports the current m_iSlotRod, so callers must update the slot count before
            // calling.
            KontagentWrapper.SendEvent(statusLeft, status, string.Empty, UserInfo.Data.m_iSlotRod.ToString(), UserInfo.Data.m_iLevel, cash);
            return;
        }
        else if (status == "Retry")
        {
            // Trace: three retries on the same currentFish report 1, 2 and 3; a retry on a
            // different fish, or the first retry ever, reports 1.
            if (m_lastTryFishData != null)  // retry 중임,..
            {
                if (m_lastTryFishData == TargetFishInfo.currentFish)    // 같은 놈
                {
                    ++m_iTryCount;
                }
                else    // 다른 놈
                {
                    m_iTryCount = 1;
                }
            }
            else    // 처음.
            {
                m_iTryCount = 1;
            }

            KontagentWrapper.SendEvent(statusLeft, status, name, m_iTryCount.ToString(), UserInfo.Data.m_iLevel, cash);

            // Stored after sending, so the next call compares against this fish.
            m_lastTryFishData = TargetFishInfo.currentFish;
            return;
        }
        else if (status == "Aquarium_Extend")
        {
            KontagentWrapper.SendEvent(statusLeft, status, name, optionCount.ToString(), UserInfo.Data.m_iLevel, cash);
            return;
        }
        else if (status == "Repair")
        {
            KontagentWrapper.SendEvent(statusLeft, status, name, optionCount.ToString(), UserInfo.Data.m_iLevel, cash);
            return;
        }
        else if (status == "Gacha")
        {
            // Reports cash for a cash purchase and gold for a gold purchase; a source status sends
            // nothing in this branch.
            if (statusLeft == "Cash_Sink")
            {
                KontagentWrapper.SendEvent(statusLeft, status, name, optionCount.ToString(), UserInfo.Data.m_iLevel, cash);
            }
            else if (statusLeft == "Gold_Sink")
            {
                KontagentWrapper.SendEvent(statusLeft, status, name, optionCount.ToString(), UserInfo.Data.m_iLevel, gold);
            }
            return;
        }

        // Sink events are named by ExportItemType and ignore status. Source events put "Ingame" in
        // the second slot and status in the third. For example, buy=true, cash=0, gold=500 and a
        // name starting with "Ro" sends (Gold_Sink, Rod_Buy, empty, name, level, 500).
        switch (statusLeft)
        {
            case "Cash_Sink":
                KontagentWrapper.SendEvent(statusLeft, ExportItemType(name), string.Empty, name, UserInfo.Data.m_iLevel, cash);
                break;

            case "Gold_Sink":
                KontagentWrapper.SendEvent(statusLeft, ExportItemType(name), string.Empty, name, UserInfo.Data.m_iLevel, gold);
                break;

            case "Gold_source":
                KontagentWrapper.SendEvent(statusLeft, "Ingame", status, name, UserInfo.Data.m_iLevel, gold);
                break;

            case "Cash_source":
                KontagentWrapper.SendEvent(statusLeft, "Ingame", status, name, UserInfo.Data.m_iLevel, cash);
                break;

            default:
                break;
        }
    }

    public static string ExportItemType(string strItemId) {
        // Only the first two characters decide the type; "Ie" and any unlisted prefix give an
        // empty string. For example, a name starting with "Li" gives Line_Buy.
        string itemId2 = UnityUtil.SafeSubstring(strItemId, 0, 2);

        switch (itemId2) {
        case "Ro":
            return "Rod_Buy";
        case "Li":
            return "Line_Buy";
        case "Ba":
            return "Lure_Buy";
        case "Ie":
            return string.Empty;
        case "bs":
            return "Booster_Buy";
        case "30":
            return "Energy_Buy";
        case "Aq":
            return "Aquarium_Buy";
        default:
            return string.Empty;
        }
    }
}
