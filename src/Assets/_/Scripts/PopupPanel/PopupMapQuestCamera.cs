/*
 * A Unity popup that lists a map's main quests, opens a quest's description popup when an item is
 * selected, and closes itself through back or OK. Init must run before Show: it creates the
 * black-overlay fade animation and fills the scroll list once, with one item per quest of the map.
 * While a description popup is open, this panel is shrunk to zero scale. When that popup hides,
 * the items are refreshed against the current in-progress quest and the panel returns after 0.2
 * seconds. Closing invokes m_delBack or m_delHide, pops this popup from PopupCameraManager, and
 * destroys the object a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupMapQuestCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateBack();

	public delegate void DelegateHide();

	public Camera m_camera;

	public SpriteRoot m_imgBlack;

	public UIScrollList m_sclMainQuest;

	public UIPanel m_panel;

	public SpriteText m_textQuestMap;

	public SpriteText m_textOKBtnName;

	private string m_strMapId;

	public DelegateBack m_delBack;

	public DelegateHide m_delHide;

	private TimeAnimation m_aniBlack;

	private List<MainQuestListItem> m_listItemScript;

	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// The alpha is the animation value scaled by 0.65, so a fully shown overlay is 65% opaque;
		// for example, v = 0.5 gives alpha 0.325.
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.65f);
		if (ani == TimeAnimation.Ani.Show)
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	public Camera GetCamera()
	{
		return m_camera;
	}

	public void OnEscape()
	{
		if (D.L)
		{
			Debug.Log("OnEscape");
		}
		Back();
	}

	private void Start()
	{
		UnityUtil.SetButtonScript(this);
	}

	private void Update()
	{
		if (m_aniBlack != null)
		{
			m_aniBlack.Update();
		}
	}

	public void Init(string strMapId)
	{
		m_strMapId = strMapId;
		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
		m_aniBlack.HideJust();
		m_textQuestMap.LocalizedText = m_strMapId + "_Name";
		m_textOKBtnName.LocalizedText = "#ButtonOK";
		AddMainQuestListInfo();
	}

	private void AddMainQuestListInfo()
	{
		GameObject original = Resources.Load("UI/QuestPanel/MainQuestListItem") as GameObject;
		IUIListObject iUIListObject = null;
		MainQuestListItem mainQuestListItem = null;
		m_listItemScript = new List<MainQuestListItem>();
		int num = 0;
		List<QuestDataAndParam> listQuest = QuestInfo.Instance.GetByMapID(m_strMapId);
		QuestDataAndParam doingQuest = QuestInfo.Instance.GetDoingQuest(m_strMapId);
		// -1 stands for no quest in progress on this map; every item receives this value along
		// with its own position.
		int idxDoing = -1;
		int iTotalMapQuest = listQuest.Count;
		if (doingQuest != null)
		{
			idxDoing = doingQuest.m_iQuestIdxInMap;
		}
		foreach (QuestDataAndParam item in listQuest)
		{
			iUIListObject = m_sclMainQuest.CreateItem(original);
			mainQuestListItem = iUIListObject.gameObject.GetComponent<MainQuestListItem>();
			// num++ gives the items positions 0, 1, 2 and so on, in the order GetByMapID returned
			// the quests.
			mainQuestListItem.Init(num++, idxDoing, item);
			// The closure captures iTotalMapQuest, so the description popup always gets the map's
			// total quest count.
			mainQuestListItem.m_delSelect = delegate (MainQuestListItem item2)
			{
				ShowDescPopup(item2.GetData(), iTotalMapQuest);
			};
			m_listItemScript.Add(mainQuestListItem);
		}
	}

	/// <summary>
	/// Only updates the existing items with the new in-progress index; the list is not rebuilt, so
	/// its items and their order stay the same.
	/// </summary>
	private void UpdateMainQuestListInfo()
	{
		QuestDataAndParam doingQuest = QuestInfo.Instance.GetDoingQuest(m_strMapId);
		int idxDoing = -1;
		if (doingQuest != null)
		{
			idxDoing = doingQuest.m_iQuestIdxInMap;
		}
		foreach (MainQuestListItem item in m_listItemScript)
		{
			item.UpdateData(idxDoing);
		}
	}

	private void ShowDescPopup(QuestDataAndParam qp, int iTotalMapQuest)
	{
		PopupQuestDescCamera popupQuestDescCamera = PopupQuestDescCamera.Instantiate();
		popupQuestDescCamera.ShowMainQuestReview(m_strMapId, qp, iTotalMapQuest);
		// The panel is hidden one frame later, through HideListPanel, rather than immediately.
		StartCoroutine(HideListPanel());
		popupQuestDescCamera.m_delHide = delegate
		{
			UpdateMainQuestListInfo();
			StartCoroutine(ShowListPanel());
		};
	}

	private IEnumerator ShowListPanel()
	{
		yield return new WaitForSeconds(0.2f);
		m_panel.transform.localScale = Vector3.one;
	}

	private IEnumerator HideListPanel()
	{
		yield return null;
		m_panel.transform.localScale = Vector3.zero;
	}

	public void Show()
	{
		StartCoroutine(ShowAfter());
	}

	private IEnumerator ShowAfter()
	{
		yield return null;
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupCameraManager.Push(this, GetType().ToString());
		m_panel.BringIn();
	}

	public void Back()
	{
		StartCoroutine(HideAfter(true));
	}

	public void Hide()
	{
		StartCoroutine(HideAfter(false));
	}

	/// <summary>
	/// back selects m_delBack and otherwise m_delHide; both are called without a null check, so
	/// whichever is used must be assigned before closing.
	/// </summary>
	private IEnumerator HideAfter(bool back)
	{
		yield return null;
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_panel.Dismiss();
		if (back)
		{
			m_delBack();
		}
		else
		{
			m_delHide();
		}
		PopupCameraManager.Pop(this);
		// Waits one more frame after Pop before DestroyImmediate removes the whole popup object.
		yield return null;
		Object.DestroyImmediate(base.gameObject);
	}

	private void OnOK()
	{
		Hide();
	}

	private void OnBack()
	{
		Back();
	}

	/// <summary>
	/// Returns null if the prefab cannot be loaded, or if it lacks this component, in which case
	/// the new instance is destroyed; errors are logged only when D.L is set.
	/// </summary>
	public static PopupMapQuestCamera Instantiate()
	{
		Object original = Resources.Load("UI/PopupPanel/PopupMapQuestCamera");
		if (null == original)
		{
			if (D.L)
			{
				Debug.LogError("Resources.Load(PopupMapQuestCamera) fail");
			}
			return null;
		}
		GameObject gameObject = Object.Instantiate(original) as GameObject;
		PopupMapQuestCamera component = gameObject.GetComponent<PopupMapQuestCamera>();
		if (null == component)
		{
			if (D.L)
			{
				Debug.LogError("Resources.Load(PopupMapQuestCamera) -> GetComponent<PopupMapQuestCamera>() fail");
			}
			Object.Destroy(gameObject);
			return null;
		}
		return component;
	}
}
