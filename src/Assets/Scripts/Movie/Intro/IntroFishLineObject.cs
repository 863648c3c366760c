/*
 * Draws a fishing line from a start transform to an end transform with GL line pairs after the
 * camera renders, and simulates its sag with a chain of fifteen spring-jointed rigidbodies. Each
 * LateUpdate runs the handler for the current LINE_STATE from a delegate table, then finds where
 * the line crosses the water plane and moves the line and fighting particles there. Init must run
 * first to find IntroMovie and build the point chain and the material. Ready resets onto the rod's
 * end guide and the lure and moves to Straight; Curve and CurveToStraight each run for one frame
 * and hand over to CurveCalc or LerpCurveToStraight. Pause and Resume park the state in
 * InvalidState so LateUpdate does no work.
 */
using UnityEngine;

public class IntroFishLineObject : MonoBehaviour {

	/// <summary>
	/// Number of vertices OnPostRender sends from m_vLinePos: 2 for the straight line, 32 for the
	/// curved line.
	/// </summary>
	private int				m_iDrawLineNum;
	/// <summary>
	/// Divisor for placing the fifteen points: point i sits at (i+1)/16 of the start-to-end vector,
	/// so the points split the line into sixteen segments.
	/// </summary>
	private float			m_fTotLineNum;

	/// <summary>
	/// Changed only when this class actually starts or stops the line particle system;
	/// UpdateParticle moves the particles only while it is true.
	/// </summary>
	private bool			m_bEmitParticle;
	private bool			m_bRenderLine;
	private bool			m_bRenderGuideLine;

	private Vector3			m_vIntersectPt;

	/// <summary>
	/// Vertex pairs for GL.LINES: entries 2k and 2k+1 are the ends of segment k, so 32 entries hold
	/// 16 segments.
	/// </summary>
	private Vector3[]		m_vLinePos;
	/// <summary>
	/// Straight-line positions the points are pulled toward during LerpCurveToStraight; the
	/// convergence test reads the values stored on the previous frame.
	/// </summary>
	private Vector3[]		m_vTargetPos;
	/// <summary>
	/// Five rod guide segments as vertex pairs, filled by UpdateGuideLine.
	/// </summary>
	private Vector3[]		m_vRodGuidePos;

	private GameObject		m_objLandingPt;
	private GameObject[]	m_objLinePoint;
	private Transform[]		m_tmLinePoint;

	private Transform[]		m_tmRodGuidePoint;
	/// <summary>
	/// Start position on the previous frame, used to carry the points along when the start moves
	/// during the lerp.
	/// </summary>
	private Vector3			m_vPrevStart;

	private Transform		m_tmStartPt;
	private Transform		m_tmEndPt;
	private Transform		m_tmLineParticle;
	private Transform		m_tmFightingParticle;
	private Material		m_mtrlFishLine;
	private IntroMovie		m_IntroMovie;

	private LINE_STATE			m_eLineState;
	/// <summary>
	/// State saved by Pause and restored by Resume.
	/// </summary>
	private LINE_STATE			m_eOldLineState;
	/// <summary>
	/// Indexed by the integer value of LINE_STATE, so each handler sits at its state's value and
	/// the six slots cover values 0 to 5.
	/// </summary>
	private UpdateLineFunc[]	m_delUpdateLineFunc;
	//--------------------
	void Start () {
		m_bEmitParticle = false;

		// The line stays idle until Init; if Init was called before Start ran, this assignment
		// sets the state back to InvalidState.
		m_eLineState	= LINE_STATE.InvalidState;

		m_delUpdateLineFunc		= new UpdateLineFunc[6];
		m_delUpdateLineFunc[(int)LINE_STATE.Ready]					= UpdateReady;
		m_delUpdateLineFunc[(int)LINE_STATE.Straight]				= UpdateStraight;
		m_delUpdateLineFunc[(int)LINE_STATE.Curve]					= UpdateCurve;
		m_delUpdateLineFunc[(int)LINE_STATE.CurveCalc]				= UpdateCurveCalc;
		m_delUpdateLineFunc[(int)LINE_STATE.CurveToStraight]		= UpdateCurveToStraight;
		m_delUpdateLineFunc[(int)LINE_STATE.LerpCurveToStraight]	= UpdateLerpCurveToStraight;
	}

	//--------------------
	void LateUpdate () {
		// InvalidState is negative and means idle or paused, so no handler, intersection or
		// particle update runs.
		if((int)m_eLineState < 0)
			return;

		m_delUpdateLineFunc[(int)m_eLineState]();

		// Runs after the state handler so the crossing is found on this frame's m_vLinePos.
		UpdateIntersectPt();
		UpdateParticle();

		// Called once the line and the water crossing are current for this frame.
		m_IntroMovie.m_IntroTwinkleObject.UpdateAfterLine();

	}
	//--------------------
	public void Pause() {

		m_eOldLineState		= m_eLineState;
		m_eLineState		= LINE_STATE.InvalidState;

	}
	//--------------------
	public void Resume() {

		m_eLineState		= m_eOldLineState;

	}
	//--------------------
	void OnPostRender() {

		// Nothing is drawn until Init has created the material.
		if(m_mtrlFishLine == null)
			return;

		GL.PushMatrix();

		m_mtrlFishLine.SetPass( 0 );

		// GL.LINES joins every two vertices into one segment, which is why the positions are
		// stored in pairs.
		GL.Begin(GL.LINES);

		int i=0;

		if(m_bRenderLine) {
			for(i=0; i<m_iDrawLineNum; ++i) {
				GL.Vertex3(	m_vLinePos[i].x,
							m_vLinePos[i].y,
							m_vLinePos[i].z);
			}
		}

		if(m_bRenderGuideLine) {
			// All ten entries are drawn; they stay zero vectors until UpdateGuideLine fills them.
			int nSize = m_vRodGuidePos.Length;
			for(i=0; i<nSize; ++i) {
				GL.Vertex3(	m_vRodGuidePos[i].x,
							m_vRodGuidePos[i].y,
							m_vRodGuidePos[i].z);
			}
		}

		GL.End();

		GL.PopMatrix();

	}
	//--------------------
	public void RenderLine( bool bRender ) {

		m_bRenderLine		= bRender;

	}
	//--------------------
	public void RenderGuideLine( bool bRender ) {

		m_bRenderGuideLine		= bRender;

	}
	//--------------------
	public void Init( Transform[] tmRodGuide, Transform tmLure ) {

		// Needs a GameObject tagged MainCamera that carries IntroMovie; the rod, particle systems
		// and state used later all come from it.
		GameObject objMainCamera = GameObject.FindWithTag ( "MainCamera" );
		m_IntroMovie			= objMainCamera.GetComponent < IntroMovie > ();

		m_bRenderLine		= true;
		m_bRenderGuideLine	= true;

		m_eLineState	= LINE_STATE.Ready;
		m_iDrawLineNum	= 2;					// 시작, 끝
		m_fTotLineNum	= 16.0f;				// 로프의 분절수

		// The sixth guide is the line's start, so tmRodGuide needs at least six entries; the array
		// itself is not kept here, and InitRodGuidePoint takes the guides from the rod object
		// instead.
		m_tmStartPt		= tmRodGuide[5];
		m_tmEndPt		= tmLure;

		// Fifteen physics points; m_vLinePos needs 32 entries for start, points and end as 16
		// pairs, and the guide array 10 for 5 pairs.
		m_vTargetPos	= new Vector3[15];
		m_tmLinePoint	= new Transform[15];

		m_vLinePos		= new Vector3[32];
		m_vRodGuidePos	= new Vector3[10];

		// Empty object whose transform SetFishLandingPoint uses as a movable start point.
		m_objLandingPt	= new GameObject();
		m_objLandingPt.name	= "LandingPoint";

		Shader FishLineShader		= Resources.Load ( "Shader/FishLine" ) as Shader;
		m_mtrlFishLine				= new Material( FishLineShader );
		SetLineColor();

		InitRodGuidePoint();
		// InitLinePointObjects reads m_tmStartPt and m_tmEndPt, so both are set above it.
		InitLinePointObjects();

		m_tmLineParticle	= m_IntroMovie.m_objLineParticle.transform;
		m_tmFightingParticle= m_IntroMovie.m_objFightingParticle.transform;
		m_IntroMovie.m_FightingParticleSys.startSize	= 6.0f;
	}
	//--------------------
	void SetLineColor() {

		m_mtrlFishLine.color	= TackleData.colorLine04;

	}
	//--------------------
	public void ChangeFishLine( Transform[] tmRodGuide, Transform tmLure ) {

		m_tmRodGuidePoint			= tmRodGuide;
		// Reset rebuilds the chain between the new sixth guide and the new lure.
		Reset( tmRodGuide[5], tmLure );

		SetLineColor();
	}
	//--------------------
	public Vector3 GetIntersectPt() {

		return m_vIntersectPt;

	}
	//--------------------
	void InitLinePointObjects() {

		// Builds a chain where point 0 hangs off the start point's rigidbody and each later point
		// off the one before it; all begin inactive at the start position.
		Vector3 vStart	= m_tmStartPt.position;

		m_objLinePoint		= new GameObject[15];

		m_objLinePoint[0]	= new GameObject ();
		m_objLinePoint[0].name	= string.Format( "{0}{1}", "LineObject", 0);

		SpringJoint			springJoint = m_objLinePoint[0].AddComponent < SpringJoint > ();

		m_objLinePoint[0].SetActive(false);
		m_objLinePoint[0].transform.position	= vStart;
		m_objLinePoint[0].rigidbody.detectCollisions	= false;
		m_objLinePoint[0].rigidbody.mass		= 0.0003f;
		m_objLinePoint[0].rigidbody.drag		= 7.9f;

		// The start transform needs a Rigidbody for this connection.
		springJoint.connectedBody		= m_tmStartPt.rigidbody;
		springJoint.spring				= 0.09f;
		springJoint.damper				= 0.01f;
		springJoint.maxDistance			= 0.01f;

		m_tmLinePoint[0]		= m_objLinePoint[0].transform;

		for( int i=1; i<15; ++ i ) {

			m_objLinePoint[i]	= new GameObject ();
			m_objLinePoint[i].name	= string.Format( "{0}{1}", "LineObject", i);

			springJoint		= m_objLinePoint[i].AddComponent < SpringJoint > ();

			m_objLinePoint[i].SetActive(false);
			m_objLinePoint[i].transform.position	= vStart;
			m_objLinePoint[i].rigidbody.detectCollisions	= false;
			m_objLinePoint[i].rigidbody.mass		= 0.0003f;
			m_objLinePoint[i].rigidbody.drag		= 7.9f;

			springJoint.connectedBody		= m_objLinePoint[i-1].rigidbody;
			springJoint.spring				= 0.09f;
			springJoint.damper				= 0.01f;
			springJoint.maxDistance			= 0.01f;

			m_tmLinePoint[i]		= m_objLinePoint[i].transform;

		}

		// Only the last point is moved to the end; the others stay stacked at the start until
		// UpdateCurve spreads them out.
		m_objLinePoint[14].transform.position	= m_tmEndPt.position;

	}
	//--------------------
	void InitRodGuidePoint() {

		m_tmRodGuidePoint	= m_IntroMovie.m_IntroRodObject.GetGuide();

	}
	//--------------------
	void Reset( Transform tmStart, Transform tmEnd ) {

		// Back to the two-vertex straight line.
		m_iDrawLineNum	= 2;

		// Reset start, end
		m_tmStartPt		= tmStart;
		m_tmEndPt		= tmEnd;

		// Reset line objects
		Vector3 vStart	= m_tmStartPt.position;

		m_objLinePoint[0].transform.rotation	= Quaternion.identity;
		m_objLinePoint[0].transform.position	= vStart;

		m_tmLinePoint[0]		= m_objLinePoint[0].transform;

		// Kinematic so physics does not move the points until UpdateCurve releases them.
		m_objLinePoint[0].rigidbody.isKinematic	= true;
		m_objLinePoint[0].rigidbody.detectCollisions	= false;
		m_objLinePoint[0].rigidbody.mass		= 0.0003f;
		m_objLinePoint[0].rigidbody.drag		= 7.9f;
		m_objLinePoint[0].SetActive(true);

		SpringJoint		springJoint = m_objLinePoint[0].GetComponent < SpringJoint > ();
		springJoint.connectedBody		= m_tmStartPt.rigidbody;
		springJoint.spring				= 0.09f;
		springJoint.damper				= 0.01f;
		springJoint.maxDistance			= 0.01f;

		for( int i=1; i<15; ++ i ) {

			m_objLinePoint[i].transform.rotation	= Quaternion.identity;
			m_objLinePoint[i].transform.position	= vStart;

			m_tmLinePoint[i]		= m_objLinePoint[i].transform;

			m_objLinePoint[i].rigidbody.isKinematic	= true;
			m_objLinePoint[i].rigidbody.detectCollisions	= false;
			m_objLinePoint[i].rigidbody.mass		= 0.0003f;
			m_objLinePoint[i].rigidbody.drag		= 7.9f;
			m_objLinePoint[i].SetActive(true);

			springJoint		= m_objLinePoint[i].GetComponent < SpringJoint > ();
			springJoint.connectedBody		= m_objLinePoint[i-1].rigidbody;
			springJoint.spring				= 0.09f;
			springJoint.damper				= 0.01f;
			springJoint.maxDistance			= 0.01f;

		}

		m_objLinePoint[14].transform.position		= m_tmEndPt.position;

	}
	//--------------------
	public GameObject GetLineObject( int nIdx ) {

		return m_objLinePoint[nIdx];

	}
	//--------------------
	public void SetFishLandingPoint( Vector3 vPos ) {

		// The start becomes the landing-point object instead of a rod guide until Reset or
		// ChangeFishLine assigns a guide again.
		m_tmStartPt				= m_objLandingPt.transform;
		m_tmStartPt.position	= vPos;

	}
	//--------------------
	public void SetEndPoint( Transform tmEndPt ) {

		m_tmEndPt				= tmEndPt;

	}
	//--------------------
	public void SetEndPointPosition( Vector3 vPos ) {

		m_tmEndPt.position		= vPos;

	}
	//--------------------
	public Vector3 GetIntersection( Vector3 vPos ) {

		Vector3 vIntersect	= Vector3.zero;

		// Plane normal to the z axis through vPos, so the result is the line's point at depth
		// vPos.z.
		Plane plStartPlane	= new Plane( Vector3.forward, vPos );

		// Past the end point in z there is no line, and Vector3.zero is returned.
		if( vPos.z > m_tmEndPt.position.z )
			return vIntersect;

		if( m_eLineState == LINE_STATE.Straight ) {

			MathUtil.IntersectLinePlane (	m_tmStartPt.position,
											m_tmEndPt.position - m_tmStartPt.position,
											plStartPlane,
											out vIntersect );
		}
		else {

			// Visits segment ends 1, 3, ..., 31 and takes the first segment whose end lies past
			// vPos.z; with vPos.z 5 and ends at z 4 then 6, the segment from entry 2 to entry 3 is
			// used. If none qualifies the result stays zero.
			for( int i=1; i<32; i+=2 ) {

				if( vPos.z < m_vLinePos[i].z ) {

					MathUtil.IntersectLinePlane (	m_vLinePos[i-1],
													m_vLinePos[i] - m_vLinePos[i-1],
													plStartPlane,
													out vIntersect );
					break;
				}
			}
		}

		return vIntersect;

	}
	//--------------------
	public bool GetIntersection( Vector3 vPos, out Vector3 vResult ) {

		Vector3 vIntersect	= Vector3.zero;

		Plane plStartPlane	= new Plane( Vector3.forward, vPos );

		// Entry 29 ends the fifteenth segment, at the last physics point when curved; past it the
		// method returns that point and false. The loop below likewise stops at entry 29 and
		// leaves out the segment to the end point.
		if( vPos.z > m_vLinePos[29].z ) {

			vResult				= m_vLinePos[29];
			return false;
		}

		if( m_eLineState == LINE_STATE.Straight ) {

			MathUtil.IntersectLinePlane (	m_tmStartPt.position,
											m_tmEndPt.position - m_tmStartPt.position,
											plStartPlane,
											out vIntersect );
			vResult				= vIntersect;
			return true;
		}
		else {

			for( int i=1; i<30; i+=2 ) {

				if( vPos.z < m_vLinePos[i].z ) {

					MathUtil.IntersectLinePlane (	m_vLinePos[i-1],
													m_vLinePos[i] - m_vLinePos[i-1],
													plStartPlane,
													out vIntersect );
					vResult				= vIntersect;
					return true;
				}
			}
		}

		vResult				= vIntersect;
		return false;

	}
	//--------------------
	public Vector3 GetEndLinePos() {

		// Index 1 when straight and 31 when curved, both the end point's position.
		return m_vLinePos[m_iDrawLineNum - 1];

	}
	//--------------------
	public Vector3 GetLineParticlePos() {

		return m_tmLineParticle.position;

	}
	//--------------------
	public void EmitParticle() {

		EmitParticle(true);

	}
	//--------------------
	public void EmitParticle( bool bEmit ) {

		// The line particle flag changes only on a real start or stop; while emitting, the
		// fighting particle follows TargetFishInfo.m_bFightingTime, and when emission is off it is
		// stopped.
		if( bEmit ) {

			if( !m_IntroMovie.m_LineParticleSys.isPlaying ) {

				m_bEmitParticle				= true;
				m_IntroMovie.m_LineParticleSys.Play();
			}

			if( TargetFishInfo.m_bFightingTime ) {

				if( !m_IntroMovie.m_FightingParticleSys.isPlaying ) {

					m_IntroMovie.m_FightingParticleSys.Play();
				}
			}
			else {
				if( m_IntroMovie.m_FightingParticleSys.isPlaying ) {

					m_IntroMovie.m_FightingParticleSys.Stop();
				}
			}
		}
		else {

			if( m_IntroMovie.m_LineParticleSys.isPlaying ) {

				m_bEmitParticle				= false;
				m_IntroMovie.m_LineParticleSys.Stop();
			}

			if( m_IntroMovie.m_FightingParticleSys.isPlaying ) {

					m_IntroMovie.m_FightingParticleSys.Stop();
				}
		}
	}
	//--------------------
	public void UpdateGuideLine() {

		// Six guide transforms give five segments: pair i joins guide i and guide i+1 in entries
		// 2i and 2i+1. LateUpdate does not call this, so the caller must keep it current.
		int iLineNum			= 5;
		for( int i=0; i<iLineNum; ++i ) {

			m_vRodGuidePos[i*2]		= m_tmRodGuidePoint[i].position;
			m_vRodGuidePos[i*2 + 1]	= m_tmRodGuidePoint[i + 1].position;

		}

	}
	//--------------------
	void UpdateIntersectPt () {

		// Stays zero when no crossing is found, and UpdateParticle then moves the particles to the
		// origin.
		m_vIntersectPt		= Vector3.zero;

		if( m_eLineState == LINE_STATE.Straight ) {
			// A negative product means the ends lie on opposite sides of y = 0; 2 and -3 give -6,
			// while an end exactly at 0 gives 0 and counts as no crossing.
			if ( m_tmStartPt.position.y * m_tmEndPt.position.y < 0.0f ) {
				// 수면 아래에 있는 상태
				if ( MathUtil.IntersectLineWaterPlane ( m_tmStartPt.position, m_tmEndPt.position - m_tmStartPt.position, out m_vIntersectPt ) ) {
					// The reported point gets height 0.01 instead of the computed crossing height.
					m_vIntersectPt.y = 0.01f;
				}
			}
		}
		else if( m_eLineState == LINE_STATE.LerpCurveToStraight ) {

			// Walks the 16 segments from the start and stops at the first one that crosses the
			// water.
			for( int i=0; i<16; ++i ) {
				if( m_vLinePos[i*2].y * m_vLinePos[i*2+1].y < 0.0f ) {
					// 수면 아래에 있는 상태
					if ( MathUtil.IntersectLineWaterPlane ( m_vLinePos[i*2], m_vLinePos[i*2+1] - m_vLinePos[i*2], out m_vIntersectPt ) ) {
						m_vIntersectPt.y = 0.01f;
					}
					break;
				}
			}
		}
		else if( m_eLineState == LINE_STATE.CurveCalc ) {
			// In CurveCalc the crossing is tracked only while the intro is Casting or Waiting; in
			// other intro states the point stays zero.
			switch( m_IntroMovie.m_eIntroState ) {
			case INTRO_STATE.Casting:
			case INTRO_STATE.Waiting:
				for( int i=0; i<16; ++i ) {
					if( m_vLinePos[i*2].y * m_vLinePos[i*2+1].y < 0.0f ) {
						// 수면 아래에 있는 상태
						if ( MathUtil.IntersectLineWaterPlane ( m_vLinePos[i*2], m_vLinePos[i*2+1] - m_vLinePos[i*2], out m_vIntersectPt ) ) {
							m_vIntersectPt.y = 0.01f;
						}
						break;
					}
				}
				break;
			}
		}
	}
	//--------------------
	void UpdateParticle() {

		if( !m_bEmitParticle )
			return;

		Transform	tmParticle	= m_tmLineParticle;

		Vector3 vIntersect = m_vIntersectPt;

		// Both particle systems are placed at the water crossing.
		m_tmFightingParticle.position	= vIntersect;
		tmParticle.position				= vIntersect;

	}
	//--------------------
	public void SetLineState ( LINE_STATE eState ) {

		if ( m_eLineState == eState )
			return;

		m_eLineState = eState;

	}
	//--------------------
	void UpdateReady () {
		// Runs once: binds the line to the rod's end guide and the lure, then Straight draws it
		// from the next frame.
		Transform tmStart = m_IntroMovie.m_IntroRodObject.GetEndGuide();
		Transform tmEnd = m_IntroMovie.m_IntroLureObject.GetTransform();
		Reset ( tmStart, tmEnd );

		SetLineState ( LINE_STATE.Straight );

	}
	//--------------------
	void UpdateStraight () {
		m_iDrawLineNum = 2;

		m_vLinePos[0]	= m_tmStartPt.position;
		m_vLinePos[1]	= m_tmEndPt.position;

		// Straight requests emission every frame; EmitParticle only acts when the playing state
		// changes.
		EmitParticle(true);
	}
	//--------------------
	void UpdateCurve () {

		int			iSegment	= 15;

		Vector3		vLine		= m_tmEndPt.position - m_tmStartPt.position;

		m_tmStartPt.rotation	= Quaternion.identity;

		for( int i=0; i<iSegment; ++i ) {

			m_tmLinePoint[i].rotation	= Quaternion.identity;
			// Spreads the points evenly, with i=0 at 1/16 and i=14 at 15/16 of the start-to-end
			// vector, then hands them to physics.
			m_tmLinePoint[i].position	= m_tmStartPt.position + vLine * ( ( 1 + i ) / m_fTotLineNum );
			m_tmLinePoint[i].rigidbody.isKinematic	= false;

			m_objLinePoint[i].SetActive(true);

		}

		// The end transform must carry a Joint; connecting it to point 14 links the end to the
		// chain.
		Joint			joint		= m_tmEndPt.GetComponent < Joint>();
		joint.connectedBody			= m_tmLinePoint[14].rigidbody;

		// Particles stop while the line hangs, and the state moves on so this setup runs only
		// once.
		EmitParticle( false );

		SetLineState( LINE_STATE.CurveCalc );

	}
	//--------------------
	void UpdateCurveCalc () {

		// Fills all 32 vertices: start to point 0, point k-1 to point k for k from 1 to 14, then
		// point 14 to the end.
		m_iDrawLineNum	= m_vLinePos.Length;

		m_vLinePos[0]	= m_tmStartPt.position;
		m_vLinePos[1]	= m_tmLinePoint[0].position;

		for( int i=1; i<15; ++i ) {
			m_vLinePos[i*2]		= m_tmLinePoint[i-1].position;
			m_vLinePos[i*2 + 1]	= m_tmLinePoint[i].position;
		}

		m_vLinePos[30]	= m_tmLinePoint[14].position;
		m_vLinePos[31]	= m_tmEndPt.position;

	}
	//--------------------
	void UpdateCurveToStraight () {

		// Kinematic points are no longer moved by physics, so the lerp below controls their
		// positions.
		for( int i=0; i<15; ++i ) {
			m_tmLinePoint[i].rigidbody.isKinematic	= true;
		}

		EmitParticle(true);

		// Seeds the offset tracking so the first lerp frame sees no start movement.
		m_vPrevStart	= m_tmStartPt.position;

		SetLineState ( LINE_STATE.LerpCurveToStraight );

	}
	//--------------------
	void UpdateLerpCurveToStraight () {

		// Finished when point 6 is within 0.01 of its target on every axis; the state then returns
		// to Straight.
		if( MathUtil.IsFloatValueEqual( m_tmLinePoint[6].position.x, m_vTargetPos[6].x, 0.01f ) ) {
			if( MathUtil.IsFloatValueEqual( m_tmLinePoint[6].position.y, m_vTargetPos[6].y, 0.01f ) ) {
				if( MathUtil.IsFloatValueEqual( m_tmLinePoint[6].position.z, m_vTargetPos[6].z, 0.01f ) ) {

					SetLineState ( LINE_STATE.Straight );
					return;
				}
			}
		}

		int		iSegment		= 15;

		float	fSegment;
		float	fInvSegment		= 1.0f / m_fTotLineNum;

		Vector3 vOffsetBegin	= m_tmStartPt.position - m_vPrevStart;

		Vector3	vLine			= m_tmEndPt.position - m_tmStartPt.position;

		for( int i=0; i<iSegment; ++i ) {

			// Start movement is shared out by weight (16-i)/16: point 0 moves with it fully, point
			// 14 by 2/16.
			fSegment			= (m_fTotLineNum - i) * fInvSegment;
			m_tmLinePoint[i].position				+= vOffsetBegin * fSegment;

			m_vTargetPos[i]		= m_tmStartPt.position + vLine * ( ( 1 + i ) * fInvSegment );
			// Eases each point toward its place on the straight line at rate 3, scaled by frame
			// time.
			m_tmLinePoint[i].position		= MathUtil.SimpleFeedback( m_tmLinePoint[i].position, m_vTargetPos[i], 3.0f, Time.deltaTime );
		}

		m_vPrevStart		= m_tmStartPt.position;

		// Rebuilds the drawn vertex pairs from the moved points.
		UpdateCurveCalc();
	}
}
