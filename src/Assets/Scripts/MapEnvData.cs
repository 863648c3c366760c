using UnityEngine;



public class MapEnvData
{
	// Fish 위치 가로 영역값
	public const float	fFishPosMaxX		= 3.9f;
	
	// 카메라 가로 회전 영역 수치
	public const float fCamHorzMaxCW		= 5.007409f;		// 시계 방향
	public const float fHorzMaxPosX			= 0.655578f;

	/// <summary>
	/// 360 - 355.0197 = 4.9803, so the camera swings about five degrees to either side of forward.
	/// </summary>
	public const float fCamHorzMaxCCW		= 355.0197f;	// 반시계 방향
	public const float fHorzMinPosX			= -1.179421f;

	public const float fFOV					= 60.0f;			// 기본
	public const float fZoomFOV				= 27.0f;			// 줌
    public const float fInGameZoomFOV       = 37.0f;            // 인게임에서 사용되는 줌
    public const float fCastZoomFOV         = 40.0f;            // 캐스팅에서 사용되는 줌
    public const float fLandingZoomFOV      = 40.0f;            // 어종 소개에서 사용되는 줌
    public const float fIntroZoomFOV        = 15.0f;            // Intro FOV

	// 지도 카메라 거리 값
	public const float fMapMinDist		= 5.0f;
	public const float fMapMaxDist		= 10.5f;

	public const float fStrugglingDist	= 9.0f;
	public const float fLandingDist		= 4.5f;

	public static readonly string[] strMap = new string[] {"feb_scene003"};
	public static readonly string[] strBoat = new string[] {"feb_sky003_boat"};

	//Cam 초기값
	public static readonly Vector3 vMainCamInitRot = new Vector3(30.0f, 0.0f, 0.0f);
	public static readonly Vector3 vMainCamInitPos = new Vector3(0.0f, 4.0f, 0.0f);

	// Cam First Fishing 연출값
	public static readonly Vector3 vMainCamLandingRot 	= new Vector3(81.328f, 0.0f, 0.0f);
	public static readonly Vector3 vMainCamLandingPos 	= new Vector3(0.0f, 4.152f, 5.716f);

	// Fish 초기값
	public static readonly Vector3 vFishDefaultPos 		= new Vector3(0.0f, -3.0f, 10.0f);

	// 어종 소개에서 사용되는 LandingLight
	public static readonly float 	fLandingLightIntensity 	= 7.0f;
	public static readonly float 	fLandingLightRange 		= 3.5f;

	// 다이렉셔널 라이트 포지션
	public static readonly Vector3 vLightPos 	= new Vector3(2.0f, 3.76f, -0.93f);
	public static readonly Vector3 vLightRot 	= new Vector3(33.0f, 0.0f, 0.0f);
	
	// 3 Weather : Cloud, RainVeryHighAltostratus, Thunder
	
	public static readonly Color[] vMainLightColor = {	new Color( 225f/255f, 238f/255f, 235f/255f, 255f/255f),
														new Color( 0.6647f, 0.39372f, 0.29666f, 255f/255f),
														new Color( 0.17843f, 0.19764f, 0.25529f, 255f/255f)};
	public static readonly float[] fMainLightIntensity 	= {0.85f, 2.0f, 3.50f};
	
	public static readonly Color[] vLotusLightColor = {	new Color(225f/255f,  238f/255f, 235f/255f, 255f/255f),
														new Color(201f/255f, 115f/255f, 166f/255f, 255f/255f),
														new Color(98f/255f,  106f/255f,163f/255f, 255f/255f)};

	/// <summary>
	/// This array has four entries in its own order (nothing, Cloud, Thunder, other), so its
	/// indices do not line up with the three-weather arrays above.
	/// </summary>
	public static readonly Color[] vLightningColor = {	new Color(0.392f,  0.392f,  0.392f, 255f/255f),		// nothing
														new Color(0.392f,  0.392f,  0.392f, 255f/255f),		// Cloud
														new Color(0.792f,  0.792f,  0.792f, 255f/255f),		// Thunder
														new Color(0.392f,  0.392f,  0.392f, 255f/255f)};		// other
	
	// 맵 상단 배지 알파
	public static readonly float[]		  fDirMapAlpha 	 = {1.0f, 0.75f, 0.95f, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f}; // 0: Void 인터페이스용, 1. Duday , 2. Hyunam , 3. Woomokdong , 4. Dancingstone, 5. Saloid, 6. Osikdong, 7. Yanghwari

	/// <summary>
	/// This is the only writable field here and starts at zero. Any assignment is seen by every
	/// reader.
	/// </summary>
	public static Vector3 vCurrMoonPos = Vector3.zero;
}
