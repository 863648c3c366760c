using UnityEngine;

// 크레딧 연출의 릴 : 로드의 릴 가이드를 따라 붙는다. (IntroReelObject 와 같음)
public class CreditReelObject : MonoBehaviour
{
	private Transform m_tmThis;
	
	private Transform m_tmReelGuide;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		this.m_tmThis.rotation = this.m_tmReelGuide.rotation;
		this.m_tmThis.position = this.m_tmReelGuide.position;
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		this.m_tmThis = this.transform;
		
		GameObject gameObject = GameObject.FindWithTag("MainCamera");
		CreditProc credit = gameObject.GetComponent<CreditProc>();

		// setting guide		
		this.m_tmReelGuide = credit.m_RodObject.GetReelGuide();
		
		UnityUtil.SetLayerRecursively(this.m_tmThis, 18);
	}
}
