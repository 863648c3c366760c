/*
 * Runs the tutorial notice shown when the line is about to break. Enter pauses the fish and rod
 * and shows a short NPC dialog. Execute waits until the reel button is released, then switches to
 * TutFighting.
 */
using UnityEngine;

/// <summary>
/// 튜토리얼 끊어짐 구간. 
/// </summary>
public sealed class LineBreakingNotiState : FSMState<FishingState>
{
	public static LineBreakingNotiState Instance { get { return Singleton<LineBreakingNotiState>.Instance; } }
	private InGameProc m_InGameProc;
	private bool m_bLineShown;
	public LineBreakingNotiState()
	{
		if (D.L) { Debug.Log("LineBreakingNotiState Constructor"); }
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("LineBreakingNotiState Enter"); }

		m_InGameProc = Singleton<InGameProc>.Instance;

		FishingManager.eFishingState = FISHING_STATE.LineBreakingNoti;

		// 멈추고, 팝업창 띄우기.
		m_InGameProc.m_FishObject.IsPauseForBeginner = true;
		m_InGameProc.m_FishObject.Pause();
		m_InGameProc.m_RodObject.Pause();

		// Remembers whether a dialog was already visible, so Execute can bring back the tutorial
		// dialog instead of simply hiding this notice.
		m_bLineShown = m_InGameProc.m_npcDialog.m_bShowDialog;
		NpcDialogUISytle panelStyle = new NpcDialogUISytle(DialogType.Short, DialogInputType.OtherObject, DescAlignment.Left, NpcType.Rachel_Small, 0);
		m_InGameProc.m_npcDialog.SetShortPanelPos(new Vector3(0, 0, 5));
		m_InGameProc.m_npcDialog.ShowCustomDialog("#RealTime_LineBreakNoti", panelStyle);

		// Input is locked for 0.5 s, which matches the 0.5 s state-time check in Execute, so the
		// notice cannot be dismissed before then.
		PluginManager.LockInputTimer(0.5f);
	}

	public override void Execute(FishingState fishingState)
	{
		// 손을 뗐다: 안내를 닫고 (보이던 단계의 대화는 다시) 파이팅으로
		if (m_InGameProc.m_uiInGamePanel.m_bReelBtnDn == false && fishingState.m_fStateTime > 0.5f)
		{
			m_InGameProc.ChangeFishingState(FISHING_STATE.TutFighting);
			if (m_bLineShown)
			{
				m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
			}
			else
			{
				m_InGameProc.m_npcDialog.Hide();
			}
		}
	}

	public override void Exit(FishingState fishingState)
	{
	}
}
