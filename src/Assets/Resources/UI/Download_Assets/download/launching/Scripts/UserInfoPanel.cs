/*
 * Rewrites the level, experience, gold and cash texts from UserInfo.Data on every frame, so the
 * panel follows changes without any notification.
 */
using UnityEngine;
public class UserInfoPanel : MonoBehaviour
{
    public SpriteText m_textLevel;
    public SpriteText m_textExp;
    public SpriteText m_textGold;
    public SpriteText m_textShell;

	// Use this for initialization
	void Start ()
    {

    }

    // Update is called once per frame
    void Update()
    {
        m_textLevel.Text = UserInfo.Data.m_iLevel.ToString();
        m_textExp.Text = UserInfo.Data.m_iExp.ToString();
        m_textGold.Text = UserInfo.Data.m_iGold.ToString();
        // The shell text shows the m_iCash value.
        m_textShell.Text = UserInfo.Data.m_iCash.ToString();
 	}
}
