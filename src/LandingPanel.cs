/*
 * Runs a small per-frame state machine by calling the delegate stored for the current state. Only
 * FishLandingInfo does any work: it brings in the fish name panel, found by tag, for a single
 * frame and then switches to CountLength.
 */
using UnityEngine;


public class LandingPanel : MonoBehaviour
{
    private UIPanel m_panelFishName;

    private LANDING_PANEL_STATE m_eLandingPanelState;

    private LandingPanelFunc[] m_delLandingPanelFunc;

    private void Start()
    {
        m_panelFishName = GameObject.FindWithTag("FishNamePanel").GetComponent<UIPanel>();
        m_panelFishName.Dismiss();

        m_eLandingPanelState = LANDING_PANEL_STATE.Idle;
        // Three slots indexed by the enum's integer values, so SetLandingPanelState must be given
        // one of these three states.
        m_delLandingPanelFunc = new LandingPanelFunc[3];
        m_delLandingPanelFunc[(int)LANDING_PANEL_STATE.Idle] = UpdateIdle;
        m_delLandingPanelFunc[(int)LANDING_PANEL_STATE.FishLandingInfo] = UpdateLandingInfo;
        m_delLandingPanelFunc[(int)LANDING_PANEL_STATE.CountLength] = UpdateCountLength;
    }

    private void Update()
    {
        m_delLandingPanelFunc[(int)m_eLandingPanelState]();
    }

    public void SetLandingPanelState(LANDING_PANEL_STATE eState)
    {
        m_eLandingPanelState = eState;
    }

    private void UpdateIdle()
    {

    }

    private void UpdateLandingInfo()
    {
        m_panelFishName.BringIn();
        m_eLandingPanelState = LANDING_PANEL_STATE.CountLength;
    }

    private void UpdateCountLength()
    {

    }
}
