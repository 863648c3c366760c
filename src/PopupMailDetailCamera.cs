/*
 * Shows one mail's detail popup. Init fills the title, subject, date, reward icon, grade tint and
 * count from a FishingMail, and copies the take-button state of the list row it came from. Show
 * and Hide are coroutines: they push or pop the popup on PopupCameraManager, fade a dark backdrop
 * and bring in or dismiss the panel, and Hide finally destroys the object. Taking the reward first
 * checks inventory slot room and then sends a take request; on success SetComplete disables the
 * row's buttons, closes the popup and announces the item, while a failure opens a one-button
 * popup. Init must run before Show, since every setup step reads the mail.
 */
using UnityEngine;
using System.Collections;

public class PopupMailDetailCamera : MonoBehaviour, IPopupCamera
{
    public const int CreateType_Normal = 0;
    public const int CreateType_FriendEnergy = 1;
    public const int CreateType_Contest = 6;
    /// <summary>
    /// List row that opened this popup. Init reads its button states and SetComplete disables them,
    /// so it must be non-null.
    /// </summary>
    private MailBoxV2ListItem m_listMailItem;
    public UIPanel m_panel;
    public Transform m_tmRewardItemBG;
    public SpriteRoot m_imgBlack;
    public SpriteText m_textTitle;
    public SpriteText m_textDesc;
    public SpriteText m_textSubject;
    public SpriteText m_textSubjectContents;
    public SpriteText m_textMailDate;
    public SpriteText m_textMailDateContents;
    public SpriteText m_textRewardTitle;
    public SpriteText m_textBtnTake;
    public SpriteText m_textBtnTakeCont;
    public UIButton m_btnTakeItem;
    public UIButton m_btnSelectItem;
    public SpriteText m_textReward;
    public SpriteText m_textRewardCnt;
    public DelegateGoMyInven m_delGoMyInven;
    private GameObject m_RewardIconObj;
    public PackedSprite m_spriteGrade;
    /// <summary>
    /// Mail being shown; set in Init and read by every setup step, OnSelectItem and TakeItem.
    /// </summary>
    private FishingMail m_fishingMail;
    /// <summary>
    /// Shop data built from the mail's item ID; it supplies the title and the reward name.
    /// </summary>
    private ShopItemData m_data;
    /// <summary>
    /// These callbacks default to empty delegates, so they can be invoked without a null check.
    /// m_delegateClose runs in HideAfter, m_delegateCommand(true) runs before a take, and
    /// m_delReceive runs after a successful take.
    /// </summary>
    public DelegateClose m_delegateClose = delegate{};
    public DelegateCommand m_delegateCommand = delegate(bool bBtnTakeClick) {
    };
    public DelegateReceive m_delReceive = delegate{};
    /// <summary>
    /// Backdrop fade, created in Awake with a 0.2 second duration and advanced each frame in
    /// Update.
    /// </summary>
    private TimeAnimation m_aniBlack = TimeAnimation.Empty;
	
    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// Alpha is half the animation value, so a fully shown backdrop (v = 1) sits at 0.5. It is
		// resized to 1.1 times full size and enabled when showing starts, and disabled once hiding
		// ends.
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
		if( ani == TimeAnimation.Ani.Show ) {
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			m_imgBlack.gameObject.SetActive(true);
		} else if( ani == TimeAnimation.Ani.EndHide ) {
			m_imgBlack.gameObject.SetActive(false);
		}
	}

    public Camera GetCamera()
    {
        return camera;
    }

    public void OnEscape()
    {
        if (D.L)
        {
            Debug.Log("OnEscape");
        }
    }
    private void Awake()
    {
        // HideJust starts the backdrop hidden without animating.
        m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));
        m_aniBlack.HideJust();
    }
    private void Start()
    {
        UnityUtil.CheckRenderCamera(this, camera);
        UnityUtil.SetButtonScript(this);
    }
    private void Update()
    {
        m_aniBlack.Update();
    }
    public void Init(FishingMail fishingMail, MailBoxV2ListItem listItem)
    {
        m_listMailItem = listItem;
        // Both buttons call back into this component.
        m_btnSelectItem.scriptWithMethodToInvoke = base.gameObject.GetComponent<PopupMailDetailCamera>();
        m_btnTakeItem.scriptWithMethodToInvoke = base.gameObject.GetComponent<PopupMailDetailCamera>();
        m_fishingMail = fishingMail;
        m_data = ShopItemData.Create(fishingMail.m_strItemID);
        Color whiteColor = Color.white;
        Color blackColor = new Color(0.435f, 0.223f, 0f);
        m_textRewardCnt.OutlineTextColor = whiteColor;
        m_textRewardCnt.OutlineLineColor = blackColor;
        // The three setup calls read m_fishingMail and m_data, so they must come after both are
        // assigned.
        this.SetItemGradeUI();
        this.SetRewardItemIcon();
        this.SetDefaultText();
        // Mirrors the list row: energy mails follow the row's energy button and other mails follow
        // its item button. If that button is already disabled, the popup's take button is also
        // disabled and moved to layer 14.
        if (GameData.IsEnergy(fishingMail.m_strItemID))
        {
            if (!m_listMailItem.m_btnTakeEnergy.controlIsEnabled)
            {
                m_btnTakeItem.controlIsEnabled = false;
                UnityUtil.SetLayerRecursively(m_btnTakeItem.gameObject, 14);
            }
        }
        else if (! m_listMailItem.m_btnTakeItem.controlIsEnabled)
        {
            m_btnTakeItem.controlIsEnabled = false;
            UnityUtil.SetLayerRecursively(m_btnTakeItem.gameObject, 14);
        }
    }
    private void SetItemGradeUI()
    {
        ShopItemData pid = null;
        if (D.L)
        {
            Debug.Log(m_fishingMail.m_strItemID);
        }
        // A null or empty item ID returns early and leaves the grade sprite untouched.
        if(m_fishingMail.m_strItemID == null || m_fishingMail.m_strItemID == string.Empty)
        {
            return;
        }
        string item_id = m_fishingMail.m_strItemID;
        pid = ShopItemData.Create(item_id);
        // Boosters and any non-etc item get their grade color; non-booster etc items are tinted
        // white.
        if (GameData.IsBooster(item_id) || !GameData.IsEtc(item_id))
        {
            m_spriteGrade.SetColor(ShopInfo.GetGradeColor(pid.m_iGrade));
        }
        else
        {
            m_spriteGrade.SetColor(Color.white);
        }
        // Gold rewards move the select button to layer 14 and the take-button text to layer 13.
        if(GameData.IsGold(item_id))
        {
            UnityUtil.SetLayerRecursively(m_btnSelectItem.gameObject, 14);
            UnityUtil.SetLayerRecursively(m_textBtnTakeCont.transform, 13);
        }
    }
    private void SetRewardItemIcon()
    {
        string strID = m_fishingMail.m_strItemID;
        string path = GameData.GetIconPath(strID);
        if (D.L)
        {
            Debug.Log("item icon path : " + path);
        }
        if (path == string.Empty && D.L)
        {
            Debug.LogError("Not found item. " + strID);
        }
        // A missing icon path or a failed load is reported only through logs gated by D.L.
        Object res = Resources.Load(path);
        if (res == null && D.L)
        {
            Debug.LogError("Load fail. " + path);
        }
        // The icon is parented under the reward background, scaled to 65% on x and y, and offset
        // -0.5 on z.
        this.m_RewardIconObj = Object.Instantiate(res) as GameObject;
        this.m_RewardIconObj.transform.parent = this.m_tmRewardItemBG.transform;
        Vector3 itemscale = new Vector3(0.65f, 0.65f, 1.0f);
        Vector3 itempos = new Vector3(0, 0, -0.5f);
        this.m_RewardIconObj.transform.localScale = itemscale;
        this.m_RewardIconObj.transform.localPosition = itempos;
    }
    private void SetDefaultText()
    {
        m_textTitle.LocalizedText = this.m_data.m_strName;
        m_textSubject.LocalizedText = "#Mail_SendTitle";
        // German and French text gets a line spacing of 0.75 for the subject body.
        if (Localization.IsDE || Localization.IsFR)
        {
            m_textSubjectContents.lineSpacing = 0.75f;
        }
        // The mail body is stored as a localization key and resolved here, while the date is shown
        // exactly as stored.
        m_textSubjectContents.LocalizedText = Localization.Get(this.m_fishingMail.m_strContents);
        m_textDesc.LocalizedText = string.Empty;
        m_textMailDate.LocalizedText = "#Mail_SendDate";
        m_textMailDateContents.LocalizedText = this.m_fishingMail.m_strDate;
        m_textRewardTitle.LocalizedText = Localization.Get("#FirstScene_Reward") + " : ";
        m_textReward.LocalizedText = this.m_data.m_strName;
        // For three items the count reads "x 3".
        m_textRewardCnt.Text = "x " + this.m_fishingMail.m_iItemCount.ToString();
        m_textBtnTake.LocalizedText = "#Mail_Receive";
    }
    public void Show() {
        StartCoroutine(ShowAfter());
    }

    /// <summary>
    /// Waits one frame, then registers with PopupCameraManager, fades the backdrop in and brings in
    /// the panel.
    /// </summary>
    IEnumerator ShowAfter() {
        yield return null;

        PopupCameraManager.Push(this, GetType().ToString());

        m_aniBlack.Show();

        m_panel.BringIn();
    }

    public void Hide() {
        StartCoroutine(HideAfter());
    }

    /// <summary>
    /// Pops from the manager at once. A frame later it runs the close callback, dismisses the
    /// panel, starts the backdrop fade-out and destroys the popup object.
    /// </summary>
    IEnumerator HideAfter() {
        PopupCameraManager.Pop(this);

        yield return null;

        m_delegateClose();

        m_panel.Dismiss();

        m_aniBlack.Show(false);
        
        DestroyImmediate(gameObject);
    }
    /// <summary>
    /// Notifies the owner with true before attempting the take.
    /// </summary>
    private void OnBtnTake()
    {
        if (D.L)
        {
            Debug.Log("OnBtnRight()");
        }
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        m_delegateCommand(true);
        this.TakeItem();
    }
    private void OnClose()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        this.Hide();
    }
    /// <summary>
    /// Loads the popup prefab from Resources and returns its component. Returns null when the
    /// prefab is missing, or when the instance lacks the component, in which case the instance is
    /// destroyed.
    /// </summary>
    public static PopupMailDetailCamera Instantiate()
    {
        Object res = Resources.Load("UI/PopupPanel/PopupMailDetailCamera");
        if(null == res)
        {
            if (D.L)
            {
                Debug.LogError("Resources.Load(PopupMailDetailCamera) fail");
            }
            return null as PopupMailDetailCamera;
        }
        GameObject go = Object.Instantiate(res) as GameObject;
        PopupMailDetailCamera comp = go.GetComponent<PopupMailDetailCamera>();

        if (null == (Object)comp)
        {
            if (D.L)
            {
                Debug.LogError("Resources.Load(PopupMailDetailCamera) -> GetComponent<PopupMailDetailCamera>() fail");
            }
            Destroy(go);
            return null;
        }
        return comp;
    }
    private void OnSelectItem()
    {
        if(D.L)
        {
            Debug.Log("OnSelectItem");
        }
        string strID = this.m_fishingMail.m_strItemID;
        string strAttr = this.m_fishingMail.m_strItemAttr;
        int itemcount = this.m_fishingMail.m_iItemCount;
        // Items without shop data open nothing. Otherwise an item detail popup opens with the
        // mail's ID, count and attribute in the Shop box, with -1 as the third argument.
        ShopItemData SID = ShopItemData.CreateOrNull(strID);
        if(null == (SID as ShopItemData))
        {
            return;
        }
       
        PopupItemDetailCamera comp = PopupItemDetailCamera.Instantiate();
        comp.m_delHide = delegate(PopupItemDetailCamera me) { };
        comp.Show(strID, itemcount, -1, strAttr, Box.Shop);
    }
    /// <summary>
    /// Counts the inventory slots needed: zero for non-booster etc items, one for rods and reels,
    /// and one for anything else the user does not already own.
    /// </summary>
    private void TakeItem()
    {
        int needSlotCount = 0;
        string itemId = m_fishingMail.m_strItemID;
        
        if (!GameData.IsBooster(itemId) && GameData.IsEtc(itemId))
        {
            needSlotCount = 0;
        }
        else if (GameData.IsRod(itemId) || GameData.IsReel(itemId))
        {
            ++needSlotCount;
        }
        else if (!UserInfo.Instance.IsExists(m_fishingMail.m_strItemID))
        {
            ++needSlotCount;
        }

        // Example: with 20 rod slots and 20 owned items, a rod needs 21 slots. Since 20 < 21, the
        // full-slot popup opens and no request is sent.
        if (needSlotCount > 0 && (UserInfo.Data.m_iSlotRod < (UserInfo.Data.m_listItem.Count + needSlotCount)))
        {
            this.Popup_FullSlot();
            return;
        }

        FishingReqTakeMailItem req = new FishingReqTakeMailItem();
        // The UID list is comma-terminated; mail 57 sends "57,".
        req.m_strTakeMailUIDS = string.Format("{0},", m_fishingMail.m_nMailUID);
        // On success the take button is disabled and SetComplete updates the row and starts hiding
        // the popup. m_delReceive fires in the same callback after that.
        PhpManager.Instance.SendRequest(req, delegate(FishingResTakeMailItem res) {
            if (res.IsReturnFail)
            {
                Popup_BuyFail();
                return;
            }
            m_btnTakeItem.controlIsEnabled = false;
            SetComplete();

            if(m_delReceive != null)
                m_delReceive();
        });
    }
    private void Popup_FullSlot()
    {
        PopupCamera popup = PopupCamera.Instantiate();
        Localization.SetSpriteText(popup.m_textContents, "#GachaFullSlotMsg");
        Localization.SetSpriteText(popup.m_buttonYes, "#GachaFullSlotOK");
        popup.m_buttonYes.LocalizedText = "#GachaFullSlotOK";
        if (D.L)
        {
            Debug.LogWarning("ButtonYes");
        }
        popup.m_delegateHide = delegate(PopupCamera p) {

        };
        // Either button closes this popup. Only yes, with m_delGoMyInven assigned, jumps to the
        // inventory.
        popup.m_delegateCommand = delegate(PopupCamera p, bool yes) {
            popup.Hide();
            if (yes && m_delGoMyInven != null)
            {
                if(D.L)
                {
                    Debug.LogError("OnMyInven");
                }
                m_delGoMyInven();
            }
        };
        popup.Show();
    }
    private void Popup_BuyFail()
    {
        PopupCamera popupFail = PopupCamera.Instantiate();
        popupFail.m_textContents.LocalizedText = "#Fail";
        popupFail.m_buttonYes.LocalizedText = "#QuestDone_OK";
        popupFail.m_delegateHide = delegate(PopupCamera a) {
        };
        popupFail.m_delegateCommand = delegate(PopupCamera p, bool yes)
        {
            popupFail.Hide();
        };
        popupFail.Show();
    }
    /// <summary>
    /// Disables the row's item, energy and reply buttons and the popup's take button, moving each
    /// to layer 14, and moves the row's inactive-button object to layer 13. It then starts hiding
    /// and shows the item-received notice.
    /// </summary>
    public void SetComplete()
    {
        m_listMailItem.m_btnTakeItem.controlIsEnabled = false;
        UnityUtil.SetLayerRecursively(m_listMailItem.m_btnTakeItem.gameObject, 14);

        m_listMailItem.m_btnTakeEnergy.controlIsEnabled = false;
        UnityUtil.SetLayerRecursively(m_listMailItem.m_btnTakeEnergy.gameObject, 14);

        m_listMailItem.m_btnReplyEnergy.controlIsEnabled = false;
        UnityUtil.SetLayerRecursively(m_listMailItem.m_btnReplyEnergy.gameObject, 14);

        UnityUtil.SetLayerRecursively(m_listMailItem.m_objInactiveBtn, 13);

        m_btnTakeItem.controlIsEnabled = false;
        UnityUtil.SetLayerRecursively(m_btnTakeItem.gameObject, 14);

        Hide();

        PopupCamera.InstantiateSimple("#MAIL_ITEM_GET");
    }
    public delegate void DelegateClose();
    public delegate void DelegateCommand(bool bBtnTakeClick);
    public delegate void DelegateGoMyInven();
    public delegate void DelegateReceive();
}
