/*
 * Offers a daily quest reset and shows the reward item the player's current level earns. Start
 * wires the buttons, sizes the layout, creates the backdrop fade and calls SetReward. SetReward
 * looks up the item id and count for UserInfo.Data.m_iLevel, spawns the item icon under
 * m_tmRewardItem, writes the count and name, and tints the grade frame. Show activates the object
 * with its camera off; a frame later it turns the camera on, fades in, pushes itself onto
 * PopupCameraManager and brings in the panel. Hide pops, dismisses and fades out, then destroys
 * the object after half a second of real time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;


public class PopupDailyResetCamera : MonoBehaviour, IPopupCamera {

    public delegate void DelegateHide(PopupDailyResetCamera popup);
	public delegate void DelegateCommand(PopupDailyResetCamera popup, bool yes);

	public SpriteRoot m_imgBlack ;
	
	public UIPanel m_panel;

	public SpriteText m_textTitle;
    public SpriteText m_textReward_notchange;
	public SpriteText m_textContents;
	public SpriteText m_textLeftResetTime;
	public SpriteText m_textRewardItemName;

	public UIButton m_buttonYes;
    public UIButton m_btnClose;

	public SpriteRoot m_imgItemGrade;
    public SpriteText m_textRewardCount;
    public Transform m_tmRewardItem;

	/// <summary>
	/// Both delegates start as empty delegates, so OnYes can invoke m_delegateCommand even if the
	/// caller never assigns one.
	/// </summary>
	public DelegateHide      m_delegateHide = delegate(PopupDailyResetCamera popup) { };   // Hide 실행 후 실행
	public DelegateCommand   m_delegateCommand = delegate(PopupDailyResetCamera popup, bool yes) {};
	
	bool m_show = false;
	
	private DateTime m_dateReset = DateTime.Now;

	TimeAnimation m_aniBlack;

	float m_fTimeLast = 0;

	/// <summary>
	/// Icon instance spawned by SetReward and parented under m_tmRewardItem.
	/// </summary>
	GameObject m_objLoadItem;
	/// <summary>
	/// Set by SetReward; OnItemInfo passes both the id and the count to the detail popup.
	/// </summary>
	string m_strItemId = string.Empty;
    int m_iItemCount = 0;

    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);
        if (TimeAnimation.Ani.BeginShow == ani)
        {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (TimeAnimation.Ani.EndHide == ani)
        {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    public Camera GetCamera()
    {
        // Component.camera returns the Camera on this same GameObject, which is the camera Show
        // and ShowAfter toggle.
        return this.camera;
    }

    public void OnEscape()
    {
        if (D.L)
            Debug.Log("OnEscape");

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		Hide();
    }

	void Start()
	{
		m_btnClose.transitions = UnityUtil.DefaultButtonAnimation();

		UnityUtil.SetResize3x3(this);
		UnityUtil.SetButtonScript(this);

		UnityUtil.CheckRenderCamera( this, this.camera ) ;

		// The fade is created here and not at declaration. ShowAfter waits a frame before using
		// it, and by then Start has run.
		m_aniBlack = new TimeAnimation( 0.2f, new TimeAnimation.DelegateAni( DelegateAniBlack ) ) ;

		SetReward();
	}

    // 해당 player Lv의 보상 ItemId를 반환
    public string GetRewardItemId(int i_playerLv)
    {
        // Returns an empty string when the level has no reset data or its item id is null; both
        // cases log an error.
        string item_Id = string.Empty;

        DailyQuestResetData resetData = GameData.GetDailyQuestResetData(i_playerLv);

        if (resetData == null)
        {
            if (D.L)
                Debug.LogError("not found Reset reward Data");

            return item_Id;
        }

        if (resetData.m_strItemID != null)
        {
            item_Id = resetData.m_strItemID;
        }
        else
        {
            if (D.L)
                Debug.LogError("not found Reset reward str_rewardId");
        }

        return item_Id;
    }

    // 해당 player Lv의 보상 ItemCount 반환
    public int GetRewardItemCount(int i_playerLv)
    {
        // Returns 0 when the level has no reset data.
        int retCount = 0;

        DailyQuestResetData resetData = GameData.GetDailyQuestResetData(i_playerLv);

        if (resetData == null)
        {
            if (D.L)
                Debug.LogError("not found Reset reward Data");

            return retCount;
        }

        retCount = resetData.m_iCount;

        return retCount;
    }


	public void SetReward()
	{
		m_strItemId = GetRewardItemId(UserInfo.Data.m_iLevel);
		m_iItemCount = GetRewardItemCount(UserInfo.Data.m_iLevel);

		// An empty path only logs an error, and loading still goes ahead.
		string strItemPath = GameData.GetIconPath( m_strItemId ) ;
		if(strItemPath == string.Empty && D.L)
                    Debug.LogError("Not found item. " + m_strItemId);

		UnityEngine.Object objLoaded = Resources.Load( strItemPath ) ;
		if( objLoaded == null && D.L )
			Debug.LogError("Load fail. " + strItemPath ) ;

		m_objLoadItem = Instantiate( objLoaded ) as GameObject ;
		m_objLoadItem.transform.parent = m_tmRewardItem;

        // The icon sits at half scale and 0.2 forward on the local z axis inside its slot.
        Vector3 vec3Ret = Vector3.zero;
        vec3Ret.z = -0.2f;

        m_objLoadItem.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        m_objLoadItem.transform.localPosition = vec3Ret;

        // A count of 3 displays as "x3".
        m_textRewardCount.Text = "x" + m_iItemCount.ToString();
        m_textRewardCount.OutlineLineColor = Color.black;
        m_textRewardCount.OutlineTextColor = Color.white;

        // Each item kind reads its grade from its own table, and anything that is not a rod, reel,
        // line or lure falls back to the etc table. Every branch uses the item id as the name's
        // localization key.
        int grade;

        if (GameData.IsRod(m_strItemId))
        {
            grade = GameData.GetItemRod(m_strItemId).m_iGrade;
            m_textRewardItemName.LocalizedText = m_strItemId;
        }
        else if (GameData.IsReel(m_strItemId))
        {
            grade = GameData.GetItemReel(m_strItemId).m_iGrade;
            m_textRewardItemName.LocalizedText = m_strItemId;
        }
        else if (GameData.IsLine(m_strItemId))
        {
            grade = GameData.GetItemLine(m_strItemId).m_iGrade;
            m_textRewardItemName.LocalizedText = m_strItemId;
        }
        else if (GameData.IsLure(m_strItemId))
        {
            grade = GameData.GetItemLure(m_strItemId).m_iGrade;
            m_textRewardItemName.LocalizedText = m_strItemId;
        }
        else
        {
            grade = GameData.GetItemEtc(m_strItemId).m_iGrade;
            m_textRewardItemName.LocalizedText = m_strItemId;
        }
		// The grade frame takes the shop's colour for that grade.
		m_imgItemGrade.Color = ShopInfo.GetGradeColor( grade );
	}

	void Update()
	{
		m_aniBlack.Update() ;
	}

	private void OnClose()
	{
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		Hide () ;
	}

	private void OnItemInfo()
	{
        if (D.L)
            Debug.Log("OnItemInfo()");

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		// Opens the detail popup for the reward item with its count.
		PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
        popup.Show(m_strItemId, m_iItemCount, 0, string.Empty, Box.MyKit);
	}

	private void OnYes()
	{
        m_delegateCommand(this, true);
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
	}

	private void OnNo()
	{
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        // This null check keeps the call from failing if the delegate was set to null after
        // construction.
        if (m_delegateCommand != null)
        {
            
            m_delegateCommand(this, false);
        }
	}
	
	/// <summary>
	/// Returns without running setup; Start does that work once the object runs. Returns null, and
	/// destroys the copy, when the prefab lacks this component.
	/// </summary>
	public static PopupDailyResetCamera Instantiate()
	{
		UnityEngine.Object obj = Resources.Load( "UI/PopupPanel/PopupDailyResetCamera" ) ;
		GameObject objInstantiate = Instantiate( obj ) as GameObject ;
		PopupDailyResetCamera popup = objInstantiate.GetComponent<PopupDailyResetCamera>() ;
        if ( null == popup )
        {
            if (D.L)
                Debug.LogError("Resources.Load(PopupDailyResetCamera) -> GetComponent<PopupDailyResetCamera>() fail");
            Destroy( objInstantiate ) ;
            return null ;
        }

        return popup;
	}

	public void Show()
	{
		this.gameObject.SetActive( true ) ;
		// The camera stays off until ShowAfter, one frame later, so the popup is not rendered
		// before it registers and animates.
		this.camera.enabled = false ;
		StartCoroutine( ShowAfter() ) ;
	}
	
	IEnumerator ShowAfter()
	{
		yield return null ;
					
		gameObject.SetActive( true ) ;
		this.camera.enabled = true ;
		
		m_aniBlack.Show( true ) ;
		
		PopupCameraManager.Push( this, GetType().ToString() ) ;
		m_panel.BringIn() ;

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}
	
	public void Hide()
	{
		StartCoroutine( HideAfter() ) ;
	}
	
	IEnumerator HideAfter()
	{
		// The count text is hidden at once, before the one-frame wait.
		m_textRewardCount.Hide(true);

		float start = 0 ;
		yield return null ;
		// Leaves PopupCameraManager before the panel is dismissed and the backdrop fades out.
		PopupCameraManager.Pop( this ) ;
		m_panel.Dismiss() ;
		m_aniBlack.Show( false ) ;
		
		// Uses realtimeSinceStartup, so the half-second wait is not affected by Time.timeScale.
		start = Time.realtimeSinceStartup ;
        while (Time.realtimeSinceStartup - start < 0.5f)
			yield return null ;
        Destroy(gameObject);
	}
}
