/*
 * Briefly shows a jerking effect panel: it brings the panel in, then dismisses it 0.89 s later,
 * with the sprite placed near the left edge.
 */
using UnityEngine;
using System.Collections;

public class JerkingEffect : MonoBehaviour 
{
    public UIPanel      m_panelRight    = null;
    public PackedSprite m_spriteEffect  = null;

    void Start()
    {
        Vector2 vWorldSize;
        Camera cameraUI = GameObject.FindWithTag("UICamera").camera;
        UnityUtil.GetResolutionWorldSpace(cameraUI, out vWorldSize);

        Vector3 tempPos = m_spriteEffect.transform.localPosition;
        // Measured from the centre, a UI view 200 wide gives x = -30, which is 70 units in from
        // the left edge.
        tempPos.x = 70f - vWorldSize.x * 0.5f;
        m_spriteEffect.transform.localPosition = tempPos;

        m_panelRight.Dismiss();
    }

    void Update()
    {

    }

    public void BringInEffect()
    {
        m_panelRight.BringIn();
        StartCoroutine(DismissEffect());
    }

    private IEnumerator DismissEffect()
    {
        yield return new WaitForSeconds(0.89f);

        m_panelRight.Dismiss();
    }
}
