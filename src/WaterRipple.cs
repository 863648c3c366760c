using UnityEngine;

/// <summary>
/// 화면 물방울 번짐 효과 (직교 카메라 후처리): 범프 텍스처, 셰이더, 켜짐 여부와 번짐 시간.
/// </summary>
public class WaterRipple : MonoBehaviour
{
	public Shader shader;
	public Texture2D BumpTexture;

	public float m_fRippleTime = 0f;
	public float m_fRippleDuration = 2f;

	public void Reset()
	{
		m_fRippleTime = 0f;
	}

	public void SetEnableWaterRipple(bool bEnable)
	{
		enabled = bEnable;
		if (bEnable)
		{
			Reset();
		}
	}

	void Update()
	{
		m_fRippleTime += Time.deltaTime;
		if (m_fRippleTime > m_fRippleDuration)
		{
			m_fRippleTime = m_fRippleDuration;
		}
	}
}
