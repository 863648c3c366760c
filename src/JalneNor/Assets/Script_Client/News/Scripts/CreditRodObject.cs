using UnityEngine;

// 크레딧 연출의 낚싯대 : 인트로 낚싯대(IntroRodObject) 의 상태 기계를 그대로 쓰고, CreditProc 의 물체들과 소리를 쓴다.
public class CreditRodObject : IntroRodObject
{
	private CreditProc m_CreditProc;

	protected override void FindMovie(GameObject goMainCam) { this.m_CreditProc = goMainCam.GetComponent<CreditProc>(); }

	protected override void UpdateGuideLine()
	{
		if(this.m_CreditProc.m_FishLineObject)
			this.m_CreditProc.m_FishLineObject.UpdateGuideLine();
	}

	protected override Vector3 GetFishPosition() { return this.m_CreditProc.m_FishObject.GetPosition(); }
	protected override IntroLureObject GetLure() { return this.m_CreditProc.m_LureObject; }
	protected override void PlayEffectSound(INTRO_EFFECT_SOUND eSound) { CreditLureObject.PlayEffectSound(this.m_CreditProc, eSound); }
}
