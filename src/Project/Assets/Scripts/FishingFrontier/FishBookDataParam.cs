// 도감 한 권의 진행 정보 (FishBookInfo.m_dicFishBookInfo)
public class FishBookDataParam
{
	public FishBookData m_data;
	public string m_strMainBookID;		// 이 도감이 속한 메인 도감 ID
	public int m_iCurrIdx;				// ListFishBook 안의 위치
	public int m_iNextIdx;
	public int m_iGotFishCount;			// 모은 물고기 수 (메인 도감은 하위 도감의 합)
	public int m_iCompleteCnt;			// 완성했지만 보상을 받지 않은 하위 도감 수 (메인 도감)
	public bool m_bBookComplete;
	public bool m_bRewardComplete;

	public void Init()
	{
		m_data = null;
		m_strMainBookID = null;
		m_iCurrIdx = 0;
		m_iNextIdx = 0;
		m_iGotFishCount = 0;
		m_iCompleteCnt = 0;
		m_bBookComplete = false;
		m_bRewardComplete = false;
	}
}
