/*
 * Plays the boat's effect particle system at random intervals. Start finds it as the first child
 * whose name contains "_ef" past the first character. Update counts time and fires the system
 * after 10 s the first time, then every 3.5 to 6.5 s. Pause and Resume stop and restart the
 * counting without resetting it.
 */
using UnityEngine;


public class IntroBoatObject : MonoBehaviour {

	// Boat 파티클 시스템
	bool m_bPause;
	float m_fAccumTime;
	float m_fNextPlayTime;
	ParticleSystem m_BoatParticleSys;

	void Start ()
	{
		m_bPause = false;
		m_fAccumTime = 0f;
		m_fNextPlayTime = 10f;

		// Boat 파티클 시스템을 찾는다.
		bool bFind = false;
		foreach(Transform tm in transform)
		{
			// IndexOf greater than 0 excludes names that begin with "_ef"; only the first match is
			// used.
			if(tm.name.IndexOf("_ef") > 0)
			{
				bFind = true;
				m_BoatParticleSys = tm.GetComponent<ParticleSystem>();
				break;
			}
		}
		if(bFind == false)
		{
			m_BoatParticleSys = null;
		}
	}
 
	//-------------------------------------------------------------------------------------------------
	void Update ()
	{
		// While paused the timer stops, so after Resume it continues from where it was.
		if(m_bPause == true) return;
		if(m_BoatParticleSys == null) return;	// 파티클이 없는 것.

		m_fAccumTime += Time.deltaTime;
		if(m_fAccumTime > m_fNextPlayTime)
		{
			m_fAccumTime = 0;
			// NextTime 다시 산출
			m_fNextPlayTime = Random.Range(3.5f,6.5f);
			m_BoatParticleSys.Play();
		}
	}
	//-------------------------------------------------------------------------------------------------
	// Boat 정지
	//-------------------------------------------------------------------------------------------------
	public void Pause()
	{
		m_bPause = true;
	}
	//-------------------------------------------------------------------------------------------------
	// Boat 재생
	//-------------------------------------------------------------------------------------------------
	public void Resume()
	{
		m_bPause = false;
	}
}
