/*
 * Keeps the signed-in account's identity and social state and routes requests to the C2SHub
 * plugin, the PHP server and the Facebook SDK. Each public Request_ method stores the caller's
 * delegate in a field. In the editor it builds a fake JSON reply; otherwise it hands the plugin
 * this GameObject and the name of a private callback. That callback reads error_code, updates
 * fields, calls the stored delegate, then swaps in an empty one. Only one delegate is held per
 * kind of request, so a second request of that kind before the reply replaces the first caller's
 * delegate. Other users' profiles are cached in the static Hub2UserList, which is filled by login,
 * friend lists and batched user lookups.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;
using C2SHub2Plugin;

/// <summary>
/// Plugin replies arrive by callback method name on this component's GameObject. Every name string
/// passed to C2SHub must therefore match a method below exactly.
/// </summary>
public class Hub2Manager : MonoBehaviour
{
	/// <summary>
	/// Set once by the Instance getter; nothing here ever resets it to null.
	/// </summary>
	static Hub2Manager s_instance = null;
	/// <summary>
	/// On first access it creates a dedicated GameObject and runs Init, so the plugin is
	/// initialized before any request below can reach it.
	/// </summary>
	public static Hub2Manager Instance
	{
		get
		{
			if(s_instance == null)
			{
				GameObject go = new GameObject("@Hub2Manager");
				go.layer = 14;
				s_instance = go.AddComponent<Hub2Manager>();
				s_instance.Init();
				
				// Keeps the manager and its pending delegates alive across scene loads, including
				// the load that logout triggers.
				GameObject.DontDestroyOnLoad(s_instance);
			}
			
			return s_instance;
		}
	}

	/// <summary>
	/// BINDED is set only when device/registered reports an account, GUEST when it does not, and
	/// UNKNOWN after Clear or any error.
	/// </summary>
	public enum LoginState
	{
		UNKNOWN = 0,
		GUEST = 1,
		BINDED = 2,
	}

	[HideInInspector]
	public LoginState state = LoginState.UNKNOWN;
	[HideInInspector]
	public string id = string.Empty;
	[HideInInspector]
	public long fb_id = 0;
	[HideInInspector]
	public long uid = 0;
	[HideInInspector]
	public string did = string.Empty;
	[HideInInspector]
	public string email = string.Empty;
	[HideInInspector]
	public string sessionkey = string.Empty;
	[HideInInspector]
	public string guestuid = string.Empty;

	[HideInInspector]
	public string picture = string.Empty;
	[HideInInspector]
	public string country = string.Empty;
	[HideInInspector]
	public string auth_by = string.Empty;

	/// <summary>
	/// Both flags are only ever set to true in this class, except by Clear, which resets them.
	/// </summary>
	public bool IsFB_FriendPermission;
	public bool IsFB_UploadPermission;

	public SocialFeedInfo socialFeed = new SocialFeedInfo();

	/// <summary>
	/// True as soon as a guest uid has been set, from the create reply or from PlayerPrefs after
	/// guest/auth.
	/// </summary>
	public bool IsGuest
	{
		get { return (guestuid.Length>0); }
	}

	/// <summary>
	/// Any nonzero fb_id counts, so ClearFbId or Clear turns this false.
	/// </summary>
	public bool IsFacebookAuth
	{
		get { return (fb_id==0)?(false):(true); }
	}

	/// <summary>
	/// Resets every identity field and both permission flags. It leaves pending delegates, cached
	/// profiles and PlayerPrefs untouched.
	/// </summary>
	private void Clear()
	{
		state = LoginState.UNKNOWN;
		id = string.Empty;
		fb_id = 0;
		uid = 0;
		did = string.Empty;
		sessionkey = string.Empty;
		guestuid = string.Empty;
		picture = string.Empty;
		country = string.Empty;
		auth_by = string.Empty;
		email = string.Empty;

		IsFB_FriendPermission = false;
		IsFB_UploadPermission = false;
	}

	public void PrintCurrentInformation(string title)
	{
		if(D.L)
		{
			string msg = "== "+title+" ===\n";
			msg += "state    : " + state+"\n";
			msg += "guestuid : " + guestuid+"\n";
			msg += "uid      : " + uid+"\n";
			msg += "id       : " + id+"\n";
			msg += "did      : " + did+"\n";
			msg += "session  : " + sessionkey+"\n";
			msg += "picture  : " + picture+"\n";
			msg += "country  : " + country+"\n";
			Debug.Log(msg);
		}
	}

	/// <summary>
	/// Called only from the Instance getter, before the instance is returned to anyone.
	/// </summary>
	private void Init()
	{
		Clear();
		C2SHub.plugin.Initialize();
	}

	public void ClearFbId()
	{
		fb_id = 0;
	}

	/// <summary>
	/// Sums each character code times its index, so the first character adds nothing. For example
	/// "AB" gives 65*0 + 66*1 = 66, returned as "66". The same device always yields the same value.
	/// </summary>
	public static string EditorDID
	{
		get
		{
			string str_did = SystemInfo.deviceUniqueIdentifier;
			
			int i = 0;
			long num = 0;
			foreach(char c in str_did)
			{
				num += (int)c * i;
				++i;
			}
			
			return num.ToString();
		}
	}

	public static long EditorUID
	{
		get
		{
			return UnityUtil.MakeHubUID(SystemInfo.deviceName);
		}
	}

	public static string EditorID
	{
		get
		{
			return SystemInfo.deviceName;
		}
	}

	public static string EditorEmail
	{
		get
		{
			return "fishing@editor.example";
		}
	}

	/// <summary>
	/// Single-slot callback for Request_device_registered.
	/// </summary>
	public delegate void Response_device_registered();

	Response_device_registered m_func_device_registered = null;
	public void Request_device_registered(Response_device_registered func)
	{
		// The input lock is released in DeviceRegisterdCallback, which also clears any previous
		// login state first.
		UIManager.SafeLockInput();
		Clear();
		m_func_device_registered = func;
		// The editor skips the plugin and feeds the callback a reply saying the device is
		// registered, so editor runs always end in BINDED.
		if(Application.isEditor)
		{
			JSONObject json = JSONObject.obj;
			json.SetField("error_code", 0);
			json.SetField("is_registered", true);
			DeviceRegisterdCallback(json.ToString());
		}
		else
		{
			int ret = C2SHub.plugin.AsyncRequest("device/registered", null, this.gameObject, "DeviceRegisterdCallback");
			if(D.L) Debug.Log("Hub2Manager: Request_device_registered: ret=" + ret);
		}
	}

	/// <summary>
	/// Public because the editor path calls it directly with its fake JSON.
	/// </summary>
	public void DeviceRegisterdCallback(string strJSON)
	{
		if(D.L) Debug.Log("Hub2Manager: DeviceRegisterdCallback: "+strJSON);
		
		UIManager.SafeUnlockInput();

		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root["error_code"];
		// A missing error_code counts as failure, the same as a nonzero one.
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			// GetField is used without a null check, so a success reply is expected to carry
			// is_registered.
			if(root.GetField("is_registered").b)
			{
				state = LoginState.BINDED;
				m_func_device_registered();
				m_func_device_registered = delegate(){};
			}
			else
			{
				state = LoginState.GUEST;
				m_func_device_registered();
				m_func_device_registered = delegate(){};
			}
		}
		else
		{
			// With no error_code at all this becomes 0, so DeviceBlock ends up false.
			int error_code = (jsonErrorCode!=null) ? jsonErrorCode.safeInt : 0;

			// Only these three codes mark the device as blocked; every other failure clears the
			// flag.
			if(error_code==1400 ||
			   error_code==1401 ||
			   error_code==1402)
			{
				FirstScene.DeviceBlock = true;
			}
			else
			{
				FirstScene.DeviceBlock = false;
			}
			
			state = LoginState.UNKNOWN;
			m_func_device_registered();
			m_func_device_registered = delegate(){};
		}
	}

	/// <summary>
	/// Cancel is produced only by AuthCallback for error code 2001.
	/// </summary>
	public enum Result_Response_user
	{
		Success,
		Fail,
		Cancel,
	}
	
	public delegate void Delegate_Response_user(Result_Response_user result);
	Delegate_Response_user m_func_user = null;
	/// <summary>
	/// Input stays locked through the whole auth-then-user/me chain. It is released on whichever
	/// branch ends it.
	/// </summary>
	public void Request_user(Delegate_Response_user func)
	{
		UIManager.SafeLockInput();
		
		m_func_user = func;
		// The editor fills identity from the Editor* properties and reports Success at once, with
		// no session key or fb_id.
		if(Application.isEditor)
		{
			did = EditorDID;
			uid = EditorUID;
			id = EditorID;
			picture = string.Empty;
			country = string.Empty;
			auth_by = string.Empty;
			email = EditorEmail;
			m_func_user(Result_Response_user.Success);
			m_func_user = delegate(Result_Response_user result){};
			UIManager.SafeUnlockInput();
		}
		else
		{
			// The plugin result arrives in AuthCallback, which on success chains a user/me
			// request.
			C2SHub.plugin.Auth(this.gameObject, "AuthCallback");
		}
	}

	/// <summary>
	/// On success the input lock and m_func_user stay pending until UserMeCallback. The cancel and
	/// fail branches finish the request here.
	/// </summary>
	private void AuthCallback(string strJSON)
	{
		if(D.L) Debug.Log("AuthCallback: "+strJSON);

		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root["error_code"];
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			did = root["did"].safeStr;
			sessionkey = root["sessionkey"].safeStr;
			auth_by = root["auth_by"].safeStr;
			// The did and session key are stored before user/me is sent, so that request runs with
			// this session.
			C2SHub.plugin.AsyncRequest("user/me", string.Empty, this.gameObject, "UserMeCallback");
		}
		else if(jsonErrorCode!=null && jsonErrorCode.safeInt==2001)
		{
			// Only code 2001 takes this branch. It drops did and sessionkey but keeps the other
			// fields, unlike the Clear on the generic failure branch.
			did = string.Empty;
			sessionkey = string.Empty;
			m_func_user(Result_Response_user.Cancel);
			m_func_user = delegate(Result_Response_user result){};
			UIManager.SafeUnlockInput();
			return;
		}
		else
		{
			Clear();
			m_func_user(Result_Response_user.Fail);
			m_func_user = delegate(Result_Response_user result){};
			UIManager.SafeUnlockInput();
			return;
		}
	}

	/// <summary>
	/// Last step of Request_user. It unlocks input whatever the result.
	/// </summary>
	private void UserMeCallback(string strJSON)
	{
		if(D.L) Debug.Log("UserMeCallback: "+strJSON);

		UIManager.SafeUnlockInput();

		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			if(D.L) Debug.Log("UserMeCallback : success");
			uid = root["uid"].safeLong;
			id = root["id"].safeStr;
			name = root["name"].safeStr;
			fb_id = root["fbid"].safeLong;
			picture = root["picture"].safeStr;
			country = root["country"].safeStr;
			email = root["email"].safeStr;

			// An empty display name falls back to the account id.
			if(name==string.Empty) name = id;

			m_func_user(Result_Response_user.Success);
			m_func_user = delegate(Result_Response_user result){};

			// The logged-in user is also added to the shared profile cache, so name and picture
			// lookups by uid work for self.
			Hub2UserInfo hub2User = new Hub2UserInfo();
			hub2User.hub_uid = uid;
			hub2User.hub_id = id;
			hub2User.real_name = name;
			hub2User.picture = picture;
			hub2User.country = country;
			Hub2UserList.Set(hub2User);

			if(D.L) Debug.LogError("fs_friendv2: add, "+hub2User.hub_uid+", "+hub2User.display_name);
		}
		else
		{
			// LoginBlock is touched only when an error_code is present: true for 1400 to 1402,
			// false for any other code.
			if(jsonErrorCode!=null)
			{
				int error_code = jsonErrorCode.safeInt;
				if(error_code==1400 ||
				   error_code==1401 ||
				   error_code==1402)
				{
					FirstScene.LoginBlock = true;
				}
				else
				{
					FirstScene.LoginBlock = false;
				}
			}
		
			Clear();
			m_func_user(Result_Response_user.Fail);
			m_func_user = delegate(Result_Response_user result){};
		}
	}

	public delegate void Response_guest();

	Response_guest m_func_guest = null;
	/// <summary>
	/// Reuses a stored guest uid when one exists, otherwise creates a new guest. Either way
	/// GuestCallback finishes the request.
	/// </summary>
	public void Request_guest(Response_guest func)
	{
		UIManager.SafeLockInput();

		if(D.L) Debug.Log("Request_guest");
		// This local shadows the guestuid field. The field itself is filled only in GuestCallback.
		string guestuid = PlayerPrefs.GetString("guestuid", string.Empty);
		
		m_func_guest = func;
		// The editor fakes a guest/create reply built from EditorUID and EditorDID, so PlayerPrefs
		// ends up holding the editor guest uid.
		if(Application.isEditor)
		{
			JSONObject json = JSONObject.obj;
			json.SetField("error_code", 0);
			json.SetField("type", "guest/create");
			json.SetField("guest_uid", EditorUID);
			json.SetField("did", EditorDID);
			GuestCallback(json.ToString());
		}
		else if(guestuid==string.Empty)
		{
			C2SHub.plugin.AsyncRequest("guest/create", string.Empty, this.gameObject, "GuestCallback");
		}
		else
		{
			// The stored uid is put in unquoted, as a JSON number. For example a stored "123"
			// gives the body {"guest_uid":123}.
			string jsonBody = "{\"guest_uid\":"+guestuid+"}";
			C2SHub.plugin.AsyncRequest("guest/auth", jsonBody, this.gameObject, "GuestCallback");
		}
	}

	/// <summary>
	/// The reply's type field tells the two requests apart, because both use this one callback.
	/// </summary>
	private void GuestCallback(string strJSON)
	{
		if(D.L) Debug.Log("GuestCallback: " + strJSON);
		
		UIManager.SafeUnlockInput();

		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			string typeString = root["type"].safeStr;
			// A new guest uid is saved in PlayerPrefs, so the next Request_guest takes the
			// guest/auth path.
			if(typeString.CompareTo("guest/create") == 0)
			{
				guestuid = root["guest_uid"].safeStr;
				did = root["did"].safeStr;
				PlayerPrefs.SetString("guestuid", guestuid);
				country = string.Empty;
			}
			else if(typeString.CompareTo("guest/auth") == 0)
			{
				// A rejected stored uid is wiped, and Request_guest runs again with the same
				// delegate, this time through guest/create. The early return keeps the delegate
				// from being called and replaced before that retry answers.
				bool is_auth = root["is_auth"].safeBool;
				if(is_auth==false)
				{
					PlayerPrefs.SetString("guestuid", string.Empty);
					Request_guest(m_func_guest);
					return;
				}
				else
				{
					did = root["did"].safeStr;
					guestuid = PlayerPrefs.GetString("guestuid", string.Empty);
					country = string.Empty;
				}
			}
			else
			{
				if(D.L) Debug.LogError("unknown typeString="+typeString);
				// An unrecognised type is treated like a failure: identity is cleared, yet the
				// delegate is still called below.
				Clear();
			}
		}
		else
		{
			if(jsonErrorCode!=null)
			{
				int error_code = jsonErrorCode.safeInt;
				if(error_code==1400 ||
				   error_code==1401 ||
				   error_code==1402)
				{
					FirstScene.LoginBlock = true;
				}
				else
				{
					FirstScene.LoginBlock = false;
				}
			}

			Clear();
		}
		
		// Reached on success, on unknown type and on error. The caller must check IsGuest or state
		// to tell them apart.
		m_func_guest();
		m_func_guest = delegate(){};
	}


	/// <summary>
	/// Opens the plugin's home dialog. DialogCloseCallback runs func when it closes.
	/// </summary>
	public void ShowDialog(Response_DialogClose func)
	{
		m_func_dialog_close = func;
		C2SHub.plugin.ShowDialog("home", this.gameObject, "DialogCloseCallback");
	}

	/// <summary>
	/// Reuses DialogCloseCallback without setting a delegate, so it runs whatever close delegate is
	/// currently stored (an empty one by default).
	/// </summary>
	public void ShowMoreGamesDialog()
	{
		C2SHub.plugin.ShowDialog("game", this.gameObject, "DialogCloseCallback");
	}

	/// <summary>
	/// When the dialog closes, a user/me request refreshes fb_id before func learns whether an
	/// account is linked.
	/// </summary>
	public void ShowEditFacebookDialog(Response_DialogCloseRes func)
	{
		m_func_edtiFBDialog_close = func;

		C2SHub.plugin.ShowDialog("edit/facebook", this.gameObject, "DialogCloseCallbackForFacebook");
	}
	
	public delegate void Response_DialogClose();
	public delegate void Response_DialogCloseRes(bool res);
	/// <summary>
	/// Starts as an empty delegate, so a dialog closed without a stored func is harmless.
	/// </summary>
	Response_DialogClose m_func_dialog_close = delegate(){};
	Response_DialogCloseRes m_func_edtiFBDialog_close = null;

	private void DialogCloseCallback(string strJSON)
	{
		if(D.L) Debug.Log("DialogCloseCallback: IsFacebookAuth="+IsFacebookAuth+", "+strJSON);
		m_func_dialog_close();
		m_func_dialog_close = delegate(){};
	}

	/// <summary>
	/// The close payload is ignored; only the fresh user/me reply is used.
	/// </summary>
	private void DialogCloseCallbackForFacebook(string strJSON)
	{
		C2SHub.plugin.AsyncRequest("user/me", string.Empty, this.gameObject, "UserMeCallbackForFacebook");
	}

	/// <summary>
	/// Only fb_id is refreshed from user/me; the other identity fields are left as they were.
	/// </summary>
	private void UserMeCallbackForFacebook(string strJSON)
	{
		if(D.L) Debug.Log("UserMeCallbackForFacebook: "+strJSON);
		
		UIManager.SafeUnlockInput();
		
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			if(D.L) Debug.Log("UserMeCallbackForFacebook : success");
			fb_id = root["fbid"].safeLong;
			// Reports true only when the refreshed fbid is nonzero.
			m_func_edtiFBDialog_close(IsFacebookAuth);
		}
		else
		{
			m_func_edtiFBDialog_close(false);
		}
		m_func_edtiFBDialog_close = delegate(bool a){};
	}

	public delegate void Response_GTP(bool success);
	Response_GTP m_func_gtp = null;
	long m_candidate_hub_uid = 0;
	/// <summary>
	/// Moves the current guest's data to a hub account in three steps. The plugin reserves a
	/// candidate uid, the PHP server transfers the data, and then the plugin binds the guest.
	/// </summary>
	public void Request_GTP(Response_GTP func)
	{
		m_func_gtp = func;
		m_candidate_hub_uid = 0;
		// The editor feeds a fixed candidate uid straight into the callback.
		if(Application.isEditor)
		{
			JSONObject json = JSONObject.obj;
			json.SetField("error_code", 0);
			json.SetField("uid", -300181836);
			GuestAcquireUidCallback(json.ToString());
		}
		else
		{
			// A nonzero return means the plugin did not start the request, so the caller hears
			// false at once.
			int ret = C2SHub.plugin.GuestAcquireUid(this.gameObject, "GuestAcquireUidCallback");
			if(ret!=0)
			{
				if(D.L) Debug.LogError("Request_GTP fail: "+ret);
				m_func_gtp(false);
				m_func_gtp = delegate(bool a){};
			}
		}
	}

	/// <summary>
	/// The candidate uid is kept in a field because DelegateResGTP and the overwrite popup both
	/// send it again.
	/// </summary>
	private void GuestAcquireUidCallback(string strJSON)
	{
		if(D.L) Debug.Log("GuestAcquireUidCallback: " + strJSON);
		
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			// The first server request never overwrites. Reply -2 leads to the confirmation popup
			// in DelegateResGTP.
			m_candidate_hub_uid = root["uid"].safeLong;

			FishingReqGTP req = new FishingReqGTP();
			req.m_bOverwrite = false;
			req.m_nCandidateHubUID = m_candidate_hub_uid;
			PhpManager.Instance.SendRequest<FishingResGTP>(req, DelegateResGTP);
		}
		else
		{
			m_func_gtp(false);
			m_func_gtp = delegate(bool a){};
		}
	}

	/// <summary>
	/// Runs for both the first and the overwrite request. A reply of -2 asks the user; other
	/// failures show the generic error popup.
	/// </summary>
	private void DelegateResGTP(FishingResGTP res)
	{
		if(res.IsReturnFail)
		{
			// Other failures show an error popup but never call m_func_gtp, so the caller is not
			// notified on that path.
			if(res.IsReturn(-2))
			{
				PopupCamera popup_overwrite = PopupCamera.Instantiate();
				popup_overwrite.m_textTitle.LocalizedText = "#GTP_Title";
				popup_overwrite.m_textContents.LocalizedText = "#GTP_Overwrite_Question";
				popup_overwrite.m_buttonYes.LocalizedText = "#GTP_Overwrite";
				popup_overwrite.m_delegateHide = delegate(PopupCamera a){};
				// Declining reports false. Accepting resends with m_bOverwrite true, and that
				// reply comes back into this same method.
				popup_overwrite.m_delegateCommand = delegate(PopupCamera popup_overwrite2, bool yes)
				{
					popup_overwrite.Hide();
					if(yes==false)
					{
						m_func_gtp(false);
						m_func_gtp = delegate(bool a){};
						return;
					}

					FishingReqGTP req = new FishingReqGTP();
					req.m_bOverwrite = true;
					req.m_nCandidateHubUID = m_candidate_hub_uid;
					PhpManager.Instance.SendRequest<FishingResGTP>(req, DelegateResGTP);
				};
				popup_overwrite.Show();
			}
			else
			{
				PopupCamera.InstantiateErrorMsg(res);
			}
			return;
		}

		// After the server accepts, local save data for both uids is wiped, an empty folder is
		// made for the candidate, and the client uid file is removed and reloaded.
		long curr_hub_uid = UserInfo.HubUID;
		long candi_hub_uid = m_candidate_hub_uid;
		// An exception at any step skips the steps after it, for example a missing folder, which
		// Directory.Delete throws on. It is only logged, and the bind below still runs.
		try
		{
			string currDir = UserInfo.MakeSaveDir(curr_hub_uid);
			string candiDir = UserInfo.MakeSaveDir(candi_hub_uid);
			
			Directory.Delete(currDir, true);
			Directory.Delete(candiDir, true);
			Directory.CreateDirectory(candiDir);

			string clientuidfile = Application.persistentDataPath + "/clientuid.txt";
			File.Delete(clientuidfile);

			PhpManager.Instance.LoadClientUID();
		}
		catch(Exception e)
		{
			if(D.L) Debug.LogError("DelegateResGTP: copy fail, e = "+e.Message);
		}

		if(Application.isEditor)
		{
			JSONObject json = JSONObject.obj;
			json.SetField("error_code", 0);
			GuestBindCallback(json.ToString());
		}
		else
		{
			// Binds the guest uid stored in the field to the candidate uid, sent as a decimal
			// string.
			C2SHub.plugin.GuestBind(guestuid, m_candidate_hub_uid.ToString(), this.gameObject, "GuestBindCallback");
		}
	}

	/// <summary>
	/// A successful bind forgets the stored guest uid, so later logins do not reuse it.
	/// </summary>
	private void GuestBindCallback(string strJSON)
	{
		if(D.L) Debug.Log("GuestBindCallback: " + strJSON);
		
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			PlayerPrefs.SetString("guestuid", string.Empty);
			m_func_gtp(true);
			m_func_gtp = delegate(bool a){};
		}
		else
		{
			m_func_gtp(false);
			m_func_gtp = delegate(bool a){};
		}
	}

	public delegate void Response_FriendsReceiveList(List<FriendV2Receive> list);
	Response_FriendsReceiveList m_func_friends_receive_list = null;

	/// <summary>
	/// Asks the hub for up to 10 incoming friend requests and caches each sender's profile.
	/// </summary>
	public void Request_FriendsReceiveList(Response_FriendsReceiveList func)
	{
		m_func_friends_receive_list = func;

		// The editor sends nothing, so func is stored but not called.
		if(Application.isEditor)
		{
		}
		else
		{
			// The request body fixes the batch size at 10.
			string node_count = "{\"count\": 10}";
			int ret = C2SHub.plugin.AsyncRequest("friends/receive_list", node_count, this.gameObject, "FriendsReceiveListCallback");
			if(ret!=0)
			{
				if(D.L) Debug.LogError("Request_Friends fail: "+ret);
				List<FriendV2Receive> list = new List<FriendV2Receive>();
				m_func_friends_receive_list(list);
				m_func_friends_receive_list = delegate(List<FriendV2Receive> list2){};
			}
		}
	}
	
	private void FriendsReceiveListCallback(string strJSON)
	{
		if(D.L) Debug.Log("FriendsReceiveListCallback: "+strJSON);
		
		List<FriendV2Receive> list = new List<FriendV2Receive>();
		
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			if(D.L) Debug.Log("FriendsReceiveCallback: success");

			// safeList is iterated directly, so a missing receive_list is expected to give an
			// empty sequence.
			foreach(JSONObject jsonFriend in PhpManager.safeList(root["receive_list"]))
			{
				Hub2UserInfo hub2User = new Hub2UserInfo();
				hub2User.hub_uid = jsonFriend["uid"].safeLong;
				hub2User.hub_id = jsonFriend["id"].safeStr;
				hub2User.real_name = jsonFriend["name"].safeStr;
				hub2User.picture = jsonFriend["picture"].safeStr;
				hub2User.country = jsonFriend["country"].safeStr;
				Hub2UserList.Set(hub2User);

				if(D.L) Debug.LogError("fs_friendv2: add, "+hub2User.hub_uid+", "+hub2User.display_name);

				FriendV2Receive friendReceive = new FriendV2Receive();
				friendReceive.hub_uid = hub2User.hub_uid;
				list.Add(friendReceive);
			}

			m_func_friends_receive_list(list);
			m_func_friends_receive_list = delegate(List<FriendV2Receive> a){};
			return;
		}
		else
		{
			if(D.L) Debug.LogError("FriendsReceiveCallback: fail, error_code="+root["error_code"].safeInt);
			m_func_friends_receive_list(list);
			m_func_friends_receive_list = delegate(List<FriendV2Receive> a){};
			return;
		}
	}

	public delegate void Response_Friends(bool success, List<Hub2Friend> list);
	Response_Friends m_func_friends = null;
	
	/// <summary>
	/// Fetches the friend list. FriendsCallback hands the caller the list and caches each profile.
	/// </summary>
	public void Request_Friends(Response_Friends func)
	{
		m_func_friends = func;
		
		// As with the receive list, the editor sends nothing and func is not called.
		if(Application.isEditor)
		{
		}
		else
		{
			int ret = C2SHub.plugin.AsyncRequest("friends", string.Empty, this.gameObject, "FriendsCallback");
			if(ret!=0)
			{
				if(D.L) Debug.LogError("Request_Friends fail: "+ret);
				List<Hub2Friend> list = new List<Hub2Friend>();
				m_func_friends(false, list);
				m_func_friends = delegate(bool a, List<Hub2Friend> b){};
			}
		}
	}

	/// <summary>
	/// Even on failure the caller gets an empty list, never null, together with success=false.
	/// </summary>
	private void FriendsCallback(string strJSON)
	{
		List<Hub2Friend> Hub2FriendList = new List<Hub2Friend>();
		
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			if(D.L) Debug.Log("FriendsCallback: success");

			foreach(JSONObject jsonFriend in PhpManager.safeList(root["friend_list"]))
			{
				Hub2Friend hub2Friend = new Hub2Friend();
				hub2Friend.hub_uid = jsonFriend["uid"].safeLong;
				hub2Friend.hub_id = jsonFriend["id"].safeStr;
				hub2Friend.real_name = jsonFriend["name"].safeStr;
				hub2Friend.fbid = jsonFriend["fbid"].safeLong;
				hub2Friend.picture = jsonFriend["picture"].safeStr;
				hub2Friend.country = jsonFriend["country"].safeStr;
				hub2Friend.game_friend = jsonFriend["game_friend"].safeBool;
				Hub2FriendList.Add(hub2Friend);

				// The friend's fbid and game_friend flags are not copied into the shared profile
				// cache.
				Hub2UserInfo Hub2User = new Hub2UserInfo();
				Hub2User.hub_uid = hub2Friend.hub_uid;
				Hub2User.hub_id = hub2Friend.hub_id;
				Hub2User.real_name = hub2Friend.real_name;
				Hub2User.picture = hub2Friend.picture;
				Hub2User.country = hub2Friend.country;
				Hub2UserList.Set(Hub2User);

				if(D.L) Debug.LogError("fs_friendv2: add, "+Hub2User.hub_uid+", "+Hub2User.display_name);
			}

			m_func_friends(true, Hub2FriendList);
			m_func_friends = delegate(bool a, List<Hub2Friend> b){};
			return;
		}
		else
		{
			if(D.L) Debug.Log("FriendsCallback: fail: "+root["error_code"].safeInt);
			m_func_friends(false, Hub2FriendList);
			m_func_friends = delegate(bool a, List<Hub2Friend> b){};
			return;
		}
	}

	public delegate void DelegateFriendRequest(bool success, bool add_friend);

	DelegateFriendRequest m_funcFriendRequest = null;
	long m_nFriendRequestHubUID = 0;
	/// <summary>
	/// The uid is kept in a field because the callback needs it for the PHP accept request and for
	/// list cleanup.
	/// </summary>
	public void Request_FriendRequest(long friend_hub_uid, DelegateFriendRequest funcFriendRequest)
	{
		if(D.L) Debug.Log("Request_FriendRequest: friend_hub_uid="+friend_hub_uid);
		
		m_funcFriendRequest = funcFriendRequest;
		m_nFriendRequestHubUID = friend_hub_uid;
		
		// The editor reports (false, false) and leaves the delegate in place.
		if(Application.isEditor)
		{
			m_funcFriendRequest(false, false);
		}
		else
		{
			// friend_hub_uid is put in as a bare number next to a fixed show_status flag.
			string jsonBody = "{\"friend_uid\":"+friend_hub_uid+", \"show_status\":true}";
			int ret = C2SHub.plugin.AsyncRequest("friends/request", jsonBody, this.gameObject, "FriendRequestCallback");
			if(ret!=0)
			{
				if(D.L) Debug.LogError("Request_FriendRequest fail: ret="+ret);
				m_funcFriendRequest(false, false);
				m_funcFriendRequest = delegate(bool a, bool b){};
			}
		}
	}
	
	/// <summary>
	/// The two flags reach the caller as (success, add_friend). A hub error gives (false, false),
	/// and so does a refused request.
	/// </summary>
	private void FriendRequestCallback(string strJSON)
	{
		if(D.L) Debug.Log("FriendRequestCallback: "+strJSON);
		
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			// Only an accepted hub request goes on to the PHP server. m_bNotYet there gives (true,
			// false) and full acceptance gives (true, true).
			if(root["request_result"].safeBool==true)
			{
				FishingReqAcceptFriend req = new FishingReqAcceptFriend();
				req.m_nFriendHubUID = m_nFriendRequestHubUID;
				PhpManager.Instance.SendRequest<FishingResAcceptFriend>(req, delegate(FishingResAcceptFriend res){
					if(res.IsReturnFail)
					{
						m_funcFriendRequest(false, false);
						m_funcFriendRequest = delegate(bool a, bool b){};
					}
					else if(res.m_bNotYet)
					{
						m_funcFriendRequest(true, false);
						m_funcFriendRequest = delegate(bool a, bool b){};
					}
					else
					{
						m_funcFriendRequest(true, true);
						m_funcFriendRequest = delegate(bool a, bool b){};
					}
				});
			}
			else
			{
				m_funcFriendRequest(false, false);
				m_funcFriendRequest = delegate(bool a, bool b){};
			}
		}
		else
		{
			// On a hub error the pending entry for this uid is removed from the local receive
			// list. The break stops the loop right away, so the modified list is never enumerated
			// further.
			foreach(FriendV2Receive obj in UserInfo.ListFriendReceive)
			{
				if(obj.hub_uid != m_nFriendRequestHubUID) continue;
				UserInfo.ListFriendReceive.Remove(obj);
				break;
			}
			m_funcFriendRequest(false, false);
			m_funcFriendRequest = delegate(bool a, bool b){};
		}
	}


	PopupDelegateReturnBool m_funcFriendRejectRequest = null;
	long m_nFriendRejectRequestHubUID = 0;
	/// <summary>
	/// Stores the delegate and uid for the reject flow. The editor reports false immediately.
	/// </summary>
	public void Request_FriendRejectRequest(long friend_hub_uid, PopupDelegateReturnBool funcFriendRejectRequest)
	{
		if(D.L) Debug.Log("Request_FriendRejectRequest: friend_hub_uid="+friend_hub_uid);
		
		m_funcFriendRejectRequest = funcFriendRejectRequest;
		m_nFriendRejectRequestHubUID = friend_hub_uid;
		
		if(Application.isEditor)
		{
			m_funcFriendRejectRequest(false);
			m_funcFriendRejectRequest = delegate(bool a){};
		}
		else
		{
			string jsonBody = "{\"uid\":"+friend_hub_uid+"}";
			int ret = C2SHub.plugin.AsyncRequest("friends/reject_request", jsonBody, this.gameObject, "FriendRejectRequesttCallback");
			if(ret!=0)
			{
				if(D.L) Debug.LogError("Request_FriendRequest fail: ret="+ret);
				m_funcFriendRejectRequest(false);
				m_funcFriendRejectRequest = delegate(bool a){};
			}
		}
	}
	
	/// <summary>
	/// The delete request goes to the PHP server whatever the hub's error code was.
	/// </summary>
	private void FriendRejectRequesttCallback(string strJSON)
	{
		if(D.L) Debug.Log("FriendRejectRequesttCallback: "+strJSON);
		
		bool ret = false;

		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
		}

		FishingReqDelFriend resReq = new FishingReqDelFriend();
		resReq.m_nFriendHubUID = m_nFriendRejectRequestHubUID;
		// Any reply from the server counts as success here. The uid's entry is removed from the
		// receive list and true is reported.
		PhpManager.Instance.SendRequest<FishingResDelFriend>(resReq, delegate(FishingResDelFriend res){
			ret = true;
			foreach(FriendV2Receive obj in UserInfo.ListFriendReceive)
			{
				if(obj.hub_uid != m_nFriendRejectRequestHubUID) continue;
				UserInfo.ListFriendReceive.Remove(obj);
				break;
			}
			m_funcFriendRejectRequest(ret);
			m_funcFriendRejectRequest = delegate(bool a){};
		});
	}

	/// <summary>
	/// LogoutCallback clears identity and returns to the first scene once the plugin answers.
	/// </summary>
	public void Request_Logout()
	{
		C2SHub.plugin.Logout(this.gameObject, "LogoutCallback");
	}

	private IEnumerator LogoutAfter()
	{
		yield return null;
		Clear();
		UnityScene.GoFirst();
	}

	/// <summary>
	/// Only identity is cleared. Cached profiles, PlayerPrefs and pending delegates stay.
	/// </summary>
	private void LogoutCallback(string strJson)
	{
		Clear();
		UnityScene.GoFirst();
	}

	/// <summary>
	/// Packs the share fields into one JSON object for the plugin's Facebook share. ShareCallback
	/// only logs the result.
	/// </summary>
	public void Request_share_facebook(string name, string pic, string desc, string link, string text)
	{
		JSONObject json = JSONObject.obj;
		json.SetField("name", name);
		json.SetField("picture", pic);
		json.SetField("description", desc);
		json.SetField("link", link);
		json.SetField("text", text);
		int ret = C2SHub.plugin.SocialRequest(SocialService.Facebook, SocialRequestType.Share, json.ToString(), this.gameObject, "ShareCallback");
		if(ret!=0 && D.L) Debug.LogError("Request_share_facebook fail: "+ret);
	}
	
	/// <summary>
	/// The capture runs as a coroutine because it has to wait for the frame to finish rendering.
	/// </summary>
	public void Request_screenshot_facebook(string desc)
	{
		s_hubUploadMsg = desc;
		StartCoroutine("SaveScreenShotAndUpload");
	}
	
	/// <summary>
	/// Posts a localized title and message to the user's feed through the plugin's social/query. No
	/// request is sent when the test hub account setting is on.
	/// </summary>
	public void Request_achieveUpload_facebook(string title, string msg, string url)
	{
		string NSTR_Title = Localization.Get(title);
		string NSTR_Msg = Localization.Get(msg);
		
		JSONObject jsonObject = new JSONObject();
		jsonObject.SetField("query", "me/feed");
		jsonObject.SetField("method", "POST");
		
		JSONObject jsonObjectHub = new JSONObject();
		jsonObjectHub.SetField("message", "Feed messege from AceFising");
		jsonObjectHub.SetField("picture", url);
		jsonObjectHub.SetField("link", "http://m.gamehub.example");
		jsonObjectHub.SetField("name", NSTR_Title);
		jsonObjectHub.SetField("caption", "Go to play AceFishing");
		jsonObjectHub.SetField("description", NSTR_Msg);
		
		jsonObject.SetField("params", jsonObjectHub);
		
		if(!PluginCommonSetting.UseTestHubAccount)
		{
			C2SHub.plugin.SocialRequest(SocialService.Facebook, "social/query", jsonObject.ToString(), this.gameObject, "FBUploadCallback");
		}
	}

	/// <summary>
	/// Same as the overload above, except the message is localized with achieve_cnt as its
	/// argument.
	/// </summary>
	public void Request_achieveUpload_facebook(string title, string msg, int achieve_cnt, string url)
	{
		string NSTR_Title = Localization.Get(title);
		string NSTR_Msg = Localization.Get(msg, achieve_cnt);
		
		JSONObject jsonObject = new JSONObject();
		jsonObject.SetField("query", "me/feed");
		jsonObject.SetField("method", "POST");
		
		JSONObject jsonObjectHub = new JSONObject();
		jsonObjectHub.SetField("message", "Feed messege from AceFising");
		jsonObjectHub.SetField("picture", url);
		jsonObjectHub.SetField("link", "http://m.gamehub.example");
		jsonObjectHub.SetField("name", NSTR_Title);
		jsonObjectHub.SetField("caption", "Go to play AceFishing");
		jsonObjectHub.SetField("description", NSTR_Msg);
		
		jsonObject.SetField("params", jsonObjectHub);
		
		if(!PluginCommonSetting.UseTestHubAccount)
			C2SHub.plugin.SocialRequest(SocialService.Facebook, "social/query", jsonObject.ToString(), this.gameObject, "FBUploadCallback");
	}

	string s_hubUploadTitle;
	string s_hubUploadMsg;

	/// <summary>
	/// Capture and upload form a chain. The PNG goes to upload/image_with_json, ImageUploadCallback
	/// posts the returned URL to the user's photos, and ImageFacebookUploadCallback shows the
	/// result.
	/// </summary>
	private IEnumerator SaveScreenShotAndUpload()
	{
		// ReadPixels has to run after rendering completes, or the back buffer may not hold the
		// finished frame.
		yield return new WaitForEndOfFrame();

		// The texture is created at full screen size, with no alpha and with mipmaps, and the
		// screen is copied into it.
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		tex.Apply();
		
		// The PNG bytes are sent as a Base64 string inside the JSON body under "image".
		byte[] imageByte = tex.EncodeToPNG();
		string byte2str = Convert.ToBase64String(imageByte);
		
		JSONObject json = JSONObject.obj;
		json.SetField("image", byte2str);

		int ret = C2SHub.plugin.AsyncRequest("upload/image_with_json", json.ToString(), this.gameObject, "ImageUploadCallback");

		// The texture is destroyed as soon as its bytes are encoded; the upload holds only the
		// Base64 string.
		GameObject.DestroyImmediate(tex);
	}

	/// <summary>
	/// Default command handler for popups: it just hides the popup, for yes and no alike.
	/// </summary>
	private void DelegatePopupDefaultComplete(PopupCamera p, bool yes)
	{
		p.Hide();
		if(yes)
		{
		}
	}

	/// <summary>
	/// Builds and shows a one-button popup. Its hide delegate is an empty one.
	/// </summary>
	private void ShowPopupDefault(string msg, string btnName, PopupCamera.DelegateCommand delegateCommand)
	{
		PopupCamera popup_camera = PopupCamera.Instantiate();
		popup_camera.m_textContents.LocalizedText = msg;
		popup_camera.m_buttonYes.LocalizedText = btnName;
		popup_camera.m_delegateHide = delegate(PopupCamera p){};
		popup_camera.m_delegateCommand = delegateCommand;
		popup_camera.Show();
	}
	
	/// <summary>
	/// On a failed image upload img_url stays empty, and the photo post below is still sent with
	/// it.
	/// </summary>
	public void ImageUploadCallback(string strJSON)
	{
		if(D.L) Debug.Log("ImageUploadCallback: " + strJSON);

		string img_url = string.Empty;

		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			if(D.L) Debug.Log("UserMeCallback : success");
			img_url = root["img_url"].safeStr;
		}
		else
		{
			if(D.L) Debug.Log("UserMeCallback : fail");
		}

		JSONObject jsonObject = new JSONObject();
		jsonObject.SetField("query", "me/photos");
		jsonObject.SetField("method", "POST");

		JSONObject jsonObjectHub = new JSONObject();
		jsonObjectHub.SetField("url", img_url);
		jsonObject.SetField("params", jsonObjectHub);

		if(D.L) Debug.Log("jsonObjectHub : " + jsonObject);

		// Input is locked and the loading indicator shown until ImageFacebookUploadCallback undoes
		// both.
		UIManager.SafeLockInput();
		PluginManager.Instance.ShowLoading();
		int ret = C2SHub.plugin.SocialRequest(SocialService.Facebook, "social/query", jsonObject.ToString(), this.gameObject, "ImageFacebookUploadCallback");
		if(D.L) Debug.Log("Hub2Manager: facebook upload result: "+ret);
	}
	
	/// <summary>
	/// Shows a success popup, or a failure popup that adds the error code text after the localized
	/// message.
	/// </summary>
	public void ImageFacebookUploadCallback(string strJSON)
	{

		if(D.L) Debug.Log("c: " + strJSON);
	
		UIManager.SafeUnlockInput();	
		PluginManager.Instance.HideLoading();
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			ShowPopupDefault("#FB_Share_Complete", "#Error_Done", DelegatePopupDefaultComplete);
		}
		else
		{			
			if(D.L) Debug.Log("ImageFacebookUploadCallback : fail");
			// For example error_code 5 gives the suffix " (Error : 5)" after the localized failure
			// text.
			string errCode = " (Error : " +jsonErrorCode.safeStr+")";
			string strContents = Localization.Get("#FB_Share_Fail")+errCode;
			ShowPopupDefault(strContents, "#Error_Done", DelegatePopupDefaultComplete);
		}
	}
	
	/// <summary>
	/// Target of the feed posts. It only logs the reply.
	/// </summary>
	public void FBUploadCallback(string strJSON)
	{
		if(D.L) Debug.Log("ImageFacebookUploadCallback: " + strJSON);
	}

	/// <summary>
	/// Same as Request_share_facebook, but sent to the Google Plus social service.
	/// </summary>
	public void Request_share_google(string name, string pic, string desc, string link, string text)
	{
		JSONObject json = JSONObject.obj;
		json.SetField("name", name);
		json.SetField("picture", pic);
		json.SetField("description", desc);
		json.SetField("link", link);
		json.SetField("text", text);
		int ret = C2SHub.plugin.SocialRequest(SocialService.GooglePlus, SocialRequestType.Share, json.ToString(), this.gameObject, "ShareCallback");
		if(ret!=0 && D.L) Debug.LogError("Request_share_google fail: "+ret);
	}
		
	private void ShareCallback(string strJson)
	{
		if(D.L) Debug.Log("ShareCallback: " + strJson);
	}
	
	Response_invitation_list m_func_invitation_list = delegate(List<Hub2InvitationData> a){};
	public delegate void Response_invitation_list(List<Hub2InvitationData> listInvitation);
	
	/// <summary>
	/// Gets the Facebook invitation candidates. The editor and a failed plugin call both return an
	/// empty list immediately.
	/// </summary>
	public void Request_invitation_list(Response_invitation_list func)
	{
		m_func_invitation_list = func;
		
		if(Application.isEditor)
		{
			List<Hub2InvitationData> listInvitation = new List<Hub2InvitationData>();
			m_func_invitation_list(listInvitation);
			m_func_invitation_list = delegate(List<Hub2InvitationData> a){};
		}
		else
		{
			int ret = C2SHub.plugin.SocialRequest(SocialService.Facebook, SocialRequestType.InvitationList, null, this.gameObject, "InvitationListCallback");
			if(ret!=0)
			{
				if(D.L) Debug.LogError("Request_invitation_list fail: "+ret);
				List<Hub2InvitationData> listInvitation = new List<Hub2InvitationData>();
				m_func_invitation_list(listInvitation);
				m_func_invitation_list = delegate(List<Hub2InvitationData> a){};
			}
		}
	}
	
	/// <summary>
	/// No error_code check is made here; whatever "users" array the reply holds is turned into the
	/// list, each entry marked as not yet sent.
	/// </summary>
	private void InvitationListCallback(string strJson)
	{
		if(D.L) Debug.Log("InvitationListCallback: " + strJson);
		
		JSONObject root = new JSONObject(strJson);
		
		List<Hub2InvitationData> listInvitation = new List<Hub2InvitationData>();
		foreach(JSONObject jsonData in PhpManager.safeList(root.GetField("users")))
		{
			Hub2InvitationData usr = new Hub2InvitationData();
			usr.fb_uid = jsonData.GetField("uid").safeLong;
			usr.fb_name = jsonData.GetField("name").safeStr;
			usr.pic = jsonData.GetField("picture").safeStr;
			usr.send = false;

			listInvitation.Add(usr);
		}
		
		m_func_invitation_list(listInvitation);
		m_func_invitation_list = delegate(List<Hub2InvitationData> a){};
	}
	
	public delegate void DelegateInvitationCalback(bool isSuccess);
	
	public DelegateInvitationCalback m_delInvitationHubCallback = null;
	public DelegateInvitationCalback m_delInvitationFBCallback = null;

	/// <summary>
	/// Sends an invitation message to a hub user by uid. It asks for a push and marks the message
	/// as an invite.
	/// </summary>
	public void Request_invitation_hub(string hub_uid, string msg, DelegateInvitationCalback callback)
	{
		m_delInvitationHubCallback = callback;
		
		JSONObject json = JSONObject.obj;
		json.SetField("uid", hub_uid);
		json.SetField("text", msg);
		// These flags are set as the strings "true" rather than JSON booleans.
		json.SetField("push", "true");
		json.SetField("invite", "true");
		// A nonzero return is only logged, and the stored callback is not called.
		int ret = C2SHub.plugin.AsyncRequest("message/write",json.ToString(), this.gameObject, "InvitationHubCallback");
		if(ret!=0)
		{
			if(D.L) Debug.Log("AsyncRequest hub fail: "+ret+", jsonObject.ToString() : " + json.ToString());
		}
		else
		{
			if(D.L) Debug.Log("AsyncRequest hub success. jsonObject.ToString() : " + json.ToString());
		}
	}
	
	/// <summary>
	/// Results are judged on the serialized JSON text, not on parsed values.
	/// </summary>
	void InvitationHubCallback(string strJson)
	{
		if(D.L) Debug.Log("InvitationHubCallback: " + strJson);

		JSONObject root = new JSONObject(strJson);

		string error_code = root.GetField("error_code").ToString();
		string receivers = root.GetField("receivers").ToString();
		if(D.L) Debug.LogWarning("[InvitationHubCallback] error code : " + error_code + ", Receivers : " + receivers);

		// Success needs the error code to serialize as "0" and the receivers to be anything but
		// "[null]". An empty array "[]" still counts as success here.
		if (error_code == "0" && receivers != "[null]") 
		{
			m_delInvitationHubCallback(true);
		}
		else
		{
			m_delInvitationHubCallback(false);
		}
	}
	
	/// <summary>
	/// The editor reports success directly without storing the callback or sending anything.
	/// </summary>
	public void Request_invitation_facebook(string social_user_id, string msg, DelegateInvitationCalback callback)
	{
		if(Application.isEditor)
		{
			callback(true);
		}
		else
		{
			m_delInvitationFBCallback = callback;
			
			JSONObject json = JSONObject.obj;
			json.SetField("to", social_user_id);
			json.SetField("message", msg);
			int ret = C2SHub.plugin.SocialRequest(SocialService.Facebook, SocialRequestType.AppInvitation,json.ToString(), this.gameObject, "InvitationFacebookCallback");
			if(ret!=0)
			{
				if(D.L) Debug.Log("SocialRequest facebook fail: "+ret +"jsonObject.ToString() : " + json.ToString());
			}
			else
			{
				if(D.L) Debug.Log("SocialRequest facebook success. jsonObject.ToString() : " + json.ToString());
			}
		}
	}
	
	/// <summary>
	/// Same text comparison as the hub callback, plus a length check.
	/// </summary>
	void InvitationFacebookCallback(string strJson)
	{
		if(D.L) Debug.Log("InvitationFacebookCallback: " + strJson);

		JSONObject root = new JSONObject(strJson);
		
		string error_code = root.GetField("error_code").ToString();
		string receivers = root.GetField("receivers").ToString();
		if(D.L) Debug.LogWarning("[InvitationFacebookCallback] error code : " + error_code + ", Receivers : " + receivers);
		// The extra Length > 3 rejects short results such as "[]" (2 characters), so at least one
		// receiver must appear.
		if (error_code == "0" && receivers != "[null]" && receivers.Length > 3)
		{
			m_delInvitationFBCallback(true);
		}
		else
		{
			m_delInvitationFBCallback(false);
		}
	}

	/// <summary>
	/// Static profile cache keyed by hub uid and shared by all the list callbacks. Entries are
	/// replaced, never removed.
	/// </summary>
	private class Hub2UserList
	{
		static Dictionary<long, Hub2UserInfo> m_dicUserInfo = new Dictionary<long, Hub2UserInfo>();

		public static bool IsExists(long hub_uid)
		{
			return m_dicUserInfo.ContainsKey(hub_uid);
		}

		public static Hub2UserInfo Get(long hub_uid)
		{
			if(m_dicUserInfo.ContainsKey(hub_uid)) return m_dicUserInfo[hub_uid];
			return null;
		}

		/// <summary>
		/// Null is ignored. Setting a uid that is already cached replaces the old entry.
		/// </summary>
		public static void Set(Hub2UserInfo hubuser)
		{
			if(hubuser==null) return;
			// An empty hub id gets a placeholder made from the uid; for example uid 42 becomes
			// "G42".
			if(hubuser.hub_id==string.Empty) hubuser.hub_id = "G"+hubuser.hub_uid;
			m_dicUserInfo[hubuser.hub_uid] = hubuser;
		}
	}

	public delegate void DelegateUsers(bool success, Dictionary<long, Hub2UserInfo> users);
	DelegateUsers m_delegateUsers = delegate(bool a, Dictionary<long, Hub2UserInfo> b){};
	/// <summary>
	/// Looks up several users in one request. The result goes to the caller and into the shared
	/// cache.
	/// </summary>
	public void Request_users(List<long> list_hub_uid, DelegateUsers callback)
	{
		// An empty list answers (true, empty) synchronously without storing the callback; the
		// editor does the same.
		if(list_hub_uid.Count <= 0)
		{
			Dictionary<long, Hub2UserInfo> _users = new Dictionary<long, Hub2UserInfo>();
			callback(true, _users);
			return;
		}
		if(Application.isEditor)
		{
			Dictionary<long, Hub2UserInfo> users = new Dictionary<long, Hub2UserInfo>();
			callback(true, users);
			return;
		}

		m_delegateUsers = callback;

		// Each uid is added to the JSON array as a numeric value.
		JSONObject jsonarray_user_list = JSONObject.arr;
		foreach(long hub_uid in list_hub_uid)
		{
			JSONObject jsonarrayvalue_hub_uid = JSONObject.MakeValue(hub_uid);
			jsonarray_user_list.Add(jsonarrayvalue_hub_uid);
		}

		JSONObject json = JSONObject.obj;

		// Guests also send their guest uid and did.
		if(state==Hub2Manager.LoginState.GUEST)
		{
			json.SetField("guest_uid", guestuid);
			json.SetField("did", did);
		}

		json.AddField("uid_list", jsonarray_user_list);
		
		int ret = C2SHub.plugin.AsyncRequest("users", json.ToString(), this.gameObject, "UsersCallback");
		if(ret!=0)
		{
			if(D.L) Debug.Log("Request_users: "+ret);
		}
		else
		{
			if(D.L) Debug.Log("Request_users success: "+json.ToString());
		}
	}
	
	private void UsersCallback(string strJSON)
	{
		if(D.L) Debug.Log("UsersCallback: " + strJSON);
		
		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			if(D.L) Debug.Log("UserMeCallback : success");
			
			Dictionary<long, Hub2UserInfo> users = new Dictionary<long, Hub2UserInfo>();
			foreach(JSONObject jsonUser in PhpManager.safeList(root["user_list"]))
			{
				Hub2UserInfo hubuser = new Hub2UserInfo();
				hubuser.hub_uid = jsonUser["uid"].safeLong;
				hubuser.hub_id = jsonUser["id"].safeStr;
				hubuser.real_name = jsonUser["name"].safeStr;
				hubuser.picture = jsonUser["picture"].safeStr;
				hubuser.country = jsonUser["country"].safeStr;

				Hub2UserList.Set(hubuser);

				// The caller's dictionary is keyed by uid. Duplicates in the reply keep the last
				// entry.
				users[hubuser.hub_uid] = hubuser;

				if(D.L) Debug.LogError("fs_friendv2: add, "+hubuser.hub_uid+", "+hubuser.display_name);
			}

			m_delegateUsers(true, users);
			m_delegateUsers = delegate(bool a, Dictionary<long, Hub2UserInfo> b){};
		}
		else
		{
			Dictionary<long, Hub2UserInfo> users = new Dictionary<long, Hub2UserInfo>();
			m_delegateUsers(false, users);
			m_delegateUsers = delegate(bool a, Dictionary<long, Hub2UserInfo> b){};
		}
	}

	/// <summary>
	/// Uids waiting for the next batch lookup, and uids in the batch currently in flight. Only the
	/// keys matter; the value is always 1.
	/// </summary>
	Dictionary<long, int> m_dicReervedUserInfo = new Dictionary<long, int>();
	Dictionary<long, int> m_dicWorkingUserInfo = new Dictionary<long, int>();

	/// <summary>
	/// Null with fail false means the profile is still pending in a reserved or in-flight batch.
	/// Null with fail true means it is neither cached nor pending.
	/// </summary>
	public Hub2UserInfo GetHub2UserInfo(long hub_uid, out bool fail)
	{
		fail = false;

		if(!Hub2UserList.IsExists(hub_uid))
		{
			if(m_dicReervedUserInfo.ContainsKey(hub_uid) || m_dicWorkingUserInfo.ContainsKey(hub_uid))
			{
				return null;
			}
			
			// The caller can then call Reserve_userinfo to queue the uid.
			fail = true;
			return null;
		}

		return Hub2UserList.Get(hub_uid);
	}

	public Hub2UserInfo GetHub2UserInfo(long hub_uid)
	{
		return Hub2UserList.Get(hub_uid);
	}

	/// <summary>
	/// Unknown uids show as "G" plus the uid, the same form the cache uses for an empty hub id.
	/// Known names pass through Localization.Get.
	/// </summary>
	public string GetHub2UserName(long hub_uid)
	{
		Hub2UserInfo user = GetHub2UserInfo(hub_uid);
		if(user==null)
			return "G"+hub_uid;
		else
			return Localization.Get(user.display_name);
	}

	/// <summary>
	/// An empty string means no cached profile.
	/// </summary>
	public string GetHub2UserPicture(long hub_uid)
	{
		Hub2UserInfo user = GetHub2UserInfo(hub_uid);
		if(user==null)
			return string.Empty;
		else
			return user.picture;
	}

	public string GetHub2UserCountry(long hub_uid)
	{
		Hub2UserInfo user = GetHub2UserInfo(hub_uid);
		if(user==null)
			return string.Empty;
		else
			return user.country;
	}

	/// <summary>
	/// Queues a uid for the batched lookup. Zero and already cached uids are skipped.
	/// </summary>
	public void Reserve_userinfo(long hub_uid)
	{
		if(hub_uid==0 || Hub2UserList.IsExists(hub_uid))
		{
			if(D.L) Debug.LogWarning("Reserve_userinfo skip: already exists, hub_uid="+hub_uid);
			return;
		}
		
		m_dicReervedUserInfo[hub_uid] = 1;
		// A coroutine starts for every reservation. Only one of them sends a batch, because the
		// ones that run later find the queue empty or a batch in flight.
		StartCoroutine(Update_Reserve_userinfo());
	}

	/// <summary>
	/// Waiting one second lets reservations that come close together share one request. For
	/// example, reserving 5 and then 7 within the second sends a single request for both.
	/// </summary>
	private IEnumerator Update_Reserve_userinfo()
	{
		yield return new WaitForSeconds(1.0f);

		if(m_dicReervedUserInfo.Count<=0) yield break;
		// While a batch is in flight nothing new is sent. ReservedUsersCallback restarts this
		// coroutine, and that picks up what queued in the meantime.
		if(m_dicWorkingUserInfo.Count>0) yield break;

		foreach(KeyValuePair<long, int> item in m_dicReervedUserInfo)
		{
			m_dicWorkingUserInfo[item.Key] = 1;
		}
		// Reserved uids move to the working set before the request goes out, so new reservations
		// start a fresh queue.
		m_dicReervedUserInfo.Clear();

		// The editor drops the batch without a request, so those uids stay uncached.
		if(Application.isEditor)
		{
			m_dicWorkingUserInfo.Clear();
		}
		else
		{
			JSONObject json_user_list = JSONObject.arr;
			foreach(KeyValuePair<long, int> item in m_dicWorkingUserInfo)
			{
				JSONObject json_hub_uid = JSONObject.MakeValue(item.Key);
				json_user_list.Add(json_hub_uid);
			}

			JSONObject json = JSONObject.obj;
			if(state==Hub2Manager.LoginState.GUEST)
			{
				json.SetField("guest_uid", guestuid);
				json.SetField("did", did);
			}
			json.AddField("uid_list", json_user_list);

			string req = json.ToString();
			int ret = C2SHub.plugin.AsyncRequest("users", json.ToString(), this.gameObject, "ReservedUsersCallback");
			if(ret!=0)
			{
				if(D.L) Debug.Log("Update_Reserve_userinfo fail: "+ret+", "+req);
				// If the plugin did not start the request, the working set is cleared, so reserved
				// uids can still trigger a later batch.
				m_dicWorkingUserInfo.Clear();
			}
			else
			{
				if(D.L) Debug.Log("Update_Reserve_userinfo success: "+req);
			}
		}
	}

	/// <summary>
	/// The working set is cleared before parsing, on success or error. Uids missing from the reply
	/// are not queued again, and GetHub2UserInfo then reports fail for them.
	/// </summary>
	private void ReservedUsersCallback(string strJSON)
	{
		if(D.L) Debug.Log("ReservedUsersCallback: " + strJSON);

		m_dicWorkingUserInfo.Clear();

		JSONObject root = new JSONObject(strJSON);
		JSONObject jsonErrorCode = root.GetField("error_code");
		if(jsonErrorCode!=null && jsonErrorCode.safeInt==0)
		{
			foreach(JSONObject jsonUser in PhpManager.safeList(root["user_list"]))
			{
				Hub2UserInfo hubuser = new Hub2UserInfo();
				hubuser.hub_uid = jsonUser["uid"].safeLong;
				hubuser.hub_id = jsonUser["id"].safeStr;
				hubuser.real_name = jsonUser["name"].safeStr;
				hubuser.picture = jsonUser["picture"].safeStr;
				hubuser.country = jsonUser["country"].safeStr;
				
				Hub2UserList.Set(hubuser);

				if(D.L) Debug.LogError("fs_friendv2: add, "+hubuser.hub_uid+", "+hubuser.display_name);
			}
		}

		// Starts another round to send whatever was reserved while this batch was in flight.
		StartCoroutine(Update_Reserve_userinfo());
	}

	public delegate void DelegateFacebookAuthAfter();
	public delegate void DelegateFacebookSkip();
	public delegate void DelegateFacebookInitAfter(bool bComplete);
	public delegate void DelegateFBReqPermissionAfter();

	DelegateFacebookAuthAfter m_delFacebookAuthAfter = null;
	DelegateFacebookSkip m_delFacebookSkip = null;

	/// <summary>
	/// The Facebook SDK is not used here. Both permission flags are set and the auth-after delegate
	/// runs at once, so the skip delegate is only stored for LoginCallback.
	/// </summary>
	public void GetFacebookAuth(DelegateFacebookAuthAfter delFBAuthAfter, DelegateFacebookSkip delFBSkip)
	{
		m_delFacebookAuthAfter = delFBAuthAfter;
		m_delFacebookSkip = delFBSkip;

		if(D.L) Debug.LogWarning("Facebook API does not yet support this platform");
		IsFB_FriendPermission = true;
		IsFB_UploadPermission = true;
		m_delFacebookAuthAfter();
	}

	/// <summary>
	/// Always returns true.
	/// </summary>
	public bool GetFBInitState()
	{
		bool ret = true;
		return ret;
	}

	/// <summary>
	/// Static, so FB.Init runs at most once per process even if another instance of this component
	/// is created.
	/// </summary>
	static bool isInit = false;

	DelegateFacebookInitAfter m_delFBInitAfter = null;

	/// <summary>
	/// Already initialized, the callback gets true straight away; otherwise FB.Init reports through
	/// OnInitComplete or OnHideUnity.
	/// </summary>
	void CallFBInit(DelegateFacebookInitAfter delFBInitAfter)
	{
		if(isInit==false)
		{
			m_delFBInitAfter = delFBInitAfter;

			FB.Init(OnInitComplete, OnHideUnity);
		}
		else
		{
			delFBInitAfter(true);
		}
	}
	
	void OnInitComplete()
	{
		if(D.L) Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		
		isInit = true;

		if(m_delFBInitAfter!=null) m_delFBInitAfter(true);
	}
	
	/// <summary>
	/// Each hide notification from the SDK reaches the init callback as false.
	/// </summary>
	void OnHideUnity(bool isGameShown)
	{
		if(D.L) Debug.Log("Is game showing? " + isGameShown);

		if(m_delFBInitAfter!=null) m_delFBInitAfter(false);
	}

	DelegateFBReqPermissionAfter m_delFBPermissionAfter = null;

	/// <summary>
	/// Set when the player cancels the Facebook login and the skip delegate runs.
	/// </summary>
	public bool m_bSkipFBLogin = false;

	/// <summary>
	/// Sets both permission flags and calls the delegate right away, without asking Facebook.
	/// </summary>
	public void CallRequestFBPermission(DelegateFBReqPermissionAfter delFBPermissionAfter)
	{
		m_delFBPermissionAfter = delFBPermissionAfter;
		IsFB_FriendPermission = true;
		IsFB_UploadPermission = true;
		m_delFBPermissionAfter();
		return;
	}

	public bool m_bLoginFail = false;

	public bool m_bFBConnectGuide = false;
	public int m_iFBRetryMax = 1;			
	public string m_strRetryCntPath = Application.temporaryCachePath + "/fbauthcnt.txt";  
	public int m_iCallFBAuthCount = 0;

	/// <summary>
	/// Starts the SDK login with an empty scope string. LoginCallback handles the result.
	/// </summary>
	void CallFBLogin()
	{
		if(D.L) Debug.Log("CallFBLogin");

		FB.Login("", LoginCallback);
	}

	void LoginCallback(FBResult result)
	{
		// An SDK error ends the flow without calling either stored delegate.
		if (result.Error != null)
		{
			if(D.L) Debug.LogError("Facebook login callback - Error Response: " + result.Error);
			return;
		}
		// A cancel marks the login as failed and runs the skip delegate once. It is nulled after
		// use, so a later cancel does nothing more.
		if(FB.IsLoggedIn==false)
		{
			if(D.L) Debug.Log("Facebook login callback : Login cancelled by Player");
			
			m_bLoginFail = true;
			if(m_delFacebookSkip!=null)
			{
				m_bSkipFBLogin = true;
				m_delFacebookSkip();
				m_delFacebookSkip = null;
			}
			return;
		}

		// A completed login goes on to read the granted permissions.
		GetFacebookPermission();
	}

	public void GetFacebookPermission()
	{
		GetFacebookPermission(FB.UserId);
	}

	/// <summary>
	/// Queries the user's permissions through the Graph API path "/{fbUserId}/permissions";
	/// GetPermissionCallback reads the reply.
	/// </summary>
	public void GetFacebookPermission(string fbUserId)
	{
		string query = string.Format ("/{0}/permissions", fbUserId);
		if(D.L) Debug.LogWarning("GetFacebookPermission - ApiQuery : "+ query);
		FB.API(query, Facebook.HttpMethod.GET, GetPermissionCallback);
	}

	void GetPermissionCallback(FBResult result)
	{
		if(D.L) Debug.LogWarning("GetPermissionCallback result.Text : "+result.Text);
		
		// Errors and logged-out states are only logged. result.Text is still parsed below.
		if (result.Error != null)
		{
			if(D.L) Debug.LogError("GetPermissionCallback - Error Response: " + result.Error);
		}
		else if(FB.IsLoggedIn==false)
		{
			if(D.L) Debug.Log("GetPermissionCallback : Login cancelled by Player");
		}
		
		JSONObject _object = new JSONObject(result.Text);
		
		int friend_permission = 0;
		int upload_permission = 0;
		
		// Each flag keeps the first nonzero value found across the data entries.
		foreach(JSONObject _user in PhpManager.safeList(_object["data"]))
		{
			if(friend_permission==0)
				friend_permission = _user["user_friends"].safeInt;
			if(upload_permission==0)
				upload_permission = _user["photo_upload"].safeInt;
		}
		// Flags are only ever set to true here, never reset, so a permission seen earlier stays
		// on.
		if(friend_permission!=0)
		{
			IsFB_FriendPermission = true;
		}
		if(upload_permission!=0)
		{
			IsFB_UploadPermission = true;
		}

		// At most one delegate runs: the auth-after delegate if it is set, otherwise the
		// permission-after one. Each is nulled after it runs.
		if(m_delFacebookAuthAfter!=null)
		{
			m_delFacebookAuthAfter();
			m_delFacebookAuthAfter = null;
		}
		else if(m_delFBPermissionAfter!=null)
		{
			m_delFBPermissionAfter();
			m_delFBPermissionAfter = null;
		}
	}
}
