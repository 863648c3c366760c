/*
 * Shows details of one fishing contest: an animated preview of the target fish, its rarity stars,
 * level range, weekday and time window, and a scrollable list of reward tiers. The caller gets an
 * instance from Instantiate and then calls Init, which fills the texts and rewards and starts
 * loading the fish model. It also calls Show, which only records whether the contest is running
 * and stores a callback. When the model arrives, ShowFishLoadAfter makes the popup visible, works
 * out the licence, sets the enter button and runs that callback once. From then on Update polls
 * the running state every frame and restyles the button when it changes.
 */
using UnityEngine;

public class PopupContestInfoCamera : MonoBehaviour, IPopupCamera
{
	public UIPanel m_panel;
	public GameObject m_objItem;
	public GameObject[] m_arrStar;
	public GameObject m_objBlueBtn;
	public GameObject m_objGrayBtn;
	public Transform m_tmFishParent;
	public Transform m_tmBtnToolTip;
	public UIButton m_btnEnter;

	public SpriteRoot m_imgBlack;
	public UIScrollList m_sclReward;

	public SpriteText m_textContestTitle;
	public SpriteText m_textFishName;
	public SpriteText m_textRequireLevel;
	public SpriteText m_textDate;
	public SpriteText m_textContestTime;

	/// <summary>
	/// Starting ranks of the reward tiers; each adjacent pair forms one row, so 13 entries give 12
	/// rows and 1001 only closes the last one; 31 and 61 make the 31~60 row.
	/// </summary>
	private int[] m_arrRankingTable = new int[] { 1, 2, 3, 4, 11, 31, 61, 101, 151, 251, 301, 501, 1001 };

	/// <summary>
	/// Each holds [hour, minute]; Init swaps in the caller's arrays.
	/// </summary>
	private int[] m_arrBeginTime = new int[2];
	private int[] m_arrEndTime = new int[2];


	TimeAnimation m_aniBlack;

	FishingContest m_data;

	bool m_bLicense;
	bool m_bPlayingContest;
	/// <summary>
	/// Running state seen on the previous frame, so UpdateUI runs only when it changes.
	/// </summary>
	bool m_bPrevContestState;

	public delegate void DelegateGoFishing();
	public DelegateGoFishing m_delGoFishing;

	GameObject m_objQuestMark;

	public bool m_bTestMode = false;

	public Camera GetCamera()
	{
		return this.camera;
	}

	public void OnEscape()
	{
		if(D.L) Debug.Log("OnEscape");
		this.Hide();
	}

	void Start()
	{

	}

	void Update()
	{
		// Relies on Init having created m_aniBlack.
		m_aniBlack.Update();
		m_bPlayingContest = ContestInfo.CheckPlayingContest(m_data);
		if(m_bPrevContestState != m_bPlayingContest)
		{
			UpdateUI();
			m_bPrevContestState = m_bPlayingContest;
		}
	}

	void UpdateUI()
	{
		// Only when the contest is running and the player is licensed is the button enabled and
		// shown blue.
		if(m_bPlayingContest && m_bLicense)
		{
			m_btnEnter.controlIsEnabled = true;
			m_objBlueBtn.SetActive(true);
			m_objGrayBtn.SetActive(false);
		}
		else
		{
			m_btnEnter.controlIsEnabled = false;
			m_objBlueBtn.SetActive(false);
			m_objGrayBtn.SetActive(true);
		}
	}

	/// <summary>
	/// A no-op by default so ShowFishLoadAfter can always call it.
	/// </summary>
	PopupDelegateAction m_funcFishLoadAfter = () => { };

	public void Init(FishingContest data, int[] arrBeginDate, int[] arrEndDate)
	{
		m_data = data;

		if(m_data == null)
			if(D.L) Debug.LogError("m_data null");

		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);

		UnityUtil.SetButtonScript(this);

		m_arrBeginTime = arrBeginDate;
		m_arrEndTime = arrEndDate;

		SetInfoUI();
	}

	void SetInfoUI()
	{
		AddRewardItem();
		if(m_data == null)
		{
			if(D.L) Debug.LogError("fish_data is not exists");
			return;
		}

		FishData fish = GameData.GetFish(m_data.m_strFishID);
		if(fish == null)
		{
			if(D.L) Debug.LogError("fish is not exists: " + m_data.m_strFishID);
			return;	
		}

		// The popup is pushed and brought in only inside this load callback, so it stays hidden
		// until the model is ready.
		PatchLoader2.LoadFish
		(
			fish.m_strModel,
			(objFish) =>
			{
				LoadFish(fish, objFish);
				ShowFishLoadAfter();
			}
		);

		int rare = fish.m_iRareRate;
		// Stars from index rare onward are hidden; rare 3 with five stars keeps stars 0 to 2.
		for(int i = rare; i < m_arrStar.Length; i++)
			m_arrStar[i].SetActive(false);

		System.DateTime day = ContestInfo.GetContestBeginDate(m_data);
		int beginHour = m_arrBeginTime[0];
		int beginMinute = m_arrBeginTime[1];

		int endHour = m_arrEndTime[0];
		int endMinute = m_arrEndTime[1];

		string strFishName = Localization.Get(m_data.m_strFishID);
		string strRuleID = Localization.Get("#ContestRule" + m_data.m_strRuleID);

		// DayOfWeek counts from Sunday = 0, so a Wednesday begin date looks up #Day3.
		string strDayTag = string.Format("#Day{0}", (int)day.DayOfWeek);
		// Two-digit fields, so begin 9:05 and end 21:30 give 09:05 - 21:30.
		string strTime = string.Format("{0:00}:{1:00} - {2:00}:{3:00}", beginHour, beginMinute, endHour, endMinute);

		m_textContestTitle.LocalizedText = strFishName + " " + strRuleID;
		m_textFishName.LocalizedText = strFishName;
		m_textRequireLevel.LocalizedText = string.Format("Lv {0} - Lv {1}", m_data.m_iLevelMin, m_data.m_iLevelMax);
		m_textDate.LocalizedText = Localization.Get(strDayTag);
		m_textContestTime.LocalizedText = strTime;
		m_btnEnter.LocalizedText = "#PopupGofishingButton";
	}

	void AddRewardItem()
	{
		for(int i = 0; i < m_arrRankingTable.Length - 1; i++)
		{
			IUIListObject listObj = m_sclReward.CreateItem(m_objItem);
			PopupContestInfoItem item = listObj.gameObject.GetComponent<PopupContestInfoItem>();
			item.Init(m_data, i);
			item.SetRank(m_arrRankingTable[i], m_arrRankingTable[i + 1]);
		}
		// The template row is hidden after cloning so only the created rows show.
		m_objItem.SetActive(false);
	}

	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);
		if(ani == TimeAnimation.Ani.Init)
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		}
		else if(ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	void OnEnterContest()
	{
		if(D.L) Debug.Log("OnEnterContest");

		PluginManager.LockInputTimer(0.3f);

		// In test mode the popup closes and go-fishing fires without the running or licence
		// checks.
		if(m_bTestMode == true)
		{
			this.Hide();
			m_delGoFishing();
		}

		// If the contest is running but the player has no licence, a level-limit notice opens
		// instead; if it is not running, nothing happens.
		if(m_bPlayingContest)
		{
			if(!m_bLicense)
			{
				ShowLevelLimit();
			}
			else
			{
				this.Hide();
				m_delGoFishing();
			}
		}
	}

	void ShowLevelLimit()
	{
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_textContents.LocalizedText = "#ContestLevelLimit";
		popup.Show();
		popup.m_delegateCommand = (PopupCamera popupCam, bool yes) =>
		{
			popupCam.Hide();
		};
	}

	void OnClose()
	{
		this.Hide();
	}

	public void SetQuestMark(bool bQuestMark)
	{
		if(m_objQuestMark != null)
		{
			// Any previous mark is removed first, so repeated calls never leave two marks.
			DestroyImmediate(m_objQuestMark);
		}
		if(!bQuestMark)
			return;

		m_objQuestMark = UnityUtil.LoadQuestMark(m_btnEnter.transform, new Vector3(-3.7f, 7.0f, -1.0f));
	}

	public void Show(bool bPlayingContest, PopupDelegateAction funcFishLoadAfter)
	{
		// This only stores state, so it has to run before the fish load calls back for this flag
		// and callback to be used.
		m_bPlayingContest = bPlayingContest;
		m_bPrevContestState = m_bPlayingContest;
		m_funcFishLoadAfter = funcFishLoadAfter;
	}

	void ShowFishLoadAfter()
	{
		m_aniBlack.Show(true);

		PopupCameraManager.Push(this, this.GetType().ToString());
		m_panel.BringIn();

		m_bLicense = ContestInfo.CheckLicense(m_data);

		// Here the button is enabled whenever the contest is running, even without a licence, so a
		// press can show the level-limit notice; the blue look still needs both.
		if(m_bPlayingContest)
		{
			m_btnEnter.controlIsEnabled = true;
		}
		else
		{
			m_btnEnter.controlIsEnabled = false;
		}

		if(m_bPlayingContest && m_bLicense)
		{
			m_objBlueBtn.SetActive(true);
			m_objGrayBtn.SetActive(false);
		}
		else
		{
			m_objBlueBtn.SetActive(false);
			m_objGrayBtn.SetActive(true);
		}

		if(m_bTestMode == true)
		{
			m_btnEnter.controlIsEnabled = true;
		}

		// sound : popup open 
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);

		// The callback runs once and is then reset to a no-op.
		m_funcFishLoadAfter();
		m_funcFishLoadAfter = () => { };
	}

	public void Hide()
	{
		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		Destroy(gameObject);
	}

	public static PopupContestInfoCamera Instantiate()
	{
		Object obj = Resources.Load("UI/PopupPanel/PopupContestInfoCamera");
		GameObject go = Instantiate(obj) as GameObject;
		PopupContestInfoCamera popup = go.GetComponent<PopupContestInfoCamera>();

		if(null == popup)
		{
			if(D.L) Debug.LogError("Resources.Load(PopupContestInfoCamera) -> GetComponent<PopupContestInfoCamera>() fail");
			Destroy(go);
			return null;
		}

		return popup;
	}


	void LoadFish(FishData data, Object obj)
	{
		GameObject objFish = Instantiate(obj) as GameObject;
		// Moves the whole model to layer 13.
		UnityUtil.SetLayerRecursively(objFish, 13);

		// The first child is taken as the animated body; its first clip in FishAni.strAni loops at
		// 0.7 speed.
		GameObject objAniFish = objFish.transform.GetChild(0).gameObject;
		objAniFish.animation.Play(FishAni.strAni[0]);
		objAniFish.animation[FishAni.strAni[0]].wrapMode = WrapMode.Loop;
		objAniFish.animation[FishAni.strAni[0]].speed = 0.7f;

		GameObject childGO = null;
		SkinnedMeshRenderer skin = null;
		for(int i = 0; i < objAniFish.transform.GetChildCount(); i++)
		{
			childGO = objAniFish.transform.GetChild(i).gameObject;

			skin = childGO.GetComponent<SkinnedMeshRenderer>();
			if(skin != null)
				break;
		}

		SetFishTransform(objFish, objAniFish);

		string[] arrSpecies = new string[] { "Fi_0113_01", "Fi_0114_01", "Fi_0115_01" };
		bool bAngle = false;
		for(int i = 0; i < arrSpecies.Length; i++)
		{
			// Case-insensitive match; these three fish get an extra 45 degree tilt on Z.
			if(string.Compare(data.m_strID, arrSpecies[i], true) == 0)
			{
				bAngle = true;
				break;
			}
		}

		if(bAngle == true)
		{
			m_tmFishParent.localRotation = Quaternion.Euler(new Vector3(0, 270, 45));
		}
		else
		{
			m_tmFishParent.localRotation = Quaternion.Euler(new Vector3(0, 270, 0));
		}
	}

	void SetFishTransform(GameObject objFish, GameObject objAniFish)
	{
		Transform objTransform = objFish.transform;
		objTransform.parent = m_tmFishParent;

		objTransform.localPosition = Vector3.zero;
		objAniFish.transform.localScale = Vector3.one;

		GameObject childGO = null;
		SkinnedMeshRenderer skin = null;
		// Needs a direct child with a SkinnedMeshRenderer, whose bounds set the size below.
		for(int i = 0; i < objAniFish.transform.childCount; i++)
		{
			childGO = objAniFish.transform.GetChild(i).gameObject;

			skin = childGO.GetComponent<SkinnedMeshRenderer>();
			if(skin != null)
				break;
		}

		float localX = skin.localBounds.extents.x;
		float localScale = 0.0f;
		// The parent scale is reset first so sizing does not build on a previous fish.
		m_tmFishParent.localScale = Vector3.one;
		// extents.x is half the mesh width; the scale maps it to 35 units for small fish and 45
		// otherwise, so 0.5 gives 70 and 1.0 gives 45.
		if(localX < 0.7f)
		{
			localScale = 35.0f / localX;
			m_tmFishParent.localPosition = new Vector3(-12, 36, -20);
		}
		else
		{
			localScale = 45.0f / localX;
			m_tmFishParent.localPosition = new Vector3(-20, 36, -20);
		}

		objAniFish.transform.localScale = new Vector3(localScale, localScale, localScale);
	}
	void OnToolTipPress()
	{
		string sToolTipText;
		// The help text key is built from the contest's rule ID.
		sToolTipText = string.Format("#ContestRuleHelp{0}", m_data.m_strRuleID);
		GParticleCamera.ShowToolTip(sToolTipText, m_tmBtnToolTip, TextAnchor.MiddleRight);
	}
}
