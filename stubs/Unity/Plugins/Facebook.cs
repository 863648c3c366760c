// Stand-in for the Facebook SDK for Unity (FB, FBResult, namespace Facebook). There is no Facebook account on this
// machine: Init completes with nobody logged in, Login ends with nobody logged in (as a login the player left), and
// a Graph API call answers with an error. Answers reach the callbacks one frame later, as the SDK's do.
using Facebook;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
	}
}

public class FBResult
{
	readonly string m_text;
	readonly string m_error;

	internal FBResult(string text, string error)
	{
		m_text = text;
		m_error = error;
	}

	public string Text
	{
		get { return m_text; }
	}

	public string Error
	{
		get { return m_error; }
	}
}

public sealed class FB
{
	static bool s_initialized = false;
	static string s_userId = string.Empty;

	public static bool IsLoggedIn
	{
		get { return s_userId.Length > 0; }
	}

	public static string UserId
	{
		get { return s_userId; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		PluginMessages.Post(delegate()
		{
			s_initialized = true;
			if (onInitComplete != null) onInitComplete();
		});
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		PluginMessages.Post(delegate()
		{
			if (callback == null) return;
			if (!s_initialized) callback(new FBResult("{}", "FB.Login: FB.Init has not completed"));
			else callback(new FBResult("{}", null));
		});
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		PluginMessages.Post(delegate()
		{
			if (callback != null) callback(new FBResult("{}", "FB.API " + method + " " + query + ": not logged in to Facebook"));
		});
	}
}
