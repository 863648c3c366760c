using UnityEngine;

// 인게임 튜토리얼 개요 창 (UI/NPC_DialogPanel/TutorialSummary) : NPC 대화창 옆에 붙어 보였다 숨었다 한다.
public class TutorialSummary : MonoBehaviour
{
	public GameObject m_objSummary;		// 개요 그림과 글

	// 개요 창의 스프라이트/글자를 NPC 대화창의 UI 카메라로 그린다.
	public void SetRenderCamera(Camera camera)
	{
		UnityUtil.SetRenderCamera(camera, this);
	}

	public void EnableSummaryObject()
	{
		if (m_objSummary != null)
			m_objSummary.SetActive(true);
	}

	public void DisableSummaryObject()
	{
		if (m_objSummary != null)
			m_objSummary.SetActive(false);
	}
}
