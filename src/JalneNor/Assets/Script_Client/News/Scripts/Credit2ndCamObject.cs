/*
 * Drives a second camera that copies the main camera's rotation, position and field of view every
 * LateUpdate and renders into its own screen-sized RenderTexture. Start makes the camera draw with
 * a transparent background and no clearing, then finds the main camera by tag and creates the
 * texture. Callers can fetch the texture, switch rendering into it on or off, or change the clear
 * flags.
 */
using UnityEngine;

public class Credit2ndCamObject : MonoBehaviour {
	Transform m_tmMainCam;
	RenderTexture m_RenderTexture;
	
	void Start () {
		camera.backgroundColor = Color.clear;
		SetClearFlag(CameraClearFlags.Nothing);
		
		GameObject objCam = GameObject.FindWithTag("MainCamera");
		m_tmMainCam = objCam.transform;
		
		InitRenderTexture();
	}
	
	public RenderTexture GetRenderTexture()
	{
		return m_RenderTexture;
	}
	
	public void SetClearFlag( CameraClearFlags flag )
	{
		camera.clearFlags = flag;
	}
	
	public void ActiveRenderTexture(bool bActive)
	{
		if (bActive)
			camera.targetTexture = m_RenderTexture;
		else
			camera.targetTexture = null;
	}
	
	void InitRenderTexture()
	{
		// The size is taken once at creation, so later screen size changes are not followed; the
		// 16 sets the depth buffer bits.
		m_RenderTexture = new RenderTexture( Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
		m_RenderTexture.wrapMode = TextureWrapMode.Clamp;
		m_RenderTexture.useMipMap = false;
        m_RenderTexture.isPowerOfTwo = true;
        m_RenderTexture.filterMode = FilterMode.Bilinear;
		m_RenderTexture.Create();
		
		camera.targetTexture = m_RenderTexture;
		camera.depthTextureMode = DepthTextureMode.None;
	}
	
	void LateUpdate () {
		transform.eulerAngles = m_tmMainCam.eulerAngles;
		transform.position = m_tmMainCam.position;
		transform.camera.fieldOfView = m_tmMainCam.camera.fieldOfView;
	}
}
