/*
 * Shows one map row of the quest list, looking up the map's quest in progress through QuestInfo. A
 * null result is shown as a finished map with a completion label; otherwise the row shows the
 * quest's position and the map's total quest count. QuestLock can then override the row as locked.
 * The completion and progress labels are placed just right of the title's rendered width.
 */
using UnityEngine;

public class MapQuestListItem : MonoBehaviour
{
	public delegate void DelegateSelect(MapQuestListItem item);
	
	public UIButton m_btnBG;
	public GameObject m_objImgBright;
	public GameObject m_objImgDark;
	public GameObject m_objComplete;
	public GameObject m_objLock;
	public GameObject m_objBtnList;
	
	public SpriteText m_textIdx;
	public SpriteText m_textTitle;
	public SpriteText m_textProgress; //ing or none
	public SpriteText m_textLock1;
	public SpriteText m_textLock2;
	public SpriteText m_textComplete;

	public DelegateSelect m_delSelect = item => {
		if(D.L) Debug.LogError("Please set m_delSelect");
	};

	void Start()
	{
		UnityUtil.SetButtonScript(this);
	}
	
	void Update()
	{
	}
	
	int m_iItemIndex;
	string m_strMapId;
	
	QuestDataAndParam	m_data;
	
	public void Init(int idx, string mapId)
	{
		m_iItemIndex = idx;		
		m_strMapId = mapId;
		// Null means no quest in progress for this map, which SetUI shows as completed.
		m_data = QuestInfo.Instance.GetDoingQuest(m_strMapId);
		
		m_textIdx.LocalizedText = string.Empty + (m_iItemIndex + 1);
		// The title text is the map ID followed by _Name.
		m_textTitle.LocalizedText = mapId + "_Name";
		
		m_objLock.SetActive(false);
		m_objComplete.SetActive(false);
		
		SetDefaultText();		
		SetUI();
	}
	/// <summary>
	/// Dims the row, disables its button, hides the list button and completion mark, and shows the
	/// lock.
	/// </summary>
	public void QuestLock()
	{
		SetBackgroundImage(false);
		SetListButton(false);
		SetLockText(true);
		SetComplete(false);
	}
	
	private void SetDefaultText()
	{
		m_textLock1.LocalizedText = "#Lock";
		m_textLock2.LocalizedText = "#Lock";
		string str = string.Format("({0})", Localization.Get("#QuestDone_Complete"));
		m_textComplete.LocalizedText = str;
	}
	
	public string GetItemMapId()
	{
		return m_strMapId;
	}
	public QuestDataAndParam GetData()
	{
		return m_data;
	}
	
	private void SetUI()
	{
		if( m_data == null ) //Completed Map
		{
			SetProgressText(false);			
			SetBackgroundImage(true);
			SetListButton(true);
			SetLockText(false);
			SetComplete(true);
		}
		else //Lock or None UP or Visible UP
		{			
			SetBackgroundImage(true);
			SetListButton(true);
			SetLockText(false);
			SetComplete(false);
			
			int totalQuest = QuestInfo.Instance.GetByMapID(m_strMapId).Count;
			// With quest index 2 and 5 quests in the map, this reads (2 / 5).
			string str = string.Format("({0} / {1})", m_data.m_iQuestIdxInMap, totalQuest);
			m_textProgress.LocalizedText = str;
		}
		
		// Runs after the texts are set, so the widths it reads match them.
		SetTextPosition();
	}	
	
	private void SetListButton(bool bShow)
	{
		m_objBtnList.SetActive(bShow);
	}
	
	private void SetLockText(bool bShow)
	{
		m_objLock.SetActive(bShow);
	}
	
	private void SetProgressText(bool bShow)
	{
		m_textProgress.gameObject.SetActive(bShow);
	}
	
	private void SetTextPosition()
	{
		// Both labels go 2 units past the title's end, shifted by half their own width: a title at
		// x 10 with width 60 and a progress width of 20 put the progress at 10 + 60 + 2 + 10 = 82.
		float localX = m_textTitle.transform.localPosition.x;
		float w = m_textTitle.TotalWidth;
		
		float total = localX + w;
		
		Transform tfComplete = m_objComplete.transform;
		Transform tfProgress = m_textProgress.transform;
		
		float compW = m_textComplete.TotalWidth * 0.5f;
		float progW = m_textProgress.TotalWidth * 0.5f;
		float gap = 2f;
		
		Vector3 v = tfComplete.localPosition;
		v.x = total + gap + compW;
		tfComplete.localPosition = v;
		
		v = tfProgress.localPosition;
		v.x = total + gap + progW;
		tfProgress.localPosition = v;
	}
	
	private void SetBackgroundImage(bool bActive)
	{
		if( bActive )
		{			
			m_objImgBright.SetActive(true);
			m_objImgDark.SetActive(false);
		}
		else
		{			
			m_objImgBright.SetActive(false);
			m_objImgDark.SetActive(true);
		}
		
		m_btnBG.controlIsEnabled = bActive;
	}
	
	private void SetComplete(bool bShow)
	{
		m_objComplete.SetActive(bShow);
	}

	void OnSelectScrollItem()
	{
		m_delSelect(this);
	}
}
