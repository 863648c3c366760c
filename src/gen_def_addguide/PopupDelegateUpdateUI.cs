/// <summary>
/// UI 를 다시 그리게 하는 함수
/// </summary>
public delegate void PopupDelegateUpdateUI();
