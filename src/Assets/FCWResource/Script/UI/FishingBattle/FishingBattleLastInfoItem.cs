/*
 * Shows one past-battle entry, with the info text as a localization key and the date string
 * printed as given.
 */
using UnityEngine;

public class FishingBattleLastInfoItem : MonoBehaviour 
{
	public SpriteText			m_textLastInfo;
	public SpriteText			m_textDate;

	/////////////////////////////////////////////////////////////////
	#region Unity Event

	void Start () 
	{
	}

	void Update () 
	{
	}

	#endregion

	/////////////////////////////////////////////////////////////////
	#region NotSync Member Method

	public void Init(string strLastInfo, string strDate)
	{
		m_textLastInfo.LocalizedText = strLastInfo;
		m_textDate.Text = strDate;
	}

	#endregion
}
