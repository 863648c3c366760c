/*
 * Runs the shop and bag popup: Start lays out every panel from the orthographic camera's size and
 * aspect, builds the TimeAnimations and then deactivates the object until a Show call. _Show
 * either defers itself until Start has run or starts ShowAfter, which registers with
 * PopupCameraManager, refreshes the equipment bar, plays the fade and slide animations and builds
 * the item list. ShowItem reads the shared static ShopPanel.s_box and ShopPanel.s_category, fixes
 * up tabs and header art, and rebuilds the list in batches of six through a chain of coroutines.
 * Clicking a row opens the detail panel or a package popup, and the detail panel's buttons come
 * back through OnEvent, which sends server requests and refreshes the UI on success. The SetModel*
 * and CreateModel* methods keep one 3D preview model per equipment slot plus one spare that can be
 * reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements IPopupCamera through GetCamera and OnEscape. Most methods read or write
/// ShopPanel.s_box and ShopPanel.s_category, so changing those statics anywhere changes what the
/// next ShowItem builds.
/// </summary>
public class PopupShopV7Camera : MonoBehaviour, IPopupCamera
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it points at the most recently awoken instance and
	/// is null once that instance is destroyed.
	/// </summary>
	public	static PopupShopV7Camera	Instance;

	public	GameObject		m_prefabItem;
	public	GameObject		m_prefabItemForPackage;
	public	GameObject		m_prefabSlotBuyCover;
	public	PopupShopV7Detail	m_detail;
	public	UIScrollList		m_list;
	public	UISlider		m_sliderBag;
	public	SpriteRoot		m_imgSliderShopBG;
	public	UISlider		m_sliderShop;
	public	SpriteRoot		m_imgSliderBagBG;
	public	Camera			m_cam;
	public	UIButton		m_btnBlackForTut;
	public	SpriteRoot		m_imgBlack;
	public	SpriteRoot		m_imgBlackUpgradeBottom;
	public	SpriteRoot		m_imgBlackUpgradeTop;
	public	SpriteRoot		m_imgBottomBGLeft;
	public	SpriteRoot		m_imgBottomBGRight;
	public	SpriteRoot		m_imgBottomBGRight2;
	public	UIButton		m_btnTopRod;
	public	SpriteRoot		m_imgTopRodOutline;
	public	SpriteText		m_strTopRodUpgrade;
	public	UIButton		m_btnTopReel;
	public	SpriteRoot		m_imgTopReelOutline;
	public	SpriteText		m_strTopReelUpgrade;
	public	UIButton		m_btnTopLure;
	public	SpriteRoot		m_imgTopLureOutline;
	public	UIButton		m_btnTopLine;
	public	SpriteRoot		m_imgTopLineOutline;
	public	UIButton		m_btnTopBooster1;
	public	SpriteRoot		m_imgTopBooster1Outline;
	public	UIButton		m_btnTopBooster2;
	public	SpriteRoot		m_imgTopBooster2Outline;
	public	UIButton		m_btnTopBooster3;
	public	SpriteRoot		m_imgTopBooster3Outline;
	public	SpriteRoot		m_imgHeadShopOutlineBottom;
	public	SpriteRoot		m_imgHeadShopOutlineTop;
	public	SpriteRoot		m_imgHeadBagOutlineBottom;
	public	SpriteRoot		m_imgHeadBagOutlineTop;
	public	UIButton		m_btnHeadShopOrBag;
	public	UIStateToggleBtn	m_shake_move_obj;
	public	SpriteRoot		m_imgHeadBagBg;
	public	SpriteRoot		m_imgHeadShopBg;
	public	SpriteRoot		m_imgHeadBagIcon;
	public	SpriteRoot		m_imgHeadShopIcon;
	public	SpriteText		m_textHeadShopOrBag;
	public	SpriteRoot		m_imgHeadShopBlack;

	public	Transform		m_tmTabStart;
	public	UIButton		m_btnTabHit;
	public	UIButton		m_btnTabRod;
	public	UIButton		m_btnTabReel;
	public	UIButton		m_btnTabLure;
	public	UIButton		m_btnTabLine;
	public	UIButton		m_btnTabEtc;
	public	UIButton		m_btnTabAll;

	public	Transform		m_tmTopAnchor;
	public	Transform		m_tmTopLeftAnchor;
	public	Transform		m_tmTopRightAnchor;
	public	Renderer		m_renderTopShopModelNormal;
	public	Renderer[]		m_renderTopShopModelBG;
	public	Texture			m_texTopShopModelShop;
	public	Texture			m_texTopShopModelBag;

	public	Transform		m_tmShopLeftAnchor;
	public	Transform		m_tmShopCenterAnchor;
	public	Transform		m_tmShopModel;
	public	Transform		m_tmShopModelPlane;
	public	Transform		m_tmShopModelUpgradeReelCenter;
	public	Transform		m_tmShopModelRod;
	public	Transform		m_tmShopModelReel;
	public	Transform		m_tmShopModelLure;
	public	Transform		m_tmShopModelLine;
	public	ParticleSystem[]	m_particleUpgrade;
	public	SpriteRoot		m_imgUpgradeEmpty;
	public	SpriteRoot		m_imgUpgradeFull;

	public	Camera			m_cameraShopModelNormal;
	/// <summary>
	/// Created in Start as a 1024x1024 RGB565 target for m_cameraShopModelNormal;
	/// m_renderTopShopModelNormal displays it as its main texture.
	/// </summary>
	RenderTexture		m_texShopModelNormal;
	/// <summary>
	/// Each model field holds the preview shown now; the matching Temp field holds the previous
	/// preview, moved to layer 14 so the next CreateModel* call can reuse it instead of building it
	/// again.
	/// </summary>
	public GameObject		m_goShopModelRod;
	public GameObject		m_goShopModelRodTemp;
	public GameObject		m_goShopModelReel;
	public GameObject		m_goShopModelReelTemp;
	public GameObject		m_goShopModelLure;
	public GameObject		m_goShopModelLureTemp;
	public GameObject		m_goShopModelLine;
	public GameObject		m_goShopModelLineTemp;

	/// <summary>
	/// Each top-bar icon object is renamed to the item or booster ID it shows, so SetMyInfo can
	/// compare the name with the current ID to decide whether to rebuild it.
	/// </summary>
	GameObject			m_goTopIconRod;
	GameObject			m_goTopIconReel;
	GameObject			m_goTopIconLure;
	GameObject			m_goTopIconLine;
	GameObject			m_goTopIconBooster1;
	GameObject			m_goTopIconBooster2;
	GameObject			m_goTopIconBooster3;

	/// <summary>
	/// Set by SendBuyItem during the equip tutorial, and read by InitTutArrow in the Buy and Equip
	/// steps to place arrows inside that popup.
	/// </summary>
	PopupRodOptionCamera		m_popupRodOptionForTut;

	/// <summary>
	/// Built in Start. ShowItem always lists these seven in the order hit, rod, reel, lure, line,
	/// etc, all, matching the order of its activeList and isActive arrays.
	/// </summary>
	ShopV7TabButton			m_tab_hit;
	ShopV7TabButton			m_tab_rod;
	ShopV7TabButton			m_tab_reel;
	ShopV7TabButton			m_tab_lure;
	ShopV7TabButton			m_tab_line;
	ShopV7TabButton			m_tab_etc;
	ShopV7TabButton			m_tab_all;

	/// <summary>
	/// Advanced every frame by Update. Each callback gets the current value and a phase flag, and
	/// the phase branches do the activation and deactivation work.
	/// </summary>
	TimeAnimation		m_aniBlack;
	TimeAnimation		m_aniBlackUpgrade;
	TimeAnimation		m_aniTop;
	TimeAnimation		m_aniLeftShop;
	TimeAnimation		m_aniDetail;
	/// <summary>
	/// Stays false until Start has finished; until then _Show only records m_showAtStart so Start
	/// can replay the show request.
	/// </summary>
	bool			m_start = false;
	bool			m_showAtStart = false;

	InGameProc		m_InGameProc;

	/// <summary>
	/// Sentinel for "no row to scroll to": _Show stores it in m_nTempScrollItem and ShowAfter skips
	/// the UID search when it sees it.
	/// </summary>
	public	const int	GOTO_NOTTHING = -99999;
	/// <summary>
	/// Passed as the scroll target by ShowGotoAddSlot; ShowAfter then looks for a row whose item
	/// UID equals this value.
	/// </summary>
	const int		GOTO_ADDSLOT = -99998;
	/// <summary>
	/// UID of a row to click once the list is built. OnClickByItemUID sets it, CreateItemList
	/// clicks the matching row and clears it, and the last batch of CreateShopItemListAfter resets
	/// it to 0, which means none.
	/// </summary>
	long			m_nReserveClickItemUID = 0;

	/// <summary>
	/// Null until the first CreateShopItemList, which creates it or clears it;
	/// UpdateQuestMarkInShop returns early while it is null.
	/// </summary>
	List<PopupShopV7Item>	m_listShopItem;
	/// <summary>
	/// These four lists of owned rods, lures, lines and reels are refilled by UpdateQuestMark and
	/// read by FindQuestItem.
	/// </summary>
	List<ItemRodData>	m_listMyRod = new List<ItemRodData>();
	List<ItemBaitData>	m_listMyLure = new List<ItemBaitData>();
	List<ItemLineData>	m_listMyLine = new List<ItemLineData>();
	List<ItemReelData>	m_listMyReel = new List<ItemReelData>();
	/// <summary>
	/// IDs of owned items that FindQuestItem judged better than an equip or upgrade quest target;
	/// CreateItemList marks bag rows whose IDs appear here.
	/// </summary>
	List<string>		m_listSubEquipQuestItem = new List<string>();
	List<string>		m_listSubUpgradeQuestItem = new List<string>();
	GameObject		m_objQuestMark;
	/// <summary>
	/// Snapshot of the quests in progress; only UpdateDoingQuestList replaces it, so the marks
	/// reflect the last time that was called.
	/// </summary>
	List<QuestDataAndParam>	m_listDoingQuest;

	[HideInInspector]
	public	bool		IsShow = false;

	TopbarCommonUI		m_commonTopbar;

	Transform		m_tmArrow1;
	Transform		m_tmArrow2;
	Transform		m_tmArrowForBuyBtn;

	/// <summary>
	/// These two fields carry the target given to _Show across to ShowAfter, which runs a few
	/// frames later and then resets both.
	/// </summary>
	string m_strTempDetailItem = string.Empty;
	long m_nTempScrollItem = GOTO_NOTTHING;

	/// <summary>
	/// Invoked at the very end of HideAfter, after input is unlocked again; the default does
	/// nothing and callers replace it to react when the popup has closed.
	/// </summary>
	public PopupDelegateAction m_delegateHide = new PopupDelegateAction(
	() =>
	{
	});

	delegate void DelegateEventAfter();

	public Camera GetCamera()
	{
		return m_cam;
	}

	/// <summary>
	/// Back key handler; during the InGameEquip tutorial step it does nothing so the player cannot
	/// leave the guided flow.
	/// </summary>
	public void OnEscape()
	{
		if (D.L) UnityEngine.Debug.Log("OnEscape");

		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
		{
			return;
		}

		Hide();
	}

	/// <summary>
	/// Sets Instance and the button hookup before Start, so other code can reach the popup while it
	/// is still inactive.
	/// </summary>
	void Awake()
	{
		Instance = this;
		UnityUtil.SetButtonScript(this);
		m_btnHeadShopOrBag.transitions = UnityUtil.DefaultButtonAnimation();
	}

	/// <summary>
	/// Creates the shared topbar lazily; every other topbar method goes through this or expects
	/// Start to have called it.
	/// </summary>
	void CreateCommonTopbar()
	{
		if (m_commonTopbar == null)
			m_commonTopbar = TopbarCommonUI.Instantiate();
	}

	/// <summary>
	/// Makes sure the topbar exists and leaves it hidden.
	/// </summary>
	void InitCommonTopbar()
	{
		if (m_commonTopbar == null) CreateCommonTopbar();

		m_commonTopbar.gameObject.SetActive(false);
	}

	/// <summary>
	/// Binds the topbar to this popup's camera and picks the Bag or Shop style from
	/// ShopPanel.s_box; its close button calls OnExit, which hides the popup.
	/// </summary>
	void ShowCommonTopbar()
	{
		if (m_commonTopbar == null) CreateCommonTopbar();
		
		m_commonTopbar.Init(m_cam);

		m_commonTopbar.gameObject.SetActive(true);

		if (ShopPanel.s_box == Box.MyKit)
		{
			m_commonTopbar.Show(TopbarUIType.Bag, OnExit);
		}
		else
		{
			m_commonTopbar.Show(TopbarUIType.Shop, OnExit);
		}
	}

	/// <summary>
	/// Relies on Start having created the topbar; it is called first thing in HideAfter.
	/// </summary>
	void HideCommonTopbar()
	{
		m_commonTopbar.Hide();
	}

	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// One-time layout. Every position is derived from m_cam.orthographicSize (half the view
	/// height) and m_cam.aspect, so the popup fits any screen ratio. It ends by deactivating the
	/// object and, if a show was requested earlier, showing it.
	/// </summary>
	void Start()
	{
		Vector3 pos = Vector3.zero;

	 	// 사이즈 조정
		UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);

		UnityUtil.SetFullSizeMore(m_imgHeadShopBlack, 1.1f);
		// After the full-screen resize the header shade is stretched to twice its height.
		m_imgHeadShopBlack.SetSize(m_imgHeadShopBlack.width, m_imgHeadShopBlack.height * 2);

		CreateCommonTopbar();

		// top
		pos = m_tmTopAnchor.localPosition;
		// Puts the top anchor on the top edge of the view; with an orthographic size of 160 it
		// sits at y = 160.
		pos.y = m_cam.orthographicSize;
		m_tmTopAnchor.localPosition = pos;

		// left shop
		float posLeftShopY = m_cam.orthographicSize - 100 + 26;
		pos = m_tmShopLeftAnchor.localPosition;
		// Left edge of the view: half the height times the aspect, negated. For size 160 and
		// aspect 1.5 that is -240.
		pos.x = -m_cam.orthographicSize * m_cam.aspect;
		pos.y = posLeftShopY;
		m_tmShopLeftAnchor.localPosition = pos;

		// center shop
		pos = m_tmShopCenterAnchor.localPosition;
		pos.x =	m_cam.orthographicSize * m_cam.aspect;
		m_tmShopCenterAnchor.localPosition = pos;

		float bottom_y_obj;
		float bottom_y_cam;
		float bottom_height;

		// 하단 좌우 검정색 배경 사이즈 조정
		float screen_half_width = m_cam.orthographicSize * m_cam.aspect;	// 화면 절반
		// The left background takes half the view width less 30 units; for a half width of 240 it
		// is 210 wide.
		float left_bg_width = screen_half_width - 30;
		float right_bg_width = left_bg_width;
		// The right background gets the rest of the full width: with a full width of 480 and a
		// left width of 210 it is 270 wide, so both panels together span the screen.
		float bg_right_start_width = m_cam.orthographicSize * 2 * m_cam.aspect - right_bg_width; // 화면너비 - 우측 배경 너비

		// Height of one tab slot: the distance from the hit tab down to the bottom edge of the
		// view, split six ways. With the tab at y = 100, the camera at y = 0 and size 160 it is
		// (100 + 160) / 6, about 43.3.
		float oneTabHeight = (m_btnTabHit.transform.position.y - (m_cam.transform.position.y - m_cam.orthographicSize)) / 6;

		bottom_y_obj	= m_imgBottomBGLeft.transform.position.y;
		bottom_y_cam	= m_cam.transform.position.y - m_cam.orthographicSize;
		// This difference is negative when the background sits above the bottom edge, so the
		// height set next is its negation, the distance from the bottom edge up to the background.
		bottom_height	= bottom_y_cam - bottom_y_obj;

		m_imgBottomBGLeft.width		= left_bg_width;
		m_imgBottomBGLeft.height	= -bottom_height;
		m_imgBottomBGLeft.SetCustomMeshResize3x3();

		bottom_y_obj	= m_imgBottomBGRight.transform.position.y;
		bottom_y_cam	= m_cam.transform.position.y - m_cam.orthographicSize;
		bottom_height	= bottom_y_cam - bottom_y_obj;

		pos = m_imgBottomBGRight.transform.localPosition;
		pos.x = left_bg_width;
		m_imgBottomBGRight.transform.localPosition = pos;

		m_imgBottomBGRight.width	= bg_right_start_width;
		m_imgBottomBGRight.height	= -bottom_height;
		m_imgBottomBGRight.SetCustomMeshResize3x3();

		pos = m_imgBottomBGRight.transform.localPosition;
		pos.x += 1;
		// The second right background is placed one unit right of the first and given the same
		// size just below.
		m_imgBottomBGRight2.transform.localPosition = pos;

		m_imgBottomBGRight2.SetSize(m_imgBottomBGRight.width, m_imgBottomBGRight.height);

		float one_slot_offset	= 1;
		float one_lot_offset	= 3.5f;
		float btm_offset	= 1.5f;
		float top_offset	= 3.5f;
		// The scroll area is the right background minus a 1-unit left margin and a 3.5-unit strip
		// kept for the slider: for a width of 270 that leaves 265.5.
		m_list.viewableArea.x	= m_imgBottomBGRight.width  - one_slot_offset - one_lot_offset;
		m_list.viewableArea.y	= m_imgBottomBGRight.height - btm_offset - top_offset;
		m_list.UpdateCamera();

		pos = m_imgBottomBGRight.transform.position;
		// The list is positioned by its centre, so it moves half its width right and half its
		// height down from the background's corner, plus the margins.
		pos.x = pos.x + m_list.viewableArea.x / 2 + one_slot_offset;
		pos.y = pos.y - m_list.viewableArea.y / 2 - btm_offset;
		// Pulled 3 units towards the camera so rows draw in front of the background.
		pos.z -= 3.0f;
		m_list.transform.position = pos;

		// 바 위치 조정
		float knobWidth = m_sliderShop.knobSize.x;
		// The slider sits just right of the list, centred in the 3.5-unit strip kept for it.
		pos.x = pos.x + m_list.viewableArea.x / 2 + one_lot_offset / 2;
		pos.y = m_list.transform.position.y;
		m_sliderShop.transform.position = pos;
		// The track is shortened by the knob width so the knob stays within the background, which
		// keeps the full list height.
		m_sliderShop.SetSize(m_list.viewableArea.y - knobWidth, m_sliderShop.height);
		m_imgSliderShopBG.SetSize(m_list.viewableArea.y, m_sliderShop.height);

		// The bag slider takes the same place and size; ShowItem activates only one of the two at
		// a time.
		m_sliderBag.transform.position = pos;
		m_sliderBag.SetSize(m_list.viewableArea.y - knobWidth, m_sliderShop.height);
		m_imgSliderBagBG.SetSize(m_list.viewableArea.y, m_sliderBag.height);

		// tab 위치 조정
		Vector3 v3OffSet = m_btnTabAll.transform.localPosition;
		// Tabs are centred horizontally inside the left background.
		v3OffSet.x = left_bg_width / 2;

		// The last argument is the tab's slot index. All and Hit both use slot 0: ShowItem shows
		// Hit only in the shop and All only in the bag, so the two never appear together.
		m_tab_all	= new ShopV7TabButton(ShopV7TabButtonType.ALL,  m_btnTabAll,  left_bg_width, oneTabHeight, v3OffSet, 0);
		m_tab_hit	= new ShopV7TabButton(ShopV7TabButtonType.HIT,  m_btnTabHit,  left_bg_width, oneTabHeight, v3OffSet, 0);
		m_tab_rod	= new ShopV7TabButton(ShopV7TabButtonType.ROD,  m_btnTabRod,  left_bg_width, oneTabHeight, v3OffSet, 1);
		m_tab_reel	= new ShopV7TabButton(ShopV7TabButtonType.REEL, m_btnTabReel, left_bg_width, oneTabHeight, v3OffSet, 2);
		m_tab_lure	= new ShopV7TabButton(ShopV7TabButtonType.LURE, m_btnTabLure, left_bg_width, oneTabHeight, v3OffSet, 3);
		m_tab_line	= new ShopV7TabButton(ShopV7TabButtonType.LINE, m_btnTabLine, left_bg_width, oneTabHeight, v3OffSet, 4);
		m_tab_etc	= new ShopV7TabButton(ShopV7TabButtonType.ETC,  m_btnTabEtc,  left_bg_width, oneTabHeight, v3OffSet, 5);

		float head_icon_xPos = m_cam.orthographicSize * m_cam.aspect;

		pos = m_btnHeadShopOrBag.transform.localPosition;
		// Header button placed 26.5 units in from the right edge of the view.
		pos.x = head_icon_xPos - 26.5f;
		m_btnHeadShopOrBag.transform.localPosition = pos;

		// Although named a height, this is the full view width, used to stretch the header
		// outlines across the screen.
		float head_height = m_cam.orthographicSize * m_cam.aspect * 2;

		m_imgHeadShopOutlineTop.width = head_height;
		m_imgHeadShopOutlineTop.SetCustomMeshResize3x3();

		m_imgHeadShopOutlineBottom.width = head_height;
		m_imgHeadShopOutlineBottom.SetCustomMeshResize3x3();

		pos = m_imgHeadShopOutlineBottom.transform.position;
		pos.y = m_cam.transform.position.y - m_cam.orthographicSize;
		m_imgHeadShopOutlineBottom.transform.position = pos;

		m_imgHeadBagOutlineTop.width = head_height;
		m_imgHeadBagOutlineTop.SetCustomMeshResize3x3();

		m_imgHeadBagOutlineBottom.width = head_height;
		m_imgHeadBagOutlineBottom.SetCustomMeshResize3x3();

		// The bag outlines copy the shop outlines' positions, so ShowItem can switch between them
		// by changing layers alone.
		m_imgHeadBagOutlineBottom.transform.localPosition = m_imgHeadShopOutlineBottom.transform.localPosition;
		m_imgHeadBagOutlineTop.transform.localPosition = m_imgHeadShopOutlineTop.transform.localPosition;
		// Both bottom outlines start inactive.
		m_imgHeadShopOutlineBottom.gameObject.SetActive(false);
		m_imgHeadBagOutlineBottom.gameObject.SetActive(false);

		m_detail.InitUI();

		//
		// 강화 페이지
		//

		// black_upgrade
		pos = m_imgBlackUpgradeTop.transform.localPosition;
		// Upgrade overlay strips go to the top and bottom edges of the view at z 20.
		pos.y = m_cam.orthographicSize;
		pos.z = 20f;
		m_imgBlackUpgradeTop.transform.localPosition = pos;

		pos = m_imgBlackUpgradeBottom.transform.localPosition;
		pos.y = -m_cam.orthographicSize;
		pos.z = 20f;
		m_imgBlackUpgradeBottom.transform.localPosition = pos;

		m_imgBlackUpgradeTop.width  = m_cam.orthographicSize * m_cam.aspect * 2f;
		m_imgBlackUpgradeTop.height = 13f;
		m_imgBlackUpgradeTop.SetCustomMesh();

		bottom_y_obj	= m_imgBottomBGRight.transform.position.y;
		bottom_y_cam	= transform.position.y - m_cam.orthographicSize;
		// Unlike the earlier calculations, this uses this object's y and takes object minus bottom
		// edge, giving the span from the bottom edge up to the right background.
		bottom_height	= bottom_y_obj - bottom_y_cam;

		m_imgBlackUpgradeBottom.width  = m_cam.orthographicSize * m_cam.aspect * 2f;
		// The bottom strip gets an extra 1.5 units of height.
		m_imgBlackUpgradeBottom.height = bottom_height + 1.5f;
		m_imgBlackUpgradeBottom.SetCustomMesh();

		// model 촬영 카메라 레이어 분리
		RenderTextureFormat fmt = RenderTextureFormat.RGB565;

		// Square 1024 texture with a 16-bit depth buffer; RGB565 stores no alpha.
		m_texShopModelNormal = new RenderTexture(1024, 1024, 16, fmt);
		m_texShopModelNormal.wrapMode		= TextureWrapMode.Clamp;
		m_texShopModelNormal.useMipMap		= false;
		m_texShopModelNormal.isPowerOfTwo	= true;
		m_texShopModelNormal.filterMode		= FilterMode.Bilinear;
		m_texShopModelNormal.Create();

		// Aspect 1 matches the square render texture, so models are not stretched.
		m_cameraShopModelNormal.aspect					= 1f;
		m_cameraShopModelNormal.depth					= 0f;
		m_cameraShopModelNormal.targetTexture				= m_texShopModelNormal;
		m_cameraShopModelNormal.depthTextureMode			= DepthTextureMode.None;

		// The top-bar plane shows whatever the model camera renders.
		m_renderTopShopModelNormal.material.SetTexture("_MainTex", m_texShopModelNormal);

		pos = m_renderTopShopModelNormal.transform.position;
		pos.x = m_cam.transform.position.x;
		m_renderTopShopModelNormal.transform.position = pos;

		// Upgrade particles start stopped.
		foreach (var v in m_particleUpgrade)
		{
			v.Stop();
		}
		m_imgUpgradeFull.gameObject.layer	= 14;
		m_imgUpgradeEmpty.gameObject.layer	= 14;

		//
		// 애니 초기화
		//
		m_aniBlack = new TimeAnimation(0.3f, (float v, TimeAnimation.Ani ani) =>
		{
			Color color = m_imgBlack.Color;
			color.a = v;
			m_imgBlack.Color = color;

			if (ani == TimeAnimation.Ani.BeginShow)
			{
				Vector3 pos2 = m_imgBlack.transform.localPosition;
				pos2.x = pos2.y = 0f;
				m_imgBlack.transform.localPosition = pos2;
				m_imgBlack.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_imgBlack.gameObject.SetActive(false);
			}
		});
		// Each animation gets HideJust right after it is built, before anything calls Show on it.
		m_aniBlack.HideJust();

		// Twice the orthographic size is one full view height above the centre, used as the
		// off-screen start of the top slide: 320 when the size is 160.
		float cam_full_height = m_cam.orthographicSize * 2;

		m_aniTop = new TimeAnimation(0.3f, (float v, TimeAnimation.Ani ani) =>
		{
			Vector3 pos2 = m_tmTopAnchor.localPosition;
			// Eases the top anchor between one full view height and its resting y at the top edge
			// as the value changes; BeginShow activates the top, left and model roots and EndHide
			// deactivates them.
			pos2.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, cam_full_height, m_cam.orthographicSize);
			m_tmTopAnchor.localPosition = pos2;

			if (ani == TimeAnimation.Ani.BeginShow)
			{
				m_tmTopAnchor.gameObject.SetActive(true);
				m_tmShopLeftAnchor.gameObject.SetActive(true);
				m_tmShopModel.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.EndShow)
			{
			}
			else if (ani == TimeAnimation.Ani.BeginHide)
			{
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_tmTopAnchor.gameObject.SetActive(false);
				m_tmShopLeftAnchor.gameObject.SetActive(false);
				m_tmShopModel.gameObject.SetActive(false);
			}
		});
		m_aniTop.HideJust();

		//
		// 강화 페이지에서 타이틀 애니메이션 변수
		//
		float topbar_y_show		= 0;
		float topbar_y_hide		= 0;
		float shopbag_x_show	= m_btnHeadShopOrBag.transform.localPosition.x;
		// The header button's hidden x is 150 units right of where Start put it.
		float shopbag_x_hide	= m_btnHeadShopOrBag.transform.localPosition.x + 150;

		m_imgBlackUpgradeTop.gameObject.SetActive(false);

		// Shown while an upgrade plays: fades the bottom strip up to half alpha and slides the
		// top-left, top-right and header groups out of the view.
		m_aniBlackUpgrade= new TimeAnimation(0.3f, (float v, TimeAnimation.Ani ani) =>
		{
			Color alpha = new Color(1f, 1f, 1f, v * 0.5f);
			m_imgBlackUpgradeBottom.Color	= alpha;
			m_imgBlackUpgradeBottom.Color	= alpha;

			Vector3	lPos = m_tmTopLeftAnchor.transform.localPosition;
			lPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialIn, v, 1f, -40.0f, -150.0f);
			m_tmTopLeftAnchor.transform.localPosition		= lPos;

			lPos = m_tmTopRightAnchor.transform.localPosition;
			lPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialIn, v, 1f, 32.5f, 150.0f);
			m_tmTopRightAnchor.transform.localPosition		= lPos;

			lPos = m_btnHeadShopOrBag.transform.localPosition;
			lPos.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialIn, v, 1f, shopbag_x_show, shopbag_x_hide);
			m_btnHeadShopOrBag.transform.localPosition	= lPos;

			if (ani == TimeAnimation.Ani.BeginShow)
			{
				// The hidden y is 20 units above wherever the topbar stood when the animation
				// began; BeginShow snaps it there and then lets the interpolation below move it.
				topbar_y_show = m_commonTopbar.transform.localPosition.y;
				topbar_y_hide = m_commonTopbar.transform.localPosition.y + 20f;

				Vector3	mainPos = m_commonTopbar.transform.localPosition;
				mainPos.y = topbar_y_hide;
				m_commonTopbar.transform.localPosition = mainPos;

				m_imgBlackUpgradeBottom.gameObject.SetActive(true);
			}
			else if (ani == TimeAnimation.Ani.BeginHide)
			{
			}
			else if (ani == TimeAnimation.Ani.EndHide)
			{
				m_imgBlackUpgradeBottom.gameObject.SetActive(false);
			}

			// Runs on every update, after the phase branches, so the topbar follows the same
			// easing as the other groups.
			Vector3	mainPos2 = m_commonTopbar.transform.localPosition;
			mainPos2.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialIn, v, 1f, topbar_y_show, topbar_y_hide);
			m_commonTopbar.transform.localPosition = mainPos2;
		});
		m_aniBlackUpgrade.HideJust();

		m_aniLeftShop = new TimeAnimation(0.3f, (float v, TimeAnimation.Ani ani) =>
		{
			Vector3 pos2 = m_tmShopLeftAnchor.localPosition;
			// Slides the left shop from one full view height below the centre up to posLeftShopY.
			pos2.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.ExponentialOut, v, 1f, -cam_full_height, posLeftShopY);
			m_tmShopLeftAnchor.localPosition = pos2;
		});
		m_aniLeftShop.HideJust();

		// Duration 0.001 seconds, so showing or hiding the detail happens almost at once; the work
		// is done in DelegateAniDetail's phase branches.
		m_aniDetail = new TimeAnimation(0.001f, DelegateAniDetail);
		m_aniDetail.HideJust();

		// Deactivated once set up, so Update does not run until a Show call activates the object.
		gameObject.SetActive(false);

		m_start = true;

		// Replays a show that _Show recorded before Start had finished.
		if (m_showAtStart)
		{
			gameObject.SetActive(true);
			StartCoroutine(ShowAfter());
		}

		// Quest marks are drawn only after the in-game tutorial has ended.
		UpdateDoingQuestList();
		if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			UpdateQuestMarkInShop();
		}
	}

	public void UpdateDoingQuestList()
	{
		// Replaces the quest snapshot that tabs, rows and the header mark read.
		m_listDoingQuest = QuestInfo.Instance.GetDoingQuestList();
	}

	public void UpdateQuestMarkInShop()
	{
		// No quest marks of any kind before the tutorial ends.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
			return;

		m_tab_hit.UpdateQuestMark(m_listDoingQuest);
		m_tab_rod.UpdateQuestMark(m_listDoingQuest);
		m_tab_reel.UpdateQuestMark(m_listDoingQuest);
		m_tab_lure.UpdateQuestMark(m_listDoingQuest);
		m_tab_line.UpdateQuestMark(m_listDoingQuest);
		m_tab_etc.UpdateQuestMark(m_listDoingQuest);
		m_tab_all.UpdateQuestMark(m_listDoingQuest);

		// Refreshes the header mark and the sub quest lists before the rows are redrawn with the
		// current quest list.
		UpdateQuestMark();

		if (m_listShopItem == null)
			return;

		foreach (var v in m_listShopItem)
		{
			v.UpdateUI(m_listDoingQuest);
		}
	}

	/// <summary>
	/// Rebuilds the quest mark on the header button, which switches to the other box. It scans item
	/// quests: a "buying" quest seen while in the bag, or any other item quest seen while in the
	/// shop, stops the scan and asks for the mark. The equip and upgrade target lists only hold
	/// entries found before that stop. It also refills the owned-item lists and the sub quest lists
	/// that CreateItemList uses.
	/// </summary>
	void UpdateQuestMark()
	{
		if (m_objQuestMark != null)
			DestroyImmediate(m_objQuestMark);

		List<QuestDataAndParam> listQuest = m_listDoingQuest;
		bool isOtherBoxAllBuyQuest = false;
		string strFindItemID = string.Empty;
		List<string> listFindItemIDEquipment = new List<string>();
		List<string> listFindItemIDUpgrade = new List<string>();
		foreach (QuestDataAndParam qdp in listQuest)
		{
			// Only quests whose category is "item" matter here.
			if (qdp.m_data.m_strCategory != "item") continue;

			strFindItemID = qdp.m_data.m_strPerformTarget;

			if (qdp.m_data.m_strPerformCondition == "buying")
			{
				// A buying quest can only be done in the shop, so it marks the header button while
				// the player is in the bag.
				if (ShopPanel.s_box != Box.Shop)
				{
					isOtherBoxAllBuyQuest = true;
					break;
				}
			}
			else
			{
				if (qdp.m_data.m_strPerformCondition == "equipment")
				{
					listFindItemIDEquipment.Add(strFindItemID);
				}
				if (qdp.m_data.m_strPerformCondition == "upgrade")
				{
					listFindItemIDUpgrade.Add(strFindItemID);
				}

				// Equip and upgrade quests are done in the bag, so they mark the header button
				// while the player is in the shop.
				if (ShopPanel.s_box == Box.Shop)
				{
					isOtherBoxAllBuyQuest = true;
					break;
				}
			}
		}

		m_listSubEquipQuestItem.Clear();
		m_listSubUpgradeQuestItem.Clear();

		string strItemID = null;
		ItemRodData itemRod = null;
		ItemBaitData itemBaid = null;
		ItemLineData itemLine = null;
		ItemReelData itemReel = null;

		m_listMyLure.Clear();
		m_listMyLine.Clear();

		m_listMyRod.Clear();
		m_listMyReel.Clear();

		// Sorts owned items into the per-type lists and stops at the first one whose ID matches an
		// equip target, ignoring case. The flag ends false only when the last item checked matched
		// nothing; with inventory [A, B] and target B the scan reaches B, sets it true and stops,
		// so no substitute is searched. An empty inventory leaves it true.
		if (listFindItemIDEquipment.Count > 0)
		{
			bool isFindItemAllPossess = true;

			foreach (FishingItem myItem in UserInfo.Data.m_listItem)
			{
				strItemID = myItem.m_strItemID;

				if (GameData.IsLure(strItemID))
				{
					itemBaid = GameData.GetItemLure(strItemID);
					m_listMyLure.Add(itemBaid);
				}
				else if (GameData.IsRod(strItemID))
				{
					itemRod = GameData.GetItemRod(strItemID);
					m_listMyRod.Add(itemRod);
				}
				else if (GameData.IsLine(strItemID))
				{
					itemLine = GameData.GetItemLine(strItemID);
					m_listMyLine.Add(itemLine);
				}
				else if (GameData.IsReel(strItemID))
				{
					itemReel = GameData.GetItemReel(strItemID);
					m_listMyReel.Add(itemReel);
				}

				// List.Find returns null when no target matches this item's ID.
				string str = listFindItemIDEquipment.Find(
				(string strQuestItemID) =>
				{
					if (string.Compare(myItem.m_strItemID, strQuestItemID, true) == 0)
						return true;

					return false;
				});

				if (str == null)
				{
					isFindItemAllPossess = false;
				}
				else
				{
					isFindItemAllPossess = true;
					break;
				}
			}

			if (isFindItemAllPossess == false)
			{
				// No owned match, so look for owned items that count as better than each target.
				FindQuestItem(listFindItemIDEquipment, true);
			}
		}

		// Only rods take part in the upgrade pass. They are appended to m_listMyRod after any the
		// equipment pass added, and the flag turns false as soon as one owned rod is not an
		// upgrade target.
		if (listFindItemIDUpgrade.Count > 0)
		{
			bool isFindItemAllPossess = true;

			foreach (FishingItem myItem in UserInfo.Data.m_listItem)
			{
				strItemID = myItem.m_strItemID;

				if (GameData.IsRod(strItemID))
				{
					itemRod = GameData.GetItemRod(strItemID);
					m_listMyRod.Add(itemRod);
				}
				else continue;

				string str = listFindItemIDUpgrade.Find(
				(string strQuestItemID) =>
				{
					if (string.Compare(myItem.m_strItemID, strQuestItemID, true) == 0)
						return true;

					return false;
				});

				if (str == null)
				{
					isFindItemAllPossess = false;
				}
			}

			if (isFindItemAllPossess == false)
			{
				FindQuestItem(listFindItemIDUpgrade, false);
			}
		}
		else
		{
			m_listSubUpgradeQuestItem.Clear();
		}

		// With no quest needing the other box, any previous mark has already been destroyed above
		// and none is created.
		if (isOtherBoxAllBuyQuest == false)
		{
			return;
		}

		// The mark is parented to the header button, 7.5 up and 2.5 towards the camera.
		m_objQuestMark = UnityUtil.LoadQuestMark(m_btnHeadShopOrBag.transform, new Vector3(0, 7.5f, -2.5f));
	}

	/// <summary>
	/// For each target ID it adds the first owned item of the same type that GameData rates better
	/// than the target; rods and reels must also be repairable. The break means at most one
	/// substitute per target, and the list chosen depends on bEquipQuest.
	/// </summary>
	void FindQuestItem(List<string> listItemID, bool bEquipQuest)
	{
		foreach (var v in listItemID)
		{
			if (GameData.IsRod(v))
			{
				foreach (var v2 in m_listMyRod)
				{
					if (v2.m_bRepairable == false) continue;

					if (GameData.isBetterRod(v2.m_strID, v) == false) continue;

					if (bEquipQuest)
						m_listSubEquipQuestItem.Add(v2.m_strID);
					else
						m_listSubUpgradeQuestItem.Add(v2.m_strID);

					break;
				}
			}
			else if (GameData.IsReel(v))
			{
				foreach (var v2 in m_listMyReel)
				{
					if (v2.m_bRepairable == false) continue;

					if (GameData.isBetterReel(v2.m_strID, v) == false) continue;

					if (bEquipQuest)
						m_listSubEquipQuestItem.Add(v2.m_strID);
					else
						m_listSubUpgradeQuestItem.Add(v2.m_strID);		

					break;
				}
			}
			else if (GameData.IsLine(v))
			{
				foreach (var v2 in m_listMyLine)
				{
					if (GameData.isBetterLine(v2.m_strID, v) == false) continue;

					if (bEquipQuest)
						m_listSubEquipQuestItem.Add(v2.m_strID);
					else
						m_listSubUpgradeQuestItem.Add(v2.m_strID);		

					break;
				}
			}
			else if (GameData.IsLure(v))
			{
				foreach (var v2 in m_listMyLure)
				{
					if (GameData.isBetterLure(v2.m_strID, v) == false) continue;

					if (bEquipQuest)
						m_listSubEquipQuestItem.Add(v2.m_strID);
					else
						m_listSubUpgradeQuestItem.Add(v2.m_strID);		

					break;
				}
			}
		}
	}

	void OnTutBlackBtn()
	{
		
	}


	//
	// show, hide
	//

	public void Show()
	{
		_Show(string.Empty, GOTO_NOTTHING);
	}

	/// <summary>
	/// Switches to the Hit tab, then scrolls to and clicks the row with the given ID.
	/// StartCoroutine runs a coroutine up to its first yield at once, so only the first batch of up
	/// to six rows exists when this scan runs.
	/// </summary>
	public void GotoHitTab(string strShowItemID)
	{
		OnHit();

		m_strTempDetailItem = strShowItemID;

		if (m_strTempDetailItem != string.Empty)
		{
			if (D.L) UnityEngine.Debug.Log("m_strTempDetailItem = " + m_strTempDetailItem);

			for (int i = 0; i < m_list.Count; i++)
			{
				var item = m_list.GetItem(i).gameObject.GetComponent<PopupShopV7Item>();

				if (item.m_data.m_strItemID != m_strTempDetailItem) continue;

				float log = i;
				float logMax = m_list.Count;
				// Scroll position is the row index over the row count: row 3 of 12 scrolls to
				// 0.25.
				float rate = log / logMax;
				m_list.ScrollListTo(rate);

				item.OnClick();
				break;
			}
		}
	}

	/// <summary>
	/// Sets the bag box and category first, so ShowAfter builds the right list before searching it
	/// for the UID.
	/// </summary>
	public void ShowGotoInMy(long nItemUID, Category category)
	{
		ShopPanel.s_category	= category;
		ShopPanel.s_box		= Box.MyKit;

		_Show(string.Empty, nItemUID);
	}

	/// <summary>
	/// Picks the tab from the ID's type; if no test matches, the current category is kept. Either
	/// way it switches to the shop box and opens that ID's row once the list is built.
	/// </summary>
	public void ShowGotoInShop(string strItemID)
	{
		if (GameData.IsRod(strItemID))
		{
			ShopPanel.s_category = Category.Rod;
		}
		else if (GameData.IsReel(strItemID))
		{
			ShopPanel.s_category = Category.Reel;
		}
		else if (GameData.IsLure(strItemID))
		{
			ShopPanel.s_category = Category.Lure;
		}
		else if (GameData.IsLine(strItemID))
		{
			ShopPanel.s_category = Category.Line;
		}
		else if (GameData.IsEtc(strItemID))
		{
			ShopPanel.s_category = Category.Etc;
		}
		else if (strItemID == "bs_0000_01")
		{
			ShopPanel.s_category = Category.Etc;
		}
		else if (GameData.IsBox(strItemID))
		{
			ShopPanel.s_category = Category.Hit;
		}

		ShopPanel.s_box	= Box.Shop;

		_Show(strItemID, GOTO_NOTTHING);
	}

	public void ShowGotoAddSlot()
	{
		if (D.L) UnityEngine.Debug.LogError("ShowGotoAddSlot Error!");
		// Below 25 rod slots the popup opens on the bag with GOTO_ADDSLOT as scroll target; at 25
		// or more it opens the bag with no target.
		if (UserInfo.Data.m_iSlotRod < 25)
		{
			ShopPanel.s_box		= Box.MyKit;

			_Show(string.Empty, GOTO_ADDSLOT);
		}
		else
		{
			ShopPanel.s_box		= Box.MyKit;

			_Show(string.Empty, GOTO_NOTTHING);
		}
	}

	/// <summary>
	/// Stores the target for ShowAfter. Before Start has run it only records the request, and Start
	/// shows the popup later with the same stored target.
	/// </summary>
	void _Show(string strDetailItem, long nScrollItemUID)
	{
		m_strTempDetailItem = strDetailItem;
		m_nTempScrollItem = nScrollItemUID;

		if (!m_start)
		{
			m_showAtStart = true;
			return;
		}

		// During the in-game equip tutorial the popup is prepared with the tutorial blocker and
		// the rod tab before it appears.
		if (UnityScene.IsInGame)
		{
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
			{
				InitTutorial();
			}
		}
		
		// The object must be active before StartCoroutine, since a coroutine cannot start on an
		// inactive GameObject.
		gameObject.active = true;

		StartCoroutine(ShowAfter());
	}

	public void Hide()
	{
		StartCoroutine(HideAfter());
	}

	/// <summary>
	/// Show sequence. Input stays locked from the start until the target row has been handled. The
	/// one-frame yields spread the work out: topbar and preview models, then the equipment bar,
	/// then the shade fade, after which the top slides in, the list is built and the left shop
	/// slides in.
	/// </summary>
	IEnumerator ShowAfter()
	{
		IsShow = true;

		UIManager.instance.LockInput();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonGoShop);

		// popup manager 에 넣기
		PopupCameraManager.Push(this, GetType().ToString());

		yield return null;

		ShowCommonTopbar();

		SetModelRod		(EquipInfo.m_strLastRodID);
		SetModelReel	(EquipInfo.m_strLastReelID);
		SetModelLure	(EquipInfo.m_strLastLureID);
		SetModelLine	(EquipInfo.m_strLastLineID);
		yield return null;

		SetMyInfo();
		yield return null;

		m_aniBlack.Show(true);
		// Waits the shade animation's length before sliding the top in.
		yield return new WaitForSeconds(m_aniBlack.Max);

		m_aniTop.Show(true);

		ShowItem();

		m_aniLeftShop.Show(true);
		yield return new WaitForSeconds(m_aniLeftShop.Max);

		// An item ID target takes priority; the UID target is used only when no ID was given. Only
		// rows already created are searched.
		if (m_strTempDetailItem != string.Empty)
		{
			if (D.L) UnityEngine.Debug.Log("m_strTempDetailItem = " + m_strTempDetailItem);

			for (int i = 0; i < m_list.Count; i++)
			{
				var item = m_list.GetItem(i).gameObject.GetComponent<PopupShopV7Item>();

				if (item.m_data.m_strItemID != m_strTempDetailItem) continue;

				float log = i;
				float logMax = m_list.Count;
				float rate = log / logMax;
				m_list.ScrollListTo(rate);

				item.OnClick();
				break;
			}
		}
		else if (m_nTempScrollItem != GOTO_NOTTHING)
		{
			for (int i = 0; i < m_list.Count; i++)
			{
				var item = m_list.GetItem(i).gameObject.GetComponent<PopupShopV7Item>();

				if (item.m_data.m_nItemUID != m_nTempScrollItem) continue;

				float log = i;
				float logMax = m_list.Count;
				float rate = log / logMax;
				m_list.ScrollListTo(rate);

				item.OnClick();
				break;
			}
		}

		m_strTempDetailItem = string.Empty;
		// Cleared to 0 rather than GOTO_NOTTHING; every _Show sets it again before ShowAfter reads
		// it.
		m_nTempScrollItem = 0;

		UIManager.instance.UnlockInput();

		UpdateQuestMarkInShop();

		if (UnityScene.IsInGame)
		{
			// First time the shop opens during the tutorial: Ready moves to Introduce, and closing
			// the dialog moves on to Select and shows the tutorial guide.
			if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd &&
				UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Ready)
			{
				UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Introduce;

				PopupNpcDialogCamera popup = PopupNpcDialogCamera.Instantiate();
				popup.m_delegateClose = new PopupNpcDialogCamera.DelegateClose(() =>
				{
					UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Select;
					m_InGameProc = Singleton<InGameProc>.Instance;
					m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
				});
				popup.ShowTutorialDialog(NPC_DIALOG_MODE.InGameTutorial);
			}
		}
	}

	/// <summary>
	/// Reverse of ShowAfter: hides the topbar, pops the popup from PopupCameraManager, closes the
	/// detail and slides the top out, waits, fades the shade out, waits, then calls m_delegateHide.
	/// The object itself stays active, and IsShow turns false only at the very end.
	/// </summary>
	IEnumerator HideAfter()
	{	
		HideCommonTopbar();		

		UIManager.instance.LockInput();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		// popup manager 에서 제거
		PopupCameraManager.Pop(this);

		yield return null;

		// Closing the shop before the tutorial ends hides the tutorial blocker and marks the equip
		// tutorial Complete.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			m_btnBlackForTut.Hide(true);
			
			UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Complete;
		}
		// The left shop slides out only if it is showing; the detail and top are always told to
		// hide.
		if (m_aniLeftShop.IsShow)
		{
			m_aniLeftShop.Show(false);
		}
		m_aniDetail.Show(false);
		m_aniTop.Show(false);
		yield return new WaitForSeconds(m_aniTop.Max);

		m_aniBlack.Show(false);
		yield return new WaitForSeconds(m_aniBlack.Max);

		m_delegateHide.Invoke();

		UIManager.instance.UnlockInput();

		IsShow = false;
	}

	/// <summary>
	/// Ability summary built only from what is equipped now, boosters included.
	/// </summary>
	public EquipAbilityInfo GetAbilityInfoMe()
	{
		ItemRodData rod		= EquipInfo.currentRod;
		string		rod_opt = EquipInfo.currentRodOption;
		int		rod_upg = EquipInfo.currentRodUpgrade;
		
		ItemReelData	reel		= EquipInfo.currentReel;
		string		reel_opt	= EquipInfo.currentReelOption;
		int		reel_upg	= EquipInfo.currentReelUpgrade;
		
		ItemBaitData	lure	= EquipInfo.currentLure;
		ItemLineData	line	= EquipInfo.currentLine;
		ItemEtcData[]	boosters= EquipInfo.currentBoosters;

		EquipAbilityInfo abilInfo = new EquipAbilityInfo();
		abilInfo.SetRod		(rod,   rod_opt, rod_upg);
		abilInfo.SetReel	(reel,  reel_opt, reel_upg);
		abilInfo.SetLure	(lure);
		abilInfo.SetLine	(line);
		abilInfo.SetBooster(boosters);
		
		return abilInfo;
	}

	/// <summary>
	/// Same summary, but while the detail panel is open the detailed rod, reel, lure or line
	/// replaces the equipped one in its slot. An owned item brings its own option and upgrade
	/// level; a shop item uses an empty option and level 0. Other detailed items and the boosters
	/// change nothing.
	/// </summary>
	public EquipAbilityInfo GetAbilityInfoShowNow()
	{
		if (m_aniDetail.IsShow == false)
		{
			return GetAbilityInfoMe();
		}

		ItemRodData rod		= EquipInfo.currentRod;
		string		rod_opt = EquipInfo.currentRodOption;
		int		rod_upg = EquipInfo.currentRodUpgrade;
		
		ItemReelData	reel		= EquipInfo.currentReel;
		string		reel_opt	= EquipInfo.currentReelOption;
		int		reel_upg	= EquipInfo.currentReelUpgrade;
		
		ItemBaitData	lure	= EquipInfo.currentLure;
		ItemLineData	line	= EquipInfo.currentLine;
		ItemEtcData[]	boosters= EquipInfo.currentBoosters;

		// 상점 정보
		FishingItem itemJustBuy = null;
		// The detailed UID counts as owned only if the player's inventory holds it.
		if (UserInfo.Instance.IsExists(m_detail.m_data.m_nItemUID))
		{
			itemJustBuy = UserInfo.Instance.GetItem(m_detail.m_data.m_nItemUID);
		}

		if (GameData.IsRod(m_detail.m_data.m_strItemID))
		{
			rod = GameData.GetItemRod(m_detail.m_data.m_strItemID);
			if (itemJustBuy == null)
			{
				rod_opt = string.Empty;
				rod_upg = 0;
			}
			else
			{
				rod_opt = itemJustBuy.m_strAttr;
				rod_upg = itemJustBuy.m_iUpgrade;
			}
		}
		else if (GameData.IsReel(m_detail.m_data.m_strItemID))
		{
			reel = GameData.GetItemReel(m_detail.m_data.m_strItemID);
			if (itemJustBuy == null)
			{
				reel_opt	= string.Empty;
				reel_upg	= 0;
			}
			else
			{
				reel_opt	= itemJustBuy.m_strAttr;
				reel_upg	= itemJustBuy.m_iUpgrade;
			}
		}
		else if (GameData.IsLure(m_detail.m_data.m_strItemID))
		{
			lure = GameData.GetItemLure(m_detail.m_data.m_strItemID);
		}
		else if (GameData.IsLine(m_detail.m_data.m_strItemID))
		{
			line = GameData.GetItemLine(m_detail.m_data.m_strItemID);
		}


		EquipAbilityInfo abilInfo = new EquipAbilityInfo();
		abilInfo.SetRod		(rod,   rod_opt, rod_upg);
		abilInfo.SetReel	(reel,  reel_opt, reel_upg);
		abilInfo.SetLure	(lure);
		abilInfo.SetLine	(line);
		abilInfo.SetBooster(boosters);
		
		return abilInfo;
	}

	/// <summary>
	/// Refreshes the equipment bar: counts or durations, upgrade labels, grade outlines and icons
	/// for rod, reel, lure, line and three boosters. Text appears only for equipped items whose ID
	/// GameData treats as consumable. Icons are rebuilt only when the equipped ID has changed.
	/// </summary>
	void SetMyInfo()
	{
		ItemRodData		rod		= EquipInfo.currentRod;
		ItemReelData		reel		= EquipInfo.currentReel;
		ItemBaitData		lure		= EquipInfo.currentLure;
		ItemLineData		line		= EquipInfo.currentLine;

		if (rod == null || GameData.IsConsumable(rod.m_strID) == false)
		{
			m_btnTopRod.Text		= string.Empty;
			m_strTopRodUpgrade.Text	= string.Empty;
		}
		else
		{
			// Looks the equipped rod up by its UID; the code expects it to exist once a consumable
			// rod is equipped.
			FishingItem fishing_rod = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nRodUID);

			if (rod.m_bRepairable)
			{
				// Repairable items show remaining over maximum, such as "37/50"; others show the
				// count alone.
				m_btnTopRod.Text = string.Format("{0}/{1}", fishing_rod.m_iCount, rod.m_iMaxDuration);
			}
			else
			{
				m_btnTopRod.Text = string.Format("{0}", fishing_rod.m_iCount);
			}
			m_btnTopRod.OutlineTextColor	= Color.white;
			m_btnTopRod.OutlineLineColor	= Color.black;

			// Upgrade label reads "+3" at level 3 and stays empty at level 0.
			if (fishing_rod.m_iUpgrade > 0)
				m_strTopRodUpgrade.Text = string.Format("+{0}", fishing_rod.m_iUpgrade);
			else
				m_strTopRodUpgrade.Text = string.Empty;
		}

		if (reel == null || GameData.IsConsumable(reel.m_strID) == false)
		{
			m_btnTopReel.Text		= string.Empty;
			m_strTopReelUpgrade.Text	= string.Empty;
		}
		else
		{
			FishingItem fishing_reel = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nReelUID);

			if (reel.m_bRepairable)
			{
				m_btnTopReel.Text = string.Format("{0}/{1}", fishing_reel.m_iCount, reel.m_iMaxDuration);
			}
			else
			{
				m_btnTopReel.Text = string.Format("{0}", fishing_reel.m_iCount);
			}
			m_btnTopReel.OutlineTextColor	= Color.white;
			m_btnTopReel.OutlineLineColor	= Color.black;

			if (fishing_reel.m_iUpgrade > 0)
				m_strTopReelUpgrade.Text = string.Format("+{0}", fishing_reel.m_iUpgrade);
			else
				m_strTopReelUpgrade.Text = string.Empty;
		}

		if (lure == null || GameData.IsConsumable(lure.m_strID) == false)
		{
			m_btnTopLure.Text = string.Empty;
		}
		else
		{
			FishingItem fishing_lure = UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nLureUID);

			m_btnTopLure.Text = string.Format("x{0}", fishing_lure.m_iCount);
			m_btnTopLure.OutlineTextColor	= Color.white;
			m_btnTopLure.OutlineLineColor	= Color.black;
		}

		if (line == null || GameData.IsConsumable(line.m_strID) == false)
		{
			m_btnTopLine.Text = string.Empty;
		}
		else
		{
			FishingItem fishing_line =  UserInfo.Instance.GetItem(UserInfo.Data.m_equipment.m_nLineUID);
			m_btnTopLine.Text = string.Format("x{0}", fishing_line.m_iCount);
			m_btnTopLine.OutlineTextColor	= Color.white;
			m_btnTopLine.OutlineLineColor	= Color.black;
		}

		// A booster slot shows "x5" for five equipped and nothing at zero.
		int booster_count = UserInfo.Instance.GetEquipBoosterCount_1();
		if (booster_count > 0)
		{
			m_btnTopBooster1.Text = string.Format("x{0}", booster_count);
			m_btnTopBooster1.OutlineTextColor	= Color.white;
			m_btnTopBooster1.OutlineLineColor	= Color.black;
		}
		else
		{
			m_btnTopBooster1.Text = string.Empty;
		}

		booster_count = UserInfo.Instance.GetEquipBoosterCount_2();
		if (booster_count > 0)
		{
			m_btnTopBooster2.Text = string.Format("x{0}", booster_count);
			m_btnTopBooster2.OutlineTextColor	= Color.white;
			m_btnTopBooster2.OutlineLineColor	= Color.black;
		}
		else
		{
			m_btnTopBooster2.Text = string.Empty;
		}

		booster_count = UserInfo.Instance.GetEquipBoosterCount_3();
		if (booster_count > 0)
		{
			m_btnTopBooster3.Text = string.Format("x{0}", booster_count);
			m_btnTopBooster3.OutlineTextColor	= Color.white;
			m_btnTopBooster3.OutlineLineColor	= Color.black;
		}
		else
		{
			m_btnTopBooster3.Text = string.Empty;
		}

		// Drops an icon when its slot is empty or its name no longer matches the equipped ID; the
		// field is nulled at once so the creation pass below rebuilds it.
		if (null != m_goTopIconRod)
		{
			if (rod == null || m_goTopIconRod.name != rod.m_strID)
			{
				Destroy(m_goTopIconRod);
				m_goTopIconRod = null;
			}
		}

		if (null != m_goTopIconReel)
		{
			if (reel == null || m_goTopIconReel.name != reel.m_strID)
			{
				Destroy(m_goTopIconReel);
				m_goTopIconReel = null;
			}
		}

		if (null != m_goTopIconLine)
		{
			if (line == null || m_goTopIconLine.name != line.m_strID)
			{
				Destroy(m_goTopIconLine);
				m_goTopIconLine = null;
			}
		}

		if (null != m_goTopIconLure)
		{
			if (lure == null || m_goTopIconLure.name != lure.m_strID)
			{
				Destroy(m_goTopIconLure);
				m_goTopIconLure = null;
			}
		}

		// Booster icons are checked by name only; when the ID has changed the icon is dropped.
		if (null != m_goTopIconBooster1)
		{
			string booster = UserInfo.Instance.GetEquipBoosterID_1();
			if (m_goTopIconBooster1.name != booster)
			{
				Destroy(m_goTopIconBooster1);
				m_goTopIconBooster1 = null;
			}
		}

		if (null != m_goTopIconBooster2)
		{
			string booster = UserInfo.Instance.GetEquipBoosterID_2();
			if (m_goTopIconBooster2.name != booster)
			{
				Destroy(m_goTopIconBooster2);
				m_goTopIconBooster2 = null;
			}
		}

		if (null != m_goTopIconBooster3)
		{
			string booster = UserInfo.Instance.GetEquipBoosterID_3();
			if (m_goTopIconBooster3.name != booster)
			{
				Destroy(m_goTopIconBooster3);
				m_goTopIconBooster3 = null;
			}
		}

		// Half-transparent white is the outline for empty slots.
		Color ns = new Color(1f, 1f, 1f, 0.5f);
		m_imgTopRodOutline.Color	= (rod == null ? ns : ShopInfo.GetGradeOutlineColor(rod.m_iGrade));
		m_imgTopReelOutline.Color	= (reel == null ? ns : ShopInfo.GetGradeOutlineColor(reel.m_iGrade));
		m_imgTopLureOutline.Color	= (lure == null ? ns : ShopInfo.GetGradeOutlineColor(lure.m_iGrade));
		m_imgTopLineOutline.Color	= (line == null ? ns : ShopInfo.GetGradeOutlineColor(line.m_iGrade));

		// New icons are scaled to 60 percent and placed 1 unit in front of their button.
		Vector3 scale = new Vector3(0.6f, 0.6f, 1.0f);

		if (null == m_goTopIconRod)
		{
			if (rod != null)
			{
				string	path	= GameData.GetIconPath(rod);
				// Resources.Load returns null for a missing path, in which case the slot gets no
				// icon.
				Object	prefab	= Resources.Load(path);
				if (prefab != null)
				{
					GameObject objItem = (GameObject)Object.Instantiate(prefab);
					objItem.transform.parent		= m_btnTopRod.transform;
					objItem.transform.localPosition	= new Vector3(0, 0, -1f);
					objItem.transform.localScale	= scale;
					UnityUtil.ResizeIcon(objItem);

					objItem.name	= rod.m_strID;
					m_goTopIconRod	= objItem;
				}
			}
		}

		if (null == m_goTopIconReel)
		{
			if (reel != null)
			{
				string	path	= GameData.GetIconPath(reel);
				Object	prefab	= Resources.Load(path);
				if (prefab != null)
				{
					GameObject objItem = (GameObject)Object.Instantiate(prefab);
					objItem.transform.parent		= m_btnTopReel.transform;
					objItem.transform.localPosition	= new Vector3(0, 0, -1f);
					objItem.transform.localScale	= scale;
					UnityUtil.ResizeIcon(objItem);
					
					objItem.name	= reel.m_strID;
					m_goTopIconReel	= objItem;
				}
			}
		}

		if (null == m_goTopIconLure)
		{
			if (lure != null)
			{
				string	path	= GameData.GetIconPath(lure);
				Object	prefab	= Resources.Load(path);
				if (prefab != null)
				{
					GameObject objItem = (GameObject)Object.Instantiate(prefab);
					objItem.transform.parent		= m_btnTopLure.transform;
					objItem.transform.localPosition	= new Vector3(0, 0, -1f);
					objItem.transform.localScale	= scale;
					UnityUtil.ResizeIcon(objItem);
					
					objItem.name	= lure.m_strID;
					m_goTopIconLure	= objItem;
				}
			}
		}

		if (null == m_goTopIconLine)
		{
			if (line != null)
			{
				string	path	= GameData.GetIconPath(line);
				Object	prefab	= Resources.Load(path);
				if (prefab != null)
				{
					GameObject objItem = (GameObject)Object.Instantiate(prefab);
					objItem.transform.parent		= m_btnTopLine.transform;
					objItem.transform.localPosition	= new Vector3(0, 0, -1f);
					objItem.transform.localScale	= scale;
					UnityUtil.ResizeIcon(objItem);
					
					objItem.name	= line.m_strID;
					m_goTopIconLine	= objItem;
				}
			}
		}

		if (null == m_goTopIconBooster1)
		{
			string booster = UserInfo.Instance.GetEquipBoosterID_1();
			string path = GameData.GetEtcIconPath(booster);
			Object prefab = Resources.Load(path);
			if (prefab != null)
			{
				GameObject objItem = (GameObject)Object.Instantiate(prefab);
				objItem.name = booster;
				objItem.transform.parent		= m_btnTopBooster1.transform;
				objItem.transform.localPosition = new Vector3(0, 0, -1f);
				objItem.transform.localScale	= scale;
				UnityUtil.ResizeIcon(objItem);

				// This booster ID is drawn at a quarter alpha and 48 percent scale with the empty
				// outline; every other booster gets the grade 4 outline colour.
				if (booster == "bs_0000_01")
				{
					objItem.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.25f);
					objItem.transform.localScale = new Vector3(0.48f, 0.48f, 1f);
					m_imgTopBooster1Outline.Color = ns;
				}
				else
				{
					m_imgTopBooster1Outline.Color	= ShopInfo.GetGradeOutlineColor(4);
				}

				m_goTopIconBooster1 = objItem;
			}
		}

		if (null == m_goTopIconBooster2)
		{
			string booster = UserInfo.Instance.GetEquipBoosterID_2();
			string path = GameData.GetEtcIconPath(booster);
			Object prefab = Resources.Load(path);
			if (prefab != null)
			{
				GameObject objItem = (GameObject)Object.Instantiate(prefab);
				objItem.name = booster;
				objItem.transform.parent		= m_btnTopBooster2.transform;
				objItem.transform.localPosition = new Vector3(0, 0, -1f);
				objItem.transform.localScale	= scale;
				UnityUtil.ResizeIcon(objItem);

				if (booster == "bs_0000_01")
				{
					objItem.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.25f);
					objItem.transform.localScale = new Vector3(0.48f, 0.48f, 1f);
					m_imgTopBooster2Outline.Color = ns;
				}
				else
				{
					m_imgTopBooster2Outline.Color	= ShopInfo.GetGradeOutlineColor(4);
				}

				m_goTopIconBooster2 = objItem;
			}
		}

		if (null == m_goTopIconBooster3)
		{
			string booster = UserInfo.Instance.GetEquipBoosterID_3();
			string path = GameData.GetEtcIconPath(booster);
			Object prefab = Resources.Load(path);
			if (prefab != null)
			{
				GameObject objItem = (GameObject)Object.Instantiate(prefab);
				objItem.name = booster;
				objItem.transform.parent		= m_btnTopBooster3.transform;
				objItem.transform.localPosition = new Vector3(0, 0, -1f);
				objItem.transform.localScale	= scale;
				UnityUtil.ResizeIcon(objItem);

				if (booster == "bs_0000_01")
				{
					objItem.GetComponent<SpriteRoot>().Color = new Color(1f, 1f, 1f, 0.25f);
					objItem.transform.localScale = new Vector3(0.48f, 0.48f, 1f);
					m_imgTopBooster3Outline.Color = ns;
				}
				else
				{
					m_imgTopBooster3Outline.Color	= ShopInfo.GetGradeOutlineColor(4);
				}

				m_goTopIconBooster3 = objItem;
			}
		}

		// The topbar refreshes its own display after the equipment bar.
		m_commonTopbar.SetShow();
	}

	/// <summary>
	/// Advances all five animations each frame; Update only runs while the object is active.
	/// </summary>
	void Update()
	{
		m_aniBlack	.Update();
		m_aniBlackUpgrade.Update();
		m_aniTop	.Update();
		m_aniLeftShop	.Update();
		m_aniDetail	.Update();
	}

	/// <summary>
	/// Phase handler for the detail animation. BeginShow stops list scrolling, moves the panel to z
	/// 70 in the equip tutorial or 90 otherwise, refreshes it and swaps in the detailed item's
	/// preview model. BeginHide restores scrolling, clears the data and refreshes the bar. EndHide
	/// parks the panel at z 140, deactivates it and restores the equipped model for that category.
	/// </summary>
	void DelegateAniDetail(float v, TimeAnimation.Ani ani)
	{
		Transform tm = m_detail.m_tm;

		if (ani == TimeAnimation.Ani.BeginShow)
		{
			m_list.controlIsEnabled = false;

			Vector3 pos = tm.localPosition;
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
			{
				pos.z = 70.0f;
			}
			else
			{
				pos.z = 90.0f;
			}
			tm.localPosition = pos;

			m_detail.UpdateUI();

			if (m_detail.m_category == Category.Lure)
			{
				SetModelLure(m_detail.m_data.m_strItemID);
			}
			else if (m_detail.m_category == Category.Line)
			{
				SetModelLine(m_detail.m_data.m_strItemID);
			}
			else if (m_detail.m_category == Category.Rod)
			{
				SetModelRod(m_detail.m_data.m_strItemID);
			}
			else if (m_detail.m_category == Category.Reel)
			{
				SetModelReel(m_detail.m_data.m_strItemID);
			}
		}
		else if (ani == TimeAnimation.Ani.EndShow)
		{
			// Tutorial arrows are hidden while the detail is open, except in the Select step.
			if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
			{
				if (UserInfo.eCurrInGameEquipTut != UserInfo.InGameEquipTutorial.Select)
				{
					m_tmArrow1.gameObject.SetActive(false);
					m_tmArrow2.gameObject.SetActive(false);
				}
			}
		}
		else if (ani == TimeAnimation.Ani.BeginHide)
		{
			m_list.controlIsEnabled = true;
			// The data is cleared here, so EndHide picks the model to restore from m_category
			// rather than the data.
			m_detail.m_data = null;
			SetMyInfo();
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			Vector3 pos = tm.localPosition;
			pos.z = 140.0f;
			tm.localPosition = pos;
			m_detail.gameObject.SetActive(false);

			if (m_detail.m_category == Category.Rod)
			{
				SetModelRod(EquipInfo.m_strLastRodID);
			}
			else if (m_detail.m_category == Category.Lure)
			{
				SetModelLure(EquipInfo.m_strLastLureID);
			}
			else if (m_detail.m_category == Category.Line)
			{
				SetModelLine(EquipInfo.m_strLastLineID);
			}
			else if (m_detail.m_category == Category.Reel)
			{
				SetModelReel(EquipInfo.m_strLastReelID);
			}

			if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
			{
				if (UserInfo.eCurrInGameEquipTut != UserInfo.InGameEquipTutorial.Select)
				{
					if (m_tmArrow1 != null)
					{
						m_tmArrow1.gameObject.SetActive(true);
						m_tmArrow2.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear, exact, case-sensitive search of the IDs collected from the gacha lists.
	/// </summary>
	static bool IsGachaConnectItem(List<string> gachaData, string strItemId)
	{
		for (int i = 0; i < gachaData.Count; ++i)
		{
			if (gachaData[i] == strItemId)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Builds the row data for the current box and category. In the bag it lists owned items of the
	/// category, then empty slots, sorted by display order. In the shop it lists catalogue items
	/// whose shop order is not -999, filtering gacha-linked rods and reels, and sorts by shop
	/// order, with extra handling for packages.
	/// </summary>
	public static List<ShopItemData> GetShopItemDatas()
	{
		Box box			= ShopPanel.s_box;
		Category category	= ShopPanel.s_category;

		List<ShopItemData> list = new List<ShopItemData>();
		
		if (box == Box.MyKit)
		{
			bool bFull = UserInfo.Data.m_iSlotRod >= 25;

			if (category == Category.Rod)
			{
				foreach (FishingItem fishingItem in UserInfo.Data.m_listItem)
				{
					if (false == GameData.IsRod(fishingItem.m_strItemID))
						continue;

					ItemRodData rod = GameData.GetItemRod(fishingItem.m_strItemID);
					
					var myItem = new ShopItemData(rod);
					myItem.UpdateMyItem(fishingItem);
					list.Add(myItem);
				}

				// slot
				int nSlotCount = UserInfo.Data.m_iSlotRod - UserInfo.Data.m_listItem.Count;
				for (int i = 0; i < nSlotCount; i++)
				{
					list.Add(new ShopItemData(ShopSlot.Empty));
				}
			}
			else if (category == Category.Reel)
			{
				foreach (FishingItem fishingItem in UserInfo.Data.m_listItem)
				{
					if (false == GameData.IsReel(fishingItem.m_strItemID))
						continue;

					ItemReelData item = GameData.GetItemReel(fishingItem.m_strItemID);

					var myItem = new ShopItemData(item);
					
					myItem.UpdateMyItem(fishingItem);
					list.Add(myItem);
				}

				// slot
				int nSlotCount = UserInfo.Data.m_iSlotRod - UserInfo.Data.m_listItem.Count;
				for (int i = 0; i < nSlotCount; i++)
				{
					list.Add(new ShopItemData(ShopSlot.Empty));
				}
			}
			else if (category == Category.Lure)
			{
				foreach (FishingItem fishingItem in UserInfo.Data.m_listItem)
				{
					if (false == GameData.IsBait(fishingItem.m_strItemID))
						continue;

					ItemBaitData item = GameData.GetItemBait(fishingItem.m_strItemID);
					
					var myItem = new ShopItemData(item);
					// Lure and line rows set the UID explicitly before UpdateMyItem.
					myItem.m_nItemUID = fishingItem.m_nItemUID;
					myItem.UpdateMyItem(fishingItem);
					list.Add(myItem);
				}

				// slot
				int nSlotCount = UserInfo.Data.m_iSlotRod - UserInfo.Data.m_listItem.Count;
				for (int i = 0; i < nSlotCount; i++)
				{
					list.Add(new ShopItemData(ShopSlot.Empty));
				}
			}
			else if (category == Category.Line)
			{
				foreach (FishingItem fishingItem in UserInfo.Data.m_listItem)
				{
					if (false == GameData.IsLine(fishingItem.m_strItemID))
						continue;

					ItemLineData item = GameData.GetItemLine(fishingItem.m_strItemID);

					var myItem = new ShopItemData(item);
					myItem.m_nItemUID = fishingItem.m_nItemUID;
					myItem.UpdateMyItem(fishingItem);
					list.Add(myItem);
				}

				// slot
				int nSlotCount = UserInfo.Data.m_iSlotRod - UserInfo.Data.m_listItem.Count;
				for (int i = 0; i < nSlotCount; i++)
				{
					list.Add(new ShopItemData(ShopSlot.Empty));
				}
			}
			else if (category == Category.Etc)
			{
				foreach (FishingItem fishingItem in UserInfo.Data.m_listItem)
				{
					if (false == GameData.IsEtc(fishingItem.m_strItemID))
						continue;

					ItemEtcData item = GameData.GetItemEtc(fishingItem.m_strItemID);

					var myItem = new ShopItemData(item);
					myItem.UpdateMyItem(fishingItem);
					list.Add(myItem);
				}

				// slot
				int nSlotCount = UserInfo.Data.m_iSlotRod - UserInfo.Data.m_listItem.Count;
				for (int i = 0; i < nSlotCount; i++)
				{
					list.Add(new ShopItemData(ShopSlot.Empty));
				}
			}
			else if (category == Category.All)
			{
				foreach (FishingItem fishingItem in UserInfo.Data.m_listItem)
				{
					// The All tab builds each row from the item ID, whatever its type.
					ShopItemData myItem = ShopItemData.Create(fishingItem.m_strItemID);
					myItem.m_nItemUID = fishingItem.m_nItemUID;
					myItem.UpdateMyItem(fishingItem);
					list.Add(myItem);
				}

				// slot
				int nSlotCount = UserInfo.Data.m_iSlotRod - UserInfo.Data.m_listItem.Count;
				for (int i = 0; i < nSlotCount; i++)
				{
					list.Add(new ShopItemData(ShopSlot.Empty));
				}
			}

			// Sort
			list.Sort(ShopItemData.CompareDisplayOrder);
		}
		else if (box == Box.Shop)
		{
			// Gacha entry for the player's level; its minimum level is the threshold for the lists
			// below.
			GachaData gachaData = GameData.GetCashGacha(UserInfo.Data.m_iLevel);

			List<GachaData> gachaList = GameData.GetCashGachaList();

			
			List<string> roda = new List<string>();
			List<string> reela = new List<string>();
			List<string> baita = new List<string>();
			List<string> linea = new List<string>();
			List<string> etca = new List<string>();

			string itemid = null;
			for(int i = 0; i < gachaList.Count;++i)
			{
				// Entries whose minimum level is below the threshold are skipped: with a threshold
				// of 10, entries at 10 and 20 are collected and one at 5 is not.
				if(gachaList[i].m_iMinLevel < gachaData.m_iMinLevel) 
					continue;

				for(int j = 0 ; j < gachaList[i].m_listItem.Count;++j)
				{ 
					itemid = gachaList[i].m_listItem[j].m_strItemID;
					if (GameData.IsRod(itemid))
					{
						roda.Add(itemid);
					}
					else if (GameData.IsReel(itemid))
					{
						reela.Add(itemid);
					}
					else if (GameData.IsLure(itemid))
					{
						baita.Add(itemid);
					}
					else if (GameData.IsLine(itemid))
					{
						linea.Add(itemid);
					}
					else if (GameData.IsEtc(itemid))
					{
						etca.Add(itemid);
					}
				}
			}


			int gachaLevel = gachaData.m_iMinLevel;




			if (category == Category.Rod)
			{
				foreach (ItemRodData itemRod in GameData.ListItemRod)
				{
					var itemPriceInfo = LiveShopItemPriceInfo.Get(itemRod.m_strID);
					// Live price data, when present, supplies the shop order in place of the
					// static one; an order of -999 drops the item.
					int shopOrder = itemPriceInfo != null ? itemPriceInfo.ShopOrder : itemRod.m_iShopOrder;
					if (shopOrder == -999)
						continue;

					// 튜토리얼에서 사용하지 않는 낚싯대
					if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
					{
						// These two rod IDs are left out once the tutorial has ended.
						if (itemRod.m_strID == "Ro_0038_01" || itemRod.m_strID == "Ro_0039_01")
						{
							continue;
						}
					}

					// 뽑기안에 포함된 것만 보여줌
					if (itemRod.m_bConnectGacha)
					{
						if (IsGachaConnectItem(roda, itemRod.m_strID) == false)
						{
							continue;
						}
					}
					
					var shopItem = new ShopItemData(itemRod);

					if(itemRod.m_bConnectGacha)
					{
						shopItem.SetGachaLevel(gachaLevel);
					}
					
					shopItem.SetLiveData(itemPriceInfo);
					list.Add(shopItem);
				}
			}
			else if (category == Category.Reel)
			{
				foreach (ItemReelData itemReel in GameData.ListItemReel)
				{
					var itemPriceInfo = LiveShopItemPriceInfo.Get(itemReel.m_strID);
					int shopOrder = itemPriceInfo != null ? itemPriceInfo.ShopOrder : itemReel.m_iShopOrder;
					if (shopOrder == -999)
						continue;

					// 뽑기안에 포함된 것만 보여줌
					if (itemReel.m_bConnectGacha)
					{
						if (IsGachaConnectItem(reela, itemReel.m_strID) == false)
						{
							continue;
						}
					}

					var shopItem = new ShopItemData(itemReel);

					if (itemReel.m_bConnectGacha)
					{
						shopItem.SetGachaLevel(gachaLevel);
					}

					shopItem.SetLiveData(itemPriceInfo);
					list.Add(shopItem);
				}
			}
			else if (category == Category.Lure)
			{
				foreach (ItemBaitData itemLure in GameData.ListItemBait)
				{
					var itemPriceInfo = LiveShopItemPriceInfo.Get(itemLure.m_strID);
					int shopOrder = itemPriceInfo != null ? itemPriceInfo.ShopOrder : itemLure.m_iShopOrder;
					if (shopOrder == -999)
						continue;

					var shopItem = new ShopItemData(itemLure);
					shopItem.SetLiveData(itemPriceInfo);
					list.Add(shopItem);
				}
			}
			else if (category == Category.Line)
			{
				foreach (ItemLineData itemLine in GameData.ListItemLine)
				{
					var itemPriceInfo = LiveShopItemPriceInfo.Get(itemLine.m_strID);
					int shopOrder = itemPriceInfo != null ? itemPriceInfo.ShopOrder : itemLine.m_iShopOrder;
					if (shopOrder == -999)
						continue;

					var shopItem = new ShopItemData(itemLine);
					shopItem.SetLiveData(itemPriceInfo);
					list.Add(shopItem);
				}
			}
			else if (category == Category.Etc)
			{
				foreach (ItemEtcData itemEtc in GameData.ListItemEtc)
				{
					var itemPriceInfo = LiveShopItemPriceInfo.Get(itemEtc.m_strID);
					int shopOrder = itemPriceInfo != null ? itemPriceInfo.ShopOrder : itemEtc.m_iShopOrder;
					if (shopOrder == -999)
						continue;

					var shopItem = new ShopItemData(itemEtc);
					shopItem.SetLiveData(itemPriceInfo);
					list.Add(shopItem);
				}
			}
			else if (category == Category.Hit)
			{
				foreach (ItemBoxData itemBox in GameData.ListItemBox)
				{
					// Packages take their live data from the package price table rather than the
					// item one.
					var itemPriceInfo = LiveShopPackagePriceInfo.Get(itemBox.m_strID);
					int shopOrder = itemPriceInfo != null ? itemPriceInfo.ShopOrder : itemBox.m_iShopOrder;
					if (shopOrder == -999)
						continue;

					var shopItem = new ShopItemData(itemBox);
					shopItem.SetLiveData(itemPriceInfo);
					list.Add(shopItem);
				}
			}


			// Sort
			if (category == Category.Hit)
			{
				// Sorted first; the pre-order entries are then added to the dictionary before the
				// sorted list, so for an ID present in both, the copy carrying the event or best
				// tag is kept and the plain one is skipped.
				list.Sort(ShopItemData.CompareShopOrder);

				Dictionary<string, ShopItemData> dicResult = new Dictionary<string, ShopItemData>();
				List<ShopItemData> listResult = new List<ShopItemData>();

				List<ShopItemData> listBoxId = GetPreOrderPackageIdList();
				if (listBoxId != null)
				{
					foreach (ShopItemData itemBox in listBoxId)
					{
						if (dicResult.ContainsKey(itemBox.m_strItemID) == false)
						{
							dicResult.Add(itemBox.m_strItemID, itemBox);
						}
					}
				}

				foreach (ShopItemData itemBox in list)
				{
					if (dicResult.ContainsKey(itemBox.m_strItemID) == false)
					{
						dicResult.Add(itemBox.m_strItemID, itemBox);
					}
				}

				foreach (ShopItemData itemBox in dicResult.Values)
				{
					listResult.Add(itemBox);
				}

				// Packages return the deduplicated list; every other tab returns the sorted list
				// below.
				return listResult;
			}
			else
			{
				list.Sort(ShopItemData.CompareShopOrder);
			}
		}
		
		return list;
	}

	/// <summary>
	/// Collects package rows to put first: each of the three event packs whose event end time is
	/// still in the future, tagged as event, then the best-tagged box. Returns null rather than an
	/// empty list.
	/// </summary>
	static List<ShopItemData> GetPreOrderPackageIdList()
	{
		List<ShopItemData> listItemBox = new List<ShopItemData>();
		// The initial value is always replaced, since GetEventEndDateTime writes it as an out
		// parameter.
		System.DateTime dateTimeEnd = System.DateTime.Now;
		EventInfo.GetEventEndDateTime("EV_PACK4", out dateTimeEnd);

		ItemBoxData itemBoxData = null;
		ShopItemData shopItemData = null;

		if (dateTimeEnd > System.DateTime.Now)
		{
			itemBoxData = GameData.GetItemBox("box_0001_04");
			shopItemData = new ShopItemData(itemBoxData);
			shopItemData.SetEventTag(true);
			listItemBox.Add(shopItemData);
		}

		EventInfo.GetEventEndDateTime("EV_PACK3", out dateTimeEnd);
		if (dateTimeEnd > System.DateTime.Now)
		{
			itemBoxData = GameData.GetItemBox("box_0001_03");
			shopItemData = new ShopItemData(itemBoxData);
			shopItemData.SetEventTag(true);
			listItemBox.Add(shopItemData);
		}

		EventInfo.GetEventEndDateTime("EV_PACK2", out dateTimeEnd);
		if (dateTimeEnd > System.DateTime.Now)
		{
			itemBoxData = GameData.GetItemBox("box_0001_02");
			shopItemData = new ShopItemData(itemBoxData);
			shopItemData.SetEventTag(true);
			listItemBox.Add(shopItemData);
		}

		int level = UserInfo.Data.m_iLevel;
		string best_id = null;
		foreach (var itemBox in GameData.ListItemBox)
		{
			if (itemBox.m_iBestLevel == -999)
				continue;

			// The last box in catalogue order whose best level is at or below the player's wins:
			// at level 15, boxes at 1, 10 and 30 give the one at 10. Boxes with -999 are skipped.
			if (itemBox.m_iBestLevel <= level)
				best_id = itemBox.m_strID;
		}

		if (best_id != null)
		{
			itemBoxData = GameData.GetItemBox(best_id);
			shopItemData = new ShopItemData(itemBoxData);
			shopItemData.SetBestTag(true);
		}

		if (shopItemData != null)
		{
			listItemBox.Add(shopItemData);
		}

		return listItemBox.Count > 0 ? listItemBox : null;
	}


	/// <summary>
	/// Close callback given to the topbar.
	/// </summary>
	void OnExit()
	{
		Hide();
	}

	/// <summary>
	/// Opens the cash shop; when it closes, the equipment bar is refreshed.
	/// </summary>
	void OnBuyCash()
	{
		if (D.L) UnityEngine.Debug.Log("OnBuyCash");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		var popupBuy = PopupCashV2Camera.InstantiateCashShop();
		popupBuy.m_delegateClose = new PopupCashV2Camera.DelegateClose(
		() =>
		{
			SetMyInfo();
		});

		popupBuy.Show();
	}

	/// <summary>
	/// Opens the gold shop; when it closes, the equipment bar is refreshed.
	/// </summary>
	void OnBuyGold()
	{
		if (D.L) UnityEngine.Debug.Log("OnBuyGold");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		var popupBuy = PopupCashV2Camera.InstantiateGoldShop();
		popupBuy.m_delegateClose = new PopupCashV2Camera.DelegateClose(
		() =>
		{
			SetMyInfo();
		});

		popupBuy.Show();
	}

	/// <summary>
	/// Invoked by name from the header button while in the bag (ShowItem sets methodToInvoke). It
	/// locks input for 0.2 seconds, switches the topbar and the box to the shop, rebuilds the list,
	/// closes the detail and redraws the header mark.
	/// </summary>
	void OnShop()
	{
		PluginManager.LockInputTimer(0.2f);
		m_commonTopbar.ChangeShopWithAnimation();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		ShopPanel.s_box = Box.Shop;

		ShowItem();

		m_aniDetail.Show(false);

		UpdateQuestMark();
	}

	/// <summary>
	/// Mirror of OnShop for the bag, invoked by name while in the shop.
	/// </summary>
	void OnMyOwn()
	{
		PluginManager.LockInputTimer(0.2f);
		m_commonTopbar.ChangeBagWhithAnimation();

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		ShopPanel.s_box = Box.MyKit;

		ShowItem();

		m_aniDetail.Show(false);

		UpdateQuestMark();
	}
	bool IsExistQuestItemInInven()
	{
		bool bResult = false;
		List<string> listQuestId = new List<string>();
		foreach (FishingItem itemUser	in UserInfo.Data.m_listItem)
		{
			if (string.Compare(itemUser.m_strItemID, string.Empty, true) == 0)
			{
			}
		}
		return true;
	}

	/// <summary>
	/// Tab handler. The category is set before ShowItem so the list is rebuilt for it; an open
	/// detail is closed through OnEvent so the tutorial step changes in DetailClose also apply.
	/// </summary>
	void OnHit()
	{
		if (D.L) UnityEngine.Debug.Log("OnHit");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Hit;

		ShowItem();

		SetMyInfo();

		if (m_aniDetail.IsShow)
		{
			OnEvent(ShopEvent.DetailClose, null);
		}
	}

	void OnLure()
	{
		if (D.L) UnityEngine.Debug.Log("OnLure");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Lure;

		ShowItem();

		SetMyInfo();

		if (m_aniDetail.IsShow)
		{
			OnEvent(ShopEvent.DetailClose, null);
		}
	}
	
	void OnLine()
	{
		if (D.L) UnityEngine.Debug.Log("OnLine");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Line;

		ShowItem();

		SetMyInfo();

		if (m_aniDetail.IsShow)
		{
			OnEvent(ShopEvent.DetailClose, null);
		}
	}

	void OnRod()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Rod;

		ShowItem();

		SetMyInfo();

		if (m_aniDetail.IsShow)
		{
			OnEvent(ShopEvent.DetailClose, null);
		}
	}

	void OnReel()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Reel;

		ShowItem();

		SetMyInfo();

		if (m_aniDetail.IsShow)
		{
			OnEvent(ShopEvent.DetailClose, null);
		}
	}

	void OnETC()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Etc;

		ShowItem();

		SetMyInfo();

		if (m_aniDetail.IsShow)
		{
			OnEvent(ShopEvent.DetailClose, null);
		}
	}

	/// <summary>
	/// Same as the other tab handlers with a 0.1-second input lock; the All tab only appears in the
	/// bag.
	/// </summary>
	void OnAll()
	{
		PluginManager.LockInputTimer(0.1f);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.All;

		ShowItem();

		SetMyInfo();

		if (m_aniDetail.IsShow)
		{
			OnEvent(ShopEvent.DetailClose, null);
		}
	}

	/// <summary>
	/// Rod button in the equipment bar: switches to the bag's rod tab and asks for the equipped
	/// rod's row to be clicked once built.
	/// </summary>
	void OnTopMyRod()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category	= Category.Rod;
		ShopPanel.s_box			= Box.MyKit;

		OnClickByItemUID(UserInfo.Data.m_equipment.m_nRodUID);
	}

	void OnTopMyReel()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category	= Category.Reel;
		ShopPanel.s_box			= Box.MyKit;

		OnClickByItemUID(UserInfo.Data.m_equipment.m_nReelUID);
	}

	void OnTopMyLure()
	{
		if (D.L) UnityEngine.Debug.Log("OnTopMyLure");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category	= Category.Lure;
		ShopPanel.s_box			= Box.MyKit;

		OnClickByItemUID(UserInfo.Data.m_equipment.m_nLureUID);
	}

	void OnTopMyLine()
	{
		if (D.L) UnityEngine.Debug.Log("OnTopMyLine");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category	= Category.Line;
		ShopPanel.s_box			= Box.MyKit;

		OnClickByItemUID(UserInfo.Data.m_equipment.m_nLineUID);
	}

	/// <summary>
	/// Booster buttons open the bag's Etc tab at the equipped booster of that slot.
	/// </summary>
	void OnTopMyBooster1()
	{
		if (D.L) UnityEngine.Debug.Log("OnTopMyBooster1");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Etc;
		ShopPanel.s_box = Box.MyKit;

		OnClickByItemUID(UserInfo.Data.m_equipment.m_nBossterUID_1);
	}

	void OnTopMyBooster2()
	{
		if (D.L) UnityEngine.Debug.Log("OnTopMyBooster2");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Etc;
		ShopPanel.s_box = Box.MyKit;

		OnClickByItemUID(UserInfo.Data.m_equipment.m_nBossterUID_2);
	}

	void OnTopMyBooster3()
	{
		if (D.L) UnityEngine.Debug.Log("OnTopMyBooster3");

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

		ShopPanel.s_category = Category.Etc;
		ShopPanel.s_box = Box.MyKit;

		OnClickByItemUID(UserInfo.Data.m_equipment.m_nBossterUID_3);
	}

	/// <summary>
	/// Redraws only the first row with this UID; rows without a PopupShopV7Item are skipped.
	/// </summary>
	void UpdateUI_Item(long uid)
	{
		for (int i = 0; i < m_list.Count; i++)
		{
			var baseItem	= m_list.GetItem(i);
			var item	= baseItem.gameObject.GetComponent<PopupShopV7Item>();

			if (item == null)
				continue;

			if (uid != item.m_data.m_nItemUID)
				continue;

			item.UpdateUI(m_listDoingQuest);
			break;
		}
	}

	/// <summary>
	/// Redraws only the first row with this item ID.
	/// </summary>
	void UpdateUI_Item(string id)
	{
		for (int i = 0; i < m_list.Count; i++)
		{
			var baseItem	= m_list.GetItem(i);
			var item	= baseItem.gameObject.GetComponent<PopupShopV7Item>();

			if (item == null)
				continue;

			if (id != item.m_data.m_strItemID)
				continue;

			item.UpdateUI(m_listDoingQuest);
			break;
		}
	}

	/// <summary>
	/// Rebuilds tabs, header and list for the current box and category. It does nothing while the
	/// object is inactive. It adjusts the category to suit the box: the shop has no All tab, so All
	/// becomes Hit; the bag has no Hit tab, so Hit becomes All.
	/// </summary>
	void ShowItem()
	{
		if (!gameObject.activeSelf)
		{
			if (D.L) UnityEngine.Debug.Log("this.gameObject.activeSelf == false");
			return;
		}

		UpdateQuestMarkInShop();

		if (D.L) UnityEngine.Debug.Log("ShowItem: " + ShopPanel.s_box + ", cat=" + ShopPanel.s_category);

		//
		// category 에 따라서 버튼 활성화
		//
		ShopV7TabButton [] btn;
		bool [] activeList;

		if (ShopPanel.s_box == Box.Shop)
		{
			btn		= new ShopV7TabButton[] {m_tab_hit, m_tab_rod, m_tab_reel, m_tab_lure, m_tab_line, m_tab_etc, m_tab_all};
			// Shows every tab except All in the shop; the bag array below hides only Hit.
			activeList	= new bool[] {true, true, true, true, true, true,  false};

			if (ShopPanel.s_category == Category.All)
			{
				ShopPanel.s_category = Category.Hit;
			}
		}
		else
		{
			btn		= new ShopV7TabButton[] { m_tab_hit, m_tab_rod, m_tab_reel, m_tab_lure, m_tab_line, m_tab_etc, m_tab_all};
			activeList	= new bool[] {false, true, true, true, true,  true,  true};

			if (ShopPanel.s_category == Category.Hit)
			{
				ShopPanel.s_category = Category.All;
			}
		}

		bool bHit		= ShopPanel.s_category == Category.Hit;
		bool bRod		= ShopPanel.s_category == Category.Rod;
		bool bReel		= ShopPanel.s_category == Category.Reel;
		bool bLure		= ShopPanel.s_category == Category.Lure;
		bool bLine		= ShopPanel.s_category == Category.Line;
		bool bEtc		= ShopPanel.s_category == Category.Etc;
		bool bAll		= ShopPanel.s_category == Category.All;

		bool [] isActive = new bool [] { bHit, bRod, bReel, bLure, bLine, bEtc, bAll };

		for (int i = 0; i < btn.Length; i++)
		{
			if (activeList[i] == false)
			{
				btn[i].Hide();
			}
			else
			{
				btn[i].Show();
				// Visible tabs are toggled on only for the current category.
				btn[i].Toggle(isActive[i]);
			}
		}

		if (ShopPanel.s_box == Box.MyKit)
		{
			int	valrod	= 0;
			int	valreel	= 0;
			int	vallure	= 0;
			int	valline	= 0;
			int	valetc	= 0;

			// Owned-item counts per type for the bag tab labels.
			foreach (FishingItem item in UserInfo.Data.m_listItem)
			{
				if (GameData.IsRod(item.m_strItemID))
					valrod++;

				if (GameData.IsReel(item.m_strItemID))
					valreel++;

				if (GameData.IsBait(item.m_strItemID))
					vallure++;

				if (GameData.IsLine(item.m_strItemID))
					valline++;

				if (GameData.IsEtc(item.m_strItemID))
					valetc++;
			}

			m_tab_hit	.m_text.LocalizedText	= "#S7_Tab_Feature";
			m_tab_rod	.m_text.LocalizedText	= "#S7_Tab_Rod";
			m_tab_reel	.m_text.LocalizedText	= "#S7_Tab_Reel";
			m_tab_lure	.m_text.LocalizedText	= "#S7_Tab_Lure";
			m_tab_line	.m_text.LocalizedText	= "#S7_Tab_Line";
			m_tab_etc	.m_text.LocalizedText	= "#S7_Tab_Booster";
			m_tab_all	.m_text.LocalizedText	= "#S7_Tab_All";

			m_tab_rod	.m_text.Text += "\n" + Localization.Get("#ShopItemCount_Have", valrod);
			m_tab_reel	.m_text.Text += "\n" + Localization.Get("#ShopItemCount_Have", valreel);
			m_tab_lure	.m_text.Text += "\n" + Localization.Get("#ShopItemCount_Have", vallure);
			m_tab_line	.m_text.Text += "\n" + Localization.Get("#ShopItemCount_Have", valline);
			m_tab_etc	.m_text.Text += "\n" + Localization.Get("#ShopItemCount_Have", valetc);
			// The All tab shows owned items over rod slots, such as "(18/25)".
			m_tab_all	.m_text.Text += "\n(" + UserInfo.Data.m_listItem.Count + "/" + UserInfo.Data.m_iSlotRod + ")";

			// Header icon, background and outline layers are swapped between 14 and 13 depending
			// on the box, and the bag and shop versions always take opposite values.
			m_imgHeadBagIcon	.gameObject.layer = 14;
			m_imgHeadBagBg		.gameObject.layer = 14;

			m_imgHeadShopIcon	.gameObject.layer = 13;
			m_imgHeadShopBg		.gameObject.layer = 13;

			m_textHeadShopOrBag.LocalizedText	= "#S7_GoShop";
			m_textHeadShopOrBag.Color		= ShopInfo.colorShopText;
			// The header button always leads to the other box.
			m_btnHeadShopOrBag.methodToInvoke	= "OnShop";

			m_imgHeadShopOutlineBottom	.gameObject.layer = 14;
			m_imgHeadShopOutlineTop		.gameObject.layer = 14;

			m_imgHeadBagOutlineBottom	.gameObject.layer = 13;
			m_imgHeadBagOutlineTop		.gameObject.layer = 13;

			foreach (var v in m_renderTopShopModelBG)
			{
				v.material.SetTexture("_MainTex", m_texTopShopModelBag);
			}

			// The list drives the slider for the current box; CreateShopItemListAfter later
			// decides whether the shop slider stays visible.
			m_list.slider = m_sliderBag;
			m_sliderBag.gameObject.SetActive(true);
			m_sliderShop.gameObject.SetActive(false);
		}
		else
		{
			m_tab_hit	.m_text.LocalizedText	= "#S7_Tab_Feature";
			m_tab_rod	.m_text.LocalizedText	= "#S7_Tab_Rod";
			m_tab_reel	.m_text.LocalizedText	= "#S7_Tab_Reel";
			m_tab_lure	.m_text.LocalizedText	= "#S7_Tab_Lure";
			m_tab_line	.m_text.LocalizedText	= "#S7_Tab_Line";
			m_tab_etc	.m_text.LocalizedText	= "#S7_Tab_ETC";
			m_tab_all	.m_text.LocalizedText	= "#S7_Tab_All";

			m_imgHeadBagIcon	.gameObject.layer = 13;
			m_imgHeadBagBg		.gameObject.layer = 13;

			m_imgHeadShopIcon	.gameObject.layer = 14;
			m_imgHeadShopBg		.gameObject.layer = 14;

			m_textHeadShopOrBag.LocalizedText	= "#S7_GoMyOwn";
			m_textHeadShopOrBag.Color		= ShopInfo.colorBagText;
			m_btnHeadShopOrBag.methodToInvoke	= "OnMyOwn";

			m_imgHeadShopOutlineBottom	.gameObject.layer = 13;
			m_imgHeadShopOutlineTop		.gameObject.layer = 13;

			m_imgHeadBagOutlineBottom	.gameObject.layer = 14;
			m_imgHeadBagOutlineTop		.gameObject.layer = 14;

			foreach (var v in m_renderTopShopModelBG)
			{
				v.material.SetTexture("_MainTex", m_texTopShopModelShop);
			}

			m_list.slider = m_sliderShop;
			m_sliderShop.gameObject.SetActive(true); // 디폴트상점에 이벤트 팩이 많아서 추가
			m_sliderBag.gameObject.SetActive(false);
		}
		// Shrinks the header label to fit on one line.
		Localization.ResizeToSinglelineLocalizeText(m_textHeadShopOrBag, m_textHeadShopOrBag.Text);

		CreateShopItemList();
	}

	/// <summary>
	/// Clears the list and rebuilds it from GetShopItemDatas. Input stays locked until the last
	/// batch in CreateShopItemListAfter unlocks it. Packages use their own row prefab.
	/// </summary>
	void CreateShopItemList()
	{
		UIManager.SafeLockInput();

		StopCoroutine("CreateShopItemListAfter");

		m_list.ClearList(true);

		List <ShopItemData> list = GetShopItemDatas();
		
		GameObject prefab = null;
		bool isHit = ShopPanel.s_category == Category.Hit;
		bool isMyKit = ShopPanel.s_box == Box.MyKit;
		if (isHit)
			prefab = m_prefabItemForPackage;
		else
			prefab = m_prefabItem;

		if (m_listShopItem == null)
			m_listShopItem = new List<PopupShopV7Item>();
		else
			m_listShopItem.Clear();

		// Sub quest highlights on the detail panel are cleared; CreateItemList sets them again for
		// matching bag rows.
		m_detail.SetSubEquipQuestItem(null);
		m_detail.SetSubUpgradeQuestItem(null);

		GachaData gachaData = GameData.GetCashGacha(UserInfo.Data.m_iLevel);
		// Rows are created six per frame: 14 rows become batches 0-6, 6-12 and 12-14, and 4 rows
		// go in a single batch of 0-4.
		int loadOffset	= 6;
		int endIndex	= list.Count;
		if (list.Count > loadOffset - 1)
		{
			endIndex = loadOffset;
		}
		StartCoroutine(CreateShopItemListAfter(list, gachaData, prefab, 0, endIndex, loadOffset, isMyKit));
	}

	/// <summary>
	/// Creates one batch, waits a frame, then starts itself again for the next batch until the list
	/// is done. The last step decides whether the shop slider is needed, clears the reserved click
	/// and unlocks input.
	/// </summary>
	IEnumerator CreateShopItemListAfter(List<ShopItemData> list, GachaData gachaData, GameObject objItem, int iStartIdx, int iEndIdx, int iLoadOffset, bool isMyKit)
	{
		bool is_hit = ShopPanel.s_category == Category.Hit;

		CreateItemList(list, gachaData, objItem, iStartIdx, iEndIdx, isMyKit);

		yield return null;

		if (list.Count > iEndIdx)
		{
			iStartIdx = iEndIdx;
			iEndIdx = iStartIdx + iLoadOffset;
			if (iEndIdx > list.Count)
			{
				iEndIdx = list.Count;
			}
			StartCoroutine(CreateShopItemListAfter(list, gachaData, objItem, iStartIdx, iEndIdx, iLoadOffset, isMyKit));
		}
		else
		{
			float fTotalItemHeight = 0;
			if (is_hit)
			{
				// Fixed row heights: 30.27777 for package rows and 25.23147 for others. Ten normal
				// rows take about 252.3, so with a viewable height of 200 the slider is shown; in
				// the bag it is always hidden.
				fTotalItemHeight = m_list.Count * 30.27777f;
			}
			else
			{
				fTotalItemHeight = m_list.Count * 25.23147f;
			}

			if (ShopPanel.s_box == Box.MyKit || m_list.viewableArea.y >= fTotalItemHeight)
			{
				m_sliderShop.gameObject.SetActive(false);
			}
			else
			{
				m_sliderShop.gameObject.SetActive(true);
			}

			m_nReserveClickItemUID = 0L;

			UIManager.SafeUnlockInput();
		}
	}

	/// <summary>
	/// Creates rows for list indices from iStart up to iEnd, skipping entries not in the bag box
	/// (bag) or not in the current category (shop). Each row is initialised, sized to the scroll
	/// width, aligned on x and, in the bag, marked for sub quests and clicked if it holds the
	/// reserved UID.
	/// </summary>
	void CreateItemList(List<ShopItemData> list, GachaData gachaData, GameObject objItem, int iStart, int iEnd, bool isMyKit)
	{
		bool isMyKitBox = ShopPanel.s_box == Box.MyKit;

		Vector3 v3Pos;

		float scrollWidth = m_list.viewableArea.x;
		// Left edge of the scroll area plus 0.64036: for a width of 265.5 that is -132.11, where
		// each row's tab image is placed.
		float listOffset  = -( scrollWidth / 2 ) + 0.64036f;
		float posX;

		v3Pos = m_list.transform.position;
		posX = v3Pos.x;

		IUIListObject item_	= null;
		PopupShopV7Item	item	= null;

		for (int i = iStart; i < iEnd; i++)
		{
			ShopItemData data = list[i];

			if (isMyKitBox)
			{
				if (data.m_box != Box.MyKit)
					continue;
			}
			else
			{
				if (data.m_category != ShopPanel.s_category)
					continue;
			}

			item_	= m_list.CreateItem(objItem);

			item = item_.gameObject.GetComponent<PopupShopV7Item>();

			item.Init(data);
			item.SetButtonSize(scrollWidth);

			m_listShopItem.Add(item);

			v3Pos = item.transform.position;
			v3Pos.x = posX;
			item.transform.position	= v3Pos;

			v3Pos = item.transform.localPosition;
			if (UnityScene.IsInGame)
			{
				if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
				{
					// By C# operator precedence this reads (shop box and index 1) or index 2;
					// those rows are pulled to z -42 during the equip tutorial.
					if (ShopPanel.s_box == Box.Shop && i == 1 || i == 2)
					{
						v3Pos.z = -42.0f;
					}
				}
			}
			item.transform.localPosition = v3Pos;


			v3Pos = item.m_imgTab.transform.localPosition;
			v3Pos.x = listOffset;
			item.m_imgTab.transform.localPosition = v3Pos;
			
			if (isMyKitBox)
			{
				// Find is used for its side effect: a matching ID marks both the detail panel and
				// the row; the return value is ignored.
				m_listSubEquipQuestItem.Find(
				(string id) =>
				{
					if (id == data.m_strItemID)
					{
						m_detail.SetSubEquipQuestItem(data.m_strItemID);
						
						item.SetSubEquipQuestItemId(data.m_strItemID);
						return true;
					}
					return false;
				});
				m_listSubUpgradeQuestItem.Find(
				(string id) =>
				{
					if (id == data.m_strItemID)
					{
						m_detail.SetSubUpgradeQuestItem(data.m_strItemID);

						item.SetSubUpgradeQuestItemId(data.m_strItemID);
						return true;
					}
					return false;
				});
				item.UpdateUI(m_listDoingQuest);
				// The reserved row is clicked once as soon as it exists, and the field is cleared
				// so later batches do not click again.
				if (m_nReserveClickItemUID != 0 && item.m_data.m_nItemUID == m_nReserveClickItemUID)
				{
					m_nReserveClickItemUID = 0L;
					OnClick(item);
				}
			}
			else // ShopPanel.s_box == Box.Shop
			{
				item.UpdateUI(m_listDoingQuest);
				// Gacha-linked shop rows also show their gacha level.
				if (data.m_bConnectGacha)
				{
					item.UpdateGachaItemUI(data.m_iGachaLevel);
				}
			}
		}
	}

	/// <summary>
	/// Forwards to OnEvent with the item shown in the detail panel.
	/// </summary>
	void OnResetRodOption()
	{
		if (D.L) UnityEngine.Debug.Log("PopupShopV7Camera : reset rod option ");

		OnEvent(ShopEvent.DetailResetRodOption, m_detail.m_data);
	}

	/// <summary>
	/// Owned UID: shows the bag and reserves the click for when the row is built. Unknown UID:
	/// shows the shop instead. The caller has set the category already.
	/// </summary>
	void OnClickByItemUID(long nItemUID)
	{
		if (UserInfo.Instance.IsExists(nItemUID))
		{
			if (D.L) UnityEngine.Debug.Log("OnClickByItemUID: nItemUID:" + nItemUID);

			m_nReserveClickItemUID = nItemUID;
			ShopPanel.s_box = Box.MyKit;

			ShowItem();
		}
		else
		{
			if (D.L) UnityEngine.Debug.LogError("OnClickByItemUID: not found nItemUID:" + nItemUID);

			ShopPanel.s_box = Box.Shop;

			ShowItem();
		}
	}

	/// <summary>
	/// Clicks the first row with this ID; if none exists yet, nothing happens.
	/// </summary>
	void OnClick(string strItemID)
	{
		UIScrollList list = null;
		
		list = m_list;

		for (int i = 0; i < list.Count; i++)
		{
			var baseItem	= list.GetItem(i);
			var item	= baseItem.gameObject.GetComponent<PopupShopV7Item>();

			if (item == null)
				continue;

			if (item.m_data.m_strItemID != strItemID)
				continue;

			OnClick(item);
			return;
		}

		if (D.L) UnityEngine.Debug.LogError("OnClick: not found strItemID:" + strItemID);
	}

	/// <summary>
	/// Sends a BUY_PACKAGE request. A discounted buy uses the second discount cash price if it is
	/// above 0, otherwise the first: 0 and 300 give 300. Result -2 offers the cash shop and other
	/// failures show a database error. On success event flags are updated, the in-game sale display
	/// is refreshed when in game, and the package popup closes before the list is rebuilt.
	/// </summary>
	void RequestBoxItem(PopupBoxItemInfoCamera popupBox, ItemBoxData dataBox, bool bSpecialDiscount, DelegateEventAfter delEvtAfter)
	{
		FishingReqBuyCashItem req = new FishingReqBuyCashItem();
		if (bSpecialDiscount)
		{
			req.m_iCashPrice = dataBox.m_iBuyCash2 > 0 ? dataBox.m_iBuyCash2 : dataBox.m_iBuyCash1;
		}
		else
		{
			req.m_iCashPrice = dataBox.m_iBuyCash;
		}
		req.m_strAction = "BUY_PACKAGE";
		req.m_strItemID = dataBox.m_strID;
		int count = UserInfo.Data.m_listItem.Count;
		PhpManager.Instance.SendRequest(req,
		(FishingResBuyCashItem res) =>
		{
			if (res.IsReturnFail)
			{
				if (res.IsReturn(-2))
				{
					PopupCamera popupFail = PopupCamera.Instantiate();
					popupFail.m_delegateHide = (PopupCamera a) =>
					{
					};
					popupFail.m_delegateCommand = (PopupCamera popup, bool yes) =>
					{
						popupFail.Hide();
						if (yes == false)
						{
							return;
						}

						var popupBuy = PopupCashV2Camera.InstantiateCashShop();
						popupBuy.m_delegateClose = new PopupCashV2Camera.DelegateClose(
						() =>
						{
						});
						popupBuy.Show();
					};
					popupFail.m_textContents.LocalizedText		= "#BuyWaitFail_NotEnoughCash";
					popupFail.m_buttonYes.LocalizedText			= "#ButtonGetMoreCash";
					popupFail.Show();
				}
				else
				{
					PopupCamera.InstantiateErrorResDbFail();
				}
				
				return;
			}

			// 구매 성공
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);

			// Each event pack ends its own pack event (the one GetPreOrderPackageIdList checks)
			// and starts its discount event if absent; any other package only starts the second
			// discount event.
			switch (req.m_strItemID)
			{
			case "box_0001_02": // 첫번째 이벤트 2번째 관련 처리
				if (!EventInfo.IsExistEvent("EV_DC1")) EventInfo.StartEvent("EV_DC1");
				if (EventInfo.IsExistEvent("EV_PACK2")) EventInfo.EndEvent("EV_PACK2");
				break;
			case "box_0001_03": // 두번째 이벤트 3번째 관련 처리
                if (!EventInfo.IsExistEvent("EV_DC2")) EventInfo.StartEvent("EV_DC2");
                if (EventInfo.IsExistEvent("EV_PACK3")) EventInfo.EndEvent("EV_PACK3");
				break;
		    case "box_0001_04": // 두번째 이벤트 4번째 관련 처리
		        if (!EventInfo.IsExistEvent("EV_DC2")) EventInfo.StartEvent("EV_DC2");
		        if (EventInfo.IsExistEvent("EV_PACK4")) EventInfo.EndEvent("EV_PACK4");
				break;
			default:	// 그외
                if (!EventInfo.IsExistEvent("EV_DC2")) EventInfo.StartEvent("EV_DC2");
				break;
			}

			if (UnityScene.IsInGame)
			{
				InGameEquipUI3.Instance.UpdateEventSale();
			}

			popupBox.Hide();
			ShowItem();
		},
		() =>
		{
			// The second callback given to SendRequest runs delEvtAfter.
			delEvtAfter();
		});

		return;
	}

	/// <summary>
	/// Row click. In the tutorial's Select step it hides the guide and moves to Detail. A new item
	/// loses its new flag. Priced packages open the package popup, other items open or refresh the
	/// detail panel, an Add slot goes to OnBuySlot, and Empty or Max slots do nothing.
	/// </summary>
	public void OnClick(PopupShopV7Item item)
	{
		if (UnityScene.IsInGame)
		{
			if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
			{
				if (UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Select)
				{
					m_InGameProc.m_npcDialog.Hide();
					UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Detail;
				}
			}
		}
		
		ShopItemData data = item.m_data;

		if (D.L) UnityEngine.Debug.Log("Shop OnClick: " + data.m_strItemID + ", slot=" + data.m_slot);

		if (data.m_bNew == true)
		{
			data.m_bNew = false;
			UserInfo.Instance.RemoveNewItem(data.m_nItemUID);
			item.UpdateUI(m_listDoingQuest);
		}

		if (data.m_slot == ShopSlot.Item)
		{
			if (data.m_category == Category.Hit)
			{
				if (data.m_iCashPrice > 0 || data.m_iGoldPrice > 0)
				{
					// Gold is used whenever a gold price is set, even if a cash price is set too.
					bool isGold = (data.m_iGoldPrice > 0);
					
					ItemBoxData dataBox = GameData.GetItemBox(data.m_strItemID);
					PopupBoxItemInfoCamera popup = PopupBoxItemInfoCamera.Instantiate();

					// A discounted package shows its total cash value against the discount price;
					// otherwise the value is shown against the price only when it is higher, and a
					// plain price in the remaining case.
					bool is_discount = item.GetPackageDisountState();
					if (isGold == true)
					{
						popup.GoldPrice = data.m_iGoldPrice;
					}
					else
					{
						if (is_discount == true)
						{
							int discount_price = data.m_iCashDiscountPrice2 > 0 ? data.m_iCashDiscountPrice2 : data.m_iCashDiscountPrice1;
							popup.SetCashPrice(dataBox.m_iTotalCash, discount_price);
						}
						else if (dataBox.m_iTotalCash > data.m_iCashPrice)
						{
							popup.SetCashPrice(dataBox.m_iTotalCash, data.m_iCashPrice);
						}
						else
						{
							popup.CashPrice = data.m_iCashPrice;
						}
					}

					popup.m_delHide = () => {};
					popup.m_delCommand = (bool bYes) =>
					{
						if (!bYes)
						{
							popup.Hide();
							return;
						}

						RequestBoxItem(popup, dataBox, is_discount,
						() =>
						{

						});
					};

					popup.Show(dataBox);
				}
			}
			else	// Category.Rod ~ Category.etc
			{
				m_detail.m_data	= data;
				m_detail.m_box	= ShopPanel.s_box;
				m_detail.m_category = ShopPanel.s_category;

				// If the detail is already open only its UI is refreshed; DelegateAniDetail's
				// BeginShow work, including the preview model swap, does not run again.
				if (m_aniDetail.IsShow)
				{
					m_detail.UpdateUI();
				}
				else
				{
					m_aniDetail.Show(true);
				}

				if (UnityScene.IsInGame)
				{
					if (UserInfo.eCurrInGameEquipTut == UserInfo.InGameEquipTutorial.Detail)
					{
						Singleton<InGameProc>.Instance.m_TutorialObject.UpdateTutorialUIState();
					}
				}

				SetMyInfo();
			}
		}
		else if (data.m_slot == ShopSlot.Empty)
		{
			// Nothing to do
		}
		else if (data.m_slot == ShopSlot.Add)
		{
			OnBuySlot(data,
			() =>
			{
			});
		}
		else if (data.m_slot == ShopSlot.Max)
		{
			// Nothing to do
		}
		else
		{
			if (D.L) UnityEngine.Debug.LogError("unknown slot: " + data.m_slot);
		}
	}

	void OnBuySlot(ShopItemData data, DelegateEventAfter delEvtAfter)
	{
		if (D.L) UnityEngine.Debug.LogError("OnBuySlot Error");
	}

	/// <summary>
	/// Actions raised from the detail panel and handled by OnEvent.
	/// </summary>
	public enum ShopEvent
	{
		DetailClose,
		DetailEquip,
		DetailUpgrade,
		DetailRepair,
		DetailBuyCash,
		DetailBuyGold,
		DetailBuyMore,
		DetailSell,
		DetailResetRodOption
	}

	/// <summary>
	/// Dispatches detail panel actions. Close, equip and buy act at once; buy more, upgrade, sell,
	/// repair and option reset open a confirmation popup and send a server request only when the
	/// player confirms.
	/// </summary>
	public void OnEvent(ShopEvent evt, ShopItemData data)
	{
		if (evt == ShopEvent.DetailClose)
		{
			// 튜토리얼 플로우
			if (UnityScene.IsInGame)
			{
				if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameEquip)
				{
					if (D.L) UnityEngine.Debug.Log("ShopEvent.DetailClose: " + UserInfo.eCurrInGameEquipTut);

					// Tutorial close: Detail goes back to Select with arrows and guide; Buy steps
					// back to Detail; Back returns without closing the detail.
					switch (UserInfo.eCurrInGameEquipTut)
					{
					case UserInfo.InGameEquipTutorial.Detail:
						UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Select;
						m_tmArrow1.gameObject.SetActive(true);
						m_tmArrow2.gameObject.SetActive(true);

						m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
						break;
					case UserInfo.InGameEquipTutorial.Buy:
						UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Detail;

						Singleton<InGameProc>.Instance.m_TutorialObject.UpdateTutorialUIState();
						break;
					case UserInfo.InGameEquipTutorial.Back:
						if (D.L) UnityEngine.Debug.Log("ShopEvent.DetailClose: " + UserInfo.eCurrInGameEquipTut);
						return;
					}
				}
			}

			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

			m_aniDetail.Show(false);
		}
		else if (evt == ShopEvent.DetailEquip)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

			AchievementInfo.UpdateAchievementItem(data.m_strItemID);

			// 데이터 장착
			long[] listUnEquipUID = UserInfo.Instance.Equip(data.m_nItemUID);
			foreach (var v in listUnEquipUID)
			{
				UpdateUI_Item(v);
			}
			UpdateUI_Item(data.m_nItemUID);

			m_detail.UpdateUI();

			SetMyInfo();

			// save
			UserInfo.SaveNow();
			
			EquipInfo.ResetAbility();

			PhpManager.Instance.SendSimpleSReqSaveEquip();
		}
		else if (evt == ShopEvent.DetailBuyCash || evt == ShopEvent.DetailBuyGold)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

			bool isGold	= (evt == ShopEvent.DetailBuyGold);
			SendBuyItem(data, isGold,
			() =>
			{
			});
		}
		else if (evt == ShopEvent.DetailBuyMore)
		{
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

			// Each price field is set only when that price is non-zero. The Normal button buys
			// with cash and BuyGold with gold.
			bool isCash	= !(data.m_iCashPrice == 0);		
			bool isGold	= !(data.m_iGoldPrice == 0);
			long item_uid	=  data.m_nItemUID;

			PopupShopBuyCamera popupBuy = PopupShopBuyCamera.Instantiate();
			popupBuy.TitleName		= "#BuyMoreButton";
			popupBuy.IconPath		= data.m_strIconPath;
			popupBuy.Grade			= data.m_iGrade;
			popupBuy.m_textCount.Text	= string.Format("x{0}", data.m_iBuyCount);
			popupBuy.ContentsText		= Localization.Get("#S7_BuyItemQuestion", data.m_strName, ShopInfo.GetGradeColorStrOnBright(data.m_iGrade));
			if (isGold)
			{
				popupBuy.GoldPrice = data.m_iGoldPrice;
			}
			if (isCash)
			{
				popupBuy.CashPrice = data.m_iCashPrice;
			}
			popupBuy.m_delegateHide = (PopupShopBuyCamera a) =>
			{
			};
			popupBuy.m_delegateCommand = (PopupShopBuyCamera.ButtonType b) =>
			{
				if (b == PopupShopBuyCamera.ButtonType.Close)
				{
					popupBuy.Hide();
				}
				else if (b == PopupShopBuyCamera.ButtonType.Normal)
				{
					SendBuyItemMore (data, false, popupBuy,
					() =>
					{
					});
				}
				else if (b == PopupShopBuyCamera.ButtonType.BuyGold)
				{
					SendBuyItemMore(data, true, popupBuy,
					() =>
					{
					});
				}
			};
			
			popupBuy.Show();
		}
		else if (evt == ShopEvent.DetailUpgrade)
		{
			// Upgrades do nothing before the tutorial ends.
			if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
			{
			}
			else if (GameData.IsRod(m_detail.m_data.m_strItemID))
			{
				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

				// On the first upgrade a help dialog opens and its close re-enters OnEvent with
				// the same arguments; AppendFirstEnter records the marker first, so the second
				// pass goes straight on.
				bool bFirstExp = UserInfo.GetFirstEnter("special_upgrade_experience") == null;
				if (bFirstExp && UserInfo.IsShowHelpUpgrade == false)
				{
					UserInfo.Instance.AppendFirstEnter("special_upgrade_experience");
					NpcDialogUISytle npc_dialog = new NpcDialogUISytle(DialogType.Long, DialogInputType.BlackScreen, DescAlignment.Left, NpcType.Camilla, 0.75f);
					PopupNpcDialogCamera popupNpc = PopupNpcDialogCamera.Instantiate();
					popupNpc.ShowCustomDialog("#Experience_Upgrade", npc_dialog);
					popupNpc.m_delegateClose = () =>
					{
						OnEvent(evt, data);
					};
					return;
				}

				// Compares the rod's value at the current level with the next one: at upgrade 2 it
				// shows 2 against 3, and prices are read for level 3.
				ItemRodData old_rod = GameData.GetItemRod(m_detail.m_data.m_strItemID);
				int old_attr1 = GameData.GetRodAttr1Val(old_rod, data.m_iUpgrade);
				int new_attr1 = GameData.GetRodAttr1Val(old_rod, data.m_iUpgrade + 1);

				int gold_price = GameData.GetUpgradeGoldPrice(old_rod, data.m_iUpgrade + 1);
				int cash_price = GameData.GetUpgradeCashPrice(old_rod, data.m_iUpgrade + 1);
				// With no gold and no cash price for the next level, no popup opens.
				if (gold_price == 0 && cash_price == 0)		// 가격 정보가 없는 경우..
				{
					return;
				}

				PopupUpgradeCamera popupUp = PopupUpgradeCamera.Show();

				popupUp.m_data.IconPath			= GameData.GetIconPath(old_rod);
				popupUp.m_data.ItemID			= data.m_strItemID;
				popupUp.m_data.ItemNameBefore		= GameData.LocalizationRodFullName(data.m_strItemID, data.m_iUpgrade,     data.m_strRodOption);
				popupUp.m_data.ItemNameAfter		= GameData.LocalizationRodFullName(data.m_strItemID, data.m_iUpgrade + 1, data.m_strRodOption);
				popupUp.m_data.ItemDiffName		= Localization.Get("#S7_MyInfo_RodDamage");
				popupUp.m_data.ItemDiffOldVal		= old_attr1;
				popupUp.m_data.ItemDiffNewVal		= new_attr1;
				popupUp.m_data.GoldPrice		= gold_price;
				popupUp.m_data.CashPrice		= cash_price;
				popupUp.m_data.ItemGrade		= data.m_iGrade;
				popupUp.m_data.ItemUpgradeCount = data.m_iUpgrade;
				popupUp.m_data.RodOption = data.m_strRodOption;

				popupUp.m_delHide = () =>
				{
					PluginManager.LockInputTimer(1.0f);
				};

				// A gold upgrade keeps the rod option; a cash upgrade sends the option produced by
				// GameData.UpgradeRodOption.
				popupUp.m_delegateCommand = (is_gold) =>
				{
					FishingReqBuyCashItem req = new FishingReqBuyCashItem();
					req.m_nItemUID = data.m_nItemUID;
					req.m_iItemUpgrade = data.m_iUpgrade + 1;
					req.m_iGoldPrice = is_gold ? gold_price : 0;
					req.m_iCashPrice = is_gold ? 0 : cash_price;
					req.m_strAction = "UPGRADE_ITEM";
					req.m_strItemAttr = is_gold ? data.m_strRodOption : GameData.UpgradeRodOption(data.m_strRodOption);
					PhpManager.Instance.SendRequest(req,
					(FishingResBuyCashItem res) =>
					{
						// A failed request re-enables the popup's buttons; -2 means not enough
						// cash, -3 not enough gold, anything else shows the generic failure.
						if (res.IsReturnFail)
						{
							popupUp.ResetBuyBtnState();

							if (res.IsReturn(-2))
							{
								Popup_BuyFail_NotEnoughCash();
							}
							else if (res.IsReturn(-3))
							{
								Popup_BuyFail_NotEnoughGold();
							}
							else
							{
								Popup_BuyFail();
							}
							return;
						}

						// 캐시, 골드 로그
						if (req.m_iGoldPrice == 0/*cash*/)
						{
							if (D.L) UnityEngine.Debug.Log("CheckLuxuryRodUpgrede");
							Hub2Manager.Instance.socialFeed.CheckLuxuryRodUpgrede(UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade);

							KontagentWrapper.SendEvent("Cash_source", "Enhance", res.m_strItemID, UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade.ToString(), UserInfo.Data.m_iLevel, req.m_iCashPrice);
						}
						else if (req.m_iCashPrice == 0/*gold*/)
						{
							if (D.L) UnityEngine.Debug.Log("CheckNormalRodUpgrede");
							Hub2Manager.Instance.socialFeed.CheckNormalRodUpgrede(UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade);

							// kontagent 소모 골드 로그 gold_source
							KontagentWrapper.SendEvent("Gold_source", "Enhance", res.m_strItemID, UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade.ToString(), UserInfo.Data.m_iLevel, req.m_iGoldPrice);
						}

						if (D.L) UnityEngine.Debug.Log("Upgrade Success");
						SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);

						// Dims the screen while the result plays; the completion callbacks rebuild
						// the list, refresh the detail from the server item and remove the
						// dimming.
						m_aniBlackUpgrade.Show(true);

						// A failed upgrade is still a successful request: the popup is updated
						// with the level and option the server returned before the failure
						// animation plays.
						if (res.m_bItemUpgradeFail)
						{
							FishingItem comp_item = UserInfo.Instance.GetItem(res.m_nItemUID);

							popupUp.m_data.ItemNameAfter	= GameData.LocalizationRodFullName(data.m_strItemID, res.m_iItemUpgrade, data.m_strRodOption);
							new_attr1 = GameData.GetRodAttr1Val(old_rod, res.m_iItemUpgrade);
							popupUp.m_data.ItemUpgradeCount = res.m_iItemUpgrade;
							popupUp.m_data.ItemDiffNewVal = new_attr1;
							popupUp.m_data.RodOption      = res.m_strItemAttr;
							popupUp.UpgradeFailPlay(
								delegate
								{
									comp_item = UserInfo.Instance.GetItem(res.m_nItemUID);
									ShowItem();
									m_detail.m_data.UpdateMyItem(comp_item);
									m_detail.UpdateUI();
									m_aniBlackUpgrade.Show(false);
								}
							);
						}
						else
						{
							popupUp.Play(
							() =>
							{
								FishingItem comp_item = UserInfo.Instance.GetItem(res.m_nItemUID);
								ShowItem();
								m_detail.m_data.UpdateMyItem(comp_item);
								m_detail.UpdateUI();
								m_aniBlackUpgrade.Show(false);
							});
						}
						EquipInfo.ResetAbility();

						if (UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
						{
							// Upgrade quest progress is counted only after the tutorial ends.
							UserInfo.UpdateQuestItemUpgrade(data.m_strItemID);
						}
					},
					() =>
					{
						popupUp.ResetBuyBtnState();
					});
				};
			}
			else if (GameData.IsReel(data.m_strItemID))
			{
				SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

				bool bFirstExp = UserInfo.GetFirstEnter("special_upgrade_experience") == null;
				if (bFirstExp && UserInfo.IsShowHelpUpgrade == false)
				{
					UserInfo.Instance.AppendFirstEnter("special_upgrade_experience");
					UserInfo.IsShowHelpUpgrade = true;
					NpcDialogUISytle npc_dialog = new NpcDialogUISytle(DialogType.Long, DialogInputType.BlackScreen, DescAlignment.Left, NpcType.Camilla, 0.75f);
					PopupNpcDialogCamera popupNpc = PopupNpcDialogCamera.Instantiate();
					popupNpc.ShowCustomDialog("#Experience_Upgrade", npc_dialog);
					popupNpc.m_delegateClose = () =>
					{
						OnEvent(evt, data);
					};
					return;
				}

				ItemReelData old_reel = GameData.GetItemReel(data.m_strItemID);
				int old_attr1 = GameData.GetReelAttr1Val(old_reel, data.m_iUpgrade);
				int new_attr1 = GameData.GetReelAttr1Val(old_reel, data.m_iUpgrade + 1);

				int gold_price = GameData.GetUpgradeGoldPrice(old_reel, data.m_iUpgrade + 1);
				int cash_price = GameData.GetUpgradeCashPrice(old_reel, data.m_iUpgrade + 1);
				if (gold_price == 0 && cash_price == 0)		// 가격 정보가 없는 경우..
				{
					return;
				}

				PopupUpgradeCamera popupUp = PopupUpgradeCamera.Show();

				popupUp.m_data.IconPath = GameData.GetIconPath(old_reel);
				popupUp.m_data.ItemID = data.m_strItemID;
				popupUp.m_data.ItemNameBefore = GameData.LocalizationRodFullName(data.m_strItemID, data.m_iUpgrade, data.m_strRodOption);
				popupUp.m_data.ItemNameAfter = GameData.LocalizationRodFullName(data.m_strItemID, data.m_iUpgrade + 1, data.m_strRodOption);
				popupUp.m_data.ItemDiffName = Localization.Get("#S7_MyInfo_RodDamage");
				popupUp.m_data.ItemDiffOldVal = old_attr1;
				popupUp.m_data.ItemDiffNewVal = new_attr1;
				popupUp.m_data.GoldPrice = gold_price;
				popupUp.m_data.CashPrice = cash_price;
				popupUp.m_data.ItemGrade = data.m_iGrade;
				popupUp.m_data.ItemUpgradeCount = data.m_iUpgrade;
				popupUp.m_data.RodOption = data.m_strRodOption;

				popupUp.m_delHide = () =>
				{
				};

				popupUp.m_delegateCommand = (is_gold) =>
				{
					FishingReqBuyCashItem req = new FishingReqBuyCashItem();
					req.m_nItemUID = data.m_nItemUID;
					req.m_iItemUpgrade = data.m_iUpgrade + 1;
					req.m_iGoldPrice = is_gold ? gold_price : 0;
					req.m_iCashPrice = is_gold ? 0 : cash_price;
					req.m_strAction = "UPGRADE_ITEM";
					req.m_strItemAttr = is_gold ? data.m_strRodOption : GameData.UpgradeRodOption(data.m_strRodOption);
					PhpManager.Instance.SendRequest(req,
					(FishingResBuyCashItem res) =>
					{
						if (res.IsReturnFail)
						{
							popupUp.ResetBuyBtnState();

							if (res.IsReturn(-2))
							{
								Popup_BuyFail_NotEnoughCash();
							}
							else if (res.IsReturn(-3))
							{
								Popup_BuyFail_NotEnoughGold();
							}
							else
							{
								Popup_BuyFail();
							}
							return;
						}

						// 캐시, 골드 로그
						if (req.m_iGoldPrice == 0/*cash*/)
						{
							if (D.L) UnityEngine.Debug.Log("CheckLuxuryReelUpgrede");
							Hub2Manager.Instance.socialFeed.CheckLuxuryRodUpgrede(UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade);

							KontagentWrapper.SendEvent("Cash_source", "Enhance", res.m_strItemID, UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade.ToString(), UserInfo.Data.m_iLevel, req.m_iCashPrice);
						}
						else if (req.m_iCashPrice == 0/*gold*/)
						{
							if (D.L) UnityEngine.Debug.Log("CheckNormalReelUpgrede");
							Hub2Manager.Instance.socialFeed.CheckNormalRodUpgrede(UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade);

							// kontagent 소모 골드 로그 gold_source
							KontagentWrapper.SendEvent("Gold_source", "Enhance", res.m_strItemID, UserInfo.Instance.GetItem(res.m_nItemUID).m_iUpgrade.ToString(), UserInfo.Data.m_iLevel, req.m_iGoldPrice);
						}

						if (D.L) UnityEngine.Debug.Log("Upgrade Success");
						SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);

						m_aniBlackUpgrade.Show(true);

						if (res.m_bItemUpgradeFail)
						{
							FishingItem comp_item = UserInfo.Instance.GetItem(res.m_nItemUID);

							popupUp.m_data.ItemNameAfter	= GameData.LocalizationRodFullName(data.m_strItemID, res.m_iItemUpgrade, data.m_strRodOption);
							new_attr1 = GameData.GetReelAttr1Val(old_reel, res.m_iItemUpgrade);
							popupUp.m_data.ItemUpgradeCount = res.m_iItemUpgrade;
							popupUp.m_data.ItemDiffNewVal = new_attr1;
							popupUp.m_data.RodOption      = res.m_strItemAttr;
							popupUp.UpgradeFailPlay(
								delegate
								{
									comp_item = UserInfo.Instance.GetItem(res.m_nItemUID);
									ShowItem();
									m_detail.m_data.UpdateMyItem(comp_item);
									m_detail.UpdateUI();
									m_aniBlackUpgrade.Show(false);
								}
							);
						}
						else
						{
							popupUp.Play(
							() =>
							{
								FishingItem comp_item = UserInfo.Instance.GetItem(res.m_nItemUID);
								ShowItem();
								m_detail.m_data.UpdateMyItem(comp_item);
								m_detail.UpdateUI();
								m_aniBlackUpgrade.Show(false);
							});
						}
					},
					() =>
					{
						popupUp.ResetBuyBtnState();
					});
				};
			}
			else
			{
				if (D.L) UnityEngine.Debug.LogError(string.Empty + evt + ": can not upgrade, " + data.m_strItemID);
			}
		}
		else if (evt == ShopEvent.DetailSell)
		{
			// Rods and reels use a single-item sell message; lures and lines also include the
			// owned count. Other types leave the message empty, but the popup still opens.
			string strMessage = string.Empty;

			if (GameData.IsRod(data.m_strItemID))
			{
				strMessage = Localization.Get("#S7_Sell_Rod", data.m_strName, data.m_iSellGoldPrice);
			}
			else if (GameData.IsReel(data.m_strItemID))
			{
				strMessage = Localization.Get("#S7_Sell_Rod", data.m_strName, data.m_iSellGoldPrice);
			}
			else if (GameData.IsLure(data.m_strItemID))
			{
				strMessage = Localization.Get("#S7_Sell_Count", data.m_strName, data.m_iSellGoldPrice, data.m_iHaveCount);
			}
			else if (GameData.IsLine(data.m_strItemID))
			{
				strMessage = Localization.Get("#S7_Sell_Count", data.m_strName, data.m_iSellGoldPrice, data.m_iHaveCount);
			}
			else
			{
				if (D.L) UnityEngine.Debug.LogError("ShopEvent.DetailSell fail: unknown type, itemid=" + data.m_strItemID);
			}

			PopupShopBuyCamera popup = PopupShopBuyCamera.Instantiate();
			popup.IconPath			= data.m_strIconPath;
			popup.Grade			= data.m_iGrade;
			popup.TitleName			= "#S7_Sell";
			popup.ContentsText		= strMessage;
			popup.GoldPrice			= data.m_iSellGoldPrice;
			popup.m_delegateHide = (PopupShopBuyCamera a) =>
			{
			};
			popup.m_delegateCommand = (PopupShopBuyCamera.ButtonType b) =>
			{
				if (b == PopupShopBuyCamera.ButtonType.BuyGold)
				{
					// The popup closes before the result is checked; on success the detail closes
					// and the list is rebuilt.
					FishingReqSellItem req = new FishingReqSellItem();
					req.m_nItemUID = data.m_nItemUID;
					req.m_iSellGoldPrice = data.m_iSellGoldPrice;
					PhpManager.Instance.SendRequest(req,
					(FishingResSellItem res) =>
					{
						popup.Hide();

						if (res.IsReturnFail)
						{
							PopupCamera.InstantiateErrorResIsNull();
							return;
						}

						m_aniDetail.Show(false);
						ShowItem();
						SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
					});
				}
				else
				{
					popup.Hide();
					SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
				}
			};
			popup.Show();
		}
		else if (evt == ShopEvent.DetailRepair)
		{
			PopupShopBuyCamera popup = PopupShopBuyCamera.Instantiate();
			popup.IconPath = data.m_strIconPath;
			popup.Grade = data.m_iGrade;
			popup.TitleName = "#S7_Repair";
			// The message shows the name in its grade colour, then the question in a fixed grey.
			popup.ContentsText = ShopInfo.GetGradeColorStr(data.m_iGrade) + data.m_strName + "\n" + "[#C8C8C8]" + Localization.Get("#Repair_Question", data.m_iTotalRepairGoldPrice);
			popup.GoldPrice = data.m_iTotalRepairGoldPrice;
			popup.m_delegateHide = (PopupShopBuyCamera a) =>
			{
			};
			popup.m_delegateCommand = (PopupShopBuyCamera.ButtonType b) =>
			{
				if (b == PopupShopBuyCamera.ButtonType.BuyGold)
				{
					SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);

					FishingReqBuyCashItem req = new FishingReqBuyCashItem();
					req.m_nItemUID = data.m_nItemUID;
					// Repair sends the maximum duration as the count, and on success the local row
					// data is set to full duration.
					req.m_iItemCount = data.m_iMaxDuration;
					req.m_iGoldPrice = data.m_iTotalRepairGoldPrice;
					req.m_strAction = "REPAIR_ROD";

					PhpManager.Instance.SendRequest(req,
					(FishingResBuyCashItem res) =>
					{
						popup.Hide();

						if (res.IsReturnFail)
						{
							PopupCamera.InstantiateErrorResDbFail();
							return;
						}

						data.m_iDuration = data.m_iMaxDuration;
						m_detail.UpdateUI();
						SetMyInfo();
						ShowItem();
						SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSell);
					});
				}
				else
				{
					popup.Hide();
					SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
				}
			};
			popup.Show();
		}
		else if(evt == ShopEvent.DetailResetRodOption)
		{
			// With at least one of this ticket item the popup opens in USE style with its UID and
			// count; without one it opens in NONE_ITEM style.
			PopupUpgradeReset.UpgradePanelType style = PopupUpgradeReset.UpgradePanelType.NONE_ITEM;
			long item_uid = 0L;
			int iTicketCount = 0;
			if (UserInfo.Instance.IsExists("Ie_9001_01"))
			{
				FishingItem item = UserInfo.Instance.FindItem("Ie_9001_01");
				item_uid = item.m_nItemUID;
				iTicketCount = item.m_iCount;
				style = PopupUpgradeReset.UpgradePanelType.USE;
			}

			PopupUpgradeReset popupResetInfo = PopupUpgradeReset.Show();

			int old_attr1, new_attr1;
			if (GameData.IsRod(m_detail.m_data.m_strItemID))
			{
				ItemRodData item_rod = GameData.GetItemRod(m_detail.m_data.m_strItemID);
				popupResetInfo.m_data.IconPath		= GameData.GetIconPath(item_rod);
				// Before and after values show the current level against level 0.
				old_attr1 = GameData.GetRodAttr1Val(item_rod, data.m_iUpgrade);
				new_attr1 = GameData.GetRodAttr1Val(item_rod, 0);
			}
			else if (GameData.IsReel(m_detail.m_data.m_strItemID))
			{
				ItemReelData item_reel = GameData.GetItemReel(m_detail.m_data.m_strItemID);
				popupResetInfo.m_data.IconPath		= GameData.GetIconPath(item_reel);
				old_attr1 = GameData.GetReelAttr1Val(item_reel, data.m_iUpgrade);
				new_attr1 = GameData.GetReelAttr1Val(item_reel, 0);
			}
			else
			{
				if (D.L) UnityEngine.Debug.LogError("unknown old_attr1, new_attr1, item_id=" + m_detail.m_data.m_strItemID);

				old_attr1 = 0;
				new_attr1 = 0;
			}

			popupResetInfo.m_data.ItemID			= m_detail.m_data.m_strItemID;
			popupResetInfo.m_data.ItemNameBefore	= GameData.LocalizationRodFullName(data.m_strItemID, data.m_iUpgrade,     data.m_strRodOption);
			popupResetInfo.m_data.ItemNameAfter		= GameData.LocalizationRodFullName(data.m_strItemID, data.m_iUpgrade + 1, data.m_strRodOption);
			popupResetInfo.m_data.ItemDiffName		= Localization.Get("#S7_MyInfo_RodDamage");
			popupResetInfo.m_data.ItemDiffOldVal	= old_attr1;
			popupResetInfo.m_data.ItemDiffNewVal	= new_attr1;
			popupResetInfo.m_data.ItemGrade			= data.m_iGrade;
			popupResetInfo.m_data.ItemUpgradeCount = data.m_iUpgrade;
			popupResetInfo.m_data.RodOption = data.m_strRodOption;
			popupResetInfo.m_textTicketCnt.Text		= string.Format("{0}", iTicketCount);
			popupResetInfo.SetPopupStyle(style);
			
			popupResetInfo.m_delegateCommand = 
				(yes) =>
				{
					if (D.L) UnityEngine.Debug.LogError("PopupUpgradeReset: yes=" + yes);

					// Without tickets confirming opens the gacha scene; with tickets the popup
					// closes and RetryReset sends the request.
					if (style == PopupUpgradeReset.UpgradePanelType.NONE_ITEM)
					{
						UnityScene.GoGacha();		// 뽑기 페이지로 이동
					}
					else if (style == PopupUpgradeReset.UpgradePanelType.USE)
					{
						popupResetInfo.Hide();

						RetryReset(data);
					}
					else
					{
						if (D.L) UnityEngine.Debug.LogError("unknown state, style=" + style);
					}
				};
		}
		else
		{
			if (D.L) UnityEngine.Debug.LogError("unknown evt: " + evt);
		}
	}

	/// <summary>
	/// Sends a RESET_RODOPTION request that uses one ticket. If no ticket remains it reopens the
	/// reset popup through OnEvent, which then offers the gacha. On success it refreshes the list
	/// and detail and shows a result popup whose button calls this method again, so the player can
	/// keep resetting until they stop or run out of tickets.
	/// </summary>
	void RetryReset(ShopItemData data)
	{
		int old_attr1, new_attr1;
		long item_uid = 0L;
		int iTicketCount = 0;
		if (UserInfo.Instance.IsExists("Ie_9001_01"))
		{
			FishingItem item = UserInfo.Instance.FindItem("Ie_9001_01");
			item_uid = item.m_nItemUID;
			iTicketCount = item.m_iCount;
		}
		else
		{
			OnEvent(ShopEvent.DetailResetRodOption, data);
			return;
		}

		int gold_price, cash_price;
		if (GameData.IsRod(m_detail.m_data.m_strItemID))
		{
			ItemRodData item_rod = GameData.GetItemRod(m_detail.m_data.m_strItemID);
			old_attr1 = GameData.GetRodAttr1Val(item_rod, data.m_iUpgrade);
			new_attr1 = GameData.GetRodAttr1Val(item_rod, 0);
			gold_price = GameData.GetUpgradeGoldPrice(item_rod, data.m_iUpgrade + 1);
			cash_price = GameData.GetUpgradeCashPrice(item_rod, data.m_iUpgrade + 1);
		}
		else if (GameData.IsReel(m_detail.m_data.m_strItemID))
		{
			ItemReelData item_reel = GameData.GetItemReel(m_detail.m_data.m_strItemID);
			old_attr1 = GameData.GetReelAttr1Val(item_reel, data.m_iUpgrade);
			new_attr1 = GameData.GetReelAttr1Val(item_reel, 0);
			gold_price = GameData.GetUpgradeGoldPrice(item_reel, data.m_iUpgrade + 1);
			cash_price = GameData.GetUpgradeCashPrice(item_reel, data.m_iUpgrade + 1);
		}
		else
		{
			if (D.L) UnityEngine.Debug.LogError("unknown old_attr1, new_attr1, item_id=" + m_detail.m_data.m_strItemID);

			old_attr1 = 0;
			new_attr1 = 0;
		}

		FishingReqBuyCashItem req = new FishingReqBuyCashItem();
		req.m_nItemUID			= data.m_nItemUID;
		req.m_strItemID			= data.m_strItemID;
		req.m_strItemAttr		= data.m_strRodOption;
		req.m_nUseItemUID		= item_uid;
		req.m_strAction			= "RESET_RODOPTION";
		PhpManager.Instance.SendRequest(req,
		(FishingResBuyCashItem res) =>
		{
			// InstantiateErrorMsg shows an error popup for a failed result and returns true in
			// that case.
			if (PopupCamera.InstantiateErrorMsg(res))
			{
				if (D.L) UnityEngine.Debug.Log("popup option reset error: " + res.m_iReturnCode);
				return;
			}

			FishingItem comp_item = UserInfo.Instance.GetItem(res.m_nItemUID);

			ShowItem();
			m_detail.m_data.UpdateMyItem(comp_item);
			m_detail.UpdateUI();

			PopupUpgradeReset popupResetResult = PopupUpgradeReset.Show();
			// The result popup compares the old name with the level and option the server
			// returned.
			popupResetResult.m_data.IconPath		= GameData.GetIconPath(res.m_strItemID);
			popupResetResult.m_data.ItemID			= data.m_strItemID;
			popupResetResult.m_data.ItemNameBefore	= GameData.LocalizationRodFullName(data.m_strItemID, data.m_iUpgrade,     data.m_strRodOption);
			popupResetResult.m_data.ItemNameAfter	= GameData.LocalizationRodFullName(res.m_strItemID,  res.m_iItemUpgrade,  res.m_strItemAttr);
			popupResetResult.m_data.ItemDiffName	= Localization.Get("#S7_MyInfo_RodDamage");
			popupResetResult.m_data.ItemDiffOldVal	= old_attr1;
			popupResetResult.m_data.ItemDiffNewVal	= new_attr1;
			popupResetResult.m_data.ItemGrade		= data.m_iGrade;
			popupResetResult.m_data.ItemUpgradeCount = res.m_iItemUpgrade;
			popupResetResult.m_rodoption			= res.m_strItemAttr;
			popupResetResult.SetPopupStyle(PopupUpgradeReset.UpgradePanelType.RESET_RESULT);
			popupResetResult.m_delegateCommand = (a) =>
			{
				popupResetResult.Hide();

				RetryReset(data);
			};

			popupResetResult.m_textTicketCnt.Text = string.Format("{0}", res.m_iUseItemCount);
			popupResetResult.Play((() =>
			{
			}));

			SetMyInfo();

			// save
			UserInfo.SaveNow();
			
			EquipInfo.ResetAbility();
		});
	}

	void OnEvent(ref POINTER_INFO ptr)
	{
	}

	/// <summary>
	/// Answer to the not-enough-cash popup: closes it and, on yes, opens the cash shop.
	/// </summary>
	private void DelegatePopupGetMoreCash(PopupCamera popup, bool yes)
	{
		popup.Hide();
		if (yes == true)
		{
			var popupBuy = PopupCashV2Camera.InstantiateCashShop();
			popupBuy.m_delegateClose = new PopupCashV2Camera.DelegateClose(
			() =>
			{
			});
			popupBuy.Show();
		}
	}

	/// <summary>
	/// Answer to the not-enough-gold popup: closes it and, on yes, opens the gold shop.
	/// </summary>
	private void DelegatePopupGetMoreGold(PopupCamera popup, bool yes)
	{
		popup.Hide();
		if (yes == true)
		{
			var popupBuy = PopupCashV2Camera.InstantiateGoldShop();
			popupBuy.m_delegateClose = new PopupCashV2Camera.DelegateClose(
			() =>
			{
			});
			popupBuy.Show();
		}
	}

	/// <summary>
	/// When the gold shop is enabled the popup offers it; otherwise only a simple message is shown.
	/// </summary>
	private void Popup_BuyFail_NotEnoughGold()
	{
		if (PopupCashV2Camera.EnableGoldShop == true)
		{
			PopupCamera popupFail = PopupCamera.Instantiate();
			popupFail.m_delegateHide = (PopupCamera a) =>
			{
			};
			popupFail.m_delegateCommand = DelegatePopupGetMoreGold;
			popupFail.m_textContents.LocalizedText		= "#BuyWaitFail_NotEnoughGold";
			popupFail.m_buttonYes.LocalizedText			= "#ButtonGetMoreGold";
			popupFail.Show();
		}
		else
		{
			PopupCamera.InstantiateSimple("#BuyWaitFail_NotEnoughGold");
		}
	}

	private void Popup_BuyFail_NotEnoughCash()
	{
		PopupCamera popupFail = PopupCamera.Instantiate();
		popupFail.m_delegateHide = (PopupCamera a) =>
		{
		};
		popupFail.m_delegateCommand = DelegatePopupGetMoreCash;
		popupFail.m_textContents.LocalizedText		= "#BuyWaitFail_NotEnoughCash";
		popupFail.m_buttonYes.LocalizedText			= "#ButtonGetMoreCash";
		popupFail.Show();
	}

	/// <summary>
	/// Generic purchase failure; the button just closes it.
	/// </summary>
	private void Popup_BuyFail()
	{
		PopupCamera popupFail = PopupCamera.Instantiate();
		popupFail.m_textContents.LocalizedText = "#BuyWaitFail";
		popupFail.m_delegateHide = (PopupCamera a) =>
		{
		};
		popupFail.m_delegateCommand = (PopupCamera a, bool b) =>
		{
			popupFail.Hide();
		};
		popupFail.Show();
	}

	/// <summary>
	/// Buys an item from the detail panel. A lure or line without a UID is matched to an owned
	/// stack with the same ID so the purchase adds to it. Buying is refused when owned items
	/// already fill every rod slot, even when adding to a stack. Rods and reels then open the
	/// option popup, new lures and lines ask to equip, and the rest show a success message.
	/// </summary>
	void SendBuyItem(ShopItemData data, bool is_gold, DelegateEventAfter delEvtAfter)
	{
		long item_uid			= data.m_nItemUID;
		bool is_more			= false;
		bool is_rod			= GameData.IsRod(data.m_strItemID);
		bool is_reel		= GameData.IsReel(data.m_strItemID);
		bool is_lure			= GameData.IsLure(data.m_strItemID);
		bool is_line			= GameData.IsLine(data.m_strItemID);

		if (is_line || is_lure)
		{
			if (item_uid <= 0)
			{
				// The last matching inventory entry wins if several share the ID.
				foreach (FishingItem item in UserInfo.Data.m_listItem)
				{
					if (item.m_strItemID != data.m_strItemID)
					{
						continue;
					}
					is_more = true;
					item_uid = item.m_nItemUID;
				}
			}
		}

		// With 25 slots and 25 items owned the purchase stops here with the full-slot message.
		if (UserInfo.Data.m_iSlotRod <= UserInfo.Data.m_listItem.Count)
		{
			delEvtAfter();
			PopupCamera.InstantiateSimple("#GachaFullSlotMsg");
			return;
		}

		FishingReqBuyCashItem req	= new FishingReqBuyCashItem();
		req.m_iCashPrice		= is_gold ? 0 : data.m_iCashPrice;
		req.m_iGoldPrice		= is_gold ? data.m_iGoldPrice : 0;
		req.m_strAction			= "BUY_ITEM";
		if (is_more)
		{
			req.m_nItemUID = item_uid;
		}
		req.m_strItemID			= data.m_strItemID;
		req.m_iItemCount		= data.m_iBuyCount;

		if (is_rod)
		{
			ItemRodData rod = GameData.GetItemRod(data.m_strItemID);
			// A rod's random option is picked on the client from its grade and sent with the
			// request.
			req.m_strItemAttr		= GameData.GetRandomRodOption(data.m_iGrade);
		}

		if (D.L) UnityEngine.Debug.LogWarning("SendBuyItem()");

		PhpManager.Instance.SendRequest(req,
		(FishingResBuyCashItem res) =>
		{
			// delEvtAfter runs before the result is checked, so it runs for both success and
			// failure.
			delEvtAfter();

			if (res.IsReturnFail)
			{
				if (res.IsReturn(-2))
				{
					Popup_BuyFail_NotEnoughCash();
				}
				else if (res.IsReturn(-3))
				{
					Popup_BuyFail_NotEnoughGold();
				}
				else
				{
					Popup_BuyFail();
				}
				return;
			}

			// 구매 성공
			if (D.L) UnityEngine.Debug.Log("Buy Success: " + req.m_strAction);
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);

			if (is_more)
			{
				// The owned count on the row data is taken from the updated stack.
				FishingItem buy_item = UserInfo.Instance.GetItem(item_uid);
				data.m_iHaveCount = buy_item.m_iCount;
			}

			UpdateUI_Item(data.m_strItemID);
			m_detail.UpdateUI();
			SetMyInfo();
			// Rod or reel bought during the tutorial: the guide arrows are removed and the step
			// becomes Buy before the option popup opens.
			if (is_rod || is_reel)
			{
				if (UnityScene.IsInGame)
				{
					if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
					{
						if(m_tmArrow2 != null)
							DestroyImmediate(m_tmArrow2.gameObject);
						if(m_tmArrowForBuyBtn != null)
							DestroyImmediate(m_tmArrowForBuyBtn.gameObject);

						UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Buy;

						m_InGameProc.m_TutorialObject.UpdateTutorialUIState();
						m_InGameProc.m_npcDialog.SaveInGameEquipTutorialComplete();
					}
				}

				// 낚싯대, 릴
				PopupRodOptionCamera pinfo = PopupRodOptionCamera.Show(
				(yes) =>
				{
					// Confirming equips the new item, saves, switches to the bag on its category
					// and reopens the detail on a fresh copy of its data.
					if (yes == false)
						return;

					// 장착
					UserInfo.Instance.Equip(res.m_nItemUID);

					// save
					UserInfo.SaveNow();
					
					EquipInfo.ResetAbility();

					PhpManager.Instance.SendSimpleSReqSaveEquip();

					ShopPanel.s_box = Box.MyKit;
					ShopPanel.s_category = data.m_category;

					m_aniDetail.Show(false);
					ShowItem();

					FishingItem fishingItem = UserInfo.Instance.GetItem(res.m_nItemUID);
					m_detail.m_box = ShopPanel.s_box;
					m_detail.m_category = ShopPanel.s_category;
					m_detail.m_data = ShopItemData.Create(fishingItem.m_strItemID);
					m_detail.m_data.UpdateMyItem(fishingItem);

					m_aniDetail.Show(true);

					SetMyInfo();

					// 튜토리얼 다이얼로그 처리
					if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
					{
						UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Desc;
						PopupNpcDialogCamera popupNpcDialog = PopupNpcDialogCamera.Instantiate();
						popupNpcDialog.m_delegateClose = new PopupNpcDialogCamera.DelegateClose(
						() =>
						{
							UserInfo.eCurrInGameEquipTut = UserInfo.InGameEquipTutorial.Back;
							m_InGameProc.m_TutorialObject.UpdateTutorialUIState();
							m_InGameProc.m_npcDialog.ShowTutorial(NPC_DIALOG_MODE.InGameTutorial);
						});
						popupNpcDialog.ShowTutorialDialog(NPC_DIALOG_MODE.InGameTutorial);
					}
				});
				// These fields are set after Show returns, so the popup reads them only later.
				pinfo.m_item_id = data.m_strItemID;
				pinfo.m_rodoption = res.m_strItemAttr;
				if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
				{
					pinfo.m_uitype = PopupRodOptionCamera.UIType.ShopTutorial;
					// Kept so InitTutArrow can point at this popup's buttons in the Buy and Equip
					// steps.
					m_popupRodOptionForTut = pinfo;
					Singleton<InGameProc>.Instance.m_TutorialObject.UpdateTutorialUIState();
				}
				else
				{
					pinfo.m_uitype = PopupRodOptionCamera.UIType.Shop;
				}
			}
			else
			{
				// A new lure or line asks whether to equip it; accepting mirrors the rod flow and
				// also updates equipment achievements.
				if (is_more == false)
				{
					if (is_lure || is_line)
					{
						PopupShopBuyCamera popupEquip = PopupShopBuyCamera.Instantiate();
						popupEquip.IconPath = data.m_strIconPath;
						popupEquip.Grade = data.m_iGrade;
						popupEquip.TitleName = "#S7_Equip";
						popupEquip.ContentsText = Localization.Get("#S7_EquipItem", data.m_strName);
						popupEquip.m_buttonNormal.spriteText.Color = new Color(1.0f, 1.0f, 1.0f);
						popupEquip.ButtonNormal = "#S7_Equip";
						popupEquip.QuestMark = QuestInfo.Instance.IsEquipQuestItem(data.m_strItemID);
						popupEquip.m_delegateCommand = (PopupShopBuyCamera.ButtonType b) =>
						{
							popupEquip.Hide();
							if (b == PopupShopBuyCamera.ButtonType.Normal)
							{
								// 장착
								UserInfo.Instance.Equip(res.m_nItemUID);

								// save
								UserInfo.SaveNow();
								
								EquipInfo.ResetAbility();

								PhpManager.Instance.SendSimpleSReqSaveEquip();

								ShopPanel.s_box = Box.MyKit;
								ShopPanel.s_category = data.m_category;

								m_aniDetail.Show(false);
								ShowItem();

								FishingItem fishingItem = UserInfo.Instance.GetItem(res.m_nItemUID);
								m_detail.m_box = ShopPanel.s_box;
								m_detail.m_category = ShopPanel.s_category;
								m_detail.m_data = ShopItemData.Create(fishingItem.m_strItemID);
								m_detail.m_data.UpdateMyItem(fishingItem);

								m_aniDetail.Show(true);

								// 업적 미션중 현재 장비 여부
								AchievementInfo.UpdateAchievementItem(fishingItem.m_strItemID);

								SetMyInfo();
							}
						};
						popupEquip.Show();
						return;
					}
				}

				PopupCamera.InstantiateSimple("#BuyWaitSuccess");
			}
			return;
		},
		() =>
		{
			delEvtAfter();
		});
	}

	/// <summary>
	/// Adds more of an owned item, always sending its UID. On success the local owned count grows
	/// by the buy count for lures, lines and etc items: 20 owned plus 10 bought shows 30. The buy
	/// popup closes only on success.
	/// </summary>
	void SendBuyItemMore(ShopItemData data, bool is_gold, PopupShopBuyCamera popupBuy, DelegateEventAfter delEvtAfter)
	{
		long item_uid			= data.m_nItemUID;
		bool is_rod			= GameData.IsRod(data.m_strItemID);
		bool is_lure			= GameData.IsLure(data.m_strItemID);
		bool is_line			= GameData.IsLine(data.m_strItemID);
		bool is_etc			= GameData.IsEtc(data.m_strItemID);
		
		FishingReqBuyCashItem req	= new FishingReqBuyCashItem();
		req.m_iCashPrice		= is_gold ? 0 : data.m_iCashPrice;
		req.m_iGoldPrice		= is_gold ? data.m_iGoldPrice : 0;
		req.m_strAction			= "BUY_ITEM";
		req.m_nItemUID			= item_uid;
		req.m_strItemID			= data.m_strItemID;
		req.m_iItemCount		= data.m_iBuyCount;
		
		if (D.L) UnityEngine.Debug.LogWarning("SendBuyItemMore()");

		PhpManager.Instance.SendRequest(req,
		(FishingResBuyCashItem res) =>
		{
			delEvtAfter();

			if (res.IsReturnFail)
			{
				if (res.IsReturn(-2))
				{
					Popup_BuyFail_NotEnoughCash();
				}
				else if (res.IsReturn(-3))
				{
					Popup_BuyFail_NotEnoughGold();
				}
				else
				{
					Popup_BuyFail();
				}
				return;
			}

			// 구매 성공
			if (D.L) UnityEngine.Debug.Log("Buy Success: " + req.m_strAction);
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonBuy);
			
			if (D.L) UnityEngine.Debug.Log("data.m_strItemID = " + data.m_strItemID);
			if (D.L) UnityEngine.Debug.Log("data.m_iBuyCount = " + data.m_iBuyCount);

			if (D.L) UnityEngine.Debug.Log("data.m_iHaveCount = " + data.m_iHaveCount);

			if (is_lure)
				data.m_iHaveCount += req.m_iItemCount;
			else if (is_line)
				data.m_iHaveCount += req.m_iItemCount;
			else if (is_etc)
				data.m_iHaveCount += req.m_iItemCount;

			UpdateUI_Item(data.m_strItemID);
			m_detail.UpdateUI();
			SetMyInfo();
			popupBuy.Hide();
		},
		() =>
		{
			delEvtAfter();
		});
	}

	/// <summary>
	/// Keyed by the reel's model name, not its ID, so reels that share a model keep the current
	/// object. The new model goes under the reel root on layer 10; the previous one moves to layer
	/// 14 and becomes the spare.
	/// </summary>
	void SetModelReel(string reelid)
	{
		ItemReelData item = GameData.GetItemReel(reelid);
		string strName = item.m_strReelModel;

		GameObject objTemp = null;

		if (m_goShopModelReel != null)
		{
			if (m_goShopModelReel.name == strName)
			{
				return;
			}

			objTemp = m_goShopModelReel;
		}

		m_goShopModelReel = CreateModelReel(reelid);
		m_goShopModelReel.transform.parent	= m_tmShopModelReel;
		SetModelReelGoodPosition();
		UnityUtil.SetLayerRecursively(m_goShopModelReel, 10);

		if (objTemp != null)
		{
			UnityUtil.SetLayerRecursively(objTemp, 14);
			m_goShopModelReelTemp = objTemp;
		}
	}

	/// <summary>
	/// Keyed by the rod ID compared with the object's name; the outgoing model becomes the spare on
	/// layer 14.
	/// </summary>
	void SetModelRod(string id)
	{
		GameObject objTemp = null;
		if (m_goShopModelRod != null)
		{
			if (m_goShopModelRod.name == id)
			{
				return;
			}

			objTemp = m_goShopModelRod;
		}

		m_goShopModelRod = CreateModelRod(id);
		m_goShopModelRod.transform.parent	= m_tmShopModelRod;
		SetModelRodGoodPosition();
		UnityUtil.SetLayerRecursively(m_goShopModelRod, 10);

		if (objTemp != null)
		{
			UnityUtil.SetLayerRecursively(objTemp, 14);
			m_goShopModelRodTemp = objTemp;
		}
	}

	void SetModelLure(string id)
	{
		GameObject objTemp = null;
		if (m_goShopModelLure != null)
		{
			if (m_goShopModelLure.name == id)
			{
				return;
			}

			objTemp = m_goShopModelLure;
		}

		m_goShopModelLure = CreateModelLure(id);
		m_goShopModelLure.transform.parent = m_tmShopModelLure;
		SetModelLureGoodPosition();
		UnityUtil.SetLayerRecursively(m_goShopModelLure, 10);

		if (objTemp != null)
		{
			UnityUtil.SetLayerRecursively(objTemp, 14);
			m_goShopModelLureTemp = objTemp;
		}
	}

	void SetModelLine(string id)
	{
		GameObject objTemp = null;
		if (m_goShopModelLine != null)
		{
			if (m_goShopModelLine.name == id)
			{
				return;
			}

			objTemp = m_goShopModelLine;
		}

		m_goShopModelLine = CreateModelLine(id);
		m_goShopModelLine.transform.parent = m_tmShopModelLine;
		SetModelLineGoodPosition();
		UnityUtil.SetLayerRecursively(m_goShopModelLine, 10);

		if (objTemp != null)
		{
			UnityUtil.SetLayerRecursively(objTemp, 14);
			m_goShopModelLineTemp = objTemp;
		}
	}

	/// <summary>
	/// Reuses the spare when its name equals the model name, and destroys it otherwise. Example:
	/// rod A shown, detail opens rod B, so B is built and A becomes the spare; when the detail
	/// closes SetModelRod(A) gets A back from the spare if the built object's name equals its ID,
	/// and B becomes the spare.
	/// </summary>
	GameObject CreateModelReel(string id)
	{
		ItemReelData item = GameData.GetItemReel(id);
		id = item.m_strReelModel;

		GameObject obj;
		if (m_goShopModelReelTemp != null)
		{
			if (m_goShopModelReelTemp.name == id)
			{
				obj = m_goShopModelReelTemp;
				m_goShopModelReelTemp = null;
				return obj;
			}
			else
			{
				Destroy(m_goShopModelReelTemp);
				m_goShopModelReelTemp = null;
			}
		}

		obj = GameData.CreateReel(item);
		return obj;
	}

	GameObject CreateModelRod(string id)
	{
		GameObject obj;
		if (m_goShopModelRodTemp != null)
		{
			if (m_goShopModelRodTemp.name == id)
			{
				obj = m_goShopModelRodTemp;
				m_goShopModelRodTemp = null;
				return obj;
			}
			else
			{
				Destroy(m_goShopModelRodTemp);
				m_goShopModelRodTemp = null;
			}
		}

		ItemRodData item = GameData.GetItemRod(id);


		obj = GameData.CreateRod(item);

		return obj;
	}

	GameObject CreateModelLure(string id)
	{
		GameObject obj;
		if (m_goShopModelLureTemp != null)
		{
			if (m_goShopModelLureTemp.name == id)
			{
				obj = m_goShopModelLureTemp;
				m_goShopModelLureTemp = null;
				return obj;
			}
			else
			{
				Destroy(m_goShopModelLureTemp);
				m_goShopModelLureTemp = null;
			}
		}

		ItemBaitData item = GameData.GetItemLure(id);
		obj = GameData.CreateLure(item);

		return obj;
	}

	GameObject CreateModelLine(string id)
	{
		GameObject obj;
		if (m_goShopModelLineTemp != null)
		{
			if (m_goShopModelLineTemp.name == id)
			{
				obj = m_goShopModelLineTemp;
				m_goShopModelLineTemp = null;
				return obj;
			}
			else
			{
				Destroy(m_goShopModelLineTemp);
				m_goShopModelLineTemp = null;
			}
		}

		ItemLineData item = GameData.GetItemLine(id);
		obj = GameData.CreateLine(item);

		return obj;
	}

	/// <summary>
	/// Fixed placement per rod mesh. msh_rod004 is raised and turned differently; every other rod
	/// uses the same rotation, and all share one scale.
	/// </summary>
	void SetModelRodGoodPosition()
	{
		string meshName = GameData.GetRodMeshName(m_goShopModelRod.transform);

		Transform mytm = m_goShopModelRod.transform;
		if (meshName == "msh_rod004")
		{
			mytm.localPosition	= new Vector3(0.0f, 0.2658691f, 0.0f);
			mytm.localRotation	= Quaternion.Euler(273.8185f, 113.4075f, 304.1161f);
			mytm.localScale		= new Vector3(13.42501f, 13.425f, 13.425f);
		}
		else if (meshName == "msh_rod001" || meshName == "msh_rod002" || meshName == "msh_rod003")
		{
			mytm.localPosition	= Vector3.zero;
			mytm.localRotation	= Quaternion.Euler(273.2251f, 159.0724f, 258.5281f);
			mytm.localScale		= new Vector3(13.42501f, 13.425f, 13.425f);
		}
		else
		{
			mytm.localPosition	= Vector3.zero;
			mytm.localRotation	= Quaternion.Euler(273.2251f, 159.0724f, 258.5281f);
			mytm.localScale		= new Vector3(13.42501f, 13.425f, 13.425f);
		}
	}

	void SetModelReelGoodPosition()
	{
		Mesh mesh		= m_goShopModelReel.GetComponent<MeshFilter>().mesh;
		// Reading MeshFilter.mesh makes a per-object copy whose name ends in " Instance", so that
		// suffix is removed before comparing names.
		string meshName		= mesh.name.Replace(" Instance", string.Empty);

		Transform mytm = m_goShopModelReel.transform;
		if (meshName == "msh_reel001")
		{
			mytm.localPosition	= new Vector3(0.0f, -0.005126f, 0.0f);
			mytm.localRotation	= Quaternion.Euler(359.8224f, 149.5589f, 3.596307f);
			mytm.localScale		= new Vector3(25.88697f, 25.88697f, 25.88697f);
		}
		else if (meshName == "msh_reel002")
		{
			mytm.localPosition	= new Vector3(0.0f, -0.419189f, 0.0f);
			mytm.localRotation	= Quaternion.Euler(82.45776f, 317.2282f, 180.0f);
			mytm.localScale		= new Vector3(25.88697f, 25.88697f, 25.88697f);
		}
		else if (meshName == "msh_reel003")
		{
			mytm.localPosition	= new Vector3(0.0f, -0.034545f, 0.0f);
			mytm.localRotation	= Quaternion.Euler(13.6792f, 137.2282f, 2.216926f);
			mytm.localScale		= new Vector3(25.88697f, 25.88697f, 25.88697f);
		}
		else if (meshName == "msh_reel004")
		{
			mytm.localPosition	= new Vector3(-0.497533f, -0.1057129f, 1.265259f);
			mytm.localRotation	= Quaternion.Euler(314.6803f, 44.37251f, 0.2263297f);
			mytm.localScale		= new Vector3(25.88697f, 25.88697f, 25.88697f);
		}
		else
		{
			// Unknown reel meshes are logged and given an identity placement.
			if (D.L) UnityEngine.Debug.LogError("SetModelReelGoodPosition: mesh_name = " + meshName);

			mytm.localPosition	= Vector3.zero;
			mytm.localRotation	= Quaternion.Euler(0.0f, 0.0f, 0.0f);
			mytm.localScale		= Vector3.one;
		}
	}

	void SetModelLureGoodPosition()
	{
		Mesh mesh		= m_goShopModelLure.GetComponent<MeshFilter>().mesh;
		string meshName		= mesh.name.Replace(" Instance", string.Empty);

		Transform mytm = m_goShopModelLure.transform;
		if (meshName == "msh_lure001")
		{
			mytm.localPosition	= new Vector3(0.447f, -0.81f, -0.064f);
			mytm.localRotation	= Quaternion.Euler(39.086f, 237.818f, 176.796f);
			mytm.localScale		= new Vector3(16.7884f, 16.7884f, 16.7884f);
		}
		else if (meshName == "msh_lure002")
		{
			mytm.localPosition	= new Vector3(0.312f, -0.612f, 0.045f);
			mytm.localRotation	= Quaternion.Euler(31.272f, 247.385f, 1.989f);
			mytm.localScale		= new Vector3(16.78842f, 16.78842f, 16.78842f);
		}
		else if (meshName == "msh_lure003")
		{
			mytm.localPosition	= new Vector3(0.0f, 0.0479736f, 0.0f);
			mytm.localRotation	= Quaternion.Euler(8.29151f, 250.1656f, -0.000514f);
			mytm.localScale		= new Vector3(16.78842f, 16.78842f, 16.78842f);
		}
		else if (meshName == "msh_lure004")
		{
			mytm.localPosition	= new Vector3(0.0f, 0.0479736f, 0.0f);
			mytm.localRotation	= Quaternion.Euler(14.06943f, 250.1655f, -0.000522f);
			mytm.localScale		= new Vector3(16.78842f, 16.78842f, 16.78842f);
		}
		else if (meshName == "msh_lure005")
		{
			mytm.localPosition	= new Vector3(0.0f, 0.0479736f, 0.0f);
			mytm.localRotation	= Quaternion.Euler(14.06943f, 250.1655f, -0.000522f);
			mytm.localScale		= new Vector3(16.78842f, 16.78842f, 16.78842f);
		}
		else
		{
			// Unknown lure meshes are logged and given an identity placement.
			if (D.L) UnityEngine.Debug.LogError("SetModelLureGoodPosition: mesh_name = " + meshName);

			mytm.localPosition	= Vector3.zero;
			mytm.localRotation	= Quaternion.Euler(0.0f, 0.0f, 0.0f);
			mytm.localScale		= Vector3.one;
		}
	}

	/// <summary>
	/// Lines always use an identity placement.
	/// </summary>
	void SetModelLineGoodPosition()
	{
		Transform mytm = m_goShopModelLine.transform;
		mytm.localPosition	= Vector3.zero;
		mytm.localRotation	= Quaternion.Euler(0.0f, 0.0f, 0.0f);
		mytm.localScale		= Vector3.one;
	}

	/// <summary>
	/// Equip tutorial setup: an invisible full-screen blocker, the rod tab, touch scrolling off and
	/// the detail panel moved to z 35.
	/// </summary>
	void InitTutorial()
	{
		UnityUtil.SetFullSizeMore(m_btnBlackForTut, 1.1f);
		m_btnBlackForTut.gameObject.SetActive(true);
		OnRod();
	
		m_list.touchScroll = false;

		Transform tm = m_detail.transform;
		Vector3	pos = tm.localPosition;
		pos.z = 35f;
		tm.localPosition = pos;
		pos = m_btnBlackForTut.transform.localPosition;
		pos.x = 0;
		pos.y = 0;
		m_btnBlackForTut.transform.localPosition = pos;
		m_btnBlackForTut.Color = new Color(1f, 1f, 1f, 0f);
	}

	/// <summary>
	/// Loads and instantiates the arrow effect prefab used by the tutorial.
	/// </summary>
	Transform LoadArrow()
	{
		if (D.L) UnityEngine.Debug.LogWarning("LoadArrow");

		UnityEngine.Object arrowPrefab = Resources.Load("Effect/Prefabs/feb_arrow_01");
		if (arrowPrefab == null)
		{
			if (D.L) UnityEngine.Debug.LogError("feb_arrow_01 load error");
		}
		GameObject arrowObj = Instantiate(arrowPrefab) as GameObject;

		return arrowObj.transform;
	}

	/// <summary>
	/// Brings list rows 1 and 2 forward to z -66 at x 0 so they show above the tutorial blocker;
	/// the list must hold at least three rows.
	/// </summary>
	void ActiveTutorialItemUI()
	{
		Transform tm;
		Vector3 pos;

		tm		= m_list.GetItem(1).transform;
		pos		= tm.localPosition;
		pos.x	= 0f;
		pos.z	= -66.0f;
		tm.localPosition = pos;

		tm		= m_list.GetItem(2).transform;
		pos		= tm.localPosition;
		pos.x	= 0f;
		pos.z	= -66.0f;
		tm.localPosition = pos;
	}

	/// <summary>
	/// Returns rows 1 and 2 to z 0.
	/// </summary>
	void InactiveTutorialItemUI()
	{
		Transform tm;
		Vector3 pos;

		tm		= m_list.GetItem(1).transform;
		pos		= tm.localPosition;
		pos.x	= 0f;
		pos.z	= 0f;
		tm.localPosition = pos;

		tm		= m_list.GetItem(2).transform;
		pos		= tm.localPosition;
		pos.x	= 0f;
		pos.z	= 0f;
		tm.localPosition = pos;
	}

	/// <summary>
	/// Creates the three arrows once, then places them for the current tutorial step: Select points
	/// at rows 1 and 2, Detail at the gold buy button, Buy and Equip defer to the option popup, and
	/// Back hides the first arrow.
	/// </summary>
	public void InitTutArrow()
	{
		if (m_tmArrow1 == null)
		{
			m_tmArrow1 = LoadArrow();
		}

		if (m_tmArrow2 == null)
		{
			m_tmArrow2 = LoadArrow();
		}

		if (m_tmArrowForBuyBtn == null)
		{
			m_tmArrowForBuyBtn = LoadArrow();
		}

		Vector3 pos = Vector3.zero;

		switch (UserInfo.eCurrInGameEquipTut)
		{
		case UserInfo.InGameEquipTutorial.Select:
			m_tmArrow1.parent = m_list.transform;
			m_tmArrow2.parent = m_list.transform;

			ActiveTutorialItemUI();

			pos = m_list.GetItem(1).transform.localPosition;
			// Arrows sit at x -47, left of their rows, turned 90 degrees.
			pos.x = -47f;
			SetTutArrowTransform(m_tmArrow1, pos, 90f);

			pos = m_list.GetItem(2).transform.localPosition;
			pos.x = -47f;
			SetTutArrowTransform(m_tmArrow2, pos, 90f);
			break;
		case UserInfo.InGameEquipTutorial.Detail:
			InactiveTutorialItemUI();

			m_tmArrowForBuyBtn.parent = m_detail.m_btnGold.transform;
			pos = m_detail.m_btnGold.transform.localPosition;
			pos.x = 0f;
			pos.y = 8.0f;
			pos.z = -35f;
			SetTutArrowTransform(m_tmArrowForBuyBtn, pos, 0f);
			break;
		case UserInfo.InGameEquipTutorial.Buy:
			InactiveTutorialItemUI();

			m_popupRodOptionForTut.InitTutArrow();
			break;
		case UserInfo.InGameEquipTutorial.Equip:
			InactiveTutorialItemUI();

			m_popupRodOptionForTut.InitTutArrow();

			m_tmArrow1.gameObject.SetActive(false);
			// In the Equip step the first arrow is hidden and comes back 1.2 seconds later.
			StartCoroutine(TutEquipStateAfter(m_tmArrow1));
			break;
		case UserInfo.InGameEquipTutorial.Back:
			if (m_tmArrow1.gameObject != null)
			{
				m_tmArrow1.gameObject.SetActive(false);
			}
			break;
		}
	}

	IEnumerator TutEquipStateAfter(Transform tmArrow)
	{
		yield return new WaitForSeconds(1.2f);

		tmArrow.gameObject.SetActive(true);
	}

	/// <summary>
	/// Sets scale and local position, but applies the rotation in world space through rotation
	/// rather than localRotation.
	/// </summary>
	void SetTutArrowTransform(Transform tmArrow, Vector3 vPos, float fRotZ)
	{
		Quaternion rot = Quaternion.identity;
		rot.eulerAngles = new Vector3(0f, 0f, fRotZ);

		tmArrow.localScale = Vector3.one;
		tmArrow.rotation = rot;
		tmArrow.localPosition = vPos;
	}
}
