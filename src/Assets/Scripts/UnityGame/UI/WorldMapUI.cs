/*
 * Drives a swipeable world map of four pages, each with up to four fishing locations, and the
 * popups that send the player to a location. Three panels are kept in m_tmWorldMap: the previous,
 * current and next page, laid out one screen width apart. Touch input only sets m_eMapPageState
 * and drag deltas. Update then runs the delegate for that state, which moves the panels, and
 * MoveComplete rebuilds all three around the new m_iCurrMapPage. Location flags are derived from
 * the player's level against the required levels in m_MapInfo and animated every frame. Tapping a
 * location opens a popup that either loads the game or offers a map ticket purchase, whose server
 * response refreshes the map.
 */
using UnityEngine;
using System;
using System.Collections;

public class WorldMapUI : MonoBehaviour
{
	// Singleton
	public static WorldMapUI Instance = null;

	/// <summary>
	/// Per-location data indexed [page 0–3, location 0–3], filled by SetAllMapLv; column 3's
	/// required level is replaced there with the next page's first level.
	/// </summary>
	struct MAP_INFO
	{
		public int m_iRequiredLv;
		public bool m_bOpenedByTicket;
		public MAP_ICON_STATE m_eIconState;
	};

	/// <summary>
	/// SetAllMapLv assigns New first and then Complete, so a location that is both new and fully
	/// collected shows Complete.
	/// </summary>
	enum MAP_ICON_STATE
	{
		None = 0,
		Locked,
		New,
		Complete,
	};

	MAP_INFO [,]	m_MapInfo = new MAP_INFO [4, 4];
	
	struct LV_FLAG
	{	// 港区开放标记坐标数据
		public bool m_bTicket;
		public FLAG_STATE m_eFlagState;
		public int m_iScaleCnt;
		public bool m_bHide;
		public bool m_bAniUp;
		public bool m_bScaleUp;
		public float m_fPosUpSpeed;
		public float m_fPosDownSpeed;
		public Vector3 m_vOrgPos;
		public Vector3 m_vEndPos;
		public Transform m_tmFlag;
	};
	/// <summary>
	/// Indexed [panel slot 0–2, location 0–3], not by page: slot 1 always belongs to the current
	/// page. Only rows 0–2 are ever read.
	/// </summary>
	LV_FLAG [,] m_LvFlag = new LV_FLAG [4, 4];
	/// <summary>
	/// Chosen in MakeWorldMapChain from the player's level; location 3 of each page keeps None and
	/// is neither coloured nor animated.
	/// </summary>
	enum FLAG_STATE
	{
		None = 0,
		Locked,
		Low,
		Normal,
		OpenedByTicket,
	};

	public UIButton m_btnNextMap;
	public UIButton m_btnPrevMap;

	public Transform m_tmTipParent;
	public Transform m_tmBtnMapInfo;
	public SpriteText m_textMapInfoTitle;
	public SpriteText m_textMapName;

	/// <summary>
	/// True while the ticket purchase popup is open; UpdateInput ignores all swipes while it is
	/// set.
	/// </summary>
	bool m_bLvLimitPopUp;
	Camera m_camUI;
	GameObject m_objMapImage;
	Transform m_tmThumbNailPos;
	Transform [] m_tmSelMapPage;

	/// <summary>
	/// Index of the centred page, kept in 0–3 by every code path that changes it.
	/// </summary>
	int m_iCurrMapPage;

	/// <summary>
	/// Set when a New location with required level 1 is built; decides whether cancelling the
	/// location popup brings back the guide arrow.
	/// </summary>
	bool m_bGuideMode = false;

	/// <summary>
	/// Five prefabs for four pages: index 4 is only loaded as the right-hand neighbour when page 3
	/// is centred.
	/// </summary>
	static string [] m_strWorldMap = { "WorldMap1st", "WorldMap2nd", "WorldMap3rd", "WorldMap4th", "WorldMapLast" };

	/// <summary>
	/// Each value from Ready to MoveComplete indexes m_delMapPageFunc; InvalidState has no entry.
	/// </summary>
	enum MAP_PAGE_STATE
	{
		InvalidState = -1,
		Ready = 0,
		Drag,
		MoveLeft,
		MoveRight,
		ReturnLeft,
		ReturnRight,
		MoveComplete,

	};

	/// <summary>
	/// True from touch-down until release, so moves and releases of a touch that began while input
	/// was blocked are ignored.
	/// </summary>
	bool m_bValidInput;
	PopupBuyCamera m_popupLvLimit;
	PopupCamera m_popupPreOpenMap;
	int m_iSelMapLv;
	string m_strSelMapName;
	/// <summary>
	/// Pixel movement since the previous frame, consumed by UpdateMapPageDrag; zeroed when a drag
	/// starts or hits a page edge.
	/// </summary>
	float m_fDeltaX;
	float m_fDragOrgX;
	float m_fDragPrevX;
	float m_fDragCurrX;

	/// <summary>
	/// Camera width in world units plus 0.03, used both as panel spacing and as the limit for
	/// page-move thresholds.
	/// </summary>
	float m_fScreenWidth;
	/// <summary>
	/// World units per screen pixel, converting finger movement into panel movement.
	/// </summary>
	float m_fWorldXPerPixel;
	Transform [] m_tmWorldMap;
	/// <summary>
	/// Child names of the four locations inside each page prefab; location 3 also has a nested
	/// child with the same name.
	/// </summary>
	static string [] m_strMapLocation = { "Loc01", "Loc02", "Loc03", "Loc04" };

	PopupWorldmapCamera m_popupWorldMap;
	ContestLocation m_objContestLoc;

	// Map Page control
	MAP_PAGE_STATE m_eMapPageState;
	delegate void MapPageFunc();
	/// <summary>
	/// Handler per page state, indexed by the enum value and called once per frame from Update.
	/// </summary>
	MapPageFunc [] m_delMapPageFunc;
	
	/// <summary>
	/// Reads the loading count once, then calls HideLoading that many times.
	/// </summary>
	void Awake()
	{
		Instance = this;

		int iLodingCnt = PluginManager.Instance.GetLoadingCount();
		for (int i = 0; i < iLodingCnt; ++i)
		{
			PluginManager.Instance.HideLoading();
		}
	}

	void OnDestroy()
	{
		Instance = null;
	}
	
	// Use this for initialization
	void Start()
	{
		Init();

		// Records this scene's name in MapInfo.m_strLastLeaveMapID.
		MapInfo.m_strLastLeaveMapID = "WorldMapScene";

		m_eMapPageState = MAP_PAGE_STATE.Ready;
		// Length is MoveComplete + 1 = 7, one slot for each state from Ready (0) to MoveComplete
		// (6); indexing with InvalidState (-1) would throw.
		m_delMapPageFunc = new MapPageFunc[(int)MAP_PAGE_STATE.MoveComplete + 1];
		m_delMapPageFunc[(int)MAP_PAGE_STATE.Ready] = UpdateMapPageReady;
		m_delMapPageFunc[(int)MAP_PAGE_STATE.Drag] = UpdateMapPageDrag;
		m_delMapPageFunc[(int)MAP_PAGE_STATE.MoveLeft] = UpdateMapPageMoveLeft;
		m_delMapPageFunc[(int)MAP_PAGE_STATE.MoveRight] = UpdateMapPageMoveRight;
		m_delMapPageFunc[(int)MAP_PAGE_STATE.ReturnLeft] = UpdateMapPageReturnLeft;
		m_delMapPageFunc[(int)MAP_PAGE_STATE.ReturnRight] = UpdateMapPageReturnRight;
		m_delMapPageFunc[(int)MAP_PAGE_STATE.MoveComplete] = UpdateMapPageMoveComplete;

		// Runs the rest of the setup one frame later.
		StartCoroutine(StartAfter());

		// The top bar's pause button is routed to TapBack, returning to the main scene.
		TopbarV2UI.DelegatePause = TapBack;
		TopbarV2UI.Show(true);
		TopbarV2UI.ShowRightTop(true);
	}

	IEnumerator StartAfter()
	{
		yield return null;

		LoadingCamera.UpdateProgress(1f);

		{	// title button - need to delay.(If sub paused)
			Vector3 vPos = m_tmBtnMapInfo.localPosition;
			// orthographicSize × aspect is half the visible width, so the button sits 12 units
			// past the left edge and 40 above the bottom; e.g. size 160, aspect 1.5 gives x =
			// -252, y = -120.
			vPos.x = -(m_camUI.orthographicSize * m_camUI.aspect) - 12;
			vPos.y = -m_camUI.orthographicSize + 40;
			m_tmBtnMapInfo.localPosition = vPos;
			m_textMapInfoTitle.Color = new Color(0.8f, 0.8f, 0.8f, 1f);
			m_textMapInfoTitle.LocalizedText = "#LocationTitle";
		}

		UpdateMapInfo();

		if (SocialInfo.bShowFriendPopup)
		{
			SocialInfo.bShowFriendPopup = false;

			// 友だち一覧を表示
			PopupFriendV3Camera.InstantiateAndShow(() =>
			{
				// 友だち一覧での操作はない。
			});
		}
	}

	void OnToolTipPress()
	{
		// Page index 1 gives the key "M_0002_Desc".
		string strKey = string.Format("M_{0:0000}_Desc", m_iCurrMapPage + 1);
		GParticleCamera.ShowToolTip(strKey, m_tmTipParent, TextAnchor.LowerRight);
	}

	void UpdateMapInfo()
	{
		string strKeyMapName = string.Format("M_{0:0000}_Name", m_iCurrMapPage + 1);
		m_textMapName.LocalizedText      = strKeyMapName;
	}

	/// <summary>
	/// Input runs first so a state chosen on release is executed by the dispatcher in the same
	/// frame.
	/// </summary>
	void Update()
	{
		UpdateInput();
		UpdateLvFlag();

		PopupPriorityManager.Update();

		m_delMapPageFunc[(int)m_eMapPageState]();
	}

	/// <summary>
	/// Swipes are ignored while the purchase popup or any stacked popup is open.
	/// </summary>
	void UpdateInput()
	{
		if (m_bLvLimitPopUp) return;

		if (PopupCameraManager.StackSize > 0) return;

		UpdateDeviceInput();
	}

	/// <summary>
	/// Mouse version of UpdateDeviceInput with identical state rules: press records the origin,
	/// hold drives Ready/Drag, release picks the next page state.
	/// </summary>
	void UpdateEditorInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			m_bValidInput = true;
			m_fDragOrgX = Input.mousePosition.x;
		}
		else if (Input.GetMouseButton(0))
		{
			if (!m_bValidInput)
			{
				return;
			}
			m_fDragCurrX = Input.mousePosition.x;

			switch (m_eMapPageState)
			{
				case MAP_PAGE_STATE.Ready:
				{
					// Any movement over 0.1 pixel turns a press into a drag; m_fDragPrevX is
					// seeded so the first delta starts from here.
					float fCheckDist = m_fDragCurrX - m_fDragOrgX;
					if (fCheckDist > 0.1f || fCheckDist < -0.1f)
					{
						m_fDeltaX = 0;
						m_fDragPrevX = m_fDragCurrX;
						m_eMapPageState = MAP_PAGE_STATE.Drag;
					}
				}
				break;

				case MAP_PAGE_STATE.Drag:
				{
					m_fDeltaX = m_fDragCurrX - m_fDragPrevX;

					// On page 0 a finger right of its origin yields no movement, so the first page
					// cannot be pulled right; on the last page, movement stops once the finger is
					// more than 35% of the screen left of its origin (350 px on a 1000 px screen).
					if (m_iCurrMapPage == 0)
					{	// 첫번째 페이지
						float fCheckDist = m_fDragOrgX - m_fDragCurrX;
						if (fCheckDist < 0)
						{
							m_fDeltaX = 0;
						}
					}
					else if (m_iCurrMapPage >= 3)
					{	// 마지막 페이지
						float fCheckDist = m_fDragOrgX - m_fDragCurrX;
						if (fCheckDist > (Screen.width * 0.35f))
						{	//조금씩 더는 움직임을 고정
							m_fDeltaX = 0;
						}
					}

					m_fDragPrevX = m_fDragCurrX;
				}
				break;
				
				default:
					break;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// Returns before clearing m_bValidInput; DelegateWorldmapHide resets it when the popup
			// closes.
			if (m_popupWorldMap != null) return;	// 스킵할 수 없는 상태 강제

			if (!m_bValidInput)
			{
				return;
			}

			m_fDragCurrX = Input.mousePosition.x;
			// Positive means the finger ended right of where it started.
			float fCheckDist = m_fDragCurrX - m_fDragOrgX;

			if (m_eMapPageState == MAP_PAGE_STATE.Ready ||
			    m_eMapPageState == MAP_PAGE_STATE.Drag)
			{
				// Example with Screen.width 1000: +200 on page 2 gives MoveRight, +100 gives
				// ReturnLeft, -200 on page 3 gives ReturnRight, -100 or 0 gives ReturnRight. A
				// plain tap thus goes to ReturnRight, which snaps back within a frame.
				if (fCheckDist > 0)
				{	// 오른쪽으로 드래그 - 맵이 왼쪽으로 이동한다.
					if (fCheckDist > (Screen.width * 0.15f))
					{	// 화면 폭 15% 넘어서면 이동
						if (m_iCurrMapPage == 0)
						{	// 좌측끝, 복귀
							m_eMapPageState = MAP_PAGE_STATE.ReturnLeft;
						}
						else
						{	// 왼쪽으로 이동
							m_eMapPageState = MAP_PAGE_STATE.MoveRight;

							SoundManager.Instance.PlayUISound(UI_SOUND.WorldMapScroll);
						}
					}
					else
					{
						m_eMapPageState = MAP_PAGE_STATE.ReturnLeft;
					}
				}
				else if (fCheckDist < (Screen.width * -0.15f))
				{	// 왼쪽으로 드래그 - 맵이 오른쪽으로 이동한다.
					if (m_iCurrMapPage >= 3)
					{	// 우측끝
						m_eMapPageState = MAP_PAGE_STATE.ReturnRight;
					}
					else
					{	// 오른쪽으로 이동
						m_eMapPageState = MAP_PAGE_STATE.MoveLeft;

						SoundManager.Instance.PlayUISound(UI_SOUND.WorldMapScroll);
					}
				}
				else
				{	// 드래그 실패 - 원위치
					m_eMapPageState = MAP_PAGE_STATE.ReturnRight;
				}
			}

			m_bValidInput = false;
		}		
	}

	/// <summary>
	/// Only the first touch is read; Stationary and Canceled phases match no case and change
	/// nothing.
	/// </summary>
	void UpdateDeviceInput()
	{
		if (Input.touchCount < 1)
		{
			return;
		}

		switch (Input.GetTouch(0).phase)
		{
			case TouchPhase.Began:
			{
				m_bValidInput = true;
				m_fDragOrgX = Input.GetTouch(0).position.x;
			}
			break;
			
			// Same Ready-to-Drag threshold and edge limits as the mouse-hold branch of
			// UpdateEditorInput.
			case TouchPhase.Moved:
			{
				if (!m_bValidInput)
				{
					return;
				}
				m_fDragCurrX = Input.GetTouch(0).position.x;
				
				switch (m_eMapPageState)
				{
					case MAP_PAGE_STATE.Ready:
					{
						float fCheckDist = m_fDragCurrX - m_fDragOrgX;
						if (fCheckDist > 0.1f || fCheckDist < -0.1f)
						{
							m_fDeltaX = 0;
							m_fDragPrevX = m_fDragCurrX;
							m_eMapPageState = MAP_PAGE_STATE.Drag;
						}
					}
					break;
					
					case MAP_PAGE_STATE.Drag:
					{
						m_fDeltaX = m_fDragCurrX - m_fDragPrevX;
						
						if (m_iCurrMapPage == 0)
						{	// 첫번째 페이지
							float fCheckDist = m_fDragOrgX - m_fDragCurrX;
							if (fCheckDist < 0)
							{
								m_fDeltaX = 0;
							}
						}
						else if (m_iCurrMapPage >= 3)
						{	// 마지막 페이지
							float fCheckDist = m_fDragOrgX - m_fDragCurrX;
							if (fCheckDist > (Screen.width * 0.35f))
							{	//조금씩 더는 움직임을 고정
								m_fDeltaX = 0;
							}
						}
						
						m_fDragPrevX = m_fDragCurrX;
					}
					break;
					
					default:
						break;
				}
			}
			break;
			
			// Same 15% decision as the mouse release, with the touch position as the end point.
			case TouchPhase.Ended:
			{
				if (m_popupWorldMap != null) return;	// 스킵할 수 없는 상태 강제
			
				if (!m_bValidInput)
				{
					return;
				}
			
				m_fDragCurrX = Input.GetTouch(0).position.x;
				float fCheckDist = m_fDragCurrX - m_fDragOrgX;

				if (m_eMapPageState == MAP_PAGE_STATE.Ready ||
				    m_eMapPageState == MAP_PAGE_STATE.Drag)
				{
					if (fCheckDist > 0)
					{	// 오른쪽으로 드래그 - 맵이 왼쪽으로 이동한다.
						if (fCheckDist > (Screen.width * 0.15f))
						{	// 화면 폭 15% 넘어서면 이동
							if (m_iCurrMapPage == 0)
							{	// 좌측끝, 복귀
								m_eMapPageState = MAP_PAGE_STATE.ReturnLeft;
							}
							else
							{	// 왼쪽으로 이동
								m_eMapPageState = MAP_PAGE_STATE.MoveRight;

								SoundManager.Instance.PlayUISound(UI_SOUND.WorldMapScroll);
							}
						}
						else
						{
							m_eMapPageState = MAP_PAGE_STATE.ReturnLeft;
						}
					}
					else if (fCheckDist < (Screen.width * -0.15f))
					{	// 왼쪽으로 드래그 - 맵이 오른쪽으로 이동한다.
						if (m_iCurrMapPage >= 3)
						{	// 우측끝
							m_eMapPageState = MAP_PAGE_STATE.ReturnRight;
						}
						else
						{	// 오른쪽으로 이동
							m_eMapPageState = MAP_PAGE_STATE.MoveLeft;

							SoundManager.Instance.PlayUISound(UI_SOUND.WorldMapScroll);
						}
					}
					else
					{	// 드래그 실패 - 원위치
						m_eMapPageState = MAP_PAGE_STATE.ReturnRight;
					}
				}
			
				m_bValidInput = false;
			}
			break;
		}
	}

	/// <summary>
	/// Flags hidden by ResetLvFlag are skipped, so empty slots never touch a destroyed transform.
	/// Low and OpenedByTicket flags bob at their own random speeds. A Normal flag rises, pulses its
	/// scale twice at the top (counted by ScaleFlag), falls, and the count is reset when it turns
	/// upward again.
	/// </summary>
	void UpdateLvFlag()
	{
		for (int i = 0; i < 3; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				if (m_LvFlag[i, j].m_bHide)
				{
					continue;
				}

				switch (m_LvFlag[i, j].m_eFlagState)
				{
					case FLAG_STATE.Locked:
					break;
					case FLAG_STATE.Low:
					case FLAG_STATE.OpenedByTicket:
					{
						TranslateFlag(i, j, m_LvFlag[i, j].m_fPosUpSpeed, m_LvFlag[i, j].m_fPosDownSpeed);
					}
					break;

					case FLAG_STATE.Normal:
					{
						if (!m_LvFlag[i, j].m_bAniUp)
						{
							if (m_LvFlag[i, j].m_iScaleCnt < 2)
							{
								ScaleFlag(i, j, 0.5f);
							}
							else
							{
								TranslateFlag(i, j, 3f, 3f);
								// TranslateFlag has just set m_bAniUp, meaning the flag reached
								// its lowest point, so a new cycle of two pulses is armed.
								if (m_LvFlag[i, j].m_bAniUp)
								{
									m_LvFlag[i, j].m_iScaleCnt = 0;
								}
							}
						}
						else
						{
							TranslateFlag(i, j, 3f, 3f);
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Moves the flag's local y by deltaTime × speed and reverses at the bounds, snapping to the
	/// whole stored end or start vector. With the 1.5-unit range, speed 1.5 rises in about 1 s and
	/// speed 2.5 falls in about 0.6 s.
	/// </summary>
	void TranslateFlag(int i, int j, float fSpeedUp, float fSpeedDown)
	{
		Vector3 vPos = m_LvFlag[i, j].m_tmFlag.localPosition;

		if (m_LvFlag[i, j].m_bAniUp)
		{
			vPos.y += Time.deltaTime * fSpeedUp;
		}
		else
		{
			vPos.y -= Time.deltaTime * fSpeedDown;
		}

		if (vPos.y > m_LvFlag[i, j].m_vEndPos.y)
		{
			m_LvFlag[i, j].m_bAniUp = false;
			vPos = m_LvFlag[i, j].m_vEndPos;
		}
		else if (vPos.y < m_LvFlag[i, j].m_vOrgPos.y)
		{
			m_LvFlag[i, j].m_bAniUp = true;
			vPos = m_LvFlag[i, j].m_vOrgPos;
		}

		m_LvFlag[i, j].m_tmFlag.localPosition = vPos;
	}

	/// <summary>
	/// Changes all three scale axes uniformly and bounces between 1 and 1.05; each bounce off 1
	/// increments m_iScaleCnt. At speed 0.5 each half-pulse takes about 0.1 s.
	/// </summary>
	void ScaleFlag(int i, int j, float fSpeed)
	{
		Vector3 vScale = m_LvFlag[i, j].m_tmFlag.localScale;
		if (m_LvFlag[i, j].m_bScaleUp)
		{
			vScale += Vector3.one * (Time.deltaTime * fSpeed);
		}
		else
		{
			vScale -= Vector3.one * (Time.deltaTime * fSpeed);
		}

		if (vScale.x > 1.05f)
		{
			m_LvFlag[i, j].m_bScaleUp = false;
			vScale = new Vector3(1.05f, 1.05f, 1);
		}
		else if (vScale.x < 1.0f)
		{
			++m_LvFlag[i, j].m_iScaleCnt;
			m_LvFlag[i, j].m_bScaleUp = true;
			vScale = Vector3.one;
		}

		m_LvFlag[i, j].m_tmFlag.localScale = vScale;
	}

	// Map Page Function
	void UpdateMapPageReady()
	{
	}

	/// <summary>
	/// Moves all three panels by the finger delta in world units. If the centre panel passes one
	/// screen width either way, all panels snap so the next or previous page sits exactly at the
	/// limit.
	/// </summary>
	void UpdateMapPageDrag()
	{
		// drag update map page position
		for (int i = 0; i < 3; ++i)
		{
			if (m_tmWorldMap[i])
			{
				m_tmWorldMap[i].Translate(m_fWorldXPerPixel * m_fDeltaX, 0.0f, 0.0f);
			}
		}

		// Slot 1 always holds the current page, since m_iCurrMapPage stays in 0–3, so it is used
		// without the existence check.
		Vector3 vPos = m_tmWorldMap[1].position;
		if (vPos.x > m_fScreenWidth)
		{
			ClampMapPage(0.0f);
		}
		else if (vPos.x < -m_fScreenWidth)
		{
			ClampMapPage(-2.0f * m_fScreenWidth);
		}
	}

	/// <summary>
	/// Slides left at 410 units per second until the centre panel passes -W. Snapping to -2W puts
	/// the next page at 0, and MoveComplete then rebuilds the panels around it.
	/// </summary>
	void UpdateMapPageMoveLeft()
	{
		// left move update map page position
		MoveMapPage(-410f);

		if (m_tmWorldMap[1].position.x < -m_fScreenWidth)
		{
			++m_iCurrMapPage;
			// Runs before MakeWorldMapChain destroys the panels; the guide arrow may be parented
			// to a flag on one of them through SetArrowParent.
			GuideObject.Instance.SetTempParent();
			if (m_iCurrMapPage >= 4)
			{
				m_iCurrMapPage = 3;
			}
			ClampMapPage(-2.0f * m_fScreenWidth);
			m_eMapPageState = MAP_PAGE_STATE.MoveComplete;
		}
	}

	void UpdateMapPageMoveRight()
	{
		// right move update map page position
		MoveMapPage(410f);

		// Mirror of MoveLeft: once the centre panel reaches W, the previous page is at 0 and the
		// page index drops by one.
		if (m_tmWorldMap[1].position.x > m_fScreenWidth - 0.01f)
		{
			--m_iCurrMapPage;
			if (m_iCurrMapPage < 0)
			{
				m_iCurrMapPage = 0;
			}
			ClampMapPage(0.0f);
			m_eMapPageState = MAP_PAGE_STATE.MoveComplete;
		}
	}

	/// <summary>
	/// Slides back left after a short rightward drag until the centre panel is near 0, then snaps
	/// panels to -W, 0, W and returns to Ready without changing pages.
	/// </summary>
	void UpdateMapPageReturnLeft()
	{
		// return to left update map page position
		MoveMapPage(-310f);

		if (m_tmWorldMap[1].position.x < 0.01f)
		{
			ClampMapPage(-1.0f * m_fScreenWidth);
			m_eMapPageState = MAP_PAGE_STATE.Ready;
		}
	}

	void UpdateMapPageReturnRight()
	{
		// return to right update map page position
		MoveMapPage(310f);

		// A tap with no drag passes this test on its first frame, since the centre panel is
		// already at 0.
		if (m_tmWorldMap[1].position.x > -0.01f)
		{
			ClampMapPage(-1.0f * m_fScreenWidth);
			m_eMapPageState = MAP_PAGE_STATE.Ready;
		}
	}

	/// <summary>
	/// Also called directly by the next and previous buttons, which change pages instantly without
	/// the slide.
	/// </summary>
	void UpdateMapPageMoveComplete()
	{
		MakeWorldMapChain();
		ActiveCurrentMapPageIndex();

		// update map info
		UpdateMapInfo();

		m_eMapPageState = MAP_PAGE_STATE.Ready;
	}

	/// <summary>
	/// Distance is per second; at 60 fps, 410 moves each panel about 6.8 units per frame.
	/// </summary>
	void MoveMapPage(float fConstDist)
	{
		for (int i = 0; i < 3; ++i)
		{
			if (m_tmWorldMap[i])
			{
				m_tmWorldMap[i].Translate(Time.deltaTime * fConstDist, 0.0f, 0.0f);
			}
		}
	}

	/// <summary>
	/// Places slot i at x = fStartDist + W × i, keeping y and z; with -W the slots sit at -W, 0 and
	/// W.
	/// </summary>
	void ClampMapPage(float fStartDist)
	{
		Vector3 vPos = Vector3.zero;
		for (int i = 0; i < 3; ++i)
		{
			if (m_tmWorldMap[i])
			{
				vPos = m_tmWorldMap[i].position;
				vPos.x = fStartDist + (m_fScreenWidth * i);
				m_tmWorldMap[i].position = vPos;
			}
		}
	}

	/// <summary>
	/// Order matters: SetAllMapLv fills required levels that SetUserMapPage reads, SetUserMapPage
	/// picks the page MakeWorldMapChain builds around, and MakeWorldMapBasePanel creates the page
	/// indicators before they are highlighted.
	/// </summary>
	void Init()
	{
		m_iCurrMapPage = 0;

		m_bLvLimitPopUp = false;

		// init map page valid state.
		m_bValidInput = false;

		// init map page
		m_tmWorldMap = new Transform[3];

		// calc screen width
		Vector2 vSize = Vector2.zero;
		m_camUI = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
		UnityUtil.GetResolutionWorldSpace(m_camUI, out vSize);
		m_fScreenWidth = vSize.x + 0.03f;
		// e.g. W = 480.03 on a 960-pixel screen gives about 0.5 world units per pixel.
		m_fWorldXPerPixel = m_fScreenWidth / Screen.width;

		m_bGuideMode = false;

		GuideObject.Instance.Init();

		SetAllMapLv();

		SetUserMapPage();

		MakeWorldMapBasePanel (vSize);	// other tmp
		MakeWorldMapChain();		// lv

		ContestInfo.IsInGameContestMode = false;

		SoundManager.Instance.PlayBGM();
	}

	/// <summary>
	/// Builds IDs like "M_0001_01" for page 0, location 0. A missing map gives required level 0,
	/// and a non-null first-enter record marks the location as ticket-opened.
	/// </summary>
	void SetAllMapLv()
	{
		int i = 0;
		for (i = 0; i < 4; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				string strMapId = string.Format("M_{0:0000}_{1:00}", i + 1, j + 1);
				MapData map = GameData.GetMap(strMapId);
				if (map != null)
				{
					m_MapInfo[i, j].m_iRequiredLv = map.m_iRequiresLevel;
				}
				else
				{
					m_MapInfo[i, j].m_iRequiredLv = 0;
				}
				if (UserInfo.GetFirstEnter(strMapId) != null)
				{
					m_MapInfo[i, j].m_bOpenedByTicket = true;
				}
				else
				{
					m_MapInfo[i, j].m_bOpenedByTicket = false;
				}

				// start_mapicon
				m_MapInfo[i, j].m_eIconState = MAP_ICON_STATE.None;
				
				if (UserInfo.Instance.IsNewMap(strMapId))
				{
					m_MapInfo[i, j].m_eIconState = MAP_ICON_STATE.New;
				}
				
				FishBookDataParam fDBParam = FishBookInfo.Instance.GetDataParam(strMapId);
				if (fDBParam != null && map != null)
				{
					// Completion compares the player's caught count with the fish count of the
					// map's main fish book.
					int TotalCount = FishBookInfo.Instance.
							GetFishBookData(map.m_strMainFishBookID).m_iFishCount;
					int GotCount = fDBParam.m_iGotFishCount;
					
					if (GotCount >= TotalCount)
					{
						m_MapInfo[i, j].m_eIconState = MAP_ICON_STATE.Complete;
					}
				}//end_mapicon
			}
		}

		// 지역의 다음 맵 요구 레벨을 현재 지역의 마지막 맵 요구 레벨로 저장
		for (i = 0; i < 3; ++i)
		{
			m_MapInfo[i, 3].m_iRequiredLv = m_MapInfo[i + 1, 0].m_iRequiredLv;
		}
		// distortion is open limit omismark
		m_MapInfo[3, 3].m_iRequiredLv = 100000;
	}

	/// <summary>
	/// With no saved page, scans pages and locations 0–2 in ascending order and keeps the last one
	/// whose level the player has reached. E.g. page 1 levels 15, 20, 25 and player level 18 give
	/// page 1, location 0, "M_0002_01". Otherwise the saved page is restored.
	/// </summary>
	void SetUserMapPage()
	{
		if (WorldMapData.nSelMapPage < 0)
		{
			for (int i = 0; i < 4; ++i)
			{
				for (int j = 0; j < 3; ++j)//does not check last location
				{
					if (UserInfo.Data.m_iLevel >= m_MapInfo[i,j].m_iRequiredLv)//search most high map
					{
						m_iCurrMapPage = i;
						WorldMapData.nSelMapPage = i;
						WorldMapData.nSelLocIndex = j;
					}
				}
			}
			MapInfo.m_strMapID = string.Format("M_{0:0000}_{1:00}", WorldMapData.nSelMapPage + 1, WorldMapData.nSelLocIndex + 1);
		}
		else
		{
			m_iCurrMapPage = WorldMapData.nSelMapPage;
		}
	}

	/// <summary>
	/// Moves the icon background, four menu buttons and four page indicators to heights derived
	/// from the bottom anchor with 0.01, 0.1 and 0.2 as third arguments. All indicators start at
	/// alpha 0.45.
	/// </summary>
	void MakeWorldMapBasePanel(Vector2 vSize)
	{
		Transform tm;

		GameObject basePanel = GameObject.FindWithTag("WorldMapBasePanel");
		Transform tmPanel = basePanel.transform;
		Vector3 vPos = Vector3.zero;

		if (UnityUtil.GetChild(tmPanel, "IconBG", out tm))
		{	// icon bg position set
			vPos = tm.position;
			vPos.y = UnityUtil.GetWorldPosY(m_camUI, UnityUtil.ScrAnchorBottom, 0.01f);
			tm.position = vPos;
		}

		// icon position set
		string[] strIconName = { "QuestBtn", "GachaBtn", "AquaBtn", "StoreBtn" };
		for (int i = 0; i < 4; ++i)
		{
			if (UnityUtil.GetChild(tmPanel, strIconName[i], out tm))
			{
				vPos = tm.position;
				vPos.y = UnityUtil.GetWorldPosY(m_camUI, UnityUtil.ScrAnchorBottom, 0.1f);
				tm.position = vPos;
			}
		}

		// map page icon position set
		m_tmSelMapPage = new Transform[4];
		string[] strSelMapPageName = { "MapPage01", "MapPage02", "MapPage03", "MapPage04" };
		for (int i = 0; i < 4; ++i)
		{
			if (UnityUtil.GetChild(tmPanel, strSelMapPageName[i], out m_tmSelMapPage[i]))
			{
				vPos = m_tmSelMapPage[i].position;
				vPos.y = UnityUtil.GetWorldPosY(m_camUI, UnityUtil.ScrAnchorBottom, 0.2f);
				m_tmSelMapPage[i].position = vPos;

				UnityUtil.SetSpriteAlphaRecursive(m_tmSelMapPage[i], 0.45f);
			}
		}
		ActiveCurrentMapPageIndex();
	}

	/// <summary>
	/// The current page's indicator gets full alpha; the previous button is dimmed on page 0 and
	/// the next button on page 3.
	/// </summary>
	void ActiveCurrentMapPageIndex()
	{
		// map page icon position set
		for (int i = 0; i < 4; ++i)
		{
			if (i == m_iCurrMapPage)
			{
				UnityUtil.SetSpriteAlphaRecursive(m_tmSelMapPage[i], 1f);
			}
			else
			{
				UnityUtil.SetSpriteAlphaRecursive(m_tmSelMapPage[i], 0.45f);
			}
		}

		// prev page button setting
		if (m_iCurrMapPage == 0)
		{
			UnityUtil.ChangeButtonAlpha(m_btnPrevMap, 0.45f);
		}
		else
		{
			UnityUtil.ChangeButtonAlpha(m_btnPrevMap, 1f);
		}

		// next page button setting
		if (m_iCurrMapPage >= 3)
		{
			UnityUtil.ChangeButtonAlpha(m_btnNextMap, 0.45f);
		}
		else
		{
			UnityUtil.ChangeButtonAlpha(m_btnNextMap, 1f);
		}

		// next page button active setting
		UnityUtil.SetLayerRecursively(m_btnNextMap, 13);
		// prev page button active setting
		UnityUtil.SetLayerRecursively(m_btnPrevMap, 13);
	}

	/// <summary>
	/// Every flag slot is hidden first; InitLvFlag unhides only the locations found on the rebuilt
	/// panels.
	/// </summary>
	void ResetLvFlag()
	{
		for (int i = 0; i < 3; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				m_LvFlag[i, j].m_bHide = true;
			}
		}
	}

	/// <summary>
	/// Random speeds per flag keep flags out of step. The top of the bob is 1.5 units above the
	/// prefab position, and each flag starts moving upward and growing.
	/// </summary>
	void InitLvFlag(int i, int j, Transform tmFlag)
	{
		m_LvFlag[i, j].m_eFlagState = FLAG_STATE.None;
		m_LvFlag[i, j].m_bTicket = false;
		m_LvFlag[i, j].m_iScaleCnt = 0;
		m_LvFlag[i, j].m_bHide = false;
		m_LvFlag[i, j].m_bAniUp = true;
		m_LvFlag[i, j].m_bScaleUp = true;
		m_LvFlag[i, j].m_fPosUpSpeed = UnityEngine.Random.Range(1.3f, 1.7f);
		m_LvFlag[i, j].m_fPosDownSpeed = UnityEngine.Random.Range(2.3f, 2.7f);
		m_LvFlag[i, j].m_tmFlag = tmFlag;
		m_LvFlag[i, j].m_vOrgPos = tmFlag.localPosition;
		Vector3 vTemp = m_LvFlag[i, j].m_vOrgPos;
		vTemp.y += 1.5f;
		m_LvFlag[i, j].m_vEndPos = vTemp;
	}

	/// <summary>
	/// Rebuilds all three slots for pages current-1, current and current+1. Existing panels are
	/// always destroyed and reloaded from Resources, even if unchanged. A slot with no page, such
	/// as slot 0 on page 0, keeps its destroyed reference, which the existence checks elsewhere
	/// treat as absent.
	/// </summary>
	void MakeWorldMapChain()
	{
		int iPage = 0;
		string strPath = String.Empty;
		Vector3 vPos = Vector3.zero;
		GameObject objPrefab;
		const string TxLvFlagLocked = "UI/WorldMapPanel/LvFlagLocked";
		const string TxLvFlagLow = "UI/WorldMapPanel/LvFlagLow";
		const string TxLvFlagNormal = "UI/WorldMapPanel/LvFlagNormal";
		const string TxLvFlagOpened = "UI/WorldMapPanel/LvFlagOpened";
		GameObject objLock;

		GameObject basePanel = GameObject.FindWithTag("WorldMapUI");
		Transform tmBasePanel = basePanel.transform;

		ResetLvFlag();

		GuideObject.Instance.ActiveArrow(false);

		for (int j = 0; j < 3; j++)
		{
			iPage = m_iCurrMapPage - 1 + j;
			if (iPage < 0 || iPage > 4)
			{	// not create map
				if (m_tmWorldMap[j])
				{
					Destroy(m_tmWorldMap[j].gameObject);
				}
			}
			else
			{	// update page map
				if (m_tmWorldMap[j])
				{
					Destroy(m_tmWorldMap[j].gameObject);
				}
				strPath = "UI/WorldMapPanel/" + m_strWorldMap[iPage];
				objPrefab = Instantiate(Resources.Load(strPath)) as GameObject;
				UnityUtil.SetButtonScript(this);

				m_tmWorldMap[j] = objPrefab.transform;
				m_tmWorldMap[j].parent = tmBasePanel;
				// Local x of -W, 0 and W for slots 0, 1 and 2.
				m_tmWorldMap[j].localPosition = new Vector3(-m_fScreenWidth + m_fScreenWidth * j, 0, 50f);
				
				Transform tmMap;
				Transform tmChild;
				
				// map position set.
				if (UnityUtil.GetChild(m_tmWorldMap[j], "MapBG", out tmMap))
				{
						// Pages 0–3 texture their background by page index; page 4 resizes its
						// sprite to the screen width keeping its aspect, e.g. 960×640 with W = 480
						// becomes 480×320.
						if(iPage != 4)
						{
							WorldMapBG worldmapbg = tmMap.GetComponent<WorldMapBG>();
							worldmapbg.SetTextureMapPage(iPage);
						}
						else
						{
							PackedSprite backGround = tmMap.GetComponent<PackedSprite>();
							backGround.RenderCamera = m_camUI;
							backGround.SetSize(m_fScreenWidth*1.0f, backGround.height*m_fScreenWidth/backGround.width);
						}
				}

				// rankingMode
				if(iPage == 4)
				{
				}
				else
				{	// distortion case not in flag situation.
					// Page 4 has no location flags, so its slot rows stay hidden.
					for (int i = 0; i < 4; ++i)
					{
						// map Locate set
						if (UnityUtil.GetChild(m_tmWorldMap[j], m_strMapLocation[i], out tmMap))
						{	// Map Lv Flag Init
							InitLvFlag(j, i, tmMap);

							// Location 3 holds the contest marker; only slot 1's marker is kept,
							// since TapMap04Button refreshes the current page's contest data.
							if (i == 3)
							{	// Konkur Map Location Init
								if (UnityUtil.GetChild(tmMap, m_strMapLocation[i], out tmChild))
								{
									ContestLocation contestLoc = tmChild.GetComponent<ContestLocation>();
									contestLoc.Init(iPage);
									if (j == 1)
									{	// current page
										m_objContestLoc = contestLoc;
									}
								}
							}
							else
							{	// Map Lv Flag Locate set.
								PackedSprite ps;

								if (UnityUtil.GetChild(tmMap, "DescBG", out tmChild))
								{	// 地域品質タグの親のサイズ調整がおかしいのを調整
									ps = tmChild.GetComponent("PackedSprite") as PackedSprite;
									ps.RenderCamera = m_camUI;
								}
								
								m_LvFlag[j, i].m_bTicket = false;
								m_LvFlag[j, i].m_eFlagState = FLAG_STATE.None;
								
								// These branches cover every level, so strPath always names one of
								// the four flag prefabs. Compared with location i + 1 (at most 3):
								// level below the own requirement is Locked or OpenedByTicket,
								// below the next location's requirement is Normal, and anything
								// higher is Low.
								if (UserInfo.Data.m_iLevel < m_MapInfo[iPage, i].m_iRequiredLv)
								{	// stage open before function
									if (m_MapInfo[iPage, i].m_bOpenedByTicket)
									{
										m_LvFlag[j, i].m_bTicket = true;
										m_LvFlag[j, i].m_eFlagState = FLAG_STATE.OpenedByTicket;
										strPath = TxLvFlagOpened;
									}
									else
									{
										m_LvFlag[j, i].m_bTicket = false;
										m_LvFlag[j, i].m_eFlagState = FLAG_STATE.Locked;
										strPath = TxLvFlagLocked;
									}
								}
								else
								{
									if (UserInfo.Data.m_iLevel >= m_MapInfo[iPage, i].m_iRequiredLv &&
									    UserInfo.Data.m_iLevel < m_MapInfo[iPage, i + 1].m_iRequiredLv)
									{	// now stage
										m_LvFlag[j, i].m_eFlagState = FLAG_STATE.Normal;
										strPath = TxLvFlagNormal;
									}
									else if (UserInfo.Data.m_iLevel >= m_MapInfo[iPage, i + 1].m_iRequiredLv)
									{	// too low stage
										m_LvFlag[j, i].m_eFlagState = FLAG_STATE.Low;
										strPath = TxLvFlagLow;
									}
								}
								
								objLock = Instantiate(Resources.Load(strPath)) as GameObject;
								objLock.transform.parent = tmMap;
								objLock.transform.localPosition = Vector3.zero;	// for position
								
								ps = objLock.GetComponent("PackedSprite") as PackedSprite;
								ps.RenderCamera = m_camUI;
								
								// state icon set
								if (UnityUtil.GetChild(tmMap, "StateIcon", out tmChild))
								{
									ps = tmChild.gameObject.GetComponent("PackedSprite") as PackedSprite;
									ps.RenderCamera = m_camUI;
									
									// 맵의 상태에 따라 설정
									// start_mapicon
									if (m_LvFlag[j, i].m_eFlagState == FLAG_STATE.Locked)
									{
										ps.PlayAnim(0, 0);
										ps.PauseAnim();
									}
									else if (m_MapInfo[iPage, i].m_eIconState == MAP_ICON_STATE.New)
									{
										// Only a New location with required level 1 gets the guide
										// arrow, placed at (0, 27, -1) on its flag.
										if(m_MapInfo[iPage, i].m_iRequiredLv == 1)
										{
											m_bGuideMode = true;
											Vector3 vecArrowPos = new Vector3(0f, 27f, -1f);
											GuideObject.Instance.SetArrowParent(m_LvFlag[j, i].m_tmFlag);
											GuideObject.Instance.SetArrowTm(vecArrowPos, Vector3.zero);
											GuideObject.Instance.ActiveArrow(true);
										}
										ps.PlayAnim(0, 1);
										ps.PauseAnim();
									}
									else if (m_MapInfo[iPage, i].m_eIconState == MAP_ICON_STATE.Complete)
									{
										ps.PlayAnim(0, 2);
										ps.PauseAnim();
									}
									else
									{
										ps.Hide(true);
									}
									//end_mapicon
								}
								
								// Lv set
								if (UnityUtil.GetChild(tmMap, "Lv", out tmChild))
								{
									SpriteText st = tmChild.GetComponent("SpriteText") as SpriteText;
									// Shows e.g. "Lv. 15", coloured by the flag state chosen
									// above.
									st.Text = "Lv. " +
										m_MapInfo[iPage, i].m_iRequiredLv.ToString();
									switch (m_LvFlag[j, i].m_eFlagState)
									{
										case FLAG_STATE.Locked:
										{
											st.Color = new Color(0.313f, 0.313f, 0.313f);
										}
										break;
										case FLAG_STATE.Low:
										{
											st.Color = new Color(0.015f, 0.611f, 0.043f);
										}
										break;
										case FLAG_STATE.Normal:
										{
											st.Color = new Color(0.313f, 0.631f, 0.678f);
										}
										break;
										case FLAG_STATE.OpenedByTicket:
										{
											st.Color = new Color(0.945f, 0.4f, 0f);
											break;
										}
									}
								}
								
								// Name set
								if (UnityUtil.GetChild(tmMap, "Name", out tmChild))
								{
									SpriteText st = tmChild.GetComponent("SpriteText") as SpriteText;
									// Page 1, location 2 gives "M_0002_03_Name".
									string strKey = string.Format("M_{0:0000}_{1:00}_Name", iPage + 1, i + 1);
									Localization.SetSpriteText(st, strKey);
									switch (m_LvFlag[j, i].m_eFlagState)
									{
										case FLAG_STATE.Locked:
										{
											st.Color = new Color(0.388f, 0.388f, 0.388f);
										}
										break;
										case FLAG_STATE.Low:
										{
											st.Color = new Color(0.345f, 0.439f, 0.341f);
										}
										break;
										case FLAG_STATE.Normal:
										{
											st.Color = new Color(0.105f, 0.458f, 0.482f);
										}
										break;
										case FLAG_STATE.OpenedByTicket:
										{
											st.Color = new Color(0.564f, 0.258f, 0.023f);
											break;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	void MakeWorldMapEtc()
	{
	}

	void TapMap01Button()
	{
		SelectedLocation(0);
	}
	
	void TapMap02Button()
	{
		SelectedLocation(1);
	}
	
	void TapMap03Button()
	{
		SelectedLocation(2);
	}
	
	/// <summary>
	/// The contest popup opens even when SelectedLocation returns early because a swipe is running;
	/// closing it refreshes the current page's contest marker.
	/// </summary>
	void TapMap04Button()
	{
		SelectedLocation(3);
		
		string strNameKey = string.Format("M_{0:0000}_Name", m_iCurrMapPage + 1);
		// 이벤트 팝업 띄우기
		PopupContestCamera _popup = PopupContestCamera.InstantiateAndShow(strNameKey);
		_popup.m_delHide	= () =>
		{
			m_objContestLoc.UpdateContestData();
		};
	}

	void TapNextMapButton()
	{
		// Clamped to 3, then rebuilt at once through the MoveComplete handler with no slide.
		++m_iCurrMapPage;
		if (m_iCurrMapPage >= 4)
		{
			m_iCurrMapPage = 3;
		}

		UpdateMapPageMoveComplete();
	}

	void TapPrevMapButton()
	{
		--m_iCurrMapPage;
		if (m_iCurrMapPage < 0)
		{
			m_iCurrMapPage = 0;
		}

		UpdateMapPageMoveComplete();
	}

	/// <summary>
	/// Ignored unless the page is at rest. The selection is stored in WorldMapData and MapInfo
	/// before the lock check, so a locked map still becomes the current selection.
	/// </summary>
	void SelectedLocation(int nIdx)
	{
		// Playing other interactions
		if (m_eMapPageState != MAP_PAGE_STATE.Ready) return;

		WorldMapData.nSelMapPage = m_iCurrMapPage;
		WorldMapData.nSelLocIndex = nIdx;

		// The int casts do not change the text: page 0, location 1 gives "M_0001_02".
		MapInfo.m_strMapID = string.Format("M_{0:0000}_{1:00}", (int)(WorldMapData.nSelMapPage + 1), (int)(WorldMapData.nSelLocIndex + 1));

		String _templocation = string.Format("M_{0:0000}_{1:00}", WorldMapData.nSelMapPage + 1, WorldMapData.nSelLocIndex+1);
		if(LiveServiceInfo.ListMapLock.Contains(_templocation))
		{
			WorldMapLockPopup ();
			return;
		}
		// distortion is not popup.
		if(nIdx == 3)
			return;

		WorldMapPopUp();
	}

	/// <summary>
	/// Same guard and hide handling as WorldMapPopUp, but its command handler only closes the popup
	/// on No.
	/// </summary>
	void WorldMapLockPopup()
	{
		if (PopupCameraManager.StackSize > 0) return;

		m_popupWorldMap = PopupWorldmapCamera.Instantiate();
		m_popupWorldMap.m_delegateHide = DelegateWorldmapHide;
		m_popupWorldMap.m_delegateCommand =DelegateWorldmapCloseCommand;

		m_popupWorldMap.m_textYes.LocalizedText = "#PopupGofishingButton";
		
		string strNameKey = string.Format("M_{0:0000}_{1:00}_Name", WorldMapData.nSelMapPage + 1, WorldMapData.nSelLocIndex + 1);
		Localization.SetSpriteText(m_popupWorldMap.m_textTitle, strNameKey);
		Localization.ResizeMultilineLocalizedText(m_popupWorldMap.m_textTitle, strNameKey);

		m_popupWorldMap.Show();
	}

	/// <summary>
	/// Reads MapInfo.currentMap after SelectedLocation has set MapInfo.m_strMapID.
	/// </summary>
	void WorldMapPopUp()
	{
		if (PopupCameraManager.StackSize > 0) return;

		m_popupWorldMap = PopupWorldmapCamera.Instantiate();
		m_popupWorldMap.m_delegateHide = DelegateWorldmapHide;
		m_popupWorldMap.m_delegateCommand = DelegateWorldmapCommand;

		m_popupWorldMap.m_textBossName.LocalizedText = Localization.Get(MapInfo.currentMap.m_strBossFishID);
		m_popupWorldMap.m_textBossNameShadow.LocalizedText = m_popupWorldMap.m_textBossName.Text;

		// For the first location of the first page in guide mode, the arrow moves from the map
		// into the popup.
		if(m_bGuideMode	&&
			WorldMapData.nSelMapPage == 0	&&
			WorldMapData.nSelLocIndex == 0)
		{
			GuideObject.Instance.ActiveArrow(false);
			m_popupWorldMap.ActiveArrow(true);
		}

		string strNameKey = string.Format("M_{0:0000}_{1:00}_Name", WorldMapData.nSelMapPage + 1, WorldMapData.nSelLocIndex + 1);
		Localization.SetSpriteText(m_popupWorldMap.m_textTitle, strNameKey);
		Localization.ResizeMultilineLocalizedText(m_popupWorldMap.m_textTitle, strNameKey);
        
        SpriteText textYes = m_popupWorldMap.m_textYes as SpriteText;
		Localization.SetSpriteText(textYes, "#PopupGofishingButton");

        // Boss fish information
        FishData fdBossFish = GameData.GetFish(MapInfo.currentMap.m_strBossFishID);

		// Row 1 is the current page's slot, which is where the selected location lies; Locked
		// shows the gray style and every other state the blue one.
		switch (m_LvFlag[1, WorldMapData.nSelLocIndex].m_eFlagState)
		{
			case FLAG_STATE.Locked:
			{
				m_popupWorldMap.Show(fdBossFish, GetBossFishScale(), PopupWorldmapType.Gray);
			}
			break;
			case FLAG_STATE.Low:
			{
				m_popupWorldMap.Show(fdBossFish, GetBossFishScale(), PopupWorldmapType.Blue);
			}
			break;
			case FLAG_STATE.Normal:
			{
				m_popupWorldMap.Show(fdBossFish, GetBossFishScale(), PopupWorldmapType.Blue);
			}
			break;
			case FLAG_STATE.OpenedByTicket:
			{
				m_popupWorldMap.Show(fdBossFish, GetBossFishScale(), PopupWorldmapType.Blue);
			}
			break;
		}
	}

	/// <summary>
	/// Applies the same state-to-style mapping to an already open popup after a ticket purchase
	/// changed the flags.
	/// </summary>
	void RenewalWorldMapPopUp()
	{
		if (null == m_popupWorldMap) return;

		switch (m_LvFlag[1, WorldMapData.nSelLocIndex].m_eFlagState)
		{
			case FLAG_STATE.Locked:
			{
				m_popupWorldMap.SetUIType(PopupWorldmapType.Gray);
			}
			break;
			case FLAG_STATE.Low:
			{
				m_popupWorldMap.SetUIType(PopupWorldmapType.Blue);
			}
			break;
			case FLAG_STATE.Normal:
			{
				m_popupWorldMap.SetUIType(PopupWorldmapType.Blue);
			}
			break;
			case FLAG_STATE.OpenedByTicket:
			{
				m_popupWorldMap.SetUIType(PopupWorldmapType.Blue);
			}
			break;
		}
	}

	/// <summary>
	/// Fixed per-location table; any page or location it does not list, such as location 3, keeps
	/// the default 40.
	/// </summary>
	float GetBossFishScale()
	{
		float fScale = 40.0f;
		if (WorldMapData.nSelMapPage == 0)
		{
			if (WorldMapData.nSelLocIndex == 0)
			{
				fScale = 55;
			}
			else if (WorldMapData.nSelLocIndex == 1)
			{
				fScale = 55;
			}
			else if (WorldMapData.nSelLocIndex == 2)
			{
				fScale = 55;
			}
		}
		else if (WorldMapData.nSelMapPage == 1)
		{
			if (WorldMapData.nSelLocIndex == 0)
			{
				fScale = 40;
			}
			else if (WorldMapData.nSelLocIndex == 1)
			{
				fScale = 50;
			}
			else if (WorldMapData.nSelLocIndex == 2)
			{
				fScale = 55;
			}
		}
		else if (WorldMapData.nSelMapPage == 2)
		{
			if (WorldMapData.nSelLocIndex == 0)
			{
				fScale = 50;
			}
			else if (WorldMapData.nSelLocIndex == 1)
			{
				fScale = 40;
			}
			else if (WorldMapData.nSelLocIndex == 2)
			{
				fScale = 40;
			}
		}
		else if (WorldMapData.nSelMapPage == 3)
		{
			if (WorldMapData.nSelLocIndex == 0)
			{
				fScale = 50;
			}
			else if (WorldMapData.nSelLocIndex == 1)
			{
				fScale = 50;
			}
			else if (WorldMapData.nSelLocIndex == 2)
			{
				fScale = 50;
			}
		}
		return fScale;
	}

    /// <summary>
    /// Linear scan of the catch records comparing fish IDs case-insensitively.
    /// </summary>
    bool GotBossFish(string strBossID)
    {
        foreach (FishingRecord record in UserInfo.Data.m_listRecord)
        {
            if (string.Compare(record.m_strFishID, strBossID, true) == 0)
            {
                return true;
            }
        }
        return false;
    }

	// Map Popup
	void DelegateWorldmapHide(PopupWorldmapCamera _popup)
	{
		m_popupWorldMap = null;
		
		if (Input.touchCount > 0)
		{
			m_fDragOrgX = Input.GetTouch(0).position.x;
		}
		m_fDragOrgX = m_fDragCurrX;
		m_fDragPrevX = m_fDragCurrX;
		
		m_eMapPageState = MAP_PAGE_STATE.Ready;
		m_bValidInput = false;
	}

	/// <summary>
	/// Only No closes the lock popup; Yes does nothing.
	/// </summary>
	void DelegateWorldmapCloseCommand(PopupWorldmapCamera popup, bool yes)
	{
		if (!yes)
		{
			popup.Hide();
			return;
		}
	}

	/// <summary>
	/// No restores the guide arrow and closes. Yes goes fishing if the level is reached or the map
	/// was already entered by ticket. Otherwise, when a listed pre-open map is neither reached nor
	/// ticketed, a one-at-a-time message is shown. Only if that check passes is the ticket purchase
	/// popup offered.
	/// </summary>
	void DelegateWorldmapCommand(PopupWorldmapCamera popup, bool yes)
	{
		if (!yes)
		{
			if (m_bGuideMode)
			{
				GuideObject.Instance.ActiveArrow(true);
			}
			popup.ActiveArrow(false);

			popup.Hide();
			return;
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		{
			if (UserInfo.Data.m_iLevel >= MapInfo.currentMap.m_iRequiresLevel ||
				UserInfo.GetFirstEnter(MapInfo.currentMap.m_strID) != null)
			{	// Level up or Map ticket event
				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoFishing);
				
				// loading bar open
				LoadingCamera.BringIn(true);
				LoadingCamera.UpdateProgress(0.0f);

				// Stores whether the popup reports the boss as caught before the scene change.
				MapInfo.m_bGotCurrentMapBoss = popup.IsGotBoss();

				StartCoroutine(TapGoFishingAfter());
			}
			else
			{	// run limit not enough if run other map, a pop-up appears.
				//departure place  run if, you can buy the map
				if(GameData.IsMap(MapInfo.currentMap.m_strPreOpenMapID))
				{
					MapData preOpenedMap = GameData.GetMap(MapInfo.currentMap.m_strPreOpenMapID);
					bool isGreaterReqLevelNow = UserInfo.Data.m_iLevel >= preOpenedMap.m_iRequiresLevel;
					bool isBoughtTicketOpendMapReq = UserInfo.GetFirstEnter(preOpenedMap.m_strID) != null; // 入場回数が0未満ならマップチケットで入場している。
					if(!isGreaterReqLevelNow && !isBoughtTicketOpendMapReq)
					{
						if (m_popupPreOpenMap != null) return;
					
						string preOpendMapName = Localization.Get(preOpenedMap.m_strID+"_Name");
						string messageCannotBuy = Localization.Get ("#BuyMapTicketCannot", preOpendMapName);
						m_popupPreOpenMap = PopupCamera.InstantiateSimple (messageCannotBuy);
						m_popupPreOpenMap.m_delegateHide = (PopupCamera p) => 
						{
							m_popupPreOpenMap = null;
						};
						
						return;
					}
				}
		
				// Set before the duplicate check, so swipes stay blocked from here until
				// DelegatePopupLvLimitHide runs.
				m_bLvLimitPopUp = true;
	
				// If the level is not enough
				{	// Map cash buy popup
					int iMapReqLv = MapInfo.currentMap.m_iRequiresLevel;
					int iMapReqPrice = MapInfo.currentMap.m_iReqCash;
					
					if (m_popupLvLimit != null) return;
					
					m_popupLvLimit = PopupBuyCamera.Instantiate();
					
					m_popupLvLimit.m_textTitle.LocalizedText = "#BuyMapTicketWaitTitle";
					m_popupLvLimit.m_textDesc.LocalizedText = Localization.Get("LevelLimit", iMapReqLv, iMapReqPrice);
					
					m_popupLvLimit.m_delegateClose = DelegatePopupLvLimitHide;
					m_popupLvLimit.m_delegateYes = DelegatePopupLvLimitCommand;
					
					m_popupLvLimit.Init(0, iMapReqPrice);
					m_popupLvLimit.Show();
				}
			}
		}

	}

	void DelegatePopupLvLimitHide()
	{
		m_popupLvLimit = null;
		m_bLvLimitPopUp = false;
	}

	/// <summary>
	/// Sends a BUY_TICKET request for the selected map at its listed cash price; the reply arrives
	/// in Delegate_ResBuyCashItem.
	/// </summary>
	void DelegatePopupLvLimitCommand(PopupBuyCamera popup)
	{
		if (D.L) Debug.Log("DelegatePopupLvLimitCommand");

		FishingReqBuyCashItem req = new FishingReqBuyCashItem();

		req.m_strItemID = MapInfo.currentMap.m_strID;
		req.m_iCashPrice = MapInfo.currentMap.m_iReqCash;
		req.m_strAction = "BUY_TICKET";

		PhpManager.Instance.SendRequest(req, Delegate_ResBuyCashItem);
	}

	/// <summary>
	/// On failure the purchase popup stays open and a message is stacked: code -2 offers the cash
	/// shop, any other failure shows a generic notice. On success, map data and panels are rebuilt,
	/// the open location popup is restyled, and the purchase popup is closed.
	/// </summary>
	void Delegate_ResBuyCashItem(FishingResBuyCashItem res)
	{
		if (D.L) Debug.Log("Delegate_ResBuyCashItem(LvLimit)");

		//エラー時ポップアップ表示
		if (res.IsReturnFail)
		{
			if (res.IsReturn(-2))
			{
				PopupCamera popup = PopupCamera.Instantiate();
				popup.m_delegateHide = DelegatePopupLvLimitBuyHide;
				popup.m_delegateCommand = DelegatePopupLvLimitBuyNotEnoughCashCommand;
				
				Localization.SetSpriteText(popup.m_textContents, "#BuyMapTicketWait_NotEnoughCash");
				Localization.SetSpriteText(popup.m_buttonYes, "#BuyMapTicketButtonBuyCash");
				popup.Show();
			}
			else
			{
				PopupCamera popup = PopupCamera.Instantiate();
				popup.m_delegateHide = DelegatePopupLvLimitBuyHide;
				popup.m_delegateCommand = DelegatePopupLvLimitBuyCommand;
					
				Localization.SetSpriteText(popup.m_textContents, "#BuyMapTicketWaitFail");
				popup.Show();
			}
			return;
		}
		SetAllMapLv();
		MakeWorldMapChain();
		RenewalWorldMapPopUp();

		m_popupLvLimit.Hide();		// 팝업 닫기
		m_popupLvLimit = null;

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);
	}

	void DelegatePopupLvLimitBuyHide(PopupCamera popup)
    {
    }
    void DelegatePopupLvLimitBuyCommand(PopupCamera popup, bool yes)
    {
        popup.Hide();
    }

    /// <summary>
    /// Closes the message on both answers; only Yes opens the cash shop.
    /// </summary>
    void DelegatePopupLvLimitBuyNotEnoughCashCommand(PopupCamera popup, bool yes)
    {
        popup.Hide(); // 팝업 닫기

        if (!yes)
        {   // No
            return;
        }

        PopupCashV2Camera popupCashShop = PopupCashV2Camera.InstantiateCashShop();
        popupCashShop.m_delegateClose = DelegatePopupCashClose;
        popupCashShop.Show();

        return;
    }
    void DelegatePopupCashClose()
    {
    }

	/// <summary>
	/// Waits 0.1 s of scaled time after the button sound has started, then changes scene;
	/// TabBackAfter and LoadLevelAfter follow the same pattern.
	/// </summary>
	IEnumerator TapGoFishingAfter()
	{
		yield return new WaitForSeconds(0.1f);

		UnityScene.GoGame();
	}

	void TapStore()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// Replaces any earlier hide callback on the shared shop instance with one that does
		// nothing.
		ShopInfo.Instance.m_delegateHide = () =>
		{
		};
		ShopInfo.Instance.Show();
	}

	void TapQuest ()
	{
		PopupQuestV2Camera.Instance.m_delegateComplete = OnQuestComplete;
		PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.Default);
		PopupQuestV2Camera.Instance.Show();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
	}

	void OnQuestComplete()
	{
	}

	void OnQuestHide()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
	}

	void TapAqua()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoAqua);

		StartCoroutine(LoadLevelAfter("iQuariumV2Scene"));
	}

	void TapTournament()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonNotYet);
	}

	/// <summary>
	/// OnQuestHide is passed as the ranking popup's callback, so it plays the button sound.
	/// </summary>
	void TapRanking()
	{
		PopupRankingCamera.InstantiateAndShow(OnQuestHide);

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
	}
	void TapGacha()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		UnityScene.GoGacha();
	}

	/// <summary>
	/// Also reached from the top bar's pause button through TopbarV2UI.DelegatePause.
	/// </summary>
	void TapBack()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		StartCoroutine(TabBackAfter());
	}

	IEnumerator TabBackAfter()
	{
		yield return new WaitForSeconds(0.1f);

		UnityScene.GoMain();
	}

	IEnumerator LoadLevelAfter(string name)
	{
		yield return new WaitForSeconds(0.1f);

		UnityScene.Go(name);
	}
}
