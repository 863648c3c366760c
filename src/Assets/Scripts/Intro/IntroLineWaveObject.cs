using UnityEngine;

// 인트로 연출의 낚싯줄 물결 : 루어가 물에 떠 있는 동안 낚싯줄이 수면과 만나는 자리에 잔물결 파티클을 낸다.
public class IntroLineWaveObject : MonoBehaviour
{
	private IntroMovie m_IntroMovie;
	private ParticleSystem m_LineWaveParticleSys;
	private bool m_bStop;

	public void Init()
	{
		GameObject goCam = GameObject.FindWithTag("MainCamera");
		if (goCam != null)
			FindMovie(goCam);

		m_LineWaveParticleSys = GetComponentInChildren<ParticleSystem>();
		m_bStop = false;

		if (m_LineWaveParticleSys != null)
			m_LineWaveParticleSys.Stop();
	}

	void Update()
	{
		// 캐스팅 뒤 입질을 기다리는 동안만
		if (m_bStop || m_LineWaveParticleSys == null || !IsWaiting())
			return;

		Vector3 vPt = GetIntersectPt();
		if (vPt == Vector3.zero)
			return;

		transform.position = vPt;
		if (!m_LineWaveParticleSys.isPlaying)
			m_LineWaveParticleSys.Play();
	}

	// what the wave reaches in the movie that runs it (the credits' wave: CreditProc)
	protected virtual void FindMovie(GameObject goCam) { m_IntroMovie = goCam.GetComponent<IntroMovie>(); }
	protected virtual bool IsWaiting() { return m_IntroMovie != null && m_IntroMovie.m_IntroFishLineObject != null && m_IntroMovie.m_eIntroState == INTRO_STATE.Waiting; }
	protected virtual Vector3 GetIntersectPt() { return m_IntroMovie.m_IntroFishLineObject.GetIntersectPt(); }

	// 물고기가 물면 물결을 멈춘다.
	public void StopLineWaveParticle()
	{
		m_bStop = true;

		if (m_LineWaveParticleSys != null)
			m_LineWaveParticleSys.Stop();
	}
}
