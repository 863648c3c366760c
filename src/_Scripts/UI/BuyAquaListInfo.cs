/*
 * Shows one aquarium row in the shop and runs its gold purchase. Init fills the labels from the
 * aquarium's data, while Update re-applies the sprite frames for the current AquaShopUIType every
 * frame. Tapping the button opens a buy popup. Confirming with enough gold sends a BUY_AQUA
 * request. A successful response switches the row to SoldOut and calls m_delBuyAquaSuccess. A
 * failed one opens a popup that either leads to the cash shop or just reports the failure.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Aqua V2 Shop List Item
/// </summary>
public class BuyAquaListInfo : MonoBehaviour {

	public delegate void DelegateBuyAquaSuccess(BuyAquaListInfo buyInfo);

	private GameObject			m_goTextBuyAqua		= null;
	private GameObject 			m_goBtnAquaShop	= null;
	
	public PackedSprite 		m_spriteBackground 			= null;
	public PackedSprite 		m_spriteBtnColor			= null;
	public PackedSprite			m_spriteIconGold			= null;
	public PackedSprite			m_spriteAquaImg				= null;
	
	public UIButton   			m_btnAction 				= null;

	public SpriteText 			m_textAquaName 				= null;
	public SpriteText 			m_textSlotInfo				= null;
	public SpriteText 			m_textCost					= null;
	public SpriteText 			m_textBuyBtnName			= null;

	public int					m_iIndex			= -1;
	public int					m_iPicNum			= -1;
	public int					m_iGoldPrice		= -1;
	public string				m_strAquaId			= null;

	private bool				m_bActive			= true;
	
	private AquaShopUIType		m_eAquaShopUIType;
	private AquariumData 		m_currAquaData 		= null;

	public DelegateBuyAquaSuccess m_delBuyAquaSuccess = null;
	
	void Start () 
	{
		// Lets the button call its configured handler method on this component, which is how
		// OnTapButton is reached.
		m_btnAction.scriptWithMethodToInvoke = this;
	}

	public void Init(int index, int picNum, string strAquaId, int goldPrice, AquaShopUIType eType)
	{
		m_iIndex 		= index;
		m_iPicNum 		= picNum;
		m_iGoldPrice 	= goldPrice;
		m_strAquaId 	= strAquaId;
		m_eAquaShopUIType = eType;
		
		m_currAquaData 	= GameData.GetAquarium(m_strAquaId);

		// The slot text gets the aquarium's base size and 20, the same slot cap AquaV2ListItem
		// uses for its Max display.
		string str_szie = Localization.Get("#AquaListSlot", m_currAquaData.m_iMaxSize, 20);

		m_textAquaName.Text 	= Localization.Get(m_strAquaId);
		m_textSlotInfo.Text 	= str_szie;
		
		m_textCost.Text 		= string.Format("{0:n0}", m_iGoldPrice);

		m_textBuyBtnName.Text 	= Localization.Get("#BuyButton2");

		// Color takes channels from 0 to 1, so each 0–255 value is divided by 255.
		m_textAquaName.Color = new Color(255.0f/255.0f, 243.0f/255.0f, 223.0f/255.0f);
		m_textSlotInfo.Color = new Color(131.0f/255.0f, 229.0f/255.0f, 255.0f/255.0f);
		
		ChangeUIType(m_eAquaShopUIType);
	}
	
	public void ChangeUIType(AquaShopUIType eType)
	{
		m_eAquaShopUIType = eType;

		// Only SoldOut changes the labels and button here; the other types differ only in the
		// sprite frames UpdateUI picks.
		if(m_eAquaShopUIType == AquaShopUIType.SoldOut)
		{
			UnityUtil.SetLayerRecursively(m_spriteIconGold, GameLayer.iQuariumInVisibleLayer);
			
			m_textBuyBtnName.transform.localPosition =new Vector3(0.0f, 0.0f, -0.1f);
			Localization.SetSpriteText(m_textBuyBtnName, "#BuyComplete");
		
			m_btnAction.controlIsEnabled = false;
		}
	}

	private void UpdateUI()
	{
		if(m_spriteBackground == null)
		{
			return;
		}
		
		// m_iIndex starts at -1, so the picture frame is chosen only once Init has set a
		// non-negative index.
		if(m_spriteAquaImg != null && m_iIndex >= 0)
		{
			m_spriteAquaImg.PlayAnim(m_iPicNum);
			m_spriteAquaImg.PauseAnim();
		}
		
		// The enum's numeric value is used directly as the animation index, so its order must
		// match the frames of all three sprites; None leaves the sprites as they are.
		int iAniIdx = (int)m_eAquaShopUIType;
		
		if(iAniIdx == (int)AquaShopUIType.None)
		{
			return;
		}

		
		m_spriteBackground.PlayAnim(iAniIdx);
		m_spriteBackground.PauseAnim();

		m_spriteBtnColor.PlayAnim(iAniIdx);
		m_spriteBtnColor.PauseAnim();

		m_spriteIconGold.PlayAnim(iAniIdx);
		m_spriteIconGold.PauseAnim();
		
		if(m_eAquaShopUIType == AquaShopUIType.Initialize)
		{
			m_textBuyBtnName.Color = new Color(255.0f/255.0f, 223.0f/255.0f, 0.0f/255.0f);
		}
		else
		{
			m_textBuyBtnName.Color = new Color(128.0f/255.0f, 128.0f/255.0f, 128.0f/255.0f);
		}
	}

	void Update()
	{
		UpdateUI();
	}

	
	/// <summary>
	///   버튼을 TAP 했을때 처리합니다.!  
	/// </summary>
	private void OnTapButton()
	{
		if(D.L){ Debug.Log("OnTapButton");}
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		string strContents = string.Format("{0}", Localization.Get("#PauseV2Aquarium"));
		
		PopupAquaCamera popup = PopupAquaCamera.Instantiate();		// 수족관 팝업
		popup.Init(m_currAquaData);
		popup.m_delegateHide = DelegateAquaHide;
		popup.m_delegateCommand	= DelegateAquaCommand;

		popup.m_iAquaImgNum = m_iPicNum;

		popup.m_textAquaName1.LocalizedText = Localization.Get(m_strAquaId);
		popup.m_textAquaName2.LocalizedText = strContents;
		// The popup shows the aquarium data's gold price, but the gold check and the request use
		// the m_iGoldPrice passed to Init.
		popup.m_textAquaGold.Text			= string.Format("{0:n0}", m_currAquaData.m_iGoldPrice);
		popup.m_textAquaCash.Text			= string.Format("{0:n0}", m_currAquaData.m_iCashPrice);

		popup.m_textBuyAquaDesc.LocalizedText = Localization.Get("#BuyAquaNewDESC");

		popup.Show(PopupAquaUIType.BuyAqua);						// 수족관 구매 팝업창!
	}

	private void DelegateAquaHide(PopupAquaCamera _popup)
	{
	}

	private void DelegateAquaCommand(PopupAquaCamera popup, bool yes)
	{ 
		if(yes)
		{
			// Checks gold before sending anything; the response can still report
			// INSUFFICIENT_MONEY, which Delegate_ResBuyCashItem handles.
			if(UserInfo.Data.m_iGold >= m_iGoldPrice)
			{
				popup.Hide();
				
				AquariumData aqData = GameData.GetAquarium(m_strAquaId);
				
				FishingReqBuyCashItem reqItem = new FishingReqBuyCashItem();
				
				reqItem.m_strAquaID = aqData.m_strID;
				reqItem.m_iAquaSize = aqData.m_iMaxSize;
				// Upgrade level 1 gives m_iMaxSize + (1 - 1) * 2 slots in AquaV2ListItem, which
				// equals the m_iAquaSize sent here.
				reqItem.m_iAquaUpgrade = 1;
				reqItem.m_iGoldPrice = m_iGoldPrice;
				reqItem.m_strAction = "BUY_AQUA";
				
				PhpManager.Instance.SendRequest(reqItem, Delegate_ResBuyCashItem);
			}
			else
			{		
				// 골드상점 라인 추가
				if(PopupCashV2Camera.EnableGoldShop)
				{
					PopupCashV2Camera PopCashShop = PopupCashV2Camera.InstantiateGoldShop();
					PopCashShop.m_delegateClose = () => {};
					PopCashShop.Show();
				}
				else
				{
					PopupCamera.InstantiateSimple("#BuyWaitFail_NotEnoughGold");
				}
			}
			
			// Saves whenever the player confirms, whether or not a request went out, and before
			// any response arrives.
			UserInfo.Save();
		}
		else
		{
			popup.Hide();
		}
	}

	private void ShowPopup(string msg)
	{
		PopupCamera popup = PopupCamera.Instantiate();
		
		popup.m_delegateHide = (PopupCamera a) => {};
		// The popup closes whichever button is pressed.
		popup.m_delegateCommand = (PopupCamera a, bool b) => {popup.Hide();};
		
		Localization.SetSpriteText(popup.m_textContents, msg);
		Localization.SetSpriteText(popup.m_buttonYes, "#QuestDone_OK");
		
		popup.Show();
	}
	
	private void Delegate_ResBuyCashItem(FishingResBuyCashItem res)
	{
		if(res.IsReturnFail)
		{
			// Only the insufficient-money code offers the cash shop; every other failure code gets
			// the generic message.
			if(res.IsReturn((int)FishingResBuyCashItem.RES_CD.INSUFFICIENT_MONEY))
			{
				PopupCamera popup = PopupCamera.Instantiate();

				popup.m_delegateHide = DelegatePopupGetMoreCashHide;
				popup.m_delegateCommand = DelegatePopupGetMoreCash;
				
				Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughCash");
				Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreCash");
				
				popup.Show();
			}
			else
			{
				ShowPopup("#BuyWaitFail");
			}

			return;
		}

		// Marking the row SoldOut before the callback means the listener already sees a disabled,
		// completed row.
		ChangeUIType(AquaShopUIType.SoldOut);

		m_btnAction.controlIsEnabled = false;

		if(m_delBuyAquaSuccess != null)
		{
			m_delBuyAquaSuccess(this);
		}

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
	}

	private void DelegatePopupGetMoreCashHide(PopupCamera popup)
	{
	}

	private void DelegatePopupGetMoreCash(PopupCamera popup, bool yes)
	{
		popup.Hide();

		if(yes)
		{
			PopupCashV2Camera iPopCashShop = PopupCashV2Camera.InstantiateCashShop();
			iPopCashShop.m_delegateClose = DelegatePopupCashClose;
			iPopCashShop.Show();
		}
	}

	private void DelegatePopupCashClose()
	{
	}
}
