/*
 * Three invitation reward tiers, each an invitation count, item count and item ID, plus an end
 * date defaulting to UnityUtil.DefaultDate; Instance is created at class load, Last starts null.
 */
using UnityEngine;
using System;


public class FriendInvitationInfo
{
	static public FriendInvitationInfo		Instance = new FriendInvitationInfo();
	static public FriendInvitationInfo 		Last = null;
	
	public int		Item1_InvitationCount;
	public int		Item1_ItemCount;

	public int		Item2_InvitationCount;
	public int		Item2_ItemCount;
	
	public int		Item3_InvitationCount;
	public int		Item3_ItemCount;
	
	public string	Item1_ItemID		= string.Empty;
	public string	Item2_ItemID		= string.Empty;
	public string	Item3_ItemID		= string.Empty;
	
	public DateTime	EndDate			= UnityUtil.DefaultDate;
}
