using UnityEngine;

/// <summary>
/// 인게임 루어. 준비(낚싯대 끝에 매달림), 캐스팅(캐스팅 거리로 포물선 비행), 대기(수면에서 까딱임), 물림(멈춤).
/// 가상 거리(줄이 풀린 길이)를 들고 있다.
/// </summary>
public class LureObject : MonoBehaviour
{
	public const float fCastingTimeMin = 0.6f;
	public const float fBobbingAmp = 0.03f;

	private Transform m_tmThis;
	private InGameProc m_InGameProc;

	private LURE_STATE m_eLureState = LURE_STATE.Ready;

	private Vector3 m_vCastStart;
	private Vector3 m_vCastEnd;
	private float m_fCastTime;
	private float m_fAccumTime;
	private bool m_bLanded;
	private float m_fVirtualDist;

	public void Init()
	{
		m_tmThis = transform;
		m_InGameProc = Singleton<InGameProc>.Instance;

		UnityUtil.SetLayerRecursively(m_tmThis, 18);

		m_bLanded = false;
		m_fVirtualDist = 0f;
		m_eLureState = LURE_STATE.Ready;
		HangOnRod();
	}

	public Transform GetTransform()
	{
		return m_tmThis != null ? m_tmThis : transform;
	}

	public Vector3 GetPosition()
	{
		return GetTransform().position;
	}

	public bool IsLanded()
	{
		return m_bLanded;
	}

	/// <summary>
	/// 줄이 풀린 길이 (m): 비행 중에는 날아간 만큼, 물에 닿은 뒤에는 캐스팅 거리, 파이팅 중에는 물고기까지의 거리.
	/// </summary>
	public float GetVirtualDist()
	{
		switch (FishingManager.eFishingState)
		{
		case FISHING_STATE.Hooking:
		case FISHING_STATE.TutBraking:
		case FISHING_STATE.Braking:
		case FISHING_STATE.TutFighting:
		case FISHING_STATE.Fighting:
			return TargetFishInfo.m_fVirtualDist;
		}
		return m_fVirtualDist;
	}

	public void SetLureState(LURE_STATE eState)
	{
		m_eLureState = eState;
		m_fAccumTime = 0f;

		switch (eState)
		{
		case LURE_STATE.Ready:
			m_bLanded = false;
			m_fVirtualDist = 0f;
			HangOnRod();
			break;

		case LURE_STATE.Casting:
			m_bLanded = false;
			m_vCastStart = GetTransform().position;
			m_vCastEnd = TackleData.vWatingLurePos;
			m_fCastTime = fCastingTimeMin + EquipInfo.m_fCurrDrivingDist / TackleData.fCastPointMaxSpeed;
			m_fVirtualDist = 0f;
			break;

		case LURE_STATE.Idle:
			GetTransform().position = TackleData.vWatingLurePos;
			break;
		}
	}

	void HangOnRod()
	{
		if (m_InGameProc != null && m_InGameProc.m_RodObject != null && m_InGameProc.m_RodObject.GetGuide() != null)
		{
			Vector3 v = m_InGameProc.m_RodObject.GetEndGuide().position;
			v.y -= 0.3f;
			GetTransform().position = v;
		}
	}

	void Update()
	{
		if (m_tmThis == null)
		{
			return;
		}

		m_fAccumTime += Time.deltaTime;

		switch (m_eLureState)
		{
		case LURE_STATE.Ready:
			HangOnRod();
			break;

		case LURE_STATE.Casting:
			UpdateCasting();
			break;

		case LURE_STATE.Idle:
			{
				// 수면에서 까딱임
				Vector3 v = TackleData.vWatingLurePos;
				v.y += Mathf.Sin(m_fAccumTime * 3f) * fBobbingAmp;
				m_tmThis.position = v;
			}
			break;

		case LURE_STATE.StopAnimate:
			break;
		}
	}

	void UpdateCasting()
	{
		float fT = Mathf.Clamp01(m_fAccumTime / m_fCastTime);

		Vector3 v = Vector3.Lerp(m_vCastStart, m_vCastEnd, fT);
		v.y += Mathf.Sin(fT * Mathf.PI) * TackleData.fCastPointMaxHeight * 3f;
		m_tmThis.position = v;

		m_fVirtualDist = EquipInfo.m_fCurrDrivingDist * fT;

		if (fT >= 1f)
		{
			m_bLanded = true;
			m_fVirtualDist = EquipInfo.m_fCurrDrivingDist;
			SetLureState(LURE_STATE.Idle);
		}
	}
}
