/*
 * Runs a world-map popup that shows either a locked-map notice or a map's boss fish with its
 * reward item and the player's catch progress. Callers get an initialized instance from the static
 * Instantiate, set m_delegateHide and m_delegateCommand, then call one of the Show overloads. Each
 * Show pushes the popup onto PopupCameraManager, and the panel is brought in by a coroutine a
 * frame later. The boss overload loads the fish model asynchronously, and only then are the rarity
 * stars, reward icon and fish built. Yes, No and Escape report through m_delegateCommand; Hide
 * destroys the spawned objects, pops the manager and, a frame later, calls m_delegateHide and
 * destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class PopupWorldmapCamera: MonoBehaviour,
	IPopupCamera
{
	public 	delegate	void	DelegateHide( PopupWorldmapCamera popup );
	public 	delegate	void	DelegateCommand( PopupWorldmapCamera popup, bool yes );
	
	/// <summary>
	/// Layer ids passed to SetLayerRecursively: LAYER_SHOWN and LAYER_HIDDEN switch parts on and
	/// off, while LAYER_RAYCAST is set only on whichever button image SetUIType picks.
	/// </summary>
	const	int		LAYER_SHOWN		= 13;
	const	int		LAYER_HIDDEN	= 14;
	const	int		LAYER_RAYCAST	= 8;
	
	public	DelegateHide	m_delegateHide;
	public	DelegateCommand	m_delegateCommand;
	
	public	SpriteRoot[]	m_arrResizeUI;
	public	Camera			m_cameraPopup;
	
	public	UIPanel			m_panel;
	
	public	SpriteText		m_textTitle;
	public	SpriteText		m_textProgress;
	
	public	SpriteText		m_textBossName;
	public	SpriteText		m_textBossNameShadow;
	
	public	SpriteText		m_textBossRewardTitle;
	public	SpriteText		m_textRewardName;
	public	SpriteText		m_textYes;
	public	SpriteText		m_textCloseTitle;
	public	SpriteText		m_textCloseContents;
	
	public	UIButton		m_buttonParent;
	public	UIButton		m_buttonNo;
	
	public	SpriteRoot		m_imgBlack;
	public	SpriteRoot		m_imgItemOutline;
	public	GameObject		m_imgBlueBtn;
	public	GameObject		m_imgGrayBtn;
	public	GameObject		m_objLight;
	public	GameObject		m_objArrow;
	public	PackedSprite[]	m_arrStar;
	
	public	Transform		m_tmAquaBG;
	public	Transform		m_tmMaplockBG;
	
	public	SpriteText		m_textItemCount;
	public	Transform		m_tmItemPos;
	
	/// <summary>
	/// Spawned reward icon and boss fish, owned by this popup and destroyed in Hide or before being
	/// rebuilt in LoadBossFishAfter.
	/// </summary>
	GameObject	m_goRewardItem;
	GameObject	m_goBossFish;
	
	string	m_strRewardId;
	int		m_iRewardCount;
	
	/// <summary>
	/// True when any catch record's fish ID matches the shown fish's ID, ignoring case; it decides
	/// whether the fish keeps its material or gets the Shader/Black shader.
	/// </summary>
	bool	m_bGotBossFish;
	
	FishData		m_data;
	
	/// <summary>
	/// Checked by OnYes and OnNo to play their click sound, then set back to true, so clearing it
	/// mutes just the next press; it starts out false.
	/// </summary>
	[HideInInspector]
	public	bool	m_bDefaultSound;
	
	PopupFishBookCamera	m_popupFishbook;
	
	
	//Init
	TimeAnimation	m_aniBlack = new TimeAnimation(1f, (float v, TimeAnimation.Ani ani) => { });
	
	/// <summary>
	/// Backdrop alpha is half the animation value, so a value of 1 gives 0.5; the backdrop is
	/// activated and sized to 1.1 times full size when showing starts, and deactivated once hiding
	/// ends.
	/// </summary>
	void	DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
		
		switch(ani)
		{
			case TimeAnimation.Ani.StartShow:
				m_imgBlack.gameObject.SetActive(true);
				UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
				break;
			
			case TimeAnimation.Ani.EndHide:
				m_imgBlack.gameObject.SetActive(false);
				break;
		}
	}
	
	public Camera GetCamera() { return m_cameraPopup; }
	/// <summary>
	/// Escape behaves exactly like pressing No.
	/// </summary>
	public void OnEscape() { if(D.L) Debug.Log("OnEscape"); OnNo(); }
	
	void Awake()
	{
		UnityUtil.CheckRenderCamera(this, m_cameraPopup);
	}
	
	/// <summary>
	/// Runs once from Instantiate, before any Show; the backdrop fade starts already hidden and the
	/// arrow is switched off.
	/// </summary>
	void Init()
	{
		for(int i = 0, iEnd = m_arrResizeUI.Length; i < iEnd; i++)
		{
			if(m_arrResizeUI[i] != null)
				UnityUtil.SetResize3x3(m_arrResizeUI[i]);
		}
		
		UnityUtil.SetButtonScript(this);
		
		m_buttonParent.Transitions = UnityUtil.DefaultButtonAnimation();
		m_buttonNo.Transitions = UnityUtil.DefaultButtonAnimation();
		
		m_aniBlack = new TimeAnimation(0.1f, DelegateAniBlack);
		m_aniBlack.HideJust();
		
		m_bGotBossFish = false;
		
		ActiveArrow(false);
		
		m_textBossRewardTitle.LocalizedText = "#PopupBossRewardTitle";
		// For Turkish the reward title is refit as multiline text with a 0.8 factor.
		if(OptionInfo.eLanguage == LANGUAGE_OPTION.Turkish)
		{
			Localization.ResizeMultilineLocalizedText(m_textBossRewardTitle, m_textBossRewardTitle.Text, 0.8f);
		}
	}
	
	
	//Update
	void Update()
	{
		m_aniBlack.Update();
	}
	
	/// <summary>
	/// Destroys any fish book this popup opened earlier before opening the current map's sub fish
	/// book; the light stays off while it is open and is switched back on by the fish book's hide
	/// delegate.
	/// </summary>
	void OnCatchList()
	{
		if(D.L) Debug.Log("OnCatchList");
		
		EnableLight(false);
		
		if( m_popupFishbook != null )
		{
			DestroyImmediate(m_popupFishbook);
			m_popupFishbook = null;
		}
		
		m_popupFishbook = PopupFishBookCamera.Instantiate();
		m_popupFishbook.ShowSubFishBook(MapInfo.currentMap.m_strMainFishBookID);	
		PopupFishBookCamera.Instance.m_delegateHide = (PopupFishBookCamera popup) => {
				EnableLight(true);
			};
	}
	
	void OnYes()
	{
		// The owner hears of the choice before the sound plays.
		m_delegateCommand(this, true);
		
		if( m_bDefaultSound )
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_bDefaultSound = true;
	}
	
	void OnNo()
	{
		m_delegateCommand(this, false);
		
		if( m_bDefaultSound )
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		m_bDefaultSound = true;
	}
	
	void EnableLight(bool isEnable)
	{
		if( isEnable )
			m_objLight.SetActive(true);
		else
			m_objLight.SetActive(false);
	}
	
	public bool IsGotBoss()
	{
		return m_bGotBossFish;
	}
	
	public void ActiveArrow(bool bActive)
	{
		m_objArrow.SetActive(bActive);
	}
		
	public void Show()
	{
		if(m_delegateHide == null && D.L) Debug.LogError("link is null");
		if(m_delegateCommand == null && D.L) Debug.LogError("link is null");

		// Locked-map variant: the map-lock background is shown, the aqua background hidden and the
		// construction notice filled in; SetUIType then moves the gray button image onto
		// LAYER_RAYCAST.
		UnityUtil.SetLayerRecursively(m_tmMaplockBG, LAYER_SHOWN);
		UnityUtil.SetLayerRecursively(m_tmAquaBG, LAYER_HIDDEN);
		
		m_textCloseTitle.LocalizedText = "#NowMapConstruction";
		m_textCloseContents.LocalizedText = "#NowMapConstructionContents";
		
		UnityUtil.SetLayerRecursively(m_imgBlueBtn, LAYER_HIDDEN);
		UnityUtil.SetLayerRecursively(m_imgGrayBtn, LAYER_SHOWN);
		
		SetUIType(PopupWorldmapType.Gray);

		// ShowAfter brings the panel in one frame after the push.
		PopupCameraManager.Push(this, GetType().ToString());
		StartCoroutine(ShowAfter());
	}
	
	public void Show(FishData fishData, float fFishScale, PopupWorldmapType uiColorType)
	{
		if(m_delegateHide == null && D.L) Debug.LogError("link is null");
		if(m_delegateCommand == null && D.L) Debug.LogError("link is null");
		
		UnityUtil.SetLayerRecursively(m_tmMaplockBG, LAYER_HIDDEN);
		
		// Progress reads the localized captured label followed by got/total, so 3 of 12 fish ends
		// in (3/12), with color tags around the parts.
		FishBookDataParam param = FishBookInfo.Instance.GetDataParam( MapInfo.currentMap.m_strMainFishBookID );
		int fishTotalCount = FishBookInfo.Instance.GetFishBookData( MapInfo.currentMap.m_strMainFishBookID ).m_iFishCount;
		int fishGotCount = param.m_iGotFishCount;
		m_textProgress.LocalizedText = string.Format(
			"[#CEFAFF]{0} [#FFFFFF]({1}[#CEFAFF]/{2}[#FFFFFF])",
			Localization.Get("#PopupCaptured"),
			fishGotCount,
			fishTotalCount);
		
		string	localized = Localization.Get(MapInfo.currentMap.m_strBossFishID);
		m_textBossName.LocalizedText = localized;
		m_textBossNameShadow.LocalizedText = localized;
		Localization.ResizeToSinglelineLocalizeText(m_textBossName, m_textBossName.Text);
		Localization.ResizeToSinglelineLocalizeText(m_textBossNameShadow, m_textBossNameShadow.Text);
		
		m_data = fishData;
		
		//宝箱関係
		FishBookData fishBookData = GameData.ListFishBook.Find(d =>
			string.Compare(d.m_strFishBookID, MapInfo.currentMap.m_strBossFishBookID, true) == 0 ? true : false);
		// Reward ID and count come from the fish book whose ID matches the map's boss fish book
		// ID, compared ignoring case.
		m_strRewardId		= fishBookData.m_strRewardID;
		m_iRewardCount		= fishBookData.m_iRewardCount;
		
		SetUIType(uiColorType);
		
		// Reset first, so the flag reflects only this fish's records.
		m_bGotBossFish = false;
		foreach(FishingRecord r in UserInfo.Data.m_listRecord)
		{
			if( string.Compare(r.m_strFishID, fishData.m_strID, true) == 0 )
				m_bGotBossFish = true;
		}
		
		PopupCameraManager.Push(this, GetType().ToString());
		// The panel is brought in from LoadBossFishAfter once the model load finishes, not here.
		LoadBossFish(fFishScale);
	}
	
	public void Hide()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// Spawned objects are destroyed right away; panel dismissal, the hide callback and the
		// delayed destroy follow a frame later in HideAfter.
		if(m_goRewardItem != null)
		{
			DestroyImmediate(m_goRewardItem);
			m_goRewardItem = null;
		}
		
		if( m_goBossFish != null )
		{
			DestroyImmediate(m_goBossFish);
			m_goBossFish = null;
		}
		
		m_textItemCount.Text = string.Empty;
		
		PopupCameraManager.Pop(this);
		StartCoroutine(HideAfter());
	}
	
	/// <summary>
	/// Blue puts the blue image on LAYER_RAYCAST and hides the gray one, Gray does the reverse; any
	/// other value leaves both as they were.
	/// </summary>
	public	void		SetUIType( PopupWorldmapType uiColorType )
	{
		
		
		switch(uiColorType)
		{
			case PopupWorldmapType.Blue:
				UnityUtil.SetLayerRecursively(m_imgBlueBtn, LAYER_RAYCAST);
				UnityUtil.SetLayerRecursively(m_imgGrayBtn, LAYER_HIDDEN);
				break;
			
			case PopupWorldmapType.Gray:
				UnityUtil.SetLayerRecursively(m_imgBlueBtn, LAYER_HIDDEN);
				UnityUtil.SetLayerRecursively(m_imgGrayBtn, LAYER_RAYCAST);
				break;
		}
	}
	
	
	/// <summary>
	/// Opens the item detail popup for the given ID with the stored reward count.
	/// </summary>
	void		ShowItemDetail( string strId )
	{
		PopupItemDetailCamera	popup = PopupItemDetailCamera.Instantiate();
		popup.Show( strId, m_iRewardCount );
	}
	
	public void OnItemInfo()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if(D.L) Debug.LogWarning("OnItemInfo : " + m_strRewardId);
		ShowItemDetail(m_strRewardId);
	}
	
	void LoadBossFish( float fFishScale )
	{
		StartCoroutine(LoadBossFishAfter(fFishScale));
	}
	
	IEnumerator LoadBossFishAfter( float fFishScale )
	{
		// Waits one frame, then polls each frame until PatchLoader2.LoadFish calls back with the
		// model.
		yield return null;
		
		bool		done = false;
		Object		objBossFish = null;
		
		PatchLoader2.LoadFish(m_data.m_strModel, o =>
		{
			done = true;
			objBossFish = o;
		});
		
		while(!done)
			yield return null;
		
		// A missing model still brings the panel in, but no stars, reward or fish are built.
		if(objBossFish == null)
		{
			if(D.L) Debug.LogError("Asset is not exists: " + m_data.m_strModel);
			StartCoroutine(ShowAfter());
			yield break;
		}
		
		StartCoroutine(ShowAfter());
		
		// Clears objects from any earlier load before rebuilding them.
		if( m_goRewardItem )
		{
			DestroyImmediate(m_goRewardItem);
			m_goRewardItem = null;
		}
		
		if( m_goBossFish )
		{
			DestroyImmediate(m_goBossFish);
			m_goBossFish = null;
		}
		
		
		//보스 희귀도 스타 갯수
		for(int i = 0; i < m_arrStar.Length; ++i)
		{
			// One star per rarity point: a rate of 3 with five stars shows the first three and
			// hides two; every star's animation is paused.
			if( i < m_data.m_iRareRate )
				UnityUtil.SetLayerRecursively(m_arrStar[i], LAYER_SHOWN);
			else
				UnityUtil.SetLayerRecursively(m_arrStar[i], LAYER_HIDDEN);
			
			m_arrStar[i].PauseAnim();
		}
		
		//보상 Resource 읽어서 생성
		int iGrade = 0;
		string strItemName = Localization.Get(m_strRewardId);
		// Rods show no count; lines, lures and etc items show x and the count, so 5 becomes x5. If
		// no type matches, the grade stays 0 and the count text is left as it was.
		if(GameData.IsRod(m_strRewardId))
		{
			iGrade = GameData.GetItemRod(m_strRewardId).m_iGrade;
			m_textItemCount.Text = string.Empty;
		}
		else if(GameData.IsLine(m_strRewardId))
		{
			iGrade = GameData.GetItemLine(m_strRewardId).m_iGrade;
			m_textItemCount.Text = string.Format("x{0}", m_iRewardCount);
		}
		else if(GameData.IsLure(m_strRewardId))
		{
			iGrade = GameData.GetItemLure(m_strRewardId).m_iGrade;
			m_textItemCount.Text = string.Format("x{0}", m_iRewardCount);
		}
		else if(GameData.IsEtc(m_strRewardId))
		{
			iGrade = GameData.GetItemEtc(m_strRewardId).m_iGrade;
			m_textItemCount.Text = string.Format("x{0}", m_iRewardCount);
		}
		
		m_textItemCount.OutlineLineColor = Color.black;
		m_textItemCount.OutlineTextColor = Color.white;
		
		m_textRewardName.LocalizedText = strItemName;
		// Name and outline colors follow the item grade through ShopInfo.
		m_textRewardName.SetColor(ShopInfo.GetGradeColor(iGrade));
		m_imgItemOutline.SetColor(ShopInfo.GetGradeOutlineColor(iGrade));
		
		Object	objRewardItem = UnityEngine.Resources.Load(GameData.GetIconPath(m_strRewardId));
		if(objRewardItem == null && D.L)
			Debug.LogError("obj error: " + m_strRewardId);
		
		// The icon is parented under m_tmItemPos at local z -0.1 and scaled to 0.6.
		m_goRewardItem = Instantiate(objRewardItem) as GameObject;
		UnityUtil.ResizeIcon(m_goRewardItem);
		Transform	tmItemPos = m_goRewardItem.transform;
		tmItemPos.parent = m_tmItemPos;
		tmItemPos.localPosition = new Vector3(0f, 0f, -0.1f);
		tmItemPos.localScale = new Vector3(0.6f, 0.6f, 1f);
		
		//보스 낚시물고기 Resource 읽어서 생성
		m_goBossFish = Instantiate(objBossFish) as GameObject;
		m_goBossFish.name = m_data.m_strID;
		Transform	tmBossFish = m_goBossFish.transform;
		tmBossFish.parent		= m_tmAquaBG;
		// The fish is parented to the aqua background, turned 270 degrees about Y, placed at local
		// z -20 and scaled uniformly by fFishScale.
		tmBossFish.Rotate(new Vector3(0f, 1f, 0f), 270f);
		tmBossFish.localPosition= new Vector3(0f, 0f, -20f);
		tmBossFish.localScale	= new Vector3(fFishScale, fFishScale, fFishScale);

		// The first child carries the animation; the first FishAni clip loops at 0.7 speed.
		GameObject	objAniFish	= m_goBossFish.transform.GetChild(0).gameObject;
		objAniFish.animation.Play(FishAni.strAni[0]);
		objAniFish.animation[FishAni.strAni[0]].wrapMode 	= WrapMode.Loop;
		objAniFish.animation[FishAni.strAni[0]].speed		= 0.7f;
		
		// An uncaught boss fish gets the shader loaded from Shader/Black on its first child
		// renderer's material.
		if( !m_bGotBossFish )
		{
			Renderer render = objAniFish.GetComponentInChildren<Renderer>();
			render.material.shader = Resources.Load("Shader/Black") as Shader;
		}
	}
	
	IEnumerator ShowAfter()
	{
		// After one frame the backdrop fades in, the panel is brought in and the popup sound
		// plays.
		yield return null;
		m_aniBlack.Show(true);
		m_panel.BringIn();
		
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}
	
	IEnumerator HideAfter()
	{
		// After one frame the panel is dismissed, the backdrop fades out and m_delegateHide runs;
		// the object is destroyed 0.1 seconds later, the same length as the fade.
		yield return null;
		
		m_panel.Dismiss();
		m_aniBlack.Show(false);
		m_delegateHide(this);
		Destroy(gameObject, 0.1f);
	}
	
	/// <summary>
	/// Loads and clones the popup prefab, returning null after a log when the prefab or its
	/// component is missing, and destroying the clone in the latter case. Init runs here, so a
	/// returned popup is ready for delegates and Show.
	/// </summary>
	public static PopupWorldmapCamera Instantiate()
	{
		Object obj = Resources.Load("UI/PopupPanel/PopupWorldmapCamera");
		
		if(null == obj)
		{
			if(D.L) Debug.LogError("Resources.Load(PopupWorldmapCamera) fail");
			return null;
		}
		
		GameObject go = Instantiate(obj) as GameObject;
		
		PopupWorldmapCamera script = go.GetComponent<PopupWorldmapCamera>();
		
		if(null == script)
		{
			if(D.L) Debug.LogError("Resources.Load(PopupWorldmapCamera) -> GetComponent<PopupWorldmapCamera>() fail" );
			Destroy(go);
			return null;
		}
		
		script.Init();
		
		return script;
	}
}
