using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupLandingSuccessCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Key for UserInfo.GetFirstEnter/AppendFirstEnter. ShowAfter opens the landing guide on its
	/// own only while this key is absent, then records it, so the guide opens automatically once.
	/// </summary>
	public const string str_showLandingGuide = "show_landingGuide_0000";

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy; ShowFinishAfter reaches the guide button through
    /// it.
    /// </summary>
    public static PopupLandingSuccessCamera Instance;
    /// <summary>
    /// Grade mark object created once in Start under m_tmFishLenGradePos; GetTransformLenGrade
    /// returns null until then.
    /// </summary>
    private GameObject m_objFishLenGrade = null;

	public Transform m_tmCenterBottom = null;
	public Transform m_tmBestRecord = null;
	public Transform m_tmRightBottom = null;
	public Transform m_tmRightCenter = null;
	public Transform m_tmFishName = null;
	public Transform m_tmFishInfo = null;
	public Transform m_tmFishMyBest = null;
	public Transform m_tmFishReward = null;
	public Transform m_tmButtons = null;
	public Transform m_tmFishLenGradePos = null;
	public Transform m_tmFishFullGrowthReward = null;
	public Transform m_tmStars = null;
	public Transform m_tmAllPointsText = null;
	/// <summary>
	/// All stars in this array share one parent; the star animation scales that parent through
	/// element 0, so the array must not be empty.
	/// </summary>
	public SpriteRoot[] m_imgStars = null;
	public SpriteRoot m_imgLine = null;
	public SpriteText m_textFishName = null;
	/// <summary>
	/// In each SpriteText array every element gets the same string; only element 0 is measured with
	/// TotalWidth, moved or given the UIAfterEffect.
	/// </summary>
	public SpriteText[] m_textFishLength = null;
	public SpriteText[] m_textPointValue = null;
	public SpriteText[] m_textPointString = null;
	public SpriteRoot m_imgArrowExp = null;
	public SpriteText[] m_textMoreExp = null;
	public SpriteRoot m_imgArrowGold = null;
	public SpriteText[] m_textMoreGold = null;
	public SpriteText[] m_textExp = null;
	public SpriteText[] m_textGold = null;
	public SpriteText m_textFishMyBestTitle = null;
	public SpriteText[] m_textFishMyBest = null;
	public SpriteText m_textFishGrowTitle = null;
	public SpriteText[] m_textFishGrow = null;
	public UIButton m_btnSkip = null;
	public UIButton m_btnAqua = null;
	public UIButton m_btnShare = null;
	public UIButton m_btnSell = null;
	public UIButton m_btnTutorialNext = null;
	public UIButton m_btnLandingGuide = null;
	public Transform m_tmStamp1 = null;
	public Transform m_tmStamp2 = null;
	public Transform m_tmStamp3 = null;
	public Transform m_tmStamp4 = null;
	public Transform m_tmStampStartPos = null;
	/// <summary>
	/// Played by ShowParticle after a rank change, in shuffled order. The separate m_particle array
	/// below is the one OnRankChangeClose stops.
	/// </summary>
	public ParticleSystem[] m_particles = null;
	public SpriteRoot m_imgStampBig = null;
	public SpriteRoot m_imgStampBoss = null;
	public SpriteRoot m_imgStampNewFish = null;
	public SpriteRoot m_imgStampNewRecord = null;
	public SpriteRoot m_imgStampSpecial = null;
	public SpriteRoot m_imgWorldAndFriendBestBG = null;
	public SpriteText m_textWorldBest = null;
	public SpriteText m_textFriendBest = null;
	public Transform m_tmFriendBest = null;
	public GameObject m_picFriendBest = null;
	public TextMesh m_textFriendBestName = null;
	public SpriteText m_textFriendBestName2 = null;
	public SpriteText m_textFriendBestFishLen = null;
	public SpriteText m_textFriendBestDate = null;
	public Transform m_tmWorldBest = null;
	public GameObject m_picWorldBest = null;
	public TextMesh m_textWorldBestName = null;
	public SpriteText m_textWorldBestName2 = null;
	public SpriteText m_textWorldBestFishLen = null;
	public SpriteText m_textWorldBestDate = null;

	public GameObject m_goContestRanking;
	public SpriteRoot m_imgContestMedal1 = null, m_imgContestMedal2 = null, m_imgContestMedal3 = null;
	public SpriteText m_textContestRank1 = null, m_textContestRank2 = null, m_textContestRank3 = null;
	public SpriteText m_textContestRecord1 = null, m_textContestRecord2 = null, m_textContestRecord3 = null;
	public SpriteText m_textContestMyRankTitle = null, m_textContestMyRank = null, m_textContestMyRecord = null;
	public SpriteRoot m_imgContestMyMedal1 = null, m_imgContestMyMedal2 = null, m_imgContestMyMedal3 = null;

	public Transform m_tmAquaCost;
	public SpriteRoot m_imgAquaGold;
	public SpriteRoot m_imgAquaCash;

	public SpriteRoot m_imgRankBlack;
	public Transform m_tmRankCenter;
	/// <summary>
	/// Top three friend and world entries. m_nHubUID is compared with UserInfo.HubUID to find the
	/// player's slot, the first entries feed the best panels, and RequestImage collects all six
	/// ids.
	/// </summary>
	public PopupLandingSuccessRankData m_rankdataFriend1 = new PopupLandingSuccessRankData();
	public PopupLandingSuccessRankData m_rankdataFriend2 = new PopupLandingSuccessRankData();
	public PopupLandingSuccessRankData m_rankdataFriend3 = new PopupLandingSuccessRankData();
	public PopupLandingSuccessRankData m_rankdataWorld1 = new PopupLandingSuccessRankData();
	public PopupLandingSuccessRankData m_rankdataWorld2 = new PopupLandingSuccessRankData();
	public PopupLandingSuccessRankData m_rankdataWorld3 = new PopupLandingSuccessRankData();
	public ParticleSystem[] m_particle;
	public SpriteRoot m_imgRankRibbonHalf;
	public SpriteRoot m_imgRankMedalHalf;
	public SpriteRoot m_imgRankGlowQuarter;
	public SpriteText m_textRankFishName;
	public SpriteText m_textRankMessage;
	public SpriteRoot m_imgWorldRankingBlue;
	public SpriteRoot m_imgWorldRankingWhite;
	public SpriteText  m_textWorldRanking;
	public SpriteRoot m_imgFriendRankingBlue;
	public SpriteRoot m_imgFriendRankingWhite;
	public SpriteText  m_textFriendRanking;
	public Transform m_tmRank1;
	public Transform m_tmRank2;
	public Transform m_tmRank3;
	public UIButton m_btnRankChangerClose;
	/// <summary>
	/// Row wrappers built in Start from m_tmRank1..3; GetRankChangePosition picks one of them as
	/// the player's row and the others as neighbours.
	/// </summary>
	private PopupLandingRankingItem m_rank1;
	private PopupLandingRankingItem m_rank2;
	private PopupLandingRankingItem m_rank3;

    /// <summary>
    /// Set by Show and called with no null check from ShowAfter, ShowFinishAfter, OnSell, OnAqua
    /// and HideAfter, so Show must receive a non-null callback.
    /// </summary>
    private DelegateEvent m_delegateEvent;

	//--
	private TimeAnimation m_aniBestRecord;
	private TimeAnimation m_aniFishName;
	private TimeAnimation m_aniFishInfo;
	private TimeAnimation m_aniFishMyBest;
	private TimeAnimation m_aniFishReward;
	private TimeAnimation m_aniButtons;
	private TimeAnimation m_aniRankChanger;
	private TimeAnimation m_aniRankChangerBG;
	private TimeAnimation m_aniFishInfoStars;
	private TimeAnimation m_aniFishInfoLen;
	private TimeAnimation m_aniFishInfoLenMark;
	private TimeAnimation m_aniFishInfoLenLine;
	private TimeAnimation m_aniFishInfoPoint;
	/// <summary>
	/// Set by Show. When true, only the next button is left on an active layer, and the point
	/// count, my-best panel, my-best title change and best-record panel are all skipped.
	/// </summary>
	private bool m_bSimpleUI = false;
	private bool m_bFriendRankChange = false;
	/// <summary>
	/// Stamp flags set by the caller before Show. Show clears all but boss for non-fish catches and
	/// keeps only new fish when both new fish and new record are set. SendFishReward copies them
	/// into the request and HideAfter resets them all.
	/// </summary>
	public bool m_bStampBoss = false;
	public bool m_bStampBig = false;
	public bool m_bStampSpecial = false;
	public bool m_bStampNewfish = false;
	public bool m_bStampNewrecord = false;
	/// <summary>
	/// Result values the caller writes before Show: star count, length, ranking points, exp and
	/// gold after and before the reward, and the fish id used as the name key.
	/// </summary>
	[HideInInspector] public int m_iSetStarCount;
	[HideInInspector] public float m_fSetFishLen;
	[HideInInspector] public float m_fSetPoint;
	[HideInInspector] public int m_iSetExp;
	[HideInInspector] public int m_iSetExpBefore;
	[HideInInspector] public int m_iSetGold;
	[HideInInspector] public int m_iSetGoldBefore;
	[HideInInspector] public string m_strSetFishID;
	/// <summary>
	/// m_bRankChange decides whether ShowAfter opens the rank changer; the friend and world flags
	/// add the second message line in OnFriendRank and OnWorldRank.
	/// </summary>
	public bool m_bRankChange = false;
	public bool m_bRankChangeFriend = false;
	public bool m_bRankChangeWorld = false;

	//----
	private string m_strContestRuleID = string.Empty;
	private int m_iContestMyRank = 0;
	private float m_fContestMyValue = 0f;
	private FishingContestRankData m_rankContest0 = new FishingContestRankData();
	private FishingContestRankData m_rankContest1 = new FishingContestRankData();
	private FishingContestRankData m_rankContest2 = new FishingContestRankData();
	/// <summary>
	/// Set when the reward response reports contest time over; HideAfter then reports
	/// ContestTimeover instead of Hide.
	/// </summary>
	public bool m_bContestTimover = false;

	//-----------
	private GradeMark m_gradeScript = null;
	/// <summary>
	/// Time.time of the last accepted button action; IsInputLock measures the gap from it.
	/// </summary>
	private float m_fBtnSelectTime;
	private GameObject m_objQuestMark = null;

	/// <summary>
	/// Textures stored asynchronously by RequestImage2, keyed by the user's picture and country
	/// strings from Hub2UserInfo rather than by hub id.
	/// </summary>
	public Dictionary<string, Texture> m_dicTexProfile = new Dictionary<string, Texture>();
	public Dictionary<string, Texture> m_dicTexCountry = new Dictionary<string, Texture>();

	//----

	public Transform GetTransformLenGrade()
	{
		if (m_objFishLenGrade != null)
			return m_objFishLenGrade.transform;
		return null;
	}

	/// <summary>
	/// A null response clears the rule id so Show hides the contest panel; req is read only when
	/// res is present. Up to three list entries are copied, and missing positions get a new
	/// FishingContestRankData. Show stops filling rows at the first entry whose rank is 0 or less.
	/// </summary>
	public void SetContestValue(FishingReqFish req, FishingResFish res)
	{
		if (res == null)
		{
			m_strContestRuleID = string.Empty;
			return;
		}

		m_strContestRuleID = req.m_strContestRuleID;
		m_iContestMyRank = res.m_iContestMyRank;
		m_fContestMyValue = res.m_fContestMyValue;

		BCryptList<FishingContestRankData> list = res.m_listContestRank;
		m_rankContest0 = (list.Count > 0) ? list[0] : new FishingContestRankData();
		m_rankContest1 = (list.Count > 1) ? list[1] : new FishingContestRankData();
		m_rankContest2 = (list.Count > 2) ? list[2] : new FishingContestRankData();
	}

    /// <summary>
    /// Initialised when the component is constructed, so IsSkip is also true during the first
    /// second after creation, not only after OnSkip.
    /// </summary>
    private System.DateTime m_dateSkip = System.DateTime.Now;

    public Camera GetCamera()
    {
        return GetComponent<Camera>();
    }

    public void OnEscape()
    {
        if (D.L) Debug.Log("Back button was not supported in LandingSuccess");
    }

	/// <summary>
	/// Returns false (input allowed) outside the tutorial-end state. Returns false when more than
	/// one second has passed since m_fBtnSelectTime, and false when no quest is complete. Every
	/// other path returns true. Example: press at 10.0 s, next press at 10.4 s with a completed
	/// quest: the gap 0.4 is not over 1, so the result is true and the handler returns early.
	/// </summary>
	private bool IsInputLock()
	{
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
			return false;

		if (Time.time - m_fBtnSelectTime > 1.0f)	// current time gap : 1 sec.
		{
			if (D.L) Debug.Log("Ignore input. Too fast input");
			return false;
		}

		List<QuestDataAndParam> listComplete = QuestInfo.Instance.GetCompleteList();
		if (listComplete == null || listComplete.Count == 0)
			return false;

		// Category match ignores case; the match only decides which log message is written before
		// true is returned.
		foreach (string strCategory in QuestInfo.ListForInGameLanding)
		{
			foreach (QuestDataAndParam quest in listComplete)
			{
				if (string.Compare(strCategory, quest.m_data.m_strCategory, true) == 0)
				{
					if (D.L) Debug.Log("Input lock. Exist quest complete popup.");
					return true;
				}
			}
		}

		return true;
	}

    /// <summary>
    /// Runs on instantiation, before Start, so Instance is usable right after Create returns.
    /// </summary>
    void Awake()
    {
        Instance = this;

        m_btnShare.transitions = UnityUtil.DefaultButtonAnimation();
        m_btnSell.transitions = UnityUtil.DefaultButtonAnimation();
        m_btnAqua.transitions = UnityUtil.DefaultButtonAnimation();
        m_btnTutorialNext.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnLandingGuide.transitions = UnityUtil.DefaultButtonAnimation();

        PictureManager.Instance.Nothing();
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Builds every TimeAnimation and anchors panels to the camera. Show uses these animations
    /// through HideJustAll, so Start must have run before Show. Half view height is
    /// orthographicSize and half width is orthographicSize*aspect; for size 160 and aspect 1.5,
    /// centre-bottom goes to y -160 and the contest panel to x -240.
    /// </summary>
    void Start()
    {
        UnityUtil.CheckRenderCamera(this, this.GetComponent<Camera>());
		UnityUtil.SetButtonScript(this);

		// Black rank backdrop is sized a little beyond the full screen (factor 1.1) and then
		// centred at the origin below.
		UnityUtil.SetFullSizeMore(m_imgRankBlack, 1.1f);
		UnityUtil.SetHalfImageToBar(m_imgRankMedalHalf);
		UnityUtil.SetHalfImageToBar(m_imgRankRibbonHalf);
		UnityUtil.SetQuarterImageToCircle(m_imgRankGlowQuarter);
		// Rank changer initialize
		Vector3 pos = m_imgRankBlack.transform.localPosition;
		pos.x = 0f;
		pos.y = 0f;
		m_imgRankBlack.transform.localPosition = pos;

		pos = m_tmCenterBottom.localPosition;
		pos.x = 0.0f;
		pos.y = - GetComponent<Camera>().orthographicSize;
		m_tmCenterBottom.localPosition = pos;
		
		pos = m_goContestRanking.transform.localPosition;
		pos.x = - GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect;
		m_goContestRanking.transform.localPosition = pos;

		// Best record panel eases its y from -50 to 0 with ExpoOut over 0.5 s; it is activated at
		// BeginShow and deactivated only after the hide has finished.
		m_aniBestRecord = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			Transform z = m_tmBestRecord;
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				z.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				z.gameObject.SetActive(false);
			}

			Vector3 pos0 = z.localPosition;
			pos0.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExpoOut, v, 1.0f, -50, 0);
			z.localPosition = pos0;
		});

		// Right-bottom anchor sits at the screen's right edge and bottom: for size 160 and aspect
		// 1.5 that is (240, -160).
		pos = m_tmRightBottom.localPosition;
		pos.x = GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect;
		pos.y = - GetComponent<Camera>().orthographicSize;
		m_tmRightBottom.localPosition = pos;

		pos = m_tmRightCenter.localPosition;
		pos.y = GetComponent<Camera>().orthographicSize;
		// Above a size of 100 the right-centre anchor rises by the excess as well: size 120 gives
		// y = 120 + 20 = 140.
		if (GetComponent<Camera>().orthographicSize > 100)
		{
			pos.y += GetComponent<Camera>().orthographicSize - 100;
		}
		m_tmRightCenter.localPosition = pos;

		// Fish name, info, my-best, reward and button panels all slide their x from 50 to -2 with
		// ExpoOut over 0.5 s.
		m_aniFishName = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			Transform ins = m_tmFishName;
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				ins.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				ins.gameObject.SetActive(false);
			}

			Vector3 lpos = ins.localPosition;
			lpos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExpoOut, v, 1.0f, 50, -2);
			ins.localPosition = lpos;
		});

		m_aniFishInfo = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			Transform ins = m_tmFishInfo;
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				// Length and point texts are blanked on entry so they stay empty until their own
				// animations fill them in ShowAfter.
				ins.gameObject.SetActive(true);
				foreach(SpriteText st in m_textFishLength)
				{
					st.Text = string.Empty;
				}
				foreach(SpriteText st in m_textPointValue)
				{
					st.Text = string.Empty;
				}
				foreach(SpriteText st in m_textPointString)
				{
					st.Text = string.Empty;
				}
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				ins.gameObject.SetActive(false);
			}

			Vector3 lpos = m_tmFishInfo.localPosition;
			lpos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExpoOut, v, 1.0f, 50, -2);
			ins.localPosition = lpos;
		});
		
		m_aniFishMyBest = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			Transform ins = m_tmFishMyBest;
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				ins.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				ins.gameObject.SetActive(false);
			}

			Vector3 lpos = ins.localPosition;
			lpos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExpoOut, v, 1.0f, 50, -2);
			ins.localPosition = lpos;
		});

		m_aniFishReward = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			Transform ins = m_tmFishReward;
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				m_tmFishReward.gameObject.SetActive(true);
				
				// Reward counters start at the before values, formatted with the current culture's
				// group separators; the ShowAfter count-up then moves them to the after values.
				string strExp = string.Format("{0:n0}", m_iSetExpBefore);
				foreach(SpriteText st in m_textExp)
				{
					st.Text = strExp;
				}
				strExp = string.Format("{0:n0}", m_iSetGoldBefore);
				foreach(SpriteText st in m_textGold)
				{
					st.Text = strExp;
				}
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_tmFishReward.gameObject.SetActive(false);
			}

			Vector3 lpos = ins.localPosition;
			lpos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExpoOut, v, 1.0f, 50, -2);
			ins.localPosition = lpos;
		});

		// Unlike the other panels, the position is written before the active state changes; Update
		// ticks PopupPriorityManager only while this animation reports IsShow.
		m_aniButtons = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			Transform ins = m_tmButtons;
			Vector3 lpos = ins.localPosition;
            lpos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExpoOut, v, 1.0f, 50, -2);
			ins.localPosition = lpos;

			if (ani == TimeAnimation.Ani.BeginShow)
			{
				ins.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				ins.gameObject.SetActive(false);
			}
		});

		// Stars fade in while shrinking: i1 runs 0 to 1 over 0.3 s and scale is 2 - i1, so halfway
		// the parent is at 1.5 and alpha is 0.5.
		m_aniFishInfoStars = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani)
		{
			float i1 = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1.0f, 0, 1);
			Vector3 scale = new Vector3(2f - i1, 2f - i1, 1);
			Color color = new Color(1f, 1f, 1f, i1);

			foreach (SpriteRoot ins in m_imgStars)
			{
				ins.Color = color;
			}

			m_imgStars[0].transform.parent.localScale = scale;
			
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				// Stars are centred with 8.25 spacing: for 3 stars fSum = 16.5 and fStart = -8.25,
				// giving x = -8.25, 0, 8.25. Later stars continue the row at 16.5 and beyond but
				// get layer 14 instead of 13.
				int iStarCount = m_iSetStarCount;
				float iSpace = 8.25f;
				float fSum = (iStarCount - 1) * iSpace;
				float fStart = - (fSum/2);
				for (int i = 0; i < m_imgStars.Length; i++)
				{
					m_imgStars[i].gameObject.layer = (i < iStarCount) ? 13 : 14;
                    // pos is Start's local captured by this lambda, so each frame writes into that
                    // shared variable.
                    pos = m_imgStars[i].transform.localPosition;
                    pos.x = fStart + i * iSpace;
					m_imgStars[i].transform.localPosition = pos;
				}
			}
			else if (ani == TimeAnimation.Ani.EndShow)
			{
				// The layer set at BeginShow doubles as the marker of counted stars; only layer 13
				// stars get the after effect.
				foreach (SpriteRoot ins in m_imgStars)
				{
					if (ins.gameObject.layer != 13)
						continue;
					ins.gameObject.GetComponent<UIAfterEffect>().Show();
				}
			}
		});

		// Length text fades and shrinks like the stars; the localized length is written at
		// BeginShow, which the grade mark animation depends on for its width.
		m_aniFishInfoLen = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani)
		{
			float i1 = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1.0f, 0, 1);
			Vector3 scale = new Vector3(2f - i1, 2f - i1, 1);
			foreach(SpriteText ins in m_textFishLength)
			{
				Color color = ins.Color;
				color.a = i1;
				ins.Color = color;
			}

			m_textFishLength[0].transform.localScale = scale;
			
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				foreach(SpriteText ins in m_textFishLength)
				{
					ins.LocalizedText = Localization.GetLengthOfFish(m_fSetFishLen);
				}
			}
			if (ani == TimeAnimation.Ani.EndShow)
			{
				m_textFishLength[0].gameObject.GetComponent<UIAfterEffect>().Show();
			}
		});

		// Loaded only once per instance, scaled to 1.2 and hidden until the grade mark animation
		// sets a grade.
		if (m_objFishLenGrade == null)
		{
			m_objFishLenGrade = UnityUtil.LoadGradeMark(m_tmFishLenGradePos, new Vector3(0f, 0f, -0.1f));
			Vector3 scale1 = m_objFishLenGrade.transform.localScale;
			scale1.x = scale1.y = 1.2f;
			m_objFishLenGrade.transform.localScale = scale1;

			m_gradeScript = m_objFishLenGrade.GetComponent<GradeMark>() as GradeMark;
			m_gradeScript.HideAllObject();
		}

		m_aniFishInfoLenMark = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani)
		{
			float i1 = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1.0f, 0, 1);
			Vector3 scale = new Vector3(2f - i1, 2f - i1, 1);
            Color color = new Color(1f, 1f, 1f, i1);

			m_gradeScript.SetGradeColor(color);

			m_objFishLenGrade.transform.parent.localScale = scale;
			
			// Grade is read from TargetFishInfo, and the mark is placed just right of the length
			// text: x = text x + half its width + 6.5. For text at 0 with width 30, the mark goes
			// to 21.5.
			if (ani == TimeAnimation.Ani.BeginShow)
			{
				m_gradeScript.SetGrade(TargetFishInfo.m_iFishGrade);

				// text width

				Vector3 pos0 = m_tmFishLenGradePos.transform.localPosition;
				pos0.x = m_textFishLength[0].transform.localPosition.x + m_textFishLength[0].TotalWidth * 0.5f + 6.5f;
				m_tmFishLenGradePos.localPosition = pos0;
			}
			else if (ani == TimeAnimation.Ani.EndShow)
			{
			}
		});
		
		// Divider alpha follows progress v directly; the layer switches between 13 on show and 14
		// after hide.
		m_aniFishInfoLenLine = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani)
		{
			Color color = m_imgLine.Color;
			color.a = v;
			m_imgLine.Color = color;

			if (ani == TimeAnimation.Ani.BeginShow)
			{
				m_imgLine.gameObject.layer = 13;
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_imgLine.gameObject.layer = 14;
			}
		});

		// Points count up as m_fSetPoint * v, truncated to int. The value and label are spread
		// around the centre by their combined width plus 3: widths 20 and 40 give total 63, value
		// at x -31.5 and label at 31.5. The counting sound runs from BeginShow to EndShow.
		m_aniFishInfoPoint = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			float fPoint = m_fSetPoint * v;
			float fWidthPoint = 0f;
			float fWidthStr = 0f;
			float fWidthAll = 0f;

			string vs = "Ranking Points";
			foreach(SpriteText ins in m_textPointString)
			{
				ins.Text = vs;
			}
			fWidthStr = m_textPointString[0].TotalWidth;

			string vp = string.Format("{0:n0}", (int)fPoint);
			foreach(SpriteText ins in m_textPointValue)
			{
				ins.Text = vp;
			}
			fWidthPoint = m_textPointValue[0].TotalWidth;

			fWidthAll = fWidthPoint + fWidthStr + 3;

			pos = m_textPointValue[0].transform.localPosition;
			pos.x = - fWidthAll * 0.5f;
			m_textPointValue[0].transform.localPosition = pos;

            pos = m_textPointString[0].transform.localPosition;
            pos.x = fWidthAll * 0.5f;
			m_textPointString[0].transform.localPosition = pos;

			if (ani == TimeAnimation.Ani.EndShow)
			{
				m_textPointValue[0].gameObject.GetComponent<UIAfterEffect>().Show();
				m_textPointString[0].gameObject.GetComponent<UIAfterEffect>().Show();

				InGameProc.SafeStopEffectSound(INGAME_EFFECT_SOUND.CountLength);
			}
			else if (ani == TimeAnimation.Ani.BeginShow)
			{
				InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.CountLength);
			}
		});

		// fit sizes
		float margin = 36.8768f;
		float fTopBorder = m_imgWorldAndFriendBestBG.transform.position.y;
		float fBottomBorder = m_tmFishMyBest.position.y - 5;
		float fTotalHeight = fBottomBorder - fTopBorder - margin;
		float fHalfHeight = fTotalHeight / 3 * 2;

		pos = m_tmButtons.position;
		pos.y = fTopBorder + fHalfHeight + margin / 2f;
		m_tmButtons.position = pos;

        // Background spans the full view width times 1.1 (528 for size 160 and aspect 1.5) and is
        // then re-meshed as a 3x3 stretch.
        m_imgWorldAndFriendBestBG.width = GetComponent<Camera>().orthographicSize * 2 * GetComponent<Camera>().aspect * 1.1f;
		m_imgWorldAndFriendBestBG.SetCustomMeshResize3x3();

        pos = m_tmWorldBest.transform.localPosition;
        pos.x = GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect * -1;
        m_tmWorldBest.transform.localPosition = pos;

        pos = m_textWorldBest.transform.parent.localPosition;
        pos.x = GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect * -0.5f;
        m_textWorldBest.transform.parent.localPosition = pos;

		pos = m_tmFriendBest.transform.localPosition;
		pos.x = -1.86f;
		m_tmFriendBest.transform.localPosition = pos;

        pos = m_textFriendBest.transform.parent.localPosition;
        pos.x = GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect * 0.5f;
        m_textFriendBest.transform.parent.localPosition = pos;
		
		m_textWorldBest.LocalizedText = "#Landing_WorldBest";
		m_textFriendBest.LocalizedText = "#Landing_FriendBest";

		// rank changer
		m_rank1 = new PopupLandingRankingItem(m_tmRank1);
		m_rank2 = new PopupLandingRankingItem(m_tmRank2);
		m_rank3 = new PopupLandingRankingItem(m_tmRank3);

		m_btnRankChangerClose.LocalizedText = "#Error_Done";

		m_textWorldRanking.LocalizedText = "#Landing_WorldRanking";
		m_textFriendRanking.LocalizedText = "#Landing_FriendRanking";

		m_aniRankChanger = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani)
		{
			Transform ins = m_tmRankCenter;

			Vector3 lpos = ins.localPosition;
			lpos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExpoOut, v, 1, -200, 0);
			ins.localPosition = lpos;

			if (ani == TimeAnimation.Ani.EndHide)
			{
				ins.gameObject.SetActive(false);
			}
			else if (ani == TimeAnimation.Ani.BeginShow)
			{
				ins.gameObject.SetActive(true);
			}
		});

		m_aniRankChangerBG = new TimeAnimation(0.5f, delegate(float v, TimeAnimation.Ani ani)
		{
			Color color = m_imgRankBlack.Color;
			color.a = v * 0.5f;
			m_imgRankBlack.Color = color;

			if (ani == TimeAnimation.Ani.EndHide)
			{
				m_imgRankBlack.gameObject.SetActive(false);
				m_imgRankBlack.gameObject.layer = 14;
			}
			else if (ani == TimeAnimation.Ani.BeginShow)
			{
				m_imgRankBlack.gameObject.layer = 8;
				m_imgRankBlack.gameObject.SetActive(true);
			}
		});
		
		// name change
		Vector3 swap0 = m_textWorldBest.transform.parent.localPosition;
		Vector3 swap1 = m_textFriendBest.transform.parent.localPosition;
		m_textWorldBest.transform.parent.localPosition = swap1;
		m_textFriendBest.transform.parent.localPosition = swap0;
		
		// position change
		swap0 = m_tmWorldBest.localPosition;
		swap1 = m_tmFriendBest.localPosition;
		m_tmWorldBest.localPosition = swap1;
		m_tmFriendBest.localPosition = swap0;

        // The popup starts hidden and inactive; Show is what activates it.
        HideJustAll();
        gameObject.SetActive(false);

		m_imgArrowExp.gameObject.SetActive(false);
		m_imgArrowGold.gameObject.SetActive(false);

		// Under this platform flag the share button is hidden and sell and aqua are moved to y 0.
		if (PluginCommonSetting.IsSamsung)
		{
			pos = m_btnSell.transform.localPosition;
			pos.y = 0;
			m_btnSell.transform.localPosition = pos;
			pos = m_btnAqua.transform.localPosition;
			pos.y = 0;
			m_btnAqua.transform.localPosition = pos;

			m_btnShare.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// The glow turns 45 degrees per second. All thirteen animations are stepped here, so they only
    /// progress while the object is active.
    /// </summary>
    void Update()
    {
		m_imgRankGlowQuarter.transform.Rotate(Vector3.forward, Time.deltaTime * 45);
        m_aniBestRecord.Update();
        m_aniFishName.Update();
        m_aniFishInfo.Update();
		m_aniFishMyBest.Update();
        m_aniFishReward.Update();
        m_aniButtons.Update();
		m_aniRankChanger.Update();
		m_aniRankChangerBG.Update();
		m_aniFishInfoStars.Update();
		m_aniFishInfoLenMark.Update();
		m_aniFishInfoLen.Update();
		m_aniFishInfoLenLine.Update();
		m_aniFishInfoPoint.Update();

		if (m_aniButtons.IsShow)
		{
			PopupPriorityManager.Update();
		}
	}

	/// <summary>
	/// Waits half a second in a coroutine before queueing the login recommendation popup through
	/// PopupPriorityManager.
	/// </summary>
	private void ShowPopup_RecommendHub(string strTitle, string strDesc)
	{
        if (D.L) Debug.Log("ShowPopup_RecommendHub");

		StartCoroutine(ShowPopup_RecommendHubAfter(strTitle, strDesc));
	}
	
	/// <summary>
	/// Second chance shown when the recommendation is postponed; only a yes in its second choice
	/// opens the hub login view.
	/// </summary>
	private void ShowReconfirm()
	{
		// popup
		PopupSimpleConfirmCamera popup = PopupSimpleConfirmCamera.Instantiate();
		popup.Init(
			"#GuestReconfirmTitle", 
			"#GuestReconfirmDesc", 
			"#GuestReconfirmInfo", 
			"#GuestReconfirmWarning");

		popup.Show();
		popup.m_delCommand = delegate(PopupSimpleConfirmCamera p, bool bYes1, bool bYes2)
		{
			p.Hide();
			if (bYes2)
			{
				PluginManager.Instance.ShowHubLoginView();
			}
		};
	}

	private IEnumerator ShowPopup_RecommendHubAfter(string strTitle, string strDesc)
	{
		yield return new WaitForSeconds(0.5f);

		PopupConfirmCamera popup = PopupConfirmCamera.Instantiate();
		popup.Init(strTitle, strDesc);
		// The reward values passed here are constants; the popup does not read them from the
		// catch.
		popup.SetReward(string.Empty, 0, 5);
		
		PopupPriorityManager.ShowRequest(popup);
		
		popup.m_delCommand = delegate(PopupConfirmCamera p, bool bLater, bool bYes)
		{
			p.Hide();
			if (bLater)
			{
				ShowReconfirm();
			}
			else if (bYes)
			{
				PluginManager.Instance.ShowHubLoginView();
			}
		};
	}

	private IEnumerator OnFacebookShareFish()
	{
		yield return null;
		
		if (D.L) Debug.Log("OnFacebookShareFish");
	}

	/// <summary>
	/// Sends an analytics event tagged with the player's level; the posted json is only logged.
	/// </summary>
	private void OnFacebookShareFish2(string json)
	{
		if (D.L) Debug.Log("OnFacebookShareFish2: " + json);

		KontagentWrapper.SendEvent(
			"FB_Post", 
			string.Empty, 
			string.Empty, 
			"FB_Post", 
			UserInfo.Data.m_iLevel, 0);
	}

	/// <summary>
	/// Undoes what ShowAfter did when the rank changer opened: re-enables the in-game post-hanging
	/// update and hides the changer and its backdrop.
	/// </summary>
	private void OnRankChangeClose()
	{
		if (D.L) Debug.Log("OnRankChangeClose");

		if (UnityScene.IsInGame)
		{
			Singleton<InGameProc>.Instance.m_FishObject.m_bUpdatePostHanging = true;
		}

		m_aniRankChangerBG.Show(false);
		m_aniRankChanger.Show(false);
		
		foreach(ParticleSystem ps in m_particle)
		{
			ps.Stop();
		}
	}

	/// <summary>
	/// Switches the rank changer to the friend tab (layer and colour swap) and loads the friend top
	/// three into the rows. Unlike ShowAfter, it places rows straight at their final positions with
	/// no animation.
	/// </summary>
	private void OnFriendRank()
	{
		if (D.L) Debug.Log("OnFriendRank");
		
		if (m_aniRankChanger.IsShow)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		}
		
		m_imgFriendRankingWhite.gameObject.layer = 14;
		m_imgFriendRankingBlue.gameObject.layer = 13;
		m_textFriendRanking.Color = ShopInfo.colorTabWhite;
		m_imgWorldRankingWhite.gameObject.layer = 8;
		m_imgWorldRankingBlue.gameObject.layer = 14;
		m_textWorldRanking.Color = ShopInfo.colorTabBlue;
		
		PopupLandingSuccessRankData[] arrRanker = new PopupLandingSuccessRankData[]{m_rankdataFriend1, m_rankdataFriend2, m_rankdataFriend3};

		// myrank is the player's index among the three entries, or 3 if absent. Example: the
		// player is the third entry, so myrank = 2 and m_rank3 becomes the player's row.
		int myrank = 0;
		foreach (PopupLandingSuccessRankData ranker in arrRanker)
		{
			if (ranker.m_nHubUID == UserInfo.HubUID)
			{
				break;
			}
			myrank++;
		}

		m_rank1.SetRankData(arrRanker[0]);
		m_rank2.SetRankData(arrRanker[1]);
		m_rank3.SetRankData(arrRanker[2]);

		PopupLandingRankingItem rank_me = null;
		PopupLandingRankingItem[] rank_other = null;
		Vector3 target_me = Vector3.zero;
		Vector3[] target_other = null;
		bool show_ani = GetRankChangePosition(myrank, out rank_me, out rank_other, out target_me, out target_other);
		if (show_ani)
		{
			rank_me.SetAlpha(0f);
			rank_me.m_tm.localPosition = target_me;

			foreach (PopupLandingRankingItem rank in rank_other)
			{
				rank.m_tm.localScale = new Vector3(0.8f, 0.8f, 1f);
			}

			Vector3 scale = Vector3.one;
			float f = 1;
			for (int plus = 0; plus < rank_other.Length; plus++)
			{
				Vector3 pos = target_other[plus];
				// With f = 1 the interpolation is read at its end, and both endpoints are the
				// target y, so each neighbour lands on its target; the player's row gets the end
				// scale 0.9.
				pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuintOut, f, 1, target_other[plus].y, target_other[plus].y);
				rank_other[plus].m_tm.localPosition = pos;
				rank_other[plus].SetAlpha(f);
			}
			
			scale.x = scale.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuintOut, f, 1, 2, 0.9f);
			rank_me.m_tm.localScale = scale;
			rank_me.SetAlpha(f * 2f);
		}
		else
		{
			for (int i = 0; i < rank_other.Length; i++)
			{
				rank_other[i].m_tm.localScale = new Vector3(0.8f, 0.8f, 1f);
				rank_other[i].m_tm.localPosition = target_other[i];
				rank_other[i].SetAlpha(1);
			}
		}

		// Shows the congratulation line, plus a ranker line when m_bRankChangeFriend is set, and
		// fits it to three lines.
		string strText = string.Empty;
		if (m_bRankChangeFriend)
		{
			strText = strText + Localization.Get("#Landing_Congratulations") + "\n";
			strText += Localization.Get("#Landing_YouAreRankerFriend");
		}
		else
		{
			strText += Localization.Get("#Landing_Congratulations");
		}
		m_textRankMessage.LocalizedText = strText;
		Localization.ResizeToCustomLineLocalizedText(m_textRankMessage, m_textRankMessage.Text, 3);
	}
	
	/// <summary>
	/// Mirror of OnFriendRank for the world tab, reading the world entries and m_bRankChangeWorld.
	/// </summary>
	private void OnWorldRank()
	{
		if (D.L) Debug.Log("OnWorldRank");
		
		if (m_aniRankChanger.IsShow)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		}
		
		m_imgWorldRankingWhite.gameObject.layer = 14;
		m_imgWorldRankingBlue.gameObject.layer = 13;
		m_textWorldRanking.Color = ShopInfo.colorTabWhite;
		m_imgFriendRankingWhite.gameObject.layer = 8;
		m_imgFriendRankingBlue.gameObject.layer = 14;
		m_textFriendRanking.Color = ShopInfo.colorTabBlue;

		PopupLandingSuccessRankData[] arrRanker = new PopupLandingSuccessRankData[]{m_rankdataWorld1, m_rankdataWorld2, m_rankdataWorld3};

		int myrank = 0;
		foreach (PopupLandingSuccessRankData ranker in arrRanker)
		{
			if (ranker.m_nHubUID == UserInfo.HubUID)
			{
				break;
			}
			myrank++;
		}

		m_rank1.SetRankData(m_rankdataWorld1);
		m_rank2.SetRankData(m_rankdataWorld2);
		m_rank3.SetRankData(m_rankdataWorld3);

		PopupLandingRankingItem rank_me = null;
		PopupLandingRankingItem[] rank_other = null;
		Vector3 target_me = Vector3.zero;
		Vector3[] target_other = null;
		bool show_ani = GetRankChangePosition(myrank, out rank_me, out rank_other, out target_me, out target_other);
		if (show_ani)
		{
			rank_me.SetAlpha(0f);
			rank_me.m_tm.localPosition = target_me;

			foreach (PopupLandingRankingItem rank in rank_other)
			{
				rank.m_tm.localScale = new Vector3(0.8f, 0.8f, 1f);
			}

			Vector3 scale = Vector3.one;
			float f = 1;
			for (int plus = 0; plus < rank_other.Length; plus++)
			{
				Vector3 pos = target_other[plus];
				pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuintOut, f, 1, target_other[plus].y, target_other[plus].y);
				rank_other[plus].m_tm.localPosition = pos;
				rank_other[plus].SetAlpha(f);
			}
			
			scale.x = scale.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuintOut, f, 1, 2, 0.9f);
			rank_me.m_tm.localScale = scale;
			rank_me.SetAlpha(f * 2f);
		}
		else
		{
			for (int i = 0; i < rank_other.Length; i++)
			{
				rank_other[i].m_tm.localScale = new Vector3(0.8f, 0.8f, 1f);
				rank_other[i].m_tm.localPosition = target_other[i];
				rank_other[i].SetAlpha(1);
			}
		}

		string strText = string.Empty;
		if (m_bRankChangeWorld)
		{
			strText = strText + Localization.Get("#Landing_Congratulations") + "\n";
			strText += Localization.Get("#Landing_YouAreRankerWorld");
		}
		else
		{
			strText += Localization.Get("#Landing_Congratulations");
		}
		m_textRankMessage.LocalizedText = strText;
		Localization.ResizeToCustomLineLocalizedText(m_textRankMessage, m_textRankMessage.Text, 3);
	}

	/// <summary>
	/// Builds the reward request from the static TargetFishInfo values, the stamp flags, the
	/// aquarium target and the contest running on the current map (empty id if none). The points go
	/// from int m_iFishPoint into the float field.
	/// </summary>
	public void SendFishReward(string strAquariumID, int iAquaMaxSize)
	{
		FishingReqFishReward req = new FishingReqFishReward();

		req.m_strMapID = MapInfo.currentMap.m_strID;
		req.m_strFishID = TargetFishInfo.currentFish.m_strID;
        req.m_fFightingTime = TargetFishInfo.m_fRunTime;
        req.m_fFishLength = TargetFishInfo.m_fFishLength;
        req.m_fFishPoint = TargetFishInfo.m_iFishPoint;
		req.m_iAddExp = TargetFishInfo.m_iFishExp;
		req.m_iAddGold = TargetFishInfo.m_iFishGold;
		req.m_strAddItemID = TargetFishInfo.m_strFishItemID;
		req.m_strAquariumID = strAquariumID;
		req.m_iAquariumMaxSize = iAquaMaxSize;

		req.m_bStampBoss = m_bStampBoss;
		req.m_bStampSpecial = m_bStampSpecial;
		req.m_bStampBigFish = m_bStampBig;
		req.m_bStampNewRecord = m_bStampNewrecord;
		req.m_bStampNewFish = m_bStampNewfish;
		req.m_bBoosterGold = TargetFishInfo.m_bUseGoldBooster;

		req.m_iFishGrade = TargetFishInfo.m_iFishGrade;

		string strContestID = string.Empty;
		FishingContest contest = ContestInfo.GetCurrentContestData(MapInfo.currentMap.m_strID);
		if (contest != null)
		{
			strContestID = contest.m_strID;
		}
		req.m_strContestID = strContestID;

		PhpManager.Instance.SendRequest(req, delegate(FishingResFishReward res)
		{
			// A failed response shows an error and leaves the popup open; every other path ends in
			// Hide and a one-second input lock.
			if (res.IsReturnFail)
			{
				PopupCamera.InstantiateSimple("#AddAquaFishFail");
				return;
			}

			if (res.m_bContestTimeover)
			{
				m_bContestTimover = true;
			}

			// Aquarium quest progress counts only after the tutorial and only when a positive
			// aquarium size was sent.
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd
				&& iAquaMaxSize > 0)
			{
				UserInfo.UpdateQuestAddAquaFish(TargetFishInfo.currentFish.m_strID);
			}

			UserInfo.PlayData.m_iCatchCount++;

			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoAqua);
			UserInfo.Save();

			Hide();

			PluginManager.LockInputTimer(1f);
		});
	}

	/// <summary>
	/// Drops any previous mark, then looks for a doing quest of category fishtank with condition
	/// add on the current map (case-insensitive). It matches if the quest targets all fish, or this
	/// fish while unfinished. Only then a new mark is put on the aqua button.
	/// </summary>
	private void UpdateQuestMark()
	{
		if (m_objQuestMark != null)
		{
			DestroyImmediate(m_objQuestMark);
		}
		
		List<QuestDataAndParam> listQuest = QuestInfo.Instance.GetDoingQuestList();

		bool bExist = false;
		string strCurMap = MapInfo.currentMap.m_strID;
		foreach(QuestDataAndParam ins in listQuest)
		{
			if (ins.m_data.m_strCategory == "fishtank" && ins.m_data.m_strPerformCondition == "add")
			{
				if (string.Compare(strCurMap, ins.m_data.m_strMap, true) != 0)
					continue;

				if (ins.CheckTargetAll())
				{
					bExist = true;
					break;
				}
				else if (ins.CheckPerformTarget(TargetFishInfo.currentFish.m_strID) && ins.IsComplete == false)
				{
					bExist = true;
					break;
				}
			}
		}

		if (bExist == false)
			return;

		float ox = 0f;
		float oy = 7f;

		m_objQuestMark = UnityUtil.LoadQuestMark(m_btnAqua.transform, new Vector3(ox, oy, -1f));
	}

	/// <summary>
	/// Shows what finishing the fish's growth is worth. The gold value is catch gold + m_iGrowthMax
	/// * per-grade gold: 100 + 5 * 20 = 200. A cash cost, when set, wins over gold; bShow false or
	/// no value gives "---" and puts both icons on layer 14.
	/// </summary>
	private void SetAquaGrowthInfo(bool bShow)
	{
		m_textFishGrowTitle.LocalizedText = "#Landing_FishGrow";
		// Fish data is looked up before bShow is checked, so the lookup happens even when nothing
		// is shown.
		FishData fishdata = GameData.GetFish(m_strSetFishID);
		int iPerGradeGold = GameData.GetGrowthGoldPerGrade(TargetFishInfo.m_iFishGrade, fishdata);
		int iResultGold = TargetFishInfo.m_iFishGold + fishdata.m_iGrowthMax * iPerGradeGold;

		Color color = Color.white;
		string str = null;
		if (bShow == false)
		{
			color = Color.white;
			str = "---";
			UnityUtil.SetLayerRecursively(m_imgAquaCash.transform, 14);
			UnityUtil.SetLayerRecursively(m_imgAquaGold.transform, 14);
		}
		else if (GameData.IsFish(m_strSetFishID))
		{
			if (fishdata.m_iGrowthCompleteCash > 0)
			{
				color = ShopInfo.colorCash_OnDarkBG;
				str = Localization.GetRealCurrency(fishdata.m_iGrowthCompleteCash);	// cash
				UnityUtil.SetLayerRecursively(m_imgAquaCash.transform, 13);
				UnityUtil.SetLayerRecursively(m_imgAquaGold.transform, 14);
			}
			else if (iResultGold > 0)
			{
				color = ShopInfo.colorGold_OnDarkBG;
				str = Localization.GetRealCurrency(iResultGold);	// gold
				UnityUtil.SetLayerRecursively(m_imgAquaCash.transform, 14);
				UnityUtil.SetLayerRecursively(m_imgAquaGold.transform, 13);
			}
			else
			{
				color = Color.white;
				str = "---";
				UnityUtil.SetLayerRecursively(m_imgAquaCash.transform, 14);
				UnityUtil.SetLayerRecursively(m_imgAquaGold.transform, 14);
			}
		}

		foreach(SpriteText ins in m_textFishGrow)
		{
			ins.LocalizedText = str;
		}

		m_textFishGrow[0].Color = color;

		// The cost group is shifted left by the text width plus 0.3 of the gold icon width plus
		// 0.5. For width 24 and icon width 10, x = -27.5.
		Vector3 pos = m_tmAquaCost.localPosition;
		float fix = 0.5f;
		pos.x = -m_textFishGrow[0].TotalWidth - m_imgAquaGold.width * 0.3f - fix;
		m_tmAquaCost.localPosition = pos;
	}

	/// <summary>
	/// False for item catches (non-empty item id) and for landing types other than 1; only the
	/// remaining catches count as fish for stamps, aquarium and grade.
	/// </summary>
	private bool IsFish()
	{
		bool bFish = (TargetFishInfo.m_strFishItemID.Length > 0);
		if (bFish)
			return false;
		if (TargetFishInfo.currentFish.m_iLandingType != 1)
			return false;
		return true;
	}

	/// <summary>
	/// Collects the six hub ids as dictionary keys, so duplicates are requested once. Id 0 marks an
	/// empty slot and is dropped. Example: friend 1 and world 1 with the same id give one request
	/// for that user.
	/// </summary>
	public void RequestImage()
	{
		m_dicTexProfile.Clear();
		m_dicTexCountry.Clear();

		Dictionary<long, int> dic = new Dictionary<long, int>();
		dic[m_rankdataFriend1.m_nHubUID] = 1;
		dic[m_rankdataFriend2.m_nHubUID] = 1;
		dic[m_rankdataFriend3.m_nHubUID] = 1;
		dic[m_rankdataWorld1.m_nHubUID] = 1;
		dic[m_rankdataWorld2.m_nHubUID] = 1;
		dic[m_rankdataWorld3.m_nHubUID] = 1;
		
		if (dic.ContainsKey(0))
			dic.Remove(0);

		foreach (KeyValuePair<long, int> pair in dic)
		{
			RequestImage2(pair.Key);
		}
	}

	/// <summary>
	/// Requests profile picture and flag separately. Each callback ignores a null texture, a
	/// destroyed component (Unity's overloaded null check) or a missing user info.
	/// </summary>
	private void RequestImage2(long hub_uid)
	{
		PictureManager.Instance.RequestProfile(hub_uid, delegate(Texture tex)
		{
			if (null == tex)
				return;
			if (null == this)
				return;

			Hub2UserInfo info = Hub2Manager.Instance.GetHub2UserInfo(hub_uid);
			if (info == null)
				return;

			m_dicTexProfile[info.picture] = tex;
		});

		PictureManager.Instance.RequestCountryFlag(hub_uid, delegate(Texture tex)
		{
			if (null == tex)
				return;
			if (null == this)
				return;
			
			Hub2UserInfo info = Hub2Manager.Instance.GetHub2UserInfo(hub_uid);
			if (info == null)
				return;
			
			m_dicTexCountry[info.country] = tex;
		});
	}

    /// <summary>
    /// Call order inside matters: HideJustAll resets panels before the fields are filled, and
    /// ShowAfter starts last with the stamp count worked out here.
    /// </summary>
    public void Show(bool bSimpleUI, float delay, DelegateEvent func)
    {
        gameObject.SetActive(true);
        
		PopupCameraManager.Push(this, GetType().ToString());

		//----

		HideJustAll();

		m_bSimpleUI = bSimpleUI;
        m_delegateEvent = func;

		// prepare stars
		float fSum = (m_iSetStarCount - 1) * 8;
		float fStart = fSum/2;
		for (int i = 0; i < m_imgStars.Length; i++)
		{
			m_imgStars[i].gameObject.layer = 14;
            Vector3 pos = m_imgStars[i].transform.localPosition;
            pos.x = fStart - i * 7;
			m_imgStars[i].transform.localPosition = pos;
		}

        m_textFishName.LocalizedText = m_strSetFishID;

        // UK is fitted as a single line; every other language may wrap.
        if (OptionInfo.eLanguage == LANGUAGE_OPTION.UK)
        {
            Localization.ResizeToSinglelineLocalizeText(m_textFishName, m_textFishName.Text);
        }
        else
        {
            Localization.ResizeMultilineLocalizedText(m_textFishName, m_textFishName.Text);
        }

		m_textFishMyBestTitle.LocalizedText = "#Landing_MyPrevBest";
		string vs;
		float fMyBestFishLength = UserInfo.Instance.GetMyBestFish(m_strSetFishID);
		// Only a positive stored best is shown; zero or less gives "---".
		if (fMyBestFishLength > 0)
		{
			vs = Localization.GetLengthOfFish(fMyBestFishLength);
		}
		else
		{
			vs = "---";
		}
		foreach(SpriteText ins in m_textFishMyBest)
		{
			ins.LocalizedText = vs;
		}

		// stamps
		int iSetStampCount = 0;

		// Non-fish catches cannot get new fish, new record, big or special stamps; the boss stamp
		// is kept.
		if (IsFish() == false)
		{
			m_bStampNewfish = false;
			m_bStampNewrecord = false;
			m_bStampBig = false;
			m_bStampSpecial = false;
		}

		Transform[] arrStampPos = new Transform[] {m_tmStamp2, m_tmStamp3, m_tmStamp4};

		// All stamp images start fully transparent; the stamp flight in ShowAfter sets their
		// colour again.
		Color color = new Color(1f, 1f, 1f, 0f);
		m_imgStampBig.Color = color;
		m_imgStampBoss.Color = color;
		m_imgStampNewFish.Color = color;
		m_imgStampNewRecord.Color = color;
		m_imgStampSpecial.Color = color;

		// New fish and new record never appear together; new fish is kept.
		if (m_bStampNewfish == true && m_bStampNewrecord == true)
		{
			m_bStampNewfish = true;
			m_bStampNewrecord = false;
		}

		// Unused stamps are parented under this deactivated holder, so they stay hidden while its
		// world position still serves as the flight start.
		m_tmStampStartPos.gameObject.SetActive(false);

		// Boss always takes m_tmStamp1. Big, special, new fish and new record fill m_tmStamp2..4
		// in that order and bump iSetStampCount. Since new fish and new record are exclusive, at
		// most three fill those slots. Example: big + special + new record gives slots 2, 3, 4 and
		// count 3.
		if (m_bStampBoss)
		{
			m_imgStampBoss.transform.parent = m_tmStamp1;
			m_imgStampBoss.transform.localScale = Vector3.zero;
			m_imgStampBoss.transform.localPosition = Vector3.zero;
			m_imgStampBoss.gameObject.layer = 13;
		}
		else
		{
			m_imgStampBoss.transform.parent = m_tmStampStartPos;
		}

		if (m_bStampBig)
		{
			m_imgStampBig.transform.parent = arrStampPos[iSetStampCount];
			m_imgStampBig.transform.localScale = Vector3.zero;
			m_imgStampBig.transform.localPosition = Vector3.zero;
			m_imgStampBig.gameObject.layer = 13;
			iSetStampCount++;
		}
		else
		{
			m_imgStampBig.transform.parent = m_tmStampStartPos;
		}

		if (m_bStampSpecial)
		{
			m_imgStampSpecial.transform.parent = arrStampPos[iSetStampCount];
			m_imgStampSpecial.transform.localScale = Vector3.zero;
			m_imgStampSpecial.transform.localPosition = Vector3.zero;
			m_imgStampSpecial.gameObject.layer = 13;
			iSetStampCount++;
		}
		else
		{
			m_imgStampSpecial.transform.parent = m_tmStampStartPos;
		}

		if (m_bStampNewfish)
		{
			m_imgStampNewFish.transform.parent = arrStampPos[iSetStampCount];
			m_imgStampNewFish.transform.localScale = Vector3.zero;
			m_imgStampNewFish.transform.localPosition = Vector3.zero;
			m_imgStampNewFish.gameObject.layer = 13;
			iSetStampCount++;
		}
		else
		{
			m_imgStampNewFish.transform.parent = m_tmStampStartPos;
		}

		if (m_bStampNewrecord)
		{
			m_imgStampNewRecord.transform.parent = arrStampPos[iSetStampCount];
			m_imgStampNewRecord.transform.localScale = Vector3.one;
			m_imgStampNewRecord.transform.localPosition = Vector3.zero;
			m_imgStampNewRecord.gameObject.layer = 13;
			iSetStampCount++;

			// send social feed
			{
				Hub2Manager.Instance.socialFeed.CheckNewRecord(1, "FF_1004");
			}
		}
		else
		{
			m_imgStampNewRecord.gameObject.transform.parent = m_tmStampStartPos;
		}

		// Buttons
		if (bSimpleUI)
		{
            UnityUtil.SetLayerRecursively(m_btnSell, 14);
            UnityUtil.SetLayerRecursively(m_btnShare, 14);
            UnityUtil.SetLayerRecursively(m_btnAqua, 14);
            UnityUtil.SetLayerRecursively(m_btnLandingGuide, 14);
            UnityUtil.SetLayerRecursively(m_btnTutorialNext, 8);
			m_btnTutorialNext.LocalizedText = "#ButtonNext";

			SetAquaGrowthInfo(false);
		}
		else
		{
            UnityUtil.SetLayerRecursively(m_btnSell, 8);
            UnityUtil.SetLayerRecursively(m_btnShare, 8);
            UnityUtil.SetLayerRecursively(m_btnAqua, 8);
            UnityUtil.SetLayerRecursively(m_btnLandingGuide, 14);
            UnityUtil.SetLayerRecursively(m_btnTutorialNext, 14);

			// German labels get smaller character sizes on sell and aqua.
			if (Localization.IsDE)
			{
				m_btnSell.spriteText.characterSize = 4.5f;
				m_btnAqua.spriteText.characterSize = 3.8f;
			}
			
			// An item catch relabels sell as take.
			bool bItem = (TargetFishInfo.m_strFishItemID.Length > 0);
			m_btnSell.LocalizedText = (bItem) ? "#Landing_Take" : "#Landing_Sell";
			m_btnShare.LocalizedText = "#Landing_Share";
			m_btnAqua.LocalizedText = "#Landing_Add";
			
			if (m_objQuestMark != null)
				DestroyImmediate(m_objQuestMark);
			
			// Non-fish catches grey out and disable the aqua button; only fish get the growth
			// value and the quest mark check.
			if (IsFish() == false)
			{
				m_btnAqua.controlIsEnabled = false;
				m_btnAqua.Color = new Color(1f, 1f, 1f, 0.5f);
				m_btnAqua.spriteText.Color = new Color(1f, 1f, 1f, 0.5f);
				SetAquaGrowthInfo(false);
			}
			else
			{
				m_btnAqua.controlIsEnabled = true;
				m_btnAqua.Color = Color.white;
				m_btnAqua.spriteText.Color = Color.white;
				SetAquaGrowthInfo(true);
				UpdateQuestMark();
			}
		}

		// Best panels show the first entry of each list; a length of 0 or less hides the panel.
		SetFriendBest(m_rankdataFriend1);
		SetWorldBest(m_rankdataWorld1);


		//---contest
		List<FishingContestRankData> temp = new List<FishingContestRankData>();
		temp.Add(m_rankContest0);
		temp.Add(m_rankContest1);
		temp.Add(m_rankContest2);

		FishingContestRankData[] arrContestRankData = temp.ToArray();
		SpriteText[] arrRank = new SpriteText[] { m_textContestRank1, m_textContestRank2, m_textContestRank3 };
		SpriteText[] arrRecord = new SpriteText[] { m_textContestRecord1, m_textContestRecord2, m_textContestRecord3 };
		foreach (SpriteText vs1 in arrRank)
		{
			vs1.Text = "---";
		}
		foreach (SpriteText vs2 in arrRecord)
		{
			vs2.Text = "---";
		}

		m_imgContestMedal1.gameObject.layer = 14;
		m_imgContestMedal2.gameObject.layer = 14;
		m_imgContestMedal3.gameObject.layer = 14;
		m_imgContestMyMedal1.gameObject.layer = 14;
		m_imgContestMyMedal2.gameObject.layer = 14;
		m_imgContestMyMedal3.gameObject.layer = 14;


		if (m_strContestRuleID == string.Empty)
		{
			m_goContestRanking.SetActive(false);
		}
		else
		{
			m_goContestRanking.SetActive(true);
			
			// Rows stop at the first rank of 0 or less. A value of 0 shows "---". Ranks 1 to 3
			// clear the text and move the matching medal onto it, and other ranks print as "5."
			// for rank 5.
			for (int i = 0; i < arrContestRankData.Length; i++)
			{
				if (i >= arrRank.Length)
					break;
				if (i >= arrRecord.Length)
					break;
				
				FishingContestRankData rankdata = arrContestRankData[i];
				if (rankdata.m_iRank <= 0)
					break;
				
				if (rankdata.m_fValue == 0f)
				{
					arrRank[i].LocalizedText = "---";
					arrRecord[i].LocalizedText = "---";
				}
				else
				{
					if (rankdata.m_iRank == 1)
					{
						arrRank[i].Text = string.Empty;
						m_imgContestMedal1.transform.position = arrRank[i].transform.position;
						m_imgContestMedal1.gameObject.layer = 13;
					}
					else if (rankdata.m_iRank == 2)
					{
						arrRank[i].Text = string.Empty;
						m_imgContestMedal2.transform.position = arrRank[i].transform.position;
						m_imgContestMedal2.gameObject.layer = 13;
					}
					else if (rankdata.m_iRank == 3)
					{
						arrRank[i].Text = string.Empty;
						m_imgContestMedal3.transform.position = arrRank[i].transform.position;
						m_imgContestMedal3.gameObject.layer = 13;
					}
					else
					{
						arrRank[i].LocalizedText = string.Format("{0}.", rankdata.m_iRank);
					}
					
					arrRecord[i].LocalizedText = Localization.ContestRecord(m_strContestRuleID, rankdata.m_fValue);
				}
			}

			// Own rank 1 to 3 shows a medal, 4 to 999 shows the number, and anything else,
			// including 0, shows the other-rank text.
			int myrank = m_iContestMyRank;
			if(0 < myrank && myrank <= 3)
			{
				m_imgContestMyMedal1.gameObject.layer = (myrank == 1) ? 13 : 14;
				m_imgContestMyMedal2.gameObject.layer = (myrank == 2) ? 13 : 14;
				m_imgContestMyMedal3.gameObject.layer = (myrank == 3) ? 13 : 14;
				m_textContestMyRank.Text = string.Empty;
			}
			else if(myrank > 3 && myrank < 1000)
			{
				m_textContestMyRank.LocalizedText = string.Format("{0}", myrank);
			}
			else
			{
				m_textContestMyRank.LocalizedText = "#RankingOther";
			}
			
			m_textContestMyRankTitle.LocalizedText = "#ContestRankingMyRank";
			m_textContestMyRecord.LocalizedText = Localization.ContestRecord(m_strContestRuleID, m_fContestMyValue);
		}
		//---

		StartCoroutine(ShowAfter(delay, iSetStampCount));
	}

	/// <summary>
	/// Runs the reveal in order: name and info, stars, length, grade, divider, points, reward, exp
	/// and gold count, my best, stamps, best record, rank changer, landing guide, buttons. IsSkip
	/// is read at each step, so a skip makes the steps reached within the next second jump to their
	/// end state.
	/// </summary>
	private IEnumerator ShowAfter(float delay, int iSetStampCount)
	{
        Vector3 pos;
        Color color;
        float a;

		float r = 0f;
		yield return new WaitForSeconds(delay);

		// Sequence

        m_delegateEvent.Invoke(LandingSuccessEvent.ShowBegin);

		if (IsSkip)
		{
			m_aniFishName.ShowJust();
			m_aniFishInfo.ShowJust();
		}
		else
		{
			m_aniFishName.Show(true);
			m_aniFishInfo.Show(true);			
		}

		if (IsSkip)
		{
			m_aniFishInfoStars.ShowJust();
		}
		else
		{
			m_aniFishInfoStars.Show(true);
			yield return new WaitForSeconds(m_aniFishInfoStars.Max);
			
			// sound
			InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.ResultMark);
			yield return new WaitForSeconds(0.3f);
		}
		
		// Stamp in Info table
		if (IsSkip)
		{
			m_aniFishInfoLen.ShowJust();
		}
		else
		{
			m_aniFishInfoLen.Show(true);
			yield return new WaitForSeconds(m_aniFishInfoLen.Max);
			
			// sound
			InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.ResultMark);
			yield return new WaitForSeconds(0.3f);
		}
		
		// Stamp Grade
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			if (IsFish())
			{
				if (IsSkip)
				{
					m_aniFishInfoLenMark.ShowJust();
				}
				else
				{
					m_aniFishInfoLenMark.Show(true);
					yield return new WaitForSeconds(m_aniFishInfoLenMark.Max);
					
					// sound
					InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.ResultMark);
					yield return new WaitForSeconds(0.3f);
				}
			}
			else
			{
				m_aniFishInfoLenMark.HideJust();
			}
		}
		else
		{
			m_aniFishInfoLenMark.HideJust();
		}
		
		// grow line
		if (IsSkip)
		{
			m_aniFishInfoLenLine.ShowJust();
		}
		else
		{
			m_aniFishInfoLenLine.Show(true);
			yield return new WaitForSeconds(m_aniFishInfoLenLine.Max + 0.3f);
		}

		if (!m_bSimpleUI)
		{
			if (IsSkip)
			{
				m_aniFishInfoPoint.ShowJust();
			}
			else
			{
				m_aniFishInfoPoint.Show(true);
				yield return new WaitForSeconds(m_aniFishInfoPoint.Max);
				
				// sound
				InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.ResultMark);

				yield return new WaitForSeconds(0.3f);
			}
		}
			
		// Center parts
		if (IsSkip)
		{
			m_aniFishReward.ShowJust();
		}
		else
		{
			m_aniFishReward.Show(true);
			yield return new WaitForSeconds(m_aniFishReward.Max + 0.3f);
		}

		//----- Reward EXP
		if (m_iSetExp != m_iSetExpBefore)
		{
			SpriteRoot imgArrow = m_imgArrowExp;
			SpriteText[] arrStrMore = m_textMoreExp;
			SpriteText[] arrStr = m_textExp;
			float fArrowMin = -2;
			float fArrowMax = 5;
			float vMin = m_iSetExpBefore;
			float vMax = m_iSetExp;
			
			int iDelta = m_iSetExp - m_iSetExpBefore;
			TimeHolder timer = new TimeHolder(1f);
			
			imgArrow.gameObject.SetActive(true);
			string vs = string.Format("+{0:n0}", iDelta);
			foreach(SpriteText ins in arrStrMore)
			{
				ins.Text = vs;
			}
			
			InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.CountLength);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				
				int iCur = (int)UnityUtil.Interpolation(
					EZAnimation.EASING_TYPE.ExpoOut,
					timer.Ratio,
					1f,
					vMin,
					vMax);
				
				vs = string.Format("{0:n0}", iCur);
				foreach(SpriteText ins in arrStr)
				{
					ins.Text = vs;
				}

                a = UnityEngine.Mathf.Sin(timer.Ratio * 3.1415926f);
                color = imgArrow.Color;
                color.a = a;
                imgArrow.Color = color;

				foreach(SpriteText ins in arrStrMore)
				{
					color = ins.Color;
					color.a = a;
					ins.Color = color;
				}

				// Arrow rises from y -2 to 5 as the counter runs.
				pos = imgArrow.transform.localPosition;
				pos.y = UnityUtil.Interpolation(
					EZAnimation.EASING_TYPE.ExpoOut,
					timer.Ratio,
					1f,
					fArrowMin,
					fArrowMax);
				imgArrow.transform.localPosition = pos;
				
				yield return null;
			} while(timer.IsLive);

			imgArrow.gameObject.SetActive(false);
			InGameProc.SafeStopEffectSound(INGAME_EFFECT_SOUND.CountLength);

			// The short pause is dropped while skipping, so the gold count follows at once.
			if (!IsSkip)
			{
				yield return new WaitForSeconds(0.25f);
			}
		}
		
		//----- Reward Gold
		if (m_iSetGold != m_iSetGoldBefore)
		{
			SpriteRoot imgArrow = m_imgArrowGold;
			SpriteText[] arrStrMore = m_textMoreGold;
			SpriteText[] arrStr = m_textGold;
			float fArrowMin = -2;
			float fArrowMax = 5;
			float vMin = m_iSetGoldBefore;
			float vMax = m_iSetGold;
			
			int iDelta = m_iSetGold - m_iSetGoldBefore;
			TimeHolder timer = new TimeHolder(1f);
			
            imgArrow.gameObject.SetActive(true);
			string vs = string.Format("+{0:n0}", iDelta);
			foreach(SpriteText ins in arrStrMore)
			{
				ins.Text = vs;
			}
			
			InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.CountLength);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				
				int iCur = (int)UnityUtil.Interpolation(
					EZAnimation.EASING_TYPE.ExpoOut,
					timer.Ratio,
					1f,
					vMin,
					vMax);
				
				vs = string.Format("{0:n0}", iCur);
				foreach(SpriteText ins in arrStr)
				{
					ins.Text = vs;
				}

                a = UnityEngine.Mathf.Sin(timer.Ratio * 3.1415926f);
                color = imgArrow.Color;
                color.a = a;
                imgArrow.Color = color;

				foreach(SpriteText ins in arrStrMore)
				{
					color = ins.Color;
					color.a = a;
					ins.Color = color;
				}

				pos = imgArrow.transform.localPosition;
				pos.y = UnityUtil.Interpolation(
					EZAnimation.EASING_TYPE.ExpoOut,
					timer.Ratio,
					1f,
					fArrowMin,
					fArrowMax);
				imgArrow.transform.localPosition = pos;
				
				yield return null;
			} while(timer.IsLive);

			imgArrow.gameObject.SetActive(false);
			InGameProc.SafeStopEffectSound(INGAME_EFFECT_SOUND.CountLength);

			if (!IsSkip)
			{
				yield return new WaitForSeconds(0.25f);
			}
		}

		if (!m_bSimpleUI)
		{
			if (IsSkip)
			{
				m_aniFishMyBest.ShowJust();
			}
			else
			{
				m_aniFishMyBest.Show(true);
				yield return new WaitForSeconds(m_aniFishMyBest.Max);	
			}
		}
		
		// change my best

		r = 0f;
		// The best is read again here; only when a positive previous best is beaten does the title
		// fade out over 0.15 s and back in.
		float fSetMyBest = UserInfo.Instance.GetMyBestFish(m_strSetFishID);
		if (!m_bSimpleUI && fSetMyBest > 0f && m_fSetFishLen > fSetMyBest)
		{
			TimeHolder timer = new TimeHolder(0.15f);
			color = m_textFishMyBestTitle.Color;
			do
			{
				timer.UpdateOrSkip(IsSkip);
				
				color.a = 1f - timer.Ratio;
				m_textFishMyBestTitle.Color = color;
				yield return null;
			} while (timer.IsLive);
			
			timer.Reset(timer.Max);
			color = m_textFishMyBestTitle.Color;
			m_textFishMyBestTitle.LocalizedText = "#Landing_MyPrevBest";
			do
			{
				timer.UpdateOrSkip(IsSkip);

				color.a = timer.Ratio;
				m_textFishMyBestTitle.Color = color;
				yield return null;
			} while (timer.IsLive);
		}

		// Filled slots are spread by count and share stamp 2's y. Three stamps use x -55.54,
		// -32.90, -9.41 with z -2, -3, -4; two use -42.06 and -16.95; one sits at -46.62.
		if (iSetStampCount == 3)
		{
			pos = m_tmStamp2.localPosition;
			pos.x = -55.5356f; // left position
			pos.z = -2;
			m_tmStamp2.localPosition = pos;
			
			pos.x = -32.90353f;
			pos.z = -3;
			m_tmStamp3.localPosition = pos;
			
			pos.x = -9.414017f;
			pos.z = -4;
			m_tmStamp4.localPosition = pos;
		}
		else if (iSetStampCount == 2)
		{
            pos = m_tmStamp2.transform.localPosition;
            pos.x = -42.05898f; // left position
            pos.z = -2;
            m_tmStamp2.transform.localPosition = pos;

            pos.x = -16.9509f;
            pos.z = -3;
            m_tmStamp3.transform.localPosition = pos;
		}
		else if (iSetStampCount == 1)
		{
            pos = m_tmStamp2.transform.localPosition;
            pos.x = -46.6216f; // center position
            pos.z = -2;
            m_tmStamp2.transform.localPosition = pos;
		}

		//----- Stamps
		if (UnityUtil.IsExistsStamp(m_tmStamp4))
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);

			SpriteRoot img = m_tmStamp4.GetComponentInChildren<SpriteRoot>();
			Vector3 pos1 = m_tmStampStartPos.position;
			Vector3 pos2 = img.transform.parent.position;
			img.transform.position = pos1;

			TimeHolder timer = new TimeHolder(0.4f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;
				// Alpha r*2 reaches 1 halfway through the first phase.
				img.Color = new Color(1f, 1f, 1f, r*2f);
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 4f, 2f);
				img.transform.localScale = new Vector3(s, s, 1f);
				yield return null;
			} while(timer.IsLive);

			timer.Reset(0.2f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;

				float alpha = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 0f, 1f);
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 2f, 1f);
				img.transform.position = pos1 + (pos2 - pos1) * r;
				img.transform.localScale = new Vector3(s, s, 1f);
				
				yield return null;
			} while(timer.IsLive);
		}

		if (UnityUtil.IsExistsStamp(m_tmStamp3))
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);

			SpriteRoot img = m_tmStamp3.GetComponentInChildren<SpriteRoot>();
			Vector3 pos1 = m_tmStampStartPos.position;
			Vector3 pos2 = img.transform.parent.position;
			img.transform.position = pos1;

			TimeHolder timer = new TimeHolder(0.4f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;
				img.Color = new Color(1f, 1f, 1f, r*2f);
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 4f, 2f);
				img.transform.localScale = new Vector3(s, s, 1f);
				yield return null;
			} while(timer.IsLive);
			
			timer.Reset(0.2f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;
				
				float alpha = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 0f, 1f);
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 2f, 1f);
				img.transform.position = pos1 + (pos2 - pos1) * r;
				img.transform.localScale = new Vector3(s, s, 1f);
				yield return null;
			} while(timer.IsLive);
		}

		if (UnityUtil.IsExistsStamp(m_tmStamp2))
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);

			SpriteRoot img = m_tmStamp2.GetComponentInChildren<SpriteRoot>();
			Vector3 pos1 = m_tmStampStartPos.position;
			Vector3 pos2 = img.transform.parent.position;
			img.transform.position = pos1;

			TimeHolder timer = new TimeHolder(0.4f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;
				img.Color = new Color(1f, 1f, 1f, r*2f);
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 4f, 2f);
				img.transform.localScale = new Vector3(s, s, 1f);
				yield return null;
			} while(timer.IsLive);
			
			timer.Reset(0.2f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;
				
				float alpha = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 0f, 1f);
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 2f, 1f);
				img.transform.position = pos1 + (pos2 - pos1) * r;
				img.transform.localScale = new Vector3(s, s, 1f);
				yield return null;
			} while(timer.IsLive);
		}

		if (UnityUtil.IsExistsStamp(m_tmStamp1))
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);

			SpriteRoot img = m_tmStamp1.GetComponentInChildren<SpriteRoot>();
			Vector3 pos1 = m_tmStampStartPos.position;
			Vector3 pos2 = img.transform.parent.position;
			img.transform.position = pos1;

			TimeHolder timer = new TimeHolder(0.4f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;
				img.Color = new Color(1f, 1f, 1f, r*2f);
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 4f, 2f);
				img.transform.localScale = new Vector3(s, s, 1f);
				yield return null;
			} while(timer.IsLive);
			
			timer.Reset(0.2f);
			do
			{
				timer.UpdateOrSkip(IsSkip);
				r = timer.Ratio;
				
				float s = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceOut, r, 1f, 2f, 1.2f);
				img.transform.position = pos1 + (pos2 - pos1) * r;
				img.transform.localScale = new Vector3(s, s, 1f);
				yield return null;
			} while(timer.IsLive);
		}
		
		//---------------------

		if (IsShowBestRank())
		{
			if (IsSkip)
			{
				m_aniBestRecord.ShowJust();
			}
			else
			{
				m_aniBestRecord.Show(true);
				yield return new WaitForSeconds(m_aniFishInfo.Max + 0.3f);
			}
		}

		// The world tab is used when the player is in the world top three, otherwise the friend
		// tab. The tab method lays out the rows, then the player's index is found again to drive
		// the animated entrance.
		if (IsShowRankChange())
		{
			Vector3 first_pos_1 = new Vector3(0f, -27.91455f, 0f);
			Vector3 first_pos_2 = new Vector3(0f, -46.91455f, 0f);
			m_textRankFishName.LocalizedText = m_textFishName.Text;
			Localization.ResizeMultilineLocalizedText(m_textRankFishName, m_textRankFishName.Text);

			PopupLandingSuccessRankData[] arrRanker;

			int myrank = 0;
			
			if (m_rankdataWorld1.m_nHubUID == UserInfo.HubUID
			    || m_rankdataWorld2.m_nHubUID == UserInfo.HubUID
			    || m_rankdataWorld3.m_nHubUID == UserInfo.HubUID)
			{
				m_bFriendRankChange = false;
				OnWorldRank();

				arrRanker = new PopupLandingSuccessRankData[]{m_rankdataWorld1, m_rankdataWorld2, m_rankdataWorld3};
				
				myrank = 0;
				foreach (PopupLandingSuccessRankData ranker in arrRanker)
				{
					if (ranker.m_nHubUID == UserInfo.HubUID)
					{
						break;
					}
					myrank++;
				}
			}
			else
			{
				m_bFriendRankChange = true;
				OnFriendRank();
				
				arrRanker = new PopupLandingSuccessRankData[]{m_rankdataFriend1, m_rankdataFriend2, m_rankdataFriend3};
				
				myrank = 0;
				foreach (PopupLandingSuccessRankData ranker in arrRanker)
				{
					if (ranker.m_nHubUID == UserInfo.HubUID)
					{
						break;
					}
					myrank++;
				}
			}

			m_rank1.SetRankData(arrRanker[0]);
			m_rank2.SetRankData(arrRanker[1]);
			m_rank3.SetRankData(arrRanker[2]);

			PopupLandingRankingItem rank_me = null;
			PopupLandingRankingItem[] rank_other = null;
			Vector3 target_me = Vector3.zero;
			Vector3[] target_other = null;
			bool show_ani = GetRankChangePosition(myrank, out rank_me, out rank_other, out target_me, out target_other);

			if (show_ani)
			{
				// While the changer is open the in-game post-hanging update is paused;
				// OnRankChangeClose turns it back on.
				if (UnityScene.IsInGame)
				{
					Singleton<InGameProc>.Instance.m_FishObject.m_bUpdatePostHanging = false;
				}

				m_aniRankChangerBG.Show(true);
				yield return new WaitForSeconds(m_aniRankChangerBG.Max);

				m_aniRankChanger.Show(true);

				rank_me.Show(false);
				rank_me.SetAlpha(0f);
				rank_me.m_tm.localPosition = target_me;

				// Only two start positions are needed: the animated branch is reached only for
				// index 0 to 2, where there are always two neighbours.
				Vector3[] start = new Vector3[] { first_pos_1, first_pos_2 };
				for (int i = 0; i < rank_other.Length; i++)
				{
					rank_other[i].m_tm.localScale = new Vector3(0.8f, 0.8f, 1f);
					rank_other[i].m_tm.localPosition = start[i];
					rank_other[i].SetAlpha(1);
				}

				yield return new WaitForSeconds((m_aniRankChanger.Max) + 0.5f);

				Vector3 scale = Vector3.one;
				// Neighbours slide for 0.3 s with QuintOut from the start positions to their
				// targets. Then the player's row pops in from scale 2 to 0.9 with alpha ratio*2,
				// so it is opaque by mid-time.
				TimeHolder timer = new TimeHolder(0.3f);
				do
				{
					timer.Update();
					for (int plus = 0; plus < rank_other.Length; plus++)
					{
						pos = target_other[plus];
						pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuintOut, timer.Ratio, 1, start[plus].y, target_other[plus].y);
						rank_other[plus].m_tm.localPosition = pos;
					}
					yield return null;
				} while (timer.IsLive);
				
				// sound
				SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);
				
				timer.Reset(0.3f);
				rank_me.Show(true);
				do
				{
					timer.Update();
					scale.x = scale.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuintOut, timer.Ratio, 1, 2, 0.9f);
					rank_me.m_tm.localScale = scale;
					rank_me.SetAlpha(timer.Ratio * 2);
					yield return null;
				} while (timer.IsLive);
				
				// Particles start in random order with growing delays of 0.4 to 0.7 s each; three
				// particles start around 0.5, 1.1 and 1.7 s.
				UnityUtil.Shuffle(m_particles);
				
				delay = 0f;
				foreach (ParticleSystem ps in m_particles)
				{
					delay += Random.Range(0.4f, 0.7f);
					StartCoroutine(ShowParticle(ps, delay));
				}
			}
		}

		//---------------------

		bool show_landing_guide = false;

		// The first eligible landing after the tutorial records the key, waits until the rank
		// changer is closed, then opens the guide. Show is reported only from the guide's
		// callback.
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd
			&& IsFish()
			&& UserInfo.GetFirstEnter(str_showLandingGuide) == null)
		{
			UserInfo.Instance.AppendFirstEnter(str_showLandingGuide);
			
			while (m_aniRankChanger.IsShow)
			{
	            yield return null;
	        }
			
			yield return new WaitForSeconds(0.5f);
			
			// Stamping the button time here makes IsInputLock measure from the guide's opening.
			m_fBtnSelectTime = Time.time;
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

			LandingGuideDialog landing_dialog = LandingGuideDialog.Instance;
			landing_dialog.m_bBringAuto = true;
			landing_dialog.SetShortPanelPos(delegate()
			                                {
				StartCoroutine(ShowFinishAfter());
			});

			show_landing_guide = true;
		}

		if (show_landing_guide == false)
		{
			StartCoroutine(ShowFinishAfter());
		}

		// Buttons slide in half a second later on both paths, even while the guide is open.
		yield return new WaitForSeconds(0.5f);

		m_aniButtons.Show(true);
	}

	/// <summary>
	/// Reports Show half a second after it starts; the guide button is enabled only after the
	/// tutorial.
	/// </summary>
	private IEnumerator ShowFinishAfter()
	{
		yield return new WaitForSeconds(0.5f);
		
		// Show
		m_delegateEvent(LandingSuccessEvent.Show);
		
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			UnityUtil.SetLayerRecursively(Instance.m_btnLandingGuide.transform, 8);
		}
	}

	/// <summary>
	/// Best record panel needs full UI and a positive world or friend best length.
	/// </summary>
	private bool IsShowBestRank()
	{
		if (m_bSimpleUI) 
			return false;

		if (m_rankdataWorld1.m_fFishLength > 0)
			return true;
		
		if (m_rankdataFriend1.m_fFishLength > 0)
			return true;
		
		return false;
	}

	private bool IsShowRankChange()
	{
		return m_bRankChange;
	}

	/// <summary>
	/// Rows are spaced 19 apart. Index 0: player at y -16.41 (z -5), others -35.41 and -54.41.
	/// Index 1: player at -37.41, others -18.41 and -56.41. Index 2: player at -58.41, rows one and
	/// two at -20.41 and -39.41. Any other index returns false with no player row and three rows at
	/// -18.41, -37.41 and -56.41.
	/// </summary>
	private bool GetRankChangePosition(int myrank, out PopupLandingRankingItem rank_me, out PopupLandingRankingItem[] rank_other, out Vector3 target_me, out Vector3[] target_other)
	{
		bool b = true;
		if (myrank == 0)
		{
			// rank 1
			rank_me = m_rank1;
			rank_other = new PopupLandingRankingItem[]{m_rank2, m_rank3};
			Vector3 pos0 = new Vector3(0f, -16.41455f, -5f);
			Vector3 pos1 = new Vector3(0f, pos0.y - 19f, -5f);
			Vector3 pos2 = new Vector3(0f, pos0.y - 38f, -5f);
			
			target_me = pos0;
			target_other = new Vector3[]{pos1, pos2};
		}
		else if (myrank == 1)
		{
			rank_me = m_rank2;
			rank_other = new PopupLandingRankingItem[]{m_rank1, m_rank3};
			Vector3 pos0 = new Vector3(0f, -37.41455f, 0f);
			Vector3 pos1 = new Vector3(0f, pos0.y + 19f, 0f);
			Vector3 pos2 = new Vector3(0f, pos0.y - 19f, 0f);
			
			target_me = pos0;
			target_other = new Vector3[]{pos1, pos2};
		}
		else if (myrank == 2)
		{
			rank_me = m_rank3;
			rank_other = new PopupLandingRankingItem[]{m_rank1, m_rank2};
			Vector3 pos0 = new Vector3(0f, -58.41455f, 0f);
			Vector3 pos1 = new Vector3(0f, pos0.y + 19f, 0f);
			Vector3 pos2 = new Vector3(0f, pos0.y + 38f, 0f);
			
			target_me = pos0;
			target_other = new Vector3[]{pos2, pos1};
		}
		else
		{
			rank_me = null;
			rank_other = new PopupLandingRankingItem[]{m_rank1, m_rank2, m_rank3};
			
			Vector3 pos0 = new Vector3(0f, -37.41455f, 0f);
			Vector3 pos1 = new Vector3(0f, pos0.y + 19f, 0f);
			Vector3 pos2 = new Vector3(0f, pos0.y - 19f, 0f);
			
			target_me = Vector3.zero;
			target_other = new Vector3[]{pos1, pos0, pos2};
			b = false;
		}
		return b;
	}

    // IPopupCamera
    public void Hide()
    {
        StartCoroutine(HideAfter());
    }

    /// <summary>
    /// Input stays locked from the start until the object is deactivated. The eight panel
    /// animations are reversed a frame later, then the coroutine waits the longest of their
    /// durations plus one second: 1.5 s if the longest is 0.5 s. The stamp flags are cleared before
    /// the owner is told, and the contest timeout replaces the normal hide event.
    /// </summary>
    private IEnumerator HideAfter()
    {
        PopupCameraManager.Pop(this);
        UIManager.instance.LockInput();
        
        yield return null;

		m_aniFishName.Show(false);
		m_aniFishInfo.Show(false);
		m_aniFishMyBest.Show(false);
		m_aniFishReward.Show(false);
		m_aniButtons.Show(false);
		m_aniBestRecord.Show(false);
		m_aniRankChanger.Show(false);
		m_aniRankChangerBG.Show(false);

        float[] arr = new float[]
        {
            m_aniFishName.Max, m_aniFishInfo.Max, m_aniFishMyBest.Max, m_aniFishReward.Max, m_aniButtons.Max, m_aniBestRecord.Max,
			m_aniRankChanger.Max, m_aniRankChangerBG.Max
        };
        float life = Mathf.Max(arr);
        yield return new WaitForSeconds(life + 1);

		m_bStampBig = false;
		m_bStampBoss = false;
		m_bStampNewfish = false;
		m_bStampNewrecord = false;
		m_bStampSpecial = false;

        yield return null;

		LandingSuccessEvent evt = LandingSuccessEvent.Hide;
		if (m_bContestTimover)
		{
			evt = LandingSuccessEvent.ContestTimeover;
		}
		m_delegateEvent.Invoke(evt);

        yield return null;
        
		gameObject.SetActive(false);
        UIManager.instance.UnlockInput();
    }

	/// <summary>
	/// Resets every animation to hidden without playing it, including the five fish-info
	/// sub-animations that HideAfter does not reverse.
	/// </summary>
	private void HideJustAll()
	{
		m_aniFishName.HideJust();
		m_aniFishInfo.HideJust();
		m_aniFishMyBest.HideJust();
		m_aniFishReward.HideJust();
		m_aniButtons.HideJust();
		m_aniBestRecord.HideJust();

		m_aniRankChangerBG.HideJust();
		m_aniRankChanger.HideJust();
		
		m_aniFishInfoStars.HideJust();
		m_aniFishInfoLen.HideJust();
		m_aniFishInfoLenMark.HideJust();
		m_aniFishInfoLenLine.HideJust();
		m_aniFishInfoPoint.HideJust();
	}
    
    /// <summary>
    /// Only records the time; IsSkip turns true for the next second, which the ShowAfter steps
    /// read.
    /// </summary>
    void OnSkip()
    {
        if (D.L) Debug.Log("OnSkip");
        m_dateSkip = System.DateTime.Now;
    }

	/// <summary>
	/// Sharing needs auth and upload permission. The upload starts from the hide callback, after
	/// the confirm popup is gone, and only if yes was chosen.
	/// </summary>
	void OnShare()
	{
		PluginManager.LockInputTimer(0.1f);
		
		if (Hub2Manager.Instance.IsFacebookAuth && Hub2Manager.Instance.IsFB_UploadPermission)
		{
			bool bYes = false;
			PopupCamera popup = PopupCamera.Instantiate();
			popup.m_textContents.LocalizedText = "#FBShareConfirm";
			popup.m_delegateCommand = delegate(PopupCamera p, bool yes)
			{
				p.Hide();
				bYes = yes;
			};
			popup.m_delegateHide = delegate(PopupCamera a)
			{
				if (bYes)
				{
					ReqUploadToFacebook();
				}
			};
			
			popup.Show();
		}
		else
		{
			PopupCamera.InstantiateSimple("#FacebookConnectError");
		}
	}
	
	/// <summary>
	/// The post text combines the shown fish name and length; the upload itself is a screenshot
	/// request through the hub manager.
	/// </summary>
	void ReqUploadToFacebook()
	{
		PluginManager.LockInputTimer(0.1f);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		
		string strFish = m_textFishName.Text;
		string strLength = m_textFishLength[0].Text;
		string strMap = Localization.GetMapName(MapInfo.currentMap);

		string strText = Localization.Get("#FB_Share_Desc", strFish, strLength);
		strText = strText + " " + Localization.Get("FF_1001_FW");
        if (D.L) Debug.Log("facebook text:" + strText);

		Hub2Manager.Instance.Request_screenshot_facebook(strText);
	}

	/// <summary>
	/// Opens the guide with an empty callback, so no event is reported, unlike the automatic
	/// opening in ShowAfter.
	/// </summary>
	public void OnLandingGuide()
	{
		if (IsInputLock())
			return;
		
		m_fBtnSelectTime = Time.time;
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		LandingGuideDialog.Instance.SetShortPanelPos(delegate ()
		{
		});
	}
	
	/// <summary>
	/// Sell and aqua only record the time, play a sound and pass the choice to the owner; the
	/// reward request happens elsewhere.
	/// </summary>
	void OnSell()
	{
		if (IsInputLock())
			return;
		
		m_fBtnSelectTime = Time.time;
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);

		m_delegateEvent(LandingSuccessEvent.Sell);
	}

	void OnAqua()
	{
		if (IsInputLock())
			return;
		
		m_fBtnSelectTime = Time.time;
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

        m_delegateEvent(LandingSuccessEvent.Aqua);
	}

	IEnumerator ShowParticle(ParticleSystem ps, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// The particle plays only if the rank changer is still shown when its delay ends.
		if (m_aniRankChanger.IsShow)
		{
			ps.Play();
			InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.Firework);
		}
	}
	
	/// <summary>
	/// Example: OnSkip at 0.0 s; a read at 0.6 s gives true, a read at 1.2 s gives false.
	/// </summary>
	private bool IsSkip
	{
		get
		{
			System.TimeSpan ts = System.DateTime.Now.Subtract(m_dateSkip);
			return ts.TotalSeconds < 1.0;
		}
	}

	/// <summary>
	/// Length 0 or less puts the whole panel on layer 14. Otherwise it shows the picture, the hub
	/// name through the SpriteText (the TextMesh name is blanked), the short date and the length.
	/// </summary>
	private void SetFriendBest(PopupLandingSuccessRankData data)
	{
		if (data.m_fFishLength <= 0)
		{
			UnityUtil.SetLayerRecursively(m_tmFriendBest, 14);
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_tmFriendBest, 13);
			m_picFriendBest.renderer.material.SetTexture("_MainTex", data.m_texPicture);
			m_textFriendBestName.text = string.Empty;
			m_textFriendBestName2.LocalizedText = Hub2Manager.Instance.GetHub2UserName(data.m_nHubUID);
			m_textFriendBestDate.Text = Localization.GetShortDate(data.m_date);
			m_textFriendBestFishLen.Text = Localization.GetLengthOfFish(data.m_fFishLength);
		}
	}
	
	/// <summary>
	/// Same as SetFriendBest, for the world best panel.
	/// </summary>
	private void SetWorldBest(PopupLandingSuccessRankData data)
	{
		if (data.m_fFishLength <= 0)
		{
			UnityUtil.SetLayerRecursively(m_tmWorldBest, 14);
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_tmWorldBest, 13);
			m_picWorldBest.renderer.material.SetTexture("_MainTex", data.m_texPicture);
			m_textWorldBestName.text = string.Empty;
			m_textWorldBestName2.LocalizedText = Hub2Manager.Instance.GetHub2UserName(data.m_nHubUID);
			m_textWorldBestDate.Text = Localization.GetShortDate(data.m_date);
			m_textWorldBestFishLen.Text = Localization.GetLengthOfFish(data.m_fFishLength);
		}
	}

	/// <summary>
	/// Instantiates the prefab from Resources and returns its component. Any exception, such as
	/// instantiating a missing prefab, is logged and null is returned. A prefab without the
	/// component also yields null.
	/// </summary>
	public static PopupLandingSuccessCamera Create()
	{
		try
        {
            Object prefab = Resources.Load("UI/PopupPanel/PopupLandingSuccessCamera");
        	GameObject goTemp = Object.Instantiate(prefab) as GameObject;
	        PopupLandingSuccessCamera popup = goTemp.GetComponent<PopupLandingSuccessCamera>();
	        return popup;
		}
		catch (System.Exception e) 
		{
            if (D.L) Debug.LogError("PopupLandingSuccessCamera Create Fail: " + e.Message);
			
			return null;
		}
	}

	/// <summary>
	/// Signature of the callback passed to Show; the argument says which stage or choice occurred.
	/// </summary>
	public delegate void DelegateEvent(LandingSuccessEvent evt);
}
