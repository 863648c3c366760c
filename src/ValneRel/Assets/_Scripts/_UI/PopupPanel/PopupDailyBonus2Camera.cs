/*
 * Shows a one-button daily bonus popup. The static Show loads the prefab, marks it as shown and
 * stores the close callback. Start then destroys any instance not created through Show, sets the
 * texts and starts ShowAfter, which waits a frame, fades in a dark backdrop, then brings in the
 * panel and registers with PopupCameraManager. The yes button and the escape key both run OnYes.
 * OnYes dismisses the panel, fades out and unregisters, then after one second calls the stored
 * callback and destroys the object.
 */
using UnityEngine;
using System.Collections;


public class PopupDailyBonus2Camera : MonoBehaviour, IPopupCamera
{
    public SpriteRoot   m_imgBlack;
    public UIPanel      m_panel;

    public SpriteText   m_textTitle;
    public SpriteText   m_textItemName;
    public SpriteText   m_textMessage;
    public Transform    m_tmGlow;
    public UIButton m_btnYes;
        
    /// <summary>
    /// Only Show sets this to true; an instance left at false destroys itself in Start.
    /// </summary>
    bool                m_show = false;
    TimeAnimation       m_aniBlack;
    PopupDelegateAction m_funcClose;

    public Camera GetCamera() { return camera; }

    public void OnEscape()
    {
        if(D.L) Debug.Log("OnEscape");
        OnYes();
    }
    
    private void Awake()
    {
        m_btnYes.Transitions = UnityUtil.DefaultButtonAnimation();
    }

    private void Start()
    {
        if(m_show == false)
        {
            Destroy(gameObject);
            return;
        }
        
        m_aniBlack = new TimeAnimation(0.3f, (float v, TimeAnimation.Ani ani) => {
            m_imgBlack.Color = new Color(1, 1, 1, v * 0.5f);
            
            if(ani == TimeAnimation.Ani.BeginShow)
            {
                UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
                m_imgBlack.gameObject.SetActive(true);
            }
            else if(ani == TimeAnimation.Ani.EndHide)
            {
                m_imgBlack.gameObject.SetActive(false);
            }
        });
        
        // Reset to the hidden state before ShowAfter fades it in.
        m_aniBlack.HideJust();
        
        m_btnYes.LocalizedText = "#Error_Done";
        m_btnYes.scriptWithMethodToInvoke = this;
        // German and French titles get tighter line spacing.
        if(Localization.IsDE || Localization.IsFR)
        {
           m_textTitle.lineSpacing = 0.75f;
        }
        
        m_textTitle.LocalizedText = "#DailyBonus2_Title";
        m_textItemName.LocalizedText = "Ie_0001_01";
        m_textMessage.LocalizedText = "#DailyBonus2_Message";
        
        StartCoroutine( ShowAfter() );
    }

    private IEnumerator ShowAfter()
    {
        yield return null;

        m_aniBlack.Show(true);
        // The panel comes in only after the backdrop fade, waiting the animation's Max in seconds.
        yield return new WaitForSeconds(m_aniBlack.Max);

        SoundManager.Instance.PlayUISound( UI_SOUND.ButtonPopUp );
        m_panel.BringIn();
        PopupCameraManager.Push(this, this.GetType().ToString());
    }

    private void Update()
    {
        m_aniBlack.Update();
        
        // The glow spins 90 degrees per second around the z axis.
        m_tmGlow.Rotate(Vector3.forward, Time.deltaTime * 90);
    }

    private void OnYes()
    {
        SoundManager.Instance.PlayUISound( UI_SOUND.ButtonConfirm );

        m_panel.Dismiss();
        m_aniBlack.Show(false);
        PopupCameraManager.Pop(this);

        StartCoroutine( OnYesAfter() );
    }

    private IEnumerator OnYesAfter()
    {
        // The one-second wait comes before the callback. The object is destroyed 0.1 seconds after
        // the callback runs.
        yield return new WaitForSeconds(1f);

        m_funcClose();

        Destroy(gameObject, 0.1f);
    }
    
    public static void Show(PopupDelegateAction func)
    {
        Object obj = Resources.Load("UI/PopupPanel/PopupDailyBonus2Camera");
        
        // A missing prefab or component only logs and returns, so func is never called in that
        // case.
        if(null == obj)
        {
            if(D.L) Debug.LogError("Resources.Load(PopupDailyBonus2Camera) fail");
            return;
        }
        
        GameObject go = Instantiate(obj) as GameObject;
        
        PopupDailyBonus2Camera camera = go.GetComponent<PopupDailyBonus2Camera>();
        if(null == camera)
        {
            if(D.L) Debug.LogError("Resources.Load(PopupDailyBonus2Camera) -> GetComponent<PopupDailyBonus2Camera>() fail");
            Destroy(go);
            return;
        }
        
        camera.m_show = true;
        camera.m_funcClose = func;
    }
}
