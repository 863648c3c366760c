/*
 * Displays one leaderboard row: name, level, points, either a top-three frame or a rank number,
 * and a profile picture and country flag loaded on demand. The popup calls Set to fill the row,
 * RequestImage once the row should show pictures, and FinishImage when closing. Start resets the
 * row to the default profile picture with no flag.
 */
using UnityEngine;

public class PopupRankingItem : MonoBehaviour
{
	public Transform m_tm = null;
	public TextMesh m_textName = null;
	public SpriteText m_textLevel = null;
	public SpriteText m_textPoint = null;
	public SpriteText m_textRank = null;
	public SpriteRoot m_imgRank1 = null;
	public SpriteRoot m_imgRank2 = null;
	public SpriteRoot m_imgRank3 = null;
	public SpriteRoot m_imgProfileOutline = null;
	public SpriteRoot m_imgDotLine = null;
	public GameObject m_picCountry = null;
	public GameObject m_picProfile = null;

	/// <summary>
	/// World y from the owning list's previous visibility pass.
	/// </summary>
	[HideInInspector] public float m_fOldY = -9999f;

	FishingPointRankData	m_data = null;

	/// <summary>
	/// Once set, RequestImage returns at once, so each row asks for its pictures only one time.
	/// </summary>
	bool	m_bRequestPic = false;

	bool	m_bUpdate = false;

	void Start()
	{
		m_imgDotLine.Color = new Color(0.52f, 0.64f, 0.72f, 1f);

		HideImage();
	}

	public void Set(FishingPointRankData data, int rank)
	{
		UnityUtil.SetLayerRecursively(this, (int)Layer.UI3DEffect);
		m_data = data;
		m_textName.text = Hub2Manager.Instance.GetHub2UserName(m_data.m_nHubUID);
		m_textName.gameObject.SetActive(true);

		// A level of 0 or below shows no level text.
		if (data.m_iLevel > 0)
		{
			m_textLevel.Text = string.Format("Lv {0:##}", data.m_iLevel);
		}
		else
		{
			m_textLevel.Text = string.Empty;
		}
		// n0 adds group separators and no decimals, so 1234567 shows as 1,234,567 in an English
		// culture.
		m_textPoint.Text = string.Format("{0:n0}", data.m_nPoint);

		// Ranks 1 to 3 put only the matching frame on the UIName layer and clear the number. Ranks
		// 4 to 999 show the number at size 9, and 0, negatives and 1000 or more show ---.
		if (rank > 0 && rank <= 3)
		{
			// frame 1~3
			m_imgRank1.gameObject.layer = (rank == 1) ? (int)Layer.UIName : (int)Layer.SpecialFace;
			m_imgRank2.gameObject.layer = (rank == 2) ? (int)Layer.UIName : (int)Layer.SpecialFace;
			m_imgRank3.gameObject.layer = (rank == 3) ? (int)Layer.UIName : (int)Layer.SpecialFace;
			
			// hide text
			m_textRank.Text = string.Empty;
		}
		else if (rank > 3 && rank < 1000)
		{
			// set frame 4~999
			m_imgRank1.gameObject.layer = (int)Layer.SpecialFace;
			m_imgRank2.gameObject.layer = (int)Layer.SpecialFace;
			m_imgRank3.gameObject.layer = (int)Layer.SpecialFace;
			
			// set text overflow
			m_textRank.multiline = false;
			m_textRank.maxWidth = 0f;
			m_textRank.SetCharacterSize(9f);
			
			// show text rank
			m_textRank.Text = string.Format("{0}", rank);
		}
		else
		{
			m_imgRank1.gameObject.layer = (int)Layer.SpecialFace;
			m_imgRank2.gameObject.layer = (int)Layer.SpecialFace;
			m_imgRank3.gameObject.layer = (int)Layer.SpecialFace;

			// set text overflow
			m_textRank.multiline = false;
			m_textRank.maxWidth = 0f;
			m_textRank.SetCharacterSize(9f);
			m_textRank.Text = "---";
		}

		m_bUpdate = true;
	}

	void Update()
	{
	}

	public void RequestImage()
	{
		if (m_bRequestPic) return;

		if (m_data == null)
		{
			return;
		}

		m_bRequestPic = true;
		m_bUpdate = true;

		// profile
		PictureManager.Instance.RequestProfile(m_data.m_nHubUID, delegate(Texture tex) {

			if (tex == null) return;
			// Unity's overloaded == is true for a destroyed row, so textures that arrive after the
			// popup is gone are ignored.
			if (this == null) return;

			m_picProfile.renderer.material.SetTexture("_MainTex", tex);

		});
		
		// flag
		PictureManager.Instance.RequestCountryFlag(m_data.m_nHubUID, delegate(Texture tex) {

			if (tex == null) return;
			if (this == null) return;

			m_picCountry.SetActive(true);
			m_picCountry.renderer.material.SetTexture("_MainTex", tex);

		});
	}

	public void HideImage()
	{
		m_bUpdate = false;

		m_picProfile.renderer.material.SetTexture("_MainTex", PictureManager.Instance.m_texDefaultProfilePicture);
		m_picCountry.SetActive(false);
	}

	public void FinishImage()
	{
		m_bUpdate = false;

		m_picProfile.SetActive(false);
		m_picCountry.SetActive(false);

		m_textName.text = string.Empty;
	}
};
