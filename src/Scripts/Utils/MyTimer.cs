////////////////////////////////////////////////////////////////
//! @brief My Timer
//! 타이머 동작방식: 등록하면 타이머가 계속 작동을 한다. 
//! 반복시키고자 하면. 계속 Start하기. Stop하기.
//! @note 대신, 타이머 들을 야무지게 .. 관리해주는 매니저만들었다
//! MyTimerManager
////////////////////////////////////////////////////////////////

using UnityEngine;

public class MyTimer
{
    public delegate void DelegateTimeOver();
 
    public bool m_bStop = false;
    public int m_iIdx = 0;
    public string m_strTimerID = string.Empty;
    public float m_fTimer = 0f;
    private float m_fElapsedTime = 0f;
    public DelegateTimeOver m_delTimeOver;
   
    public void Update()
    {
        // A zero duration means the timer never counts and never fires.
        if (m_fTimer == 0 || m_bStop == true)
        {
            return;
        }

        // Timer 체크 전이라면.. 계속 시간을 더해나간다.
        if (m_fElapsedTime < m_fTimer)
        {
            m_fElapsedTime += Time.deltaTime;
        }
        // Timer를 체크하고.. 실행
        else
        {
            if (m_delTimeOver != null)
            {
                m_delTimeOver();
            }
        }
    }

    public void Start() {
        m_bStop = false;
    }
    public void Stop() {
        m_bStop = true;
    }
    /// <summary>
    /// Reset also restarts a stopped timer.
    /// </summary>
    public void Reset() {
        m_fElapsedTime = 0f;
        m_bStop = false;
    }
}
