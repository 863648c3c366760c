/*
 * Keeps a moving average of the last m_count Vector2 samples, 10 by default. Add updates a running
 * total and drops the oldest sample once the count is exceeded. Get divides the total by the
 * number of samples held.
 */
using System.Collections.Generic;
using UnityEngine;

public class SmoothVector2
{
	public SmoothVector2()
    {
		m_count = 10;
	}

	public SmoothVector2(int i)
    {
		m_count = i;
	}

	public void Add(Vector2 v)
    {
		m_total += v;
		m_history.Add(v);

		if( m_history.Count > m_count)
        {
			m_total -= m_history[0];
			m_history.RemoveAt(0);
		}
	}

	public Vector2 Get()
    {
		return m_total / m_history.Count;
	}

    public void Clear()
    {
        m_history.Clear();
        m_total = Vector2.zero;
    }
	
	private int m_count = 10;
	private Vector2 m_total = Vector2.zero;
	private List<Vector2> m_history = new List<Vector2>();
}
