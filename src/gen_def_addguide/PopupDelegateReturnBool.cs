/// <summary>
/// 결과(성공 여부)를 돌려주는 함수
/// </summary>
public delegate void PopupDelegateReturnBool(bool bResult);
