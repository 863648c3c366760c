/// <summary>
/// 진행률(0~1)을 알리는 함수
/// </summary>
public delegate void PopupDelegateProcress(float fValue);
