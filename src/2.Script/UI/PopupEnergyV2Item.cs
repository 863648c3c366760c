/*
 * Shows one energy package in a shop list and buys it. Init stores the row index, item id, icon
 * transform and EnergyShopInfo, then parents and places the icon and fills the amount, bonus and
 * price labels. OnBuy calls Request, which sends a BUY_ENERGY purchase with the summed energy, and
 * Delegate_ResBuyCashItem handles the reply: on failure it shows an error popup, and on success it
 * plays a sound and calls the m_delBuyEnd callback. Init must run before any purchase, because
 * Request reads m_data and m_strIconId.
 */
using UnityEngine;

public class PopupEnergyV2Item : MonoBehaviour
{
	public SpriteText m_textGameMoney;
	public SpriteText m_textBonusEnergy;
	public SpriteText m_textRealPrice;

	private int m_iIdx = 0;
	private string m_strIconId = null;
	private Transform m_tmIcon;
	private EnergyShopInfo m_data = null;

	public delegate void DelegateBuyEnd();
	public DelegateBuyEnd m_delBuyEnd = null;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	/// <summary>
	/// Must be called before OnBuy, because Request reads m_data and m_strIconId, which stay null
	/// until this runs.
	/// </summary>
	public void Init( int idx, string strIconId, Transform tmIcon, EnergyShopInfo data )
	{
		UnityUtil.SetButtonScript( this );

		m_iIdx = idx;
		m_strIconId = strIconId;
		m_tmIcon = tmIcon;
		m_data = data;

		SetData();
	}

	/// <summary>
	/// The callback is invoked only after a successful purchase reply; leaving it null means
	/// nothing more happens on success.
	/// </summary>
	public void SetDelegate( DelegateBuyEnd delBuyEnd )
	{
		m_delBuyEnd = delBuyEnd;
	}


	private void SetData()
	{
		SetIconTransform();
		SetTextUI();
	}
	

	/// <summary>
	/// Reparents the supplied icon under this row. Row 0 keeps the icon at the origin, and every
	/// other row shifts it to (-12.5, -1.5, 0); the initial Vector3.one is always overwritten.
	/// </summary>
	private void SetIconTransform()
	{
		m_tmIcon.parent = transform;

		Vector3 kPos = Vector3.one;
		if( m_iIdx == 0 )
		{
			kPos = Vector3.zero;
		}
		else
		{
			kPos = new Vector3(-12.5f, -1.5f, 0f);
		}
		m_tmIcon.localPosition = kPos;
	}


	/// <summary>
	/// Fills the main label as "&lt;AddEnergy&gt; &lt;energy label&gt;" and builds the bonus text
	/// from the two bonus amounts. For example, bonuses 50 and 0 give the single line "+50
	/// &lt;label&gt;" at size 5; bonuses 50 and 20 give two lines at size 4; bonuses 0 and 0 give
	/// an empty label.
	/// </summary>
	private void SetTextUI()
	{
		float addEnergy = 0f;
		float bonusEnergy1 = 0f;
		float bonusEnergy2 = 0f;
		string defaultEnergyText = null;
		string bonusText1 = null;
		string bonusText2 = null;
		string textGameMoney = null;

		defaultEnergyText = Localization.Get( "Ie_9996_01" );
		addEnergy = m_data.AddEnergy;
		bonusEnergy1 = m_data.BonusEnergy1;
		bonusEnergy2 = m_data.BonusEnergy2;

		textGameMoney = string.Format( "{0} {1}", Localization.GetRealCurrency(addEnergy), defaultEnergyText );
		m_textGameMoney.LocalizedText = textGameMoney;		

		bonusText1 = Localization.GetRealCurrency(bonusEnergy1);
		bonusText2 = Localization.GetRealCurrency(bonusEnergy2);
		bonusText1 = string.Format("+{0} {1}", bonusText1, defaultEnergyText);
		bonusText2 = string.Format("+{0} {1}", bonusText2, defaultEnergyText);

		string bonusEnergyText;
		if( bonusEnergy2 > 0f )
		{
			bonusEnergyText = bonusText1 + "\n" + bonusText2;
			m_textBonusEnergy.characterSize = 4f;
		}
		else
		{
			if( bonusEnergy1 == 0f )
			{
				bonusEnergyText = string.Empty;
			}
			else
			{
				bonusEnergyText = bonusText1;
			}
			m_textBonusEnergy.characterSize = 5f;
		}

		m_textBonusEnergy.LocalizedText = bonusEnergyText;
		// The price label is the raw CashPrice integer followed by a localized suffix.
		m_textRealPrice.LocalizedText = (m_data.CashPrice.ToString() + " " + Localization.Get("Ie_9999_01"));
	}


	private void Request()
	{
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );

		// 서버 전송 구조체
		FishingReqBuyCashItem req = new FishingReqBuyCashItem();
			
		req.m_strItemID = m_strIconId;
		req.m_iCashPrice = m_data.CashPrice;
		// The server is sent the total of all three amounts, not only the base; for example 100 +
		// 20 + 10 asks for 130 energy.
		req.m_iAddEnergy = (m_data.AddEnergy + m_data.BonusEnergy1 + m_data.BonusEnergy2);
		req.m_strAction = "BUY_ENERGY";
		
		// The reply arrives asynchronously in Delegate_ResBuyCashItem.
		PhpManager.Instance.SendRequest( req, Delegate_ResBuyCashItem );

		KontagentWrapper.SendEvent("Energy_Pop_Up", string.Empty, string.Empty, m_strIconId, UserInfo.Data.m_iLevel, m_data.CashPrice);
	}

	/// <summary>
	/// Return code -2 shows a not-enough-cash popup whose button leads to DelegatePopupGetMoreCash.
	/// Any other failure shows a generic popup that only hides itself. Both failure paths return
	/// before the success sound and m_delBuyEnd.
	/// </summary>
	private void Delegate_ResBuyCashItem( FishingResBuyCashItem res )
	{
		if( res.IsReturnFail )
		{
			if( res.IsReturn( -2 ) )
			{
				PopupCamera popupFail = PopupCamera.Instantiate();
				popupFail.m_buttonYes.LocalizedText = "#ButtonGetMoreCash";
				popupFail.m_textContents.LocalizedText = "#BuyWaitFail_NotEnoughCash";
				popupFail.m_delegateHide = (PopupCamera a) => {};
				popupFail.m_delegateCommand = DelegatePopupGetMoreCash;
				popupFail.Show();
			}
			else 
			{
				PopupCamera popupFail = PopupCamera.Instantiate();
				popupFail.m_buttonYes.LocalizedText = "#ButtonOK";
				popupFail.m_textContents.LocalizedText = "#BuyWaitFail";
				popupFail.m_delegateHide = (PopupCamera a) => {};
				popupFail.m_delegateCommand = (PopupCamera a, bool b) =>	{
						popupFail.Hide();
					
					};		
				popupFail.Show();
			}
			return;
		}
			
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonSell );

		if ( m_delBuyEnd != null )
		{
			m_delBuyEnd();
		}
	}

	private void Delegate_ResPurchaseEnd( FishingResPurchaseEnd2 res )
	{
		if( res.IsReturnFail )
		{
			PopupCamera popupFail = PopupCamera.Instantiate();
			popupFail.m_textContents.LocalizedText = "#BuyWaitFail";
			popupFail.m_buttonYes.LocalizedText = "#ButtonOK";
			popupFail.m_delegateHide = (PopupCamera a) => {};
			popupFail.m_delegateCommand = (PopupCamera a, bool b) =>	{
					popupFail.Hide();
				};		
			popupFail.Show();
			return;
		}
		
		SoundManager.Instance.PlayUISound( UI_SOUND.ButtonSell );

		if ( m_delBuyEnd != null )
		{
			m_delBuyEnd();
		}
	}

	private void DelegatePopupGetMoreCashHide( PopupCamera popup )
	{
	}

	/// <summary>
	/// The popup is hidden first, and the cash shop opens only when the yes button was pressed.
	/// </summary>
	private void DelegatePopupGetMoreCash( PopupCamera popup, bool yes )
	{
		popup.Hide();
		
		if( yes )
		{
			// 캐시 팝업 enable
			PopupCashV2Camera cash = PopupCashV2Camera.InstantiateCashShop();
			cash.m_delegateClose = () => {};
			cash.Show();
		}
	}

	/// <summary>
	/// Logs only when D.L is true, then starts the purchase request.
	/// </summary>
	private void OnBuy()
	{
		if (D.L)
		{
			Debug.Log("OnBuy");			
		}
		else
		{
			// no log
		}


		Request();
	}
}
