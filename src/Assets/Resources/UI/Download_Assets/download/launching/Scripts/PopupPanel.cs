/*
 * Shows a message popup with up to two buttons. BringIn sets the message, shows or hides each
 * button depending on whether its label is null, stores the callback and brings the panel in.
 * OnButton1 and OnButton2 report id 0 or 1 to the callback and then dismiss.
 */
using UnityEngine;
public class PopupPanel : MonoBehaviour
{
    public UIPanel m_panelPopup;

    public UIButton m_button1;
    public UIButton m_button2;

    public SpriteText m_textButton1;
    public SpriteText m_textButton2;

    public SpriteText m_textMessage;

    public delegate void Popup_OnButton(int id);
    Popup_OnButton m_delegateOnButton = null;

	// Use this for initialization
	void Start ()
    {
      
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnButton1()
    {
        // The callback runs before Dismiss; with a null callback the button only dismisses.
        if (m_delegateOnButton != null)
            m_delegateOnButton(0);

        this.Dismiss();
    }
    void OnButton2()
    {
        if (m_delegateOnButton != null)
            m_delegateOnButton(1);
        
        this.Dismiss();
    }

    public void BringIn(string msg, string b1, string b2, Popup_OnButton cb)
    {
        m_textMessage.Text = msg;

        // Only a null label hides the button and its text; an empty string still shows it.
        if (b1 == null)
        {
            m_button1.gameObject.SetActive(false);
            m_textButton1.gameObject.SetActive(false);
        }
        else
        {
            m_button1.gameObject.SetActive(true);
            m_textButton1.gameObject.SetActive(true);

            m_textButton1.Text = b1;
        }

        if (b2 == null)
        {
            m_button2.gameObject.SetActive(false);
            m_textButton2.gameObject.SetActive(false);
        }
        else
        {
            m_button2.gameObject.SetActive(true);
            m_textButton2.gameObject.SetActive(true);

            m_textButton2.Text = b2;
        }


        // Replaces any earlier callback, so only the latest BringIn caller learns of a press.
        m_delegateOnButton = cb;
        m_panelPopup.BringIn();
    }

    void Dismiss()
    {
        m_panelPopup.Dismiss();
    }
}
