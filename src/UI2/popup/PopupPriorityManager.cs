/*
 * Queues popups by type and shows at most one at a time. Update first gives the quest popup
 * priority. If it exists and is showing, or TryShow makes it show, nothing else is shown that
 * call. Otherwise the first queued entry is taken from the first non-empty list, in the order
 * level-up, fish book, hooking, confirm, event. The chosen popup becomes current, and its close or
 * hide callback is wrapped so that closing clears current and the next Update can show another.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
public class PopupPriorityManager
{
    /// <summary>
    /// Holds the saved original callbacks while a popup's own delegate is wrapped.
    /// </summary>
    private static PopupPriorityManager instance = new PopupPriorityManager();

    /// <summary>
    /// One slot per type is enough, because only the current popup is ever wrapped.
    /// </summary>
    public PopupFishBookCompleteCamera.DelegateClose m_delegateClose_FishBook;
    public PopupLevelUpCamera.DelegateClose m_delegateClose_LevelUp;
    public PopupHookingCamera.DelegateHide m_delegateHide_Hooking;

    private static List<PopupFishBookCompleteCamera> listFishBook = new List<PopupFishBookCompleteCamera>();
    private static List<PopupLevelUpCamera> listLevelUp = new List<PopupLevelUpCamera>();
    private static List<PopupHookingCamera> listHooking = new List<PopupHookingCamera>();
    private static List<PopupEvent2Camera> listEvent2 = new List<PopupEvent2Camera>();
    private static List<PopupConfirmCamera> listConfirm = new List<PopupConfirmCamera>();

    /// <summary>
    /// While non-null, every queue waits; only the wrapped callbacks reset it.
    /// </summary>
    private static IPopupCamera current = null;

    public static void Update()
    {
        // do/while(false) lets break jump to the queues when there is no quest instance, while
        // return skips them entirely.
        do
        {
            if (PopupQuestV2Camera.Instance == null)
            {
                break;
            }
            if (PopupQuestV2Camera.Instance.IsShow == true)
            {
                return;
            }
            PopupQuestV2Camera.Instance.TryShow();
            if (PopupQuestV2Camera.Instance.IsShow == true)
            {
                return;
            }
        } while (false);
        
        if (current == null && listLevelUp.Count > 0)
        {
            PopupLevelUpCamera ui = listLevelUp[0];
            listLevelUp.RemoveAt(0);
            current = ui;
            instance.m_delegateClose_LevelUp = ui.m_delegateClose;
            // The wrapper restores the popup's original delegate and clears the saved slot before
            // invoking it, so the popup ends with its own callback again.
            ui.m_delegateClose = delegate() 
            {
                ui.m_delegateClose = instance.m_delegateClose_LevelUp;
                instance.m_delegateClose_LevelUp = null;
                current = null;
                ui.m_delegateClose();
            };
            ui.ShowNow();
        }

        // Each later block also checks current, which the earlier block set, so a single Update
        // shows no more than one queued popup.
        if (current == null && listFishBook.Count > 0)
        {
            PopupFishBookCompleteCamera ui = listFishBook[0];
            listFishBook.RemoveAt(0);
            current = ui;
            instance.m_delegateClose_FishBook = ui.m_delegateClose;
            ui.m_delegateClose = delegate()
            {
                ui.m_delegateClose = instance.m_delegateClose_FishBook;
                instance.m_delegateClose_FishBook = null;
                current = null;
                ui.m_delegateClose();
            };
            ui.ShowNow();
        }

        if (current == null && listHooking.Count > 0)
        {
            PopupHookingCamera ui = listHooking[0];
            listHooking.RemoveAt(0);
            current = ui;
            instance.m_delegateHide_Hooking = ui.m_delegateHide;
            ui.m_delegateHide = delegate(PopupHookingCamera a)
            {
                ui.m_delegateHide = instance.m_delegateHide_Hooking;
                instance.m_delegateHide_Hooking = null;
                current = null;
                ui.m_delegateHide(ui);
            };
            ui.ShowNow();
        }

        if (current == null && listConfirm.Count > 0)
        {
            PopupConfirmCamera ui = listConfirm[0];
            listConfirm.RemoveAt(0);
            current = ui;
            // For confirm and event popups the close delegate is replaced outright with nothing
            // saved, and only clears current.
            ui.m_delClose = delegate()
            {
                current = null;
            };
            ui.ShowNow();
        }

        if (current == null && listEvent2.Count > 0)
        {
            PopupEvent2Camera ui = listEvent2[0];
            listEvent2.RemoveAt(0);
            current = ui;
            ui.m_delClose = delegate()
            {
                current = null;
            };
            ui.ShowNow();
        }
    }

    public static void ShowRequest(PopupFishBookCompleteCamera popup)
    {
        // Only enqueues. The popup is shown by a later Update once nothing else is current, and
        // duplicates are kept.
        listFishBook.Add(popup);
    }

    public static void ShowRequest(PopupLevelUpCamera popup)
    {
        listLevelUp.Add(popup);
    }

    public static void ShowRequest(PopupHookingCamera popup)
    {
        listHooking.Add(popup);
    }

    public static void ShowRequest(PopupEvent2Camera popup)
    {
        listEvent2.Add(popup);
    }

    public static void ShowRequest(PopupConfirmCamera popup)
    {
        listConfirm.Add(popup);
    }
}
