using UnityEngine;

/// <summary>
/// 튜토리얼 랜딩 뒤의 결과: 잡은 물고기를 결과 위치에 두고 성공 팝업(PopupLandingSuccessCamera)을 띄운다 (보통 낚시는 Landing 중에).
/// 팔기/수족관 선택은 FishReward 로 서버에 보내고, 팝업이 닫히면 다시 Ready.
/// </summary>
public sealed class PostLandingState : FSMState<FishingState>
{
	public static PostLandingState Instance { get { return Singleton<PostLandingState>.Instance; } }

	public PostLandingState()
	{
		if (D.L) Debug.Log("PostLandingState Constructor");
	}

	public override void Enter(FishingState fishingState)
	{
		if (D.L) { Debug.Log("PostLandingState Enter"); }

		FishingManager.eFishingState = FISHING_STATE.PostLanding;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		inGameProc.m_FishObject.SetFishState(FISH_STATE.Hanging);

		fishingState.m_bResultShown = false;
		fishingState.ShowLandingSuccess();
	}

	public override void Execute(FishingState fishingState)
	{
		PopupPriorityManager.Update();
	}

	public override void Exit(FishingState fishingState)
	{
		if (D.L) { Debug.Log("PostLandingState Exit"); }

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		inGameProc.ActiveEquipment(true);
		inGameProc.ActiveInGamePanel(true);
	}
}
