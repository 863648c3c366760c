using UnityEngine;

// 인트로 메인 카메라의 물결(굴절) 화면 효과 : 켜면 RIPPLE_TIME 동안 물결이 퍼지다 저절로 꺼진다.
public class IntroWaterRipple : MonoBehaviour
{
	const float RIPPLE_TIME = 1.0f;

	public Shader shader;
	public Texture2D BumpTexture;

	private Material m_material;
	private float m_fTime;

	public void Reset()
	{
		m_fTime = 0.0f;

		if (shader == null)
			shader = Resources.Load("Shader/WaterRipple") as Shader;
		if (BumpTexture == null)
			BumpTexture = Resources.Load("Texture/LandingWaterDrop") as Texture2D;
	}

	public void SetEnableWaterRipple(bool bEnable)
	{
		if (bEnable)
			m_fTime = 0.0f;

		enabled = bEnable;
	}

	void Update()
	{
		m_fTime += Time.deltaTime;
		if (m_fTime > RIPPLE_TIME)
			SetEnableWaterRipple(false);
	}

	Material GetMaterial()
	{
		if (m_material == null && shader != null)
			m_material = new Material(shader);
		return m_material;
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		Material mat = GetMaterial();
		if (mat == null)
		{
			Graphics.Blit(source, destination);
			return;
		}

		mat.SetTexture("_BumpMap", BumpTexture);
		mat.SetFloat("_Ripple", m_fTime / RIPPLE_TIME);
		Graphics.Blit(source, destination, mat);
	}
}
