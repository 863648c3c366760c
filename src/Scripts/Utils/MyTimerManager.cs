////////////////////////////////////////////////////////////////
//! @brief My Timer Manager
////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A lazily created single instance that holds named timers. ID lookups ignore case, and the first
/// match in list order wins. The owner must call Update each frame to tick the timers and carry out
/// queued releases.
/// </summary>
public class MyTimerManager 
{
    //! (SingleTon) Instance
    static MyTimerManager s_Instance = null;
    public static MyTimerManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new MyTimerManager();
            }
            return s_Instance;
        }
    }

    public delegate void DelegateRemoveTimerAfter();

    /// <summary>
    /// Cleared while a create, start, stop, reset or release call runs, and set again when it ends.
    /// Update does nothing while it is false, which includes every frame before the first such call
    /// has run.
    /// </summary>
    private bool m_bSafeState = false;
    private List<MyTimer> m_listTimer = new List<MyTimer>();
    private Dictionary<MyTimer, DelegateRemoveTimerAfter> m_dicRemoveTimer = new Dictionary<MyTimer, DelegateRemoveTimerAfter>();

    //! Timer Create
    public void CreateTimer(string strTimerID, float fTimer, MyTimer.DelegateTimeOver delTimeOver)
    {
        m_bSafeState = false;
        
        // 만들기전에 동일한이름 Start여부확인.

        foreach (MyTimer Timer in m_listTimer)
        {
            // An existing ID in any case is only restarted; its duration, callback and elapsed
            // time stay unchanged. For example, CreateTimer("A",3,f) followed by
            // CreateTimer("a",5,g) keeps the 3-second timer that calls f.
            if (string.Compare(Timer.m_strTimerID, strTimerID, true) == 0)
            {
                Timer.Start();
                m_bSafeState = true;
                return;
            }
        }

        // 만든다.
        MyTimer NewTimer = new MyTimer();
        NewTimer.m_iIdx = m_listTimer.Count;
        NewTimer.m_strTimerID = strTimerID;
        NewTimer.m_fTimer = fTimer;
        NewTimer.m_delTimeOver = delTimeOver;

        m_listTimer.Add(NewTimer);

        m_bSafeState = true;
    }

    //! 타이머 Start
    public void StartTimer(string strTimerID)
    {
        m_bSafeState = false;
        foreach (MyTimer n in m_listTimer)
        {
            if (string.Compare(n.m_strTimerID, strTimerID, true) == 0)
            {
                n.Start();
                break;
            }
        }
        m_bSafeState = true;
    }
    //! 타이머 Stop
    public void StopTimer(string strTimerID)
    {
        m_bSafeState = false;
        foreach (MyTimer n in m_listTimer)
        {
            if (string.Compare(n.m_strTimerID, strTimerID, true) == 0)
            {
                n.Stop();
                break;
            }
        }
        m_bSafeState = true;
    }
    //! 타이머 Reset
    public void ResetTimer(string strTimerID)
    {
        m_bSafeState = false;
        foreach (MyTimer n in m_listTimer)
        {
            if (string.Compare(n.m_strTimerID, strTimerID, true) == 0)
            {
                if (D.L) Debug.LogWarning("ResetTimer id : " + strTimerID);
                // Reset zeroes the elapsed time and unstops the timer, so it counts its full
                // duration again. Without a reset or stop, a timer past its duration calls its
                // callback on every Update.
                n.Reset();
                break;
            }
        }
        m_bSafeState = true;
    }
    //! 타이머창 받아와서. 삭제시킵니다.
    public void ReleaseTimer(string strTimerID, DelegateRemoveTimerAfter delRemoveAfter)
    {
        m_bSafeState = false;
        foreach (MyTimer Timer in m_listTimer)
        {
            if (string.Compare(Timer.m_strTimerID, strTimerID, true) == 0)
            {
                if (D.L) Debug.LogWarning("Remove : " + strTimerID);
                // The release is only queued: the timer is still ticked during the next Update,
                // then removed, and then its after-release callback runs. Releasing the same timer
                // twice before that Update makes Dictionary.Add throw.
                m_dicRemoveTimer.Add(Timer, delRemoveAfter);
                break;
            }
        }
        m_bSafeState = true;
    }

    public void Update()
    {
        if (m_bSafeState == false)
            return;

        if (m_listTimer == null || m_listTimer.Count <= 0)
            return;
        
        // TImer 갱신
        foreach(MyTimer Timer in m_listTimer)
        {
            Timer.Update();
        }

        // Remove Timer작업
        foreach (MyTimer n in m_dicRemoveTimer.Keys)
        {
            m_listTimer.Remove(n);
            m_dicRemoveTimer[n]();
        }
        m_dicRemoveTimer.Clear();
    }
}
