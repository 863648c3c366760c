using UnityEngine;

/// <summary>
/// 한 방향 반복 애니메이션. 값(경과 초)이 0 -> Max 로 가고 다시 0 부터 반복한다.
/// Max 에 닿는 프레임에는 정확히 Max 를 주고, 그 다음 end delegate.
/// 만들면 바로 재생 상태.
/// </summary>
public class RepeatAnimation
{
	public delegate void DelegateAni(float v);
	public delegate void DelegateEnd();

	private float		m_fMax;
	private float		m_fTime;
	private bool		m_bPlay;
	private DelegateAni	m_delegate;
	private DelegateEnd	m_delegateEnd;

	public RepeatAnimation(float max) : this(max, null)
	{
	}

	public RepeatAnimation(float max, DelegateAni func)
	{
		m_fMax	= max;
		m_fTime	= 0f;
		m_bPlay	= true;
		SetAni(func);
	}

	// 아무것도 하지 않는 애니메이션
	public static RepeatAnimation Empty
	{
		get
		{
			RepeatAnimation ani = new RepeatAnimation(0f);
			ani.Stop();
			return ani;
		}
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

		m_fTime += Time.deltaTime;

		if (m_fTime >= m_fMax)
		{
			m_fTime = 0f;
			m_delegate(m_fMax);
			m_delegateEnd();
			return;
		}

		m_delegate(m_fTime);
	}
}
