/*
 * Shows a cover sprite that waits a frame and then 0.2 s, fades m_bg's alpha to zero over 20
 * frames, and destroys itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PopupAppPauseCamera : MonoBehaviour
{
	public SpriteRoot	m_bg;
	IEnumerator Start()
	{
		yield return null;	// wait nextframe for destroy immediate of prev node

		TimeHolder	timer = new TimeHolder(0.2f);	// after 0.2 seconds
		do
		{
			timer.Update();
			yield return null;
		} while(timer.IsLive);

		Color	color = m_bg.Color;
		for(int i=0;i<20;i++)
		{
			// Alpha steps by 0.05 per frame: 0.95 on the first frame and 0 on the twentieth.
			float	rate = (i+1) / 20.0f;

			color.a = 1.0f - rate;
			m_bg.Color = color;
			yield return null;					
		}

		GameObject.Destroy(gameObject, 0.1f);
	}

	public static void	Show()
	{
		UnityEngine.Object prefab = Resources.Load("UI/PopupPanel/PopupAppPauseCamera");
		GameObject.Instantiate(prefab);
	}
}
