using System.Collections.Generic;

// 랜딩 가이드 한 페이지 : 상태(GUIDE_STATE) 와 차례로 보여줄 설명 글
public struct LandingGuideInfo
{
	public int m_guideState;
	public List<string> m_listGuideContentsText;
}
