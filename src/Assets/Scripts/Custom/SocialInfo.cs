/*
 * Process-wide static flag named for the friend popup, initially false.
 */
using UnityEngine;

public class SocialInfo
{
    public static bool bShowFriendPopup = false;
}
