/*
 * Puts a "lang" button on screen. Clicking it logs a test info line and a test error line, then
 * asks the Android main-activity Java class for its language. The result is shown in brackets in a
 * label beside the button.
 */
using UnityEngine;

public class TestAndroidScene : MonoBehaviour
{
	
	string		m_text = string.Empty;
	
	void OnGUI()
	{
		int x = 0;
		int y = 0;
		if (GUI.Button(new Rect(10 + 110 * x, 10 + 60 * y, 100, 50), "lang"))
		{
			PluginInfo.LogInfo("info");
			PluginInfo.LogError("error");
			
			AndroidJavaClass mainActivity = new AndroidJavaClass (PluginInfo.MainActivity);
			string	str	= string.Empty;
			
			if(null != mainActivity)
			{
				// Calls the static Java method GetLanguage on the class named by
				// PluginInfo.MainActivity and takes back its string.
				str = mainActivity.CallStatic <string> ("GetLanguage");
			}
			else
			{
				str = "null";
			}
			
			
			m_text = "[ " + str + " ]";
		}
		
		x = 1;
		y = 0;
		GUI.Label(new Rect(10 + 110 * x, 10 + 60 * y, 100, 50), m_text);
		
	}
}
