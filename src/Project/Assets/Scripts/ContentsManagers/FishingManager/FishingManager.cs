using UnityEngine;

/// <summary>
/// 인게임 낚시 상태 머신.
/// InGameProc 이 생성 시 Init, 로딩이 끝난 뒤 매 프레임 Update 를 부른다.
/// 상태 전환은 InGameProc.ChangeFishingState 를 통해 ChangeState 로 들어온다.
/// </summary>
public class FishingManager
{
	private static FishingManager s_Instance = null;
	public static FishingManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new FishingManager();
			}
			return s_Instance;
		}
	}

	// 현재 낚시 상태 (각 상태의 Enter 에서 기록한다)
	public static FISHING_STATE eFishingState = FISHING_STATE.Init;

	private FishingState m_FishingState = null;
	private FSM<FishingState> m_FSM = null;

	public FishingState fishingState
	{
		get { return m_FishingState; }
	}

	public void Init()
	{
		if (D.L) Debug.Log("FishingManager Init");

		m_FishingState = new FishingState();
		m_FSM = new FSM<FishingState>();
		m_FSM.Init(m_FishingState, InitState.Instance);
	}

	public void Update()
	{
		if (m_FSM == null)
		{
			return;
		}

		m_FishingState.m_fStateTime += Time.deltaTime;
		m_FSM.Update();
	}

	public void ChangeState(FSMState<FishingState> state)
	{
		if (m_FSM == null)
		{
			Init();
		}

		m_FishingState.m_fStateTime = 0f;
		m_FSM.ChangeState(state);
	}

	// 씬을 떠날 때: 현재 상태의 Exit 없이 바로 상태를 지정한다.
	public void SetState(FSMState<FishingState> state)
	{
		if (m_FSM == null)
		{
			Init();
		}

		m_FishingState.m_fStateTime = 0f;
		m_FSM.SetState(state);
	}
}
