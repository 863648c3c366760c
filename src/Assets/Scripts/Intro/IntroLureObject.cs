using UnityEngine;

// 인트로 연출의 루어 : 로드 끝에 매달려 있다가(Ready/Idle) 던져지면(Casting) 포물선을 그리며 날아가
// 기다리는 자리(TackleData.vWatingLurePos) 에 떨어지고, 물고기가 물면(StopAnimate) 물고기를 따라간다.
public class IntroLureObject : MonoBehaviour
{
	const float CAST_TIME	= 1.2f;		// 날아가는 시간
	const float CAST_HEIGHT	= 4.0f;		// 포물선 최고 높이
	const float HANG_LENGTH	= 0.3f;		// 로드 끝에 매달린 길이

	private Transform m_tmThis;
	private IntroMovie m_IntroMovie;

	private LURE_STATE m_eLureState = LURE_STATE.InvalidState;
	private float m_fAccumTime;
	private bool m_bLanded;
	private Vector3 m_vCastStartPos;

	void Update()
	{
		if (m_tmThis == null || !HasMovie())
			return;

		m_fAccumTime += Time.deltaTime;

		switch (m_eLureState)
		{
			case LURE_STATE.Ready:			UpdateReady();			break;
			case LURE_STATE.Idle:			UpdateIdle();			break;
			case LURE_STATE.Casting:		UpdateCasting();		break;
			case LURE_STATE.StopAnimate:	UpdateStopAnimate();	break;
		}
	}

	public void Init()
	{
		m_tmThis = transform;

		GameObject goCam = GameObject.FindWithTag("MainCamera");
		if (goCam != null)
			FindMovie(goCam);

		UnityUtil.SetLayerRecursively(m_tmThis, 18);

		SetLureState(LURE_STATE.Ready);
	}

	// what the lure reaches in the movie that runs it (the credits' lure: CreditProc)
	protected virtual void FindMovie(GameObject goCam) { m_IntroMovie = goCam.GetComponent<IntroMovie>(); }
	protected virtual bool HasMovie() { return m_IntroMovie != null; }
	protected virtual IntroRodObject GetRod() { return m_IntroMovie.m_IntroRodObject; }
	protected virtual IntroMainCamObject GetMainCam() { return m_IntroMovie.m_IntroMainCam; }
	protected virtual IntroFishObject GetFish() { return m_IntroMovie.m_IntroFishObject; }
	protected virtual void SetLineState(LINE_STATE eState) { m_IntroMovie.m_IntroFishLineObject.SetLineState(eState); }
	protected virtual void PlayEffectSound(INTRO_EFFECT_SOUND eSound) { m_IntroMovie.PlayEffectSound(eSound); }
	protected virtual void PlayFightingParticle(Vector3 vPos)
	{
		if (m_IntroMovie.m_FightingParticleSys != null)
		{
			m_IntroMovie.m_objFightingParticle.transform.position = vPos;
			m_IntroMovie.m_FightingParticleSys.Play();
		}
	}

	public Transform GetTransform()
	{
		return transform;
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public void SetLureState(LURE_STATE eState)
	{
		if (m_eLureState == eState)
			return;

		m_eLureState = eState;
		m_fAccumTime = 0.0f;

		if (eState == LURE_STATE.Casting)
		{
			m_bLanded = false;
			m_vCastStartPos = m_tmThis.position;

			PlayEffectSound(INTRO_EFFECT_SOUND.LureCasting);
			GetMainCam().SetCamState(MAIN_CAM_STATE.CastLookUp);
		}
	}

	Vector3 GetHangPos()
	{
		Vector3 vPos = GetRod().GetEndGuide().position;
		vPos.y -= HANG_LENGTH;
		return vPos;
	}

	void UpdateReady()
	{
		m_bLanded = false;
		m_tmThis.position = GetHangPos();

		SetLureState(LURE_STATE.Idle);
	}

	// 로드 끝에 매달려 흔들린다.
	void UpdateIdle()
	{
		Vector3 vPos = GetHangPos();
		vPos.x += Mathf.Sin(m_fAccumTime * 2.0f) * 0.02f;
		m_tmThis.position = vPos;
	}

	// 포물선으로 날아가 물에 떨어진다. 떨어진 뒤에는 물 위에서 까딱인다.
	void UpdateCasting()
	{
		if (m_bLanded)
		{
			Vector3 vWait = TackleData.vWatingLurePos;
			vWait.y += Mathf.Sin(m_fAccumTime * 3.0f) * 0.03f;
			m_tmThis.position = vWait;
			return;
		}

		float t = Mathf.Clamp01(m_fAccumTime / CAST_TIME);

		Vector3 vPos = Vector3.Lerp(m_vCastStartPos, TackleData.vWatingLurePos, t);
		vPos.y += CAST_HEIGHT * 4.0f * t * (1.0f - t);
		m_tmThis.position = vPos;

		if (t < 1.0f)
			return;

		// 착수
		m_bLanded = true;
		m_fAccumTime = 0.0f;

		PlayEffectSound(INTRO_EFFECT_SOUND.LureFallInto);
		PlayFightingParticle(new Vector3(vPos.x, 0.0f, vPos.z));

		SetLineState(LINE_STATE.Curve);
		GetMainCam().SetCamState(MAIN_CAM_STATE.PerfectCasting);
		GetFish().SetFishState(FISH_STATE.Ready);
	}

	// 물고기 입에 걸려 따라간다.
	void UpdateStopAnimate()
	{
		if (GetFish() != null)
			m_tmThis.position = GetFish().GetPosition();
	}
}
