/*
 * Shows a full-screen white flash over the credits and fades it out, and tells the credit
 * controller when the flash peaks. A state machine in Update drives it. StartWhiteOut shows a
 * transparent white sprite sized to the screen. WhiteOut raises alpha to full in about 0.05 s,
 * then parks in Idle while the BackToBeNormal coroutine waits briefly. That coroutine sets the
 * fish's state, begins the slow fade and moves the controller to Ending. DecreaseWhiteOut fades
 * over about three seconds, and Dismiss hides the sprite and returns to Idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum WHITE_OUT_STATE
{
	Idle,
	StartWhiteOut,
	WhiteOut,
	DecreaseWhiteOut,
	Dismiss,
};

public class CreditWhiteOutObject : MonoBehaviour {
	public PackedSprite m_spriteWhite;

	/// <summary>
	/// Current flash opacity, kept between 0 and 1 by the clamps in the fade states.
	/// </summary>
	float m_fAlpha;
	Vector2 m_vWorldSize;
	WHITE_OUT_STATE m_eWhiteOutState;
	CreditProc m_CreditProc;

	void Start ()
	{
		// 기본 폐이드 값 설정
		m_fAlpha = 0f;
		// Idle 상태로 전환
		m_eWhiteOutState = WHITE_OUT_STATE.Idle;

		// UI 카메라를 얻어온다.
		Camera camera = GameObject.FindWithTag ("UICamera").GetComponent<Camera> ();
		UnityUtil.GetResolutionWorldSpace (camera, out m_vWorldSize);

		// 메인카메라를 얻어온다.
		GameObject go = GameObject.FindWithTag ("MainCamera");
		if (go != null) {
			// Stays null when no MainCamera-tagged object exists.
			m_CreditProc = go.GetComponent<CreditProc>();
		} else {
			m_CreditProc = null;
		}

		// The sprite starts hidden until StartWhiteOut turns it on.
		m_spriteWhite.gameObject.SetActive(false);
	}

	//---------------------------------------------------------------------------------------------
	void Update()
	{ 
        switch (m_eWhiteOutState)
		{
			case WHITE_OUT_STATE.Idle:				UpdateIdle();				break;
			case WHITE_OUT_STATE.StartWhiteOut:		UpdateStartWhiteOut();		break;
			case WHITE_OUT_STATE.WhiteOut:			UpdateWhiteOut();			break;
			case WHITE_OUT_STATE.DecreaseWhiteOut:	UpdateDecreaseWhiteOut();	break;
			case WHITE_OUT_STATE.Dismiss:			UpdateDismiss();			break;
		}
	}

	//-------------------------------------------------------------------------------------------------
	// WhiteOut 상태를 설정한다.
	//-------------------------------------------------------------------------------------------------
	public void SetWhiteOutState(WHITE_OUT_STATE eState)
	{
		// Setting the current state again is a no-op.
		if (m_eWhiteOutState == eState)
			return;

		m_eWhiteOutState = eState;
	}

	//-------------------------------------------------------------------------------------------------
	void UpdateIdle()
	{
	}

	//-------------------------------------------------------------------------------------------------
	void UpdateStartWhiteOut()
	{
		m_spriteWhite.gameObject.SetActive(true);

		Color color = Color.white;
		// Starting fully transparent makes the flash ramp up from nothing rather than pop in.
		color.a = 0f;
		m_fAlpha = 0f;

		m_spriteWhite.SetColor(color);
		m_spriteWhite.SetSize(m_vWorldSize.x + 5f, m_vWorldSize.y + 5f);

		SetWhiteOutState(WHITE_OUT_STATE.WhiteOut);
	}

	//-------------------------------------------------------------------------------------------------
	// WhiteOut 업데이트
	//-------------------------------------------------------------------------------------------------
	void UpdateWhiteOut()
	{
		// At 20 alpha per second the flash reaches full white in about 0.05 s, a few frames at 60
		// fps.
		m_fAlpha += Time.deltaTime*20f;

		if (m_fAlpha > 1f)
		{
			m_fAlpha = 1f;
			StartCoroutine(BackToBeNormal());
			// Idle holds the sprite at full white while the coroutine waits; without this, Update
			// would restart the coroutine every frame.
			SetWhiteOutState(WHITE_OUT_STATE.Idle);
		}

		Color color = Color.white;
		color.a = m_fAlpha;
		m_spriteWhite.SetColor(color);
	}

	//-------------------------------------------------------------------------------------------------
	// DecreaseWhiteOut 업데이트
	//-------------------------------------------------------------------------------------------------
	void UpdateDecreaseWhiteOut()
	{
		// At 0.333 alpha per second, fading from 1 to 0 takes about three seconds.
		m_fAlpha -= Time.deltaTime*0.333f;

		if (m_fAlpha < 0f)
		{
			m_fAlpha = 0f;
			SetWhiteOutState(WHITE_OUT_STATE.Dismiss);
		}

		Color color = Color.white;
		color.a = m_fAlpha;
		m_spriteWhite.SetColor(color);
	}

	//-------------------------------------------------------------------------------------------------
	// Dismiss 업데이트
	//-------------------------------------------------------------------------------------------------
	void UpdateDismiss()
	{
		m_spriteWhite.gameObject.SetActive(false);
		SetWhiteOutState(WHITE_OUT_STATE.Idle);
	}

	//-------------------------------------------------------------------------------------------------
    // 하얀 화면에서 다시 정상적으로 돌아가도록 한다.
	//-------------------------------------------------------------------------------------------------
	IEnumerator BackToBeNormal()
	{
		// Holds full white for 0.07 s before the scene behind it changes.
		yield return new WaitForSeconds(0.07f);
	
		// The fish state and the controller's Ending state change while the screen is still white.
		m_CreditProc.m_FishObject.SetFishState(FISH_STATE.Hanging);
		SetWhiteOutState(WHITE_OUT_STATE.DecreaseWhiteOut); 
		m_CreditProc.SetCreditProcState(CREDIT_STATE.Ending);
	}
}
