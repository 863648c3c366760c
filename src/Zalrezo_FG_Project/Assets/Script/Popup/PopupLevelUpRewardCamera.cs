/*
 * Shows level-up rewards one batch per popup: one queued map from the static ListMap if any are
 * queued, otherwise every queued item from ListItem, laid out in a row. Start takes entries from
 * those static lists and clones template rows through the two holder classes, then ShowAfter fades
 * in a dark cover, brings in the panel and fades in the close button. Closing while entries remain
 * spawns a fresh popup that takes the rest and inherits the close delegate. Tapping a map asks
 * before loading it, and tapping an item opens it in the shop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 레벨업시 얻은 아이템 정보
/// </summary>
public class PopupLevelUpRewardItem
{
    public string m_strID;          // 아이템 코드 
    public Transform m_tm;          // Transform
    public SpriteText[] m_itemCouunts;      // 아이템 개수 표시.
    public SpriteText m_textName;   // 아이템 이름
    public SpriteRoot m_imgIcon;    // 아이템 아이콘 이미지
    public UIButton m_btn2;         // 아이템 버튼

    /// <summary>
    /// Setter only: it writes the same text into every count label, both the TEXT_COUNT and
    /// TEXT_COUNT_1 children, so Set must have run first or the array is still null.
    /// </summary>
    public string m_strCount
    {
        set
        {
            foreach (SpriteText sp in m_itemCouunts)
                sp.LocalizedText = value;
        }
    }

    /// <summary>
    /// Looks up named children of a cloned item template; IMG_ICON, TEXT_COUNT, TEXT_COUNT_1 and
    /// TEXT_NAME must exist or the chained GetComponent call throws, while BTN is optional and
    /// leaves m_btn2 null when absent.
    /// </summary>
    public void Set(GameObject o)
    {
        m_tm = o.transform;
        m_imgIcon = m_tm.FindChild("IMG_ICON").gameObject.GetComponent<SpriteRoot>();
        m_itemCouunts = new SpriteText[] { m_tm.FindChild("TEXT_COUNT").gameObject.GetComponent<SpriteText>()
            , m_tm.FindChild("TEXT_COUNT_1").gameObject.GetComponent<SpriteText>() };

        m_textName = m_tm.FindChild("TEXT_NAME").gameObject.GetComponent<SpriteText>();
        if (m_tm.FindChild("BTN") != null)
        {
            m_btn2 = m_tm.FindChild("BTN").gameObject.GetComponent<UIButton>();
        }
    }
}

/// <summary>
/// 레벨업시 얻은 맵 정보
/// </summary>
public class PopupLevelUpRewardMap
{
    public string m_strID;              // 맵 코드 
    public Transform m_tm;              // Transform
    public SpriteText m_textName;       // Text Object
    public SpriteText m_textOpen;       // TextOutline Object

    /// <summary>
    /// Same lookup for a cloned map row; TEXT_NAME and TEXT_OPEN are both required, and the open
    /// label gets fixed text.
    /// </summary>
    public void Set(GameObject o)
    {
        m_tm = o.transform;
        m_textName = m_tm.FindChild("TEXT_NAME").gameObject.GetComponent<SpriteText>();
        m_textOpen = m_tm.FindChild("TEXT_OPEN").gameObject.GetComponent<SpriteText>();
        m_textOpen.Text = "OPEN";
    }
}

/// <summary>
/// 레벨업시 보상으로 주는 아이템 및 맵 정보를 띄워 준다.
/// </summary>
/// <remarks>
/// 설정 방법 : 레벨에 해당하는 아이템이나 맵 정보를 ListItem 에 추가 한 후 보여 준다. 
/// 리턴 델리게이트가 있는 PopupLevelUpRewardCamera는 레벨업창을 다 본 후에 실행 시켜 준다.
/// </remarks>
public class PopupLevelUpRewardCamera : MonoBehaviour, IPopupCamera
{

    #region Val.
    /// <summary> 화면 잠그는 빛 </summary>
    public SpriteRoot m_imgBlack;

    /// <summary> 스피너 인터페이스 </summary>
    public UIPanel m_panel;

    /// <summary> 타이틀 이미지 </summary>
    public SpriteRoot m_imgBg;

    /// <summary> 타이틀 이미지 </summary>
    public SpriteRoot m_imgBgTail;

    /// <summary> 큰 텍스트 </summary>
    public SpriteText m_textBig;

    /// <summary> 작은 텍스트 </summary>
    public SpriteText m_textSmall;

    /// <summary> Close 버튼 </summary>
    public UIButton m_buttonClose;

    /// <summary> 단일 아이템 Transform </summary>
    public GameObject m_item;

    /// <summary> 단일 맵 Transform </summary>
    public GameObject m_map;

    /// <summary> 맵 오픈 텍스트 </summary>
    public SpriteText m_textOutlineMapOpen;

    /// <summary> Text 처리를 위한 Outline material </summary>
    Material m_matOutline;

    // -------------------------------------------------------

    /// <summary> 델리게이트 : 닫기 </summary>
    public PopupLevelUpCamera.DelegateClose m_delegateClose = () => { };

    /// <summary> 리스트 : 보여 줄 아이템 정보 </summary>
    public static List<PopupLevelUpItemInfo> ListItem = new List<PopupLevelUpItemInfo>();

    /// <summary> 리스트 : 보여 줄 맵 정보 </summary>
    public static List<PopupLevelUpMapInfo> ListMap = new List<PopupLevelUpMapInfo>();


    /// <summary> 닫기 버튼 애니 </summary>
    TimeAnimation m_aniCloseButton = TimeAnimation.Empty;

    /// <summary> 화면 조명 애니 </summary>
    TimeAnimation m_aniBlack = TimeAnimation.Empty;

    /// <summary>맵, 아이템 on off 시간 체크 </summary>
    LoopAnimation m_aniOpen = LoopAnimation.Empty;

    /// <summary>
    /// Filled by Start; each popup fills only one of these two arrays and leaves the other null.
    /// </summary>
    PopupLevelUpRewardMap[] m_maps;
    PopupLevelUpRewardItem[] m_items;

    // -------------------------------------------------------
    #endregion

    #region Method.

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

        // Routing the back key through OnClose means it also hands any remaining rewards on to a
        // new popup instead of just hiding.
        OnClose();
    }

    /// <summary> 첫 Update() 전에 호출 </summary>
    void Awake()
    {
        m_buttonClose.Transitions = UnityUtil.DefaultButtonAnimation();

        // 맵 정보 UI
        m_textOutlineMapOpen.OutlineLineColor = Color.red;
        m_textOutlineMapOpen.OutlineTextColor = Color.white;

        // Reading renderer.material gives this label its own material instance; Start assigns that
        // same instance to every map row's open label, so the pulse set on m_textOutlineMapOpen
        // shows on the rows too.
        m_matOutline = m_textOutlineMapOpen.renderer.material;
    }

    void OnDestroy()
    {
        // The instance was created through renderer.material, not loaded as an asset, so it is
        // destroyed here along with the popup.
        Destroy(m_matOutline);
        m_matOutline = null;
    }

    /// <summary> 초기화 </summary>
    void Start()
    {
        // Start does the layout and calls ShowAfter. It runs after Instantiate returns, so callers
        // can fill ListItem or ListMap and set m_delegateClose in between.
        UnityUtil.SetRenderCamera(camera, this);
        UnityUtil.SetButtonScript(this);

        m_buttonClose.LocalizedText = "#QuestDone_OK";

        // 검은 커튼
        m_aniBlack = new TimeAnimation(0.1f, (v, ani) =>
        {
            // Keeps the cover's own tint and changes only its alpha, reaching at most half
            // opacity; at BeginShow it is stretched past screen size and centred in x and y.
            Color c = m_imgBlack.Color;
            c.a = v * 0.5f;
            m_imgBlack.Color = c;

            if (TimeAnimation.Ani.BeginShow == ani)
            {
                UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
                m_imgBlack.gameObject.SetActive(true);
                Vector3 v3 = m_imgBlack.transform.localPosition;
                v3.y = v3.x = 0;
                m_imgBlack.transform.localPosition = v3;
            }
            else if (TimeAnimation.Ani.EndHide == ani)
            {
                m_imgBlack.gameObject.SetActive(false);
            }

        });
        m_aniBlack.HideJust();


        // 닫기 버튼....
        m_aniCloseButton = new TimeAnimation(1.0f, (v, ani) =>
        {
            m_buttonClose.Color = new Color(1, 1, 1, v);
            if (TimeAnimation.Ani.BeginShow == ani)
            {
                m_buttonClose.gameObject.layer = 8;
            }
            else if (TimeAnimation.Ani.EndHide == ani)
            {
                m_buttonClose.gameObject.layer = UnityUtil.Layer3DOBJECT_2D;
            }

        });
        m_aniCloseButton.HideJust();



        // 맵 정보 UI
        Color colorOutlineText = Color.white;
        Color colorOutlineLine = Color.red;
        // The two colours are captured locals, so each loop step only rewrites their alpha,
        // pulsing the red outline and white text of the open label together.
        m_aniOpen = new LoopAnimation(1.0f, (v) =>
        {
            colorOutlineText.a = v;
            m_textOutlineMapOpen.OutlineTextColor = colorOutlineText;

            colorOutlineLine.a = v;
            m_textOutlineMapOpen.OutlineLineColor = colorOutlineLine;
        });



        // 맵과 아이템을 같이 보여 주지는 않는다.
        // 맵을 우선 보여 준다.
        if (ListMap.Count > 0)
        {
            // Map icons keep full scale, while item icons below use half scale.
            float s = 1.0f;

            List<PopupLevelUpRewardMap> reward = new List<PopupLevelUpRewardMap>();
            // The break after the first entry limits each popup to one map. The entry is removed
            // from the static list just before the loop exits, so later maps stay queued for the
            // popup that OnClose spawns.
            foreach (PopupLevelUpMapInfo info in ListMap)
            {
                GameObject o = Instantiate(m_map) as GameObject;
                PopupLevelUpRewardMap item = new PopupLevelUpRewardMap();
                item.Set(o);
                // Map rows are placed under the item template's parent at the item template's
                // position, not the map template's.
                item.m_tm.parent = m_item.transform.parent;
                item.m_tm.localPosition = m_item.transform.localPosition;

                item.m_textName.LocalizedText = info.name;
                item.m_strID = info.id;

                // Text Outline.
                item.m_textOpen.renderer.material = m_matOutline;

                // icon을 장착한다.
                UnityEngine.Object prefab1 = Resources.Load(info.icon);  // ex)Item/Map/Ground_2/Ground_2
                GameObject icon = Instantiate(prefab1) as GameObject;
                icon.transform.parent = item.m_tm.transform;
                icon.transform.localPosition = new Vector3(0, 7, 0);
                icon.transform.localScale = new Vector3(s, s, 1);
                // Puts the icon and all its children on the render layer so the popup camera draws
                // it.
                UnityUtil.SetLayerRecursively(icon, UnityUtil.Layer3DOBJECT_2D_RENDER);

                reward.Add(item);
                ListMap.Remove(info);
                break;
            }
            m_maps = reward.ToArray();

            // A single map uses a fixed background width, and the tail strip is sized to match.
            m_imgBg.width = 80;
            m_imgBg.SetCustomMeshResize3x3();
            m_imgBgTail.width = m_imgBg.width;
            m_imgBgTail.SetCustomMeshResize3x3();

            m_textBig.LocalizedText = "#PopupLevelUpTitle";
            m_textSmall.LocalizedText = "#PopupLevelUpRewardMap";

        }
        else if (ListItem.Count > 0)
        {
            List<PopupLevelUpRewardItem> reward = new List<PopupLevelUpRewardItem>();

            float s = 0.5f;
            int idx = 0;
            // Unlike maps, every queued item is shown at once, and the list is cleared afterwards.
            foreach (PopupLevelUpItemInfo info in ListItem)
            {
                GameObject o = Instantiate(m_item) as GameObject;
                PopupLevelUpRewardItem item = new PopupLevelUpRewardItem();
                item.Set(o);
                item.m_tm.parent = m_item.transform.parent;
                item.m_tm.localPosition = m_item.transform.localPosition;

                item.m_textName.LocalizedText = info.name;
                item.m_strCount = string.Empty;

                // Buttons are bound by name to OnItem0 through OnItem4 by position; a sixth or
                // later item gets a method name with no matching method.
                if (item.m_btn2 != null)
                {
                    item.m_btn2.scriptWithMethodToInvoke = this;
                    item.m_btn2.methodToInvoke = "OnItem" + idx;
                }

                item.m_strID = info.id;

                // icon을 장착한다.
                UnityEngine.Object prefab1 = Resources.Load(info.icon);  // ex)Ba_0001
                GameObject icon = Instantiate(prefab1) as GameObject;
                icon.transform.parent = item.m_imgIcon.transform;
                icon.transform.localPosition = new Vector3(0, 0, -2);
                icon.transform.localScale = new Vector3(s, s, 1);

                reward.Add(item);
                idx++;
            }
            ListItem.Clear();
            m_items = reward.ToArray();


            // Items are spaced 20 apart and centred on x = 0. With 4 items, xMax = 60 and x = -30,
            // -10, 10, 30, and the background is 60 + 30 = 90 wide; a single item sits at 0 with
            // width 30.
            float between = 20;
            float xMax = (m_items.Length - 1) * between;

            for (int i = 0; i < m_items.Length; i++)
            {
                PopupLevelUpRewardItem item = reward[i];
                Vector3 p = item.m_tm.localPosition;
                p.x = i * between - xMax / 2;
                item.m_tm.localPosition = p;
            }

            m_imgBg.width = xMax + between * 1.5f;
            m_imgBg.SetCustomMeshResize3x3();
            m_imgBgTail.width = m_imgBg.width;
            m_imgBgTail.SetCustomMeshResize3x3();


            m_textBig.LocalizedText = "#PopupLevelUpTitle";
            m_textSmall.LocalizedText = "#PopupLevelUpRewardItem";
        }
        else
        {
            // 정보가 없을 경우 종료. 
            Hide();
            // With nothing queued, the popup hides without pushing onto the manager or calling the
            // close delegate.
            return;
        }

        // Only the templates move to the 2D layer; the clones made above were copied earlier and
        // keep the layer they had.
        UnityUtil.SetLayerRecursively(m_map, UnityUtil.Layer3DOBJECT_2D);
        UnityUtil.SetLayerRecursively(m_item, UnityUtil.Layer3DOBJECT_2D);
        StartCoroutine(ShowAfter());
    }

    /// <summary> 갱신 </summary>
    void Update()
    {
        m_aniBlack.Update();
        m_aniCloseButton.Update();
        m_aniOpen.Update();
    }
    // --------------------------------------------------

    /// <summary> 닫기 </summary>
    void OnClose()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
        // If entries are still queued, a new popup takes over and inherits the delegate. Otherwise
        // this popup calls the delegate, so across a chain it is called by the popup that finds
        // both lists empty.
        if (ListItem.Count > 0 || ListMap.Count > 0)
        {
            PopupLevelUpRewardCamera popup = PopupLevelUpRewardCamera.Instantiate();
            popup.m_delegateClose = this.m_delegateClose;
        }
        else
        {
            m_delegateClose();
        }
        Hide();
    }

    /// <summary> OnMap </summary>
    void OnMap()
    {
        if (D.L)
        {
            Debug.Log("OnMap");
        }
        // Each popup holds at most one map, so index 0 is the only one.
        PopupLevelUpRewardMap info = m_maps[0];

        PopupCamera popup = PopupCamera.Instantiate();
        popup.m_textContents.LocalizedText = Localization.Get("#LevelUpEnterMap", info.m_textName.Text);
        popup.m_buttonYes.LocalizedText = "#PopupGofishingButton";
        // The confirmation hides itself on either answer; only a yes starts the map load, through
        // this popup's coroutine.
        popup.m_delegateHide = (poup2) => { };

        popup.m_delegateCommand = (popup2, isOK) =>
        {
            popup.Hide();
            if (!isOK)
                return;

            // 해당 맵으로 이동 
            StartCoroutine(OnMapAfter(info.m_strID));
        };

        // Puts the No button on the 2D layer before the confirmation is shown.
        UnityUtil.SetLayerRecursively(popup.m_buttonNo, UnityUtil.Layer3DOBJECT_2D);

        popup.Show();
    }

    IEnumerator OnMapAfter(string strMapID)
    {
        yield return null;

        LoadingCamera.BringIn(true);
        LoadingCamera.UpdateProgress(0);

        // Waits at least 0.3 seconds of real time after bringing in the loading screen;
        // realtimeSinceStartup keeps the wait independent of Time.timeScale.
        float last = Time.realtimeSinceStartup;
        // 0.3초 기다림.
        do
        {
            yield return null;
        } while (Time.realtimeSinceStartup - last < 0.3f);

        // The chosen map is handed to the game scene through a static field, which must be set
        // before the scene switch.
        MapInfo.m_strMapID = strMapID;
        UnityScene.GoGame();
    }

    // 무조건 4종류 아이템이니까 임시로 5번째 아이템이 들어올 경우를 대비해서 작성.
    void OnItem0()
    {
        if (D.L)
        {
            Debug.Log("OnItem0");
        }
        // Length >= i + 1 is an index range check, so taps on slots with no item do nothing.
        int i = 0;
        if (m_items.Length >= (i + 1))
        {

            GotoShop(m_items[i].m_strID);
        }
    }

    void OnItem1()
    {
        if (D.L)
        {
            Debug.Log("OnItem1");
        }
        int i = 1;
        if (m_items.Length >= (i + 1))
        {

            GotoShop(m_items[i].m_strID);
        }
    }

    void OnItem2()
    {
        if (D.L)
        {
            Debug.Log("OnItem2");
        }
        int i = 2;
        if (m_items.Length >= (i + 1))
        {
            GotoShop(m_items[i].m_strID);
        }
    }

    void OnItem3()
    {
        if (D.L)
        {
            Debug.Log("OnItem3");
        }
        int i = 3;
        if (m_items.Length >= (i + 1))
        {
            GotoShop(m_items[i].m_strID);
        }
    }

    void OnItem4()
    {
        if (D.L)
        {
            Debug.Log("OnItem4");
        }
        int i = 4;
        if (m_items.Length >= (i + 1))
        {
            GotoShop(m_items[i].m_strID);
        }
    }

    bool GotoShop(string id)
    {
        // Checks the id against five item tables in order, and the first hit counts as found.
        bool find = false;
        if (null != GameData.GetItemBait(id)) { find = true; }
        else if (null != GameData.GetItemLine(id)) { find = true; }
        else if (null != GameData.GetItemRod(id)) { find = true; }
        else if (null != GameData.GetItemEtc(id)) { find = true; }
        else if (null != GameData.GetItemReel(id)) { find = true; }

        if (D.L)
        {
            Debug.Log("GotoShop: id=" + id + ", found=" + find);
        }

        // Returns true for a known id even when no shop instance exists to open it.
        if (find)
        {
            if (ShopInfo.Instance != null)
            {
                ShopInfo.Instance.ShowGotoInShop(id);
            }
            return true;
        }
        return false;
    }

    IEnumerator ShowAfter()
    {
        // The push happens before the one-frame wait, so the manager already holds this popup
        // while the cover starts.
        PopupCameraManager.Push(this, GetType().ToString());

        yield return null;

        m_aniBlack.Show(true);
        // Waits for the cover's full fade, its Max duration, before the panel comes in; the close
        // button follows 0.3 seconds later.
        yield return new WaitForSeconds(m_aniBlack.Max);

        m_panel.BringIn();
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
        yield return new WaitForSeconds(0.3f);

        m_aniCloseButton.Show(true);
    }

    /// <summary> 팝업창 닫기 </summary>
    public void Hide()
    {
        // The popup leaves the manager right away; the panel dismissal and cover fade start next
        // frame, and the object is destroyed a second later so they can play.
        PopupCameraManager.Pop(this);
        StartCoroutine(HideAfter());
    }

    IEnumerator HideAfter()
    {
        yield return null;

        m_panel.Dismiss();
        m_aniBlack.Show(false);

        Destroy(this.gameObject, 1.0f);
    }
    #endregion

    #region Instantiate
    /// <summary>
    /// Loads and clones the popup prefab, returning null if the load fails or the clone lacks this
    /// component (that clone is destroyed). The reward lists are read later, in Start.
    /// </summary>
    public static PopupLevelUpRewardCamera Instantiate()
    {
        UnityEngine.Object obj = Resources.Load("UI/PopupPanel/PopupLevelUpRewardCamera");
        if( null == obj )
        {
            if(D.L)
            {
                Debug.LogError("Resources.Load(PopupLevelUpRewardCamera) fail");
            }
            return null;
        }
        GameObject go = Instantiate( obj ) as GameObject;
        PopupLevelUpRewardCamera popup = go.GetComponent<PopupLevelUpRewardCamera>();
        if( null == popup )
        {
            if(D.L)
            {
                Debug.LogError("Resources.Load(PopupLevelUpRewardCamera) -> GetComponent<PopupLevelUpRewardCamera>() fail");
            }
            Destroy(go);
            return null;
        }

        return popup;
    }
    #endregion

}
