// 물고기 희귀도 (FishData.m_iRareRate 와 비교). Rare 이상이 4단계(별) 물고기.
public enum eRareType
{
	Rare = 4,
}
