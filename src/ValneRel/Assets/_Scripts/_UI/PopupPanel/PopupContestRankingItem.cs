/*
 * Displays one leaderboard row. Set stores a rank entry and the contest rule ID, then shows either
 * an empty layout for a null entry or the name, level, score and rank. The score text depends on
 * the rule ID. The rank uses a medal image for 1 to 3, a number up to 999 and a dash placeholder
 * otherwise. RequestImage fetches the profile and flag pictures lazily, at most once per row, and
 * HideImage and FinishImage reset them.
 */
using UnityEngine;


public class PopupContestRankingItem : MonoBehaviour
{
    public Transform m_tm;

    public TextMesh m_textName;
    public SpriteText m_textLevel;
    public SpriteText m_textPoint;
    public SpriteText m_textRank;

    public SpriteRoot m_imgRank1;
    public SpriteRoot m_imgRank2;
    public SpriteRoot m_imgRank3;

    public SpriteRoot m_imgProfileOutline;

    public GameObject       m_picCountry;
    public GameObject       m_picProfile;
    
    public GameObject       m_objExistDataUI;
    public GameObject       m_objEmptyDataUI;
    
    private FishingContestRankData m_data;
    private bool            m_bRequestPic = false;

    private string          m_strContestRuleID = string.Empty;
    
	/// <summary>
	/// Y position from the owning list's last move check; it stays -9999 until the list seeds it.
	/// </summary>
	[HideInInspector]public float m_fOldY = -9999;


	private void Start()
	{
        HideImage();
	}
    
    public void Set(FishingContestRankData data, string strRuleID)
    {
        // Moves the whole row onto the UI layer before filling it.
        UnityUtil.SetLayerRecursively(this, (int)EditLayer.UI);

        m_data = data;
        m_strContestRuleID = strRuleID;

        if(m_data == null)
        {
            SetEmptyUI();
        }
        else
        {
            SetExistDataUI();
        }
    }

    private void SetEmptyUI()
    {
        m_objExistDataUI.SetActive(false);
        m_objEmptyDataUI.SetActive(true);
    }

    private void SetExistDataUI()
    {
        int rank = m_data.m_iRank;

        m_objExistDataUI.SetActive(true);
        m_objEmptyDataUI.SetActive(false);
        
        // The name comes from Hub2Manager by hub UID, not from the entry's own name field.
        m_textName.text = Hub2Manager.Instance.GetHub2UserName(m_data.m_nHubUID);

        // level
        if(m_data.m_iLevel > 0)
        {
            // The level shows only when it is positive; a level of 0 leaves the text empty.
            m_textLevel.Text  = string.Format("Lv {0:##}", m_data.m_iLevel);
        }
        else
        {
            m_textLevel.Text  = string.Empty;
        }
        
        // point
        string strPoint;

        // Rules 1 and 3 show the value truncated to an integer, so 12.7 becomes 12. Rule 2 shows
        // it as a fish length. Any other rule logs an error and shows nothing.
        if(m_strContestRuleID == "1")
        {
            strPoint = Localization.Get("#ContestRecordRuleCount", (int)m_data.m_fValue);
        }
        else if(m_strContestRuleID == "2")
        {
            strPoint = Localization.GetLengthOfFish(m_data.m_fValue);
        }
        else if(m_strContestRuleID == "3")
        {
            strPoint = Localization.Get("#ContestRecordRulePoint", (int)m_data.m_fValue);
        }
        else
        {
            if(D.L) Debug.LogError("unknown ranking type, ");
            strPoint = string.Empty;
        }
            
        m_textPoint.LocalizedText = strPoint;

        // rank

        if(0 < rank && rank <= 3)
        {
            // Only the medal matching the rank goes to UITop and the other two go to UIBottom. For
            // example, rank 2 raises only the second medal and blanks the number.
            m_imgRank1.gameObject.layer = (rank == 1) ? (int)EditLayer.UITop : (int)EditLayer.UIBottom;
            m_imgRank2.gameObject.layer = (rank == 2) ? (int)EditLayer.UITop : (int)EditLayer.UIBottom;
            m_imgRank3.gameObject.layer = (rank == 3) ? (int)EditLayer.UITop : (int)EditLayer.UIBottom;
            
            m_textRank.Text = string.Empty;
        }
        else if(3 < rank && rank < 1000)
        {
            // Ranks 4 to 999 show as single-line number text at character size 9 with no width
            // limit.
            m_imgRank1.gameObject.layer = (int)EditLayer.UIBottom;
            m_imgRank2.gameObject.layer = (int)EditLayer.UIBottom;
            m_imgRank3.gameObject.layer = (int)EditLayer.UIBottom;

            m_textRank.multiline = false;
            m_textRank.maxWidth = 0f;
            m_textRank.SetCharacterSize(9f);
            m_textRank.Text = rank.ToString();
        }
        else
        {
            // Rank 0, negative ranks and ranks of 1000 or more show ---.
            m_imgRank1.gameObject.layer = (int)EditLayer.UIBottom;
            m_imgRank2.gameObject.layer = (int)EditLayer.UIBottom;
            m_imgRank3.gameObject.layer = (int)EditLayer.UIBottom;
            
            m_textRank.multiline = false;
            m_textRank.maxWidth = 0f;
            m_textRank.SetCharacterSize(9f);
            m_textRank.Text = "---";
        }
    }

    public void RequestImage()
    {
        // The flag makes this run once per row, even though the list calls it every time scrolling
        // stops. Nothing in this class resets the flag.
        if(m_bRequestPic)
            return;
        if(m_data == null)
            return;
        
        m_bRequestPic = true;
        
        PictureManager.Instance.RequestProfile(m_data.m_nHubUID, (Texture tex) => {
            if(tex == null)
                return;
            // The download can finish after the row is destroyed. Unity reports a destroyed
            // component as null, so the callback stops here.
            if(this == null) // 이미 파괴됨
                return;
            
            m_picProfile.renderer.material.SetTexture("_MainTex", tex);
        });
        
        PictureManager.Instance.RequestCountryFlag(m_data.m_nHubUID, (Texture tex) => {
            if(tex == null)
                return;
            if(this == null) // 이미 파괴됨
                return;
            
            // The flag object starts hidden by HideImage and is shown only once a texture arrives.
            m_picCountry.SetActive(true);
            m_picCountry.renderer.material.SetTexture("_MainTex", tex);
        });
    }
    
    public void HideImage()
    {
        // Puts the row on the default profile picture with the flag hidden, until RequestImage
        // delivers the real ones.
        m_picProfile.renderer.material.SetTexture("_MainTex", PictureManager.Instance.m_texDefaultProfilePicture);

        m_picCountry.SetActive(false);
    }

    public void FinishImage()
    {
        // Called when the popup closes: hides both pictures and clears the name.
        m_picProfile.SetActive(false);
        m_picCountry.SetActive(false);
        
        m_textName.text = string.Empty;
    }

}
