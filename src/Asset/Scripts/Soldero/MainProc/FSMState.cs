/// <summary>
/// FSM 의 상태. owner 는 상태를 돌리는 객체(SceneProcedure, FishingState ...)
/// </summary>
public abstract class FSMState<T>
{
	public abstract void Enter(T owner);
	public abstract void Execute(T owner);
	public abstract void Exit(T owner);
}
