// FishData.m_iLandingType : 1 이면 배 위로 끌어올리는 랜딩
public enum LANDINGTYPE
{
	BOAT = 1,
}
