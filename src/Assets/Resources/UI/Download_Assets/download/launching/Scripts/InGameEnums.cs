// In-game enums of the fishing scene (InGameProc, its objects and UI), with the values the code names.

public enum LINE_STATE
{
	InvalidState = -1,
	Ready,
	Straight,
	Curve,
	CurveCalc,
	CurveToStraight,
	LerpCurveToStraight,
	LineBreaking,
	PostLineBreaking,
	Landing,
	RetryReady,
}

public enum LURE_STATE
{
	InvalidState = -1,
	Ready,
	Idle,
	Casting,
	StopAnimate,
}

public enum TENSION_PANEL_STATE
{
	BringIn,
	Dismiss,
}

public enum TENSION_WARNING_STATE
{
	Idle,
	Safe,
	Low,
	High,
	Dismiss,
}

public enum STUN_DAMAGE_STATE
{
	Invalid = -1,
	Idle,
	Increase,
	Decrease,
	Full,
	WaitForUnlock,
	WaitForIgnition,
	Ignition,
	Active,
	End,
	Max,
}

public enum POWERZONE_ANI_STATE
{
	InvalidState = -1,
	PowerZone,
	PostPowerZone,
}

public enum OVERTENSION_ANI_STATE
{
	InvalidState = -1,
	OverTension,
	PostOverTension,
}

public enum REEL_UI_ANI_STATE
{
	ReelUIActive,
	ReelUIStunFire,
	ReelUIStunEnd,
}

public enum LOADING_STATE
{
	LoadInGameCamera,
	LoadSound,
	LoadWaterReq,
	LoadWaterWaiting,
	LoadMap,
	LoadRod,
	LoadReel,
	LoadCastingBar,
	LoadLure,
	LoadEffect,
	LoadLine,
	LoadFishReq,
	LoadFishWaiting,
	LoadEtc,
	PostLoadComplete,
}

public enum LIGHTNING_STATE
{
	Invalid = -1,
	Idle,
	StartLightning,
	StartBolt,
	Lightning,
	EndLightning,
	Max,
}

public enum LINE_DIST_EFFECT
{
	Idle,
	ScaleUp,
	ScaleDown,
	Vibrate,
	End,
	Count,
}

public enum MAIN_PANEL_CTRL
{
	StunDir,
	LeftDir,
	RightDir,
}

public enum MISC_PANEL_CTRL
{
	OverTensionPanel,
}

public enum SUCCESS_STATE
{
	Normal,
	Great,
	Perfect,
	Retry,
}

public enum TUTORIAL_UI_STATE
{
	Idle,
	Reset,
	Start,
	Complete,
	HitGage,
	Casting,
	Reeling,
	ReelingOK,
	EnterShop,
	SelectItem,
	ItemDetail,
	ItemPopup,
	CloseShop,
	PauseFighting,
	Fighting,
	GoalGagePoint,
	TensionWarning,
	DirJump,
	DirJumpOK,
	StunGage,
	InputStun,
	StunOK,
	Boost,
	BoostOK,
	ShowReelButton,
	HideReelButton,
	SafeTension,
	ShowBlackScreen,
	HideBlackScreen,
	Max,
}

public enum RECOMMEND_IN_APP_TYPE
{
	None,
	OverLine,
	OverTension,
}

public enum LANDING_PANEL_STATE
{
	Idle,
	FishLandingInfo,
	CountLength,
}

public enum INTRO_STATE
{
	Idle,
	Ready,
	Casting,
	Waiting,
	Hooking,
	Braking,
	Fighting,
	Ending,
	InvalidState,
}
