/*
 * Scales this background once, at Start, to the UI camera's visible width, keeping the image's
 * height-to-width ratio.
 */
using UnityEngine;

public class WorldMapBG : MonoBehaviour
{
	private const float m_ImgHeight = 237.037f;
	private const float m_ImgWidth = 133.3333f;

	private Camera		m_camUI;
	private float		m_fScreenWidth;
	private float		m_fScreenHeight;
	private float		m_fWorldXPerPixel;

	void Start( )
	{
		m_camUI = GameObject.FindWithTag( "UICamera" ).GetComponent<Camera>( );
		m_fScreenHeight = m_camUI.orthographicSize * 2;
		// Orthographic size is half the view height, so the width follows from the screen aspect
		// ratio.
		m_fScreenWidth = m_fScreenHeight * Screen.width / Screen.height;

		// For example, a view width of 10 gives a height of 237.037 * 10 / 133.3333, or about
		// 17.78.
		float fCalculatedHeight = m_ImgHeight * m_fScreenWidth / m_ImgWidth;

		transform.localScale = new Vector3( m_fScreenWidth - 0.7f , fCalculatedHeight , 1.0f );
	}

	public void SetTextureMapPage( int mapIdx )
	{
		if( mapIdx < 0 )
			return;
		if( mapIdx == 0 )
			return;
	}
}
