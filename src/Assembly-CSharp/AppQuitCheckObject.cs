/*
 * Keeps one helper object that responds to app pause, resume, quit and destroy by updating or
 * resetting local pushes and saving user and option data, and that polls live service info every
 * ten seconds. On creates it once from a prefab. OnDestroy clears the static reference so that On
 * can create it again.
 */
using UnityEngine;
using System;

public class AppQuitCheckObject : MonoBehaviour
{
	private static AppQuitCheckObject s_instance;
	private bool send_check;

	private DateTime m_last = DateTime.Now;

	public static void On()
	{
		// Returns early if an instance exists, so repeated calls create only one object.
		if( null != s_instance )
		{
			return;
		}
		UnityEngine.Object resource = Resources.Load( "Etc/AppQuitCheckObject" );
		GameObject gameObject = Instantiate( resource ) as GameObject;
		gameObject.name = "@AppQuitCheckObject";
		
		s_instance = gameObject.GetComponent<AppQuitCheckObject>();
		
		PluginManager.Instance.ResetFullEnergyLocalPush();
		PluginManager.Instance.ResetContestLocalPush();
	}

	void OnApplicationPause(bool isPause)
	{
		if( isPause )
		{
			//앱을 중지 시킬 때
			PluginManager.Instance.UpdateFullEnergyLocalPush();
			PluginManager.Instance.UpdateContestLocalPush();
		}
		else
		{
			//앱을 다시 시작시킬 때
			PluginManager.Instance.ResetFullEnergyLocalPush();
			PluginManager.Instance.ResetContestLocalPush();
		}

		if(!isPause && UserInfo.LastLoginRes != null)
		{
			if(UserInfo.IsSave)
			{
				UserInfo.SaveNow();
			}
			
			// send_check is cleared only in the response callback, so resuming again before a
			// reply sends no second request.
			if(!send_check)
			{
				send_check = true;
				FishingReqCheck req = new FishingReqCheck();
				PhpManager.Instance.SendRequest( req, delegate (FishingResCheck res) {
					send_check = false;
				});
			}
		}
	}
    
    void OnApplicationQuit()
    { 
      	if(UserInfo.HubID != null)
       	{    
	    	if(D.L)	Debug.Log( "AppQuitCheckObject: OnApplicationQuit" );

	       	UserInfo.SaveNow();   
		}
		
        if( PluginManager.Instance.InAppPlugIn == null )
        {
        }
        else if( PluginManager.Instance.InAppItemLoaded == true )
        {
			if( D.L )	Debug.Log( "inapp store end" );
			
            PluginManager.Instance.InAppPlugIn.iapStoreEnd();
        }

		// Only the full-energy push is updated on quit, not the contest push.
		PluginManager.Instance.UpdateFullEnergyLocalPush();
		
		// 옵션정보 최종 저장
		OptionInfo.SaveOptionData();
	}	
	
	void OnDestroy()
	{
		s_instance = null;
		
		if(UserInfo.HubID != null)
       	{    
	    	if(D.L)	Debug.Log( "AppQuitCheckObject: OnDestory" );

       		if(UserInfo.IsSave)
       		{
	       		UserInfo.SaveNow();   
       		}
		}
		
		// 옵션정보 최종 저장
		OptionInfo.SaveOptionData();
		PopupCameraManager.CheckStack();
		LiveServiceInfo.Swap();
    }

	float m_delta=0;
	void Update()
	{
		m_delta += Time.deltaTime;
		// The counter is zeroed, not reduced, so requests go out slightly more than ten seconds
		// apart.
		if( m_delta > 10 )
		{
			m_delta = 0;
			LiveServiceInfo.Request();
		}
	}
    
}
