using UnityEngine;

/// <summary>
/// 실패 뒤 장비 구매 추천: 과장력으로 끊기면 낚싯대, 줄 길이를 넘으면 줄.
/// 추천 여부는 InAppRecommendation 의 연속 실패 규칙을 따른다.
/// </summary>
public class InAppRecObject : MonoBehaviour
{
	public static InAppRecObject Instance = null;

	private int m_iOverTensionCnt = 0;
	private int m_iOverLineCnt = 0;
	private RECOMMEND_IN_APP_TYPE m_eRecommendType = RECOMMEND_IN_APP_TYPE.None;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void RecommendInApp(RECOMMEND_IN_APP_TYPE eType)
	{
		m_eRecommendType = RECOMMEND_IN_APP_TYPE.None;

		switch (eType)
		{
		case RECOMMEND_IN_APP_TYPE.OverTension:
			++m_iOverTensionCnt;
			if (InAppRecommendation.AskBuyRod.m_bRecommendation || m_iOverTensionCnt >= InAppRecommendation.AskBuyRod.m_iMaxComboCnt)
			{
				m_eRecommendType = eType;
			}
			break;

		case RECOMMEND_IN_APP_TYPE.OverLine:
			++m_iOverLineCnt;
			if (InAppRecommendation.AskBuyLine.m_bRecommendation || m_iOverLineCnt >= InAppRecommendation.AskBuyLine.m_iMaxComboCnt)
			{
				m_eRecommendType = eType;
			}
			break;
		}
	}

	/// <summary>
	/// 이번 실패에서 추천할 종류 (한 번 읽으면 비운다).
	/// </summary>
	public RECOMMEND_IN_APP_TYPE GetRecommendType()
	{
		RECOMMEND_IN_APP_TYPE eType = m_eRecommendType;
		m_eRecommendType = RECOMMEND_IN_APP_TYPE.None;
		return eType;
	}

	public void ResetOverTensionCount()
	{
		m_iOverTensionCnt = 0;
	}

	public void ResetOverLineCount()
	{
		m_iOverLineCnt = 0;
	}

	public void ShowBuyRodRecommendationPopUp(PopupDelegateAction delHide)
	{
		ResetOverTensionCount();
		ShowRecommendation("#InAppRec_RodTitle", "#InAppRec_RodDesc", delHide);
	}

	public void ShowBuyLineRecommendationPopUp(PopupDelegateAction delHide)
	{
		ResetOverLineCount();
		ShowRecommendation("#InAppRec_LineTitle", "#InAppRec_LineDesc", delHide);
	}

	// 예: 상점으로, 아니오: 닫기. 닫히면 delHide.
	void ShowRecommendation(string strTitle, string strDesc, PopupDelegateAction delHide)
	{
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = delegate(PopupCamera p)
		{
			if (delHide != null) delHide();
		};
		popup.m_delegateCommand = delegate(PopupCamera p, bool yes)
		{
			if (yes && InGameSceneManager.Instance != null)
			{
				InGameSceneManager.Instance.OnShopFromRetry();
			}
			p.Hide();
		};
		popup.m_textTitle.LocalizedText = strTitle;
		popup.m_textContents.LocalizedText = strDesc;
		popup.ShowForce();
	}
}
