/*
 * Serializable record of one popup entry: its level, old_camra, popup and name.
 */
using UnityEngine;

[System.Serializable]
public class PopupCameraStack
{
    public int level;
    public Camera old_camra;
    public IPopupCamera popup;
    public string name;
}
