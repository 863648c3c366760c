using UnityEngine;

/// <summary>
/// 스턴 발동용 드래그 입력 기록 (InGameTension).
/// </summary>
public class DragInfo
{
	public float m_fThreshold;
	public int m_iCnt;
	public Vector2 m_vWhichDir;
	public Vector2 m_vStartPos;
	public Vector2 m_vEndPos;
	public Vector2[] m_vDragPos;

	public DragInfo(float fThreshold, Vector2 vWhichDir)
	{
		m_fThreshold = fThreshold;
		m_vWhichDir = vWhichDir;
		m_iCnt = 0;
		m_vStartPos = Vector2.zero;
		m_vEndPos = Vector2.zero;
		m_vDragPos = new Vector2[101];
	}
}
