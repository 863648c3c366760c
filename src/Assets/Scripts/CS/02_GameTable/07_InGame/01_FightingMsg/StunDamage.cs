
/// <summary>
/// 파이팅 메시지(FIGHTING_MSG) 별 스턴 게이지 증가량.
/// </summary>
public class StunDamage
{
	public static readonly float[] fValue =
	{
		5f,		// OverTensionGage
		10f,	// ReelingCombo01
		15f,	// ReelingCombo02
		20f,	// ReelingCombo03
		25f,	// ReelingCombo04
		30f,	// ReelingCombo05
		10f,	// LongRun
		15f,	// LongRun2
		20f,	// LongRun3
		25f,	// LongRun4
		20f,	// GrabOK
		5f,		// JustMissedOne
		10f,	// Groggy
		15f,	// RotatationCombo
		0f,		// MSG_MAX
	};
}
