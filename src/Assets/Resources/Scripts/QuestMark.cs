using UnityEngine;

/// <summary>
/// 퀘스트 수행중 표시 마크
/// </summary>
public class QuestMark : MonoBehaviour
{
	public SpriteRoot m_imgCover;			// 첫 레이어
	public Transform m_tmQuestMark;			// 마크 트랜스폼	

	private LoopAnimation m_aniMark = new LoopAnimation( 0.5f );
	#region Unity
	void Start()
	{
		UnityUtil.SetRenderCamera( this );

		m_aniMark.Play();

		m_aniMark.SetAni( ( float v ) =>
		                 {
			// The mark bobs vertically: y is -0.5 plus the loop value v, while x and z stay fixed.
			m_tmQuestMark.localPosition = new Vector3( 0f, -0.5f + v, -0.1f );
		}
		);
	}

	void Update()
	{
		m_aniMark.Update();
	}
	#endregion
}
