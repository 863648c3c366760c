/*
 * Shows a contest popup for the current map with two tabs, running contests and results, each
 * filling up to four item slots from ContestInfo lists. InstantiateAndShow loads the prefab; Init
 * gathers the slots, builds the backdrop fade and opens the schedule tab; Show then titles the
 * popup, pushes it on PopupCameraManager and brings the panel in. The tab buttons re-sort the
 * contest data and refill the slots. A schedule slot's go-fishing callback pops the popup, turns
 * on contest mode and loads the game scene a frame later, while Hide pops, dismisses, fades out,
 * destroys the object and fires m_delHide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupContestCamera : MonoBehaviour, IPopupCamera
{
	public UIPanel m_panel;
	public SpriteRoot m_imgBlack;

	public SpriteRoot m_imgScheduleOff;
	public SpriteRoot m_imgScheduleOn;
	public SpriteRoot m_imgResultOff;
	public SpriteRoot m_imgResultOn;

	public SpriteText m_textSchedule;
	public SpriteText m_textResult;
	public SpriteText m_textContestTitle;

	public PopupContestItem m_contestItem1;
	public PopupContestItem m_contestItem2;
	public PopupContestItem m_contestItem3;
	public PopupContestItem m_contestItem4;

	/// <summary>
	/// Static, so shared by every instance; Init replaces it with this instance's four slots, and
	/// the fill methods stop at its count.
	/// </summary>
	static private List<PopupContestItem> m_listItem;

	public delegate void DelegateHide();
	/// <summary>
	/// Starts as an empty lambda so Hide can invoke it without a null check; a caller may replace
	/// it to react after the popup closes.
	/// </summary>
	public DelegateHide m_delHide = () => { };

	string m_strContestTitle;

	TimeAnimation m_aniBlack;

	/// <summary>
	/// Text colour for the tab that is not selected; the selected tab's text is white.
	/// </summary>
	Color ButtonOffTextColor = new Color(0.15f, 0.37f, 0.58f, 1.0f);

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

	void Init()
	{
		// Must be built before SetContestScheduleUI below, which iterates this list.
		m_listItem = new List<PopupContestItem>();

		m_listItem.Add(m_contestItem1);
		m_listItem.Add(m_contestItem2);
		m_listItem.Add(m_contestItem3);
		m_listItem.Add(m_contestItem4);

		// Drives the backdrop over 0.2 through DelegateAniBlack; Update advances it each frame.
		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);

		UnityUtil.SetButtonScript(this);
		m_textSchedule.LocalizedText = "#ContestSchedule";
		m_textResult.LocalizedText = "#ContestResult";
		SetContestScheduleUI();
	}

	void Update()
	{
		if(m_aniBlack != null) m_aniBlack.Update();
	}

	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// Alpha is half the animation value, so a fully shown backdrop (v = 1) is 0.5 opaque, and
		// v = 0.4 gives 0.2.
		m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);
		if(ani == TimeAnimation.Ani.Init)
		{
			// On the first step the backdrop is sized to the full screen times 1.1 before it
			// becomes visible.
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		}
		else if(ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	void SetShowLayer(SpriteRoot img)
	{
		UnityUtil.SetLayerRecursively(img, 14);
	}

	void SetHideLayer(SpriteRoot img)
	{
		UnityUtil.SetLayerRecursively(img, 8);
	}

	void OnChangeContestSchedule()
	{
		// sound : button click ok
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		SetContestScheduleUI();
	}

	void OnChangeContestResult()
	{
		// sound : button click ok
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		SetContestResultUI();
	}

	void SetContestScheduleBtn()
	{
		m_imgScheduleOff.Hide(true);
		m_imgScheduleOn.Hide(false);
		m_imgResultOff.Hide(false);
		m_imgResultOn.Hide(true);

		m_textSchedule.Color = Color.white;
		m_textResult.Color = ButtonOffTextColor;
	}

	void SetContestResultBtn()
	{
		m_imgScheduleOff.Hide(false);
		m_imgScheduleOn.Hide(true);
		m_imgResultOff.Hide(true);
		m_imgResultOn.Hide(false);

		m_textSchedule.Color = ButtonOffTextColor;
		m_textResult.Color = Color.white;
	}

	bool CheckWaitingState(System.DateTime today, System.DateTime beginDate)
	{
		if(today.Month > beginDate.Month) return false;
		if(today.Day > beginDate.Day) return false;
		if(today.Hour < beginDate.Hour) return false;
		if(today.Minute < beginDate.Minute) return false;

		return true;
	}

	void SetContestScheduleData()
	{
		// Every slot is cleared and put on layer 14 first, so slots left without a contest stay on
		// that layer while filled ones move to 8.
		foreach(PopupContestItem item in m_listItem)
		{
			item.UnloadContestFish();
			UnityUtil.SetLayerRecursively(item, 14);
		}

		List<FishingContest> list = ContestInfo.GetDoingContestList(MapInfo.currentMap.m_strID);

		int index = 0;
		foreach(FishingContest data in list)
		{
			// Only as many contests as there are slots are shown; with six running contests, the
			// fifth and sixth are skipped.
			if(index > (m_listItem.Count - 1)) break;

			UnityUtil.SetLayerRecursively(m_listItem[index], 8);
			// Only schedule slots get the go-fishing callback; result slots are initialised with
			// false and no callback.
			m_listItem[index].m_delGoFishing = DelegateGoFishing;
			m_listItem[index++].Init(m_strContestTitle, data, true);
		}
	}

	void SetContestResultData()
	{
		foreach(PopupContestItem item in m_listItem)
		{
			item.UnloadContestFish();
			UnityUtil.SetLayerRecursively(item, 14);
		}

		List<FishingContest> list = ContestInfo.GetResultContestList(MapInfo.currentMap.m_strID);

		int index = 0;
		foreach(FishingContest data in list)
		{
			if(index > (m_listItem.Count - 1)) break;

			UnityUtil.SetLayerRecursively(m_listItem[index], 8);
			m_listItem[index++].Init(m_strContestTitle, data, false);
		}
	}

	void SetContestScheduleUI()
	{
		// The data is re-sorted on every tab switch before the lists are read.
		ContestInfo.SortingContestData();
		SetContestScheduleBtn();
		SetContestScheduleData();
	}

	void SetContestResultUI()
	{
		ContestInfo.SortingContestData();
		SetContestResultBtn();
		SetContestResultData();
	}

	void OnClose()
	{
		// sound : button click cancel 
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		this.Hide();
	}

	void DelegateGoFishing()
	{
		// Removes this popup from the manager stack without calling Hide, so the object is not
		// destroyed here and can still run the coroutine below.
		PopupCameraManager.Pop(this);

		// sound : button go fishing 
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoFishing);

		ContestInfo.IsInGameContestMode = true;

		LoadingCamera.BringIn(true);
		LoadingCamera.UpdateProgress(0);

		FishingContest contestData = ContestInfo.GetCurrentContestData(MapInfo.currentMap.m_strID);
		string contestId = contestData.m_strID;
		// The map ID is cut to its first six characters for the Competition/Join event.
		KontagentWrapper.SendEvent("Competition", "Join", UnityUtil.SafeSubstring(contestData.m_strMapID, 0, 6), contestId, UserInfo.Data.m_iLevel, 0);

		StartCoroutine(GoFishingAfter());
	}

	IEnumerator GoFishingAfter()
	{
		// Waits one frame so the loading screen brought in above can appear before the scene
		// change.
		yield return null;

		UnityScene.GoGame();
	}

	public void Show(string strMapNameTag)
	{
		m_aniBlack.Show(true);
		string strMapName = Localization.Get(strMapNameTag);
		string strContest = Localization.Get("#Contest");
		m_strContestTitle = string.Format("{0} {1}", strMapName, strContest);
		m_textContestTitle.LocalizedText = m_strContestTitle;

		PopupCameraManager.Push(this, this.GetType().ToString());
		m_panel.BringIn();

		// sound : popup open 
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	public void Hide()
	{
		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		// Destroy takes effect at the end of the frame, so m_delHide still runs on a live object.
		Destroy(gameObject);
		m_delHide();
	}

	public static PopupContestCamera InstantiateAndShow(string strMapNameTag)
	{
		Object obj = Resources.Load("UI/PopupPanel/PopupContestCamera");
		GameObject go = Instantiate(obj) as GameObject;
		PopupContestCamera popup = go.GetComponent<PopupContestCamera>();

		if(null == popup)
		{
			if(D.L) Debug.LogError("Resources.Load(PopupContestCamera) -> GetComponent<PopupContestCamera>() fail");
			Destroy(go);
			return null;
		}

		// Init must come before Show, because Show uses m_aniBlack, which Init creates.
		popup.Init();
		popup.Show(strMapNameTag);

		return popup;
	}
}
