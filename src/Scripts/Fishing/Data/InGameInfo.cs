/*
 * Holds static in-game flags, mode queries built on contest, battle and tutorial state, and a
 * retry counter along with its eligibility check.
 */
using UnityEngine;

public class InGameInfo
{
    public const int m_iBeginnerJerkingGuide = 3;	// only want to see this guide 3 times

    public static bool m_bGamePause;
    public static bool m_bCamZoomIn;
    public static bool m_bStartJerk;
    public static bool m_bRodJerkTime;
    public static bool m_bRodJerkSuccess;
    public static bool m_bStunDamaged;

    public static string m_strMapID = null;
    /// <summary>
    /// Contest is checked before battle, so it wins when both apply; tutorial state is not
    /// consulted, so a tutorial run reports Normal.
    /// </summary>
    public static INGAME_MODE ePlayMode
    {
        get
        {
            if (ContestInfo.IsInGameContestMode)
            {
                return INGAME_MODE.Contest;
            }
            if (BattleInfo.IsPlay)
            {
                return INGAME_MODE.Battle;
            }
            return INGAME_MODE.Normal;
        }
    }

    /// <summary>
    /// Unlike ePlayMode, this also excludes tutorials.
    /// </summary>
    public static bool IsDefaultMode
    {
        get
        {
            return !IsTutorialMode && !IsContestMode && !IsBattleMode;
        }
    }

    public static bool IsContestMode
    {
        get
        {
            return ContestInfo.IsInGameContestMode;
        }
    }

    public static bool IsBattleMode
    {
        get
        {
            return BattleInfo.IsPlay;
        }
    }

    /// <summary>
    /// Any tutorial state other than InGameTutorialEnd counts as tutorial mode.
    /// </summary>
    public static bool IsTutorialMode
    {
        get
        {
            return UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd
                ? false
                : true;
        }
    }

    /// <summary>
    /// A retry is allowed only for BOAT landing fish, and only when at least one of the boss,
    /// special or new hit flags is set.
    /// </summary>
    public static bool IsRetry()
    {
        if (TargetFishInfo.currentFish.m_iLandingType != (int)LANDINGTYPE.BOAT)
        {
            return false;
        }

        if (TargetFishInfo.m_bBossHit)
        {
            return true;
        }

        if (TargetFishInfo.m_bSpecialHit)
        {
            return true;
        }

        if (TargetFishInfo.m_bNewHit)
        {
            return true;
        }

        return false;
    }

    public static int m_iRetryCnt = 0;
    public static void IncreaseRetryCnt()
    {
        m_iRetryCnt++;
    }

    public static void ResetRetryCnt()
    {
        m_iRetryCnt = 0;
    }

    public static int GetRetryCnt()
    {
        return m_iRetryCnt;
    }
}
