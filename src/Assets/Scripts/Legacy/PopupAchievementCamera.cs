using UnityEngine;
using System.Collections.Generic;

// 업적 화면 (AchievementScene) : 모든 업적의 진행(현재 값 / 목표 값) 과 최근에 달성한 업적을 보여준다.
// 나가면 업적 화면을 연 곳(AchievementInfo.GetOldCameraName : 옵션 또는 메뉴) 으로 돌아간다.
public class PopupAchievementCamera : MonoBehaviour, IPopupCamera
{
	public UIPanel m_panel;
	public UIScrollList m_listAchieve;
	public SpriteText m_prefabAchieveItem;	// 한 줄짜리 업적 항목
	public SpriteText m_textTitle;
	public SpriteText m_textRecently;

	const int RECENTLY_MAX = 5;

	// 최근 달성한 업적 ID (최근 것이 앞)
	private static List<string> s_listRecently = new List<string>();

	private bool m_bExit = false;

	public static void AddResentlyAchieveText(string achieveId)
	{
		if (string.IsNullOrEmpty(achieveId))
			return;

		s_listRecently.Remove(achieveId);
		s_listRecently.Insert(0, achieveId);

		while (s_listRecently.Count > RECENTLY_MAX)
			s_listRecently.RemoveAt(s_listRecently.Count - 1);
	}

	public Camera GetCamera()
	{
		return camera;
	}

	public void OnEscape()
	{
		if (D.L) Debug.Log("OnEscape");
		OnExit();
	}

	// 씬에서 탈출
	public void OnSceneEscape()
	{
		OnExit();
	}

	void Start()
	{
		PluginManager.Instance.HideLoading();
		UnityUtil.SetButtonScript(this);

		PopupCameraManager.Push(this, GetType().ToString());
		if (m_panel != null)
			m_panel.BringIn();

		if (m_textTitle != null)
			m_textTitle.LocalizedText = "#Achievement";

		SetAchieveList();
		SetRecentlyText();
	}

	void SetAchieveList()
	{
		if (m_listAchieve == null || m_prefabAchieveItem == null)
			return;

		m_listAchieve.ClearList(true);

		List<AchievementData> list = AchievementInfo.GetAchievementListData();
		if (list == null)
			return;

		foreach (AchievementData data in list)
		{
			int iCount = Mathf.Min(AchievementInfo.GetAchievementCount(data.m_strGooglePlayID), data.m_iTargetParam);
			string strText = string.Format("{0}  {1}/{2}", Localization.Get(data.m_strID), iCount, data.m_iTargetParam);
			IUIListObject item = m_listAchieve.CreateItem(m_prefabAchieveItem.gameObject);
			item.gameObject.GetComponent<SpriteText>().Text = strText;
		}
	}

	void SetRecentlyText()
	{
		if (m_textRecently == null)
			return;

		List<string> listName = new List<string>();
		foreach (string id in s_listRecently)
			listName.Add(Localization.Get(id));

		m_textRecently.Text = string.Join("\n", listName.ToArray());
	}

	void OnExit()
	{
		if (m_bExit)
			return;
		m_bExit = true;

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		if (m_panel != null)
			m_panel.Dismiss();
		PopupCameraManager.Pop(this);

		PluginManager.Instance.ShowLoading();

		string strOld = AchievementInfo.GetOldCameraName();
		if (strOld.Contains("Option"))
			UnityScene.GoOption();
		else
			UnityScene.GoMain();
	}
}
