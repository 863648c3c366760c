using UnityEngine;

// 크레딧 연출의 낚싯줄 물결 : 루어가 물에 떠 있는 동안 낚싯줄이 수면과 만나는 자리에 잔물결 파티클을 낸다.
public class CreditLineWaveObject : MonoBehaviour
{
	private CreditProc m_CreditProc;
	private ParticleSystem m_LineWaveParticleSys;
	private bool m_bStop;

	public void Init()
	{
		GameObject goCam = GameObject.FindWithTag("MainCamera");
		if (goCam != null)
			m_CreditProc = goCam.GetComponent<CreditProc>();

		m_LineWaveParticleSys = GetComponentInChildren<ParticleSystem>();
		m_bStop = false;

		if (m_LineWaveParticleSys != null)
			m_LineWaveParticleSys.Stop();
	}

	void Update()
	{
		if (m_bStop || m_CreditProc == null || m_LineWaveParticleSys == null || m_CreditProc.m_FishLineObject == null)
			return;

		// 캐스팅 뒤 입질을 기다리는 동안만
		if (m_CreditProc.m_eCreditState != CREDIT_STATE.Waiting)
			return;

		Vector3 vPt = m_CreditProc.m_FishLineObject.GetIntersectPt();
		if (vPt == Vector3.zero)
			return;

		transform.position = vPt;
		if (!m_LineWaveParticleSys.isPlaying)
			m_LineWaveParticleSys.Play();
	}

	// 물고기가 물면 물결을 멈춘다.
	public void StopLineWaveParticle()
	{
		m_bStop = true;

		if (m_LineWaveParticleSys != null)
			m_LineWaveParticleSys.Stop();
	}
}
