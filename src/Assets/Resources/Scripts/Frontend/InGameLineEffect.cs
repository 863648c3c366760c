/*
 * Shows four corner sprites for a timed effect. Start hides them, and PlayLineEffect shows them
 * and starts animation 0 on each. A coroutine hides them again after the given duration.
 */
using System.Collections;
using UnityEngine;

public class InGameLineEffect : MonoBehaviour
{
	public PackedSprite m_spriteTopLeft;
	public PackedSprite m_spriteTopRight;
	public PackedSprite m_spriteBottomLeft;
	public PackedSprite m_spriteBottomRight;


	// Use this for initialization
	void Start()
	{
		Init();
	}

	// Update is called once per frame
	void Update()
	{
	}

	void Init()
	{
		m_spriteTopLeft.Hide(true);
		m_spriteTopRight.Hide(true);
		m_spriteBottomLeft.Hide(true);
		m_spriteBottomRight.Hide(true);
	}

	public void PlayLineEffect(float fDuration)
	{		
		m_spriteTopLeft.Hide(false);
		m_spriteTopRight.Hide(false);
		m_spriteBottomLeft.Hide(false);
		m_spriteBottomRight.Hide(false);

		m_spriteTopLeft.PlayAnim(0);
		m_spriteTopRight.PlayAnim(0);
		m_spriteBottomLeft.PlayAnim(0);
		m_spriteBottomRight.PlayAnim(0);

		// fDuration is measured in scaled game seconds, since WaitForSeconds follows
		// Time.timeScale. Each call starts its own timer.
		StartCoroutine(StopLineEffect(fDuration));
	}
	
	IEnumerator StopLineEffect(float fDuration)
	{
		yield return new WaitForSeconds(fDuration);

		m_spriteTopLeft.Hide(true);
		m_spriteTopRight.Hide(true);
		m_spriteBottomLeft.Hide(true);
		m_spriteBottomRight.Hide(true);
	}
}
