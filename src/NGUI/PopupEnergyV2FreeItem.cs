/*
 * Labels both of its texts with the #Free key and opens the friend invite popup when OnFree runs.
 */
using UnityEngine;

public class PopupEnergyV2FreeItem : MonoBehaviour 
{
    public SpriteText m_textFreeTag;
    public SpriteText m_textFreeChance;

	// Use this for initialization
	void Start () 
    {
        UnityUtil.SetButtonScript(this);
        m_textFreeTag.LocalizedText = "#Free";
        m_textFreeChance.LocalizedText = "#Free";
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    void OnFree()
    {
        if (D.L)
            Debug.Log("OnFree");

        PopupFriendV3InviteCamera popup = PopupFriendV3InviteCamera.Instantiate();
        popup.Show();
        return;
    }
}
