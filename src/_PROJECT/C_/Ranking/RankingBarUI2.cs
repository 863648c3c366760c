/*
 * Holds the four text fields of one ranking row; Clear blanks all of them at once.
 */
using UnityEngine;

public class RankingBarUI2: MonoBehaviour
{
	public	SpriteText		m_textNo;
	public	SpriteText		m_textID;
	public	SpriteText		m_textFishLength;
	public	SpriteText		m_textFishName;
	
	public void Clear()
	{
		m_textNo.Text			=
		m_textID.Text			=
		m_textFishLength.Text	=
		m_textFishName.Text		= string.Empty;
	}
}
