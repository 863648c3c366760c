/*
 * Holds static, process-wide state: two flags, a friend hub UID and a visit response object.
 */
using UnityEngine;

public class AquaInfo
{
    public static bool m_bOpenAquaList = false;
    public static bool m_bSocialMode = false;
    public static long m_nFriendHubUID = 0;
    public static FishingResVisitFriendAqua m_resFriendAqua = new FishingResVisitFriendAqua();
}
