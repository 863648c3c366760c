using UnityEngine;

/// <summary>
/// 보이기/숨기기 애니메이션. Show(true) 면 0 -> 1, Show(false) 면 1 -> 0 으로 Max 초 동안 진행하며
/// 매 Update 마다 delegate(값, 단계) 를 부른다. 팝업의 검은 배경 등에 쓴다.
/// Time.timeScale 이 0 인 동안(일시정지 팝업)에도 움직이도록 실제 시간으로 진행한다.
/// </summary>
public class TimeAnimation
{
	public enum Ani
	{
		BeginShow,			// 보이기 시작
		Showing,			// 보이는 중
		EndShow,			// 다 보임
		BeginHide,			// 숨기기 시작
		Hiding,				// 숨기는 중
		EndHide,			// 다 숨김

		// 예전 이름들 (보이기 시작)
		Begin		= BeginShow,
		Start		= BeginShow,
		StartShow	= BeginShow,
		Show		= BeginShow,
		ShowOnlyOne	= BeginShow,
		Init		= BeginShow,
		// 예전 이름 (숨기기 시작)
		Hide		= BeginHide,
	}

	public delegate void DelegateAni(float v, Ani ani);

	private DelegateAni	m_delegate;
	private float		m_fMax;
	private float		m_fCur;			// 0 ~ m_fMax
	private bool		m_bShow;		// 목표 상태
	private bool		m_bPlaying;
	private float		m_fLast;

	public TimeAnimation(float max, DelegateAni func)
	{
		m_fMax		= max;
		m_delegate	= func ?? delegate(float v, Ani ani) { };
		m_fCur		= 0f;
		m_bShow		= false;
		m_bPlaying	= false;
	}

	// 아무것도 하지 않는 애니메이션
	public static TimeAnimation Empty
	{
		get { return new TimeAnimation(0f, null); }
	}

	public float Max
	{
		get { return m_fMax; }
		set
		{
			m_fMax = value;
			if (m_fCur > m_fMax) m_fCur = m_fMax;
		}
	}

	public bool IsShow
	{
		get { return m_bShow; }
	}

	private float Value
	{
		get
		{
			if (m_fMax <= 0f) return m_bShow ? 1f : 0f;
			return Mathf.Clamp01(m_fCur / m_fMax);
		}
	}

	public void Show()
	{
		Show(true);
	}

	public void Show(bool bShow)
	{
		if (m_bShow == bShow)
		{
			return;
		}

		m_bShow		= bShow;
		m_bPlaying	= true;
		m_fLast		= Time.realtimeSinceStartup;

		m_delegate(Value, bShow ? Ani.BeginShow : Ani.BeginHide);
	}

	// 처음(0)부터 다시 보이기
	public void ForcedShow()
	{
		m_bShow	= false;
		m_fCur	= 0f;
		Show(true);
	}

	// 바로 보이는 상태로
	public void ShowJust()
	{
		m_bShow		= true;
		m_bPlaying	= false;
		m_fCur		= m_fMax;
		m_delegate(1f, Ani.BeginShow);
		m_delegate(1f, Ani.EndShow);
	}

	// 바로 숨긴 상태로
	public void HideJust()
	{
		m_bShow		= false;
		m_bPlaying	= false;
		m_fCur		= 0f;
		m_delegate(0f, Ani.BeginHide);
		m_delegate(0f, Ani.EndHide);
	}

	public void Update()
	{
		if (m_bPlaying == false)
		{
			return;
		}

		float now = Time.realtimeSinceStartup;
		float dt = now - m_fLast;
		m_fLast = now;
		if (dt < 0f) dt = 0f;

		if (m_bShow)
		{
			m_fCur += dt;
			if (m_fCur >= m_fMax)
			{
				m_fCur = m_fMax;
				m_bPlaying = false;
				m_delegate(1f, Ani.EndShow);
				return;
			}
			m_delegate(Value, Ani.Showing);
		}
		else
		{
			m_fCur -= dt;
			if (m_fCur <= 0f)
			{
				m_fCur = 0f;
				m_bPlaying = false;
				m_delegate(0f, Ani.EndHide);
				return;
			}
			m_delegate(Value, Ani.Hiding);
		}
	}
}
