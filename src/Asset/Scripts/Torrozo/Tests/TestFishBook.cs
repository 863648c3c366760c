/*
 * A test harness. On start it immediately destroys every object listed in the inspector array.
 * OnGUI then draws a column of buttons that open the fish-book popup or jump between scenes, until
 * "Hide gui" turns them off for good.
 */
using UnityEngine;

public class TestFishBook : MonoBehaviour
{
	public	GameObject[]	m_arrObjDestroy;

	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < m_arrObjDestroy.Length; ++i)
		{
			DestroyImmediate(m_arrObjDestroy[i]);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Once it is false, OnGUI draws nothing for the rest of this component's life.
	/// </summary>
	bool	b	= true;
	void OnGUI()
	{
		if(!b)
			return;

		int i = 0;
		int h = 50;

		// The post-increment stacks the buttons: the first at y 0, the second at 50, the third at
		// 100, and so on.
		if(GUI.Button(new Rect(0, h * i++, 100, h),"InitForTest"))
		{
		}

		if(GUI.Button(new Rect(0, h * i++, 100, h),"Show"))
		{
			PopupFishBookCamera	fishBookCamera = PopupFishBookCamera.Instantiate() as PopupFishBookCamera;
			// Assigns an empty hide callback, so hiding the popup triggers nothing further.
			fishBookCamera.m_delegateHide = delegate(PopupFishBookCamera p) {};
			fishBookCamera.Show();
		}
		
		if(GUI.Button(new Rect(0, h * i++, 100, h),"GoMain"))
		{
			UnityScene.GoMain();
		}
		
		if(GUI.Button(new Rect(0, h * i++, 100, h),"GoWorldMap"))
		{
			UnityScene.GoWorld();
		}
		
		if(GUI.Button(new Rect(0, h * i++, 100, h),"GoInGame"))
		{
			UnityScene.GoGame();
		}
		
		if(GUI.Button(new Rect(0, h * i++, 100, h),"Hide gui"))
		{
			b = false;
		}
	}
}
