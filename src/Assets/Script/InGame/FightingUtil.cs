using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 파이팅 계산 모음: 맵 어종에서 물고기와 크기 고르기, 장비 대 물고기 능력치, 체력 감소, 보상.
/// </summary>
public class FightingUtil
{
	// 희귀 어종 기준 (LandingState: m_iRareRate <= 2 는 일반 어종)
	public const int iRareRateMin = 3;

	// 릴을 감을 때 줄이 줄어드는 기준 속도 (m/sec), FishDefData.fReelingDistConst 를 곱한다.
	public const float fReelingSpeed = 10f;
	// 릴을 놓았을 때 물고기가 줄을 끌고 가는 기준 속도 (m/sec), FishDefData.fReleasingDistConst 를 곱한다.
	public const float fReleasingSpeed = 0.1f;
	// 릴을 감을 때 장력이 오르는 기준 (초당), FishDefData.fReelingTensionConst 를 곱한다.
	public const float fReelingTension = 0.5f;
	// 릴을 놓았을 때 장력이 빠지는 속도 (초당)
	public const float fReleaseTension = 0.6f;
	// 릴링 피해 = 장비 힘 * 이 값 (초당), 파워존에서는 두 배
	public const float fReelingDamage = 0.25f;
	// 장력이 이 시간 이상 0 이면 물고기가 빠져나간다.
	public const float fLooseTensionTime = 3f;

	// 물고기 상태별로 물고기가 줄을 당기는 힘 (초당 장력), FIGHTING_CYCLE_STATE 순서
	public static readonly float[] fFishPullTension = { 0.05f, 0.15f, 0.3f, 0f, 0f, 0f, 0.4f, 0.4f, 0.5f, 0.2f };

	/// <summary>
	/// 맵의 어종 목록(MapFishData)에서 물고기 하나를 고른다.
	/// 분포값(m_fDistribution)이 가중치, 희귀 어종은 희귀 보너스(루어 + 옵션 + 부스터)만큼 가중치가 오른다.
	/// </summary>
	public static MapFishData ChooseFish(MapData map, float fRareBonus, float fRandom01)
	{
		if (map == null || map.m_fishes == null || map.m_fishes.Count == 0)
		{
			return null;
		}

		List<MapFishData> list = map.m_fishes;
		float[] weights = new float[list.Count];
		float fTotal = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			float w = Mathf.Max(0f, list[i].m_fDistribution);
			FishData fish = (list[i].m_fishData != null) ? list[i].m_fishData : GameData.GetFish(list[i].m_strFishID);
			if (fish != null && fish.m_iRareRate >= iRareRateMin)
			{
				w *= (1f + Mathf.Max(0f, fRareBonus));
			}
			weights[i] = w;
			fTotal += w;
		}

		if (fTotal <= 0f)
		{
			int idx = Mathf.Clamp((int)(fRandom01 * list.Count), 0, list.Count - 1);
			return list[idx];
		}

		float fPick = fRandom01 * fTotal;
		for (int i = 0; i < list.Count; i++)
		{
			if (fPick < weights[i])
			{
				return list[i];
			}
			fPick -= weights[i];
		}
		return list[list.Count - 1];
	}

	/// <summary>
	/// 물고기 크기: 낮/밤의 최소~최대 사이, 크기 보너스(캐스팅 Great 10% / Perfect 15%, 루어, 옵션, 부스터)만큼 최대 쪽으로.
	/// </summary>
	public static float ChooseFishLength(MapFishData mapfish, bool bNight, float fSizeBonus, float fRandom01)
	{
		float fMin = bNight ? mapfish.m_fFishMinSizeNight : mapfish.m_fFishMinSize;
		float fMax = bNight ? mapfish.m_fFishMaxSizeNight : mapfish.m_fFishMaxSize;
		if (fMax <= 0f || fMax < fMin)
		{
			fMin = mapfish.m_fFishMinSize;
			fMax = mapfish.m_fFishMaxSize;
		}

		float fRatio = Mathf.Clamp01(fRandom01 + Mathf.Max(0f, fSizeBonus) * (1f - fRandom01));
		return fMin + (fMax - fMin) * fRatio;
	}

	public static float GetRareBonus()
	{
		EquipAbilityInfo ability = EquipInfo.currentAbility;
		float fBonus = ability.BaseFishRare * 0.01f;
		fBonus += ability.CommonOptionRare;
		fBonus += ability.BoosterRare / 10000.0f;
		return fBonus;
	}

	public static float GetSizeBonus(SUCCESS_STATE eCasting)
	{
		EquipAbilityInfo ability = EquipInfo.currentAbility;
		float fBonus = 0f;
		if (eCasting == SUCCESS_STATE.Great)
		{
			fBonus += 0.1f;
		}
		else if (eCasting == SUCCESS_STATE.Perfect)
		{
			fBonus += 0.15f;
		}
		fBonus += ability.BaseFishSize * 0.01f;
		fBonus += ability.CommonOptionBig;
		fBonus += ability.BoosterBig;
		return fBonus;
	}

	/// <summary>
	/// 고른 물고기를 TargetFishInfo 에 넣는다. 크기에 따른 등급, 보상, 보스/빅/신규 여부.
	/// </summary>
	public static void SetTargetFish(MapFishData mapfish, float fLength, bool bNight)
	{
		TargetFishInfo.m_strFishID = mapfish.m_strFishID;
		TargetFishInfo.m_bNight = bNight;
		TargetFishInfo.m_fFishLength = fLength;
		TargetFishInfo.m_fFishLengthForHP = fLength;
		TargetFishInfo.SetMapFishData(mapfish, bNight);

		FishData fish = TargetFishInfo.currentFish;
		float fRatio = Mathf.Clamp01(TargetFishInfo.m_fSizeRatio);

		TargetFishInfo.m_iFishGrade = 1 + Mathf.Clamp((int)(fRatio * 5f), 0, 4);
		TargetFishInfo.m_iFishPoint = (int)(fLength * 10f * Mathf.Max(1, fish.m_iRareRate));
		TargetFishInfo.m_iFishGold = (int)(fish.m_fGold * (1f + fRatio));
		TargetFishInfo.m_iFishGoldBefore = TargetFishInfo.m_iFishGold;
		TargetFishInfo.m_iFishExp = (int)(10f * Mathf.Max(1, fish.m_iRareRate) * (1f + fRatio));
		TargetFishInfo.m_iFishExpBefore = TargetFishInfo.m_iFishExp;

		TargetFishInfo.m_bBossHit = (MapInfo.currentMap.m_strBossFishID == fish.m_strID);
		TargetFishInfo.m_bBigHit = (fRatio >= 0.8f);
		TargetFishInfo.m_bNewHit = TargetFishInfo.IsNewFish;
		TargetFishInfo.m_bSpecialHit = false;
		TargetFishInfo.m_fJumpChance = fish.m_fJumpPercent;
		TargetFishInfo.m_fJumpTimeMin = fish.m_fMinJumpTime;
		TargetFishInfo.m_fJumpTimeMax = fish.m_fMaxJumpTime;
		TargetFishInfo.m_iZoomInJumpChance = fish.m_iZoomInJumpChance;
		TargetFishInfo.m_fQuestDistAddBonus = fish.m_fQuestDistAddBonus;
	}

	/// <summary>
	/// 서버가 돌려준 물고기 (FishingResFish)를 TargetFishInfo 에 넣는다.
	/// </summary>
	public static bool SetTargetFish(FishingResFish res, bool bNight)
	{
		if (res == null || string.IsNullOrEmpty(res.m_strFishID))
		{
			return false;
		}

		MapFishData found = null;
		foreach (MapFishData mapfish in MapInfo.currentMap.m_fishes)
		{
			if (mapfish.m_strFishID == res.m_strFishID)
			{
				found = mapfish;
				break;
			}
		}
		if (found == null)
		{
			return false;
		}

		SetTargetFish(found, res.m_fFishLength, bNight);

		if (res.m_fFishLengthForHP > 0f) TargetFishInfo.m_fFishLengthForHP = res.m_fFishLengthForHP;
		if (res.m_iFishGrade > 0) TargetFishInfo.m_iFishGrade = res.m_iFishGrade;
		if (res.m_iRewardPoint > 0) TargetFishInfo.m_iFishPoint = res.m_iRewardPoint;
		if (res.m_iRewardGold > 0)
		{
			TargetFishInfo.m_iFishGold = res.m_iRewardGold;
			TargetFishInfo.m_iFishGoldBefore = (res.m_iRewardGoldBefore > 0) ? res.m_iRewardGoldBefore : res.m_iRewardGold;
		}
		if (res.m_iRewardExp > 0)
		{
			TargetFishInfo.m_iFishExp = res.m_iRewardExp;
			TargetFishInfo.m_iFishExpBefore = (res.m_iRewardExpBefore > 0) ? res.m_iRewardExpBefore : res.m_iRewardExp;
		}
		return true;
	}

	/// <summary>
	/// 장비와 대상 물고기의 힘을 맞춘다: 물고기 체력/힘, 장비 힘, 릴링 속도.
	/// </summary>
	public static void SetEquipVsTargetFish()
	{
		FishData fish = TargetFishInfo.currentFish;
		EquipAbilityInfo ability = EquipInfo.currentAbility;

		float fLengthRatio = 1f;
		if (fish.m_fMaxLength > 0f)
		{
			fLengthRatio = Mathf.Clamp(TargetFishInfo.m_fFishLengthForHP / fish.m_fMaxLength, 0.1f, 2f);
		}

		TargetFishInfo.m_fHP = Mathf.Clamp(Mathf.Max(1, fish.m_fStamina) * fLengthRatio, FishDefData.fMinHP, FishDefData.fMaxHP);
		TargetFishInfo.m_fCurrHP = TargetFishInfo.m_fHP;
		TargetFishInfo.m_fStamina = fish.m_fStamina;
		TargetFishInfo.m_fPower = Mathf.Clamp(FishDefData.fMinPower + Mathf.Max(0, fish.m_iRareRate - 1) + 4f * Mathf.Clamp01(TargetFishInfo.m_fSizeRatio), FishDefData.fMinPower, FishDefData.fMaxPower);
		TargetFishInfo.m_fSpeed = FishDefData.fSpeed;

		float fEquipTension = ability.BaseRodTension + ability.BaseReelTension + ability.BaseLineTension;
		if (fEquipTension <= 0f)
		{
			fEquipTension = 5f;
		}
		EquipInfo.m_fTensionQuantity = fEquipTension;
		EquipInfo.m_fPower = Mathf.Max(1f, ability.BaseRodDamage + ability.BaseReelDamage);

		// 물고기 힘 / 장비 힘 (1 이면 대등): 장비 장력 5 가 힘 1 (중간 힘 물고기와 대등)
		float fEquipStrength = Mathf.Max(0.2f, fEquipTension / 5f);
		TargetFishInfo.m_fToEquipPower = Mathf.Clamp(TargetFishInfo.m_fPower / (FishDefData.fMaxPower * 0.5f * fEquipStrength), 0.3f, 3f);
		TargetFishInfo.m_bOverEuiqPower = TargetFishInfo.m_fToEquipPower > 1f;

		EquipInfo.m_fReelingDist = fReelingSpeed;
		EquipInfo.m_fCurrTensionRatio = 0f;
		EquipInfo.m_fCurrTensionGage = 0f;
		EquipInfo.m_fOverTensionTime = 0f;
		EquipInfo.m_bLoseTension = false;
		EquipInfo.m_fLoseTensionVal = 0f;

		TargetFishInfo.m_fRunAwayDist = Mathf.Clamp(TargetFishInfo.m_fFleeDistConst, FishDefData.fRunAwayMinDist, FishDefData.fRunAwayMaxDist);
		TargetFishInfo.m_fRunAwaySpeed = FishDefData.fRunAwayFixSpeed;
		TargetFishInfo.m_fCurrFightingTime = 0f;
	}

	/// <summary>
	/// 물고기 체력을 깎는다. 0 이 되면 그로기.
	/// </summary>
	public static void DecreaseHealth(float fDamage)
	{
		if (fDamage <= 0f)
		{
			return;
		}

		TargetFishInfo.m_fCurrHP -= fDamage;
		if (TargetFishInfo.m_fCurrHP < 0f)
		{
			TargetFishInfo.m_fCurrHP = 0f;
		}
	}
}
