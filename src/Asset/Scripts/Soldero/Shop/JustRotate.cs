/*
 * Spins a shop item about its Y axis and scales it by its distance from the shop scroll centre, so
 * items appear only near the centre. Start finds the panel tagged ShopPanel, records the starting
 * X scale, parents the optional model and hides it. Update does nothing until SetShopCenter has
 * supplied a centre, or while SetDisable(true) is in effect.
 */
using UnityEngine;

public class JustRotate : MonoBehaviour {

    private Transform                   m_tmShopPanel;
    private Transform                   m_tmShopScroll;
    private Transform                   m_tmThis;

    private float                       m_fFirstScale;
    private GameObject                  m_model;
    private bool                        m_bDisable = false;

    public void SetDisable(bool b)      { m_bDisable = b; }
    public void SetShopCenter(Transform tm) { m_tmShopScroll = tm; }
    public void SetModel(GameObject o)      { m_model = o; }

    // Use this for initialization
    void Start () {
        m_tmShopPanel = GameObject.FindWithTag("ShopPanel").transform;

        m_tmThis = transform;
        m_fFirstScale = m_tmThis.localScale.x;

        if (null != m_model)
        {
            m_model.transform.parent = m_tmThis;
            m_model.active = false;
        }
    }

    static float fFarDist = 130;
    static float fNearDist = 110; 
    /// <summary>
    /// Width of the fade band, 130 - 110 = 20 units, used to turn a distance inside the band into a
    /// 0 to 1 scale factor.
    /// </summary>
    static float fDeltaDist = fFarDist - fNearDist;

    // Update is called once per frame
    void Update () {
        if (m_bDisable) return;
        if (null == m_tmShopScroll) return;

        // A rate of 45 degrees per second, scaled by frame time so the spin speed does not depend
        // on frame rate.
        float fDeg = 45 * Time.deltaTime;
        m_tmThis.Rotate(0.0f, fDeg, 0);

        float fDistance = Vector3.Distance(m_tmShopScroll.position, transform.position);
        // Dividing by the panel's X scale keeps the distance limits in panel-local units when the
        // panel is scaled.
        fDistance /= m_tmShopPanel.localScale.x;
        if (fDistance > fFarDist)
        { 
            if (null != m_model) m_model.active = false;
            m_tmThis.localScale = Vector3.zero;
        }
        else if (fDistance < fNearDist)
        {
            float fScale = m_fFirstScale;
            m_tmThis.localScale = new Vector3(fScale, fScale, fScale);
            if (null != m_model) m_model.active = true;
        }
        else
        {
            // Linear fade inside the band: at distance 120, (130 - 120) / 20 = 0.5, giving half
            // the starting scale.
            float fUpScale = (fFarDist - fDistance) / fDeltaDist;
            float fScale = m_fFirstScale * fUpScale;
            m_tmThis.localScale = new Vector3(fScale, fScale, fScale);
            if (null != m_model) m_model.active = true;
        }
    }
}
