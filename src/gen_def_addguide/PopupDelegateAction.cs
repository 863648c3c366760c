/// <summary>
/// 팝업 등이 끝난 뒤 부르는 함수
/// </summary>
public delegate void PopupDelegateAction();
