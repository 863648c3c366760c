/*
 * Lays out one reward tier of the battle reward map. Init(idx) reads BattleData, mirrors the
 * layout on even indices so tiers alternate sides, shows the reward item, and works out from the
 * relay count which tier holds the player's progress. The current tier gets a progress line and a
 * marker positioned at the current step, lower tiers are drawn complete and higher ones stay
 * plain. OnItemInfo recovers the tier index from the object name set by
 * FishingBattleRewardMapItem.
 */
using UnityEngine;

public class FishingBattleRewardSet : MonoBehaviour 
{
	enum BattleState
	{
		Invalid = -1,
		Enable,			// 1 step 을 해도 되는 데
		Wait,			// 대결을 해줘야 해서 Wait
		Complete,		// Clear
	};

	const int				LAYER_SHOW = 13;
	const int				LAYER_HIDE = 14;

	public PackedSprite		m_imgLineBG;
	public PackedSprite		m_imgLineColor;
	public Transform[]		m_arrTmStep;
	public Transform[]		m_arrTmWait;
	public PackedSprite[]	m_arrImgStep;
	public Transform		m_tmRewardItemPos;
	public PackedSprite		m_imgItemColor;
	public PackedSprite		m_imgRewardItemLine;
	public PackedSprite		m_imgCurrentStepLine;
	public SpriteText		m_textRewardDesc;
	public SpriteText		m_textItemName;
	public SpriteText		m_textItemCount;
	public SpriteText		m_textCurrCount;
	public SpriteText		m_textBattleState;
	public UIButton			m_btnItemInfo;

	Transform				m_tmRewardItem;
	
	int						m_iIdx;
	BattleData				m_data;
	/// <summary>
	/// The field's default is 0, which is Enable, so the current tier shows as enabled unless the
	/// wait state is set.
	/// </summary>
	BattleState 			m_eBattleState;

	/////////////////////////////////////////////////////////////////
	#region Unity Event

	void Awake()
	{
	}

	void Start () 
	{
		UnityUtil.SetButtonScript(this);
	}

	void Update () 
	{
	}

	#endregion

	/////////////////////////////////////////////////////////////////
	#region NotSync Member Method

	public void Init(int idx)
	{
		m_iIdx = idx;
		m_data = BattleInfo.Instance.GetData();
		// The description number is (idx + 1) * REWARD_COUNT, the relay total at which this tier's
		// reward is reached.
		m_textRewardDesc.LocalizedText = Localization.Get("#BattleRewardDesc" , (idx * BattleInfo.REWARD_COUNT + BattleInfo.REWARD_COUNT) );
		// The last step transform serves as the anchor for the reward item.
		m_tmRewardItem = m_arrTmStep[m_arrTmStep.Length-1];

		Vector3 vRewardPosition = m_tmRewardItem.localPosition;
		Vector3 v1 = m_textRewardDesc.transform.localPosition;
		Vector3 v2 = m_textItemName.transform.localPosition;
		bool isLeft = false;
		// Even tiers negate the x of the item and both labels and anchor left; odd tiers keep
		// their positions and anchor right.
		if(m_iIdx%2==0)
		{ 
			isLeft = true;
			vRewardPosition.x = -vRewardPosition.x; v1.x = -v1.x; v2.x = -v2.x;
			m_textRewardDesc.anchor = SpriteText.Anchor_Pos.Lower_Left;
			m_imgRewardItemLine.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT;
			m_imgRewardItemLine.UpdateCamera();
		}
		else
		{
			m_imgRewardItemLine.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT;
			m_imgRewardItemLine.UpdateCamera();
		}
		
		m_tmRewardItem.localPosition = vRewardPosition;
		m_textItemName.transform.localPosition = v2;
		m_textRewardDesc.transform.localPosition = v1;

		// Load Reward Item
		string strItemId = m_data.m_listReward[idx].m_strItemID;
		m_textItemName.LocalizedText = strItemId;
		Color colorGrade = ShopInfo.GetGradeColor( GameData.GetGrade( strItemId ) );
		m_imgItemColor.Color = colorGrade;
		m_textItemName.Color = colorGrade;
		LoadRewardItem(strItemId);

		// The relay count is made 1-based before dividing; with a REWARD_COUNT of 5 and a relay
		// count of 6, iMyCnt is 7 and the current tier is 7 / 5 = 1.
		int iMyCnt = BattleInfo.Instance.GetRelayCnt() + 1;
		int iMyStep = iMyCnt / BattleInfo.REWARD_COUNT;
		m_textCurrCount.LocalizedText = Localization.Get("#BattleCount", iMyCnt);
		m_textBattleState.LocalizedText = "#BattleWait";

		m_textBattleState.LocalizedText = "#BattleEnable";
		
		// Step 0 of the first tier goes to LAYER_HIDE.
		if(idx==0)
			UnityUtil.SetLayerRecursively(m_arrTmStep[0].transform, LAYER_HIDE);

		// Line heights in the last tier are shortened to 36.
		if(idx==(m_data.m_listReward.Count-1))
		{
			m_imgLineBG.height = 36;
			m_imgLineBG.UpdateCamera();
			m_imgLineColor.height = 36;
			m_imgLineColor.UpdateCamera();
		}

		int iMyStepNo = -1;
		// While no relay has been played, no tier shows a progress line or line color and the
		// state label keeps "#BattleEnable".
		if(BattleInfo.Instance.GetRelayCnt()==0)
		{
			UnityUtil.SetLayerRecursively(m_imgCurrentStepLine.transform, LAYER_HIDE);
			UnityUtil.SetLayerRecursively(m_imgLineColor, LAYER_HIDE);
		}
		else if(idx==iMyStep)
		{
			UnityUtil.SetLayerRecursively(m_imgCurrentStepLine.transform, LAYER_SHOW);

			// The step inside the tier is 0-based; in the example above (7 - 1) % 5 = 1.
			iMyStepNo = (iMyCnt-1)%BattleInfo.REWARD_COUNT;
			Transform tmTarget = m_imgCurrentStepLine.transform;
			Vector3 vLine = tmTarget.localPosition;
			vLine.y = m_arrTmStep[iMyStepNo].localPosition.y;
			tmTarget.localPosition = vLine;
			
			UnityUtil.SetLayerRecursively(m_imgLineColor, LAYER_SHOW);
			// The height scales by the fraction of steps done, using float division, so step 0
			// gives a height of 0.
			m_imgLineColor.height = m_imgLineColor.height * (iMyStepNo / (float)BattleInfo.REWARD_COUNT );
			m_imgLineColor.UpdateCamera();

			if(BattleInfo.Instance.GetWaitState())
				m_eBattleState = BattleState.Wait;
			
			// Only the steps before the current one turn white.
			for(int i = 0; i < iMyStepNo; i++)
				m_arrImgStep[i].Color = Color.white;

			Transform tmLine = m_imgCurrentStepLine.transform;
			Vector3 v = tmLine.localPosition;
			bool isInverse = false;
			// The line is mirrored when the tier's side and the step band disagree: steps 0 to 2
			// on left tiers, or steps above 2 on right tiers.
			if(isLeft)
			{
				if(iMyStepNo > 2)
					isInverse = false;
				else
					isInverse = true;
			}
			else
			{
				if(iMyStepNo > 2)
					isInverse = true;
				else
					isInverse = false;
			}

			if(isInverse)
			{
				v.x = -v.x;
				m_imgCurrentStepLine.Anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT;
				m_textCurrCount.Anchor = SpriteText.Anchor_Pos.Lower_Left;
				m_textBattleState.Anchor = SpriteText.Anchor_Pos.Upper_Left;
			}
			else
			{
				m_imgCurrentStepLine.Anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT;
				m_textCurrCount.Anchor = SpriteText.Anchor_Pos.Lower_Right;
				m_textBattleState.Anchor = SpriteText.Anchor_Pos.Upper_Right;
			}
			tmLine.localPosition = v;

			if(m_eBattleState == BattleState.Wait)
			{
				UnityUtil.SetLayerRecursively(m_arrTmWait[iMyStepNo], LAYER_SHOW);
				m_textBattleState.LocalizedText = "#BattleWait";
			}
			else
			{
				m_textBattleState.LocalizedText = "#BattleEnable";
			}
		} 
		else 
		{
			// Tiers above the current one stay Enable, and tiers below it are Complete with every
			// step image whitened.
			if(idx > iMyStep)
			{
				UnityUtil.SetLayerRecursively(m_imgLineColor, LAYER_HIDE);
				m_eBattleState = BattleState.Enable;
			}
			else
			{
				m_imgRewardItemLine.Color = Color.white;
				m_eBattleState = BattleState.Complete;
			}
			
			UnityUtil.SetLayerRecursively(m_imgCurrentStepLine.transform, LAYER_HIDE);
			
			switch (m_eBattleState)
			{
			case BattleState.Enable :
				break;
			case BattleState.Complete : 
				for(int i = 0; i < m_arrImgStep.Length; i++)
					m_arrImgStep[i].Color = Color.white;
				break;
			}
		}
	}

	private void LoadRewardItem(string strItemId)
	{
		int iCount = m_data.m_listReward[m_iIdx].m_iItemCount;
		m_textItemCount.Text = "x " + iCount;

		string strIconPath = GameData.GetIconPath(strItemId);
		// An empty icon path is only logged, and the load still runs.
		if(strIconPath == string.Empty && D.L) Debug.LogError("Not found item. " + strItemId);

		Object o = Resources.Load(strIconPath);
		if(o==null && D.L) Debug.LogError("Load fail. " + strIconPath);

		GameObject obj = Instantiate(o) as GameObject;
		obj.transform.parent = m_tmRewardItemPos;
        // The icon is set to half scale and just in front of its anchor, then UnityUtil.ResizeIcon
        // is applied.
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		obj.transform.localPosition = new Vector3(0f, 0f, -0.2f);
		UnityUtil.ResizeIcon(obj);
	}
	#endregion

	/////////////////////////////////////////////////////////////////
	#region Event

	void OnItemInfo()
	{
		if(D.L) Debug.Log("OnItemInfo(). m_iIdx : " + gameObject.name);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		int iIdx;
		// The index comes from the object name that FishingBattleRewardMapItem set to the tier
		// index; a failed parse leaves 0.
		int.TryParse( gameObject.name, out iIdx );

		var listReward = BattleInfo.Instance.GetData().m_listReward;
		string strType = listReward[iIdx].m_strItemID;
		int iCount = listReward[iIdx].m_iItemCount;
		
		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
		popup.Show(strType, iCount, 0, string.Empty, Box.MyKit);
	}
	#endregion

}
