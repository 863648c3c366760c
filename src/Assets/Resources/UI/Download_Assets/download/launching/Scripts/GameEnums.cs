/// <summary>
/// Declares the game's enumerations of states, sound effect ids, UI modes and item categories. Many
/// start with an Invalid or None member set to -1, so the first real member is 0. Several end with
/// a MAX, Max or Total member whose value equals the number of members before it. A few define
/// alias members that share another member's value. Members without explicit values are numbered in
/// declaration order, so inserting or reordering members shifts every later value.
/// </summary>
public enum AQUA_EFFECT_SOUND
{
    /// <summary>
    /// Because Invalid is -1, TouchFish starts at 0 and EFFECT_SOUND_MAX equals 4, the number of
    /// sounds.
    /// </summary>
    Invalid = -1,
    TouchFish,
    MoveFish,
    ResultMark,
    FishStruggling,
    EFFECT_SOUND_MAX,
}

public enum AquaShopUIType
{
    Invalid = -1,
    Buy,
    SoldOut,
    /// <summary>
    /// None and Invalid are both -1, and Initialize and Buy are both 0, so each pair compares equal
    /// and a switch cannot hold cases for both names.
    /// </summary>
    None = Invalid,
    Initialize = Buy,
}

public enum AquaV2ListItemType
{
    MyList,
    Shop,
}

public enum BUFF_FLASH_STATE
{
    Idle,
    FlashStart,
    FlashEnd,
}

public enum BUY_IN_APP_TYPE
{
    None = -1,
    UpgradeEquip,
    BuyEquip,
    BuyLine,
    BuyLure,
}

public enum Box
{
    /// <summary>
    /// Unlike most enums here, Invalid has no explicit value and is 0, which makes it the default
    /// of an uninitialized Box.
    /// </summary>
    Invalid,
    None,
    Shop,
    MyKit,
}

public enum CASTING_RESUME_STATE
{
    Invalid = -1,
    ResumeShow,
    ResumeCasting,
}

public enum CASTING_STATE
{
    Invalid = -1,
    Init,
    Ready,
    Show,
    Hide,
    Pause,
    Resume,
    Casting,
}

public enum CAST_POINT_STATE
{
    InvalidState = -1,
    Idle,
    Visible,
    BackAndForth,
    FadeAway,
    FadeAwayAnimate,
    Max,
}

public enum COUNTING_STATE
{
    Idle,
    StartCounting,
    Counting,
    EndCounting,
}

public enum CREDIT_STATE
{
    Invalid = -1,
    Idle,
    Ready,
    Casting,
    Waiting,
    Hooking,
    Braking,
    Fighting,
    Landing,
    Ending,
}

public enum CREDIT_UI_STATE
{
    InvalidState = -1,
    Idle,
    Scroll,
    LastCredit,
    WhiteOut,
    Ending,
}

public enum Category
{
    Hit,
    Rod,
    Reel,
    Lure,
    Line,
    Etc,
    /// <summary>
    /// All is 6 and is followed by Aim (7) and Package (8), so All is not the highest value.
    /// </summary>
    All,
    Aim,
    Package,
}

public enum CropAnchor
{
    Left,
    Right,
    Center,
    Top,
    Bottom,
}

public enum DAY_NIGHT_CYCLE
{
    Invalid = -1,
    StartDayTime,
    DayTime,
    StartDayToSunset,
    DayToSunset,
    StartSunsetTime,
    SunsetTime,
    StartSunsetToNight,
    SunsetToNight,
    StartNightTime,
    NightTime,
    StartNightToNextDay,
    NightToNextDay,
    /// <summary>
    /// Each phase has a Start member followed by its ongoing member, from StartDayTime 0 through
    /// NightToNextDay 11, which makes Max 12.
    /// </summary>
    Max,
}

public enum DescAlignment
{
    Left,
    Right,
    Center,
}

public enum DialogInputType
{
    None,
    Auto,
    BlackScreen,
    OtherObject,
    ScreenAndSkipBtn,
    ObjectAndSkipBtn,
}

public enum DialogType
{
    Long,
    Short,
    Warning,
    Infomation,
}

public enum EQUIP_UI_EVENT
{
    TapShop,
    TapKeys,
    TapLure,
    TapLine,
    TapRod,
    TapReel,
    TapMission,
    TapQuest,
    TapBooster1,
    TapBooster2,
    TapBooster3,
    /// <summary>
    /// TapEquipInfo aliases TapShop, both 0, so Enum.ToString on that value may return either name.
    /// </summary>
    TapEquipInfo = TapShop,
}

public enum EQUIP_UI_STATE
{
    Idle,
    BringIn,
    Dismiss,
    Hide,
    HideAfterDismiss,
}

public enum FB_SETTING
{
    /// <summary>
    /// NONE_SETTING is -1, so an unset value stays apart from the 0 and 1 of the two real settings.
    /// </summary>
    NONE_SETTING = -1,
    NO_USE_FEED,
    USE_FEED,
}

public enum FIGHTING_CYCLE_STATE
{
    Invalid = -1,
    Fighting1StepCycle,
    Fighting2StepCycle,
    Fighting3StepCycle,
    GroggyCycle,
    TempGroggyCycle,
    StunCycle,
    JerkingFail1Cycle,
    JerkingFail2Cycle,
    RunAwayCycle,
    DirectionalJumpCycle,
}

public enum FIGHTING_MSG
{
    OverTensionGage,
    ReelingCombo01,
    ReelingCombo02,
    ReelingCombo03,
    ReelingCombo04,
    ReelingCombo05,
    LongRun,
    LongRun2,
    LongRun3,
    LongRun4,
    GrabOK,
    JustMissedOne,
    Groggy,
    RotatationCombo,
    /// <summary>
    /// MSG_MAX is 14, the count of messages before it.
    /// </summary>
    MSG_MAX,
}

public enum FIREWORKS_STATE
{
    Invalid = -1,
    Idle,
    Start,
    Play,
    Stop,
}

public enum FISHING_INFO_STATE
{
    Idle,
    BringIn,
    Dismiss,
    ScaleDown,
}

public enum FISHING_STATE
{
    /// <summary>
    /// Values run from Init 0 to Retry 19, with each Tut state numbered just before its normal
    /// counterpart, for example TutReady 2 and Ready 3.
    /// </summary>
    Init,
    FirstReady,
    TutReady,
    Ready,
    Casting,
    TutWaiting,
    Waiting,
    Loading,
    Hooking,
    TutBraking,
    Braking,
    TutFighting,
    Fighting,
    TutLanding,
    Landing,
    PostLanding,
    LineBreaking,
    LineBreakingNoti,
    LooseTension,
    Retry,
}

public enum FISH_ANI_TYPE
{
    Swim,
    Jump,
    Splash,
    Struggling,
    MAX,
}

public enum FISH_DIR
{
    Right,
    Left,
}

public enum FISH_ROTATE
{
    InvalidState = -1,
    Go,
    Big_turn,
    Short_turn,
    U_turn_pre,
    U_turn,
    /// <summary>
    /// max is 5, counting Go through U_turn and excluding InvalidState.
    /// </summary>
    max,
}

public enum FISH_SPEED
{
    InvalidState = -1,
    Up,
    Down,
    Escape,
    Escape_post,
    max,
}

public enum FISH_STATE
{
    InvalidState = -1,
    Ready,
    Idle,
    BiteLure,
    RunAway,
    PreFighting,
    Fighting,
    PreJumping,
    Jumping,
    PostJumping,
    PreLanding,
    Struggling,
    Landing,
    Lifting,
    WhiteOut,
    Hanging,
    PostHanging,
    LineBreaking,
    Teasing,
    TeasingRecursive,
    TeasingPreJump,
    TeasingJump,
    TeasingPostJump,
    Retry,
    GiveUp,
    Flee,
    PostFlee,
}

public enum FISH_SWIM
{
    Small,
    Normal,
    Big,
    /// <summary>
    /// SLOW, NORMAL and FAST alias Small, Normal and Big (0, 1, 2), so each value has two names.
    /// </summary>
    SLOW = Small,
    NORMAL = Normal,
    FAST = Big,
}

public enum FISH_TYPE
{
    Angle,
    Middle,
    Long,
    Big,
}

public enum FriendUIState
{
    Invite,
    Add,
    Receive,
    /// <summary>
    /// Total is 3, the number of members before it.
    /// </summary>
    Total,
}

public enum GACHA_EFFECT_SOUND
{
    Invalid = -1,
    Turn,
    Open,
    ShakeBox,
    Shine,
    EFFECT_SOUND_MAX,
}

public enum GAME_MISSION_STATE
{
    Invalid = -1,
    Idle,
    Present,
    Success,
    Fail,
    Complete,
    Max,
}

public enum GachaBoxName
{
    Ticket,
    Gold,
    Cash,
}

/// <summary>
/// With no access modifier, GuideState is internal to its assembly, unlike the public enums around
/// it.
/// </summary>
enum GuideState
{
    LANDING_FISHISTAR,
    LANDING_FISHGRADE,
    LANDING_FISHPOINT,
    LANDING_FISHSELL,
    LANDING_FISHTANK,
    LANDING_FISHPLACE,
    LANDING_OUTRO,
    LANDING_GUIDEEND,
}

public enum INGAME_EFFECT_SOUND
{
    Invalid = -1,
    DecEnergy,
    HitGageSuccess,
    HitGageFail,
    NormalHit,
    SpecialBossHit,
    FightingFailBG,
    Nice,
    Perfect,
    Slash,
    TensionWarning,
    LandingFish001,
    FlashBang,
    Counting,
    OverTensionGage,
    TouchFish,
    BigNumber,
    UnderWater,
    Excellent01,
    Excellent02,
    Excellent03,
    Excellent04,
    Excellent05,
    Reeling,
    Firework,
    ResultMark,
    FishStamp,
    LureCasting,
    LureFallInto,
    RodCasting,
    Hooking,
    FishJump,
    FishDive,
    FishSplash,
    CameraZoomIn,
    LineSnapped,
    RodSound01,
    RodSound02,
    ReelReleasing,
    JerkOK,
    Thunder01,
    RecordStamp,
    LandingResult,
    AddAquarium,
    LandingResultBig,
    FishStruggling,
    CountLength,
    TextEffect01,
    TextEffect03,
    /// <summary>
    /// EFFECT_SOUND_MAX is 48, counting DecEnergy (0) through TextEffect03 (47).
    /// </summary>
    EFFECT_SOUND_MAX,
}

public enum INGAME_MODE
{
    Normal,
    Contest,
    Battle,
}

public enum INPUT_DRAG_STATE
{
    Invalid = -1,
    Begin,
    Dragging,
    Judge,
    End,
}

public enum INTRO_EFFECT_SOUND
{
    Invalid = -1,
    Reeling,
    Impact,
    Fighting,
    LureCasting,
    LureFallInto,
    RodCasting,
    Hooking,
    FishJump,
    RodSound01,
    /// <summary>
    /// EFFECT_SOUND_MAX is 9, counting Reeling through RodSound01.
    /// </summary>
    EFFECT_SOUND_MAX,
}
