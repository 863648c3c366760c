/*
 * Wraps one rod option row GameObject, not a component, with its option-name text and an optional
 * tooltip button. Set fills the text and routes the tooltip button to a numbered handler;
 * PlayReady and then Play with a rising ratio fade the row in.
 */
using UnityEngine;

public class PopupRodOptionItem
{
	public GameObject m_go;
	public Transform m_tm;
	public SpriteText m_text;
	public UIButton m_btn;
	
	bool m_set;
	int m_id = -1;
	RodOptionValue m_data;

	public PopupRodOptionItem(GameObject go, int id)
	{
		m_id = id;
		m_go = go;
		m_tm = go.transform;
		// The text child is required here; the tooltip child may be missing, which leaves m_btn
		// null and skips all button steps.
		m_text = m_tm.FindChild("1_TEXT_OPTION_NAME").GetComponent<SpriteText>();
		Transform tr = m_tm.FindChild("3_BTN_TOOLTIP");
		if (tr != null)
		{
			m_btn = tr.GetComponent<UIButton>();
		}
	}

	public string Key
	{
		get { return m_data.key; }
	}

	public void Set(RodOptionValue data, MonoBehaviour objTooltip)
	{
		m_set = true;
		m_data = data;
		m_go.SetActive(true);
		
		string str = "· " + GameData.LocalizationRodOptionNameValue(data);
		m_text.LocalizedText = str;
		m_text.gameObject.layer = (int)Layer.UIName;
		
		if (m_btn != null)
		{
			m_btn.scriptWithMethodToInvoke = objTooltip;
			// The handler name carries the row id, so id 2 calls OnToopTip_2 on objTooltip.
			m_btn.methodToInvoke = "OnToopTip_" + m_id;
		}
	}

	public bool IsSet
	{
		get { return m_set; }
	}
	
	public void Show(bool b)
	{
		if (b == false)
		{
			m_go.SetActive(false);
			UnityUtil.SetLayerRecursively(m_tm, (int)Layer.SpecialFace);
		}
		else
		{
			m_go.SetActive(true);
			m_text.gameObject.layer = (int)Layer.UIName;
		}
	}
	
	public void PlayReady()
	{
		m_go.SetActive(true);
		m_text.gameObject.layer = (int)Layer.UIName;
		Color c = m_text.Color;
		c.a = 0f;
		m_text.Color = c;
		
		if (m_btn != null)
		{
			m_btn.gameObject.layer = (int)Layer.UI3DEffect;
			c = m_btn.Color;
			c.a = 0f;
			m_btn.Color = c;
		}
	}
	
	/// <summary>
	/// The alpha of the text and the button equals r, so r 0.5 is half transparent; y comes from
	/// UnityUtil.Interpolation with OutSine easing of r.
	/// </summary>
	public void Play(float r)
	{		
		// text
		Vector3 v = m_text.transform.localPosition;
		v.y = UnityUtil.Interpolation(EZAnimation.EASING_TYPE.OutSine, r, 1f, 10f, 0f);
		m_text.transform.localPosition = v;
		
		Color c = m_text.Color;
		c.a = r;
		m_text.Color = c;
		
		if (m_btn != null)
		{
			c = m_btn.Color;
			c.a = r;
			m_btn.Color = c;
		}
	}

}
