using UnityEngine;

// 인트로 연출의 물고기 : 루어 아래에서 기다리다(Ready/Idle) 루어를 물고(BiteLure) 좌우로 버티며 다가오다가(Fighting)
// 물 밖으로 뛰어올라(Jumping) 다시 떨어지면 인트로를 끝낸다(INTRO_STATE.Ending).
public class IntroFishObject : MonoBehaviour
{
	const float BITE_TIME		= 0.6f;		// 루어까지 헤엄쳐 가는 시간
	const float FIGHT_TIME		= 6.0f;		// 버티는 시간
	const float FIGHT_WIDTH		= 1.5f;		// 좌우로 버티는 폭
	const float FIGHT_DEPTH		= -0.8f;	// 버티는 깊이
	const float APPROACH_SPEED	= 0.6f;		// 초당 다가오는 거리
	const float JUMP_TIME		= 1.4f;		// 뛰어올랐다 떨어지는 시간
	const float JUMP_HEIGHT		= 2.0f;

	protected Transform m_tmThis;
	private IntroMovie m_IntroMovie;

	protected FISH_STATE m_eFishState = FISH_STATE.InvalidState;
	protected float m_fAccumTime;
	private float m_fAniSpeed = 1.0f;
	private Vector3 m_vStartPos;
	private Vector3 m_vFightCenter;

	protected virtual void Update()
	{
		if (m_tmThis == null)
			return;

		float dt = Time.deltaTime * m_fAniSpeed;
		m_fAccumTime += dt;

		switch (m_eFishState)
		{
			case FISH_STATE.Ready:		UpdateReady();		break;
			case FISH_STATE.BiteLure:	UpdateBiteLure();	break;
			case FISH_STATE.Fighting:	UpdateFighting(dt);	break;
			case FISH_STATE.Jumping:	UpdateJumping();	break;
		}
	}

	public void Init(Vector3 vPos)
	{
		m_tmThis = transform;
		m_tmThis.position = vPos;

		GameObject goCam = GameObject.FindWithTag("MainCamera");
		if (goCam != null)
			FindMovie(goCam);

		// 입질 전까지는 보이지 않는다. (IntroMovie.UpdateWaiting 에서 레이어 9 로 보이게 한다)
		UnityUtil.SetLayerRecursively(m_tmThis, 14);

		m_eFishState = FISH_STATE.Idle;
	}

	// what the fish reaches in the movie that runs it (the credits' fish: CreditProc, and its own fight and jump ends)
	protected virtual void FindMovie(GameObject goCam) { m_IntroMovie = goCam.GetComponent<IntroMovie>(); }
	protected virtual Vector3 GetLurePosition() { return m_IntroMovie != null ? m_IntroMovie.m_IntroLureObject.GetPosition() : TackleData.vWatingLurePos; }

	protected virtual void OnBite()
	{
		if (m_IntroMovie != null)
			m_IntroMovie.SetIntroMovieState(INTRO_STATE.Fighting);
	}

	protected virtual bool IsFightOver() { return m_fAccumTime >= FIGHT_TIME; }

	protected virtual void OnJump()
	{
		if (m_IntroMovie != null)
		{
			m_IntroMovie.PlayEffectSound(INTRO_EFFECT_SOUND.FishJump);
			m_IntroMovie.m_IntroMainCam.PlayZoomInOut();
		}
	}

	// the part of the jump (0..1) at which it ends
	protected virtual float JumpEnd() { return 1.0f; }

	// 물 밖으로 뛰어올랐다가 떨어지면 인트로 끝 : the state the fish keeps after the jump
	protected virtual FISH_STATE OnJumpEnd(Vector3 vPos)
	{
		if (m_IntroMovie != null)
		{
			if (m_IntroMovie.m_JumpParticleSys != null)
			{
				m_IntroMovie.m_objJumpParticle.transform.position = new Vector3(vPos.x, 0.0f, vPos.z);
				m_IntroMovie.m_JumpParticleSys.Play();
			}
			m_IntroMovie.SetIntroMovieState(INTRO_STATE.Ending);
		}
		return FISH_STATE.Idle;
	}

	public Vector3 GetPosition()
	{
		return m_tmThis != null ? m_tmThis.position : transform.position;
	}

	// 연출 속도 (카메라 줌인 중에는 느리게)
	public void SetAniSpeed(float fSpeed)
	{
		m_fAniSpeed = fSpeed;
	}

	public void SetFishState(FISH_STATE eState)
	{
		if (m_eFishState == eState)
			return;

		m_eFishState = eState;
		m_fAccumTime = 0.0f;

		if (m_tmThis != null)
			m_vStartPos = m_tmThis.position;
	}

	// 루어 아래 물속에서 기다린다.
	void UpdateReady()
	{
		Vector3 vPos = TackleData.vWatingLurePos;
		vPos.y = FIGHT_DEPTH * 2.0f;
		vPos.z += 2.0f;
		m_tmThis.position = vPos;
		m_tmThis.LookAt(TackleData.vWatingLurePos);

		SetFishState(FISH_STATE.Idle);
	}

	// 루어까지 헤엄쳐 가서 문다.
	void UpdateBiteLure()
	{
		Vector3 vLure = GetLurePosition();

		float t = Mathf.Clamp01(m_fAccumTime / BITE_TIME);
		m_tmThis.position = Vector3.Lerp(m_vStartPos, vLure, t);

		if (t < 1.0f)
			return;

		m_vFightCenter = m_tmThis.position;
		m_vFightCenter.y = FIGHT_DEPTH;

		OnBite();

		SetFishState(FISH_STATE.Fighting);
	}

	// 좌우로 버티며 배 쪽으로 다가온다.
	void UpdateFighting(float dt)
	{
		Vector3 vToRod = TackleData.vRodInitPos - m_vFightCenter;
		vToRod.y = 0.0f;
		if (vToRod.magnitude > 3.0f)
			m_vFightCenter += vToRod.normalized * APPROACH_SPEED * dt;

		Vector3 vPos = m_vFightCenter;
		vPos.x += Mathf.Sin(m_fAccumTime * 1.7f) * FIGHT_WIDTH;
		vPos.y += Mathf.Sin(m_fAccumTime * 3.1f) * 0.2f;

		Vector3 vDir = vPos - m_tmThis.position;
		m_tmThis.position = vPos;
		if (vDir.sqrMagnitude > 0.000001f)
			m_tmThis.rotation = Quaternion.LookRotation(vDir);

		if (!IsFightOver())
			return;

		OnJump();

		SetFishState(FISH_STATE.Jumping);
	}

	// 물 밖으로 뛰어오른다.
	void UpdateJumping()
	{
		float t = Mathf.Clamp01(m_fAccumTime / JUMP_TIME);

		Vector3 vPos = m_vStartPos;
		vPos.y = m_vStartPos.y + (JUMP_HEIGHT - m_vStartPos.y) * 4.0f * t * (1.0f - t);
		m_tmThis.position = vPos;
		m_tmThis.eulerAngles = new Vector3(Mathf.Lerp(-60.0f, 60.0f, t), m_tmThis.eulerAngles.y, 0.0f);

		if (t < JumpEnd())
			return;

		SetFishState(OnJumpEnd(vPos));
	}
}
