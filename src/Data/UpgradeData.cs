/*
 * Holds an upgrade step and its bonus in BCryptInt and BCryptFloat wrappers, filled from JSON
 * fields m1 and m2 or copied from another instance.
 */
using UnityEngine;


[System.Serializable]
public class UpgradeData
{
	#region encrypted members
	BCryptInt __iStep;
	BCryptFloat __fBonus;
	public int m_iStep {
		get { return __iStep.val; }
		set { __iStep.val = value; }
	}
	public float m_fBonus {
		get { return __fBonus.val; }
		set { __fBonus.val = value; }
	}
	#endregion

	/// <summary>
	/// Plain, unwrapped field that neither constructor sets.
	/// </summary>
	public float m_fTotalBonus;
	
	// 생성자
	public UpgradeData(Json.Value value)
	{
		// Both wrappers are created with true before the setters below write into them.
		__iStep = new BCryptInt(true);
		__fBonus = new BCryptFloat(true);
		m_iStep = value["m1"].asInt();
		m_fBonus = value["m2"].asFloat();
	}
	public UpgradeData(UpgradeData data)
	{
		__iStep = new BCryptInt(true);
		__fBonus = new BCryptFloat(true);
		m_iStep = data.m_iStep;
		m_fBonus = data.m_fBonus;
		LoadSecond();
	}
	public void LoadSecond()
	{
	}
}
