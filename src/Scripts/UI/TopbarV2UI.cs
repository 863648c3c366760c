/*
 * Runs the top bar HUD: it shows level, XP bar, energy, gold and cash, tweens them to new values,
 * slides its panels in and out, and opens shop popups from its buttons. Awake registers the static
 * Instance and builds the TimeAnimation objects. Start parents the bar under the UI camera, lays
 * out both corners and fills in values from UserInfo.Data. Update ticks the animations and checks
 * the energy countdown once a second. Set* methods read the number now on screen as the start
 * value and tween to the stored value over one second.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lets callers get the bar as a Component; TopbarV2UI returns itself.
/// </summary>
public interface ITopbar
{
	UnityEngine.Component GetComponent();
}

public delegate void DelegateTopbarV2Pause();

public class TopbarV2UI : MonoBehaviour, ITopbar
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. PosEffectXP, IsShow and similar static getters read
	/// it with no null check, so they need a live bar.
	/// </summary>
	public static TopbarV2UI	Instance;
	
	public static bool			ShowPauseIcon;
	
	public SpriteText			m_textLevel;
	public SpriteText			m_textLevelPercent;
	public SpriteRoot			m_imgExpbarBG;
	public SpriteRoot			m_imgExpbarFG;
	public SpriteText			m_textEnergy;
	/// <summary>
	/// Every label in this array gets the same countdown string.
	/// </summary>
	public SpriteText[]			m_textEnergyLeftTime;
	public SpriteText			m_textGold;
	/// <summary>
	/// Holds the same gold text and is used only to test whether the value fits on one line before
	/// gold goes back to character size 5.
	/// </summary>
	public SpriteText			m_textGoldDummy;
	public SpriteText			m_textCash;

	public PackedSprite			m_imgEnergy;
	public PackedSprite			m_imgGold;
	public PackedSprite			m_imgCash;

	public Transform			m_tmEffectEnergy;
	public Transform			m_tmEffectXP;
	public Transform			m_tmEffectGold;
	public Transform			m_tmEffectCash;

	public Transform			m_tmLeftTop;
	public Transform			m_tmRightTop;
	public Transform			m_tmRightTopTension;

	public UIButton				m_btnPause;
	public UIButton				m_btnBack;
	public UIButton				m_btnBuyEnergy;
	public UIButton				m_btnBuyGold;
	public UIButton				m_btnBuyCash;

	private Transform			m_tm;
	private Transform			m_tmEnergy;
	private Transform			m_tmGold;
	private Transform			m_tmCash;

	private Camera				m_cam;
	/// <summary>
	/// Highest level for which the level-up popup was opened. It starts at 0, so the first level-up
	/// always opens it.
	/// </summary>
	private int					m_iLastLevel = 0;

	/// <summary>
	/// Set in Start: m_yShow is 6 below the camera's top edge, and m_yHide is 20 higher, which is
	/// above that edge.
	/// </summary>
	private float				m_yShow;
	private float				m_yHide;
	private TimeAnimation		m_aniPanelEnergy;
	private TimeAnimation		m_aniPanelGold;
	private TimeAnimation		m_aniPanelCash;
	private TimeAnimation		m_aniRightTop;
	private TimeAnimation		m_aniRightTopTension;

	private GameObject			m_objQuestMark = null;

	/// <summary>
	/// Last state seen by AniEnergyText; the energy text is rewritten only when the state differs
	/// or is Change.
	/// </summary>
	private UserInfo.EnergyState
								m_eOldEnergyState = 0;
	private float				m_fLastEnergyTime;

	/// <summary>
	/// An empty delegate by default, so OnPause can call it before anyone sets one.
	/// </summary>
	private DelegateTopbarV2Pause
				m_delegatePause = delegate(){};

	/// <summary>
	/// Write-only; when no bar exists, the value is dropped and an error is logged.
	/// </summary>
	public static DelegateTopbarV2Pause DelegatePause
	{
		set
		{
			if (Instance == null)
			{
				if (D.L) Debug.LogError("TopbarV2UI.DelegatePause: Instance == null");
				return;
			}
			Instance.m_delegatePause = value;
		}
	}

	public Component GetComponent()
	{
		return this;
	}

	/// <summary>
	/// The screen-position getters use m_cam, which is assigned in Start, so they need Start to
	/// have run; each one nudges x slightly before projecting.
	/// </summary>
	public Vector3 GetGoldScreenPos()
	{
		Vector3 pos = m_imgGold.transform.position;
		pos.x += 5f;
		pos = m_cam.WorldToScreenPoint(pos);
		return pos;
	}

	public Vector3 GetCashScreenPos()
	{
		Vector3 pos = m_imgCash.transform.position;
		pos.x += 2f;
		pos = m_cam.WorldToScreenPoint(pos);
		return pos;
	}

	/// <summary>
	/// Aims at the level text's top-left corner: half its width to the left, half its height up.
	/// </summary>
	public Vector3 GetXpScreenPos()
	{
		Vector3 pos = m_textLevel.transform.position;
		pos.x -= m_textLevel.Size.x / 2f;
		pos.y += m_textLevel.Size.y / 2f;
		pos = m_cam.WorldToScreenPoint(pos);
		return pos;
	}

	public Vector3 GetEnergyScreenPos()
	{
		Vector3 pos = m_imgEnergy.transform.position;
		pos.x += 4f;
		pos = m_cam.WorldToScreenPoint(pos);
		return pos;
	}

	/// <summary>
	/// Writes the totals at once with group separators, e.g. 1234567 becomes "1,234,567". Gold text
	/// that wraps is shrunk to one line. Otherwise, if gold is not at size 5 and the dummy fits on
	/// one line, size 5 is restored.
	/// </summary>
	public void SetShow()		// set value
	{
		m_textGold.Text			= string.Format("{0:n0}", UserInfo.Data.m_iGold);
		m_textGoldDummy.Text	= string.Format("{0:n0}", UserInfo.Data.m_iGold);
		m_textCash.Text			= string.Format("{0:n0}", UserInfo.Data.m_iCash);

		if (m_textGold.GetDisplayLineCount() > 1)
		{
			Localization.ResizeToSinglelineText(m_textGold, m_textGold.Text);
		}
		else if (m_textGold.characterSize != 5f && m_textGoldDummy.GetDisplayLineCount() == 1)
		{
			m_textGold.SetCharacterSize(5f);
		}
	}

	public void SetGold()		// start coroutine
	{
		// Starts from the shown text so the tween continues from what the player sees: "12,300"
		// parses to 12300.
		string strReplace = m_textGold.Text.Replace( ",", string.Empty );
		int start = int.Parse( strReplace, System.Globalization.NumberStyles.AllowThousands );
		StartCoroutine(SetGoldAfter(start, UserInfo.Data.m_iGold));
	}

	public void SetCash()		// start coroutine
	{
		string strReplace = m_textCash.Text.Replace( ",", string.Empty );
		int start = int.Parse( strReplace, System.Globalization.NumberStyles.AllowThousands );
		StartCoroutine(SetCashAfter(start, UserInfo.Data.m_iCash));
	}

	IEnumerator SetGoldAfter(int start, int end)	// coroutine
	{
		SpriteText text = m_textGold;
		TimeHolder timer = new TimeHolder(1f);
		do
		{
			timer.Update();

			// Linear over one second: with start 100, end 300 and ratio 0.5, the label shows 200.
			int cur = (int)UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, timer.Ratio, 1f, start, end);
			text.Text = string.Format("{0:n0}", cur);

			yield return null;
		}
		while (timer.IsLive);

		// Same fit check as SetShow, but here the dummy is refreshed only when gold fits on one
		// line.
		if (m_textGold.GetDisplayLineCount() > 1)
		{
			Localization.ResizeToSinglelineText(m_textGold, m_textGold.Text);
		}
		else
		{
			m_textGoldDummy.Text = m_textGold.Text;
			if (m_textGold.characterSize != 5f && m_textGoldDummy.GetDisplayLineCount() == 1)
			{
				m_textGold.SetCharacterSize(5f);
			}
		}
	}

	IEnumerator SetCashAfter(int start, int end)	// coroutine
	{
		SpriteText text = m_textCash;
		TimeHolder timer = new TimeHolder(1f);
		do
		{
			timer.Update();
			
			int cur = (int)UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, timer.Ratio, 1f, start, end);
			text.Text = string.Format("{0:n0}", cur);

			yield return null;
		}
		while (timer.IsLive);
	}

	public void SetExp()	// start coroutine
	{
		// old is the bar's current fill. now may exceed 1 once exp reaches the level's max, and
		// that case is flagged as a level-up.
		float old = m_imgExpbarFG.resizeBarValue;	// 0~1
		float now = GameData.GetExpPercent(UserInfo.Data.m_iLevel, UserInfo.Data.m_iExp);
		
		bool bLevelUp = false;
		int iMaxExp = GameData.GetMaxExp( UserInfo.Data.m_iLevel );
		if (UserInfo.Data.m_iExp >= iMaxExp)
		{
			bLevelUp = true;
		}
		
		StartCoroutine(SetExpAfter(old, now, bLevelUp));
	}

	IEnumerator SetExpAfter(float old, float now, bool levelup)
	{
		// Clamped so the bar stops at full: now 1.2 becomes 1.
		float end = Mathf.Min(1f, now);
		TimeHolder timer = new TimeHolder(1f);
		do
		{
			timer.Update();
			float cur = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear,
												timer.Ratio, 1f, old, end);
			m_imgExpbarFG.SetCustomMeshResizeBar(cur);
			// Truncated: 0.457 shows "45%".
			m_textLevelPercent.Text = string.Format("{0}%", (int)(cur * 100f));

			// While this runs after the tutorial, the landing guide button goes to layer 13; the
			// wait loop below puts it back on 8.
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd &&
				PopupLandingSuccessCamera.Instance != null)
			{
				UnityUtil.SetLayerRecursively(PopupLandingSuccessCamera.Instance.m_btnLandingGuide.transform, 13);
			}

			yield return null;
		}
		while (timer.IsLive);
		
		if (levelup)
		{
			// Level is raised by exactly one here and the bar is reset to empty.
			int old_level = UserInfo.Data.m_iLevel;
			int now_level = UserInfo.Data.m_iLevel+1;
			UserInfo.Data.m_iLevel = now_level;
			m_textLevel.Text		= now_level.ToString();
			m_textLevelPercent.Text = "0%";
			m_imgExpbarFG.SetCustomMeshResizeBar(0f);
			
			// Without a new max level, no popup opens and SetExp is not called again from here.
			if (m_iLastLevel < now_level)
			{
				// a new level max!
				m_iLastLevel = now_level;
				PopupLevelUpCamera popup = PopupLevelUpCamera.Instantiate();
				popup.UserLevel = now_level;

				// On close, one pending reward entry with level 6 is removed from the list and its
				// popup is shown. Either path then calls SetExp again, so exp left over the old
				// max fills the new level and can chain another level-up.
				popup.m_delegateClose = delegate() {
					UserInfo.Data.m_iLevel = now_level;

					LevelUpRewardData curRewardData = null;

					// 레벨업 시 백템 보상 획득.
					if (UserInfo.ListLevelUpReward != null)
					{
						foreach (LevelUpRewardData item in UserInfo.ListLevelUpReward)
						{
							if (item.level == 6)
							{
								curRewardData = item;
								UserInfo.ListLevelUpReward.Remove(item);
								break;
							}
						}
					}


					if (curRewardData != null)
					{
						PopupLevelUpRewardItemCamera popupReward = PopupLevelUpRewardItemCamera.Instantiate ();

						popupReward.Init();

						popupReward.m_delegateHide = delegate() {
							SetExp();
						};

						popupReward.Show();
					}
					else
					{
						SetExp();
					}
				};
				popup.Show();
			}
			// One event closes the old level and one opens the new level.
			KontagentWrapper.SendEvent ("User_Level", string.Empty, string.Empty, now_level.ToString (), old_level, -1);	// 이전 레벨 끝
			KontagentWrapper.SendEvent ("User_Level", string.Empty, string.Empty, now_level.ToString (), now_level, 1);	// 새로운 레벨
		}

		// Waits until at most one popup remains on the stack, then restores the guide button's
		// layer.
		do
		{
			yield return null;
		}
		while (PopupCameraManager.StackSize > 1);

		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd &&
			PopupLandingSuccessCamera.Instance != null)
		{
			UnityUtil.SetLayerRecursively(PopupLandingSuccessCamera.Instance.m_btnLandingGuide.transform, 8);
		}
	}

	public void SetEnergy()		// start coroutine
	{
		// Start value is the part before '/': "7/15" gives 7.
		string[] energy = m_textEnergy.Text.Split(new char[] { '/' });
		int start = int.Parse(energy[0]);
		StartCoroutine(SetEnergyAfter(start, UserInfo.Data.m_iEnergy));
	}

	IEnumerator SetEnergyAfter(int start, int end)	// coroutine
	{
		SpriteText text = m_textEnergy;
		TimeHolder timer = new TimeHolder(1f);
		do
		{
			timer.Update();
			int cur = (int)UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear,
												   timer.Ratio, 1f, start, end);
			// The denominator is always 15, matching the cap in AniEnergyText.
			text.Text = string.Format("{0}/{1}", cur, 15);
			yield return null;
		}
		while (timer.IsLive);
	}

	public static Vector3 PosEffectCamera
	{
		get
		{
			// These getters read through Instance with no null check.
			return Instance.m_cam.transform.position;
		}
	}

	public static Vector3 PosEffectXP
	{ 
		get
		{ 
			return Instance.m_tmEffectXP.position;
		} 
	}  

	public static Vector3 PosEffectGold
	{ 
		get
		{ 
			return Instance.m_tmEffectGold.position;
		} 
	}
	
	public static Vector3 PosEffectCash
	{
		get
		{
			return Instance.m_tmEffectCash.position;
		}
	}


	/// <summary>
	/// Projects with the parent's camera instead of m_cam. Returns Vector3.zero with a logged error
	/// when the bar or that camera is missing.
	/// </summary>
	public static Vector3 ScreenPosGold
	{
		get
		{
			if (null == Instance)
			{
				if (D.L) Debug.LogError("null == Instance");
				return Vector3.zero;
			}

			if (null == Instance.transform.parent.camera)
			{
				if (D.L) Debug.LogError("null == Instance.transform.parent.camera");
				return Vector3.zero;
			}

			Camera cam = Instance.transform.parent.camera;
			Vector3 pos = Instance.m_imgGold.transform.position;
			pos = cam.WorldToScreenPoint(pos);
			return pos;
		}
	}

	public static bool IsShow
	{
		get
		{
			// The energy panel's state stands for the whole bar.
			return Instance.m_aniPanelEnergy.IsShow;
		}
	}

	/// <summary>
	/// Shows only gold and cash and hides the right-top group. Gold moves to 33 units right of
	/// energy, and cash follows it at their old gap plus 3. With energy at x 0, gold at 50 and cash
	/// at 80, gold moves to 33 and cash to 66.
	/// </summary>
	public static void ShowMailBoxTopbar()
	{
		Show(false, true, true);

		Instance.m_tmRightTop.gameObject.SetActive(false);

		Vector3 curCash = Instance.m_tmCash.localPosition;
		Vector3 curGold = Instance.m_tmGold.localPosition;

		float tempMargin = curCash.x - curGold.x;

		Vector3 pos;

		pos = Instance.m_tmGold.localPosition;
		float lengthGoldToEnergy = Instance.m_tmGold.localPosition.x - Instance.m_tmEnergy.localPosition.x;
		pos.x -= (lengthGoldToEnergy - 33f);
		Instance.m_tmGold.localPosition = pos;

		pos = Instance.m_tmGold.localPosition;
		pos.x += tempMargin + 3f;
		Instance.m_tmCash.localPosition = pos;
	}

	public static void Show(bool b)
	{
		Show(b, b, b);
	}

	static void Show(bool bEnergy, bool bGold, bool bCash)
	{
		if (Instance == null)
		{
			return;
		}

		Instance.m_aniPanelEnergy.Show(bEnergy);
		Instance.m_aniPanelGold.Show(bGold);
		Instance.m_aniPanelCash.Show(bCash);
		// The tension group slides down to y -2.5 while the energy panel is hidden and back to 0
		// when it shows.
		Instance.m_aniRightTopTension.Show(!bEnergy);
	}

	public static void ShowRightTop(bool b)
	{
		if (Instance == null)
		{
			return;
		}

		Instance.m_aniRightTop.Show(b);
	}

	/// <summary>
	/// Each panel callback maps progress v through BackInOut between m_yHide and m_yShow. It
	/// activates the object when showing starts and deactivates it when hiding ends. Start sets
	/// both y values before HideJust runs these callbacks.
	/// </summary>
	void Awake()
	{
		Instance = this;


		// create animation
		m_aniPanelEnergy = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani) {
			Vector3 pos = m_tmEnergy.position;
			pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BackInOut, v, 1f, m_yHide, m_yShow);
			m_tmEnergy.position = pos;
			if (ani == TimeAnimation.Ani.StartShow)
			{
				m_tmEnergy.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_tmEnergy.gameObject.SetActive(false);
			}
		});

		m_aniPanelGold = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani) {
			Vector3 pos = m_tmGold.position;
			pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BackInOut, v, 1f, m_yHide, m_yShow);
			m_tmGold.position = pos;
			if (ani == TimeAnimation.Ani.StartShow)
			{
				m_tmGold.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_tmGold.gameObject.SetActive(false);
			}
		});


		m_aniPanelCash = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani) {
			Vector3 pos = m_tmCash.position;
			pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.BackInOut, v, 1f, m_yHide, m_yShow);
			m_tmCash.position = pos;
			if (ani == TimeAnimation.Ani.StartShow)
			{
				m_tmCash.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_tmCash.gameObject.SetActive(false);
			}
		});

		// Fades the back and pause buttons by alpha v and toggles their objects at the start of a
		// show and the end of a hide.
		m_aniRightTop = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani) {
			Color col = m_btnBack.Color;
			col.a = v;
			m_btnBack.Color = col;
			m_btnPause.color = col;
			if (ani == TimeAnimation.Ani.EndHide)
			{
				m_btnBack.gameObject.SetActive(false);
				m_btnPause.gameObject.SetActive(false);
			}
			else if (ani == TimeAnimation.Ani.StartShow)
			{
				m_btnBack.gameObject.SetActive(true);
				m_btnPause.gameObject.SetActive(true);
			}
		});

		m_aniRightTopTension = new TimeAnimation(0.3f, delegate(float v, TimeAnimation.Ani ani) {
			Vector3 pos = m_tmRightTopTension.localPosition;
			pos.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1f, 0f, -2.5f);
			m_tmRightTopTension.localPosition = pos;
		});

		m_tm = transform;
		m_tmEnergy = m_imgEnergy.transform;
		m_tmGold = m_imgGold.transform;
		m_tmCash = m_imgCash.transform;
	}

	void OnDestroy()
	{
		Instance = null;
		// Pairs with PushTopbar at the end of Start.
		GParticleCamera.PopTopbar(this);
	}

	void Start()
	{
		UnityUtil.SetButtonScript(this);
		m_cam = UIManager.instance.uiCameras[0].camera;

		// Parented to the UI camera at z 10, so the layout below uses camera-local units.
		m_tm.parent = m_cam.transform;
		m_tm.localPosition = new Vector3(0f, 0f, 10f);
		UnityUtil.SetRenderCamera(this);
		
		m_yShow = m_cam.orthographicSize - 6f;
		m_yHide = m_yShow + 20f;

		// Snaps every animation to hidden with no tween; panels appear only when Show is called.
		m_aniPanelEnergy.HideJust();
		m_aniPanelGold.HideJust();
		m_aniPanelCash.HideJust();
		m_aniRightTop.HideJust();
		m_aniRightTopTension.HideJust();

		// left pos
		Vector3 pos;
		float originWidthR = 100.70953f;
		float originWidthL = 10.29182f;	

		// Width in world units: aspect 1.5 and size 10 give 30. Right holds the left edge (-half
		// width) and Left the right edge. The width left after both corner widths is split in
		// three, and each corner sits one margin in from its edge, centred on its own width.
		float orthographic = m_cam.aspect * m_cam.orthographicSize * 2f;	// camera virtual width

		float centerMargin = orthographic

		/ 2f;

		float Right = - centerMargin;
		float Left = -Right;

		float tempMargin = (orthographic - originWidthR - originWidthL) / 3f;


		pos = m_tmRightTop.localPosition;
		pos.y = m_cam.orthographicSize;


		if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			pos.x = Left - tempMargin - originWidthR/2f;
		}
		else
		{
			// During the tutorial, the right-top group is centred at x 0.
			pos.x = 0f;
		}

		m_tmRightTop.localPosition = pos;

		pos = m_tmLeftTop.localPosition;
		pos.y = m_cam.orthographicSize;
		pos.x = Right + tempMargin + originWidthL/2;
		m_tmLeftTop.localPosition = pos;
		UpdateQuestMark();

		if (InGameInfo.IsBattleMode)
		{
			m_btnPause.gameObject.layer = 14;
			m_btnBack.gameObject.layer = 8;
		}
		else
		{
			if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
				m_btnPause.gameObject.layer = UnityScene.IsInGame ? 8 : 14;
			else
				m_btnPause.gameObject.layer = 14;	// 맨처음 낚시때문에 변경.

			m_btnBack.gameObject.layer = UnityScene.IsInWorldMap ? 8 : 14;
		}
		

		// 레벨은 sql쪽에서 갱신하는 곳이 없다. 인게임에서만 올라가는데...
		int iLv = GameData.GetLevelByExp(UserInfo.Data.m_iExp);
		UserInfo.Data.m_iLevel = iLv;	// refresh

		// exp percentage setting
		float percent = GameData.GetExpPercent(UserInfo.Data.m_iLevel, UserInfo.Data.m_iExp);
		m_imgExpbarFG.SetCustomMeshResizeBar(percent);

		// texts setting
		m_textLevel.Text		= iLv.ToString();
		m_textLevelPercent.Text = string.Format("{0}%", (int)(percent * 100f));
		SetShow();

		// Gold buy button is shown only when the gold shop is enabled.
		if (PopupCashV2Camera.EnableGoldShop)
		{
			m_btnBuyGold.gameObject.SetActive (true);
		}
		else
		{
			m_btnBuyGold.gameObject.SetActive (false);
		}

		GParticleCamera.PushTopbar(this);
	}

	/// <summary>
	/// Destroys any previous mark, then attaches a new one near the pause button, but only in game
	/// and only while a fish tank, invite or visit quest is in progress.
	/// </summary>
	public void UpdateQuestMark()
	{
		if (m_objQuestMark != null)
		{
			DestroyImmediate(m_objQuestMark);
		}

		// 퀘스트 표시 - 인벤토리
		string[] strFishTankCategory =
			new string[] {"buying", "extension"};	// 물고기=buying, 수족관=extension
		bool bInveQuestExist = false;
		bInveQuestExist = QuestInfo.Instance.CheckDoingQuestMatching("fishtank", strFishTankCategory);
		
		// 퀘스트 표시 - 친구
		bool bInviteQuestExist = false;
		bool bVisitQuestExist = false;
		bInviteQuestExist = QuestInfo.Instance.CheckDoingQuestCategory("friendinvite");
		bVisitQuestExist = QuestInfo.Instance.CheckDoingQuestCategory("friendvisit");
		
		bool bAnyQuestExist = (bInveQuestExist || bInviteQuestExist || bVisitQuestExist);

		if (UnityScene.IsInGame && bAnyQuestExist)
		{
			Quaternion qt = Quaternion.identity;
			qt.eulerAngles = new Vector3(0f, 0f, 180f);
			Vector3 offset = new Vector3(2.6f, 6.3f, -1f);
			m_objQuestMark = UnityUtil.LoadQuestMark(m_btnPause.transform, offset);
			m_objQuestMark.transform.localScale = new Vector3(.8f, .8f, .8f);
		}
	}

	void Update()
	{
		m_aniPanelEnergy.Update();
		m_aniPanelGold.Update();
		m_aniPanelCash.Update();
		m_aniRightTop.Update();
		m_aniRightTopTension.Update();
		AniEnergyText();
	}

	void AniEnergyText()	// 남은 시간 출력하기.
	{
		// Runs at most once per real second. realtimeSinceStartup ignores timeScale, so the
		// countdown keeps moving while the game is paused.
		if (Time.realtimeSinceStartup - m_fLastEnergyTime < 1f)
		{
			return;
		}
		m_fLastEnergyTime = Time.realtimeSinceStartup;

		UserInfo.EnergyState eState = UserInfo.Instance.RefreshEnergy();

		// Skips redrawing unless the state changed or it reports Change.
		if (eState != UserInfo.EnergyState.Change && m_eOldEnergyState == eState)
		{
			return;
		}

		m_eOldEnergyState = eState;

		m_textEnergy.Text = string.Format("{0}/{1}", UserInfo.Data.m_iEnergy, 15);

		if (UserInfo.Data.m_iEnergy < 15)
		{
			string strEnergyTime = string.Empty;
			// 125 seconds gives "2:05", and 45 gives "45". With the "##" format, 0 formats as an
			// empty string.
			int min = UserInfo.LeftEnergySecond / 60;
			int sec2 = UserInfo.LeftEnergySecond % 60;
			if (min > 0)
			{
				strEnergyTime = string.Format("{0:##}:{1:00}", min, sec2);
			}
			else
			{
				strEnergyTime = string.Format("{0:##}", sec2);
			}

			foreach (SpriteText text in m_textEnergyLeftTime)
			{
				text.Text = strEnergyTime;
			}
		}
		else
		{
			foreach (SpriteText text in m_textEnergyLeftTime)
			{
				text.Text = string.Empty;
			}
		}
	}

	// UI EVENT

	void OnBuyCash()
	{
		// Shop buttons do nothing until the in-game tutorial ends.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			return;
		}

		if (D.L) Debug.Log("TopbarV2UI.OnBuyCash");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		if (Check_InAppEvent())
		{
			ShowPopup_InAppEvent();
		}
		else
		{
			PopupCashV2Camera popup = PopupCashV2Camera.InstantiateCashShop();
			// Refreshes both values after the shop closes, since a purchase can change either.
			popup.m_delegateClose = delegate() {
				SetGold();
				SetCash();
			};
			popup.Show();
		}
	}

	public static bool Check_InAppEvent()
	{
		return false;  // 인앱 결제 이벤트 사용안함으로 인해 무조건 리턴 false
	}

	void ShowPopup_InAppEvent()
	{
		// Starts the event if it is absent, then opens the event popup with its end time. Choosing
		// yes opens the cash shop. If cash rose above the amount captured below, the completion
		// popup appears 0.5 seconds later and the event ends.
		if (EventInfo.IsExistEvent("EV_PACK1") == false)
		{
			EventInfo.StartEvent("EV_PACK1");
		}

		System.DateTime dtEventEnd;
		bool bResult = EventInfo.GetEventEndDateTime("EV_PACK1", out dtEventEnd);
		if (bResult == false)
		{
			if (D.L) Debug.Log("Fail GetEventEndDateTime");
			return;
		}

		// Captured before the shop opens so the close handler can tell whether a purchase raised
		// cash.
		int iCurrCash = UserInfo.Data.m_iCash;

		PopupEventCamera popup = PopupEventCamera.Instantiate();
		popup.Init(dtEventEnd);
		popup.m_delClose = delegate()
		{
		};
		popup.m_delCommand = delegate(PopupEventCamera p, bool bLater, bool bYes) {
			if (bYes)
			{
				PopupCashV2Camera popupCash = PopupCashV2Camera.InstantiateCashShop();
				popupCash.m_delegateClose = delegate() {
					popup.Hide();

					if (UserInfo.Data.m_iCash > iCurrCash)
					{
						StartCoroutine(BuyCashAfter());
						EventInfo.EndEvent("EV_PACK1");
					}
				};
				popupCash.Show();
			}
			else
			{
				popup.Hide();
			}
		};
		ItemBoxData data = GameData.GetItemBox("box_0001_01");
		popup.Show(data);
	}

	IEnumerator BuyCashAfter()
	{
		yield return new WaitForSeconds(0.5f);

		PopupEventCompleteCamera popup = PopupEventCompleteCamera.Instantiate();
		string strBoxItemId = "box_0001_01";
		string strCash = Localization.Get("#Cash");
		string strComplete = Localization.Get("#EventComplete", strCash);
		string strItemName = Localization.Get(strBoxItemId);
		string strConfirm = Localization.Get("#EventConfirm", strItemName);
		popup.Init(strBoxItemId, "#DailyBonusSuccessTitle", strComplete, strConfirm);
		popup.m_delClose = delegate()
		{
		};
		popup.Show();
	}

	void OnBuyGold()
	{
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			return;
		}

		if (D.L) Debug.Log("TopbarV2UI.OnBuyGold");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		PopupCashV2Camera popup = PopupCashV2Camera.InstantiateGoldShop();
		// After closing, values are refreshed. In game, finished quests switch the quest popup to
		// Complete mode and queue a newly opened main quest; with none finished, a new main quest
		// is shown at once.
		popup.m_delegateClose = delegate() {
			SetGold();
			SetCash();

			if (UnityScene.IsInGame)
			{
				List<QuestDataAndParam> completeQuestData = QuestInfo.Instance.GetCompleteList();
				if (completeQuestData != null)
				{
					bool isNewQuest = PopupQuestV2Camera.Instance.CheckNewMainQuest();

					if (completeQuestData.Count > 0)
					{
						PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.Complete);
						if (isNewQuest)
						{
							// 새로운 독 퀘스트가 열려 있는 경우.
							QuestInfo.m_bTalking = true;	// HandleLevelUpEvent() 에서 체크함.
							PopupQuestV2Camera.Instance.SetWaitingState(QUEST_MODE.CurrMainQuest);
						}
					}
					else
					{
						if (isNewQuest)
						{
							// 새로운 독 퀘스트가 열려 있는 경우.
							QuestInfo.m_bTalking = true;	// HandleLevelUpEvent() 에서 체크함.
							PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.CurrMainQuest);
							PopupQuestV2Camera.Instance.Show();
						}
					}

					// UI 업데이트.
					InGameEquipUI3.Instance.RefreshQuest();
				}
			}
		};
		popup.Show();
	}

	void OnBuyEnergy()
	{
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			return;
		}

		if (D.L) Debug.Log("TopbarV2UI.OnBuyEnergy");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		PopupEnergyV2Camera popup = PopupEnergyV2Camera.Instantiate();
		// Energy purchases spend cash, so both are re-tweened.
		popup.m_delegateClose = delegate() {
			SetEnergy();
			SetCash();
		};
		popup.Show();
	}

	void OnPause()
	{
		if (D.L) Debug.Log("TopbarV2UI.OnPause");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		// Calls whatever handler DelegatePause set last, or the empty default.
		m_delegatePause();
	}

	public void ShowButtons()
	{
		// Re-shows only the quest mark, and only in game while fishing is Ready; HideButtons hides
		// it regardless of state.
		if (UnityScene.IsInGame && Singleton<InGameProc>.Instance.m_eFishingState == FISHING_STATE.Ready)
		{
			if (m_objQuestMark)
			{
				m_objQuestMark.SetActive(true);
			}
		}
	}

	public void HideButtons()
	{
		if (m_objQuestMark)
		{
			m_objQuestMark.SetActive(false);
		}
	}
}
