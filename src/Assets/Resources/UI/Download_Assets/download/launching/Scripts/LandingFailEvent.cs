// PopupLandingFailCamera 가 DelegateLandingFailEvent 로 알리는 이벤트
public enum LandingFailEvent
{
	Hide,
	Shop,
	Retry,
	RetryExperience,
	GiveUp,
	SkipWithNoRetry,
	InAppRecShow,
	InAppRecHide,
}
