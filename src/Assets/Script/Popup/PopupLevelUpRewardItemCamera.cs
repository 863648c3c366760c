using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 돈 , 코인
/// 레벨업시 이 팝업창을 띄워 준다.
/// </summary>
public class PopupLevelUpRewardItemCamera : MonoBehaviour, IPopupCamera
{

    #region Val.
    /// <summary> 스피너 인터페이스 </summary>
    public UIPanel m_panel;

    /// <summary> // 타이틀 </summary>
    public SpriteText m_textTitle;

    /// <summary> // 설명</summary>
    public SpriteText m_textDesc;

    /// <summary> 아이템 1 개수</summary>
    public SpriteText m_textItemCount1;

    /// <summary> 아이템 2 개수 </summary>
    public SpriteText m_textItemCount2;

    /// <summary> 아이템 1 이름 </summary>
    public SpriteText m_textItemName1;

    /// <summary> 아이템 2 이름 </summary>
    public SpriteText m_textItemName2;

    /// <summary> OK </summary>
    public UIButton m_btnYes;

    /// <summary> 아이템 1 컬러</summary>
    public PackedSprite m_imgItemColor1;

    /// <summary> 아이템 2 컬러</summary>
    public PackedSprite m_imgItemColor2;

    /// <summary> 화면 잠그는 빛 </summary>
    public SpriteRoot m_imgBlack;

    /// <summary> 아이템 1 위치 ( 실제 아이템을 부착 하기 위함 ) </summary>
    Transform m_tmItemPos1;

    /// <summary> 아이템 2 위치 ( 실제 아이템을 부착 하기 위함 ) </summary>
    Transform m_tmItemPos2;

    /// <summary> 아이템 1 오브젝트 </summary>
    GameObject m_objItem1;

    /// <summary> 아이템 2 오브젝트 </summary>
    GameObject m_objItem2;

    //---------------------------------------
    
    /// <summary> 델리게이트 : 닫기 </summary>
    public DelegateHide m_delegateHide = () => { };

    /// <summary> 델리게이트 : 언로드 </summary>
    public delegate void DelegateHide();

    //---------------------------------------

    /// <summary> 화면 조명 애니 </summary>
    TimeAnimation m_aniBlack = TimeAnimation.Empty;


    #endregion
    #region Method.

    /// <summary>
    /// Same curtain as the level-up popup: at most 50% alpha, resized to 1.1 times full screen on
    /// BeginShow.
    /// </summary>
    void DelegateAniBlack(float v, TimeAnimation.Ani ani)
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

    /// <summary> 카메라 얻기 </summary>
    public Camera GetCamera() { return camera; }

    /// <summary> 팝업창 닫기 </summary>
    /// <remarks> 안드로이드의 경우 백키 </remarks>
    public void OnEscape()
    {
        if(D.L)
        {
            Debug.Log("OnEscape");
        }

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Hide();
    }

    /// <summary> 초기화 </summary>
    void Start()
    {
        // The curtain fades over 0.2 s and starts hidden.
        m_aniBlack = new TimeAnimation(0.2f, DelegateAniBlack);
        m_aniBlack.HideJust();
    }

    /// <summary> 갱신 </summary>
    void Update()
    {
        m_aniBlack.Update();
    }
    // --------------------------------------------------

    /// <summary> 데이터 초기화 </summary>
    public void Init()
    {
        // The rewards are fixed here and not taken from any argument. Each id is used for the
        // icon, the name key and the grade.
        string arg_reward_id01 = "Ie_9996_01";
        string arg_reward_id02 = "Li_0003_01";
        int arg_reward_count01 = 15;
        int arg_reward_count02 = 10;

        UnityUtil.SetButtonScript(this);

        m_textTitle.LocalizedText = "#PopupLevelUpSixTitle";
        m_textDesc.LocalizedText = "#PopupLevelUpSixReward";
        m_btnYes.LocalizedText = "#ButtonOK";

        // --------------------------------------------------

        // 아이템 위치 부착 ..
        m_tmItemPos1 = m_imgItemColor1.transform;
        // The grade-colour sprites also serve as parents for the loaded item icons.
        m_tmItemPos2 = m_imgItemColor2.transform;

        // Each icon is scaled to 65% and offset -0.2 in z from its colour sprite so the two do not
        // share a depth.
        Vector3 p = Vector3.zero;
        m_objItem1 = LoadRewardItem(arg_reward_id01, m_tmItemPos1);
        // 크기 및 위치 조정..
        p.z = -0.2f;
        m_objItem1.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
        m_objItem1.transform.localPosition = p;

        // Reset so the second icon gets the same offset as the first.
        p = Vector3.zero;
        m_objItem2 = LoadRewardItem(arg_reward_id02, m_tmItemPos2);
        p.z = -0.2f;
        m_objItem2.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
        m_objItem2.transform.localPosition = p;

        // Counts are shown as, for example, "x 15".
        m_textItemCount1.Text = "x " + arg_reward_count01;
        m_textItemCount2.Text = "x " + arg_reward_count02;
        // The item id itself is the localization key for the name.
        m_textItemName1.LocalizedText = arg_reward_id01;
        m_textItemName2.LocalizedText = arg_reward_id02;

        int grade = 0;

        // One grade lookup per item colours both its name text and its colour sprite.
        grade = GameData.GetGrade(arg_reward_id01);
        m_textItemName1.Color = ShopInfo.GetGradeTextColor(grade);
        m_imgItemColor1.Color = ShopInfo.GetGradeColor(grade);

        grade = GameData.GetGrade(arg_reward_id02);
        m_textItemName2.Color = ShopInfo.GetGradeTextColor(grade);
        m_imgItemColor2.Color = ShopInfo.GetGradeColor(grade);
    }

    /// <summary> 보상 아이템 정보 읽어 드리고 </summary>
    GameObject LoadRewardItem(string strItemId, Transform tmParent)
    {
        string path = GameData.GetIconPath(strItemId);
        if( path == string.Empty && D.L )
        {
            Debug.LogError("Not found item. " + strItemId);
        }
        UnityEngine.Object pf = Resources.Load(path);
        if( pf == null && D.L )
        {
            Debug.LogError("Load fail. " + path);
        }
        GameObject obj = Instantiate(pf) as GameObject;
        // Setting parent keeps the world pose, so Init overwrites localScale and localPosition
        // afterwards.
        obj.transform.parent = tmParent;
        return obj;
    }


    // --------------------------------------------------

    /// <summary> 팝업창 보여주기 </summary>
    public void Show()
    {
        StartCoroutine(ShowAfter());
    }

    IEnumerator ShowAfter()
    {
        yield return null; // Start() 부터를 기다려준다.

        PopupCameraManager.Push(this, GetType().ToString());

        // 검은 커튼 든다.
        Vector3 vPos = m_imgBlack.transform.localPosition; vPos.y = 0;
        // Only y is zeroed, so the curtain is centred vertically while x and z are kept.
        m_imgBlack.transform.localPosition = vPos;
        m_aniBlack.Show(true);
        m_panel.BringIn();
    }

    /// <summary> 팝업창 닫기 </summary>
    public void Hide()
    {
        StartCoroutine(HideAfter());
    }

    IEnumerator HideAfter()
    {
        yield return null; // 후처리
        PopupCameraManager.Pop(this);
        m_aniBlack.Show(false);
        m_panel.Dismiss();
        DestroyImmediate(this.gameObject);

        m_delegateHide();
    }

    // ---------------------------------------------------------

    /// <summary> 팝업창 닫기 </summary>
    void OnOK()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        Hide();
    }

    #endregion

    #region Instantiate
    /// <summary>
    /// Returns null, after logging when D.L is set, if the prefab is missing or lacks this
    /// component. In the second case the spawned object is destroyed.
    /// </summary>
    public static PopupLevelUpRewardItemCamera Instantiate()
    {
        UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupLevelUpRewardItemCamera");
        if( null == obj )
        {
            if(D.L)
            {
                Debug.LogError("Resources.Load(PopupLevelUpRewardItemCamera) fail");
            }
            return null;
        }
        GameObject go = Instantiate( obj ) as GameObject;
        PopupLevelUpRewardItemCamera popup = go.GetComponent<PopupLevelUpRewardItemCamera>();
        if( null == popup )
        {
            if(D.L)
            {
                Debug.LogError("Resources.Load(PopupLevelUpRewardItemCamera) -> GetComponent<PopupLevelUpRewardItemCamera>() fail");
            }
            Destroy(go);
            return null;
        }
        return popup;
    }

    #endregion





}
