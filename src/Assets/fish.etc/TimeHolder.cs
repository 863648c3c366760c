using UnityEngine;

/// <summary>
/// 코루틴에서 쓰는 시간 재기. do { timer.Update(); ... timer.Ratio ... yield return null; } while(timer.IsLive);
/// Time.timeScale 이 0 인 동안(일시정지)에도 흘러가도록 실제 시간으로 잰다.
/// </summary>
public class TimeHolder
{
	private const float FAST_WHEN_INPUT = 4f;	// 터치 중이면 4배 빠르게

	private float	m_fMax;
	private float	m_fElapsed;
	private float	m_fLast;

	public TimeHolder(float max)
	{
		Reset(max);
	}

	public float Max
	{
		get { return m_fMax; }
	}

	// 0 -> 1
	public float Ratio
	{
		get
		{
			if (m_fMax <= 0f) return 1f;
			return Mathf.Clamp01(m_fElapsed / m_fMax);
		}
	}

	public bool IsLive
	{
		get { return m_fElapsed < m_fMax; }
	}

	// 같은 시간으로 처음부터
	public void Reset()
	{
		Reset(m_fMax);
	}

	public void Reset(float max)
	{
		m_fMax		= max;
		m_fElapsed	= 0f;
		m_fLast		= Time.realtimeSinceStartup;
	}

	// 진행하고, 아직 남았으면 true
	public bool Update()
	{
		m_fElapsed += Delta();
		return IsLive;
	}

	// skip 이면 바로 끝
	public void UpdateOrSkip(bool skip)
	{
		if (skip)
		{
			m_fLast = Time.realtimeSinceStartup;
			m_fElapsed = m_fMax;
			return;
		}
		Update();
	}

	// 화면을 누르고 있으면 빨리 진행
	public void UpdateOrFastWhenInput()
	{
		float dt = Delta();
		if (Input.GetMouseButton(0))
		{
			dt *= FAST_WHEN_INPUT;
		}
		m_fElapsed += dt;
	}

	private float Delta()
	{
		float now = Time.realtimeSinceStartup;
		float dt = now - m_fLast;
		m_fLast = now;
		return dt > 0f ? dt : 0f;
	}
}
