using UnityEngine;

/// <summary>
/// 물속 화면 (물고기가 물속에 있을 때의 필터). 켜고 끈다.
/// </summary>
public class UnderWaterObject : MonoBehaviour
{
	private bool m_bActive = false;

	public void ActiveUnderWater(bool bActive)
	{
		m_bActive = bActive;
		gameObject.SetActive(bActive);
	}
}
