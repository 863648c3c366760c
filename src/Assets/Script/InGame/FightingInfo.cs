using UnityEngine;

/// <summary>
/// 한 번의 파이팅 동안 쌓이는 값: 스턴 게이지, 릴링 콤보, 과장력 횟수.
/// </summary>
public class FightingInfo
{
	// 스턴 게이지 (0 ~ m_fStunDamageMax, UI 는 * 0.01)
	public static float m_fCurrStunDamage = 0f;
	public static float m_fPrevStunDamage = 0f;
	public static float m_fStunDamageMax = 100f;

	// 릴링 콤보: 연속으로 파워존에서 감은 횟수 (콤보 메시지에 표시)
	public static float m_fReelingCombo01 = 0f;
	public static float m_fReelingCombo02 = 0f;
	public static float m_fReelingCombo03 = 0f;
	public static float m_fReelingCombo04 = 0f;
	public static float m_fReelingCombo05 = 0f;

	// 과장력 횟수, 튜토리얼에서 줄이 끊어지지 않게 할 때
	public static int m_iOverTensionCnt = 0;
	public static bool m_bEscapeLineBreak = false;

	public static void Reset()
	{
		m_fCurrStunDamage = 0f;
		m_fPrevStunDamage = 0f;
		m_fStunDamageMax = 100f;

		m_fReelingCombo01 = 0f;
		m_fReelingCombo02 = 0f;
		m_fReelingCombo03 = 0f;
		m_fReelingCombo04 = 0f;
		m_fReelingCombo05 = 0f;

		m_iOverTensionCnt = 0;
		m_bEscapeLineBreak = false;
	}
}
