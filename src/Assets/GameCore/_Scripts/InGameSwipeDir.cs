/*
 * Slides the attached sprite horizontally from a fixed start x to just past the camera's visible
 * edge while fading it out, using one RepeatAnimation built in Start, stepped in Update and
 * restarted by PlayAnim.
 */
using UnityEngine;
public class InGameSwipeDir : MonoBehaviour {
	private RepeatAnimation m_ani;
	private float m_fStartX;
	private float m_fEndX;
	private float m_fMoveAniTime;
	private float m_fAlphaAniTime;
	// Use this for initialization
	void Start () {
		m_fMoveAniTime = 0.55f;
		// The fade is given a longer duration (0.55 × 1.6 = 0.88) than the move.
		m_fAlphaAniTime = m_fMoveAniTime * 1.6f;

		var img = GetComponent<SpriteRoot>();
		if (img == null) {
			if (D.L) Debug.LogError("InGameSwipeDir: img is null");
			m_ani = RepeatAnimation.Empty;
			return;
		}
		m_ani = new RepeatAnimation(m_fMoveAniTime, v => {
			var vPosition = img.transform.localPosition;
			vPosition.x = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.Linear, v, m_fMoveAniTime, m_fStartX, m_fEndX);
			vPosition.z = -0.2f;
			var fAlpha = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.QuartOut, v, m_fAlphaAniTime, 1f, 0f);
			img.Color = new Color(1f, 1f, 1f, fAlpha);
			img.transform.localPosition = vPosition;
		});
		// Built stopped, so nothing moves until PlayAnim resets and plays it.
		m_ani.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		m_ani.Update();
	}
	public void PlayAnim(int i) {
		var img = GetComponent<SpriteRoot>();
		var renderCamera = img.RenderCamera;
		if (renderCamera == null && D.L) Debug.LogError("renderCamera null");
		// Any other value of i keeps the previous start and end.
		switch(i) {
		case 0:
			m_fStartX = 16f;
			// The visible half-width is orthographicSize × aspect, so subtracting one sprite width
			// ends fully off the left edge; size 5, aspect 1.6, width 2 gives −10.
			m_fEndX = -renderCamera.orthographicSize * renderCamera.aspect - img.width;
			break;
		case 1:
			m_fStartX = -16f;
			// Mirrors case 0, ending one sprite width past the right edge.
			m_fEndX = renderCamera.orthographicSize * renderCamera.aspect + img.width;
			break;
		}
		if (D.L) Debug.Log("Start : " + m_fStartX + ", End : " + m_fEndX);
		m_ani.Reset();
		m_ani.Play();
	}
}
