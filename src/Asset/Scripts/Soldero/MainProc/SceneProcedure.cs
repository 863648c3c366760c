/*
 * Runs the top-level scene flow as a finite-state machine over SceneProcedure states. Init()
 * starts the machine at LogoProc. Init(SCENE_PROC) starts it at the InGame, WorldMap or iQuarium
 * singleton, and any other value leaves the machine as it was. Update and ChangeState forward to
 * the FSM, and ChangeState also logs the target state.
 */
using UnityEngine;

public class SceneProcedure 
{
	private FSM<SceneProcedure>	m_FSM	= new FSM<SceneProcedure>();
	
	public void	Init()
	{
		m_FSM = new FSM<SceneProcedure>();
		m_FSM.Init(this, Singleton<LogoProc>.Instance);
	}
	
	public void	Init(SCENE_PROC eSceneProc)
	{
		switch(eSceneProc)
		{
		case SCENE_PROC.InGame:		m_FSM.Init(this, Singleton<InGameProc>.Instance);			break;
		case SCENE_PROC.WorldMap:	m_FSM.Init(this, Singleton<WorldMapProc>.Instance);			break;
		case SCENE_PROC.iQuarium:		m_FSM.Init(this, Singleton<iQuariumProc>.Instance);			break;
		}
	}
	
	public void Update() { m_FSM.Update(); }
		
	public void	ChangeState(FSMState<SceneProcedure> SceneProc) 
	{
		if(D.L)	Debug.Log("FSM.ChangeState: " + SceneProc.ToString());
		m_FSM.ChangeState(SceneProc);
	}
}
