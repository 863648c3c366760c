/*
 * Drives one row of a friend list: it shows the friend's name, how long ago they last logged in,
 * their profile picture and country flag, and the state of the energy-send button. Set binds an
 * index and a Hub2Friend record, or switches the row to "add friend" mode, which skips all friend
 * data. UpdateUI then shows one of three button objects, chosen from the time since the last
 * energy send and the time since the last login. While the gray button is showing, Update
 * refreshes a countdown every frame until the next send is allowed, then re-enables the row and
 * notifies m_delChangeEnergyState. OnSendEnergy asks for confirmation in a popup, and
 * SendEnergyPacket sends the request to the server.
 */
using System;
using UnityEngine;

public class PopupFriendV3Item : MonoBehaviour {
	[HideInInspector]
	public Transform	m_tm;
	public UIButton		m_btnSlideArea;
	public SpriteText	m_textName;
	public SpriteText	m_textLastConnection;
	public SpriteText	m_textEnergyOne;
	public SpriteText	m_textEnergyThree;
	public SpriteText	m_textRemainTime;
	public SpriteRoot   m_imgProfileOutline;
	public GameObject	m_picCountry;
	public GameObject	m_picProfile;

	public GameObject	m_objBtnBlue;
	public GameObject	m_objBtnCyan;
	public GameObject	m_objBtnGray;
	
	Hub2Friend			m_data1;
	int					m_iIdx;
	bool				m_bRequestPic;
	bool				m_bAddFriendType;
	bool				m_bUpdateRemainTime;
	/// <summary>
	/// Next moment an energy send is allowed, set by UpdateUI to one day after date_energysend and
	/// read by GetRemainTime on every frame while the countdown runs.
	/// </summary>
	DateTime			m_nextDate;

	[HideInInspector]
	public float		m_fOldY	= -9999;


	public delegate void DelegateGoAddFriend();
	public delegate void DelegateOnDeleteFriend(PopupFriendV3Item info);
	public delegate void DelegateDetailInfo(PopupFriendV3Item info);
	public delegate void DelegateAddFriend();
	public delegate void DelegateChangeEnergyState(bool bEnable);
	public delegate void DelegateResSendEnergyPacket(PopupFriendV3Item item, bool bSuccess);

	public DelegateGoAddFriend		m_delGoAddFriend	= null;
	public DelegateDetailInfo		m_delDetailInfo		= null;
	public DelegateAddFriend		m_delAddFriend		= null;
	public DelegateChangeEnergyState m_delChangeEnergyState = null;
	GameObject			m_objInviteQuestMark;
	bool				m_bInviteQuestMark;

	void Awake() {
		m_tm	= transform;
		if (m_picCountry != null) {
			m_picCountry.gameObject.SetActive(false);
		}
	}
	void Start() {
		UnityUtil.SetButtonScript(this);
		m_textEnergyOne.gameObject.SetActive(true);
		m_textEnergyThree.gameObject.SetActive(true);
		m_textRemainTime.gameObject.SetActive(true);
	}

	void Update() {
		if (m_bUpdateRemainTime) {
			UpdateRemainTime();
		}
	}

	public Hub2Friend GetData() {
		return m_data1;
	}
	public void SetIndex(int iNewIdx) {
		m_iIdx	= iNewIdx;
	}
	public int GetIndex() {
		return m_iIdx;
	}

	public void ResetUI() {
		// Add-friend rows keep no friend data of their own, so their buttons are never
		// re-evaluated here.
		if (m_bAddFriendType) {
			return;
		}

		UpdateUI();
	}

	/// <summary>
	/// True when data is bound and no cooldown countdown is running, meaning energy can be sent
	/// right now.
	/// </summary>
	public bool GetSendEnergyState() {
		if (m_data1 == null) return false;

		return !m_bUpdateRemainTime;
	}

	void UpdateRemainTime()
	{
		m_textRemainTime.Text = GetRemainTime();
	}
	string GetRemainTime()
	{
		DateTime now = System.DateTime.Now;
		TimeSpan ts = m_nextDate - now;

		// Only the hour, minute and second parts are formatted, and UpdateUI caps the wait at one
		// day: 1h 5m 30s left shows "01:05", while 4m 9s left shows "04:09".
		string sTime = String.Format("{0:00}", ts.Hours);
		string sMin = String.Format("{0:00}", ts.Minutes);
		string sSec = String.Format("{0:00}", ts.Seconds);

		string remainTime = string.Empty;

		if (ts.Hours > 0)
		{
			remainTime += sTime + ":" + sMin;
		}
		else
		{
			remainTime += sMin + ":" + sSec;
		}

		// Once the deadline passes, the flag check makes the enable notification fire only once,
		// and UpdateUI both redraws the buttons and clears the flag, which stops Update calling
		// back in.
		if (ts.TotalSeconds < 0)
		{
			if (m_bUpdateRemainTime)
			{
				if (m_delChangeEnergyState != null) m_delChangeEnergyState(true);	//버튼 활성화 시킴
			}
			UpdateUI();
			m_bUpdateRemainTime = false;
		}

		return remainTime;
	}

	string GetLastLoginTime()
	{
		if (m_data1 == null)
		{
			if (D.L) Debug.LogError("m_data null");
			return string.Empty;
		}

		DateTime prevDate = m_data1.date_login;
		DateTime now = System.DateTime.Now;
		TimeSpan elapsedTime = now - prevDate;

		string strTime = string.Empty;
		int iDays = elapsedTime.Days;
		int iHours = elapsedTime.Hours;
		int iMin = elapsedTime.Minutes;
		// Days above 20 show as "20d". A login 3h 40m ago shows "3h", one under an hour shows
		// "1h", and one under a minute shows "1". A whole day or more in the future gives "No
		// Data".
		if (iDays > 20)
		{
			iDays = 20;
		}
		if (iDays > 0)
		{
			strTime = strTime + iDays + "d";
		}
		else if (iDays == 0)
		{
			if (iHours == 0 && iMin == 0)
			{
				strTime = "1";
			}
			else if (iHours > 0)
			{
				strTime = strTime + iHours + "h";
			}
			else
			{
				strTime += "1h";
			}
		}
		else
		{
			strTime = "No Data";
		}

		return strTime;
	}

	public void UpdateUI()
	{
		if (m_data1 == null)
		{
			if (D.L) Debug.LogError("m_data null in UpdateUI");
			return;
		}

		DateTime prevDate = m_data1.date_energysend;
		DateTime prevLastLoginDate = m_data1.date_login;
		DateTime now = DateTime.Now;
		TimeSpan elapsedTime = now - prevDate;
		TimeSpan elapsedLastLoginTime = now - prevLastLoginDate;
		// Cleared first, so only the still-cooling branch below turns the countdown back on.
		m_bUpdateRemainTime = false;

		//하루 지났음
		if (elapsedTime.Days > 0)
		{
			//일주일 지났으면 하늘색으로 바꿔서 다시 보내게 유도한다
			if (elapsedLastLoginTime.Days > 6)
			{
				// A full day has passed since the last send: if the friend has also not logged in
				// for 7 or more days the cyan button shows, otherwise the blue one.
				m_objBtnBlue.SetActive(false);
				m_objBtnGray.SetActive(false);
				m_objBtnCyan.SetActive(true);
			}
			else
			{
				m_objBtnBlue.SetActive(true);
				m_objBtnGray.SetActive(false);
				m_objBtnCyan.SetActive(false);
			}
		}
		//아직 하루가 지나지 않았음, 시간 체크 필요
		else if (elapsedTime.Days == 0)
		{
			// Cooldown is 24 hours from the last send. The else branches below show blue when that
			// deadline has already passed or when the send date lies in the future.
			m_nextDate = Convert.ToDateTime(m_data1.date_energysend).AddDays(1);

			if (m_nextDate > DateTime.Now)
			{
				m_bUpdateRemainTime = true;
				m_objBtnBlue.SetActive(false);
				m_objBtnGray.SetActive(true);
				m_objBtnCyan.SetActive(false);
			}
			else
			{
				m_objBtnBlue.SetActive(true);
				m_objBtnGray.SetActive(false);
				m_objBtnCyan.SetActive(false);
			}
		}
		else
		{
			m_objBtnBlue.SetActive(true);
			m_objBtnGray.SetActive(false);
			m_objBtnCyan.SetActive(false);
		}
	}

	public void SetInviteQuest(bool bInviteQuestMark) {
		m_bInviteQuestMark	= bInviteQuestMark;
	}
	public void Set(int iIdx, Hub2Friend data, bool bAddFriendType) {
		m_iIdx				= iIdx;
		m_bAddFriendType	= bAddFriendType;

		UnityUtil.SetLayerRecursively(this, 8);

		// Add-friend mode returns before m_data1 is assigned, so the row keeps whatever data was
		// bound earlier, or null.
		if (m_bAddFriendType) {
			m_textName.LocalizedText = "#GoAddFriend";

			UpdateQuestMark();
			return;
		}

		UnityUtil.SetRenderCamera(this);

		m_data1					= data;

		m_textName.removeUnsupportedCharacters = true;
		m_textName.LocalizedText = m_data1.hub_id;
		if (m_textLastConnection == null) {
			if (D.L) Debug.LogError("m_textLastConnection null");
		}
		// Last-login text is computed only here and is not refreshed by Update.
		m_textLastConnection.LocalizedText = Localization.Get("#Min_0019", GetLastLoginTime());

		UpdateUI();
		UpdateQuestMark();
	}

	public void UpdateQuestMark() {
		// The old mark is destroyed first so repeated calls don't stack marks. A new one appears
		// only on add-friend rows, so SetInviteQuest must be called before Set or UpdateQuestMark
		// to take effect.
		if (m_objInviteQuestMark != null) {
			DestroyImmediate(m_objInviteQuestMark);
		}
		if (m_bInviteQuestMark && m_bAddFriendType) {
			m_objInviteQuestMark	= UnityUtil.LoadQuestMark(m_tm, new Vector3(0, 8.8f, -1));
		}
	}

	public void RequestImage() {
		if (m_data1 == null) {
			return;
		}

		if (m_bAddFriendType) {
			return;
		}

		if (m_bRequestPic) {
			return;
		}

		// An empty hub_id moves the flag object to layer 14 and skips both picture requests.
		if (m_data1.hub_id.Length <= 0) {
			UnityUtil.SetLayerRecursively(m_picCountry, 14);
			return;
		}

		PictureManager.Instance.RequestProfile(
			m_data1.hub_uid,
			delegate(Texture tex) {
				if (tex == null) {
					return;
				}
				// The callback may arrive after the row is destroyed; Unity's overloaded == makes
				// a destroyed component compare equal to null, so no texture is written to a dead
				// object.
				if (this == null) {
					return;
				}
				m_picProfile.renderer.material.SetTexture("_MainTex", tex);
			});

		PictureManager.Instance.RequestCountryFlag(
			m_data1.hub_uid,
			delegate(Texture tex) {
				if (tex == null) {
					return;
				}
				if (this == null) {
					return;
				}
				if (m_picCountry == null) {
					return;
				}
				m_picCountry.gameObject.SetActive(true);
				m_picCountry.transform.localPosition = Vector3.zero;
				m_picCountry.renderer.material.SetTexture("_MainTex", tex);
			});
	}

	/// <summary>
	/// Moves the energy and timer labels to layer 14, the same layer DestroyImage gives to the
	/// pictures.
	/// </summary>
	public void HideOutlineText() {
		if (m_textEnergyOne != null) {
			UnityUtil.SetLayerRecursively(m_textEnergyOne, 14);
		}

		if (m_textEnergyThree != null) {
			UnityUtil.SetLayerRecursively(m_textEnergyThree, 14);
		}

		if (m_textRemainTime != null)
			UnityUtil.SetLayerRecursively(m_textRemainTime, 14);
	}

	public void DestroyImage() {
		if (m_objInviteQuestMark != null) {
			DestroyImmediate(m_objInviteQuestMark);
		}

		if (m_picProfile != null)
			m_picProfile.gameObject.layer = 14;

		if (m_picCountry != null)
			m_picCountry.gameObject.layer = 14;
	}

	void OnGoAddFriend() {
		if (m_delGoAddFriend != null) {
			m_delGoAddFriend();
		}
	}
	void OnDetailInfo() {
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L) Debug.Log("OnDetailInfo in item");
		if (m_delDetailInfo != null) {
			if (D.L) Debug.Log("OnDetailInfo in item2");
			m_delDetailInfo(this);
		}
	}

	void OnSendEnergy()
	{
		// Refused once the shared SendEnergyCount reaches 30, before any input lock or popup.
		if (PopupFriendV3Camera.Instance.SendEnergyCount >= 30)
		{
			PopupCamera.InstantiateSimple("#Error_SendEnergyMax");
			return;
		}

		PluginManager.LockInputTimer(0.5f);

		if (D.L) Debug.Log("OnSendEnergy");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		PopupCamera popup = PopupCamera.Instantiate();

		popup.m_textTitle.LocalizedText = "#SendEnergyTitle";

		string content = Localization.Get("#SendEnergyPopupDesc2", m_data1.hub_id);
		popup.m_textContents.LocalizedText = content;
		popup.m_buttonYes.LocalizedText = "#Send";

		popup.m_delegateHide = (PopupCamera a) => {
		};

		// Only a Yes answer sends. The result callback given here is empty, so the row's redraw
		// after success comes from SendEnergyPacket itself.
		popup.m_delegateCommand = (PopupCamera p, bool yes) => {
			p.Hide();

			if (yes)
			{
				SendEnergyPacket((PopupFriendV3Item item, bool bSuccess) => {
				});
			}
		};

		popup.Show();
	}

	public void SendEnergyPacket(DelegateResSendEnergyPacket delResPacket)
	{
		if (D.L) Debug.Log("SendEnergyPacket");

		// During the cooldown no request is made, and the caller gets failure at once.
		if (m_bUpdateRemainTime)
		{
			delResPacket(this, false);
			return;
		}

		FishingReqSendEnergy req = new FishingReqSendEnergy();
		req.m_strFriendHubUIDS = m_data1.hub_uid.ToString();

		PhpManager.Instance.SendRequest(req, (FishingResSendEnergy res) =>
		{
			if (!res.IsReturnFail)
			{
				if (D.L) Debug.LogWarning("Success send energy");

				// FishingResSendEnergy
				// 리턴 값 없음
				delResPacket(this, true);

				//다시 렌더링
				UpdateUI();

				// UpdateUI re-reads m_data1.date_energysend, which this method does not change.
				// The listener is then told to disable with false.
				if (m_delChangeEnergyState != null) m_delChangeEnergyState(false);
			}
			else
			{
				delResPacket(this, false);
			}
		});
	}
}
