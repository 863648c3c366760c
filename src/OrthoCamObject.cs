/*
 * Sets up a camera that starts disabled with clearing turned off, attaches motion blur and water
 * ripple effects (both switched off), and in OnRenderImage blends the main camera's render texture
 * with the second camera's texture using pass 1 of the main camera's DOF material. The effect
 * components are only created in Start, so EnableMotionBlur needs Start to have run first.
 * EnableWaterRipple returns true only when it actually changes the ripple state.
 */
using UnityEngine;

public class OrthoCamObject : MonoBehaviour 
{
	private MainCamObject	m_MainCamObject;
	private SecondCamObject m_2ndCamObject;
	
	private MotionBlur		m_MotionBlur;
	private WaterRipple		m_WaterRipple;
	
	void Start ()
	{
		camera.backgroundColor = Color.clear;
		SetClearFlag(CameraClearFlags.Nothing);
		
		// Both cameras must exist with these tags and components, or the lookups below leave null
		// references that OnRenderImage later dereferences.
		GameObject objMainCam = GameObject.FindWithTag("MainCamera");
		m_MainCamObject = objMainCam.GetComponent<MainCamObject>();
		
		GameObject objSecondCam = GameObject.FindWithTag("SecondCamera");
		m_2ndCamObject = objSecondCam.GetComponent<SecondCamObject>();
		
		AddPostEffect();
		
		EnableOrthoCamera(false);
	}
	
	void Update ()
	{
	}
	
	private void AddPostEffect()
	{
		m_MotionBlur = gameObject.AddComponent<MotionBlur>();
		m_MotionBlur.shader = Resources.Load("Shader/MotionBlur") as Shader;
		m_MotionBlur.enabled = false;
		
		m_WaterRipple = gameObject.AddComponent<WaterRipple>();
		m_WaterRipple.shader = Resources.Load("Shader/WaterRipple") as Shader;
		m_WaterRipple.SetEnableWaterRipple(false);
	}
	
	public void SetClearFlag(CameraClearFlags flag)
	{
		camera.clearFlags = flag;
	}
	
	public void EnableOrthoCamera(bool bEnable)
	{
		enabled = bEnable;
	}
	
	public void EnableMotionBlur(bool bEnable)
	{
		m_MotionBlur.enabled = bEnable;
	}
	
	public bool EnableWaterRipple(bool bEnable, string strBumpTexName)
	{
		if( null == m_WaterRipple )
		{
			return false;
		}
		
		// 이미 설정 된 상태
		if( m_WaterRipple.enabled == bEnable )
		{
			return false;
		}
		
		if( bEnable )
		{
			// Ripple state is reset on every enable so a new ripple does not resume the previous
			// one.
			m_WaterRipple.Reset();
			
			// The bump texture is reloaded only when it is missing or has a different name; for
			// example, "Ripple" loads from "Texture/Ripple".
			if( null == m_WaterRipple.BumpTexture ||
				m_WaterRipple.BumpTexture.name != strBumpTexName )
			{
				string filepath = "Texture/" + strBumpTexName;
				m_WaterRipple.BumpTexture = Resources.Load(filepath) as Texture2D;
			}
		}
		
		m_WaterRipple.SetEnableWaterRipple(bEnable);
		return true;
	}
	
	void OnRenderImage(RenderTexture source, RenderTexture destination) 
	{
		// The DOF flag wins over the general flag; only the source texture differs between the
		// branches, and when neither flag is set the destination is never written.
		if( PostEffectType.bDOF )
		{
			m_MainCamObject.GetDofMaterial().SetTexture("_2ndLayerTex", m_2ndCamObject.GetRenderTexture());
			Graphics.Blit(m_MainCamObject.GetRenderTexture2nd(), destination, m_MainCamObject.GetDofMaterial(), 1);	
		}
		else if( PostEffectType.bEnable )
		{
			m_MainCamObject.GetDofMaterial().SetTexture("_2ndLayerTex", m_2ndCamObject.GetRenderTexture());
			Graphics.Blit(m_MainCamObject.GetRenderTexture(), destination, m_MainCamObject.GetDofMaterial(), 1);	
		}
	}
}
