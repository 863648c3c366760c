/*
 * Drives one row of the friend-invite list. The row is either a plain "more friends" entry or a
 * Hub or Facebook friend with an invite button, a remaining-time button and a selection check. Set
 * fills the row from a FishingInvitationData and takes the friend type from its platform field.
 * ChangeUIState and UpdateInviteState then choose between the invite and remaining-time buttons
 * from the data's send flag. An invite, from a tap (OnInviteFriend) or a batch (InvitationAll),
 * first goes to Hub2Manager; only on success does ProcessInvitationComplete mark the data as sent
 * and record the invite with the game server through PhpManager.
 */
using System;
using UnityEngine;

public class PopupFriendV2InviteItem : MonoBehaviour
{
	/// <summary>
	/// Set chooses the type from the data's platform field, and it decides which uid GetUID
	/// returns, which profile picture is requested and which invite request and service code are
	/// used.
	/// </summary>
	private enum FriendType
	{
		HUB,
		FACEBOOK
	}

	public delegate void DelegateSelectItem(PopupFriendV2InviteItem info, bool bSelect);

	public delegate void DelegateOnAddFriend(PopupFriendV2InviteItem info);

	public delegate void DelegateRequestImage(Texture tex);

	public delegate void DelegateOnMoreFriends();

	public delegate void DelegateInviteAfter(PopupFriendV2InviteItem info);

	[HideInInspector]
	public Transform m_tm;

	public TextMesh m_textName;

	public SpriteText m_textRemainTime;

	public SpriteRoot m_imgProfileOutline;

	public GameObject m_picProfile;

	public GameObject m_objBtnInvite;

	public GameObject m_objBtnRemainTime;

	public GameObject m_objCheck;

	public GameObject m_objFBIcon;

	public GameObject m_objHubIcon;

	public UIButton m_btnCheck;

	public UIButton m_btnInvite;

	/// <summary>
	/// Stays null for the "more friends" row, because Set returns before assigning it.
	/// </summary>
	private FishingInvitationData m_data;

	private int m_iIdx;

	private bool m_bMoreFriendsType;

	/// <summary>
	/// Becomes true only inside the picture callback, so RequestImage skips later calls once a
	/// reply has come back, even an empty one.
	/// </summary>
	private bool m_bRequestPic;

	private bool m_bSelect;

	/// <summary>
	/// Copy of m_data.send taken in UpdateInviteState; while true, selection is forced off and
	/// SendInvitePacket sends nothing.
	/// </summary>
	private bool m_isAlreadyInvitation;

	private bool m_bInviteQuestMark;

	private FriendUIState m_eUIState;

	private PopupFriendV2InviteItem.FriendType m_eFriendType;

	private Texture m_texEmpty;

	private GameObject m_objQuestMark;

	private DateTime m_nextInvitationTime;

	public PopupFriendV2InviteItem.DelegateOnMoreFriends m_delOnMoreFriends;

	public PopupFriendV2InviteItem.DelegateInviteAfter m_delInviteAfter;

	public PopupFriendV2InviteItem.DelegateOnAddFriend m_delOnAcceptFriend;

	public PopupFriendV2InviteItem.DelegateSelectItem m_delSelectItem;

	[HideInInspector]
	public float m_fOldY = -9999f;

	private void Awake()
	{
		this.m_tm = base.transform;
	}

	private void Start()
	{
		UnityEngine.Object @object = Resources.Load("Texture/EmptyFace");
		this.m_texEmpty = (UnityEngine.Object.Instantiate(@object) as Texture);
		if (null == this.m_texEmpty && D.L)
		{
			Debug.LogError("m_texEmpty == null");
		}
		UnityUtil.SetButtonScript(this);
	}

	public void SetIndex(int iNewIdx)
	{
		this.m_iIdx = iNewIdx;
	}

	public int GetIndex()
	{
		return this.m_iIdx;
	}

	public FishingInvitationData GetData()
	{
		return this.m_data;
	}

	public bool IsFacebookUser()
	{
		return this.m_eFriendType == PopupFriendV2InviteItem.FriendType.FACEBOOK;
	}

	/// <summary>
	/// Returns the uid that matches the friend type as a string, or null when no data has been set,
	/// as on the "more friends" row.
	/// </summary>
	public string GetUID()
	{
		if (this.m_data == null)
		{
			return null;
		}
		if (this.m_eFriendType == PopupFriendV2InviteItem.FriendType.FACEBOOK)
		{
			return this.m_data.fb_uid.ToString();
		}
		return this.m_data.hub_uid.ToString();
	}

	/// <summary>
	/// The "more friends" label is shown in full. A friend name longer than 12 characters is cut to
	/// its first 13 characters and given "...", so a 20-character name shows as 13 characters plus
	/// "...".
	/// </summary>
	private void SetFriendName(string strName)
	{
		string text = strName;
		if (this.m_bMoreFriendsType)
		{
			this.m_textName.text = text;
		}
		else
		{
			int num = 13;
			if (strName.Length > num - 1)
			{
				text = string.Format("{0}...", strName.Substring(0, num));
			}
			this.m_textName.text = text;
		}
	}

	private void InitCheckUI()
	{
		if (this.m_objCheck == null)
		{
			return;
		}
		this.m_bSelect = false;
		this.m_objCheck.SetActive(this.m_bSelect);
	}

	public void SetInviteQuest(bool bInviteQuestMark)
	{
		this.m_bInviteQuestMark = bInviteQuestMark;
	}

	/// <summary>
	/// The "more friends" row only gets its label and returns early, so its check state, button
	/// texts and quest mark are not set up here. For a friend, platform "f" means Facebook and
	/// anything else means Hub; the matching platform icon goes to layer 13 and the other to 14,
	/// and the shown name comes from name or hub_id.
	/// </summary>
	public void Set(int iIdx, FishingInvitationData data, bool bMoreFriendsType)
	{
		this.m_iIdx = iIdx;
		this.m_bMoreFriendsType = bMoreFriendsType;
		UnityUtil.SetLayerRecursively(this, 8);
		if (this.m_bMoreFriendsType)
		{
			if (PluginCommonSetting.IsSamsung)
			{
				this.SetFriendName(Localization.Get("#OtherFriends", new object[0]));
			}
			else
			{
				this.SetFriendName(Localization.Get("#OtherHubFacebookFriends", new object[0]));
			}
			return;
		}
		this.m_eFriendType = PopupFriendV2InviteItem.FriendType.HUB;
		this.m_data = data;
		if (this.m_data.platform == "f")
		{
			this.m_eFriendType = PopupFriendV2InviteItem.FriendType.FACEBOOK;
			UnityUtil.SetLayerRecursively(this.m_objFBIcon, 13);
			UnityUtil.SetLayerRecursively(this.m_objHubIcon, 14);
			this.SetFriendName(Localization.Get(this.m_data.name, new object[0]));
		}
		else
		{
			this.m_eFriendType = PopupFriendV2InviteItem.FriendType.HUB;
			UnityUtil.SetLayerRecursively(this.m_objFBIcon, 14);
			UnityUtil.SetLayerRecursively(this.m_objHubIcon, 13);
			this.SetFriendName(Localization.Get(this.m_data.hub_id, new object[0]));
		}
		this.InitCheckUI();
		this.SetDefaultText();
		// Uses the flag from SetInviteQuest, so that must be called before Set for this row to get
		// the right mark.
		this.UpdateQuestMark();
	}

	public void UpdateData(FishingInvitationData data)
	{
		this.m_data = data;
	}

	/// <summary>
	/// Destroys any earlier mark before creating a new one, so repeated calls leave at most one
	/// mark under this row.
	/// </summary>
	public void UpdateQuestMark()
	{
		if (this.m_objQuestMark != null)
		{
			UnityEngine.Object.DestroyImmediate(this.m_objQuestMark);
		}
		if (this.m_bInviteQuestMark)
		{
			this.m_objQuestMark = UnityUtil.LoadQuestMark(this.m_tm, new Vector3(0f, 8.8f, -1f));
		}
	}

	private void Update()
	{
	}

	private void SetDefaultText()
	{
		this.m_btnInvite.LocalizedText = "#Invite";
		this.m_textRemainTime.LocalizedText = "#Invite";
		Localization.ResizeMultilineLocalizedText(this.m_btnInvite.spriteText, "#Invite");
		Localization.ResizeMultilineLocalizedText(this.m_textRemainTime, "#Invite");
	}

	/// <summary>
	/// Puts the invite button on layer 14 first and lets UpdateInviteState choose its final layer;
	/// a row without an invite button only stores the state.
	/// </summary>
	public void ChangeUIState(FriendUIState eState)
	{
		this.m_eUIState = eState;
		if (this.m_objBtnInvite == null)
		{
			return;
		}
		UnityUtil.SetLayerRecursively(this.m_objBtnInvite, 14);
		this.UpdateInviteState();
	}

	/// <summary>
	/// Chooses one of the two buttons from m_data.send. An invited friend gets the remaining-time
	/// button on layer 8, the check object hidden and the check button disabled; otherwise the
	/// invite button is on layer 8 and the check button is enabled. A row with no data is left
	/// unchanged.
	/// </summary>
	public void UpdateInviteState()
	{
		if (this.m_data == null)
		{
			return;
		}
		this.m_isAlreadyInvitation = this.m_data.send;
		if (this.m_isAlreadyInvitation)
		{
			UnityUtil.SetLayerRecursively(this.m_objBtnInvite, 14);
			UnityUtil.SetLayerRecursively(this.m_objBtnRemainTime, 8);
			this.m_objCheck.SetActive(false);
			this.m_btnCheck.controlIsEnabled = false;
		}
		else
		{
			UnityUtil.SetLayerRecursively(this.m_objBtnInvite, 8);
			UnityUtil.SetLayerRecursively(this.m_objBtnRemainTime, 14);
			this.m_btnCheck.controlIsEnabled = true;
		}
		this.m_btnInvite.scriptWithMethodToInvoke = this;
	}

	public void UpdateUI()
	{
		this.ChangeUIState(this.m_eUIState);
	}

	/// <summary>
	/// Facebook friends are fetched by their pic field and Hub friends by hub_uid. Nothing is
	/// requested for the "more friends" row, for a row without data, or after a reply has arrived.
	/// </summary>
	public void RequestImage()
	{
		if (this.m_bMoreFriendsType)
		{
			return;
		}
		if (this.m_bRequestPic)
		{
			return;
		}
		if (this.m_data == null)
		{
			return;
		}
		if (this.m_eFriendType == PopupFriendV2InviteItem.FriendType.FACEBOOK)
		{
			PictureManager.Instance.RequestProfile(this.m_data.pic, delegate(Texture tex)
			{
				this.m_bRequestPic = true;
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
		}
		else
		{
			PictureManager.Instance.RequestProfile(this.m_data.hub_uid, delegate(Texture tex)
			{
				this.m_bRequestPic = true;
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
		}
	}

	/// <summary>
	/// Removes the quest mark and moves the profile picture to layer 14; m_bRequestPic is left as
	/// it is, so RequestImage will not fetch again.
	/// </summary>
	public void DestroyImage()
	{
		if (this.m_objQuestMark != null)
		{
			UnityEngine.Object.DestroyImmediate(this.m_objQuestMark);
		}
		if (this.m_picProfile != null)
		{
			this.m_picProfile.gameObject.layer = 14;
		}
	}

	public bool GetCheckState()
	{
		return this.m_bSelect;
	}

	/// <summary>
	/// An already-invited friend can never be selected: the request is forced to false, and
	/// m_delSelectItem receives that effective value. Returns false without touching m_bSelect when
	/// there is no check object.
	/// </summary>
	public bool SetCheckUI(bool bSelect)
	{
		if (this.m_objCheck == null)
		{
			return false;
		}
		if (this.m_isAlreadyInvitation)
		{
			bSelect = false;
		}
		this.m_bSelect = bSelect;
		this.m_objCheck.SetActive(this.m_bSelect);
		if (this.m_delSelectItem != null)
		{
			this.m_delSelectItem(this, bSelect);
		}
		return this.m_bSelect;
	}

	/// <summary>
	/// Same rules as SetCheckUI, but m_delSelectItem is not called.
	/// </summary>
	public bool SetCheckUINoDelegate(bool bSelect)
	{
		if (this.m_objCheck == null)
		{
			return false;
		}
		if (this.m_isAlreadyInvitation)
		{
			bSelect = false;
		}
		this.m_bSelect = bSelect;
		this.m_objCheck.SetActive(this.m_bSelect);
		return this.m_bSelect;
	}

	public bool IsChecked()
	{
		return this.m_bSelect;
	}

	private void OnDetailInfo()
	{
	}

	private void OnMoreFriends()
	{
		if (this.m_delOnMoreFriends != null)
		{
			this.m_delOnMoreFriends();
		}
	}

	/// <summary>
	/// Single invite from the row's button: input is locked for half a second and the success popup
	/// is requested.
	/// </summary>
	public void OnInviteFriend()
	{
		PluginManager.LockInputTimer(0.5f);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		this.SendInvitePacket(true);
	}

	/// <summary>
	/// Batch path: sends without a success popup, and SendInvitePacket skips rows that are not
	/// selected.
	/// </summary>
	public void InvitationAll()
	{
		if (D.L)
		{
			Debug.LogWarning("InviteAll");
		}
		this.SendInvitePacket(false);
	}

	private void OnSelect()
	{
		this.SetCheckUI(!this.m_bSelect);
	}

	private void DelegateCommand(PopupCamera popup, bool yes)
	{
		popup.Hide();
	}

	/// <summary>
	/// Refuses rows already invited. On the batch path (bShowPopup false) it also refuses rows that
	/// are not checked, while a single tap invites regardless of the check.
	/// </summary>
	private void SendInvitePacket(bool bShowPopup)
	{
		if (this.m_isAlreadyInvitation)
		{
			if (D.L)
			{
				Debug.LogWarning("Already invitation user. fb_uid : " + this.m_data.fb_uid + ", hub_id : " + this.m_data.hub_id);
			}
			return;
		}
		if (!bShowPopup && !this.m_bSelect)
		{
			return;
		}
		if (D.L)
		{
			Debug.LogWarning("SendInvitePacket");
		}
		if (this.m_eFriendType == PopupFriendV2InviteItem.FriendType.FACEBOOK)
		{
			this.SendInvitePacketForFacebook(bShowPopup);
		}
		else
		{
			this.SendInvitePacketForHub(bShowPopup);
		}
	}

	private void SendInvitePacketForHub(bool bShowPopup)
	{
		string msg = Localization.Get("#InvitationMsg", new object[0]);
		// On success the optional popup is shown and ProcessInvitationComplete records the invite;
		// on failure a "#Fail" popup is shown.
		Hub2Manager.Instance.Request_invitation_hub(this.m_data.hub_uid.ToString(), msg, delegate(bool isSuccess)
		{
			if (isSuccess)
			{
				if (bShowPopup)
				{
					PopupCamera.InstantiateSimple("#RequestInviteFriend");
				}
				this.ProcessInvitationComplete();
				if (D.L)
				{
					Debug.LogWarning("Request_invitation_hub success.");
				}
			}
			else
			{
				if (D.L)
				{
					Debug.LogWarning("Request_invitation_hub fail.");
				}
				PopupCamera.InstantiateSimple("#Fail");
			}
		});
	}

	private void SendInvitePacketForFacebook(bool bShowCompleteMsg)
	{
		string msg = Localization.Get("#InvitationMsg", new object[0]);
		// Unlike the Hub path, a failed Facebook request only logs and shows no popup.
		Hub2Manager.Instance.Request_invitation_facebook(this.m_data.fb_uid.ToString(), msg, delegate(bool isSuccess)
		{
			if (isSuccess)
			{
				if (bShowCompleteMsg)
				{
					PopupCamera.InstantiateSimple("#RequestInviteFriend");
				}
				this.ProcessInvitationComplete();
				if (D.L)
				{
					Debug.LogWarning("Request_invitation_facebook success.");
				}
			}
			else if (D.L)
			{
				Debug.LogWarning("Request_invitation_facebook fail.");
			}
		});
	}

	/// <summary>
	/// Marks the data as sent before the server confirms, then records the invite with service code
	/// "F" and fb_uid for Facebook or "H" and hub_uid for Hub.
	/// </summary>
	public void ProcessInvitationComplete()
	{
		this.m_data.send = true;
		if (D.L)
		{
			Debug.LogWarning("ProcessInvitationComplete");
		}
		long uid = 0L;
		string serviceCode = "H";
		if (this.m_eFriendType == PopupFriendV2InviteItem.FriendType.FACEBOOK)
		{
			uid = this.m_data.fb_uid;
			serviceCode = "F";
		}
		else
		{
			uid = this.m_data.hub_uid;
			serviceCode = "H";
		}
		this.SendInvitationCompletePacket(uid, serviceCode);
	}

	private void SendInvitationCompletePacket(long uid, string serviceCode)
	{
		FishingReqInvitation fishingReqInvitation = new FishingReqInvitation();
		fishingReqInvitation.m_strAction = "add";
		fishingReqInvitation.m_nSocialUserUID = uid;
		fishingReqInvitation.m_strService = serviceCode;
		PhpManager.Instance.SendRequest(fishingReqInvitation, delegate(FishingResInvitation res)
		{
			// The quest counter advances only once the in-game tutorial has ended.
			// UpdateInviteState then reads the send flag set earlier and switches the row to its
			// remaining-time button, and m_delInviteAfter is invoked directly, so it has to be
			// assigned before an invite completes.
			if (!res.IsReturnFail)
			{
				if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
				{
					UserInfo.UpdateQuestFriendInvite();
					UserInfo.CheckQuestCompleteAndShow();
				}
				this.UpdateInviteState();
				this.m_delInviteAfter(this);
			}
			else
			{
				if (D.L)
				{
					Debug.LogWarning("SendInvitationCompletePacket fail. req.m_nSocialUserUID : " + fishingReqInvitation.m_nSocialUserUID + ", req.m_strService : " + fishingReqInvitation.m_strService);
				}
				// Only Hub invites get a failure popup here, and m_data.send stays true either
				// way.
				if (fishingReqInvitation.m_strService == "H")
				{
					PopupCamera.InstantiateSimple("#InviteHubFriendsFail");
				}
			}
		});
	}
}
