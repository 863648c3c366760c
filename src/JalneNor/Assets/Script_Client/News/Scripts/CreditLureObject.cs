using UnityEngine;

// 크레딧 연출의 루어 : 인트로 루어(IntroLureObject) 처럼 로드 끝에 매달려 있다가 던져져 물에 떨어지고, 물고기가 물면 따라간다.
// CreditProc 의 물체들과 인게임 효과음을 쓴다.
public class CreditLureObject : IntroLureObject
{
	private CreditProc m_CreditProc;

	protected override void FindMovie(GameObject goCam) { m_CreditProc = goCam.GetComponent<CreditProc>(); }
	protected override bool HasMovie() { return m_CreditProc != null; }
	protected override IntroRodObject GetRod() { return m_CreditProc.m_RodObject; }
	protected override IntroMainCamObject GetMainCam() { return m_CreditProc.m_MainCamObject; }
	protected override IntroFishObject GetFish() { return m_CreditProc.m_FishObject; }
	protected override void SetLineState(LINE_STATE eState) { m_CreditProc.m_FishLineObject.SetLineState(eState); }
	protected override void PlayEffectSound(INTRO_EFFECT_SOUND eSound) { PlayEffectSound(m_CreditProc, eSound); }

	protected override void PlayFightingParticle(Vector3 vPos)
	{
		if (m_CreditProc.m_FightingParticleSys != null)
		{
			m_CreditProc.m_objFightingParticle.transform.position = vPos;
			m_CreditProc.m_FightingParticleSys.Play();
		}
	}

	// 크레딧은 인게임 사운드(SCENE_PROC.InGame) 로 소리를 낸다 : 인트로의 효과음을 같은 이름의 인게임 효과음으로
	public static void PlayEffectSound(CreditProc credit, INTRO_EFFECT_SOUND eSound)
	{
		credit.PlayEffectSound((INGAME_EFFECT_SOUND)System.Enum.Parse(typeof(INGAME_EFFECT_SOUND), eSound.ToString()));
	}
}
