/*
 * Animates a fishing rod built from seven bones and six line guides, playing a cast, waiting,
 * pulling, slack and release cycle as a per-frame state machine. Init must run before Start,
 * because Start reads the bone pull-rotation arrays that Init allocates. Update calls the handler
 * for the current ROD_STATE and then refreshes the fishing line. Some states move on by
 * themselves, but nothing in this class switches to WindUp, Hooking, Straighten, Landing,
 * LineBreaking or ContinuePulling, so those states come from outside callers of SetRodState. The
 * class also reads and writes shared static flags in InGameInfo and EquipInfo.
 */
using UnityEngine;

public enum ROD_STATE
{
	Ready,
	Idle,
	
	/// <summary>
	/// WindUp through ReleasePulling each map to one Update handler in the table built by Start;
	/// EndOfEnum sizes that table.
	/// </summary>
	WindUp,			// cast ready
	Casting,		// casting
	PostCasting,	// post casting
	Waiting,		// waiting
	Hooking,		// nip
	Pulling,		// pulling
	
	Landing,		// landing
	
	LineBreaking,	// line breaking
	Straighten,		// straighten the line
	Vibrating,		// vibrating
	PostVibrating,	// post vibrating
	ContinuePulling, // continue pulling
	ReleasePulling,	// releasing
	
	EndOfEnum,
	
	/// <summary>
	/// Used by Pause to stop Update from dispatching; it has no handler and must never index the
	/// table.
	/// </summary>
	InvalidState = -1,
}

public class IntroRodObject : MonoBehaviour
{
	// pulling variables
	private Vector3 m_vJerkTargetPos;
	/// <summary>
	/// Fraction of the pull stroke done so far, from 0 (rod at rest) to 1 (rod moved the full
	/// m_fPullMagnitude toward the pull dummy).
	/// </summary>
	private float m_fPullCurrT;
	/// <summary>
	/// Distance from the rod to the pull dummy, measured once in Init; a full stroke moves the rod
	/// this far.
	/// </summary>
	private float m_fPullMagnitude;
	
	// cast variables
	private int m_iVibBoneIdx = 0;
	/// <summary>
	/// Timer for the current state. Update adds deltaTime every frame, and the states reset it when
	/// they hand over.
	/// </summary>
	private float m_fAccumTime = 0.0f;		
	private float m_fAccumTime2nd = 0.0f;	
	private float m_fAmplitude = 0.0f; 
	
	private float m_fReadyToCastSpeed = 0.3f;
	
	/// <summary>
	/// Bone local angles used as the base for vibration and pulling; RodRotation moves their z
	/// values toward the pull start or end angles.
	/// </summary>
	private Vector3[] m_vBoneOrgRot;
	/// <summary>
	/// How fast RodRotation and RodPosition ease back toward rest; set to 15 before pulling and 11
	/// before a release.
	/// </summary>
	private float m_fReleaseSpeed = 0.0f;
	
	private float m_fPrevFishPosX = 0.0f;
	public float Temp_m_fPrevFishPosX
	{
		get { return this.m_fPrevFishPosX;}
	}
	
	/// <summary>
	/// Set from TackleData limits in Start, UpdateReady and UpdateLanding; within this class it is
	/// only read through _TestCode1.
	/// </summary>
	private float m_fRodAngLimit = 0.0f;
	public float _TestCode1
	{
		get { return this.m_fRodAngLimit;}
	}
	
	private Quaternion m_qInitRot;
	private Quaternion m_qInitBoneRot;
	private Quaternion m_qCastStartRot;
	private Quaternion m_qCastEndRot;
	private Quaternion m_qRodObjectRot;
	
	private Vector3 m_vPullEndPos;
	private Vector3[] m_vBonePullStartRot;
	private Vector3[] m_vBonePullEndRot;
	
	private Transform m_tmThis;
	private Transform[] m_tmBone;
	private Transform[] m_tmGuide;
	private Transform m_tmPullDummy;
	
	private IntroMovie m_IntroMovie;
	
	private ROD_STATE m_eRodState;
	/// <summary>
	/// Holds the state saved by Pause so that Resume can restore it.
	/// </summary>
	private ROD_STATE m_eOldRodState; // Pause, resume
	
	// update rod function ( casting )
	private delegate void UpdateRodFunc();
	UpdateRodFunc[] m_delUpdateRodFunc;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Start runs after Init, because m_vBonePullStartRot must already be allocated and filled
		// for the bone rotation below.
		this.m_fRodAngLimit = TackleData.fReadyRodAngLimit;
		
		// setting quaternion
		this.m_qInitRot = Quaternion.identity;
		this.m_qInitRot.eulerAngles = TackleData.vRodInitRot;
		this.m_qInitBoneRot = Quaternion.identity;
		// Bone 0's rest rotation is its pull-start angle, with z taken from TackleData; Reset puts
		// bone 0 back to this.
		this.m_qInitBoneRot.eulerAngles = this.m_vBonePullStartRot[0];
		this.m_qCastStartRot = Quaternion.identity;
		this.m_qCastStartRot.eulerAngles = TackleData.vRodCastStartRot;
		this.m_qCastEndRot = Quaternion.identity;
		this.m_qCastEndRot.eulerAngles = TackleData.vRodCastEndRot;

		GameObject gameObject = GameObject.FindWithTag("MainCamera");
		this.FindMovie(gameObject);
		
		this.m_eRodState = ROD_STATE.Ready;
		
		// update rod func
		this.m_delUpdateRodFunc = new UpdateRodFunc[(int)ROD_STATE.EndOfEnum];
		this.m_delUpdateRodFunc[(int)ROD_STATE.Ready] = UpdateReady;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Idle] = UpdateIdle;
		this.m_delUpdateRodFunc[(int)ROD_STATE.WindUp] = UpdateWindUp;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Casting] = UpdateCasting;
		this.m_delUpdateRodFunc[(int)ROD_STATE.PostCasting] = UpdatePostCasting;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Waiting] = UpdateWaiting;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Hooking] = UpdateHooking;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Pulling] = UpdatePulling;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Landing] = UpdateLanding;
		this.m_delUpdateRodFunc[(int)ROD_STATE.LineBreaking] = UpdateLineBreaking;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Straighten] = UpdateStraighten;
		this.m_delUpdateRodFunc[(int)ROD_STATE.Vibrating] = UpdateVibrating;
		this.m_delUpdateRodFunc[(int)ROD_STATE.PostVibrating] = UpdatePostVibrating;
		this.m_delUpdateRodFunc[(int)ROD_STATE.ContinuePulling] = UpdateContinuePulling;
		this.m_delUpdateRodFunc[(int)ROD_STATE.ReleasePulling] = UpdateReleasePulling;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// When paused, nothing runs, including the timer and the guide-line update.
		if(this.m_eRodState == ROD_STATE.InvalidState)
			return;
			
		// Adds to the state timer before the handler runs, so handlers that compare m_fAccumTime
		// see this frame's time included.
		this.m_fAccumTime += Time.deltaTime;

		this.m_delUpdateRodFunc[(int)this.m_eRodState]();
		
		// Runs after the state handler so the line follows the rod pose set this frame.
		this.UpdateGuideLine();
	}

	// what the rod reaches in the movie that runs it (the credits' rod: CreditProc)
	protected virtual void FindMovie(GameObject goMainCam) { this.m_IntroMovie = goMainCam.GetComponent<IntroMovie>(); }
	/// <summary>
	/// Skips the update when the movie has no line object.
	/// </summary>
	protected virtual void UpdateGuideLine() { if(this.m_IntroMovie.m_IntroFishLineObject) this.m_IntroMovie.m_IntroFishLineObject.UpdateGuideLine(); }
	protected virtual Vector3 GetFishPosition() { return this.m_IntroMovie.m_IntroFishObject.GetPosition(); }
	protected virtual IntroLureObject GetLure() { return this.m_IntroMovie.m_IntroLureObject; }
	protected virtual void PlayEffectSound(INTRO_EFFECT_SOUND eSound) { this.m_IntroMovie.PlayEffectSound(eSound); }

	/// <summary>
	/// Pause this instance.
	/// </summary>
	public void Pause()
	{
		// Calling Pause twice without Resume saves InvalidState, so Resume would then leave the
		// rod paused.
		this.m_eOldRodState = this.m_eRodState;
		
		this.m_eRodState = ROD_STATE.InvalidState;
	}

	/// <summary>
	/// Resume this instance.
	/// </summary>
	public void Resume()
	{
		this.m_eRodState = this.m_eOldRodState;
	}

	/// <summary>
	/// Vibrate the specified nBoneIdx and fAmpZ.
	/// </summary>
	/// <returns>
	/// The vibrate.
	/// </returns>
	/// <param name='nBoneIdx'>
	/// N bone index.
	/// </param>
	/// <param name='fAmpZ'>
	/// F amp z.
	/// </param>
	private void Vibrate(int nBoneIdx, float fAmpZ)
	{
		// Adds sin(time × 25) × amplitude to the bone's base z angle and leaves x and y at their
		// base values. With fAmpZ 0.9 the bone swings within ±0.9 degrees.
		float fCos = Mathf.Sin(Time.time * 25.0f);
		Vector3 vCurrAng = this.m_vBoneOrgRot[nBoneIdx];
		vCurrAng.z = this.m_vBoneOrgRot[nBoneIdx].z + (fCos * fAmpZ);
		this.m_tmBone[nBoneIdx].localEulerAngles = vCurrAng;		
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// Sets the state before the transforms are found; the state only takes effect on the next
		// Update.
		this.SetRodState(ROD_STATE.Ready);
		
		this.m_tmThis = this.transform;
		
		int i = 0;
		
		string[] strFind = new string[6]{"Dummy_guide001", "Dummy_guide002", "Dummy_guide003", "Dummy_guide004", "Dummy_guide005", "Dummy_guide006"};
		string[] strTag = new string[6]{"Guide01", "Guide02", "Guide03", "Guide04", "Guide05", "Guide06"};		

		this.m_tmGuide = new Transform[6];
		
		// Finds each named dummy under the rod, gives it its guide tag and stores its transform;
		// index 0 is the reel guide and index 5 is the end guide.
		for(i=0; i<6; i++)
			UnityUtil.SetTag(this.m_tmThis, strFind[i], strTag[i], out this.m_tmGuide[i]);
		
		// The end guide gets a kinematic Rigidbody with collisions off, so physics neither moves
		// it nor reacts to it.
		this.m_tmGuide[5].gameObject.AddComponent<Rigidbody>();
		this.m_tmGuide[5].gameObject.rigidbody.isKinematic = true;
		this.m_tmGuide[5].gameObject.rigidbody.detectCollisions = false;

		string[] strBoneFind = new string[7]{"Bone rod 01", "Bone rod 02", "Bone rod 03", "Bone rod 04", "Bone rod 05", "Bone rod 06", "Bone rod 07"};
		string[] strBoneTag = new string[7]{"RodBone01", "RodBone02", "RodBone03", "RodBone04", "RodBone05", "RodBone06", "RodBone07"};
		
		this.m_tmBone = new Transform[7];
		this.m_vBoneOrgRot = new Vector3[7];
		this.m_vBonePullStartRot = new Vector3[7];
		this.m_vBonePullEndRot = new Vector3[7];
		
		for(i=0; i<7; i++)
		{
			UnityUtil.SetTag(this.m_tmThis, strBoneFind[i], strBoneTag[i], out this.m_tmBone[i]);
			
			Vector3 vTemp;
			// All three arrays start from the bone's current local angles; below, only z is
			// replaced with the TackleData pull angles, which need at least seven entries each.
			this.m_vBonePullStartRot[i] = this.m_vBonePullEndRot[i] = this.m_vBonePullStartRot[i] = vTemp = this.m_tmBone[i].localEulerAngles;
			
			this.m_vBonePullStartRot[i].z = TackleData.fRodBonePullStartRot[i];
			this.m_vBonePullEndRot[i].z = TackleData.fRodBonePullEndRot[i];
		}
		
		GameObject gameObject = new GameObject();
		gameObject.name = "PullDummy";

		this.m_tmPullDummy = gameObject.transform;
		// The world position is set before parenting. Setting the parent in Unity keeps the world
		// position, so the dummy stays at the offset.
		this.m_tmPullDummy.position = TackleData.vRodPullOffset;
		gameObject.transform.parent = this.m_tmThis;

		Vector3 vTargetDir = this.m_tmThis.position - this.m_tmPullDummy.position;
		// Measured at Init time, so it depends on where the rod is placed when Init runs.
		this.m_fPullMagnitude = vTargetDir.magnitude;
		
		UnityUtil.SetLayerRecursively(this.m_tmThis, 18);
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	private void Reset()
	{
		// Vibration uses bone 2 and starts at an amplitude of 2 degrees.
		this.m_iVibBoneIdx = 2;
		this.m_fAmplitude = 2.0f;
		this.m_fAccumTime = 0.0f;
		this.m_fAccumTime2nd = 0.0f;

		this.ResetJerkingVariable();
		
		this.m_tmThis.rotation = this.m_qInitRot;
		this.m_tmThis.position = TackleData.vRodInitPos;

		// Bone 0 goes back to its pull-start rest angle and bones 1–6 to identity, which clears
		// any bend from pulling.
		this.m_tmBone[0].localRotation = this.m_qInitBoneRot;
		for(int i=1; i<7; i++)
		{
			this.m_tmBone[i].localRotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Resets the jerking variable.
	/// </summary>
	public void ResetJerkingVariable()
	{
		InGameInfo.m_bStartJerk = false;
		InGameInfo.m_bRodJerkTime = false;
		InGameInfo.m_bRodJerkSuccess = false;
	}

	/// <summary>
	/// Fishs the target rod rotation.
	/// </summary>
	private void FishTargetRodRotation()
	{
		Vector3 vToFish = this.GetFishPosition();
		// Both points are flattened onto the ground plane, so only the horizontal direction to the
		// fish counts.
		vToFish.y = 0.0f;

		Vector3 vFrom = TackleData.vRodInitPos;
		vFrom.y = 0.0f;
		
		Vector3 vDir = vToFish - vFrom;

		// Vector3.Angle has no sign (0–180), so the x comparison below picks the turning
		// direction. A fish 30 degrees to the right turns the rod +36 degrees from the cast-end
		// pose.
		float fAngle = Vector3.Angle(Vector3.forward, vDir);

		// Starts from the cast-end pose every call, so the yaw does not build up across frames.
		this.m_tmThis.rotation = this.m_qCastEndRot;

		if(vToFish.x > TackleData.vRodInitPos.x)
			this.m_tmThis.Rotate(0.0f, fAngle * 1.2f, 0.0f);
		else
			this.m_tmThis.Rotate(0.0f, -fAngle * 1.2f, 0.0f);
	}

	/// <summary>
	/// Rods the rotation.
	/// </summary>
	/// <param name='fReelRotAng'>
	/// fReel Rot Angle
	/// </param>
	/// <param name='fT'>
	/// fT
	/// </param>
	private void RodRotation(float fReelRotAng, float fT)
	{
		int i = 0;

		// A positive reel angle bends the bones toward the pull-end angles. Zero or a negative
		// value relaxes them toward the pull-start angles at m_fReleaseSpeed.
		if(fReelRotAng > 0.0f)
		{
			for(i=0; i<7; i++)
			{
				if(MathUtil.IsFloatValueEqual(this.m_vBoneOrgRot[i].z, this.m_vBonePullEndRot[i].z, 0.01f) == false)
				{
					Vector3 vTemp = new Vector3();
					
					// Closes the fraction fT of the remaining gap each frame. With fT 0.01, a gap
					// of 20 degrees shrinks by 0.2 degrees.
					this.m_vBoneOrgRot[i].z += ((this.m_vBonePullEndRot[i].z - this.m_vBoneOrgRot[i].z) * fT);
					
					// Rotates the bone by the difference between the tracked angle and its current
					// local z, so it ends at the tracked angle.
					vTemp.z = this.m_vBoneOrgRot[i].z - this.m_tmBone[i].localEulerAngles.z;
					m_tmBone[i].Rotate(vTemp);
				}
			}
		}
		else
		{
			for(i=0; i<7; i++)
			{
				if(MathUtil.IsFloatValueEqual(this.m_vBoneOrgRot[i].z, this.m_vBonePullStartRot[i].z, 0.01f) == false)
				{
					Vector3 vTemp = new Vector3();
					
					this.m_vBoneOrgRot[i].z = MathUtil.SimpleFeedbackFloat(this.m_vBoneOrgRot[i].z, 
						this.m_vBonePullStartRot[i].z, Time.deltaTime, m_fReleaseSpeed);
					
					vTemp.z = this.m_vBoneOrgRot[i].z - this.m_tmBone[i].localEulerAngles.z;
					m_tmBone[i].Rotate(vTemp);
				}
			}
		}
	}

	/// <summary>
	/// Rods the position.
	/// </summary>
	/// <param name='fReelRotAng'>
	/// fReel Rotation Angle.
	/// </param>
	/// <param name='fT'>
	/// F t.
	/// </param>
	private void RodPosition(float fReelRotAng, float fT)
	{
		if(fReelRotAng > 0.0f)
		{
			if(MathUtil.IsFloatValueEqual(this.m_fPullCurrT, 1.0f, 0.01f) == false)
			{
				// Moves the stroke fraction the share fT of the way toward 1; the rod moves by the
				// same change times m_fPullMagnitude. From 0.5 with fT 0.01, it goes to 0.505.
				float fCurrT = m_fPullCurrT + (1.0f - m_fPullCurrT) * fT;
				float fDiff = fCurrT - this.m_fPullCurrT;

				Vector3 vDirection = this.m_tmPullDummy.position - this.m_tmThis.position;
				vDirection.Normalize();
				this.m_tmThis.position += vDirection * this.m_fPullMagnitude * fDiff;
				
				this.m_fPullCurrT += fDiff;
			}
		}
		else
		{
			// Release eases both the stroke fraction and the position back toward rest; fT is not
			// used on this branch.
			if(MathUtil.IsFloatValueEqual(this.m_fPullCurrT, 0.0f, 0.01f) == false)
			{
				this.m_fPullCurrT = MathUtil.SimpleFeedbackFloat(this.m_fPullCurrT, 0.0f, Time.deltaTime, m_fReleaseSpeed);
				this.m_tmThis.position = MathUtil.SimpleFeedback(this.m_tmThis.position, 
					TackleData.vRodInitPos, Time.deltaTime, m_fReleaseSpeed);
			}
		}
	}

	/// <summary>
	/// Gets the guide.
	/// </summary>
	/// <returns>
	/// The guide.
	/// </returns>
	public Transform[] GetGuide()
	{
		return this.m_tmGuide;
	}
	
	/// <summary>
	/// Gets the reel guide.
	/// </summary>
	/// <returns>
	/// The reel guide.
	/// </returns>
	public Transform GetReelGuide()
	{
		// The reel guide is guide 0; IntroReelObject copies its pose every frame.
		return this.m_tmGuide[0];
	}
	
	/// <summary>
	/// Gets the end guide.
	/// </summary>
	/// <returns>
	/// The end guide.
	/// </returns>
	public Transform GetEndGuide()
	{
		return this.m_tmGuide[5];
	}
	
	/// <summary>
	/// Gets the state of the rod.
	/// </summary>
	/// <returns>
	/// The rod state.
	/// </returns>
	public ROD_STATE GetRodState()
	{
		return this.m_eRodState;
	}
	
	/// <summary>
	/// Sets the state of the rod.
	/// </summary>
	/// <param name='eState'>
	/// State.
	/// </param>
	public void SetRodState(ROD_STATE eState)
	{
		// Setting the same state again does nothing, which leaves the state's timers and values as
		// they are.
		if(this.m_eRodState == eState)
			return;

		this.m_eRodState = eState;
	}

	/// <summary>
	/// Updates the ready.
	/// </summary>
	private void UpdateReady()
	{
		// One-frame state: resets the pose and jerk flags, faces the cast start and then idles.
		this.Reset();
		
		this.m_fRodAngLimit = TackleData.fReadyRodAngLimit;
		
		this.m_tmThis.eulerAngles = this.m_qCastStartRot.eulerAngles;
		
		this.SetRodState(ROD_STATE.Idle);
	}

	/// <summary>
	/// Updates the idle.
	/// </summary>
	private void UpdateIdle()
	{
		
	}

	/// <summary>
	/// Updates the wind up.
	/// </summary>
	private void UpdateWindUp()
	{
		// Waits until the rod is within 1 degree of the cast-start pose. The timer grows here and
		// also in Update, so 0.5 is reached after about 0.25 seconds of aligned frames.
		if(MathUtil.IsVector3ValueEqual(this.m_tmThis.eulerAngles, this.m_qCastStartRot.eulerAngles, 1.0f))
		{
			this.m_fAccumTime += Time.deltaTime;
			
			if(this.m_fAccumTime > 0.5f)
			{
				this.m_fAccumTime = 0.0f;
				
				this.PlayEffectSound(INTRO_EFFECT_SOUND.RodCasting);
				
				this.m_qRodObjectRot = this.m_tmThis.rotation;
				
				this.SetRodState(ROD_STATE.Casting);
			}
		}
		else
		{
			// Eases the rod by a fixed 30 percent per frame and records the pose as the starting
			// point for Casting.
			this.m_tmThis.rotation = Quaternion.Slerp(this.m_tmThis.rotation, this.m_qCastStartRot, this.m_fReadyToCastSpeed);
			
			this.m_qRodObjectRot = this.m_tmThis.rotation;
		}
	}

	/// <summary>
	/// Updates the casting.
	/// </summary>
	private void UpdateCasting()
	{
		// On reaching the cast-end pose, it saves the bones' current angles as the base for the
		// follow-through wobble and tells the lure to start its cast.
		if(MathUtil.IsVector3ValueEqual(this.m_tmThis.eulerAngles, this.m_qCastEndRot.eulerAngles, 0.1f))
		{
			this.m_iVibBoneIdx = 2;
			this.m_fAccumTime = 0.0f;
			
			this.SetRodState(ROD_STATE.PostCasting);
			
			for(int i=0; i<7; i++)
			{
				this.m_vBoneOrgRot[i] = this.m_tmBone[i].localEulerAngles;
			}
			
			IntroLureObject lure = this.GetLure();
			lure.SetLureState(LURE_STATE.Casting);
		}
		else
			this.m_tmThis.rotation = Quaternion.Slerp(this.m_qRodObjectRot, this.m_qCastEndRot, this.m_fAccumTime * 15.0f);
	}

	/// <summary>
	/// Updates the post casting.
	/// </summary>
	private void UpdatePostCasting()
	{
		// Every 0.035 seconds the amplitude drops by 0.17. From 2.0 it turns negative after 12
		// steps, about 0.42 seconds, and then the bone is restored and the rod waits.
		if(this.m_fAccumTime > 0.035f)
		{
			this.m_fAccumTime = 0.0f;
			
			this.m_fAmplitude -= 0.17f;

			if(this.m_fAmplitude < 0.0f)
			{
				this.m_fAccumTime = 0.0f;
				this.m_fAmplitude = 2.0f;

				// Clears the slack flag that UpdateStraighten sets.
				EquipInfo.m_bLoseTension = false;
				
				this.m_tmBone[this.m_iVibBoneIdx].localEulerAngles = this.m_vBoneOrgRot[this.m_iVibBoneIdx];
				
				this.SetRodState(ROD_STATE.Waiting);
				return;
			}
		}
		
		Vector3 vCurrAng = this.m_vBoneOrgRot[this.m_iVibBoneIdx];
		vCurrAng.z = this.m_vBoneOrgRot[this.m_iVibBoneIdx].z + (Mathf.Cos(Time.time * 35.0f) * this.m_fAmplitude);
		this.m_tmBone[this.m_iVibBoneIdx].localEulerAngles = vCurrAng;
	}

	/// <summary>
	/// Updates the waiting.
	/// </summary>
	private void UpdateWaiting()
	{
		
	}

	/// <summary>
	/// Updates the hooking.
	/// </summary>
	private void UpdateHooking()
	{
		// One-frame state that prepares for Pulling: it saves the bent bone angles as the base for
		// RodRotation and starts the stroke at 0.
		this.m_fAccumTime = 0.0f;
		this.m_fPullCurrT = 0.0f;
		
		this.m_fPrevFishPosX = this.GetFishPosition().x;
		
		for(int i=0; i<7; i++)
		{
			this.m_vBoneOrgRot[i] = this.m_tmBone[i].localEulerAngles;
		}
		
		this.m_fReleaseSpeed = 15.0f;
		
		PlayEffectSound(INTRO_EFFECT_SOUND.Reeling);
		PlayEffectSound(INTRO_EFFECT_SOUND.RodSound01);
		
		this.SetRodState(ROD_STATE.Pulling);
	}

	/// <summary>
	/// Updates the pulling.
	/// </summary>
	private void UpdatePulling()
	{
		this.FishTargetRodRotation();

		// One full reel turn per second at an auto-reel of 1. At deltaTime 0.02 this gives 7.2
		// degrees and fT = 7.2 / 720 = 0.01. An auto-reel of zero or less takes the release
		// branch.
		float fReelRotAng = Time.deltaTime * 360.0f * EquipInfo.m_fAutoReel;
		
		float fT = fReelRotAng / (360 * 2);

		this.RodRotation(fReelRotAng, fT);
		this.RodPosition(fReelRotAng, fT);

		// Bone 3 trembles by ±0.9 degrees on top of its pulling angle.
		this.Vibrate(3, 0.9f);
	}

	/// <summary>
	/// Updates the landing.
	/// </summary>
	private void UpdateLanding()
	{
		// Resets the rod and sets the landing angle limit, then goes to Waiting rather than Idle.
		this.Reset();
		this.m_fRodAngLimit = TackleData.fLandingRodAngLimit;

		this.SetRodState(ROD_STATE.Waiting);
	}

	/// <summary>
	/// Updates the line breaking.
	/// </summary>
	private void UpdateLineBreaking()
	{
		// Goes back through Ready, which resets the rod next frame.
		this.SetRodState(ROD_STATE.Ready);
	}

	/// <summary>
	/// Updates the straighten.
	/// </summary>
	private void UpdateStraighten()
	{
		this.FishTargetRodRotation();

		// Ends once bone 6 is flat; localEulerAngles is 0–360, so only a z near 0 counts.
		if(MathUtil.IsFloatValueEqual(this.m_tmBone[6].localEulerAngles.z, 0.0f, 0.01f))
		{
			this.m_iVibBoneIdx = 2;
			this.m_fAmplitude = 2.0f;
			this.m_fAccumTime = 0.0f;
			this.m_fAccumTime2nd = 0.0f;
			
			EquipInfo.m_bLoseTension = true;
			// Slack tension is 70 percent of the current gauge; a gauge of 100 gives 70.
			EquipInfo.m_fLoseTensionVal = EquipInfo.m_fCurrTensionGage * 0.7f;
			
			this.ResetJerkingVariable();
			
			for(int i=1; i<7; i++)
			{
				this.m_tmBone[i].localEulerAngles = Vector3.zero;
			}
			
			this.SetRodState(ROD_STATE.Vibrating);
			return;
		}
		else
		{	
			this.m_fAccumTime2nd += Time.deltaTime;
			
			for(int i=1; i<7; i++)
			{
				Vector3 vCurrAng = this.m_tmBone[i].localEulerAngles;
				// Straightens bones 1–6 linearly as z = base × (1 − t × 15), clamped at 0, so they
				// are flat after about 0.067 seconds.
				vCurrAng.z = this.m_vBoneOrgRot[i].z - (this.m_vBoneOrgRot[i].z * this.m_fAccumTime2nd  * 15.0f);
				
				if(vCurrAng.z < 0.0f)
				{
					vCurrAng.z = 0.0f;
				}
				
				this.m_tmBone[i].localEulerAngles = vCurrAng;
			}
		}
	}

	/// <summary>
	/// Updates the vibrating.
	/// </summary>
	private void UpdateVibrating()
	{
		this.FishTargetRodRotation();
		
		if(this.m_fAccumTime > 0.03f)
		{
			this.m_fAccumTime = 0.0f;

			// The amplitude drops by 0.12 every 0.03 seconds. From 2.0 that is 17 steps, about
			// 0.51 seconds, and then the bone is zeroed.
			this.m_fAmplitude -= 0.12f;

			if(this.m_fAmplitude < 0.0f)
			{
				this.m_fAmplitude = 2.0f;
				this.m_fAccumTime = 0.0f;
				this.m_fAccumTime2nd = 0.0f;
				
				this.m_tmBone[this.m_iVibBoneIdx].localEulerAngles = Vector3.zero;

				this.SetRodState(ROD_STATE.PostVibrating);
				return;
			}
		}
	
		Vector3 vCurrAng = new Vector3(); 
		// Swings around zero rather than the base angle, because Straighten left the bones flat.
		vCurrAng.z = Mathf.Cos(Time.time * 35.0f) * this.m_fAmplitude;
		this.m_tmBone[this.m_iVibBoneIdx].localEulerAngles = vCurrAng;
	}

	/// <summary>
	/// Updates the post vibrating.
	/// </summary>
	private void UpdatePostVibrating()
	{
		this.FishTargetRodRotation();

		// After a 0.25 second pause, it zeroes the base angles of bones 1–6 so that RodRotation
		// eases them from flat back to the pull-start angles.
		if(this.m_fAccumTime > 0.25f)	// loop out
		{
			for(int i=1; i<7; i++)
			{
				this.m_vBoneOrgRot[i] = Vector3.zero;
			}
			
			this.m_fReleaseSpeed = 11.0f;
			
			this.SetRodState(ROD_STATE.ReleasePulling);
			
			return;
		}
	}

	/// <summary>
	/// Updates the continue pulling.
	/// </summary>
	private void UpdateContinuePulling()
	{
		this.FishTargetRodRotation();

		// Eases bones 1–6 toward their saved base angles; once bone 6 is within 0.1 degrees,
		// pulling starts again at release speed 15.
		if(MathUtil.IsFloatValueEqual(this.m_tmBone[6].localEulerAngles.z, this.m_vBoneOrgRot[6].z, 0.1f))
		{
			this.m_fReleaseSpeed = 15.0f;

			this.SetRodState(ROD_STATE.Pulling);
		}
		else
		{
			for(int i=1; i<7; i++)
			{
				Vector3 vTemp = this.m_tmBone[i].localEulerAngles;
				vTemp.z = MathUtil.SimpleFeedbackFloat(this.m_tmBone[i].localEulerAngles.z, this.m_vBoneOrgRot[i].z, Time.deltaTime, 7.0f);
				this.m_tmBone[i].localEulerAngles = vTemp;
			}
		}
	}

	/// <summary>
	/// Updates the release pulling.
	/// </summary>
	private void UpdateReleasePulling()
	{
		this.FishTargetRodRotation();

		// Releases until the stroke fraction is within 0.05 of rest, then goes back to Pulling.
		if(MathUtil.IsFloatValueEqual(this.m_fPullCurrT, 0.0f, 0.05f))
		{
			this.m_fReleaseSpeed = 15.0f;
			
			this.SetRodState(ROD_STATE.Pulling);
		}
		else
		{
			// A negative reel angle forces the release branch of both helpers.
			this.RodRotation(-1, 1);
			this.RodPosition(-1, 1);
		}
	}
}
