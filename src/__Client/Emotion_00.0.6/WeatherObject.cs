using UnityEngine;

/// <summary>
/// 인게임 날씨 (메인 카메라에 붙음): 입장할 때 비가 올지 정하고, 비가 오는 동안 가끔 번개를 친다.
/// </summary>
public class WeatherObject : MonoBehaviour
{
	// 입장 시 비 올 확률 (%)
	public const int iRainChance = 20;
	// 번개 간격 (초)
	public const float fLightningIntervalMin = 8f;
	public const float fLightningIntervalMax = 20f;

	private bool m_bRaining = false;
	private bool m_bRainApplied = false;
	private float m_fNextLightning = 0f;
	private float m_fAccumTime = 0f;

	public void Init()
	{
		m_bRaining = false;
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			m_bRaining = (Random.Range(0, 100) < iRainChance);
		}
		m_bRainApplied = false;
		m_fAccumTime = 0f;
		m_fNextLightning = Random.Range(fLightningIntervalMin, fLightningIntervalMax);
	}

	void Update()
	{
		if (m_bRainApplied == false)
		{
			InGameProc inGameProc = Singleton<InGameProc>.Instance;
			if (inGameProc.m_eLoadingState == LOADING_STATE.PostLoadComplete)
			{
				inGameProc.ActiveRain(m_bRaining);
				m_bRainApplied = true;
			}
		}

		if (m_bRaining)
		{
			m_fAccumTime += Time.deltaTime;
		}
	}

	public bool IsRaining()
	{
		return m_bRaining;
	}

	/// <summary>
	/// 비가 오는 중 번개 칠 때가 되었으면 true (한 번 답하면 다음 번개까지 기다린다).
	/// </summary>
	public bool IsLightningFlash()
	{
		if (m_bRaining == false)
		{
			return false;
		}

		if (m_fAccumTime < m_fNextLightning)
		{
			return false;
		}

		m_fAccumTime = 0f;
		m_fNextLightning = Random.Range(fLightningIntervalMin, fLightningIntervalMax);
		return true;
	}
}
