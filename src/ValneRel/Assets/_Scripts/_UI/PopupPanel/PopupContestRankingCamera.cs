/*
 * Shows a contest leaderboard popup. The static InstantiateAndShow requests the ranking from the
 * server and fills in display name, country and picture for the local player and for each ranked
 * user, taking them from the Hub2 cache or one batch request. Only then does OpenPopup load the
 * prefab and call Init and Show. Show fades in a dark backdrop, registers with PopupCameraManager,
 * writes the contest header and builds one list row per ranking entry. While the list moves,
 * DelegateListMove deactivates rows outside the view and collects the visible ones, and Update
 * asks those rows for pictures once scrolling stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PopupContestRankingCamera : MonoBehaviour, IPopupCamera
{
    public delegate void DelegateHide();
	public GameObject 	m_prefabItem;
	public UIScrollList m_list;
	public PopupContestRankingItem m_myitem;
    public UIPanel      m_panel;
    public SpriteRoot   m_imgBlack;

	public SResContestRanking m_res;
    
    public FishingContest   m_data;
    public SpriteText   m_textContestTitle;
    public SpriteText   m_textContestDate;
    public SpriteText   m_textContestTime;
    public SpriteText   m_textRequireLevel;

    /// <summary>
    /// Running 1-based position used while SetRankingData builds rows; it is reset to 0 on each
    /// build.
    /// </summary>
    int m_last_load_index = 0;

	/// <summary>
	/// Every created row, kept for the visibility checks and for FinishImage on hide.
	/// </summary>
	List<PopupContestRankingItem> m_realitems = new List<PopupContestRankingItem>();
    /// <summary>
    /// Rows found visible at the last list move whose pictures still have to be requested. The list
    /// is emptied once the requests go out.
    /// </summary>
    List<PopupContestRankingItem> m_showitems = new List<PopupContestRankingItem>();
    
    /// <summary>
    /// Backdrop fade. It stays null until Init runs, which is why Update checks it.
    /// </summary>
    TimeAnimation           m_aniBlack;
    public DelegateHide     m_delegateHide;

    public Camera GetCamera() { return camera; }

    public void OnEscape()
    {
        if(D.L) Debug.Log("OnEscape");
        Hide();
    }

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        if(m_aniBlack != null)
            m_aniBlack.Update();

        // Pictures are requested only while the list is at rest, so rows that only fly past during
        // a scroll start no downloads. RequestImage itself ignores repeat calls.
        if(!m_list.IsScrolling)
        {
            foreach(var x in m_showitems)
                x.RequestImage();
            m_showitems.Clear();
        }
    }

    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        // Backdrop alpha is half the animation value, so it reaches 0.5 when fully shown. The
        // backdrop is sized with SetFullSizeMore at 1.1 and enabled when showing begins, and
        // disabled when hiding ends.
        m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);

        if(ani == TimeAnimation.Ani.BeginShow)
        {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if(ani == TimeAnimation.Ani.EndHide)
        {
            m_imgBlack.gameObject.SetActive(false);
        }
    }
	private void DelegateListMove()
	{
        // Fixed margin added above and below the viewable area, so rows slightly outside it still
        // count as visible.
        const float delafty = 10.52289f;

        // The band is centred on the list's y. For example, a list at y 0 with a viewable height
        // of 100 gives a top of 50 plus the margin and a bottom of -50 minus it.
        float top = m_list.viewableArea.y / 2 + m_list.transform.position.y + delafty;
        float bot = m_list.transform.position.y - m_list.viewableArea.y / 2 - delafty;

		m_showitems.Clear();
		foreach(PopupContestRankingItem item in m_realitems)
		{
			var newy = item.m_tm.position.y;
			var oldy = item.m_fOldY;
			item.m_fOldY = newy;

			// A row is toggled only when its hidden state differs from the previous move, so
			// unchanged rows are left alone.
			var new_hideby = (newy > top || newy < bot);
			var old_hideby = (oldy > top || oldy < bot);

			if(new_hideby != old_hideby)
			{
				if(new_hideby)
				{
                    item.gameObject.SetActive(false);
				}
				else
				{
					item.gameObject.SetActive(true);
				}
			}

			// Every row inside the band is queued, not only newly shown ones; Update drains the
			// queue.
			if(new_hideby == false)
				m_showitems.Add(item);
		}
	}

    /// <summary>
    /// Runs from OpenPopup before Show and again from Unity's Start. Each call rebuilds the fade
    /// and reassigns the move callback.
    /// </summary>
    private void Init()
    {
        m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);

		m_list.m_delegateMove = DelegateListMove;

        UnityUtil.SetButtonScript(this);
    }

    public void Show( string strContestMainTitle, FishingContest data )
    {
        // Expects m_data and m_res to be assigned first, as OpenPopup does, because the date
        // header and SetRankingData read them.
        m_aniBlack.Show(true);

        PopupCameraManager.Push(this, this.GetType().ToString());
        m_panel.BringIn();
        
        System.DateTime dtBegin = ContestInfo.GetContestBeginDate(m_data);
        System.DateTime dtEnd = ContestInfo.GetContestEndDate(m_data);
        
        int[] arrBeginTime = ContestInfo.GetUITime(dtBegin);
        int[] arrEndTime = ContestInfo.GetUITime(dtEnd);

        int nBeginHour = arrBeginTime[0];
        int nBeginMin = arrBeginTime[1];
        int nEndHour = arrEndTime[0];
        int nEndMin = arrEndTime[1];

        string strDay = string.Format("#Day{0}", (int)dtBegin.DayOfWeek);
        // For example, 9:05 to 21:00 shows as 09:05 - 21:00. Here the weekday key is passed
        // through Localization.Get before it is displayed.
        string strTime = string.Format("{0:00}:{1:00} - {2:00}:{3:00}", nBeginHour, nBeginMin, nEndHour, nEndMin);

        m_textContestTitle.LocalizedText = strContestMainTitle;
        m_textContestDate.LocalizedText = Localization.Get(strDay);
        m_textContestTime.LocalizedText = strTime;
        m_textRequireLevel.LocalizedText = string.Format("Lv {0} - Lv {1}", data.m_iLevelMin, data.m_iLevelMax);

        SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPopUp );

        SetRankingData();
    }

	private void SetRankingData()
	{
        // As entries are walked in order, these record where each new score value first appears.
        // For values 50, 50, 40 the recorded position goes 1, 1, 3.
        float old_point = 0;
        int old_count = 0;

		m_last_load_index = 0;
        // The list and the row cache are cleared so repeated calls do not stack rows. The local
        // player's own entry goes in m_myitem, and its pictures are requested right away.
        m_list.ClearList(true);
        m_realitems.Clear();
        
        m_myitem.Set(m_res.m_dataContestRankMe, m_data.m_strRuleID);
        m_myitem.RequestImage();
		foreach(FishingContestRankData x in m_res.m_listContestRank)
		{
            m_last_load_index++;
            if(old_point != x.m_fValue)
            {
                old_point = x.m_fValue;
                old_count = m_last_load_index;
            }

			var i = m_list.CreateItem(m_prefabItem);
			var script = i.gameObject.GetComponent<PopupContestRankingItem>();
			script.Set(x, m_data.m_strRuleID);
			// The previous y is seeded with the list centre, inside the band, so the first
			// DelegateListMove hides rows that are already out of view.
			script.m_fOldY = m_list.transform.position.y;
            m_realitems.Add(script);
		}
        
        // Scroll is reset to position 0 after all rows exist.
        m_list.ScrollPosition = 0;

    }

    public void Hide()
    {
        StartCoroutine( HideAfter() );
    }

    /// <summary>
    /// Pictures and names are cleared and the panel is dismissed at once. The backdrop fade starts
    /// one frame later, and the object is destroyed 0.5 seconds after that.
    /// </summary>
    IEnumerator HideAfter()
    {
        m_myitem.FinishImage();
		foreach(PopupContestRankingItem i in m_realitems)
			i.FinishImage();

        m_panel.Dismiss();
        PopupCameraManager.Pop(this);

        yield return null;

        m_aniBlack.Show(false);

        Destroy( gameObject, 0.5f );
    }

    void OnClose()
    {
        Hide();
    }
    

    public static void InstantiateAndShow(string strContestMainTitle, FishingContest contest, DelegateHide funcHide)
    {
        // The loading indicator stays up until the ranking request answers. On failure or a
        // not-yet result, funcHide runs and a message popup appears instead of the ranking.
        PluginManager.Instance.ShowLoading();

        SReqContestRanking sendData = new SReqContestRanking();
        sendData.contest_id = contest.m_strID;
        sendData.rule_id = contest.m_strRuleID;
        PhpManager.Instance.SendSimple(sendData, (success_contest_ranking, res) => {

            PluginManager.Instance.HideLoading();
            
            if(success_contest_ranking == false)
            {
                funcHide();
                PopupCamera.InstantiateErrorResDbFail();
                return;
            }
            
            if(res.m_bNotYet)
            {
                funcHide();
                PopupCamera.InstantiateSimple("#ContestRankingNotYet");
                return;
            }
            
            // The local player's entry is filled from the logged-in user's own data.
            res.m_dataContestRankMe.m_nHubUID = UserInfo.HubUID;
            res.m_dataContestRankMe.m_strHubID = UserInfo.HubID;
            res.m_dataContestRankMe.m_iLevel = UserInfo.Data.m_iLevel;
            res.m_dataContestRankMe.m_strCountry = UserInfo.HubCountry;
            res.m_dataContestRankMe.m_strPicture = UserInfo.HubPicture;
            
            List<long> list = new List<long>();
            // Users found in the Hub2 cache are filled in directly. The rest are gathered so that
            // one Request_users call fetches them.
            foreach(var x in res.m_listContestRank)
            {
                Hub2UserInfo user = Hub2Manager.Instance.GetHub2UserInfo(x.m_nHubUID);
                
                if(user != null)
                {
                    x.m_strHubID = user.display_name;
                    x.m_strCountry = user.country;
                    x.m_strPicture = user.picture;
                }
                else
                {
                    list.Add(x.m_nHubUID);
                }
            }
            
            // Called even when every user was cached, in which case the list is empty. Entries
            // missing from the response keep what the server sent.
            Hub2Manager.Instance.Request_users(list, (success, users) => {
                
                if(success == false)
                {
                    funcHide();
                    PopupCamera.InstantiateErrorResDbFail();
                    return;
                }
                
                foreach(var x in res.m_listContestRank)
                {
                    if(users.ContainsKey(x.m_nHubUID) == false)
                        continue;
                    
                    Hub2UserInfo user = users[x.m_nHubUID];
                    x.m_strHubID = user.display_name;
                    x.m_strCountry = user.country;
                    x.m_strPicture = user.picture;
                }
                
                // open popup
                OpenPopup(strContestMainTitle, contest, res, funcHide);
            });
        });
    }
    
    /// <summary>
    /// Assigns m_data, m_res and the hide callback before Init and Show run. funcHide is also
    /// called if the prefab lacks this component.
    /// </summary>
    private static void OpenPopup(string strContestMainTitle, FishingContest data, SResContestRanking res, DelegateHide funcHide)
    {
        Object obj = Resources.Load("UI/PopupPanel/PopupContestRankingCamera");
        
        GameObject go = Instantiate(obj) as GameObject;
        
        PopupContestRankingCamera camera = go.GetComponent<PopupContestRankingCamera>();
        if(null == camera)
        {
            if(D.L) Debug.LogError("Resources.Load(PopupContestRankingCamera) -> GetComponent<PopupContestRankingCamera>() fail");
            Destroy(go);
            funcHide();
            return;
        }
        
        camera.m_data = data;
        camera.m_res = res;
        camera.m_delegateHide = funcHide;
        
        camera.Init();
        camera.Show(strContestMainTitle, data);
    }
}
