/*
 * Shows one main quest row in one of three states, derived from its completion and the index of
 * the quest currently in progress. Init stores the quest once and writes the 1-based number and
 * title. UpdateData changes only the current index and recomputes the state. The in-progress text
 * pulses only while it is active.
 */
using UnityEngine;

public class MainQuestListItem : MonoBehaviour
{
	public delegate void DelegateSelect(MainQuestListItem item);
	
	public UIButton m_btnBG;
	public GameObject m_objImgBright;
	public GameObject m_objImgDark;
	public GameObject m_objComplete;
	public GameObject m_objLock;
	
	public SpriteText m_textIdx;
	public SpriteText m_textTitle;
	public SpriteText m_textProgress; //ing or none
	public SpriteText m_textLock1;
	public SpriteText m_textLock2;
	public SpriteText m_textComplete;

	public DelegateSelect m_delSelect = item => {
		if(D.L) Debug.LogError("Please set m_delSelect");
	};
	
	LoopAnimation	m_aniDoing = new LoopAnimation(0.7f);
	
	void Start()
	{
		UnityUtil.SetButtonScript(this);
	}
	
	void Update()
	{
		if( m_textProgress.gameObject.activeSelf )
		{
			m_aniDoing.Update();
		}
	}
	
	int m_iItemIndex;
	int m_iCurrDoingQuestIdx;
	QuestDataAndParam	m_data;
	
	//QuestData을 여기서 세팅해주고 나머지는 UpdateData(); 에서 처리한다.
	//QuestData는 여기서 세팅되면 변하지 않는다.
	public void Init(int idx, int currDoingQuestIdx, QuestDataAndParam qp)
	{
		m_iItemIndex = idx;
		m_iCurrDoingQuestIdx = currDoingQuestIdx;
		m_data = qp;

		if( m_data == null && D.L)
			Debug.LogError("m_data null");
		
		// Rows are numbered from 1, so index 0 shows 1.
		m_textIdx.LocalizedText = string.Empty + (m_iItemIndex + 1);
		m_textTitle.LocalizedText = "#" + m_data.m_param.m_strQuestID;
		
		m_objLock.SetActive(false);
		m_objComplete.SetActive(false);
		
		SetDefaultText();		
		SetUI();
	}
	public void UpdateData(int currDoingQuestIdx)
	{
		m_iCurrDoingQuestIdx = currDoingQuestIdx;		
		SetUI();		
	}
	
	private void SetDefaultText()
	{
		m_textLock1.LocalizedText = "#Lock";
		m_textLock2.LocalizedText = "#Lock";
		m_textComplete.LocalizedText = "#QuestDone_Complete";
	}
	public QuestDataAndParam GetData()
	{
		return m_data;
	}
	
	private void SetUI()
	{
		bool bComplete = m_data.IsComplete;
		
		if( bComplete )
		{
			SetBackgroundImage(true);
			SetComplete(true);
			SetProgressText(false);
			SetLockText(false);
		}
		else
		{
			SetComplete(false);
			
			// An unfinished row past the current quest is locked: with current index 2, row 3 goes
			// dark and locked with its button disabled, while unfinished rows 0 to 2 show the
			// pulsing in-progress text.
			if( m_iCurrDoingQuestIdx < m_iItemIndex )
			{
				SetBackgroundImage(false);
				SetLockText(true);
				SetProgressText(false);
			}
			else
			{
				SetBackgroundImage(true);
				SetLockText(false);
				SetProgressText(true);
			}
		}
	}
	
	private void SetLockText(bool bShow)
	{
		m_objLock.SetActive(bShow);
	}
	
	private void SetProgressText(bool bShow)
	{
		m_textProgress.gameObject.SetActive(bShow);
		
		if( bShow )
		{
			m_aniDoing.Play();
			m_aniDoing.SetAni(v => {
				m_textProgress.Color = new Color(1f, 1f, 1f, v);
			});
			
			
			m_textProgress.LocalizedText = "#Ing";
		}
	}
	
	/// <summary>
	/// A bright background also enables the button, and a dark one disables it.
	/// </summary>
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

	/// <summary>
	/// Plays the press sound, then hands the row to the owner.
	/// </summary>
	void OnSelectScrollItem()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delSelect(this);
	}
}
