/*
 * Pairs an achievement record with a float progress value, and reports whether the record's target
 * string is "all" or "none".
 */
using UnityEngine;


// 업적 데이터
[System.Serializable]
public class AchievementDataAndParam
{
	#region public object params
	public AchievementData m_data;
	public float m_fProgress;
	#endregion

	public AchievementDataAndParam(AchievementData data, float progress)
	{
		m_data = data;
		m_fProgress = progress;
	}
	public bool CheckTargetAll()
	{
		string strTarget = m_data.m_strTarget;
		// Passing true as ignoreCase makes both matches case-insensitive, so "ALL" or "None" also
		// return true and any other target returns false.
		if(string.Compare(strTarget, "all", true) == 0 || string.Compare(strTarget, "none", true) == 0)
			return true;
		return false;
	}
	private void CheckValidData()
	{
	}
	private void PrintDataError(string strMsg)
	{
		if(D.L) Debug.LogError("Achievement ID : " + m_data.m_strID + " - " + strMsg);
	}
}
