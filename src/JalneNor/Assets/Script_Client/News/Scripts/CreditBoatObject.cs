/*
 * Replays a child particle effect at random intervals: first after 10 seconds, then every 3.5 to
 * 6.5 seconds. Pause and Resume stop and restart the timer.
 */
using UnityEngine;

public class CreditBoatObject : MonoBehaviour {
	ParticleSystem m_BoatParticleSys;
	
	float m_fAccumTime;
	float m_fNextPlayTime;
	
	bool m_bPause;
	
	void Start () {
		m_bPause = false;
		m_fAccumTime = 0;
		m_fNextPlayTime = 10;
		
		bool bFindParticle = false;
		
		foreach(Transform child in transform)
		{
			// IndexOf > 0 needs "_ef" after at least one character, so a name beginning with it is
			// skipped; the first match wins.
			if (child.name.IndexOf("_ef")>0)
			{
				bFindParticle = true;
				m_BoatParticleSys = child.GetComponent<ParticleSystem>();
				break;
			}
		}
		
		if (!bFindParticle)
			m_BoatParticleSys = null;
	}
	
	void Update () {
		if (m_bPause)
			return;
		
		if (!m_BoatParticleSys)
			return;
		
		m_fAccumTime += Time.deltaTime;		
		
		if (m_fAccumTime > m_fNextPlayTime)
		{
			m_fAccumTime = 0;
			m_fNextPlayTime = Random.Range(3.5f, 6.5f);
			m_BoatParticleSys.Play();
		}
	}
	
	public void Pause()
	{
		m_bPause = true;
	}
	
	public void Resume()
	{
		m_bPause = false;
	}
}
