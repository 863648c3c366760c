/*
 * Shows one grade mark out of an array of sprites over a gold or silver background by moving the
 * chosen objects to layer 13 and the rest to layer 14. HideAllObject makes every grade sprite and
 * both backgrounds transparent on layer 14 and caches the background sprites. SetGrade picks the
 * mark and background, and SetGradeColor tints that pair. SetGrade reads the cached backgrounds,
 * so HideAllObject must run first or no background gets picked.
 */
using UnityEngine;
public class GradeMark : MonoBehaviour
{
    public GameObject m_objGradeBgGold;
    public GameObject m_objGradeBgSilver;

    public PackedSprite[] m_arrSpriteGrade;

    public SpriteRoot m_spirteGradeD;
    public SpriteRoot m_spirteGradeC;
    public SpriteRoot m_spirteGradeB;
    public SpriteRoot m_spirteGradeA;
    public SpriteRoot m_spirteGradeS;
    public SpriteRoot m_spirteGradeSS;
    public SpriteRoot m_spirteGradeSSS;

    [HideInInspector]
    public FishingAquaFish m_eGrade;
    public int m_iGrade; // 1: D ~ 7: SSS

    SpriteRoot m_spirteBgGold;
    SpriteRoot m_spirteBgSilver;
    SpriteRoot m_spriteCurrMark;
    SpriteRoot m_spriteCurrBG;


	// Use this for initialization
	void Start ()
    {
        UnityUtil.SetRenderCamera(this);
	}

	// Update is called once per frame
	void Update ()
    {
	}

    public void HideAllObject()
    {
        Color c = new Color(1, 1, 1, 0);
        foreach (SpriteRoot s in m_arrSpriteGrade)
        {
            s.Color = c;
            UnityUtil.SetLayerRecursively(s.transform, 14);
        }

 		// These cached fields are what SetGrade assigns to m_spriteCurrBG.
 		m_spirteBgGold = m_objGradeBgGold.GetComponent<SpriteRoot>();
		m_spirteBgSilver = m_objGradeBgSilver.GetComponent<SpriteRoot>();
 		m_spirteBgGold.Color = c;
		m_spirteBgSilver.Color = c;
		UnityUtil.SetLayerRecursively(m_spirteBgGold.transform, 14);
		UnityUtil.SetLayerRecursively(m_spirteBgSilver.transform, 14);        
   }

    public void SetGradeColor(Color c)
    {
        // Returns without tinting until SetGrade has picked both a mark and a background.
        if (m_spriteCurrMark == null || m_spriteCurrBG == null)
            return;

        m_spriteCurrMark.Color = c;
        m_spriteCurrBG.Color = c;
    }

    public void SetGrade(int iGrade)
    {
        m_iGrade = iGrade;


        if (m_arrSpriteGrade == null)
        {
            if (D.L) Debug.LogError("m_arrSpriteGrade null");
            return;
        }

        for (int i = 0; i < m_arrSpriteGrade.Length; i++ )
        {
            // The grade is 1-based, so grade 3 selects index 2; grade 0 or a grade above the array
            // length selects none and leaves m_spriteCurrMark at its previous value.
            if (i+1 == m_iGrade)
            {
                UnityUtil.SetLayerRecursively(m_arrSpriteGrade[i], 13);
                m_spriteCurrMark = m_arrSpriteGrade[i];
            }
            else
            {
                UnityUtil.SetLayerRecursively(m_arrSpriteGrade[i], 14);
            }
        }

        // Grade 0 hides both backgrounds and leaves m_spriteCurrBG at its previous value.
        if (m_iGrade == 0)
        {
            UnityUtil.SetLayerRecursively(m_objGradeBgGold, 14);
            UnityUtil.SetLayerRecursively(m_objGradeBgSilver, 14);
        }
        else if (m_iGrade >= 4)
        {
            // Per the 1 D to 7 SSS scale, grades 4 (A) and up get gold, and grades 1 to 3 (D to B)
            // get silver.
            UnityUtil.SetLayerRecursively(m_objGradeBgGold, 13);
            UnityUtil.SetLayerRecursively(m_objGradeBgSilver, 14);
            m_spriteCurrBG = m_spirteBgGold;
        }
        else
        {
            UnityUtil.SetLayerRecursively(m_objGradeBgGold, 14);
            UnityUtil.SetLayerRecursively(m_objGradeBgSilver, 13);
            m_spriteCurrBG = m_spirteBgSilver;
        }
    }
}
