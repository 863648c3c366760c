/*
 * Holds a GameObject and its SpriteRoot, and recolors the sprite only while the object is on layer
 * 13.
 */
using UnityEngine;

public class InGameEquipCover
{
	public GameObject m_go;
	public SpriteRoot m_img;

	public InGameEquipCover(GameObject go)
	{
		this.m_go = go;
		this.m_img = go.GetComponent<SpriteRoot>();
	}

	public void SetColor(Color c)
	{
		if( m_go.layer == 13 )
		{
			m_img.Color = c;
		}
	}
}
