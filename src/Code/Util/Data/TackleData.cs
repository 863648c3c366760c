using UnityEngine;

/// <summary>
/// Fixed tuning values for the rod rig, the casting and jerk animations, and line rendering.
/// </summary>
public class TackleData
{
	//---------------------------
	// constant member variables
	//---------------------------
	
	// TEST
	// rig constatnt
	public const	int		nRodBoneNum  =  7;				// 로드 뼈 개수
	/// <summary>
	/// fRodBonePullStartRot and fRodBonePullEndRot hold one entry per rod bone, so they must keep
	/// nRodBoneNum (7) entries.
	/// </summary>
	public const	int		nRodGuideNum = 6;				// 로드 가이드 개수
	
	/// <summary>
	/// vRetryLinePos holds one position per line point and must keep nLineNum (15) entries.
	/// </summary>
	public const	int		nLineNum = 15; 					// 줄 개수
	public const	float	fLureInitMass = 0.001f;			// 루어 초기 관성
	public const	float	fLureInitDrag = 7.5f;			// 루어 초기 공기저항
	public const	float	fLureInitSpringForce = 0.3f;	// 루어 초기 스프링 강도
	public const	float	fLureInitSpringDamper = 0.001f;	// 루어 초기 스프링 감쇄
	public const	float	fLureInitSpringMaxDist = 0.01f;	// 루어 초기 스프링 최대거리
	
	public const	float	fLureMass = 0.5f;				// 루어 관성
	public const	float	fLureDrag = 0f;					// 루어 공기저항
	public const	float	fLureSpringForce = 0.1f;		// 루어 스프링 강도
	public const	float	fLureSpringDamper = 0.01f;		// 루어 스프링 감쇄
	public const	float	fLureSpringMaxDist = 0.01f;		// 루어 스프링 최대거리
	
	public const	float	fSpringMass = 0.0003f;			// 스프링 관성
	public const	float	fSpringDrag = 7.9f;				// 스프링 공기저항
	public const	float	fSpringForce = 0.09f;			// 스프링 강도
	public const	float	fSpringDamper = 0.01f;			// 스프링 감쇄
	public const	float	fSpringMaxDist = 0.01f;			// 스프링 최대거리
	
	// TEST
	// cast
	public static readonly	float		fCastLureDist  = 9.12f;		// 캐스팅 최초 루어 투척 거리
	
	/// <summary>
	/// Vector3, Color and arrays cannot be const in C#, so these values are static readonly.
	/// </summary>
	public static readonly	Vector3		vRodInitRot = 					// 캐스팅 최초 로드 回전 값
	new Vector3 (56.86566f, 8.031606f, 5.955992f);
	public static readonly	Vector3		vRodInitPos = 					// 캐스팅 최초 로드 座標 값
	new Vector3 (-0.2520034f, 3.131434f, 0.5948393f);
	
	
	public static readonly	Vector3		vRodCastStartRot = 				// 캐스팅 시작 로드 回전 값
	new Vector3 (9.88844f, 4.446205f, 359.9823f);
	public static readonly	Vector3		vRodCastEndRot = 				// 캐스팅 끝 로드 回전 값
	new Vector3 (71.49638f, 0f, 0f);
	
	// pull
	public static readonly	float[]		fRodBonePullStartRot = 			// 캐스팅 당기기 로드 본 회전 시작 값
	{ 270f, 1f, 1f, 2.5f, 3f, 3.5f, 5f };
	
	/// <summary>
	/// Index-aligned with fRodBonePullStartRot: entry i is the end value for bone i.
	/// </summary>
	public static readonly	float[]		fRodBonePullEndRot = 			// 캐스팅 당기기 로드 본 회전 끝 값
	{ 230f, 15f, 13f, 12f, 17f, 15f,  12f};
	
	public static readonly	Vector3		vRodPullOffset =				// 캐스팅 당기기 로드 미세 기동 오프셋 값
	new Vector3 (-0.2959485f, 3.15455f, 0.4550778f);
	
	// TEST
	// 피싱
	// 잭
	public static readonly	float		fRodRotY = 7.5f;				// 피싱 잭 로드 Y축 회전 값
	public static readonly	float		fRodJerkRotZ = 90f;				// 피싱 잭 로드 Z축 회전 값
	public static readonly	Vector3		vRodJerkRightPos = 				// 피싱 잭 로드 우 이동 座標 값
	new Vector3 (3f, 3.3f, -0.5f);
	public static readonly	Vector3		vRodJerkLeftPos = 				// 피싱 잭 로드 좌 이동 座標 값
	new Vector3 (-3f, 3.3f, -0.5f);
	
	public static readonly Vector3 vWatingLurePos = // wait position
	new Vector3 (-0.2421961f, -0.3f, 9.139211f);
	public static readonly Vector3 vReelButtonPos = 			// 피싱 리일 버튼 座標 값
	new Vector3 (0f, -65f, 2f);
	public static readonly	float	fDrivingStdDist =		10f;		// 캐스팅 주행 기준 거리
	public static readonly	float	fDrivingMaxDist =		100;		// 캐스팅 주행 최대 거리
	public static readonly	float	fCastPointMaxSpeed =		40f;		// 캐스팅 주행 속도
	public static readonly	float	fCastPointMaxHeight =		1f;		// 캐스팅 주행 최대 높이
	
	// TEST
	// 낚싯줄 포인트, 루어못
	public static readonly	float	fAutoReelUnit = 1f;			// 자동 릴감기 줄길이 단위
	
	/// <summary>
	/// There are 15 points, one per line segment point (nLineNum), running from near the rod tip
	/// out toward the wait position.
	/// </summary>
	public static readonly Vector3[]	vRetryLinePos =	{			// 리트라이 라인 座標
		new Vector3(-0.2517123f, 3.181662f, 2.250092f), new Vector3(-0.2514167f, 2.8623f, 2.743729f), new Vector3(-0.2511204f, 2.554217f, 3.238569f), new Vector3(-0.2508238f, 2.257829f, 3.734014f),
		new Vector3(-0.250527f, 1.973309f, 4.229812f), new Vector3(-0.25023f, 1.700724f, 4.725876f), new Vector3(-0.2499328f, 1.440099f, 5.22218f), new Vector3(-0.2496355f, 1.191449f, 5.718719f),
		new Vector3(-0.2493381f, 0.9547845f, 6.215493f), new Vector3(-0.2490405f, 0.7301165f, 6.712506f), new Vector3(-0.2487428f, 0.517463f, 7.209743f), new Vector3(-0.2484449f, 0.316844f, 7.707179f),
		new Vector3(-0.2481469f, 0.1282255f, 8.20493f), new Vector3(-0.2478484f, -0.04856512f, 8.703528f),new Vector3(-0.2476755f, -0.1439164f, 8.992288f)
	};
	// 낚싯대 각도
	public static readonly	float		fReadyRodAngLimit = 0.5f;		// 준비 상태 로드 각도 이하
	public static readonly	float		fLandingRodAngLimit = 0.9f;		// 착지 상태 로드 각도 이하
	
	public static readonly	float		fReelSoundUnit = 10f;				// 리일 소리 스팟당 줄길이
	
	public static readonly	float		fDamageConst = 10f;					// 손상율 상수
	
	// TEST
	public static readonly	Color		colorLine01 = Color.green;		// 낚싯줄 1차 색상
	public static readonly	Color		colorLine02 = Color.cyan;		// 낚싯줄 2차 색상
	public static readonly	Color		colorLine03 = new Color(1f,0.4f,0f,1);		// 낚싯줄 3차 색상
	public static readonly	Color		colorLine04 = new Color(1f,1f,0f,1);		// 낚싯줄 4차 색상
	/// <summary>
	/// The f suffix keeps this a float division, giving about 0.392. Without it, 100/255 would be
	/// integer division and give 0.
	/// </summary>
	public static readonly	Color		colorLine05 = new Color(100/255f, 0f, 1, 1);	// 낚싯줄 5차 색상
}
