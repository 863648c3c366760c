/*
 * Shows a popup for one rod or reel: its icon, grade stars, name, duration, attributes, stat
 * differences against the equipped item, and up to five parsed options that are revealed one at a
 * time. Show loads the prefab and sets m_show and the result callback. The caller then fills
 * m_item_id, m_rodoption and m_uitype before Start reads them. Start builds every text and hides
 * the animated parts on LAYER_HIDE, then ShowAfter runs the intro sequence and moves them onto
 * visible layers. OnClose or OnYes reports the choice through m_delegateEvent, and HideAfter stops
 * the intro through m_skip, pops the popup and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupRodOptionCamera : MonoBehaviour, IPopupCamera
{
	/* interface IPopupCamera begin */
	public Camera GetCamera() { return camera; }
	/// <summary>
	/// Escape goes through OnClose, so it is ignored under the same tutorial and close-button-layer
	/// checks.
	/// </summary>
	public void OnEscape() { OnClose(); }
	/* interface IPopupCamera end */
	
	void Awake()
	{
		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnYes.transitions = UnityUtil.DefaultButtonAnimation();
		
		{//옵션 세팅 초기화
			// Exactly ROD_OPTION_COUNT rows are cloned from the template, and OnToopTip_0 to
			// OnToopTip_4 index into this array, so changing the count needs matching tooltip
			// handlers.
			m_arrRodOption = new PopupRodOptionItem[ROD_OPTION_COUNT];
			for(int i=0; i<m_arrRodOption.Length; ++i)
			{
				GameObject goRodOption = Instantiate(m_goRodOption) as GameObject;
				
				m_arrRodOption[i] = new PopupRodOptionItem(goRodOption, i);
				// The clones share the template's parent, so each row's local position is measured
				// in the same space as the template.
				m_arrRodOption[i].m_tm.parent = m_goRodOption.transform.parent;
				m_arrRodOption[i].Show(false);
				
				Vector3 v = m_goRodOption.transform.localPosition;
				// Rows stack downward by 7 units: row 0 sits at the template's y, and row 4 sits
				// 28 below it.
				v.y -= i * 7;
				goRodOption.transform.localPosition = v;
			}
			// The first row's original character size is kept so ShowAfter can resize all option
			// texts back against it.
			m_fRodOptionTxtSize = m_arrRodOption[0].m_text.characterSize;
		}
		// Only the template is deactivated; the clones stay active but hidden through Show(false).
		m_goRodOption.SetActive(false);
		
		{// black effect
			m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));
			m_aniBlack.HideJust();
		}
		UnityUtil.SetButtonScript(this);
	}
	
	void Start()
	{
		// m_show is set only by the static Show, so an instance placed any other way removes
		// itself before touching its data.
		if(m_show == false)
		{
			if(D.L) { Debug.LogWarning("PopupRodOptionCamera is not show"); }
			Destroy(gameObject);
			return;
		}
		
		bool bIsRod =  GameData.IsRod(m_item_id);
		bool bIsReel =  GameData.IsReel(m_item_id);
		ItemRodData rod = null;
		ItemReelData reel = null;
		string strItemIcon = string.Empty;
		int iDuration = 0;
		int iGrade = 0;
		
		// An id that is neither rod nor reel leaves the icon path empty and grade and duration at
		// 0, and only the attribute block below logs it.
		if(bIsRod)
		{
			// is rod
			rod = GameData.GetItemRod(m_item_id);
			strItemIcon = GameData.GetIconPath(rod);
			iGrade = rod.m_iGrade;
			iDuration = rod.m_iMaxDuration;
		}
		else if(bIsReel)
		{
			// is reel
			reel = GameData.GetItemReel(m_item_id);
			strItemIcon = GameData.GetIconPath(reel);
			iGrade = reel.m_iGrade;
			iDuration = reel.m_iMaxDuration;
		}
		
		// option
		{
			m_listRodOption = GameData.ParsingRodOption(m_rodoption);
			for(int i=0; i<m_arrRodOption.Length; ++i)
			{
				// Rows past the parsed option count are never Set, so the reveal loop in ShowAfter
				// skips them through IsSet.
				if(i < m_listRodOption.Count)
				{
					m_arrRodOption[i].Set(m_listRodOption[i], this);
				}
				m_arrRodOption[i].Show(false);
			}
		}
		
		{// hide layer
			// These parts stay on the hidden layer until the end of ShowAfter fades them in.
			m_imgLine.gameObject.layer = LAYER_HIDE;
			m_textDesc.gameObject.layer = LAYER_HIDE;
			m_btnYes.gameObject.layer = LAYER_HIDE;
			m_btnYes.spriteText.gameObject.layer = LAYER_HIDE;
		}
		
		{// common info of rod & reel
			string strAttr = string.Empty;
			if(bIsRod)
			{
				strAttr = GameData.GetRodAttr1(m_item_id, 0) + "\n" + GameData.GetRodAttr2(m_item_id, 0);
			}
			else if(bIsReel)
			{
				strAttr = GameData.GetReelAttr1(m_item_id, 0) + "\n" + GameData.GetReelAttr2(m_item_id, 0);
			}
			else
			{
				if(D.L) { Debug.LogError("unsupport item_id="+m_item_id); }
			}
			
			foreach(SpriteText txt in m_textItemAttr)
			{
				txt.LocalizedText = strAttr;
			}
		}
		
		{// icon
			float fScale = 0.8f;
			
			Object icon = Resources.Load(strItemIcon);
			m_goIcon = Instantiate(icon) as GameObject;
			m_goIcon.transform.parent = m_imgIcon.transform;
			m_goIcon.transform.localPosition = new Vector3(0.3f,-0.3f,-1f);
			m_goIcon.transform.localScale = new Vector3(fScale,fScale,1);
			
			UnityUtil.ResizeIcon(m_goIcon);
			m_panel.AddSubject(m_goIcon);
		}
		
		{//color
			m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor(iGrade);
		}
		
		{//grade star
			for(int i=0; i<m_arrObjStar.Length; ++i)
			{
				// The first iGrade stars are lit: with grade 3 and five stars, indices 0 to 2 are
				// on and 3 and 4 are off.
				if(i >= iGrade)
				{//꺼진 별
					m_arrObjStar[i].SetActive(false);
				}
				else
				{//켜진 별
					m_arrObjStar[i].SetActive(true);
				}
			}
		}
		
		{// 낚시대 이름 출력
			m_textItemName.LocalizedText = GameData.LocalizationRodFullName(m_item_id, 0, m_rodoption);
			Localization.ResizeMultilineLocalizedText(m_textItemName, m_textItemName.Text);
		}
		
		{//duration
			// The maximum duration is passed for both format arguments.
			m_textItemCount.LocalizedText = Localization.Get("#S7_Duration_Rod", iDuration, iDuration);
		}
		
		if(bIsRod)
		{
			// The equipped rod's stored attributes and upgrade give the current stats, while the
			// shown item is built with m_rodoption and upgrade 0, so each line shows the shown
			// item minus the equipped one.
			FishingItem item = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nRodUID);
			EquipAbilityInfo _current = new EquipAbilityInfo();
			_current.SetRod(EquipInfo.currentRod, item.m_strAttr, item.m_iUpgrade);
			EquipAbilityInfo _tooltip = new EquipAbilityInfo();
			_tooltip.SetRod(rod,m_rodoption,0);
			
			
			string anim_attr_content = string.Empty;
			string origin_attr_content = string.Empty;
			
			// A positive difference gets a "+" and the first color tag, a negative one keeps its
			// minus sign and gets the second tag, and zero leaves the line empty. For example, 120
			// against 100 gives "+20".
			int fDamage = _tooltip.BaseRodDamage - _current.BaseRodDamage;
			if(fDamage > 0)
			{
				anim_attr_content += "[#68fe3f]";
				anim_attr_content += string.Format("+{0}",fDamage);
				origin_attr_content += string.Format("+{0}",fDamage);
			}
			else if( fDamage < 0)
			{
				anim_attr_content += "[#fc1919]";
				anim_attr_content += string.Format("{0}",fDamage);
				origin_attr_content += string.Format("{0}",fDamage);
			}
			// The newline is always added, so tension stays on the second line even when the
			// damage line is empty.
			anim_attr_content += "\n";
			origin_attr_content += "\n";
			
			int fTension = _tooltip.BaseRodTension - _current.BaseRodTension;
			if(fTension > 0)
			{
				anim_attr_content += "[#68fe3f]";
				anim_attr_content += string.Format("+{0}",fTension);
				origin_attr_content += string.Format("+{0}",fTension);
			}
			else if( fTension < 0)
			{
				anim_attr_content += "[#fc1919]";
				anim_attr_content += string.Format("{0}",fTension);
				origin_attr_content += string.Format("{0}",fTension);
			}
			
			// Slot 0 gets the color-tagged text and slot 1 gets the same numbers without tags.
			m_textItemAttrValue[0].Text = anim_attr_content;
			m_textItemAttrValue[1].Text = origin_attr_content;
		}
		
		else if (bIsReel)
		{
			// This mirrors the rod branch using the equipped reel and the reel stat getters.
			FishingItem item = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nReelUID);
			EquipAbilityInfo _current = new EquipAbilityInfo();
			_current.SetReel(EquipInfo.currentReel,item.m_strAttr, item.m_iUpgrade);
			EquipAbilityInfo _tooltip = new EquipAbilityInfo();
			_tooltip.SetReel(reel,m_rodoption,0);
			
			
			string anim_attr_content = string.Empty;
			string origin_attr_content = string.Empty;
			
			int fDamage = _tooltip.BaseReelDamage - _current.BaseReelDamage;
			if(fDamage > 0)
			{
				anim_attr_content += "[#68fe3f]";
				anim_attr_content += string.Format("+{0}",fDamage);
				origin_attr_content += string.Format("+{0}",fDamage);
			}
			else if( fDamage < 0)
			{
				anim_attr_content += "[#fc1919]";
				anim_attr_content += string.Format("{0}",fDamage);
				origin_attr_content += string.Format("{0}",fDamage);
			}
			anim_attr_content += "\n";
			origin_attr_content += "\n";
			
			int fTension = _tooltip.BaseReelTension - _current.BaseReelTension;
			if(fTension > 0)
			{
				anim_attr_content += "[#68fe3f]";
				anim_attr_content += string.Format("+{0}",fTension);
				origin_attr_content += string.Format("+{0}",fTension);
			}
			else if( fTension < 0)
			{
				anim_attr_content += "[#fc1919]";
				anim_attr_content += string.Format("{0}",fTension);
				origin_attr_content += string.Format("{0}",fTension);
			}
			
			m_textItemAttrValue[0].Text = anim_attr_content;
			m_textItemAttrValue[1].Text = origin_attr_content;
		}
		
		{//텍스트
			if(m_uitype == UIType.Shop)
			{
				m_btnYes.LocalizedText = "#S7_Equip";
				m_textDesc.LocalizedText = "#RodOption_Buy_Desc";
			}
			else if(m_uitype == UIType.ShopTutorial)
			{
				m_btnYes.LocalizedText = "#S7_Equip";
				m_textDesc.LocalizedText = "#RodOption_Buy_Desc";
			}
			else if(m_uitype == UIType.Gacha)
			{
				m_btnYes.LocalizedText = "#Error_Done";
				m_textDesc.LocalizedText = "#RodOption_Gacha_Desc";
			}
			else
			{
				if(D.L) { Debug.LogError("unknown m_uitype="+m_uitype); }
				m_btnYes.LocalizedText = "#Error_Done";
				m_textDesc.LocalizedText = string.Empty;
			}
		}
		
		{// 
			// One rolling label is cloned for every option in GameData.ListRodOption, each
			// previewed at upgrade 1 and hidden on LAYER_HIDE until RollAfter shows it.
			m_listRollRodOption = new List<SpriteText>();
			foreach(RodOptionData data in GameData.ListRodOption)
			{
				GameObject go = Instantiate(m_textRollRodOption.gameObject) as GameObject;
				go.transform.parent = m_textRollRodOption.transform.parent;
				go.transform.localPosition = Vector3.zero;
				go.layer = LAYER_HIDE;
				SpriteText stext = go.GetComponent<SpriteText>();
				// The clone name gets the order as three digits, so order 7 gives the suffix
				// "_007".
				go.name = string.Format("{0}_{1:000}", m_textRollRodOption.name, data.m_iOrder);
				
				RodOptionValue value = new RodOptionValue();
				value.key = data.m_strKey;
				value.upgrade = 1;
				value.order = data.m_iOrder;
				stext.LocalizedText = GameData.LocalizationRodOptionNameValue(value);
				
				m_listRollRodOption.Add(stext);
			}
			m_textRollRodOption.gameObject.SetActive(false);
		}
		
		SetQuestMark();
		StartCoroutine(ShowAfter());
	}
	
	void SetQuestMark()
	{
		if(m_objQuestMark != null)
		{
			// DestroyImmediate removes the old mark at once, so a second call never leaves two
			// marks under the button.
			DestroyImmediate(m_objQuestMark);
		}
		
		List<QuestDataAndParam> list = QuestInfo.Instance.GetDoingQuestList();
		bool bIsCompleateMinigameQuest = false;
		
		foreach(QuestDataAndParam param in list)
		{
			// A doing quest matches when its category and condition are the shown literals and its
			// target equals m_item_id, ignoring case. Only then is a mark placed above the yes
			// button.
			if(param.m_data.m_strCategory == "item"  &&
			param.m_data.m_strPerformCondition == "equipment"  &&
			string.Compare(m_item_id, param.m_data.m_strPerformTarget, true) == 0)
			{
				bIsCompleateMinigameQuest = true;
				break;
			}
		}
		
		if(bIsCompleateMinigameQuest == false)
		{
			return;
		}
		
		m_objQuestMark = UnityUtil.LoadQuestMark(m_btnYes.transform, new Vector3(0, 2.5f, -1));
	}
	
	System.Collections.IEnumerator ShowAfter()
	{
		// The line and description start fully transparent so the final fade-in begins from zero
		// alpha.
		Color c = new Color(1,1,1,0);
		m_imgLine.Color = c;
		m_textDesc.Color = c;
		
		yield return new WaitForSeconds(0.3f);
		
		PopupCameraManager.Push(this, GetType().ToString());
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
		{// black effect
			m_aniBlack.Show(true);
			// The wait lasts the black fade's full length before the panel comes in.
			yield return new WaitForSeconds(m_aniBlack.Max);
		}
		
		//UI
		m_panel.BringIn();
		{// icon layer
			m_goIcon.layer = LAYER_UI;
		}
		
		// close btn
		UnityUtil.SetLayerRecursively(m_btnClose, LAYER_UI_POPUPPANEL);
		// Moving the close button onto LAYER_UI_POPUPPANEL is what OnClose checks, so closing is
		// ignored until this point of the intro.
		yield return new WaitForSeconds(0.3f);
		
		{//옵션설정
			m_btnTooltipRodDuration.gameObject.layer = LAYER_COLLISION_POINTER;
			m_btnTooltipRodAttr1.gameObject.layer = LAYER_COLLISION_POINTER;
		}
		
		float ani = 0.1f;
		float delay = 0;
		{
			// Each roll gets a longer life and a later start. For i=0 the start is 0 with a life
			// of 0.1, for i=1 it is 0.06 with 0.12, and for i=2 it is 0.13 with 0.14. The break
			// after i=10 caps the rolls at eleven.
			for(int i=0; i<m_listRollRodOption.Count; ++i)
			{
				StartCoroutine(RollAfter(m_listRollRodOption[i], delay, ani));
				if(i > 9) break;
				ani += 0.02f;
				delay += (ani/2);
			}
		}
		
		ani = 0.15f;
		// delay now holds the start time of the last roll if the loop broke, or the next step past
		// it otherwise, so the options appear as the rolls finish.
		yield return new WaitForSeconds(delay);
		
		TimeHolder timer = new TimeHolder(0.3f);
		{
			List<SpriteText> listOptionText = new List<SpriteText>();
			foreach(PopupRodOptionItem option in m_arrRodOption)
			{
				listOptionText.Add(option.m_text);
			}
			SpriteText[] arrText = listOptionText.ToArray();
			// All five texts are resized together against the original size, including rows that
			// were never Set.
			Localization.ResizeToSinglelineLocalizeText(arrText, m_fRodOptionTxtSize);
			
			foreach(PopupRodOptionItem item in m_arrRodOption)
			{
				if(item.IsSet)
				{
					yield return new WaitForSeconds(0.1f);
					timer.Reset();
					item.PlayReady();
					do
					{
						// m_skip is set by HideAfter, and the check below ends the whole coroutine
						// mid-reveal so no more animation runs on a popup that is closing.
						timer.UpdateOrSkip(m_skip);
						item.Play(timer.Ratio);
						
						if(m_skip) yield break;
						
						yield return null;
					}
					while(timer.IsLive);
				}
			}
		}
		
		{
			m_imgLine.gameObject.layer = LAYER_UI;
			// The fade-in reuses the timer with the 0.15 second length set above.
			timer.Reset(ani);
			m_textDesc.gameObject.layer = LAYER_UI;
			m_btnYes.gameObject.layer = LAYER_UI;
			m_btnYes.spriteText.gameObject.layer = LAYER_UI;
			do
			{
				timer.Update();
				
				// The same alpha is applied to the line, the description and both parts of the yes
				// button each frame, ramping from 0 to 1.
				c = m_imgLine.Color;
				c.a = timer.Ratio;
				m_imgLine.Color = c;
				
				m_textDesc.Color = c;
				
				c.a = timer.Ratio;
				m_textDesc.Color = c;
				
				c.a = timer.Ratio;
				m_btnYes.Color = c;
				c.a = timer.Ratio;
				m_btnYes.spriteText.Color = c;
				
				yield return null;
			}
			while(timer.IsLive);
			
			// yes btn
			m_btnYes.gameObject.layer = LAYER_UI_POPUPPANEL;
		}
	}
	
	System.Collections.IEnumerator RollAfter(SpriteText roll, float delay, float life)
	{
		yield return new WaitForSeconds(delay);
		roll.gameObject.layer = LAYER_UI;
		
		Transform tmRoll = roll.transform;
		Vector3 pos = tmRoll.localPosition;
		Vector3 scale = tmRoll.localScale;
		
		Color c = roll.Color;
		c.a = 0;
		roll.Color = c;
		
		TimeHolder timer = new TimeHolder(life);
		do
		{
			timer.Update();
			
			float r = timer.Ratio;
			
			// Alpha follows sin(r·π): 0 at r=0, 1 at r=0.5 and back to 0 at r=1. The y scale
			// copies it, so the label swells and collapses while it moves.
			c.a = Mathf.Sin(r * Mathf.PI);
			roll.Color = c;
			
			scale.y = c.a;
			tmRoll.localScale = scale;
			
			pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Default, r, 1, 4, -4);
			tmRoll.localPosition = pos;
			
			yield return null;
		}
		while(timer.IsLive);
	}
	
	System.Collections.IEnumerator HideAfter()
	{
		// Setting m_skip first makes a still-running ShowAfter stop at its next check.
		m_skip = true;
		UIManager.instance.LockInput();
		{
			// The popup is popped from PopupCameraManager and the coroutine waits one frame before
			// the black fade-out and the dismiss start.
			PopupCameraManager.Pop(this);
			yield return null;
		}
		
		//black effect
		m_aniBlack.Show(false);
		
		m_panel.Dismiss();
		UIManager.instance.UnlockInput();
		// Destruction waits one second so the dismiss and fade-out can play; input is unlocked
		// before that wait.
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
	
	void Update()
	{
		// The black overlay's TimeAnimation is advanced here every frame, since it is driven only
		// by this call.
		m_aniBlack.Update();
	}
	
	void OnClose()
	{
		// Closing is refused while the in-game tutorial has not reached InGameTutorialEnd.
		if(UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			if(D.L) { Debug.Log("Ignore close event in RodOptionCamera"); }
			return;
		}
		
		if(D.L) { Debug.Log("OnClose"); }
		
		if(m_btnClose.gameObject.layer != LAYER_UI_POPUPPANEL)
		{
			if(D.L) { Debug.Log("PopupRodOptionCamera OnClose: skip, close button layer="+m_btnClose.gameObject.layer); }
			return;
		}
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		// The callback gets false before the hide starts, while this object is still alive.
		m_delegateEvent(false);
		StartCoroutine(HideAfter());
	}
	
	void OnYes()
	{
		if(D.L) { Debug.Log("OnYes"); }
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_delegateEvent(true);
		StartCoroutine(HideAfter());
		
		// Gacha results do not update achievements.
		if(m_uitype != UIType.Gacha)
		{
			AchievementInfo.UpdateAchievementItem(m_item_id);
		}
		
	}
	
	void OnToopTip_0()
	{
		PopupRodOptionItem itemScript = m_arrRodOption[0];
		// The tooltip key is the prefix plus the option key of row 0; OnToopTip_1 to OnToopTip_4
		// do the same for rows 1 to 4.
		string strKey = "#S7_Tooltip_Option_" + itemScript.Key;
		GParticleCamera.ShowToolTip(strKey, itemScript.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_1()
	{
		PopupRodOptionItem itemScript = m_arrRodOption[1];
		string strKey = "#S7_Tooltip_Option_" + itemScript.Key;
		GParticleCamera.ShowToolTip(strKey, itemScript.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_2()
	{
		PopupRodOptionItem itemScript = m_arrRodOption[2];
		string strKey = "#S7_Tooltip_Option_" + itemScript.Key;
		GParticleCamera.ShowToolTip(strKey, itemScript.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_3()
	{
		PopupRodOptionItem itemScript = m_arrRodOption[3];
		string strKey = "#S7_Tooltip_Option_" + itemScript.Key;
		GParticleCamera.ShowToolTip(strKey, itemScript.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_4()
	{
		PopupRodOptionItem itemScript = m_arrRodOption[4];
		string strKey = "#S7_Tooltip_Option_" + itemScript.Key;
		GParticleCamera.ShowToolTip(strKey, itemScript.m_btn.transform, TextAnchor.LowerRight);
	}
	
	void OnToopTip_RodDuration()
	{
		GParticleCamera.ShowToolTip("#S7_Tooltip_RodDuration", m_btnTooltipRodDuration.transform, TextAnchor.MiddleRight);
	}
	void OnToopTip_RodAttr1()
	{
		GParticleCamera.ShowToolTip("#S7_Tooltip_RodAttr1", m_btnTooltipRodAttr1.transform, TextAnchor.MiddleRight);
	}
	
	#region 
	public delegate void DelegateEvent(bool yes);
	/// <summary>
	/// A no-op default lets OnClose and OnYes call the callback without a null check.
	/// </summary>
	public DelegateEvent m_delegateEvent = (yes)=>{};
	
	/// <summary>
	/// Returns null if the prefab or the component is missing. Awake has already run on success,
	/// but Start has not, so m_item_id, m_rodoption and m_uitype can still be set on the returned
	/// popup.
	/// </summary>
	public static PopupRodOptionCamera Show(DelegateEvent func)
	{
		Object t = Resources.Load("UI/PopupPanel/PopupRodOPtionCamera");
		if(null == t) { if(D.L) { Debug.LogError("PopupRodOPtionCamera: Resources.Load() fail"); } return null; }
		
		GameObject go = Instantiate(t) as GameObject;
		
		PopupRodOptionCamera camera = go.GetComponent<PopupRodOptionCamera>();
		if(null == camera) { if(D.L) { Debug.LogError("PopupRodOPtionCamera: GetComponent() fail"); } Destroy(go); return null;}
		
		camera.m_show = true;
		camera.m_delegateEvent = func;
		
		return camera;
	}
	
	Transform LoadArrow()
	{
		if(D.L) { Debug.LogWarning("LoadArrow"); }
		Object arrowObject = Resources.Load("Effect/Prefabs/feb_arrow_01");
		if(arrowObject == null && D.L) { Debug.LogError("feb_arrow_01 load error"); }
		
		GameObject arrow = Instantiate(arrowObject) as GameObject;
		return arrow.transform;
	}
	
	public void InitTutArrow()
	{
		Transform tutArrow = LoadArrow();
		tutArrow.parent = m_btnYes.transform;
		
		Quaternion q = Quaternion.identity;
		// The arrow is turned 90 degrees about z in world space.
		q.eulerAngles = new Vector3(0,0,90);
		tutArrow.rotation=  q;
		// The button's local position is copied, but all three components are replaced, so the
		// arrow always lands at (-21, 0, -1) under the button.
		Vector3 v = m_btnYes.transform.localPosition;
		v.x = -21;
		v.y = 0;
		v.z = -1;
		tutArrow.localPosition = v;
	}
	#endregion
	
	public UIPanel m_panel;
	public SpriteRoot m_imgBlack;
	
	public SpriteRoot m_imgIcon;
	public SpriteRoot m_imgIconOutline;
	
	public UIButton m_btnClose;
	public UIButton m_btnYes;
	public UIButton m_btnTooltipRodDuration;
	public UIButton m_btnTooltipRodAttr1;
	
	public SpriteText m_textItemName;
	public SpriteText m_textItemCount;
	
	public SpriteText[] m_textItemAttr;
	
	public SpriteText[] m_textItemAttrValue;
	public GameObject m_goRodOption;
	
	public SpriteRoot m_imgLine;
	public SpriteText m_textDesc;
	public SpriteText m_textRollRodOption;
	
	/// <summary>
	/// Option string parsed by GameData.ParsingRodOption and also used for the stat preview and the
	/// full name.
	/// </summary>
	public string m_rodoption;
	public string m_item_id;
	
	public enum UIType
	{
		Shop,
		ShopTutorial,
		Gacha
	}
	/// <summary>
	/// Picks the yes button and description texts, and Gacha skips the achievement update in OnYes.
	/// </summary>
	public UIType m_uitype; // 뽑기에 사용됨
	#region inner member
	const int ROD_OPTION_COUNT = 5;
	
	const int LAYER_UI_POPUPPANEL = 8;
	const int LAYER_COLLISION_POINTER = 12;
	const int LAYER_UI = 13;
	const int LAYER_HIDE = 14;
	
	GameObject m_goIcon;
	
	TimeAnimation m_aniBlack = TimeAnimation.Empty;
	
	bool m_show = false;
	/// <summary>
	/// Set only by HideAfter and read by ShowAfter's option reveal to abort it.
	/// </summary>
	bool m_skip = false;
	
	PopupRodOptionItem[] m_arrRodOption;
	List<RodOptionValue> m_listRodOption;
	List<SpriteText> m_listRollRodOption;
	float m_fRodOptionTxtSize;
	
	public GameObject[] m_arrObjStar;
	
	GameObject m_objQuestMark = null;
	#endregion
	#region IPopupCamera
	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// The overlay peaks at half opacity when v reaches 1.
		m_imgBlack.Color = new Color(1,1,1, v*0.5f);
		
		if(TimeAnimation.Ani.BeginShow == ani)
		{
			// On the first show frame the overlay is stretched past full screen by 1.1, activated
			// and centred in x and y.
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			
			m_imgBlack.gameObject.SetActive(true);
			Vector3 v3 = m_imgBlack.transform.localPosition;
			v3.x = v3.y = 0;
			m_imgBlack.transform.localPosition = v3;
		}
		else if(TimeAnimation.Ani.EndHide == ani)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}
	#endregion
}
