// Stand-in for the Hub SDK under its other namespace, DRATADEXHub2Plugin (DRATADEXHub.plugin, SocialService,
// SocialRequestType), as PopupFriendV3InviteCamera calls it: the same Hub as C2SHub2Plugin.C2SHub.plugin.
using UnityEngine;

namespace DRATADEXHub2Plugin
{
	public enum SocialService
	{
		Facebook,
	}

	public enum SocialRequestType
	{
		AppInvitation,
	}

	public class DRATADEXHub
	{
		public static readonly DRATADEXHub plugin = new DRATADEXHub();

		DRATADEXHub()
		{
		}

		public int SocialRequest(SocialService service, SocialRequestType request, string jsonBody, GameObject callbackObject, string callbackMethod)
		{
			C2SHub2Plugin.SocialService s = (C2SHub2Plugin.SocialService)System.Enum.Parse(typeof(C2SHub2Plugin.SocialService), service.ToString());
			return C2SHub2Plugin.C2SHub.plugin.SocialRequest(s, request.ToString(), jsonBody, callbackObject, callbackMethod);
		}
	}
}
