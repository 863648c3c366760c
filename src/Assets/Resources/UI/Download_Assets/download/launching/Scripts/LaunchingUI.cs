/*
 * Loads MainMenuScene once, on the first frame after 0.1 seconds have passed since this scene
 * loaded.
 */
using UnityEngine;


public class LaunchingUI : MonoBehaviour
{
    private bool m_bLoadMainMenu = true;

    // Update is called once per frame
    void Update()
    {
        if (Time.timeSinceLevelLoad > 0.1f && m_bLoadMainMenu)
        {
            m_bLoadMainMenu = false;
            Application.LoadLevel("MainMenuScene");
        }
    }
}
