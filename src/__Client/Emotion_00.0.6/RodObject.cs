using UnityEngine;

/// <summary>
/// 인게임 낚싯대. 캐스팅(와인드업 → 던지기 → 떨림), 대기, 챔질, 당기기, 랜딩, 줄 끊어짐의 자세를 가진다.
/// 가이드(줄이 지나는 고리) 6개와 뼈 7개의 위치/회전을 관리한다.
/// </summary>
public class RodObject : MonoBehaviour
{
	private static readonly string[] s_strGuideName = { "Dummy_guide001", "Dummy_guide002", "Dummy_guide003", "Dummy_guide004", "Dummy_guide005", "Dummy_guide006" };
	private static readonly string[] s_strGuideTag = { "Guide01", "Guide02", "Guide03", "Guide04", "Guide05", "Guide06" };
	private static readonly string[] s_strBoneName = { "Bone rod 01", "Bone rod 02", "Bone rod 03", "Bone rod 04", "Bone rod 05", "Bone rod 06", "Bone rod 07" };
	private static readonly string[] s_strBoneTag = { "RodBone01", "RodBone02", "RodBone03", "RodBone04", "RodBone05", "RodBone06", "RodBone07" };

	// 캐스팅 시간
	public const float fWindUpTime = 0.5f;
	public const float fCastingTime = 0.2f;
	public const float fPostCastingTime = 0.4f;
	public const float fHookingTime = 0.2f;

	private float m_fAccumTime = 0f;
	private float m_fPullCurrT = 0f;
	private float m_fAmplitude = 0f;

	private Quaternion m_qInitRot;
	private Quaternion m_qCastStartRot;
	private Quaternion m_qCastEndRot;

	private Transform m_tmThis;
	private Transform[] m_tmBone;
	private Transform[] m_tmGuide;
	private Vector3[] m_vBonePullStartRot;
	private Vector3[] m_vBonePullEndRot;

	private InGameProc m_InGameProc;

	private ROD_STATE m_eRodState = ROD_STATE.Ready;
	private ROD_STATE m_eOldRodState = ROD_STATE.Ready;

	// 저킹: 물고기가 점프한 쪽, 그때 화면에 닿은 곳
	private bool m_bJerkRight = false;
	private bool m_bJerkTouch = false;
	private Vector2 m_vJerkTouchStart;

	public void Init()
	{
		m_tmThis = transform;
		m_InGameProc = Singleton<InGameProc>.Instance;

		m_qInitRot = Quaternion.identity;
		m_qInitRot.eulerAngles = TackleData.vRodInitRot;
		m_qCastStartRot = Quaternion.identity;
		m_qCastStartRot.eulerAngles = TackleData.vRodCastStartRot;
		m_qCastEndRot = Quaternion.identity;
		m_qCastEndRot.eulerAngles = TackleData.vRodCastEndRot;

		m_tmGuide = new Transform[TackleData.nRodGuideNum];
		for (int i = 0; i < TackleData.nRodGuideNum; i++)
		{
			m_tmGuide[i] = FindOrCreate(s_strGuideName[i], s_strGuideTag[i], new Vector3(0f, 0.05f, 0.3f * (i + 1)));
		}

		m_tmBone = new Transform[TackleData.nRodBoneNum];
		m_vBonePullStartRot = new Vector3[TackleData.nRodBoneNum];
		m_vBonePullEndRot = new Vector3[TackleData.nRodBoneNum];
		for (int i = 0; i < TackleData.nRodBoneNum; i++)
		{
			m_tmBone[i] = FindOrCreate(s_strBoneName[i], s_strBoneTag[i], new Vector3(0f, 0f, 0.25f * i));
			m_vBonePullStartRot[i] = m_tmBone[i].localEulerAngles;
			m_vBonePullStartRot[i].z = TackleData.fRodBonePullStartRot[i];
			m_vBonePullEndRot[i] = m_tmBone[i].localEulerAngles;
			m_vBonePullEndRot[i].z = TackleData.fRodBonePullEndRot[i];
		}

		UnityUtil.SetLayerRecursively(m_tmThis, 18);

		m_eRodState = ROD_STATE.Ready;
	}

	// 프리팹에 가이드/뼈가 없으면 만든다.
	Transform FindOrCreate(string strName, string strTag, Vector3 vLocalPos)
	{
		Transform tm;
		if (UnityUtil.SetTag(m_tmThis, strName, strTag, out tm))
		{
			return tm;
		}

		GameObject obj = new GameObject(strName);
		obj.transform.parent = m_tmThis;
		obj.transform.localPosition = vLocalPos;
		return obj.transform;
	}

	void Update()
	{
		if (m_eRodState == ROD_STATE.InvalidState || m_tmThis == null)
		{
			return;
		}

		m_fAccumTime += Time.deltaTime;

		switch (m_eRodState)
		{
		case ROD_STATE.Ready:			UpdateReady();			break;
		case ROD_STATE.Idle:			break;
		case ROD_STATE.WindUp:			UpdateWindUp();			break;
		case ROD_STATE.Casting:			UpdateCasting();		break;
		case ROD_STATE.PostCasting:		UpdatePostCasting();	break;
		case ROD_STATE.Waiting:			break;
		case ROD_STATE.Hooking:			UpdateHooking();		break;
		case ROD_STATE.Pulling:			UpdatePulling();		break;
		case ROD_STATE.Landing:			UpdateLanding();		break;
		case ROD_STATE.LineBreaking:	UpdateLineBreaking();	break;
		case ROD_STATE.Straighten:		UpdateStraighten();		break;
		case ROD_STATE.Vibrating:		UpdateVibrating();		break;
		case ROD_STATE.PostVibrating:	UpdatePostVibrating();	break;
		case ROD_STATE.ContinuePulling:	UpdatePulling();		break;
		case ROD_STATE.ReleasePulling:	UpdateReleasePulling();	break;
		}

		if (m_InGameProc.m_FishLineObject != null)
		{
			m_InGameProc.m_FishLineObject.UpdateGuideLine();
		}
	}

	public void Pause()
	{
		if (m_eRodState == ROD_STATE.InvalidState)
		{
			return;
		}
		m_eOldRodState = m_eRodState;
		m_eRodState = ROD_STATE.InvalidState;
	}

	public void Resume()
	{
		if (m_eRodState != ROD_STATE.InvalidState)
		{
			return;
		}
		m_eRodState = m_eOldRodState;
	}

	public Transform[] GetGuide()
	{
		return m_tmGuide;
	}

	public Transform GetReelGuide()
	{
		return m_tmGuide[0];
	}

	public Transform GetEndGuide()
	{
		return m_tmGuide[TackleData.nRodGuideNum - 1];
	}

	public ROD_STATE GetRodState()
	{
		return m_eRodState;
	}

	public void SetRodState(ROD_STATE eState)
	{
		if (m_eRodState == eState)
		{
			return;
		}

		m_eRodState = eState;
		m_fAccumTime = 0f;
	}

	void ResetPose()
	{
		m_fPullCurrT = 0f;
		m_fAmplitude = 2f;
		m_tmThis.rotation = m_qInitRot;
		m_tmThis.position = TackleData.vRodInitPos;
		for (int i = 0; i < m_tmBone.Length; i++)
		{
			m_tmBone[i].localEulerAngles = m_vBonePullStartRot[i];
		}
		InGameInfo.m_bStartJerk = false;
		InGameInfo.m_bRodJerkTime = false;
		InGameInfo.m_bRodJerkSuccess = false;
	}

	void UpdateReady()
	{
		ResetPose();
		m_tmThis.rotation = m_qInitRot;
		SetRodState(ROD_STATE.Idle);
	}

	// 뒤로 젖히기
	void UpdateWindUp()
	{
		m_tmThis.rotation = Quaternion.Slerp(m_qInitRot, m_qCastStartRot, Mathf.Clamp01(m_fAccumTime / fWindUpTime));
		if (m_fAccumTime >= fWindUpTime)
		{
			m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.RodCasting);
			SetRodState(ROD_STATE.Casting);
		}
	}

	// 앞으로 던지기: 끝나면 루어가 날아간다
	void UpdateCasting()
	{
		m_tmThis.rotation = Quaternion.Slerp(m_qCastStartRot, m_qCastEndRot, Mathf.Clamp01(m_fAccumTime / fCastingTime));
		if (m_fAccumTime >= fCastingTime)
		{
			m_tmThis.rotation = m_qCastEndRot;
			m_fAmplitude = 2f;
			m_InGameProc.m_LureObject.SetLureState(LURE_STATE.Casting);
			SetRodState(ROD_STATE.PostCasting);
		}
	}

	// 던진 뒤 떨림
	void UpdatePostCasting()
	{
		Vibrate(2, m_fAmplitude * (1f - Mathf.Clamp01(m_fAccumTime / fPostCastingTime)));
		if (m_fAccumTime >= fPostCastingTime)
		{
			EquipInfo.m_bLoseTension = false;
			m_tmBone[2].localEulerAngles = m_vBonePullStartRot[2];
			SetRodState(ROD_STATE.Waiting);
		}
	}

	// 챔질: 크게 당긴다
	void UpdateHooking()
	{
		m_fPullCurrT = Mathf.Clamp01(m_fAccumTime / fHookingTime);
		BendRod(m_fPullCurrT);
		if (m_fAccumTime >= fHookingTime)
		{
			m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.RodSound01);
			SetRodState(ROD_STATE.Pulling);
		}
	}

	// 파이팅: 장력만큼 휘고 물고기 쪽으로 돈다
	void UpdatePulling()
	{
		FishTargetRodRotation();
		float fTension = Mathf.Clamp01(EquipInfo.m_fCurrTensionRatio);
		m_fPullCurrT = MathUtil.SimpleFeedbackFloat(m_fPullCurrT, fTension, 7f, Time.deltaTime);
		BendRod(m_fPullCurrT);
		UpdateJerk();
	}

	// 저킹 시간: 물고기가 점프(DirectionalJumpCycle)하는 동안, 점프한 쪽 화살표가 뜨고
	// 화면을 옆으로 (화면 폭의 InGameData.fPortraitJerkRatio 이상) 쓸면 낚싯대를 챈다.
	void UpdateJerk()
	{
		FISHING_STATE eFishing = FishingManager.eFishingState;
		bool bJump = (TargetFishInfo.m_eCycleState == FIGHTING_CYCLE_STATE.DirectionalJumpCycle)
			&& (eFishing == FISHING_STATE.Fighting || eFishing == FISHING_STATE.TutFighting);
		if (bJump != InGameInfo.m_bRodJerkTime)
		{
			InGameInfo.m_bRodJerkTime = bJump;
			InGameInfo.m_bStartJerk = false;
			InGameInfo.m_bRodJerkSuccess = false;
			m_bJerkRight = TargetFishInfo.m_bMoveRight;
			m_bJerkTouch = false;
			m_InGameProc.ShowUI(MAIN_PANEL_CTRL.LeftDir, bJump && !m_bJerkRight);
			m_InGameProc.ShowUI(MAIN_PANEL_CTRL.RightDir, bJump && m_bJerkRight);
			if (D.L && bJump) Debug.Log("RodObject: the fish jumps to the " + (m_bJerkRight ? "right" : "left") + ", jerk time");
		}

		if (InGameInfo.m_bRodJerkTime == false || InGameInfo.m_bGamePause || Input.touchCount < 1)
		{
			return;
		}

		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Began)
		{
			m_vJerkTouchStart = t.position;
			m_bJerkTouch = true;
			return;
		}

		float fDX = (t.position.x - m_vJerkTouchStart.x) / Screen.width;
		if (m_bJerkTouch && Mathf.Abs(fDX) >= InGameData.fPortraitJerkRatio)
		{
			Jerk(fDX > 0f);
		}
	}

	// 챘다: 점프한 쪽이면 성공 (피해, 물고기 잠시 그로기), 반대쪽이면 저킹 실패
	void Jerk(bool bRight)
	{
		if (D.L) Debug.Log("RodObject: jerk to the " + (bRight ? "right" : "left"));

		InGameInfo.m_bStartJerk = true;
		InGameInfo.m_bRodJerkTime = false;
		m_InGameProc.ShowUI(MAIN_PANEL_CTRL.LeftDir, false);
		m_InGameProc.ShowUI(MAIN_PANEL_CTRL.RightDir, false);
		m_tmThis.position = bRight ? TackleData.vRodJerkRightPos : TackleData.vRodJerkLeftPos;

		if (bRight != m_bJerkRight)
		{
			m_InGameProc.m_FishObject.SetJerkingFail();
			return;
		}

		InGameInfo.m_bRodJerkSuccess = true;

		EquipAbilityInfo eaInfo = EquipInfo.currentAbility;
		FightingUtil.DecreaseHealth(FishDefData.fDecJerkHP + eaInfo.BaseRodDamageNoUpgrade * eaInfo.RodOptionDamageJerking
			+ eaInfo.BaseReelDamageNoUpgrade * eaInfo.ReelOptionDamageJerking);
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			++QuestInfo.m_iUseJerkingCount;
		}

		m_InGameProc.m_JerkingEffect.BringInEffect();
		m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.JerkOK);
		m_InGameProc.m_FishObject.SetFightingCycleState(FIGHTING_CYCLE_STATE.TempGroggyCycle);
	}

	void UpdateReleasePulling()
	{
		FishTargetRodRotation();
		m_fPullCurrT = MathUtil.SimpleFeedbackFloat(m_fPullCurrT, 0f, 11f, Time.deltaTime);
		BendRod(m_fPullCurrT);
		if (m_fPullCurrT < 0.05f)
		{
			SetRodState(ROD_STATE.Pulling);
		}
	}

	void UpdateLanding()
	{
		ResetPose();
		SetRodState(ROD_STATE.Waiting);
	}

	void UpdateLineBreaking()
	{
		// 줄이 끊어지면 낚싯대가 펴진다
		BendRod(0f);
		SetRodState(ROD_STATE.Straighten);
	}

	void UpdateStraighten()
	{
		m_fPullCurrT = MathUtil.SimpleFeedbackFloat(m_fPullCurrT, 0f, 15f, Time.deltaTime);
		BendRod(m_fPullCurrT);
		if (m_fPullCurrT < 0.01f)
		{
			m_fAmplitude = 2f;
			SetRodState(ROD_STATE.Vibrating);
		}
	}

	// 입질 / 줄 끊긴 뒤 떨림
	void UpdateVibrating()
	{
		Vibrate(3, 0.9f);
	}

	void UpdatePostVibrating()
	{
		if (m_fAccumTime > 0.25f)
		{
			SetRodState(ROD_STATE.ReleasePulling);
		}
	}

	void BendRod(float fT)
	{
		for (int i = 0; i < m_tmBone.Length; i++)
		{
			Vector3 v = m_vBonePullStartRot[i];
			v.z = Mathf.Lerp(m_vBonePullStartRot[i].z, m_vBonePullEndRot[i].z, fT);
			m_tmBone[i].localEulerAngles = v;
		}
		m_tmThis.position = Vector3.Lerp(TackleData.vRodInitPos, TackleData.vRodPullOffset, fT);
	}

	void Vibrate(int iBone, float fAmpZ)
	{
		Vector3 v = m_vBonePullStartRot[iBone];
		v.z = m_vBonePullStartRot[iBone].z + Mathf.Sin(Time.time * 25f) * fAmpZ;
		m_tmBone[iBone].localEulerAngles = v;
	}

	void FishTargetRodRotation()
	{
		if (m_InGameProc.m_FishObject == null)
		{
			return;
		}

		Vector3 vToFish = m_InGameProc.m_FishObject.GetPosition();
		vToFish.y = 0f;
		Vector3 vFrom = TackleData.vRodInitPos;
		vFrom.y = 0f;

		float fAngle = Vector3.Angle(Vector3.forward, vToFish - vFrom);
		m_tmThis.rotation = m_qCastEndRot;
		m_tmThis.Rotate(0f, (vToFish.x > TackleData.vRodInitPos.x) ? fAngle * 1.2f : -fAngle * 1.2f, 0f);
	}
}
