using UnityEngine;

// 크레딧 한 항목 (직함 + 이름들) : CreditUIObject.m_CreditData
[System.Serializable]
public class CreditData
{
	public Transform m_tmParent;
	public SpriteText textTitle;
	public SpriteText[] textName;
}
