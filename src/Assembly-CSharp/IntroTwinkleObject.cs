/*
 * Animates a single twinkle sprite in the intro. It appears at the rod's end guide, spins, pulses
 * in size and moves along the fishing line until the line gives no further point. After that it
 * stays on the line and the water ripple is switched on. Init must run first, to create the sprite
 * and find the IntroMovie on the main camera. The owner then calls StartTwinkleEffect and drives
 * each frame with UpdateAfterLine, since Update is empty.
 */
using UnityEngine;

public class IntroTwinkleObject : MonoBehaviour 
{
	/// <summary>
	/// All effect state lives in this struct and is changed through the field; being a value type,
	/// changes made to a copy would be lost.
	/// </summary>
	struct TWINKLE_EFFECT
	{
		public bool m_bAlive;
		public bool m_bScaleUp;
		public bool m_bScaleDown;
		public bool m_bArrived;
		public float m_fScaleMax;
		
		public GameObject m_objTwinkle;
		public Transform  m_tmTwinkle;
		public Material   m_mtrlChildMesh;
		
	}	
	int m_iMaxCnt;
	float m_fScaleUpSpeed = 3.5f;
	float m_fScaleDnSpeed = 0.5f;
	float m_fRotationSpeed = -360.0f;
	
	IntroMovie m_IntroMovie;
	TWINKLE_EFFECT m_TwinkleEffect;
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	public void Init()
	{
		CreateTwinkleEffect ();
		
		// init camera
		GameObject cameraObj = GameObject.FindWithTag("MainCamera");
		m_IntroMovie = cameraObj.GetComponent<IntroMovie>();
	}

	public void UpdateAfterLine()
	{
		if (!m_TwinkleEffect.m_bAlive) 	return;
		
		if (m_TwinkleEffect.m_bArrived)
		{
			UpdateArrived();
			return;
		}
		
		UpdateScale();
		UpdateRotation();
		
		UpdateTranslation();
	}
	
	public void CreateTwinkleEffect()
	{
		m_TwinkleEffect = new TWINKLE_EFFECT();

		string texName = "Effect/Prefabs/feb_Twinkle";
		
		m_TwinkleEffect.m_objTwinkle = Instantiate(Resources.Load(texName)) as GameObject;
		m_TwinkleEffect.m_tmTwinkle = m_TwinkleEffect.m_objTwinkle.transform;
		m_TwinkleEffect.m_tmTwinkle.position = Vector3.zero;

		// Only the first child's material is kept; ResetTwinkleEffect sets its color to white.
		Transform childTrnf = m_TwinkleEffect.m_tmTwinkle.GetChild(0) ;
		if (childTrnf)
		{
			m_TwinkleEffect.m_mtrlChildMesh = childTrnf.renderer.material;
		}
		
		// The new sprite starts not alive and at the origin.
		DisableTwinkleEffect();
	}
	
	public void StartTwinkleEffect()
	{
		// A start while an effect is alive is ignored, so the impact sound plays once per effect.
		if (!m_TwinkleEffect.m_bAlive)
		{
			ResetTwinkleEffect();
			m_IntroMovie.PlayEffectSound(INTRO_EFFECT_SOUND.Impact);
		}
	}
		
	void ResetTwinkleEffect()
	{
		m_TwinkleEffect.m_bAlive			= true;
		m_TwinkleEffect.m_bScaleUp 			= true;
		// m_bScaleDown acts as "scaling still running" and is cleared only when the shrink
		// finishes.
		m_TwinkleEffect.m_bScaleDown		= true;
		m_TwinkleEffect.m_bArrived			= false;
		
		m_TwinkleEffect.m_objTwinkle.SetActive(true);
		m_TwinkleEffect.m_tmTwinkle.localScale 		= new Vector3(0.5f, 0.5f, 1.0f);
		m_TwinkleEffect.m_tmTwinkle.position 		= m_IntroMovie.m_IntroRodObject.GetEndGuide().position;
		m_TwinkleEffect.m_mtrlChildMesh.color = Color.white;	
		
		m_TwinkleEffect.m_fScaleMax 		= 1.0f;
	}
	
	void UpdateScale()
	{
		if (!m_TwinkleEffect.m_bScaleDown) return;
		if (m_TwinkleEffect.m_bScaleUp)
		{
			UpdateScaleUp();
		}
		else
		{
			UpdateScaleDown();
		}
	}
	
	void UpdateScaleUp()
	{
		// Growing at 3.5 per second from 0.5 reaches the 1.0 maximum in about 0.14 s; the shrink
		// at 0.5 per second down to 0.3 then takes 1.4 s, after which the size stays fixed.
		m_TwinkleEffect.m_tmTwinkle.localScale += Vector3.one * Time.deltaTime * m_fScaleUpSpeed;
		if (m_TwinkleEffect.m_tmTwinkle.localScale.x > m_TwinkleEffect.m_fScaleMax)
		{
			m_TwinkleEffect.m_bScaleUp = false; 
			m_TwinkleEffect.m_tmTwinkle.localScale = new Vector3 (m_TwinkleEffect.m_fScaleMax, m_TwinkleEffect.m_fScaleMax, 1.0f);
		}			
	}

	void UpdateScaleDown()
	{
		m_TwinkleEffect.m_tmTwinkle.localScale -= Vector3.one * Time.deltaTime * m_fScaleDnSpeed;
		if (m_TwinkleEffect.m_tmTwinkle.localScale.x < 0.3f)
		{
			m_TwinkleEffect.m_bScaleUp = true; 
			m_TwinkleEffect.m_bScaleDown = false;
			m_TwinkleEffect.m_tmTwinkle.localScale = new Vector3 ( 0.3f, 0.3f, 1.0f);
		}			
	}
			
	void UpdateRotation()
	{
		// -360 degrees per second is one full turn each second about z, in the negative direction.
		m_TwinkleEffect.m_tmTwinkle.Rotate(0.0f, 0.0f, Time.deltaTime * m_fRotationSpeed);
	}
	
	void UpdateTranslation()
	{
		Vector3 intersection = Vector3.zero;
		Vector3 curr 		 = m_TwinkleEffect.m_tmTwinkle.position;
		// The sprite is pushed 10 units per second in z and placed at the point GetIntersection
		// returns for it.
		curr.z 				+= Time.deltaTime * 10.0f;

		if (!m_IntroMovie.m_IntroFishLineObject.GetIntersection(curr, out intersection))
		{		
			// When no intersection is found the effect counts as arrived; from then on only
			// UpdateArrived runs, so scaling and rotation stop.
			m_TwinkleEffect.m_bArrived = true;
			m_IntroMovie.m_IntroWaterRipple.SetEnableWaterRipple(true);
		}

		m_TwinkleEffect.m_tmTwinkle.position = intersection;
	}
	
	void UpdateArrived()
	{
		Vector3 p1 = m_TwinkleEffect.m_tmTwinkle.position;
		
		m_TwinkleEffect.m_tmTwinkle.position = m_IntroMovie.m_IntroFishLineObject.GetIntersection(p1);
	}	

	void DisableTwinkleEffect()
	{
		m_TwinkleEffect.m_bAlive = false;
		// Disabling does not deactivate the object; ResetTwinkleEffect activates it again when a
		// new effect starts.
		m_TwinkleEffect.m_tmTwinkle.position = Vector3.zero;
	}	
}
