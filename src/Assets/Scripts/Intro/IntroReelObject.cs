using UnityEngine;

public class IntroReelObject : MonoBehaviour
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
		IntroMovie intro = gameObject.GetComponent<IntroMovie>();

		// setting guide		
		this.m_tmReelGuide = intro.m_IntroRodObject.GetReelGuide();
		
		UnityUtil.SetLayerRecursively(this.m_tmThis, 18);
	}
}
