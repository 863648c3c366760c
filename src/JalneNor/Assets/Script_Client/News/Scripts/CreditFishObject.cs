using UnityEngine;

// 크레딧 연출의 물고기 : 루어 아래에서 기다리다(Ready/Idle) 루어를 물고(BiteLure) 좌우로 버티다가(Fighting)
// 크레딧이 마지막 장에 이르면(CreditUIObject 가 TargetFishInfo.m_fVirtualDist 를 최대 거리로 둔다) 물 밖으로 뛰어오르고,
// 가장 높이 올랐을 때 화면을 하얗게 만들며(WhiteOut) 랜딩한다. 화이트아웃이 걷히면 카메라 앞에 매달린다(Hanging).
public class CreditFishObject : MonoBehaviour
{
	const float BITE_TIME		= 0.6f;		// 루어까지 헤엄쳐 가는 시간
	const float SCENARIO_DIST	= 10.45f;	// 크레딧 마지막 장의 시나리오 거리 (CreditUIObject)
	const float HANG_DIST		= 3.0f;		// 매달렸을 때 카메라와의 거리
	const float FIGHT_WIDTH		= 1.5f;		// 좌우로 버티는 폭
	const float FIGHT_DEPTH		= -0.8f;	// 버티는 깊이
	const float APPROACH_SPEED	= 0.6f;		// 초당 다가오는 거리
	const float JUMP_TIME		= 1.4f;		// 뛰어올랐다 떨어지는 시간
	const float JUMP_HEIGHT		= 2.0f;

	private Transform m_tmThis;
	private CreditProc m_CreditProc;

	private FISH_STATE m_eFishState = FISH_STATE.InvalidState;
	private float m_fAccumTime;
	private float m_fAniSpeed = 1.0f;
	private Vector3 m_vStartPos;
	private Vector3 m_vFightCenter;

	void Update()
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
			case FISH_STATE.Hanging:	UpdateHanging();	break;
		}
	}

	public void Init(Vector3 vPos)
	{
		m_tmThis = transform;
		m_tmThis.position = vPos;

		GameObject goCam = GameObject.FindWithTag("MainCamera");
		if (goCam != null)
			m_CreditProc = goCam.GetComponent<CreditProc>();

		// 입질 전까지는 보이지 않는다. (CreditProc.UpdateWaiting 에서 레이어 9 로 보이게 한다)
		UnityUtil.SetLayerRecursively(m_tmThis, 14);

		m_eFishState = FISH_STATE.Idle;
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
		Vector3 vLure = m_CreditProc != null ? m_CreditProc.m_LureObject.GetPosition() : TackleData.vWatingLurePos;

		float t = Mathf.Clamp01(m_fAccumTime / BITE_TIME);
		m_tmThis.position = Vector3.Lerp(m_vStartPos, vLure, t);

		if (t < 1.0f)
			return;

		m_vFightCenter = m_tmThis.position;
		m_vFightCenter.y = FIGHT_DEPTH;

		TargetFishInfo.m_fVirtualDist = 0.0f;

		if (m_CreditProc != null)
			m_CreditProc.SetCreditProcState(CREDIT_STATE.Fighting);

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

		if (TargetFishInfo.m_fVirtualDist < SCENARIO_DIST)
			return;

		if (m_CreditProc != null)
		{
			m_CreditProc.PlayEffectSound(INGAME_EFFECT_SOUND.FishJump);
			m_CreditProc.m_MainCamObject.PlayZoomInOut();
		}

		SetFishState(FISH_STATE.Jumping);
	}

	// 물 밖으로 뛰어올라 가장 높은 곳에서 화이트아웃과 함께 랜딩
	void UpdateJumping()
	{
		float t = Mathf.Clamp01(m_fAccumTime / JUMP_TIME);

		Vector3 vPos = m_vStartPos;
		vPos.y = m_vStartPos.y + (JUMP_HEIGHT - m_vStartPos.y) * 4.0f * t * (1.0f - t);
		m_tmThis.position = vPos;
		m_tmThis.eulerAngles = new Vector3(Mathf.Lerp(-60.0f, 60.0f, t), m_tmThis.eulerAngles.y, 0.0f);

		if (t < 0.5f)
			return;

		if (m_CreditProc != null)
		{
			m_CreditProc.SetWhiteOutState(WHITE_OUT_STATE.StartWhiteOut);
			m_CreditProc.SetCreditProcState(CREDIT_STATE.Landing);
		}
		if (CreditUIObject.Instance != null)
			CreditUIObject.Instance.SetUIObjectState(CREDIT_UI_STATE.WhiteOut);

		// CreditProc.UpdateLanding 이 FISH_STATE.Landing 으로 바꾼다 : 화이트아웃이 걷힐 때까지 그 자리에 멈춘다.
		SetFishState(FISH_STATE.Landing);
	}

	// 카메라 앞에 머리를 위로 하고 매달려 천천히 흔들린다.
	void UpdateHanging()
	{
		Camera cam = Camera.main;
		if (cam == null)
			return;

		Transform tmCam = cam.transform;
		Vector3 vPos = tmCam.position + tmCam.forward * HANG_DIST;
		m_tmThis.position = vPos;
		m_tmThis.rotation = Quaternion.LookRotation(-tmCam.forward);
		m_tmThis.Rotate(-90.0f + Mathf.Sin(m_fAccumTime * 1.5f) * 8.0f, 0.0f, 0.0f);
	}
}
