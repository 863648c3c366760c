/*
 * A list row that shows one received friend request and lets the player accept or reject it. Set
 * stores the request data and shows the sender's name from Hub2Manager's user info. RequestImage
 * fetches the profile and country-flag textures. The button handlers send the answer through
 * Hub2Manager. Input stays locked until the reply callback runs. On success a popup is shown and
 * the owner is told through m_delOnAcceptFriend (accept) or m_delOnButtonAction (reject).
 */
using UnityEngine;

public class PopupFriendV2ReceivedItem : MonoBehaviour
{
	public delegate void DelegateOnAction(PopupFriendV2ReceivedItem info);
	public delegate void DelegateOnAddFriend(PopupFriendV2ReceivedItem info);

	//--------------------------------------------------------------------------------------
	[HideInInspector]	public Transform m_tm;
	public TextMesh m_textName;
	public SpriteRoot m_imgProfileOutline;
	public GameObject m_picCountry;
	public GameObject m_picProfile;
	public GameObject m_objBtnAccept;
	public UIButton m_btnReject;
	public UIButton m_btnAccept;
	
	private FriendV2Receive m_data;
	private int m_iIdx = 0;
	/// <summary>
	/// Set once by RequestImage and never cleared here, so images are requested at most once per
	/// item, even after DestroyImage.
	/// </summary>
	private bool m_bRequestPic = false;
	private FriendUIState m_eUIState;
	public DelegateOnAction m_delOnButtonAction = null;
	public DelegateOnAddFriend m_delOnAcceptFriend = null;
	[HideInInspector]
	public float m_fOldY = -9999.0f;

	//--------------------------------------------------------------------------------------
	void Awake()
	{
		m_tm = transform;
	}
	
	// Use this for initialization
	void Start ()
	{
		UnityUtil.SetButtonScript(this);
	}
	
	public void SetIndex(int iNewIdx)	{ m_iIdx = iNewIdx; }
	public int GetIndex()				{ return m_iIdx; }
	public FriendV2Receive GetData()	{ return m_data; }

	public void Set(int iIdx, FriendV2Receive data, bool bMoreFriendsType = false)
	{
		m_iIdx = iIdx;
		UnityUtil.SetLayerRecursively(this, 8);

		m_data = data;
		// With null data the name text keeps whatever it showed before.
		if (m_data == null) return;

		Hub2UserInfo hubInfo = Hub2Manager.Instance.GetHub2UserInfo(m_data.hub_uid);
		string userName = null;
		if (hubInfo != null)
			userName = Hub2Manager.Instance.GetHub2UserInfo(m_data.hub_uid).hub_id;
		const int MAX_NAME_LEN = 13;
		// A 20-character id becomes its first 13 characters plus "...", 16 in all; ids of 13 or
		// fewer stay whole. A missing user info leaves the text null.
		if (userName != null && userName.Length > MAX_NAME_LEN)
			userName = string.Format("{0}...", userName.Substring(0, MAX_NAME_LEN));
		m_textName.text = userName;
	}

	public void ChangeUIState(FriendUIState eState)
	{
		// The state is stored even when the accept button object is absent, so UpdateUI can
		// re-apply it later.
		m_eUIState = eState;

		if (m_objBtnAccept == null) return;
		UnityUtil.SetLayerRecursively(m_objBtnAccept, 8);
	}

	public void UpdateUI()
	{
		ChangeUIState(m_eUIState);
	}

	public void RequestImage()
	{
		if (m_bRequestPic == true) return; // Already requested ?

		if (m_data == null) return;
	
		m_bRequestPic = true; // Set request flag

		// Ids of zero or below fetch nothing and move the country picture to layer 14, the same
		// layer DestroyImage uses.
		if (m_data.hub_uid <= 0)
		{
			UnityUtil.SetLayerRecursively(m_picCountry, 14);
			return;
		}
		
		PictureManager.Instance.RequestProfile(m_data.hub_uid, delegate(Texture tex)
		{
			if (tex == null) return;
			// Unity's overloaded equality makes a destroyed component compare equal to null, so a
			// texture arriving after the row is gone is dropped.
			if (this == null) return;
			
			m_picProfile.renderer.material.SetTexture(
				"_MainTex", tex);
		} );

		PictureManager.Instance.RequestCountryFlag(m_data.hub_uid, delegate(Texture tex)
		{
			if (tex == null) return;
			if (this == null) return;

			UnityUtil.SetLayerRecursively(m_picCountry, 13);
			
			m_picCountry.renderer.material.SetTexture(
				"_MainTex", tex);
		} );
	}
	
	public void DestroyImage()
	{
		if (m_picProfile != null)
			m_picProfile.gameObject.layer = 14;

		if (m_picCountry != null)
			m_picCountry.gameObject.layer = 14;
	}
	
	//--------------------------------------------------------------------------------------
	void OnRejectFriend()
	{
		SendAcceptPacket(false);
	}
	void OnAcceptFriend()
	{
		SendAcceptPacket(true);
	}
	
	void DelegateCommand(PopupCamera popup, bool yes)
	{
		popup.Hide();
	}
	
	//--------------------------------------------------------------------------------------
	private void SendAcceptPacket(bool bAccept)
	{
		if (bAccept)
		{
			// With 100 or more in-game friends, a limit popup is shown instead, and input is never
			// locked.
			if (UserInfo.ListFriendInGame.Count > 99)
			{
				PopupCamera.InstantiateSimple("#FriendListLimit");
				return;
			}

			UIManager.SafeLockInput();

			Hub2Manager.Instance.Request_FriendRequest(m_data.hub_uid, delegate(bool success, bool add_friend)
			{
				// Input is unlocked before success is checked, so a failed request also frees
				// input and then does nothing else.
				UIManager.SafeUnlockInput();
				
				if (success == true)
				{
					PopupCamera.InstantiateSimple("#AcceptFriend");
	
					if (m_delOnAcceptFriend != null)
						m_delOnAcceptFriend(this);
				}

			} );
		}
		else
		{
			UIManager.SafeLockInput();

			Hub2Manager.Instance.Request_FriendRejectRequest(m_data.hub_uid, delegate(bool success)
			{
				UIManager.SafeUnlockInput();

				if (success == true)
				{
					PopupCamera.InstantiateSimple("#RejectFriend");

					if (m_delOnButtonAction != null)
						m_delOnButtonAction(this);
				}
			} );
		}
	}
}
