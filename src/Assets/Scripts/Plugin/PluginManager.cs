using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//============================================================
// PluginManager
//============================================================
public partial class PluginManager : MonoBehaviour
{
	bool chartboost_show_first = true;
	public static int g_iCbcallback = -1;
	private static PluginManager s_instance = null;
	public static PluginManager Instance
	{
		get
		{
			if (null != s_instance) return s_instance;
			var prefab = Resources.Load("Module/PluginManager");
			var go = Instantiate(prefab) as GameObject;
			go.name = "@PluginManager";
			s_instance = go.GetComponent<PluginManager>();
			DontDestroyOnLoad(go);
			return s_instance;
		}
	}
	private bool init = false;
	private bool isIPAD = false;

	private DRATADEXActiveUserPlugin activeUser = null;
	private DRATADEXChartboostPlugin chartboost = null;
	private bool chartboost_loaded = false;
	private DRATADEXMopubPlugin mopub = null;
	private DRATADEXTapjoyPlugin tapjoy = null;

	private DRATADEXPushPlugin push = null;
	private IosGameCenter iosGameCenter = null;

	//inapp
	private DRATADEXInAppPlugin inAppPlugin;
	private InAppCallBack inappcb = null;
	public DRATADEXInAppPlugin InAppPlugIn { get { return inAppPlugin; } }
	public InAppCallBack InAppCB { get { return inappcb; } }
	public bool InAppItemLoaded { get { return InAppCallBack.IsItemLoaded; } }

	public void InAppStartReady()
	{
		InAppCallBack.StartReady();
	}


	//gamecetner
	private GameCenterSingleton gcSingleton = null;
	public GameCenterSingleton GameCenter { get { return gcSingleton; } }


	//mercury
	private DRATADEXMercuryPlugin mercuryPlugin = null;
	private static bool b_initMercury = false;
	
	//offerwall
	private DRATADEXOfferwallPlugin offerwallPlugin = null;
	OfferwallCallback offerwallCallback;
	
	public bool pluginInitialized { get; private set; }
	public DRATADEXMercuryPlugin Mercury { get { return mercuryPlugin; } }
	public bool IsMercuryInit { get { return b_initMercury; } }

	public DRATADEXOfferwallPlugin OfferWall { get { return offerwallPlugin; } }
	public DRATADEXActiveUserPlugin ActiveUser { get { return activeUser; } }
	public DRATADEXChartboostPlugin Chartboost { get { return chartboost; } }
	public DRATADEXMopubPlugin Mopub { get { return mopub; } }
	public DRATADEXTapjoyPlugin Tapjoy { get { return tapjoy; } }
	public DRATADEXPushPlugin Push { get { return push; } }
	public IosGameCenter IOSGameCenter { get { return iosGameCenter; } }

	public bool IsReviewOK { get { return m_bReviewOK; } }
	bool m_bReviewOK = false;
	public bool m_bRequestReview = false;   //앱스토어 리뷰 요청
	

	public Fiksu fiksu;
	
	void Awake()
	{
		string mn = SystemInfo.deviceModel.ToLower();
		isIPAD = mn.Contains("ipad");
	}

	public delegate void DelegateAgreement();
	DelegateAgreement m_delegateAgreement = null;
	public void InitAgreement(DelegateAgreement func)
	{
		if (activeUser == null)
		{
			m_delegateAgreement = func;

			if (D.L) Debug.Log("DRATADEXActiveUserPlugin ===");
			activeUser = new DRATADEXActiveUserPlugin();
			if (D.L) Debug.Log("=== DRATADEXActiveUserPlugin " + activeUser.getVersion());
			activeUser.setLogged(PluginCommonSetting.IsShowPluginLog);
			if (PluginCommonSetting.UseTestHubAccount)
			{
				activeUser.useTestServer();
			}
#if UNITY_ANDROID
			activeUser.setUserAgreeCallback(this.name, "AUSetUserAgreeCallback");
#else
			activeUser.setUserAgreeCallback(this.name, "AUSetUserAgreeCallback");
#endif
			activeUser.setActiveUserCallback(this.name, "AUActiveUserCallback");

			if (PluginInfo.GetLanguage() == "ko")
			{
				activeUser.setEnableUserAgreeUI(0);
			}

			activeUser.start();
		}
		else
		{
			func();
		}
	}

	public void Init()
	{
		if (Application.isEditor == true) return;
		if (init == true) return;
		pluginInitialized = false;

		StartCoroutine(InitAfter());
	}

	private IEnumerator InitAfter()
	{
		if(D.L) Debug.Log("Device Info ===");
		if(D.L) Debug.Log("Graphic supportsComputeShaders:" + SystemInfo.supportsComputeShaders);
		if(D.L) Debug.Log("Graphic maxTextureSize:" + SystemInfo.maxTextureSize);
		if(D.L) Debug.Log("Graphic ShaderLevel:" + SystemInfo.graphicsShaderLevel);
		if(D.L) Debug.Log("Graphic Device Ver:" + SystemInfo.graphicsDeviceVersion);
		if(D.L) Debug.Log("Graphic Memory Size:" + SystemInfo.supportedRenderTargetCount);
		if(D.L) Debug.Log("device Name:" + SystemInfo.deviceModel);
        if (D.L) Debug.Log("isLow Device : " + UserInfo.LowPerformanceDevice);
        if (D.L) Debug.Log("GetGCM : " + PluginInfo.GetSafeGCM());
        yield return new WaitForSeconds(1);
		
		init = true;
		yield return null;
		
		// install chartboost
		if (D.L) Debug.Log("DRATADEXChartboostPlugin ===");
		chartboost = new DRATADEXChartboostPlugin();
		chartboost.setLog( PluginCommonSetting.IsShowPluginLog );
		chartboost.setEnable(true);

        if (PluginCommonSetting.UseTestInAppServer)
        {
            chartboost.install("CHARTBOOST_TEST_APP_ID", "CHARTBOOST_TEST_APP_SIGNATURE");
        }
        else
        {
            chartboost.install("CHARTBOOST_APP_ID", "CHARTBOOST_APP_SIGNATURE");
        }
		chartboost.setNotifier(this.name, "ChartboostCallback");
		chartboost.loadInterstitial();
		
		if (D.L) Debug.Log("=== DRATADEXChartboostPlugin V" + chartboost.getVersion());	
		yield return null;
		yield return null;
		
		if (D.L) Debug.Log("DRATADEXOfferWall ===");
		offerwallCallback = new OfferwallCallback();
		offerwallPlugin = this.gameObject.AddComponent<DRATADEXOfferwallPlugin>();
		offerwallPlugin.createPlugin();
		offerwallPlugin.setLogged(PluginCommonSetting.IsShowPluginLog);

		bool isTest = PluginInfo.PluginAppID == PluginInfo.ANDROID_REAL ? false : true;
		offerwallPlugin.initialize(UserInfo.UserUID.ToString(), isTest, offerwallCallback);
		if (D.L) Debug.Log("=== Offerwall" + offerwallPlugin.getVersion());

		yield return null;
		
		if (D.L) Debug.Log("DRATADEXLocalPushPlugin ===");
		SetLocalPush();
        if (D.L) Debug.Log("=== DRATADEXLocalPushPlugin");

		yield return null;
		if (D.L) Debug.Log("DRATADEX Mercury ===");
		InitMercury();
		if (D.L) Debug.Log("=== DRATADEX Mercury");

		yield return null;

        if (D.L) Debug.Log("GameCenter ===");
        gcSingleton = GameCenterSingleton.Instance;
        gcSingleton.Initialize();
        if (D.L) Debug.Log("=== GameCenter");
        yield return null;


		if (D.L) Debug.Log("InApp Plugin ===");
		inappcb = new InAppCallBack();
		inAppPlugin = this.gameObject.AddComponent<DRATADEXInAppPlugin>();
		inAppPlugin.createPlugin();
		inAppPlugin.setCallback(inappcb);
		inAppPlugin.setLogged(PluginCommonSetting.UseTestInAppServer);
		yield return null;
			
        if (PluginCommonSetting.IsGoogle) // 구글만...
        {
            if (D.L) Debug.Log("select target");
            if (UserInfo.GetFirstEnter(8.ToString()) != null)
            {
                inappcb.TARGETING_SUCCESS(8);
            }
            else
            {
                inAppPlugin.iapSelectTarget(inappcb);
            }
        }
			
        if (D.L) Debug.Log("=== InApp Plugin " + inAppPlugin.getVersion());


		yield return null;
		
		if (D.L) Debug.Log("Fiksu ===");
		string path = "Module/Fiksu";
		UnityEngine.Object o = Resources.Load(path);
		GameObject fiksuObj = Instantiate(o) as GameObject;
		DontDestroyOnLoad(fiksuObj);
		fiksu = fiksuObj.GetComponent<Fiksu>();
		Fiksu.Initialize();

		yield return null;
		
		if (D.L) Debug.Log("Adways ===");
		int adwayId = -1;
		string adwayKey = string.Empty;
        adwayId = PluginInfo.AdwaysID;
        adwayKey = PluginInfo.AdwaysKey;		
		Partytrack.start(adwayId, adwayKey);
		if (D.L) Debug.Log("===Adways end");
		
		pluginInitialized = true;
		
		yield return null;
	}

	public void InitMercury()
	{
		if (D.L) Debug.Log("DRATADEX Mercury init : " + b_initMercury + "hubuid:"+UserInfo.HubUID+"hubuid2"+UserInfo.UserUID );
		if (!b_initMercury)
		{
			mercuryPlugin = this.gameObject.AddComponent<DRATADEXMercuryPlugin>();
			mercuryPlugin.createPlugin();
			mercuryPlugin.setLog(PluginCommonSetting.IsShowPluginLog);

            mercuryPlugin.setUid(UserInfo.HubUID.ToString());

			b_initMercury = true;
		}
	}

    private IEnumerator CheckPluginInit()
    {
        if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
        {
            if (D.L) Debug.Log("chartboost show start");
            while ((g_iCbcallback == -1) || (g_iCbcallback == 0))
            {
                yield return null;
            }
            if (D.L) Debug.Log("chartboost load end result :" + g_iCbcallback);
            if (g_iCbcallback == 3)
            {
                Instance.ShowChartboost();
            }
        }
        yield return null;
    }

	private void SetLocalPush()
	{
        push = DRATADEXPushPlugin.Instance;        
        if (push == null)
        {
            if (D.L) Debug.LogWarning("Push == null");
            return;
        }

        push.createPlugin();
	}
	
    private long RegistGoldFishTime()
    {
		if (push == null)
		{
			if (D.L) Debug.LogWarning("Push == null");
			return 0;
		}
			
        DateTime date = DateTime.Now;
        DateTime today = DateTime.Today;
        long totalTicks = date.Ticks - today.Ticks;

        string title = Localization.Get("#Push_GoldFishTitle");
        string msg = Localization.Get("#Push_GoldFishMsg");

        for (int i = 0; i < 7; i++)
        {
            push.unRegisterLocalpush(30000 + i);
        }

        for (int i = 0; i < 7; i++)
        {
            TimeSpan time1 = new TimeSpan(i, 12, 0, 0);
            TimeSpan time2 = new TimeSpan(i, 18, 0, 0);
            long remainTime1 = (long)((time1.Ticks - totalTicks) * 0.0000001f);
            long remainTime2 = (long)((time2.Ticks - totalTicks) * 0.0000001f);
            if (D.L) Debug.Log("Day : " + (30000 + i) + ", , remainTime1 : " + remainTime1 + ", remainTime2 : " + remainTime2);

            if (remainTime1 > 0)
            {
                push.registerLocalpush(30000 + i, title, msg, title, "bar", string.Empty, string.Empty, "app", remainTime1);
            }
            if (remainTime2 > 0)
            {
                push.registerLocalpush(30000 + i, title, msg, title, "bar", string.Empty, string.Empty, "app", remainTime2);
            }
        }

        return 0;
    }

    public void TestPush()
    {
        string title = "Title";
        string msg = "Message";

        for (int i = 0; i < 10; i++)
        {
            push.registerLocalpush(90000, title, msg + 10, title, "bar", string.Empty, string.Empty, "app", 10);
        }

        for (int i = 0; i < 10; i++)
        {
            push.registerLocalpush(90000, title, msg + 30, title, "bar", string.Empty, string.Empty, "app", 30);
        }
    }

    /// <summary>
    /// 낚시 경진 로컬 푸쉬 취소
    /// </summary>
    public void ResetContestLocalPush()
    {
        if (D.L) Debug.Log("ResetContestLocalPush");
        if (push != null)
        {
        	push.unRegisterLocalpush(50000);
        }
    }

    /// <summary>
    /// 낚시 경진 로컬 푸쉬 업데이트
    /// </summary>
    public void UpdateContestLocalPush()
    {
        string title = Localization.Get("#Push_ContestTitle");
        string msg = Localization.Get("#Push_ContestMsg");

		if (push == null)
        {
			return;
        }
        if (D.L) Debug.LogWarning("UpdateContestLocalPush");
        push.unRegisterLocalpush(50000);

        int frontTime = 0;
        int contestCount = 0;

        List<FishingContest> aBEGIN = UserInfo.ListContest;
        foreach (FishingContest dataFishingContest in aBEGIN)
        {
            if (dataFishingContest.m_iTimeBegin < 0) continue;
            if (contestCount > 4)
                break;
            if (UserInfo.Data.m_iLevel >= dataFishingContest.m_iLevelMin && UserInfo.Data.m_iLevel <= dataFishingContest.m_iLevelMax 
                && Mathf.Abs(frontTime - dataFishingContest.m_iTimeBegin) > 600)
            {
                push.registerLocalpush(50000, title, msg, title,"bar",string.Empty,string.Empty,"app", dataFishingContest.m_iTimeBegin);
            }

            contestCount++;
            frontTime = dataFishingContest.m_iTimeBegin;
        }
    }


    /// <summary>
    /// 초코 완충 로컬 푸쉬 취소
    /// </summary>
    public void ResetFullEnergyLocalPush()
    {
        if (D.L) Debug.Log("ResetFullEnergyLocalPush(). push : " + push);
        if (push != null)
        {
            push.unRegisterLocalpush(40000);
        }
    }

    /// <summary>
    /// 초코 완충 로컬 푸쉬 업데이트
    /// </summary>
    public void UpdateFullEnergyLocalPush()
    {
        if (UserInfo.LastLoginRes == null)
        {
            if (D.L) Debug.Log("UpdateFullEnergyLocalPush() - LastLoginRes null");
            return;
        }

        if (UserInfo.Data.m_iEnergy < 15)
        {
            long remainSeconds = ((15 - UserInfo.Data.m_iEnergy) * 600) - UserInfo.EnergySceond;
            if (D.L) Debug.Log("UpdateFullEnergyLocalPush() - CurrentEnergy : " + UserInfo.Data.m_iEnergy + ", FullEnergy : " + 15);
            if (D.L) Debug.Log("UpdateFullEnergyLocalPush() - remainSeconds : " + remainSeconds + "\nUserInfo.EnergyToSecond : " + 600 + "\nUserInfo.EnergySceond : " + UserInfo.EnergySceond);

            if (push == null) return;

            string title = Localization.Get("#Push_FullEnergyTitle");
            string msg = Localization.Get("#Push_FullEnergyMsg");

            push.unRegisterLocalpush(40000);
			
            push.registerLocalpush(40000, title, msg, title, "bar", string.Empty, string.Empty, "app", remainSeconds);
        }
    }

	void OnDestroy()
	{
		if (mopub != null)
		{
			if (isIPAD == false)
			{
				mopub.destroy(0);
			}
			else
			{
				mopub.destroy(2);
			}
		}
		
		if (null != offerwallPlugin)
		{
			offerwallPlugin.destroy();
		}
	}

	public void ShowHubLoginView()
	{
		if (Hub2Manager.Instance.state != Hub2Manager.LoginState.GUEST)
		{
			if (D.L) Debug.LogError("PluginManager.ShowHubLoginView: fail, is not guest");
			return;
		}
		long hubuid = UserInfo.HubUID;
		long userUid = UserInfo.UserUID;
		if (D.L) Debug.Log("PluginManager.ShowHubLoginView: hub=" + hubuid + ", user_uid=" + userUid);

		Hub2Manager.Instance.Request_GTP(success =>
		{
			if (D.L) Debug.Log("PluginManager.ShowHubLoginView: Hub2Manager.Instance.Request_GTP, success=" + success);

			if (!success) return;

			UserInfo.eBeginnerGuide = UserInfo.BeginnerGuide.WorldMapGuide;
            UserInfo.SaveNow();

			if (D.L) Debug.Log("Fiksu UploadRegistrationEvent");
			Fiksu.UploadRegistrationEvent(string.Empty);

			UnityScene.GoFirst();
			if (D.L) Debug.Log("GoFirstScne");
			return;
		});
	}

	public void LoginSuccess()
	{
		long hubuid = UserInfo.HubUID;
        var user_uid = UserInfo.UserUID;

		if (tapjoy != null)
		{
			if (D.L) Debug.Log("tapjoy.setUserID: user_uid=" + user_uid);
			tapjoy.setUserID( user_uid.ToString() );
		}
	}
	
	public void ShowTabjoy()
	{
		if (tapjoy == null)
		{
			return;
		}
		tapjoy.showOffers();
	}
	
	public void ShowMopub()
	{
	}

	public void HideMopub()
	{
	}
	
	public void ShowChartboost()
	{
		if (chartboost == null)
		{
			return;
		}

		if (!chartboost_show_first)
		{
			return;
		}
		if (!chartboost_loaded)
		{
			Chartboost.loadInterstitial();
		}
		else
		{
		    if ( UnityScene.IsInMainTitle == false )
			{
				chartboost.setEnable( false );
				return;
			}
			chartboost_show_first = false;
			chartboost.showInterstitial();
			if (D.L) Debug.Log("pluginmgr : show chartboost");
		}
	}
	
	public int m_nLoadingcount;

	public static int s_nLoadingCount = 0;
	public int GetLoadingCount() { return s_nLoadingCount; }
	public void ShowLoading()
	{
		s_nLoadingCount ++;
		m_nLoadingcount = s_nLoadingCount;
		if (s_nLoadingCount == 1)
			PluginInfo.ShowIndicator();
	}
	
	public void HideLoading()
	{
		s_nLoadingCount --;
		m_nLoadingcount = s_nLoadingCount;
		if (s_nLoadingCount == 0)
			PluginInfo.HideIndicator();
	
		if (s_nLoadingCount < 0)
		{
			if (D.L) Debug.LogError("HideLoading fail: count fail, count=" + s_nLoadingCount);
			m_nLoadingcount = s_nLoadingCount = 0;
		}
	}

	public void OpenURL(string url)
	{
		if (!EventInfo.IsExistEvent("EV_REVIEW_C"))
		{
			PluginInfo.OpenURL(url);
			m_bReviewOK = true;
		}
	}
	
	// 디바이스의 뒤로가기(Escape) : 팝업이 열려 있으면 맨 위 팝업의 OnEscape, 없으면 씬의 OnSceneEscape
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) == false) return;
		if (PopupCameraManager.StackSize > 0) PopupCameraManager.Escape();
		else foreach (GameObject go in FindObjectsOfType(typeof(GameObject))) go.SendMessage("OnSceneEscape", SendMessageOptions.DontRequireReceiver);
	}

	void OnApplicationPause(bool isPause)
	{
		if (activeUser != null)
		{
			if (isPause)
			{
				activeUser.onApplicationPaused();
			}
			else
			{
				activeUser.onApplicationResumed();
			}
		}
		
		if (chartboost != null)
		{
			if (isPause)
			{
				chartboost.pause();
			}
			else
			{
				chartboost.resume();
			}
		}
		
		if (null != offerwallPlugin)
		{
			if (isPause)
			{
				offerwallPlugin.onActivityPaused();
			}
			else
			{
				offerwallPlugin.onActivityResumed();
			}
		}
		
		if (tapjoy != null)
		{
			if (isPause)
			{
				tapjoy.pause();
			}
			else
			{
				tapjoy.resume();
			}
		}

		if( isPause )
		{
		}
		else
		{
			if (m_bReviewOK)	// 리뷰 적용 성공
			{
				EventInfo.StartEvent("EV_REVIEW_C");
				m_bReviewOK = false;
			}
		}
	}

	bool m_newsbannerRun = true;
	
	public void ShowTerms()
	{
		if (activeUser != null)
		{
			activeUser.showUserAgreeTerms();
		}
	}

	#region Plugin Callback
	
	void ActiveUserCallback(string msg)
	{
		if (D.L) Debug.Log("ActiveUser callback text : " + msg);
	}
	
	void AUSetUserAgreeCallback(string msg)
	{
		if (D.L) Debug.Log("AUSetUserAgreeCallback : " + msg);
		
		if (m_delegateAgreement != null)
		{
			m_delegateAgreement();
			m_delegateAgreement = () => {};
		}
	}
	
	void AUActiveUserCallback(string msg)
	{
		if (D.L) Debug.Log("AUActiveUserCallback: " + msg + ", did=" + activeUser.getDID());
	}
	
	void ChartboostCallback(string callbackMsg)
	{
		string message = string.Empty;
		
		int iParam = -1;
		int.TryParse( callbackMsg, out iParam );
		int.TryParse( callbackMsg, out g_iCbcallback );

		switch ( iParam )
		{
		case 0:
			message = "CB_REQUEST";
			break;
		case 1:
			message = "CB_CANCEL_SUCCESS";
			break;
		case 2:
			message = "CB_CANCEL_FAILED";
			break;
		case 3:
			message = "CB_LOAD_SUCCESS";
			chartboost_loaded = true;
			ShowChartboost();
			break;
		case 4:
			message = "CB_LOAD_FAILED";
			break;
		case 5:
			message = "CB_CLOSE";
			break;
		case 6:
			message = "CB_CLICK";
			break;
		default:
			message = string.Format("default({0})", callbackMsg);
			break;
		}

		if (D.L) Debug.Log("ChartboostCallback: " + message);
	}

	void MopubCallback(string callbackMsg)
	{
		string message = string.Empty;
		
		int iParam = -1;
		int.TryParse(callbackMsg, out iParam);
		switch ( iParam )
		{
		case 0:
			message = "AD_BANNER_ID";
			break;
		case 1:
			message = "AD_RECT_ID";
			break;
		case 2:
			message = "AD_PAD_ID";
			break;
		case 3:
			message = "AD_FULL_ID";
			break;
		case 4:
			message = "AD_FULL_LOADED";
			break;
		case 21:
			message = "AD_DEFAULT_BANNER_ID";
			break;
		case 22:
			message = "AD_DEFAULT_RECT_ID";
			break;
		case 23:
			message = "AD_DEFAULT_PAD_ID";
			break;
		case 24:
			message = "AD_DEFAULT_FULL_ID";
			break;
		case 26:
			message = "AD_NETWORK_DISCONNECT_BANNER";
			break;
		case 27:
			message = "AD_NETWORK_DISCONNECT_RECT";
			break;
		case 28:
			message = "AD_NETWORK_DISCONNECT_FULL";
			break;
		case 29:
			message = "AD_NETWORK_DISCONNECT_PAD";
			break;
		case 30:
			message = "AD_FULL_FAILED";
			break;
		case 35:
			message = "RESULT_AD_CLOSE_WEBVIEW";
			break;
		default:
			message = string.Format("default({0})", callbackMsg);
			break;
		}
		
		if (D.L) Debug.Log("MopubCallback: " + message);
	}
	
	void TapjoyCallback(string callbackMsg)
	{
		string message = string.Empty;
		
		int iParam = 0;
		int.TryParse(callbackMsg, out iParam);
		switch ( iParam )
		{
		case 1:
			message = "TAPJOY_GETPOINTS : ";
				break;
			case 2:
				message = "TAPJOY_FEATUREDAPP";
				break;
			case 3:
				message = "TAPJOY_SPENDPOINTS : ";
				break;
			case 4:
				message = "TAPJOY_AWARDPOINTS : ";
				break;
			case 5:
				message = "TAPJOY_CLOSE";
				tapjoy.getPoints();
				break;
			case -1:
				message = "TAPJOY_GETPOINTS_FAILED";
				break;
			case -2:
				message = "TAPJOY_FEATUREDAPP_FAILED";
				break;
			case -3:
				message = "TAPJOY_SPENDPOINTS_FAILED";
				break;
			case -4:
				message = "TAPJOY_AWARDPOINTS_FAILED";
				break;
			default:
			int point = iParam/10;
			message = string.Format("point : " + point);
			break;
		}
		
		if (D.L) Debug.Log("TapjoyCallback: " + message);
	}
	#endregion
	
	#region LockUI Timer
	private void _LockInputTimer (float seconds)
	{
		StartCoroutine(LockInputTimerAfter(seconds));
	}

	private IEnumerator LockInputTimerAfter(float seconds)
	{
		UIManager.SafeLockInput();

		TimeHolder timer = new TimeHolder(seconds);
		do
		{
			timer.Update();
			yield return null;
		}
		while (timer.IsLive);

		UIManager.SafeUnlockInput();
	}
	#endregion
	
	#region Static

	public static void LockInputTimer(float seconds)
	{
		Instance._LockInputTimer(seconds);
	}

	/// <summary>
	/// 지역코드에 따른 국기 아이콘 주소 획득
	/// </summary>
	/// <param name="strCountry"></param>
	/// <returns></returns>
	public static string GetCountryFlag(string strCountry)
	{
		return string.Format("http://hubimage.example/hubweb/hubapp/resources/peppermint/flag/{0}.png", strCountry);
	}


	private class OfferwallCallback : DRATADEXOfferwallCallback
	{
		public void onOfferwallCallback(int result)
		{
			switch(result)
			{
			case DRATADEXOfferwallPlugin.OFFERWALL_OPEN:
				if (D.L) Debug.Log("onOfferwallCallback result : OFFERWALL_OPEN " + result);
				break;
			case DRATADEXOfferwallPlugin.OFFERWALL_CLOSE:
				if (D.L) Debug.Log("onOfferwallCallback result : OFFERWALL_CLOSE " + result);
				break;
			case DRATADEXOfferwallPlugin.OFFERWALL_NETWORK_DISCONNECT:
				if (D.L) Debug.Log("onOfferwallCallback result : OFFERWALL_NETWORK_DISCONNECT " + result);
				break;
			default:
				if (D.L) Debug.Log("onOfferwallCallback result : error " + result);
				break;
			}
		}
	}

	public static ItemList FindInAppItem(string id)
	{
		if (D.L) Debug.Log(string.Format("FindInAppItem enter"));
		ItemList inappitem = null;
		if (D.L) Debug.Log("productNumber : " + id);
        if (InAppCallBack.IsLebi == false)
        {
            if (id == "101")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.gold01");
            else if (id == "102")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.gold02");
            else if (id == "103")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.gold03");
            else if (id == "104")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.gold04");
            else if (id == "105")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.gold05");
            else if (id == "106")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.gold06");
            else if (id == "201")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.cash01");
            else if (id == "202")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.cash02");
            else if (id == "203")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.cash03");
            else if (id == "204")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.cash04");
            else if (id == "205")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.cash05");
            else if (id == "206")
                inappitem = InAppCallBack.FindInAppItem("com.galrarex.acefishing.normal.freefull.google.global.android.common.cash06");
        }
        else
        {
			if (D.L) Debug.Log("get inappItem from Lebi");
            if (id == "101")
                inappitem = InAppCallBack.FindInAppItem("020101390007");
            else if (id == "102")
                inappitem = InAppCallBack.FindInAppItem("020101390008");
            else if (id == "103")
                inappitem = InAppCallBack.FindInAppItem("020101390009");
            else if (id == "104")
                inappitem = InAppCallBack.FindInAppItem("020101390010");
            else if (id == "105")
                inappitem = InAppCallBack.FindInAppItem("020101390011");
            else if (id == "106")
                inappitem = InAppCallBack.FindInAppItem("020101390012");
            else if (id == "201")
                inappitem = InAppCallBack.FindInAppItem("020101390001");
            else if (id == "202")
                inappitem = InAppCallBack.FindInAppItem("020101390002");
            else if (id == "203")
                inappitem = InAppCallBack.FindInAppItem("020101390003");
            else if (id == "204")
                inappitem = InAppCallBack.FindInAppItem("020101390004");
            else if (id == "205")
                inappitem = InAppCallBack.FindInAppItem("020101390005");
            else if (id == "206")
                inappitem = InAppCallBack.FindInAppItem("020101390006");
        }
        if (D.L) Debug.Log("InAppID : " + inappitem);
        return inappitem;
	}
	
	public static string GetInAppPrice(string id, string default_price)
	{
		if (D.L) Debug.Log(string.Format("GetInAppPrice enter"));
		string strPrice = default_price;
		
		ItemList inappItem = FindInAppItem(id);
		
		if (inappItem != null && inappItem.formattedString.Length > 0)
		{
			strPrice = inappItem.formattedString;
			if (strPrice.IndexOf('|') > 0)
			{
				strPrice = strPrice.Replace("|", " ");
			}
			else if (Localization.currentLanguage == LANGUAGE_OPTION.EN_CA)
			{
				strPrice = strPrice.Replace(" ", string.Empty);
				strPrice = strPrice.Replace('￦', '₩');
				strPrice = strPrice.Replace('\\', '₩');
			}
			else if (Localization.currentLanguage == LANGUAGE_OPTION.JP)
			{
				strPrice = strPrice.Replace(" ", string.Empty);
				strPrice = strPrice.Replace('￦', '￥');
				strPrice = strPrice.Replace('\\', '￥');
			}
		}
		return strPrice;
	}
	
	public static string GetInAppProductID(string id)
	{
		
		if (D.L) Debug.Log(string.Format("GetInAppProductID enter"));
		string strPrice = string.Empty;

		if (D.L) Debug.Log("product Number:" + id);
		ItemList inappItem = FindInAppItem(id);
		if (inappItem != null)
		{
			if (D.L) Debug.Log("product Id:" + inappItem.productID );
			strPrice = inappItem.productID;
		}
		return strPrice;
	}
	#endregion
}
