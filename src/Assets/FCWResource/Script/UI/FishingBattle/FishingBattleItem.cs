/*
 * Drives one friend row in the fishing battle list. Set stores the friend's battle record and
 * profile, writes the name, then SetBattleInfo turns the record's server state into a BattleState
 * and UpdateUI shows the single button for that state. RequestImage fetches the profile and flag
 * textures asynchronously, and the callbacks may arrive after the row is gone. The button handlers
 * store the friend's hub uid in the BattleInfo singleton before they open a popup or send the
 * reward request, because later screens read it from there.
 */
using UnityEngine;

public class FishingBattleItem : MonoBehaviour 
{
	/// <summary>
	/// Selects which one of the three action buttons the row shows.
	/// </summary>
	enum BattleState
	{
		Invalid = -1,
		Battle,
		Waiting,
		Reward,
		Max,
	};

	const int					LAYER_HIDE = 8;
	const int					LAYER_HIDE_BLUR = 14;

	[HideInInspector]
	public Transform			m_tm = null;

	public UIButton				m_btnSlideArea = null;
	
	public SpriteText			m_textUserLevel = null;
	public SpriteText			m_textName = null;
	public SpriteText			m_textFishName = null;
	public SpriteText			m_textBattleCount1;
	public SpriteText			m_textBattleCount2;

	public SpriteRoot			m_imgProfileOutline;

	public GameObject			m_picCountry;
	public GameObject			m_picProfile;
	
	public GameObject			m_objBtnBattle = null;
	public GameObject			m_objBtnWaiting = null;
	public GameObject			m_objBtnReward = null;

	FishingBattleInfo			m_infoData;
	Hub2Friend					m_data;
	int							m_iIdx;

	/// <summary>
	/// Stays Invalid until SetBattleInfo or UpdateUI assigns it; an Invalid state hits the default
	/// case and leaves the buttons as they are.
	/// </summary>
	BattleState 				m_eBattleState = BattleState.Invalid;

	[HideInInspector]
	public float				m_fOldY = -9999f;

	/////////////////////////////////////////////////////////////////
	#region Unity Event

	void Awake()
	{
		m_tm = transform;

		if(m_picCountry!=null)
		{
			m_picCountry.gameObject.SetActive(false);
		}

	}

	void Start () 
	{
		UnityUtil.SetButtonScript(this);
	}

	void Update () 
	{
	}

	#endregion

	/////////////////////////////////////////////////////////////////
	#region NotSync Member Method

	public FishingBattleInfo GetData()
	{
		return m_infoData;
	}

	public void SetIndex(int iNewIdx)
	{
		m_iIdx = iNewIdx;
	}

	public int GetIndex()
	{
		return m_iIdx;
	}

	public void ResetUI()
	{
		UpdateUI();
	}
	#endregion

	/////////////////////////////////////////////////////////////////
	#region Set

	public void UpdateUI()
	{
		// With no battle record the friend can only be challenged, so Battle is forced whatever
		// state is stored.
		if(m_infoData==null)
		{
			m_eBattleState = BattleState.Battle;
		}

		switch(m_eBattleState)
		{
		case BattleState.Battle: 
			m_objBtnBattle.SetActive(true); 
			m_objBtnWaiting.SetActive(false);
			m_objBtnReward.SetActive(false);
			break;
		case BattleState.Waiting: 
			m_objBtnBattle.SetActive(false); 
			m_objBtnWaiting.SetActive(true);
			m_objBtnReward.SetActive(false);
			break;
		case BattleState.Reward: 
			m_objBtnBattle.SetActive(false); 
			m_objBtnWaiting.SetActive(false);
			m_objBtnReward.SetActive(true);
			break;
		default : break;
		}
	}

	/// <summary>
	/// When info is null the row keeps whatever record and friend data it already held.
	/// </summary>
	public void Set(int iIdx, FriendBattleData info)
	{
		m_iIdx = iIdx;

		UnityUtil.SetLayerRecursively(this, LAYER_HIDE);
		UnityUtil.SetRenderCamera(this);

		if(info != null)
		{
			m_infoData = info.m_battleInfo;
			m_data = info.m_friendData;
			
			// set user name
			m_textName.removeUnsupportedCharacters = true;
			// Friend data that is missing shows a fixed placeholder in place of the hub id.
			if (m_data == null)
				m_textName.LocalizedText = "Unknown HubId";
			else
				m_textName.LocalizedText = m_data.hub_id;
		}

		SetBattleInfo();
		UpdateUI();
	}
	
	void SetBattleInfo()
	{
		// Without a record the counters read 0 and the fish label gets the "#NoExistBattleFish"
		// key.
		int iCount = 0;
		string strFishId = "#NoExistBattleFish";
		if(m_infoData!=null)
		{
			iCount = m_infoData.count;
			strFishId = m_infoData.fish_id;
		}

		m_textBattleCount1.Text = "" + iCount;
		m_textBattleCount2.Text = "" + iCount;

		if(m_infoData == null)
		{
			m_eBattleState = BattleState.Battle;
		}
		else
		{
			m_eBattleState = 
				(m_infoData.state == 0 || m_infoData.state == 2) ?
					BattleState.Battle : BattleState.Waiting;
			// The switch sets the final state: 2 maps to Battle, 3 maps to Reward, and every other
			// value, including 0 and 1, maps to Waiting.
			switch (m_infoData.state)
			{
			case 2:
				m_eBattleState = BattleState.Battle; break;
			case 3: 
				m_eBattleState = BattleState.Reward; break;
			default: 
				m_eBattleState = BattleState.Waiting; break;
			}
		}
    	
		// Without friend data the level and fish name labels are left as they were.
		if (m_data == null)
		{
			return;
		}
    	
		// A level of 0 or below clears the label; level 7, for example, shows as "Lv 7".
		if (m_data.level > 0)
			m_textUserLevel.Text = string.Format("Lv {0:##}", m_data.level);
		else
			m_textUserLevel.Text = string.Empty;
	
		m_textFishName.LocalizedText = strFishId;
	}

	public void RequestImage()
	{
		// Images are requested only for rows that have a battle record; a friend with an empty
		// hub_id gets its flag object moved to LAYER_HIDE_BLUR and no requests at all.
		if (m_infoData == null)
			return;
		
		if ( m_data != null && m_data.hub_id.Length <= 0 )
		{
			UnityUtil.SetLayerRecursively(m_picCountry, LAYER_HIDE_BLUR);
			return;
		}
		
		PictureManager.Instance.RequestProfile(m_infoData.hub_uid, delegate(Texture tex)
		{
			if (tex == null)
				return;

			// Unity's overloaded equality makes this true once the component is destroyed, so a
			// late callback for a discarded row does nothing.
			if(this==null)
				return;
			
			if(m_picProfile==null)
				return;
			
			m_picProfile.renderer.material.SetTexture("_MainTex", tex);
        });
		
		PictureManager.Instance.RequestCountryFlag(m_infoData.hub_uid, delegate(Texture tex)
		{
			if (tex == null)
				return;

			if(this==null)
				return;
			
			if(m_picCountry==null)
				return;

			// The flag was made inactive in Awake and is shown only once a texture arrives.
			m_picCountry.gameObject.SetActive(true);
			m_picCountry.transform.localPosition = Vector3.zero;
			m_picCountry.renderer.material.SetTexture("_MainTex", tex);
		});
	}
	/// <summary>
	/// Both count labels, with their children, move to LAYER_HIDE_BLUR.
	/// </summary>
	public void HideOutlineText()
	{
		if(m_textBattleCount1!=null)
			UnityUtil.SetLayerRecursively(m_textBattleCount1, LAYER_HIDE_BLUR);
		if(m_textBattleCount2!=null)
			UnityUtil.SetLayerRecursively(m_textBattleCount2, LAYER_HIDE_BLUR);
	}
	/// <summary>
	/// Only the root objects change layer, not their children, and no texture or object is
	/// released.
	/// </summary>
	public void DestroyImage()
	{
		if (m_picProfile != null)
			m_picProfile.gameObject.layer = LAYER_HIDE_BLUR;

		if (m_picCountry != null)
			m_picCountry.gameObject.layer = LAYER_HIDE_BLUR;
	}
	
	#endregion

	/////////////////////////////////////////////////////////////////
	#region UI Event

	void OnBattle()
	{
		if(D.L) Debug.Log("OnBattle");

		PluginManager.LockInputTimer(0.5f);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		// A tap on a row without friend data plays the sound and stops there.
		if(m_data==null)
			return;
		BattleInfo.Instance.SetFriendHubUID(m_data.hub_uid);

		// With no record the player first picks a fish; otherwise the existing record is stored
		// and the detail popup opens directly.
		if(m_infoData==null)
		{
			PopupSelectFishCamera popup = PopupSelectFishCamera.Instantiate();
			popup.Init();
			popup.Show();
		}
		else
		{
			BattleInfo.Instance.SetBattleInfo(m_infoData);

			PopupFishingBattleDetailCamera popup = PopupFishingBattleDetailCamera.Instantiate();
			popup.Init();
			popup.Show();
		}
	}
	private void OnWaiting()
	{
		PluginManager.LockInputTimer(0.5f);
		if(m_data!=null)
			BattleInfo.Instance.SetFriendHubUID(m_data.hub_uid);

		if(D.L) Debug.Log("OnWaiting");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// The popup only shows the localized waiting message.
		PopupCamera.InstantiateSimple("#BattleWaiting");
	}
	private void OnReward()
	{
		if(D.L) Debug.Log("OnReward");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if(m_data==null)
			return;
		BattleInfo.Instance.SetFriendHubUID(m_data.hub_uid);
		BattleInfo.Instance.SetBattleInfo(m_infoData);

		string strState = "success";

		FishingReqRewardFishingBattle req = new FishingReqRewardFishingBattle();
		req.m_nFriendHubUID = BattleInfo.Instance.GetFriendHubUID();
		// The count is REWARD_COUNT times the relay count modulo REWARD_COUNT; for a REWARD_COUNT
		// of 5 and a relay count of 12 this sends 5 * 2 = 10.
		req.m_iCount = BattleInfo.REWARD_COUNT * (BattleInfo.Instance.GetRelayCnt() % BattleInfo.REWARD_COUNT);
		req.m_strAction = strState;

		// Input is locked for the round trip and unlocked first in the callback, so both the error
		// and success paths release it.
		UIManager.instance.LockInput();
		PhpManager.Instance.SendRequest(req , delegate(FishingResRewardFishingBattle res)
		{
			UIManager.instance.UnlockInput();
			if(res.IsReturnFail)
			{
				PopupCamera.InstantiateErrorMsg(res);
				return;
			}
			
			PopupBattleResultCamera popup = PopupBattleResultCamera.Instantiate();
			popup.Init( res.m_iCount );
			// Closing the result popup refreshes the current list page so the row's buttons
			// reflect the claimed reward.
			popup.m_delegateHide = delegate (PopupBattleResultCamera camera) 
			{
				PopupFishingBattleCamera.Instance.RefreshCurrentPage();
			};
			popup.Show();
		});
	}

	#endregion
}
