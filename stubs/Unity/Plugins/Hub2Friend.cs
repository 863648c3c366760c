// Stand-in for Hub2Friend (Hub SDK): one entry of the Hub friend list, with the game's own per-friend data.
using System;

public class Hub2Friend
{
	public long hub_uid;
	public string hub_id = string.Empty;
	public string real_name = string.Empty;
	public long fbid;
	public string picture = string.Empty;
	public string country = string.Empty;
	public bool game_friend;
	public int level;
	public DateTime date_energysend;
	public DateTime date_login;
}
