/*
 * Runs the main fishing camera as a state machine and owns the off-screen render targets for a
 * depth-of-field pass. Start resets the camera, creates the textures and fills a delegate table
 * indexed by MAIN_CAM_STATE. Update calls the current state's entry each frame, and other code
 * switches states through SetCamState or PlayZoomInOut. Chase states keep a tracked position and a
 * virtual look target, move both by the same feedback step toward the fish, and turn the camera
 * with LookAt, with shaking layered on the local x position. Landing states then pitch, roll and
 * zoom toward the lure dummy.
 */
using UnityEngine;

public class MainCamObject : MonoBehaviour
{
    /// <summary>
    /// Chosen in PlayZoomInOut; while true, the fish animation runs at 0.7 speed during the zoom.
    /// </summary>
    private bool m_bSlowMotion;

    /// <summary>
    /// Last step applied by ChaseHorizontal and ChaseVertical; GetMoveX exposes the horizontal one.
    /// </summary>
    private float m_fMoveX;
    private float m_fMoveY;

    /// <summary>
    /// Phase flags for UpdateZoomInOut: it zooms in while m_bZoomIn holds, and m_bUpWater records
    /// that the fish has risen above y 0.
    /// </summary>
    private bool m_bZoomIn;
    private bool m_bUpWater;
    /// <summary>
    /// FOV used by UpdateZoomInOut, kept apart from the camera's value and written back to the
    /// camera each frame of that state.
    /// </summary>
    private float m_fCurrFOV;

    private float m_fChaseVSpeed;

    private bool m_bIsShaking; // 카메라 쉐이킹

    /// <summary>
    /// Shake state: m_fShakingVal is a phase angle in degrees advanced by m_fIncAngle each frame,
    /// and m_fAccumTime times the amplitude decay.
    /// </summary>
    private float m_fAccumTime;
    private float m_fShakingVal;
    private float m_fIncAngle;
    private float m_fVibAmp; // 진폭

    /// <summary>
    /// Landing lift targets, computed once in UpdateLandingLookDown and used every frame by
    /// UpdateLandingLookUp.
    /// </summary>
    private float m_fLiftRotZ;
    private float m_fLiftRotZSpeed;

    private float m_fLiftSpeed;

    /// <summary>
    /// Camera euler angles sampled each chase frame; the chase limits test their pitch and yaw.
    /// </summary>
    private Vector3 m_vCurrAng;
    /// <summary>
    /// Tracked follow position, not the transform's position. It and m_vVirtualTarget move
    /// together, so during the chase the camera only turns and never travels.
    /// </summary>
    private Vector3 m_vCurrPos;
    private Vector3 m_vVirtualTarget;
    private Vector3 m_vCurrFishPos;
    private Material m_DofMaterial;

    private RenderTexture m_RenderTexture;

    private RenderTexture m_DownSizeRT1st;
    private RenderTexture m_DownSizeRT2nd;
    private Transform m_tmThis;
    private FishObject m_FishObject;

    private MAIN_CAM_STATE m_eMainCamState;
    /// <summary>
    /// Indexed by the integer value of MAIN_CAM_STATE; Start fills the entries.
    /// </summary>
    private UpdateMainCamFunc[] m_delUpdateMainCamFunc;

    void Start()
    {
        // Cached first because InitCamera and ResetShakingValue write through m_tmThis.
        m_tmThis = transform;

        m_eMainCamState = MAIN_CAM_STATE.InvalidState;
        InitCamera();
        InitRenderTexture();

        // The table length is MAIN_CAM_STATE.Num, and each filled entry is that state's per-frame
        // handler.
        m_delUpdateMainCamFunc = new UpdateMainCamFunc[(int)MAIN_CAM_STATE.Num];
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Ready] = UpdateReady;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Idle] = UpdateIdle;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.CastLookUp] = UpdateCastLookUp;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.CastLookDown] = UpdateCastLookDown;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.PerfectCasting] = UpdatePerfectCasting;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Waiting] = UpdateWaiting;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.PostWaiting] = UpdatePostWaiting;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.FishChase] = UpdateFishChase;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.PostFishChase] = UpdatePostFishChase;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.ZoomInOut] = UpdateZoomInOut;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Landing] = UpdateLanding;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.LandingLookDown] = UpdateLandingLookDown;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.LandingLookUp] = UpdateLandingLookUp;
        m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Retry] = UpdateRetry;
    }

    void Update()
    {
        // A negative state value skips the table; any non-negative state must have an entry filled
        // in Start, or invoking the null delegate throws.
        if ((int)m_eMainCamState < 0)
            return;

        // 돌아가는 함수포인터 사용
        m_delUpdateMainCamFunc[(int)m_eMainCamState]();
    }

    #region Camera Initialize Method

    /// <summary>
    /// Creates a screen-sized ARGB32 target with a 16-bit depth buffer and points the main camera
    /// at it, so the scene no longer draws straight to the screen. The two 256x256 targets receive
    /// the DOF passes made in OnPostRender.
    /// </summary>
    void InitRenderTexture()
    {
        // RenderTexture 설정
        m_RenderTexture = new RenderTexture(Screen.width, Screen.height
                                            , 16
                                            , RenderTextureFormat.ARGB32);

        m_RenderTexture.wrapMode = TextureWrapMode.Clamp;
        m_RenderTexture.useMipMap = false;
        m_RenderTexture.isPowerOfTwo = false;
        m_RenderTexture.filterMode = FilterMode.Bilinear;
        m_RenderTexture.Create();

        Camera.main.targetTexture = m_RenderTexture;
        Camera.main.depthTextureMode = DepthTextureMode.None;

        m_DownSizeRT1st = new RenderTexture(256, 256, 0, RenderTextureFormat.ARGB32);
        m_DownSizeRT1st.wrapMode = TextureWrapMode.Clamp;
        m_DownSizeRT1st.useMipMap = false;
        m_DownSizeRT1st.isPowerOfTwo = true;
        m_DownSizeRT1st.filterMode = FilterMode.Bilinear;
        m_DownSizeRT1st.Create();

        m_DownSizeRT2nd = new RenderTexture(256, 256, 0, RenderTextureFormat.ARGB32);
        m_DownSizeRT2nd.wrapMode = TextureWrapMode.Clamp;
        m_DownSizeRT2nd.useMipMap = false;
        m_DownSizeRT2nd.isPowerOfTwo = true;
        m_DownSizeRT2nd.filterMode = FilterMode.Bilinear;
        m_DownSizeRT2nd.Create();

        // The DOF material is built from the shader at the Resources path "Shader/DOF";
        // OnPostRender uses its pass 0.
        Shader shader = Resources.Load("Shader/DOF") as Shader;
        m_DofMaterial = new Material(shader);
    }

    public bool IsSupportDOF()
    {
        // Reports whether that shader can run on the current GPU, so callers can skip DOF when it
        // cannot.
        return m_DofMaterial.shader.isSupported;
    }

    public RenderTexture GetRenderTexture()
    {
        return m_RenderTexture;
    }
    public RenderTexture GetRenderTexture1st()
    {
        return m_DownSizeRT1st;
    }
    public RenderTexture GetRenderTexture2nd()
    {
        return m_DownSizeRT2nd;
    }
    public Material GetDofMaterial()
    {
        return m_DofMaterial;
    }

    #endregion Camera Initialize Method

    //------------------------------------------------------------------

    #region Camera Shaking Method

    public void SetCameraShaking(bool bShake)
    {
        m_bIsShaking = bShake;
    }

    #endregion Camera Shaking Method

    //------------------------------------------------------------------

    #region Camera Zoom In Out Method

    public void PlayZoomInOut()
    {
        // Starts the jump zoom: it sets the zoom flags, picks slow motion, slows the fish
        // animation if slow motion was chosen, and enters ZoomInOut. It uses m_FishObject, which
        // UpdateFishChase assigns, so call it only after the chase has started.
        m_bZoomIn = true;
        m_bUpWater = false;
        InGameInfo.m_bCamZoomIn = true;

        #region Zoom Slowing Down

        // Players below level 6 always get slow motion. Otherwise Random.Range(0, 2) returns 0 or
        // 1 and only 0 picks it, a 50% chance. Any tutorial step before InGameTutorialEnd forces
        // it on.
        if (UserInfo.Data.m_iLevel < 6)
            m_bSlowMotion = true;
        else
        {
            int iRand = UnityEngine.Random.Range(0, 2);
            m_bSlowMotion = (iRand < 1) ? true : false;
        }

        if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
            m_bSlowMotion = true;

        if (m_bSlowMotion)
            m_FishObject.SetAniSpeed(0.7f);
        else
            m_FishObject.SetAniSpeed(1f);

        #endregion Zoom Slowing Down

        SetCamState(MAIN_CAM_STATE.ZoomInOut);

        Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.CameraZoomIn);
    }
    public void SetCamFOV(float fFOV)
    {
        Camera.main.fieldOfView = fFOV;
    }
    #endregion Camera Zoom In Out Method

    //------------------------------------------------------------------

    public void InitCamera()
    {
        // Returns the camera to its map start pose: FOV 60, rotation from the vMainCamInitRot
        // euler angles and position vMainCamInitPos. It also restores the default vertical chase
        // speed and clears the shaking and zoom flags. UpdateReady calls it whenever the state
        // cycle restarts.
        m_fMoveX = 0f;
        m_bSlowMotion = false;
        m_bZoomIn = true;
        InGameInfo.m_bCamZoomIn = false;
        // The casting states narrow the FOV only while bPerfect stays true.
        CastingGageData.bPerfect = true;
        ResetShakingValue();

        m_fChaseVSpeed = InGameData.fChaseSoftVSpeed;
        m_tmThis.camera.fieldOfView = m_fCurrFOV = 60f;

        Quaternion qOri = Quaternion.identity;
        qOri.eulerAngles = MapEnvData.vMainCamInitRot;

        m_tmThis.rotation = qOri;
        m_tmThis.position = MapEnvData.vMainCamInitPos;
    }

    public void ResetShakingValue()
    {
        // Stops shaking and sets the amplitude to a tenth of the target fish length, capped at
        // 2.35. A length of 12 gives 1.2; a length of 30 gives 3, which is cut to 2.35.
        m_bIsShaking = false;
        m_fShakingVal = 0f;
        m_fIncAngle = 63f;
        m_fAccumTime = 0f;

        m_fVibAmp = 0.1f * TargetFishInfo.m_fFishLength;

		if( m_fVibAmp > 2.35f ) // fish tail is shown at screen ( android )
		{
			m_fVibAmp = 2.35f;
		}

        m_tmThis.localPosition = MapEnvData.vMainCamInitPos;
    }

    public void SetCamShakingVal(float fVibAmp)
    {
        // Overrides the amplitude until the next ResetShakingValue recomputes it from the fish
        // length.
        m_fVibAmp = fVibAmp;
    }
	
	// custom hud for jumpshot
	public float GetCameraRotY()
	{
		return m_tmThis.eulerAngles.y;
	}

    private void ChaseVertical(float fFeedBackSpeed, float fChasingSpeed)
    {
        #region Limit Position Y of Camera in water deep stage
        // When the camera is pitched below its start pitch and the fish is deeper than
        // fUnderWaterDepth, vertical following stops, so the view does not keep sinking.
        if (m_vCurrAng.x > MapEnvData.vMainCamInitRot.x
            && m_vCurrFishPos.y < InGameData.fUnderWaterDepth)
        {
            return;
        }
        #endregion Limit Position Y of Camera in water deep stage

        float fPosY = MathUtil.SimpleFeedbackFloat(m_vCurrPos.y, m_vCurrFishPos.y, fFeedBackSpeed, Time.deltaTime);
        // The feedback step toward the fish height is scaled by fChasingSpeed: a speed of 1
        // applies the full step, 0.5 applies half.
        m_fMoveY = (fPosY - m_vCurrPos.y) * fChasingSpeed;

        m_vVirtualTarget.y += m_fMoveY;
        m_vCurrPos.y += m_fMoveY;
    }

    private void ChaseHorizontal(float fFeedBackSpeed, float fChasingSpeed)
    {
        #region Limit Position X of Camera in zoom wood dock and boats
        // Yaw between about 5 and 180 degrees blocks following fish beyond x 0.6556, and yaw
        // between 180 and about 355 blocks fish below x -1.1794. Near straight ahead there is no
        // limit.
        if (m_vCurrAng.y > 5.007409f && m_vCurrAng.y < 180f)
        {
            if (m_vCurrFishPos.x > 0.655578f)
                return;
        }
        else if (m_vCurrAng.y > 180f && m_vCurrAng.y < 355.0197f)
        {
            if (m_vCurrFishPos.x < -1.179421f)
                return;
        }
        #endregion Limit Position X of Camera in zoom wood dock and boats

        float fPosX = MathUtil.SimpleFeedbackFloat(m_vCurrPos.x, m_vCurrFishPos.x, fFeedBackSpeed, Time.deltaTime);
        m_fMoveX = (fPosX - m_vCurrPos.x) * fChasingSpeed;

        m_vVirtualTarget.x += m_fMoveX;
        m_vCurrPos.x += m_fMoveX;
    }

    /// <summary>
    /// Runs one shake frame. It returns false when shaking is off or has died out, which
    /// CameraShaking treats as the signal to reset.
    /// </summary>
    private bool DoCameraShaking()
    {
        if (m_bIsShaking == false)
        {
            return false;
        }

        // An amplitude within 0.001 of zero ends the shake and puts the camera back at its start
        // local position.
        if (MathUtil.IsFloatValueEqual(m_fVibAmp, 0f, 0.001f) == true)
        {
            m_bIsShaking = false;
            m_tmThis.localPosition = MapEnvData.vMainCamInitPos;
            return false;
        }

        // The phase gains 63 degrees every frame regardless of frame time, so the shake cycles
        // faster at higher frame rates.
        m_fShakingVal += m_fIncAngle;

        m_fAccumTime += Time.deltaTime;
        // Every 0.07 s the amplitude takes one feedback step toward zero, using only that frame's
        // deltaTime.
        if (m_fAccumTime > 0.07f)
        {
            m_fAccumTime = 0f;
            m_fVibAmp = MathUtil.SimpleFeedbackFloat(m_fVibAmp, 0f, 11, Time.deltaTime);
        }

        // Subtracting 0.5 biases the swing: with amplitude 1 the offset runs from -1.5 to 0.5. At
        // phase 63 degrees sin is about 0.891, which gives 0.391.
        float fShakeVal = (Mathf.Sin(m_fShakingVal * Mathf.Deg2Rad) - 0.5f) * m_fVibAmp;

        Vector3 vLocalPos = m_tmThis.localPosition;
        // Only local x changes, scaled by the x part of the camera's right vector; y and z keep
        // their values.
        vLocalPos.x = m_tmThis.right.x * fShakeVal;

        m_tmThis.localPosition = vLocalPos;

        return true;
    }

    public float GetMoveX()
    {
        return m_fMoveX;
    }

    public Vector3 GetForward()
    {
        return m_tmThis.forward;
    }

    public void SetChasingVSpeed(float fSpeed)
    {
        // Overrides the vertical chase speed until InitCamera restores fChaseSoftVSpeed.
        m_fChaseVSpeed = fSpeed;
    }

    // 메인카메라 상태 컨트롤 관련 함수들.
    public MAIN_CAM_STATE GetCamState()
    {
        return m_eMainCamState;
    }

    public void SetCamState(MAIN_CAM_STATE eState)
    {
        // Only assigns the value and has no enter or exit hooks. One-shot states such as Ready,
        // PerfectCasting, FishChase, Landing and Retry therefore do their work on their first
        // Update and then switch.
        if (m_eMainCamState != eState)
        {
            m_eMainCamState = eState;
        }
    }

    private void UpdateReady()
    {
        InitCamera();

        SetCamState(MAIN_CAM_STATE.Idle);
    }

    private void UpdateIdle()
    {
        // 아무 액션 없이 기다린다.
    }

    private void UpdateCastLookUp()
    {
        Vector3 vLurePos = Singleton<InGameProc>.Instance.m_LureObject.GetPosition();
        Vector3 vTarget = vLurePos - m_tmThis.position;
        Vector3 vCross = Vector3.Cross(vTarget, m_tmThis.forward);

        // Cross(target, forward).x is positive while the lure is above the view line: a target
        // straight up with forward +z gives x = 1. Once it turns negative, the lure has dropped
        // below and the camera switches to CastLookDown.
        if (vCross.x < 0f)
        {
            SetCamState(MAIN_CAM_STATE.CastLookDown);
            return;
        }

        // Each frame the camera rotates by a feedback step from 0 toward the remaining angle; a
        // negative X rotation tilts it upward.
        float fAngle = Vector3.Angle(vTarget, m_tmThis.forward);
        fAngle = MathUtil.SimpleFeedbackFloat(0f, fAngle, 0.9f, Time.deltaTime);

        m_tmThis.Rotate(-fAngle, 0f, 0f);

        if (CastingGageData.bPerfect == true)
        {
            Camera.main.fieldOfView = MathUtil.SimpleFeedbackFloat(Camera.main.fieldOfView, 37f, 2.5f, Time.deltaTime);
        }
    }

    private void UpdateCastLookDown()
    {
        // Eases the rotation back to the start pose. This state has no exit of its own and waits
        // for SetCamState from outside.
        m_tmThis.eulerAngles = MathUtil.SimpleFeedback(m_tmThis.eulerAngles, MapEnvData.vMainCamInitRot, 1f, Time.deltaTime);

        if (CastingGageData.bPerfect == true)
        {
            Camera.main.fieldOfView = MathUtil.SimpleFeedbackFloat(Camera.main.fieldOfView, 37f, 2.5f, Time.deltaTime);
        }
    }

    private void UpdatePerfectCasting()
    {
        InGameProc inGameProc = Singleton<InGameProc>.Instance;
        // Unless the casting UI reports Retry, the fishing state moves to Waiting at once. The
        // camera then finishes its easing in PostWaiting.
        if (inGameProc.m_InGameCastingUI.eSuccessState != SUCCESS_STATE.Retry)
        {
            inGameProc.ChangeFishingState(FISHING_STATE.Waiting);
        }

        SetCamState(MAIN_CAM_STATE.PostWaiting);
    }

    private void UpdateWaiting()
    {
        // Once the pitch is within 0.01 degrees of the start pitch, the rotation snaps exactly and
        // hands off as PerfectCasting does. Until then it eases at rate 1.5, and the FOV slowly
        // returns to 60 after a perfect cast.
        if (MathUtil.IsFloatValueEqual(m_tmThis.eulerAngles.x, MapEnvData.vMainCamInitRot.x, 0.01f))
        {
            m_tmThis.eulerAngles = MapEnvData.vMainCamInitRot;

            InGameProc inGameProc = Singleton<InGameProc>.Instance;
            if (inGameProc.m_InGameCastingUI.eSuccessState != SUCCESS_STATE.Retry)
            {
                Singleton<InGameProc>.Instance.ChangeFishingState(FISHING_STATE.Waiting);
            }

            SetCamState(MAIN_CAM_STATE.PostWaiting);
        }
        else
        {
            m_tmThis.eulerAngles = MathUtil.SimpleFeedback(m_tmThis.eulerAngles, MapEnvData.vMainCamInitRot, 1.5f, Time.deltaTime);
            if (CastingGageData.bPerfect == true)
            {
                Camera.main.fieldOfView = MathUtil.SimpleFeedbackFloat(Camera.main.fieldOfView, 60f, 0.1f, Time.deltaTime);
            }
        }
    }

    private void UpdatePostWaiting()
    {
        // Keeps easing rotation and FOV until other code changes the state.
        if (MathUtil.IsFloatValueEqual(m_tmThis.eulerAngles.x, MapEnvData.vMainCamInitRot.x, 0.01f) == false)
        {
            m_tmThis.eulerAngles = MathUtil.SimpleFeedback(m_tmThis.eulerAngles, MapEnvData.vMainCamInitRot, 1.5f, Time.deltaTime);
        }

        if (CastingGageData.bPerfect == true)
        {
            Camera.main.fieldOfView = MathUtil.SimpleFeedbackFloat(Camera.main.fieldOfView, 60f, 0.1f, Time.deltaTime);
        }
    }

    private void UpdateFishChase()
    {
        // One-shot chase setup. The plane faces +z through the lure's waiting position, and the
        // camera's forward ray meets it at the virtual target, so the first LookAt keeps the
        // current view. Starting the tracked position at the fish makes the first chase steps near
        // zero.
        ResetShakingValue();

        m_FishObject = Singleton<InGameProc>.Instance.m_FishObject;
        m_vCurrFishPos = TackleData.vWatingLurePos;

        Plane pxyPlane = new Plane(Vector3.forward, m_vCurrFishPos);
        MathUtil.IntersectLinePlane(m_tmThis.position, m_tmThis.forward, pxyPlane, out m_vVirtualTarget);

        m_vCurrPos = m_vCurrFishPos;
        ChaseVertical(1f, m_fChaseVSpeed);
        ChaseHorizontal(1f, InGameData.fChaseHSpeed);

        SetCamState(MAIN_CAM_STATE.PostFishChase);
    }

    private void UpdatePostFishChase()
    {
        // Per-frame chase: sample the angles and fish position, step the tracked position and
        // target, turn to the target, apply shaking, and ease the FOV back to 60.
        m_vCurrAng = m_tmThis.eulerAngles;
        m_vCurrFishPos = m_FishObject.GetPosition();

        ChaseVertical(1f, m_fChaseVSpeed);
        ChaseHorizontal(1f, InGameData.fChaseHSpeed);

        m_tmThis.LookAt(m_vVirtualTarget);

        if (m_bIsShaking == true)
        {
            CameraShaking();
        }

        if (MathUtil.IsFloatValueEqual(Camera.main.fieldOfView, 60f, 0.01f) == false)
        {
            Camera.main.fieldOfView = MathUtil.SimpleFeedbackFloat(Camera.main.fieldOfView, 60f, 7f, Time.deltaTime);
        }

    }

    private void CameraShaking()
    {
        // When a shake ends, ResetShakingValue clears it and recomputes the amplitude from the
        // fish length for the next shake.
        if (DoCameraShaking() == false)
        {
            ResetShakingValue();
        }
    }

    private void UpdateZoomInOut()
    {
        // Chases at the zoom speeds and runs a two-phase FOV change, starting from m_fCurrFOV
        // rather than the camera's current FOV.
        m_vCurrAng = m_tmThis.eulerAngles;
        m_vCurrFishPos = m_FishObject.GetPosition();

        ChaseVertical(1f, InGameData.fZoomVSpeed);
        ChaseHorizontal(1f, InGameData.fZoomHSpeed);

        m_tmThis.LookAt(m_vVirtualTarget);

        if (m_bIsShaking == true)
        {
            CameraShaking();
        }

        if (m_bZoomIn == true)
        {
            // Phase one zooms toward 37 until the fish has risen above y 0 and fallen back below
            // it. For example, y 0.3 sets m_bUpWater and a later y -0.1 starts phase two; that
            // frame returns before writing the FOV.
            if (m_vCurrFishPos.y > 0f)
            {
                m_bUpWater = true;
            }

            if (m_bUpWater == true && m_vCurrFishPos.y < 0f)
            {
                m_bZoomIn = false;
                InGameInfo.m_bCamZoomIn = false;

                if (m_bSlowMotion == true)
                {
                    Singleton<InGameProc>.Instance.m_FishObject.SetAniSpeed(0.7f);
                }
                return;
            }
            else
            {
                m_fCurrFOV = MathUtil.SimpleFeedbackFloat(m_fCurrFOV, 37f, 7f, Time.deltaTime);
            }
        }
        else
        {
            // Phase two eases toward 60 at rate 2. Within 0.05 of 60 it restores the animation
            // speed, ends shaking, snaps the FOV to 60 and returns to PostFishChase.
            if (MathUtil.IsFloatValueEqual(m_fCurrFOV, 60f, 0.05f))
            {
                if (m_bSlowMotion == true)
                {
                    Singleton<InGameProc>.Instance.m_FishObject.SetAniSpeed(1f); 
                }

                if (m_bIsShaking == true)
                    ResetShakingValue();

                m_fCurrFOV = 60f;
                m_tmThis.camera.fieldOfView = m_fCurrFOV;

                SetCamState(MAIN_CAM_STATE.PostFishChase);
            }
            else m_fCurrFOV = MathUtil.SimpleFeedbackFloat(m_fCurrFOV, 60f, 2f, Time.deltaTime);
        }

        m_tmThis.camera.fieldOfView = m_fCurrFOV;
    }

    private void UpdateLanding()
    {
        SetCamState(MAIN_CAM_STATE.LandingLookDown);
    }

    private void UpdateLandingLookDown()
    {
        Vector3 vLureDummyPos = m_FishObject.GetLureDummyPosition();
        Vector3 vLookUp = m_tmThis.forward;
        Vector3 vLureForward = vLureDummyPos - m_tmThis.position;

        // Zeroing x leaves only the pitch gap between the view and the lure.
        vLureForward.x = 0f;

        Vector3 vCross = Vector3.Cross(vLookUp, vLureForward);
        // Cross(forward, lure).x is negative once the lure is above the view line: forward +z and
        // lure +y give x = -1. Then the lift values are set and LookUp begins; until then the
        // camera slides toward x 0.
        if (vCross.x < 0f)
        {
            // The jump height scale is clamped to [0.5, 1.5] and shifted to a 0..1 weight between
            // each min and max. A scale of 1.2 gives 0.7, so each value is min + 0.7 * (max -
            // min); a scale of 2.0 gives 1, the max.
            float fSakuraNorm = TargetFishInfo.m_fJumpHeightScale;
            if (fSakuraNorm < 0.5f)
            {
                fSakuraNorm = 0.5f;
            }
            else if (fSakuraNorm > 1.5f)
            {
                fSakuraNorm = 1.5f;
            }
            fSakuraNorm -= 0.5f;

            // A special hit picks the Long tuning set; otherwise the Short set is used.
            if (TargetFishInfo.m_bSpecialHit == true) // 롱계열의 특수타격을 했는가
            {
                m_fLiftRotZ = FishDefData.fCamRotLongMinZ + ((FishDefData.fCamRotLongMaxZ - FishDefData.fCamRotLongMinZ) * fSakuraNorm);
                m_fLiftRotZSpeed = FishDefData.fCamRotSpeedLongMinZ + ((FishDefData.fCamRotSpeedLongMaxZ - FishDefData.fCamRotSpeedLongMinZ) * fSakuraNorm);
                m_fLiftSpeed = FishDefData.fLiftCamSpeedLongMin + ((FishDefData.fLiftCamSpeedLongMax - FishDefData.fLiftCamSpeedLongMin) * fSakuraNorm);
            }
            else
            {
                m_fLiftRotZ = FishDefData.fCamRotShortMinZ + ((FishDefData.fCamRotShortMaxZ - FishDefData.fCamRotShortMinZ) * fSakuraNorm);
                m_fLiftRotZSpeed = FishDefData.fCamRotSpeedShortMinZ + ((FishDefData.fCamRotSpeedShortMaxZ - FishDefData.fCamRotSpeedShortMinZ) * fSakuraNorm);
                m_fLiftSpeed = FishDefData.fLiftCamSpeedShortMin + ((FishDefData.fLiftCamSpeedShortMax - FishDefData.fLiftCamSpeedShortMin) * fSakuraNorm);
            }

            SetCamState(MAIN_CAM_STATE.LandingLookUp);
        }
        else
        {
            Vector3 vCurrPos = m_tmThis.position;
            vCurrPos.x = MathUtil.SimpleFeedbackFloat(vCurrPos.x, 0f, 10.0f, Time.deltaTime);
            m_tmThis.position = vCurrPos;
        }
    }

    private void UpdateLandingLookUp()
    {
        Vector3 vLureDummyPos = m_FishObject.GetLureDummyPosition();
        Vector3 vLookUp = m_tmThis.forward;
        Vector3 vLureForward = vLureDummyPos - m_tmThis.position;

        vLureForward.x = 0f;
        float fAngle = Vector3.Angle(vLookUp, vLureForward);
        // The feedback result is a smaller gap, and rotating by the difference tilts the camera up
        // by that much: a gap of 20 eased to 15 gives Rotate(-5).
        float fDestAngle = MathUtil.SimpleFeedbackFloat(fAngle, 0f, m_fLiftSpeed, Time.deltaTime);
        Vector3 vCurrAngle = m_tmThis.eulerAngles;

        // Pitch changes only while euler x is between 0 and 90, that is, while the camera still
        // looks below horizontal. Roll eases to m_fLiftRotZ and the FOV narrows toward 40 every
        // frame.
        if (vCurrAngle.x < 90f && vCurrAngle.x > 0f)
        {
            m_tmThis.Rotate(fDestAngle - fAngle, 0f, 0f);
        }

        vCurrAngle = m_tmThis.eulerAngles;
        vCurrAngle.z = MathUtil.SimpleFeedbackFloat(vCurrAngle.z, m_fLiftRotZ, m_fLiftRotZSpeed, Time.deltaTime);
        m_tmThis.eulerAngles = vCurrAngle;

        ZoomInForLanding();
    }

    private void UpdateRetry()
    {
        // Goes to Ready, whose next Update resets the camera and enters Idle.
        SetCamState(MAIN_CAM_STATE.Ready);
    }

    private void MoveFowardForLanding()
    {
        // Moves the camera forward along z at 0.15 units per second, stopping at z 0.1.
        Vector3 vCurrPos = m_tmThis.position;
        vCurrPos.z += Time.deltaTime * 0.15f;

        if (vCurrPos.z > 0.1f)
        {
            vCurrPos.z = 0.1f;
        }

        m_tmThis.position = vCurrPos;
    }

    private void ZoomInForLanding()
    {
        Camera.main.fieldOfView = MathUtil.SimpleFeedbackFloat(Camera.main.fieldOfView, 40f, 3.5f, Time.deltaTime);
    }

    public void ActiveRenderTexture(bool bActive)
    {
        // Switches this object's camera between the off-screen target and drawing straight to the
        // screen.
        if (bActive)
            camera.targetTexture = m_RenderTexture;
        else
            camera.targetTexture = null;
    }


    // 모든 렌더되는 객체가 렌더 된 후 호출된다.
    void OnPostRender()
    {
        // After the camera renders, DOF pass 0 runs twice: the full-size frame into the first
        // 256x256 target, then that target into the second. The getters expose all three textures.
        if (PostEffectType.bDOF)
        {
            Graphics.Blit(m_RenderTexture, m_DownSizeRT1st, m_DofMaterial, 0);
            Graphics.Blit(m_DownSizeRT1st, m_DownSizeRT2nd, m_DofMaterial, 0);
        }
    }

    private void TestLiftingValue()
    {
        // Tuning aid: key presses raise or lower the Short lift values in steps of 0.05. Q/W, E/R
        // and T/Y adjust the max set; C/V, B/N and M/Comma adjust the min set. The current values
        // are shown through the InGameProc debug text.
        if (Input.GetKeyUp(KeyCode.Q))
        {
            FishDefData.fLiftCamSpeedShortMax += 0.05f;
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            FishDefData.fLiftCamSpeedShortMax -= 0.05f;
        }

        if (Input.GetKeyUp(KeyCode.E))
        {
            FishDefData.fCamRotShortMaxZ += 0.05f;
        }
        if (Input.GetKeyUp(KeyCode.R))
        {
            FishDefData.fCamRotShortMaxZ -= 0.05f;
        }

        if (Input.GetKeyUp(KeyCode.T))
        {
            FishDefData.fCamRotSpeedShortMaxZ += 0.05f;
        }
        if (Input.GetKeyUp(KeyCode.Y))
        {
            FishDefData.fCamRotSpeedShortMaxZ -= 0.05f;
        }

        Singleton<InGameProc>.Instance.ShowDebugInfo("Lift Speed Max : " + FishDefData.fLiftCamSpeedShortMax.ToString(),
            "Rotation Z Max : " + FishDefData.fCamRotShortMaxZ.ToString(),
            "Rotation Z Speed Max : " + FishDefData.fCamRotSpeedShortMaxZ
            , string.Empty,
            string.Empty);

        if (Input.GetKeyUp(KeyCode.C))
        {
            FishDefData.fLiftCamSpeedShortMin += 0.05f;
        }
        if (Input.GetKeyUp(KeyCode.V))
        {
            FishDefData.fLiftCamSpeedShortMin -= 0.05f;
        }

        if (Input.GetKeyUp(KeyCode.B))
        {
            FishDefData.fCamRotShortMinZ += 0.05f;
        }
        if (Input.GetKeyUp(KeyCode.N))
        {
            FishDefData.fCamRotShortMinZ -= 0.05f;
        }

        if (Input.GetKeyUp(KeyCode.M))
        {
            FishDefData.fCamRotSpeedShortMinZ += 0.05f;
        }
        if (Input.GetKeyUp(KeyCode.Comma))
        {
            FishDefData.fCamRotSpeedShortMinZ -= 0.05f;
        }

        Singleton<InGameProc>.Instance.ShowDebugInfo2("Lift Speed Min : " + FishDefData.fLiftCamSpeedShortMin.ToString(), 
            "Rotation Z Min : " + FishDefData.fCamRotShortMinZ.ToString(),
            "Rotation Z Speed Min : " + FishDefData.fCamRotSpeedShortMinZ,
            string.Empty,
            string.Empty);
    }
}
