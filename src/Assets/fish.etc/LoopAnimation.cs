using UnityEngine;

/// <summary>
/// 왕복 반복 애니메이션. 값이 Max 초 동안 0 -> 1, 다시 Max 초 동안 1 -> 0 을 반복한다.
/// 끝(1)과 처음(0)에 닿는 프레임에는 정확히 1, 0 을 준다. 한 왕복이 끝나면 end delegate.
/// 만들면 바로 재생 상태.
/// </summary>
public class LoopAnimation
{
	public delegate void DelegateAni(float v);
	public delegate void DelegateEnd();

	private float		m_fMax;
	private float		m_fTime;		// 0 ~ 2 * m_fMax
	private bool		m_bPlay;
	private DelegateAni	m_delegate;
	private DelegateEnd	m_delegateEnd;

	public LoopAnimation(float max) : this(max, null)
	{
	}

	public LoopAnimation(float max, DelegateAni func)
	{
		m_fMax	= max;
		m_fTime	= 0f;
		m_bPlay	= true;
		SetAni(func);
	}

	// 아무것도 하지 않는 애니메이션
	public static LoopAnimation Empty
	{
		get
		{
			LoopAnimation ani = new LoopAnimation(0f);
			ani.Stop();
			return ani;
		}
	}

	public bool IsPlay
	{
		get { return m_bPlay; }
	}

	public void SetAni(DelegateAni func)
	{
		SetAni(func, null);
	}

	public void SetAni(DelegateAni func, DelegateEnd funcEnd)
	{
		m_delegate		= func ?? delegate(float v) { };
		m_delegateEnd	= funcEnd ?? delegate() { };
	}

	public void Play()
	{
		m_bPlay = true;
	}

	public void Stop()
	{
		m_bPlay = false;
	}

	public void Reset()
	{
		m_fTime = 0f;
	}

	public void Update()
	{
		if (m_bPlay == false || m_fMax <= 0f)
		{
			return;
		}

		float prev = m_fTime;
		m_fTime += Time.deltaTime;

		if (prev < m_fMax && m_fTime >= m_fMax)
		{
			m_fTime = m_fMax;
			m_delegate(1f);
		}
		else if (m_fTime >= m_fMax * 2f)
		{
			m_fTime = 0f;
			m_delegate(0f);
			m_delegateEnd();
		}
		else if (m_fTime < m_fMax)
		{
			m_delegate(m_fTime / m_fMax);
		}
		else
		{
			m_delegate(2f - m_fTime / m_fMax);
		}
	}
}
