using UnityEngine;

// 크레딧 연출의 물고기 : 인트로 물고기(IntroFishObject) 처럼 루어를 물고(BiteLure) 좌우로 버티다가(Fighting)
// 크레딧이 마지막 장에 이르면(CreditUIObject 가 TargetFishInfo.m_fVirtualDist 를 최대 거리로 둔다) 물 밖으로 뛰어오르고,
// 가장 높이 올랐을 때 화면을 하얗게 만들며(WhiteOut) 랜딩한다. 화이트아웃이 걷히면 카메라 앞에 매달린다(Hanging).
public class CreditFishObject : IntroFishObject
{
	const float SCENARIO_DIST	= 10.45f;	// 크레딧 마지막 장의 시나리오 거리 (CreditUIObject)
	const float HANG_DIST		= 3.0f;		// 매달렸을 때 카메라와의 거리

	private CreditProc m_CreditProc;

	protected override void Update()
	{
		base.Update();

		if (m_tmThis != null && m_eFishState == FISH_STATE.Hanging)
			UpdateHanging();
	}

	protected override void FindMovie(GameObject goCam) { m_CreditProc = goCam.GetComponent<CreditProc>(); }
	protected override Vector3 GetLurePosition() { return m_CreditProc != null ? m_CreditProc.m_LureObject.GetPosition() : TackleData.vWatingLurePos; }

	protected override void OnBite()
	{
		TargetFishInfo.m_fVirtualDist = 0.0f;

		if (m_CreditProc != null)
			m_CreditProc.SetCreditProcState(CREDIT_STATE.Fighting);
	}

	protected override bool IsFightOver() { return TargetFishInfo.m_fVirtualDist >= SCENARIO_DIST; }

	protected override void OnJump()
	{
		if (m_CreditProc != null)
		{
			m_CreditProc.PlayEffectSound(INGAME_EFFECT_SOUND.FishJump);
			m_CreditProc.m_MainCamObject.PlayZoomInOut();
		}
	}

	// 가장 높이 올랐을 때
	protected override float JumpEnd() { return 0.5f; }

	// 화이트아웃과 함께 랜딩 : CreditProc.UpdateLanding 이 FISH_STATE.Landing 으로 바꾼다. 화이트아웃이 걷힐 때까지 그 자리에 멈춘다.
	protected override FISH_STATE OnJumpEnd(Vector3 vPos)
	{
		if (m_CreditProc != null)
		{
			m_CreditProc.SetWhiteOutState(WHITE_OUT_STATE.StartWhiteOut);
			m_CreditProc.SetCreditProcState(CREDIT_STATE.Landing);
		}
		if (CreditUIObject.Instance != null)
			CreditUIObject.Instance.SetUIObjectState(CREDIT_UI_STATE.WhiteOut);

		return FISH_STATE.Landing;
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
