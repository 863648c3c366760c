/*
 * Carries one achievement notice: its title, progress count and whether it is still in progress.
 */
using UnityEngine;

public class AchieveSendMsg {
	public bool m_bProgress;
	public string m_strAchieveTitle;
	public string m_strAchieveProgressCnt;
}
