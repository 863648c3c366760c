/*
 * Shows a daily bonus calendar over a dimmed backdrop. Instantiate loads the prefab and runs Init,
 * which creates the fade animation, resizes the listed sprites, captures the last login result and
 * fills the month colour table. Show colours the month labels from today's date; a coroutine then
 * waits a frame before fading in the backdrop, registering with PopupCameraManager and bringing in
 * the panel. Hide waits a frame, dismisses the panel, fades out, calls m_delegateHide, schedules
 * destruction and pops itself from the manager. OnYes and OnNo only report the choice through
 * m_delegateCommand and do not close the popup themselves.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;


public class PopupDailyBonusCamera : MonoBehaviour, IPopupCamera
{
    // event
	public delegate void DelegateHide(PopupDailyBonusCamera popup);
	public delegate void DelegateCommand(PopupDailyBonusCamera popup, bool yes);
	/// <summary>
	/// HideAfter invokes this directly, after the panel is dismissed and before destruction; _Show
	/// only logs an error when it is missing.
	/// </summary>
	public DelegateHide      m_delegateHide  ;   // Hide 실행 후 실행
	/// <summary>
	/// Receives true from OnYes and false from OnNo.
	/// </summary>
	public DelegateCommand   m_delegateCommand;

	public Camera m_cameraPopup ;
	public UIPanel m_panel;
	public SpriteRoot m_imgBlack ;
	
	/// <summary>
	/// Init runs SetResize3x3 on each non-null entry and skips null slots.
	/// </summary>
	public SpriteRoot[]			m_arrResizeUI ;
	// parent
	public Transform[]			m_arrTmBonusParent ;

	public UIPanel[]			m_arrStampPanel ;

	public SpriteText[]			m_arrMonthText ;
	public SpriteText[]			m_arrQuantityText ;
	public SpriteText			m_bonusPeriodText;

	// text
	public SpriteText			m_textOK ;
	
	Material					m_matQuantityText = null ;
	/// <summary>
	/// Copied from UserInfo.LastLoginRes in Init; SetBonusItem and ShowAfter only warn when it is
	/// null.
	/// </summary>
	FishingResLogin				m_res ;

    /// <summary>
    /// Index of the next stamp panel PlayAniTest brings in; it returns to 0 after the last panel.
    /// </summary>
    int                         m_iAniIdx = 0;

    /// <summary>
    /// Filled with five colours by SetMonthColor and read through m_arrColorIdx.
    /// </summary>
    List<Color> m_colorList = null;

    /// <summary>
    /// One entry per month, each an index 0..4 into m_colorList. Example: May is month 5, so entry
    /// 4 holds 1 and the second colour is used.
    /// </summary>
    int[] m_arrColorIdx = new int[]{ 0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4  };

    /// <summary>
    /// Starts as an animation with an empty callback so Update has an object to call before Init
    /// replaces it with the 0.2-second backdrop fade.
    /// </summary>
    TimeAnimation m_aniBlack = new TimeAnimation(1, delegate(float a, TimeAnimation.Ani b) { });

	///////////////////////////////////////////// 
    // callback
    ///////////////////////////////////////////// 
	// TimeAnimation delegate
	void DelegateAniBlack( float v, TimeAnimation.Ani ani ){
		// Alpha runs from 0 to 0.5 as v goes from 0 to 1, so the backdrop is at most half opaque.
		m_imgBlack.Color = new Color( 1,1,1, v * 0.5f );		
		if( TimeAnimation.Ani.BeginShow == ani ){
			// On BeginShow the backdrop is stretched to 1.1 times full size and activated before
			// it becomes visible; EndHide deactivates it once the fade is over.
			UnityUtil.SetFullSizeMore( m_imgBlack, 1.1f ) ;
			m_imgBlack.gameObject.SetActive(true) ;
		}else if( TimeAnimation.Ani.EndHide == ani ){
			m_imgBlack.gameObject.SetActive(false) ;
		}
	}
	
	///////////////////////////////////////////// 
    // interface
    //////////////////////////////////////////// 
    public Camera GetCamera()
	{
		return m_cameraPopup ;
	}

	public void OnEscape()
	{
		if(D.L)
			Debug.Log("OnEscape") ;
        Hide();
	}
    
    //////////////////////////////////////////// 
    // game
    //////////////////////////////////////////// 
    // awake
	void Awake(){
		UnityUtil.CheckRenderCamera( this, m_cameraPopup ) ;
	}
	// init
	void Init(){
		UnityUtil.SetButtonScript(this) ;

		m_aniBlack = new TimeAnimation( 0.2f, new TimeAnimation.DelegateAni( DelegateAniBlack ) ) ;
		m_aniBlack.HideJust() ;
		
		for( int i=0 ; i<m_arrResizeUI.Length ; ++i ){
			if( m_arrResizeUI[i] != null )
				UnityUtil.SetResize3x3( m_arrResizeUI[i] ) ;
		}
		
		m_res = UserInfo.LastLoginRes;

        // Must run before SetLocalization, which indexes m_colorList.
        SetMonthColor();
	}

    void SetMonthColor()
    {
        // The list is created lazily and five colours are appended per call; a second call would
        // append five more, but lookups only reach index 4.
        if (m_colorList == null)
            m_colorList = new List<Color>();

        Color col = new Color(0.2862f, 0.3333f, 0.6941f);
        m_colorList.Add(col);

        col = new Color(0.1568f, 0.5607f, 0.0823f);
        m_colorList.Add(col);

        col = new Color(0.1108f, 0.5019f, 0.6980f);
        m_colorList.Add(col);

        col = new Color(0.6980f, 0.2980f, 0.1882f);
        m_colorList.Add(col);

        col = new Color(0.7058f, 0.2583f, 0.2583f);
        m_colorList.Add(col);
    }
	
	void Update()
	{
		// Drives the backdrop fade each frame; the fade advances only while Update runs.
		m_aniBlack.Update() ;
	}
    
    //////////////////////////////////////////// 
    // command
    //////////////////////////////////////////// 
	void OnYes(){
		if(D.L) UnityEngine.Debug.Log("OnYes") ;
              m_delegateCommand.Invoke(this, true);
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
	}
	
	void OnNo(){
			  m_delegateCommand.Invoke( this, false ) ;
              SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
	}
	
	void ShowItemDetail( string strId )
	{
		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate() ;
		popup.Show( strId ) ;
	}

	/// <summary>
	/// Case-insensitive comparison; true for that single id only.
	/// </summary>
	bool CheckKeyID( string id )
	{
		if( String.Compare( id, "Ie_0003_01", true) == 0 ) 
		{
			return true ;
		}

        return false;
	}

	/// <summary>
	/// Case-insensitive; true when the id matches either of the two ids.
	/// </summary>
	bool CheckMoneyID( string id )
	{
		if( String.Compare("Ie_9998_01",id,true) == 0 || String.Compare("Ie_9999_01",id,true) == 0 )
		{
			return true ;
		}
		
		return false ;
	}

	void SetBonusItem()
	{
		if(m_res == null)
		{
			if(D.L) Debug.LogWarning("m_res is null") ;
			return ;
		}
	}
	
	
	/// <summary>
	/// For each bonus parent, loads an icon from Item/ShopV4Icon/ using the id at slot index mod 4.
	/// Slot 5 gives 5 % 4 = 1, the second id. Then every stamp panel is moved to layer 13.
	/// </summary>
	void Test(){
		string baseIconPath = "Item/ShopV4Icon/" ;
		string iconPath ;
		UnityEngine.Object loadedObj ;
		
		string[] kindList = new string[]
		{
			"Ie_9998_01",
			"Ie_9999_01",
			"Li_0002_01",
			"Ba_0013_01"
		};
		for( int i=0 ; i<m_arrTmBonusParent.Length ; ++i )
		{
			int kindIdx = i%4;
			iconPath = baseIconPath + kindList[i%4];

			loadedObj = Resources.Load( iconPath ) as UnityEngine.Object  ;
			if( loadedObj == null && D.L )
				Debug.LogError("Load item error! Item path : " + iconPath ) ;
			
			GameObject obj = Instantiate( loadedObj ) as GameObject ;
			Transform objTmBonus = obj.transform ;
			
			objTmBonus.parent = m_arrTmBonusParent[i] ;
			// Sits each icon slightly forward of its parent on the local z axis.
			objTmBonus.localPosition = new Vector3( 0,0, -0.1f ) ;
			
			// The first two kinds are drawn at 0.6 scale and the other two at 0.85.
			if( kindIdx == 0 || kindIdx == 1  )
				objTmBonus.localScale =new Vector3( 0.6f, 0.6f, 1 ) ;
			else
				objTmBonus.localScale =new Vector3( 0.85f, 0.85f, 1 ) ;
		}

        for (int i = 0; i < m_arrStampPanel.Length; ++i)
        {
            UnityUtil.SetLayerRecursively(m_arrStampPanel[i], 13);
        }

	}

    /// <summary>
    /// Brings in the stamp panel at idx, then waits 0.3 seconds and starts a new coroutine for
    /// m_iAniIdx after incrementing it. With three panels, 0, 1 and 2 appear 0.3 seconds apart.
    /// Because the next index comes from the shared field and not from idx, a run should start with
    /// idx equal to m_iAniIdx.
    /// </summary>
    IEnumerator PlayAniTest(int idx)
    {
        yield return null;
        
        UnityUtil.SetLayerRecursively(m_arrStampPanel[idx], 13);

        m_arrStampPanel[idx].BringIn();
        SoundManager.Instance.PlayUISound(UI_SOUND.RecordStamp);

        // After the last panel the chain stops and the index resets, so a later call starts again
        // from panel 0.
        if (m_iAniIdx < m_arrStampPanel.Length-1)
        {
            m_iAniIdx++;

            yield return new WaitForSeconds(0.3f);

            StartCoroutine(PlayAniTest(m_iAniIdx));
        }
        else
        {
            m_iAniIdx = 0;
        }

        yield break;
    }
	
	
	/// <summary>
	/// Every month label gets the same text and colour, both taken from today's month.
	/// </summary>
	void SetLocalization()
	{
		Localization.SetSpriteText( m_textOK, "#QuestDone_OK" ) ;
		
		DateTime time = System.DateTime.Today ;

        Color showColor;
        int colorIdx = 0;

        for (int i = 0; i < m_arrMonthText.Length; ++i)
        {
            Localization.SetSpriteText(m_arrMonthText[i], "" + time.Month);

            // DateTime.Month is 1..12, so subtracting 1 maps it onto the twelve-entry table.
            colorIdx = m_arrColorIdx[time.Month - 1];
            showColor = m_colorList[colorIdx];
            m_arrMonthText[i].SetColor(showColor);
        }
	}
	
    public void Show()
	{
		_Show( true ) ;
	}
	
	public void Hide()
	{
        
		_Show( false ) ;
	}
	
	void _Show( bool show )
	{
		if( m_delegateHide == null && D.L )
			Debug.LogError("link is null") ;
		if( m_delegateCommand == null && D.L )
			Debug.LogError("link is null") ;

		if( show )
		{
			SetLocalization() ;
			SetBonusItem() ;
			// Showing is deferred to a coroutine so the animation and manager push happen a frame
			// after the labels are set.
			StartCoroutine( ShowAfter() ) ;
		}else{
			StartCoroutine( HideAfter() ) ;
		}
    }

	IEnumerator ShowAfter()
	{
		yield return null ;

		m_aniBlack.Show( true ) ;
		// Registers the popup with PopupCameraManager; HideAfter's Pop undoes this.
		PopupCameraManager.Push( this, GetType().ToString() ) ;
		m_panel.BringIn() ;
		yield return new WaitForSeconds(0.3f);
		if(m_res == null)
		{
			if(D.L) Debug.LogWarning("m_res is null") ;
		}
	}

	IEnumerator HideAfter()
	{
		yield return null ;

		// Hides the quantity labels before the panel is dismissed.
		for(int i = 0; i < m_arrQuantityText.Length; ++i)
		{
			m_arrQuantityText[i].Hide(true);
		}
		 
		m_panel.Dismiss() ;
		m_aniBlack.Show( false ) ;
		m_delegateHide( this );

		// The 0.5-second delay leaves time for the 0.2-second fade and the dismiss to play before
		// the object is removed.
		Destroy( gameObject, 0.5f ) ;
        PopupCameraManager.Pop(this);
	}

	/// <summary>
	/// Returns null when the prefab does not load, or when it lacks this component, in which case
	/// the copy is destroyed. Init runs only on success.
	/// </summary>
	public static PopupDailyBonusCamera Instantiate()
	{
		UnityEngine.Object obj = Resources.Load( "UI/PopupPanel/PopupDailyBonusCamera" ) ;
		if( null == obj )
		{
			if(D.L) Debug.LogError("Resources.Load(PopupDailyBonusCamera) fail") ;
			return null ;
		}
		
		GameObject objInstantiate = Instantiate( obj ) as GameObject ;
		PopupDailyBonusCamera popup = objInstantiate.GetComponent<PopupDailyBonusCamera>() ;
		if( null == popup )
		{
			if(D.L) Debug.LogError("Resources.Load(PopupDailyBonusCamera) -> GetComponent<PopupDailyBonusCamera>() fail") ;
			Destroy( objInstantiate ) ;
			return null ;
		}

		popup.Init() ;

		return popup ;
	}
}
