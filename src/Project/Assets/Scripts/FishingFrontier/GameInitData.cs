/*
 * Holds the game's tuning values as static members grouped by phase. The groups cover fish
 * definitions and fighting states, casting, waiting, fighting, post-landing placement, in-game
 * camera and depth, missions and equipment limits. Many are const or static readonly, but the
 * lift, camera, flag and counter fields are plain statics that any code can overwrite, so they
 * also serve as shared state between phases. The only logic sits in a few properties: a fixed
 * default map ID, a free-version check using Unity's licence query, and two wrappers over private
 * static values.
 */
using UnityEngine;

public class FishDefData
{

    /// <summary>
    /// Invalid is -1, and the other values run from 0 to 9 in declaration order.
    /// </summary>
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
    };

    public const float fRunAwayMinDist = 20f;
    public const float fRunAwayMaxDist = 1000f;
    public const float fMinHP = 0.01f;
    public const float fMaxHP = 4879909f;
    public const float fMinPower = 1f;
    public const float fMaxPower = 10f;
    public const float fRunAwayMinSpeed = 10f;
    public const float fRunAwayMaxSpeed = 200f;
    public const float fRunAwayFixSpeed = 50f;
    public const float fRunAwayMinTime = 1f;
    public const float fRunAwayMaxTime = 100f;
    /// <summary>
    /// Each of these four arrays has ten entries, the same count as the non-Invalid
    /// FIGHTING_CYCLE_STATE values.
    /// </summary>
    public static readonly float[] fReelingTensionConst = { 1.0f, 2.0f, 2.0f, 0.5f, 0.5f, 0.12f, 1.0f, 1.0f, 1.0f, 3.0f };
    public static readonly float[] fReelingDistConst = { 0.15f, 0.03f, 0.025f, 2.0f, 2.0f, 1.5f, 0.005f, 0.005f, 0.5f, 0.25f };
    public static readonly float[] fRealZoneReelingDistConst = { 0.75f, 0.50f, 0.50f, 0.765f, 0.765f, 0.765f, 0.25f, 0.25f, 0.75f, 0.75f };
    public static readonly float[] fReleasingDistConst = { 1.5f, 5.5f, 10.0f, 1.0f, 1.0f, 0.5f, 20.0f, 20.0f, 0.5f, 3.0f };
    public const float fSpeed = 5f;
    public const float fSuccessWeight = 0.4f;
    public const float fRetryDeduction = 0.05f;
    /// <summary>
    /// Returns the same fixed map ID on every read.
    /// </summary>
    public static string DefaultMapID
    {
        get { return "M_0001_01"; }
    }

    // 초기 하향조정 (feat. Develop 3)
    public const float fInitMass = 0.003f;
    public const float fInitDrag = 5f;
    /// <summary>
    /// True when Unity's Application.HasProLicense reports no Pro licence.
    /// </summary>
    public static bool IsFreeVersion
    {
        get
        {
            return !Application.HasProLicense();
        }
    }
    public const float fSplashDummyTime = 0.18f;

    // fish lifting
    public static float fLiftTimeSpeed = 1f;

    /// <summary>
    /// These lift and camera values are plain statics, so any code can change them at runtime. Min
    /// and Max name the two ends of a range rather than an order; for example fLiftSpeedShortMin
    /// 5.0 is above fLiftSpeedShortMax 2.1.
    /// </summary>
    public static float fAniSpeedShortMin = 0.5f;
    public static float fAniSpeedShortMax = 1.3f;
    public static float fLiftSpeedShortMin = 5.0f;
    public static float fLiftSpeedShortMax = 2.1f;
    public static float fLiftHeightShortMin = 4.15f;
    public static float fLiftHeightShortMax = 4.74f;

    public static float fAniSpeedLongMin = 0.5f;
    public static float fAniSpeedLongMax = 1.0f;
    public static float fLiftSpeedLongMin = 4.3f;
    public static float fLiftSpeedLongMax = 2.1f;
    public static float fLiftHeightLongMin = 4.25f;
    public static float fLiftHeightLongMax = 4.74f;

    public static float fLiftCamSpeedShortMin = 2.1f;
    public static float fLiftCamSpeedShortMax = 1.9f;
    public static float fCamRotShortMinZ = 27.5f;
    public static float fCamRotShortMaxZ = 25f;
    public static float fCamRotSpeedShortMinZ = 3f;
    public static float fCamRotSpeedShortMaxZ = 2.1f;

    public static float fLiftCamSpeedLongMin = 1.7f;
    public static float fLiftCamSpeedLongMax = 1.7f;
    public static float fCamRotLongMinZ = 27.5f;
    public static float fCamRotLongMaxZ = 25f;
    public static float fCamRotSpeedLongMinZ = 3f;
    public static float fCamRotSpeedLongMaxZ = 2.1f;

    public const float fDecJerkHP = 5f;
    public const float fGroggyTime = 1.5f;
    public const float fStunTime = 2f;
    public const float fInvStunTime = 50f;

    public const float GoldBoostEffect = 0.2f;
    public const float ExpBoostEffect = 0.2f;
    public const bool IsNotRequestServerFish = false;

    public static float fLiftingShortTime = 1.15f;
    public static float fLiftingLongTime = 1.30f;

    // 바닥 체크용 
    public static readonly Vector3 vLandPosMin = new Vector3(-0.10f, 3.65f, 0.70f);
    /// <summary>
    /// Max is lower than Min in x and y but higher in z, so the pair does not bound each axis from
    /// below and above.
    /// </summary>
    public static readonly Vector3 vLandPosMax = new Vector3(-0.32f, 2.74f, 1.77f);

    public static readonly Vector3 vLandMouthPosMin = new Vector3(-0.10220318f, 3.769123f, 0.7097519f);
    public static readonly Vector3 vLandMouthPosMax = new Vector3(-0.1667912f, 3.686535f, 1.721426f);

    // 물고기 도착 위치
    public static readonly Vector3 vLandFishPosC = new Vector3(-0.365f, 0f, 1.509343f);
    /// <summary>
    /// The three landing spots share y and z and sit 0.2 apart in x, with C midway between L and R.
    /// </summary>
    public static readonly Vector3 vLandFishPosR = new Vector3(-0.165f, 0f, 1.509343f);
    public static readonly Vector3 vLandFishPosL = new Vector3(-0.565f, 0f, 1.509343f);

    // feat. fish len
    public static float fSmallFishLen = 0.56f;
    /// <summary>
    /// Equal to fSmallFishLen, both 0.56.
    /// </summary>
    public static float fLargeFishLen = 0.56f;
}

public class SceneData
{
    /// <summary>
    /// Shared mutable static that starts at 0.
    /// </summary>
    public static int nEnterMainTitleCnt = 0;
}

public class CastingGageData
{
    public static bool bPerfect = false;
}

public class CastingProcData
{
    public static readonly float fCastForceMin = 180f;
    /// <summary>
    /// Both ends are 180, so the force range has no width.
    /// </summary>
    public static readonly float fCastForceMax = 180f;

    // DeepWater (돌바다) 캐스팅 시 짧게 나가도록
    public static readonly float fDeepWaterCastRatio = 7f;
}

public class WaitingProcData
{
    /// <summary>
    /// Both arrays hold three entries, so one index can address each.
    /// </summary>
    public static readonly float[] fWaitingTime = { 3f, 4f, 5f };
    public static readonly int[] nBiteChance = { 0, 70, 100 };
}

public class FightingProcData
{
    public static float fDamage = 0;
}
public class PostLandingProcData
{
    public static readonly Vector3 vFishRot = new Vector3(0f, 270f, 0f);
    public static readonly Vector3 vFishPos = new Vector3(0f, -0.269f, 502.738f);
}

public class InGameData
{
    public static readonly float fUnderWaterDepth = -0.3f;

    // 임시로 계산해본 값 
    public static readonly float fParticleDeadDepth = -0.15f;
    public static readonly float fSplashJumpDepth = -0.5f;
    public static readonly float fFishJumpDepth = -1f;

    public static readonly float fChaseHSpeed = 0.1f;
    public static readonly float fChaseSoftVSpeed = 0.5f;
    public static readonly float fChaseRoughVSpeed = 3.5f;
    public static readonly float fZoomHSpeed = 1f;
    public static readonly float fZoomVSpeed = 2.5f;
    public static readonly float fFocusSlowTime = 1.7f;
    public static readonly float fFocusNormalTime = 0.5f;

    private static float fLineBreakTimeValue = 0.1f;
    /// <summary>
    /// Wraps the private static field, so a set changes the line-break time for every later read;
    /// it starts at 0.1.
    /// </summary>
    public static float fLineBreakTime
    {
        get { return fLineBreakTimeValue; }
        set { fLineBreakTimeValue = value; }
    }
    private static float fPowerZoneRatioValue = 0.9f;
    /// <summary>
    /// Same wrapper pattern, starting at 0.9.
    /// </summary>
    public static float fPowerZoneRatio
    {
        get { return fPowerZoneRatioValue; }
        set { fPowerZoneRatioValue = value; }
    }

    public static readonly float fPortraitJerkRatio = 0.2f;
    public static readonly float fPortraitStunRatio = 0.2f;

    public static readonly float fBuffMax = 1000f;
    public static readonly float fSecPerBuff = 0.3f;
    public static bool bBuffActive;

    // Animal Tamer          
    public static bool bInputLock; // 어뷰징때문에 flag         

    // [FF-161] feedback 1.1
    public static int nCatchFishCnt;
}

public class GameMissionData
{
    public static bool bSuccess;
    public static float fCastingDist;
}

// [Equip Define]
public class EquipData
{
    /// <summary>
    /// Unlike the lift values, these limits are static readonly and cannot change after type
    /// initialisation.
    /// </summary>
    public static readonly float fSecPowerMin = 0.0198f;
    public static readonly float fSecPowerMax = 54221f;
    public static readonly float fGearRatioMin = 0.001f;
    public static readonly float fGearRatioMax = 0.005f;
    public static readonly float fInvGearRatioMin = 0.1f;
    public static readonly float fInvGearRatioMax = 3f;
    public static readonly float fTensionConst = 5;
    public static readonly float fGroggyMaxTensionConst = 0.17f;
    public static readonly float fGroggyMinTensionConst = 0.01f;
    public static readonly float F1MaxTensionConst = 0.19f;
    public static readonly float F1MinTensionConst = 0.01f;
}
