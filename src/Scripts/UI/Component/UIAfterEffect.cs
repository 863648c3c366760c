/*
 * Plays a one-shot echo over a UI element: a copy of the element fades out while it grows to about
 * twice its size. Start builds the copy once, as a child of the original. Show then runs one of
 * two coroutines, one for a sprite and one for text, depending on which component the copy
 * carries. m_show blocks a second Show until the running echo ends, and the copy sits on the
 * overlap layer only while it plays.
 */
using UnityEngine;
using System.Collections;

public class UIAfterEffect : MonoBehaviour
{
	const float Duration = 0.3f;
	
	Transform		m_tm;
	GameObject		m_go;

	public SpriteRoot m_spr;
	public SpriteText m_txt;
	public SpriteText m_txtSrc;

	bool m_show;
	
	void Awake()
	{
	}

	void Start()
	{
		// Start must run before Show, because the copy, m_spr and m_txt are all set here; the
		// public fields are overwritten with the copy's own components.
		m_go = (GameObject)Instantiate(gameObject);
		m_go.name = name + "_effect";
		UnityUtil.SetLayerRecursively(m_go, (int)(G.Layer.UI));
		// Instantiate copies this component too; removing it from the copy keeps the copy from
		// cloning itself again in its own Start.
		Destroy(m_go.GetComponent<UIAfterEffect>());
		m_tm = m_go.transform;
		m_tm.parent = transform;
		m_tm.localPosition = Vector3.zero;
		m_tm.localScale = Vector3.one;
		m_spr = m_go.GetComponent<SpriteRoot>();
		m_txt = m_go.GetComponent<SpriteText>();
		
		// Init 할 때 미리 해두고 iss 입력되는 항목이면 넣어준다.
		if( m_txt != null ) {
			m_txtSrc = gameObject.GetComponent<SpriteText>();
		}
	}
	
	public void Show()
	{
		if( m_show ) {
			return;
		}
		if( !gameObject.active ) {
			return;
		}
		if( m_spr != null ) {
			StartCoroutine(ShowImageAfter());
		} else if( m_txt != null ) {
			StartCoroutine(ShowTextAfter());
		}
	}
	
	IEnumerator ShowImageAfter()
	{
		m_show = true;

		yield return null;
		
		Color c = new Color(1, 1, 1, 0);
		Vector3 s = new Vector3(1f, 1f, 1);

		m_go.layer = (int)(G.Layer.UIOverlap);
		m_spr.Color = c;
		m_tm.localScale = s;
		
		float last = Time.realtimeSinceStartup;
		float r;
		do
		{
			float delta = Time.realtimeSinceStartup - last;
			// Real time is used, so the echo also runs while Time.timeScale is 0. Example: 0.15 s
			// in gives r = 0.5, alpha 0.5 and scale 1.5; the last frame may take r slightly past
			// 1.
			r = delta / Duration;
			
			c.a = 1f - r;
			m_spr.Color = c;
			
			s.x = s.y = 1f + r;
			m_tm.localScale = s;
			
			yield return null;
		}
		while( r < 1);

		m_go.layer = (int)(G.Layer.UI);
		m_show = false;
	}
	
	IEnumerator ShowTextAfter()
	{
		m_show = true;
		
		yield return null;
		
		Color c = new Color(1, 1, 1, 0);
		Vector3 s = new Vector3(1f, 1f, 1);
		
		m_go.layer = (int)(G.Layer.UIOverlap);
		m_txt.LocalizedText = m_txtSrc.Text;
		m_txt.Color = c;
		m_tm.localScale = s;

		// The copy is recentred before its anchor becomes Middle_Center so that it stays over the
		// source text; for example, a Middle_Left text 100 wide gets x = 50.
		Vector3 vPos = m_txt.transform.localPosition;
		switch( m_txt.Anchor ) {
		case SpriteText.Anchor_Pos.Middle_Left:	vPos.x = m_txtSrc.TotalWidth * 0.5f;	break;
		case SpriteText.Anchor_Pos.Middle_Right:	vPos.x = -m_txtSrc.TotalWidth * 0.5f;	break;
		}
		m_txt.transform.localPosition = vPos;

		// Custom 스크립트가 아니라 TextPoint가 텍스트관련이다.
		m_txt.Anchor = SpriteText.Anchor_Pos.Middle_Center;
		m_txt.LocalizedText = m_txtSrc.Text;

		float last = Time.realtimeSinceStartup;
		float r;
		do
		{
			float delta = Time.realtimeSinceStartup - last;
			r = delta / Duration;
			
			c.a = 1f - r;
			m_txt.Color = c;
			
			s.x = s.y = 1f + r;
			m_tm.localScale = s;
			
			yield return null;
		}
		while( r < 1);
		
		m_go.layer = (int)(G.Layer.UI);
		m_show = false;
	}
}
