/*
 * Drives a neon sprite-sheet animation that appears only at night. Start finds the map's
 * "feb_neon" child, remaps its first child's mesh UVs to cover one cell of the sheet, and hides
 * the neon object; if the child is missing, the component disables itself. Each frame, the
 * day/night state from the shared InGameProc shows or hides the object. While it is shown, the
 * material's texture offset steps to the next cell once per frame period.
 */
using UnityEngine;

public class NightTexAniObject : MonoBehaviour
{
    /// <summary>
    /// Values set in the Inspector for these six fields are replaced in SetSpriteTexture, so change
    /// the sheet layout there.
    /// </summary>
    public int m_iTotRowNum; // 전체 행의 개수
    public int m_iTotColumnNum; // 전체 열의 개수
    public int m_iAniFramePerSec;
    public float m_fTotTexSize;
    public float m_fUnitTexSize;
    public float m_fPadding;

    /// <summary>
    /// Current cell indices: columns count from the left, rows count downward from the top cell.
    /// </summary>
    public int m_iRowCnt;
    public int m_iColumnCnt;

    // 애니메이션 타이밍관련
    private float m_fAccumAniTime; // 누적 시간
    private float m_fAniFrameTime; // 이미지를 바꾸는 주기

    // 그릴 Texture 관련
    private float m_fNextTexDist;
    /// <summary>
    /// UV distance between neighbouring cells as a fraction of the whole sheet; RemapSpriteUV sets
    /// it and AnimateSpriteTexture uses it as the offset step.
    /// </summary>
    private float m_fNextTexRatio;
    private int m_iTexNum;

    // 자동 켜고 끄기
    private bool m_bTexAniOn;

    // 연산을 위한 
    private GameObject m_objNeonChild; // 연산 캐싱을 위한 자식 오브젝트 참조
    private Transform m_tmNeonObject;
    private Material m_mtrlSpriteAni;

    private InGameProc m_InGameProc;

    #region MonoBehaviour Method

    void Start()
    {
        Init();
    }

    #endregion MonoBehaviour Method

    #region Sprite Animation Method

    private void Init()
    {
        m_InGameProc = Singleton<InGameProc>.Instance;
        if (UnityUtil.GetChild(m_InGameProc.m_objMap.transform, "feb_neon", out m_tmNeonObject))
        {
            m_objNeonChild = m_tmNeonObject.GetChild(0).gameObject;

            if (m_objNeonChild != null)
            {
                // Reading renderer.material gives this object its own material instance, so offset
                // changes affect only this neon.
                m_mtrlSpriteAni = m_objNeonChild.renderer.material;

                SetSpriteTexture();
                RemapSpriteUV();
            }
            else
            {
                m_mtrlSpriteAni = null;
            }
            // Starts hidden with m_bTexAniOn false, so the first night state both turns the flag
            // on and shows the object.
            m_tmNeonObject.gameObject.SetActive(false);
        }
        else
        {
            // Disabling the component stops Update, so the missing neon transform is never used.
            enabled = false;
        }
    }

    private void SetSpriteTexture()
    {
        m_iTotRowNum = 1;
        m_iTotColumnNum = 1;
        m_iAniFramePerSec = 1;
        m_fTotTexSize = 64f;
        m_fUnitTexSize = 32f;
        m_fPadding = 0;

        // With 1 frame per second the period is 1 s; the cell step is 32 + 0 = 32 texels.
        m_fAniFrameTime = 1f / m_iAniFramePerSec;
        m_fNextTexDist = m_fUnitTexSize + m_fPadding;
    }

    private void RemapSpriteUV()
    {
        Mesh mesh = m_objNeonChild.GetComponent<MeshFilter>().mesh;
        int iVertCount = mesh.vertexCount;
        Vector2[] vNewUV = new Vector2[iVertCount];

        // With sizes 64 and 32: fDist = 0.5, fRatio = 0.5, step ratio = 0.5. Each UV x maps into
        // [0, 0.5] and each y into [0.5, 1], the top-left quarter of the sheet.
        float fDist = (m_fTotTexSize - m_fUnitTexSize) / m_fTotTexSize;
        float fRatio = m_fUnitTexSize / m_fTotTexSize;
        m_fNextTexRatio = m_fNextTexDist / m_fTotTexSize;

        for (int iIndex = 0; iIndex < iVertCount; ++iIndex)
        {
            vNewUV[iIndex].x = mesh.uv[iIndex].x * fRatio;
            vNewUV[iIndex].y = fDist + ((1f - fDist) * mesh.uv[iIndex].y);
        }

        mesh.uv = vNewUV;
    }

    #endregion Sprite Animation Method

    #region Sprite Auto Control Method

    void Update()
    {
        UpdateDayNightCycle();

        if (m_bTexAniOn)
        {
            AnimateSpriteTexture();
        }
    }

    private void UpdateDayNightCycle()
    {
        DAY_NIGHT_CYCLE unDayNightState = m_InGameProc.m_DayNightCycle.GetDayNightState();

        switch (unDayNightState)
        {
        case DAY_NIGHT_CYCLE.StartSunsetToNight:
        case DAY_NIGHT_CYCLE.SunsetToNight:
        case DAY_NIGHT_CYCLE.StartNightTime:
        case DAY_NIGHT_CYCLE.NightTime:
        case DAY_NIGHT_CYCLE.StartNightToNextDay:
        case DAY_NIGHT_CYCLE.NightToNextDay:
            // The object is toggled only when the state changes, so SetActive runs once per
            // day/night transition.
            if (m_bTexAniOn == false)
            {
                m_bTexAniOn = true;
                m_tmNeonObject.gameObject.SetActive(true);
            }
            break;

        default:
            if (m_bTexAniOn == true)
            {
                m_bTexAniOn = false;
                m_tmNeonObject.gameObject.SetActive(false);
            }
            break;
        }
    }

    private void AnimateSpriteTexture()
    {
        m_fAccumAniTime += Time.deltaTime;

        if (m_fAccumAniTime < m_fAniFrameTime)
        {
            return;
        }

        // Resetting to zero instead of subtracting the period drops the extra time, so each cell
        // stays up for at least one period.
        m_fAccumAniTime = 0f;
        m_iColumnCnt += 1;

        // The checks use greater-than, so indices run 0..m_iTotColumnNum and 0..m_iTotRowNum. With
        // both set to 1 the cycle is (0,0), (1,0), (0,1), (1,1), then (0,0): four cells of a 2x2
        // sheet.
        if (m_iColumnCnt > m_iTotColumnNum)
        {
            m_iRowCnt += 1;
            m_iColumnCnt = 0;

            if (m_iRowCnt > m_iTotRowNum)
            {
                m_iRowCnt = 0;
                m_iColumnCnt = 0;
            }
        }

        Vector2 vPosOffset;
        vPosOffset.x = m_iColumnCnt * m_fNextTexRatio;
        // The y offset is negative because the start cell is the top row and lower rows have
        // smaller V values; row 1 gives y = -0.5.
        vPosOffset.y = -m_iRowCnt * m_fNextTexRatio;
        m_mtrlSpriteAni.SetTextureOffset("_MainTex", vPosOffset);
    }

    #endregion Sprite Auto Control Method
}
