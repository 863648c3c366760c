using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 파이팅 메시지에서 스턴 게이지로 날아가는 반짝임. 메시지마다 하나씩, 날아가 도착하면 사라진다.
/// </summary>
public class TwinkleObject : MonoBehaviour
{
	public const float fFlyTime = 0.8f;
	public const int iMaxTwinkle = 8;

	public class Twinkle
	{
		public FIGHTING_MSG m_eMsg;
		public float m_fTime;
		public Vector3 m_vPos;
	}

	private List<Twinkle> m_listTwinkle = new List<Twinkle>();
	private Vector3 m_vStart = new Vector3(0f, 20f, 0f);
	private Vector3 m_vTarget = new Vector3(-40f, -50f, 0f);

	public void Init()
	{
		m_listTwinkle.Clear();
	}

	public void StartTwinkleEffect(FIGHTING_MSG eMsg)
	{
		if (m_listTwinkle.Count >= iMaxTwinkle)
		{
			m_listTwinkle.RemoveAt(0);
		}

		Twinkle t = new Twinkle();
		t.m_eMsg = eMsg;
		t.m_fTime = 0f;
		t.m_vPos = m_vStart;
		m_listTwinkle.Add(t);
	}

	public void DisableTwinkleEffectAll()
	{
		m_listTwinkle.Clear();
	}

	void Update()
	{
		for (int i = m_listTwinkle.Count - 1; i >= 0; i--)
		{
			Twinkle t = m_listTwinkle[i];
			t.m_fTime += Time.deltaTime;
			t.m_vPos = Vector3.Lerp(m_vStart, m_vTarget, Mathf.Clamp01(t.m_fTime / fFlyTime));
			if (t.m_fTime >= fFlyTime)
			{
				m_listTwinkle.RemoveAt(i);
			}
		}
	}
}
