// In-game update delegates: each object's table of per-state update functions.

public delegate void LoadingFunc();
public delegate void StunDamageFunc();
public delegate void TensionWarningFunc();
public delegate void OverTensionAniFunc();
public delegate void PowerZoneAniFunc();
public delegate void LineDistEffectFunc();
public delegate void TutorialUIFunc();
public delegate void UpdateCastPointFunc();
public delegate void UpdateMainCamFunc();
public delegate void UpdateLightningFunc();
public delegate void UpdateDNCycleFunc();
public delegate void LandingPanelFunc();
public delegate void UpdateIntroFunc();
