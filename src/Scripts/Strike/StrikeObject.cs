/*
 * Brings a strike banner panel on screen, picks which strike-type frame to show, and dismisses the
 * panel 1.5 seconds later. Awake moves the object to the right edge of the UI camera's view. Start
 * dismisses the panel. ShowStrikeObject runs the show sequence as a coroutine that begins one
 * frame later.
 */
using UnityEngine;
using System.Collections;

public class StrikeObject : MonoBehaviour
{
	public UIPanel m_strikePanel;

	public PackedSprite m_spriteStrike;
	public PackedSprite m_spriteStrikeType;
	
	void Awake()
	{
		GameObject objui2 = GameObject.Find("UI Camera");
		if (objui2 != null && objui2.camera != null)
		{
			Vector3 posPlayer = this.transform.localPosition;
			// orthographicSize times aspect is half the visible width, so x lands on the right
			// edge: size 10 and aspect 1.5 give x = 15.
			posPlayer.x = objui2.camera.orthographicSize * objui2.camera.aspect;
			posPlayer.y = 0f;
			this.transform.localPosition = posPlayer;
		}
	}
	
	void Start()
	{
		Init();
	}

	private void Init()
	{
		if (m_spriteStrike)
		{
			HideStrikeObject();
		}
	}
	
	public void ShowStrikeObject()
	{
		StartCoroutine(ShowStrikeObjectAfter());
	}
	
	IEnumerator ShowStrikeObjectAfter()
	{
		yield return null;
		
		// Hidden first, so it stays hidden unless there is a boss hit or the current fish matches
		// the quest target; the two cases pause on different frames.
		m_spriteStrikeType.Hide(true);

		if (TargetFishInfo.m_bBossHit)
		{							
			m_spriteStrikeType.Hide(false);
			m_spriteStrikeType.PlayAnim (0, 0);
			m_spriteStrikeType.PauseAnim();
		}
		else
		{			
			QuestDataAndParam qp = QuestInfo.Instance.GetDoingQuest(MapInfo.currentMap.m_strID);
			if (qp != null)
			{
				string strTargetID = qp.m_data.m_strPerformTarget;
				if (GameData.IsFish(strTargetID))
				{
					// The third argument makes the ID comparison case-insensitive.
					if (string.Compare(TargetFishInfo.currentFish.m_strID, strTargetID, true) == 0)
					{
						m_spriteStrikeType.Hide(false);
						m_spriteStrikeType.PlayAnim(0, 1);
						m_spriteStrikeType.PauseAnim();
					}
				}
			}

		}

		m_strikePanel.BringIn();
		
		yield return new WaitForSeconds(1.5f);
		
		HideStrikeObject();
	}
	
	public void HideStrikeObject()
	{
		m_strikePanel.Dismiss();
	}
}
