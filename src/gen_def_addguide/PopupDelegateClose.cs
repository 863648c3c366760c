/// <summary>
/// 팝업이 닫힐 때 부르는 함수
/// </summary>
public delegate void PopupDelegateClose();
