using UnityEngine;

/************************
    SOCIAL FEED INFO CLASS
    : HELPS FACE BOOK POST

    .ALL POSTS HAVE PICTURE AND CAPTION
    
    - BOSS CATCHING SECCESS
        : WHEN PLAYER CATHCING A BOSS
        // WITH BOSS IMAGE
        
    - FISH MORE THEN 100
        : WHEN PLAYER CATCH A FISH THAT MORE THEN 100 CENTI
    
    - RANKER
        : PLAYER IS ON THE 3DRANK
        // WITH TROPHY IMAGE
    
    - NEW RECORD FISHING
        : PLAYER WIN A NEW RECORD
        // WITH GOLD MEDAL IMAGE

    - GACHA ROD GET
        : PLAYER GOT A ROD FROM A GACHA
        // SHOW THE GOT ROD 
    
    - NORMAL ROD 10T UPGRADE
        : NORMAL ROD 10T UPGRADE SECCESS
        // SHOW THE UPGRADED ROD WITH WOOD MATERIAL

    - LUXURY ROD 7T UPGRADE
        : LUXURY ROD 7T UPGRADE SECCESS
        // SHOW THE UPGRADED ROD WITH IRON MATERIAL
*************************/
public class SocialFeedInfo: MonoBehaviour
{
    public const string m_str_gachabox = "http://203.0.113.10/user_upload_img/4bbz/2u/3139_c7794905fbc096a4126a2cd9b248c7ee.jpg";
    public const string m_str_ranker = "http://203.0.113.10/user_upload_img/4bbz/2u/1848_0ecefe72c5f192b67fecbf016441ac37.jpg";
    public const string m_str_boss = "http://203.0.113.10/user_upload_img/4bbz/2u/3406_345eccd56a1417d9997e7c6bcb01d4d9.jpg";
    public const string m_str_newRecord = "http://203.0.113.10/user_upload_img/4bbz/2u/4887_30f18fc5f8d1ebdfbf9cdf55a2ac71de.jpg";
    public const string m_str_hundred = "http://203.0.113.10/user_upload_img/4bbz/2u/1356_79d68f3d56ca931657f932a6c61d4efe.jpg";
    public const string m_str_upgrade = "http://203.0.113.10/user_upload_img/4bbz/2u/7063_9ece3a515f85b954565f017a44aa8d9e.jpg";
    public const string m_str_logo = "http://203.0.113.10/user_upload_img/4bc0/xg/8416_1f789b8d91b4e122d5e5face27acb5c5.jpg";
    
    /**********************
        Member Var
    **********************/

    private static PopupBenefitCamera m_popupBenefit = null;
    /**********************
        Member Method
    **********************/
    //CHECK NOW FEEDING CATEGORY
    public static void CheckNowFeeding(SOCIALFEED_CATEGORY category, int counter)
    {
        // Every known category currently just breaks. Only values not listed here are logged.
        switch (category)
        {
            case SOCIALFEED_CATEGORY.BOSS_CATCHING:
                break;
            case SOCIALFEED_CATEGORY.LANDING_100:
                break;
            case SOCIALFEED_CATEGORY.RANKER:
                break;
            case SOCIALFEED_CATEGORY.FISH_NEWRECORD:
                break;
            case SOCIALFEED_CATEGORY.GACHA_4TH_ROD_GET:
                break;
            case SOCIALFEED_CATEGORY.GACHA_5TH_ROD_GET:
                break;
            case SOCIALFEED_CATEGORY.NORMAL_ROD_10TH_UPGRADE:
                break;
            case SOCIALFEED_CATEGORY.LUXURY_ROD_7TH_UPGRADE:
                break;
            default:
                if (D.L) {
                    Debug.LogError("NO SUITABLE FEED CATEGORY");
                }
                break;
        }
    }
    
    //FEEDING
    static void Feeding()
    {        
                
    }

    public static SOCIALFEED_CATEGORY GetSocialCategoryNum(SocialFeed socialfeed_data)
    {
        return SOCIALFEED_CATEGORY.SOCIALFEED_CATEGORY_DEFAULT;

    }
    //BOSS CATCHING FEED
    //> CHECK
    public void CheckFeedBossCatching(int mapId, string achievement_strId)
    {
        string str_action_id = string.Empty;
        string str_object_id = string.Empty;
        if (achievement_strId != string.Empty) {
            // Feed IDs are the given ID plus a fixed suffix: "_IT" for the object and "_FW" for
            // the action.
            str_object_id = achievement_strId + "_IT";
            str_action_id = achievement_strId + "_FW";
        }
    }
    
    //CATCHING FISH MORE THEN 100CENTI
    //> CHECK
    public void CheckFeed100FishLanding(int count, string str_facebookId)
    {
        // Fires on every nonzero multiple of 100, for example 100, 200 or -100. A count of zero is
        // excluded.
        if (count != 0 && (count % 100) == 0)
        {
            string str_action_id = string.Empty;
            string str_object_id = string.Empty;
            
            if (str_facebookId != string.Empty) {
                str_object_id = str_facebookId + "_IT";
                str_action_id = str_facebookId + "_FW";
            }
        }
    }
    
    //WINNER OF THE UNIT LEAGUEAGUE
    //> CHECK
    public void CheckRanker(int count)
    {
        if (count < 100) {
            //ranker
        }
    }
    
    //WIN A NEW FISHING RECORD
    //> CHECK
    public void CheckNewRecord(int i_bool, string str_facebookId)
    {
        string str_action_id = string.Empty;
        string str_object_id = string.Empty;
            
        if (str_facebookId != string.Empty) {
            str_object_id = str_facebookId + "_IT";
            str_action_id = str_facebookId + "_FW";
        }
    }
        
    //GOT A ROD FROM A GACHA
    //> CHECK
    public void CheckGachaRodGet(int i_grade)
    {
        switch (i_grade) {
            case 4:
                break;
            case 5:
                break;
            default:
                break;
        }
    }
    
    //NORMAL 10T UPGRADE SECCESS
    //> CHECK
    public void CheckNormalRodUpgrede(int i_upgradeLv)
    {
        // The normal rod matches only exactly level 10, while the luxury rod below matches any
        // level of 7 or more.
        if (i_upgradeLv == 10) {
        }
    }
    //LUXURY 7T UPGRADE SECCESS
    //> CHECK
    public void CheckLuxuryRodUpgrede(int i_upgradeLv)
    {
        if (i_upgradeLv >= 7) {
        }
    }

    static void ShowUseFBFeedUsePopup()
    {
        // Asks only while the stored setting is -1, meaning the player has not chosen yet.
        if (OptionInfo.bFeedFacebook == -1)
        {
            // m_popupBenefit is never set back to null in this class, so after the first popup
            // every later call returns here.
            if (m_popupBenefit != null)
            {
                return;
            }
            m_popupBenefit = PopupBenefitCamera.Instantiate();
            m_popupBenefit.Init();
            m_popupBenefit.m_objBenefit2.SetActive(false);
            m_popupBenefit.m_textTitle.LocalizedText = "#FB_Share_Title";
            m_popupBenefit.m_textReward1.LocalizedText = "#FB_Share_Title";
            m_popupBenefit.m_textDesc.anchor = SpriteText.Anchor_Pos.Lower_Center;
            m_popupBenefit.m_textDesc.LocalizedText = "#FB_Share_Question";
            m_popupBenefit.m_textBtnLeft.LocalizedText = "#FB_Share_Yes";
            m_popupBenefit.m_textBtnRight.LocalizedText = "#FB_Share_No";
            m_popupBenefit.m_delegateCommand = delegate(bool bBtnLeft, bool bBtnRightn)
            {
                // Both answers are saved immediately, so the setting leaves -1 and the question is
                // not asked again. 1 means share and 0 means don't share.
                if (bBtnLeft)
                {
                    OptionInfo.ChangeUseFacebookFeed(1);
                    OptionInfo.SaveOptionData();
                    m_popupBenefit.Hide();
                }
                else
                {
                    OptionInfo.ChangeUseFacebookFeed(0);
                    OptionInfo.SaveOptionData();
                    m_popupBenefit.Hide();
                }
            };
            m_popupBenefit.Show();
        }
    }

    /// <summary>
    /// The checks run in order of precedence. The platform flag forces 0, then a Facebook login
    /// forces 1, and otherwise the stored choice is used.
    /// </summary>
    public static int GetFaceBookFeedSetting()
    {
        if (D.L) Debug.Log("facebook feedsetting value(int) : " + OptionInfo.bFeedFacebook);

        // 삼성 버전인 경우 강제로 페북 Off
        if (PluginCommonSetting.IsSamsung)
        {
            return 0;
        }

        // 페이스북으로 로그인 되어 있는 상태일 경우 강제로 페북 On
        if (Hub2Manager.Instance.IsFacebookAuth)
        {
            return 1;
        }

        if (OptionInfo.bFeedFacebook == -1)
        {
            ShowUseFBFeedUsePopup();
        }

        // When the popup was just shown, this still returns -1. The player's answer only arrives
        // later through the popup's delegate.
        return OptionInfo.bFeedFacebook;
    }
}
