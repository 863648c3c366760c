using UnityEngine;

// 크레딧 연출의 낚싯줄 물결 : 인트로 물결(IntroLineWaveObject) 처럼 CreditProc 이 입질을 기다리는 동안 낚싯줄이 수면과 만나는 자리에 잔물결을 낸다.
public class CreditLineWaveObject : IntroLineWaveObject
{
	private CreditProc m_CreditProc;

	protected override void FindMovie(GameObject goCam) { m_CreditProc = goCam.GetComponent<CreditProc>(); }
	protected override bool IsWaiting() { return m_CreditProc != null && m_CreditProc.m_FishLineObject != null && m_CreditProc.m_eCreditState == CREDIT_STATE.Waiting; }
	protected override Vector3 GetIntersectPt() { return m_CreditProc.m_FishLineObject.GetIntersectPt(); }
}
