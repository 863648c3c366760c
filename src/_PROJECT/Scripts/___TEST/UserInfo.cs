/*
 * Keeps the local player's state in one singleton and many static fields: inventory and equipment,
 * energy regeneration, tutorial steps, first-enter markers, friend lists and quest counters. Load
 * migrates old binary saves and reads two encrypted JSON files from a folder named by HubUID. A
 * file whose user_uid differs from UserUID makes it fall back to a default profile; it then
 * repairs equipment and drops duplicates. Save only raises a flag, while SaveNow writes both
 * files. The UpdateQuest methods walk QuestInfo's in-progress list, raise numeric string counters
 * and pass completed quests on. HubUID and UserUID must be set before Load or SaveNow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//*** 주의 : friend.Store를 사용하므로, PlayerLocal 생성 전에 호출해야 함.
public class UserInfo
{
	/// <summary>
	/// This is the first static field with an initializer, so it runs before the ones below. The
	/// constructor's Clear therefore sets statics that the later initializers then overwrite: after
	/// type setup FirstLogin is false and eCurrInGameTutorial is InGameTutorialEnd, not the values
	/// Clear writes. Clear can use the instance list fields because instance initializers run
	/// before the constructor body.
	/// </summary>
	public static UserInfo Instance = new UserInfo();

    /// <summary>
    /// Cap for Data.m_iEnergy. RefreshEnergy clamps to it and resets the timer once it is reached,
    /// and Load's default profile starts at this value.
    /// </summary>
    public const int FullEnergy                 = 15;       // 초기 에너지 량

    /// <summary>
    /// Seconds needed per energy point. RefreshEnergy converts accumulated seconds in whole chunks
    /// of 600, and LeftEnergySecond counts down from this value.
    /// </summary>
    public const int EnergyToSecond             = 600;      // 에너지 1증가에 필요한 초

    /// <summary>
    /// Load raises a profile's m_iSlotRod to this minimum when it is lower; the default profile is
    /// also seeded with 25.
    /// </summary>
    public const int SlotSizeMin                = 25;       // 인벤토리 슬롯 최소 크기
    public const int SlotSizeMax                = 25;       // 인벤토리 슬롯 최대 크기

    public const int SlotBuyCashPrice           = 10;       // 슬롯 10클릭당 필요한 캐쉬 가격

    /// <summary>
    /// Main tutorial phases in play order. Their names, not their numbers, are stored as
    /// first-enter keys by SaveInGameTutorial, and GetInGameTutorial scans values 0 to InGame_Max -
    /// 1, so renaming or reordering a member changes how saved progress is read. End and Max reuse
    /// the values 6 and 7; None is -1 and lies outside the scanned range.
    /// </summary>
    public enum InGameTutorialV2
    {
        InGameCasting,          // 0
        InGameReeling,          // 1
        InGameEquip,            // 2
        InGameJerking,          // 3     
        InGamePowerZone,        // 4
        InGameStun,             // 5
        InGameTutorialEnd,      // 6
        InGame_Max,             // 7

        None = -1,
        End = InGameTutorialEnd,
        Max = InGame_Max,
    }

    /// <summary>
    /// Sub-steps of the casting phase. eCurrInGameCastingTut holds the current one, and Clear
    /// resets it to Summary.
    /// </summary>
    public enum InGameCastingTutorial
    {
        Summary,            //0 약식설명
        HitGage,            //1 계류위치 잡아주기   
        Casting,            //2 
        Complete,           //3 

        Max,                //4
    }
    /// <summary>
    /// Sub-steps after the last phase; no static field in this class tracks a current value for it.
    /// </summary>
    public enum InGameEndTutorial
    {
        Complete,           //0
        Reward,             //1

        Max,                //2
    }
    /// <summary>
    /// Reeling phase sub-steps, tracked in eCurrInGameReelingTut and reset to Summary by Clear.
    /// </summary>
    public enum InGameReelingTutorial
    {
        Summary,            //0 약식 설명
        ReelPress,          //1 릴버튼 눌러줌
        ReelRelease,        //2 릴버튼 떼줌

        Start,              //3
        Fighting,           //4
        HighTension,        //5
        LowTension,         //6

        Complete,           //7 

        Max,                //8
    }

    /// <summary>
    /// Shop and equipment phase sub-steps, tracked in eCurrInGameEquipTut. Ready is an alias of
    /// EnterShop with value 0, so a comparison against either name matches the same state.
    /// </summary>
    public enum InGameEquipTutorial
    {
        EnterShop,          //0 상점입장   
        Ready = EnterShop,
        Introduce,          //1 장비소개
        Select,             //2 선택
        Detail,             //3 상세   
        Buy,                //4 구매
        Equip,              //5 장착하기
        Desc,               //6 장비설명  
        Back,               //7  돌아가기
        Complete,           //8  

        Max,                //9
    }

    /// <summary>
    /// Jerking phase sub-steps, tracked in eCurrInGameJerkingTut and reset to Start by Clear.
    /// Values run from 0 to 13, and Max at 14 is the count.
    /// </summary>
    public enum InGameJerkingTutorial
    {
        Start,              //0 
        FreeFighting,       //1 프리파이팅
        PauseFighting,      //2 브레이크
        PreSummary,         //3 4초 약식설명
        PostSummary,        //4 2초 약식설명

        Summary,            //5 약식설명
    
        HighTension,        //6 텐션 높을떄(1.19)
        LowTension,         //7 텐션 낮을때
        Fighting,           //8 파이팅
        Jerking,            //9 저킹
        JerkingOK,          //10 저킹 스킬 사용
        Reeling,            //11 액션
        ReelingOK,          //12
        Complete,           //13

        Max,                //14
    }

    /// <summary>
    /// Power-zone sub-steps with implicit values from 0 (Start) to 12 (ExPowerZone), Max being 13.
    /// They are tracked in eCurrInGamePowerZoneTut.
    /// </summary>
    public enum InGamePowerZoneTutorial
    {
        Start,      
        Appear,        
        PostAppear,
        Fail,      
        FirstSuccess, 
        Success,
        PreIntroduce,       
        Introduce, 
        Summary,  
        PostSummary,
        PreExPowerZone1,
        PreExPowerZone2,
        ExPowerZone,

        Max,        
    }

    /// <summary>
    /// Stun phase sub-steps, tracked in eCurrInGameStunTut and reset to Introduce by Clear.
    /// </summary>
    public enum InGameStunTutorial
    {
        Introduce,        //0 소개
        ComboSummary,     //1 콤보조건 약식설명
        PreSummary,       //2 1.22초 약식설명 (뻑)

        Summary,          //3 약식설명

        Relax,              //4 5초 기본상황
        PostRelax,          //5 0.7초 기본 상황

        PreExConsecutiveSpins,   //6 0.82초 
        InduceConsecutiveSpins,  //7 0.62초
        FirstExConsecutiveSpins, //8 3초
        ExConsecutiveSpins,      //9 콤보스턴
        PostExConsecutiveSpins,  //10 콤보스턴 끝

        PreRealFighting,  //11 0.5초 
        RealFighting,     //12 실제 상황
        Use,              //13 허위 증거

        Reeling,          //14
        ReelingOK,        //15
        Complete,         //16

        Reward,           //17

        Max,              //18
    }

    /// <summary>
    /// Read live from Hub2Manager.Instance on every access; nothing is cached here.
    /// </summary>
    public static string HubCountry
    {
        get { return Hub2Manager.Instance.country; }
    }

    /// <summary>
    /// Same live read as HubCountry, for the picture field.
    /// </summary>
    public static string HubPicture
    {
        get { return Hub2Manager.Instance.picture; }
    }

    private static string s_hubid;

    public static string HubID
    {
        // Stores the value with surrounding whitespace trimmed and keeps null as null. _Save
        // refuses to write while this is null or empty.
        set { s_hubid = (value != null) ? value.Trim() : null; }
        get { return s_hubid; }
    }

    /// <summary>
    /// Load sets this true before reading and clears it only after both save files have loaded and
    /// matched UserUID. Clear sets it true as well.
    /// </summary>
    public static bool FirstLogin = false;

    /// <summary>
    /// Names the save folder through MakeSaveDir, so each hub account keeps its own files.
    /// </summary>
    public static long HubUID = 0;

    /// <summary>
    /// Written into both save files and compared on Load; a file holding another value is treated
    /// as unreadable. _Save does nothing while this is 0.
    /// </summary>
    public static long UserUID = 0;

    public static bool IsMailExists = false;

    public static bool IsShowHelpUpgrade = false;

    public static bool LowPerformanceDevice = false;

    /// <summary>
    /// Cleared in place by ClearFriend and exposed through LastAchievement.
    /// </summary>
    public List<CompleteAchieveInfo> m_listLastAchievement = new List<CompleteAchieveInfo>();

    public static string DataVersion = string.Empty;

    public static List<LevelUpRewardData> ListLevelUpReward = null;

    public static DateTime LastDailyQuestDate = DateTime.Now;

    public static DateTime LastLoginDate = DateTime.Now;

    public static FishingResLogin LastLoginRes = null;

    public static FishingResFish LastFishRes = null;

    public static DateTime LastSyncLiveDate = DateTime.Now;

    /// <summary>
    /// Clears the mail and last-achievement lists in place, but replaces the friend, invitation and
    /// battle collections with new instances, so references taken earlier still point at the old
    /// contents. ListContest, ListFriendFacebook and ListFriendReceive are not touched here.
    /// </summary>
    private void ClearFriend()
    {
        m_listMail.Clear();
        m_listLastAchievement.Clear();

        ListFriendInGame = new List<Hub2Friend>();
        ListFriendNoGameHub = new List<Hub2Friend>();
        MapFriendSendInvitation = new Dictionary<long, FriendV2SendInvitationData>();

        ListFishingBattle = new List<FishingBattleInfo>();
        ListFishingBattleLog = new List<FishingBattleLog>();
    }

    public static List<FishingContest> ListContest = new List<FishingContest>();

    public static List<FishingBattleInfo> ListFishingBattle = new List<FishingBattleInfo>();
    public static List<FishingBattleLog> ListFishingBattleLog = new List<FishingBattleLog>();

    public static List<Hub2Friend> ListFriendInGame = new List<Hub2Friend>();
    public static List<Hub2Friend> ListFriendNoGameHub = new List<Hub2Friend>();
    public static List<Hub2InvitationData> ListFriendFacebook = new List<Hub2InvitationData>();

    public static List<FriendV2Receive> ListFriendReceive = new List<FriendV2Receive>();
    public static Dictionary<long, FriendV2SendInvitationData> MapFriendSendInvitation = new Dictionary<long, FriendV2SendInvitationData>();

    private FishingUserInfo m_FishingUserInfo = new FishingUserInfo();
    /// <summary>
    /// Static view of the instance's profile. Load and Clear replace the object, so a reference
    /// captured before either call keeps pointing at the discarded one.
    /// </summary>
    public static FishingUserInfo Data { get { return Instance.m_FishingUserInfo; } }

    private FishingPlayData m_FishingPlayData = new FishingPlayData();
    /// <summary>
    /// Same pattern for the play data, which is saved on its own as play2.txt and is replaced by
    /// Load and Clear just like the profile.
    /// </summary>
    public static FishingPlayData PlayData { get { return Instance.m_FishingPlayData; } }

    /// <summary>
    /// Seconds accumulated toward the next energy point. After RefreshEnergy it stays between 0 and
    /// 599, because whole 600-second chunks are converted into energy.
    /// </summary>
    public int m_iEnergySecond;
    public static int EnergySceond { get { return Instance.m_iEnergySecond; } }

    /// <summary>
    /// Result of RefreshEnergy: Full when at the cap, NotChange when no whole second has passed,
    /// and Change otherwise, even when no point was added.
    /// </summary>
    public enum EnergyState
    {
        None,
        Full,
        Change,
        NotChange,
    }

    /// <summary>
    /// Mailbox kept on the instance and cleared in place by ClearFriend.
    /// </summary>
    private List<FishingMail> m_listMail = new List<FishingMail>();
    public static List<FishingMail> Mail { get { return Instance.m_listMail; } }
    /// <summary>
    /// Dirty flag: Save sets it and SaveNow clears it after calling _Save.
    /// </summary>
    public static bool IsSave = false;

    public static List<CompleteAchieveInfo> LastAchievement { get { return Instance.m_listLastAchievement; } }

    /// <summary>
    /// Time base for energy regeneration. SetEnergyData back-dates it, RefreshEnergy moves it to
    /// now, and _Save writes it into the profile as the last time.
    /// </summary>
    private DateTime m_dateLast = DateTime.Now;

    /// <summary>
    /// Seconds until the next point. For example, 150 accumulated gives 600 - 150 = 450. At full
    /// energy the counter is 0, so this reads 600.
    /// </summary>
    public static int LeftEnergySecond { get { return UserInfo.EnergyToSecond - UserInfo.EnergySceond; } }
    
    public enum BeginnerGuide
    {
        InGameTutorial = 0,
        MailGuide,
        InAppAndHUB,
        WorldMapGuide,
        GuideEnd,
        Max,
    }

    public static BeginnerGuide eBeginnerGuide = BeginnerGuide.GuideEnd;

    /// <summary>
    /// Quest parameter list held inside the profile, so it is written with save2.txt.
    /// </summary>
    public static BCryptList<FishingQuestParam> ListQuestParam { get { return Data.m_listQuestParam; } }

    /// <summary>
    /// Equip updates quests and achievements only while this equals InGameTutorialEnd. After Clear
    /// it is InGameCasting, so those updates stay off until it is set back to InGameTutorialEnd.
    /// </summary>
    public static InGameTutorialV2 eCurrInGameTutorial = InGameTutorialV2.InGameTutorialEnd;
    public static InGameTutorialV2 ePrevInGameTutorial = InGameTutorialV2.InGameCasting;

    /// <summary>
    /// Current sub-step of each tutorial phase; Clear puts each one back on its first member.
    /// </summary>
    public static InGameCastingTutorial eCurrInGameCastingTut = InGameCastingTutorial.Summary;
    public static InGameReelingTutorial eCurrInGameReelingTut = InGameReelingTutorial.Summary;
    public static InGameEquipTutorial eCurrInGameEquipTut  = InGameEquipTutorial.EnterShop;
    public static InGameJerkingTutorial eCurrInGameJerkingTut = InGameJerkingTutorial.Start;
    public static InGamePowerZoneTutorial eCurrInGamePowerZoneTut = InGamePowerZoneTutorial.Start;
    public static InGameStunTutorial eCurrInGameStunTut = InGameStunTutorial.Introduce;


    /// <summary>
    /// Linear search of the in-game friends; returns the first with the given hub uid, or null.
    /// </summary>
    public static Hub2Friend FindInGameFriend(long hub_uid)
    {
        foreach (Hub2Friend item in ListFriendInGame)
        {
            if (item.hub_uid != hub_uid)
                continue;
            return item;
        }
        return null;
    }
    
    /// <summary>
    /// Defers the write: only marks IsSave, with no disk access.
    /// </summary>
    public static void Save()
    {
        IsSave = true;
    }

    /// <summary>
    /// Writes immediately. It clears IsSave after _Save returns, including when _Save returned
    /// early because ids were missing or logged a failed write.
    /// </summary>
    public static void SaveNow()
    {
        Instance._Save();
        IsSave = false;
    }

    /// <summary>
    /// Removes used-up stackable items from the inventory. Items with a positive count stay, rods
    /// and reels stay at any count, lures and lines go only if consumable, boosters always go, and
    /// any other type is logged and kept. A removed item that was equipped has its slot set to 0.
    /// For example, a consumable lure uid 7 with count 0 equipped as lure is removed and m_nLureUID
    /// becomes 0, while a rod with count 0 is left.
    /// </summary>
    public static void DestroyItemZeroCount()
    {
        // The loop header has no increment. Kept items advance i themselves, while after RemoveAt
        // the next item has slid into index i and must be examined without moving on.
        for (int i = 0; i < Data.m_listItem.Count; )
        {
            FishingItem item = Data.m_listItem[i];
            if (item.m_iCount > 0)
            {
                ++i;
                continue;
            }
            if (GameData.IsRod(item.m_strItemID))
            {
                ++i;
                continue;
            }
            if (GameData.IsReel(item.m_strItemID))
            {
                ++i;
                continue;
            }
            else if (GameData.IsLure(item.m_strItemID))
            {
                if (!GameData.IsConsumable(item.m_strItemID))
                {
                    ++i;
                    continue;
                }
                Data.m_listItem.RemoveAt(i);
                if (item.m_nItemUID == Data.m_equipment.m_nLureUID)
                    Data.m_equipment.m_nLureUID = 0;
                if (D.L) Debug.LogWarning("DestroyItem: lure uid=" + item.m_nItemUID + ", id=" + item.m_nItemUID);
            }
            else if (GameData.IsLine(item.m_strItemID))
            {
                if (!GameData.IsConsumable(item.m_strItemID))
                {
                    ++i;
                    continue;
                }
                Data.m_listItem.RemoveAt(i);
                if (item.m_nItemUID == Data.m_equipment.m_nLineUID)
                    Data.m_equipment.m_nLineUID = 0;
                if (D.L) Debug.LogWarning("DestroyItem: line uid=" + item.m_nItemUID + ", id=" + item.m_nItemUID);
            }
            else if (GameData.IsBooster(item.m_strItemID))
            {
                Data.m_listItem.RemoveAt(i);
                // Only the first slot holding this uid is cleared, and the other slots keep their
                // places, so slot 1 can be empty while slots 2 and 3 are filled.
                if (item.m_nItemUID == Data.m_equipment.m_nBossterUID_1)
                    Data.m_equipment.m_nBossterUID_1 = 0;
                else if (item.m_nItemUID == Data.m_equipment.m_nBossterUID_2)
                    Data.m_equipment.m_nBossterUID_2 = 0;
                else if (item.m_nItemUID == Data.m_equipment.m_nBossterUID_3)
                    Data.m_equipment.m_nBossterUID_3 = 0;
            }
            else
            {
                // Etc and box items also land here, since this chain only knows rods, reels,
                // lures, lines and boosters.
                if (D.L) Debug.LogError("DestroyItemZeroCount: unknown item: " + item.m_strItemID);
                ++i;
                continue;
            }
        }
    }
    
    /// <summary>
    /// Folder for the current HubUID; while HubUID is still 0 this is the folder named 0.
    /// </summary>
    public static string MakeSaveDir()
    {
        return MakeSaveDir(HubUID);
    }

    /// <summary>
    /// persistentDataPath plus "/" plus the uid, so uid 12345 gives ".../12345". save2.txt and
    /// play2.txt live inside it.
    /// </summary>
    public static string MakeSaveDir(long hub_uid)
    {
        return Application.persistentDataPath + "/" + hub_uid;
    }

    /// <summary>
    /// Writes the profile to save2.txt and the play data to play2.txt in the account folder, and
    /// refuses when HubID is empty or UserUID is 0. Duplicates are dropped first and the energy
    /// time base is stamped into the profile. The two files are written in separate try blocks, so
    /// a failure in one is logged and the other is still attempted; nothing is reported to the
    /// caller.
    /// </summary>
    public void _Save()
    {
        if (HubID == null ||
            string.Empty == HubID ||
            UserUID == 0)
        {
            if (D.L) Debug.LogError("UserInfo._Save: HubID is empty");
            return;
        }

        // Start time for the elapsed figure in the final log line.
        float st = Time.realtimeSinceStartup;

        // Keeps duplicate keys out of what goes to disk.
        RemoveDuplicateData();

        // Uses the "yyyy/MM/dd HH:mm:ss" pattern and replaces whatever RefreshEnergy last stored
        // in this field.
        m_FishingUserInfo.m_dateLastTime = m_dateLast.ToString("yyyy/MM/dd HH:mm:ss");

        // Collects one log line per file plus the elapsed time, printed once at the end.
        string s = string.Empty;

        {
            string tag = "Save user";
            string path = string.Empty;
            JSONObject json = null;
            try
            {
                path = UserInfo.MakeSaveDir();
                // Only this block creates the folder; the play block below writes into it and
                // relies on it existing.
                System.IO.Directory.CreateDirectory(path);
                json = JSONObject.obj;
                m_FishingUserInfo.Write(json);
                // The owner id goes into the file so Load can reject a save that belongs to
                // another account.
                json.SetField("user_uid", UserInfo.UserUID);
                // Load decrypts with the same second argument, 99, so the two calls must stay in
                // step.
                string str = PhpManager.EncryptJsonStr(json, 99);
                path += "/save2.txt";
                System.IO.File.WriteAllText(path, str);
                s += tag + ": user_uid=" + UserInfo.UserUID + ", size=" + str.Length + ", path=" + path + "\n";
            }
            catch (System.Exception e)
            {
                if (D.L) Debug.LogError(tag + ": exception: " + e.Message);
            }
        }

        {
            string tag = "Save play";
            string path = string.Empty;
            JSONObject json = null;
            try
            {
                json = JSONObject.obj;
                m_FishingPlayData.Write(json);
                json.SetField("user_uid", UserInfo.UserUID);
                // Same envelope as the profile file: owner id field first, then encryption with
                // the matching argument.
                string str = PhpManager.EncryptJsonStr(json, 99);
                path = UserInfo.MakeSaveDir();
                path += "/play2.txt";
                System.IO.File.WriteAllText(path, str);
                s += tag + ": user_uid=" + UserInfo.UserUID + ", size=" + str.Length + ", path=" + path + "\n";
            }
            catch (System.Exception e)
            {
                if (D.L) Debug.LogError(tag + ": exception: " + e.Message);
            }
        }

        float elapse = Time.realtimeSinceStartup - st;
        s += "Save UserInfo: elapse=" + elapse + "\n";
        if (D.L) Debug.Log(s);
    }
    
    /// <summary>
    /// Private, so Instance is the only object; its starting state comes from Clear.
    /// </summary>
    private UserInfo()
    {
        Clear();
    }

    /// <summary>
    /// Loads the account's saves into the instance; HubUID and UserUID must already be set. First,
    /// old binary save.txt and play.txt files are converted into the new JSON files and deleted.
    /// Then save2.txt and play2.txt are read and checked, and any failure replaces both objects
    /// with a default starter profile. Finally the level is derived from experience when at most 1,
    /// the slot count is raised to the minimum, gear is repaired, the fish book is rebuilt and
    /// duplicates are removed.
    /// </summary>
    public void Load()
    {
        // 만약 있다면 save.txt 만 있다면 save2.txt로 마이그레이션 작업
        {
            string path = string.Empty;
            try
            {
                path = MakeSaveDir();
                string srcPath = path + "/save.txt";
                // The old file is deleted only after the new one has been written, so a failed
                // read or write leaves it in place to be tried again on the next Load.
                if (System.IO.File.Exists(srcPath) == true)
                {
                    byte[] b = System.IO.File.ReadAllBytes(srcPath);
                    var data = new BProtocolStreamRead();
                    data.Init(b, b.Length);
                    FishingUserInfo userOld = new FishingUserInfo();
                    // Prepared the same way as the live profile objects before reading.
                    userOld.SetCrypt();
                    if (userOld.Read(data) == false)
                    {
                        if (D.L) Debug.LogError("UserInfo.Load: data.Read fail");
                        // Thrown so the catch below logs it and the write and delete are skipped.
                        throw new System.Exception("UserInfo.Load: data.Read fail");
                    }
                    JSONObject json = JSONObject.obj;
                    // Re-encoded as JSON and stamped with the current UserUID, the same envelope
                    // _Save uses, so the migrated file passes the owner check below.
                    userOld.Write(json);
                    json.SetField("user_uid", UserInfo.UserUID);
                    string str = PhpManager.EncryptJsonStr(json, 99);
                    string dstPath = path + "/save2.txt";
                    System.IO.File.WriteAllText(dstPath, str);
                    System.IO.File.Delete(srcPath);
                }
            }
            catch (System.Exception e)
            {
                if (D.L) Debug.LogError("UserInfo.Load: MigrationFile: save exception, " + e.Message);
            }
        }

        {
            string path = string.Empty;
            try
            {
                path = MakeSaveDir();
                string srcPath = path + "/play.txt";
                if (System.IO.File.Exists(srcPath) == true)
                {
                    // Same migration for the play data, run whether or not the profile migration
                    // succeeded.
                    byte[] b = System.IO.File.ReadAllBytes(srcPath);
                    var data = new BProtocolStreamRead();
                    data.Init(b, b.Length);
                    FishingPlayData userOld = new FishingPlayData();
                    userOld.SetCrypt();
                    if (userOld.Read(data) == false)
                    {
                        if (D.L) Debug.LogError("UserInfo.Load: play.Read fail");
                        throw new System.Exception("UserInfo.Load: play.Read fail");
                    }
                    JSONObject json = JSONObject.obj;
                    userOld.Write(json);
                    json.SetField("user_uid", UserInfo.UserUID);
                    string str = PhpManager.EncryptJsonStr(json, 99);
                    string dstPath = path + "/play2.txt";
                    System.IO.File.WriteAllText(dstPath, str);
                    System.IO.File.Delete(srcPath);
                }
            }
            catch (System.Exception e)
            {
                if (D.L) Debug.LogError("UserInfo.Load: MigrationFile: play exception, " + e.Message);
            }
        }

        ///--- UserInfo 주된 로딩 부분
        FirstLogin = true;      // 에러가 발생 했다면 최초 튜토리얼 시작

        // Both files must pass for the saved data to be kept. If save2.txt loads but play2.txt is
        // missing, the catch still resets the profile too.
        try
        {
            string path = MakeSaveDir();
            string srcPath = path + "/save2.txt";
            if (System.IO.File.Exists(srcPath) == false)
                throw new System.Exception(string.Empty);

            string rstr = System.IO.File.ReadAllText(srcPath);
            var json = PhpManager.DecryptJsonStr(rstr, 99);
            if (json == null)
            {
                string str = "user2 read fail";
                if (D.L) Debug.LogError("UserInfo.Load: " + str);
                throw new System.Exception(str);
            }
            // Owner check: a file holding 42 while UserUID is 43 fails and leads to the default
            // profile.
            long user = json["user_uid"].safeLong;
            if (user != UserUID)
            {
                string str = "user2 read fail, file=" + user + ", user=" + UserInfo.UserUID;
                if (D.L) Debug.LogError("UserInfo.Load: " + str);
                throw new System.Exception(str);
            }

            // A new object is built rather than reusing the current one, so nothing from the
            // previous session is mixed in.
            m_FishingUserInfo = new FishingUserInfo();
            m_FishingUserInfo.SetCrypt();
            m_FishingUserInfo.Read(json);

            srcPath = path + "/play2.txt";
            if (System.IO.File.Exists(srcPath) == false)
                throw new System.Exception(string.Empty);

            rstr = System.IO.File.ReadAllText(srcPath);
            json = PhpManager.DecryptJsonStr(rstr, 99);
            if (json == null)
            {
                string str = "play2 read fail";
                if (D.L) Debug.LogError("UserInfo.Load: " + str);
                throw new System.Exception(str);
            }
            user = json["user_uid"].safeLong;
            if (user != UserUID)
            {
                string str = "play2 read fail, file=" + user + ", user=" + UserInfo.UserUID;
                if (D.L) Debug.LogError("UserInfo.Load: " + str);
                throw new System.Exception(str);
            }

            m_FishingPlayData = new FishingPlayData();
            m_FishingPlayData.SetCrypt();
            m_FishingPlayData.Read(json);

            // Reached only when both files have been read and matched.
            FirstLogin = false;
        }
        catch (System.Exception e)
        {
            if (e.Message != string.Empty && D.L) Debug.LogError("UserInfo.Load: save2 read exception, " + e.Message);

            // Default starter profile: level 1, no experience, FullEnergy (15), 200 gold, zero
            // combos, 25 slots and the social popup on. The play data starts empty.
            m_FishingUserInfo = new FishingUserInfo();
            m_FishingUserInfo.SetCrypt();
            m_FishingUserInfo.m_iLevel = 1;
            m_FishingUserInfo.m_iExp = 0;
            m_FishingUserInfo.m_iEnergy = FullEnergy;
            m_FishingUserInfo.m_iGold = 200;
            m_FishingUserInfo.m_iCommonFishCombo = 0;
            m_FishingUserInfo.m_iOverLineCombo = 0;
            m_FishingUserInfo.m_iOverLineCombo = 0;
            m_FishingUserInfo.m_iAskBuyRodCnt = 1;                                  /// 초기 럭셔리급 장비 구매유도 팝업 활성화 증가횟수 지정.
            m_FishingUserInfo.m_iAskBuyLineCnt = 1;                                 /// 초기 럭셔리급 장비 구매유도 팝업 활성화 증가횟수 지정.
            m_FishingUserInfo.m_iAskBuyLureCnt = 2;                                 /// 초기 럭셔리급 장비 구매유도 팝업 활성화 증가횟수 지정.                
            m_FishingUserInfo.m_iSlotRod = 25;    /// 인벤토리 슬롯 초기화
            m_FishingUserInfo.m_bSocialPopup = true;

            m_FishingPlayData = new FishingPlayData();
            m_FishingPlayData.SetCrypt();
        }

        // Derives the level from experience whenever the stored level is at most 1.
        if(m_FishingUserInfo.m_iLevel <= 1)
        {
            m_FishingUserInfo.m_iLevel = GameData.GetLevelByExp(m_FishingUserInfo.m_iExp);
        }

        /// 현재 슬롯이 최소치 이하일 경우 최소치로 인벤토리 슬롯 조정.
        if (m_FishingUserInfo.m_iSlotRod < UserInfo.SlotSizeMin) m_FishingUserInfo.m_iSlotRod = UserInfo.SlotSizeMin;               

        // Runs after the defaults, so a fresh profile receives the starter items and every main
        // slot points at one.
        SafeEquipSetting();

            // Rebuilt on every Load so it reflects the profile just read.
            FishBookInfo.Instance = new FishBookInfo();
            FishBookInfo.Instance.Init();

        // Also covers the starter items just added.
        RemoveDuplicateData();
    }

    /// <summary>
    /// Ensures the four starter items with fixed uids -1 to -4 exist, then checks each main
    /// equipment slot. A slot whose uid is in the inventory with the right type is equipped again;
    /// otherwise the starter item of that type is equipped. The Equip calls pair -1 with rod, -2
    /// line, -3 lure and -4 reel. Booster slots are only cleared when they point at an item of
    /// another type; a uid missing from the inventory is left for GetEquipBoosterID_n to clear.
    /// </summary>
    public void SafeEquipSetting()
    {
        long uid;

        // With ignore_add true and count 1, the starter item is created only when missing. A uid
        // below 1 never gets a new-item marker.
        if (IsExists(-1) == false)
            AppendItem(-1, "Ro_0001_01", true, 1);

        if (IsExists(-2) == false)
            AppendItem(-2, "Li_0001_01", true, 1);

        if (IsExists(-3) == false)
            AppendItem(-3, "Ba_0001_01", true, 1);

        if (IsExists(-4) == false)
            AppendItem(-4, "Re_0001_01", true, 1);

        // Equip is called even for a valid rod. This refreshes m_strLastRodID and, once the
        // tutorial has ended, runs the equip quest and achievement hooks.
        uid = m_FishingUserInfo.m_equipment.m_nRodUID;
        if (IsExists(uid) == true)
        {
            FishingItem item = GetItem(uid);
            if (GameData.IsRod(item.m_strItemID) == false)
            {
                if (D.L) Debug.LogError("Equip Check Fail: " + item.m_strItemID + " is not rod");
                Equip(-1);
            }
            else Equip(uid);
        }
        else Equip(-1);

        uid = m_FishingUserInfo.m_equipment.m_nReelUID;
        if (IsExists(uid) == true)
        {
            FishingItem item = GetItem(uid);
            if (GameData.IsReel(item.m_strItemID) == false)
            {
                if (D.L) Debug.LogError("Equip Check Fail: " + item.m_strItemID + " is not reel");
                Equip(-4);
            }
            else Equip(uid);
        }
        else Equip(-4);

        uid = m_FishingUserInfo.m_equipment.m_nLureUID;
        if (IsExists(uid) == true)
        {
            FishingItem item = GetItem(uid);
            if (GameData.IsLure(item.m_strItemID) == false)
            {
                if (D.L) Debug.LogError("Equip Check Fail: " + item.m_strItemID + " is not lure");
                Equip(-3);
            }
            else Equip(uid);
        }
        else Equip(-3);

        uid = m_FishingUserInfo.m_equipment.m_nLineUID;
        if (IsExists(uid) == true)
        {
            FishingItem item = GetItem(uid);
            if (GameData.IsLine(item.m_strItemID) == false)
            {
                if (D.L) Debug.LogError("Equip Check Fail: " + item.m_strItemID + " is not line");
                Equip(-2);
            }
            else Equip(uid);
        }
        else Equip(-2);

        uid = Data.m_equipment.m_nBossterUID_1;
        // Slot value 0 means empty; a non-zero uid with no matching item skips this test and stays
        // as it is.
        if (uid != 0 && IsExists(uid) == true)
        {
            FishingItem item = GetItem(uid);
            if (GameData.IsBooster(item.m_strItemID) == false)
            {
                if (D.L) Debug.LogError("Equip Check Fail: Booster1: " + item.m_strItemID + " is not booster");
                Data.m_equipment.m_nBossterUID_1 = 0;
            }
        }

        uid = Data.m_equipment.m_nBossterUID_2;
        if (uid != 0 && IsExists(uid) == true)
        {
            FishingItem item = GetItem(uid);
            if (GameData.IsBooster(item.m_strItemID) == false)
            {
                if (D.L) Debug.LogError("Equip Check Fail: Booster2: " + item.m_strItemID + " is not booster");
                Data.m_equipment.m_nBossterUID_2 = 0;
            }
        }

        uid = Data.m_equipment.m_nBossterUID_3;
        if (uid != 0 && IsExists(uid) == true)
        {
            FishingItem item = GetItem(uid);
            if (GameData.IsBooster(item.m_strItemID) == false)
            {
                if (D.L) Debug.LogError("Equip Check Fail: Booster3: " + item.m_strItemID + " is not booster");
                Data.m_equipment.m_nBossterUID_3 = 0;
            }
        }
    }
    
    /// <summary>
    /// Count of the item in booster slot 1; 0 for an empty slot or for a uid with no item. Unlike
    /// GetEquipBoosterID_1, it leaves a stale slot as it is.
    /// </summary>
    public int GetEquipBoosterCount_1()
    {
        if (Data.m_equipment.m_nBossterUID_1 == 0)
            return 0;

        FishingItem item = GetItem(Data.m_equipment.m_nBossterUID_1);
        if (item == null)
            return 0;

        return item.m_iCount;
    }

    /// <summary>
    /// Same as the slot 1 version, for booster slot 2.
    /// </summary>
    public int GetEquipBoosterCount_2()
    {
        if (Data.m_equipment.m_nBossterUID_2 == 0)
            return 0;

        FishingItem item = GetItem(Data.m_equipment.m_nBossterUID_2);
        if (item == null)
            return 0;

        return item.m_iCount;
    }

    /// <summary>
    /// Same as the slot 1 version, for booster slot 3.
    /// </summary>
    public int GetEquipBoosterCount_3()
    {
        if (Data.m_equipment.m_nBossterUID_3 == 0)
            return 0;

        FishingItem item = GetItem(Data.m_equipment.m_nBossterUID_3);
        if (item == null)
            return 0;

        return item.m_iCount;
    }

    /// <summary>
    /// Item id in booster slot 1, or the placeholder id when the slot is empty. A uid that no
    /// longer matches an item is cleared here as a side effect before the placeholder is returned.
    /// </summary>
    public string GetEquipBoosterID_1()
    {
        if (Data.m_equipment.m_nBossterUID_1 == 0)
            return "bs_0000_01";

        FishingItem item = GetItem(Data.m_equipment.m_nBossterUID_1);
        if (item == null)
        {
            Data.m_equipment.m_nBossterUID_1 = 0;
            return "bs_0000_01";
        }

        return item.m_strItemID;
    }

    /// <summary>
    /// Same as the slot 1 version, for booster slot 2, including the clearing of a stale uid.
    /// </summary>
    public string GetEquipBoosterID_2()
    {
        if (Data.m_equipment.m_nBossterUID_2 == 0)
            return "bs_0000_01";

        FishingItem item = GetItem(Data.m_equipment.m_nBossterUID_2);
        if (item == null)
        {
            Data.m_equipment.m_nBossterUID_2 = 0;
            return "bs_0000_01";
        }

        return item.m_strItemID;
    }

    /// <summary>
    /// Same as the slot 1 version, for booster slot 3, including the clearing of a stale uid.
    /// </summary>
    public string GetEquipBoosterID_3()
    {
        if (Data.m_equipment.m_nBossterUID_3 == 0)
            return "bs_0000_01";

        FishingItem item = GetItem(Data.m_equipment.m_nBossterUID_3);
        if (item == null)
        {
            Data.m_equipment.m_nBossterUID_3 = 0;
            return "bs_0000_01";
        }

        return item.m_strItemID;
    }

    /// 물고기 랜딩시 수조 고정이 아닌 지역별 수조로 지정 할 경우
    /// 한마리의 물고기를 랜딩시 여러개의 수조에 보낼 수 있음.
    public FishingAquarium GetAquaForLandingFish(out int iAquaCurSize, out int iAquaMaxSize)
    {
        // Picks the tank a landed fish goes into. The main tank (m_strMainAquaID) is tried first
        // and returned while it has room; if it is full or absent, the first tank of any kind with
        // room is returned. For example, a main tank at 10 of 10 and a next tank at 3 of 5 returns
        // the second, with iAquaCurSize 3 and iAquaMaxSize 5. With no room anywhere it returns
        // null and both outs are 0.
        foreach (FishingAquarium aqua in Data.m_listAquarium)
        {
            if (aqua.m_strAquariumID != Data.m_strMainAquaID)
                continue;

            iAquaMaxSize = GameData.GetAquaMaxSize(aqua);
            if (iAquaMaxSize > aqua.m_listAquaFish.Count)
            {
                iAquaCurSize = aqua.m_listAquaFish.Count;
                return aqua;
            }
            //하지만 메인 수족관의 기본어종이 가득차있다면 공용 수족관에 넣어준다.
            break;
        }
       //메인 수족관을 찾을수 없거나 메인 수족관의 수용량보다 기본어족 마릿수가 많다면 기본어종을 보관할수 있는 공용수족관을 검색해서 넣어준다.
        foreach (FishingAquarium aqua in Data.m_listAquarium)            
        {
            // This pass visits the main tank too; if it is full it fails the same room test here.
            iAquaMaxSize = GameData.GetAquaMaxSize(aqua);
            if (iAquaMaxSize - aqua.m_listAquaFish.Count > 0)
            {
                iAquaCurSize = aqua.m_listAquaFish.Count;
                return aqua;
            }
        }

        iAquaCurSize = 0;
        iAquaMaxSize = 0;
        return null;
    }

    /// <summary>
    /// Rejects a uid already in the inventory. Unlike AppendItem it does not look at the item type,
    /// and it marks the new uid as new.
    /// </summary>
    public void AddItem(FishingItem item)
    {
        if (IsExists(item.m_nItemUID) == true)
        {
            if (D.L) Debug.LogError("duplicate item_uid=" + item.m_nItemUID + ", id=" + item.m_strItemID);
            return;
        }

        Data.m_listItem.Add(item);

        SetNewItem(item.m_nItemUID);
    }

    /// <summary>
    /// Passes add_count -1: rods and reels get count -1, other types start at 0, and existing
    /// stacks do not grow.
    /// </summary>
    public bool AppendItem(long nItemUID, string strItemID, bool ignore_add)
    {
        return AppendItem(nItemUID, strItemID, ignore_add, -1, string.Empty);
    }

    /// <summary>
    /// Overload without an attribute string.
    /// </summary>
    public bool AppendItem(long nItemUID, string strItemID, bool ignore_add, int add_count)
    {
        return AppendItem(nItemUID, strItemID, ignore_add, add_count, string.Empty);
    }

    /// <summary>
    /// Adds an item by uid or grows an existing stack. It returns false only for aquariums, for rod
    /// or reel uids already present, and for unknown types.
    /// </summary>
    public bool AppendItem(long nItemUID, string strItemID, bool ignore_add, int add_count, string strItemAttr)
    {
        ///--- Json 아이템 데이터 파싱은 서버에서 처리 한다.
        if (GameData.IsAqua(strItemID))
        {
            if (D.L) Debug.LogError("UserInfo  AppendItem fail: itemuid=" + nItemUID + ", itemid=" + strItemID);
            return false;
        }

        // Rods and reels are unique per uid: a known uid fails, and a new one is stored with the
        // given count and attribute as they are.
        if (GameData.IsRod(strItemID))
        {
            if (IsExists(nItemUID))
            {
                if (D.L) Debug.LogWarning("AppendItem fail: is exists, ItemUID=" + nItemUID + ", ItemID=" + strItemID);
                return false;
            }

            FishingItem item = new FishingItem();
            item.m_nItemUID = nItemUID;
            item.m_strItemID = strItemID;
            item.m_iCount = add_count;
            item.m_strAttr = strItemAttr;
            m_FishingUserInfo.m_listItem.Add(item);
            SetNewItem(nItemUID);
            if (D.L) Debug.Log("AppendItem : NEW ROD, uid=" + nItemUID + ", ItemID=" + strItemID + ", ItemAttr=" + strItemAttr);

            return true;
        }

        if (GameData.IsReel(strItemID))
        {
            if (IsExists(nItemUID))
            {
                if (D.L) Debug.LogWarning("AppendItem fail: is exists, ItemUID=" + nItemUID + ", ItemID=" + strItemID);
                return false;
            }

            FishingItem item = new FishingItem();
            item.m_nItemUID = nItemUID;
            item.m_strItemID = strItemID;
            item.m_iCount = add_count;
            item.m_strAttr = strItemAttr;
            m_FishingUserInfo.m_listItem.Add(item);
            SetNewItem(nItemUID);
            if (D.L) Debug.Log("AppendItem : NEW REEL, uid=" + nItemUID + ", ItemID=" + strItemID + ", ItemAttr=" + strItemAttr);

            return true;
        }

        // For the stackable types only a positive add_count counts; 0 or a negative value adds
        // nothing.
        int iAddCount = 0;
        bool is_consumable = false;

        if (GameData.IsLure(strItemID))
        {
            is_consumable = GameData.IsConsumable(strItemID);
            if (add_count > 0) iAddCount = add_count;
        }
        else if (GameData.IsLine(strItemID))
        {
            is_consumable = GameData.IsConsumable(strItemID);
            if (add_count > 0) iAddCount = add_count;
        }
        else if (GameData.IsEtc(strItemID))
        {
            is_consumable = GameData.IsConsumable(strItemID);
            if (add_count > 0) iAddCount = add_count;
        }
        else if (GameData.IsBox(strItemID))
        {
            is_consumable = GameData.IsConsumable(strItemID);
            if (add_count > 0) iAddCount = add_count;
        }
        else if (GameData.IsBooster(strItemID))
        {
            // Boosters always stack, without asking GameData.
            is_consumable = true;
            if (add_count > 0) iAddCount = add_count;
        }
        else
        {
            if (D.L) Debug.LogError("AppendItem: fail, unknown item type:" + strItemID);
            return false;
        }

        // Looked up by uid only; the stored item id of an existing entry is not compared with
        // strItemID.
        FishingItem citem = GetItem(nItemUID);

        // A new stackable entry gets max(add_count, 0) and, unlike rods and reels, no attribute
        // string.
        if (citem == null)
        {
            citem = new FishingItem();
            citem.m_nItemUID = nItemUID;
            citem.m_strItemID = strItemID;
            citem.m_iCount = iAddCount;
            m_FishingUserInfo.m_listItem.Add(citem);
            SetNewItem(nItemUID);
            if (D.L) Debug.Log("AppendItem : NEW ITEM, uid=" + nItemUID + ", id=" + strItemID + ", Count=" + citem.m_iCount);

            return true;
        }

        // A non-consumable already present is left alone but still reports success.
        if (is_consumable == false)
        {
            return true;
        }

        // For example, a consumable lure uid 50 holding 3 with add_count 5 becomes 8. With
        // ignore_add true it stays 3, and the call still returns true.
        if (ignore_add == false)
        {
            citem.m_iCount += iAddCount;
            if (D.L) Debug.Log("AppendItem : ADD COUNT, ItemID=" + strItemID + ", Count=" + citem.m_iCount);
        }

        return true;
    }

    /// <summary>
    /// True when no record for the species exists yet.
    /// </summary>
    public bool IsNewFish(string strFishID)
    {
        foreach (FishingRecord frecord in Data.m_listRecord)
        {
            if (frecord.m_strFishID != strFishID)
                continue;
            return false;
        }
        return true;
    }

    /// <summary>
    /// strFishID에 해당되는 내 어종 기록이 있는지 확인 하고 있다면 그 기록에 해당 되는 길이를 리턴한다.
    /// 없다면 0을 리턴함.
    /// </summary>
    /// <param name="strFishID"></param>
    /// <returns></returns>
    public float GetMyBestFish(string strFishID)
    {
        // Returns the first record's length; a species with no record gives 0.
        foreach (FishingRecord frecord in Data.m_listRecord)
        {
            if (frecord.m_strFishID != strFishID)
                continue;
            return frecord.m_fFishLength;
        }
        return 0f;
    }

    public void AppendFish(FishingRecord frecord)
    {
        // find
        foreach (FishingRecord item in Data.m_listRecord)
        {
            // Keeps one record per species with the longest length. An equal length replaces the
            // date, since only a strictly longer stored fish returns early. For example, stored
            // 30.5 with new 30.5 updates the date, while a new 29.0 is ignored.
            if (item.m_strFishID != frecord.m_strFishID)
                continue;

            // keep longer
            if (item.m_fFishLength > frecord.m_fFishLength)
                return;

            item.m_fFishLength = frecord.m_fFishLength;
            item.m_strDate = frecord.m_strDate;

            // 다시 save 안해도 됨
            return;
        }

        // append new fish
        Data.m_listRecord.Add(frecord);

        // 다시 save 안해도 됨
    }

    /// <summary>
    /// True if the fish book id appears in the completed list; the entry's value is not checked.
    /// </summary>
    public bool IsFishbookComplete(string strFishbookID)
    {
        foreach (FishingKeyValue item in Data.m_listFishbook)
        {
            if (item.m_strID != strFishbookID)
                continue;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 게임내 UserInfo.EquipInfo.자료형의 자료들의 UID가 존재 하는가 확인
    /// </summary>
    /// <param name="nItemUID"></param>
    /// <returns></returns>
    public bool IsExists(long nItemUID)    //게임 내 아이템들 존재 확인
    {
        // Linear scan of the inventory. Uid 0 matches only if an item actually carries it, which
        // is how empty slots count as missing in SafeEquipSetting and CheckCastingEquip.
        foreach (FishingItem item in m_FishingUserInfo.m_listItem)
        {
            if (item.m_nItemUID == nItemUID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 게임 내 UserInfo.EquipInfo. 자료형의 자료들의 strItemID가 존재 하는가 확인 형식 Ro_####*
    /// 
    /// 활대업그레이드로 인한 예외처리 "하드코딩"
    /// </summary>
    /// <param name="strItemID"></param>
    /// <returns></returns>
    public bool IsExists(string strItemID)
    {
        // Rod ids longer than eight characters match on their first eight. For example,
        // "Ro_0003_02" gives "Ro_0003_", which an owned "Ro_0003_01" contains. Every other id, and
        // shorter rod ids, needs an exact match.
        if (strItemID.Length > 8)
        {
            if (strItemID.Substring(0, 3) == "Ro_")
            {
                string str = strItemID.Substring(0, 8);
                foreach (FishingItem item in m_FishingUserInfo.m_listItem)
                {
                    if (item.m_strItemID.Contains(str))
                        return true;
                }
                return false;
            }
        }

        foreach (FishingItem item in m_FishingUserInfo.m_listItem)
        {
            if (item.m_strItemID == strItemID)
                return true;
        }
        return false;
    }

    public bool IsEquip(long nItemUID)
    {
        // Uid 0 stands for an empty slot and is never reported as equipped.
        if (nItemUID == 0)
            return false;
        if (Data.m_equipment.m_nRodUID == nItemUID)
            return true;
        if (Data.m_equipment.m_nReelUID == nItemUID)
            return true;
        if (Data.m_equipment.m_nLureUID == nItemUID)
            return true;
        if (Data.m_equipment.m_nLineUID == nItemUID)
            return true;
        if (Data.m_equipment.m_nBossterUID_1 == nItemUID)
            return true;
        if (Data.m_equipment.m_nBossterUID_2 == nItemUID)
            return true;
        if (Data.m_equipment.m_nBossterUID_3 == nItemUID)
            return true;
        return false;
    }

    public bool HaveRodIncludeUpgrade(string strItemID)
    {
        // Uses the same eight-character prefix match as IsExists(string), after confirming
        // GameData knows the rod id.
        ItemRodData info = GameData.GetItemRod(strItemID);
        if (info == null)
            return false;

        string str = strItemID.Substring(0, 8);
        foreach (FishingItem item in m_FishingUserInfo.m_listItem)
        {
            if (item.m_strItemID.Contains(str))
                return true;
        }
        return false;
    }

    public long GetNewItemUID()
    {
        // Local uids count down from -1000, below the starter uids -1 to -4; with -1000 and -1001
        // taken it returns -1002. SetNewItem ignores uids below 1, so such items never get a new
        // marker.
        for (long i = -1000; ; --i)
        {
            if (GetItem(i) != null)
                continue;
            return i;
        }
    }

    /// <summary>
    /// 인벤토리 자료값 확인
    /// </summary>
    /// <param name="nItemUID"></param>
    /// <returns></returns>
    public FishingItem GetItem(long nItemUID)
    {
        // Linear search by uid; null when absent.
        foreach (FishingItem item in m_FishingUserInfo.m_listItem)
        {
            if (item.m_nItemUID != nItemUID)
                continue;
            return item;
        }
        return null;
    }

    /// <summary>
    /// First item with this exact id, or null.
    /// </summary>
    public FishingItem FindItem(string strItemID)
    {
        foreach (FishingItem item in m_FishingUserInfo.m_listItem)
        {
            if (item.m_strItemID != strItemID)
                continue;
            return item;
        }
        return null;
    }

    /// <summary>
    /// Upsert into the event-complete list; no save is requested.
    /// </summary>
    public void AppendEvent(string strID, string strValue)
    {
        foreach (FishingKeyValue citem in Data.m_listEventComplete)
        {
            if (citem.m_strID != strID)
                continue;
            citem.m_strValue = strValue;
            return;
        }

        FishingKeyValue item = new FishingKeyValue();
        item.m_strID = strID;
        item.m_strValue = strValue;
        Data.m_listEventComplete.Add(item);
    }

    public void AppendFirstEnter(string strName)
    {
        // Adds the key with an empty value.
        AppendFirstEnter(strName, string.Empty);
    }

    public void AppendFirstEnter(string strName, string strValue)
    {
        // For an existing key, an unchanged value does nothing, while a changed value is stored
        // and Save is called. A new key is appended without Save, so callers that need it on disk
        // call Save themselves, as SetNewItem does.
        foreach (FishingKeyValue citem in Data.m_listFirstEnter)
        {
            if (citem.m_strID != strName)
                continue;

            if (citem.m_strValue == strValue)
                return;

            citem.m_strValue = strValue;

            Save();
            return;
        }

        FishingKeyValue item = new FishingKeyValue();
        item.m_strID = strName;
        item.m_strValue = strValue;
        Data.m_listFirstEnter.Add(item);
    }

    public bool RemoveFirstEnter(string strName)
    {
        // Returns right after Remove so the foreach does not continue over the changed list, which
        // would throw. Only the first entry with this key is removed.
        foreach (FishingKeyValue item in Data.m_listFirstEnter)
        {
            if (item.m_strID != strName)
                continue;
            Data.m_listFirstEnter.Remove(item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks the key up in the first-enter list first, then in the event-complete list. Null means
    /// neither holds it, which IsNewItem, IsLock and IsNewMap-style checks test for.
    /// </summary>
    public static string GetFirstEnter(string strKey)
    {
        foreach (FishingKeyValue item in Data.m_listFirstEnter)
        {
            if (item.m_strID != strKey)
                continue;
            return item.m_strValue;
        }

        foreach (FishingKeyValue item in Data.m_listEventComplete)
        {
            if (item.m_strID != strKey)
                continue;
            return item.m_strValue;
        }

        return null;
    }

    public void RemoveItem(long nItemUID)
    {
        // Removes the first item with this uid. Equipment slots are not touched, so a slot may
        // still name it.
        for (int i = 0; i < m_FishingUserInfo.m_listItem.Count; ++i)
        {
            if (m_FishingUserInfo.m_listItem[i].m_nItemUID != nItemUID)
                continue;
            m_FishingUserInfo.m_listItem.RemoveAt(i);
            return;
        }
        if (D.L) Debug.LogError("RemoveItem fail: item_uid is not exists, item_uid=" + nItemUID);
    }

    /// <summary>
    /// First record for the species, or null.
    /// </summary>
    public static FishingRecord GetMyBestRecord(string fish_id)
    {
        foreach (FishingRecord item in Data.m_listRecord)
        {
            if (item.m_strFishID != fish_id)
                continue;
            return item;
        }
        return null;
    }

    /// <summary>
    /// Puts an item into its slot and returns the uids pushed out or off, after first dropping the
    /// item's new marker. Rod, reel, lure and line return the single previous uid, which may be 0
    /// or the same uid. Boosters toggle: equipping one already in a slot takes it off and shifts
    /// later slots forward. One with the same id as an equipped booster replaces it. Anything else
    /// goes into slot 1 and pushes the others back, the third falling off. An unknown uid returns
    /// an empty array.
    /// </summary>
    public long[] Equip(long nItemUID)
    {
        // The marker is removed even when the uid then turns out not to exist.
        RemoveFirstEnter(nItemUID.ToString());

        List<long> ret = new List<long>();

        FishingItem item = GetItem(nItemUID);
        if (item == null)
        {
            if (D.L) Debug.LogError("Equip fail: not exists, nItemUID=" + nItemUID);
            return ret.ToArray();
        }

        // Quest and achievement hooks run only after the tutorial has ended, and the quest popup
        // only outside the in-game scene.
        if (eCurrInGameTutorial == InGameTutorialV2.InGameTutorialEnd)
        {
            UpdateQuestEquipItem(item.m_strItemID);
            if (UnityScene.IsInGame == false)
                CheckQuestCompleteAndShow();

            AchievementInfo.UpdateAchievementItem(item.m_strItemID);
        }

        if (GameData.IsRod(item.m_strItemID) == true)
        {
            long prev = Data.m_equipment.m_nRodUID;
            Data.m_equipment.m_nRodUID = nItemUID;
            // Keeps the id as well as the uid of the last rod equipped.
            Data.m_equipment.m_strLastRodID = item.m_strItemID;
            ret.Add(prev);
            return ret.ToArray();
        }
        else if (GameData.IsReel(item.m_strItemID) == true)
        {
            long prev = Data.m_equipment.m_nReelUID;
            Data.m_equipment.m_nReelUID = nItemUID;
            Data.m_equipment.m_strLastReelID = item.m_strItemID;
            ret.Add(prev);
            return ret.ToArray();
        }
        else if (GameData.IsLure(item.m_strItemID) == true)
        {
            long prev = Data.m_equipment.m_nLureUID;
            Data.m_equipment.m_nLureUID = nItemUID;
            Data.m_equipment.m_strLastLureID = item.m_strItemID;
            ret.Add(prev);
            return ret.ToArray();
        }
        else if (GameData.IsLine(item.m_strItemID) == true)
        {
            long prev = Data.m_equipment.m_nLineUID;
            Data.m_equipment.m_nLineUID = nItemUID;
            Data.m_equipment.m_strLastLineID = item.m_strItemID;
            ret.Add(prev);
            return ret.ToArray();
        }
        else if (GameData.IsBooster(item.m_strItemID) == true)
        {
            // 이미 장착된 것이면 바로 리턴
            if (item.m_nItemUID == Data.m_equipment.m_nBossterUID_1)
            {
                // Slots [A,B,C] equipping A return [A,B] and leave [B,C,0].
                ret.Add(Data.m_equipment.m_nBossterUID_1);
                ret.Add(Data.m_equipment.m_nBossterUID_2);
                Data.m_equipment.m_nBossterUID_1 = Data.m_equipment.m_nBossterUID_2;
                Data.m_equipment.m_nBossterUID_2 = Data.m_equipment.m_nBossterUID_3;
                Data.m_equipment.m_nBossterUID_3 = 0;
                return ret.ToArray();
            }

            // Slots [A,B,C] equipping B return [A] and leave [A,C,0].
            if (item.m_nItemUID == Data.m_equipment.m_nBossterUID_2)
            {
                ret.Add(Data.m_equipment.m_nBossterUID_1);
                Data.m_equipment.m_nBossterUID_2 = Data.m_equipment.m_nBossterUID_3;
                Data.m_equipment.m_nBossterUID_3 = 0;
                return ret.ToArray();
            }

            // Equipping the booster in slot 3 clears that slot and returns an empty array.
            if (item.m_nItemUID == Data.m_equipment.m_nBossterUID_3)
            {
                Data.m_equipment.m_nBossterUID_3 = 0;
                return ret.ToArray();
            }

            ////--- 현재 이미 장착 중인 동일 타입의 아이템이 있다면 해당 슬롯에 장착한다. 
            FishingItem itemChk = GetItem(Data.m_equipment.m_nBossterUID_1);
            // If slot 1 holds the same item id, such as a second stack of the same booster, the
            // new uid replaces it and the old uid is returned.
            if (itemChk != null && item.m_strItemID == itemChk.m_strItemID)
            {
                ret.Add(Data.m_equipment.m_nBossterUID_1);
                Data.m_equipment.m_nBossterUID_1 = item.m_nItemUID;
                return ret.ToArray();
            }

            itemChk = GetItem(Data.m_equipment.m_nBossterUID_2);
            if (itemChk != null && item.m_strItemID == itemChk.m_strItemID)
            {
                ret.Add(Data.m_equipment.m_nBossterUID_2);
                Data.m_equipment.m_nBossterUID_2 = item.m_nItemUID;
                return ret.ToArray();
            }

            itemChk = GetItem(Data.m_equipment.m_nBossterUID_3);
            if (itemChk != null && item.m_strItemID == itemChk.m_strItemID)
            {
                ret.Add(Data.m_equipment.m_nBossterUID_3);
                Data.m_equipment.m_nBossterUID_3 = item.m_nItemUID;
                return ret.ToArray();
            }

            // 기존 장비 해제
            long prev = Data.m_equipment.m_nBossterUID_1;

            // 새 장비 장착
            Data.m_equipment.m_nBossterUID_1 = item.m_nItemUID;

            // Slots [A,B,0] with a new booster D end as [D,A,B] and return [A,B]. From [A,B,C]
            // they also end as [D,A,B] but return [A,B,C], and C is no longer equipped.
            if (prev == 0)
                return ret.ToArray();

            // 기존 장비를 뒤로 옮김
            ret.Add(prev);

            long prev2 = Data.m_equipment.m_nBossterUID_2;
            Data.m_equipment.m_nBossterUID_2 = prev;

            if (prev2 == 0)
                return ret.ToArray();

            ret.Add(prev2);

            long prev3 = Data.m_equipment.m_nBossterUID_3;
            Data.m_equipment.m_nBossterUID_3 = prev2;

            if (prev3 == 0)
                return ret.ToArray();

            ret.Add(prev3);
            return ret.ToArray();
        }
        else
        {
            if (D.L) Debug.LogError("Equip fail: unknown item, item_id=" + item.m_strItemID);
        }

        return ret.ToArray();
    }

    /// <summary>
    /// An item counts as new while a first-enter or event entry keyed by its uid string exists.
    /// </summary>
    public bool IsNewItem(long nItemUID)
    {
        if (GetFirstEnter(nItemUID.ToString()) == null)
            return false;
        return true;
    }

    public void SetNewItem(long nItemUID)
    {
        // Uids below 1, such as starter and locally made ones, are never marked.
        if (nItemUID <= 0)
            return;

        if (IsNewItem(nItemUID))
            return;

        if (D.L) Debug.LogError("SetNewItem: nItemUID = " + nItemUID);

        // Adding a new key does not save by itself, hence the Save call after it.
        AppendFirstEnter(nItemUID.ToString());

        Save();
    }

    /// <summary>
    /// 이 아이템에 대한 맵구매 팝업 체크 하지 마! 라는 기능임. 만약 아이템 리스트에 해당 아이템 업데이트 해주지 않으면
    /// 언제나 체크를 안함. 그렇지만 유저 정의 값이 실패해서 다시 덮어씌워지면 체크 하게 됨.s
    /// </summary>
    /// <param name="nItemUID"></param>
    public void RemoveNewItem(long nItemUID)
    {
        // Removes the marker and requests a save; a missing key is simply not found.
        RemoveFirstEnter(nItemUID.ToString());
        Save();
    }
    //=======================================================================

    #region InGameTutorialV2
    public bool IsInGameTutorialFirst(InGameTutorialV2 eVal)
    {
        string str = eVal.ToString();
        foreach (FishingKeyValue item in Data.m_listFirstEnter)
        {
            if (item.m_strID != str)
                continue;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the highest-valued phase whose name is recorded, whatever order they were saved in;
    /// with none recorded it returns InGameCasting. For example, InGameCasting and InGameReeling
    /// recorded gives InGameReeling.
    /// </summary>
    public InGameTutorialV2 GetInGameTutorial()
    {
        string str = string.Empty;
        int max = (int)InGameTutorialV2.InGame_Max;
        InGameTutorialV2 last = InGameTutorialV2.InGameCasting;

        for (int i = 0; i < max; i++)
        {
            str = ((InGameTutorialV2)i).ToString();

            foreach (FishingKeyValue item in Data.m_listFirstEnter)
            {
                if (item.m_strID != str)
                    continue;
                
                last = (InGameTutorialV2)i;
            }
        }

        return last;
    }

    /// <summary>
    /// Records a phase once and writes to disk at once through SaveNow rather than waiting on
    /// IsSave. A phase already recorded only logs a warning.
    /// </summary>
    public void SaveInGameTutorial(InGameTutorialV2 eVal)
    {
        if (IsInGameTutorialFirst(eVal) == false)
        {
            if (D.L) Debug.LogWarning("Already eVal : " + eVal);
            return;
        }

        string str = eVal.ToString();

        AppendFirstEnter(str);
        SaveNow();

        if (D.L) Debug.Log("SaveInGameTutorial: " + str);
    }

    #endregion

    //=======================================================================
    ///--- 낚시대 장비 리스트
    public List<LineItemAndData> GetLineItems()
    {
        // Pairs every owned item that GameData knows as a line with its table row, whether
        // equipped or not and including counts of 0.
        List<LineItemAndData> list = new List<LineItemAndData>();
        foreach (FishingItem item in m_FishingUserInfo.m_listItem)
        {
            ItemLineData data = GameData.GetItemLine(item.m_strItemID);
            if (data == null)
                continue;
            LineItemAndData data2 = new LineItemAndData();
            data2.data = data;
            data2.item = item;
            list.Add(data2);
        }
        return list;
    }

    /// <summary>
    /// Same pairing for lures, using GetItemBait.
    /// </summary>
    public List<LureItemAndData> GetLureItems()
    {
        List<LureItemAndData> list = new List<LureItemAndData>();
        foreach (FishingItem item in m_FishingUserInfo.m_listItem)
        {
            ItemBaitData data = GameData.GetItemBait(item.m_strItemID);
            if (data == null)
                continue;
            LureItemAndData data2 = new LureItemAndData();
            data2.data = data;
            data2.item = item;
            list.Add(data2);
        }
        return list;
    }

    /// <summary>
    /// Reports each main slot as failed when its uid is not in the inventory, or when its item is
    /// consumable with a count of 0 or less. The four checks are independent, so any combination
    /// can be true.
    /// </summary>
    public void CheckCastingEquip(out bool rod_fail, out bool line_fail, out bool lure_fail, out bool reel_fail)
    {
        line_fail = false;
        if (IsExists(Data.m_equipment.m_nLineUID) == false)
        {
            if (D.L) Debug.LogError("line_fail");
            line_fail = true;
        }
        else
        {
            FishingItem cline = GetItem(Data.m_equipment.m_nLineUID);
            if (GameData.IsConsumable(cline.m_strItemID) == true &&
                cline.m_iCount <= 0)
            {
                if (D.L) Debug.LogError("line_fail");
                line_fail = true;
            }
        }

        lure_fail = false;
        if (IsExists(Data.m_equipment.m_nLureUID) == false)
        {
            if (D.L) Debug.LogError("lure_fail");
            lure_fail = true;
        }
        else
        {
            FishingItem clure = GetItem(Data.m_equipment.m_nLureUID);
            if (GameData.IsConsumable(clure.m_strItemID) == true &&
                clure.m_iCount <= 0)
            {
                if (D.L) Debug.LogError("lure_fail");
                lure_fail = true;
            }
        }

        rod_fail = false;
        if (IsExists(Data.m_equipment.m_nRodUID) == false)
        {
            if (D.L) Debug.LogError("rod_fail");
            rod_fail = true;
        }
        else
        {
            FishingItem crod = GetItem(Data.m_equipment.m_nRodUID);
            if (GameData.IsConsumable(crod.m_strItemID) == true &&
                crod.m_iCount <= 0)
            {
                if (D.L) Debug.LogError("rod_fail");
                rod_fail = true;
            }
        }

        reel_fail = false;
        if (IsExists(Data.m_equipment.m_nReelUID) == false)
        {
            if (D.L) Debug.LogError("reel_fail");
            reel_fail = true;
        }
        else
        {
            FishingItem citem = GetItem(Data.m_equipment.m_nReelUID);
            if (GameData.IsConsumable(citem.m_strItemID) == true &&
                citem.m_iCount <= 0)
            {
                if (D.L) Debug.LogError("reel_fail");
                reel_fail = true;
            }
        }
    }

    public void SetItemCount(long nItemUID, int iItemCount)
    {
        // Sets the count outright rather than adding to it. An item dropping to 0 stays in the
        // list until DestroyItemZeroCount runs.
        FishingItem item = Instance.GetItem(nItemUID);
        if (item == null)
        {
            if (D.L) Debug.LogError("ProcPacket FishingResFish fail: item is not exists: nItemUID=" + nItemUID + ", iItemCount=" + iItemCount);
            return;
        }
        int prev_count = item.m_iCount;
        item.m_iCount = iItemCount;
        if (D.L) Debug.Log("UserInfo SetItemCount: " + nItemUID + ", " + prev_count + " -> " + iItemCount);
    }
    //=======================================================================
    public void SetEnergyData(int iEnergySecond)
    {
        // rreset return time as local reset time
        m_dateLast = DateTime.Now.AddSeconds(-iEnergySecond);
        // Takes seconds already accrued elsewhere and back-dates m_dateLast by that amount, so
        // RefreshEnergy counts them. For example, 120 puts the base 120 s in the past with the
        // counter at 0, so a point is added once 480 more seconds have passed.
        m_iEnergySecond = 0;
    }

    /// <summary>
    /// Adds energy for the time since the last call. At or above FullEnergy the timer resets and
    /// Full is returned. Otherwise whole seconds since m_dateLast join the counter, whole
    /// 600-second chunks become energy clamped to FullEnergy, and the remainder is kept. For
    /// example, energy 13, counter 100 and 1250 s passed give 1350, two points, energy 15 and
    /// counter 150. Save is requested only when a point was added.
    /// </summary>
    public EnergyState RefreshEnergy()
    {
        if (Data.m_iEnergy >= FullEnergy)
        {
            m_iEnergySecond = 0;
            m_dateLast = DateTime.Now;
            return EnergyState.Full;
        }

        DateTime now = DateTime.Now;
        TimeSpan t = now.Subtract(m_dateLast);
        int sec = (int)t.TotalSeconds;
        // Under one second truncates to 0, and a clock moved backwards gives a negative value;
        // both leave the state alone.
        if (sec <= 0)
        {
            return EnergyState.NotChange;
        }

        m_iEnergySecond += sec;
        m_dateLast = now;

        int add_bat = m_iEnergySecond / EnergyToSecond;
        // Added before clamping, so a large gap cannot push energy past the cap once the next line
        // runs.
        Data.m_iEnergy += add_bat;
        if (Data.m_iEnergy > FullEnergy)
            Data.m_iEnergy = FullEnergy;
        // Only whole chunks are subtracted, so the remainder survives even when energy was clamped
        // at the cap. The next call at the cap resets it to 0.
        m_iEnergySecond -= add_bat * EnergyToSecond;

        if (add_bat > 0)
        {
            Data.m_dateLastTime = m_dateLast.ToString("MM/dd/yyyy HH:mm:ss");
            Save();
        }

        return EnergyState.Change;
    }

    /// <summary>
    /// "all" or "none", ignoring case, means the quest accepts any target.
    /// </summary>
    private static bool CheckQuestTargetAll(string strTarget)
    {
        if (string.Compare(strTarget, "all", true) == 0 ||
            string.Compare(strTarget, "none", true) == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Every quest in the list reporting IsComplete is passed to InGameEquipUI3.Quest when in the
    /// in-game scene and handed to QuestInfo.AddComplete, whether or not the calling update changed
    /// it.
    /// </summary>
    private static void UpdateQuestCompleteData(List<QuestDataAndParam> quests)
    {
        foreach (QuestDataAndParam cQuest in quests)
        {
            if (cQuest.IsComplete == false)
            {
                continue;
            }

            if (UnityScene.IsInGame == true)
            {
                InGameEquipUI3.Quest(cQuest);
            }

            if (D.L) Debug.LogWarning("UpdateQuestCompleteData add id : " + cQuest.m_param.m_strQuestID);
            QuestInfo.Instance.AddComplete(cQuest);
        }
    }

    /// <summary>
    /// Searches the profile's three fixed quest slots and returns an empty string when none holds
    /// the id.
    /// </summary>
    public static string GetQuestParam(string questid)
    {
        FishingQuestParam[] p = new FishingQuestParam[] { Data.m_quests.m_quest1, Data.m_quests.m_quest2, Data.m_quests.m_quest3 };
        foreach (FishingQuestParam param in p)
        {
            if (param.m_strQuestID != questid)
                continue;
            return param.m_strParam;
        }
        return string.Empty;
    }

    //====================================================================================================
    public static void CheckQuestCompleteAndShow()
    {
        if (D.L) Debug.LogWarning("CheckQuestCompleteAndShow().");

        // Needs the quest popup to exist. In the in-game scene it stops after fetching the
        // complete list. Elsewhere, when anything is complete, the popup switches to Complete
        // mode; if a new main quest is waiting, it also sets the talking flag and queues the
        // current-main-quest view.
        if (PopupQuestV2Camera.Instance == null)
        {
            if (D.L) Debug.LogWarning("PopupQuestV2Camera.Instance null.");
            return;
        }

        List<QuestDataAndParam> completeQuestList = QuestInfo.Instance.GetCompleteList();

        if (UnityScene.IsInGame == true)
        {
            return;
        }

        bool bNewQuest = PopupQuestV2Camera.Instance.CheckNewMainQuest();
        if (D.L) Debug.LogWarning("bNewQuest : " + bNewQuest);

        if (completeQuestList != null && completeQuestList.Count > 0)
        {
            if (D.L) Debug.LogWarning("completeQuestList.Count : " + completeQuestList.Count);
            
            PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.Complete);

            if (bNewQuest)
            {
                QuestInfo.m_bTalking = true;
                PopupQuestV2Camera.Instance.SetWaitingState(QUEST_MODE.CurrMainQuest);
            }
        }
    }

    /// <summary>
    /// Adds the gold only to the first in-progress gold/collect quest; for example, "150" plus 30
    /// becomes "180". An unparsable counter counts from 0.
    /// </summary>
    public static void UpdateQuestGoldCollect(int earnedGold)
    {
        string questCategory = null;
        string questPerform = null;

        string questParam = null;
        int targetParam = 0;

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        foreach(QuestDataAndParam cQuest in questList)
        {
            questCategory = cQuest.m_data.m_strCategory;
            questPerform = cQuest.m_data.m_strPerformCondition;
            questParam = cQuest.m_param.m_strParam;

            if(questCategory == "gold" && questPerform == "collect")
            {
                int.TryParse(questParam, out targetParam);

                targetParam = targetParam + earnedGold;

                cQuest.m_param.m_strParam = targetParam.ToString();

                break;
            }
        }

        UpdateQuestCompleteData(questList);
    }

    /// <summary>
    /// Counts a fish placed in a tank for fishtank/add quests. A quest counts it when its target is
    /// all/none or equals this fish id, ignoring case. Any other fishtank condition that passes the
    /// map filter is logged as an error and skipped.
    /// </summary>
    public static void UpdateQuestAddAquaFish(string strFishID)
    {
        string questCategory = null;
        string questPerform = null;

        string questParam = null;
        string questTarget = null;
        
        string questMap = strFishID;
        
        int targetParam = 0;

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        foreach (QuestDataAndParam cQuest in questList)
        {
            questCategory = cQuest.m_data.m_strCategory;
            questPerform = cQuest.m_data.m_strPerformCondition;

            questMap = cQuest.m_data.m_strMap;

            if (questCategory != "fishtank")
            {
                continue;
            }

            // Map filter: the quest's map must pass CheckTargetAll or equal the current map id,
            // ignoring case.
            if (cQuest.CheckTargetAll(questMap) == false 
                && string.Compare(questMap, MapInfo.currentMap.m_strID, true) != 0)
            {
                // skip update
                if (D.L) Debug.Log("UpdateQuestFishTank skip. quest id : " + cQuest.m_param.m_strQuestID
                    + ", PerformMap : " + questMap);
                continue;
            }

            switch (questPerform)
            {
                case "add":
                    {
                        questParam = cQuest.m_param.m_strParam;
                        questTarget = cQuest.m_data.m_strPerformTarget;

                        if (CheckQuestTargetAll(questTarget))
                        {
                            int.TryParse(questParam, out targetParam);

                            targetParam = targetParam + 1;

                            cQuest.m_param.m_strParam = targetParam.ToString();
                        }
                        else if (string.Compare(questTarget, strFishID, true) == 0)
                        {
                            int.TryParse(questParam, out targetParam);

                            targetParam = targetParam + 1;

                            cQuest.m_param.m_strParam = targetParam.ToString();
                        }
                    }
                    break;
                default:
                    {
                        if (D.L) Debug.LogError("UpdateQuestAddAquaFish condition error : " + questPerform);
                    }
                    break;
            }
        }

        UpdateQuestCompleteData(questList);
    }

    /// <summary>
    /// For fishtank/extension quests, adds 1 when the target is all/none or equals strCurrParam,
    /// ignoring case. There is no map check, and other conditions are passed over without a log.
    /// </summary>
    public static void UpdateQuestFishTankAddSlot(string strCurrParam)
    {
        string questCategory = null;
        string questPerform = null;

        string questParam = null;
        string questTarget = null;

        int targetParam = 0;

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        foreach (QuestDataAndParam cQuest in questList)
        {
            questCategory = cQuest.m_data.m_strCategory;
            questPerform = cQuest.m_data.m_strPerformCondition;

            if (questCategory != "fishtank")
            {
                continue;
            }

            switch (questPerform)
            {
                case "extension":
                    {
                        questParam = cQuest.m_param.m_strParam;
                        questTarget = cQuest.m_data.m_strPerformTarget;

                        if (CheckQuestTargetAll(questTarget))
                        {
                            int.TryParse(questParam, out targetParam);

                            targetParam = targetParam + 1;

                            cQuest.m_param.m_strParam = targetParam.ToString();
                        }
                        else if(string.Compare(questTarget, strCurrParam, true) == 0)
                        {
                            int.TryParse(questParam, out targetParam);

                            targetParam = targetParam + 1;

                            cQuest.m_param.m_strParam = targetParam.ToString();
                        }
                    }
                    break;
            }
        }

        UpdateQuestCompleteData(questList);
    }

    /// <summary>
    /// fishtank/buying quests advance for all/none, for the same aquarium id, or for any purchase
    /// at least as costly. That means a positive cash price not below the target's, or a positive
    /// gold price not below the target's. For example, with a target gold price of 500, a purchase
    /// at 800 counts and one at 300 does not.
    /// </summary>
    public static void UpdateQuestFishTankBuy(string strCurrParam)
    {
        string questCategory = null;
        string questPerform = null;

        string questParam = null;
        string questTarget = null;

        int targetParam = 0;

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        foreach (QuestDataAndParam cQuest in questList)
        {
            questCategory = cQuest.m_data.m_strCategory;
            questPerform = cQuest.m_data.m_strPerformCondition;

            if (questCategory != "fishtank")
            {
                continue;
            }

            switch (questPerform)
            {
                case "buying":
                    {
                        questParam = cQuest.m_param.m_strParam;
                        questTarget = cQuest.m_data.m_strPerformTarget;

                        if (CheckQuestTargetAll(questTarget))
                        {
                            int.TryParse(questParam, out targetParam);

                            targetParam = targetParam + 1;

                            cQuest.m_param.m_strParam = targetParam.ToString();
                        }
                        else if (string.Compare(questTarget, strCurrParam, true) == 0)
                        {
                            int.TryParse(questParam, out targetParam);

                            targetParam = targetParam + 1;

                            cQuest.m_param.m_strParam = targetParam.ToString();
                        }
                        else
                        {
                            AquariumData targetAqua = GameData.GetAquarium(questTarget);
                            AquariumData currAqua = GameData.GetAquarium(strCurrParam);

                            bool isUpgrade = false;

                            if ( currAqua.m_iCashPrice > 0 &&  currAqua.m_iCashPrice >= targetAqua.m_iCashPrice)
                            {
                                isUpgrade = true;
                            }
                            if (currAqua.m_iGoldPrice >0 && currAqua.m_iGoldPrice >= targetAqua.m_iGoldPrice)
                            {
                                isUpgrade = true;
                            }

                            if (isUpgrade)
                            {
                                int.TryParse(questParam, out targetParam);

                                targetParam = targetParam + 1;

                                cQuest.m_param.m_strParam = targetParam.ToString();
                            }
                        }
                    }
                    break;
            }
        }

        UpdateQuestCompleteData(questList);
    }

    /// <summary>
    /// Handles item/buying quests. Target and bought item must be the same category, and
    /// GetItemCompareData gives a comparable number for each. For example, target rod number 3 and
    /// bought rod 5 counts, while target lure 3 and bought lure 5 does not. The shop popup's quest
    /// marks are refreshed afterwards if it is open.
    /// </summary>
    public static void UpdateQuestBuyItem(string itemId)
    {
        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        string questTarget = null;
        string questParam = null;
        string questCondition = null;

        int iTargetItemNo = 0;
        int iCurrItemNo = 0;

        int targetParam = 0;

        foreach (QuestDataAndParam cQuest in questList)
        {
            // Reset per quest so values from the previous one do not carry over.
            iTargetItemNo = 0;
            iCurrItemNo = 0;
            targetParam = 0;

            if (cQuest.m_data.m_strCategory != "item")
                continue;

            questCondition = cQuest.m_data.m_strPerformCondition;

            bool isRod = false;
            bool isReel = false;
            bool isLure = false;
            bool isLine = false;
            bool isBooster = false;
            bool isItem = false;
            bool isMatch = false;

            switch (questCondition)
            {
                case "buying":
                    {
                        questTarget = cQuest.m_data.m_strPerformTarget;
                        questParam = cQuest.m_param.m_strParam;

                        iTargetItemNo = GameData.GetItemCompareData(questTarget);
                        iCurrItemNo = GameData.GetItemCompareData(itemId);

                        // The non-short-circuit & still yields true only when both ids are of this
                        // type.
                        isRod = (GameData.IsRod(questTarget) & GameData.IsRod(itemId));
                        isReel = (GameData.IsReel(questTarget) & GameData.IsReel(itemId));
                        isLure = (GameData.IsLure(questTarget) & GameData.IsLure(itemId));
                        isLine = (GameData.IsLine(questTarget) & GameData.IsLine(itemId));
                        isBooster = (GameData.IsBooster(questTarget) & GameData.IsBooster(itemId));

                        isItem = (isRod || isReel || isLure || isLine || isBooster);

                        // Rods, reels and lines count any item at or above the target's number;
                        // lures and boosters need an equal number or the exact id.
                        if (isRod || isReel || isLine)          // realLevel Rod와 라인일 경우에만 님 상위 내거 이상만 가능하도록 구현함.
                        {
                            isMatch = iCurrItemNo >= iTargetItemNo ? true : false;
                        }
                        else
                        {
                            isMatch = iCurrItemNo == iTargetItemNo ? true : false;
                        }

                        if (D.L) Debug.Log("isRod : " + isRod);
                        if (D.L) Debug.Log("isReel : " + isReel);
                        if (D.L) Debug.Log("isLure : " + isLure);
                        if (D.L) Debug.Log("isLine : " + isLine);
                        if (D.L) Debug.Log("isBooster : " + isBooster);
                        if (D.L) Debug.Log("isItem : " + isItem);


                        if (isItem)
                        {
                            if (questTarget == itemId || isMatch)
                            {
                                if (D.L) Debug.LogWarning(cQuest.m_data.m_strID + ": " + questTarget + ", " + itemId);
                                if (D.L) Debug.LogWarning("iCurrItemNo, iTargetItemNo : " + iCurrItemNo + ", " + iTargetItemNo);
                                int.TryParse(questParam, out targetParam);

                                targetParam = targetParam + 1;

                                cQuest.m_param.m_strParam = targetParam.ToString();
                            }
                        }
                    }
                    break;
            }
        }

        UpdateQuestCompleteData(questList);

        if(PopupShopV7Camera.Instance != null)
        {
            PopupShopV7Camera.Instance.UpdateDoingQuestList();
            PopupShopV7Camera.Instance.UpdateQuestMarkInShop();
        }
    }

    /// <summary>
    /// Handles item/equipment quests, checked on every Equip once the tutorial has ended. Same
    /// category is required; rods and reels count at or above the target's number, while lures,
    /// lines and boosters need an equal number. Shop quest marks are refreshed afterwards when the
    /// popup is open.
    /// </summary>
    public static void UpdateQuestEquipItem(string itemId)
    {
        if (D.L) Debug.LogWarning("UpdateQuestEquipItem itemId : " + itemId);

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        string questTarget = null;
        string questParam = null;
        string questCondition = null;

        int iTargetItemNo = 0;
        int iCurrItemNo = 0;

        int targetParam = 0;

        foreach (QuestDataAndParam cQuest in questList)
        {
            iTargetItemNo = 0;
            iCurrItemNo = 0;
            targetParam = 0;

            if (cQuest.m_data.m_strCategory != "item")
                continue;

            questCondition = cQuest.m_data.m_strPerformCondition;

            bool isRod = false;
            bool isReel = false;
            bool isLure = false;
            bool isLine = false;
            bool isBooster = false;
            bool isItem = false;
            bool isMatch = false;

            switch (questCondition)
            {
                case "equipment":
                    {
                        questTarget = cQuest.m_data.m_strPerformTarget;
                        questParam = cQuest.m_param.m_strParam;

                        iTargetItemNo = GameData.GetItemCompareData(questTarget);
                        iCurrItemNo = GameData.GetItemCompareData(itemId);

                        isRod = GameData.IsRod(questTarget) & GameData.IsRod(itemId);
                        isLure = GameData.IsLure(questTarget) & GameData.IsLure(itemId);
                        isLine = GameData.IsLine(questTarget) & GameData.IsLine(itemId);
                        isBooster = GameData.IsBooster(questTarget) & GameData.IsBooster(itemId);
                        isReel = GameData.IsReel(questTarget) & GameData.IsReel(itemId);
                        isItem = (isRod || isReel || isLure || isLine || isBooster);

                        if (isRod || isReel)    //realLevel Rod일 경우에만 님 상위 내거 이상만 가능하도록 구현함.
                        {
                            isMatch = iCurrItemNo >= iTargetItemNo ? true : false;
                        }
                        else
                        {
                            isMatch = iCurrItemNo == iTargetItemNo ? true : false;
                        }

                        if (D.L) Debug.Log("isRod : " + isRod);
                        if (D.L) Debug.Log("isReel : " + isReel);
                        if (D.L) Debug.Log("isLure : " + isLure);
                        if (D.L) Debug.Log("isLine : " + isLine);
                        if (D.L) Debug.Log("isBooster : " + isBooster);
                        if (D.L) Debug.Log("isItem : " + isItem);

                        if (isItem && isMatch)
                        {
                            if (D.L) Debug.LogWarning(cQuest.m_data.m_strID + ": " + questTarget + ", " + itemId);
                            if (D.L) Debug.LogWarning("iCurrItemNo , iTargetItemNo : " + iCurrItemNo + " , " + iTargetItemNo);

                            int.TryParse(questParam, out targetParam);

                            targetParam = targetParam + 1;

                            cQuest.m_param.m_strParam = targetParam.ToString();

                            if (D.L) Debug.LogWarning("Update param : " + cQuest.m_param.m_strParam);
                        }
                    }
                    break;
            }
        }

        UpdateQuestCompleteData(questList);

        if (PopupShopV7Camera.Instance != null)
        {
            PopupShopV7Camera.Instance.UpdateDoingQuestList();
            PopupShopV7Camera.Instance.UpdateQuestMarkInShop();
        }
    }

    /// <summary>
    /// Handles item/upgrade quests like the buying check, but boosters are not considered. Rods,
    /// reels and lines count at or above the target's number, and lures need an equal number or the
    /// exact id.
    /// </summary>
    public static void UpdateQuestItemUpgrade(string itemId)
    {
        if (D.L) Debug.LogWarning("itemId : " + itemId);

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        string questTarget = null;
        string questParam = null;
        string questCondition = null;

        int iTargetItemNo = 0;
        int iCurrItemNo = 0;

        int targetParam = 0;

        foreach (QuestDataAndParam cQuest in questList)
        {
            iTargetItemNo = 0;
            iCurrItemNo = 0;
            targetParam = 0;

            if (cQuest.m_data.m_strCategory != "item")
                continue;

            questCondition = cQuest.m_data.m_strPerformCondition;

            bool isRod = false;
            bool isReel = false;
            bool isLure = false;
            bool isLine = false;
            bool isItem = false;
            bool isMatch = false;

            switch (questCondition)
            {
                case "upgrade":
                    {
                        questTarget = cQuest.m_data.m_strPerformTarget;
                        questParam = cQuest.m_param.m_strParam;

                        iTargetItemNo = GameData.GetItemCompareData(questTarget);
                        iCurrItemNo = GameData.GetItemCompareData(itemId);

                        isRod = GameData.IsRod(questTarget) & GameData.IsRod(itemId);
                        isReel = GameData.IsReel(questTarget) & GameData.IsReel(itemId);
                        isLure = GameData.IsLure(questTarget) & GameData.IsLure(itemId);
                        isLine = GameData.IsLine(questTarget) & GameData.IsLine(itemId);
                        isItem = (isRod || isReel || isLure || isLine );

                        // Lines count at or above here as well, while the equip check above uses
                        // equality for lines.
                        if (isRod || isReel || isLine)          //realLevel Rod와 라인일경우에만 님 상위 내거 이상만 가능하도록 구현함.
                        {
                            isMatch = iCurrItemNo >= iTargetItemNo ? true : false;
                        }
                        else
                        {
                            isMatch = iCurrItemNo == iTargetItemNo ? true : false;
                        }

                        if (D.L) Debug.Log("isRod : " + isRod);
                        if (D.L) Debug.Log("isLure : " + isLure);
                        if (D.L) Debug.Log("isLine : " + isLine);
                        if (D.L) Debug.Log("isItem : " + isItem);

                        if (isItem)
                        {
                            if (questTarget == itemId || isMatch)
                            {
                                if (D.L) Debug.LogWarning(cQuest.m_data.m_strID + ": " + questTarget + ", " + itemId);
                                if (D.L) Debug.LogWarning("iCurrItemNo , iTargetItemNo : " + iCurrItemNo + " , " + iTargetItemNo);

                                int.TryParse(questParam, out targetParam);

                                targetParam = targetParam + 1;

                                cQuest.m_param.m_strParam = targetParam.ToString();
                            }
                        }
                    }
                    break;
            }
        }

        UpdateQuestCompleteData(questList);

        if (PopupShopV7Camera.Instance != null)
        {
            PopupShopV7Camera.Instance.UpdateDoingQuestList();
            PopupShopV7Camera.Instance.UpdateQuestMarkInShop();
        }
    }

    /// <summary>
    /// Adds one to the first contestenter/successjudge quest and stops there.
    /// </summary>
    public static void UpdateQuestContest()
    {
        string questCategory = null;
        string questPerform = null;

        string questParam = null;

        int targetParam = 0;

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        foreach (QuestDataAndParam cQuest in questList)
        {
            questCategory = cQuest.m_data.m_strCategory;
            questPerform = cQuest.m_data.m_strPerformCondition;
            questParam = cQuest.m_param.m_strParam;

            if (questCategory != "contestenter")
                continue;

            if (questPerform == "successjudge")
            {
                int.TryParse(questParam, out targetParam);

                targetParam = targetParam + 1;

                cQuest.m_param.m_strParam = targetParam.ToString();

                break;
            }
        }

        UpdateQuestCompleteData(questList);
    }

    /// <summary>
    /// Counts a catch for every in-progress "catch" quest on an accepted map, dispatching on
    /// category to a helper that returns the new counter. Nothing happens in battle mode or when
    /// QuestInfo does not exist. Unknown categories keep their counter because ok is set false.
    /// </summary>
    public static void UpdateQuestCatch()
    {
        if (InGameInfo.IsBattleMode)
        {
            if (D.L) Debug.Log("Ignore UpdateQuestCatch(battleMode)");
            return;
        }

        if (QuestInfo.Instance == null)
        {
            return;
        }

        List<QuestDataAndParam> list = QuestInfo.Instance.GetDoingQuestList();

        string category, performCondition, performMap;
        string newValue = null;
        bool ok = true;

        foreach (QuestDataAndParam cq in list)
        {
            category = cq.m_data.m_strCategory;
            performCondition = cq.m_data.m_strPerformCondition;
            performMap = cq.m_data.m_strMap;

            if (cq.CheckTargetAll(performMap) == false && string.Compare(performMap, MapInfo.currentMap.m_strID, true) != 0)
            {
                continue;
            }
            // ok is reset per quest so one unknown category does not block the next.
            ok = true;
            if (performCondition != "catch")
                continue;

            switch (category)
            {
                case "fishing":
                    newValue = UpdateQuestFishingCategory(cq);
                    break;
                case "fishsize":
                    newValue = UpdateQuestFishSizeCategory(cq);
                    break;
                case "stargradeover":
                case "stargradeunder":
                    newValue = UpdateQuestRarityCategory(cq);
                    break;
                case "meterinside":
                case "meteroutside":
                    newValue = UpdateQuestDistanceCategory(cq);
                    break;
                case "secondover":
                case "secondunder":
                    newValue = UpdateQuestTimeCategory(cq);
                    break;
                default:
                    ok = false;
                    break;
            }
            if (ok)
            {
                cq.m_param.m_strParam = newValue;
            }
        }
        UpdateQuestCompleteData(list);
    }

    /// <summary>
    /// Raises the counters of successjudge quests in the skill categories through
    /// UpdateQuestSkillsCategory. Battle mode or a missing QuestInfo skips everything.
    /// </summary>
    public static void UpdateQuestSkillSuccess()
    {
        if (InGameInfo.IsBattleMode)
        {
            if (D.L) Debug.Log("Ignore UpdateQuestSkillSuccess(battleMode)");
            return;
        }

        if (QuestInfo.Instance == null)
        {
            return;
        }
        List<QuestDataAndParam> list = QuestInfo.Instance.GetDoingQuestList();
        string category, performCondition, performMap;

        string newValue;

        foreach (QuestDataAndParam cq in list)
        {
            category = cq.m_data.m_strCategory;
            performCondition = cq.m_data.m_strPerformCondition;
            performMap = cq.m_data.m_strMap;

            if (cq.CheckTargetAll(performMap) == false && string.Compare(performMap, MapInfo.currentMap.m_strID, true) != 0)
            {
                continue;
            }

            if (performCondition != "successjudge")
                continue;

            switch (category)
            {
                case "consecutivespins":
                case "stungage":
                case "jerking":
                case "skills":
                    newValue = UpdateQuestSkillsCategory(cq);
                    cq.m_param.m_strParam = newValue;
                    break;
            }
        }

        UpdateQuestCompleteData(list);
    }

    /// <summary>
    /// Same as UpdateQuestSkillSuccess, but for inversesuccessjudge quests. stungage adds one when
    /// no stun was used, consecutivespins and skills add the same counts as for successjudge, and
    /// jerking adds nothing.
    /// </summary>
    public static void UpdateQuestSkillInvSuccess()
    {
        if (InGameInfo.IsBattleMode)
        {
            if (D.L) Debug.Log("Ignore UpdateQuestSkillInvSuccess(battleMode)");
            return;
        }

        if (QuestInfo.Instance == null)
        {
            return;
        }

        List<QuestDataAndParam> list = QuestInfo.Instance.GetDoingQuestList();
        string category, performCondition, performMap;

        string newValue;

        foreach (QuestDataAndParam cq in list)
        {
            category = cq.m_data.m_strCategory;
            performCondition = cq.m_data.m_strPerformCondition;
            performMap = cq.m_data.m_strMap;

            if (cq.CheckTargetAll(performMap) == false && string.Compare(performMap, MapInfo.currentMap.m_strID, true) != 0)
            {
                continue;
            }

            if (performCondition != "inversesuccessjudge")
                continue;

            switch (category)
            {
                case "consecutivespins":
                case "stungage":
                case "jerking":
                case "skills":
                    newValue = UpdateQuestSkillsCategory(cq);
                    cq.m_param.m_strParam = newValue;
                    break;
            }
        }

        UpdateQuestCompleteData(list);
    }


    /// <summary>
    /// friendinvite/successjudge quests go through UpdateQuestFriendInviteCategory; other
    /// conditions are skipped.
    /// </summary>
    public static void UpdateQuestFriendInvite()
    {
        string questCategory = null;
        string questPerform = null;

        string newValue = null;

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        foreach (QuestDataAndParam cQuest in questList)
        {
            questCategory = cQuest.m_data.m_strCategory;
            questPerform = cQuest.m_data.m_strPerformCondition;

            if (questCategory != "friendinvite")
                continue;

            switch (questPerform)
            {
                case "successjudge":
                    {
                        newValue = UpdateQuestFriendInviteCategory(cQuest);
                        cQuest.m_param.m_strParam = newValue;
                    }
                    break;
                default:
                    break;
            }
        }

        UpdateQuestCompleteData(questList);
    }

    /// <summary>
    /// Same dispatch for friendvisit/successjudge quests.
    /// </summary>
    public static void UpdateQuestFriendVisit()
    {
        string questCategory = null;
        string questPerform = null;

        string newValue = null;

        List<QuestDataAndParam> questList = QuestInfo.Instance.GetDoingQuestList();

        foreach (QuestDataAndParam cQuest in questList)
        {
            questCategory = cQuest.m_data.m_strCategory;
            questPerform = cQuest.m_data.m_strPerformCondition;
            
            if (questCategory != "friendvisit")
                continue;

            switch (questPerform)
            {
                case "successjudge":
                    {
                        newValue = UpdateQuestFriendVisitCategory(cQuest);
                        cQuest.m_param.m_strParam = newValue;
                    }
                    break;
                default:
                    break;
            }
        }

        UpdateQuestCompleteData(questList);
    }

    /// <summary>
    /// True when the gacha key item matches the quest's perform condition; any other key or
    /// condition gives false.
    /// </summary>
    public static bool CheckGachaQuestBox(QuestDataAndParam qp, string strKeyID)
    {
        switch (strKeyID)
        {
            case "Ie_0001_01":  //열쇠가챠
                {
                    if (qp.m_data.m_strPerformCondition == "gachakey")
                        return true;
                }
                break;
            case "Ie_0002_01":  //비기너가챠
                {
                    if (qp.m_data.m_strPerformCondition == "gachagold")
                        return true;
                }
                break;
            case "Ie_0003_01":  //유료가챠
                {
                    if (qp.m_data.m_strPerformCondition == "gachacash")
                        return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Every gacha quest whose condition matches the key advances by one. There is no break, so
    /// several quests can move on one draw.
    /// </summary>
    public static void UpdateQuestGacha(string strGachaKey)
    {
        string category = null;
        string performCondition = null;

        string performTarget = null;
        string strParam = null;

        int iTarget = 0;

        List<QuestDataAndParam> list = QuestInfo.Instance.GetDoingQuestList();

        bool isGacha = false;

        foreach (QuestDataAndParam cq in list)
        {
            category = cq.m_data.m_strCategory;
            performCondition = cq.m_data.m_strPerformCondition;

            performTarget = cq.m_data.m_strPerformTarget;

            if (category != "gacha")
            {
                continue;
            }

            isGacha = CheckGachaQuestBox(cq, strGachaKey);

            if (isGacha)
            {
                strParam = cq.m_param.m_strParam;
                int.TryParse(strParam, out iTarget);
                iTarget++;
                cq.m_param.m_strParam = iTarget.ToString();
            }

        }

        UpdateQuestCompleteData(list);
    }

    /// <summary>
    /// Counts only quests targeting all/none; any other target is logged and the counter is
    /// returned unchanged.
    /// </summary>
    private static string UpdateQuestFriendInviteCategory(QuestDataAndParam qp)
    {
        string strTarget = qp.m_data.m_strPerformTarget;
        string strParam = qp.m_param.m_strParam;
        int iParam = 0;

        int.TryParse(strParam, out iParam);

        if (CheckQuestTargetAll(strTarget))
        {
            iParam++;
        }
        else
        {
            if (D.L) Debug.LogError("FriendInvite target data error");
        }

        string strResult = iParam.ToString();
        if (D.L) Debug.Log("UpdateQuestFriendInviteCategory param : " + strResult);
        return strResult;
    }

    private static string UpdateQuestFriendVisitCategory(QuestDataAndParam qp)
    {
        string strTarget = qp.m_data.m_strPerformTarget;
        string strParam = qp.m_param.m_strParam;
        int iParam = 0;

        int.TryParse(strParam, out iParam);

        if (CheckQuestTargetAll(strTarget))
        {
            iParam++;
        }
        else
        {
            if (D.L) Debug.LogError("FriendEnter target data error");
        }

        string strResult = iParam.ToString();
        if (D.L) Debug.Log("UpdateQuestFriendEnterCategory param : " + strResult);
        return strResult;
    }

    /// <summary>
    /// Adds 1 for all/none, or when the target equals the current fish id, ignoring case.
    /// </summary>
    private static string UpdateQuestFishingCategory(QuestDataAndParam qp)
    {
        string strTarget = qp.m_data.m_strPerformTarget;
        string strParam = qp.m_param.m_strParam;
        int iParam = 0;

        int.TryParse(strParam, out iParam);

        if (CheckQuestTargetAll(strTarget))
        {
            iParam++;
        }
        else if (string.Compare(strTarget, TargetFishInfo.currentFish.m_strID, true) == 0)
        {
            iParam++;
        }
        else
        {
            if (D.L) Debug.Log("Not found condition. strTarget : " + strTarget + ", TargetFishInfo.currentFish.m_strID : " + TargetFishInfo.currentFish.m_strID);
        }

        string strResult = iParam.ToString();
        if (D.L) Debug.Log("UpdateQuestFishingCategory param : " + strResult);
        return strResult;
    }

    /// <summary>
    /// The target is a length, and a catch counts when the fish is at least that long; for example,
    /// target "30" with 31.2 counts. An unparsable target reads as 0, so every catch counts.
    /// </summary>
    private static string UpdateQuestFishSizeCategory(QuestDataAndParam qp)
    {
        string strTarget = qp.m_data.m_strPerformTarget;
        string strParam = qp.m_param.m_strParam;
        float fTarget = 0f;
        int iParam = 0;

        float.TryParse(strTarget, out fTarget);
        int.TryParse(strParam, out iParam);

        if (TargetFishInfo.m_fFishLength >= fTarget)
        {
            iParam++;
        }

        string strResult = iParam.ToString();
        if (D.L) Debug.Log("UpdateQuestFishSizeCategory param : " + strResult);
        return strResult;
    }

    /// <summary>
    /// The target is a star rating. "over" counts fish rated at or above it and "under" at or below
    /// it; for example, target 3 with rate 4 counts only for over.
    /// </summary>
    private static string UpdateQuestRarityCategory(QuestDataAndParam qp)
    {
        string category = qp.m_data.m_strCategory;

        string target = qp.m_data.m_strPerformTarget;
        string param = qp.m_param.m_strParam;
        int iParam = 0;
        int iTarget = 0;

        int.TryParse(param, out iParam);
        int.TryParse(target, out iTarget);

        switch (category)
        {
            case "stargradeover":
                if (iTarget <= TargetFishInfo.currentFish.m_iRareRate)
                {
                    iParam++;
                }
                break;
            case "stargradeunder":
                if (iTarget >= TargetFishInfo.currentFish.m_iRareRate)
                {
                    iParam++;
                }
                break;
        }

        string strResult = iParam.ToString();
        if (D.L) Debug.Log("UpdateQuestRarityCategory param : " + strResult);
        return strResult;
    }

    /// <summary>
    /// The fish filter sits in PerformTarget and the distance threshold in PerformParam. "outside"
    /// counts when the maximum virtual distance reached is at least the threshold, "inside" when it
    /// is at most. A specific fish id is compared case-sensitively here.
    /// </summary>
    private static string UpdateQuestDistanceCategory(QuestDataAndParam qp)
    {
        string category = qp.m_data.m_strCategory;
        string target = qp.m_data.m_strPerformTarget;

        string targetParam = qp.m_data.m_strPerformParam;
        string strParam = qp.m_param.m_strParam;

        int iParam = 0;
        int iTargetParam = 0;

        int.TryParse(strParam, out iParam);
        int.TryParse(targetParam, out iTargetParam);

        switch (category)
        {
            case "meteroutside":
                {
                    if (CheckQuestTargetAll(target))
                    {
                        if (iTargetParam <= TargetFishInfo.m_fMaxVirtualDist)
                        {
                            iParam++;
                        }
                    }
                    else if (target == TargetFishInfo.currentFish.m_strID && iTargetParam <= TargetFishInfo.m_fMaxVirtualDist )
                        iParam++;
                }
                break;
            case "meterinside":
                {
                    if (CheckQuestTargetAll(target))
                    {
                        if (iTargetParam >= TargetFishInfo.m_fMaxVirtualDist)
                        {
                            iParam++;
                        }
                    }
                    else if (target == TargetFishInfo.currentFish.m_strID && iTargetParam >= TargetFishInfo.m_fMaxVirtualDist )
                        iParam++;
                }
                break;
        }

        string strResult = iParam.ToString();

        if (D.L) Debug.Log("UpdateQuestDistanceCategory targetParam : " + iTargetParam + ", param : " + strResult + ", TargetFishInfo.m_fMaxVirtualDist : " + TargetFishInfo.m_fMaxVirtualDist);

        return strResult;
    }

    /// <summary>
    /// Same shape as the distance check, comparing the fish's run time with the threshold: "over"
    /// needs at least, "under" at most.
    /// </summary>
    private static string UpdateQuestTimeCategory(QuestDataAndParam qp)
    {
        string category = qp.m_data.m_strCategory;
        string target = qp.m_data.m_strPerformTarget;

        string targetParam = qp.m_data.m_strPerformParam;
        string strParam = qp.m_param.m_strParam;

        int iParam = 0;
        int iTargetParam = 0;

        int.TryParse(strParam, out iParam);
        int.TryParse(targetParam, out iTargetParam);

        switch (category)
        {
            case "secondover":
                if (CheckQuestTargetAll(target))
                {
                    if (iTargetParam <= TargetFishInfo.m_fRunTime)
                    {
                        iParam++;
                    }
                }
                else if (target == TargetFishInfo.currentFish.m_strID && iTargetParam <= TargetFishInfo.m_fRunTime )
                    iParam++;
                break;
            case "secondunder":
                if (CheckQuestTargetAll(target))
                {
                    if (iTargetParam >= TargetFishInfo.m_fRunTime)
                    {
                        iParam++;
                    }
                }
                else if (target == TargetFishInfo.currentFish.m_strID && iTargetParam >= TargetFishInfo.m_fRunTime )
                    iParam++;
                break;
        }

        string strResult = iParam.ToString();
        if (D.L) Debug.Log("UpdateQuestTimeCategory param : " + strResult);
        return strResult;
    }

    /// <summary>
    /// Maps the spin combo targets 5, 9, 12, 14 and 15 to indexes 0 to 4 of
    /// QuestInfo.m_arrConsecutiveSpinsSuccess; any other value logs and falls back to 0.
    /// </summary>
    public static int GetSpinComboCheckIdx(int target)
    {
        switch (target)
        {
            case 5:
                return 0;
            case 9:
                return 1;
            case 12:
                return 2;
            case 14:
                return 3;
            case 15:
                return 4;
            default:
                if (D.L) Debug.LogError("Not found idx. target : " + target);
                return 0;
        }
    }
    
    /// <summary>
    /// Adds skill use counts from QuestInfo to the counter. The target is parsed as a number only
    /// for consecutivespins; for jerking and stungage it is a fish filter. For example, stun 2,
    /// jerk 3 and a "skills" counter of "10" return "15". Jerking counts only on successjudge;
    /// stungage adds the stun count on successjudge and one per fish with no stun on
    /// inversesuccessjudge.
    /// </summary>
    public static string UpdateQuestSkillsCategory(QuestDataAndParam qp)
    {
        string category = qp.m_data.m_strCategory;
        string condition = qp.m_data.m_strPerformCondition;
        string target = qp.m_data.m_strPerformTarget;
        string targetParam = qp.m_data.m_strPerformParam;

        string strParam = qp.m_param.m_strParam;

        int iParam = 0;
        int iTargetParam = 0;

        int.TryParse(strParam, out iParam);
        int.TryParse(target, out iTargetParam);

        int iStunCount = QuestInfo.m_iUseStunCount;
        int iJerkingCount = QuestInfo.m_iUseJerkingCount;
        int iQuestCount = (iStunCount + iJerkingCount);

        int idx = 0;

        switch (category)
        {
            case "consecutivespins":
                idx = GetSpinComboCheckIdx(iTargetParam);
                // Adds the success count stored for this combo length.
                iParam += QuestInfo.m_arrConsecutiveSpinsSuccess[idx];
                break;
            case "skills":
                iParam += iQuestCount;
                break;
            case "jerking":
                if (condition == "successjudge")
                {
                    if (CheckQuestTargetAll(target))
                    {
                        iParam += iJerkingCount;
                    }
                    else if (target == TargetFishInfo.currentFish.m_strID)
                        iParam += iJerkingCount;
                }
                break;
            case "stungage":
                {
                    if (condition == "successjudge")
                    {
                        if (CheckQuestTargetAll(target))
                        {
                            iParam += iStunCount;
                        }
                        else if (target == TargetFishInfo.currentFish.m_strID)
                            iParam += iStunCount;
                    }
                    else if (condition == "inversesuccessjudge")
                    {
                        if (CheckQuestTargetAll(target))
                        {
                            if(iStunCount < 1)
                                iParam++;
                        }
                        else if (target == TargetFishInfo.currentFish.m_strID )
                            if (iStunCount < 1)
                                iParam++;
                    }
                }
                break;
        }

        string strResult = iParam.ToString();
        if (D.L) Debug.Log("UpdateQuestSkillsCategory param : " + strResult);
        return strResult;
    }

    /// <summary>
    /// Keeps the first entry for each Key and removes later ones in six lists: achievements, items,
    /// map missions, records and tickets from the profile, and new-item entries from the play data.
    /// For example, keys [a,b,a,a] become [a,b]. The inner index advances only when nothing was
    /// removed, because RemoveAt shifts the next entry into j.
    /// </summary>
    private void RemoveDuplicateData()
    {
        ///--- 업적 제거
        string type = "FishingAchievement";
        var listAchievement = m_FishingUserInfo.m_listAchievement;
        for (int i = 0; i < listAchievement.Count; ++i)
        {
            for (int j = i + 1; j < listAchievement.Count; )
            {
                if (listAchievement.At(i).Key != listAchievement.At(j).Key)
                {
                    ++j;
                    continue;
                }
                if (D.L) Debug.LogWarning("DuplicateData exists: type=" + type + ", key=" + listAchievement.At(i).Key);
                listAchievement.RemoveAt(j);
            }
        }
        ///--- 아이템 제거
        type = "FishingItem";
        var listItem = m_FishingUserInfo.m_listItem;
        for (int i = 0; i < listItem.Count; ++i)
        {
            for (int j = i + 1; j < listItem.Count; )
            {
                if (listItem.At(i).Key != listItem.At(j).Key)
                {
                    ++j;
                    continue;
                }
                if (D.L) Debug.LogWarning("DuplicateData exists: type=" + type + ", key=" + listItem.At(i).Key);
                listItem.RemoveAt(j);
            }
        }
        ///--- 맵 미션 제거
        type = "FishingMapMission";
        var listMapMission = Instance.m_FishingUserInfo.m_listMapMission;
        for (int i = 0; i < listMapMission.Count; ++i)
        {
            for (int j = i + 1; j < listMapMission.Count; )
            {
                if (listMapMission.At(i).Key != listMapMission.At(j).Key)
                {
                    ++j;
                    continue;
                }
                if (D.L) Debug.LogWarning("DuplicateData exists: type=" + type + ", key=" + listMapMission.At(i).Key);
                listMapMission.RemoveAt(j);
            }
        }
        ///--- 낚시위치 기록 제거
        type = "FishingRecord";
        var listRecord = Instance.m_FishingUserInfo.m_listRecord;
        for (int i = 0; i < listRecord.Count; ++i)
        {
            for (int j = i + 1; j < listRecord.Count; )
            {
                if (listRecord.At(i).Key != listRecord.At(j).Key)
                {
                    ++j;
                    continue;
                }
                if (D.L) Debug.LogWarning("DuplicateData exists: type=" + type + ", key=" + listRecord.At(i).Key);
                listRecord.RemoveAt(j);
            }
        }
        ///--- 기타 원기옥 제거
        {
            var listTicket = Instance.m_FishingUserInfo.m_listTicket;
            for (int i = 0; i < listTicket.Count; ++i)
            {
                for (int j = i + 1; j < listTicket.Count; )
                {
                    if (listTicket.At(i).Key != listTicket.At(j).Key)
                    {
                        ++j;
                        continue;
                    }
                    if (D.L) Debug.LogWarning("DuplicateData exists: type=TICKET, key=" + listTicket.At(i).Key);
                    listTicket.RemoveAt(j);
                }
            }
            var listItem2 = m_FishingPlayData.m_listNewItem;
            for (int i = 0; i < listItem2.Count; ++i)
            {
                for (int j = i + 1; j < listItem2.Count; )
                {
                    if (listItem2.At(i).Key != listItem2.At(j).Key)
                    {
                        ++j;
                        continue;
                    }
                    if (D.L) Debug.LogWarning("DuplicateData exists: type=NEWITEM, key=" + listItem2.At(i).Key);
                    listItem2.RemoveAt(j);
                }
            }
        }
    }
    
    /// <summary>
    /// Resets the in-memory state and returns to the first scene; save files stay on disk.
    /// </summary>
    public void AccessViolation()
    {
        Clear();

        UnityScene.GoFirst();
    }

	/// <summary>
	/// Resets the account ids, replaces profile and play data with empty objects, clears the friend
	/// state, puts every tutorial phase and sub-step back to the start and sets FirstLogin. The
	/// energy timer fields and ListContest are not reset.
	/// </summary>
	private void Clear()
	{
		HubUID = 0;
		HubID = null;
		UserUID = 0;

		IsMailExists = false;
		IsShowHelpUpgrade = false;

		ListLevelUpReward = null;

		LastLoginRes = null;

		m_FishingUserInfo = new FishingUserInfo();
		m_FishingUserInfo.SetCrypt();

		m_FishingPlayData = new FishingPlayData();
		m_FishingPlayData.SetCrypt();

		// 서버 물량 보내는 것을 위해 friend의 storage가 PlayerLocal 생성 전에 호출되어야 함.
		ClearFriend();

        // 게임튜토리얼 다시하기 세팅
        eCurrInGameTutorial = InGameTutorialV2.InGameCasting;

        // 튜토리얼 캐스팅 세팅
        eCurrInGameCastingTut = InGameCastingTutorial.Summary;

        // 튜토리얼 릴링 세팅
        eCurrInGameReelingTut = InGameReelingTutorial.Summary;

        // 튜토리얼 장비강화 세팅
        eCurrInGameEquipTut = InGameEquipTutorial.EnterShop;

        // 튜토리얼 저킹 세팅
        eCurrInGameJerkingTut = InGameJerkingTutorial.Start;

        // 튜토리얼 과부하 세팅
        eCurrInGamePowerZoneTut = InGamePowerZoneTutorial.Start;

        // 튜토리얼 기절 세팅
        eCurrInGameStunTut = InGameStunTutorial.Introduce;

        FirstLogin = true;
	}

    // 튜토리얼 파해치기용 게임리셋 방법 (계정연결 해제는 하지 않음)
    public void GameReset()
    {
        //유저의 코인, 장비, 물고기 기록, 튜토리얼기록, 컬렉션을 리셋
        //계정연결은 해제되지 않고 유저uid는 유효함.

        try
        {
            // Deletes the whole account folder and recreates it empty, then deletes clientuid.txt
            // at the data root and calls PhpManager.Instance.LoadClientUID. A failure stops the
            // rest of this block; for example, a missing folder makes Directory.Delete throw
            // before clientuid.txt is touched.
            string dstPath = MakeSaveDir();
            System.IO.Directory.Delete(dstPath, true);
            System.IO.Directory.CreateDirectory(dstPath);
            dstPath = Application.persistentDataPath + "/clientuid.txt";
            System.IO.File.Delete(dstPath);
            PhpManager.Instance.LoadClientUID();
        }
        catch (Exception ex)
        {
            if (D.L) Debug.LogError("DelegateResGTP: copy fail, e = " + ex.Message);
        }

        {
            /// VC 민감 업적 제거
            try
            {
                // Deletes achieve_etc.txt on its own, so it goes even when the block above stopped
                // early. After a successful folder reset the file is already gone.
                string path = MakeSaveDir();
                System.IO.File.Delete(path + "/achieve_etc.txt");
            }
            catch (System.Exception e)
            {
                if (D.L) Debug.LogWarning(e.Message);
            }
        }


        // Clear zeroes HubUID, HubID and UserUID too, so _Save does nothing until they are set
        // again.
        Clear();    //계정정보를 Clear함. 하지만 UserUID는 로보에 튕김같은것을 대비하여 그대로 둠
    }


    /// <summary>
    /// A map is locked when its required level is above the player's and its id has no first-enter
    /// or event entry. Rods, reels, lures, lines and etc items are locked when their level is above
    /// the player's and the id does have such an entry. Ids matching none of these checks are never
    /// locked. For example, a map needing level 10 with the player at level 8 and no entry gives
    /// true.
    /// </summary>
    public bool IsLock(string id)
    {
        if (GameData.IsMap(id))
        {
            MapData data = GameData.GetMap(id);
            if (data.m_iRequiresLevel > Data.m_iLevel)
            {
                if (GetFirstEnter(id) == null)
                {
                    return true;
                }
            }
        }
        else if (GameData.IsRod(id))
        {
            ItemRodData data = GameData.GetItemRod(id);
            if (data.m_iLevel > Data.m_iLevel)
            {
                if (GetFirstEnter(id) != null)
                {
                    return true;
                }
            }
        }
        else if (GameData.IsReel(id))
        {
            ItemReelData data = GameData.GetItemReel(id);
            if (data.m_iLevel > Data.m_iLevel)
            {
                if (GetFirstEnter(id) != null)
                {
                    return true;
                }
            }
        }
        else if (GameData.IsLure(id))
        {
            ItemBaitData data = GameData.GetItemLure(id);
            if (data.m_iLevel > Data.m_iLevel)
            {
                if (GetFirstEnter(id) != null)
                {
                    return true;
                }
            }
        }
        else if (GameData.IsLine(id))
        {
            ItemLineData data = GameData.GetItemLine(id);
            if (data.m_iLevel > Data.m_iLevel)
            {
                if (GetFirstEnter(id) != null)
                {
                    return true;
                }
            }
        }
        // 부스터에 대한 잠금 표시 없음
        else if (GameData.IsEtc(id))
        {
            ItemEtcData data = GameData.GetItemEtc(id);
            if (data.m_iLevel > Data.m_iLevel)
            {
                if (GetFirstEnter(id) != null)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A map is shown when the player's level meets it or its id is in the event-complete list. It
    /// is new when shown but not yet in the first-enter list. Unknown maps give false.
    /// </summary>
    public bool IsNewMap(string strMapID)
    {
        MapData mapdata = GameData.GetMap(strMapID);
        if (mapdata == null)
            return false;

        bool is_show = false;

        if (mapdata.m_iRequiresLevel <= Data.m_iLevel)
        {
            is_show = true;
        }
        else
        {
            foreach (FishingKeyValue item in Data.m_listEventComplete)
            {
                if (item.m_strID != strMapID)
                    continue;
                is_show = true;
                break;
            }
        }

        if (is_show == true)
        {
            foreach (FishingKeyValue firstenter in Data.m_listFirstEnter)
            {
                if (firstenter.m_strID != strMapID)
                    continue;
                return false;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// ChangeNEWItem 연출용 - 업그레이드 버전 자동 찾기
    /// </summary>
    /// <returns>null 이면 없음</returns>
    public ItemRodData GetNextRod()
    {
        // Next rod after the equipped one; null when that slot names no owned item.
        FishingItem item = GetItem(Data.m_equipment.m_nRodUID);
        if (item == null)
        {
            if (D.L) Debug.LogError("GetNextRod fail: item is not exists, item_id=" + Data.m_equipment.m_nRodUID);
            return null;
        }
        return GetNextRod(item.m_strItemID);
    }

    /// <summary>
    /// Reads the four digits after "Ro_" and tries "Ro_NNNN_01" for each following number, until
    /// GameData no longer knows an id. For example, "Ro_0003_02" tries Ro_0004_01, then Ro_0005_01
    /// and so on. A too-short or non-numeric id throws inside and gives null.
    /// </summary>
    public static ItemRodData GetNextRod(string rod_id)
    {
        try
        {
            string str = rod_id;
            string v = str.Substring(3, 4);
            int iv = int.Parse(v);

            for (; ; )
            {
                ++iv;

                string item_id = string.Format("Ro_{0:0000}_01", iv);

                // data not exists
                if (GameData.IsRod(item_id) == false)
                {
                    break;
                }

                ItemRodData data = GameData.GetItemRod(item_id);

                // A rod with a negative shop order is passed over and the next number is tried.
                if (data.m_iShopOrder < 0)
                    continue;

                // found next item
                return data;
            }
        }
        catch (Exception ex)
        {
            if (D.L) Debug.LogError("GetNextRod fail: rod_id=" + rod_id + ", e=" + ex.Message);
        }

        return null;
    }

    // bait version
    public ItemBaitData[] GetNextLure()
    {
        // Upgrade candidates for the equipped lure; an empty array when the slot names no owned
        // item.
        FishingItem item = GetItem(Data.m_equipment.m_nLureUID);
        if (item == null)
        {
            if (D.L) Debug.LogError("GetNextLure fail: item is not exists, item_id=" + Data.m_equipment.m_nLureUID);
            return new ItemBaitData[0];
        }
        return GetNextLure(item.m_strItemID);
    }

    // bait version
    public static ItemBaitData[] GetNextLure(string lure_id)
    {
        // Runs two searches that share a budget of 500 steps, counted in both loops. The first
        // finds the next grade 1 lure and the second the next grade 3 one, each skipping entries
        // with a negative shop order. The result holds zero to two entries, grade 1 first.
        int watchdog = 0;
        List<ItemBaitData> itemList = new List<ItemBaitData>();

        #region 일반 업그레이드
        try
        {
            string str = lure_id;

            string v0 = str.Substring(3, 4);
            string v1 = str.Substring(8, 2);
            int iv0 = int.Parse(v0);
            int iv1 = int.Parse(v1);

            bool is_end = false;

            // Walks the variants of the current series starting from the current one itself, so
            // the current id can be returned. Later series start from variant 01, and the walk
            // stops when a series' first variant is unknown. For example, "Ba_0002_03" checks
            // Ba_0002_03, Ba_0002_04 and onward, then Ba_0003_01.
            for (int iv0_i = iv0; is_end == false; iv0_i++)
            {
                // abort
                if (++watchdog > 500)
                {
                    // Ends the search once 500 steps across both passes are used. The inner loop's
                    // check only leaves that loop, and the outer loop then stops on its own check.
                    if (D.L) Debug.LogError("limit");
                    break;
                }

                string item_id = string.Format("Ba_{0:0000}_01", iv0_i);

                // data not exists
                if (GameData.IsLure(item_id) == false)
                {
                    break;
                }

                for (int iv1_i = iv1; ; ++iv1_i)
                {
                    // abort
                    if (++watchdog > 500)
                    {
                        if (D.L) Debug.LogError("limit");
                        break;
                    }

                    item_id = string.Format("Ba_{0:0000}_{1:00}", iv0_i, iv1_i);

                    // data not exists
                    if (GameData.IsLure(item_id) == false)
                    {
                        break;
                    }

                    ItemBaitData data = GameData.GetItemLure(item_id);

                    if (data.m_iShopOrder < 0)
                        continue;

                    // limit to common grade
                    if (data.m_iGrade != 1)
                        continue;

                    // add more item
                    itemList.Add(data);
                    is_end = true;
                    break;
                }

                // After the first series, every later one starts from its first variant.
                iv1 = 1;
            }

        }
        catch (Exception ex)
        {
            if (D.L) Debug.LogError("GetNextLure #1(normal) fail: #1 lure_id=" + lure_id + ", e=" + ex.Message);
        }
        #endregion
        #region 고급 업그레이드
        // Parses the id again on its own, so a failure in the grade 1 search does not stop this
        // one; the watchdog count carries over.
        try
        {
            string str = lure_id;
            string v0 = str.Substring(3, 4);
            string v1 = str.Substring(8, 2);
            int iv0 = int.Parse(v0);
            int iv1 = int.Parse(v1);
            bool is_end = false;

            for (int iv0_i = iv0; is_end == false; iv0_i++)
            {
                // abort
                if (++watchdog > 500)
                {
                    if (D.L) Debug.LogError("limit");
                    break;
                }

                string item_id = string.Format("Ba_{0:0000}_01", iv0_i);

                // data not exists
                if (GameData.IsLure(item_id) == false)
                {
                    break;
                }

                for (int iv1_i = iv1; ; ++iv1_i)
                {
                    // abort
                    if (++watchdog > 500)
                    {
                        if (D.L) Debug.LogError("limit");
                        break;
                    }

                    item_id = string.Format("Ba_{0:0000}_{1:00}", iv0_i, iv1_i);

                    // data not exists
                    if (GameData.IsLure(item_id) == false)
                    {
                        break;
                    }

                    ItemBaitData data = GameData.GetItemLure(item_id);

                    if (data.m_iShopOrder < 0)
                        continue;

                    // limit to named grade
                    if (data.m_iGrade != 3)
                        continue;

                    // add more item
                    itemList.Add(data);
                    is_end = true;
                    break;
                }

                iv1 = 1;
            }


        }
        catch (Exception ex)
        {
            if (D.L) Debug.LogError("GetNextLure #2(named) fail: lure_id=" + lure_id + ", e=" + ex.Message);

        }
        #endregion

        return itemList.ToArray();
    }


    // line version
    public ItemLineData[] GetNextLine()
    {
        // Upgrade candidates for the equipped line; an empty array when the slot names no owned
        // item.
        FishingItem item = GetItem(Data.m_equipment.m_nLineUID);
        if (item == null)
        {
            if (D.L) Debug.LogError("GetNextLine fail: item is not exists, item_id=" + Data.m_equipment.m_nLineUID);
            return new ItemLineData[0];
        }
        return GetNextLine(item.m_strItemID);
    }

    // line version
    public static ItemLineData[] GetNextLine(string line_id)
    {
        // Same two-pass search as GetNextLure over "Li_" ids, looking for the next grade 1 line
        // and then the next grade 3 line within the shared 500-step budget.
        int watchdog = 0;
        List<ItemLineData> itemList = new List<ItemLineData>();

        #region 일반 업그레이드
        try
        {
            string str = line_id;
            string v0 = str.Substring(3, 4);
            string v1 = str.Substring(8, 2);
            int iv0 = int.Parse(v0);
            int iv1 = int.Parse(v1);
            bool is_end = false;

            for (int iv0_i = iv0; is_end == false; iv0_i++)
            {
                // abort
                if (++watchdog > 500)
                {
                    if (D.L) Debug.LogError("limit");
                    break;
                }

                string item_id = string.Format("Li_{0:0000}_01", iv0_i);

                // data not exists
                if (GameData.IsLine(item_id) == false)
                {
                    break;
                }

                for (int iv1_i = iv1; ; ++iv1_i)
                {
                    // abort
                    if (++watchdog > 500)
                    {
                        if (D.L) Debug.LogError("limit");
                        break;
                    }

                    item_id = string.Format("Li_{0:0000}_{1:00}", iv0_i, iv1_i);

                    // data not exists
                    if (GameData.IsLine(item_id) == false)
                    {
                        break;
                    }

                    ItemLineData data = GameData.GetItemLine(item_id);

                    if (data.m_iShopOrder < 0)
                        continue;

                    // limit to common grade
                    if (data.m_iGrade != 1)
                        continue;

                    // Add More Item
                    itemList.Add(data);
                    is_end = true;
                    break;
                }

                // Later series start at variant 01.
                iv1 = 1;
            }
        }
        catch (Exception ex)
        {
            if (D.L) Debug.LogError("GetNextLine #1(normal) fail: #1 line_id=" + line_id + ", e=" + ex.Message);
        }
        #endregion

        #region 고급 업그레이드
        // Second pass for grade 3 lines, parsed anew and using the shared watchdog count.
        try
        {
            string str = line_id;
            string v0 = str.Substring(3, 4);
            string v1 = str.Substring(8, 2);
            int iv0 = int.Parse(v0);
            int iv1 = int.Parse(v1);
            bool is_end = false;

            for (int iv0_i = iv0; is_end == false; iv0_i++)
            {
                // abort
                if (++watchdog > 500)
                {
                    if (D.L) Debug.LogError("limit");
                    break;
                }

                string item_id = string.Format("Li_{0:0000}_01", iv0_i);

                // data not exists
                if (GameData.IsLine(item_id) == false)
                {
                    break;
                }

                for (int iv1_i = iv1; ; ++iv1_i)
                {
                    // abort
                    if (++watchdog > 500)
                    {
                        if (D.L) Debug.LogError("limit");
                        break;
                    }

                    item_id = string.Format("Li_{0:0000}_{1:00}", iv0_i, iv1_i);

                    // data not exists
                    if (GameData.IsLine(item_id) == false)
                    {
                        break;
                    }

                    ItemLineData data = GameData.GetItemLine(item_id);

                    if (data.m_iShopOrder < 0)
                        continue;

                    // limit to named
                    if (data.m_iGrade != 3)
                        continue;

                    // Add More Item
                    itemList.Add(data);
                    is_end = true;
                    break;
                }

                iv1 = 1;
            }
        }
        catch (Exception ex)
        {
            if (D.L) Debug.LogError("GetNextLine #2(named) fail: line_id=" + line_id + ", e=" + ex.Message);
        }
        #endregion

        return itemList.ToArray();
    }
}
