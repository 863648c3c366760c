using UnityEngine;

// 크레딧 연출의 직교 카메라 : 포스트 이펙트가 켜지면 메인 카메라와 두번째 카메라의 렌더 텍스쳐를 화면에 합성하고,
// 물결(WaterRipple) 화면 효과를 켜고 끈다. (인게임 OrthoCamObject 와 같은 일)
public class CreditOrthoCamObject : MonoBehaviour
{
	private CreditMainCamObject	m_MainCamObject;
	private Credit2ndCamObject	m_2ndCamObject;

	private WaterRipple			m_WaterRipple;

	void Start ()
	{
		camera.backgroundColor = Color.clear;
		SetClearFlag(CameraClearFlags.Nothing);

		GameObject objMainCam = GameObject.FindWithTag("MainCamera");
		m_MainCamObject = objMainCam.GetComponent<CreditMainCamObject>();

		GameObject objSecondCam = GameObject.FindWithTag("SecondCamera");
		m_2ndCamObject = objSecondCam.GetComponent<Credit2ndCamObject>();

		AddPostEffect();
	}

	private void AddPostEffect()
	{
		if( null != m_WaterRipple )
			return;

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
			m_WaterRipple.Reset();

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
		if( !PostEffectType.bEnable || m_MainCamObject == null )
			return;

		// 메인 카메라 화면 위에 두번째 카메라(낚싯줄) 화면을 얹는다.
		Graphics.Blit(m_MainCamObject.GetRenderTexture(), destination);
		if( m_2ndCamObject != null )
			Graphics.Blit(m_2ndCamObject.GetRenderTexture(), destination);
	}
}
