/*
 * Fills one row of the contest reward list: a rank icon or rank range, the reward item's icon,
 * grade colour and count, and a gold or cash bonus. PopupContestInfoCamera calls Init with the
 * contest and the row index, which reads the matching reward entry, and then calls SetRank with
 * the tier's bounds. The item button opens an item detail popup for the stored item and count.
 */
using UnityEngine;

public class PopupContestInfoItem : MonoBehaviour
{
	public GameObject m_objGold;
	public GameObject m_objCash;

	public GameObject[] m_arrRankIcon;
	Transform m_tmItemPos;

	public UIButton m_btnItemInfo;
	public PackedSprite m_imgItemGrade;
	public SpriteText m_textRank;
	public SpriteText m_textRewardTag;
	public SpriteText m_textItemCount;
	public SpriteText m_textBonusPrice;

	FishingContest m_data;
	int m_index;
	
	string m_strItemId;
	int m_iItemCount;

	void Start()
	{

	}

	void Update()
	{

	}

	public void Init(FishingContest data, int index)
	{
		m_data = data;
		m_index = index;

		string strCashTag = Localization.Get("#CashPrize");
		m_textRewardTag.LocalizedText = strCashTag + " :";
		Localization.ResizeMultilineLocalizedText(m_textRewardTag, strCashTag + " : ");

		// Sends the button's configured method call to this row, such as OnItemInfo.
		m_btnItemInfo.scriptWithMethodToInvoke = this;

		SetRewardInfoText();
	}

	public void SetRank(int begin, int nextBegin)
	{
		for(int i = 0; i < m_arrRankIcon.Length; i++)
		{
			m_arrRankIcon[i].SetActive(false);
		}
		// Single-rank tiers use the icon at index begin - 1, so (1, 2) shows icon 0; wider tiers
		// show text instead, so (4, 11) gives 4 ~ 10.
		if(nextBegin - begin < 2)
		{
			m_arrRankIcon[begin - 1].SetActive(true);
			m_textRank.gameObject.SetActive(false);
			return;
		}

		string strRankFormat = string.Format("{0}\n~\n{1}", begin, nextBegin - 1);
		m_textRank.LocalizedText = strRankFormat;
	}

	public void LoadItemIcon()
	{
		// The check reads the contest's first reward entry; an item ID of "0" there skips the
		// icon.
		if(m_data.m_listReward == null || m_data.m_listReward[0].m_strItemID == "0")
		{
			return;
		}

		string strIconPath = GameData.GetIconPath(m_strItemId);
		Object obj = Resources.Load(strIconPath);
		if(obj == null)
		{
			if(D.L) Debug.LogError("obj(" + m_strItemId + ") null");
			return;
		}

		GameObject icon = Instantiate(obj) as GameObject;
		Transform itemTransform = icon.transform;
		itemTransform.parent = m_imgItemGrade.transform;
		Vector3 localPosition = Vector3.zero;
		// Placed slightly in front of the grade image and scaled to 0.53.
		localPosition.z = -0.1f;
		itemTransform.localPosition = localPosition;
		itemTransform.localScale = new Vector3(0.53f, 0.53f, 0.53f);
	}

	void SetRewardInfoText()
	{
		// Rows past the end of the reward list keep their prefab defaults, and no icon loads.
		if(m_index > m_data.m_listReward.Count - 1)
			return;

		FishingContestReward reward = m_data.m_listReward[m_index];

		m_strItemId = reward.m_strItemID;
		m_iItemCount = reward.m_iItemCount;

		// Reading renderer.material gives this text its own material instance, so the colours set
		// here affect only this row.
		Material mt = m_textItemCount.gameObject.renderer.material;
		mt.SetColor("_Color", Color.white);
		mt.SetColor("_OutlineColor", Color.black);
		m_textItemCount.Text = "x" + m_iItemCount;

		int priceGold = reward.m_iGold;
		int priceCash = reward.m_iCash;
		// Stays 0 when the item is not a rod, lure, line or reel.
		int grade = 0;
		if(GameData.IsRod(m_strItemId))
		{
			ItemRodData dataRod = GameData.GetItemRod(m_strItemId);
			grade = dataRod.m_iGrade;
		}
		else if(GameData.IsLure(m_strItemId))
		{
			ItemBaitData dataLure = GameData.GetItemLure(m_strItemId);
			grade = dataLure.m_iGrade;
		}
		else if(GameData.IsLine(m_strItemId))
		{
			ItemLineData dataLine = GameData.GetItemLine(m_strItemId);
			grade = dataLine.m_iGrade;
		}
		else if(GameData.IsReel(m_strItemId))
		{
			ItemReelData dataReel = GameData.GetItemReel(m_strItemId);
			grade = dataReel.m_iGrade;
		}
		m_imgItemGrade.Color = ShopInfo.GetGradeColor(grade);
		// Gold wins when both are set; when neither is above zero, the bonus text and icons are
		// left as they were.
		if(priceGold > 0)
		{
			m_textBonusPrice.LocalizedText = Localization.GetRealCurrency(priceGold);
			m_textBonusPrice.Color = ShopInfo.colorGold_OnDarkBG;
			m_objGold.SetActive(true);
			m_objCash.SetActive(false);
		}
		else if(priceCash > 0)
		{
			m_textBonusPrice.LocalizedText = Localization.GetRealCurrency(priceCash);
			m_textBonusPrice.Color = ShopInfo.colorCash_OnDarkBG;
			m_objGold.SetActive(false);
			m_objCash.SetActive(true);
		}

		LoadItemIcon();
	}

	public void OnItemInfo()
	{
		// sound : button click ok
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
		popup.Show(m_strItemId, m_iItemCount);
	}
}
