using UnityEngine;

/// <summary>
/// 장착 장비를 인게임 값(EquipInfo)으로 옮긴다. 입장할 때와 장비를 바꾼 뒤 부른다.
/// </summary>
public class EquipUtil
{
	// 낚싯대 정보가 없을 때의 캐스팅 거리
	public const float fDefaultDrivingDist = 20f;
	// 낚싯대 길이 1m 당 캐스팅 거리
	public const float fRodLengthToDrivingDist = 10f;

	public static void SetEquipInfo()
	{
		EquipInfo.ResetAbility();
		EquipAbilityInfo ability = EquipInfo.currentAbility;

		// 캐스팅 거리: 낚싯대 길이에 비례 (기준거리 fDrivingStdDist 에 더해진다)
		ItemRodData rod = EquipInfo.currentRod;
		float fDrivingDist = (rod != null && rod.m_fLength > 0f) ? rod.m_fLength * fRodLengthToDrivingDist : fDefaultDrivingDist;
		EquipInfo.m_fDrivingDist = Mathf.Clamp(fDrivingDist, 0f, TackleData.fDrivingMaxDist);
		EquipInfo.m_fCurrDrivingDist = TackleData.fDrivingStdDist;

		// 힘, 기어비
		EquipInfo.m_fPower = Mathf.Max(1f, ability.BaseRodDamage + ability.BaseReelDamage);
		EquipInfo.m_fSetPower = EquipInfo.m_fPower;
		EquipInfo.m_fGearRatio = Mathf.Clamp(EquipData.fGearRatioMin * (1f + ability.BaseReelDamage * 0.01f), EquipData.fGearRatioMin, EquipData.fGearRatioMax);
		EquipInfo.m_fInvGearRatio = Mathf.Clamp(1f / (EquipInfo.m_fGearRatio * 1000f), EquipData.fInvGearRatioMin, EquipData.fInvGearRatioMax);
		EquipInfo.m_fGearRatioPower = EquipInfo.m_fPower * EquipInfo.m_fGearRatio;
		EquipInfo.m_fEfficiencyPower = EquipInfo.m_fPower;
		EquipInfo.m_fTensionQuantity = ability.BaseRodTension + ability.BaseReelTension + ability.BaseLineTension;

		EquipInfo.m_fReelingDist = FightingUtil.fReelingSpeed;
		EquipInfo.m_fInvReelingDist = 1f / FightingUtil.fReelingSpeed;

		EquipInfo.m_fCurrTensionRatio = 0f;
		EquipInfo.m_fCurrTensionGage = 0f;
		EquipInfo.m_fOverTensionTime = 0f;
		EquipInfo.m_bLoseTension = false;
		EquipInfo.m_fLoseTensionVal = 0f;
	}
}
