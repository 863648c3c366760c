/*
 * Plays a timed animation for a bonus button: it fades in while easing from a start point to a mid
 * point, waits, flies to an end point, then fades out while its label rises, and finally destroys
 * its own GameObject. Show resets the sequence and places the mid point from a cur/max ratio.
 * Update advances one state each time the current state's duration runs out. Input on the button
 * jumps straight to the flight to the end.
 */
using UnityEngine;

public class BonusEarnObject : MonoBehaviour
{
    public UIButton m_button;


    public Vector3 m_posStart;
    public Vector3 m_posMid;
    public Vector3 m_posEnd;

    enum State
    {
        Idle,

        Wait,
        GotoMid,
        WaitMid,
        GotoEnd,
        Hide,

        Dead,
    }
    State m_state;

    float m_time;
    /// <summary>
    /// Seconds per state, indexed by the State value: Idle 1, Wait 0.2 (Show replaces it), GotoMid
    /// 0.2, WaitMid 3, GotoEnd 0.2 and Hide 0.4; Dead has no entry, which ends the sequence.
    /// </summary>
    float [] m_times = new float[] { 1, 0.2f, 0.2f, 3, 0.2f, 0.4f };

	// Use this for initialization
	void Start () {

        m_button.AddInputDelegate(this.InputDelegate);

        m_time = 0;
        m_state = State.Idle;
	}
	
	// Update is called once per frame
	void Update () {

        if (m_times.Length <= (int)m_state)
            return;
        m_time += Time.deltaTime;

        // Progress within the current state, clamped to 1 so the easing never overshoots on the
        // frame that passes the duration.
        float r = m_time / m_times[(int)m_state];
        if (1 < r)
            r = 1;

        UpdateState(r);

        if (m_times[(int)m_state] < m_time)
        {
            m_state += 1;
            m_time = 0;

            // Stepping past Hide reaches Dead, which lies beyond the table, so the object removes
            // itself.
            if (m_times.Length <= (int)m_state)
                GameObject.Destroy(this.gameObject);
        }
	}
    void InputDelegate(ref POINTER_INFO ptr)
    {
        if (D.L) Debug.Log("OnTouch");

        m_button.controlIsEnabled = false;
        m_time = 0;
        // Restarts the timer in GotoEnd, skipping any remaining Idle, Wait, GotoMid or WaitMid
        // time.
        m_state = State.GotoEnd;
    }

    void UpdateState(float r)
    {
        switch (m_state)
        {
            case State.Wait:
                break;
            case State.GotoMid:
                {
                    Color c = m_button.color;
                    c.a = r;
                    m_button.SetColor(c);

                    Vector3 v = m_posMid - m_posStart;
                    // Squaring r eases in: at r 0.5 the button has covered a quarter of the way.
                    this.transform.localPosition = m_posStart + v * (r * r);
                }
                break;
            case State.WaitMid:
                break;
            case State.GotoEnd:
                {
                    Vector3 v = m_posEnd - m_posMid;
                    // Cubic ease: at r 0.5 the button has covered only an eighth of the way to the
                    // end.
                    this.transform.localPosition = m_posMid + v * (r * r * r);
                }
                break;
            case State.Hide:
                {
                   Color c = m_button.color;
                    c.a = 1 - (r*r);
                    m_button.SetColor(c);
                    m_button.spriteText.SetColor(c);

                    Vector3 v = Vector2.zero;
                    v.y = 10 * r;
                    m_button.spriteText.transform.localPosition = v;
                }
                break;
        }
    }

    public void Show(int cur, int max)
    {
        float r = ((float)cur / (float)max);
        // Wait lasts cur/max seconds, so cur 1 and max 4 give 0.25 s.
        m_times[1] = r * 1;

        m_time = 0;
        m_state = State.Idle;

        Color c = new Color(1, 1, 1, 0);
        m_button.SetColor(c);
        m_button.spriteText.SetColor(c);

 
        float distance = (Vector3.Distance(m_posEnd, m_posStart) * 0.2f);
        Vector3 dirMid = new Vector3(0, 1, 0);
        // Rotating up by 180r-90 degrees about z fans the mid point from the right (r 0) through
        // straight up (r 0.5) to the left (r 1), at a fifth of the start-to-end distance.
        dirMid = (Quaternion.Euler(0,0,180 * r - 90)) * dirMid;
        m_posMid = m_posStart + dirMid * distance;

        this.transform.localPosition = m_posStart;
    }
}
