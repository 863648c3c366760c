/*
 * Fills and fades one row of the landing-success ranking popup. The constructor finds the row's
 * child objects by fixed names once. SetRankData fills the texts and pictures from a
 * PopupLandingSuccessRankData, and SetAlpha fades the sprites, the value texts and both picture
 * meshes together. A row with zero fish length is marked hidden and moved to layer 14, and a
 * filled row is moved to layer 13. IsHide reports the last choice SetRankData made, and Show only
 * toggles the row's active state without changing that flag.
 */
using UnityEngine;

public class PopupLandingRankingItem
{
	public Transform m_tm;
	public SpriteRoot m_bg;
	public SpriteRoot m_line;
	public SpriteRoot m_outline;
	public SpriteRoot m_medal;
	public TextMesh m_name;
	public SpriteText m_name2;
	public SpriteText m_len;
	public SpriteText m_unit;
	public GameObject m_pic_profile;
	public GameObject m_pic_country;

	/// <summary>
	/// Starts true, so a row counts as hidden until SetRankData gives it a non-zero length.
	/// </summary>
	bool m_hide = true;

	public PopupLandingRankingItem(Transform tm)
	{
		m_tm = tm;
 		// Each lookup expects the named child to exist, because .gameObject is read straight from
 		// the FindChild result.
 		m_bg =			tm.FindChild("ITEM_BG").gameObject.GetComponent<SpriteRoot>();
		m_medal =		tm.FindChild("ITEM_MEDAL").gameObject.GetComponent<SpriteRoot>();
		m_line =		tm.FindChild("ITEM_DOTLINE").gameObject.GetComponent<SpriteRoot>();
		m_outline =		tm.FindChild("ITEM_PROFILE_OUTLINE").gameObject.GetComponent<SpriteRoot>();
		m_name =		tm.FindChild("TEXT_NAME").gameObject.GetComponent<TextMesh>();
		m_name2 =		tm.FindChild("TEXT_NAME_2").gameObject.GetComponent<SpriteText>();
		m_len =			tm.FindChild("TEXT_VALUE").gameObject.GetComponent<SpriteText>();
		m_unit =		tm.FindChild("TEXT_VALUE_UNIT").gameObject.GetComponent<SpriteText>();
		m_pic_profile =	tm.FindChild("PIC_PROFILE").gameObject;
		m_pic_country =	tm.FindChild("PIC_COUNTRY").gameObject;
	}

	public bool IsHide
	{
		get { return m_hide; }
	}

	public void Show(bool b)
	{
		m_tm.gameObject.SetActive(b);
	}

	public void SetAlpha(float a)
	{
		// Values above 1 are clamped, so 1.3 gives a fully opaque row.
		if(a > 1f)
			a = 1f;

		Color color = new Color(1f, 1f, 1f, a);

		UnityUtil.SetTextMeshColor(m_name, color);
		m_len.Color = color;
		m_unit.Color = color;
		m_medal.Color = color;
		m_line.Color = color;
		m_outline.Color = color;
		m_bg.Color = color;

		// The picture quads are plain meshes, so they fade by rewriting every vertex colour to the
		// same value. A mesh with no vertex colours gets an empty array and does not fade.
		MeshFilter meshFilterProfile = m_pic_profile.GetComponent<MeshFilter>();
		Mesh meshProfile = meshFilterProfile.mesh;
		Color[] colorProfile = new Color[ meshProfile.colors.Length ];
		for(int i = 0; i < colorProfile.Length; i++)
		{
			colorProfile[i] = color;
		}
		
		meshProfile.colors = colorProfile;
		meshFilterProfile.mesh = meshProfile;

		MeshFilter meshFilterCountry = m_pic_country.GetComponent<MeshFilter>();
		Mesh meshCountry = meshFilterCountry.mesh;
		Color[] colorCountry = new Color[ meshCountry.colors.Length ];
		for(int i = 0; i < colorCountry.Length; i++)
		{
			colorCountry[i] = color;
		}
		
		meshCountry.colors = colorCountry;
		meshFilterCountry.mesh = meshCountry;
	}

	public void SetRankData(PopupLandingSuccessRankData data)
	{
		// A length of exactly zero marks an empty slot, as produced by
		// PopupLandingSuccessRankData.Set(null). The row's whole hierarchy is moved to layer 14,
		// and its texts and pictures keep their previous contents.
		if(data.m_fFishLength == 0)
		{
			m_hide = true;
			UnityUtil.SetLayerRecursively(m_tm, 14);
		}
		else
		{
			m_hide = false;
			UnityUtil.SetLayerRecursively(m_tm, 13);
			
			// The TextMesh name is blanked, and the user name is shown through m_name2 instead.
			m_name.text = string.Empty;
			
		 	m_name2.LocalizedText = Hub2Manager.Instance.GetHub2UserName(data.m_nHubUID) ;
			// The unit and the value are both formatted by Localization from the same length.
			m_unit.Text= Localization.GetLengthOfFishUnit(data.m_fFishLength);
			m_len.Text = Localization.GetLengthOfFish(data.m_fFishLength, false);

			m_pic_profile.renderer.material.SetTexture("_MainTex", data.m_texPicture);
			
			// m_texCountry is null when the user, the camera or the cached flag is missing. In
			// that case the flag object is deactivated, so a flag from an earlier entry is not
			// left visible.
			if(null != data.m_texCountry)
			{
				m_pic_country.renderer.material.SetTexture("_MainTex", data.m_texCountry);
				m_pic_country.gameObject.SetActive(true);
			}
			else
			{
				m_pic_country.gameObject.SetActive(false);
			}
		}
	}
}
