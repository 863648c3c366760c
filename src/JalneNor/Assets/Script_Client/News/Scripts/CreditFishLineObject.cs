/*
 * Simulates and draws a fishing line as a chain of 15 spring-jointed physics points between a
 * start transform and an end transform. Init must run first: it links to the CreditProc on the
 * main camera, builds the chain and selects Ready. Each LateUpdate runs the current LINE_STATE's
 * update body through a delegate table, then finds where the line crosses y = 0 and moves the
 * splash particles there. The update bodies fill m_vLinePos with vertex pairs, which OnPostRender
 * draws with GL lines next to the rod guide segments.
 */
using UnityEngine;

// Update정보를 담을 delegate 선언
public delegate void UpdateLineFunc();

public class CreditFishLineObject : MonoBehaviour {
	
	int m_iDrawLineNum;						// 라인오브젝트중 몇번째까지 그릴 것인가
	/// <summary>
	/// Spacing divisor: point ii sits at (ii+1)/16 of the way, so 15 points leave the last
	/// sixteenth before the end.
	/// </summary>
	float m_fTotLineNum;
	
	bool m_bEmitParticle;
	bool m_bRenderLine;
	bool m_bRenderGuideLine;
	
	/// <summary>
	/// Where the line crosses y = 0 this frame, or zero when no crossing was found.
	/// </summary>
	Vector3 m_vIntersectPt;
	
	Vector3[] m_vLinePos;					// 드로우콜에 들어갈 Line의 실제 라인포인트 오브젝트의 위치값
	Vector3[] m_vTargetPos;					// Line의 움직임을 부드럽게 하려고 임시로 들고 있을 위치 값
	Vector3[] m_vRodGuidePos;				// Rod의 각도 표시용으로 Rod에서 코드가 출발되는 부분의 경로를 나타낸다.
	
	GameObject m_objLandingPt;
	GameObject[] m_objLinePoint;
	
	Transform[] m_tmLinePoint;
	Transform[] m_tmRodGuidePoint;
	
	Vector3 m_vPrevStart;					// 고무줄효과를 주기위한 Spring Joint의 연결체의 피드백을 계산하기위한 위치백업
	Transform m_tmStartPt;					// 라인오브젝트의 출발지점. Rod의 끝부분이거나 서핑상태에선 낙하 위치가 된다.
	Transform m_tmEndPt;					// 타겟물체의 위치
	Transform m_tmLineParticle; 		 	// 코드파티클 위치 추적을 위해 잠시 보관...
	Transform m_tmFightingParticle;			// 코드파티클 위치 추적을 위해 잠시 보관...
	
	Material m_mtrlFishLine;				// 출력할 코드의 머테리얼 쉐이더
	
	CreditProc m_CreditProc;
	
	LINE_STATE m_eLineState;				// 현재 FishLine 상태
	LINE_STATE m_eOldLineState;				// Pause시에 현재 상태를 백업용도		
	
	// 상태별 Update 호출 함수 테이블
	UpdateLineFunc[] m_delUpdateLineFunc;
	
	// Use this for initialization
	void Start () {
		m_bEmitParticle = false;
		// Init later switches to Ready to start the line.
		m_eLineState = LINE_STATE.InvalidState;
		
		// Ten slots indexed by the LINE_STATE value; a value of 10 or more would run past this
		// table in LateUpdate.
		m_delUpdateLineFunc = new UpdateLineFunc[10];
		
		m_delUpdateLineFunc[(int)LINE_STATE.Ready] = UpdateReady;
		m_delUpdateLineFunc[(int)LINE_STATE.Straight] = UpdateStraight;
		m_delUpdateLineFunc[(int)LINE_STATE.Curve] = UpdateCurve;
		m_delUpdateLineFunc[(int)LINE_STATE.CurveCalc] = UpdateCurveCalc;
		m_delUpdateLineFunc[(int)LINE_STATE.CurveToStraight] = UpdateCurveToStraight;
		m_delUpdateLineFunc[(int)LINE_STATE.LerpCurveToStraight] = UpdateLerpCurveToStraight;
		m_delUpdateLineFunc[(int)LINE_STATE.LineBreaking] = UpdateLineBreaking;
		m_delUpdateLineFunc[(int)LINE_STATE.PostLineBreaking] = UpdatePostLineBreaking;
		m_delUpdateLineFunc[(int)LINE_STATE.Landing] = UpdateLanding;
		m_delUpdateLineFunc[(int)LINE_STATE.RetryReady] = UpdateRetry;
	}
	
	void LateUpdate () {
		// A negative state value skips the state body, the intersection and the particle updates
		// for this frame.
		if ((int)m_eLineState < 0)
			return;
		
		// The state body runs first so the intersection below uses this frame's vertices.
		m_delUpdateLineFunc[(int)m_eLineState]();
		
		UpdateIntersectPt();
		UpdateParticle();
	}
	
	public void Pause()
	{
		// Resume restores the state stored here, so the line continues where it stopped.
		m_eOldLineState = m_eLineState;
		m_eLineState = LINE_STATE.InvalidState;
	}
	
	public void Resume()
	{
		m_eLineState = m_eOldLineState;
	}
	
	void OnPostRender()
	{
       	// GL.LINES turns each consecutive vertex pair into one segment, so both counts below must
       	// be even.
       	GL.PushMatrix();
		// set the current material
		m_mtrlFishLine.SetPass(0);
		
		// Draw line - vertexCount / 2
		// 실제 출력 되는 라인 포인터 수는 2배이상이다 입력해야 한다
		GL.Begin(GL.LINES);
		
		int ii = 0;
		if (m_bRenderLine)
		{
			// Only the first m_iDrawLineNum vertices are drawn: 2 gives the straight segment, 32
			// the 16 curve segments.
			for (ii = 0; ii<m_iDrawLineNum; ii++)
			{
				GL.Vertex3(m_vLinePos[ii].x, m_vLinePos[ii].y, m_vLinePos[ii].z);
			}
		}
		
		if (m_bRenderGuideLine)
		{
			int nLength = m_vRodGuidePos.Length;
            // All 10 guide vertices form 5 segments, as filled by UpdateGuideLine.
            for (ii=0; ii<nLength; ii++)
            {
                GL.Vertex3(m_vRodGuidePos[ii].x, m_vRodGuidePos[ii].y, m_vRodGuidePos[ii].z);
            }
		}
		GL.End();
		
       	GL.PopMatrix();
	}
	
	public void RenderLine(bool bRender)
	{
		m_bRenderLine = bRender;
	}
	
	public void RenderGuideLine(bool bRender)
	{
		m_bRenderGuideLine = bRender;
	}
	
	public void Init( Transform[] tmRodGuide, Transform tmLure )
	{
		GameObject objMainCam = GameObject.FindWithTag("MainCamera");
		// The CreditProc supplies the rod, lure and particle systems used throughout, so it is set
		// before the steps below.
		m_CreditProc = objMainCam.GetComponent<CreditProc>();
		
		m_bRenderLine = true;
		m_bRenderGuideLine = true;
		
		m_eLineState = LINE_STATE.Ready;
		
		// 실제 출력 되는 라인 포인터 수는 2배이상이다 입력해야 한다
		m_iDrawLineNum = 2;	// Straight
		
		m_fTotLineNum = 16.0f;
		
		// Index 5 is the last of the six guide points that UpdateGuideLine links.
		m_tmStartPt = tmRodGuide[5];
		m_tmEndPt = tmLure;		// 잠시 임의로 할당
		
		// 15 physics points and their targets, 32 vertices for 16 line segments, 10 vertices for 5
		// guide segments.
		m_vTargetPos = new Vector3[15];
		m_tmLinePoint = new Transform[15];
		
		m_vLinePos = new Vector3[32];
		m_vRodGuidePos = new Vector3[10];
		
		m_objLandingPt = new GameObject();		// 물속에 잠겨서 찍히는 포인트
		m_objLandingPt.name = "LandingPoint";
		
		// 라인 머테리얼 쉐이더 초기화
		Shader shader = Resources.Load("Shader/FishLine") as Shader;
		m_mtrlFishLine = new Material(shader);
		// Runs after the material exists because it writes the material color.
		SetLineColor();
		
		InitRodGuidePoint();
		// Needs m_tmStartPt, m_tmEndPt and m_tmLinePoint from above.
		InitLinePointObjects();
		
		m_tmLineParticle = m_CreditProc.m_objLineParticle.transform;
		m_tmFightingParticle = m_CreditProc.m_objFightingParticle.transform;
		
		m_CreditProc.m_FightingParticleSys.startSize = 6.0f;
	}
	
	void SetLineColor()
	{
		m_mtrlFishLine.color = TackleData.colorLine03;
	}
	
	public void ChangeFishLine( Transform[] tmRodGuide, Transform tmLure )
	{
		m_tmRodGuidePoint = tmRodGuide;
		// Reset reconnects the existing chain rather than creating new objects.
		Reset(tmRodGuide[5], tmLure);
		SetLineColor();
	}
	
	public Vector3 GetIntersectPt()
	{
		return m_vIntersectPt;
	}
	
	void InitLinePointObjects()
	{
		Vector3 vStartPt = m_tmStartPt.position;
			
		m_objLinePoint = new GameObject[15];
		
		// For Rod
		m_objLinePoint[0] = new GameObject();
		m_objLinePoint[0].name = string.Format("{0}{1}","LineObject", 0);
		
			// Adding a SpringJoint also adds the Rigidbody configured below; points start inactive
			// at the line start.
			SpringJoint pJoint = m_objLinePoint[0].AddComponent<SpringJoint>();
			m_objLinePoint[0].SetActive(false);
			m_objLinePoint[0].transform.position = vStartPt;
			m_objLinePoint[0].rigidbody.detectCollisions = false;
            m_objLinePoint[0].rigidbody.mass = 0.0003f;
            m_objLinePoint[0].rigidbody.drag = 7.9f;
			// The first point joins the start transform's Rigidbody; each later point joins the
			// one before, forming the chain.
			pJoint.connectedBody = m_tmStartPt.rigidbody;
			pJoint.spring = 0.09f;
			pJoint.damper = 0.01f;
			pJoint.maxDistance = 0.01f;
		
		m_tmLinePoint[0] = m_objLinePoint[0].transform;
		
		// For Line Points
		for (int ii=1; ii<15; ii++)
		{
			m_objLinePoint[ii] = new GameObject();
			m_objLinePoint[ii].name = string.Format("{0}{1}","LineObject", ii);
		
			pJoint = m_objLinePoint[ii].AddComponent<SpringJoint>();
			m_objLinePoint[ii].SetActive(false);
			m_objLinePoint[ii].transform.position = vStartPt;
			m_objLinePoint[ii].rigidbody.detectCollisions = false;
            m_objLinePoint[ii].rigidbody.mass = 0.0003f;
            m_objLinePoint[ii].rigidbody.drag = 7.9f;
			pJoint.connectedBody = m_objLinePoint[ii - 1].rigidbody;
			pJoint.spring = 0.09f;
			pJoint.damper = 0.01f;
			pJoint.maxDistance = 0.01f;
		
			m_tmLinePoint[ii] = m_objLinePoint[ii].transform;
		}
		
		// For Lure
		m_objLinePoint[14].transform.position = m_tmEndPt.position;
	}
	
	void InitRodGuidePoint()
	{
		m_tmRodGuidePoint = m_CreditProc.m_RodObject.GetGuide();
	}
	
	/// <summary>
	/// Reuses the 15 chain objects: moves them to the start, freezes them as kinematic and
	/// reactivates them, returning to one straight segment.
	/// </summary>
	void Reset(Transform tmStart, Transform tmEnd)
	{
		// 실제 출력 되는 라인 포인터 수는 2배이상이다 입력해야 한다
		m_iDrawLineNum = 2;
		
		// Line
		m_tmStartPt = tmStart;
		m_tmEndPt = tmEnd;
		
		Vector3 vStartPt = m_tmStartPt.position;
		
		// For Rod
	    m_objLinePoint[0].transform.rotation = Quaternion.identity;
	    m_objLinePoint[0].transform.position = vStartPt;
		
		m_tmLinePoint[0] = m_objLinePoint[0].transform;
		
		m_objLinePoint[0].rigidbody.isKinematic = true;
		m_objLinePoint[0].rigidbody.detectCollisions = false;
        m_objLinePoint[0].rigidbody.mass = 0.0003f;
        m_objLinePoint[0].rigidbody.drag = 7.9f;
		m_objLinePoint[0].SetActive(true);
		
		var pJoint = m_objLinePoint[0].GetComponent<SpringJoint>();
		pJoint.connectedBody = m_tmStartPt.rigidbody;
		pJoint.spring = 0.09f;
		pJoint.damper = 0.01f;
		pJoint.maxDistance = 0.01f;
		
		// For Line Points
		for (int ii=1; ii<15; ii++)
		{
			m_objLinePoint[ii].transform.rotation = Quaternion.identity;
			m_objLinePoint[ii].transform.position = vStartPt;
			
			m_tmLinePoint[ii] = m_objLinePoint[ii].transform;
			
			m_objLinePoint[ii].rigidbody.isKinematic = true;
			m_objLinePoint[ii].rigidbody.detectCollisions = false;
            m_objLinePoint[ii].rigidbody.mass = 0.0003f;
            m_objLinePoint[ii].rigidbody.drag = 7.9f;
			m_objLinePoint[ii].SetActive(true);

	  		pJoint = m_objLinePoint[ii].GetComponent<SpringJoint>();
	  		pJoint.connectedBody = m_objLinePoint[ii - 1].rigidbody;
			pJoint.spring = 0.09f;
			pJoint.damper = 0.01f;
			pJoint.maxDistance = 0.01f;
		}
		
		// For Lure
		m_objLinePoint[14].transform.position = m_tmEndPt.position;
	}
	
	// 원하는 라인오브젝트를 반환
	public GameObject GetLineObject(int nIdx)
	{
		return m_objLinePoint[nIdx];
	}
	
	public void SetFishLandingPoint(Vector3 vPos)
	{
		// The line now begins at the landing object until Reset or ChangeFishLine sets another
		// start.
		m_tmStartPt = m_objLandingPt.transform;
		m_tmStartPt.position = vPos;
	}
	
	public void SetEndPoint(Transform tmEndPt)
	{
		m_tmEndPt = tmEndPt;
	}
	
	public void SetEndPointPosition(Vector3 vPos)
	{
		// Moves the end transform itself, so the object it belongs to moves too.
		m_tmEndPt.position = vPos;
	}
	
	public Vector3 GetIntersection(Vector3 vPos)
	{
		Vector3 vResult = Vector3.zero;
		
		// The plane's normal points along z through vPos, so the result is the point on the line
		// at vPos.z.
		Plane xyPlane = new Plane(Vector3.forward, vPos);
		
		// 화살표 범위를 넘어서도 그 이상의 점을 운용하지 않음
		if (vPos.z > m_tmEndPt.position.z)
			return vResult;
		
		if  (m_eLineState == LINE_STATE.Straight)
		{
			MathUtil.IntersectLinePlane(m_tmStartPt.position,
						   				m_tmEndPt.position - m_tmStartPt.position,
						   				xyPlane, out vResult);
		} else 
		{
			// Takes the first segment whose far vertex lies beyond vPos.z; if none does, the
			// result stays zero.
			for (int ii=0; ii<16; ii++)
			{
				if (vPos.z < m_vLinePos[2*ii + 1].z)
				{
					MathUtil.IntersectLinePlane(m_vLinePos[2*ii + 0],
											 	m_vLinePos[2*ii + 1] - m_vLinePos[2*ii + 0],
											 	xyPlane, out vResult);
					break;
				}
			}
		}
		
		return vResult;
	}
	
	public bool GetIntersection(Vector3 vPos, out Vector3 vResult)
	{
		vResult = Vector3.zero;
		
		Plane xyPlane = new Plane(Vector3.forward, vPos);
		
		// Index 29 is the far vertex of segment 14, so positions past it report false with that
		// vertex; the loop checks those 15 segments.
		if (vPos.z > m_vLinePos[29].z )
		{
			vResult = m_vLinePos[29];
			return false;
		}
			
		if (m_eLineState == LINE_STATE.Straight)
		{
			MathUtil.IntersectLinePlane(m_tmStartPt.position,
						   				m_tmEndPt.position - m_tmStartPt.position,
						   				xyPlane, out vResult);
			return true;
		} else 
		{
			for (int ii=0; ii<15; ii++)
			{
				if (vPos.z < m_vLinePos[2*ii + 1].z)
				{	
					MathUtil.IntersectLinePlane(m_vLinePos[2*ii + 0],
											 	m_vLinePos[2*ii + 1] - m_vLinePos[2*ii + 0],
											 	xyPlane, out vResult);
					return true;
				}
			}
		}
		
		return false;
	}
	
	public Vector3 GetEndLinePos()
	{
		// Last drawn vertex: index 1 when straight, 31 in the curve.
		return m_vLinePos[m_iDrawLineNum-1];
	}
	
	public Vector3 GetLineParticlePos()
	{
		return m_tmLineParticle.position;
	}
	
	public void EmitParticle()
	{
		EmitParticle(true);
	}

	public void EmitParticle(bool bEmit)
	{
		if (bEmit)
		{
			// The flag changes only when the line particle starts or stops, so calling this every
			// frame, as UpdateStraight does, leaves playing systems alone.
			if (!m_CreditProc.m_LineParticleSys.isPlaying)
			{
				// 파티클과 라인의 물보라를 처리하기 위한 플래그 
				m_bEmitParticle = true;
				m_CreditProc.m_LineParticleSys.Play();
			}
			
			if (TargetFishInfo.m_bFightingTime)
			{
				if (!m_CreditProc.m_FightingParticleSys.isPlaying)
				{
					m_CreditProc.m_FightingParticleSys.Play();
				}
			} else {
				if (m_CreditProc.m_FightingParticleSys.isPlaying)
				{
					m_CreditProc.m_FightingParticleSys.Stop();
				}
			}
			
		} else {
			
			if (m_CreditProc.m_LineParticleSys.isPlaying)
			{
				m_bEmitParticle = false;
				m_CreditProc.m_LineParticleSys.Stop();
			}
			
			if (m_CreditProc.m_FightingParticleSys.isPlaying)
			{
				m_CreditProc.m_FightingParticleSys.Stop();
			}
		}
	}
	
	// Rod각도 표시용 가이드라인 정보를 갱신
	public void UpdateGuideLine()
	{
		// Pairs guide points (0,1) through (4,5), so m_tmRodGuidePoint needs at least 6 entries.
		for (int ii = 0; ii < 5; ii++)
		{
			m_vRodGuidePos[ii*2+0] = m_tmRodGuidePoint[ii].position;
			m_vRodGuidePos[ii*2+1] = m_tmRodGuidePoint[ii+1].position;
		}
	}
	
	// 현재 위치에서의 수면과의 교차 정보 갱신
	void UpdateIntersectPt()
	{	
		m_vIntersectPt = Vector3.zero;
		
		// 라인이 직선이면..
		if (LINE_STATE.Straight == m_eLineState)
		{
			// Opposite signs put the endpoints on either side of y = 0; e.g. 2 and -1 multiply to
			// -2.
			if (m_tmStartPt.position.y * m_tmEndPt.position.y < 0)
			{	
				if (MathUtil.IntersectLineWaterPlane(m_tmStartPt.position,
								   		  			 m_tmEndPt.position - m_tmStartPt.position,
								   		  			 out m_vIntersectPt))
				{
					m_vIntersectPt.y = 0.01f;
				}
			}
		}else 
		{		
			// 곡선
			if (LINE_STATE.LerpCurveToStraight == m_eLineState)
			{
				for (int ii=0; ii<16; ii++)
				{
					// Takes the first of the 16 segments crossing y = 0; a vertex exactly at 0
					// gives a zero product and does not count.
					if (m_vLinePos[ii*2+0].y * m_vLinePos[ii*2+1].y < 0)
					{
						if (MathUtil.IntersectLineWaterPlane(m_vLinePos[ii*2+0],
							 		  			 m_vLinePos[ii*2+1] - m_vLinePos[ii*2+0],
							 		  			 out m_vIntersectPt))
						{
							m_vIntersectPt.y = 0.01f;
						}
						break;
					}
				}
			}
			else if (m_eLineState == LINE_STATE.CurveCalc)
			{
				// 캐스팅중이거나 파이팅 대기중일때만 고려..
				switch(m_CreditProc.m_eCreditState)
				{
				case CREDIT_STATE.Casting:
				case CREDIT_STATE.Waiting:
					for (int ii=0; ii<16; ii++)
					{
						if (m_vLinePos[ii*2+0].y * m_vLinePos[ii*2+1].y < 0)
						{
							if (MathUtil.IntersectLineWaterPlane(m_vLinePos[ii*2+0],
								 		  			 m_vLinePos[ii*2+1] - m_vLinePos[ii*2+0],
								 		  			 out m_vIntersectPt))
							{
								m_vIntersectPt.y = 0.01f;
							}
							break;
						}
					}
					break;
				}
			}
		}
	}
	
	void UpdateParticle()
	{
		if (!m_bEmitParticle)
			return;
		
		Transform tmLineParticle = m_tmLineParticle;
		// With no crossing this frame the point is zero, so both particles move to the world
		// origin.
		Vector3 vLineParticlePt = m_vIntersectPt;
		
		m_tmFightingParticle.position = vLineParticlePt;
		tmLineParticle.position = vLineParticlePt;
	}
	
	public void SetLineState(LINE_STATE eState)
	{
		if (m_eLineState == eState)
			return;
		
		m_eLineState = eState;
	}
	
	// 상태별 UpdateLine Bodies
	void UpdateReady()
	{
		// Runs once after Init or Retry: rebuilds the chain between the rod end guide and the
		// lure, then moves to Straight.
		Transform tmStart = m_CreditProc.m_RodObject.GetEndGuide();
		
		Transform tmEnd;
		tmEnd = m_CreditProc.m_LureObject.GetTransform();
		
		Reset(tmStart, tmEnd);
		
		SetLineState(LINE_STATE.Straight);
	}
	
	void UpdateStraight()
	{
		m_iDrawLineNum = 2;
		
		m_vLinePos[0] = m_tmStartPt.position;
		m_vLinePos[1] = m_tmEndPt.position;
		
		EmitParticle(true);
	}
	
	void UpdateCurve()
	{
		int nLineNum = 15;
		
		Vector3 vDelta = m_tmEndPt.position - m_tmStartPt.position;
		
		m_tmStartPt.rotation = Quaternion.identity;
		
		for (int ii=0; ii<nLineNum; ii++)
		{
			m_tmLinePoint[ii].rotation = Quaternion.identity;
			// Even spacing: ii 0 sits at 1/16 of the way, ii 14 at 15/16.
			m_tmLinePoint[ii].position = m_tmStartPt.position + vDelta * ((1 + ii) / m_fTotLineNum);
			// Turning kinematic off lets the spring joints move the points.
			m_tmLinePoint[ii].rigidbody.isKinematic = false;
			m_objLinePoint[ii].SetActive(true);
		}
		
		// The end object must carry a Joint; linking it to point 14 closes the chain at the lure.
		var pJoint = m_tmEndPt.GetComponent<Joint>();
	    pJoint.connectedBody = m_tmLinePoint[14].rigidbody;
		
		EmitParticle(false);
		
		// Runs for one frame; CurveCalc then reads the simulated points every frame.
		SetLineState(LINE_STATE.CurveCalc);
	}
	
	void UpdateCurveCalc()
	{
		// Segment 0 runs from start to point 0, segments 1 to 14 join neighbouring points, and
		// segment 15 runs from point 14 to the end.
		m_iDrawLineNum = m_vLinePos.Length;
		
		// 실제 출력 되는 라인 포인터 수는 2배이상이다 입력해야 한다
		m_vLinePos[0] = m_tmStartPt.position;
		m_vLinePos[1] = m_tmLinePoint[0].position;
		
		for (int ii=1; ii<15; ii++)
		{
			m_vLinePos[ii*2] = m_tmLinePoint[ii-1].position;
			m_vLinePos[ii*2+1] = m_tmLinePoint[ii].position;
		}
		
		m_vLinePos[30] = m_tmLinePoint[14].position;
		m_vLinePos[31] = m_tmEndPt.position;
	}
	
	void UpdateCurveToStraight()
	{
		int nLineNum = 15;
		
		// kinematic처리로 구불거리는 효과를 그대로 붙잡아 둔다
		for (int ii=0; ii<nLineNum; ii++)
		{
			m_tmLinePoint[ii].rigidbody.isKinematic = true;
		}
		
		EmitParticle();
		
		// Recorded so the lerp can carry the frozen line along with start movement.
		m_vPrevStart = m_tmStartPt.position;
		
		SetLineState(LINE_STATE.LerpCurveToStraight);
	}
	
	void UpdateLerpCurveToStraight()
	{
		//원하는 상태에 도착해있는가?
		if (MathUtil.IsFloatValueEqual(m_tmLinePoint[6].position.x, m_vTargetPos[6].x, 0.01f))
		{
			if (MathUtil.IsFloatValueEqual(m_tmLinePoint[6].position.y, m_vTargetPos[6].y, 0.01f))
			{
				if (MathUtil.IsFloatValueEqual(m_tmLinePoint[6].position.z, m_vTargetPos[6].z, 0.01f))
				{
					SetLineState(LINE_STATE.Straight);
					return;
				}
			}
		}
		
		int nLineNum = 15;
		
		float fWeight;
		float fRatio = 1.0f / m_fTotLineNum;
		
		Vector3 vDelta = m_tmStartPt.position - m_vPrevStart;
		Vector3 vTargetDelta = m_tmEndPt.position - m_tmStartPt.position;
		
		for (int ii=0; ii<nLineNum; ii++)
		{
			// Start movement is shared by weight: ii 0 gets 16/16 of it, ii 14 gets 2/16.
			fWeight = (m_fTotLineNum - ii) * fRatio;
						
			m_tmLinePoint[ii].position += vDelta * fWeight;
			m_vTargetPos[ii] = m_tmStartPt.position + vTargetDelta * ((1 + ii) * fRatio);
			// SimpleFeedback blends each point toward its evenly spaced target using rate 3 and
			// the frame time.
			m_tmLinePoint[ii].position = MathUtil.SimpleFeedback(m_tmLinePoint[ii].position, m_vTargetPos[ii], 3.0f, Time.deltaTime);
		}
		
		m_vPrevStart = m_tmStartPt.position;
		
		// Rebuilds the vertex pairs from the moved points for drawing and intersection.
		UpdateCurveCalc();
	}
	
	void UpdateLineBreaking()
	{
		// Breaking lasts one frame; PostLineBreaking does nothing, so the last vertices keep being
		// drawn.
		SetLineState(LINE_STATE.PostLineBreaking);
	}
	
	void UpdatePostLineBreaking()
	{
	}
	
	void UpdateLanding()
	{
		for (int ii=0; ii<15; ii++)
		{
			// With the chain points deactivated, Straight draws only start to end.
			m_objLinePoint[ii].SetActive(false);
		}
		
		// Force the line state to straight
		SetLineState(LINE_STATE.Straight);
	}
	
	void UpdateRetry()
	{
		// Ready rebuilds the chain on the next frame.
		SetLineState(LINE_STATE.Ready);
	}
}
