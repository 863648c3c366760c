/*
 * Runs the credits scene. Init lays out title and name labels from two static tables into one
 * vertical column. It also sizes a dimming backdrop and a back button to the UI camera's
 * world-space screen size. Update then runs a state machine: in Scroll and LastCredit the column
 * rises at a fixed speed, and when the last credit reaches the bottom screen edge a distance on
 * TargetFishInfo is set and the state becomes LastCredit. Other code changes state through
 * SetUIObjectState, where WhiteOut hides every label and the backdrop. OnSceneEscape shows the
 * loading UI and leaves for the option scene.
 */
using UnityEngine;

public class CreditUIObject : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other objects can reach this scene's credit UI from their own Start onward;
	/// a second instance would overwrite it.
	/// </summary>
	public static CreditUIObject Instance;
	public PackedSprite m_spriteBlack;
	public Transform m_tmBack;
	public Transform m_tmLastCredit;
	/// <summary>
	/// One entry per credit section, indexed in parallel with m_strTitle and m_strName, so Init
	/// needs its length to be at most 21, the row count of those tables.
	/// </summary>
	public CreditData[] m_CreditData;

	Transform m_tmCredit;
	Vector2 m_vScreenSize;
	CreditProc m_CreditProc;
	/// <summary>
	/// Chosen in Init (Scroll), advanced by UpdateScroll and UpdateWhiteOut, or set from outside
	/// through SetUIObjectState.
	/// </summary>
	CREDIT_UI_STATE m_CreditState;

	/// <summary>
	/// Section headings in display order; entry i goes to m_CreditData[i].textTitle, and the last
	/// entry is the closing line, set 75 units below the section before it instead of 25.
	/// </summary>
	readonly static string[] m_strTitle = {
		"Project Director",
		"Executive Producer",
		"Fishing Team",
		"Producer",
		"Art Director",
		"Game Design",
		"Programming",
		"3D Art",
		"3D Animation",
		"UI Design",
		"Illustrator",
		"Project Manager",
		"Sound",
		"Localization",
		"Marketing Promotion",
		"Marketing AD",
		"Marketing Design",
		"QA",
		"Additional Development",
		"Special Thanks",
		"Thank you for playing",
	};

	/// <summary>
	/// Row i holds the names shown under heading i; Init reads m_strName[i][j] for each name label
	/// of section i, so every row needs at least as many entries as that section has labels.
	/// </summary>
	readonly static string[][] m_strName = {
		new string[] { "Tobin Marsh" },							// Project Director
		new string[] { "Delia Fenwick" },								// Executor Producer
		new string[] { "." },										// Fishing Team
		new string[] { "Orrin Vale" },							// Producer
		new string[] { "Mara Quill" },								// ATDIR
		new string[] { "Casper Dunmore", "Ilse Warrick" },			// GAME DESIGN
		new string[] { "Bram Holloway", "Nessa Thorne", "Quentin Ashby", "Rowan Pike" },	// PROGRAMMING
		new string[] { "Sefa Lindqvist", "Tamsin Corr" },				// 3D ART
		new string[] { "Wren Ostrander" },								// 3D ANIMATION
		new string[] { "Ezra Millbank" },							// UI DESIGN
		new string[] { "Fenna Rook" },							// 2D TALENT
		new string[] { "Gideon Tallis", "Hazel Brandt", "Idris Calloway", "Juno Farrow" },	// PM
		new string[] { "Kasimir Dole","Liesel Harrow"},				// SOUND
		new string[] { "Milo Crane", "Nadia Stroud", "Oskar Wendell", "Pia Lomax", "Rufus Kettle", "Selma Orwin", "Thea Bramble", "Ulric Fane", "Vera Kinsey", "Wyatt Grell","Xenia Pollard"},	// LOCALIZATION
		new string[] { "Yara Dunstan","Zane Whitlow","Alba Renshaw","Bastian Coyle","Celia Morrow" },			// MARKETING_PROMOTION
		new string[] { "Dorian Vesper", "Elsa Hartigan", "Felix Armitage", "Greta Sallow" },	// MARKETING_AD
		new string[] { "Hugo Penrose" },								// MARKETING_DESIGN
		new string[] { "Iris Calder", "Jasper Tolley", "Kira Ashdown", "Leon Marchetti", "Mina Oakes", "Nils Garrow", "Opal Kendrick", "Pavel Sorrel", "Rhea Dawlish", "Soren Blythe" },	// QA
		new string[] {"Talia Wynn", "Umar Halsey", "Viola Trent", "Walter Crisp", "Xavi Bellamy","Yvette Norcross","Zeke Fairweather"},	// ADDITIONAL_DEVELOPMENT
		new string[] {"Ada Kestrel","Boris Lund","Clara Voss","Dmitri Hale","Edith Marlow","Frode Innes","Gwen Sutter","Henrik Abbot","Ingrid Pell","Jonah Ferris","Katya Drummond","Lorcan Tate","Mirela Hask", "Nathaniel Quarry", "Odile Cranmer","Pascal Whit","Ronja Elder","GalraRex" },	// SPECIAL THANKS
		new string[] {"User"},										// THANK YOU
	};

	//---------------------------------------------------------------------------------------------
    // 씬에서 탈출
    //---------------------------------------------------------------------------------------------
    public void OnSceneEscape()
    {
        if (D.L)
            Debug.Log( "OnSceneEscape" );
		// Leaving the scene from here takes the same path as any other exit through OnExit.
		OnExit();
    }

	//---------------------------------------------------------------------------------------------
	void Awake() 
	{
		// Assigned in Awake rather than Start so the reference exists before any Start in the
		// scene runs.
		Instance = this;

		// PHP 메니져
		PhpManager php = PhpManager.Instance;
	}

	//---------------------------------------------------------------------------------------------
	void Start ()
	{
		// 로딩 UI 를 안보이게 한다.
		PluginManager.Instance.HideLoading(); 

		// 사용안된 Asset 을 언로드 한다.
		Resources.UnloadUnusedAssets();

		// Layout runs after hiding the loading UI and requesting unused asset unloading, which
		// runs asynchronously and is not waited on.
		Init();
	}

	//---------------------------------------------------------------------------------------------
	// 초기화
	//---------------------------------------------------------------------------------------------
	void Init()
	{
		// Starting in Scroll makes the column begin moving on the first Update after layout.
		m_CreditState = CREDIT_UI_STATE.Scroll;

		// 이런 케이스는 주의해야 한다.
		float fYPos = 0;
		// fYPos follows the world y of the lowest element placed so far, so each section hangs
		// below the one before it whatever its name count.
		float fOffsetY = 0;
		{
			Vector3 v3;
			Transform tmp;
			int nSize = m_CreditData.Length;
			for(int i = 0;i < nSize;++i)
			{
				// Title UI 위치 설정
				if(i > 0)
				{
					v3 = m_CreditData[i].m_tmParent.position;
					// Sections after the first sit 25 units under the previous section's lowest
					// element; the final closing section uses a 75-unit gap so it stands apart.
					if(i != nSize-1)
						v3.y  = fYPos - 25f;
					else
						v3.y  = fYPos - 75f;
					m_CreditData[i].m_tmParent.position = v3;
				}
				m_CreditData[i].textTitle.Text = m_strTitle[i];
				// The section at index 2 gets an orange heading; every other heading is a pale
				// gold.
				if(i != 2)
					m_CreditData [i].textTitle.Color = new Color(0.933f,0.854f,0.513f,1f);
				else
					m_CreditData [i].textTitle.Color = new Color(1f,0.554f,0f,1f);


				int nNameSize = m_CreditData[i].textName.Length;
				// A section with no name labels still advances fYPos: for the first section to its
				// parent's y (and its heading turns orange), otherwise to its heading's y.
				if(nNameSize <= 0)
				{
					if(i == 0)
					{
						m_CreditData[i].textTitle.Color = new Color(1f,0.517f,0f,1f);
						v3 = m_CreditData[i].m_tmParent.position;
						fYPos = v3.y;
					}
					else						
					{
						v3 = m_CreditData[i].textTitle.transform.position;
						fYPos = v3.y;
					}
					continue;
				}

				// Names start 14 units below the section parent, in local space.
				fOffsetY = -14;
				for(int j = 0;j < nNameSize;++j)
				{
					// Name UI 위치 설정
					m_CreditData[i].textName[j].Text = m_strName[i][j];
					tmp = m_CreditData[i].textName[j].transform;
					v3 = tmp.localPosition;
					// Each name is 8 units below the previous one: a section with three names puts
					// them at local y -14, -22 and -30, and fYPos ends at the world y of the
					// third.
					v3.y = fOffsetY-(j*8);
					tmp.localPosition = v3;
					fYPos = tmp.position.y;
				}
			}
		}			

		// 스프라이트 사이즈 설정
		Camera camera = GameObject.FindWithTag ("UICamera").GetComponent<Camera>();
		// The screen size in UI world units drives both the backdrop size and the button and start
		// positions below.
		UnityUtil.GetResolutionWorldSpace (camera, out m_vScreenSize);
		m_spriteBlack.SetSize(m_vScreenSize.x + 5f, m_vScreenSize.y + 5f);
		// Black Sprite 기본 위치 설정
		m_spriteBlack.transform.position = new Vector3(0f, 0f, 30f);
		// Adds 5 units to the backdrop so it overlaps the screen edges, puts it at z 30 behind the
		// credits, and sets its alpha to 0.391 so the scene shows through dimmed.
		UnityUtil.SetSpriteAlphaRecursive( m_spriteBlack.transform, 0.391f );

		// Credit 의 기본위치 설정
		m_tmCredit = transform;
		// The column starts a quarter screen height below centre, at z 10, in front of the
		// backdrop.
		m_tmCredit.position = new Vector3(0f, -m_vScreenSize.y*0.25f, 10f);

		// Back 버튼 설정
		UIButton buttonBack = m_tmBack.gameObject.GetComponent<UIButton>();
		float width = buttonBack.width;
		float height= buttonBack.height;
		// The button sends its callback to this component.
		buttonBack.scriptWithMethodToInvoke = this;
		// Places the back button in the top-left corner, inset by 0.6 of its own width and height,
		// at z 8 so it draws in front of the credits.
		m_tmBack.localPosition = new Vector3(-m_vScreenSize.x*0.5f + width*0.6f ,
											 m_vScreenSize.y*0.5f - height*0.6f ,8f);

		GameObject go = GameObject.FindWithTag("MainCamera");
		m_CreditProc = go.GetComponent<CreditProc>();
	}

	//---------------------------------------------------------------------------------------------
	// Update
	//---------------------------------------------------------------------------------------------
	void Update() 
	{ 
		// Idle and Ending do nothing each frame; any state not listed is also ignored.
		switch(m_CreditState) 
		{
			case CREDIT_UI_STATE.Idle:  	UpdateIdle();  		break; 
			case CREDIT_UI_STATE.Scroll: 	UpdateScroll();		break;
			case CREDIT_UI_STATE.LastCredit:UpdateLastCredit();	break;
			case CREDIT_UI_STATE.WhiteOut:	UpdateWhiteOut();	break;
			case CREDIT_UI_STATE.Ending:	UpdateEnding();		break;
		} 
	}

	//---------------------------------------------------------------------------------------------
	public void SetUIObjectState( CREDIT_UI_STATE eState )
	{
		// Takes effect on the next Update; no checks are made on the transition.
		m_CreditState = eState;
	}

	//-------------------------------------------------------------------------------------------------
	void UpdateIdle()
	{
	}

	//-------------------------------------------------------------------------------------------------
	void UpdateScroll()
	{
		// Moves the column before testing, so the switch can happen on the same frame the last
		// credit crosses the edge.
		UpdatePosition();

		//-------------------------------------------------------
		// Last Credit 이 찍히면 Last Credit 쪽으로 Fov 이동
		//-------------------------------------------------------
		if(m_tmLastCredit.position.y > -m_vScreenSize.y*0.5f)
		{
			// Fires once m_tmLastCredit rises above the bottom screen edge at -height/2; the state
			// change keeps this block from running again.
			TargetFishInfo.m_fVirtualDist = 10.45f;		// 최대 시나리오 애니메이션 거리
			m_CreditState = CREDIT_UI_STATE.LastCredit;	// 다음 상태로 변경
			return;
		}
	}

	//-------------------------------------------------------------------------------------------------
	void UpdateLastCredit()
	{
		// LastCredit keeps scrolling but no longer checks the edge.
		UpdatePosition();
	}

	//-------------------------------------------------------------------------------------------------
	void UpdateWhiteOut()
	{
		// Hides every heading and name label, then the backdrop, in one frame and drops to Idle so
		// this runs only once.
		int nLen = m_CreditData.Length;
		for(int i = 0;i < nLen;++i)
		{
			m_CreditData[i].textTitle.gameObject.SetActive(false);
			int nLen2 = m_CreditData[i].textName.Length;
			if(nLen2 <= 0)
				continue;

			for(int j = 0;j < nLen2;++j)
			{
				m_CreditData[i].textName[j].gameObject.SetActive(false);
			}
		}

		m_spriteBlack.gameObject.SetActive(false);
		m_CreditState = CREDIT_UI_STATE.Idle;
	}

	//---------------------------------------------------------------------------------------------
	void UpdateEnding()
	{
	}

	//-------------------------------------------------------------------------------------------------
	void UpdatePosition()
	{
        Vector3 pos = m_tmCredit.position;
		// Rises 15 world units per second regardless of frame rate; at 60 fps that is about 0.25
		// units per frame.
		pos.y += Time.deltaTime*15f;
		m_tmCredit.position = pos;
	}

	//---------------------------------------------------------------------------------------------
	// Exit
	//---------------------------------------------------------------------------------------------
	void OnExit()
	{
		if(D.L)
			Debug.LogWarning("OnExit");

		// The loading UI is shown before the scene change so it covers the transition.
		PluginManager.Instance.ShowLoading(); 
		UnityScene.GoOption(); // 씬 이동
		return;
	}

}
