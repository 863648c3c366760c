// 랜딩 가이드 다이얼로그 페이지 순서 (LandingGuideDialog.m_listGuideInfo 의 인덱스)
public enum GUIDE_STATE
{
	LANDING = 0,
	LENGTH,
	REWARD,
	REWARDPOINT,
	AQUA,
	PLACEFISH,
	FINISH,
	MAX,
}
