// Stand-in for the publisher's "Hub" sign-in / social SDK (namespace C2SHub2Plugin: C2SHub.plugin, SocialService,
// SocialRequestType). A plain stand-in: this machine is the Hub. It keeps one device's guest and member records in
// PlayerPrefs and answers each request with the JSON the game reads, through the GameObject and method named in the
// call, one frame later (as the native SDK's UnitySendMessage does). The Hub's records of the other users, of this
// member's friends and of the friend requests are loaded from Data/hub.json when the plug-in starts and kept (changed
// by requests, accepts, rejects) while it runs. There is no social network here: social requests answer "not available".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace C2SHub2Plugin
{
	public enum SocialService
	{
		Facebook,
		GooglePlus,
	}

	public enum SocialRequestType
	{
		AppInvitation,
		InvitationList,
		Share,
	}

	public class C2SHub
	{
		public static readonly C2SHub plugin = new C2SHub();

		// error codes of this stand-in (0 = success; 2001 = the login dialog was cancelled, as the game knows it)
		const int ErrorNone = 0;
		const int ErrorNotSignedIn = 1;
		const int ErrorUnknownRequest = 2;
		const int ErrorNoSuchUser = 3;
		const int ErrorNotAvailable = 4;
		const int ErrorBadRequest = 5;
		const int ErrorCancel = 2001;

		// this device's records
		const string KeyGuestUid = "C2SHub.guest_uid";
		const string KeyMemberUid = "C2SHub.member_uid";
		const string KeySignedIn = "C2SHub.signed_in";

		bool m_initialized = false;

		// the Hub's social records: uid -> user, this member's friends, the requests it received and sent, messages
		readonly Dictionary<long, JSONObject> m_users = new Dictionary<long, JSONObject>();
		readonly List<long> m_friends = new List<long>();
		readonly List<long> m_received = new List<long>();
		readonly List<long> m_sent = new List<long>();
		readonly List<JSONObject> m_messages = new List<JSONObject>();
		string m_sessionKey = string.Empty;
		long m_candidateUid = 0;

		C2SHub()
		{
		}

		static long GuestUid
		{
			get { long v; return long.TryParse(PlayerPrefs.GetString(KeyGuestUid, string.Empty), out v) ? v : 0; }
			set { PlayerPrefs.SetString(KeyGuestUid, value == 0 ? string.Empty : value.ToString()); PlayerPrefs.Save(); }
		}

		static long MemberUid
		{
			get { long v; return long.TryParse(PlayerPrefs.GetString(KeyMemberUid, string.Empty), out v) ? v : 0; }
			set { PlayerPrefs.SetString(KeyMemberUid, value == 0 ? string.Empty : value.ToString()); PlayerPrefs.Save(); }
		}

		static bool SignedIn
		{
			get { return PlayerPrefs.GetInt(KeySignedIn, 0) == 1 && MemberUid != 0; }
			set { PlayerPrefs.SetInt(KeySignedIn, value ? 1 : 0); PlayerPrefs.Save(); }
		}

		static JSONObject Answer(int errorCode)
		{
			JSONObject json = JSONObject.obj;
			json.SetField("error_code", errorCode);
			return json;
		}

		static JSONObject ParseBody(string jsonBody)
		{
			if (string.IsNullOrEmpty(jsonBody)) return JSONObject.obj;
			JSONObject body = new JSONObject(jsonBody);
			return body.type == JSONObject.Type.OBJECT ? body : null;
		}

		static JSONObject UserRecord(long uid)
		{
			JSONObject user = JSONObject.obj;
			user.SetField("uid", uid);
			user.SetField("id", uid == MemberUid ? "U" + uid : string.Empty);
			user.SetField("name", string.Empty);
			user.SetField("fbid", 0);
			user.SetField("picture", string.Empty);
			user.SetField("country", string.Empty);
			user.SetField("email", string.Empty);
			return user;
		}

		public void Initialize()
		{
			m_initialized = true;
			LoadSocial();
			if (PlayerPrefs.GetInt(KeySignedIn, 0) == 1 && m_sessionKey.Length == 0)
				m_sessionKey = Guid.NewGuid().ToString("N");
		}

		// A Hub API call; answers through callbackObject.SendMessage(callbackMethod, json). Returns 0 when sent.
		public int AsyncRequest(string path, string jsonBody, GameObject callbackObject, string callbackMethod)
		{
			if (!m_initialized) return -1;
			PluginMessages.Send(callbackObject, callbackMethod, Request(path, jsonBody).ToString());
			return 0;
		}

		void LoadSocial()
		{
			m_users.Clear(); m_friends.Clear(); m_received.Clear(); m_sent.Clear(); m_messages.Clear();
			string path = System.IO.Path.Combine(AppContext.BaseDirectory, "Data", "hub.json");
			if (!System.IO.File.Exists(path)) return;
			JSONObject root = new JSONObject(System.IO.File.ReadAllText(path));
			JSONObject users = root.GetField("users");
			if (users != null && users.list != null)
				foreach (JSONObject u in users.list) m_users[u.GetField("uid").safeLong] = u;
			Uids(root.GetField("friends"), m_friends);
			Uids(root.GetField("received"), m_received);
			Uids(root.GetField("sent"), m_sent);
		}

		static void Uids(JSONObject arr, List<long> into)
		{
			if (arr == null || arr.list == null) return;
			foreach (JSONObject v in arr.list) into.Add(v.safeLong);
		}

		JSONObject UserList(List<long> uids)
		{
			JSONObject list = JSONObject.arr;
			foreach (long uid in uids)
			{
				JSONObject rec = OtherRecord(uid);
				if (rec != null) list.Add(rec);
			}
			return list;
		}

		// another Hub user's record as the Hub answers it, or null when the Hub has no such user
		JSONObject OtherRecord(long uid)
		{
			JSONObject u;
			if (!m_users.TryGetValue(uid, out u)) return null;
			JSONObject user = JSONObject.obj;
			user.SetField("uid", uid);
			user.SetField("id", u.GetField("id") != null ? u.GetField("id").str : string.Empty);
			user.SetField("name", u.GetField("name") != null ? u.GetField("name").str : string.Empty);
			user.SetField("fbid", 0);
			user.SetField("picture", string.Empty);
			user.SetField("country", u.GetField("country") != null ? u.GetField("country").str : string.Empty);
			user.SetField("email", string.Empty);
			user.SetField("game_friend", u.GetField("game_friend") != null && u.GetField("game_friend").b);
			return user;
		}

		JSONObject Request(string path, string jsonBody)
		{
			JSONObject body = ParseBody(jsonBody);
			if (body == null) return Answer(ErrorBadRequest);

			JSONObject res;
			switch (path)
			{
			case "device/registered":
				res = Answer(ErrorNone);
				res.SetField("is_registered", SignedIn);
				return res;

			case "guest/create":
			{
				long guest = PluginDevice.NewId();
				GuestUid = guest;
				res = Answer(ErrorNone);
				res.SetField("type", "guest/create");
				res.SetField("guest_uid", guest);
				res.SetField("did", PluginDevice.DID);
				return res;
			}

			case "guest/auth":
			{
				JSONObject asked = body.GetField("guest_uid");
				long guest = GuestUid;
				res = Answer(ErrorNone);
				res.SetField("type", "guest/auth");
				res.SetField("is_auth", asked != null && guest != 0 && asked.safeLong == guest);
				res.SetField("did", PluginDevice.DID);
				return res;
			}

			case "user/me":
				if (!SignedIn) return Answer(ErrorNotSignedIn);
				res = UserRecord(MemberUid);
				res.SetField("error_code", ErrorNone);
				return res;

			case "users":
			{
				JSONObject list = JSONObject.arr;
				JSONObject asked = body.GetField("uid_list");
				if (asked != null && asked.list != null)
				{
					foreach (JSONObject uid in asked.list)
					{
						long v = uid.safeLong;
						if (v != 0 && (v == GuestUid || v == MemberUid)) list.Add(UserRecord(v));
						else if (m_users.ContainsKey(v)) list.Add(OtherRecord(v));
					}
				}
				res = Answer(ErrorNone);
				res.SetField("user_list", list);
				return res;
			}

			case "friends":
				if (!SignedIn) return Answer(ErrorNotSignedIn);
				res = Answer(ErrorNone);
				res.SetField("friend_list", UserList(m_friends));
				return res;

			case "friends/receive_list":
				if (!SignedIn) return Answer(ErrorNotSignedIn);
				res = Answer(ErrorNone);
				res.SetField("receive_list", UserList(m_received));
				return res;

			case "friends/request":
			{
				// a request to one who asked this member makes them friends; to anyone else it waits for them
				if (!SignedIn) return Answer(ErrorNotSignedIn);
				long other = body.GetField("friend_uid") != null ? body.GetField("friend_uid").safeLong : 0;
				if (!m_users.ContainsKey(other)) return Answer(ErrorNoSuchUser);
				bool made = false;
				if (m_received.Remove(other))
				{
					if (!m_friends.Contains(other)) m_friends.Add(other);
					made = true;
				}
				else if (!m_friends.Contains(other) && !m_sent.Contains(other)) m_sent.Add(other);
				res = Answer(ErrorNone);
				res.SetField("request_result", true);
				res.SetField("friend", made || m_friends.Contains(other));
				return res;
			}

			case "friends/reject_request":
			{
				if (!SignedIn) return Answer(ErrorNotSignedIn);
				long other = body.GetField("uid") != null ? body.GetField("uid").safeLong : 0;
				return Answer(m_received.Remove(other) ? ErrorNone : ErrorNoSuchUser);
			}

			case "message/write":
			{
				// kept for the receivers that the Hub knows ("uid": one uid or several, comma separated)
				if (!SignedIn) return Answer(ErrorNotSignedIn);
				JSONObject receivers = JSONObject.arr;
				string to = body.GetField("uid") != null ? (body.GetField("uid").type == JSONObject.Type.STRING ? body.GetField("uid").str : body.GetField("uid").ToString()) : string.Empty;
				foreach (string part in to.Split(','))
				{
					long uid;
					if (!long.TryParse(part.Trim(), out uid) || !m_users.ContainsKey(uid)) continue;
					JSONObject message = JSONObject.obj;
					message.SetField("to", uid);
					message.SetField("text", body.GetField("text") != null ? body.GetField("text").str : string.Empty);
					message.SetField("invite", body.GetField("invite") != null ? body.GetField("invite").str : string.Empty);
					m_messages.Add(message);
					receivers.Add(JSONObject.MakeValue(uid));
				}
				res = Answer(receivers.list.Count > 0 ? ErrorNone : ErrorNoSuchUser);
				res.SetField("receivers", receivers);
				return res;
			}

			case "upload/image_with_json":
				return Answer(ErrorNotAvailable);

			default:
				return Answer(ErrorUnknownRequest);
			}
		}

		// The Hub login dialog: signs this device's member account in again; with no account there is nothing to
		// sign in to, which answers as a cancelled dialog.
		public void Auth(GameObject callbackObject, string callbackMethod)
		{
			JSONObject res;
			if (MemberUid == 0)
			{
				res = Answer(ErrorCancel);
			}
			else
			{
				SignedIn = true;
				m_sessionKey = Guid.NewGuid().ToString("N");
				res = Answer(ErrorNone);
				res.SetField("did", PluginDevice.DID);
				res.SetField("sessionkey", m_sessionKey);
				res.SetField("auth_by", "hub");
			}
			PluginMessages.Send(callbackObject, callbackMethod, res.ToString());
		}

		// Issues a member uid for this guest to move to (guest-to-player); GuestBind makes it this device's account.
		public int GuestAcquireUid(GameObject callbackObject, string callbackMethod)
		{
			if (!m_initialized) return -1;
			if (GuestUid == 0)
			{
				PluginMessages.Send(callbackObject, callbackMethod, Answer(ErrorNotSignedIn).ToString());
				return 0;
			}
			m_candidateUid = PluginDevice.NewId();
			JSONObject res = Answer(ErrorNone);
			res.SetField("uid", m_candidateUid);
			PluginMessages.Send(callbackObject, callbackMethod, res.ToString());
			return 0;
		}

		public void GuestBind(string guestUid, string uid, GameObject callbackObject, string callbackMethod)
		{
			long guest, member;
			long.TryParse(guestUid, out guest);
			long.TryParse(uid, out member);

			JSONObject res;
			if (guest == 0 || guest != GuestUid || member == 0 || member != m_candidateUid)
			{
				res = Answer(ErrorBadRequest);
			}
			else
			{
				MemberUid = member;
				GuestUid = 0;
				m_candidateUid = 0;
				SignedIn = true;
				m_sessionKey = Guid.NewGuid().ToString("N");
				res = Answer(ErrorNone);
			}
			PluginMessages.Send(callbackObject, callbackMethod, res.ToString());
		}

		public void Logout(GameObject callbackObject, string callbackMethod)
		{
			SignedIn = false;
			m_sessionKey = string.Empty;
			PluginMessages.Send(callbackObject, callbackMethod, Answer(ErrorNone).ToString());
		}

		// The Hub's own screens ("home", "game", "edit/facebook"): there are none here, so each closes at once.
		public void ShowDialog(string dialog, GameObject callbackObject, string callbackMethod)
		{
			JSONObject res = Answer(ErrorNone);
			res.SetField("dialog", dialog);
			PluginMessages.Send(callbackObject, callbackMethod, res.ToString());
		}

		public int SocialRequest(SocialService service, SocialRequestType request, string jsonBody, GameObject callbackObject, string callbackMethod)
		{
			return SocialRequest(service, request.ToString(), jsonBody, callbackObject, callbackMethod);
		}

		// No social network is signed in on this machine: every social request answers "not available".
		public int SocialRequest(SocialService service, string request, string jsonBody, GameObject callbackObject, string callbackMethod)
		{
			if (!m_initialized) return -1;
			JSONObject res = Answer(ErrorNotAvailable);
			res.SetField("service", service.ToString());
			res.SetField("request", request);
			res.SetField("receivers", JSONObject.arr);
			res.SetField("users", JSONObject.arr);
			PluginMessages.Send(callbackObject, callbackMethod, res.ToString());
			return 0;
		}
	}
}
