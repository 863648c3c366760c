using UnityEngine;

// 크레딧 연출의 릴 : 인트로 릴(IntroReelObject) 처럼 CreditProc 의 로드의 릴 가이드를 따라 붙는다.
public class CreditReelObject : IntroReelObject
{
	protected override IntroRodObject FindRod(GameObject goMainCam) { return goMainCam.GetComponent<CreditProc>().m_RodObject; }
}
