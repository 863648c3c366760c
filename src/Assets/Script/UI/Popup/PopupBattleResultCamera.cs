/*
 * Shows the end-of-battle result popup. Init reads the current battle data, picks a reward by
 * relay count, fills in the fish name, size and count texts, and loads the reward icon. Show or
 * ShowForce then pushes the popup onto PopupCameraManager and fades in the backdrop. The Yes and
 * No buttons and Escape all end in Hide, which pops the popup, fades it out, calls m_delegateHide
 * and destroys the object. Awake does not call Init, so callers set the delegates and call Init
 * themselves before showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupBattleResultCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Receives the popup, with true for the Yes button or false for No; it runs before the popup
	/// starts hiding.
	/// </summary>
	public delegate void DelegateCommand(PopupBattleResultCamera popup, bool yes);
	public delegate void DelegateHide(PopupBattleResultCamera popup);

	public UIPanel				m_panel;
	public SpriteText			m_textTitle;			//타이틀
	public SpriteText			m_textRewardDesc;		//타겟 이름.
	public UIButton				m_buttonYes;			//OK 버튼.
	public UIButton				m_buttonNo;				//Cancel 버튼.
	public SpriteRoot			m_imgBG;				//배경.
	public SpriteRoot			m_imgBlack;				//배경.
	public Transform			m_tmHead;
	public Transform			m_tmTail;
	public Transform			m_tmItemObj;			//보상 아이템
	public Transform			m_tmGiveUpRewardPos;	// 중도포기 리워드일 때
	public PackedSprite			m_imgItemColor;			//보상 아이템 등급 이미지
	public SpriteText			m_textItemName;			//보상 아이템 이름
	public SpriteText			m_textItemCount;		//보상 아이템 이름
	public SpriteText			m_textFishNameTitle;	//어종.
	public SpriteText			m_textFishName;			//어종.
	public SpriteText			m_textInfoCountTitle;	//정보 개수.
	public SpriteText			m_textInfoCount;		//정보 개수.
	public SpriteText			m_textFishSizeTitle;	//어종.
	public SpriteText			m_textFishSize;			//어종.
	public SpriteText			m_textRewardTitle;
	public SpriteText			m_textNoReward;			//release available(tmGiveUpRewardPos 가 보일 경우, Off 시킴)
	/// <summary>
	/// Both delegates start as empty lambdas, so they can be invoked even when no handler has been
	/// assigned.
	/// </summary>
	public DelegateHide			m_delegateHide = (popup) => {};
	public DelegateCommand		m_delegateCommand = (popup, yes) => {};

	/// <summary>
	/// Drives the backdrop fade; it stays Empty until Awake replaces it with a 0.2 second
	/// animation.
	/// </summary>
	private TimeAnimation		m_aniBlack = TimeAnimation.Empty;
	/// <summary>
	/// Reward id and count are kept by SetRewardItem so OnItemInfo can open the detail popup; the
	/// id is null when there is no reward.
	/// </summary>
	private string				m_strItemId;
	private int					m_iItemCnt;

	/// <summary>
	/// Fade callback: alpha is v * 0.5, so the backdrop reaches half opacity when fully shown. When
	/// a show begins, the backdrop is stretched to 1.1 times full size and activated; when a hide
	/// ends, it is deactivated.
	/// </summary>
	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

		// Start
		if( ani == TimeAnimation.Ani.BeginShow )
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);

			m_imgBlack.gameObject.SetActive(true);
		}
		// End
		else
		if( ani == TimeAnimation.Ani.EndHide )
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	public Camera GetCamera()
	{
		return camera;
	}
	public void OnEscape()
	{
		if(D.L) D.Log ("OnEscape");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		Hide();
	}

	// Use this for initialization
	void Awake ()
	{
		UnityUtil.CheckRenderCamera (this, camera);
		UnityUtil.SetButtonScript (this);
		// HideJust puts the animation in its hidden state at once, so the backdrop stays off until
		// Show.
		m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
		m_aniBlack.HideJust();
		m_textTitle.text = string.Empty;

		// Button Animation Set
		m_buttonYes.LocalizedText = "#ButtonOK";
		m_buttonYes.Transitions = UnityUtil.DefaultButtonAnimation ();
		m_buttonNo.Transitions	= UnityUtil.DefaultButtonAnimation ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_aniBlack.Update();
	}

	void OnItemInfo()
	{
		if(D.L) D.Log("OnItemInfo()");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();

		popup.Show( m_strItemId, m_iItemCnt, 0, string.Empty, Box.MyKit );
	}

	/// <summary>
	/// The command runs before Hide, so handlers still see the live popup; the popup is destroyed a
	/// frame later.
	/// </summary>
	void OnYes()
	{
		m_delegateCommand.Invoke(this, true);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		Hide();
	}

	void OnNo()
	{
		m_delegateCommand.Invoke(this, false);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		Hide();
	}

	/// <summary>
	/// iRelayCount both selects the reward tier and is shown as the info count.
	/// </summary>
	public void Init(int iRelayCount)
	{
		if(D.L)	D.Log ("BattleResultCamera init");

		int iIndex = 0;
		string strItemId = null;
		int iItemCount = 0;

		BattleData data = BattleInfo.Instance.GetData();
		if (data == null)
		{
			if(D.L)	D.LogError("data null");
		}

		// Integer division gives one reward tier per five relays: 0 to 4 selects index 0, and 12
		// selects index 2.
		iIndex = iRelayCount / 5;
		strItemId = data.m_listReward[iIndex].m_strItemID;
		iItemCount = data.m_listReward[iIndex].m_iItemCount;

		float fTotalFishLength = BattleInfo.Instance.GetFishLength();

		m_textTitle.LocalizedText = "#BattleResult";
		m_textRewardDesc.LocalizedText = "#RewardToMail";
		m_textRewardDesc.LocalizedText = "#RewardToMail";
		m_textFishNameTitle.LocalizedText = "#BattleInfoFishNameTitle";
		m_textFishSizeTitle.LocalizedText = "#BattleInfoFishSizeTitle";
		m_textInfoCountTitle.LocalizedText = "#BattleInfoCount";
		m_textFishName.LocalizedText = BattleInfo.Instance.GetFishID();
		m_textFishSize.LocalizedText = Localization.GetLengthOfFish(fTotalFishLength);
		m_textInfoCount.LocalizedText = "" + iRelayCount;

		SetRewardItem(strItemId, iItemCount);
	}

	/// <summary>
	/// Puts the no-reward text and the item object on different layers depending on whether there
	/// is a reward. With no reward, the text goes on 13 and the item on 14; with a reward, the text
	/// goes on 14 and the item on 8.
	/// </summary>
	void SetRewardItem(string strItemId, int iItemCount)
	{
		// Title 보상 이미지 처리 Layer 설정 -> 포기 보상 불가능한 배경에서 출력하기 위함.
		if(strItemId == null)
		{
			m_textNoReward.LocalizedText = "#NoGiveUpReward";
			UnityUtil.SetLayerRecursively(m_textNoReward.transform, 13);
			UnityUtil.SetLayerRecursively(m_tmItemObj, 14);
		}
		else
		{
			UnityUtil.SetLayerRecursively(m_textNoReward.transform, 14);
			UnityUtil.SetLayerRecursively(m_tmItemObj, 8);
		}

		// The id and count are stored even when the id is null, so OnItemInfo always passes
		// whatever the last call set.
		m_strItemId = strItemId;
		m_iItemCnt = iItemCount;

		// Without a reward, the icon, name and count texts are left untouched.
		if(strItemId == null)
			return;

		LoadRewardItem(strItemId);

		int iGrade = GameData.GetGrade(strItemId);
		m_textItemName.Color = ShopInfo.GetGradeColor( iGrade );
		m_textItemName.LocalizedText = strItemId;
		m_textItemCount.Text = "x " + iItemCount;
	}

	/// <summary>
	/// Resolves the icon prefab path from the item id, clones the prefab under m_tmGiveUpRewardPos
	/// at half scale and -0.2 on z, resizes it, and tints the grade frame with the item's grade
	/// colour.
	/// </summary>
	void LoadRewardItem(string strItemId)
	{
		string strPath = GameData.GetIconPath(strItemId);

		if(strPath == string.Empty)
		{
			if(D.L)	D.LogError("Not found item. " + strItemId);
		}

		UnityEngine.Object obj = Resources.Load(strPath);
		if (obj == null)
		{
			if(D.L)	D.LogError("Load fail. " + strPath);
		}

		GameObject go = Instantiate(obj) as GameObject;
		go.transform.parent = m_tmGiveUpRewardPos;
		go.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		go.transform.localPosition = new Vector3(0f, 0f, -0.2f);

		UnityUtil.ResizeIcon(go);

		int iRewardItemGrade = GameData.GetGrade(strItemId);
		m_imgItemColor.Color = ShopInfo.GetGradeColor( iRewardItemGrade );
	}

	/// <summary>
	/// The default show waits 0.1 seconds before pushing the popup and fading in.
	/// </summary>
	public void Show()
	{
		StartCoroutine(ShowAfter(0.1f));
	}

	public void Show(float delay)
	{
		StartCoroutine(ShowAfter(delay));
	}

	/// <summary>
	/// Performs the same steps as ShowAfter, but immediately and without the pop-up sound.
	/// </summary>
	public void ShowForce()
	{
		PopupCameraManager.Push(this, GetType().ToString());
		m_aniBlack.Show(true);
		m_panel.BringIn();
	}

	/// <summary>
	/// Immediate counterpart of HideAfter; the object is destroyed before this method returns.
	/// </summary>
	public void HideForce()
	{
		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		m_delegateHide(this);
		DestroyImmediate(gameObject);
	}

	public void Hide()
	{
		StartCoroutine(HideAfter());
	}

	IEnumerator ShowAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		PopupCameraManager.Push(this, GetType().ToString());
		m_aniBlack.Show(true);
		m_panel.BringIn();
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	IEnumerator HideAfter()
	{
		// Waits one frame before popping and destroying, so the button handler that called Hide
		// finishes first.
		yield return null;
		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		m_delegateHide(this);
		DestroyImmediate(gameObject);
	}


	/// <summary>
	/// Loads the prefab from Resources and returns its component. It logs and returns null if the
	/// prefab or the component is missing, and a clone without the component is destroyed.
	/// </summary>
	public static PopupBattleResultCamera Instantiate()
	{
		UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupBattleResultCamera");

		if (null == obj)
		{
			if(D.L)	D.LogError ("Resources.Load(PopupBattleResultCamera) fail");
			return null;
		}

		GameObject go = Instantiate(obj) as GameObject;
		PopupBattleResultCamera popup = go.GetComponent<PopupBattleResultCamera>();

		if (null == popup)
		{
			if(D.L) D.LogError("Resources.Load(PopupBattleResultCamera) -> GetComponent<PopupBattleResultCamera>() fail");
			Destroy(go);
			return null;
		}

		return popup;
	}
}
