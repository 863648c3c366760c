using UnityEngine;

public class WorldMapData
{
	//---------------------------
	// constant member variables
	//---------------------------
	
	public const	int			nMapPageMax =			4;					// 맵 페이지 최대 개수
	public const	int			nLocNumPerPage =		4;					// 페이지당 지역 개수
	
	/// <summary>
	/// Indexed [page, location]. The dimensions must stay nMapPageMax by nLocNumPerPage (4 × 4).
	/// </summary>
	public static readonly	float[,]	fMapLocRatioX =						// 맵 페이지에 따른 지역 고정 경계 X축 비율 2차원 배열
	{
		{ 0.370f, 0.670f, 0.610f, 0.290f }, // map page 0
		{ 0.410f, 0.290f, 0.750f, 0.770f }, // map page 1
		{ 0.710f, 0.290f, 0.260f, 0.710f }, // map page 2
		{ 0.270f, 0.650f, 0.710f, 0.250f }  // map page 3
	};

	public const float fPageMoveX = 410;												// 월드맵 페이지가 넘어갈때 이동되는 거리 상
	public const float fPageMoveBackX = 310;										// 월드맵 페이지가 넘어갈때 이동되는 거리 하
	
	//---------------------------
	// static member variables
	//---------------------------	
	public static int			nSelMapPage =			-1;					// 선택 맵 페이지 번호
	/// <summary>
	/// -1 means nothing is selected. These selection fields are static, so they persist across map
	/// screen instances.
	/// </summary>
	public static int			nSelLocIndex =			-1;					// 선택 지역 번호
	public static int			nPrevMapPage =			-1;					// 이전 맵 페이지 번호
	public static int			nPrevLocIdx =			-1;					// 이전 지역 번호
}
