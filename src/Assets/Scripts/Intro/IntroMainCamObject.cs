using UnityEngine;

/// <summary>
/// Values index the update table, so they must stay contiguous from 0 up to EndOfEnum. InvalidState
/// is -1 so it can never be a table index.
/// </summary>
public enum MAIN_CAM_STATE
{
	Ready,
	Idle,
	CastLookUp,
	CastLookDown,
	Waiting,
	PostWaiting,
	PerfectCasting,
	FishChase,
	PostFishChase,
	ZoomInOut,
	Landing,
	LandingLookUp,
	LandingLookDown,
	Retry,

	/// <summary>
	/// EndOfEnum sizes the delegate table built in Start. Num is the same count under another name.
	/// </summary>
	EndOfEnum,
	Num = EndOfEnum,
	InvalidState = -1,
}

/// <summary>
/// Drives the intro camera as a per-frame state machine. Nothing happens until some caller picks a
/// state other than InvalidState.
/// </summary>
public class IntroMainCamObject : MonoBehaviour
{
	// camera variables
	private float m_fMoveX;
	private float m_fMoveY;
	
	// zoom variables
	private bool m_bZoomIn;
	private bool m_bUpWater;
	private float m_fCurrFOV;
	
	// chase variables
	private float m_fChaseVSpeed;
	
	// shaking variables
	private float m_fAccumTime;
	private float m_fShakingVal;
	
	private float m_fIncAngle;
	
	private Vector3 m_vCurrAng;
	private Vector3 m_vCurrPos;
	private Vector3 m_vCurrFishPos;
	private Vector3 m_vVirtualTarget;
	
	private Transform m_tmThis;
	
	private IntroFishObject m_FishObject;
	private IntroMovie m_IntroMovie;
	
	// update camera func
	private MAIN_CAM_STATE m_eMainCamState;
	private delegate void UpdateMainCamFunc();
	UpdateMainCamFunc[] m_delUpdateMainCamFunc;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		this.m_tmThis = this.transform;
		// Start in InvalidState so Update does nothing until a caller selects a state.
		this.m_eMainCamState = MAIN_CAM_STATE.InvalidState;
		
		this.InitCamera();
		
		// update camera func
		this.m_delUpdateMainCamFunc = new UpdateMainCamFunc[(int)MAIN_CAM_STATE.EndOfEnum];
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Ready] = UpdateReady;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Idle] = UpdateIdle;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.CastLookUp] = UpdateCastLookUp;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.CastLookDown] = UpdateCastLookDown;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.PerfectCasting] = UpdatePerfectCasting;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.Waiting] = UpdateWaiting;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.PostWaiting] = UpdatePostWaiting;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.FishChase] = UpdateFishChase;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.PostFishChase] = UpdatePostFishChase;
		this.m_delUpdateMainCamFunc[(int)MAIN_CAM_STATE.ZoomInOut] = UpdateZoomInOut;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update()
	{
		if(this.m_eMainCamState == MAIN_CAM_STATE.InvalidState)
			return;
		
		this.m_delUpdateMainCamFunc[(int)this.m_eMainCamState]();
	}

	/// <summary>
	/// Sets the play zoom in out.
	/// </summary>
	public void PlayZoomInOut()
	{
		// m_bUpWater is cleared so the zoom only ends after the fish rises above y = 0 and then
		// drops below it again.
		this.m_bZoomIn = true;
		this.m_bUpWater = false;
		
		InGameInfo.m_bCamZoomIn = true;
		
		this.SetCamState(MAIN_CAM_STATE.ZoomInOut);
	}
	
	/// <summary>
	/// Sets the cam F O.
	/// </summary>
	/// <param name='fFOV'>
	/// F O.
	/// </param>
	public void SetCamFOV(float fFOV)
	{
		this.m_tmThis.camera.fieldOfView = fFOV;
	}

	/// <summary>
	/// Inits the camera.
	/// </summary>
	public void InitCamera()
	{
		this.m_fMoveX = 0.0f;
		
		this.m_bZoomIn = true;
		
		InGameInfo.m_bCamZoomIn = false;
		
		this.m_fChaseVSpeed = InGameData.fChaseSoftVSpeed;
		
		// m_fCurrFOV is kept equal to the camera FOV. UpdateZoomInOut eases m_fCurrFOV, not the
		// camera value.
		this.m_tmThis.camera.fieldOfView = this.m_fCurrFOV = 60.0f;
		
		Quaternion qInitRot = Quaternion.identity;
		qInitRot.eulerAngles = MapEnvData.vMainCamInitRot;
		this.m_tmThis.rotation = qInitRot;
		this.m_tmThis.position = MapEnvData.vMainCamInitPos;
		
		GameObject gameObject = GameObject.FindWithTag("MainCamera");

		// The tagged object may be missing. The base FindMovie then stores null rather than
		// throwing.
		this.FindMovie(gameObject);
	}

	// what the camera reaches in the movie that runs it (the credits' camera: CreditProc)
	protected virtual void FindMovie(GameObject goMainCam) { this.m_IntroMovie = goMainCam ? goMainCam.GetComponent<IntroMovie>() : null; }
	protected virtual Vector3 GetLurePosition() { return this.m_IntroMovie.m_IntroLureObject.GetPosition(); }
	protected virtual IntroFishObject GetFish() { return this.m_IntroMovie.m_IntroFishObject; }
	protected virtual void StartWaiting() { this.m_IntroMovie.SetIntroMovieState(INTRO_STATE.Waiting); }

	/// <summary>
	/// Chase the vertical.
	/// </summary>
	/// <param name='fFeedBackSpeed'>
	/// feed back speed
	/// </param>
	/// <param name='fChasingSpeed'>
	/// chasing speed
	/// </param>
	private void ChaseVertical(float fFeedBackSpeed, float fChasingSpeed)
	{
		// Stops following while the pitch is past the initial pitch and the target is below
		// fUnderWaterDepth. m_fMoveY then keeps last frame's step.
		if(this.m_vCurrAng.x > MapEnvData.vMainCamInitRot.x &&
			this.m_vCurrFishPos.y < InGameData.fUnderWaterDepth)
			return;

		m_fMoveY = MathUtil.SimpleFeedbackFloat(this.m_vCurrPos.y, this.m_vCurrFishPos.y, fFeedBackSpeed, Time.deltaTime);
		// m_fMoveY becomes this frame's step, not a position. Shifting the target and m_vCurrPos
		// by the same step moves the look point without changing their offset.
		this.m_fMoveY = (this.m_fMoveY - this.m_vCurrPos.y) * fChasingSpeed;
		this.m_vVirtualTarget.y += this.m_fMoveY;
		this.m_vCurrPos.y += this.m_fMoveY;
	}

	/// <summary>
	/// Chase the horizontal.
	/// </summary>
	/// <param name='fFeedBackSpeed'>
	/// feed back speed
	/// </param>
	/// <param name='fChasingSpeed'>
	/// chasing speed
	/// </param>
	private void ChaseHorizontal(float fFeedBackSpeed, float fChasingSpeed)
	{
		// eulerAngles.y lies in [0, 360), so the second range covers yaw to the other side of
		// zero.
		if( this.m_vCurrAng.y > 5.007409f &&
			this.m_vCurrAng.y < 180.0f )
		{
			if(this.m_vCurrFishPos.x > 0.655578f)
				return;
		}
		else if( this.m_vCurrAng.y > 180.0f &&
				 	this.m_vCurrAng.y < 355.0197f )
		{
			if(this.m_vCurrFishPos.x < -1.179421f)
				return;
		}

		m_fMoveX = MathUtil.SimpleFeedbackFloat(this.m_vCurrPos.x, this.m_vCurrFishPos.x, fFeedBackSpeed, Time.deltaTime);
		this.m_fMoveX = (this.m_fMoveX - this.m_vCurrPos.x) * fChasingSpeed;
		this.m_vVirtualTarget.x += this.m_fMoveX;
		this.m_vCurrPos.x += this.m_fMoveX;
	}

	/// <summary>
	/// Gets the move x.
	/// </summary>
	/// <returns>
	/// move x
	/// </returns>
	public float GetMoveX()
	{
		// This is the last horizontal step taken. It keeps its old value on frames where
		// ChaseHorizontal returned early.
		return this.m_fMoveX;
	}

	/// <summary>
	/// Gets the forward.
	/// </summary>
	/// <returns>
	/// The forward.
	/// </returns>
	public Vector3 GetForward()
	{
		return this.m_tmThis.forward;
	}

	/// <summary>
	/// Sets the chasing V speed.
	/// </summary>
	/// <param name='fSpeed'>
	/// chasing vert speed
	/// </param>
	public void SetChasingVSpeed(float fSpeed)
	{
		this.m_fChaseVSpeed = fSpeed;
	}
	
	/// <summary>
	/// Gets the state of the cam.
	/// </summary>
	/// <returns>
	/// The cam state.
	/// </returns>
	public MAIN_CAM_STATE GetCamState()
	{
		return this.m_eMainCamState;
	}
	
	/// <summary>
	/// Sets the state of the cam.
	/// </summary>
	/// <param name='eState'>
	/// State.
	/// </param>
	public void SetCamState(MAIN_CAM_STATE eState)
	{
		// Only the state changes here. Nothing is re-initialised, so a state's own fields keep
		// their last values.
		if(this.m_eMainCamState != eState)
			this.m_eMainCamState = eState;
	}

	/// <summary>
	/// Updates the ready.
	/// </summary>
	private void UpdateReady()
	{
		// Runs once, then hands over to Idle.
		InitCamera();
		
		this.SetCamState(MAIN_CAM_STATE.Idle);
	}

	/// <summary>
	/// Updates the idle.
	/// </summary>
	private void UpdateIdle()
	{
		
	}

	/// <summary>
	/// Updates the cast look up.
	/// </summary>
	private void UpdateCastLookUp()
	{
		Vector3 vTargetPos = GetLurePosition();

		Vector3 vToTarget = vTargetPos - this.m_tmThis.position;
		Vector3 vCross = Vector3.Cross(vToTarget, this.m_tmThis.forward);

		// The sign of the cross product's x shows which side of forward the lure lies, about the x
		// axis. Once it flips, pitching up stops.
		if(vCross.x < 0.0f)
		{
			this.SetCamState(MAIN_CAM_STATE.CastLookDown);
		}
		else
		{
			float fAngle = Vector3.Angle(vToTarget, this.m_tmThis.forward);
			fAngle = MathUtil.SimpleFeedbackFloat(0.0f, fAngle, 0.9f, Time.deltaTime);
			this.m_tmThis.Rotate(-fAngle, 0.0f, 0.0f);

			this.m_tmThis.camera.fieldOfView = MathUtil.SimpleFeedbackFloat(this.m_tmThis.camera.fieldOfView , 27.0f, 2.5f, Time.deltaTime);
		}
	}

	/// <summary>
	/// Updates the cast look down.
	/// </summary>
	private void UpdateCastLookDown()
	{
		// This state never leaves by itself. Another caller must change it.
		this.m_tmThis.eulerAngles = MathUtil.SimpleFeedback(this.m_tmThis.eulerAngles, MapEnvData.vMainCamInitRot, 1.0f, Time.deltaTime);

		this.m_tmThis.camera.fieldOfView = MathUtil.SimpleFeedbackFloat(this.m_tmThis.camera.fieldOfView , 27.0f, 2.5f, Time.deltaTime);
	}

	/// <summary>
	/// Updates the perfect casting.
	/// </summary>
	private void UpdatePerfectCasting()
	{
		// A single frame: the movie enters Waiting, and the camera skips its own Waiting state.
		this.StartWaiting();
		
		this.SetCamState(MAIN_CAM_STATE.PostWaiting);
	}

	/// <summary>
	/// Updates the waiting.
	/// </summary>
	private void UpdateWaiting()
	{
		
	}

	/// <summary>
	/// Updates the post waiting.
	/// </summary>
	private void UpdatePostWaiting()
	{
		if(!MathUtil.IsFloatValueEqual(this.m_tmThis.eulerAngles.x, MapEnvData.vMainCamInitRot.x, 0.01f))
		{
			this.m_tmThis.eulerAngles = MathUtil.SimpleFeedback(this.m_tmThis.eulerAngles, MapEnvData.vMainCamInitRot, 1.5f, Time.deltaTime);
		}
		
		this.m_tmThis.camera.fieldOfView = MathUtil.SimpleFeedbackFloat(this.m_tmThis.camera.fieldOfView, 60.0f , 0.1f, Time.deltaTime);
	}

	/// <summary>
	/// Updates the fish chase.
	/// </summary>
	private void UpdateFishChase()
	{
		// The fish is cached only here. PostFishChase and ZoomInOut read m_FishObject, so
		// FishChase must run first.
		this.m_FishObject = this.GetFish();
		
		this.m_vCurrFishPos = TackleData.vWatingLurePos;
		
		// The virtual target is where the camera's forward ray meets the plane z = lure z. Chasing
		// moves this point, not the camera.
		Plane xyplane = new Plane(Vector3.forward, this.m_vCurrFishPos); 
		MathUtil.IntersectLinePlane(this.m_tmThis.position, this.m_tmThis.forward, xyplane, out this.m_vVirtualTarget);
		
		this.m_vCurrPos = this.m_vCurrFishPos;
		
		this.ChaseVertical(1.0f, this.m_fChaseVSpeed);
		this.ChaseHorizontal(1.0f, InGameData.fChaseHSpeed);
		
		this.SetCamState(MAIN_CAM_STATE.PostFishChase);
	}

	/// <summary>
	/// Updates the post fish chase.
	/// </summary>
	private void UpdatePostFishChase()
	{
		// The chase limits read m_vCurrAng, so it must be refreshed before chasing.
		this.m_vCurrAng = this.m_tmThis.eulerAngles;

		this.m_vCurrFishPos = this.m_FishObject.GetPosition();

		this.ChaseVertical(1.0f, this.m_fChaseVSpeed);
		this.ChaseHorizontal(1.0f, InGameData.fChaseHSpeed);			
		
		// LookAt comes after both chase steps so it aims at this frame's moved target.
		this.m_tmThis.LookAt(this.m_vVirtualTarget);

		if(!MathUtil.IsFloatValueEqual(this.m_tmThis.camera.fieldOfView, 60.0f, 0.01f))
		{
			this.m_tmThis.camera.fieldOfView = MathUtil.SimpleFeedbackFloat(this.m_tmThis.camera.fieldOfView, 60.0f , 7.0f, Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Cameras the shaking.
	/// </summary>
	private void CameraShaking()
	{
	}

	/// <summary>
	/// Updates the zoom in out.
	/// </summary>
	private void UpdateZoomInOut()
	{
		this.m_vCurrAng = this.m_tmThis.eulerAngles;

		this.m_vCurrFishPos = this.m_FishObject.GetPosition();
		// The camera aims 0.5 above the fish while zooming.
		this.m_vCurrFishPos.y += 0.5f;

		this.ChaseVertical(3.0f, InGameData.fZoomVSpeed);
		this.ChaseHorizontal(1.0f, InGameData.fZoomHSpeed);
		
		this.m_tmThis.LookAt(this.m_vVirtualTarget);

		if(this.m_bZoomIn)
		{
			if(this.m_vCurrFishPos.y > 0.0f)
				this.m_bUpWater = true;
			
			// Zoom-in ends at the first frame the fish is below y = 0 after having been above it.
			// The camera goes Idle and the fish animation slows to 0.7.
			if(this.m_bUpWater && this.m_vCurrFishPos.y < 0.0f)
			{
				this.m_bZoomIn = false;
				
				InGameInfo.m_bCamZoomIn = false;
				
				this.SetCamState(MAIN_CAM_STATE.Idle);
				
				GetFish().SetAniSpeed(0.7f);
				
				return;
			}
			
			this.m_fCurrFOV = MathUtil.SimpleFeedbackFloat(this.m_fCurrFOV , 15.0f, 7.0f, Time.deltaTime);
		}
		else
		{
			// Zoom-out snaps to exactly 60 once within 0.05, restores animation speed 1, and
			// returns to PostFishChase.
			if(MathUtil.IsFloatValueEqual(this.m_fCurrFOV, 60.0f, 0.05f))
			{
				GetFish().SetAniSpeed(1.0f);
				
				this.m_fCurrFOV = 60.0f;
				this.m_tmThis.camera.fieldOfView = this.m_fCurrFOV;
				this.SetCamState(MAIN_CAM_STATE.PostFishChase);
				return;
			}

			this.m_fCurrFOV = MathUtil.SimpleFeedbackFloat(this.m_fCurrFOV, 60.0f , 2.0f, Time.deltaTime);
		}
		
		this.m_tmThis.camera.fieldOfView = this.m_fCurrFOV;
	}

}
