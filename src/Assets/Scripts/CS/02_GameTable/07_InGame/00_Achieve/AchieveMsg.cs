/*
 * Shows achievement notices one at a time on a single panel. BringAchievePanel appends a message
 * to a static list shared by every instance and starts the CheckMsgStack coroutine. The coroutine
 * pops messages from the front and fills either the completed layout or the in-progress layout. It
 * brings the panel in for 3 seconds, dismisses it and waits half a second before the next notice.
 * m_bPanelBringNow stops a second coroutine from drawing over the first: one started while a
 * notice is showing exits at once, and the running loop picks up its message instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchieveMsg : MonoBehaviour {
	
	public enum ACHIEVE_TYPE
	{
		SPIN9,
		SPIN15,
		JERKING,
		STUN,
		GOLD,
		ITEM,
		FISHTANK,
	}
	
	private enum ACHIEVE_MSG_STATE
	{
		None = 0,
		BringIn,
		BringInEffect,
		Stay,
		Dismiss,
	}
	
	//queue 로 만들어서 메세지가 2개이상 발동되면 아래 메세지를 보여주도록 한다
	static List<AchieveSendMsg> s_list = new List<AchieveSendMsg>();
	
	ACHIEVE_MSG_STATE m_eMsgState;
	
	public UIPanel m_panelMsg;
	public SpriteText m_textAchieveTitle;
	public SpriteText m_textAchieveTitle_progress;
	public SpriteText m_textAchieveCompleteLocalized;
	public SpriteText m_textAchieveProgressCnt;
	
	public PackedSprite m_bgSprite;
	public PackedSprite m_bgSprite_large;
	
	/// <summary>
	/// Number of notices still waiting in the shared list; the one on screen has already been
	/// popped and is not counted.
	/// </summary>
	public static int StackSize
	{
		get{
		return s_list.Count;}
	}
	
	void Start()
	{
		Init();
		DismissAllPanel();
	}
	
	void Update()
	{
		
	}
	
	
	private void Init()
	{
		m_bPanelBringNow = false;
	}
	
	public void DismissAllPanel()
	{
		m_panelMsg.Dismiss();
	}
	
	public void AddMsgStack(string msg)
	{
	}
	
	public void BringAchievePanel(AchieveSendMsg achieve_msg)
	{
		//1.메세지 받음
		s_list.Add(achieve_msg);
		//2.큐에 넣음
		//3.BringArchieve발동
		StartCoroutine("CheckMsgStack", achieve_msg);
	}
	
	bool m_bPanelBringNow;
	
	bool m_bComplete;
	/// <summary>
	/// 스택에 쌓인거 체크
	/// </summary>
	/// <returns></returns>
	IEnumerator CheckMsgStack(AchieveSendMsg strMsg)
	{
		while(s_list.Count > 0 && m_bPanelBringNow == false)
		{
			AchieveSendMsg msg_temp = PopFront();
			
			if(msg_temp.m_bProgress == false)
			{
				m_textAchieveCompleteLocalized.Hide(false);
				m_textAchieveTitle.Hide(false);
				m_textAchieveTitle_progress.Hide(true);
				m_textAchieveProgressCnt.Hide(true);
				m_textAchieveTitle.LocalizedText = msg_temp.m_strAchieveTitle;
				m_textAchieveCompleteLocalized.LocalizedText = "#IngameAchieveComplete";
				if(D.L)
					Debug.Log("achieve text lenght " + m_textAchieveTitle.text.Length);
				
				// Titles under 13 characters use the small background and put the complete label
				// at y -2; 13 or more switch to the large background and y -4. A 12-character
				// title therefore gets the small one.
				if(m_textAchieveTitle.text.Length < 13)
				{
					m_bgSprite.Hide(false);
					m_bgSprite_large.Hide(true);
					
					m_textAchieveCompleteLocalized.transform.localPosition = new Vector3(4,-2,-1);
				}
				else
				{
					m_bgSprite.Hide(true);
					m_bgSprite_large.Hide(false);
					m_textAchieveCompleteLocalized.transform.localPosition = new Vector3(4,-4,-1);
				}
			}
			else
			{
				m_textAchieveCompleteLocalized.Hide(true);
				m_textAchieveTitle_progress.Hide(false);
				m_textAchieveTitle.Hide(true);
				m_textAchieveProgressCnt.Hide(false);
				m_textAchieveTitle_progress.LocalizedText = msg_temp.m_strAchieveTitle;
				m_textAchieveProgressCnt.LocalizedText = msg_temp.m_strAchieveProgressCnt;
			}
			//4.BringIn수행 3초 후 Dismiss
			
			m_panelMsg.BringIn();
			m_bPanelBringNow = true;
			
			yield return new WaitForSeconds(3);
			
			m_panelMsg.Dismiss();
			
			// The flag stays set for another half second after dismissing, so queued notices
			// appear 3.5 s apart.
			yield return new WaitForSeconds(0.5f);
			m_bPanelBringNow = false;
			yield return null;
		}
		
		yield return null;
	}
	
	
	public static void Push(AchieveSendMsg msg)
	{
		s_list.Add(msg);
	}
	
	/// <summary>
	/// Removes the newest message; the list must not be empty, since RemoveAt(-1) throws.
	/// </summary>
	public static void PopBack()
	{
		s_list.RemoveAt(s_list.Count-1);
	}
	
	/// <summary>
	/// Returns a fresh empty message instead of throwing when the list is empty, so callers always
	/// get an object.
	/// </summary>
	public static AchieveSendMsg PopFront()
	{
		AchieveSendMsg msg = new AchieveSendMsg();
		if(s_list.Count > 0)
		{
			msg = s_list[0];
			s_list.RemoveAt(0);
		}
		return msg;
	}
}
