using UnityEngine;

/// <summary>
/// 입질: 물고기 모델을 읽어오는 동안 루어가 흔들린다. 챔질 입력(InGamePanel.OnHooking / 릴 버튼)이
/// 제한 시간 안에 들어오면 Hooking, 아니면 물고기가 도망가고 Ready.
/// </summary>
public sealed class LoadingState : FSMState<FishingState>
{
	public static LoadingState Instance { get { return Singleton<LoadingState>.Instance; } }

	// 챔질 제한 시간 (초)
	public const float fHookingTimeLimit = 3f;

	public LoadingState()
	{
		if (D.L) Debug.Log("LoadingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("LoadingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.Loading;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		fishingState.m_bFishLoaded = false;
		fishingState.m_bHooked = false;

		inGameProc.m_RodObject.SetRodState(ROD_STATE.Vibrating);
		inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.TouchFish);
		if (OptionInfo.bDeviceVib) { VibrationSingleton.Instance.Vibe(200); }

		inGameProc.LoadFishAsync(delegate {
			fishingState.m_bFishLoaded = true;
		});
	}

	public override void Execute(FishingState fishingState)
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		if (fishingState.m_bHooked && fishingState.m_bFishLoaded)
		{
			inGameProc.ChangeFishingState(FISHING_STATE.Hooking);
			return;
		}

		// 튜토리얼은 놓치지 않는다.
		if (InGameInfo.IsTutorialMode)
		{
			return;
		}

		if (fishingState.m_bHooked == false && fishingState.m_fStateTime > fHookingTimeLimit)
		{
			if (D.L) Debug.Log("LoadingState: hooking time over, fish fled");

			inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.FishDive);
			inGameProc.ChangeFishingState(FISHING_STATE.Ready);
		}
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("LoadingState Exit"); }
	}
}
