/*
 * Shows low- and high-tension warning sprites for the fishing line and steers tutorial steps when
 * tension gets extreme. Each frame Update calls the handler for the current TENSION_WARNING_STATE
 * from a delegate table built in Init. The Safe handler watches the shared EquipInfo tension ratio
 * and moves to Low or High. Those handlers fade their sprites by how far the ratio has crossed the
 * threshold, and fall back to Safe once it recovers. While a tutorial is running, the Low and High
 * paths clamp the tension, pause fish and rod, open an NPC tutorial dialog and park the warning in
 * Idle, where nothing happens until some caller sets a new state.
 */
using UnityEngine;

public class InGameTensionWarning : MonoBehaviour 
{
    /// <summary>
    /// Thresholds on EquipInfo.m_fCurrTensionRatio: below 0.2 counts as low and above 0.8 as high.
    /// The very-low and very-high values are clamp points used only while a tutorial is running.
    /// </summary>
    public const float m_fLowTension                = 0.2f;
    public const float m_fHighTension               = 0.8f;
    public const float m_fVeryLowTension            = 0.05f;
    public const float m_fVeryHighTension           = 0.97f;

    public PackedSprite m_spriteLowWarn             = null;
    public PackedSprite m_spriteHighWarn            = null;
    public PackedSprite m_spriteScreenWarn          = null;

    /// <summary>
    /// Each handler and outside callers change this through SetTensionWarningState, so sprite
    /// visibility follows every transition.
    /// </summary>
    private TENSION_WARNING_STATE m_eWarningState;
    /// <summary>
    /// Holds one handler per state and is indexed by the enum's integer value. Init fills it in
    /// Idle, Safe, Low, High, Dismiss order, which has to match the enum's numbering.
    /// </summary>
    private TensionWarningFunc[] m_delTensionWaringFunc;

    private InGameProc  m_InGameProc                = null;

    void Start()
    {
        Init();
    }
    private void Init()
    {
        // set screen size
        Vector2 vWorldSize = Vector2.zero;
        // Needs an object tagged UICamera in the scene. The full-screen warning is made 1.5 world
        // units wider and taller than the camera's view so its edges stay off screen.
        Camera cameraUI = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        UnityUtil.GetResolutionWorldSpace(cameraUI, out vWorldSize);
        m_spriteScreenWarn.SetSize(vWorldSize.x + 1.5f, vWorldSize.y + 1.5f);

        // function delegation setting
        m_eWarningState = TENSION_WARNING_STATE.Idle;
        // The state was set to Idle directly, without SetTensionWarningState, so sprite visibility
        // stays as set up in the scene until the first transition.
        m_delTensionWaringFunc = new TensionWarningFunc[5];
        m_delTensionWaringFunc[0] = UpdateTensionWarnIdle;
        m_delTensionWaringFunc[1] = UpdateTensionWarnSafe;
        m_delTensionWaringFunc[2] = UpdateTensionWarnLow;
        m_delTensionWaringFunc[3] = UpdateTensionWarnHigh;
        m_delTensionWaringFunc[4] = UpdateTensionWarnDismiss;

        // member variable
        m_InGameProc = Singleton<InGameProc>.Instance;
    }

    void Update()
    {
        // Runs the handler for the current state every frame. Start must already have run, because
        // the table is null until Init fills it.
        m_delTensionWaringFunc[(int)m_eWarningState]();
    }

    public void SetTensionWarningState(TENSION_WARNING_STATE eState)
    {
        // Repeating the current state does nothing, so the visibility toggles and Dismiss's sound
        // stop happen once per transition.
        if (m_eWarningState == eState)
        {
            return;
        }

        // Idle has no case here: entering it changes only the stored state and leaves sprites as
        // they were.
        switch(eState)
        {
            case TENSION_WARNING_STATE.Safe:
                m_spriteLowWarn.Hide(true);
                m_spriteHighWarn.Hide(true);
                m_spriteScreenWarn.Hide(true);
                break;
            case TENSION_WARNING_STATE.Low:
                m_spriteLowWarn.Hide(false);
                m_spriteHighWarn.Hide(true);
                m_spriteScreenWarn.Hide(false);
                break;
            case TENSION_WARNING_STATE.High:
                m_spriteLowWarn.Hide(true);
                m_spriteHighWarn.Hide(false);
                m_spriteScreenWarn.Hide(false);
                break;
            case TENSION_WARNING_STATE.Dismiss:
                m_spriteLowWarn.Hide(true);
                m_spriteHighWarn.Hide(true);
                m_spriteScreenWarn.Hide(true);
                // Stops the warning sound that the Safe handler starts when it enters Low or High.
                m_InGameProc.StopEffectSound(INGAME_EFFECT_SOUND.TensionWarning);
                break;
        }

        m_eWarningState = eState;
    }

    private void UpdateTensionWarnIdle()
    {
    }

    private void UpdateTensionWarnDismiss()
    {
        // Runs every frame while dismissed, so the ratio keeps reading zero until another state is
        // set.
        EquipInfo.m_fCurrTensionRatio = 0.0f;
    }

    private void UpdateTensionWarnSafe()
    {
        // Tutorial hook: at the reel-release step, once tension is 0.3 or less, this advances the
        // reeling tutorial, shows its dialog and goes Idle without checking warnings this frame.
        if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.ReelRelease &&
            EquipInfo.m_fCurrTensionRatio <= 0.3f)
        {
            UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.Start;
            m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
            SetTensionWarningState(TENSION_WARNING_STATE.Idle);
            return;
        }

        // A ratio from 0 up to 0.001 stays Safe. For example, 0.15 goes Low, 0.85 goes High and
        // 0.5 stays Safe. The warning sound starts on entry to Low or High.
        if (EquipInfo.m_fCurrTensionRatio < m_fLowTension &&
            EquipInfo.m_fCurrTensionRatio > 0.001f)
        {
            m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.TensionWarning);
            SetTensionWarningState(TENSION_WARNING_STATE.Low);
        }
        else if (EquipInfo.m_fCurrTensionRatio > m_fHighTension)
        {
            m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.TensionWarning);
            SetTensionWarningState(TENSION_WARNING_STATE.High);
        }
    }

    private void UpdateTensionWarnLow()
    {
        // Leaves for Safe as soon as the ratio is back above 0.2, before any tutorial clamp or
        // fade runs.
        if (EquipInfo.m_fCurrTensionRatio > m_fLowTension)
        {
            SetTensionWarningState(TENSION_WARNING_STATE.Safe);
            return;
        }

        // Runs before the fade, so the alpha below uses any ratio the tutorial check has clamped.
        UpdateTutTensionWarnLow();

        //////////////////////////////////////////
        // Low Warning Red Line
        Color tempColor = Color.white;
        // Opacity grows by 10 per unit below the threshold. A ratio of 0.15 gives 0.5, 0.1 gives
        // 1.0, and 0.05 gives 1.5, which is capped to 1.
        tempColor.a = (EquipInfo.m_fCurrTensionRatio - m_fLowTension) * -10.0f;
        if (tempColor.a > 1.0f)
        {
            tempColor.a = 1.0f;
        }
        m_spriteLowWarn.Color = tempColor;

        //////////////////////////////////////////
        // Low Warning Screen
        tempColor.a = (EquipInfo.m_fCurrTensionRatio - m_fLowTension) * -10.0f;
        // The full-screen tint follows the same ramp down from 0.2.
        m_spriteScreenWarn.Color = tempColor;
    }

    private void UpdateTutTensionWarnLow()
    {
        // Runs only during the tutorial; once the tutorial has ended, low tension is left alone.
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            return;
        }

        // 텐션 아주 낮을때?
        if (EquipInfo.m_fCurrTensionRatio < m_fVeryLowTension)
        {
            // Pins both gauge and ratio at the 0.05 floor, keeping gauge equal to quantity times
            // ratio, so tension can't fall further during the tutorial.
            EquipInfo.m_fCurrTensionGage = EquipInfo.m_fTensionQuantity * m_fVeryLowTension;
            EquipInfo.m_fCurrTensionRatio = m_fVeryLowTension;

            switch(UserInfo.eCurrInGameTutorial)
            {
                case UserInfo.InGameTutorialV2.InGameReeling:
                    if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.Fighting)
                    {
                        // ! Modified for destance to fish check 
                        if (TargetFishInfo.m_fVirtualDist > 10.5f)
                        {
                            // The tutorial pauses only when the fish is more than 10.5 away. It
                            // then pauses fish and rod, switches to the LowTension step and shows
                            // its dialog. Otherwise the ratio is set to 0.15, which is still
                            // inside the low band.
                            m_InGameProc.m_FishObject.Pause();
                            m_InGameProc.m_RodObject.Pause();

                            UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.LowTension;
                            m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                            SetTensionWarningState(TENSION_WARNING_STATE.Idle);
                        }
                        else
                        {
                            EquipInfo.m_fCurrTensionRatio = 0.15f;
                        }
                    }
                break;
                case UserInfo.InGameTutorialV2.InGameJerking:
                    // In the jerking tutorial, the free-fighting step pauses on any very-low
                    // tension, with no distance check.
                    if (UserInfo.eCurrInGameJerkingTut == UserInfo.InGameJerkingTutorial.FreeFighting)
                    {
                        m_InGameProc.m_FishObject.Pause();
                        m_InGameProc.m_RodObject.Pause();

                        UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.LowTension;
                        m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                        SetTensionWarningState(TENSION_WARNING_STATE.Idle);
                    }
                break;
            }
        }
    }

    private void UpdateTensionWarnHigh()
    {
        if (EquipInfo.m_fCurrTensionRatio < m_fHighTension)
        {
            SetTensionWarningState(TENSION_WARNING_STATE.Safe);
            return;
        }

        UpdateTutTensionWarnHigh();

        //////////////////////////////////////////
        // High Warning Red Line
        Color tempColor = Color.white;
        // Opacity grows by 10 per unit above 0.8. A ratio of 0.85 gives 0.5, and 0.9 or more gives
        // 1.
        tempColor.a = (EquipInfo.m_fCurrTensionRatio - m_fHighTension) * 10.0f;
        if (tempColor.a > 1.0f)
        {
            tempColor.a = 1.0f;
        }
        m_spriteHighWarn.Color = tempColor;

        //////////////////////////////////////////
        // High Warning Screen
        tempColor.a = (EquipInfo.m_fCurrTensionRatio - m_fHighTension) * 10.0f;
        // The full-screen tint follows the same ramp up from 0.8.
        m_spriteScreenWarn.Color = tempColor;
    }

    private void UpdateTutTensionWarnHigh()
    {
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            return;
        }

        // Set only for the reeling and jerking tutorials. It decides whether the ratio is pinned
        // at 0.97 after the switch.
        bool bCheck = false;
        // 텐션 아주 높을 때?
        if (EquipInfo.m_fCurrTensionRatio > m_fVeryHighTension)
        {
            switch(UserInfo.eCurrInGameTutorial)
            {
                case UserInfo.InGameTutorialV2.InGameReeling:
                    bCheck = true;
                    if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.ReelPress)
                    {
                        // At the reel-press step, very high tension advances to the release step.
                        // At that step, UpdateTensionWarnSafe waits for tension to fall to 0.3 or
                        // less.
                        UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.ReelRelease;
                        m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                        SetTensionWarningState(TENSION_WARNING_STATE.Idle);
                    }
                    else if (UserInfo.eCurrInGameReelingTut == UserInfo.InGameReelingTutorial.Fighting)
                    {
                        // ! Modified for distance to fish check 
                        if (TargetFishInfo.m_fVirtualDist > 10.5f)
                        {
                            // As on the low side, the tutorial pauses only when the fish is more
                            // than 10.5 away.
                            m_InGameProc.m_FishObject.Pause();
                            m_InGameProc.m_RodObject.Pause();
                            UserInfo.eCurrInGameReelingTut = UserInfo.InGameReelingTutorial.HighTension;
                            m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                            SetTensionWarningState(TENSION_WARNING_STATE.Idle);
                        }
                        else
                        {
                            EquipInfo.m_fCurrTensionRatio = 0.87f;
                        }
                    }
                break;
                case UserInfo.InGameTutorialV2.InGameJerking:
                    bCheck = true;
                    if (UserInfo.eCurrInGameJerkingTut == UserInfo.InGameJerkingTutorial.FreeFighting)
                    {
                        m_InGameProc.m_FishObject.Pause();
                        m_InGameProc.m_RodObject.Pause();

                        UserInfo.eCurrInGameJerkingTut = UserInfo.InGameJerkingTutorial.HighTension;
                        m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                        SetTensionWarningState(TENSION_WARNING_STATE.Idle);
                    }
                break;
                default:
                    bCheck = false;
                break;
            }

            if (bCheck)
            {
                // Pins gauge and ratio at 0.97 and pushes the ratio to the tension display, so
                // during these tutorials the ratio never stays above that value.
                EquipInfo.m_fCurrTensionGage = EquipInfo.m_fTensionQuantity * m_fVeryHighTension;
                EquipInfo.m_fCurrTensionRatio = m_fVeryHighTension;
                m_InGameProc.m_InGameTension.SetTension(EquipInfo.m_fCurrTensionRatio);
            }
        }
    }
}
