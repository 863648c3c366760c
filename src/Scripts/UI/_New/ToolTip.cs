/*
 * Shows a popup text box that lives only while the screen is touched. Show sizes the box and
 * places it beside its origin, ShowAfter fades and grows it in, and once no touch remains
 * HideAfter fades and shrinks it and then destroys the whole object. m_show marks the end of the
 * fade-in, and HideAfter waits for it, so a quick release still lets the box appear fully before
 * it goes. m_hide makes Update start the fade-out only once.
 */
using UnityEngine;
using System.Collections;

public class ToolTip : MonoBehaviour
{
	public SpriteRoot m_img;
	public SpriteText m_txt;

	bool m_show;
	bool m_hide;

	void Start()
	{
		UnityUtil.SetRenderCamera(this);
		StartCoroutine(ShowAfter());
	}

	void Update()
	{
		if( m_hide ) {
			return;
		}
		bool b = Input.touchCount <= 0;
		if( b ) {
			m_hide = true;
			StartCoroutine(HideAfter());
		}
	}

	void CheckWidth(Camera cam)
	{
		// w1 is half the visible width around the camera. If the box crosses either edge, it is
		// pulled back inside with a margin of 10% of w1. Example: camera x 0, w1 100, w2 30 and
		// box at -90 give x = -100 + 30 + 10 = -60.
		float sX = cam.transform.position.x;
		float tX = transform.position.x;
		float w1 = cam.orthographicSize * cam.aspect;
		float w2 = m_img.width / 2f;
		if( sX - w1 > tX - w2 ) {
			Vector3 v = transform.position;
			v.x = sX - w1 + w2 + w1 * 0.1f;
			transform.position = v;
		} else if( sX + w1 < tX + w2 ) {
			Vector3 v = transform.position;
			v.x = sX + w1 - w2 - w1 * 0.1f;
			transform.position = v;
		}
	}

	public void Show(TextAnchor eAnchor)
	{
		Camera cam = UIManager.instance.uiCameras[0].camera;
		// w holds the visible height and h the visible width. The text wraps at 90% of that width,
		// and the background is made 5 units larger than the text in each direction.
		float w = cam.orthographicSize * 2;
		float h = w * cam.aspect;

		m_txt.SetMaxWidth(h * 0.9f);
		Vector3 s = m_txt.Size;
		s.x += 5;
		s.y += 5;
		m_img.SetSize(s.x, s.y);

		Vector3 v = transform.localPosition;
		float d1 = h * 0.03f;
		float d2 = w * 0.03f;
		// Offsets are half the box size plus a 3% margin. Anchors not listed, such as
		// MiddleCenter, leave the position as it was.
		float x = s.x * 0.5f + d1;
		float y = s.y * 0.5f + d2;
		switch( eAnchor ) {
		case TextAnchor.LowerRight:		v.x =  x;	v.y =  y;	break;
		case TextAnchor.LowerLeft:		v.x = -x;	v.y =  y;	break;
		case TextAnchor.UpperRight:		v.x =  x;	v.y = -y;	break;
		case TextAnchor.UpperLeft:		v.x = -x;	v.y = -y;	break;

		case TextAnchor.MiddleLeft:		v.x =  x;				break;
		case TextAnchor.MiddleRight:	v.x = -x;				break;
		case TextAnchor.UpperCenter:						v.y = -y;	break;
		case TextAnchor.LowerCenter:						v.y =  y;	break;
		}
		transform.localPosition = v;
		CheckWidth(cam);
	}

	IEnumerator ShowAfter()
	{
		yield return null;

		float min_s = 0.8f;
		float max_s = 1f;

		Vector3 s = Vector3.zero;
		Color c = new Color(1f, 1f, 1f, 0f);

		m_img.gameObject.layer = (int)(G.Layer.UIOverlap);
		m_txt.gameObject.layer = (int)(G.Layer.UIOverlap);

		TimeHolder timer = new TimeHolder(0.15f);
		do
		{
			timer.Update();

			// Alpha reaches 1 once Ratio reaches 0.5, so the fade is done halfway through. Only x
			// and y are scaled; z keeps the 0 of Vector3.zero.
			c.a = timer.Ratio * 2;
			m_img.Color = c;
			m_txt.Color = c;

			s.x = s.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuartOut, timer.Ratio, 1, min_s, max_s);
			m_img.transform.localScale = s;

			yield return null;
		}
		while( timer.IsLive );

		m_show = true;
	}

	IEnumerator HideAfter()
	{
		while( !m_show ) {
			yield return null;
		}

		float min_s = 0.5f;
		float max_s = 1f;

		Vector3 s = Vector3.zero;
		Color c = new Color(1f, 1f, 1f, 0f);

		m_img.gameObject.layer = (int)(G.Layer.UIOverlap);
		m_txt.gameObject.layer = (int)(G.Layer.UIOverlap);

		TimeHolder timer = new TimeHolder(0.15f);
		do
		{
			timer.Update();
			
			c.a = 1f - timer.Ratio;
			m_img.Color = c;
			m_txt.Color = c;
			
			s.x = s.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuartIn, timer.Ratio, 1, max_s, min_s);
			m_img.transform.localScale = s;
			
			yield return null;
		}
		while( timer.IsLive );

		Destroy(gameObject);
	}
}
