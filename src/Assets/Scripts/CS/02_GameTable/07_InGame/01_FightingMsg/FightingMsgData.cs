
/// <summary>
/// 파이팅 메시지(FIGHTING_MSG) 별 문구 키.
/// </summary>
public class FightingMsgData
{
	public static readonly string[] m_strMsg =
	{
		"#FightingMsg_OverTensionGage",
		"#FightingMsg_ReelingCombo01",
		"#FightingMsg_ReelingCombo02",
		"#FightingMsg_ReelingCombo03",
		"#FightingMsg_ReelingCombo04",
		"#FightingMsg_ReelingCombo05",
		"#FightingMsg_LongRun",
		"#FightingMsg_LongRun2",
		"#FightingMsg_LongRun3",
		"#FightingMsg_LongRun4",
		"#FightingMsg_GrabOK",
		"#FightingMsg_JustMissedOne",
		"#FightingMsg_Groggy",
		"#FightingMsg_RotatationCombo",
		string.Empty,
	};
}
