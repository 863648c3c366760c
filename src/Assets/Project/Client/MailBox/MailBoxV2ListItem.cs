/*
 * One row of the mail box list, built from a FishingMail. Init stores the mail and fills the row:
 * tint and buttons by m_iCreateType (1 is energy, anything else is an item), sender picture or
 * NPC, title, message, days left, item icon and grade color. Take and reply buttons send a
 * FishingReqTakeMailItem through PhpManager. On success the row locks itself with SetComplete and
 * calls m_delReceive. Taking an item first checks free rod slots and can open a full-slot popup
 * whose confirm calls m_delGoMyInven. OnSelectItem opens a detail popup that forwards both
 * delegates.
 */
using System;
using UnityEngine;

public class MailBoxV2ListItem : MonoBehaviour 
{
    //new mailbox
    public Transform m_tmItemPos;
    public Transform m_tmInformationPos;
    public GameObject m_objInactiveBtn;

    public SpriteRoot m_imgItemBgBlue;
    public SpriteRoot m_imgItemBgGreen;

    public UIButton m_btnTakeItem;
    public UIButton m_btnTakeEnergy;
    public UIButton m_btnReplyEnergy;
    public UIButton m_btnSelectItem;

    public SpriteText m_textComplete;
    public SpriteText m_textTitle;
    public SpriteText m_textMsg;
    public SpriteText m_textDday;

    public GameObject m_objProfile;
    public GameObject m_picProfile;
    public GameObject m_objShowNPC;
    public GameObject m_objHideNPC;
    /// <summary>
    /// Info marker created at the end of LoadItemObj; it stays unset when the icon path or prefab
    /// fails to load.
    /// </summary>
    GameObject m_objInfoMark;
    /// <summary>
    /// Indexed in step with m_strNPCName, so it needs an entry for each of its six names.
    /// </summary>
    public SpriteRoot[] m_arrNPC;

    public PackedSprite m_spriteGrade; 



    /// <summary>
    /// Compared exactly against the mail's sender name in SetNPC.
    /// </summary>
    string[] m_strNPCName = new string[]{"NPC01", "NPC02", "NPC03", "NPC04", "NPC05", "NPC06"};

    Color Color_BG_Blue = new Color(0.23f,0.62f,1f,1f);
    Color Color_BG_Green = new Color(0.02f,0.6f,0.57f,1f);


    /// <summary>
    /// Set only by SetButton and read by the energy checks.
    /// </summary>
    MailButtonType m_eMailBtnType;

    int m_iItemGrade;

    string m_strTitle;
    string m_strMsg;

    FishingMail m_fishingMail;

    public delegate void DelegateReceive(MailBoxV2ListItem mail);
    /// <summary>
    /// Called with this row after a take or reply succeeds, including one made from the detail
    /// popup.
    /// </summary>
    public DelegateReceive m_delReceive;

    public delegate void DelegateGoMyInven();
    public DelegateGoMyInven m_delGoMyInven;

    private enum MailButtonType
    {
        TakeItem = 0,
        TakeEnergy,
        ReplyEnergy
    }

    public void Init(FishingMail fishingMail)
    {
        m_fishingMail = fishingMail;

        // Points each button's handler lookup at this row's own component.
        m_btnTakeItem.scriptWithMethodToInvoke = gameObject.GetComponent<MailBoxV2ListItem>();
        m_btnTakeEnergy.scriptWithMethodToInvoke = gameObject.GetComponent<MailBoxV2ListItem>();
        m_btnReplyEnergy.scriptWithMethodToInvoke = gameObject.GetComponent<MailBoxV2ListItem>();
        m_btnSelectItem.scriptWithMethodToInvoke = gameObject.GetComponent<MailBoxV2ListItem>();

        // SetMailTypeUI also runs SetButton and SetUserImage, so buttons and the picture are set
        // before the text and icon.
        SetMailTypeUI();
        SetMessage();
        LoadItemObj();
        SetItemGradeUI();
		
		UnityUtil.SetResize3x3(this);
        // SetComplete later reverses this, moving the real buttons to layer 14 and this object to
        // 13.
        UnityUtil.SetLayerRecursively(m_objInactiveBtn, 14);	
    }

    public FishingMail GetMailData()
    {
        return m_fishingMail;
    }

    /// <summary>
    /// Reruns SetMailTypeUI, which repeats SetButton, SetUserImage and, for energy mail, the
    /// profile request.
    /// </summary>
    public void UpdateUI()
    {
        SetMailTypeUI();
    }

    private void SetMailTypeUI()
    {
        // The green sprite is always hidden; green is applied as a tint on the blue sprite
        // instead.
        m_imgItemBgGreen.gameObject.SetActive(false);

        // Create type 0 gets the green tint; type 1 and every other value get blue.
        switch(m_fishingMail.m_iCreateType)
        {
            case 0:
                {
                    m_imgItemBgBlue.Color = Color_BG_Green;
                }
                break;
            case 1:
                {
                    m_imgItemBgBlue.Color = Color_BG_Blue;
                }
                break;
            default:
                {
                    m_imgItemBgBlue.Color = Color_BG_Blue;
                }
                break;
        }

        SetButton(m_fishingMail.m_iCreateType);

    }

    void ResizeBtnText(UIButton btn)
    {
        SpriteText text = btn.spriteText;


        // resize message
        bool isDoubleLine = Localization.GetFontLengthRatio(text) > 0.74f;
        if(isDoubleLine)
        {
            Localization.ResizeToCustomLineLocalizedText(text, text.Text, 2);
        }
        else
        {
            Localization.ResizeToSinglelineLocalizeText(text, text.Text);
        }
    }

    void SetButton(int type)
    {
        if(D.L)
        {
            Debug.Log("Mail button type : "+type);
        }
        // Type 1 shows only the energy button. Every other type shows only the item button. The
        // reply button is hidden in both cases.
        if(type == 1)
        {
            //energy
            m_eMailBtnType = MailButtonType.TakeEnergy;
            m_btnTakeItem.gameObject.SetActive(false);
            m_btnTakeEnergy.gameObject.SetActive(true);
            m_btnReplyEnergy.gameObject.SetActive(false);
            m_btnTakeEnergy.LocalizedText = "#Mail_Receive";
            ResizeBtnText(m_btnTakeEnergy);
        }
        else
        {
            // gold, cash, item
            m_btnTakeItem.LocalizedText = "#Mail_Receive";
            ResizeBtnText(m_btnTakeItem);
            m_eMailBtnType = MailButtonType.TakeItem;
            m_btnTakeItem.gameObject.SetActive(true);
            m_btnTakeEnergy.gameObject.SetActive(false);
            m_btnReplyEnergy.gameObject.SetActive(false);

        }

        Localization.SetSpriteText(m_textComplete, "#QuestDone_Complete");
        SetUserImage(type);
    }
    
    private void SetNPC()
    {
        int iSelectIndex = 0;
        string strNPC = m_fishingMail.m_strName;
        // The loop has no break, so the last match wins. An unknown sender keeps index 0 and shows
        // the first NPC.
        for(int i =0; i< m_strNPCName.Length; i++)
        {
            if(string.Compare(m_strNPCName[i], strNPC) == 0)
            {
                iSelectIndex = i;
            } 
        }

        SpriteRoot spriteSelectChar = m_arrNPC[iSelectIndex];
        // Reparents the chosen NPC sprite under the visible NPC group, then sets its local z to
        // -0.1 in that parent.
        spriteSelectChar.transform.parent = m_objShowNPC.transform;
        Vector3 pos = spriteSelectChar.transform.localPosition;
        pos.z = -0.1f;
        spriteSelectChar.transform.localPosition = pos;
    }

    private void SetMessage()
    {
        Localization.SetSpriteText(m_textTitle, m_fishingMail.m_strName);
        Localization.SetSpriteText(m_textMsg, m_fishingMail.m_strContents);
        // The mail lasts 15 days from its date. The int cast drops fractions, so 3.8 days left
        // shows 3, and an expired mail shows 0.
        m_textDday.LocalizedText = Localization.Get("#S7_Day_Amount", (int)GetPostDday(15));
    }

    private void SetUserImage(int type)
    {
		if(type == 1)
		{
			m_objProfile.SetActive(true);
			m_objShowNPC.SetActive(false);

			long fromUID =m_fishingMail.m_nFromHubUID; 
			
			// A sender UID of 0 has no profile to fetch, so the picture is left unchanged.
			if(fromUID == 0)
			{
				return;
			}
            	
			PictureManager.Instance.RequestProfile(
				fromUID,
				delegate(Texture tex)
				{
					// null check
		            if(tex == null)
		            {
		                return;
		            }

		            // Unity's equality reports a destroyed component as null, so a response that
		            // arrives after this row is gone is dropped.
		            if(this == null)
		            {
		                return;
		            }

					m_picProfile.renderer.material.SetTexture("_MainTex",tex);
				});
		}
		else 
		{
			m_objProfile.SetActive(false);
			m_objShowNPC.SetActive(true);
			SetNPC();
		}
        
    }

	void LoadItemObj()
	{
        string strItemID = m_fishingMail.m_strItemID;
		string strPath = GameData.GetIconPath(strItemID); 

        // Without an icon path, no icon and no info marker are created.
        if(strPath == null)
        {
            if(D.L)
            {
                Debug.LogWarning("strPath");
            }
            else {}

            return;
        }


		UnityEngine.Object objPrefab = Resources.Load(strPath); 
		if(objPrefab == null)
		{
		    if(D.L)
		    {
        		Debug.LogWarning("LoadItemObj: load fail, path=" + strPath);
            }
            else
            {}
			return;
		}
		
		GameObject obj = Instantiate(objPrefab) as GameObject;
		if(obj == null)
		{
		    if(D.L)
		    {
                Debug.LogError("LoadItemObj: create fail, path=" + strPath);
            }
            else 
            {}
			return;
		}
		
		Transform tf = obj.transform;
		tf.parent = m_tmItemPos;

        //아이템 크기에 따라 사이즈 조정
        if(GameData.IsCash(strItemID))
        {
            tf.localScale = new Vector3(0.55f, 0.55f, 0.55f);
        } 
        else if(GameData.IsGold(strItemID))
        {
            tf.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        else if(GameData.IsEnergy(strItemID))
        {
            tf.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            tf.localScale = new Vector3(0.65f, 0.65f, 0.65f);
        }

        tf.localPosition = new Vector3(0.0f, 0.0f, -0.1f);

        m_objInfoMark = UnityUtil.LoadInfoMark(m_tmInformationPos, Vector3.zero);

        
	}

    private void SetItemGradeUI()
    {
        ShopItemData itemData = null;

        if(D.L)
        {
            Debug.Log(m_fishingMail.m_strItemID);
        }
        else {}

        // Mail with no item ID leaves the grade sprite's color unchanged.
        if(m_fishingMail.m_strItemID == null || m_fishingMail.m_strItemID == string.Empty)
        {
            return;
        }

        string strItemID = m_fishingMail.m_strItemID;
        itemData = ShopItemData.Create(strItemID);

        // Boosters and all non-Etc items get their grade color; plain Etc items get white.
        if(GameData.IsBooster(strItemID) || !GameData.IsEtc(strItemID))
        {
            m_spriteGrade.SetColor(ShopInfo.GetGradeColor(itemData.m_iGrade));
        }
        else if(GameData.IsEtc(strItemID))
        {
            m_spriteGrade.SetColor(Color.white);
        }
    }

    /// <summary>
    /// Disables input on all three action buttons and moves them to layer 14. The inactive
    /// placeholder goes to layer 13.
    /// </summary>
    public void SetComplete()
    {
        m_btnTakeItem.controlIsEnabled = false;
        UnityUtil.SetLayerRecursively(m_btnTakeItem.gameObject, 14);
        m_btnTakeEnergy.controlIsEnabled = false;
        UnityUtil.SetLayerRecursively(m_btnTakeEnergy.gameObject, 14);
        m_btnReplyEnergy.controlIsEnabled = false;
        UnityUtil.SetLayerRecursively(m_btnReplyEnergy.gameObject, 14);

        UnityUtil.SetLayerRecursively(m_objInactiveBtn, 13);
    }


    private void GoMyInvenAddSlot()
    {
        // Points the shop at the MyKit box before opening the add-slot screen, with an empty hide
        // callback.
        ShopPanel.s_box = Box.MyKit;

        ShopInfo.Instance.m_delegateHide =
            delegate ()
        {
        };

        ShopInfo.Instance.ShowGotoAddSlot();
    }

    private void Popup_FullSlot()
    {
        PopupCamera popup = PopupCamera.Instantiate();
        Localization.SetSpriteText(popup.m_textContents, "#GachaFullSlotMsg");
        Localization.SetSpriteText(popup.m_buttonYes, "#GachaFullSlotOK");
        popup.m_buttonYes.LocalizedText = "#GachaFullSlotOK";
        if(D.L)
        {
            Debug.LogWarning("ButtonYes");
        }
        else {}
        popup.m_delegateHide = (p)=>
            {
            };
        
        // Hides the popup on either answer. Only a yes with m_delGoMyInven set goes on to the
        // inventory.
        popup.m_delegateCommand = (p, yes)=>
            {
                popup.Hide();
                
                
                if (yes && m_delGoMyInven != null)
        		{
					if(D.L)
					{
						Debug.LogError("OnMyInven");
					}
					else {}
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
        popupFail.m_delegateHide = (a) =>
        {
        };
        popupFail.m_delegateCommand = (p,yes) =>
        {
            popupFail.Hide();
        };

        popupFail.Show();
    }

    /// <summary>
    /// True only for energy item IDs whose button type is ReplyEnergy.
    /// </summary>
    public bool IsReplyEnergyMail()
    {
        //에너지 우편이 아님
        if(!GameData.IsEnergy(m_fishingMail.m_strItemID))
        {
            return false;
        }

        if(m_eMailBtnType == MailButtonType.ReplyEnergy)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for energy item IDs whose button type is TakeEnergy or ReplyEnergy.
    /// </summary>
    public bool IsTakeEnergyMail()
    {
        //에너지 우편이 아님
        if(!GameData.IsEnergy(m_fishingMail.m_strItemID))
        {
            return false;
        }
        
        if(m_eMailBtnType == MailButtonType.TakeEnergy || m_eMailBtnType == MailButtonType.ReplyEnergy)
        {
            return true;
        }
        
        return false;
    }


    public void OnTakeItem()
    {
        if(D.L)
		{
			Debug.Log("OnTakeItem");
		}
		else {}

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        TakeItem();
    }
    public void OnTakeEnergy()
    {
        if(D.L)
		{
			Debug.Log("OnTakeEnergy");
		}
		else {}
        
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        TakeEnergy();
    }
    public void OnReplyEnergy()
    {
        if(D.L)
		{
			Debug.Log("OnReplyEnergy");
		}
		else {}
        
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

        ReplyEnergy();
    }

    private void TakeItem()
    {
        //check
        int usedSlot = 0;
        string strItemID = m_fishingMail.m_strItemID;

        // Slots needed: 0 for non-booster Etc items, 1 for rods and reels, and for anything else 1
        // only if the user does not already own that ID.
        if(!GameData.IsBooster(strItemID) && GameData.IsEtc(strItemID))
        {
            //Etc item
            usedSlot = 0;
        }
        else if(GameData.IsRod(strItemID) || GameData.IsReel(strItemID))
        {
            //장비 type 아이템일 경우
            usedSlot++;
        }
        else
        {
            //장비 type 아이템이 아닐경우 처음 얻는 쿠폰 제외
            if(!UserInfo.Instance.IsExists(m_fishingMail.m_strItemID))
            {
                //처음 얻는 쿠폰
                usedSlot++;
            }
        }

        //규정 수 이상 넘어간 경우 습득 실패.
        if(usedSlot > 0 && UserInfo.Data.m_iSlotRod < UserInfo.Data.m_listItem.Count + usedSlot)
        {
            Popup_FullSlot();
            return;
        }

        FishingReqTakeMailItem req = new FishingReqTakeMailItem();
        // The UID field is a comma-terminated list, so one mail is sent as its UID followed by a
        // comma.
        req.m_strTakeMailUIDS = string.Format("{0},", m_fishingMail.m_nMailUID);

        PhpManager.Instance.SendRequest(req, (FishingResTakeMailItem res) =>
        {
            // On failure, the fail popup opens, the row stays enabled and m_delReceive is not
            // called.
            if(res.IsReturnFail)
            {
                Popup_BuyFail();
                return;
            }
            m_btnTakeItem.controlIsEnabled = false;
       
            SetComplete();
  
            if(m_delReceive != null)
            {
                m_delReceive(this);    
            }
        });
    }

    private void TakeEnergy()
    {
        FishingReqTakeMailItem req = new FishingReqTakeMailItem();
        req.m_strTakeMailUIDS = string.Format("{0},", m_fishingMail.m_nMailUID);

        PhpManager.Instance.SendRequest(req, (FishingResTakeMailItem res) =>
        {
            if(res.IsReturnFail)
            {
                Popup_BuyFail();
                return;
            }
            m_btnTakeEnergy.controlIsEnabled = false;
       
            SetComplete();
  
            if(m_delReceive != null)
            {
                m_delReceive(this);    
            }
        });
    }

    private void ReplyEnergy()
    {
        FishingReqTakeMailItem req = new FishingReqTakeMailItem();
        // Same request type as taking, but the UID goes in the reply field instead of the take
        // field.
        req.m_strReplyEnergyMailUIDS = string.Format("{0},", m_fishingMail.m_nMailUID); //게시물안에 담긴 유저는 "상대방" 이기때문에 그냥 넘겨주면됨


        PhpManager.Instance.SendRequest(req, (FishingResTakeMailItem res) =>
        {
                if(res.IsReturnFail)
                {
                    Popup_BuyFail();
                    return;
                }
                
                if(D.L)
                {
                    Debug.LogWarning("req.m_strReplyEnergyMailUIDS  : "+req.m_strReplyEnergyMailUIDS);
                }
                else {}
                m_btnReplyEnergy.controlIsEnabled = false;

                SetComplete();


            // Reached only on success, because the failure branch returns first.
            if(m_delReceive != null)
            {
                m_delReceive(this);    
            }


        });
    }

    void OnSelectItem()
    {
        if(D.L)
		{
			Debug.Log("OnSelectItem");
		}
		else {}

        string itemID = m_fishingMail.m_strItemID;
        string itemAttr = m_fishingMail.m_strItemAttr;
        int count = m_fishingMail.m_iItemCount;
        
        ShopItemData itemData = ShopItemData.CreateOrNull(itemID);
        // Items that ShopItemData cannot build open no detail popup.
        if(itemData == null) 
        {
            return;
        }
        
        
        PopupMailDetailCamera popup = PopupMailDetailCamera.Instantiate();
        popup.Init(m_fishingMail, this);
        // These wrappers check this row's delegates when they are called, not when the popup is
        // created.
        popup.m_delReceive = delegate { if (m_delReceive != null) m_delReceive(this); };
        popup.m_delGoMyInven = delegate { if (m_delGoMyInven != null) m_delGoMyInven(); };

        popup.Show();
    }

    void Update()
    {

    }

    /// <summary>
    /// Parses m_strDate exactly as "yyyy-MM-dd HH:mm:ss", adds dayMount days and subtracts local
    /// DateTime.Now. A mail dated 10 days ago with 15 gives about 5. Negative results become 0, and
    /// a null mail returns 0. ParseExact throws FormatException on a date in any other format.
    /// </summary>
    private double GetPostDday(double dayMount)
    {
        double lastDay = 0;
        string strFormat = "yyyy'-'MM'-'dd' 'HH':'mm':'ss" ;
        

        if(m_fishingMail != null)
        {
            DateTime getItemDate  = DateTime.ParseExact(m_fishingMail.m_strDate, strFormat, null);
            DateTime lastDate = getItemDate.AddDays(dayMount);

            lastDay = (lastDate - DateTime.Now).TotalDays;

            if(D.L)
			{
				Debug.Log("lastDay :"+lastDay);
			}
			else {}

            if(lastDay < 0)
            {
                lastDay = 0;
            }  
        }


        return lastDay;
    }
}
