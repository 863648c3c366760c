/*
 * Mirrors the scene's MainCamera with this object's own camera, which draws into a screen-sized
 * render texture instead of the screen. Start turns off clearing, finds the tagged main camera and
 * builds the texture. LateUpdate then copies the main camera's rotation, position and field of
 * view each frame so both views line up, and ActiveRenderTexture switches output between the
 * texture and the screen.
 */
using UnityEngine;

public class SecondCamObject : MonoBehaviour 
{
	private Transform				m_tmMainCam;

	private RenderTexture			m_RenderTexture;

	// Use this for initialization
	void Start () 
	{
		camera.backgroundColor = new Color(0, 0, 0, 0);
		SetClearFlag(CameraClearFlags.Nothing);

		GameObject	MainCam = GameObject.FindWithTag("MainCamera");
		m_tmMainCam = MainCam.transform;

		InitRenderTexture();
	}

	public RenderTexture	GetRenderTexture()
	{
		return m_RenderTexture;
	}

	public void	SetClearFlag(CameraClearFlags flag)
	{
		camera.clearFlags = flag;
	}

	public void	ActiveRenderTexture(bool bActive)
	{
		if (bActive == true)
		{
			camera.targetTexture = m_RenderTexture;
		}
		else
		{
			// A null target sends this camera's output back to the screen.
			camera.targetTexture = null;
		}
	}

	private void InitRenderTexture()
	{
		m_RenderTexture					= new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
		m_RenderTexture.wrapMode		= TextureWrapMode.Clamp;
		m_RenderTexture.useMipMap		= false;
		m_RenderTexture.isPowerOfTwo	= true;
		m_RenderTexture.filterMode		= FilterMode.Bilinear;
		m_RenderTexture.Create();

		camera.targetTexture			= m_RenderTexture;
		camera.depthTextureMode			= DepthTextureMode.None;
	}


	// Update is called once per frame
	void LateUpdate () 
	{
		transform.eulerAngles		= m_tmMainCam.eulerAngles;
		transform.position			= m_tmMainCam.position;

		transform.camera.fieldOfView	=( (Camera)m_tmMainCam.camera ).fieldOfView;
	}
}
