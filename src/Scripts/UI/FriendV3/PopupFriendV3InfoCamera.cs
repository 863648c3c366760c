/*
 * Shows one friend's profile in a popup. Init copies the item's id and last-connection text and
 * requests profile and country-flag textures. Show and Hide each wait one frame in a coroutine,
 * then push or pop this popup on PopupCameraManager, move the panel, and fade a black backdrop
 * that Update advances every frame. Hide destroys the game object, so each instance is used once.
 * The visit handler stores the server response in static AquaInfo fields before closing; the
 * delete handler passes this popup to m_delOnDeleteFriend.
 */
using UnityEngine;
using System.Collections;

public class PopupFriendV3InfoCamera : MonoBehaviour, IPopupCamera
{
	public UIPanel m_panel = null;

	public GameObject m_picCountry = null;
	public GameObject m_picProfile = null;
	public SpriteRoot m_imgBlack = null;

	public SpriteText m_textTitle = null;
	public SpriteText m_textId = null;
	public SpriteText m_textLastConnection = null;
	public SpriteText m_textDesc = null;
	public SpriteText m_textGoAqua = null;
	public SpriteText m_textDeleteFriend = null;

	//----------------------------------------

	TimeAnimation m_aniBlack = TimeAnimation.Empty;

	PopupFriendV3Item m_data = null;


	//----------------------------------------

	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// Alpha is half the animation value, so the backdrop is at most half opaque; for example,
		// v = 0.4 gives alpha 0.2.
		m_imgBlack.Color = new Color(1.0f, 1.0f, 1.0f, v * 0.5f);

		if (ani == TimeAnimation.Ani.Begin)
		{
			m_imgBlack.gameObject.SetActive(true);
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			// The backdrop is switched off only when the hide animation ends, so the fade-out
			// stays visible.
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	//----------------------------------------

	public Camera GetCamera()
	{
		return camera;
	}

	public void OnEscape()
	{
        if (D.L) Debug.Log("OnEscape");
		Hide();
	}

	//----------------------------------------

	void Awake()
	{
		// DelegateAniBlack receives every value this animation produces.
		m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));
		m_aniBlack.HideJust();
	}

	// Use this for initialization
	void Start()
	{
		UnityUtil.CheckRenderCamera(this, camera);

		UnityUtil.SetButtonScript(this);
	}

	// Update is called once per frame
	void Update()
	{
		m_aniBlack.Update();
	}

	public void Init(PopupFriendV3Item data)
	{
		// Init must run before Show or any handler, because they all dereference m_data.
		m_data = data;

		SetDefaultText();
		SetUserInfoTexture();
	}

	private void SetUserInfoTexture()
	{
		PictureManager.Instance.RequestProfile(m_data.GetData().hub_uid, tex => {
			m_picProfile.renderer.material.SetTexture("_MainTex", tex);
		});
		PictureManager.Instance.RequestCountryFlag(m_data.GetData().hub_uid, tex => {
			// Layer 13 is set only when a flag texture arrives, but the texture is assigned even
			// when it is null.
			if (tex != null)
			{
				UnityUtil.SetLayerRecursively(m_picCountry, 13);
			}
			m_picCountry.renderer.material.SetTexture("_MainTex", tex);
		});
	}

	private void SetDefaultText()
	{
		m_textTitle.LocalizedText = "#FriendInfo";
		m_textDesc.LocalizedText = "#VisitFriendAquaGuide";
		m_textGoAqua.LocalizedText = "#VisitAqua";
		m_textDeleteFriend.LocalizedText = "#DeleteFriend";
		m_textId.LocalizedText = m_data.GetData().hub_id;
		// Copies the text the list item already shows rather than computing it again.
		m_textLastConnection.LocalizedText = m_data.m_textLastConnection.Text;
	}

	public int GetRemoveItemIdx()
	{
		// Gives the delete callback the item's index, so the caller can find which entry to
		// remove.
		return m_data.GetIndex();
	}

	public void Show()
	{
		StartCoroutine (ShowAfter ());
	}
	private IEnumerator ShowAfter ()
	{
		// Waits one frame before pushing the popup and starting the panel and backdrop.
		yield return null;

		PopupCameraManager.Push (this, GetType ().ToString ());
		
		m_aniBlack.Show(true);
		
		m_panel.BringIn();
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	public void Hide()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// The sound plays at once, and the teardown waits one frame.
		StartCoroutine (HideAfter ());
	}
	private IEnumerator HideAfter ()
	{
		yield return null;

		PopupCameraManager.Pop (this);
		
		m_panel.Dismiss();
		
		m_aniBlack.Show(false);
		
		// Comes last because it destroys the object that runs this coroutine.
		DestroyImmediate(gameObject);
	}

	void OnHide()
	{
        if (D.L) Debug.Log("OnHide");
		Hide();
	}

	public delegate void DelegateGoFriendAqua();
	public DelegateGoFriendAqua m_delGoFriendAqua = null;
	void OnGoFriendAqua()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoAqua);

		PluginManager.Instance.ShowLoading();
		
		FishingReqVisitFriendAqua req = new FishingReqVisitFriendAqua();
		req.m_nFriendHubUID = m_data.GetData().hub_uid;
		
		PhpManager.Instance.SendRequest(req, (FishingResVisitFriendAqua res) => {

			// The loading indicator is hidden before checking the result, so both outcomes clear
			// it.
			PluginManager.Instance.HideLoading();

			if (res.IsReturnFail)
			{
				PopupCamera.InstantiateSimple("#Error_ResFail");
				return;
			}
			
			// The friend's aqua reaches other code through these static fields, which are set
			// before m_delGoFriendAqua runs.
			AquaInfo.m_resFriendAqua = res;
			AquaInfo.m_nFriendHubUID = req.m_nFriendHubUID;
			AquaInfo.m_bSocialMode = true;

            if (D.L) Debug.Log("[Friend]");
            if (D.L) Debug.Log("MainAquaId : " + AquaInfo.m_resFriendAqua.m_strMainAquaID);
            if (D.L) Debug.Log("ItemId : " + AquaInfo.m_resFriendAqua.m_strItemID);
            if (D.L) Debug.Log("ItemCount : " + AquaInfo.m_resFriendAqua.m_iItemCount);
            if (D.L) Debug.Log("FishCount : " + AquaInfo.m_resFriendAqua.m_listAquaFish.Count);
			
			// Hide is deferred by one frame, so the callback runs while the popup still exists.
			Hide();

			if (m_delGoFriendAqua != null)
			{
				m_delGoFriendAqua();
			}
		});
	}

	public delegate void DelegateOnDeleteFriend (PopupFriendV3InfoCamera info);
	public DelegateOnDeleteFriend m_delOnDeleteFriend = null;
	void OnDeleteFriend ()
	{
        if (D.L) Debug.LogWarning("OnDeleteFriend()");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		Hub2Friend data = m_data.GetData();
        // With null data, nothing is sent.
        if (data == null)
        {
            if (D.L) Debug.LogError("data null");
            return;
        }

		FishingReqDelFriend fishingReqDelFriend = new FishingReqDelFriend();
		fishingReqDelFriend.m_nFriendHubUID = data.hub_uid;
		PhpManager.Instance.SendRequest(fishingReqDelFriend, (FishingResDelFriend res) => {
			if (res.IsReturnFail)
			{
                if (D.L) Debug.LogWarning("Fail");

				PopupCamera.InstantiateErrorMsg(res);
				return;
			}
            
			if (m_delOnDeleteFriend != null)
			{
				// The popup is not hidden here, so the callback decides what happens to it.
				m_delOnDeleteFriend(this);
			}
            else
            {
                if (D.L) Debug.LogError("m_delOnDeleteFriend null");
            }
		});
	}

	//----------------------------------------

	public static PopupFriendV3InfoCamera Instantiate()
	{
		Object prefab = Resources.Load("UI/PopupPanel/PopupFriendV3InfoCamera");
		if (null == prefab) 
		{
            if (D.L) Debug.LogError("Resources.Load(PopupFriendV3InfoCamera) fail");
			return null;
		}

		GameObject go = Instantiate(prefab) as GameObject;
		
		PopupFriendV3InfoCamera popup = go.GetComponent<PopupFriendV3InfoCamera>();
		if (null == popup) 
		{
			if (D.L) Debug.LogError("Resources.Load(PopupFriendV3InfoCamera) -> GetComponent<PopupFriendV3InfoCamera>() fail");
			// Destroys the instance when the prefab lacks this component, so nothing is left
			// behind.
			Destroy(go);
			return null;
		}
		
		return popup;
	}
}
