using UnityEngine;

// 어항 물고기 정보의 가격 표시 (최대 골드/캐쉬, 지금 성장치의 골드) : 성장 막대 위 위치와 깜빡임 연출.
public class AquaFishValueInfoUI : MonoBehaviour
{
	public SpriteText m_textValue;
	public SpriteRoot m_imgIcon;

	// 성장 막대의 왼쪽 끝과 오른쪽 끝 (local x)
	public float m_fBarLeftX = -50f;
	public float m_fBarRightX = 50f;

	private float m_fAlpha = 1f;
	private LoopAnimation m_aniAlpha = new LoopAnimation(0.8f);

	void Update()
	{
		m_aniAlpha.Update();
	}

	public void SetActive(bool bActive)
	{
		gameObject.SetActive(bActive);
	}

	public void SetFishValue(int iValue)
	{
		if (m_textValue != null)
			m_textValue.Text = Localization.GetRealCurrency(iValue);
	}

	// 성장치(0~1) 만큼 성장 막대 위로 옮긴다.
	public void SetPos(float fGrowth)
	{
		Vector3 vPos = transform.localPosition;
		vPos.x = Mathf.Lerp(m_fBarLeftX, m_fBarRightX, Mathf.Clamp01(fGrowth));
		transform.localPosition = vPos;
	}

	public void UpdateAlpha(float fAlpha)
	{
		m_fAlpha = fAlpha;

		Color c = new Color(1f, 1f, 1f, fAlpha);
		if (m_textValue != null)
			m_textValue.Color = c;
		if (m_imgIcon != null)
			m_imgIcon.Color = c;
	}

	// 값이 바뀐 것을 알리도록 깜빡인다.
	public void PlayAlphaAni()
	{
		m_aniAlpha.SetAni((float v) => {
			UpdateAlpha(Mathf.Lerp(1f, 0.3f, v));
		});
		m_aniAlpha.Play();
	}
}
