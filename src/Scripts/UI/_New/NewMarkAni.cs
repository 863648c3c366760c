/*
 * Repeats a mark effect without end: the animation plays, each particle system fires once, and
 * after a random pause the cycle starts again.
 */
using UnityEngine;
using System.Collections;

public class NewMarkAni : MonoBehaviour
{
	public enum MarkAniType{ MARK_NEW_ANI, MARK_QUEST_ANI, MARK_EVENT_ANI };
	public MarkAniType m_aniType = MarkAniType.MARK_NEW_ANI;
	public Transform m_tmNewMark;
	public ParticleSystem[] m_particles;
	public Animation m_markAni;	
	
	float f_randomicStart = 0;		
	IEnumerator Start () {		
		UnityUtil.SetRenderCamera(this);
		// Only MARK_NEW_ANI waits this first delay; other types start at once, and the same value
		// is still used as the pause after the first cycle.
		f_randomicStart = Random.Range(1f, 5f);	
		if(m_aniType == MarkAniType.MARK_NEW_ANI)
			yield return new WaitForSeconds(f_randomicStart);		
		
		StartCoroutine("StartAfter", f_randomicStart);		// 최초 실행이후부터 일정 시간 반복
		yield return null;
	}
	
	// New Mark 효과 반복
	IEnumerator StartAfter (float fDelay) 
	{
		m_markAni.Play();
		if(m_aniType == MarkAniType.MARK_NEW_ANI)
			yield return new WaitForSeconds(0.2f);
			
		foreach(var p in m_particles)
		{
			p.loop = false;
			p.Play ();
		}
		
		yield return new WaitForSeconds(1.2f);
		
		yield return new WaitForSeconds(fDelay);
		
		if(m_aniType == MarkAniType.MARK_NEW_ANI)
			f_randomicStart = Random.Range(3f, 6f);
		else
			f_randomicStart = Random.Range(1f, 3f);
		
		// Each cycle starts the next one by name with a new random pause of 3–6 s for MARK_NEW_ANI
		// and 1–3 s otherwise, so one cycle lasts about 1.2 s plus that pause.
		StartCoroutine("StartAfter", f_randomicStart);
	}
	
	void OnEnable()
	{
		// Each enable starts a new chain after a short 1–2 s pause.
		f_randomicStart = Random.Range(1f, 2f);		
		StartCoroutine("StartAfter", f_randomicStart);		// 최초 실행이후부터 일정 시간 반복
	}
}
