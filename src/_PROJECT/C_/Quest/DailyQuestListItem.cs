/*
 * Shows one daily quest row whose state is fixed in Init. A quest counts as done only when it is
 * complete and its param equals c, ignoring case; otherwise the in-progress text pulses. Selecting
 * the row hands it to m_delSelect.
 */
using UnityEngine;

public class DailyQuestListItem : MonoBehaviour
{
	public delegate void DelegateSelect(DailyQuestListItem item);
	
	public GameObject 	m_objComplete;
	public SpriteRoot 	m_imgCompleteLine;
	public SpriteText 	m_textTitle;
	public SpriteText 	m_textIng;
	public SpriteText 	m_textComplete;
	
	/// <summary>
	/// The default only logs, so the owner must assign its own handler.
	/// </summary>
	public DelegateSelect m_delSelect = item => {
		if(D.L) Debug.LogError("Please set m_delSelect");
	};
	
	bool		m_bComplete;
	string		m_strQuestId;
	QuestDataAndParam	m_data;
	
	void Start()
	{
		UnityUtil.SetButtonScript(this);
	}
	
	/// <summary>
	/// Ticked in Update only while the quest is not done.
	/// </summary>
	LoopAnimation	m_aniTextIng = new LoopAnimation(0.8f);
	void Update()
	{
		if( !m_bComplete)
		{
			m_aniTextIng.Update();
		}
	}
	
	public void Init(int idx, QuestDataAndParam qd)
	{
		m_data = qd;
		m_strQuestId = m_data.m_param.m_strQuestID;

		SetDefaultText();
		
		if(m_data.IsComplete)
		{
			if( string.Compare(m_data.m_param.m_strParam, "c", true) == 0)
			{
				SetComplete(true);
				
			}
			else
			{
				SetComplete(false);
				m_aniTextIng.Play();
				
				m_aniTextIng.SetAni(v => {
					m_textIng.Color = new Color(1f, 1f, 1f, v);
				});
			}
		}
		else
		{
			SetComplete(false);
			m_aniTextIng.Play();
			
			m_aniTextIng.SetAni(v => {
				m_textIng.Color = new Color(1f, 1f, 1f, v);
			});
		}
		
	}
	
	public string GetItemQuestId()
	{
		return m_strQuestId;
	}
	
	public bool IsComplete()
	{
		return m_bComplete;
	}
	
	public QuestDataAndParam GetData()
	{
		return m_data;
	}
	
	private void SetDefaultText()
	{		
		m_textIng.LocalizedText   = "#Ing";
		m_textComplete.LocalizedText = "#QuestDone_Complete";
		m_textTitle.LocalizedText = "#" + m_strQuestId;
	}
	
	private void SetComplete(bool bShow)
	{
		m_bComplete = bShow;
		m_textIng.gameObject.SetActive(!m_bComplete);
		m_objComplete.SetActive(m_bComplete);
		// The completion object goes to a fixed local spot, and the strike line is sized to the
		// title width plus 3, so a 120-wide title gets a 123-wide line.
		m_objComplete.transform.localPosition = new Vector3(33.90213f, 0f, -0.2f);
		
		m_imgCompleteLine.SetSize(m_textTitle.TotalWidth + 3f, m_imgCompleteLine.height);
	}

	void OnSelectScrollItem()
	{
		m_delSelect(this);
	}
}
