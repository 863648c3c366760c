using UnityEngine;

/// <summary>
/// 낚싯줄 (두 번째 카메라에 붙음): 낚싯대 끝 가이드에서 루어/물고기까지의 줄 점들과 가이드 선.
/// 상태에 따라 곧은 줄, 처진 줄(곡선), 곡선→직선, 끊어짐을 계산한다. 그리기는 하지 않는다.
/// </summary>
public class FishLineObject : MonoBehaviour
{
	public const float fLineBreakingTime = 0.5f;
	public const float fCurveSag = 1.5f;

	private Transform[] m_tmRodGuide;
	private Transform m_tmStartPt;
	private Transform m_tmEndPt;

	private Vector3[] m_vLinePos = new Vector3[TackleData.nLineNum];
	private Vector3[] m_vRodGuidePos = new Vector3[TackleData.nRodGuideNum];
	private Vector3 m_vIntersectPt = Vector3.zero;

	private bool m_bRenderLine = true;
	private bool m_bRenderGuideLine = true;
	private bool m_bEmitParticle = false;

	private float m_fSag = 0f;
	private float m_fAccumTime = 0f;

	private LINE_STATE m_eLineState = LINE_STATE.InvalidState;
	private LINE_STATE m_eOldLineState = LINE_STATE.InvalidState;

	public void Init(Transform[] tmRodGuide, Transform tmLure)
	{
		ChangeFishLine(tmRodGuide, tmLure);
		m_bRenderLine = true;
		m_bRenderGuideLine = true;
		m_eLineState = LINE_STATE.Ready;
	}

	public void ChangeFishLine(Transform[] tmRodGuide, Transform tmLure)
	{
		m_tmRodGuide = tmRodGuide;
		m_tmStartPt = (tmRodGuide != null && tmRodGuide.Length > 0) ? tmRodGuide[tmRodGuide.Length - 1] : null;
		m_tmEndPt = tmLure;
		UpdateGuideLine();
		UpdateLinePoints();
	}

	public void Pause()
	{
		m_eOldLineState = m_eLineState;
		m_eLineState = LINE_STATE.InvalidState;
	}

	public void Resume()
	{
		m_eLineState = m_eOldLineState;
	}

	public void RenderLine(bool bRender)
	{
		m_bRenderLine = bRender;
	}

	public void RenderGuideLine(bool bRender)
	{
		m_bRenderGuideLine = bRender;
	}

	public void EmitParticle(bool bEmit)
	{
		m_bEmitParticle = bEmit;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		if (inGameProc.m_LineParticleSys != null)
		{
			if (bEmit) inGameProc.m_LineParticleSys.Play();
			else inGameProc.m_LineParticleSys.Stop();
		}
	}

	public void SetLineState(LINE_STATE eState)
	{
		m_eLineState = eState;
		m_fAccumTime = 0f;
	}

	/// <summary>
	/// 줄이 수면과 만나는 점 (물고기가 보이지 않을 때 화면 표시 위치).
	/// </summary>
	public Vector3 GetIntersectPt()
	{
		return m_vIntersectPt;
	}

	public void UpdateGuideLine()
	{
		if (m_tmRodGuide == null)
		{
			return;
		}
		for (int i = 0; i < m_tmRodGuide.Length && i < m_vRodGuidePos.Length; i++)
		{
			if (m_tmRodGuide[i] != null)
			{
				m_vRodGuidePos[i] = m_tmRodGuide[i].position;
			}
		}
	}

	void LateUpdate()
	{
		if ((int)m_eLineState < 0)
		{
			return;
		}

		m_fAccumTime += Time.deltaTime;

		switch (m_eLineState)
		{
		case LINE_STATE.Ready:
		case LINE_STATE.RetryReady:
		case LINE_STATE.Straight:
		case LINE_STATE.Landing:
			m_fSag = 0f;
			break;

		case LINE_STATE.Curve:
		case LINE_STATE.CurveCalc:
			m_fSag = MathUtil.SimpleFeedbackFloat(m_fSag, fCurveSag, 3f, Time.deltaTime);
			break;

		case LINE_STATE.CurveToStraight:
		case LINE_STATE.LerpCurveToStraight:
			m_fSag = MathUtil.SimpleFeedbackFloat(m_fSag, 0f, 10f, Time.deltaTime);
			if (m_fSag < 0.01f)
			{
				SetLineState(LINE_STATE.Straight);
			}
			break;

		case LINE_STATE.LineBreaking:
			m_fSag = fCurveSag * 2f;
			if (m_fAccumTime > fLineBreakingTime)
			{
				SetLineState(LINE_STATE.PostLineBreaking);
			}
			break;

		case LINE_STATE.PostLineBreaking:
			m_bRenderLine = false;
			break;
		}

		UpdateLinePoints();
	}

	// 줄의 끝점: 파이팅 중에는 물고기, 그 외에는 루어
	Vector3 GetEndPos()
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		switch (FishingManager.eFishingState)
		{
		case FISHING_STATE.Hooking:
		case FISHING_STATE.TutBraking:
		case FISHING_STATE.Braking:
		case FISHING_STATE.TutFighting:
		case FISHING_STATE.Fighting:
			if (inGameProc.m_FishObject != null)
			{
				return inGameProc.m_FishObject.GetLureDummyPosition();
			}
			break;
		}
		return (m_tmEndPt != null) ? m_tmEndPt.position : Vector3.zero;
	}

	void UpdateLinePoints()
	{
		if (m_tmStartPt == null)
		{
			return;
		}

		Vector3 vStart = m_tmStartPt.position;
		Vector3 vEnd = GetEndPos();
		int iNum = m_vLinePos.Length;
		bool bFound = false;

		for (int i = 0; i < iNum; i++)
		{
			float fT = i / (float)(iNum - 1);
			Vector3 v = Vector3.Lerp(vStart, vEnd, fT);
			v.y -= Mathf.Sin(fT * Mathf.PI) * m_fSag;
			m_vLinePos[i] = v;

			if (bFound == false && i > 0 && m_vLinePos[i - 1].y >= 0f && v.y < 0f)
			{
				float fR = m_vLinePos[i - 1].y / (m_vLinePos[i - 1].y - v.y);
				m_vIntersectPt = Vector3.Lerp(m_vLinePos[i - 1], v, fR);
				bFound = true;
			}
		}

		if (bFound == false)
		{
			m_vIntersectPt = vEnd;
		}
	}
}
