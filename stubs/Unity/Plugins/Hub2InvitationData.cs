// Stand-in for Hub2InvitationData (Hub SDK): one Facebook friend who can be invited.
public class Hub2InvitationData
{
	public long fb_uid;
	public string fb_name = string.Empty;
	public string pic = string.Empty;
	public bool send;
}
