using UnityEngine;

/// <summary>
/// Keeps the reel glued to the rod's reel guide every frame.
/// </summary>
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
		// Init must run before the first Update. Start assigns nothing, so m_tmThis is unset until
		// then.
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

		// setting guide		
		this.m_tmReelGuide = this.FindRod(gameObject).GetReelGuide();
		
		UnityUtil.SetLayerRecursively(this.m_tmThis, 18);
	}

	// the rod of the movie that runs the reel (the credits' reel: CreditProc's)
	protected virtual IntroRodObject FindRod(GameObject goMainCam) { return goMainCam.GetComponent<IntroMovie>().m_IntroRodObject; }
}
