/*
 * Drives a shop item upgrade popup from first display to the final result. Show loads the prefab
 * and marks it as shown. Start then fills texts, prices, icon and layout from m_data, fades in the
 * dim backdrop and brings in the panel. The buy buttons report a gold or cash choice through
 * m_delegateCommand, and gold first asks for confirmation in a PopupCamera. The caller then starts
 * Play or UpgradeFailPlay, which animate PopupShopV7Camera's models and gauge, switch the layout
 * with ReInitUI, invoke the supplied callback partway through and start follow-up coroutines.
 * m_bNowProgress blocks Hide while a sequence runs, m_hide stops the firework loop, and most
 * show/hide changes move objects between layers 13 and 14 instead of deactivating them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pushed onto PopupCameraManager by StartAfter when it appears and popped again in HideAfter.
/// </summary>
public class PopupUpgradeCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateHide();
	/// <summary>
	/// Invoked once from HideAfter, right after the popup is popped from the manager; the empty
	/// default lets callers leave it unset.
	/// </summary>
	public DelegateHide m_delHide = delegate() {};
	public enum ButtonType
	{
		BuyCash,
		BuyGold,
	}
	public delegate void DelegateCommand(bool isgold);
	/// <summary>
	/// Receives true for a gold purchase and false for cash. Both buy buttons are disabled before
	/// it is called and stay disabled until ResetBuyBtnState runs.
	/// </summary>
	public DelegateCommand m_delegateCommand = delegate(bool a) {};
	/// <summary>
	/// Start reads every display value from this once, so it must be filled between Show and the
	/// first frame.
	/// </summary>
	public PopupUpgradeData m_data = new PopupUpgradeData();
	/// <summary>
	/// Records the last purchase path; PlayAfter and DiffAfter rebuild and grow the option tip only
	/// when this is false (cash).
	/// </summary>
	private bool m_play_gold = true;

	/// <summary>
	/// Degrees per second of glow rotation in Update; DiffAfter and DiffAfterFail also add it to
	/// the tip height to get the background's target height.
	/// </summary>
	const float sppedGlow = 90;

	/// <summary>
	/// Uniform X/Y scale given to the icon instantiated in Start.
	/// </summary>
	const float scaleIcon = 0.85f;

	/// <summary>
	/// Duration of the white flash fade-in in both play sequences, measured in real time.
	/// </summary>
	const float timeFadeIn = 0.2f;
	const float timeFadeOut = 1;

	public SpriteRoot m_imgBlack;
	public SpriteRoot m_imgWhite;
	public UIPanel m_panel;
	public SpriteRoot m_imgBG;
	public Transform m_tmBottom;
	public Transform m_tmFailItemNamePos;
	public SpriteText m_textTitle;
	public UIButton m_btnClose;
	public UIButton m_btnGoldBuy;
	public SpriteText m_textGoldBuy;
	public SpriteText m_textGoldPrice;
	public UIButton m_btnCashBuy;
	public SpriteText m_textCashBuy;
	public SpriteText m_textCashPrice;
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
	public SpriteText m_remainUpgradeTip; // 남은 강화 횟수 텍스트 
	public SpriteText m_textNormalTip;
	public SpriteText m_textLuxuryTip;
	public SpriteText m_textUpgradeResult;
	public SpriteRoot m_imgEmptyBar;
	public SpriteRoot m_imgFullBar;
	public SpriteRoot m_imgGlow;
	public SpriteRoot m_imgBgLuxuryTipGlow;
	public SpriteRoot m_imgRibbon;
	public Transform m_tmLuxuryTitle_en;
	public Transform m_tmLuxuryTitle_ko;
	public ParticleSystem[] m_particles;
	/// <summary>
	/// Only Show sets this, so an instance created any other way destroys itself in Start.
	/// </summary>
	bool m_show = false;
	/// <summary>
	/// Set at the start of HideAfter; ParticleAfter checks it after each burst and stops launching
	/// more.
	/// </summary>
	bool m_hide = false;
	/// <summary>
	/// True from the first step of PlayAfter or PlayAfterFail until its last step; Hide does
	/// nothing while it is set.
	/// </summary>
	bool m_bNowProgress = false;
	/// <summary>
	/// Stays null if the icon resource fails to load or is not a GameObject.
	/// </summary>
	GameObject m_goIcon;
	/// <summary>
	/// Cached in Start so Update can rotate the glow every frame without a lookup.
	/// </summary>
	Transform m_tmGlow;
	int m_down_grade;
	/// <summary>
	/// Current glow angle in degrees, kept within 0–360 by Update.
	/// </summary>
	float m_rotate;
	
	/// <summary>
	/// Returns the Camera component attached to this object.
	/// </summary>
	public Camera GetCamera() { return camera; }

	/// <summary>
	/// Uses the same path as the close button, including the confirm sound.
	/// </summary>
	public void OnEscape()
	{
		if (D.L)
			Debug.Log("OnEscape. UpgradeCamera");
		OnClose();
	}

	/// <summary>
	/// Gives each button the default press animation and makes this component the target its invoke
	/// method is called on, so the handlers below receive the clicks.
	/// </summary>
	void Awake()
	{
		m_btnCashBuy.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnCashBuy.scriptWithMethodToInvoke = this;
		m_btnGoldBuy.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnGoldBuy.scriptWithMethodToInvoke = this;
		m_btnOK.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnOK.scriptWithMethodToInvoke = this;
		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();
		m_btnClose.scriptWithMethodToInvoke = this;
	}

	void Start()
	{
		// Without m_show, the object was not created through Show, so it removes itself before any
		// setup or manager push.
		if (!m_show)
		{
			Destroy(gameObject);
			return;
		}

		// Stretches both full-screen overlays a bit beyond screen size and centres them
		// vertically; the white flash starts fully transparent.
		UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
		UnityUtil.SetFullSizeMore(m_imgWhite, 1.1f);
		// The empty gauge starts full and the fill bar starts at zero width.
		UnityUtil.SetResize2x2(m_imgEmptyBar, 1);
		UnityUtil.SetResize2x2(m_imgFullBar, 0);
		UnityUtil.SetQuarterImageToCircle(m_imgGlow);
		Vector3 pos = m_imgBlack.transform.localPosition;
		pos.y = 0;
		m_imgBlack.transform.localPosition = pos;
		pos = m_imgWhite.transform.localPosition;
		pos.y = 0;
		m_imgWhite.transform.localPosition = pos;
		m_imgWhite.Color = new Color(1, 1, 1, 0);
		pos = m_btnOK.transform.localPosition;
		pos.y = 2.5f;
		m_btnOK.transform.localPosition = pos;
		m_textUpgradeCount.OutlineLineColor = Color.black;
		m_textUpgradeCount.OutlineTextColor = Color.white;
		// A count of 0 shows nothing, while 3 shows "+3".
		if (m_data.ItemUpgradeCount > 0)
			m_textUpgradeCount.Text = string.Format("+{0}", m_data.ItemUpgradeCount);
		else
			m_textUpgradeCount.Text = string.Empty;
		// Both name texts get the pre-upgrade name and are resized to fit two lines, so
		// m_textNameArr needs at least two entries. Only the first is tinted with the grade
		// colour.
		foreach (SpriteText text in m_textNameArr)
			text.LocalizedText = m_data.ItemNameBefore;
		Localization.ResizeToCustomLineLocalizedText(m_textNameArr[0], m_data.ItemNameBefore, 2);
		Localization.ResizeToCustomLineLocalizedText(m_textNameArr[1], m_data.ItemNameBefore, 2);
		m_textNameArr[0].Color = ShopInfo.GetGradeColor(m_data.ItemGrade);
		m_textTitle.LocalizedText = "#S7_UpgradeTitle";
		m_textDiffName.LocalizedText = m_data.ItemDiffName;
		m_textDiffOldVal.LocalizedText = m_data.ItemDiffOldVal.ToString() + " " + Localization.Get("#S7_->");
		m_textDiffCurVal.LocalizedText = m_data.ItemDiffNewVal.ToString();
		// The new value starts with alpha 0; DiffAfter or DiffAfterFail fades it in later.
		m_textDiffCurVal.Color = new Color(0, 1, 0.64f,0);

		// If name, old value and new value together exceed 78 units, all three shrink once to 90%
		// and are reassigned to re-lay the text. For example, 90 units becomes about 81; there is
		// no second pass.
		const float maxDiffWidth = 78; // 3종 조합 폭 최대치
		float totalDiffWidth = m_textDiffName.TotalWidth + m_textDiffOldVal.TotalWidth + m_textDiffCurVal.TotalWidth; // 3종 조합 현재 폭
		if (totalDiffWidth > maxDiffWidth)
		{
			const float scale = 0.9f;
			m_textDiffName.characterSize *= scale;
			m_textDiffName.LocalizedText = m_textDiffName.Text;
			m_textDiffOldVal.characterSize *= scale;
			m_textDiffOldVal.LocalizedText = m_textDiffOldVal.Text;
			m_textDiffCurVal.characterSize *= scale;
			m_textDiffCurVal.LocalizedText = m_textDiffCurVal.Text;
		}

		// Places the name left of centre and the new value right of centre with a 1-unit gap. A
		// name 20 units wide sits at x = -11.
		pos = m_textDiffName.transform.localPosition;
		pos.x = -m_textDiffName.TotalWidth / 2 - 1;
		m_textDiffName.transform.localPosition = pos;
		pos = m_textDiffCurVal.transform.localPosition;
		pos.x = m_textDiffCurVal.TotalWidth / 2 + 1;
		m_textDiffCurVal.transform.localPosition = pos;
		m_textTip.LocalizedText = Localization.Get("#S7_UpgradeTip") + "\n" + Localization.Get("#S7_UpgradeTip2");
		m_textOK.LocalizedText = "#Error_Done";
		// A price of 0 or below hides that buy button entirely.
		if (m_data.GoldPrice > 0)
		{
			m_textGoldBuy.Color 		= new Color(38/255f, 94/255f, 148/255f);
			m_textGoldBuy.LocalizedText = "#S7_UpgradeByGold";
			// The "n0" format groups thousands with no decimals, so 12000 becomes "12,000" under a
			// comma-grouping culture.
			m_textGoldPrice.Text 		= string.Format("{0:n0}", m_data.GoldPrice);
		}
		else
			m_btnGoldBuy.gameObject.SetActive(false);
		if (m_data.CashPrice > 0)
		{
			m_textCashBuy.Color 		= new Color(168/255f, 75/255f, 0/255f);
			m_textCashBuy.LocalizedText = "#S7_UpgradeByCash";
			m_textCashPrice.Text		= string.Format("{0:n0}", m_data.CashPrice);
		}
		else
			m_btnCashBuy.gameObject.SetActive(false);
		// The icon prefab is parented under m_imgIcon, pulled 1 unit forward in local Z and scaled
		// down.
		Object res = Resources.Load(m_data.IconPath);
		if (null != res)
		{
			m_goIcon = Instantiate(res) as GameObject;
			if (null != m_goIcon)
			{
				m_goIcon.transform.parent = m_imgIcon.transform;
				m_goIcon.transform.localPosition = new Vector3(0, 0, -1);
				m_goIcon.transform.localScale = new Vector3(scaleIcon, scaleIcon, 1);
			}
		}
		m_imgIconOutline.Color = ShopInfo.GetGradeOutlineColor(m_data.ItemGrade);

		m_tmGlow = m_imgGlow.transform;
		// These start on layer 14; the play sequences move the glow to another layer when the
		// result appears.
		m_imgGlow.gameObject.layer = 14;
		m_btnOK.gameObject.layer = 14;
		m_textOK.gameObject.layer = 14;
		m_imgEmptyBar.gameObject.layer = 14;

		// Each effect is made non-looping and stopped, so ParticleAfter can fire each one once
		// later.
		foreach (ParticleSystem particle in m_particles)
		{
			particle.loop = false;
			particle.Stop();
		}

		// The background grows with the tip text and the bottom group is pinned to its lower edge.
		// A tip 30 high gives a height of 125, so the bottom sits 125 below the background's y.
		float height = 95 + m_textTip.Size.y;
		m_imgBG.height = height;
		m_imgBG.SetCustomMeshResize3x3();
		pos = m_tmBottom.transform.localPosition;
		pos.y = m_imgBG.transform.localPosition.y - m_imgBG.height;
		m_tmBottom.transform.localPosition = pos;

		// The coroutine runs up to its first yield right away, so the manager push and backdrop
		// reset happen before ReInitUI builds the pre-upgrade layout.
		StartCoroutine(StartAfter());
		ReInitUI(false, false);
	}

	/// <summary>
	/// Fades the dim backdrop to half alpha over 0.3 s of real time, which timeScale does not
	/// affect, then brings in the panel. The last frame can overshoot slightly: a delta of 0.33 s
	/// gives rate 1.1 and alpha 0.55.
	/// </summary>
	IEnumerator StartAfter()
	{
		PopupCameraManager.Push(this, GetType().ToString());
		float start = Time.realtimeSinceStartup;
		Color c = m_imgBlack.Color;
		c.a = 0;
		m_imgBlack.Color = c;
		float rate;
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			rate = delta / 0.3f;
			c.a = rate * 0.5f;
			m_imgBlack.Color = c;
			yield return null;
		}
		while(rate < 1);
		m_panel.BringIn();
	}


	/// <summary>
	/// Spins the glow by decreasing Z angle and wraps below zero. At angle 1 and delta 0.02 s, it
	/// becomes -0.8, stored as 359.2.
	/// </summary>
	void Update()
	{
		m_rotate -= Time.deltaTime * sppedGlow;
		if (m_rotate < 0)
			m_rotate += 360;
		m_tmGlow.localRotation = Quaternion.Euler(0, 0, m_rotate);
	}

	/// <summary>
	/// Re-enables both buy buttons after a purchase path disabled them.
	/// </summary>
	public void ResetBuyBtnState()
	{
		m_btnGoldBuy.controlIsEnabled = true;
		m_btnCashBuy.controlIsEnabled = true;
	}

	/// <summary>
	/// Gold does not buy directly. It opens a confirmation popup, and only its yes answer reaches
	/// DelegatePopupCommand's purchase branch. Input is locked for 0.5 s against double taps.
	/// </summary>
	void OnBuyGold()
	{
		if (D.L)
			Debug.Log("OnBuyGold");
		PluginManager.LockInputTimer(0.5f);

		PopupCamera popup = PopupCamera.Instantiate();
		popup.m_delegateHide = delegate(PopupCamera a) { popup.Hide(); };
		popup.m_delegateCommand = DelegatePopupCommand;
		popup.m_textContents.LocalizedText = Localization.Get("#ShopUpgradeNormalWarning") + "\n" + Localization.Get("#ShopUpgradeNormalQuastion");
		popup.m_buttonYes.LocalizedText = "#Error_Done";
		popup.m_textTitle.LocalizedText = "#ShopUpgradeNormal";
		popup.Show();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);	
	}

	/// <summary>
	/// On yes, disables both buy buttons, records the gold path and forwards it to
	/// m_delegateCommand before closing the confirmation. On no, it only closes it.
	/// </summary>
	void DelegatePopupCommand(PopupCamera popup, bool yes)
	{
		if(yes == true)
		{
			m_btnGoldBuy.controlIsEnabled	= false;
			m_btnCashBuy.controlIsEnabled	= false;
			m_play_gold 					= true;
			m_delegateCommand(m_play_gold);
			
			// 팝업 종료. 
			popup.Hide();
		}
		else
		{
			// 팝업 종료. 
			popup.Hide();
		}
	}

	/// <summary>
	/// Cash skips confirmation: it disables both buy buttons, records the cash path and reports it
	/// at once.
	/// </summary>
	void OnBuyCash()
	{
		PluginManager.LockInputTimer(0.5f);
		if (D.L)
			Debug.Log("OnBuyCash");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);	
		m_btnGoldBuy.controlIsEnabled = false;
		m_btnCashBuy.controlIsEnabled = false;
		m_play_gold = false;
		m_delegateCommand(m_play_gold);
	}
	/// <summary>
	/// Plays the confirm sound and goes through Hide, so it has no effect while an upgrade sequence
	/// is running.
	/// </summary>
	void OnClose()
	{
		if (D.L)
			Debug.Log("OnClose");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);	
		Hide();
	}

	// retry button action
	void OnRetry()
	{
		// Hides this popup, then asks the shop to reopen the upgrade detail for the item currently
		// shown in its detail view.
		Hide();
		PopupShopV7Camera.Instance.OnEvent(PopupShopV7Camera.ShopEvent.DetailUpgrade, PopupShopV7Camera.Instance.m_detail.m_data);
		PluginManager.LockInputTimer(0.5f);
	}

	/// <summary>
	/// The hide sequence starts only when no upgrade animation is running.
	/// </summary>
	public void Hide()
	{
		if (D.L)
			Debug.Log("Hide");
		if (false == m_bNowProgress)
			StartCoroutine(HideAfter());
	}
	/// <summary>
	/// Starts the success sequence; func is called once, after the shop models are returned to
	/// their start positions.
	/// </summary>
	public void Play(DelegatePlay func)
	{
		StartCoroutine(PlayAfter(func));
	}
	/// <summary>
	/// Starts the failure sequence; func is called once, at the same point as in Play.
	/// </summary>
	public void UpgradeFailPlay(DelegatePlay func)
	{
		StartCoroutine(PlayAfterFail(func));
	}

	/// <summary>
	/// m_hide is set first so ParticleAfter stops. Dismissal, manager pop and m_delHide all happen
	/// in the same frame. On the next frame the count and value texts are hidden, the shop's
	/// upgrade particles stop, and the dim fades from 0.5 to 0 over 0.3 s. The object is destroyed
	/// 0.5 s later.
	/// </summary>
	IEnumerator HideAfter()
	{
		m_hide = true;
		UnityUtil.SetLayerRecursively(m_btnOK, 14);
		m_panel.Dismiss();
		PopupCameraManager.Pop(this);
		m_delHide();
		
		yield return null;
		m_textUpgradeCount.gameObject.SetActive(false);
		m_textDiffCurVal.gameObject.SetActive(false);
		UnityUtil.SetLayerRecursively(m_textTip, 14);

		foreach (ParticleSystem p in PopupShopV7Camera.Instance.m_particleUpgrade) {
			p.Stop();
		}
		
		float start = Time.realtimeSinceStartup;
		Color c = m_imgBlack.Color;
		c.a = 0;
		m_imgBlack.Color = c;
		float rate;
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			rate = delta / 0.3f;
			c.a = (1 - rate) * 0.5f;
			m_imgBlack.Color = c;
			yield return null;
		}
		while(rate < 1);
		
		Destroy(gameObject, 0.5f);
	}

	/// <summary>
	/// Runs the failure presentation, which follows the same opening as PlayAfter. It then shakes
	/// the icon, shows the unchanged values with the fail layout, calls func, and finally fades in
	/// the OK button before releasing input.
	/// </summary>
	IEnumerator PlayAfterFail(DelegatePlay func)
	{
		// Input stays locked and Hide is ignored until the last lines of this coroutine.
		m_bNowProgress = true;
		UIManager.instance.LockInput();
		// Titles and purchase buttons move to layer 14 for the whole sequence.
		UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_en, 14);
		UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_ko, 14);

		UnityUtil.SetLayerRecursively(m_btnGoldBuy,		14);
		UnityUtil.SetLayerRecursively(m_btnCashBuy,		14);
		UnityUtil.SetLayerRecursively(m_btnClose,		14);
		UnityUtil.SetLayerRecursively(m_textGoldBuy,	14);
		UnityUtil.SetLayerRecursively(m_textCashBuy,	14);

		TimeHolder timer = new TimeHolder(1.0f);
		yield return null;

		Transform tmPanel = m_panel.transform;

		// Start positions are saved so the models can be put back before func runs.
		Vector3 posSrc			= tmPanel.localPosition;
		Transform tmLure		= PopupShopV7Camera.Instance.m_goShopModelLure.transform;
		Transform tmLine		= PopupShopV7Camera.Instance.m_goShopModelLine.transform;
		Transform tmReel		= PopupShopV7Camera.Instance.m_goShopModelReel.transform;
		Transform tmRod			= PopupShopV7Camera.Instance.m_goShopModelRod.transform;
		Vector3 posLureStart	= tmLure.position;
		Vector3 posLineStart	= tmLine.position;
		Vector3 posReelStart	= tmReel.position;
		Vector3 posRodStart		= tmRod.position;
		Vector3 posReelEnd		= PopupShopV7Camera.Instance.m_tmShopModelUpgradeReelCenter.position;

		// Lure and line both drop 3 units for the duration of the animation.
		const float offset		= 3.0f;
		Vector3 pos				= tmLure.position;
		pos.y -= 3;
		tmLure.position   = pos;
		
		pos		  = tmLine.position;
		pos.y	-= offset;
		tmLine.position = pos;

		timer.Reset(1.0f);
		float rate;
		Color c;
		// For 1 s the panel slides by quartic easing and the dim fades from 0.5 to 0. Meanwhile,
		// GameData.IsRod picks whether the rod or the reel is placed along the spring-eased line
		// from the reel's start to the upgrade centre.
		do
		{
			timer.Update();
			rate = timer.Ratio;
			
			pos = posSrc;
			pos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuarticEaseIn, rate, 1.0f, posSrc.y, posSrc.x + 200.0f);
			tmPanel.localPosition = pos;

			c = m_imgBlack.Color;
			c.a = (1 - rate) * 0.5f;
			m_imgBlack.Color = c;

			float r2 	= UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Spring, rate, 1.0f, 0.0f, 1);
			if(GameData.IsRod(m_data.ItemID) == true)
				tmRod.position = posReelStart + ((posReelEnd - posReelStart) * r2);
			else
				tmReel.position = posReelStart + ((posReelEnd - posReelStart) * r2);

			yield return null;
		}
		while(timer.IsLive);

		// The shop's upgrade effects are put on layer 10 and played, and both gauge images move to
		// layer 13 and reset to empty.
		foreach (ParticleSystem particle in PopupShopV7Camera.Instance.m_particleUpgrade)
		{
			particle.gameObject.layer = 10;
			particle.Play();
		}
		
		PopupShopV7Camera.Instance.m_imgUpgradeEmpty.gameObject.layer = 13;
		PopupShopV7Camera.Instance.m_imgUpgradeFull.gameObject.layer = 13;

		UnityUtil.SetResize2x2(PopupShopV7Camera.Instance.m_imgUpgradeEmpty, 1);
		UnityUtil.SetResize2x2(PopupShopV7Camera.Instance.m_imgUpgradeFull, 0);


		// 나이스 히트
		m_textDiffCurVal.LocalizedText = m_data.ItemDiffNewVal.ToString();

		yield return null;

		// 강화 게이지 차오르기
		timer.Reset(2.5f);
		// 무조건 실패 하는 구간을 위한 동일한 차오르는 퍼센트를 보여주게 하기 위한 랜덤값 준비
		float resetRandomPercent = Random.Range( 0.6f, 0.9f);
		do
		{
			timer.UpdateOrFastWhenInput();
			UnityUtil.SetResize2x2(PopupShopV7Camera.Instance.m_imgUpgradeFull, timer.Ratio * resetRandomPercent);
			yield return null;
		}
		while(timer.IsLive);

		// The detail icon's position before the shake, restored when the shake ends.
		Vector3 icon_position = PopupShopV7Camera.Instance.m_detail.m_imgIcon.transform.position;
		Vector3 first_position = icon_position;
		Vector3 last_position = icon_position;
	
		// 이전 강화 등급 보여주기
		yield return null;

		// The count text shows the current, unchanged upgrade count.
		UnityUtil.SetLayerRecursively(m_textUpgradeCount, 13);

		m_textUpgradeCount.Text = string.Format("+{0}", m_data.ItemUpgradeCount);
		m_goIcon.layer = 13;

		// 아이콘 흔들리기
		float start = Time.realtimeSinceStartup;
		float first_posX = first_position.x;
		PopupShopV7Camera.Instance.m_shake_move_obj.SetToggleState(0);

		do
		{
			float delta = Time.realtimeSinceStartup - start;
			delta = rate = delta / 1f;
			Vector3 pos_shake = PopupShopV7Camera.Instance.m_shake_move_obj.transform.position;
			pos = PopupShopV7Camera.Instance.m_detail.m_imgIcon.transform.position;
			pos.x = pos_shake.x;
			pos.y = pos_shake.y;
			PopupShopV7Camera.Instance.m_detail.m_imgIcon.transform.position = pos;
			yield return null;
		}
		while(rate < 1);
		PopupShopV7Camera.Instance.m_detail.m_imgIcon.transform.position = last_position;

		//무조건 실패 하므로 이전정보를 보여줌
		ReInitUI(true, false);
		
		// The white flash stops at rate 0.7 here, so it reaches about 0.7 alpha in roughly 0.14 s,
		// where the success path goes to full alpha.
		Color c2 = m_imgWhite.Color;
		c2.a = 0;
		m_imgWhite.Color = c2;
   		m_imgWhite.gameObject.layer = 13;
		start = Time.realtimeSinceStartup;
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			rate = delta / timeFadeIn;
			c2.a = rate;
			m_imgWhite.Color = c2;
			yield return null;
		}
		while(rate < 0.7f);

		
		// 패널, 버튼 가시화
		m_imgBlack.Color = new Color(1, 1, 1, 0.5f);
		tmPanel.localPosition = posSrc;
		// 아이콘의 사이즈 변경.
		m_imgIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// The glow goes to layer 14 here, where the success path uses 13.
		UnityUtil.SetLayerRecursively(m_tmGlow, 14);
		UnityUtil.SetLayerRecursively(m_imgGlow, 14);
		UnityUtil.SetLayerRecursively(m_textTip, 13);

		// Names switch to the after-name and move to m_tmFailItemNamePos, without the two-line
		// resize used on success.
		foreach (SpriteText text in m_textNameArr)
		{
			text.LocalizedText = m_data.ItemNameAfter;
			text.transform.position = m_tmFailItemNamePos.position;
		}

		// Partical 제거
		foreach(ParticleSystem p in PopupShopV7Camera.Instance.m_particleUpgrade)
		{
			p.Stop();
		}

		PopupShopV7Camera.Instance.m_imgUpgradeEmpty.gameObject.layer = 14;
		PopupShopV7Camera.Instance.m_imgUpgradeFull.gameObject.layer = 14;

		// 변경 정보 표시 - 무조건 실패
		string arrow = Localization.Get("#S7_->");
		string s = string.Empty;

		List<RodOptionValue> list = GameData.ParsingRodOption(m_data.RodOption);
		foreach(RodOptionValue rv in list)
		{
			if(s.Length > 0) s += "\n";
			string name 	= GameData.LocalizationRodOptionName(rv);
			string old_val 	= GameData.LocalizationRodOptionValue(rv);
			s += string.Format("[#69B5FF]{0}: {1} ", name, old_val);
		}
		m_textTip.LocalizedText = s;
		c = m_textTip.Color;
		c.a = 0;
		m_textTip.Color = c;

		// Models go back to their saved positions before func, so the callback sees the original
		// layout.
		tmReel.position = posReelStart;
		tmLure.position = posLureStart;
		tmLine.position = posLineStart;
		tmRod.position	= posRodStart;

		func();

		// The flash then fades from alpha 1 to 0 over 1 s, whatever alpha it reached, before the
		// flash and particles return to layer 14.
		c = m_imgWhite.Color;
		timer = new TimeHolder(1.0f);
		do
		{
			timer.Update();
			rate = timer.Ratio;
			c.a = 1 - rate;
			m_imgWhite.Color = c;
			yield return null;
		}
		while(timer.IsLive);
   		m_imgWhite.gameObject.layer = 14;
		foreach (ParticleSystem particle in PopupShopV7Camera.Instance.m_particleUpgrade)
		{
			particle.gameObject.layer = 14;
		}
		StartCoroutine(DiffAfterFail());


		// After a 0.3 s pause, every SpriteText and SpriteRoot under the OK button fades from 0 to
		// 1 over 0.3 s on layer 13. The button then moves to layer 8.
		timer.Reset(0.3f);
		do
		{
			timer.Update();
			yield return null;
		}
		while(timer.IsLive);

		SpriteText[] listText = m_btnOK.GetComponentsInChildren<SpriteText>();
		SpriteRoot[] listImg = m_btnOK.GetComponentsInChildren<SpriteRoot>();
		UnityUtil.SetLayerRecursively(m_btnOK, 13);
		timer.Reset(0.3f);
		do
		{
			timer.Update();
			rate = timer.Ratio;
			foreach (SpriteText text in listText)
			{
				c = text.Color;
				c.a = rate;
				text.Color = c;
			}
			foreach (SpriteRoot img in listImg)
			{
				c = img.Color;
				c.a = rate;
				img.Color = c;
			}
			yield return null;
		}
		while(timer.IsLive);
		UnityUtil.SetLayerRecursively(m_btnOK, 8);

		// Releasing the flag here lets Hide run again, for example from OK or close.
		UIManager.instance.UnlockInput();
		m_bNowProgress = false;
	}

	/// <summary>
	/// Success presentation, sharing its opening with PlayAfterFail. It fills the gauge fully,
	/// flashes to full white and shows the new name. For cash it rebuilds the option tip with new
	/// values, then adds the icon bounce, fireworks, quest check and top-bar upgrade label.
	/// </summary>
	IEnumerator PlayAfter(DelegatePlay func)
	{
		m_bNowProgress = true;
		//모든 하단 버튼 레이어 비활성화
		UIManager.instance.LockInput();
		UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_en, 14);
		UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_ko, 14);

		UnityUtil.SetLayerRecursively(m_btnGoldBuy, 	14);
		UnityUtil.SetLayerRecursively(m_btnCashBuy, 	14);
		UnityUtil.SetLayerRecursively(m_btnClose, 		14);
		UnityUtil.SetLayerRecursively(m_textGoldBuy, 	14);
		UnityUtil.SetLayerRecursively(m_textCashBuy, 	14);

		TimeHolder timer = new TimeHolder(1.0f);
		yield return null;

		Transform tmPanel 		= m_panel.transform;

		Vector3 posSrc			= tmPanel.localPosition;
		Transform tmLure		= PopupShopV7Camera.Instance.m_goShopModelLure.transform;
		Transform tmLine		= PopupShopV7Camera.Instance.m_goShopModelLine.transform;
		Transform tmReel		= PopupShopV7Camera.Instance.m_goShopModelReel.transform;
		Transform tmRod			= PopupShopV7Camera.Instance.m_goShopModelRod.transform;
		Vector3 posLureStart	= tmLure.position;
		Vector3 posLineStart	= tmLine.position;
		Vector3 posReelStart	= tmReel.position;
		Vector3 posRodStart		= tmRod.position;
		Vector3 posReelEnd 		= PopupShopV7Camera.Instance.m_tmShopModelUpgradeReelCenter.position;

		const float offset		= 3.0f;
		Vector3 pos				= tmLure.position;
		pos.y -= 3;
		tmLure.position   = pos;
		
		pos		  = tmLine.position;
		pos.y	-= offset;
		tmLine.position = pos;

		timer.Reset(1.0f);
		float rate;
		Color c;
		do
		{
			timer.Update();
			rate = timer.Ratio;
			
			pos = posSrc;
			pos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuarticEaseIn, rate, 1.0f, posSrc.y, posSrc.x + 200.0f);
			tmPanel.localPosition = pos;

			c = m_imgBlack.Color;
			c.a = (1 - rate) * 0.5f;
			m_imgBlack.Color = c;

			float r2 	= UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Spring, rate, 1.0f, 0.0f, 1);
			if(GameData.IsRod(m_data.ItemID) == true)
				tmRod.position = posReelStart + ((posReelEnd - posReelStart) * r2);
			else
				tmReel.position = posReelStart + ((posReelEnd - posReelStart) * r2);

			yield return null;
		}
		while(timer.IsLive);
		
		foreach (ParticleSystem particle in PopupShopV7Camera.Instance.m_particleUpgrade)
		{
			particle.gameObject.layer = 10;
			particle.Play();
		}
		
		PopupShopV7Camera.Instance.m_imgUpgradeEmpty.gameObject.layer = 13;
		PopupShopV7Camera.Instance.m_imgUpgradeFull.gameObject.layer = 13;

		UnityUtil.SetResize2x2(PopupShopV7Camera.Instance.m_imgUpgradeEmpty, 1);
		UnityUtil.SetResize2x2(PopupShopV7Camera.Instance.m_imgUpgradeFull, 0);


		//나이스 히트
		m_textDiffCurVal.LocalizedText = m_data.ItemDiffNewVal.ToString();

		yield return null;

		// 강화 게이지 차오르기
		timer.Reset(2.5f);
		// The gauge fills from 0 to 1 over 2.5 s.
		do
		{
			timer.UpdateOrFastWhenInput();
			UnityUtil.SetResize2x2(PopupShopV7Camera.Instance.m_imgUpgradeFull, timer.Ratio);
			yield return null;
		}
		while(timer.IsLive);


		// Switches to the result layout with the success line.
		ReInitUI(true, true);



		Color c2 = m_imgWhite.Color;
		c2.a = 0;
		m_imgWhite.Color = c2;
   		m_imgWhite.gameObject.layer = 13;
		float start = Time.realtimeSinceStartup;
		// Flash alpha rises to 1 over timeFadeIn (0.2 s) of real time.
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			rate = delta / timeFadeIn;
			c2.a = rate;
			m_imgWhite.Color = c2;
			yield return null;
		}
		while(rate < 1);

		
		// 패널, 버튼 가시화
		m_imgBlack.Color = new Color(1, 1, 1, 0.5f);
		tmPanel.localPosition = posSrc;
		// 아이콘의 사이즈 변경.
		m_imgIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		UnityUtil.SetLayerRecursively(m_tmGlow, 13);
		UnityUtil.SetLayerRecursively(m_imgGlow, 13);

		UnityUtil.SetLayerRecursively(m_textTip, 13);
		// Both name texts take the after-name and are resized to two lines as in Start.
		foreach (SpriteText text in m_textNameArr)
			text.LocalizedText = m_data.ItemNameAfter;
		Localization.ResizeToCustomLineLocalizedText(m_textNameArr[0], m_data.ItemNameAfter, 2);
		Localization.ResizeToCustomLineLocalizedText(m_textNameArr[1], m_data.ItemNameAfter, 2);

		// Partical 제거
		foreach(ParticleSystem p in PopupShopV7Camera.Instance.m_particleUpgrade)
		{
			p.Stop();
		}

		PopupShopV7Camera.Instance.m_imgUpgradeEmpty.gameObject.layer = 14;
		PopupShopV7Camera.Instance.m_imgUpgradeFull.gameObject.layer = 14;

		// Only the cash path lists old and new option values. Each parsed option's upgrade is
		// raised by one between formatting the two values, so an option at upgrade 2 shows its
		// value at 2, then at 3.
		if(m_play_gold == false)
		{
			string arrow = Localization.Get("#S7_->");
			string s = string.Empty;

			List<RodOptionValue> list = GameData.ParsingRodOption(m_data.RodOption);
			foreach(RodOptionValue rv in list)
			{
				if(s.Length > 0) s += "\n";

				string name 	= GameData.LocalizationRodOptionName(rv);
				string old_val 	= GameData.LocalizationRodOptionValue(rv);
				rv.upgrade += 1;
				string new_val	= GameData.LocalizationRodOptionValue(rv);
				s += string.Format("[#69B5FF]{0}: {1} {2} [#2BFFA67]{3}", name, old_val, arrow, new_val);
			}
			m_textTip.LocalizedText = s;
			c = m_textTip.Color;
			c.a = 0;
			m_textTip.Color = c;
		}

		tmReel.position = posReelStart;
		tmLure.position = posLureStart;
		tmLine.position = posLineStart;
		tmRod.position	= posRodStart;

		func();

		// 강화 외피의 흔들거림
		StartCoroutine(IconSpringAfter());
		m_goIcon.layer = 14;

		c = m_imgWhite.Color;
		timer = new TimeHolder(1.0f);
		do
		{
			timer.Update();
			rate = timer.Ratio;
			c.a = 1 - rate;
			m_imgWhite.Color = c;
			yield return null;
		}
		while(timer.IsLive);
   		m_imgWhite.gameObject.layer = 14;
		foreach (ParticleSystem particle in PopupShopV7Camera.Instance.m_particleUpgrade)
		{
			particle.gameObject.layer = 14;
		}
		// Fireworks and the value slide run alongside the remaining steps of this coroutine.
		StartCoroutine(ParticleAfter());
		StartCoroutine(DiffAfter());
		
		// 퀘스트 접수 하고 팝업 표시.
		if(!UnityScene.IsInGame) UserInfo.CheckQuestCompleteAndShow();

		timer.Reset(0.3f);
		do
		{
			timer.Update();
			yield return null;
		}
		while(timer.IsLive);

		//모든 하단 버튼 레이어 활성화
		SpriteText[] listText = m_btnOK.GetComponentsInChildren<SpriteText>();
		SpriteRoot[] listImg = m_btnOK.GetComponentsInChildren<SpriteRoot>();
		UnityUtil.SetLayerRecursively(m_btnOK, 13);
		timer.Reset(0.3f);
		do
		{
			timer.Update();
			rate = timer.Ratio;
			foreach (SpriteText text in listText)
			{
				c = text.Color;
				c.a = rate;
				text.Color = c;
			}
			foreach (SpriteRoot img in listImg)
			{
				c = img.Color;
				c.a = rate;
				img.Color = c;
			}
			yield return null;
		}
		while(timer.IsLive);
		UnityUtil.SetLayerRecursively(m_btnOK, 8);

		UIManager.instance.UnlockInput();
		m_bNowProgress = false;

		
		// After input is unlocked, the shop's top rod or reel label is refreshed from the
		// inventory item matching the detail view's UID.
		FishingItem item = UserInfo.Instance.GetItem(PopupShopV7Camera.Instance.m_detail.m_data.m_nItemUID);
		if(GameData.IsRod(PopupShopV7Camera.Instance.m_detail.m_data.m_strItemID) == true)
			PopupShopV7Camera.Instance.m_strTopRodUpgrade.Text = string.Format("+{0}", item.m_iUpgrade);
		else if(GameData.IsReel(PopupShopV7Camera.Instance.m_detail.m_data.m_strItemID) == true)
			PopupShopV7Camera.Instance.m_strTopReelUpgrade.Text = string.Format("+{0}", item.m_iUpgrade);

	}

	/// <summary>
	/// Waits a frame, shows the count minus one, then for 0.3 s of real time offsets the detail
	/// icon's x from its position at that moment. The offset is an elastic-eased value between -5
	/// and 5, driven by 1 - rate.
	/// </summary>
	IEnumerator IconQuakeAfter()
	{
		Vector3 icon_position = Vector3.zero;

		yield return null;
		Vector3 first_position = PopupShopV7Camera.Instance.m_detail.m_imgIcon.transform.position;

		UnityUtil.SetLayerRecursively(m_textUpgradeCount, 13);

		m_textUpgradeCount.Text = string.Format("+{0}", m_data.ItemUpgradeCount - 1);
		m_goIcon.layer = 13;

		float start = Time.realtimeSinceStartup;
		float rate;
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			delta = rate = delta / 0.3f;
			float sc = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ElasticEaseOut, 1 - rate, 1, -5, 5);

			icon_position.x = sc;

			PopupShopV7Camera.Instance.m_detail.m_imgIcon.transform.position = first_position + icon_position;
			yield return null;
		}
		while(rate < 1);
	}

	/// <summary>
	/// Waits a frame, shows the count plus one, then for 0.3 s sets the icon's X/Y scale from
	/// bounce easing between 1 and 4, driven by 1 - rate.
	/// </summary>
	IEnumerator IconSpringAfter()
	{
		yield return null;

		UnityUtil.SetLayerRecursively(m_textUpgradeCount, 13);

		m_textUpgradeCount.Text = string.Format("+{0}", m_data.ItemUpgradeCount + 1);
		m_goIcon.layer = 13;

		float start = Time.realtimeSinceStartup;
		float rate;
		do
		{
			float delta = Time.realtimeSinceStartup - start;
			delta = rate = delta / 0.3f;
			float sc = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BounceEaseOut, 1 - rate, 1, 1, 4);
			Vector3 scale = m_imgIcon.transform.localScale;
			scale.x = sc;
			scale.y = sc;
			m_imgIcon.transform.localScale = scale;
			yield return null;
		}
		while(rate < 1);
	}

	/// <summary>
	/// Fires every effect in m_particles once, in random order without repeats, with a firework
	/// sound each time. It waits a random 0.3–0.7 s between bursts. With three effects the order
	/// might be 2, 0, 1; an empty array plays nothing.
	/// </summary>
	IEnumerator ParticleAfter()
	{
		yield return null;
		List<int> list = new List<int>();
		for(int i = 0 ; i < m_particles.Length ; ++i)
			list.Add(i);
		TimeHolder timer = new TimeHolder(0.3f);
		while(list.Count > 0)
		{
			int rand = list[Random.Range(0, list.Count)];
			list.Remove(rand);
			ParticleSystem particle = m_particles[rand];
			particle.Play();
			InGameProc.SafePlayEffectSound(INGAME_EFFECT_SOUND.Firework);
			// Checked after each burst, so at most one more effect plays once hiding has begun.
			if(m_hide)
				yield break;
			timer.Reset(Random.Range(0.3f, 0.7f));
			do
			{
				timer.Update();
				yield return null;
			}
			while(timer.IsLive);
		}
	}


	/// <summary>
	/// Lays out the popup for one of two states. With b_UpgradeEnd false it builds the pre-upgrade
	/// view with option previews and the remaining count. With true it builds the result view,
	/// using b_UpgradeResult to choose the success or fail line.
	/// </summary>
	void ReInitUI(bool b_UpgradeEnd, bool b_UpgradeResult)
	{
		if(b_UpgradeEnd == false)
		{
			// The title matching LANGUAGE_OPTION.KO goes to layer 13 and the other title to 14.
			if (OptionInfo.eLanguage == LANGUAGE_OPTION.KO)
			{
				UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_en, 14);
				UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_ko, 13);
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_en, 13);
				UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_ko, 14);
			}

			UnityUtil.SetLayerRecursively(m_remainUpgradeTip, 13);
			UnityUtil.SetLayerRecursively(m_textNormalTip	, 13);
			UnityUtil.SetLayerRecursively(m_imgBgLuxuryTipGlow	, 13);
			UnityUtil.SetLayerRecursively(m_imgRibbon			, 13);
			UnityUtil.SetLayerRecursively(m_textLuxuryTip		, 13);
			UnityUtil.SetLayerRecursively(m_textUpgradeResult	, 14);

			// 차이점 표현 폭 조정.
			Vector3 pos;
			// Moves the name left and the value right by half of the old value's width plus 7.
			// With an old value 20 wide, each moves 13.5 from where Start placed it.
			const float spanWidth = 7;
			float old = m_textDiffOldVal.TotalWidth + spanWidth;
			float name_x = m_textDiffName.transform.localPosition.x;
			float val_x = m_textDiffCurVal.transform.localPosition.x;
			pos = m_textDiffName.transform.localPosition;
			pos.x = name_x - old / 2;
			m_textDiffName.transform.localPosition = pos;
			pos = m_textDiffCurVal.transform.localPosition;
			pos.x = val_x + old / 2;
			m_textDiffCurVal.transform.localPosition = pos;
			string arrow = Localization.Get("#S7_->");
			// The header is followed by an extra line break before the first option, because s is
			// already non-empty when the loop adds its separator.
			string s = Localization.Get("#ShopUpgradeLuxuryTip") + "\n";

			List<RodOptionValue> list = GameData.ParsingRodOption(m_data.RodOption);
			foreach(RodOptionValue rv in list)
			{
				if(s.Length > 0) s += "\n";
				string name 	= GameData.LocalizationRodOptionName(rv);
				string old_val 	= GameData.LocalizationRodOptionValue(rv);
				// The parsed option's upgrade is raised by one so the same option formats as its
				// next-level value.
				rv.upgrade += 1;
				string new_val = GameData.LocalizationRodOptionValue(rv);
				s += string.Format("[#69B5FF]{0}: {1} {2} [#2BFFA67]{3}", name, old_val, arrow, new_val);
			}
			m_textTip.LocalizedText = s;
			pos = m_textTip.transform.localPosition;
			pos.y = -48;
			m_textTip.transform.localPosition = pos;

			// Same height rule as Start, but the bottom group sits 5 units lower.
			float height = 95 + m_textTip.Size.y;
			m_imgBG.height = height;
			m_imgBG.SetCustomMeshResize3x3();
			pos = m_tmBottom.transform.localPosition;
			pos.y = m_imgBG.transform.localPosition.y - m_imgBG.height - 5f;
			m_tmBottom.transform.localPosition = pos;

			// These three fields are checked for null and left alone when not assigned.
			if (m_imgBgLuxuryTipGlow != null)
				m_imgBgLuxuryTipGlow.height = m_textTip.Size.y + 15f ;
			if (m_textNormalTip != null)
				m_textNormalTip.LocalizedText = Localization.Get("#ShopUpgradeNormalTip");
			if (m_remainUpgradeTip != null){
				string s1 = Localization.Get("#ShopUpgradeRemain");
				// Remaining upgrades are the maximum grade minus the current count; a maximum of
				// 10 and a count of 3 show 7.
				m_remainUpgradeTip.LocalizedText = s1 +  " : " + string.Format("{0}", GameData.GetMaxUpgradeGrade() - m_data.ItemUpgradeCount);
			}
		}
		else
		{
			// The new value is made transparent and the titles and tips move to layer 14, while
			// the result line moves to layer 13.
			Color c = new Color(0, 1, 0.64f, 0);
			m_textDiffCurVal.Color = c;
			UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_en, 		14);
			UnityUtil.SetLayerRecursively(m_tmLuxuryTitle_ko, 		14);
			
			UnityUtil.SetLayerRecursively(m_textNormalTip		, 14);
			UnityUtil.SetLayerRecursively(m_imgBgLuxuryTipGlow	, 14);
			UnityUtil.SetLayerRecursively(m_imgRibbon			, 14);
			UnityUtil.SetLayerRecursively(m_textLuxuryTip		, 14);
			
			UnityUtil.SetLayerRecursively(m_textUpgradeResult	, 13);

			// 차이점 표현 폭 조정.
			Vector3 pos;
			const float spanWidth = 7;
			float old = m_textDiffOldVal.TotalWidth + spanWidth;
			float name_x = m_textDiffName.transform.localPosition.x;
			float val_x = m_textDiffCurVal.transform.localPosition.x;
			// Only the value shifts left by half the old width. DiffAfter or DiffAfterFail later
			// slides it right by the same amount, so it ends where it was before this call.
			pos = m_textDiffCurVal.transform.localPosition;
			pos.x = val_x - old / 2;
			m_textDiffCurVal.transform.localPosition = pos;

			pos = m_textTip.transform.localPosition;
			pos.y = -35;
			m_textTip.transform.localPosition = pos;

			// The result layout puts the tip higher and uses a 65-unit base height instead of 95.
			float height = 65 + m_textTip.Size.y;
			m_imgBG.height = height;
			m_imgBG.SetCustomMeshResize3x3();
			pos = m_tmBottom.transform.localPosition;
			pos.y = m_imgBG.transform.localPosition.y - m_imgBG.height;
			m_tmBottom.transform.localPosition = pos;
			
			if (m_remainUpgradeTip != null){
				string s2 = Localization.Get("#ShopUpgradeRemain");
				// Counts the upgrade in progress: a maximum of 10 and a count of 3 show 6.
				m_remainUpgradeTip.Text = s2 + " : " + string.Format("{0}", GameData.GetMaxUpgradeGrade() - (m_data.ItemUpgradeCount + 1) );
			}

			if(m_textUpgradeResult != null)
			{   //강화성공/실패 텍스 텍스트 변경.
				if(b_UpgradeResult)
					m_textUpgradeResult.LocalizedText = Localization.Get("#ShopUpgradeSuccessLine");
				else
				{
					// Failure uses a red-tagged line and the fail title, and moves the
					// remaining-count text to layer 14.
					m_textUpgradeResult.LocalizedText = "[#C24A2C]" + Localization.Get("#ShopUpgradeFailLine");
					m_textTitle.LocalizedText = "#ShopUpgradeFailTitle";
					UnityUtil.SetLayerRecursively(m_remainUpgradeTip, 14);

					string arrow = Localization.Get("#S7_->");
					string s = string.Empty;
					
					List<RodOptionValue> list = GameData.ParsingRodOption(m_data.RodOption);
					foreach(RodOptionValue rv in list)
					{
						if(s.Length > 0) s += "\n";
						string name 	= GameData.LocalizationRodOptionName(rv);
						string old_val 	= GameData.LocalizationRodOptionValue(rv);
						rv.upgrade += 1;
						string new_val	= GameData.LocalizationRodOptionValue(rv);
						s += string.Format("[#69B5FF]{0}: {1} {2} [#c24a2c]{3}", name, old_val, arrow, new_val);
					}
				}
			}

			// The tip goes transparent so the diff coroutines can fade it in.
			c = m_textTip.Color;
			c.a = 0;
			m_textTip.Color = c;
		}
	}
	/// <summary>
	/// After one frame, fades the new value in a red tint over 0.5 s while sliding it right by half
	/// the old width plus 7. If the tip has content, it then grows the background over 0.5 s with
	/// the bottom group attached and fades the tip in over 0.3 s.
	/// </summary>
	IEnumerator DiffAfterFail()
	{
		yield return null;

		const float spanWidth = 7;
		float old = m_textDiffOldVal.TotalWidth + spanWidth;
		float name_x = m_textDiffName.transform.localPosition.x;
		float val_x = m_textDiffCurVal.transform.localPosition.x;

		Color c = new Color(1.0f, 0.1f, 0, 0);
		m_textDiffCurVal.Color = c;
		TimeHolder timer = new TimeHolder(0.5f);
		float rate;
		do
		{
			timer.Update();
			rate = timer.Ratio;
			Vector3 pos = m_textDiffCurVal.transform.localPosition;
			pos.x = val_x + rate * old / 2;
			m_textDiffCurVal.transform.localPosition = pos;
			c.a = rate;
			m_textDiffCurVal.Color = c;
			
			yield return null;
		}
		while(timer.IsLive);
		
		// A tip with height of 1 or less, as when no rod options were parsed, skips the grow and
		// fade.
		if(m_textTip.Size.y > 1)
		{
			float bg_height 	= m_imgBG.height;
			float bg_height_2	= sppedGlow + m_textTip.Size.y;
			timer.Reset(0.5f);
			do
			{
				timer.Update();
				rate = timer.Ratio;
				m_imgBG.height = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuarticEaseIn, rate, 1, bg_height, bg_height_2);
				m_imgBG.SetCustomMeshResize3x3();
				Vector3 pos = m_tmBottom.transform.localPosition;
				pos.y = m_imgBG.transform.localPosition.y - m_imgBG.height;
				m_tmBottom.transform.localPosition = pos;

				yield return null;
			}
			while(timer.IsLive);
			
			timer.Reset(0.3f);
			do
			{
				timer.Update();
				rate = timer.Ratio;
				c = m_textTip.Color;
				c.a = rate;
				m_textTip.Color = c;
				yield return null;
			}
			while(timer.IsLive);
		}

		yield return null;
	}
	/// <summary>
	/// Same as DiffAfterFail but with a green tint. The background growth and tip fade happen only
	/// on the cash path, matching where PlayAfter rebuilt the tip.
	/// </summary>
	IEnumerator DiffAfter()
	{
		yield return null;
		
		const float spanWidth = 7;
		float old = m_textDiffOldVal.TotalWidth + spanWidth;
		float name_x = m_textDiffName.transform.localPosition.x;
		float val_x = m_textDiffCurVal.transform.localPosition.x;
		
		Color c = new Color(0, 1, 0.64f, 0);
		m_textDiffCurVal.Color = c;
		TimeHolder timer = new TimeHolder(0.5f);
		float rate;
		do
		{
			timer.Update();
			rate = timer.Ratio;
			Vector3 pos = m_textDiffCurVal.transform.localPosition;
			pos.x = val_x + rate * old / 2;
			m_textDiffCurVal.transform.localPosition = pos;
			c.a = rate;
			m_textDiffCurVal.Color = c;
			
			yield return null;
		}
		while(timer.IsLive);
		
		if(m_play_gold == false)
		{
			float bg_height 	= m_imgBG.height;
			float bg_height_2	= sppedGlow + m_textTip.Size.y;
			timer.Reset(0.5f);
			do
			{
				timer.Update();
				rate = timer.Ratio;
				m_imgBG.height = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuarticEaseIn, rate, 1, bg_height, bg_height_2);
				m_imgBG.SetCustomMeshResize3x3();
				Vector3 pos = m_tmBottom.transform.localPosition;
				pos.y = m_imgBG.transform.localPosition.y - m_imgBG.height;
				m_tmBottom.transform.localPosition = pos;

				yield return null;
			}
			while(timer.IsLive);
			
			timer.Reset(0.3f);
			do
			{
				timer.Update();
				rate = timer.Ratio;
				c = m_textTip.Color;
				c.a = rate;
				m_textTip.Color = c;
				yield return null;
			}
			while(timer.IsLive);
		}
	}

	/// <summary>
	/// Loads and instantiates the popup prefab and returns its component with m_show set. It
	/// returns null if the prefab is missing or lacks the component, destroying the instance in the
	/// latter case.
	/// </summary>
	public static PopupUpgradeCamera Show()
	{
		const string BUILDPATH = "UI/PopupPanel/PopupUpgradeCameraV2";

		Object res = Resources.Load(BUILDPATH);
		if (null == res)
		{
			if (D.L)
				Debug.LogError("Resources.Load(PopupUpgradeCamera) fail");
			return null;
		}
		GameObject go = Instantiate(res) as GameObject;
		PopupUpgradeCamera popup = go.GetComponent<PopupUpgradeCamera>();
		if (null == popup)
		{
			if (D.L)
				Debug.LogError("Resources.Load(PopupUpgradeCamera) -> GetComponent<PopupUpgradeCamera>() fail");
			Destroy(go);
			return null;
		}

		popup.m_show = true;
		return popup;		
	}
}
