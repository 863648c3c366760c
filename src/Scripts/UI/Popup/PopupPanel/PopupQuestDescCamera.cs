/*
 * A quest detail popup that shows a main quest, a daily quest, or a review mode that pages through
 * one map's main quests, each with reward icons, a completion stamp and bottom buttons.
 * Instantiate loads the prefab and runs Init; a caller then picks ShowMainQuest, ShowDailyQuest,
 * ShowMainQuestReview or a ShowComplete variant, which sets CurrentQuest, fills the reward, head
 * and description UI, and one frame later pushes the popup onto PopupCameraManager and animates
 * the panels in. Claiming or cash-skipping sends a server request; a successful response writes
 * "c" into the quest param, which SetTailButton and OnEscape read to decide between the reward and
 * OK buttons. Hide runs the auto-equip check, then dismisses, calls m_delHide, pops and destroys
 * the object.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class PopupQuestDescCamera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Signature of the m_delHide callback, run once from HideAfter before the popup is popped and
	/// destroyed.
	/// </summary>
	public delegate void DelegateHide();

	public Camera m_cam;

	public GameObject m_objDailyQuest;

	public GameObject m_objMainQuest;

	public GameObject m_objRewardItem;

	public GameObject m_objGold;

	public GameObject m_objCash;

	public GameObject m_objMainQuestSlider;

	public GameObject m_objMainQuestSliderBG;

	public GameObject m_objReviewBtnParent;

	public GameObject m_objMainQuestBtnParent;

	public GameObject m_objBtnClose;

	public GameObject m_objNextBlue;

	public GameObject m_objNextGray;

	public GameObject m_objPrevBlue;

	public GameObject m_objPrevGray;

	/// <summary>
	/// Icon instance built by SetRewardUI under the item background; the private
	/// ShowMainQuestReview overload destroys it before a rebuild.
	/// </summary>
	private GameObject m_objLoadItem;

	public GameObject[] m_arrObjStar;

	public Transform m_tmRewardCurrency;

	public Transform m_tmRewardParent;

	public UIPanel m_panel;

	public UIPanel m_npcPanel;

	public UIPanel m_stampPanel;

	public UIScrollList m_sclMainQuest;

	public SpriteRoot m_imgBlack;

	public SpriteRoot m_imgItemBG;

	public PackedSprite m_imgNpc;

	public SpriteText m_textTitle;

	public SpriteText m_textCondition;

	public SpriteText m_textParam;

	public SpriteText m_textMainDesc;

	public SpriteText m_textDailyDesc;

	public SpriteText m_textNpcName;

	public SpriteText m_textPerfomMapTag;

	public SpriteText m_textPerformMapName;

	public SpriteText m_textRewardTag;

	public SpriteText m_textRewardCnt;

	public SpriteText m_textExp;

	public SpriteText m_textGold;

	public SpriteText m_textCash;

	public UIButton m_btnOK;

	public UIButton m_btnMainQuestOK;

	public UIButton m_btnReward;

	public UIButton m_btnNext;

	public UIButton m_btnPrev;

	public UIButton m_btnSkip;

	public UIButton m_btnSkipInReviewMode;

	/// <summary>
	/// Chooses which panels HideAfter dismisses, how the title and description are filled, and
	/// which response handler a cash skip uses.
	/// </summary>
	private PopupQuestDescCamera.DescType m_eDescType;

	/// <summary>
	/// Set by the ShowComplete entry points; makes the reward button appear and makes the show
	/// coroutines play the stamp.
	/// </summary>
	private bool m_bCompleteAni;

	/// <summary>
	/// Review paging flag: false shows a quest's description page, true its completion page, so
	/// each quest takes two Next presses.
	/// </summary>
	private bool m_bReviewCompleteDesc;

	/// <summary>
	/// Guards ShowMainQuestAfter so that repeated review calls on the same popup do not push it or
	/// bring the panel in again.
	/// </summary>
	private bool m_isShowPopup;

	/// <summary>
	/// Blocks a second reward request until Delegate_ResQuestComplete clears it.
	/// </summary>
	private bool m_bAlreadySendPacket;

	/// <summary>
	/// Set after an in-game cash skip; SetTailButton then shows only OK, and HideAfter restores the
	/// quest list mode.
	/// </summary>
	private bool m_bSkipMode;

	/// <summary>
	/// Quest list mode saved by SetSkipState and written back by ResetSkipAfter.
	/// </summary>
	private QUEST_MODE m_eOriginQuestMode;

	private int m_iTotalMapQuest;

	private int m_iDisplayQuestNumber;

	/// <summary>
	/// Index of the map's doing quest, or the total when the map has none; the review skip response
	/// increments it.
	/// </summary>
	private int m_iMapProgress;

	/// <summary>
	/// Id of the quest being played on the reviewed map, empty when none; every other quest in
	/// review gets the stamp.
	/// </summary>
	private string m_strCurrDoingQuestId;

	/// <summary>
	/// Stays null until the first public ShowMainQuestReview call, which stores the map and caches
	/// the doing quest.
	/// </summary>
	private string m_strMapID;

	private QuestDataAndParam CurrentQuest;

	/// <summary>
	/// Neighbours are looked up by ShowMainQuestReview from the current quest's next and previous
	/// ids and may be null.
	/// </summary>
	private QuestDataAndParam NextQuest;

	private QuestDataAndParam PrevQuest;

	private Transform m_tmNpcPanel;

	/// <summary>
	/// Non-null while the cash-skip confirmation is open, which stops RequestQuestSkip from
	/// stacking a second one.
	/// </summary>
	private PopupCamera m_popupConfirm;

	/// <summary>
	/// Dim overlay fade, advanced in Update and rendered through DelegateAniBlack.
	/// </summary>
	private TimeAnimation m_aniBlack = TimeAnimation.Empty;

	public PopupQuestDescCamera.DelegateHide m_delHide;

	/// <summary>
	/// Animation callback: v is scaled by 0.5, so a fully shown overlay has alpha 0.5 and v = 0.4
	/// gives 0.2; it is enlarged to 1.1 times full screen and enabled at BeginShow and disabled at
	/// EndHide.
	/// </summary>
	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		this.m_imgBlack.Color = new Color(1,1,1,v * 0.5f);
		switch (ani)
		{
			case TimeAnimation.Ani.BeginShow:
				UnityUtil.SetFullSizeMore(this.m_imgBlack, 1.1f);
				this.m_imgBlack.gameObject.SetActive(true);
				break;
			case TimeAnimation.Ani.EndHide:
				this.m_imgBlack.gameObject.SetActive(false);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Back key claims the reward under the same condition SetTailButton uses to show the reward
	/// button (complete and not yet marked "c"); otherwise it closes the popup.
	/// </summary>
	public void OnEscape()
	{
		if (D.L)
			Debug.Log("OnEscape");
		if (this.m_btnReward.gameObject.activeSelf && this.CurrentQuest.IsComplete && this.CurrentQuest.m_param.m_strParam != "c")
			this.OnReward();
		else
			this.OnHide();
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Without this per-frame tick the overlay fade never progresses.
		this.m_aniBlack.Update();
	}

	/// <summary>
	/// Run once by Instantiate before any Show call; HideJust starts the 0.2 second overlay hidden,
	/// so only a Show call fades it in.
	/// </summary>
	private void Init()
	{
		UnityUtil.SetButtonScript(this);
		this.m_bCompleteAni = false;
		this.m_bReviewCompleteDesc = false;
		this.m_isShowPopup = false;
		this.m_strCurrDoingQuestId = string.Empty;
		this.m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(this.DelegateAniBlack));
		this.m_aniBlack.HideJust();
		// For any language other than Korean, both description texts grow by a factor of 1.16 and
		// get line spacing 1.1.
		if (OptionInfo.eLanguage != LANGUAGE_OPTION.LTK_KOR)
		{
			this.m_textMainDesc.characterSize *= 1.16f;
			this.m_textDailyDesc.characterSize *= 1.16f;
			this.m_textMainDesc.lineSpacing = 1.1f;
			this.m_textDailyDesc.lineSpacing = 1.1f;
		}

		SetNpcPanelAnimation();
		SetDefaultLocalization();
	}

	private void SetDefaultLocalization()
	{
		this.m_textPerfomMapTag.LocalizedText = "#QuestPerformMap";
		this.m_textRewardTag.LocalizedText = "#Reward";
		this.m_btnOK.LocalizedText = "#ButtonOK";
		this.m_btnMainQuestOK.LocalizedText = "#ButtonOK";
		this.m_btnReward.LocalizedText = "#QuestGetReward";
		this.m_btnNext.LocalizedText = "#ButtonNext";
		this.m_btnPrev.LocalizedText = "#ButtonPrev";
		this.m_btnSkip.LocalizedText = "#NextChapter";
		this.m_btnSkipInReviewMode.LocalizedText = "#NextChapter";
	}

	/// <summary>
	/// Values 0 and 2 mirror the transition indices idxBringIn and idxRemove in
	/// SetNpcPanelAnimation.
	/// </summary>
	private enum PanelAnimType
	{
		BringInForward,
		DismissForward = 2
	}

	/// <summary>
	/// Parks the NPC panel off-screen at (1000, 1000), then takes the world position of the
	/// bottom-right screen corner plus 20% of the NPC image width as x. For example, a corner at x
	/// = 50 and an image 100 wide give x = 70, so the bring-in vectors sit at 128 and 76 and the
	/// dismiss target at 170, all at z = -9.
	/// </summary>
	private void SetNpcPanelAnimation()
	{
		const int idxBringIn = 0;
		const int idxRemove = 2;

		this.m_tmNpcPanel = this.m_npcPanel.transform;
		this.m_tmNpcPanel.localPosition = new Vector3(1000, 1000, 0);

		float x = UnityUtil.GetWorldPosX(this.m_cam, UnityUtil.ScrAnchorRight, 0f);
		float y = UnityUtil.GetWorldPosY(this.m_cam, UnityUtil.ScrAnchorBottom, 0f);

		x += this.m_imgNpc.width* 0.2f;


		// Requires the panel's transition list to hold entries at indices 0 and 2, each with at
		// least one anim param, or these writes throw.
		this.m_npcPanel.transitions.list[idxBringIn].animParams[0].mode = EZAnimation.ANIM_MODE.By;
		this.m_npcPanel.transitions.list[idxBringIn].animParams[0].vec = new Vector3(x + 58, y, -9);
		this.m_npcPanel.transitions.list[idxBringIn].animParams[0].vec2 = new Vector3(x + 6, y, -9);

		this.m_npcPanel.transitions.list[idxRemove].animParams[0].mode = EZAnimation.ANIM_MODE.To;
		this.m_npcPanel.transitions.list[idxRemove].animParams[0].vec = new Vector3(x + 100, y, -9);
	}

	private void OnHide()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		this.Hide();
	}

	/// <summary>
	/// Input is locked for 0.2 seconds against double taps. On a description page Next flips to the
	/// same quest's completion text; on a completion page it moves to NextQuest's description.
	/// </summary>
	private void OnReviewNext()
	{
		PluginManager.LockInputTimer(0.2f);

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)
			Debug.Log("OnReviewNext");
		if (!this.m_bReviewCompleteDesc)
		{
			this.m_bReviewCompleteDesc = true;
			this.ShowMainQuestReview(this.CurrentQuest);
		}
		else
		{
			this.m_bReviewCompleteDesc = false;
			this.ShowMainQuestReview(this.NextQuest);
		}
	}

	/// <summary>
	/// Mirror of OnReviewNext: from quest 3's description, Prev shows quest 2's completion text; a
	/// second Prev shows quest 2's description.
	/// </summary>
	private void OnReviewPrev()
	{
		PluginManager.LockInputTimer(0.2f);

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)
			Debug.Log("OnReviewPrev");
		if (!this.m_bReviewCompleteDesc)
		{
			this.m_bReviewCompleteDesc = true;
			this.ShowMainQuestReview(this.PrevQuest);
		}
		else
		{
			this.m_bReviewCompleteDesc = false;
			this.ShowMainQuestReview(this.CurrentQuest);
		}
	}

	/// <summary>
	/// Both skip buttons lead to the same two-step confirmation in SkipConfirm.
	/// </summary>
	private void OnSkip()
	{
		if (D.L)
			Debug.Log("OnSkip");

		PluginManager.LockInputTimer(0.2f);

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		SkipConfirm();
	}

	private void OnSkipInReviewMode()
	{
		PluginManager.LockInputTimer(0.2f);

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)
			Debug.Log("OnSkipInReviewMode");
		SkipConfirm();
	}

	/// <summary>
	/// First confirmation, showing the quest name and its m_iCompleteByCash price; Yes closes it
	/// and hands over to RequestQuestSkip, which opens a second cash confirmation before anything
	/// is sent.
	/// </summary>
	private void SkipConfirm()
	{
		PopupBuyCamera popup = PopupBuyCamera.Instantiate();

		string strQuestName = Localization.Get("#" + CurrentQuest.m_param.m_strQuestID);

		popup.m_textTitle.multiline = false;

		popup.m_textTitle.LocalizedText = "#NextChapter";

		string strDesc = Localization.Get("#QuestSkipQuestion", new object[] { strQuestName, CurrentQuest.m_data.m_iCompleteByCash });

		popup.m_textDesc.LocalizedText = strDesc;
		popup.m_delegateYes = delegate(PopupBuyCamera p)
		{
			p.Hide();

			PluginManager.LockInputTimer(0.5f);

			RequestQuestSkip(CurrentQuest.m_param.m_strQuestID);
		};

		popup.Init(0, CurrentQuest.m_data.m_iCompleteByCash);
		popup.Show();
	}

	/// <summary>
	/// Repeated presses while a request is pending are dropped by the m_bAlreadySendPacket guard in
	/// RequestQuestComplete.
	/// </summary>
	private void OnReward()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		RequestQuestComplete(CurrentQuest.m_param.m_strQuestID);
	}

	/// <summary>
	/// Only the first reward item is inspected, so the reward item list must not be empty.
	/// </summary>
	private void OnItemInfo()
	{
		if (D.L)
			Debug.Log("OnItemInfo()");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		string strItemID = CurrentQuest.m_data.m_arrRewardItem[0];
		int slot = CurrentQuest.m_data.m_arrRewardItemParam[0];


		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
		popup.Show(strItemID, slot, 0, string.Empty, Box.MyKit);
	}

	/// <summary>
	/// Only the first reward item is displayed. A missing icon path or failed load is logged, but
	/// building continues. The currency block moves to x = 18 beside an item, or to x = 0 when
	/// there is none.
	/// </summary>
	private void SetRewardUI()
	{
		if (this.CurrentQuest.m_data.m_arrRewardItem.Count > 0)
		{
			this.m_objRewardItem.gameObject.SetActive(true);
			string item_id = this.CurrentQuest.m_data.m_arrRewardItem[0];
			string icon_path = GameData.GetIconPath(item_id);
			if (icon_path == string.Empty && D.L)
				Debug.LogError("Not found item. " + item_id);
			Object objImage = Resources.Load(icon_path);
			if (objImage == null && D.L)
				Debug.LogError("Load fail. " + icon_path);
			// ShowMainQuest, ShowDailyQuest and the public review overload do not destroy a
			// previous icon first; only the private review overload does.
			this.m_objLoadItem = Instantiate(objImage) as GameObject;
			this.m_objLoadItem.transform.parent = this.m_imgItemBG.transform;
			this.m_objLoadItem.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			this.m_objLoadItem.ResizeIcon();
			
			if (GameData.IsKey(item_id))
				this.m_objLoadItem.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));	//키는 별도 회전을 한다.
			this.m_objLoadItem.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
			// The star grade comes from the item's own table: rod, line, lure and reel are tested
			// in that order, and anything else is read from the etc table.
			int star = 0;
			if (GameData.IsRod(item_id))
				star = GameData.GetItemRod(item_id).m_iGrade;
			else if (GameData.IsLine(item_id))
				star = GameData.GetItemLine(item_id).m_iGrade;
			else if (GameData.IsLure(item_id))
				star = GameData.GetItemLure(item_id).m_iGrade;
			else if (GameData.IsReel(item_id))
				star = GameData.GetItemReel(item_id).m_iGrade;
			else
				star = GameData.GetItemEtc(item_id).m_iGrade;
			this.SetStarGrade(star);
			this.m_textRewardCnt.Text = "x " + this.CurrentQuest.m_data.m_arrRewardItemParam[0];
			Material material = this.m_textRewardCnt.renderer.material;
			material.SetColor("_Color", Color.white);
			material.SetColor("_OutlineColor", Color.black);
			// The background tint comes from the same grade as the stars, so both always agree.
			this.m_imgItemBG.Color = ShopInfo.GetGradeColor(star);

			Vector3 tmPos = m_tmRewardCurrency.localPosition;
			tmPos.x = 18.0f;
			m_tmRewardCurrency.localPosition = tmPos;
		}
		else
		{
			this.m_objRewardItem.gameObject.SetActive(false);

			Vector3 tmPos = m_tmRewardCurrency.localPosition;
			tmPos.x = 0.0f;
			m_tmRewardCurrency.localPosition = tmPos;
		}
		this.m_textExp.Text = "+ " + Localization.GetRealCurrency((float)this.CurrentQuest.m_data.m_iRewardExp);
		float gold = (float)this.CurrentQuest.m_data.m_iRewardGold;
		float shell = (float)this.CurrentQuest.m_data.m_iRewardShell;
		// Rows with a value below 1 are hidden; a gold reward of 0 hides the gold row, while 150
		// shows "+ " followed by the formatted amount.
		if (gold < 1)
		{
			m_objGold.SetActive(false);
		}
		else
		{
			m_objGold.SetActive(true);
			this.m_textGold.Text = "+ " + Localization.GetRealCurrency(gold);
		}
		if (shell < 1)
		{
			m_objCash.SetActive(false);
		}
		else
		{
			m_objCash.SetActive(true);
			this.m_textCash.Text = "+ " + Localization.GetRealCurrency(shell);			
		}

		// Only daily quests move the reward block; other types keep whatever position the prefab
		// has.
		if(CurrentQuest.Type == QuestType.Daily)
		{
			Vector3 tmpPosition = m_tmRewardParent.localPosition;
			tmpPosition.x = -42.32068f;

			m_tmRewardParent.localPosition = tmpPosition;
		}
	}

	/// <summary>
	/// Stars whose index is below the grade go to layer 13 and the rest to layer 14; grade 3 with
	/// five stars puts indices 0 to 2 on 13 and 3 to 4 on 14.
	/// </summary>
	private void SetStarGrade(int grade)
	{
		for (int i = 0; i < this.m_arrObjStar.Length; i++)
		{
			if (i >= (grade))
				this.m_arrObjStar[i].SetLayerRecursively(14);
			else
				this.m_arrObjStar[i].SetLayerRecursively(13);
		}
	}

	private void SetCompleteStamp(bool bShow)
	{
		this.m_stampPanel.gameObject.SetActive(bShow);
	}

	/// <summary>
	/// Input stays locked for the whole sequence: a 0.5 second wait, then the sound and the stamp
	/// bring-in, then another 0.5 seconds before unlocking.
	/// </summary>
	private IEnumerator PlayCompleteStamp()
	{
		UIManager.SafeLockInput();
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);
		SetCompleteStamp(true);
		this.m_stampPanel.BringIn();
		yield return new WaitForSeconds(0.5f);
		UIManager.SafeUnlockInput();
	}

	/// <summary>
	/// Resets the list to the top, then estimates the text height as lines × characterSize + (lines
	/// − 1) × lineSpacing. For example, 6 lines of size 10 with spacing 1.1 give 65.5, floored to
	/// 65; a viewable height of 70 hides the slider.
	/// </summary>
	private void SetMainQuestSliderOnOff()
	{
		this.m_sclMainQuest.ScrollListTo(0.0f);
		this.m_sclMainQuest.UpdateCamera();
		float textHeight = m_textMainDesc.GetDisplayLineCount() * m_textMainDesc.characterSize;
		textHeight += (m_textMainDesc.GetDisplayLineCount() - 1) * m_textMainDesc.lineSpacing;
		float viewableHeight = m_sclMainQuest.viewableArea.y;
		if (Math.Floor(textHeight) <= viewableHeight)
		{
			m_objMainQuestSliderBG.SetActive(false);
			m_objMainQuestSlider.SetActive(false);
		}
		else
		{
			m_objMainQuestSliderBG.SetActive(true);
			m_objMainQuestSlider.SetActive(true);
		}
		
		m_sclMainQuest.touchScroll = true;
	}

	/// <summary>
	/// Fills the condition texts; German and French get tighter condition line spacing. Outside
	/// review, the stamp is hidden while the quest is incomplete or while a completion animation is
	/// pending, so PlayCompleteStamp can reveal it later.
	/// </summary>
	private void SetHeadUI()
	{
		// GetConditionText replaces this array and must return at least two entries.
		string[] conds = new string[2];
		bool isComplete = CurrentQuest.IsComplete;
		conds = CurrentQuest.GetConditionText(isComplete);
		if(Localization.IsDE == true || Localization.IsFR == true)
			this.m_textCondition.lineSpacing = 0.75f;
		this.m_textCondition.LocalizedText = conds[0];
		this.m_textParam.LocalizedText = conds[1];

		string strQuestId = "#" + CurrentQuest.m_param.m_strQuestID;
		
		if (this.m_eDescType != PopupQuestDescCamera.DescType.MainReview)
		{
			this.m_textTitle.LocalizedText = strQuestId;

			this.m_objBtnClose.SetActive(false);

			if (isComplete == false || m_bCompleteAni)
			{
				this.SetCompleteStamp(false);
			}
		}
		else
		{
			// The map position is shown 1-based: index 2 of 5 quests gives "(3/5)".
			int questOrderInMap = CurrentQuest.m_iQuestIdxInMap + 1;
			
			string strQuestName = Localization.Get(strQuestId);
			string strSubQuest = string.Format("({0}/{1})", questOrderInMap, m_iTotalMapQuest);
			string strTotal = string.Format("{0} {1}", strQuestName, strSubQuest);
			this.m_textTitle.LocalizedText = strTotal;

			Localization.ResizeMultilineLocalizedText(this.m_textTitle, strTotal);

			this.m_objBtnClose.SetActive(true);
			// Every quest except the doing one gets the stamp; when no quest is being played, the
			// id is empty and every quest is stamped.
			if(CurrentQuest.m_param.m_strQuestID == m_strCurrDoingQuestId)
			{
				this.SetCompleteStamp(false);
			}
			else
			{
				this.SetCompleteStamp(true);
			}
		}
	}

	/// <summary>
	/// The branches are ordered by priority. Skip mode is tested first because a cash skip both
	/// marks the quest "c" and sets m_bCompleteAni, which would otherwise bring up a reward button
	/// for an already paid quest. Next come a pending reward, then review paging, then a claimed
	/// quest (OK only), and finally an incomplete one.
	/// </summary>
	private void SetTailButton()
	{
		if (m_bSkipMode)
		{
			m_objReviewBtnParent.SetActive(false);
			m_objMainQuestBtnParent.SetActive(false);
			this.m_btnReward.gameObject.SetActive(false);
			this.m_btnOK.gameObject.SetActive(true);
			this.m_btnOK.Hide(false);
		}
		else if (this.m_bCompleteAni || ( CurrentQuest.IsComplete && CurrentQuest.m_param.m_strParam != "c" ) )
		{
			// When the completion animation runs for a quest not yet complete, the param is forced
			// to "c" while the reward button is still shown.
			if(CurrentQuest.IsComplete == false)
			{
				if (D.L)
					 Debug.LogWarning("Test log. CurrentQuest not complete. id : " + CurrentQuest.m_param.m_strQuestID);
				CurrentQuest.m_param.m_strParam = "c";
			}
			this.m_btnReward.gameObject.SetActive(true);
			this.m_btnOK.gameObject.SetActive(false);
			this.m_objReviewBtnParent.SetActive(false);
			this.m_objMainQuestBtnParent.SetActive(false);
		}
		else if (this.m_eDescType == PopupQuestDescCamera.DescType.MainReview)
		{
			SetTailButtonForMainReview();
		}
		else if (CurrentQuest.IsComplete && CurrentQuest.m_param.m_strParam == "c")
		{
			this.m_btnReward.gameObject.SetActive(false);
			this.m_objReviewBtnParent.SetActive(false);
			this.m_objMainQuestBtnParent.SetActive(false);
			this.m_btnOK.Hide(false);
		}
		else
		{
			this.m_btnReward.gameObject.SetActive(false);
			this.m_objReviewBtnParent.SetActive(false);
			// An incomplete main quest shows its own button group instead of OK; other types keep
			// OK.
			if (this.CurrentQuest.Type == QuestType.Main)
			{
				this.m_objMainQuestBtnParent.SetActive(true);
				this.m_btnOK.Hide(true);
			}
			else
			{
				this.m_objMainQuestBtnParent.SetActive(false);
				this.m_btnOK.Hide(false);
			}
		}

		// For daily quests the reward and OK buttons share one position at x = -15.
		if (CurrentQuest.Type == QuestType.Daily)
		{
			Vector3 tmpVec = this.m_btnReward.transform.localPosition;
			tmpVec.x = -15.0f;

			this.m_btnReward.transform.localPosition = tmpVec;
			this.m_btnOK.transform.localPosition = tmpVec;
		}
	}

	private void ShowSkipBtn()
	{
		this.m_btnSkipInReviewMode.Hide(false);
	}

	private void HideSkipBtn()
	{
		this.m_btnSkipInReviewMode.Hide(true);
	}

	private void ShowNextBtn()
	{
		this.m_btnNext.gameObject.SetActive(true);
	}

	private void HideNextBtn()
	{
		this.m_btnNext.gameObject.SetActive(false);
	}

	/// <summary>
	/// Next and the review skip button are never shown together; bEnable sets input and swaps the
	/// blue and gray visuals.
	/// </summary>
	private void SetNextBtnUI(bool bEnable)
	{
		HideSkipBtn();
		ShowNextBtn();

		m_btnNext.controlIsEnabled = bEnable;

		if (bEnable)
		{
			m_objNextBlue.SetActive(true);
			m_objNextGray.SetActive(false);
		}
		else
		{
			m_objNextBlue.SetActive(false);
			m_objNextGray.SetActive(true);
		}
	}

	private void SetPrevBtnUI(bool bEnable)
	{
		this.m_btnPrev.gameObject.SetActive(true);
		m_btnPrev.controlIsEnabled = bEnable;

		if (bEnable)
		{
			m_objPrevBlue.SetActive(true);
			m_objPrevGray.SetActive(false);
		}
		else
		{
			m_objPrevBlue.SetActive(false);
			m_objPrevGray.SetActive(true);
		}	
	}

	/// <summary>
	/// For the doing quest, the description page enables Prev and shows Next when the quest is
	/// complete, or Skip otherwise; on the completion page only a missing NextQuest changes
	/// anything, by disabling Next. For an earlier quest, Next is enabled unless it is the map's
	/// last quest on its completion page; for example, index 4 of 5 on its completion page disables
	/// Next.
	/// </summary>
	private void SetTailButtonForMainReview()
	{
		this.m_btnReward.gameObject.SetActive(false);
		this.m_btnOK.gameObject.SetActive(false);
		m_objMainQuestBtnParent.SetActive(false);
		m_objReviewBtnParent.SetActive(true);

		if (m_strCurrDoingQuestId == CurrentQuest.m_param.m_strQuestID)
		{
			bool bCompleteQuest = CurrentQuest.IsComplete;
			if (!this.m_bReviewCompleteDesc)
			{
				this.SetPrevBtnUI(true);
				if (bCompleteQuest)
				{
					this.SetNextBtnUI(true);
				}
				else
				{
					HideNextBtn();
					this.ShowSkipBtn();
				}
			}
			else
			{
				if (NextQuest == null)
					this.SetNextBtnUI(false);
			}
			// The first quest of a map never allows Prev, whatever page it shows.
			if (CurrentQuest.m_iQuestIdxInMap == 0)
				this.SetPrevBtnUI(false);
		}
		else
		{
			if (CurrentQuest.m_iQuestIdxInMap >= this.m_iTotalMapQuest - 1)
			{
				this.HideSkipBtn();
				if (!m_bReviewCompleteDesc)
				{
					this.SetNextBtnUI(true);
				}
				else
				{
					this.SetNextBtnUI(false);
				}
			}
			else
			{
				this.SetNextBtnUI(true);
			}
			// A completion page always keeps Prev enabled, because Prev from there returns to the
			// same quest's description.
			if (!this.m_bReviewCompleteDesc)
			{
				if (this.PrevQuest == null)
					this.SetPrevBtnUI(false);
				else if (CurrentQuest.m_iQuestIdxInMap == 0)
					this.SetPrevBtnUI(false);
				else
					this.SetPrevBtnUI(true);
			}
			else
			{
				this.SetPrevBtnUI(true);
			}
		}
	}

	/// <summary>
	/// The NPC name serves as both the animation name and the localization key for the name label.
	/// The slider check must follow the text assignment, since it measures the line count.
	/// </summary>
	private void SetMainDesc()
	{
		#region npc
		string strNpcName = CurrentQuest.m_data.m_strNPC;
		m_imgNpc.PlayAnim(strNpcName);
		m_textNpcName.LocalizedText = strNpcName;
		#endregion

		if (m_eDescType != PopupQuestDescCamera.DescType.MainReview)
		{
			bool bCompleteQuest = CurrentQuest.IsComplete;
			if (!bCompleteQuest)
			{
				this.m_textMainDesc.LocalizedText = CurrentQuest.m_data.m_strDesc;
			}
			else
			{
				this.m_textMainDesc.LocalizedText = CurrentQuest.m_data.m_strComplete;
			}
		}
		else
		{
			if (!this.m_bReviewCompleteDesc)
			{
				this.m_textMainDesc.LocalizedText = CurrentQuest.m_data.m_strDesc;
			}
			else
			{
				this.m_textMainDesc.LocalizedText = CurrentQuest.m_data.m_strComplete;
			}
		}

		SetMainQuestSliderOnOff();
		SetTailButton();
	}

	/// <summary>
	/// These categories count as doable on any map.
	/// </summary>
	private bool CheckPerformMapAllCategory()
	{
		if(CurrentQuest.m_data.m_strCategory == "gold" || 
			CurrentQuest.m_data.m_strCategory == "item" || 
			CurrentQuest.m_data.m_strCategory == "gacha" ||  
			CurrentQuest.m_data.m_strCategory == "friendinvite" || 
			CurrentQuest.m_data.m_strCategory == "friendvisit")
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Daily quests show their real description outside a game scene, on the quest's map (compared
	/// without case), or when the target or category applies to all maps; otherwise the text tells
	/// the player which map to go to.
	/// </summary>
	private void SetDailyDesc()
	{
		this.SetHeadUI();

		string tempMapName = Localization.Get(CurrentQuest.m_data.m_strMap + "_Name");
		if (!UnityScene.IsInGame
			|| string.Compare(MapInfo.currentMap.m_strID, CurrentQuest.m_data.m_strMap, true) == 0
			|| CurrentQuest.CheckTargetAll(CurrentQuest.m_data.m_strMap)
			|| CheckPerformMapAllCategory())
		{
			m_textDailyDesc.lineSpacing = 1.1f;
			this.m_textDailyDesc.LocalizedText = this.CurrentQuest.GetDailyQuestDesc();
		}
		else
		{
			string strPerformMapDesc = Localization.Get("#QuestPerformMapDesc", new object[]{tempMapName});
			this.m_textDailyDesc.LocalizedText = strPerformMapDesc;
		}

		if(CurrentQuest.CheckTargetAll(CurrentQuest.m_data.m_strMap)
			|| CheckPerformMapAllCategory() )
		{
			this.m_textPerformMapName.LocalizedText = "#QuestPerformMapAll";
		}
		else
		{
			this.m_textPerformMapName.LocalizedText = tempMapName;
		}
		
		this.SetTailButton();
	}

	private void HideMainQuestUI()
	{
		if (this.m_objMainQuest != null)
			this.m_objMainQuest.SetActive(false);
	}

	private void HideDailyQuestUI()
	{
		if (this.m_objDailyQuest != null)
			this.m_objDailyQuest.SetActive(false);
	}

	/// <summary>
	/// Destroys the old icon before SetRewardUI builds a new one, then reuses the cached map id and
	/// quest total.
	/// </summary>
	private void ShowMainQuestReview(QuestDataAndParam qp)
	{
		if (this.m_objLoadItem != null)
		{
			DestroyImmediate(this.m_objLoadItem);
		}

		ShowMainQuestReview(m_strMapID, qp, m_iTotalMapQuest);
	}

	/// <summary>
	/// The doing quest and progress are cached only on the popup's first call, while m_strMapID is
	/// null; after that only the review skip response updates them. A map with no doing quest sets
	/// progress to the total.
	/// </summary>
	public void ShowMainQuestReview(string strMapId, QuestDataAndParam qp, int iTotalMapQuest)
	{
		if (D.L)
			Debug.Log("ShowMainQuestReview");
		this.m_iTotalMapQuest = iTotalMapQuest;
		this.CurrentQuest = qp;
		if (m_strMapID == null)
		{
			m_strMapID = strMapId;
			QuestDataAndParam qdp = QuestInfo.Instance.GetDoingQuest(m_strMapID);
			if (qdp != null)
			{
				m_strCurrDoingQuestId = qdp.m_param.m_strQuestID;
				m_iMapProgress = qdp.m_iQuestIdxInMap;
			}
			else
			{
				m_strCurrDoingQuestId = string.Empty;
				m_iMapProgress = m_iTotalMapQuest;
			}
		}
		
		string strNextQuestId = CurrentQuest.m_data.m_strNextQuestID;
		NextQuest = QuestInfo.Instance.GetByQuestID(strNextQuestId);
		// A neighbour on the same map gets its index relative to the current quest; for current
		// index 2, next becomes 3 and prev 1. A neighbour on another map keeps its own index.
		if (NextQuest != null && NextQuest.m_data.m_strMap == CurrentQuest.m_data.m_strMap)
			NextQuest.m_iQuestIdxInMap = CurrentQuest.m_iQuestIdxInMap + 1;

		string strPrevQuestId = CurrentQuest.m_data.m_strPrevQuestID;
		PrevQuest = QuestInfo.Instance.GetByQuestID(strPrevQuestId);
		if (PrevQuest != null && PrevQuest.m_data.m_strMap == CurrentQuest.m_data.m_strMap)
			PrevQuest.m_iQuestIdxInMap = CurrentQuest.m_iQuestIdxInMap - 1;

		this.HideDailyQuestUI();
		this.SetRewardUI();

		this.m_eDescType = PopupQuestDescCamera.DescType.MainReview;

		this.SetHeadUI();

		this.SetMainDesc();

		StartCoroutine(ShowMainQuestAfter());
	}

	/// <summary>
	/// The flag makes the show coroutine play the stamp and makes SetTailButton offer the reward.
	/// </summary>
	public void ShowCompleteMainQuest(QuestDataAndParam qp)
	{
		this.m_bCompleteAni = true;
		this.ShowMainQuest(qp);
	}

	public void ShowMainQuest(QuestDataAndParam qp)
	{
		if (D.L)
			Debug.Log("ShowMainQuest");

		this.CurrentQuest = qp;
		
		this.HideDailyQuestUI();
		this.SetRewardUI();

		this.m_eDescType = PopupQuestDescCamera.DescType.Main;
		
		this.SetHeadUI();

		this.SetMainDesc();
		
		StartCoroutine(ShowMainQuestAfter());
	}

	/// <summary>
	/// Waits one frame before pushing and animating; m_isShowPopup lets only the first call push
	/// the popup, so review paging just refreshes the content.
	/// </summary>
	private IEnumerator ShowMainQuestAfter()
	{
		yield return null;

		if (m_isShowPopup == false)
		{
			m_isShowPopup = true;

			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
			PopupCameraManager.Push(this, this.GetType().ToString());

			this.m_aniBlack.Show(true);
			this.m_panel.BringIn();
			if (m_bCompleteAni)
				StartCoroutine(PlayCompleteStamp());
		}
	}

	public void ShowCompleteDailyQuest(QuestDataAndParam qp)
	{
		m_bCompleteAni = true;
		this.ShowDailyQuest(qp);
	}

	public void ShowDailyQuest(QuestDataAndParam qp)
	{
		if (D.L)
			Debug.Log("ShowDailyQuest");

		this.CurrentQuest = qp;

		this.HideMainQuestUI();
		this.SetRewardUI();

		this.m_eDescType = PopupQuestDescCamera.DescType.Daily;
		this.SetDailyDesc();

		StartCoroutine(ShowDailyQuestAfter());
	}

	/// <summary>
	/// Unlike the main path, this one also brings in the NPC panel, and HideAfter dismisses it only
	/// for the Daily type.
	/// </summary>
	private IEnumerator ShowDailyQuestAfter()
	{
		yield return null;

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
		PopupCameraManager.Push(this, this.GetType().ToString());

		this.m_aniBlack.Show(true);
		this.m_panel.BringIn();
		this.m_npcPanel.BringIn();
		if (m_bCompleteAni)
			StartCoroutine(PlayCompleteStamp());
	}

	/// <summary>
	/// The equip report runs before the teardown coroutine.
	/// </summary>
	public void Hide()
	{
		if (D.L)
			Debug.Log("Hide");

		CheckAutoComplete();

		StartCoroutine(HideAfter());
	}

	/// <summary>
	/// For MainReview neither panel is dismissed; the object is destroyed right away anyway.
	/// m_delHide runs before the pop and the destroy.
	/// </summary>
	private IEnumerator HideAfter()
	{
		switch (this.m_eDescType)
		{
			case PopupQuestDescCamera.DescType.Main:
				this.m_panel.Dismiss();
				break;

			case PopupQuestDescCamera.DescType.Daily:
				this.m_panel.Dismiss();
				this.m_npcPanel.Dismiss();
				break;
		}

		this.m_aniBlack.HideJust();

		if (m_bSkipMode)
			ResetSkipAfter();

		if (m_delHide != null)
			m_delHide();

		PopupCameraManager.Pop(this);

		DestroyImmediate(this.gameObject);

		yield return null;
	}

	// 자동 Complete 조건 체크
	private void CheckAutoComplete()
	{
		// 튜토리얼 완료된 유저인 경우에만, 그리고 
		// 해당 퀘스트가 장비 구입을 하는 퀘스트이면서
		// 해당 장비를 구입하는 퀘스트인 경우 자동 장착으로 처리한다.
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd
			&& CurrentQuest != null
			&& (CurrentQuest.m_data.m_strCategory == "item"))
		{
			// The report is built from the currently equipped item of the target's kind, not from
			// the target id itself.
			string strItemId = CurrentQuest.m_data.m_strPerformTarget;
			if (GameData.IsRod(strItemId))
			{
				UserInfo.UpdateQuestEquipItem(EquipInfo.currentRod.m_strID);
			}
			else if (GameData.IsReel(strItemId))
			{
				UserInfo.UpdateQuestEquipItem(EquipInfo.currentReel.m_strID);
			}
			else if (GameData.IsLure(strItemId))
			{
				UserInfo.UpdateQuestEquipItem(EquipInfo.currentLure.m_strID);
			}
			else if (GameData.IsLine(strItemId))
			{
				UserInfo.UpdateQuestEquipItem(EquipInfo.currentLine.m_strID);
			}
			else if (GameData.IsBooster(strItemId))
			{
				foreach (ItemEtcData booster in EquipInfo.currentBoosters)
				{
					UserInfo.UpdateQuestEquipItem(booster.m_strID);
				}
			}
		}
	}

	/// <summary>
	/// Returns null after logging when the prefab is missing, or when it lacks this component; in
	/// that case the new instance is destroyed first. Init runs before returning.
	/// </summary>
	public static PopupQuestDescCamera Instantiate()
	{
		Object objectPopup = Resources.Load("UI/PopupPanel/PopupQuestDescCamera");
		if (null == objectPopup)
		{
			if (D.L)
				Debug.LogError("Resources.Load(PopupQuestDescCamera) fail");
			return null;
		}

		GameObject gameObject = (Instantiate(objectPopup) as GameObject);

		PopupQuestDescCamera popup = gameObject.GetComponent<PopupQuestDescCamera>();
		if (null == popup)
		{
			if (D.L)
				Debug.LogError("Resources.Load(PopupQuestDescCamera) -> GetComponent<PopupQuestDescCamera>() fail");

			Destroy(gameObject);
			return null;
		}

		popup.Init();

		return popup;
	}

	private void ClearCompleteQuestList()
	{
		QuestInfo.Instance.ClearCompleteList();
	}

	private void ShowFaildPopup()
	{
		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = delegate(PopupCamera a)
		{
			
		};
		popup.m_delegateCommand = DelegatePopupCommand;
		Localization.SetSpriteText(popup.m_textContents, "#QuestCompleteWaitFail");
		popup.Show();
	}

	/// <summary>
	/// Returns true only on success. Code -2 opens a not-enough-cash popup whose Yes opens the cash
	/// shop; any other failure shows the generic failure popup and calls UserInfo.Save. Callers
	/// stop on false.
	/// </summary>
	private bool CheckError(FishingResEventReward res)
	{
		if (res.IsReturnFail)
		{
			if (res.IsReturn(-2))
			{
				PopupCamera popup = PopupCamera.Instantiate();
				popup.m_delegateHide = delegate(PopupCamera a)
				{
					
				};
				popup.m_delegateCommand = delegate(PopupCamera p, bool bYes)
				{
					p.Hide();

					if (bYes)
					{
						PopupCashV2Camera popupCash = PopupCashV2Camera.InstantiateCashShop();
						popupCash.m_delegateClose = delegate()
						{
							
						};
						popupCash.Show();
					}
				};
				Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughCash");
				Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreCash");
				popup.Show();
				return false;
			}
			ShowFaildPopup();
			UserInfo.Save();
			return false;
		}
		return true;
	}

	/// <summary>
	/// The flag is cleared at the start of the response handler, so a failed response still allows
	/// another attempt.
	/// </summary>
	private void RequestQuestComplete(string strQuestId)
	{
		if (m_bAlreadySendPacket)
		{
			if (D.L)
				Debug.Log("Already send packet(quest complete");
			return;
		}
		m_bAlreadySendPacket = true;
		FishingReqEventReward req = new FishingReqEventReward();
		req.m_strEventID = strQuestId;
		PhpManager.Instance.SendRequest(req, delegate(FishingResEventReward res)
		{
			this.Delegate_ResQuestComplete(res);
		});
	}

	/// <summary>
	/// The price text is fixed when the popup is created, but the request reads CurrentQuest when
	/// Yes is pressed. The reference is cleared on both Yes and No, and the response handler is
	/// chosen by whether the popup is in review mode.
	/// </summary>
	private void RequestQuestSkip(string strQuestId)
	{
		if (m_popupConfirm != null)
			return;

		//팝업 생성과 리스폰스 결과가 차이 나는 경우가 발생함. 지금 생성해놓는다.
		int price = CurrentQuest.m_data.m_iCompleteByCash;
		m_popupConfirm = PopupCamera.Instantiate();
		m_popupConfirm.m_textContents.LocalizedText = Localization.Get("#ConsumeCashDesc", new object[] { price });
		m_popupConfirm.m_delegateHide = delegate(PopupCamera a)
		{
		};

		m_popupConfirm.m_delegateCommand = delegate(PopupCamera popup, bool yes)
		{
			popup.Hide();
			if (yes)
			{
				PluginManager.LockInputTimer(0.5f);

				FishingReqEventReward req = new FishingReqEventReward();
				req.m_strEventID = strQuestId;
				req.m_iCashPrice = CurrentQuest.m_data.m_iCompleteByCash;

				if (m_eDescType == PopupQuestDescCamera.DescType.MainReview)	//리뷰에서 누른 경우
				{
					PhpManager.Instance.SendRequest(req, Delegate_ResQuestSkipCompleteForReview);
				}
				else
				{
					PhpManager.Instance.SendRequest(req, Delegate_ResQuestSkipCompleteForInGame);
				}

			}
			m_popupConfirm = null;
		};

		m_popupConfirm.Show();
	}

	/// <summary>
	/// Forces the quest list into Complete mode after saving its mode, and turns on skip mode for
	/// SetTailButton and HideAfter.
	/// </summary>
	private void SetSkipState()
	{
		m_eOriginQuestMode = PopupQuestV2Camera.Instance.GetPopupMode();
		if (D.L)
			Debug.Log("m_eOriginQuestMode : " + m_eOriginQuestMode);

		if (m_eOriginQuestMode != QUEST_MODE.Complete)
			PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.Complete);

		m_bSkipMode = true;
	}

	private void ResetSkipAfter()
	{
		PopupQuestV2Camera.Instance.SetPopupMode(m_eOriginQuestMode);
		if (D.L)
			Debug.Log("reset m_eOriginQuestMode : " + PopupQuestV2Camera.Instance.GetPopupMode());

		m_bSkipMode = false;
	}

	private void DelegatePopupCommand(PopupCamera popup, bool yes)
	{
		popup.Hide();
	}

	/// <summary>
	/// On success, input is locked and the first complete entry is removed. The quest is marked "c"
	/// and saved, then the in-game quest list is refreshed and the popup closes.
	/// </summary>
	private void Delegate_ResQuestComplete(FishingResEventReward res)
	{
		m_bAlreadySendPacket = false;

		if (!CheckError(res))
			return;

		if (D.L)
			Debug.Log(res.ToString() + " success");

		UIManager.SafeLockInput();

		QuestInfo.Instance.RemoveFirstComplete();

		// 컴플리트 퀘스트 인것을 표시한다.
		CurrentQuest.m_param.m_strParam = "c";

		UserInfo.SaveNow();
		if (UnityScene.IsInGame)
			InGameEquipUI3.Instance.RefreshQuest();

		Hide();
		UIManager.SafeUnlockInput();
	}

	/// <summary>
	/// Reshows the quest as completed in skip mode. The stamp is started here because
	/// ShowMainQuestAfter starts it only while m_isShowPopup is still false.
	/// </summary>
	private void Delegate_ResQuestSkipCompleteForInGame(FishingResEventReward res)
	{
		if (!CheckError(res))
			return;
		
		if (D.L)
			Debug.Log(res.ToString() + " success");
		
		// 컴플리트 퀘스트 인것을 표시한다.
		CurrentQuest.m_param.m_strParam = "c";
		UserInfo.SaveNow();
		
		SetSkipState();
		
		ShowCompleteMainQuest(CurrentQuest);
		StartCoroutine(PlayCompleteStamp());
		if (InGameEquipUI3.Instance != null)
			InGameEquipUI3.Instance.RefreshQuest();

		QuestInfo.Instance.UpdateQuestMarkUI();
	}

	/// <summary>
	/// After a review skip, the completion page is forced, the map's doing quest is looked up again
	/// and progress moves forward by one. CurrentQuest is then redrawn with the stamp.
	/// </summary>
	private void Delegate_ResQuestSkipCompleteForReview(FishingResEventReward res)
	{
		m_bAlreadySendPacket = false;
		
		if (!CheckError(res))
			return;
		
		if (D.L)
			Debug.Log(res.ToString() + " success");
		
		UIManager.SafeLockInput();
		// 컴플리트 퀘스트 인것을 표시한다.
		CurrentQuest.m_param.m_strParam = "c";
		UserInfo.SaveNow();
		
		if (UnityScene.IsInGame)
			InGameEquipUI3.Instance.RefreshQuest();

		QuestInfo.Instance.RemoveFirstComplete();
		m_bReviewCompleteDesc = true;

		QuestDataAndParam qdp = QuestInfo.Instance.GetDoingQuest(m_strMapID);
		if (qdp != null)
		{
			m_strCurrDoingQuestId = qdp.m_param.m_strQuestID;
			if (qdp.m_param.m_strParam != "c")	//사용자가 수동 보상을 받지 않았다면
				qdp.m_param.m_strParam = "0";
		}
		else
		{
			m_strCurrDoingQuestId = string.Empty;
		}
		m_iMapProgress++;

		StartCoroutine(PlayCompleteStamp());
		ShowMainQuestReview(CurrentQuest);

		QuestInfo.Instance.UpdateQuestMarkUI();
		UIManager.SafeUnlockInput();
	}

	/// <summary>
	/// Supplies m_cam for IPopupCamera.
	/// </summary>
	public Camera GetCamera()
	{
		return this.m_cam;
	}

	/// <summary>
	/// MainReview is the only type that enables the paging buttons and the "(n/total)" title.
	/// </summary>
	private enum DescType
	{
		Main,
		Daily,
		MainReview
	}
}
