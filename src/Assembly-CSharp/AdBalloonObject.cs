/*
 * Flies a textured advertising balloon across the scene from one side to the other at intervals.
 * Start runs Init, which picks the wait time and a first side, then a coroutine loads the texture
 * from a local cache or from the network. Update counts time only once a texture is set, then
 * calls Play, which starts a flight only during the day states of the in-game cycle. UpdateMove
 * carries the balloon until it leaves the x range, and the wait then starts again.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class AdBalloonObject : MonoBehaviour
{
	bool m_bPlay;
	float m_fShowTime;
	float m_fAccumTime;
	float m_fSpeed;
	Vector3 m_vStartPos;
	Vector3 m_vEndPos;
	Vector3 m_vTargetDir;
	Transform m_tmAdBalloon;
	public GameObject m_objAdBalloon;
	public GameObject m_objAdBalloonMesh;
	Material m_mtrlAdBalloon;
	Texture m_tex;
	
	bool m_bFirst = true;
	
	
	// Use this for initialization
	void Start () 
	{
	    Init();
		
		StartCoroutine( DownloadAfter() );
	}
	
	IEnumerator DownloadAfter()
	{
		// m_bFirst makes the load run at most once per instance.
		if( m_bFirst == false )
			yield break;
		
		m_bFirst = false;
		
		if( D.L )	Debug.LogError( PhpManager.ADBLOON_URL );
		
		string file_url  = "file:///" + Application.temporaryCachePath + "/run/" + PhpManager.ADBLOON_FILE;
		string file_path =              Application.temporaryCachePath + "/run/" + PhpManager.ADBLOON_FILE;

		// The cached file is tried first; the network URL is used only if that load errors or
		// yields no texture.
		WWW  web = new WWW( file_url );
		yield return web;

		if( web.error == null && web.texture != null )
		{
			if( D.L )	Debug.LogError( "AdBalloonObject file load success" );
			SetTexutre( web.texture );
			yield break;
		}
		
        web = new WWW( PhpManager.ADBLOON_URL );
        yield return web;
		
		if( web.error != null )
		{
			if( D.L )	Debug.LogError( "AdBalloonObject download fail: " + web.error );
			// Without a texture m_tex stays null, so Update never starts a flight; the object is
			// only moved to the GameUI layer.
			gameObject.layer = (int)Layer.GameUI;
			yield break;
		}
		
		if( web.texture == null )
		{
			if( D.L )	Debug.LogError( "AdBalloonObject download fail: texture is null" );
			gameObject.layer = (int)Layer.GameUI;
			yield break;			
		}
		
		SetTexutre( web.texture );
		// The downloaded bytes are written to the same cache path that the file branch above reads
		// on a later run.
		File.WriteAllBytes( file_path, web.bytes );

		if( D.L )	Debug.LogError( "AdBalloonObject download success" );
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_bPlay )
		{
			UpdateMove();
		}
		else
		{
			// No flight is scheduled until a texture has been set.
			if( m_tex == null )
				return;
			
			m_fAccumTime +=  Time.deltaTime;
			if( m_fAccumTime > m_fShowTime )
			{
				Play();
			}
		}
	}
	
	public void Init()
	{
		m_bPlay 			= false;
		m_fAccumTime 		= 0f;
		// The wait of 180 to 300 seconds is chosen only here, so every later wait reuses this
		// value.
		m_fShowTime			= GetShowTime();
		
		m_tmAdBalloon 		= m_objAdBalloon.transform;
		m_tmAdBalloon.position = Vector3.zero;
		m_vStartPos.x		= GetRandomPositionX();
		// Play takes this end x as the next start x, so the first flight starts opposite the
		// random pick: start 10 gives end -10, and the balloon flies from -10 toward 10.
		m_vEndPos.x			= -1f * m_vStartPos.x;
		
		m_mtrlAdBalloon		= m_objAdBalloonMesh.renderer.material;
	}
	
	
	void SetTexutre( Texture tex )
	{
		m_tex = tex;
		m_mtrlAdBalloon.SetTexture("_MainTex", tex);
	}
	
	void Play()
	{
		InGameProc inGame = Singleton<InGameProc>.Instance;
		
		DAY_NIGHT_CYCLE cycle = inGame.m_DayNightCycle.GetDayNightState();
		switch( cycle )
		{
		case DAY_NIGHT_CYCLE.StartDayTime:
		case DAY_NIGHT_CYCLE.DayTime:
			break;
		
		default:
			// Outside the day states the timer restarts, so a full show time passes before the
			// next check.
			m_bPlay       = false;
			m_fAccumTime  = 0f;
			return;
		}		
		
		m_bPlay       = true;
		m_fAccumTime  = 0f;
		
		// Each flight starts where the last one ended and ends on the mirrored side, so the
		// direction alternates.
		m_vStartPos.x = m_vEndPos.x;
		m_vStartPos.y = GetRandomPositionY();
		m_vStartPos.z = GetRandomPositionZ();
		
		m_vEndPos.x	  = -1f * m_vStartPos.x;
		m_vEndPos.y	  = GetRandomPositionY();
		m_vEndPos.z	  = GetRandomPositionZ();
		
		m_fSpeed      = GetRandomeSpeed();
		
		m_tmAdBalloon.position 		= m_vStartPos;
		m_tmAdBalloon.LookAt( m_vEndPos );
		
		m_vTargetDir  = m_vEndPos - m_vStartPos;
		m_vTargetDir.Normalize();
	}
	
	void UpdateMove()
	{
		Vector3 vPosition = m_tmAdBalloon.localPosition;
		// A flight ends once local x leaves -11..11; the position is zeroed and Update resumes
		// counting toward the next flight.
		if( vPosition.x < -11.0f || vPosition.x > 11.0f )
		{
			m_bPlay                    = false;
			m_tmAdBalloon.localPosition = Vector3.zero;
			return;
		}
		
		m_tmAdBalloon.localPosition += ( m_vTargetDir * Time.deltaTime * m_fSpeed );
	
		
		InGameProc inGame = Singleton<InGameProc>.Instance;
		Transform  tmMainLight = inGame.m_tmMainLight;
		if( tmMainLight )
		{
			// The balloon's tint is set to the main light's color every frame while it flies.
			m_mtrlAdBalloon.SetColor( "_Color", tmMainLight.light.color );
		}
	} 
	
	float GetShowTime()
	{
		return UnityEngine.Random.Range( 180.0f, 300.0f );
	}
	
	float GetRandomeSpeed()
	{
		return UnityEngine.Random.Range( 0.15f, 0.18f );
	}
	
	float GetRandomPositionX()
	{
		int iSide = UnityEngine.Random.Range( 0, 2 );
		if( iSide == 0 )
		{
			return 10f;
		}
		
		return -10f;
	}
	
	float GetRandomPositionY()
	{
		return UnityEngine.Random.Range( 1.8f, 2.5f );
	}
	
	float GetRandomPositionZ()
	{
		return UnityEngine.Random.Range( 11f, 11.5f );
	}
}
