using UnityEngine;

/// <summary>
/// 루어 주변 물결 파티클. 대기 중에 루어 위치를 따라가고, 챔질하면 멈춘다.
/// </summary>
public class LineWaveObject : MonoBehaviour
{
	private ParticleSystem m_ParticleSys = null;
	private bool m_bPlaying = false;
	private InGameProc m_InGameProc = null;

	public void Init()
	{
		m_InGameProc = Singleton<InGameProc>.Instance;
		m_ParticleSys = GetComponentInChildren<ParticleSystem>();
		m_bPlaying = false;
	}

	void Update()
	{
		if (m_InGameProc == null)
		{
			return;
		}

		FISHING_STATE eState = m_InGameProc.m_eFishingState;
		bool bWaiting = (eState == FISHING_STATE.Waiting || eState == FISHING_STATE.TutWaiting || eState == FISHING_STATE.Loading);
		if (bWaiting && m_InGameProc.m_LureObject != null)
		{
			Vector3 v = m_InGameProc.m_LureObject.GetPosition();
			v.y = 0f;
			transform.position = v;
			if (m_bPlaying == false)
			{
				m_bPlaying = true;
				if (m_ParticleSys != null) m_ParticleSys.Play();
			}
		}
	}

	public bool IsPlaying()
	{
		return m_bPlaying;
	}

	public void StopLineWaveParticle()
	{
		m_bPlaying = false;
		if (m_ParticleSys != null)
		{
			m_ParticleSys.Stop();
		}
	}
}
