/*
 * Keeps a stack of open popups, each drawn by its own camera, and hands the main UI camera slot to
 * whichever popup is on top. Push saves the camera in uiCameras[0] into a new entry, puts the
 * popup's camera there, and sets that camera's depth and position from its level. Pop reverses
 * this, and the topbar buttons are hidden while popups are open and shown again once the stack
 * empties. Escape sends the back action to the top popup only. The stack is static, and Instance
 * lazily creates a persistent host object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class PopupCameraManager : MonoBehaviour {
    static PopupCameraManager s_instance;

    public PopupCameraManager()
    {
        
    }

    /// <summary>
    /// Shared popup stack with the bottom at index 0 and the top at the end; each entry keeps the
    /// camera that was active before it, so Pop can hand that camera back.
    /// </summary>
    static List<PopupCameraStack> s_list = new List<PopupCameraStack>();

    public static PopupCameraManager Instance
    {
        get {
            // On first access this builds a new GameObject that survives scene loads and attaches
            // the manager to it.
            if(s_instance == null) {
                GameObject obj = new GameObject();
                DontDestroyOnLoad(obj);
                s_instance = obj.AddComponent<PopupCameraManager>();
                s_instance.name = "@PopupCameraManager";
            }
            return s_instance;
        }
    }

    public static int StackSize
    {
        get {
            return s_list.Count;
        }
    }

    public static void Escape()
    {
        if(D.L) Debug.Log("PopupCameraManager.Escape");

        // Nothing happens when no popup is open or UI input is locked; otherwise only the top
        // popup receives OnEscape and decides for itself whether to close.
        if(s_list.Count <= 0) {

            if (D.L) Debug.LogError("PopupCameraManager.Escape fail: s_list is empty");
            return;
        }
        if(UIManager.GetLockInputCount() > 0) {
            if (D.L) Debug.LogError("PopupCameraManager.Escape fail: ui input lock");
            return;
        }

        PopupCameraStack stack = s_list[s_list.Count-1];
        stack.popup.OnEscape();
    }

    public static void CheckStack()
    {
    }

    public static void Push(IPopupCamera popup, string name)
    {
        // The level is one above the current top's level, not the stack count, so levels can skip
        // after a middle pop: with levels 0 and 2 left, the next push gets 3.
        int level = 0;
        if(s_list.Count > 0) {
            level = s_list[s_list.Count-1].level+1;
        }

        {
            PopupCameraStack stack = new PopupCameraStack();
            stack.level = level;
            // The camera currently in uiCameras[0] is saved before it is replaced, so Pop can
            // restore it.
            stack.old_camra = UIManager.instance.uiCameras[0].camera;
            stack.popup = popup;
            stack.name = name;
            s_list.Add(stack);
        }
        UIManager.instance.uiCameras[0].camera = popup.GetCamera();
        popup.GetCamera().name = "popup " + level + " " + name;
        // Depth 20+level draws higher levels above lower ones, and each level's camera is moved
        // 300 units further on every axis; level 2 adds 600 to x, y and z.
        popup.GetCamera().depth = 20+level;

        {
            Vector3 pos = popup.GetCamera().transform.localPosition;
            pos.x += level*300;
            pos.y += level*300;
            pos.z += level*300;
            popup.GetCamera().transform.localPosition = pos;
        }

        if(s_list.Count > 0 && null != TopbarV2UI.Instance) {
            TopbarV2UI.Instance.HideButtons();
        }

        PopupCameraManager.Instance.PrintList("push");
        PopupCameraManager.Instance.RefreshList();
    }

    public static void Pop(IPopupCamera popup)
    {
        // Searches from the bottom for the given popup; if it is not in the stack nothing is
        // removed, but the topbar check below still runs.
        for(int i = 0; i < s_list.Count; i++) {
            if(s_list[i].popup != popup) {
                continue;
            }
            PopupCameraStack data = s_list[i];
            // Removing the top entry gives its saved camera back to uiCameras[0], while removing a
            // lower entry passes its saved camera to the entry above. Example: A (old=base), B
            // (old=A), C (old=B); popping B sets C's old camera to A, so popping C later restores
            // A.
            if(i == s_list.Count-1) {
                UIManager.instance.uiCameras[0].camera = data.old_camra;
            } else {
                s_list[i+1].old_camra = data.old_camra;
            }
            s_list.RemoveAt(i);
            break;
        }

        if(s_list.Count <= 0 && null != TopbarV2UI.Instance) {
            TopbarV2UI.Instance.ShowButtons();
        }

        PopupCameraManager.Instance.PrintList("pop");
        PopupCameraManager.Instance.RefreshList();
    }

    public static void PopAll()
    {
        s_list.Clear();
    }

    void RefreshList()
    {
    }

    void PrintList(string action)
    {
    }
}

public class PopupItemSource {
    public string m_strID;
    public string m_strIcon;
    public string m_strText;

    public PopupItemSource()
    {
    }
}

[Serializable]
public class PopupItemUI {
    [HideInInspector]
    public SpriteRoot m_imageIcon;
    public UIButton m_button;
    public Transform m_transformIcon;
    public SpriteText m_textIcon;
    public TimeAnimation m_ani;
    public string m_strID;

    public PopupItemUI()
    {
    }

    /// <summary>
    /// Callback for TimeAnimation: v becomes the alpha of the text and, when present, the icon.
    /// BeginShow activates each on the UI_POPUP layer, and EndHide deactivates it.
    /// </summary>
    public void DelegateAni(float v, TimeAnimation.Ani ani)
    {
        Color color = m_textIcon.Color;
        color.a = v;
        m_textIcon.Color = color;
        if(ani == TimeAnimation.Ani.BeginShow) {
            m_textIcon.gameObject.SetActive(true);
            m_textIcon.gameObject.layer = GameObjectLayer.UI_POPUP;
        } else if(ani == TimeAnimation.Ani.EndHide) {
            m_textIcon.gameObject.SetActive(false);
        }

        // The image icon is optional; without it only the text fades.
        if(m_imageIcon == null) {
            return;
        }

        m_imageIcon.Color = new Color(1.0f,1.0f,1.0f,v);
        if(ani == TimeAnimation.Ani.BeginShow) {
            m_imageIcon.gameObject.SetActive(true);
            m_imageIcon.gameObject.layer = GameObjectLayer.UI_POPUP;
        } else if(ani == TimeAnimation.Ani.EndHide) {
            m_imageIcon.gameObject.SetActive(false);
        }
    }
}
