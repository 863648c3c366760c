/*
 * Keeps the game's option settings in static fields, exposed through read-only properties and
 * changed through the Change methods. Some of those methods also pass the new value to the sound
 * manager, the push plugin or localization. LoadOptionData reads option.txt from the persistent
 * data path, one value per line. If that file is absent, it picks the language from the plugin's
 * locale code instead. Either way it then re-applies the values through the Change methods.
 * SaveOptionData writes the same fields in the same line order that LoadOptionData reads them.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class OptionInfo
{
	static public bool				m_bBGM = true;
	static int				m_iVolumeBGM = 100;
	static public bool				m_bSFX = true;
	static int				m_iVolumeSFX = 100;
	static bool				m_bDeviceVib = true;
	static bool				m_bUseDeviceAccelation = false;
	static bool				m_bDevicePush = false;
	static int				m_bFeedFacebook = -1;
	static int				m_iIngameGuide;
	static bool				m_bScreenEffect = true;
	static LANGUAGE_OPTION	m_eLanguage = LANGUAGE_OPTION.KOREAN;

	static public int nVolumeBGM{ get{ return m_iVolumeBGM; } }
	static public int nVolumeSFX { get { return m_iVolumeSFX; } }
	static public bool bDeviceVib { get { return m_bDeviceVib; } }
	static public bool bUseDeviceAccelation { get { return m_bUseDeviceAccelation; } }
	static public bool bUseDevicePush { get { return m_bDevicePush; } }
	static public int bFeedFacebook { get{ return m_bFeedFacebook;} }
	static public int i_IngameGuide { get { return m_iIngameGuide; } }
	static public bool bScreenEffect { get{return m_bScreenEffect;}}
	static public LANGUAGE_OPTION eLanguage { get { return m_eLanguage; } }


	/// <summary>
	/// Mutes or unmutes the music without touching m_iVolumeBGM, so switching back on restores the
	/// stored level (for example 70) instead of a default.
	/// </summary>
	static public void ChangeVolumeBGMState( bool isOn )
	{
		m_bBGM = isOn;
		
		if ( m_bBGM )
		{
			SoundManager.Instance.ChangeVolumeBGM( m_iVolumeBGM );
		}
		else
		{	
			SoundManager.Instance.ChangeVolumeBGM( 0 );	
		}
	}

	
	static public void ChangeVolumeSFXState( bool isOn )
	{
		m_bSFX = isOn;
		
		if ( m_bSFX )
		{
			SoundManager.Instance.ChangeVolumeSFX( m_iVolumeSFX );			
		}
		else
		{	
			SoundManager.Instance.ChangeVolumeSFX( 0 );	
		}
	}

	
	/// <summary>
	/// The level is stored even while music is off but sent to SoundManager only when it is on.
	/// Setting 40 while off sends nothing, and a later ChangeVolumeBGMState(true) sends 40.
	/// </summary>
	static public void ChangeVolumeBGM( int nVol )
	{
		m_iVolumeBGM = nVol;
		
		if ( m_bBGM )
		{
			SoundManager.Instance.ChangeVolumeBGM( nVol );
		}
	}

	
	/// <summary>
	/// Same rule as ChangeVolumeBGM: the level is always stored but forwarded only while m_bSFX is
	/// on.
	/// </summary>
	static public void ChangeVolumeSFX( int nVol )
	{
		m_iVolumeSFX = nVol;
		
		if ( m_bSFX )
		{
			SoundManager.Instance.ChangeVolumeSFX( nVol );
		}
	}


	static public void ChangeDeviceVib( bool bVib )
	{
		m_bDeviceVib = bVib;
	}

	static public void ChangeDeviceAccel( bool bAccel )
	{
		m_bUseDeviceAccelation = bAccel;
	}
	

	static public void ChangeDevicePush( bool bPush )
	{
		m_bDevicePush = bPush;
		// The push plugin takes the flag as an integer, 1 for on and 0 for off.
		PluginManager.Instance.Push.setPush(m_bDevicePush ? 1 : 0 );
	}

	static public void ChangeUseFacebookFeed( int bUpload )
	{
		m_bFeedFacebook = bUpload;
	}

	static public void ChangeScreenEffect( bool bEffect )
	{
		m_bScreenEffect = bEffect;
	}

	static public void ChangeLanguage( LANGUAGE_OPTION eLanguage )
	{
		m_eLanguage = eLanguage;
		Localization.SetLocale( m_eLanguage );
	}

    static public void ChangeIngameGuideCnt(int ingameCnt)
    {
        m_iIngameGuide = ingameCnt;
    }


	static public void LoadOptionData()
	{
		string fullpath = Application.persistentDataPath + "/" + "option.txt";
		try
		{
			bool bInit = File.Exists( fullpath );
			if(bInit == true)
			{
				FileStream FileStreamObj;
				
				FileStreamObj = new FileStream(fullpath,FileMode.Open,FileAccess.Read,FileShare.Read);
				StreamReader SR =new StreamReader(FileStreamObj,Encoding.Default);
				
				SR.BaseStream.Seek(0, SeekOrigin.Begin);
				string readString = string.Empty;
				readString = SR.ReadLine();

				// TryParse sets its out value to false or 0 when parsing fails. This includes the
				// null that ReadLine returns past the end of the file, so a file with fewer lines
				// leaves later fields false or 0 rather than their initial values.
				bool.TryParse( readString, out m_bBGM );
				
				readString = SR.ReadLine();
				int.TryParse( readString, out m_iVolumeBGM );
				readString = SR.ReadLine();
				bool.TryParse( readString, out m_bSFX );
				readString = SR.ReadLine();
				int.TryParse( readString, out m_iVolumeSFX );
				readString = SR.ReadLine();
				bool.TryParse( readString, out m_bDeviceVib );

				readString = SR.ReadLine();
				bool.TryParse( readString, out m_bUseDeviceAccelation );

				readString = SR.ReadLine();
				int.TryParse( readString, out m_bFeedFacebook );

				readString = SR.ReadLine();
				bool.TryParse( readString, out m_bScreenEffect );

				readString = SR.ReadLine();
				int.TryParse( readString, out m_iIngameGuide );

				readString = SR.ReadLine();
				// The language is stored as its integer enum value, as written by SaveOptionData,
				// and is cast straight back to LANGUAGE_OPTION.
				int idx = 0;
				int.TryParse( readString, out idx );
				m_eLanguage = (LANGUAGE_OPTION)idx;

				readString = SR.ReadLine();
				bool.TryParse( readString, out m_bDevicePush );

				SR.Close();
				if(D.L)
				{
					Debug.Log("Load Option Data Success.");
				}
			}
			else
			{
				if(D.L)
				{
					Debug.Log("device Language = " + Application.systemLanguage.ToString());
				}

				// With no saved file, only the language is chosen here; every other field keeps
				// its initial value. The plugin code is lowercased, both "zh" and "zh-hant" map to
				// traditional Chinese, and any unlisted code falls back to English.
				string lang = PluginInfo.GetLanguage();

				if(D.L)
				{
					Debug.Log("PluginInfo.GetLanguage() = " + lang);
				}

				lang = lang.ToLower();

				switch(lang)
				{
				case "ko" :
					m_eLanguage = LANGUAGE_OPTION.KOREAN;
					break;
				case "fr" :
					m_eLanguage = LANGUAGE_OPTION.FRENCH;
					break;
				case "de" :
					m_eLanguage = LANGUAGE_OPTION.GERMANY;
					break;
				case "es" :
					m_eLanguage = LANGUAGE_OPTION.SPANISH;
					break;
				case "ja" :
					m_eLanguage = LANGUAGE_OPTION.JAPANESE;
					break;
				case "zh-hans" :
					m_eLanguage = LANGUAGE_OPTION.CHINESE_S;
					break;
				case "zh-hant" :
					m_eLanguage = LANGUAGE_OPTION.CHINESE_T;
					break;
				case "zh" :
					m_eLanguage = LANGUAGE_OPTION.CHINESE_T;
					break;
				default :
					m_eLanguage = LANGUAGE_OPTION.ENGLISH;
					break;
				}
			}
		}
		catch (Exception e) 
		{
			// Errors are only logged. Fields keep whatever was parsed before the failure, and the
			// re-apply steps below still run.
			if(D.L)
			{
				Debug.LogError("LoadOptionData Exception : " + e.Message);
			}
		}

		// Volumes are stored first, then the state calls decide what SoundManager hears. With BGM
		// off and volume 80, ChangeVolumeBGM skips SoundManager, and ChangeVolumeBGMState then
		// sends 0 while 80 stays stored.
		ChangeVolumeBGM( m_iVolumeBGM );
		ChangeVolumeSFX( m_iVolumeSFX );
		ChangeVolumeBGMState( m_bBGM );
		ChangeVolumeSFXState( m_bSFX );
		ChangeDeviceVib( m_bDeviceVib );
		ChangeDeviceAccel( m_bUseDeviceAccelation );
		ChangeUseFacebookFeed( m_bFeedFacebook );
		ChangeLanguage(m_eLanguage);
		ChangeScreenEffect( true );
		ChangeIngameGuideCnt( m_iIngameGuide );
	}

	static public void SaveOptionData()
	{
		string fullpath = Application.persistentDataPath + "/" + "option.txt";

		try
		{
			FileStream FileStreamObj;
			
			// FileMode.Create truncates any existing file, so each save replaces the whole file.
			FileStreamObj = new FileStream(fullpath,FileMode.Create,FileAccess.Write);	
			StreamWriter SW = new StreamWriter(FileStreamObj,Encoding.Default);	
			
			SW.BaseStream.Seek(0, SeekOrigin.Begin);

			// The line order must match LoadOptionData exactly. Booleans are written as "True" or
			// "False", which bool.TryParse accepts.
			SW.WriteLine( m_bBGM.ToString() );
			SW.WriteLine( m_iVolumeBGM.ToString() );
			SW.WriteLine( m_bSFX.ToString() );
			SW.WriteLine( m_iVolumeSFX.ToString() );
			SW.WriteLine( m_bDeviceVib.ToString() );
			SW.WriteLine( m_bUseDeviceAccelation.ToString() );
			SW.WriteLine( m_bFeedFacebook.ToString() );
			SW.WriteLine( m_bScreenEffect.ToString() );
            SW.WriteLine( m_iIngameGuide.ToString() );
			// The enum is written as its integer value, so LoadOptionData can parse it with
			// int.TryParse and cast it back.
			SW.WriteLine( ((int)m_eLanguage).ToString() );
			SW.WriteLine( m_bDevicePush.ToString() );

			SW.Close();
			if(D.L)
			{
				Debug.Log("Save Option Data Success.");
			}
		}
		catch (Exception e) 
		{	
			if(D.L)
			{
				Debug.LogError("SaveOptionData Exception : " + e.Message);
			}
		}
	}
}
