/*
 * A popup that resets an item's upgrade, shown over a darkened screen and animated in stages. The
 * static Show loads the prefab and marks it as shown. The caller then fills m_data, m_rodoption
 * and the panel type before Unity runs Start. Start lays out the diff texts, icon and background,
 * then StartAfter registers the camera, fades in the dark overlay and brings the panel in. Play
 * locks input, runs a white flash and starts DiffAfter, which slides in the new value, grows the
 * background, rolls option names and plays each parsed option. Hide dismisses the panel, pops the
 * camera, fires m_delHide, fades the overlay and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain container for price, icon, name and diff values; the popup below reads its values from
/// m_data, which is a PopupUpgradeData, not this type.
/// </summary>
public class PopupUpgradeResetData
{
	public int GoldPrice;
	public int CashPrice;
	public string IconPath;
	public string ItemID;
	public string ItemNameBefore;
	public string ItemNameAfter;
	public string ItemDiffName;
	public int ItemDiffOldVal;
	public int ItemDiffNewVal;
	public int ItemGrade;
	public int ItemUpgradeCount;
	public string RodOption;
	
}
public class PopupUpgradeReset : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Base height the background grows toward in DiffAfter, before the tip height and roll count
	/// are added.
	/// </summary>
	const float sppedGlow = 90f;

	const float scaleIcon = 0.85f;
	/// <summary>
	/// Length in seconds of the white flash fade-in in PlayAfter.
	/// </summary>
	const float timeFadeIn = 0.2f;
	const float timeFadeOut = 1.0f;

	public string m_rodoption;
	public UpgradePanelType m_panel_type;
	public SpriteRoot m_imgBlack;
	public SpriteRoot m_imgWhite;
	public UIPanel m_panel;
	public SpriteRoot m_imgBG;
	public Transform m_tmBottom;

	public Transform m_tmBuy; 
	public Transform m_tmGuide;
	public SpriteText m_textTitle;	

	public UIButton m_btnClose;

	// 버트보유권
	public SpriteRoot m_btnTicketInfo;
	public SpriteText m_textTicketCnt;

	public UIButton m_btnOK;
	public SpriteText m_textOK;

	public SpriteRoot m_imgIcon;
	public SpriteRoot m_imgIconOutline;
	public SpriteText m_textUpgradeCount;

	public SpriteText[] m_textNameArr;

	public SpriteText m_textDiffName;
	public SpriteText m_textDiffOldVal;
	public SpriteText m_textDiffCurVal;

	public SpriteText m_textTip;

	public SpriteText m_textItemName;
	public SpriteText m_textItemNameContent;
   
	public SpriteText m_text_reset_Tip;
	public SpriteText m_textRollRodOption;

	bool m_show;
	bool m_hide;

	GameObject m_goIcon;

	List<SpriteText> m_listRollRodOption;	// 옵션 롤 구르는 텍스트용

	/// <summary>
	/// Filled by Awake with exactly five clones of m_goRodOption; DiffAfter sets at most this many
	/// options, so further parsed options are not shown.
	/// </summary>
	PopupRodOptionItem[] m_arrRodOption;	// 5개의 옵션을 표시하는 아이템
	List<RodOptionValue> m_listRodOption;	// 받아온 옵션 리턴
	public GameObject m_goRodOption;		// PopupRodOptionItem의 원본

	bool m_skip;
	/// <summary>
	/// Character size of the option text, captured in Awake and passed to the single-line resize
	/// before the options play.
	/// </summary>
	float m_fRodOptionTxtSize;

	/// <summary>
	/// Hide 시 호출 딜리게이트. 여러 번 호출될 수 있음
	/// </summary>
	public delegate void DelegateHide();
	public DelegateHide m_delHide = () => { };

	public delegate void DelegateCommand(bool isgold);
	/// <summary>
	/// Invoked only from OnBuyTicket, always with true.
	/// </summary>
	public DelegateCommand m_delegateCommand = (isgold) => { };

	public PopupUpgradeData m_data = new PopupUpgradeData();
	public enum UpgradePanelType
	{
		NONE_ITEM,
		USE,
		RESET_RESULT,
		
	}
	
	// IPopupCamera
	public Camera GetCamera()
	{
		return camera;
	}

	/// <summary>
	/// The popup camera manager routes the escape key here, so it behaves like the close button,
	/// including the confirm sound.
	/// </summary>
	public void OnEscape()
	{
		if (D.L)
			Debug.Log("OnEscape. Upgrade reset camera");

		OnClose();
	}

	void Awake()
	{
		m_btnOK.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnOK.scriptWithMethodToInvoke = this;
		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnClose.scriptWithMethodToInvoke = this;

		// Each clone is parented beside the template and placed 7 units lower than the one before;
		// for example, clone 4 sits 28 units below the template's y.
		m_arrRodOption = new PopupRodOptionItem[5];
		for (int i = 0; i < m_arrRodOption.Length; i++)
		{
			GameObject copy = Instantiate(m_goRodOption) as GameObject;
			m_arrRodOption[i] = new PopupRodOptionItem(copy, i);
			m_arrRodOption[i].m_tm.parent = m_goRodOption.transform.parent;
			m_arrRodOption[i].Show(false);

			Vector3 pos = m_goRodOption.transform.localPosition;
			pos.y -= i * 7;
			copy.transform.localPosition = pos;
		}
		// Read from the first clone before the template is deactivated, so every clone shares the
		// template's size.
		m_fRodOptionTxtSize = m_arrRodOption[0].m_text.characterSize;
		m_goRodOption.SetActive(false);
	}
	
	void Start()
	{
		// Only instances created through Show have m_show set; a copy placed any other way removes
		// itself here.
		if (false == m_show)
		{
			Destroy(gameObject);
			return;
		}

		// m_imgBlack, m_imgWhite 가로철크기 늘림
		UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
		UnityUtil.SetFullSizeMore(m_imgWhite, 1.1f);
		Vector3 pos = m_imgBlack.transform.localPosition;
		pos.y = 0f;
		m_imgBlack.transform.localPosition = pos;
		pos = m_imgWhite.transform.localPosition;
		pos.y = 0f;
		m_imgWhite.transform.localPosition = pos;
		m_imgWhite.Color = new Color(1f, 1f, 1f, 0f);

		pos = m_btnOK.transform.localPosition;
		pos.y = 2.5f;
		m_btnOK.transform.localPosition = pos;
		m_textUpgradeCount.OutlineLineColor = Color.black;
		m_textUpgradeCount.OutlineTextColor = Color.white;
		if (0 < m_data.ItemUpgradeCount)
			m_textUpgradeCount.Text = string.Format("+{0}", m_data.ItemUpgradeCount);
		else
			m_textUpgradeCount.Text = string.Empty;

		foreach (SpriteText text in m_textNameArr)
			text.LocalizedText = m_data.ItemNameBefore;
		m_textNameArr[0].Color = ShopInfo.GetGradeColor(m_data.ItemGrade);

		// diff 위치 조정
		float width = m_textDiffOldVal.TotalWidth + 7f;
		float diffXName = m_textDiffName.transform.localPosition.x;
		float diffXVal = m_textDiffCurVal.transform.localPosition.x;
		
		
		pos = m_textDiffName.transform.localPosition;
		pos.x = diffXName - width / 2f;
		m_textDiffName.transform.localPosition = pos;


		pos = m_textDiffCurVal.transform.localPosition;
		pos.x = diffXVal + width / 2f;
		m_textDiffCurVal.transform.localPosition = pos;
		m_textDiffName.LocalizedText = m_data.ItemDiffName;
		m_textDiffOldVal.LocalizedText = " " + m_data.ItemDiffOldVal.ToString() + " " + Localization.Get("#S7_->");
		m_textDiffCurVal.LocalizedText = " " + m_data.ItemDiffNewVal.ToString();

		// 550줄인 경우 '타격데미지 레벨1 -> 13456' 처럼 한줄로 주니까 폰트사이즈 한단계 줄임
		const float maxDiffWidth = 78;
		float totalDiff = m_textDiffName.TotalWidth + m_textDiffOldVal.TotalWidth + m_textDiffCurVal.TotalWidth;
		// When the three texts together exceed 78 units, each is scaled to 90 percent and its own
		// text is reassigned so that it is laid out again at the new size.
		if (totalDiff > maxDiffWidth)
		{
			m_textDiffName.characterSize *= 0.9f;
			m_textDiffName.LocalizedText = m_textDiffName.Text;
			m_textDiffOldVal.characterSize *= 0.9f;
			m_textDiffOldVal.LocalizedText = m_textDiffOldVal.Text;
			m_textDiffCurVal.characterSize *= 0.9f;
			m_textDiffCurVal.LocalizedText = m_textDiffCurVal.Text;
		}	

		// m_textDiffCurVal는 숨김
		Color c = m_textDiffCurVal.Color;
		c.a = 0f;
		m_textDiffCurVal.Color = c;

		m_textTip.LocalizedText = Localization.Get("#S7_UpgradeTip") + "\n" + Localization.Get("#S7_UpgradeTip2");
		
		m_textOK.LocalizedText = "#Error_Done";

		// If the icon path does not load, or does not instantiate as a GameObject, the popup
		// carries on without an icon.
		Object load = Resources.Load(m_data.IconPath);
		if (null != load)
		{
			m_goIcon = Instantiate(load) as GameObject;
			if (null != m_goIcon)
			{
				m_goIcon.transform.parent = m_imgIcon.transform;
				m_goIcon.transform.localPosition = new Vector3(0f, 0f, -1f);
				m_goIcon.transform.localScale = new Vector3(scaleIcon, scaleIcon, 1);
			}
		}

		m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor(m_data.ItemGrade);


		// USE and RESET_RESULT give the two transforms the same layers; NONE_ITEM swaps them.
		switch (m_panel_type) 
		{

		case UpgradePanelType.USE:
			UnityUtil.SetLayerRecursively(m_tmBuy, 14);
			UnityUtil.SetLayerRecursively(m_tmGuide, 8);
			UseforBuyPanel();
			break;
		case UpgradePanelType.NONE_ITEM:
			UnityUtil.SetLayerRecursively(m_tmBuy, 8);
			UnityUtil.SetLayerRecursively(m_tmGuide, 14);
			UseforGuidePanel();
			break;
		case UpgradePanelType.RESET_RESULT:
			UnityUtil.SetLayerRecursively(m_tmBuy, 14);
			UnityUtil.SetLayerRecursively(m_tmGuide, 8);
			UseforResultPanel();
			break;
		}
		// 판넬 길이 조정
		const float panelOriginalHeight = 95f;
		float diffHeight = m_textTip.Size.y;				// 늘어난 tip의 크기
		float bg_height = panelOriginalHeight + diffHeight;	// 판넬 기본 높이 + 늘어난 tip의 크기
		m_imgBG.height = bg_height;
		m_imgBG.SetCustomMeshResize3x3();

		// panel 위치 조정
		pos = m_tmBottom.transform.localPosition;
		pos.y = m_imgBG.transform.localPosition.y - m_imgBG.height;
		m_tmBottom.transform.localPosition = pos;
        
		StartCoroutine(StartAfter());
	}

	IEnumerator StartAfter()
	{
		// Pushed here and popped in HideAfter; every Hide therefore pairs with this push.
		PopupCameraManager.Push(this, GetType().ToString());

		float start = Time.realtimeSinceStartup;

		// 어둡게
		Color c = m_imgBlack.Color;
		c.a = 0f;
		m_imgBlack.Color = c;
		float r;
		// Uses real time, so a paused time scale does not stall the fade. The overlay reaches half
		// alpha over 0.3 s, and because r can pass 1 on the last frame, the alpha can slightly
		// exceed 0.5; for example, 0.33 s gives 0.55.
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			r = delta / 0.3f;
			c.a = r * 0.5f;
			m_imgBlack.Color = c;
			yield return null;

		} while (r < 1f);

		m_panel.BringIn();
	}

	void OnClose()
	{
		if (D.L)
			Debug.Log("OnClose");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		Hide();
	}

	void OnBuyTicket()
	{

		if (D.L)
			Debug.Log("OnBuyTicket");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		// Passes true to whatever command the owner assigned.
		m_delegateCommand(true);
	}

	public void Hide()
	{
		if (D.L)
			Debug.Log("Hide");

		StartCoroutine(HideAfter());
	}

	/// <summary>
	/// Must follow Start, since the animation relies on the layout, clones and camera set up there;
	/// func runs once the OK button has faded in.
	/// </summary>
	public void Play(DelegatePlay func)
	{
		StartCoroutine(PlayAfter(func));
	}

	// ////////////////////////////////////////////////////////////////////
	IEnumerator HideAfter()
	{
		m_hide = true;

		// The camera is popped and m_delHide fires before the fade-out starts, so the owner is
		// notified right away rather than after destruction.
		m_panel.Dismiss();

		PopupCameraManager.Pop(this);

		m_delHide();

		yield return null;

		m_textUpgradeCount.gameObject.SetActive(false);
		m_textDiffCurVal.gameObject.SetActive(false);
		float start = Time.realtimeSinceStartup;

		// 어둡게
		Color c = m_imgBlack.Color;
		c.a = 0f;
		m_imgBlack.Color = c;
		m_textTicketCnt.gameObject.SetActive(false);
		float r;
		// The alpha is first set to 0, but the loop's first frame writes (1 - 0) * 0.5, so the
		// overlay falls from half alpha to zero over 0.3 s of real time.
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			r = delta / 0.3f;
			c.a = (1 - r) * 0.5f;
			m_imgBlack.Color = c;
			yield return null;

		} while (r < 1f);

		// The 0.5 s delay leaves time for the panel's dismiss transition.
		Destroy(gameObject, 0.5f);
	}

	// 연출 시작
	IEnumerator PlayAfter(DelegatePlay func)
	{
		// Input stays locked until the OK button has faded in; DiffAfter keeps running after the
		// unlock.
		UIManager.instance.LockInput();

		TimeHolder timer = new TimeHolder(1);
		yield return null;

		// 이번 작업에서는 흰화면 튀는 푸시질을 안해줍니다.

		Transform tmPanel = m_panel.transform;
		Vector3 posSrc = tmPanel.localPosition;

		UnityUtil.SetLayerRecursively(m_textDiffCurVal.transform, (int)Layer.Popup);
		UnityUtil.SetLayerRecursively(m_textRollRodOption.transform, (int)Layer.Popup);

		UnityUtil.SetLayerRecursively(m_btnOK, (int)Layer.Popup);
		UnityUtil.SetLayerRecursively(m_btnClose, (int)Layer.Popup);

		// 하얗게 타격
		Color c = m_imgWhite.Color;
		c.a = 0;
		m_imgWhite.Color = c;
		m_imgWhite.gameObject.layer = (int)Layer.GlowUI;
		float start = Time.realtimeSinceStartup;
		float r;
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			r = delta / timeFadeIn;
			c.a = r;
			m_imgWhite.Color = c;
			yield return null;

		} while (r < 1);

		// 서서히 하얗게 사라짐
		c = m_imgWhite.Color;
		timer = new TimeHolder(1);
		do
		{
			timer.Update();
			r = timer.Ratio;
			c.a = 1 - r;
			m_imgWhite.Color = c;
			yield return null;
		}
		while (timer.IsLive);

		// 수치 상승
		StartCoroutine(DiffAfter());

		// Ok 버튼 나타나기
		timer.Reset(0.3f);
		do	
		{
			timer.Update();
			yield return null;
		} while (timer.IsLive);
		// Every text and sprite under the OK button gets the same alpha, driven from 0 to 1 by the
		// timer's ratio.
		SpriteText[] listText = m_btnOK.GetComponentsInChildren<SpriteText>();
		SpriteRoot[] listImg = m_btnOK.GetComponentsInChildren<SpriteRoot>();
		timer.Reset(0.3f);
		do
		{
			timer.Update();
			r = timer.Ratio;
			foreach (SpriteText text in listText)
			{
				c = text.Color;
				c.a = r;
				text.Color = c;
			}
			foreach (SpriteRoot img in listImg)
			{
				c = img.Color;
				c.a = r;
				img.Color = c;
			}
			
			yield return null;
		}
		while (timer.IsLive);

		UIManager.instance.UnlockInput();

		if (null != func)
			func();
	}

	/// <summary>
	/// Waits one frame so that PlayAfter's layer changes are applied before the positions are read.
	/// </summary>
	IEnumerator DiffAfter()
	{
		yield return null;

		// The positions read here already include Start's half-width shift. The new value slides
		// another half width, so it ends a full width to the right of its prefab position.
		float width = m_textDiffOldVal.TotalWidth + 7f;
		float diffXName = m_textDiffName.transform.localPosition.x;
		float diffXVal = m_textDiffCurVal.transform.localPosition.x;

		Color c = m_textDiffCurVal.Color;
		c.a = 0f;
		m_textDiffCurVal.Color = c;

		// 아이템의 옵션 분석
		m_listRodOption = GameData.ParsingRodOption(m_rodoption);
		for (int i = 0; i < m_arrRodOption.Length; i++)
		{
			if (i < m_listRodOption.Count)
				m_arrRodOption[i].Set(m_listRodOption[i], this);
			m_arrRodOption[i].Show(false);	// true로 해두면 index order 순서대로 들어감(랜덤뽑기시연출용)
		}

		// 구르는 옵션을 만든다
		m_listRollRodOption = new List<SpriteText>();
		// One clone is made per entry in GameData.ListRodOption, named with the zero-padded order;
		// for example, order 7 gives "<name>_007". Each shows that option's name with its value at
		// upgrade 1.
		foreach (RodOptionData t in GameData.ListRodOption)
		{
			GameObject go =	Instantiate(m_textRollRodOption.gameObject) as GameObject;
			go.transform.parent = m_textRollRodOption.transform.parent;
			go.transform.localPosition = Vector3.zero;
			UnityUtil.SetLayerRecursively(go.transform, (int)Layer.Popup);

			SpriteText text = go.GetComponent<SpriteText>();
			text.name = string.Format("{0}_{1:000}", m_textRollRodOption.name, t.m_iOrder);

			RodOptionValue k = new RodOptionValue();
			k.key = t.m_strKey;
			k.upgrade = 1;
			k.order = t.m_iOrder;
			text.LocalizedText = GameData.LocalizationRodOptionNameValue(k);
			m_listRollRodOption.Add(text);
		}

		m_textRollRodOption.gameObject.SetActive(false);	//원본은 숨김

		// 옵션 표기 이동
		TimeHolder timer = new TimeHolder(0.5f);

		UnityUtil.SetLayerRecursively(m_textRollRodOption, (int)Layer.GlowUI);
		UnityUtil.SetLayerRecursively(m_textDiffCurVal, (int)Layer.GlowUI);

		float r;
		Vector3 pos;
		do
		{
			timer.Update();
			r = timer.Ratio;

			// 새로 생성된 항목(diff 이동)
			pos = m_textDiffCurVal.transform.localPosition;
			pos.x = diffXVal + (r * width / 2);
			m_textDiffCurVal.transform.localPosition = pos;
			
			// 페이드인
			c = m_textDiffCurVal.Color;
			c.a = r;
			m_textDiffCurVal.Color = c;

			yield return null;
		}
		while (timer.IsLive);

		/// 판넬 크기 조절
		// 아이템의 옵션 개수가 많을수록 높이조절 (자라는 데시간소비하는 PopupRodOption~~object와 다름)
		// 팁 글쓰는 것보다 여유를 2수 정도 더 주는 식으로...
		float bg_height = m_imgBG.height;	// 판넬 기본 높이 + 늘어난 tip의 크기
		// The target is 90 plus the tip height plus one unit per rolling text; for example, a tip
		// height of 12 and 20 options give 122. The background eases out exponentially from its
		// current height.
		float bg_height_2 = sppedGlow + m_textTip.Size.y + m_listRollRodOption.Count * 1;
		timer.Reset(0.5f);
		do
		{
			timer.Update();
			r = timer.Ratio;
			
			m_imgBG.height = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, r, 1f, bg_height, bg_height_2);
			m_imgBG.SetCustomMeshResize3x3();
			
			pos = m_tmBottom.transform.localPosition;
			pos.y = m_imgBG.transform.localPosition.y - m_imgBG.height;
			m_tmBottom.transform.localPosition = pos;

			yield return null;
		}
		while (timer.IsLive);
        
		// 구르기 연출 재생
		float ani = 0.1f;
		float delay = 0;

		// Each roll starts later and lasts longer: lifetimes of 0.1, 0.12 and so on, with starts
		// at 0, 0.06, 0.13 and so on. The break comes after starting index 10, so at most eleven
		// rolls play. With more than ten rolls, the wait below equals the start time of the last
		// roll rather than its end.
		for (int i = 0; i < m_listRollRodOption.Count; ++i)
		{
			StartCoroutine(RollAfter(m_listRollRodOption[i], delay, ani));
			if(9<i) break;
			ani += 0.02f;
			delay += ani * 0.5f;
		}
		ani = 0.15f;
		yield return new WaitForSeconds(delay);

		// 옵션 재생
		timer = new TimeHolder(0.3f);

		List<SpriteText> listOptionText = new List<SpriteText>();
		foreach (PopupRodOptionItem option in m_arrRodOption)
			listOptionText.Add(option.m_text);
		SpriteText[] arrText = listOptionText.ToArray();
		// All five option texts are fitted to a single line against the size recorded in Awake,
		// including those left unassigned.
		Localization.ResizeToSinglelineLocalizeText(arrText, m_fRodOptionTxtSize);


		foreach (PopupRodOptionItem t in m_arrRodOption)
		{
			if (false == t.IsSet)
				continue;

			yield return new WaitForSeconds(0.1f);

			timer.Reset();
			t.PlayReady();

			do
			{
				// When m_skip is true, the timer is told to skip, the item is drawn once at the
				// returned ratio and the coroutine ends; in that case the two buttons keep the
				// Popup layer.
				timer.UpdateOrSkip(m_skip);
				t.Play(timer.Ratio);
				if (m_skip)
					yield break;
				yield return null;
			} while (timer.IsLive);
		}


		UnityUtil.SetLayerRecursively(m_btnOK, (int)Layer.Default);
		UnityUtil.SetLayerRecursively(m_btnClose, (int)Layer.Default);
	}
	/// <summary>
	/// Start reads m_panel_type, so this must be called before the first frame after Show.
	/// </summary>
	public void SetPopupStyle(UpgradePanelType show_type)
	{
		m_panel_type = show_type;
	}
	// ////////////////////////////////////////////////////////////////////////////////////////
	// static
	public static PopupUpgradeReset Show()
	{
		// Returns null if the prefab fails to load, or if it lacks this component, in which case
		// the copy is destroyed. Setting m_show is what keeps Start from destroying the new popup.
		Object load = Resources.Load("UI/PopupPanel/PopupUpgradeResetCamera");
		if (null == load)
		{
			if (D.L)
				Debug.LogError("Resources.Load(PopupUpgradeResetCamera) fail");
			return null;
		}

		GameObject copy = Instantiate(load) as GameObject;

		PopupUpgradeReset script = copy.GetComponent<PopupUpgradeReset>();
		if (null == script)
		{
			if (D.L)
				Debug.LogError("Resources.Load(PopupUpgradeReset) -> GetComponent<PopupUpgradeReset>() fail");

			Destroy(copy);
			return null;
		}
		script.m_show = true;
		return script;
	}
	private void UseforBuyPanel()
	{
		m_textTitle.LocalizedText = "#ShopResetItemTitle";
		m_text_reset_Tip.LocalizedText = Localization.Get("#ShopResetItemTip") + "\n" + Localization.Get("#ShopResetItemAsk");

		m_btnOK.spriteText.LocalizedText = "#ShopResetItemTitle";

		UnityUtil.SetLayerRecursively(m_textDiffName, (int)Layer.Popup);
		UnityUtil.SetLayerRecursively(m_textDiffCurVal, (int)Layer.Popup);
		UnityUtil.SetLayerRecursively(m_textTip, (int)Layer.Popup);
		UnityUtil.SetLayerRecursively(m_textDiffOldVal, (int)Layer.Popup);
		UnityUtil.SetLayerRecursively(m_textRollRodOption, (int)Layer.Popup);
        
	}

	private void UseforGuidePanel()
	{
		m_textTitle.LocalizedText = "#ShopResetItemBuyTitle";
		
		m_textItemName.LocalizedText = "#ShopResetItemName";
		m_textItemNameContent.LocalizedText = Localization.Get("#ShopResetItemGuide") + "\n" + "\n" + Localization.Get("#ShopResetItemContent");
		
		m_btnOK.spriteText.LocalizedText = "#ShopResetItemButBtn";
		UnityUtil.SetLayerRecursively(m_textRollRodOption, (int)Layer.Popup);
	}
	/// <summary>
	/// The OK button label is assigned twice; the later "#ShopResetItemRepeat" is the one that
	/// remains.
	/// </summary>
	private void UseforResultPanel()
	{
		m_textTitle.LocalizedText = "#ShopResetItemTitle";
		m_btnOK.spriteText.LocalizedText = "#ShopResetItemTitle";
		UnityUtil.SetLayerRecursively(m_text_reset_Tip, (int)Layer.Popup);
		UnityUtil.SetLayerRecursively(m_textTip, (int)Layer.Popup);
		m_btnOK.spriteText.LocalizedText = "#ShopResetItemRepeat";

	}
	/// <summary>
	/// After the delay, the text's alpha and vertical scale both follow sin(r·π), rising from 0 to
	/// 1 at mid-life and back to 0, while it moves from y 4 to y -4. The x position and the other
	/// scale axes keep their values from the start of the roll.
	/// </summary>
	IEnumerator RollAfter(SpriteText roll, float delay, float life)
	{
		yield return new WaitForSeconds(delay);
		roll.gameObject.layer = (int)Layer.GlowUI;

		Transform tmRoll = roll.transform;
		Vector3 pos = tmRoll.localPosition;
		Vector3 scale = tmRoll.localScale;

		// 어둡게
		Color c = roll.Color;
		c.a = 0f;
		roll.Color = c;

		TimeHolder timer = new TimeHolder(life);
		do
		{
			timer.Update();
			float r = timer.Ratio;

			c.a = Mathf.Sin((r * Mathf.PI));
			roll.Color = c;

			scale.y = c.a;
			tmRoll.localScale = scale;

			pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Default, r, 1f, 4f, -4f);
			tmRoll.localPosition = pos;
			yield return null;
		}
		while (timer.IsLive);
	}
	
}
