/*
 * Hosts an NPC_Dialog prefab under its own camera and registers it with PopupCameraManager while
 * it is open. Each public Show method starts a coroutine that waits one frame, pushes the popup,
 * loads the dialog on first use, initializes it with this object's camera and wires its hide
 * request back to Hide. Hide pops the popup at once, then runs the optional close callback and
 * destroys the object half a second later.
 */
using System.Collections;
using UnityEngine;

//------------------------------------------------------------------------------
public class PopupNpcDialogCamera : MonoBehaviour, IPopupCamera
{
    public Camera m_camera;
    /// <summary>
    /// Created lazily by LoadNpcDialog and reused if the same popup is shown again.
    /// </summary>
    private NPC_Dialog m_npcDialog = null;

    public delegate void DelegateClose();

    /// <summary>
    /// Optional; HideAfter checks it for null before calling.
    /// </summary>
    public DelegateClose m_delegateClose = null;

    public Camera GetCamera()
    {
        // Returns the serialized camera, whereas the dialog is initialized with
        // GetComponent<Camera>() on this object.
        return m_camera;
    }

    public void OnEscape()
    {
        if (D.L) Debug.Log("OnEscape");
        // Before any dialog exists, escape just closes the popup. In the option scene it advances
        // the summary; otherwise it acts as the dialog's Yes.
        if (m_npcDialog == null)
        {
            OnHide();
            return;
        }
        if (UnityScene.IsInOption)
        {
            m_npcDialog.OnNextSummary();
            return;
        }
        m_npcDialog.OnYes();
    }
    
	void Start ()
    {
	}
	
	void Update ()
    {
	}

    public void ShowFirstReadyDialog()
    {
        StartCoroutine(ShowFirstReadyDialogAfter());
    }

    public void ShowTutorialDialog(NPC_DIALOG_MODE eMode)
    {
        StartCoroutine(ShowTutorialDialogAfter(eMode));
    }

    public void ShowLinkingDialog(System.String strQuestId, bool bPre)
    {
        StartCoroutine(ShowLinkingDialogAfter(strQuestId, bPre));
    }

    public void ShowCustomDialog(string strBaseTag, NpcDialogUISytle style)
    {
        StartCoroutine(ShowCustomDialogAfter(strBaseTag, style));
    }

    public void Hide()
    {
        PopupCameraManager.Pop(this);
        StartCoroutine(HideAfter());
    }

    public void SaveCurrentInGameTutorial()
    {
        // Requires one of the Show methods to have created m_npcDialog first.
        m_npcDialog.SaveCurrentInGameTutorial();
    }

    private void LoadNpcDialog()
    {
        // Loads and parents the dialog only once. Its local position is set to (0, 0, 50) relative
        // to this popup.
        if (m_npcDialog == null)
        {
            Object prefab = Resources.Load("UI/NPC_DIalogPanel/NPC_DialogUI");
            if (prefab == null)
            {
                if (D.L) Debug.LogError("NPC_Dialog load fail");
            }
            GameObject goIns = Instantiate(prefab) as GameObject;
            m_npcDialog = goIns.GetComponent<NPC_Dialog>();
            goIns.transform.parent = transform;
            Vector3 v3 = goIns.transform.localPosition;
            v3.x = 0;
            v3.y = 0;
            v3.z = 50;
            goIns.transform.localPosition = v3;
        }
    }

    private IEnumerator ShowFirstReadyDialogAfter()
    {
        yield return null;

        PopupCameraManager.Push(this, this.GetType().ToString());

        LoadNpcDialog();
        m_npcDialog.Init(GetComponent<Camera>());
        // Routing the dialog's own hide request through Hide makes the manager pop and the delayed
        // destroy happen however the dialog closes.
        m_npcDialog.m_delHide = (() => { Hide(); });
        m_npcDialog.ShowFirstReady();

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

    private IEnumerator ShowTutorialDialogAfter(NPC_DIALOG_MODE eMode)
    {
        yield return null;

        PopupCameraManager.Push(this, this.GetType().ToString());

        LoadNpcDialog();
        m_npcDialog.Init(GetComponent<Camera>());
        m_npcDialog.m_delHide = (() => { Hide(); });
        m_npcDialog.ShowTutorial(eMode);

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

    private IEnumerator ShowLinkingDialogAfter(System.String strQuestId, bool bPre)
    {
        yield return null;

        PopupCameraManager.Push(this, this.GetType().ToString());

        LoadNpcDialog();
        m_npcDialog.Init(GetComponent<Camera>());
        m_npcDialog.m_delHide = (() => { Hide(); });
        m_npcDialog.ShowLinkingDialog(strQuestId, bPre);

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

    private IEnumerator ShowCustomDialogAfter(string strBaseTag, NpcDialogUISytle style)
    {
        yield return null;

        PopupCameraManager.Push(this, this.GetType().ToString());

        LoadNpcDialog();
        m_npcDialog.Init(GetComponent<Camera>());
        m_npcDialog.m_delHide = (() => { Hide(); });
        m_npcDialog.ShowCustomDialog(strBaseTag, style);

        SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
    }

    /// <summary>
    /// The close callback runs in the same frame as Hide, before the yield. Destruction follows
    /// after another frame plus 0.5 seconds.
    /// </summary>
    private IEnumerator HideAfter()
    {
        if (m_delegateClose != null)
        {
            m_delegateClose();
        }

        yield return null;
        Destroy(gameObject, 0.5f);
    }

    private void OnHide()
    {
        if (D.L) Debug.Log("OnHide");
        Hide();
    }

    public static PopupNpcDialogCamera Instantiate()
    {
        // Same load pattern as the other popups: null on a missing prefab or component, and the
        // orphan instance is destroyed.
        Object prefab = Resources.Load("UI/PopupPanel/PopupNpcDialogCamera");
        if (null == prefab)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupNpcDialogCamera) fail");
            return null;
        }
        GameObject goIns = Instantiate(prefab) as GameObject;
        PopupNpcDialogCamera popup = goIns.GetComponent<PopupNpcDialogCamera>();
        if (null == popup)
        {
            if (D.L) Debug.LogError("Resources.Load(PopupNpcDialogCamera) -> GetComponent<PopupNpcDialogCamera>() fail");
            Destroy(goIns);
            return null;
        }
        return popup;
    }   
}
