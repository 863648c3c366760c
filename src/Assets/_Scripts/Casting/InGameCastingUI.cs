using UnityEngine;
using System.Collections;

/// <summary>
/// Swings a bar between +43° and -43° about Z. Where the bar stops on Casting sets the throw
/// distance and whether it hits the Great or Perfect zone. States run Init/Hide -&gt; Ready -&gt;
/// Show -&gt; Casting -&gt; Hide.
/// </summary>
public class InGameCastingUI : MonoBehaviour 
{
	#region CastingGagePoint
	private Transform m_tmCastingGaugeUI;
	public Transform m_tmCastingBarDummy;
	public Transform m_tmCastingGaugeDummy;

	// 20120809 cutscene과 인게임, 낚시터 cutscene 두 개의 카메라를 쓰기때문에 depth을 바꿀 수 없게됨. 
	// 해서 UI layer를 새로 만들었다.

	public UIPanel m_CastingUIPanel;
	public UIPanel m_TextEffectPanel;
	public GameObject m_objGreatceImg;
	public GameObject m_objPerfectImg;

	public Transform m_tmIncreaseSize;
	public SpriteText m_textIncreaseSize;
	public SpriteRoot m_imgIncreaseSizeArrow;

	public Transform m_tmIncreaseRare;
	public SpriteText m_textIncreaseRare;
	public SpriteRoot m_imgIncreaseRareArrow;
	private Quaternion m_qtnCastingBarFrom;
	private Quaternion m_qtnCastingBarTo;
	private Quaternion m_qtnAvailableGauge;
	private float m_fElapsedTime;
	private float m_fCurrDrivingDistRatio;
	private bool m_bSensor;
	private int m_iNormalGaugeIdx;
	private float[] m_fBarSpeedTable;

	public PackedSprite m_spriteCastingBar;
	public PackedSprite m_spriteBackground;
	public PackedSprite[] m_spriteGaugeList;
	public PackedSprite[] m_spriteEffectList;
	private float m_fGaugeAlpha = 1.0f;
	private float m_fBarSpeed = 1.0f;
	private bool m_bBarReversDir;
	private bool m_bFadeInMode;

	private Vector3 m_vOrgCastingGagePos;
	#endregion
	
	private Vector2 m_vOrigin;
	private Vector2 m_vBackgroundMin;
	private Vector2 m_vBackgroundMax;
	private Vector2 m_vCastingGaugeMin;
	private Vector2 m_vCastingGaugeMax;
	private Vector2 m_vPerfectZoneMin;
	private Vector2 m_vPerfectZoneMax;
	private CASTING_STATE m_eCastingState;
	private CASTING_RESUME_STATE m_eResumeState;
	private SUCCESS_STATE m_eSuccessState;
	private InGameProc m_InGameProc;

	public SUCCESS_STATE eSuccessState
	{
		get{ return m_eSuccessState; }
	}

	public Vector2 Temp
	{
		get{ return m_vBackgroundMax; }
	}

	void SetResumeState(CASTING_RESUME_STATE eState)
	{
		if(m_eResumeState == eState) return;
		m_eResumeState = eState;
	}

	CASTING_RESUME_STATE GetResumeState()
	{
		return m_eResumeState;
	}

	void SetCastingUIState(CASTING_STATE eState)
	{
		if( m_eCastingState == eState) return;
		m_eCastingState = eState;
	}

	public CASTING_STATE GetCastingUIState()
	{
		return m_eCastingState;
	}

	public void SetSuccessStateRetry()
	{
		m_eSuccessState = SUCCESS_STATE.Retry;
	}


	public void Init()
	{

		m_InGameProc = Singleton<InGameProc>.Instance;
		SetCastingUIState(CASTING_STATE.Invalid);
	
		m_vOrigin = CastingDefData.vCastingBtnPos;

		// 캐스팅 UI 전체를 관리하는 루트 오브젝트 확인.
		GameObject objCastingUIRoot = GameObject.FindWithTag("CastingUI");
		UnityUtil.SetLayerRecursively(objCastingUIRoot, 14);
		m_tmCastingGaugeUI = objCastingUIRoot.transform;
		//Init.
		SetCastingUIState(CASTING_STATE.Init);

		// 캐스팅바 속도 5가지.
		m_fBarSpeedTable = new float[5];
		float fBarSpeedInterval = 0.25f;
		m_fBarSpeedTable[0] =  2;
		
		// The table holds 2, 2.25, 2.5, 2.75 and 3. computeBarSpeed divides by 5, so one swing
		// takes from 2.5 s down to about 1.67 s.
		for( int X = 1; X < 5; ++X)	// 캐스팅UI 스피드 등분.
		{
			m_fBarSpeedTable[X] = m_fBarSpeedTable[X-1] + fBarSpeedInterval;
		}

		// 20120809 바는 가운데에서 뒤집에져 보이게된다.
		UnityUtil.SetHalfImageToBar(m_spriteBackground);

		m_imgIncreaseSizeArrow.Color = new Color(0.317f, 0.996f, 0.964f);
		m_imgIncreaseRareArrow.Color = new Color(0.317f, 0.996f, 0.964f);
	}

	/// <summary>
	/// Actives the casting gage in tutorial.
	/// 튜토리얼에서만 처리하는 '캐스팅 게이지' 의 위치 z값을 변화시킨다.
	/// </summary>
	public void ActiveCastingGageInTutorial()
	{
		m_vOrgCastingGagePos = m_tmCastingGaugeUI.localPosition;
		Vector3 vPos = m_vOrgCastingGagePos;
		vPos.z = -7f;
		m_tmCastingGaugeUI.localPosition = vPos;
	}

	public void ResetCastingGagePos()
	{
		// Restores what ActiveCastingGageInTutorial saved; if that was never called, the gauge
		// moves to Vector3.zero.
		m_tmCastingGaugeUI.localPosition = m_vOrgCastingGagePos;
	}


	void SetPerfectState(bool isPerfect)
	{
		CastingGageData.bPerfect = isPerfect;
		// 20120812 파펙트 이펙트는 여기서만 처리함
		if(isPerfect)
		{
			PerfectEffectAnimation();
		}
	}

	public void Update()
	{
		
		switch( GetCastingUIState() )
		{
		case CASTING_STATE.Show:
			GaugeAlphaAnimation();
			CastingBarAnimation();
			break;


		// No per-frame work while casting, so the bar stays where it was measured.
		case CASTING_STATE.Casting:

			break;

		}
	}

	/// <summary>
	/// Ready this instance.
	/// 캐스팅바를 던지기 직전 이펙트.
	/// 로드를 확인한 후, 낚시대 Ready와 카메라 줌인 등의 시점 이후에 활성화된다.
	/// </summary>
	public void Ready()
	{

		// Ready only starts from Init or Hide; in any other state the call is ignored.
		switch( GetCastingUIState() )
		{
		case CASTING_STATE.Init:	//바로 처리.
		case CASTING_STATE.Hide:
		{
			m_eSuccessState = SUCCESS_STATE.Normal;
			SetPerfectState(false);

			m_bBarReversDir	= false;
			m_fElapsedTime 	= 0.0f;

			// Must run before setCastingGauge, because computeGaugeAngle tests against
			// m_vBackgroundMin.
			setBackground();
			setCastingBar();
			setCastingGauge();

			SetCastingUIState(CASTING_STATE.Ready);
			m_spriteEffectList[0].Hide(true);
			m_spriteEffectList[1].Hide(true);
			
			// showAfter still waits one frame before setting Show, and Casting is rejected until
			// then.
			Show(0);

		}
		break;
		}
	}

	public void SetSensorMode(bool bSensor)
	{
		m_bSensor = bSensor;
	}

	/// <summary>
	/// Casting this instance.
	/// 낚시 라인을 캐스팅한다.
	/// 캐스팅후에 캐스팅 UI는 사라진다.
	/// </summary>
	public void Casting()
	{
		// Only a swinging bar can be cast, which also rejects a second press while a cast is
		// pending.
		if( GetCastingUIState() != CASTING_STATE.Show)
		{
			if (D.L)
			{
				Debug.Log(GetCastingUIState());
			}
			return;
		}
		float fDelay = 1.0f;
		
		// 앵글값을 토대로 현재 캐스팅 시 날라갈 길이를 측정한다.
		computeDrivingDist();

		// '캐스팅 바'와 '캐스팅 게이지'의 충돌을 체크한다.
		if( CheckBarCollision() )
		{
			// A hit keeps the UI up 1.5 s instead of 1 s, so the effect stays on screen longer
			// before Dismiss.
			fDelay = 1.5f;
			SetPerfectState(true);

		}		
		SetCastingUIState(CASTING_STATE.Casting);
		StartCoroutine( castingAfter( fDelay, m_bSensor));

	}
	/// <summary>
	/// 네트웍 동기화를 위한 강제 캐스팅의 호출.
	/// </summary>
	public void DirectCasting()
	{
		// 앵글값을 토대로 현재 캐스팅 시 날라갈 길이를 측정한다.
		computeDrivingDist();
		// No state check or zone test runs here, so m_eSuccessState keeps what Ready set and no
		// effect plays.
		float fDelay = 1.0f;
		StartCoroutine( castingAfter( fDelay, m_bSensor));
	}

	/// <summary>
	/// Castings the after.
	/// 캐스팅 즉시 푸쉬가 불가능한 연출을 위한 조정 코루틴.
	/// </summary>
	/// <returns>The after.</returns>
	IEnumerator castingAfter(float fDelay, bool bSensor)
	{
		yield return new WaitForSeconds(0.0f);
		
		if(bSensor == false)
			Singleton<InGameProc>.Instance.m_RodObject.SetRodState ( ROD_STATE.WindUp);
		else
			Singleton<InGameProc>.Instance.m_RodObject.SetRodState(ROD_STATE.Casting);
		
		OptionInfo.ChangeIngameGuideCnt(OptionInfo.i_IngameGuide+1);
		OptionInfo.SaveOptionData();
		// Cleared after every cast, so the next throw uses WindUp unless SetSensorMode(true) is
		// called again.
		SetSensorMode(false);
		Dismiss(fDelay);
	}

	public void Show(int delayTime)
	{
		StartCoroutine( showAfter(delayTime) );
	}

	IEnumerator showAfter(int delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		m_CastingUIPanel.gameObject.SetLayerRecursively(13);

		m_CastingUIPanel.BringIn();
		SetCastingUIState(CASTING_STATE.Show);


		// 튜토리얼 NPC대화
		if( UserInfo.eCurrInGameCastingTut == UserInfo.InGameCastingTutorial.Casting )
		{
			m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
			m_InGameProc.m_npcDialog.m_delHide = null;
		}
	}

	public void Dismiss(float delayTime)
	{
		StartCoroutine( dismissAfter(delayTime) );
	}

	IEnumerator dismissAfter(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		m_TextEffectPanel.Dismiss();

		m_CastingUIPanel.Dismiss();
		SetCastingUIState(CASTING_STATE.Hide);
	}

	void hideAllUI()
	{
		for(int X = 0; X < m_spriteGaugeList.Length; ++X)
		{
	    	m_spriteGaugeList[X].Hide(true);
		}

		for(int Y = 0; Y < m_spriteEffectList.Length; ++Y)
		{
	    	m_spriteEffectList[Y].Hide(true);
		}
	}

	public void Pause()
	{
		switch( GetCastingUIState() )
		{
		case CASTING_STATE.Show:
			Dismiss(0.0f);
			SetResumeState(CASTING_RESUME_STATE.ResumeShow);
			break;
		case CASTING_STATE.Casting:
			Dismiss(0.0f);
			SetResumeState(CASTING_RESUME_STATE.ResumeCasting);
			break;
		default:
			SetResumeState(CASTING_RESUME_STATE.Invalid);
			break;
		}
		
	}

	public void Resume()
	{
		switch( GetResumeState() )
		{
		case CASTING_RESUME_STATE.ResumeShow:
			Show(0);
			break;
		case CASTING_RESUME_STATE.ResumeCasting:
			Casting();
			break;
		}

		SetResumeState(CASTING_RESUME_STATE.Invalid);
	}	
	
	/// <summary>
	/// 파펙트 이펙트 보여주기
	/// </summary>
	void PerfectEffectAnimation()
	{

		if(CastingGageData.bPerfect)
		{
			StartCoroutine(showPerfectText());
			
			// With m_iNormalGaugeIdx at 0, Perfect shows effect 1 and hides gauge 0, while Great
			// shows effect 0.
			if(m_eSuccessState == SUCCESS_STATE.Perfect)
			{
				m_spriteEffectList[m_iNormalGaugeIdx + 1].Hide(false);
				m_spriteGaugeList[m_iNormalGaugeIdx].Hide(true);
			}
			else		
			{
				m_spriteEffectList[m_iNormalGaugeIdx].	   Hide(false);
			}
		}
	}

	void RefreshIncreaseUI()
	{
		EquipAbilityInfo ability = EquipInfo.currentAbility;
		Vector3 position;

		float increaseSizePercent = 0.0f;

		// Great adds 10% and Perfect 15%. BoosterBig is also a fraction, so Perfect with
		// BoosterBig 0.05 reads "15% + 5%". When both are zero, no branch runs and the text keeps
		// its old value.
		if (m_eSuccessState == SUCCESS_STATE.Great )
			increaseSizePercent += 0.1f;
		else if (m_eSuccessState == SUCCESS_STATE.Perfect)
			increaseSizePercent += 0.15f;

		if (ability.BoosterBig <= 0 && increaseSizePercent > 0.0f)
		{
			m_textIncreaseSize.LocalizedText = string.Format("{0}: {1:0.#}%", Localization.Get("#S7_OptionNameOnly_B_"), increaseSizePercent * 100);
		}
		else if (ability.BoosterBig > 0 && increaseSizePercent > 0.0f)
		{
			m_textIncreaseSize.LocalizedText = string.Format("{0}: {1:0.#}% + {2:0.#}%", Localization.Get("#S7_OptionNameOnly_B_"), increaseSizePercent * 100, ability.BoosterBig * 100);
		}
		else if (ability.BoosterBig > 0 && increaseSizePercent == 0.0f)
		{
			m_textIncreaseSize.LocalizedText = string.Format("{0}: {1:0.#}%", Localization.Get("#S7_OptionNameOnly_B_"), ability.BoosterBig * 100);
		}

		// Set the position of arrow.
		position = m_imgIncreaseSizeArrow.transform.localPosition;
		position.x = m_textIncreaseSize.Size.x / 2 + 4;
		m_imgIncreaseSizeArrow.transform.localPosition = position;

		increaseSizePercent = 0.0f;

		increaseSizePercent += ability.CommonOptionRare;
		// BoosterRare is in ten-thousandths: 500 becomes 0.05 and shows as 5%.
		increaseSizePercent += ability.BoosterRare / 10000.0f;

		if (increaseSizePercent > 0.0f)
		{
			m_tmIncreaseRare.gameObject.SetActive(true);
			m_textIncreaseRare.LocalizedText = string.Format("{0}: {1:0.#}%", Localization.Get("#S7_OptionNameOnly_R_"), increaseSizePercent * 100);

			// Set the position of arrow.
			position = m_imgIncreaseRareArrow.transform.localPosition;
			position.x = m_textIncreaseRare.Size.x / 2 + 4;
			m_imgIncreaseRareArrow.transform.localPosition = position;
		}
		else
		{
			m_tmIncreaseRare.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 파펙트 이펙트 코루틴
	/// </summary>
	/// <returns>starting.</returns>
	IEnumerator showPerfectText()
	{
		RefreshIncreaseUI();

		m_TextEffectPanel.gameObject.SetLayerRecursively(13);
		m_TextEffectPanel.BringIn();
		if(m_eSuccessState == SUCCESS_STATE.Great)
		{
			m_objPerfectImg.SetActive(false);
			m_objGreatceImg.SetActive(true);
			// 나이스
			Singleton<InGameProc>.Instance.PlayEffectSound( INGAME_EFFECT_SOUND.Nice );
		}
		else
		{
			m_objPerfectImg.SetActive(true);
			m_objGreatceImg.SetActive(false);
			// 파펙트
			Singleton<InGameProc>.Instance.PlayEffectSound( INGAME_EFFECT_SOUND.Perfect );
		}

		yield return null;
	}

	/// <summary>
	/// Gauges the alpha animation.
	/// 파펙트 게이지 표시를 위한 캐스팅 게이지 깜빡임 연출.
	/// </summary>
	void GaugeAlphaAnimation()
	{
		// Alpha starts at 1.0 and fades down first. It flips within one frame's step of the
		// 0.5..1.0 band, and one fade takes about 2 s.
		if(m_fGaugeAlpha > 1.0f || m_fGaugeAlpha < 0.5f)
		{
			m_bFadeInMode = !m_bFadeInMode;
		}
		if(m_bFadeInMode)
		{
			m_fGaugeAlpha += Time.deltaTime * 0.25f;
		}
		else
		{
			m_fGaugeAlpha -= Time.deltaTime * 0.25f;
		}

		m_spriteGaugeList[0 ].SetColor(new Color(1.0f, 1.0f, 1.0f, m_fGaugeAlpha));
		m_spriteGaugeList[1 ].SetColor(new Color(1.0f, 1.0f, 1.0f, m_fGaugeAlpha));
	}

	/// <summary>
	/// Castings the animation.
	/// 캐스팅 바를 전후로 흔드는 연출. 범위는 단순 회전량을 이용.
	/// </summary>
	void CastingBarAnimation()
	{
		// 모드가 자이로 모드인지 체크한다.
		if( OptionInfo.bUseDeviceAccelation)
		{
			// 자이로 센서를 이용한 캐스팅.
			// 광각 센서가 돌아가는 Z축 방향이 제한된 범위에서만 작동하도록 Clamp 처리.
			Quaternion quatTemp = new Quaternion(
			                       m_tmCastingBarDummy.rotation.x,
			                       m_tmCastingBarDummy.rotation.y,
			                       m_tmCastingBarDummy.rotation.z,
			                       m_tmCastingBarDummy.rotation.w);
			// Clamps the quaternion's z component, not the angle: for a pure Z rotation z =
			// sin(θ/2), so ±43° is about ±0.37.
			quatTemp.z = Mathf.Clamp(quatTemp.z, Mathf.Min(m_qtnCastingBarTo.z, m_qtnCastingBarFrom.z), Mathf.Max(m_qtnCastingBarTo.z, m_qtnCastingBarFrom.z) );
			
			
			m_tmCastingBarDummy.rotation = quatTemp;

			if(D.L)
			{
				Debug.Log(m_tmCastingBarDummy.rotation);
			}
		}
		else
		{
			// 센서를 사용하지 않는 경우 캐스팅 바의 회전을 Slerp로 전후로 이동시키는 연출.
			m_tmCastingBarDummy.rotation = Quaternion.Slerp(m_qtnCastingBarFrom, m_qtnCastingBarTo, m_fElapsedTime);
		}

		// Elapsed time advances in sensor mode too, and computeDrivingDist reads this rather than
		// the bar's angle.
		m_fElapsedTime += Time.deltaTime * m_fBarSpeed;
		if( m_fElapsedTime > 1.0f )
		{
			// Each sweep restarts at 0 with the ends swapped, and m_bBarReversDir records the new
			// direction.
			m_fElapsedTime = 0.0f;
			swapBarAniDirection();
			m_bBarReversDir = !m_bBarReversDir;
		}
	}
	
	
	/// <summary>
	/// Swaps the direction of the bar animation.
	/// 캐스팅 바의 전후 방향 회전을 Swap 한다.
	/// </summary>
	void swapBarAniDirection()
	{
		Quaternion quatTemp = m_qtnCastingBarFrom;
		m_qtnCastingBarFrom = m_qtnCastingBarTo;
		m_qtnCastingBarTo = quatTemp;
	}
	
	bool IsPerfect()
	{
		Vector3 vBarPos	 = m_spriteCastingBar.transform.position;
		Vector2 v1 = new Vector2(vBarPos.x - m_vOrigin.x, 						  vBarPos.y + m_spriteCastingBar.height * 0.5f - m_vOrigin.y);
		float area1 = v1.x * m_vPerfectZoneMin.y  - m_vPerfectZoneMin.x * v1.y;
		float area2 = v1.x * m_vPerfectZoneMax.y  - m_vPerfectZoneMax.x * v1.y;
		// Opposite signs of the two cross products put the bar tip between the zone's edge rays; a
		// tip exactly on an edge (product 0) counts as a miss.
		if(area1 * area2 < 0) return true;
		return false;
	}
	
	bool IsGreat()
	{
		Vector3 vBarPos	 = m_spriteCastingBar.transform.position;
		Vector2 v1 = new Vector2(vBarPos.x - m_vOrigin.x, 						  vBarPos.y + m_spriteCastingBar.height * 0.5f - m_vOrigin.y);
		float area1 = v1.x * m_vCastingGaugeMin.y  - m_vCastingGaugeMin.x * v1.y;
		float area2 = v1.x * m_vCastingGaugeMax.y  - m_vCastingGaugeMax.x * v1.y;
		
		if(area1 * area2 < 0) return true;
		return false;
	}

	/// <summary>
	/// Checks the bar collision.
	/// 캐스팅 게이지와 캐스팅 바의 충돌을 체크한다.
	/// </summary>
	/// <returns>The bar collision.</returns>
	bool CheckBarCollision()
	{
		// Perfect is tested first, so a bar inside both zones scores Perfect.
		if( IsPerfect() )
		{
			Singleton<InGameProc>.Instance.PlayEffectSound( INGAME_EFFECT_SOUND.HitGageSuccess );
			m_eSuccessState = SUCCESS_STATE.Perfect;
			return true;
		}
		if( IsGreat())
		{
			Singleton<InGameProc>.Instance.PlayEffectSound( INGAME_EFFECT_SOUND.HitGageSuccess );
			m_eSuccessState = SUCCESS_STATE.Great;
			return true;
		}

		Singleton<InGameProc>.Instance.PlayEffectSound( INGAME_EFFECT_SOUND.HitGageFail );
		return false;
	}

	/// <summary>
	/// Computes the driving dist.
	/// 캐스팅 순간의 캐스팅 바의 위치를 시간으로 측정하고
	/// 실제 던져야 하는 낚시 찌의 전진거리로 환산한다.
	/// </summary>
	void computeDrivingDist()
	{
		// The ratio is measured from the +43° end whichever way the bar travels. For example,
		// m_fDrivingDist 20 at ratio 0.25 adds 5 to fDrivingStdDist.
		if(m_bBarReversDir)
		{
			m_fCurrDrivingDistRatio = 1.0f - m_fElapsedTime;
		}
		else
		{
			m_fCurrDrivingDistRatio = m_fElapsedTime;
		}

		float fObjDrivingDist;
		float fBalancingTemp = 1.0f;			// 기획에서 조정하기로한 밸런싱팩터. 배율.


		fObjDrivingDist = EquipInfo.m_fDrivingDist * m_fCurrDrivingDistRatio;
		EquipInfo.m_fCurrDrivingDist = TackleData.fDrivingStdDist + (fObjDrivingDist*fBalancingTemp);

	}

	void setBackground()
	{
		computeRangeVector(m_spriteBackground, out m_vBackgroundMin, out m_vBackgroundMax, RANGE_ALIGN.Center);
	}

	/// <summary>
	/// Computes the bar speed.
	/// 캐스팅 바의 속도를 랜덤 레벨에 따라 계산한다.
	/// </summary>
	void computeBarSpeed()
	{
		// The int overload excludes 5, so idx is 0..4.
		int idx = Random.Range(0, 5 );
		float fTemp = m_fBarSpeedTable[idx];	//LV.1 ~ LV.5

		m_fBarSpeed = fTemp / 5;

	}

	/// <summary>
	/// Sets the casting bar.
	/// 캐스팅 바를 초기 속도로 셋팅한다.
	/// </summary>
	void setCastingBar()
	{
		// 캐스팅바 속도 셋팅.
		computeBarSpeed();


		m_qtnCastingBarFrom = Quaternion.Euler(0, 0, 43);	// 캐스팅바 각도
		m_qtnCastingBarTo = Quaternion.Euler(0, 0, -43);	//-43도에서 43도 사이로 흔든다.

		// 센서 여부에 따라 분기.
		if( OptionInfo.bUseDeviceAccelation )
		{
			// 센서는 연속된 값 갱신 구조이기 떄문에 초기 각도 셋팅을 따로 하지 않는다.
			return;
		}		
		m_tmCastingBarDummy.rotation = Quaternion.Slerp(m_qtnCastingBarFrom, m_qtnCastingBarTo, 0.0f);
	}

	/// <summary>
	/// Computes the gauge angle.
	/// 캐스팅 게이지의 기울기중 배경 UI 안에 포함되는 기울기를 찾는다.
	/// </summary>
	void computeGaugeAngle()
	{
		m_qtnAvailableGauge = Quaternion.identity;
		Quaternion quat1, quat2, quat3;

		float t = 0;
		quat1 = Quaternion.Euler(0, 0, 43);	// 캐스팅바 각도
		quat2 = Quaternion.Euler(0, 0, -43);

		// Tries tilts about 8.6° apart, from +43° towards -43°. The first tilt whose gauge left
		// edge gives a positive cross product with the background's left edge is kept; if none
		// does, the result stays identity.
		for(;t <= 1.0f; t+= 0.1f)
		{
			quat3 = Quaternion.Slerp(quat1, quat2, t);
			m_tmCastingGaugeDummy.rotation = quat3;

			// 최상위/최하위 포인트의 벡터곱을 이용한 1/2 면적 판단.
			// 2차원에서 충돌 계산이 필요하므로 이렇게 처리함.
			Vector2 vGaugeMin;
			Vector2 vGaugeMax;
			computeRangeVector(m_spriteGaugeList[m_iNormalGaugeIdx], out vGaugeMin, out vGaugeMax, RANGE_ALIGN.Top);
			if(vGaugeMin.x * m_vBackgroundMin.y - m_vBackgroundMin.x * vGaugeMin.y > 0)
			{
				m_qtnAvailableGauge = quat3;
				t = 1.0f;
				break;
			}
		}
	}

	/// <summary>
	/// Sets the casting gauge.
	/// 캐스팅 게이지의 기울기를 랜덤으로 -l 과 +l 의 기울기로 흔들리게 한다.
	/// </summary>
	void setCastingGauge()
	{
		computeGaugeAngle();

		Quaternion quat1 = m_qtnAvailableGauge;
		Quaternion quat2 = m_qtnAvailableGauge;
		// Negating w of a pure Z rotation mirrors the tilt, so the range spans +θ to -θ. t is
		// 0.0..0.9; for example, θ 20° with t 0.5 gives 0°.
		quat2.w = -m_qtnAvailableGauge.w;
		//-l ~ +l
		float t = Random.Range(0, 10) * 0.1f;

		m_tmCastingGaugeDummy.rotation = Quaternion.Slerp( quat1, quat2, t);

		if( OptionInfo.bUseDeviceAccelation )
		{
			m_tmCastingGaugeDummy.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
		}
		
		// Must follow the final rotation, since the zone vectors are captured from the sprites as
		// they stand now.
		setCastingGaugeRangeItem();
	}

	/// <summary>
	/// Sets the casting gauge range item.
	/// 캐스팅 게이지의 표시 상태와 충돌 범위를 설정한다.
	/// </summary>
	void setCastingGaugeRangeItem()
	{		
		m_spriteEffectList[0].Hide (true);
		m_spriteEffectList[1].Hide (true);


		m_spriteGaugeList [0].Hide (false);
		// Gauge 1 stays hidden yet still defines the Perfect zone, while gauge 0 defines Great.
		m_spriteGaugeList [1].Hide (true);


		computeRangeVector(m_spriteGaugeList[0], out m_vCastingGaugeMin, out m_vCastingGaugeMax, RANGE_ALIGN.Top);		
		computeRangeVector(m_spriteGaugeList[1], out m_vPerfectZoneMin, out m_vPerfectZoneMax, RANGE_ALIGN.Top);
	}

	/// <summary>
	/// 스프라이트의 왼쪽/오른쪽 끝점(Top: 윗변, Center: 가운데 높이)을 캐스팅 버튼 기준 벡터로 구한다.
	/// </summary>
	void computeRangeVector(SpriteRoot sprite, out Vector2 vMin, out Vector2 vMax, RANGE_ALIGN eAlign)
	{
		Transform tm = sprite.transform;
		// Top measures at the full height, Center at half. For example, width 100, height 40, Top,
		// unrotated at the origin gives vMin (-50, 40) and vMax (50, 40).
		float fY = (eAlign == RANGE_ALIGN.Top) ? sprite.height : sprite.height * 0.5f;
		Vector3 vLeft = tm.position + tm.rotation * new Vector3(-sprite.width * 0.5f, fY, 0f);
		Vector3 vRight = tm.position + tm.rotation * new Vector3(sprite.width * 0.5f, fY, 0f);
		vMin = new Vector2(vLeft.x - m_vOrigin.x, vLeft.y - m_vOrigin.y);
		vMax = new Vector2(vRight.x - m_vOrigin.x, vRight.y - m_vOrigin.y);
	}
}
