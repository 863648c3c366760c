using UnityEngine;

public class InGameMiscUI2 : MonoBehaviour
{
    /// <summary>
    /// Elapsed seconds counted by the post states to time a 0.3 second hold; both sequences reset
    /// it when they start.
    /// </summary>
    float m_fAccumTime;
    
    UIPanel m_panelOverTension;
    UIPanel m_panelPowerZone;

    OVERTENSION_ANI_STATE m_eOverTensionAniState;
    /// <summary>
    /// Two-slot handler table indexed by the cast state value; Start fills the OverTension and
    /// PostOverTension slots.
    /// </summary>
    OverTensionAniFunc[] m_delOverTensionAniFunc;

    POWERZONE_ANI_STATE m_ePowerZoneAniState;
    PowerZoneAniFunc[] m_delPowerZoneAniFunc;

	void Start()
    {
        Init();

        // Starting at InvalidState keeps Update idle until SetOverTensionAniState is called.
        m_eOverTensionAniState = OVERTENSION_ANI_STATE.InvalidState;
        m_delOverTensionAniFunc = new OverTensionAniFunc[2];
        m_delOverTensionAniFunc[(int)OVERTENSION_ANI_STATE.OverTension] = UpdateOverTension;
        m_delOverTensionAniFunc[(int)OVERTENSION_ANI_STATE.PostOverTension] = UpdatePostOverTension;

        m_ePowerZoneAniState = POWERZONE_ANI_STATE.InvalidState;
        m_delPowerZoneAniFunc = new PowerZoneAniFunc[2];
        m_delPowerZoneAniFunc[(int)POWERZONE_ANI_STATE.PowerZone] = UpdatePowerZone;
        m_delPowerZoneAniFunc[(int)POWERZONE_ANI_STATE.PostPowerZone] = UpdatePostPowerZone;
    }

    void Update()
    {
        // OverTension
        if (m_eOverTensionAniState > OVERTENSION_ANI_STATE.InvalidState)
        {
            m_delOverTensionAniFunc[(int)m_eOverTensionAniState]();
        }

        // PowerZone
        if (m_ePowerZoneAniState > POWERZONE_ANI_STATE.InvalidState)
        {
            m_delPowerZoneAniFunc[(int)m_ePowerZoneAniState]();
        }
    }

    void Init()
    {
        Transform trans;

        // Panels are found by child name and hidden at start; a missing child leaves its field
        // null.
        if (UnityUtil.GetChild(transform, "OverTensionPanel", out trans))
        {
            m_panelOverTension = trans.GetComponent<UIPanel>();
            m_panelOverTension.Dismiss();
        }

        if (UnityUtil.GetChild(transform, "PowerZoneEffectPanel", out trans))
        {
            m_panelPowerZone = trans.GetComponent<UIPanel>();
            m_panelPowerZone.Dismiss();
        }
    }

    public void ActivePowerZoneEffectInTutorial()
    {
        // Reads the start vector of the BringInForward transition's first animation parameter,
        // moves it to z = -8, and writes it back.
        Vector3 vPos = m_panelPowerZone.GetTransition(UIPanelManager.SHOW_MODE.BringInForward).animParams[0].vec;
        vPos.z = -8f;

        SetEffectPos(vPos);
    }

    public void ResetPowerZoneEffectInTutorial()
    {
    }

    public void SetEffectPos()
    {
		// Returns early when no power zone panel was found in Init.
		if(m_panelPowerZone == null) return;
        Vector3 vPos = m_panelPowerZone.GetTransition(UIPanelManager.SHOW_MODE.BringInForward).animParams[0].vec;
        // Maps the power zone ratio to an x position: a ratio of 0.5 gives 78 * 0.5 - 24 = 15, and
        // during the tutorial 15 - 6.479206 = 8.520794.
        vPos.x = (78f * InGameData.fPowerZoneRatio) - 24f;
        
        if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            vPos.x -= 6.479206f;
        }

        SetEffectPos(vPos);
    }

    public void SetEffectPos(Vector3 vPos)
    {
        // Overwrites the transition's first animation vector, so later BringInForward transitions
        // of this panel start from vPos.
        m_panelPowerZone.GetTransition(UIPanelManager.SHOW_MODE.BringInForward).animParams[0].vec = vPos;
    }

    public void SetOverTensionAniState(OVERTENSION_ANI_STATE eState)
    {
        if (m_eOverTensionAniState != eState)
        {
            m_eOverTensionAniState = eState;
        }
    }

    public void SetPowerZoneAniState(POWERZONE_ANI_STATE eState)
    {
        if (m_ePowerZoneAniState != eState)
        {
            m_ePowerZoneAniState = eState;
        }
    }

    /// <summary>
    /// Runs for a single frame: it restarts the timer, shows the panel, plays the gauge sound, then
    /// moves to the post state.
    /// </summary>
    void UpdateOverTension()
    {
        m_fAccumTime = 0f;
        m_panelOverTension.BringIn();

        Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.OverTensionGage);

        SetOverTensionAniState(OVERTENSION_ANI_STATE.PostOverTension);
    }

    void UpdatePostOverTension()
    {
        // Frame time is added until it passes 0.3 seconds, then the panel is hidden and the state
        // returns to InvalidState, which stops dispatch.
        m_fAccumTime += Time.deltaTime;

        if (m_fAccumTime > 0.3f)
        {
            m_fAccumTime = 0f;
            m_panelOverTension.Dismiss();
            SetOverTensionAniState(OVERTENSION_ANI_STATE.InvalidState);
        }
    }

    void UpdatePowerZone()
    {
        m_fAccumTime = 0f;
        m_panelPowerZone.BringIn();

        Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.OverTensionGage);

        SetPowerZoneAniState(POWERZONE_ANI_STATE.PostPowerZone);
    }

    void UpdatePostPowerZone()
    {
        m_fAccumTime += Time.deltaTime;

        // Past 0.3 seconds the state returns to InvalidState, so Update stops calling power zone
        // handlers.
        if (m_fAccumTime > 0.3f)
        {
            m_fAccumTime = 0f;
            SetPowerZoneAniState(POWERZONE_ANI_STATE.InvalidState);
        }
    }

    public void Show(MISC_PANEL_CTRL eCtrl, bool bShow)
    {
        switch (eCtrl)
        {
            case MISC_PANEL_CTRL.OverTensionPanel:
                break;
        }
    }
}
