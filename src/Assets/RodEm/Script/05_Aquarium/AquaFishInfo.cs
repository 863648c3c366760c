/*
 * Drives one slot of an aquarium list. Init takes a FishingAquaFish record, looks up its fish
 * definition in GameData, fills in name, length, length grade and rarity stars, then works out the
 * growth window and gold from the record's timestamp string. Parts of the slot are mostly shown or
 * hidden by moving them between UI layers, and SetUISate brings one part forward by moving its
 * parent to z -0.3. Each frame, Update refreshes growth progress, gold and remaining-time text
 * until growth completes, and can pulse the alpha of the selection background. Start points the
 * background button at this script, and OnSelect passes the slot to m_delSelectFish.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AquaFishInfo : MonoBehaviour {
    /// <summary>
    /// Signature of m_delSelectFish; the argument is the slot that raised the selection.
    /// </summary>
    public delegate void DelegateSelect(AquaFishInfo selectFish);   

    /// <summary>
    /// Seconds Update waits in the Stop state before it starts another pulse round, timed by
    /// m_fElapsedTime.
    /// </summary>
    private const float m_fNextAnimTime = 2.0f;

    private AquaFishInfo.FishInfoUIType m_eUIType;
    private bool m_bActiveMaxTag = true;
    private bool m_bActive = true;
    private enum AnimState { Play, Stop };
    /// <summary>
    /// In Play, Update calls PlayFullSlotBtnAnimation every frame. In Stop, it counts up to
    /// m_fNextAnimTime and then switches back to Play.
    /// </summary>
    private AnimState m_eFullSlotAniState = AnimState.Stop;
    /// <summary>
    /// Alpha moves by 2 per second in either direction, so a full fade from 1 to 0, or back, takes
    /// about 0.5 s.
    /// </summary>
    private bool m_bAlphaDown = true;
    private Color m_addSlotColor = new Color(1, 1, 1, 1);
    
    /// <summary>
    /// EmptySlot is 0, so m_eUIType reads as EmptySlot until SetUISate is called.
    /// </summary>
    public enum FishInfoUIType
    {
        EmptySlot = 0,
        FishInfo,
        AddSlot,
        BuyAqua
    }

    public SpriteText m_textDummyFishName;
    public SpriteText m_textFishName;
    public SpriteText m_textFishLength;
    public SpriteText m_textBuySlot;
    public SpriteText m_textEmptySlot;
    public UIButton m_btnBackground;
    public Transform m_tmBackground;
    public PackedSprite m_spriteSelectBG;
    public SpriteRoot m_imgGrowthComplete;
    public SpriteText m_txtGrowthComplete;
    public Transform m_tmGradeParent;
    /// <summary>
    /// Filled in by Init from the GameObject fields below. SetUISate does nothing while any of them
    /// is still null.
    /// </summary>
    private Transform m_tmEmptySlotParent;
    private Transform m_tmAddSlotParent;
    private Transform m_tmFishInfoParent;
    public GameObject m_goEmptySlotParent;
    public GameObject m_goAddSlotParent;
    public GameObject m_goFishInfoParent;
    public GameObject	m_objGrade;
	
    public	PackedSprite[]	m_arrSpriteStar;

    private List<UIButton> m_listGrade;
    private List<UIButton> m_listRarity;

    /// <summary>
    /// HideInInspector applies only to m_iIndex; the fields after it stay visible in the inspector.
    /// </summary>
    [HideInInspector]
    public int m_iIndex;
    public int m_iRarity;
    public int m_iGrade;
    public int m_iGradeSpriteIdx;
    public int m_iCost;
    public float m_fLength;
    public string  m_strFishId;
    private bool m_bFullSlotAni;
    private float m_fElapsedTime;
    private int m_iAniCount;
    /// <summary>
    /// Null for an empty slot. Init then returns early and Update skips growth updates.
    /// </summary>
    public FishingAquaFish m_data;
    /// <summary>
    /// Stays null when the fish id is null or unknown to GameData, and UpdateGrowthData returns at
    /// once in that case.
    /// </summary>
    private FishData m_fishData;
   
    /// <summary>
    /// m_iMaxGold is the gold at the full growth time and m_iCurrGold the gold at the minutes
    /// elapsed so far. Both come from GameData.GetFishGold.
    /// </summary>
    public int m_iMaxGold;
    public int m_iCurrGold;
    public int m_iCash;
    public float m_fGrowthRate;
    
    
    /// <summary>
    /// Refreshed by UpdateGrowthData only while growth is still running.
    /// </summary>
    public string m_strRemainTitme;
    public bool m_bGrowthComplete;
    /// <summary>
    /// The start comes from m_data.m_strDate. The end is start plus m_iGrowthMax * m_iGrowthMinute
    /// minutes, and m_growthTime is the span between them.
    /// </summary>
    private DateTime m_growthStartDate;
    private DateTime m_growthEndDate;
    private TimeSpan m_growthTime;

    public DelegateSelect m_delSelectFish;

    /// <summary>
    /// Runs the rarity stars again with whatever m_iRarity holds when Start runs.
    /// </summary>
    void Start()
    {
        m_bActive = true;
        m_btnBackground.scriptWithMethodToInvoke = this;
        SetRarity();
    }

    /// <summary>
    /// Each return before SetGrowthData leaves the texts and growth fields unset, so callers must
    /// not rely on them for empty or unknown fish.
    /// </summary>
    public	void	Init(int idx, FishingAquaFish data)
    {
        m_data = data;

        m_iGrade = 6;

        m_iIndex = idx;
        m_tmEmptySlotParent = m_goEmptySlotParent.transform;
        m_tmFishInfoParent = m_goFishInfoParent.transform;
        m_tmAddSlotParent = m_goAddSlotParent.transform;

        // All three parents are parked at x 300, z 10 until SetUISate moves one of them to the
        // front.
        m_tmEmptySlotParent.localPosition = new Vector3(300f, 0, 10f);
        m_goFishInfoParent.transform.localPosition = new Vector3(300f, 0, 10f);
        m_goAddSlotParent.transform.localPosition = new Vector3(300f, 0, 10f);

        UnityUtil.SetLayerRecursively(m_tmBackground, Define.L_UI_FRONTBOTTOM);
        UnityUtil.SetLayerRecursively(m_spriteSelectBG.transform, Define.L_UI_FRONTTOP3);


        // With no data, the only other step is pushing the growth-complete image to FRONTTOP3.
        if (m_data == null)
        {
            UnityUtil.SetLayerRecursively(m_imgGrowthComplete.transform, Define.L_UI_FRONTTOP3);
            return;
        }

        m_strFishId = m_data.m_strFishID;

        if (m_strFishId == null)
        {
            if (D.L) {
				Debug.LogError("m_strFishId null error");
			}
            return;
        }
        // Returning here leaves m_fishData null, which turns every later UpdateGrowthData call
        // into a no-op.
        if (!GameData.IsFish(m_strFishId))     //fishid가 생김 이식했음 2015-10-13
            return;
        
        m_fishData = GameData.GetFish(m_strFishId);
        m_iCash = m_fishData.m_iGrowthCompleteCash;

        Localization.SetSpriteText(m_textDummyFishName, m_strFishId);
        Localization.SetSpriteText(m_textFishName, m_strFishId);
        string strLen = Localization.GetLengthOfFish(m_data.m_fFishLength, false);
        string s = string.Format("{0:0.00} {1}", strLen, Localization.GetLengthOfFishUnit(m_data.m_fFishLength));


        m_iRarity = m_fishData.m_iRareRate;

        m_iCost = data.m_iFishGold;

		m_textFishLength.Text = s;
		// Both name texts get the same id, so the dummy's measured width decides the size. If the
		// name is wider than 42 units, the visible text drops to character size 4.
		if (m_textDummyFishName.TotalWidth > (42.0f))
            m_textFishName.characterSize = 4.0f;
		
		
		SetLengthGrade(m_data.m_iFishGrade);
		SetRarity();
		
        SetGrowthData();
    }

    /// <summary>
    /// Reads fixed positions: year from digits 0-3, then month, day, hour, minute and second from
    /// two digits each. It returns false only for strings under 14 characters. A field that fails
    /// to parse stays 0 and the method still returns true.
    /// </summary>
    bool GotFishDateParsing(string strDate, out int y, out int m, out int d, out int hours, out int min, out int sec){
        y = m =d= hours = min = sec=0;
        if(strDate.Length < 14){
            if (D.L) {
				Debug.LogError("Unknown date format. " + strDate);
			}
            return false;
        }

        string strY =  strDate.Substring(0, 4);
        string strMon =  strDate.Substring(4  ,2);
        string strD =  strDate.Substring(6  ,2);
        string strHour =  strDate.Substring(8  ,2);
        string strMin =  strDate.Substring(10  ,2);
        string strSec =  strDate.Substring(12  ,2);

        int.TryParse(strY, out y);
        int.TryParse(strMon, out m);
        int.TryParse(strD, out d);
        int.TryParse(strHour, out hours);
        int.TryParse(strMin, out min);
        int.TryParse(strSec, out sec);

        return true;
    }

    void SetGrowthData()
    {
        int y, m, d, hours, min, sec;
        int iMaxGrowthTime = m_fishData.m_iGrowthMax * m_fishData.m_iGrowthMinute;

        string strStartDate = m_data.m_strDate;

        if(GotFishDateParsing(strStartDate, out y, out m, out d, out hours, out min, out sec)){

            m_growthStartDate = new System.DateTime(y, m, d);
            TimeSpan ts = new TimeSpan(hours, min, sec);
            m_growthStartDate = m_growthStartDate + ts;
            // Example: m_iGrowthMax 4 and m_iGrowthMinute 30 put the end 120 minutes after the
            // start.
            m_growthEndDate = m_growthStartDate.AddMinutes(iMaxGrowthTime);
            m_growthTime = m_growthEndDate - m_growthStartDate;
            int iGold = m_data.m_iFishGold;
            int iPerGold = GameData.GetGrowthGoldPerGrade(m_data.m_iFishGrade, m_fishData);
            int iMaxMinute = m_fishData.m_iGrowthMax * m_fishData.m_iGrowthMinute;
            // Uses the same GetFishGold call as UpdateGrowthData, but with the full window in
            // minutes, which gives the ceiling gold.
            m_iMaxGold = GameData.GetFishGold(iGold, iPerGold, m_fishData.m_iGrowthMinute, iMaxMinute);
            UpdateGrowthData();
        }


    }

    /// <summary>
    /// Only the selected parent is moved forward; the others keep their earlier position. The layer
    /// changes differ from case to case.
    /// </summary>
    public void SetUISate(AquaFishInfo.FishInfoUIType eUIType)
    {
        m_eUIType = eUIType;
        if (m_tmEmptySlotParent == null || m_tmAddSlotParent == null || m_tmFishInfoParent == null)
            return;
        switch(m_eUIType)
        {
            case AquaFishInfo.FishInfoUIType.EmptySlot:
                m_tmEmptySlotParent.localPosition = new Vector3(0, 0, -0.3f);
                UnityUtil.SetLayerRecursively(m_goEmptySlotParent.transform, Define.L_UI_FRONTTOP1);
                UnityUtil.SetLayerRecursively(m_goFishInfoParent.transform, Define.L_UI_FRONTTOP2);
                UnityUtil.SetLayerRecursively(m_goAddSlotParent.transform, Define.L_UI_FRONTTOP2);
                m_textEmptySlot.LocalizedText = "#AquaEmptySlot";
                break;
            case AquaFishInfo.FishInfoUIType.AddSlot:
                
                m_tmAddSlotParent.localPosition = new Vector3(0, 0, -0.3f);
				m_textBuySlot.LocalizedText = string.Format("+ {0}", Localization.Get("#AddAquaSlot"));
                
                UnityUtil.SetLayerRecursively(m_goFishInfoParent.transform, Define.L_UI_FRONTTOP2);
                break;
            case AquaFishInfo.FishInfoUIType.BuyAqua:
                m_tmAddSlotParent.localPosition = new Vector3(0, 0, -0.3f);
				m_textBuySlot.LocalizedText = string.Format("+ {0}", Localization.Get("#BuyAquaNew"));
                UnityUtil.SetLayerRecursively(m_goFishInfoParent.transform, Define.L_UI_FRONTTOP2);
                break;
            case AquaFishInfo.FishInfoUIType.FishInfo:
                m_tmFishInfoParent.localPosition = new Vector3(0, 0, -0.3f);
                UnityUtil.SetLayerRecursively(m_goAddSlotParent.transform, Define.L_UI_FRONTTOP2);
                break;
        }
    }

    public AquaFishInfo.FishInfoUIType GetUIType()
    {
        return m_eUIType;
    }

    /// <summary>
    /// The tag goes to FRONTBOTTOM, the layer SetActive(true) uses for the background, only when
    /// the tag is allowed and growth is complete. In every other case it goes to FRONTTOP3.
    /// </summary>
    public void SetMaxTag(bool bActive) 
    {
        m_bActiveMaxTag = bActive;
        if (m_bActiveMaxTag && m_bGrowthComplete)
            UnityUtil.SetLayerRecursively(m_imgGrowthComplete.transform, Define.L_UI_FRONTBOTTOM);
        else
        {
            UnityUtil.SetLayerRecursively(m_imgGrowthComplete.transform, Define.L_UI_FRONTTOP3);

        }
    }

    /// <summary>
    /// Also turns the button's input on or off, and passes the same flag to SetMaxTag.
    /// </summary>
    public void SetActive(bool bActive) 
    {
        m_bActive = bActive;
        m_btnBackground.controlIsEnabled = m_bActive;
        if (m_bActive) 
        {
            UnityUtil.SetLayerRecursively(m_tmBackground, Define.L_UI_FRONTBOTTOM);
            UnityUtil.SetLayerRecursively(m_spriteSelectBG.transform, Define.L_UI_FRONTTOP2);
            SetMaxTag(true);
        }
        else
        {
            UnityUtil.SetLayerRecursively(m_tmBackground, Define.L_UI_FRONTTOP3);
            UnityUtil.SetLayerRecursively(m_spriteSelectBG.transform, Define.L_UI_FRONTBOTTOM);
            SetMaxTag(false);
        }
    }

    /// <summary>
    /// True starts the pulse at once in the Play state. False gives the sprite back its white color
    /// and moves it to FRONTTOP3.
    /// </summary>
    public void PlayBtnAlphaAni(bool bAnimation) 
    {
        m_bFullSlotAni = bAnimation;
        if (m_bFullSlotAni) 
        {
            UnityUtil.SetLayerRecursively(m_spriteSelectBG.transform, Define.L_UI_FRONTBOTTOM);
            m_eFullSlotAniState = AnimState.Play;
        }
        else
        {
            m_spriteSelectBG.SetColor(Color.white);
            UnityUtil.SetLayerRecursively(m_spriteSelectBG.transform, Define.L_UI_FRONTTOP3);
        }
    }
	
    private void SetLengthGrade(int iGrade) {
        GradeMark gradeMark = m_objGrade.GetComponent<GradeMark>();
        gradeMark.SetGrade(iGrade);
    }

	// 희귀도 스프라이트
	private void SetRarity() {
		if (null == m_arrSpriteStar) {
			return;
		}
		
		//스프라이트 기본 visble FRONTTOP1 백색으로 설정
		//비활성화 설정 FRONTTOP2 흑색으로 설정
		for (int i=0;i<m_arrSpriteStar.Length;i++) {
			UnityUtil.SetLayerRecursively(m_arrSpriteStar[i], Define.L_UI_FRONTTOP1);
			// A star stays on FRONTTOP1 when its index is below m_iRarity. Example: rarity 3 with
			// 5 stars leaves stars 0-2 on FRONTTOP1 and moves stars 3-4 to FRONTTOP2; rarity 0
			// moves every star.
			if (i > m_iRarity-1) {
				UnityUtil.SetLayerRecursively(m_arrSpriteStar[i], Define.L_UI_FRONTTOP2);
			}
		}
	}

    /// <summary>
    /// Counts a loop each time alpha reaches 0 and enters Stop once loopCnt loops are done. With
    /// loopCnt 1 from Update, the sprite fades out over about 0.5 s, stays at alpha 0 for 2 s, then
    /// fades in and out again.
    /// </summary>
    private void PlayFullSlotBtnAnimation(int loopCnt) 
    {
        if (m_bAlphaDown) 
        {
            m_addSlotColor.a -= UnityEngine.Time.deltaTime * 2.0f;
            if (m_addSlotColor.a <= 0)
            {
                m_iAniCount++;
                m_addSlotColor.a = 0;
                m_bAlphaDown = false;
                if (m_iAniCount >= loopCnt) {
                    m_eFullSlotAniState = AnimState.Stop;
                }
            }
        }
        else 
        {
            m_addSlotColor.a += UnityEngine.Time.deltaTime * 2.0f;
            if (m_addSlotColor.a >= 1.0)
            {
                m_bAlphaDown = true;   
            }
        }
        m_spriteSelectBG.SetColor(m_addSlotColor);
    }

    /// <summary>
    /// Builds the text from the two largest non-zero units and skips zero units. Example: 1 day, 0
    /// h, 5 min, 30 s gives "1d 5m"; 2 h, 0 min, 10 s gives "2h 10s". A span at or past the end
    /// gives an empty string.
    /// </summary>
    private string GetRemainTime() 
    {
        DateTime curTime = System.DateTime.Now;
        TimeSpan ts = m_growthEndDate -curTime;
        string strRemainTime = string.Empty;
        int iCount = 0;


        if(ts.Days > 0)
        {
            strRemainTime = string.Format("{0}d", ts.Days);
            iCount++;
        }
        if(ts.Hours > 0)
        {
            if(iCount > 0)
            {
                strRemainTime += " ";
            }
            strRemainTime += string.Format("{0}h", ts.Hours);
            iCount++;
            if(iCount > 1)
            {
                return strRemainTime;
            }
        }

        if (ts.Minutes > 0)
        {
            if(iCount > 0)
            {
                strRemainTime += " ";
            }
            strRemainTime += string.Format("{0}m", ts.Minutes);
            iCount++;
            if(iCount > 1)
            {
                return strRemainTime;
            }
        }
        if(ts.Seconds > 0)
        {
            if(iCount > 0)
            {
                strRemainTime += " ";
            }
            strRemainTime += string.Format("{0}s", ts.Seconds);
            iCount++;
            if(iCount > 1)
            {
                return strRemainTime;
            }
        }


 
        return strRemainTime;
    }

    /// <summary>
    /// Gold uses the elapsed minutes clamped to the range 0 to the maximum. The growth rate is
    /// elapsed over the window, clamped to 0-1. Once the rate reaches 1, m_bGrowthComplete stays
    /// true and later calls return at once.
    /// </summary>
    private void UpdateGrowthData()
    {
        if (m_fishData == null || m_bGrowthComplete == true)
            return;

        System.DateTime currentDate = System.DateTime.Now;

        TimeSpan ts = System.TimeSpan.FromTicks(currentDate.Ticks - this.m_growthStartDate.Ticks);

        int iGold = m_data.m_iFishGold;
        int iPerGold =  GameData.GetGrowthGoldPerGrade(m_data.m_iFishGrade, m_fishData);
        int iMax = m_fishData.m_iGrowthMax * m_fishData.m_iGrowthMinute;
        // Example: 45 elapsed minutes in a 120-minute window give iCurrentMin 45 and a rate of
        // 0.375.
        int iCurrentMin = (int)ts.TotalMinutes;//시간차    
        iCurrentMin = Mathf.Max(iCurrentMin, 0);
        if(iCurrentMin > iMax)
        {
            iCurrentMin = iMax;
        }

        //30 분마다 
        //주기마다 골드 적용!
       
        #region  GROWTH_MIN_100    
        m_fGrowthRate = (float)ts.TotalMinutes / (float)m_growthTime.TotalMinutes;
        m_fGrowthRate = Mathf.Clamp(m_fGrowthRate, 0f, 1f);
        #endregion GROWTH_MIN_100

        m_iCurrGold = GameData.GetFishGold(iGold, iPerGold, this.m_fishData.m_iGrowthMinute, iCurrentMin);

        // The clamp makes the rate exactly 1 as soon as the elapsed time reaches the window.
        if (m_fGrowthRate == 1f) 
        {
            m_bGrowthComplete = true;
            UnityUtil.SetLayerRecursively(m_imgGrowthComplete, Define.L_UI_FRONTBOTTOM);
        }
        else
        {
            m_strRemainTitme = GetRemainTime();
            UnityUtil.SetLayerRecursively(m_imgGrowthComplete.transform, Define.L_UI_FRONTTOP3);
        }
    }
    
    /// <summary>
    /// The pulse runs only while PlayBtnAlphaAni(true) is in effect. Growth is recomputed every
    /// frame for any slot with data.
    /// </summary>
    void Update()
    {
        if (m_bFullSlotAni) 
        {
            if (m_eFullSlotAniState == AnimState.Play) 
            {
                PlayFullSlotBtnAnimation(1);   
            }
            else 
            {
                m_fElapsedTime += Time.deltaTime;
                if (m_fElapsedTime > m_fNextAnimTime) 
                {
                    // Resetting the loop count lets PlayFullSlotBtnAnimation run one more loop
                    // before Stop comes back.
                    m_fElapsedTime = 0;
                    m_iAniCount = 0;
                    m_eFullSlotAniState = AnimState.Play;
                }
            }
        }

        if (m_data != null)
            UpdateGrowthData();
    }

	
    /// <summary>
    /// Does nothing when no selection callback has been assigned.
    /// </summary>
    void OnSelect() 
    {
        if (m_delSelectFish != null)
            m_delSelectFish(this);
    }

}
