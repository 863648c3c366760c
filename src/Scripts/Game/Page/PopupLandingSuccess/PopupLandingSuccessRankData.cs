/*
 * Holds one ranking entry (hub user id, fish length and date), copied by Set from a
 * FishingLandingRankData. The user's profile and country pictures are resolved again on every
 * read. Both properties look the user up through Hub2Manager and then in the texture dictionaries
 * on PopupLandingSuccessCamera.Instance, keyed by the user's picture and country values. The
 * profile picture falls back to the PictureManager default, while the country flag falls back to
 * null.
 */
using UnityEngine;
using System;

public class PopupLandingSuccessRankData
{
    public long m_nHubUID;
    public float m_fFishLength;
    public DateTime m_date = UnityUtil.DefaultDate;

    public PopupLandingSuccessRankData()
    {
        
    }

    /// <summary>
    /// Nothing is cached here, so a later read can return the real picture once the camera's
    /// dictionary holds the key.
    /// </summary>
    public Texture m_texPicture
    {
        get
        {
            Hub2UserInfo info = Hub2Manager.Instance.GetHub2UserInfo(m_nHubUID);
            if (info == null)
                return PictureManager.Instance.m_texDefaultProfilePicture;

            if (null == PopupLandingSuccessCamera.Instance)
                return PictureManager.Instance.m_texDefaultProfilePicture;

            PopupLandingSuccessCamera success = PopupLandingSuccessCamera.Instance;
            if(!success.m_dicTexProfile.ContainsKey(info.picture))
                return PictureManager.Instance.m_texDefaultProfilePicture;

            return success.m_dicTexProfile[info.picture];
        }
    }

    public Texture m_texCountry 
    {
        get
        {
            Hub2UserInfo info = Hub2Manager.Instance.GetHub2UserInfo(m_nHubUID);
            if (info == null)
                return null;

            if (null == PopupLandingSuccessCamera.Instance)
                return null;

            PopupLandingSuccessCamera success = PopupLandingSuccessCamera.Instance;
            if (!success.m_dicTexCountry.ContainsKey(info.country))
                return null;

            return success.m_dicTexCountry[info.country];
        }
    }

    /// <summary>
    /// Null input resets the entry to id 0, length 0 and the default date, which
    /// PopupLandingRankingItem shows as a hidden row.
    /// </summary>
    public void Set(FishingLandingRankData data)
    {
        if (data == null)
        {
            m_nHubUID = 0;
            m_fFishLength = 0;
            m_date = UnityUtil.DefaultDate;
        }
        else
        {
            m_nHubUID = data.m_nHubUID;
            m_fFishLength = data.m_fFishLength;
            // The date arrives as text and is converted through UnityUtil.SafeDateParse.
            m_date = UnityUtil.SafeDateParse(data.m_strDate);
        }
    }
}
