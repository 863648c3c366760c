/*
 * Shows a leaderboard popup with a world tab and a friend tab, both built from one point-ranking
 * server response. InstantiateAndShow sends the request and fills in names, countries and pictures
 * from cached or freshly requested hub user data. OpenPopup then creates the prefab, stores the
 * response, the reset deadline and the hide callback on the instance, and calls Show. Show builds
 * the world list and fades the popup in. The tab handlers rebuild the shared row list, and
 * DelegateListMove and Update switch rows on or off by scroll position and load their pictures
 * once scrolling stops. Hide releases the pictures before destroying the object, and guest users
 * see a sign-up panel in place of the friend list.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

public class PopupRankingCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Set by OpenPopup; while it is non-null, further OpenPopup calls return without opening a
	/// second popup.
	/// </summary>
	static PopupRankingCamera m_popup = null;

	public UnityEngine.GameObject m_prefabItem = null;

	public GameObject m_objMyRankUI = null;
	public GameObject m_objScrollSlider = null;
	public GameObject m_objSliderBG = null;

	public SpriteText m_textNpcName = null;
	public SpriteText m_textHubDesc = null;

	public SpriteText m_textRewardTitle = null;
	public SpriteText m_textRewardCount = null;
	public SpriteText m_textGold = null;
	public SpriteText m_textEXP = null;
	public SpriteText m_textCash = null;

	public GameObject m_objGuestUserUI = null;
	public GameObject m_objHubUserBtn = null;
	public GameObject m_objGuestUserBtn = null;
	public GameObject m_objIconHub = null;
	public GameObject m_objIconHubAndFacebook = null;

	public Transform m_tmRewardCash = null;
	public Transform m_tmRewardItem = null;

	public SpriteRoot m_imgItemGrade = null;
	public SpriteRoot m_imgBlack = null;
	public Transform m_tmHead = null;
	public Transform m_tmTail = null;
	public SpriteRoot m_imgBodyBG = null;

	public UIPanel m_panel = null;
	public UIButton m_btnHub = null;
	public UIButton m_btnClose = null;
	public UIButton m_btnCloseForGuest = null;

	public PopupRankingItem m_myitem = null;
	public UIScrollList m_list = null;

	public UIButton m_btnGlobalRank = null;
	public SpriteRoot m_imgGlobalRank = null;
	public SpriteText m_textGlobalRank = null;

	public UIButton m_btnFriendRank = null;
	public SpriteRoot m_imgFriendRank = null;
	public SpriteText m_textFriendRank = null;

	public SpriteText m_textLeftResetTime = null;
	public SpriteText m_textMyRank = null;

	/// <summary>
	/// The ranking response that both tabs read; OpenPopup assigns it before Show, so the tab
	/// builders need it set first.
	/// </summary>
	public SResPointRanking m_res = null;

	TimeAnimation		m_aniBlack;
	/// <summary>
	/// m_realitems holds every row of the current tab; m_showitems collects the rows found inside
	/// the visible band during a list move, and Update drains it to request their images once
	/// scrolling stops.
	/// </summary>
	List<PopupRankingItem> m_realitems = new List<PopupRankingItem>();
	List<PopupRankingItem> m_showitems = new List<PopupRankingItem>();

	/// <summary>
	/// Moment the ranking resets; OpenPopup replaces this default with now plus the server's
	/// remaining seconds.
	/// </summary>
	private DateTime m_dateReset = DateTime.Now;
	/// <summary>
	/// Real time of the last countdown refresh; starting at 0 lets the first Update past one second
	/// of app time refresh it.
	/// </summary>
	float	m_fTimeLast;

	GameObject			m_objLoadItem;
	string 				m_strItemId;
	int					m_iItemCount;

	public Camera GetCamera()
	{
		return camera;
	}

	public void OnEscape()
	{
		if (D.L) Debug.Log("OnEscape");
		Hide();
	}

	void Start()
	{
		UnityUtil.CheckRenderCamera(this, camera);
		UnityUtil.SetResize3x3(this);
		UnityUtil.SetButtonScript(this);

		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();

		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);

		//Setting localization
		m_btnClose.LocalizedText = "#ButtonOK";
		m_btnCloseForGuest.LocalizedText = "#ButtonOK";
		m_btnHub.LocalizedText = "#ButtonJoin";

		m_textGlobalRank.LocalizedText = "#PointRankingGlobal";
		m_textFriendRank.LocalizedText = "#PointRankingFriend";
		m_textMyRank.LocalizedText = "#PointRankingMyRank";

		// The slider length is the visible list height less 15 units, and its thickness is kept.
		m_list.slider.SetSize(m_list.viewableArea.y - 15f, m_list.slider.height);

		// The list calls DelegateListMove when it moves, which keeps row visibility and image
		// loading in step with scrolling.
		m_list.m_delegateMove = DelegateListMove;

		// Guests get their reward panel filled here, but the ranking list stays shown until the
		// friend tab is picked.
		if (Hub2Manager.Instance.IsGuest)
		{
			InitGuestUI();
		}
		ShowGuestUI(false);
	}

	/// <summary>
	/// True swaps in the sign-up panel with its own close and join buttons; false restores the
	/// ranking list, slider and my-rank row. The reset countdown is only hidden here, never
	/// reshown.
	/// </summary>
	void ShowGuestUI(bool bShow)
	{
		if (bShow)
		{
			m_textLeftResetTime.Hide(true);
			m_objGuestUserBtn.SetActive(true);
			m_objGuestUserUI.SetActive(true);
			m_list.gameObject.SetActive(false);
			m_objMyRankUI.SetActive(false);
			m_objScrollSlider.SetActive(false);
			m_objSliderBG.SetActive(false);
			m_objHubUserBtn.SetActive(false);
			m_btnCloseForGuest.scriptWithMethodToInvoke = this;
			m_btnHub.scriptWithMethodToInvoke = this;
		}
		else
		{
			m_objGuestUserBtn.SetActive(false);
			m_objGuestUserUI.SetActive(false);
			m_list.gameObject.SetActive(true);
			m_objMyRankUI.SetActive(true);
			m_objScrollSlider.SetActive(true);
			m_objSliderBG.SetActive(true);
			m_objHubUserBtn.SetActive(true);
		}
	}

	void InitGuestUI()
	{
		m_textRewardTitle.LocalizedText = "#Reward";
		m_textNpcName.LocalizedText = "NPC01";
		m_textHubDesc.LocalizedText = "#GuestRankUpDesc";

		SetHubIcon();
		SetReward();

		ShowGuestUI(false);
	}

	/// <summary>
	/// The icon depends only on PluginCommonSetting.IsSamsung: the hub icon alone when true, the
	/// combined hub and Facebook icon otherwise.
	/// </summary>
	void SetHubIcon()
	{
		if (PluginCommonSetting.IsSamsung)
		{
			m_objIconHub.SetActive(true);
			m_objIconHubAndFacebook.SetActive(false);
		}
		else
		{
			m_objIconHub.SetActive(false);
			m_objIconHubAndFacebook.SetActive(true);
		}
	}

	public void SetReward()
	{
		m_strItemId  = "Ie_9996_01";
		m_iItemCount = 0;
		int CashReward = 5;

		m_textCash.LocalizedText = Localization.GetRealCurrency(CashReward);

		if (m_iItemCount > 0)
		{
			string path = GameData.GetIconPath(m_strItemId);
			if (path == string.Empty && D.L) Debug.LogError("Not found item. " + m_strItemId);
			UnityEngine.Object 	res = Resources.Load(path);
			if (res == null && D.L) Debug.LogError("Load fail. " + path);
			
			m_objLoadItem = Instantiate(res) as GameObject;
			m_objLoadItem.transform.parent = m_tmRewardItem;
			Vector3	v = Vector3.zero;
			v.z = -0.2f;
			m_objLoadItem.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
			m_objLoadItem.transform.localPosition = v;

			m_textCash.Text = Localization.GetRealCurrency(CashReward);
			m_textRewardCount.Text = "" + m_iItemCount;
			m_textRewardCount.OutlineLineColor = Color.black;
			m_textRewardCount.OutlineTextColor = Color.white;

			int itemid = GameData.GetItemEtc(m_strItemId).m_iGrade;
			m_imgItemGrade.Color = ShopInfo.GetGradeColor(itemid);
		}
		else
		{
			// With no item reward, the cash reward moves to local x 0, y 5 and keeps its z.
			Vector3 v = m_tmRewardCash.localPosition;
			v.x = 0f;
			v.y = 5f;
			m_tmRewardCash.localPosition = v;
		}
	}

	/// <summary>
	/// Rows whose world y lies outside the viewable height centred on the list, widened by
	/// fHalfItemHeight on each side, count as hidden. Example: a list at y 0 with viewable height
	/// 200 gives a band from -110.52289 to 110.52289.
	/// </summary>
	void DelegateListMove()
	{
		float fHalfItemHeight = 10.52289f;

		float fLimitHeight = m_list.viewableArea.y * 0.5f;

		float fTop = m_list.transform.position.y + fLimitHeight + fHalfItemHeight;
		float fBottom = m_list.transform.position.y - fLimitHeight - fHalfItemHeight;

		m_showitems.Clear();

		foreach (PopupRankingItem item in m_realitems)
		{
			float y	= item.m_tm.position.y;
			float oldy = item.m_fOldY;
			item.m_fOldY = y;

			// The row's new y is stored first for the next pass. Only a change between the last
			// and current pass toggles the row, so rows that stay in or stay out are not touched
			// on each move.
			bool bHide = y > fTop || y < fBottom;
			bool bHideOld = oldy > fTop || oldy < fBottom;

			if (bHide != bHideOld)
			{
				if (bHide)
				{
					item.gameObject.SetActive(false);
				}
				else
				{
					item.gameObject.SetActive(true);
				}
			}

			// Visible rows are queued for Update, which asks for their pictures only once the list
			// stops scrolling.
			if (bHide == false)
			{
				m_showitems.Add(item);
			}
		}
	}

	void Update()
	{
		m_aniBlack.Update();

		// Image requests wait until scrolling ends; a row that has already requested returns
		// early, so requeuing it makes no new request.
		if (!m_list.IsScrolling)
		{
			foreach (PopupRankingItem item in m_showitems)
			{
				item.RequestImage();
			}
			m_showitems.Clear();
		}

		// Update Reset Time
		float	fSec = Time.realtimeSinceStartup - m_fTimeLast;
		// Refreshes the countdown about once per second of real time, which keeps running even
		// when the time scale is zero.
		if (fSec > 1f)
		{
			m_fTimeLast = Time.realtimeSinceStartup;
			UpdateResetTime();
		}
	}

	void UpdateResetTime()
	{
		// Shows whole days if at least one remains, else whole hours, else a soon text. The casts
		// truncate, so 1 day 20 hours shows 1 day, while 50 minutes or a deadline already passed
		// shows the soon text.
		TimeSpan	t = m_dateReset.Subtract(DateTime.Now);
		if (t.TotalDays >= 1.0)
		{
			m_textLeftResetTime.LocalizedText = Localization.Get("#PointRankingLeftResetTimeDay", (int)t.TotalDays);
		}
		else if (t.TotalHours >= 1.0)
		{
			m_textLeftResetTime.LocalizedText = Localization.Get("#PointRankingLeftResetTimeHour", (int)t.TotalHours);
		}
		else
		{
			m_textLeftResetTime.LocalizedText = Localization.Get("#PointRankingLeftResetTimeSoon");
		}
	}

	/// <summary>
	/// Button handler that UIButton finds by name on its scriptWithMethodToInvoke object; it opens
	/// item details for the reward id and count set by SetReward.
	/// </summary>
	void OnItemInfo()
	{
		if (D.L) Debug.Log("OnItemInfo()");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		PopupItemDetailCamera	pic = PopupItemDetailCamera.Instantiate();
		pic.Show(m_strItemId, m_iItemCount, 0, string.Empty, Box.MyKit);
	}

	void OnHub()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		PluginManager.Instance.ShowHubLoginView();
	}

	void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		Hide();
	}

	/// <summary>
	/// Fade callback: the overlay is tinted white with alpha v × 0.5, so v 1 gives 0.5. When
	/// showing begins, the overlay is sized to 1.1 times full size and activated; when hiding ends,
	/// it is deactivated.
	/// </summary>
	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

		if (ani == TimeAnimation.Ani.BeginShow)
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);

			m_imgBlack.gameObject.SetActive(true);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	public void Show()
	{
		// The object is activated with its camera off, so the first list build happens before
		// anything renders; ShowAfter turns the camera on a frame later.
		gameObject.SetActive(true);
		camera.enabled = false;
		StartCoroutine(ShowAfter());
	}

	IEnumerator ShowAfter()
	{
		// Registered with PopupCameraManager before the list build; HideAfter pops it again.
		PopupCameraManager.Push(this, GetType().ToString());

		UpdateResetTime();

		// The popup opens on the world tab every time.
		OnChangeGlobalRank();

		// One frame passes between building the list and enabling the camera.
		yield return null;

		gameObject.SetActive(true);
		camera.enabled = true;

		m_aniBlack.Show(true);
		m_panel.BringIn();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	public void Hide()
	{
		StartCoroutine(HideAfter());
	}

	IEnumerator HideAfter()
	{
		// Every row, the my-rank row included, drops its picture and name before the panel is
		// dismissed.
		m_textRewardCount.Hide(true);
		m_myitem.FinishImage();
		foreach (PopupRankingItem item in m_realitems)
		{
			item.FinishImage();
		}

		m_panel.Dismiss();
		PopupCameraManager.Pop(this);

		yield return null;

		// The caller's hide callback runs one frame after the pop, before the overlay fades and
		// the object is destroyed half a second later.
		m_delegateHide();

		m_aniBlack.Show(false);
		Destroy(gameObject, 0.5f);
	}

	/// <summary>
	/// World tab: button and image layers plus text colours mark the selected tab, then every row
	/// is rebuilt from m_listPointRankWorld, and my row takes the server's world rank as given.
	/// </summary>
	void OnChangeGlobalRank()
	{
		if (Hub2Manager.Instance.IsGuest)
		{
			ShowGuestUI(false);
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		// for ui
		m_btnGlobalRank.scriptWithMethodToInvoke = this;
		m_btnGlobalRank.gameObject.layer = (int)Layer.SpecialFace;
		m_imgGlobalRank.gameObject.layer = (int)Layer.UIName;
		m_textGlobalRank.Color = ShopInfo.colorTabWhite;
		m_btnFriendRank.scriptWithMethodToInvoke = this;
		m_btnFriendRank.gameObject.layer = (int)Layer.UI3DEffect;
		m_imgFriendRank.gameObject.layer = (int)Layer.SpecialFace;
		m_textFriendRank.Color = ShopInfo.colorTabBlue;

		// clear
		m_realitems.Clear();

		// my rank
		m_myitem.Set(m_res.m_dataPointRankMe, m_res.m_iPointRankWorldMe);
		m_myitem.RequestImage();

		// list
		long old_point = 0;
		int rank = 0;

		m_last_load_index = 0;

		m_list.ClearList(true);
		foreach (FishingPointRankData data in m_res.m_listPointRankWorld)
		{
			++m_last_load_index;

			// Tied points share the position of the first entry with that score, so points 500,
			// 500, 300 give ranks 1, 1, 3. Because old_point starts at 0, leading entries with
			// zero points keep rank 0, which PopupRankingItem shows as ---.
			if (old_point != data.m_nPoint)
			{
				old_point = data.m_nPoint;
				rank = m_last_load_index;
			}

			// CreateItem adds the row to m_list, so m_list.Count below is the number of rows built
			// so far.
			IUIListObject item = m_list.CreateItem(m_prefabItem);
			PopupRankingItem script = item.gameObject.GetComponent<PopupRankingItem>();
			script.Set(data, rank);
			// Seeding m_fOldY with the list's y makes the first DelegateListMove treat each row as
			// previously visible, so rows that start outside the band are switched off on that
			// pass.
			script.m_fOldY = m_list.transform.position.y;

			m_realitems.Add(script);

			// Only the first five rows fetch their pictures now; the rest wait for the scroll
			// path.
			if (m_list.Count <= 5)
			{
				script.RequestImage();
			}
		}

		m_list.ScrollPosition = 0;
	}

	/// <summary>
	/// Friend tab: the same row build runs from m_listPointRankFriend, but guests see the sign-up
	/// panel and my rank is computed locally.
	/// </summary>
	void OnChangeFriendRank()
	{
		if (Hub2Manager.Instance.IsGuest)
		{
			ShowGuestUI(true);
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		// for ui
		m_btnGlobalRank.scriptWithMethodToInvoke = this;
		m_btnGlobalRank.gameObject.layer = (int)Layer.UI3DEffect;
		m_imgGlobalRank.gameObject.layer = (int)Layer.SpecialFace;
		m_textGlobalRank.Color = ShopInfo.colorTabBlue;
		m_btnFriendRank.scriptWithMethodToInvoke = this;
		m_btnFriendRank.gameObject.layer = (int)Layer.SpecialFace;
		m_imgFriendRank.gameObject.layer = (int)Layer.UIName;
		m_textFriendRank.Color = ShopInfo.colorTabWhite;

		// clear
		m_realitems.Clear();

		// count rank
		int iRank = 1;
		// My rank is 1 plus the number of other friends with at least my points, so ties rank
		// above me. With my 300 points and friends at 500, 300 and 100, the result is 3; entries
		// with my hub UID are skipped.
		foreach (FishingPointRankData data in m_res.m_listPointRankFriend)
		{
			if (data.m_nHubUID == UserInfo.HubUID)
			{
				// ignore
				continue;
			}
			if (data.m_nPoint < m_res.m_dataPointRankMe.m_nPoint)
			{
				// ignore
				continue;
			}
			++iRank;
		}

		// my rank
		m_myitem.Set(m_res.m_dataPointRankMe, iRank);
		m_myitem.RequestImage();
		
		// list
		long old_point = 0;
		int rank = 0;

		m_last_load_index = 0;

		m_list.ClearList(true);
		foreach (FishingPointRankData data in m_res.m_listPointRankFriend)
		{
			++m_last_load_index;

			if (old_point != data.m_nPoint)
			{
				old_point = data.m_nPoint;
				rank = m_last_load_index;
			}

			IUIListObject item = m_list.CreateItem(m_prefabItem);
			PopupRankingItem script = item.gameObject.GetComponent<PopupRankingItem>();
			script.Set(data, rank);
			script.m_fOldY = m_list.transform.position.y;

			m_realitems.Add(script);

			if (m_list.Count <= 5)
			{
				script.RequestImage();
			}
		}

		m_list.ScrollPosition = 0;
	}

	/// <summary>
	/// Callback supplied by the opener; it runs when the popup closes, and also when opening fails.
	/// </summary>
	public delegate void DelegateHide();

	public DelegateHide m_delegateHide = delegate() {};
	static DelegateHide bao;


	public bool m_scroll_over = false;
	public float m_scroll_pos = 0f;

	/// <summary>
	/// 1-based position of the row being built, used to give tied entries the same rank.
	/// </summary>
	public int m_last_load_index = 0;

	/// <summary>
	/// Shows the loading indicator and requests rankings for the current user and hub IDs. The
	/// popup opens only if both the ranking request and the user lookup succeed; on either failure
	/// funcHide runs and the database error popup appears.
	/// </summary>
	static public void InstantiateAndShow(DelegateHide funcHide)
	{
		// 로딩 시작
		PluginManager.Instance.ShowLoading();

		SReqPointRanking req = new SReqPointRanking();
		req.user_uid = UserInfo.UserUID;
		req.hub_uid = UserInfo.HubUID;
		PhpManager.Instance.SendSimple(req, delegate(bool success, SResPointRanking res) {

			// 로딩 종료
			PluginManager.Instance.HideLoading();

			// 성공 && user 들 파싱
			if (success == false)
			{
				funcHide();

				PopupCamera.InstantiateErrorResDbFail();
				return;
			}
			
			// fix my user
			res.m_dataPointRankMe.m_strCountry = UserInfo.HubCountry;
			// My entry's country, picture and level all come from local user data, not from the
			// response.
			res.m_dataPointRankMe.m_strPicture = UserInfo.HubPicture;
			res.m_dataPointRankMe.m_iLevel = UserInfo.Data.m_iLevel;
			
			// 월드 유저 정보 패치
			List<long> listHubUID = new List<long>();
			// Entries whose hub user is already cached are filled now; the others are collected so
			// that one Request_users call fetches them, and a player in both lists is collected
			// once per list.
			foreach (FishingPointRankData data in res.m_listPointRankWorld)
			{
				Hub2UserInfo user = Hub2Manager.Instance.GetHub2UserInfo(data.m_nHubUID);
				if (user != null)
				{
					data.m_strHubID = user.display_name;
					data.m_strCountry = user.country;
					data.m_strPicture = user.picture;
				}
				else
				{
					listHubUID.Add(data.m_nHubUID);
				}
			}
			
			// 친구 유저 정보 패치
			foreach (FishingPointRankData data in res.m_listPointRankFriend)
			{
				Hub2UserInfo user = Hub2Manager.Instance.GetHub2UserInfo(data.m_nHubUID);
				if (user != null)
				{
					data.m_strHubID = user.display_name;
					data.m_strCountry = user.country;
					data.m_strPicture = user.picture;
				}
				else
				{
					listHubUID.Add(data.m_nHubUID);
				}
			}
			
			// fix user
			Hub2Manager.Instance.Request_users(listHubUID, delegate(bool success_users, Dictionary<long, Hub2UserInfo> users) {
				
				// 유저 리퀘스트 실패시
				if (success_users == false)
				{
					funcHide();
					
					PopupCamera.InstantiateErrorResDbFail();
					return;
				}
				
				// 월드 유저 정보 패치
				foreach (FishingPointRankData data in res.m_listPointRankWorld)
				{
					// A user missing from the reply keeps the name, country and picture the
					// response had; only a debug error is logged.
					if (users.ContainsKey(data.m_nHubUID) == false)
					{
						if (D.L) Debug.LogError("hub_uid is not exists: " + data.m_nHubUID);
						continue;
					}
					
					Hub2UserInfo user = users[data.m_nHubUID];
					data.m_strHubID = user.display_name;
					data.m_strCountry = user.country;
					data.m_strPicture = user.picture;
				}
				
				// 친구 유저 정보 패치
				foreach (FishingPointRankData data in res.m_listPointRankFriend)
				{
					if (users.ContainsKey(data.m_nHubUID) == false)
					{
						if (D.L) Debug.LogError("PopupRankingCamera: hub_uid is not exists: " + data.m_nHubUID);
						continue;
					}
					
					Hub2UserInfo user = users[data.m_nHubUID];
					data.m_strHubID = user.display_name;
					data.m_strCountry = user.country;
					data.m_strPicture = user.picture;
				}
				
				// 최종 성공시
				OpenPopup(res, funcHide);
				
			});
		});

	}

	static void OpenPopup(SResPointRanking res, DelegateHide funcHide)
	{
		// 이미 띄워져 있는가
		if (m_popup != null)
		{
			// An open popup makes this return without calling funcHide.
			return;
		}
		
		// 리소스 로드
		UnityEngine.Object resPopup = Resources.Load("UI/PopupPanel/PopupRankingCamera");
		GameObject goPopup = Instantiate(resPopup) as GameObject;
		
		// 스크립트 가져오기
		m_popup = goPopup.GetComponent<PopupRankingCamera>();
		
		// 컴포넌트 없으면
		if (null == m_popup)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupRankingCamera) -> GetComponent<PopupRankingCamera>() fail");
			
			// 삭제
			Destroy(goPopup);
			
			funcHide();
			return;
		}

		m_popup.m_res = res;
		// The server gives seconds until reset, so 7200 puts the deadline two hours from now,
		// which UpdateResetTime shows as 2 hours.
		m_popup.m_dateReset = DateTime.Now.AddSeconds(res.m_iLeftResetTime);
		m_popup.m_delegateHide = funcHide;

		m_popup.Show();

		if (D.L) Debug.LogError("left=" + res.m_iLeftResetTime + ", date=" + m_popup.m_dateReset);
	}
}
