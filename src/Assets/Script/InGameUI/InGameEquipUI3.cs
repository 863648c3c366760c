/*
 * Drives the in-game side panels: a left equipment strip (rod, reel, line, lure, keys, shop), a
 * right quest panel that shows contest or battle info in those modes, a right booster strip and an
 * event-sale tab. The not-fighting TimeAnimation is the master; its callback shows or hides the
 * other four panel animations. Start sets up the singleton's layout, animations and button covers,
 * then fills icons, counts, quests and markers. Update ticks every animation each frame, refreshes
 * the daily-quest countdown when the second changes and the sale countdown about once per real
 * second. Equipment and booster taps go to the handler stored by SetDelegateEvent, while
 * quest-refresh and purchase flows open popups and send cash-item requests through PhpManager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Callback type that receives which equipment or booster button was tapped; the one stored by
/// SetDelegateEvent is invoked directly by the tap handlers.
/// </summary>
public delegate void DelegateEvent(EQUIP_UI_EVENT uiEvent);

public class InGameEquipUI3 : MonoBehaviour
{
	/// <summary>
	/// Seconds in one day: 24 × 60 × 60 = 86400.
	/// </summary>
	private const int OneDayTotalSecond = 24 * 60 * 60;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the static helpers Refresh, Quest and
	/// SetDelegateEvent check it for null before use.
	/// </summary>
	public static InGameEquipUI3 Instance;
	
	/// <summary>
	/// Tap handler invoked by the OnTap…Icon and booster methods without a null check, so
	/// SetDelegateEvent must have stored a handler before any of those buttons can be pressed.
	/// </summary>
	private DelegateEvent m_delegeateEvent;
	
	public Transform m_tmLeft;
	public Transform m_tmLeftNotFight;
	public Transform m_tmRight;
	public Transform m_tmRightNotFight;
	public Transform m_tmArrowLeft;
	public Transform m_tmArrowRight;
	public GameObject m_objRightBgDefault;
	public GameObject m_objRightBgContest;
	public SpriteRoot m_imgLeftBG;
	
	public UIButton m_btnRod;
	public SpriteRoot m_imgRodOutline;
	public GameObject m_imgRodCover;
	public GameObject m_imgRodYellow;
	public GameObject m_imgRodRed;
	public SpriteText m_textRodUpNum;
	
	public UIButton m_btnReel;
	public SpriteRoot m_imgReelOutline;
	public GameObject m_imgReelCover;
	public GameObject m_imgReelYellow;
	public GameObject m_imgReelRed;
	public SpriteText m_textReelUpNum;
	
	public UIButton m_btnLine;
	public SpriteRoot m_imgLineOutline;
	public GameObject m_imgLineCover;
	public GameObject m_imgLineYellow;
	public GameObject m_imgLineRed;
	
	public UIButton m_btnLure;
	public SpriteRoot m_imgLureOutline;
	public GameObject m_imgLureCover;
	public GameObject m_imgLureYellow;
	public GameObject m_imgLureRed;
	
	public UIButton m_btnKeys;
	public GameObject m_imgKeysCover;
	
	public SpriteText[] m_textKeysNum;
	
	public UIButton m_btnShop;
	public GameObject m_imgShopCover;
	
	public SpriteRoot m_imgRightQuestBg;
	public GameObject m_objMainQuest;
	public GameObject m_objMainQuestCover;
	
	public GameObject m_objDailyRefreshBtn;
	public GameObject m_objDailyRefreshBtnCover;
	public GameObject m_objDailyQuestParent;
	public GameObject m_objDailyQuest1;
	public GameObject m_objDailyQuest1Cover;
	public GameObject m_objDailyQuest1CompleteLine;
	public GameObject m_objDailyQuest2;
	public GameObject m_objDailyQuest2Cover;
	public GameObject m_objDailyQuest2CompleteLine;
	public GameObject m_objDailyQuest3;
	public GameObject m_objDailyQuest3Cover;
	public GameObject m_objDailyQuest3CompleteLine;
	private PackedSprite m_spriteComplete1;
	private PackedSprite m_spriteComplete2;
	private PackedSprite m_spriteComplete3;
	
	public SpriteText m_textContestFishName;
	public SpriteText m_textMapName;
	public SpriteText m_textPrevMainQuestInfo;
	public SpriteText m_textMainQuestTitle;
	public SpriteText m_textMainQuest;
	public SpriteText m_textMainCondition;
	public SpriteText m_textDailyQuestTitle;
	public SpriteText m_textDailyQuest1;
	public SpriteText m_textDailyCondition1;
	public SpriteText m_textDailyQuest2;
	public SpriteText m_textDailyCondition2;
	public SpriteText m_textDailyQuest3;
	public SpriteText m_textDailyCondition3;
	
	public SpriteText m_textRefreshTime;
	public SpriteText m_textRefreshBtnName;
	
	public SpriteText m_textDummySize5;
	
	public Transform m_tmLinePos;
	public Transform m_tmLurePos;
	public Transform m_tmRodPos;
	
	public SpriteRoot m_imgRightBoosterBg;
	public Transform m_tmRightBooster;
	public Transform m_tmArrowRightBooster;
	
	public UIButton m_btnBooster_1;
	public GameObject m_imgBoosterCover_1;
	public GameObject m_imgBoosterCoverYellow_1;
	public GameObject m_imgBoosterOutline_1;
	
	public UIButton m_btnBooster_2;
	public GameObject m_imgBoosterCover_2;
	public GameObject m_imgBoosterCoverYellow_2;
	public GameObject m_imgBoosterOutline_2;

	public UIButton m_btnBooster_3;
	public GameObject m_imgBoosterCover_3;
	public GameObject m_imgBoosterCoverYellow_3;
	public GameObject m_imgBoosterOutline_3;
	
	public Transform m_tmEventSale;
	public Transform m_tmEventSaleIcon;
	public UIButton m_btnEventSale;
	public SpriteText m_tmEventSaleLeftTime;
	public SpriteText m_tmEventSaleMessage;
	/// <summary>
	/// Picks the active sale by priority EV_PACK1, then EV_PACK4 (counted only when EV_DC2 also
	/// exists), then EV_PACK3. As a side effect it writes the end time into m_dateEventSaleEnd and
	/// the message key into m_strEventMsg, so every read of this property refreshes both statics
	/// before UpdateEventSale uses them.
	/// </summary>
	private static bool IsShowRightEventSale
	{
		get
		{
			bool bRv = false;
			bRv = EventInfo.GetEventEndDateTime("EV_PACK1", out m_dateEventSaleEnd);
			// The message key is set before knowing whether EV_PACK1 matched; the later branches
			// overwrite it only when their own event end date is found.
			m_strEventMsg = "#EventSale_Message";
			if (bRv == false)
			{
				if (EventInfo.GetEventEndDateTime("EV_PACK4", out m_dateEventSaleEnd))
				{
					// An EV_PACK4 end date alone is not enough here: bRv becomes true only if
					// EV_DC2 exists, and if it does not, the EV_PACK3 check below still runs.
					bRv = EventInfo.IsExistEvent("EV_DC2");
					m_strEventMsg = "#EventSale_Noblesse";
				}
			}
			if (bRv == false)
			{
				if (EventInfo.GetEventEndDateTime("EV_PACK3", out m_dateEventSaleEnd))
				{
					bRv = true;
					m_strEventMsg = "#EventSale_Premium";
				}
			}
			// Applied whatever branch matched, against the end time written by the last
			// GetEventEndDateTime call; for example a pack that ended five minutes ago makes the
			// property false even though the lookup returned true.
			if (m_dateEventSaleEnd < DateTime.Now)
				return false;
			return bRv;
		}
	}
	
	/// <summary>
	/// Arrow effect placed on the keys button by UpdateGuide when EventInfo.bShowGachaArrow is set;
	/// the old one is destroyed before each rebuild.
	/// </summary>
	private GameObject m_objGachaGuide;
	/// <summary>
	/// Seconds since midnight at the last countdown refresh; UpdateQuestTimeLimit returns early
	/// while the current value equals it, so its body runs once per clock second.
	/// </summary>
	private int m_lastSecond = 0;
	
	public Transform m_tmContestFishPos;
	/// <summary>
	/// Fish silhouette shown in contest and battle modes; SetContestInfo and SetBattleInfo destroy
	/// the previous one before creating a new one.
	/// </summary>
	private GameObject m_objContestFish;
	
	/// <summary>
	/// Each equipment and booster icon object is renamed to its item or booster ID, which
	/// LoadCurrentEquipItemIcon compares against the current equipment to decide whether to rebuild
	/// it.
	/// </summary>
	private GameObject m_objRodIcon;
	private GameObject m_objReelIcon;
	private GameObject m_objLureIcon;
	private GameObject m_objLineIcon;
	private GameObject m_objBoosterIcon_1;
	private GameObject m_objBoosterIcon_2;
	private GameObject m_objBoosterIcon_3;
	private GameObject m_objEventSaleIcon;
	
	/// <summary>
	/// Equipped item UIDs captured by LoadCurrentEquipItemIcon and read by UpdateEquipItemCount, so
	/// the icon load must run first (Start and Refresh both keep that order).
	/// </summary>
	private long m_nCurrRodUID = 0L;
	private long m_nCurrReelUID = 0L;
	private long m_nCurrLureUID = 0L;
	private long m_nCurrLineUID = 0L;
	
	private UIButton m_btnMainQuest;
	private UIButton m_btnDailyQuest1;
	private UIButton m_btnDailyQuest2;
	private UIButton m_btnDailyQuest3;
	private UIButton m_btnDailyRefesh;
	
	/// <summary>
	/// Each of these runs for 0.3 seconds and calls its Delegate… method with progress v and the
	/// current phase; they only advance when Update calls their Update method.
	/// </summary>
	private TimeAnimation m_aniLeft;
	private TimeAnimation m_aniRight;
	private TimeAnimation m_aniRightBooster;
	private TimeAnimation m_aniRightEventSale;
	/// <summary>
	/// Master animation for the whole UI; its BeginShow, BeginHide and EndHide phases drive the
	/// four panel animations in DelegateAniNotFight.
	/// </summary>
	public TimeAnimation m_aniNotFighting;
	/// <summary>
	/// Endless alpha loops that make the red and yellow warning covers blink; built and started in
	/// Start.
	/// </summary>
	private LoopAnimation m_aniRedCoverBlink;
	private LoopAnimation m_aniYellowCoverBlink;
	
	/// <summary>
	/// Slide targets computed in Start: the not-fighting strips move 20 units outward to hide,
	/// while the left, right, booster and sale panels show at x = 0 and hide by the width of their
	/// background.
	/// </summary>
	private float m_xLeftNotFightShow;
	private float m_xLeftNotFightHide;
	private float m_xRightNotFightShow;
	private float m_xRightNotFightHide;
	private float m_xLeftShow;
	private float m_xLeftHide;
	private float m_xRightShow;
	private float m_xRightHide;
	
	/// <summary>
	/// realtimeSinceStartup of the last UpdateEventSale call from Update, used to throttle it to
	/// roughly once per real second regardless of time scale.
	/// </summary>
	private float m_fTimeLast = 0f;
	/// <summary>
	/// Shared with the IsShowRightEventSale getter, which overwrites both on every read;
	/// UpdateEventSale reads them right after evaluating the getter.
	/// </summary>
	private static string m_strEventMsg = "EV_PACK1";
	private static DateTime m_dateEventSaleEnd = DateTime.Now;
	
	/// <summary>
	/// Shop button position captured at the end of Start so the tutorial helpers can move it
	/// forward on z and later restore it exactly.
	/// </summary>
	private Vector3 m_vOriginShopPos;
	
	public QuestDataAndParam m_completeQuest = null;
	
	/// <summary>
	/// While this holds a popup, ShowRefreshPopup opens no second one and UpdateQuestTimeLimit
	/// keeps rewriting its countdown text.
	/// </summary>
	private PopupDailyResetCamera m_refreshPopup;
	
	/// <summary>
	/// Static, so the player's last open or closed choice per panel carries over to any later
	/// instance; written by the arrow taps and applied when the master animation begins showing.
	/// </summary>
	private static bool IsShowLeft = true;
	private static bool IsShowRight = true;
	private static bool IsShowRightBooster = true;
	
	/// <summary>
	/// Returns a new vector on every read: centred on the button and 0.25 units toward the camera
	/// so icons draw over the button art.
	/// </summary>
	private Vector3 posIcon
	{
		get
		{
			return (new Vector3(0f, 0f, -0.25f));
		}
	}
	
	/// <summary>
	/// Half size on x and y for item icons before UnityUtil.ResizeIcon adjusts them.
	/// </summary>
	private Vector3 scaleIcon
	{
		get
		{
			return (new Vector3(0.5f, 0.5f, 1f));
		}
	}
	
	/// <summary>
	/// Mirrors the master animation's state; it reads Instance directly, so it may only be used
	/// while a live instance exists.
	/// </summary>
	public static bool IsShow
	{
		get
		{
			return Instance.m_aniNotFighting.IsShow;
		}
	}
	
	private void Awake()
	{
		// Awake runs before any Start, so other components can reach Instance and call
		// SetDelegateEvent during their own Start.
		Instance = this;
	}
	
	private void OnDestroy()
	{
		Instance = null;
	}
	
	void Start()
	{
		// The panel root is reparented under the first UI camera and placed 10 units in front of
		// it, so all positions below are camera-relative.
		Camera uiCamera = UIManager.instance.uiCameras[0].camera;
		
		transform.parent = uiCamera.transform;
		transform.localPosition = new Vector3(0f, 0f, 10f);

		// The not-fighting strips are anchored to the screen edges first; the show and hide x
		// values below are read from these anchored positions and would be wrong if taken earlier.
		UnityUtil.SetPosition(uiCamera, m_tmLeftNotFight, UnityUtil.ScrAnchorLeft);
		UnityUtil.SetPosition(uiCamera, m_tmRightNotFight, UnityUtil.ScrAnchorRight);
		
		UnityUtil.SetButtonScript(this);
		
		m_xLeftNotFightShow = m_tmLeftNotFight.localPosition.x;
		// Example: a left strip anchored at x = -80 shows at -80 and hides at -100; the right
		// strip hides 20 units further right instead.
		m_xLeftNotFightHide = m_xLeftNotFightShow - 20f;
		m_xRightNotFightShow = m_tmRightNotFight.localPosition.x;
		m_xRightNotFightHide = m_xRightNotFightShow + 20f;
		// Example: a left background 40 wide slides from x = -40 (hidden) to 0 (shown); the right
		// quest background's width sets the right-side hide offset used by three panels.
		m_xLeftHide = -(m_imgLeftBG.width);
		m_xLeftShow = 0f;
		m_xRightHide = m_imgRightQuestBg.width;
		m_xRightShow = 0f;
		
		// Contest and battle modes share the contest background and the target-fish label; every
		// other mode uses the default background with the label hidden.
		if (InGameInfo.IsContestMode||InGameInfo.IsBattleMode)
		{
			m_objRightBgDefault.SetActive(false);
			m_objRightBgContest.SetActive(true);
			m_textContestFishName.gameObject.SetActive(true);
		}
		else
		{
			m_objRightBgDefault.SetActive(true);
			m_objRightBgContest.SetActive(false);
			m_textContestFishName.gameObject.SetActive(false);
		}
		
		// All five animations last 0.3 seconds and start in their hidden state, so nothing is
		// visible until Show(true) is called on the master animation.
		m_aniLeft = new TimeAnimation(0.3f, DelegateAniLeft);
		m_aniRight = new TimeAnimation(0.3f, DelegateAniRight);
		m_aniRightBooster = new TimeAnimation(0.3f, DelegateAniRightBooster);
		m_aniRightEventSale = new TimeAnimation(0.3f, DelegateAniRightEventSale);
		m_aniNotFighting = new TimeAnimation(0.3f, DelegateAniNotFight);
		
		m_aniLeft.HideJust();
		m_aniRight.HideJust();
		m_aniRightBooster.HideJust();
		m_aniRightEventSale.HideJust();
		m_aniNotFighting.HideJust();
		
		m_textMainQuestTitle.LocalizedText = "#MainQuest_Title";
		m_textDailyQuestTitle.LocalizedText = "#DailyQuest_Title";
		
		// The dummy label is moved to layer 14 and deactivated; SetMainQuest uses it only to
		// measure text width before sizing the real quest label.
		m_textDummySize5.gameObject.layer = 14;
		m_textDummySize5.gameObject.SetActive(false);
		
		m_spriteComplete1 = m_objDailyQuest1CompleteLine.GetComponent<PackedSprite>();
		m_spriteComplete2 = m_objDailyQuest2CompleteLine.GetComponent<PackedSprite>();
		m_spriteComplete3 = m_objDailyQuest3CompleteLine.GetComponent<PackedSprite>();
		
		m_btnMainQuest = m_objMainQuest.GetComponent<UIButton>();
		m_btnDailyQuest1 = m_objDailyQuest1.GetComponent<UIButton>();
		m_btnDailyQuest2 = m_objDailyQuest2.GetComponent<UIButton>();
		m_btnDailyQuest3 = m_objDailyQuest3.GetComponent<UIButton>();
		m_btnDailyRefesh = m_objDailyRefreshBtn.GetComponent<UIButton>();
		
		// The sale icon is created once from a fixed prefab under the sale anchor on layer 12;
		// DelegateAniNotFight later switches it to layer 13 or 14 depending on whether a sale is
		// shown.
		Object objF = Resources.Load("Item/ShopV4Icon/Box_0001_01");
		m_objEventSaleIcon = MonoBehaviour.Instantiate(objF) as GameObject;
		m_objEventSaleIcon.transform.parent = m_tmEventSaleIcon;
		m_objEventSaleIcon.transform.localPosition = posIcon;
		m_objEventSaleIcon.transform.localScale = scaleIcon;
		m_objEventSaleIcon.layer = 12;
		
		// Each button forwards its pointer events to ChangeButtonCover with its own cover object,
		// so the cover reacts to press and release without extra handler code.
		m_btnRod.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgRodCover.gameObject);
		});
		
		m_btnReel.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgReelCover.gameObject);
		});
	
		m_btnLure.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgLureCover.gameObject);
		});
		
		m_btnLine.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgLineCover.gameObject);
		});
		
		m_btnKeys.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgKeysCover.gameObject);
		});
		
		m_btnShop.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgShopCover.gameObject);
		});
		
		m_btnMainQuest.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_objMainQuestCover);
		});
		
		m_btnDailyQuest1.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_objDailyQuest1Cover);
		});
		
		m_btnDailyQuest2.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_objDailyQuest2Cover);
		});
		
		m_btnDailyQuest3.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_objDailyQuest3Cover);
		});
		
		m_btnDailyQuest3.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_objDailyQuest3Cover);
		});
		
		m_btnDailyRefesh.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_objDailyRefreshBtnCover);
		});
		
		m_btnBooster_1.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgBoosterCover_1);
		});
		m_btnBooster_2.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgBoosterCover_2);
		});
		m_btnBooster_3.AddInputDelegate(delegate(ref POINTER_INFO ptr)
		{
			UnityUtil.ChangeButtonCover(ptr.evt, m_imgBoosterCover_3);
		});
		
		// Both colours are captured by the blink closures below, which overwrite only their alpha
		// on each tick.
		Color colorRedCover = new Color(1f, 0f, 0f, 0.5f);
		Color colorYellowCover = new Color(0.98f, 0.9f, 0f, 0.5f);
		
		// Red covers exist for rod, reel, lure and line; the yellow array adds the three booster
		// covers, so boosters blink yellow but never red.
		InGameEquipCover[] arrRedCover =
		{
			new InGameEquipCover(m_imgRodRed),
			new InGameEquipCover(m_imgReelRed),
			new InGameEquipCover(m_imgLureRed),
			new InGameEquipCover(m_imgLineRed)
		};
		
		InGameEquipCover[] arrYellowCover =
		{
			new InGameEquipCover(m_imgRodYellow),
			new InGameEquipCover(m_imgReelYellow),
			new InGameEquipCover(m_imgLureYellow),
			new InGameEquipCover(m_imgLineYellow),
			new InGameEquipCover(this.m_imgBoosterCoverYellow_1),
			new InGameEquipCover(this.m_imgBoosterCoverYellow_2),
			new InGameEquipCover(this.m_imgBoosterCoverYellow_3)
		};

        // Red cover alpha follows the loop value directly over a 0.3-second period.
        m_aniRedCoverBlink = new LoopAnimation(0.3f, delegate(float r)
        {
            colorRedCover.a = r;

            foreach (InGameEquipCover cover in arrRedCover)
            {
                cover.SetColor(colorRedCover);
            }
        });
        m_aniRedCoverBlink.Play();

        // Yellow cover blinks twice as slowly with alpha scaled by 0.8; for example a loop value
        // of 0.5 gives alpha 0.4.
        m_aniYellowCoverBlink = new LoopAnimation(0.6f, delegate(float r)
        {
            colorYellowCover.a = r * 0.8f;

            foreach (InGameEquipCover cover in arrYellowCover)
            {
                cover.SetColor(colorYellowCover);
            }
        });
        m_aniYellowCoverBlink.Play();

        m_vOriginShopPos = m_btnShop.transform.localPosition;

        // Initial fill: quests first, then icons (which capture the equipped UIDs), then counts
        // that read those UIDs, then quest marks and the gacha guide.
        RefreshQuest();

		LoadCurrentEquipItemIcon();
		
		UpdateEquipItemCount();
		
		UpdateQuestMark();
		
		UpdateGuide();
		
		m_aniNotFighting.HideJust();

        // Starts the one-second throttle for UpdateEventSale from the moment setup finished.
        m_fTimeLast = Time.realtimeSinceStartup;
    }
	
	/// <summary>
	/// Only acts while EventInfo.bShowGachaArrow is set: it replaces any existing arrow with a new
	/// one under the keys button, turned 270° around z and placed 7 units right and 1 unit toward
	/// the camera. When the flag is clear an existing arrow is left in place.
	/// </summary>
	private void UpdateGuide()
	{
		if (EventInfo.bShowGachaArrow)
		{
			if (m_objGachaGuide != null)
				DestroyImmediate(m_objGachaGuide);

			Object objF = Resources.Load("Effect/Prefabs/feb_arrow_01");
			if (objF == null)
				if (D.L) Debug.LogError("feb_arrow_01 load error");


			m_objGachaGuide = MonoBehaviour.Instantiate(objF) as GameObject;

			Transform tmGuide = m_objGachaGuide.transform;
			Quaternion qua = Quaternion.identity;
			qua.eulerAngles = new Vector3(0f, 0f, 270f);
			tmGuide.parent = m_btnKeys.transform;
			tmGuide.localScale = Vector3.one;
			tmGuide.rotation = qua;
			tmGuide.localPosition = new Vector3(7f, 0f, -1f);
		}
	}
	
	/// <summary>
	/// v runs from 0 (hidden) to 1 (shown): x eases out exponentially from m_xLeftHide to 0 while
	/// the arrow turns linearly from 180° to 0°, so at v = 0.5 the arrow points at 90°.
	/// </summary>
	void DelegateAniLeft(float v, TimeAnimation.Ani ani)
	{
		Vector3 vPos = m_tmLeft.localPosition;
		vPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, m_xLeftHide, m_xLeftShow);
		m_tmLeft.localPosition = vPos;
		
		float fAng = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1f, 180f, 0f);
		m_tmArrowLeft.localRotation = Quaternion.Euler(0f, 0f, fAng);
	}
	
	/// <summary>
	/// Mirror of the left panel: x eases toward the hidden right offset as v falls and the arrow
	/// turns from 0° to 180°.
	/// </summary>
	void DelegateAniRight(float v, TimeAnimation.Ani ani)
	{
		Vector3 vPos = m_tmRight.localPosition;
		vPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, m_xRightHide, m_xRightShow);
		m_tmRight.localPosition = vPos;
		
		float fAng = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1f, 0f, 180f);
		m_tmArrowRight.localRotation = Quaternion.Euler(0f, 0f, fAng);
	}
	
	/// <summary>
	/// Reuses the right quest panel's hide and show offsets, so both right-side panels slide the
	/// same distance.
	/// </summary>
	void DelegateAniRightBooster(float v, TimeAnimation.Ani ani)
	{
		Vector3 vPos = m_tmRightBooster.localPosition;
		vPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, m_xRightHide, m_xRightShow);
		m_tmRightBooster.localPosition = vPos;
		float fAng = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, 1f, 0f, 180f);
		m_tmArrowRightBooster.localRotation = Quaternion.Euler(0f, 0f, fAng);
	}
	
	/// <summary>
	/// Hides 20 units further right than the other right panels and has no arrow to rotate.
	/// </summary>
	void DelegateAniRightEventSale(float v, TimeAnimation.Ani ani)
	{
		Vector3 vPos = m_tmEventSale.localPosition;
		vPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, m_xRightHide+20f, m_xRightShow);
		m_tmEventSale.localPosition = vPos;
	}
	
	/// <summary>
	/// Slides both not-fighting strips, then reacts to phase changes. On BeginShow all four panels
	/// are activated and the left one reopens per its saved flag; during the in-game tutorial it
	/// returns early, so the right, booster and sale panels stay hidden. BeginHide starts closing
	/// all four, and EndHide deactivates them once the slide has finished.
	/// </summary>
	void DelegateAniNotFight(float v, TimeAnimation.Ani ani)
	{
		Vector3 vPos = m_tmLeftNotFight.localPosition;
		vPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, m_xLeftNotFightHide, m_xLeftNotFightShow);
		m_tmLeftNotFight.localPosition = vPos;
		
		vPos = m_tmRightNotFight.localPosition;
		vPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, m_xRightNotFightHide, m_xRightNotFightShow);
		m_tmRightNotFight.localPosition = vPos;
		
		if (ani == TimeAnimation.Ani.BeginShow)
		{
			m_tmRight.gameObject.SetActive(true);
			m_tmLeft.gameObject.SetActive(true);
			m_tmRightBooster.gameObject.SetActive(true);
			m_tmEventSale.gameObject.SetActive(true);
			SetQuestActiveState ();
			m_aniLeft.Show(IsShowLeft);
			if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
				return;
			m_aniRight.Show(IsShowRight);
			m_aniRightBooster.Show(IsShowRightBooster);
			
			// Reading the property here also refreshes the sale end time and message; the icon
			// goes to layer 13 when a sale is shown and 14 otherwise.
			bool bRv = IsShowRightEventSale;
			m_aniRightEventSale.Show(bRv);
			m_objEventSaleIcon.gameObject.layer = bRv?13:14;
		}
		else if (ani == TimeAnimation.Ani.BeginHide)
		{
			m_aniLeft.Show(false);
			m_aniRight.Show(false);
			m_aniRightBooster.Show(false);
			m_aniRightEventSale.Show(false);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			m_tmRight.gameObject.SetActive(false);
			m_tmLeft.gameObject.SetActive(false);
			m_tmRightBooster.gameObject.SetActive(false);
			m_tmEventSale.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The main quest entry is shown in default mode and hidden in contest and battle modes.
	/// </summary>
	private void SetQuestActiveState ()
	{
		List<QuestDataAndParam> questList = QuestInfo.Instance.GetDaily ();

		if(InGameInfo.IsDefaultMode)
		{
			m_objMainQuest.SetActive(true);
		}
		else
		{
			m_objMainQuest.SetActive(false);
		}
	}
	
	private void ShowRefreshQuestBtn(bool bShow)
	{
		m_objDailyRefreshBtn.SetActive(bShow);
		// The button caption is set whether the button is being shown or hidden.
		Localization.SetSpriteText(m_textRefreshBtnName, "#DailyQuestRefresh_01");
	}

	/// <summary>
	/// Gated on seconds since midnight: at 13:05:07 that is 47107, and the body runs again only
	/// when the value changes, about once per clock second.
	/// </summary>
	private void UpdateQuestTimeLimit()
	{
		DateTime curTime = DateTime.Now;
		DateTime curZeroTime = DateTime.Today;

		TimeSpan timeSpan = curTime.Subtract(curZeroTime);

		if (m_lastSecond == (int)timeSpan.TotalSeconds)
			return;

		m_lastSecond = (int)timeSpan.TotalSeconds;

        // Hours, Minutes and Seconds are the components of the remaining span, each formatted
        // separately into the sidebar text and into an open refresh popup.
        timeSpan = QuestInfo.Instance.GetRemainTime();

        int h = timeSpan.Hours;
        int m = timeSpan.Minutes;
        int s = timeSpan.Seconds;

        string refreshTime = Localization.Get("#DailyQuestRefresh_02", h, m, s);
        string refreshWaitTime = Localization.Get("#Min_0025", 1);

        if (m_refreshPopup != null)
        {
            m_refreshPopup.m_textContents.LocalizedText = refreshTime + "\n\n" + refreshWaitTime;
        }

		Localization.SetSpriteText(m_textRefreshTime, Localization.Get("#TimeSideBar", h, m, s));

        // When QuestInfo reports the daily quest date has rolled over, the refresh flag is raised
        // and the quest panels are rebuilt at once.
        if(QuestInfo.Instance.UpdateLastDailyQuestDate())
        {
            QuestInfo.m_bRefreshDaily = true;
            RefreshQuest();
        }
	}
	
	void Update()
	{
		// Total play time grows by the scaled frame time every frame this panel exists, whether or
		// not it is shown.
		UserInfo.PlayData.m_fTotalPlayTime += Time.deltaTime;
		
		// Every animation advances only through these calls, so skipping one would freeze that
		// panel or blink.
		m_aniLeft.Update();
		m_aniRight.Update();
		m_aniRightBooster.Update();
		m_aniRightEventSale.Update();
		m_aniNotFighting.Update();
		m_aniRedCoverBlink.Update();
		m_aniYellowCoverBlink.Update();
		
		// The daily countdown is updated only after the in-game tutorial has ended.
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
			UpdateQuestTimeLimit();
		float fDis = Time.realtimeSinceStartup - m_fTimeLast;
		// The sale countdown is refreshed when more than one real second has passed and the master
		// panel is shown; the timer restarts only when that refresh happens.
		if(fDis > 1.0f && m_aniNotFighting.IsShow)
		{
			m_fTimeLast = Time.realtimeSinceStartup;
            UpdateEventSale();
		}
	}
	
	/// <summary>
	/// Does nothing while the sale panel is hidden. Otherwise it re-evaluates the sale, hides the
	/// panel if none remains or the time is up, and writes the countdown and message. Example: 3725
	/// seconds left gives 1 hour, 125 → 2 minutes, 5 seconds, shown as "01:02:05"; hours are not
	/// capped at 24, so 90000 seconds shows "25:00:00".
	/// </summary>
	public void UpdateEventSale()
	{
		if(!m_aniRightEventSale.IsShow)
		{
			return ;
		}
		// This read also refreshes m_dateEventSaleEnd and m_strEventMsg, which the countdown and
		// message below rely on.
		if (!IsShowRightEventSale)
		{
			m_aniRightEventSale.Show(false);
			return ;			
		}

		DateTime curTime = DateTime.Now;
		TimeSpan timeSpan = m_dateEventSaleEnd.Subtract(curTime);

		int iLeftSecond = (int)timeSpan.TotalSeconds;
		if(iLeftSecond < 0)
		{
			m_aniRightEventSale.Show(false);
			return ;
		}

		int iHour	= 0;
		int iMinute	= 0;
		int iSecond	= 0;

		// Hour
		if(iLeftSecond >= 3600)
		{
			iHour = iLeftSecond / 3600;
			iLeftSecond -= iHour*60*60;
		}

		// Min
		if(iLeftSecond >= 60)
		{
			iMinute = iLeftSecond / 60;
			iLeftSecond -= iMinute*60;
		}
		
		iSecond = iLeftSecond;
		string strTimeLeft = string.Format("{0:00}:{1:00}:{2:00}",
		                                   iHour, 
		                                   iMinute, 
		                                   iSecond);
		
		m_tmEventSaleLeftTime.LocalizedText = Localization.Get("#EventSale_LeftTime", strTimeLeft);

		m_tmEventSaleMessage.LocalizedText = m_strEventMsg;
	}
	
	/// <summary>
	/// Ignored during the in-game tutorial; otherwise it toggles the right quest panel and saves
	/// the new state in the static flag so the next master BeginShow restores it.
	/// </summary>
	void OnTapRightArrow()
	{
		if (D.L) Debug.Log("OnTapRightArrow");
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd) return;
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		m_aniRight.Show(!m_aniRight.IsShow);
		
		IsShowRight = m_aniRight.IsShow;
	}
	
	/// <summary>
	/// Same toggle and save pattern as the right arrow, for the booster panel.
	/// </summary>
	void OnTapRightBoosterArrow()
	{		
		if (D.L) Debug.Log("OnTapRightBoosterArrow: " + m_aniRightBooster.IsShow);
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd) return;
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		m_aniRightBooster.Show(!m_aniRightBooster.IsShow);
		
		IsShowRightBooster = m_aniRightBooster.IsShow;
	}
	
	void OnEventSale()
	{
		if (D.L) Debug.Log("OnEventSale");
		ShowPopup_InAppEvent();
	}
	
	/// <summary>
	/// Re-checks the sale and hides the tab if none is active. EV_PACK1 opens PopupEventCamera,
	/// where a yes opens the cash shop; any other active pack uses PopupEvent2Camera and buys
	/// through RequestBoxItem.
	/// </summary>
	void ShowPopup_InAppEvent()
	{
		if(!IsShowRightEventSale)
		{
			m_aniRightEventSale.Show(false);
			return;
		}

		DateTime eventEndDateTime;
		if (EventInfo.GetEventEndDateTime("EV_PACK1", out eventEndDateTime))
		{
			// Cash balance captured before the cash shop opens; closing the shop with a higher
			// balance (for example 100 before, 600 after) is treated as the EV_PACK1 purchase, so
			// the popup closes, the completion popup follows and EV_PACK1 is ended.
			int currentCash = UserInfo.Data.m_iCash;
			
			PopupEventCamera popEvent = PopupEventCamera.Instantiate();
			popEvent.Init(eventEndDateTime);
			popEvent.m_delClose = delegate
			{
			};
			popEvent.m_delCommand = delegate (PopupEventCamera p, bool bLater, bool bYes)
			{
				if (bYes)
				{
					PopupCashV2Camera cashPopup = PopupCashV2Camera.InstantiateCashShop();
					cashPopup.m_delegateClose = delegate
					{
						if (UserInfo.Data.m_iCash > currentCash)
						{
							p.Hide();
							StartCoroutine(BuyEventItemAfter("box_0001_01"));
							EventInfo.EndEvent ("EV_PACK1");
						}
					};
					cashPopup.Show();
				}
				else
				{
					p.Hide();
				}
			};
			
			ItemBoxData dataBox = GameData.GetItemBox("box_0001_01");
			
			popEvent.Show(dataBox);
		}
		else
		{
			string strEventId = string.Empty;
			string strItemId = string.Empty;
			bool bEvent2 = false;
			
			// EV_PACK4 is preferred over EV_PACK3 here, each mapped to its own box item ID;
			// bEvent2 is passed to the popup as true in both cases.
			if (EventInfo.GetEventEndDateTime("EV_PACK4", out eventEndDateTime))
			{
				strEventId = "EV_PACK4";
				strItemId = "box_0001_04";
				bEvent2 = true;
			}
			else if (EventInfo.GetEventEndDateTime("EV_PACK3", out eventEndDateTime))
			{
				strEventId = "EV_PACK3";
				strItemId = "box_0001_03";
				bEvent2 = true;
			}
			
			ItemBoxData dataBox = GameData.GetItemBox(strItemId);
			
			PopupEvent2Camera popup = PopupEvent2Camera.Instantiate();
			popup.Init(strEventId, dataBox, eventEndDateTime, bEvent2);
			popup.m_delClose = delegate
			{
			};
			// A "later" answer and a no both just close the popup; only a yes sends the purchase
			// request.
			popup.m_delCommand = delegate (PopupEvent2Camera p, bool bLater, bool bYes)
			{
				if (bLater)
				{
					p.Hide();
				}
				else
				{
					if (bYes)
					{
						RequestBoxItem(popup, dataBox);
					}
					else
					{
						p.Hide();
					}
				}
			};

            // The popup is queued through PopupPriorityManager rather than shown directly.
            PopupPriorityManager.ShowRequest(popup);
		}
	}

    /// <summary>
    /// Sends a BUY_PACKAGE request for the box, priced at m_iBuyCash2 when it is positive and at
    /// m_iBuyCash1 otherwise (for example 0 and 300 gives 300).
    /// </summary>
    private void RequestBoxItem(PopupEvent2Camera popupEvent2, ItemBoxData dataBox)
    {
        FishingReqBuyCashItem req = new FishingReqBuyCashItem();
        req.m_iCashPrice = dataBox.m_iBuyCash2 > 0 ? dataBox.m_iBuyCash2 : dataBox.m_iBuyCash1;
        req.m_strAction = "BUY_PACKAGE";
        req.m_strItemID = dataBox.m_strID;

        PhpManager.Instance.SendRequest(req, delegate(FishingResBuyCashItem res)
        {
            // On failure the event popup stays open: lack of cash offers a jump to the cash shop,
            // and any other result code shows the generic database-failure popup.
            if (res.IsReturnFail == true)
            {
                if (res.IsReturn((int)EResultCode.ERROR_NOT_ENOUGH_CASH) == true)
                {
                    PopupCamera popupFail = PopupCamera.Instantiate();
                    popupFail.m_delegateHide = delegate(PopupCamera a)
                    {
                    };
                    popupFail.m_delegateCommand = delegate(PopupCamera popup, bool yes)
                    {
                        popupFail.Hide();

                        if (yes == false)
                            return;

                        PopupCashV2Camera cashPopup = PopupCashV2Camera.InstantiateCashShop();
                        cashPopup.m_delegateClose = delegate()
                        {
                        };
                        cashPopup.Show();

                    };
                    popupFail.m_textContents.LocalizedText = "#BuyWaitFail_NotEnoughCash";
                    popupFail.m_buttonYes.LocalizedText = "#ButtonGetMoreCash";
                    popupFail.Show();
                }
                else
                {
                    PopupCamera.InstantiateErrorResDbFail();
                }
                return;
            }
            
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);
			
			// After a successful purchase each box starts a discount event if it is not already
			// running: box 02 starts EV_DC1, box 03 and 04 start EV_DC2 and end their own pack,
			// and any other ID starts EV_DC2.
			switch(req.m_strItemID)
			{
				case "box_0001_02":
					if(!EventInfo.IsExistEvent("EV_DC1"))
					{
						EventInfo.StartEvent("EV_DC1");
					}
					break;
				case "box_0001_03":
					if(!EventInfo.IsExistEvent("EV_DC2"))
					{
						EventInfo.StartEvent("EV_DC2");
					}
					if(EventInfo.IsExistEvent("EV_PACK3"))
					{
						EventInfo.EndEvent("EV_PACK3");
					}
					break;
				case "box_0001_04":
					if(!EventInfo.IsExistEvent("EV_DC2"))
					{
						EventInfo.StartEvent("EV_DC2");
					}
					if(EventInfo.IsExistEvent("EV_PACK4"))
					{
						EventInfo.EndEvent("EV_PACK4");
					}
					break;
				default:
					if(!EventInfo.IsExistEvent("EV_DC2"))
					{
						EventInfo.StartEvent("EV_DC2");
					}
					break;
			}
            
            popupEvent2.Hide();
            
            
            // The event popup is hidden first, then the completion popup follows after a short
            // delay.
            StartCoroutine(BuyEventItemAfter(req.m_strItemID));
        });
    }

	/// <summary>
	/// Waits 0.5 seconds of scaled game time, then shows the purchase-complete popup with the
	/// item's localized name. Closing it offers the account-link prompt to guest users.
	/// </summary>
	IEnumerator BuyEventItemAfter(string strItemID)
	{
		yield return new WaitForSeconds(0.5f);

		PopupEventCompleteCamera popup = PopupEventCompleteCamera.Instantiate();
		
		string strCash = Localization.Get("#Cash");
		string strComplete = Localization.Get("#EventComplete", strCash);
		
		string strItemName = Localization.Get(strItemID);
		string strConfirm = Localization.Get("#EventConfirm", strItemName);
		
		popup.Init(strItemID, "#DailyBonusSuccessTitle", strComplete, strConfirm);
		
		popup.m_delClose = delegate()
		{
            if (Hub2Manager.Instance.IsGuest)
            {
                ShowPopup_RecommendHub();
            }
		};
		
		popup.Show();
	}

    /// <summary>
    /// Defers the account-link prompt by the same 0.5-second wait used by the coroutine it starts.
    /// </summary>
    private void ShowPopup_RecommendHub()
    {
        if (D.L) Debug.Log("ShowPopup_RecommendHub");
        StartCoroutine(ShowPopup_RecommendHubAfter());
    }

    /// <summary>
    /// Second chance for guests who chose "later": bYes2 opens the hub login view, and bYes1 only
    /// closes the popup.
    /// </summary>
    private void ShowReconfirm()
    {
        PopupSimpleConfirmCamera popup = PopupSimpleConfirmCamera.Instantiate();
        popup.Init("#GuestReconfirmTitle", "#GuestReconfirmDesc", "#GuestReconfirmInfo", "#GuestReconfirmWarning");
        popup.Show();

        popup.m_delCommand = delegate(PopupSimpleConfirmCamera p, bool bYes1, bool bYes2)
        {
            p.Hide();

            if (bYes1)
            {

            }
            else if (bYes2)
            {
                PluginManager.Instance.ShowHubLoginView();
            }
        };
    }

    /// <summary>
    /// Shows the guest purchase prompt with a reward preview; "later" leads to ShowReconfirm, yes
    /// opens the hub login view, and any other answer just closes it.
    /// </summary>
    IEnumerator ShowPopup_RecommendHubAfter()
    {
        yield return new WaitForSeconds(0.5f);

        PopupConfirmCamera popup = PopupConfirmCamera.Instantiate();
        popup.Init("#GuestBuyInAppTitle", "#GuestBuyInAppDesc");
        popup.SetReward("Ie_9996_01", 10, 5);
        popup.ShowNow();
        popup.m_delCommand = delegate(PopupConfirmCamera p, bool bLater, bool bYes)
        {
            p.Hide();

            if (bLater)
            {
                ShowReconfirm();
            }
            else
            {
                if (bYes)
                {
                    PluginManager.Instance.ShowHubLoginView();
                }
            }
        };
    }

    /// <summary>
    /// Ignored during the in-game tutorial; toggles the left equipment panel and saves the state
    /// for the next master BeginShow.
    /// </summary>
    void OnTapLeftArrow()
	{
		if (D.L) Debug.Log("OnTapLeftArrow");
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd) return;
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		m_aniLeft.Show(!m_aniLeft.IsShow);
		
		IsShowLeft = m_aniLeft.IsShow;
	}
	
	/// <summary>
	/// Equipment, key and shop taps play the press sound and forward the matching EQUIP_UI_EVENT to
	/// the stored handler, which must already be set.
	/// </summary>
	void OnTapRodIcon()
	{
		if (D.L) Debug.Log("OnTapRodIcon");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegeateEvent(EQUIP_UI_EVENT.TapRod);
	}
	
	void OnTapReelIcon()
	{
		if (D.L) Debug.Log("OnTapReelIcon");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegeateEvent(EQUIP_UI_EVENT.TapReel);
	}
	
	void OnTapLureIcon()
	{
		if (D.L) Debug.Log("OnTapLureIcon");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegeateEvent(EQUIP_UI_EVENT.TapLure);
	}
	
	void OnTapLineIcon()
	{
		if (D.L) Debug.Log("OnTapLineIcon");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegeateEvent(EQUIP_UI_EVENT.TapLine);
	}
	
	void OnTapKeysIcon()
	{
		if (D.L) Debug.Log("OnTapKeysIcon");
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegeateEvent(EQUIP_UI_EVENT.TapKeys);
	}
	
	/// <summary>
	/// Tutorial arrow created by InitTutArrow; the first shop tap destroys it.
	/// </summary>
	Transform m_tmTutArrow = null;
	void OnTapShopIcon()
	{
		if (D.L) Debug.Log("OnTapShopIcon");
		
		if (m_tmTutArrow != null)
			DestroyImmediate(m_tmTutArrow.gameObject);
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		m_delegeateEvent(EQUIP_UI_EVENT.TapShop);
	}
	
	/// <summary>
	/// Opens the cash-priced daily-quest refresh popup; ShowRefreshPopup ignores the tap if one is
	/// already open.
	/// </summary>
	void OnTapRefreshQuest()
	{
        ShowRefreshPopup();
	}
	
	/// <summary>
	/// When the current map has no quest in progress but a main quest is in progress elsewhere,
	/// only an info popup about it is shown. Otherwise the quest popup opens in main-quest mode,
	/// unless it is already visible.
	/// </summary>
	void OnTapMainQuest()
	{
        if(QuestInfo.Instance.GetDoingQuest(MapInfo.currentMap.m_strID) == null)
        {
            string strPrevMainQuestInfo = GetPrevMainQuestInfo();
            if(strPrevMainQuestInfo != string.Empty)
            {
                PopupCamera popup = PopupCamera.Instantiate();
                popup.m_textContents.LocalizedText = strPrevMainQuestInfo;
                popup.m_buttonYes.LocalizedText = "#ButtonOK";
                popup.m_delegateCommand = delegate(PopupCamera p, bool yes)
                {
                    p.Hide();
                };
                popup.Show();
                return;
            }
        }

		if (PopupQuestV2Camera.Instance != null)
		{
			if (PopupQuestV2Camera.Instance.IsShow)
			{
				if (D.L) Debug.Log("Quest popup already show");
				return;
			}
			
			// The talking flag is cleared before switching the popup to main-quest mode.
			QuestInfo.m_bTalking = false;
			PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.CurrMainQuest);
			PopupQuestV2Camera.Instance.Show();
		}	
	}
	
	/// <summary>
	/// Each daily quest entry opens the shared quest popup in its own mode; a tap while the popup
	/// is visible is ignored.
	/// </summary>
	void OnTapDailyQuest1()
	{
		if (PopupQuestV2Camera.Instance != null)
		{
			if (PopupQuestV2Camera.Instance.IsShow)
			{
				if (D.L) Debug.Log("Quest popup already show");
				return;
			}
			
			PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.CurrDailyQuest1);
			PopupQuestV2Camera.Instance.Show();
		}		
	}
	
	void OnTapDailyQuest2()
	{
		if (PopupQuestV2Camera.Instance != null)
		{
			if (PopupQuestV2Camera.Instance.IsShow)
			{
				if (D.L) Debug.Log("Quest popup already show");
				return;
			}
			PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.CurrDailyQuest2);
			PopupQuestV2Camera.Instance.Show();
		}	
	}
	
	void OnTapDailyQuest3()
	{
		if (PopupQuestV2Camera.Instance != null)
		{
			if (PopupQuestV2Camera.Instance.IsShow)
			{
				if (D.L) Debug.Log("Quest popup already show");
				return;
			}
			PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.CurrDailyQuest3);
			PopupQuestV2Camera.Instance.Show();
		}	
	}
	
	/// <summary>
	/// Booster taps forward their event without playing a sound, unlike the equipment buttons.
	/// </summary>
	void OnGoldBooster()
	{		
		m_delegeateEvent(EQUIP_UI_EVENT.TapBooster1);
	}
	
	void OnExpBooster()
	{		
		m_delegeateEvent(EQUIP_UI_EVENT.TapBooster2);
	}
	
	void OnRareBooster()
	{		
		m_delegeateEvent(EQUIP_UI_EVENT.TapBooster3);
	}
	
	/// <summary>
	/// Public entry for showing or hiding the whole UI; the master animation's callback then
	/// handles the individual panels.
	/// </summary>
	public void Show(bool b)
	{
		m_aniNotFighting.Show(b);
	}
	
	/// <summary>
	/// Works in two passes. First it destroys any icon whose stored name no longer matches the
	/// current equipment or booster ID. Then it builds an icon for every empty slot from the data
	/// found through EquipInfo's last-used IDs and sets each outline colour from the item grade. It
	/// also captures the equipped UIDs for UpdateEquipItemCount.
	/// </summary>
	void LoadCurrentEquipItemIcon()
	{
		ItemRodData rodCurrent = GameData.GetItemRod(EquipInfo.m_strLastRodID);
		ItemReelData reelCurrent = GameData.GetItemReel(EquipInfo.m_strLastReelID);
		ItemLineData lineCurrent = GameData.GetItemLine(EquipInfo.m_strLastLineID);
		ItemBaitData lureCurrent = GameData.GetItemLure(EquipInfo.m_strLastLureID);
		
		m_nCurrRodUID = UserInfo.Data.m_equipment.m_nRodUID;
		m_nCurrReelUID = UserInfo.Data.m_equipment.m_nReelUID;
		m_nCurrLineUID = UserInfo.Data.m_equipment.m_nLineUID;
		m_nCurrLureUID = UserInfo.Data.m_equipment.m_nLureUID;
		
		// The mismatch check compares the icon's name with EquipInfo.currentRod; no current rod
		// also removes the icon.
		if (m_objRodIcon != null)
		{
			ItemRodData data = EquipInfo.currentRod;
			string strID = m_objRodIcon.name;
			
			bool bDestroy = false;
			if (data != null)
			{
				if (strID != data.m_strID)
					bDestroy = true;
			}
			else
				bDestroy = true;
			
			if (bDestroy)
			{
				// Destroy takes effect at the end of the frame, so the field is cleared
				// immediately for the creation pass below to see an empty slot.
				Destroy(m_objRodIcon);
				m_objRodIcon = null;
			}
		}
		
		if (m_objReelIcon != null)
		{
			ItemReelData data = EquipInfo.currentReel;
			string strID = m_objReelIcon.name;
			
			bool bDestroy = false;
			if (data != null)
			{
				if (strID != data.m_strID)
					bDestroy = true;
			}
			else
				bDestroy = true;
			
			if (bDestroy)
			{
				Destroy(m_objReelIcon);
				m_objReelIcon = null;
			}
		}
		
		if (m_objLineIcon != null)
		{
			string strID = m_objLineIcon.name;
			ItemLineData data = EquipInfo.currentLine;
			if (data == null || (data != null && data.m_strID != strID))
			{
				Destroy(m_objLineIcon);
				m_objLineIcon = null;
			}
		}
		
		if (m_objLureIcon != null)
		{
			string strID = m_objLureIcon.name;
			ItemBaitData data = EquipInfo.currentLure;
			if (data == null || (data != null && data.m_strID != strID))
			{
				Destroy(m_objLureIcon);
				m_objLureIcon = null;
			}	
		}
		
		// Booster icons are compared by name with the ID UserInfo currently reports for that slot.
		if (m_objBoosterIcon_1 != null)
		{
			string strID = m_objBoosterIcon_1.name;
			string strIDCurrent = UserInfo.Instance.GetEquipBoosterID_1();
			
			if (strID != strIDCurrent)
			{
				Destroy(m_objBoosterIcon_1);
				m_objBoosterIcon_1 = null;
			}	
		}
		
		if (m_objBoosterIcon_2 != null)
		{
			string strID = m_objBoosterIcon_2.name;
			string strIDCurrent = UserInfo.Instance.GetEquipBoosterID_2();
			
			if (strID != strIDCurrent)
			{
				Destroy(m_objBoosterIcon_2);
				m_objBoosterIcon_2 = null;
			}	
		}
		
		if (m_objBoosterIcon_3 != null)
		{
			string strID = m_objBoosterIcon_3.name;
			string strIDCurrent = UserInfo.Instance.GetEquipBoosterID_3();
			
			if (strID != strIDCurrent)
			{
				Destroy(m_objBoosterIcon_3);
				m_objBoosterIcon_3 = null;
			}	
		}
		
		// A failed prefab load only logs and leaves the slot null, so the next Refresh tries
		// again.
		if (rodCurrent != null && m_objRodIcon == null)
		{
			string strIconPath = GameData.GetIconPath(rodCurrent);
			
			Object objF = Resources.Load(strIconPath);
			if (objF == null)
			{
				if (D.L) Debug.LogError("InGameEquipUI3 fail: rod icon load fail, path=" + strIconPath);
			}
			else
			{
				GameObject objIcon = Instantiate(objF) as GameObject;
				objIcon.transform.parent = m_btnRod.transform;
				objIcon.transform.localPosition = posIcon;
				objIcon.transform.localScale = scaleIcon;
				objIcon.name = rodCurrent.m_strID;
				UnityUtil.ResizeIcon(objIcon);
				
				m_objRodIcon = objIcon;
			}
		}
		
		// Outline colour follows the item grade, or gray when no rod data was found.
		if (rodCurrent != null)
			m_imgRodOutline.Color = ShopInfo.GetGradeOutlineColor(rodCurrent.m_iGrade);
		else
			m_imgRodOutline.Color = ShopInfo.colorGray;
		
		if (reelCurrent != null && m_objReelIcon == null)
		{
			string strIconPath = GameData.GetIconPath(reelCurrent);
			
			Object objF = Resources.Load(strIconPath);
			if (objF == null)
			{
				if (D.L) Debug.LogError("InGameEquipUI3 fail: reel icon load fail, path=" + strIconPath);
			}
			else
			{
				GameObject objIcon = Instantiate(objF) as GameObject;
				objIcon.transform.parent = m_btnReel.transform;
				objIcon.transform.localPosition = posIcon;
				objIcon.transform.localScale = scaleIcon;
				objIcon.name = reelCurrent.m_strID;
				UnityUtil.ResizeIcon(objIcon);
				
				m_objReelIcon = objIcon;
			}
		}
		
		if (reelCurrent != null)
			m_imgReelOutline.Color = ShopInfo.GetGradeOutlineColor(reelCurrent.m_iGrade);
		else
			m_imgReelOutline.Color = ShopInfo.colorGray;
		
		if (lineCurrent != null && m_objLineIcon == null)
		{
			string strIconPath = GameData.GetIconPath(lineCurrent);
			
			Object objF = Resources.Load(strIconPath);
			if (objF == null)
			{
				if (D.L) Debug.LogError("InGameEquipUI3 fail: line icon load fail, path=" + strIconPath);
			}
			else
			{
				GameObject objIcon = Instantiate(objF) as GameObject;
				objIcon.transform.parent = m_btnLine.transform;
				objIcon.transform.localPosition = posIcon;
				objIcon.transform.localScale = scaleIcon;
				objIcon.name = lineCurrent.m_strID;
				UnityUtil.ResizeIcon(objIcon);
				
				m_objLineIcon = objIcon;
			}
		}
		
		if (lineCurrent != null)
			m_imgLineOutline.Color = ShopInfo.GetGradeOutlineColor(lineCurrent.m_iGrade);
		else
			m_imgLineOutline.Color = ShopInfo.colorGray;
		
		if (lureCurrent != null && m_objLureIcon == null)
		{
			string strIconPath = GameData.GetIconPath(lureCurrent);
			
			Object objF = Resources.Load(strIconPath);
			if (objF == null)
			{
				if (D.L) Debug.LogError("InGameEquipUI3 fail: lure icon load fail, path=" + strIconPath);
			}
			else
			{
				GameObject objIcon = Instantiate(objF) as GameObject;
				objIcon.transform.parent = m_btnLure.transform;
				objIcon.transform.localPosition = posIcon;
				objIcon.transform.localScale = scaleIcon;
				objIcon.name = lureCurrent.m_strID;
				UnityUtil.ResizeIcon(objIcon);
				
				m_objLureIcon = objIcon;
			}
		}
		
		if (lureCurrent != null)
			m_imgLureOutline.Color = ShopInfo.GetGradeOutlineColor(lureCurrent.m_iGrade);
		else
			m_imgLureOutline.Color = ShopInfo.colorGray;
		
		// Booster icons sit one unit toward the camera. The ID "bs_0000_01" is drawn at 25% alpha
		// and 0.48 scale with a half-transparent outline; any other ID gets icon scale and an
		// opaque outline.
		if (m_objBoosterIcon_1 == null)
		{
			string strBoosterID = UserInfo.Instance.GetEquipBoosterID_1();
			string strBoosterIcon = GameData.GetEtcIconPath(strBoosterID);
			
			Object objFb = Resources.Load(strBoosterIcon);
			if (objFb == null)
			{
				if (D.L) Debug.LogError("InGameEquipUI3 fail: booster1 icon load fail, id=" + strBoosterID + ",path=" + strBoosterIcon);
			}
			else
			{
				GameObject objIcon = Instantiate(objFb) as GameObject;
				objIcon.transform.parent = m_btnBooster_1.transform;
				objIcon.transform.localPosition = new Vector3(0f, 0f, -1f);
				objIcon.transform.localScale = scaleIcon;
				UnityUtil.ResizeIcon(objIcon);
				
				if (strBoosterID == "bs_0000_01")
				{
					objIcon.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.25f);
					objIcon.transform.localScale = new Vector3(0.48f, 0.48f, 1f);
					m_imgBoosterOutline_1.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.5f);
				}
				else
				{
					objIcon.transform.localScale = scaleIcon;
					m_imgBoosterOutline_1.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 1f);
				}
				
				objIcon.name = strBoosterID;
				
				m_objBoosterIcon_1 = objIcon;
			}
		}
		
		if (m_objBoosterIcon_2 == null)
		{
			string strBoosterID_2 = UserInfo.Instance.GetEquipBoosterID_2();
			string strBoosterIcon_2 = GameData.GetEtcIconPath(strBoosterID_2);
			
			Object objF2 = Resources.Load(strBoosterIcon_2);
			if (objF2 == null)
			{
				if (D.L) Debug.LogError("InGameEquipUI3 fail: booster2 icon load fail, id=" + strBoosterID_2 + ",path=" + strBoosterIcon_2);
			}
			else
			{
				GameObject objIcon2 = Instantiate(objF2) as GameObject;
				objIcon2.transform.parent = m_btnBooster_2.transform;
				objIcon2.transform.localPosition = new Vector3(0f, 0f, -1f);
				objIcon2.transform.localScale = scaleIcon;
				UnityUtil.ResizeIcon(objIcon2);
				
				if (strBoosterID_2 == "bs_0000_01")
				{
					objIcon2.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.25f);
					objIcon2.transform.localScale = new Vector3(0.48f, 0.48f, 1f);
					m_imgBoosterOutline_2.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.5f);
				}
				else
				{
					objIcon2.transform.localScale = scaleIcon;
					m_imgBoosterOutline_2.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 1f);
				}
				
				objIcon2.name = strBoosterID_2;
				
				m_objBoosterIcon_2 = objIcon2;
			}
		}
		
		if (m_objBoosterIcon_3 == null)
		{
			string strBoosterID_3 = UserInfo.Instance.GetEquipBoosterID_3();
			string strBoosterIcon_3 = GameData.GetEtcIconPath(strBoosterID_3);
			
			Object objF3 = Resources.Load(strBoosterIcon_3);
			if (objF3 == null)
			{
				if (D.L) Debug.LogError("InGameEquipUI3 fail: booster3 icon load fail, id=" + strBoosterID_3 + ",path=" + strBoosterIcon_3);
			}
			else
			{
				GameObject objIcon3 = Instantiate(objF3) as GameObject;
				objIcon3.transform.parent = m_btnBooster_3.transform;
				objIcon3.transform.localPosition = new Vector3(0f, 0f, -1f);
				UnityUtil.ResizeIcon(objIcon3);
				
				if (strBoosterID_3 == "bs_0000_01")
				{
					objIcon3.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.25f);
					objIcon3.transform.localScale = new Vector3(0.48f, 0.48f, 1f);
					m_imgBoosterOutline_3.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.5f);
				}
				else
				{
					objIcon3.transform.localScale = scaleIcon;
					m_imgBoosterOutline_3.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 1f);
				}
				
				objIcon3.name = strBoosterID_3;
				
				m_objBoosterIcon_3 = objIcon3;
			}
		}
	}

	/// <summary>
	/// Refreshes the text and warning covers on each equipment button, the booster counts and the
	/// key total. It reads the UIDs captured by LoadCurrentEquipItemIcon, so it must run after it.
	/// </summary>
	private void UpdateEquipItemCount()
	{
		long nUID;
		UIButton btn;
		GameObject objRed;
		GameObject objYellow;
		
		nUID = m_nCurrRodUID;
		btn = m_btnRod;
		objRed = m_imgRodRed;
		objYellow = m_imgRodYellow;
		
		// Every slot is reset to no text and both covers on layer 14 before its checks, so an
		// unequipped slot shows nothing.
		m_textRodUpNum.Text = string.Empty;
		btn.Text = string.Empty;
		objYellow.layer = 14;
		objRed.layer = 14;
		
		if (UserInfo.Instance.IsExists(nUID))
		{
			FishingItem item = UserInfo.Instance.GetItem(nUID);
			
			if (item.m_iUpgrade > 0)
			{
				m_textRodUpNum.Text = string.Format("+{0}", item.m_iUpgrade);
			}
			
			ItemRodData data = GameData.GetItemRod(item.m_strItemID);
			if (data != null)
			{				
				if (GameData.IsConsumable(item.m_strItemID) == true)
				{
					// Durability ratio: above 0.2 neither cover changes, above 0 up to 0.2 the
					// yellow cover moves to layer 13, and 0 or less moves the red one. Example: 15
					// of 100 gives 0.15 and the yellow cover.
					float fRatio = (float)item.m_iCount / (float)data.m_iMaxDuration;
					
					if (fRatio > 0.2f)
					{
						objYellow.layer = 14;
						objRed.layer = 14;
					}
					else if (fRatio > 0f)
					{
						objYellow.gameObject.layer = 13;
						objRed.gameObject.layer = 14;
					}
					else
					{
						objYellow.gameObject.layer = 14;
						objRed.gameObject.layer = 13;
					}
					
					// Repairable items show "count/max", for example "15/100"; others show only
					// the count.
					if (data.m_bRepairable)
					{
						btn.Text = string.Format("{0}/{1}", item.m_iCount, data.m_iMaxDuration);
					}
					else
					{
						btn.Text = string.Format("{0}", item.m_iCount);
					}
				}
			}
		}
		
		nUID = m_nCurrReelUID;
		btn = m_btnReel;
		objRed = m_imgReelRed;
		objYellow = m_imgReelYellow;
		
		m_textReelUpNum.Text = string.Empty;
		btn.Text = string.Empty;
		objYellow.layer = 14;
		objRed.layer = 14;
		
		if (UserInfo.Instance.IsExists(nUID))
		{
			FishingItem item = UserInfo.Instance.GetItem(nUID);
			
			if (item.m_iUpgrade > 0)
			{
				m_textReelUpNum.Text = string.Format("+{0}", item.m_iUpgrade);
			}
			
			ItemReelData data = GameData.GetItemReel(item.m_strItemID);
			if (data != null)
			{				
				if (GameData.IsConsumable(item.m_strItemID) == true)
				{
					float fRatio = (float)item.m_iCount / (float)data.m_iMaxDuration;
					
					if (fRatio > 0.2f)
					{
						objYellow.layer = 14;
						objRed.layer = 14;
					}
					else if (fRatio > 0f)
					{
						objYellow.gameObject.layer = 13;
						objRed.gameObject.layer = 14;
					}
					else
					{
						objYellow.gameObject.layer = 14;
						objRed.gameObject.layer = 13;
					}
					
					if (data.m_bRepairable)
					{
						btn.Text = string.Format("{0}/{1}", item.m_iCount, data.m_iMaxDuration);
					}
					else
					{
						btn.Text = string.Format("{0}", item.m_iCount);
					}
				}
			}	
		}
		
		nUID = m_nCurrLineUID;
		btn = m_btnLine;		
		objRed = m_imgLineRed;
		objYellow = m_imgLineYellow;
		
		btn.Text = string.Empty;
		objYellow.layer = 14;
		objRed.layer = 14;
		
		// Unlike rod and reel, line and lure show "x{count}" by default: with no item at that UID
		// the count stays 0 and the red cover moves to layer 13. Text is suppressed only when the
		// item exists but has no line data or is not consumable.
		int iCount = 0;
		bool bShowCount = true;
		if (UserInfo.Instance.IsExists(nUID))
		{
			FishingItem item = UserInfo.Instance.GetItem(nUID);
			iCount = item.m_iCount;
			
			ItemLineData data = GameData.GetItemLine(item.m_strItemID);
			if (data == null || GameData.IsConsumable(item.m_strItemID) == false)
			{
				bShowCount = false;
			}
		}
		if (bShowCount)
		{
			btn.Text = string.Format("x{0}", iCount);
			// Counts of 5 or more and counts from 1 to 4 both leave the covers on layer 14; only a
			// count of 0 changes the red cover.
			if (iCount >= 5)
			{
				objYellow.layer = 14;
				objRed.layer = 14;
			}
			else if (iCount > 0)
			{
				objYellow.layer = 14;
				objRed.layer = 14;
			}
			else
			{
				objYellow.layer = 14;
				objRed.layer = 13;
			}
		}
	
		nUID = m_nCurrLureUID;
		btn = m_btnLure;
		objRed = m_imgLureRed;
		objYellow = m_imgLureYellow;
		
		btn.Text = string.Empty;
		objYellow.layer = 14;
		objRed.layer = 14;
		
		iCount = 0;
		bShowCount = true;
		if (UserInfo.Instance.IsExists(nUID))
		{
			FishingItem item = UserInfo.Instance.GetItem(nUID);
			iCount = item.m_iCount;
			
			ItemBaitData data = GameData.GetItemLure(item.m_strItemID);
			if (data == null || GameData.IsConsumable(item.m_strItemID) == false)
			{
				bShowCount = false;
			}
		}
		
		if (bShowCount)
		{
			btn.Text = string.Format("x{0}", iCount);
			if (iCount >= 5)
			{
				objYellow.layer = 14;
				objRed.layer = 14;
			}
			else if (iCount > 0)
			{
				objYellow.layer = 14;
				objRed.layer = 14;
			}
			else
			{
				objYellow.layer = 14;
				objRed.layer = 13;
			}
		}
		
		// Booster counts show as "xN" with white text and a black outline; 5 or fewer moves the
		// yellow cover to layer 13 (for example 3), and 0 clears the text and the cover.
		int iBoosterCount = UserInfo.Instance.GetEquipBoosterCount_1();
		if (iBoosterCount > 0)
		{
			m_btnBooster_1.Text = string.Format("x{0}", iBoosterCount);
			m_btnBooster_1.OutlineTextColor = Color.white;
			m_btnBooster_1.OutlineLineColor = Color.black;
			
			if (iBoosterCount <= 5)
			{
				m_imgBoosterCoverYellow_1.gameObject.layer = 13;
			}
			else
			{
				m_imgBoosterCoverYellow_1.gameObject.layer = 14;
			}
		}
		else
		{
			m_btnBooster_1.Text = string.Empty;
			m_imgBoosterCoverYellow_1.gameObject.layer = 14;
		}
		
		iBoosterCount = UserInfo.Instance.GetEquipBoosterCount_2();
		if (iBoosterCount > 0)
		{
			m_btnBooster_2.Text = string.Format("x{0}", iBoosterCount);
			m_btnBooster_2.OutlineTextColor = Color.white;
			m_btnBooster_2.OutlineLineColor = Color.black;
			
			if (iBoosterCount <= 5)
			{
				m_imgBoosterCoverYellow_2.gameObject.layer = 13;
			}
			else
			{
				m_imgBoosterCoverYellow_2.gameObject.layer = 14;
			}
		}
		else
		{
			m_btnBooster_2.Text = string.Empty;
			m_imgBoosterCoverYellow_2.gameObject.layer = 14;
		}
		
		iBoosterCount = UserInfo.Instance.GetEquipBoosterCount_3();
		if (iBoosterCount > 0)
		{
			m_btnBooster_3.Text = string.Format("x{0}", iBoosterCount);
			m_btnBooster_3.OutlineTextColor = Color.white;
			m_btnBooster_3.OutlineLineColor = Color.black;
			
			if (iBoosterCount <= 5)
			{
				m_imgBoosterCoverYellow_3.gameObject.layer = 13;
			}
			else
			{
				m_imgBoosterCoverYellow_3.gameObject.layer = 14;
			}
		}
		else
		{
			m_btnBooster_3.Text = string.Empty;
			m_imgBoosterCoverYellow_3.gameObject.layer = 14;
		}
		
		// The keys button shows the sum of the three gacha ticket counts, for example 2 + 1 + 0
		// shown as "x3".
		int iKeyCount = UserInfo.Data.m_iGachaTicket + UserInfo.Data.m_iGachaGoldTicket + UserInfo.Data.m_iGachaCashTicket;
		
		m_btnKeys.Text = string.Format("x{0}", iKeyCount);
	}
	
	/// <summary>
	/// Loads and instantiates the arrow effect prefab; the caller owns the returned transform and
	/// decides where it goes.
	/// </summary>
	private Transform LoadArrow()
	{
		if (D.L) Debug.LogWarning("LoadArrow");
		
		Object objF = Resources.Load("Effect/Prefabs/feb_arrow_01");
		if (objF == null)
			if (D.L) Debug.LogError("feb_arrow_01 load error");
		
		GameObject objEff = Instantiate(objF) as GameObject;
		return objEff.transform;
	}
	
	/// <summary>
	/// Places the tutorial arrow on the shop button, turned -90° around z and offset 12 units right
	/// and one toward the camera; OnTapShopIcon removes it.
	/// </summary>
	public void InitTutArrow()
	{
		m_tmTutArrow = LoadArrow();
		
		Quaternion qua = Quaternion.identity;
		qua.eulerAngles = new Vector3(0f, 0f, -90f);
		
		m_tmTutArrow.parent = m_btnShop.transform;
		m_tmTutArrow.rotation = qua;
		m_tmTutArrow.localPosition = new Vector3(12f, 0f, -1f);
	}
	
	/// <summary>
	/// Keeps the shop button's saved x and y but moves it to z = -12 so it sits in front of other
	/// UI during the tutorial; ResetShopButtonInTutorial undoes this.
	/// </summary>
	public void ActiveShopButtonInTutorial()
	{
		Vector3 vPos = m_vOriginShopPos;
		vPos.z = -12f;
		m_btnShop.transform.localPosition = vPos;
	}
	
	public void ResetShopButtonInTutorial()
	{
		if (D.L) Debug.LogWarning("ResetShopButtonInTutorial");
		
		m_btnShop.transform.localPosition = m_vOriginShopPos;
	}
	
	/// <summary>
	/// Scans the in-progress quest list and keeps the last main quest found. It builds a localized
	/// notice from that quest's map name key (map ID + "_Name") and its "#" + quest ID text, or
	/// returns an empty string when there is none, which OnTapMainQuest treats as "no notice".
	/// </summary>
	private string GetPrevMainQuestInfo()
	{
		string strInfo = string.Empty;

		List<QuestDataAndParam> doingQuest = QuestInfo.Instance.GetDoingQuestList();

		QuestDataAndParam prevQuest = null;
		foreach(QuestDataAndParam qp in doingQuest)
		{
			if (qp.Type == QuestType.MainQuest)
			{
				prevQuest = qp;
			}
		}

        if (prevQuest != null)
        {
            string strMapFrom = prevQuest.m_data.m_strMap;
            string strMapFromName = Localization.Get(strMapFrom + "_Name");

            string strPrevQuestId = prevQuest.m_param.m_strQuestID;
            string strPrevQuestInfo = Localization.Get("#" + strPrevQuestId);

            strInfo = Localization.Get("#PrevMainQuestExist", strMapFromName, strPrevQuestInfo);
        }

		return strInfo;
	}
	
	/// <summary>
	/// Shows the current map name and the main quest in progress there, or an already-complete
	/// message when there is none.
	/// </summary>
	private void SetMainQuest()
	{
		string strCurrMap = MapInfo.currentMap.m_strID;
		
		QuestDataAndParam qp = QuestInfo.Instance.GetDoingQuest(strCurrMap);

		m_textMapName.LocalizedText = Localization.GetMapName(MapInfo.currentMap);

		if (qp != null)
		{
			m_objMainQuest.SetActive(true);
			
			int iParam;
			int.TryParse(qp.m_param.m_strParam, out iParam);
			int iPerform;
			int.TryParse(qp.m_data.m_strPerformParam, out iPerform);

            QuestDataAndParam currQp = QuestInfo.Instance.GetDoingQuest(strCurrMap);

            // The condition text comes as a two-item array: the quest line first, the progress
            // line second.
            string[] condition = currQp.GetConditionText(false);
            string condition0 = condition[0];
            string condition1 = condition[1];

			// The text is first laid out in the hidden dummy label to measure its width. Over 38
			// shrinks the real label to 3.8 and over 35 to 4.0; 35 or less keeps whatever size it
			// already had. Example: width 36 gives 4.0.
			Localization.SetSpriteText(m_textDummySize5, condition0);
			if(m_textDummySize5.TotalWidth > 38)
			{
				m_textMainQuest.SetCharacterSize(3.8f);
			}
			else if(m_textDummySize5.TotalWidth > 35)
			{
				m_textMainQuest.SetCharacterSize(4.0f);
			}
			
			Localization.SetSpriteText(m_textMainQuest, condition0);
			Localization.SetSpriteText(m_textMainCondition, condition1);

			m_textPrevMainQuestInfo.LocalizedText = string.Empty;
		}
		else
		{
			// The quest entry and its cover are set to layers 13 and 14 throughout their
			// hierarchies, and the text is reset to size 3 with the completion message.
			UnityUtil.SetLayerRecursively(m_objMainQuest.transform, 13);
			UnityUtil.SetLayerRecursively(m_objMainQuestCover.transform, 14);

			m_textMainQuest.characterSize = 3f;
			m_textMainQuest.LocalizedText = "#MainQuest_Already_Complete";
			m_textMainCondition.LocalizedText = string.Empty;
			m_textPrevMainQuestInfo.LocalizedText = string.Empty;
		}
	}

    /// <summary>
    /// Quest categories such as gold, item, gacha and friend actions count as doable on any map, so
    /// SetDailyQuest draws them in white.
    /// </summary>
    private bool CheckDailyQuestMapAll(QuestDataAndParam qp)
    {
        if (qp.m_data.m_strCategory == "gold" ||
            qp.m_data.m_strCategory == "item" ||
            qp.m_data.m_strCategory == "gacha" ||
            qp.m_data.m_strCategory == "friendinvite" ||
            qp.m_data.m_strCategory == "friendvisit")
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Reads the first three daily quests and so needs at least three entries. When all are
	/// complete the list is hidden and the refresh button shown. Otherwise each entry is white when
	/// it can be done on the current map and grey when it cannot, and completed entries get a
	/// strike-through line.
	/// </summary>
	private void SetDailyQuest()
	{
		bool bAllComplete = true;
		List<QuestDataAndParam> dailyList = QuestInfo.Instance.GetDaily();
		bool[] bArrayIsComplete = new bool[3];
		for (int i = 0; i < 3; i++)
		{
			bArrayIsComplete[i] = dailyList[i].IsComplete;
			if (bArrayIsComplete[i] == false)
			{
				bAllComplete = false;
			}
		}

		if (bAllComplete == true)
		{
			m_objDailyQuestParent.SetActive(false);

			ShowRefreshQuestBtn(true);
		}
		else
		{
			m_objDailyQuestParent.SetActive(true);
			
			ShowRefreshQuestBtn(false);

			Color cYellow = Color.grey;
			Color cWhite = Color.white;
			Color[] cArray = new Color[3];
			
			QuestDataAndParam qc = null;
			for (int i = 0; i < 3; i++)
			{
				qc = dailyList[i];
				
				// A quest counts as available here when it targets all maps, its map ID matches
				// the current map ignoring case, or its category is map-free.
				if (qc.CheckTargetAll(qc.m_data.m_strMap) == true || 
                    string.Compare(qc.m_data.m_strMap, MapInfo.currentMap.m_strID, ignoreCase: true) == 0 ||
                    CheckDailyQuestMapAll(qc) == true)
				{				
					cArray[i] = cWhite;
				}
				else
				{
					cArray[i] = cYellow;
				}
			}
			
			m_textDailyQuest1.Color = cArray[0];
			m_textDailyCondition1.Color = cArray[0];
			m_textDailyQuest2.Color = cArray[1];
			m_textDailyCondition2.Color = cArray[1];
			m_textDailyQuest3.Color = cArray[2];
			m_textDailyCondition3.Color = cArray[2];
		
			string[] condition = dailyList[0].GetConditionText(bArrayIsComplete[0]);
            string condition0 = condition[0];
            string condition1 = condition[1];
            Localization.SetSpriteText(m_textDailyQuest1, condition0);
            Localization.SetSpriteText(m_textDailyCondition1, condition1);

            condition = dailyList[1].GetConditionText(bArrayIsComplete[1]);
            string condition2 = condition[0];
            string condition3 = condition[1];
            Localization.SetSpriteText(m_textDailyQuest2, condition2);
            Localization.SetSpriteText(m_textDailyCondition2, condition3);

            condition = dailyList[2].GetConditionText(bArrayIsComplete[2]);
            string condition4 = condition[0];
            string condition5 = condition[1];
            Localization.SetSpriteText(m_textDailyQuest3, condition4);
            Localization.SetSpriteText(m_textDailyCondition3, condition5);
			
			// Each strike-through line is sized to its text width plus 2 (text 30 wide gives 32),
			// keeping its own height.
			m_spriteComplete1.SetSize(m_textDailyQuest1.TotalWidth + 2f, m_spriteComplete1.height);
			m_spriteComplete2.SetSize(m_textDailyQuest2.TotalWidth + 2f, m_spriteComplete2.height);
			m_spriteComplete3.SetSize(m_textDailyQuest3.TotalWidth + 2f, m_spriteComplete3.height);

			m_objDailyQuest1CompleteLine.SetActive(bArrayIsComplete[0]);
			m_objDailyQuest2CompleteLine.SetActive(bArrayIsComplete[1]);
			m_objDailyQuest3CompleteLine.SetActive(bArrayIsComplete[2]);
		}
	}
	
	/// <summary>
	/// Battle mode uses the fixed battle title and a round counter one above the relay count (relay
	/// 0 shows round 1). If no silhouette prefab exists for the fish ID it logs a warning and
	/// returns before replacing the previous silhouette or the label.
	/// </summary>
	private void SetBattleInfo()
	{
		InGameProc proc = InGameProc.Instance;
		FishingContest contest = proc.m_currContest;
		
		string strName = BattleInfo.Instance.GetFishID();	// 어종 이름
		m_textMapName.LocalizedText = "#FishingBattleTitle";

		m_textMainQuestTitle.LocalizedText = Localization.Get("#InGameBattleCount", BattleInfo.Instance.GetRelayCnt()+1);
		
		Object objF = Resources.Load("FishSilhouette/Prefabs/"+strName);
		if (objF == null)
		{
			if (D.L) Debug.LogWarning("obj error : " + contest.m_strFishID);
			return ;
		}
		
		if (m_objContestFish != null)
			DestroyImmediate(m_objContestFish);
		
		m_objContestFish = Instantiate(objF) as GameObject;
		UnityUtil.SetLayerRecursively(m_objContestFish, 13);
		
		Transform tm = m_objContestFish.transform;
		tm.parent = m_tmContestFishPos;
		tm.localPosition = new Vector3(0f, 0f, -0.1f);
		tm.localScale = new Vector3(0.95f, 0.95f, 0.95f);
		
		m_textContestFishName.LocalizedText = strName;	// 타겟 대어 이름		
	}
	
	/// <summary>
	/// Contest mode names the panel after the contest rule and shows the target fish silhouette and
	/// ID, with the same early return as SetBattleInfo when the prefab is missing.
	/// </summary>
	private void SetContestInfo()
	{
		InGameProc proc = InGameProc.Instance;
		FishingContest contest = proc.m_currContest;
		
		string strContestName = Localization.Get("#ContestRule"+contest.m_strRuleID); // 콘테스트 이름
		string strName = contest.m_strFishID;	// 어종 이름
		m_textMapName.LocalizedText = strContestName;

		m_textMainQuestTitle.LocalizedText = "#ContestTargetFish";

		Object objF = Resources.Load("FishSilhouette/Prefabs/"+strName);
		if (objF == null)
		{
			if (D.L) Debug.LogWarning("obj error : " + contest.m_strFishID);
			return ;
		}
		
		if (m_objContestFish != null)
			DestroyImmediate(m_objContestFish);
		
		m_objContestFish = Instantiate(objF) as GameObject;
		UnityUtil.SetLayerRecursively(m_objContestFish, 13);
		
		Transform tm = m_objContestFish.transform;
		tm.parent = m_tmContestFishPos;
		tm.localPosition = new Vector3(0f, 0f, -0.1f);
		tm.localScale = new Vector3(0.95f, 0.95f, 0.95f);
		
		m_textContestFishName.LocalizedText = strName;	// 타겟 대어 이름
	}
	
	/// <summary>
	/// Contest mode is checked before battle mode; both hide the daily list and refresh button,
	/// while every other mode fills the main and daily quests.
	/// </summary>
	public void RefreshQuest()
	{
		SetQuestActiveState ();

		if (InGameInfo.IsContestMode == true)
		{
			SetContestInfo();
            m_textDailyQuestTitle.LocalizedText = string.Empty;
            m_objDailyQuestParent.SetActive(false);
            ShowRefreshQuestBtn(false);
		}
		else if (InGameInfo.IsBattleMode == true)
		{
			SetBattleInfo();
            m_textDailyQuestTitle.LocalizedText = string.Empty;
            m_objDailyQuestParent.SetActive(false);
            ShowRefreshQuestBtn(false);
        }
		else
		{
			SetMainQuest();
			SetDailyQuest();
		}
	}
	
	/// <summary>
	/// Static entry for quest changes: it rebuilds the panel if an instance exists, and when a
	/// completed quest is given it records it and switches the quest popup to Complete mode.
	/// </summary>
	public static void Quest(QuestDataAndParam completeQuestData)
	{
		if (Instance != null)
		{
			Instance.RefreshQuest();
		}
		
		if (completeQuestData == null)
			return ;
		
		if (QuestInfo.Instance != null)
		{
			QuestInfo.Instance.AddComplete(completeQuestData);
		}
		
		if (PopupQuestV2Camera.Instance != null)
			PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.Complete);
	}
	
	/// <summary>
	/// Builds the refresh popup with the same countdown text UpdateQuestTimeLimit keeps updating;
	/// while the field holds a popup a second tap does nothing.
	/// </summary>
	private void ShowRefreshPopup()
	{
		if(m_refreshPopup != null)
		{
			return;
		}
		
        TimeSpan timeSpan = QuestInfo.Instance.GetRemainTime();

        int h = timeSpan.Hours;
        int m = timeSpan.Minutes;
        int s = timeSpan.Seconds;

        string refreshTime = Localization.Get("#DailyQuestRefresh_02", h, m, s);
        string refreshWaitTime = Localization.Get("#Min_0025", 1);

        m_refreshPopup = PopupDailyResetCamera.Instantiate();
        m_refreshPopup.m_delegateHide = DelegateRefreshQuestHide;
        m_refreshPopup.m_delegateCommand = DelegateRefreshQuestCommand;

        m_refreshPopup.m_textContents.LocalizedText = refreshTime + "\n\n" + refreshWaitTime;
        m_refreshPopup.m_textTitle.LocalizedText = "#DailyQuestRefreshButton";
        m_refreshPopup.m_buttonYes.LocalizedText = "#DailyQuestRefreshButton";
		m_refreshPopup.m_textReward_notchange.LocalizedText = "#Reward";
                
        m_refreshPopup.Show();
    }

    private void DelegateRefreshQuestHide(PopupDailyResetCamera popup)
    {

    }

    /// <summary>
    /// Yes sends a REFRESH_DAILYQUEST request for the reset item chosen by player level, and the
    /// popup stays open until the response arrives; no just closes it.
    /// </summary>
    private void DelegateRefreshQuestCommand(PopupDailyResetCamera popup, bool yes)
    {
        if (yes)
        {
            DailyQuestResetData dailyQuestResetData = GameData.GetDailyQuestResetData(UserInfo.Data.m_iLevel);

            FishingReqBuyCashItem req = new FishingReqBuyCashItem();
            req.m_strItemID = dailyQuestResetData.m_strID;
			req.m_iCashPrice = 1;
            req.m_strAction = "REFRESH_DAILYQUEST";
            PhpManager.Instance.SendRequest(req, Delegate_ResBuyCashItem);
        }
        else
        {
            popup.Hide();
        }
    }
	
	
	/// <summary>
	/// Simple one-button message popup whose button only closes it.
	/// </summary>
	private void ShowPopup(string msg)
	{
		PopupCamera popup = PopupCamera.Instantiate();
		
		popup.m_delegateHide = DelegatePopupHide;
		popup.m_delegateCommand = DelegatePopupNothing;
		Localization.SetSpriteText(popup.m_textContents, msg);
		Localization.SetSpriteText(popup.m_buttonYes, "#QuestDone_OK");
		
		popup.Show();
	}
	
	private void DelegatePopupNothing(PopupCamera popup, bool yes)
	{
		popup.Hide();
	}
	
	/// <summary>
	/// On failure, lack of cash offers the cash shop and other codes show a generic failure
	/// message. On success the daily refresh flag is raised, the quests are rebuilt, the refresh
	/// popup is closed and the sell sound plays.
	/// </summary>
	private void Delegate_ResBuyCashItem(FishingResBuyCashItem res)
	{
		if (res.IsReturnFail == true)
		{
			if (res.IsReturn((int)EResultCode.ERROR_NOT_ENOUGH_CASH) == true)
			{
				if (D.L) Debug.LogWarning("ReturnCode_Fail_NotEnoughCash");
				PopupCamera popup = PopupCamera.Instantiate();

				popup.m_delegateHide = DelegatePopupGetMoreCashHide;
				popup.m_delegateCommand = DelegatePopupGetMoreCash;
				Localization.SetSpriteText(popup.m_textContents, "#BuyWaitFail_NotEnoughCash");
				Localization.SetSpriteText(popup.m_buttonYes, "#ButtonGetMoreCash");

                popup.Show();
			}
            else
            {
                ShowPopup("#BuyWaitFail");
            }
            return;
		}
		
		if (D.L) Debug.Log("Refresh quest");
		QuestInfo.m_bRefreshDaily = true;
		RefreshQuest();

		if(m_refreshPopup != null)
		{
			m_refreshPopup.Hide();
		}
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
	}
	
	private void DelegatePopupHide(PopupCamera popup)
	{
	}
	
	private void DelegatePopupCashClose()
	{
	}
	
	private void DelegatePopupGetMoreCashHide(PopupCamera popup)
	{
	}
	
	/// <summary>
	/// Closes the notice first, then opens the cash shop only when the player agreed.
	/// </summary>
	private void DelegatePopupGetMoreCash(PopupCamera popup, bool yes)
	{
        popup.Hide();
		
		if (yes == true)
		{
			PopupCashV2Camera cashPopup = PopupCashV2Camera.InstantiateCashShop();
			cashPopup.m_delegateClose = DelegatePopupCashClose;
            cashPopup.Show();
		}
	}
    
    private GameObject m_objGachaQuestMark = null;
    private GameObject m_objShopQuestMark = null;
    
    /// <summary>
    /// Rebuilds both quest markers from scratch: a gacha-category quest in progress marks the keys
    /// button 7.6 units up, and an item-category quest on the current map marks the shop button 7
    /// units down, both at 0.8 scale.
    /// </summary>
    public void UpdateQuestMark()
    {
		if (m_objGachaQuestMark != null)
			DestroyImmediate(m_objGachaQuestMark);
		
		if (m_objShopQuestMark != null)
			DestroyImmediate(m_objShopQuestMark);
		
		bool bGacha = false;
		bool bShop = false;
		
		bGacha = QuestInfo.Instance.CheckDoingQuestCategory("gacha");
		bShop = QuestInfo.Instance.CheckDoingQuestCategoryAndMap(MapInfo.currentMap.m_strID, "item");
		
		if (bGacha)
		{
			m_objGachaQuestMark = UnityUtil.LoadQuestMark(m_btnKeys.transform, new Vector3(0f, 7.6f, -1f));
			m_objGachaQuestMark.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		
		if (bShop)
		{
			m_objShopQuestMark = UnityUtil.LoadQuestMark(m_btnShop.transform, new Vector3(0f, -7f, -1f));
			m_objShopQuestMark.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
    }
    
    /// <summary>
    /// Static entry for equipment changes; it does nothing without an instance and keeps the
    /// required order of icons before counts.
    /// </summary>
    static public void Refresh()
    {
        if (Instance == null)
            return ;
        
        Instance.LoadCurrentEquipItemIcon();
        Instance.UpdateEquipItemCount();
		Instance.UpdateQuestMark();
		Instance.UpdateGuide();
	}
	
	/// <summary>
	/// A call made before Awake has set Instance is silently dropped, so the handler must be
	/// registered once the UI exists.
	/// </summary>
	static public void SetDelegateEvent(DelegateEvent func)
	{
		if (Instance == null)
			return;
		
		Instance.m_delegeateEvent = func;
	}
}
