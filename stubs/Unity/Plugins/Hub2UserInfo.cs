// Stand-in for Hub2UserInfo (Hub SDK): one Hub user's public profile.
public class Hub2UserInfo
{
	public long hub_uid;
	public string hub_id = string.Empty;
	public string real_name = string.Empty;
	public string picture = string.Empty;
	public string country = string.Empty;

	// the name to show: the real name when the user gave one, else the Hub id
	public string display_name
	{
		get { return string.IsNullOrEmpty(real_name) ? hub_id : real_name; }
	}
}
