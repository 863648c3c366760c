// PopupLandingSuccessCamera 가 DelegateEvent 로 알리는 이벤트
public enum LandingSuccessEvent
{
	ShowBegin,
	Show,
	Hide,
	ContestTimeover,
	Sell,
	Aqua,
}
