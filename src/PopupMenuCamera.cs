/*
 * Full-screen menu popup with a backdrop, connecting lines and a row of buttons that open the fish
 * book, quests, bag, hub, options and achievements. Init must be called before Show: it localizes
 * labels, picks the hub icon, resets the enable flags and builds the three TimeAnimations that
 * Update advances. Show pushes the menu on PopupCameraManager and staggers backdrop, lines and
 * buttons 0.2 seconds apart while input is locked; hiding runs in reverse order, then pops and
 * destroys the menu. The static Instance points at the live menu from Awake until OnDestroy. New
 * marks for the fish book and achievements are refreshed once the buttons finish appearing.
 */
using UnityEngine;

public class PopupMenuCamera : MonoBehaviour, IPopupCamera
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null while no menu exists.
    /// </summary>
    public static PopupMenuCamera Instance;

    public Camera m_camera;

    public SpriteRoot m_imgBlack;
    public SpriteRoot m_imgLine1;
    public SpriteRoot m_imgLine2;
    public SpriteText m_textFishList;
    public SpriteText m_textQuest;
    public SpriteText m_textHub;
    public SpriteText m_textMyBag;
    public SpriteText m_textOption;
    public SpriteText m_textHubBonusCash;
    public SpriteText m_textAchievement;
    public GameObject m_objHubBonusCash;
    public GameObject m_objIconHub;
    public GameObject m_objIconHubAndFacebook;

    public Transform m_center;

    /// <summary>
    /// Animated buttons. m_buttons[0] carries the fish book mark and m_buttons[6] the achievement
    /// mark, so UpdateNewMark needs at least seven.
    /// </summary>
    public Transform[] m_buttons;

    public Transform[] m_lines;

    public GameObject m_objFishBookNewMark = null;
    public GameObject m_objAchieveNewMark = null;
    public delegate void DelegateHide();
    public DelegateHide m_delegateHide;

    private TimeAnimation m_aniButtons;
    private TimeAnimation m_aniLines;
    /// <summary>
    /// One enable flag per button, sized in Init and reset to true on every Show. Disabled buttons
    /// get a dimmer alpha and end on layer 13.
    /// </summary>
    private bool[] m_bEnables;
    private TimeAnimation m_aniBlack;
    /// <summary>
    /// Set when buttons start showing and cleared after UpdateNewMark runs, so marks refresh once
    /// per show rather than once per button.
    /// </summary>
    private bool m_bNeedMarkUpdate;

    private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
    {
        // The backdrop peaks at 0.65 alpha when v reaches 1.
        m_imgBlack.Color = new Color(1, 1, 1, v * 0.65f);

        if (ani == TimeAnimation.Ani.Show)
        {
            UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
            m_imgBlack.gameObject.SetActive(true);
        }
        else if (ani == TimeAnimation.Ani.EndHide)
        {
            m_imgBlack.gameObject.SetActive(false);
        }
    }

    public Camera GetCamera()
    {
        return m_camera;
    }
    /// <summary>
    /// Escape runs the normal hide sequence.
    /// </summary>
    public void OnEscape()
    {
        if (D.L)
        {
            Debug.Log("OnEscape");
        }
        this.OnHide();
    }

    private void Awake()
    {
        PopupMenuCamera.Instance = this;
    }
    private void OnDestroy()
    {
        PopupMenuCamera.Instance = null;
    }
    private void Start()
    {
    }
    /// <summary>
    /// Guests see the bonus-cash badge with the cash outline color; for everyone else it is hidden.
    /// The plugin setting flag chooses which of the two hub icon objects is active.
    /// </summary>
    private void SetHubIcon()
    {
        if (Hub2Manager.Instance.IsGuest)
        {
            m_objHubBonusCash.SetActive(true);
            m_textHubBonusCash.OutlineLineColor = ShopInfo.colorCash_OnBrightBG;
            m_textHubBonusCash.OutlineTextColor = Color.white;
        }
        else
        {
            m_objHubBonusCash.SetActive(false);
        }

        if (PluginCommonSetting.IsSamsung)
        {
            m_objIconHub.SetActive(true);
            m_objIconHubAndFacebook.SetActive(false);
        }
        else
        {
            m_objIconHub.SetActive(false);
            m_objIconHubAndFacebook.SetActive(true);
        }
    }
    public void Init()
    {
        foreach (UIButton btn in GetComponentsInChildren<UIButton>())
            btn.transitions = UnityUtil.DefaultButtonAnimation();

        UnityUtil.CheckRenderCamera(this, m_camera);
        UnityUtil.SetButtonScript(this);

        foreach (Transform line in m_lines) {
            SpriteRoot item = line.gameObject.GetComponent<SpriteRoot>();
            UnityUtil.SetResize3x3(item);
        }        

        foreach (UIButton btn in this.GetComponentsInChildren<UIButton>())
        {
            btn.Transitions = UnityUtil.DefaultButtonAnimation();
        }

        m_textFishList.LocalizedText = "#MainTitle_List";
        m_textQuest.LocalizedText = "#MainTitle_Quest";
        m_textHub.LocalizedText = "#MainTitle_Hub";
        m_textMyBag.LocalizedText = "#PauseV2MyOwn";
        m_textOption.LocalizedText = "#MainTitle_Option";
        m_textAchievement.LocalizedText = "#MainTitle_Achieve";

        SetHubIcon();

        // Menu content is recentered before animating.
        m_center.localPosition = Vector3.zero;

        m_bEnables = new bool[m_buttons.Length];
        for (int i = 0; i < m_buttons.Length; ++i) {
            m_bEnables[i] = true;
        }

        // Buttons and backdrop animate over 0.1 seconds and lines over 0.2. HideJust starts each
        // one hidden without animating.
        m_aniButtons = new TimeAnimation(0.1f, new TimeAnimation.DelegateAni(DelegateAniButtons));
        m_aniButtons.HideJust();

        m_aniBlack = new TimeAnimation(0.1f, new TimeAnimation.DelegateAni(DelegateAniBlack));
        m_aniBlack.HideJust();

        m_aniLines = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(DelegateAniLines));
        m_aniLines.HideJust();      
    }

    /// <summary>
    /// Destroys immediately and ignores null, so a stale mark is gone before a new one is created.
    /// </summary>
    private void SafeDeleteGameObject(GameObject obj)
    {
        if (obj != null)
        {
            DestroyImmediate(obj);
        }
    }

    /// <summary>
    /// Removes both marks first so repeated calls never stack duplicates, then re-adds each only
    /// when needed.
    /// </summary>
    private void UpdateNewMark()
    {
        SafeDeleteGameObject(this.m_objFishBookNewMark);

        bool isNewBook = false;
        // Only entries with m_iIdx 0 are checked. The break at the first new completion keeps a
        // later false result from overwriting it.
        foreach (FishBookData bookItem in GameData.ListFishBook)
        {
            if (bookItem.m_iIdx == 0)
            {
                isNewBook = FishBookInfo.Instance.IsExistNewComplete(bookItem.m_strFishBookID);
                if (isNewBook)
                {
                    break;
                }
            }
        }
        if(isNewBook)
        {
            m_objFishBookNewMark = UnityUtil.LoadNewMark(m_buttons[0].transform, new Vector3(8, 7.8f, -1));
        }

        SafeDeleteGameObject(this.m_objAchieveNewMark);
        if (AchievementInfo.IsNewAchieve())
        {
            m_objAchieveNewMark = UnityUtil.LoadNewMark(m_buttons[6].transform, new Vector3(8, 7.8f, -1));
        }
    }

    private void Update()
    {
        // The animations exist only after Init; until then Update does nothing.
        if (m_aniBlack == null) {
            return;
        }
        m_aniBlack.Update();
        m_aniButtons.Update();
        m_aniLines.Update();
    }

    /// <summary>
    /// Lines scale and fade together with v; v = 0.5 gives half scale and half alpha. They are
    /// enabled when showing starts and disabled when hiding ends.
    /// </summary>
    private void DelegateAniLines( float v, TimeAnimation.Ani ani) {
        foreach (Transform tm in m_lines) {
            tm.localScale = new Vector3(v, v, 1f);

            SpriteRoot spriteRoot = tm.gameObject.GetComponent<SpriteRoot>();
            spriteRoot.Color = new Color(1f, 1f, 1f, v);

            if (ani == TimeAnimation.Ani.Show)
            {
                spriteRoot.gameObject.SetActive(true);
            }
            else if (ani == TimeAnimation.Ani.EndHide)
            {
                spriteRoot.gameObject.SetActive(false);
            }
        }
    }

    private void DelegateAniButtons(float v, TimeAnimation.Ani ani) {
        float f = v;
        Vector3 vScale = new Vector3(f, f, 1);
        foreach (Transform tm in m_buttons) {
            tm.localScale = vScale;
        }

        for (int i = 0; i < m_bEnables.Length; ++i)
        {
            bool enable = m_bEnables[i];
            // Alpha comes from UnityUtil.Interpolation, with 1 passed for enabled buttons and 0.5
            // for disabled ones as the last argument. The same color is applied to the button and
            // its text.
            float temp = UnityUtil.Interpolation((EZAnimation.EASING_TYPE)41, v, 1f, 0f, enable ? 1f : 0.5f );
            {
                Color c = new Color(1, 1, 1, temp);
                UIButton spriteRoot = m_buttons[i].gameObject.GetComponent<UIButton>();
                spriteRoot.Color = c;
                if (null != spriteRoot.spriteText)
                {
                    spriteRoot.spriteText.Color = c;
                }
            }

            if( ani == TimeAnimation.Ani.Show )
            {
                m_bNeedMarkUpdate = true;
                m_buttons[i].gameObject.SetActive(true);
            } else if( ani == TimeAnimation.Ani.EndShow ) {
                if (enable)
                {
                    m_buttons[i].gameObject.layer = 8;

                    if( m_bNeedMarkUpdate ) {
                        UpdateNewMark();
                        m_bNeedMarkUpdate = false;
                    }
                }
                else
                {
                    m_buttons[i].gameObject.layer = 13;
                }
            } else if( ani == TimeAnimation.Ani.EndHide ) {
                m_buttons[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Re-enables every button, pushes the menu and activates the object before starting the
    /// coroutine, because a coroutine cannot start on an inactive object.
    /// </summary>
    public void Show() {
        for (int i = 0; i < m_bEnables.Length; ++i) {
            m_bEnables[i] = true;
        }
        SoundManager.Instance.PlayUISound(UI_SOUND.OpenMenu);
        PopupCameraManager.Push(this, GetType().ToString());
        gameObject.SetActive(true);
        StartCoroutine(ShowAfter());
    }

    System.Collections.IEnumerator ShowAfter() {
        UIManager.instance.LockInput();
        yield return null;

        m_aniBlack.Show();

        float start = Time.realtimeSinceStartup;
        while( Time.realtimeSinceStartup - start < 0.2f ) {
            yield return null;
        }

        m_aniLines.Show();

        start = Time.realtimeSinceStartup;
        while( Time.realtimeSinceStartup - start < 0.2f ) {
            yield return null;
        }

        m_aniButtons.Show();

        UIManager.instance.UnlockInput();
    }

    private void OnHide()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.CloseMenu);
        StartCoroutine(HideAfter());
    }

    /// <summary>
    /// Runs the hide callback first, then hides buttons, lines and backdrop 0.2 s apart. It waits
    /// another 0.2 s before popping, unlocking input and destroying the menu.
    /// </summary>
    System.Collections.IEnumerator HideAfter() {
        UIManager.instance.LockInput();

        if (m_delegateHide != null)
        {
            m_delegateHide();
        }

        m_aniButtons.Show(false);

        float start = Time.realtimeSinceStartup;
        while( Time.realtimeSinceStartup - start < 0.2f ) {
            yield return null;
        }

        m_aniLines.Show(false);

        start = Time.realtimeSinceStartup;
        while( Time.realtimeSinceStartup - start < 0.2f ) {
            yield return null;
        }

        m_aniBlack.Show(false);

        start = Time.realtimeSinceStartup;
        while( Time.realtimeSinceStartup - start < 0.2f ) {
            yield return null;
        }

        PopupCameraManager.Pop(this);
        
        UIManager.instance.UnlockInput();

        DestroyImmediate(gameObject);
    }

    private void OnMyBag()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        // Opens the shop on the MyKit box and All category, with an empty hide callback.
        ShopPanel.s_box = Box.MyKit;
        ShopPanel.s_category = Category.All;
        ShopInfo.Instance.m_delegateHide = delegate()
        {
        };
        ShopInfo.Instance.Show();
    }

    private void OnFishList()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupFishBookCamera comp = PopupFishBookCamera.Instantiate();
		// Refreshes the marks when the fish book closes, so its mark reflects the book's state
		// after it closes.
		comp.m_delegateHide = delegate(PopupFishBookCamera p) {
            this.UpdateNewMark();
        };
		comp.Show();
    }

    private void OnQuest()
    {
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        PopupQuestV2Camera.Instance.SetPopupMode(QUEST_MODE.Default);
        PopupQuestV2Camera.Instance.Show();
    }

    private void OnAchievement()
    {
        if (D.L)
        {
            Debug.Log("OnAchievement");
        }
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        // Records this object's name before leaving for the achievement scene. The menu is popped
        // from the manager but not destroyed here.
        AchievementInfo.SetOldCamera(gameObject.name);
        PopupCameraManager.Pop(this);
        UnityScene.GoAchievement();
    }
    /// <summary>
    /// Loads and instantiates the menu prefab. Returns null when loading fails, or when the
    /// component is missing, in which case the instance is destroyed.
    /// </summary>
    public static PopupMenuCamera Instantiate()
    {
        Object res = Resources.Load("UI/PopupPanel/PopupMenuCamera");
        if(null == res)
        {
            if (D.L)
            {
                Debug.LogError("Resources.Load(PopupMenuCamera) fail");
            }
            return null as PopupMenuCamera;
        }
        GameObject go = Object.Instantiate(res) as GameObject;
        PopupMenuCamera comp = go.GetComponent<PopupMenuCamera>();
        if(null == (Object)comp)
        {
            if (D.L)
            {
                Debug.LogError("Resources.Load(PopupMenuCamera) -> GetComponent<PopupMenuCamera>() fail");
            }
            Destroy(go);
            return null;
        }
        return comp;
    }
    private void OnHub()
    {
        if (D.L)
        {
            Debug.Log("OnHub: is_guest=" + Hub2Manager.Instance.IsGuest);
        }
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        // Guests get the hub login view; others get the hub dialog with an empty completion
        // callback.
        if (Hub2Manager.Instance.IsGuest)
        {
            PluginManager.Instance.ShowHubLoginView();
        }
        else
        {
            Hub2Manager.Instance.ShowDialog(() =>
            {
            });
        }
    }

    private void OnOption()
    {
        if (D.L)
        {
            Debug.Log("OnOption");
        }
        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
        // Pops the menu before switching to the options scene.
        PopupCameraManager.Pop(this);
        UnityScene.GoOption();
    }
}
