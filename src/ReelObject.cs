/*
 * Keeps this transform locked to the rod's reel guide each frame; Init must run before Update,
 * which reads the cached transforms.
 */
using UnityEngine;

public class ReelObject : MonoBehaviour 
{
	private Transform m_tmThis;
	private Transform m_tmReelGuide;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		m_tmThis.rotation = m_tmReelGuide.rotation;
		m_tmThis.position = m_tmReelGuide.position;
	}
	
	public void Init()
	{
		m_tmThis = transform;
		m_tmReelGuide = Singleton<InGameProc>.Instance.m_RodObject.GetReelGuide();
		
		UnityUtil.SetLayerRecursively(m_tmThis, 18);
	}
}
