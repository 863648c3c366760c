using UnityEngine;

/// <summary>
/// 레벨업시 보상으로 주어 지는 아이템 정보.
/// </summary>
public class PopupLevelUpItemInfo
{
    #region Val.
    public string id;   // 아이템 코드 (ex. Ba_9901_01)
    public string name; // 아이템 이름
    /// <summary>
    /// Used as a Resources.Load path when the reward popup attaches the icon.
    /// </summary>
    public string icon; // 아이템 아이콘
    #endregion
}

/// <summary>
/// 레벨업시 보상으로 주어 지는 맵 정보.
/// </summary>
public class PopupLevelUpMapInfo
{
    #region Val.
    public string id;   // 맵 코드
    public string name; // 맵 이름
    public string icon; // 맵 아이콘
    #endregion
}
