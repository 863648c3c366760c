using UnityEngine;

/// <summary>
/// 간단한 유한 상태 기계. 현재 상태의 Execute 를 Update 마다 부르고,
/// ChangeState 때 이전 상태 Exit, 새 상태 Enter 를 부른다.
/// </summary>
public class FSM<T>
{
	private T				m_owner;
	private FSMState<T>		m_currentState	= null;

	public void Init(T owner, FSMState<T> initialState)
	{
		m_owner			= owner;
		m_currentState	= null;
		ChangeState(initialState);
	}

	public void Update()
	{
		if (m_currentState != null)
		{
			m_currentState.Execute(m_owner);
		}
	}

	public void ChangeState(FSMState<T> newState)
	{
		if (newState == null)
		{
			if (D.L) Debug.LogError("FSM.ChangeState: newState is null");
			return;
		}

		if (m_currentState != null)
		{
			m_currentState.Exit(m_owner);
		}

		m_currentState = newState;
		m_currentState.Enter(m_owner);
	}

	// 이전 상태의 Exit 없이 상태를 바로 지정 (처음 상태 설정용)
	public void SetState(FSMState<T> state)
	{
		m_currentState = state;
		if (m_currentState != null)
		{
			m_currentState.Enter(m_owner);
		}
	}
}
