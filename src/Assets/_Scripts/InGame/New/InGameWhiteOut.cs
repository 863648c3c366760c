/*
 * Plays a white screen flash through a small state machine. Another component calls
 * SetWhiteOutState(StartWhiteOut), which shows a transparent white sprite sized to the UI view.
 * WhiteOut then raises alpha to full, and a coroutine waits 0.07 s, sets the fish state to Hanging
 * and starts DecreaseWhiteOut. Once the sprite has faded out, Dismiss deactivates it and returns
 * to Idle.
 */
using UnityEngine;
using System.Collections;

public class InGameWhiteOut : MonoBehaviour 
{
    public PackedSprite     m_spriteWhite       = null;

    private float           m_fAlpha            = 0.0f;
    private Vector2         m_vWorldSize        = Vector2.zero;

    private WHITE_OUT_STATE m_eWhiteOutState    = WHITE_OUT_STATE.Idle;

    void Start()
    {
        m_eWhiteOutState = WHITE_OUT_STATE.Idle;

        Camera cameraUI = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        UnityUtil.GetResolutionWorldSpace(cameraUI, out m_vWorldSize);
        m_fAlpha = 0.0f;
        m_spriteWhite.gameObject.SetActive(false);
    }

    void Update()
    {
        switch(m_eWhiteOutState)
        {
            case WHITE_OUT_STATE.StartWhiteOut:
                UpdateStartWhiteOut();
                break;
            case WHITE_OUT_STATE.WhiteOut:
                UpdateWhiteOut();
                break;
            case WHITE_OUT_STATE.DecreaseWhiteOut:
                UpdateDecreaseWhiteOut();
                break;
            case WHITE_OUT_STATE.Dismiss:
                UpdateDismiss();
                break;
            case WHITE_OUT_STATE.Idle:
            default:
                UpdateIdle();
                break;
        }
    }

    public void SetWhiteOutState(WHITE_OUT_STATE eState)
    {
        if (m_eWhiteOutState == eState)
        {
            return;
        }

        m_eWhiteOutState = eState;
    }

    private void UpdateIdle()
    {

    }

    private void UpdateStartWhiteOut()
    {
        m_spriteWhite.gameObject.SetActive(true);

        Color tColor = Color.white;
        tColor.a = 0.0f;
        m_fAlpha = 0.0f;
        m_spriteWhite.SetColor(tColor);
        // Made 5 units wider and taller than the UI view measured in Start.
        m_spriteWhite.SetSize(m_vWorldSize.x + 5f, m_vWorldSize.y + 5f);

        SetWhiteOutState(WHITE_OUT_STATE.WhiteOut);
    }

    private void UpdateWhiteOut()
    {
        // At 20 per second the flash reaches full opacity in about 0.05 s. At 1 it parks in Idle,
        // holding full white until the coroutine moves on.
        m_fAlpha += Time.deltaTime * 20.0f;
        if (m_fAlpha > 1.0f)
        {
            m_fAlpha = 1.0f;
            StartCoroutine(BackToBeNormal());
            SetWhiteOutState(WHITE_OUT_STATE.Idle);
        }

        Color tColor = Color.white;
        tColor.a = m_fAlpha;
        m_spriteWhite.SetColor(tColor);
    }

    private void UpdateDecreaseWhiteOut()
    {
        // Fades at 0.333 per second, so going from full to clear takes about 3 s.
        m_fAlpha -= Time.deltaTime * 0.333f;
        if (m_fAlpha < 0.0f)
        {
            m_fAlpha = 0.0f;
            SetWhiteOutState(WHITE_OUT_STATE.Dismiss);
        }

        Color tColor = Color.white;
        tColor.a = m_fAlpha;
        m_spriteWhite.SetColor(tColor);
    }

    private void UpdateDismiss()
    {
        m_spriteWhite.gameObject.SetActive(false);
        SetWhiteOutState(WHITE_OUT_STATE.Idle);
    }

    private IEnumerator BackToBeNormal()
    {
        yield return new WaitForSeconds(0.07f);

        Singleton<InGameProc>.Instance.m_FishObject.SetFishState(FISH_STATE.Hanging);

        SetWhiteOutState(WHITE_OUT_STATE.DecreaseWhiteOut);
    }
}
