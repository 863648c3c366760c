using UnityEngine;

/// <summary>
/// 인게임 물고기. 대기(물속), 루어 물기, 파이팅(상태 주기: FIGHTING_CYCLE_STATE), 랜딩(끌어올림 → 결과 자세),
/// 줄 끊어짐(도망) 의 위치와 자세를 가진다. 랜딩 연출이 끝나면 결과 팝업 (튜토리얼은 PostLanding), 도망 연출이 끝나면 실패 팝업.
/// </summary>
public class FishObject : MonoBehaviour
{
	// 파이팅 상태 지속 시간 (초)
	public const float fCycleTimeMin = 2f;
	public const float fCycleTimeMax = 5f;
	// 도망 연출 시간
	public const float fFleeTime = 1.5f;

	public bool m_bUpdatePostHanging = false;

	private bool m_bPauseForBeginner = false;
	public bool IsPauseForBeginner
	{
		get { return m_bPauseForBeginner; }
		set { m_bPauseForBeginner = value; }
	}

	private Transform m_tmThis;
	private Transform m_tmLureDummy;
	private InGameProc m_InGameProc;

	private FISH_STATE m_eFishState = FISH_STATE.Ready;
	private FISH_STATE m_eOldFishState = FISH_STATE.Ready;
	private float m_fAccumTime = 0f;
	private float m_fCycleTime = 0f;
	private float m_fAniSpeed = 1f;
	private float m_fSwimAngle = 0f;

	public void Init(Vector3 vLurePos)
	{
		m_tmThis = transform;
		m_InGameProc = Singleton<InGameProc>.Instance;

		if (UnityUtil.GetChild(m_tmThis, "Dummy_lure", out m_tmLureDummy) == false)
		{
			GameObject obj = new GameObject("Dummy_lure");
			obj.transform.parent = m_tmThis;
			obj.transform.localPosition = new Vector3(0f, 0f, 0.1f);
			m_tmLureDummy = obj.transform;
		}

		float fScale = TargetFishInfo.currentFish.m_fModelScale;
		if (fScale <= 0f)
		{
			fScale = 1f;
		}
		m_tmThis.localScale = Vector3.one * fScale;

		m_tmThis.position = vLurePos + new Vector3(0f, InGameData.fUnderWaterDepth, 0f);
		m_eFishState = FISH_STATE.Idle;
	}

	public Vector3 GetPosition()
	{
		return (m_tmThis != null) ? m_tmThis.position : transform.position;
	}

	public Vector3 GetLureDummyPosition()
	{
		return (m_tmLureDummy != null) ? m_tmLureDummy.position : GetPosition();
	}

	public void SetAniSpeed(float fSpeed)
	{
		m_fAniSpeed = fSpeed;
	}

	public void Pause()
	{
		if (m_eFishState == FISH_STATE.InvalidState)
		{
			return;
		}
		m_eOldFishState = m_eFishState;
		m_eFishState = FISH_STATE.InvalidState;
	}

	public void Resume()
	{
		m_bPauseForBeginner = false;
		if (m_eFishState != FISH_STATE.InvalidState)
		{
			return;
		}
		m_eFishState = m_eOldFishState;
	}

	public void SetFishState(FISH_STATE eState)
	{
		m_eFishState = eState;
		m_fAccumTime = 0f;

		if (m_tmThis == null)
		{
			return;
		}

		switch (eState)
		{
		case FISH_STATE.Ready:
		case FISH_STATE.Idle:
			m_bUpdatePostHanging = false;
			m_tmThis.position = MapEnvData.vFishDefaultPos;
			break;

		case FISH_STATE.BiteLure:
			m_tmThis.position = TackleData.vWatingLurePos + new Vector3(0f, InGameData.fUnderWaterDepth, 0f);
			break;

		case FISH_STATE.Hanging:
			{
				Quaternion q = Quaternion.identity;
				q.eulerAngles = PostLandingProcData.vFishRot;
				m_tmThis.rotation = q;
				m_tmThis.position = PostLandingProcData.vFishPos;
			}
			break;
		}
	}

	/// <summary>
	/// 파이팅 상태를 지정한다 (스턴, 그로기 ...).
	/// </summary>
	public void SetFightingCycleState(FIGHTING_CYCLE_STATE eCycle)
	{
		TargetFishInfo.m_eCycleState = eCycle;
		switch (eCycle)
		{
		case FIGHTING_CYCLE_STATE.StunCycle:
			m_fCycleTime = FishDefData.fStunTime;
			break;
		case FIGHTING_CYCLE_STATE.GroggyCycle:
		case FIGHTING_CYCLE_STATE.TempGroggyCycle:
			m_fCycleTime = FishDefData.fGroggyTime;
			break;
		case FIGHTING_CYCLE_STATE.DirectionalJumpCycle:
			m_fCycleTime = Random.Range(TargetFishInfo.m_fJumpTimeMin, TargetFishInfo.m_fJumpTimeMax);
			break;
		default:
			m_fCycleTime = Random.Range(fCycleTimeMin, fCycleTimeMax);
			break;
		}
	}

	/// <summary>
	/// 다음 파이팅 상태를 고른다: 체력이 없으면 그로기, 어종의 점프 확률로 점프(저킹할 때), 아니면 어종의 파이팅 패턴 1~3 을 가중치로 1/2/3 단계.
	/// </summary>
	public void SetRandomFightingCycle()
	{
		if (TargetFishInfo.m_fCurrHP <= 0f)
		{
			SetFightingCycleState(FIGHTING_CYCLE_STATE.GroggyCycle);
			return;
		}

		if (Random.value < (InGameInfo.IsTutorialMode ? TargetFishInfo.m_fTutJumpChance : TargetFishInfo.m_fJumpChance))
		{
			SetFightingCycleState(FIGHTING_CYCLE_STATE.DirectionalJumpCycle);
			return;
		}

		SetFightingCycleState(PickFightingCycle(TargetFishInfo.currentFish, Random.value));
	}

	public static FIGHTING_CYCLE_STATE PickFightingCycle(FishData fish, float fRandom01)
	{
		float w1 = Mathf.Max(0, fish.m_iFightingPattern1);
		float w2 = Mathf.Max(0, fish.m_iFightingPattern2);
		float w3 = Mathf.Max(0, fish.m_iFightingPattern3);
		if (w1 + w2 + w3 <= 0f)
		{
			w1 = 50f; w2 = 30f; w3 = 20f;
		}

		float fPick = fRandom01 * (w1 + w2 + w3);
		if (fPick < w1) return FIGHTING_CYCLE_STATE.Fighting1StepCycle;
		if (fPick < w1 + w2) return FIGHTING_CYCLE_STATE.Fighting2StepCycle;
		return FIGHTING_CYCLE_STATE.Fighting3StepCycle;
	}

	/// <summary>
	/// 점프에 저킹하지 못했다: 어종의 저킹 실패 1/2 비율을 가중치로 실패 단계, 장력이 그만큼 오르고 물고기가 그만큼 달아난다.
	/// </summary>
	public void SetJerkingFail()
	{
		FishData fish = TargetFishInfo.currentFish;
		bool bFail2 = Random.value * (fish.m_fJerkingFail_1_Ratio + fish.m_fJerkingFail_2_Ratio) >= fish.m_fJerkingFail_1_Ratio;
		if (D.L) Debug.Log("FishObject: jerking fail " + (bFail2 ? 2 : 1));

		SetFightingCycleState(bFail2 ? FIGHTING_CYCLE_STATE.JerkingFail2Cycle : FIGHTING_CYCLE_STATE.JerkingFail1Cycle);
		EquipInfo.m_fCurrTensionRatio = Mathf.Max(EquipInfo.m_fCurrTensionRatio, bFail2 ? fish.m_fJerkingFail_2_Tension : fish.m_fJerkingFail_1_Tension);
		TargetFishInfo.m_fVirtualDist += bFail2 ? fish.m_fJerkingFail_2_RunAwayDist : fish.m_fJerkingFail_1_RunAwayDist;
	}

	void Update()
	{
		if (m_tmThis == null || m_eFishState == FISH_STATE.InvalidState || m_bPauseForBeginner)
		{
			return;
		}

		float fDelta = Time.deltaTime;
		m_fAccumTime += fDelta;

		switch (m_eFishState)
		{
		case FISH_STATE.RunAway:
		case FISH_STATE.PreFighting:
		case FISH_STATE.Fighting:
			UpdateFighting(fDelta);
			break;

		case FISH_STATE.Landing:
		case FISH_STATE.Lifting:
			UpdateLanding();
			break;

		case FISH_STATE.Hanging:
		case FISH_STATE.PostHanging:
			if (m_bUpdatePostHanging)
			{
				m_tmThis.Rotate(0f, fDelta * 30f * m_fAniSpeed, 0f);
			}
			break;

		case FISH_STATE.LineBreaking:
		case FISH_STATE.Flee:
			UpdateFlee(fDelta);
			break;
		}
	}

	void UpdateFighting(float fDelta)
	{
		FISHING_STATE eFishing = FishingManager.eFishingState;
		bool bFighting = (eFishing == FISHING_STATE.Fighting || eFishing == FISHING_STATE.TutFighting);

		if (bFighting && TargetFishInfo.m_eCycleState != FIGHTING_CYCLE_STATE.StunCycle)
		{
			m_fCycleTime -= fDelta;
			if (m_fCycleTime <= 0f && TargetFishInfo.m_eCycleState == FIGHTING_CYCLE_STATE.DirectionalJumpCycle)
			{
				SetJerkingFail();	// 점프가 끝나도록 저킹이 없었다
			}
			else if (m_fCycleTime <= 0f)
			{
				SetRandomFightingCycle();
			}
			else if (TargetFishInfo.m_fCurrHP <= 0f && TargetFishInfo.m_eCycleState != FIGHTING_CYCLE_STATE.GroggyCycle)
			{
				SetFightingCycleState(FIGHTING_CYCLE_STATE.GroggyCycle);
			}
		}

		// 좌우로 헤엄치며 거리만큼 떨어져 있다
		m_fSwimAngle += fDelta * m_fAniSpeed * ((TargetFishInfo.m_eCycleState == FIGHTING_CYCLE_STATE.Fighting3StepCycle) ? 2f : 1f);
		float fX = Mathf.Sin(m_fSwimAngle) * MapEnvData.fFishPosMaxX;
		TargetFishInfo.m_bMoveRight = Mathf.Cos(m_fSwimAngle) > 0f;

		Vector3 v = new Vector3(fX, InGameData.fUnderWaterDepth, DistToZ(TargetFishInfo.m_fVirtualDist));
		m_tmThis.position = v;
	}

	// 가상 거리 → 화면 안의 깊이
	public static float DistToZ(float fDist)
	{
		return Mathf.Clamp(MapEnvData.fLandingDist * 0.5f + fDist * 0.25f, 1.5f, 30f);
	}

	void UpdateLanding()
	{
		float fLiftTime = TargetFishInfo.m_bSpecialHit ? FishDefData.fLiftingLongTime : FishDefData.fLiftingShortTime;

		m_tmThis.position = MathUtil.SimpleFeedback(m_tmThis.position, FishDefData.vLandFishPosC + new Vector3(0f, FishDefData.fLiftHeightShortMin, 0f), FishDefData.fLiftSpeedShortMin, Time.deltaTime);

		if (m_fAccumTime < fLiftTime)
		{
			return;
		}

		SetFishState(FISH_STATE.Hanging);

		FISHING_STATE eFishing = FishingManager.eFishingState;
		if (eFishing == FISHING_STATE.Landing)
		{
			FishingManager.Instance.fishingState.ShowLandingSuccess();	// 결과는 Landing 중에 (잡은 물고기의 퀘스트 완료는 Landing 에서 뜬다)
		}
		else if (eFishing == FISHING_STATE.TutLanding)
		{
			m_InGameProc.ChangeFishingState(FISHING_STATE.PostLanding);
		}
	}

	void UpdateFlee(float fDelta)
	{
		Vector3 v = m_tmThis.position;
		v.y -= fDelta;
		v.z += fDelta * 5f;
		m_tmThis.position = v;

		if (m_fAccumTime < fFleeTime)
		{
			return;
		}

		m_eFishState = FISH_STATE.PostFlee;

		FISHING_STATE eFishing = FishingManager.eFishingState;
		if (eFishing == FISHING_STATE.LineBreaking || eFishing == FISHING_STATE.LooseTension)
		{
			FishingManager.Instance.fishingState.ShowLandingFail();
		}
	}
}
