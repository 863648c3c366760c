/*
 * Drives one row of the friend list: either a "go add friend" entry or a Hub friend with a name,
 * last-login text, profile and country pictures and an energy-send button. Set fills the row from
 * a Hub2Friend, and UpdateUI shows one of three button objects (blue, gray or cyan) based on the
 * last energy-send and login dates. In the gray state, m_bUpdateRemainTime makes Update redraw a
 * countdown every frame until 24 hours after the last send. The row then reverts and tells the
 * owner through m_delChangeEnergyState. Sending energy goes through a confirmation popup and a
 * PhpManager request.
 */
using System;
using UnityEngine;

public class PopupFriendV2Item : MonoBehaviour
{
	public delegate void DelegateGoAddFriend();

	public delegate void DelegateOnDeleteFriend(PopupFriendV2Item info);

	public delegate void DelegateResSendEnergyPacket(PopupFriendV2Item item, bool bSuccess);

	public delegate void DelegateDetailInfo(PopupFriendV2Item info);

	public delegate void DelegateAddFriend();

	public delegate void DelegateChangeEnergyState(bool bEnable);

	[HideInInspector]
	public Transform m_tm;

	public UIButton m_btnSlideArea;

	public SpriteText m_textName;

	public SpriteText m_textLastConnection;

	public SpriteText m_textEnergyOne;

	public SpriteText m_textEnergyThree;

	public SpriteText m_textRemainTime;

	public SpriteRoot m_imgProfileOutline;

	public GameObject m_picCountry;

	public GameObject m_picProfile;

	public GameObject m_objBtnBlue;

	public GameObject m_objBtnCyan;

	public GameObject m_objBtnGray;

	/// <summary>
	/// Stays null for the "go add friend" row, because Set returns before assigning it.
	/// </summary>
	private Hub2Friend m_data1;

	private int m_iIdx;

	private bool m_bRequestPic;

	private bool m_bAddFriendType;

	/// <summary>
	/// True while a countdown to m_nextDate runs. UpdateUI sets it, GetRemainTime clears it when
	/// the time is up, and while set it blocks SendEnergyPacket.
	/// </summary>
	private bool m_bUpdateRemainTime;

	private DateTime m_nextDate;

	public PopupFriendV2Item.DelegateGoAddFriend m_delGoAddFriend;

	public PopupFriendV2Item.DelegateDetailInfo m_delDetailInfo;

	public PopupFriendV2Item.DelegateAddFriend m_delAddFriend;

	public PopupFriendV2Item.DelegateChangeEnergyState m_delChangeEnergyState;

	[HideInInspector]
	public float m_fOldY = -9999f;

	private GameObject m_objInviteQuestMark;

	private bool m_bInviteQuestMark;

	private void Awake()
	{
		this.m_tm = base.transform;
		// The flag stays hidden until RequestImage receives a flag texture.
		if (this.m_picCountry != null)
		{
			this.m_picCountry.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		UnityUtil.SetButtonScript(this);
		this.m_textEnergyOne.gameObject.SetActive(true);
		this.m_textEnergyThree.gameObject.SetActive(true);
		this.m_textRemainTime.gameObject.SetActive(true);
	}

	private void Update()
	{
		if (this.m_bUpdateRemainTime)
		{
			this.UpdateRemainTime();
		}
	}

	public Hub2Friend GetData()
	{
		return this.m_data1;
	}

	public void SetIndex(int iNewIdx)
	{
		this.m_iIdx = iNewIdx;
	}

	public int GetIndex()
	{
		return this.m_iIdx;
	}

	public void ResetUI()
	{
		if (this.m_bAddFriendType)
		{
			return;
		}
		this.UpdateUI();
	}

	/// <summary>
	/// True only for a friend row whose countdown is not running.
	/// </summary>
	public bool GetSendEnergyState()
	{
		return !(this.m_data1 == null) && !this.m_bUpdateRemainTime;
	}

	private void UpdateRemainTime()
	{
		this.m_textRemainTime.Text = this.GetRemainTime();
	}

	/// <summary>
	/// Formats the time left as hours and minutes while at least an hour remains, otherwise as
	/// minutes and seconds: 1 h 05 m 30 s gives "01:05" and 4 m 09 s gives "04:09". The day part is
	/// dropped.
	/// </summary>
	private string GetRemainTime()
	{
		DateTime now = DateTime.Now;
		TimeSpan timeSpan = this.m_nextDate - now;
		string str = string.Format("{0:00}", timeSpan.Hours);
		string str2 = string.Format("{0:00}", timeSpan.Minutes);
		string str3 = string.Format("{0:00}", timeSpan.Seconds);
		string text = string.Empty;
		if (timeSpan.Hours > 0)
		{
			text = text + str + ":" + str2;
		}
		else
		{
			text = text + str2 + ":" + str3;
		}
		// The owner is told only while the flag is still set, so the call happens once. UpdateUI
		// redraws the button before the flag is cleared, and clearing it stops Update's redraws.
		if (timeSpan.TotalSeconds < 0.0)
		{
			if (this.m_bUpdateRemainTime && this.m_delChangeEnergyState != null)
			{
				this.m_delChangeEnergyState(true);
			}
			this.UpdateUI();
			this.m_bUpdateRemainTime = false;
		}
		return text;
	}

	/// <summary>
	/// Days are capped at 20 and shown as, for example, "2d" for 2 days 5 hours or "20d" for 45
	/// days. Within a day, whole hours show as "3h", exactly 0 h 0 m gives "1", and minutes alone
	/// give "1h". A login date a full day or more in the future gives "No Data".
	/// </summary>
	private string GetLastLoginTime()
	{
		if (this.m_data1 == null)
		{
			if (D.L)
			{
				Debug.LogError("m_data null");
			}
			return string.Empty;
		}
		DateTime date_login = this.m_data1.date_login;
		TimeSpan timeSpan = DateTime.Now - date_login;
		string text = string.Empty;
		int num = timeSpan.Days;
		int hours = timeSpan.Hours;
		int minutes = timeSpan.Minutes;
		if (num > 20)
		{
			num = 20;
		}
		if (num > 0)
		{
			text = text + num + "d";
		}
		else if (num == 0)
		{
			if (hours == 0 && minutes == 0)
			{
				text = "1";
			}
			else if (hours > 0)
			{
				text = text + hours + "h";
			}
			else
			{
				text += "1h";
			}
		}
		else
		{
			text = "No Data";
		}
		return text;
	}

	/// <summary>
	/// At least a full day since the last send gives cyan when the last login was over 6 days ago,
	/// else blue. Within a day either way, since TimeSpan.Days truncates toward zero, the row is
	/// gray with a countdown if the send date plus one day is still ahead, else blue. A send date a
	/// day or more in the future gives blue. This method never clears m_bUpdateRemainTime.
	/// </summary>
	public void UpdateUI()
	{
		if (this.m_data1 == null)
		{
			if (D.L)
			{
				Debug.LogError("m_data null in UpdateUI");
			}
			return;
		}
		DateTime date_energysend = this.m_data1.date_energysend;
		DateTime date_login = this.m_data1.date_login;
		DateTime now = DateTime.Now;
		TimeSpan timeSpan = now - date_energysend;
		TimeSpan timeSpan2 = now - date_login;
		if (timeSpan.Days > 0)
		{
			if (timeSpan2.Days > 6)
			{
				this.m_objBtnBlue.SetActive(false);
				this.m_objBtnGray.SetActive(false);
				this.m_objBtnCyan.SetActive(true);
			}
			else
			{
				this.m_objBtnBlue.SetActive(true);
				this.m_objBtnGray.SetActive(false);
				this.m_objBtnCyan.SetActive(false);
			}
		}
		else if (timeSpan.Days == 0)
		{
			// For example, a send 3 hours ago gives Days 0 and a next time 21 hours ahead, so the
			// button is gray with a countdown.
			this.m_nextDate = Convert.ToDateTime(this.m_data1.date_energysend).AddDays(1.0);
			if (this.m_nextDate > DateTime.Now)
			{
				this.m_bUpdateRemainTime = true;
				this.m_objBtnBlue.SetActive(false);
				this.m_objBtnGray.SetActive(true);
				this.m_objBtnCyan.SetActive(false);
			}
			else
			{
				this.m_objBtnBlue.SetActive(true);
				this.m_objBtnGray.SetActive(false);
				this.m_objBtnCyan.SetActive(false);
			}
		}
		else
		{
			this.m_objBtnBlue.SetActive(true);
			this.m_objBtnGray.SetActive(false);
			this.m_objBtnCyan.SetActive(false);
		}
	}

	public void SetInviteQuest(bool bInviteQuestMark)
	{
		this.m_bInviteQuestMark = bInviteQuestMark;
	}

	/// <summary>
	/// The "go add friend" row only gets its label and quest mark, and it returns before m_data1 is
	/// set. A friend row takes its name from hub_id with unsupported characters removed, and its
	/// last-login text from GetLastLoginTime inserted into "#Min_0019".
	/// </summary>
	public void Set(int iIdx, Hub2Friend data, bool bAddFriendType)
	{
		this.m_iIdx = iIdx;
		this.m_bAddFriendType = bAddFriendType;
		UnityUtil.SetLayerRecursively(this, 8);
		if (this.m_bAddFriendType)
		{
			this.m_textName.LocalizedText = "#GoAddFriend";
			this.UpdateQuestMark();
			return;
		}
		UnityUtil.SetRenderCamera(this);
		this.m_data1 = data;
		this.m_textName.removeUnsupportedCharacters = true;
		this.m_textName.LocalizedText = this.m_data1.hub_id;
		if (this.m_textLastConnection == null && D.L)
		{
			Debug.LogError("m_textLastConnection null");
		}
		this.m_textLastConnection.LocalizedText = Localization.Get("#Min_0019", new object[]
		{
			this.GetLastLoginTime()
		});
		this.UpdateUI();
		this.UpdateQuestMark();
	}

	/// <summary>
	/// The mark appears only on the "go add friend" row, and only if SetInviteQuest(true) was
	/// called earlier; any previous mark is destroyed first.
	/// </summary>
	public void UpdateQuestMark()
	{
		if (this.m_objInviteQuestMark != null)
		{
			UnityEngine.Object.DestroyImmediate(this.m_objInviteQuestMark);
		}
		if (this.m_bInviteQuestMark && this.m_bAddFriendType)
		{
			this.m_objInviteQuestMark = UnityUtil.LoadQuestMark(this.m_tm, new Vector3(0f, 8.8f, -1f));
		}
	}

	/// <summary>
	/// A row with an empty hub_id gets its country flag moved to layer 14 and makes no requests.
	/// Otherwise the profile and the flag are requested by hub_uid, and each callback checks this
	/// == null, which Unity's overloaded == makes true once the row is destroyed.
	/// </summary>
	public void RequestImage()
	{
		if (this.m_data1 == null)
		{
			return;
		}
		if (this.m_bAddFriendType)
		{
			return;
		}
		if (this.m_bRequestPic)
		{
			return;
		}
		if (this.m_data1.hub_id.Length <= 0)
		{
			UnityUtil.SetLayerRecursively(this.m_picCountry, 14);
			return;
		}
		PictureManager.Instance.RequestProfile(this.m_data1.hub_uid, delegate(Texture tex)
		{
			if (tex == null)
			{
				return;
			}
			if (this == null)
			{
				return;
			}
			this.m_picProfile.renderer.material.SetTexture("_MainTex", tex);
		});
		PictureManager.Instance.RequestCountryFlag(this.m_data1.hub_uid, delegate(Texture tex)
		{
			if (tex == null)
			{
				return;
			}
			if (this == null)
			{
				return;
			}
			if (this.m_picCountry == null)
			{
				return;
			}
			// The flag is shown and moved to the row's local origin only when its texture arrives.
			this.m_picCountry.gameObject.SetActive(true);
			this.m_picCountry.transform.localPosition = Vector3.zero;
			this.m_picCountry.renderer.material.SetTexture("_MainTex", tex);
		});
	}

	/// <summary>
	/// Moves the two energy labels and the countdown text to layer 14, skipping any that are not
	/// assigned.
	/// </summary>
	public void HideOutlineText()
	{
		if (this.m_textEnergyOne != null)
		{
			UnityUtil.SetLayerRecursively(this.m_textEnergyOne, 14);
		}
		if (this.m_textEnergyThree != null)
		{
			UnityUtil.SetLayerRecursively(this.m_textEnergyThree, 14);
		}
		if (this.m_textRemainTime != null)
		{
			UnityUtil.SetLayerRecursively(this.m_textRemainTime, 14);
		}
	}

	public void DestroyImage()
	{
		if (this.m_objInviteQuestMark != null)
		{
			UnityEngine.Object.DestroyImmediate(this.m_objInviteQuestMark);
		}
		if (this.m_picProfile != null)
		{
			this.m_picProfile.gameObject.layer = 14;
		}
		if (this.m_picCountry != null)
		{
			this.m_picCountry.gameObject.layer = 14;
		}
	}

	private void OnGoAddFriend()
	{
		if (this.m_delGoAddFriend != null)
		{
			this.m_delGoAddFriend();
		}
	}

	private void OnDetailInfo()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)
		{
			Debug.Log("OnDetailInfo in item");
		}
		if (this.m_delDetailInfo != null)
		{
			if (D.L)
			{
				Debug.Log("OnDetailInfo in item2");
			}
			this.m_delDetailInfo(this);
		}
	}

	/// <summary>
	/// Refuses when the shared send counter on PopupFriendV3Camera has reached 30. Otherwise it
	/// locks input for half a second and asks for confirmation; on yes it sends with a callback
	/// that ignores the result.
	/// </summary>
	private void OnSendEnergy()
	{
		if (PopupFriendV3Camera.Instance.SendEnergyCount >= 30)
		{
			PopupCamera.InstantiateSimple("#Error_SendEnergyMax");
			return;
		}
		PluginManager.LockInputTimer(0.5f);
		if (D.L)
		{
			Debug.Log("OnSendEnergy");
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupCamera popupCamera = PopupCamera.Instantiate();
		popupCamera.m_textTitle.LocalizedText = "#SendEnergyTitle";
		string text = Localization.Get("#SendEnergyPopupDesc2", new object[]
		{
			this.m_data1.hub_id
		});
		popupCamera.m_textContents.LocalizedText = text;
		popupCamera.m_buttonYes.LocalizedText = "#Send";
		popupCamera.m_delegateHide = delegate(PopupCamera a)
		{
		};
		popupCamera.m_delegateCommand = delegate(PopupCamera p, bool yes)
		{
			p.Hide();
			if (yes)
			{
				this.SendEnergyPacket(delegate(PopupFriendV2Item item, bool bSuccess)
				{
				});
			}
		};
		popupCamera.Show();
	}

	/// <summary>
	/// While the countdown runs, it reports failure at once without a request. On success the
	/// callback receives true, the button is redrawn from m_data1 and m_delChangeEnergyState(false)
	/// is called; on failure only the callback hears false.
	/// </summary>
	public void SendEnergyPacket(PopupFriendV2Item.DelegateResSendEnergyPacket delResPacket)
	{
		if (D.L)
		{
			Debug.Log("SendEnergyPacket");
		}
		if (this.m_bUpdateRemainTime)
		{
			delResPacket(this, false);
			return;
		}
		FishingReqSendEnergy fishingReqSendEnergy = new FishingReqSendEnergy();
		fishingReqSendEnergy.m_strFriendHubUIDS = this.m_data1.hub_uid.ToString();
		PhpManager.Instance.SendRequest(fishingReqSendEnergy, delegate(FishingResSendEnergy res)
		{
			if (!res.IsReturnFail)
			{
				if (D.L)
				{
					Debug.LogWarning("Success send energy");
				}
				delResPacket(this, true);
				this.UpdateUI();
				if (this.m_delChangeEnergyState != null)
				{
					this.m_delChangeEnergyState(false);
				}
			}
			else
			{
				delResPacket(this, false);
			}
		});
	}
}
