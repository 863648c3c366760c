using UnityEngine;

/// <summary>
/// 수면 텍스처 애니메이션: 텍스처 여러 장, 각 장은 행x열 칸의 아틀라스. 초당 프레임으로 칸을 넘긴다.
/// </summary>
public class SpriteTexObject : MonoBehaviour
{
	public int m_iTexNum = 1;
	public int m_iTotRowNum = 1;
	public int m_iTotColumnNum = 1;
	public int m_iAniFramePerSec = 30;
	public float m_fTotTexSize = 512f;
	public float m_fUnitTexSize = 512f;
	public float m_fPadding = 0f;
	public bool m_bUseLoadDefault = true;

	private Texture[] m_texWater = null;
	private float m_fAccumTime = 0f;
	private int m_iCurrTex = 0;
	private int m_iCurrRow = 0;
	private int m_iCurrColumn = 0;
	private Vector2 m_vUVScale = Vector2.one;
	private Vector2 m_vUVOffset = Vector2.zero;

	public void LoadTexture(Texture[] textures)
	{
		m_texWater = textures;
		m_iCurrTex = 0;
		m_iCurrRow = 0;
		m_iCurrColumn = 0;
		RemapSpriteUV();
		ApplyTexture();
	}

	/// <summary>
	/// 한 칸의 UV 크기를 다시 계산한다 (칸 크기 / 전체 크기).
	/// </summary>
	public void RemapSpriteUV()
	{
		float fRatio = (m_fTotTexSize > 0f) ? m_fUnitTexSize / m_fTotTexSize : 1f;
		m_vUVScale = new Vector2(fRatio, fRatio);
		if (renderer != null && renderer.material != null)
		{
			renderer.material.SetTextureScale("_MainTex", m_vUVScale);
		}
		UpdateOffset();
	}

	void Update()
	{
		if (m_iAniFramePerSec <= 0)
		{
			return;
		}

		m_fAccumTime += Time.deltaTime;
		float fFrameTime = 1f / m_iAniFramePerSec;
		while (m_fAccumTime >= fFrameTime)
		{
			m_fAccumTime -= fFrameTime;
			NextFrame();
		}
	}

	void NextFrame()
	{
		++m_iCurrColumn;
		if (m_iCurrColumn >= m_iTotColumnNum)
		{
			m_iCurrColumn = 0;
			++m_iCurrRow;
			if (m_iCurrRow >= m_iTotRowNum)
			{
				m_iCurrRow = 0;
				m_iCurrTex = (m_iCurrTex + 1) % Mathf.Max(1, m_iTexNum);
				ApplyTexture();
			}
		}
		UpdateOffset();
	}

	void UpdateOffset()
	{
		float fStep = (m_fTotTexSize > 0f) ? (m_fUnitTexSize + m_fPadding) / m_fTotTexSize : 0f;
		m_vUVOffset = new Vector2(m_iCurrColumn * fStep, 1f - (m_iCurrRow + 1) * fStep);
		if (renderer != null && renderer.material != null)
		{
			renderer.material.SetTextureOffset("_MainTex", m_vUVOffset);
		}
	}

	void ApplyTexture()
	{
		if (m_texWater == null || m_texWater.Length == 0)
		{
			return;
		}
		Texture tex = m_texWater[m_iCurrTex % m_texWater.Length];
		if (renderer != null && renderer.material != null)
		{
			renderer.material.SetTexture("_MainTex", tex);
		}
	}
}
