/*
 * Plays a boat's particle effect at random intervals. Start finds the first child whose name
 * contains "_ef" after its first character. The effect first plays after 10 seconds, then every
 * 3.5 to 6.5 seconds, and Pause/Resume freeze the timer.
 */
using UnityEngine;

public class BoatObject : MonoBehaviour
{
	bool m_bPause = false;
	float m_fAccumTime = 0.0f;
	float m_fNextPlayTime = 10.0f;

	ParticleSystem m_BoatParticleSys = null;	

	void Start () 
	{
		m_bPause 		= false;
		m_fAccumTime 	= 0.0f;
		m_fNextPlayTime = 10.0f;
		
		bool bExist = false;
		foreach (Transform child in transform)
		{
			if( child.name.IndexOf("_ef") > 0 )
			{
				bExist = true;
				m_BoatParticleSys = child.GetComponent<ParticleSystem>();
				break;
			}
		}	
	
		if( !bExist )
		{
			m_BoatParticleSys = null;	
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_bPause )
			return;
		
		if( !m_BoatParticleSys )
			return;

		m_fAccumTime += Time.deltaTime;
		if( m_fAccumTime > m_fNextPlayTime )
		{
			m_fAccumTime = 0.0f;
			m_fNextPlayTime = Random.Range( 3.5f, 6.5f );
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
