/*
 * Draws one aquarium entry in a list and turns taps on it into actions for the owning list. Init
 * takes the aquarium's picture index and slot capacity from GameData. The owner then sets the
 * current, active and default flags and the fish count, and Update redraws from them every frame
 * by swapping objects between layers and enabling buttons. Entering, moving fish, setting the main
 * aquarium and opening the shop are passed to the owner's delegates. Adding slots opens a
 * gold/cash purchase popup; a successful server reply raises capacity and raises
 * m_delSuccessAddSlot.
 */
using UnityEngine;

public class MyAquaListInfo : MonoBehaviour {
	public enum AquaListUIType {
		MyAquaList,
		MoveFish
	}
	
	enum ButtonColor {
		Blue,
		Green,
		Gray,
	}
	
	enum NotEnoughMoney {
		Cash,
		Gold
	}
	
	public GameObject m_goDefaultCheck;
	GameObject m_goDefaultCheckParent;
	
	GameObject m_goBackground;
	
	GameObject m_goBtnAquaShop;
	
	GameObject m_goAddSlot;
	
	public GameObject m_goCurrentAqua;	// 현재 선택된 아쿠아.
	
	public PackedSprite		m_spriteBackground;
	public PackedSprite		m_spriteBtnColor;
	public PackedSprite		m_spriteAquaImg;
	public UIButton			m_btnAction;
	public UIButton			m_btnAddSlot;
	public UIButton			m_btnAquaPicture;
	public UIButton			m_btnAquaShop;
	
	public SpriteText		m_textAquaName;
	public SpriteText		m_textBtnName;
	public SpriteText		m_textDefault;
	public SpriteText		m_textSlot;
	public SpriteText		m_textBuyAqua;
		
	/// <summary>
	/// Init stores this even when it is negative and then returns, so a negative entry keeps its
	/// other fields unset. SetUIType only sets the picture when the value is above zero.
	/// </summary>
	public int	m_iIndex;			// 아쿠아 리스트에서의 index. 
	
	public int	m_iAquaIndex;		// 실제 이미지 배경으로의 index. 
	public int	m_iUpgradeCnt;		// 업그레이드 횟수. 
	public int	m_iCurrFishCnt;		// 담겨져 있는 물고기 마릿수.
	public int	m_iMaxSlotCnt;		// 아쿠아 슬롯 수.
	public string	m_strAquaId;	// 아쿠아 ID. 
	
	public bool			m_bCurrentAqua;	// 현재 들어온 아쿠아인지 여부. 
	bool				m_bDefaultAqua;	// 기본 수조인지 여부. 
	bool				m_bActive;		// 활성화 된 아쿠아인지 여부. 
	/// <summary>
	/// Set by SetCurrFishCnt; OnTapButton refuses to move fish into a full aquarium.
	/// </summary>
	bool				m_bFullSlot;
	AquaListUIType		m_eAquaListUIType = AquaListUIType.MyAquaList;
	
	AquariumData	m_currAquaData;		// 현재 슬롯 정보.
	/// <summary>
	/// Filled by OnAddSlot and read by the purchase callbacks, so a purchase always applies the
	/// tier that was shown in the popup.
	/// </summary>
	AquariumData	m_nextAquaData;		// 다음 슬롯 정보.

    public delegate void DelegateDefault(MyAquaListInfo selectAqua);
    public DelegateDefault m_delSetDefault = null;

    public delegate void DelegateEnter(MyAquaListInfo selectAqua);
    public DelegateEnter m_delEnterAqua = null;

    public delegate void DelegateMoveFish(MyAquaListInfo moveAqua);
    public DelegateMoveFish m_delMoveFish = null;
	
	public delegate void DelegateSuccessAddSlot(MyAquaListInfo currAqua);
	public DelegateSuccessAddSlot m_delSuccessAddSlot = null;
	
	public delegate void DelegateGoShop(bool isOnlyShopMode);
	public DelegateGoShop m_delGoAquaShop = null;
	
	/// <summary>
	/// Points each button's callback target at this component and caches the GameObjects that the
	/// per-frame layer swaps act on.
	/// </summary>
	void Start() {
		m_btnAction.scriptWithMethodToInvoke = this;
		m_btnAddSlot.scriptWithMethodToInvoke = this;
		m_btnAquaPicture.scriptWithMethodToInvoke = this;
		m_btnAquaShop.scriptWithMethodToInvoke = this;
		
		m_goBackground = m_spriteBackground.gameObject;
		
		m_goBtnAquaShop = m_btnAquaShop.gameObject;
		
		m_goDefaultCheckParent = m_goDefaultCheck.transform.parent.gameObject;
		
		m_goAddSlot = m_btnAddSlot.gameObject;
	}
	
	public void Init(int idx, string strAquaId, int iUpgradeCnt, AquaListUIType eAquaListUIType) {
		m_iIndex = idx;
		
		if(idx < 0)
			return;
		
		if(D.L)
			Debug.Log("Aqua id : " + strAquaId);
		
		if(D.L)
			Debug.Log("Upgrade cnt : " + iUpgradeCnt);
		
		// The picture index is the 1-based position of strAquaId's run among consecutive equal
		// base IDs in ListAquarium. For base IDs A,A,B,C: A gives 1, B gives 2, C gives 3. If
		// there is no match, m_iAquaIndex keeps its previous value.
		int _aqua_index = 1; 
		string _strAquaID = null; 
		foreach(AquariumData _data in GameData.ListAquarium) {
			if(_data.m_strBaseID.CompareTo(strAquaId) == 0) {
				m_iAquaIndex = _aqua_index;
				break;
			}
			if(_strAquaID == null || _strAquaID.CompareTo(_data.m_strBaseID) != 0)
				_aqua_index++; 
			_strAquaID = _data.m_strBaseID; 
		}
		
		m_iUpgradeCnt = iUpgradeCnt;	// count 변경.
		m_strAquaId = strAquaId;	// id 변경. 
		

		m_currAquaData = GameData.GetAquarium(m_strAquaId); 
		// Each upgrade past the first adds two slots. With a base size of 10 and an upgrade count
		// of 3, the capacity is 10 + 2*2 = 14; with an upgrade count of 1 it is 10.
		m_iMaxSlotCnt = m_currAquaData.m_iMaxSize + ((m_iUpgradeCnt - 1) * 2);
				
		m_eAquaListUIType = eAquaListUIType;
			
		Localization.SetSpriteText(m_textAquaName, m_strAquaId);
		Localization.SetSpriteText(m_textDefault, "#AquaMainView");
	}

	public void ChangeUIType(AquaListUIType eAquaListUIType) {
		
		m_eAquaListUIType = eAquaListUIType;
		
		// MyAquaList re-enables the action button and sets both labels; MoveFish only relabels the
		// action button.
		switch(m_eAquaListUIType) {
			case AquaListUIType.MyAquaList:
				m_btnAction.controlIsEnabled = true;
				Localization.SetSpriteText(m_textBtnName, "#AquaEnter");
				Localization.SetSpriteText(m_textBuyAqua, "#BuyAquaNew");
				break;
			case AquaListUIType.MoveFish:
				Localization.SetSpriteText(m_textBtnName, "#AquaMoveTo");
				break;
		}
		
	}
	
	public void SetCurrFishCnt(int currFishCnt) {
		m_iCurrFishCnt = currFishCnt;
		
		string strSlot = Localization.Get("#AquaListFishQuantity");
		string strText;
		// A count at or above capacity shows MAX; for example 14 of 14 shows MAX and 9 of 14 shows
		// (9/14).
		if(m_iCurrFishCnt >= m_iMaxSlotCnt) {
			m_bFullSlot = true;
			strText = string.Format("[#82E6FF]{0} [#FFF2DE](MAX)", strSlot);
		}
		else {
			m_bFullSlot = false;
			strText = string.Format("[#82E6FF]{0} [#FFF2DE]({1}/{2})", strSlot, m_iCurrFishCnt, m_iMaxSlotCnt);
		}
		
		Localization.SetSpriteText(m_textSlot, strText);
	}
	
	public void SetCurrentAqua(bool bCurrAqua) {
		m_bCurrentAqua = bCurrAqua;
	
		// SetUIType repeats this swap every frame; calling it here applies the change at once.
		if(m_bCurrentAqua)	
			UnityUtil.SetLayerRecursively(m_goCurrentAqua, 13);
		else
			UnityUtil.SetLayerRecursively(m_goCurrentAqua, 14);
	}
	
	public void SetActive(bool bActive) {
		m_bActive = bActive;
	}
	
	public void SetDefaultAqua(bool bDefault) {
		m_bDefaultAqua = bDefault;

		ChangeUIType(this.m_eAquaListUIType);
	}
	
	/// <summary>
	/// Runs after SetUIType in Update. In MyAquaList, SetUIType has just enabled the picture
	/// button, and this step disables it again for the active default aquarium so the main aquarium
	/// can't be chosen twice.
	/// </summary>
	void ShowDefaultCheck() {
		// In fish-move mode the whole default-mark group is moved to layer 14; SetMyAquaListUI
		// moves it back to 13 when the mode returns.
		if(m_eAquaListUIType == AquaListUIType.MoveFish) {
			UnityUtil.SetLayerRecursively(this.m_goDefaultCheckParent, 14);
			return;
		}
		
		if(this.m_goDefaultCheck != null) {
			bool isDefault = m_bActive && m_bDefaultAqua; 
			if(isDefault) m_btnAquaPicture.controlIsEnabled = false; 
			else          m_btnAquaPicture.controlIsEnabled = true; 
			
			if(isDefault)
				UnityUtil.SetLayerRecursively(m_goDefaultCheck, 13);
			else
				UnityUtil.SetLayerRecursively(m_goDefaultCheck, 14);
		}
	}
	
	/// <summary>
	/// PlayAnim with a ButtonColor value followed by PauseAnim holds the frame sprite on that
	/// colour. An inactive entry moves its background to layer 14 and its shop button to layer 8.
	/// </summary>
	void SetMyAquaListUI() {
		UnityUtil.SetLayerRecursively(m_goDefaultCheckParent, 13);
		
		if(m_bActive) {
			m_btnAction.controlIsEnabled = true;
			
			m_spriteBtnColor.PlayAnim((int)ButtonColor.Blue);
			m_spriteBtnColor.PauseAnim();
			UnityUtil.SetLayerRecursively(m_goBtnAquaShop, 14);
		} else {
			UnityUtil.SetLayerRecursively(m_goBackground, 14);
			UnityUtil.SetLayerRecursively(m_goBtnAquaShop, 8);
		}
	}
	
	void SetMoveFishUI() {
		UnityUtil.SetLayerRecursively(m_goBtnAquaShop, 14);
		
		if(m_bCurrentAqua) {
			m_spriteBtnColor.PlayAnim((int)ButtonColor.Gray);
		}
		else {
			m_spriteBtnColor.PlayAnim((int)ButtonColor.Green);
		}
		
		m_spriteBtnColor.PauseAnim();
	}
	
	/// <summary>
	/// Runs every frame, so GameData.GetAquaUpgradeData is queried every frame. The add-slot button
	/// stays shown only while a next tier exists for the current capacity.
	/// </summary>
	void SetUIType() {
		if(m_iIndex > 0) {
			m_spriteAquaImg.PlayAnim(m_iAquaIndex);
			m_spriteAquaImg.PauseAnim();
		}

		if(m_strAquaId == string.Empty) {
			m_goAddSlot.active = false;
		}
		else {
			AquariumData data = GameData.GetAquaUpgradeData(m_strAquaId, m_iMaxSlotCnt);		// 다음 슬롯 정보.
			m_goAddSlot.active = (data != null);	
		}
		
		
		if(m_bCurrentAqua)	
			UnityUtil.SetLayerRecursively(m_goCurrentAqua, 13);
		else
			UnityUtil.SetLayerRecursively(m_goCurrentAqua, 14);
		
		
		switch(m_eAquaListUIType) {
			case AquaListUIType.MyAquaList:
				m_btnAquaPicture.controlIsEnabled = true;
				SetMyAquaListUI();
				break;
			
			case AquaListUIType.MoveFish:
				m_btnAquaPicture.controlIsEnabled = false;
				SetMoveFishUI();
				break;
		}
	}
	
	/// <summary>
	/// Order matters: ShowDefaultCheck must run after SetUIType to override SetUIType's button
	/// enabling.
	/// </summary>
	void Update() {
		SetUIType();
		
		ShowDefaultCheck();
	}
	
	void OnAquaShop() {
		if(D.L)
			Debug.Log("OnAquaShop");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if(m_delGoAquaShop != null)
			m_delGoAquaShop(false);
	}
	
	/// <summary>
	/// Sends the aquarium's base ID to the server, but on success stores the full m_strAquaId
	/// locally. m_delSetDefault fires straight after the request is sent, before any reply and
	/// whatever its outcome.
	/// </summary>
	void OnTapPicture() {
		if(m_eAquaListUIType == AquaListUIType.MoveFish)
			return; //  물고기 이동 시엔 대표 수조를 설정 할 수 없도록 처리
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if(D.L)
			Debug.Log("OnTapPicture");
		
		FishingReqSetMainAqua req = new FishingReqSetMainAqua();
		req.m_strMainAquaID = GameData.GetAquarium(m_strAquaId).m_strBaseID;

		if(D.L)
			Debug.Log("req.m_strMainAquaID : " + req.m_strMainAquaID);

		PhpManager.Instance.SendRequest(req, (FishingResSetMainAqua res) => {
			if(res.IsReturnFail) {
				if(D.L)
					Debug.LogWarning("Send packet error!(main aqua id)");
				
				return;
			}
			
			UserInfo.Data.m_strMainAquaID = m_strAquaId;
			UserInfo.Save();
			
			if(D.L)
				Debug.Log("m_strMainAquaID : " + m_strAquaId);
		});
		
		if(m_delSetDefault != null)
			m_delSetDefault(this);
	}
	
	/// <summary>
	/// In MyAquaList this always enters. In MoveFish, a full aquarium and the current aquarium each
	/// show a message popup, and only other aquariums are passed to m_delMoveFish.
	/// </summary>
	void OnTapButton() {
		if(D.L)
			Debug.Log("OnTapButton");
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if(m_eAquaListUIType == AquaListUIType.MyAquaList) {
			m_delEnterAqua(this);
		}
		else if(m_bFullSlot) {
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
			ShowPopup("#AquaFullSlotMsg", "#QuestDone_OK");
		}
		else if(m_bCurrentAqua) {
			ShowPopup("#AquaCurrentMsg", "#QuestDone_OK");
		}
		else {
			m_delMoveFish(this);
		}
	}
	
	/// <summary>
	/// Public entry to the same add-slot flow as the button.
	/// </summary>
	public void ShowPopupAddSlot() {
		OnAddSlot();
	}
	
	/// <summary>
	/// The next tier is looked up by current capacity, and null means no further upgrade. For
	/// example, capacity 14 with a next tier of 16 shows +2 slots and a total of 16.
	/// </summary>
	void OnAddSlot() {
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		AquariumData data = GameData.GetAquaUpgradeData(m_strAquaId, m_iMaxSlotCnt);		// 다음 슬롯 정보.
		
		if(data == null) {
			if(D.L)
				Debug.Log("Full slot");
			return;
		}
		m_nextAquaData = data;

		if(D.L)
			Debug.Log("OnAddSlot");
		
		int iAddSlotCnt = m_nextAquaData.m_iMaxSize - m_iMaxSlotCnt;
		int iTotalSlot = m_nextAquaData.m_iMaxSize;
		
		string strProperties = Localization.Get("#PauseV2Aquarium");
		string strCnt = string.Format("{0} [#FFFFFF]({1}/{2})", strProperties, m_iCurrFishCnt, m_iMaxSlotCnt);
		
		PopupAquaCamera popup = PopupAquaCamera.Instantiate();
		popup.Init(m_nextAquaData);
		popup.m_delegateHide = DelegateAquaHide;
        popup.m_delegateCommand2 = DelegateAquaCommand2;
		
		popup.m_iAquaImgNum = m_iAquaIndex;
		popup.m_textAquaName1.LocalizedText = Localization.Get(m_strAquaId);
		popup.m_textAquaName2.LocalizedText = strCnt;

		popup.m_textAquaGold.Text = string.Format("{0:n0}", m_nextAquaData.m_iGoldPrice); 
		popup.m_textAquaCash.Text = string.Format("{0:n0}", m_nextAquaData.m_iCashPrice);
		popup.m_textBuySlotDesc1.LocalizedText = Localization.Get("#BuyAquaSlot", iAddSlotCnt);
		popup.m_textBuySlotDesc2.LocalizedText = Localization.Get("#BuyAquaSlotDESC", iTotalSlot);
		
		popup.Show(PopupAquaUIType.BuySlot);
	}

	void DelegateClose() {
	}

	/// <summary>
	/// Message popup with one button; its command callback just closes it.
	/// </summary>
	void ShowPopup(string strMsg, string strYes) {
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = DelegateHide;
		popup.m_delegateCommand = DelegateCommand;
		
		Localization.SetSpriteText(popup.m_textContents, strMsg);
		Localization.SetSpriteText(popup.m_buttonYes, strYes);
		popup.Show();
	}
	
	/// <summary>
	/// Both shops get the same empty close callback.
	/// </summary>
	void ShowPopupMoneyShop(NotEnoughMoney type) {
		if(type == NotEnoughMoney.Cash) {
			PopupCashV2Camera popupCashShop = PopupCashV2Camera.InstantiateCashShop();
			popupCashShop.m_delegateClose = DelegateClose;
			popupCashShop.Show();
		}
		else {
			PopupCashV2Camera popupGoldShop = PopupCashV2Camera.InstantiateGoldShop();
			popupGoldShop.m_delegateClose = DelegateClose;		
			popupGoldShop.Show();
		}
	}
	
	/// <summary>
	/// The Yes button's callback hides this popup and, on yes, opens the matching shop.
	/// </summary>
	void ShowPopupNotEnoughMoney(NotEnoughMoney type) {
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = DelegateHide;
		
		if(type == NotEnoughMoney.Cash) {
			popup.m_delegateCommand = DelegateCommandBuyCash;
	
			Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughCash");
			Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreCash");
		}
		else {
			popup.m_delegateCommand = DelegateCommandBuyGold;
			
			Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughGold");
			Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreGold");
		}
		
		popup.Show();
	}
	
	void DelegateHide(PopupCamera _popup) {
	}
	
	void DelegateCommand(PopupCamera popup, bool yes) {
		popup.Hide();
	}

	void DelegateCommandBuyCash(PopupCamera popup, bool yes) {
		popup.Hide();
		if (yes) {
			ShowPopupMoneyShop(NotEnoughMoney.Cash);
		}
	}
	
	void DelegateCommandBuyGold(PopupCamera popup, bool yes) {
		popup.Hide();
		if(yes) {
			ShowPopupMoneyShop(NotEnoughMoney.Gold);
		}
	}
	
	void DelegateCommandHide(PopupCamera popup, bool yes) {
		popup.Hide();
	}
	
	void DelegateAquaHide(PopupAquaCamera _popup) {
	}
	
	/// <summary>
	/// If neither currency is chosen, the popup closes. If both flags are set, gold wins. When the
	/// local balance is short, a not-enough-money popup opens and the return leaves the purchase
	/// popup open. Otherwise the popup closes right after the request is sent, before the reply
	/// arrives.
	/// </summary>
	void DelegateAquaCommand2(PopupAquaCamera popup, bool gold, bool cash) {
		int iGold = m_nextAquaData.m_iGoldPrice;
		int iCash = m_nextAquaData.m_iCashPrice;
		
		if(!gold && !cash) {
			popup.Hide();
			return;
		}
		
		if(gold) {
			if(D.L) Debug.Log("current my gold : " + UserInfo.Data.m_iGold);
			if(D.L) Debug.Log("next aqua slot gold price : " + iGold);
			
			if(UserInfo.Data.m_iGold < iGold) {
				ShowPopupNotEnoughMoney(NotEnoughMoney.Gold);
				return;
			}
			
			FishingReqBuyCashItem req = new FishingReqBuyCashItem();
			
			req.m_strAquaID = m_nextAquaData.m_strBaseID;
			req.m_iAquaSize = m_nextAquaData.m_iMaxSize;
			req.m_iAquaUpgrade = GameData.GetAquaUpgradeNum(m_nextAquaData);
			// Gold purchases send a cash price of zero; the cash branch sets no gold price.
			req.m_iCashPrice = 0; 
			req.m_iGoldPrice = iGold;
			req.m_strAction = "BUY_AQUASLOT";
		
			PhpManager.Instance.SendRequest(req, Delegate_ResBuyGoldItem);
		}
		else if(cash) {
			if(UserInfo.Data.m_iCash < iCash) {
				ShowPopupNotEnoughMoney(NotEnoughMoney.Cash);
				return;
			}
			
			FishingReqBuyCashItem req = new FishingReqBuyCashItem();
			
			req.m_strAquaID = m_nextAquaData.m_strBaseID;
			req.m_iAquaSize = m_nextAquaData.m_iMaxSize;
			req.m_iAquaUpgrade = GameData.GetAquaUpgradeNum(m_nextAquaData);
			req.m_iCashPrice = m_nextAquaData.m_iCashPrice; 
			req.m_strAction = "BUY_AQUASLOT";
		
			PhpManager.Instance.SendRequest(req, Delegate_ResBuyCashItem);
		}
		
		popup.Hide();
	}
	
	void ShowPopupWaitFailed() {
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = DelegateHide;
		popup.m_delegateCommand = DelegateCommandHide;
		
		Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail");
		Localization.SetSpriteText(popup.m_buttonYes, "#QuestDone_OK");
		popup.Show();
	}
	
	/// <summary>
	/// Returns true only on success. The code logs return code -2 as not enough cash and opens the
	/// cash shop directly. It logs -3 as not enough gold and opens the gold shop only if that shop
	/// is enabled, otherwise it shows a message. Any other failure shows the generic failure popup.
	/// </summary>
	bool CheckError(FishingResBuyCashItem res) {
		if(res.IsReturnFail) {
			if(res.IsReturn(-2)) {
				if(D.L) Debug.LogWarning("ReturnCode_Fail_NotEnoughCash");
				ShowPopupMoneyShop(NotEnoughMoney.Cash);
			}
			else if(res.IsReturn(-3)) {
				if(D.L) Debug.LogWarning("ReturnCode_Fail_NotEnoughGold");
				
				if(PopupCashV2Camera.EnableGoldShop)
					ShowPopupMoneyShop(NotEnoughMoney.Gold);
				else
					PopupCamera.InstantiateSimple("#BuyWaitFail_NotEnoughGold");
			}
			else {
				ShowPopupWaitFailed();
			}
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// On success, capacity jumps to the tier's max size and the upgrade count rises by one.
	/// SetCurrFishCnt then recomputes the full flag and the slot text, and the next Update looks up
	/// the following tier.
	/// </summary>
	void Delegate_ResBuyGoldItem(FishingResBuyCashItem res) {
		if(!CheckError(res)) return;

		m_iMaxSlotCnt = m_nextAquaData.m_iMaxSize;
		++m_iUpgradeCnt;
		
		UserInfo.Save();
	
		SetCurrFishCnt(m_iCurrFishCnt);
		 
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
		
		if(m_delSuccessAddSlot != null)
			m_delSuccessAddSlot(this);
	}
	
	/// <summary>
	/// Same steps as the gold reply, reached through the cash branch.
	/// </summary>
	void Delegate_ResBuyCashItem(FishingResBuyCashItem res) {
		if(!CheckError(res)) return;

		m_iMaxSlotCnt = m_nextAquaData.m_iMaxSize;
		
		if(D.L) Debug.LogWarning("max slot : " + m_iMaxSlotCnt);
		++m_iUpgradeCnt;
		
		UserInfo.Save();
		
		SetCurrFishCnt(m_iCurrFishCnt);
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
		
		if(m_delSuccessAddSlot != null)
			m_delSuccessAddSlot(this);
	}
}
