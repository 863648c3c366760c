/*
 * Drives the fishing-fight tension panel. Each frame it shakes the gauge frame according to the
 * fish's fighting cycle and animates a sparkle on the stun icon. It also advances a stun-gauge
 * state machine through a table of per-state update delegates indexed by STUN_DAMAGE_STATE.
 * Callers feed tension through SetTension and stun damage through SetStunDamage or
 * SetTutStunDamage, which change only FightingInfo.m_fCurrStunDamage; the Idle, Increase and
 * Decrease handlers then move m_fPrevStunDamage toward it to animate the bar. When the displayed
 * value passes the maximum, the gauge waits for a swipe, read by a small drag state machine,
 * before firing the stun and draining the gauge. Init must run before Update because it fills the
 * delegate table and caches transforms and rest positions.
 */
using UnityEngine;

public class InGameTension : MonoBehaviour
{
    public UIPanel m_panelTension;
    public UIProgressBar m_barTension;
    /// <summary>
    /// Cropped in VibrateTensionBar to the unclamped tension plus wobble, so unlike m_barTension it
    /// can reach into the power zone.
    /// </summary>
    public UIProgressBar m_barPowerZoneTension;
    /// <summary>
    /// Kept at full value and cropped from the right in SetPowerZoneRatio, so only the zone at the
    /// top end of the bar is drawn.
    /// </summary>
    public UIProgressBar m_barPowerZone;
    public PackedSprite m_spriteGageFrame;
    public PackedSprite m_spriteReelIcon;
    public PackedSprite m_spriteReelBG;
    public PackedSprite m_spriteStunLight;
    /// <summary>
    /// Shows stun damage times 0.01, so damage 100 fills the bar; the cover bar mirrors it and
    /// blinks while the gauge waits or drains.
    /// </summary>
    public UIProgressBar m_barStunDamage;
    public UIProgressBar m_barStunDamageCover;
    public PackedSprite m_spriteStunSparkle;
    public PackedSprite m_spriteStunIcon;

    /// <summary>
    /// Shared 0.15 s blink timer used by WaitForUnlock, WaitForIgnition and both Active handlers;
    /// each state that hands over resets it.
    /// </summary>
    private float m_fAccumTime = 0.0f;
    /// <summary>
    /// Counts seconds spent in WaitForIgnition; after 3 s that state moves to Ignition even without
    /// a drag.
    /// </summary>
    private float m_fDelayTime = 0.0f; // 최저시간이 있기때문에 대기시간을 잡음.

    /// <summary>
    /// Reciprocal of the UI camera's pixel width, set in Init; within this class it is read only
    /// through _TestCode.
    /// </summary>
    private float m_fInvScreenWidth = 0.0f;

    /// <summary>
    /// Gates UpdateSparkleEffect; m_bSparkleScaleUp below picks the grow phase over the shrink
    /// phase.
    /// </summary>
    private bool m_bSparkleEffect = false;
    private bool m_bSparkleScaleUp = false;

    // For Vibration
    private bool m_bVibUp = true;
    /// <summary>
    /// Triangle wave between -0.007 and 0.007 that VibrateTensionBar adds to the tension so the bar
    /// wobbles.
    /// </summary>
    private float m_fVibration = 0.0f;

    // For Shake Effect (Reel, Gage frame object)
    private Vector3 m_vReelIconPos = Vector3.zero;
    /// <summary>
    /// Rest positions captured in Init; shake offsets are added to them, and ChangeTensionState
    /// puts the sprites back on them.
    /// </summary>
    private Vector3 m_vFrameBasePos = Vector3.zero;

    // Temp
    private Vector3 m_vOrgPos = Vector3.zero;
    public Vector3 Temp_m_vOrgPos { get { return this.m_vOrgPos; } }

    // Temp
    public float _TestCode { get { return this.m_fInvScreenWidth; } }    

    // Stun Damage
    private float m_fStunGageWidth = 0.0f;
    /// <summary>
    /// Local position of the stun light with x moved to the gauge's left edge; m_fStunGageWidth
    /// converts a 0..1 bar value into an x offset from it.
    /// </summary>
    private Vector3 m_vStunLightOrg = Vector3.zero;
    private Transform m_tmStunLight = null;

    private Transform m_tmStunSprakle = null;

    // Shake Angle
    private Vector3 m_vAngle = Vector3.zero;
    /// <summary>
    /// m_vAngle accumulates per-axis phase in degrees; the increments set in Init differ per axis,
    /// so the x and y sine offsets run at different rates.
    /// </summary>
    private Vector3 m_vAngleIncVal = Vector3.zero;

    /// <summary>
    /// Starts as Invalid, so the first UpdateTensionGage call sees a change and runs
    /// ChangeTensionState to set colour and rest positions.
    /// </summary>
    private FIGHTING_CYCLE_STATE m_ePrevCycleState = FIGHTING_CYCLE_STATE.Invalid;
    private STUN_DAMAGE_STATE m_eStunDamageState = STUN_DAMAGE_STATE.Idle;

    /// <summary>
    /// Sized to STUN_DAMAGE_STATE.Max and indexed by the state's integer value; Update calls the
    /// entry for the current state once per frame.
    /// </summary>
    private StunDamageFunc[] m_delStunDamageFunc = null;

    // Input Drag
    private INPUT_DRAG_STATE m_eInputDragState = INPUT_DRAG_STATE.Invalid;
    /// <summary>
    /// Swipe samples and counters for IsStunDamageUnlock; m_iCnt and m_fThreshold are reset in
    /// UpdateStunDamageFull before each wait for a swipe.
    /// </summary>
    private DragInfo m_DragInfo = new DragInfo(0.05f, Vector2.up);

    // Tutorial Power Gage Effect
    public delegate void DelegateTutPowerGageEffEnd();
    /// <summary>
    /// Created by PlayTutPowerGageEffect and ticked from Update; it is not cleared when it stops.
    /// </summary>
    private LoopAnimation m_aniTutPowerGage = null;

    public bool IsStunActive
    {
        get
        {
            // True only from Ignition until the Active handler switches to End.
            return this.m_eStunDamageState == STUN_DAMAGE_STATE.Active;
        }
    }

    // Use this for initialization
    void Start()
    {
        this.Init();
    }

    void Update()
    {
        this.UpdateTensionGage();
        this.UpdateSparkleEffect();

        // A negative state value has no table entry, so both the handler call and the tutorial
        // power-gauge animation below are skipped.
        if ((int)this.m_eStunDamageState < 0)
        {
            return;
        }

        // A handler may change m_eStunDamageState; the new state's handler runs on the next frame,
        // so each transition takes at least one frame.
        this.m_delStunDamageFunc[(int)this.m_eStunDamageState]();

        if (this.m_aniTutPowerGage != null)
        {
            this.m_aniTutPowerGage.Update();
        }
    }

    // 초기화
    void Init()
    {
        this.m_bVibUp = true;
        this.m_fVibration = 0.0f;

        this.m_ePrevCycleState = FIGHTING_CYCLE_STATE.Invalid;
        this.m_eInputDragState = INPUT_DRAG_STATE.Invalid;

        this.m_vAngle = Vector3.zero;
        this.m_vAngleIncVal = Vector3.zero;

        // Different x and y phase rates for the shake; VibrateGageFrame multiplies them by 45 per
        // second.
        this.m_vAngleIncVal.x = 69.0f;
        this.m_vAngleIncVal.y = 83.0f;

        this.m_vReelIconPos = this.m_spriteReelIcon.transform.localPosition;
        this.m_vFrameBasePos = this.m_spriteGageFrame.transform.localPosition;

        this.m_tmStunSprakle = this.m_spriteStunSparkle.transform;

        // Requires a GameObject tagged UICamera with a Camera in the scene before Start runs.
        Camera cameraUI = GameObject.FindWithTag("UICamera").camera;
        this.m_fInvScreenWidth = 1.0f / cameraUI.pixelWidth;

        this.m_bSparkleEffect = false;
        this.m_bSparkleScaleUp = false;

        // Cleared here and in UpdateStunDamageEnd; EndDrag sets it when a swipe fires the stun.
        InGameInfo.m_bStunDamaged = false;

        this.m_vOrgPos = this.transform.position;
        
        // Power Zone Ratio
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            InGameData.fPowerZoneRatio = 0.93f;
        }
        else
        {
            InGameData.fPowerZoneRatio = 0.9f;
        }

        // SetPowerZoneRatio takes the zone's width rather than its start, e.g. 1 - 0.93 = 0.07
        // after the tutorial and 0.1 during it.
        this.SetPowerZoneRatio((1.0f - InGameData.fPowerZoneRatio));

        // Stun Damage
        this.m_tmStunLight = this.m_spriteStunLight.transform;

        this.m_vStunLightOrg = this.m_tmStunLight.localPosition;
        // With gauge width W, UpdateStunDamage puts the light at left + W * value; a value of 0.5
        // places it at the gauge's midpoint.
        this.m_vStunLightOrg.x = this.m_barStunDamage.TopLeft.x;

        this.m_fStunGageWidth = this.m_barStunDamage.BottomRight.x - this.m_barStunDamage.TopLeft.x;

        this.m_barStunDamage.Value = 0.0f;
        this.m_barStunDamageCover.Value = 0.0f;
        this.m_eStunDamageState = STUN_DAMAGE_STATE.Idle;

        // Each state listed below gets a handler; Update calls the slot directly, so a state
        // without an assigned slot would fail there.
        this.m_delStunDamageFunc = new StunDamageFunc[(int)STUN_DAMAGE_STATE.Max];

        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.Idle] = this.UpdateStunDamageIdle;
        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.Increase] = this.UpdateStunDamageIncrease;
        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.Decrease] = this.UpdateStunDamageDecrease;
        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.Full] = this.UpdateStunDamageFull;
        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.WaitForUnlock] = this.UpdateStunDamageWaitForUnlock;
        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.WaitForIgnition] = this.UpdateStunDamageWaitForIgnition;
        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.Ignition] = this.UpdateStunDamageIgnition;

        // Only the Active slot depends on tutorial progress, and it is chosen once here; it does
        // not change until Init runs again.
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.Active] = this.UpdateStunDamageActive;
        }
        else
        {
            this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.Active] = this.UpdateTutStunDamageActive;
        }

        this.m_delStunDamageFunc[(int)STUN_DAMAGE_STATE.End] = this.UpdateStunDamageEnd;

        // Panel
        this.SetTensionPanelState(TENSION_PANEL_STATE.Dismiss);

        // Kept at full value; its visible length comes from the crop in VibrateTensionBar.
        this.m_barPowerZoneTension.Value = 1.0f;
    }

    // 긴장도 파워존 설정
    public void SetPowerZoneRatio(float fRatio)
    {
        // Value is set to 1 so the whole bar is drawn, then the crop anchored on the right keeps
        // only fRatio of its width, e.g. the last 7% for 0.07.
        this.m_barPowerZone.Value = 1.0f;
        UnityUtil.CropImage(this.m_barPowerZone, CropAnchor.Right, CropAnchor.Center, fRatio, 1.0f);

        Color c = this.m_barPowerZone.Color;
        // Half alpha so the tension bar underneath stays visible through the zone.
        c.a = 0.5f;
        this.m_barPowerZone.Color = c;

        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        // Reached during Start through Init, so the InGameProc singleton must already exist at
        // that point.
        inGameProc.m_InGameMiscUI.SetEffectPos();
    }

    #region// Tutorial ALL Purpose Code
    public void ResetTensionPosInTutorial()
    {
        // The two panel tutorial helpers set the same x and y and differ only in z (1 here, -8 in
        // ActiveTensionPosInTutorial), moving the panel nearer to or farther from the camera.
        Vector3 vPos = new Vector3(-6.479206f, 0.0f, 1f);
        this.transform.localPosition = vPos;

        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        inGameProc.m_InGameMiscUI.ResetPowerZoneEffectInTutorial();
    }

    public void ActiveTensionPosInTutorial()
    {
        Vector3 vPos = new Vector3(-6.479206f, 0.0f, -8f);
        this.transform.localPosition = vPos;

        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        inGameProc.m_InGameMiscUI.ActivePowerZoneEffectInTutorial();
    }

    /// <summary>
    /// Same z pair for the stun gauge alone: -8 to bring it forward, -0.5 to put it back.
    /// </summary>
    public void ActivePowerGagePosInTutorial()
    {
        Vector3 vPos = m_barStunDamage.transform.localPosition;
        vPos.z = -8f;
        m_barStunDamage.transform.localPosition = vPos;
    }

    public void ResetPowerGagePosInTutorial()
    {
        Vector3 vPos = m_barStunDamage.transform.localPosition;
        vPos.z = -0.5f;
        m_barStunDamage.transform.localPosition = vPos;
    }

    /// <summary>
    /// Fades the stun gauge's alpha up and down at 2 per second and calls delEnd after the third
    /// return to full alpha. Starting from alpha 1, it hits 0 at 0.5 s and 1 at 1.0 s (count 1),
    /// then again at 2.0 s and 3.0 s. The callback fires on the tick after the count reaches 3.
    /// </summary>
    public void PlayTutPowerGageEffect(DelegateTutPowerGageEffEnd delEnd)
    {
        this.m_aniTutPowerGage = new LoopAnimation(5.0f);
        this.m_aniTutPowerGage.Play();

        // These locals are captured by the lambda and keep their values across frames, serving as
        // the animation's state.
        bool bAlphaUp = false;
        int iCnt = 0;
        Color c = this.m_barStunDamage.Color;

        this.m_aniTutPowerGage.SetAni((float fV) =>
            {
                if (iCnt == 3)
                {
                    c.a = 1.0f;
                    this.m_barStunDamage.Color = c;
                    this.m_aniTutPowerGage.Stop();
                    delEnd();
                }

                // Re-read from the bar on each tick, so other changes to the bar's colour are
                // picked up.
                c = this.m_barStunDamage.Color;

                if (bAlphaUp)
                {
                    c.a += (Time.deltaTime * 2.0f);
                }
                else
                {
                    c.a -= (Time.deltaTime * 2.0f);
                }

                // Only the peak counts; reaching 0 just reverses direction, so each count covers
                // one full fade down and back up.
                if (c.a >= 1.0f)
                {
                    ++iCnt;
                    c.a = 1.0f;
                    bAlphaUp = false;
                }
                else if (c.a <= 0.0f)
                {
                    c.a = 0.0f;
                    bAlphaUp = true;
                }

                this.m_barStunDamage.Color = c;
            }
        );
    }

    /// <summary>
    /// Shows the cover half filled at 0.3 alpha and z 0.1; ResetPowerGageUIInTutorial restores each
    /// of these settings to hidden, 0, z 0 and alpha 1.
    /// </summary>
    public void ActivePowerGageUIInTutorial()
    {
        this.m_barStunDamageCover.Hide(false);
        this.m_barStunDamageCover.Value = 0.5f;

        Vector3 v = this.m_barStunDamageCover.transform.localPosition;
        v.z = 0.1f;
        this.m_barStunDamageCover.transform.localPosition = v;

        Color c = this.m_barStunDamageCover.Color; 
        c.a = 0.3f;
        this.m_barStunDamageCover.Color = c;
    }
    
    public void ResetPowerGageUIInTutorial()
    {
        this.m_barStunDamageCover.Hide(true);
        this.m_barStunDamageCover.Value = 0.0f;

        Vector3 v = this.m_barStunDamageCover.transform.localPosition;
        v.z = 0f;
        this.m_barStunDamageCover.transform.localPosition = v;

        Color c = this.m_barStunDamageCover.Color; 
        c.a = 1f;
        this.m_barStunDamageCover.Color = c;
    }

    #endregion

    // 긴장도 게이지 업데이트
    void UpdateTensionGage()
    {
        FIGHTING_CYCLE_STATE eCurrCycle = TargetFishInfo.m_eCycleState;
        // The cycle is polled from TargetFishInfo rather than pushed in, so colour and
        // rest-position changes happen on the first frame that sees the new cycle.
        if (this.m_ePrevCycleState != eCurrCycle)
        {
            this.ChangeTensionState();
        }

        // 튜토리얼 중
        if (InGameInfo.IsTutorialMode)
        {
            // During the Use and Reeling stun-tutorial steps, this return also skips updating
            // m_ePrevCycleState, so ChangeTensionState runs every frame while the cycle differs
            // and the frame stays at rest.
            if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Use || UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Reeling)
            {
                return;
            }
        }

        // Shake amplitude grows with the fight step, with x larger than y. Cycles not listed, such
        // as stun or groggy, get no shake and keep the rest position ChangeTensionState restored.
        switch (TargetFishInfo.m_eCycleState)
        {
            case FIGHTING_CYCLE_STATE.Fighting1StepCycle:
                {
                    this.VibrateGageFrame(0.19f, 0.07f);
                }
                break;
            case FIGHTING_CYCLE_STATE.Fighting2StepCycle:
                {
                    this.VibrateGageFrame(0.35f, 0.13f);
                }
                break;
            case FIGHTING_CYCLE_STATE.Fighting3StepCycle:
                {
                    this.VibrateGageFrame(0.75f, 0.30f);
                }
                break;
            case FIGHTING_CYCLE_STATE.JerkingFail1Cycle:
            case FIGHTING_CYCLE_STATE.JerkingFail2Cycle:
            case FIGHTING_CYCLE_STATE.RunAwayCycle:
                {
                    this.VibrateGageFrame(1.50f, 0.70f);
                }
                break;
        }

        this.m_ePrevCycleState = eCurrCycle;
    }

    //상태에 따른 설정
    void ChangeTensionState()
    {
        // Zeroing the phase and restoring rest positions makes each new cycle's shake start from
        // the rest pose.
        this.m_vAngle = Vector3.zero;

        this.m_spriteReelIcon.transform.localPosition = this.m_vReelIconPos;
        this.m_spriteGageFrame.transform.localPosition = this.m_vFrameBasePos;

        // Cycles not listed keep whatever reel background colour was set before.
        switch (TargetFishInfo.m_eCycleState)
        {
            //1단계
            case FIGHTING_CYCLE_STATE.Fighting1StepCycle:
                this.m_spriteReelBG.Color = new Color(0.541f, 0.996f, 0.521f);
                break;
            case FIGHTING_CYCLE_STATE.Fighting2StepCycle:
                this.m_spriteReelBG.Color = new Color(1.0f, 0.47f, 0.05f);
                break;
            case FIGHTING_CYCLE_STATE.Fighting3StepCycle:
                this.m_spriteReelBG.Color = new Color(1.0f, 0.153f, 0.133f);
                break;
            case FIGHTING_CYCLE_STATE.JerkingFail1Cycle:
            case FIGHTING_CYCLE_STATE.JerkingFail2Cycle:
            case FIGHTING_CYCLE_STATE.RunAwayCycle:
                this.m_spriteReelBG.Color = new Color(1.0f, 0.0f, 0.0f);
                break;
            case FIGHTING_CYCLE_STATE.GroggyCycle:
            case FIGHTING_CYCLE_STATE.TempGroggyCycle:
            case FIGHTING_CYCLE_STATE.StunCycle:
                this.m_spriteReelBG.Color = new Color(0.361f, 0.553f, 0.576f);
                break;
            case FIGHTING_CYCLE_STATE.DirectionalJumpCycle:
                this.m_spriteReelBG.Color = new Color(0.639f, 0.463f, 1.0f);
                break;
        }
    }

    public void SetTensionPanelState(TENSION_PANEL_STATE eState)
    {
        // BringIn resets the gauge's display and state to Idle but leaves the FightingInfo damage
        // values as they are. Dismiss also hides the stun-direction UI. Other values do nothing.
        switch (eState)
        {
            case TENSION_PANEL_STATE.BringIn:
                this.m_panelTension.BringIn();

                this.m_barStunDamage.Value = 0.0f;

                this.m_barStunDamage.Hide(false);
                this.m_spriteStunIcon.Hide(true);
                this.m_spriteStunLight.Hide(true);
                this.m_spriteStunSparkle.Hide(true);
                this.m_barStunDamageCover.Hide(true);

                this.m_eStunDamageState = STUN_DAMAGE_STATE.Idle;
                break;
            case TENSION_PANEL_STATE.Dismiss:
                this.m_panelTension.Dismiss();
                Singleton<InGameProc>.Instance.ShowUI(MAIN_PANEL_CTRL.StunDir, false);
                break;
        }
    }

    /// <summary>
    /// fTension is compared with fPowerZoneRatio, so it is on the same 0..1 scale as the bars.
    /// </summary>
    public void SetTension(float fTension)
    {
        this.VibrateTensionBar(fTension);
        VibrationSingleton.InputTension(fTension);
    }

    void VibrateTensionBar(float fTension)
    {
        if (this.m_bVibUp)
        {
            // At 0.15 per second the wobble crosses its 0.014 range in about 0.093 s, giving a
            // period of about 0.19 s.
            this.m_fVibration += Time.deltaTime * 0.15f;
        }
        else
        {
            this.m_fVibration -= Time.deltaTime * 0.15f;
        }

        if (this.m_fVibration > 0.007f)
        {
            this.m_bVibUp = false;
            this.m_fVibration = 0.007f;
        }
        else if (this.m_fVibration < -0.007f)
        {
            this.m_bVibUp = true;
            this.m_fVibration = -0.007f;
        }

        float fTemp = fTension + this.m_fVibration;

        // The main bar stops at the zone start: tension 0.95 with ratio 0.93 shows 0.93, while the
        // power-zone bar below is cropped to about 0.95 and shows inside the zone.
        if (fTemp > InGameData.fPowerZoneRatio)
        {
            this.m_barTension.Value = InGameData.fPowerZoneRatio;
        }
        else
        {
            this.m_barTension.Value = fTemp;
        }

        UnityUtil.CropImage(this.m_barPowerZoneTension, CropAnchor.Left, CropAnchor.Center
            , fTemp, 1.0f); // 파워존 카메라 출렁거림 없애려고
    }

    void VibrateReelIcon()
    {
        // Shares m_vAngle with VibrateGageFrame, so calling both in one frame advances the phase
        // twice.
        this.m_vAngle += (this.m_vAngleIncVal*Time.deltaTime*45.0f);

        Vector3 vNewPos = Vector3.zero;
        // Fixed amplitude of 0.9 on both axes around the reel icon's rest position.
        vNewPos.x = Mathf.Sin(this.m_vAngle.x*Mathf.Deg2Rad)*0.9f;
        vNewPos.y = Mathf.Sin(this.m_vAngle.y*Mathf.Deg2Rad)*0.9f;

        vNewPos += this.m_vReelIconPos;

        this.m_spriteReelIcon.transform.localPosition = vNewPos;
    }

    void VibrateGageFrame(float fVibX, float fVibY)
    {
        // Phase advances 69 * 45 = 3105 degrees per second on x and 83 * 45 = 3735 on y, about 8.6
        // and 10.4 swings per second.
        this.m_vAngle += (this.m_vAngleIncVal*Time.deltaTime*45.0f);

        Vector3 vNewPos = Vector3.zero;
        vNewPos.x = Mathf.Sin(this.m_vAngle.x*Mathf.Deg2Rad)*fVibX;
        vNewPos.y = Mathf.Sin(this.m_vAngle.y*Mathf.Deg2Rad)*fVibY;

        // The offset is applied around the stored rest position, so the frame never drifts further
        // than the given amplitudes.
        vNewPos += this.m_vFrameBasePos;

        this.m_spriteGageFrame.transform.localPosition = vNewPos;
    }

    // Stun Damage
    public void SetTutStunDamage(float fDamage)
    {
        // Outside the tutorial, callers go through SetStunDamage; this one logs and leaves damage
        // untouched.
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            if (D.L) { Debug.LogError("Function call error! SetTutStunDamage"); }
            return;
        }

        // Only the power-zone and stun tutorial steps accumulate damage; unlike SetStunDamage,
        // there is no stun-state check here.
        switch (UserInfo.eCurrInGameTutorial)
        {
            case UserInfo.InGameTutorialV2.InGamePowerZone:
                FightingInfo.m_fCurrStunDamage += fDamage;
                break;
            case UserInfo.InGameTutorialV2.InGameStun:
                FightingInfo.m_fCurrStunDamage += fDamage;
                break;
            default:
                fDamage = 0.0f;
                break;
        }

        // Floors the total at zero; there is no upper clamp, since UpdateStunDamageIncrease caps
        // the value when it passes the maximum.
        if (FightingInfo.m_fCurrStunDamage < 0.0f)
        {
            FightingInfo.m_fCurrStunDamage = 0.0f;
        }
    }

    public void SetStunDamage(float fDamage)
    {
        // Damage accumulates only in Idle, Increase, Decrease and End. Full and Active ignore it,
        // and states not listed (the waits and Ignition) fall through unchanged.
        switch (this.m_eStunDamageState)
        {
            // 피해 누적
            case STUN_DAMAGE_STATE.Idle:
            case STUN_DAMAGE_STATE.Increase:
            case STUN_DAMAGE_STATE.Decrease:
            case STUN_DAMAGE_STATE.End:
                FightingInfo.m_fCurrStunDamage += fDamage;
                break;
            // 피해 누적 불가
            case STUN_DAMAGE_STATE.Full:
            case STUN_DAMAGE_STATE.Active:
                break;
        }

        // Negative damage can lower the total but not below zero, e.g. 10 plus -25 ends at 0.
        if (FightingInfo.m_fCurrStunDamage < 0.0f)
        {
            FightingInfo.m_fCurrStunDamage = 0.0f;
        }
    }

    public STUN_DAMAGE_STATE GetStunDamageState()
    {
        return this.m_eStunDamageState;
    }

    /// <summary>
    /// Public, so other code can force a state; the new state's handler runs on the next Update.
    /// </summary>
    public void SetStunDamageState(STUN_DAMAGE_STATE eState)
    {
        this.m_eStunDamageState = eState;
    }

    void UpdateStunDamageIdle()
    {
        // The current value is the target and the previous value is what the bar displays; any
        // difference starts an animated move toward the target.
        if (FightingInfo.m_fCurrStunDamage > FightingInfo.m_fPrevStunDamage)
        {
            // A rise starts the sparkle grow-and-shrink on the stun icon; see UpdateSparkleEffect.
            this.m_bSparkleEffect = true;
            this.m_bSparkleScaleUp = true;

            this.m_spriteStunIcon.Hide(false);
            this.m_spriteStunSparkle.Hide(false);

            this.SetStunDamageState(STUN_DAMAGE_STATE.Increase);
        }
        else if (FightingInfo.m_fCurrStunDamage < FightingInfo.m_fPrevStunDamage)
        {
            // On a drop the bar snaps straight to the lower value, and only m_fPrevStunDamage is
            // animated down in Decrease.
            this.m_barStunDamage.Value = FightingInfo.m_fCurrStunDamage * 0.01f;
            this.SetStunDamageState(STUN_DAMAGE_STATE.Decrease);
        }
    }

    void UpdateStunDamageIncrease()
    {
        // The displayed value climbs 75 per second, e.g. from 20 to a target of 50 in 0.4 s.
        FightingInfo.m_fPrevStunDamage += Time.deltaTime * 75.0f;

        if (FightingInfo.m_fPrevStunDamage > FightingInfo.m_fStunDamageMax)
        {
            // Crossing the maximum pins both values just above it. While rod-jerk time is on, the
            // state stays Increase and repeats this clamp each frame until the flag clears.
            FightingInfo.m_fPrevStunDamage = FightingInfo.m_fCurrStunDamage = FightingInfo.m_fStunDamageMax + 0.001f;

            // By Drag and Drop... 
            if (InGameInfo.m_bRodJerkTime == false)
            {
                this.SetStunDamageState(STUN_DAMAGE_STATE.Full);
            }
        }
        else if (FightingInfo.m_fPrevStunDamage > FightingInfo.m_fCurrStunDamage)
        {
            FightingInfo.m_fPrevStunDamage = FightingInfo.m_fCurrStunDamage;
            this.m_barStunDamage.Value = FightingInfo.m_fPrevStunDamage * 0.01f;
            this.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
        }

        this.m_barStunDamage.Value = FightingInfo.m_fPrevStunDamage * 0.01f;
    }

    void UpdateStunDamageDecrease()
    {
        // Falls at 25 per second, e.g. from 80 to 30 in 2 s; the bar already shows the target, so
        // nothing is redrawn until it arrives.
        FightingInfo.m_fPrevStunDamage -= Time.deltaTime * 25.0f;

        if (FightingInfo.m_fPrevStunDamage < FightingInfo.m_fCurrStunDamage)
        {
            FightingInfo.m_fPrevStunDamage = FightingInfo.m_fCurrStunDamage;
            this.m_barStunDamage.Value = FightingInfo.m_fPrevStunDamage * 0.01f;
            this.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
        }
    }

    void UpdateStunDamageFull()
    {
        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        // A breaking line cancels the full gauge back to Idle before any swipe setup.
        if (inGameProc.m_eFishingState == FISHING_STATE.LineBreaking)
        {
            this.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
            return;
        }

        this.m_fAccumTime = 0.0f;

        // Prepares a fresh swipe: empty sample buffer, a 1.0 minimum upward step for BeginDrag,
        // and the drag machine at Begin.
        this.m_DragInfo.m_iCnt = 0;
        this.m_DragInfo.m_fThreshold = 1.0f;
        this.m_eInputDragState = INPUT_DRAG_STATE.Begin;

        this.m_barStunDamage.Value = 1.0f;
        this.m_barStunDamageCover.Value = 1.0f;

        this.m_barStunDamage.Hide(false);
        this.m_barStunDamageCover.Hide(false);

        // In the stun tutorial, each dialog's hide callback replaces itself to step from
        // PostExConsecutiveSpins to Summary to Use. Stun direction and reel UI appear only at Use.
        // In other stun-tutorial steps apart from RealFighting they are not shown here.
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameStun)
        {
            if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ExConsecutiveSpins
                || UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.InduceConsecutiveSpins)
            {
                UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.PostExConsecutiveSpins;
                inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                inGameProc.m_npcDialog.m_delHide = () =>
                    {
                        inGameProc.m_npcDialog.m_delHide = null;
                        UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Summary;
                        inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);

                        inGameProc.m_npcDialog.m_delHide = () =>
                            {
                                inGameProc.m_npcDialog.m_delHide = null;
                                inGameProc.ShowUI(MAIN_PANEL_CTRL.StunDir, true);
                                inGameProc.m_uiInGamePanel.SetReelUIAniState(REEL_UI_ANI_STATE.ReelUIActive);

                                UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Use;
                                inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);

                                inGameProc.m_npcDialog.m_delHide = () =>
                                    {
                                        inGameProc.m_npcDialog.m_delHide = null;
                                    };
                            };
                    };
            }
            else if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.RealFighting)
            {
                inGameProc.ShowUI(MAIN_PANEL_CTRL.StunDir, true);
                inGameProc.m_uiInGamePanel.SetReelUIAniState(REEL_UI_ANI_STATE.ReelUIActive);
            }
        }
        else
        {
            inGameProc.ShowUI(MAIN_PANEL_CTRL.StunDir, true);
            inGameProc.m_uiInGamePanel.SetReelUIAniState(REEL_UI_ANI_STATE.ReelUIActive);
        }

        // Full runs for one frame only; from here the gauge blinks and waits for the swipe.
        this.SetStunDamageState(STUN_DAMAGE_STATE.WaitForUnlock);
    }

    /// <summary>
    /// Coroutine form of the tutorial step after a full gauge: from PostExConsecutiveSpins it moves
    /// to Summary and waits 3.5 s, otherwise it waits one frame, then shows stun direction and reel
    /// UI. It runs only if started with StartCoroutine.
    /// </summary>
    System.Collections.IEnumerator TutStunDamegeFullAfter()
    {
        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.PostExConsecutiveSpins)
        {
            UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Summary;
            inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
            yield return new WaitForSeconds(3.5f);
        }
        else
        {
            yield return null;
        }

        inGameProc.ShowUI(MAIN_PANEL_CTRL.StunDir, true);
        inGameProc.m_uiInGamePanel.SetReelUIAniState(REEL_UI_ANI_STATE.ReelUIActive);
    }

    void UpdateStunDamageWaitForUnlock()
    {
        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        if (inGameProc.m_eFishingState == FISHING_STATE.LineBreaking)
        {
            this.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
            return;
        }

        // True only on the frame the swipe reaches EndDrag; until then this handler just blinks
        // the gauge.
        if (this.IsStunDamageUnlock())
        {
            this.m_fAccumTime = 0.0f;
            this.m_fDelayTime = 0.0f;

            inGameProc.ShowUI(MAIN_PANEL_CTRL.StunDir, false);
            inGameProc.m_InGameLineEffect.PlayLineEffect(1.0f);

            UserInfo.InGameStunTutorial eStunTut = UserInfo.eCurrInGameStunTut;
            switch (eStunTut)
            {
                // In the Use tutorial step, hiding the dialog chains to the Reeling step's dialog.
                case UserInfo.InGameStunTutorial.Use:
                    inGameProc.m_npcDialog.Hide();
                    inGameProc.m_npcDialog.m_delHide = () =>
                    {
                        inGameProc.m_npcDialog.m_delHide = null;
                        UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.Reeling;
                        inGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                    };
                    break;
            }

            // 풀스탠 피해
            EquipAbilityInfo eaInfo = EquipInfo.currentAbility;

            float fStunOptionDamage = 0.0f;
            // Stun hit damage is each item's base damage times its stun option, e.g. rod 100 * 0.2
            // plus reel 50 * 0.1 gives 25.
            fStunOptionDamage += (eaInfo.BaseRodDamageNoUpgrade * eaInfo.RodOptionDamageStun);
            fStunOptionDamage += (eaInfo.BaseReelDamageNoUpgrade * eaInfo.ReelOptionDamageStun);

            FightingUtil.DecreaseHealth(fStunOptionDamage);

            if (D.L) { Debug.LogError("fStunOptionDamage=" + fStunOptionDamage); }

            inGameProc.m_uiInGamePanel.ResetTotalAngle();

            // 효과음
            int iRand = UnityEngine.Random.Range(0, 4);
            switch (iRand)
            {
                case 0:
                    inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Excellent01);
                    break;
                case 1:
                    inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Excellent02);
                    break;
                case 2:
                    inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Excellent03);
                    break;
                case 3:
                    inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Excellent04);
                    break;
            }

            inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Slash);

            this.SetStunDamageState(STUN_DAMAGE_STATE.Ignition);
        }

        // Still runs on the frame the swipe succeeds; Ignition then makes both bars visible again.
        this.m_fAccumTime += Time.deltaTime;
        if (this.m_fAccumTime > 0.15f)
        {
            this.m_fAccumTime = 0.0f;

            // Toggles the gauge and cover together about every 0.15 s, a blink of roughly 3 Hz.
            if (this.m_barStunDamage.IsHidden())
            {
                this.m_barStunDamage.Hide(false);
                this.m_barStunDamageCover.Hide(false);
            }
            else
            {
                this.m_barStunDamage.Hide(true);
                this.m_barStunDamageCover.Hide(true);
            }
        }
    }

    void UpdateStunDamageWaitForIgnition()
    {
        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        if (inGameProc.m_eFishingState == FISHING_STATE.LineBreaking)
        {
            this.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
            return;
        }

        this.m_fDelayTime += Time.deltaTime;
        // 드래그가 제대로 안먹으면 일정시간 이후 스턴드레그 상태로 전환
        if (this.m_fDelayTime > 3.0f)
        {
            this.SetStunDamageState(STUN_DAMAGE_STATE.Ignition);
            return;
        }

        this.m_fAccumTime += Time.deltaTime;
        if (this.m_fAccumTime > 0.15f)
        {
            this.m_fAccumTime = 0.0f;

            if (this.m_barStunDamage.IsHidden())
            {
                this.m_barStunDamage.Hide(false);
                this.m_barStunDamageCover.Hide(false);
            }
            else
            {
                this.m_barStunDamage.Hide(true);
                this.m_barStunDamageCover.Hide(true);
            }
        }
    }

    void UpdateStunDamageIgnition()
    {
        // One-frame state: it clears both timers, shows the gauge, cover and light, puts the fish
        // into its stun cycle and moves on to Active.
        this.m_fDelayTime = 0.0f;
        this.m_fAccumTime = 0.0f;
        this.m_barStunDamage.Hide(false);
        this.m_barStunDamageCover.Hide(false);
        this.m_spriteStunLight.Hide(false);

        InGameProc inGameProc = Singleton<InGameProc>.Instance;

        inGameProc.m_InGameFishingInfo.SetLineDistEffect(LINE_DIST_EFFECT.ScaleUp);
        inGameProc.m_FishObject.SetFightingCycleState(FIGHTING_CYCLE_STATE.StunCycle);
        this.SetStunDamageState(STUN_DAMAGE_STATE.Active);
        VibrationSingleton.Instance.Vibe(800);
    }

    void UpdateStunDamageActive()
    {
        // While input is locked, the gauge neither drains nor redraws, and the cover stops
        // blinking.
        if (InGameData.bInputLock)
        {
            return;
        }

        // Drains 50 per second, so a gauge at 100 empties in 2 s.
        FightingInfo.m_fCurrStunDamage -= (Time.deltaTime * 50.0f);

        if (FightingInfo.m_fCurrStunDamage < 0.0f)
        {
            // Both values are zeroed so the next Idle frame sees no difference and starts no
            // animation.
            FightingInfo.m_fPrevStunDamage = FightingInfo.m_fCurrStunDamage = 0.0f;
            Singleton<InGameProc>.Instance.m_FishObject.SetRandomFightingCycle();
            this.SetStunDamageState(STUN_DAMAGE_STATE.End);
        }

        // Still runs on the emptying frame, redrawing the bar at 0 with the light at the left
        // edge.
        this.UpdateStunDamage();

        this.m_fAccumTime += Time.deltaTime;
        if (this.m_fAccumTime > 0.15f)
        {
            this.m_fAccumTime = 0.0f;

            // Only the cover blinks here; the main bar stays visible.
            if (this.m_barStunDamageCover.IsHidden())
            {
                this.m_barStunDamageCover.Hide(false);
            }
            else
            {
                this.m_barStunDamageCover.Hide(true);
            }
        }
    }

    void UpdateTutStunDamageActive()
    {
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            if (D.L) { Debug.LogError("Wrong call function. UpdateTutStunDamageActive()"); }
        }

        if (InGameData.bInputLock)
        {
            return;
        }

        // 릴링 튜토리얼
        if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Use
            || UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.Reeling)
        {
            this.UpdateStunDamage();
            return;
        }
        else
        {
            FightingInfo.m_fCurrStunDamage -= (Time.deltaTime * 50.0f);

            if (FightingInfo.m_fCurrStunDamage < 0.0f)
            {
                FightingInfo.m_fPrevStunDamage = FightingInfo.m_fCurrStunDamage = 0.0f;
                Singleton<InGameProc>.Instance.m_FishObject.SetRandomFightingCycle();
                this.SetStunDamageState(STUN_DAMAGE_STATE.End);

                // 현재 튜토리얼 Stun 진행
                if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ReelingOK)
                {
                    UserInfo.eCurrInGameStunTut = UserInfo.InGameStunTutorial.PreRealFighting;
                    Singleton<InGameProc>.Instance.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
                    Singleton<InGameProc>.Instance.m_npcDialog.m_delHide = null;
                }
            }

            this.UpdateStunDamage();

            VibrationSingleton.Instance.Vibe(20);
        }

        this.m_fAccumTime += Time.deltaTime;
        if (this.m_fAccumTime > 0.15f)
        {
            this.m_fAccumTime = 0.0f;

            if (this.m_barStunDamageCover.IsHidden())
            {
                this.m_barStunDamageCover.Hide(false);
            }
            else
            {
                this.m_barStunDamageCover.Hide(true);
            }
        }
    }

    void UpdateStunDamageEnd()
    {
        // One-frame cleanup: the main bar stays shown at 0, while icon, light and cover are hidden
        // before returning to Idle.
        this.m_spriteStunIcon.Hide(true);
        this.m_spriteStunLight.Hide(true);
        this.m_barStunDamageCover.Hide(true);
        this.m_barStunDamageCover.Value = 0.0f;

        InGameInfo.m_bStunDamaged = false;

        InGameProc inGameProc = Singleton<InGameProc>.Instance;

        inGameProc.m_InGameFishingInfo.SetLineDistEffect(LINE_DIST_EFFECT.End);
        inGameProc.m_uiInGamePanel.SetReelUIAniState(REEL_UI_ANI_STATE.ReelUIStunEnd);
        inGameProc.m_uiInGamePanel.ActiveReelBoostEffect(false);

        this.SetStunDamageState(STUN_DAMAGE_STATE.Idle);
    }

    void UpdateStunDamage()
    {
        // E.g. damage 40 gives 0.4 on both bars; the light then sits at left edge + 0.4 * gauge
        // width.
        this.m_barStunDamage.Value = FightingInfo.m_fCurrStunDamage * 0.01f;
        this.m_barStunDamageCover.Value = this.m_barStunDamage.Value;

        Vector3 vLight = this.m_vStunLightOrg;
        vLight.x = this.m_vStunLightOrg.x + this.m_fStunGageWidth * this.m_barStunDamage.Value;
        this.m_tmStunLight.localPosition = vLight;
    }

    bool IsStunDamageUnlock()
    {
        // Input lock and the line-break notice block the swipe without reading touches; a pause
        // also restarts the drag at Begin.
        if (InGameData.bInputLock || Singleton<InGameProc>.Instance.m_eFishingState == FISHING_STATE.LineBreakingNoti)
        {
            return false;
        }

        if (InGameInfo.m_bGamePause)
        {
            this.m_eInputDragState = INPUT_DRAG_STATE.Begin;
            return false;
        }

        // Caps writes to indices 0..99: at 99 one more sample is stored and the next call wraps
        // the count to 0.
        if (this.m_DragInfo.m_iCnt > 99)
        {
            this.m_DragInfo.m_iCnt = 0;
        }

        if (Input.touchCount < 1)
        {
            return false;
        }

        Touch t = Input.GetTouch(0);

        // Only the first touch is read. Began and Moved record a sample; Ended records one only
        // while a drag is in progress; other phases are ignored.
        switch (t.phase)
        {
            case TouchPhase.Began:
                this.m_DragInfo.m_vDragPos[this.m_DragInfo.m_iCnt++] = Input.GetTouch(0).position;
                if (this.UpdateInputDrag() == true)
                {
                    return true;
                }
                break;
            case TouchPhase.Moved:
                this.m_DragInfo.m_vDragPos[this.m_DragInfo.m_iCnt++] = Input.GetTouch(0).position;
                if (this.UpdateInputDrag() == true)
                {
                    return true;
                }
                break;
            case TouchPhase.Ended:
                if (this.m_eInputDragState != INPUT_DRAG_STATE.Invalid)
                {
                    this.m_DragInfo.m_vDragPos[this.m_DragInfo.m_iCnt++] = Input.GetTouch(0).position;
                    if (this.UpdateInputDrag() == true)
                    {
                        return true;
                    }
                }
                break;
        }

        return false;
    }

    bool UpdateInputDrag()
    {
        // Each recorded sample advances at most one step, so firing needs at least five samples:
        // two for Begin, then one each for Dragging, Judge and End.
        switch (this.m_eInputDragState)
        {
            case INPUT_DRAG_STATE.Begin:
                this.BeginDrag();
                break;
            case INPUT_DRAG_STATE.Dragging:
                this.Dragging();
                break;
            case INPUT_DRAG_STATE.Judge:
                this.DragJudge();
                break;
            case INPUT_DRAG_STATE.End:
                if (this.EndDrag() == true)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    void BeginDrag()
    {
        // Waits for two samples; after that the count is reset whether or not the pair passes, so
        // every failed pair starts over.
        if (this.m_DragInfo.m_iCnt < 2)
        {
            return;
        }

        this.m_DragInfo.m_iCnt = 0;

        Vector2 vDist = this.m_DragInfo.m_vDragPos[1] - this.m_DragInfo.m_vDragPos[0];
        // The pair must rise at least m_fThreshold and lie within 45 degrees of m_vWhichDir, e.g.
        // a move of (0.5, 2) clears a threshold of 1 and is about 14 degrees off vertical.
        if (vDist.y < this.m_DragInfo.m_fThreshold)
        {
            return;
        }

        float fAngle = Vector2.Angle(vDist, this.m_DragInfo.m_vWhichDir);
        if (fAngle > 45.0f)
        {
            return;
        }

        this.m_DragInfo.m_vStartPos = this.m_DragInfo.m_vDragPos[1];

        this.m_eInputDragState = INPUT_DRAG_STATE.Dragging;
    }

    void Dragging()
    {
        // After BeginDrag resets the count, the newest sample sits at index m_iCnt - 1.
        int iCnt = this.m_DragInfo.m_iCnt - 1;

        float fYLength = this.m_DragInfo.m_vDragPos[iCnt].y - this.m_DragInfo.m_vStartPos.y;

        // Needs the finger at least 3 pixels above the start point; until then samples keep piling
        // up in the buffer.
        if (fYLength < 3.0f)
        {
            return;
        }

        this.m_DragInfo.m_iCnt = 0;
        this.m_DragInfo.m_vEndPos = this.m_DragInfo.m_vDragPos[iCnt];

        this.m_eInputDragState = INPUT_DRAG_STATE.Judge;
    }

    void DragJudge()
    {
        int iCnt = this.m_DragInfo.m_iCnt - 1;
        // Direction from the drag's end point to the next sample; a turn of more than 45 degrees
        // sends the swipe back to Begin.
        Vector2 vDist = this.m_DragInfo.m_vDragPos[iCnt] - this.m_DragInfo.m_vEndPos;

        float fAngle = Vector2.Angle(vDist, this.m_DragInfo.m_vWhichDir);
        if (fAngle > 45.0f)
        {
            this.m_DragInfo.m_iCnt = 0;
            this.m_eInputDragState = INPUT_DRAG_STATE.Begin;
            return;
        }

        this.m_DragInfo.m_iCnt = 0;
        this.m_eInputDragState = INPUT_DRAG_STATE.End;
    }

    bool EndDrag()
    {
        // The quest stun counter counts only outside the tutorial.
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            ++QuestInfo.m_iUseStunCount;
        }

        InGameInfo.m_bStunDamaged = true;

        Singleton<InGameProc>.Instance.m_uiInGamePanel.SetReelUIAniState(REEL_UI_ANI_STATE.ReelUIStunFire);

        AchievementInfo.UpdateAchievementStun();

        // 진동
        VibrationSingleton.Instance.Vibe(500);

        // Invalid makes later Ended touches be ignored until UpdateStunDamageFull sets Begin
        // again.
        this.m_eInputDragState = INPUT_DRAG_STATE.Invalid;

        return true;
    }

    // 스파크 효과
    void UpdateSparkleEffect()
    {
        // Started by UpdateStunDamageIdle on a damage rise. The sparkle grows 5 per second to 1.2,
        // then shrinks 1 per second to zero while spinning -360 degrees per second. From scale 0
        // that is about 0.24 s up and 1.2 s down.
        if (this.m_bSparkleEffect == false)
        {
            return;
        }

        if (this.m_bSparkleScaleUp)
        {
            this.UpdateSparkleScaleUp(1.2f, 5.0f);
        }
        else
        {
            this.UpdateSparkleScaleDown(1.0f);
        }

        this.UpdateSparkleRotate(-360.0f);
    }

    void UpdateSparkleScaleUp(float fScaleMax, float fScalePerSec)
    {
        Vector3 vScale = this.m_tmStunSprakle.localScale;
        vScale += Vector3.one * (Time.deltaTime * fScalePerSec);

        // Only x is tested; the clamp also sets z back to 1.
        if (vScale.x > fScaleMax)
        {
            vScale = new Vector3(fScaleMax, fScaleMax, 1.0f);
            this.m_bSparkleScaleUp = false;
        }

        this.m_tmStunSprakle.localScale = vScale;
    }

    void UpdateSparkleScaleDown(float fScalePerSec)
    {
        Vector3 vScale = this.m_tmStunSprakle.localScale;
        vScale -= Vector3.one * (Time.deltaTime * fScalePerSec);

        // On reaching zero, the effect ends and the icon and sparkle are hidden, leaving the scale
        // at zero for the next grow phase.
        if (vScale.x < 0.0f)
        {
            vScale = Vector3.zero;
            this.m_bSparkleEffect = false;
            this.m_bSparkleScaleUp = false;

            this.m_spriteStunIcon.Hide(true);
            this.m_spriteStunSparkle.Hide(true);
        }

        this.m_tmStunSprakle.localScale = vScale;
    }

    void UpdateSparkleRotate(float fRotPerSec)
    {
        this.m_tmStunSprakle.Rotate(0.0f, 0.0f, Time.deltaTime * fRotPerSec);
    }
}
