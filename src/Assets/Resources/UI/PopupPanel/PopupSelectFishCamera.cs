/*
 * Shows a paged list for choosing a fish battle: four map pages, each filling the same three list
 * items. Init must run before Show, because it clones the items and builds the first page.
 * SetPageUI clamps a requested page and refreshes the texts and items, so the prev and next
 * buttons stop at the ends. Hide pops the popup, calls m_delegateHide and destroys the object in
 * the same frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupSelectFishCamera : MonoBehaviour, IPopupCamera
{
	#region inner member variable

	public UIPanel m_panel;
	public SpriteText m_textTitle;
	public SpriteText m_textDesc;
	public SpriteText m_textMapName;
	public SpriteText m_textRequireLv1;
	public SpriteText m_textRequireLv2;
	public SpriteText m_textRequireLv3;
	public SpriteText m_textPageInfo;
	public Transform m_tmSelectFishParent;
	public SpriteRoot m_imgBlack;
	public UIButton m_buttonNo;
	
	const int MAX_MAP_COUNT = 4;
	
	/// <summary>
	/// Starting at -1 guarantees that the first SetPageUI(0) from Init is not treated as unchanged.
	/// </summary>
	private int m_iPrevPageNo = -1;
	private int m_iCurrPageNo;
	
	private List<FishingBattleSelectListItem> m_listScript;
	
	private TimeAnimation m_aniBlack = TimeAnimation.Empty;
	
	#endregion
	#region IPopupCamera
	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1,1,1, v*0.5f);
		
		if(TimeAnimation.Ani.BeginShow == ani)
		{
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
			
			m_imgBlack.gameObject.SetActive(true);
		}
		else if(TimeAnimation.Ani.EndHide == ani)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	public Camera GetCamera() { return camera; }
	
	public void OnEscape()
	{
		if(D.L) { Debug.Log("OnEscape"); }
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		Hide();
	}
	#endregion

	void Awake()
	{
		// The black overlay is also driven each frame by Update.
		UnityUtil.CheckRenderCamera(this, camera);
		UnityUtil.SetButtonScript(this);
		
		{// black effect
			m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniBlack));
			m_aniBlack.HideJust();
		}
		
		m_textTitle.text = string.Empty;
		m_buttonNo.Transitions = UnityUtil.DefaultButtonAnimation();
	}

	void Update()
	{
		m_aniBlack.Update();
	}
	
	public void Init()
	{
		UnityUtil.SetButtonScript(this);
		
		m_textTitle.LocalizedText = "#SelectBattleFishTitle";
		m_textDesc.LocalizedText = "#SelectBattleFishDesc";
		
		Object oSelectListItem = Resources.Load("UI/FishingBattlePanel/FishingBattleSelectListItem");
	    if(null == oSelectListItem)
	    {
	        if(D.L) { Debug.LogError("Resources.Load(FishingBattleSelectListItem) fail"); }
	    }
		
		m_iCurrPageNo = 0;
		
		// UI 데이터 초기화
		float fYPermuted = 39.0f;
		// The three items sit at y = 35, -4 and -43, stepping down by 39.
		float fYstart = 35.0f;
		
		GameObject goItemObj = null;
		FishingBattleSelectListItem itemBase = null;
		
		m_listScript = new List<FishingBattleSelectListItem>();
		
		for(int i = 0; i < 3; ++i)
		{
			goItemObj = Instantiate(oSelectListItem) as GameObject;
			
			Transform listItemTM = goItemObj.transform;
			listItemTM.parent = m_tmSelectFishParent;
			Vector3 listItemPos = listItemTM.localPosition;
			
			listItemPos.x = 0.0f;
			listItemPos.z = -0.1f;
			listItemPos.y = (fYstart - i * fYPermuted);
			
			listItemTM.localPosition = listItemPos;
			
			itemBase = goItemObj.GetComponent<FishingBattleSelectListItem>();
			// Every item is initialised with page 0, and SetPageUI below then updates each with
			// its page and slot index.
			itemBase.Init(m_iCurrPageNo);
			
			m_listScript.Add(itemBase);
		}
		
		SetPageUI(m_iCurrPageNo);
	}
	
	void SetMapName()
	{
		// Pages are zero-based but map numbers start at 1, so page 0 gives the key "M_0001_Name".
		int iMapNum = m_iCurrPageNo + 1;
		
		string mapLocalizeString = string.Format("M_{0:0000}_Name", iMapNum);
		m_textMapName.LocalizedText = mapLocalizeString;
	}
	
	void OnPrevPage()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if(D.L) { Debug.Log("OnPrevPage()"); }
		
		SetPageUI(m_iCurrPageNo - 1);
	}
	void OnNextPage()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		
		if(D.L) { Debug.Log("OnNextPage()"); }
		
		SetPageUI(m_iCurrPageNo + 1);
	}
	
	void SetPageUI(int iPageNo)
	{
		// Page requests are clamped to 0 to 3, so pressing next on the last page lands on the same
		// page and returns early.
		if( iPageNo < 0)
			iPageNo = 0;
		if( iPageNo > (MAX_MAP_COUNT -1) )
			iPageNo = (MAX_MAP_COUNT -1);

		if(m_iPrevPageNo == iPageNo)
		{
			return;
		}
		
		m_iCurrPageNo = iPageNo;
		m_iPrevPageNo = m_iCurrPageNo;
		
		SetMapName();
		
		// Each page owns three consecutive requirement keys: page 2 uses 6, 7 and 8.
		m_textRequireLv1.LocalizedText = string.Format("#FishingBattleRequireLevel{0}",(m_iCurrPageNo * 3));
		m_textRequireLv2.LocalizedText = string.Format("#FishingBattleRequireLevel{0}",(m_iCurrPageNo * 3 + 1));
		m_textRequireLv3.LocalizedText = string.Format("#FishingBattleRequireLevel{0}",(m_iCurrPageNo * 3 + 2));
		
		// Page 0 shows "1/4".
		m_textPageInfo.LocalizedText = string.Format("{0}/{1}",(m_iCurrPageNo + 1),MAX_MAP_COUNT );
		
		for(int i = 0; i < m_listScript.Count; ++i)
		{
			m_listScript[i].Update( m_iCurrPageNo, i );
		}
	}
	
	void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		Hide();
	}

	#region show / hide
	
	public void Show()
	{
		StartCoroutine(ShowAfter(0.1f));
	}
	
	public void Hide()
	{
		StartCoroutine(HideAfter());
	}
	
	System.Collections.IEnumerator ShowAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		PopupCameraManager.Push(this, GetType().ToString());

		{// black effect
			m_aniBlack.Show(true);
		}
		
		m_panel.BringIn();
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
	}

	public delegate void DelegateHide(PopupSelectFishCamera popup);
	public DelegateHide m_delegateHide = (PopupSelectFishCamera a)=>{};

	System.Collections.IEnumerator HideAfter()
	{
		// After one frame the popup is popped and dismissed, m_delegateHide runs while the object
		// still exists, and it is then destroyed immediately.
		yield return null;
		PopupCameraManager.Pop(this);
		m_panel.Dismiss();
		{// black effect
			m_aniBlack.Show(false);
		}
		
		m_delegateHide(this);
		DestroyImmediate(gameObject);
	}
	#endregion
	
	/// <summary>
	/// Returns null if the prefab or the component is missing. The caller must still call Init and
	/// then Show.
	/// </summary>
	public static PopupSelectFishCamera Instantiate()
	{
		Object t = Resources.Load("UI/PopupPanel/PopupSelectFishCamera");
		if(null == t) { if(D.L) { Debug.LogError("Resources.Load(PopupCamera) fail"); } return null; }
		
		GameObject go = Instantiate(t) as GameObject;
		
		PopupSelectFishCamera camera = go.GetComponent<PopupSelectFishCamera>();
		if(null == camera) { if(D.L) { Debug.LogError("Resources.Load(PopupSelectFishCamera) -> GetComponent<PopupSelectFishCamera>() fail"); } Destroy(go); return null;}
		
		return camera;
	}
}
