/*
 * A segment from a to b with unit normal N, made by rotating the normalized direction 90 degrees
 * counterclockwise; direction (1,0) gives N (0,1).
 */
using UnityEngine;

public class Wall 
{
	public Wall(Vector2 a, Vector2 b)
	{
		m_a = a;
		m_b = b;


		m_n = UtilAI.Normalize(b - a);
		float t = m_n.x;
		m_n.x = -m_n.y;
		m_n.y = t;
	}

	public Vector2 A
	{
		get{ return m_a; }
	}
	public Vector2 B
	{
		get{ return m_b; }
	}

	public Vector2 N
	{
		get{ return m_n; }
	}
	
	public void DebugDraw()
	{
		Debug.DrawLine(m_a, m_b);
		Vector2 c = m_a + (m_b-m_a)/2.0f;


		Debug.DrawLine(c, c+m_n);
	}
	
	Vector2 m_a;
	Vector2 m_b;
	Vector2 m_n;
}
