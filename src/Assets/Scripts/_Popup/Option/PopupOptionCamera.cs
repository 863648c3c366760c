/*
 * Runs the options popup, which edits the settings held in OptionInfo: music and effect volume
 * with their on/off states, vibration, motion sensor, push and language. The static entry point
 * loads the prefab and calls Init, Start registers the popup with PopupCameraManager, and
 * coroutines wait one frame before they fill slider values, collider sizes and localized labels.
 * Slider and tap callbacks write volumes to OptionInfo and, while a game scene runs, pass them on
 * to the in-game sound object. A language change re-localizes the labels through
 * UpdateLocalization, and the account buttons drive the hub and Facebook login flows. Closing pops
 * the popup from the camera stack and destroys its camera object; outside a game it then loads the
 * scene recorded as last left, and settings are saved on back and again on destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PopupOptionCamera : MonoBehaviour, IPopupCamera {
	/// <summary>
	/// Set in Awake, so it always refers to the instance that woke most recently.
	/// </summary>
	public static PopupOptionCamera Instance; 
	
	public Camera m_cameraPopup;
	
	public SpriteRoot m_imgBG;
	public SpriteRoot m_imgTopBG;
	
	/// <summary>
	/// Slider index 0 is music volume and 1 is effect volume. UpdateUI also writes index 2 from the
	/// vibration flag.
	/// </summary>
	public SpriteRoot[] m_arrOptionBG;
	public UISlider[] m_arrSlider;
	public UIButton[] m_arrSliderCollider;
	/// <summary>
	/// Button i gets the label key #OptionLanguage{i+1}, and m_arrLanguageOnOff is indexed by the
	/// integer value of LANGUAGE_OPTION.
	/// </summary>
	public UIButton[] m_arrLanguageBtn;
	public PackedSprite[] m_arrLanguageOnOff;
	
	/// <summary>
	/// Exactly one object of each on/off pair is active: when a setting is on, its Off object is
	/// shown and its On object is hidden.
	/// </summary>
	public GameObject m_objBGMOnBtn;
	public GameObject m_objBGMOffBtn;
	public GameObject m_objSFXOnBtn;
	public GameObject m_objSFXOffBtn;
	public GameObject m_objVibOnBtn;
	public GameObject m_objVibOffBtn;
	
	public GameObject m_objPushOnBtn;
	public GameObject m_objPushOffBtn;
	
	public GameObject m_objAccelOnBtn;
	public GameObject m_objAccelOffBtn;
	public Transform m_tmDeviceRotation;
	public Transform m_tmDevicePush;

	public Transform m_tmSettingLanguage;
	public Transform m_tmOptionIcon;
	public SpriteText	m_textBGSound;
	public SpriteText	m_textEffectSound;
	public SpriteText	m_textVibration;
	public SpriteText	m_textAccelation;
	public SpriteText	m_textPush;
	public SpriteText 	m_textSettingLanguage;
	public SpriteText 	m_textTutorial;
	public SpriteText 	m_textTerms;
	public SpriteText 	m_textVersion;
	public SpriteText   m_textSceneTitle;
	
	public UIButton m_btnTutorial;
	public UIButton m_btnTerms;
	public UIButton m_btnHub;
	public UIButton m_btnFacebook;
	public UIButton m_btnGameReset;
	public UIButton m_btnCredit;
	
	/// <summary>
	/// Screen width divided by the 640-pixel reference width, forced to 1 below 0.8. It scales the
	/// option backgrounds and the tap range of the sliders.
	/// </summary>
	private float m_fRatio;
	/// <summary>
	/// Assigned only in Start and only inside a game scene, so every use below is guarded by
	/// UnityScene.IsInGame.
	/// </summary>
	InGameProc m_InGameProc = null;
	
	public delegate void DelegateHide();
	/// <summary>
	/// Invoked as the last step of Hide, after the camera object has been scheduled for
	/// destruction.
	/// </summary>
	public DelegateHide m_delHide = null;
	
	/// <summary>
	/// realtimeSinceStartup at the last effect-volume preview sound, used to play at most one
	/// preview every 0.2 seconds.
	/// </summary>
	private float m_bLastPlayTime = 0f;
	
	
	public Camera GetCamera()
	{
		return m_cameraPopup;
	}
	
	public void OnEscape(){
		if (D.L) { Debug.Log( "Scene Escape" ); }
		OnBack();
	}
	
	//=============================================================================================	
	void OnDestroy(){
		// Saves on every destruction, so settings also persist when the popup closes through a
		// scene change such as OnAchievement rather than through OnBack.
		if (D.L) { Debug.Log("PopupOptionCamera OnDestroy()"); }
		if (D.L) { Debug.Log("OptionInfo.nVolumeBGM : " + OptionInfo.nVolumeBGM); }
		if (D.L) { Debug.Log("OptionInfo.nVolumeSFX : " + OptionInfo.nVolumeSFX); }
		OptionInfo.SaveOptionData();
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	
	void Start () {
		if (UnityScene.IsInGame) {
			m_InGameProc = InGameProc.Instance;
		}
		
		// Pushed here and popped again in Hide or OnAchievement.
		PopupCameraManager.Push(this, this.GetType().ToString());
	}
	
	/// <summary>
	/// Called by the static Instantiate right after the prefab is created, so it runs before Start.
	/// m_fRatio is computed first because the deferred layout and the tap handlers read it.
	/// </summary>
	void Init()
	{
		// Example: a 720-pixel-wide screen gives 1.125, while a 480-pixel screen gives 0.75, which
		// is below 0.8 and becomes 1.
		m_fRatio = (float)Screen.width / 640f;
		
		if (m_fRatio < 0.8f)
		{
			m_fRatio = 1f;
		}
		
		UnityUtil.CheckRenderCamera(this, GetCamera());
		
		Vector2 resolution;
		UnityUtil.GetResolutionWorldSpace(GetCamera(), out resolution);
		
		UnityUtil.SetButtonScript(this);
		
		// The top background is made 1.2 times the camera's visible world width, so it overhangs
		// both edges.
		m_imgTopBG.width = (resolution.x * 1.2f);
		
		UnityUtil.SetResize3x3(this);
		UnityUtil.SetFullSizeMore(m_imgBG, 1.1f);
		
		SetDefaultText();
		
		
	   	// Passing the current language replays the On animation for its button, plays the press
	   	// sound and localizes every label.
	   	ChangeLanguage(OptionInfo.eLanguage);
		
		StartCoroutine(InitAfter());
		
		SetDefaultText();
	}
	
	IEnumerator InitAfter()
	{
		// Resumes on the next frame, after Init has returned and Start has registered the popup.
		yield return null;
		
		SetKnobColliderSize();
		
		SetOptionUI1();
		
		SetOptionUI2();
		
		SetButtonUI();
	}
	
	void SetDefaultText()
	{
		StartCoroutine(SetDefaultTextAfter());
	}
	
	IEnumerator SetDefaultTextAfter()
	{
		yield return null;
		
		for (int i = 0; i < m_arrLanguageBtn.Length; ++i)
		{
			string strTag = string.Format("#OptionLanguage{0}", i + 1);
			string strRes = Localization.Get(strTag);
			
			m_arrLanguageBtn[i].Text = strRes;
		}
		
		// Guests are offered login; any other account is offered logout.
		if (Hub2Manager.Instance.IsGuest)
		{
			m_btnHub.LocalizedText = "#HubLogin";
		}
		else
		{
			m_btnHub.LocalizedText = "#HubLogout";
		}
		
		// Not authenticated gives a login label. Authenticated with both friend and upload
		// permissions gives logout, and authenticated but missing either permission gives a
		// request-permission label.
		if (Hub2Manager.Instance.IsFacebookAuth)
		{
			if (Hub2Manager.Instance.IsFB_FriendPermission 
				&& Hub2Manager.Instance.IsFB_UploadPermission)
			{
				m_btnFacebook.LocalizedText = "#FacebookLogout";
			}
			else
			{
				m_btnFacebook.LocalizedText = "#FacebookReqPermission";
			}
		}
		else
		{
			m_btnFacebook.LocalizedText = "#FacebookLogin";
		}
		
		m_btnGameReset.LocalizedText = "#OptionGameReset";
		m_btnCredit.LocalizedText = "#OptionCredit";
		
		// Refits the hub button text to at most two lines.
		Localization.ResizeToCustomLineLocalizedText(m_btnHub.spriteText, m_btnHub.spriteText.Text, 2);
	}
	
	void SetKnobColliderSize()
	{
		for (int i = 0; i < m_arrSlider.Length; ++i)
		{
			// Widens each knob's hit area to 1.5 times its width while keeping its height.
			m_arrSlider[i].GetKnob().SetColliderSizeFactor(new Vector2(1.5f, 1f));
			m_arrSlider[i].UpdateCamera();
		}
	}
	
	void SetOptionUI1()
	{
		if (D.L) { Debug.Log("SetOptionUI1()"); }
		
		// The vertical layout is used when the device reports no vibration support or its model
		// name contains "ipad". It hides the vibration row and moves the sensor row.
		bool bUseSliderVertical = false;
		
		bool bUseDevice = SystemInfo.supportsVibration;
		string deviceName = SystemInfo.deviceModel.ToLower();
		bool bIPad = deviceName.Contains("ipad");
		
		if (!bUseDevice || bIPad)
		{
			bUseSliderVertical = true;
		}
		
		for (int i = 0; i < m_arrOptionBG.Length; ++i)
		{
			if (m_arrOptionBG[i] == null)
				continue;
			
			m_arrOptionBG[i].width = m_arrOptionBG[i].width * m_fRatio;
			m_arrOptionBG[i].UpdateCamera();
		}


		// The Change methods apply the stored states to the buttons and write them back to
		// OptionInfo. In a game they also update the sound object, and turning music on starts
		// ambient sound.
		if (OptionInfo.m_bBGM)
		{
			ChangeBGM_ON();
		}
		else
		{
			ChangeBGM_OFF();
		}
		
		if (OptionInfo.m_bSFX)
		{
			ChangeSFX_ON();
		}
		else
		{
			ChangeSFX_OFF();
		}
		
		if (D.L) { Debug.LogWarning("OptionInfo.bDeviceVib : " + OptionInfo.bDeviceVib); }
		if (OptionInfo.bDeviceVib)
		{
			ChangeVIB_ON();
		}
		else
		{
			ChangeVIB_OFF();
		}
		
		if (OptionInfo.bUseDeviceAccelation)
		{
			ChangeAccel_ON();
		}
		else
		{
			ChangeAccel_OFF();
		}
		
		// Stored volumes are percentages from 0 to 100; for example 40 becomes a slider value of
		// 0.4.
		m_arrSlider[0].Value = (float)(OptionInfo.nVolumeBGM) * 0.01f;
		m_arrSlider[1].Value = (float)(OptionInfo.nVolumeSFX) * 0.01f;
		
		// Registered after the first value assignment; SetOptionUIAfter1 assigns the same values
		// again one frame later.
		m_arrSlider[0].AddValueChangedDelegate(ValueChangedDelegateSliderBGM);
		m_arrSlider[1].AddValueChangedDelegate(ValueChangedDelegateSliderSFX);
		
		
		// The invisible collider buttons let a tap anywhere along a track jump the knob; see
		// DelegateBGMCollider.
		m_arrSliderCollider[0].AddInputDelegate(DelegateBGMCollider);
		m_arrSliderCollider[1].AddInputDelegate(DelegateSFXCollider);
		
		
		StartCoroutine(SetOptionUIAfter1());
		
		if (bUseSliderVertical )
		{
			
			m_objVibOffBtn.SetActive(false);
			m_objVibOnBtn.SetActive(false);
			m_textVibration.Hide(true);
			
			Vector3 posBGMSlider = m_arrSlider[0].transform.localPosition;
			Vector3 posSFXSlider = m_arrSlider[1].transform.localPosition;
			
			// Example: a music slider at y 10 and an effect slider at y -20 give fSub 15, so the
			// sensor row goes to y -50, one slider spacing below the effect slider.
			float fSub = (posBGMSlider.y - posSFXSlider.y) * 0.5f;
			
			m_arrSlider[0].transform.localPosition = posBGMSlider;
			m_arrSlider[1].transform.localPosition = posSFXSlider;

			Vector3 tempPos = posSFXSlider;
			tempPos.y = posSFXSlider.y - fSub * 2f;
			
			m_tmDeviceRotation.localPosition = tempPos;
		}
		else //가로폭에 따라 위치변경
		{
			Vector3 tempPos = m_tmDeviceRotation.localPosition;
	
			// Places the sensor row 55% of the effect slider's width to the right of that slider's
			// x position.
			tempPos.x = m_arrSlider[1].transform.localPosition.x + (m_arrSlider[1].width * 0.55f);
			
			m_tmDeviceRotation.localPosition = tempPos;
		}
		
		
	}
	
	IEnumerator SetOptionUIAfter1()
	{
		yield return null;
		
		m_arrSlider[0].Value = (float)(OptionInfo.nVolumeBGM) * 0.01f;
		m_arrSlider[1].Value = (float)(OptionInfo.nVolumeSFX) * 0.01f;
	}
	
	private void ValueChangedDelegateSliderBGM(IUIObject obj)
	{
		// Truncates to an integer percent. If the drag reaches 0 while the stored volume is above
		// 3, say 40, the knob snaps back to 0.4 and 40 is kept. A stored volume of 3 or less is
		// allowed to become 0.
		int nVolume = (int)(m_arrSlider[0].Value * 100f);
		if( nVolume == 0f )
		{
			if( OptionInfo.nVolumeBGM > 3 )
			{
				nVolume = OptionInfo.nVolumeBGM;
				m_arrSlider[0].Value = ((float)nVolume)*0.01f;
			}
			else
			{
				nVolume=0;
				m_arrSlider[0].Value = 0;
			}
		}
		
		ChangeVolumeBGM(nVolume);
	}
	
	private void ValueChangedDelegateSliderSFX(IUIObject obj)
	{
		int nVolume = (int)(m_arrSlider[1].Value * 100f);
		ChangeVolumeSFX(nVolume);
		// Volume is applied on every change, but the preview sound plays only if 0.2 seconds have
		// passed since the last one.
		if( Time.realtimeSinceStartup - m_bLastPlayTime > 0.2f )
		{
			m_bLastPlayTime = Time.realtimeSinceStartup;
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		}
	}
	
	private void DelegateBGMCollider(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
			if (D.L) { Debug.Log("DelegateBGMCollider"); }
			
			// The track spans screen x 321 to 537 at ratio 1, scaled by m_fRatio. Example: a press
			// at x 429 gives (429-321)/216 = 0.5, which is volume 50.
			float fStartX = 321f * m_fRatio;
			float fEndX = 537 * m_fRatio;
			
			float fLengthX = fEndX - fStartX;
			
			float fCurVal =  ((float)ptr.origPos.x - fStartX ) / fLengthX;
			
			// Snaps the ends: a press at x 350 gives about 0.13 and becomes 0, and a press at x
			// 520 gives about 0.92 and becomes 1.
			if (fCurVal < 0.2f)
				fCurVal = 0f;
			if (fCurVal > 0.85f)
				fCurVal = 1f;
			
			m_arrSlider[0].Value = fCurVal;
			int nVolume = (int)(fCurVal * 100f);
			
			if (D.L) { Debug.Log("BGM vol : " + nVolume); }
			
			ChangeVolumeBGM(nVolume);
		}
	}
	
	private void DelegateSFXCollider(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			if (D.L) { Debug.Log("DelegateSFXCollider"); }
			
			float fStartX = 321f * m_fRatio;
			float fEndX = 537 * m_fRatio;
			
			float fLengthX = fEndX - fStartX;
			
			// Same track range and snapping as the music collider, applied to the effect slider.
			float fCurVal =  ((float)ptr.origPos.x - fStartX ) / fLengthX;
			
			if (fCurVal < 0.2f)
				fCurVal = 0f;
			if (fCurVal > 0.85f)
				fCurVal = 1f;
			
			m_arrSlider[1].Value = fCurVal;
			int nVolume = (int)(fCurVal * 100f);
			
			if (D.L) { Debug.Log("SFX vol : " + nVolume); }
			
			ChangeVolumeSFX(nVolume);
		}
		
	}
	
	void SetOptionUI2()
	{
		
	}
	
	void SetButtonUI()
	{
		// On Samsung builds only the first two language buttons stay active, and they are centred
		// side by side at x -11.7 and 11.7.
		if (PluginCommonSetting.IsSamsung)
		{
			for (int i = 2; i < m_arrLanguageBtn.Length; ++i)
			{
				m_arrLanguageBtn[i].gameObject.SetActive(false);
			}
	
			Vector3 tempPos = m_arrLanguageBtn[0].transform.localPosition;
			tempPos.x = -11.7f;
			tempPos.y = -25f;
			m_arrLanguageBtn[0].transform.localPosition = tempPos;
			
			tempPos = m_arrLanguageBtn[1].transform.localPosition;
			tempPos.x = 11.7f;
			tempPos.y = -25f;
			m_arrLanguageBtn[1].transform.localPosition = tempPos;
			
		}
	}
	
	void ChangeVolumeBGM(int nVolume)
	{
		// Writes to OptionInfo first, then lets the running game's sound object re-read the
		// volume.
		OptionInfo.ChangeVolumeBGM(nVolume);
		
		if (UnityScene.IsInGame) {
			m_InGameProc.m_SoundObject.ChangeVolumeBGM();
		}
	}
	
	void ChangeVolumeSFX(int nVolume)
	{
		OptionInfo.ChangeVolumeSFX(nVolume);
		if (UnityScene.IsInGame) {
			m_InGameProc.m_SoundObject.ChangeVolumeSFX();
		}
	}
	
	
	void Update () {
	}
	
	
	
	void UpdateUI()
	{
		// Converts the stored percentages back to the 0–1 slider range; index 2 gets 1 when
		// vibration is on and 0 otherwise.
		m_arrSlider[0].Value = (float)(OptionInfo.nVolumeBGM) * 0.01f;
		m_arrSlider[1].Value = (float)(OptionInfo.nVolumeSFX) * 0.01f;
		m_arrSlider[2].Value = (OptionInfo.bDeviceVib ? (1.0f):(0.0f));
	}
	
	void UpdateLocalization()
	{
		// Sets every label from the current locale. It runs after a language change and after
		// Facebook permission or connection results.
		m_textSceneTitle.LocalizedText = "#MainTitle_Option";
		m_textSettingLanguage.LocalizedText = "#OptionLanguageSetting";
		m_textBGSound.LocalizedText 	= "#OptionBackgroundSound";
		m_textEffectSound.LocalizedText = "#OptionEffectSound";
		
		m_textVibration.LocalizedText = "#OptionVibration";
		m_textAccelation.LocalizedText = "#OptionGameSensor";
		m_textPush.LocalizedText = "#OptionPush";
		
		m_btnGameReset.LocalizedText = "#OptionGameReset";
		m_btnCredit.LocalizedText = "#OptionCredit";
		
		Localization.ResizeToSinglelineLocalizeText(m_textVibration, m_textVibration.Text);
		Localization.ResizeToSinglelineLocalizeText(m_textAccelation, m_textAccelation.Text);
		
		
		//약관은 줄 간격(독일어인 경우 2줄로 되어 줄 간격 조절)
		if (OptionInfo.eLanguage != LANGUAGE_OPTION.KOREA)
		{
			// Languages other than Korean get tighter line spacing for the terms label, because it
			// can wrap to two lines.
			m_textTerms.lineSpacing = 0.8f;
		}
		else
		{
			m_textTerms.lineSpacing = 1f;
		}
		
		//독일어인 경우 약관 폰트 크기 줄임
		if (OptionInfo.eLanguage == LANGUAGE_OPTION.GERMANY)
		{
			m_textTerms.characterSize = 5.2f;
		}
		else
		{
			m_textTerms.characterSize = 5.5f;
		}
		
		
		m_textTutorial.LocalizedText = "#OptionTutorial";
		m_textTerms.LocalizedText = "#OptionTerms";

		string strCopyright = Localization.Get("#Copyright");
		m_textVersion.Text = "V1.0.6 " + strCopyright;

		m_textSceneTitle.UpdateCamera();
		
		// Same hub and Facebook label rules as SetDefaultTextAfter, applied immediately instead of
		// one frame later.
		if (Hub2Manager.Instance.IsGuest)
		{
			m_btnHub.LocalizedText = "#HubLogin";
		}
		else
		{
			m_btnHub.LocalizedText = "#HubLogout";
		}
		
		if (Hub2Manager.Instance.IsFacebookAuth)
		{
			if (Hub2Manager.Instance.IsFB_FriendPermission 
				&& Hub2Manager.Instance.IsFB_UploadPermission)
			{
				m_btnFacebook.LocalizedText = "#FacebookLogout";
			}
			else
			{
				m_btnFacebook.LocalizedText = "#FacebookReqPermission";
			}
		}
		else
		{
			m_btnFacebook.LocalizedText = "#FacebookLogin";
		}
		
		//옵션 아이콘 위치 조절
		Vector3 vTemp = m_tmOptionIcon.localPosition;
		Vector3 vLocalCoord = m_textSceneTitle.transform.localPosition;
		float gab = 1.5f;
		
		// Places the option icon just left of the centred title. Example: title x 0 and width 40
		// give icon x 0 - 20 - 1.5 = -21.5.
		vTemp.x = vLocalCoord.x - (m_textSceneTitle.TotalWidth * 0.5f) - gab;
		m_tmOptionIcon.localPosition = vTemp;
		
		// For languages other than Korean, these four labels are refitted to at most two lines.
		if( OptionInfo.eLanguage != LANGUAGE_OPTION.KOREA )
		{
			Localization.ResizeToCustomLineLocalizedText(m_btnGameReset.spriteText, m_btnGameReset.spriteText.Text, 2);
			Localization.ResizeToCustomLineLocalizedText(m_btnHub.spriteText, m_btnHub.spriteText.Text, 2);
			Localization.ResizeToCustomLineLocalizedText(m_textTutorial, m_textTutorial.Text, 2);
			Localization.ResizeToCustomLineLocalizedText(m_textTerms, m_textTerms.Text, 2);
		}
		
	}
	
	void ShowPopup(string msg)
	{
		// A one-message popup whose command handler only hides it.
		PopupCamera popup = PopupCamera.Instantiate();
		
		popup.m_textContents.LocalizedText = msg;
		
		popup.m_delegateHide = delegate(PopupCamera temp)
		{
			return;
		};
		
		popup.m_delegateCommand = delegate(PopupCamera popup2, bool yes)
		{
			popup2.Hide();
			return;
		};
		
		popup.Show();
	}
	
	void ChangeLanguage(LANGUAGE_OPTION eLanguage)
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// The previous index must be read before OptionInfo.ChangeLanguage overwrites the stored
		// language, or the old button would keep its On animation.
		int before = (int)(OptionInfo.eLanguage);
		int after = (int)(eLanguage);
		
		m_arrLanguageOnOff[before].PlayAnim("Off");
		m_arrLanguageOnOff[after].PlayAnim("On");
		
		// The locale is switched before UpdateLocalization, so the label keys resolve in the new
		// language.
		Localization.SetLocale(eLanguage);
		OptionInfo.ChangeLanguage(eLanguage);
		
		UpdateLocalization();
	}
	
	void ChangeBGM_ON()
	{
		if (D.L) { Debug.Log("ChangeBGM_ON"); }
		
		m_objBGMOnBtn.SetActive(false);
		m_objBGMOffBtn.SetActive(true);
		
		OptionInfo.ChangeVolumeBGMState(true);
		
		if (UnityScene.IsInGame) {
			// Turning music on in a game also restarts ambient sound before the sound object
			// re-reads the state.
			m_InGameProc.PlayAmbientSound();
			m_InGameProc.m_SoundObject.ChangeBGMState();
		}
	}
	
	void ChangeBGM_OFF()
	{
		if (D.L) { Debug.Log("ChangeBGM_OFF"); }
		
		m_objBGMOnBtn.SetActive(true);
		m_objBGMOffBtn.SetActive(false);
		
		OptionInfo.ChangeVolumeBGMState(false);
		
		if (UnityScene.IsInGame) {
			m_InGameProc.m_SoundObject.ChangeBGMState();
		}
	}
	
	void ChangeSFX_OFF()
	{
		if (D.L) { Debug.Log("ChangeSFX_OFF"); }
		
		m_objSFXOnBtn.SetActive(true);
		m_objSFXOffBtn.SetActive(false);
		
		OptionInfo.ChangeVolumeSFXState(false);
		
		if (UnityScene.IsInGame) {
			m_InGameProc.m_SoundObject.ChangeSFXState();
		}
	}
	
	void ChangeSFX_ON()
	{
		if (D.L) { Debug.Log("ChangeSFX_ON"); }
		
		m_objSFXOnBtn.SetActive(false);
		m_objSFXOffBtn.SetActive(true);
		
		OptionInfo.ChangeVolumeSFXState(true);
		
		if (UnityScene.IsInGame) {
			m_InGameProc.m_SoundObject.ChangeSFXState();
		}
	}
	
	void ChangeVIB_OFF()
	{
		if (D.L) { Debug.Log("ChangeVIB_OFF"); }
		m_objVibOnBtn.SetActive(true);
		m_objVibOffBtn.SetActive(false);
		
		// Vibration and the motion sensor are stored only in OptionInfo; nothing is forwarded to
		// the running game.
		OptionInfo.ChangeDeviceVib(false);
	}
	
	void ChangeVIB_ON()
	{
		if (D.L) { Debug.Log("ChangeVIB_ON"); }
		m_objVibOnBtn.SetActive(false);
		m_objVibOffBtn.SetActive(true);
		
		OptionInfo.ChangeDeviceVib(true);
	}
	
	void ChangePush_OFF()
	{
		if (D.L) { Debug.Log("ChangePUSH_OFF"); }
		m_objPushOnBtn.SetActive(true);
		m_objPushOffBtn.SetActive(false);
		
		// Push is stored only in OptionInfo.
		OptionInfo.ChangeDevicePush(false);
		
	}
	
	void ChangePush_ON()
	{
		if (D.L) { Debug.Log("ChangePUSH_ON"); }
		m_objPushOnBtn.SetActive(false);
		m_objPushOffBtn.SetActive(true);
		
		OptionInfo.ChangeDevicePush(true);
	}
	
	void ChangeAccel_ON()
	{
		if (D.L) { Debug.Log("ChangeAccel_ON"); }
		m_objAccelOnBtn.SetActive(false);
		m_objAccelOffBtn.SetActive(true);
		
		OptionInfo.ChangeDeviceAccel( true );
	}
	
	void ChangeAccel_OFF()
	{
		if (D.L) { Debug.Log("ChangeAccel_OFF"); }
		m_objAccelOnBtn.SetActive(true);
		m_objAccelOffBtn.SetActive(false);
		
		OptionInfo.ChangeDeviceAccel( false );
	}

	
	void OnTutorial()
	{
		if (D.L) { Debug.Log("OnTutorial"); }
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// Sets the tutorial state to the casting summary step before the NPC dialog opens in
		// tutorial mode.
		UserInfo.eCurrInGameTutorial = UserInfo.InGameTutorialV2.InGameCasting;
		UserInfo.eCurrInGameCastingTut = UserInfo.InGameCastingTutorial.Summary;
		PopupNpcDialogCamera.Instantiate().ShowTutorialDialog(NPC_DIALOG_MODE.InGameTutorial);
		
	}
	
	void OnTerms()
	{
		if (D.L) { Debug.Log("OnTerms"); }
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		PluginManager.Instance.ShowTerms();
	}
	
	void OnReset()
	{
		if (D.L) { Debug.Log("OnReset"); }
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// Restores full music and effect volume, vibration on and the sensor off, then moves the
		// sliders to match.
		OptionInfo.ChangeVolumeBGM(100);
		OptionInfo.ChangeVolumeSFX(100);
		OptionInfo.ChangeDeviceVib(true);
		OptionInfo.ChangeDeviceAccel(false);
		
		UpdateUI();
	}
	
	void OnCredit()
	{
		if (D.L) { Debug.Log("OnReset"); }
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		
		// In a game, going to credits needs confirmation through the exit popup; otherwise the
		// loading screen is brought in and the scene changes after a short wait.
		if(UnityScene.IsInGame)
		{
			OnShowExitPopup("CreditScene");
		}
		else
		{
			StartCoroutine(OnCreditAfter());
		}
	}
	
	void OnShowExitPopup(string gotoSceneName)
	{
		PopupCamera popup = PopupCamera.Instantiate();
		
		// The lambdas capture the local popup, so they hide this instance whichever popup argument
		// they receive.
		popup.m_delegateHide = (PopupCamera a) => {
			popup.Hide();
			return;
		};
		
		popup.m_delegateCommand = (PopupCamera p, bool yes) => {
			if (yes)
			{
				// On confirmation it records the current map as the last one left and sets
				// Time.timeScale back to 1 before loading the target scene and music.
				MapInfo.m_strLastLeaveMapID = MapInfo.currentMap.m_strID;
				
				Time.timeScale = 1f;
				
				UnityScene.Go(gotoSceneName);
				SoundManager.Instance.PlayBGM();
			}
			else
			{
				popup.Hide();
			}
			
			return;
		};
		
		popup.m_textTitle.LocalizedText = "#IngameWarning";
		popup.m_textContents.LocalizedText = "#IngameOut";
		popup.m_buttonYes.LocalizedText = "#IngameOutTitle";
		
		popup.ShowForce();
	}
	
	IEnumerator OnCreditAfter()
	{
		LoadingCamera.BringIn(true);
		yield return null;
		// After one frame for the loading screen, it polls the timer every frame until its 0.5
		// seconds have run out.
		TimeHolder timer = new TimeHolder(0.5f);
		
		do
		{
			timer.Update();
			yield return null;
		}while(timer.IsLive);
		
		UnityScene.GoCredit();
	}
	
	void OnGameCenter()
	{
		OnAchievement();
	}
	
	void OnSensorOptionHelp()
	{
		// The two tooltip keys are joined with a newline, and the tooltip is anchored to this
		// popup's transform at its middle-right.
		string strMsg = Localization.Get("#OptionAccelSensor_1") + "\n" + Localization.Get("#OptionAccelSensor_2");
		
		GParticleCamera.ShowToolTip(strMsg, this.transform, TextAnchor.MiddleRight);
	}
	
	void OnBack()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if (D.L) { Debug.Log("OnBack"); }
		// Saved before Hide. In a game, hiding is the whole action and the current scene keeps
		// running.
		OptionInfo.SaveOptionData();
		
		Hide();
		
		if (UnityScene.IsInGame) {
			return;
		}
		
		// A valid map id reloads the game on that map, "WorldMapScene" goes to the world map, and
		// anything else, including an id that is not a map, goes to the main scene.
		if (GameData.IsMap(MapInfo.m_strLastLeaveMapID))
		{
			LoadingCamera.BringIn(true);
			MapInfo.m_strMapID = MapInfo.m_strLastLeaveMapID;
			UnityScene.GoGame();
		}
		else if ("WorldMapScene" == MapInfo.m_strLastLeaveMapID)
		{
			PluginManager.Instance.ShowLoading();
			UnityScene.GoWorld();
		}
		else
		{
			PluginManager.Instance.ShowLoading();
			UnityScene.GoMain();
		}
	}
	
	void ShowChangeLanguageFail()
	{
		PopupCamera.InstantiateSimple("#OptionLanguageSettingFail");
	}
	
	void OnEnglish()
	{
		// Each language handler refuses to change language inside a game scene and shows a failure
		// popup instead.
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.ENGLISH;
		
		ChangeLanguage(eLanguage);
	}
	
	void OnKorean()
	{
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.KOREA;
		
		ChangeLanguage(eLanguage);
	}
	
	void OnChinaHant()
	{
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.CHINA_HANT;
		
		ChangeLanguage(eLanguage);
	}
	
	void OnChinaHans()
	{
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.CHINA_HANS;
		
		ChangeLanguage(eLanguage);
	}
	
	void OnJapan()
	{
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.JAPAN;
		
		ChangeLanguage(eLanguage);
	}
	
	void OnSpain()
	{
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.SPAIN;
		
		ChangeLanguage(eLanguage);
	}
	
	void OnFrance()
	{
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.FRANCE;
		
		ChangeLanguage(eLanguage);
	}
	
	void OnGermany()
	{
		if (UnityScene.IsInGame) {
			ShowChangeLanguageFail();
			return;
		}
		
		LANGUAGE_OPTION eLanguage = LANGUAGE_OPTION.GERMANY;
		
		ChangeLanguage(eLanguage);
	}
	
	
	void OnHub()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// Guests get the hub login view; logged-in users are logged out.
		if (Hub2Manager.Instance.IsGuest)
		{
			PluginManager.Instance.ShowHubLoginView();
		}
		else
		{
			Hub2Manager.Instance.Request_Logout();
		}
	}
	
	void OnFacebook()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// Checks in order: inside a game it refuses; for a guest it asks for hub login first; if
		// not Facebook-authenticated or Facebook is not initialised it opens the connect dialog.
		// Fully permitted users get the same dialog, and anything else requests the missing
		// permissions.
		if (UnityScene.IsInGame)
		{
			PopupCamera.InstantiateSimple("#FBConnectFail_InGameError");
		}
		else if (Hub2Manager.Instance.IsGuest)
		{
			PluginManager.Instance.ShowHubLoginView();
		}
		else if (!Hub2Manager.Instance.IsFacebookAuth || !Hub2Manager.Instance.GetFBInitState())
		{
			Hub2Manager.Instance.ShowEditFacebookDialog(DelegateEditFacebookClose);
		}
		else if (Hub2Manager.Instance.IsFacebookAuth)
		{
			if (Hub2Manager.Instance.IsFB_FriendPermission 
				&& Hub2Manager.Instance.IsFB_UploadPermission)
			{
				Hub2Manager.Instance.ShowEditFacebookDialog(DelegateEditFacebookClose);
			}
			else
			{
				RequestFacebookPermission();
			}
		}
	}
	
	void RequestFacebookPermission()
	{
		// The callback checks both permission flags again; only when both are granted does it
		// report success and refresh the labels.
		Hub2Manager.Instance.CallRequestFBPermission(delegate()
		{
			if (Hub2Manager.Instance.IsFB_FriendPermission == false
				|| Hub2Manager.Instance.IsFB_UploadPermission == false)
			{
				PopupCamera.InstantiateSimple("#Fail");
			}
			else
			{
				PopupCamera.InstantiateSimple("#Success");
				
				UpdateLocalization();
			}
		});
	}
	
	void DelegateEditFacebookClose(bool isConnect)
	{
		if (isConnect)
		{
			// After connecting, it fetches Facebook auth and either asks for missing permissions
			// or refreshes the labels.
			Hub2Manager.Instance.GetFacebookAuth(delegate()
			{
				if (Hub2Manager.Instance.IsFB_FriendPermission == false
					|| Hub2Manager.Instance.IsFB_UploadPermission == false)
				{
					RequestFacebookPermission();
				}
				else
				{
					UpdateLocalization();
				}
			}, delegate()
			{
				return;
			});
		}
		else
		{
			// On cancel it releases every input lock and hides every loading indicator still
			// counted. It then clears both permission flags, so the Facebook label falls back to
			// its request or login state.
			int iInputLockCount = UIManager.GetLockInputCount();
			for (int i = 0; i < iInputLockCount; ++i)
			{
				UIManager.SafeUnlockInput();
			}
			
			while(PluginManager.Instance.GetLoadingCount() > 0)
			{
				PluginManager.Instance.HideLoading();
			}
			
			Hub2Manager.Instance.IsFB_FriendPermission = false;
			Hub2Manager.Instance.IsFB_UploadPermission = false;
			UpdateLocalization();
		}
	}
	
	void OnGameReset()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L) { Debug.LogWarning("OnGameReset"); }
		PopupCamera popup = PopupCamera.Instantiate();
		
		popup.m_delegateHide = delegate(PopupCamera temp)
		{
			return;
		};
		
		popup.m_delegateCommand = delegate(PopupCamera popup2, bool yes)
		{
			// The confirm popup hides first, and a "no" answer stops there.
			popup.Hide();
			
			if (yes == false)
				return;
			
			FishingReqGameReset req = new FishingReqGameReset();
			
			PhpManager.Instance.SendRequest(req, delegate(FishingResGameReset res)
			{
				// If the server response carries an error, an error popup is shown and local data
				// is left untouched. On success the user data is reset and the first scene loads.
				if (PopupCamera.InstantiateErrorMsg(res) == true)
					return;
				
				UserInfo.Instance.GameReset();
				UnityScene.GoFirst();
			});
		};
		
		popup.m_textContents.LocalizedText = "#PopupGameReset";
		popup.m_buttonYes.LocalizedText = "#ButtonYes";
		
		popup.Show();
	}
	
	private static void Instantiate()
	{
		// Loads the popup prefab, instantiates it and runs Init on its component; Start then
		// registers it on a later frame.
		UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupOptionCamera");
		if (null == obj && D.L) Debug.LogError("Resources.Load(PopupOptionCamera) fail");
		GameObject goPopup = Instantiate(obj) as GameObject;
		PopupOptionCamera optionPopup = goPopup.GetComponent<PopupOptionCamera>();
		if (null == optionPopup)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupOptionCamera) -> GetComponent<PopupOptionCamera>() fail");
			Destroy(goPopup);
		}

		obj = Resources.Load("UI/NPC_DialogPanel/NPC_DialogUI");
		if (null == obj && D.L) Debug.LogError("Resources.Load(PopupOptionCamera) fail");
		optionPopup.Init();
		
	}
	
	public static void InstantiateAndShow(bool bPopup)
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
		Instantiate();
	}

	void Hide()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		// Removes the popup from the camera stack before its camera object is destroyed.
		PopupCameraManager.Pop(this);
		
		// Inside a game the camera object is destroyed at once; elsewhere it is destroyed after
		// 0.3 seconds.
		if( UnityScene.IsInGame )
			DestroyImmediate(GetCamera().gameObject);
		else
			Destroy(GetCamera().gameObject, 0.3f);
		
		if (m_delHide != null) m_delHide();
	}
	
	//업적창 불러오기
	void OnAchievement()
	{
		if (D.L) { Debug.Log("OnAchievement"); }

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		// Records this object's name before popping it from the stack and switching to the
		// achievement scene; the camera object is not destroyed here.
		AchievementInfo.SetOldCamera(this.gameObject.name);
		
		if (D.L) { Debug.Log(AchievementInfo.GetOldCameraName());}
		
		PopupCameraManager.Pop(this);
		
		UnityScene.GoAchievement();
	}
}
